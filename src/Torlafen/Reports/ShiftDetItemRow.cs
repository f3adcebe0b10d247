using System;
using Torlafen.Kernel;

namespace Torlafen.Reports
{
    /// <summary>
    /// One row of the SHIFTDET table: a vehicle's day (DataRow) or its whole period (CarRow), the
    /// gap between vehicles (EmptyRow) and the total of all vehicles (SumRow); the distances are in
    /// km, a shift without a route has none.
    /// </summary>
    public class ShiftDetItemRow
    {
        public ERowType RowType;
        public int? IdMo;
        public string MOName = "";
        /// <summary>The local day of a DataRow; none for the other rows.</summary>
        public DateTime? Date;
        public double? Shift1Distance;
        public double? Shift2Distance;
        public double? Shift3Distance;
        public double? FreeTimeDistance;

        /// <summary>The distances of the shifts and the free time together; none when none was driven.</summary>
        public double? TotalDistance
        {
            get
            {
                if (!Shift1Distance.HasValue && !Shift2Distance.HasValue && !Shift3Distance.HasValue && !FreeTimeDistance.HasValue)
                    return null;
                return (Shift1Distance ?? 0) + (Shift2Distance ?? 0) + (Shift3Distance ?? 0) + (FreeTimeDistance ?? 0);
            }
        }

        /// <summary>Adds the distance driven in the shift of the number (1-3; the free time is 4).</summary>
        public void AddDistance(int shiftNumber, double distance)
        {
            switch (shiftNumber)
            {
                case 1: Shift1Distance = (Shift1Distance ?? 0) + distance; break;
                case 2: Shift2Distance = (Shift2Distance ?? 0) + distance; break;
                case 3: Shift3Distance = (Shift3Distance ?? 0) + distance; break;
                default: FreeTimeDistance = (FreeTimeDistance ?? 0) + distance; break;
            }
        }

        /// <summary>Adds the distances of another row into this sum row.</summary>
        public void AddRow(ShiftDetItemRow row)
        {
            if (row.Shift1Distance.HasValue) AddDistance(1, row.Shift1Distance.Value);
            if (row.Shift2Distance.HasValue) AddDistance(2, row.Shift2Distance.Value);
            if (row.Shift3Distance.HasValue) AddDistance(3, row.Shift3Distance.Value);
            if (row.FreeTimeDistance.HasValue) AddDistance(4, row.FreeTimeDistance.Value);
        }
    }
}
