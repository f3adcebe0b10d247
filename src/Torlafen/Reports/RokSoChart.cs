/*
 * Draws one report's results as a 3D column chart below a header that shows the dates and a name.
 * One series plots event time on the left axis and another plots event counts on the right axis,
 * and both take their X values from the MoName column. Both constructors build the designer
 * header, make it the report Header, localize it and then create the chart in code. The owner has
 * to assign DataSet before calling InitContent, which binds the chart to that data set's
 * ChartTable. SetContent then copies the dates and the vehicle name into the header and binds the
 * chart again.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Reports.Properties;

namespace Torlafen.Reports
{
  public class RokSoChart : ReportContent, LangTools.ILocalizable, Plugins.IFormInitialize
  {
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Parameters from the last non-null SetContent call. The Params property reads and writes this
    /// same field.
    /// </summary>
    private RokSoParamsObj mParams;
    private RepHeader RokSoHead;
    private RokSoDataSet mDataSet;

    public RokSoChart()
    {
      // The order matters here. InitializeComponent must create RokSoHead before it can become
      // Header, and ChartBuilder reads the header height to place the chart under it.
      InitializeComponent();
      Header = RokSoHead;        
      Localize();
      ChartBuilder();
    }

    public RokSoChart(FBaseDockReport parent) : base(parent, ContentType.Chart)
    {
      InitializeComponent();
      Header = RokSoHead;        
      Localize();
      ChartBuilder();
    }

    protected override void Dispose( bool disposing )
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    public RokSoDataSet DataSet
    {
      get { return mDataSet; }
      set { mDataSet = value; }
    }

    public RokSoParamsObj Params
    {
      get { return mParams; }
      set { mParams = value; }
    }

    public override void ClearContent()
    {
    }

    /// <summary>
    /// A null param leaves the header and the chart untouched. Any type other than RokSoParamsObj
    /// fails the cast with InvalidCastException.
    /// </summary>
    public override void SetContent(IReportParameters param)
    {
      if (param == null)
        return;

      mParams = (RokSoParamsObj) param;

      // The stored start and stop dates go through ToLocalTime before the header shows them.
      RokSoHead.DateFrom = mParams.DateStart.ToLocalTime();
      RokSoHead.DateTo = mParams.DateStop.ToLocalTime();
      RokSoHead.MainName = mParams.VehicleName;

      // Binds again so the chart reflects the data source that InitContent assigned.
      ChartView.DataBind();
    }   

    #region StartupConfiguration
    private void InitializeComponent()
    {
      this.RokSoHead = new Torlafen.Reports.RepHeader();
      this.SuspendLayout();
      // 
      // RokSoHead
      // 
      this.RokSoHead.BackColor = System.Drawing.Color.White;
      this.RokSoHead.DateFrom = new System.DateTime(((long)(0)));
      this.RokSoHead.DateTo = new System.DateTime(((long)(0)));
      this.RokSoHead.Dock = System.Windows.Forms.DockStyle.Top;
      this.RokSoHead.Location = new System.Drawing.Point(0, 0);
      this.RokSoHead.MainDescName = "Jednostka";
      this.RokSoHead.Name = "RokSoHead";
      this.RokSoHead.Size = new System.Drawing.Size(736, 79);
      this.RokSoHead.TabIndex = 3;
      // 
      // RokSoChart
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.ClientSize = new System.Drawing.Size(736, 682);
      this.Controls.Add(this.RokSoHead);
      this.Icon = Torlafen.Reports.Properties.Resources.Graph16;
      this.Name = "RokSoChart";
      this.ResumeLayout(false);

    }

    /// <summary>
    /// Builds a new chart object and assigns it to ChartView, so running it twice would create a
    /// second chart control. Each constructor calls it once, after the header exists.
    /// </summary>
    private void ChartBuilder()
    {

      ChartView = new Dundas.Charting.WinControl.Chart();

      // palette
      ChartView.Palette = Dundas.Charting.WinControl.ChartColorPalette.SemiTransparent;
      ChartView.BackColor = Color.FromArgb(243, 223, 193);

      // The chart starts 10 pixels below the header and keeps 10-pixel side margins. With the
      // designer's 79-pixel header, top is 89 and the height is the form height minus 129. The
      // four-side anchor then makes the chart stretch with the form.
      int top = RokSoHead.Height + 10;
      ChartView.Size = new Size(Size.Width - 20, Size.Height - top - 40);
      ChartView.Location = new Point(10, top);
      ChartView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;

      ChartView.BackGradientType = Dundas.Charting.WinControl.GradientType.TopBottom;
      ChartView.BorderLineColor = Color.FromArgb(181, 64, 1);
      ChartView.BorderLineWidth = 2;
      ChartView.BorderLineStyle = Dundas.Charting.WinControl.ChartDashStyle.Solid;
      ChartView.AlwaysRecreateHotregions = true;

      Dundas.Charting.WinControl.Series SeriesOne = new Dundas.Charting.WinControl.Series();
      // The series Name and ValueMember strings must match column names in the bound table. Here X
      // comes from MoName and Y comes from EventTime.
      SeriesOne.Name = "EventTime";
      SeriesOne.ValueMemberX = "MoName";
      SeriesOne.ValueMembersY = "EventTime";
      SeriesOne.XValueType = Dundas.Charting.WinControl.ChartValueTypes.String;
      SeriesOne.YValueType = Dundas.Charting.WinControl.ChartValueTypes.Double;
      SeriesOne.PaletteCustomColors = new Color[0];
      // F1 gives event-time labels one decimal place, so a value of 2.46 is shown as 2.5.
      SeriesOne.LabelFormat = "F1";
      SeriesOne.ShowLabelAsValue = true;
      SeriesOne.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
      SeriesOne.LegendText = LC.Localizer["StdReports.ChEventTimeSeries"];
      SeriesOne.YAxisType = Dundas.Charting.WinControl.AxisType.Primary;

      ChartView.Series.Add(SeriesOne);

      Dundas.Charting.WinControl.Series SeriesTwo = new Dundas.Charting.WinControl.Series();
      SeriesTwo.Name = "EventCnt";
      SeriesTwo.ValueMemberX = "MoName";
      SeriesTwo.ValueMembersY = "EventCnt";
      SeriesTwo.XValueType = Dundas.Charting.WinControl.ChartValueTypes.String;
      // Count values are read as Int32 and use the default label format, without F1 applied.
      SeriesTwo.YValueType = Dundas.Charting.WinControl.ChartValueTypes.Int32;
      SeriesTwo.PaletteCustomColors = new Color[0];
      SeriesTwo.ShowLabelAsValue = true;
      SeriesTwo.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
      SeriesTwo.LegendText = LC.Localizer["StdReports.ChEventCntSeries"];
      // Counts sit on the secondary axis, so their scale is independent of the time values on the
      // primary axis.
      SeriesTwo.YAxisType = Dundas.Charting.WinControl.AxisType.Secondary;

      ChartView.Series.Add(SeriesTwo);

      Dundas.Charting.WinControl.Legend legend1 = new Dundas.Charting.WinControl.Legend();

      legend1.Name = "Default";
      legend1.DockInsideChartArea = false;
      legend1.LegendStyle = Dundas.Charting.WinControl.LegendStyle.Row;
      legend1.AutoFitText = false; // szatkuje text w legendzie na mniejsze litery gdy popup ma ograniczone wymiary.
      legend1.AutoFitMinFontSize = 5;
      legend1.BackColor = System.Drawing.Color.Transparent;
      legend1.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
      legend1.Docking = Dundas.Charting.WinControl.LegendDocking.Bottom;

      // The positions below are percentages of the chart's size, and Auto is turned off. The chart
      // area spans from about 1.5% to 92% of the height, and the legend fills the band from 92% to
      // 97% beneath it.
      ChartView.Legends.Add(legend1);

      // position/size
      legend1.Position.X = 13.500635F;
      legend1.Position.Y = 92.09201F;
      legend1.Position.Width = 70.30093F;
      legend1.Position.Height = 4.96898F;
      legend1.Position.Auto = false;


      Dundas.Charting.WinControl.ChartArea chartArea1 = new Dundas.Charting.WinControl.ChartArea();

      // define colors
      chartArea1.ShadowColor = Color.Transparent;

      // backgound color      
      chartArea1.BackColor = Color.OldLace;
      chartArea1.BackGradientType = Dundas.Charting.WinControl.GradientType.TopBottom;
      chartArea1.BackGradientEndColor = Color.White;

      // border color
      chartArea1.BorderColor = Color.FromArgb(64, 64, 64, 64);

      chartArea1.Name = "Default";

      ChartView.ChartAreas.Add(chartArea1);

      chartArea1.AxisY.Title = LC.Localizer["StdReports.AxisTimeH"];

      chartArea1.AxisY.LineColor = Color.FromArgb(64, 64, 64, 64);
      chartArea1.AxisY.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
      chartArea1.AxisY.LabelStyle.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);

      chartArea1.AxisY2.LabelsAutoFitStyle = Dundas.Charting.WinControl.LabelsAutoFitStyle.WordWrap;
      chartArea1.AxisY2.LabelsAutoFit = false;
      chartArea1.AxisY2.Title = LC.Localizer["StdReports.AxisEventCnt"];

      // The secondary axis is fixed to start at 0 and to cross at 0, rather than letting the count
      // scale choose its own minimum.
      chartArea1.AxisY2.StartFromZero = false;
      chartArea1.AxisY2.Minimum = 0;
      chartArea1.AxisY2.Crossing = 0;
      chartArea1.AxisY2.MajorGrid.LineColor = Color.Gray;
      chartArea1.AxisY2.MinorGrid.LineColor = Color.Gainsboro;
      chartArea1.AxisY2.MinorGrid.Disabled = false;
      chartArea1.AxisY2.MinorTickMark.Disabled = false;

      chartArea1.AxisX.LineColor = Color.FromArgb(64, 64, 64, 64);
      chartArea1.AxisX.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);

      // define strip lines
      Dundas.Charting.WinControl.StripLine stripLine1 = new Dundas.Charting.WinControl.StripLine();
      stripLine1.BackColor = Color.FromArgb(224, 224, 224);
      chartArea1.AxisX.StripLines.Add(stripLine1);
      chartArea1.AxisX.LabelStyle.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);

      chartArea1.Position.X = 0.77860534F;
      chartArea1.Position.Y = 1.5153794F;
      chartArea1.Position.Width = 97.74311F;
      chartArea1.Position.Height = 90.48663F;
      chartArea1.Position.Auto = false;

      // A perspective of 10 with X and Y angles of 15 and 10 tilts the columns slightly, and
      // Clustered draws the two series side by side rather than one behind the other.
      chartArea1.Area3DStyle.RightAngleAxes = false;
      chartArea1.Area3DStyle.Clustered = true;
      chartArea1.Area3DStyle.Perspective = 10;
      chartArea1.Area3DStyle.XAngle = 15;
      chartArea1.Area3DStyle.YAngle = 10;
      chartArea1.Area3DStyle.WallWidth = 0;

      ChartView.BorderSkin.SkinStyle = Dundas.Charting.WinControl.BorderSkinStyle.Emboss;


      // SetChildIndex 0 moves the chart to the front of the z-order, so it draws over the docked
      // header wherever the two overlap.
      this.Controls.Add(ChartView);
      this.Controls.SetChildIndex(ChartView, 0);
    }


    /// <summary>
    /// Reads mDataSet.ChartTable, so DataSet must already be assigned. It always returns true.
    /// </summary>
    public override bool InitContent()
    {
      ChartView.DataSource = mDataSet.ChartTable;
      ChartView.DataBind();
      ReportTitle = LC.Localizer["StdReports.ROK_SO_Label"]; ;
      return true;
    }

    #endregion

    #region ILocalizable Members

    public override void Localize()
    {
      // Without a localizer, the header keeps the MainDescName value set in InitializeComponent.
      if (LC.Localizer == null)
        return;

      RokSoHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
    }

    #endregion
  }
}
