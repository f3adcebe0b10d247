/*
 * List of IFrame items. Sort orders them by ascending RecordTime, but only when called through
 * FrameCollection, because it hides List.Sort.
 */
using System;
using System.Collections.Generic;
using Torlafen.SharedObj;

namespace Torlafen.SrvTools
{
    public class FrameCollection: List<IFrame>
    {
        public void Sort()
        {
            base.Sort(delegate(IFrame i1, IFrame i2)
                { return i1.RecordTime.CompareTo(i2.RecordTime); });
        }
    }
}
