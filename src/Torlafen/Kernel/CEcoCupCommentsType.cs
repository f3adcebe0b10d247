/*
 * Holds an EcoCupCommentsType, built from an integer id or given directly, and gets its display
 * text from EnumNames.ToLocalName.
 */
using System;
using Torlafen.DataTypes;

namespace Torlafen.Kernel
{
    public class CEcoCupCommentsType
    {
        public EcoCupCommentsType Type { get; private set; }

        public CEcoCupCommentsType(int idType)
        {
            // There is no null case and no range check here, so any int is stored as it is.
            Type = (EcoCupCommentsType)idType;
        }

        public CEcoCupCommentsType(EcoCupCommentsType type)
        {
            Type = type;
        }

        public override string ToString()
        {
            return EnumNames.ToLocalName(Type);
        }
    }
}
