/*
 * Shows a fixed card with a logo, contact texts and a clickable address. Clicking the address
 * passes Process.Start a mailto address whose subject names the current database.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using Torlafen.Kernel;

namespace Torlafen.CardFiles.ETollBalance
{
    public partial class ETollBalanceEmptyStateCard : UserControl
    {
        /// <summary>
        /// {0} is the recipient and {1} the shortened database name.
        /// </summary>
        private const string MailToString = "mailto:{0}?subject=Aktywacja e-TOLL dla bazy {1}";

        public ETollBalanceEmptyStateCard()
        {
            InitializeComponent();

            // Must follow InitializeComponent, which creates pbLogo.
            this.pbLogo.Image = ResData.Properties.Resources.ETollBalanceLogo;
        }

        private void llMailTo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string dataBaseName = AGS.CurrentDBName;
            // "Torlafen_Firma" becomes "Firma"; otherwise the second '_' segment is taken ("X_Firma_2"
            // gives "Firma"), and a name without '_' is used as is.
            if (dataBaseName.IndexOf("Torlafen_")==0) 
                dataBaseName = dataBaseName.Substring("Torlafen_".Length);
            else if (dataBaseName.IndexOf('_') >= 0)
                dataBaseName = dataBaseName.Split('_')[1];

            // The recipient is the link's own text, so editing llMailTo.Text also changes where
            // the mail goes.
            Process.Start(string.Format(MailToString, this.llMailTo.Text, dataBaseName));
        }
    }
}
