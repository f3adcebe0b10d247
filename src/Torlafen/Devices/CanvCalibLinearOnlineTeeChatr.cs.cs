/*
 * Edits a linear fuel-level calibration for one sensor and parameter: it parses the calibration
 * XML, shows the actual calibration's records in a two-column grid, and plots them as points over
 * a line of stored fuel measures read from the database for a time window. mInfo holds both lists:
 * Measures feed the line series, and Levels feed the points series and the grid. Levels, grid rows
 * and points are matched by index, and each grid row's Tag points to its FuelLevelInfo. Edits,
 * chart clicks, context-menu add/delete and file import all set mChangesExist. GetContent then
 * turns the grid into a new calibration and returns the XML root with it appended. Call order
 * matters: controls are created and localized, the chart is built, and only then is FillCalibCtrl
 * run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Torlafen.DataTypes;
using Torlafen.Devices.Base;
using Torlafen.Kernel;
using Torlafen.LangTools;

using Steema.TeeChart;
using Steema.TeeChart.Tools;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;

using FentaTo.Log;
using DevComponents.DotNetBar;

namespace Torlafen.Devices
{
    /// <summary>
    /// Control for displaying and calibration (TeeChart version)
    /// </summary>
    public class CanvCalibLinearOnlineTeeChatr : UserControl, ICalibCanvas, ILocalizable
    {
        #region Members
        /// <summary>
        /// X point coordinate
        /// </summary>
        private double mX;
        /// <summary>
        /// Y point coordinate
        /// </summary>
        private double mY;        
        /// <summary>
        /// Calibration (logical, not for visual) 
        /// </summary>
        private FuelCalibrationInfo mInfo;
        /// <summary>
        /// Param type
        /// </summary>
        private ParamTypes mParamType;
        /// <summary>
        /// Calibration type
        /// </summary>
        private CalibrationType mCalibType;
        /// <summary>
        /// XML calibration
        /// </summary>
        private XMLCalibLinear mXmlCalib;
        /// <summary>
        /// Indicates whether there are any changes
        /// </summary>
        private bool mChangesExist;
        /// <summary>
        /// Serial number 
        /// </summary>
        private string mSerialNr;
        /// <summary>
        /// Device type
        /// </summary>
        private DeviceType mDevType;
        /// <summary>
        /// Sensor or transmitter
        /// </summary>
        private BaseSensor mSensor;

        /// <summary>
        /// Set around programmatic Rows.Clear calls so that GridCalibLin_RowsRemoved neither marks
        /// changes nor deletes levels; the handler resets it to false the first time it sees it
        /// set.
        /// </summary>
        private bool mClearingGrid;
        /// <summary>
        /// Screen position of the last mouse press on the chart; MouseMove compares against it to
        /// tell a drag from a click.
        /// </summary>
        private System.Drawing.Point mP;
        #endregion

        #region Constructor
        /// <summary>
        /// Stores the sensor context before building the chart and loading the calibration string,
        /// because FillCalibCtrl reads mParamType, mCalibType and mSensor.
        /// </summary>
        public CanvCalibLinearOnlineTeeChatr(ParamTypes pt, CalibrationType ct, string calib,
                                            string serialNr, BaseSensor sensor, DeviceType devType) 
        {
            // Must run before Localize, which sets texts on the controls created here.
            InitializeComponent();
            Localize();

            mParamType = pt;
            mCalibType = ct;
            mSerialNr = serialNr;
            mDevType = devType;
            mSensor = sensor;

            // Configures and attaches both series before FillCalibCtrl adds data to them.
            ChartBuilder();
            FillCalibCtrl(calib);
        }
      

        #endregion
        
       /// <summary>
        /// Goes some date to calibration and grid controls
        /// </summary>
        /// <param name="calib"></param>
        public void FillCalibCtrl(string calib)
        {
            // Default window start of one hour ago; it stays in place when there is no actual
            // calibration or reading the database fails.
            DtStart.Value = DateTime.Now.AddHours(-1);
            // Parses the stored calibration string; every later lookup of the actual calibration
            // goes through mXmlCalib.
            mXmlCalib = new XMLCalibLinear(calib, mParamType, mCalibType, mSensor);
                       
            // Start date
            CalLinOneCalib actualCalib = mXmlCalib.FindActualCalib();
            // With no actual calibration, mInfo is not created and only one zero value at the
            // current time is plotted, so the line series is not empty.
            if (actualCalib == null)
            {
                mAnalogSeries.Add(DateTime.Now, 0);
                return;
            }

            // A fresh container: Measures are filled from the database search and Levels from the
            // calibration records.
            mInfo = new FuelCalibrationInfo();  

            DateTime stamp, endStmp;

            // The database window is taken from the stored point times when the first record has
            // one.
            if (actualCalib.RecList.Count > 0 && actualCalib.RecList[0].PointTime.HasValue)
            {
                stamp = actualCalib.RecList[0].PointTime.Value.ToUniversalTime();
                stamp = stamp.AddHours(-1);
                // Rounds the start one hour before the first point to the nearest full hour, and
                // 30 minutes rounds down: a point at 14:40 gives 13:40 and then 14:00, a point at
                // 14:20 gives 13:20 and then 13:00. Seconds are kept.
                stamp = stamp.Minute > 30 ?  stamp.AddMinutes(60 - stamp.Minute) : 
                                             stamp.AddMinutes(-stamp.Minute);

                // The window ends two hours after the last record's point time, read as UTC.
                endStmp = actualCalib.RecList[actualCalib.RecList.Count - 1].PointTime.Value.ToUniversalTime();
                endStmp = endStmp.AddHours(2);
            }
            else
            {
                // With no stored points, or no point time on the first one, the window runs from one
                // hour before the calibration date to one hour after it.
                stamp = actualCalib.CalibDate.Value.AddHours(-1);
                endStmp = stamp.AddHours(2);
            }

            FuelCalibrationInfo info     ;
            try
            {
                // Loads the stored values for this sensor and parameter in the window, fills each
                // measure's Fuel, then lets FuelCalibration.Search build the measures to plot.
                BaseValuesRead valRead = new BaseValuesRead();
                valRead.Read(mSensor.IdSensor, mParamType, stamp, endStmp);
                RecalibPoints(ref valRead.FuelValuesLst);

                info = FuelCalibration.Search(valRead.FuelValuesLst);
            }
            catch (Exception ex)
            {
                // On any read or search failure the full exception text is shown and the method
                // stops, so the grid and chart stay empty.
                TorlafenMessageBox.Show(ex.ToString(), LC.Localizer["Messages.Error"], MessageBoxButtons.OK, 
                                            MessageBoxIconA.Error);
                return;
            }
            
            // The window start is shown to the user in local time and becomes the default start
            // for the Go button.
            DtStart.Value = stamp.ToLocalTime();
              
            // Measures are copied only when the search reports Ok; otherwise the chart shows the
            // calibration points with no line.
            if (info.Error == CalibrationError.Ok)
            {
                mInfo.Measures.Clear();
                mInfo.Measures.AddRange(info.Measures);
            }

            // Shows only about last 2 days calibration
            DateTime val = DateTime.Now.AddDays(-2);

            foreach (CalLinOneRec rec in actualCalib.RecList)
            {
                // Each record becomes one grid row, input then output. Its Tag keeps the
                // FuelLevelInfo so ReadCalibration can recover the point time later.
                int curRow = GridCalibLin.Rows.Add(rec.InVal, rec.OutVal);
                FuelLevelInfo fuelInfo = new FuelLevelInfo();
                fuelInfo.Average = rec.InVal.Value;
                fuelInfo.Fuel = rec.OutVal.Value;
                if (rec.PointTime.HasValue)
                {
                    fuelInfo.Stamp = rec.PointTime.Value.ToUniversalTime();
                }
                else
                {
                    val = val.AddMinutes(5);
                    fuelInfo.Stamp = val;
                }
                
                GridCalibLin.Rows[curRow].Tag = fuelInfo;
                // Levels are added in record order, so Levels[i] belongs to grid row i.
                // RowsRemoved and CellEndEdit rely on this.
                mInfo.Levels.Add(fuelInfo); 
            }           
            // Replots both series from mInfo.
            ShowDataOnChart();
        }

        /// <summary>
        /// Sets every user-visible caption from LC.Localizer. The header always uses the name of
        /// CALIB_LIN_fuelLevel, whatever mCalibType holds.
        /// </summary>
        public void Localize()
        {
            BevelLineCalibType.Text = CalibTypesNames.Dict[CalibrationType.CALIB_LIN_fuelLevel].ToString();

            ColIn.HeaderText  = LC.Localizer["Devices.CalibLinColIn"] ;
            ColOut.HeaderText = LC.Localizer["Devices.CalibLinColOut"];
            
            BLineDBCalib.Text = LC.Localizer["Devices.BLineDBKalib"];
            LabelStartCalib.Text = LC.Localizer["Devices.LabelStartCalib"];

             GoBtn.Text = LC.Localizer["Devices.GoCalibChartBtn"];

             BLineDBChart.Text = LC.Localizer["Devices.BLineDBChart"];
             BLineActualCalib.Text = LC.Localizer["Devices.BLineActualCalib"];
             AutoLevelsChBox.Text = LC.Localizer["Devices.AutoLevels"];

             BtnExport.Text = LC.Localizer["Devices.CalibExport"];
             BtnImport.Text = LC.Localizer["Devices.CalibImport"];
             ImportCalibDlg.Title = LC.Localizer["Devices.CalibImportDlgTitle"];
             ExportCalibDlg.Title = LC.Localizer["Devices.CalibExportDlgTitle"];
        }

        /// <summary>
        /// Param Name
        /// </summary>
        public string MenuItemName
        {
            // Looks up the display name of the parameter type; ReadErrorBox also puts it into its
            // error text.
            get { return MOParamTypes.Dict[mParamType]; }
        }

        /// <summary>
        /// Calibration
        /// </summary>
        /// <returns></returns>
        public XmlNode GetContent(out bool readError)
        {
            // Without edits, the parsed calibrations are returned as they are, and mChangesExist
            // (false) is passed to GetLocalRootNode.
            if (!mChangesExist)
            {
                readError = false;
                return mXmlCalib.GetLocalRootNode(mChangesExist);
            }

            // With edits, the grid is read into a new calibration. On an invalid grid the error
            // box has already been shown and null is returned with readError set.
            CalLinOneCalib oneCalib = ReadCalibration(out readError);
            if (readError)
            {
                return null;
            }
            // The new calibration is appended to the parsed list. mChangesExist stays set, so each
            // later call here appends one more calibration read from the grid.
            mXmlCalib.CalibsList.Add(oneCalib);
            readError = false;

            return mXmlCalib.GetLocalRootNode(mChangesExist);
        }

        /// <summary>
        /// Read error
        /// </summary>
        /// <param name="rowNr"></param>
        public void ReadErrorBox(int rowNr)
        {
            // Shows a localized error formatted with the parameter name as {0} and the given row
            // number as {1}.
            TorlafenMessageBox.Show(string.Format(LC.Localizer["Devices.CalibReadError"], 
                                                      MenuItemName, rowNr), 
                                              LC.Localizer["Messages.Error"],
                                              MessageBoxButtons.OK, 
                                              MessageBoxIconA.Error);
        }

        /// <summary>
        /// Param type
        /// </summary>
        public ParamTypes Param
        {
            get { return mParamType; }
        }

        /// <summary>
        /// Reads calibration
        /// </summary>
        private CalLinOneCalib ReadCalibration(out bool readError)
        {
            // A non-negative result from CalibTools.CheckAscendDescend is taken as the failing row
            // and is shown unchanged before the read is aborted.
            int curRow = CalibTools.CheckAscendDescend(GridCalibLin);
            if (curRow >= 0)
            {
                ReadErrorBox(curRow);
                readError = true;
                return null;
            }
            
            CalLinOneCalib oneCalib = new CalLinOneCalib();
            // The new calibration is flagged as new and not used, and is stamped with the current
            // UTC time.
            oneCalib.NewCalib = true;
            oneCalib.Used     = false ;
            oneCalib.CalibDate = DateTime.UtcNow;

            foreach(DataGridViewRow row in GridCalibLin.Rows)
            {
                if (row.Index == GridCalibLin.Rows.Count - 1)
                {  // excluded the last line (the cursor for new lines) 
                    continue;
                }
                // An empty input or output cell aborts the whole read, and the 1-based row number
                // is reported.
                if (row.Cells[0].Value == null || row.Cells[1].Value == null)
                {
                    ReadErrorBox(row.Index + 1);
                    readError = true;
                    return null;       
                }
               
                CalLinOneRec rec = new CalLinOneRec();
                rec.InVal  =  Xml.ConvertToMyInt(row.Cells[0].Value.ToString()) ;
                rec.OutVal =  Xml.ConvertToMyDouble(row.Cells[1].Value.ToString());
                // Only rows tagged with a FuelLevelInfo carry a point time. Untagged rows fail the
                // check below, for example a row where only the output column was typed.
                FuelLevelInfo level = row.Tag as FuelLevelInfo;
                if (level != null)
                {
                    // Stamps are kept in UTC in memory and stored as local time in the
                    // calibration.
                    rec.PointTime = level.Stamp.ToLocalTime() ;
                }

                // Every record must have input, output and time; the first incomplete row ends the
                // read with an error for that row.
                if (!rec.InVal.HasValue || !rec.OutVal.HasValue || !rec.PointTime.HasValue)
                {
                    ReadErrorBox(row.Index + 1);
                    readError = true;
                    return null;
                }
                oneCalib.RecList.Add(rec);                
            }
            readError = false;
            return oneCalib;
        }

        /// <summary>
        /// Cell begin edit
        /// </summary>
        private void GridCalibLin_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Marks the control as changed as soon as any cell edit starts, even if the value ends
            // up the same.
            mChangesExist = true;
        }

        /// <summary>
        /// Grid rows remove
        /// </summary>
        private void GridCalibLin_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            // Rows.Clear raises this event; the flag swallows it once so clearing for a reload
            // does not count as an edit.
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
            // The level and point at the removed row's index are dropped too. Both are guarded by
            // count because a row without a level, such as a freshly typed one, has nothing to
            // remove.
            if (mInfo.Levels.Count > e.RowIndex)
            {
                mInfo.Levels.RemoveAt(e.RowIndex);                
            }
            Series seRes = mPointsSeries;
            if (seRes.Count > e.RowIndex)
            {
                seRes.Delete(e.RowIndex);
            }
        }

        #region Show Data on Chart
        /// <summary>
        /// Show data for calibration on Chart
        /// </summary>
        private void ShowDataOnChart()
        {
            // Nothing is drawn until mInfo exists, i.e. after a calibration, database search,
            // import or manual point has created it.
            if (mInfo == null)
            {
                return;
            }
            // Both series are rebuilt from scratch, so the chart always mirrors mInfo.
            mPointsSeries.Clear();
            mAnalogSeries.Clear();
            Series seAnal = mAnalogSeries;
            foreach (FuelMeasure measure in mInfo.Measures)
            {               
                seAnal.Add(measure.Stamp.ToLocalTime(), measure.Fuel);
            }

            Series seRes = mPointsSeries;
            // Points show each level's Average, the grid's input column, against its local time;
            // Fuel is not plotted.
            foreach (FuelLevelInfo level in mInfo.Levels)
            {
                DateTime stamp = level.Stamp.ToLocalTime();
                double avar = level.Average;
                seRes.Add(stamp, avar);
            }
        }
        #endregion

        #region Add new point on Chart
        /// <summary>
        /// Inserts new data point on chart
        /// </summary>
        private void InsertNewDataPoint(double x, double y)
        {
            // x and y are chart value coordinates from the last mouse press. x is an OLE date in
            // local time and is turned into a UTC stamp to match the other levels.
            FuelLevelInfo point = new FuelLevelInfo();
            point.Average = (float)y;
            point.Stamp = DateTime.FromOADate(x).ToUniversalTime();

            Series ser = mPointsSeries;
            object[] row = new object[2];
            // Only the input column is filled; the output cell stays empty until the user types
            // it, and ReadCalibration rejects the grid until then.
            row[0] = y;

            if (mInfo == null)
            {
                mInfo = new FuelCalibrationInfo();
            }
            // The new point goes in front of the first level with a later stamp, keeping Levels
            // and the grid in time order. The points series is set to ascending X, so its indices
            // line up too.
            for (int i = 0; i < mInfo.Levels.Count; i++)
            {
                if (point.Stamp < mInfo.Levels[i].Stamp)
                {
                    mInfo.Levels.Insert(i, point);
                    ser.Add(point.Stamp.ToLocalTime(), y);
                    GridCalibLin.Rows.Insert(i, row);
                    GridCalibLin.Rows[i].Tag = point;
                    GridCalibLin.Rows[i].Selected = true;
                    GridCalibLin.FirstDisplayedScrollingRowIndex = i;
                    return;
                }
            }
            // A point later than all existing levels is appended at the end.
            mInfo.Levels.Add(point);
            // On a chart with no data at all, the point is placed at the window start instead of
            // the click position.
            if (ser.Count == 0 && mAnalogSeries.Count == 0)
            {
                point.Stamp = DtStart.Value.ToUniversalTime();
            }
            ser.Add(point.Stamp.ToLocalTime(), y);
            int curRow = GridCalibLin.Rows.Add(row);
            GridCalibLin.Rows[curRow].Tag = point;
            GridCalibLin.Rows[curRow].Selected = true;
            GridCalibLin.FirstDisplayedScrollingRowIndex = curRow;
        }
        #endregion

        #region Fill grid
        /// <summary>
        /// Go calibration data to the table
        /// </summary>
        /// <param name="list">Source data</param>
        private void FillGridFromMmc(List<FuelLevelInfo> list)
        {
            // Grid rows get only the input value, and each is tagged with the level from the same
            // list, which is mInfo.Levels when called from the Go button.
            mClearingGrid = true; // because block after removed all from the list 
            GridCalibLin.Rows.Clear();
            mClearingGrid = false;
            
            foreach (FuelLevelInfo level in list)
            {
                int curRow = GridCalibLin.Rows.Add(level.Average, null);
                GridCalibLin.Rows[curRow].Tag = level;
            }
           
        }
        #endregion

        /// <summary>
        /// Recalib fuel points 
        /// </summary>
        private void RecalibPoints(ref List<FuelMeasure> lst)
        {
            // Each measure's Fuel is set to its LitreCapacity as a float, whether or not the
            // actual calibration has at least two records.
            CalLinOneCalib calib = mXmlCalib.FindActualCalib();
            if (calib == null || calib.RecList == null || calib.RecList.Count < 2)
            {
                foreach (FuelMeasure m in lst)
                {
                    m.Fuel = (float)m.LitreCapacity;
                }
                return;
            }

            foreach (FuelMeasure m in lst)
            {
                m.Fuel = (float)m.LitreCapacity;
            }
        }

        /// <summary>
        /// Inverse lookup: for a litre value, finds the input value by linear interpolation between
        /// the records whose outputs lie on either side of it.
        /// </summary>
        private float RecalibPoint(double litres, List<CalLinOneRec> table)
        {
            double closestCapLeft = double.MinValue;
            double closestCapRight = double.MaxValue;
            
            int closestLeftIndex = -1;
            int closestRightIndex = -1;
            
            int count = table.Count;
            for (int i = 0; i < count; i++)
            {
                // An exact output match returns that record's input directly.
                if (table[i].OutVal.Value == litres)
                {
                    return (float)table[i].InVal.Value;
                }
                // Tracks the largest output below litres and the smallest above it. The loop stops
                // once one record has been seen on each side; for a table sorted by ascending
                // output these are the two neighbours.
                if (table[i].OutVal.Value > closestCapLeft)
                {
                    if (table[i].OutVal.Value < litres)
                    {
                        closestCapLeft = table[i].OutVal.Value;
                        closestLeftIndex = i; 
                    }
                }
                
                if (table[i].OutVal.Value < closestCapRight)
                {
                    if (table[i].OutVal.Value > litres)
                    {
                        closestCapRight = table[i].OutVal.Value;
                        closestRightIndex = i; 
                    }
                }

                if (closestLeftIndex > -1 && closestRightIndex > -1)
                {
                    break;
                }                
            }
            
            double resIn = 0;
            double resOut = 0;

            double outLeft  = closestCapLeft;
            double outRight = closestCapRight;

            // Normal case: interpolate between the left and right records.
            if (closestLeftIndex != -1 && closestRightIndex != -1)
            {
                resIn = table[closestLeftIndex].InVal.Value;
                resOut = table[closestRightIndex].InVal.Value;
            }

            // litres below every output: the line through the lowest-above record and its
            // neighbour (next index if it is first, else previous) is extended.
            if (closestLeftIndex == -1)
            {
                outLeft = table[closestRightIndex == 0 ? closestRightIndex + 1 : closestRightIndex - 1].OutVal.Value;
                resIn = table[closestRightIndex == 0 ? closestRightIndex + 1 : closestRightIndex - 1].InVal.Value;
                outRight = closestCapRight;
                resOut = table[closestRightIndex].InVal.Value;
            }

            // litres above every output: the same extension, using the record found on the left
            // and its neighbour.
            if (closestRightIndex == -1)
            {
                outLeft = closestCapLeft;
                resIn = table[closestLeftIndex].InVal.Value;
                outRight = table[closestLeftIndex == 0 ? closestLeftIndex + 1 : closestLeftIndex - 1].OutVal.Value;
                resOut = table[closestLeftIndex == 0 ? closestLeftIndex + 1 : closestLeftIndex - 1].InVal.Value;
            }

            // A zero-width bracket would divide by zero. When litres equals outLeft the result
            // would be resIn, but zero is returned instead.
            if ((outRight - outLeft) * (litres - outLeft) == 0)
            {
                return 0;
            }

            // Records (in 100, out 10) and (in 200, out 30) with litres 20 give
            // (200−100)/(30−10)·(20−10)+100 = 150. With litres 5 the extension gives
            // (100−200)/(10−30)·(5−30)+200 = 75.
            return (float)((resOut - resIn) / (outRight - outLeft) * (litres - outLeft) + resIn);
        }


        /// <summary>
        /// Opens calculated or drawn calibration with grid control
        /// </summary>
        private void OpenBtn_Click(object sender, EventArgs e)
        {
             // Undoes any zoom so the newly loaded data is shown over its full range.
             TeeChartCalib.Zoom.Undo();

             // The search window is six hours from the chosen start, converted to UTC for the
             // database read.
             DateTime startStmp = DtStart.Value;
             DateTime stmp = startStmp;
             stmp = stmp.AddHours(6);

             startStmp = startStmp.ToUniversalTime();
             stmp = stmp.ToUniversalTime();

             try
             {
                 BaseValuesRead valRead = new BaseValuesRead();
                 valRead.Read(mSensor.IdSensor, mParamType, startStmp, stmp);

                 RecalibPoints(ref valRead.FuelValuesLst);
                 // mInfo is replaced outright by the search result, both measures and detected
                 // levels, so earlier grid edits that are not in the XML are dropped from it.
                 mInfo = FuelCalibration.Search(valRead.FuelValuesLst);
             }
             catch (Exception ex)
             {
                 TorlafenMessageBox.Show(ex.ToString(), LC.Localizer["Messages.Error"], MessageBoxButtons.OK, 
                                                                                MessageBoxIconA.Error);
                 return;
             }

             // Without auto levels the detected levels are thrown away, leaving only the measure
             // line and an empty grid.
             if (!AutoLevelsChBox.Checked)
             {
                 mInfo.Levels.Clear();
             }
            
             // On Ok the grid is rebuilt from the levels and the chart redrawn; otherwise the
             // error value's name is shown and the grid and chart keep their previous content.
             if (mInfo.Error == CalibrationError.Ok)
             {
                 FillGridFromMmc(mInfo.Levels);
                 ShowDataOnChart();
             }
             else
             {
                 TorlafenMessageBox.Show(mInfo.Error.ToString(), LC.Localizer["Messages.Error"], MessageBoxButtons.OK, 
                                                                                             MessageBoxIconA.Error);
             }
        }

        /// <summary>
        ///Edit in grid control
        /// </summary>
        private void GridCalibLin_CellEndEdit(object sender, DataGridViewCellEventArgs e) 
        {
            FuelLevelInfo linInfo = GridCalibLin.Rows[e.RowIndex].Tag as FuelLevelInfo;

            // A row whose input cell is empty is ignored, so it gets no level, no point and no
            // Tag.
            if (GridCalibLin.Rows[e.RowIndex].Cells[0].Value == null)
            {
                return;
            }
          
            // Only input-column edits touch mInfo and the chart; output edits stay in the grid
            // until ReadCalibration reads them.
            if (e.ColumnIndex == 0) // Average 
            {
                
                // A row typed by hand has no level yet; one is created, appended to the end of
                // Levels and bound to the row through its Tag.
                if (linInfo == null)
                {
                    if (mInfo == null)
                    {
                        mInfo = new FuelCalibrationInfo();
                    }
                    linInfo = new FuelLevelInfo();
                    mInfo.Levels.Add(linInfo);

                    GridCalibLin.Rows[e.RowIndex].Tag = linInfo;

                    // Unparsable input is stored as 0 rather than rejected here; ReadCalibration
                    // checks the cell text again later.
                    float? avar = (float?)Xml.ConvertToMyDouble(GridCalibLin.Rows[e.RowIndex].Cells[0].Value.ToString());
                    if (!avar.HasValue)
                    {
                        linInfo.Average = 0;
                    }
                    else
                    {
                        linInfo.Average = avar.Value;
                    }
                    // A new level is stamped 5 minutes after the level before it: if that one is
                    // at 10:00, this one gets 10:05.
                    if (mInfo.Levels.Count > 1)
                    {
                        linInfo.Stamp = mInfo.Levels[mInfo.Levels.Count - 2].Stamp.AddMinutes(5);
                    }
                    else
                    {
                        // The first hand-typed level is placed 10 minutes after the bottom axis
                        // minimum.
                        linInfo.Stamp = DateTime.FromOADate(TeeChartCalib.Axes.Bottom.Minimum);
                        linInfo.Stamp = linInfo.Stamp.AddMinutes(10);
                    }

                  mPointsSeries.Add(linInfo.Stamp.ToLocalTime(), linInfo.Average);
                }
                else
                {
                    float? avar = (float?)Xml.ConvertToMyDouble(GridCalibLin.Rows[e.RowIndex].Cells[0].Value.ToString());
                    if (!avar.HasValue)
                    {
                        linInfo.Average = 0;
                    }
                    else
                    {
                        linInfo.Average = avar.Value;
                    }

                    // An existing row updates the point with the same index, relying on grid rows
                    // and points staying aligned.
                    this.mPointsSeries[e.RowIndex].Y = linInfo.Average;
                }
            }
        }

        /// <summary>
        /// Changed row - chage color on chart
        /// </summary>
        private void GridCalibLin_SelectionChanged(object sender, EventArgs e)
        {
            // Highlights the chart point whose index matches the selected row; the grid allows
            // only one selected row.
            if (GridCalibLin.SelectedRows.Count > 0)
            {
                ChangeColor(GridCalibLin.SelectedRows[0].Index);
            }                                     
        }

        #region Chart controls
        /// <summary>
        /// Point is changed
        /// </summary>
        private void ChartPointChanged(double yValue, double xValue, int index)
        {
        }

        /// <summary>
        /// Adds a point where the mouse was last pressed; TeeChartCalib_MouseDown stores that
        /// position in mX and mY.
        /// </summary>
        private void MI_Add_Click(object sender, EventArgs e)
        {
            InsertNewDataPoint(mX, mY); 
        }

        /// <summary>
        /// Index of the point last clicked on the chart, or −1. ClickPointer sets it; a left press
        /// and a completed delete clear it.
        /// </summary>
        private int mDelIdx = -1;
        private void MI_Del_Click(object sender, EventArgs e)
        {
            // Removing the row raises RowsRemoved, which marks changes and drops the matching
            // level and chart point.
            GridCalibLin.Rows.RemoveAt(mDelIdx);
            mDelIdx = -1;   
        }

        /// <summary>
        /// The menu offers Delete when a point was clicked and Add otherwise, never both.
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
        /// All points are reset to white and the chosen one turned red; an index beyond the series
        /// leaves all points white.
        /// </summary>
        private void ChangeColor(int idx)
        {
            // reset all
            for (int i = 0; i < mPointsSeries.Count; i++ )
            {
                mPointsSeries[i].Color = Color.White;
            }
            if (idx < mPointsSeries.Count)
            {
                mPointsSeries[idx].Color = Color.Red;
            }
        }

        /// <summary>
        /// Compare function
        /// </summary>
        private static int CompareByX(PointDouble a, PointDouble b)
        {
            // Orders points by ascending X, in the form List.Sort expects.
            return a.X.CompareTo(b.X);
        }
        #endregion

        #region Chart Builder
        private Steema.TeeChart.TChart TeeChartCalib = new Steema.TeeChart.TChart();

        /// <summary>
        /// Floating label that follows the cursor over the chart with the time and value under it.
        /// </summary>
        private DevComponents.DotNetBar.LabelX LabelX1 = new DevComponents.DotNetBar.LabelX();

        /// <summary>
        /// Line series of the measured fuel values in the search window.
        /// </summary>
        private Steema.TeeChart.Styles.Line mAnalogSeries = new Steema.TeeChart.Styles.Line();

        /// <summary>
        /// Point series of the calibration levels, one per grid row in the same order.
        /// </summary>
        private Steema.TeeChart.Styles.Points mPointsSeries = new Steema.TeeChart.Styles.Points();

        private Steema.TeeChart.Tools.DragPoint mDragPoint = new Steema.TeeChart.Tools.DragPoint();

        /// <summary>
        /// Chart builder
        /// </summary>
        private void ChartBuilder()
        {
            // Flat 2D chart with no header, legend, back wall or gradient, filling the space left
            // by the docked panels.
            TeeChartCalib.Aspect.View3D = false;
            
            TeeChartCalib.Dock = DockStyle.Fill;

            // Title
            TeeChartCalib.Header.Visible = false;

            // No - legend
            TeeChartCalib.Legend.Shadow.Color = Color.FromArgb(0, 0, 0);
            TeeChartCalib.Legend.Symbol.Shadow.BlurSize = 4;
            TeeChartCalib.Legend.Title.Font.Shadow.BlurSize = 4;
            TeeChartCalib.Legend.Visible = false;    

            // Location and size only matter before layout, since Dock is Fill.
            TeeChartCalib.Location = new System.Drawing.Point(169, 113);
            TeeChartCalib.Size = new System.Drawing.Size(532, 609);
            TeeChartCalib.Name = "tChart1";
            TeeChartCalib.TabIndex = 184;
            TeeChartCalib.Zoom.Animated = true;

            TeeChartCalib.Walls.Back.Brush.Visible = false;
            TeeChartCalib.Panel.Brush.Gradient.Visible = false;
            TeeChartCalib.Walls.Back.Visible = false;		
            TeeChartCalib.Dock = DockStyle.Fill;
            //
            // Line
            //
            mAnalogSeries.Color = Color.Orange;
            mAnalogSeries.ColorEach = false;
            mAnalogSeries.Depth = 0;
            mAnalogSeries.LineHeight = 8;
            mAnalogSeries.LinePen.Width = 2;
            mAnalogSeries.Stairs = false;
            mAnalogSeries.XValues.DataMember = "X";
            mAnalogSeries.XValues.DateTime = true;
            // Ascending X order keeps each series sorted by time however points are added.
            mAnalogSeries.XValues.Order = Steema.TeeChart.Styles.ValueListOrder.Ascending;
            mAnalogSeries.YValues.DataMember = "Y";
            //
            // Points
            //
            mPointsSeries.Pointer.Draw3D = false;
            mPointsSeries.Pointer.HorizSize = 3;
            mPointsSeries.Pointer.Pen.Color = Color.FromArgb(146, 94, 32);
            mPointsSeries.Pointer.Style = Steema.TeeChart.Styles.PointerStyles.Circle;
            mPointsSeries.Pointer.VertSize = 3;
            mPointsSeries.ShowInLegend = false;
            mPointsSeries.Title = "points1";
            mPointsSeries.XValues.DataMember = "X";
            mPointsSeries.XValues.DateTime = true;
            mPointsSeries.XValues.Order = Steema.TeeChart.Styles.ValueListOrder.Ascending;
            mPointsSeries.YValues.DataMember = "Y";

            // Clicking a point records its index so the context menu can offer Delete.
            mPointsSeries.ClickPointer += new Steema.TeeChart.Styles.CustomPoint.ClickPointerEventHandler(mPointsSeries_ClickPointer);

            TeeChartCalib.Series.Add(mAnalogSeries);
            TeeChartCalib.Series.Add(mPointsSeries);

            // The chart is added after the designer controls. BringToFront at the end makes it
            // dock last, so Fill takes only the space not used by the Top and Left panels.
            Controls.Add(TeeChartCalib);
                     
            TeeChartCalib.ContextMenuStrip = ContextMenu1;

            // The mouse handlers together drive the hover label, point highlighting, the add
            // position and whether the right-click menu appears.
            TeeChartCalib.MouseDown += new MouseEventHandler(TeeChartCalib_MouseDown);
            TeeChartCalib.MouseUp += new MouseEventHandler(TeeChartCalib_MouseUp);
            TeeChartCalib.MouseMove += new MouseEventHandler(TeeChartCalib_MouseMove);

            TeeChartCalib.BringToFront();

            // 
            // LabelX1
            // 
            LabelX1.AutoSize = true;
            // 
            // 
            // 
            LabelX1.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            LabelX1.BackgroundStyle.BorderBottomWidth = 1;
            LabelX1.BackgroundStyle.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            LabelX1.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            LabelX1.BackgroundStyle.BorderLeftWidth = 1;
            LabelX1.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            LabelX1.BackgroundStyle.BorderRightWidth = 1;
            LabelX1.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            LabelX1.BackgroundStyle.BorderTopWidth = 1;
            LabelX1.BackgroundStyle.Class = "";
            LabelX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // Starts far off the visible area; MouseMove moves it next to the cursor.
            LabelX1.Location = new System.Drawing.Point(1000, 1000);
            LabelX1.Name = "LabelX1";
            LabelX1.Size = new System.Drawing.Size(39, 15);
            LabelX1.TabIndex = 185;
            LabelX1.Text = "labelX1";

            // The label is a child of the chart, so chart mouse coordinates can be used as its
            // position directly.
            this.TeeChartCalib.Controls.Add(LabelX1);
            this.LabelX1.BringToFront();

        }

        private void mPointsSeries_ClickPointer(CustomPoint series, int valueIndex, int x, int y)
        {
            // Remembers the clicked point for MI_Del_Click and ContextMenu1_Opening.
            mDelIdx = valueIndex;
            mPointsSeries.Clicked(new Point(x, y)); 
        }

        /// <summary>
        /// Mouse move 
        /// </summary>
        private void TeeChartCalib_MouseMove(object sender, MouseEventArgs e)
        {
            // Movement of more than 6 pixels on either axis since the last press counts as a drag
            // and suppresses the context menu on the next right release.
            bool moved = Math.Abs(e.X - mP.X) > 6;
            if (!moved)
            {
                moved = Math.Abs(e.Y - mP.Y) > 6;
            }
            if (moved)
            {
                if (!mNoContextMenu)
                {
                    mNoContextMenu = true;
                }
            }

            // Converts the cursor to chart values; X is an OLE date and is shown as a date and
            // time.
            PointDouble point = mPointsSeries.ScreenPointToValuePoint(e.X, e.Y);
            DateTime dx = DateTime.FromOADate(point.X);
            
            LabelX.Text = dx.ToString();
            LabelY.Text = point.Y.ToString("F2");
                   
            // With no button held, the label shows time and value 10 pixels right of and 20 pixels
            // below the cursor; during a drag it is hidden.
            if (e.Button == MouseButtons.None)
            {
                LabelX1.Visible = true;
                LabelX1.Text = String.Format("{0:HH:mm:ss}   {1:F2}", dx, point.Y);
                LabelX1.Left = e.X + 10;
                LabelX1.Top = e.Y + 20;
            }
            else
            {
                LabelX1.Visible = false;
            }

            if (e.Button == MouseButtons.None)
            {
                // Hovering over a point highlights it and selects and scrolls to the grid row with
                // the same index.
                int idx = mPointsSeries.Clicked(new Point(e.X, e.Y));
                if (idx > -1)
                {                    
                    ChangeColor(idx);
                    ChartPointChanged(mPointsSeries[idx].Y, mPointsSeries[idx].X, idx);
                    if (idx < GridCalibLin.RowCount)
                    {
                        GridCalibLin.ClearSelection();
                        GridCalibLin.Rows[idx].Selected = true;
                        GridCalibLin.FirstDisplayedScrollingRowIndex = idx;
                    }
                }
            }
        }

        /// <summary>
        /// Mouse down
        /// </summary>
        private void TeeChartCalib_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // A left press drops any pending delete index; a right press keeps it so the menu can
            // offer Delete.
            if (e.Button == MouseButtons.Left)
            {
                mDelIdx = -1;
            }
            // Every press re-enables the context menu until the mouse moves too far.
            mNoContextMenu = false;

            PointDouble point = mPointsSeries.ScreenPointToValuePoint(e.X, e.Y);
            // Value coordinates for MI_Add_Click; screen coordinates for the drag threshold in
            // MouseMove.
            mX = point.X;
            mY = point.Y;

            mP.X = e.X;
            mP.Y = e.Y;            
        }

        /// <summary>
        /// True means a right release will not show the menu; it starts true, is cleared by each
        /// press and is set again by a drag.
        /// </summary>
        private bool mNoContextMenu = true;
        private int mActiveIdx = -1;

        /// <summary>
        /// MouseUp
        /// </summary>
        private void TeeChartCalib_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The menu is shown on right release only if there was no drag since the press.
            if (e.Button == MouseButtons.Right)
            {
                ContextMenu1.Visible = !mNoContextMenu;
            }
            
            if (e.Button == MouseButtons.Left)
            {
                if (mActiveIdx >= 0)
                {
                    mActiveIdx = -1;
                }
            }
        }

        #endregion

        private void OnBtnExportClick(object sender, EventArgs e)
        {
            bool readError = false;
            // The grid is validated first, and the error box is already shown when it fails, so no
            // file dialog appears for an invalid grid.
            CalLinOneCalib oneCalib = ReadCalibration(out readError);
            if (readError)
            {
                return;
            }

            if (ExportCalibDlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            SaveCalibToFile(oneCalib, ExportCalibDlg.FileName);
        }
   

        private void OnBtnImportClick(object sender, EventArgs e)
        {
            // On a successful load the grid and chart are replaced by the file's records and the
            // control counts as changed, so GetContent will append them.
            if (ImportCalibDlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            CalLinOneCalib calib = new CalLinOneCalib();
            bool result = LoadFromFile(calib, ImportCalibDlg.FileName);

            if (result)
            {
                ShowCalib(calib);
                mChangesExist = true;
            }
        }
       

        /// <summary>
        /// Writes one "input;output" line per record in ASCII, with output rounded to a whole
        /// number: input 1200 with output 35.6 becomes "1200;36".
        /// </summary>
        private void SaveCalibToFile(CalLinOneCalib calib, string fileName)
        {
            FileStream fs = null;
            TextWriter writer = null;
            try
            {
                // FileMode.Create overwrites an existing file.
                fs = new FileStream(fileName, FileMode.Create, FileAccess.Write, 
                                    FileShare.Read);
                writer = new StreamWriter(fs, System.Text.Encoding.ASCII);

                foreach (CalLinOneRec rec in calib.RecList)
                {
                    writer.WriteLine(String.Format("{0};{1:F0}", rec.InVal.Value, rec.OutVal.Value));
                }

                // Closed and nulled inside the try so the finally block closes the streams only
                // when an exception skipped this.
                writer.Close();
                fs.Close();
                writer = null;
                fs = null;
            }
            catch (Exception ex)
            {
                // Write failures are shown and logged, not thrown to the caller.
                TorlafenMessageBox.Show(ex.Message, LC.Localizer["Messages.Error"], MessageBoxButtons.OK, 
                                                Torlafen.Kernel.MessageBoxIconA.Error);
                Logs.Log(Logs.LogLevel.Error, ex);
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// Reads "input;output" integer pairs until the end of the file or the first blank line.
        /// Returns false on the first malformed line, while keeping the records read before it.
        /// </summary>
        private bool LoadFromFile(CalLinOneCalib calib, string fileName)
        {
            bool res = true;
            FileStream fs = null;
            TextReader reader = null;

            try
            {
                // FileShare.None stops other writers while the file is read.
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.None);
                reader = new StreamReader(fs, System.Text.Encoding.ASCII);

                while (true)
                {
                    string line = reader.ReadLine();
                    if (line != null)
                    {
                        line = line.Trim();
                    }
                    // A blank line ends reading even if more lines follow it.
                    if (String.IsNullOrEmpty(line))
                    {
                        break;
                    }
                    string[] arr = line.Split(';');
                    // Each line needs exactly two fields: "1200;36" is accepted, while "1200;36;1"
                    // or "1200" fails.
                    if (arr.Length != 2)
                    {
                        res = false;
                        break;
                    }

                    int val1;
                    // Both fields must parse as integers, so an output written with decimals, such
                    // as "35.6", fails the load.
                    if (!int.TryParse(arr[0], out val1))
                    {
                        res = false;
                        break;
                    }

                    int val2;
                    if (!int.TryParse(arr[1], out val2))
                    {
                        res = false;
                        break;
                    }

                    // Imported records have no point time; ShowCalib gives them made-up stamps.
                    CalLinOneRec rec = new CalLinOneRec();
                    rec.InVal = val1;
                    rec.OutVal = val2;
                    calib.RecList.Add(rec);
                }

                reader.Close();
                fs.Close();
                reader = null;
                fs = null;
            }
            catch (Exception ex)
            {
                res = false;
                TorlafenMessageBox.Show(ex.Message, LC.Localizer["Messages.Error"], MessageBoxButtons.OK,
                                                Torlafen.Kernel.MessageBoxIconA.Error);
                Logs.Log(Logs.LogLevel.Error, ex);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
                if (fs != null)
                {
                    fs.Close();
                }
            }

            return res;
        }

        private void ShowCalib(CalLinOneCalib calib)
        {
            // A fresh mInfo with no measures, so the line series is cleared and only the imported
            // points are drawn.
            mInfo = new FuelCalibrationInfo();
            mInfo.Measures.Clear();

            // Suppresses the RowsRemoved handling while the old rows are cleared.
            mClearingGrid = true;
            GridCalibLin.Rows.Clear();
            mClearingGrid = false;
            
            // Records without a time are stamped 5, 10, 15… minutes after the current UTC time, in
            // file order.
            DateTime val = DateTime.Now.ToUniversalTime();

            foreach (CalLinOneRec rec in calib.RecList)
            {
                // Same row and level binding as in FillCalibCtrl, so grid rows and Levels stay
                // aligned by index.
                int curRow = GridCalibLin.Rows.Add(rec.InVal, rec.OutVal);
                FuelLevelInfo fuelInfo = new FuelLevelInfo();
                fuelInfo.Average = rec.InVal.Value;
                fuelInfo.Fuel = rec.OutVal.Value;
                if (rec.PointTime.HasValue)
                {
                    fuelInfo.Stamp = rec.PointTime.Value.ToUniversalTime();
                }
                else
                {
                    val = val.AddMinutes(5);
                    fuelInfo.Stamp = val;
                }

                GridCalibLin.Rows[curRow].Tag = fuelInfo;
                mInfo.Levels.Add(fuelInfo);
            }
            ShowDataOnChart();
        }        

        #region UserControl Designer
        /// <summary>
        /// Отпустить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only when called from Dispose(), then lets the base
            // control release the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private IContainer components = null;
        private DevComponents.DotNetBar.Controls.DataGridViewX GridCalibLin;
        private DataGridViewTextBoxColumn ColIn;
        private DataGridViewTextBoxColumn ColOut;
        private BevelLine BevelLineCalibType;
        private System.Windows.Forms.Button GoBtn;
        private System.Windows.Forms.Panel panel1;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput DtStart;
        private BevelLine BLineDBCalib;
        private BevelLine BLineDBChart;
        private System.Windows.Forms.Label LabelStartCalib;
        private BevelLine BLineActualCalib;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// Context menu of the chart; its items are switched between Add and Delete in
        /// ContextMenu1_Opening.
        /// </summary>
        private ContextMenuStrip ContextMenu1;
        private ToolStripMenuItem MI_Add;
        private ToolStripMenuItem MI_Del;
        private DevComponents.DotNetBar.Controls.ComboBoxEx comboBoxEx1;
        private CheckBox AutoLevelsChBox;
        /// <summary>
        /// Shows the value under the cursor, updated in TeeChartCalib_MouseMove.
        /// </summary>
        public LabelX LabelY;
        private TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Shows the time under the cursor, updated in TeeChartCalib_MouseMove.
        /// </summary>
        public LabelX LabelX;
        private Button BtnExport;
        private Button BtnImport;
        private SaveFileDialog ExportCalibDlg;
        private OpenFileDialog ImportCalibDlg;
        #endregion

        /// <summary>
        /// Required method for Designer support. Do not use code editor
        /// modify the contents of this method.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CanvCalibLinearOnlineTeeChatr));
            this.GridCalibLin = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.ColIn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColOut = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GoBtn = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.comboBoxEx1 = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.BLineActualCalib = new Torlafen.Kernel.BevelLine();
            this.panel2 = new System.Windows.Forms.Panel();
            this.AutoLevelsChBox = new System.Windows.Forms.CheckBox();
            this.LabelStartCalib = new System.Windows.Forms.Label();
            this.DtStart = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.ContextMenu1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MI_Add = new System.Windows.Forms.ToolStripMenuItem();
            this.MI_Del = new System.Windows.Forms.ToolStripMenuItem();
            this.BLineDBCalib = new Torlafen.Kernel.BevelLine();
            this.BLineDBChart = new Torlafen.Kernel.BevelLine();
            this.BevelLineCalibType = new Torlafen.Kernel.BevelLine();
            this.LabelY = new DevComponents.DotNetBar.LabelX();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.LabelX = new DevComponents.DotNetBar.LabelX();
            this.BtnExport = new System.Windows.Forms.Button();
            this.BtnImport = new System.Windows.Forms.Button();
            this.ExportCalibDlg = new System.Windows.Forms.SaveFileDialog();
            this.ImportCalibDlg = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.GridCalibLin)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DtStart)).BeginInit();
            this.ContextMenu1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // GridCalibLin
            // 
            this.GridCalibLin.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GridCalibLin.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GridCalibLin.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColIn,
            this.ColOut});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.GridCalibLin.DefaultCellStyle = dataGridViewCellStyle1;
            this.GridCalibLin.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.GridCalibLin.Location = new System.Drawing.Point(0, 38);
            this.GridCalibLin.MultiSelect = false;
            this.GridCalibLin.Name = "GridCalibLin";
            this.GridCalibLin.RowHeadersWidth = 20;
            this.GridCalibLin.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.GridCalibLin.Size = new System.Drawing.Size(169, 366);
            this.GridCalibLin.TabIndex = 1;
            this.GridCalibLin.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.GridCalibLin_CellBeginEdit);
            this.GridCalibLin.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridCalibLin_CellEndEdit);
            this.GridCalibLin.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.GridCalibLin_RowsRemoved);
            this.GridCalibLin.SelectionChanged += new System.EventHandler(this.GridCalibLin_SelectionChanged);
            // 
            // ColIn
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.Format = "N0";
            dataGridViewCellStyle2.NullValue = null;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ColIn.DefaultCellStyle = dataGridViewCellStyle2;
            this.ColIn.FillWeight = 60F;
            this.ColIn.HeaderText = "WEJŚCIE";
            this.ColIn.MaxInputLength = 10;
            this.ColIn.Name = "ColIn";
            this.ColIn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColIn.Width = 60;
            // 
            // ColOut
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle3.Format = "N1";
            dataGridViewCellStyle3.NullValue = null;
            this.ColOut.DefaultCellStyle = dataGridViewCellStyle3;
            this.ColOut.FillWeight = 60F;
            this.ColOut.HeaderText = "WYJŚCIE";
            this.ColOut.MaxInputLength = 10;
            this.ColOut.Name = "ColOut";
            this.ColOut.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColOut.Width = 60;
            // 
            // GoBtn
            // 
            this.GoBtn.Location = new System.Drawing.Point(315, 17);
            this.GoBtn.Name = "GoBtn";
            this.GoBtn.Size = new System.Drawing.Size(75, 23);
            this.GoBtn.TabIndex = 16;
            this.GoBtn.Text = "Go";
            this.GoBtn.UseVisualStyleBackColor = true;
            this.GoBtn.Click += new System.EventHandler(this.OpenBtn_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.BtnImport);
            this.panel1.Controls.Add(this.BtnExport);
            this.panel1.Controls.Add(this.GridCalibLin);
            this.panel1.Controls.Add(this.comboBoxEx1);
            this.panel1.Controls.Add(this.BLineActualCalib);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 30);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(169, 462);
            this.panel1.TabIndex = 17;
            // 
            // comboBoxEx1
            // 
            this.comboBoxEx1.DisplayMember = "Text";
            this.comboBoxEx1.Dock = System.Windows.Forms.DockStyle.Top;
            this.comboBoxEx1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxEx1.FormattingEnabled = true;
            this.comboBoxEx1.ItemHeight = 14;
            this.comboBoxEx1.Location = new System.Drawing.Point(0, 18);
            this.comboBoxEx1.Name = "comboBoxEx1";
            this.comboBoxEx1.Size = new System.Drawing.Size(169, 20);
            this.comboBoxEx1.TabIndex = 185;
            this.comboBoxEx1.Visible = false;
            // 
            // BLineActualCalib
            // 
            this.BLineActualCalib.Angle = 90;
            this.BLineActualCalib.Dock = System.Windows.Forms.DockStyle.Top;
            this.BLineActualCalib.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineActualCalib.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineActualCalib.Location = new System.Drawing.Point(0, 0);
            this.BLineActualCalib.Name = "BLineActualCalib";
            this.BLineActualCalib.Size = new System.Drawing.Size(169, 18);
            this.BLineActualCalib.TabIndex = 182;
            this.BLineActualCalib.Text = "Aktualna kalibracja";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.AutoLevelsChBox);
            this.panel2.Controls.Add(this.LabelStartCalib);
            this.panel2.Controls.Add(this.DtStart);
            this.panel2.Controls.Add(this.GoBtn);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(169, 48);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(532, 47);
            this.panel2.TabIndex = 183;
            // 
            // AutoLevelsChBox
            // 
            this.AutoLevelsChBox.AutoSize = true;
            this.AutoLevelsChBox.Location = new System.Drawing.Point(143, 22);
            this.AutoLevelsChBox.Name = "AutoLevelsChBox";
            this.AutoLevelsChBox.Size = new System.Drawing.Size(168, 17);
            this.AutoLevelsChBox.TabIndex = 186;
            this.AutoLevelsChBox.Text = "Automatycznie wykryj poziomy";
            this.AutoLevelsChBox.UseVisualStyleBackColor = true;
            // 
            // LabelStartCalib
            // 
            this.LabelStartCalib.Location = new System.Drawing.Point(11, 4);
            this.LabelStartCalib.Name = "LabelStartCalib";
            this.LabelStartCalib.Size = new System.Drawing.Size(101, 16);
            this.LabelStartCalib.TabIndex = 181;
            this.LabelStartCalib.Text = "Początek kalibracji";
            this.LabelStartCalib.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // DtStart
            // 
            // 
            // 
            // 
            this.DtStart.BackgroundStyle.Class = "DateTimeInputBackground";
            this.DtStart.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.DtStart.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
            this.DtStart.ButtonDropDown.Visible = true;
            this.DtStart.CustomFormat = "yyyy-MM-dd  HH:mm";
            this.DtStart.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
            this.DtStart.Location = new System.Drawing.Point(14, 20);
            this.DtStart.MaxDate = new System.DateTime(3000, 12, 31, 0, 0, 0, 0);
            this.DtStart.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            // 
            // 
            // 
            // 
            // 
            // 
            this.DtStart.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
            // 
            // 
            // 
            this.DtStart.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
            this.DtStart.MonthCalendar.BackgroundStyle.Class = "";
            this.DtStart.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.DtStart.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.DtStart.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.DtStart.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.DtStart.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DtStart.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.DtStart.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.DtStart.MonthCalendar.CommandsBackgroundStyle.Class = "";
            this.DtStart.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtStart.MonthCalendar.DisplayMonth = new System.DateTime(2009, 8, 1, 0, 0, 0, 0);
            this.DtStart.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
            this.DtStart.MonthCalendar.MarkedDates = new System.DateTime[0];
            this.DtStart.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
            // 
            // 
            // 
            this.DtStart.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.DtStart.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.DtStart.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.DtStart.MonthCalendar.NavigationBackgroundStyle.Class = "";
            this.DtStart.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtStart.MonthCalendar.TodayButtonVisible = true;
            this.DtStart.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
            this.DtStart.MonthCalendar.WeekOfYearRule = System.Globalization.CalendarWeekRule.FirstFourDayWeek;
            this.DtStart.Name = "DtStart";
            this.DtStart.Size = new System.Drawing.Size(123, 20);
            this.DtStart.TabIndex = 18;
            this.DtStart.Value = new System.DateTime(2009, 1, 1, 6, 0, 0, 0);
            // 
            // ContextMenu1
            // 
            this.ContextMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MI_Add,
            this.MI_Del});
            this.ContextMenu1.Name = "ContextMenu1";
            this.ContextMenu1.Size = new System.Drawing.Size(114, 48);
            this.ContextMenu1.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenu1_Opening);
            // 
            // MI_Add
            // 
            this.MI_Add.Image = ((System.Drawing.Image)(resources.GetObject("MI_Add.Image")));
            this.MI_Add.Name = "MI_Add";
            this.MI_Add.Size = new System.Drawing.Size(113, 22);
            this.MI_Add.Text = "Dodaj";
            this.MI_Add.Click += new System.EventHandler(this.MI_Add_Click);
            // 
            // MI_Del
            // 
            this.MI_Del.Image = ((System.Drawing.Image)(resources.GetObject("MI_Del.Image")));
            this.MI_Del.Name = "MI_Del";
            this.MI_Del.Size = new System.Drawing.Size(113, 22);
            this.MI_Del.Text = "Usuń";
            this.MI_Del.Click += new System.EventHandler(this.MI_Del_Click);
            // 
            // BLineDBCalib
            // 
            this.BLineDBCalib.Angle = 90;
            this.BLineDBCalib.Dock = System.Windows.Forms.DockStyle.Top;
            this.BLineDBCalib.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineDBCalib.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineDBCalib.Location = new System.Drawing.Point(169, 95);
            this.BLineDBCalib.Name = "BLineDBCalib";
            this.BLineDBCalib.Size = new System.Drawing.Size(532, 18);
            this.BLineDBCalib.TabIndex = 180;
            this.BLineDBCalib.Text = "---Wykres kalibracji z bazy";
            this.BLineDBCalib.Visible = false;
            // 
            // BLineDBChart
            // 
            this.BLineDBChart.Angle = 90;
            this.BLineDBChart.Dock = System.Windows.Forms.DockStyle.Top;
            this.BLineDBChart.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineDBChart.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineDBChart.Location = new System.Drawing.Point(169, 30);
            this.BLineDBChart.Name = "BLineDBChart";
            this.BLineDBChart.Size = new System.Drawing.Size(532, 18);
            this.BLineDBChart.TabIndex = 181;
            this.BLineDBChart.Text = "---Wykres";
            // 
            // BevelLineCalibType
            // 
            this.BevelLineCalibType.Angle = 90;
            this.BevelLineCalibType.Dock = System.Windows.Forms.DockStyle.Top;
            this.BevelLineCalibType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelLineCalibType.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelLineCalibType.Location = new System.Drawing.Point(0, 0);
            this.BevelLineCalibType.Name = "BevelLineCalibType";
            this.BevelLineCalibType.Size = new System.Drawing.Size(701, 30);
            this.BevelLineCalibType.TabIndex = 15;
            this.BevelLineCalibType.Text = "Calib type";
            // 
            // LabelY
            // 
            this.LabelY.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.LabelY.BackgroundStyle.Class = "";
            this.LabelY.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LabelY.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelY.Location = new System.Drawing.Point(127, 5);
            this.LabelY.Name = "LabelY";
            this.LabelY.Size = new System.Drawing.Size(400, 15);
            this.LabelY.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.LabelY.TabIndex = 2;
            this.LabelY.Text = "Y: ";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Outset;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.LabelY, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.LabelX, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(169, 113);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(532, 25);
            this.tableLayoutPanel1.TabIndex = 184;
            // 
            // LabelX
            // 
            this.LabelX.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.LabelX.BackgroundStyle.Class = "";
            this.LabelX.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LabelX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelX.Location = new System.Drawing.Point(5, 5);
            this.LabelX.Name = "LabelX";
            this.LabelX.Size = new System.Drawing.Size(114, 15);
            this.LabelX.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.LabelX.TabIndex = 1;
            this.LabelX.Text = "X: ";
            // 
            // BtnExport
            // 
            this.BtnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnExport.Location = new System.Drawing.Point(3, 410);
            this.BtnExport.Name = "BtnExport";
            this.BtnExport.Size = new System.Drawing.Size(163, 23);
            this.BtnExport.TabIndex = 186;
            this.BtnExport.Text = "Export";
            this.BtnExport.UseVisualStyleBackColor = true;
            this.BtnExport.Click += new System.EventHandler(this.OnBtnExportClick);
            // 
            // BtnImport
            // 
            this.BtnImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnImport.Location = new System.Drawing.Point(3, 436);
            this.BtnImport.Name = "BtnImport";
            this.BtnImport.Size = new System.Drawing.Size(163, 23);
            this.BtnImport.TabIndex = 187;
            this.BtnImport.Text = "Import";
            this.BtnImport.UseVisualStyleBackColor = true;
            this.BtnImport.Click += new System.EventHandler(this.OnBtnImportClick);
            // 
            // ExportCalibDlg
            // 
            this.ExportCalibDlg.DefaultExt = "*.txt";
            this.ExportCalibDlg.Filter = "Plik tekstowy (*.txt)|*.txt";
            // 
            // ImportCalibDlg
            // 
            this.ImportCalibDlg.DefaultExt = "*.txt";
            this.ImportCalibDlg.Filter = "Plik tekstowy (*.txt)|*.txt";
            // 
            // CanvCalibLinearOnlineTeeChatr
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.BLineDBCalib);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.BLineDBChart);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.BevelLineCalibType);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Name = "CanvCalibLinearOnlineTeeChatr";
            this.Size = new System.Drawing.Size(701, 492);
            ((System.ComponentModel.ISupportInitialize)(this.GridCalibLin)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DtStart)).EndInit();
            this.ContextMenu1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Desiner generated code - needed existing members
        /// <summary>
        /// Explicit ICalibCanvas.Name forwards to the control's own Name in both directions.
        /// </summary>
        string Torlafen.Kernel.ICalibCanvas.Name
        {
            get 
            {
                return this.Name;
            }
            set
            {
                this.Name = value;
            }
        }
        #endregion


	}

}
