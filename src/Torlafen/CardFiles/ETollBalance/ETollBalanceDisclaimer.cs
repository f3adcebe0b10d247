using System.Windows.Forms;
using Torlafen.ResData.Properties;

namespace Torlafen.CardFiles.ETollBalance
{
    /// <summary>
    /// The information mark shown under the e-TOLL balance cards while the balances are listed.
    /// </summary>
    public class ETollBalanceDisclaimer : UserControl
    {
        private readonly PictureBox pbIcon;

        public ETollBalanceDisclaimer()
        {
            pbIcon = new PictureBox();
            pbIcon.Image = Resources.ETollBalanceInfo;
            pbIcon.SizeMode = PictureBoxSizeMode.CenterImage;
            pbIcon.Dock = DockStyle.Left;
            pbIcon.Width = 25;
            Controls.Add(pbIcon);
        }
    }
}
