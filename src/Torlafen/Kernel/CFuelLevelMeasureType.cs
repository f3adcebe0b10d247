/*
 * Converts a nullable fuel level measure id into EFuelLevelMeasureType, or takes the enum
 * directly, and gets its display text from EnumNames.ToLocalName.
 */
using System;
using Torlafen.DataTypes;

namespace Torlafen.Kernel
{
    public class CFuelLevelMeasureType
    {
        public EFuelLevelMeasureType Type { get; private set; }

        public CFuelLevelMeasureType(int? idFuelMeasureType)
        {
            // A null id falls back to 0, unlike CDistanceMeasureType, which uses -1 for null.
            Type = (EFuelLevelMeasureType)(idFuelMeasureType.HasValue ? idFuelMeasureType.Value : 0);
        }

        public CFuelLevelMeasureType(EFuelLevelMeasureType type)
        {
            Type = type;
        }

        public override string ToString()
        {
            return EnumNames.ToLocalName(Type);
        }
    }
}
