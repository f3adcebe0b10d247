/*
 * Four small records that pair a status with a count. The e-toll, SentGeo and tacho variants type
 * the status with their enums, while StatusInfo keeps it as a plain int.
 */
namespace BradeZaWebAPIsrv.API.BaseObjects
{
    using Torlafen.DataTypes;
    using Shared.Communication3;

    public class ETollStatusInfoCounter
    {
        public ETollStatus Type { get; set; }
        public int Count { get; set; }
    }

    public class SentGeoStatusInfoCounter
    {
        public SentGeoStatus Type { get; set; }
        public int Count { get; set; }
    }

    public class StatusInfo
    {
        public int Type { get; set; }
        public int Count { get; set; }
    }

    public class TachoStatusInfoCounter
    {
        public ETachoWorkState Type { get; set; }
        public int Count { get; set; }
    }
}
