/*
 * Shows a report as a chart: one line or step-line series per selected parameter, plotted over
 * time below a header that carries the period and the vehicle name. Each constructor builds the
 * designer controls, attaches the header, localizes it, and then builds the chart in code.
 * ChartBuilder must run after InitializeComponent because it sizes the chart from the header's
 * height. SetContent takes the parameters, fills the header and rebuilds the series. InitContent
 * binds the chart to the DataSet's ChartTable, whose columns must match the series' member names
 * "Time" and "par{Index}".
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Dundas.Charting.WinControl;
using FentaTo;

namespace Torlafen.Reports
{
    /// <summary>
    /// Report content window of chart type that shares mParams, mDataSet and ChartView between its
    /// setup, series and binding methods.
    /// </summary>
    public class RzzipPoChart : ReportContent, ILocalizable, IFormInitialize
    {
        #region FIELDS
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Last parameters passed to SetContent; null until then, which SetReportTitle allows for.
        /// </summary>
        private RzzipPoParamsObj mParams;
        private RepHeader RzzipPoHead;
        /// <summary>
        /// Source of ChartTable; it must be assigned through DataSet before InitContent runs.
        /// </summary>
        private RzzipPoDataSet mDataSet;

        #endregion

        /// <summary>
        /// Constructor of RzzipPoChart
        /// </summary>
        public RzzipPoChart()
        {
            InitializeComponent();
            // Header can only be assigned here, because RzzipPoHead is created inside
            // InitializeComponent.
            Header = RzzipPoHead;
            Localize();
            // ChartBuilder reads RzzipPoHead.Height and the form Size, so it must come after
            // InitializeComponent.
            ChartBuilder();
        }

        /// <summary>
        /// Конструктор RzzipPoChart с откреплением от родительского окна
        /// </summary>
        /// <param name="parent"></param>
        public RzzipPoChart(FBaseDockReport parent) : base(parent, ContentType.Chart)
        {
            InitializeComponent();
            Header = RzzipPoHead;
            Localize();
            ChartBuilder();
        }

        /// <summary>
        /// Убить компоненты
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only when it exists and the call comes from Dispose rather
            // than a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region PROPERTIES

        /// <summary>
        /// Свойство: набор данных
        /// </summary>
        public RzzipPoDataSet DataSet
        {
            get { return mDataSet; }
            set { mDataSet = value; }
        }

        /// <summary>
        /// Свойство: параметры
        /// </summary>
        public RzzipPoParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }        

        #endregion

        #region override methods

        /// <summary>
        /// Leaves the chart and header as they are; nothing is cleared.
        /// </summary>
        public override void ClearContent()
        {
        }
        
        public override void SetContent(IReportParameters param)
        {
            // A null argument returns early and keeps the previous header, series and title.
            if (param == null)
                return;
            // The cast throws InvalidCastException if another IReportParameters type is passed.
            mParams = (RzzipPoParamsObj)param;
            // ToLocalTime treats DateTimeKind.Unspecified values as UTC, so the header shows local
            // times.
            RzzipPoHead.DateFrom = mParams.DateStart.ToLocalTime();
            RzzipPoHead.DateTo = mParams.DateStop.ToLocalTime();
            RzzipPoHead.MainName = mParams.VehicleName;
            // Series must exist before DataBind so that each one finds its X and Y columns in the
            // current DataSource.
            AddSeries();
            ChartView.DataBind();
            SetReportTitle();
        }

        #endregion

        #region INITIALIZATION

        /// <summary>
        /// инициализация компонентов
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RzzipPoChart));
            this.RzzipPoHead = new Torlafen.Reports.RepHeader();
            this.SuspendLayout();
            // 
            // RzzipPoHead 
            
            this.RzzipPoHead.DateFrom = new System.DateTime(0);
            this.RzzipPoHead.DateTo = new System.DateTime(0);
            this.RzzipPoHead.Dock =System.Windows.Forms.DockStyle.Top;
            this.RzzipPoHead.Location = new System.Drawing.Point(0, 29);
            this.RzzipPoHead.Name = "RzzipPoHead";
            this.RzzipPoHead.Size = new System.Drawing.Size(741, 71);
            this.RzzipPoHead.TabIndex = 3;
            this.RzzipPoHead.MainDescName = "Pojazd";
            // 
            // RzzipPoChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(741, 682);
            this.Controls.Add(this.RzzipPoHead);
            this.Icon = Torlafen.Reports.Properties.Resources.Graph16;
            this.Name = "RzzipPoChart";
            this.Controls.SetChildIndex(this.RzzipPoHead, 0);
            this.ResumeLayout(false);
        }
        /// <summary>
        /// создаем графики
        /// </summary>
        private void ChartBuilder()
        {
            this.ChartView = new Chart();
            this.ChartView.Palette = Dundas.Charting.WinControl.ChartColorPalette.Pastel;
            this.ChartView.BackColor = Color.MintCream;
            // Vertical offset below the header plus a 10 px gap; with the designer height of 71
            // the chart starts at y = 81.
            int i = (RzzipPoHead.Height + 10);
            // Leaves a 10 px margin on each side and 40 px under the chart, and the anchors then
            // keep these margins when the form resizes.
            this.ChartView.Size = new Size(Size.Width-20,Size.Height-i-40);
            this.ChartView.Location = new Point(10, i);
            this.ChartView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.ChartView.BackGradientType = GradientType.TopBottom;
            this.ChartView.BorderLineColor = Color.Green;
            this.ChartView.BorderLineWidth = 2;
            this.ChartView.BorderLineStyle = ChartDashStyle.Solid;
            this.ChartView.AlwaysRecreateHotregions = true;
            //legend
            Legend legend = new Legend();
            legend.Name = "Default";
            legend.DockInsideChartArea = false;
            legend.AutoFitText = false;
            legend.LegendStyle = LegendStyle.Row;
            legend.AutoFitMinFontSize = 5;
            legend.BackColor = Color.Transparent;
            legend.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point);            
            legend.Docking = Dundas.Charting.WinControl.LegendDocking.Bottom;
            ChartView.Legends.Add(legend);
            // Position values are percentages of the chart, and Auto is off, so the legend stays
            // in a fixed band from Y 92.09 to about 97.06.
            legend.Position.X = 13.500635F;
            legend.Position.Y = 92.09201F;
            legend.Position.Width = 70.30093F;
            legend.Position.Height = 4.96898F;
            legend.Position.Auto = false;
            //chp_ChartArea
            ChartArea chp_ChartArea = new ChartArea();
            // The name "Default" is what the double-click handler uses to find this area, so it
            // must not be renamed on its own.
            chp_ChartArea.Name = "Default";
            chp_ChartArea.BackColor = Color.FromArgb(235,250,255);
            chp_ChartArea.BorderColor = Color.FromArgb(64, 64, 64, 64);
            chp_ChartArea.BackGradientType = GradientType.TopBottom;
            chp_ChartArea.BackGradientEndColor = Color.White;
            chp_ChartArea.ShadowColor = System.Drawing.Color.Transparent;            
            ChartView.ChartAreas.Add(chp_ChartArea);
            //Y
            chp_ChartArea.AxisY.LabelsAutoFitStyle = LabelsAutoFitStyle.WordWrap; 
            chp_ChartArea.AxisY.LineColor = Color.FromArgb(64, 64, 64, 64);
            // With StartFromZero off, the fixed Minimum of 0 still pins the bottom of the primary
            // Y axis to zero.
            chp_ChartArea.AxisY.StartFromZero = false;
            chp_ChartArea.AxisY.Minimum = 0;
            chp_ChartArea.AxisY.Crossing = 0;
            chp_ChartArea.AxisY.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
            chp_ChartArea.AxisY.MajorGrid.Enabled = true;
            chp_ChartArea.AxisY.MinorTickMark.Disabled = false;
            chp_ChartArea.AxisY.LabelStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point);
            chp_ChartArea.AxisY.ScaleBreakStyle.StartFromZero = AutoBool.False;
            chp_ChartArea.AxisY.ScaleBreakStyle.BreakLineType = BreakLineType.None;
            chp_ChartArea.CursorY.UserEnabled = true;
            chp_ChartArea.CursorY.UserSelection = true;
            chp_ChartArea.CursorY.AutoScroll = true;
            chp_ChartArea.AxisY.View.Zoomable = true;
            chp_ChartArea.AxisY.ScrollBar.PositionInside = true;
            //X
            chp_ChartArea.AxisX.LabelsAutoFitStyle = LabelsAutoFitStyle.IncreaseFont | 
                LabelsAutoFitStyle.DecreaseFont | LabelsAutoFitStyle.WordWrap;
            chp_ChartArea.AxisX.LabelsAutoFit = false;
            // Labels are formatted as dates because every series sets XValueType to DateTime.
            chp_ChartArea.AxisX.LabelStyle.Format = "yyyy-MM-dd HH:mm";
            chp_ChartArea.AxisX.LineColor = Color.FromArgb(64, 64, 64, 64);
            chp_ChartArea.AxisX.StartFromZero = false;
            chp_ChartArea.AxisX.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
            chp_ChartArea.AxisX.MajorGrid.Enabled = true;
            StripLine ssl1 = new StripLine();
            ssl1.BackColor = Color.FromArgb(224, 224, 224);
            chp_ChartArea.AxisX.StripLines.Add(ssl1);
            chp_ChartArea.AxisX.LabelStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point);
            chp_ChartArea.AxisX.LabelStyle.IntervalOffset = 0;
            chp_ChartArea.CursorX.UserEnabled = true;
            chp_ChartArea.CursorX.UserSelection = true;
            chp_ChartArea.CursorX.AutoScroll = true;
            // A cursor selection on X is made in whole minutes.
            chp_ChartArea.CursorX.IntervalType = DateTimeIntervalType.Minutes;
            chp_ChartArea.AxisX.View.Zoomable = true;
            chp_ChartArea.AxisX.ScrollBar.PositionInside = true;
            // Y2
            chp_ChartArea.AxisY2.LabelsAutoFitStyle = LabelsAutoFitStyle.WordWrap;
            chp_ChartArea.AxisY2.LabelsAutoFit = false;
            chp_ChartArea.AxisY2.StartFromZero = false;
            // The secondary Y axis has a fixed range of 0 to 32 and is used by the series chosen
            // in AddSeries's first switch.
            chp_ChartArea.AxisY2.Maximum = 32;
            chp_ChartArea.AxisY2.Minimum = 0;
            chp_ChartArea.AxisY2.Crossing = 0;
            chp_ChartArea.AxisY2.MajorGrid.LineColor = Color.Gray;
            chp_ChartArea.AxisY2.MinorGrid.LineColor = Color.Gainsboro;
            chp_ChartArea.AxisY2.MinorGrid.Disabled = false;
            chp_ChartArea.AxisY2.MinorTickMark.Disabled = false;


            // The plot area runs from 1.52 to about 92.00 percent in height, just above the legend
            // band that starts at 92.09.
            chp_ChartArea.Position.X = 0.77860534F;
            chp_ChartArea.Position.Y = 1.5153794F;
            chp_ChartArea.Position.Width = 97.74311F;
            chp_ChartArea.Position.Height = 90.48663F;
            chp_ChartArea.Position.Auto = false;
            chp_ChartArea.Area3DStyle.RightAngleAxes = false;
            chp_ChartArea.Area3DStyle.Clustered = true;
            chp_ChartArea.Area3DStyle.Perspective = 10;
            chp_ChartArea.Area3DStyle.XAngle = 15;
            chp_ChartArea.Area3DStyle.YAngle = 10;
            chp_ChartArea.Area3DStyle.WallWidth = 0;
            this.ChartView.BorderSkin.SkinStyle = BorderSkinStyle.Emboss;
        // Double-clicking undoes any zoom made with the cursors that are enabled above.
        this.ChartView.DoubleClick += new System.EventHandler(this.ChartView_DoubleClick);
            this.Controls.Add(this.ChartView);
            // Index 0 brings the chart to the front of the z-order.
            this.Controls.SetChildIndex(this.ChartView, 0);
        }
        #endregion

        // ReSharper disable InconsistentNaming
        /// <summary>
        /// двоной щелчок
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChartView_DoubleClick(object sender, EventArgs e)
        {
            // zoom reset
            this.ChartView.ChartAreas["Default"].AxisX.View.ZoomReset();
            // Both axes are reset, because zooming is enabled on X and on the primary Y axis.
            this.ChartView.ChartAreas["Default"].AxisY.View.ZoomReset();
        }
        // ReSharper restore InconsistentNaming

        private void AddSeries()
        {

            this.ChartView.SuspendLayout();
            // Existing series are removed so that repeated SetContent calls do not add duplicates.
            if(this.ChartView.Series.Count>0)
                this.ChartView.Series.Clear();
            foreach (ParameterObj par in mParams.ParamList)
            {
                Dundas.Charting.WinControl.Series series = new Series();
                // The name is also the Y column name set below; for example, Index 3 gives "par3",
                // which ChartTable must contain.
                series.Name = string.Format("par{0}", par.Index);
                series.XValueType = ChartValueTypes.DateTime;
                series.YValueType = ChartValueTypes.Auto;
                series.PaletteCustomColors = new Color[] { };
                // Picks the axis by parameter type: for example, Temper goes to Secondary, while
                // Digital, which has no case here, falls to Primary.
                switch (par.ParamType)
                {
                    case ParamTypes.Analog:
                    case ParamTypes.Count:
                    case ParamTypes.MeasuringTool:
                    case ParamTypes.Amortizator:
                    case ParamTypes.Rails:
                    case ParamTypes.Consumpt:
                    case ParamTypes.PlatformSpeedRailStatus:
                    case ParamTypes.Turnover:
                        series.YAxisType = AxisType.Primary;
                        break;
                    case ParamTypes.Temper:
                    case ParamTypes.BrakeSpeedCounter:
                    case ParamTypes.Frequency:
                    case ParamTypes.StopFlag:
                    case ParamTypes.PaymentCounter:
                    case ParamTypes.GeoZone:
                        series.YAxisType = AxisType.Secondary;
                        break;
                    default:
                        series.YAxisType = AxisType.Primary;
                        break;
                }
                
                series.ValueMemberX = "Time";
                series.ValueMembersY = series.Name;
                // Picks the drawing style on its own: Temper is drawn as a Line on the secondary
                // axis, and Digital or GeoZone as a StepLine.
                switch (par.ParamType)
                {
                    case ParamTypes.Analog:
                    case ParamTypes.Count:
                    case ParamTypes.MeasuringTool:
                    case ParamTypes.Amortizator:
                    case ParamTypes.Temper:
                    case ParamTypes.Rails:
                    case ParamTypes.Consumpt:
                    case ParamTypes.PlatformSpeedRailStatus:
                    case ParamTypes.Turnover:
                        // ChartType is set from the enum's name as a string.
                        series.ChartType = SeriesChartType.Line.ToString();
                        break;
                    case ParamTypes.Digital:
                    case ParamTypes.BrakeSpeedCounter:
                    case ParamTypes.StopFlag:
                    case ParamTypes.PaymentCounter:
                    case ParamTypes.GeoZone:
                        series.ChartType = SeriesChartType.StepLine.ToString();
                        break;
                    default:
                        series.ChartType = SeriesChartType.Line.ToString();
                        break;
                }
                    
                series.BorderWidth = 2;
                // Empty points are drawn at zero, which stops the lines from breaking.
                series.CustomAttributes = "EmptyPointValue=Zero";
                series.LegendText = par.Name;
                ChartView.Series.Add(series);
            }
            this.ChartView.ResumeLayout();
        }
        private void SetReportTitle()
        {
            // Uses an empty vehicle name when InitContent runs before any SetContent has set
            // mParams.
            ReportTitle = string.Format("{0} {1}", LC.Localizer["StdReports.RZZIP_PO_Label"],
                mParams?.VehicleName ?? "");
        }
        public override bool InitContent()
        {
            // Throws NullReferenceException if DataSet was never assigned.
            ChartView.DataSource = mDataSet.ChartTable;
            ChartView.DataBind();
            SetReportTitle();
            return true;
        }
        public override void Localize()
        {
            // Without a localizer the header keeps the designer's default caption.
            if (LC.Localizer != null)
            {
                RzzipPoHead.MainDescName = LC.Localizer["StdReports.Vehicle"];
            }
        }
    }
}
