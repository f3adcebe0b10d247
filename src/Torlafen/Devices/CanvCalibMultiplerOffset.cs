/*
 * Edits a multiplier-and-offset calibration for one parameter of a sensor in a WinForms panel. The
 * constructor loads the calibration string into an XMLCalibMultiplerOffset and shows its current
 * entry in two text boxes. A dirty flag, raised by the boxes' TextChanged handlers, decides what
 * GetContent returns: the unchanged XML node, or that node after a newly parsed entry has been
 * appended. A value that does not parse is reported in a message box, and GetContent then returns
 * null.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.LangTools;
using static Torlafen.Kernel.AGS;

namespace Torlafen.Devices
{
	public class CanvCalibMultiplerOffset : UserControl, ICalibCanvas, ILocalizable
	{
		ParamTypes mParamType;
		CalibrationType mCalibType;
		XMLCalibMultiplerOffset mXmlCalib;
		private bool mChangesExist;
		private System.Windows.Forms.TextBox TBoxOffset;
		private System.Windows.Forms.Label LabelOffset;
		private System.Windows.Forms.TextBox TBoxMultipler;
		private System.Windows.Forms.Label LabelMultipler;
		private BaseSensor mSensor;
		private BevelLine BevelLineCalibType;
		private System.ComponentModel.IContainer components;

		public CanvCalibMultiplerOffset(ParamTypes pt, CalibrationType ct, string calib, BaseSensor sensor)
		{
			// The controls must exist before Localize writes their captions and before
			// FillCalibCtrl fills the boxes.
			InitializeComponent();
			Localize();
			mParamType = pt;
			mCalibType = ct;
			mSensor = sensor;
			FillCalibCtrl(calib);
		}

		public void FillCalibCtrl(string calib)
		{
			// Assigning Text below raises TextChanged, which sets mChangesExist, so the flag is
			// cleared afterwards. When no current entry is found, the boxes and the flag are left
			// untouched.
			mXmlCalib = new XMLCalibMultiplerOffset(calib, mParamType, mCalibType, mSensor);
			MultiplerOffsetOneCalib mo = mXmlCalib.FindActualCalib();
			if (mo == null)
				return;
			TBoxMultipler.Text = mo.Multipler.ToString();
			TBoxOffset.Text = mo.Offset.ToString();
			mChangesExist = false;
		}

		public void Localize()
		{
			BevelLineCalibType.Text = CalibTypesNames.Dict [CalibrationType.MULTIPLER_OFFSET].ToString();
			LabelMultipler.Text = LC.Localizer ["Devices.LabelMultipler"];
			LabelOffset.Text = LC.Localizer ["Devices.LabelOffset"];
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
			MultiplerOffsetOneCalib mo = new MultiplerOffsetOneCalib();
			mo.NewCalib = true;
			mo.Used = false;
			mo.CalibDate = Servers.NowUTC;
			// Both texts are parsed before either is checked, and the multiplier is checked first,
			// so when both are invalid only the multiplier is reported.
			mo.Multipler = Xml.ConvertToMyDouble(TBoxMultipler.Text);
			mo.Offset = Xml.ConvertToMyDouble(TBoxOffset.Text);
			// error detection
			if (mo.Multipler == null)
			{
				ReadErrorBox(LC.Localizer ["Devices.LabelMultipler"]);
				readError = true;
				return null;
			}
			if (mo.Offset == null)
			{
				ReadErrorBox(LC.Localizer ["Devices.LabelOffset"]);
				readError = true;
				return null;
			}
			// The entry is appended only after both values have parsed, so a failed read leaves
			// CalibsList unchanged.
			mXmlCalib.CalibsList.Add(mo);
			readError = false;
			return mXmlCalib.GetLocalRootNode(mChangesExist);
		}

		public ParamTypes Param 
		{
			get { return mParamType; }
		}

		public void ReadErrorBox(string field)
		{
			// The localized template receives the menu item name as argument 0 and the field label
			// as argument 1.
			TorlafenMessageBox.Show (
				string.Format (
					LC.Localizer ["Devices.CalibReadError2"],
					MenuItemName, 
					field),
				LC.Localizer ["Messages.Error"],
				MessageBoxButtons.OK,
				MessageBoxIconA.Error);
		}

		void TBoxMultipler_TextChanged (object sender, System.EventArgs e)
		{
			mChangesExist = true;
		}

		void TBoxOffset_TextChanged (object sender, System.EventArgs e)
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
			this.TBoxOffset = new System.Windows.Forms.TextBox();
			this.LabelOffset = new System.Windows.Forms.Label();
			this.TBoxMultipler = new System.Windows.Forms.TextBox();
			this.LabelMultipler = new System.Windows.Forms.Label();
			this.BevelLineCalibType = new Torlafen.Kernel.BevelLine();
			this.SuspendLayout();
			// 
			// TBoxOffset
			// 
			this.TBoxOffset.Location = new System.Drawing.Point(174, 80);
			this.TBoxOffset.MaxLength = 8;
			this.TBoxOffset.Name = "TBoxOffset";
			this.TBoxOffset.Size = new System.Drawing.Size(93, 20);
			this.TBoxOffset.TabIndex = 1;
			this.TBoxOffset.TextChanged += new System.EventHandler(this.TBoxOffset_TextChanged);
			// 
			// LabelOffset
			// 
			this.LabelOffset.Location = new System.Drawing.Point(25, 83);
			this.LabelOffset.Name = "LabelOffset";
			this.LabelOffset.Size = new System.Drawing.Size(144, 13);
			this.LabelOffset.TabIndex = 3;
			this.LabelOffset.Text = "Ofset";
			this.LabelOffset.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TBoxMultipler
			// 
			this.TBoxMultipler.Location = new System.Drawing.Point(174, 48);
			this.TBoxMultipler.MaxLength = 8;
			this.TBoxMultipler.Name = "TBoxMultipler";
			this.TBoxMultipler.Size = new System.Drawing.Size(93, 20);
			this.TBoxMultipler.TabIndex = 0;
			this.TBoxMultipler.TextChanged += new System.EventHandler(this.TBoxMultipler_TextChanged);
			// 
			// LabelMultipler
			// 
			this.LabelMultipler.Location = new System.Drawing.Point(22, 51);
			this.LabelMultipler.Name = "LabelMultipler";
			this.LabelMultipler.Size = new System.Drawing.Size(147, 13);
			this.LabelMultipler.TabIndex = 2;
			this.LabelMultipler.Text = "Multipler";
			this.LabelMultipler.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// BevelLineCalibType
			// 
			this.BevelLineCalibType.Angle = 90;
			this.BevelLineCalibType.Dock = System.Windows.Forms.DockStyle.Top;
			this.BevelLineCalibType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BevelLineCalibType.ForeColor = System.Drawing.Color.DarkBlue;
			this.BevelLineCalibType.Location = new System.Drawing.Point(0, 0);
			this.BevelLineCalibType.Name = "BevelLineCalibType";
			this.BevelLineCalibType.Size = new System.Drawing.Size(319, 30);
			this.BevelLineCalibType.TabIndex = 4;
			this.BevelLineCalibType.Text = "Calib type";
			// 
			// CanvCalibMultiplerOffset
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.BevelLineCalibType);
			this.Controls.Add(this.TBoxOffset);
			this.Controls.Add(this.LabelOffset);
			this.Controls.Add(this.TBoxMultipler);
			this.Controls.Add(this.LabelMultipler);
			this.Name = "CanvCalibMultiplerOffset";
			this.Size = new System.Drawing.Size(319, 136);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
