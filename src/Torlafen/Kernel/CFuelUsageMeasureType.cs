/*
 * Converts a nullable fuel usage measure id into EFuelUsageMeasureType, or takes the enum
 * directly, and gets its display text from EnumNames.ToLocalName.
 */
using System;
using Torlafen.DataTypes;

namespace Torlafen.Kernel
{
    public class CFuelUsageMeasureType
    {
        public EFuelUsageMeasureType Type { get; private set; }

        public CFuelUsageMeasureType(int? idFuelUsageMeasureType)
        {
            // A null id falls back to 0, and any other int is cast with no range check.
            Type = (EFuelUsageMeasureType)(idFuelUsageMeasureType.HasValue ? idFuelUsageMeasureType.Value : 0);
        }

        public CFuelUsageMeasureType(EFuelUsageMeasureType type)
        {
            Type = type;
        }

        public override string ToString()
        {
            return EnumNames.ToLocalName(Type);
        }
    }
}
