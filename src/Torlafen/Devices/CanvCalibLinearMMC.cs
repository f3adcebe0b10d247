/*
 * Edits a linear calibration table that maps input readings to output values, shown both as a
 * two-column grid and as draggable points on a time chart above logged measurements. The
 * constructor builds the chart and loads the current calibration record from the given XML text,
 * and logged readings can be pulled from a data file either at load time or when the user opens a
 * file. The grid rows, mInfo.Levels and the "CalibPoints" series are kept index-aligned: each
 * row's Tag is the same FuelLevelInfo as the list entry at that index, and inserts, drags, edits
 * and deletions update all three. GetContent checks the grid and appends a new calibration record
 * to the document only when something was edited.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using System.Xml;

using Dundas.Charting.WinControl;

using Label = System.Windows.Forms.Label;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.Devices
  {
  //--------------------------------------------------------------------------------------------------
  /// <summary>
  /// Kontrolka do zarządzania kalibracją liniową PALIWO(WE) - POZIOM(WY)
  /// </summary>
  public class CanvCalibLinearMMC : UserControl, ICalibCanvas, ILocalizable
    {    
    // chart
    private Dundas.Charting.WinControl.Chart CalibChart;
    private DevComponents.DotNetBar.Controls.DataGridViewX GridCalibLin;

    /// <summary>
    /// The only chart area, named "Default". ChartBuilder creates it before its first Zooming call,
    /// because Zooming writes to its cursors and axes.
    /// </summary>
    private ChartArea defaultChartArea;
    /// <summary>
    /// Index of the calibration point hit by the last right-click, or -1. MouseDown sets it,
    /// ContextMenu1_Opening uses it to choose between Add and Delete, and MI_Del_Click removes the
    /// grid row at this index.
    /// </summary>
    private int mDelIdx = -1;
    /// <summary>
    /// The calibration point being dragged. It is non-null from a press on a "CalibPoints" point
    /// until the mouse is released.
    /// </summary>
    private DataPoint mSelDataPoint;
    /// <summary>
    /// Axis values of the last right-click inside the chart area, where MI_Add_Click inserts a
    /// point. Because the X axis holds DateTime values, mX is an OLE automation date.
    /// </summary>
    private double mX;
    private double mY;

    private BevelLine BevelLineCalibType;

    private Button OpenBtn;
    private Panel panel1;

    private DevComponents.Editors.DateTimeAdv.DateTimeInput DtStart;

    private BevelLine BLineMMCKalib;
    private BevelLine BLineChart;
    private Label LabelStartCalib;
    private OpenFileDialog OpenFileDlg;
    /// <summary>
    /// Data file name without its directory. It is written into every new calibration record built
    /// by GetContent.
    /// </summary>
    private string mFileName = "";

    /// <summary>
    /// Logged measurements plus the calibration levels. It stays null until a record is loaded, a
    /// file is opened, or a point is added or typed in, so handlers check it before use.
    /// </summary>
    private FuelCalibrationInfo mInfo;
    // ---
    private ParamTypes mParamType;
    private CalibrationType mCalibType;
    /// <summary>
    /// Parsed calibration document. GetContent appends the new record to its CalibsList and returns
    /// its root node.
    /// </summary>
    private XMLCalibLinear mXmlCalib;
    /// <summary>
    /// Set when a cell edit starts or a row is removed. While it is false, GetContent returns the
    /// document unchanged and skips validation.
    /// </summary>
    private bool mChangesExist;

    private string mSerialNr;
    private DeviceType mDevType;
    /// <summary>
    /// Its DevInIndex selects which input is read when a data file is searched.
    /// </summary>
    private BaseSensor mSensor;
    private BevelLine BLineActualCalib;
    private Panel panel2;
    private ContextMenuStrip ContextMenu1;
    private ToolStripMenuItem MI_Add;
    private ToolStripMenuItem MI_Del;
    private DataGridViewTextBoxColumn ColIn;
    private DataGridViewTextBoxColumn ColOut;
    private DevComponents.DotNetBar.Controls.ComboBoxEx comboBoxEx1;
    private CheckBox AutoLevelsChBox;
    /// <summary>
    /// Source files of this many bytes or more are not copied into the calibration directory. They
    /// are read from where the user picked them instead.
    /// </summary>
    const long mMaxFileLen = 23145728L;

    /// <summary>
    /// Raised around Rows.Clear in FillGridFromMmc so RowsRemoved neither marks changes nor removes
    /// levels or points. The handler resets it on its first call.
    /// </summary>
    private bool mClearingGrid;

    // ----------------------------------------------


    //--------------------------------------------------------------------------------------------------
    public CanvCalibLinearMMC(ParamTypes pt, CalibrationType ct, string calib, string serialNr, BaseSensor sensor,
    DeviceType devType)
      {
      // Controls must exist before Localize writes their texts.
      InitializeComponent();
      
      Localize();

      // These fields must be set before FillCalibCtrl, which passes them to the parser and to the
      // file search.
      mParamType = pt;
      mCalibType = ct;

      mSerialNr = serialNr;
      mDevType = devType;
      mSensor = sensor;

      // The chart must exist before FillCalibCtrl, because ShowDataOnChart looks up its series by
      // name. ChartBuilder also attaches ContextMenu1, which InitializeComponent created.
      ChartBuilder();
      FillCalibCtrl(calib);
      
      }

    //--------------------------------------------------------------------------------------------------
    public void FillCalibCtrl(string calib)
      {
      // Parses the whole calibration text. All records stay in mXmlCalib so GetContent can add to
      // them.
      mXmlCalib = new XMLCalibLinear(calib, mParamType, mCalibType, mSensor);

      // If no current record is found, the method returns early: the grid stays empty and nothing
      // is charted.
      CalLinOneCalib calibRec = mXmlCalib.FindActualCalib();

      if (calibRec is null)
        return;

      mInfo = new FuelCalibrationInfo();

      // Path is the configured calibration directory (AGS.MmcCalibrationDir when no setting
      // exists), a backslash, then the record's file name.
      string fullFileName = AGS.Config.GetValue("/Main/MMCManager/CalibrationDir", 
        AGS.MmcCalibrationDir )+ "\\" +
      calibRec.FileName;

      mFileName = calibRec.FileName;

      // Logged readings are searched only when the data file named in the record is found in the
      // calibration directory and the first point has a time. Otherwise only the start picker and
      // the points are filled.
      if (File.Exists(fullFileName) && calibRec.RecList.Count > 0 && calibRec.RecList[0].PointTime.HasValue)
        {
        // Search window start is the first point's time minus one hour, rounded to a whole hour:
        // minutes over 30 round up, 30 or fewer round down. Example: 10:40 gives 09:40 and then
        // 10:00; 10:20 gives 09:20 and then 09:00. Seconds are left as they are.
        DateTime start = calibRec.RecList[0].PointTime.Value;
        start = start.AddHours(-1);
        start = start.Minute > 30 ? start.AddMinutes(60 - start.Minute) :
          start.AddMinutes(-start.Minute);
        // Window end is the last point's time plus two hours. Example: points from 10:40 to 11:50
        // give a window of 10:00 to 13:50.
        DateTime stop = calibRec.RecList[calibRec.RecList.Count - 1].PointTime.Value;
        stop = stop.AddHours(2);

        FuelCalibrationInfo tmp;
        try
          {
          // If the search throws, the error is shown and the method returns before any rows are
          // filled, so the grid stays empty.
          tmp = FuelCalibration.Search(fullFileName, start, stop, mSerialNr,
              mDevType, mSensor.DevInIndex);
          }
        catch (Exception err)
          {
          TorlafenMessageBox.Show(err.ToString(), LC.Localizer["Messages.Error"],
            MessageBoxButtons.OK, MessageBoxIconA.Error);
          return;
          }

        // The picker gets the rounded window start, not the first point's own time.
        DtStart.Value = start;

        // Only the measurements from the search are used. The levels always come from the stored
        // record below, and a failed search leaves Measures empty.
        if (tmp.Error == CalibrationError.Ok)
          {
          mInfo.Measures.Clear();
          mInfo.Measures.AddRange(tmp.Measures);
          }
        }
      else
        { // wyciągnij początek kalibracji ze zwiazki

        // Without a usable data file, the picker shows the first point's time as stored.
        if (calibRec.RecList.Count > 0)
          {
          if (calibRec.RecList[0].PointTime.HasValue)
            DtStart.Value = calibRec.RecList[0].PointTime.Value;
          }       
        }

      // Points without a stored time get stamps 5 minutes apart starting two days ago, so they
      // spread along the X axis in record order. Example: three untimed points get now−2d+5m, +10m
      // and +15m.
      DateTime dummyDate = DateTime.Now.AddDays(-2);

      foreach (CalLinOneRec d in calibRec.RecList)
        {
        int idx = GridCalibLin.Rows.Add((object)d.InVal , d.OutVal);

        FuelLevelInfo l = new FuelLevelInfo();
        // The level keeps the input reading in Average, which is what the chart plots, and the
        // output in Fuel.
        l.Average = d.InVal.Value;
        l.Fuel = (double)d.OutVal.Value;

        if (d.PointTime.HasValue)
          l.Stamp = d.PointTime.Value;
        else
          {
          dummyDate = dummyDate.AddMinutes(5);
          l.Stamp = dummyDate;
          }

        // The Tag and mInfo.Levels hold the same object at the same index. RowsRemoved and
        // CellEndEdit rely on this.
        GridCalibLin.Rows[idx].Tag = l;
        mInfo.Levels.Add(l);
        }

      ShowDataOnChart();
      }

    //--------------------------------------------------------------------------------------------------
    #region ICalibCanvas Members

    //--------------------------------------------------------------------------------------------------
    public void Localize()
      {
      // The caption is always the display name of the Linear type.
      BevelLineCalibType.Text = (CalibTypesNames.Dict[CalibrationType.Linear]).ToString();

      ColIn.HeaderText = LC.Localizer["Devices.CalibLinColIn"];
      ColOut.HeaderText = LC.Localizer["Devices.CalibLinColOut"];

      BLineMMCKalib.Text = LC.Localizer["Devices.BLineMMCKalib"];
      LabelStartCalib.Text = LC.Localizer["Devices.LabelStartCalib"];
      OpenBtn.Text = LC.Localizer["Devices.OpenBtn"];
      BLineChart.Text = LC.Localizer["Devices.BLineChart"];
      BLineActualCalib.Text = LC.Localizer["Devices.BLineActualCalib"];
      AutoLevelsChBox.Text = LC.Localizer["Devices.AutoLevels"];
      }

    //--------------------------------------------------------------------------------------------------
    public string MenuItemName
      {
      get
        {
        // Display name of the parameter type. ReadErrorBox also puts it into error messages.
        return (MOParamTypes.Dict[mParamType]);
        }
      }

    //--------------------------------------------------------------------------------------------------
    public XmlNode GetContent(out bool readError)
      {
      // With no edits, the parsed document is returned as is and no new record is added.
      if (!mChangesExist)
        {
        readError = false;
        return (mXmlCalib.GetLocalRootNode(mChangesExist));
        }

      // A non-negative result is treated as the row number that breaks the ordering, and it is
      // reported to the user.
      int ret = CalibTools.CheckAscendDescend(GridCalibLin);

      if (ret >= 0)
        {
        ReadErrorBox(ret);

        readError = true;
        return null;
        }

      // The new record is flagged new and not yet used, and it is stamped with the server's
      // current UTC time.
      CalLinOneCalib tmpObject = new CalLinOneCalib();

      tmpObject.NewCalib = true;
      tmpObject.Used = false;
      tmpObject.FileName = mFileName;
      tmpObject.CalibDate = AGS.Servers.NowUTC;

      foreach (DataGridViewRow dr in GridCalibLin.Rows)
        {

        // The last row is skipped. With the grid's default settings it is the empty row used for
        // adding entries.
        if (dr.Index != GridCalibLin.Rows.Count - 1)
          {
          // uwaga zwiększamy o 1, żeby nie bylo że błąd jest w wierszu 0
          if (dr.Cells[0].Value is null || dr.Cells[1].Value is null)
            {
            ReadErrorBox(dr.Index + 1);

            readError = true;
            return null;
            }

          CalLinOneRec newListItem = new CalLinOneRec();
          // A cell whose text does not convert gives null, which the check below rejects.
          newListItem.InVal = Xml.ConvertToMyInt(dr.Cells[0].Value.ToString()); 
          newListItem.OutVal = Xml.ConvertToMyDouble(dr.Cells[1].Value.ToString());

          // The point time comes from the row's level. A row typed by hand gets a Tag only once
          // its input cell is committed, and a row with no Tag fails the null check.
          FuelLevelInfo fi = dr.Tag as FuelLevelInfo;

          if (fi != null)
            newListItem.PointTime = fi.Stamp;

          if (newListItem.InVal is null || newListItem.OutVal is null || newListItem.PointTime is null)
            {
            ReadErrorBox(dr.Index + 1);

            readError = true;
            return null;
            }

          tmpObject.RecList.Add(newListItem);
          }
        }

      // Earlier records stay in the list, and the new one is added after them.
      mXmlCalib.CalibsList.Add(tmpObject);

      readError = false;

      return (mXmlCalib.GetLocalRootNode(mChangesExist));
      }

    //--------------------------------------------------------------------------------------------------
    public void ReadErrorBox(int rowNr)
      {
      // The localized format receives the parameter name and then the row number.
      TorlafenMessageBox.Show( string.Format( LC.Localizer["Devices.CalibReadError"], 
        MenuItemName, rowNr),
        LC.Localizer["Messages.Error"],
        MessageBoxButtons.OK, MessageBoxIconA.Error
      );
      }

    //--------------------------------------------------------------------------------------------------
    public ParamTypes Param
      {
      get
        {
        return (mParamType);
        }
      }


    #endregion

    //--------------------------------------------------------------------------------------------------
    private void GridCalibLin_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
      {
      // Starting an edit counts as a change even if the value ends up the same.
      mChangesExist = true;
      }

    //-----------------------------------------------------------------------------------
    #region Graf i co z nim związane
    private void GridCalibLin_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
      {
      // The flag absorbs a single notification from the grid clear and is reset here.
      if (mClearingGrid)
        {
        mClearingGrid = false;
        return;
        }

      mChangesExist = true;

      if (mInfo is null)
        return;

      // Removes one level and one chart point at the removed row's index, relying on the index
      // alignment of grid, list and series.
      if (mInfo.Levels.Count > e.RowIndex)
        mInfo.Levels.RemoveAt(e.RowIndex);

      Series c = CalibChart.Series["CalibPoints"];

      if (c.Points.Count > e.RowIndex)
        c.Points.RemoveAt(e.RowIndex);

      CalibChart.Invalidate();

      }
    
    //-----------------------------------------------------------------------------------
    private void ShowDataOnChart()
      {
      if (mInfo is null)
        return;

      // Each measurement is plotted at its time with fuel as the first Y value and voltage as the
      // second, matching YValuesPerPoint = 2.
      Series mainChart = CalibChart.Series["MainChart"];
      mainChart.Points.Clear();

      foreach (FuelMeasure d in mInfo.Measures)
        {
        mainChart.Points.AddXY(d.Stamp, d.Fuel, d.Voltage);
        }

      // Calibration points are plotted at their time against their input reading, which is the
      // same value as grid column 0.
      Series calibChart = CalibChart.Series["CalibPoints"];
      calibChart.Points.Clear();

      foreach (FuelLevelInfo d in mInfo.Levels)
        {
        calibChart.Points.AddXY(d.Stamp, d.Average);
        }

      CalibChart.Invalidate();
      }

    //-----------------------------------------------------------------------------------
    private void ChartBuilder()
      {
      // Builds the chart in code rather than in InitializeComponent, then adds it to this control.
      SuspendLayout();

      //
      // CalibChart
      //
      CalibChart = new Dundas.Charting.WinControl.Chart();
      CalibChart.Size = new Size(512, 404);
      CalibChart.Location = new Point(532, 12);
      CalibChart.BackGradientType = Dundas.Charting.WinControl.GradientType.TopBottom;
      CalibChart.BackColor = Color.MintCream;
      CalibChart.BorderLineColor = System.Drawing.Color.Green;
      CalibChart.BorderLineWidth = 2;
      CalibChart.BorderLineStyle =
            Dundas.Charting.WinControl.ChartDashStyle.Solid;
      CalibChart.AlwaysRecreateHotregions = true;
      CalibChart.Dock = System.Windows.Forms.DockStyle.Fill;
      CalibChart.BorderSkin.SkinStyle = Dundas.Charting.WinControl.BorderSkinStyle.None;

      // Antialiasing
      CalibChart.AntiAliasing = Dundas.Charting.WinControl.AntiAliasing.All;
      CalibChart.TextAntiAliasingQuality = Dundas.Charting.WinControl.TextAntiAliasingQuality.High;

      // ************************************************************
      // Add Series
      // ************************************************************
      Series mainChart = new Series();

      // "MainChart" and "CalibPoints" are the keys every other method uses to look up these
      // series, and "Default" names the chart area. Renaming any of them breaks those lookups.
      mainChart.Name = "MainChart";
      mainChart.XValueType = ChartValueTypes.DateTime;
      // Two Y values per point hold fuel and voltage.
      mainChart.YValuesPerPoint = 2;
      mainChart.YValueType = ChartValueTypes.Auto;
      mainChart.PaletteCustomColors = new Color[] { };
      mainChart.ChartType = "Line";
      mainChart.BackGradientEndColor = Color.FromArgb(255, 255, 140);
      mainChart.CustomAttributes = "LabelStyle=Auto, EmptyPointValue=Average, TooltipOffSet=Auto";
      mainChart.LegendText = "Kwanty";
      mainChart.YAxisType = Dundas.Charting.WinControl.AxisType.Primary;

      CalibChart.Series.Add(mainChart);

      Series calibChart = new Series();

      calibChart.Name = "CalibPoints";
      calibChart.XValueType = ChartValueTypes.DateTime;
      calibChart.YValueType = ChartValueTypes.Double;
      calibChart.PaletteCustomColors = new Color[] { };
      calibChart.ChartType = "Point";
      calibChart.ShowLabelAsValue = true;
      // Point labels show the value with no decimals.
      calibChart.LabelFormat = "F0";

      calibChart.BackGradientEndColor = Color.FromArgb(255, 200, 130);
      calibChart.CustomAttributes = "EmptyPointValue=Average";
      calibChart.LegendText = "Punkty kalibracji";
      calibChart.YAxisType = Dundas.Charting.WinControl.AxisType.Primary;

      calibChart.Color = System.Drawing.Color.GreenYellow;
      calibChart.MarkerBorderColor = Color.Black;
      calibChart.MarkerSize = 6;
      calibChart.MarkerStyle = MarkerStyle.Circle;
      calibChart.ShadowOffset = 2;

      CalibChart.Series.Add(calibChart);

      Dundas.Charting.WinControl.Legend l = new Dundas.Charting.WinControl.Legend();

      l.Name = "Default";

      l.DockInsideChartArea = false;
      l.AutoFitText = false;
      l.LegendStyle = Dundas.Charting.WinControl.LegendStyle.Row;
      l.AutoFitMinFontSize = 5;
      l.BackColor = Color.Transparent;
      l.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F,
            System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
      l.Docking = Dundas.Charting.WinControl.LegendDocking.Top;

      CalibChart.Legends.Add(l);

      l.Position.X = 25.0F;
      l.Position.Y = 4.0F;
      l.Position.Width = 70.30093F;
      l.Position.Height = 4.96898F;
      l.Position.Auto = false;

      // ************************************************************
      // Add Chart Areas
      // ************************************************************
      defaultChartArea = new Dundas.Charting.WinControl.ChartArea();
      defaultChartArea.Name = "Default";
      defaultChartArea.BackColor = Color.Honeydew;
      defaultChartArea.BorderColor = Color.FromArgb(64, 64, 64, 64);
      defaultChartArea.BackGradientType = Dundas.Charting.WinControl.GradientType.TopBottom;
      defaultChartArea.BackGradientEndColor = Color.White;
      defaultChartArea.ShadowColor = Color.Transparent;

      CalibChart.ChartAreas.Add(defaultChartArea);

      // Axes
      defaultChartArea.AxisY.LabelsAutoFitStyle = Dundas.Charting.WinControl.LabelsAutoFitStyle.WordWrap;
      defaultChartArea.AxisY.Title = "Kwanty";
      defaultChartArea.AxisY.LineColor = Color.FromArgb(64, 64, 64, 64);
      defaultChartArea.AxisY.StartFromZero = false;
      // The Y axis is fixed to start at 0.
      defaultChartArea.AxisY.Minimum = 0;
      defaultChartArea.AxisY.Crossing = 0.0;
      defaultChartArea.AxisY.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
      defaultChartArea.AxisY.MajorGrid.Enabled = false;
      defaultChartArea.AxisY.MinorTickMark.Disabled = false;
      defaultChartArea.AxisY.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F,
      System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
      defaultChartArea.AxisY.ScaleBreakStyle.StartFromZero = AutoBool.False;
      defaultChartArea.AxisY.ScaleBreakStyle.BreakLineType = BreakLineType.None;

      // Axes
      defaultChartArea.AxisX.LabelsAutoFitStyle = Dundas.Charting.WinControl.LabelsAutoFitStyle.IncreaseFont |
            Dundas.Charting.WinControl.LabelsAutoFitStyle.DecreaseFont |
            Dundas.Charting.WinControl.LabelsAutoFitStyle.WordWrap;
      defaultChartArea.AxisX.LabelsAutoFit = false;
      defaultChartArea.AxisX.LineColor = Color.FromArgb(64, 64, 64, 64);
      defaultChartArea.AxisX.IntervalOffset = 1.0;
      defaultChartArea.AxisX.StartFromZero = false;
      defaultChartArea.AxisX.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
      defaultChartArea.AxisX.MajorGrid.Enabled = false;

      StripLine stripLine = new StripLine();
      stripLine.BackColor = Color.FromArgb(224, 224, 224);

      defaultChartArea.AxisX.StripLines.Add(stripLine);

      defaultChartArea.AxisX.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F,
            System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
      // X labels show hours and minutes only.
      defaultChartArea.AxisX.LabelStyle.Format = "HH:mm";
      defaultChartArea.AxisX.LabelStyle.IntervalOffset = 0D;

      // Secondary axis Y2
      defaultChartArea.AxisY2.LineColor = Color.Black;

      // Axes line style
      defaultChartArea.AxisY2.LineStyle = Dundas.Charting.WinControl.ChartDashStyle.Solid;
      defaultChartArea.AxisY2.Name = "Y2";
      defaultChartArea.AxisY2.Title = "Napięcie [V]";

      defaultChartArea.AxisY2.MajorGrid.LineColor = Color.Gray;
      defaultChartArea.AxisY2.MinorGrid.LineColor = Color.Gainsboro;
      defaultChartArea.AxisY2.MinorGrid.Disabled = false;
      defaultChartArea.AxisY2.MinorTickMark.Disabled = false;

      // Zooming is enabled by default. The mouse handlers turn it off while a point is pressed or
      // dragged.
      Zooming(true);

      defaultChartArea.Position.Auto = true;

      // Event handlers
      CalibChart.MouseDown += CalibChart_MouseDown;
      CalibChart.MouseMove += CalibChart_MouseMove;
      CalibChart.MouseUp += CalibChart_MouseUp;
      CalibChart.MouseDoubleClick += CalibChart_MouseDoubleClick;
      // Right-clicks on the chart open the Add/Delete menu, which ContextMenu1_Opening configures.
      CalibChart.ContextMenuStrip = ContextMenu1;

      Controls.Add(CalibChart);

      // It is brought to the front so that, as the Fill-docked control, it is laid out after the
      // docked panels and lines and takes only the space they leave.
      CalibChart.BringToFront();

      ResumeLayout();
      }

    //-----------------------------------------------------------------------------------
    private void CalibChart_MouseDown(object sender, MouseEventArgs e)
      {
      // Every press resets the delete index and re-enables zoom. The branches below turn zoom off
      // again where needed.
      mDelIdx = -1;

      Zooming(true);

      HitTestResult res = CalibChart.HitTest(e.X, e.Y);

      mSelDataPoint = null;

      // A right-click inside the area turns off zoom so it does not start a zoom selection. It
      // stores the axis values for Add and moves both cursors there.
      if (e.Button == System.Windows.Forms.MouseButtons.Right)
        {
        if (res.ChartArea != null)
          {
          Zooming(false);

          double xVal = res.ChartArea.AxisX.PixelPositionToValue(e.X);
          double yVal = res.ChartArea.AxisY.PixelPositionToValue(e.Y);

          mX = xVal;
          mY = yVal;

          res.ChartArea.CursorX.SetCursorPosition(xVal);
          res.ChartArea.CursorY.SetCursorPosition(yVal);
          }
        }

      // A press with either button on a calibration point starts a drag. The grid row with the
      // same index is selected, which ChartPointChanged later works on.
      if (res.ChartElementType == ChartElementType.DataPoint)
        {

        if (res.Series.Name == "CalibPoints")
          {
          Zooming(false);

          mSelDataPoint = (DataPoint)res.Object;

          mSelDataPoint.ShowLabelAsValue = true;
          CalibChart.Cursor = Cursors.SizeNS;

          GridCalibLin.ClearSelection();

          if (res.PointIndex < GridCalibLin.Rows.Count)
            {
            GridCalibLin.Rows[res.PointIndex].Selected = true;
            GridCalibLin.FirstDisplayedScrollingRowIndex = res.PointIndex;
            }

          // A right-click on a point also records its index, so the context menu offers Delete
          // instead of Add.
          if (e.Button == MouseButtons.Right)
            {
            mDelIdx = res.PointIndex;
            }
          }
        }
      }
    //-----------------------------------------------------------------------------------
    private void CalibChart_MouseUp(object sender, MouseEventArgs e)
      {
      // Zoom is restored. The final position goes through ChartPointChanged once more so the point
      // ends up at its sorted place.
      Zooming(true);

      if (mSelDataPoint != null)
        {
        mSelDataPoint.ShowLabelAsValue = false;

        ChartPointChanged(mSelDataPoint.YValues[0],  mSelDataPoint.XValue);

        mSelDataPoint = null;
        CalibChart.Invalidate();
        CalibChart.Cursor = Cursors.Default;
        }
      }
    //-----------------------------------------------------------------------------------
    private void CalibChart_MouseMove(object sender, MouseEventArgs e)
      {
      if (mSelDataPoint != null)
        {
        // The mouse position is clamped to the chart's pixel bounds, then the converted values are
        // clamped to the axis range. Example: a pointer at y = −5 is treated as y = 0, so a point
        // dragged off the chart stays on the visible scale.
        Point loc = new Point();
        loc.Y = e.Y;
        if (loc.Y < 0) loc.Y = 0;
        if (loc.Y > CalibChart.Size.Height - 1) loc.Y = CalibChart.Size.Height - 1;
        loc.X = e.X;
        if (loc.X < 0) loc.X = 0;
        if (loc.X > CalibChart.Size.Width - 1) loc.X = CalibChart.Size.Width - 1;

        double yPos = CalibChart.ChartAreas["Default"].AxisY.PixelPositionToValue(loc.Y);
        yPos = Math.Min(yPos, CalibChart.ChartAreas["Default"].AxisY.Maximum);
        yPos = Math.Max(yPos, CalibChart.ChartAreas["Default"].AxisY.Minimum);

        double xPos = CalibChart.ChartAreas["Default"].AxisX.PixelPositionToValue(loc.X);
        xPos = Math.Min(xPos, CalibChart.ChartAreas["Default"].AxisX.Maximum);
        xPos = Math.Max(xPos, CalibChart.ChartAreas["Default"].AxisX.Minimum);
 
        // Each move changes both time and reading, and ChartPointChanged removes and re-inserts
        // the selected row on every call.
        mSelDataPoint.YValues[0] = yPos;
        mSelDataPoint.XValue = xPos;

        ChartPointChanged(yPos,  xPos);
        CalibChart.Invalidate();
        }
      else
        {
        // When not dragging, the cursor turns into a hand over calibration points only.
        if (mInfo is null)
          return;

        HitTestResult res = CalibChart.HitTest(e.X, e.Y);

        if (res.ChartElementType == ChartElementType.DataPoint)
          {
          if (res.Series.Name == "CalibPoints")
            CalibChart.Cursor = Cursors.Hand;
          else
            CalibChart.Cursor = Cursors.Default;
          }
        else
          CalibChart.Cursor = Cursors.Default;
        }
      }

    //-----------------------------------------------------------------------------------
    private void CalibChart_MouseDoubleClick(object sender, MouseEventArgs e)
      {
      if (mInfo is null)
        return;

      // Check if cross hair is present
      HitTestResult res = CalibChart.HitTest(e.X, e.Y);

      // Double-clicks outside the chart area, or on axis labels or tick marks, add nothing.
      if (res.ChartArea is null)
        return;

      double xVal = 0;
      double yVal = 0;

      if (res.ChartElementType == ChartElementType.AxisLabels ||
        res.ChartElementType == ChartElementType.TickMarks)
        return;

      // The new point goes at the current cursor positions rather than at the double-click's pixel
      // position.
      xVal = res.ChartArea.CursorX.Position;
      yVal = res.ChartArea.CursorY.Position;

      InsertNewDataPoint(xVal,  yVal);
      }

    //-----------------------------------------------------------------------------------
    private void InsertNewDataPoint(double x, double y)
      {
      // x is an OLE automation date from the DateTime X axis, and y is the input reading, stored
      // as a float.
      FuelLevelInfo newLevel = new FuelLevelInfo();
      newLevel.Average = (float)y;
      newLevel.Stamp = DateTime.FromOADate((double)x);

      Series calibChart = CalibChart.Series["CalibPoints"];

      // The new row holds the reading and an empty output cell for the user to fill in.
      object[] row = new object[] { y, null};

      // mInfo must be non-null. The point goes before the first level with a larger reading, at
      // the same index in the list, the series and the grid, keeping them sorted ascending.
      // Example: with levels 100, 200 and 300, a new 250 goes at index 2. An equal reading goes
      // after the existing ones.
      for (int i = 0; i < mInfo.Levels.Count; i++)
        {
        if (newLevel.Average < mInfo.Levels[i].Average)
          {
          mInfo.Levels.Insert(i, newLevel);
          calibChart.Points.InsertXY(i, x, y);
          GridCalibLin.Rows.Insert(i, row);
          GridCalibLin.Rows[i].Tag = newLevel;

          CalibChart.Invalidate();

          // Selecting the row raises SelectionChanged, which moves the chart cursors onto the new
          // point.
          GridCalibLin.Rows[i].Selected = true;
          GridCalibLin.FirstDisplayedScrollingRowIndex = i;
          return;
          }
        }

      // A reading larger than all others, or the first point, is appended at the end.
      mInfo.Levels.Add(newLevel);
      calibChart.Points.AddXY(x, y);
      int rowIdx = GridCalibLin.Rows.Add(row);
      GridCalibLin.Rows[rowIdx].Tag = newLevel;

      CalibChart.Invalidate();

      GridCalibLin.Rows[rowIdx].Selected = true;
      GridCalibLin.FirstDisplayedScrollingRowIndex = rowIdx;
      }

    //-----------------------------------------------------------------------------------
    private void CalibChart_CursorPosChanging(object sender, CursorEventArgs e)
      {
      }


    #endregion

    //-----------------------------------------------------------------------------------
    private void FillGridFromMmc(List<FuelLevelInfo> list)
      {
      // Clearing here does not mark changes or remove levels, because the rows are rebuilt from
      // the same list.
      mClearingGrid = true;
      GridCalibLin.Rows.Clear();
      mClearingGrid = false;

      foreach (FuelLevelInfo d in list)
        {
        // Output cells are left empty. Each row's Tag is the list's own level object, which keeps
        // the index alignment.
        int e = GridCalibLin.Rows.Add((object)d.Average, null);
        GridCalibLin.Rows[e].Tag = d;
        }
      }

    //-----------------------------------------------------------------------------------
    // Otwierza plik MMC
    private void OpenBtn_Click(object sender, EventArgs e)
      {
      if (OpenFileDlg.ShowDialog() != DialogResult.OK)
        return;

      // The search window runs from the picker value to 12 hours later, both converted from local
      // time to UTC. Example: 08:00 local at UTC+2 gives 06:00–18:00 UTC.
      DateTime start = DtStart.Value;
      DateTime stop = start;
      stop = stop.AddHours(12);
      start = start.ToUniversalTime();
      stop = stop.ToUniversalTime();

      // The file is copied into the calibration directory under its own name. An existing file
      // with that name is neither overwritten nor replaced and is the one that gets read.
      mFileName = Path.GetFileName(OpenFileDlg.FileName);
      string dir = AGS.Config.GetValue("/Main/MMCManager/CalibrationDir", AGS.MmcCalibrationDir );
      var dstFileName = dir + "\\" + mFileName ;

      if( !Directory.Exists( dir ))
          Directory.CreateDirectory( dir );

      if (!File.Exists( dstFileName ))
        {
        var fi = new FileInfo( OpenFileDlg.FileName );

        if(  fi.Length < mMaxFileLen )
          {
            try 
            {
              fi.CopyTo( dstFileName, true );  
            }
            catch( Exception )
            {
            
            }
          }
        }

      // If the copy was skipped or failed, the file is read from where the user picked it.
      string file = File.Exists( dstFileName ) ? dstFileName : OpenFileDlg.FileName;

      try
        {
        // mInfo is replaced entirely, so previous levels and measurements are dropped. If the
        // search throws, the error is shown and mInfo stays as it was.
        mInfo = FuelCalibration.Search(file, start, stop,
          mSerialNr, mDevType, mSensor.DevInIndex);
        }
      catch (Exception err)
        {
        TorlafenMessageBox.Show(err.ToString(), LC.Localizer["Messages.Error"],
          MessageBoxButtons.OK, MessageBoxIconA.Error);
        return;
        }

      // With automatic detection off, the detected levels are dropped, so the grid is cleared and
      // only the measurements are charted.
      if (!AutoLevelsChBox.Checked)
        mInfo.Levels.Clear();

      // On a search error, the enum name is shown and the grid and chart are not refreshed.
      if (mInfo.Error == CalibrationError.Ok)
        {     
        FillGridFromMmc(mInfo.Levels);

        ShowDataOnChart();
        }
      else
        TorlafenMessageBox.Show(mInfo.Error.ToString(), LC.Localizer["Messages.Error"],
        MessageBoxButtons.OK, MessageBoxIconA.Error);
      }

    //-----------------------------------------------------------------------------------
    private void Zooming(bool enable)
      {
      // CursorY
      defaultChartArea.CursorY.UserEnabled = enable;
      // Turns cursor interaction, selection zoom and axis zoom on or off on both axes. It is
      // called with false so a press on the chart moves or marks a point instead of selecting a
      // zoom range.
      defaultChartArea.CursorY.UserSelection = enable;
      defaultChartArea.CursorY.AutoScroll = enable;

      defaultChartArea.AxisY.View.Zoomable = enable;
      defaultChartArea.AxisY.ScrollBar.PositionInside = enable;

      // CursorX
      defaultChartArea.CursorX.UserEnabled = enable;
      defaultChartArea.CursorX.UserSelection = enable;
      defaultChartArea.CursorX.AutoScroll = enable;
      // The X cursor moves in whole minutes.
      defaultChartArea.CursorX.IntervalType = DateTimeIntervalType.Minutes;

      defaultChartArea.AxisX.View.Zoomable = enable;
      defaultChartArea.AxisX.ScrollBar.PositionInside = enable;
      }

    //-----------------------------------------------------------------------------------
    private void GridCalibLin_CellEndEdit(object sender, DataGridViewCellEventArgs e)
      {
      // Only input cells (column 0) update the chart and levels. Output values stay in the grid
      // until GetContent reads them.
      FuelLevelInfo levelInfo = GridCalibLin.Rows[e.RowIndex].Tag as FuelLevelInfo;

      // An emptied input cell leaves the level and the chart unchanged.
      if (GridCalibLin.Rows[e.RowIndex].Cells[0].Value is null)
        return;

      if (e.ColumnIndex == 0)
        {
        // A row typed by hand gets a new level appended to mInfo.Levels and to the series. Both
        // are appended at the end, matching the row's position as the last filled row.
        if (levelInfo is null)
          {
          if (mInfo is null)
            mInfo = new FuelCalibrationInfo();

          levelInfo = new FuelLevelInfo();

          mInfo.Levels.Add(levelInfo);
          GridCalibLin.Rows[e.RowIndex].Tag = levelInfo;

          // Text that does not convert gives a reading of 0.
          var lev = Xml.ConvertToMyDouble(GridCalibLin.Rows[e.RowIndex].Cells[0].Value.ToString());

          var l = lev is null ? default(float?) : (float)lev;

          if (l is null)
            levelInfo.Average = 0;
          else
            levelInfo.Average = l.Value;

          // The time is the previous level's time plus 5 minutes (10:00 gives 10:05). For the
          // first level it is the first measurement's time plus 10 minutes, or the server's UTC
          // time when nothing is charted.
          if (mInfo.Levels.Count > 1)
            levelInfo.Stamp = mInfo.Levels[mInfo.Levels.Count - 2].Stamp.AddMinutes(5);
          else
            {
              Series c = CalibChart.Series["MainChart"];

              if (c.Points.Count > 0)
              {
              levelInfo.Stamp = DateTime.FromOADate(c.Points[0].XValue);
              levelInfo.Stamp = levelInfo.Stamp.AddMinutes(10);
              }
            else
              levelInfo.Stamp = AGS.Servers.NowUTC;
            }

          CalibChart.Series["CalibPoints"].Points.AddXY(levelInfo.Stamp, levelInfo.Average);
          }
        else
          {
          var lev = Xml.ConvertToMyDouble(GridCalibLin.Rows[e.RowIndex].Cells[0].Value.ToString());

          var l = lev is null ? default(float?) : (float)lev;

          if (l is null)
            levelInfo.Average = 0;
          else
            levelInfo.Average = l.Value;

          // For an existing row, the chart point at the same index is updated in place. The grid
          // is not re-sorted.
          CalibChart.Series["CalibPoints"].Points[e.RowIndex].YValues[0] = levelInfo.Average;
          }

        CalibChart.Invalidate(); 
        }
      }

    //-----------------------------------------------------------------------------------
    private void GridCalibLin_SelectionChanged(object sender, EventArgs e)
      {
      // Moves the chart cursors onto the selected row's point.
      if (GridCalibLin.SelectedRows.Count > 0)
        {
        if (mInfo is null)
          return;

        FuelLevelInfo levelInfo = GridCalibLin.SelectedRows[0].Tag as FuelLevelInfo;

        if (levelInfo is null)
          return;

        ChartArea area = CalibChart.ChartAreas["Default"];
        area.CursorX.SetCursorPosition(levelInfo.Stamp.ToOADate());
        area.CursorY.SetCursorPosition( (double)levelInfo.Average );
        }
      }

    //-----------------------------------------------------------------------------------
    private void ChartPointChanged(double yValue, double xValue)
      {
      // Works on the selected row, which MouseDown selected at the start of a drag.
      if (GridCalibLin.SelectedRows.Count > 0)
        {
        FuelLevelInfo levelInfo = GridCalibLin.SelectedRows[0].Tag as FuelLevelInfo;

        if (levelInfo != null)
          {
          // The new reading and time are written to the row's level before the row is removed.
          levelInfo.Average = (float)yValue;

          levelInfo.Stamp = DateTime.FromOADate(xValue);

          // The row is removed, which lets RowsRemoved drop the matching level and chart point.
          // The point is then reinserted at its sorted position, keeping its output value.
          GridCalibLin.SelectedRows[0].Cells[0].Value = yValue;
          // The output value is saved because the row that replaces it starts with an empty output
          // cell.
          object outVal = GridCalibLin.SelectedRows[0].Cells[1].Value;

          GridCalibLin.Rows.Remove(GridCalibLin.SelectedRows[0]);

          // mamy nowy pkt wstawiamy go w odpowiednie miejsce
          InsertNewDataPoint(xValue, yValue);

          // InsertNewDataPoint selects the inserted row, so the saved output lands on the
          // replacement row.
          if (GridCalibLin.SelectedRows.Count > 0)
            GridCalibLin.SelectedRows[0].Cells[1].Value = outVal;
          }
        }
      }

    //-----------------------------------------------------------------------------------
    private void MI_Add_Click(object sender, EventArgs e)
      {
      // Lets a point be added from the menu even when no calibration or file has been loaded.
      if (mInfo is null)
        mInfo = new FuelCalibrationInfo();

      // Inserts at the axis values stored by the right-click that opened the menu.
      InsertNewDataPoint(mX, mY);
      }

    //-----------------------------------------------------------------------------------
    private void MI_Del_Click(object sender, EventArgs e)
      {
      Series calibChart = CalibChart.Series["CalibPoints"];
      // Removing the row raises RowsRemoved, which removes the matching level and chart point and
      // marks the change.
      GridCalibLin.Rows.RemoveAt(mDelIdx);
      }

    //-----------------------------------------------------------------------------------
    private void ContextMenu1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
      {
      // Delete is offered only when the right-click hit a calibration point, and Add otherwise.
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
    #region Kod generowany przez projektanta

    //-----------------------------------------------------------------------------------
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
      {
      // components owns the context menu created in InitializeComponent.
      if (disposing && (components != null))
        {
        components.Dispose();
        }
      base.Dispose(disposing);
      }
    //-----------------------------------------------------------------------------------
    private void InitializeComponent()
      {
      this.components = new System.ComponentModel.Container();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
      GridCalibLin = new DevComponents.DotNetBar.Controls.DataGridViewX();
      ColIn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      ColOut = new System.Windows.Forms.DataGridViewTextBoxColumn();
      OpenBtn = new System.Windows.Forms.Button();
      panel1 = new System.Windows.Forms.Panel();
      comboBoxEx1 = new DevComponents.DotNetBar.Controls.ComboBoxEx();
      panel2 = new System.Windows.Forms.Panel();
      AutoLevelsChBox = new System.Windows.Forms.CheckBox();
      LabelStartCalib = new System.Windows.Forms.Label();
      DtStart = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
      OpenFileDlg = new System.Windows.Forms.OpenFileDialog();
      ContextMenu1 = new System.Windows.Forms.ContextMenuStrip(components);
      MI_Add = new System.Windows.Forms.ToolStripMenuItem();
      MI_Del = new System.Windows.Forms.ToolStripMenuItem();
      BLineMMCKalib = new Torlafen.Kernel.BevelLine();
      BLineChart = new Torlafen.Kernel.BevelLine();
      BLineActualCalib = new Torlafen.Kernel.BevelLine();
      BevelLineCalibType = new Torlafen.Kernel.BevelLine();
      ((System.ComponentModel.ISupportInitialize)(GridCalibLin)).BeginInit();
      panel1.SuspendLayout();
      panel2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(DtStart)).BeginInit();
      ContextMenu1.SuspendLayout();
      SuspendLayout();
      // 
      // GridCalibLin
      // 
      GridCalibLin.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      GridCalibLin.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { ColIn, ColOut });
      dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle1.BackColor = SystemColors.Window;
      dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      dataGridViewCellStyle1.ForeColor = SystemColors.ControlText;
      dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
      dataGridViewCellStyle1.SelectionForeColor = SystemColors.ControlText;
      dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
      GridCalibLin.DefaultCellStyle = dataGridViewCellStyle1;
      GridCalibLin.Dock = System.Windows.Forms.DockStyle.Fill;
      GridCalibLin.GridColor = System.Drawing.Color.FromArgb(208, 215, 229);
      GridCalibLin.Location = new System.Drawing.Point(0, 38);
      GridCalibLin.MultiSelect = false;
      GridCalibLin.Name = "GridCalibLin";
      GridCalibLin.RowHeadersWidth = 20;
      GridCalibLin.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      GridCalibLin.Size = new System.Drawing.Size(169, 654);
      GridCalibLin.TabIndex = 1;
      GridCalibLin.CellBeginEdit += GridCalibLin_CellBeginEdit;
      GridCalibLin.CellEndEdit += GridCalibLin_CellEndEdit;
      GridCalibLin.RowsRemoved += GridCalibLin_RowsRemoved;
      GridCalibLin.SelectionChanged += GridCalibLin_SelectionChanged;
      // 
      // ColIn
      // 
      dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      dataGridViewCellStyle2.Format = "N0";
      dataGridViewCellStyle2.NullValue = null;
      dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      ColIn.DefaultCellStyle = dataGridViewCellStyle2;
      ColIn.FillWeight = 60F;
      ColIn.HeaderText = "WEJŚCIE";
      ColIn.MaxInputLength = 10;
      ColIn.Name = "ColIn";
      ColIn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      ColIn.Width = 60;
      // 
      // ColOut
      // 
      dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      dataGridViewCellStyle3.Format = "N1";
      dataGridViewCellStyle3.NullValue = null;
      ColOut.DefaultCellStyle = dataGridViewCellStyle3;
      ColOut.FillWeight = 60F;
      ColOut.HeaderText = "WYJŚCIE";
      ColOut.MaxInputLength = 10;
      ColOut.Name = "ColOut";
      ColOut.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      ColOut.Width = 60;
      // 
      // OpenBtn
      // 
      OpenBtn.Location = new System.Drawing.Point(315, 17);
      OpenBtn.Name = "OpenBtn";
      OpenBtn.Size = new System.Drawing.Size(75, 23);
      OpenBtn.TabIndex = 16;
      OpenBtn.Text = "Open";
      OpenBtn.UseVisualStyleBackColor = true;
      OpenBtn.Click += new System.EventHandler(OpenBtn_Click);
      // 
      // panel1
      // 
      panel1.Controls.Add(GridCalibLin);
      panel1.Controls.Add(comboBoxEx1);
      panel1.Controls.Add(BLineActualCalib);
      panel1.Dock = System.Windows.Forms.DockStyle.Left;
      panel1.Location = new System.Drawing.Point(0, 30);
      panel1.Name = "panel1";
      panel1.Size = new System.Drawing.Size(169, 692);
      panel1.TabIndex = 17;
      // 
      // comboBoxEx1
      // 
      comboBoxEx1.DisplayMember = "Text";
      comboBoxEx1.Dock = System.Windows.Forms.DockStyle.Top;
      comboBoxEx1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      comboBoxEx1.FormattingEnabled = true;
      comboBoxEx1.ItemHeight = 14;
      comboBoxEx1.Location = new System.Drawing.Point(0, 18);
      comboBoxEx1.Name = "comboBoxEx1";
      comboBoxEx1.Size = new System.Drawing.Size(169, 20);
      comboBoxEx1.TabIndex = 185;
      comboBoxEx1.Visible = false;
      // 
      // panel2
      // 
      panel2.Controls.Add(AutoLevelsChBox);
      panel2.Controls.Add(LabelStartCalib);
      panel2.Controls.Add(DtStart);
      panel2.Controls.Add(OpenBtn);
      panel2.Dock = System.Windows.Forms.DockStyle.Top;
      panel2.Location = new System.Drawing.Point(169, 48);
      panel2.Name = "panel2";
      panel2.Size = new System.Drawing.Size(532, 47);
      panel2.TabIndex = 183;
      // 
      // AutoLevelsChBox
      // 
      AutoLevelsChBox.AutoSize = true;
      AutoLevelsChBox.Location = new System.Drawing.Point(143, 22);
      AutoLevelsChBox.Name = "AutoLevelsChBox";
      AutoLevelsChBox.Size = new System.Drawing.Size(168, 17);
      AutoLevelsChBox.TabIndex = 186;
      AutoLevelsChBox.Text = "Automatycznie wykryj poziomy";
      AutoLevelsChBox.UseVisualStyleBackColor = true;
      // 
      // LabelStartCalib
      // 
      LabelStartCalib.Location = new System.Drawing.Point(11, 4);
      LabelStartCalib.Name = "LabelStartCalib";
      LabelStartCalib.Size = new System.Drawing.Size(101, 16);
      LabelStartCalib.TabIndex = 181;
      LabelStartCalib.Text = "Początek kalibracji";
      LabelStartCalib.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // DtStart
      // 
      DtStart.BackgroundStyle.Class = "DateTimeInputBackground";
      DtStart.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.F4;
      DtStart.ButtonDropDown.Visible = true;
      DtStart.CustomFormat = "yyyy-MM-dd  HH:mm";
      DtStart.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
      DtStart.Location = new System.Drawing.Point(14, 20);
      DtStart.MaxDate = new DateTime(3000, 12, 31, 0, 0, 0, 0);
      DtStart.MinDate = new DateTime(2000, 1, 1, 0, 0, 0, 0);
      DtStart.MonthCalendar.AnnuallyMarkedDates = new DateTime[0];
      DtStart.MonthCalendar.BackgroundStyle.BackColor = SystemColors.Window;
      DtStart.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
      DtStart.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
      DtStart.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      DtStart.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
      DtStart.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
      DtStart.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
      DtStart.MonthCalendar.DisplayMonth = new DateTime(2009, 8, 1, 0, 0, 0, 0);
      DtStart.MonthCalendar.FirstDayOfWeek = DayOfWeek.Monday;
      DtStart.MonthCalendar.MarkedDates = new DateTime[0];
      DtStart.MonthCalendar.MonthlyMarkedDates = new DateTime[0];
      DtStart.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
      DtStart.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
      DtStart.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
      DtStart.MonthCalendar.TodayButtonVisible = true;
      DtStart.MonthCalendar.WeeklyMarkedDays = new DayOfWeek[0];
      DtStart.MonthCalendar.WeekOfYearRule = System.Globalization.CalendarWeekRule.FirstFourDayWeek;
      DtStart.Name = "DtStart";
      DtStart.Size = new System.Drawing.Size(123, 20);
      DtStart.TabIndex = 18;
      DtStart.Value = new DateTime(2009, 1, 1, 6, 0, 0, 0);
      // 
      // OpenFileDlg
      // 
      OpenFileDlg.DefaultExt = "txt";
      OpenFileDlg.Filter = "Pliki danych (*.mmc)|*.mmc";
      OpenFileDlg.ShowReadOnly = true;
      // 
      // ContextMenu1
      // 
      ContextMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { MI_Add, MI_Del });
      ContextMenu1.Name = "ContextMenu1";
      ContextMenu1.Size = new System.Drawing.Size(109, 48);
      ContextMenu1.Opening += new System.ComponentModel.CancelEventHandler(ContextMenu1_Opening);
      // 
      // MI_Add
      // 
      MI_Add.Image = Torlafen.ResData.Properties.Resources.Add16;
      MI_Add.Name = "MI_Add";
      MI_Add.Size = new System.Drawing.Size(108, 22);
      MI_Add.Text = "_Dodaj";
      MI_Add.Click += new System.EventHandler(MI_Add_Click);
      // 
      // MI_Del
      // 
      MI_Del.Image = Torlafen.ResData.Properties.Resources.Delete16;
      MI_Del.Name = "MI_Del";
      MI_Del.Size = new System.Drawing.Size(108, 22);
      MI_Del.Text = "_Usuń";
      MI_Del.Click += new System.EventHandler(MI_Del_Click);
      // 
      // BLineMMCKalib
      // 
      BLineMMCKalib.Angle = 90;
      BLineMMCKalib.Dock = System.Windows.Forms.DockStyle.Top;
      BLineMMCKalib.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      BLineMMCKalib.ForeColor = Color.DarkBlue;
      BLineMMCKalib.Location = new System.Drawing.Point(169, 95);
      BLineMMCKalib.Name = "BLineMMCKalib";
      BLineMMCKalib.Size = new System.Drawing.Size(532, 18);
      BLineMMCKalib.TabIndex = 180;
      BLineMMCKalib.Text = "__Kalibracja z pliku mmc";
      BLineMMCKalib.Visible = false;
      // 
      // BLineChart
      // 
      BLineChart.Angle = 90;
      BLineChart.Dock = System.Windows.Forms.DockStyle.Top;
      BLineChart.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      BLineChart.ForeColor = Color.DarkBlue;
      BLineChart.Location = new System.Drawing.Point(169, 30);
      BLineChart.Name = "BLineChart";
      BLineChart.Size = new System.Drawing.Size(532, 18);
      BLineChart.TabIndex = 181;
      BLineChart.Text = "Wykres";
      // 
      // BLineActualCalib
      // 
      BLineActualCalib.Angle = 90;
      BLineActualCalib.Dock = System.Windows.Forms.DockStyle.Top;
      BLineActualCalib.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      BLineActualCalib.ForeColor = Color.DarkBlue;
      BLineActualCalib.Location = new System.Drawing.Point(0, 0);
      BLineActualCalib.Name = "BLineActualCalib";
      BLineActualCalib.Size = new System.Drawing.Size(169, 18);
      BLineActualCalib.TabIndex = 182;
      BLineActualCalib.Text = "Aktualna kalibracja";
      // 
      // BevelLineCalibType
      // 
      BevelLineCalibType.Angle = 90;
      BevelLineCalibType.Dock = System.Windows.Forms.DockStyle.Top;
      BevelLineCalibType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      BevelLineCalibType.ForeColor = Color.DarkBlue;
      BevelLineCalibType.Location = new System.Drawing.Point(0, 0);
      BevelLineCalibType.Name = "BevelLineCalibType";
      BevelLineCalibType.Size = new System.Drawing.Size(701, 30);
      BevelLineCalibType.TabIndex = 15;
      BevelLineCalibType.Text = "Calib type";
      // 
      // CanvCalibLinearMMC
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      Controls.Add(BLineMMCKalib);
      Controls.Add(panel2);
      Controls.Add(BLineChart);
      Controls.Add(panel1);
      Controls.Add(BevelLineCalibType);
      Name = "CanvCalibLinearMMC";
      Size = new System.Drawing.Size(701, 722);
      ((System.ComponentModel.ISupportInitialize)(GridCalibLin)).EndInit();
      panel1.ResumeLayout(false);
      panel2.ResumeLayout(false);
      panel2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(DtStart)).EndInit();
      ContextMenu1.ResumeLayout(false);
      ResumeLayout(false);
      }
    #endregion
    }
  //--------------------------------------------------------------------------------------------------
}
