/*
 * Shows a fuel report as a 3D cylinder column chart inside a report pane that has a date-range
 * header, with one group of columns per measure object. Both constructors create the header in the
 * designer code, localize it, and then build the chart in code. The chart build has to come after
 * InitializeComponent because it positions the chart from the header height. InitContent binds the
 * chart to the ChartTable of the assigned RzzpPoDataSet, so DataSet must be set before it is
 * called. SetContent later fills the header from the report parameters and binds again. All three
 * series share MoName as X and read Y from the FuelTank, Fuel and FuelLoss columns.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using FentaTo.Log;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.Reports;
using Dundas.Charting.WinControl;
using Torlafen.LangTools;


namespace Torlafen.Reports
{
    public class RzzpPoChart : ReportContent, ILocalizable, IFormInitialize
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Holds the parameters from the last SetContent call. SetContent casts directly to this
        /// type, so any other IReportParameters type throws InvalidCastException.
        /// </summary>
        private RzzpPoParamsObj mParams = null;
        private RepHeader RzzpPoHead;
        /// <summary>
        /// Source of the chart rows. InitContent dereferences it without a check, so it must be
        /// assigned before that call.
        /// </summary>
        private RzzpPoDataSet mDataSet = null;

        /// <summary>
        /// Standalone constructor that follows the same build order as the parent constructor
        /// below.
        /// </summary>
        public RzzpPoChart()
        {
            InitializeComponent();
            // Hands the designer-built header to the base class. This must follow
            // InitializeComponent, where RzzpPoHead is created, or null would be stored.
            Header = RzzpPoHead;
            Localize();
            // Runs last because it reads RzzpPoHead.Height and adds the chart on top of the
            // finished designer layout.
            ChartBuilder();
        }

        /// <summary>
        /// Used by RzzpPoForm.CreateNewChart. Passes the parent report to the base class and marks
        /// this content as a chart.
        /// </summary>
        public RzzpPoChart(FBaseDockReport parent)
            : base(parent, ContentType.Chart)
        {
            InitializeComponent();
            Header = RzzpPoHead;
            Localize();
            ChartBuilder();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RzzpPoChart));
            this.RzzpPoHead = new Torlafen.Reports.RepHeader();
            this.SuspendLayout();
            // 
            // RzzpPoHead
            // 
            this.RzzpPoHead.DateFrom = new Nullable<DateTime>(new DateTime(((long)(0))));
            this.RzzpPoHead.DateTo = new Nullable<DateTime>(new DateTime(((long)(0))));
            this.RzzpPoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RzzpPoHead.Location = new System.Drawing.Point(0, 29);
            this.RzzpPoHead.Name = "RzzpPoHead";
            this.RzzpPoHead.Size = new System.Drawing.Size(741, 71);
            this.RzzpPoHead.TabIndex = 3;
            this.RzzpPoHead.MainDescName = "Jednostka";
            // 
            // RzzpPoChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(741, 682);
            this.Controls.Add(this.RzzpPoHead);
            this.Icon = global::Torlafen.Reports.Properties.Resources.Graph16;
            this.Name = "RzzpPoChart";
            this.Controls.SetChildIndex(this.RzzpPoHead, 0);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Erstellen der Chartansicht
        /// </summary>
        private void ChartBuilder()
        {
            ChartView = new Chart();
            ChartView.Palette = Dundas.Charting.WinControl.ChartColorPalette.Pastel;
            // Places the chart top 10 px below the header. With the designer header height of 71,
            // this is 81.
            int y = RzzpPoHead.Height + 10;
            // Leaves 10 px on the left and right and 40 px below the chart. Anchoring on all four
            // sides then keeps these margins when the pane is resized.
            ChartView.Size = new Size(this.Size.Width - 20, this.Size.Height - y - 40);
            ChartView.Location = new Point(10, y);
            ChartView.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            ChartView.AlwaysRecreateHotregions = true;
            // Every series binds X to MoName, so the three columns for one measure object stand
            // side by side. The FuelUse series reads its Y values from the Fuel column.
            ChartView.Series.Add(new Series("FuelTank"));
            ChartView.Series["FuelTank"].ValueMemberX = "MoName";
            ChartView.Series["FuelTank"].ValueMembersY = "FuelTank";
            ChartView.Series["FuelTank"].XValueType = Dundas.Charting.WinControl.ChartValueTypes.String;
            ChartView.Series["FuelTank"].YValueType = Dundas.Charting.WinControl.ChartValueTypes.Double;
            ChartView.Series["FuelTank"].PaletteCustomColors = new System.Drawing.Color[] { };
            // F1 shows one decimal, so a value of 12.345 is labeled 12.3.
            ChartView.Series["FuelTank"].LabelFormat = "F1";
            ChartView.Series["FuelTank"].ShowLabelAsValue = true;
            ChartView.Series["FuelTank"].BackGradientEndColor = Color.FromArgb(162, 164, 255);
            ChartView.Series["FuelTank"].CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
            ChartView.Series["FuelTank"].LegendText = LC.Localizer["StdReports.ChFuelTankSeries"];
            // The second and third series repeat the first series' settings and differ only in the
            // Y column, gradient colour and legend text.
            ChartView.Series.Add(new Series("FuelUse"));
            ChartView.Series["FuelUse"].ValueMemberX = "MoName";
            ChartView.Series["FuelUse"].ValueMembersY = "Fuel";
            ChartView.Series["FuelUse"].XValueType = Dundas.Charting.WinControl.ChartValueTypes.String;
            ChartView.Series["FuelUse"].YValueType = Dundas.Charting.WinControl.ChartValueTypes.Double;
            ChartView.Series["FuelUse"].PaletteCustomColors = new System.Drawing.Color[] { };
            ChartView.Series["FuelUse"].LabelFormat = "F1";
            ChartView.Series["FuelUse"].ShowLabelAsValue = true;
            ChartView.Series["FuelUse"].BackGradientEndColor = Color.FromArgb(188, 255, 255);
            ChartView.Series["FuelUse"].CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
            ChartView.Series["FuelUse"].LegendText = LC.Localizer["StdReports.ChFuelUseSeries"];
            ChartView.Series.Add(new Series("FuelLoss"));
            ChartView.Series["FuelLoss"].ValueMemberX = "MoName";
            ChartView.Series["FuelLoss"].ValueMembersY = "FuelLoss";
            ChartView.Series["FuelLoss"].XValueType = Dundas.Charting.WinControl.ChartValueTypes.String;
            ChartView.Series["FuelLoss"].YValueType = Dundas.Charting.WinControl.ChartValueTypes.Double;
            ChartView.Series["FuelLoss"].PaletteCustomColors = new System.Drawing.Color[] { };
            ChartView.Series["FuelLoss"].LabelFormat = "F1";
            ChartView.Series["FuelLoss"].ShowLabelAsValue = true;
            ChartView.Series["FuelLoss"].BackGradientEndColor = Color.FromArgb(255, 255, 130);
            ChartView.Series["FuelLoss"].CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
            ChartView.Series["FuelLoss"].LegendText = LC.Localizer["StdReports.ChFuelLossSeries"];
            ChartView.Legends.Add(new Legend("Default"));
            ChartView.Legends["Default"].DockInsideChartArea = false;
            ChartView.Legends["Default"].LegendStyle = Dundas.Charting.WinControl.LegendStyle.Row;
            ChartView.Legends["Default"].AutoFitText = false;
            ChartView.Legends["Default"].AutoFitMinFontSize = 5;
            ChartView.Legends["Default"].BackColor = System.Drawing.Color.Transparent;
            ChartView.Legends["Default"].Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point);
            ChartView.Legends["Default"].Docking = Dundas.Charting.WinControl.LegendDocking.Bottom;
            // Legend placement in percent of the chart. It spans 13.5 to about 83.8 across and
            // starts at 92.09 down, just under the chart area, whose bottom is 1.515 + 90.487 ≈
            // 92.00.
            ChartView.Legends["Default"].Position.X = 13.500635F;
            ChartView.Legends["Default"].Position.Y = 92.09201F;
            ChartView.Legends["Default"].Position.Width = 70.30093F;
            ChartView.Legends["Default"].Position.Height = 4.96898F;
            // Automatic layout is switched off so the coordinates above are used.
            ChartView.Legends["Default"].Position.Auto = false;
            ChartView.ChartAreas.Add(new ChartArea() { Name = "Default" });
            ChartView.ChartAreas["Default"].ShadowColor = System.Drawing.Color.Silver;
            ChartView.ChartAreas["Default"].ShadowOffset = 2;
            ChartView.ChartAreas["Default"].Name = "Default";
            ChartView.ChartAreas["Default"].AxisY.Title = LC.Localizer["StdReports.AxisFuel"];
            ChartView.ChartAreas["Default"].AxisY.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
            ChartView.ChartAreas["Default"].AxisY.MajorGrid.LineStyle = ChartDashStyle.Dot;
            ChartView.ChartAreas["Default"].AxisY.MinorGrid.LineStyle = ChartDashStyle.Dot;
            ChartView.ChartAreas["Default"].AxisY.MajorTickMark.LineStyle = ChartDashStyle.Dot;
            ChartView.ChartAreas["Default"].AxisY.MinorTickMark.LineStyle = ChartDashStyle.Dot;
            ChartView.ChartAreas["Default"].AxisX.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
            ChartView.ChartAreas["Default"].AxisX.MajorGrid.LineStyle = ChartDashStyle.Dot;
            ChartView.ChartAreas["Default"].AxisX.MinorGrid.LineStyle = ChartDashStyle.Dot;
            ChartView.ChartAreas["Default"].AxisX.MajorTickMark.LineStyle = ChartDashStyle.Dot;
            ChartView.ChartAreas["Default"].AxisX.MinorTickMark.LineStyle = ChartDashStyle.Dot;
            // Chart area placed by hand across almost the full width and the top 92 percent,
            // leaving the bottom strip for the legend.
            ChartView.ChartAreas["Default"].Position.X = 0.77860534F;
            ChartView.ChartAreas["Default"].Position.Y = 1.5153794F;
            ChartView.ChartAreas["Default"].Position.Width = 97.74311F;
            ChartView.ChartAreas["Default"].Position.Height = 90.48663F;
            ChartView.ChartAreas["Default"].Position.Auto = false;
            ChartView.ChartAreas["Default"].Area3DStyle.RightAngleAxes = false;
            ChartView.ChartAreas["Default"].Area3DStyle.Light = LightStyle.Realistic;
            ChartView.BorderSkin.SkinStyle = Dundas.Charting.WinControl.BorderSkinStyle.Emboss;
            Controls.Add(this.ChartView);
            // Index 0 moves the chart to the front of the z-order, ahead of the header the
            // designer put there.
            Controls.SetChildIndex(this.ChartView, 0);
        }

        /// <summary>
        /// Gives code outside the pane access to the chart built by ChartBuilder.
        /// </summary>
        public Chart MainChart { get { return ChartView; } }

        public override void ClearContent()
        {
        }

        public RzzpPoDataSet DataSet
        {
            get { return mDataSet; }
            set { mDataSet = value; }
        }

        public RzzpPoParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }

        public override void SetContent(IReportParameters param)
        {
            // A null argument leaves the header, the stored parameters and the chart unchanged.
            if (param == null) { return; }
            mParams = (RzzpPoParamsObj)param;
            // Converts the dates to local time only for the header display; mParams keeps its own
            // values.
            RzzpPoHead.DateFrom = mParams.DateStart.ToLocalTime();
            RzzpPoHead.DateTo = mParams.DateStop.ToLocalTime();
            // Tag names are appended only when the report is not for all cars and tag names exist.
            // For example, AggName "Work" with TagsNames "Fleet" gives "Work, Fleet"; otherwise
            // the header shows "Work" alone. RzzpPoForm.FillActiveRepHead uses the same rule.
            if (!mParams.AllCars && !String.IsNullOrEmpty(mParams.TagsNames))
            {
                RzzpPoHead.MainName = mParams.AggName + ", " + mParams.TagsNames;
            }
            else
            {
                RzzpPoHead.MainName = mParams.AggName;
            }
            // Binds again so the chart shows the current contents of ChartTable.
            ChartView.DataBind();
        }

        public override bool InitContent()
        {
            // Throws NullReferenceException when DataSet has not been assigned.
            // RzzpPoForm.CreateNewChart sets it just before calling this.
            ChartView.DataSource = mDataSet.ChartTable;
            ChartView.DataBind();
            // Sets the pane title from the localized report label.
            ReportTitle = LC.Localizer["StdReports.RZZP_PO_Label"];
            return true;
        }

        public override void Localize()
        {
            // While no localizer is available, the header keeps the description name set in the
            // designer.
            if (LC.Localizer != null)
            {
                RzzpPoHead.MainDescName = LC.Localizer["StdReports.ReportOtions"];
            }
        }
    }
}
