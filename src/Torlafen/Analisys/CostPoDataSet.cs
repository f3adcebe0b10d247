/*
 * Builds the vehicle cost report. ReadData loads expense rows for the selected vehicles, expense
 * types and date range into EntryTable. Recalculate then turns each row into a CostItem, groups
 * the items by vehicle id in ExpensesDict and calls RecalcPrintTable. RecalcPrintTable updates
 * each vehicle list's totals and flattens all items into ResultTable with their percentage share.
 * Parameters must be set before ReadData, and Recalculate only sees the rows that ReadData has
 * loaded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Torlafen.DataTypes;
using FMExpenseTypes = BradeZaWebApi.Application.Shared.VehicleExpenses.FMExpenseTypes;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Reports;
using Torlafen.Utils.CommonClasses.Expences;
using FentaTo;
using FentaTo.Log;

namespace Torlafen.Analisys
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public class CostPoDataSet : ReportDataSet
    {
        private CostPoParamsObj mParam;

        /// <summary>
        /// Measure object cache used for vehicle names. If the cache manager returns null or
        /// another type, this field is null and vehicle names come out empty.
        /// </summary>
        MeasureObjectsCache mCache = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;

        Dictionary<int, CarCostItemList> mExpensesDict = new Dictionary<int, CarCostItemList>();
        /// <summary>
        /// Maps each vehicle id to the list of its expense items. Recalculate rebuilds it from
        /// scratch each time.
        /// </summary>
        public Dictionary<int, CarCostItemList> ExpensesDict { get { return mExpensesDict; } }

        /// <summary>
        /// Defines the ResultTable columns filled by RecalcPrintTable. Some lookups there use other
        /// letter cases, such as idExpense, which DataTable column lookup resolves
        /// case-insensitively.
        /// </summary>
        public CostPoDataSet()
            : base()
        {
            AddColumn(ResultTable, "IdExpense", System.Type.GetType("System.Int32"));
            AddColumn(ResultTable, "IdVehicle", System.Type.GetType("System.Int32"));
            AddColumn(ResultTable, "VehicleName", System.Type.GetType("System.String"));
            AddColumn(ResultTable, "Date", System.Type.GetType("System.DateTime"));
            AddColumn(ResultTable, "IdEType", System.Type.GetType("System.Int32"));
            AddColumn(ResultTable, "ExpenseType", System.Type.GetType("System.String"));
            AddColumn(ResultTable, "TagName", System.Type.GetType("System.String"));
            AddColumn(ResultTable, "ExpenseName", System.Type.GetType("System.String"));
            AddColumn(ResultTable, "Cost", System.Type.GetType("System.Double"));
            AddColumn(ResultTable, "Quantity", System.Type.GetType("System.Double"));
            AddColumn(ResultTable, "InvoiceNr", System.Type.GetType("System.String"));
            AddColumn(ResultTable, "CostPercent", System.Type.GetType("System.Double"));
            AddColumn(ResultTable, "ExpenseInfo", System.Type.GetType("System.String"));
        }

        /// <summary>
        /// The setter accepts only a CostPoParamsObj, because it casts the value. It stores a new
        /// CostPoParamsObj constructed from the passed object rather than the object itself.
        /// </summary>
        public override IReportParameters Parameters
        {
            set { mParam = new CostPoParamsObj((CostPoParamsObj)value); }
            get { return mParam; }
        }

        /// <summary>
        /// Returns an empty string for a NULL worker id or for an id not found in the workers
        /// cache; otherwise returns the cached worker's text.
        /// </summary>
        string WorkerName(SqlInt32 idWorker)
        {
            string result = "";

            WorkersCache workersCache = AGS.CacheMgr.GetCache(CardFiles.Workers, CacheRefreshType.Selective) as WorkersCache;
            if (idWorker.IsNull)
                return "";

            WorkerCacheObj worker = workersCache.TryGetItem(idWorker.Value);
            if (worker != null)
                result = worker.ToString();

            return result;
        }

        /// <summary>
        /// Runs one query and loads its rows into EntryTable. Vehicle ids and expense type ids are
        /// formatted directly into IN lists, while the date bounds are passed as parameters and
        /// both ends are inclusive. On SqlException it shows the error and returns false; otherwise
        /// it returns the base class result.
        /// </summary>
        public override bool ReadData()
        {
            string selectedVehicles = AGS.IntListToStr(mParam.MOList);
            string selectedExpenses = mParam.GetIdsExpenseTypes();

            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);

                stmt.InitQuery();

                //wyciągamy najpierw tagi do CTE by zrobić falwegus. Chodzi o to by jak do jednego wydatku przypisza się wiecej niż jeden tag, to żeby tych wydatków nie zliczyło kilka razy ( za kaźde powtórzenie z tagami ), za stare grzechy nie za bardzo jest taka możliwość do wyplucia istiejacych tagów w raporcie
                stmt.Append(
                  "WITH Tags (idExpense, idExpenseTag, tagName) AS ( "
                + " SELECT r.idExpense, r.idExpenseTag, t.name "
                + " FROM (SELECT idExpense, MIN(idExpenseTag) AS idExpenseTag FROM RelExpenseTags GROUP BY idExpense) AS r "
                + " INNER JOIN ExpenseTags AS t ON r.idExpenseTag = t.idExpenseTag) "
                );

                // The Tags CTE keeps only the smallest tag id per expense, so an expense tagged 3
                // and 5 yields a single row tagged 3. The LEFT JOIN keeps untagged expenses, with
                // NULL tag columns.
                stmt.Append(
                     " SELECT ve.idExpense, ve.idVehicle, ve.date, ve.idEType, ve.value, ve.cost, ve.info, ve.idWorker, t.idExpenseTag, t.tagName "
                    + " FROM FMVehicleExpenses AS ve LEFT JOIN Tags AS t ON ve.idExpense = t.idExpense "
                );

                stmt.AppendFormat(" WHERE idVehicle IN ({0}) ", selectedVehicles);
                stmt.AppendFormat("   AND idEType IN ({0}) ", selectedExpenses);
                stmt.Append("   AND date >= @start ");
                stmt.Append("   AND date <= @stop ");
                // Ordering by vehicle and then by date makes each vehicle's item list in
                // Recalculate come out in date order.
                stmt.Append(" ORDER BY idVehicle, date ");

                stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                stmt.PrepareQuery();

                EntryTable.Load(stmt.Execute(CommandBehavior.Default));
                RowsFetched = EntryTable.Rows.Count;
                Tick(RowsFetched);
                stmt.Close();

            }
            catch (SqlException ex)
            {
                if (stmt != null) stmt.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"],
                    System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (stmt != null) stmt.Close();
            }
            return base.ReadData();
        }


        private string GetVehicleName(int id)
        {
            if (mCache == null)
                return "";

            MeasureObjectObj moobj = mCache.TryGetItem(id);
            if (moobj == null) return "";
            return string.Format("{0}", moobj.Name);
        }

        /// <summary>
        /// Rebuilds ExpensesDict from EntryTable, appending one CostItem per row to its vehicle's
        /// list, and then refreshes ResultTable. NULL columns leave the item's default values,
        /// except that a missing tag sets an empty tag name.
        /// </summary>
        public override bool Recalculate()
        {
            mExpensesDict.Clear();
            foreach (DataRow row in EntryTable.Rows)
            {
                CarCostItemList lst = new CarCostItemList();
                int idVehicle = (int)row["idVehicle"];
                if (mExpensesDict.ContainsKey(idVehicle))
                    lst = mExpensesDict[idVehicle];

                CostItem item = new CostItem();

                #region koleje przygotowania
                if (!DBNull.Value.Equals(row["idExpense"]))
                    item.IdExpense = (int)row["idExpense"];

                if (!DBNull.Value.Equals(row["idVehicle"]))
                    item.IdVehicle = (int)row["idVehicle"];

                item.VehicleName = GetVehicleName((int)row["idVehicle"]);

                if (!DBNull.Value.Equals(row["Date"]))
                    item.Date = (DateTime)row["Date"];

                if (!DBNull.Value.Equals(row["idEType"]))
                    item.IdEType = (int)row["idEType"];

                if (!DBNull.Value.Equals(row["idEType"]))
                    item.ExpenseType = ExpenseTypesDict.TryGet((FMExpenseTypes)item.IdEType);

                // The value column arrives as float because SQL real maps to System.Single; it is
                // then widened into the nullable double.
                if (!DBNull.Value.Equals(row["value"]))
                    item.Quantity = (float)row["value"];

                if (!DBNull.Value.Equals(row["idWorker"]))
                    item.idWorker = (int)row["idWorker"];

                if (!DBNull.Value.Equals(row["idExpenseTag"]))
                {
                    item.IdExpenseTag = (int)row["idExpenseTag"];
                    item.ExpenseTagName = ((string)row["tagName"]).Trim();
                }
                else
                    item.ExpenseTagName = "";

                double oilCost = 0.0;
                // Cost arrives as decimal and is converted to double. A NULL cost leaves item.Cost
                // without a value.
                if (row["Cost"] != DBNull.Value)
                    oilCost = decimal.ToDouble((decimal)row["Cost"]);

                if (!DBNull.Value.Equals(row["Cost"]))
                    item.Cost = oilCost;

                string sparams = "";
                if (row["info"] != DBNull.Value)
                    sparams = (string)row["info"];

                // An empty info column yields the default extra parameters for the expense type,
                // so rows without XML still get extra parameters.
                item.ExtraParams = CreateExtraParams(sparams, (FMExpenseTypes)item.IdEType);

                // Fuel items (type 1) that have no stored name get one built from their fuel
                // type's display text.
                if (item.IdEType == 1 && string.IsNullOrEmpty(item.ExtraParams.ExpenseName))
                {
                    FuelExpenceParams fp = (FuelExpenceParams)item.ExtraParams;
                    item.ExtraParams.ExpenseName = string.Format("Tankowanie {0}", CommonComp.FuelTypesDict.Dict[fp.FuelType]);
                }

                item.CarItemsList = lst;

                // Info keeps the raw XML text, or an empty string when the column is NULL.
                item.Info = sparams;
                #endregion

                lst.Add(item);

                if (!mExpensesDict.ContainsKey(idVehicle))
                    mExpensesDict.Add(idVehicle, lst);
            }

            RecalcPrintTable();
            UseResultTable = true;
            return true;
        }

        /// <summary>
        /// Deserializes stored info XML into the params class for the expense type: fuel expenses
        /// use FuelExpenceParams, and all other types use the base ExtraExpenseParams.
        /// </summary>
        private ExtraExpenseParams CreateExtraParams(string xml, FMExpenseTypes expenceType)
        {
            if (string.IsNullOrEmpty(xml))
                return ExtraExpenseParams.CreateExtraParams(expenceType);

            if (expenceType == FMExpenseTypes.Fuel)
            {
                // XML Schema booleans are lowercase, so element values True and False are
                // rewritten before deserializing.
                xml = xml.Replace(">True<", ">true<").Replace(">False<", ">false<");
                return XmlSerializationSupport.Instance.DeserializeFormXml<FuelExpenceParams>(xml);
            }

            return XmlSerializationSupport.Instance.DeserializeFormXml<ExtraExpenseParams>(xml);
        }

        /// <summary>
        /// Recalculates every vehicle list's totals with CalcSum, then clears ResultTable and
        /// writes one row per item. A missing quantity or cost becomes DBNull, and CostPercent
        /// comes from the item's own list.
        /// </summary>
        public void RecalcPrintTable()
        {
            foreach (CarCostItemList lst in mExpensesDict.Values)
                lst.CalcSum();

            ResultTable.Clear();

            foreach (CarCostItemList lst in mExpensesDict.Values)
                foreach (CostItem i in lst)
                {
                    DataRow resRow = ResultTable.NewRow();
                    resRow["idExpense"] = i.IdExpense;
                    resRow["idVehicle"] = i.IdVehicle;
                    resRow["VehicleName"] = i.VehicleName;
                    resRow["Date"] = i.Date;
                    resRow["idEType"] = i.IdEType;
                    resRow["ExpenseType"] = i.ExpenseType;
                    resRow["TagName"] = i.ExpenseTagName;
                    resRow["Quantity"] = i.Quantity.HasValue ? (object)i.Quantity.Value : DBNull.Value;
                    resRow["Cost"] = i.Cost.HasValue ? (object)i.Cost.Value : DBNull.Value;
                    resRow["ExpenseName"] = i.ExtraParams.ExpenseName;
                    resRow["ExpenseInfo"] = i.ExtraParams.ExpenseInfo;
                    resRow["InvoiceNr"] = i.ExtraParams.InvoiceNumber;
                    resRow["CostPercent"] = lst.ItemPercent(i);
                    ResultTable.Rows.Add(resRow);
                }
        }
    }
}
