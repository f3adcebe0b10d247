/*
 * Shows a per-organization-unit fuel report as a table. RZZP_JO_DataSet runs one prepared query
 * for each selected unit and loads the rows into EntryTable. Recalculate copies those rows into
 * ResultTable under its own column names. RzzpJoTable binds ResultTable to its grid by column name
 * and fills a header with the period and the aggregation name. ReportData must be assigned before
 * SetContent runs. GetParameters turns a clicked row's owner ID into parameters for the "RZZP_PO"
 * report.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using XPTable.Models;

using Torlafen.DBTools;

using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.Reports
{
    public class RzzpJoTable : ReportContent, ILocalizable, IFormInitialize
    {
        private System.ComponentModel.IContainer components;
        private RzzpJoParamsObj mParams;
        private RepHeader RzzpJoHead;
        private Torlafen.CommonComp.BrwsTableDs TableView;
        RZZP_JO_DataSet mReportData;

        public RzzpJoTable()
        {
            InitializeComponent();
            this.Header = RzzpJoHead;
            Localize();
        }

        public RzzpJoTable(FBaseDockReport parent)
            : base(parent, ContentType.Table)
        {
            InitializeComponent();
            this.Header = RzzpJoHead;
            Localize();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public RZZP_JO_DataSet ReportData
        {
            get { return mReportData; }
            set { mReportData = value; }
        }

        public RzzpJoParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }

        #region Kod generowany przez Projektanta składników

        /// <summary> 
        /// Metoda wymagana do obsługi projektanta — nie należy modyfikować 
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.RzzpJoHead = new Torlafen.Reports.RepHeader();
            this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
            this.SuspendLayout();
            // 
            // RzzpJoHead
            // 
            this.RzzpJoHead.BackColor = System.Drawing.Color.White;
            this.RzzpJoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RzzpJoHead.Location = new System.Drawing.Point(0, 0);
            this.RzzpJoHead.MainDescName = "Sposob";
            this.RzzpJoHead.Name = "RzzpJoHead";
            this.RzzpJoHead.Size = new System.Drawing.Size(563, 79);
            this.RzzpJoHead.TabIndex = 6;
            // 
            // TableView
            // 
            this.TableView.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
            this.TableView.BackSummary = System.Drawing.Color.Beige;
            this.TableView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TableView.FontSummary = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TableView.ForeSummary = System.Drawing.SystemColors.WindowText;
            this.TableView.FullRowSelect = true;
            this.TableView.GridLines = XPTable.Models.GridLines.Both;
            this.TableView.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TableView.IndexCol = -1;
            this.TableView.IndexNameCol = null;
            this.TableView.Location = new System.Drawing.Point(0, 79);
            this.TableView.Name = "TableView";
            this.TableView.NoItemsText = "";
            this.TableView.ShowSummary = true;
            this.TableView.Size = new System.Drawing.Size(563, 519);
            this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
            this.TableView.TabIndex = 7;
            this.TableView.Text = "brwsTableDs1";
            // 
            // RzzpPoTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(563, 598);
            this.Controls.Add(this.TableView);
            this.Controls.Add(this.RzzpJoHead);
            this.DoubleBuffered = true;
            this.Name = "RzzpPoTable";
            this.Text = "RzzpPoTable";
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        public override bool InitContent()
        {
            // These assignments tie the base report machinery to this grid and header before the
            // columns and menu are built.
            BrwsTable = TableView;
            Header = RzzpJoHead;

            // The second argument of each call names a ResultTable column created in the
            // RZZP_JO_DataSet constructor, so renaming a column on one side requires the same
            // change on the other.
            AddColumn(new TextColumn(LC.Localizer["StdReports.ColOrgUnit"], 190), "OwnerName");
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColFuelUse"], 120), "Fuel", true, "F1").Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColFuelTank"], 120), "FuelTank", true, "F1").Alignment = ColumnAlignment.Right;
            AddColumn(new NumberColumn(LC.Localizer["StdReports.ColTankCnt"], 120), "TankCnt", true).Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColFuelLoss"], 120), "FuelLoss", true, "F1").Alignment = ColumnAlignment.Right;
            AddColumn(new NumberColumn(LC.Localizer["StdReports.ColLossCnt"], 120), "LossCnt", true).Alignment = ColumnAlignment.Right;


            // Adds the context menu entry whose symbol GetParameters answers with drill-down
            // parameters.
            AddItemMenu("RZZP_PO", true);
            TableView.ContextMenuStrip = ContextPopMenu;

            ReportElements.SetTableStyle(BrwsTable);
            ReportTitle = LC.Localizer["StdReports.RZZP_JO_Label"];

            // The header and grid start empty until SetContent supplies data.
            ClearContent();
            InitBrwsTableColumnsHints();

            return true;
        }

        public override void Localize()
        {
            if (LC.Localizer != null)
            {
                RzzpJoHead.MainDescName = LC.Localizer["CardFiles.LabelFuelCalc"];
            }
        }

        public override void ClearContent()
        {
            RzzpJoHead.ClearContent();
            TableView.BeginUpdate();
            TableView.ClearRows();
            TableView.EndUpdate();
        }

        /// <summary>
        /// The dates arrive as UTC from the parameter form and are converted to local time for the
        /// header. The param argument must be a RzzpJoParamsObj, and mReportData must already be
        /// set, or this throws.
        /// </summary>
        public override void SetContent(IReportParameters param)
        {
            mParams = (RzzpJoParamsObj)param;
            RzzpJoHead.DateFrom = mParams.DateStart.ToLocalTime();
            RzzpJoHead.DateTo = mParams.DateStop.ToLocalTime();
            RzzpJoHead.MainName = mParams.AggName;
            TableView.BeginUpdate();
            // Names IdOwner as the row key column; GetParameters casts the index it receives to
            // int as an organization unit ID.
            TableView.IndexNameCol = "IdOwner";
            TableView.AddRows(mReportData.ResultTable);
            TableView.EndUpdate();
        }

        /// <summary>
        /// For "RZZP_PO" this builds parameters for a single unit with all cars and no tags,
        /// keeping this report's period and aggregation. mParams must already be set by SetContent.
        /// Any other symbol goes to the base class.
        /// </summary>
        public override IReportParameters GetParameters(string symbol, object index)
        {
            if (symbol == "RZZP_PO")
            {
                var par = new RzzpPoParamsObj();
                par.DateStart = mParams.DateStart;
                par.DateStop = mParams.DateStop;
                par.OrgUnits = new[] { (int)index };
                par.AllCars = true;
                par.TagsList = new List<int>();
                par.TagsNames = "";
                par.AggValue = mParams.AggValue;
                par.AggName = mParams.AggName;
                                
                return par;
            }
            return base.GetParameters(symbol, index);
        }
    }

    public class RZZP_JO_DataSet : ReportDataSet
    {
        RzzpJoParamsObj mParam;

        public RZZP_JO_DataSet()
        {
            // These names must match the names used in Recalculate and in RzzpJoTable.InitContent.
            AddColumn(ResultTable, "IdOwner", System.Type.GetType("System.Int32"));
            AddColumn(ResultTable, "OwnerName", System.Type.GetType("System.String"));
            AddColumn(ResultTable, "Fuel", System.Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelTank", System.Type.GetType("System.Double"));
            AddColumn(ResultTable, "TankCnt", System.Type.GetType("System.Int32"));
            AddColumn(ResultTable, "FuelLoss", System.Type.GetType("System.Double"));
            AddColumn(ResultTable, "LossCnt", System.Type.GetType("System.Int32"));
        }

        public override IReportParameters Parameters
        {
            get
            {
                return mParam;
            }
            set
            {
                // The setter stores a copy, so later edits to the form's shared parameter object
                // do not change this dataset. A null value or one with null OrgUnits throws in the
                // copy constructor.
                mParam = new RzzpJoParamsObj((RzzpJoParamsObj)value);
            }
        }

        public override bool Recalculate()
        {
            // Each EntryTable row becomes exactly one ResultTable row. Source names differ from
            // result names: idOwner becomes IdOwner and SumFuel becomes Fuel.
            foreach (DataRow inrow in EntryTable.Rows)
            {
                DataRow outrow = ResultTable.NewRow();
                outrow["IdOwner"] = inrow["idOwner"];
                outrow["OwnerName"] = inrow["OwnerName"];
                outrow["Fuel"] = inrow["SumFuel"];
                outrow["FuelTank"] = inrow["FuelTank"];
                outrow["TankCnt"] = inrow["TankCnt"];
                outrow["FuelLoss"] = inrow["FuelLoss"];
                outrow["LossCnt"] = inrow["LossCnt"];

                ResultTable.Rows.Add(outrow);
            }

            // Flags ResultTable, rather than EntryTable, as the output of this dataset.
            UseResultTable = true;

            return true;
        }

        public override bool ReadData()
        {
            SqlStmt sqlStmt = null;
            try
            {
                sqlStmt = new SqlStmt(AGS.SqlConn);
                sqlStmt.InitQuery();
                // Allows up to 300 seconds per execution, since the loop below runs the query once
                // per unit.
                sqlStmt.CommandTimeout = 300;

                // Usage and loss are negated before summing, so source rows of -5 and -3 yield
                // SumFuel 8. Grouping by owner gives one row per owner returned by fuelUsage2 for
                // the current @idOwner.
                sqlStmt.Append(" SELECT SUM(-fu.fuelUsage) AS SumFuel, SUM(fu.fuelTank) AS FuelTank, SUM(fu.fuelTankCnt) AS TankCnt, ");
                sqlStmt.Append("        SUM(-fu.fuelLoss) AS FuelLoss, SUM(fu.fuelLossCnt) AS LossCnt, fu.idOwner, RTRIM(o.name) AS OwnerName ");
                sqlStmt.Append("   FROM fuelUsage2(@idOwner, NULL, @start, @stop, 0, @idAgg) fu ");
                sqlStmt.Append("   JOIN Owners o ON (o.idOwner = fu.idOwner) ");
                sqlStmt.Append("   GROUP BY fu.idOwner, o.name; ");

                sqlStmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                sqlStmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                sqlStmt.AddParameter("@idAgg", SqlDbType.Int, mParam.AggValue);
                // Declared without a value; it is set for each unit after PrepareQuery, so one
                // prepared statement is reused.
                sqlStmt.AddParameter("@idOwner", SqlDbType.Int);

                sqlStmt.PrepareQuery();

                // Each execution adds its rows to EntryTable, and RowsFetched is the running
                // total. For example, units returning 1, 2 and 1 rows tick with 1, 3 and 4.
                for (int i = 0; i < mParam.OrgUnits.Length; i++)
                {
                    sqlStmt.SetValue("@idOwner", mParam.OrgUnits[i]);
                    EntryTable.Load(sqlStmt.Execute());
                    RowsFetched = EntryTable.Rows.Count;
                    Tick(RowsFetched);
                }

                sqlStmt.Close();
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                // Only SqlException is handled here: it is logged, shown to the user, and ReadData
                // returns false. Other exceptions propagate.
                if (sqlStmt != null)
                    sqlStmt.Close();
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if(sqlStmt != null)
                    sqlStmt.Close();
            }

            // The base ReadData runs only after every unit has been loaded without an
            // SqlException.
            return base.ReadData();
        }
    }
}
