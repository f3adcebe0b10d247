/*
 * Shows a route-plan report as a table under a header, comparing planned and real distances and
 * times for each area. InitContent builds the columns, summary bindings, context menu and index
 * names. SetContent stores the parameters, fills the header and loads rows from
 * ReportData.ResultTable, so ReportData must be assigned before SetContent runs. The GetParameters
 * overloads turn the stored parameters or the single selected row's Tag into parameter objects for
 * RSLOT_PO and FormClientAreasMap. They read the Tag as a list: position 1 holds an int area id,
 * and positions 2 and 3 hold DateTime values or DBNull.
 */
namespace Torlafen.RoutePlanning
{
    using Torlafen.CommonComp;
    using Torlafen.Kernel;
    using Torlafen.LangTools;
    using Torlafen.MapControl;
    using Torlafen.Maps;
    using Torlafen.Plugins;
    using Torlafen.Reports;
    using XPTable.Models;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.SqlTypes;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Runtime.CompilerServices;
    using Torlafen.DataTypes;

    public class RrtTrTable : ReportContent, ILocalizable, IFormInitialize
    {
        private IContainer components;
        /// <summary>
        /// Assigned by SetContent or the Params setter; every GetParameters overload that builds
        /// its own object reads it, so it must be set before those menu actions run.
        /// </summary>
        private RrtTrParamsObj mParams;
        private RepHeader RrtTrHead;
        private BrwsTableDs TableView;
        /// <summary>
        /// Supplied from outside through ReportData; only SetContent reads it, through its
        /// ResultTable.
        /// </summary>
        private RrtTrDataSet mReportData;

        /// <summary>
        /// Both constructors must call InitializeComponent before assigning Header, because
        /// RrtTrHead is created there.
        /// </summary>
        public RrtTrTable()
        {
            this.InitializeComponent();
            base.Header = this.RrtTrHead;
            this.Localize();
        }

        /// <summary>
        /// Passes ContentType.Table so the base report treats this content as a table.
        /// </summary>
        public RrtTrTable(FBaseDockReport parent) : base(parent, ContentType.Table)
        {
            this.InitializeComponent();
            base.Header = this.RrtTrHead;
            this.Localize();
        }

        /// <summary>
        /// The container owns TableView, which was built with this.components, so disposing it also
        /// releases the table.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// TableView is added before the header so that the header, docked Top, takes its strip
        /// first and the Fill-docked table takes the remaining space.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.RrtTrHead = new RepHeader();
            this.TableView = new BrwsTableDs(this.components);
            this.TableView.BeginInit();
            base.SuspendLayout();
            this.RrtTrHead.BackColor = Color.White;
            this.RrtTrHead.Dock = DockStyle.Top;
            this.RrtTrHead.Location = new Point(0, 0);
            this.RrtTrHead.MainDescName = "Jednostka";
            this.RrtTrHead.Name = "RrtTrHead";
            this.RrtTrHead.Size = new Size(0x22e, 0x4f);
            this.RrtTrHead.TabIndex = 5;
            this.TableView.AlternatingRowColor = Color.WhiteSmoke;
            this.TableView.BackSummary = Color.Beige;
            this.TableView.Dock = DockStyle.Fill;
            this.TableView.FontSummary = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0xee);
            this.TableView.ForeSummary = SystemColors.WindowText;
            this.TableView.FullRowSelect = true;
            this.TableView.GridLines = GridLines.Both;
            this.TableView.HeaderFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0xee);
            this.TableView.IndexCol = -1;
            this.TableView.IndexNameCol = null;
            this.TableView.Location = new Point(0, 0x4f);
            this.TableView.Name = "TableView";
            this.TableView.NoItemsText = "";
            this.TableView.ShowSummary = true;
            this.TableView.Size = new Size(0x22e, 0x207);
            this.TableView.SortedColumnBackColor = Color.Transparent;
            this.TableView.TabIndex = 6;
            this.TableView.Text = "brwsTableDs1";
            this.TableView.TableModel.RowHeight = 60;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x22e, 0x256);
            base.Controls.Add(this.TableView);
            base.Controls.Add(this.RrtTrHead);
            this.DoubleBuffered = true;
            base.Name = "RrtTrTable";
            this.Text = "RrtTrTable";
            this.TableView.EndInit();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Column order here is the order the table shows; each ColumnCustomSummary call ties a
        /// named summary value to the column just added.
        /// </summary>
        public override bool InitContent()
        {
            base.BrwsTable = this.TableView;
            base.Header = this.RrtTrHead;
            XPTable.Models.Column column = base.AddColumn(new XPTable.Models.NumberColumn(Torlafen.LangTools.LC.Localizer["Common.Nr"], 40), "Nr");
            column.Alignment = ColumnAlignment.Center;
            column = base.AddColumn(new XPTable.Models.TextColumn(Torlafen.LangTools.LC.Localizer["StdReports.ColAreaName"], 220), "AreaName");
            column = base.AddColumn(new XPTable.Models.TextColumn(Torlafen.LangTools.LC.Localizer["StdReports.ColContractorName"], 250), "ContractorName");
            column = base.AddColumn(new XPTable.Models.TextColumn(Torlafen.LangTools.LC.Localizer["StdReports.ColPlanArriveTime"], 90), "PlanArriveTime", false);
            column.Alignment = ColumnAlignment.Right;
            column = base.AddColumn(new XPTable.Models.TextColumn(Torlafen.LangTools.LC.Localizer["StdReports.ColPlanDistance"], 70), "PlanDistance", true, "F1");
            TableView.ColumnCustomSummary(column, "PlanDistSum");
            column.Alignment = ColumnAlignment.Right;
            column = base.AddColumn(new XPTable.Models.DoubleColumn(Torlafen.LangTools.LC.Localizer["StdReports.ColRealDistance"], 60), "RealDistance", false, "F1");
            column.Alignment = ColumnAlignment.Right;
            column = base.AddColumn(new XPTable.Models.DoubleColumn(Torlafen.LangTools.LC.Localizer["StdReports.ColDiffDistance"], 60), "DiffDistance", false, "F1");
            column.Alignment = ColumnAlignment.Right;
            column = base.AddColumn(new XPTable.Models.TextColumn(Torlafen.LangTools.LC.Localizer["StdReports.ColDiffPercent"], 60), "DiffPercent");
            column.Alignment = ColumnAlignment.Right;
            column = base.AddColumn(new XPTable.Models.TextColumn(Torlafen.LangTools.LC.Localizer["StdReports.ColVisited"], 80), "Visited", true);
            TableView.ColumnCustomSummary(column, "ArriveCount");
            column = base.AddColumn(new XPTable.Models.TextColumn(Torlafen.LangTools.LC.Localizer["StdReports.ColArriveTime"], 70), "ArriveTime", true);
            TableView.ColumnCustomSummary(column, "MinArrive");
            column.Alignment = ColumnAlignment.Right;
            column = base.AddColumn(new XPTable.Models.TextColumn(Torlafen.LangTools.LC.Localizer["StdReports.ColDepartTime"], 70), "DepartTime", true);
            TableView.ColumnCustomSummary(column, "MaxDepart");
            column.Alignment = ColumnAlignment.Right;
            column = base.AddColumn(new XPTable.Models.TextColumn(Torlafen.LangTools.LC.Localizer["StdReports.ColResidenceTime"], 70), "ResidenceTime", true);
            TableView.ColumnCustomSummary(column, "StopTime");
            column.Alignment = ColumnAlignment.Right;
            column = base.AddColumn(new XPTable.Models.TextColumn(Torlafen.LangTools.LC.Localizer["StdReports.ColOrderTel"], 50), "OrderTel", false);
            // When the maps module is loaded, two entries with the same FormClientAreasMap symbol
            // are added; the second carries the localized area-correction caption.
            base.AddItemMenu("RSLOT_PO", true);
            if (Torlafen.Kernel.AGS.IsMapsModuleLoaded)
            {
                base.AddItemMenu("FormClientAreasMap", true);
            }
            if (Torlafen.Kernel.AGS.IsMapsModuleLoaded)
            {
                base.AddItemMenu("FormClientAreasMap", false, LC.Localizer["RoutePlan.AreaCorrection"], true);
            }
            this.TableView.ContextMenuStrip = base.ContextPopMenu;
            TableView.IndexNames.Add("ResidenceTime");
            TableView.IndexNames.Add("idArea");
            TableView.IndexNames.Add("ArriveTime");
            TableView.IndexNames.Add("DepartTime");
            // Title and clearing run after the columns exist; the title uses whatever MainName
            // currently holds.
            Torlafen.Reports.ReportElements.SetTableStyle(base.BrwsTable);
            this.SetReportTitle();
            // This calls the base implementation directly, so the override below, which clears the
            // header and rows, does not run here.
            base.ClearContent();
            base.InitBrwsTableColumnsHints();
            return true;
        }

        /// <summary>
        /// The null check matters because both constructors call this before a localizer may be
        /// available.
        /// </summary>
        public override void Localize()
        {
            if (LC.Localizer != null)
            {
                this.RrtTrHead.MainDescName = LC.Localizer["StdReports.RoutePlanner"];
            }
        }

        /// <summary>
        /// The header is cleared first; BeginUpdate and EndUpdate bracket the row removal so the
        /// table redraws once.
        /// </summary>
        public override void ClearContent()
        {
            this.RrtTrHead.ClearContent();
            this.TableView.BeginUpdate();
            this.TableView.ClearRows();
            this.TableView.EndUpdate();
        }

        /// <summary>
        /// Handles only a single selected row that has a Tag; other cases go to the base. The cast
        /// of list[1] to int throws if that element holds another type.
        /// </summary>
        public override object GetParameters(string symbol, XPTable.Models.Row[] rows)
        {
            if ((rows.Length == 1) && (rows[0].Tag != null))
            {
                IList list = (IList)rows[0].Tag;
                if (symbol == "FormClientAreasMap")
                {
                    return new BaseArea { IdArea = new SqlInt32((int)list[1]) };
                }
            }
            return base.GetParameters(symbol, rows);
        }

        /// <summary>
        /// The time window is widened by 15 minutes on each side after conversion to UTC: an
        /// arrival of 10:00 and departure of 10:40 give 09:45 to 10:55. If either value is DBNull,
        /// the whole route window from mParams is used.
        /// </summary>
        public override object GetParameters(string symbol, XPTable.Models.Row[] rows, object special)
        {
            if (((symbol == "FormClientAreasMap") && (rows.Length == 1)) && (rows[0].Tag != null))
            {
                IList list = (IList)rows[0].Tag;
                AreaWithRoutes routes = new AreaWithRoutes();
                if ((list[2] != DBNull.Value) && (list[3] != DBNull.Value))
                {
                    routes.Start = ((DateTime)list[2]);
                    routes.Start = routes.Start.ToUniversalTime().AddMinutes(-15.0);
                    routes.Stop = ((DateTime)list[3]);
                    routes.Stop = routes.Stop.ToUniversalTime().AddMinutes(15.0);
                }
                else
                {                    
                    routes.Start = this.mParams.DateStartRoute;
                    routes.Stop = this.mParams.DateStopRoute;
                }
                routes.MOID = this.mParams.MOID;
                routes.Area = new BaseArea((int)list[1]);
                routes.VehicleName = this.mParams.VehicleName;
                // If the cache is not a MeasureObjectsCache, VehicleRefNr is left unset.
                MeasureObjectsCache mocCch = Torlafen.Kernel.AGS.CacheMgr.GetCache(DataTypes.CardFiles.CacheMeasureObjects) as MeasureObjectsCache;
                if (mocCch != null)
                {
                    Torlafen.Kernel.MeasureObjectObj mo = mocCch.GetItem(routes.MOID);
                    routes.VehicleRefNr = mo.RefName;
                }
                return routes;
            }
            // The fallback calls the two-argument base overload, so special is not passed on.
            return base.GetParameters(symbol, rows);
        }

        /// <summary>
        /// Runs from InitContent and again at the end of SetContent, once MainName holds the route
        /// name and vehicle.
        /// </summary>
        private void SetReportTitle()
        {
            base.ReportTitle = string.Format("{0} {1}", LC.Localizer["StdReports.RRT_TR_Label"], this.RrtTrHead.MainName);
        }

        /// <summary>
        /// RSLOT_PO gets the route window (DateStartRoute and DateStopRoute), not the report's
        /// DateStart and DateStop.
        /// </summary>
        public override Torlafen.Kernel.IReportParameters GetParameters(string symbol, object index)
        {
            if (symbol == "RSLOT_PO")
            {
                return new RslotPoParamsObj { DateStart = this.mParams.DateStartRoute, DateStop = this.mParams.DateStopRoute, MOID = this.mParams.MOID, VehicleName = this.mParams.VehicleName };
            }
            return base.GetParameters(symbol, index);
        }

        /// <summary>
        /// The cast throws InvalidCastException for any other parameter type. The header date range
        /// comes from DateStart and DateStop, while MainName shows the route window, both in local
        /// time.
        /// </summary>
        public override void SetContent(Torlafen.Kernel.IReportParameters param)
        {
            this.mParams = (RrtTrParamsObj)param;
            this.RrtTrHead.DateFrom = new DateTime?(this.mParams.DateStart.ToLocalTime());
            this.RrtTrHead.DateTo = new DateTime?(this.mParams.DateStop.ToLocalTime());
            this.RrtTrHead.MainName = string.Format("{0} ({1})   od: {2:yyyy-MM-dd HH:mm}  do: {3:yyyy-MM-dd HH:mm}", new object[] { this.mParams.PlanRouteName, this.mParams.VehicleName, this.mParams.DateStartRoute.ToLocalTime(), this.mParams.DateStopRoute.ToLocalTime() });                        
            // SetMainNameWidth is called right after MainName changes, so the header fits the new
            // text.
            this.RrtTrHead.SetMainNameWidth();
            this.TableView.BeginUpdate();
            // Rows are added from ReportData.ResultTable, so a null ReportData fails here.
            this.TableView.AddRows(mReportData.ResultTable);
            this.TableView.EndUpdate();
            // Recomputes the title now that MainName holds the new route text.
            this.SetReportTitle();
        }

        public RrtTrDataSet ReportData
        {
            get
            {
                return this.mReportData;
            }
            set
            {
                this.mReportData = value;
            }
        }

        public RrtTrParamsObj Params
        {
            get
            {
                return this.mParams;
            }
            set
            {
                this.mParams = value;
            }
        }
    }
}
