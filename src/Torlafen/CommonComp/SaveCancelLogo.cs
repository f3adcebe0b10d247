/*
 * Hosts a row of Save, Cancel and Help buttons with a logo, relabels the buttons from the
 * localizer when one is present, and exposes the Save and Cancel buttons so a form can bind to
 * them. Each button's Click goes to a private handler. That handler re-raises it through one of
 * the control's own events, each backed by its own delegate field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Torlafen.LangTools;

namespace Torlafen.CommonComp
{
	public partial class SaveCancelLogo : UserControl, ILocalizable
	{
		/// <summary>
		/// This nested delegate hides System.EventHandler inside the class, which is why the
		/// designer file names System.EventHandler in full when wiring the button clicks.
		/// </summary>
		public delegate void EventHandler(object sender, EventArgs e);

		public SaveCancelLogo()
		{
			InitializeComponent();
			// Must follow InitializeComponent, since Localize writes to the buttons it creates.
			Localize();
		}

		#region ILocalizable
		public void Localize()
		{
			// With no localizer, the texts set in InitializeComponent stay.
			if (LC.Localizer != null)
			{
				ButtonHelp.Text = LC.Localizer["Common.Button_Help"];
				ButtonSave.Text = LC.Localizer["Common.Button_Save"];
				ButtonCancel.Text = LC.Localizer["Common.Button_Cancel"];
			}
		}
		#endregion


		[Description(""), Browsable(false)]
		public System.Windows.Forms.IButtonControl AcceptButton
		{
			get { return ButtonSave; }
		}

		[Description(""), Browsable(false)]
		public System.Windows.Forms.IButtonControl CancelButton
		{
			get { return ButtonCancel; }
		}

		/// <summary>
		/// A later Localize call overwrites this text.
		/// </summary>
		public void SetSaveLabel(string value)
		{
			this.ButtonSave.Text = value;
		}

		public void SetCancelLabel(string value)
		{
			this.ButtonCancel.Text = value;
		}


		/// <summary>
		/// Pobiera lub ustawia czy przycisk ma być widoczny
		/// </summary>
		[Browsable(true), DefaultValue(true)]
		public bool ButtonSaveVisible
		{
			get { return ButtonSave.Visible; }
			set { ButtonSave.Visible = value; }
		}


		/// <summary>
		/// Pobiera lub ustawia czy przycisk ma być aktywny
		/// </summary>
		[Browsable(true), DefaultValue(true)]
		public bool ButtonSaveEnabled
		{
			get { return ButtonSave.Enabled; }
			set { ButtonSave.Enabled = value; }
		}


		/// <summary>
		/// Pobiera lub ustawia czy przycisk ma być aktywny
		/// </summary>
		[Browsable(true), DefaultValue(true)]
		public bool ButtonCancelEnabled
		{
			get { return ButtonCancel.Enabled; }
			set { ButtonCancel.Enabled = value; }
		}



		public event SaveCancelLogo.EventHandler ClickSave
		{
			add { EventHandlerDelegateSave = (EventHandler)Delegate.Combine(EventHandlerDelegateSave, value); }
			// Delegate.Remove returns the list unchanged when the handler was never added.
			remove { EventHandlerDelegateSave = (EventHandler)Delegate.Remove(EventHandlerDelegateSave, value); }
		}

		public event SaveCancelLogo.EventHandler ClickCancel
		{
			add { EventHandlerDelegateCancel = (EventHandler)Delegate.Combine(EventHandlerDelegateCancel, value); }
			remove { EventHandlerDelegateCancel = (EventHandler)Delegate.Remove(EventHandlerDelegateCancel, value); }
		}

		public event SaveCancelLogo.EventHandler ClickHelp
		{
			add { EventHandlerDelegateHelp = (EventHandler)Delegate.Combine(EventHandlerDelegateHelp, value); }
			remove { EventHandlerDelegateHelp = (EventHandler)Delegate.Remove(EventHandlerDelegateHelp, value); }
		}


		void onButtonClickSave(object sender, System.EventArgs e)
		{
			// A null field means no subscribers. Handlers receive the clicked button as sender,
			// not this control.
			if (EventHandlerDelegateSave != null) EventHandlerDelegateSave(sender, e);
		}

		void onButtonClickCancel(object sender, System.EventArgs e)
		{
			if (EventHandlerDelegateCancel != null) EventHandlerDelegateCancel(sender, e);
		}

		void onButtonClickHelp(object sender, System.EventArgs e)
		{
			if (EventHandlerDelegateHelp != null) EventHandlerDelegateHelp(sender, e);
		}

		private EventHandler EventHandlerDelegateSave;
		private EventHandler EventHandlerDelegateCancel;
		private EventHandler EventHandlerDelegateHelp;

	}
}
