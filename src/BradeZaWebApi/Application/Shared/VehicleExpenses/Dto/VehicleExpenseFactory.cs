/*
 * Maps an expense type to its concrete VehicleExpenseDto; only Fuel is handled, and it produces a
 * FuelExpense.
 */
namespace BradeZaWebApi.Application.Shared.VehicleExpenses.Dto
{
    using System;

    using Torlafen.DataTypes;

    public class VehicleExpenseFactory
    {
        public VehicleExpenseDto Create(FMExpenseTypes type)
        {
            switch (type)
            {
                case FMExpenseTypes.Fuel:
                    return new FuelExpense();
            }

            // Every expense type other than Fuel ends here with an ArgumentOutOfRangeException.
            throw new ArgumentOutOfRangeException("Unsupported vlaue of: " + typeof(FMExpenseTypes).Name);
        }
    }
}
