/*
 * Edits the supply voltage level, 12 V or 24 V, of one parameter's calibration in a WinForms panel
 * with two radio buttons. The constructor loads the calibration string into an XMLCalibVoltage and
 * checks the button for its current level. Both buttons share one CheckedChanged handler, which
 * raises a dirty flag. GetContent returns the unchanged XML node when the flag is clear; otherwise
 * it appends a new entry with the checked level and returns the node.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.LangTools;
using static Torlafen.Kernel.AGS;
using System;
using System.Drawing;

namespace Torlafen.Devices
{
	public class CanvCalibVoltage : UserControl, ICalibCanvas, ILocalizable
	{
		ParamTypes mParamType;
		CalibrationType mCalibType;
		XMLCalibVoltage mXmlCalib;
		private bool mChangesExist;
		private System.Windows.Forms.RadioButton RBVoltage12;
		private System.Windows.Forms.RadioButton RBVoltage24;
		private BaseSensor mSensor;
		private BevelLine BevelLineCalibType;
		private System.ComponentModel.IContainer components;

		public CanvCalibVoltage(ParamTypes pt, CalibrationType ct, string calib, BaseSensor sensor)
		{
			InitializeComponent();
			Localize();
			mParamType = pt;
			mCalibType = ct;
			mSensor = sensor;
			FillCalibCtrl(calib);
		}

		public void FillCalibCtrl(string calib)
		{
			// Checking a button raises CheckedChanged, which sets mChangesExist, so the flag is
			// cleared after the buttons are set. A level other than V12 or V24 leaves both buttons
			// as they are.
			mXmlCalib = new XMLCalibVoltage(calib, mParamType, mCalibType, mSensor);
			VoltageOneCalib vc = mXmlCalib.FindActualCalib();
			if (vc == null)
				return;
			if (vc.Level == EInstallationVLevel.V12)
				RBVoltage12.Checked = true;
			if (vc.Level == EInstallationVLevel.V24)
				RBVoltage24.Checked = true;
			mChangesExist = false;
		}

		public void Localize()
		{
			BevelLineCalibType.Text = CalibTypesNames.Dict [CalibrationType.VOLTAGE].ToString();
		}

		public string MenuItemName
		{
			get { return MOParamTypes.Dict [mParamType]; }
		}

		public XmlNode GetContent(out bool readError)
		{
			if (!mChangesExist)
			{
				readError = false;
				return mXmlCalib.GetLocalRootNode(mChangesExist);
			}
			VoltageOneCalib vc = new VoltageOneCalib();
			vc.NewCalib = true;
			vc.Used = false;
            vc.CalibDate = Servers.NowUTC;
			// If neither button is checked, Level keeps whatever value the new VoltageOneCalib was
			// created with.
			if (RBVoltage12.Checked)
				vc.Level=EInstallationVLevel.V12;
			if (RBVoltage24.Checked)
				vc.Level=EInstallationVLevel.V24;
			mXmlCalib.CalibsList.Add(vc);
			readError = false;
			return mXmlCalib.GetLocalRootNode(mChangesExist);
		}

		public ParamTypes Param 
		{
			get { return mParamType; }
		}

		/// <summary>
		/// This handler is wired to both buttons, so switching the choice fires it for the button
		/// being cleared and for the one being checked.
		/// </summary>
		void RBVoltage12_CheckedChanged (object sender, System.EventArgs e)
		{
			mChangesExist = true;
		}

		protected override void Dispose (bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region ICalibCanvas member

		string ICalibCanvas.Name
		{
			get { return base.Name;   }
			set { base.Name = value;  }
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.RBVoltage12 = new System.Windows.Forms.RadioButton();
			this.RBVoltage24 = new System.Windows.Forms.RadioButton();
			this.BevelLineCalibType = new Torlafen.Kernel.BevelLine();
			this.SuspendLayout();
			// 
			// RBVoltage12
			// 
			this.RBVoltage12.AutoSize = true;
			this.RBVoltage12.Location = new System.Drawing.Point(37, 35);
			this.RBVoltage12.Name = "RBVoltage12";
			this.RBVoltage12.Size = new System.Drawing.Size(47, 17);
			this.RBVoltage12.TabIndex = 0;
			this.RBVoltage12.TabStop = true;
			this.RBVoltage12.Text = "12 V";
			this.RBVoltage12.UseVisualStyleBackColor = true;
			this.RBVoltage12.CheckedChanged += new System.EventHandler(this.RBVoltage12_CheckedChanged);
			// 
			// RBVoltage24
			// 
			this.RBVoltage24.AutoSize = true;
			this.RBVoltage24.Location = new System.Drawing.Point(37, 58);
			this.RBVoltage24.Name = "RBVoltage24";
			this.RBVoltage24.Size = new System.Drawing.Size(47, 17);
			this.RBVoltage24.TabIndex = 1;
			this.RBVoltage24.TabStop = true;
			this.RBVoltage24.Text = "24 V";
			this.RBVoltage24.UseVisualStyleBackColor = true;
			this.RBVoltage24.CheckedChanged += new System.EventHandler(this.RBVoltage12_CheckedChanged);
			// 
			// BevelLineCalibType
			// 
			this.BevelLineCalibType.Angle = 90;
			this.BevelLineCalibType.Dock = System.Windows.Forms.DockStyle.Top;
			this.BevelLineCalibType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BevelLineCalibType.ForeColor = System.Drawing.Color.DarkBlue;
			this.BevelLineCalibType.Location = new System.Drawing.Point(0, 0);
			this.BevelLineCalibType.Name = "BevelLineCalibType";
			this.BevelLineCalibType.Size = new System.Drawing.Size(246, 30);
			this.BevelLineCalibType.TabIndex = 2;
			this.BevelLineCalibType.Text = "Calib type";
			// 
			// CanvCalibVoltage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.BevelLineCalibType);
			this.Controls.Add(this.RBVoltage24);
			this.Controls.Add(this.RBVoltage12);
			this.Name = "CanvCalibVoltage";
			this.Size = new System.Drawing.Size(246, 123);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
