/*
 * Shows one alarm report as a 3D column chart with two Y axes inside a report document window. The
 * constructor builds the designer header first, and then ChartBuilder creates the Dundas chart.
 * The chart has an hours series on the primary Y axis and an event-count series on the secondary Y
 * axis, both keyed by measure-object name. InitContent binds the chart to the data set's
 * ChartTable, so DataSet must be assigned before it runs. SetContent later copies the period from
 * the parameters into the header and rebinds the chart.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Dundas.Charting.WinControl;

using FentaTo;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Reports;
using Torlafen.Plugins;

namespace Torlafen.Alarms
{
  public class RazPoChart : ReportContent, ILocalizable, IFormInitialize
  {
    #region Private declarations
    private System.ComponentModel.IContainer components = null;

    private RazPoParamsObj mParams;
    private Torlafen.Reports.RepHeader RazPoHead;
    private RazPoDataSet mDataSet;

    #endregion

    /// <summary>
    /// Both constructors keep the same order. The header must exist from InitializeComponent before
    /// Header is assigned and before ChartBuilder reads its height.
    /// </summary>
    public RazPoChart() : base()
    {
      InitializeComponent();
      Header = RazPoHead;

      Localize();
      ChartBuilder();
    }

    /// <summary>
    /// Used by the report form; it also hands the parent window and ContentType.Chart to the base
    /// class.
    /// </summary>
    public RazPoChart(FBaseDockReport parent) : base(parent, ContentType.Chart)
    {
      InitializeComponent();
      Header = RazPoHead;

      Localize();
      ChartBuilder();
    }
    #region Dispose ----------------------------------------------------------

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
    #endregion

    #region Public properties
    public RazPoDataSet DataSet
    {
      get { return mDataSet; }
      set { mDataSet = value; }
    }

    public RazPoParamsObj Params
    {
      get { return mParams; }
      set { mParams = value; }
    }

    #endregion

    public override void ClearContent()
    {

    }

    /// <summary>
    /// A null parameter object leaves the header and chart unchanged. Any type other than
    /// RazPoParamsObj throws InvalidCastException at the cast.
    /// </summary>
    public override void SetContent(IReportParameters param)
    {
      if (param == null)
        return;

      mParams = (RazPoParamsObj)param;
      // ToLocalTime returns new values for display, so the dates held in mParams stay as they
      // were.
      RazPoHead.DateFrom = mParams.DateStart.ToLocalTime();
      RazPoHead.DateTo = mParams.DateStop.ToLocalTime();

      // Rebinds to the DataSource set in InitContent, so the chart rereads the current ChartTable
      // rows.
      ChartView.DataBind();
    } /* SetContent() */

    #region Designer code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RazPoChart));
      this.RazPoHead = new Torlafen.Reports.RepHeader();
      this.SuspendLayout();
      // 
      // RazPoHead
      // 
      this.RazPoHead.DateFrom = new System.DateTime(((long)(0)));
      this.RazPoHead.DateTo = new System.DateTime(((long)(0)));
      this.RazPoHead.Dock = System.Windows.Forms.DockStyle.Top;
      this.RazPoHead.Location = new System.Drawing.Point(0, 29);
      this.RazPoHead.MainDescName = "Jednostka";
      this.RazPoHead.Name = "RazPoHead";
      this.RazPoHead.Size = new System.Drawing.Size(741, 71);
      this.RazPoHead.TabIndex = 3;
      // 
      // RazPoChart
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.ClientSize = new System.Drawing.Size(741, 682);
      this.Controls.Add(this.RazPoHead);
      this.Icon = Torlafen.Reports.Properties.Resources.Graph16;
      this.Name = "RazPoChart";
      this.Controls.SetChildIndex(this.RazPoHead, 0);
      this.ResumeLayout(false);

    }
    #endregion

    #region Private methods and functions

    /// <summary>
    /// Builds the whole chart in code and adds it to this window. Its size is taken from the
    /// current window size and the header height, so it has to run after InitializeComponent. The
    /// four anchors then make the chart follow later resizes.
    /// </summary>
    private void ChartBuilder()
    {
      // Create chart
      ChartView = new Chart();
      // Set palette
      ChartView.Palette = ChartColorPalette.Pastel;

      ChartView.BackColor = Color.FromArgb(243, 223, 193);

      // ChartView size, location
      int top = RazPoHead.Height + 10;

      // The chart starts 10 pixels below the header and keeps 10-pixel side margins. With the
      // designer header height of 71, it starts at y = 81 and is 20 pixels narrower than the
      // window.
      ChartView.Size = new Size(Size.Width - 20, Size.Height - top - 40);
      ChartView.Location = new Point(10, top);
      ChartView.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);

      ChartView.BackGradientType = GradientType.TopBottom;
      ChartView.BorderLineColor = Color.FromArgb(181, 64, 1);
      ChartView.BorderLineWidth = 2;
      ChartView.BorderLineStyle = ChartDashStyle.Solid;
      ChartView.AlwaysRecreateHotregions = true;

      // Add series
      Series series1 = new Series();
      // Hours series: X comes from the MoName column and Y from EventTime. Labels show the value
      // with one decimal via F1, and the series is plotted on the primary axis titled with the
      // localized hours label.
      series1.Name = "EventTime";
      series1.ValueMemberX = "MoName";
      series1.ValueMembersY = "EventTime";
      series1.XValueType = ChartValueTypes.String;
      series1.YValueType = ChartValueTypes.Double;
      series1.PaletteCustomColors = new Color[] { };
      series1.LabelFormat = "F1";
      series1.ShowLabelAsValue = true;
      series1.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
      series1.LegendText = LC.Localizer["StdReports.ChEventTimeSeries"];
      series1.YAxisType = AxisType.Primary;
      ChartView.Series.Add(series1);
      
      // The count series uses the same X column, so its columns pair with the hours columns for
      // each measure object. It is drawn against the secondary Y axis so that counts and hours
      // keep separate scales.
      Series series2 = new Series();
      series2.Name = "EventCnt";
      series2.ValueMemberX = "MoName";
      series2.ValueMembersY = "EventCnt";
      series2.XValueType = ChartValueTypes.String;
      series2.YValueType = ChartValueTypes.Int32;
      series2.PaletteCustomColors = new Color[] { };
      series2.ShowLabelAsValue = true;
      series2.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
      series2.LegendText = LC.Localizer["StdReports.ChEventCntSeries"];
      series2.YAxisType = AxisType.Secondary;
      ChartView.Series.Add(series2);

      Legend legend1 = new Legend();
      legend1.Name = "Default";
      legend1.DockInsideChartArea = false;
      legend1.LegendStyle = LegendStyle.Row;
      legend1.AutoFitText = false;
      legend1.AutoFitMinFontSize = 5;
      legend1.BackColor = System.Drawing.Color.Transparent;
      legend1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
      legend1.Docking = LegendDocking.Bottom;
      ChartView.Legends.Add(legend1);
      // Legend positions are percentages of the chart, and Auto is set to false so these fixed
      // values replace automatic layout. The legend sits in a band from about 92 to 97 percent of
      // the height.
      legend1.Position.X = 13.500635F;
      legend1.Position.Y = 92.09201F;
      legend1.Position.Width = 70.30093F;
      legend1.Position.Height = 4.96898F;
      legend1.Position.Auto = false;

      ChartArea chartArea1 = new ChartArea();
      chartArea1.ShadowColor = Color.Transparent;
      chartArea1.BackColor = Color.OldLace;
      chartArea1.BackGradientType = GradientType.TopBottom;
      chartArea1.BackGradientEndColor = Color.White;
      chartArea1.BorderColor = Color.FromArgb(64, 64, 64, 64);
      chartArea1.Name = "Default";
      ChartView.ChartAreas.Add(chartArea1);

      chartArea1.AxisY.Title = LC.Localizer["StdReports.AxisTimeH"];
      chartArea1.AxisY.LineColor = Color.FromArgb(64, 64, 64, 64);
      chartArea1.AxisY.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
      chartArea1.AxisY.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
      chartArea1.AxisY2.LabelsAutoFitStyle = LabelsAutoFitStyle.WordWrap;
      chartArea1.AxisY2.LabelsAutoFit = false;
      chartArea1.AxisY2.Title = LC.Localizer["StdReports.AxisEventCnt"];
      // StartFromZero is off, but Minimum is pinned to 0, so the count axis still begins at zero.
      chartArea1.AxisY2.StartFromZero = false;
      chartArea1.AxisY2.Minimum = 0;
      chartArea1.AxisY2.Crossing = 0;
      chartArea1.AxisY2.MajorGrid.LineColor = Color.Gray;
      chartArea1.AxisY2.MinorGrid.LineColor = Color.Gainsboro;
      chartArea1.AxisY2.MinorGrid.Disabled = false;
      chartArea1.AxisY2.MinorTickMark.Disabled = false;
      chartArea1.AxisX.LineColor = Color.FromArgb(64, 64, 64, 64);
      chartArea1.AxisX.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);

      StripLine stripLine1 = new StripLine();
      stripLine1.BackColor = Color.FromArgb(224, 224, 224);
      chartArea1.AxisX.StripLines.Add(stripLine1);
      chartArea1.AxisX.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);

      // The plot area spans roughly 1.5 to 92 percent of the chart height, which leaves the band
      // below it for the legend.
      chartArea1.Position.X = 0.77860534F;
      chartArea1.Position.Y = 1.5153794F;
      chartArea1.Position.Width = 97.74311F;
      chartArea1.Position.Height = 90.48663F;
      chartArea1.Position.Auto = false;

      chartArea1.Area3DStyle.RightAngleAxes = false;
      // Clustered places the two series next to each other along X instead of in separate depth
      // rows.
      chartArea1.Area3DStyle.Clustered = true;
      chartArea1.Area3DStyle.Perspective = 10;
      chartArea1.Area3DStyle.XAngle = 15;
      chartArea1.Area3DStyle.YAngle = 10;
      chartArea1.Area3DStyle.WallWidth = 0;

      ChartView.BorderSkin.SkinStyle = BorderSkinStyle.Emboss;

      this.Controls.Add(ChartView);
      // Index 0 puts the chart at the front of the z-order, above the docked header wherever they
      // overlap.
      this.Controls.SetChildIndex(ChartView, 0);
    }

    #endregion

    #region ILocalizable members
    /// <summary>
    /// Requires DataSet to be set first, otherwise mDataSet is null and the first line throws.
    /// CreateNewChart in RazPoForm assigns it beforehand. Also hides the header's name label and
    /// sets the localized report title.
    /// </summary>
    public override bool InitContent()
    {
      ChartView.DataSource = mDataSet.ChartTable;
      ChartView.DataBind();
      RazPoHead.ShowLabelName(false);
      ReportTitle = LC.Localizer["StdReports.RAZ_PO_Label"];
      return true;
    }

    public override void Localize()
    {
      if (LC.Localizer != null)
      {
      }
    } /* Localize() */
    #endregion
  }
}
