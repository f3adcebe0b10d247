/*
 * Read-only snapshot of one e-toll account: its id, its balance and the time of that balance, all
 * set once by the constructor.
 */
using System;

namespace Torlafen.CardFiles.ETollBalance
{
    public class ETollBalance
    {
        public int IdETollBalance { get; private set; }
        public double Balance { get; private set; }
        public DateTime BalanceDate { get; private set; }

        public ETollBalance(int idEtollBalance, double balance, DateTime balanceDate)
        {
            IdETollBalance = idEtollBalance;
            Balance = balance;
            BalanceDate = balanceDate;
        }
    }
}
