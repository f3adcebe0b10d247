/*
 * A form for approving road-card tasks. The cycle picker, the refresh button and InitContent all
 * lead to RefreshContent, which waits on the web API, rebuilds the list and keeps each task DTO in
 * its row's Tag. Approve reads the task ids from the ticked rows' Tags and sends them in one
 * request. It then matches each returned state to its row by TaskId and updates both the DTO and
 * the last two columns, without reloading. RefreshContent clears the list before its call, so a
 * failed read leaves the list empty; a failed approval changes nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BradeZaWebApi.Application.Shared.RoadCards;
using BradeZaWebApi.Presentation.Http.RoadCard.Requests;
using BradeZaWebApi.Presentation.Http.RoadCards;
using FentaTo.Log;
using Torlafen.BaseForms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using WebApiLibrary.Common;

namespace Torlafen.CardFiles.RoadCards
{
    /// <summary>
    /// The road-card tasks of one billing cycle waiting for an accountant's approval
    /// (GetApprovalTasksByBillingCycle); the ticked ones are approved (ApproveRoadCardsTasks) and
    /// each row then shows the state, approver and date the web API returns.
    /// </summary>
    public class FormApprovalCosts : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Its Cycle is the only filter sent with the request.
        /// </summary>
        private readonly BillingCyclePicker CyclePicker = new BillingCyclePicker();
        private readonly ListView ListTasks = new ListView();
        private readonly ToolStrip Bar = new ToolStrip();
        private readonly ToolStripButton BItemRefresh = new ToolStripButton();
        private readonly ToolStripButton BItemApprove = new ToolStripButton();

        public FormInfo Info { get; set; }

        public Icon FormIcon
        {
            get { return base.Icon; }
        }

        public Dictionary<EFormImage, Image> FormImages
        {
            get { return null; }
        }

        public FormApprovalCosts()
        {
            Text = "FormApprovalCosts";
            CyclePicker.Dock = DockStyle.Top;
            CyclePicker.SelectionChanged += (s, e) => RefreshContent();
            ListTasks.Dock = DockStyle.Fill;
            ListTasks.View = View.Details;
            ListTasks.FullRowSelect = true;
            // Only ticked rows are sent by Approve; a selected row that is not ticked is ignored.
            ListTasks.CheckBoxes = true;
            ListTasks.Columns.Add("Karta", 150);
            ListTasks.Columns.Add("Pojazd", 150);
            ListTasks.Columns.Add("Kierowca", 150);
            ListTasks.Columns.Add("Koszt", 120);
            ListTasks.Columns.Add("Od", 120);
            ListTasks.Columns.Add("Do", 120);
            // Approve rewrites these last two columns through SubItems indexes 6 and 7, so the
            // column order must match the order of the SubItems added in RefreshContent.
            ListTasks.Columns.Add("Zatwierdził", 150);
            ListTasks.Columns.Add("Data", 120);
            BItemRefresh.Click += (s, e) => RefreshContent();
            BItemApprove.Click += (s, e) => Approve();
            Bar.Items.Add(BItemRefresh);
            Bar.Items.Add(BItemApprove);
            Controls.Add(ListTasks);
            Controls.Add(CyclePicker);
            Controls.Add(Bar);
            // Runs last so the localized title replaces the placeholder Text. Without a localizer,
            // the placeholder stays and the buttons have no captions.
            Localize();
        }

        public void Localize()
        {
            if (LC.Localizer == null)
                return;
            Text = LC.Localizer["CardFiles.ApprovalCostsTitle"];
            BItemRefresh.Text = LC.Localizer["Common.Refresh"];
            BItemApprove.Text = LC.Localizer["Common.OK"];
        }

        public bool InitContent()
        {
            return RefreshContent();
        }

        public bool RefreshContent()
        {
            ListTasks.Items.Clear();
            IEnumerable<RoadCardApprovalTaskDto> tasks;
            try
            {
                // The call waits on Result before any row is added; any failure is caught below.
                tasks = BradeZaApi.Instance.SendRequest<GetApprovalTasksByBillingCycleResponse>(
                    new GetApprovalTasksByBillingCycleRequest { Cycle = CyclePicker.Cycle }, "GetApprovalTasksByBillingCycle").Result.ApprovalTasks;
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(ex.Message, LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            // A null task list is treated as empty, so the list shows no rows and the method still
            // returns true.
            foreach (RoadCardApprovalTaskDto task in tasks ?? new RoadCardApprovalTaskDto[0])
            {
                ListViewItem li = new ListViewItem(task.CardNumber ?? "");
                li.SubItems.Add(task.VehicleName ?? "");
                // The two names are joined and trimmed, so a missing first or last name leaves no
                // stray space.
                li.SubItems.Add(string.Format("{0} {1}", task.DriverFirstName, task.DriverLastName).Trim());
                li.SubItems.Add(task.TaskCostCentreNumber ?? "");
                li.SubItems.Add(task.TaskDateFrom.HasValue ? task.TaskDateFrom.Value.ToString("yyyy-MM-dd HH:mm") : "");
                li.SubItems.Add(task.TaskDateTo.HasValue ? task.TaskDateTo.Value.ToString("yyyy-MM-dd HH:mm") : "");
                li.SubItems.Add(task.ApproverName ?? "");
                li.SubItems.Add(task.ApprovedDate.HasValue ? task.ApprovedDate.Value.ToString("yyyy-MM-dd HH:mm") : "");
                // Approve later reads the task id from this DTO and writes the approval back into
                // it.
                li.Tag = task;
                ListTasks.Items.Add(li);
            }
            ObjectCount = ListTasks.Items.Count;
            return true;
        }

        /// <summary>
        /// Host refreshes that carry a reason do nothing here; the list reloads only through the
        /// parameterless RefreshContent.
        /// </summary>
        public override void RefreshContent(ERefreshReason reason, RefreshArgs param)
        {
        }

        /// <summary>Approves the ticked tasks and shows what the web API returns for each.</summary>
        private void Approve()
        {
            // Copied to a list before the request, so the same rows can be matched to the response
            // afterwards.
            List<ListViewItem> rows = ListTasks.CheckedItems.Cast<ListViewItem>().ToList();
            if (rows.Count == 0)
                return;
            IList<RoadCardApprovedStateDto> states;
            try
            {
                // The HashSet sends each task id once, even if two ticked rows carry the same
                // task.
                var request = new ApproveRoadCardsTasksRequest { RoadCardTaskIds = new HashSet<int>(rows.Select(r => ((RoadCardApprovalTaskDto)r.Tag).TaskId)) };
                states = BradeZaApi.Instance.SendRequest<ApproveRoadCardsTasksResponse>(request, "ApproveRoadCardsTasks").Result.ResultList;
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(ex.Message, LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }
            // A null result list changes no row, and states for ids that were not sent are
            // skipped.
            foreach (RoadCardApprovedStateDto state in states ?? new List<RoadCardApprovedStateDto>())
            {
                // If two ticked rows share a TaskId, only the first is updated.
                ListViewItem li = rows.FirstOrDefault(r => ((RoadCardApprovalTaskDto)r.Tag).TaskId == state.TaskId);
                if (li == null)
                    continue;
                RoadCardApprovalTaskDto task = (RoadCardApprovalTaskDto)li.Tag;
                // The DTO is updated as well as the cells, so the row's Tag reflects the approval
                // without a reload.
                task.ApproverName = state.ApproverName;
                task.ApproverId = state.ApproverId;
                task.ApprovedDate = state.ApprovedDate;
                li.SubItems[6].Text = state.ApproverName ?? "";
                li.SubItems[7].Text = state.ApprovedDate.HasValue ? state.ApprovedDate.Value.ToString("yyyy-MM-dd HH:mm") : "";
                // Unticked so the row is not sent again by the next Approve.
                li.Checked = false;
            }
        }
    }
}
