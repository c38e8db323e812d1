// Stand-in for DevExpress: the layout control, its groups and items, and the tab control, on Windows Forms.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout
{
    /// <summary>
    /// Imitates the DevExpress layout control with a panel that leaves each control where the
    /// designer put it and adds only item labels and group frames. DevExpress computes each item's
    /// position and size itself.
    /// </summary>
    public enum SizeConstraintsType { Default, Custom }

    public class CustomizationFormOptions
    {
        public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; }
    }

    /// <summary>
    /// Hosts the controls where the designer placed them; once initialised it adds each item's text
    /// beside its control and a frame with each group's caption.
    /// </summary>
    public class LayoutControl : Panel, ISupportInitialize, IStyleController
    {
        public bool AllowCustomization { get; set; }

        public CustomizationFormOptions OptionsCustomizationForm { get; } = new();

        public LayoutControlGroup Root { get; set; }

        public void BeginInit() { }

        public void EndInit() => this.Arrange(this.Root, Point.Empty);

        private void Arrange(LayoutControlGroup group, Point origin)
        {
            var at = new Point(origin.X + group.Location.X, origin.Y + group.Location.Y);
            if (group.GroupBordersVisible && group.TextVisible)
            {
                group.Frame.Bounds = new Rectangle(at, group.Size);
                this.Controls.Add(group.Frame);
                group.Frame.SendToBack();
                at.Offset(0, 32);
            }
            foreach (var item in group.Items)
            {
                if (item is LayoutControlGroup inner)
                    this.Arrange(inner, at);
                else if (item is LayoutControlItem { Control: not null } controlItem)
                {
                    this.Controls.Add(controlItem.Label);
                    controlItem.Label.BringToFront();
                    controlItem.PlaceText();
                }
            }
        }
    }

    public class BaseLayoutItem : Component, ISupportInitialize
    {
        private string text;
        private bool textVisible = true;
        private LayoutVisibility visibility;

        public string Name { get; set; }

        public Point Location { get; set; }

        public Size Size { get; set; }

        public Size TextSize { get; set; }

        public Utils.Padding Padding { get; set; }

        public string CustomizationFormText { get; set; }

        public string Text
        {
            get => this.text;
            set
            {
                this.text = value;
                this.ShowText();
            }
        }

        public bool TextVisible
        {
            get => this.textVisible;
            set
            {
                this.textVisible = value;
                this.ShowText();
            }
        }

        public LayoutVisibility Visibility
        {
            get => this.visibility;
            set
            {
                this.visibility = value;
                this.ShowText();
            }
        }

        public void BeginInit() { }

        public void EndInit() { }

        internal virtual void ShowText() { }
    }

    public class TableLayoutItemOptions
    {
        public int ColumnIndex { get; set; }

        public int RowIndex { get; set; }
    }

    /// <summary>An item of the layout: its control with its Text beside it, unless TextVisible is false.</summary>
    public class LayoutControlItem : BaseLayoutItem
    {
        private Control control;

        internal Label Label { get; } = new() { TextAlign = ContentAlignment.MiddleLeft };

        public Control Control
        {
            get => this.control;
            set
            {
                this.control = value;
                this.ShowText();
            }
        }

        public Size MaxSize { get; set; }

        public Size MinSize { get; set; }

        public SizeConstraintsType SizeConstraintsType { get; set; }

        public Locations TextLocation { get; set; }

        public TableLayoutItemOptions OptionsTableLayoutItem { get; } = new();

        public ContentAlignment ControlAlignment { get; set; }

        internal override void ShowText()
        {
            if (this.control == null)
                return;
            var shown = this.Visibility != LayoutVisibility.Never;
            this.control.Visible = shown;
            this.Label.Text = this.Text;
            this.Label.Visible = shown && this.TextVisible;
        }

        internal void PlaceText()
        {
            this.ShowText();
            var bounds = this.control.Bounds;
            if (this.TextLocation == Locations.Bottom)
            {
                this.Label.AutoSize = true;
                this.Label.Location = new Point(bounds.Left, bounds.Bottom + 2);
                return;
            }
            // Any TextLocation but Bottom puts the text left of the control, TextSize.Width wide
            // or else 100 pixels: a control at x 120 gets its text from x 16 to 116. DevExpress
            // puts Top and Right text on those sides.
            var width = this.TextSize.Width > 0 ? this.TextSize.Width : 100;
            this.Label.Bounds = new Rectangle(bounds.Left - width - 4, bounds.Top, width, bounds.Height);
        }
    }

    public class EmptySpaceItem : BaseLayoutItem
    {
        public bool AllowHotTrack { get; set; }
    }

    public class ColumnDefinition
    {
        public SizeType SizeType { get; set; }

        public double Width { get; set; }
    }

    public class RowDefinition
    {
        public SizeType SizeType { get; set; }

        public double Height { get; set; }
    }

    public class TableLayoutGroupOptions
    {
        public ItemCollection<ColumnDefinition> ColumnDefinitions { get; } = new();

        public ItemCollection<RowDefinition> RowDefinitions { get; } = new();
    }

    public class ItemTextOptions
    {
        public int TextToControlDistance { get; set; }
    }

    /// <summary>A group of items; with borders it shows its Text as a caption on a frame.</summary>
    public class LayoutControlGroup : BaseLayoutItem
    {
        internal GroupBox Frame { get; } = new();

        public ItemCollection<BaseLayoutItem> Items { get; } = new();

        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }

        public bool GroupBordersVisible { get; set; } = true;

        public LayoutMode LayoutMode { get; set; }

        public TableLayoutGroupOptions OptionsTableLayoutGroup { get; } = new();

        public ItemTextOptions OptionsItemText { get; } = new();

        internal override void ShowText() => this.Frame.Text = this.Text;
    }
}

namespace DevExpress.XtraLayout.Utils
{
    public enum LayoutMode { Regular, Table }

    public enum LayoutVisibility { Always, Never }

    public struct Padding
    {
        public Padding(int left, int right, int top, int bottom)
        {
            this.Left = left;
            this.Right = right;
            this.Top = top;
            this.Bottom = bottom;
        }

        public int Left { get; }

        public int Right { get; }

        public int Top { get; }

        public int Bottom { get; }
    }
}

namespace DevExpress.XtraTab
{
    public class XtraTabControl : TabControl, ISupportInitialize
    {
        public XtraTabPage SelectedTabPage
        {
            get => (XtraTabPage)this.SelectedTab;
            set => this.SelectedTab = value;
        }

        /// <summary>
        /// Only stored: the tab headers stay visible here, while DevExpress hides them when this is
        /// False.
        /// </summary>
        public DefaultBoolean ShowTabHeader { get; set; }

        public void BeginInit() { }

        public void EndInit() { }
    }

    /// <summary>A tab page; with PageEnabled false its content is disabled.</summary>
    public class XtraTabPage : TabPage
    {
        /// <summary>
        /// The tab can still be selected here, while DevExpress does not let a page with
        /// PageEnabled false be selected.
        /// </summary>
        public bool PageEnabled
        {
            get => this.Enabled;
            set => this.Enabled = value;
        }
    }
}
