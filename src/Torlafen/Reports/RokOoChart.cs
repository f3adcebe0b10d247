/*
 * Shows the rok_oo report as a 3D column chart with two series under a date header, with one
 * category per measure object name (MoName). Each constructor builds the header, localizes it and
 * then creates the chart in code, so the chart can be placed from the finished header. The owning
 * form then sets DataSet and calls InitContent, which binds the chart to the data set's ChartTable
 * and sets the title. After that it calls SetContent with the report parameters, which fills the
 * header dates and binds again.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using DevComponents.DotNetBar;
using Dundas.Charting.WinControl;
using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.DBTools;
using Torlafen.LangTools;
using FentaTo.Log;

namespace Torlafen.Reports
{
    /// <summary>
    /// Wykres raportu rok_oo
    /// </summary>
    public class RokOoChart : ReportContent, ILocalizable, IFormInitialize
    {
        #region Components
        private IContainer components;
        #endregion
        #region Private Data
        /// <summary>
        /// Holds the parameters from the last SetContent call that had a non-null argument; Params
        /// can also set it.
        /// </summary>
        private RokOoParamsObj mParams;
        /// <summary>
        /// Created in InitializeComponent and given to the base Header property by each
        /// constructor.
        /// </summary>
        private RepHeader RokOoHead;
        /// <summary>
        /// Source of ChartTable; it must be set before InitContent, which reads it without a null
        /// check.
        /// </summary>
        private RokOoDataSet mDataSet;
        #endregion

        #region Construction
        /// <summary>
        /// Konstruktor bez parametrow dla TreeView
        /// </summary>
        public RokOoChart()
        {
            InitializeComponent();
            Header = RokOoHead;
            // Localize replaces the designer's MainDescName with the localized label when a
            // localizer exists.
            Localize();
            // ChartBuilder runs last because it offsets the chart by RokOoHead's height and sizes
            // it from this control, and both are set in InitializeComponent.
            ChartBuilder();
        }
        /// <summary>
        /// Constructor used by the report form; it passes ContentType.Chart to the base
        /// constructor.
        /// </summary>
        public RokOoChart(FBaseDockReport parent)
            : base(parent, ContentType.Chart)
        {
            InitializeComponent();
            Header = RokOoHead;
            Localize();
            ChartBuilder();
        }
        /// <summary>
        /// Usuniecie komponentow
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Properties
        /// <summary>
        /// Ustaw/odczytaj dane dla wykresu
        /// </summary>
        public RokOoDataSet DataSet
        {
            get { return mDataSet; }
            set { mDataSet = value; }
        }
        /// <summary>
        /// Ustaw/odczytaj parametry raportu
        /// </summary>
        public RokOoParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }
        #endregion

        #region Overridden methods
        /// <summary>
        /// Wyczysc daneRokOo
        /// </summary>
        public override void ClearContent()
        {
        }

        public override void SetContent(IReportParameters param)
        {
            // A null parameter leaves the header, the stored params and the binding as they were.
            if (param == null) return;
            // The cast throws InvalidCastException for any other IReportParameters type.
            mParams = (RokOoParamsObj)param;
            // The header shows the local-time form of the dates; DateTime.ToLocalTime treats
            // Unspecified values as UTC.
            RokOoHead.DateFrom = mParams.DateStart.ToLocalTime();
            RokOoHead.DateTo = mParams.DateStop.ToLocalTime();
            RokOoHead.MainName = string.Empty;
            // Binds again so the chart shows the current DataSource after the parameters change.
            ChartView.DataBind();
        }

        #endregion

        #region Painters
        /// <summary>
        /// Budowanie komponentow
        /// </summary>
        private void InitializeComponent()
        {
            this.RokOoHead = new Torlafen.Reports.RepHeader();
            this.SuspendLayout();
            // 
            // RokOoHead
            // 
            this.RokOoHead.BackColor = System.Drawing.Color.White;
            this.RokOoHead.DateFrom = ((System.Nullable<System.DateTime>)(new System.DateTime(((long)(0)))));
            this.RokOoHead.DateTo = ((System.Nullable<System.DateTime>)(new System.DateTime(((long)(0)))));
            this.RokOoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RokOoHead.Location = new System.Drawing.Point(0, 0);
            this.RokOoHead.MainDescName = "Jednostka";
            this.RokOoHead.Name = "RokOoHead";
            this.RokOoHead.Size = new System.Drawing.Size(739, 79);
            this.RokOoHead.TabIndex = 3;
            // 
            // RokOoChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(739, 682);
            this.Controls.Add(this.RokOoHead);
            this.Icon = Properties.Resources.Graph16;
            this.Name = "RokOoChart";
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Komponent wykresu
        /// </summary>
        private void ChartBuilder()
        {
            this.ChartView = new Dundas.Charting.WinControl.Chart();
            //
            //  Application pallete
            //
            this.ChartView.Palette = ChartColorPalette.SemiTransparent;
            //
            //  Colors and Size
            //
            this.ChartView.BackColor = Color.FromArgb(243, 223, 193);
            // With the designer header height of 79, the chart starts at y = 89, a 10-pixel gap
            // below the header. The height subtracts that offset plus a 40-pixel bottom margin,
            // and the width keeps 10 pixels on each side.
            int top_height = RokOoHead.Height + 10;
            this.ChartView.Size = new System.Drawing.Size(this.Size.Width - 20, this.Size.Height - top_height - 40);
            this.ChartView.Location = new System.Drawing.Point(10, top_height);
            // Anchoring all four sides keeps these margins when the control is resized.
            this.ChartView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            //
            //  Border settings
            //
            this.ChartView.BackGradientType = GradientType.TopBottom;
            this.ChartView.BorderLineColor = Color.FromArgb(181, 64, 1);
            this.ChartView.BorderLineWidth = 2;
            this.ChartView.BorderLineStyle = ChartDashStyle.Solid;
            //
            //  preferencje
            //
            this.ChartView.AlwaysRecreateHotregions = true;
            //
            //  Setup data series
            //
            Series s1 = new Series();
            // Both series take their categories from the MoName column. This one plots EventTime
            // as doubles on the primary Y axis with one-decimal (F1) labels; the column names are
            // resolved when DataBind runs.
            s1.Name = "EventTime";
            s1.ValueMemberX = "MoName";
            s1.ValueMembersY = "EventTime";
            s1.XValueType = ChartValueTypes.String;
            s1.YValueType = ChartValueTypes.Double;
            s1.PaletteCustomColors = new System.Drawing.Color[] {
            };
            s1.LabelFormat = "F1";
            s1.ShowLabelAsValue = true;
            // The custom attribute string sets cylinder drawing, side-by-side columns and a 0.8
            // point width. EmptyPointValue=Average fills missing points with an average value.
            s1.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
            s1.LegendText = LC.Localizer["StdReports.ChEventTimeSeries"];
            s1.YAxisType = AxisType.Primary;
            ChartView.Series.Add(s1);

            Series s2 = new Series();
            // The event count (EventCnt, Int32) goes on the secondary Y axis, so its scale is
            // separate from the time axis of EventTime.
            s2.Name = "EventCnt";
            s2.ValueMemberX = "MoName";
            s2.ValueMembersY = "EventCnt";
            s2.XValueType = ChartValueTypes.String;
            s2.YValueType = ChartValueTypes.Int32;
            s2.PaletteCustomColors = new System.Drawing.Color[] {
            };
            s2.ShowLabelAsValue = true;
            s2.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
            s2.LegendText = LC.Localizer["StdReports.ChEventCntSeries"];
            s2.YAxisType = AxisType.Secondary;
            ChartView.Series.Add(s2);

            //
            //  Legend
            //
            Legend l1 = new Legend();
            l1.Name = "Default";
            l1.DockInsideChartArea = false;
            l1.LegendStyle = LegendStyle.Row;
            l1.AutoFitText = false;
            l1.AutoFitMinFontSize = 5;
            l1.BackColor = Color.Transparent;
            l1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            l1.Docking = LegendDocking.Bottom;
            // Position.Auto = false at the end makes the chart keep the fixed X, Y, Width and
            // Height set here. This places the row-style legend in the bottom strip.
            ChartView.Legends.Add(l1);
            l1.Position.X = 13.500635F;
            l1.Position.Y = 92.09201F;
            l1.Position.Width = 70.30093F;
            l1.Position.Height = 4.96898F;
            l1.Position.Auto = false;



            //
            //  Chart Area
            //
            ChartArea a1 = new ChartArea();
            a1.ShadowColor = Color.Transparent;
            a1.BackColor = Color.OldLace;
            a1.BackGradientType = GradientType.TopBottom;
            a1.BackGradientEndColor = Color.White;
            a1.BorderColor = Color.FromArgb(64, 64, 64, 64);
            a1.Name = "Default";
            ChartView.ChartAreas.Add(a1);
            //
            //  Brush Y Axis
            //
            a1.AxisY.Title = LC.Localizer["StdReports.AxisTimeH"];
            a1.AxisY.LineColor = Color.FromArgb(64, 64, 64, 64);
            a1.AxisY.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
            a1.AxisY.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            a1.AxisY2.LabelsAutoFitStyle = LabelsAutoFitStyle.WordWrap;
            a1.AxisY2.LabelsAutoFit = false;
            a1.AxisY2.Title = LC.Localizer["StdReports.AxisEventCnt"];
            // StartFromZero is off, but Minimum and Crossing are fixed at 0, so the count axis
            // still begins at zero.
            a1.AxisY2.StartFromZero = false;
            a1.AxisY2.Minimum = 0;
            a1.AxisY2.Crossing = 0;
            a1.AxisY2.MajorGrid.LineColor = Color.Gray;
            a1.AxisY2.MinorGrid.LineColor = Color.Gainsboro;
            a1.AxisY2.MinorGrid.Disabled = false;
            a1.AxisY2.MinorTickMark.Disabled = false;

            //
            //  Brush X Axis
            //
            a1.AxisX.LineColor = Color.FromArgb(64, 64, 64, 64);
            a1.AxisX.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
            StripLine st1 = new StripLine();
            st1.BackColor = Color.FromArgb(224, 224, 224);
            // Adds a light gray strip line to the X axis.
            a1.AxisX.StripLines.Add(st1);
            a1.AxisX.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            //
            //  Size
            //
            a1.Position.X = 0.77860534F;
            a1.Position.Y = 1.5153794F;
            a1.Position.Width = 97.74311F;
            a1.Position.Height = 90.48663F;
            a1.Position.Auto = false;
            //
            //  Bars 3D
            //
            a1.Area3DStyle.RightAngleAxes = false;
            a1.Area3DStyle.Clustered = true;
            a1.Area3DStyle.Perspective = 10;
            a1.Area3DStyle.XAngle = 15;
            a1.Area3DStyle.YAngle = 10;
            a1.Area3DStyle.WallWidth = 0;
            //
            //  Border Skin
            //
            this.ChartView.BorderSkin.SkinStyle = BorderSkinStyle.Emboss;
            this.Controls.Add(this.ChartView);
            // Index 0 in Controls puts the chart at the front of the z-order, in front of the
            // header added earlier.
            this.Controls.SetChildIndex(this.ChartView, 0);
        }
        #endregion

        #region IFormInitialize Members
        /// <summary>
        /// Parametry inicjalizacji kontrolki
        /// </summary>
        /// <returns>True jesli przebiegła bez bledow</returns>
        public override bool InitContent()
        {
            // Throws NullReferenceException when DataSet has not been set; otherwise it always
            // returns true.
            ChartView.DataSource = mDataSet.ChartTable;
            ChartView.DataBind();
            ReportTitle = LC.Localizer["StdReports.ROK_OO_Label"];
            return true;
        }
        #endregion
        #region ILocalizable members
        /// <summary>
        /// Lokalizacja okienka do panujacego jezyka
        /// </summary>
        public override void Localize()
        {
            // Without a localizer, the designer text stays in MainDescName.
            if (LC.Localizer != null)
            {

                RokOoHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
            }
        }
        #endregion
    }
}
