using System;

namespace Torlafen.Utils.CommonClasses.Fleet
{
    /// <summary>
    /// One fuel-card transaction as Solrinia sent it (table FuelBuyTransactions): its Details
    /// XML, and the vehicle and expense it was matched to (none while unmatched).
    /// </summary>
    public class FuelBuyTransaction
    {
        public int IdTransaction { get; set; }
        public int? IdMeasureObject { get; set; }
        public int? IdExpense { get; set; }
        public DateTime TransactionDate { get; set; }
        public string Details { get; set; }

        private ITransactionData mData;

        public ITransactionData TransactionData
        {
            get { return mData ?? (mData = new FuelBuyTransactionData(Details)); }
        }

        /// <summary>The text (lower-case) is found in the card, the registration number, the station, the place or the product.</summary>
        public bool Match(string text)
        {
            ITransactionData d = TransactionData;
            foreach (string s in new[] { d.NumerKarty, d.NumerRej, d.IDStacji, d.Miejscowosc, d.NazwaProduktu })
                if (s != null && s.ToLower().Contains(text))
                    return true;
            return false;
        }
    }
}
