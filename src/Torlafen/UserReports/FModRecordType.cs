/*
 * Bit flags that select record fields, so values can be combined with bitwise OR.
 */
using System;

namespace Torlafen.UserReports
{
    [Flags]
    enum FModRecordType
    {
        None = 0,
        Worker = 1,
        Target = 2,
        Distance = 4,
        From = 8,
        To = 16,

        /// <summary>
        /// All is 1+2+4+8+16 = 31, with every single flag set.
        /// </summary>
        All = (Worker |
                Target |
                Distance |
                From |
                To)
    }
}
