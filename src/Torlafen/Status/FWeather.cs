using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.MapInterface;

namespace Torlafen.Status
{
    /// <summary>
    /// The status map's weather window for the point under the cursor (menu function 2, which
    /// the status map does not add to its menu). No weather service is in the source, so the
    /// window shows the point it was asked for.
    /// </summary>
    public class FWeather : Form
    {
        private readonly Label mLabel = new Label();

        public FWeather()
        {
            mLabel.Dock = DockStyle.Fill;
            mLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            Controls.Add(mLabel);
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new System.Drawing.Size(260, 80);
        }

        /// <summary>The point the weather is asked for.</summary>
        public PositionPoint WeatherPoint { get; set; }

        public bool InitContent()
        {
            if (LC.Localizer != null)
                Text = LC.Localizer["StatusMod.Weather"];
            if (WeatherPoint != null)
                mLabel.Text = WeatherPoint.ToString("{X}3 {k} - {x}3 {K}");
            return true;
        }
    }
}
