/*
 * A vehicle expense measured in litres that adds fuel type, a Full flag, a counter reading and an
 * invoice number to the XML parameters the base class builds.
 */
namespace BradeZaWebApi.Application.Shared.VehicleExpenses
{
    using System.Collections.Generic;

    using Torlafen.DataTypes;

    using BradeZaWebApi.Application.Shared.Vehicles;

    public class FuelExpense : VehicleExpenseDto
    {
        public override FMExpenseTypes Type
        {
            get
            {
                return FMExpenseTypes.Fuel;
            }
        }

        public override MeasureUnits Units
        {
            get
            {
                return MeasureUnits.L;
            }
        }

        public FuelTypes FuelType { get; set; }

        public bool Full { get; set; }

        public string Counter { get; set; }

        public string InvoiceNumber { get; set; }

        /// <summary>
        /// Adds four entries to the base map, so each becomes a child element of the
        /// ExtraExpenseParams XML. Dictionary.Add throws if the base already holds one of these
        /// keys. FuelType and Full are written as their ToString text, for example "True" or
        /// "False".
        /// </summary>
        protected override IDictionary<string, string> GetNodes()
        {
            var result = base.GetNodes();
            result.Add("Counter", Counter);
            result.Add("FuelType", FuelType.ToString());
            result.Add("Full", Full.ToString());
            result.Add("InvoiceNumber", InvoiceNumber);
            return result;
        }
    }
}
