/*
 * Builds an LPG usage report: each row holds one measured object's work time and route length,
 * split into LPG and PB. Each row also holds fuel use, and can be folded into a total row whose
 * LPG shares are recomputed as percentages. Object names come from the measure objects cache,
 * which drives both row labels and sorting. The form sets up its parameter panel in InitContent.
 * For each new report it creates a dataset, registers it, opens a table tab bound to that dataset
 * and applies default dates.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;

using System.Windows.Forms; 
using System.Drawing; 

using System.Drawing.Printing;
using DevComponents.DotNetBar;

using Torlafen.Kernel;
using FentaTo;
using Torlafen.DataTypes;
using Torlafen.LangTools;

namespace Torlafen.Reports
{
	using CardFiles = Torlafen.DataTypes.CardFiles;
	/// <summary>
	/// Obiekt wiersza tabeli LPG_POL
	/// </summary>
	internal class LpgPolItemRow : IComparable
	{
		public int IdMo;
		public DateTime Day;
		public ERowType RowType=ERowType.Day;
		public int? WorkTime;
		public int? WorkTimeLPG;
		public int? WorkTimePB;
		public double? WorkTimeEffective;
		public double? RoutesLen;
		public double? RoutesLenLPG;
		public double? RoutesLenPB;
		public double? RoutesLenEffective;
		public double? FuelUsedFromInjectors;

		/// <summary>
		/// The label depends on RowType. Device and TotalMo rows show the object name, Total shows
		/// "Razem", and both separator kinds are empty. Day rows show day-month plus the
		/// abbreviated weekday in the current culture.
		/// </summary>
		public string RowName
		{
		    get
		    {
		        string retorno="";
		        if(RowType==ERowType.Device)
		        {
		           retorno=MoName;
		        }else if(RowType==ERowType.Separator)
		        {
		           retorno="";
		        }else if(RowType==ERowType.Total)
		        {
		           retorno="Razem";
		        }else if(RowType==ERowType.TotalMo)
		        {
		           retorno = MoName;
		        }else if(RowType==ERowType.TotalSeparator)
		        {
		           retorno="";
		        }else if(RowType==ERowType.Day)
		        {
		           retorno = Day.ToString("dd-MM ddd");
		        }
		        return retorno;
		    }
		}
		
		public string MoName
		{
			get
			{
				// The cache is first fetched without refresh. With no cache the name is empty, and
				// an empty cache is fetched again with the default refresh.
				MeasureObjectsCache cache = AGS.CacheMgr.GetCache(CardFiles.MEASURE_OBJECTS, CacheRefreshType.None) as MeasureObjectsCache;
				if(cache == null)
					return "";
				if(cache.Items.Count == 0)
					cache = AGS.CacheMgr.GetCache(CardFiles.MEASURE_OBJECTS) as MeasureObjectsCache;
				MeasureObjectObj mo = null;
				try
				{
					 mo = cache.GetItem(IdMo);
				}
				catch(IndexOutOfRangeException)
				{
					cache = AGS.CacheMgr.GetCache(CardFiles.MEASURE_OBJECTS) as MeasureObjectsCache;
					mo = cache.GetItem(IdMo);
				}
				return string.Format("{0}",mo.Name.Trim());
			}
		}
		/// <summary>
		/// Zwraca kopię obiektu
		/// </summary>
		public LpgPolItemRow Copy()
		{
			// All fields are copied, RowType included, so a copied Day row stays a Day row.
			LpgPolItemRow row = new LpgPolItemRow{
				IdMo=IdMo,
				Day = Day,
				WorkTime=WorkTime,
				WorkTimeLPG=WorkTimeLPG,
				WorkTimePB=WorkTimePB,
				WorkTimeEffective=WorkTimeEffective,
				RoutesLen=RoutesLen,
				RoutesLenLPG=RoutesLenLPG,
				RoutesLenPB=RoutesLenPB,
				RoutesLenEffective=RoutesLenEffective,
				FuelUsedFromInjectors=FuelUsedFromInjectors,
				RowType=RowType};
			return row;
		}
		/// <summary>
		/// Dodaj wszystkie wartości do całej sumy
		/// </summary>
		/// <param name="it"></param>
		public void AddOneToSum(LpgPolItemRow it)
		{
		    // The total takes the id of the row added last, which decides the name a TotalMo row
		    // shows.
		    IdMo = it.IdMo;
		    // A missing value counts as zero, so after the first call every summed field has a
		    // value.
		    int ws = WorkTime.HasValue ? WorkTime.Value : 0;
		    int wa = it.WorkTime.HasValue ? it.WorkTime.Value : 0;
		    WorkTime = ws + wa;
			int ws1 = WorkTimeLPG.HasValue ? WorkTimeLPG.Value : 0;
			int wa1 = it.WorkTimeLPG.HasValue ? it.WorkTimeLPG.Value : 0;
			WorkTimeLPG = ws1 + wa1;

			int ws2 = WorkTimePB.HasValue ? WorkTimePB.Value : 0;
			int wa2 = it.WorkTimePB.HasValue ? it.WorkTimePB.Value : 0;
			WorkTimePB = ws2 + wa2;

			// The LPG share is computed from the running sums, not averaged per row. For example,
			// WorkTime 200 and WorkTimeLPG 150 give 75. With WorkTime 0 the previous percentage is
			// kept.
			if(WorkTime.HasValue && WorkTimeLPG.HasValue)
			{
				if(WorkTime>0)
				{
					WorkTimeEffective = WorkTimeLPG.Value*100.0/WorkTime.Value;
				}
			}
			if(WorkTimeEffective.HasValue)
			{
				// Capped at 100 for the case where the LPG time exceeds the total time.
				if(WorkTimeEffective>100)
				{
					WorkTimeEffective=100;
				}
			}
			double routesLen = RoutesLen.HasValue ? RoutesLen.Value : 0d;
		    double addedRoutesLen = it.RoutesLen.HasValue ? it.RoutesLen.Value : 0d;
		    RoutesLen = routesLen + addedRoutesLen;

			    double routesLenLpg = RoutesLenLPG.HasValue ? RoutesLenLPG.Value : 0d;
			    double addedRoutesLenLpg = it.RoutesLenLPG.HasValue ? it.RoutesLenLPG.Value : 0d;
			    RoutesLenLPG = routesLenLpg + addedRoutesLenLpg;

			    double routesLenPb = RoutesLenPB.HasValue ? RoutesLenPB.Value : 0d;
			    double addedRoutesLenPb = it.RoutesLenPB.HasValue ? it.RoutesLenPB.Value : 0d;
			    RoutesLenPB = routesLenPb + addedRoutesLenPb;
			// Route share works the same way: RoutesLen 80 and RoutesLenLPG 60 give 75.0. With
			// zero length the earlier value stays.
			if(RoutesLen>0)
			{
			    		RoutesLenEffective = RoutesLenLPG*100/RoutesLen;
			}
			// A null RoutesEffective fails this lifted comparison, so it stays null.
			if(RoutesLenEffective>100)
			{
				RoutesLenEffective = 100;
			}
			
			    double fuel1 = FuelUsedFromInjectors.HasValue ? FuelUsedFromInjectors.Value : 0;
			    double fuel2 = it.FuelUsedFromInjectors.HasValue ? it.FuelUsedFromInjectors.Value : 0;
			    FuelUsedFromInjectors = fuel1 + fuel2;

			// Any row that has been added to becomes a Total row, so a fresh accumulator turns
			// into the "Razem" row.
			RowType=ERowType.Total;
		}

		#region IComparable Members

		public int CompareTo(object obj)
		{
			// A non-row argument throws InvalidCastException. Each comparison reads MoName twice,
			// which means two cache lookups per comparison while sorting.
			LpgPolItemRow nr = (LpgPolItemRow)obj;
			return MoName.CompareTo(nr.MoName);
		}

		#endregion

	}
	
	public class LpgPolForm: FBaseDockReport,ILocalizable, 
		Torlafen.Plugins.IFormPlugin,Torlafen.Plugins.IFormInitialize
	{
		/// <summary>
		/// Informacje o formatce w systemie Sygan
		/// </summary>
		static Torlafen.Plugins.FormInfo mFormInfo;
		/// <summary>
		/// Widok pokazujący tabelę z danymi dla raportu
		/// </summary>
		LpgPolTable mLpgPolTable;
		/// <summary>
		/// Panel z parametrami raportu
		/// </summary>
		LpgPolParams mLpgPolParams;
		
		private System.ComponentModel.IContainer components = null;

        #region Konstruktory i inicjalizacja

        /// <summary>
        /// The base receives the symbol "LPG_POL", which OnNewReport uses as dataset caption and
        /// symbol.
        /// </summary>
        public LpgPolForm():
			base("LPG_POL")
		{
			InitializeComponent();
			// Runs after InitializeComponent, so the localized title replaces the designer text.
			Localize();
		
			Icon = Torlafen.ResData.Properties.Resources.ReportFuel16_red1;


			// The mask decides which toolbar items the base form shows for this report.
			ButtonsMask = EToolbarItems.BItemNew
				| EToolbarItems.BItemTable
				| EToolbarItems.BItemPreview
				| EToolbarItems.BItemPrint
				| EToolbarItems.BItemDoc
				| EToolbarItems.BItemExcel
				| EToolbarItems.BItemGenerate
				| EToolbarItems.BItemCancel
				| EToolbarItems.BItemHelp
				| EToolbarItems.BItemPrintAll
				| EToolbarItems.BItemExportAll
				| EToolbarItems.BItemGenerateAll
				| EToolbarItems.BItemMail
				| EToolbarItems.BItemCsv
				| EToolbarItems.BItmemXML1;
		}
		
		public override bool InitContent()
		{
			// The panel must be assigned before base.InitContent, which works with ParamPanel. The
			// typed reference is kept only when the cast succeeds.
			ParamPanel = new LpgPolParams();
			LpgPolParams par = ParamPanel as LpgPolParams;
			if(par!=null)
			{
				mLpgPolParams=par;
			}

			return base.InitContent();
		}
		/// <summary>
		/// Funkcja wywoywana, kiedy zmieni sie stan zaznaczenia 
		/// pomiedzy kolumnami obliczonymi dla zlecen
		/// a tymi dla pozostałych rekordów
		/// </summary>
		/// <param name="calcBTCols"></param>
		void Par_OnShowHideColumnsBTChanged(bool calcBTCols)
		{
		}

		#endregion

		#region Inne (Generate, AddColumns, Localize, IInitPlugin, IFormPlugin)
		
		
		void Params_OnUseShiftsChanged(object sender, bool useShifts)
		{
		}

		void par_OnFilterChanged(object sender, string txt)
		{
		}


		#region ILocalizable Members

		public override void Localize()
		{
			
			base.Localize();
			// Without a localizer the title stays the designer's "LpgPolForm".
			if(LC.Localizer != null)
			{
				
		 Text = LC.Localizer["StdReports.LPG_POL_Title"];
			}
		}

		#endregion

		#region IInitPlugin Members
		/// <summary>
		/// Dane o formatce w Sygan
		/// </summary>
		public Torlafen.Plugins.FormInfo Info
		{
			get { return mFormInfo; }
			// The field is static, so every instance of the form shares the same info.
			set{mFormInfo = value;}
		}
		/// <summary>
		/// Ikona formatki w Sygan
		/// </summary>
		public System.Drawing.Icon FormIcon
		{
			get { return this.Icon; }
		}
		/// <summary>
		/// Grafiki po kliknięciach na elementy menu w Sygan
		/// </summary>
		public Dictionary<Torlafen.Plugins.EFormImage, Image> FormImages
		{
			// No menu images are supplied; callers receive null.
			get { return null; }

		}
		#endregion

		#endregion

		#region Nowy raport

		protected override void OnNewReport(object sender, EventArgs e)
		{
			// The dataset is created first, so the table and the status label can read its symbol.
			ReportElements repCpi = new ReportElements();
			repCpi.DataSet = new LpgPolDataSet();
			repCpi.DataSet.Caption = Symbol;
			repCpi.DataSet.Symbol = Symbol;
			repCpi.DataSet.Title = null;
			Reports.Add(repCpi);
			// The index is set after the report is added and before CreateNewDocument, because the
			// tab title shows it.
			repCpi.Index = LastIndex;
			ActRepData = repCpi;


			CreateNewDocument(repCpi);

			// Default dates are chosen by symbol once the document exists.
			ParamPanel.SetDefaultDates(repCpi.DataSet.Symbol);
			ReportStatus.LabelCodeName.Text = repCpi.DataSet.Symbol;
			base.OnNewReport(sender, e);

		}

		protected override RepViewHeader FillActiveRepHead(ReportElements repData)
		{
			var rparams = repData.DataSet.Parameters;
			return new RepViewHeader(repData, "", true);
		}

		protected override void CreateNewDocument( ReportElements rep)
		{
			LpgPolTable repTable = new LpgPolTable(this);
			// For example, with index 2 the tab reads as the localized table text followed by "
			// 2".
			repTable.Text = string.Format("{0} {1}",LC.Localizer["StdReports.TableTab"],rep.Index);
			repTable.ReportData = (LpgPolDataSet) rep.DataSet;
			repTable.InitContent();
			rep.TableView = repTable;
			// Only the most recently created table is remembered here, even when several reports
			// are open.
			this.mLpgPolTable = repTable;
			repTable.Show(DocPanel);
		}

		#endregion

		#region Zdarzenia toolbara

		void BItemHelp_Click(object sender, System.EventArgs e)
		{
			// The help topic uses the same symbol as the report.
			AGS.ShowHelp(this, "LPG_POL");
		}


		#endregion

		#region Dispose


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only designer components are disposed here. The base form disposes the rest.
			if(disposing && (components!=null)){
				components.Dispose();
			}
			base.Dispose(disposing);
		}				// Dispose()

		#endregion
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
			this.ReportStatus.Size = new System.Drawing.Size(771, 25);
			// 
			// ToolBar
			// 
			this.ToolBar.ColorScheme.BarBackground = System.Drawing.Color.White;
			this.ToolBar.ColorScheme.BarStripeColor = System.Drawing.Color.White;
			this.ToolBar.Size = new System.Drawing.Size(771, 36);
			this.BItemHelp.Click += new System.EventHandler(this.BItemHelp_Click);
			// 
			// DocPanel
			// 
			this.DocPanel.Location = new System.Drawing.Point(0, 36);
			this.DocPanel.Size = new System.Drawing.Size(771, 491);
			// 
			// LpgPolForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(771, 552);
			this.Name = "LpgPolForm";
			this.Text = "LpgPolForm";
			((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
