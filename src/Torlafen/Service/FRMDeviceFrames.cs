using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Shared.Communication3;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Service.Devices;

namespace Torlafen.Service
{
	/// <summary>
	/// Okno ramek urządzenia (server admin 6507): one window per device (ModuleInfo keys it by the
	/// serial number). The device list opens it through its FormMessage with the device's
	/// MSG_DeviceInfo in Info.Params; the frames content (FRMDeviceFramesContent) reads the device's
	/// frames through the view model of its protocol.
	/// </summary>
	public partial class FRMDeviceFrames : Torlafen.BaseForms.CFBaseForm, ILocalizable, IFormInitialize, IFormPlugin
	{
		private FRMDeviceFramesContent mContent;
		private DockPanel DocPanel;
		private FormInfo mFormInfo;

		public FRMDeviceFrames()
		{
			InitializeComponent();
			Localize();
		}

		#region IFormPlugin & IFormInitialize members

		public FormInfo Info
		{
			get { return mFormInfo; }
			set { mFormInfo = value; }
		}

		public Icon FormIcon
		{
			get { return base.Icon; }
		}

		public Dictionary<EFormImage, Image> FormImages
		{
			get { return null; }
		}

		/// <summary>
		/// False (with a message) when Info.Params carries no device or no view model reads the
		/// device's frames.
		/// </summary>
		public bool InitContent()
		{
			FormMessageArgs args = mFormInfo == null ? null : mFormInfo.Params as FormMessageArgs;
			MSG_DeviceInfo di = args == null ? null : args.Params as MSG_DeviceInfo;
			if (di == null)
				return false;

			IFrameViewModel viewModel = null;
			CreateViewModel(di.DevType, ref viewModel);
			if (viewModel == null)
			{
				TorlafenMessageBox.Show("Urządzenie tego typu nie jest obsługiwane", "BradeZa");
				return false;
			}

			Text = string.Format("{0} [{1}] - {2}", di.S_SerialNumber, viewModel.Name, Text);
			mContent = new FRMDeviceFramesContent(viewModel);
			mContent.ParentForm = this;
			mContent.SerialNumber = di.S_SerialNumber;
			mContent.InitContent();
			mContent.Show(DocPanel, DockState.Document);
			return true;
		}

		public void Localize()
		{
			if (LC.Localizer != null)
				Text = LC.Localizer["Service.FormDevicesInfoTitle"];
		}

		#endregion

		/// <summary>
		/// The view model of the device type's frames (FRMDeviceFrames.ViewModels.cs: iTek, iTek V2,
		/// Teltonika FMB); left null for any other type.
		/// </summary>
		static partial void CreateViewModel(DeviceType type, ref IFrameViewModel viewModel);

		private void OnFormClosed(object sender, FormClosedEventArgs e)
		{
			if (mContent != null)
				mContent.ClearContent();
		}

		private void InitializeComponent()
		{
			this.DocPanel = new DockPanel();
			this.SuspendLayout();
			this.DocPanel.Dock = DockStyle.Fill;
			this.DocPanel.DocumentStyle = DocumentStyle.DockingSdi;
			this.DocPanel.Name = "DocPanel";
			this.ClientSize = new Size(1000, 650);
			this.Controls.Add(this.DocPanel);
			this.Name = "FRMDeviceFrames";
			this.FormClosed += new FormClosedEventHandler(this.OnFormClosed);
			this.ResumeLayout(false);
		}
	}
}
