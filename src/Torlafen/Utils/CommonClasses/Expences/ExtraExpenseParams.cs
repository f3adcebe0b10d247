using System.Xml.Serialization;
using BradeZaWebApi.Application.Shared.VehicleExpenses;

namespace Torlafen.Utils.CommonClasses.Expences
{
    /// <summary>
    /// The extra data of an expense, kept as XML in FMVehicleExpenses.info (root ExtraExpenseParams).
    /// </summary>
    [XmlRoot("ExtraExpenseParams")]
    public class ExtraExpenseParams
    {
        public string ExpenseName = "";
        public string InvoiceNumber = "";
        public string ExpenseInfo = "";

        /// <summary>
        /// Empty parameters of an expense type: a fuel expense gets FuelExpenceParams.
        /// </summary>
        public static ExtraExpenseParams CreateExtraParams(FMExpenseTypes type)
        {
            if (type == FMExpenseTypes.Fuel)
                return new FuelExpenceParams();
            return new ExtraExpenseParams();
        }
    }
}
