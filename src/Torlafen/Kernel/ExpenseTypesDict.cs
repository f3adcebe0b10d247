/*
 * Maps each expense type to a localized label. The map is built lazily from localizer keys on the
 * first access to Dict and then kept in a static field. TryGet returns "" for any type that has no
 * entry, instead of throwing.
 */
using System.Collections.Generic;
using Torlafen.DataTypes;
using FMExpenseTypes = BradeZaWebApi.Application.Shared.VehicleExpenses.FMExpenseTypes;
using Torlafen.LangTools;

namespace Torlafen.Kernel
{
    public static class ExpenseTypesDict
    {
        private static Dictionary<FMExpenseTypes, string> mDict;
        public static Dictionary<FMExpenseTypes, string> Dict
        {
            get
            {
                // After the first build the cached map is returned, so labels keep the language
                // that was active at that first access. There is no locking around the build.
                if (mDict != null) return mDict;
                mDict = new Dictionary<FMExpenseTypes, string>
                {
                    {FMExpenseTypes.Fuel, LC.Localizer["Analisys.ExpenseFuel"]},
                    {FMExpenseTypes.Service, LC.Localizer["Analisys.ExpenseServis"]},
                    {FMExpenseTypes.Exploiting, LC.Localizer["Analisys.ExpenseExploitation"]},
                    {FMExpenseTypes.Insurance, LC.Localizer["Analisys.ExpenseInsurance"]},
                    {FMExpenseTypes.Inspections, LC.Localizer["Analisys.ExpenseInspection"]},
                    {FMExpenseTypes.Leasing, LC.Localizer["Analisys.ExpenseTypesLeasing"]},
                    {FMExpenseTypes.Viatool, LC.Localizer["Analisys.ExpenseViatool"]},
                    {FMExpenseTypes.Salary, LC.Localizer["Analisys.ExpenseSalary"]},
                    {FMExpenseTypes.Other, LC.Localizer["Analisys.ExpenseOther"]},
                };
                return mDict;
            }
        }

        /// <summary>
        /// Returns an empty string rather than throwing when the type is missing, so callers can
        /// show the result directly.
        /// </summary>
        public static string TryGet(FMExpenseTypes type)
        {
            string val;
            if (Dict.TryGetValue(type, out val))
                return val;
            return "";
        }
    }
}
