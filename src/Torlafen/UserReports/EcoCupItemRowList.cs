/*
 * Sort orders rows by descending Rating through CompareTo, and places are then numbered from 1 in
 * that order.
 */
using System.Collections.Generic;

namespace Torlafen.UserReports
{
    class EcoCupItemRowList : List<EcoCupItemRow>
    {
        internal void SetCupPlaces()
        {
            Sort();
            int place = 1;
            foreach (EcoCupItemRow item in this)
                item.Place = place++;
        }
    }

}
