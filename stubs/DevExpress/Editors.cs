// Stand-in for DevExpress: the XtraEditors controls the program uses, written on Windows Forms.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Imitates DevExpress editors with plain Windows Forms controls, while DevExpress applies
    /// every setting. Most Properties settings are only stored; only Enabled, MaxLength, Caption,
    /// DataSource and radio items call back to the editor to show a change.
    /// </summary>
    public interface IStyleController { }

    public enum RadioGroupItemsLayout { Default, Flow }

    /// <summary>
    /// An editor: a Windows Forms control inside, and EditValue with EditValueChanged, which a binding
    /// on "EditValue" reads and writes. Mono's binding only listens to &lt;Property&gt;Changed events of
    /// the data source, so the editor re-reads a binding when the source raises PropertyChanged for it.
    /// </summary>
    public abstract class BaseEdit : Control
    {
        private object editValue;
        private bool showing;

        protected BaseEdit(Control inner)
        {
            inner.Dock = DockStyle.Fill;
            this.Controls.Add(inner);
            this.DataBindings.CollectionChanged += this.OnBindingsChanged;
        }

        public event EventHandler EditValueChanged;

        public object MenuManager { get; set; }

        public IStyleController StyleController { get; set; }

        public object EditValue
        {
            get => this.editValue;
            set
            {
                if (Equals(this.editValue, value))
                    return;
                this.editValue = value;
                this.ShowValue();
                this.EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Puts the edit value into the inner control.</summary>
        protected abstract void ShowEditValue(object value);

        /// <summary>Takes a value that the user entered in the inner control.</summary>
        protected void TakeUserValue(object value)
        {
            if (!this.showing)
                this.EditValue = value;
        }

        protected void ShowValue()
        {
            this.showing = true;
            try
            {
                this.ShowEditValue(this.editValue);
            }
            finally
            {
                this.showing = false;
            }
        }

        private void OnBindingsChanged(object sender, CollectionChangeEventArgs e)
        {
            if (e.Action != CollectionChangeAction.Add || e.Element is not Binding binding ||
                binding.DataSource is not INotifyPropertyChanged source)
                return;
            source.PropertyChanged += (_, args) =>
            {
                if (args.PropertyName == binding.BindingMemberInfo.BindingField)
                    binding.ReadValue();
            };
        }
    }

    public class TextEdit : BaseEdit
    {
        private readonly TextBox box;
        private string accepted = string.Empty;

        public TextEdit() : this(new TextBox()) { }

        private TextEdit(TextBox box) : base(box)
        {
            this.box = box;
            this.Properties = new RepositoryItemTextEdit(() => this.box.MaxLength = this.Properties.MaxLength);
            box.TextChanged += this.OnTextChanged;
        }

        public RepositoryItemTextEdit Properties { get; }

        protected override void ShowEditValue(object value)
        {
            this.accepted = value?.ToString() ?? string.Empty;
            this.box.Text = this.accepted;
        }

        private void OnTextChanged(object sender, EventArgs e)
        {
            var mask = this.Properties.Mask;
            // The whole text must match EditMask, so an entry that is only the start of a match,
            // such as one digit of a two-digit mask, is refused here. DevExpress RegEx masks
            // accept incomplete input while typing.
            if (mask.MaskType == MaskType.RegEx && this.box.Text.Length > 0 &&
                !Regex.IsMatch(this.box.Text, $"^(?:{mask.EditMask})$"))
            {
                // Text that the mask refuses is not taken: the last accepted text comes back.
                this.box.Text = this.accepted;
                this.box.SelectionStart = this.box.Text.Length;
                return;
            }
            this.accepted = this.box.Text;
            this.TakeUserValue(this.box.Text);
        }
    }

    public class CheckEdit : BaseEdit
    {
        private readonly CheckBox box;

        public CheckEdit() : this(new CheckBox()) { }

        private CheckEdit(CheckBox box) : base(box)
        {
            this.box = box;
            this.Properties = new RepositoryItemCheckEdit(() => this.box.Text = this.Properties.Caption);
            box.CheckedChanged += (_, _) =>
            {
                this.TakeUserValue(this.box.Checked);
                this.CheckedChanged?.Invoke(this, EventArgs.Empty);
            };
            this.EditValue = false;
        }

        public event EventHandler CheckedChanged;

        public RepositoryItemCheckEdit Properties { get; }

        public bool Checked
        {
            get => this.box.Checked;
            set => this.EditValue = value;
        }

        public override string Text
        {
            get => this.box.Text;
            set => this.Properties.Caption = value;
        }

        protected override void ShowEditValue(object value) => this.box.Checked = value is true;
    }

    /// <summary>Lists Properties.DataSource by DisplayMember; its EditValue is the chosen item's ValueMember.</summary>
    public class LookUpEdit : BaseEdit
    {
        private readonly ComboBox box;
        private object[] values = new object[0];

        /// <summary>
        /// Columns, Buttons and ShowHeader are ignored, and DisplayMember and ValueMember take
        /// effect only when DataSource or Enabled is next set. DevExpress shows columns in its
        /// drop-down and applies the members at once.
        /// </summary>
        public LookUpEdit() : this(new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }) { }

        private LookUpEdit(ComboBox box) : base(box)
        {
            this.box = box;
            this.Properties = new RepositoryItemLookUpEdit(this.FillList);
            box.SelectedIndexChanged += (_, _) =>
            {
                if (this.box.SelectedIndex >= 0)
                    this.TakeUserValue(this.values[this.box.SelectedIndex]);
            };
        }

        public RepositoryItemLookUpEdit Properties { get; }

        protected override void ShowEditValue(object value) =>
            this.box.SelectedIndex = Array.IndexOf(this.values, value);

        private void FillList()
        {
            this.box.Enabled = this.Properties.Enabled;
            var items = (this.Properties.DataSource as IEnumerable)?.Cast<object>().ToArray() ?? new object[0];
            this.values = items.Select(item => Member(item, this.Properties.ValueMember)).ToArray();
            this.box.BeginUpdate();
            this.box.Items.Clear();
            this.box.Items.AddRange(items.Select(item => Member(item, this.Properties.DisplayMember) ?? string.Empty)
                .ToArray());
            this.box.EndUpdate();
            this.ShowValue();
        }

        private static object Member(object item, string name) =>
            string.IsNullOrEmpty(name) ? item : TypeDescriptor.GetProperties(item)[name]?.GetValue(item);
    }

    /// <summary>Shows Properties.Items by Description; the first item is selected until another is.</summary>
    public class RadioGroup : BaseEdit
    {
        private readonly FlowLayoutPanel panel;
        private int selectedIndex;

        public RadioGroup() : this(new FlowLayoutPanel()) { }

        private RadioGroup(FlowLayoutPanel panel) : base(panel)
        {
            this.panel = panel;
            this.Properties = new RepositoryItemRadioGroup(this.ShowItems);
        }

        public event EventHandler SelectedIndexChanged;

        public RepositoryItemRadioGroup Properties { get; }

        public int SelectedIndex
        {
            get => this.selectedIndex;
            set
            {
                if (this.selectedIndex == value)
                    return;
                this.selectedIndex = value;
                this.ShowItems();
                this.EditValue = value >= 0 && value < this.Properties.Items.Count
                    ? this.Properties.Items[value].Value
                    : null;
                this.SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// An EditValue set from outside, such as by a binding, leaves SelectedIndex and the
        /// checked button unchanged, while DevExpress selects the item whose Value equals it.
        /// </summary>
        protected override void ShowEditValue(object value) { }

        private void ShowItems()
        {
            var items = this.Properties.Items;
            while (this.panel.Controls.Count > items.Count)
                this.panel.Controls[this.panel.Controls.Count - 1].Dispose();
            for (var i = 0; i < items.Count; i++)
            {
                if (i == this.panel.Controls.Count)
                {
                    var index = i;
                    var button = new RadioButton { AutoCheck = false, AutoSize = true };
                    button.Click += (_, _) => this.SelectedIndex = index;
                    this.panel.Controls.Add(button);
                }
                var radio = (RadioButton)this.panel.Controls[i];
                radio.Text = items[i].Description;
                radio.Enabled = items[i].Enabled;
                radio.Checked = i == this.selectedIndex;
            }
        }
    }

    public class LabelControl : Label
    {
        public IStyleController StyleController { get; set; }
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, RegEx }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder }

    public enum ButtonPredefines { Combo }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind) { }
    }

    public class LookUpColumnInfo
    {
        public LookUpColumnInfo(string fieldName, string caption, int width, FormatType formatType,
            string formatString, bool visible, HorzAlignment alignment, Data.ColumnSortOrder sortOrder,
            DefaultBoolean allowSort)
        {
        }
    }

    public class RadioGroupItem
    {
        private string description;

        /// <summary>
        /// The tag argument is dropped here, while DevExpress keeps it as the item's Tag.
        /// </summary>
        public RadioGroupItem(object value, string description, bool enabled = true, object tag = null,
            string accessibleName = null)
        {
            this.Value = value;
            this.description = description;
            this.Enabled = enabled;
        }

        public object Value { get; }

        public bool Enabled { get; }

        public string Description
        {
            get => this.description;
            set
            {
                this.description = value;
                this.Changed?.Invoke();
            }
        }

        internal Action Changed { get; set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>An editor's settings; a change that shows calls back to the editor.</summary>
    public class RepositoryItem : ISupportInitialize
    {
        private bool enabled = true;

        protected RepositoryItem(Action changed) => this.Changed = changed;

        public bool AutoHeight { get; set; }

        public bool Enabled
        {
            get => this.enabled;
            set => this.Set(ref this.enabled, value);
        }

        protected Action Changed { get; }

        public void BeginInit() { }

        public void EndInit() { }

        protected void Set<T>(ref T field, T value)
        {
            field = value;
            this.Changed();
        }
    }

    public class MaskProperties
    {
        public string EditMask { get; set; }

        public MaskType MaskType { get; set; }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private int maxLength;

        public RepositoryItemTextEdit(Action changed) : base(changed) { }

        public DefaultBoolean AllowNullInput { get; set; }

        public MaskProperties Mask { get; } = new();

        public int MaxLength
        {
            get => this.maxLength;
            set => this.Set(ref this.maxLength, value);
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string caption;

        public RepositoryItemCheckEdit(Action changed) : base(changed) { }

        public string Caption
        {
            get => this.caption;
            set => this.Set(ref this.caption, value);
        }

        public HorzAlignment ContentAlignment { get; set; }
    }

    public class RepositoryItemLookUpEdit : RepositoryItem
    {
        private object dataSource;

        public RepositoryItemLookUpEdit(Action changed) : base(changed) { }

        public ItemCollection<EditorButton> Buttons { get; } = new();

        public ItemCollection<LookUpColumnInfo> Columns { get; } = new();

        public string DisplayMember { get; set; }

        public string ValueMember { get; set; }

        public bool ShowHeader { get; set; }

        public object DataSource
        {
            get => this.dataSource;
            set => this.Set(ref this.dataSource, value);
        }
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
    }

    public class AppearanceObject
    {
        public Color BackColor { get; set; }

        public AppearanceOptions Options { get; } = new();
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RepositoryItemRadioGroup(Action changed) : base(changed) =>
            this.Items = new ItemCollection<RadioGroupItem>(item =>
            {
                item.Changed = changed;
                changed();
            });

        public ItemCollection<RadioGroupItem> Items { get; }

        /// <summary>
        /// Columns, ItemsLayout, BorderStyle and AppearanceDisabled are only stored, and the
        /// buttons always flow in one panel. DevExpress arranges and paints the items by these
        /// settings.
        /// </summary>
        public int Columns { get; set; }

        public RadioGroupItemsLayout ItemsLayout { get; set; }

        public BorderStyles BorderStyle { get; set; }

        public AppearanceObject AppearanceDisabled { get; } = new();
    }
}
