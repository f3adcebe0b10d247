/*
 * Chart view of the RZTP_PO report. Both constructors build the whole chart in code through
 * ChartBuilder: one cylinder-style column series, "RouteLen", plotted against "MoName", plus a
 * bottom legend and one chart area. InitContent needs DataSet to be assigned first, because it
 * binds the chart to DataSet.ChartTable. SetContent fills the header from the parameters and binds
 * again. The field names used by the series must match the columns of that table.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using Dundas.Charting.WinControl;

using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.LangTools;


namespace Torlafen.GpsReports
{
    /// <summary>
    /// Класс - вывод графика отчета о движении транспортного средства
    /// </summary>
    public class RztpPoChart : ReportContent, ILocalizable, IFormInitialize
    {
        private System.ComponentModel.IContainer components = null;
        private RepHeader RztpPoHead;

        #region Variables
        /// <summary>
        /// Параметры для запроса отчета
        /// </summary>
        private RztpPoParamsObj mParams;

        /// <summary>
        /// Набор данных отчета
        /// </summary>
        private RztpPoDataSet mDataSet;
        #endregion

        /// <summary>
        /// Конструктор
        /// </summary>
        public RztpPoChart()
        {
            InitializeComponent();

            Header = RztpPoHead;

            Localize();
            // Must follow InitializeComponent, because ChartBuilder reads RztpPoHead.Height to
            // place the chart below the header.
            ChartBuilder();
        }

        public RztpPoChart(FBaseDockReport parent)
            : base(parent, ContentType.Chart)
        {
            InitializeComponent();

            Header = RztpPoHead;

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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RztpPoChart));
            this.RztpPoHead = new RepHeader();
            this.SuspendLayout();
            // 
            // RztpPoHead
            // 
            this.RztpPoHead.DateFrom = new System.DateTime(((long)(0)));
            this.RztpPoHead.DateTo = new System.DateTime(((long)(0)));
            this.RztpPoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RztpPoHead.Location = new System.Drawing.Point(0, 29);
            this.RztpPoHead.Name = "RztpPoHead";
            this.RztpPoHead.Size = new System.Drawing.Size(741, 71);
            this.RztpPoHead.TabIndex = 3;
            this.RztpPoHead.MainDescName = "Jednostka";
            // 
            // RztpPoChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(741, 682);
            this.Controls.Add(this.RztpPoHead);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RztpPoChart";
            this.Controls.SetChildIndex(this.RztpPoHead, 0);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Построение графика
        /// </summary>
        private void ChartBuilder()
        {
            ChartView = new Chart();
            ChartView.Palette = ChartColorPalette.SemiTransparent;
            ChartView.BackColor = Color.FromArgb(243, 223, 193);
            // The chart starts 10 pixels below the header; with a header 71 pixels high, top is
            // 81.
            int top = RztpPoHead.Height + 10;
            // Leaves 10-pixel margins left and right and 40 pixels at the bottom; for a Size of
            // 760x700 and top 81, the chart is 740x579.
            ChartView.Size = new Size(Size.Width - 20, Size.Height - top - 40);
            ChartView.Location = new Point(10, top);
            // Anchored on all four sides, so it grows and shrinks with the form after this first
            // layout.
            ChartView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            ChartView.BackGradientType = GradientType.TopBottom;
            ChartView.BorderLineColor = Color.FromArgb(181, 64, 1);
            ChartView.BorderLineWidth = 2;
            ChartView.BorderLineStyle = ChartDashStyle.Solid;
            ChartView.AlwaysRecreateHotregions = true;

            // Серия длины маршрутов
            Series series = new Series();
            series.Name = "RouteLen";
            // Category labels on X come from the MoName column of the bound table.
            series.ValueMemberX = "MoName";
            // Bar heights come from the RouteLen column.
            series.ValueMembersY = "RouteLen";
            series.XValueType = ChartValueTypes.String;
            series.YValueType = ChartValueTypes.Double;
            // An empty custom color array leaves coloring to the SemiTransparent palette.
            series.PaletteCustomColors = new Color[0];
            // Value labels show one decimal place, so 8.46 is shown as 8.5.
            series.LabelFormat = "F1";
            series.ShowLabelAsValue = true;
            series.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
            series.LegendText = LC.Localizer["StdReports.ChRouteLenSeries"];
            ChartView.Series.Add(series);

            // Легенда
            Legend legend = new Legend();
            legend.Name = "Default";
            legend.DockInsideChartArea = false;
            legend.LegendStyle = LegendStyle.Row;
            legend.AutoFitText = false;
            legend.AutoFitMinFontSize = 5;
            legend.BackColor = Color.Transparent;
            legend.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point);
            legend.Docking = LegendDocking.Bottom;
            ChartView.Legends.Add(legend);
            // Fixed coordinates are given in percent of the chart. The chart area ends at about
            // 92.00 (Y 1.52 plus height 90.49), so the legend, starting at Y 92.09, sits just
            // below it.
            legend.Position.X = 13.500635F;
            legend.Position.Y = 92.09201F;
            legend.Position.Width = 70.30093F;
            legend.Position.Height = 4.96898F;
            // Turning Auto off keeps the hand-set position instead of automatic layout.
            legend.Position.Auto = false;

            // Область графика
            ChartArea area = new ChartArea();
            area.ShadowColor = Color.Transparent;
            area.BackColor = Color.OldLace;
            area.BackGradientType = GradientType.TopBottom;
            area.BackGradientEndColor = Color.White;
            // An alpha of 64 gives a mostly transparent gray border; the axes and grid lines use
            // the same color.
            area.BorderColor = Color.FromArgb(64, 64, 64, 64);
            area.Name = "Default";
            ChartView.ChartAreas.Add(area);

            area.AxisY.Title = LC.Localizer["StdReports.AxisRouteLen"];
            area.AxisY.LineColor = Color.FromArgb(64, 64, 64, 64);
            area.AxisY.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
            area.AxisY.LabelStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point);

            area.AxisX.LineColor = Color.FromArgb(64, 64, 64, 64);
            area.AxisX.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
            // A strip line filled light gray is added to the X axis.
            StripLine stripLine = new StripLine();
            stripLine.BackColor = Color.FromArgb(224, 224, 224);
            area.AxisX.StripLines.Add(stripLine);
            area.AxisX.LabelStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point);

            // The area spans from X 0.78 to 98.52 (0.78 plus 97.74) percent of the chart width.
            area.Position.X = 0.77860534F;
            area.Position.Y = 1.5153794F;
            area.Position.Width = 97.74311F;
            area.Position.Height = 90.48663F;
            area.Position.Auto = false;

            // Perspective 10, an X angle of 15 and a Y angle of 10, with clustered series and
            // zero-width walls.
            area.Area3DStyle.RightAngleAxes = false;
            area.Area3DStyle.Clustered = true;
            area.Area3DStyle.Perspective = 10;
            area.Area3DStyle.XAngle = 15;
            area.Area3DStyle.YAngle = 10;
            area.Area3DStyle.WallWidth = 0;

            ChartView.BorderSkin.SkinStyle = BorderSkinStyle.Emboss;
            // The chart is added after the header, with a manual location, since it is not docked.
            Controls.Add(ChartView);
            // Child index 0 puts the chart at the front of the Controls order.
            Controls.SetChildIndex(ChartView, 0);
        }

        #region Overrided methods
        /// <summary>
        /// Инициализация компонентов класса 
        /// </summary>
        /// <returns>Результат инициализации компонентов</returns>
        public override bool InitContent()
        {
            // Привязать DataSet к графику
            ChartView.DataSource = mDataSet.ChartTable;
            // mDataSet must already be assigned, or reading ChartTable throws
            // NullReferenceException.
            ChartView.DataBind();

            ReportTitle = LC.Localizer["StdReports.RZTP_PO_Label"];

            return true;
        }

        /// <summary>
        /// Локализация 
        /// </summary>
        public override void Localize()
        {
            if (LC.Localizer != null)
            {
                RztpPoHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
            }
        }

        /// <summary>
        /// Свойства набора данных DataSet для вывода в формат DataGrid
        /// </summary>
        public RztpPoDataSet DataSet
        {
            get { return mDataSet; }
            set { mDataSet = value; }
        }

        /// <summary>
        /// Свойства параметров запроса отчета
        /// </summary>
        public RztpPoParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }

        /// <summary>
        /// Очистить данные класса
        /// </summary>
        public override void ClearContent()
        {

        }

        /// <summary>
        /// Добавление данных в класс
        /// </summary>
        /// <param name="param">Параметры запроса</param>
        public override void SetContent(IReportParameters param)
        {
            if (param == null)
            {
                // A null parameter leaves the header and the binding unchanged.
                return;
            }
            // The cast throws InvalidCastException for parameters of another report type.
            mParams = (RztpPoParamsObj) param;
            // The stored UTC dates are shown in local time.
            RztpPoHead.DateFrom = (mParams.DateStart).ToLocalTime();
            RztpPoHead.DateTo = (mParams.DateStop).ToLocalTime();

            // The header name shows the SelParams text of the parameters.
            RztpPoHead.MainName = mParams.SelParams;

            // Binds again to the DataSource set in InitContent, so rows added to ChartTable since
            // then appear in the chart.
            ChartView.DataBind();

        }
        #endregion
    }
}
