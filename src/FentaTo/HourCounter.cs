/*
 * Counts events per UTC clock hour and estimates an hourly rate. The estimate adds the current
 * hour's count to the previous hour's total, weighted by the minutes left in this hour. Increment
 * and CounterValue both roll the hour over when the clock hour changes.
 */
using System;

namespace FentaTo
{
    public class HourCounter
    {
        #region Variables
        int LastPerHour = 0;
        int ActualPerHour = 0;
        int CounterHour = 0;
        #endregion

        public HourCounter()
        {
        }
        public void Increment()
        {
            DateTime dt = DateTime.UtcNow;

            if (dt.Hour != CounterHour)
            {
                CounterHour = dt.Hour;
                LastPerHour = ActualPerHour;
                ActualPerHour = 0;
            }
            ActualPerHour++;
        }
        public int CounterValue
        {
            get
            {
                DateTime dt = DateTime.UtcNow;

                if (dt.Hour != CounterHour)
                {
                    CounterHour = dt.Hour;
                    LastPerHour = ActualPerHour;
                    ActualPerHour = 0;
                }

                // At minute 15, with 40 events last hour and 10 so far: (45/60)*40 + 10 = 40.
                return (int)(((60 - dt.Minute) / 60.0d) * LastPerHour + ActualPerHour);
            }
        }
    }
}
