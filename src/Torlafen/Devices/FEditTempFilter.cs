/*
 * A dialog that edits two optional limits, a minimum and a maximum, on a temperature sensor's
 * output, stored as XML attributes in the sensor's Params string. After the constructor,
 * Initcontent must be called to parse that XML into the nested TempSensorParams and fill each
 * checkbox and text box pair. OK runs CheckData and closes only when every ticked value parses as
 * an integer and the minimum is below the maximum. After that, GetXmlParams rebuilds the XML from
 * the ticked limits only.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Torlafen.Kernel;
using static Torlafen.Kernel.AGS;

using Torlafen.LangTools;

using Torlafen.CommonComp;
using Torlafen.BaseForms;


namespace Torlafen.Devices
{
	public class FEditTempFilter : CFBaseForm, ILocalizable
	{
		#region Localize
		/// <summary>
		/// Without a localizer the placeholder texts set in InitializeComponent stay on screen.
		/// </summary>
		public void Localize()
		{
			if (LC.Localizer != null)
			{
				Text = LC.Localizer["Devices.EditTempFilterTitle"];
				BLineTempFilter.Text = LC.Localizer["Devices.TempFilterLabel"];

				ChBActiveMaxFilter.Text = LC.Localizer["Devices.ActMaxTempFilter"];
				ChBActiveMinFilter.Text = LC.Localizer["Devices.ActMinTempFilter"];				
			}
		}
		#endregion		

		#region Zalacznik - parametry URZADZENIA ALFTHERM
		
		/// <summary>
		/// Only its Params string is read, once, in Initcontent.
		/// </summary>
		private BaseSensor mBaseSensor; //obsluga urzadzenia

		private TempSensorParams mParams = null ; //klasa obslugujaca parametry urzadzenia; obiekt 'stworzony i zainicjowany' w metodzie Initcontent
		#endregion		

		#region ZMIENNE FORMULARZA
		private System.ComponentModel.IContainer components = null;
		private OkCancelLogo okCancelLogo1;
		private CheckBox ChBActiveMinFilter;
		private TextBox TBoxMinValue;
		private BevelLine BLineTempFilter;
		private CheckBox ChBActiveMaxFilter;
		private TextBox TBoxMaxValue;
		private Label label1;
		private Label label2;
		#endregion		

		#region INICJALIZACJA FORMULARZA
		public FEditTempFilter(BaseSensor s)
		{
			InitializeComponent();

			this.mBaseSensor = s;

			Localize();
		}
	

		public void Initcontent()
		{
			// Tags must be set before SetupContent changes Checked, because CheckedChanged runs
			// OnFilterOptionsChanged, which reads the text box from Tag and would fail on a null
			// Tag.
			ChBActiveMaxFilter.Tag = TBoxMaxValue;
			ChBActiveMinFilter.Tag = TBoxMinValue;

			TBoxMaxValue.BackColor = Const.TextBoxBgColor;
			TBoxMinValue.BackColor = Const.TextBoxBgColor;

			// mParams exists only after this call, so GetXmlParams works only once Initcontent has
			// run.
			mParams = new TempSensorParams(mBaseSensor.Params);
			SetupContent();
		}
	

		#endregion

		#region ZDARZENIA OWNER FORM
		private void OnOkBtnClick(Object sender, EventArgs e)
		{
			// CheckData has already shown its own message on failure; DialogResult None keeps the
			// dialog open so the user can correct the value.
			if (CheckData())
			{
				DialogResult = DialogResult.OK;
				Close();
			}
			else
				DialogResult = DialogResult.None;
		}
		private void OnCancelBtnClick(Object sender, EventArgs e)
		{
			return;
		}
		#endregion

		#region Metody publiczne
		/// <summary>
		/// Both checkboxes share this handler, and each checkbox's Tag must hold its own text box.
		/// </summary>
		private void OnFilterOptionsChanged(object sender, EventArgs e)
		{
			CheckBox cBox = sender as CheckBox;
			TextBox tBox = cBox.Tag as TextBox;

			// An unticked limit is read-only and greyed, but its text is kept.
			tBox.ReadOnly = !cBox.Checked;
			if (tBox.ReadOnly)
				tBox.BackColor = Const.TextBoxBgColor;
			else
				tBox.BackColor = SystemColors.Window;

		}

		public string GetXmlParams()
		{
			// Each call edits mParams' document in place. For example, min ticked with 5 and max
			// unticked gives minOutputValue 5 and no maxOutputValue attribute.
			return mParams.GetTempFilterString(GetMinFilter(), GetMaxFilter());
		}
		#endregion

		#region Metody prywatne
		/// <summary>
		/// Setting Checked to true fires OnFilterOptionsChanged and unlocks the box. Setting false
		/// on a box that is already unticked fires nothing, so that box stays read-only through the
		/// designer's ReadOnly default.
		/// </summary>
		private void SetupContent()
		{
			// A null value means the limit is not set, so its box starts unticked and empty.
			int? minFilterVal = mParams.GetMinOutputValue();
			int? maxFilterVal = mParams.GetMaxOutPutValue();

			if (minFilterVal.HasValue)
			{
				ChBActiveMinFilter.Checked = true;
				TBoxMinValue.Text = minFilterVal.Value.ToString();
			}
			else
			{
				ChBActiveMinFilter.Checked = false;
				TBoxMinValue.Text = ""; 
			}

			if (maxFilterVal.HasValue)
			{
				ChBActiveMaxFilter.Checked = true;
				TBoxMaxValue.Text = maxFilterVal.Value.ToString();
			}
			else
			{
				ChBActiveMaxFilter.Checked = false;
				TBoxMaxValue.Text = "";
			}
		}

		/// <summary>
		/// Only the first failing check is reported, in the order min, max, then their relation. An
		/// unticked box is never parsed, because &amp;&amp; skips TryParse, so its variable stays
		/// 0.
		/// </summary>
		private bool CheckData()
		{
			int minVal = 0;
			// Trim lets " 25 " through. A blank active box fails to parse and is reported.
			if (ChBActiveMinFilter.Checked == true  && !int.TryParse(TBoxMinValue.Text.Trim(), out minVal))
			{
				TorlafenMessageBox.Show(LC.Localizer["Devices.MinTempValueFail"], LC.Localizer["Devices.EditTempFilterTitle"], MessageBoxButtons.OK, MessageBoxIconA.Exclamation);
				return false;
			}
			int maxVal = 0;
			if (ChBActiveMaxFilter.Checked == true  && !int.TryParse(TBoxMaxValue.Text.Trim(), out maxVal))
			{
				TorlafenMessageBox.Show(LC.Localizer["Devices.MaxTempValueFail"], LC.Localizer["Devices.EditTempFilterTitle"], MessageBoxButtons.OK, MessageBoxIconA.Exclamation);
				return false;
			}

			// The limits are compared only when both are active, since an inactive limit keeps its
			// value of 0. Equal limits are rejected too, so 20 and 20 fail while 19 and 20 pass.
			if (ChBActiveMinFilter.Checked == true && ChBActiveMaxFilter.Checked == true && minVal >= maxVal)
			{
				TorlafenMessageBox.Show(LC.Localizer["Devices.MinMaxTempValueFail"], LC.Localizer["Devices.EditTempFilterTitle"], MessageBoxButtons.OK, MessageBoxIconA.Exclamation);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Once CheckData has passed, a ticked box always parses, so null here means the limit is
		/// unticked.
		/// </summary>
		private int? GetMaxFilter()
		{
			int maxVal;
			// The text is parsed again here. An active box whose text does not parse gives null,
			// as an inactive one does.
			if (ChBActiveMaxFilter.Checked == true && int.TryParse(TBoxMaxValue.Text.Trim(), out maxVal))
				return maxVal;
			else
				return null;
		}

		private int? GetMinFilter()
		{
			int minVal;
			// Same rule as GetMaxFilter, for the minimum box.
			if (ChBActiveMinFilter.Checked == true && int.TryParse(TBoxMinValue.Text.Trim(), out minVal))
				return minVal;
			else
				return null;
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// MaxLength 4 caps each entry at four characters, such as -999 or 9999. Both boxes start
		/// read-only to match their unticked checkboxes.
		/// </summary>
		private void InitializeComponent()
		{
			this.okCancelLogo1 = new OkCancelLogo();
			this.ChBActiveMinFilter = new CheckBox();
			this.TBoxMinValue = new TextBox();
			this.BLineTempFilter = new BevelLine();
			this.ChBActiveMaxFilter = new CheckBox();
			this.TBoxMaxValue = new TextBox();
			this.label1 = new Label();
			this.label2 = new Label();
			this.SuspendLayout();
			// 
			// okCancelLogo1
			// 
			this.okCancelLogo1.Dock = DockStyle.Bottom;
			this.okCancelLogo1.Location = new Point(0, 112);
			this.okCancelLogo1.MinimumSize = new Size(0, 48);
			this.okCancelLogo1.Name = "okCancelLogo1";
			this.okCancelLogo1.Size = new Size(329, 48);
			this.okCancelLogo1.TabIndex = 1;
			this.okCancelLogo1.ClickCancel += new OkCancelLogo.EventHandler(this.OnCancelBtnClick);
			this.okCancelLogo1.ClickOk += new OkCancelLogo.EventHandler(this.OnOkBtnClick);
			// 
			// ChBActiveMinFilter
			// 
			this.ChBActiveMinFilter.AutoSize = true;
			this.ChBActiveMinFilter.Location = new Point(25, 41);
			this.ChBActiveMinFilter.Name = "ChBActiveMinFilter";
			this.ChBActiveMinFilter.Size = new Size(122, 17);
			this.ChBActiveMinFilter.TabIndex = 193;
			this.ChBActiveMinFilter.Text = "-- Minimalna wartość";
			this.ChBActiveMinFilter.UseVisualStyleBackColor = true;
			this.ChBActiveMinFilter.CheckedChanged += new EventHandler(this.OnFilterOptionsChanged);
			// 
			// TBoxMinValue
			// 
			this.TBoxMinValue.Location = new Point(166, 39);
			this.TBoxMinValue.MaxLength = 4;
			this.TBoxMinValue.Name = "TBoxMinValue";
			this.TBoxMinValue.ReadOnly = true;
			this.TBoxMinValue.Size = new Size(56, 20);
			this.TBoxMinValue.TabIndex = 191;
			this.TBoxMinValue.TextAlign = HorizontalAlignment.Right;
			// 
			// BLineTempFilter
			// 
			this.BLineTempFilter.Angle = 90;
			this.BLineTempFilter.Dock = DockStyle.Top;
			this.BLineTempFilter.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.BLineTempFilter.ForeColor = Color.DarkBlue;
			this.BLineTempFilter.Location = new Point(0, 0);
			this.BLineTempFilter.Name = "BLineTempFilter";
			this.BLineTempFilter.Size = new Size(329, 30);
			this.BLineTempFilter.TabIndex = 190;
			this.BLineTempFilter.Text = "--Filtrowanie wskazań temperatury";
			// 
			// ChBActiveMaxFilter
			// 
			this.ChBActiveMaxFilter.AutoSize = true;
			this.ChBActiveMaxFilter.Location = new Point(25, 72);
			this.ChBActiveMaxFilter.Name = "ChBActiveMaxFilter";
			this.ChBActiveMaxFilter.Size = new Size(134, 17);
			this.ChBActiveMaxFilter.TabIndex = 195;
			this.ChBActiveMaxFilter.Text = "-- Maksymalna wartość";
			this.ChBActiveMaxFilter.UseVisualStyleBackColor = true;
			this.ChBActiveMaxFilter.CheckedChanged += new EventHandler(this.OnFilterOptionsChanged);
			// 
			// TBoxMaxValue
			// 
			this.TBoxMaxValue.Location = new Point(166, 70);
			this.TBoxMaxValue.MaxLength = 4;
			this.TBoxMaxValue.Name = "TBoxMaxValue";
			this.TBoxMaxValue.ReadOnly = true;
			this.TBoxMaxValue.Size = new Size(56, 20);
			this.TBoxMaxValue.TabIndex = 194;
			this.TBoxMaxValue.TextAlign = HorizontalAlignment.Right;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(239, 42);
			this.label1.Name = "label1";
			this.label1.Size = new Size(18, 13);
			this.label1.TabIndex = 196;
			this.label1.Text = "°C";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new Point(239, 73);
			this.label2.Name = "label2";
			this.label2.Size = new Size(18, 13);
			this.label2.TabIndex = 197;
			this.label2.Text = "°C";
			// 
			// FEditTempFilter
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(329, 160);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.ChBActiveMaxFilter);
			this.Controls.Add(this.TBoxMaxValue);
			this.Controls.Add(this.ChBActiveMinFilter);
			this.Controls.Add(this.TBoxMinValue);
			this.Controls.Add(this.BLineTempFilter);
			this.Controls.Add(this.okCancelLogo1);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FEditTempFilter";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "FEditTempFilter";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion


		/// <summary>
		/// Klasa obslugujaca parametry sensora temperatury
		/// </summary>
		private class TempSensorParams : XmlSensorParams
		{
			public TempSensorParams(string xmlText)
				: base(xmlText)
			{
			}

			/// <summary>
			/// These getters read the same attribute names that GetTempFilterString writes, so a
			/// saved limit comes back on the next Initcontent.
			/// </summary>
			public int? GetMinOutputValue()
			{
				return this.GetParamValueNull("minOutputValue");
			}

			public int? GetMaxOutPutValue()
			{
				return this.GetParamValueNull("maxOutputValue");
			}

			public string GetTempFilterString(int? minVal, int? maxVal)
			{
				// Both attributes are removed first so that a limit switched off disappears from
				// the XML and one switched on is never written twice.
				DelAttribute("minOutputValue");
				DelAttribute("maxOutputValue");

				if (minVal.HasValue)
					AddAttribute("minOutputValue", minVal.Value);
				if (maxVal.HasValue)
					AddAttribute("maxOutputValue", maxVal.Value);

				// The whole document is returned, including any other sensor attributes that were
				// already in the XML.
				return Doc.OuterXml;
			}
		}

	}
}
