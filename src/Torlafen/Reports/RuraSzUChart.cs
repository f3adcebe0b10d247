/*
 * Shows a column chart of how many times one user generated each report. The constructors build
 * the header control first, then localize it, and then `ChartBuilder` creates the chart in code
 * and sets its series, legend and area. `InitContent` binds the chart to the data set's
 * `ChartTable`, so `DataSet` must be assigned before it runs. `SetContent` then copies the dates
 * and user name from the parameters into the header and rebinds the chart. Both methods rebuild
 * the window title from the current parameters.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using Dundas.Charting.WinControl;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.Reports
{
  public class RuraSzUChart : ReportContent, ILocalizable, IFormInitialize
  {
    private IContainer components;
    private RuraSzUParamsObj mParams;
    private RepHeader RuraSzUHead;

    private RuraSzUDataSet mDataSet;

    public RuraSzUChart()
    {
      InitializeComponent();
      Header = RuraSzUHead;
      Localize();
      // The order matters: `InitializeComponent` creates `RuraSzUHead`, and `ChartBuilder` reads
      // the header's height to place the chart below it.
      ChartBuilder();
    }

    public RuraSzUChart(FBaseDockReport parent)
      : base(parent, ContentType.Chart)
    {
      InitializeComponent();
      Header = RuraSzUHead;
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
    /// Клас RuraSzUDataSet, ссылка на заполненный набор отчетных данных
    /// </summary>
    public RuraSzUDataSet DataSet
    {
      get { return mDataSet; }
      set { mDataSet = value; }
    }

    public RuraSzUParamsObj Params
    {
      get { return mParams; }
      set { mParams = value; }
    }

    #region IReportContent Members

    public override void ClearContent()
    {
    }

    /// <summary>
    /// Заполнение отчета готовыми данными
    /// </summary>
    /// <param name="param">Указатель на параметры отчета</param>
    public override void SetContent(IReportParameters param)
    {
      // A null argument leaves the header and the binding unchanged. Any parameter object other
      // than `RuraSzUParamsObj` throws `InvalidCastException` at the cast below.
      if (param == null) return;

      mParams = (RuraSzUParamsObj)param;
      // The header shows the period start and end converted to local time.
      RuraSzUHead.DateFrom = mParams.DateStart.ToLocalTime();
      RuraSzUHead.DateTo = mParams.DateStop.ToLocalTime();
      RuraSzUHead.MainName = mParams.UserName;

      // This reuses the `DataSource` that `InitContent` assigned, so `InitContent` must run first.
      // The form's `CreateNewChart` calls them in that order.
      ChartView.DataBind();
      SetReportTitle();
    }
    #endregion
    private void SetReportTitle()
    {
      // Before any parameters are set, the title is the localized label followed by a trailing
      // space.
      ReportTitle = string.Format("{0} {1}", LC.Localizer["StdReports.RURASZ_U_Label"], mParams != null ? mParams.UserName : "");
    }

    private void InitializeComponent()
    {
      this.RuraSzUHead = new Torlafen.Reports.RepHeader();
      this.SuspendLayout();
      // 
      // RuraSzUHead
      // 
      this.RuraSzUHead.BackColor = System.Drawing.Color.White;
      this.RuraSzUHead.DateFrom = new System.DateTime(0L);
      this.RuraSzUHead.DateTo = new System.DateTime(0L);
      this.RuraSzUHead.Dock = System.Windows.Forms.DockStyle.Top;
      this.RuraSzUHead.Location = new System.Drawing.Point(0, 0);
      this.RuraSzUHead.MainDescName = "Użytkownik";
      this.RuraSzUHead.Name = "RuraSzUHead";
      this.RuraSzUHead.Size = new System.Drawing.Size(731, 79);
      this.RuraSzUHead.TabIndex = 3;
      // 
      // RuraSzUChart
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.ClientSize = new System.Drawing.Size(731, 682);
      this.Controls.Add(this.RuraSzUHead);
      this.Icon = global::Torlafen.Reports.Properties.Resources.Graph16;
      this.Name = "RuraSzUChart";
      this.ResumeLayout(false);

    }

    #region Charts builder and rebuilder

    /// <summary>
    /// Базовое построение диаграммы
    /// </summary>
    private void ChartBuilder()
    {
      ChartView = new Chart();
      ChartView.Palette = ChartColorPalette.EarthTones;

      ChartView.BackColor = Color.FromArgb(243, 223, 193);
      // With the designer header height of 79, the chart starts at y = 89 and is 89 + 40 pixels
      // shorter than the control, leaving margins above and below.
      int left = RuraSzUHead.Height + 10;
      ChartView.Size = new System.Drawing.Size(Size.Width - 20,
        Size.Height - left - 40);
      ChartView.Location = new System.Drawing.Point(10, left);
      ChartView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom
        | AnchorStyles.Left | AnchorStyles.Right;

      ChartView.BackGradientType = GradientType.TopBottom;
      ChartView.BorderLineColor = Color.FromArgb(181, 64, 1);
      ChartView.BorderLineWidth = 2;
      ChartView.BorderLineStyle = ChartDashStyle.Solid;
      ChartView.AlwaysRecreateHotregions = true;

      // Initialize series
      Series s_Events = new Series();
      s_Events.Name = "GenCnt";

      // The X and Y member names must match the `ChartTable` columns created by `RuraSzUDataSet`
      // (`RepSymbol` and `GenCnt`). Renaming either side breaks the binding.
      s_Events.ValueMemberX = "RepSymbol";
      s_Events.ValueMembersY = "GenCnt";

      s_Events.XValueType = ChartValueTypes.String;
      s_Events.YValueType = ChartValueTypes.Int32;

      s_Events.PaletteCustomColors =
        new Color[] {};

      // Together with `ShowLabelAsValue`, this prints each column's count as a whole number.
      s_Events.LabelFormat = "F0";
      s_Events.ShowLabelAsValue = true;
      s_Events.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";

      s_Events.LegendText = LC.Localizer["StdReports.ColGenCnt"];
      ChartView.Series.Add(s_Events);

      // Add legend
      Legend l_Main = new Legend();
      l_Main.Name = "Default";
      l_Main.DockInsideChartArea = false;
      l_Main.LegendStyle = LegendStyle.Row;
      l_Main.AutoFitText = false;
      l_Main.AutoFitMinFontSize = 5;
      l_Main.BackColor = Color.Transparent;
      l_Main.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point);
      l_Main.Docking = LegendDocking.Bottom;
      ChartView.Legends.Add(l_Main);
      // The legend is placed manually in percent of the chart, and `Auto = false` keeps it there.
      // Its top at 92.09% sits just under the chart area, which ends at 1.515 + 90.487 ≈ 92.0%.
      l_Main.Position.X = 13.500635F;
      l_Main.Position.Y = 92.09201F;
      l_Main.Position.Width = 70.30093F;
      l_Main.Position.Height = 4.96898F;
      l_Main.Position.Auto = false;

      // Add chart area
      ChartArea cArea = new ChartArea();
      cArea.ShadowColor = Color.Transparent;
      cArea.BackColor = Color.OldLace;
      cArea.BackGradientType = GradientType.TopBottom;
      cArea.BackGradientEndColor = System.Drawing.Color.White;
      // An alpha of 64 out of 255 gives a translucent dark grey, reused for the area border, the
      // axis lines and the grids.
      cArea.BorderColor = Color.FromArgb(64, 64, 64, 64);
      cArea.Name = "Default";

      ChartView.ChartAreas.Add(cArea);

      cArea.AxisY.Title = LC.Localizer["StdReports.ColGenCnt"];
      cArea.AxisY.LineColor = Color.FromArgb(64, 64, 64, 64);
      cArea.AxisY.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
      cArea.AxisY.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold,
        System.Drawing.GraphicsUnit.Point);

      cArea.AxisX.LineColor = Color.FromArgb(64, 64, 64, 64);
      cArea.AxisX.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
      Dundas.Charting.WinControl.Label lbl = new Dundas.Charting.WinControl.Label();
      // `Interval = 1` labels every column, one per report symbol. The −60° angle keeps long
      // symbols from running into each other.
      lbl.FontAngle = -60;
      lbl.Interval = 1;
      cArea.AxisX.LabelStyle = lbl;

      Dundas.Charting.WinControl.StripLine sl = new StripLine();
      sl.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
      cArea.AxisX.StripLines.Add(sl);
      cArea.AxisX.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold,
        System.Drawing.GraphicsUnit.Point);

      // The chart area fills about 98% × 90% of the chart, in percent coordinates, and leaves the
      // bottom strip for the legend.
      cArea.Position.X = 0.77860534F;
      cArea.Position.Y = 1.5153794F;
      cArea.Position.Width = 97.74311F;
      cArea.Position.Height = 90.48663F;
      cArea.Position.Auto = false;
      cArea.Area3DStyle.RightAngleAxes = false;
      cArea.Area3DStyle.Clustered = true;
      cArea.Area3DStyle.Perspective = 10;
      cArea.Area3DStyle.XAngle = 15;
      cArea.Area3DStyle.YAngle = 10;
      cArea.Area3DStyle.WallWidth = 0;

      ChartView.BorderSkin.SkinStyle = BorderSkinStyle.Emboss;

      base.Controls.Add(this.ChartView);
      // `Controls.Add` appends the chart at the back of the z-order; index 0 brings it to the
      // front.
      this.Controls.SetChildIndex(this.ChartView, 0);
    }
    #endregion

    #region IReportContent Members

    public override bool InitContent()
    {
      // `DataSet` must be set beforehand, otherwise this line throws `NullReferenceException`.
      ChartView.DataSource = mDataSet.ChartTable;
      ChartView.DataBind();
      SetReportTitle();

      return true;
    }
    #endregion

    #region ILocalizable Members

    public override void Localize()
    {
      if (LC.Localizer == null) return;

      RuraSzUHead.MainDescName = LC.Localizer["Common.LabUser"];
    }
    #endregion
  }
}
