/*
 * Builds a 298×80 card with an info icon and two caller-supplied text lines, which replace the
 * designer's default label texts.
 */
using Torlafen.ResData.Properties;
using System.Drawing;
using System.Windows.Forms;

namespace Torlafen.CardFiles.ETollBalance
{
    public partial class ETollBalanceInformationStateCard : UserControl
    {
        public ETollBalanceInformationStateCard(string infoTextLine1, string infoTextLine2)
        {
            // Must run first, because it creates the picture box and labels assigned below.
            InitializeComponent();
            pbDisclaimerIcon.Image = Resources.ETollBalanceInfo;
            lblInfoText1.Text = infoTextLine1;
            lblInfoText2.Text = infoTextLine2;
        }
    }
}
