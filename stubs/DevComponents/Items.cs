// Stands in for DevComponents DotNetBar: items (ButtonItem, LabelItem, ControlContainerItem, TextBoxItem,
// ComboBoxItem) and the containers that show them (Bar, ItemPanel, ExplorerBar). Each item is shown by a
// Windows Forms ToolStripItem; clicking it raises the item's Click.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>A typed list on CollectionBase that tells its owner of inserts and removals.</summary>
    public abstract class ItemCollection<T> : System.Collections.CollectionBase where T : class
    {
        public T this[int index] { get { return (T)List[index]; } set { List[index] = value; } }
        public int Add(T item) { return List.Add(item); }
        public void AddRange(T[] items) { foreach (T i in items) Add(i); }
        public void Insert(int index, T item) { List.Insert(index, item); }
        public void Remove(T item) { List.Remove(item); }
        public bool Contains(T item) { return List.Contains(item); }
        public int IndexOf(T item) { return List.IndexOf(item); }
        protected virtual void Inserted(int index, T item) { }
        protected virtual void Removed(int index, T item) { }
        protected virtual void Clearing() { }
        protected virtual void Cleared() { }
        protected override void OnInsertComplete(int index, object value) { Inserted(index, (T)value); }
        protected override void OnRemoveComplete(int index, object value) { Removed(index, (T)value); }
        protected override void OnSetComplete(int index, object oldValue, object newValue) { Removed(index, (T)oldValue); Inserted(index, (T)newValue); }
        protected override void OnClear() { Clearing(); }
        protected override void OnClearComplete() { Cleared(); }
    }

    /// <summary>Items held by a bar, a panel or another item.</summary>
    public class SubItemsCollection : ItemCollection<BaseItem>
    {
        private readonly Action changed;
        internal SubItemsCollection(Action changed) { this.changed = changed; }
        public BaseItem this[string name]
        {
            get { foreach (BaseItem i in this) if (i.Name == name) return i; return null; }
        }
        private bool adding;
        public new void AddRange(BaseItem[] items)
        {
            adding = true;
            try { foreach (BaseItem i in items) Add(i); } finally { adding = false; }
            changed?.Invoke();
        }
        public void InsertRange(int index, BaseItem[] items)
        {
            adding = true;
            try { foreach (BaseItem i in items) Insert(index++, i); } finally { adding = false; }
            changed?.Invoke();
        }
        internal void Changed() { changed?.Invoke(); }
        protected override void Inserted(int index, BaseItem item) { item.OwnerCollection = this; if (!adding) changed?.Invoke(); }
        protected override void Removed(int index, BaseItem item) { changed?.Invoke(); }
        protected override void Cleared() { changed?.Invoke(); }
    }

    /// <summary>Base of every item: name, text, state, sub items and Click.</summary>
    public class BaseItem : Component
    {
        private string text;
        private bool enabled = true, visible = true;
        internal ToolStripItem View;
        internal SubItemsCollection OwnerCollection;
        /// <summary>Asks the container showing this item to show it again.</summary>
        internal void NotifyOwner() { OwnerCollection?.Changed(); }

        public BaseItem() { SubItems = new SubItemsCollection(OnSubItemsChanged); }
        public BaseItem(string name) : this() { Name = name; }
        public BaseItem(string name, string text) : this(name) { Text = text; }

        public string Name { get; set; }
        public object Tag { get; set; }
        public string GlobalName { get; set; }
        public bool GlobalItem { get; set; }
        public string Tooltip { get; set; }
        public bool BeginGroup { get; set; }
        public bool Stretch { get; set; }
        public eItemAlignment ItemAlignment { get; set; }
        public bool AutoCollapseOnClick { get; set; } = true;
        public List<eShortcut> Shortcuts { get; } = new List<eShortcut>();
        public SubItemsCollection SubItems { get; }

        public virtual string Text
        {
            get { return text; }
            set { text = value; if (View != null) View.Text = value; }
        }
        public bool Enabled
        {
            get { return enabled; }
            set { if (enabled == value) return; enabled = value; if (View != null) View.Enabled = value; EnabledChanged?.Invoke(this, EventArgs.Empty); }
        }
        public bool Visible
        {
            get { return visible; }
            set { visible = value; if (View != null) View.Visible = value; }
        }

        public event EventHandler Click;
        public event EventHandler EnabledChanged;

        /// <summary>What accessibility tools see of the item; its default action clicks it.</summary>
        public AccessibleObject AccessibleObject { get { return new ItemAccessibleObject(this); } }
        private class ItemAccessibleObject : AccessibleObject
        {
            private readonly BaseItem item;
            public ItemAccessibleObject(BaseItem item) { this.item = item; }
            public override string Name { get { return item.Text; } set { item.Text = value; } }
            public override AccessibleRole Role { get { return AccessibleRole.PushButton; } }
            public override AccessibleStates State { get { return item.Enabled ? AccessibleStates.None : AccessibleStates.Unavailable; } }
            public override void DoDefaultAction() { item.RaiseClick(); }
        }

        /// <summary>Raises Click as a user click would.</summary>
        public virtual void RaiseClick() { OnClick(); }
        protected virtual void OnClick() { Click?.Invoke(this, EventArgs.Empty); }
        protected virtual void OnSubItemsChanged() { }

        /// <summary>Makes the ToolStripItem that shows this item.</summary>
        internal virtual ToolStripItem CreateView()
        {
            ToolStripItem v = SubItems.Count > 0 ? new ToolStripDropDownButton(Text) : (ToolStripItem)new ToolStripButton(Text);
            if (v is ToolStripDropDownItem dd) foreach (BaseItem s in SubItems) dd.DropDownItems.Add(s.CreateMenuView());
            return Bind(v);
        }
        internal virtual ToolStripItem CreateMenuView()
        {
            ToolStripMenuItem m = new ToolStripMenuItem(Text);
            foreach (BaseItem s in SubItems) m.DropDownItems.Add(s.CreateMenuView());
            return Bind(m);
        }
        internal ToolStripItem Bind(ToolStripItem v)
        {
            View = v;
            v.Name = Name;
            v.Enabled = enabled;
            v.Visible = visible;
            v.ToolTipText = Tooltip;
            v.Tag = this;
            if (ItemAlignment == eItemAlignment.Far) v.Alignment = ToolStripItemAlignment.Right;
            v.Click += (s, e) => RaiseClick();
            return v;
        }
        internal static void Fill(ToolStripItemCollection target, System.Collections.IEnumerable items, bool menu)
        {
            target.Clear();
            foreach (BaseItem i in items)
            {
                if (i.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                target.Add(menu ? i.CreateMenuView() : i.CreateView());
            }
        }
    }

    /// <summary>A button or menu item.</summary>
    public class ButtonItem : BaseItem
    {
        private bool isChecked;
        private Image image;
        public ButtonItem() { }
        public ButtonItem(string name) : base(name) { }
        public ButtonItem(string name, string text) : base(name, text) { }

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                if (View is ToolStripButton b) b.Checked = value;
                if (View is ToolStripMenuItem m) m.Checked = value;
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        public Image Image { get { return image; } set { image = value; if (View != null) View.Image = value; } }
        public bool AutoCheckOnClick { get; set; }
        public string OptionGroup { get; set; }
        /// <summary>
        /// ButtonStyle is only stored here, and the ToolStripButton keeps its default display of
        /// both text and image. DotNetBar uses it to choose whether the button draws its text, its
        /// image or both.
        /// </summary>
        public eButtonStyle ButtonStyle { get; set; }
        /// <summary>
        /// ColorTable is only stored, and the button is drawn with system colours whatever colour
        /// table is chosen. DotNetBar paints the button in the colours of the chosen table.
        /// </summary>
        public eButtonColor ColorTable { get; set; }
        public int ImageIndex { get; set; } = -1;
        public int ImagePaddingHorizontal { get; set; }
        public Size ImageFixedSize { get; set; }
        public int ImagePaddingVertical { get; set; }
        public Image DisabledImage { get; set; }
        public Image HoverImage { get; set; }
        public Image PressedImage { get; set; }
        /// <summary>
        /// FontBold, FontItalic and HotFontBold are only stored, and the text is never drawn bold
        /// or italic. DotNetBar draws the caption in the bold or italic style they ask for.
        /// </summary>
        public bool FontBold { get; set; }
        public bool FontItalic { get; set; }
        public bool HotFontBold { get; set; }
        public Color ForeColor { get; set; }
        public RoundRectangleShapeDescriptor Shape { get; set; }
        public bool IsMouseOver { get { return View != null && View.Selected; } }

        public event EventHandler CheckedChanged;

        protected override void OnClick()
        {
            // With an OptionGroup set, a click only sets this item's Checked to true and leaves
            // the other items of the same group as they were. In DotNetBar, items that share an
            // OptionGroup act as radio buttons, so checking one unchecks the rest.
            if (AutoCheckOnClick) Checked = string.IsNullOrEmpty(OptionGroup) ? !Checked : true;
            base.OnClick();
        }
        internal override ToolStripItem CreateView()
        {
            ToolStripItem v = base.CreateView();
            v.Image = image;
            if (v is ToolStripButton b) b.Checked = isChecked;
            return v;
        }
        internal override ToolStripItem CreateMenuView()
        {
            ToolStripItem v = base.CreateMenuView();
            v.Image = image;
            ((ToolStripMenuItem)v).Checked = isChecked;
            return v;
        }
    }

    /// <summary>A text label among items.</summary>
    public class LabelItem : BaseItem
    {
        public LabelItem() { }
        public LabelItem(string name, string text) : base(name, text) { }
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public Image Image { get; set; }
        public eImagePosition ImagePosition { get; set; }
        public eBorderSide BorderSide { get; set; }
        public Color SingleLineColor { get; set; }
        public int PaddingLeft { get; set; }
        public int PaddingRight { get; set; }
        public StringAlignment TextAlignment { get; set; }
        public int Width { get; set; }
        internal override ToolStripItem CreateView()
        {
            ToolStripLabel l = new ToolStripLabel(Text, Image);
            if (Font != null) l.Font = Font;
            if (!ForeColor.IsEmpty) l.ForeColor = ForeColor;
            return Bind(l);
        }
        internal override ToolStripItem CreateMenuView() { return CreateView(); }
    }

    /// <summary>Hosts any control among items.</summary>
    public class ControlContainerItem : BaseItem
    {
        private Control control;
        public ControlContainerItem() { }
        public ControlContainerItem(string name) : base(name) { }
        public Control Control
        {
            get { return control; }
            set { control = value; NotifyOwner(); }
        }
        public bool AllowItemResize { get; set; }
        public eMenuVisibility MenuVisibility { get; set; }
        internal override ToolStripItem CreateView() { return control == null ? Bind(new ToolStripLabel()) : Bind(new ToolStripControlHost(control)); }
        internal override ToolStripItem CreateMenuView() { return CreateView(); }
    }

    /// <summary>A text box among items.</summary>
    public class TextBoxItem : BaseItem
    {
        private readonly ToolStripTextBox box = new ToolStripTextBox();
        public TextBoxItem()
        {
            box.TextChanged += (s, e) => TextChanged?.Invoke(this, e);
            box.KeyDown += (s, e) => KeyDown?.Invoke(this, e);
            InputButtonSettings.Attach(box.TextBox, ButtonCustom, () => ButtonCustomClick?.Invoke(this, EventArgs.Empty));
        }
        public TextBoxItem(string name) : this() { Name = name; }
        public override string Text { get { return box.Text; } set { box.Text = value; } }
        public int TextBoxWidth { get { return box.Width; } set { box.Width = value; } }
        public int MaxLength { get { return box.MaxLength; } set { box.MaxLength = value; } }
        public bool AlwaysShowCaption { get; set; }
        public bool ShowSubItems { get; set; }
        public bool FocusHighlightEnabled { get; set; }
        /// <summary>
        /// WatermarkText, WatermarkColor and WatermarkBehavior are only stored, and an empty box
        /// shows nothing. DotNetBar draws the watermark text in an empty box.
        /// </summary>
        public string WatermarkText { get; set; }
        public Color WatermarkColor { get; set; }
        public eWatermarkBehavior WatermarkBehavior { get; set; }
        public InputButtonSettings ButtonCustom { get; } = new InputButtonSettings();
        public event EventHandler TextChanged;
        public event KeyEventHandler KeyDown;
        public event EventHandler ButtonCustomClick;
        public void Focus() { box.Focus(); }
        internal override ToolStripItem CreateView() { return Bind(box); }
        internal override ToolStripItem CreateMenuView() { return CreateView(); }
    }

    /// <summary>A drop-down list among items.</summary>
    public class ComboBoxItem : BaseItem
    {
        private readonly ToolStripComboBox box = new ToolStripComboBox();
        public ComboBoxItem() { box.DropDownStyle = ComboBoxStyle.DropDownList; box.SelectedIndexChanged += (s, e) => SelectedIndexChanged?.Invoke(this, e); }
        public ComboBoxItem(string name) : this() { Name = name; }
        public ComboBox.ObjectCollection Items { get { return box.Items; } }
        public int SelectedIndex { get { return box.SelectedIndex; } set { box.SelectedIndex = value; } }
        public object SelectedItem { get { return box.SelectedItem; } set { box.SelectedItem = value; } }
        public int ComboWidth { get { return box.Width; } set { box.Width = value; } }
        public int DropDownHeight { get { return box.DropDownHeight; } set { box.DropDownHeight = value; } }
        public int DropDownWidth { get { return box.DropDownWidth; } set { box.DropDownWidth = value; } }
        public int ItemHeight { get; set; }
        /// <summary>
        /// WatermarkText is only stored, and no watermark is drawn when nothing is selected.
        /// DotNetBar draws it in an empty combo box.
        /// </summary>
        public string WatermarkText { get; set; }
        public event EventHandler SelectedIndexChanged;
        internal override ToolStripItem CreateView() { return Bind(box); }
        internal override ToolStripItem CreateMenuView() { return CreateView(); }
    }

    /// <summary>A control that shows its items on a ToolStrip filling it; other controls may be added beside.</summary>
    public abstract class ItemStripControl : Control
    {
        internal readonly ToolStrip Strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, CanOverflow = false };
        protected override Size DefaultSize { get { return new Size(200, 25); } }
        private int updating;
        protected ItemStripControl()
        {
            Items = new SubItemsCollection(Rebuild);
            Controls.Add(Strip);
        }
        public SubItemsCollection Items { get; }
        public void BeginUpdate() { updating++; }
        public void EndUpdate() { if (--updating <= 0) { updating = 0; Rebuild(); } }
        private void Rebuild() { if (updating == 0) BaseItem.Fill(Strip.Items, Items, false); }
        public override Color BackColor { get { return base.BackColor; } set { base.BackColor = value; Strip.BackColor = value; } }
    }

    /// <summary>A tool bar or menu bar.</summary>
    public class Bar : ItemStripControl, ISupportInitialize
    {
        public Bar() { }
        public Bar(string text) : this() { Text = text; }
        public void BeginInit() { BeginUpdate(); }
        public void EndInit() { EndUpdate(); }
        public eDotNetBarStyle Style { get; set; }
        public ColorScheme ColorScheme { get; } = new ColorScheme();
        public eDockSide DockSide { get; set; }
        public eGrabHandleStyle GrabHandleStyle { get; set; }
        public bool AntiAlias { get; set; }
        public bool CanAutoHide { get; set; }
        public bool CanCustomize { get; set; }
        public bool CanUndock { get; set; }
        public bool RoundCorners { get; set; }
        public Color SingleLineColor { get; set; }
        public bool Stretch { get; set; }
    }

    /// <summary>A panel of items laid out in a row or a column.</summary>
    public class ItemPanel : ItemStripControl
    {
        private eOrientation orientation;
        public eOrientation LayoutOrientation
        {
            get { return orientation; }
            set { orientation = value; Strip.LayoutStyle = value == eOrientation.Vertical ? ToolStripLayoutStyle.VerticalStackWithOverflow : ToolStripLayoutStyle.HorizontalStackWithOverflow; }
        }
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public eDotNetBarStyle Style { get; set; }
        public bool FadeEffect { get; set; }
        public bool AutoScroll { get; set; }
        public string LicenseKey { get; set; }
        public bool ContainerControlProcessDialogKey { get; set; }
    }

    /// <summary>A group of items in an ExplorerBar, with a title that expands and collapses it.</summary>
    public class ExplorerBarGroupItem : BaseItem
    {
        private bool expanded = true;
        internal ToolStrip Strip;
        public ExplorerBarGroupItem() { }
        public ExplorerBarGroupItem(string name, string text) : base(name, text) { }
        public bool Expanded
        {
            get { return expanded; }
            set { expanded = value; if (Strip != null) Strip.Visible = value; }
        }
        public ElementStyle BackStyle { get; } = new ElementStyle();
        public ElementStyle TitleStyle { get; } = new ElementStyle();
        public ElementStyle TitleHotStyle { get; } = new ElementStyle();
        public eExplorerBarStockStyle StockStyle { get; set; }
        public bool XPSpecialGroup { get; set; }
        public Cursor Cursor { get; set; }
        public Color ExpandBackColor { get; set; }
        public Color ExpandBorderColor { get; set; }
        public Color ExpandForeColor { get; set; }
        public Color ExpandHotBackColor { get; set; }
        public Color ExpandHotBorderColor { get; set; }
        public Color ExpandHotForeColor { get; set; }
        public Rectangle Bounds { get { return Strip == null ? Rectangle.Empty : Strip.Bounds; } }
    }

    /// <summary>A side bar of groups of items.</summary>
    public class ExplorerBar : Panel, ISupportInitialize
    {
        public ExplorerBar() { Groups = new SubItemsCollection(Rebuild); AutoScroll = true; }
        public SubItemsCollection Groups { get; }
        public ElementStyle BackStyle { get; } = new ElementStyle();
        public eExplorerBarStockStyle StockStyle { get; set; }
        public ImageList GroupImages { get; set; }
        public ImageList Images { get; set; }
        public int GroupSpacing { get; set; }
        /// <summary>
        /// AnimationEnabled and AnimationTime are only stored. Clicking a group's title shows or
        /// hides its items at once, whereas DotNetBar animates the expanding and collapsing when
        /// animation is enabled.
        /// </summary>
        public bool AnimationEnabled { get; set; }
        public int AnimationTime { get; set; }
        public bool ThemeAware { get; set; }
        public void BeginInit() { }
        public void EndInit() { Rebuild(); }
        private void Rebuild()
        {
            Controls.Clear();
            for (int i = Groups.Count - 1; i >= 0; i--)
            {
                ExplorerBarGroupItem g = Groups[i] as ExplorerBarGroupItem;
                if (g == null) continue;
                ToolStrip strip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, CanOverflow = false, LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow, Visible = g.Expanded };
                BaseItem.Fill(strip.Items, g.SubItems, false);
                g.Strip = strip;
                Button title = new Button { Text = g.Text, Dock = DockStyle.Top, FlatStyle = FlatStyle.Flat, Visible = g.Visible };
                title.Click += (s, e) => { g.Expanded = !g.Expanded; g.RaiseClick(); };
                Controls.Add(strip);
                Controls.Add(title);
            }
        }
    }
}
