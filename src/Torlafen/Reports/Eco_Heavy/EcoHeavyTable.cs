/*
 * Shows a heavy-vehicle result list as a grid with a summary row and a header giving the date
 * range. The caller first sets ReportData, then calls InitContent, which clears the previous
 * state, then SetContent, which fills the header and rebuilds the grid from ReportData.ResultList.
 * Each data row keeps its EcoHeavyRow in Tag. RedrawRow, CalculateSummaryRow and Grid_CellPainting
 * read that tag back instead of parsing the cell text. SetDisplayMode swaps five time columns
 * between durations and percentages in the rows that are already built, without reloading any
 * data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.CommonComp;

namespace Torlafen.Reports.Eco_Heavy
{
    public partial class EcoHeavyTable : ReportContent
    {
        /// <summary>
        /// Must be assigned before InitContent, ClearContent or SetContent, because each of these
        /// dereferences ReportData.ResultList.
        /// </summary>
        public EcoHeavyDataSet ReportData { get; set; }
        /// <summary>
        /// Set only by SetContent, by casting its argument. Passing any other IReportParameters
        /// type throws InvalidCastException there.
        /// </summary>
        public EcoHeavyParamsObj Params { get; set; }
        /// <summary>
        /// Starts false, so new rows show durations, with the percentage in the tooltip. RedrawRow
        /// reads this flag for every row it draws.
        /// </summary>
        public bool DisplayingPercentages { get; set; }

        /// <summary>
        /// Uses no parent, so the header keeps its label name and stays visible. The parent
        /// constructor below hides both.
        /// </summary>
        public EcoHeavyTable()
        {
            InitializeComponent();
            Header = this.header;
            Localize();
        }

        /// <summary>
        /// Registers with the parent as ContentType.Table and hides the header's label name and the
        /// header itself.
        /// </summary>
        public EcoHeavyTable(Torlafen.Reports.FBaseDockReport parent)
            : base(parent, ContentType.Table)
        {
            InitializeComponent();
            Header = this.header;
            this.header.ShowLabelName(false);
            this.header.HideHeader();
            Localize();
        }

        /// <summary>
        /// Recreates a blank report: it re-binds the header, sets the title, clears both grid and
        /// data, and forces every column to programmatic sorting. It requires ReportData and
        /// LC.Localizer to be set, because ClearContent and SetReportTitle use them without null
        /// checks.
        /// </summary>
        public override bool InitContent()
        {
            Header = this.header;
            SetReportTitle();
            ClearContent();

            this.SetProgrammaticSort();

            this.grid.InitiateExtension();
            GridTable = grid;

            return true;
        }

        /// <summary>
        /// Overrides the designer's Automatic sort mode on the ordinal and distance columns. After
        /// this, clicking a column header never reorders rows by itself, so the summary row stays
        /// where ShowResult put it.
        /// </summary>
        public void SetProgrammaticSort()
        {
            foreach(DataGridViewColumn column in this.grid.Columns)
            {
                column.SortMode = DataGridViewColumnSortMode.Programmatic;
            }
        }

        public override void Localize()
        {
            // With no localizer, the designer's header caption stays as it is.
            if (LC.Localizer != null)
            {
                this.header.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
            }
        }

        public override void ClearContent()
        {
            this.header.ClearContent();
            this.grid.Rows.Clear();
            // Clearing ResultList here means a later SetContent shows only rows that were added to
            // the list after this call.
            this.ReportData.ResultList.Clear();
        }

        public override void SetContent(IReportParameters param)
        {
            Params = (EcoHeavyParamsObj)param;

            // Converts the parameter dates with ToLocalTime before they are shown.
            header.DateFrom = Params.DateStart.ToLocalTime();
            header.DateTo = Params.DateStop.ToLocalTime();
            header.MainName = "";
            ShowResult(ReportData.ResultList);
            SetReportTitle();
        }

        /// <summary>
        /// Copies the grid's cell values, not the underlying data. Every grid row becomes one
        /// export row, including the blank Emp rows and the "Razem" summary row. The five
        /// switchable time columns export whichever form SetDisplayMode last selected.
        /// </summary>
        public DataTable GetExportDataTable()
        {
            DataTable exportTable = new DataTable();

            exportTable.Columns.Add("Ordinal");
            exportTable.Columns.Add("Name");
            exportTable.Columns.Add("Rating");
            exportTable.Columns.Add("Distance");
            exportTable.Columns.Add("DrivingTime");
            exportTable.Columns.Add("AverageFuelUsage");
            exportTable.Columns.Add("AverageSpeed");
            exportTable.Columns.Add("MaxSpeed");
            exportTable.Columns.Add("DeviceWorkTimeOnNeutral");
            exportTable.Columns.Add("WorkTimeOnNeutral");
            exportTable.Columns.Add("TimeOverMaxEngineRpm");
            exportTable.Columns.Add("KickDownTime");
            exportTable.Columns.Add("ClutchBrakingTime");
            exportTable.Columns.Add("CruiseControlTime");

            foreach (DataGridViewRow gridRow in this.grid.Rows)
            {
                DataRow exportRow = exportTable.NewRow();

                exportRow["Ordinal"] = gridRow.Cells["columnOrdinal"].Value;
                exportRow["Name"] = gridRow.Cells["columnName"].Value;
                exportRow["Rating"] = gridRow.Cells["columnRating"].Value;
                exportRow["Distance"] = gridRow.Cells["columnDistance"].Value;
                exportRow["DrivingTime"] = gridRow.Cells["columnDrivingTime"].Value;
                exportRow["AverageFuelUsage"] = gridRow.Cells["columnAverageFuelUsage"].Value;
                exportRow["AverageSpeed"] = gridRow.Cells["columnAverageSpeed"].Value;
                exportRow["MaxSpeed"] = gridRow.Cells["columnMaxSpeed"].Value;
                exportRow["DeviceWorkTimeOnNeutral"] = gridRow.Cells["columnDeviceWorkTimeOnNeutral"].Value;
                exportRow["WorkTimeOnNeutral"] = gridRow.Cells["columnWorkTimeOnNeutral"].Value;
                exportRow["TimeOverMaxEngineRpm"] = gridRow.Cells["columnTimeOverMaxEngineRpm"].Value;
                exportRow["KickDownTime"] = gridRow.Cells["columnKickDownTime"].Value;
                exportRow["ClutchBrakingTime"] = gridRow.Cells["columnClutchBrakingTime"].Value;
                exportRow["CruiseControlTime"] = gridRow.Cells["columnCruiseControlTime"].Value;

                exportTable.Rows.Add(exportRow);
            }

            return exportTable;
        }

        /// <summary>
        /// Redraws in place; rows whose Tag is not an EcoHeavyRow, such as the summary row, are
        /// skipped by RedrawRow.
        /// </summary>
        public void SetDisplayMode(bool percentageDisplay)
        {
            this.DisplayingPercentages = percentageDisplay;

            foreach (DataGridViewRow gridRow in this.grid.Rows)
            {
                RedrawRow(gridRow);
            }
        }

        /// <summary>
        /// Fills only the five switchable columns. In percentage mode the cell shows the percentage
        /// and the tooltip shows the duration, and the other mode swaps them. The tooltip is empty
        /// when the underlying nullable value has no value, so a missing duration gives no tooltip
        /// in either mode.
        /// </summary>
        private void RedrawRow(DataGridViewRow row)
        {
            EcoHeavyRow tagRow = row.Tag as EcoHeavyRow;
            if(tagRow != null)
            {
                if(this.DisplayingPercentages)
                {
                    row.Cells["columnWorkTimeOnNeutral"].Value = tagRow.FormattedWorkTimeOnNeutralPercentage;
                    row.Cells["columnWorkTimeOnNeutral"].ToolTipText = tagRow.WorkTimeOnNeutral.HasValue ? tagRow.FormattedWorkTimeOnNeutral : "";

                    row.Cells["columnTimeOverMaxEngineRpm"].Value = tagRow.FormattedTimeOverMaxEngineRpmPercentage;
                    row.Cells["columnTimeOverMaxEngineRpm"].ToolTipText = tagRow.TimeOverMaxEngineRpm.HasValue ? tagRow.FormattedTimeOverMaxEngineRpm : "";

                    row.Cells["columnKickDownTime"].Value = tagRow.FormattedKickDownTimePercentage;
                    row.Cells["columnKickDownTime"].ToolTipText = tagRow.KickDownTime.HasValue ? tagRow.FormattedKickDownTime : "";

                    row.Cells["columnClutchBrakingTime"].Value = tagRow.FormattedClutchBrakingTimePercentage;
                    row.Cells["columnClutchBrakingTime"].ToolTipText = tagRow.ClutchBrakingTime.HasValue ? tagRow.FormattedClutchBrakingTime : "";

                    row.Cells["columnCruiseControlTime"].Value = tagRow.FormattedCruiseControlTimePercentage;
                    row.Cells["columnCruiseControlTime"].ToolTipText = tagRow.CruiseControlTime.HasValue ? tagRow.FormattedCruiseControlTime : "";
                }
                else
                {
                    row.Cells["columnWorkTimeOnNeutral"].Value = tagRow.FormattedWorkTimeOnNeutral;
                    row.Cells["columnWorkTimeOnNeutral"].ToolTipText = tagRow.WorkTimeOnNeutral.HasValue ? tagRow.FormattedWorkTimeOnNeutralPercentage : "";

                    row.Cells["columnTimeOverMaxEngineRpm"].Value = tagRow.FormattedTimeOverMaxEngineRpm;
                    row.Cells["columnTimeOverMaxEngineRpm"].ToolTipText = tagRow.TimeOverMaxEngineRpm.HasValue ? tagRow.FormattedTimeOverMaxEngineRpmPercentage : "";

                    row.Cells["columnKickDownTime"].Value = tagRow.FormattedKickDownTime;
                    row.Cells["columnKickDownTime"].ToolTipText = tagRow.KickDownTime.HasValue ? tagRow.FormattedKickDownTimePercentage : "";

                    row.Cells["columnClutchBrakingTime"].Value = tagRow.FormattedClutchBrakingTime;
                    row.Cells["columnClutchBrakingTime"].ToolTipText = tagRow.ClutchBrakingTime.HasValue ? tagRow.FormattedClutchBrakingTimePercentage : "";

                    row.Cells["columnCruiseControlTime"].Value = tagRow.FormattedCruiseControlTime;
                    row.Cells["columnCruiseControlTime"].ToolTipText = tagRow.CruiseControlTime.HasValue ? tagRow.FormattedCruiseControlTimePercentage : "";
                }
            }
        }

        /// <summary>
        /// Rebuilds the grid in list order. FillSummaryRow must come last, because
        /// CalculateSummaryRow sums the Vehicle rows that are already in the grid. Called with an
        /// empty list, it still adds one summary row, with zero averages.
        /// </summary>
        void ShowResult(List<EcoHeavyRow> list)
        {
            this.grid.SuspendLayout();

            this.grid.Rows.Clear();
            
            // Rows of any type other than Emp and Vehicle are not added.
            foreach (var item in list)
            {
                switch (item.RowType)
                {
                    case ERowType.Emp:
                        FillEmptyRow(item);
                        break;
                    case ERowType.Vehicle:
                        FillDataRow(item);
                        break;
                }
            }

            FillSummaryRow();

            this.grid.ResumeLayout();

            // Switching to another mode first makes the assignment of FullRowSelect a real change
            // in value after the rows have been rebuilt.
            this.grid.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            this.grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        /// <summary>
        /// The Tag is assigned before RedrawRow because RedrawRow reads the values of the five time
        /// columns from the tag. Cells not set here, including those five, are filled by RedrawRow.
        /// </summary>
        void FillDataRow(EcoHeavyRow item)
        {
            int index = this.grid.Rows.Add();
            DataGridViewRow row = this.grid.Rows[index];

            // Each data row gets its own 8.25 pt font in the grid's font family, overriding the
            // 6.75 pt default cell style from the designer.
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle { Font = new System.Drawing.Font(this.grid.Font.FontFamily.Name, 8.25F), ForeColor = Color.Black };
            row.DefaultCellStyle = cellStyle;

            this.grid.Rows[index].Cells["columnOrdinal"].Value = item.Ordinal;
            this.grid.Rows[index].Cells["columnName"].Value = item.Name;
            this.grid.Rows[index].Cells["columnRating"].Value = item.FormattedRating;
            this.grid.Rows[index].Cells["columnDistance"].Value = item.FormattedDistance;
            this.grid.Rows[index].Cells["columnDrivingTime"].Value = item.FormattedDrivingTime;
            this.grid.Rows[index].Cells["columnAverageFuelUsage"].Value = item.FormattedAverageFuelUsage;
            this.grid.Rows[index].Cells["columnAverageSpeed"].Value = item.FormattedAverageSpeed;
            this.grid.Rows[index].Cells["columnMaxSpeed"].Value = item.FormattedMaxSpeed;
            this.grid.Rows[index].Cells["columnDeviceWorkTimeOnNeutral"].Value = item.FormattedDeviceWorkTimeOnNeutral;
            this.grid.Rows[index].Tag = item;

            RedrawRow(this.grid.Rows[index]);
        }

        /// <summary>
        /// Adds a row with no cell values, tagged so that Grid_CellPainting draws it without left
        /// and right borders.
        /// </summary>
        void FillEmptyRow(EcoHeavyRow item)
        {
            int index = this.grid.Rows.Add();
            this.grid.Rows[index].Tag = item;
        }

        /// <summary>
        /// The summary row has no Tag, so CalculateSummaryRow, RedrawRow and Grid_CellPainting all
        /// skip it. Its rating, maximum speed, ordinal and five time columns stay empty.
        /// </summary>
        void FillSummaryRow()
        {
            int index = this.grid.Rows.Add();
            DataGridViewRow row = this.grid.Rows[index];

            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle { Font = new System.Drawing.Font(this.grid.Font.FontFamily.Name, 8.25F), ForeColor = Color.Black };
            row.DefaultCellStyle = cellStyle;

            EcoHeavyRow summary = CalculateSummaryRow();
            this.grid.Rows[index].Cells["columnName"].Value = summary.Name;
            this.grid.Rows[index].Cells["columnDistance"].Value = summary.FormattedDistance;
            this.grid.Rows[index].Cells["columnDrivingTime"].Value = summary.FormattedDrivingTime;
            this.grid.Rows[index].Cells["columnAverageFuelUsage"].Value = summary.FormattedAverageFuelUsage;
            this.grid.Rows[index].Cells["columnAverageSpeed"].Value = summary.FormattedAverageSpeed;
            this.grid.Rows[index].Cells["columnDeviceWorkTimeOnNeutral"].Value = summary.FormattedDeviceWorkTimeOnNeutral;
        }

        /// <summary>
        /// Distance, driving time and device neutral time are summed. Fuel usage and speed are
        /// plain means of the per-row averages, not weighted by distance. For example, vehicles
        /// averaging 60 and 80 give 70, however far each one drove.
        /// </summary>
        EcoHeavyRow CalculateSummaryRow()
        {
            // DeviceWorkTimeOnNeutral starts at TimeSpan.Zero so that adding the values that are
            // present gives a sum. Rows without a value are skipped below.
            EcoHeavyRow summaryRow = new EcoHeavyRow() 
            { 
                Name = "Razem",
                DeviceWorkTimeOnNeutral = TimeSpan.Zero,
            };

            int dataRowsCount = 0;
            double totalAverageFuelUsage = 0;
            double totalAverageSpeed = 0;
            for (int i = 0; i < this.grid.Rows.Count; i++)
            {
                EcoHeavyRow rowTag = this.grid.Rows[i].Tag as EcoHeavyRow;
                if (rowTag != null && rowTag.RowType == ERowType.Vehicle)
                {
                    summaryRow.Distance += rowTag.Distance;
                    summaryRow.DrivingTime += rowTag.DrivingTime;
                    if(rowTag.DeviceWorkTimeOnNeutral.HasValue)
                    {
                        summaryRow.DeviceWorkTimeOnNeutral += rowTag.DeviceWorkTimeOnNeutral.Value;
                    }
                    totalAverageFuelUsage += rowTag.AverageFuelUsage;
                    totalAverageSpeed += rowTag.AverageSpeed;
                    dataRowsCount++;
                }
            }

            // With no Vehicle rows, the divisor falls back to 1, so the average is 0 / 1 = 0 and
            // no division by zero happens.
            summaryRow.AverageFuelUsage = totalAverageFuelUsage / (dataRowsCount != 0 ? dataRowsCount : 1);
            summaryRow.AverageSpeed = totalAverageSpeed / (dataRowsCount != 0 ? dataRowsCount : 1);

            return summaryRow;
        }

        private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // The range check excludes RowIndex -1, which is the column header row, before the row
            // list is indexed.
            if (e.RowIndex >= 0 && e.RowIndex < this.grid.Rows.Count)
            {
                EcoHeavyRow rowTag = this.grid.Rows[e.RowIndex].Tag as EcoHeavyRow;
                if (rowTag != null)
                {
                    // Rows tagged Labels or Emp lose their left and right cell borders, so each is
                    // drawn as one continuous band across the grid.
                    if (rowTag.RowType == ERowType.Labels)
                    {
                        e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
                        e.AdvancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
                    }
                    if (rowTag.RowType == ERowType.Emp)
                    {
                        e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
                        e.AdvancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike Localize, this has no null check, so it needs LC.Localizer to be set.
        /// </summary>
        void SetReportTitle()
        {
            ReportTitle = LC.Localizer["StdReports.Eco_Heavy_Label"]; 
        }
    }
}
