/*
 * Links one parameter to one sensor of a device. The constructor keeps the device id and the
 * parameter id. InitContent loads that device's sensors into the combo. On OK, CheckData copies
 * the chosen sensor into mSensorID, and BaseParameter.ModSensorConnectParam then saves the link
 * from mSensorID and mParamID. CheckData has to run first, because the save reads the field it
 * sets.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.BaseForms;
using System.Data.SqlTypes;
using Torlafen.Plugins;


namespace Torlafen.Devices
{
	/// <summary>
	/// Dialog that links one parameter to one sensor of a device; InitContent must run before
	/// showing so the combo holds that device's sensors.
	/// </summary>
	public class FParamConnect : CFBaseForm,  ILocalizable, IFormInitialize
	{
		private Torlafen.CommonComp.OkCancelLogo okCancelLogo1;
		private DevSensorsCombo SensorsCombo;
		private System.Windows.Forms.Label LabelSensor;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Set only by CheckData; the OK handler passes it to the save only after CheckData has
		/// rejected a null value.
		/// </summary>
		private SqlInt32 mSensorID;
		private SqlInt32 mParamID;
		/// <summary>
		/// Stays -1 only until the constructor assigns the device id.
		/// </summary>
		private int mDevID =-1;

		public FParamConnect(int devID, SqlInt32 paramID)
		{
			InitializeComponent();
			mDevID = devID;
			mParamID = paramID;
			Localize();
		}

		public void Localize()
		{
			this.Text = LC.Localizer["Devices.ParamConnect"];
			this.LabelSensor.Text = LC.Localizer["Devices.LabelChSen"];
		}

		public bool InitContent()
		{
			// Uses the device id stored by the constructor, so calling InitContent again reloads
			// the list for the same device.
			SensorsCombo.RefreshSensors(mDevID);
			return true;
		}

		/// <summary>
		/// Stores the chosen sensor in mSensorID so the OK handler can save it; an empty choice
		/// shows a warning and keeps the dialog open.
		/// </summary>
		private bool CheckData()
		{			
			// Read again on every OK click, so a selection changed after a rejected attempt is
			// picked up.
			mSensorID = this.SensorsCombo.SelectedSensorID;

			if (mSensorID.IsNull)
			{
			TorlafenMessageBox.Show(LC.Localizer["Messages.NullSensor"],LC.Localizer["Messages.Warning"],System.Windows.Forms.MessageBoxButtons.OK,MessageBoxIconA.Error);
				return false;
			}

			return true;
		}

		private void okCancelLogo1_ClickOk(object sender, EventArgs e)
		{
			if (CheckData())
			{
				// Whether the save succeeds or fails the dialog closes; callers tell the two apart
				// only through DialogResult being OK or Cancel.
				if (BaseParameter.ModSensorConnectParam(this.mSensorID, this.mParamID))
				{
					this.DialogResult = DialogResult.OK;
					this.Close();
				}
				else
				{
					// Cancel here means the save was refused, not that the user dismissed the
					// dialog.
					this.DialogResult = DialogResult.Cancel;
					this.Close();
				}
			}
		}
//============================================================================
		#region Windows Form Designer generated code
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					// Disposes the Container that InitializeComponent creates, together with any
					// components added to it.
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
            this.LabelSensor = new System.Windows.Forms.Label();
            this.SensorsCombo = new Torlafen.Devices.DevSensorsCombo();
            this.SuspendLayout();
            // 
            // okCancelLogo1
            // 
            this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.okCancelLogo1.Location = new System.Drawing.Point(0, 116);
            this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new System.Drawing.Size(417, 48);
            this.okCancelLogo1.TabIndex = 2;
            this.okCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.okCancelLogo1_ClickOk);
            // 
            // LabelSensor
            // 
            this.LabelSensor.AutoSize = true;
            this.LabelSensor.Location = new System.Drawing.Point(41, 30);
            this.LabelSensor.Name = "LabelSensor";
            this.LabelSensor.Size = new System.Drawing.Size(41, 13);
            this.LabelSensor.TabIndex = 4;
            this.LabelSensor.Text = "Czujnik";
            // 
            // SensorsCombo
            // 
            this.SensorsCombo.BackColor = System.Drawing.SystemColors.Window;
            this.SensorsCombo.BackgroundStyle.Class = "TextBoxBorder";
            this.SensorsCombo.ButtonDropDown.Visible = true;
            this.SensorsCombo.GridLinesColor = System.Drawing.Color.Silver;
            this.SensorsCombo.LicenseKey = "LICENSE-KEY-PLACEHOLDER";
            this.SensorsCombo.Location = new System.Drawing.Point(44, 46);
            this.SensorsCombo.Name = "SensorsCombo";
            this.SensorsCombo.Size = new System.Drawing.Size(330, 23);
            this.SensorsCombo.TabIndex = 5;
            // 
            // FParamConnect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(417, 164);
            this.Controls.Add(this.SensorsCombo);
            this.Controls.Add(this.LabelSensor);
            this.Controls.Add(this.okCancelLogo1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FParamConnect";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FParamConnect";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
