/*
 * Wraps a nullable database id as an EDistanceMeasureType value and gets its display text from
 * EnumNames.ToLocalName.
 */
using System;
using Torlafen.DataTypes;

namespace Torlafen.Kernel
{
    public class CDistanceMeasureType
    {
        public EDistanceMeasureType Type { get; private set; }

        public CDistanceMeasureType(int? idDistanceMeasureType)
        {
            // A null id becomes -1, and the cast does not check that the number is a defined enum
            // member.
            Type = (EDistanceMeasureType)(idDistanceMeasureType.HasValue ? (short)idDistanceMeasureType.Value : -1);
        }

        public CDistanceMeasureType(EDistanceMeasureType type)
        {
            Type = type;
        }

        public override string ToString()
        {
            return EnumNames.ToLocalName(Type);
        }
    }
}
