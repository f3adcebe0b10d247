/*
 * Pairs a ProtocolCfg owner type with a display name; ToString returns that name, so controls that
 * show items through ToString display it.
 */
using Torlafen.Kernel;
using System;

namespace Torlafen.FleetMgr
{
    public class OwnerTypeInfo
    {
        public ProtocolCfg.OwnerTypes Type = ProtocolCfg.OwnerTypes.FromSupervisor;
        public string Name = "";
        public OwnerTypeInfo(ProtocolCfg.OwnerTypes type, string name)
        {
            Type = type;
            Name = name;
        }
        public override string ToString()
        {
            return Name;
        }
    }


}
