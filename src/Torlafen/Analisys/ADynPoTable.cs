/*
 * A table document showing one ADYN_PO result: a RepHeader with the date range on top and a
 * BrwsTableDs grid below. InitContent must run before SetContent. It binds the grid as BrwsTable,
 * defines one column per result field, registers the ID index names, applies the shared table
 * style and title, and empties the grid. SetContent then takes the ADynPoParamsObj, shows its
 * dates in local time and adds the rows of ReportData.ResultTable, so ReportData has to be
 * assigned first. ClearContent empties the header and the rows again.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Reports;
using Torlafen.Plugins;
using XPTable.Models;

namespace Torlafen.Analisys
{
	/// <summary>
    /// Dynamics by PO Reports 
	/// </summary>
	public class ADynPoTable : ReportContent, ILocalizable, IFormInitialize
	{
		private System.ComponentModel.IContainer components;
        ADynPoParamsObj mParams;
        private RepHeader ADynPoHead;
        private BrwsTableDs TableView;
        ADynPoDataSet mReportData;

		#region Constructor Region
/// <summary>
/// Конструктор без параметров
/// </summary>
public ADynPoTable()
{
	InitializeComponent();
    Header = ADynPoHead;
	Localize();
}

/// <summary>
/// Конструктор с параметрами
/// </summary>
/// <param name="parent"></param>
public ADynPoTable(FBaseDockReport parent):base(parent, ContentType.Table)
{
	InitializeComponent();
    Header = ADynPoHead;
    // Only the constructor that takes a parent hides the header's name label.
    ADynPoHead.ShowLabelName(false);
	Localize();
}
		#endregion
        #region Dispose
        protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion
        #region Data
        /// <summary>
        /// Данные для отчета
        /// </summary>
        public ADynPoDataSet ReportData
        {
            get { return mReportData;  }
            set { mReportData = value; }
        }
        /// <summary>
        /// Параметры отчета
        /// </summary>
        public ADynPoParamsObj Params
        {
            get { return mParams; }
            set { mParams = value;}
        }

        #endregion
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ADynPoHead = new Torlafen.Reports.RepHeader();
            this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
            this.SuspendLayout();
            // 
            // ADynPoHead
            // 
            this.ADynPoHead.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ADynPoHead.BackColor = System.Drawing.Color.White;
            this.ADynPoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.ADynPoHead.Location = new System.Drawing.Point(0, 0);
            this.ADynPoHead.MainDescName = "Jednostka";
            this.ADynPoHead.MinimumSize = new System.Drawing.Size(596, 26);
            this.ADynPoHead.Name = "ADynPoHead";
            this.ADynPoHead.Size = new System.Drawing.Size(635, 26);
            this.ADynPoHead.TabIndex = 5;
            // 
            // TableView
            // 
            this.TableView.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
            this.TableView.BackSummary = System.Drawing.Color.Gold;
            this.TableView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TableView.FontSummary = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TableView.ForeSummary = System.Drawing.Color.Maroon;
            this.TableView.FullRowSelect = true;
            this.TableView.GridLines = ((XPTable.Models.GridLines)((XPTable.Models.GridLines.Horizontal | XPTable.Models.GridLines.Vertical))); 
            this.TableView.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TableView.IndexCol = -1;
            this.TableView.IndexNameCol = null;
            this.TableView.Location = new System.Drawing.Point(0, 26);
            this.TableView.Name = "TableView";
            this.TableView.NoItemsText = "";
            this.TableView.ShowSummary = true;
            this.TableView.Size = new System.Drawing.Size(635, 572);
            this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
            this.TableView.TabIndex = 6;
            this.TableView.Text = "brwsTableDs1";
            // 
            // ADynPoTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(635, 598);
            this.Controls.Add(this.TableView);
            this.Controls.Add(this.ADynPoHead);
            this.DoubleBuffered = true;
            this.Name = "ADynPoTable";
            this.Text = "ADynPoTable";
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
        #region Public methods
		public override bool InitContent()
		{
            BrwsTable = this.TableView;
            Header = ADynPoHead;
            // Each column is bound by its name to a field of the result table.
            AddColumn(new TextColumn(LC.Localizer["StdReports.ColOrgUnit"], 150), "OwnerName");
            AddColumn(new TextColumn(LC.Localizer["StdReports.ColVehicle"], 150), "MOName");
            AddColumn(new TextColumn(LC.Localizer["Analisys.ColDynDriverType"], 120), "DynDriverType");
            // The true flag is passed only for the route count, length and time columns; the other
            // numeric columns pass false.
            AddColumn(new NumberColumn(LC.Localizer["StdReports.ColRouteCnt"], 80), "RoutesCnt", true).Alignment = ColumnAlignment.Right;
            // These are .NET numeric format strings. F1 shows one decimal (12.345 as 12.3) and F0
            // none. P1 shows a percentage with one decimal, so a LegalDrive of 0.8 appears as 80.0
            // with a percent sign.
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColRouteLenKm"], 80), "RouteLen", true, "F1").Alignment = ColumnAlignment.Right;
            AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColRouteTime"], 100), "RouteTime", true).Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["Analisys.ColLegalDrive"], 80), "LegalDrive", false, "P1").Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["Analisys.ColOverMaxSpeed"], 80), "OverMaxSpeed", false, "F0").Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["Analisys.ColOverMaxSpeedLimit"], 80), "OverMaxSpeedLimit", false, "F0").Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["Analisys.ColOverMaxEngSpeed"], 80), "OverMaxEngSpeed", false, "F0").Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColFuelLimit"], 80), "FuelLimit", false, "F1").Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColAvgFuelUse"], 80), "FuelUsage", false, "F1").Alignment = ColumnAlignment.Right;
            // The two ID fields are registered as index names, while IndexCol stays at -1 from
            // InitializeComponent.
            TableView.IndexNames.Add("idOwner");
            TableView.IndexNames.Add("idMeasureObject");
            ReportElements.SetTableStyle(BrwsTable);
            ReportTitle = LC.Localizer["Analisys.ADYN_PO_Label"];
            // Clearing after the columns are defined leaves the grid empty until SetContent adds
            // rows.
            ClearContent();
            InitBrwsTableColumnsHints();
            return true;
		}

        public override void Localize()
        {
            if (Torlafen.LangTools.LC.Localizer != null)
            {
                ADynPoHead.MainDescName =
                    Torlafen.LangTools.LC.Localizer["StdReports.OrgUnitShort"];
            }
        }

		public override void ClearContent()
		{
		    ADynPoHead.ClearContent();
            // BeginUpdate and EndUpdate bracket the row change so the grid is redrawn once.
            TableView.BeginUpdate();
            TableView.TableModel.Rows.Clear();
            TableView.EndUpdate();
        }

        public override void SetContent(Torlafen.Kernel.IReportParameters param)
        {
            // A parameter object of another type makes this cast throw; a null one fails on the
            // next line.
            mParams = (ADynPoParamsObj)param;
            // The panel stores UTC dates, so they are converted to local time for the header.
            ADynPoHead.DateFrom = mParams.DateStart.ToLocalTime();
            ADynPoHead.DateTo = mParams.DateStop.ToLocalTime();
            ADynPoHead.MainName = "";
            TableView.BeginUpdate();
            // Rows come from the data set bound in the form's CreateNewDocument; a null ReportData
            // throws NullReferenceException here.
            TableView.AddRows(ReportData.ResultTable);
            TableView.EndUpdate();
        }
        public override Torlafen.Kernel.IReportParameters GetParameters(string symbol, object index)
        {
            return base.GetParameters(symbol, index);
        }
        #endregion
    }
}
