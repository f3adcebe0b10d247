using System;
using System.Drawing;
using System.Windows.Forms;
using Dundas.Charting.WinControl;

namespace Torlafen.Reports
{
    /// <summary>
    /// Wykres
    /// </summary>
    public class RsltPoChart : ReportContent, Torlafen.LangTools.ILocalizable, Torlafen.Plugins.IFormInitialize
    {
        private System.ComponentModel.IContainer components;
        private RsltPoParamsObj mParams;
        private RepHeader RsltPoHead;
        private RsltPoDataSet mDataSet;

        #region Construction: RsltPoChart()

        public RsltPoChart() : base()
        {
            this.InitializeComponent();

            //Icon
            this.Icon = Torlafen.Reports.Properties.Resources.Graph16;

            this.Header = RsltPoHead;
            this.Localize();

            ChartBuilder();
        }
        #endregion

        #region #RsltPoChart(parent)

        public RsltPoChart(FBaseDockReport parent)
            : base(parent, ContentType.Chart)
        {
            this.InitializeComponent();

            //Icon
            this.Icon = Torlafen.Reports.Properties.Resources.Graph16;

            this.Header = RsltPoHead;
            this.Localize();

            ChartBuilder();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Property: MainChart

        /// <summary>
        /// Zwraca referencje do głównego wykresu 
        /// </summary>
        public Dundas.Charting.WinControl.Chart MainChart
        {
            get { return ChartView; }
        }
        #endregion

        #region Property: DataSet

        public RsltPoDataSet DataSet
        {
            set { mDataSet = value; }
            get { return mDataSet; }
        }

        #endregion

        #region Property: Params

        public RsltPoParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }
        #endregion

        #region Set/Clear: Content
        /*--------------------------------------------------------------------*/
        /* OPIS: Czyszczenie zawartości raportu                               */
        /*--------------------------------------------------------------------*/
        /*--------------------------------------------------------------------*/
        public override void ClearContent()
        {
        }
        /*--------------------------------------------------------------------*/
        /* OPIS: Wypełnienie zawartości raportu                              */
        /*--------------------------------------------------------------------*/
        /*------------------------------------------------------------------11*/
        public override void SetContent(Torlafen.Kernel.IReportParameters param)
        {
            if (param == null) return;

            mParams = (RsltPoParamsObj)param;

            //Nagłówek
            RsltPoHead.DateFrom = mParams.DateStart.ToLocalTime();
            RsltPoHead.DateTo = mParams.DateStop.ToLocalTime();
            RsltPoHead.MainName = mParams.VehicleName;

            ChartView.DataBind();
        }
        #endregion

        #region Private section

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RsltPoChart));
            this.RsltPoHead = new Torlafen.Reports.RepHeader();
            this.SuspendLayout();
            // 
            // RsltPoHead
            // 
            this.RsltPoHead.DateFrom = new System.Nullable<System.DateTime>(new System.DateTime(((long)(0))));
            this.RsltPoHead.DateTo = new System.Nullable<System.DateTime>(new System.DateTime(((long)(0))));
            this.RsltPoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RsltPoHead.Location = new System.Drawing.Point(0, 29);
            this.RsltPoHead.Name = "RsltPoHead";
            this.RsltPoHead.Size = new System.Drawing.Size(741, 71);
            this.RsltPoHead.TabIndex = 3;
            this.RsltPoHead.MainDescName = "Pojazd";
            // 
            // RsltPoChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(741, 682);
            this.Controls.Add(this.RsltPoHead);
            this.Icon = global::Torlafen.Reports.Properties.Resources.Graph16;
            this.Name = "RsltPoChart";
            this.Controls.SetChildIndex(this.RsltPoHead, 0);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Tworzy wykres poziomow paliwa 
        /// </summary>
        private void ChartBuilder()
        {
            ChartView = new Dundas.Charting.WinControl.Chart();
            ChartView.Palette = ChartColorPalette.BrightPastel;
            ChartView.BackColor = Color.FromArgb(243, 223, 193);
            
            ChartView.BorderLineWidth = 2;
            ChartView.BorderLineStyle = ChartDashStyle.Solid;
            
            int y = RsltPoHead.Height + 10;
            ChartView.Size = new Size(base.Size.Width - 20, base.Size.Height - y - 40);
            ChartView.Location = new Point(10, y);
            ChartView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            ChartView.BackGradientType = GradientType.TopBottom;
            ChartView.BorderLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(64)))), ((int)(((byte)(1)))));
            ChartView.AlwaysRecreateHotregions = true;

            #region LevelSeries
            //Serie
            Series LevelSeries = new Series();
            LevelSeries.Name = "LevelSeries";
            LevelSeries.ValueMemberX = "start";
            LevelSeries.ValueMembersY = "levelStart";
            LevelSeries.XValueType = ChartValueTypes.String;
            LevelSeries.YValueType = ChartValueTypes.Double;
            LevelSeries.PaletteCustomColors = new System.Drawing.Color[0];
            LevelSeries.LabelFormat = "F1";
            LevelSeries.ShowLabelAsValue = true;
            LevelSeries.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
            LevelSeries.LegendText = Torlafen.LangTools.LC.Localizer["StdReports.ChLevelSeries"];
            ChartView.Series.Add(LevelSeries);
            #endregion

            #region TankSeries
            //Serie
            Series TankSeries = new Series();
            TankSeries.Name = "TankSeries";
            TankSeries.ValueMemberX = "start";
            TankSeries.ValueMembersY = "changeVal";
            TankSeries.XValueType = ChartValueTypes.String;
            TankSeries.YValueType = ChartValueTypes.Double;
            TankSeries.PaletteCustomColors = new System.Drawing.Color[0];
            TankSeries.LabelFormat = "F1";
            TankSeries.ShowLabelAsValue = true;
            TankSeries.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
            TankSeries.LegendText = Torlafen.LangTools.LC.Localizer["StdReports.ChTankSeries"];
            ChartView.Series.Add(TankSeries);
            #endregion

            //Legenda
            Legend DefaultLegend = new Legend();
            DefaultLegend.Name = "Default";
            DefaultLegend.DockInsideChartArea = false;
            DefaultLegend.LegendStyle = LegendStyle.Row;
            DefaultLegend.AutoFitText = false;
            DefaultLegend.AutoFitMinFontSize = 5;
            DefaultLegend.BackColor = Color.Transparent;
            DefaultLegend.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point);
            DefaultLegend.Docking = LegendDocking.Bottom;
            ChartView.Legends.Add(DefaultLegend);
            DefaultLegend.Position.X = 13.500635F;
            DefaultLegend.Position.Y = 92.09201F;
            DefaultLegend.Position.Width = 70.30093F;
            DefaultLegend.Position.Height = 4.96898F;
            DefaultLegend.Position.Auto = false;

            //Obszar wykresu
            ChartArea ChartArea1 = new ChartArea();
            ChartArea1.ShadowColor = Color.Transparent;
            ChartArea1.BackColor = Color.OldLace;
            ChartArea1.BackGradientType = GradientType.TopBottom;
            ChartArea1.BackGradientEndColor = Color.White;
            ChartArea1.BorderColor = Color.FromArgb(64, 64, 64, 64);
            ChartArea1.Name = "Default";
            ChartView.ChartAreas.Add(ChartArea1);

            //Oś Y
            ChartArea1.AxisY.Title = Torlafen.LangTools.LC.Localizer["StdReports.AxisFuel"];
            ChartArea1.AxisY.LineColor = Color.FromArgb(64, 64, 64, 64);
            ChartArea1.AxisY.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
            var y1Style = ChartArea1.AxisY.LabelStyle;
            y1Style.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point);

            //Oś X            
            ChartArea1.AxisX.LineColor = Color.FromArgb(64, 64, 64, 64);
            ChartArea1.AxisX.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
            
            //Strip
            StripLine StripLineX = new StripLine();
            StripLineX.BackColor = Color.FromArgb(224, 224, 224);
            ChartArea1.AxisX.StripLines.Add(StripLineX);

            var labelStyle = ChartArea1.AxisX.LabelStyle;
            labelStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point);

            //Ustawienie rozmiaru 
            ChartArea1.Position.X = 0.77860534F;
            ChartArea1.Position.Y = 1.5153794F;
            ChartArea1.Position.Width = 97.74311F;
            ChartArea1.Position.Height = 90.48663F;
            ChartArea1.Position.Auto = false;

            //Ustawienia 3D
            ChartArea1.Area3DStyle.RightAngleAxes = false;
            ChartArea1.Area3DStyle.Clustered = true;
            ChartArea1.Area3DStyle.Perspective = 10;
            ChartArea1.Area3DStyle.XAngle = 15;
            ChartArea1.Area3DStyle.YAngle = 10;
            ChartArea1.Area3DStyle.WallWidth = 0;
            
            //Ramka
            this.ChartView.BorderSkin.SkinStyle = BorderSkinStyle.Emboss;
            
            this.Controls.Add(this.ChartView);
            this.Controls.SetChildIndex(this.ChartView, 0);
        }

        public override bool InitContent()
        {
            ChartView.DataSource = mDataSet.ChartTable;
            ChartView.DataBind();

            ReportTitle = Torlafen.LangTools.LC.Localizer["StdReports.RSLT_PO_Label"];

            return true;
        }

        public override void Localize()
        {
            //Tlumaczenie podpisu
            if (Torlafen.LangTools.LC.Localizer != null)
            {
                RsltPoHead.MainDescName = Torlafen.LangTools.LC.Localizer["StdReports.Vehicle"];
            }
        }
        #endregion
    }
}
