/*
 * Shows a report's per-unit times as a 3D column chart below a header that names the period and
 * selection. Construction builds the designer header, assigns it as the report header, localizes
 * its label, and then builds the chart in code, placing it under the header. The owning form then
 * sets DataSet, calls InitContent to bind the chart to the dataset's ChartTable, and calls
 * SetContent with the report parameters to fill the header and bind again. Each series takes its
 * category from the MoName column and its value from a column with the same name as the series, so
 * the chart and RzcpPoDataSet must keep these column names in step.
 */
using System;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using System.ComponentModel;
using System.Windows.Forms;

namespace Torlafen.Reports
{
    /// <summary>
    /// Chart tab hosted by the report form. It holds no rows of its own and reads everything from
    /// the RzcpPoDataSet assigned to it.
    /// </summary>
    public class RzcpPoChart : ReportContent, ILocalizable, IFormInitialize
    {
        #region Private Members

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Parameters last passed to SetContent; in this class they only feed the header.
        /// </summary>
        private RzcpPoParamsObj mParams;
        /// <summary>
        /// Source of ChartTable. It must be set before InitContent, which reads its ChartTable.
        /// </summary>
        private RzcpPoDataSet mDataSet;
        /// <summary>
        /// Header control created in InitializeComponent; its height decides where the chart
        /// starts.
        /// </summary>
        private RepHeader RzcpPoHead;
        #endregion


        /// <summary>
        /// ChartBuilder must run last, because it measures the header and the form size that
        /// InitializeComponent sets up.
        /// </summary>
        public RzcpPoChart()
        {
            InitializeComponent();
            this.Header = this.RzcpPoHead;
            Localize();
            ChartBuilder();
        }

        /// <summary>
        /// Passes the owning report form and ContentType.Chart to the base, then builds the same
        /// controls as the parameterless constructor, in the same order.
        /// </summary>
        public RzcpPoChart(FBaseDockReport parent)
            : base(parent, ContentType.Chart)
        {
            InitializeComponent();
            this.Header = this.RzcpPoHead;
            Localize();
            ChartBuilder();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Plain accessor over mDataSet. Setting it does not rebind the chart, so InitContent must
        /// follow.
        /// </summary>
        public RzcpPoDataSet DataSet
        {
            get { return mDataSet; }
            set { mDataSet = value; }
        }

        public RzcpPoParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }

        /// <summary>
        /// Does nothing, so the chart keeps showing its last bound rows.
        /// </summary>
        public override void ClearContent()
        {
        }

        public override void SetContent(IReportParameters param)
        {
            // A null argument leaves both the header and the chart unchanged.
            if (param == null)
                return;
            mParams = param as RzcpPoParamsObj;
            // ToLocalTime treats a value of unspecified kind as UTC. The header therefore shows
            // the period in local time, while the dataset queries with the values as stored.
            this.RzcpPoHead.DateFrom = this.mParams.DateStart.ToLocalTime();
            this.RzcpPoHead.DateTo = this.mParams.DateStop.ToLocalTime();
            // The SelParams text becomes the header's main name, next to the label set in
            // Localize.
            this.RzcpPoHead.MainName = this.mParams.SelParams;
            // Rebinds to whatever DataSource InitContent assigned, picking up rows added to that
            // table since then.
            ChartView.DataBind();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer setup: the header is docked at the top and is 71 px high, and the client area
        /// is 741 by 682. "Jednostka" is only a default label, which Localize replaces when a
        /// localizer exists.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RzcpPoChart));
            this.RzcpPoHead = new Torlafen.Reports.RepHeader();
            this.SuspendLayout();
            // 
            // RzcpPoHead
            // 
            this.RzcpPoHead.DateFrom = new DateTime(0);
            this.RzcpPoHead.DateTo = new DateTime(0);
            this.RzcpPoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RzcpPoHead.Location = new System.Drawing.Point(0, 29);
            this.RzcpPoHead.Name = "RzcpPoHead";
            this.RzcpPoHead.Size = new System.Drawing.Size(741, 71);
            this.RzcpPoHead.TabIndex = 3;
            this.RzcpPoHead.MainDescName = "Jednostka";
            // 
            // RzcpPoChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(741, 682);
            this.Controls.Add(RzcpPoHead);
            this.Icon = Torlafen.Reports.Properties.Resources.Graph16;
            this.Name = "RzcpPoChart";
            this.Controls.SetChildIndex(this.RzcpPoHead, 0);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Builds the chart control with three series, a legend and one chart area, then adds it in
        /// front of the other controls.
        /// </summary>
        private void ChartBuilder()
        {
            this.ChartView = new Dundas.Charting.WinControl.Chart();
            this.ChartView.Palette = Dundas.Charting.WinControl.ChartColorPalette.SemiTransparent;
            this.ChartView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(223)))), ((int)(((byte)(193)))));
            // With the header's designer height of 71, the chart starts at 81 px, leaving a 10 px
            // gap under the header.
            int hpos = RzcpPoHead.Height + 10;
            // The chart is inset 10 px from each side and leaves 40 px at the bottom. Anchoring it
            // to all four edges keeps these margins as the form resizes.
            this.ChartView.Size = new System.Drawing.Size(this.Size.Width - 20, this.Size.Height - hpos - 40);
            this.ChartView.Location = new System.Drawing.Point(10, hpos);
            this.ChartView.Anchor = System.Windows.Forms.AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.ChartView.BackGradientType = Dundas.Charting.WinControl.GradientType.TopBottom;
            this.ChartView.BorderLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(64)))), ((int)(((byte)(1)))));
            this.ChartView.BorderLineWidth = 2;
            this.ChartView.BorderLineStyle = Dundas.Charting.WinControl.ChartDashStyle.Solid;
            this.ChartView.AlwaysRecreateHotregions = true;

            // Each series binds by column name; this one takes X values from MoName and Y values
            // from WorkTime in the bound table.
            Dundas.Charting.WinControl.Series seriesW = new Dundas.Charting.WinControl.Series();
            seriesW.Name = "WorkTime";
            seriesW.ValueMemberX = "MoName";
            seriesW.ValueMembersY = "WorkTime";
            seriesW.XValueType = Dundas.Charting.WinControl.ChartValueTypes.String;
            seriesW.YValueType = Dundas.Charting.WinControl.ChartValueTypes.Double;
            seriesW.PaletteCustomColors = new System.Drawing.Color[0];
            // "F1" prints one decimal, so a value of 1.5 hours is labelled 1.5.
            seriesW.LabelFormat = "F1";
            seriesW.ShowLabelAsValue = true;
            seriesW.CustomAttributes =
                "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
            // The legend text comes from the localizer, while Name stays the fixed key that
            // matches the column.
            seriesW.LegendText = LC.Localizer["StdReports.ChWorkTimeSeries"];
            this.ChartView.Series.Add(seriesW);

            // Uses the same settings as the work-time series but reads the BreakTime column.
            Dundas.Charting.WinControl.Series seriesB = new Dundas.Charting.WinControl.Series();
            seriesB.Name = "BreakTime";
            seriesB.ValueMemberX = "MoName";
            seriesB.ValueMembersY = "BreakTime";
            seriesB.XValueType = Dundas.Charting.WinControl.ChartValueTypes.String;
            seriesB.YValueType = Dundas.Charting.WinControl.ChartValueTypes.Double;
            seriesB.PaletteCustomColors = new System.Drawing.Color[0];
            seriesB.LabelFormat = "F1";
            seriesB.ShowLabelAsValue = true;
            seriesB.CustomAttributes =
                "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
            seriesB.LegendText = LC.Localizer["StdReports.ChBreakTimeSeries"];
            this.ChartView.Series.Add(seriesB);

            // The series name and column keep the spelling EfectiveTime used by
            // RzcpPoDataSet.Recalculate. The RouteTime column in ChartTable has no series.
            Dundas.Charting.WinControl.Series seriesE = new Dundas.Charting.WinControl.Series();
            seriesE.Name = "EfectiveTime";
            seriesE.ValueMemberX = "MoName";
            seriesE.ValueMembersY = "EfectiveTime";
            seriesE.XValueType = Dundas.Charting.WinControl.ChartValueTypes.String;
            seriesE.YValueType = Dundas.Charting.WinControl.ChartValueTypes.Double;
            seriesE.PaletteCustomColors = new System.Drawing.Color[0];
            seriesE.LabelFormat = "F1";
            seriesE.ShowLabelAsValue = true;
            seriesE.CustomAttributes =
                "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
            seriesE.LegendText = LC.Localizer["StdReports.ChEfectTimeSeries"];
            this.ChartView.Series.Add(seriesE);
            
            // Lays the legend out as a single row, docked at the bottom outside the chart area.
            Dundas.Charting.WinControl.Legend legendDef = new Dundas.Charting.WinControl.Legend();
            legendDef.Name = "Default";
            legendDef.DockInsideChartArea = false;
            legendDef.LegendStyle = Dundas.Charting.WinControl.LegendStyle.Row;
            legendDef.AutoFitText = false;
            legendDef.AutoFitMinFontSize = 5;
            legendDef.BackColor = System.Drawing.Color.Transparent;
            legendDef.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            legendDef.Docking = Dundas.Charting.WinControl.LegendDocking.Bottom;
            this.ChartView.Legends.Add(legendDef);

            // Setting Position.Auto to false keeps these fixed coordinates. The chart area's Y
            // plus Height ends at about 92.0, just above the legend's Y of 92.09, so the two do
            // not overlap.
            legendDef.Position.X = 13.500635f;
            legendDef.Position.Y = 92.09201f;
            legendDef.Position.Width = 70.30093f;
            legendDef.Position.Height = 4.96898f;
            legendDef.Position.Auto = false;

            Dundas.Charting.WinControl.ChartArea chartAreaDef = new Dundas.Charting.WinControl.ChartArea();
            chartAreaDef.ShadowColor = System.Drawing.Color.Transparent;
            chartAreaDef.BackColor = System.Drawing.Color.OldLace;
            chartAreaDef.BackGradientType = Dundas.Charting.WinControl.GradientType.TopBottom;
            chartAreaDef.BackGradientEndColor = System.Drawing.Color.White;
            chartAreaDef.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            chartAreaDef.Name = "Default";
            this.ChartView.ChartAreas.Add(chartAreaDef);

            // The Y axis carries hour values, because the dataset converts seconds to hours before
            // binding.
            chartAreaDef.AxisY.Title = LC.Localizer["StdReports.AxisTimeH"];
            chartAreaDef.AxisY.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            chartAreaDef.AxisY.MajorGrid.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            chartAreaDef.AxisY.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);

            chartAreaDef.AxisX.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            chartAreaDef.AxisX.MajorGrid.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));

            Dundas.Charting.WinControl.StripLine odd = new Dundas.Charting.WinControl.StripLine();
            odd.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            chartAreaDef.AxisX.StripLines.Add(odd);
            chartAreaDef.AxisX.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);

            // The area spans almost the full chart width and ends at about 92.0, which leaves the
            // band below it for the legend.
            chartAreaDef.Position.X = 0.77860534f;
            chartAreaDef.Position.Y = 1.5153794f;
            chartAreaDef.Position.Width = 97.74311f;
            chartAreaDef.Position.Height = 90.48663f;
            chartAreaDef.Position.Auto = false;

            chartAreaDef.Area3DStyle.RightAngleAxes = false;
            chartAreaDef.Area3DStyle.Clustered = true;
            chartAreaDef.Area3DStyle.Perspective = 10;
            chartAreaDef.Area3DStyle.XAngle = 15;
            chartAreaDef.Area3DStyle.YAngle = 10;
            chartAreaDef.Area3DStyle.WallWidth = 0;
            this.ChartView.BorderSkin.SkinStyle = Dundas.Charting.WinControl.BorderSkinStyle.Emboss;
            // Added last and moved to child index 0, so it sits in front of the header and the
            // other controls.
            this.Controls.Add(this.ChartView);
            this.Controls.SetChildIndex(this.ChartView, 0);
        }

        #endregion Windows Form Designer generated code

        #region IReportContent methods

        /// <summary>
        /// Binds to ChartTable, which Recalculate fills, so rows appear only once the dataset has
        /// been read and recalculated. It also sets the tab's report title and always returns true.
        /// </summary>
        public override bool InitContent()
        {
            this.ChartView.DataSource = mDataSet.ChartTable;
            this.ChartView.DataBind();
            ReportTitle = LC.Localizer["StdReports.RZCP_PO_Label"];
            return true;
        }

        #endregion IReportContent methods

        #region ILocalizable Members

        /// <summary>
        /// Without a localizer the header keeps the designer's default label.
        /// </summary>
        public override void Localize()
        {
            if (LC.Localizer != null)
            {
                this.RzcpPoHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
            }
        }

        #endregion ILocalizable Members

    }
}
