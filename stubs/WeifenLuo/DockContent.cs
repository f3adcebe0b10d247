// Stands in for DockPanelSuite (WeifenLuo.WinFormsUI.Docking) 2.x: a form that is shown docked in a
// DockPanel (as a document tab or in a side pane), floating, or hidden.
using System;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    [Flags]
    public enum DockAreas { Float = 1, DockLeft = 2, DockRight = 4, DockTop = 8, DockBottom = 16, Document = 32 }
    public enum DockState { Unknown, Float, DockLeftAutoHide, Document, DockTop, DockLeft, DockBottom, DockRight, Hidden }
    public enum DockAlignment { Left, Right, Top, Bottom }
    public enum DocumentStyle { DockingMdi, DockingWindow, DockingSdi }

    public delegate IDockContent DeserializeDockContent(string persistString);

    public interface IDockContent
    {
        DockContentHandler DockHandler { get; }
    }

    /// <summary>What a DockPanel knows of one content.</summary>
    public class DockContentHandler
    {
        internal DockContentHandler(DockContent content) { Content = content; }
        internal DockContent Content { get; }
        /// <summary>The control the user grabs: the tab page (or float window) holding the content.</summary>
        public Control DragControl { get { return (Control)Content.PanelPane?.PageOf(Content) ?? Content; } }
        /// <summary>Closes the content as its close button does: FormClosing may cancel; HideOnClose
        /// only hides it; otherwise FormClosed follows and the content is disposed.</summary>
        public void Close()
        {
            var closing = new FormClosingEventArgs(CloseReason.UserClosing, false);
            Content.RaiseClosing(closing);
            if (closing.Cancel) return;
            if (Content.HideOnClose) { Content.Hide(); return; }
            Content.Detach();
            Content.RaiseClosed(new FormClosedEventArgs(CloseReason.UserClosing));
            Content.Dispose();
        }
    }

    public class DockContent : Form, IDockContent
    {
        internal Form FloatForm;

        public DockContent()
        {
            DockHandler = new DockContentHandler(this);
            // The tab shows TabText, or the form's Text while no TabText is set.
            TextChanged += (s, e) => PanelPane?.Retitle(this);
        }

        public DockContentHandler DockHandler { get; }
        public DockPanel DockPanel { get; internal set; }
        public DockState DockState { get; internal set; } = DockState.Unknown;
        public DockAreas DockAreas { get; set; } = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom | DockAreas.Document;
        public DockPane PanelPane { get; internal set; }
        public string TabText { get { return string.IsNullOrEmpty(mTabText) ? Text : mTabText; } set { mTabText = value; PanelPane?.Retitle(this); } }
        private string mTabText;
        public bool HideOnClose { get; set; }
        public bool CloseButton { get; set; } = true;
        public bool CloseButtonVisible { get; set; } = true;
        public bool AllowEndUserDocking { get; set; } = true;
        public double AutoHidePortion { get; set; } = 0.25;
        public bool IsHidden { get; private set; } = true;

        public void Show(DockPanel dockPanel)
        {
            DockState state = (DockAreas & DockAreas.Document) != 0 ? DockState.Document
                : (DockAreas & DockAreas.DockLeft) != 0 ? DockState.DockLeft
                : (DockAreas & DockAreas.DockRight) != 0 ? DockState.DockRight
                : (DockAreas & DockAreas.DockTop) != 0 ? DockState.DockTop
                : (DockAreas & DockAreas.DockBottom) != 0 ? DockState.DockBottom : DockState.Float;
            if (DockPanel == dockPanel && DockState != DockState.Unknown && DockState != DockState.Hidden) state = DockState;
            Show(dockPanel, state);
        }

        public void Show(DockPanel dockPanel, DockState dockState)
        {
            if (dockState == DockState.Hidden) { Hide(); return; }
            DockPanel = dockPanel;
            dockPanel.Place(this, dockState, null, DockAlignment.Right, 0.5);
        }

        /// <summary>Docks beside the pane of another content, taking the given share of its room.</summary>
        public void Show(DockPane previousPane, DockAlignment alignment, double proportion)
        {
            DockPanel = previousPane.DockPanel;
            DockPanel.Place(this, previousPane.DockState, previousPane, alignment, proportion);
        }

        /// <summary>Joins a pane as one more tab (DockStyle.Fill) or beside it.</summary>
        public void DockTo(DockPane pane, DockStyle dockStyle, int contentIndex)
        {
            DockPanel = pane.DockPanel;
            if (dockStyle == DockStyle.Fill) pane.Add(this, contentIndex);
            else DockPanel.Place(this, pane.DockState, pane, dockStyle == DockStyle.Left ? DockAlignment.Left : dockStyle == DockStyle.Top ? DockAlignment.Top : dockStyle == DockStyle.Bottom ? DockAlignment.Bottom : DockAlignment.Right, 0.5);
        }

        /// <summary>Hides the content; it stays in its panel's Contents and can be shown again.</summary>
        public new void Hide()
        {
            PanelPane?.Remove(this);
            if (FloatForm != null) { FloatForm.Controls.Remove(this); FloatForm.Close(); FloatForm = null; }
            base.Hide();
            IsHidden = true;
            DockState = DockState.Hidden;
        }

        internal void Placed(DockState state)
        {
            IsHidden = false;
            DockState = state;
        }

        public new void Activate()
        {
            if (PanelPane != null) PanelPane.Select(this);
            else if (FloatForm != null) FloatForm.Activate();
            DockPanel?.OnActivated(this);
        }

        /// <summary>A docked content closes through its DockHandler; a content never docked closes as a form.</summary>
        public new void Close()
        {
            if (TopLevel) base.Close(); else DockHandler.Close();
        }

        /// <summary>.NET raises a form's Shown from the message loop after the call that showed it
        /// (the library shows a content and its caller goes on, e.g. to InitContent); Mono raises it
        /// at once, when the content turns visible. Posted here, Shown comes after that call as under .NET.</summary>
        protected override void OnShown(EventArgs e)
        {
            Control loop = (Control)DockPanel?.FindForm() ?? this;
            if (mShownPosted || !loop.IsHandleCreated) { mShownPosted = false; base.OnShown(e); return; }
            mShownPosted = true;
            loop.BeginInvoke(new Action(() => OnShown(e)));
        }
        private bool mShownPosted;

        internal void RaiseClosing(FormClosingEventArgs e) { OnFormClosing(e); }
        internal void RaiseClosed(FormClosedEventArgs e) { OnFormClosed(e); }

        internal void Detach()
        {
            PanelPane?.Remove(this);
            if (FloatForm != null) { FloatForm.Controls.Remove(this); FloatForm.Close(); FloatForm = null; }
            DockPanel?.Forget(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Detach();
            base.Dispose(disposing);
        }

        protected virtual string GetPersistString() { return GetType().ToString(); }
        internal string PersistString { get { return GetPersistString(); } }
    }
}
