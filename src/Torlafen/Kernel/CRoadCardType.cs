/*
 * Maps a SqlByte road card type id onto ERoadCardType and gets its display text from
 * EnumNames.ToLocalName.
 */
using System;
using Torlafen.DataTypes;
using System.Data.SqlTypes;

namespace Torlafen.Kernel
{
    public class CRoadCardType
    {
        public ERoadCardType Type { get; private set; }

        public CRoadCardType(SqlByte idRoadCardType)
        {
            // A byte widens to 0..255, so -1 can only come from SQL NULL: NULL gives -1, and 3
            // gives 3.
            Type = (ERoadCardType)(short)(idRoadCardType.IsNull ? -1 : idRoadCardType.Value);
        }

        public CRoadCardType(ERoadCardType type)
        {
            Type = type;
        }

        public override string ToString()
        {
            return EnumNames.ToLocalName(Type);
        }
    }
}
