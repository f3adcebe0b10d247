/*
 * Shows one report as a 3D column chart under a date header. Each constructor builds the header
 * from designer code, localizes it, and then builds the chart, series, legend and area in code.
 * SetContent takes a RaslPoJoParamsObj and copies its start and stop dates into the header.
 * InitContent binds the chart to DataSet.ChartTable, whose OwnerName column supplies the X axis
 * and whose WorkTime column supplies the Y values, so DataSet must be assigned before InitContent
 * runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Reports;
using Torlafen.Plugins;

#region Using from webservice
using WebApiLibrary;
#endregion


using System.Xml.Serialization;
using System.ComponentModel;

namespace Torlafen.GpsReports
{
    public class RaslPoJoChart : ReportContent, ILocalizable, IFormInitialize
    {

        /// <summary>
        /// IContainer
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Set by SetContent or through Params; holds the last non-null parameters passed in.
        /// </summary>
        private RaslPoJoParamsObj mParams;

        private RepHeader RaslPoJoHead;
        /// <summary>
        /// Source of ChartTable for InitContent; stays null until assigned through DataSet.
        /// </summary>
        private RaslPoJoDataSet mDataSet = null;

        /// <summary>
        /// InitializeComponent must run first because it creates RaslPoJoHead. The header binding,
        /// Localize and ChartBuilder all read that header, and ChartBuilder uses its Height to
        /// place the chart.
        /// </summary>
        public RaslPoJoChart()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            //Bind report header
            base.Header = RaslPoJoHead;
            RaslPoJoHead.ShowLabelName(false);
            // tree loc text
            Localize();
            ChartBuilder();
        }

        /// <summary>
        /// Konstruktor tridy
        /// </summary>
        /// <param name="parent">Parent document</param>
        public RaslPoJoChart(FBaseDockReport parent)
            : base(parent, ContentType.Chart)
        {
            // Runs the same steps as the parameterless constructor, after the base constructor has
            // taken the parent and the Chart content type.
            InitializeComponent();
            //Bind report header
            base.Header = RaslPoJoHead;
            RaslPoJoHead.ShowLabelName(false);
            // tree loc text
            Localize();
            ChartBuilder();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Implementace tridy Kernel.ReportContent
        /// <summary>
        /// Plain wrappers over the fields; assigning them does not bind anything.
        /// </summary>
        public RaslPoJoDataSet DataSet { get => mDataSet; set => mDataSet = value; }
        public RaslPoJoParamsObj Params { get => mParams; set => mParams = value; }

        /// <summary>
        /// Vycisti a uvolni data obsahu sestavy (zbyl po SetContent)
        /// </summary>
        public override void ClearContent()
        {
        }

        /// <summary>
        /// Nastaveni parametru reportu pred voalnim metody BuildView
        /// </summary>
        /// <param name="param">Objekt se vsemi parametary reportu</param>
        public override void SetContent(IReportParameters param)
        {
            // A null argument leaves the previous parameters and header dates untouched.
            if (param == null)
            {
                return;
            }
            // This is a direct cast, so any other IReportParameters type throws
            // InvalidCastException.
            Params = (RaslPoJoParamsObj)param;
            //pouzita predana data okopirovat do svoji struktury
            RaslPoJoHead.DateFrom = (Params.DateStart.ToLocalTime());
            // Both dates pass through ToLocalTime before display. A value whose Kind is Local
            // comes back unchanged, while an Unspecified value is treated as UTC.
            RaslPoJoHead.DateTo = (Params.DateStop.ToLocalTime());
            RaslPoJoHead.MainName = "";
            // Rebinds the chart to whatever DataSource it currently holds. The report table itself
            // is attached in InitContent.
            base.ChartView.DataBind();
        }



        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>  
        private void InitializeComponent()
        {
            this.RaslPoJoHead = new Torlafen.Reports.RepHeader();
            this.SuspendLayout();
            // 
            // RaslPoJoHead
            // 
            this.RaslPoJoHead.BackColor = System.Drawing.Color.White;
            this.RaslPoJoHead.DateFrom = new System.DateTime(((long)(0)));
            this.RaslPoJoHead.DateTo = new System.DateTime(((long)(0)));
            this.RaslPoJoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RaslPoJoHead.Location = new System.Drawing.Point(0, 0);
            this.RaslPoJoHead.MainDescName = "Jednostka";
            this.RaslPoJoHead.Name = "RaslPoJoHead";
            this.RaslPoJoHead.Size = new System.Drawing.Size(737, 79);
            this.RaslPoJoHead.TabIndex = 3;
            // 
            // RaslPoJoChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(737, 682);
            this.Controls.Add(this.RaslPoJoHead);
            this.Icon = Torlafen.GpsReports.Properties.Resources.Graph16;
            this.Name = "RaslPoJoChart";
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Builds the chart entirely in code and adds it to Controls, replacing whatever ChartView
        /// held before. It relies on RaslPoJoHead already existing, because it reads the header's
        /// Height.
        /// </summary>
        private void ChartBuilder()
        {
            //
            ///Graf ve 3D
            //
            //
            this.ChartView = new Dundas.Charting.WinControl.Chart();
            this.ChartView.Palette = Dundas.Charting.WinControl.ChartColorPalette.Bright;
            // Background je preneseny z parenta i s priponnym textem
            this.ChartView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(223)))), ((int)(((byte)(193)))));
            //----------------- prizpusob delce grafu delku reportu mezi nadpisem a legendou
            int RaslPoJoHeadH = RaslPoJoHead.Height + 10;
            // The chart leaves 10 pixels at the left and right and 40 at the bottom, and it starts
            // 10 pixels below the header. With the designer header height of 79, RaslPoJoHeadH is
            // 89, so a Size of 737×682 gives a 717×553 chart placed at (10, 89).
            this.ChartView.Size = new System.Drawing.Size(this.Size.Width - 20, this.Size.Height - RaslPoJoHeadH - 40);
            this.ChartView.Location = new System.Drawing.Point(10, RaslPoJoHeadH);
            // Anchoring to all four sides keeps those margins as the window resizes.
            this.ChartView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)); ;
            //background
            this.ChartView.BackGradientType = Dundas.Charting.WinControl.GradientType.TopBottom;
            this.ChartView.BorderLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(64)))), ((int)(((byte)(1)))));
            this.ChartView.BorderLineWidth = 2;
            this.ChartView.BorderLineStyle = Dundas.Charting.WinControl.ChartDashStyle.Solid;
            //Umozni provadet do grafu updatovat panely
            this.ChartView.AlwaysRecreateHotregions = true;
            //------ serie pro data ------------
            Dundas.Charting.WinControl.Series ActualPlanned;
            // A single series bound by column name: X comes from OwnerName as a string and Y from
            // WorkTime as a double, so ChartTable must contain both columns.
            ActualPlanned = new Dundas.Charting.WinControl.Series();
            ActualPlanned.Name = "WorkTime";
            ActualPlanned.ValueMemberX = "OwnerName";
            ActualPlanned.ValueMembersY = "WorkTime";
            ActualPlanned.XValueType = Dundas.Charting.WinControl.ChartValueTypes.String;
            ActualPlanned.YValueType = Dundas.Charting.WinControl.ChartValueTypes.Double;
            ActualPlanned.PaletteCustomColors = new System.Drawing.Color[] {
                    
                    };
            // F1 shows each label with one decimal place, for example 12.34 as 12.3.
            // ShowLabelAsValue puts that value on each column.
            ActualPlanned.LabelFormat = "F1";
            ActualPlanned.ShowLabelAsValue = true;
            // This attribute string is parsed by the chart control. DrawingStyle=Cylinder sets the
            // column shape and PointWidth=0.8 sets the column width.
            ActualPlanned.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle" +
                "=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
            //-------------------------------------------------
            ActualPlanned.LegendText = LC.Localizer["StdReports.ChWorkTimeSeries"];
            this.ChartView.Series.Add(ActualPlanned);
            //
            //----------------------------- Legenda ---------------------------------
            // 
            Dundas.Charting.WinControl.Legend chartLegend;
            // Named Default and drawn outside the chart area as a single row.
            chartLegend = new Dundas.Charting.WinControl.Legend();
            chartLegend.Name = "Default";
            chartLegend.DockInsideChartArea = false;
            chartLegend.LegendStyle = Dundas.Charting.WinControl.LegendStyle.Row;
            //Obrys legendy & pozadi
            chartLegend.AutoFitText = false;
            chartLegend.AutoFitMinFontSize = 5;
            chartLegend.BackColor = System.Drawing.Color.Transparent;
            System.Drawing.Font font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            chartLegend.Font = font;
            chartLegend.Docking = Dundas.Charting.WinControl.LegendDocking.Bottom;
            //-------------------------------------------
            this.ChartView.Legends.Add(chartLegend);
            // Fixed position in chart-relative units. The legend spans X 13.5 to 83.8 and starts
            // at Y 92.09, just under the chart area, which ends near 92.00 (1.515 + 90.487).
            // Setting Auto to false stops the control from repositioning it.
            chartLegend.Position.X = 13.500635F;
            chartLegend.Position.Y = 92.09201F;
            chartLegend.Position.Width = 70.30093F;
            chartLegend.Position.Height = 4.96898F;
            chartLegend.Position.Auto = false;
            //
            //---------- Chart area ----------------
            Dundas.Charting.WinControl.ChartArea chartAreaAP;
            // Named Default so the axis settings below can look it up by that name.
            chartAreaAP = new Dundas.Charting.WinControl.ChartArea();
            chartAreaAP.ShadowColor = System.Drawing.Color.Transparent;
            chartAreaAP.BackColor = System.Drawing.Color.OldLace;
            chartAreaAP.BackGradientType = Dundas.Charting.WinControl.GradientType.TopBottom;
            chartAreaAP.BackGradientEndColor = System.Drawing.Color.White;
            chartAreaAP.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            chartAreaAP.Name = "Default"; ;
            ChartView.ChartAreas.Add(chartAreaAP);
            //
            //-------------- zde mate text na ose ---------
            ChartView.ChartAreas["Default"].AxisY.Title = LC.Localizer["StdReports.AxisWrkTimeH"];
            ChartView.ChartAreas["Default"].AxisY.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            ChartView.ChartAreas["Default"].AxisY.MajorGrid.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            ChartView.ChartAreas["Default"].AxisY.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            ChartView.ChartAreas["Default"].AxisX.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            ChartView.ChartAreas["Default"].AxisX.MajorGrid.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            // The area is new, so the strip line just added sits at index 0 and is the one
            // coloured on the next line.
            ChartView.ChartAreas["Default"].AxisX.StripLines.Add(new Dundas.Charting.WinControl.StripLine());
            ChartView.ChartAreas["Default"].AxisX.StripLines[0].BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            ChartView.ChartAreas["Default"].AxisX.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            //-------- postaveni grafu na sest
            chartAreaAP.Position.X = 0.77860534F;
            chartAreaAP.Position.Y = 1.5153794F;
            chartAreaAP.Position.Width = 97.74311F;
            chartAreaAP.Position.Height = 90.48663F;
            chartAreaAP.Position.Auto = false;
            //
            //---------------- 3D podoba
            chartAreaAP.Area3DStyle.RightAngleAxes = false;
            chartAreaAP.Area3DStyle.Clustered = true;
            chartAreaAP.Area3DStyle.Perspective = 10;
            chartAreaAP.Area3DStyle.XAngle = 15;
            chartAreaAP.Area3DStyle.YAngle = 10;
            chartAreaAP.Area3DStyle.WallWidth = 0;
            this.ChartView.BorderSkin.SkinStyle = Dundas.Charting.WinControl.BorderSkinStyle.Emboss;
            // Adding the chart and moving it to child index 0 puts it at the front of the z-order,
            // above the header.
            this.Controls.Add(this.ChartView);
            this.Controls.SetChildIndex(this.ChartView, 0);
        }


        #endregion

        #region ILocalizable Members

        /// <summary>
        /// Requires DataSet to be assigned beforehand, because ChartTable is read from it and
        /// bound; a null DataSet throws here. The method returns true in every case that completes.
        /// </summary>
        public override bool InitContent()
        {
            //nastav dataset pro 
            this.ChartView.DataSource = mDataSet.ChartTable;
            //Databinding
            this.ChartView.DataBind();
            base.ReportTitle = LC.Localizer["StdReports.RASL_PO_JO_Label"];

            return true;
        }
        /// <summary>
        /// provede lokalizaci textovych prvku pom
        /// </summary>
        public override void Localize()
        {
            // When LC.Localizer is null, the designer value of MainDescName stays.
            if (Torlafen.LangTools.LC.Localizer != null)
            {
                RaslPoJoHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
            }
        }

        #endregion
    }
}
