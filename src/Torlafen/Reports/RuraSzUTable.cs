/*
 * Shows one user's report results as a table of generation counts and times, and lets a row open a
 * more detailed report. InitContent defines the columns, the context menu entry and the row index
 * names, then clears the table. SetContent needs ReportData to be set; it fills the header from
 * the parameters and adds the rows of ResultTable. GetParameters turns a chosen row into
 * parameters for the detail report, reusing the current dates and user.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using XPTable.Models;

using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.CommonComp;

namespace Torlafen.Reports
{
	/// <summary>
	/// Prezentacja raportu w formie tabeli.
	/// </summary>
	public class RuraSzUTable : ReportContent, ILocalizable,IFormInitialize
	{
		private System.ComponentModel.IContainer components;


		/// <summary>
		/// Set by SetContent and read by GetParameters and SetReportTitle, so a detail request
		/// needs SetContent to have run first.
		/// </summary>
		RuraSzUParamsObj mParams = null;
		private RepHeader RuraSzUHead;
		private BrwsTableDs TableView;

		/// <summary>
		/// Źródło danych do raportu.
		/// </summary>
		private RuraSzUDataSet mReportData = null;

		public RuraSzUTable()
		{
			InitializeComponent();
			Header = RuraSzUHead;
			Localize();
		}

		/// <summary>
		/// Konstruktor dla okna jako kontrolki dokowalnej.
		/// </summary>
		/// <param name="parent">Okno nadrzędne będące oknem dokowalnym.</param>
		public RuraSzUTable(FBaseDockReport parent)
			: base(parent, ContentType.Table)
		{
			InitializeComponent();
			Header = RuraSzUHead;
			Localize();
		}

		#region Properties

		/// <summary>
		/// Reference to the source of data for this report.
		/// </summary>
		public RuraSzUDataSet ReportData
		{
			get
			{
				return mReportData;
			}
			set
			{
				mReportData = value;
			}
		}

		public RuraSzUParamsObj Params
		{
			get
			{
				return mParams;
			}
			set
			{
				mParams = value;
			}
		}

		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Kod generowany przez Projektanta formularzy systemu Windows
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
            this.RuraSzUHead = new Torlafen.Reports.RepHeader();
            this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
            this.SuspendLayout();
            // 
            // RuraSzUHead
            // 
            this.RuraSzUHead.BackColor = System.Drawing.Color.White;
            this.RuraSzUHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RuraSzUHead.Location = new System.Drawing.Point(0, 0);
            this.RuraSzUHead.MainDescName = "Użytkownik";
            this.RuraSzUHead.Name = "RuraSzUHead";
            this.RuraSzUHead.Size = new System.Drawing.Size(565, 79);
            this.RuraSzUHead.TabIndex = 5;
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
            this.TableView.Size = new System.Drawing.Size(565, 475);
            this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
            this.TableView.TabIndex = 6;
            this.TableView.Text = "brwsTableDs1";
            // 
            // RuraSzUTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(565, 554);
            this.Controls.Add(this.TableView);
            this.Controls.Add(this.RuraSzUHead);
            this.DoubleBuffered = true;
            this.Name = "RuraSzUTable";
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		#region IReportContent Members

		public override bool InitContent()
		{
			BrwsTable = TableView;
			Header = RuraSzUHead;

			#region Kolumny

			// The second argument of each column names the ResultTable column it shows.
			AddColumn(new TextColumn(LC.Localizer["Common.ReportName"],220),"RepName");
			AddColumn(new TextColumn(LC.Localizer["StdReports.RepSymbolLabel"],70),	"RepSymbol");
			AddColumn(new NumberColumn(LC.Localizer["StdReports.ColGenCnt"],80),	"GenCnt", true).Alignment = ColumnAlignment.Right;
            AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColAvgGenTime"], 100), "AvgGenTime", false).Alignment = ColumnAlignment.Right;
            AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColMaxGenTime"], 100), "MaxGenTime", false).Alignment = ColumnAlignment.Right;
            AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColAvgPeriod"], 100), "AvgPeriod", false).Alignment = ColumnAlignment.Right;

			// This symbol is the one GetParameters answers with its own parameter object.
			AddItemMenu("RURASZ_UR",true);
			TableView.ContextMenuStrip = ContextPopMenu;

			#endregion

			TableView.IndexNames.Add("IdForm");
			TableView.IndexNames.Add("RepSymbol");
			ReportElements.SetTableStyle(BrwsTable);

			SetReportTitle();

			// Leaves the header and table empty until SetContent supplies data.
			ClearContent();

			InitBrwsTableColumnsHints();
			
			return true;
		}

		/// <summary>
		/// Ładowanie słownika językowego.
		/// </summary>
		public override void Localize()
		{
			if (LC.Localizer!=null)
			{
				RuraSzUHead.MainDescName = LC.Localizer["Common.LabUser"];
			}
		}

        #endregion


		public override void ClearContent()
		{
			RuraSzUHead.ClearContent();
			TableView.BeginUpdate();
			TableView.ClearRows();
			TableView.EndUpdate();
		}

		/// <summary>
		/// Uaktualnia zawartość okna.
		/// </summary>
		public override void SetContent(IReportParameters param)
		{
			// The cast throws InvalidCastException for another parameter type, and a null argument
			// fails on the next line.
			mParams = (RuraSzUParamsObj) param;
			RuraSzUHead.DateFrom = mParams.DateStart.ToLocalTime();
			RuraSzUHead.DateTo = mParams.DateStop.ToLocalTime();
			RuraSzUHead.MainName = mParams.UserName;
			TableView.BeginUpdate();
			// Rows are added between BeginUpdate and EndUpdate so the table is not redrawn while
			// they are added.
			TableView.AddRows(mReportData.ResultTable);
			TableView.EndUpdate();

			SetReportTitle();
		}

		public override IReportParameters GetParameters(string symbol, Object index)
		{
			if (symbol == "RURASZ_UR")
			{
				// Any index that is not a list, including null, raises ArgumentException.
				if (!(index is IList)) throw new ArgumentException("Parameter \"index\" is not a IList type.");

				RuraSzUrParamsObj pars = new RuraSzUrParamsObj();
				// The detail request keeps the range and user of the current report, so it covers
				// the same period for the same user.
				pars.DateStart = mParams.DateStart;
				pars.DateStop = mParams.DateStop;
				pars.IdDBUser = mParams.IdDBUser;
				pars.UserName = mParams.UserName;

				// Pobranie danych
				IList o = (IList)index;
				// Element 0 must be a boxed int and element 1 a string; other types throw
				// InvalidCastException in these casts.
				pars.IdForm = (int) o[0];
				pars.SelReportName = (string)o[1];

				return pars;
			}
			// Other symbols fall through to the base class.
			return base.GetParameters (symbol, index);
		}

		#region private

		private void SetReportTitle()
		{
			// Before any parameters arrive, the title is the localized label followed by a single
			// space, because an empty user name fills the second slot.
			ReportTitle = String.Format("{0} {1}", LC.Localizer["StdReports.RURASZ_U_Label"], mParams != null ? mParams.UserName : "");
		}

		#endregion

    }
}
