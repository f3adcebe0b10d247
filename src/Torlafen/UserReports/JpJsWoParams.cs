/*
 * Builds the option controls of the worker-trip report panel on top of WorkersAppointmentsParams
 * and moves values both ways between those controls and a JpJsWoParamsObj. The constructor adds
 * check boxes and two aggregation combos to the inherited Options panel in a fixed order, and
 * InitContent loads the combos' user-defined entries after the base setup has run. Reading
 * Parameters runs CheckData, which copies the period, the checked workers and every control into
 * the held object, and yields null when the worker list or the tags fail. Setting Parameters
 * stores the object, and SetContent pushes its values back into the controls.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.CommonComp;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Parameter panel of the JPJS_WO report (workers' business and private trips): period,
    /// checked workers, appointments, the aggregates that mark business and private trips, the
    /// route types and week days taken, and the display options.
    /// </summary>
    public class JpJsWoParams : WorkersAppointmentsParams
    {
        /// <summary>
        /// The getter returns this same instance on every successful read, so a caller that kept an
        /// earlier result sees it refilled by the next read.
        /// </summary>
        private JpJsWoParamsObj mReportParams = new JpJsWoParamsObj();
        private CheckBox CBWorkers;
        private CheckBox CBWorkersDays;
        private CheckBox CBBusines;
        private ComboAggregationValues CBBusinesAgg;
        private CheckBox CBPrivate;
        private ComboAggregationValues CBPrivateAgg;
        private CheckBox CBUnknown;
        private CheckBox CBHighlight;
        private CheckBox CBAnonim;
        private CheckBox CBHideEmptyDays;
        private CheckBox CBPrivAccess;
        private CheckBox CBPrivDenied;
        /// <summary>
        /// The seven entries match the loops in CheckData and SetContent, which both take index i
        /// as (DayOfWeek)i.
        /// </summary>
        private CheckBox[] CBDays = new CheckBox[7];

        public JpJsWoParams()
            : base("JPJS_WO")
        {
            CBWorkers = AddOption("Workers", true);
            CBWorkersDays = AddOption("WorkersDays", true);
            CBBusines = AddOption("BusinesAgrChecked", true);
            // Each aggregation combo is added right after its check box, so it follows that box in
            // the Options control order.
            CBBusinesAgg = AddAggregation();
            CBPrivate = AddOption("PrivateAgrChecked", true);
            CBPrivateAgg = AddAggregation();
            CBUnknown = AddOption("UnknownRoutesChecked", true);
            CBHighlight = AddOption("HighlightBusinessInFreeDay", false);
            CBAnonim = AddOption("ShowAnonimDrive", false);
            CBHideEmptyDays = AddOption("HideEmptyDays", true);
            CBPrivAccess = AddOption("ShowWorkersPrivRoutesAccess", true);
            CBPrivDenied = AddOption("ShowWorkersPrivRoutesDenied", true);
            // Days are indexed by DayOfWeek, Sunday = 0.
            for (int i = 0; i < 7; i++)
                CBDays[i] = AddOption(((DayOfWeek)i).ToString(), true);
        }

        /// <summary>
        /// Appends a combo with a fixed width of 250 to Options; its entries are loaded later in
        /// InitContent, not here.
        /// </summary>
        private ComboAggregationValues AddAggregation()
        {
            ComboAggregationValues cb = new ComboAggregationValues();
            cb.Width = 250;
            Options.Controls.Add(cb);
            return cb;
        }

        /// <summary>
        /// The base setup runs first, and its result is returned unchanged; the two refreshes do
        /// not affect it.
        /// </summary>
        public override bool InitContent()
        {
            bool ret = base.InitContent();
            CBBusinesAgg.RefreshUserDef();
            CBPrivateAgg.RefreshUserDef();
            return ret;
        }

        private bool CheckData()
        {
            if (mReportParams == null)
                mReportParams = new JpJsWoParamsObj();

            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;
            mReportParams.WorkersList = GetCheckedWorkers();
            // A null list stops here, before the other fields are written, so the object keeps the
            // new dates and the null list next to the older values of the rest.
            if (mReportParams.WorkersList == null)
                return false;

            // Starts from Empty and ORs in one flag per checked box: both checked gives Workers |
            // WorkersDays, and neither gives Empty.
            JpJsWoParamsObj.JpJsWoRepType repType = JpJsWoParamsObj.JpJsWoRepType.Empty;
            if (CBWorkers.Checked) repType |= JpJsWoParamsObj.JpJsWoRepType.Workers;
            if (CBWorkersDays.Checked) repType |= JpJsWoParamsObj.JpJsWoRepType.WorkersDays;
            mReportParams.RepType = repType;

            mReportParams.BusinesAgrChecked = CBBusines.Checked;
            // An empty selection is stored as -1.
            mReportParams.BusinesAgrId = CBBusinesAgg.SelectedID.HasValue ? CBBusinesAgg.SelectedID.Value : -1;
            mReportParams.PrivateAgrChecked = CBPrivate.Checked;
            mReportParams.PrivateAgrId = CBPrivateAgg.SelectedID.HasValue ? CBPrivateAgg.SelectedID.Value : -1;
            mReportParams.UnknownRoutesChecked = CBUnknown.Checked;
            mReportParams.HighlightBusinessInFreeDay = CBHighlight.Checked;
            mReportParams.ShowAnonimDrive = CBAnonim.Checked;
            mReportParams.HideEmptyDays = CBHideEmptyDays.Checked;
            mReportParams.ShowWorkersPrivRoutesAccess = CBPrivAccess.Checked;
            mReportParams.ShowWorkersPrivRoutesDenied = CBPrivDenied.Checked;
            bool[] days = new bool[7];
            for (int i = 0; i < 7; i++)
                days[i] = CBDays[i].Checked;
            mReportParams.Days = days;
            // Tags are read last, and their result alone decides whether the getter returns the
            // object or null.
            return GetTags(mReportParams);
        }

        public override void SetContent(IReportParameters par)
        {
            // base.SetContent receives any non-null parameters, while the report's own fields are
            // filled only for a JpJsWoParamsObj.
            if (par == null)
                return;
            base.SetContent(par);
            JpJsWoParamsObj p = par as JpJsWoParamsObj;
            if (p == null)
                return;
            SetWorkersAndTags(p.WorkersList, p);
            CBWorkers.Checked = (p.RepType & JpJsWoParamsObj.JpJsWoRepType.Workers) != 0;
            CBWorkersDays.Checked = (p.RepType & JpJsWoParamsObj.JpJsWoRepType.WorkersDays) != 0;
            CBBusines.Checked = p.BusinesAgrChecked;
            CBBusinesAgg.SelectedID = p.BusinesAgrId;
            CBPrivate.Checked = p.PrivateAgrChecked;
            CBPrivateAgg.SelectedID = p.PrivateAgrId;
            CBUnknown.Checked = p.UnknownRoutesChecked;
            CBHighlight.Checked = p.HighlightBusinessInFreeDay;
            CBAnonim.Checked = p.ShowAnonimDrive;
            CBHideEmptyDays.Checked = p.HideEmptyDays;
            CBPrivAccess.Checked = p.ShowWorkersPrivRoutesAccess;
            CBPrivDenied.Checked = p.ShowWorkersPrivRoutesDenied;
            // Copies at most seven entries and stops at the end of the array, so a 5-entry array
            // sets Sunday to Thursday only; a null or short array leaves the remaining day boxes
            // as they were.
            for (int i = 0; i < 7 && p.Days != null && i < p.Days.Length; i++)
                CBDays[i].Checked = p.Days[i];
        }

        [Browsable(false)]
        public override IReportParameters Parameters
        {
            get
            {
                if (DesignMode)
                    return null;
                return CheckData() ? mReportParams : null;
            }
            set
            {
                // The cast throws for another parameter type before SetContent runs; a null value
                // passes the cast, SetContent then returns at once, and CheckData makes a new
                // object on the next read.
                mReportParams = (JpJsWoParamsObj)value;
                SetContent(value);
            }
        }
    }
}
