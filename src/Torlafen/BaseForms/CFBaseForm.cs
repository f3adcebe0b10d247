using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.Plugins;
using WeifenLuo.WinFormsUI.Docking;

namespace Torlafen.BaseForms
{
    /// <summary>
    /// Base of the module windows: a dock content that tells the main form about its state
    /// (ContentNotify), sends and receives inter-form messages (FormMessage / FormMessageProc),
    /// takes the user's rights (SetGrants) and is refreshed by the main form (RefreshContent): from
    /// its opening (Load) until it is disposed (a closed window is), it takes AGS.RiseRefreshEvent's
    /// card-file refreshes.
    /// </summary>
    public class CFBaseForm : DockContent, IContentNotify, IFormCommunication, IGrantImplementation, IActivatePanel
    {
        private int mActIndex = -1;
        private SuperTooltip mHints;

        /// <summary>Raised by the form when its content changes; the main form listens to it.</summary>
        [Browsable(false)]
        public ContentNotifyHandler ContentNotify;

        public CFBaseForm()
        {
        }

        /// <summary>Index (id) of the selected object, -1 when nothing is selected.</summary>
        [Browsable(false)]
        public virtual int ActIndex
        {
            get { return mActIndex; }
            set { mActIndex = value; }
        }

        /// <summary>Number of objects the form shows.</summary>
        [Browsable(false)]
        public int ObjectCount { get; set; }

        /// <summary>State the form is in now.</summary>
        [Browsable(false)]
        public virtual ContentNotifyArgs ActState
        {
            get { return new ContentNotifyArgs(ActIndex, EContentNotifyType.Loaded, ObjectCount); }
        }

        public event ContentNotifyHandler OnContentNotify
        {
            add { ContentNotify += value; }
            remove { ContentNotify -= value; }
        }

        /// <summary>Messages the form sends to the other forms (through the main form).</summary>
        public event FormMessageHandler OnFormMessage;

        /// <summary>Handler that sends a message out; null while nobody listens.</summary>
        [Browsable(false)]
        public FormMessageHandler FormMessage
        {
            get { return OnFormMessage; }
        }

        /// <summary>Handler that takes a message in.</summary>
        [Browsable(false)]
        public FormMessageHandler FormMessageInt
        {
            get { return FormMessageProc; }
        }

        /// <summary>Whether this form is the active one (in its dock panel, else on the desktop).</summary>
        [Browsable(false)]
        public bool IsActive
        {
            get
            {
                if (DockPanel != null)
                    return DockPanel.ActiveDocument == this || DockPanel.ActiveContent == this;
                return Form.ActiveForm == this;
            }
        }

        public virtual void FormMessageProc(Form sender, FormMessageArgs args)
        {
        }

        public virtual bool SetGrants(EUserRightLevel level)
        {
            return true;
        }

        public virtual void RefreshContent(ERefreshReason reason, RefreshArgs param)
        {
        }

        protected override void OnLoad(System.EventArgs e)
        {
            AGS.OnRefreshContentEvent += OnRefreshContentEvent;
            base.OnLoad(e);
        }

        /// <summary>
        /// A refresh raised with no arguments (a settings change: the configuration's, a planner's,
        /// the reservation mail's) is not handed on: the windows read the arguments of every refresh
        /// they don't pass over by name.
        /// </summary>
        private void OnRefreshContentEvent(ERefreshReason reason, RefreshArgs param)
        {
            if (param != null)
                RefreshContent(reason, param);
        }

        public virtual void ActivatePanel()
        {
        }

        public virtual void DeactivatePanel()
        {
        }

        /// <summary>Sets the tooltip (title, footer, text) of a control or a bar item.</summary>
        protected void AddHint(object item, string title, string footer, string text)
        {
            if (mHints == null)
                mHints = new SuperTooltip();
            mHints.SetSuperTooltip(item, new SuperTooltipInfo(title, footer, text, null, null, eTooltipColor.System));
        }

        protected override void Dispose(bool disposing)
        {
            AGS.OnRefreshContentEvent -= OnRefreshContentEvent;
            if (disposing && mHints != null)
            {
                mHints.Dispose();
                mHints = null;
            }
            base.Dispose(disposing);
        }
    }
}
