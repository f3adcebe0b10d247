#region Using directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.Plugins;

using Torlafen.LangTools;
using System.Xml.Xsl;

using XPTable.Models;
using Api = Torlafen.Kernel;
#endregion

namespace Torlafen.Reports
{	
	#region RzcpPrParamsObj
	
	/// <summary>
	/// Klasa parametrów raportu RZCP_PR.
	/// </summary>
	public class RzcpPrParamsObj : IReportParameters
	{		
		#region Declaration section

		private DateTime mDateStart;
		private DateTime mDateStop;
		private string mRapName;
		private List<int> mTagsList;
		private string mSelParams = "";
		private bool mAllProffesions = true;
		private bool mLogged = true;
		private bool mNotLogged = true;

		#endregion

		#region Constructor

		/// <summary>
        /// Konstruktor.
		/// </summary>
        public RzcpPrParamsObj()
		{		
			mDateStart = DateTime.Now;
			mDateStop = DateTime.Now;
            mSelParams = "";
            this.mTagsList = new List<int>();
            this.mAllProffesions = true;

            this.mLogged = true;
            this.mNotLogged = true;

            this.WorkersIds = Enumerable.Empty<int>();
		}
		
		/// <summary>
		/// Konstruktor kopiujący.
		/// </summary>
		/// <param name="obj">Kopiowany obiekt.</param>
        public RzcpPrParamsObj(RzcpPrParamsObj obj)
		{
			mDateStart = obj.mDateStart;
			mDateStop = obj.mDateStop;
			mRapName = obj.mRapName;
            mSelParams = obj.mSelParams;
            mTagsList = new List<int>(obj.mTagsList);
            this.mAllProffesions = obj.mAllProffesions;

            this.mLogged = obj.mLogged;
            this.mNotLogged = obj.mNotLogged;

            this.WorkersIds = obj.WorkersIds;
		}		
		
		#endregion
		
		#region Public properties

		public DateTime DateStart
		{
			set { mDateStart = value; }
			get { return mDateStart; }
		}
		public DateTime DateStop
		{
			set { mDateStop = value; }
			get { return mDateStop; }
        }
        public string RapName
        {
            get { return mRapName; }
            set { mRapName = value; }
        }
        #endregion

        #region Public methods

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

        #endregion

        
        public IEnumerable<int> GetWorkersListFilterByAppointments()
        {
            List<int> wosList = this.WorkersIds.ToList();
            WorkersTreeParamsObj ps = new WorkersTreeParamsObj() { ProfList = mTagsList, AllWorkers = mAllProffesions };
            return ps.GetLstWOsFromAppointments(wosList, AGS.IntListToStr(wosList));
        }

		#region Public not Designer properties

        public string SelParams
        {
            get { return mSelParams; }
            set { mSelParams = value; }
        }

        public List<int> TagsList
        {
            get { return mTagsList; }
            set { mTagsList = value; }
        }

        public bool AllProffesions
        {
            get { return mAllProffesions; }
            set { mAllProffesions = value; }
        }

        public bool Logged
        {
            get { return mLogged; }
            set { mLogged = value; }
        }

        public bool NotLogged
        {
            get { return mNotLogged; }
            set { mNotLogged = value; }
        }
		
		#endregion

       public IEnumerable<int> WorkersIds { get; set; }
	}
	
	#endregion
	
	/// <summary>
	/// Generuje zestawienie usługi rejestracji czasu pracy.
    /// </summary>
    public partial class RzcpPrTable : ReportContent, ILocalizable, IFormInitialize
    {
		#region Declaration section
		
        private RzcpPrParamsObj mParams;

        #endregion

        #region Constructors

		/// <summary>
		/// Konstruktor używany przy szukaniu nadrzędnej formatki przez Rpc.
		/// </summary>
		/// <param name="parent">Formatka nadrzędna.</param>
        public RzcpPrTable(FBaseDockReport parent)
            : base(parent, ContentType.Table)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            Header = RzcpPrHead;
            
			// Localization
			Localize();
		}

        /// <summary>
        /// Konstruktor raportu
        /// </summary>
        public RzcpPrTable()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            Header = RzcpPrHead;

            // Localization
			Localize();
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Dane zwrócone przez RPC.
		/// </summary>
        public RzcpPrDataSet ReportData
		{
			set { mReportData = value; }
			get { return mReportData; }
		}

		/// <summary>
		/// Zwraca lub ustawia parametry raportu.
		/// </summary>
        public RzcpPrParamsObj Params
		{
			set { mParams = value; }
			get { return mParams; }
		}
		#endregion
		
		#region InitContent()
		
		public override bool InitContent()
		{
			BrwsTable = TableView;
            Header = RzcpPrHead;

            // Add Columns.
            //
            Column c;
            c = AddColumn(new TextColumn(LC.Localizer["StdReports.ColWorker"], 180), "WorkerName");
            c = AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColRouteTime"], 120), "RouteTime", true);
            c.Alignment = ColumnAlignment.Right;
            c = AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColRouteLen"], 120), "Distance", true, "F1");
            c.Alignment = ColumnAlignment.Right;
            c = AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColWorkTime"], 100), "WorkTime", true);
            c.Alignment = ColumnAlignment.Right;
            c = AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColEfectiveTime"], 100), "EffectiveTime", true);
            c.Alignment = ColumnAlignment.Right;
            c = AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColEfective"], 80), "Effective", true, "P0");
            c.Alignment = ColumnAlignment.Right;
            TableView.ColumnAlgorithm(c, "EffectiveTime RouteTime /");

            AddItemMenu("RDP_PR", true);
            AddItemMenu("RZMP_PR", false);
            AddItemMenu("RSCP_KPR", false);
            TableView.ContextMenuStrip = ContextPopMenu;
            TableView.IndexNames.Add("idUser");
            TableView.IndexNames.Add("WorkerName");
            TableView.IndexNames.Add("idOwner");
            //
            ReportElements.SetTableStyle(BrwsTable);
            //-------------------------
            SetReportTitle();
            ClearContent();
            InitBrwsTableColumnsHints();
            return true;
        }
		
		#endregion
		
		#region Localize()
		
        /// <summary>
        /// Zlokalizuj raport z biężącym językiem
        /// </summary>
        public override void Localize()
        {
            if (LC.Localizer != null)
            {
                if (RzcpPrHead != null)
                {                  
                    RzcpPrHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
                } 
            }
        }
        #endregion
        
        #region ClearContent()
        /// <summary>
        /// Czyści zawartość raportu.
        /// </summary>
        public override void ClearContent()
        {
            RzcpPrHead.ClearContent();
            TableView.BeginUpdate();
            TableView.ClearRows();
            TableView.EndUpdate();
        }
        #endregion
        
        #region SetContent()
		
		/// <summary>
		/// Wypełnia raport danymi.
		/// </summary>
		public override void SetContent(IReportParameters param)
		{
            mParams = (RzcpPrParamsObj)param;
			
			RzcpPrHead.DateFrom = mParams.DateStart.ToLocalTime();
			RzcpPrHead.DateTo = mParams.DateStop.ToLocalTime();
			RzcpPrHead.MainName = mParams.SelParams;
			TableView.BeginUpdate();
            TableView.AddRows(mReportData.EntryTable);
            TableView.EndUpdate();
			SetReportTitle();
		}
		#endregion

		#region GetParameters()

        public override IReportParameters GetParameters(string symbol, object index)
        {
            if (symbol == "RDP_PR")
            {
                if (!(index is System.Collections.IList))
                {
                    throw (new System.ArgumentException("Parameter \"index\" is not a IList type."));
                }
                return new RdpPrParamsObj
                {
                    DateStart = mParams.DateStart,
                    DateStop = mParams.DateStop,
                    WorkerID = (int)((System.Collections.IList)index)[0], 
                    WorkerName = (string)((System.Collections.IList)index)[1],
                    IdOwner = (int)((System.Collections.IList)index)[2]
                };
            }

            if (symbol == "RZMP_PR")
            {
                if (!(index is System.Collections.IList))
                {
                    throw (new System.ArgumentException("Parameter \"index\" is not a IList type."));
                }
                return new RzmpPrParamsObj
                {
                    DateStart = mParams.DateStart,
                    DateStop = mParams.DateStop,
                    WorkerID = (int)((System.Collections.IList)index)[0],
                    WorkerName = (string)((System.Collections.IList)index)[1],
                    IdOwner = (int)((System.Collections.IList)index)[2]
                };
            }

            if (symbol == "RSCP_KPR")
            {
                if (!(index is System.Collections.IList))
                {
                    throw (new System.ArgumentException("Parameter \"index\" is not a IList type."));
                }
                return new RscpKprParamsObj
                {
                    DateStart = mParams.DateStart,
                    DateStop = mParams.DateStop,
                    WorkerID = (int)((System.Collections.IList)index)[0],
                    WorkerName = (string)((System.Collections.IList)index)[1]
                };
            }

            return base.GetParameters(symbol, index);
        }

        #endregion

        private void SetReportTitle()
		{
            ReportTitle = LC.Localizer["StdReports.RZCP_PR_Label"] + " " + (mParams != null ? mParams.SelParams : "");
		}

        #region IDisposable Members

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();

            }
            base.Dispose( disposing );
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private RepHeader RzcpPrHead;
        private Torlafen.CommonComp.BrwsTableDs TableView;

        private RzcpPrDataSet mReportData;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.RzcpPrHead = new Torlafen.Reports.RepHeader();
            this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
            this.SuspendLayout();
            // 
            // RzcpPrHead
            // 
            this.RzcpPrHead.BackColor = System.Drawing.Color.White;
            this.RzcpPrHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RzcpPrHead.Location = new System.Drawing.Point(0, 0);
            this.RzcpPrHead.MainDescName = "Jednostka";
            this.RzcpPrHead.Name = "RzcpPrHead";
            this.RzcpPrHead.Size = new System.Drawing.Size(567, 79);
            this.RzcpPrHead.TabIndex = 5;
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
            this.TableView.Size = new System.Drawing.Size(567, 475);
            this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
            this.TableView.TabIndex = 6;
            this.TableView.Text = "brwsTableDs1";
            // 
            // RzcpPrTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(567, 554);
            this.Controls.Add(this.TableView);
            this.Controls.Add(this.RzcpPrHead);
            this.DoubleBuffered = true;
            this.Name = "RzcpPrTable";
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
