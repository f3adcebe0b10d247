using System.Globalization;
using System.Windows.Forms;

namespace Torlafen.CardFiles.ETollBalance
{
    /// <summary>
    /// One e-TOLL account in the balance panel: its number, its balance and when the balance was
    /// read. Update shows a newer reading of the same place in the list.
    /// </summary>
    public class ETollBalanceCard : UserControl
    {
        private readonly Label lblAccount = new Label();
        private readonly Label lblBalance = new Label();
        private readonly Label lblDate = new Label();

        public ETollBalanceCard()
        {
            Height = 70;
            lblAccount.SetBounds(10, 5, 280, 18);
            lblBalance.SetBounds(10, 24, 280, 22);
            lblBalance.Font = new System.Drawing.Font(Font.FontFamily, 12f, System.Drawing.FontStyle.Bold);
            lblDate.SetBounds(10, 48, 280, 18);
            Controls.AddRange(new Control[] { lblAccount, lblBalance, lblDate });
        }

        public void Update(ETollBalance balance)
        {
            lblAccount.Text = balance.IdETollBalance.ToString(CultureInfo.CurrentCulture);
            lblBalance.Text = balance.Balance.ToString("N2", CultureInfo.CurrentCulture);
            lblDate.Text = balance.BalanceDate.ToString("g", CultureInfo.CurrentCulture);
        }
    }
}
