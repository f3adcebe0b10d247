using System.Xml.Serialization;
using BradeZaWebApi.Application.Shared.Vehicles;

namespace Torlafen.Utils.CommonClasses.Expences
{
    /// <summary>
    /// The extra data of a refuel: counter state, fuel type and whether the tank was filled up.
    /// </summary>
    [XmlRoot("ExtraExpenseParams")]
    public class FuelExpenceParams : ExtraExpenseParams
    {
        public double? Counter;
        public FuelTypes FuelType;
        public bool Full;
    }
}
