/*
 * Shows a report as a two-series 3D column chart under a date-range header, drawn per unit from
 * the data set's chart table. Each constructor first builds the header in InitializeComponent,
 * then localizes it and builds the chart in code with ChartBuilder. SetContent takes the report
 * parameters, fills the header's dates and name and refreshes the title. InitContent points the
 * chart at DataSet.ChartTable and binds it, so DataSet must be assigned before that call. Params
 * and DataSet are plain holders that these two methods read.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.Utils;
using Dundas.Charting.WinControl;
using Torlafen.CommonComp;

namespace Torlafen.RoutePlanning
{
    /// <summary>
    /// Форма, содержащая отчет "Event Ratio".
    /// </summary>
    public class RrtPoChart : ReportContent, ILocalizable, IFormInitialize
    {
        #region Fields (6)
        /// <summary>
        /// обязательная переменная конструктора 
        /// компонентов, созданных в дизайнере форм.
        /// </summary>
        private IContainer   components;

        /// <summary>
        /// Parameters from the last SetContent call or the Params setter; SetReportTitle uses an
        /// empty vehicle name while this is null.
        /// </summary>
        private RrtPoParamsObj mParams;
        /// <summary>
        /// Created in InitializeComponent; the constructors hand it to the base Header property
        /// only after that call, since before it the field is null.
        /// </summary>
        private RepHeader      RrtPoHead;
        /// <summary>
        /// Source of the chart rows; InitContent reads its ChartTable without a null check, so
        /// reading it while unset throws.
        /// </summary>
        private RrtPoDataSet   mDataSet;

        #endregion Fields
        #region Constructors (2)
        /// <summary>
        /// Конструктор формы.
        /// </summary>
        public RrtPoChart()
        {
            // Требуется для поддержки конструктора форм Windows
            InitializeComponent();

            Header = (IReportHeader)RrtPoHead;

            // Localize only touches the header, so it needs InitializeComponent to have run first.
            Localize();
            // ChartBuilder sizes the chart from RrtPoHead.Height and the form Size, so it must run
            // after InitializeComponent has set both.
            ChartBuilder();
        }

        /// <summary>
        /// Конструктор формы.
        /// </summary>
        /// <param name="parent">Родительская форма.</param>
        public RrtPoChart(FBaseDockReport parent)
            : base(parent, ContentType.Chart)
        {
            // Требуется для поддержки конструктора форм Windows
            InitializeComponent();

            // Same order as the parameterless constructor; this one also passes the parent and the
            // Chart content type to the base.
            Header = (IReportHeader)RrtPoHead;

            Localize();
            ChartBuilder();
        }
        #endregion Constructors

        /// <summary>
        /// Освобождает используемые ресурсы.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; everything else is left to the base
            // class.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Properties (2)
        public RrtPoDataSet DataSet
        {
            get { return mDataSet; }
            set { mDataSet = value; }
        }
        public RrtPoParamsObj Params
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
        #endregion Properties

        #region Methods (8)

        /// <summary>
        /// Метод очистки.
        /// </summary>
        public override void ClearContent()
        {
        }

        /// <summary>
        /// A null parameter returns early and leaves header and title unchanged; any other type
        /// than RrtPoParamsObj fails at the cast.
        /// </summary>
        public override void SetContent(IReportParameters param)
        {
            if (null == param)
            {
                return;
            }

            mParams = (RrtPoParamsObj)param;

            RrtPoHead.DateFrom = mParams.DateStart.ToLocalTime();
            RrtPoHead.DateTo = mParams.DateStop.ToLocalTime();
            RrtPoHead.MainName = mParams.VehicleName;
            // Rebinds to whatever DataSource the chart already has; the source itself is assigned
            // only in InitContent.
            ChartView.DataBind();

            SetReportTitle();
        }

        private void SetReportTitle(){
            // With no parameters yet the title is the localized label followed by a space and an
            // empty name.
            ReportTitle = string.Format("{0} {1}", LC.Localizer["StdReports.RRT_PO_Label"], (mParams != null ? mParams.VehicleName : ""));
        }

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте 
        /// содержимое данного метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.RrtPoHead = new Torlafen.Reports.RepHeader();
            this.SuspendLayout();
            // 
            // RrtPoHead
            // 
            this.RrtPoHead.BackColor = System.Drawing.Color.White;
            this.RrtPoHead.DateFrom = new System.Nullable<System.DateTime>(new System.DateTime(((long)(0))));
            this.RrtPoHead.DateTo = new System.Nullable<System.DateTime>(new System.DateTime(((long)(0))));
            this.RrtPoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RrtPoHead.Location = new System.Drawing.Point(0, 0);
            this.RrtPoHead.MainDescName = "Jednostka";
            this.RrtPoHead.Name = "RrtPoHead";
            this.RrtPoHead.Size = new System.Drawing.Size(736, 79);
            this.RrtPoHead.TabIndex = 3;
            // 
            // RrtPoChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(736, 682);
            this.Controls.Add(this.RrtPoHead);
            this.Icon = Torlafen.Reports.Properties.Resources.Graph16;
            this.Name = "RrtPoChart";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Метод конструирует график.
        /// </summary>
        private void ChartBuilder()
        {
            // The chart is rebuilt here from scratch and is only added to Controls at the end of
            // this method.
            ChartView = new Dundas.Charting.WinControl.Chart();
            // Apply Pastel palette

            ChartView.Palette = ChartColorPalette.Pastel;

            // Chart control background color
            ChartView.BackColor = Color.FromArgb(243, 223, 193);

            // Get header height
            int nHeaderHeight = RrtPoHead.Height + 10;
            // Chart resized and put under header
            ChartView.Size = new Size(Size.Width - 20, Size.Height - nHeaderHeight - 40);
            // Placed 10 pixels below the header: with the designer height of 79, nHeaderHeight is
            // 89, so the chart starts at (10, 89).
            ChartView.Location = new Point(10, nHeaderHeight);
            // AnchorStyles property is set to all four sides
            ChartView.Anchor = System.Windows.Forms.AnchorStyles.Top |
                System.Windows.Forms.AnchorStyles.Bottom |
                System.Windows.Forms.AnchorStyles.Left |
                System.Windows.Forms.AnchorStyles.Right;

            // Chart background setting. The background is a gradient for real or fake 3D
            ChartView.BackGradientType = GradientType.TopBottom;
            ChartView.BorderLineColor = Color.FromArgb(181, 64, 1);
            ChartView.BorderLineWidth = 2;
            ChartView.BorderLineStyle = ChartDashStyle.Solid;
            ChartView.AlwaysRecreateHotregions = true;

            // Create "EventTime" series
            Series BarXYSeries1 = new Series();
            BarXYSeries1.Name = "EventTime";
            // DataBind reads the X value from the MoName column and Y from EventTime, so
            // ChartTable must have columns with these names.
            BarXYSeries1.ValueMemberX = "MoName";
            BarXYSeries1.ValueMembersY = "EventTime";
            BarXYSeries1.XValueType = ChartValueTypes.String;
            BarXYSeries1.YValueType = ChartValueTypes.Double;
            BarXYSeries1.PaletteCustomColors = new Color[] { };
            // Time labels are shown with one decimal place; the count series sets no format.
            BarXYSeries1.LabelFormat = "F1";
            BarXYSeries1.ShowLabelAsValue = true;
            BarXYSeries1.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, " +
                    "EmptyPointValue=Average, ColumnLabelStyle=Horizontal, " +
                    "DrawSideBySide=Auto, PointWidth=0.8";
            BarXYSeries1.LegendText = LC.Localizer["StdReports.ChEventTimeSeries"];

            // Times use the primary Y axis and counts the secondary one, so each series gets its
            // own scale and title.
            BarXYSeries1.YAxisType = AxisType.Primary;
            // Add series on the chart control
            ChartView.Series.Add(BarXYSeries1);

            // Create "EventCnt" series
            Series BarXYSeries2 = new Series();
            BarXYSeries2.Name = "EventCnt";
            BarXYSeries2.ValueMemberX = "MoName";
            BarXYSeries2.ValueMembersY = "EventCnt";
            BarXYSeries2.XValueType = ChartValueTypes.String;
            BarXYSeries2.YValueType = ChartValueTypes.Int32;
            BarXYSeries2.PaletteCustomColors = new Color[] { };
            BarXYSeries2.ShowLabelAsValue = true;
            BarXYSeries2.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, " +
                    "EmptyPointValue=Average, ColumnLabelStyle=Horizontal, " +
                    "DrawSideBySide=Auto, PointWidth=0.8";
            BarXYSeries2.LegendText = LC.Localizer["StdReports.ChEventCntSeries"];

            // Plotted against AxisY2, whose lower bound is fixed at zero below.
            BarXYSeries2.YAxisType = AxisType.Secondary;
            // Add series on the chart control
            ChartView.Series.Add(BarXYSeries2);
            // Create and setting legend

            Legend Legend = new Legend();
            Legend.Name = "Default";
            Legend.DockInsideChartArea = false;
            Legend.LegendStyle = LegendStyle.Row;
            Legend.AutoFitText = false;
            Legend.AutoFitMinFontSize = 5;
            Legend.BackColor = Color.Transparent;
            Legend.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point);
            Legend.Docking = LegendDocking.Bottom;
            ChartView.Legends.Add(Legend);

            Legend.Position.X = 13.50063500000000f;
            Legend.Position.Y = 92.09201000000000f;
            Legend.Position.Width = 70.30093f;
            Legend.Position.Height = 4.96898f;
            // Turning Auto off keeps the manual position above instead of automatic layout.
            Legend.Position.Auto = false;

            // Create and setting chart area
            ChartArea ChartArea1 = new ChartArea();
            ChartArea1.ShadowColor = Color.Transparent;
            ChartArea1.BackColor = System.Drawing.Color.OldLace;
            ChartArea1.BackGradientType = GradientType.TopBottom;
            ChartArea1.BackGradientEndColor = System.Drawing.Color.White;
            ChartArea1.BorderColor = Color.FromArgb(64, 64, 64, 64);
            ChartArea1.Name = "Default";
            ChartView.ChartAreas.Add(ChartArea1);
            // Primary Y axis properties
            ChartArea1.AxisY.Title = LC.Localizer["StdReports.AxisTimeH"];
            ChartArea1.AxisY.LineColor = Color.FromArgb(64, 64, 64, 64);
            ChartArea1.AxisY.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
            ChartArea1.AxisY.LabelStyle.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point);
            // Secondary Y axis properties
            ChartArea1.AxisY2.LabelsAutoFitStyle = LabelsAutoFitStyle.WordWrap;
            ChartArea1.AxisY2.LabelsAutoFit = false;
            ChartArea1.AxisY2.Title = LC.Localizer["StdReports.AxisEventCnt"];
            // StartFromZero is off, but the explicit Minimum of 0 still pins the count axis to
            // zero.
            ChartArea1.AxisY2.StartFromZero = false;
            ChartArea1.AxisY2.Minimum = 0.0d;
            ChartArea1.AxisY2.Crossing = 0.0d;
            ChartArea1.AxisY2.MajorGrid.LineColor = Color.Gray;
            ChartArea1.AxisY2.MinorGrid.LineColor = Color.Gainsboro;
            ChartArea1.AxisY2.MinorGrid.Disabled = false;
            ChartArea1.AxisY2.MinorTickMark.Disabled = false;

            // Primary X axis properties
            ChartArea1.AxisX.LineColor = Color.FromArgb(64, 64, 64, 64);
            ChartArea1.AxisX.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
            // Create a strip and set the properties
            StripLine StripLine2 = new StripLine();
            StripLine2.BackColor = Color.FromArgb(224, 224, 224); // light gray
            ChartArea1.AxisX.StripLines.Add(StripLine2);
            ChartArea1.AxisX.LabelStyle.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point);

            ChartArea1.Position.X = 0.77860534f;
            ChartArea1.Position.Y = 1.51537940f;
            ChartArea1.Position.Width = 97.74311f;
            ChartArea1.Position.Height = 90.48663f;
            // The area spans Y 1.515 to about 92.00 (1.515 + 90.487), ending just above the legend
            // that starts at Y 92.09.
            ChartArea1.Position.Auto = false;
            // 3D
            ChartArea1.Area3DStyle.RightAngleAxes = false;
            ChartArea1.Area3DStyle.Clustered = true;
            ChartArea1.Area3DStyle.Perspective = 10;
            ChartArea1.Area3DStyle.XAngle = 15;
            ChartArea1.Area3DStyle.YAngle = 10;
            ChartArea1.Area3DStyle.WallWidth = 0;

            ChartView.BorderSkin.SkinStyle = BorderSkinStyle.Emboss;

            Controls.Add(ChartView);
            // Index 0 puts the chart at the top of the z-order, so it draws over other controls
            // where they overlap.
            Controls.SetChildIndex(ChartView, 0);
        }

        /// <summary>
        /// Заполняет таблицу данными.
        /// Должна вызываться при активации страницы, на которой расположен отчет.
        /// Может вызываться явно
        /// </summary>
        public override bool InitContent()
        {
            // Precondition: DataSet must be assigned, otherwise mDataSet is null and this line
            // throws.
            ChartView.DataSource = mDataSet.ChartTable;
            ChartView.DataBind();

            SetReportTitle();

            // Always reports success; failures show up only as exceptions.
            return true;
        }

        /// <summary>
        /// Метод локализации.
        /// </summary>
        public override void Localize()
        {
            // With no localizer the header keeps the description name set in InitializeComponent.
            if (LC.Localizer != null)
            {
                RrtPoHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
            }
        }
        #endregion Methods
    }
}
