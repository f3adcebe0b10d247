/*
 * Shows a fuel and work-time report in a grid. SetContent takes an RpaParamsObj and puts its dates
 * in the header. ShowResult then walks mReportData.MainList and, by RowType, sends each RpaItemRow
 * to a Fill method that adds one styled row and stores the item in the row's Tag. Those Tags are
 * the state the other handlers share: context-menu clicks and double clicks turn the selected
 * row's Tag into parameters for another form, GoToDetails scans Tags to scroll, and CellPainting
 * reads them to drop side borders. InitContent must run first to wire the menu items, and
 * ReportData must be assigned before SetContent.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar.Rendering;

using Torlafen.Reports;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using System.Linq;
using DevComponents.DotNetBar.ScrollBar;
using Torlafen.Maps;
using Torlafen.MapControl;


namespace Torlafen.UserReports
{
    /// <summary>
    /// Raport dobowy. (Wykres, tabela)
    /// </summary>
    public partial class RpaTable : ReportContent, IFormInitialize, ILocalizable
    {
        /// <summary>
        /// Set only through the ReportData property. SetContent reads MainList from it directly, so
        /// a null value throws there.
        /// </summary>
        private RpaDataSet mReportData;           // Dane raportu
        /// <summary>
        /// Assigned in SetContent by casting the incoming parameters. ShowResult reads its dates,
        /// GoToDetails reads DailyRep, and SetReportTitle reads SelParams, tolerating null.
        /// </summary>
        private RpaParamsObj mParams;             // Parametry

        /// <summary>
        /// RpaTable
        /// </summary>
        public RpaTable()
        {
            InitializeComponent();
            // RpaHead exists only after InitializeComponent, so Header can be bound only after
            // that call.
            Header = RpaHead;
            // Replaces the header's designer text when a localizer is available.
            Localize();
        }

        /// <summary>
        /// RpaTable
        /// </summary>
        /// <param name="parent"></param>
        public RpaTable(FBaseDockReport parent)
            : base(parent, ContentType.Layout)
        {
            InitializeComponent();
            Header = RpaHead;
            // In the docked layout variant the header's label name and header band are hidden.
            RpaHead.ShowLabelName(false);
            RpaHead.HideHeader();
            Localize();
        }

        /// <summary>
        /// InitContent
        /// </summary>
        /// <returns></returns>
        public override bool InitContent()
        {
            Header = RpaHead;
            // At this point mParams may still be null, in which case the title is just the
            // localized label.
            SetReportTitle();
            ClearContent();
            SetProgrammaticSort();
            // MIRep1 is the default action, shown in bold, and Grid_CellDoubleClick falls back to
            // it. Any item whose form name AGS.GetFormByName cannot resolve keeps its designer
            // text and gets no click handler.
            SetItemMenu(MIRep1, "ASP_PO", true);
            SetItemMenu(MIRep2, "RSLOT_PO", false);
            SetItemMenu(MIRep3, "FCardCars", false);
            SetItemMenu(MIRep4, "FormReportsMap", false);
            Grid.InitiateExtension();
            // The grid becomes usable by the base class only after its extension has been
            // initiated.
            GridTable = Grid;
            return true;
        }

        /// <summary>
        /// Ustawia element menu
        /// </summary>
        /// <param name="item">Element</param>
        /// <param name="report">Nazwa raportu.</param>
        /// <param name="isDefault">Czy domyślne działanie.</param>
        /// <param name="itemText">Tekst dodatkowy.</param>
        /// <param name="special">Specialne parametry.</param>
        private void SetItemMenu(ToolStripItem item, string report, bool isDefault, string itemText, object special)
        {
            FormInfo info = AGS.GetFormByName(report);
            // An unknown form name leaves the item untouched, so clicking it does nothing.
            if (info == null)
                return;
            item.Text = info.MenuItemName;
            item.Image = info.Image;
            // This FormInfo Tag is temporary. It is replaced below by an ExtraTag, which is the
            // type MenuItem_Click casts to.
            item.Tag = info;
            item.Click += MenuItem_Click;
            // itemText must not be null. The short overload passes an empty string, so no suffix
            // is appended.
            if (itemText.Length > 0)
                item.Text += itemText;
            var et = new ExtraTag(info, special);
            // Pairs the form info with the special parameters, which GetParameters later receives
            // as its special argument.
            item.Tag = et;
            if (isDefault)
            {
                // Bold marks the default action, the one a double click runs on rows that are not
                // vehicle summaries.
                item.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            }
            else
            {
                item.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            }
        }

        /// <summary>
        /// Ustawia element menu
        /// </summary>
        /// <param name="item">Element</param>
        /// <param name="report">Nazwa raportu.</param>
        /// <param name="isDefault">Czy domyślne działanie.</param>
        private void SetItemMenu(ToolStripItem item, string report, bool isDefault)
        {
            // Uses no text suffix and no special parameters.
            SetItemMenu(item, report, isDefault, "", null);
        }

        /// <summary>
        /// Obsługa kliknięcia w element menu
        /// </summary>
        private void MenuItem_Click(object sender, EventArgs e)
        {
            // Stays -1 when no row is selected, and GetParameters then defers to the base
            // implementation.
            int idx = -1;
            if (Grid.SelectedRows.Count > 0)
                idx = Grid.SelectedRows[0].Index;

            ToolStripItem item = sender as ToolStripItem;
            if (item == null)
                return;
            if (item.Tag == null)
                return;

            // Direct cast: SetItemMenu always leaves an ExtraTag in the Tag of every item it
            // wires.
            ExtraTag et = (ExtraTag)item.Tag;
            var info = et.FormInfo;
            if (info != null)
            {
                // Parameters are built before the access check. A null result means the selected
                // row does not suit the target form, for example a non-day row for RSLOT_PO, so
                // the click is silently ignored.
                var param = GetParameters(info.UniqName, idx, et.SpecialParams);
                if (param == null)
                    return;
                if (AGS.Glob.User.HasAccessToForm(info) == false)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    return;
                }
                // Asks the parent report form to open the target form. The ids of the hosting
                // plugin form and of the target form travel with the built parameters.
                ParentReportForm.FormMessage(ParentReportForm, new FormMessageArgs(0, EFormMessageType.RunForm, ((IFormPlugin)(object)ParentForm).Info.IdForm, info.IdForm, param));
            }
        }

        /// <summary>
        /// Ustawia programowe sortowanie.
        /// </summary>
        public void SetProgrammaticSort()
        {
            // Keeps the grid's built-in sort from running on header clicks, so
            // Grid_ColumnHeaderMouseClick alone orders rows through its comparer.
            foreach (DataGridViewColumn column in Grid.Columns)
            {
                column.SortMode = DataGridViewColumnSortMode.Programmatic;
            }
        }

        /// <summary>
        /// FilterData
        /// </summary>
        /// <param name="txt"></param>
        public void FilterData(string txt)
        {

        }

        private void ProgressCol_BeforeCellPaint(object sender, BeforeCellPaintEventArgs e)
        {
            DataGridViewProgressBarXColumn bar = sender as DataGridViewProgressBarXColumn;
            if (bar != null)
            {
                // The bar value is read as tenths of a percent: a value of 457 becomes 45.7 and is
                // shown as "45.7 %".
                double val = bar.Value / (double)10;
                bar.Text = val.ToString("F1") + " %";
                bar.ColorTable = eProgressBarItemColor.Normal;
            }
        }

        /// <summary>
        /// Localize
        /// </summary>
        public override void Localize()
        {
            if (LC.Localizer != null)
            {
                // Without a localizer the header keeps the designer text for the main description.
                RpaHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
            }
        }

        /// <summary>
        /// Czyści tytuły i tabelę.
        /// </summary>
        public override void ClearContent()
        {
            // Clears only the header. Grid rows are cleared each time ShowResult rebuilds them.
            RpaHead.ClearContent();
        }

        /// <summary>
        /// Ustawia parametry raportu i wypełnia raport
        /// </summary>
        /// <param name="param"></param>
        public override void SetContent(IReportParameters param)
        {
            // The cast requires an RpaParamsObj; any other IReportParameters throws
            // InvalidCastException. Dates are converted to local time for display.
            mParams = (RpaParamsObj)param;
            RpaHead.DateFrom = mParams.DateStart.ToLocalTime();
            RpaHead.DateTo = mParams.DateStop.ToLocalTime();
            RpaHead.MainName = "";

            // The grid is rebuilt from the current report data with an empty name filter.
            ShowResult(mReportData.MainList, "");
            // Runs after ShowResult, so its label-plus-SelParams title replaces the dated title
            // that ShowResult set.
            SetReportTitle();
        }

        /// <summary>
        /// Wypełnia kontrolki danymi
        /// </summary>
        /// <param name="list">Lista danych</param>
        /// <param name="filter">Filtr nazwy samochodu</param>
        private void ShowResult(List<RpaItemRow> list, string filter)
        {
            // The dates are formatted day-month-year with dashes, giving a title of the form
            // "label  od 01-02-2023 do 28-02-2023".
            const string tmpl = "{0}  od {1} do {2}";
            string title = LC.Localizer["UserReports.RPA_Label"];
            string dateFrom = mParams.DateStart.ToLocalTime().ToString("dd-MM-yyyy");
            string dateTo = mParams.DateStop.ToLocalTime().ToString("dd-MM-yyyy");
            ReportTitle = string.Format(tmpl, title, dateFrom, dateTo);

            Grid.PerformLayout();
            // Every call starts from an empty grid, so the row order always equals the order of
            // the list.
            Grid.Rows.Clear();

            foreach (var item in list)
            {
                // A row type matching none of these cases adds no grid row at all.
                switch (item.RowType)
                {
                    case ERowType.RowTypeDay:
                        FillDataRow(item);
                        break;
                    case ERowType.RowTypeOneCar:
                        FillCarRow(item);
                        break;
                    case ERowType.RowTypeEmpty:
                        FillEmptyRow(item);
                        break;
                    case ERowType.SumRow:
                        FillSumRow(item);
                        break;
                    case ERowType.RowTypeOneCarDailyCaption:
                        FillInfoRow(item);
                        break;
                }
            }

            Grid.ResumeLayout();

            // The two mode switches make the grid reapply full-row selection to the freshly built
            // rows.
            Grid.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect; //podswietlenie tez starej komorki
            Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        /// <summary>
        /// Wypełnia wiersz danymi  dla pojedynczego postoju i biegu.
        /// </summary>
        /// <param name="item">Wiersz danych</param>
        private void FillDataRow(RpaItemRow item)
        {
            // Day rows reuse the columns for other data. The org-unit column shows the weekday and
            // date of the first run, the name column shows the first-run time, and the
            // fuel-measure column shows the last-stop time.
            int idx = Grid.Rows.Add();
            DataGridViewRow row = Grid.Rows[idx];
            DataGridViewCellStyle tmpStyle = new DataGridViewCellStyle();
            const float gS = 8.25F;
            tmpStyle.Font = new Font(Grid.Font.FontFamily.Name, gS);
            tmpStyle.ForeColor = Color.Black;
            row.DefaultCellStyle = tmpStyle;

            Grid.Rows[idx].Cells["ColOrgUnit"].Value = item.FirstRun == null ? "" : item.FirstRun.Value.ToLocalTime().ToString("ddd dd.MM.yyyy");
            Grid.Rows[idx].Cells["ColCar"].Value = item.FirstRun == null ? "" : item.FirstRun.Value.ToLocalTime().ToString("HH:mm");
            Grid.Rows[idx].Cells["ColFuelMeasureType"].Value = item.LastStop == null ? "" : item.LastStop.Value.ToLocalTime().ToString("HH:mm");
            // A null value leaves the cell empty. Otherwise the value gets one decimal plus the
            // unit: 1234.56 with unit "km" shows as "1234.6 km", using the current culture's
            // decimal separator.
            Grid.Rows[idx].Cells["ColOdometerStart"].Value = item.OdometerStart == null ? "" : string.Format("{0:F1} {1}", item.OdometerStart.Value, item.OdometerUnit);
            Grid.Rows[idx].Cells["ColOdometerStop"].Value = item.OdometerStop == null ? "" : string.Format("{0:F1} {1}", item.OdometerStop.Value, item.OdometerUnit);
            Grid.Rows[idx].Cells["ColWorkTime"].Value = item.WorkTime == null ? "" : AGS.TimeSpanFormat(item.WorkTime.Value, false, false);
            Grid.Rows[idx].Cells["ColWorkTimeEngine"].Value = item.WorkTimeEngine == null ? "" : AGS.TimeSpanFormat(item.WorkTimeEngine.Value, false, false);
            Grid.Rows[idx].Cells["ColStopTime"].Value = item.StopTime == null ? "" : AGS.TimeSpanFormat(item.StopTime.Value, false, false);
            Grid.Rows[idx].Cells["ColFuelUsageNorm"].Value = item.FuelUsageNorm == null ? "" : string.Format("{0:F1}", item.FuelUsageNorm.Value);
            Grid.Rows[idx].Cells["ColFuelUsageByNorm"].Value = item.FuelUsageByNorm == null ? "" : string.Format("{0:F1}", item.FuelUsageByNorm.Value);
            Grid.Rows[idx].Cells["ColFuelUsage"].Value = item.FuelUsage == null ? "" : string.Format("{0:F1}", item.FuelUsage.Value);
            Grid.Rows[idx].Cells["ColFuelUsageAvg"].Value = item.FuelUsageAvg == null ? "" : string.Format("{0:F1}", item.FuelUsageAvg.Value);
            // The Tag links the grid row back to its data for menus, double clicks, painting and
            // GoToDetails.
            Grid.Rows[idx].Tag = item;
        }

        /// <summary>
        /// Wypełnia wiersz danymi  podsumowującymi dla jednej jednostki.
        /// </summary>
        /// <param name="item">Wiersz danych</param>
        private void FillCarRow(RpaItemRow item)
        {
            // Vehicle summary row with the summary colour and a fixed 20 px height. Unlike day
            // rows, it shows WorkTimeSum and StopTimeSum in the time columns, while the engine
            // time still comes from WorkTimeEngine.
            int idx = Grid.Rows.Add();
            DataGridViewRow row = Grid.Rows[idx];
            DataGridViewCellStyle tmpStyle = new DataGridViewCellStyle();
            const float gS = 8.25F;
            tmpStyle.Font = new Font(Grid.Font.FontFamily.Name, gS);
            tmpStyle.BackColor = AGS.Const.SumRowReportTableColor;
            row.DefaultCellStyle = tmpStyle;
            row.Height = 20;
            Grid.Rows[idx].Cells["ColOrgUnit"].Value = item.OrgUnitName;
            Grid.Rows[idx].Cells["ColCar"].Value = item.RowName;
            Grid.Rows[idx].Cells["ColFuelMeasureType"].Value = item.FuelMeasureTypeStr;
            Grid.Rows[idx].Cells["ColOdometerStart"].Value = item.OdometerStart == null ? "" : string.Format("{0:F1} {1}", item.OdometerStart.Value, item.OdometerUnit);
            Grid.Rows[idx].Cells["ColOdometerStop"].Value = item.OdometerStop == null ? "" : string.Format("{0:F1} {1}", item.OdometerStop.Value, item.OdometerUnit);
            Grid.Rows[idx].Cells["ColWorkTime"].Value = item.WorkTimeSum == null ? "" : AGS.TimeSpanFormat(item.WorkTimeSum.Value, false, false);
            Grid.Rows[idx].Cells["ColWorkTimeEngine"].Value = item.WorkTimeEngine == null ? "" : AGS.TimeSpanFormat(item.WorkTimeEngine.Value, false, false);
            Grid.Rows[idx].Cells["ColStopTime"].Value = item.StopTimeSum == null ? "" : AGS.TimeSpanFormat(item.StopTimeSum.Value, false, false);
            Grid.Rows[idx].Cells["ColFuelUsageNorm"].Value = item.FuelUsageNorm == null ? "" : string.Format("{0:F1}", item.FuelUsageNorm.Value);
            Grid.Rows[idx].Cells["ColFuelUsageByNorm"].Value = item.FuelUsageByNorm == null ? "" : string.Format("{0:F1}", item.FuelUsageByNorm.Value);
            Grid.Rows[idx].Cells["ColFuelUsage"].Value = item.FuelUsage == null ? "" : string.Format("{0:F1}", item.FuelUsage.Value);
            Grid.Rows[idx].Cells["ColFuelUsageAvg"].Value = item.FuelUsageAvg == null ? "" : string.Format("{0:F1}", item.FuelUsageAvg.Value);
            Grid.Rows[idx].Tag = item;
        }

        /// <summary>
        /// Wypełnia wiersz danymi  podsumowującymi dla wszystkich jednostek.
        /// </summary>
        /// <param name="item">Wiersz danych</param>
        private void FillSumRow(RpaItemRow item)
        {
            // Fills the same fields as a vehicle summary row, but the font is a bold copy of the
            // grid font rather than a fixed 8.25 pt face.
            int idx = Grid.Rows.Add();
            DataGridViewRow row = Grid.Rows[idx];
            DataGridViewCellStyle tmpStyle = new DataGridViewCellStyle();
            tmpStyle.BackColor = AGS.Const.SumRowReportTableColor;
            tmpStyle.Font = new Font(Grid.Font, FontStyle.Bold);
            row.DefaultCellStyle = tmpStyle;
            row.Height = 20;
            Grid.Rows[idx].Cells["ColOrgUnit"].Value = item.OrgUnitName;
            Grid.Rows[idx].Cells["ColCar"].Value = item.RowName;
            Grid.Rows[idx].Cells["ColFuelMeasureType"].Value = item.FuelMeasureTypeStr;
            Grid.Rows[idx].Cells["ColOdometerStart"].Value = item.OdometerStart == null ? "" : string.Format("{0:F1} {1}", item.OdometerStart.Value, item.OdometerUnit);
            Grid.Rows[idx].Cells["ColOdometerStop"].Value = item.OdometerStop == null ? "" : string.Format("{0:F1} {1}", item.OdometerStop.Value, item.OdometerUnit);
            Grid.Rows[idx].Cells["ColWorkTime"].Value = item.WorkTimeSum == null ? "" : AGS.TimeSpanFormat(item.WorkTimeSum.Value, false, false);
            Grid.Rows[idx].Cells["ColWorkTimeEngine"].Value = item.WorkTimeEngine == null ? "" : AGS.TimeSpanFormat(item.WorkTimeEngine.Value, false, false);
            Grid.Rows[idx].Cells["ColStopTime"].Value = item.StopTimeSum == null ? "" : AGS.TimeSpanFormat(item.StopTimeSum.Value, false, false);
            Grid.Rows[idx].Cells["ColFuelUsageNorm"].Value = item.FuelUsageNorm == null ? "" : string.Format("{0:F1}", item.FuelUsageNorm.Value);
            Grid.Rows[idx].Cells["ColFuelUsageByNorm"].Value = item.FuelUsageByNorm == null ? "" : string.Format("{0:F1}", item.FuelUsageByNorm.Value);
            Grid.Rows[idx].Cells["ColFuelUsage"].Value = item.FuelUsage == null ? "" : string.Format("{0:F1}", item.FuelUsage.Value);
            Grid.Rows[idx].Cells["ColFuelUsageAvg"].Value = item.FuelUsageAvg == null ? "" : string.Format("{0:F1}", item.FuelUsageAvg.Value);
            Grid.Rows[idx].Tag = item;
        }

        /// <summary>
        /// Zwraca wysokość wiersza/poziomy
        /// </summary>
        /// <param name="linesCnt">Ilość linii tekstu</param>
        /// <returns>Wysokość w pikselach</returns>
        private int GetRowHeight(int linesCnt)
        {
            // Height is 10 px per text line plus 10 px: 1 line gives 20 and 3 lines give 40. Six
            // lines are capped at 60, and any other count, including 0 or a negative one, gives
            // 20.
            switch (linesCnt)
            {
                case 1:
                    return 20;
                case 2:
                    return 30;
                case 3:
                    return 40;
                case 4:
                    return 50;
                case 5:
                    return 60;
                case 6:
                    return 60;
                default:
                    return 20;
            }
        }

        /// <summary>
        /// Wypełnia wiersz danymi  podsumowującymi dla wszystkich jednostek.
        /// </summary>
        /// <param name="item">Wiersz danych</param>
        private void FillInfoRow(RpaItemRow item)
        {
            // Caption row placed before a vehicle's daily rows. Only the first cell gets text, in
            // 7 pt bold and left aligned, and it is the row GoToDetails scrolls to.
            int idx = Grid.Rows.Add();
            DataGridViewRow row = Grid.Rows[idx];
            DataGridViewCellStyle tmpStyle = new DataGridViewCellStyle();
            tmpStyle.BackColor = AGS.Const.InfoRowReportTableColor;
            tmpStyle.Font = new Font(Grid.Font.FontFamily.Name, 7f, FontStyle.Bold);
            row.DefaultCellStyle = tmpStyle;
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cellStyle.Format = "F2";
            cellStyle.SelectionBackColor = Color.Red;
            row.Cells[0].Style = cellStyle;
            Grid.Rows[idx].Cells[0].Value = item.RowName;
            Grid.Rows[idx].Tag = item;
        }

        /// <summary>
        /// Wypełnia pusty wiersz danymi  podsumowującymi dla wszystkich jednostek.
        /// </summary>
        /// <param name="item">Wiersz danych</param>
        private void FillEmptyRow(RpaItemRow item)
        {
            // A spacer row: its cells stay empty, but the Tag is still needed so CellPainting can
            // recognise it and menu actions that require day rows return null.
            int idx = Grid.Rows.Add();
            Grid.Rows[idx].Tag = item;
        }

        /// <summary>
        /// Pobiera wybrane parametry do przeslania do innego obiektu
        /// </summary>
        /// <param name="symbol">Symbol obiektu</param>
        /// <param name="index">Id wiersza</param>
        /// <param name="special">Parametry specjalne</param>
        /// <returns></returns>
        public object GetParameters(string symbol, object index, object special)
        {
            // index arrives boxed and must be an int. -1 means no selection and defers to the base
            // class.
            if ((int)index == -1)
                return base.GetParameters(symbol, index);
            // A row whose Tag is not an RpaItemRow yields no parameters.
            RpaItemRow item = Grid.Rows[(int)index].Tag as RpaItemRow;
            if (item == null)
                return null;
            // The vehicle card is the one action available for every row type; it needs only the
            // vehicle id and its org unit.
            if (symbol == "FCardCars")
            {
                if (item == null)
                    return null;

                MsgSelectCar par = new MsgSelectCar();
                par.Idx = item.IdMo;
                par.Owner = item.GetOrgUnit(item.IdMo);
                return par;
            }
            if (symbol == "RSLOT_PO")
            {
                if (item == null || item.RowType != ERowType.RowTypeDay)
                    return null;
                RslotPoParamsObj prm = new RslotPoParamsObj();
                // Covers the whole day: from Day to one second before the next day, with both ends
                // converted to UTC.
                prm.DateStart = item.Day.Value.ToUniversalTime();
                prm.DateStop = item.Day.Value.AddDays(1).AddSeconds(-1).ToUniversalTime();
                prm.MOID = item.IdMo;
                prm.VehicleName = item.MoName;
                return prm;
            }
            if (symbol == "FormReportsMap")
            {
                if (item == null || item.RowType != ERowType.RowTypeDay)
                    return null;
                List<OneRouteParams> mroute = new List<OneRouteParams>();
                var stop = new OneRouteParams();
                // Builds a single route segment from the first run to the last stop. Both values
                // must be set on day rows, since reading Value on a null Nullable throws.
                stop.Start = item.FirstRun.Value;
                stop.Stop = item.LastStop.Value;
                mroute.Add(stop);
                return new RslotPoMapData() { MOID = item.IdMo, VehicleName = item.MoName, RouteData = mroute };
            }
            if (symbol == "ASP_PO")
            {
                if (item == null || item.RowType != ERowType.RowTypeDay)
                    return null;
                AspPoParamsObj prm = new AspPoParamsObj();
                prm.MOID = item.IdMo;
                prm.VehicleName = item.MoName;
                prm.DateStart = item.Day.Value.ToUniversalTime();
                prm.DateStop = item.Day.Value.AddDays(1).AddSeconds(-1).ToUniversalTime();
                // Without a parameters cache the action yields null and the click does nothing.
                var pCch = AGS.CacheMgr.GetCache(DataTypes.CardFiles.Parameters) as ParametersCache;
                if (pCch == null)
                    return null;
                prm.ParamList = new List<ParameterObjExt>();
                // Keeps this vehicle's parameters of four types: last-record time, status, speed
                // and energy read-out. A parameter has one type, so it is added at most once.
                foreach (ParameterObj ParObj in pCch.Items)
                {
                    if (ParObj.IdMObject == prm.MOID)
                    {
                        if (ParObj.ParamType == ParamTypes.ASP_OstatniZapisT || ParObj.ParamType == ParamTypes.Status)
                        {
                            prm.ParamList.Add(new ParameterObjExt(ParObj));
                        }
                        if (ParObj.ParamType == ParamTypes.Predkosc)
                        {
                            prm.ParamList.Add(new ParameterObjExt(ParObj));
                        }
                        if (ParObj.ParamType == ParamTypes.ASP_DoczytEnergii)
                        {
                            prm.ParamList.Add(new ParameterObjExt(ParObj));
                        }
                    }
                }
                // Called only after the list is complete.
                prm.InitializeParamsLst();
                return prm;
            }
            // Unknown symbols yield null, which MenuItem_Click treats as "do nothing".
            return null;
        }

        private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (Grid.SelectedRows.Count > 0)
            {
                // A double click on a vehicle summary row jumps to that vehicle's daily caption.
                // Any other row runs the default MIRep1 action.
                RpaItemRow item = Grid.SelectedRows[0].Tag as RpaItemRow;
                if (item != null && item.RowType == ERowType.RowTypeOneCar)
                {
                    GoToDetails(item.IdMo);
                    // Returning here skips the default action even when GoToDetails finds nothing
                    // to scroll to.
                    return;
                }
            }
            // With no selected row MenuItem_Click uses index -1, so the base parameters are used.
            MenuItem_Click(MIRep1, null);
        }

        private void GoToDetails(int idMo)
        {
            // Only daily reports contain caption rows to jump to.
            if (mParams.DailyRep == false)
                return;
            int idx = -1;
            // Takes the first caption row for the vehicle. If there is none, the view does not
            // move.
            foreach (DataGridViewRow row in Grid.Rows)
            {
                RpaItemRow item = row.Tag as RpaItemRow;
                if (item != null && item.RowType == ERowType.RowTypeOneCarDailyCaption && item.IdMo == idMo)
                {
                    idx = row.Index;
                    break;
                }
            }
            if (idx < 0)
                return;
            // Scrolls so the caption row is the top visible row.
            Grid.FirstDisplayedCell = Grid[0, idx];
        }

        private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            Grid.AllowUserToAddRows = true;

            DataGridViewColumn col = Grid.Columns[e.ColumnIndex];

            // Clicks cycle through Ascending and Descending. A sorted column never returns to None
            // by clicking.
            switch (col.HeaderCell.SortGlyphDirection)
            {
                //defaultowe sortglyphDirection = None
                case SortOrder.None:
                    col.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    break;
                case SortOrder.Ascending:
                    col.HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    break;
                case SortOrder.Descending:
                    col.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    break;
                default:
                    col.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    break;
            }

            // Clears the sort arrows of the other columns, so only the clicked column shows one.
            foreach (DataGridViewColumn dgvr in Grid.Columns)
            {
                if (!dgvr.Name.Equals(col.Name))
                    dgvr.HeaderCell.SortGlyphDirection = SortOrder.None;
            }

            // Reorders all rows, including caption, summary and spacer rows, using the comparer
            // for the clicked column and its new direction.
            Grid.Sort(new RowComparerRpaTable(col.HeaderCell.SortGlyphDirection, col));

            // Row adding is switched on only for the duration of the sort and switched off again
            // afterwards.
            Grid.AllowUserToAddRows = false;
        }

        private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (Grid.Columns[e.ColumnIndex].Name.Contains("ColLocation"))
                return;

            // Header cells arrive with RowIndex -1 and are left to default painting.
            if (e.RowIndex >= 0 && e.RowIndex < Grid.Rows.Count)
            {
                RpaItemRow rowData = Grid.Rows[e.RowIndex].Tag as RpaItemRow;
                if (rowData != null)
                {
                    // Removing the side borders on caption and spacer rows makes each appear as
                    // one unbroken band across all columns.
                    if (rowData.RowType == ERowType.RowTypeOneCarDailyCaption)
                    {
                        ///linia idealnie dopasowana
                        e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
                        e.AdvancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
                    }
                    if (rowData.RowType == ERowType.RowTypeEmpty)
                    {
                        ///linia idealnie dopasowana
                        e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
                        e.AdvancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
                    }
                }
            }
        }

        /// <summary>
        /// Rysuje nazwę raportu
        /// </summary>
        private void SetReportTitle()
        {
            // With no parameters yet, the title is the label followed by a single space.
            ReportTitle = LC.Localizer["UserReports.RPA_Label"] + " " + (mParams == null ? "" : mParams.SelParams); //dodanie parametrowow  --RPA
        }
    }
}
