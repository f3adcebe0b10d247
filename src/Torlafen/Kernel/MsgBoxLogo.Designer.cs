using System.Windows.Forms;
using Torlafen.LangTools;

namespace Torlafen.Kernel
{
	public class MsgBoxLogo : System.Windows.Forms.UserControl, ILocalizable
	{


		#region Komponente koje su stvorene u dizajneru

		/// --------------------------------------------------------------------------------
		/// View (Property/Method) Description<summary>
		/// Obavezni dizajnerov zahtjev.     
		/// </summary>
		/// --------------------------------------------------------------------------------
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.MessageBoxButtons mButtons;

		/// --------------------------------------------------------------------------------
		/// View (Property) Description<summary>
		///  bto OK
		/// </summary>
		/// --------------------------------------------------------------------------------
		private DevComponents.DotNetBar.ButtonX Button1;


		/// --------------------------------------------------------------------------------
		/// View (Property) Description<summary>
		/// Accept
 		///							 Dugme potvrdi (&OK)
		/// </summary>
		/// --------------------------------------------------------------------------------
		private DevComponents.DotNetBar.ButtonX Button2;

		/// --------------------------------------------------------------------------------
		/// View (Property) Description<summary>
		///  Dugme Cancel (&Cancel)
		/// </summary>
		/// --------------------------------------------------------------------------------
		private DevComponents.DotNetBar.ButtonX Button3;

		private BevelLine bevelLine1;

		private LogoTTsmall logoTTsmall1;
		#endregion

		private System.Windows.Forms.IButtonControl mAcceptButton;

		private System.Windows.Forms.IButtonControl mCancelButton;

		/// --------------------------------------------------------------------------------
		/// View (Property/Method) Description<summary>
		///  Delegat Evenata za klik na OK
		/// </summary>
		/// --------------------------------------------------------------------------------
		public delegate void EventHandler(object sender, System.EventArgs e);
		
		/// --------------------------------------------------------------------------------
		/// View (Property/Method) Description<summary>
		///  Delegat
		/// </summary>
		/// --------------------------------------------------------------------------------
		private EventHandler EventHandlerDelegateOk;



		public MsgBoxLogo()
		{
			InitializeComponent();

			Localize();

			mAcceptButton = Button2;
			mCancelButton = Button3;
			
			
		}		

		public void Localize()
		{
			if (LC.Localizer != null)
			{
		
				Button1.Text = LC.Localizer["Common.Button_OK"];
				Button2.Text = LC.Localizer["Common.Button_OK"];
				Button3.Text = LC.Localizer["Common.Button_Cancel"];
			}
		}

		/// --------------------------------------------------------------------------------
		/// <summary>
		/// dogadjaj za dugme OK 
		/// </summary>
		/// --------------------------------------------------------------------------------
		public event EventHandler ClickOk
		{
			add
			{
				EventHandlerDelegateOk = (EventHandler)System.Delegate.Combine(EventHandlerDelegateOk, value);
			}
			remove
			{
				EventHandlerDelegateOk = (EventHandler)System.Delegate.Remove(EventHandlerDelegateOk, value);
			}
		}

		#region Properties

		/// --------------------------------------------------------------------------------
		/// View (Property) Description<summary>
		///  Default accept button
		/// </summary>
		/// --------------------------------------------------------------------------------
		[System.ComponentModel.Description(""), System.ComponentModel.Browsable(false)]
		public System.Windows.Forms.IButtonControl AcceptButton
		{
			get
			{
				return this.mAcceptButton;
			}
		}

		/// --------------------------------------------------------------------------------
		/// View (Property) Description<summary>
		///  Default cancel button
		/// </summary>
		/// --------------------------------------------------------------------------------
		[System.ComponentModel.Description(""), System.ComponentModel.Browsable(false)]
		public System.Windows.Forms.IButtonControl CancelButton
		{
			get
			{
				return this.mCancelButton;
			}
		}

		[System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(0)]
		public int SelectButton
		{
			set
			{
				switch (value)
				{
					case  1:
						this.Button1.Select();
						break;
					case  2:
						this.Button2.Select();
						break;
					case  3:
						this.Button3.Select();
						break;
				}
			}
		}

		/// --------------------------------------------------------------------------------
		/// View (Property) Description<summary>
		///  vrednosca komenda na buttonima
		/// </summary>
		/// --------------------------------------------------------------------------------
		[System.ComponentModel.Browsable(true), System.ComponentModel.DefaultValue(System.Windows.Forms.MessageBoxButtons.OK)]
		public System.Windows.Forms.MessageBoxButtons Buttons
		{
			get
			{
				return this.mButtons;
			}
			set
			{
				this.mButtons = value;
				
				switch (this.mButtons)
				{
				
					case System.Windows.Forms.MessageBoxButtons.OK:
						this.Button3.Text = LC.Localizer != null ? LC.Localizer["Common.Button_OK"] : "OK";
						this.Button3.DialogResult = DialogResult.OK;
						this.Button1.Visible = false;
						this.Button2.Visible = false;
						mAcceptButton = Button3;
						break;
					case System.Windows.Forms.MessageBoxButtons.AbortRetryIgnore:
						this.Button1.Visible = true;
						this.Button1.Text = LC.Localizer["Common.Button_Abort"];
						this.Button1.DialogResult = DialogResult.Abort;
						this.Button2.Visible = true;
						this.Button2.Text = LC.Localizer["Common.Button_Retry"];
						this.Button2.DialogResult = DialogResult.Retry;
						this.Button3.Text = LC.Localizer["Common.Button_Ignore"];
						this.Button3.DialogResult = DialogResult.Ignore;
						mAcceptButton = Button1;
						mCancelButton = Button2;
						break;
					case System.Windows.Forms.MessageBoxButtons.OKCancel:
						this.Button1.Visible = false;
						this.Button2.Visible = true;
						this.Button2.Text = LC.Localizer["Common.Button_OK"];
						this.Button2.DialogResult = DialogResult.OK;
						this.Button3.Text = LC.Localizer["Common.Button_Cancel"];
						this.Button3.DialogResult = DialogResult.Cancel;
						mAcceptButton = Button2;
						mCancelButton = Button3;
						break;
					case System.Windows.Forms.MessageBoxButtons.RetryCancel:
						this.Button1.Visible = false;
						this.Button2.Visible = true;
						this.Button2.Text = LC.Localizer["Common.Button_Retry"];
						this.Button2.DialogResult = DialogResult.Retry;
						this.Button3.Text = LC.Localizer["Common.Button_Cancel"];
						this.Button3.DialogResult = DialogResult.Cancel;
						mAcceptButton = Button2;
						mCancelButton = Button3;
						break;
					case System.Windows.Forms.MessageBoxButtons.YesNo:
						this.Button1.Visible = false;
						this.Button2.Visible = true;
						this.Button2.Text = LC.Localizer["Common.Button_Yes"];
						this.Button2.DialogResult = DialogResult.Yes;
						this.Button3.Text = LC.Localizer["Common.Button_No"];
						this.Button3.DialogResult = DialogResult.No;
						mAcceptButton = Button2;
						mCancelButton = Button3;
						break;
					case System.Windows.Forms.MessageBoxButtons.YesNoCancel:
						this.Button1.Visible = true;
						this.Button1.Text = LC.Localizer["Common.Button_Yes"];
						this.Button1.DialogResult = DialogResult.Yes;
						this.Button2.Visible = true;
						this.Button2.Text = LC.Localizer["Common.Button_No"];
						this.Button2.DialogResult = DialogResult.No;
						this.Button3.Text = LC.Localizer["Common.Button_Cancel"];
						this.Button3.DialogResult = DialogResult.Cancel;
						mAcceptButton = Button1;
						mCancelButton = Button3;
						break;
				}
			}
		}

		[System.ComponentModel.Description("Widoczność linii BevelLine")]
		[System.ComponentModel.Browsable(true)]
		public bool BevelVisible
		{
			get { return bevelLine1.Visible; }
			set { bevelLine1.Visible = value; }
		}

		[System.ComponentModel.Description("Widoczność logo firmy lannobex")]
		[System.ComponentModel.Browsable(true)]
		public bool LogoVisible
		{
			get {
				return this.logoTTsmall1.Visible;
			}
			set {
				this.logoTTsmall1.Visible = value;
			}
		}

		#endregion

		/// --------------------------------------------------------------------------------
		/// <summary>
		/// dogadjaj orica za dugme OK
		/// </summary>
		/// --------------------------------------------------------------------------------
		private void onButtonClickOk(object sender, System.EventArgs e)
		{
			if (EventHandlerDelegateOk != null)
			{
				EventHandlerDelegateOk(sender, e);
			}
		}


		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Obavezana metoda za podreivanje podataka dizanera, ne modificirajte metodu 
		/// u editoru sa tuim kodom
		/// </summary>
		private void InitializeComponent()
		{
            this.Button2 = new DevComponents.DotNetBar.ButtonX();
            this.Button3 = new DevComponents.DotNetBar.ButtonX();
            this.Button1 = new DevComponents.DotNetBar.ButtonX();
            this.logoTTsmall1 = new Torlafen.Kernel.LogoTTsmall();
            this.bevelLine1 = new Torlafen.Kernel.BevelLine();
            ((System.ComponentModel.ISupportInitialize)(this.logoTTsmall1)).BeginInit();
            this.SuspendLayout();
            // 
            // Button2
            // 
            this.Button2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.Button2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.Button2.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.Button2.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Button2.Location = new System.Drawing.Point(341, 15);
            this.Button2.Name = "Button2";
            this.Button2.Size = new System.Drawing.Size(75, 23);
            this.Button2.Style = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.Button2.TabIndex = 0;
            this.Button2.Text = "&OK";
            this.Button2.Click += new System.EventHandler(this.onButtonClickOk);
            // 
            // Button3
            // 
            this.Button3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.Button3.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.Button3.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.Button3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Button3.Location = new System.Drawing.Point(422, 15);
            this.Button3.Name = "Button3";
            this.Button3.Size = new System.Drawing.Size(75, 23);
            this.Button3.Style = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.Button3.TabIndex = 1;
            this.Button3.Text = "&Anuluj";
            // 
            // Button1
            // 
            this.Button1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.Button1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.Button1.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.Button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Button1.Location = new System.Drawing.Point(260, 15);
            this.Button1.Name = "Button1";
            this.Button1.Size = new System.Drawing.Size(75, 23);
            this.Button1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.Button1.TabIndex = 33;
            this.Button1.Text = "&OK";
            // 
            // logoTTsmall1
            // 
            this.logoTTsmall1.Image = global::Torlafen.Kernel.Properties.Resources.LogoTT_sm32;
            this.logoTTsmall1.Location = new System.Drawing.Point(12, 4);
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
            // MsgBoxLogo
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.Button1);
            this.Controls.Add(this.logoTTsmall1);
            this.Controls.Add(this.bevelLine1);
            this.Controls.Add(this.Button2);
            this.Controls.Add(this.Button3);
            this.MinimumSize = new System.Drawing.Size(0, 48);
            this.Name = "MsgBoxLogo";
            this.Size = new System.Drawing.Size(509, 51);
            ((System.ComponentModel.ISupportInitialize)(this.logoTTsmall1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
	}
}
