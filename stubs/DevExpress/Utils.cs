// Stand-in for DevExpress: the look-and-feel, tooltip and option types the program uses, on Windows Forms.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>
    /// Imitates DevExpress option and tooltip types; ItemCollection lets stub controls react as
    /// children are added, and the skin calls change nothing.
    /// </summary>
    public enum DefaultBoolean { Default, True, False }

    public enum FormatType { None }

    public enum HorzAlignment { Default, Near, Center, Far }

    public enum Locations { Default, Left, Top, Right, Bottom }

    /// <summary>A collection that tells its owner of each item added.</summary>
    public class ItemCollection<T> : Collection<T>
    {
        private readonly Action<T> added;

        public ItemCollection(Action<T> added = null) => this.added = added;

        public void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items)
                this.Add(item);
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            this.added?.Invoke(item);
        }
    }

    public class BaseToolTipItem
    {
        public string Text { get; set; }
    }

    public class ToolTipTitleItem : BaseToolTipItem { }

    public class ToolTipItem : BaseToolTipItem { }

    /// <summary>A tooltip of several lines: the title, then the content.</summary>
    public class SuperToolTip
    {
        public ItemCollection<BaseToolTipItem> Items { get; } = new();

        internal string ToText() => string.Join(Environment.NewLine, this.Items.Select(item => item.Text));
    }
}

namespace DevExpress.Utils.Svg
{
    public class SvgImage { }
}

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None }
}

namespace DevExpress.LookAndFeel
{
    /// <summary>Skins are not drawn: the windows keep the Windows Forms look.</summary>
    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new();

        public void SetSkinStyle(string skinName) { }
    }
}

namespace DevExpress.Skins
{
    public static class SkinManager
    {
        /// <summary>
        /// Does nothing here, while DevExpress then skins the title bars of XtraForm windows.
        /// </summary>
        public static void EnableFormSkins() { }
    }
}

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
        public XtraForm() => this.IconOptions = new FormIconOptions(this);

        public FormIconOptions IconOptions { get; }
    }

    public class FormIconOptions
    {
        private readonly Form form;

        internal FormIconOptions(Form form) => this.form = form;

        public System.Drawing.Icon Icon
        {
            get => this.form.Icon;
            set
            {
                if (value != null)
                    this.form.Icon = value;
            }
        }
    }

    public static class XtraMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) =>
            MessageBox.Show(text, caption, buttons, icon);
    }
}
