/*
 * Shows per-country stays of vehicles and drivers in a read-only grid and opens follow-up reports
 * for a chosen row. SetContent stores the parameters, puts the date range into the header and
 * passes ReportData.MainList to ShowResult, so ReportData must be assigned before SetContent is
 * called. ShowResult rebuilds the grid and sends each CountryItemRow, by its RowType, to a Fill
 * method that also stores the item in the row's Tag. Menu clicks and cell double-clicks go through
 * MenuItem_Click, which reads that Tag in GetParameters to build the target report's parameters.
 * Header clicks sort the rows with RowComparerCountryTable.
 */
namespace Torlafen.UserReports
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Drawing;
    using System.Windows.Forms;
    using Torlafen.Reports;
    using Torlafen.Plugins;
    using Torlafen.Kernel;
    using Torlafen.Maps;
    using Torlafen.DataTypes;
    using Torlafen.LangTools;
    using DevComponents.DotNetBar.Controls;
    using DevComponents.DotNetBar;
    using System.Drawing.Drawing2D;
    using Torlafen.CommonComp;

    public partial class CountryTable : ReportContent, ILocalizable, IFormInitialize
    {
        #region Field

        /// <summary>
        /// Report parameters last passed to SetContent, cast to CountryParamsObj; also read and
        /// written through Params.
        /// </summary>
        private CountryParamsObj mParams;
        /// <summary>
        /// Source rows for the grid; this class only reads it, in SetContent, so it has to be set
        /// from outside through ReportData first.
        /// </summary>
        private CountryDataSet mReportData;

        #endregion

        #region Constructors
        /// <summary>
        /// Konstruktor bezparametryczny - służy do tworzenia prototypu
        /// </summary>
        public CountryTable():base()
        {
            // Header is assigned after InitializeComponent because CountryHead only exists once
            // the designer code has run.
            InitializeComponent();
            this.Header = CountryHead;
            Localize();
        }

        /// <summary>
        /// Konstruktor parametryczny - służy do tworzenia egzamplarza dla określonego raportu bez okna
        /// </summary>
        /// <param name="parent"></param>
        public CountryTable(FBaseDockReport parent) : base(parent, ContentType.Table)
        {
            // The report-bound instance hides both the header label and the whole header, unlike
            // the parameterless one.
            InitializeComponent();
            this.Header = CountryHead;
            CountryHead.ShowLabelName(false);
            CountryHead.HideHeader();
            Localize();
        }
        #endregion

        #region Propertys
        public CountryDataSet ReportData
        {
            get { return mReportData; }
            set { mReportData = value; }
        }

        public CountryParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Prepares the content before data arrives: sets the title, clears the header, moves every
        /// column to programmatic sorting and binds the three menu items to their reports. The call
        /// to SetColumnsTachoVisible(false) at the end hides the four tachograph columns and also
        /// ColWorker.
        /// </summary>
        public override bool InitContent()
        {
            this.Header = CountryHead;
            ReportTitle = LC.Localizer["StdReports.Country_Label"];
            ClearContent();
            SetProgrammaticSort();
            // RSLOT_PO is marked as the default item, so it is shown in bold; MIRep1 is also the
            // item that a cell double-click triggers.
            SetItemMenu(MIRep1, "RSLOT_PO", true);
            SetItemMenu(MIRep2, "RAS_PO", false);
            SetItemMenu(MIRep3, "ASP_PO", false);
            Grid.InitiateExtension();
            this.GridTable = Grid;
            SetColumnsTachoVisible(false);
            return true;
        }

        /// <summary>
        /// Short form with no extra text and no special parameters. The empty string matters,
        /// because the long form reads itemText.Length.
        /// </summary>
        private void SetItemMenu(ToolStripItem item, string report, bool isDefault)
        {
            SetItemMenu(item, report, isDefault, "", null);
        }

        /// <summary>
        /// Binds a menu item to the report form found by name. If no FormInfo is found, the item is
        /// left as the designer made it, with its placeholder text and no MenuItem_Click handler.
        /// </summary>
        private void SetItemMenu(ToolStripItem item, string report, bool isDefault, string itemText, object special)
        {
            FormInfo fi = AGS.GetFormByName(report);
            if (fi == null)
                return;

            item.Text = fi.MenuItemName;
            item.Image = fi.Image;
            item.Tag = fi;
            item.Click += new EventHandler(MenuItem_Click);
            // Any non-empty itemText is appended to the form's menu name, for example a name
            // followed by a suffix.
            if (itemText.Length > 0)
                item.Text += itemText;
            // Tag is replaced here by an ExtraTag that wraps the FormInfo and the special object.
            // MenuItem_Click casts Tag to ExtraTag, so this second assignment must stay after the
            // first.
            ExtraTag tag = new ExtraTag(fi, special);
            item.Tag = tag;
            if (isDefault)
                item.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            else
                item.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
        }

        /// <summary>
        /// Opens the report bound to the clicked item for the selected row. With no selection,
        /// rowIdx stays -1 and GetParameters falls back to the base class.
        /// </summary>
        private void MenuItem_Click(object sender, EventArgs e)
        {
            int rowIdx = -1;

            if (Grid.SelectedRows.Count > 0)
                rowIdx = Grid.SelectedRows[0].Index;
            ToolStripItem item = sender as ToolStripItem;
            if (item == null)
                return;
            if (item.Tag == null)
                return;
            // This is a direct cast, so it relies on SetItemMenu having stored an ExtraTag in
            // every item that uses this handler.
            ExtraTag tag = (ExtraTag)item.Tag;
            FormInfo afi = tag.FormInfo;
            if (afi != null)
            {
                // A null result means the row does not fit this report, for example a title or sum
                // row. The method then returns quietly, before the access check.
                object args = this.GetParameters(afi.UniqName, rowIdx, tag.SpecialParams);
                if (args == null)
                    return;
                if (!AGS.Glob.User.HasAccessToForm(afi))
                {
                    TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"], System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return;
                }
                // Asks the parent report window to close and open the target form, passing this
                // form's IdForm, the target IdForm and the built parameters.
                base.ParentReportForm.FormMessage((Form)base.ParentReportForm, new FormMessageArgs(0, EFormMessageType.CloseFormAndInvoke,
                    ((IFormPlugin)this.ParentForm).Info.IdForm, afi.IdForm, args));
            }
        }

        private void MIMap_Click(object sender, EventArgs e)
        {

        }

        private void MIParams_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Programmatic mode stops the grid from sorting on its own, so header clicks go only
        /// through Grid_ColumnHeaderMouseClick. The designer sets this on some columns only; this
        /// loop covers all of them.
        /// </summary>
        public void SetProgrammaticSort()
        {
            foreach (DataGridViewColumn item in Grid.Columns)
            {
                item.SortMode = DataGridViewColumnSortMode.Programmatic;
            }
        }

        public void FilterData(string txt)
        {

        }
        private void ProgressCol_BeforeCellPaint(object sender, BeforeCellPaintEventArgs e)
        {
            DataGridViewProgressBarXColumn column = sender as DataGridViewProgressBarXColumn;
            if (column != null)
            {
                double perc = column.Value / 10.0;
                column.Text = perc.ToString("F1") + " %";
                column.ColorTable = eProgressBarItemColor.Normal;
            }
        }
        /// <summary>
        /// Runs only when a localizer exists; otherwise the designer text of MainDescName stays.
        /// </summary>
        public override void Localize()
        {
            if (LC.Localizer != null)
            {
                CountryHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
            }
        }

        public override void ClearContent() { CountryHead.ClearContent(); }

        /// <summary>
        /// The cast throws if any other IReportParameters type is passed. Start and stop are shown
        /// in local time, and the main name is cleared on every call.
        /// </summary>
        public override void SetContent(IReportParameters param)
        {
            mParams = (CountryParamsObj)param;

            CountryHead.DateFrom = mParams.DateStart.ToLocalTime();
            CountryHead.DateTo = mParams.DateStop.ToLocalTime();

            CountryHead.MainName = "";
            ShowResult(mReportData.MainList, "");
        }

        /// <summary>
        /// Clears the grid and adds rows in list order, one Fill method per RowType. Rows whose
        /// type matches no case get no grid row at all.
        /// </summary>
        private void ShowResult(List<CountryItemRow> list, string filter)
        {
            Grid.PerformLayout();
            Grid.Rows.Clear();

            foreach (CountryItemRow item in list)
            {
                switch (item.RowType)
                {
                    case ERowType.CountryDetails: FillDataRow(item); break;
                    case ERowType.Single: FillCarRow(item); break;
                    case ERowType.Empty: FillEmptyRow(item); break;
                    case ERowType.CountrySum: FillSumRow(item); break;
                    case ERowType.CountryTitle: FillInfoRow(item); break;
                    case ERowType.WorkerTitle: FillHeader1Row(item); break;
                    default:
                        break;
                }
            }
            Grid.ResumeLayout();
            // Setting a different mode and then FullRowSelect again makes both assignments real
            // changes of SelectionMode, rather than reassigning the value the grid already has.
            Grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.RowHeaderSelect;
            Grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        }

        /// <summary>
        /// Builds a detail row with its own 8.25 pt style in the grid's font family and black text.
        /// Date and time go into separate cells after conversion to local time, so with a +02:00
        /// offset an entry at 22:30 UTC shows the next day's date and 00:30:00.
        /// </summary>
        private void FillDataRow(CountryItemRow item)
        {
            int rIdx = Grid.Rows.Add();
            var row = Grid.Rows[rIdx];
            DataGridViewCellStyle cs = new DataGridViewCellStyle();
            float fontSizeC = 8.25F;
            cs.Font = new System.Drawing.Font(Grid.Font.FontFamily.Name, fontSizeC);

            cs.ForeColor = Color.Black;
            row.DefaultCellStyle = cs;
            Grid.Rows[rIdx].Cells["ColWorker"].Value = item.WorkerName;
            Grid.Rows[rIdx].Cells["ColCar"].Value = item.RowName;
            Grid.Rows[rIdx].Cells["ColCountry"].Value = string.Format("{0} {1}", item.Country, item.CountryCode);
            Grid.Rows[rIdx].Cells["ColCountryInDate"].Value = item.CountryInDate.ToLocalTime().Date.ToString("yyyy-MM-dd");
            Grid.Rows[rIdx].Cells["ColCountryInTime"].Value = item.CountryInDate.ToLocalTime().TimeOfDay.ToString();
            Grid.Rows[rIdx].Cells["ColCountryOutDate"].Value = item.CountryOutDate.ToLocalTime().Date.ToString("yyyy-MM-dd") ;
            Grid.Rows[rIdx].Cells["ColCountryOutTime"].Value = item.CountryOutDate.ToLocalTime().TimeOfDay.ToString();
            Grid.Rows[rIdx].Cells["ColStayTime"].Value = AGS.TimeSpanFormat(item.StayTime, true, false);
            Grid.Rows[rIdx].Cells["ColWorkTime"].Value = AGS.TimeSpanFormat(item.WorkTime, true, false);
            Grid.Rows[rIdx].Cells["ColStopTime"].Value = AGS.TimeSpanFormat(item.StopTime, true, false);
            // Route length uses one decimal, so 123.456 becomes "123.5". A missing value, like a
            // missing tachograph time, leaves the cell empty.
            Grid.Rows[rIdx].Cells["ColRoutesLen"].Value = item.RoutesLen.HasValue ? string.Format("{0:F1}", item.RoutesLen.Value) : "";
            Grid.Rows[rIdx].Cells["ColDriveTimeTacho"].Value = item.TachoTimeDrive.HasValue ? AGS.TimeSpanFormat(item.TachoTimeDrive.Value, true) : "";
            Grid.Rows[rIdx].Cells["ColRedyTacho"].Value = item.TachoTimeReady.HasValue ? AGS.TimeSpanFormat(item.TachoTimeReady.Value, true) : "";
            Grid.Rows[rIdx].Cells["ColRestTacho"].Value = item.TachoTimeRest.HasValue ? AGS.TimeSpanFormat(item.TachoTimeRest.Value, true) : "";
            Grid.Rows[rIdx].Cells["ColWorkTacho"].Value = item.TachoTimeWork.HasValue ? AGS.TimeSpanFormat(item.TachoTimeWork.Value, true) : "";
            Grid.Rows[rIdx].Cells["ColInLocalize"].Value = item.BordeaPoints;
            // The item kept in Tag is what GetParameters and Grid_CellPainting read later.
            Grid.Rows[rIdx].Tag = item;

        }
        /// <summary>
        /// Builds a vehicle row in the sum color at 20 px. Entry and exit are written as full local
        /// date-time strings in the date cells only, so the time cells stay blank.
        /// </summary>
        private void FillCarRow(CountryItemRow item)
        {
            int rIdx = Grid.Rows.Add();
            var row = Grid.Rows[rIdx];
            DataGridViewCellStyle cs = new DataGridViewCellStyle();
            float fontSizeC = 8.25F;
            cs.Font = new System.Drawing.Font(Grid.Font.FontFamily.Name, fontSizeC);

            cs.BackColor = AGS.Const.SumRowReportTableColor; 
            row.DefaultCellStyle = cs;
            row.Height = 20;
            Grid.Rows[rIdx].Cells["ColWorker"].Value = item.WorkerName;
            Grid.Rows[rIdx].Cells["ColCar"].Value = item.RowName;
            Grid.Rows[rIdx].Cells["ColCountry"].Value = string.Format("{0} {1}",item.Country, item.CountryCode);
            Grid.Rows[rIdx].Cells["ColCountryInDate"].Value = item.CountryInDate.ToLocalTime().ToString();
            Grid.Rows[rIdx].Cells["ColCountryOutDate"].Value = item.CountryOutDate.ToLocalTime().ToString();
            Grid.Rows[rIdx].Cells["ColStayTime"].Value = AGS.TimeSpanFormat(item.StayTime, true, false);
            Grid.Rows[rIdx].Cells["ColWorkTime"].Value = AGS.TimeSpanFormat(item.WorkTime, true, false);
            Grid.Rows[rIdx].Cells["ColStopTime"].Value = AGS.TimeSpanFormat(item.StopTime, true, false);
            Grid.Rows[rIdx].Cells["ColRoutesLen"].Value = item.RoutesLen.HasValue ? string.Format("{0:F1}", item.RoutesLen.Value) : "";
            Grid.Rows[rIdx].Cells["ColDriveTimeTacho"].Value = item.TachoTimeDrive.HasValue ? AGS.TimeSpanFormat(item.TachoTimeDrive.Value, true) : "";
            Grid.Rows[rIdx].Cells["ColRedyTacho"].Value = item.TachoTimeReady.HasValue ? AGS.TimeSpanFormat(item.TachoTimeReady.Value, true) : "";
            Grid.Rows[rIdx].Cells["ColRestTacho"].Value = item.TachoTimeRest.HasValue ? AGS.TimeSpanFormat(item.TachoTimeRest.Value, true) : "";
            Grid.Rows[rIdx].Cells["ColWorkTacho"].Value = item.TachoTimeWork.HasValue ? AGS.TimeSpanFormat(item.TachoTimeWork.Value, true) : "";
            Grid.Rows[rIdx].Cells["ColInLocalize"].Value = item.BordeaPoints;
            Grid.Rows[rIdx].Tag = item;
        }

        /// <summary>
        /// Builds a country total row. The worker and date cells are blank, and the car cell is
        /// right-aligned so its label sits next to the country column.
        /// </summary>
        private void FillSumRow(CountryItemRow item)
        {
            int rIdx = Grid.Rows.Add();
            var row = Grid.Rows[rIdx]; 
            DataGridViewCellStyle cs = new DataGridViewCellStyle();
            cs.BackColor = AGS.Const.SumRowReportTableColor; 
            float fontSizeC = 8.25F;
            cs.Font = new System.Drawing.Font(Grid.Font.FontFamily.Name, fontSizeC);
            row.DefaultCellStyle = cs;
            Grid.Rows[rIdx].Cells["ColCar"].Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            row.Height = 20;
            Grid.Rows[rIdx].Cells["ColWorker"].Value = "";
            Grid.Rows[rIdx].Cells["ColCar"].Value = item.RowName;
            Grid.Rows[rIdx].Cells["ColCountry"].Value = string.Format("{0} {1}", item.Country, item.CountryCode); 
            Grid.Rows[rIdx].Cells["ColCountryInDate"].Value = "";
            Grid.Rows[rIdx].Cells["ColCountryOutDate"].Value = "";
            Grid.Rows[rIdx].Cells["ColStayTime"].Value = AGS.TimeSpanFormat(item.StayTime, true, false);
            Grid.Rows[rIdx].Cells["ColWorkTime"].Value = AGS.TimeSpanFormat(item.WorkTime, true, false);
            Grid.Rows[rIdx].Cells["ColStopTime"].Value = AGS.TimeSpanFormat(item.StopTime, true, false);
            Grid.Rows[rIdx].Cells["ColRoutesLen"].Value = item.RoutesLen.HasValue ? string.Format("{0:F1}", item.RoutesLen.Value) : "";
            Grid.Rows[rIdx].Cells["ColDriveTimeTacho"].Value = item.TachoTimeDrive.HasValue ? AGS.TimeSpanFormat(item.TachoTimeDrive.Value, true) : "";
            Grid.Rows[rIdx].Cells["ColRedyTacho"].Value = item.TachoTimeReady.HasValue ? AGS.TimeSpanFormat(item.TachoTimeReady.Value, true) : "";
            Grid.Rows[rIdx].Cells["ColRestTacho"].Value = item.TachoTimeRest.HasValue ? AGS.TimeSpanFormat(item.TachoTimeRest.Value, true) : "";
            Grid.Rows[rIdx].Cells["ColWorkTacho"].Value = item.TachoTimeWork.HasValue ? AGS.TimeSpanFormat(item.TachoTimeWork.Value, true) : "";
            Grid.Rows[rIdx].Cells["ColInLocalize"].Value = item.BordeaPoints;
            Grid.Rows[rIdx].Tag = item;
        }
        private int GetRowHeight(int linesCnt)
        {
            switch (linesCnt)
            {
                case 1: return 20;
                case 2: return 30;
                case 3: return 40;
                case 4: return 50;
                case 5: return 60;
                case 6: return 60;
            }

            return 20;
        }

        /// <summary>
        /// Builds a country title row in bold 7 pt on the info color, filling only the worker and
        /// car cells. The car cell has its own style with a red selection background.
        /// Grid_CellPainting removes the side borders of these rows.
        /// </summary>
        private void FillInfoRow(CountryItemRow item)
        {
            int rIdx = Grid.Rows.Add();
            var row = Grid.Rows[rIdx];
            DataGridViewCellStyle rs = new DataGridViewCellStyle();
            rs.BackColor = AGS.Const.InfoRowReportTableColor;
            rs.Font = new System.Drawing.Font(Grid.Font.FontFamily.Name, 7.0F, FontStyle.Bold);
            row.DefaultCellStyle = rs;
            DataGridViewCellStyle cs = new DataGridViewCellStyle();
            cs.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cs.Format = "F2";
            cs.SelectionBackColor = Color.Red;
            row.Cells["ColCar"].Style = cs;
            Grid.Rows[rIdx].Cells["ColWorker"].Value = item.WorkerName;
            Grid.Rows[rIdx].Cells["ColCar"].Value = item.RowName;

            Grid.Rows[rIdx].Tag = item;
        }

        /// <summary>
        /// Builds a worker title row like FillInfoRow, but with text only in ColWorker. While
        /// InitContent leaves that column hidden, these rows show no text.
        /// </summary>
        private void FillHeader1Row(CountryItemRow item)
        {
            int rIdx = Grid.Rows.Add();
            var row = Grid.Rows[rIdx];
            DataGridViewCellStyle rs = new DataGridViewCellStyle();
            rs.BackColor = AGS.Const.InfoRowReportTableColor;
            rs.Font = new System.Drawing.Font(Grid.Font.FontFamily.Name, 7.0F, FontStyle.Bold);
            row.DefaultCellStyle = rs;
            DataGridViewCellStyle cs = new DataGridViewCellStyle();
            cs.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cs.Format = "F2";
            cs.SelectionBackColor = Color.Red;
            row.Cells["ColWorker"].Style = cs;
            Grid.Rows[rIdx].Cells["ColWorker"].Value = item.WorkerName;

            Grid.Rows[rIdx].Tag = item;
        }
        /// <summary>
        /// Adds a blank spacer row. It still gets a Tag so Grid_CellPainting can remove its side
        /// borders.
        /// </summary>
        private void FillEmptyRow(CountryItemRow item)
        {
            int rIdx = Grid.Rows.Add();
            Grid.Rows[rIdx].Tag = item;
        }
        /// <summary>
        /// Builds parameters for the report named by symbol from the row at index. The direct (int)
        /// cast needs a boxed int. For -1 the base class decides; for rows with no CountryItemRow,
        /// non-detail rows or unknown symbols the result is null.
        /// </summary>
        public object GetParameters(string symbol, object index, object special)
        {

            if ((int)index == -1) return base.GetParameters(symbol, index);

            CountryItemRow item = Grid.Rows[(int)index].Tag as CountryItemRow;
            if (item == null)
                return null;
            if (symbol == "RSLOT_PO")
            {
                if (item == null || item.RowType != ERowType.CountryDetails)
                    return null;
                RslotPoParamsObj pars = new RslotPoParamsObj();
                // RSLOT_PO starts at the exact entry moment, while ASP_PO and RAS_PO start at
                // midnight of the entry day.
                pars.DateStart = item.CountryInDate.ToUniversalTime();

                // The stop is the last second of the exit day, so an exit at 14:20 gives 23:59:59
                // of that day before the conversion to universal time.
                pars.DateStop = item.CountryOutDate.Date.AddDays(1).AddSeconds(-1).ToUniversalTime();
                pars.MOID = item.IdMo;
                pars.VehicleName = item.MoName;
                return pars;
            }
            if (symbol == "ASP_PO")
            {
                if (item == null || item.RowType != ERowType.CountryDetails)
                    return null;
                AspPoParamsObj pars = new AspPoParamsObj()
                {
                    MOID = item.IdMo,
                    VehicleName = item.MoName,
                    DateStart = item.CountryInDate.Date.ToUniversalTime(),
                    DateStop = item.CountryOutDate.Date.AddDays(1).AddSeconds(-1).ToUniversalTime()
                };

                // Without a parameter cache there is nothing to choose from, so null is returned
                // and MenuItem_Click stops quietly.
                ParametersCache pc = AGS.CacheMgr.GetCache(CardFiles.Parameter) as ParametersCache;
                if (pc == null)
                    return null;

                pars.ParamList = new List<ParameterObjExt>();

                // Keeps only this vehicle's parameters: both temperature types, plus CAN
                // parameters whose upper-cased name contains "LPG" or "PB".
                foreach (ParameterObj po in pc.Items)
                {
                    if (po.IdMObject == pars.MOID)
                    {
                        if (po.ParamType == ParamTypes.Temperature || po.ParamType == ParamTypes.Temperature2)
                            pars.ParamList.Add(new ParameterObjExt(po));
                        if (po.ParamType == ParamTypes.Can)
                        {
                            if (po.Name.ToUpper().Contains("LPG") || po.Name.ToUpper().Contains("PB"))
                                pars.ParamList.Add(new ParameterObjExt(po));
                        }
                    }

                }
                // Called only after the list is complete, so the initialization sees every chosen
                // parameter.
                pars.InitializeParamsLst();
                return pars;
            }

            if (symbol == "RAS_PO")
            {
                if (item == null || item.RowType != ERowType.CountryDetails)
                    return null;
                RasPoParamsObj pars = new RasPoParamsObj()
                {
                    MOID = item.IdMo,
                    VehicleName = item.MoName,
                    DateStart = item.CountryInDate.Date.ToUniversalTime(),
                    DateStop = item.CountryOutDate.Date.AddDays(1).AddSeconds(-1).ToUniversalTime()
                };

                // The list is created before the cache check, but a missing cache still makes the
                // whole result null.
                pars.Alarms = new List<AlarmTypeObj>();

                AlarmTypeCache pc = AGS.CacheMgr.GetCache(CardFiles.AlarmType) as AlarmTypeCache;
                if (pc == null)
                    return null;

                // Alarm types are chosen by name alone, any type with "LPG" in its upper-cased
                // name, and are not filtered by MOID.
                foreach (AlarmTypeObj po in pc.Items)
                {
                    if (po.Name.ToUpper().Contains("LPG"))
                        pars.Alarms.Add(po);

                }
                return pars;
            }

            return null;
        }
        /// <summary>
        /// Always runs the MIRep1 report. It uses the selected row, not the row index from the
        /// event arguments.
        /// </summary>
        private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            MenuItem_Click(MIRep1, null);
        }

        /// <summary>
        /// Besides the four tachograph columns, this also shows or hides ColWorker.
        /// </summary>
        public void SetColumnsTachoVisible(bool isVisible)
        {
            ColDriveTimeTacho.Visible = isVisible;
            ColWorkTacho.Visible = isVisible;            
            ColRestTacho.Visible = isVisible;
            ColRedyTacho.Visible = isVisible;
            ColWorker.Visible = isVisible;
        }

        /// <summary>
        /// Cycles the clicked column's glyph None→Ascending→Descending→Ascending, resets every
        /// other column to None and sorts with a comparer given that direction and column. The
        /// new-row setting is switched back to false once the sort is done.
        /// </summary>
        private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            Grid.AllowUserToAddRows = true;
            DataGridViewColumn curCol = Grid.Columns[e.ColumnIndex];

            SortOrder curSort = curCol.HeaderCell.SortGlyphDirection;
            switch (curSort)
            {
                case SortOrder.None:
                    curCol.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    break;
                case SortOrder.Ascending:
                    curCol.HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    break;
                case SortOrder.Descending:
                    curCol.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    break;
                default:
                    curCol.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    break;
            }
            foreach (DataGridViewColumn colOrg in Grid.Columns)
                if (!colOrg.Name.Equals(curCol.Name))
                    colOrg.HeaderCell.SortGlyphDirection = SortOrder.None;

            Grid.Sort(new RowComparerCountryTable(curCol.HeaderCell.SortGlyphDirection, curCol));
            Grid.AllowUserToAddRows = false;
        }

        /// <summary>
        /// The range check skips header cells, whose RowIndex is -1. Title and empty rows lose
        /// their left and right cell borders, so each is drawn as one unbroken band.
        /// </summary>
        private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex >= 0 && e.RowIndex < Grid.Rows.Count)
            {
                CountryItemRow item = Grid.Rows[e.RowIndex].Tag as CountryItemRow;
                if (item != null)
                {
                    if (item.RowType == ERowType.CountryTitle)
                    {
                        e.AdvancedBorderStyle.Right = System.Windows.Forms.DataGridViewAdvancedCellBorderStyle.None;
                        e.AdvancedBorderStyle.Left = System.Windows.Forms.DataGridViewAdvancedCellBorderStyle.None;
                    }
                    if (item.RowType == ERowType.Empty)
                    {
                        e.AdvancedBorderStyle.Right = System.Windows.Forms.DataGridViewAdvancedCellBorderStyle.None;
                        e.AdvancedBorderStyle.Left = System.Windows.Forms.DataGridViewAdvancedCellBorderStyle.None;
                    }
                }
            }
        }

        #endregion
    }
}
