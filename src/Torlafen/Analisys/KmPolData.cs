/*
 * Holds the in-memory rows of the per-day distance and cost report and the raw data they are built
 * from: routes, tagged expenses and user details. KmPolItemRow is either one day or the closing
 * total. Its computed properties turn the nullable figures, the list of visited cities and the
 * target type into display text and a row total. AddOneToSum folds day rows into a total row.
 */
using System;
using System.Collections.Generic;
using System.Text;
namespace Torlafen.Analisys
{
    internal class KmPolItemRow : IComparable
    {
       public Torlafen.Kernel.ERowType RowType;
       public DateTime? Day;

       public string TargetName
       {
           get
           {
               string t = "";
               switch (TargetType)
               {
                   case ETargetType.FreeDay: t = "Dzień wolny"; break;
                   case ETargetType.PrivateRoute: t = "Prywatnie"; break;
                   case ETargetType.WorkDay: t = "Służbowy"; break;
                   case ETargetType.Nothing: t = "-"; break;
               }
               // The label is picked first but discarded for sum rows and any other non-normal
               // row, which show no target.
               if (RowType != Kernel.ERowType.Normal)
                   return "";
               return t;
           }
       }
       public ETargetType TargetType = ETargetType.WorkDay;

       public string DayStr
       {
           get
           {
               string day=""; 
               if(Day.HasValue)
               {
                   // The ddd part appends the day name, abbreviated in the current culture.
                   day =Day.Value.ToString("dd.MM.yyyy ddd");
               }
               // A sum row reads "Razem" whatever Day holds.
               if (RowType == Kernel.ERowType.SumRow)
               {
                   day = "Razem";
               }
               return day;
           }
       }

       public double? Distance;
       public double? KmRate;
       public double? KmCost;
       public double? Cost1;
       public double? Cost2;
       public double? Cost3;
       public double? Cost4;

       public double? CostAll
       {
           get
           {
               double c1 = Cost1.HasValue ? Cost1.Value : 0;
               double c2 = Cost2.HasValue ? Cost2.Value : 0;
               double c3 = Cost3.HasValue ? Cost3.Value : 0;
               double c4 = Cost4.HasValue ? Cost4.Value : 0;
               // Only the four expense columns are added, with nulls counted as 0. KmCost is not
               // part of this total.
               double cost = c1 + c2 + c3 + c4;
               // A total that rounds to 0.0, such as 0.03, is returned as null so the cell stays
               // empty.
               if (Math.Round(cost, 1) == 0)
                   return null;
               return cost;
           }
       }

       public string RouteName
       {
           get
           {
               StringBuilder str = new StringBuilder();
               // Placeholder starting values, so the first non-empty name is kept unless it equals
               // one of them.
               string previous = ":-)";
               List<string> lst = new List<string>();
               string oldname = ";)";
               // The first pass drops empty names and repeats that sit next to each other. For
               // example, A, B, B, "", B, C becomes A, B, C, because the empty entry does not
               // reset oldname. The joined text is then "A - B - C".
               foreach (var it in Cities)
               {
                   if (string.IsNullOrEmpty(it))
                       continue;
                   if (oldname.Equals(it))
                       continue;
                   lst.Add(it);
                   oldname = it;
               }
               foreach (var it in lst)
               {
                   if (it.Equals(previous))
                       continue;
                   previous = it;
                   string delim = "";
                   if (str.Length > 0)
                       delim = " - ";


                   if(it.Length>0)
                       str.AppendFormat("{0}{1}", delim, it);
               }
               return str.ToString();
           }
       }

       public List<string> Cities = new List<string>();

       /// <summary>
       /// On a working day, a row with no distance gets Nothing, otherwise WorkDay. On a free day
       /// it gets FreeDay, or PrivateRoute when some distance was driven.
       /// </summary>
       public ETargetType GetTarget(bool workday)
       {
           ETargetType rv = ETargetType.WorkDay;
           if (workday)
           {
               rv = ETargetType.Nothing;
               if (Distance.HasValue && Distance > 0)
                   rv = ETargetType.WorkDay;
           }
           else
           {
               rv = ETargetType.FreeDay;
               if (Distance.HasValue && Distance > 0)
                   rv = ETargetType.PrivateRoute;
           }
           return rv;
       }

       public void AddOneToSum(KmPolItemRow it)
       {
           // Calling this turns the receiver into the total row. A null on either side counts as
           // 0, so after the first call every summed field is non-null. KmRate, Day and Cities are
           // not touched, so the total has no rate, shows "Razem" and has an empty route.
           RowType = Kernel.ERowType.SumRow;
           double csum=Distance.HasValue? Distance.Value:0;
           double cgg = it.Distance.HasValue ? it.Distance.Value : 0;
           Distance = csum + cgg;

           csum = KmCost.HasValue ? KmCost.Value : 0;
           cgg = it.KmCost.HasValue ? it.KmCost.Value : 0;
           KmCost = csum + cgg;

           csum = Cost1.HasValue ? Cost1.Value : 0;
           cgg = it.Cost1.HasValue ? it.Cost1.Value : 0;
           Cost1 = csum + cgg;

           csum = Cost2.HasValue ? Cost2.Value : 0;
           cgg = it.Cost2.HasValue ? it.Cost2.Value : 0;
           Cost2 = csum + cgg;

           csum = Cost3.HasValue ? Cost3.Value : 0;
           cgg = it.Cost3.HasValue ? it.Cost3.Value : 0;
           Cost3 = csum + cgg;


           csum = Cost4.HasValue ? Cost4.Value : 0;
           cgg = it.Cost4.HasValue ? it.Cost4.Value : 0;
           Cost4 = csum + cgg;
       }

       public int CompareTo(object obj)
       {
         // Orders rows by route text using string.CompareTo. An argument that is not a
         // KmPolItemRow makes the cast throw.
         KmPolItemRow arg=(KmPolItemRow)obj;
         return this.RouteName.CompareTo(arg.RouteName);
       }
    }

    //================================================
    internal class KmPolRoute
    {
        /// <summary>
        /// The coordinates stay null when the service gave no location. Recalculate later fills
        /// StartName and StopName.
        /// </summary>
        public int IdEvent;
        public DateTime RouteStart;
        public DateTime RouteStop;
        public double? Distance;
        public double? LatitudeStart;
        public double? LongitudeStart;
        public double? LatitudeStop;
        public double? LongitudeStop;
        public string StartName;
        public string StopName;
    }

    //=======================================================
    internal class ExpenseItem
    {
        /// <summary>
        /// There is one instance per expense-tag pair, so an expense with two tags appears twice
        /// with the same IdExpense.
        /// </summary>
        public int IdExpense;
        public DateTime Date;
        public double Cost;
        public int IdExpenseTag;
    }

    //======================================================
    internal class KmUserData
    {
        public string Name;
        public string LastName;
        public string City;
        public string PostCode;
        public string Post;
        public string StreetAddr;
        public string Appointment;
    }
}
