/*
 * Shows per-user report generation counts as a 3D cylinder column chart, placed under a header
 * that carries the selected date range. Both constructors create the header in
 * InitializeComponent, hand it to the base as Header, localize its label, and then let
 * ChartBuilder create the chart with a single series. The owning form assigns DataSet first, then
 * calls InitContent to bind the chart to the data set's ChartTable, and then SetContent to copy
 * the parameter dates into the header and rebind.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;

using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.CommonComp;
using Torlafen.LangTools;
using Torlafen.Plugins;

using FentaTo.Log;

using Dundas.Charting.WinControl;

using DevComponents.DotNetBar;
using Torlafen.BaseForms;



namespace Torlafen.Reports
{
	public class RuraUChart : ReportContent, ILocalizable, IFormInitialize
	{
	    #region Atrybuty

	    private IContainer components;

        private RuraUParamsObj mParams;
        /// <summary>
        /// Header docked at the top; ChartBuilder uses its height to decide where the chart starts.
        /// </summary>
        private RepHeader RuraUHead;
        /// <summary>
        /// Holds the ChartTable the chart binds to; InitContent reads it, so it must be assigned
        /// before that call.
        /// </summary>
        private RuraUDataSet mDataSet;

	    #endregion

		#region Konstruktory

		public RuraUChart()
		{
			InitializeComponent();
			
			// Header must be assigned after InitializeComponent, because RuraUHead does not exist
			// before it runs.
			Header = RuraUHead;
            Localize();
            // ChartBuilder runs last because it reads RuraUHead.Height and the form Size to place
            // the chart.
            ChartBuilder();
        }

		/// <summary>
		/// Constructor used by the owning report form; the base is told this content is a chart.
		/// </summary>
		public RuraUChart(FBaseDockReport parent)
			: base(parent, ContentType.Chart)
		{
			InitializeComponent();
			Header = RuraUHead;
            Localize();
			ChartBuilder();
		}

		#endregion

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

	    #region Metody i atrybuty publiczne 

        #region Wlasciwosci

        public RuraUDataSet DataSet
        {
            get { return mDataSet; }
            set { mDataSet = value; }
        }

        public RuraUParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }

        #endregion

        #region Metody i funkcje

        /// <summary>
        /// Does nothing; the chart changes only when InitContent or SetContent rebinds it.
        /// </summary>
        public override void ClearContent()
        {
        }

        public override void SetContent(IReportParameters param)
        {
            // A null parameter object leaves both the header and the chart unchanged.
            if (param == null)
            {
                return;
            }

            // The cast throws InvalidCastException if another IReportParameters implementation is
            // passed.
            mParams = (RuraUParamsObj)param;

            // ToLocalTime treats a value of Unspecified kind as UTC, so the dates shown depend on
            // the Kind of the stored parameter values; the query uses the unconverted values.
            RuraUHead.DateFrom = mParams.DateStart.ToLocalTime();
            RuraUHead.DateTo = mParams.DateStop.ToLocalTime();
            // The header always reads all users, because the report has no user filter.
            RuraUHead.MainName = LC.Localizer["StdReports.AllUsers"];
            // Rebinds to whatever DataSource InitContent set, picking up any new rows in
            // ChartTable.
            ChartView.DataBind();
        }

	    #endregion

	    #endregion

        #region Metody i atrybuty prywatne 
		
		#region Metody i funkcje

        private void InitializeComponent()
        {
            this.RuraUHead = new Torlafen.Reports.RepHeader();
            this.SuspendLayout();
            // 
            // RuraUHead
            // 
            this.RuraUHead.BackColor = System.Drawing.Color.White;
            this.RuraUHead.DateFrom = new System.DateTime(0L);
            this.RuraUHead.DateTo = new System.DateTime(0L);
            this.RuraUHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RuraUHead.Location = new System.Drawing.Point(0, 0);
            this.RuraUHead.MainDescName = "Użytkownik";
            this.RuraUHead.Name = "RuraUHead";
            this.RuraUHead.Size = new System.Drawing.Size(738, 79);
            this.RuraUHead.TabIndex = 3;
            // 
            // RuraUChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(738, 682);
            this.Controls.Add(this.RuraUHead);
            this.Icon = Torlafen.Reports.Properties.Resources.Graph16;
            this.Name = "RuraUChart";
            this.ResumeLayout(false);

        }

        private void ChartBuilder()
		{
			ChartView = new Chart();
			ChartView.Palette = ChartColorPalette.Pastel;
			ChartView.BackColor = Color.FromArgb(243, 223, 193);
			// Example: with the 79-pixel header the chart starts at y=89; for a 738x682 form it is
			// 718 wide and 682-89-40=553 high.
			int headerHight = RuraUHead.Height + 10;
			ChartView.Size      = new Size(Size.Width - 20, Size.Height - headerHight - 40);
			ChartView.Location  = new Point(10, headerHight);
			// Anchoring on all four sides lets the chart resize with the form after this first
			// placement.
			ChartView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			ChartView.BackGradientType = GradientType.TopBottom;
			ChartView.BorderLineColor = Color.FromArgb(181, 64, 1);
			ChartView.BorderLineWidth = 2;
			ChartView.BorderLineStyle = ChartDashStyle.Solid;
			ChartView.AlwaysRecreateHotregions = true;
			
			// X values come from UserName and Y values from GenCnt; these names must match columns
			// that RuraUDataSet adds to ChartTable.
			Series seriesNewCnt		= new Series();
			seriesNewCnt.Name		= "GenCnt";
			seriesNewCnt.ValueMemberX	= "UserName";
			seriesNewCnt.ValueMembersY	= "GenCnt";
			seriesNewCnt.XValueType		= ChartValueTypes.String;
			seriesNewCnt.YValueType		= ChartValueTypes.Int32;
			seriesNewCnt.PaletteCustomColors =  new Color[]{};
			// F0 shows counts with no decimals.
			seriesNewCnt.LabelFormat	= "F0";
			seriesNewCnt.ShowLabelAsValue = true;
			seriesNewCnt.CustomAttributes		= "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
			seriesNewCnt.LegendText		= LC.Localizer["StdReports.ColGenCnt"];

			ChartView.Series.Add(seriesNewCnt);

			Legend legend			= new Legend();
			legend.Name				= "Default";
			legend.DockInsideChartArea = false;
			legend.LegendStyle		= LegendStyle.Row;
			legend.AutoFitText = false;
			legend.AutoFitMinFontSize = 5;
			legend.BackColor = Color.Transparent;
			legend.Font	= new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point);

			legend.Docking			= LegendDocking.Bottom;

			// The legend is added first and only then given a fixed percentage position with Auto
			// off; it starts at 92.09%, just under the chart area, which ends at
			// 1.515+90.487≈92.0%.
			ChartView.Legends.Add(legend);

			legend.Position.X		= 13.500635f;
			legend.Position.Y		= 92.09201f;
			legend.Position.Width	= 70.30093f;
			legend.Position.Height	= 4.96898f;
			legend.Position.Auto	= false;
			
			ChartArea chartArea		= new ChartArea();
			chartArea.ShadowColor	= Color.Transparent;
			chartArea.BackColor		= Color.OldLace;
			chartArea.BackGradientType	= GradientType.TopBottom;
			chartArea.BackGradientEndColor = Color.White;
			chartArea.BorderColor	= Color.FromArgb(64, 64, 64, 64);
			chartArea.Name			= "Default";

			ChartView.ChartAreas.Add(chartArea);

			chartArea.AxisY.Title	= LC.Localizer["StdReports.ColGenCnt"];
			chartArea.AxisY.LineColor = Color.FromArgb(64, 64, 64, 64);
			chartArea.AxisY.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
			chartArea.AxisY.LabelStyle.Font	= new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point);
			chartArea.AxisX.LineColor	= Color.FromArgb(64, 64, 64, 64);
			chartArea.AxisX.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);

			// Labels are rotated -60 degrees with interval 1, so every user name appears on the X
			// axis even when there are many users.
			Dundas.Charting.WinControl.Label xLabel = new Dundas.Charting.WinControl.Label();
			xLabel.FontAngle = -60;
			xLabel.Interval = 1;
			chartArea.AxisX.LabelStyle = xLabel;

			StripLine	sLine	= new StripLine();
			sLine.BackColor		= Color.FromArgb(224, 224, 224);
			chartArea.AxisX.StripLines.Add(sLine);
			
			// Set after LabelStyle is replaced by xLabel, so the font applies to that new label
			// object.
			chartArea.AxisX.LabelStyle.Font	= new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point);
			chartArea.Position.X	= 0.77860534f;
			chartArea.Position.Y	= 1.5153794f;
			chartArea.Position.Width = 97.74311f;
			chartArea.Position.Height = 90.48663f;
			chartArea.Position.Auto = false;			
			chartArea.Area3DStyle.RightAngleAxes		= false;
			chartArea.Area3DStyle.Clustered				= true;
			chartArea.Area3DStyle.Perspective			= 10;
			chartArea.Area3DStyle.XAngle				= 15;
			chartArea.Area3DStyle.YAngle				= 10;
			chartArea.Area3DStyle.WallWidth				= 0;

			ChartView.BorderSkin.SkinStyle				= BorderSkinStyle.Emboss;
			Controls.Add(ChartView);
			// Index 0 brings the chart to the front of the control z-order, above the docked
			// header.
			Controls.SetChildIndex(ChartView, 0);
		}

        public override bool InitContent()
        {
            // ChartTable is filled by RuraUDataSet.Recalculate; if mDataSet is null, this line
            // throws.
            ChartView.DataSource   = mDataSet.ChartTable;
            ChartView.DataBind();
            ReportTitle = LC.Localizer["StdReports.RURA_U_Label"];
            return true;
        }

        public override void Localize()
        {
            // When no localizer is available, the designer text stays in the header.
            if (LC.Localizer != null)
            {
                RuraUHead.MainDescName = LC.Localizer["Common.LabUser"];
            }
        }

	    #endregion

        #endregion

    }
}
