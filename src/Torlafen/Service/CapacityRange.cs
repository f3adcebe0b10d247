/*
 * Holds an integer range; ToString prints "min - max", or "> min" when Max is Int32.MaxValue,
 * which marks an open upper end.
 */
using System;

namespace Torlafen.Service
{
    class CapacityRange
    {
        public CapacityRange(Int32 min, Int32 max)
        {
            Min = min;
            Max = max;
        }

        public Int32 Min;

        public Int32 Max;

        public override string ToString()
        {
            if (Max != Int32.MaxValue)
                return String.Format("{0} - {1}", Min, Max);
            else
                return String.Format("> {0}", Min);
        }
    }
}
