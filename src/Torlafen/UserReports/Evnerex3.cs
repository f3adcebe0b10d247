/*
 * Holds the parameters of one report run and shows its result rows in a table with a header.
 * Evnerex3Table.SetContent takes an Evnerex3ParamsObj and fills the header and table, so
 * ReportData must be assigned before it is called. The parameters it stores are later read by both
 * GetParameters overloads, which build the parameter objects for the ROK_SP and RSLOT_PO menu
 * items and for the area map form. InitContent sets up the columns, menu items and index names
 * once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FentaTo;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.MapControl;
using Torlafen.Maps;
using Torlafen.Plugins;
using Torlafen.Reports;
using XPTable.Models;

namespace Torlafen.UserReports
{
    public class Evnerex3ParamsObj : IReportParameters
    {
        /// <summary>
        /// Report range start; SetContent passes it through ToLocalTime before showing it in the
        /// header.
        /// </summary>
        private DateTime mDateStart;
        private DateTime mDateStop;
        private string mRapName;
        private int mMOID;
        private string mVehicleName;
        private bool mGreater = true;
        private int mFiltrStopTime;

        public Evnerex3ParamsObj()
        {
            // DateTime.Now has Local kind, so the ToLocalTime call in SetContent leaves these
            // defaults unchanged.
            this.mDateStart = DateTime.Now;
            this.mDateStop = DateTime.Now;
            this.mVehicleName = "";
            this.mMOID = -1;
            this.mGreater = true;
            this.mFiltrStopTime = 0;
        }

        /// <summary>
        /// Copy constructor. It copies every field.
        /// </summary>
        public Evnerex3ParamsObj(Evnerex3ParamsObj obj)
        {
            this.mDateStart = obj.mDateStart;
            this.mDateStop = obj.mDateStop;
            this.mRapName = obj.mRapName;
            this.mVehicleName = obj.mVehicleName;
            this.mMOID = obj.mMOID;
            this.mGreater = obj.mGreater;
            this.mFiltrStopTime = obj.mFiltrStopTime;
        }

        #region IReportParams Members

        public DateTime DateStart
        {
            get { return this.mDateStart; }
            set { this.mDateStart = value; }
        }

        public DateTime DateStop
        {
            get { return this.mDateStop; }
            set { this.mDateStop = value; }
        }

        public string RapName
        {
            get { return this.mRapName; }
            set { this.mRapName = value; }
        }

        public string Serialize()
        {
            return "";
        }

        public ReportMainParameter GetMainParameter()
        {
            return null;
        }

        public void Deserialize(string xml)
        {
        }

        public int MOID
        {
            get { return this.mMOID; }
            set { this.mMOID = value; }
        }

        public string VehicleName
        {
            get { return this.mVehicleName; }
            set { this.mVehicleName = value; }
        }

        public bool Greater
        {
            get { return this.mGreater; }
            set { this.mGreater = value; }
        }

        public int FiltrStopTime
        {
            get { return this.mFiltrStopTime; }
            set { this.mFiltrStopTime = value; }
        }

        #endregion
    }

    public class Evnerex3Table : ReportContent, ILocalizable, IFormInitialize
    {
        #region Zmienne prywatne

        private System.ComponentModel.IContainer components;
        private Evnerex3ParamsObj mParams;
        private RepHeader Evnerex3Head;
        private BrwsTableDs TableView;
        private Evnerex3DataSet mReportData;

        #endregion

        #region Konstruktory

        /// <summary>
        /// Header can only be assigned after InitializeComponent, because Evnerex3Head is created
        /// there.
        /// </summary>
        public Evnerex3Table()
        {
            InitializeComponent();

            Header = Evnerex3Head;
            Localize();
        }

        public Evnerex3Table(FBaseDockReport parent)
            : base(parent, ContentType.Table)
        {
            InitializeComponent();

            Header = Evnerex3Head;
            Localize();
        }

        #endregion

        #region Właściwości publiczne

        public Evnerex3DataSet ReportData
        {
            get { return this.mReportData; }
            set { this.mReportData = value; }
        }

        public Evnerex3ParamsObj Params
        {
            get { return this.mParams; }
            set { this.mParams = value; }
        }

        #endregion

        #region Metody publiczne

        #region Metody przesloniete

        /// <summary>
        /// Registers the table, columns, context menu items and index names, then applies the
        /// style, sets the title and empties the view; returns true.
        /// </summary>
        public override bool InitContent()
        {
            BrwsTable = TableView;

            TableView.ColumnModel.HeaderHeight = 32;

            Header = Evnerex3Head;

            // Each column is bound to the named field of the result rows; the date-time columns
            // show their values as "yyyy-MM-dd HH:mm:ss".
            AddColumn(new TextColumn(LC.Localizer["RoutePlan.ColAreaName"], 140), "Name");
            AddColumn(new TextColumn(LC.Localizer["RoutePlan.ColCity"], 80), "City");
            AddColumn(new DateTimeColumn(LC.Localizer["RoutePlan.ColPlanVisitTime"], 90), "PlanVisitTime", false, "yyyy-MM-dd HH:mm:ss");
            AddColumn(new DateTimeColumn(LC.Localizer["RoutePlan.ColDeclareArriveTime"], 90), "DeclareArriveTime", false, "yyyy-MM-dd HH:mm:ss").Alignment = ColumnAlignment.Right;
            AddColumn(new DateTimeColumn(LC.Localizer["RoutePlan.ColDeclareDepartTime"], 90), "DeclareDepartTime", false, "yyyy-MM-dd HH:mm:ss").Alignment = ColumnAlignment.Right;
            AddColumn(new DateTimeColumn(LC.Localizer["RoutePlan.ColArriveTime"], 70), "ArriveTime", false, "yyyy-MM-dd HH:mm:ss").Alignment = ColumnAlignment.Right;
            AddColumn(new DateTimeColumn(LC.Localizer["RoutePlan.ColDepartTime"], 70), "DepartTime", false, "yyyy-MM-dd HH:mm:ss").Alignment = ColumnAlignment.Right;
            AddColumn(new TimeSpanColumn(LC.Localizer["RoutePlan.ColStopTime"], 70), "StopTime", true).Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["RoutePlan.ColValue"], 100), "Value", true, "F2").Alignment = ColumnAlignment.Right;
            AddColumn(new TextColumn(LC.Localizer["RoutePlan.ColOtherInfo"], 140), "OtherInfo");
            // The map item is added only when the maps module is loaded; its symbol is handled by
            // the Row[] overload of GetParameters, while ROK_SP and RSLOT_PO go to the object
            // overload.
            if (AGS.IsMapsModuleLoaded)
            {
                AddItemMenu("FormClientAreasMap", true, LC.Localizer["RoutePlan.AreaCorrection"]);
            }
            AddItemMenu("ROK_SP", false);
            AddItemMenu("RSLOT_PO", false);

            //Menu kontextowe tabeli.
            TableView.ContextMenuStrip = ContextPopMenu;

            // idArea is the first index name; the ROK_SP branch of GetParameters reads the first
            // index value as an int area id.
            TableView.IndexNames.Add("idArea");
            TableView.IndexNames.Add("DeclareArriveTime");
            TableView.IndexNames.Add("DeclareDepartTime");
            TableView.IndexNames.Add("ArriveTime");
            TableView.IndexNames.Add("DepartTime");
            TableView.IndexNames.Add("PlanVisitTime");

            ReportElements.SetTableStyle(BrwsTable);
            // Run from InitContent, the title holds only the label, because mParams is still null
            // until SetContent sets it.
            SetReportTitle();
            ClearContent();
            InitBrwsTableColumnsHints();

            return true;
        }

        public override void Localize()
        {
        }

        /// <summary>
        /// Clearing the rows between BeginUpdate and EndUpdate batches the redraw into one.
        /// </summary>
        public override void ClearContent()
        {
            Evnerex3Head.ClearContent();

            TableView.BeginUpdate();
            TableView.ClearRows();
            TableView.EndUpdate();
        }

        /// <summary>
        /// The cast throws InvalidCastException for any other parameter type, and mReportData is
        /// dereferenced without a check.
        /// </summary>
        public override void SetContent(IReportParameters param)
        {
            mParams = (Evnerex3ParamsObj)param;

            Evnerex3Head.DateFrom = mParams.DateStart.ToLocalTime();
            Evnerex3Head.DateTo = mParams.DateStop.ToLocalTime();
            Evnerex3Head.MainName = mParams.VehicleName;

            TableView.BeginUpdate();
            TableView.AddRows(mReportData.ResultTable);
            TableView.EndUpdate();
            // The title is rebuilt after mParams is set, so it now carries the vehicle name.
            SetReportTitle();
        }

        public override IReportParameters GetParameters(string symbol, object index)
        {
            // Builds parameters limited to a single area: the first index value. A non-IList index
            // throws ArgumentException; an empty list fails when indexRows[0] is read.
            if (symbol == "ROK_SP")
            {
                IList indexRows = index as IList;
                if (indexRows == null)
                {
                    throw new ArgumentException("Parameter \"index\" is not a IList type.");
                }

                RokSpParamsObj param = new RokSpParamsObj()
                {
                    DateStart = this.mParams.DateStart,
                    DateStop = this.mParams.DateStop,
                    MOID = this.mParams.MOID
                };

                int idArea = (int)indexRows[0];
                List<int> areas = new List<int>();
                areas.Add(idArea);
                param.Areas = areas;

                return param;
            }
            else if (symbol == "RSLOT_PO")
            {
                // Passes on the same range, MOID and vehicle name; the index is not used.
                RslotPoParamsObj param = new RslotPoParamsObj()
                {
                    DateStart = this.mParams.DateStart,
                    DateStop = this.mParams.DateStop,
                    MOID = mParams.MOID,
                    VehicleName = mParams.VehicleName
                };

                return param;
            }

            return base.GetParameters(symbol, index);
        }

        /// <summary>
        /// Handles the map item only when exactly one row with a Tag is selected; anything else
        /// goes to the base class.
        /// </summary>
        public override object GetParameters(string symbol, XPTable.Models.Row[] rows)
        {
            if (symbol == "FormClientAreasMap" && rows.Length == 1 && rows[0].Tag != null)
            {
                IList rowData = (IList)rows[0].Tag;
                AreaWithRoutes obj = new AreaWithRoutes();

                // Picks the time window from the row's Tag. Entries 1 and 2 are widened by 15
                // minutes on each side, for example 10:00 and 10:30 become 09:45 and 10:45.
                // Failing that, entries 3 and 4 are widened by 5 minutes. Each pair is converted
                // to UTC. With both pairs missing, the whole report range is used as stored.
                if (rowData[1] != DBNull.Value && rowData[2] != DBNull.Value)
                {
                    obj.Start = (DateTime)rowData[1];
                    obj.Start = obj.Start.ToUniversalTime().AddMinutes(-15);
                    obj.Stop = (DateTime)rowData[2];
                    obj.Stop = obj.Stop.ToUniversalTime().AddMinutes(15);
                }
                else if (rowData[3] != DBNull.Value && rowData[4] != DBNull.Value)
                {
                    obj.Start = (DateTime)rowData[3];
                    obj.Start = obj.Start.ToUniversalTime().AddMinutes(-5);
                    obj.Stop = (DateTime)rowData[4];
                    obj.Stop = obj.Stop.ToUniversalTime().AddMinutes(5);
                }
                else
                {
                    obj.Start = mParams.DateStart;
                    obj.Stop = mParams.DateStop;
                }

                obj.MOID = mParams.MOID;
                // Entry 0 of the Tag is taken as the area id.
                obj.Area = new BaseArea((int)rowData[0]);
                obj.VehicleName = mParams.VehicleName;

                MeasureObjectsCache moCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObjects) as MeasureObjectsCache;
                // When the cache is not found, VehicleRefNr is left unset.
                if (moCache != null)
                {
                    MeasureObjectObj moObj = moCache.GetItem(obj.MOID);
                    obj.VehicleRefNr = moObj.RefName;
                }

                return obj;
            }

            return base.GetParameters(symbol, rows);
        }

        #endregion

        #endregion

        #region Metody prywatne

        /// <summary>
        /// Formats as label, space, vehicle name.
        /// </summary>
        private void SetReportTitle()
        {
            ReportTitle = String.Format(
                "{0} {1}",
                LC.Localizer["UserReports.Evnerex3_Label"],
                (mParams != null ? mParams.VehicleName : ""));
        }

        #endregion

        #region Kod generowany

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The table is added before the header, so the header docked at Top takes its strip first
        /// and the table docked with Fill gets the space below.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Evnerex3Head = new RepHeader();
            this.TableView = new BrwsTableDs(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
            this.SuspendLayout();
            // 
            // Evnerex3Head
            // 
            this.Evnerex3Head.BackColor = System.Drawing.Color.White;
            this.Evnerex3Head.Dock = System.Windows.Forms.DockStyle.Top;
            this.Evnerex3Head.Location = new System.Drawing.Point(0, 0);
            this.Evnerex3Head.MainDescName = "Pojazd";
            this.Evnerex3Head.Name = "Evnerex3Head";
            this.Evnerex3Head.Size = new System.Drawing.Size(562, 79);
            this.Evnerex3Head.TabIndex = 5;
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
            this.TableView.Size = new System.Drawing.Size(562, 475);
            this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
            this.TableView.TabIndex = 6;
            this.TableView.TableModel.RowHeight = 40;
            this.TableView.Text = "brwsTableDs1";
            // 
            // Evnerex3Table
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(562, 554);
            this.Controls.Add(this.TableView);
            this.Controls.Add(this.Evnerex3Head);
            this.DoubleBuffered = true;
            this.Name = "Evnerex3Table";
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
