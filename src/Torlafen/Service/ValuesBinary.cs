/*
 * Holds a boolean Value that applies from Start to Stop.
 */
using System;
using System.Data.SqlTypes;

namespace Torlafen.Service
{
    class ValuesBinary
    {
        public DateTime Start;
        public DateTime Stop;
        public bool Value;

    }
}
