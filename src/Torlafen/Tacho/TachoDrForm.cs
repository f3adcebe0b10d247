/*
 * Hosts the tachograph driver report as a dockable form plugin and adds two toolbar actions for
 * driver files and drivers. Creating a new report builds a TachoDrDataSet, registers it with the
 * base report list and binds it to a new TachoDrTable view shown in the document panel; that
 * latest table also receives file imports. Adding a driver first reads two worker id sets from the
 * database, hands them to the person choice dialog for icon colouring and to CheckWorker for
 * validation, then calls a stored procedure for the chosen worker. Database reads here use the
 * shared connection and always release it through SqlConnMgr.Unlock.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Drawing;

using DevComponents.DotNetBar;

using FentaTo.Log;
using Torlafen.CommonComp;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.Reports;
using Torlafen.LangTools;
using Torlafen.ResData;
using Torlafen.ResData.Properties;
using Torlafen.Plugins;

namespace Torlafen.Tacho
{
    public class TachoDrForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Static, so every instance of this form shares the same FormInfo through the Info
        /// property.
        /// </summary>
        static FormInfo mFormInfo;
        /// <summary>
        /// Points to the table created last by CreateNewDocument; BItemImport_Click sends file
        /// imports to it.
        /// </summary>
        private TachoDrTable mTachoDrTable;
        private TachoDrParams mTachoDrParams;
        private System.ComponentModel.IContainer components;
        private ButtonItem BItemImport;
        private ButtonItem BItemAddDriver;
        private SuperTooltip Tooltips;
        /// <summary>
        /// Both lists are reloaded each time the add-driver dialog opens and are read by
        /// CheckWorker while that dialog is shown.
        /// </summary>
        List<int> SecondColorWorkers = new List<int>();
        List<int> ThirdColorWorkers = new List<int>();
        
        public TachoDrForm()
            : base("Tacho_DR")
        {
            InitializeComponent();

            Localize();

            this.Icon = Resources.ReportFuel16_red1;
            // Every toolbar button except GENERATE is enabled at start; StopGenerate later narrows
            // the set.
            base.ButtonsMask = EToolbarItems.MASK_ALL & ~EToolbarItems.GENERATE;

            BItemImport.Image = Resources.Import16;
            // The import button is created and given a tooltip but starts hidden.
            BItemImport.Visible = false;
            BItemAddDriver.Image = Resources.Add16;

            this.Tooltips.SetSuperTooltip(BItemImport, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["Tacho.BItemImportTitle"], "", LC.Localizer["Tacho.BItemImportHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Office2003));
            this.Tooltips.SetSuperTooltip(BItemAddDriver, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["Tacho.BItemAddDriverTitle"], "", LC.Localizer["Tacho.BItemAddDriverHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Office2003));
        }
        public override bool InitContent()
        {
            // The parameter panel must exist before base.InitContent runs; mTachoDrParams is set
            // only when the panel really is a TachoDrParams.
            base.ParamPanel = new TachoDrParams();
            TachoDrParams p = base.ParamPanel as TachoDrParams;
            if (p != null)
                mTachoDrParams = p;

            return base.InitContent();
        }
        public override void Localize()
        {
            base.Localize();
            //here localize strings in other components
            if (LC.Localizer != null)
            {
                this.Text = LC.Localizer["StdReports.Tacho_DR_Title"];
            }
        }

        #region IFormPlugin Members

        public FormInfo Info
        {
            get { return mFormInfo; }
            set { mFormInfo = value; }
        }
        public System.Drawing.Icon FormIcon
        {
            get { return base.Icon; }
        }
        public Dictionary<EFormImage, Image> FormImages
        {
            get
            {
                // No extra images are supplied; callers receive null.
                return null;
            }
        }

        #endregion

        protected override void OnNewReport(object sender, EventArgs e)
        {
            // A new report gets a fresh dataset named by the form symbol, is appended to Reports
            // with the next index and becomes the active report before its view is built.
            ReportElements rep = new ReportElements();
            //widoki
            rep.DataSet = new TachoDrDataSet();
            rep.DataSet.Caption = this.Symbol;
            rep.DataSet.Symbol = this.Symbol;
            rep.DataSet.Title = null;

            base.Reports.Add(rep);
            rep.Index = LastIndex;
            base.ActRepData = rep;

            CreateNewDocument(rep);

            // Default dates are set after the view exists, keyed by the dataset symbol.
            ParamPanel.SetDefaultDates(rep.DataSet.Symbol);
            
            this.ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;
            base.OnNewReport(sender, e);
        }
        protected override void CreateNewDocument(ReportElements rep)
        {
            TachoDrTable re = new TachoDrTable(this);
            re.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            re.ReportData = (TachoDrDataSet)rep.DataSet;
            re.InitContent();
            rep.TableView = re;
            // Each new report replaces this reference, so only the latest table is reachable from
            // the form.
            mTachoDrTable = re;

            re.Show(this.DocPanel);
        }

        private void BItemImport_Click(object sender, EventArgs e)
        {
            FPersonChoice frm = new FPersonChoice();
            if (frm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;
            int WorkerId = frm.SelWorker;

            // The chosen worker's file is added through the latest table, not through the active
            // report.
            mTachoDrTable.AddFile(WorkerId);
        }

        List<int> ReadSpecialWorkers(string query)
        {
            // A HashSet drops duplicate ids that the query may return.
            HashSet<int> list = new HashSet<int>();
            SqlStmt stmt = null;
            SqlConnection connection = Kernel.AGS.SqlConn;
            try
            {
                stmt = new SqlStmt(connection);
                stmt.InitQuery();
                stmt.Append(query);
                stmt.PrepareQuery();
                stmt.Execute();
                while (stmt.Read())
                {
                    // Only the first column is read, and it must be an integer.
                    list.Add(stmt.GetInt32(0));
                }
                stmt.CloseReader();
                stmt.Close();
            }
            catch (SqlException sqlex)
            {
                stmt.Close();
                Logs.Log(Logs.LogLevel.Error, sqlex);
                // On a SQL error the error is logged and the caller gets null instead of a list.
                return null;
            }
            finally
            {
                if (stmt != null)
                    stmt.Close();
                Kernel.AGS.SqlConnMgr.Unlock(connection);
            }
            // Ids come back in the HashSet's enumeration order, not in query order.
            return list.ToList();
        }
        List<int> ReadAlreadyAddedTachoDrivers()
        {
            // Workers that already have a TachoDriverStatus row.
            return ReadSpecialWorkers(@" SELECT idWorker FROM TachoDriverStatus ");
        }
        List<int> ReadWorkersWithTachoCardConfigured()
        {
            // Workers whose WorkersRFID entry has type 2.
            return ReadSpecialWorkers(@" SELECT idWorker FROM WorkersRFID WHERE idRFIDType = 2 ");
        }


        private void BItemAddDriver_Click(object sender, EventArgs e)
        {
            FPersonChoice frm = new FPersonChoice();
            frm.RedMode = WorkerList.SpecialIconType.BottomRightOnly;
            // kierowcy już dodani do tachografu - niebieskie ikony
            frm.SecondColorWorkers = SecondColorWorkers = ReadAlreadyAddedTachoDrivers();
            // pracownicy z zapisaną kartą tachograficzną -czerwone ikony
            frm.ThirdColorWorkers = ThirdColorWorkers = ReadWorkersWithTachoCardConfigured();

            // The dialog calls CheckWorker to validate a selection before it can close with OK.
            frm.CheckWorker = CheckWorker;

            if (frm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;
            int WorkerId = frm.SelWorker;
            try
            {
                // true means the stored procedure changed at least one row; false is reported with
                // the worker-without-driver-card message.
                if(AddDriverToTacho(WorkerId))
                {
                    TorlafenMessageBox.Show(LC.Localizer["Tacho.DriverAddedToTacho"], LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Information);
                }
                else
                    TorlafenMessageBox.Show(LC.Localizer["Tacho.WorkerWithoutDriverCard"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
            }
            catch (SqlException sqlex)
            {
                Logs.Log(Logs.LogLevel.Error, sqlex);
                // SQL Server error 2601 is a duplicate key in a unique index, shown as the worker
                // already being queued; other SQL errors show their own text.
                if (sqlex.Number == 2601)
                    TorlafenMessageBox.Show(LC.Localizer["Tacho.WorkerAlreadyAddedToQueue"], LC.Localizer["Messages.DbSaveError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                else
                    TorlafenMessageBox.Show(sqlex.Message, LC.Localizer["Messages.DbSaveError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(ex.Message, LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
            }
        }
        private bool CheckWorker(int idWorker)
        {
            // Accepts only a worker not in SecondColorWorkers and present in ThirdColorWorkers.
            // Example: id 5 only in ThirdColorWorkers returns true; id 7 in both lists is refused
            // by the first branch; id 9 in neither list is refused by the second.
            if (SecondColorWorkers.Contains(idWorker))
            {
                TorlafenMessageBox.Show(@"Ten pracownik jest już dodany do usługi. Wybierz innego pracownika z niebieską ikoną", LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            else if (!SecondColorWorkers.Contains(idWorker) && !ThirdColorWorkers.Contains(idWorker))
            {
                TorlafenMessageBox.Show(@"Ten pracownik nie ma dodanej karty tachografu. Wybierz innego pracownika z niebieską ikoną", LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            return true;
        }
        private bool AddDriverToTacho(int idWorker)
        {
            SqlConnection connection = null;
            try
            {
                connection = AGS.SqlConn;
                SqlCommand cmd = connection.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "[dbo].[addTachoDriver]";
                cmd.Parameters.Add("@idWorker", SqlDbType.Int).Value = idWorker;

                // Exceptions from the procedure are not caught here; they reach
                // BItemAddDriver_Click, and the finally block still releases the connection.
                return cmd.ExecuteNonQuery() > 0;
            }
            finally
            {
                AGS.SqlConnMgr.Unlock(connection);
            }
        }
        
        protected override void StopGenerate(bool successful)
        {
            base.StopGenerate(successful);
            //enable buttons
            base.ButtonsMask = EToolbarItems.NEW
                         | EToolbarItems.SEND_BY_EMAIL
                         | EToolbarItems.RESIZE
                         | EToolbarItems.PREVIEW
                         | EToolbarItems.PRINT;
            base.EnableButtons(base.ButtonsMask);
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit dispose and only if they were
            // created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.BItemImport = new DevComponents.DotNetBar.ButtonItem();
            this.BItemAddDriver = new DevComponents.DotNetBar.ButtonItem();
            this.Tooltips = new DevComponents.DotNetBar.SuperTooltip();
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
            this.ToolBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BItemImport,this.BItemAddDriver});
            this.ToolBar.Size = new System.Drawing.Size(771, 36);
            // 
            // DocPanel
            // 
            this.DocPanel.Size = new System.Drawing.Size(771, 491);
            // 
            // BItemImport
            // 
            this.BItemImport.ImageIndex = 0;
            this.BItemImport.Name = "BItemImport";
            this.BItemImport.Text = "Import pliku DDD";
            this.BItemImport.Click += new System.EventHandler(this.BItemImport_Click);
            // 
            // BItemAddVehilcle
            // 
            this.BItemAddDriver.ImageIndex = 0;
            this.BItemAddDriver.Name = "BItemAddVehilcle";
            this.BItemAddDriver.Text = "BItemAddVehilcle";
            this.BItemAddDriver.Click += new System.EventHandler(this.BItemAddDriver_Click);
            // 
            // TachoDrForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(771, 552);
            this.Name = "TachoDrForm";
            this.Text = "TachoDrForm";
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
