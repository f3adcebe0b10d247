/*
 * Shows six grading parameters of a fuel aggregation as percentages in text boxes and writes them
 * back as fractions. Init fills the boxes from the grade parameters of CurrentAggregation, or from
 * a default parameter set when none is assigned, multiplying each value by 100. ReadData parses
 * each box, accepts only values above 0 and at most 100, and writes value/100 into the given
 * aggregation's grade parameters only after all six pass. Localize replaces the label texts when a
 * localizer is assigned. CurrentAggregation must be set before Init is called, or the defaults are
 * shown.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Torlafen.Kernel;

namespace Torlafen.Service.Canvas
{
	/// <summary>
	/// Parametry oceny klasy dystrybutora <see cref="Fuel.FuelDistributor"/>
	/// </summary>
	internal class FuelGradeParamsCanv : UserControl, Torlafen.LangTools.ILocalizable, ICanvas
	{
		#region Logika

		/// <summary>
		/// Aktualny zestaw agregacji
		/// </summary>
		private AggregationParams mCurrentAgg = null;// <see cref="CurrentAggregation"/>

		/// <summary>
		/// Czy tryb dodawania
		/// </summary>
		private bool mAddMode = true;// <see cref="AddMode"/>

		#endregion

		#region Metody publiczne
		/// <summary>
		/// Konstruktor
		/// </summary>
		public FuelGradeParamsCanv()
		{
			// InitializeComponent must run first, because Localize writes to labels that are
			// created there.
			InitializeComponent();
			this.Localize();
		}

		#region Lokalizacja
		/// <summary>
		/// Lokalizacja
		/// </summary>
		public void Localize()
		{
			// When no localizer is assigned, the label texts set in InitializeComponent stay as
			// they are.
			if (LangTools.LC.Localizer != null) // lokalizator przypisany
			{
				LabelAcceptLinesRate.Text = LangTools.LC.Localizer["Service.LabelAcceptLinesRate"];
				LabelSpeedDisturbed. Text = LangTools.LC.Localizer["Service.LabelSpeedDisturbed"];
				LabelValueError.Text = LangTools.LC.Localizer["Service.LabelValueError"];
				LabelMaxValueError.Text = LangTools.LC.Localizer["Service.LabelMaxValueError"];
				LabelTimeAccuracy.Text = LangTools.LC.Localizer["Service.LabelTimeAccuracy"];
				LabelValueErrorALR.Text = LangTools.LC.Localizer["Service.LabelValueErrorALR"];

				// All six unit labels read the same key, so they always show the same unit text.
				LabelAcceptLinesRateUnit.Text = LangTools.LC.Localizer["Service.LabelPercentUnit"];
				LabelSpeedDisturbedUnit.Text = LangTools.LC.Localizer["Service.LabelPercentUnit"];
				LabelValueErrorUnit.Text = LangTools.LC.Localizer["Service.LabelPercentUnit"];
				LabelMaxValueErrorUnit.Text = LangTools.LC.Localizer["Service.LabelPercentUnit"];
				LabelTimeAccuracyUnit.Text = LangTools.LC.Localizer["Service.LabelPercentUnit"];
				LabelValueErrorALRUnit.Text = LangTools.LC.Localizer["Service.LabelPercentUnit"];
			}
		}
		#endregion // Lokalizacja

		/// <summary>
		/// Inicjalizacja kontrolki. Wczytanie konfiguracji z aktualnego pakietu agregacji do kontrolek.
		/// </summary>
		public void Init()
		{
			// With no current aggregation, the boxes show a GradeParams built with the Default
			// accuracy. Nothing is written back here.
			FuelAgregationDefs.GradeParams params_ = mCurrentAgg == null
				? new FuelAgregationDefs.GradeParams(FuelAgregationDefs.AggAccuracy.Default)
				: mCurrentAgg.Configuration.GreadeParameters;

			// Values are stored as fractions and shown as percentages, so 0.95 is shown as about
			// 95. ToString and the float.TryParse in ReadData both use the current culture, so the
			// decimal separator matches on the way back.
			TBoxAcceptLinesRate.Text = (params_.AcceptLinesRate * 100).ToString();
			TBoxMaxValueError.Text = (params_.MaxValueError * 100).ToString();
			TBoxSpeedDisturbed.Text = (params_.SpeedDisturbed * 100).ToString();
			TBoxTimeAccuracy.Text = (params_.TimeAccuracy * 100).ToString();
			TBoxValueError.Text = (params_.ValueError * 100).ToString();
			TBoxValueErrorALR.Text = (params_.ValueErrorALR * 100).ToString();
		}

		/// <summary>
		/// Wczytanie danych z kontrolek
		/// </summary>
		/// <param name="agg">obiekt ustawień agregacji</param>
		/// <param name="silent">'true' bez komunikatów ostrzegawczych</param>
		internal bool ReadData(AggregationParams agg, bool silent)
		{
			// The aggregation's parameters are changed only after all six checks have passed. Any
			// failure returns before the first assignment.
			FuelAgregationDefs.GradeParams config = agg.Configuration.GreadeParameters;

			// --- Współczynnik akceptacji ---

			float aRate;
			// A value is valid when it parses and lies in (0, 100]. For example, "0" and "100.5"
			// fail and "100" passes. Checks run in field order, and the first failure ends the
			// method, so at most one warning is shown per call.
			if (!float.TryParse(TBoxAcceptLinesRate.Text, out aRate) || aRate <= 0 || aRate > 100)
			{
				// In silent mode the caller only gets false and no dialog is shown.
				if (silent) return false;

				TorlafenMessageBox.Show(LangTools.LC.Localizer["Service.MsgFuelAcceptLinesRateFail"],
					LangTools.LC.Localizer["Service.MsgTitleFuelWizard"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return false;
			}

			// --- Maks. błąd zakłóceń ---

			float sDisRate;
			// Same parsing and (0, 100] rule as above; this one has its own warning message.
			if (!float.TryParse(TBoxSpeedDisturbed.Text, out sDisRate) || sDisRate <= 0 || sDisRate > 100)
			{
				if (silent) return false;

				TorlafenMessageBox.Show(LangTools.LC.Localizer["Service.MsgFuelSpeedDisturbedFail"],
					LangTools.LC.Localizer["Service.MsgTitleFuelWizard"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return false;
			}

			// --- Błąd wartości wg poziomów ---

			float valueErrRate;
			if (!float.TryParse(TBoxValueError.Text, out valueErrRate) || valueErrRate <= 0 || valueErrRate > 100)
			{
				if (silent) return false;

				TorlafenMessageBox.Show(LangTools.LC.Localizer["Service.MsgFuelValueErrorFail"],
					LangTools.LC.Localizer["Service.MsgTitleFuelWizard"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return false;
			}

			// --- Maks. błąd wartości ---

			float valueErrMaxRate;
			// The maximum value error is checked on its own. Nothing here relates it to the value
			// error checked above.
			if (!float.TryParse(TBoxMaxValueError.Text, out valueErrMaxRate) || valueErrMaxRate <= 0 || valueErrMaxRate > 100)
			{
				if (silent) return false;

				TorlafenMessageBox.Show(LangTools.LC.Localizer["Service.MsgFuelMaxValueErrFail"],
					LangTools.LC.Localizer["Service.MsgTitleFuelWizard"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return false;
			}

			// --- Dokładność czasu zmiany ---

			float taRate;
			if (!float.TryParse(TBoxTimeAccuracy.Text, out taRate) || taRate <= 0 || taRate > 100)
			{
				if (silent) return false;

				TorlafenMessageBox.Show(LangTools.LC.Localizer["Service.MsgFuelTimeAccuracyFail"],
					LangTools.LC.Localizer["Service.MsgTitleFuelWizard"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return false;
			}

			// --- Współczynnik ALR dla błędu wartości---

			float aRateAlr;
			if (!float.TryParse(TBoxValueErrorALR.Text, out aRateAlr) || aRateAlr <= 0 || aRateAlr > 100)
			{
				if (silent) return false;

				TorlafenMessageBox.Show(LangTools.LC.Localizer["Service.MsgFuelValueErrorALRrFail"],
					LangTools.LC.Localizer["Service.MsgTitleFuelWizard"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return false;
			}

			// Converts percentages back to fractions, for example 95 becomes 0.95. This is the
			// reverse of the multiplication in Init.
			config.AcceptLinesRate = aRate / 100;
			config.MaxValueError = valueErrMaxRate / 100;
			config.SpeedDisturbed = sDisRate / 100;
			config.TimeAccuracy = taRate / 100;
			config.ValueError = valueErrRate / 100;
			config.ValueErrorALR = aRateAlr / 100;

			// Returns true only when all six fields have been validated and assigned.
			return true;
		}

		#endregion // Metody publiczne

		#region Implementacja ICanvas
		/// <summary>
		/// Wszystkie dane kanwy
		/// </summary>
		public AggregationParams CurrentAggregation
		{ 
			// Init reads this value. Setting it does not refresh the text boxes, so Init has to be
			// called afterwards.
			get { return mCurrentAgg; }
			set { mCurrentAgg = value; } 
		}

		/// <summary>
		/// Czy tryb dodawania
		/// </summary>
		public bool AddMode 
		{
			get { return mAddMode; }
			set { mAddMode = value; }
		}

		/// <summary>
		/// Explicit implementation that maps ICanvas.Name onto the control's own Name, so setting
		/// it through the interface renames the control.
		/// </summary>
		string ICanvas.Name
		{
			get { return base.Name; }
			set { base.Name = value; }
		}
		#endregion // Implementacja ICanvas

		#region IDisposable
		/// <summary>
		/// Zwolnienie zasobów
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The designer container is disposed only on an explicit Dispose and not during
			// finalization. The base class is always called last.
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion // IDisposable

		#region Designer
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components=null;

		/// <summary>
		/// Each parameter has a caption label, a text box and a unit label. Localize, Init and
		/// ReadData address them by these field names.
		/// </summary>
		private System.Windows.Forms.Label LabelValueErrorALRUnit;
		private System.Windows.Forms.TextBox TBoxValueErrorALR;
		private System.Windows.Forms.Label LabelValueErrorALR;
		private System.Windows.Forms.Label LabelValueErrorUnit;
		private System.Windows.Forms.TextBox TBoxValueError;
		private System.Windows.Forms.Label LabelValueError;
		private System.Windows.Forms.Label LabelTimeAccuracyUnit;
		private System.Windows.Forms.TextBox TBoxTimeAccuracy;
		private System.Windows.Forms.Label LabelTimeAccuracy;
		private System.Windows.Forms.Label LabelSpeedDisturbedUnit;
		private System.Windows.Forms.TextBox TBoxSpeedDisturbed;
		private System.Windows.Forms.Label LabelSpeedDisturbed;
		private System.Windows.Forms.Label LabelMaxValueErrorUnit;
		private System.Windows.Forms.TextBox TBoxMaxValueError;
		private System.Windows.Forms.Label LabelMaxValueError;
		private System.Windows.Forms.Label LabelAcceptLinesRateUnit;
		private System.Windows.Forms.TextBox TBoxAcceptLinesRate;
		private System.Windows.Forms.Label LabelAcceptLinesRate;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.LabelValueErrorALRUnit = new System.Windows.Forms.Label();
			this.TBoxValueErrorALR = new System.Windows.Forms.TextBox();
			this.LabelValueErrorALR = new System.Windows.Forms.Label();
			this.LabelValueErrorUnit = new System.Windows.Forms.Label();
			this.TBoxValueError = new System.Windows.Forms.TextBox();
			this.LabelValueError = new System.Windows.Forms.Label();
			this.LabelTimeAccuracyUnit = new System.Windows.Forms.Label();
			this.TBoxTimeAccuracy = new System.Windows.Forms.TextBox();
			this.LabelTimeAccuracy = new System.Windows.Forms.Label();
			this.LabelSpeedDisturbedUnit = new System.Windows.Forms.Label();
			this.TBoxSpeedDisturbed = new System.Windows.Forms.TextBox();
			this.LabelSpeedDisturbed = new System.Windows.Forms.Label();
			this.LabelMaxValueErrorUnit = new System.Windows.Forms.Label();
			this.TBoxMaxValueError = new System.Windows.Forms.TextBox();
			this.LabelMaxValueError = new System.Windows.Forms.Label();
			this.LabelAcceptLinesRateUnit = new System.Windows.Forms.Label();
			this.TBoxAcceptLinesRate = new System.Windows.Forms.TextBox();
			this.LabelAcceptLinesRate = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// LabelValueErrorALRUnit
			// 
			this.LabelValueErrorALRUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.LabelValueErrorALRUnit.Location = new System.Drawing.Point(440, 155);
			this.LabelValueErrorALRUnit.Name = "LabelValueErrorALRUnit";
			this.LabelValueErrorALRUnit.Size = new System.Drawing.Size(23, 23);
			this.LabelValueErrorALRUnit.TabIndex = 253;
			this.LabelValueErrorALRUnit.Text = "[%]";
			this.LabelValueErrorALRUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TBoxValueErrorALR
			// 
			this.TBoxValueErrorALR.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.TBoxValueErrorALR.BackColor = System.Drawing.SystemColors.Window;
			this.TBoxValueErrorALR.ForeColor = System.Drawing.SystemColors.WindowText;
			this.TBoxValueErrorALR.Location = new System.Drawing.Point(168, 157);
			this.TBoxValueErrorALR.MaxLength = 50;
			this.TBoxValueErrorALR.MinimumSize = new System.Drawing.Size(50, 4);
			this.TBoxValueErrorALR.Name = "TBoxValueErrorALR";
			this.TBoxValueErrorALR.Size = new System.Drawing.Size(266, 20);
			this.TBoxValueErrorALR.TabIndex = 5;
			this.TBoxValueErrorALR.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LabelValueErrorALR
			// 
			this.LabelValueErrorALR.Location = new System.Drawing.Point(10, 155);
			this.LabelValueErrorALR.Name = "LabelValueErrorALR";
			this.LabelValueErrorALR.Size = new System.Drawing.Size(152, 23);
			this.LabelValueErrorALR.TabIndex = 252;
			this.LabelValueErrorALR.Text = "Wsp. ALR dla błędu wartości";
			this.LabelValueErrorALR.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelValueErrorUnit
			// 
			this.LabelValueErrorUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.LabelValueErrorUnit.Location = new System.Drawing.Point(440, 76);
			this.LabelValueErrorUnit.Name = "LabelValueErrorUnit";
			this.LabelValueErrorUnit.Size = new System.Drawing.Size(23, 23);
			this.LabelValueErrorUnit.TabIndex = 250;
			this.LabelValueErrorUnit.Text = "[%]";
			this.LabelValueErrorUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TBoxValueError
			// 
			this.TBoxValueError.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.TBoxValueError.BackColor = System.Drawing.SystemColors.Window;
			this.TBoxValueError.ForeColor = System.Drawing.SystemColors.WindowText;
			this.TBoxValueError.Location = new System.Drawing.Point(168, 78);
			this.TBoxValueError.MaxLength = 50;
			this.TBoxValueError.MinimumSize = new System.Drawing.Size(50, 4);
			this.TBoxValueError.Name = "TBoxValueError";
			this.TBoxValueError.Size = new System.Drawing.Size(266, 20);
			this.TBoxValueError.TabIndex = 2;
			this.TBoxValueError.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LabelValueError
			// 
			this.LabelValueError.Location = new System.Drawing.Point(19, 76);
			this.LabelValueError.Name = "LabelValueError";
			this.LabelValueError.Size = new System.Drawing.Size(143, 23);
			this.LabelValueError.TabIndex = 249;
			this.LabelValueError.Text = "Błąd wartości wg poziomów";
			this.LabelValueError.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelTimeAccuracyUnit
			// 
			this.LabelTimeAccuracyUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.LabelTimeAccuracyUnit.Location = new System.Drawing.Point(440, 129);
			this.LabelTimeAccuracyUnit.Name = "LabelTimeAccuracyUnit";
			this.LabelTimeAccuracyUnit.Size = new System.Drawing.Size(23, 23);
			this.LabelTimeAccuracyUnit.TabIndex = 247;
			this.LabelTimeAccuracyUnit.Text = "[%]";
			this.LabelTimeAccuracyUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TBoxTimeAccuracy
			// 
			this.TBoxTimeAccuracy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.TBoxTimeAccuracy.BackColor = System.Drawing.SystemColors.Window;
			this.TBoxTimeAccuracy.ForeColor = System.Drawing.SystemColors.WindowText;
			this.TBoxTimeAccuracy.Location = new System.Drawing.Point(168, 131);
			this.TBoxTimeAccuracy.MaxLength = 50;
			this.TBoxTimeAccuracy.MinimumSize = new System.Drawing.Size(50, 4);
			this.TBoxTimeAccuracy.Name = "TBoxTimeAccuracy";
			this.TBoxTimeAccuracy.Size = new System.Drawing.Size(266, 20);
			this.TBoxTimeAccuracy.TabIndex = 4;
			this.TBoxTimeAccuracy.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LabelTimeAccuracy
			// 
			this.LabelTimeAccuracy.Location = new System.Drawing.Point(19, 129);
			this.LabelTimeAccuracy.Name = "LabelTimeAccuracy";
			this.LabelTimeAccuracy.Size = new System.Drawing.Size(143, 23);
			this.LabelTimeAccuracy.TabIndex = 246;
			this.LabelTimeAccuracy.Text = "Dokładność czasu zmiany";
			this.LabelTimeAccuracy.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelSpeedDisturbedUnit
			// 
			this.LabelSpeedDisturbedUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.LabelSpeedDisturbedUnit.Location = new System.Drawing.Point(440, 50);
			this.LabelSpeedDisturbedUnit.Name = "LabelSpeedDisturbedUnit";
			this.LabelSpeedDisturbedUnit.Size = new System.Drawing.Size(23, 23);
			this.LabelSpeedDisturbedUnit.TabIndex = 244;
			this.LabelSpeedDisturbedUnit.Text = "[%]";
			this.LabelSpeedDisturbedUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TBoxSpeedDisturbed
			// 
			this.TBoxSpeedDisturbed.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.TBoxSpeedDisturbed.BackColor = System.Drawing.SystemColors.Window;
			this.TBoxSpeedDisturbed.ForeColor = System.Drawing.SystemColors.WindowText;
			this.TBoxSpeedDisturbed.Location = new System.Drawing.Point(168, 52);
			this.TBoxSpeedDisturbed.MaxLength = 50;
			this.TBoxSpeedDisturbed.MinimumSize = new System.Drawing.Size(50, 4);
			this.TBoxSpeedDisturbed.Name = "TBoxSpeedDisturbed";
			this.TBoxSpeedDisturbed.Size = new System.Drawing.Size(266, 20);
			this.TBoxSpeedDisturbed.TabIndex = 1;
			this.TBoxSpeedDisturbed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LabelSpeedDisturbed
			// 
			this.LabelSpeedDisturbed.Location = new System.Drawing.Point(19, 50);
			this.LabelSpeedDisturbed.Name = "LabelSpeedDisturbed";
			this.LabelSpeedDisturbed.Size = new System.Drawing.Size(143, 23);
			this.LabelSpeedDisturbed.TabIndex = 243;
			this.LabelSpeedDisturbed.Text = "Maks. błąd zakłóceń";
			this.LabelSpeedDisturbed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelMaxValueErrorUnit
			// 
			this.LabelMaxValueErrorUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.LabelMaxValueErrorUnit.Location = new System.Drawing.Point(440, 103);
			this.LabelMaxValueErrorUnit.Name = "LabelMaxValueErrorUnit";
			this.LabelMaxValueErrorUnit.Size = new System.Drawing.Size(23, 23);
			this.LabelMaxValueErrorUnit.TabIndex = 241;
			this.LabelMaxValueErrorUnit.Text = "[%]";
			this.LabelMaxValueErrorUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TBoxMaxValueError
			// 
			this.TBoxMaxValueError.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.TBoxMaxValueError.BackColor = System.Drawing.SystemColors.Window;
			this.TBoxMaxValueError.ForeColor = System.Drawing.SystemColors.WindowText;
			this.TBoxMaxValueError.Location = new System.Drawing.Point(168, 105);
			this.TBoxMaxValueError.MaxLength = 50;
			this.TBoxMaxValueError.MinimumSize = new System.Drawing.Size(50, 4);
			this.TBoxMaxValueError.Name = "TBoxMaxValueError";
			this.TBoxMaxValueError.Size = new System.Drawing.Size(266, 20);
			this.TBoxMaxValueError.TabIndex = 3;
			this.TBoxMaxValueError.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LabelMaxValueError
			// 
			this.LabelMaxValueError.Location = new System.Drawing.Point(19, 103);
			this.LabelMaxValueError.Name = "LabelMaxValueError";
			this.LabelMaxValueError.Size = new System.Drawing.Size(143, 23);
			this.LabelMaxValueError.TabIndex = 240;
			this.LabelMaxValueError.Text = "Maks. błąd wartości";
			this.LabelMaxValueError.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelAcceptLinesRateUnit
			// 
			this.LabelAcceptLinesRateUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.LabelAcceptLinesRateUnit.Location = new System.Drawing.Point(440, 24);
			this.LabelAcceptLinesRateUnit.Name = "LabelAcceptLinesRateUnit";
			this.LabelAcceptLinesRateUnit.Size = new System.Drawing.Size(23, 23);
			this.LabelAcceptLinesRateUnit.TabIndex = 238;
			this.LabelAcceptLinesRateUnit.Text = "[%]";
			this.LabelAcceptLinesRateUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TBoxAcceptLinesRate
			// 
			this.TBoxAcceptLinesRate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.TBoxAcceptLinesRate.BackColor = System.Drawing.SystemColors.Window;
			this.TBoxAcceptLinesRate.ForeColor = System.Drawing.SystemColors.WindowText;
			this.TBoxAcceptLinesRate.Location = new System.Drawing.Point(168, 26);
			this.TBoxAcceptLinesRate.MaxLength = 50;
			this.TBoxAcceptLinesRate.MinimumSize = new System.Drawing.Size(50, 4);
			this.TBoxAcceptLinesRate.Name = "TBoxAcceptLinesRate";
			this.TBoxAcceptLinesRate.Size = new System.Drawing.Size(266, 20);
			this.TBoxAcceptLinesRate.TabIndex = 0;
			this.TBoxAcceptLinesRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LabelAcceptLinesRate
			// 
			this.LabelAcceptLinesRate.Location = new System.Drawing.Point(19, 24);
			this.LabelAcceptLinesRate.Name = "LabelAcceptLinesRate";
			this.LabelAcceptLinesRate.Size = new System.Drawing.Size(143, 23);
			this.LabelAcceptLinesRate.TabIndex = 237;
			this.LabelAcceptLinesRate.Text = "Współczynnik akceptacji";
			this.LabelAcceptLinesRate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// FuelGradeParamsCanv
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.LabelValueErrorALRUnit);
			this.Controls.Add(this.TBoxValueErrorALR);
			this.Controls.Add(this.LabelValueErrorALR);
			this.Controls.Add(this.LabelValueErrorUnit);
			this.Controls.Add(this.TBoxValueError);
			this.Controls.Add(this.LabelValueError);
			this.Controls.Add(this.LabelTimeAccuracyUnit);
			this.Controls.Add(this.TBoxTimeAccuracy);
			this.Controls.Add(this.LabelTimeAccuracy);
			this.Controls.Add(this.LabelSpeedDisturbedUnit);
			this.Controls.Add(this.TBoxSpeedDisturbed);
			this.Controls.Add(this.LabelSpeedDisturbed);
			this.Controls.Add(this.LabelMaxValueErrorUnit);
			this.Controls.Add(this.TBoxMaxValueError);
			this.Controls.Add(this.LabelMaxValueError);
			this.Controls.Add(this.LabelAcceptLinesRateUnit);
			this.Controls.Add(this.TBoxAcceptLinesRate);
			this.Controls.Add(this.LabelAcceptLinesRate);
			this.Name = "FuelGradeParamsCanv";
			this.Size = new System.Drawing.Size(536, 214);
			this.ResumeLayout(false);
			this.PerformLayout();

        }
		#endregion // Designer


	}

}
