/*
 * Pairs a counter type value with its name, and ToString returns that name for anything that
 * formats the object.
 */
using Torlafen.DataTypes;

namespace Torlafen.Kernel
{
    public class CounterType
    {
        public CounterTypes Type;
        public string Name;

        public CounterType(CounterTypes type, string name)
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
