/*
 * Holds an integer subtype code with an optional name, both fixed by the constructor.
 */
using System;

namespace Torlafen.Service.Devices
{    
    public class DeviceSubtype
    {
        public int Subtype { get; private set; }
        public string Name { get; private set; }

        public DeviceSubtype(int subtype, string name)
        {
            Subtype = subtype;
            Name = name;
        }

        public override string ToString()
        {
            // A null name falls back to the code, so (7, null) prints "7".
            return Name ?? Convert.ToString(Subtype);
        }
    }
}
