/*
 * Report page that shows, for a period, one row per vehicle with its alarm count and total alarm
 * time, under a header that shows the date range. InitContent builds the columns and the "RAS_PO"
 * context menu item. ReportData must be assigned before SetContent, which fills the table from its
 * EntryTable. When that menu item is used, GetParameters turns the clicked row's vehicle id into
 * parameters for a per-vehicle report with the same period and alarm types.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using Torlafen.Reports;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.LangTools;
using XPTable.Models;
using FentaTo;
using Torlafen.DataTypes;
using Torlafen.Plugins;

namespace  Torlafen.Alarms
{
    /// <summary>
    /// Podsumowanie dla RazPoTable
    /// </summary>
    public class RazPoTable : ReportContent, ILocalizable, IFormInitialize
    {
        private System.ComponentModel.IContainer components = null;
        
        RazPoParamsObj mParams;
        RepHeader RazPoHead;
        BrwsTableDs TableView;
        RazPoDataSet mReportData;

        public RazPoTable()
        {
            InitializeComponent();
            // Header is assigned after InitializeComponent because RazPoHead is created there.
            Header = RazPoHead;
            Localize();
        }

        public RazPoTable(FBaseDockReport parent)
            : base(parent, ContentType.Table)
        {
            InitializeComponent();
            Header = RazPoHead;
            Localize();
        }

        /// <summary> 
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code
        /// <summary> 
        /// Metoda wymagana dla obsługi projektanta — nie należy modyfikować 
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.RazPoHead = new Torlafen.Reports.RepHeader();
            this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
            this.SuspendLayout();
            // 
            // RazPoHead
            // 
            this.RazPoHead.BackColor = System.Drawing.Color.White;
            this.RazPoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RazPoHead.Location = new System.Drawing.Point(0, 0);
            this.RazPoHead.MainDescName = "Jednostka";
            this.RazPoHead.Name = "RazPoHead";
            this.RazPoHead.Size = new System.Drawing.Size(563, 79);
            this.RazPoHead.TabIndex = 5;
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
            this.TableView.Size = new System.Drawing.Size(563, 519);
            this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
            this.TableView.TabIndex = 6;
            this.TableView.Text = "brwsTableDs1";
            // 
            // RazPoTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(563, 598);
            this.Controls.Add(this.TableView);
            this.Controls.Add(this.RazPoHead);
            this.DoubleBuffered = true;
            this.Name = "RazPoTable";
            this.Text = "RazPoTable";
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Form initialize

        public override bool InitContent()
        {
            BrwsTable = TableView;
            Header = RazPoHead;
            RazPoHead.ShowLabelName(false);

            // Column field names must match the columns of the rows added in SetContent.
            AddColumn(new TextColumn(LC.Localizer["StdReports.ColVehicle"], 180), "MOName");
            AddColumn(new NumberColumn(LC.Localizer["AlarmMod.ColAlarmCnt"], 120), "AlarmCnt", true).Alignment = ColumnAlignment.Right;
            AddColumn(new TimeSpanColumn(LC.Localizer["AlarmMod.ColAlarmTimeSum"], 120), "AlarmTime", true).Alignment = ColumnAlignment.Right;

            AddItemMenu("RAS_PO", true);

            TableView.ContextMenuStrip = ContextPopMenu;
            // Registers the column whose value identifies a row; GetParameters reads the vehicle
            // id as the first item of the index list.
            TableView.IndexNames.Add("idMeasureObject");
            ReportElements.SetTableStyle(BrwsTable);
            ReportTitle = LC.Localizer["AlarmMod.RAZ_PO_Label"]; 
            ClearContent();
            InitBrwsTableColumnsHints();
            return true;
        }

        #endregion

        #region Public methods

        public override void Localize()
        {
            // Without a localizer the designer's header text stays.
            if (LC.Localizer == null)
            { return; }

            RazPoHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
        }
        
        public override void ClearContent()
        {
            RazPoHead.ClearContent();
            TableView.BeginUpdate();
            TableView.ClearRows();
            TableView.EndUpdate();
        }

        public override void SetContent(IReportParameters param)
        {
            // The cast fails for any other parameter type. Dates are shown in local time in the
            // header, while the original values are kept in mParams.
            mParams = (RazPoParamsObj)param;
            RazPoHead.DateFrom = mParams.DateStart.ToLocalTime();
            RazPoHead.DateTo = mParams.DateStop.ToLocalTime();

            TableView.BeginUpdate();
            // Rows are appended without clearing first; ClearContent is what empties the table.
            TableView.AddRows(mReportData.EntryTable);
            TableView.EndUpdate();
        }

        public RazPoDataSet ReportData
        {
            get { return mReportData; }
            set { mReportData = value; }
        }

        public RazPoParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }

        public override IReportParameters GetParameters(string symbol, object index)
        {
            if (symbol == "RAS_PO")
            {
                // The index is the clicked row's index value list, and its first item must be the
                // vehicle id.
                System.Collections.IList icol_index = index as System.Collections.IList;
                if (icol_index == null)
                {
                    throw new ArgumentException("Parameter \"index\" is not a IList type.");
                }

               
                // Copies this report's period and alarm types, narrowed to one vehicle.
                RasPoParamsObj rasp = new RasPoParamsObj();
                rasp.DateStart = mParams.DateStart;
                rasp.DateStop = mParams.DateStop;
                rasp.MOID = (int)icol_index[0]; 
                MeasureObjectsCache moc = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObject) as MeasureObjectsCache;
                // Without the vehicle cache no parameters are produced and null is returned.
                if (moc == null)
                { return null; }
                rasp.VehicleName = moc.GetItem((int)icol_index[0]).ToString();
                rasp.Alarms = new List<AlarmTypeObj>();
                // A new list is created, so changes to the drill-down's alarm list do not alter
                // this report's list, although the items themselves are shared.
                rasp.Alarms.AddRange(mParams.Alarms);
                return rasp;
            }

            return base.GetParameters(symbol, index);;
        }

        #endregion
    }
}
