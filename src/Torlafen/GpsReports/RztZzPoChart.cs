/*
 * Draws a two-series bar chart from the RztZzPoDataSet chart table, with one category per vehicle.
 * The constructors lay out the header and then build the chart below it. The data set must be
 * assigned through DataSet before InitContent binds the chart to it. SetContent fills the header
 * with the period and the selection, then binds again.
 */
using System.Drawing;
using System.Windows.Forms;

using Dundas.Charting.WinControl;

using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.LangTools;

namespace Torlafen.GpsReports
{
    /// <summary>
    /// Chart of the RZT_ZZ_PO event summary: per vehicle the distance driven during the chosen
    /// events and their count, bound to RztZzPoDataSet.ChartTable (as RztpPoChart).
    /// </summary>
    public class RztZzPoChart : ReportContent, ILocalizable, IFormInitialize
    {
        private System.ComponentModel.IContainer components = null;
        private RepHeader RztZzPoHead;
        private RztZzPoParamsObj mParams;
        private RztZzPoDataSet mDataSet;

        public RztZzPoChart()
        {
            InitializeComponent();
            // Header can only be assigned after InitializeComponent has created the head control.
            Header = RztZzPoHead;
            Localize();
            // ChartBuilder comes after InitializeComponent because it places the chart by the
            // header height.
            ChartBuilder();
        }

        public RztZzPoChart(FBaseDockReport parent)
            : base(parent, ContentType.Chart)
        {
            InitializeComponent();
            Header = RztZzPoHead;
            Localize();
            ChartBuilder();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.RztZzPoHead = new RepHeader();
            this.SuspendLayout();
            this.RztZzPoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RztZzPoHead.Name = "RztZzPoHead";
            this.RztZzPoHead.Size = new System.Drawing.Size(741, 71);
            this.RztZzPoHead.MainDescName = "Pojazdy";
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(741, 682);
            this.Controls.Add(this.RztZzPoHead);
            this.Name = "RztZzPoChart";
            this.ResumeLayout(false);
        }

        private Series NewSeries(string name, string valueY, string legend)
        {
            Series series = new Series();
            series.Name = name;
            // Every series takes its categories from the MoName column, so ChartTable needs that
            // column as well as the one named in valueY.
            series.ValueMemberX = "MoName";
            series.ValueMembersY = valueY;
            series.XValueType = ChartValueTypes.String;
            series.YValueType = ChartValueTypes.Double;
            series.ShowLabelAsValue = true;
            series.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, DrawSideBySide=Auto, PointWidth=0.8";
            series.LegendText = legend;
            return series;
        }

        private void ChartBuilder()
        {
            ChartView = new Chart();
            ChartView.Palette = ChartColorPalette.SemiTransparent;
            ChartView.BackColor = Color.FromArgb(243, 223, 193);
            // The chart starts 10 pixels under the header, at 81 with the header's designer height
            // of 71. It leaves 10 pixels at each side and 40 at the bottom, and anchoring on all
            // sides keeps those margins when the form resizes.
            int top = RztZzPoHead.Height + 10;
            ChartView.Size = new Size(Size.Width - 20, Size.Height - top - 40);
            ChartView.Location = new Point(10, top);
            ChartView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            ChartView.AlwaysRecreateHotregions = true;

            Series distance = NewSeries("Distance", "Distance", LC.Localizer["StdReports.ChRouteLenSeries"]);
            // Only the distance labels are formatted to one decimal; the counts keep the default
            // format.
            distance.LabelFormat = "F1";
            ChartView.Series.Add(distance);
            ChartView.Series.Add(NewSeries("EventCnt", "EventCnt", LC.Localizer["StdReports.ColEventCnt"]));

            Legend legend = new Legend();
            legend.Name = "Default";
            legend.DockInsideChartArea = false;
            legend.LegendStyle = LegendStyle.Row;
            legend.BackColor = Color.Transparent;
            legend.Docking = LegendDocking.Bottom;
            ChartView.Legends.Add(legend);

            ChartArea area = new ChartArea();
            area.BackColor = Color.OldLace;
            area.Name = "Default";
            ChartView.ChartAreas.Add(area);

            Controls.Add(ChartView);
            // Index 0 puts the chart at the front of the z-order.
            Controls.SetChildIndex(ChartView, 0);
        }

        public override bool InitContent()
        {
            // DataSet must be assigned before this runs.
            ChartView.DataSource = mDataSet.ChartTable;
            ChartView.DataBind();
            ReportTitle = LC.Localizer["StdReports.RZT_ZZ_PO_Label"];
            return true;
        }

        public override void Localize()
        {
            if (LC.Localizer != null)
                RztZzPoHead.MainDescName = LC.Localizer["StdReports.RepBevelVehicles"];
        }

        public RztZzPoDataSet DataSet
        {
            get { return mDataSet; }
            set { mDataSet = value; }
        }

        public override void ClearContent()
        {
        }

        public override void SetContent(IReportParameters param)
        {
            if (param == null)
                return;
            mParams = (RztZzPoParamsObj)param;
            // The stored dates are converted to local time for display.
            RztZzPoHead.DateFrom = mParams.DateStart.ToLocalTime();
            RztZzPoHead.DateTo = mParams.DateStop.ToLocalTime();
            RztZzPoHead.MainName = mParams.SelParams;
            // Rebinding redraws the chart from the current ChartTable.
            ChartView.DataBind();
        }
    }
}
