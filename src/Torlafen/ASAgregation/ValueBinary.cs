/*
 * Describes one interval of a binary state between Start and Stop. It can be marked as merged with
 * an earlier interval that began at MergedStart.
 */
namespace Torlafen.ASAgregation
{
    using System;
    class ValueBinary
    {
        public DateTime Start;
        public DateTime Stop;
        public bool State;
        public bool Merged = false;
        public DateTime MergedStart = DateTime.MinValue;

        public ValueBinary() {
        }

        public bool IsContinuity(ValueBinary val)
        {
            // Continuity needs the same State and a matching start. For a merged value with
            // MergedStart set, MergedStart stands in for Start: with MergedStart = T, val.Start =
            // T matches, but val.Start = Start does not.
            if (Merged) {
                if (MergedStart != DateTime.MinValue) {
                    if (MergedStart == val.Start && State == val.State)
                        return true;
                } else if (Start == val.Start && State == val.State) {
                    return true;
                }
            } else if (Start == val.Start && State == val.State) {
                return true;
            }
            return false;
        }
    }
}
