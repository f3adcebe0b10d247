/*
 * Holds one sensor type as a cache entry: its name, global id and compound-sensor flag, and it
 * displays as its name.
 */
using FentaTo;

namespace Torlafen.Kernel
{
    public class SensorTypeObj : BaseCacheObj
    {
        public string Name;
        public int GlobalID;
        public bool IsCompoundSensor;
        public override string ToString()
        {
            return Name;
        }
    }
}
