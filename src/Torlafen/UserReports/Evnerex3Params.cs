/*
 * Collects the EVNEREX3 parameters into one reused Evnerex3ParamsObj and shows stored parameters
 * back in the controls. Reading Parameters checks that a vehicle is selected and that the stop
 * time is a whole number, and returns null when either check fails.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Torlafen.Kernel;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Parameter panel of the EVNEREX3 report (planned visits against their execution): period,
    /// one vehicle and the stop time filter (stops longer, or shorter, than the given minutes).
    /// </summary>
    public class Evnerex3Params : OneVehicleParams
    {
        private Evnerex3ParamsObj mReportParams = new Evnerex3ParamsObj();
        private CheckBox CBGreater;
        private TextBox TBStopTime;

        public Evnerex3Params()
            : base("EVNEREX3", false)
        {
            CBGreater = AddOption("Greater", true);
            // Starts at 0; the Greater box picks whether the report keeps stops longer or shorter
            // than this value.
            TBStopTime = AddText("FiltrStopTime", "0");
        }

        private bool CheckData()
        {
            if (mReportParams == null)
                mReportParams = new Evnerex3ParamsObj();

            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;
            mReportParams.MOID = GetSelectedVehicle();
            mReportParams.VehicleName = ObjectList.SelectedMOName;
            // A negative id means no vehicle is chosen; no message is shown here.
            if (mReportParams.MOID < 0)
                return false;
            int time;
            // Only whole numbers pass, e.g. '15' is taken, while '15.5' or an empty box shows the
            // warning and yields no parameters.
            if (!Int32.TryParse(TBStopTime.Text.Trim(), out time))
            {
                TorlafenMessageBox.Show(Torlafen.LangTools.LC.Localizer["StdReports.LenFilterFail"], Torlafen.LangTools.LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            mReportParams.Greater = CBGreater.Checked;
            mReportParams.FiltrStopTime = time;
            return true;
        }

        public override void SetContent(IReportParameters par)
        {
            if (par == null)
                return;
            base.SetContent(par);
            Evnerex3ParamsObj p = par as Evnerex3ParamsObj;
            if (p == null)
                return;
            SetSelectedVehicle(p.MOID);
            CBGreater.Checked = p.Greater;
            // The stop time is written back as plain integer text, which CheckData parses again.
            TBStopTime.Text = p.FiltrStopTime.ToString();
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
                // Another parameter type throws InvalidCastException; null is kept and CheckData
                // later creates a new object.
                mReportParams = (Evnerex3ParamsObj)value;
                SetContent(value);
            }
        }
    }
}
