/*
 * A report window that shows per-owner fuel figures as a 3D cylinder column chart, with a
 * RepHeader above it that shows the period and the name taken from the query parameters. Both
 * constructors run InitializeComponent, hand the header to the base class, localize it and only
 * then build the chart in code, because ChartBuilder reads the header height and the form size set
 * there. Callers must keep a fixed order, as RzzpJoForm.CreateNewChart does: assign DataSet, call
 * InitContent to bind the chart to the result table, then call SetContent to fill the header and
 * bind again. Each of the three series takes its X value from the OwnerName column and its Y value
 * from one numeric column of that table.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Dundas.Charting.WinControl;

using Torlafen.Kernel;
using Torlafen.Plugins; 
using Torlafen.ResData.Properties;
using Torlafen.LangTools;

namespace Torlafen.Reports
{
	/// <summary>
	/// форма для диаграммы израсходования топлива
	/// </summary>
	public class RzzpJoChart : ReportContent, ILocalizable, IFormInitialize
	{
		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Parameters last passed to SetContent; they can also be replaced through Params without
        /// refreshing the header.
        /// </summary>
        private RzzpJoParamsObj mParams;
        /// <summary>
        /// Created in InitializeComponent and handed to the base class as Header in both
        /// constructors.
        /// </summary>
        private RepHeader RzzpJoHead;

        /// <summary>
        /// Must be set, normally through DataSet, before InitContent runs, because InitContent
        /// reads its ResultTable.
        /// </summary>
        private RZZP_JO_DataSet mDataSet;

		/// <summary>
		/// Header is assigned after InitializeComponent because RzzpJoHead is still null before it.
		/// ChartBuilder comes last because it sizes the chart from the header height and the form
		/// size.
		/// </summary>
		public RzzpJoChart()
		{
			InitializeComponent();
            Header = RzzpJoHead;

            this.Localize();
            ChartBuilder();
		}

		/// <summary>
		/// Used by RzzpJoForm.CreateNewChart; it passes the owning report form and marks this
		/// content as a chart.
		/// </summary>
		public RzzpJoChart(FBaseDockReport parent)
			: base (parent, ContentType.Chart)
		{
			InitializeComponent();
            Header = RzzpJoHead;
            
            this.Localize();
            ChartBuilder();
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && ( components != null ))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Ссылка на результат запроса
        /// </summary>
        public RZZP_JO_DataSet DataSet
        {
            get { return mDataSet; }
            set { mDataSet = value; }
        }

        /// <summary>
        /// Ссылка на параметры запроса
        /// </summary>
        public RzzpJoParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }

        /// <summary>
        /// Очистка контейнера
        /// </summary>
        public override void ClearContent()
        {
            // Leaves both the chart and the header unchanged.
            return;
        }

        /// <summary>
        /// Проинициализировать данные
        /// </summary>
        public override void SetContent(IReportParameters param)
        {
            // A null argument leaves the header and the binding as they were.
            if (param == null)
                return;

            // The direct cast throws InvalidCastException for any other IReportParameters type, so
            // only RzzpJoParamsObj is accepted.
            mParams = (RzzpJoParamsObj)param;

            // Both dates go through ToLocalTime, which treats Unspecified values as UTC and leaves
            // Local values unchanged.
            RzzpJoHead.DateFrom = mParams.DateStart.ToLocalTime();
            RzzpJoHead.DateTo = mParams.DateStop.ToLocalTime();
            RzzpJoHead.MainName = mParams.AggName;

            // Rebinds to the DataSource that InitContent set, so the chart reflects the current
            // contents of the result table.
            this.ChartView.DataBind();
        }

		/// <summary>
		/// Функция инициализации компонентов
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RzzpJoChart));

            this.RzzpJoHead = new Torlafen.Reports.RepHeader();
            this.SuspendLayout();
            // 
            // RzzpJoHead
            // 
            this.RzzpJoHead.DateFrom = new System.DateTime(((long)(0)));
            this.RzzpJoHead.DateTo = new System.DateTime(((long)(0)));
            this.RzzpJoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RzzpJoHead.Location = new System.Drawing.Point(0, 29);
            this.RzzpJoHead.Name = "RzzpJoHead";
            this.RzzpJoHead.Size = new System.Drawing.Size(741, 71);
            this.RzzpJoHead.TabIndex = 3;
            // 
            // RzzpJoChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(741, 682);
            this.Controls.Add(this.RzzpJoHead);
            this.Icon = Torlafen.Reports.Properties.Resources.Graph16;
            this.Name = "RzzpJoChart";
            this.Controls.SetChildIndex(this.RzzpJoHead, 0);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Функция инициализации диаграммы
        /// </summary>
        private void ChartBuilder()
        {
            // Each call creates a new Chart and stores it in ChartView. The chart is added to
            // Controls at the end of this method.
            ChartView = new Dundas.Charting.WinControl.Chart();
            ChartView.Palette = Dundas.Charting.WinControl.ChartColorPalette.SemiTransparent;

            // Example: the header is 71 high, so headerHeight is 81. With a size of 741 by 682,
            // the chart is placed at (10, 81) and is 721 wide and 682 - 81 - 40 = 561 high.
            int headerHeight = RzzpJoHead.Height + 10;

            ChartView.Size = new System.Drawing.Size(this.Size.Width - 20, this.Size.Height - headerHeight - 40);
            ChartView.Location = new Point(10, headerHeight);
            // Anchored on all four sides, so it keeps these margins and grows or shrinks with the
            // form.
            ChartView.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            ChartView.AlwaysRecreateHotregions = true;

            // Series FuelTank.
            Dundas.Charting.WinControl.Series Series1 = new Series();

            // All three series use OwnerName for X, so they share one category axis and their
            // columns stand side by side for each owner. The result table therefore needs
            // OwnerName, FuelTank, Fuel and FuelLoss columns.
            Series1.Name = "FuelTank";
            Series1.ValueMemberX = "OwnerName";
            Series1.ValueMembersY = "FuelTank";
            Series1.XValueType = Dundas.Charting.WinControl.ChartValueTypes.String;
            // LabelFormat F1 shows each column's value with one decimal; for example, 12.34 is
            // labeled 12.3.
            Series1.YValueType = Dundas.Charting.WinControl.ChartValueTypes.Double;
            ((DataPointAttributes)(Series1)).BackGradientEndColor = System.Drawing.Color.FromArgb(162, 164, 255);
            Series1.PaletteCustomColors = new Color[] {  };
            ((DataPointAttributes)(Series1)).CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelSty" +
                "le=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
            ((DataPointAttributes)(Series1)).LabelFormat = "F1";
            ((DataPointAttributes)(Series1)).LegendText = LC.Localizer["StdReports.ChFuelTankSeries"];
            ((DataPointAttributes)(Series1)).ShowLabelAsValue = true;
            
            ChartView.Series.Add(Series1);

            // Series FuelUse.
            Dundas.Charting.WinControl.Series Series2 = new Series();

            // The series is named FuelUse, but its Y values come from the column named Fuel.
            Series2.Name = "FuelUse";
            Series2.ValueMemberX = "OwnerName";
            Series2.ValueMembersY = "Fuel";
            Series2.XValueType = Dundas.Charting.WinControl.ChartValueTypes.String;
            Series2.YValueType = Dundas.Charting.WinControl.ChartValueTypes.Double;
            ((DataPointAttributes)(Series2)).BackGradientEndColor = System.Drawing.Color.FromArgb(188, 255, 255);
            Series2.PaletteCustomColors = new Color[] { };
            ((DataPointAttributes)(Series2)).CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelSty" +
                "le=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
            ((DataPointAttributes)(Series2)).LabelFormat = "F1";
            ((DataPointAttributes)(Series2)).LegendText = LC.Localizer["StdReports.ChFuelUseSeries"];
            ((DataPointAttributes)(Series2)).ShowLabelAsValue = true;

            ChartView.Series.Add(Series2);
  
            // Series FuelLoss.
            Dundas.Charting.WinControl.Series Series3 = new Series();

            // Third series, same layout as the first two, with Y values read from the FuelLoss
            // column.
            Series3.Name = "FuelLoss";
            Series3.ValueMemberX = "OwnerName";
            Series3.ValueMembersY = "FuelLoss";
            Series3.XValueType = Dundas.Charting.WinControl.ChartValueTypes.String;
            Series3.YValueType = Dundas.Charting.WinControl.ChartValueTypes.Double;
            ((DataPointAttributes)(Series3)).BackGradientEndColor = System.Drawing.Color.FromArgb(255, 255, 130);
            Series3.PaletteCustomColors = new Color[] { };
            ((DataPointAttributes)(Series3)).CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelSty" +
                "le=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
            ((DataPointAttributes)(Series3)).LabelFormat = "F1";
            ((DataPointAttributes)(Series3)).LegendText = LC.Localizer["StdReports.ChFuelLossSeries"];
            ((DataPointAttributes)(Series3)).ShowLabelAsValue = true;
            
            ChartView.Series.Add(Series3);
   
            // Legend.
            Legend Legend1 = new Legend();

            // The name "Default" is the key used just below to look this legend up again in
            // ChartView.Legends.
            Legend1.Name = "Default";
            // The legend sits outside the plotting area as a single row docked at the bottom, and
            // its text is not shrunk to fit.
            Legend1.DockInsideChartArea = false;
            Legend1.LegendStyle = Dundas.Charting.WinControl.LegendStyle.Row;
            Legend1.AutoFitText = false;
            Legend1.AutoFitMinFontSize = 5;
            Legend1.BackColor = System.Drawing.Color.Transparent;
            Legend1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            Legend1.Docking = Dundas.Charting.WinControl.LegendDocking.Bottom;
            
            // After it is added, the legend gets a fixed position in percent of the chart with
            // Auto turned off. It starts 13.5% from the left and 92.09% from the top, just below
            // the chart area, which ends at about 1.52 + 90.49 = 92.0%.
            ChartView.Legends.Add(Legend1);

            // Установка расположения и размеров легенды
            ((Legend)ChartView.Legends["Default"]).Position.X = 13.500635F;
            ((Legend)ChartView.Legends["Default"]).Position.Y = 92.0920105F;
            ((Legend)ChartView.Legends["Default"]).Position.Width = 70.3009338F;
            ((Legend)ChartView.Legends["Default"]).Position.Height = 4.96897936F;
            ((Legend)ChartView.Legends["Default"]).Position.Auto = false;

            // ChartArea Default.
            Dundas.Charting.WinControl.ChartArea ChartArea1 = new ChartArea();
            ChartArea1.ShadowColor = System.Drawing.Color.Silver;
            ChartArea1.ShadowOffset = 2;
            // The name "Default" is the key used below to fetch this area again for axis and
            // position settings.
            ChartArea1.Name = "Default";
            
            // Both axes get dotted grid lines and tick marks, with major grid lines in dark gray
            // at alpha 64. The area is fixed at about 0.78% to 98.5% of the width and 1.5% to 92%
            // of the height, which leaves the bottom strip for the legend.
            ChartView.ChartAreas.Add(ChartArea1);

            ((ChartArea)ChartView.ChartAreas["Default"]).AxisY.Title = LC.Localizer["StdReports.AxisFuel"];
            ((ChartArea)ChartView.ChartAreas["Default"]).AxisY.MajorGrid.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            ((ChartArea)ChartView.ChartAreas["Default"]).AxisY.MajorGrid.LineStyle = Dundas.Charting.WinControl.ChartDashStyle.Dot;
            ((ChartArea)ChartView.ChartAreas["Default"]).AxisY.MinorGrid.LineStyle = Dundas.Charting.WinControl.ChartDashStyle.Dot;
            ((ChartArea)ChartView.ChartAreas["Default"]).AxisY.MajorTickMark.LineStyle = Dundas.Charting.WinControl.ChartDashStyle.Dot;
            ((ChartArea)ChartView.ChartAreas["Default"]).AxisY.MinorTickMark.LineStyle = Dundas.Charting.WinControl.ChartDashStyle.Dot;
            ((ChartArea)ChartView.ChartAreas["Default"]).AxisX.MajorGrid.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            ((ChartArea)ChartView.ChartAreas["Default"]).AxisX.MajorGrid.LineStyle = Dundas.Charting.WinControl.ChartDashStyle.Dot;
            ((ChartArea)ChartView.ChartAreas["Default"]).AxisX.MinorGrid.LineStyle = Dundas.Charting.WinControl.ChartDashStyle.Dot;
            ((ChartArea)ChartView.ChartAreas["Default"]).AxisX.MajorTickMark.LineStyle = Dundas.Charting.WinControl.ChartDashStyle.Dot;
            ((ChartArea)ChartView.ChartAreas["Default"]).AxisX.MinorTickMark.LineStyle = Dundas.Charting.WinControl.ChartDashStyle.Dot;

            // Установка расположения и размеров области
            ((ChartArea)ChartView.ChartAreas["Default"]).Position.X = 0.77860534F;
            ((ChartArea)ChartView.ChartAreas["Default"]).Position.Y = 1.5153794F;
            ((ChartArea)ChartView.ChartAreas["Default"]).Position.Width = 97.74311F;
            ((ChartArea)ChartView.ChartAreas["Default"]).Position.Height = 90.48663F;
            ((ChartArea)ChartView.ChartAreas["Default"]).Position.Auto = false;
            ((ChartArea)ChartView.ChartAreas["Default"]).Area3DStyle.RightAngleAxes = false;
            ((ChartArea)ChartView.ChartAreas["Default"]).Area3DStyle.Light = Dundas.Charting.WinControl.LightStyle.Realistic;
  
            // Установка границ диаграммы
            ChartView.BorderSkin.SkinStyle = Dundas.Charting.WinControl.BorderSkinStyle.Emboss;
            
            // SetChildIndex(…, 0) moves the chart to the front of the z-order, above the header
            // and other child controls.
            this.Controls.Add(this.ChartView);
            this.Controls.SetChildIndex(this.ChartView, 0);
        }
		/// <summary>
		/// Функция инициализации данных, после присваивания DataSet
		/// используется в RzzpJoForm.CreateNewChart
		/// </summary>
		public override bool InitContent()
		{
			// Throws NullReferenceException if DataSet was not assigned first. Binding here gives
			// SetContent a data source to rebind later.
			this.ChartView.DataSource = mDataSet.ResultTable;
			this.ChartView.DataBind();

			// The window title is looked up again on every call, and the method always reports
			// success.
			this.ReportTitle = LC.Localizer["StdReports.RZZP_JO_Label"];

			return true;
		}

		/// <summary>
		/// Локализация
		/// </summary>
		public override void Localize()
		{
            // With no localizer, the header description keeps its current text.
            if (LC.Localizer != null)
            {
                RzzpJoHead.MainDescName = LC.Localizer["CardFiles.LabelFuelCalc"];
            }
        }
	}
}
