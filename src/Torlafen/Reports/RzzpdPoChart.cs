/*
 * Shows a column chart with two series per measure object, FuelSum and FuelSumD, read from
 * ChartTable of an RzzpdPoDataSet, below a header with the date range and selection text. The
 * constructors build the header through InitializeComponent, localize it and then create the chart
 * in code with ChartBuilder, which sizes the chart from the header height. DataSet must be
 * assigned before InitContent, which binds the chart to ChartTable and sets the title. SetContent
 * then fills the header from the parameters and binds again, so the points reflect the table's
 * current rows.
 */
namespace Torlafen.Reports
{
  using System;
  using System.Windows.Forms;
  using System.Drawing;
  using Torlafen.LangTools;
    using Torlafen.Kernel;
    using Torlafen.Plugins;
    using Dundas.Charting.WinControl;

    public class RzzpdPoChart : ReportContent, ILocalizable, IFormInitialize
  {
    //****************************************************************************************//

    #region Описание класса

    #region Приватные переменные
    private System.ComponentModel.IContainer components = null;
    private RepHeader RzzpdPoHead;
    /// <summary>
    /// Stays null until SetContent receives non-null parameters.
    /// </summary>
    private RzzpdPoParamsObj mParams = null;
    /// <summary>
    /// Read by InitContent, so it must be assigned through DataSet before that call.
    /// </summary>
    private RzzpdPoDataSet mDataSet;
    #endregion

    #region Публичные свойства
    public RzzpdPoDataSet DataSet
    {
      get { return mDataSet; }
      set { mDataSet = value; }
    }

    public RzzpdPoParamsObj Params
    {
      get { return mParams; }
      set { mParams = value; }
    }
    #endregion

    #region Конструкторы
    public RzzpdPoChart()
    {
      //
      // Последовательность вызовов необходима для
      // поддержки конструктора форм Windows Forms
      //
      this.InitializeComponent();
      // RzzpdPoHead only exists after InitializeComponent, so Header and Localize come after it.
      this.Header = this.RzzpdPoHead;
      this.Localize();
      // Comes last because it sizes the chart from the header height and the form size, both set
      // by InitializeComponent.
      ChartBuilder();
    }

    public RzzpdPoChart(FBaseDockReport parent)
      : base(parent, ContentType.Chart)
    {
      //
      // Последовательность вызовов необходима для
      // поддержки конструктора форм Windows Forms
      //
      this.InitializeComponent();
      this.Header = this.RzzpdPoHead;
      this.Localize();
      ChartBuilder();
    }
    #endregion

    #region Debug функции
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
          components.Dispose();
      }
      base.Dispose( disposing );
    }
    #endregion

    #endregion

    //****************************************************************************************//

    #region Методы

    #region Компоненты
    #region Программный код, сгенерированный конструктором компонентов
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RzzpdPoChart));
      this.RzzpdPoHead = new RepHeader();
      this.SuspendLayout();
      // 
      // RzzpdPoHead
      // 
      this.RzzpdPoHead.DateFrom = new DateTime(((long)(0)));
      this.RzzpdPoHead.DateTo = new DateTime(((long)(0)));
      this.RzzpdPoHead.Dock = System.Windows.Forms.DockStyle.Top;
      this.RzzpdPoHead.Location = new System.Drawing.Point(0, 29);
      this.RzzpdPoHead.Name = "RzzpdPoHead";
      this.RzzpdPoHead.Size = new System.Drawing.Size(741, 71);
      this.RzzpdPoHead.TabIndex = 3;
      this.RzzpdPoHead.MainDescName = "Jednostka";
      // 
      // RzzpdPoChart
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.ClientSize = new System.Drawing.Size(741, 682);
      this.Controls.Add(this.RzzpdPoHead);
      this.Icon = Properties.Resources.Graph16;
      this.Name = "RzzpdPoChart";
      this.Controls.SetChildIndex(this.RzzpdPoHead, 0);
      this.ResumeLayout(false);

    }
    #endregion
    #endregion

    /// <summary>
    /// Builds the chart control in code rather than in the designer: two cylinder-style column
    /// series bound by column name, a legend at the bottom and one chart area, then adds the chart
    /// in front of the other controls.
    /// </summary>
    private void ChartBuilder()
    {
      ChartView = new Dundas.Charting.WinControl.Chart();
      ChartView.Palette = ChartColorPalette.Pastel;
      // Размеры и расположение
      int y = RzzpdPoHead.Height + 10;
      // Leaves a 10-pixel margin to the left, right and above the chart and 40 pixels below it;
      // with a 71-pixel header y is 81, so a 741 x 682 form gives a 721 x 561 chart at (10, 81).
      ChartView.Size = new System.Drawing.Size(this.Size.Width - 20, this.Size.Height - y - 40);
      ChartView.Location = new System.Drawing.Point(10, y);
      // The size is computed only once; anchoring on all four sides keeps the chart stretching
      // with the form after that.
      ChartView.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
      // параметры повторной генерации регионов
      ChartView.AlwaysRecreateHotregions = true;

      // Стили
      Legend chartLegend = new Legend();
      Series chartSeriesC = new Series();
      Series chartSeriesNC = new Series();
      ChartArea chartChartArea = new ChartArea();

      // 
      // series_1
      // 
      chartSeriesC.Name = "FuelSum";
      // X values come from the MOName column and Y values from FuelSum; these names match the
      // ChartTable columns created in RzzpdPoDataSet, which DataBind reads.
      chartSeriesC.ValueMemberX = "MOName";
      chartSeriesC.ValueMembersY = "FuelSum";
      chartSeriesC.XValueType = ChartValueTypes.String;
      chartSeriesC.YValueType = ChartValueTypes.Double;
      chartSeriesC.PaletteCustomColors = new Color[0];
      // One decimal place, the same F1 format the table report uses.
      chartSeriesC.LabelFormat = "F1";
      chartSeriesC.ShowLabelAsValue = true;
      chartSeriesC.BackGradientEndColor =Color.FromArgb(162, 164, 255);
      chartSeriesC.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
      chartSeriesC.LegendText = LC.Localizer["StdReports.ChFuelTankSeries"];
      ChartView.Series.Add(chartSeriesC);

      // 
      // series_2
      // 
      chartSeriesNC.Name = "FuelSumD";
      // Same binding as the first series but with FuelSumD as Y, so each measure object gets a
      // second column.
      chartSeriesNC.ValueMemberX = "MOName";
      chartSeriesNC.ValueMembersY = "FuelSumD";
      chartSeriesNC.XValueType = ChartValueTypes.String;
      chartSeriesNC.YValueType = ChartValueTypes.Double;
      chartSeriesNC.PaletteCustomColors = new Color[0];
      chartSeriesNC.LabelFormat = "F1";
      chartSeriesNC.ShowLabelAsValue = true;
      chartSeriesNC.BackGradientEndColor = Color.FromArgb(188, 255, 255);
      chartSeriesNC.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
      chartSeriesNC.LegendText = LC.Localizer["StdReports.ChFuelSumDSeries"];
      ChartView.Series.Add(chartSeriesNC);

      // 
      // chart_1.Legends
      // 
      chartLegend.Name = "Default";
      chartLegend.DockInsideChartArea = false;
      chartLegend.LegendStyle = LegendStyle.Row;
      chartLegend.AutoFitText = false;
      chartLegend.AutoFitMinFontSize = 5;
      chartLegend.BackColor = System.Drawing.Color.Transparent;
      chartLegend.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
      chartLegend.Docking = LegendDocking.Bottom;
      ChartView.Legends.Add(chartLegend);
      // Positions are percentages of the chart; with Auto off, the legend occupies a strip from
      // about 92 to 97 percent of the height.
      chartLegend.Position.X = 13.500635F;
      chartLegend.Position.Y = 92.09201F;
      chartLegend.Position.Width = 70.30093F;
      chartLegend.Position.Height = 4.96898F;
      chartLegend.Position.Auto = false;

      // 
      // chart_1.ChartAreas
      // 
      chartChartArea.ShadowColor = System.Drawing.Color.Silver;
      chartChartArea.ShadowOffset = 2;
      chartChartArea.Name = "Default";
      ChartView.ChartAreas.Add(chartChartArea);
      // 
      // chartArea_2
      // 
      chartChartArea.AxisY.Title = LC.Localizer["StdReports.AxisFuel"];
      chartChartArea.AxisY.MajorGrid.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
      chartChartArea.AxisY.MajorGrid.LineStyle = ChartDashStyle.Dot;
      chartChartArea.AxisY.MinorGrid.LineStyle = ChartDashStyle.Dot;
      chartChartArea.AxisY.MajorTickMark.LineStyle = ChartDashStyle.Dot;
      chartChartArea.AxisY.MinorTickMark.LineStyle = ChartDashStyle.Dot;
      chartChartArea.AxisX.MajorGrid.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
      chartChartArea.AxisX.MajorGrid.LineStyle = ChartDashStyle.Dot;
      chartChartArea.AxisX.MinorGrid.LineStyle = ChartDashStyle.Dot;
      chartChartArea.AxisX.MajorTickMark.LineStyle = ChartDashStyle.Dot;
      chartChartArea.AxisX.MinorTickMark.LineStyle = ChartDashStyle.Dot;
      // The area spans about 1.5 to 92 percent of the chart height, so it ends just where the
      // legend strip begins.
      chartChartArea.Position.X = 0.77860534F;
      chartChartArea.Position.Y = 1.5153794F;
      chartChartArea.Position.Width = 97.74311F;
      chartChartArea.Position.Height = 90.48663F;
      chartChartArea.Position.Auto = false;
      chartChartArea.Area3DStyle.RightAngleAxes = false;
      chartChartArea.Area3DStyle.Light = LightStyle.Realistic;

      ChartView.BorderSkin.SkinStyle = Dundas.Charting.WinControl.BorderSkinStyle.Emboss;
      this.Controls.Add(ChartView);
      // Index 0 brings the chart to the front of the z-order; the chart is not docked, so it stays
      // at the computed position below the docked header.
      this.Controls.SetChildIndex(ChartView, 0);
    }
    #endregion

    //****************************************************************************************//

    #region IReportContent members

    public override bool InitContent()
    {
      // Установка источника данных
      ChartView.DataSource = mDataSet.ChartTable;
      // Binding copies ChartTable's current rows into points; rows added later appear only after
      // another DataBind, as SetContent does.
      ChartView.DataBind();
      ReportTitle = LC.Localizer["StdReports.RZZPD_PO_Label"];
      return true;
    }

    public override void ClearContent()
    {
    }

    public override void SetContent(IReportParameters param)
    {
      // Null parameters leave the header, mParams and the chart unchanged.
      if (param == null)
      {
        return;
      }
      // Other parameter types throw InvalidCastException.
      mParams = (RzzpdPoParamsObj)param;

      this.RzzpdPoHead.DateFrom = mParams.DateStart.ToLocalTime();
      this.RzzpdPoHead.DateTo = mParams.DateStop.ToLocalTime();
      this.RzzpdPoHead.MainName = mParams.SelParams;

      // Rebinds so the points follow ChartTable as it stands now.
      ChartView.DataBind();
    }
    #endregion

    //****************************************************************************************//

    #region Локализация

    public override void Localize()
    {
      //
      // Проверка существования локализатора
      //
      if (LC.Localizer != null)
      {
        // Replaces the designer's default header caption when a localizer exists.
        this.RzzpdPoHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
      }
    }
    #endregion

  }
}
