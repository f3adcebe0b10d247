/*
 * Shows the rows of a ZpdudDataSet in a grid and lets the user open two related event reports for
 * the selected vehicle. InitContent hands the grid, header, title and context menu to the
 * ReportContent base. SetContent then refills the grid from ReportData and stamps each row with
 * the generation parameters. A menu click reads the first selected row, builds a parameter object
 * for the target form, checks the user's access and asks the parent report form to show that form.
 */
namespace Torlafen.UserReports
{
    using System;
    using System.Windows.Forms;
    using Torlafen.CommonComp.DataGridViewExtensions;
    using Torlafen.Kernel;
    using Torlafen.LangTools;
    using Torlafen.Plugins;
    using Torlafen.Reports;

    public partial class ZpdudTable : ReportContent
    {
        /// <summary>
        /// Must be assigned before SetContent, which enumerates its ResultRows.
        /// </summary>
        internal ZpdudDataSet ReportData { get; set; }

        #region Initialization

        public ZpdudTable()
        {
            InitializeComponent();
        }

        public ZpdudTable(FBaseDockReport parent)
            : base(parent, ContentType.Table)
        {
            InitializeComponent();
        }

        public override void SetContent(IReportParameters par)
        {
            // Clearing first keeps repeated calls from appending duplicates, so each source row
            // ends up as exactly one grid row.
            this.Grid.Rows.Clear();

            foreach (ZpdudDataRow zpdudDataRow in this.ReportData.ResultRows)
            {
                int rowIndex = this.Grid.Rows.Add();
                zpdudDataRow.FillRow(this.Grid.Rows[rowIndex]);
                // Stored per row so the drill-down handlers can later read its DateStart and
                // DateStop.
                zpdudDataRow.GenerationParameters = par;
            }

            base.SetContent(par);
        }
        public override bool InitContent()
        {
            this.GridTable = this.Grid;
            this.Header = this.ZpdudHeader;
            this.ReportTitle = LC.Localizer["UserReports.ZPDUD_Title"];
            this.InitializeContextMenu();
            return base.InitContent();
        }

        private void InitializeContextMenu()
        {
            // Each identifier is looked up by name. A form that is not found leaves its item with
            // the designer text and no click handler, so clicking it does nothing.
            var reports = new[]
            {
                new{Identifier = "RST_ZZ_PO", MenuItem = this.RouteEventsMenuItem},
                new{Identifier = "RSZDA_PO", MenuItem = this.VehicleEventsMenuItem},
            };

            foreach (var r in reports)
            {
                var reportFormInfo = AGS.GetFormByName(r.Identifier);
                if (reportFormInfo != null)
                {
                    r.MenuItem.Text = reportFormInfo.MenuItemName;
                    r.MenuItem.Image = reportFormInfo.Image;
                    r.MenuItem.Tag = reportFormInfo;
                    r.MenuItem.Click += this.MenuReportItem_Click;
                }
            }

            this.ColumnsMenuItem.Click += this.MenuColumnsItem_Click;
        }

        #endregion

        private void MenuReportItem_Click(object sender, EventArgs e)
        {
            ZpdudDataRow clickedRow;
            // With no selected row the click is ignored.
            if (Grid.SelectedRows.Count > 0)
            {
                clickedRow = Grid.SelectedRows[0].Tag as ZpdudDataRow;
            }
            else
            {
                return;
            }

            var menuItem = (sender as ToolStripItem);
            var reportFormInfo = (FormInfo)menuItem.Tag;

            if (reportFormInfo != null)
            {
                // The switch in GetParameterForReport must list this UniqName, otherwise it
                // returns null and the click ends silently.
                var parameters = GetParameterForReport(reportFormInfo.UniqName, clickedRow);

                if (parameters == null)
                {
                    return;
                }

                // A user without access to the target form gets an error box and nothing opens.
                if (!AGS.Glob.User.HasAccessToForm(reportFormInfo))
                {
                    TorlafenMessageBox.Show(
                        LC.Localizer["Common.NoPrivilages"],
                        LC.Localizer["Messages.Error"],
                        MessageBoxButtons.OK,
                        MessageBoxIconA.Error);
                    return;
                }

                // Sends a ShowForm message with this form's id, the target form's id and the
                // parameter object to the parent report form.
                this.ParentReportForm.FormMessage(
                    this.ParentReportForm,
                    new FormMessageArgs(
                        0,
                        EFormMessageType.ShowForm,
                        ((IFormPlugin)this.ParentForm).Info.IdForm,
                        reportFormInfo.IdForm,
                        parameters));
            }
        }

        private void MenuColumnsItem_Click(object sender, EventArgs e)
        {
            DataGridViewXSearchableColumsSelector.ShowColumnSelectionForm(this.Grid);
        }

        private object GetParameterForReport(string identifier, ZpdudDataRow clickedRow)
        {
            switch (identifier)
            {
                case "RST_ZZ_PO":
                    return this.GetParameterForRouteEventsReport(clickedRow);

                case "RSZDA_PO":
                    return this.GetParameterForVehicleEventsReport(clickedRow);

                default:
                    return null;
            }
        }

        private object GetParameterForRouteEventsReport(ZpdudDataRow clickedRow)
        {
            // Both dates go through ToUniversalTime, so a local 10:00 at UTC+2 becomes 08:00 UTC.
            // The event list starts empty.
            return new RstZzPoParamsObj()
            {
                MOID = clickedRow.VehicleId,
                DateStart = clickedRow.GenerationParameters.DateStart.ToUniversalTime(),
                DateStop = clickedRow.GenerationParameters.DateStop.ToUniversalTime(),
                Events = new System.Collections.Generic.List<EventConditionObj>()
            };
        }

        private object GetParameterForVehicleEventsReport(ZpdudDataRow clickedRow)
        {
            // Same vehicle and UTC-converted range as the route report, without an event list.
            return new RszdaPoParamsObj()
            {
                MOID = clickedRow.VehicleId,
                DateStart = clickedRow.GenerationParameters.DateStart.ToUniversalTime(),
                DateStop = clickedRow.GenerationParameters.DateStop.ToUniversalTime()
            };
        }
    }
}
