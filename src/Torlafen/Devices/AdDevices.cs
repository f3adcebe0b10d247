/*
 * Holds two record types: an additional-device entry with a numeric value and an optional
 * aggregate id, and one audit row made of a description, an old value and a new value.
 */
namespace Torlafen.Devices
{
    public class AdDevices
    {
        public int IdAditionalDevices;
        public double Value;
        public int? IdAggregateValue;

        public AdDevices()
        {
        }
        public AdDevices(int id, double val, int? idAgg)
        {
            IdAditionalDevices = id;
            Value = val;
            // Both a null and a negative idAgg are stored as null, because a null comparison is
            // false; for example, -1 gives null and 4 stays 4.
            IdAggregateValue = (idAgg >= 0 ? idAgg : null);
        }
    }

    public class AuditTrailParam
    {
        public string Description = "";
        public string ValueOld = "";
        public string ValueNew = "";
        public AuditTrailParam()
        {
        }
        public AuditTrailParam(string desc, string valueOld, string valueNew)
        {
            Description = desc;
            ValueOld = valueOld;
            ValueNew = valueNew;
        }
    }
}
