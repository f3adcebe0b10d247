/*
 * A horizontal button bar with a logo and a separator line. Clicks on its Add, Mod, Del and Help
 * buttons are forwarded to subscribers of ClickAdd, ClickMod, ClickDel and ClickHelp, with the
 * button passed as sender. Properties switch the logo and the buttons on or off. Hiding Help
 * shifts the other three buttons one slot right so no gap is left, and showing it again moves them
 * back. Button captions come from LC.Localizer when one is set; otherwise the designer texts stay.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;


namespace Torlafen.CommonComp
{
	// -----------------------------------------------------------------
	// AddDelModLogo
	// -----------------------------------------------------------------
	public class AddDelModLogo : UserControl, ILocalizable
	{
		#region Event Handling
		/// <summary>
		/// Within this class the name EventHandler means this delegate, which is why
		/// InitializeComponent spells out System.EventHandler when it wires the buttons' Click
		/// events.
		/// </summary>
		public delegate void EventHandler (object sender, EventArgs e);

		/// <summary>
		/// Each of these fields holds the combined handlers for one public event and stays null
		/// until something subscribes.
		/// </summary>
		private EventHandler EventHandlerDelegateAdd;
		private EventHandler EventHandlerDelegateMod;
		private EventHandler EventHandlerDelegateDel;
		private EventHandler EventHandlerDelegateHelp;

		/// <summary>
		/// The ClickAdd event is triggered when the Add button has been clicked
		/// </summary>
		public event EventHandler ClickAdd
		{
			add		{	EventHandlerDelegateAdd += value;	}
			remove	{	EventHandlerDelegateAdd -= value;	}
		}

		/// <summary>
		/// The ClickMod event is triggered when the Mod button has been clicked
		/// </summary>
		public event EventHandler ClickMod
		{
			add		{	EventHandlerDelegateMod += value;	}
			remove	{	EventHandlerDelegateMod -= value;	}
		}

		/// <summary>
		/// The ClickDel event is triggered when the Del button has been clicked
		/// </summary>
		public event EventHandler ClickDel
		{
			add		{	EventHandlerDelegateDel += value;	}
			remove	{	EventHandlerDelegateDel -= value;	}
		}

		/// <summary>
		/// The ClickHelp event is triggered when the Help button has been clicked
		/// </summary>
		public event EventHandler ClickHelp
		{
			add		{	EventHandlerDelegateHelp += value;	}
			remove	{	EventHandlerDelegateHelp -= value;	}
		}
		#endregion

		#region Member Variables
		/// <summary>
		/// Holds the position of ButtonAdd, saved when Help is hidden so that showing Help can put
		/// it back.
		/// </summary>
		private Point	mOldButtAddLocation;
		private bool	mOnlyHelp;
		/// <summary>
		/// Starts true to match the designer layout, in which Help is visible.
		/// </summary>
		private bool	mShowHelp = true;

		private System.ComponentModel.IContainer components;
		private DevComponents.DotNetBar.ButtonX ButtonHelp;
		private DevComponents.DotNetBar.ButtonX ButtonMod;
		private DevComponents.DotNetBar.ButtonX ButtonDel;
		private DevComponents.DotNetBar.ButtonX ButtonAdd;
		private Torlafen.Kernel.BevelLine bevelLine1;
		private Torlafen.Kernel.LogoTTsmall logoTTsmall1;
		#endregion

		// -------------------------------
		// PUBLIC Methods
		// -------------------------------
		#region PUBLIC Methods

		#region Initialization
		public AddDelModLogo()
		{
			InitializeComponent();
			
			// Ľokalizácia neviditeľných prvkov
			Localize();
		}
		#endregion

		#region Properties
		/// <summary>
		/// setting Visible for logo
		/// </summary>
		[
		Description("Show logo"),
		DefaultValue(true),
		]
		public bool ShowLogo
		{
			// This property has no field of its own; the value is read from and written to the
			// logo control.
			get	{	return logoTTsmall1.Visible;	}
			set	{	logoTTsmall1.Visible = value;	}
		}

		/// <summary>
		/// setting Enable for Add button
		/// </summary>
		[
		Description("Enable Add button"),
		DefaultValue(true),
		]
		public bool EnableAdd
		{
			get	{	return ButtonAdd.Enabled;		}
			set	{	ButtonAdd.Enabled = value;	}
		}

		/// <summary>
		/// setting Enable for Mod button
		/// </summary>
		[
		Description("Enable Mod button"),
		DefaultValue(true),
		]
		public bool EnableMod
		{
			get	{	return ButtonMod.Enabled;		}
			set	{	ButtonMod.Enabled = value;	}
		}

		/// <summary>
		/// setting Enable for Del button
		/// </summary>
		[
		Description("Enable Del button"),
		DefaultValue(true),
		]
		public bool EnableDel
		{
			get	{	return ButtonDel.Enabled;		}
			set	{	ButtonDel.Enabled = value;	}
		}

		/// <summary>
		/// setting Visible only Help button
		/// </summary>
		[
		Description("Show only Help button"),
		DefaultValue(false),
		]
		public bool OnlyHelp
		{
			get	{	return mOnlyHelp;	
				}
			// Setting false makes all three buttons visible again, whatever they were before. Help
			// follows ShowHelp, so OnlyHelp true with ShowHelp false leaves no button shown.
			set	{	mOnlyHelp = value;
					ButtonDel.Visible = !mOnlyHelp;
					ButtonMod.Visible = !mOnlyHelp;
					ButtonAdd.Visible = !mOnlyHelp;
					ButtonHelp.Visible = ShowHelp;	
				}
		}
		
		/// <summary>
		/// setting Visible for Help button
		/// </summary>
		[
		Description("Show help button"),
		DefaultValue(true),
		]
		public bool ShowHelp
		{
			get	{	return mShowHelp;	
				}
			// Visible is applied before the equality check, so it takes effect even when the
			// stored flag already matches.
			set	{	ButtonHelp.Visible = value;
					// Without this return, hiding Help a second time would shift the buttons again
					// and overwrite the saved Add position.
					if (value == mShowHelp) return;
					mShowHelp = value;
					if (mShowHelp) 
					{
						ButtonDel.Location = ButtonMod.Location;
						ButtonMod.Location = ButtonAdd.Location;
						ButtonAdd.Location = mOldButtAddLocation;
					}
					else
					{
						// With the designer positions, hiding moves Add from 219 to 300, Mod from
						// 300 to 381 and Del from 381 to 462, the Help slot. Showing reverses this
						// and puts Add back at 219.
						mOldButtAddLocation = ButtonAdd.Location;
						ButtonAdd.Location = ButtonMod.Location;
						ButtonMod.Location = ButtonDel.Location;
						ButtonDel.Location = ButtonHelp.Location;
					}
				}
		}
		#endregion

		#region ILocalizable Member

		/// <summary>
		/// slúži na ľokalizáciu textov obrázkov,
		/// odskúsané na .Text attribúte.
		/// </summary>
		public void Localize()
		{
			// With no localizer the designer captions are kept.
			if (LC.Localizer != null)
			{
				ButtonAdd.Text = LC.Localizer["Common.Button_Add"];
				ButtonMod.Text = LC.Localizer["Common.Button_Mod"];
				ButtonDel.Text = LC.Localizer["Common.Button_Del"];
				ButtonHelp.Text = LC.Localizer["Common.Button_Help"];
			}
		}

		#endregion
		#endregion


		// -------------------------------
		// PRIVATE
		// -------------------------------
		#region PRIVATE Methods
		private void onButtonClickAdd(object sender, System.EventArgs e)
		{
			// Raise the Click event
			if (EventHandlerDelegateAdd != null) 
				EventHandlerDelegateAdd(sender, e);
		}

		/// <summary>
		/// Like the other handlers, this raises the public event with the clicked button as sender
		/// and does nothing when no one has subscribed.
		/// </summary>
		private void onButtonClickModZ(object sender, System.EventArgs e)
		{
			// Raise the Click event
			if (EventHandlerDelegateMod != null) 
				EventHandlerDelegateMod(sender, e);
		}
		
		private void onButtonClickDelZ(object sender, System.EventArgs e)
		{
			// Raise the Click event
			if (EventHandlerDelegateDel != null) 
				EventHandlerDelegateDel(sender, e);
		}

		private void onButtonClickHelp(object sender, System.EventArgs e)
		{
			// Raise the Click event
			if (EventHandlerDelegateHelp != null) 
				EventHandlerDelegateHelp(sender, e);
		}

		#endregion

		/// <summary> Clean up any resources being used. </summary>
		protected override void Dispose( bool disposing )
		{
			// components may be null, so it is checked before disposal.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary>
		/// The buttons are anchored bottom-right so they keep their distance from the right edge
		/// when the bar widens, while the separator line stretches with it.
		/// </summary>
		private void InitializeComponent()
		{
			this.ButtonHelp = new DevComponents.DotNetBar.ButtonX();
			this.ButtonMod = new DevComponents.DotNetBar.ButtonX();
			this.ButtonDel = new DevComponents.DotNetBar.ButtonX();
			this.ButtonAdd = new DevComponents.DotNetBar.ButtonX();
			this.bevelLine1 = new Torlafen.Kernel.BevelLine();
			this.logoTTsmall1 = new Torlafen.Kernel.LogoTTsmall();
			((System.ComponentModel.ISupportInitialize)(this.logoTTsmall1)).BeginInit();
			this.SuspendLayout();
			// 
			// ButtonHelp
			// 
			this.ButtonHelp.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.ButtonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonHelp.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.ButtonHelp.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.ButtonHelp.Location = new System.Drawing.Point(462, 12);
			this.ButtonHelp.Name = "ButtonHelp";
			this.ButtonHelp.Size = new System.Drawing.Size(75, 23);
			this.ButtonHelp.TabIndex = 3;
			this.ButtonHelp.Text = "&Pomoc";
			this.ButtonHelp.Click += new System.EventHandler(this.onButtonClickHelp);
			// 
			// ButtonMod
			// 
			this.ButtonMod.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.ButtonMod.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonMod.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.ButtonMod.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.ButtonMod.Location = new System.Drawing.Point(300, 12);
			this.ButtonMod.Name = "ButtonDel";
			this.ButtonMod.Size = new System.Drawing.Size(75, 23);
			this.ButtonMod.TabIndex = 1;
			this.ButtonMod.Text = "&Edytuj";
			this.ButtonMod.Click += new System.EventHandler(this.onButtonClickModZ);
			// 
			// ButtonDel
			// 
			this.ButtonDel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.ButtonDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonDel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.ButtonDel.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.ButtonDel.Location = new System.Drawing.Point(381, 12);
			this.ButtonDel.Name = "ButtonMod";
			this.ButtonDel.Size = new System.Drawing.Size(75, 23);
			this.ButtonDel.TabIndex = 2;
			this.ButtonDel.Text = "&Usuń";
			this.ButtonDel.Click += new System.EventHandler(this.onButtonClickDelZ);
			// 
			// ButtonAdd
			// 
			this.ButtonAdd.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.ButtonAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonAdd.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.ButtonAdd.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.ButtonAdd.Location = new System.Drawing.Point(219, 12);
			this.ButtonAdd.Name = "ButtonAdd";
			this.ButtonAdd.Size = new System.Drawing.Size(75, 23);
			this.ButtonAdd.TabIndex = 0;
			this.ButtonAdd.Text = "&Dodaj";
			this.ButtonAdd.Click += new System.EventHandler(this.onButtonClickAdd);
			// 
			// bevelLine1
			// 
			this.bevelLine1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.bevelLine1.Angle = 90;
			this.bevelLine1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.bevelLine1.ForeColor = System.Drawing.Color.DarkBlue;
			this.bevelLine1.Location = new System.Drawing.Point(0, 0);
			this.bevelLine1.Name = "bevelLine1";
			this.bevelLine1.Size = new System.Drawing.Size(549, 2);
			this.bevelLine1.TabIndex = 43;
			// 
			// logoTTsmall1
			// 
			this.logoTTsmall1.Image = Torlafen.CommonComp.Properties.Resources.LogoTT_sm32;
			this.logoTTsmall1.Location = new System.Drawing.Point(12, 9);
			this.logoTTsmall1.Name = "logoTTsmall1";
			this.logoTTsmall1.Size = new System.Drawing.Size(117, 29);
			this.logoTTsmall1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.logoTTsmall1.TabIndex = 44;
			this.logoTTsmall1.TabStop = false;
			// 
			// AddDelModLogo
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.logoTTsmall1);
			this.Controls.Add(this.bevelLine1);
			this.Controls.Add(this.ButtonAdd);
			this.Controls.Add(this.ButtonHelp);
			this.Controls.Add(this.ButtonMod);
			this.Controls.Add(this.ButtonDel);
			this.MinimumSize = new System.Drawing.Size(0, 48);
			this.Name = "AddDelModLogo";
			this.Size = new System.Drawing.Size(549, 48);
			((System.ComponentModel.ISupportInitialize)(this.logoTTsmall1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
