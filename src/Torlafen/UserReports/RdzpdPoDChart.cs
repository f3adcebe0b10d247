/*
 * Shows a report page with a header and a column chart of two daily fuel series. Each constructor
 * creates the designer header, localizes it and then builds the chart in code. SetContent copies
 * the parameter dates and vehicle name into the header and rebinds the chart. InitContent binds
 * the chart to the data set's ChartTable and sets the report title, so DataSet must be assigned
 * before InitContent runs.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.Reports;
using Torlafen.Plugins;
using Torlafen.LangTools;

namespace Torlafen.UserReports
{
  public class RdzpdPoDChart : ReportContent, ILocalizable, IFormInitialize
  {
    private System.ComponentModel.IContainer components;
    private RdzpdPoDParamsObj mParams;
    private RepHeader RdzpdPoDHead;
    private RdzpdPoDDataSet mDataSet;



    public RdzpdPoDChart()
    {
      InitializeComponent();
      // RdzpdPoDHead exists only after InitializeComponent, so Header is assigned here; any
      // earlier it would be null.
      Header = RdzpdPoDHead;
      // Localize runs after InitializeComponent so the localized description replaces the
      // designer's MainDescName text.
      Localize();
      // ChartBuilder reads RdzpdPoDHead.Height to place the chart, so it must follow
      // InitializeComponent.
      ChartBuilder();
    }

    public RdzpdPoDChart(FBaseDockReport parent)
        : base(parent, ContentType.Standard)
    {
      // Same setup order as the parameterless constructor, with the parent report and
      // ContentType.Standard passed to the base.
      InitializeComponent();
      Header = RdzpdPoDHead;
      Localize();
      ChartBuilder();
    }




    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }


    public RdzpdPoDDataSet DataSet
    {
      get
      {
        return mDataSet;
      }
      set
      {
        mDataSet = value;
      }
    }

    public RdzpdPoDParamsObj Params
    {
      get
      {
        return mParams;
      }
      set
      {
        mParams = value;
      }
    }


    public override void ClearContent()
    {

    }

    public override void SetContent(IReportParameters param)
    {
      // A null parameter object leaves the header and chart as they were.
      if (param == null)
        return;
      // The cast throws InvalidCastException if any other IReportParameters type is passed.
      mParams = (RdzpdPoDParamsObj)param;

      // DateTime.ToLocalTime treats an Unspecified kind as UTC and leaves a Local kind unchanged.
      RdzpdPoDHead.DateFrom = mParams.DateStart.ToLocalTime();
      RdzpdPoDHead.DateTo = mParams.DateStop.ToLocalTime();
      RdzpdPoDHead.MainName = mParams.VehicleName;

      // Rebinding uses whatever DataSource the chart already holds; InitContent is where the
      // source is assigned.
      ChartView.DataBind();

    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RdzpdPoDChart));
      this.RdzpdPoDHead = new Torlafen.Reports.RepHeader();
      this.SuspendLayout();
      // 
      // RdzpdPoDHead
      // 
      this.RdzpdPoDHead.BackColor = System.Drawing.Color.White;
      this.RdzpdPoDHead.DateFrom = new System.DateTime(((long)(0)));
      this.RdzpdPoDHead.DateTo = new System.DateTime(((long)(0)));
      this.RdzpdPoDHead.Dock = System.Windows.Forms.DockStyle.Top;
      this.RdzpdPoDHead.Location = new System.Drawing.Point(0, 0);
      this.RdzpdPoDHead.MainDescName = "Pojazd";
      this.RdzpdPoDHead.Name = "RdzpdPoDHead";
      this.RdzpdPoDHead.Size = new System.Drawing.Size(738, 79);
      this.RdzpdPoDHead.TabIndex = 3;
      // 
      // RdzpdPoDChart
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.ClientSize = new System.Drawing.Size(738, 682);
      this.Controls.Add(this.RdzpdPoDHead);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "RdzpdPoDChart";
      this.ResumeLayout(false);

    }

  

    private void ChartBuilder()
    {
      ChartView = new Dundas.Charting.WinControl.Chart();
      ChartView.Palette = Dundas.Charting.WinControl.ChartColorPalette.BrightPastel;
      // The chart starts 10 pixels below the header; with the designer height of 79 this gives a =
      // 89.
      int a = RdzpdPoDHead.Height + 10;

      // The width leaves 10 pixels on each side and the height leaves 40 below. For example, a
      // size of 738 by 682 gives a chart of 718 by 682 - 89 - 40 = 553.
      ChartView.Size = new System.Drawing.Size(this.Size.Width - 20, this.Size.Height - a - 40);
      ChartView.Location = new System.Drawing.Point(10, a);
      // Anchoring on all four sides lets the chart grow and shrink with the form after this first
      // layout.
      ChartView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      ChartView.AlwaysRecreateHotregions = true;

      // Data series - FuelSum
      Dundas.Charting.WinControl.Series seriesFuelSum = new Dundas.Charting.WinControl.Series();
      seriesFuelSum.Name = "FuelSum";
      // X values are read from the TankDay column as strings, so each day is a separate category
      // rather than a point on a date scale. The column names must match ChartTable.
      seriesFuelSum.ValueMemberX = "TankDay";
      seriesFuelSum.ValueMembersY = "FuelSum";
      seriesFuelSum.XValueType = Dundas.Charting.WinControl.ChartValueTypes.String;
      seriesFuelSum.YValueType = Dundas.Charting.WinControl.ChartValueTypes.Double;
      seriesFuelSum.PaletteCustomColors = new System.Drawing.Color[] { };
      // Labels show one decimal, so 12.34 is displayed as 12.3.
      seriesFuelSum.LabelFormat = "F1";
      seriesFuelSum.ShowLabelAsValue = true;
      seriesFuelSum.BackGradientEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(162)))), ((int)(((byte)(164)))), ((int)(((byte)(255)))));
      // EmptyPointValue=Average draws a missing value from its neighbours, and DrawSideBySide
      // places the two series next to each other within each day.
      seriesFuelSum.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle" +
        "=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
      seriesFuelSum.LegendText = LC.Localizer["StdReports.ChFuelTankSeries"];

      ChartView.Series.Add(seriesFuelSum);

      // Data series - FuelSumD
      Dundas.Charting.WinControl.Series seriesFuelSumD = new Dundas.Charting.WinControl.Series();
      // Same layout as FuelSum, but it reads the FuelSumD column and uses its own gradient colour
      // and legend text.
      seriesFuelSumD.Name = "FuelSumD";
      seriesFuelSumD.ValueMemberX = "TankDay";
      seriesFuelSumD.ValueMembersY = "FuelSumD";
      seriesFuelSumD.XValueType = Dundas.Charting.WinControl.ChartValueTypes.String;
      seriesFuelSumD.YValueType = Dundas.Charting.WinControl.ChartValueTypes.Double;
      seriesFuelSumD.PaletteCustomColors = new System.Drawing.Color[] { };
      seriesFuelSumD.LabelFormat = "F1";
      seriesFuelSumD.ShowLabelAsValue = true;
      seriesFuelSumD.BackGradientEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(188)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      seriesFuelSumD.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle" +
        "=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
      seriesFuelSumD.LegendText = LC.Localizer["StdReports.ChFuelSumDSeries"];

      ChartView.Series.Add(seriesFuelSumD);

      // Legend - Default
      Dundas.Charting.WinControl.Legend legend1 = new Dundas.Charting.WinControl.Legend();
      legend1.Name = "Default";
      legend1.DockInsideChartArea = false;
      legend1.LegendStyle = Dundas.Charting.WinControl.LegendStyle.Row;
      legend1.AutoFitText = false;
      legend1.AutoFitMinFontSize = 5;
      legend1.BackColor = System.Drawing.Color.Transparent;
      legend1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
      legend1.Docking = Dundas.Charting.WinControl.LegendDocking.Bottom;
      ChartView.Legends.Add(legend1);
      // With Position.Auto off, these percentages of the chart are used as given. The legend row
      // starts about 92% down, just below the chart area.
      legend1.Position.X = 13.500635F;
      legend1.Position.Y = 92.09201F;
      legend1.Position.Width = 70.30093F;
      legend1.Position.Height = 4.96898F;
      legend1.Position.Auto = false;

      // Chart area - Default
      Dundas.Charting.WinControl.ChartArea chartArea1 = new Dundas.Charting.WinControl.ChartArea();
      chartArea1.ShadowColor = System.Drawing.Color.Silver;
      chartArea1.ShadowOffset = 2;
      chartArea1.Name = "Default";
      ChartView.ChartAreas.Add(chartArea1);
      chartArea1.AxisY.Title = LC.Localizer["StdReports.AxisFuel"];
      chartArea1.AxisY.MajorGrid.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      chartArea1.AxisY.MajorGrid.LineStyle = Dundas.Charting.WinControl.ChartDashStyle.Dot;
      chartArea1.AxisY.MinorGrid.LineStyle = Dundas.Charting.WinControl.ChartDashStyle.Dot;
      chartArea1.AxisY.MajorTickMark.LineStyle = Dundas.Charting.WinControl.ChartDashStyle.Dot;
      chartArea1.AxisY.MinorTickMark.LineStyle = Dundas.Charting.WinControl.ChartDashStyle.Dot;
      chartArea1.AxisX.MajorGrid.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      chartArea1.AxisX.MajorGrid.LineStyle = Dundas.Charting.WinControl.ChartDashStyle.Dot;
      chartArea1.AxisX.MinorGrid.LineStyle = Dundas.Charting.WinControl.ChartDashStyle.Dot;
      chartArea1.AxisX.MajorTickMark.LineStyle = Dundas.Charting.WinControl.ChartDashStyle.Dot;
      chartArea1.AxisX.MinorTickMark.LineStyle = Dundas.Charting.WinControl.ChartDashStyle.Dot;
      // The chart area ends at about 1.52 + 90.49 = 92.0 percent, which meets the legend's top
      // edge.
      chartArea1.Position.X = 0.77860534F;
      chartArea1.Position.Y = 1.5153794F;
      chartArea1.Position.Width = 97.74311F;
      chartArea1.Position.Height = 90.48663F;
      chartArea1.Position.Auto = false;
      chartArea1.Area3DStyle.RightAngleAxes = false;
      chartArea1.Area3DStyle.Light = Dundas.Charting.WinControl.LightStyle.Realistic;

      // Border skin
      ChartView.BorderSkin.SkinStyle = Dundas.Charting.WinControl.BorderSkinStyle.Emboss;


      Controls.Add(ChartView);
      // Child index 0 puts the chart at the front of the z-order, in front of the header added by
      // InitializeComponent.
      Controls.SetChildIndex(ChartView, 0);

    }

    public override bool InitContent()
    {
      // DataSet must be set before this call; with mDataSet null this line throws.
      ChartView.DataSource = mDataSet.ChartTable;

      ChartView.DataBind();

      ReportTitle = LC.Localizer["StdReports.RDZPD_PO_Label"];

      // It always reports success; no failure path exists here.
      return true;
    }

    public override void Localize()
    {
      // When no localizer is available, the header keeps the designer's MainDescName text.
      if (LC.Localizer != null)
      {
        RdzpdPoDHead.MainDescName = LC.Localizer["StdReports.Vehicle"];

      }
    }

  }
}
