/*
 * Builds the per-vehicle expense report. CostAllDataSet.ReadData first calls GetLen, which fills
 * mDictLen with route length and clipped route time per vehicle from Events. It then loads
 * per-vehicle, per-expense-type cost totals from FMVehicleExpenses into EntryTable. Recalculate
 * folds those rows into a CostAllData dictionary keyed by vehicle id, merges the length and time
 * data, and rebuilds ResultTable with one row per vehicle. Recalculate depends on the EntryTable
 * and mDictLen that ReadData fills. CostAllForm hosts the report: each new report gets a
 * CostAllDataSet and a CostAllTable window bound to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlTypes;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;
using FentaTo;
using Torlafen.DBTools;
using Torlafen.DataTypes;
using FMExpenseTypes = BradeZaWebApi.Application.Shared.VehicleExpenses.FMExpenseTypes;
using FentaTo.Log;

namespace Torlafen.Analisys
{
using CardFiles = Torlafen.DataTypes.CardFiles;
//=====================================================================================
    // РАСХОДЫ ПО АВТОМОБИЛЯМ
    public class CostAllData : Dictionary<int, SumItemLst>
    {
        //-------------------------------------------------------------------------------------
        public void AddMe(int idCar, double sum, FMExpenseTypes type) 
        {
            // This fresh list is only kept when the vehicle is new; for a known vehicle it is
            // replaced by the stored list and the expense is appended to it.
            SumItemLst itm = new SumItemLst();
            if (ContainsKey(idCar)) {
                itm = this[idCar];
                itm.Add(new SumItem(type, sum));
                return;
            }
            // Id and name are set only on a vehicle's first expense. For example, rows (5, 100,
            // Fuel) and (5, 40, Salary) give one entry, key 5, holding two SumItems.
            itm.Add(new SumItem(type, sum));
            itm.IdVehicle = idCar;
            itm.VehicleName = GetVehicleName(idCar);
            Add(idCar, itm);
        }

        /// <summary>
        /// Copies route length and time onto vehicles that already have expenses. Vehicles present
        /// only in dict, with movement but no expenses, are not added. Vehicles missing from dict
        /// keep whatever RouteLen and RouteTime their SumItemLst already had.
        /// </summary>
        public void AddLenData (Dictionary<int, ItemLen> dict)
        {
            var keys = this.Keys;
          
            // Only properties of the stored values are assigned, never the dictionary itself, so
            // enumerating Keys while writing stays valid.
            foreach(int key in keys) {
                if(dict.ContainsKey(key)) {
                    this[key].RouteLen = dict[key].RouteLen;
                    this[key].RouteTime = dict[key].RouteTime;
                }
            }
        }

        /// <summary>
        /// Adds this expense type's cost over every vehicle in the dictionary.
        /// </summary>
        public double GetSumForType(FMExpenseTypes type) 
        {
            double typeSum = 0;
            foreach (SumItemLst itmList in Values) {
               typeSum = typeSum + itmList.GetTypeCost(type);
            }
            return typeSum;
        }
        /// <summary>
        /// Share of one expense type in the grand total, rounded to one decimal. For example, fuel
        /// 250 out of 1000 gives "25 %". A zero grand total gives "0 %" instead of dividing by
        /// zero.
        /// </summary>
        public string GetPercentForType(FMExpenseTypes type) 
        {
            double sum = GetSumForType(type);
            double sumAll = CarsSum();
            double percent = 0;
            if (sumAll != 0) {
                percent = (sum / sumAll) * 100;
            }
            return string.Format("{0} %", Math.Round(percent,1));
        }
        /// <summary>
        /// Grand total of all expense types over all vehicles, recomputed on every call.
        /// </summary>
        public double CarsSum() 
        {
            double total = 0;
            foreach (SumItemLst itmList in Values) {
                total = total + itmList.CarSum();
            }
            return total;
        }
        //-------------------------------------------------------------------------------------
        // name of car from VehicleCache
        MeasureObjectsCache mCache = AGS.CacheMgr.GetCache(CardFiles.Vehicles) as MeasureObjectsCache;
        /// <summary>
        /// Looks the id up in the vehicle cache, which is fetched once when the dictionary is
        /// created. Returns an empty string when the cache or the vehicle is not found.
        /// </summary>
        private string GetVehicleName(int id) 
        {
            if (mCache == null) return "";
            MeasureObjectObj obj = mCache.TryGetItem(id);
            if (obj == null) return "";
            else return string.Format("{0}", obj.Name);
        }

        /// <summary>
        /// Recomputed on each read by walking all vehicles.
        /// </summary>
        public double RouteLenSum
        {
            get
            {
                double sum = 0;
                foreach (SumItemLst itmList in Values)
                {
                    sum = sum + itmList.RouteLen;
                }
                return sum;
            }
        }

        /// <summary>
        /// Fleet-wide cost per km, returning 0 when no distance was recorded. For example, a total
        /// cost of 1200 over 400 km gives 3.
        /// </summary>
        public double AvgCost1km
        {
            get
            {
                double sum = CarsSum();
                double r = 0;
                if (RouteLenSum != 0)
                    r = sum / RouteLenSum;
                return r;
            }
        }

        /// <summary>
        /// Sums each vehicle's RouteTimeH, recomputed on every read.
        /// </summary>
        public double RouteTimeHSum
        {
            get
            {
                double sum = 0;
                foreach (SumItemLst itmList in Values)
                {
                    sum = sum + itmList.RouteTimeH;
                }
                return sum;
            }
        }

        /// <summary>
        /// Fleet-wide cost per RouteTimeH unit, returning 0 when the time sum is zero.
        /// </summary>
        public double AvgCost1h
        {
            get
            {
                double sum = CarsSum();
                double r = 0;
                if (RouteTimeHSum != 0)
                    r = sum / RouteTimeHSum;
                return r;
            }
        }
    }

    // Набор данных для отчета "Расходы по автомобилям"
    public class CostAllDataSet : ReportDataSet
    {
        //-------------------------------------------------------------------------------------
        public CostAllDataSet()
        {
            // These column names must match the ones RecalcPrintTable writes, or row assignment
            // fails at run time.
            AddColumn(ResultTable, "IdVehicle", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "VehicleName", Type.GetType("System.String"));
            AddColumn(ResultTable, "FuelCost", Type.GetType("System.Double"));
            AddColumn(ResultTable, "ServisCost", Type.GetType("System.Double"));
            AddColumn(ResultTable, "ExploitationCost", Type.GetType("System.Double"));
            AddColumn(ResultTable, "InsuranceCost", Type.GetType("System.Double"));
            AddColumn(ResultTable, "InspectionCost", Type.GetType("System.Double"));
            AddColumn(ResultTable, "LeasingCost", Type.GetType("System.Double"));
            AddColumn(ResultTable, "ViatoolAndHighwayCost", Type.GetType("System.Double"));
            AddColumn(ResultTable, "SalaryCost", Type.GetType("System.Double"));
            AddColumn(ResultTable, "OtherExpensesCost", Type.GetType("System.Double"));
            AddColumn(ResultTable, "SumCarCost", Type.GetType("System.Double"));
            AddColumn(ResultTable, "CounterKm", Type.GetType("System.Double"));
            AddColumn(ResultTable, "Cost1Km", Type.GetType("System.Double"));
            AddColumn(ResultTable, "CounterH", Type.GetType("System.Double"));
            AddColumn(ResultTable, "Cost1H", Type.GetType("System.Double"));
            AddColumn(ResultTable, "CostPercent", Type.GetType("System.Double"));
        }
        //--------------------------------------------------------------------------
        private CostAllParamsObj mParam;        // Параметры отчета
        /// <summary>
        /// mDict is rebuilt by each Recalculate. mDictLen is refilled by GetLen during ReadData.
        /// </summary>
        private CostAllData mDict = new CostAllData();
        private Dictionary<int, ItemLen> mDictLen = new Dictionary<int, ItemLen>();
        private MeasureObjectsCache mCache = AGS.CacheMgr.GetCache(CardFiles.Vehicles) as MeasureObjectsCache;

        public CostAllData Dict { get { return mDict; } }
        /// <summary>
        /// The getter returns the CostAllParamsObj built in the setter, not the object that was
        /// passed in.
        /// </summary>
        public override IReportParameters Parameters
        {
            get
            {
                return mParam;
            }
            set
            {
                // Wraps the value with the CostAllParamsObj constructor; a value of another type
                // reaches that constructor as null.
                mParam = new CostAllParamsObj(value as CostAllParamsObj);
            }
        }

        /// <summary>
        /// Returns an empty string for a null id or for a worker not in the cache. The cache is
        /// requested with ReadAlways before the null check.
        /// </summary>
        private string WorkerName(SqlInt32 idWorker)
        {
            string s = "";
            WorkersCache workersCache = AGS.CacheMgr.GetCache(CardFiles.Workers, CacheRefreshType.ReadAlways)
                                                                    as WorkersCache;
            if (idWorker.IsNull)
                return "";
            WorkerCacheObj worker = workersCache.TryGetItem(idWorker.Value);
            if (worker != null)
                s = worker.ToString();
            return s;
        }
        // Чтение данных из БД
        public override bool ReadData()
        {
            // mParam must be set before this runs; its MOList becomes the text of the IN lists in
            // both queries. GetLen runs first and fills mDictLen, and ReadData continues to the
            // expense query whatever GetLen returns.
            string strCarList = AGS.IntListToStr(mParam.MOList);
            GetLen(strCarList);
            SqlStmt DB = null;
            try
            {
                DB = new SqlStmt(AGS.SqlConn);
                // Create and execute Query
                DB.InitQuery();
                // Creating query
                DB.Append("SELECT SUM(cost) AS sum, idVehicle, idEType ");
                DB.Append("FROM FMVehicleExpenses ");
                DB.AppendFormat(" WHERE idVehicle IN ({0}) ", strCarList);
                DB.Append("   AND date >= @start ");
                DB.Append("   AND date <= @stop ");
                // Grouping by vehicle and type makes each EntryTable row one vehicle/type total.
                // Both date bounds are inclusive.
                DB.Append(" GROUP BY idVehicle, idEType ");
                DB.Append(" ORDER BY idVehicle, idEType ");
                DB.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                DB.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                // Execute query
                DB.PrepareQuery();
                // The query result is loaded into EntryTable, the fetched row count drives the
                // progress Tick, and the statement is closed; finally closes it again.
                EntryTable.Load(DB.Execute(CommandBehavior.Default));
                RowsFetched = EntryTable.Rows.Count;
                Tick(RowsFetched);
                DB.Close();
            }
            // SQL Errors
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Close is called here and again in finally; this relies on Close tolerating a
                // second call. If the SqlStmt constructor itself threw, DB is still null, so
                // nothing is closed.
                if (DB != null)
                    DB.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"],
                                                                          MessageBoxButtons.OK, MessageBoxIconA.Error);

                // On a SQL error the user has already been shown the message, and false tells the
                // caller the read failed.
                return false;
            }
            finally
            {
                if (DB != null)
                    DB.Close();
            }

            // Reached only after a successful expense query.
            return base.ReadData();
        }

        /// <summary>
        /// Clears mDictLen and refills it with one entry per vehicle that has overlapping events.
        /// Returns false after logging and showing any SQL error; rows read before the error stay
        /// in mDictLen.
        /// </summary>
        public bool GetLen(string vehicles)
        {
            mDictLen.Clear();
            SqlStmt DB = null;
            try
            {
                DB = new SqlStmt(AGS.SqlConn);
                // Create and execute Query
                DB.InitQuery();
                // Creating query
                DB.Append("  SELECT ev.idMeasureObject, SUM(ROUND(ev.distance,1)) AS RouteLen, ");
                // Each event's start is raised to @start and its stop lowered to @stop before
                // DATEDIFF counts seconds. For example, an event from 09:50 to 10:30 with @start
                // at 10:00 counts 1800 s. Distance is not clipped: an event's whole distance is
                // rounded to one decimal and then summed.
                DB.Append("  SUM( DATEDIFF(second, (CASE WHEN ev.start < @start THEN @start ELSE ev.start END), ");
                DB.Append("  (CASE WHEN ev.stop > @stop THEN @stop ELSE ev.stop END))) AS RouteTime ");
                DB.Append(" FROM Events ev ");
                // Only events whose condition has aggregate value id equal to @idWorkAgg (1) are
                // counted.
                DB.Append(" JOIN EventConditions ec ON (ec.idEventCondition = ev.idEventCondition AND ec.idAggregateValue = @idWorkAgg) ");
                DB.AppendFormat(" WHERE ev.idMeasureObject IN ({0}) ", vehicles);
                // These two conditions keep every event that overlaps the window, including ones
                // that only partly overlap it.
                DB.Append(" AND ev.Start < @stop ");
                DB.Append(" AND ev.Stop > @start ");
                DB.Append(" GROUP BY ev.idMeasureObject ");
                DB.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                DB.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                DB.AddParameter("@idWorkAgg", SqlDbType.Int, 1);
                // Execute query
                DB.PrepareQuery();
                DB.Execute();
                while(DB.Read())
                {
                    ItemLen val = new ItemLen();
                    // A null sum becomes 0. Time is read as Int32 seconds, and GROUP BY gives each
                    // vehicle one row, so Add sees no duplicate key.
                    int key = DB.GetInt32(0);
                    val.RouteLen = DB.IsNull(1) ? 0 : DB.GetDouble(1);
                    val.RouteTime = DB.IsNull(2) ? 0 : DB.GetInt32(2);
                    mDictLen.Add(key, val);
                }
                DB.Close();
            }
            // SQL Errors
            catch (System.Data.SqlClient.SqlException ex)
            {
                if (DB != null)
                    DB.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"],
                                                                          MessageBoxButtons.OK, MessageBoxIconA.Error);

                return false;
            }
            finally
            {
                if (DB != null)
                    DB.Close();
            }
            return true;
        }
        // Агрегация данных
        public override bool Recalculate()
        {
            // Создав словарь и наполнив его данными
            mDict.Clear();
            // The casts assume the column types: idVehicle and idEType are int and SUM(cost) is
            // decimal. A NULL sum counts as 0.
            foreach (DataRow row in EntryTable.Rows)
            {
                int idVehicle = (int)row["idVehicle"];
                double sum = 0;
                if (row["sum"] != DBNull.Value)
                    sum = (double)(decimal)row["sum"];
                // The expense type id is cast straight to FMExpenseTypes, so the database ids must
                // match the enum values.
                FMExpenseTypes type = (FMExpenseTypes)(int)row["idEType"];
                mDict.AddMe(idVehicle, sum, type);
            }
            // Runs after the loop because AddLenData only updates vehicles that already have
            // expenses.
            mDict.AddLenData(mDictLen);
            // Создаем таблицу для печати
            RecalcPrintTable();

            // Marks ResultTable, not EntryTable, as the data to display and print.
            UseResultTable = true;
            return true;
        }
        //--------------------------------------------------------------------------------------
        // Создание таблицы для печати
        public void RecalcPrintTable()
        {
            // Clears ResultTable and rebuilds it from mDict, one row per vehicle, in dictionary
            // enumeration order.
            ResultTable.Clear();
            foreach (int key in mDict.Keys)
            {
                SumItemLst itm = mDict[key];
                DataRow row = ResultTable.NewRow();
                row["IdVehicle"] = key;
                row["VehicleName"] = itm.VehicleName;
                row["FuelCost"] = itm.GetTypeCost(FMExpenseTypes.Fuel);
                row["ServisCost"] = itm.GetTypeCost(FMExpenseTypes.Servicing);
                row["ExploitationCost"] = itm.GetTypeCost(FMExpenseTypes.Exploitation);
                row["InsuranceCost"] = itm.GetTypeCost(FMExpenseTypes.Insurance);
                row["InspectionCost"] = itm.GetTypeCost(FMExpenseTypes.Inspection);
                row["LeasingCost"] = itm.GetTypeCost(FMExpenseTypes.Leasing);
                row["ViatoolAndHighwayCost"] = itm.GetTypeCost(FMExpenseTypes.HiwayFinesAndViatoll);
                row["SalaryCost"] = itm.GetTypeCost(FMExpenseTypes.Salary);
                row["OtherExpensesCost"] = itm.GetTypeCost(FMExpenseTypes.MiscExpenses);
                row["SumCarCost"] = itm.CarSum();
                row["CounterKm"] = itm.RouteLen; 
                row["Cost1Km"] = itm.Cost1km;
                row["CounterH"] = itm.RouteTimeH;
                row["Cost1H"] = itm.Cost1h;
                // CarsSum is recomputed for every row.
                row["CostPercent"] = CarPercent(mDict.CarsSum(), itm.CarSum());
                ResultTable.Rows.Add(row);
            }
        }
        /// <summary>
        /// Returns the vehicle's share as an integer per mille, truncated. For example, 123 out of
        /// 1000 gives 123, and 0.57 % gives 5. A zero total gives 0.
        /// </summary>
        private int CarPercent(double sumAll, double sumCar)
        {
            double p = 0;
            if (sumAll != 0)
            {
                p = (sumCar / sumAll) * 1000;
            }

            return (int)p;
        }
    }
    // -----------------------------------------
    public class ItemLen
    {
        /// <summary>
        /// Per-vehicle totals from GetLen: the summed rounded distance of overlapping events.
        /// </summary>
        public double RouteLen;
        /// <summary>
        /// Seconds inside the report window, from DATEDIFF(second).
        /// </summary>
        public int RouteTime;
    }
    // модуль базовых отчетов *****************
    public class CostAllForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Static, so every CostAllForm instance shares the same FormInfo through Info.
        /// </summary>
        private static FormInfo mFormInfo = null;

        // таблица данных CostAllTable
        private CostAllTable mCostAllTable;
        // =========================================================================================
        public CostAllForm() : base("COST_ALL")
        {
            // Runs before Localize, so the localized title replaces the designer's placeholder
            // Text.
            InitializeComponent();
            Localize(); // Выполняем локализацию

            // Limits the toolbar to preview, settings and graph.
            ButtonsMask = EToolbarItems.Preview 
                | EToolbarItems.Settings | EToolbarItems.Graph;
        }
        //-----------------------------------------------------------------
        // Инициализация контента отчета
        public override bool InitContent()
        {
            // The parameter panel is assigned before base.InitContent runs.
            ParamPanel = new CostAllParams();
            CostAllParams par = ParamPanel as CostAllParams;
            
            return base.InitContent();
        }
        /// <summary>
        /// Passes the filter text to the most recently created table. Does nothing before the first
        /// document exists.
        /// </summary>
        private void par_OnFilterChanged(object sender, string txt)
        {
            if(mCostAllTable != null)
                mCostAllTable.FilterData(txt);
        }
        //============================================================================================
        public override void Localize()
        {
            base.Localize();
            // The window title is set only when a localizer exists; otherwise the designer's text
            // stays.
            if (LC.Localizer != null)
            {
                // собственно впихнуть текст в заголовок формы
                this.Text = LC.Localizer["Analisys.FReportCostAll"];
            }
        }
        #region IFormPlugin Members
        //-----------------------------------------------------------------------------------
        public FormInfo Info
        {
            get { return mFormInfo; }
            set { mFormInfo = value; }
        }

        /// <summary>
        /// Returns the icon loaded from resources in InitializeComponent.
        /// </summary>
        public Icon FormIcon { get { return Icon; } }

        public Dictionary<EFormImage, Image> FormImages
        {
            // No extra images are supplied.
            get { return null; }
        }
        #endregion
        #region Base report functions
        // Создание данных для нового отчета
        protected override void OnNewReport(Object sender, EventArgs e)
        {
            // Создаем отчет
            ReportElements ret = new ReportElements();
            // The steps run in order: create the dataset, register it in Reports, then read
            // LastIndex as the report index. CreateNewDocument uses that index in the tab caption,
            // so the index must be set before it.
            ret.DataSet = new CostAllDataSet();
            ret.DataSet.Caption = Symbol;
            ret.DataSet.Symbol = Symbol;
            ret.DataSet.Title = null;
            Reports.Add(ret);
            ret.Index = LastIndex;
            ActRepData = ret;
            // пересоздание всех окон
            CreateNewDocument(ret);
            // Default dates are set for the report symbol after the window exists.
            ParamPanel.SetDefaultDates(ret.DataSet.Symbol);
            ReportStatus.LabelCodeName.Text = ret.DataSet.Symbol;

            base.OnNewReport(sender, e);
        }
        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
	        IReportParameters param = repData.DataSet.Parameters;
            // The header is built with an empty second argument; the parameters read above are not
            // used in it.
            return new RepViewHeader(repData, ""); 
        }
        // Создание нового окна
        protected override void CreateNewDocument(ReportElements rep)
        {
            // The cast requires rep.DataSet to be a CostAllDataSet and throws InvalidCastException
            // otherwise. mCostAllTable is overwritten, so filtering always targets the newest
            // window.
            CostAllTable dw = new CostAllTable(this);
            dw.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            dw.ReportData = (CostAllDataSet)rep.DataSet;
            dw.InitContent();
            
            // Заносим отчет
            rep.TableView = dw;
            mCostAllTable = dw;
            dw.Show(DocPanel);
        }
        // Создание графика
        protected override void CreateNewChart(ReportElements rep)
        {
            // No chart is created for this report.
            return;
        }
        #endregion
        // ---------------------------------------------------------------------------------
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Follows the designer disposal pattern: the component container is disposed only on
            // explicit disposal, then the base form cleans up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CostAllForm));
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Size = new System.Drawing.Size(768, 25);
            // 
            // ToolBar
            // 
            this.ToolBar.Size = new System.Drawing.Size(768, 25);
            // 
            // DocPanel
            // 
            this.DocPanel.Size = new System.Drawing.Size(768, 502);
            // 
            // CostAllForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(768, 552);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CostAllForm";
            this.Text = "CostAllForm";
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
