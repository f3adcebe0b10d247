/*
 * Shows a column chart of route length per organisational unit, below a header that shows the
 * report's date range. The constructors build the header, switch off its name label, and then call
 * ChartBuilder, which creates a Dundas chart with a single series bound to the OwnerName and
 * RouteLen columns. InitContent binds the chart to DataSet.ChartTable, so DataSet must be set
 * before it runs. SetContent later updates the header dates, empties the unit name and binds
 * again.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Dundas.Charting.WinControl;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;

namespace Torlafen.GpsReports
{
	/// <summary>
	/// Raport RZTP_JO: raport_zbiorczy_trasy_pokonane_jednostki_organizacyjne.
	/// </summary>
	public class RztpJoChart : ReportContent, ILocalizable, IFormInitialize
	{
        /// <summary>
        /// Parameters from the last non-null SetContent call; they can also be set through Params.
        /// </summary>
        private RztpJoParamsObj mParams = null;

		private System.ComponentModel.IContainer components;
		private Torlafen.Reports.RepHeader _rztpJoHead;
        /// <summary>
        /// Supplies ChartTable to InitContent. It is null until the DataSet property is assigned.
        /// </summary>
        private RztpJoDataSet mDataSet = null;

		public RztpJoChart()
		{
			InitializeComponent();
            Header = _rztpJoHead;
            _rztpJoHead.ShowLabelName(false);
            Localize();
            // ChartBuilder must run after InitializeComponent, because it sizes the chart from the
            // header's height and the control's size.
            ChartBuilder();
		}

        /// <summary>
        /// Same setup as the parameterless constructor, but passes ContentType.Chart to the base
        /// class.
        /// </summary>
        public RztpJoChart(FBaseDockReport parent) : base(parent, ContentType.Chart)
		{
			InitializeComponent();
            Header = _rztpJoHead;
            _rztpJoHead.ShowLabelName(false);
            Localize();
            ChartBuilder();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RztpJoChart));
            this._rztpJoHead = new Torlafen.Reports.RepHeader();
            this.SuspendLayout();
            // 
            // _rztpJoHead
            // 
            this._rztpJoHead.DateFrom = new System.DateTime(((long)(0)));
            this._rztpJoHead.DateTo = new System.DateTime(((long)(0)));
            this._rztpJoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this._rztpJoHead.Location = new System.Drawing.Point(0, 29);
            this._rztpJoHead.Name = "RztpJoHead";
            this._rztpJoHead.Size = new System.Drawing.Size(741, 71);
            this._rztpJoHead.TabIndex = 3;
            this._rztpJoHead.MainDescName = "Jednostka";
            // 
            // RztpJoChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(741, 682);
            this.Controls.Add(this._rztpJoHead);
            this.Icon = Torlafen.GpsReports.Properties.Resources.Graph16;
            this.Name = "RztpJoChart";
            this.Controls.SetChildIndex(this._rztpJoHead, 0);
            this.ResumeLayout(false);
		}
		#endregion

        /// <summary>
        /// Buduje wykres i okreśnle jego parametry painta, legendy oraz ChartArea
        /// </summary>
        private void ChartBuilder()
        {
            // ChartView is inherited from the base class. A new chart is created on each call and
            // added to Controls at the end.
            ChartView = new Dundas.Charting.WinControl.Chart();
            ChartView.Palette = ChartColorPalette.SemiTransparent;
            ChartView.BackColor = Color.FromArgb(243, 223, 193);
            // The chart starts 10 pixels below the header, with 10-pixel margins at left and right
            // and 40 at the bottom. For a 741x682 control with a 71-pixel header, it sits at (10,
            // 81) and measures 721 by 561. The anchors keep these margins when the window is
            // resized.
            int y = _rztpJoHead.Height + 10;
            ChartView.Size = new Size(Size.Width - 20, Size.Height - y - 40);
            ChartView.Location = new Point(10, y);
            ChartView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            ChartView.BackGradientType = Dundas.Charting.WinControl.GradientType.TopBottom;
            ChartView.BorderLineColor = Color.FromArgb(181, 64, 1);
            ChartView.BorderLineWidth = 2;
            ChartView.BorderLineStyle = ChartDashStyle.Solid;
            ChartView.AlwaysRecreateHotregions = true;

            // series
            Series series = new Series();
            series.Name = "RouteLen";
            // These member names must match the ChartTable columns that RztpJoDataSet creates.
            series.ValueMemberX = "OwnerName";
            series.ValueMembersY = "RouteLen";
            series.XValueType = ChartValueTypes.String;
            series.YValueType = ChartValueTypes.Double;
            series.PaletteCustomColors = new Color[0];
            // Each column carries its value as a label with one decimal place, so 1234.56 shows as
            // 1234.6.
            series.LabelFormat = "F1";
            series.ShowLabelAsValue = true;
            // Columns are drawn as cylinders at 0.8 of the slot width, and empty points take the
            // average value.
            series.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
            series.LegendText = LC.Localizer["StdReports.ChRouteLenSeries"];
            ChartView.Series.Add(series);

            // legend
            Legend legend = new Legend();
            legend.Name = "Default";
            legend.DockInsideChartArea = false;
            legend.LegendStyle = LegendStyle.Row;
            legend.AutoFitText = false;
            legend.AutoFitMinFontSize = 5;
            legend.BackColor = Color.Transparent;
            legend.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold,GraphicsUnit.Point);
            legend.Docking = LegendDocking.Bottom;
            ChartView.Legends.Add(legend);
            // Legend and chart area use fixed positions with Auto turned off. The chart area ends
            // at 1.515 + 90.487, about 92.0, just above the legend's Y of 92.09, so the legend
            // forms a strip along the bottom.
            legend.Position.X = 13.500635f;
            legend.Position.Y = 92.09201f;
            legend.Position.Width = 70.30093f;
            legend.Position.Height = 4.96898f;
            legend.Position.Auto = false;

            // ChartArea
            ChartArea chartArea = new ChartArea();
            chartArea.ShadowColor = Color.Transparent;
            chartArea.BackColor = Color.OldLace;
            chartArea.BackGradientType = Dundas.Charting.WinControl.GradientType.TopBottom;
            chartArea.BackGradientEndColor = Color.White;
            chartArea.BorderColor = Color.FromArgb(64, 64, 64, 64);
            chartArea.Name = "Default";
            ChartView.ChartAreas.Add(chartArea);

            // AxisY
            chartArea.AxisY.Title = LC.Localizer["StdReports.AxisRouteLen"];
            chartArea.AxisY.LineColor = Color.FromArgb(64, 64, 64, 64);
            chartArea.AxisY.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
            chartArea.AxisY.LabelStyle.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point);

            // AxisX
            chartArea.AxisX.LineColor = Color.FromArgb(64, 64, 64, 64);
            chartArea.AxisX.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
            StripLine stripLine = new StripLine();
            stripLine.BackColor = Color.FromArgb(224, 224, 224);
            chartArea.AxisX.StripLines.Add(stripLine);
            chartArea.AxisX.LabelStyle.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point);

            // Position
            chartArea.Position.X = 0.77860534f;
            chartArea.Position.Y = 1.5153794f;
            chartArea.Position.Width = 97.74311f;
            chartArea.Position.Height = 90.48663f;
            chartArea.Position.Auto = false;

            // 3D
            chartArea.Area3DStyle.RightAngleAxes = false;
            chartArea.Area3DStyle.Clustered = true;
            chartArea.Area3DStyle.Perspective = 10;
            chartArea.Area3DStyle.XAngle = 15;
            chartArea.Area3DStyle.YAngle = 10;
            chartArea.Area3DStyle.WallWidth = 0;

            // BorderSkin 
            ChartView.BorderSkin.SkinStyle = BorderSkinStyle.Emboss;

            // Child index 0 brings the chart to the front of the z-order, above the header added
            // in InitializeComponent.
            Controls.Add(ChartView);
            Controls.SetChildIndex(ChartView, 0);
        }

        public override bool InitContent()
        {   
            // Needs DataSet to be set. DataBind takes the ChartTable rows present at this moment,
            // and rows added later show up only after the next bind in SetContent.
            ChartView.DataSource = mDataSet.ChartTable;
            ChartView.DataBind();
            ReportTitle = LC.Localizer["StdReports.RZTP_JO_Label"];
            return true;
        }

        public override void Localize()
        {
            // Without a localizer, the designer's label text stays in the header.
            if (LC.Localizer != null)
                _rztpJoHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
        }

        /// <summary>
        /// Czyschi dane wyswitlaneche.
        /// </summary>
        public override void ClearContent()
        {
        }

		/// <summary>
		/// Pokazuje dane w wykresie.
		/// </summary>
		public override void SetContent(IReportParameters param)
		{
            // A null parameter leaves the header and chart unchanged.
            if (param == null)
            {
                return;
            }

			mParams = (RztpJoParamsObj)param;
			
			_rztpJoHead.DateFrom = mParams.DateStart.ToLocalTime();
			_rztpJoHead.DateTo   = mParams.DateStop.ToLocalTime();
			// The chart covers several units, so the header names none.
			_rztpJoHead.MainName = "";
            // Binding again shows ChartTable as it is now, including rows that
            // RztpJoDataSet.Recalculate added after InitContent.
            ChartView.DataBind();
		}

        /// <summary>
		/// Property zwracajace parametry kontrolki do raportu.
		/// </summary>
		public RztpJoDataSet DataSet
		{
			get { return mDataSet; }
			set { mDataSet = value; }
		}

		/// <summary>
		/// Property zwracajace parametry kontrolki do raportu.
		/// </summary>
		public RztpJoParamsObj Params
		{
			get { return mParams; }
			set { mParams = value; }
		}
	}
}
