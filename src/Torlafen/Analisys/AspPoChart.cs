/*
 * Shows one vehicle's measured parameters over a time range as TeeChart line series, inside a
 * docked report page with a header. Construction runs InitializeComponent, creates the chart and
 * then ChartBuilder, which styles the chart, wires its events and fills the colour table.
 * SetContent takes an AspPoParamsObj and fills the header. CreateAllSeries then builds one to
 * three series per parameter and stores in each parameter the index of its last series, and
 * FillSeries walks the rows of DataSet and appends points to those series by index. DataSet has to
 * be assigned before SetContent. A draggable panel, toggled with Ctrl, takes two clicked points
 * and shows their absolute difference, and a right-click menu sends the clicked time's location to
 * a map form.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.Reports;
using Torlafen.LangTools;
using Torlafen.DataTypes;
using Torlafen.Plugins;
using FentaTo;

using System.Globalization;

using Steema.TeeChart.Tools;
using Steema.TeeChart.Styles;
using System.Data;
using System.Data.SqlClient;


namespace Torlafen.Analisys
{
	using CardFiles = Torlafen.DataTypes.CardFiles;
	public class AspPoChart : ReportContent, ILocalizable, IFormInitialize
	{		
        /// <summary>
        /// Used both as the bottom axis label format and as the pattern GetSeriesMark parses, so
        /// the mark text it expects and the text it writes back share this layout.
        /// </summary>
        const string mTimeFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// Fixed top of the right axis, which holds the stair lines written by FillSeries: RFID
        /// lines peak at 20 and the first binary line at 16, so 42 leaves headroom above them.
        /// TeeChartView_Scroll and TeeChartView_UndoneZoom set the axis back to 0..AxeRightMax.
        /// </summary>
        const int AxeRightMax = 42;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Extra vertical axis shared by the ADC and TEMP_MAP series. It is hidden until
        /// CreateAllSeries finds such a series, and FillSeries sets its range.
        /// </summary>
        Steema.TeeChart.Axis mCustomAaxis1 = new Steema.TeeChart.Axis();

        /// <summary>
        /// Assigned by SetContent. Its ParamList drives both series creation and filling, and its
        /// MOID is used by the map lookup.
        /// </summary>
        private AspPoParamsObj mParams;
		private RepHeader AspPoHead;		
		private AspPoDataSet mDataSet;
        private ContextMenuStrip ContextMenuChart;
        private ToolStripMenuItem lokalizacjaNaMapieToolStripMenuItem;
        /// <summary>
        /// Position of the last mouse-down on the chart. It serves as the origin for drag detection
        /// and as the screen point that the map lookup turns into a time.
        /// </summary>
        private Point mP;
        /// <summary>
        /// When true, the next right-button release does not show the context menu. Mouse-down
        /// clears it, and a move of more than 6 pixels sets it again.
        /// </summary>
        private bool mNoContextMenu = true;
        private Panel panel2;
        private Label label3;
        private Label label2;
        private TextBox TextBoxAbs;
        private TextBox TextBoxValue2;
        private TextBox TextBoxValue1;
        private Label label1;
        private Label LabelSeriesName2;
        private Label LabelSeriesName1;
        private Button BtnClosePanel;

        /// <summary>
        /// Colour cycle for each parameter type. SetupColors fills it once, and CreateAllSeries
        /// resets the Used counters on every rebuild.
        /// </summary>
        Dictionary<ParamTypes, SeriesColor> mColors = new Dictionary<ParamTypes,SeriesColor>();
        private Label LblPanelTitle;
        /// <summary>
        /// First picked value. Null means the next series click starts a new pair.
        /// </summary>
        private Nullable<Double> PointValue1;
        private Nullable<Double> PointValue2;
        /// <summary>
        /// Title of the series the first value came from. A click on a series with a different
        /// title starts a new pair.
        /// </summary>
        string PointsSeriesName;
        private Button BtnClearValues;
        private Panel panel1;
        /// <summary>
        /// Grab point inside LblPanelTitle, recorded at mouse-down for dragging the panel.
        /// </summary>
        Point MouseDownPoint;
        Boolean PanelDragged;
		

		/// <summary>
		/// The order matters: Header needs AspPoHead, which InitializeComponent creates, and
		/// ChartBuilder needs both the new chart and panel1.
		/// </summary>
		public AspPoChart()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            base.TeeChartView = new Steema.TeeChart.TChart();
            this.Header = AspPoHead;
            Localize();

            ChartBuilder();
		}

        /// <summary>
        /// Ctrl together with any key toggles point picking. The first press shows the panel. After
        /// that, panel1.Enabled tracks whether TeeChartView_ClickSeries is attached, so each press
        /// flips both together. The designer starts the panel disabled, so the first press attaches
        /// the handler.
        /// </summary>
        void TeeChartView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                if (!panel1.Visible)
                    panel1.Visible = true;
                if (panel1.Enabled)
                {
                    // Removing the delegate before disabling keeps the handler count matched with
                    // panel1.Enabled. Removing a handler that is not attached does nothing.
                    TeeChartView.ClickSeries -= new Steema.TeeChart.TChart.SeriesEventHandler(this.TeeChartView_ClickSeries);
                    panel1.Enabled = false;
                }
                else
                {
                    TeeChartView.ClickSeries += new Steema.TeeChart.TChart.SeriesEventHandler(this.TeeChartView_ClickSeries);
                    panel1.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Two clicks on the same series make a pair. For example, a first click on series A at
        /// 12.5 shows "12.500". A second click on A at 10.25 shows "10.250" and the difference
        /// "2.250" and copies "2.250" to the clipboard. Both picks are then cleared, so a third
        /// click starts over.
        /// </summary>
        void TeeChartView_ClickSeries(object sender, Steema.TeeChart.Styles.Series s, int valueIndex, MouseEventArgs e)
        {
            // A click on a different series than the first pick restarts the pair, with this point
            // as the new first value.
            if (PointValue1 == null || this.PointsSeriesName != s.Title)
            {
                // Reads the clicked point from the series' second value list at valueIndex.
                PointValue1 = s.ValuesLists[1].Value[valueIndex];
                TextBoxValue1.Text = ((Double)PointValue1).ToString("F3");
                LabelSeriesName1.Text = s.Title;
                LabelSeriesName1.ForeColor = s.Color;
                // Clears the previous result, so the panel never shows a second value from an
                // older pair.
                TextBoxValue2.Text = "";
                TextBoxAbs.Text = "";
                LabelSeriesName2.Text = "";
                PointsSeriesName = s.Title;
            }
            else
            {
                PointValue2 = s.ValuesLists[1].Value[valueIndex];
                // PointValue1 is non-null in this branch because the first branch handles the null
                // case. The difference is unsigned, so the order of the two clicks does not
                // matter.
                Double abs = Math.Abs((Double)PointValue1 - (Double)PointValue2);
                this.TextBoxValue2.Text = ((Double)PointValue2).ToString("F3");
                LabelSeriesName2.Text = s.Title;
                LabelSeriesName2.ForeColor = s.Color;
                TextBoxAbs.Text = abs.ToString("F3");
                Clipboard.SetText(abs.ToString("F3"));
                // Resetting both values makes the next click begin a new pair, while the text
                // boxes keep showing the last result.
                PointValue1 = null;
                PointValue2 = null;
            }
        }

        /// <summary>
        /// Resets the pair state and its text only. It leaves the panel's visibility and the click
        /// subscription untouched.
        /// </summary>
        void ClearPanel()
        {
            this.PointValue1 = null;
            this.PointValue2 = null;
            this.TextBoxValue1.Text = "";
            this.TextBoxValue2.Text = "";
            this.TextBoxAbs.Text = "";
            LabelSeriesName1.Text = "";
            LabelSeriesName2.Text = "";
            this.PointsSeriesName = "";
        }

        /// <summary>
        /// Detaches the click handler, then hides and disables the panel, so the next Ctrl press
        /// goes through the Enabled == false branch and attaches it again.
        /// </summary>
        void BtnClosePanel_Click(object sender, EventArgs e)
        {
            ClearPanel();
            TeeChartView.ClickSeries -= new Steema.TeeChart.TChart.SeriesEventHandler(this.TeeChartView_ClickSeries);
            panel1.Visible = false;
            panel1.Enabled = false;
        }

        void BtnClearValues_Click(object sender, EventArgs e)
        {
            ClearPanel();
        }

        /// <summary>
        /// Coordinates are relative to the label, which moves with the panel.
        /// </summary>
        void LblPanelTitle_MouseDown(object sender, MouseEventArgs e)
        {
            this.MouseDownPoint.X = e.X;
            this.MouseDownPoint.Y = e.Y;
            this.PanelDragged = true;
        }

        void LblPanelTitle_MouseUp(object sender, MouseEventArgs e)
        {
            PanelDragged = false;
        }

        /// <summary>
        /// The label moves with the panel, so e.X minus the grab point is the movement since the
        /// grab, and it is added to the panel's current location. The result is clamped into this
        /// control's client area. For example, with a 201-pixel panel in a 738-pixel control, NewX
        /// is at most 537. The right and bottom clamps run after the left and top ones, so in a
        /// control narrower than the panel the panel is pinned to the right edge.
        /// </summary>
        void LblPanelTitle_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.PanelDragged)
            {
                Int32 NewX = e.X - this.MouseDownPoint.X + panel1.Location.X;
                Int32 NewY = e.Y - this.MouseDownPoint.Y + panel1.Location.Y;
                if (NewX < 0)
                {
                    NewX = 0;
                }
                if (NewX + this.panel1.Width > this.Width)
                {
                    NewX = this.Width - this.panel1.Width;
                }
                if (NewY < 0)
                {
                    NewY = 0;
                }
                if (NewY + this.panel1.Height > this.Height)
                {
                    NewY = this.Height - this.panel1.Height;
                }
                this.panel1.Location = new Point(NewX, NewY);
            }
        }

        /// <summary>
        /// Same setup sequence as the parameterless constructor. The base class is also given the
        /// parent report and ContentType.Chart.
        /// </summary>
        public AspPoChart(FBaseDockReport parent)
            : base (parent, ContentType.Chart)
        {
            InitializeComponent();
            base.TeeChartView = new Steema.TeeChart.TChart();
            this.Header = AspPoHead;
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
            // The chart is disposed whether or not disposing is true. It is then set to null, so a
            // repeated Dispose skips it.
            if (TeeChartView != null)
            {
                TeeChartView.Dispose();
                TeeChartView = null;
            }
            if (mParams != null)
            {
				this.mParams = null;
            }
            base.Dispose(disposing);
        }			

        /// <summary>
        /// Has to be set before SetContent, because FillSeries reads mDataSet.DataDict directly.
        /// </summary>
        public AspPoDataSet DataSet
        {
            get { return mDataSet; }
            set { mDataSet = value; }
        }

		public AspPoParamsObj Params
		{
			get { return mParams; }
			set { mParams = value; }
		}		

        /// <summary>
        /// Removes every series and undoes the zoom. Params and DataSet stay as they are.
        /// </summary>
        public override void ClearContent()
        {
            TeeChartView.Series.Clear();
            TeeChartView.Zoom.Undo();
        }

		/// <summary>
		/// A null argument is ignored. Any other argument has to be an AspPoParamsObj, or the cast
		/// throws. Series are cleared before CreateAllSeries because each parameter's SeriesNo is
		/// taken from the current series count, so leftover series would shift every index
		/// FillSeries uses.
		/// </summary>
		public override void SetContent(IReportParameters param)
		{
            if (param == null)
                return;

			mParams = (AspPoParamsObj)param;

			// The header shows the range converted to local time. The bottom axis below uses the
			// raw values and relies on LabelsAsLocalTime for its labels.
			AspPoHead.DateFrom = mParams.DateStart.ToLocalTime();
			AspPoHead.DateTo = mParams.DateStop.ToLocalTime();
			AspPoHead.MainName = mParams.VehicleName;
			
			SetReportTitle();

            TeeChartView.Series.Clear();
            
            CreateAllSeries();
            
            FillSeries();

            TeeChartView.Zoom.Undo();
            
			// The left axis keeps an automatic maximum, but its minimum stays at the value
			// FillSeries set from the smallest analog sample.
			TeeChartView.Axes.Left.Automatic = true;
			TeeChartView.Axes.Left.AutomaticMaximum = true;
			TeeChartView.Axes.Left.AutomaticMinimum = false;
            TeeChartView.Axes.Bottom.AutomaticMinimum = false;
            TeeChartView.Axes.Bottom.AutomaticMaximum = false;
            // The bottom axis is pinned to the requested range as OLE automation dates, so gaps at
            // either end of the data stay visible.
            TeeChartView.Axes.Bottom.Minimum = mParams.DateStart.ToOADate();
            TeeChartView.Axes.Bottom.Maximum = mParams.DateStop.ToOADate();

            TeeChartView.Zoom.Undo();

            TeeChartView.Invalidate();
		}

        /// <summary>
        /// Only sets the title. mParams may still be null here, and SetReportTitle handles that
        /// case.
        /// </summary>
        public override bool InitContent()
        {
            SetReportTitle();
            
            return true;
        }

        /// <summary>
        /// Without a localizer, the designer's default MainDescName is kept.
        /// </summary>
        public override void Localize()
        {
            if (LC.Localizer != null)
            {
                this.AspPoHead.MainDescName = LC.Localizer["StdReports.Vehicle"];
            }
        }

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AspPoChart));
            this.AspPoHead = new Torlafen.Reports.RepHeader();
            this.ContextMenuChart = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.lokalizacjaNaMapieToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel2 = new System.Windows.Forms.Panel();
            this.LblPanelTitle = new System.Windows.Forms.Label();
            this.BtnClearValues = new System.Windows.Forms.Button();
            this.BtnClosePanel = new System.Windows.Forms.Button();
            this.LabelSeriesName2 = new System.Windows.Forms.Label();
            this.LabelSeriesName1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.TextBoxAbs = new System.Windows.Forms.TextBox();
            this.TextBoxValue2 = new System.Windows.Forms.TextBox();
            this.TextBoxValue1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ContextMenuChart.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // AspPoHead
            // 
            this.AspPoHead.BackColor = System.Drawing.Color.White;
            this.AspPoHead.DateFrom = new System.DateTime(((long)(0)));
            this.AspPoHead.DateTo = new System.DateTime(((long)(0)));
            this.AspPoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.AspPoHead.Location = new System.Drawing.Point(0, 0);
            this.AspPoHead.MainDescName = "Pojazd";
            this.AspPoHead.Name = "AspPoHead";
            this.AspPoHead.Size = new System.Drawing.Size(738, 26);
            this.AspPoHead.TabIndex = 3;
            // 
            // ContextMenuChart
            // 
            this.ContextMenuChart.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lokalizacjaNaMapieToolStripMenuItem});
            this.ContextMenuChart.Name = "ContextMenuChart";
            this.ContextMenuChart.Size = new System.Drawing.Size(184, 26);
            // 
            // lokalizacjaNaMapieToolStripMenuItem
            // 
            this.lokalizacjaNaMapieToolStripMenuItem.Name = "lokalizacjaNaMapieToolStripMenuItem";
            this.lokalizacjaNaMapieToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.lokalizacjaNaMapieToolStripMenuItem.Text = "Lokalizacja na mapie";
            this.lokalizacjaNaMapieToolStripMenuItem.Click += new System.EventHandler(this.lokalizacjaNaMapieToolStripMenuItem_Click);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(250)))), ((int)(((byte)(255)))));
            this.panel2.Controls.Add(this.LblPanelTitle);
            this.panel2.Controls.Add(this.BtnClearValues);
            this.panel2.Controls.Add(this.BtnClosePanel);
            this.panel2.Controls.Add(this.LabelSeriesName2);
            this.panel2.Controls.Add(this.LabelSeriesName1);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.TextBoxAbs);
            this.panel2.Controls.Add(this.TextBoxValue2);
            this.panel2.Controls.Add(this.TextBoxValue1);
            this.panel2.Controls.Add(this.label1);
            this.panel2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.panel2.Location = new System.Drawing.Point(1, 1);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(199, 193);
            this.panel2.TabIndex = 4;
            // 
            // LblPanelTitle
            // 
            this.LblPanelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LblPanelTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(120)))), ((int)(((byte)(130)))));
            this.LblPanelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.LblPanelTitle.Location = new System.Drawing.Point(-1, -1);
            this.LblPanelTitle.Name = "LblPanelTitle";
            this.LblPanelTitle.Size = new System.Drawing.Size(201, 30);
            this.LblPanelTitle.TabIndex = 6;
            this.LblPanelTitle.Text = "Różnica wartości";
            this.LblPanelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LblPanelTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LblPanelTitle_MouseDown);
            this.LblPanelTitle.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LblPanelTitle_MouseMove);
            this.LblPanelTitle.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LblPanelTitle_MouseUp);
            // 
            // BtnClearValues
            // 
            this.BtnClearValues.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnClearValues.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(120)))), ((int)(((byte)(130)))));
            this.BtnClearValues.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(175)))));
            this.BtnClearValues.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(120)))), ((int)(((byte)(130)))));
            this.BtnClearValues.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnClearValues.Image = global::Torlafen.Analisys.Properties.Resources.gumka2;
            this.BtnClearValues.Location = new System.Drawing.Point(14, 158);
            this.BtnClearValues.Name = "BtnClearValues";
            this.BtnClearValues.Size = new System.Drawing.Size(77, 23);
            this.BtnClearValues.TabIndex = 5;
            this.BtnClearValues.UseVisualStyleBackColor = true;
            this.BtnClearValues.Click += new System.EventHandler(this.BtnClearValues_Click);
            // 
            // BtnClosePanel
            // 
            this.BtnClosePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnClosePanel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(120)))), ((int)(((byte)(130)))));
            this.BtnClosePanel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(175)))));
            this.BtnClosePanel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(120)))), ((int)(((byte)(130)))));
            this.BtnClosePanel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnClosePanel.Image = global::Torlafen.Analisys.Properties.Resources.DownOne16;
            this.BtnClosePanel.Location = new System.Drawing.Point(111, 158);
            this.BtnClosePanel.Name = "BtnClosePanel";
            this.BtnClosePanel.Size = new System.Drawing.Size(75, 23);
            this.BtnClosePanel.TabIndex = 5;
            this.BtnClosePanel.UseVisualStyleBackColor = true;
            this.BtnClosePanel.Click += new System.EventHandler(this.BtnClosePanel_Click);
            // 
            // LabelSeriesName2
            // 
            this.LabelSeriesName2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelSeriesName2.AutoEllipsis = true;
            this.LabelSeriesName2.Location = new System.Drawing.Point(55, 77);
            this.LabelSeriesName2.Name = "LabelSeriesName2";
            this.LabelSeriesName2.Size = new System.Drawing.Size(131, 13);
            this.LabelSeriesName2.TabIndex = 4;
            // 
            // LabelSeriesName1
            // 
            this.LabelSeriesName1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelSeriesName1.AutoEllipsis = true;
            this.LabelSeriesName1.Location = new System.Drawing.Point(55, 38);
            this.LabelSeriesName1.Name = "LabelSeriesName1";
            this.LabelSeriesName1.Size = new System.Drawing.Size(131, 13);
            this.LabelSeriesName1.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 116);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Róznica :";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 77);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Punkt 2:";
            // 
            // TextBoxAbs
            // 
            this.TextBoxAbs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxAbs.BackColor = System.Drawing.Color.White;
            this.TextBoxAbs.Location = new System.Drawing.Point(14, 132);
            this.TextBoxAbs.Name = "TextBoxAbs";
            this.TextBoxAbs.ReadOnly = true;
            this.TextBoxAbs.Size = new System.Drawing.Size(172, 20);
            this.TextBoxAbs.TabIndex = 1;
            // 
            // TextBoxValue2
            // 
            this.TextBoxValue2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxValue2.BackColor = System.Drawing.Color.White;
            this.TextBoxValue2.Location = new System.Drawing.Point(14, 93);
            this.TextBoxValue2.Name = "TextBoxValue2";
            this.TextBoxValue2.ReadOnly = true;
            this.TextBoxValue2.Size = new System.Drawing.Size(172, 20);
            this.TextBoxValue2.TabIndex = 1;
            // 
            // TextBoxValue1
            // 
            this.TextBoxValue1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxValue1.BackColor = System.Drawing.Color.White;
            this.TextBoxValue1.Location = new System.Drawing.Point(14, 54);
            this.TextBoxValue1.Name = "TextBoxValue1";
            this.TextBoxValue1.ReadOnly = true;
            this.TextBoxValue1.Size = new System.Drawing.Size(172, 20);
            this.TextBoxValue1.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Punkt 1:";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(120)))), ((int)(((byte)(130)))));
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Enabled = false;
            this.panel1.Location = new System.Drawing.Point(448, 78);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(201, 195);
            this.panel1.TabIndex = 5;
            this.panel1.Visible = false;
            // 
            // AspPoChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(738, 682);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.AspPoHead);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AspPoChart";
            this.ContextMenuChart.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Must run only once per instance: SetupColors uses Dictionary.Add, which throws on a
        /// duplicate key if it is called again.
        /// </summary>
        void ChartBuilder()
        {
            // Only the key handler is wired here. ClickSeries stays detached until Ctrl enables
            // picking.
            TeeChartView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TeeChartView_KeyDown);
            TeeChartView.Aspect.ColorPaletteIndex = 0;
            TeeChartView.Aspect.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
            TeeChartView.Aspect.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
            TeeChartView.Aspect.View3D = false;
            TeeChartView.Aspect.ZOffset = ((double)(0));
            TeeChartView.Cursor = System.Windows.Forms.Cursors.Default;
            TeeChartView.Dock = System.Windows.Forms.DockStyle.Fill;
            TeeChartView.Footer.Font.Shadow.BlurSize = 4;
            TeeChartView.Footer.Shadow.BlurSize = 4;
            TeeChartView.Location = new System.Drawing.Point(0, 0);
            TeeChartView.Name = "TeeChartView";
            TeeChartView.Size = new System.Drawing.Size(803, 398);
            TeeChartView.SubFooter.Font.Shadow.BlurSize = 4;
            TeeChartView.SubFooter.Shadow.BlurSize = 4;
            TeeChartView.SubHeader.Font.Shadow.BlurSize = 4;
            TeeChartView.SubHeader.Shadow.BlurSize = 4;
            TeeChartView.SubHeader.Shadow.Color = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(169)))), ((int)(((byte)(169)))));
            TeeChartView.TabIndex = 2;
            TeeChartView.Axes.Bottom.AxisPen.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            TeeChartView.Axes.Bottom.Grid.Color = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            TeeChartView.Axes.Bottom.Grid.Style = System.Drawing.Drawing2D.DashStyle.Dot;
            TeeChartView.Axes.Bottom.Labels.DateTimeFormat = mTimeFormat;
            TeeChartView.Axes.Bottom.Labels.LabelsAsLocalTime = true;
            TeeChartView.Axes.Bottom.Labels.Font.Brush.Color = System.Drawing.Color.Black;
            TeeChartView.Axes.Bottom.Labels.Font.Name = "Microsoft Sans Serif";
            TeeChartView.Axes.Bottom.Labels.Font.Shadow.BlurSize = 4;
            TeeChartView.Axes.Bottom.Labels.Font.Shadow.Width = 0;
            TeeChartView.Axes.Bottom.Labels.Font.Size = 8;
            TeeChartView.Axes.Bottom.Labels.Font.SizeFloat = ((float)(8F));
            TeeChartView.Axes.Bottom.Labels.MultiLine = true;
            TeeChartView.Axes.Bottom.Labels.Separation = 50;
            TeeChartView.Axes.Bottom.Labels.Shadow.BlurSize = 4;
            TeeChartView.Axes.Bottom.Ticks.Length = 2;
            TeeChartView.Axes.Bottom.TicksInner.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            TeeChartView.Axes.Bottom.TicksInner.Visible = true;
            TeeChartView.Axes.Bottom.Title.Font.Name = "Microsoft Sans Serif";
            TeeChartView.Axes.Bottom.Title.Font.Shadow.BlurSize = 4;
            TeeChartView.Axes.Bottom.Title.Shadow.BlurSize = 4;
            TeeChartView.Axes.Depth.AxisPen.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            TeeChartView.Axes.Depth.Grid.Color = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            TeeChartView.Axes.Depth.Grid.Style = System.Drawing.Drawing2D.DashStyle.Dot;
            TeeChartView.Axes.Depth.Labels.Font.Name = "Microsoft Sans Serif";
            TeeChartView.Axes.Depth.Labels.Font.Shadow.BlurSize = 4;
            TeeChartView.Axes.Depth.Labels.Shadow.BlurSize = 4;
            TeeChartView.Axes.Depth.Ticks.Length = 2;
            TeeChartView.Axes.Depth.TicksInner.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            TeeChartView.Axes.Depth.TicksInner.Visible = true;
            TeeChartView.Axes.Depth.Title.Font.Name = "Microsoft Sans Serif";
            TeeChartView.Axes.Depth.Title.Font.Shadow.BlurSize = 4;
            TeeChartView.Axes.Depth.Title.Shadow.BlurSize = 4;
            TeeChartView.Axes.Left.AxisPen.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            TeeChartView.Axes.Left.Grid.Color = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            TeeChartView.Axes.Left.Grid.Style = System.Drawing.Drawing2D.DashStyle.Dot;
            TeeChartView.Axes.Left.Labels.Font.Name = "Microsoft Sans Serif";
            TeeChartView.Axes.Left.Labels.Font.Shadow.BlurSize = 4;
            TeeChartView.Axes.Left.Labels.Shadow.BlurSize = 4;
            TeeChartView.Axes.Left.Ticks.Length = 2;
            TeeChartView.Axes.Left.TicksInner.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            TeeChartView.Axes.Left.TicksInner.Visible = true;
            TeeChartView.Axes.Left.Title.Font.Name = "Microsoft Sans Serif";
            TeeChartView.Axes.Left.Title.Font.Shadow.BlurSize = 4;
            TeeChartView.Axes.Left.Title.Shadow.BlurSize = 4;
            // The left axis starts with a fixed minimum of 0, and FillSeries later lowers it to
            // the smallest analog value.
            TeeChartView.Axes.Left.AutomaticMinimum = false;
            TeeChartView.Axes.Left.Minimum = ((double)(0));
            TeeChartView.Axes.Left.MaximumOffset = 6;
            TeeChartView.Axes.Left.MinimumOffset = 6;
            TeeChartView.Axes.Right.AxisPen.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            TeeChartView.Axes.Right.AxisPen.Width = 1;
            TeeChartView.Axes.Right.Grid.Color = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            TeeChartView.Axes.Right.Grid.Style = System.Drawing.Drawing2D.DashStyle.Dot;
            TeeChartView.Axes.Right.Grid.Visible = false;
            TeeChartView.Axes.Right.Labels.Font.Name = "Microsoft Sans Serif";
            TeeChartView.Axes.Right.Labels.Font.Shadow.BlurSize = 4;
            TeeChartView.Axes.Right.Labels.Shadow.BlurSize = 4;
            TeeChartView.Axes.Right.Labels.Visible = false;
            TeeChartView.Axes.Right.Ticks.Length = 4;
            TeeChartView.Axes.Right.TicksInner.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            TeeChartView.Axes.Right.TicksInner.Visible = true;
            TeeChartView.Axes.Right.Title.Font.Name = "Microsoft Sans Serif";
            TeeChartView.Axes.Right.Title.Font.Shadow.BlurSize = 4;
            TeeChartView.Axes.Right.Title.Shadow.BlurSize = 4;
            // The right axis is manual with range 0..AxeRightMax. It holds the binary, TILT, LOAD,
            // RFID, DALLAS, VISAROUTE and SPEED_LIMIT series, and its labels are hidden unless
            // CreateAllSeries puts an analog series on it.
            TeeChartView.Axes.Right.Automatic = false;
            TeeChartView.Axes.Right.Maximum = AxeRightMax;
            TeeChartView.Axes.Right.Minimum = ((double)(0));

            // The custom axis is vertical and drawn on the left side. A negative relative position
            // shifts it 40 pixels further left, so it does not overlap the left axis when both are
            // in use.
            mCustomAaxis1.Horizontal = false;
            mCustomAaxis1.OtherSide = false;
            mCustomAaxis1.PositionUnits = Steema.TeeChart.PositionUnits.Pixels;
            mCustomAaxis1.RelativePosition = -40;
            mCustomAaxis1.Title.Angle = 90;
            mCustomAaxis1.MinorGrid.Visible = false;
            mCustomAaxis1.Grid.Visible = false;
            mCustomAaxis1.Automatic = false;
            mCustomAaxis1.AutomaticMinimum = false;
            mCustomAaxis1.Minimum = 0;
            mCustomAaxis1.AutomaticMaximum = false;
            mCustomAaxis1.Visible = false;


            // Legend check boxes let the user hide series, and TeeChartView_ClickLegend then
            // recomputes where the custom axis goes.
            TeeChartView.Legend.CheckBoxes = true;
            TeeChartView.Legend.Alignment = Steema.TeeChart.LegendAlignments.Left;
            TeeChartView.Legend.Brush.Color = System.Drawing.Color.White;
            TeeChartView.Legend.CustomPosition = true;
            TeeChartView.Legend.Font.Shadow.BlurSize = 4;
            TeeChartView.Legend.Shadow.BlurSize = 4;
            TeeChartView.Legend.Shadow.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            TeeChartView.Legend.Shadow.Visible = false;
            TeeChartView.Legend.ResizeChart = false;
            TeeChartView.Legend.Symbol.Shadow.BlurSize = 4;
            TeeChartView.Legend.Symbol.Width = 20;
            TeeChartView.Legend.Top = 12;
            TeeChartView.Legend.Left = 130;
            TeeChartView.Legend.Right = 200;
            TeeChartView.Legend.Bottom = 19;
            TeeChartView.Legend.TopLeftPos = -44;
            TeeChartView.Legend.Brush.Transparency = 30;

            // Both handlers put the right axis range back, so scrolling and zoom undo only ever
            // change the other axes.
            TeeChartView.UndoneZoom += new EventHandler(TeeChartView_UndoneZoom);
            TeeChartView.Scroll += new EventHandler(TeeChartView_Scroll);

            TeeChartView.Header.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            TeeChartView.Header.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            TeeChartView.Header.Brush.Gradient.SigmaFocus = ((float)(0));
            TeeChartView.Header.Brush.Gradient.SigmaScale = ((float)(0));
            TeeChartView.Header.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            TeeChartView.Header.Font.Brush.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            TeeChartView.Header.Font.Name = "Microsoft Sans Serif";
            TeeChartView.Header.Font.Shadow.BlurSize = 4;
            TeeChartView.Header.Pen.Visible = false;
            TeeChartView.Header.Visible = false;
            TeeChartView.Header.Shadow.BlurSize = 4;
            TeeChartView.Header.Shadow.Color = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(169)))), ((int)(((byte)(169)))));
            TeeChartView.Header.Shadow.Height = 0;
            TeeChartView.Header.Shadow.Width = 0;
            TeeChartView.Panel.Bevel.Outer = Steema.TeeChart.Drawing.BevelStyles.None;
            TeeChartView.Panel.Brush.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            TeeChartView.Panel.Brush.Gradient.Direction = System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal;
            TeeChartView.Panel.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(255)))), ((int)(((byte)(240)))));
            TeeChartView.Panel.Brush.Gradient.GammaCorrection = true;
            TeeChartView.Panel.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            TeeChartView.Panel.Brush.Gradient.SigmaFocus = ((float)(0));
            TeeChartView.Panel.Brush.Gradient.SigmaScale = ((float)(0));
            TeeChartView.Panel.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            TeeChartView.Panel.Brush.Gradient.Style.Direction = Steema.TeeChart.Drawing.PathGradientMode.ToCenterX;
            TeeChartView.Panel.Brush.Gradient.UseMiddle = false;
            TeeChartView.Panel.Pen.Color = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(122)))), ((int)(((byte)(223)))));
            TeeChartView.Panel.Pen.Visible = true;
            TeeChartView.Panel.Pen.Width = 3;
            TeeChartView.Panel.MarginRight = 30;
            TeeChartView.Panel.MarginBottom = 20;
            TeeChartView.Panel.MarginLeft = 70;
            TeeChartView.Panel.MarginTop = 10;
            TeeChartView.Panel.MarginUnits = Steema.TeeChart.PanelMarginUnits.Pixels;
            TeeChartView.Panel.Shadow.Visible = false;
            TeeChartView.Walls.Back.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            TeeChartView.Walls.Back.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            TeeChartView.Walls.Back.Brush.Gradient.SigmaFocus = ((float)(0));
            TeeChartView.Walls.Back.Brush.Gradient.SigmaScale = ((float)(0));
            TeeChartView.Walls.Back.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            TeeChartView.Walls.Back.Brush.Gradient.Visible = false;
            TeeChartView.Walls.Back.Brush.Visible = false;
            TeeChartView.Walls.Back.Shadow.BlurSize = 4;
            TeeChartView.Walls.Bottom.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(209)))), ((int)(((byte)(36)))));
            TeeChartView.Walls.Bottom.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            TeeChartView.Walls.Bottom.Brush.Gradient.SigmaFocus = ((float)(0));
            TeeChartView.Walls.Bottom.Brush.Gradient.SigmaScale = ((float)(0));
            TeeChartView.Walls.Bottom.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(124)))), ((int)(((byte)(188)))), ((int)(((byte)(13)))));
            TeeChartView.Walls.Bottom.Brush.Gradient.Visible = true;
            TeeChartView.Walls.Bottom.Shadow.BlurSize = 4;
            TeeChartView.Walls.Left.Brush.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            TeeChartView.Walls.Left.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(209)))), ((int)(((byte)(36)))));
            TeeChartView.Walls.Left.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            TeeChartView.Walls.Left.Brush.Gradient.SigmaFocus = ((float)(0));
            TeeChartView.Walls.Left.Brush.Gradient.SigmaScale = ((float)(0));
            TeeChartView.Walls.Left.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(124)))), ((int)(((byte)(188)))), ((int)(((byte)(13)))));
            TeeChartView.Walls.Left.Brush.Gradient.Visible = true;
            TeeChartView.Walls.Left.Shadow.BlurSize = 4;
            TeeChartView.Walls.Right.Brush.Color = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            TeeChartView.Walls.Right.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(209)))), ((int)(((byte)(36)))));
            TeeChartView.Walls.Right.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            TeeChartView.Walls.Right.Brush.Gradient.SigmaFocus = ((float)(0));
            TeeChartView.Walls.Right.Brush.Gradient.SigmaScale = ((float)(0));
            TeeChartView.Walls.Right.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(124)))), ((int)(((byte)(188)))), ((int)(((byte)(13)))));
            TeeChartView.Walls.Right.Brush.Gradient.Visible = true;
            TeeChartView.Walls.Right.Shadow.BlurSize = 4;

            // Hover tips show X and Y of a point. Their text passes through GetSeriesMark, which
            // turns the time into local time.
            Steema.TeeChart.Tools.MarksTip marksTip = new Steema.TeeChart.Tools.MarksTip();
            TeeChartView.Tools.Add(marksTip);
            marksTip.HideDelay = 5000;
            marksTip.MouseDelay = 200;
            marksTip.Style = Steema.TeeChart.Styles.MarksStyles.XY;
            // The custom axis is registered here, before CreateSeries assigns it as CustomVertAxis
            // on ADC and TEMP_MAP series.
            TeeChartView.Axes.Custom.Add(mCustomAaxis1);

            // Setting child index 0 makes the Fill-docked chart lay out last, inside the space the
            // top-docked header leaves. BringToFront then keeps the floating panel above the
            // chart.
            this.TeeChartView.ContextMenuStrip = this.ContextMenuChart;
            this.Controls.Add(this.TeeChartView);
            this.Controls.SetChildIndex(this.TeeChartView, 0);
            this.panel1.BringToFront();

            this.TeeChartView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TeeChartView_MouseMove);
            this.TeeChartView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TeeChartView_MouseUp);
            this.TeeChartView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TeeChartView_MouseDown);

            // Legend clicks toggle series visibility, so the custom axis layout is recalculated
            // after each one.
            this.TeeChartView.ClickLegend += new System.Windows.Forms.MouseEventHandler(this.TeeChartView_ClickLegend);
            this.SetupColors();
        }
        /// <summary>
        /// Each entry lists the colours GetColor cycles through for successive parameters of that
        /// type. Every list needs at least one colour, because GetColor indexes Colors[0] after
        /// wrapping.
        /// </summary>
        private void SetupColors()
        {
            mColors.Add(ParamTypes.TEMP_MAP, new SeriesColor(new Color[] { Color.Indigo, Color.HotPink, Color.OliveDrab }));
            mColors.Add(ParamTypes.ADC_CRAWLER, new SeriesColor(new Color[] {Color.DarkSlateGray, Color.PaleVioletRed, Color.Olive, Color.OrangeRed, Color.DarkGray}));
            mColors.Add(ParamTypes.LOAD, new SeriesColor(new Color[] {Color.Maroon, Color.Purple, Color.Cyan, Color.Brown, Color.Lime, Color.Magenta}));
            mColors.Add(ParamTypes.ADC_DISTANCE, new SeriesColor(new Color[] {Color.DarkGreen}));
            mColors.Add(ParamTypes.ADC_WHEELS, new SeriesColor(new Color[] {Color.Khaki}));
            mColors.Add(ParamTypes.ALTITUDE, new SeriesColor(new Color[] {Color.Cyan}));
            mColors.Add(ParamTypes.BARO, new SeriesColor(new Color[] {Color.Aqua}));
            mColors.Add(ParamTypes.ADC, new SeriesColor(new Color[] {Color.Crimson, Color.Gray}));
            mColors.Add(ParamTypes.FUEL, new SeriesColor(new Color[] {Color.DarkCyan, Color.DarkMagenta, Color.Firebrick}));
            mColors.Add(ParamTypes.DALLAS_REL, new SeriesColor(new Color[] {Color.Navy}));
            mColors.Add(ParamTypes.DALLAS, new SeriesColor(new Color[] {Color.Yellow}));
            mColors.Add(ParamTypes.ENGINE_CANBUS, new SeriesColor(new Color[] {Color.MediumVioletRed}));
            mColors.Add(ParamTypes.BINARY_PARAMS, new SeriesColor(new Color[] {Color.Goldenrod, Color.Gold}));
            mColors.Add(ParamTypes.GSM_PARAMS, new SeriesColor(new Color[] {Color.Orchid, Color.Violet}));
            mColors.Add(ParamTypes.FUEL_TANK, new SeriesColor(new Color[] { Color.Violet }));
            mColors.Add(ParamTypes.TILT, new SeriesColor(new Color[] { Color.SkyBlue }));
            mColors.Add(ParamTypes.ENGINE_EVENT, new SeriesColor(new Color[] { Color.Tomato}));
            mColors.Add(ParamTypes.LOAD_RFID, new SeriesColor(new Color[] { Color.GreenYellow}));
            mColors.Add(ParamTypes.SPEED, new SeriesColor(new Color[] {Color.Green, Color.Chartreuse}));
            mColors.Add(ParamTypes.DALLAS_TEMP, new SeriesColor(new Color[] { Color.DeepPink, Color.Coral, Color.Peru }));
            mColors.Add(ParamTypes.SPEED_LIMIT, new SeriesColor(new Color[] { Color.Teal }));
            mColors.Add(ParamTypes.VISAROUTE, new SeriesColor(new Color[] { Color.Black }));
            mColors.Add(ParamTypes.VOLTAGE, new SeriesColor(new Color[] { Color.IndianRed}));

        }

        /// <summary>
        /// A new press clears the menu suppression and records the origin for both drag detection
        /// and the map lookup.
        /// </summary>
        void TeeChartView_MouseDown(object sender, MouseEventArgs e)
        {
            mNoContextMenu = false;
            mP.X = e.X;
            mP.Y = e.Y;
        }

        /// <summary>
        /// The menu opens on right-button release only if the pointer has not moved more than 6
        /// pixels since the press. This lets a right-drag pan the chart without popping up the
        /// menu.
        /// </summary>
        void TeeChartView_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                this.ContextMenuChart.Visible = !mNoContextMenu;
            }
        }

        /// <summary>
        /// Either axis alone can trip the threshold. For example, a press at (100,100) followed by
        /// a move to (105,107) gives dy = 7 &gt; 6, which suppresses the menu.
        /// </summary>
        private void TeeChartView_MouseMove(object sender, MouseEventArgs e)
        {
            bool diff = (Math.Abs(e.X - mP.X) > 6);
            if (!diff)
                diff = (Math.Abs(e.Y - mP.Y) > 6);

            if (diff && !mNoContextMenu)
            {
                mNoContextMenu = true;
            }
        }

        /// <summary>
        /// Restores the fixed right axis range after a pan, so the stair lines keep their levels.
        /// </summary>
        void TeeChartView_Scroll(object sender, EventArgs e)
        {
            TeeChartView.Axes.Right.Maximum = AxeRightMax;
            TeeChartView.Axes.Right.Minimum = 0;
        }

        /// <summary>
        /// Same restore as on scroll, followed by a refresh to redraw with the restored range.
        /// </summary>
        void TeeChartView_UndoneZoom(object sender, EventArgs e)
        {
            TeeChartView.Axes.Right.Maximum = AxeRightMax;
            TeeChartView.Axes.Right.Minimum = 0;
            TeeChartView.Refresh();
        }

        /// <summary>
        /// Classifies the visible series: those on the custom axis, and any others not on the right
        /// axis (which use the left axis). The custom axis sits at position 0 only when it is the
        /// sole left-side axis in use. Otherwise it moves 40 pixels left, and the left margin
        /// widens from 30 to 70 when the custom axis is shown.
        /// </summary>
        void TeeChartView_ClickLegend(object sender, MouseEventArgs e)
        {
            Boolean SerieWithCustomAxisExists = false;
            Boolean SerieWithSecodaryAxisExists = false;
            foreach (Series s in TeeChartView.Series)
            {
                if (s.Visible == true && s.CustomVertAxis == mCustomAaxis1)
                    SerieWithCustomAxisExists = true;
                else if (s.Visible == true && s.VertAxis != Steema.TeeChart.Styles.VerticalAxis.Right)
                    SerieWithSecodaryAxisExists = true;
            }
            if (SerieWithCustomAxisExists == true && SerieWithSecodaryAxisExists == false)
                mCustomAaxis1.RelativePosition = 0;
            else
                mCustomAaxis1.RelativePosition = -40;

            if (SerieWithCustomAxisExists == true)
                TeeChartView.Panel.MarginLeft = 70;
            else
                TeeChartView.Panel.MarginLeft = 30;

            mCustomAaxis1.Visible = SerieWithCustomAxisExists;
        }
        
        /// <summary>
        /// Turns the right-click position into a time, asks ValuesLocation for the vehicle's
        /// coordinates at that time, and sends them to the map form. Any failure stops early: no
        /// series, no location (with a message), no such form registered, or no user access (with
        /// an error message).
        /// </summary>
        private void lokalizacjaNaMapieToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
            Torlafen.Maps.LocationPoint lpoint = new Torlafen.Maps.LocationPoint();
            
            if (this.TeeChartView.Series.Count == 0)
            {
                return;
            }

            // The first series is enough for the conversion, because every series shares the
            // bottom time axis. mP holds the position where the right button was pressed.
            Steema.TeeChart.Drawing.PointDouble p = this.TeeChartView.Series[0].ScreenPointToValuePoint(mP.X, mP.Y);
            lpoint.DateTimeIn = DateTime.FromOADate(p.X);
            if (!ValuesLocation.GetLonLat(this.mParams.MOID, ref lpoint))
            {
                TorlafenMessageBox.Show(LC.Localizer["Analisys.NoLocation"], "BradeZa");
                return;
            }

            Torlafen.Maps.AspPoMapData data = new Torlafen.Maps.AspPoMapData();
            data.MOID = this.mParams.MOID;
            // The vehicle reference is filled only when the measure objects cache is available.
            // Otherwise it keeps its default.
            MeasureObjectsCache c = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;
            if (c != null)
            {
                MeasureObjectObj mo = c.GetItem(this.mParams.MOID);
                data.VehicleRefNr = mo.RefName;

            }
            data.VehicleName = this.mParams.VehicleName;
            data.LPoint.SetValues(lpoint);

            // The target form is looked up by name, and the method returns without a message when
            // it is not registered.
            FormInfo fi = AGS.GetFormByName("FormReportsMap");
            if (fi == null)
                return;

            if(!AGS.Glob.User.HasAccessToForm(fi))
            {
                TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], 
                    LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }

            // ParentForm has to implement IFormPlugin, because its form id becomes the message
            // sender.
            this.ParentReportForm.FormMessage( this, new FormMessageArgs(0, EFormMessageType.MODIFICATION,
                ((IFormPlugin)this.ParentForm).Info.IdForm, fi.IdForm, data) );            
        }

        /// <summary>
        /// Walks each timestamp row. Each parameter reads its own fields starting at FirstFieldPos,
        /// where a null field means no sample at that time. Most cells are unboxed straight to
        /// double, Int16, Int32, Int64, DateTime or bool, so a cell boxed as any other type throws
        /// InvalidCastException.
        /// </summary>
        void FillSeries()
        {
            int s = 0;
            double maxLimit = 0;
            double minLimit = 0;
            double tempMax = 0;
            // Clears the states carried between rows, so binary and RFID lines start from a known
            // value on every rebuild.
            mParams.ResetActualValues();

            foreach (DateTime dt in mDataSet.DataDict.Keys)
            {
                object[] data = mDataSet.DataDict[dt];
                
                // Each row restarts the level counter at 18, and every binary parameter takes the
                // next level down: 16, 14, 12 and so on. This stacks their on-states at distinct
                // heights on the right axis, with off drawn at 0. A ninth binary parameter reaches
                // level 0.
                s = 18;
                foreach (ParameterObjExt pobj in mParams.ParamList)
                {
                    if (pobj.ParamIsBinary())
                    {
                        s = s - 2;
                        double val;
                        // A missing sample repeats the last known state, so the stair line stays
                        // continuous across rows without data.
                        if (data[pobj.FirstFieldPos] == null)
                        {
                            val = pobj.ActualValue ? 1 : 0;
                        }
                        else
                        {
                            val = ((bool)data[pobj.FirstFieldPos]) ? 1 : 0;
                            pobj.ActualValue = (bool)data[pobj.FirstFieldPos];
                        }

                        TeeChartView.Series[pobj.SeriesNo].Add(dt, val * s);
                    }
                    else if (pobj.ParamType == ParamTypes.LOAD_RFID)
                    {
                        double val;
                        // An RFID value is held until the stop time of its last record. After that
                        // the line drops to 0 and the held data is cleared. This check runs before
                        // the current row's record is read, so a record at this timestamp
                        // overrides it.
                        if ((pobj.RFIDStop != DateTime.MinValue) && (dt <= pobj.RFIDStop))
                        {
                            val = (pobj.RFIDValue > 0) ? 1 : 0;
                            String RFIDName = this.GetRFIDName(pobj.RFIDValue, pobj.RFIDIdTable, pobj.RFIDIdObject);
                        }
                        else
                        {
                            val = 0;
                            pobj.ResetRFID();
                        }

                        // Record layout: stop time at FirstFieldPos, tag value at +1, and an
                        // optional object id at +2 and table id at +3. A non-zero tag draws at 20
                        // on the right axis.
                        if (data[pobj.FirstFieldPos] != null)
                        {
                            pobj.RFIDStop = (DateTime)data[pobj.FirstFieldPos];
                            pobj.RFIDValue = (Int64)data[pobj.FirstFieldPos + 1];
                            if (data[pobj.FirstFieldPos + 2] != null)
                                pobj.RFIDIdObject = (Int32)data[pobj.FirstFieldPos + 2];
                            if (data[pobj.FirstFieldPos + 3] != null)
                                pobj.RFIDIdTable = (Int16)data[pobj.FirstFieldPos + 3];
                            val = (pobj.RFIDValue > 0) ? 1 : 0;
                            String RFIDName = this.GetRFIDName(pobj.RFIDValue, pobj.RFIDIdTable, pobj.RFIDIdObject);

                        }
                        TeeChartView.Series[pobj.SeriesNo].Add(dt, val * 20);
                    }
                    else if (pobj.ParamType == ParamTypes.GSM_PARAMS)
                    {
                        // GSM_PARAMS owns two series. SeriesNo is the later one, and the one
                        // before it is the first series CreateSeries added.
                        if (data[pobj.FirstFieldPos] != null)
                        {
                            TeeChartView.Series[pobj.SeriesNo - 1].Add(dt, (Double)data[pobj.FirstFieldPos]);
                        }
                        if (data[pobj.FirstFieldPos + 1] != null)
                        {
                            TeeChartView.Series[pobj.SeriesNo].Add(dt, (Double)data[pobj.FirstFieldPos + 1]);
                        }
                    }
                    else if (pobj.ParamType == ParamTypes.AC_LAT_LON)
                    {
                        // AC_LAT_LON owns three consecutive series ending at SeriesNo, fed from
                        // three consecutive fields read as Int16.
                        if (data[pobj.FirstFieldPos] != null)
                        {
                            TeeChartView.Series[pobj.SeriesNo - 2].Add(dt, (Int16)data[pobj.FirstFieldPos]);
                        }
                        if (data[pobj.FirstFieldPos + 1] != null)
                        {
                            TeeChartView.Series[pobj.SeriesNo - 1].Add(dt, (Int16)data[pobj.FirstFieldPos + 1]);
                        }
                        if (data[pobj.FirstFieldPos + 2] != null)
                        {
                            TeeChartView.Series[pobj.SeriesNo].Add(dt, (Int16)data[pobj.FirstFieldPos + 2]);
                        }
                    }
                    else if (data[pobj.FirstFieldPos] != null)
                    {
                        Double val = (Double)data[pobj.FirstFieldPos];
                        if (val < minLimit)
                            minLimit = val;

                        if (val > maxLimit)
                            maxLimit = val;

                        // tempMax looks only at ADC and TEMP_MAP values.
                        if ((pobj.ParamType == ParamTypes.ADC) || (pobj.ParamType == ParamTypes.TEMP_MAP))
                        {
                            if (tempMax < val)
                                tempMax = val;
                        }
                        // Only a series drawn in Blue gets per-point colours from the fuel change
                        // info. GetColor(ParameterObjExt) picks Blue only for the main fuel
                        // parameter.
                        if( TeeChartView.Series[pobj.SeriesNo].Color==Color.Blue)
                        {
                            TeeChartView.Series[pobj.SeriesNo].Add(dt, val, GetColor(dt));
                        }
                        else
                        {
                            TeeChartView.Series[pobj.SeriesNo].Add(dt, val);

                        }
                    }
                }
            }
            
            // For example, samples of -3 and 85 give a left and custom axis minimum of -3. Every
            // value that raises tempMax is also compared into maxLimit, so tempMax never exceeds
            // maxLimit and the custom axis maximum ends up equal to maxLimit (85 here).
            TeeChartView.Axes.Left.Minimum = minLimit;
            mCustomAaxis1.Minimum = minLimit;
            if( tempMax < maxLimit)
            {
                mCustomAaxis1.Maximum = maxLimit;
            }
            else
            {
                mCustomAaxis1.Maximum = tempMax;
            }
        }

        /// <summary>
        /// Per-point colour for the main fuel line. Without fuel change info every point is blue.
        /// Each range excludes its start and includes its stop. The level start and stop windows
        /// are checked first, so a time inside both a level window and a line range comes out light
        /// green.
        /// </summary>
        private Color GetColor(DateTime dt)
        {
            if (mParams.FuelChangeInfo == null)
            {
                return Color.Blue;
            }
            FuelChangeInfo info = mParams.FuelChangeInfo;
            if (((dt > info.LevelStart.Start) && (dt <= info.LevelStart.Stop)) ||
                ((dt > info.LevelStop.Start) && (dt <= info.LevelStop.Stop)))
            {
                return Color.LightGreen;
            }
            if (info.Lines != null)
            {
                foreach (FuelChangeInfo.TimeRange tr in info.Lines)
                {
                    if ((dt > tr.Start) && (dt <= tr.Stop))
                    {
                        return Color.Red;
                    }
                }
            }
            return Color.Blue;
        }
        
        /// <summary>
        /// A tag of 0 gives an empty name. When the table or object id is missing, the raw tag
        /// number is returned. Table id 6 resolves through the workers cache, and every other
        /// non-zero table id through the trailers cache.
        /// </summary>
        private String GetRFIDName(Int64 val, Int16 idTable, Int32 idObject)
        {
            if (val == 0)
            {
                return "";
            }
            if ((idTable == 0) || (idObject == 0))
            {
                return val.ToString();
            }
            else
            {
                if (idTable == 6)
                {
                    return this.GetWorkerName(idObject);
                }
                else
                {
                    return this.GetTrailerName(idObject);
                }
            }
        }

        /// <summary>
        /// Returns the worker's first and last name joined by a space, or an empty string when the
        /// cache or the worker is missing.
        /// </summary>
        private String GetWorkerName(Int32 idObject)
        {
            WorkersCache wWorkersCache = AGS.CacheMgr.GetCache( CardFiles.Workers, CacheRefreshType.DEFAULT ) as WorkersCache;
            if ( wWorkersCache == null )
                return ("");
            WorkerCacheObj wWorker = wWorkersCache.TryGetItem(idObject);
            if (wWorker == null)
            {
                return "";
            }
            return String.Format("{0} {1}", wWorker.Name, wWorker.LastName);
        }

        /// <summary>
        /// Returns the trailer name, or an empty string when the cache or the item is missing.
        /// </summary>
        private String GetTrailerName(Int32 idObject)
        {
            TrailersCache wTrailersCache = AGS.CacheMgr.GetCache( CardFiles.Trailers, CacheRefreshType.DEFAULT ) as TrailersCache;
            if ( wTrailersCache == null )
                return ("");
            TrailerObj wTrailer = wTrailersCache.TryGetItem(idObject);
            if (wTrailer == null)
            {
                return "";
            }
            return wTrailer.Name;
        }

        /// <summary>
        /// The fuel aggregation cache is refreshed first, because GetColor consults it through
        /// IsMainFuel for every FUEL parameter. Colour counters are reset so that rebuilding the
        /// same list gives the same colours. The loop also records whether any ADC or TEMP_MAP
        /// series exists, and whether any other series exists that is neither binary nor one of the
        /// three right-axis types.
        /// </summary>
        void CreateAllSeries()
        {
            AGS.CacheMgr.RefreshCache( CardFiles.FuelAggregation );
            ResetColors();
            Boolean AnalogSerieExists = false;
            Boolean NotAnalogAllowSerieExists = false;
            Int32 rightVisibleSeriesCount = 0;
            foreach (ParameterObjExt pobj in mParams.ParamList)
            {
                rightVisibleSeriesCount += this.CreateSeries(pobj, this.GetColor(pobj));
                if ((pobj.ParamType == ParamTypes.ADC) || (pobj.ParamType == ParamTypes.TEMP_MAP))
                {
                    AnalogSerieExists = true;
                }
                else if ((pobj.ParamType != ParamTypes.DALLAS) &&
                         (pobj.ParamType != ParamTypes.VISAROUTE) &&
                         (pobj.ParamType != ParamTypes.SPEED_LIMIT) &&
                         !pobj.IsBinary)
                {
                    NotAnalogAllowSerieExists = true;
                }
            }
            
            this.mCustomAaxis1.Visible = AnalogSerieExists;

            // The custom axis takes position 0 only when it would be the sole left-side axis.
            // Otherwise it moves left of the standard left axis, matching
            // TeeChartView_ClickLegend.
            if (AnalogSerieExists == true && NotAnalogAllowSerieExists == false)
                this.mCustomAaxis1.RelativePosition = 0;
            else
                mCustomAaxis1.RelativePosition = -40;

            if (AnalogSerieExists == true)
                TeeChartView.Panel.MarginLeft = 70;
            else
                TeeChartView.Panel.MarginLeft = 30;

            this.mCustomAaxis1.Visible = AnalogSerieExists;

            // rightVisibleSeriesCount counts only the analog series that CreateSeries moved to the
            // right axis, so right axis labels appear just for those.
            this.TeeChartView.Axes.Right.Labels.Visible = rightVisibleSeriesCount > 0;
        }

        /// <summary>
        /// The main fuel parameter always gets Blue, which FillSeries later takes as the signal for
        /// per-point fuel colouring. Other types take the next colour of their cycle and wrap
        /// around. For example, a fourth TEMP_MAP parameter finds Used = 3, which equals the list
        /// length, and gets Indigo again. A type with no entry gets Black.
        /// </summary>
        private Color GetColor(ParameterObjExt p)
        {
            if (p.ParamType == ParamTypes.FUEL && this.IsMainFuel(p.Index))
                return Color.Blue;

            SeriesColor c;
            if (this.mColors.TryGetValue(p.ParamType, out c))
            {
                if (c.Used >= c.Colors.Length)
                    c.Used = 0;
                // SeriesColor is a class, so incrementing Used here changes the instance held in
                // mColors.
                return c.Colors[c.Used++];
            }
            return Color.Black;
        }

        private void ResetColors()
        {
            foreach (SeriesColor c in mColors.Values)
                c.Used = 0;
        }

        /// <summary>
        /// A parameter counts as main fuel when any enabled aggregation entry links its id to
        /// aggregation value 1. A missing cache gives false.
        /// </summary>
        private Boolean IsMainFuel(Int32 idParam)
        {
            FuelAggregationCache fac = AGS.CacheMgr.GetCache(CardFiles.FuelAggregation, CacheRefreshType.DEFAULT) as FuelAggregationCache;
            if(fac == null)
                return false;
            foreach( FuelAggregationObj f in fac.Items)
                if (f.IdParameter == idParam && !f.OffFlag && f.IdAggregationValue != null && f.IdAggregationValue == 1)
                    return true;
            return false;
        }

        /// <summary>
        /// Adds every series for one parameter and returns 1 only when a default-branch series goes
        /// on the right axis, which CreateAllSeries sums. Multi-series types add their earlier
        /// series directly. The last one is added at the end, after SeriesNo records the index it
        /// receives, and FillSeries counts back from that index.
        /// </summary>
        Int32 CreateSeries(ParameterObjExt p, Color c)
        {
            Steema.TeeChart.Styles.Series Series = null;
            int serieCount = 0;

            switch (p.ParamType)
            {
                case ParamTypes.LOAD:
                case ParamTypes.BINARY_PARAMS:
                case ParamTypes.TILT:
                    Series = this.AddBinarySeries(p, c);
                    break;
                case ParamTypes.GSM_PARAMS:
                    // The GSM_PARAMS pair: the first series uses the cycled colour and the second
                    // uses a fixed SkyBlue.
                    Series = this.AddAnalogSeries(LC.Localizer["Analisys.Lon"], c);
                    Series.GetSeriesMark += new Steema.TeeChart.Styles.Series.GetSeriesMarkEventHandler(GetSeriesMark);
                    TeeChartView.Series.Add(Series);
                    Series = this.AddAnalogSeries(LC.Localizer["Analisys.Lat"], Color.SkyBlue);
                    break;
                case ParamTypes.AC_LAT_LON:
                    // The three AC_LAT_LON series have fixed colours after the first. The Blue
                    // third series gets no fuel colouring, because FillSeries handles AC_LAT_LON
                    // in its own branch.
                    Series = this.AddAnalogSeries(LC.Localizer["Analisys.maxAccelerating"], c);
                    Series.GetSeriesMark += new Steema.TeeChart.Styles.Series.GetSeriesMarkEventHandler(GetSeriesMark);
                    TeeChartView.Series.Add(Series);
                    Series = this.AddAnalogSeries(LC.Localizer["Analisys.maxDecelerating"], Color.SkyBlue);
                    Series.GetSeriesMark += new Steema.TeeChart.Styles.Series.GetSeriesMarkEventHandler(GetSeriesMark);
                    TeeChartView.Series.Add(Series);
                    Series = this.AddAnalogSeries(LC.Localizer["Analisys.maxAccelTurn"], Color.Blue);
                    break;
                case ParamTypes.LOAD_RFID:
                    Series = this.AddRFIDSeries(p, c);
                    break;
                case ParamTypes.TEMP_MAP:
                    // TEMP_MAP lines are drawn as stairs and scaled on the custom axis together
                    // with ADC.
                    Series = this.AddAnalogSeries(p.Name, c, true);
                    if (p.ParamType == ParamTypes.TEMP_MAP)
                    {
                        Series.CustomVertAxis = this.mCustomAaxis1;
                    }
                    break;
                default:
                    Series = this.AddAnalogSeries(p.Name, c);
                    // These three types share the fixed right axis with the binary lines instead
                    // of the left axis.
                    if ((p.ParamType == ParamTypes.VISAROUTE) ||
                        (p.ParamType == ParamTypes.SPEED_LIMIT) ||
                        (p.ParamType == ParamTypes.DALLAS))
                    {
                        Series.VertAxis = Steema.TeeChart.Styles.VerticalAxis.Right;
                        serieCount = 1;
                    }
                    if (p.ParamType == ParamTypes.ADC)
                    {
                        Series.CustomVertAxis = mCustomAaxis1;
                    }
                    break;
            }

            // Read before the final Add, so it equals the index this series gets.
            p.SeriesNo = TeeChartView.Series.Count;
            Series.GetSeriesMark += new Steema.TeeChart.Styles.Series.GetSeriesMarkEventHandler(GetSeriesMark);
            TeeChartView.Series.Add(Series);
            return serieCount;
        }

        Steema.TeeChart.Styles.Series AddBinarySeries(ParameterObjExt p, Color color)
        {
            Line LineSerie = new Line();
            LineSerie.Title = p.Name;

            LineSerie.Color = color;
            LineSerie.ColorEach = false;
            LineSerie.Depth = 0;
            LineSerie.LineHeight = 8;                        
            LineSerie.LinePen.Width = 3;
            LineSerie.Stairs = true;
            LineSerie.XValues.DataMember = "X";
            LineSerie.XValues.DateTime = true;
            LineSerie.XValues.Order = Steema.TeeChart.Styles.ValueListOrder.Ascending;
            LineSerie.YValues.DataMember = "Y";
            LineSerie.VertAxis = Steema.TeeChart.Styles.VerticalAxis.Right;

            return LineSerie;
        }

        Steema.TeeChart.Styles.Series AddAnalogSeries(String name, Color color)
        {
            return AddAnalogSeries(name, color, false);
        }

        /// <summary>
        /// Same setup as the binary line but 2 pixels wide and on the default left axis, unless the
        /// caller reassigns it. stairs is true only for TEMP_MAP.
        /// </summary>
        Steema.TeeChart.Styles.Series AddAnalogSeries(String name, Color color, Boolean stairs)
        {
            Line LineSerie = new Line();
            LineSerie.Title = name;

            LineSerie.Color = color;
            LineSerie.ColorEach = false;
            LineSerie.Depth = 0;
            LineSerie.LineHeight = 8;                        
            LineSerie.LinePen.Width = 2;
            LineSerie.Stairs = stairs;
            LineSerie.XValues.DataMember = "X";
            LineSerie.XValues.DateTime = true;
            LineSerie.XValues.Order = Steema.TeeChart.Styles.ValueListOrder.Ascending;
            LineSerie.YValues.DataMember = "Y";

            return LineSerie;
        }

        /// <summary>
        /// Expects mark text of exactly three space-separated tokens: date, time and value. It
        /// parses the first two with the invariant culture, treats them as UTC, and rewrites them
        /// in local time. For example, with a one-hour offset 08:00:00 becomes 09:00:00. Any other
        /// token count, or a parse failure, leaves the text unchanged.
        /// </summary>
        private void GetSeriesMark(Series series, GetSeriesMarkEventArgs e)
        {
            if (e.MarkText != null)
            {
                String[] split = e.MarkText.Split(' ');
                DateTime dt;
                if ((split.Length == 3) && 
                    DateTime.TryParseExact(split[0] + " " + split[1], mTimeFormat, 
                    System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dt))
                {
                    e.MarkText = dt.ToLocalTime().ToString(mTimeFormat) + " " + split[2];
                }
            }
        }

        /// <summary>
        /// Same settings as AddBinarySeries. RFID lines also sit on the right axis and draw their
        /// 0/20 levels as stairs.
        /// </summary>
        Steema.TeeChart.Styles.Series AddRFIDSeries(ParameterObjExt p, Color color)
        {
            Line LineSerie = new Line();
            LineSerie.Title = p.Name;

            LineSerie.Color = color;
            LineSerie.ColorEach = false;
            LineSerie.Depth = 0;
            LineSerie.LineHeight = 8;                        
            LineSerie.LinePen.Width = 3;
            LineSerie.Stairs = true;
            LineSerie.XValues.DataMember = "X";
            LineSerie.XValues.DateTime = true;
            LineSerie.XValues.Order = Steema.TeeChart.Styles.ValueListOrder.Ascending;
            LineSerie.YValues.DataMember = "Y";
            LineSerie.VertAxis = Steema.TeeChart.Styles.VerticalAxis.Right;

            return LineSerie;
        }

        /// <summary>
        /// The title is the localized label followed by the vehicle name. Before any parameters are
        /// set, the name part is empty.
        /// </summary>
        private void SetReportTitle()
        {
            ReportTitle = String.Format("{0} {1}", LC.Localizer["Analisys.ASP_PO_Label"], mParams != null ? mParams.VehicleName : "");
        }

        /// <summary>
        /// A colour list and a cursor into it. GetColor reads and advances the cursor, and
        /// ResetColors sets it back to 0.
        /// </summary>
        class SeriesColor
        {
            public Color[] Colors;
            public int Used;

            /// <summary>
            /// Leaves Colors null, so Colors must be set before GetColor reads its Length.
            /// </summary>
            public SeriesColor()
            {
                
            }
            public SeriesColor(Color[] colors)
            {
                Colors = colors;
            }
        }
    }
}
