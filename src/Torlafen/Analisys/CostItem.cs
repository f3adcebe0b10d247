/*
 * Holds one vehicle expense, either read for the cost report or edited for saving, including its
 * per-vehicle list, its tag and its type-specific extra parameters.
 */
using System;
using Torlafen.DataTypes;
using Torlafen.Utils.CommonClasses.Expences;
using FentaTo;

namespace Torlafen.Analisys
{
    public class CostItem
    {
        public int IdExpense;
        public int IdVehicle;

        public string VehicleName;
        public DateTime Date;
        public int IdEType;
        public int IdExpenseTag;
        public string ExpenseTagName;
        public string ExpenseType;
        public double? Cost;
        public double? CostPercent;
        public double? Quantity;
        public int? idWorker;
        public string Info = "";
        public CarCostItemList CarItemsList;
        public ExtraExpenseParams ExtraParams;

        /// <summary>
        /// Serializes ExtraParams to XML for the info column, as FuelExpenceParams when IdEType is
        /// 1. Returns null when there are no extra parameters.
        /// </summary>
        public string GetInfoXml()
        {
            if (ExtraParams != null)
                if (IdEType == 1)
                    return XmlSerializationSupport.Instance.SerializeToXml((FuelExpenceParams)ExtraParams, true);
                else
                    return XmlSerializationSupport.Instance.SerializeToXml(ExtraParams, true);
            return null;
        }
    }
}
