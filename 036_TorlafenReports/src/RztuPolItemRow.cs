using System;
using Torlafen.Kernel;

namespace Torlafen.Reports
{
    /// <summary>
    /// One row of the RZTU_POL tables; RZTZ_PO's row comparer reads its kind.
    /// </summary>
    public class RztuPolItemRow
    {
        public ERowType RowType = ERowType.Normal;
        public int? IdMo;
        /// <summary>Work time between refuellings, in seconds.</summary>
        public int? WorkTimeBT;
        public DateTime? TankTime;
    }
}
