/*
 * An aggregation index keyed by base name plus an integer Index. Equals compares both, while
 * GetHashCode defers to the base class and ignores Index.
 */
using System;

namespace Torlafen.ASAgregation
{
    internal class EventObjIndex : AgregObjIndex
    {
        public int Index;

        public EventObjIndex(string baseName) : base(baseName)
        {
            Index = 0;
        }

        public override bool Equals(object obj)
        {
            // Objects of another type, or null, compare unequal.
            EventObjIndex ind = obj as EventObjIndex;
            return (ind != null && ind.BaseName == BaseName && ind.Index == Index);
        }

        public override int GetHashCode()
        {            
            return base.GetHashCode();
        }
    }
}
