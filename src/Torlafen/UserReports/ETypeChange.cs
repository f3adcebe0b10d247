/*
 * Numbers four change kinds from 1, so the default zero matches none of them.
 */
using System;

namespace Torlafen.UserReports
{
    public enum ETypeChange
    {
        Type = 1,
        Min = 2,
        Max = 3,
        Comment = 4
    }
}
