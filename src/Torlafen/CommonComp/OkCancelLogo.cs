/*
 * A dialog footer with OK and Cancel buttons anchored bottom-right, a logo at bottom-left and a
 * bevel line across the top. Each button's Click is forwarded to subscribers of ClickOk or
 * ClickCancel. The buttons also carry DialogResult OK and Cancel, so a host form shown modally can
 * close through them without handlers. AcceptButton and CancelButton expose the buttons so a form
 * can assign them to its own properties. Captions are localized once, at construction.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;

using DevComponents.DotNetBar;
using Torlafen.LangTools;

namespace Torlafen.CommonComp
{
    public class OkCancelLogo : System.Windows.Forms.UserControl, ILocalizable
    {
        private System.ComponentModel.IContainer components;
        private ButtonX Button_OK;
        private ButtonX Button_Cancel;
        BevelLine bevelLine1;
        LogoTTsmall logoTTsmall1;

        /// <summary>
        /// This nested delegate has the same shape as System.EventHandler and hides that name
        /// inside this class, so ClickOk and ClickCancel use this type.
        /// </summary>
        public delegate void EventHandler(object sender, System.EventArgs e);

        public OkCancelLogo()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // This must run after InitializeComponent so the localized captions overwrite the
            // designer texts "&OK" and "&Cancel".
            Localize();
        }

        #region ILocalizable Members

        public void Localize()
        {
            // With no localizer set, the designer captions stay.
            if ( LC.Localizer != null )
                {
                Button_OK.Text = LC.Localizer["Common.Button_OK"];
                Button_Cancel.Text = LC.Localizer["Common.Button_Cancel"];
                }
        }
        #endregion

        #region events
        /// <summary>
        /// Handlers are kept in a private delegate field and invoked from the OK button's Click
        /// handler, which passes the button as the sender.
        /// </summary>
        public event EventHandler ClickOk
        {
            add { EventHandlerDelegateOk += value; }
            remove { EventHandlerDelegateOk -= value; }
        }

        public event EventHandler ClickCancel
        {
            add { EventHandlerDelegateCancel += value; }
            remove { EventHandlerDelegateCancel -= value; }
        }

        #endregion

        #region properties
        [Browsable(false), Description("")]
        public IButtonControl AcceptButton
        {
            get { return this.Button_OK; }
        }

        [Browsable(false), Description("")]
        public IButtonControl CancelButton
        {
            get { return this.Button_Cancel; }
        }

        public ButtonX ButtonOK
        {
            get { return Button_OK; }
        }

        public ButtonX ButtonCancel
        {
            get { return Button_Cancel; }
        }


        /// <summary>
        /// Hiding the logo leaves the buttons where they are, since they are anchored to the right.
        /// </summary>
        public bool LogoVisible
        {
            get { return logoTTsmall1.Visible;}
            set { logoTTsmall1.Visible = value;}
        }

        #endregion

        #region member vars
        private EventHandler EventHandlerDelegateOk;
        private EventHandler EventHandlerDelegateCancel;

        #endregion


        #region Event Handlers
        private void onButtonClickOk(object sender, System.EventArgs e)
        {
            // The null check avoids invoking the field when nobody has subscribed.
            if (EventHandlerDelegateOk != null)
                EventHandlerDelegateOk(sender, e);
        }
        private void onButtonClickCancel(object sender, System.EventArgs e)
        {
            if (EventHandlerDelegateCancel != null)
                EventHandlerDelegateCancel(sender, e);
        }

        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.Button_OK = new DevComponents.DotNetBar.ButtonX();
            this.Button_Cancel = new DevComponents.DotNetBar.ButtonX();
            this.logoTTsmall1 = new LogoTTsmall();
            this.bevelLine1 = new Torlafen.Kernel.BevelLine();
            ((System.ComponentModel.ISupportInitialize)(this.logoTTsmall1)).BeginInit();
            this.SuspendLayout();
            // 
            // Button_OK
            // 
            this.Button_OK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.Button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Button_OK.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.Button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Button_OK.Location = new System.Drawing.Point(341, 17);
            this.Button_OK.Name = "Button_OK";
            this.Button_OK.Size = new System.Drawing.Size(75, 23);
            this.Button_OK.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.Button_OK.TabIndex = 0;
            this.Button_OK.Text = "&OK";
            this.Button_OK.Click += new System.EventHandler(this.onButtonClickOk);
            // 
            // Button_Cancel
            // 
            this.Button_Cancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.Button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Button_Cancel.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.Button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Button_Cancel.Location = new System.Drawing.Point(422, 17);
            this.Button_Cancel.Name = "Button_Cancel";
            this.Button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.Button_Cancel.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.Button_Cancel.TabIndex = 1;
            this.Button_Cancel.Text = "&Cancel";
            this.Button_Cancel.Click += new System.EventHandler(this.onButtonClickCancel);
            // 
            // logoTTsmall1
            // 
            this.logoTTsmall1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.logoTTsmall1.Image = global::Torlafen.CommonComp.Properties.Resources.LogoTT_sm32;
            this.logoTTsmall1.Location = new System.Drawing.Point(12, 6);
            this.logoTTsmall1.Name = "logoTTsmall1";
            this.logoTTsmall1.Size = new System.Drawing.Size(150, 50);
            this.logoTTsmall1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.logoTTsmall1.TabIndex = 32;
            this.logoTTsmall1.TabStop = false;
            // 
            // bevelLine1
            // 
            this.bevelLine1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bevelLine1.Angle = 90;
            this.bevelLine1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.bevelLine1.ForeColor = System.Drawing.Color.DarkBlue;
            this.bevelLine1.Location = new System.Drawing.Point(0, 3);
            this.bevelLine1.Name = "bevelLine1";
            this.bevelLine1.Size = new System.Drawing.Size(509, 2);
            this.bevelLine1.TabIndex = 31;
            // 
            // OkCancelLogo
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.logoTTsmall1);
            this.Controls.Add(this.bevelLine1);
            this.Controls.Add(this.Button_OK);
            this.Controls.Add(this.Button_Cancel);
            this.MinimumSize = new System.Drawing.Size(0, 48);
            this.Name = "OkCancelLogo";
            this.Size = new System.Drawing.Size(509, 54);
            ((System.ComponentModel.ISupportInitialize)(this.logoTTsmall1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
