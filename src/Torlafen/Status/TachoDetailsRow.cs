/*
 * Holds one limit row of a tachograph details table: a fixed maximum, an optional current value,
 * and the strings shown for both. Act is null until a caller sets it, and each derived value falls
 * back to Max or "--" while it is null. The base class formats values through AGS.TimeSpanFormat,
 * while TachoDetailsRowDay overrides both strings to show plain whole numbers.
 */
using System;

namespace Torlafen.Status
{
    class TachoDetailsRow
    {
        public TachoDetailsRow(string name, string description, int max,
            bool showWarnings = true, bool showRemaining = true)
        {
            Name = name;
            Description = description;
            Max = max;
            RowIndex = -1;
            Act = null;
            ShowWarnings = showWarnings;
            ShowRemaining = showRemaining;
        }

        public int RowIndex { get; set; }
        public String Name { get; private set; }
        public String Description { get; private set; }
        /// <summary>
        /// The constructor takes an int, but the value is stored as a double, so Remaining and both
        /// strings use floating-point subtraction.
        /// </summary>
        public double Max { get; private set; }
        public Double? Act { get; set; }
        public bool ShowRemaining { get; private set; }
        public bool ShowWarnings { get; private set; }

        public double Remaining
        {
            get
            {
                // With no reading, the whole Max counts as remaining. With Max 16200 and Act 4000
                // the result is 12200, and an Act above Max gives a negative result.
                if (Act.HasValue)
                    return (Max - Act.Value);
                return Max;
            }
        }

        public virtual String ActualStr
        {
            get
            {
                if (Act.HasValue)
                    return Torlafen.Kernel.AGS.TimeSpanFormat(false, Act.Value, false, false, false);
                return "--";
            }
        }

        public virtual String RemainingStr
        {
            get
            {
                // ShowRemaining is checked before Act, so such a row stays blank even when it has
                // a reading.
                if (!ShowRemaining)
                    return "";
                if (Act.HasValue)
                {
                    double actRem = Max - Act.Value;
                    return Torlafen.Kernel.AGS.TimeSpanFormat(false, actRem, false, false, true);
                }
                return "--";
            }
        }
    }

    class TachoDetailsRowDay : TachoDetailsRow
    {
        public TachoDetailsRowDay(string name, string description, int max)
            : base(name, description, max)
        {
        }

        public override String RemainingStr
        {
            get
            {
                if (Act.HasValue)
                {
                    double actRem = Max - Act.Value;
                    // The cast truncates toward zero, so Max 2 and Act 0.5 give 1.5, shown as "1".
                    // This override does not look at ShowRemaining.
                    return ((int)actRem).ToString();
                }
                return "--";
            }
        }
        public override String ActualStr
        {
            get
            {
                if (Act.HasValue)
                    return ((int)Act.Value).ToString();
                return "--";
            }
        }
    }
}
