using Torlafen.LangTools;

namespace Torlafen.GpsReports
{
	partial class ReportsDetCfgCanv
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private Kernel.BevelLine Bevel_RSLOT_PO;
		private System.Windows.Forms.FolderBrowserDialog FolderBrowserDlg;
		private DevComponents.Editors.IntegerInput InputFuelLen;
		private System.Windows.Forms.Label LabelFuelForLen;
		private System.Windows.Forms.Label LabelKm;
		private System.Windows.Forms.Label LabelOtherParams;
		private Kernel.BevelLine BevelLineAccuracy;
		private DevComponents.Editors.IntegerInput InputFuelAcc;
		private System.Windows.Forms.Label LabelFuelAcc;
		private Kernel.BevelLine BevelRoutePoints;
		private System.Windows.Forms.Label LabelRoutePoints;
		private DevComponents.Editors.IntegerInput InputSizeRoutePts;
		private CommonComp.ComboDateTimeFormat ComboDateTimeFormatRszdaPo;
		private Kernel.BevelLine Bevel_RSZDA_PO;
		private System.Windows.Forms.Label LabelFormatRszdaPo;
		private CommonComp.ComboRslotPoParamTypes ComboRslotPoParamTypes;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.FolderBrowserDlg = new System.Windows.Forms.FolderBrowserDialog();
			this.InputFuelLen = new DevComponents.Editors.IntegerInput();
			this.LabelFuelForLen = new System.Windows.Forms.Label();
			this.LabelKm = new System.Windows.Forms.Label();
			this.Bevel_RSLOT_PO = new Torlafen.Kernel.BevelLine();
			this.LabelOtherParams = new System.Windows.Forms.Label();
			this.BevelLineAccuracy = new Torlafen.Kernel.BevelLine();
			this.InputFuelAcc = new DevComponents.Editors.IntegerInput();
			this.LabelFuelAcc = new System.Windows.Forms.Label();
			this.BevelRoutePoints = new Torlafen.Kernel.BevelLine();
			this.LabelRoutePoints = new System.Windows.Forms.Label();
			this.InputSizeRoutePts = new DevComponents.Editors.IntegerInput();
			this.Bevel_RSZDA_PO = new Torlafen.Kernel.BevelLine();
			this.LabelFormatRszdaPo = new System.Windows.Forms.Label();
			this.ComboRslotPoParamTypes = new Torlafen.CommonComp.ComboRslotPoParamTypes();
			this.ComboDateTimeFormatRszdaPo = new Torlafen.CommonComp.ComboDateTimeFormat();
			((System.ComponentModel.ISupportInitialize)(this.InputFuelLen)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.InputFuelAcc)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.InputSizeRoutePts)).BeginInit();
			this.SuspendLayout();
			// 
			// InputFuelLen
			// 
			this.InputFuelLen.BackgroundStyle.Class = "DateTimeInputBackground";
			this.InputFuelLen.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.InputFuelLen.FocusHighlightEnabled = true;
			this.InputFuelLen.Location = new System.Drawing.Point(285, 32);
			this.InputFuelLen.MaxValue = 600;
			this.InputFuelLen.MinValue = 0;
			this.InputFuelLen.Name = "InputFuelLen";
			this.InputFuelLen.ShowUpDown = true;
			this.InputFuelLen.Size = new System.Drawing.Size(52, 20);
			this.InputFuelLen.TabIndex = 14;
			this.InputFuelLen.Value = 15;
			this.InputFuelLen.WatermarkText = "min: 0   max: 15000";
			// 
			// LabelFuelForLen
			// 
			this.LabelFuelForLen.Location = new System.Drawing.Point(34, 33);
			this.LabelFuelForLen.Name = "LabelFuelForLen";
			this.LabelFuelForLen.Size = new System.Drawing.Size(249, 19);
			this.LabelFuelForLen.TabIndex = 12;
			this.LabelFuelForLen.Text = "---Oblicz zużycie paliwa tylko dla tras dłuższych niż";
			this.LabelFuelForLen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ComboRslotPoParamTypes
			// 
			this.ComboRslotPoParamTypes.DisplayMember = "Text";
			this.ComboRslotPoParamTypes.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.ComboRslotPoParamTypes.DropDownHeight = 150;
			this.ComboRslotPoParamTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboRslotPoParamTypes.FormattingEnabled = true;
			this.ComboRslotPoParamTypes.IntegralHeight = false;
			this.ComboRslotPoParamTypes.ItemHeight = 14;
			this.ComboRslotPoParamTypes.Location = new System.Drawing.Point(285, 56);
			this.ComboRslotPoParamTypes.MaxDropDownItems = 25;
			this.ComboRslotPoParamTypes.Name = "ComboCarType";
			this.ComboRslotPoParamTypes.SelectedType = Kernel.RslotPoOtherParamType.Temperature;
			this.ComboRslotPoParamTypes.Size = new System.Drawing.Size(100, 20);
			this.ComboRslotPoParamTypes.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.ComboRslotPoParamTypes.TabIndex = 198;
			// 
			// LabelKm
			// 
			this.LabelKm.Location = new System.Drawing.Point(340, 36);
			this.LabelKm.Name = "LabelKm";
			this.LabelKm.Size = new System.Drawing.Size(36, 19);
			this.LabelKm.TabIndex = 6;
			this.LabelKm.Text = "km";
			// 
			// Bevel_RSLOT_PO
			// 
			this.Bevel_RSLOT_PO.Angle = 90;
			this.Bevel_RSLOT_PO.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.Bevel_RSLOT_PO.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Bevel_RSLOT_PO.ForeColor = System.Drawing.Color.DarkBlue;
			this.Bevel_RSLOT_PO.Location = new System.Drawing.Point(13, 6);
			this.Bevel_RSLOT_PO.Name = "Bevel_RSLOT_PO";
			this.Bevel_RSLOT_PO.Size = new System.Drawing.Size(429, 18);
			this.Bevel_RSLOT_PO.TabIndex = 5;
			this.Bevel_RSLOT_PO.Text = "---Raport odcinków tras";
			// 
			// LabelOtherParams
			// 
			this.LabelOtherParams.Location = new System.Drawing.Point(34, 58);
			this.LabelOtherParams.Name = "LabelOtherParams";
			this.LabelOtherParams.Size = new System.Drawing.Size(357, 17);
			this.LabelOtherParams.TabIndex = 15;
			this.LabelOtherParams.Text = "---Wyświetl informacje o parametrach dodatkowych";
			// 
			// BevelLineAccuracy
			// 
			this.BevelLineAccuracy.Angle = 90;
			this.BevelLineAccuracy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.BevelLineAccuracy.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BevelLineAccuracy.ForeColor = System.Drawing.Color.DarkBlue;
			this.BevelLineAccuracy.Location = new System.Drawing.Point(13, 213);
			this.BevelLineAccuracy.Name = "BevelLineAccuracy";
			this.BevelLineAccuracy.Size = new System.Drawing.Size(429, 18);
			this.BevelLineAccuracy.TabIndex = 16;
			this.BevelLineAccuracy.Text = "---Dokładność zaokrągleń ";
			this.BevelLineAccuracy.Visible = false;
			// 
			// InputFuelAcc
			// 
			this.InputFuelAcc.BackgroundStyle.Class = "DateTimeInputBackground";
			this.InputFuelAcc.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.InputFuelAcc.FocusHighlightEnabled = true;
			this.InputFuelAcc.Location = new System.Drawing.Point(371, 235);
			this.InputFuelAcc.MaxValue = 3;
			this.InputFuelAcc.MinValue = 0;
			this.InputFuelAcc.Name = "InputFuelAcc";
			this.InputFuelAcc.ShowUpDown = true;
			this.InputFuelAcc.Size = new System.Drawing.Size(52, 20);
			this.InputFuelAcc.TabIndex = 19;
			this.InputFuelAcc.Value = 1;
			this.InputFuelAcc.Visible = false;
			this.InputFuelAcc.WatermarkText = "min: 0   max: 3";
			// 
			// LabelFuelAcc
			// 
			this.LabelFuelAcc.Location = new System.Drawing.Point(34, 236);
			this.LabelFuelAcc.Name = "LabelFuelAcc";
			this.LabelFuelAcc.Size = new System.Drawing.Size(342, 19);
			this.LabelFuelAcc.TabIndex = 18;
			this.LabelFuelAcc.Text = "---Liczba miejsc po przecinku w kolumnach raportów (paliwo, dł.trasy)";
			this.LabelFuelAcc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.LabelFuelAcc.Visible = false;
			// 
			// BevelRoutePoints
			// 
			this.BevelRoutePoints.Angle = 90;
			this.BevelRoutePoints.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.BevelRoutePoints.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BevelRoutePoints.ForeColor = System.Drawing.Color.DarkBlue;
			this.BevelRoutePoints.Location = new System.Drawing.Point(13, 96);
			this.BevelRoutePoints.Name = "BevelRoutePoints";
			this.BevelRoutePoints.Size = new System.Drawing.Size(429, 18);
			this.BevelRoutePoints.TabIndex = 16;
			this.BevelRoutePoints.Text = "---Punkty trasy";
			// 
			// LabelRoutePoints
			// 
			this.LabelRoutePoints.Location = new System.Drawing.Point(34, 119);
			this.LabelRoutePoints.Name = "LabelRoutePoints";
			this.LabelRoutePoints.Size = new System.Drawing.Size(125, 19);
			this.LabelRoutePoints.TabIndex = 18;
			this.LabelRoutePoints.Text = "---Rozmiar punktów tras";
			this.LabelRoutePoints.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// InputSizeRoutePts
			// 
			this.InputSizeRoutePts.BackgroundStyle.Class = "DateTimeInputBackground";
			this.InputSizeRoutePts.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.InputSizeRoutePts.FocusHighlightEnabled = true;
			this.InputSizeRoutePts.Location = new System.Drawing.Point(156, 118);
			this.InputSizeRoutePts.MaxValue = 6;
			this.InputSizeRoutePts.MinValue = 1;
			this.InputSizeRoutePts.Name = "InputSizeRoutePts";
			this.InputSizeRoutePts.ShowUpDown = true;
			this.InputSizeRoutePts.Size = new System.Drawing.Size(36, 20);
			this.InputSizeRoutePts.TabIndex = 19;
			this.InputSizeRoutePts.Value = 2;
			this.InputSizeRoutePts.WatermarkText = "min: 0   max: 3";
			// 
			// Bevel_RSZDA_PO
			// 
			this.Bevel_RSZDA_PO.Angle = 90;
			this.Bevel_RSZDA_PO.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.Bevel_RSZDA_PO.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Bevel_RSZDA_PO.ForeColor = System.Drawing.Color.DarkBlue;
			this.Bevel_RSZDA_PO.Location = new System.Drawing.Point(13, 154);
			this.Bevel_RSZDA_PO.Name = "Bevel_RSZDA_PO";
			this.Bevel_RSZDA_PO.Size = new System.Drawing.Size(429, 18);
			this.Bevel_RSZDA_PO.TabIndex = 5;
			this.Bevel_RSZDA_PO.Text = "---Raport zdarzenia dla pojazdu";
			// 
			// LabelFormatRszdaPo
			// 
			this.LabelFormatRszdaPo.Location = new System.Drawing.Point(34, 180);
			this.LabelFormatRszdaPo.Name = "LabelFormatRszdaPo";
			this.LabelFormatRszdaPo.Size = new System.Drawing.Size(248, 19);
			this.LabelFormatRszdaPo.TabIndex = 21;
			this.LabelFormatRszdaPo.Text = "---Formatowanie daty i czasu w kolumnach z datą";
			this.LabelFormatRszdaPo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ComboDateTimeFormatRszdaPo
			// 
			this.ComboDateTimeFormatRszdaPo.DisplayMember = "Text";
			this.ComboDateTimeFormatRszdaPo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.ComboDateTimeFormatRszdaPo.DropDownHeight = 150;
			this.ComboDateTimeFormatRszdaPo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboDateTimeFormatRszdaPo.FormattingEnabled = true;
			this.ComboDateTimeFormatRszdaPo.IntegralHeight = false;
			this.ComboDateTimeFormatRszdaPo.ItemHeight = 14;
			this.ComboDateTimeFormatRszdaPo.Location = new System.Drawing.Point(287, 180);
			this.ComboDateTimeFormatRszdaPo.MaxDropDownItems = 25;
			this.ComboDateTimeFormatRszdaPo.Name = "ComboDateTimeFormatRszdaPo";
			this.ComboDateTimeFormatRszdaPo.SelectedFormat = null;
			this.ComboDateTimeFormatRszdaPo.Size = new System.Drawing.Size(166, 20);
			this.ComboDateTimeFormatRszdaPo.Sorted = true;
			this.ComboDateTimeFormatRszdaPo.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.ComboDateTimeFormatRszdaPo.TabIndex = 20;
			// 
			// ReportsDetCfgCanv
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ComboRslotPoParamTypes);
			this.Controls.Add(this.LabelFormatRszdaPo);
			this.Controls.Add(this.ComboDateTimeFormatRszdaPo);
			this.Controls.Add(this.InputSizeRoutePts);
			this.Controls.Add(this.InputFuelAcc);
			this.Controls.Add(this.LabelRoutePoints);
			this.Controls.Add(this.LabelFuelAcc);
			this.Controls.Add(this.BevelRoutePoints);
			this.Controls.Add(this.BevelLineAccuracy);
			this.Controls.Add(this.LabelOtherParams);
			this.Controls.Add(this.InputFuelLen);
			this.Controls.Add(this.LabelFuelForLen);
			this.Controls.Add(this.Bevel_RSZDA_PO);
			this.Controls.Add(this.Bevel_RSLOT_PO);
			this.Controls.Add(this.LabelKm);
			this.Name = "ReportsDetCfgCanv";
			this.Size = new System.Drawing.Size(456, 362);
			((System.ComponentModel.ISupportInitialize)(this.InputFuelLen)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.InputFuelAcc)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.InputSizeRoutePts)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
