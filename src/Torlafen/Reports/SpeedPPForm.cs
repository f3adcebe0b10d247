/*
 * Builds and hosts a speed-limit report whose rows sum per-record SpeedTmp data, shown either per
 * vehicle or per driver. SpeedPPItemRow holds one row's totals and resolves display names through
 * caches handed in at construction. ListSpeedRows starts a row from a single record, and
 * AddOneToSum folds more records into an existing row. SpeedPPForm builds the parameter panel in
 * InitContent, which OnNewReport needs first because it sets default dates on that panel. For each
 * new report it creates a dataset and a table view, and it forwards parameter changes to the
 * latest view so its column names change.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.Plugins;

namespace Torlafen.Reports
{
    /// <summary>
    /// One report row. RowType and RepType together decide what GetRowName and GetCol2Value show,
    /// and CompareTo orders rows by the text from GetWoName.
    /// </summary>
    internal class SpeedPPItemRow : IComparable
    {
        /// <summary>
        /// Key looked up in the measure-object cache to get the vehicle name and owner unit.
        /// </summary>
        public int                  IdMo;
        /// <summary>
        /// Nullable worker key; when null, GetWoName returns empty and no worker lookup is made.
        /// </summary>
        public int?                 IdWo;
        public int?                 WorkTime;      //czas jazdy
        public double?              RoutesLen;     //drogi 
        /// <summary>
        /// Highest CarSpeedLimit seen so far, e.g. records with 50 then 70 then 40 leave 70.
        /// </summary>
        public double?              SpeedLimit; 
        public int?                 OSLimitCnt;
        public int?                 OSLTime;
        public double?              OSLLen;
        public double?              MaxSpeed;
        public int?                 NoBulidAreaCnt;
        public int?                 BulidAreaCnt;
        public double?              NoBulidAreaLen;
        public double?              BulidAreaLen;
        public ERowType             RowType = ERowType.Normal;

        /// <summary>
        /// Running sum of (CarSpeedLimit + OSLAvgSpeed) over the records that qualify in
        /// AddOneToSum; OSLOverAvgCnt counts them so GetOSLAvgSpeed can divide.
        /// </summary>
        public double OSLOverAvgSum;
        public int OSLOverAvgCnt;

        public SpeedPPRepType       RepType;
        public string               DriverName;
        public EDriverSourceType    DriverAssignMethod;

        /// <summary>
        /// Cache references shared with the list and with copies, not owned by the row.
        /// </summary>
        WorkersCache                CacheWorkers;
        OrgUnitCache                CacheOrgUnits;
        MeasureObjectsCache         CacheMeasureObjects;

        public SpeedPPItemRow(WorkersCache cacheWorkers, OrgUnitCache cacheOrgUnits, MeasureObjectsCache cacheMeasureObjects)
        {
            CacheWorkers = cacheWorkers;
            CacheOrgUnits = cacheOrgUnits;
            CacheMeasureObjects = cacheMeasureObjects;
        }

        /// <summary>
        /// Summary rows get a Polish caption meaning "split by drivers" or "split by vehicles".
        /// Vehicle reports name the vehicle on Data or Hilight rows, and worker reports name the
        /// driver on Granica or Hilight rows. Any other combination, including FullSummary, gives
        /// an empty string.
        /// </summary>
        public string GetRowName()
        {
            if (RowType == ERowType.Summary)
            {
                if (RepType == SpeedPPRepType.Vehicles)
                    return "Rozbicie na kierowców";
                if (RepType == SpeedPPRepType.Workers)
                    return "Rozbicie na pojazdy";
                return "";
            }
            if (RowType == ERowType.FullSummary)
                return "";

            if (RepType == SpeedPPRepType.Vehicles)
            {
                if (RowType == ERowType.Data)
                    return GetMoName();
                if (RowType == ERowType.Hilight)
                    return GetMoName();
            }
            if (RepType == SpeedPPRepType.Workers)
            {
                if (RowType == ERowType.Granica)
                    return GetWoName();
                if (RowType == ERowType.Hilight)
                    return GetWoName();
            }

            return "";
        }

        /// <summary>
        /// The second column always shows the other dimension: the driver in vehicle reports, the
        /// vehicle in worker reports.
        /// </summary>
        public string GetCol2Value()
        {
            if (RepType == SpeedPPRepType.Vehicles)
                return GetWoName();
            if (RepType == SpeedPPRepType.Workers)
                return GetMoName();
            return "";
        }

        /// <summary>
        /// Owner unit of the worker in worker reports or of the vehicle in vehicle reports.
        /// idOrgUnit starts at -1, so an unknown RepType, a missing cache entry or a non-positive
        /// owner id all give an empty string.
        /// </summary>
        public string GetColOrgUnit()
        {
            int idOrgUnit = -1;
            if (RepType == SpeedPPRepType.Workers)
            {
                WorkerCacheObj w = GetWorkerCacheObj();
                if (w == null)
                    return "";
                idOrgUnit = w.IdOwner;
            }
            if (RepType == SpeedPPRepType.Vehicles)
            {
                MeasureObjectObj mo = GetMeasureObjectObj();
                if (mo == null)
                    return "";
                idOrgUnit = mo.IdOwner;
            }
            if (idOrgUnit > 0)
            {
                OrgUnitObj ou = GetOrgUnitObj(idOrgUnit);
                if (ou == null)
                    return "";
                return String.Format("{0}", ou.Name);
            }
            return "";
        }

        /// <summary>
        /// Empty when the vehicle id is not in the cache, otherwise the trimmed name.
        /// </summary>
        public string GetMoName()
        {
            MeasureObjectObj mo = GetMeasureObjectObj();
            if (mo == null)
                return "";
            return String.Format("{0}", mo.Name.Trim());
        }

        /// <summary>
        /// DriverName is shown only when IdWo is set; a row with a name but no worker id shows
        /// empty.
        /// </summary>
        public string GetWoName()
        {
            if (IdWo == null)
                return String.Empty;

            return DriverName;
        }

        /// <summary>
        /// One decimal place using the current culture, e.g. 62.5; empty when there is no average.
        /// </summary>
        public string GetOSLAvgSpeedStr()
        {
            double? srednia = GetOSLAvgSpeed();
            if (srednia == null)
                return "";
            return String.Format("{0:F1}", srednia);
        }

        public double? GetOSLAvgSpeed()
        {
            // The count check avoids dividing by zero. For example, limits 50 and 50 with
            // over-limit averages 12 and 8 give sum 120 and count 2, so 60.
            if(OSLOverAvgCnt>0)
                return OSLOverAvgSum/OSLOverAvgCnt;
            return null;
        }

        WorkerCacheObj GetWorkerCacheObj()
        {
            if (IdWo == null)
                return null;
            return CacheWorkers.TryGetItem(IdWo.Value);
        }

        MeasureObjectObj GetMeasureObjectObj()
        {
            return CacheMeasureObjects.TryGetItem(IdMo);
        }

        OrgUnitObj GetOrgUnitObj(int id)
        {
            return CacheOrgUnits.TryGetItem(id);
        }

        /// <summary>
        /// Copies every value field; the three caches are passed by reference, so the copy looks
        /// names up in the same caches.
        /// </summary>
        public SpeedPPItemRow Copy()
        {
            return new SpeedPPItemRow(CacheWorkers, CacheOrgUnits, CacheMeasureObjects)
            {
                                IdMo = IdMo,
                                IdWo = IdWo,
                                WorkTime = WorkTime,
                                RoutesLen = RoutesLen,
                                SpeedLimit = SpeedLimit,
                                OSLimitCnt = OSLimitCnt,
                                OSLTime = OSLTime,
                                OSLLen = OSLLen,
                                MaxSpeed = MaxSpeed,
                                NoBulidAreaCnt = NoBulidAreaCnt,
                                BulidAreaCnt = BulidAreaCnt,
                                NoBulidAreaLen = NoBulidAreaLen,
                                BulidAreaLen = BulidAreaLen,
                                RowType = RowType,
                                RepType = RepType,
                                DriverName = DriverName,
                                DriverAssignMethod = DriverAssignMethod,
                                OSLOverAvgSum = OSLOverAvgSum,
                                OSLOverAvgCnt = OSLOverAvgCnt
                            };
        }

        /// <summary>
        /// Folds one record into this row. WorkTime and RoutesLen are added on every call. The
        /// other counters and lengths add only when the record has a value, with a null total
        /// counted as 0, so they stay null until some record carries data.
        /// </summary>
        public void AddOneToSum(SpeedTmp it)
        {
            // A known limit is replaced only by a larger one. A null limit takes the first record
            // limit that is not null, even if it is zero.
            if (SpeedLimit != null && it.CarSpeedLimit != null)
                if (SpeedLimit.Value < it.CarSpeedLimit.Value)
                    SpeedLimit = it.CarSpeedLimit.Value;
            if (SpeedLimit == null && it.CarSpeedLimit != null)
                SpeedLimit = it.CarSpeedLimit.Value;

            int v = (WorkTime != null) ? WorkTime.Value : 0;
            WorkTime = v + it.RouteTime;

            double v2 = (RoutesLen != null) ? RoutesLen.Value : 0;
            RoutesLen = v2 + it.RoutesLen;

            int v3 = (OSLimitCnt != null) ? OSLimitCnt.Value : 0;
            if (it.OSLimitCnt != null)
                OSLimitCnt = v3 + it.OSLimitCnt.Value;

            int v4 = (OSLTime != null) ? OSLTime.Value : 0;
            if (it.OSLTime != null)
                OSLTime = v4 + it.OSLTime.Value;

            double v5 = (OSLLen != null) ? OSLLen.Value : 0;
            if (it.OSLLen != null)
                OSLLen = v5 + it.OSLLen.Value;

            // Only records with a known limit and a positive over-limit average count, e.g. limit
            // 50 and average 12 add 62 to the sum and 1 to the count.
            if (it.OSLAvgSpeed != null && it.CarSpeedLimit != null && it.OSLAvgSpeed.Value>0)
            {
                OSLOverAvgSum += it.CarSpeedLimit.Value + it.OSLAvgSpeed.Value;
                ++OSLOverAvgCnt;
            }

            // Keeps the maximum. A null MaxSpeed is set only by a positive value, so records
            // reporting 0 leave it null.
            if (MaxSpeed != null)
            {
                if (it.MaxSpeed > MaxSpeed.Value)
                    MaxSpeed = it.MaxSpeed;
            }
            else
            {
                if(it.MaxSpeed>0)
                    MaxSpeed = it.MaxSpeed;

            }

            // Counts and lengths for non-built-up and built-up areas follow the same null-as-zero
            // rule as the counters above.
            int v6 = (NoBulidAreaCnt != null) ? NoBulidAreaCnt.Value : 0;
            if (it.NoBulidAreaCnt != null)
                NoBulidAreaCnt = v6 + it.NoBulidAreaCnt.Value;

            int v7 = (BulidAreaCnt != null) ? BulidAreaCnt.Value : 0;
            if (it.BulidAreaCnt != null)
                BulidAreaCnt = v7 + it.BulidAreaCnt.Value;

            double v8 = (NoBulidAreaLen != null) ? NoBulidAreaLen.Value : 0;
            if (it.NoBulidAreaLen != null)
                NoBulidAreaLen = v8 + it.NoBulidAreaLen.Value;

            double v9 = (BulidAreaLen != null) ? BulidAreaLen.Value : 0;
            if (it.BulidAreaLen != null)
                BulidAreaLen = v9 + it.BulidAreaLen.Value;
        }

        /// <summary>
        /// Orders by the text from GetWoName using string.CompareTo, which compares by the current
        /// culture.
        /// </summary>
        public int CompareTo(object obj)
        {
            SpeedPPItemRow item = (SpeedPPItemRow)obj;

            return this.GetWoName().CompareTo(item.GetWoName());
        }

    }

    /// <summary>
    /// Row list that holds the shared caches so every row it creates can resolve names.
    /// </summary>
    internal class ListSpeedRows : List<SpeedPPItemRow>
    {
        WorkersCache            CacheWorkers;
        OrgUnitCache            CacheOrgUnits;
        MeasureObjectsCache     CacheMeasureObjects;

        public ListSpeedRows(WorkersCache cacheWorkers, OrgUnitCache cacheOrgUnits, MeasureObjectsCache cacheMeasureObjects)
        {
            CacheWorkers = cacheWorkers;
            CacheOrgUnits = cacheOrgUnits;
            CacheMeasureObjects = cacheMeasureObjects;
        }

        /// <summary>
        /// Starts a row from one record. SpeedLimit is set only for a positive CarSpeedLimit.
        /// OSLOverAvgSum and OSLOverAvgCnt are left at zero, so GetOSLAvgSpeed returns null until
        /// AddOneToSum adds a qualifying record.
        /// </summary>
        public void Add(SpeedTmp tmp, ERowType rowType, SpeedPPRepType repType)
        {
            SpeedPPItemRow row          = new SpeedPPItemRow(CacheWorkers, CacheOrgUnits, CacheMeasureObjects);
            row.IdMo                    = tmp.IdMo;
            row.IdWo                    = tmp.IdWo;
            row.WorkTime                = tmp.RouteTime;
            row.RoutesLen               = tmp.RoutesLen;
            row.SpeedLimit              = null;
            row.OSLimitCnt              = tmp.OSLimitCnt;
            row.OSLTime                 = tmp.OSLTime;
            row.OSLLen                  = tmp.OSLLen;
            row.MaxSpeed                = tmp.MaxSpeed;
            row.NoBulidAreaCnt          = tmp.NoBulidAreaCnt;
            row.BulidAreaCnt            = tmp.BulidAreaCnt;
            row.NoBulidAreaLen          = tmp.NoBulidAreaLen;
            row.BulidAreaLen            = tmp.BulidAreaLen;

            if (tmp.CarSpeedLimit != null && tmp.CarSpeedLimit.Value > 0)
                row.SpeedLimit = (double)tmp.CarSpeedLimit.Value;
            row.RowType = rowType;
            row.RepType = repType;
            row.DriverAssignMethod = tmp.DriverAssignMethod;

            row.DriverName = tmp.DriverName;
            
            Add(row);
        }
    }

    public class SpeedPPForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Charakterystyka Formy DockWindow - konstrukcja wysyłająca
        /// </summary>
        static private FormInfo mFormInfo;

        /// <summary>
        /// Most recently created table view; CreateNewDocument overwrites it, so
        /// Params_OnOverLimitChanged reaches only the latest table.
        /// </summary>
        SpeedPPTable                mSpeedPPTable;
        SpeedPPParams               mSpeedPPParams;

        /// <summary>
        /// "SPEED_PP" goes to the base form. Localize runs after InitializeComponent so the
        /// localized title replaces the designer text.
        /// </summary>
        public SpeedPPForm()
            : base("SPEED_PP")
        {
            InitializeComponent();

            Localize();

            Icon = Torlafen.ResData.Properties.Resources.ReportFuel16_red1;
            // Toolbar buttons the base form shows for this report.
            this.ButtonsMask = EToolbarItems.BItemNew | EToolbarItems.BItemTable | EToolbarItems.BItemPreview | 
                               EToolbarItems.BItemPrint | EToolbarItems.BItemDoc | EToolbarItems.BItemExcel | 
                               EToolbarItems.BItemGenerate | EToolbarItems.BItemCancel | EToolbarItems.BItemHelp |
                               EToolbarItems.BItemPrintAll | EToolbarItems.BItemExportAll | EToolbarItems.BItemGenerateAll |
                               EToolbarItems.BItemMail |
                               EToolbarItems.BItemCsv | EToolbarItems.BItmemXML1;
        }

        /// <summary>
        /// The parameter panel is created and its event subscribed before base.InitContent runs.
        /// mSpeedPPParams is set only when the panel really is a SpeedPPParams.
        /// </summary>
        public override bool InitContent()
        {
            ParamPanel = new SpeedPPParams();

            SpeedPPParams cc = ParamPanel as SpeedPPParams;
            if (cc != null)
            {
                cc.OnOverLimitChanged += Params_OnOverLimitChanged;
                mSpeedPPParams = cc;
            }

            return base.InitContent();
        }


        /// <summary>
        /// Passes both flags to the current table; before any table exists the change is ignored.
        /// </summary>
        void Params_OnOverLimitChanged(object sender, bool twenty, bool vehicles)
        {
            if (mSpeedPPTable != null)
                mSpeedPPTable.SetColumnsNames(twenty, vehicles);
        }

        /// <summary>
        /// The title stays as it is when no localizer is set.
        /// </summary>
        public override void Localize()
        {
            base.Localize();
            if (LC.Localizer != null)
                this.Text = LC.Localizer["StdReports.SPEED_PP_Title"];
        }

        #region IFormPlugin

        /// <summary>
        /// Backed by a static field, so every instance of this form reads and writes the same
        /// FormInfo.
        /// </summary>
        public FormInfo Info
        {
            get { return mFormInfo; }
            set { mFormInfo = value; }
        }

        public Icon FormIcon
        {
            get { return Icon; }
        }

        /// <summary>
        /// Always null: this form supplies no image set.
        /// </summary>
        public Dictionary<EFormImage, Image> FormImages
        {
            get
            {
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Order matters. Index is set from LastIndex after the element joins Reports, and before
        /// CreateNewDocument puts that index into the tab text. Default dates and the status label
        /// are then keyed by the dataset symbol.
        /// </summary>
        protected override void OnNewReport(object sender, EventArgs e)
        {
            ReportElements  re      = new ReportElements();
            re.DataSet              = new SpeedPPDataSet();
            re.DataSet.Caption      = Symbol;
            re.DataSet.Symbol       = Symbol;
            re.DataSet.Title        = null;

            Reports.Add(re);
            re.Index                = LastIndex;
            ActRepData              = re;

            CreateNewDocument(re);

            ParamPanel.SetDefaultDates(re.DataSet.Symbol);
            ReportStatus.LabelCodeName.Text = re.DataSet.Symbol;

            base.OnNewReport(sender, e);
        }

        /// <summary>
        /// The header gets "RepSpeedLimit" as "20" when the route limit is Over20kmh, and "50" for
        /// any other value.
        /// </summary>
        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            SpeedPPParamsObj c  = repData.DataSet.Parameters as SpeedPPParamsObj;
            RepViewHeader header = new RepViewHeader(repData, "", true);
            header.OtherParams.Add("RepSpeedLimit", c.SpeedRouteLimit == RouteLimit.Over20kmh ? "20" : "50");

            return header;
        }

        /// <summary>
        /// The view is bound to the report dataset and initialized before it is shown. It is stored
        /// on the report and in mSpeedPPTable so later parameter changes reach it.
        /// </summary>
        protected override void CreateNewDocument(ReportElements rep)
        {
            SpeedPPTable view                       = new SpeedPPTable(this);
            view.Text                               = String.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            view.ReportData                         = (SpeedPPDataSet)rep.DataSet;

            view.InitContent();

            rep.TableView                           = view;
            mSpeedPPTable                           = view;
            view.Show(DocPanel);
        }

        #region Kod generowany przez projektanta

        /// <summary>
        /// Zasoby składowych
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Zasoby składowych
        /// </summary>
        /// <param name="disposing">true, jeśli zasoby zarządzane powinny zostać zlikwidowane; false w przeciwnym wypadku.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on an explicit dispose; the base class then
            // releases the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Location = new System.Drawing.Point(0, 526);
            this.ReportStatus.Size = new System.Drawing.Size(771, 25);
            // 
            // ToolBar
            // 
            this.ToolBar.ColorScheme.BarBackground = System.Drawing.Color.White;
            this.ToolBar.ColorScheme.BarStripeColor = System.Drawing.Color.White;
            this.ToolBar.Size = new System.Drawing.Size(771, 36);
            // 
            // docPanel
            // 
            this.DocPanel.Location = new System.Drawing.Point(0, 36);
            this.DocPanel.Size = new System.Drawing.Size(771, 490);
            // 
            // SpeedPPForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(771, 551);
            this.Name = "SpeedPPForm";
            this.Text = "SpeedPPForm";
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
