// Stand-in for DevExpress: the ribbon, its pages, groups, buttons and gallery, written on Windows Forms.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Gallery;

namespace DevExpress.XtraBars
{
    /// <summary>
    /// Imitates the DevExpress ribbon with Windows Forms parts: pages are tabs, groups are group
    /// boxes and each link of a bar item is a button. DevExpress draws its own ribbon with key
    /// tips, a quick access toolbar and an application button, while here the settings for these
    /// are only stored.
    /// </summary>
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : System.EventArgs
    {
        public ItemClickEventArgs(BarItem item) => this.Item = item;

        public BarItem Item { get; }
    }

    public class BarItemImageOptions
    {
        public Utils.Svg.SvgImage SvgImage { get; set; }
    }

    /// <summary>A ribbon command; each link to it in a page group is a button with its Caption and SuperTip.</summary>
    public class BarItem : Component
    {
        private static readonly ToolTip ToolTips = new();
        private readonly List<Control> links = new();
        private string caption;
        private SuperToolTip superTip;

        public event ItemClickEventHandler ItemClick;

        public int Id { get; set; }

        public string Name { get; set; }

        public BarItemImageOptions ImageOptions { get; } = new();

        public DefaultBoolean ShowItemShortcut { get; set; }

        public string Caption
        {
            get => this.caption;
            set
            {
                this.caption = value;
                this.ShowLinks();
            }
        }

        public SuperToolTip SuperTip
        {
            get => this.superTip;
            set
            {
                this.superTip = value;
                this.ShowLinks();
            }
        }

        public void PerformClick() => this.ItemClick?.Invoke(this, new ItemClickEventArgs(this));

        internal virtual Control CreateLink()
        {
            // The button shows only the caption and the tooltip text; ImageOptions.SvgImage is
            // never drawn here, while a DevExpress ribbon button shows its image.
            var button = new Button { AutoSize = true, MinimumSize = new Size(80, 60) };
            button.Click += (_, _) => this.PerformClick();
            this.links.Add(button);
            this.ShowLinks();
            return button;
        }

        private void ShowLinks()
        {
            foreach (var link in this.links)
            {
                link.Text = this.caption;
                ToolTips.SetToolTip(link, this.superTip?.ToText());
            }
        }
    }

    public class BarButtonItem : BarItem { }

    /// <summary>Shows its gallery's items as buttons by Caption; a click raises GalleryItemClick.</summary>
    public class RibbonGalleryBarItem : BarItem
    {
        public event GalleryItemClickEventHandler GalleryItemClick;

        public InRibbonGallery Gallery { get; } = new();

        /// <summary>
        /// Buttons are made once, when the item is linked into a group, from the gallery items
        /// present then, and they show captions only. Gallery items added later and item images do
        /// not appear, while the DevExpress in-ribbon gallery shows both.
        /// </summary>
        internal override Control CreateLink()
        {
            var panel = new FlowLayoutPanel { AutoSize = true, WrapContents = false };
            foreach (var group in this.Gallery.Groups)
            foreach (var item in group.Items)
            {
                var button = new Button { Text = item.Caption, AutoSize = true, MinimumSize = new Size(80, 60) };
                button.Click += (_, _) => this.GalleryItemClick?.Invoke(this, new GalleryItemClickEventArgs(item));
                panel.Controls.Add(button);
            }
            return panel;
        }
    }
}

namespace DevExpress.XtraBars.Ribbon
{
    public enum RibbonQuickAccessToolbarLocation { Default, Hidden }

    public delegate void GalleryItemClickEventHandler(object sender, GalleryItemClickEventArgs e);

    public class GalleryItemClickEventArgs : System.EventArgs
    {
        public GalleryItemClickEventArgs(GalleryItem item) => this.Item = item;

        public GalleryItem Item { get; }
    }

    public class GalleryItemImageOptions
    {
        public Image Image { get; set; }
    }

    public class GalleryItem
    {
        public string Caption { get; set; }

        public GalleryItemImageOptions ImageOptions { get; } = new();

        public object Tag { get; set; }

        public object Value { get; set; }
    }

    public class GalleryItemGroup
    {
        public string Caption { get; set; }

        public Size CaptionControlSize { get; set; }

        public ItemCollection<GalleryItem> Items { get; } = new();
    }

    public class EmptyAreaImageOptions
    {
        public Padding ImagePadding { get; set; }
    }

    public class RibbonPageCategoriesOptions
    {
        public bool ShowCaptions { get; set; }
    }

    public class RibbonQuickAccessToolbar
    {
        public bool ShowCustomizeItem { get; set; }
    }

    /// <summary>The ribbon: a tab for each page, docked at the top of the form.</summary>
    public class RibbonControl : TabControl, ISupportInitialize
    {
        public RibbonControl()
        {
            this.Dock = DockStyle.Top;
            this.Pages = new ItemCollection<RibbonPage>(page => this.TabPages.Add(page));
        }

        public ItemCollection<RibbonPage> Pages { get; }

        public ItemCollection<BarItem> Items { get; } = new();

        public BarButtonItem ExpandCollapseItem { get; } = new();

        public bool AllowKeyTips { get; set; }

        public EmptyAreaImageOptions EmptyAreaImageOptions { get; } = new();

        public int MaxItemId { get; set; }

        public int OptionsMenuMinWidth { get; set; }

        public RibbonPageCategoriesOptions OptionsPageCategories { get; } = new();

        public DefaultBoolean ShowApplicationButton { get; set; }

        public DefaultBoolean ShowDisplayOptionsMenuButton { get; set; }

        public DefaultBoolean ShowExpandCollapseButton { get; set; }

        public bool ShowQatLocationSelector { get; set; }

        public bool ShowToolbarCustomizeItem { get; set; }

        public RibbonQuickAccessToolbar Toolbar { get; } = new();

        public RibbonQuickAccessToolbarLocation ToolbarLocation { get; set; }

        public void BeginInit() { }

        public void EndInit() { }
    }

    public class RibbonPage : TabPage
    {
        public RibbonPage()
        {
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
            this.Controls.Add(panel);
            this.Groups = new ItemCollection<RibbonPageGroup>(group => panel.Controls.Add(group));
        }

        public ItemCollection<RibbonPageGroup> Groups { get; }
    }

    /// <summary>A group of a page: its Text is the caption around its item links.</summary>
    public class RibbonPageGroup : GroupBox
    {
        public RibbonPageGroup()
        {
            var panel = new FlowLayoutPanel { Location = new Point(6, 18), AutoSize = true, WrapContents = false };
            this.Controls.Add(panel);
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.ItemLinks = new ItemCollection<BarItem>(item => panel.Controls.Add(item.CreateLink()));
        }

        public ItemCollection<BarItem> ItemLinks { get; }

        public DefaultBoolean CaptionButtonVisible { get; set; }
    }
}

namespace DevExpress.XtraBars.Ribbon.Gallery
{
    public class InRibbonGallery
    {
        public ItemCollection<GalleryItemGroup> Groups { get; } = new();
    }
}
