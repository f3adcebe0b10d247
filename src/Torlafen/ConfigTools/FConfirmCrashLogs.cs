/*
 * Shows, in a read-only table, the crash-log confirmations that fall inside a chosen date range.
 * When the plugin host calls InitContent, five columns are built and the range is preset. Pressing
 * the search button passes the two picker values to SetContent. SetContent raises a Request
 * notification and reads rows through BaseConfirmCrashLogs. It turns each idUser into a first and
 * last name from the workers cache, fills the table, and raises Finnish. Localize swaps the
 * designer texts for translated ones when a localizer exists.
 */
namespace Torlafen.ConfigTools {
    using System;
    using System.Data;
    using System.Windows.Forms;
    using Torlafen.Plugins;
    using Torlafen.CommonComp;
    using Torlafen.Kernel;
    using Torlafen.LangTools;

    public partial class FConfirmCrashLogs : System.Windows.Forms.Form, IFormPlugin, ILocalizable, IFormInitialize, IContentNotify {

        private FormInfo mFormInfo;

        #region Components

        private Torlafen.CommonComp.OkCancelLogo okCancelLogo1;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput DateTimeFrom;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput DateTimeTo;
        private DevComponents.DotNetBar.LabelX LabelFrom;
        private DevComponents.DotNetBar.LabelX LabelTo;
        private BevelLine BevelDate;
        private BevelLine BevelList;
        private Button BtnGet;
        private BrwsTable Table;

        #endregion 

        #region Constructor

        public FConfirmCrashLogs() {

            InitializeComponent();

            // Runs after InitializeComponent so the translated texts overwrite the designer
            // defaults; with no localizer the designer texts stay.
            Localize();
        }

        public void Localize() {

            if (LC.Localizer != null) {
                Text = LC.Localizer["ConfigTools.ConfirmCrashLogsTitle"];
                LabelFrom.Text = LC.Localizer["Common.LabelFrom"];
                LabelTo.Text = LC.Localizer["Common.LabelTo"];
                BevelDate.Text = LC.Localizer["ConfigTools.DbLBevelDate"];
                BevelList.Text = LC.Localizer["ConfigTools.BevelDescConfirmCrash"];
                BtnGet.Text = LC.Localizer["Common.Button_Search"];
            }
        }

        #endregion

        #region IFormPlugin Members

        public FormInfo Info {
            get { return mFormInfo; }
            set { mFormInfo = value; }
        }

        public System.Drawing.Icon FormIcon {
            get { return Icon; }
        }

        /// <summary>
        /// Изображения для установки в заголовки.
        /// </summary>
        /// <value>The form images.</value>
        public System.Collections.Generic.Dictionary<EFormImage, System.Drawing.Image> FormImages {
            get {
                // No header images are supplied, so callers get null rather than an empty
                // dictionary.
                return null;
            }
        }

        public bool InitContent() {

            Initialize();
            return true;
        }

        #endregion

        #region IContentNotify Members

        public event ContentNotifyHandler OnContentNotify;

        /// <summary>
        /// No row is ever tracked as current: the getter always gives -1, the setter discards its
        /// value, and ActState is always null.
        /// </summary>
        public int ActIndex {
            get { return -1; }
            set { }
        }

        public ContentNotifyArgs ActState {
            get { return null; }
        }

        public void SetContent(DateTime start, DateTime stop) {

            // Request here and Finnish at the end bracket the whole load for any listener.
            if(OnContentNotify!=null)
                OnContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.Request));

            BaseConfirmCrashLogs bClLogs = new BaseConfirmCrashLogs();
            // The `as` cast yields null when the cache is missing or of another type, and the
            // method then returns before reading any data.
            WorkersCache worker = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.UserMobile, FentaTo.CacheRefreshType.Normal) as WorkersCache;

            if (worker == null) return;

            if (bClLogs.ReadData(start, stop)) {
                // The table is cleared only when ReadData succeeds, so a failed read leaves the
                // previous rows visible.
                Table.TableModel.Clear();
                foreach (DataRow dr in bClLogs.DataTable.Rows) {
                    string userName  = "";
                    // A null idUser leaves the name empty. Any exception from the cache lookup is
                    // swallowed, so an unknown worker also gives an empty name instead of stopping
                    // the loop.
                    if (!DBNull.Value.Equals(dr["idUser"])) {
                        try {
                            WorkerCacheObj w = worker.GetItem((int)dr["idUser"]);
                            userName = string.Format("{0} {1}", w.Name, w.LastName);
                        }  catch(Exception) { }
                    }

                    // Cell order must match the column order added in Initialize: login, user,
                    // alarm time, confirm time, vehicle.
                    XPTable.Models.Row row = new XPTable.Models.Row(new XPTable.Models.Cell[]{
                            new XPTable.Models.Cell(dr["userName"]),
                            new XPTable.Models.Cell(userName),
                            new XPTable.Models.Cell(dr["timeStart"]),
                            new XPTable.Models.Cell(dr["confirmTime"]),
                            new XPTable.Models.Cell(dr["name"])                          
                    });
                    row.Editable = false; 
                    Table.AddRow(row);
                }
            }

            bClLogs.Dispose();

            if (OnContentNotify != null)
                OnContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.Finnish));
        }

        #endregion

        #region Private methods

        void Initialize() {

            Table.AddColumn(new XPTable.Models.TextColumn(LC.Localizer["TorlafenClient.Login"], 150));
            Table.AddColumn(new XPTable.Models.TextColumn(LC.Localizer["ConfigTools.LogUser"], 150));
            Table.AddColumn(new XPTable.Models.UTCColumn(LC.Localizer["ConfigTools.AlarmTime"], 120));
            Table.AddColumn(new XPTable.Models.UTCColumn(LC.Localizer["ConfigTools.ConfirmTime"], 120));
            Table.AddColumn(new XPTable.Models.TextColumn(LC.Localizer["Common.LabVehicle"], 150));

            // Worked example: if today is day D, To first becomes D 00:00:00. From then becomes
            // D-1 00:00:00, and To becomes D 23:59:59, covering yesterday and today.
            DateTimeTo.Value = DateTime.Now.Date;
            DateTimeFrom.Value = DateTimeTo.Value.AddDays(-1);
            DateTimeTo.Value = DateTimeTo.Value.AddDays(1).AddSeconds(-1);                        
        }

        /// <summary>
        /// The raw picker values go straight through; nothing checks that From is not after To.
        /// </summary>
        void BtnGet_Click(object sender, EventArgs e){
            SetContent(DateTimeFrom.Value, DateTimeTo.Value);
        }

        #endregion
    }
}
