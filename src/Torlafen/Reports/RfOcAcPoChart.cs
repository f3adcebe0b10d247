/*
 * Shows one report page as a column chart with two Y axes: event time per measure object on the
 * primary axis and event count on the secondary axis. Both constructors run the same fixed order.
 * InitializeComponent creates the header, Header is pointed at it, Localize fills its caption, and
 * ChartBuilder builds the chart, which needs the header's height and so must come last. The owning
 * form then sets DataSet, calls InitContent to bind the chart to the data set's ChartTable, and
 * calls SetContent to copy the parameters into the header and rebind.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using FentaTo.Log;

using Dundas.Charting.WinControl;
using Dundas.Charting.WinControl.ChartTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.DBTools;
using Torlafen.ResData;
using Torlafen.Plugins;

namespace Torlafen.Reports
{
	/// <summary>
	/// Klasa prezentuje graficznie raport w postaci wykresów. 
	/// </summary>
	public class RfOcAcPoChart : ReportContent, ILocalizable, IFormInitialize
	{
    #region Prywatne pola

    /// <summary>
    /// Released in Dispose only when non-null.
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Parametry wpływające na raport
    /// </summary>
    private RfOcAcPoParamsObj mParams;

    /// <summary>
    /// Nagłówek raportu
    /// </summary>
    private RepHeader RfOcAcPoHead;

    /// <summary>
    /// Źródło danych dla raportu
    /// </summary>
    private RfOcAcPoDataSet mDataSet;

    #endregion Prywatne pola

    #region Konstruktory

    /// <summary>
    /// Konstruktor domyślny
    /// </summary>
    public RfOcAcPoChart()
    {
      InitializeComponent();
      // Must follow InitializeComponent, because the header object is created there; assigning it
      // earlier would hand the base class null.
      Header = RfOcAcPoHead;
      Localize();
      // Runs last because it sizes the chart from RfOcAcPoHead.Height and from the control's size,
      // both set in InitializeComponent.
      ChartBuilder();
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="parent">Okno nadrzędne</param>
		public RfOcAcPoChart(FBaseDockReport parent)
			: base(parent, ContentType.Chart)
		{
      // Same sequence as the default constructor; the only difference is that the parent form and
      // ContentType.Chart are passed to the base class.
      InitializeComponent();
      Header = RfOcAcPoHead;
      Localize();
      ChartBuilder();
		}

    #endregion Konstruktory

    #region Dispose

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion Dispose

    #region Publiczne metody i pola

    /// <summary>
    /// Zwraca lub ustawia źródło danych dla raportu
    /// </summary>
    public RfOcAcPoDataSet DataSet
    {
      get { return mDataSet; }
      set { mDataSet = value; }
    }

    /// <summary>
    /// Zwraca lub ustawia parametry tego wykresu
    /// </summary>
    public RfOcAcPoParamsObj Params
    {
      get { return mParams; }
      set { mParams = value; }
    }

    /// <summary>
    /// Czyści stronę raportu - nagłówek i treść
    /// </summary>
    public override void ClearContent()
    {
      
    }

    /// <summary>
    /// Umieść dane na stronie raportu, ustaw nagłówek i ew. opis
    /// </summary>
    /// <param name="param">Parametry raportu</param>
    public override void SetContent(IReportParameters param)
    {
      // A null argument leaves the header and the chart binding unchanged.
      if (param == null)
        return;
      
      // A direct cast, so any other IReportParameters implementation throws InvalidCastException
      // here.
      mParams = (RfOcAcPoParamsObj)param;
			// The parameter panel stores UTC times (DtRange.StartUTC/StopUTC), so they are
			// converted back to local time for display in the header.
			RfOcAcPoHead.DateFrom = mParams.DateStart.ToLocalTime();
      RfOcAcPoHead.DateTo = mParams.DateStop.ToLocalTime();
			RfOcAcPoHead.MainName = mParams.OrgUnitName;
    	// Rebinds to the data source that InitContent already assigned, so InitContent must have
    	// run before this call.
    	ChartView.DataBind();
    }

    #endregion Publiczne metody i pola

    #region InitializeComponent

    /// <summary>
    /// Builds only the header, docked to the top with a design height of 79; the chart is added
    /// separately by ChartBuilder.
    /// </summary>
    private void InitializeComponent()
    {
      RfOcAcPoHead = new RepHeader();
      this.SuspendLayout();

      RfOcAcPoHead.BackColor = System.Drawing.Color.White;
      RfOcAcPoHead.DateFrom = new System.DateTime(((long)(0)));
      RfOcAcPoHead.DateTo = new System.DateTime(((long)(0)));
      RfOcAcPoHead.Dock = System.Windows.Forms.DockStyle.Top;
      RfOcAcPoHead.Location = new System.Drawing.Point(0, 0);
      RfOcAcPoHead.MainDescName = "Jednostka";
      RfOcAcPoHead.Name = "RfOcAcPoHead";
      RfOcAcPoHead.Size = new System.Drawing.Size(738, 79);
      RfOcAcPoHead.TabIndex = 3;

      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.ClientSize = new System.Drawing.Size(738, 682);
      this.Controls.Add(RfOcAcPoHead);
      this.Icon = Properties.Resources.Graph16;
      this.Name = "RfOcAcPoChart";
      this.ResumeLayout(false);

    }
    #endregion

    #region ChartBuilder

    /// <summary>
    /// Creates a new Chart and assigns it to ChartView, then configures the series, legend and
    /// chart area. Example for a 738 by 682 size and a 79-high header: headHeight = 89, so the
    /// chart is 718 wide and 682 - 89 - 40 = 553 high, placed at (10, 89).
    /// </summary>
    private void ChartBuilder()
    {
      // Konfigurujemy obszar rysowania wykresu.
      ChartView = new Dundas.Charting.WinControl.Chart();

      // Ustawienie kolorów
      ChartView.Palette = ChartColorPalette.BrightPastel;
      ChartView.BackColor = Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(223)))), ((int)(((byte)(193)))));

      // Ustawienia rozmiaru i położenia widoczności na kanwie
      int headHeight = RfOcAcPoHead.Height + 10;
      ChartView.Size = new System.Drawing.Size(this.Size.Width - 20, this.Size.Height - headHeight - 40);
      ChartView.Location = new System.Drawing.Point(10, headHeight);
      // Anchoring on all four sides makes the chart grow and shrink with the page after this
      // initial size is computed.
      ChartView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
        | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;

      // Ustawienia wyglądu
      ChartView.BackGradientType = GradientType.TopBottom;
      ChartView.BorderLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(64)))), ((int)(((byte)(1)))));
      ChartView.BorderLineWidth = 2;
      ChartView.BorderLineStyle = ChartDashStyle.Solid;
      ChartView.AlwaysRecreateHotregions = true;

      // Dodaje nowa serię - czasy poszczególnych prac
      Series series1 = new Series();
      // Series names must stay unique within ChartView.Series.
      series1.Name = "EventTime";
      // The X and Y member names must match the ChartTable columns that RfOcAcPoDataSet creates
      // ("MoName", "EventTime", "EventCnt"); a mismatch breaks DataBind.
      series1.ValueMemberX = "MoName";         // Kolumna dla wartości osi X
      series1.ValueMembersY = "EventTime";     // Kolumna dla wartości osi Y, którą wykorzystuje wykres
      series1.XValueType = ChartValueTypes.String;
      series1.YValueType = ChartValueTypes.Double;
      series1.PaletteCustomColors = new System.Drawing.Color[0];
      // EventTime holds hours, because Recalculate divides the SQL seconds by 3600, so "F1" shows,
      // for example, 5400 s as 1.5.
      series1.LabelFormat = "F1";
      series1.ShowLabelAsValue = true;
      // DrawSideBySide lets the two series' columns for the same MoName stand next to each other.
      series1.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
      series1.LegendText = LC.Localizer["StdReports.ChEventTimeSeries"];
      series1.YAxisType = AxisType.Primary;
      ChartView.Series.Add(series1);

      // Dodaje nowa serię - ilosc prac
      Series series2 = new Series();
      series2.Name = "EventCnt";
      series2.ValueMemberX = "MoName";         // Kolumna dla wartości osi X
      series2.ValueMembersY = "EventCnt";      // Kolumna dla wartości osi Y, którą wykorzystuje wykres
      series2.XValueType = ChartValueTypes.String;
      series2.YValueType = ChartValueTypes.Int32;
      series2.PaletteCustomColors = new System.Drawing.Color[0];
      series2.ShowLabelAsValue = true;
      series2.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
      series2.LegendText = LC.Localizer["StdReports.ChEventCntSeries"];
      // The count goes on the secondary axis so its scale does not compete with the hours on the
      // primary axis.
      series2.YAxisType = AxisType.Secondary;
      ChartView.Series.Add(series2);

      // Dodaje legendę
      Legend legend1 = new Legend();
      legend1.Name = "Default";
      legend1.DockInsideChartArea = false;
      legend1.LegendStyle = LegendStyle.Row;
      legend1.AutoFitText = false;
      legend1.AutoFitMinFontSize = 5;
      legend1.BackColor = Color.Transparent;
      legend1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)),
        System.Drawing.GraphicsUnit.Point);
      legend1.Docking = LegendDocking.Bottom;
      ChartView.Legends.Add(legend1);
      // Ustawia położenie legendy
      legend1.Position.X = 13.500635F;
      legend1.Position.Y = 92.09201F;
      legend1.Position.Width = 70.30093F;
      legend1.Position.Height = 4.96898F;
      // Auto is turned off so that the manual position set above is used. The values are
      // percentages of the chart: the legend starts at 92.09, just below the chart area, which
      // ends at 1.515 + 90.487 ≈ 92.0.
      legend1.Position.Auto = false;

      ChartArea chartArea1 = new ChartArea();
      chartArea1.ShadowColor = Color.Transparent;
      chartArea1.BackColor = System.Drawing.Color.OldLace;
      chartArea1.BackGradientType = GradientType.TopBottom;
      chartArea1.BackGradientEndColor = System.Drawing.Color.White;
      chartArea1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      chartArea1.Name = "Default";
      ChartView.ChartAreas.Add(chartArea1);
      // Ustawienie nazwy osi Y głównej i jej właściwości
      chartArea1.AxisY.Title = LC.Localizer["StdReports.AxisTimeH"];
      chartArea1.AxisY.LineColor = Color.FromArgb(64, 64, 64, 64);
      chartArea1.AxisY.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
      chartArea1.AxisY.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)),
        System.Drawing.GraphicsUnit.Point);

      // Ustawienie nazwy osi Y pomocniczej i jej właściwości
      chartArea1.AxisY2.LabelsAutoFitStyle = LabelsAutoFitStyle.WordWrap;
      // The explicit Minimum of 0 below pins the count axis at zero, even though StartFromZero is
      // false.
      chartArea1.AxisY2.LabelsAutoFit = false;
      chartArea1.AxisY2.Title = LC.Localizer["StdReports.AxisEventCnt"];
      chartArea1.AxisY2.StartFromZero = false;
      chartArea1.AxisY2.Minimum = 0;
      chartArea1.AxisY2.Crossing = 0;
      chartArea1.AxisY2.MajorGrid.LineColor = Color.Gray;
      chartArea1.AxisY2.MinorGrid.LineColor = Color.Gainsboro;
      chartArea1.AxisY2.MinorGrid.Disabled = false;
      chartArea1.AxisY2.MinorTickMark.Disabled = false;

      // Ustawienia właściwości osi X
      chartArea1.AxisX.LineColor = Color.FromArgb(64, 64, 64, 64);
      chartArea1.AxisX.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
      // Drawing the alternating stripes along the horizontal axis.
      StripLine stripLine1 = new StripLine();
      stripLine1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
      chartArea1.AxisX.StripLines.Add(stripLine1);
      chartArea1.AxisX.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)),
        System.Drawing.GraphicsUnit.Point);

      // Ustawia położenie i rozmIar czaru
      chartArea1.Position.X = 0.77860534F;
      chartArea1.Position.Y = 1.5153794F;
      chartArea1.Position.Width = 97.74311F;
      chartArea1.Position.Height = 90.48663F;
      // Turning Auto off keeps this fixed area of 97.7 by 90.5 percent and leaves the bottom band
      // free for the legend.
      chartArea1.Position.Auto = false;

      chartArea1.Area3DStyle.RightAngleAxes = false;
      chartArea1.Area3DStyle.Clustered = true;
      chartArea1.Area3DStyle.Perspective = 10;
      chartArea1.Area3DStyle.XAngle = 15;
      chartArea1.Area3DStyle.YAngle = 10;
      chartArea1.Area3DStyle.WallWidth = 0;

      // ustawienia ramki kanwy wykresu
      ChartView.BorderSkin.SkinStyle = BorderSkinStyle.Emboss;

      // Adds the chart after the header already exists, so that its computed position lies below
      // the header.
      this.Controls.Add(ChartView);
      // Index 0 puts the chart at the top of the z-order, so it draws above the other child
      // controls wherever they overlap.
      this.Controls.SetChildIndex(ChartView, 0);
    }
    #endregion ChartBuilder

    #region InitContent
    /// <summary>
    /// Inicjacja wykresu - ustawienie źródła danych i związanie go do kontrolki
    /// </summary>
    /// <returns>true</returns>
    public override bool InitContent()
    {
      // mDataSet is dereferenced without a check, so DataSet must be assigned before this call. If
      // Recalculate has not yet filled ChartTable, the chart binds to an empty table.
      ChartView.DataSource = mDataSet.ChartTable;
      ChartView.DataBind();

      ReportTitle = LC.Localizer["StdReports.RFOCAC_PO_Label"];
      // Always reports success.
      return true;
    }
    #endregion InitContent

    #region ILocalizable Members

    /// <summary>
    /// Metoda tłumaczy nazwy prezentowane na kontrolce
    /// </summary>
    public override void Localize()
    {
      // Guards only the header caption; ChartBuilder reads LC.Localizer without a check.
      if (LC.Localizer != null)
      {
				RfOcAcPoHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
      }
    }

    #endregion
  } // class RfOcAcPoChart
}
