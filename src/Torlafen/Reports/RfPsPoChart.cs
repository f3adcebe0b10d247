/*
 * Draws the per-unit report as a chart showing, for each measure object, event time in hours and
 * event count side by side on two Y axes, below a header with the date range and unit. The
 * constructors build the header and localize it, then ChartBuilder creates and lays out the chart
 * control in code. The owning form then assigns DataSet and calls InitContent, which binds the
 * chart to the data set's ChartTable. It then calls SetContent, which fills the header from the
 * parameters and rebinds. Both series read the columns MoName, EventTime and EventCnt, so they
 * depend on the column names RfPsPoDataSet creates.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Dundas.Charting.WinControl;
using Torlafen.Kernel;
using Torlafen.Reports.Properties;

namespace Torlafen.Reports
{


    //--------------------------------------------------------------------------------------

    public class RfPsPoChart : ReportContent, ILocalizable, IFormInitialize
    {
        #region variables

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Set by SetContent and exposed through Params.
        /// </summary>
        RfPsPoParamsObj mParams;
        private RepHeader RfPsPoHead;


        /// <summary>
        /// Source of ChartTable for binding; it must be assigned before InitContent.
        /// </summary>
        private RfPsPoDataSet mDataSet;

        #endregion

        #region Konstruktory

	    public RfPsPoChart()
        {
            InitializeComponent();
            Header = RfPsPoHead;
            Localize();
            // ChartBuilder runs last because it sizes the chart from RfPsPoHead.Height and the
            // form Size, which InitializeComponent has set by then.
            ChartBuilder();
		}

        public RfPsPoChart(FBaseDockReport parent)
            : base (parent, ContentType.Chart)
        {
            InitializeComponent();
            Header = RfPsPoHead;
            Localize();
            // Same order as the parameterless constructor, with the parent and the Chart content
            // type passed to the base.
            ChartBuilder();
        }
        
        #endregion

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region New methods
        public RfPsPoDataSet DataSet
        {
            get { return mDataSet; }
            set { mDataSet = value; }
        }

        public RfPsPoParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }
        #endregion
        
        #region Interface methods
        // IReportDisplay Interface

        public override void ClearContent()
        {

        }

        public override void SetContent(IReportParameters param)
        {
            // A null param leaves both the header and the chart unchanged.
            if (param == null) return;
            // Throws InvalidCastException for any other parameter type.
            mParams = (RfPsPoParamsObj)param;
            // Header dates are shown in local time, while mParams keeps the original values.
            RfPsPoHead.DateFrom = mParams.DateStart.ToLocalTime();
            RfPsPoHead.DateTo = mParams.DateStop.ToLocalTime();
            RfPsPoHead.MainName = mParams.OrgUnitName;

            // Rebinding refreshes the series from the ChartTable assigned in InitContent.
            ChartView.DataBind();
        }
        #endregion

        #region Custom methods

        /// <summary>
        /// Header dates start at zero ticks, which is DateTime.MinValue, until SetContent fills
        /// them. The chart control is not created here but in ChartBuilder.
        /// </summary>
        private void InitializeComponent()
        {
            this.RfPsPoHead = new Torlafen.Reports.RepHeader();
            this.SuspendLayout();
            // 
            // RfPsPoHead
            // 
            this.RfPsPoHead.BackColor = System.Drawing.Color.White;
            this.RfPsPoHead.DateFrom = new System.DateTime(((long)(0)));
            this.RfPsPoHead.DateTo = new System.DateTime(((long)(0)));
            this.RfPsPoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RfPsPoHead.Location = new System.Drawing.Point(0, 0);
            this.RfPsPoHead.MainDescName = "Jednostka";
            this.RfPsPoHead.Name = "RfPsPoHead";
            this.RfPsPoHead.Size = new System.Drawing.Size(738, 79);
            this.RfPsPoHead.TabIndex = 3;
            // 
            // RfPsPoChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(738, 682);
            this.Controls.Add(this.RfPsPoHead);
            this.Icon = Resources.Graph16;
            this.Name = "RfPsPoChart";
            this.ResumeLayout(false);

        }

	    /// <summary>
	    /// Builds the whole chart in code: the control, two column series, the legend, and a chart
	    /// area with both Y axes. It then adds the chart to the form in front of the other
	    /// controls.
	    /// </summary>
	    private void ChartBuilder()
        {

            ChartView = new Chart();
            ChartView.Palette = ChartColorPalette.EarthTones;
            ChartView.BackColor = Color.FromArgb(243, 223, 193);

            // Chart



            int headHeight = RfPsPoHead.Height + 10;
            // The chart fills the form below the header with 10-pixel side margins. headHeight is
            // the header height plus 10, and a further 40 pixels stays free at the bottom. With
            // the header's 79 pixels and a form Size of 738 by 682, headHeight is 89 and the chart
            // is 718 by 553 at (10, 89).
            ChartView.Size = new Size(Size.Width - 20, Size.Height - headHeight - 40);
            ChartView.Location = new Point(10, headHeight);
            // Anchoring on all four sides keeps those margins as the form is resized.
            ChartView.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | (AnchorStyles.Left | AnchorStyles.Right));
            ChartView.BackGradientType = GradientType.TopBottom;
            ChartView.BorderLineColor = Color.FromArgb(181, 64, 1);
            ChartView.BorderLineWidth = 2;
            ChartView.BorderLineStyle = ChartDashStyle.Solid;
            // Hot regions are rebuilt on every redraw rather than reused.
            ChartView.AlwaysRecreateHotregions = true;


            // Series += C1

            Series C1 = new Series();
            // Event time per measure object in hours, drawn against the primary Y axis.
            C1.Name = "EventTime";
            C1.ValueMemberX = "MoName";
            C1.ValueMembersY = "EventTime";
            C1.XValueType = ChartValueTypes.String;
            C1.YValueType = ChartValueTypes.Double;
            C1.PaletteCustomColors = new System.Drawing.Color[0];
            // F1 shows each value label with one decimal, for example 1.5 hours.
            C1.LabelFormat = "F1";
            C1.ShowLabelAsValue = true;
            C1.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
            C1.LegendText = LC.Localizer["StdReports.ChEventTimeSeries"];
            C1.YAxisType = AxisType.Primary;
            ChartView.Series.Add(C1);



            // Series += C2

            Series C2 = new Series();
            // Event count per measure object, drawn against the secondary Y axis so that counts
            // and hours keep separate scales.
            C2.Name = "EventCnt";
            C2.ValueMemberX = "MoName";
            C2.ValueMembersY = "EventCnt";
            C2.XValueType = ChartValueTypes.String;
            C2.YValueType = ChartValueTypes.Int32;
            C2.PaletteCustomColors = new System.Drawing.Color[0];
            C2.ShowLabelAsValue = true;
            C2.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
            C2.LegendText = LC.Localizer["StdReports.ChEventCntSeries"];
            C2.YAxisType = AxisType.Secondary;
            ChartView.Series.Add(C2);

           

            // Legend += Default

            Legend lgdDefault = new Legend();
            lgdDefault.Name = "Default";
            lgdDefault.DockInsideChartArea = false;
            lgdDefault.LegendStyle = LegendStyle.Row;
            lgdDefault.AutoFitText = false;
            lgdDefault.AutoFitMinFontSize = 5;
            lgdDefault.BackColor = Color.Transparent;
            lgdDefault.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point);
            lgdDefault.Docking = LegendDocking.Bottom;
            ChartView.Legends.Add(lgdDefault);

            // Position values are percentages of the chart, and they take effect only because Auto
            // is switched off below.
            lgdDefault.Position.X = (float)13.500635;
            lgdDefault.Position.Y = (float)92.09201;
            lgdDefault.Position.Width = (float)70.30093;
            lgdDefault.Position.Height = (float)4.96898;
            lgdDefault.Position.Auto = false;


            // ChartArea += Default

            Dundas.Charting.WinControl.ChartArea caDefault = new Dundas.Charting.WinControl.ChartArea();

            caDefault.ShadowColor = Color.Transparent;
            caDefault.BackColor = Color.OldLace;
            caDefault.BackGradientType = GradientType.TopBottom;
            caDefault.BackGradientEndColor = Color.White;
            caDefault.BorderColor = Color.FromArgb(64, 64, 64, 64);
            caDefault.Name = "Default";



            ChartView.ChartAreas.Add(caDefault);

            // C1 Axis

            caDefault.AxisY.Title = LC.Localizer["StdReports.AxisTimeH"];
            // The primary axis carries the hours of the EventTime series.
            caDefault.AxisY.LineColor = Color.FromArgb(64, 64, 64, 64);
            caDefault.AxisY.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
            
            caDefault.AxisY.LabelStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point);



            // C2 Axis

            caDefault.AxisY2.LabelsAutoFitStyle = LabelsAutoFitStyle.WordWrap;
            // Secondary axis for EventCnt. Its lower bound is fixed at 0 by Minimum, not by
            // StartFromZero, which is turned off.
            caDefault.AxisY2.LabelsAutoFit = false;
            caDefault.AxisY2.Title = LC.Localizer["StdReports.AxisEventCnt"];
            caDefault.AxisY2.StartFromZero = false;
            caDefault.AxisY2.Minimum = 0;
            caDefault.AxisY2.Crossing = 0;
            caDefault.AxisY2.MajorGrid.LineColor = Color.Gray;
            caDefault.AxisY2.MinorGrid.LineColor = Color.Gainsboro;
            caDefault.AxisY2.MinorGrid.Disabled = false;
            caDefault.AxisY2.MinorTickMark.Disabled = false;




            // X Axis

            caDefault.AxisX.LineColor = Color.FromArgb(64, 64, 64, 64);
            caDefault.AxisX.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
            StripLine slnX = new StripLine();
            slnX.BackColor = Color.FromArgb(224, 224, 224);
            caDefault.AxisX.StripLines.Add(slnX);

            caDefault.AxisX.LabelStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point);

            

            // Chart-area placement in percent of the chart. The area ends at 1.515 + 90.487, about
            // 92.0 percent, just above the legend, which starts at 92.09 percent.
            caDefault.Position.X = (float)0.77860534;
            caDefault.Position.Y = (float)1.5153794;
            caDefault.Position.Width = (float)97.74311;
            caDefault.Position.Height = (float)90.48663;
            caDefault.Position.Auto = false;
            // Perspective and rotation settings used when the area is drawn in 3D.
            caDefault.Area3DStyle.RightAngleAxes = false;
            caDefault.Area3DStyle.Clustered = true;
            caDefault.Area3DStyle.Perspective = 10;
            caDefault.Area3DStyle.XAngle = 15;
            caDefault.Area3DStyle.YAngle = 10;
            caDefault.Area3DStyle.WallWidth = 0;
            ChartView.BorderSkin.SkinStyle = BorderSkinStyle.Emboss;
            this.Controls.Add(ChartView);
            // Index 0 puts the chart at the front of the z-order, above the header wherever they
            // overlap.
            this.Controls.SetChildIndex(ChartView, 0);

        }
        #endregion

        #region IFormInitialize Members

        public override bool InitContent()
        {
            
            // DataSet must be set before this call, or mDataSet is null here. The series read the
            // columns of ChartTable, which RfPsPoDataSet.Recalculate fills.
            ChartView.DataSource = mDataSet.ChartTable;
            ChartView.DataBind();
            
            ReportTitle = LC.Localizer["StdReports.RFPS_PO_Label"];
            
            return true;
        }

        #endregion

        #region ILocalizable Members

        public override void Localize()
        {
            if (LC.Localizer != null)
            {
                // Replaces the designer's caption only when a localizer is loaded.
                RfPsPoHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
            }
        }
        #endregion
    }
}
