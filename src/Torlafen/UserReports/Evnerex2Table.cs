/*
 * Shows a per-vehicle table of business, private and total time, business, private and total
 * distance, and average fuel use per km, under a header carrying the date range and org unit name.
 * InitContent hands the designer-made table and header to the base class, defines the columns and
 * registers a drill-down menu entry. SetContent then fills the header from the parameters and
 * appends rows from ReportData's ResultTable, so ReportData must be assigned first. The
 * GetParameters overloads build parameters for follow-up reports from the selected row's index or
 * tag lists.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Torlafen;
using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.CommonComp;
using Torlafen.Reports;
using FentaTo;
using Torlafen.Plugins;
using Torlafen.DataTypes;
using Torlafen.MapControl;


using XPTable.Models;


namespace Torlafen.UserReports
{
	public class Evnerex2Table : ReportContent,
		Torlafen.LangTools.ILocalizable, Torlafen.Plugins.IFormInitialize
	{
        #region Controls

        private System.ComponentModel.IContainer components;
		/// <summary>
		/// Set only by SetContent or the Params property; the EVNEREX1 branch of GetParameters
		/// reads its dates, so it must be set before drilling down.
		/// </summary>
		private Evnerex2ParamsObj mParams;
		private RepHeader Evnerex2Head;
		private BrwsTableDs TableView;
		#endregion


		private Evnerex2DataSet mReportData;



		public Evnerex2Table()
		{
			InitializeComponent();
			Header = Evnerex2Head;
			Localize();
		}

		/// <summary>
		/// Passes ContentType.Table to the base along with the hosting dock report.
		/// </summary>
		public Evnerex2Table(FBaseDockReport parent): base(parent, ContentType.Table)
		{
			InitializeComponent();
			Header = Evnerex2Head;
			Localize();
		}

       

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
                components?.Dispose();
			}
			base.Dispose(disposing);
		}

		public Evnerex2DataSet ReportData {
			get { return mReportData; }
			set { mReportData = value; }
		}

		public Evnerex2ParamsObj Params 
		{ 
			get { return mParams;} 
			set { mParams = value;} 
		} 


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            components = new System.ComponentModel.Container();
            Evnerex2Head = new RepHeader();
            TableView = new BrwsTableDs(components);

            ((System.ComponentModel.ISupportInitialize)(TableView)).BeginInit();
            SuspendLayout();
            // 
            // Evnerex2Head
            // 
            Evnerex2Head.BackColor = System.Drawing.Color.White;
            Evnerex2Head.Dock = DockStyle.Top;
            Evnerex2Head.Location = new System.Drawing.Point(0, 0);
            Evnerex2Head.MainDescName = "Jednostka";
            Evnerex2Head.Name = "Evnerex2Head";
            Evnerex2Head.Size = new System.Drawing.Size(552, 79);
            Evnerex2Head.TabIndex = 5;

            // 
            // TableView
            // 
            TableView.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
            TableView.BackSummary = System.Drawing.Color.Beige;
            TableView.Dock = System.Windows.Forms.DockStyle.Fill;
            TableView.FontSummary = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            TableView.ForeSummary = System.Drawing.SystemColors.WindowText;
            TableView.FullRowSelect = true;
            TableView.GridLines = GridLines.Both;
            TableView.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            TableView.IndexCol = -1;
            TableView.IndexNameCol = null;
            TableView.Location = new System.Drawing.Point(0, 79);
            TableView.Name = "TableView";
            TableView.NoItemsText = "";
            TableView.ShowSummary = true;
            TableView.Size = new System.Drawing.Size(552, 519);
            TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
            TableView.TabIndex = 6;
            TableView.Text = "brwsTableDs1";
            // 
            // Evnerex2Table
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(552, 598);

            Controls.Add(this.TableView);
            Controls.Add(this.Evnerex2Head);

            DoubleBuffered = true;
            Name = "Evnerex2Table";
            Text = "Evnerex2Table";
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
            ResumeLayout(false);

        }
        #endregion

        public override bool InitContent()
		{
		   // Points the base class's table and header properties at the designer-created controls
		   // before any columns are added.
		   BrwsTable = TableView;

		   Header = Evnerex2Head;

		   // Each column is bound to a field name of the result rows; "F1" shows doubles with one
		   // decimal, so 12.345 displays as 12.3.
		   AddColumn( new TextColumn(LC.Localizer["StdReports.Vehicle"],140), "MOName");

            AddColumn( new TimeSpanColumn(LC.Localizer["UserReports.ColTimeBusines"], 100), "TimeBusines",true).Alignment = ColumnAlignment.Right;
            AddColumn( new TimeSpanColumn(LC.Localizer["UserReports.ColTimePriv"], 100), "TimePriv",true).Alignment = ColumnAlignment.Right;
            AddColumn( new TimeSpanColumn(LC.Localizer["UserReports.ColSumTime"], 85),"Time",true).Alignment = ColumnAlignment.Right;

            AddColumn( new DoubleColumn(LC.Localizer["UserReports.ColDistanceBusines"], 80), "DistanceBusines", true, "F1").Alignment = ColumnAlignment.Right;
            AddColumn( new DoubleColumn(LC.Localizer["UserReports.ColDistancePriv"], 80), "DistancePriv", true,"F1").Alignment = ColumnAlignment.Right;
            AddColumn( new DoubleColumn(LC.Localizer["UserReports.ColDistance"],80), "Distance",true,"F1").Alignment = ColumnAlignment.Right;
            
            // Unlike the duration and distance columns, the fuel column passes false as the third
            // argument.
            AddColumn( new DoubleColumn(LC.Localizer["StdReports.ColFuelAvgUseKm"], 100), "FUsageKM",false, "F1").Alignment = ColumnAlignment.Right;

            

            // Registers the EVNEREX1 symbol that GetParameters answers below.
            AddItemMenu("EVNEREX1", true);

            TableView.ContextMenuStrip = ContextPopMenu;
            
            // idMeasureObject is the first index name, matching the first element that
            // GetParameters reads as the vehicle id.
            TableView.IndexNames.Add("idMeasureObject");


            ReportElements.SetTableStyle(BrwsTable);

			// A literal title, not passed through the localizer like the column headers.
			ReportTitle = "Raport czasu pracy, kilometrów i spalania  dla pojazdów";

            ClearContent();
			InitBrwsTableColumnsHints();
			return true;
		}

		public override void Localize()
		{
            // Constructors call this too; with no localizer the header keeps its designer text.
            if (LC.Localizer != null)
            {
                Evnerex2Head.MainDescName = LC.Localizer["StdReports.RoutePlanner"];
            }
            
		}

		public override void ClearContent()
		{
			Evnerex2Head.ClearContent();
			// Bracketing the clear with BeginUpdate/EndUpdate lets the table redraw once.
			TableView.BeginUpdate();
			TableView.ClearRows();
			TableView.EndUpdate();
		}

		public override void SetContent(IReportParameters param)
		{
			// Throws InvalidCastException if param is not an Evnerex2ParamsObj.
			mParams = (Evnerex2ParamsObj)param;

			// Only the header copies become local time; GetParameters forwards the unconverted
			// values.
			Evnerex2Head.DateFrom = mParams.DateStart.ToLocalTime();
			Evnerex2Head.DateTo = mParams.DateStop.ToLocalTime();

            // Interpolation turns a null OrgUnitName into an empty string.
            Evnerex2Head.MainName = $"{mParams.OrgUnitName}";

			Evnerex2Head.SetMainNameWidth();

			TableView.BeginUpdate();

			// Rows are appended to whatever the table holds; a null ReportData throws here.
			TableView.AddRows(mReportData.ResultTable);
			TableView.EndUpdate();
		}

		public override IReportParameters GetParameters(string symbol, object index)
		{



            // Returns fresh parameters without reading the index.
            if (symbol == "RSLOT_PO")
			{
				return new RslotPoParamsObj();
			}

            if (symbol == "EVNEREX1")
			{
				Evnerex1ParamsObj reportParams = new Evnerex1ParamsObj();

				

					reportParams.DateStart = mParams.DateStart;
					reportParams.DateStop = mParams.DateStop;
					// The index must be a list whose first element is a boxed int, otherwise the
					// cast throws.
					reportParams.MOID = (int)((IList)index)[0];

				// The as cast yields null when the cache is missing or of another type, and the
				// drill-down then gets no parameters.
				MeasureObjectsCache measureObjectsCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObjects) as MeasureObjectsCache;

				if (measureObjectsCache == null)
					return null;

				reportParams.VehicleName = measureObjectsCache.GetItem((int)((IList)index)[0]).ToString();

				return reportParams;
			}

			return base.GetParameters(symbol, index);
		}

		public override IReportParameters GetParameters(string symbol, object index,object special)
		{
			if (symbol == "RSRP_PO")
			{
				return base.GetParameters(symbol, index);
			}

			return base.GetParameters(symbol, index);
		}

		public override object GetParameters(string symbol, Row[] rows)
		{
			// Only a single selected row carrying a Tag is handled here; anything else goes to the
			// base.
			if ((rows.Length == 1) && (rows[0].Tag != null))
			{
				object item = rows[0].Tag;

				if (symbol == "FormClientAreasMap")
				{
					// The tag's second element becomes the area id, wrapped as SqlInt32.
					return new BaseArea{ IdArea = new System.Data.SqlTypes.SqlInt32((int)((IList)item)[1])};
				}
			}

			return base.GetParameters(symbol, rows);
		}
	}

	/// <summary>
	/// Holds a stop-time threshold and a direction flag; the parameterless constructor leaves
	/// StopTime at 0 and Greater true.
	/// </summary>
	class RsrpPoFiltrStopTime 
	{
		public int StopTime;
		public Boolean Greater = true;

		public RsrpPoFiltrStopTime()
		{
		}

		public RsrpPoFiltrStopTime(bool greater, int stopTime)
		{
			Greater = greater;
			StopTime = stopTime;
		}
	}
}
