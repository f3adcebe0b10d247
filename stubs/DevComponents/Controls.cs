// Stands in for DevComponents DotNetBar: buttons, labels, panels, splitters, tab controls, the wizard,
// tooltips and localisation, each built on the standard Windows Forms control beneath it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevComponents.DotNetBar.Rendering;

namespace DevComponents.DotNetBar
{
    /// <summary>Settings of a button inside an input control (custom, clear, drop-down...).</summary>
    public class InputButtonSettings
    {
        private bool visible;
        private Image image;
        internal Action Changed;
        public bool Visible { get { return visible; } set { visible = value; Changed?.Invoke(); } }
        public Image Image { get { return image; } set { image = value; Changed?.Invoke(); } }
        public eShortcut Shortcut { get; set; }

        /// <summary>A small button at the right of a text box that shows these settings and raises click.</summary>
        internal static Button Attach(Control box, InputButtonSettings settings, Action click)
        {
            Button b = new Button { Dock = DockStyle.Right, Width = 20, Visible = false, Cursor = Cursors.Default, FlatStyle = FlatStyle.Flat, Text = "..." };
            b.FlatAppearance.BorderSize = 0;
            settings.Changed = () => { b.Visible = settings.Visible; b.Image = settings.Image; b.Text = settings.Image == null ? "..." : ""; };
            b.Click += (s, e) => click();
            box.Controls.Add(b);
            return b;
        }
    }

    /// <summary>Stands in for DotNetBar's PopupItemControl, the base of ButtonX that carries the style.</summary>
    public class PopupItemControl : Button
    {
        public eDotNetBarStyle Style { get; set; }
    }

    /// <summary>A push button that may also check and hold sub items.</summary>
    public class ButtonX : PopupItemControl
    {
        private bool isChecked;
        public ButtonX() { SubItems = new SubItemsCollection(null); }
        public SubItemsCollection SubItems { get; }
        public List<eShortcut> Shortcuts { get; } = new List<eShortcut>();
        public bool Checked
        {
            get { return isChecked; }
            set { if (isChecked == value) return; isChecked = value; Invalidate(); CheckedChanged?.Invoke(this, EventArgs.Empty); }
        }
        public bool AutoCheckOnClick { get; set; }
        public bool AutoExpandOnClick { get; set; }
        /// <summary>Pixels between the image and the text.</summary>
        public int ImageTextSpacing { get; set; }
        /// <summary>
        /// ColorTable, Shape, HotTrackingStyle, AntiAlias, EnableMarkup, FocusCuesEnabled,
        /// ImageFixedSize and Tooltip are only stored and never change how this stub paints or
        /// behaves. Unlike DotNetBar's ButtonX, which draws itself from its colour table and shape,
        /// this stub uses custom colours only through CustomColorName. Otherwise it draws as a
        /// plain Windows Forms button.
        /// </summary>
        public eButtonColor ColorTable { get; set; }
        public string CustomColorName { get; set; }
        public RoundRectangleShapeDescriptor Shape { get; set; }
        public eHotTrackingStyle HotTrackingStyle { get; set; }
        public bool AntiAlias { get; set; }
        public bool EnableMarkup { get; set; }
        public bool FocusCuesEnabled { get; set; }
        public Size ImageFixedSize { get; set; }
        public string Tooltip { get; set; }
        public eButtonTextAlignment TextAlignment { get; set; } = eButtonTextAlignment.Center;
        public event EventHandler CheckedChanged;
        private bool mouseOver, mouseDown;
        protected override void OnMouseEnter(EventArgs e) { mouseOver = true; Invalidate(); base.OnMouseEnter(e); }
        protected override void OnMouseLeave(EventArgs e) { mouseOver = false; Invalidate(); base.OnMouseLeave(e); }
        protected override void OnMouseDown(MouseEventArgs mevent) { mouseDown = true; Invalidate(); base.OnMouseDown(mevent); }
        protected override void OnMouseUp(MouseEventArgs mevent) { mouseDown = false; Invalidate(); base.OnMouseUp(mevent); }
        /// <summary>Paints with the colour table named CustomColorName when the global renderer holds one.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Office2007ButtonItemColorTable t = string.IsNullOrEmpty(CustomColorName) ? null
                : (GlobalManager.Renderer as Office2007Renderer)?.ColorTable.ButtonItemColors[CustomColorName];
            if (t == null)
            {
                base.OnPaint(e);
                if (isChecked) ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.Highlight, ButtonBorderStyle.Solid);
                return;
            }
            Office2007ButtonItemStateColorTable s = !Enabled ? t.Disabled : mouseDown ? t.Pressed : isChecked ? t.Checked : mouseOver ? t.MouseOver : t.Default;
            s = s ?? t.Default;
            if (s == null) { base.OnPaint(e); return; }
            Rectangle r = ClientRectangle, top = new Rectangle(0, 0, r.Width, r.Height / 2), bottom = new Rectangle(0, r.Height / 2, r.Width, r.Height - r.Height / 2);
            FillGradient(e.Graphics, top, s.TopBackground);
            FillGradient(e.Graphics, bottom, s.BottomBackground);
            ControlPaint.DrawBorder(e.Graphics, r, s.OuterBorder.Start, ButtonBorderStyle.Solid);
            if (Image != null) e.Graphics.DrawImage(Image, 3, (r.Height - Image.Height) / 2);
            int textLeft = Image == null ? 0 : 3 + Image.Width + ImageTextSpacing;
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(textLeft, 0, Math.Max(0, r.Width - textLeft), r.Height), s.Text, TextFormatFlags.VerticalCenter |
                (TextAlignment == eButtonTextAlignment.Left ? TextFormatFlags.Left : TextAlignment == eButtonTextAlignment.Right ? TextFormatFlags.Right : TextFormatFlags.HorizontalCenter));
        }
        private static void FillGradient(Graphics g, Rectangle r, LinearGradientColorTable c)
        {
            if (r.Width <= 0 || r.Height <= 0 || c == null) return;
            using (Brush b = new LinearGradientBrush(r, c.Start, c.End.IsEmpty ? c.Start : c.End, c.GradientAngle)) g.FillRectangle(b, r);
        }
        protected override void OnClick(EventArgs e)
        {
            if (AutoCheckOnClick) Checked = !Checked;
            base.OnClick(e);
            if (AutoExpandOnClick && SubItems.Count > 0)
            {
                ContextMenuStrip menu = new ContextMenuStrip();
                BaseItem.Fill(menu.Items, SubItems, true);
                menu.Show(this, new Point(0, Height));
            }
        }
    }

    /// <summary>A label that draws its text.</summary>
    public class LabelX : Label
    {
        public LabelX() { base.TextAlign = ContentAlignment.MiddleLeft; }
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public eDotNetBarStyle Style { get; set; }
        public bool AntiAlias { get; set; }
        public eImagePosition ImagePosition { get; set; }
        public Color SingleLineColor { get; set; }
        public int PaddingBottom { get; set; }
        public int PaddingLeft { get; set; }
        public int PaddingRight { get; set; }
        public int PaddingTop { get; set; }
        public bool WordWrap { get; set; }
        public StringAlignment TextAlignment { get; set; }
        public StringAlignment TextLineAlignment { get; set; } = StringAlignment.Center;
        public event MarkupLinkClickEventHandler MarkupLinkClick;
        protected override void OnPaint(PaintEventArgs e)
        {
            using (StringFormat f = new StringFormat { Alignment = TextAlignment, LineAlignment = TextLineAlignment })
            using (Brush b = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
            {
                if (!WordWrap) f.FormatFlags |= StringFormatFlags.NoWrap;
                if (Image != null) e.Graphics.DrawImage(Image, 0, (Height - Image.Height) / 2);
                Rectangle r = new Rectangle(PaddingLeft + (Image != null && ImagePosition == eImagePosition.Left ? Image.Width : 0), PaddingTop,
                    Width - PaddingLeft - PaddingRight, Height - PaddingTop - PaddingBottom);
                // Markup is reduced by PlainText to bare text before drawing, so tags such as
                // bold, font or colour do not show here, unlike DotNetBar's LabelX, which renders
                // its text-markup. BackgroundStyle, Style, AntiAlias and SingleLineColor are
                // stored but never drawn.
                e.Graphics.DrawString(PlainText(Text), Font, b, r, f);
            }
        }
        /// <summary>The text without its markup tags; a line break tag starts a new line.</summary>
        internal static string PlainText(string markup)
        {
            if (string.IsNullOrEmpty(markup)) return markup;
            string s = System.Text.RegularExpressions.Regex.Replace(markup, @"<br\s*/?>", Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            return System.Net.WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Replace(s, "<[^>]*>", ""));
        }
        /// <summary>A click on a label whose markup holds a link raises MarkupLinkClick for that link.</summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // A click anywhere on the label raises MarkupLinkClick for the first link found in
            // Text, and every other link is ignored. DotNetBar raises the event only when the link
            // itself is clicked. Name is empty when the tag has no name attribute before href.
            System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(Text ?? "", "<a\\s+(?:name=[\"']([^\"']*)[\"']\\s+)?href=[\"']([^\"']*)[\"']", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            if (m.Success) MarkupLinkClick?.Invoke(this, new MarkupLinkClickEventArgs(m.Groups[1].Value, m.Groups[2].Value));
        }
    }

    public delegate void MarkupLinkClickEventHandler(object sender, MarkupLinkClickEventArgs e);
    public class MarkupLinkClickEventArgs : EventArgs
    {
        public MarkupLinkClickEventArgs(string name, string hRef) { Name = name; HRef = hRef; }
        public string Name { get; }
        public string HRef { get; }
    }

    /// <summary>A panel that paints its background and its text.</summary>
    public class PanelEx : Panel
    {
        public ItemStyle Style { get; } = new ItemStyle();
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public Color CanvasColor { get; set; }
        public override string Text { get { return base.Text; } set { base.Text = value; Invalidate(); } }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle r = ClientRectangle;
            if (r.Width <= 0 || r.Height <= 0) return;
            Color c1 = Style.BackColor1.Color, c2 = Style.BackColor2.Color;
            if (!c1.IsEmpty)
                using (Brush b = c2.IsEmpty ? (Brush)new SolidBrush(c1) : new LinearGradientBrush(r, c1, c2, Style.GradientAngle))
                    e.Graphics.FillRectangle(b, r);
            if (Style.Border != eBorderType.None)
                ControlPaint.DrawBorder(e.Graphics, r, Style.BorderColor.Color.IsEmpty ? SystemColors.ControlDark : Style.BorderColor.Color, ButtonBorderStyle.Solid);
            if (!string.IsNullOrEmpty(Text))
                using (StringFormat f = new StringFormat { Alignment = Style.Alignment, LineAlignment = StringAlignment.Center })
                using (Brush b = new SolidBrush(Style.ForeColor.Color.IsEmpty ? ForeColor : Style.ForeColor.Color))
                    e.Graphics.DrawString(Text, Font, b, r, f);
        }
    }

    /// <summary>A panel of a NavigationPane.</summary>
    public class NavigationPanePanel : PanelEx { }

    /// <summary>A side pane that collapses to a narrow strip and expands back.</summary>
    public class NavigationPane : Panel
    {
        private bool expanded = true;
        private int expandedWidth;
        public bool Expanded
        {
            get { return expanded; }
            set
            {
                if (expanded == value) return;
                expanded = value;
                if (!value) { expandedWidth = Width; Width = 24; } else if (expandedWidth > 0) Width = expandedWidth;
                foreach (Control c in Controls) c.Visible = value;
            }
        }
        /// <summary>Lays out the panels again.</summary>
        public void RecalcLayout() { PerformLayout(); Invalidate(); }
    }

    /// <summary>An edge of a form where bars dock.</summary>
    public class DockSite : Panel { }

    public delegate void ExpandChangeEventHandler(object sender, ExpandedChangeEventArgs e);
    public class ExpandedChangeEventArgs : EventArgs
    {
        public ExpandedChangeEventArgs(bool newExpandedValue) { NewExpandedValue = newExpandedValue; }
        public bool NewExpandedValue { get; }
        public bool Cancel { get; set; }
    }

    /// <summary>A panel with a title bar whose click collapses it to the title or expands it back.</summary>
    public class ExpandablePanel : PanelEx
    {
        private bool expanded = true;
        private readonly Label title = new Label { Dock = DockStyle.Top, Height = 26, TextAlign = ContentAlignment.MiddleLeft };
        public ExpandablePanel()
        {
            Controls.Add(title);
            title.Click += (s, e) => Expanded = !Expanded;
        }
        protected override void OnControlAdded(ControlEventArgs e) { base.OnControlAdded(e); if (e.Control != title) title.SendToBack(); }
        public ItemStyle TitleStyle { get; } = new ItemStyle();
        public string TitleText { get { return title.Text; } set { title.Text = value; } }
        public Rectangle ExpandedBounds { get; set; }
        public bool Expanded
        {
            get { return expanded; }
            set
            {
                if (expanded == value) return;
                ExpandedChangeEventArgs a = new ExpandedChangeEventArgs(value);
                ExpandedChanging?.Invoke(this, a);
                if (a.Cancel) return;
                expanded = value;
                if (!value) { ExpandedBounds = Bounds; if (Dock == DockStyle.Left || Dock == DockStyle.Right) Width = title.Height; else Height = title.Height; }
                else if (!ExpandedBounds.IsEmpty) { if (Dock == DockStyle.Left || Dock == DockStyle.Right) Width = ExpandedBounds.Width; else Height = ExpandedBounds.Height; }
                foreach (Control c in Controls) if (c != title) c.Visible = value;
                ExpandedChanged?.Invoke(this, a);
            }
        }
        public event ExpandChangeEventHandler ExpandedChanging;
        public event ExpandChangeEventHandler ExpandedChanged;
    }

    /// <summary>A splitter whose click hides or shows the control it expands.</summary>
    public class ExpandableSplitter : Splitter
    {
        private bool expanded = true;
        public Control ExpandableControl { get; set; }
        public bool Expanded
        {
            get { return expanded; }
            set
            {
                if (expanded == value) return;
                ExpandedChangeEventArgs a = new ExpandedChangeEventArgs(value);
                ExpandedChanging?.Invoke(this, a);
                if (a.Cancel) return;
                expanded = value;
                if (ExpandableControl != null) ExpandableControl.Visible = value;
                ExpandedChanged?.Invoke(this, a);
            }
        }
        public event ExpandChangeEventHandler ExpandedChanging;
        public event ExpandChangeEventHandler ExpandedChanged;
        protected override void OnDoubleClick(EventArgs e) { base.OnDoubleClick(e); Expanded = !Expanded; }
        /// <summary>
        /// All of the colour and colour-scheme properties below are only stored, and this stub
        /// paints as a plain Windows Forms Splitter. DotNetBar's ExpandableSplitter draws its
        /// background, grip and expand mark with them. Here a double click toggles Expanded, which
        /// shows or hides ExpandableControl.
        /// </summary>
        public eSplitterStyle Style { get; set; }
        public Color BackColor2 { get; set; }
        public eColorSchemePart BackColorSchemePart { get; set; }
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public Color ExpandFillColor { get; set; }
        public eColorSchemePart ExpandFillColorSchemePart { get; set; }
        public Color ExpandLineColor { get; set; }
        public eColorSchemePart ExpandLineColorSchemePart { get; set; }
        public Color GripDarkColor { get; set; }
        public eColorSchemePart GripDarkColorSchemePart { get; set; }
        public Color GripLightColor { get; set; }
        public eColorSchemePart GripLightColorSchemePart { get; set; }
        public Color HotBackColor { get; set; }
        public Color HotBackColor2 { get; set; }
        public eColorSchemePart HotBackColorSchemePart { get; set; }
        public eColorSchemePart HotBackColor2SchemePart { get; set; }
        public Color HotExpandFillColor { get; set; }
        public eColorSchemePart HotExpandFillColorSchemePart { get; set; }
        public Color HotExpandLineColor { get; set; }
        public eColorSchemePart HotExpandLineColorSchemePart { get; set; }
        public Color HotGripDarkColor { get; set; }
        public eColorSchemePart HotGripDarkColorSchemePart { get; set; }
        public Color HotGripLightColor { get; set; }
        public eColorSchemePart HotGripLightColorSchemePart { get; set; }
    }

    /// <summary>Tabs of a TabControl or SuperTabControl.</summary>
    public class TabsCollection<T> : ItemCollection<T> where T : class
    {
        private readonly Action<int, T> added;
        internal TabsCollection(Action<int, T> added) { this.added = added; }
        protected override void Inserted(int index, T item) { added(index, item); }
    }

    /// <summary>A tab of a TabControl; its page is AttachedControl.</summary>
    public class TabItem : BaseItem
    {
        public TabItem() { }
        public TabItem(IContainer container) { container?.Add(this); }
        private Control attached;
        internal Action Owner;
        public Control AttachedControl { get { return attached; } set { attached = value; Owner?.Invoke(); } }
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public override string Text { get { return base.Text; } set { base.Text = value; if (attached != null) attached.Text = value; } }
    }

    /// <summary>The page of one TabItem.</summary>
    public class TabControlPanel : TabPage
    {
        public TabItem TabItem { get; set; }
        public ItemStyle Style { get; } = new ItemStyle();
        public Color CanvasColor { get; set; }
    }

    /// <summary>A tab control whose Tabs are TabItems shown by their TabControlPanels.</summary>
    public class TabControl : System.Windows.Forms.TabControl, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public TabControl() { Tabs = new TabsCollection<TabItem>(OnTabAdded); }
        public TabsCollection<TabItem> Tabs { get; }
        public TabColorScheme ColorScheme { get; } = new TabColorScheme();
        public eTabStripStyle Style { get; set; }
        public eTabLayoutType TabLayoutType { get; set; }
        public bool CanReorderTabs { get; set; }
        /// <summary>
        /// TabsVisible, Style, TabLayoutType, CanReorderTabs, SelectedTabFont, BackColor2 and
        /// ColorScheme are only stored, so the tab strip stays visible and cannot be reordered. In
        /// DotNetBar, setting TabsVisible to false hides the tab strip.
        /// </summary>
        public bool TabsVisible { get; set; } = true;
        public Font SelectedTabFont { get; set; }
        public Color BackColor2 { get; set; }
        public new TabItem SelectedTab
        {
            get { int i = SelectedIndex; return i >= 0 && i < Tabs.Count ? TabOf(base.SelectedTab) : null; }
            set { if (value?.AttachedControl is TabPage p && TabPages.Contains(p)) base.SelectedTab = p; }
        }
        public int SelectedTabIndex
        {
            get { TabItem t = SelectedTab; return t == null ? -1 : Tabs.IndexOf(t); }
            set { if (value >= 0 && value < Tabs.Count) SelectedTab = Tabs[value]; }
        }
        private TabItem TabOf(TabPage p) { foreach (TabItem t in Tabs) if (t.AttachedControl == p) return t; return null; }
        private void OnTabAdded(int index, TabItem t) { t.Owner = Sync; Sync(); }
        /// <summary>Puts the pages of the tabs in the order of Tabs, titled by their tabs.</summary>
        private void Sync() { SyncPages(this, Tabs); }
        internal static void SyncPages(System.Windows.Forms.TabControl tc, System.Collections.IEnumerable tabs)
        {
            int i = 0;
            TabPage sel = tc.SelectedTab;
            foreach (BaseItem t in tabs)
            {
                TabPage p = (t as TabItem)?.AttachedControl as TabPage ?? (t as SuperTabItem)?.AttachedControl as TabPage;
                if (p == null) continue;
                p.Text = t.Text;
                int cur = tc.TabPages.IndexOf(p);
                if (cur != i) { if (cur >= 0) tc.TabPages.Remove(p); tc.TabPages.Insert(Math.Min(i, tc.TabPages.Count), p); }
                i++;
            }
            if (sel != null && tc.TabPages.Contains(sel)) tc.SelectedTab = sel;
        }
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is TabControlPanel p && p.TabItem != null && Tabs.Contains(p.TabItem)) p.Text = p.TabItem.Text;
        }
    }

    public class SuperTabStripSelectedTabChangedEventArgs : EventArgs
    {
        public SuperTabStripSelectedTabChangedEventArgs(BaseItem oldValue, BaseItem newValue) { OldValue = oldValue; NewValue = newValue; }
        public BaseItem OldValue { get; }
        public BaseItem NewValue { get; }
    }

    /// <summary>A tab of a SuperTabControl; its page is AttachedControl.</summary>
    public class SuperTabItem : BaseItem
    {
        private Control attached;
        internal Action Owner;
        public Control AttachedControl { get { return attached; } set { attached = value; Owner?.Invoke(); } }
        public object TabStripItem { get; set; }
        public SuperTabItemColorTable TabColor { get; set; }
        public override string Text { get { return base.Text; } set { base.Text = value; if (attached != null) attached.Text = value; } }
    }

    /// <summary>The page of one SuperTabItem.</summary>
    public class SuperTabControlPanel : TabPage
    {
        public SuperTabItem TabItem { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
    }

    /// <summary>Close and menu boxes of a SuperTabControl.</summary>
    public class SuperTabControlBox : BaseItem
    {
        public BaseItem CloseBox { get; } = new BaseItem();
        public BaseItem MenuBox { get; } = new BaseItem();
    }

    /// <summary>A tab control whose Tabs are SuperTabItems shown by their SuperTabControlPanels.</summary>
    public class SuperTabControl : System.Windows.Forms.TabControl, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        private SuperTabItem lastTab;
        public SuperTabControl() { Tabs = new TabsCollection<BaseItem>(OnTabAdded); }
        public TabsCollection<BaseItem> Tabs { get; }
        public SuperTabControlBox ControlBox { get; } = new SuperTabControlBox();
        public bool AntiAlias { get; set; }
        public bool HorizontalText { get; set; }
        public bool ReorderTabsEnabled { get; set; }
        public Font SelectedTabFont { get; set; }
        public Font TabFont { get; set; }
        public int TabHorizontalSpacing { get; set; }
        public int TabVerticalSpacing { get; set; }
        public eTabStripAlignment TabAlignment { get; set; }
        public eSuperTabStyle TabStyle { get; set; }
        public object TabStripColor { get; set; }
        public eItemAlignment TextAlignment { get; set; }
        /// <summary>
        /// As with TabControl, TabsVisible and the font, spacing, alignment and style properties
        /// are stored but never applied to the underlying Windows Forms tab strip. Setting
        /// TabsVisible to false leaves the tabs showing here.
        /// </summary>
        public bool TabsVisible { get; set; } = true;
        public SuperTabItem SelectedTab
        {
            get { foreach (BaseItem t in Tabs) if (t is SuperTabItem s && s.AttachedControl == base.SelectedTab && s.AttachedControl != null) return s; return null; }
            set { if (value?.AttachedControl is TabPage p && TabPages.Contains(p)) base.SelectedTab = p; }
        }
        public int SelectedTabIndex
        {
            get { SuperTabItem t = SelectedTab; return t == null ? -1 : Tabs.IndexOf(t); }
            set { if (value >= 0 && value < Tabs.Count) SelectedTab = Tabs[value] as SuperTabItem; }
        }
        public event EventHandler<SuperTabStripSelectedTabChangedEventArgs> SelectedTabChanged;
        private void OnTabAdded(int index, BaseItem t)
        {
            if (t is SuperTabItem s) s.Owner = () => TabControl.SyncPages(this, Tabs);
            TabControl.SyncPages(this, Tabs);
        }
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SuperTabItem now = SelectedTab;
            if (now == lastTab) return;
            SuperTabItem old = lastTab;
            lastTab = now;
            SelectedTabChanged?.Invoke(this, new SuperTabStripSelectedTabChangedEventArgs(old, now));
        }
    }

    public delegate void WizardCancelPageChangeEventHandler(object sender, WizardCancelPageChangeEventArgs e);
    public delegate void WizardPageChangeEventHandler(object sender, WizardPageChangeEventArgs e);
    public class WizardPageChangeEventArgs : EventArgs
    {
        public WizardPageChangeEventArgs(WizardPage newPage, WizardPage oldPage, eWizardPageChangeSource source) { NewPage = newPage; OldPage = oldPage; PageChangeSource = source; }
        public WizardPage NewPage { get; set; }
        public WizardPage OldPage { get; }
        public eWizardPageChangeSource PageChangeSource { get; }
    }
    public class WizardCancelPageChangeEventArgs : WizardPageChangeEventArgs
    {
        public WizardCancelPageChangeEventArgs(WizardPage newPage, WizardPage oldPage, eWizardPageChangeSource source) : base(newPage, oldPage, source) { }
        public bool Cancel { get; set; }
    }

    /// <summary>One step of a Wizard.</summary>
    public class WizardPage : Panel
    {
        private eWizardButtonState next, back, finish;
        private string title, description;
        public eWizardButtonState NextButtonEnabled { get { return next; } set { next = value; Changed(); } }
        public eWizardButtonState BackButtonEnabled { get { return back; } set { back = value; Changed(); } }
        public eWizardButtonState FinishButtonEnabled { get { return finish; } set { finish = value; Changed(); } }
        public string PageTitle { get { return title; } set { title = value; Changed(); } }
        public string PageDescription { get { return description; } set { description = value; Changed(); } }
        private void Changed() { (Parent?.Parent as Wizard)?.UpdateButtons(); }
        public bool InteriorPage { get; set; } = true;
        public bool AntiAlias { get; set; }
        public ElementStyle Style { get; } = new ElementStyle();
        public ElementStyle StyleMouseDown { get; } = new ElementStyle();
        public ElementStyle StyleMouseOver { get; } = new ElementStyle();
    }

    /// <summary>Pages of a Wizard.</summary>
    public class WizardPageCollection : ItemCollection<WizardPage>
    {
        private readonly Wizard owner;
        internal WizardPageCollection(Wizard owner) { this.owner = owner; }
        protected override void Inserted(int index, WizardPage item) { owner.PageAdded(item); }
        protected override void Removed(int index, WizardPage item) { owner.PageRemoved(item); }
    }

    /// <summary>Steps through its WizardPages with Back / Next / Finish / Cancel / Help buttons.</summary>
    public class Wizard : UserControl
    {
        private readonly Panel header = new Panel { Dock = DockStyle.Top, Height = 60 };
        private readonly Label headerTitle = new Label { Location = new Point(10, 6), AutoSize = true, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) };
        private readonly Label headerDescription = new Label { Location = new Point(20, 28), AutoSize = true };
        private readonly FlowLayoutPanel footer = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4) };
        private readonly Panel body = new Panel { Dock = DockStyle.Fill };
        private readonly Button backButton = new Button { Text = "< Back" }, nextButton = new Button { Text = "Next >" },
            finishButton = new Button { Text = "Finish" }, cancelButton = new Button { Text = "Cancel" }, helpButton = new Button { Text = "Help" };
        private WizardPage selected;

        public Wizard()
        {
            WizardPages = new WizardPageCollection(this);
            header.Controls.Add(headerTitle);
            header.Controls.Add(headerDescription);
            footer.Controls.AddRange(new Control[] { helpButton, cancelButton, finishButton, nextButton, backButton });
            Controls.Add(body);
            Controls.Add(header);
            Controls.Add(footer);
            backButton.Click += (s, e) => NavigateBack();
            nextButton.Click += (s, e) => NavigateNext();
            finishButton.Click += (s, e) => FinishButtonClick?.Invoke(this, new CancelEventArgs());
            cancelButton.Click += (s, e) => CancelButtonClick?.Invoke(this, new CancelEventArgs());
            helpButton.Click += (s, e) => HelpButtonClick?.Invoke(this, new CancelEventArgs());
        }

        protected override Control.ControlCollection CreateControlsInstance() { return new WizardControls(this); }
        /// <summary>Puts pages added to the wizard's controls into its page area.</summary>
        private class WizardControls : Control.ControlCollection
        {
            private readonly Wizard owner;
            public WizardControls(Wizard owner) : base(owner) { this.owner = owner; }
            public override void Add(Control value)
            {
                if (value is WizardPage p && owner.body != null) { p.Dock = DockStyle.Fill; owner.body.Controls.Add(p); p.Visible = p == owner.selected; return; }
                base.Add(value);
            }
        }

        public WizardPageCollection WizardPages { get; }
        public string BackButtonText { get { return backButton.Text; } set { backButton.Text = value; } }
        public string NextButtonText { get { return nextButton.Text; } set { nextButton.Text = value; } }
        public string FinishButtonText { get { return finishButton.Text; } set { finishButton.Text = value; } }
        public string CancelButtonText { get { return cancelButton.Text; } set { cancelButton.Text = value; } }
        public string HelpButtonText { get { return helpButton.Text; } set { helpButton.Text = value; } }
        public bool HelpButtonVisible { get { return helpButton.Visible; } set { helpButton.Visible = value; } }
        public int FinishButtonTabIndex { get { return finishButton.TabIndex; } set { finishButton.TabIndex = value; } }
        private bool finishAlwaysVisible;
        /// <summary>Finish on every page: a page whose FinishButtonEnabled is Auto then has it enabled, not only the last.</summary>
        public bool FinishButtonAlwaysVisible { get { return finishAlwaysVisible; } set { finishAlwaysVisible = value; UpdateButtons(); } }
        public eWizardFormAcceptButton FormAcceptButton { get; set; }
        public eWizardFormCancelButton FormCancelButton { get; set; }
        public Font HeaderCaptionFont { get { return headerTitle.Font; } set { headerTitle.Font = value; } }
        public Image HeaderImage { get; set; }
        public ElementStyle HeaderStyle { get; } = new ElementStyle();
        public ElementStyle FooterStyle { get; } = new ElementStyle();
        public string LicenseKey { get; set; }

        public event CancelEventHandler BackButtonClick, NextButtonClick, FinishButtonClick, CancelButtonClick, HelpButtonClick;
        public event WizardCancelPageChangeEventHandler WizardPageChanging;
        public event WizardPageChangeEventHandler WizardPageChanged;

        public WizardPage SelectedPage
        {
            get { return selected; }
            set { ChangePage(value, eWizardPageChangeSource.Code); }
        }

        /// <summary>Goes to the next page, as the Next button does.</summary>
        public void NavigateNext()
        {
            CancelEventArgs c = new CancelEventArgs();
            NextButtonClick?.Invoke(this, c);
            int i = WizardPages.IndexOf(selected);
            if (!c.Cancel && i + 1 < WizardPages.Count) ChangePage(WizardPages[i + 1], eWizardPageChangeSource.NextButton);
        }
        /// <summary>Goes to the previous page, as the Back button does.</summary>
        public void NavigateBack()
        {
            CancelEventArgs c = new CancelEventArgs();
            BackButtonClick?.Invoke(this, c);
            int i = WizardPages.IndexOf(selected);
            if (!c.Cancel && i > 0) ChangePage(WizardPages[i - 1], eWizardPageChangeSource.BackButton);
        }

        private void ChangePage(WizardPage page, eWizardPageChangeSource source)
        {
            if (page == selected) return;
            WizardPage old = selected;
            WizardCancelPageChangeEventArgs a = new WizardCancelPageChangeEventArgs(page, old, source);
            WizardPageChanging?.Invoke(this, a);
            if (a.Cancel || a.NewPage == null) return;
            page = a.NewPage;
            selected = page;
            foreach (WizardPage p in WizardPages) p.Visible = p == page;
            UpdateButtons();
            WizardPageChanged?.Invoke(this, new WizardPageChangeEventArgs(page, old, source));
        }

        /// <summary>Shows title and buttons for the selected page's state.</summary>
        internal void UpdateButtons()
        {
            if (selected == null) return;
            int i = WizardPages.IndexOf(selected);
            headerTitle.Text = selected.PageTitle;
            headerDescription.Text = selected.PageDescription;
            backButton.Enabled = Resolve(selected.BackButtonEnabled, i > 0);
            nextButton.Enabled = Resolve(selected.NextButtonEnabled, i + 1 < WizardPages.Count);
            finishButton.Enabled = Resolve(selected.FinishButtonEnabled, finishAlwaysVisible || i + 1 == WizardPages.Count);
        }
        private static bool Resolve(eWizardButtonState s, bool auto) { return s == eWizardButtonState.Auto ? auto : s == eWizardButtonState.True; }

        internal void PageAdded(WizardPage p)
        {
            p.Dock = DockStyle.Fill;
            body.Controls.Add(p);
            if (selected == null) { selected = p; UpdateButtons(); }
            p.Visible = p == selected;
        }
        internal void PageRemoved(WizardPage p)
        {
            body.Controls.Remove(p);
            if (p == selected) { selected = null; if (WizardPages.Count > 0) ChangePage(WizardPages[0], eWizardPageChangeSource.Code); }
        }
        protected override void OnLayout(LayoutEventArgs e) { UpdateButtons(); base.OnLayout(e); }
    }

    /// <summary>Text of a tooltip.</summary>
    public class SuperTooltipInfo
    {
        public SuperTooltipInfo() { }
        public SuperTooltipInfo(string headerText, string footerText, string bodyText, Image bodyImage, Image footerImage, eTooltipColor color)
        { HeaderText = headerText; FooterText = footerText; BodyText = bodyText; BodyImage = bodyImage; FooterImage = footerImage; Color = color; }
        public string HeaderText { get; set; }
        public string FooterText { get; set; }
        public string BodyText { get; set; }
        public Image BodyImage { get; set; }
        public Image FooterImage { get; set; }
        public eTooltipColor Color { get; set; }
    }

    public class SuperTooltipEventArgs : EventArgs
    {
        public SuperTooltipEventArgs(object source, SuperTooltipInfo info) { Source = source; TooltipInfo = info; }
        public object Source { get; }
        public SuperTooltipInfo TooltipInfo { get; set; }
        public bool Cancel { get; set; }
    }

    /// <summary>Shows tooltips for controls, on a Windows Forms ToolTip.</summary>
    public class SuperTooltip : Component
    {
        private readonly ToolTip tip = new ToolTip();
        private Control shown;
        public SuperTooltip() { tip.Popup += (s, e) => shown = e.AssociatedControl; }
        public SuperTooltip(IContainer container) : this() { container?.Add(this); }
        public string LicenseKey { get; set; }
        /// <summary>
        /// HoverDelayMultiplier, IgnoreFormActiveState, MinimumTooltipSize and
        /// ShowTooltipForFocusedControl are only stored. The Windows Forms ToolTip keeps its own
        /// default delays and sizing, whereas DotNetBar's SuperTooltip uses these settings.
        /// </summary>
        public int HoverDelayMultiplier { get; set; }
        public bool IgnoreFormActiveState { get; set; }
        public Size MinimumTooltipSize { get; set; }
        public bool ShowTooltipForFocusedControl { get; set; }
        public bool IsTooltipVisible { get { return shown != null; } }
        public void SetSuperTooltip(object target, SuperTooltipInfo info)
        {
            // Only HeaderText and BodyText reach the tip, joined by a line break. FooterText, the
            // images and Color are dropped, while DotNetBar's SuperTooltip shows header, body and
            // footer with their images in a styled window. A null info clears the control's
            // tooltip text.
            string text = info == null ? null : string.IsNullOrEmpty(info.HeaderText) ? info.BodyText : info.HeaderText + Environment.NewLine + info.BodyText;
            if (target is Control c) tip.SetToolTip(c, text);
            else if (target is BaseItem i) { i.Tooltip = text; if (i.View != null) i.View.ToolTipText = text; }
        }
        public void HideTooltip() { if (shown != null) tip.Hide(shown); shown = null; }
        /// <summary>Shows the control's tooltip at once, at a point on the screen.</summary>
        public void ShowTooltip(object target, Point screenPoint)
        {
            Control c = target as Control;
            if (c == null || string.IsNullOrEmpty(tip.GetToolTip(c))) return;
            tip.Show(tip.GetToolTip(c), c, c.PointToClient(screenPoint));
            shown = c;
        }
        protected override void Dispose(bool disposing) { if (disposing) tip.Dispose(); base.Dispose(disposing); }
    }

    /// <summary>Holds the application-wide style.</summary>
    public class StyleManager : Component
    {
        public StyleManager() { }
        public StyleManager(IContainer container) { container?.Add(this); }
        /// <summary>
        /// ManagerStyle and ManagerColorTint are only stored and restyle nothing. In DotNetBar,
        /// setting ManagerStyle on a StyleManager changes the style of the application's DotNetBar
        /// controls.
        /// </summary>
        public eStyle ManagerStyle { get; set; }
        public Color ManagerColorTint { get; set; }
    }

    public class LocalizeEventArgs : EventArgs
    {
        public string Key { get; set; }
        public string LocalizedValue { get; set; }
        public bool Handled { get; set; }
    }

    /// <summary>Localisation hooks.</summary>
    public class DotNetBarManager : Component
    {
        public delegate void LocalizeStringEventHandler(object sender, LocalizeEventArgs e);
    }

    /// <summary>Keys of the texts a control asks its LocalizeString handler for.</summary>
    public static class LocalizationKeys
    {
        public const string MonthCalendarClearButtonText = "MonthCalendarClearButtonText";
        public const string NavBarOptions = "NavBarOptions";
        public const string NavBarShowFewerButtons = "NavBarShowFewerButtons";
        public const string NavBarShowMoreButtons = "NavBarShowMoreButtons";
        public const string NavBarDialogTitle = "NavBarDialogTitle";
        public const string NavBarDialogListLabel = "NavBarDialogListLabel";
        public const string NavBarDialogMoveUp = "NavBarDialogMoveUp";
        public const string NavBarDialogMoveDown = "NavBarDialogMoveDown";
        public const string NavBarDialogOK = "NavBarDialogOK";
        public const string NavBarDialogCancel = "NavBarDialogCancel";
        public const string CustomizeItemAddRemove = "CustomizeItemAddRemove";
        public const string MonthCalendarTodayButtonText = "MonthCalendarTodayButtonText";
        public const string ColorPickerCaption = "ColorPickerCaption";
        public const string ColorPickerThemeColorsLabel = "ColorPickerThemeColorsLabel";
        public const string ColorPickerStandardColorsLabel = "ColorPickerStandardColorsLabel";
        public const string ColorPickerMoreColorsMenuItem = "ColorPickerMoreColorsMenuItem";
        public const string ColorPickerTabStandard = "ColorPickerTabStandard";
        public const string ColorPickerTabCustom = "ColorPickerTabCustom";
        public const string ColorPickerDialogStandardColorsLabel = "ColorPickerDialogStandardColorsLabel";
        public const string ColorPickerDialogCustomColorsLabel = "ColorPickerDialogCustomColorsLabel";
        public const string ColorPickerDialogRgbLabel = "ColorPickerDialogRgbLabel";
        public const string ColorPickerDialogRedLabel = "ColorPickerDialogRedLabel";
        public const string ColorPickerDialogGreenLabel = "ColorPickerDialogGreenLabel";
        public const string ColorPickerDialogBlueLabel = "ColorPickerDialogBlueLabel";
        public const string ColorPickerDialogColorModelLabel = "ColorPickerDialogColorModelLabel";
        public const string ColorPickerDialogNewColorLabel = "ColorPickerDialogNewColorLabel";
        public const string ColorPickerDialogCurrentColorLabel = "ColorPickerDialogCurrentColorLabel";
        public const string ColorPickerDialogOKButton = "ColorPickerDialogOKButton";
        public const string ColorPickerDialogCancelButton = "ColorPickerDialogCancelButton";
    }

    /// <summary>A button that picks a colour with the standard colour dialog.</summary>
    public class ColorPickerButton : ButtonX
    {
        private Color selected;
        public Color SelectedColor { get { return selected; } set { selected = value; Invalidate(); } }
        public Rectangle SelectedColorImageRectangle { get; set; }
        public event DotNetBarManager.LocalizeStringEventHandler LocalizeString;
        public event EventHandler PopupOpen;
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            PopupOpen?.Invoke(this, EventArgs.Empty);
            // The stub opens the standard Windows colour dialog straight away on every click,
            // after raising PopupOpen. DotNetBar's ColorPickerButton instead drops down its own
            // palette of theme and standard colours. SelectedColor changes only when the dialog
            // returns OK.
            using (ColorDialog d = new ColorDialog { Color = selected })
            {
                // LocalizeString is raised for the caption key only, and any LocalizedValue or
                // Handled set by a handler is ignored, so the dialog keeps its system caption.
                // DotNetBar uses the localized values to title and label its colour picker.
                LocalizeEventArgs l = new LocalizeEventArgs { Key = LocalizationKeys.ColorPickerCaption };
                LocalizeString?.Invoke(this, l);
                if (d.ShowDialog(FindForm()) == DialogResult.OK) SelectedColor = d.Color;
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!SelectedColorImageRectangle.IsEmpty)
                using (Brush b = new SolidBrush(selected)) e.Graphics.FillRectangle(b, SelectedColorImageRectangle);
        }
    }
}
