/*
 * Shows a table report with one row per organization unit, listing route time, distance, work
 * time, effective engine time and their ratio, under a header with the reporting period. The owner
 * sets ReportData, then InitContent builds the columns and context menu, and SetContent fills the
 * header and the rows from ReportData.EntryTable. Context menu items drill down: GetParameters
 * turns the first index value of the selected row into an organization id. It then builds
 * parameters for a vehicle-level or worker-level report over the same dates kept from SetContent.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;

using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;


namespace Torlafen.Reports
{
	using CardFiles = Torlafen.DataTypes.CardFiles;
	public class RzcpPoJoTable : ReportContent, ILocalizable, IFormInitialize
	{
		/// <summary>
		/// Holds the designer-created components such as TableView; it is disposed in Dispose.
		/// </summary>
		private IContainer components;
        /// <summary>
        /// Parameters from the last SetContent call; GetParameters copies their dates into the
        /// drill-down parameters, so SetContent must run first.
        /// </summary>
        private RzcpPoJoParamsObj mParams;
        private RepHeader RzcpPoJoHead;
        private Torlafen.CommonComp.BrwsTableDs TableView;

        public RzcpPoJoTable()
		{
			InitializeComponent();

			Header = RzcpPoJoHead;

            RzcpPoJoHead.ShowLabelName(false);

			Localize();
		}

        public RzcpPoJoTable(FBaseDockReport parent)
            : base(parent, ContentType.Table)
        {
            InitializeComponent();

            Header = RzcpPoJoHead;

            RzcpPoJoHead.ShowLabelName(false);

            Localize();
        }

        /// <summary>
        /// Must be assigned before SetContent, which reads its EntryTable.
        /// </summary>
        private RzcpPoJoDataSet mReportData;
        public RzcpPoJoDataSet ReportData
        {
            get { return mReportData; }
            set { mReportData = value; }
        }
        public RzcpPoJoParamsObj Params { get { return mParams; } set { mParams = value; } }

		protected override void Dispose( bool disposing )
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            this.RzcpPoJoHead = new Torlafen.Reports.RepHeader();
            this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
            this.SuspendLayout();
            // 
            // RzcpPoJoHead
            // 
            this.RzcpPoJoHead.BackColor = System.Drawing.Color.White;
            this.RzcpPoJoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RzcpPoJoHead.Location = new System.Drawing.Point(0, 0);
            this.RzcpPoJoHead.MainDescName = "Jednostka";
            this.RzcpPoJoHead.Name = "RzcpPoJoHead";
            this.RzcpPoJoHead.Size = new System.Drawing.Size(567, 79);
            this.RzcpPoJoHead.TabIndex = 5;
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
            // RzcpPoJoTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(567, 554);
            this.Controls.Add(this.TableView);
            this.Controls.Add(this.RzcpPoJoHead);
            this.DoubleBuffered = true;
            this.Name = "RzcpPoJoTable";
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

        public override bool InitContent()
        {
            BrwsTable = TableView;
            Header = RzcpPoJoHead;

            // Each column takes its localized header text and pixel width, and is bound to the
            // entry-table field named in the second argument.
            var col = AddColumn(new XPTable.Models.TextColumn(LC.Localizer["StdReports.ColOrgUnit"], 180), "OwnerName");
            col = AddColumn(new XPTable.Models.TimeSpanColumn(LC.Localizer["StdReports.ColRouteTime"], 100), "RouteTime", true); // Czas trasy
            col.Alignment = XPTable.Models.ColumnAlignment.Right;
            // F1 shows the distance with one decimal place, so 12.34 appears as 12.3.
            col = AddColumn(new XPTable.Models.DoubleColumn(LC.Localizer["StdReports.ColRouteLen"], 90), "Distance", true, "F1"); // Długość trasy
            col.Alignment = XPTable.Models.ColumnAlignment.Right;
            col = AddColumn(new XPTable.Models.TimeSpanColumn(LC.Localizer["StdReports.ColWorkTime"], 100), "WorkTimeMo", true);
            col.Alignment = XPTable.Models.ColumnAlignment.Right;
            col = AddColumn(new XPTable.Models.TimeSpanColumn(LC.Localizer["StdReports.ColEffEngTime"], 100), "WorkTimeEff", true);
            col.Alignment = XPTable.Models.ColumnAlignment.Right;
            // P0 formats this column as a whole percentage.
            col = AddColumn(new XPTable.Models.DoubleColumn(LC.Localizer["StdReports.ColEffWork"], 80), "EffectTime", true, "P0"); // Czas efektywny
            col.Alignment = XPTable.Models.ColumnAlignment.Right;
            // The expression reads in postfix order as WorkTimeEff divided by WorkTimeMo. For 6 h
            // effective out of 8 h of work the cell holds 0.75, which P0 shows as 75 %.
            TableView.ColumnAlgorithm(col, "WorkTimeEff WorkTimeMo /");

            // These symbols are the ones GetParameters switches on, so a menu item and its case
            // must use the same string.
            AddItemMenu("RZCP_PO", true);
            AddItemMenu("RZCP_PR", false);
            TableView.ContextMenuStrip = ContextPopMenu;

            // Registers idOwner as the row index field; GetParameters receives the index as a list
            // and casts its first element to int as the organization id.
            this.TableView.IndexNames.Add("idOwner");

            ReportElements.SetTableStyle(BrwsTable);

            ReportTitle = LC.Localizer["StdReports.RZCP_PO_JO_Label"];

            // Leaves the table and header empty until SetContent supplies data.
            ClearContent();
            InitBrwsTableColumnsHints();
            return true;
        }

        public override void Localize()
		{
			if(LC.Localizer != null)
			{
				RzcpPoJoHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
			}
		}

        public override void ClearContent()
        {
            RzcpPoJoHead.ClearContent();
            TableView.BeginUpdate();
            TableView.ClearRows();
            TableView.EndUpdate();
        }
        
        public override void SetContent(IReportParameters param)
        {
            // A parameter object of any other type makes this cast throw InvalidCastException.
            mParams = (RzcpPoJoParamsObj)param;

            // The dates stay as given in mParams, and only the header shows them in local time.
            RzcpPoJoHead.DateFrom = mParams.DateStart.ToLocalTime();
            RzcpPoJoHead.DateTo = mParams.DateStop.ToLocalTime();
            RzcpPoJoHead.MainName = "";

            // The rows are added between BeginUpdate and EndUpdate so the table is not redrawn for
            // each row.
            TableView.BeginUpdate();
            TableView.AddRows(mReportData.EntryTable);
            TableView.EndUpdate();
        }

        public override IReportParameters GetParameters(string symbol, object index)
        {
            switch (symbol)
            {
                case "RZCP_PO":
                    // An index that is not a list is rejected before its first element is cast to
                    // int.
                    if (!(index is IList))
                        throw new ArgumentException("Parameter \"index\" is not a IList type.");
                    var organizationId = (int)((IList)index)[0];

                    var hCache = AGS.CacheMgr.GetCache(CardFiles.Hierarchy) as MeasureObjectsCache;

                    // The vehicle report gets the same date range, AllCars set, an empty tag list,
                    // and the ids of the vehicles in the selected unit. Select is deferred, so the
                    // Index projection runs only when VehicleIds is enumerated.
                    return new RzcpPoParamsObj
                    {
                        DateStart = mParams.DateStart,
                        DateStop = mParams.DateStop,
                        AllCars = true,
                        TagsList = new List<int>(),
                        VehicleIds = hCache.GetVehiclesFromOrganizationUnit(organizationId).Select(x => x.Index)
                    };
                case "RZCP_PR":
                    if (!(index is IList))
                        throw new ArgumentException("Parameter \"index\" is not a IList type.");
                    var organizationId1 = (int)((IList)index)[0];

                    var _wCache = AGS.CacheMgr.GetCache(CardFiles.EmployeeCard) as WorkersCache;

                    // The worker report gets the same date range and the ids of the workers in the
                    // selected unit, read from the employee cache.
                    return new RzcpPrParamsObj
                    {
                        DateStart = mParams.DateStart,
                        DateStop = mParams.DateStop,
                        WorkersIds = _wCache.GetWorkersFromOrganizationUnit(organizationId1).Select(x => x.Index)
                    };
            }
            // Any other symbol falls back to the base class handling.
            return base.GetParameters(symbol, index);
        }
    }
}
