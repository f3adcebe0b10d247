/*
 * Turns a SqlByte fuel calculation id into an EFuelCalc and gets its display text from
 * EnumNames.ToLocalName.
 */
using System;
using Torlafen.DataTypes;
using System.Data.SqlTypes;

namespace Torlafen.Kernel
{
    public class CFuelCalc
    {
        public EFuelCalc Type { get; private set; }

        public CFuelCalc(SqlByte idFuelCalc)
        {
            // A SQL NULL maps to 0, so a missing value reads the same as a stored id of 0.
            Type = (EFuelCalc)(idFuelCalc.IsNull ? (byte)0 : idFuelCalc.Value);
        }

        public CFuelCalc(EFuelCalc type)
        {
            Type = type;
        }

        public override string ToString()
        {
            return EnumNames.ToLocalName(Type);
        }
    }
}
