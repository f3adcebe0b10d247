/*
 * Edits a linear calibration table of input/output pairs beside a chart of fuel measurements read
 * from an .mmc file. Grid rows, entries of mInfo.Levels and points of mPointsSeries are kept in
 * step by index, so row i, level i and point i describe the same calibration point, and the add,
 * edit and delete handlers change all three together. FillCalibCtrl loads the current calibration
 * from XML, plus the measurements around its time span when its .mmc file exists. OpenBtn_Click
 * reads a chosen file for a 12-hour window. GetContent writes the grid back as a new calibration
 * entry only after an edit has happened.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.Devices
{
    public partial class CanvCalibLinearMMCTeeChart : UserControl, ICalibCanvas, ILocalizable
    {
        #region FIELDS
        /// <summary>
        /// The chart, its two series and the floating hover label are built in code by ChartBuilder
        /// rather than in the designer file.
        /// </summary>
        Steema.TeeChart.TChart TeeChartCalib = new Steema.TeeChart.TChart();
        DevComponents.DotNetBar.LabelX LabelX1 = new DevComponents.DotNetBar.LabelX();
        Steema.TeeChart.Styles.Line mAnalogSeries = new Steema.TeeChart.Styles.Line();
        Steema.TeeChart.Styles.Points mPointsSeries = new Steema.TeeChart.Styles.Points();

        /// <summary>
        /// Index of the chart point last clicked, or -1 when none. ContextMenu1_Opening uses it to
        /// offer Delete instead of Add, and MI_Del_Click removes that grid row.
        /// </summary>
        int mDelIdx = -1;
        /// <summary>
        /// Chart value coordinates (an OLE date on X, a level on Y) of the last mouse press, used
        /// by MI_Add_Click as the position of a new point.
        /// </summary>
        double mX;
        double mY;
        FuelCalibrationInfo mInfo;
        ParamTypes mParamType;
        CalibrationType mCalibType;
        XMLCalibLinear mXmlCalib;
        bool mChangesExist;
        string mSerialNr;
        DeviceType mDevType;
        BaseSensor mSensor;
        /// <summary>
        /// Size limit in bytes. Only smaller .mmc files are copied into the calibration directory;
        /// larger ones are read from where they are.
        /// </summary>
        const long mMaxFileLen = 23145728;
        private string mFileName = "";
        /// <summary>
        /// Set while FillGridFromMmc clears the grid, so GridCalibLin_RowsRemoved does not treat
        /// the clearing as a user deletion.
        /// </summary>
        bool mClearingGrid;
        /// <summary>
        /// True keeps the context menu from showing on right mouse up. A mouse press sets it false,
        /// and moving more than 6 pixels before release sets it true again.
        /// </summary>
        private bool mNoContextMenu = true;
        private int mActiveIdx = -1;
        /// <summary>
        /// Pixel position of the last mouse press, compared in TeeChartCalib_MouseMove to detect a
        /// drag.
        /// </summary>
        System.Drawing.Point mP;
        #endregion

        #region CONSTRUCTION
        public CanvCalibLinearMMCTeeChart(ParamTypes pt, CalibrationType ct,
            string calib, string serialNr, BaseSensor sensor, DeviceType devType)
        {
            // InitializeComponent must run first because Localize and ChartBuilder write to the
            // designer controls. ChartBuilder sets ascending X order on both series before
            // FillCalibCtrl adds any data.
            InitializeComponent();
            Localize();
            mParamType = pt;
            mCalibType = ct;
            mSerialNr = serialNr;
            mDevType = devType;
            mSensor = sensor;
            ChartBuilder();
            FillCalibCtrl(calib);
        }

        /// <summary>
        /// Parses the calibration XML and fills the grid and chart from the calibration it reports
        /// as actual. With no actual calibration, the line series gets a single placeholder point
        /// at now with value 0, mInfo stays null, and the grid stays empty.
        /// </summary>
        public void FillCalibCtrl(string calib)
        {
            mXmlCalib = new XMLCalibLinear(calib, mParamType, mCalibType, mSensor);

            CalLinOneCalib calibActual = mXmlCalib.FindActualCalib();
            if (calibActual == null)
            {
                mAnalogSeries.Add(DateTime.Now, 0);
                return;
            }
            mInfo = new FuelCalibrationInfo();
            // The .mmc file is looked up by name in the directory from the
            // /Main/MMCManager/CalibrationDir setting, not at the path it was loaded from.
            string path = AGS.Config.GetValue("/Main/MMCManager/CalibrationDir", AGS.MmcCalibrationDir) +
                    "\\" + calibActual.FileName;
            mFileName = calibActual.FileName;
            DateTime dt;
            // Measurements are read only when the file is present and the first record has a time,
            // because that time anchors the search window.
            if (File.Exists(path) && calibActual.RecList.Count > 0 && calibActual.RecList[0].PointTime.HasValue)
            {
                dt = calibActual.RecList[0].PointTime.Value.ToUniversalTime();
                // The window starts one hour before the first point, rounded to a whole hour.
                // Minutes above 30 round up and 30 or less round down, so 10:40 becomes 9:40 and
                // then 10:00, while 10:20 becomes 9:20 and then 9:00.
                dt = dt.AddHours(-1);
                dt = dt.Minute > 30 ?
                    dt.AddMinutes(60 - dt.Minute) : dt.AddMinutes(-dt.Minute);

                DateTime stop = calibActual.RecList[calibActual.RecList.Count - 1].PointTime.Value.ToUniversalTime(); ;
                // The window ends two hours after the last record. That record's time is read with
                // .Value, so it must also have a time.
                stop = stop.AddHours(2);
                FuelCalibrationInfo inf;
                try
                {
                    inf = FuelCalibration.Search(path, dt, stop, mSerialNr, mDevType, mSensor.DevInIndex);
                }
                catch (Exception ex)
                {
                    TorlafenMessageBox.Show(ex.ToString(),
                        LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    // When the search throws, the grid and chart stay unfilled for this
                    // calibration.
                    return;
                }
                this.DtStart.Value = dt.ToLocalTime();
                // Measurements are copied only on a successful search. Otherwise mInfo keeps an
                // empty measure list and only the stored points are drawn.
                if (inf.Error == CalibrationError.Ok)
                {
                    mInfo.Measures.Clear();
                    mInfo.Measures.AddRange(inf.Measures);
                }  
            }
            else if (calibActual.RecList.Count > 0)
            {
                if (calibActual.RecList[0].PointTime.HasValue)
                {
                    this.DtStart.Value = calibActual.RecList[0].PointTime.Value;
                }
            }
            // Records without a time get made-up stamps 5 minutes apart, starting from two days
            // before now, so they still get a place on the chart.
            DateTime dateGen = DateTime.Now.AddDays(-2);
            foreach (CalLinOneRec rec in calibActual.RecList)
            {
                // Each record becomes a grid row whose Tag is the matching FuelLevelInfo.
                // GetContent later reads the point time back from this tag. The level's Average
                // holds the input value, and that is what the points series plots.
                int idx = GridCalibLin.Rows.Add(rec.InVal, rec.OutVal);
                FuelLevelInfo level = new FuelLevelInfo();
                level.Average = rec.InVal.Value;
                level.Fuel = rec.OutVal.Value;
                if (rec.PointTime.HasValue)
                {
                    level.Stamp = rec.PointTime.Value.ToUniversalTime();
                }
                else
                {
                    dateGen = dateGen.AddMinutes(5);
                    level.Stamp = dateGen;
                }
                GridCalibLin.Rows[idx].Tag = level;
                mInfo.Levels.Add(level);
            }

            ShowDataOnChart();
        }

        public void Localize()
        {
            // The header always shows the name registered for mmc_flats_ferguson2004, whatever
            // mCalibType holds.
            BevelLineCalibType.Text = CalibTypesNames.Dict[CalibrationType.mmc_flats_ferguson2004].ToString();
            ColIn.HeaderText = LC.Localizer["Devices.CalibLinColIn"];
            ColOut.HeaderText = LC.Localizer["Devices.CalibLinColOut"];
            BLineMMCKalib.Text = LC.Localizer["Devices.BLineMMCKalib"];
            LabelStartCalib.Text = LC.Localizer["Devices.LabelStartCalib"];
            OpenBtn.Text = LC.Localizer["Devices.OpenBtn"];
            BLineChart.Text = LC.Localizer["Devices.BLineChart"];
            BLineActualCalib.Text = LC.Localizer["Devices.BLineActualCalib"];
            AutoLevelsChBox.Text = LC.Localizer["Devices.AutoLevels"];
}

        /// <summary>
        /// Display name of the parameter, also used in ReadErrorBox messages.
        /// </summary>
        public string MenuItemName
        {
            get { return MOParamTypes.Dict[mParamType]; }
        }
        #endregion

        #region ICalibCanvas Members

        /// <summary>
        /// Returns the calibration XML root. When nothing was edited, the loaded XML is returned as
        /// is. Otherwise the grid is checked and turned into a new calibration entry. On any
        /// invalid row an error box is shown, readError is true and null is returned.
        /// </summary>
        public System.Xml.XmlNode GetContent(out bool readError)
        {
            if (!mChangesExist)
            {
                readError = false;
                return mXmlCalib.GetLocalRootNode(mChangesExist);
            }
            // A code of 0 or more marks a failure and is passed to ReadErrorBox as the row number
            // to report.
            int code = CalibTools.CheckAscendDescend(GridCalibLin);
            if (code >= 0)//any error 
            {
                ReadErrorBox(code);
                readError = true;
                return null;
            }
            CalLinOneCalib currCalib = new CalLinOneCalib();
            currCalib.NewCalib = true;
            currCalib.Used = false;
            currCalib.FileName = mFileName;
            currCalib.CalibDate = DateTime.Now;

            foreach (DataGridViewRow row in GridCalibLin.Rows)
            {
                // The last grid row is skipped, being the grid's empty row for new entries.
                if ((row.Index == GridCalibLin.Rows.Count - 1))
                {
                    continue;
                }
                if (row.Cells[0].Value == null || row.Cells[1].Value == null)
                {
                    // Reported row numbers are 1-based, so grid row index 0 is shown as row 1.
                    ReadErrorBox(row.Index + 1);
                    readError = true;
                    return null;
                }
                CalLinOneRec rec = new CalLinOneRec();
                rec.InVal = Xml.ConvertToMyInt(row.Cells[0].Value.ToString());
                rec.OutVal = Xml.ConvertToMyDouble(row.Cells[1].Value.ToString());
                // A row without a FuelLevelInfo tag has no point time, so the null check below
                // rejects it as an error.
                FuelLevelInfo level = row.Tag as FuelLevelInfo;
                if (level != null)
                {
                    rec.PointTime = level.Stamp.ToLocalTime();
                }
                if (rec.InVal == null || rec.OutVal == null || rec.PointTime == null)
                {
                    ReadErrorBox(row.Index + 1);
                    readError = true;
                    return null;
                }
                currCalib.RecList.Add(rec);
            }
            // The new entry is appended with NewCalib set and Used cleared. The earlier
            // calibrations in CalibsList stay in place.
            mXmlCalib.CalibsList.Add(currCalib);
            readError = false;
            return mXmlCalib.GetLocalRootNode(mChangesExist);
        }

        public void ReadErrorBox(int rowNr)
        {
            TorlafenMessageBox.Show(String.Format(LC.Localizer["Devices.CalibReadError"],
                        MenuItemName, rowNr),
            LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        }

        public ParamTypes Param
        {
            get { return mParamType; }
        }

        string ICalibCanvas.Name
        {
            get { return this.Name; }
            set { this.Name = value; }
        }
        #endregion

        #region PRIVATE METHODS
        /// <summary>
        /// Redraws both series from mInfo: measurements as the fuel line, and levels as points
        /// whose Y is the level's Average. Does nothing when mInfo is null.
        /// </summary>
        void ShowDataOnChart()
        {
            if (mInfo == null)
            {
                return;
            }
            mPointsSeries.Clear();
            mAnalogSeries.Clear();
            Steema.TeeChart.Styles.Series serie = mAnalogSeries;

            foreach (FuelMeasure mes in mInfo.Measures)
            {
                serie.Add(mes.Stamp.ToLocalTime(), mes.Fuel);
            }
            serie = mPointsSeries;
            foreach (FuelLevelInfo f in mInfo.Levels)
            {
                DateTime x = f.Stamp.ToLocalTime();
                float y = f.Average;
                serie.Add(x, y);
            }
        }

        /// <summary>
        /// Adds a calibration point at chart position (x, y), with x as an OLE date. The new level
        /// goes before the first level with a later stamp, at the same index in Levels and the
        /// grid. The points series sorts by X, so the point lands at that index too and the three
        /// stay aligned.
        /// </summary>
        void InsertNewDataPoint(double x, double y)
        {
            FuelLevelInfo fuelLevel = new FuelLevelInfo();
            fuelLevel.Average = (float)y;
            fuelLevel.Stamp = DateTime.FromOADate(x).ToUniversalTime();
            Steema.TeeChart.Styles.Series serie = mPointsSeries;
            // The clicked Y goes into the input column. The output column is left empty for the
            // user to fill.
            object[] cellValues = { y, null };
            if (mInfo == null)
            {
                mInfo = new FuelCalibrationInfo();
            }
            for (int i = 0; i < mInfo.Levels.Count; i++)
            {
                if (fuelLevel.Stamp < mInfo.Levels[i].Stamp)
                {
                    mInfo.Levels.Insert(i, fuelLevel);
                    serie.Add(fuelLevel.Stamp.ToLocalTime(), y);
                    GridCalibLin.Rows.Insert(i, cellValues);
                    GridCalibLin.Rows[i].Tag = fuelLevel;
                    GridCalibLin.Rows[i].Selected = true;
                    GridCalibLin.FirstDisplayedScrollingRowIndex = i;
                    return;
                }
            }

            mInfo.Levels.Add(fuelLevel);
            // When the chart holds no data yet, the point's time is taken from the start-date
            // picker instead of the click position.
            if (serie.Count == 0 && mAnalogSeries.Count == 0)
            {
                fuelLevel.Stamp = this.DtStart.Value.ToUniversalTime();
            }
            serie.Add(fuelLevel.Stamp.ToLocalTime(), y);
            int idxCell = GridCalibLin.Rows.Add(cellValues);
            GridCalibLin.Rows[idxCell].Tag = fuelLevel;
            GridCalibLin.Rows[idxCell].Selected = true;
            GridCalibLin.FirstDisplayedScrollingRowIndex = idxCell;
        }

        /// <summary>
        /// Replaces the grid rows with one row per detected level, holding its Average as input and
        /// an empty output, each tagged with its level.
        /// </summary>
        void FillGridFromMmc(List<FuelLevelInfo> list)
        {
            // Without the flag, the RowsRemoved handler would delete entries from the list being
            // loaded. The handler also resets the flag on its first call.
            mClearingGrid = true;
            GridCalibLin.Rows.Clear();
            mClearingGrid = false;
            foreach (FuelLevelInfo lev in list)
            {
                int idx = GridCalibLin.Rows.Add(lev.Average, null);
                GridCalibLin.Rows[idx].Tag = lev;
            }
        }
        void ChartPointChanged(double yValue, double xValue, int index)
        {
         }
        #endregion

        #region EVENTS
        /// <summary>
        /// Paints every point white and then the point at idx red. An idx past the end leaves all
        /// points white.
        /// </summary>
        private void ChangeColor(int idx)
        {
            for (int i = 0; i < mPointsSeries.Count; i++)
            {
                mPointsSeries[i].Color = Color.White;
            }
            if (idx < mPointsSeries.Count)
            {
                mPointsSeries[idx].Color = Color.Red;
            }
        }

        /// <summary>
        /// Creates the chart in code, adds it to this control docked to fill, and brings it to the
        /// front so it sits over the space below the header rows.
        /// </summary>
        private void ChartBuilder()
        {

            TeeChartCalib.Aspect.View3D = false;
            TeeChartCalib.Dock = DockStyle.Fill;
            TeeChartCalib.Header.Visible = false;
            TeeChartCalib.Legend.Shadow.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            TeeChartCalib.Legend.Symbol.Shadow.BlurSize = 4;
            TeeChartCalib.Legend.Title.Font.Shadow.BlurSize = 4;
            TeeChartCalib.Legend.Visible = false;
            TeeChartCalib.Location = new System.Drawing.Point(169, 113);
            TeeChartCalib.Size = new System.Drawing.Size(532, 609);
            TeeChartCalib.Name = "tChart1";
            TeeChartCalib.TabIndex = 184;
            TeeChartCalib.Zoom.Animated = true;
            TeeChartCalib.Walls.Back.Brush.Visible = false;
            TeeChartCalib.Panel.Brush.Gradient.Visible = false;
            TeeChartCalib.Walls.Back.Visible = false;
            TeeChartCalib.Dock = DockStyle.Fill;
            // LINE///////////////////////
            mAnalogSeries.Color = System.Drawing.Color.Orange;
            mAnalogSeries.ColorEach = false;
            mAnalogSeries.Depth = 0;
            mAnalogSeries.LineHeight = 8;
            mAnalogSeries.LinePen.Width = 2;
            mAnalogSeries.Stairs = false;
            mAnalogSeries.XValues.DataMember = "X";
            mAnalogSeries.XValues.DateTime = true;
            // Ascending X order makes the series keep points sorted by time, which keeps series
            // indexes equal to grid row indexes.
            mAnalogSeries.XValues.Order = Steema.TeeChart.Styles.ValueListOrder.Ascending;
            mAnalogSeries.YValues.DataMember = "Y";
            //POINTS///////////////
            mPointsSeries.Pointer.Draw3D = false;
            mPointsSeries.Pointer.HorizSize = 3;
            mPointsSeries.Pointer.Pen.Color = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(94)))), ((int)(((byte)(32)))));
            mPointsSeries.Pointer.Style = Steema.TeeChart.Styles.PointerStyles.Circle;
            mPointsSeries.Pointer.VertSize = 3;
            mPointsSeries.ShowInLegend = false;
            mPointsSeries.Title = "points1";
            mPointsSeries.XValues.DataMember = "X";
            mPointsSeries.XValues.DateTime = true;
            mPointsSeries.XValues.Order = Steema.TeeChart.Styles.ValueListOrder.Ascending;
            mPointsSeries.YValues.DataMember = "Y";
            mPointsSeries.ClickPointer +=
                new Steema.TeeChart.Styles.CustomPoint.ClickPointerEventHandler(mPointsSeries_ClickPointer);
            TeeChartCalib.Series.Add((Steema.TeeChart.Styles.Series )mAnalogSeries);
            TeeChartCalib.Series.Add((Steema.TeeChart.Styles.Series)mPointsSeries);
            this.Controls.Add(TeeChartCalib);
            TeeChartCalib.ContextMenuStrip = ContextMenu1;
            // The mouse handlers work together: the press records position and value, movement
            // tracks drag and hover, and the release decides whether the context menu shows.
            TeeChartCalib.MouseDown +=
               new MouseEventHandler(TeeChartCalib_MouseDown);
            TeeChartCalib.MouseUp +=
               new MouseEventHandler(TeeChartCalib_MouseUp);
            TeeChartCalib.MouseMove +=
                new MouseEventHandler(TeeChartCalib_MouseMove);
            TeeChartCalib.BringToFront();
            LabelX1.AutoSize = true;
            LabelX1.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            LabelX1.BackgroundStyle.BorderBottomWidth = 1;
            LabelX1.BackgroundStyle.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            LabelX1.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            LabelX1.BackgroundStyle.BorderLeftWidth = 1;
            LabelX1.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            LabelX1.BackgroundStyle.BorderRightWidth = 1;
            LabelX1.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            LabelX1.BackgroundStyle.BorderTopWidth = 1;
            LabelX1.BackgroundStyle.Class = "";
            LabelX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // The hover label starts far outside the visible area. MouseMove moves it next to the
            // cursor.
            LabelX1.Location = new System.Drawing.Point(1000, 1000);
            LabelX1.Name = "LabelX1";
            LabelX1.Size = new System.Drawing.Size(39, 15);
            LabelX1.TabIndex = 185;
            LabelX1.Text = "labelX1";
            TeeChartCalib.Controls.Add(LabelX1);
            LabelX1.BringToFront();
        }


        private void GridCalibLin_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            mChangesExist = true;
        }

        /// <summary>
        /// Mirrors a row deletion by removing the level and chart point at the same index, and
        /// marks the calibration as changed. Only e.RowIndex is removed.
        /// </summary>
        private void GridCalibLin_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            if (mClearingGrid)
            {
                mClearingGrid = false;
                return;
            }
            mChangesExist = true;
            if (mInfo == null)
            {
                return;
            }
            if (mInfo.Levels.Count > e.RowIndex)
            {
                mInfo.Levels.RemoveAt(e.RowIndex);
            }
            Steema.TeeChart.Styles.Series serie = mPointsSeries;
            if (serie.Count > e.RowIndex)
            {
                serie.Delete(e.RowIndex);
            }
        }

        private void mPointsSeries_ClickPointer(Steema.TeeChart.Styles.CustomPoint series, int valueIndex, int x, int y)
        {
            // Remembering the clicked point makes the next context menu offer Delete for it.
            this.mDelIdx = valueIndex;
            mPointsSeries.Clicked(new System.Drawing.Point(x, y));
        }

        private void TeeChartCalib_MouseMove(object sender, MouseEventArgs e)
        {
            // A move of more than 6 pixels on either axis since the press counts as a drag, and
            // the context menu is then suppressed on release.
            bool different = Math.Abs(e.X - mP.X) > 6;
            if (!different)
            {
                different = Math.Abs(e.Y - mP.Y) > 6;
            }
            if (different && !mNoContextMenu)
            {
                mNoContextMenu = true;
            }
            // Converts the cursor pixel position to chart values. X is an OLE date.
            Steema.TeeChart.Drawing.PointDouble p = mPointsSeries.ScreenPointToValuePoint(e.X, e.Y);
            System.DateTime dt = System.DateTime.FromOADate(p.X);

            LabelX.Text = dt.ToString();
            LabelY.Text = p.Y.ToString("F2");
            // The floating label follows the cursor only while no button is held, so it is hidden
            // during drags and zooms.
            if (e.Button == MouseButtons.None)
            {
                LabelX1.Visible = true;
                LabelX1.Text = String.Format("{0:HH:mm:ss}   {1:F2}", dt, p.Y);
                LabelX1.Left = e.X + 10;
                LabelX1.Top = e.Y + 20;
            }
            else
            {
                LabelX1.Visible = false;
            }
            if (e.Button == MouseButtons.None)
            {
                // When the cursor is over a point, that point is highlighted and the grid row with
                // the same index is selected and scrolled into view.
                int mPointSeriesIdx = mPointsSeries.Clicked(new System.Drawing.Point(e.X, e.Y));
                if (mPointSeriesIdx > -1)
                {
                    ChangeColor(mPointSeriesIdx);
                    ChartPointChanged(mPointsSeries[mPointSeriesIdx].Y,
                            mPointsSeries[mPointSeriesIdx].X, mPointSeriesIdx);
                    if (mPointSeriesIdx < GridCalibLin.RowCount)
                    {
                        GridCalibLin.ClearSelection();
                        GridCalibLin.Rows[mPointSeriesIdx].Selected = true;
                        GridCalibLin.FirstDisplayedScrollingRowIndex = mPointSeriesIdx;
                    }
                }
            }
        }
        private void TeeChartCalib_MouseDown(object sender, MouseEventArgs e)
        {
            // A left press clears the remembered point, so a later menu offers Add unless a point
            // is clicked again.
            if (e.Button == MouseButtons.Left)
            {
                mDelIdx = -1;
            }
            mNoContextMenu = false;
            Steema.TeeChart.Drawing.PointDouble p = mPointsSeries.ScreenPointToValuePoint(e.X, e.Y);
            this.mX = p.X;
            this.mY = p.Y;
            mP.X = e.X;
            mP.Y = e.Y;
        }

        private void TeeChartCalib_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The menu shows on right release only when the press was not followed by a drag
                // of more than 6 pixels.
                this.ContextMenu1.Visible = !this.mNoContextMenu;
            }
            if ((e.Button == MouseButtons.Left) && (this.mActiveIdx >= 0))
            {
                mActiveIdx = -1;
            }
        }



        #endregion

        /// <summary>
        /// Loads measurements and detected levels from a chosen .mmc file for 12 hours from the
        /// start-date picker, converted to UTC, and replaces the grid and chart with them.
        /// </summary>
        private void OpenBtn_Click(object sender, EventArgs e)
        {
            if (OpenFileDlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // Zoom is reset so the newly loaded range is shown in full.
            TeeChartCalib.Zoom.Undo();
            DateTime time1 = DtStart.Value;
            DateTime time2 = time1;
            time2 = time2.AddHours(12);
            time1 = time1.ToUniversalTime();
            time2 = time2.ToUniversalTime();
            // mFileName stores only the name, since FillCalibCtrl later looks the file up in the
            // calibration directory.
            mFileName = Path.GetFileName(OpenFileDlg.FileName);
            string mmcDir = AGS.Config.GetValue(
                "/Main/MMCManager/CalibrationDir", AGS.MmcCalibrationDir);
            string destPath = mmcDir + "\\" + mFileName;
            if (!Directory.Exists(mmcDir))
            {
                Directory.CreateDirectory(mmcDir);
            }
            // The file is copied into the calibration directory once, under its own name. An
            // existing copy is kept and used, and copy failures are ignored so the original file
            // is read instead.
            if (!File.Exists(destPath))
            {
                FileInfo fi = new FileInfo(OpenFileDlg.FileName);
                if (fi.Length < mMaxFileLen)
                {
                    try
                    {
                        fi.CopyTo(destPath, true);
                    }
                    catch (Exception) { }
                }
            }
            string pathToUse = File.Exists(destPath) ?
                destPath : OpenFileDlg.FileName;
            try
            {
                mInfo = FuelCalibration.Search(pathToUse, time1, time2,
                  mSerialNr, mDevType, mSensor.DevInIndex);
            }
            catch (Exception ex)
            {
                TorlafenMessageBox.Show(ex.ToString(),
                LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }
            // With automatic levels unchecked, the detected levels are dropped. The grid then
            // starts empty and points are added by hand from the chart.
            if (!AutoLevelsChBox.Checked)
            {
                mInfo.Levels.Clear();
            }
            if (mInfo.Error == CalibrationError.Ok)
            {
                FillGridFromMmc(mInfo.Levels);
                ShowDataOnChart();
            }
            else
            {
                TorlafenMessageBox.Show(mInfo.Error.ToString(),
                    LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
            }
        }

        /// <summary>
        /// Keeps the chart in step with edits to the input column. Output edits change only the
        /// grid. A row without a tag is a newly typed row: it gets a new level, and then a point
        /// with the same index.
        /// </summary>
        private void GridCalibLin_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            FuelLevelInfo level = GridCalibLin.Rows[e.RowIndex].Tag as FuelLevelInfo;
            // for grid edition levels and charts are updated
            //wykres: update points
            if (GridCalibLin.Rows[e.RowIndex].Cells[0].Value == null)
            {
                return;
            }
            if (e.ColumnIndex == 0)//input value changed (not Output)
            {
                if (level == null)//!!!when empty lase
                {
                    if (mInfo == null)
                    {
                        mInfo = new FuelCalibrationInfo();
                    }
                    level = new FuelLevelInfo();
                    mInfo.Levels.Add(level);
                    GridCalibLin.Rows[e.RowIndex].Tag = level;
                    float? lev = (float?)Xml.ConvertToMyDouble(GridCalibLin.Rows[e.RowIndex].Cells[0].Value.
                        ToString());
                    level.Average = lev ?? 0;
                    if (mInfo.Levels.Count > 1)
                    {
                        // A typed level is timed 5 minutes after the previous level, or 10 minutes
                        // after the chart's left axis minimum when it is the first. This keeps new
                        // levels after existing ones, in both time and index order.
                        level.Stamp = mInfo.Levels[mInfo.Levels.Count - 2].Stamp.AddMinutes(5);
                    }
                    else
                    {
                        level.Stamp =
                            DateTime.FromOADate(TeeChartCalib.Axes.Bottom.Minimum);
                        level.Stamp = level.Stamp.AddMinutes(10);
                    }
                    mPointsSeries.Add(level.Stamp.ToLocalTime(), level.Average);
                    return;
                }
                float? level1 = (float?)Xml.ConvertToMyDouble(GridCalibLin.Rows[e.RowIndex].Cells[0].Value
                    .ToString());
                level.Average = level1 ?? 0;
                // The point at the row's index gets the new value, relying on the index alignment
                // between grid and series.
                mPointsSeries[e.RowIndex].Y = level.Average;
            }
        }

        private void MI_Add_Click(object sender, EventArgs e)
        {
            InsertNewDataPoint(mX, mY);
        }

        private void MI_Del_Click(object sender, EventArgs e)
        {
            // Removing the row raises RowsRemoved, which also removes the matching level and chart
            // point.
            GridCalibLin.Rows.RemoveAt(mDelIdx);
            mDelIdx = -1;
        }

        /// <summary>
        /// Offers Delete when a point was clicked and Add otherwise, never both.
        /// </summary>
        private void ContextMenu1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (mDelIdx >= 0)
            {
                MI_Del.Visible = true;
                MI_Add.Visible = false;
            }
            else
            {
                MI_Del.Visible = false;
                MI_Add.Visible = true;
            }
        }

        /// <summary>
        /// Highlights the chart point whose index matches the first selected row.
        /// </summary>
        private void GridCalibLin_SelectionChanged(object sender, EventArgs e)
        {
            if (this.GridCalibLin.SelectedRows.Count > 0)
            {
                ChangeColor(GridCalibLin.SelectedRows[0].Index);
            }
        }
    }
}
