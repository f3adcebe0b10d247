#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;

using Torlafen.Kernel;
using Torlafen.Utils;
using Torlafen.Reports;
using Torlafen.LangTools;
using Torlafen.GpsReports.Properties;

#endregion

namespace Torlafen.GpsReports
{

	#region RaslPoJoTable
	/// <summary>
	/// Tablica zawiera stany licznika od chwili pierwszego poprawnego uzupełnienia licznika, lub od ostatniej aktualizacji funkcji.
	/// </summary>
	public class RaslPoJoTable : ReportContent, Torlafen.LangTools.ILocalizable, Torlafen.Plugins.IFormInitialize
	{ // klasa
									
		//========== Private declarations ===========
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Dane wejściowe raportu.
		/// </summary>
		private Torlafen.GpsReports.RaslPoJoParamsObj mParams;

		/// <summary>
		/// Nagłówek raportu zawierający nazwę raportu, organizację która generuje raport, oraz 
		/// przedział czasowy pojazdów w ramach generowanego raportu.
		/// </summary>
		private Torlafen.Reports.RepHeader RaslPoJoHead;

		/// <summary>
		/// Kontrolka wypisująca dane raportu w postaci tablicy.
		/// </summary>
		private Torlafen.CommonComp.BrwsTableDs TableView;

		/// <summary>
		/// Kontener przechowujący dane wejściowe raportu, oraz wyniki raportu.
		/// </summary>
		private Torlafen.GpsReports.RaslPoJoDataSet mReportData;

		/// <summary>
		/// Konstruktor domołnyjest używany przez managera i Updater'a, bo jego nie 
		/// można wykasować
		/// </summary>
		public RaslPoJoTable()
		{
			InitializeComponent();
			// Header must point to RaslPoJoHead before HideHeader runs, so the base class uses
			// this header instance.
			this.Header = this.RaslPoJoHead;
			this.RaslPoJoHead.HideHeader();
			Localize( );
	  } // Konstruktor

		/// <summary>
		/// Konstruktor głowny - ma używać
		/// </summary>
		/// <param name="parent">parent</param>
		public RaslPoJoTable(Torlafen.Reports.FBaseDockReport parent) : base( parent, Torlafen.Reports.ContentType.Table )
		{
			InitializeComponent();
			this.Header = this.RaslPoJoHead;
			this.RaslPoJoHead.HideHeader();
			Localize( );
	  } // Konstruktor

		#region Properties

		/// <summary>
		/// Kontener przechowujący dane wejściowe raportu, oraz wyniki raportu.
		/// </summary>
		public Torlafen.GpsReports.RaslPoJoDataSet ReportData
		{ // ReportData
			get { return this.mReportData; }
			set{ this.mReportData = value; }
		} // ReportData

		/// <summary>
		/// Dane wejściowe raportu.
		/// </summary>
		public Torlafen.GpsReports.RaslPoJoParamsObj Params
		{ // Params
			get { return this.mParams; }
			set { this.mParams = value; }
		} // Params
		#endregion


		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.RaslPoJoHead = new Torlafen.Reports.RepHeader();
			this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
			((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
			this.SuspendLayout();
			// 
			// RaslPoJoHead
			// 
			this.RaslPoJoHead.BackColor = System.Drawing.Color.White;
			this.RaslPoJoHead.Dock = System.Windows.Forms.DockStyle.Top;
			this.RaslPoJoHead.Location = new System.Drawing.Point(0, 0);
			this.RaslPoJoHead.MainDescName = "Jednostka";
			this.RaslPoJoHead.Name = "RaslPoJoHead";
			this.RaslPoJoHead.Size = new System.Drawing.Size(564, 79);
			this.RaslPoJoHead.TabIndex = 5;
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
			this.TableView.Size = new System.Drawing.Size(564, 475);
			this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
			this.TableView.TabIndex = 6;
			this.TableView.Text = "brwsTableDs1";
			this.TableView.TableModel.RowHeight = 36;
			// 
			// RaslPoJoTable
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(564, 554);
			this.Controls.Add(this.TableView);
			this.Controls.Add(this.RaslPoJoHead);
			this.DoubleBuffered = true;
			this.Name = "RaslPoJoTable";
			((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// Inicjacja kolumn.
		/// </summary>
		public override bool InitContent()
		{ // InitContent
			// Both references are set again here because the parameterless constructor path may
			// not have set BrwsTable, and the base class builds columns and menus through these
			// properties.
			this.BrwsTable = this.TableView;
			this.Header = this.RaslPoJoHead;

			// Kolumny stałe
			AddColumn( new XPTable.Models.TextColumn( LangTools.LC.Localizer[ "StdReports.ColOrgUnit" ], 120 ), "OwnerName" );
			AddColumn( new XPTable.Models.TextColumn( LangTools.LC.Localizer[ "Common.LabVehicle" ], 120 ), "Vehicle" );

			XPTable.Models.Column actCounter = AddColumn( new XPTable.Models.DoubleColumn( LangTools.LC.Localizer[ "GpsReports.ColActualCounter" ], 70 ), "Counter", false, "F1" );
			actCounter.Alignment = XPTable.Models.ColumnAlignment.Center;

			XPTable.Models.Column synCounterDate = AddColumn( new XPTable.Models.DateTimeColumn( LangTools.LC.Localizer[ "GpsReports.ColSyncCounterDate" ], 80 ), "SyncCounterDate", false, "yyyy-MM-dd HH:mm:ss" );
			synCounterDate.Alignment = XPTable.Models.ColumnAlignment.Left;

			XPTable.Models.Column syncCounterVal = AddColumn( new XPTable.Models.DoubleColumn( LangTools.LC.Localizer[ "GpsReports.ColSyncCounterVal" ], 130 ), "SyncCounterVal", false, "F1" );
			syncCounterVal.Alignment = XPTable.Models.ColumnAlignment.Right;

			XPTable.Models.Column syncDist = AddColumn( new XPTable.Models.DoubleColumn( LangTools.LC.Localizer[ "GpsReports.ColSyncValue" ], 130 ), "SyncDistance", false, "F1" );
			syncDist.Alignment = XPTable.Models.ColumnAlignment.Right;

			// The location cell holds HTML text, so the GTextRenderer is set (no wrapping) and the
			// cell is not printed as a number.
			XPTable.Models.Column col1 = AddColumn( new XPTable.Models.DoubleColumn( LangTools.LC.Localizer[ "GpsReports.LastKnownLocation" ], 200 ), "LocationHtml" );
			col1.Renderer = new Kernel.GTextRenderer( true, Kernel.GTextWrapMode.NoWrap );
			col1.Alignment = XPTable.Models.ColumnAlignment.Left;

			XPTable.Models.Column col2 = AddColumn( new XPTable.Models.UTCColumn( LangTools.LC.Localizer[ "GpsReports.LastKnownLocationTime" ], 75 ), "LocationTime" );
			col2.Alignment = XPTable.Models.ColumnAlignment.Left;

			XPTable.Models.Column col3 = AddColumn( new XPTable.Models.DoubleColumn( LangTools.LC.Localizer[ "StdReports.FuelValue" ], 100 ), "FuelValue", false, "F1" );
			col3.Alignment = XPTable.Models.ColumnAlignment.Right;
			XPTable.Models.Column col4 = AddColumn( new XPTable.Models.DoubleColumn( LangTools.LC.Localizer[ "StdReports.Voltage" ], 100 ), "Voltage", false, "F1" );
			col4.Alignment = XPTable.Models.ColumnAlignment.Right;

			if (Kernel.AGS.IsMapsModuleLoaded)
			{
				// Zero means the line count has not been read yet, so it is loaded once from
				// config (default 4) and kept on the shared object for later reports.
				if (Kernel.AGS.HTMLLines == 0)
					Kernel.AGS.HTMLLines = Kernel.AGS.Config.GetValue("/Main/Degeocode/HTMLLines", 4);
				int addh = Kernel.AGS.HTMLLines + 1;
				// Row height grows with the number of geocoded address lines: 16 px per line plus
				// one extra line, e.g. 4 lines gives 16 * 5 = 80 px instead of the designer's 36.
				this.TableView.TableModel.RowHeight = 16 * addh;
			} // if


			// Kolumnowe
			AddItemMenu( "FSyncCounter", false );

			this.TableView.ContextMenuStrip = this.ContextPopMenu;
			// The order of these names decides the layout of each row's Tag list, which
			// GetParameters reads by position (0 = measure object, 1 = owner).
			this.TableView.IndexNames.Add( "idMeasureObject" );
			this.TableView.IndexNames.Add( "idOwner" );

			ReportElements.SetTableStyle(BrwsTable);
			ReportTitle = LangTools.LC.Localizer[ "GpsReports.RASL_PO_JO_Label" ];
			// Clearing right after the columns are defined leaves an empty table and header until
			// SetContent is called.
			ClearContent();

			InitBrwsTableColumnsHints();

			return true;
		} // InitContent


		#region Localization

		/// <summary>
		/// Lokalizuje okno raportu.
		/// </summary>
		public override void Localize( )
		{ // Localize
			LangTools.TorlafenLocalizer loc = LangTools.LC.Localizer;
		} // Localize
		#endregion

	  /// <summary>
		/// Czyści zawartość raportu.
		/// </summary>
		public override void ClearContent()
		{ // ClearContent
			RaslPoJoHead.ClearContent();
			this.TableView.BeginUpdate();
			this.TableView.ClearRows();
			this.TableView.EndUpdate();
	  } // ClearContent

		/// <summary>
		/// Wypisuje dane raportu w postaci tablicy.
		/// </summary>
		/// <param name="param"></param>
		public override void SetContent( IReportParameters param )
		{ // SetContent
			// The cast throws InvalidCastException if the parameters come from a different report
			// type.
			mParams = (RaslPoJoParamsObj)param;
			// Parameter dates are converted with ToLocalTime so the header shows them in the
			// user's local time.
			RaslPoJoHead.DateFrom = this.mParams.DateStart.ToLocalTime();
			RaslPoJoHead.DateTo = this.mParams.DateStop.ToLocalTime();
			RaslPoJoHead.MainName = "";
			this.TableView.BeginUpdate();
			// ReportData must be assigned before SetContent; the rows come from its ResultTable,
			// not from the parameters passed in.
			this.TableView.AddRows( this.mReportData.ResultTable );
			this.TableView.EndUpdate();
		} // SetContent

		/// <summary>
		/// Zwraca numery id: obiektu pomiarowego lub organizacji potrzebne do wywołania okna parametrów 
		/// wybranego raportu.
		/// </summary>
		/// <param name="symbol">Symbol raportu, którego okno parametrów ma zostać wywołane.</param>
		/// <param name="rows">
		/// Wiersz wywołanego raportu.
		/// </param>
		/// <returns>
		/// numery id: obiektu pomiarowego lub organizacji potrzebne do wywołania okna parametrów 
		/// wybranego raportu.
		/// </returns>
		public override Object GetParameters( string symbol, XPTable.Models.Row[] rows )
		{ // GetParameters
			// Only the first selected row is used, so a multi-row selection syncs a single
			// vehicle.
			if (symbol == "FSyncCounter" && rows.Length > 0)
			{ // if
				// Each row's Tag holds its index values in the order they were added to
				// IndexNames: [0] is idMeasureObject and [1] is idOwner. Reordering those two Add
				// calls would swap vehicle and owner here.
				IList t = (IList)rows[ 0 ].Tag;
				return new Torlafen.Kernel.MsgSelectMO() { Idx = (int)t[ 0 ], Owner = (int)t[ 1 ] };
		  } // if

			return base.GetParameters( symbol, rows );
		} // GetParameters

		/// <summary>
		/// Zwraca parametry wywołanego raportu.
		/// </summary>
		/// <param name="symbol">Symbol raportu, którego okno parametrów ma zostać wywołane.</param>
		/// <param name="index">
		/// numery id: obiektu pomiarowego lub organizacji potrzebne do wywołania okna parametrów 
		/// wybranego raportu.
		/// </param>
		public override IReportParameters GetParameters( string symbol, object index )
		{ // GetParameters
			// For RASL_PO the index must be the IList taken from a row Tag. Anything else is
			// rejected before the base class sees it.
			if (symbol == "RASL_PO" && !(index is IList)) 
				throw new ArgumentException( "Parameter \"index\" is not a IList type." );
		  return base.GetParameters (symbol, index);
		} // GetParameters
	} // RaslPoJoTable
	#endregion

} // namespace Torlafen.GpsReports
