/*
 * Maps a SqlInt16 fuel type id onto EFuelType and gets the display text from
 * EnumNames.ToLocalName.
 */
using System;
using Torlafen.DataTypes;
using System.Data.SqlTypes;

namespace Torlafen.Kernel
{
    public class CFuelType
    {
        public EFuelType Type { get; private set; }

        public CFuelType(SqlInt16 idFuelType)
        {
            // A SQL NULL becomes -1, and a non-null value keeps its 16-bit number unchanged.
            Type = (EFuelType)(short)(idFuelType.IsNull ? -1 : idFuelType.Value);
        }

        public CFuelType(EFuelType type)
        {
            Type = type;
        }

        public override string ToString()
        {
            return EnumNames.ToLocalName(Type);
        }
    }
}
