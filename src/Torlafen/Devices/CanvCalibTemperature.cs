/*
 * Shows the current thermistor B and R0 of one sensor parameter in two text boxes and, on save,
 * turns edits into a new calibration entry. The constructor builds the controls, localizes them
 * and loads the calibration text through XMLCalibTemperature. The boxes' TextChanged handlers set
 * mChangesExist. FillCalibCtrl clears that flag after loading, and GetContent reads it to choose
 * between returning the loaded history as is and appending a parsed entry first. A parse failure
 * is reported in a message box that names the parameter and the field.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.LangTools;
using static Torlafen.Kernel.AGS;

namespace Torlafen.Devices
{
	/// <summary>
	/// Editor for the thermistor B and R0 constants of one sensor parameter. Saving appends a new
	/// dated entry rather than changing the current one.
	/// </summary>
	public class CanvCalibTemperature : UserControl, ICalibCanvas, ILocalizable
	{
		ParamTypes mParamType;
		CalibrationType mCalibType;
		XMLCalibTemperature mXmlCalib;
		private bool mChangesExist;
		private BaseSensor mSensor;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label LabelB;
		private System.Windows.Forms.TextBox TBoxB;
		private System.Windows.Forms.TextBox TBoxR0;
		private System.Windows.Forms.Label LabelR0;
		private Torlafen.Kernel.BevelLine BevelLineCalibType;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;

		public CanvCalibTemperature(ParamTypes pt, CalibrationType ct, string calib, BaseSensor sensor)
		{
			// Localize needs the controls to exist, so InitializeComponent runs first. The fields
			// must be set before FillCalibCtrl passes them to XMLCalibTemperature.
			InitializeComponent();
			Localize();
			mParamType = pt;
			mCalibType = ct;
			mSensor = sensor;
			FillCalibCtrl(calib);
		}

		public void FillCalibCtrl(string calib)
		{
			mXmlCalib = new XMLCalibTemperature(calib, mParamType, mCalibType, mSensor);
			// With no current entry, both boxes stay empty.
			TemperatureOneCalib mo = mXmlCalib.FindActualCalib();
			if (mo == null)
				return;
			TBoxB.Text = mo.B.ToString();
			TBoxR0.Text = mo.R.ToString();
			// Assigning the box texts fires TextChanged, which sets mChangesExist. The flag is
			// cleared afterwards so that loading alone does not count as an edit.
			mChangesExist = false;
		}

		public void Localize()
		{
			// The header always shows the temperature type name, whatever mCalibType holds.
			BevelLineCalibType.Text = CalibTypesNames.Dict [CalibrationType.TEMPERATURE].ToString();
			LabelB.Text = LC.Localizer ["Devices.LabelTermistorB"];
			LabelR0.Text = LC.Localizer ["Devices.LabelTermistorR0"];
		}

		public string MenuItemName
		{
			get { return MOParamTypes.Dict [mParamType]; }
		}

		/// <summary>
		/// Returns the unchanged history when nothing was edited. Otherwise it returns null and
		/// sets readError if B or R0 fails to parse.
		/// </summary>
		public XmlNode GetContent(out bool readError)
		{
			if (!mChangesExist)
			{
				readError = false;
				// mChangesExist is false here and true at the later call, so GetLocalRootNode is
				// told whether an entry was appended.
				return mXmlCalib.GetLocalRootNode(mChangesExist);
			}
			TemperatureOneCalib mo = new TemperatureOneCalib();
			// The new entry is marked new and not yet used, and is stamped with the server UTC
			// time.
			mo.NewCalib = true;
			mo.Used = false;
			mo.CalibDate = Servers.NowUTC;
			mo.B = Xml.ConvertToMyDouble(TBoxB.Text);
			mo.R = Xml.ConvertToMyDouble(TBoxR0.Text);
			// error detection
			if (mo.B == null)
			{
				ReadErrorBox(LC.Localizer ["Devices.LabelTermistorB"]);
				readError = true;
				return null;
			}
			if (mo.R == null)
			{
				ReadErrorBox(LC.Localizer ["Devices.LabelTermistorR0"]);
				readError = true;
				return null;
			}
			// The entry is appended only when both values parse, so a rejected read adds nothing.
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
			// The message names the parameter through MenuItemName and names the failing field by
			// its localized label.
			TorlafenMessageBox.Show (
				string.Format (
					LC.Localizer ["Devices.CalibReadError2"],
					MenuItemName, 
					field),
				LC.Localizer ["Messages.Error"],
				MessageBoxButtons.OK,
				MessageBoxIconA.Error);
		}

		/// <summary>
		/// Any edit in either box marks the panel changed, which makes GetContent append an entry.
		/// </summary>
		void TBoxB_TextChanged (object sender, System.EventArgs e)
		{
			mChangesExist = true;
		}

		void TBoxR0_TextChanged (object sender, System.EventArgs e)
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

		/// <summary>
		/// The explicit ICalibCanvas.Name maps straight onto the control's own Name.
		/// </summary>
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
			this.LabelB = new System.Windows.Forms.Label();
			this.TBoxB = new System.Windows.Forms.TextBox();
			this.TBoxR0 = new System.Windows.Forms.TextBox();
			this.LabelR0 = new System.Windows.Forms.Label();
			this.BevelLineCalibType = new Torlafen.Kernel.BevelLine();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// LabelB
			// 
			this.LabelB.Location = new System.Drawing.Point(6, 46);
			this.LabelB.Name = "LabelB";
			this.LabelB.Size = new System.Drawing.Size(172, 13);
			this.LabelB.TabIndex = 5;
			this.LabelB.Text = "B";
			this.LabelB.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TBoxB
			// 
			this.TBoxB.Location = new System.Drawing.Point(180, 43);
			this.TBoxB.MaxLength = 9;
			this.TBoxB.Name = "TBoxB";
			this.TBoxB.Size = new System.Drawing.Size(56, 20);
			this.TBoxB.TabIndex = 0;
			this.TBoxB.TextChanged += new System.EventHandler(this.TBoxB_TextChanged);
			// 
			// TBoxR0
			// 
			this.TBoxR0.Location = new System.Drawing.Point(180, 75);
			this.TBoxR0.MaxLength = 9;
			this.TBoxR0.Name = "TBoxR0";
			this.TBoxR0.Size = new System.Drawing.Size(56, 20);
			this.TBoxR0.TabIndex = 1;
			this.TBoxR0.TextChanged += new System.EventHandler(this.TBoxR0_TextChanged);
			// 
			// LabelR0
			// 
			this.LabelR0.Location = new System.Drawing.Point(9, 79);
			this.LabelR0.Name = "LabelR0";
			this.LabelR0.Size = new System.Drawing.Size(169, 13);
			this.LabelR0.TabIndex = 6;
			this.LabelR0.Text = "R0";
			this.LabelR0.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// BevelLineCalibType
			// 
			this.BevelLineCalibType.Angle = 90;
			this.BevelLineCalibType.Dock = System.Windows.Forms.DockStyle.Top;
			this.BevelLineCalibType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BevelLineCalibType.ForeColor = System.Drawing.Color.DarkBlue;
			this.BevelLineCalibType.Location = new System.Drawing.Point(0, 0);
			this.BevelLineCalibType.Name = "BevelLineCalibType";
			this.BevelLineCalibType.Size = new System.Drawing.Size(324, 30);
			this.BevelLineCalibType.TabIndex = 4;
			this.BevelLineCalibType.Text = "Calib type";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(245, 46);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(37, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "(4200)";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(245, 78);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(31, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "(100)";
			// 
			// CanvCalibTemperature
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.BevelLineCalibType);
			this.Controls.Add(this.TBoxR0);
			this.Controls.Add(this.LabelR0);
			this.Controls.Add(this.TBoxB);
			this.Controls.Add(this.LabelB);
			this.Name = "CanvCalibTemperature";
			this.Size = new System.Drawing.Size(324, 132);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
