// Stands in for DevComponents DotNetBar: the combo tree, the masked text box with a drop-down, the property
// grid, the balloon window, the list-box item and the renderer's colour tables (DevComponents.DotNetBar.Rendering).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar.Rendering;

namespace DevComponents.DotNetBar
{
    public delegate void ConvertValueEventHandler(object sender, ConvertValueEventArgs e);
    public delegate void PropertyValueListEventHandler(object sender, PropertyValueListEventArgs e);
    public delegate void PropertyErrorTooltipEventHandler(object sender, PropertyErrorTooltipEventArgs e);
    public class ConvertValueEventArgs : EventArgs
    {
        public ConvertValueEventArgs(string propertyName, PropertyDescriptor descriptor, object typedValue, string stringValue)
        { PropertyName = propertyName; PropertyDescriptor = descriptor; TypedValue = typedValue; StringValue = stringValue; }
        public string PropertyName { get; }
        public PropertyDescriptor PropertyDescriptor { get; }
        public object TypedValue { get; set; }
        public string StringValue { get; set; }
        public bool IsConverted { get; set; }
    }
    public class PropertyValueListEventArgs : EventArgs
    {
        public PropertyValueListEventArgs(string propertyName, PropertyDescriptor descriptor) { PropertyName = propertyName; PropertyDescriptor = descriptor; }
        public string PropertyName { get; }
        public PropertyDescriptor PropertyDescriptor { get; }
        public System.Collections.IList ValueList { get; set; }
        public bool IsListValid { get; set; }
    }
    public class PropertyErrorTooltipEventArgs : EventArgs
    {
        public PropertyErrorTooltipEventArgs(string propertyName, Exception exception) { PropertyName = propertyName; Exception = exception; }
        public string PropertyName { get; }
        public Exception Exception { get; }
        public SuperTooltipInfo TooltipInfo { get; set; }
    }

    /// <summary>The help panel of an AdvPropertyGrid.</summary>
    public class PropertyGridHelpPanel
    {
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
    }

    /// <summary>A property grid on the Windows Forms PropertyGrid; reports a changed property by name.</summary>
    public class AdvPropertyGrid : PropertyGrid, ISupportInitialize
    {
        public AdvPropertyGrid() { base.PropertyValueChanged += (s, e) => PropertyValueChanged?.Invoke(this, new PropertyChangedEventArgs(e.ChangedItem?.PropertyDescriptor?.Name ?? e.ChangedItem?.Label)); }
        public PropertyGridHelpPanel HelpPanel { get; } = new PropertyGridHelpPanel();
        /// <summary>
        /// The setter ignores the value given and always turns the help area on, so setting
        /// Description still leaves the getter reporting Panel. DotNetBar switches its help display
        /// to the type that is set.
        /// </summary>
        public ePropertyGridHelpType HelpType { get { return HelpVisible ? ePropertyGridHelpType.Panel : ePropertyGridHelpType.Description; } set { HelpVisible = true; } }
        public Color GridLinesColor { get { return LineColor; } set { LineColor = value; } }
        /// <summary>
        /// SearchBoxVisible is only stored, and no search box is ever shown. DotNetBar's
        /// AdvPropertyGrid shows a search box above the grid when this is true.
        /// </summary>
        public bool SearchBoxVisible { get; set; }
        public new event PropertyChangedEventHandler PropertyValueChanged;
        /// <summary>
        /// ConvertPropertyValueToString, ConvertFromStringToPropertyValue, ProvidePropertyValueList
        /// and PrepareErrorSuperTooltip are declared but never raised in this stub, so their
        /// handlers never run. DotNetBar's AdvPropertyGrid raises them while it shows and edits
        /// property values and when it reports an input error.
        /// </summary>
        public event ConvertValueEventHandler ConvertPropertyValueToString, ConvertFromStringToPropertyValue;
        public event PropertyValueListEventHandler ProvidePropertyValueList;
        public event PropertyErrorTooltipEventHandler PrepareErrorSuperTooltip;
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A borderless window shown beside a point, closed by the user.</summary>
    public class Balloon : Form
    {
        /// <summary>
        /// A framed tool window stands in for the balloon. TipPosition, TipOffset, BackColor2 and
        /// AlertAnimation are only stored, whereas DotNetBar draws a rounded balloon whose tip
        /// points at the given spot, fills it with a gradient and uses the chosen show animation.
        /// </summary>
        public Balloon() { FormBorderStyle = FormBorderStyle.FixedToolWindow; ShowInTaskbar = false; StartPosition = FormStartPosition.Manual; TopMost = true; }
        public Balloon(IContainer container) : this() { }
        public eAlertAnimation AlertAnimation { get; set; }
        public Color BackColor2 { get; set; }
        public bool ShowCloseButton { get { return ControlBox; } set { ControlBox = value; } }
        public eTipPosition TipPosition { get; set; } = eTipPosition.Top;
        /// <summary>Distance of the tip from the balloon's left edge, in pixels.</summary>
        public int TipOffset { get; set; }
        /// <summary>Seconds after Show until the balloon closes itself; 0 keeps it open.</summary>
        public int AutoCloseTimeOut { get; set; }
        /// <summary>Raised when the user closes the balloon with its close button.</summary>
        public event EventHandler CloseButtonClick;
        private bool mAutoClosing;

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing && !mAutoClosing && CloseButtonClick != null) CloseButtonClick(this, EventArgs.Empty);
            base.OnFormClosing(e);
        }

        /// <summary>Shows the balloon, taking the focus or not, and starts its auto-close timer.</summary>
        public void Show(bool focusOnShow)
        {
            Show();
            if (focusOnShow) Activate();
            if (AutoCloseTimeOut > 0)
            {
                var timer = new Timer { Interval = AutoCloseTimeOut * 1000 };
                timer.Tick += (s, e) => { timer.Dispose(); mAutoClosing = true; Close(); };
                timer.Start();
            }
        }
    }

    /// <summary>An item of a list box: text and image.</summary>
    public class ExtendedListBoxItem
    {
        public ExtendedListBoxItem() { }
        public string Text { get; set; }
        public Image Image { get; set; }
        public override string ToString() { return Text; }
    }
}

namespace DevComponents.DotNetBar.Rendering
{
    /// <summary>Start and end colour of a gradient.</summary>
    public class LinearGradientColorTable
    {
        public Color Start { get; set; }
        public Color End { get; set; }
        public int GradientAngle { get; set; } = 90;
    }

    /// <summary>Colours of a button in one state.</summary>
    public class Office2007ButtonItemStateColorTable
    {
        public LinearGradientColorTable OuterBorder { get; set; } = new LinearGradientColorTable();
        public LinearGradientColorTable InnerBorder { get; set; } = new LinearGradientColorTable();
        public LinearGradientColorTable TopBackground { get; set; } = new LinearGradientColorTable();
        public LinearGradientColorTable TopBackgroundHighlight { get; set; } = new LinearGradientColorTable();
        public LinearGradientColorTable BottomBackground { get; set; } = new LinearGradientColorTable();
        public LinearGradientColorTable BottomBackgroundHighlight { get; set; } = new LinearGradientColorTable();
        public Color Text { get; set; }
    }

    /// <summary>Named colours of a button in each of its states.</summary>
    public class Office2007ButtonItemColorTable
    {
        public string Name { get; set; }
        public Office2007ButtonItemStateColorTable Default { get; set; }
        public Office2007ButtonItemStateColorTable MouseOver { get; set; }
        public Office2007ButtonItemStateColorTable Pressed { get; set; }
        public Office2007ButtonItemStateColorTable Checked { get; set; }
        public Office2007ButtonItemStateColorTable Disabled { get; set; }
        public Office2007ButtonItemStateColorTable Expanded { get; set; }
    }

    /// <summary>Button colour tables by name.</summary>
    public class Office2007ButtonItemColorTableCollection : ItemCollection<Office2007ButtonItemColorTable>
    {
        public Office2007ButtonItemColorTable this[string name] { get { foreach (Office2007ButtonItemColorTable t in this) if (t.Name == name) return t; return null; } }
        public bool Contains(string name) { return this[name] != null; }
    }

    public class Office2007ColorTable
    {
        public Office2007ButtonItemColorTableCollection ButtonItemColors { get; } = new Office2007ButtonItemColorTableCollection();
    }

    public class BaseRenderer { }

    public class Office2007Renderer : BaseRenderer
    {
        public Office2007ColorTable ColorTable { get; set; } = new Office2007ColorTable();
    }

    /// <summary>The renderer every control draws with.</summary>
    public static class GlobalManager
    {
        public static BaseRenderer Renderer { get; set; } = new Office2007Renderer();
    }
}

namespace DevComponents.DotNetBar.Controls
{
    using DevComponents.AdvTree;

    /// <summary>A drop-down that shows an AdvTree; the chosen node becomes SelectedNode.</summary>
    public class ComboTree : UserControl
    {
        /// <summary>Windows-theme drawing; the stand-in draws plain controls either way.</summary>
        public bool ThemeAware { get; set; }
        public int DropDownWidth { get; set; }
        public Color GridLinesColor { get; set; }
        private readonly Label display = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, BackColor = SystemColors.Window };
        private readonly Button dropButton = new Button { Dock = DockStyle.Right, Width = 18, Text = "▾", FlatStyle = FlatStyle.Flat };
        private readonly ToolStripDropDown popup = new ToolStripDropDown { AutoClose = true };
        private readonly ToolStrip itemsStrip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, CanOverflow = false };
        private Node selected;
        private int imageIndex = -1;

        public ComboTree()
        {
            AdvTree = new DevComponents.AdvTree.AdvTree { Dock = DockStyle.Fill };
            DropDownItems = new SubItemsCollection(() => { BaseItem.Fill(itemsStrip.Items, DropDownItems, false); itemsStrip.Visible = DropDownItems.Count > 0; });
            itemsStrip.Visible = false;
            Controls.Add(display);
            Controls.Add(dropButton);
            Height = 21;
            dropButton.Click += (s, e) => ShowDropDown();
            display.Click += (s, e) => ShowDropDown();
            AdvTree.NodeClick += (s, e) => { if (e.Node != null && e.Node.Selectable) { SelectedNode = e.Node; popup.Close(); } };
            // A node selected in the tree by code (AdvTree.SelectedNode) is the combo's selection too.
            AdvTree.AfterNodeSelect += (s, e) => SelectedNode = e.Node;
            popup.Closed += (s, e) => PopupClose?.Invoke(this, EventArgs.Empty);
        }

        public DevComponents.AdvTree.AdvTree AdvTree { get; }
        public NodeCollection Nodes { get { return AdvTree.Nodes; } }
        public ColumnHeaderCollection Columns { get { return AdvTree.Columns; } }
        public SubItemsCollection DropDownItems { get; }
        public ImageList ImageList { get { return AdvTree.ImageList; } set { AdvTree.ImageList = value; } }
        public int ImageIndex { get { return imageIndex; } set { imageIndex = value; } }
        public InputButtonSettings ButtonDropDown { get; } = new InputButtonSettings();
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public eDotNetBarStyle Style { get; set; }
        public eSelectionStyle SelectionBoxStyle { get { return AdvTree.SelectionBoxStyle; } set { AdvTree.SelectionBoxStyle = value; } }
        public int DropDownHeight { get; set; } = 200;
        /// <summary>
        /// WatermarkText and WatermarkFont are only stored, and the empty display label stays
        /// blank. DotNetBar draws the watermark while no node is chosen.
        /// </summary>
        public string WatermarkText { get; set; }
        public Font WatermarkFont { get; set; }
        public string LicenseKey { get; set; }
        public event EventHandler SelectedIndexChanged;
        public event AdvTreeNodeEventHandler SelectionChanged;
        public event EventHandler PopupOpen;
        public event EventHandler PopupClose;

        public Node SelectedNode
        {
            get { return selected; }
            set
            {
                if (selected == value) return;
                selected = value;
                display.Text = value == null ? "" : value.Text;
                if (value != null) AdvTree.SelectSilently(value);
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
                SelectionChanged?.Invoke(this, new AdvTreeNodeEventArgs(eTreeAction.Code, value));
            }
        }
        public int SelectedIndex
        {
            get { return selected == null ? -1 : selected.Index; }
            set { SelectedNode = value >= 0 && value < Nodes.Count ? Nodes[value] : null; }
        }
        public override string Text { get { return display.Text; } set { display.Text = value; } }

        /// <summary>Opens the drop-down with the tree.</summary>
        public void ShowDropDown()
        {
            PopupOpen?.Invoke(this, EventArgs.Empty);
            Panel host = new Panel { Size = new Size(Math.Max(DropDownWidth > 0 ? DropDownWidth : Width, 200), DropDownHeight) };
            host.Controls.Add(AdvTree);
            host.Controls.Add(itemsStrip);
            popup.Items.Clear();
            popup.Items.Add(new ToolStripControlHost(host) { AutoSize = false, Size = host.Size, Margin = Padding.Empty, Padding = Padding.Empty });
            popup.Show(this, new Point(0, Height));
        }
    }

    /// <summary>A masked text box with a drop-down button that opens DropDownControl.</summary>
    public class MaskedTextBoxAdv : UserControl
    {
        private readonly ToolStripDropDown popup = new ToolStripDropDown();
        private readonly Button dropButton = new Button { Dock = DockStyle.Right, Width = 18, Text = "▾", FlatStyle = FlatStyle.Flat };
        public MaskedTextBoxAdv()
        {
            MaskedTextBox = new MaskedTextBox { Dock = DockStyle.Fill };
            Controls.Add(MaskedTextBox);
            Controls.Add(dropButton);
            Height = MaskedTextBox.Height;
            MaskedTextBox.Enter += (s, e) => OnEnter(e);
            dropButton.Click += (s, e) =>
            {
                CancelEventArgs c = new CancelEventArgs();
                ButtonDropDownClick?.Invoke(this, c);
                if (!c.Cancel && DropDownControl != null) ShowDropDown();
            };
            popup.Closed += (s, e) => PopupClose?.Invoke(this, EventArgs.Empty);
        }
        public MaskedTextBox MaskedTextBox { get; }
        public Control DropDownControl { get; set; }
        public bool ReadOnly { get { return MaskedTextBox.ReadOnly; } set { MaskedTextBox.ReadOnly = value; } }
        /// <summary>
        /// WatermarkText is only stored, and no watermark is shown in an empty box. DotNetBar draws
        /// it there.
        /// </summary>
        public string WatermarkText { get; set; }
        public override string Text { get { return MaskedTextBox.Text; } set { MaskedTextBox.Text = value; } }
        public event CancelEventHandler ButtonDropDownClick;
        public event EventHandler PopupClose;
        /// <summary>Opens DropDownControl under the box.</summary>
        public void ShowDropDown()
        {
            popup.Items.Clear();
            popup.Items.Add(new ToolStripControlHost(DropDownControl) { AutoSize = false, Size = DropDownControl.Size });
            popup.Show(this, new Point(0, Height));
        }
    }
}
