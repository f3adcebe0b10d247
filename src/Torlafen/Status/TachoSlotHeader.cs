using System.Windows.Forms;

namespace Torlafen.Status
{
    /// <summary>
    /// Header of a tachograph slot tab of StatusTacho: the driver, the current activity and the
    /// day's rest, ready, work and drive times.
    /// </summary>
    internal class TachoSlotHeader : UserControl
    {
        private readonly Label mDriver = new Label();
        private readonly Label mState = new Label();
        private readonly Label mTimes = new Label();

        public TachoSlotHeader()
        {
            foreach (Label l in new Label[] { mTimes, mState, mDriver })
            {
                l.Dock = DockStyle.Top;
                l.AutoSize = false;
                l.Height = 20;
                Controls.Add(l);
            }
        }

        /// <summary>Shows the slot's driver, activity and day times.</summary>
        public void SetHeader(TachoSlotData slot)
        {
            mDriver.Text = slot.DriverName;
            mState.Text = slot.State.ToString();
            mTimes.Text = string.Format("{0} / {1} / {2} / {3}", slot.DayTime_Rest, slot.DayTime_Ready, slot.DayTime_Work, slot.DayTime_Drive);
        }

        /// <summary>Clears the header while no vehicle is selected.</summary>
        public void CleanHeader()
        {
            mDriver.Text = "";
            mState.Text = "";
            mTimes.Text = "";
        }
    }
}
