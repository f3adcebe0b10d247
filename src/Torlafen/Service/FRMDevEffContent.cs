/*
 * Shows the results of a device incident analysis in a docked window: a device table on top, five
 * incident tables on tabs below it, and a timeline chart beside them. The constructor builds the
 * controls and labels them, and InitContent must run next, because it creates the sort managers
 * and the six chart series that later calls rely on. ShowData then clears everything, fills one
 * row per device with its counts and totals, sets the chart's time range and keeps the analysis in
 * mData. Selecting a device row rebuilds the detail tables and chart from the row's Tag, and
 * SetupSeries reads the period bounds from mData. The context menu on the detail tables copies
 * rows as tab-separated text or opens parameter analysis around the chosen incident through the
 * parent form's FormMessage channel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Text;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Torlafen.BaseForms;
using Torlafen.Plugins;
using Torlafen.Kernel;
using Torlafen.CommonComp;
using Torlafen.LangTools;
using Torlafen.ResData.Properties;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;

namespace Torlafen.Service
{
    /// <summary>
    /// Docked window that lists devices with their incident counts and totals over a period. For
    /// the selected device it shows each incident in a tab and on a timeline chart.
    /// </summary>
    public class FRMDevEffContent : DockContent, ILocalizable, IFormInitialize
    {
        #region Fields

        //Główna kontrolka tego okna
        private CFBaseForm mParentForm = null;

        //Wyświetlane dane
        private BaseDeviceEfficientAnalize mData = null;

        //Menadżer sortowania
        private ListViewSortManager mSortMngr;

        //Menadżery
        private ListViewSortManager mTabOnOffSM;
        /// <summary>
        /// One sort manager per detail table, created in InitContent. Each binds sort types to its
        /// table's three columns in the order the Setup*List methods fill them.
        /// </summary>
        private ListViewSortManager mTabNoGPSSM;
        private ListViewSortManager mTabNoDataSM;
        private ListViewSortManager mTabJumpsSM;
        private ListViewSortManager mTabPowerSM;

        //Chart
        private Steema.TeeChart.TChart TeeChartView = new Steema.TeeChart.TChart();

        #endregion

        #region Initialization and private methods
        /// <summary>
        /// The form passed in becomes ParentDock and supplies the FormMessage channel that
        /// InitContent checks and GoToAnalizeParams uses.
        /// </summary>
        public FRMDevEffContent(CFBaseForm pform)
        {
            // Stored before InitializeComponent. Nothing in the constructor reads it yet, but
            // InitContent and GoToAnalizeParams both need it.
            mParentForm = pform;

            // Creates every designer control, the context menu and the tab items. The chart is not
            // built here: CreateChart runs from InitContent and adds the chart to splitContainer2
            // after this.
            InitializeComponent();
            // Runs after InitializeComponent, because the tab and menu items it labels must exist
            // first.
            Localize();
        }

        /// <summary>
        /// Each label is looked up in LC.Localizer by key and can be re-read at any time. The chart
        /// series titles are fixed strings set in CreateAllSeries and are not changed here.
        /// </summary>
        public virtual void Localize()
        {
            //Kontrolki formy
            TabOnOff.Text = LC.Localizer["Service.TabOnOffTitle"];
            // The tab labels replace the placeholder texts that InitializeComponent gives each
            // TabItem.
            TabNoGPS.Text = LC.Localizer["Service.TabNoGPSTitle"];
            TabNoData.Text = LC.Localizer["Service.TabNoDataTitle"];
            TabPowerFail.Text = LC.Localizer["Service.TabPowerFailTitle"];
            TabJumps.Text = LC.Localizer["Service.TabJumpsTitle"];

            //Inne kontrolki
            MItemParamsAnalize.Text = LC.Localizer["Analisys.ASP_PO_Menu"];
        }
        #endregion
        #region IFormInitialize implementation

        /// <summary>
        /// Hidden from the designer's property grid. The value is the same CFBaseForm object given
        /// to the constructor.
        /// </summary>
        [Browsable(false)]
        public DockContent ParentDock
        {
            // Returns the stored parent form, typed as DockContent.
            get { return mParentForm; }
            // The cast throws InvalidCastException if the value is a DockContent that is not a
            // CFBaseForm.
            private set { mParentForm = (CFBaseForm)value; }
        }

        /// <summary>
        /// Must run once before ShowData. SetupMainList calls mSortMngr.Sort(), and SetupChart
        /// addresses series 0 to 5, which only CreateChart adds. A second call would add another
        /// six series to the chart. The type list follows the fourteen MainTable columns in the
        /// order of Columns.AddRange, so the jump total uses a double sort and each summed time
        /// uses a TimeSpan sort.
        /// </summary>
        public virtual bool InitContent()
        {
            //Menadżery sortowania
            mSortMngr = new ListViewSortManager(MainTable, new Type[]{
                //Firma
                typeof(ListViewTextSort),
                //Urządzenie
                typeof(ListViewTextSort), 
                //Pojazd
                typeof(ListViewTextSort),
                //Średni czas pomiaru
                typeof(ListViewDoubleSort),
                //Ilość rozłączeń
                typeof(ListViewInt32Sort),
                //Przerwa rozłączeń
                typeof(ListViewTimeSpanSort),
                //Ilość braków GPS
                typeof(ListViewInt32Sort),
                //Przerwa GPS
                typeof(ListViewTimeSpanSort),
                //Ilość braków danych
                typeof(ListViewInt32Sort),
                //Przerwa braków danych
                typeof(ListViewTimeSpanSort),
                //Ilość skoków
                typeof(ListViewInt32Sort),
                //Suma skoków
                typeof(ListViewDoubleSort),
                //Ilość przerw w zasilaniu
                typeof(ListViewInt32Sort),
                //Suma przwer w zasilaniu
                typeof(ListViewTimeSpanSort)
                });
            // The time tables all share the same layout: start and stop as dates, then the
            // duration that SetupTimeList formats as days.hours:minutes:seconds.
            mTabOnOffSM = new ListViewSortManager(TableOnOff, new Type[] { 
                //Czas startu
                typeof(ListViewDateSort),
                //Czas stop 
                typeof(ListViewDateSort),
                //Przerwa
                typeof(ListViewTimeSpanSort)});

            // Same layout as the on/off table, because SetupTimeList fills all four time tables.
            mTabNoGPSSM = new ListViewSortManager(TableNoGPS, new Type[] { 
                //Czas startu
                typeof(ListViewDateSort),
                //Czas stop 
                typeof(ListViewDateSort),
                //Przerwa
                typeof(ListViewTimeSpanSort)});
            
            // Same three-column layout, filled by SetupTimeList from the NoData list.
            mTabNoDataSM = new ListViewSortManager(TableNoData, new Type[] { 
                //Czas startu
                typeof(ListViewDateSort),
                //Czas stop 
                typeof(ListViewDateSort),
                //Przerwa
                typeof(ListViewTimeSpanSort)});
            
            // Same three-column layout, filled by SetupTimeList from the PowerFail list.
            mTabPowerSM = new ListViewSortManager(TablePowerFail, new Type[] { 
                //Czas startu
                typeof(ListViewDateSort),
                //Czas stop 
                typeof(ListViewDateSort),
                //Przerwa
                typeof(ListViewTimeSpanSort)});

            // The third column holds Value formatted with two decimals by SetupValueList, so it
            // sorts as a double and not as a TimeSpan.
            mTabJumpsSM = new ListViewSortManager(TableJumps, new Type[] { 
                //Czas startu
                typeof(ListViewDateSort),
                //Czas stop 
                typeof(ListViewDateSort),
                //Skok
                typeof(ListViewDoubleSort)});

            //Create Chart
            CreateChart();

            // The analysis menu item gets its icon here, after the localized text was set in
            // Localize.
            MItemParamsAnalize.Image = Resources.Diagram16;

            // Without a message channel, no other form can be opened, so the analysis entry is
            // disabled.
            if (mParentForm.FormMessage == null)
                MItemParamsAnalize.Enabled = false;

            // The method has no failing path, so it always reports success.
            return true;
        }
        #endregion

        #region Event handlers
        private void OnSelectedDeviceChange(object sender, EventArgs e)
        {
            // Details are cleared first because SetupDetails only appends rows. Switching rows
            // raises SelectedIndexChanged for both the deselection and the new selection, and with
            // nothing selected the panes stay empty.
            ClearDetails();

            // MainTable has MultiSelect off, so the count here is either 0 or 1.
            if (MainTable.SelectedItems.Count != 1) return;

            // With FullRowSelect on, the selected item is the whole device row.
            ListViewItem lvi = MainTable.SelectedItems[0];

            // The Tag was set by SetupMainList to the device's EfficientDeviceInfo, so the cast
            // holds for any row in MainTable.
            SetupDetails((EfficientDeviceInfo)lvi.Tag);
        }

        /// <summary>
        /// Works on whichever detail tab is visible, the jumps tab included, since all five detail
        /// tables share the context menu.
        /// </summary>
        private void OnMItemParamAnalizeClick(object sender, EventArgs e)
        {
            // Returns null when no tab index from 0 to 4 is selected, and then nothing happens.
            ListView currTab = GetVisibleListView(); 
            if (currTab == null) return;
            // With no selected row there is no incident to centre the analysis on, so the click is
            // ignored.
            if (currTab.SelectedItems.Count != 1) return;

            // The Tag was set by SetupTimeList or SetupValueList to the DeviceErrorInfo of that
            // row.
            DeviceErrorInfo info = (DeviceErrorInfo)currTab.SelectedItems[0].Tag;

            // The device itself is taken from MainTable inside GoToAnalizeParams, not from this
            // incident.
            GoToAnalizeParams(info);
        }

        /// <summary>
        /// Copies the table on the visible details tab, not MainTable, because the context menu is
        /// attached only to the detail tables.
        /// </summary>
        private void OnMItemCopyAllClick(object sender, EventArgs e)
        {
            //Get proper ListView
            ListView lv = GetVisibleListView();
            // A null table means no known tab is selected, and the clipboard is left unchanged.
            if (lv == null) return;

            //Create copy data
            StringBuilder sb = new StringBuilder();
            // Counts the cells already written on the current line. Only the first cell is written
            // without a leading tab.
            int i = 0;
            foreach (ColumnHeader col in lv.Columns)
            {
                // A tab goes before every cell except the first, so the text pastes as a grid.
                if (i++ > 0) sb.Append("\t");
                sb.Append(col.Text);
            }
            // Windows line breaks end each line, so the copied text pastes as separate rows in
            // spreadsheets and editors.
            sb.Append("\r\n");

            // Rows are copied in the order of the Items collection, and each row becomes one line
            // of text.
            foreach (ListViewItem row in lv.Items)
            {
                // The counter restarts for each row, so each line again begins without a tab.
                i = 0;
                // SubItems also holds the item's own text at index 0, so the start time cell is
                // included and each line has as many cells as the header.
                foreach (ListViewItem.ListViewSubItem cell in row.SubItems)
                {
                    if (i++ > 0) sb.Append("\t");
                    sb.Append(cell.Text);
                }
                sb.Append("\r\n");
            }

            // The header line makes the text non-empty even when there are no rows.
            // Clipboard.SetText throws on an empty string.
            Clipboard.SetText(sb.ToString());
        }

        private void OnMItemCopyRowClick(object sender, EventArgs e)
        {
            //Get proper ListView
            ListView lv = GetVisibleListView();
            // As with Copy all, a null table means no known tab and nothing is copied.
            if (lv == null) return;

            // The detail tables allow only one selection, so this copies exactly one row, in the
            // same format as Copy all.
            if (lv.SelectedItems.Count != 1) return;

            //Create copy data
            StringBuilder sb = new StringBuilder();
            
            // After the count check this loop runs exactly once.
            foreach (ListViewItem row in lv.SelectedItems)
            {
                int i = 0;
                foreach (ListViewItem.ListViewSubItem cell in row.SubItems)
                {
                    if (i++ > 0) sb.Append("\t");
                    sb.Append(cell.Text);
                }
                sb.Append("\r\n");
            }

            // The line break at the end keeps the text non-empty even if every cell is empty.
            Clipboard.SetText(sb.ToString());
        }
        #endregion

        #region Public show data
        /// <summary>
        /// Replaces everything shown. The chart axis follows the period in data.Params.
        /// </summary>
        internal void ShowData(BaseDeviceEfficientAnalize data)
        {
            // Clears the device rows, all detail tables and the chart points, and resets mData
            // before the new rows are added.
            ClearContent();
            // mData is still null while the rows are built, so SetupMainList reads the analysis
            // only through its parameter.
            SetupMainList(data);
            // The axis range is set in local time to match the points, which SetupSeries adds in
            // local time.
            TeeChartView.Axes.Bottom.Minimum = data.Params.DateStart.ToLocalTime().ToOADate();
            // Example: a period from 00:00 UTC to 24:00 UTC on one day, shown in a zone two hours
            // ahead, gives an axis from 02:00 that day to 02:00 the next.
            TeeChartView.Axes.Bottom.Maximum = data.Params.DateStop.ToLocalTime().ToOADate();
            // mData is assigned last. SetupSeries reads its period bounds when a device row is
            // later selected.
            mData = data;
        }

        /// <summary>
        /// Also called by ShowData. The chart axis keeps its last range, because only the points
        /// are removed.
        /// </summary>
        internal void ClearContent()
        {
            MainTable.Items.Clear();
            // Empties the five detail tables and the chart points.
            ClearDetails();
            // With MainTable empty no row can be selected, so SetupSeries cannot run while mData
            // is null through this path.
            mData = null;
        }
        #endregion
        #region Private methods
        /// <summary>
        /// Called on every selection change and on ClearContent, so details never mix rows from two
        /// devices.
        /// </summary>
        private void ClearDetails()
        {
            //Clear list
            TableOnOff.Items.Clear();
            // Each time table is emptied separately, because SetupTimeList only appends.
            TableNoGPS.Items.Clear();
            TableNoData.Items.Clear();
            TablePowerFail.Items.Clear();
            // The jumps table is filled by SetupValueList and is cleared here in the same way.
            TableJumps.Items.Clear();

            //Clear chart
            ClearChart();
        }

        private void ClearChart()
        {
            // Only the points are removed. The six series stay in place, because their indexes are
            // fixed in SetupChart.
            foreach (Series serie in TeeChartView.Series)
            {
                // Clear removes a series' points but keeps its title, color and place in the
                // Series list.
                serie.Clear();
            }
        }

        private ListView GetVisibleListView()
        {
            // The indexes must follow the order of DetailsTabs.Tabs (on/off, GPS, data, power,
            // jumps). This is not the order in which the panels are added to Controls.
            switch (DetailsTabs.SelectedTabIndex)
            {
                case 0: return TableOnOff;
                case 1: return TableNoGPS;
                case 2: return TableNoData;
                case 3: return TablePowerFail;
                case 4: return TableJumps;
                // Covers a tab index of -1 or any index above 4. Each caller returns early on
                // null.
                default: return null;
            }
        }


        /// <summary>
        /// Opens parameter analysis for the device selected in MainTable, around the incident that
        /// was clicked. A user without access to the target form gets an error box, and nothing is
        /// sent.
        /// </summary>
        private void GoToAnalizeParams(DeviceErrorInfo info)
        {
            // The device comes from the MainTable selection. If that row was deselected meanwhile,
            // the click does nothing.
            if (MainTable.SelectedItems.Count != 1) return;

            // The Tag holds the EfficientDeviceInfo set by SetupMainList, which supplies the
            // object id and name below.
            EfficientDeviceInfo devInfo = (EfficientDeviceInfo)MainTable.SelectedItems[0].Tag;

            // The target form is looked up by its name. If no form with that name is known,
            // nothing happens and no message is shown.
            FormInfo fi = AGS.GetFormByName("ASP_PO");
            // A missing form is ignored silently, unlike a missing privilege, which shows a box
            // below.
            if (fi == null) return;

            // The access check runs before any parameters are built, so a refused user causes no
            // cache lookup.
            if (!AGS.Glob.User.HasAccessToForm(fi))
            {
                TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }


            // The parameters object carries the time window, the object and its parameter list to
            // the target form.
            AspPoParamsObj paramsObj = new AspPoParamsObj();
            // Two hours of margin on each side. Example: an incident from 10:00 to 10:30 opens the
            // window 08:00–12:30. The times are passed without local conversion.
            paramsObj.DateStart = info.Start.AddHours(-2);
            // The window grows by two hours on the stop side as well, so the analysis also shows
            // what followed the incident.
            paramsObj.DateStop = info.Stop.AddHours(2);

            paramsObj.ParamList = new List<ParameterObjExt>();
            // The list starts empty with a count of zero and is filled from GetParamsExt below.
            paramsObj.ParamsValuesCnt = 0;

            //List of device parameters sorted by Name
            paramsObj.MOID = devInfo.MoID;
            // MOID and VehicleName come from the selected device, not from the incident.
            paramsObj.VehicleName = devInfo.MOName;
            // The parameters are added in the order the cache lists them.
            paramsObj.ParamList.AddRange(GetParamsExt(devInfo.MoID));
            // Runs after ParamList, MOID and VehicleName are set, just before the object is sent.
            paramsObj.InitializeParamsLst();

            // This method is only reached from the menu item, and InitContent disables that item
            // when FormMessage is null.
            mParentForm.FormMessage.Invoke(this, new FormMessageArgs(0,
                EFormMessageType.Command, ((IFormPlugin)ParentForm).Info.IdForm, fi.IdForm,
                paramsObj));
        }

        /// <summary>
        /// Returns the parameters of the given object that have one of the listed types. Parameters
        /// of any other type are left out. Without the cache the list is empty, and the analysis
        /// then opens with no parameters.
        /// </summary>
        private List<ParameterObjExt> GetParamsExt(int idMo)
        {
            // The result is always a new list, so callers get an empty list rather than null.
            List<ParameterObjExt> paramsLst = new List<ParameterObjExt>();
            //Get whole cache od parameters
            ParametersCache cache = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.ParamCard) as ParametersCache;
            if (cache == null) return paramsLst;

            // Walks the whole cache each call, keeping its order, and picks out the entries of one
            // object.
            foreach (ParameterObj po in cache.Items)
            {
                // Parameters of other objects are skipped. An object id with no parameters yields
                // an empty list.
                if (po.IdMObject != idMo) continue;

                // There is no default branch, so any type not listed falls through without being
                // added.
                switch (po.ParamType)
                {
                    case Torlafen.DataTypes.ParamTypes.TYPE_INT:
                    case Torlafen.DataTypes.ParamTypes.TYPE_SENSOR:
                    case Torlafen.DataTypes.ParamTypes.TYPE_CALCULATED:
                    case Torlafen.DataTypes.ParamTypes.TYPE_DIAGNOSTIC:
                    case Torlafen.DataTypes.ParamTypes.TYPE_ADSENSOR:
                    case Torlafen.DataTypes.ParamTypes.TYPE_HIQUALITYPARAM:
                        // Each matching ParameterObj is wrapped in a new ParameterObjExt for the
                        // analysis form.
                        paramsLst.Add(new ParameterObjExt(po));
                        break;
                }
            }

            return paramsLst;
        }
        #endregion
        #region Chart creation
        /// <summary>
        /// Configures the chart once, adds it to splitContainer2's right panel and then creates the
        /// six series. It is called from InitContent, after InitializeComponent has created
        /// splitContainer2.
        /// </summary>
        private void CreateChart()
        {
            //TeeChart
            TeeChartView.Aspect.ColorPaletteIndex = 0;
            TeeChartView.Aspect.SmoothingMode = SmoothingMode.HighSpeed;
            TeeChartView.Aspect.TextRenderingHint = TextRenderingHint.SystemDefault;
            // The chart is drawn flat in 2D, so the walls and depth axis settings below affect
            // only the 2D layout.
            TeeChartView.Aspect.View3D = false;
            TeeChartView.Aspect.ZOffset = 0D;
            TeeChartView.Cursor = System.Windows.Forms.Cursors.Default;
            // With Fill docking, the Location and Size set below are replaced by the panel's
            // bounds once the chart is added.
            TeeChartView.Dock = System.Windows.Forms.DockStyle.Fill;
            //
            // TeeChartView.Footer
            //
            TeeChartView.Footer.Font.Shadow.BlurSize = 4;
            TeeChartView.Footer.Shadow.BlurSize = 4;
            //
            // TeeChartView
            //
            TeeChartView.Location = new System.Drawing.Point(0, 0);
            TeeChartView.Name = "TeeChartView";
            TeeChartView.Size = new System.Drawing.Size(803, 398);
            //
            // TeeChartView.SubFooter
            //
            TeeChartView.SubFooter.Font.Shadow.BlurSize = 4;
            TeeChartView.SubFooter.Shadow.BlurSize = 4;
            //
            // TeeChartView.SubHeader
            //
            TeeChartView.SubHeader.Font.Shadow.BlurSize = 4;
            TeeChartView.SubHeader.Shadow.BlurSize = 4;
            TeeChartView.SubHeader.Shadow.Color = System.Drawing.Color.FromArgb(169, 169, 169);
            TeeChartView.TabIndex = 2;
            //
            // TeeChartView.Axes.Bottom
            //
            TeeChartView.Axes.Bottom.AxisPen.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            TeeChartView.Axes.Bottom.Grid.Color = System.Drawing.Color.FromArgb(128, 128, 128);
            TeeChartView.Axes.Bottom.Grid.Style = System.Drawing.Drawing2D.DashStyle.Dot;
            // Because the X values are marked as dates in CreateSeries, the bottom labels show
            // date and time in this pattern.
            TeeChartView.Axes.Bottom.Labels.DateTimeFormat = "yyyy-MM-dd HH:mm:ss";
            TeeChartView.Axes.Bottom.Labels.Font.Brush.Color = System.Drawing.Color.Black;
            TeeChartView.Axes.Bottom.Labels.Font.Name = "Microsoft Sans Serif";
            TeeChartView.Axes.Bottom.Labels.Font.Shadow.BlurSize = 4;
            TeeChartView.Axes.Bottom.Labels.Font.Shadow.Width = 0;
            TeeChartView.Axes.Bottom.Labels.Font.Size = 8;
            TeeChartView.Axes.Bottom.Labels.Font.SizeFloat = 8F;
            TeeChartView.Axes.Bottom.Labels.MultiLine = true;
            TeeChartView.Axes.Bottom.Labels.Separation = 50;
            TeeChartView.Axes.Bottom.Labels.Shadow.BlurSize = 4;
            TeeChartView.Axes.Bottom.Ticks.Length = 2;
            TeeChartView.Axes.Bottom.TicksInner.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            TeeChartView.Axes.Bottom.TicksInner.Visible = true;
            TeeChartView.Axes.Bottom.Title.Font.Name = "Microsoft Sans Serif";
            TeeChartView.Axes.Bottom.Title.Font.Shadow.BlurSize = 4;
            TeeChartView.Axes.Bottom.Title.Shadow.BlurSize = 4;
            // With Automatic off, the range set in ShowData stays on the analysed period instead
            // of following the points of the chosen device.
            TeeChartView.Axes.Bottom.Automatic = false;
            // Until ShowData runs, the minimum is tomorrow's midnight and the maximum today's
            // midnight. Example: on a given day, the minimum is the next day at 00:00 and the
            // maximum is that day at 00:00.
            TeeChartView.Axes.Bottom.Minimum = DateTime.Now.AddDays(1).Date.ToOADate();
            TeeChartView.Axes.Bottom.Maximum = DateTime.Now.Date.ToOADate();
            //
            // TeeChartView.Axes.Depth
            //
            TeeChartView.Axes.Depth.AxisPen.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            TeeChartView.Axes.Depth.Grid.Color = System.Drawing.Color.FromArgb(128, 128, 128);
            TeeChartView.Axes.Depth.Grid.Style = System.Drawing.Drawing2D.DashStyle.Dot;
            TeeChartView.Axes.Depth.Labels.Font.Name = "Microsoft Sans Serif";
            TeeChartView.Axes.Depth.Labels.Font.Shadow.BlurSize = 4;
            TeeChartView.Axes.Depth.Labels.Shadow.BlurSize = 4;
            TeeChartView.Axes.Depth.Ticks.Length = 2;
            TeeChartView.Axes.Depth.TicksInner.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            TeeChartView.Axes.Depth.TicksInner.Visible = true;
            TeeChartView.Axes.Depth.Title.Font.Name = "Microsoft Sans Serif";
            TeeChartView.Axes.Depth.Title.Font.Shadow.BlurSize = 4;
            TeeChartView.Axes.Depth.Title.Shadow.BlurSize = 4;
            //
            // TeeChartView.Axes.Left
            //
            TeeChartView.Axes.Left.AxisPen.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            TeeChartView.Axes.Left.Grid.Color = System.Drawing.Color.FromArgb(128, 128, 128);
            TeeChartView.Axes.Left.Grid.Style = System.Drawing.Drawing2D.DashStyle.Dot;
            TeeChartView.Axes.Left.Labels.Font.Name = "Microsoft Sans Serif";
            TeeChartView.Axes.Left.Labels.Font.Shadow.BlurSize = 4;
            TeeChartView.Axes.Left.Labels.Shadow.BlurSize = 4;
            // Hidden labels go with the fixed left axis. Its values only place lanes and carry no
            // units.
            TeeChartView.Axes.Left.Labels.Visible = false;
            TeeChartView.Axes.Left.Ticks.Length = 2;
            TeeChartView.Axes.Left.TicksInner.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            TeeChartView.Axes.Left.TicksInner.Visible = true;
            TeeChartView.Axes.Left.Title.Font.Name = "Microsoft Sans Serif";
            TeeChartView.Axes.Left.Title.Font.Shadow.BlurSize = 4;
            TeeChartView.Axes.Left.Title.Shadow.BlurSize = 4;
            TeeChartView.Axes.Left.Automatic = false;
            // The left axis is fixed and its labels are hidden, because levels 2 to 12 only
            // separate the lanes and are not measured values.
            TeeChartView.Axes.Left.Maximum = 18;
            TeeChartView.Axes.Left.Minimum = 0;
            //
            // TeeChartView.Legend
            //
            TeeChartView.Legend.CheckBoxes = true;
            TeeChartView.Legend.Alignment = Steema.TeeChart.LegendAlignments.Top;
            TeeChartView.Legend.Brush.Color = System.Drawing.Color.White;
            TeeChartView.Legend.CustomPosition = false;
            TeeChartView.Legend.Font.Shadow.BlurSize = 4;
            TeeChartView.Legend.Shadow.BlurSize = 4;
            TeeChartView.Legend.Shadow.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            TeeChartView.Legend.Shadow.Visible = false;
            // The legend is drawn over the plot area instead of shrinking it, so the time axis
            // keeps its full width.
            TeeChartView.Legend.ResizeChart = false;
            TeeChartView.Legend.Symbol.Shadow.BlurSize = 4;
            TeeChartView.Legend.Symbol.Width = 20;
            // A partly transparent legend lets the lines under it stay visible where it overlaps
            // the plot.
            TeeChartView.Legend.Brush.Transparency = 30;
            //
            // TeeChartView.Header
            //
            TeeChartView.Header.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(255, 255, 0);
            TeeChartView.Header.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            TeeChartView.Header.Brush.Gradient.SigmaFocus = 0F;
            TeeChartView.Header.Brush.Gradient.SigmaScale = 0F;
            TeeChartView.Header.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(255, 255, 255);
            TeeChartView.Header.Font.Brush.Color = System.Drawing.Color.FromArgb(0, 0, 255);
            TeeChartView.Header.Font.Name = "Microsoft Sans Serif";
            TeeChartView.Header.Font.Shadow.BlurSize = 4;
            TeeChartView.Header.Pen.Visible = false;
            // The header is hidden, so the gradient and font settings above it do not show.
            TeeChartView.Header.Visible = false;
            TeeChartView.Header.Shadow.BlurSize = 4;
            TeeChartView.Header.Shadow.Color = System.Drawing.Color.FromArgb(169, 169, 169);
            TeeChartView.Header.Shadow.Height = 0;
            TeeChartView.Header.Shadow.Width = 0;
            //
            // TeeChartView.Panel
            //
            TeeChartView.Panel.Bevel.Outer = Steema.TeeChart.Drawing.BevelStyles.None;
            TeeChartView.Panel.Brush.Color = System.Drawing.Color.FromArgb(255, 255, 255);
            TeeChartView.Panel.Brush.Gradient.Direction = System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal;
            TeeChartView.Panel.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(240, 255, 240);
            TeeChartView.Panel.Brush.Gradient.GammaCorrection = true;
            TeeChartView.Panel.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            TeeChartView.Panel.Brush.Gradient.SigmaFocus = 0F;
            TeeChartView.Panel.Brush.Gradient.SigmaScale = 0F;
            TeeChartView.Panel.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(255, 255, 255);
            TeeChartView.Panel.Brush.Gradient.Style.Direction = PathGradientMode.CenterPoint;
            TeeChartView.Panel.Brush.Gradient.UseMiddle = false;
            TeeChartView.Panel.Pen.Color = System.Drawing.Color.FromArgb(41, 122, 223);
            TeeChartView.Panel.Pen.Visible = true;
            TeeChartView.Panel.Pen.Width = 3;
            TeeChartView.Panel.MarginRight = 30;
            TeeChartView.Panel.MarginBottom = 20;
            TeeChartView.Panel.MarginLeft = 30;
            TeeChartView.Panel.MarginTop = 10;
            // The margins set just above are taken as pixels, not as percentages of the chart
            // size.
            TeeChartView.Panel.MarginUnits = Steema.TeeChart.PanelMarginUnits.Pixels;
            TeeChartView.Panel.Shadow.Visible = false;
            //
            // TeeChartView.Walls.Back
            //
            TeeChartView.Walls.Back.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(255, 255, 0);
            TeeChartView.Walls.Back.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            TeeChartView.Walls.Back.Brush.Gradient.SigmaFocus = 0F;
            TeeChartView.Walls.Back.Brush.Gradient.SigmaScale = 0F;
            TeeChartView.Walls.Back.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(255, 255, 255);
            TeeChartView.Walls.Back.Brush.Gradient.Visible = false;
            // The back wall has no fill, so the panel's brush shows behind the plot.
            TeeChartView.Walls.Back.Brush.Visible = false;
            TeeChartView.Walls.Back.Shadow.BlurSize = 4;
            //
            // TeeChartView.Walls.Bottom
            //
            TeeChartView.Walls.Bottom.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(252, 209, 36);
            TeeChartView.Walls.Bottom.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            TeeChartView.Walls.Bottom.Brush.Gradient.SigmaFocus = 0F;
            TeeChartView.Walls.Bottom.Brush.Gradient.SigmaScale = 0F;
            TeeChartView.Walls.Bottom.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(124, 188, 13);
            TeeChartView.Walls.Bottom.Brush.Gradient.Visible = true;
            TeeChartView.Walls.Bottom.Shadow.BlurSize = 4;
            //
            // TeeChartView.Walls.Left
            //
            TeeChartView.Walls.Left.Brush.Color = System.Drawing.Color.FromArgb(255, 255, 128);
            TeeChartView.Walls.Left.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(252, 209, 36);
            TeeChartView.Walls.Left.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            TeeChartView.Walls.Left.Brush.Gradient.SigmaFocus = 0F;
            TeeChartView.Walls.Left.Brush.Gradient.SigmaScale = 0F;
            TeeChartView.Walls.Left.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(124, 188, 13);
            TeeChartView.Walls.Left.Brush.Gradient.Visible = true;
            TeeChartView.Walls.Left.Shadow.BlurSize = 4;
            TeeChartView.Walls.Right.Brush.Color = System.Drawing.Color.FromArgb(192, 192, 192);
            TeeChartView.Walls.Right.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(252, 209, 36);
            TeeChartView.Walls.Right.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            TeeChartView.Walls.Right.Brush.Gradient.SigmaFocus = 0F;
            TeeChartView.Walls.Right.Brush.Gradient.SigmaScale = 0F;
            TeeChartView.Walls.Right.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(124, 188, 13);
            TeeChartView.Walls.Right.Brush.Gradient.Visible = true;
            TeeChartView.Walls.Right.Shadow.BlurSize = 4;

            // Puts the chart beside DetailsTabs. splitContainer2 fixes Panel1, so on resize the
            // chart's panel takes the change in size.
            splitContainer2.Panel2.Controls.Add(TeeChartView);

            //All series
            CreateAllSeries();
        }

        private void CreateAllSeries()
        {
            // The colors and titles arrays are paired by index, and their order sets the series
            // indexes used by SetupChart. Reordering them moves data into the wrong lane.
            Color[] colors = new Color[] { Color.Blue, Color.Green, Color.Red, Color.Black, Color.Olive, Color.Magenta };
            // The titles are fixed strings and are not localized by Localize.
            string[] titles = new string[] { "Rozłączenia", "Brak GPS", "Brak danych", "Brak zasilania", "Stacyjka", "Skoki" };

            // The loop runs over colors.Length, so titles must hold at least as many entries.
            for (int i = 0; i < colors.Length; i++)
            {
                // Six series are added, at indexes 0 to 5.
                TeeChartView.Series.Add(CreateSeries(titles[i], colors[i]));
            }
        }

        /// <summary>
        /// Builds one step line with the given title and color. It starts with no points, and
        /// SetupSeries fills it for each selected device.
        /// </summary>
        private Series CreateSeries(string name, Color color)
        {
            // With Stairs, each value holds until the next point, so a lane stays at its level for
            // the whole incident and then drops to zero, instead of sloping between points.
            Steema.TeeChart.Styles.Line series = new Steema.TeeChart.Styles.Line
            {
                Title = name,
                Color = color,
                ColorEach = false,
                Depth = 0,
                LineHeight = 8,
                LinePen = { Width = 2 },
                Stairs = true
            };
            // The X and Y data member names are set for data binding. SetupSeries adds points
            // directly.
            series.XValues.DataMember = "X";
            // X values are treated as dates, matching the OLE Automation date values that ShowData
            // uses for the axis.
            series.XValues.DateTime = true;
            // Points are kept ordered by time, so the extra points at the period bounds fall into
            // place wherever they are added.
            series.XValues.Order = Steema.TeeChart.Styles.ValueListOrder.Ascending;
            series.YValues.DataMember = "Y";

            // The caller adds the series to TeeChartView. This method does not attach it.
            return series;
        }
        #endregion

        #region Set data
        private void SetupMainList(BaseDeviceEfficientAnalize data)
        {
         
            // Shared buffer for the formatted cell text of each row.
            string str;
            double sumJumps = 0;
            // Devices are added in the order of data.Devices, and mSortMngr.Sort() reorders them
            // at the end.
            foreach (var item in data.Devices)
            {
                //Check whether to skip efficient
                if (data.Params.SkipEfficient && item.Efficient)continue;

                // The "Torlafen_" prefix of BaseName is dropped (the company's name). A shorter name
                // throws ArgumentOutOfRangeException.
                ListViewItem lvi = MainTable.Items.Add(item.BaseName.Substring("Torlafen_".Length));//companyName
                // The first cell is the item text, and the rest are SubItems added in column
                // order.
                lvi.SubItems.Add(item.SerialNR); //DeviceName
                // Device and vehicle names go into the second and third columns as given.
                lvi.SubItems.Add(item.MOName); //vehicleName

                // The order of the cells must match the MainTable columns: average time, then the
                // count and total pairs for on/off, GPS, data, jumps and power.
                if (item.AvgMesurTime.HasValue)
                {
                    // F0 rounds to a whole number, for example 12.6 gives "13".
                    str = string.Format("{0:F0}", item.AvgMesurTime.Value);
                    lvi.SubItems.Add(str);
                }
                else
                {
                    lvi.SubItems.Add("");
                }


                // A count of zero leaves both cells empty. The sum is shown only when the count is
                // above zero.
                if (item.OnOff.Count > 0)
                {
                    lvi.SubItems.Add(item.OnOff.Count.ToString());
                    // Example: 1 day, 2 h, 3 min, 4 s gives "1.02:03:04". Milliseconds are
                    // dropped.
                    str = string.Format("{0}.{1:D2}:{2:D2}:{3:D2}", item.SummOnOff.Days, item.SummOnOff.Hours, item.SummOnOff.Minutes, item.SummOnOff.Seconds);
                    lvi.SubItems.Add(str);
                }
                else
                {
                    // Two empty cells keep the following columns in place when a device has no
                    // incidents of this kind.
                    lvi.SubItems.Add(""); lvi.SubItems.Add("");
                }

                if (item.NoGPS.Count > 0)
                {
                    lvi.SubItems.Add(item.NoGPS.Count.ToString());
                    // Same days.hours:minutes:seconds format as the on/off total, with the day
                    // count unpadded.
                    str = string.Format("{0}.{1:D2}:{2:D2}:{3:D2}", item.SummNoGPS.Days, item.SummNoGPS.Hours, item.SummNoGPS.Minutes, item.SummNoGPS.Seconds);
                    lvi.SubItems.Add(str);
                }
                else
                {
                    lvi.SubItems.Add(""); lvi.SubItems.Add("");
                }

                if (item.NoData.Count > 0)
                {
                    lvi.SubItems.Add(item.NoData.Count.ToString());
                    // The NoData total is formatted like the other summed times.
                    str = string.Format("{0}.{1:D2}:{2:D2}:{3:D2}", item.SummNoData.Days, item.SummNoData.Hours, item.SummNoData.Minutes, item.SummNoData.Seconds);
                    lvi.SubItems.Add(str);
                }
                else
                {
                    lvi.SubItems.Add(""); lvi.SubItems.Add("");
                }

                // Jumps come before power here, matching the column order in InitializeComponent
                // rather than the tab order.
                if (item.Jumps.Count > 0)
                {
                    lvi.SubItems.Add(item.Jumps.Count.ToString());
                    // The jump total is a number, not a time, and is shown with two decimals, for
                    // example 12.5 gives "12.50".
                    lvi.SubItems.Add(item.SummJumps.ToString("F2"));
                    sumJumps += item.SummJumps;
                }
                else
                {
                    lvi.SubItems.Add(""); lvi.SubItems.Add("");
                }

                if (item.PowerFail.Count > 0)
                {
                    lvi.SubItems.Add(item.PowerFail.Count.ToString());
                    // Power fail totals fill the last two columns, matching the last two sort
                    // types in InitContent.
                    str = string.Format("{0}.{1:D2}:{2:D2}:{3:D2}", item.SummPowerFail.Days, item.SummPowerFail.Hours, item.SummPowerFail.Minutes, item.SummPowerFail.Seconds);
                    lvi.SubItems.Add(str);
                }
                else
                {
                    lvi.SubItems.Add(""); lvi.SubItems.Add("");
                }

                // The selection handler and GoToAnalizeParams read the device back from this Tag.
                lvi.Tag = item;
               
            }
            // Sorts the refilled list again by the current sort setting.
            mSortMngr.Sort();
        }

        /// <summary>
        /// Fills the five tables in list order and then the chart. It appends to what is there, so
        /// ClearDetails must run first.
        /// </summary>
        private void SetupDetails(EfficientDeviceInfo info)
        {
            // The four time tables share SetupTimeList because their rows have the same start,
            // stop and duration layout.
            SetupTimeList(TableOnOff, info.OnOff);
            SetupTimeList(TableNoGPS, info.NoGPS);
            SetupTimeList(TableNoData, info.NoData);
            SetupTimeList(TablePowerFail, info.PowerFail);
            // Jumps use SetupValueList because their third cell is a value, not a duration.
            SetupValueList(TableJumps, info.Jumps);
            // The chart also draws the Ignition list, which has no table.
            SetupChart(info);
        }

        //Setup list
        private void SetupValueList(ListView table, List<DeviceErrorInfo> list)
        {
            foreach (DeviceErrorInfo item in list)
            {
                // ToLocalTime treats a value of unspecified kind as UTC. ToString uses the current
                // culture's date and time format.
                ListViewItem lvi = table.Items.Add(item.Start.ToLocalTime().ToString());
                // The stop time is converted the same way as the start.
                lvi.SubItems.Add(item.Stop.ToLocalTime().ToString());
                // Two decimals, for example 3.14159 gives "3.14".
                lvi.SubItems.Add(item.Value.ToString("F2"));
                // The incident goes into the Tag so that the analysis menu can read its start and
                // stop.
                lvi.Tag = item;
            }
        }

        //Setup list
        private void SetupTimeList(ListView table, List<DeviceErrorInfo> list)
        {
            foreach (DeviceErrorInfo item in list)
            {
                // Start and stop are shown in local time, as in SetupValueList.
                ListViewItem lvi = table.Items.Add(item.Start.ToLocalTime().ToString());
                lvi.SubItems.Add(item.Stop.ToLocalTime().ToString());
                // The duration comes from the original values. Converting both ends to local time
                // would not change it apart from a clock change in between. Example: 10:00:00 to
                // 11:30:15 gives "0.01:30:15".
                TimeSpan ts = item.Stop - item.Start;
                // The day count is not padded, so a duration of 2 days, 3 minutes shows as
                // "2.00:03:00".
                string str = string.Format("{0}.{1:D2}:{2:D2}:{3:D2}", ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
                lvi.SubItems.Add(str);
                // The Tag lets GoToAnalizeParams centre its window on this incident.
                lvi.Tag = item;
            }
        }

        private void SetupChart(EfficientDeviceInfo info)
        {
            // Resets any zoom from the previous device, so the new lanes are shown over the axis
            // range set in ShowData.
            TeeChartView.Zoom.Undo();

            // Series indexes follow the order in CreateAllSeries, and each level is a separate
            // lane on the fixed 0–18 left axis, so the lanes never overlap. Index 4 is drawn on
            // the chart but has no tab of its own.
            SetupSeries(0, 2, info.OnOff);
            SetupSeries(1, 4, info.NoGPS);
            SetupSeries(2, 6, info.NoData);
            SetupSeries(3, 8, info.PowerFail);
            // Ignition is drawn at level 10 between power fail and jumps.
            SetupSeries(4, 10, info.Ignition);
            // Jumps are drawn as steps over their start and stop like the time categories. Their
            // Value is not plotted.
            SetupSeries(5, 12, info.Jumps);
        }

        /// <summary>
        /// Draws one category as a lane of steps on the timeline. Each incident rises to its level
        /// at Start and falls back to 0 at Stop. Example: a 00:00–24:00 period with one incident
        /// from 10:00 to 10:30 at level 4 gives the points (00:00,0), (10:00,4), (10:30,0) and
        /// (24:00,0). A closing zero point at DateStop is added only when the last incident ended
        /// before DateStop and DateStop is not later than the current UTC time, so a period that
        /// runs into the future stops at the last incident. Requires mData to be set, because the
        /// period bounds come from mData.Params.
        /// </summary>
        private void SetupSeries(int seriesNo, int level, List<DeviceErrorInfo> list)
        {
            //Końcowa wartość
            DateTime? lastStop = null;

            // The series is picked by index, so it relies on CreateAllSeries having added all six
            // series in order.
            Series s = TeeChartView.Series[seriesNo];
            // An empty list adds no points, leaves lastStop null, and hides the series from the
            // legend.
            foreach (DeviceErrorInfo item in list)
            {
                // Only for the first incident, and only when it starts after the period start. The
                // extra zero point makes the lane begin at the start of the period instead of at
                // the first incident.
                if (s.Count == 0 && item.Start > mData.Params.DateStart)
                    s.Add(mData.Params.DateStart.ToLocalTime(), 0);
                // The rise to the level and the fall to zero are added as a pair, so each incident
                // appears as one raised step.
                s.Add(item.Start.ToLocalTime(), level);
                // The drop to zero at Stop ends the step. With Stairs on, the zero holds until the
                // next incident's Start.
                s.Add(item.Stop.ToLocalTime(), 0);

                // Holds the Stop of the last item in list order, which the closing-point check
                // below compares with the period end.
                lastStop = item.Stop;
            }
            //If there are no data ended then add this data at the end
            if (lastStop.HasValue && lastStop < mData.Params.DateStop && mData.Params.DateStop <= DateTime.Now.ToUniversalTime())
                s.Add(mData.Params.DateStop.ToLocalTime(), 0);
            
            // Categories with no points are hidden from the legend, where they would otherwise
            // appear as checkboxes with nothing to show.
            s.ShowInLegend = (s.Count != 0);
        }
        #endregion

        #region WinForm Generated code
        /// <summary>
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DevComponents.DotNetBar.PanelEx panelEx1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        /// <summary>
        /// Its Tabs order (on/off, GPS, data, power, jumps) is the order that GetVisibleListView's
        /// indexes follow.
        /// </summary>
        private DevComponents.DotNetBar.TabControl DetailsTabs;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel1;
        private DevComponents.DotNetBar.TabItem TabOnOff;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel2;
        private DevComponents.DotNetBar.TabItem TabNoGPS;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel4;
        private DevComponents.DotNetBar.TabItem TabPowerFail;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel3;
        private DevComponents.DotNetBar.TabItem TabNoData;
        /// <summary>
        /// The upper device table. Its rows carry EfficientDeviceInfo tags, and its selection
        /// drives the details.
        /// </summary>
        private System.Windows.Forms.ListView MainTable;
        private System.Windows.Forms.ListView TablePowerFail;
        private System.Windows.Forms.ListView TableNoData;
        private System.Windows.Forms.ListView TableNoGPS;
        private System.Windows.Forms.ListView TableOnOff;
        private System.Windows.Forms.ColumnHeader ColCompanyName;
        private System.Windows.Forms.ColumnHeader ColDeviceName;
        private System.Windows.Forms.ColumnHeader ColVehicleName;
        private System.Windows.Forms.ColumnHeader ColOnOffCount;
        private System.Windows.Forms.ColumnHeader ColOnOffSummTime;
        private System.Windows.Forms.ColumnHeader ColNoGPSCount;
        private System.Windows.Forms.ColumnHeader ColNoGPSSummTime;
        private System.Windows.Forms.ColumnHeader ColNoDataCount;
        private System.Windows.Forms.ColumnHeader ColNoDataSummTime;
        private System.Windows.Forms.ColumnHeader ColPowerFailCount;
        private System.Windows.Forms.ColumnHeader ColPowerFailSummTime;
        private System.Windows.Forms.ColumnHeader ColOnOffStart;
        private System.Windows.Forms.ColumnHeader ColOnOffStop;
        private System.Windows.Forms.ColumnHeader ColNoDataStart;
        private System.Windows.Forms.ColumnHeader ColNoDataStop;
        private System.Windows.Forms.ColumnHeader ColNoGPSStart;
        private System.Windows.Forms.ColumnHeader ColNoGPSStop;
        private System.Windows.Forms.ColumnHeader ColNoGPSTime;
        private System.Windows.Forms.ColumnHeader ColOnOffTime;
        private System.Windows.Forms.ColumnHeader ColPowerFailStart;
        private System.Windows.Forms.ColumnHeader ColPowerFailStop;
        private System.Windows.Forms.ColumnHeader ColPowerFailTime;
        private System.Windows.Forms.ColumnHeader ColNoDataTime;
        private System.Windows.Forms.ColumnHeader ColJumpsCount;
        private System.Windows.Forms.ColumnHeader ColJumpsSumm;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel5;
        private DevComponents.DotNetBar.TabItem TabJumps;
        private System.Windows.Forms.ListView TableJumps;
        private System.Windows.Forms.ColumnHeader ColJumpStart;
        private System.Windows.Forms.ColumnHeader ColJumpStop;
        private System.Windows.Forms.ColumnHeader ColJumpValue;
        /// <summary>
        /// Shared by the five detail tables and not attached to MainTable, so its menu items act on
        /// the visible detail tab.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        /// <summary>
        /// InitContent disables this item when the parent form has no FormMessage.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem MItemParamsAnalize;
        private System.Windows.Forms.ToolStripMenuItem MItemCopyAll;
        private System.Windows.Forms.ToolStripMenuItem MItemCopyRow;
        /// <summary>
        /// Declared last but added fourth in MainTable's columns, which is the position
        /// SetupMainList fills for the average measurement time.
        /// </summary>
        private System.Windows.Forms.ColumnHeader ColAvgMesurmentTime;

        /// <summary>
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the context menu and the tab items that were created with it.
            // TeeChartView is not in it and is disposed with the control tree.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call disposes the child controls, including the chart added to
            // splitContainer2.
            base.Dispose(disposing);
        }

        #region Kod generowany przez Projektanta formularzy systemu Windows

        /// <summary>
        /// Metoda wymagana do obsługi projektanta — nie należy modyfikować
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.MainTable = new System.Windows.Forms.ListView();
            this.ColCompanyName = new System.Windows.Forms.ColumnHeader();
            this.ColDeviceName = new System.Windows.Forms.ColumnHeader();
            this.ColVehicleName = new System.Windows.Forms.ColumnHeader();
            this.ColAvgMesurmentTime = new System.Windows.Forms.ColumnHeader();
            this.ColOnOffCount = new System.Windows.Forms.ColumnHeader();
            this.ColOnOffSummTime = new System.Windows.Forms.ColumnHeader();
            this.ColNoGPSCount = new System.Windows.Forms.ColumnHeader();
            this.ColNoGPSSummTime = new System.Windows.Forms.ColumnHeader();
            this.ColNoDataCount = new System.Windows.Forms.ColumnHeader();
            this.ColNoDataSummTime = new System.Windows.Forms.ColumnHeader();
            this.ColJumpsCount = new System.Windows.Forms.ColumnHeader();
            this.ColJumpsSumm = new System.Windows.Forms.ColumnHeader();
            this.ColPowerFailCount = new System.Windows.Forms.ColumnHeader();
            this.ColPowerFailSummTime = new System.Windows.Forms.ColumnHeader();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.DetailsTabs = new DevComponents.DotNetBar.TabControl();
            this.tabControlPanel1 = new DevComponents.DotNetBar.TabControlPanel();
            this.TableOnOff = new System.Windows.Forms.ListView();
            this.ColOnOffStart = new System.Windows.Forms.ColumnHeader();
            this.ColOnOffStop = new System.Windows.Forms.ColumnHeader();
            this.ColOnOffTime = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MItemParamsAnalize = new System.Windows.Forms.ToolStripMenuItem();
            this.MItemCopyAll = new System.Windows.Forms.ToolStripMenuItem();
            this.MItemCopyRow = new System.Windows.Forms.ToolStripMenuItem();
            this.TabOnOff = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel5 = new DevComponents.DotNetBar.TabControlPanel();
            this.TableJumps = new System.Windows.Forms.ListView();
            this.ColJumpStart = new System.Windows.Forms.ColumnHeader();
            this.ColJumpStop = new System.Windows.Forms.ColumnHeader();
            this.ColJumpValue = new System.Windows.Forms.ColumnHeader();
            this.TabJumps = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel4 = new DevComponents.DotNetBar.TabControlPanel();
            this.TablePowerFail = new System.Windows.Forms.ListView();
            this.ColPowerFailStart = new System.Windows.Forms.ColumnHeader();
            this.ColPowerFailStop = new System.Windows.Forms.ColumnHeader();
            this.ColPowerFailTime = new System.Windows.Forms.ColumnHeader();
            this.TabPowerFail = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel3 = new DevComponents.DotNetBar.TabControlPanel();
            this.TableNoData = new System.Windows.Forms.ListView();
            this.ColNoDataStart = new System.Windows.Forms.ColumnHeader();
            this.ColNoDataStop = new System.Windows.Forms.ColumnHeader();
            this.ColNoDataTime = new System.Windows.Forms.ColumnHeader();
            this.TabNoData = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel2 = new DevComponents.DotNetBar.TabControlPanel();
            this.TableNoGPS = new System.Windows.Forms.ListView();
            this.ColNoGPSStart = new System.Windows.Forms.ColumnHeader();
            this.ColNoGPSStop = new System.Windows.Forms.ColumnHeader();
            this.ColNoGPSTime = new System.Windows.Forms.ColumnHeader();
            this.TabNoGPS = new DevComponents.DotNetBar.TabItem(this.components);
            this.panelEx1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DetailsTabs)).BeginInit();
            this.DetailsTabs.SuspendLayout();
            this.tabControlPanel1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.tabControlPanel5.SuspendLayout();
            this.tabControlPanel4.SuspendLayout();
            this.tabControlPanel3.SuspendLayout();
            this.tabControlPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.panelEx1.Controls.Add(this.splitContainer1);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(848, 500);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 6;
            this.panelEx1.Text = "panelEx1";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.MainTable);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(848, 500);
            this.splitContainer1.SplitterDistance = 287;
            this.splitContainer1.TabIndex = 0;
            // 
            // MainTable
            // 
            this.MainTable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColCompanyName,
            this.ColDeviceName,
            this.ColVehicleName,
            this.ColAvgMesurmentTime,
            this.ColOnOffCount,
            this.ColOnOffSummTime,
            this.ColNoGPSCount,
            this.ColNoGPSSummTime,
            this.ColNoDataCount,
            this.ColNoDataSummTime,
            this.ColJumpsCount,
            this.ColJumpsSumm,
            this.ColPowerFailCount,
            this.ColPowerFailSummTime});
            this.MainTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainTable.FullRowSelect = true;
            this.MainTable.GridLines = true;
            this.MainTable.HideSelection = false;
            this.MainTable.Location = new System.Drawing.Point(0, 0);
            this.MainTable.MultiSelect = false;
            this.MainTable.Name = "MainTable";
            this.MainTable.Size = new System.Drawing.Size(848, 287);
            this.MainTable.TabIndex = 0;
            this.MainTable.UseCompatibleStateImageBehavior = false;
            this.MainTable.View = System.Windows.Forms.View.Details;
            this.MainTable.SelectedIndexChanged += new System.EventHandler(this.OnSelectedDeviceChange);
            // 
            // ColCompanyName
            // 
            this.ColCompanyName.Text = "Firma";
            this.ColCompanyName.Width = 120;
            // 
            // ColDeviceName
            // 
            this.ColDeviceName.Text = "Urządzenie";
            this.ColDeviceName.Width = 110;
            // 
            // ColVehicleName
            // 
            this.ColVehicleName.Text = "Pojazd";
            this.ColVehicleName.Width = 200;
            // 
            // ColAvgMesurmentTime
            // 
            this.ColAvgMesurmentTime.Text = "Średni czas pomiaru [s]";
            this.ColAvgMesurmentTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ColAvgMesurmentTime.Width = 56;
            // 
            // ColOnOffCount
            // 
            this.ColOnOffCount.Text = "Rozłączeń";
            this.ColOnOffCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ColOnOffCount.Width = 64;
            // 
            // ColOnOffSummTime
            // 
            this.ColOnOffSummTime.Text = "Przerwy połączenia";
            this.ColOnOffSummTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ColOnOffSummTime.Width = 80;
            // 
            // ColNoGPSCount
            // 
            this.ColNoGPSCount.Text = "Braki GPS";
            this.ColNoGPSCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ColNoGPSCount.Width = 70;
            // 
            // ColNoGPSSummTime
            // 
            this.ColNoGPSSummTime.Text = "Czas bez GPS";
            this.ColNoGPSSummTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ColNoGPSSummTime.Width = 85;
            // 
            // ColNoDataCount
            // 
            this.ColNoDataCount.Text = "Braki danych";
            this.ColNoDataCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ColNoDataCount.Width = 80;
            // 
            // ColNoDataSummTime
            // 
            this.ColNoDataSummTime.Text = "Przerwy w danych";
            this.ColNoDataSummTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ColNoDataSummTime.Width = 90;
            // 
            // ColJumpsCount
            // 
            this.ColJumpsCount.Text = "Skoki";
            this.ColJumpsCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ColJumpsCount.Width = 70;
            // 
            // ColJumpsSumm
            // 
            this.ColJumpsSumm.Text = "Brak km";
            this.ColJumpsSumm.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ColJumpsSumm.Width = 70;
            // 
            // ColPowerFailCount
            // 
            this.ColPowerFailCount.Text = "Braki zasilania";
            this.ColPowerFailCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ColPowerFailCount.Width = 80;
            // 
            // ColPowerFailSummTime
            // 
            this.ColPowerFailSummTime.Text = "Przerwy w zasilaniu";
            this.ColPowerFailSummTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ColPowerFailSummTime.Width = 85;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.DetailsTabs);
            this.splitContainer2.Size = new System.Drawing.Size(848, 209);
            this.splitContainer2.SplitterDistance = 457;
            this.splitContainer2.TabIndex = 0;
            // 
            // DetailsTabs
            // 
            this.DetailsTabs.BackColor = System.Drawing.Color.Transparent;
            this.DetailsTabs.CanReorderTabs = false;
            this.DetailsTabs.ColorScheme.TabBackground = System.Drawing.Color.Transparent;
            this.DetailsTabs.ColorScheme.TabBackground2 = System.Drawing.Color.Transparent;
            this.DetailsTabs.Controls.Add(this.tabControlPanel1);
            this.DetailsTabs.Controls.Add(this.tabControlPanel5);
            this.DetailsTabs.Controls.Add(this.tabControlPanel4);
            this.DetailsTabs.Controls.Add(this.tabControlPanel3);
            this.DetailsTabs.Controls.Add(this.tabControlPanel2);
            this.DetailsTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DetailsTabs.Location = new System.Drawing.Point(0, 0);
            this.DetailsTabs.Name = "DetailsTabs";
            this.DetailsTabs.SelectedTabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.DetailsTabs.SelectedTabIndex = 0;
            this.DetailsTabs.Size = new System.Drawing.Size(457, 209);
            this.DetailsTabs.TabIndex = 0;
            this.DetailsTabs.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
            this.DetailsTabs.Tabs.Add(this.TabOnOff);
            this.DetailsTabs.Tabs.Add(this.TabNoGPS);
            this.DetailsTabs.Tabs.Add(this.TabNoData);
            this.DetailsTabs.Tabs.Add(this.TabPowerFail);
            this.DetailsTabs.Tabs.Add(this.TabJumps);
            this.DetailsTabs.Text = "tabControl1";
            // 
            // tabControlPanel1
            // 
            this.tabControlPanel1.Controls.Add(this.TableOnOff);
            this.tabControlPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel1.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel1.Name = "tabControlPanel1";
            this.tabControlPanel1.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel1.Size = new System.Drawing.Size(457, 183);
            this.tabControlPanel1.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(142)))), ((int)(((byte)(179)))), ((int)(((byte)(231)))));
            this.tabControlPanel1.Style.BackColor2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.tabControlPanel1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel1.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(97)))), ((int)(((byte)(156)))));
            this.tabControlPanel1.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) 
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel1.Style.GradientAngle = 90;
            this.tabControlPanel1.TabIndex = 1;
            this.tabControlPanel1.TabItem = this.TabOnOff;
            // 
            // TableOnOff
            // 
            this.TableOnOff.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColOnOffStart,
            this.ColOnOffStop,
            this.ColOnOffTime});
            this.TableOnOff.ContextMenuStrip = this.contextMenuStrip1;
            this.TableOnOff.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TableOnOff.FullRowSelect = true;
            this.TableOnOff.GridLines = true;
            this.TableOnOff.HideSelection = false;
            this.TableOnOff.Location = new System.Drawing.Point(1, 1);
            this.TableOnOff.MultiSelect = false;
            this.TableOnOff.Name = "TableOnOff";
            this.TableOnOff.Size = new System.Drawing.Size(455, 181);
            this.TableOnOff.TabIndex = 1;
            this.TableOnOff.UseCompatibleStateImageBehavior = false;
            this.TableOnOff.View = System.Windows.Forms.View.Details;
            // 
            // ColOnOffStart
            // 
            this.ColOnOffStart.Text = "Czas start";
            this.ColOnOffStart.Width = 150;
            // 
            // ColOnOffStop
            // 
            this.ColOnOffStop.Text = "Czas stop";
            this.ColOnOffStop.Width = 150;
            // 
            // ColOnOffTime
            // 
            this.ColOnOffTime.Text = "Czas przerwy";
            this.ColOnOffTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ColOnOffTime.Width = 80;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MItemParamsAnalize,
            this.MItemCopyAll,
            this.MItemCopyRow});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(180, 70);
            // 
            // MItemParamsAnalize
            // 
            this.MItemParamsAnalize.Name = "MItemParamsAnalize";
            this.MItemParamsAnalize.Size = new System.Drawing.Size(179, 22);
            this.MItemParamsAnalize.Text = "Analiza parametrów";
            this.MItemParamsAnalize.Click += new System.EventHandler(this.OnMItemParamAnalizeClick);
            // 
            // MItemCopyAll
            // 
            this.MItemCopyAll.Name = "MItemCopyAll";
            this.MItemCopyAll.Size = new System.Drawing.Size(179, 22);
            this.MItemCopyAll.Text = "Kopiuj wszystko";
            this.MItemCopyAll.Click += new System.EventHandler(this.OnMItemCopyAllClick);
            // 
            // MItemCopyRow
            // 
            this.MItemCopyRow.Name = "MItemCopyRow";
            this.MItemCopyRow.Size = new System.Drawing.Size(179, 22);
            this.MItemCopyRow.Text = "Kopiuj wiersz";
            this.MItemCopyRow.Click += new System.EventHandler(this.OnMItemCopyRowClick);
            // 
            // TabOnOff
            // 
            this.TabOnOff.AttachedControl = this.tabControlPanel1;
            this.TabOnOff.Name = "TabOnOff";
            this.TabOnOff.Text = "TabOnOff";
            // 
            // tabControlPanel5
            // 
            this.tabControlPanel5.Controls.Add(this.TableJumps);
            this.tabControlPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel5.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel5.Name = "tabControlPanel5";
            this.tabControlPanel5.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel5.Size = new System.Drawing.Size(457, 183);
            this.tabControlPanel5.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(142)))), ((int)(((byte)(179)))), ((int)(((byte)(231)))));
            this.tabControlPanel5.Style.BackColor2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.tabControlPanel5.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel5.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(97)))), ((int)(((byte)(156)))));
            this.tabControlPanel5.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) 
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel5.Style.GradientAngle = 90;
            this.tabControlPanel5.TabIndex = 5;
            this.tabControlPanel5.TabItem = this.TabJumps;
            // 
            // TableJumps
            // 
            this.TableJumps.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColJumpStart,
            this.ColJumpStop,
            this.ColJumpValue});
            this.TableJumps.ContextMenuStrip = this.contextMenuStrip1;
            this.TableJumps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TableJumps.FullRowSelect = true;
            this.TableJumps.GridLines = true;
            this.TableJumps.HideSelection = false;
            this.TableJumps.Location = new System.Drawing.Point(1, 1);
            this.TableJumps.MultiSelect = false;
            this.TableJumps.Name = "TableJumps";
            this.TableJumps.Size = new System.Drawing.Size(455, 181);
            this.TableJumps.TabIndex = 2;
            this.TableJumps.UseCompatibleStateImageBehavior = false;
            this.TableJumps.View = System.Windows.Forms.View.Details;
            // 
            // ColJumpStart
            // 
            this.ColJumpStart.Text = "Czas start";
            this.ColJumpStart.Width = 150;
            // 
            // ColJumpStop
            // 
            this.ColJumpStop.Text = "Czas stop";
            this.ColJumpStop.Width = 150;
            // 
            // ColJumpValue
            // 
            this.ColJumpValue.Text = "Skok";
            this.ColJumpValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ColJumpValue.Width = 80;
            // 
            // TabJumps
            // 
            this.TabJumps.AttachedControl = this.tabControlPanel5;
            this.TabJumps.Name = "TabJumps";
            this.TabJumps.Text = "TabJumps";
            // 
            // tabControlPanel4
            // 
            this.tabControlPanel4.Controls.Add(this.TablePowerFail);
            this.tabControlPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel4.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel4.Name = "tabControlPanel4";
            this.tabControlPanel4.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel4.Size = new System.Drawing.Size(457, 183);
            this.tabControlPanel4.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(142)))), ((int)(((byte)(179)))), ((int)(((byte)(231)))));
            this.tabControlPanel4.Style.BackColor2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.tabControlPanel4.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel4.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(97)))), ((int)(((byte)(156)))));
            this.tabControlPanel4.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) 
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel4.Style.GradientAngle = 90;
            this.tabControlPanel4.TabIndex = 4;
            this.tabControlPanel4.TabItem = this.TabPowerFail;
            // 
            // TablePowerFail
            // 
            this.TablePowerFail.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColPowerFailStart,
            this.ColPowerFailStop,
            this.ColPowerFailTime});
            this.TablePowerFail.ContextMenuStrip = this.contextMenuStrip1;
            this.TablePowerFail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TablePowerFail.FullRowSelect = true;
            this.TablePowerFail.GridLines = true;
            this.TablePowerFail.HideSelection = false;
            this.TablePowerFail.Location = new System.Drawing.Point(1, 1);
            this.TablePowerFail.MultiSelect = false;
            this.TablePowerFail.Name = "TablePowerFail";
            this.TablePowerFail.Size = new System.Drawing.Size(455, 181);
            this.TablePowerFail.TabIndex = 1;
            this.TablePowerFail.UseCompatibleStateImageBehavior = false;
            this.TablePowerFail.View = System.Windows.Forms.View.Details;
            // 
            // ColPowerFailStart
            // 
            this.ColPowerFailStart.Text = "Czas start";
            this.ColPowerFailStart.Width = 150;
            // 
            // ColPowerFailStop
            // 
            this.ColPowerFailStop.Text = "Czas stop";
            this.ColPowerFailStop.Width = 150;
            // 
            // ColPowerFailTime
            // 
            this.ColPowerFailTime.Text = "Czas przerwy";
            this.ColPowerFailTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ColPowerFailTime.Width = 80;
            // 
            // TabPowerFail
            // 
            this.TabPowerFail.AttachedControl = this.tabControlPanel4;
            this.TabPowerFail.Name = "TabPowerFail";
            this.TabPowerFail.Text = "TabPowerFail";
            // 
            // tabControlPanel3
            // 
            this.tabControlPanel3.Controls.Add(this.TableNoData);
            this.tabControlPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel3.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel3.Name = "tabControlPanel3";
            this.tabControlPanel3.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel3.Size = new System.Drawing.Size(457, 183);
            this.tabControlPanel3.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(142)))), ((int)(((byte)(179)))), ((int)(((byte)(231)))));
            this.tabControlPanel3.Style.BackColor2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.tabControlPanel3.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel3.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(97)))), ((int)(((byte)(156)))));
            this.tabControlPanel3.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) 
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel3.Style.GradientAngle = 90;
            this.tabControlPanel3.TabIndex = 3;
            this.tabControlPanel3.TabItem = this.TabNoData;
            // 
            // TableNoData
            // 
            this.TableNoData.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColNoDataStart,
            this.ColNoDataStop,
            this.ColNoDataTime});
            this.TableNoData.ContextMenuStrip = this.contextMenuStrip1;
            this.TableNoData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TableNoData.FullRowSelect = true;
            this.TableNoData.GridLines = true;
            this.TableNoData.HideSelection = false;
            this.TableNoData.Location = new System.Drawing.Point(1, 1);
            this.TableNoData.MultiSelect = false;
            this.TableNoData.Name = "TableNoData";
            this.TableNoData.Size = new System.Drawing.Size(455, 181);
            this.TableNoData.TabIndex = 1;
            this.TableNoData.UseCompatibleStateImageBehavior = false;
            this.TableNoData.View = System.Windows.Forms.View.Details;
            // 
            // ColNoDataStart
            // 
            this.ColNoDataStart.Text = "Czas start";
            this.ColNoDataStart.Width = 150;
            // 
            // ColNoDataStop
            // 
            this.ColNoDataStop.Text = "Czas stop";
            this.ColNoDataStop.Width = 150;
            // 
            // ColNoDataTime
            // 
            this.ColNoDataTime.Text = "Czas przerwy";
            this.ColNoDataTime.Width = 80;
            // 
            // TabNoData
            // 
            this.TabNoData.AttachedControl = this.tabControlPanel3;
            this.TabNoData.Name = "TabNoData";
            this.TabNoData.Text = "TabNoData";
            // 
            // tabControlPanel2
            // 
            this.tabControlPanel2.Controls.Add(this.TableNoGPS);
            this.tabControlPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel2.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel2.Name = "tabControlPanel2";
            this.tabControlPanel2.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel2.Size = new System.Drawing.Size(457, 183);
            this.tabControlPanel2.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(142)))), ((int)(((byte)(179)))), ((int)(((byte)(231)))));
            this.tabControlPanel2.Style.BackColor2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.tabControlPanel2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel2.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(97)))), ((int)(((byte)(156)))));
            this.tabControlPanel2.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) 
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel2.Style.GradientAngle = 90;
            this.tabControlPanel2.TabIndex = 2;
            this.tabControlPanel2.TabItem = this.TabNoGPS;
            // 
            // TableNoGPS
            // 
            this.TableNoGPS.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColNoGPSStart,
            this.ColNoGPSStop,
            this.ColNoGPSTime});
            this.TableNoGPS.ContextMenuStrip = this.contextMenuStrip1;
            this.TableNoGPS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TableNoGPS.FullRowSelect = true;
            this.TableNoGPS.GridLines = true;
            this.TableNoGPS.HideSelection = false;
            this.TableNoGPS.Location = new System.Drawing.Point(1, 1);
            this.TableNoGPS.MultiSelect = false;
            this.TableNoGPS.Name = "TableNoGPS";
            this.TableNoGPS.Size = new System.Drawing.Size(455, 181);
            this.TableNoGPS.TabIndex = 1;
            this.TableNoGPS.UseCompatibleStateImageBehavior = false;
            this.TableNoGPS.View = System.Windows.Forms.View.Details;
            // 
            // ColNoGPSStart
            // 
            this.ColNoGPSStart.Text = "Czas start";
            this.ColNoGPSStart.Width = 150;
            // 
            // ColNoGPSStop
            // 
            this.ColNoGPSStop.Text = "Czas stop";
            this.ColNoGPSStop.Width = 150;
            // 
            // ColNoGPSTime
            // 
            this.ColNoGPSTime.Text = "Czas przerwy";
            this.ColNoGPSTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ColNoGPSTime.Width = 80;
            // 
            // TabNoGPS
            // 
            this.TabNoGPS.AttachedControl = this.tabControlPanel2;
            this.TabNoGPS.Name = "TabNoGPS";
            this.TabNoGPS.Text = "TabNoGPS";
            // 
            // FRMDevEffContent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(848, 500);
            this.Controls.Add(this.panelEx1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "FRMDevEffContent";
            this.Text = "FRMDevEffContent";
            this.panelEx1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DetailsTabs)).EndInit();
            this.DetailsTabs.ResumeLayout(false);
            this.tabControlPanel1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.tabControlPanel5.ResumeLayout(false);
            this.tabControlPanel4.ResumeLayout(false);
            this.tabControlPanel3.ResumeLayout(false);
            this.tabControlPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        #endregion


    }
}
