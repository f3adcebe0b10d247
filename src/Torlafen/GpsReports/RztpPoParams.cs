/*
 * Collects the report's parameters in a panel that holds vehicle, tag, date-range and
 * sum/intersection controls. InitContent fills the tree and the tag list, then sets the default
 * dates. Reading Parameters runs CheckData, which writes the controls into the single
 * mReportParams object, or shows a warning and yields null when the selection is incomplete.
 * Setting Parameters stores the object and pushes its values back into the controls. The
 * all-vehicles checkbox enables or disables the tag controls.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.CommonComp.TreeControls;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;

namespace Torlafen.GpsReports
{
    public partial class RztpPoParams : ReportParamsControl, ILocalizable, IFormInitialize
    {
        private RztpPoParamsObj mReportParams=new RztpPoParamsObj();
        /// <summary>
        /// Konstruktor domyślny
        /// </summary>
        public RztpPoParams()
        {
            InitializeComponent();
            Localize();
            DoubleBuffered = true;
        }

        /// <summary>
        /// Ustawia etykiety/opisy
        /// </summary>
        public void Localize()
        {
            BevelLUnit.Text = LC.Localizer["StdReports.RepBevelLUnit"];
            Tooltips.SetSuperTooltip(RBSum, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["UserReports.RBSumTitle2"], "", LC.Localizer["StdReports.RBSumHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Lemon));
            Tooltips.SetSuperTooltip(RBInter, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["UserReports.RBInterTitle2"], "", LC.Localizer["StdReports.RBInterHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Lemon));
            BevelTags.Text = LC.Localizer["StdReports.RepBevelTags"];
            CheckAllTags.Text = LC.Localizer["StdReports.RepCheckAllTags"];
            BevelLUnit.Text = LC.Localizer["TorlafenClient.Cars"];
            RBSum.Text = LC.Localizer["StdReports.RBSum2"];
            RBInter.Text = LC.Localizer["StdReports.RBInter2"];
        }

        /// <summary>
        /// Metoda przeznaczona dla zewnętrznego menedzyra interfejsów, wywoływana po załadowaniu formy
        /// </summary>
        public override bool InitContent()
        {
            MOTree.Initialize();
            TagListView.FillVehicleTags(null);
            // The range first becomes yesterday to today, and SetDefaultDates runs after that.
            DtRange.StartDateTime = DateTime.Today.AddDays(-1);
            DtRange.StopDateTime = DateTime.Today;
            SetDefaultDates("RZTP_PO");
            // The designer leaves this box unchecked, so checking it here raises CheckedChanged,
            // which disables the tag list and both radio buttons.
            CheckAllTags.Checked = true;
            return true;
        }

        /// <summary>
        /// Sprawdza poprawność danych wejściowych, kopiuje do obiektu pomocniczego używanego przez kontett raportu
        /// </summary>
        private bool CheckData()
        {
            // sprawdzenie poprawności danych

            if (mReportParams == null)
                mReportParams = new RztpPoParamsObj();

            // The dates are taken in UTC from the range control.
            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;
            mReportParams.MOList = MOTree.GetCheckedObjectsIDs().ToList();

            // Checking no vehicles produces a warning, and the getter returns null.
            if (mReportParams.MOList.Count < 1)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }

            mReportParams.Sum = RBSum.Checked;
            mReportParams.AllCars = CheckAllTags.Checked;
            mReportParams.TagsList = TagListView.CheckedItemsLst();

            // A tag is required only when "all vehicles" is unchecked. With the box checked, an
            // empty tag list passes.
            if (!mReportParams.AllCars && mReportParams.TagsList.Count == 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedCarTag"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }

            mReportParams.TagsNames = TagListView.CheckedTags2();

            return true;
        }

        public override void SetContent(IReportParameters par)
        {
            // A null argument is ignored. A non-null argument of another type still reaches
            // base.SetContent before the as-cast returns early.
            if (par == null)
                return;

            base.SetContent(par);

            var p = par as RztpPoParamsObj;
            if (p == null)
                return;

            MOTree.CheckObjects(p.MOList);
            CheckAllTags.Checked = p.AllCars;
            RBSum.Checked = p.Sum;
            // Both radio buttons are set explicitly from Sum.
            RBInter.Checked = !p.Sum;
            // All tags are unchecked first so that no earlier selection survives next to the
            // restored one.
            TagListView.UnCheckAll();
            TagListView.CheckItems(p.TagsList.ToArray());
        }


        /// <summary>
        /// In design mode the getter returns null without running CheckData, so no warning dialogs
        /// appear. Outside design mode every read refills and returns the same mReportParams
        /// instance. The setter casts, so another type throws. Setting null is allowed, and
        /// CheckData recreates the object on the next read.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override IReportParameters Parameters { get { return DesignMode ? null : (CheckData() ? mReportParams : null); } set { mReportParams = (RztpPoParamsObj)value; SetContent(value); } }


        /// <summary>
        /// Obsługa zdarzenia "Check all tags"
        /// </summary>
        private void CheckAllTags_CheckedChanged(object sender, EventArgs e)
        {
            // A checked "all vehicles" box makes tag choice irrelevant, so the tag list and the
            // sum/intersection buttons are disabled.
            if (CheckAllTags.Checked)
            {
                TagListView.Enabled = false;
                RBSum.Enabled = false;
                RBInter.Enabled = false;
            }
            else
            {
                TagListView.Enabled = true;
                RBSum.Enabled = true;
                RBInter.Enabled = true;
            }
        }
    }
}
