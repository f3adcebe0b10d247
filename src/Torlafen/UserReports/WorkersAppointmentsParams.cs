using System.Collections.Generic;

using Torlafen.Kernel;
using Torlafen.CommonComp.TreeControls;

namespace Torlafen.UserReports
{
    using LangTools = Torlafen.LangTools.LC;

    /// <summary>
    /// Parameter panel of the reports run for the workers checked in the unit tree, filtered by
    /// their appointments (profession tags, as in RzcpPrParams): VehiclesTagsParams with the
    /// workers' tree. The reports' own options go into Options, below the tags.
    /// </summary>
    public class WorkersAppointmentsParams : VehiclesTagsParams
    {
        public WorkersAppointmentsParams()
            : this("")
        {
        }

        public WorkersAppointmentsParams(string symbol)
            : base(symbol, new FilteredWorkersTreeView())
        {
            Name = "WorkersAppointmentsParams";
        }

        public override void Localize()
        {
            if (LangTools.Localizer == null)
                return;
            BevelLUnit.Text = LangTools.Localizer["StdReports.WorkersLabel"];
            BevelTags.Text = LangTools.Localizer["StdReports.WorkProffesions"];
            CheckAllTags.Text = LangTools.Localizer["StdReports.AllProffesions"];
        }

        protected override void InitTree()
        {
            ((FilteredWorkersTreeView)VehiclesTree).Initialize();
            TagListView.FillProffesionTags(null);
        }

        /// <summary>The checked workers; null after a warning when none is checked.</summary>
        protected List<int> GetCheckedWorkers()
        {
            return GetCheckedVehicles("StdReports.NotSelectedWorkers");
        }

        /// <summary>
        /// Puts the appointment choice into the parameters; false after a warning when "all" is
        /// off and no appointment is checked.
        /// </summary>
        protected bool GetTags(WorkersTreeParamsObj par)
        {
            TTParamsObj tags = new TTParamsObj();
            bool ok = GetTags(tags);
            par.AllAppointments = tags.AllCars;
            par.AppointmentsList = tags.TagsList;
            return ok;
        }

        /// <summary>Shows the workers and appointments of saved parameters.</summary>
        protected void SetWorkersAndTags(IEnumerable<int> workers, WorkersTreeParamsObj par)
        {
            SetVehiclesAndTags(workers, new TTParamsObj { AllCars = par.AllAppointments, TagsList = par.AppointmentsList });
        }
    }
}
