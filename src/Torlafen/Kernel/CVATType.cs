/*
 * Maps a SqlByte tax type id onto EVATType and gets its display text from EnumNames.ToLocalName.
 */
using System;
using Torlafen.DataTypes;
using System.Data.SqlTypes;

namespace Torlafen.Kernel
{
    public class CVATType
    {
        public EVATType Type { get; private set; }

        public CVATType(SqlByte idTaxType)
        {
            // A SQL NULL becomes -1, which no byte id can produce, so a missing tax type stays
            // distinct from every stored id.
            Type = (EVATType)(short)(idTaxType.IsNull ? -1 : idTaxType.Value);
        }

        public CVATType(EVATType type)
        {
            Type = type;
        }

        public override string ToString()
        {
            return EnumNames.ToLocalName(Type);
        }
    }
}
