/*
 * Plots raw fuel-sensor readings and movement state from device frames around the currently
 * selected fuel change, and stores which input feeds the plot for each measurement object and fuel
 * parameter. SetupChart stores the change and calls GetData, which finds the device, builds a
 * time-window filter and sends the request. Responses arrive through OnDevFramesReceive and are
 * marshalled onto the UI thread. SetupContent then parses them into the fuel and movement series.
 * The spinner and CAN checkbox choose which input GetFuelRawData reads, and FuelConfig restores or
 * saves that choice.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using Steema.TeeChart.Styles;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Shared;
using Shared.Communication;
using Shared.Communication3;
using Torlafen.SharedObj.ITek;
using FentaTo.Log;
using Torlafen.ResData;


namespace Torlafen.Service
{
    public partial class DiagnosticFuelChangeChartCanv : FuelChangeChartCanv
    {
        #region --- Private declares ---

        /// <summary>
        /// Matches the signature of OnDevFramesReceive, so the handler can queue itself onto the UI
        /// thread through BeginInvoke.
        /// </summary>
        private delegate void DevFramesDelegate(MSG_DevDataFilter option, byte[] devData);
        
        /// <summary>
        /// Index into the record's digital inputs that is read as the movement flag.
        /// </summary>
        private const int MOVE_INPUT_NUMBER = 15;
        /// <summary>
        /// Upper bound the right axis is reset to after scrolling and after a zoom is undone.
        /// </summary>
        private const int AxeRightMax = 40;

        /// <summary>
        /// One parsed sample. Fuel stays null when the chosen input index is past the end of its
        /// array.
        /// </summary>
        private class SensorsLevels
        {
            public float? Fuel = null;
            public bool? Move = null;
            public DateTime Date = DateTime.MinValue;
        }

        private FuelConfig mConfig;

        /// <summary>
        /// Filter of the last request. Incoming frame messages that do not equal it are ignored, so
        /// answers to older requests are dropped.
        /// </summary>
        MSG_DevDataFilter mFilter;

        /// <summary>
        /// Данные с датчика
        /// </summary>
        Series mFuelSourceDataSeries;

        /// <summary>
        /// Состояние движения
        /// </summary>
        Series mMoveSourceDataSeries;

        /// <summary>
        /// Номер фрейма
        /// </summary>
        uint mLastFrameNr = 0;

        /// <summary>
        /// Предыдущее значение Move
        /// </summary>
        bool? mLastMoveState = null;

        public DiagnosticFuelChangeChartCanv()
        {
            InitializeComponent();
            panel2.Controls.Add(panel3);
            Localize();
        }

        /// <summary>
        /// Сброс зума
        /// </summary>
        private void TeeChartView_UndoneZoom(object sender, EventArgs e)
        {
            // Restores the fixed 0..40 right axis and puts both custom axes back to automatic
            // scaling from zero.
            TeeChartView.Axes.Right.Maximum = AxeRightMax;
            TeeChartView.Axes.Right.Minimum = 0;
            TeeChartView.Axes.Custom[0].Minimum = 0;
            TeeChartView.Axes.Custom[0].Automatic = true;
            TeeChartView.Axes.Custom[1].Minimum = 0;
            TeeChartView.Axes.Custom[1].Automatic = true;
            TeeChartView.Refresh();
        }

        /// <summary>
        /// Half-width of the request window in hours, added before and after the change in
        /// SetupFilter.
        /// </summary>
        private int mBounds = 1;
        
        public override void Init()
        {
            BtnBigWindow.Visible = false;
            
            BtnDecreaseBounds.Image = Properties.Resources.MoveLeft;
            BtnIncreaseBounds.Image = Properties.Resources.MoveRight;
            ButtonGetData.Image = ResData.Properties.Resources.Generate16;
            // The designer starts the spinner at 2, so setting 1 here fires ValueChanged and makes
            // fuelInputNumber 0.
            FuelAnalogNo.Value = 1;
            ChBoxFuelCAN.Checked = false;
            // The chart must exist before the handlers below are attached to TeeChartView.
            CreateChart(panel4);
            mConfig = new FuelConfig();

            // This subscription is removed in OnFormClosing.
            AGS.DiagConn.DevFramesMessageEvent += OnDevFramesReceive;
            TeeChartView.ClickLegend += TeeChartView_ClickLegend;
            TeeChartView.UndoneZoom += TeeChartView_UndoneZoom;
            TeeChartView.Scroll += TeeChartView_Scroll;
        }

        /// <summary>
        /// Shows the fuel axis (Custom[1]) only while at least one visible series uses it. The left
        /// margin is widened to 90 to make room for it at relative position -5, or narrowed to 30
        /// when it is hidden.
        /// </summary>
        private void TeeChartView_ClickLegend(object sender, MouseEventArgs e)
        {
            const double r = -5d;
            bool vis = false;
            Steema.TeeChart.Axis axe = TeeChartView.Axes.Custom[1];

            foreach (Series series in TeeChartView.Series)
                if ((series.Visible) && (series.CustomVertAxis == axe))
                {
                    vis = true;
                    break;
                }

            if (vis)
            {
                axe.RelativePosition = r;
                TeeChartView.Panel.MarginLeft = 90;
            }
            else
            {
                axe.RelativePosition = 0;
                TeeChartView.Panel.MarginLeft = 30;
            }
            axe.Visible = vis;
        }

        /// <summary>
        /// Фиксация правой оси
        /// </summary>
        private void TeeChartView_Scroll(object sender, EventArgs e)
        {
            TeeChartView.Axes.Right.Maximum = AxeRightMax;
            TeeChartView.Axes.Right.Minimum = 0;
        }

        #region Events

        private void ButtonGetData_Click(object sender, EventArgs e)
        {
            GetData();
        }

        private void BtnIncreaseBounds_Click(object sender, EventArgs e)
        {
            // mBounds is passed by reference so the base class can change the window width before
            // the data is requested again.
            IncreaseBounds(ref mBounds);
            GetData();
        }

        private void BtnDecreaseBounds_Click(object sender, EventArgs e)
        {
            DecreaseBounds(ref mBounds);
            GetData();
        }

        private void ButtonSave_Click(object sender, EventArgs e)
        {
            // Stores the current input number and CAN flag, keyed by the active change's
            // measurement object and fuel parameter id, and rewrites the configuration file.
            mConfig.SaveSettings(
                new FuelSensor
                {
                    FuelParam = new FuelParameter()
                    {
                        IdMO = mActChange.MeasureObjID,
                        IdParameter = mActChange.FuelID
                    },
                    FuelInputNo = fuelInputNumber,
                    FromCAN = fromCAN
                }
            );
        }

        private void FuelAnalogNo_ValueChanged(object sender, EventArgs e)
        {
            // The spinner shows inputs 1..20, while the code uses zero-based array indexes 0..19.
            fuelInputNumber = Convert.ToInt32(FuelAnalogNo.Value) - 1;
        }

        private void ChBoxFuelCAN_CheckedChanged(object sender, EventArgs e)
        {
            fromCAN = ChBoxFuelCAN.Checked;
        }

        #endregion

        /// <summary>
        /// Наступи OnClose формы
        /// </summary>
        internal void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            AGS.DiagConn.DevFramesMessageEvent -= OnDevFramesReceive;
        }

        #region --- методы ---

        /// <summary>
        /// Frames from other requests fail the filter check. Calls from other threads are re-queued
        /// with BeginInvoke, so the series are only changed on the UI thread.
        /// </summary>
        private void OnDevFramesReceive(MSG_DevDataFilter option, byte[] devData)
        {
            if (!option.Equals(mFilter)) // фильтр
              return;

            if (InvokeRequired) // из другого потока запроса
            {
                BeginInvoke(new DevFramesDelegate(OnDevFramesReceive), new object[] { option, devData });
                return;
            }

            SetupContent(devData);
        }

        /// <summary>
        /// Forces a refresh of the device cache and returns the first device bound to the
        /// measurement object. It returns null if the cache is unavailable or no device matches.
        /// </summary>
        static DeviceCacheObj GetDevice(int idMeasureObject)
        {
            DeviceCache devCache = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.Device, FentaTo.CacheRefreshType.Forced) as DeviceCache;
            if (devCache == null)
                return null;
            foreach (DeviceCacheObj device in devCache.Items)
                if (device.IdMeasureObject == idMeasureObject)
                    return device;
            return null;
        }

        /// <summary>
        /// The window runs from mBounds hours before the end of the start level to mBounds hours
        /// after the start of the stop level. For example, 10:00 and 12:00 with mBounds 1 give
        /// 09:00 to 13:00. AGS1 devices get UTC times; other types get local times.
        /// </summary>
        private void SetupFilter(DeviceCacheObj dev)
        {
            DateTime dtStart = mActChange.LevelStart.Stop - TimeSpan.FromHours(mBounds);
            DateTime dtEnd = mActChange.LevelStop.Start + TimeSpan.FromHours(mBounds);
            mFilter = new MSG_DevDataFilter();
            mFilter.DevType = dev.Type;
            mFilter.FilterType = MSG_DevDataFilter.FilterBy.ByTimes;
            if (mFilter.DevType == DeviceType.AGS1)
            {
                mFilter.S_BeginTime = dtStart.ToUniversalTime();
                mFilter.S_RangeFrom = dtStart.ToUniversalTime();
                mFilter.S_RangeTo = dtEnd.ToUniversalTime();
            }
            else
            {
                mFilter.S_BeginTime = dtStart.ToLocalTime();
                mFilter.S_RangeFrom = dtStart.ToLocalTime();
                mFilter.S_RangeTo = dtEnd.ToLocalTime();
            }
            // EK07n serials are prefixed and zero-padded to six digits, so serial 42 becomes
            // "EONX000042".
            if (mFilter.DevType == DeviceType.EK07n)
                mFilter.S_SerialNo = string.Format("EONX{0:D06}", dev.SerialNr);
            else
                mFilter.S_SerialNo = dev.SerialNr.ToString();
        }

        /// <summary>
        /// Returns false without sending anything when there is no active change or no device.
        /// </summary>
        private bool GetData()
        {
            if (mActChange == null)
                return false;
            DeviceCacheObj device = GetDevice(mActChange.MeasureObjID);
            if (device == null)
                return false;
            SetupFilter(device);
            // The series, the frame counter and the last movement state are reset together. The
            // new response starts from an empty chart, and its first movement value is always
            // plotted.
            mFuelSourceDataSeries.Clear();
            mMoveSourceDataSeries.Clear();
            mLastFrameNr = 0;
            mLastMoveState = null;
            return AGS.DiagConn.GetDeviceData(mFilter);
        }

        private void SetupContent(byte[] devData)
        {
            if (devData == null)
                return;
            try
            {
                MemoryStream ms = new MemoryStream(devData);

                ms.Seek(0, SeekOrigin.Begin);
                // Reads consecutive frames until FromStream reports no further frame. Frames that
                // fail CheckFrame or Parse are skipped.
                for (Torlafen.SharedObj.IFrame frame = new ITekFrame(); frame.FromStream(ms); frame = new ITekFrame())
                {
                    if (!frame.CheckFrame() || !frame.Parse())
                        continue;

                    SensorsLevels sl = GetFuelRawData(frame as ITekFrame);
                    if (sl != null)
                    {
                        mFuelSourceDataSeries.Add(sl.Date.ToLocalTime(), sl.Fuel);
                        // Movement points are added only when the state changes, so the series
                        // records transitions. Because null equals null, leading null states add
                        // no point.
                        if (sl.Move != mLastMoveState)
                        {
                            mMoveSourceDataSeries.Add(sl.Date.ToLocalTime(), MoveToInt(sl.Move));
                            mLastMoveState = sl.Move;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends parsing of this buffer, but points added before it stay on
                // the chart.
                TorlafenMessageBox.Show(ex.Message, "BradeZa");
            }
        }

        /// <summary>
        /// Maps true to 1, false to 0 and null to null for plotting.
        /// </summary>
        private static int? MoveToInt(bool? move)
        {
            if (!move.HasValue)
                return null;
            return (move == true ? 1 : 0);
        }

        private bool fromCAN = false;
        private int fuelInputNumber = 0;

        private SensorsLevels GetFuelRawData(ITekFrame frame)
        {
            // Only RAW frames with a record are used.
            if ((frame.FrType != ITekFrame.FrameType.RAW) || (frame.Record == null))
                return null;

            uint nr = frame.FrameNr;
            // Frames numbered below the last accepted one are dropped, and equal numbers are kept.
            // The counter starts again from 0 in each GetData.
            if (nr < mLastFrameNr)
                return null;
            mLastFrameNr = nr;

            ITekRecord rec = frame.Record;
            // Frames without a record time are skipped, but the plotted date is taken from the
            // record's RTCDate.
            if (frame.RecordTime == DateTime.MinValue)
                return null;
                      
            SensorsLevels sl = new SensorsLevels();
            sl.Date = rec.RTCDate;
            // The checkbox and fromCAN are kept in step by ChBoxFuelCAN_CheckedChanged. Here the
            // checkbox state selects between the CAN array and the analog array.
            if (ChBoxFuelCAN.Checked)
            {
                if (fuelInputNumber < rec.Cans.Length)
                {
                    sl.Fuel = rec.Cans[fuelInputNumber];
                }
            }
            else
            {
                if (fuelInputNumber < rec.Analogs.Length)
                {
                    sl.Fuel = rec.Analogs[fuelInputNumber];
                }
            }
            sl.Move = rec.Ins[MOVE_INPUT_NUMBER];
            return sl;
        }

        /// <summary>
        /// A margin of 90 matches the visible fuel axis that TeeChartView_ClickLegend places at
        /// relative position -5.
        /// </summary>
        protected override void CreateChart(Panel parent)
        {
            base.CreateChart(parent);

            TeeChartView.Axes.Left.Minimum = 0;
            TeeChartView.Axes.Left.MinimumOffset = 10;
            TeeChartView.Axes.Left.MaximumOffset = 20;

            TeeChartView.Panel.MarginLeft = 90;
        }

        protected override void ClearChart()
        {
            base.ClearChart();
            mFuelSourceDataSeries.Clear();
            mMoveSourceDataSeries.Clear();
        }

        /// <summary>
        /// mActChange is set before GetData, which returns false while it is null.
        /// </summary>
        internal override void SetupChart(FuelChange change)
        {
            mActChange = change;
            base.SetupChart(change);

            GetData();

            TeeChartView.Axes.Left.Automatic = true;
          
            // Saved settings update the spinner and checkbox, and their change handlers update
            // fuelInputNumber and fromCAN.
            FuelSensor fs = mConfig.GetSettings(mActChange.MeasureObjID, mActChange.FuelID);
            if (fs != null)
            {
                FuelAnalogNo.Value = fs.FuelInputNo + 1;
                ChBoxFuelCAN.Checked = fs.FromCAN;
            }
        }

        protected override void CreateAllSeries()
        {
            base.CreateAllSeries();
            // The custom axes must exist before the series below are bound to Custom[0] and
            // Custom[1].
            this.CreateCustomAxes();

            mFuelSourceDataSeries = CreateSeries(
                "Dane źródłowe",
                Color.Navy,
                false,
                1,
                false);
            mMoveSourceDataSeries = CreateSeries(
                "Ruch",
                Color.DarkGreen,
                true,
                2,
                true);

            // Movement uses the first custom axis and fuel the second, following the creation
            // order in CreateCustomAxes.
            mMoveSourceDataSeries.CustomVertAxis = TeeChartView.Axes.Custom[0];
            mFuelSourceDataSeries.CustomVertAxis = TeeChartView.Axes.Custom[1];

            TeeChartView.Series.Add(mFuelSourceDataSeries);
            TeeChartView.Series.Add(mMoveSourceDataSeries);
        }

        private void CreateCustomAxes()
        {
            Steema.TeeChart.Axis axe;

            // Movement axis: hidden labels and ticks, automatic scaling from zero, and a large
            // maximum offset that keeps the 0/1 steps low in the plot area.
            axe = TeeChartView.Axes.Custom.New();
            axe.AxisPen.Color = Color.FromArgb(0, 0, 0);
            axe.Grid.Visible = false;
            axe.Labels.Visible = false;
            axe.Ticks.Visible = false;
            axe.TicksInner.Visible = false;
            axe.Automatic = true;
            axe.Minimum = 0;
            axe.MaximumOffset = 150;
            TeeChartView.Axes.Custom.Add(axe);

            // Fuel axis: labelled, starting from zero with an automatic maximum, drawn left of the
            // plot at relative position -5.
            axe = TeeChartView.Axes.Custom.New();
            axe.AxisPen.Color = Color.FromArgb(0, 0, 0);
            axe.Grid.Visible = false;
            axe.Labels.Visible = true;
            axe.Ticks.Visible = true;
            axe.TicksInner.Visible = false;

            axe.AutomaticMaximum = true;
            axe.Minimum = 0;
            axe.MaximumOffset = 50;
            axe.MinimumOffset = 50; 

            axe.RelativePosition = -5;
            TeeChartView.Axes.Custom.Add(axe);
        }

        #endregion

        #endregion --- Private declares ---
    }
}
