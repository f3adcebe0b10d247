/*
 * Response body whose Result list LoadETollBalances reads as the account balances.
 */
using System.Collections.Generic;
using BradeZaWebApi.Presentation.Http.Shared;

namespace Torlafen.CardFiles.ETollBalance
{
    public class GetETollBalanceResponse : AbstractResponse
    {
        public List<ETollBalance> Result { get; set; }
    }
}
