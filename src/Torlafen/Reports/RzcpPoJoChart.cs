/*
 * Displays one report's results as a column chart under a date header inside a report document
 * window. Each constructor builds the header, localizes it, and then builds the chart in code. The
 * chart is built after the header because its size and position come from the header's height. The
 * owning form assigns DataSet and calls InitContent, which binds the chart to the data set's
 * ChartTable: one bar per OwnerName, with WorkTime as the bar height. SetContent then copies the
 * parameter dates into the header and binds again. This control only holds the data set and
 * parameters; the rows are filled by RzcpPoJoDataSet.
 */
using System;
using System.Data;
using System.Drawing;

using System.ComponentModel;
using System.Windows.Forms;

using FentaTo.Log;

using Dundas.Charting.WinControl;

using Torlafen.Kernel;
using Torlafen.DBTools;

using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.Reports
{
	public class RzcpPoJoChart : ReportContent, ILocalizable, IFormInitialize
	{
        public RzcpPoJoChart()
            : base()
        {
            InitializeComponent();
            // Registers the header with the base class before Localize and ChartBuilder run;
            // ChartBuilder later reads the header's Height to place the chart below it.
            Header = RzcpPoJoHead;
            RzcpPoJoHead.ShowLabelName(false);
            Localize();
            // Must come after InitializeComponent, because ChartBuilder reads the header height
            // and this.Size, which the designer code sets.
            this.ChartBuilder();
        }

        /// <summary>
        /// Overload used by RzcpPoJoForm; it passes the parent and ContentType.Chart to the base
        /// and otherwise repeats the parameterless constructor's steps in the same order.
        /// </summary>
        public RzcpPoJoChart(FBaseDockReport parent)
            : base(parent, ContentType.Chart)
        {
            InitializeComponent();
            Header = RzcpPoJoHead;
            RzcpPoJoHead.ShowLabelName(false);
            Localize();
            this.ChartBuilder();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public RzcpPoJoDataSet DataSet
        {
            get { return mDataSet; }
            set { mDataSet = value; }
        }
        public RzcpPoJoParamsObj Params
        {
            get { return mParams; }
            set { mParams = value;  }
        }

        public override void ClearContent()
        {
        }

        /// <summary>
        /// A null argument leaves the header and chart unchanged, and any other IReportParameters
        /// type fails at the cast. The dates arrive in UTC from the params panel and are converted
        /// to local time only for display.
        /// </summary>
        public override void SetContent(IReportParameters param)
        {
            if (param == null) return;
            mParams = (RzcpPoJoParamsObj)param;
            RzcpPoJoHead.DateFrom = mParams.DateStart.ToLocalTime();
            RzcpPoJoHead.DateTo = mParams.DateStop.ToLocalTime();
            RzcpPoJoHead.MainName = "";
            // Rebinds to the DataSource that InitContent assigned, so the bars reflect
            // ChartTable's current rows.
            this.ChartView.DataBind();
        }

        #region PRIVE
        private IContainer components = null;
        private RzcpPoJoParamsObj mParams;
        private Torlafen.Reports.RepHeader RzcpPoJoHead;
        private RzcpPoJoDataSet mDataSet;

        #region WINDOWS FORM DESIGNER PART

        /// <summary>
        /// metoda inicjalizuje komponenty
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RzcpPoJoChart));
            this.RzcpPoJoHead = new Torlafen.Reports.RepHeader();
            this.SuspendLayout();

            this.RzcpPoJoHead.DateFrom = new System.DateTime(((long)(0)));
            this.RzcpPoJoHead.DateTo = new System.DateTime(((long)(0)));
            this.RzcpPoJoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RzcpPoJoHead.Location = new System.Drawing.Point(0, 29);
            this.RzcpPoJoHead.Name = "RzcpPoJoHead";
            this.RzcpPoJoHead.Size = new System.Drawing.Size(741, 71);
            this.RzcpPoJoHead.TabIndex = 3;
            this.RzcpPoJoHead.MainDescName = "Jednostka";
            // 
            // RzcpPoJoChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(741, 682);
            this.Controls.Add(this.RzcpPoJoHead);
            this.Icon = global::Torlafen.Reports.Properties.Resources.Graph16;
            this.Name = "RzcpPoJoChart";
            this.Controls.SetChildIndex(this.RzcpPoJoHead, 0);
            this.ResumeLayout(false);

        }
        #endregion

        private void ChartBuilder()
        {
            ChartView = new Chart();
            ChartView.Palette = ChartColorPalette.SemiTransparent;
            ChartView.BackColor = Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(223)))), ((int)(((byte)(193)))));
            // Worked example: with the designer header height of 71, the chart starts at y = 81
            // and ends up 20 px narrower and 121 px shorter (81 + 40) than the control.
            int top_height = RzcpPoJoHead.Height + 10;
            ChartView.Size = new Size(this.Size.Width - 20, this.Size.Height - top_height - 40);
            ChartView.Location = new Point(10, top_height);
            // Anchored on all four sides, so the chart grows with the window and keeps these
            // margins.
            ChartView.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            ChartView.BackGradientType = GradientType.TopBottom;
            ChartView.BorderLineColor = Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(64)))), ((int)(((byte)(1)))));
            ChartView.BorderLineWidth = 2;
            ChartView.BorderLineStyle = ChartDashStyle.Solid;
            ChartView.AlwaysRecreateHotregions = true;

            // 
            // Series
            // 
            Series series1 = new Series();
            series1.Name = "WorkTime";
            // Both member names must match the columns that RzcpPoJoDataSet's constructor adds to
            // ChartTable, because DataBind looks them up by name.
            series1.ValueMemberX = "OwnerName";
            series1.ValueMembersY = "WorkTime";
            series1.XValueType = ChartValueTypes.String;
            series1.YValueType = ChartValueTypes.Double;
            series1.PaletteCustomColors = new Color[0];
            // With ShowLabelAsValue, each bar is labelled with its hour value to one decimal; for
            // example, 7.5833 prints as 7.6.
            series1.LabelFormat = "F1";
            series1.ShowLabelAsValue = true;
            series1.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
            series1.LegendText = LC.Localizer["StdReports.ChWorkTimeSeries"];
            ChartView.Series.Add(series1);

            Legend legend_Default = new Legend();
            legend_Default.Name = "Default";
            legend_Default.DockInsideChartArea = false;
            legend_Default.LegendStyle = LegendStyle.Row;
            legend_Default.AutoFitText = false;
            legend_Default.AutoFitMinFontSize = 5;
            legend_Default.BackColor = System.Drawing.Color.Transparent;
            legend_Default.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            legend_Default.Docking = LegendDocking.Bottom;
            ChartView.Legends.Add(legend_Default);
            // These percentages of the chart take effect only because Position.Auto is set to
            // false below. The legend band starts at 92.09 %, just under the chart area, which
            // ends at 1.5153794 + 90.48663 = 92.00 %.
            legend_Default.Position.X = 13.500635F;
            legend_Default.Position.Y = 92.09201F;
            legend_Default.Position.Width = 70.30093F;
            legend_Default.Position.Height = 4.96898F;
            legend_Default.Position.Auto = false;

            // 
            // ChartArea
            // 
            ChartArea chartArea1 = new ChartArea();
            chartArea1.ShadowColor = Color.Transparent;
            chartArea1.BackColor = Color.OldLace;
            chartArea1.BackGradientType = GradientType.TopBottom;
            chartArea1.BackGradientEndColor = Color.White;
            chartArea1.BorderColor = Color.FromArgb(64, 64, 64, 64);
            chartArea1.Name = "Default";
            ChartView.ChartAreas.Add(chartArea1);

            // 
            // Axis Y
            // 
            chartArea1.AxisY.Title = LC.Localizer["StdReports.AxisWrkTimeH"];

            chartArea1.AxisY.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            chartArea1.AxisY.MajorGrid.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            chartArea1.AxisY.LabelStyle.Font =
                new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            chartArea1.AxisX.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            chartArea1.AxisX.MajorGrid.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);

            Dundas.Charting.WinControl.StripLine stripLineX = new Dundas.Charting.WinControl.StripLine();
            stripLineX.BackColor = Color.FromArgb(224, 224, 224);
            chartArea1.AxisX.StripLines.Add(stripLineX);

            chartArea1.AxisX.LabelStyle.Font =
                new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            // Manual placement in percent, again fixed by Position.Auto = false; it leaves the
            // bottom ~8 % of the chart free for the legend.
            chartArea1.Position.X = 0.77860534F;
            chartArea1.Position.Y = 1.5153794F;
            chartArea1.Position.Width = 97.74311F;
            chartArea1.Position.Height = 90.48663F;
            chartArea1.Position.Auto = false;

            chartArea1.Area3DStyle.RightAngleAxes = false;
            chartArea1.Area3DStyle.Clustered = true;
            chartArea1.Area3DStyle.Perspective = 10;
            chartArea1.Area3DStyle.XAngle = 15;
            chartArea1.Area3DStyle.YAngle = 10;
            chartArea1.Area3DStyle.WallWidth = 0;
            // 
            // Charts border skin
            // 
            ChartView.BorderSkin.SkinStyle = BorderSkinStyle.Emboss;

            // The chart is added only here, after the designer layout, and moved to index 0, the
            // front of the z-order, so it draws above other controls where they overlap.
            this.Controls.Add(this.ChartView);
            this.Controls.SetChildIndex(this.ChartView, 0);
        }

        /// <summary>
        /// DataSet must already be assigned, because mDataSet is dereferenced here; RzcpPoJoForm
        /// sets it just before calling this. The method binds ChartTable, which Recalculate fills,
        /// sets the tab title, and returns true.
        /// </summary>
        override public bool InitContent()
        {
            ChartView.DataSource = mDataSet.ChartTable;
            ChartView.DataBind();

            ReportTitle = LC.Localizer["StdReports.RZCP_PO_JO_Label"];
            return true;
        }
        /// <summary>
        /// Without a localizer, the header keeps the designer caption "Jednostka".
        /// </summary>
        public override void Localize()
        {

            if (LC.Localizer != null)
            {
                RzcpPoJoHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
            }
        }
        #endregion
	}
}
