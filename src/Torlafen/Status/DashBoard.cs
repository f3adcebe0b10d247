using System.Drawing;
using System.Windows.Forms;

namespace Torlafen.Status
{
    /// <summary>
    /// The dashboard of StatusDashboard: shows the readings of the last DashboardPacket (speed,
    /// engine speed, fuel in percent of the tank, voltage, odometer, ignition).
    /// </summary>
    public class DashBoard : UserControl
    {
        private DashboardPacket mPacket = new DashboardPacket();

        public DashBoard()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>
        /// The packet shown; the control keeps its own copy and repaints.
        /// </summary>
        public DashboardPacket Packet
        {
            get { return mPacket; }
        }

        /// <summary>
        /// Takes the packet's readings and repaints.
        /// </summary>
        public void Start(DashboardPacket packet)
        {
            mPacket.Set(packet);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            string[] lines =
            {
                string.Format("{0:F0} km/h", mPacket.Speed),
                string.Format("{0:F0} rpm", mPacket.EngineSpeed),
                string.Format("{0:F0} %", mPacket.Fuel),
                string.Format("{0:F1} V", mPacket.Voltage),
                string.Format("{0:F1} km", mPacket.Distance),
            };
            using (Brush br = new SolidBrush(mPacket.Ignition ? ForeColor : Color.Gray))
            {
                float y = 4;
                foreach (string line in lines)
                {
                    e.Graphics.DrawString(line, Font, br, 4, y);
                    y += Font.GetHeight(e.Graphics) + 2;
                }
            }
        }
    }
}
