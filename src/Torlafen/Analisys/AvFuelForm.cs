/*
 * Hosts a docked report window that builds average fuel consumption reports and adds toolbar
 * buttons for entering a refuel and for importing fuel-card data. InitContent sets each button's
 * image and Tag and creates the parameter panel; only after that can OnNewReport run, since it
 * relies on ParamPanel. Each new report gets its own data set, a table document and default dates.
 * The form keeps a reference to the latest table, which the km/h toggle and the refuel dialog use.
 * Import buttons share one handler that reads the card type from the button's Tag.
 */
using System;
using System.Drawing;
using Torlafen.LangTools;
using Torlafen.Reports;
using Torlafen.Plugins;

using DevComponents.DotNetBar;
using WeifenLuo.WinFormsUI.Docking;
using System.ComponentModel;
using Torlafen.ResData.Properties;
using Torlafen.FleetMgr;

namespace Torlafen.Analisys
    {
    /// <summary>
    /// 15.04.2011 - évaluation moyenne consommation d'essence en tous les points de consommation.
    /// </summary>
    public class AvFuelForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
        {
        #region Variables locals

        /// <summary>
        /// Static, so every AvFuelForm instance reads and writes the same FormInfo through the Info
        /// property.
        /// </summary>
        protected static FormInfo mFormInfo = null;

        /// <summary>
        /// Points at the most recently created table only; it stays null until the first report
        /// exists.
        /// </summary>
        AvFuelTable mAvFuelTable;
        /// <summary>
        /// Assigned in InitContent only when ParamPanel really is an AvFuelParams;
        /// OnFuelTanItemClick reads its date range.
        /// </summary>
        AvFuelParams mAvFuelParams;

        #endregion

        #region Objects graphiques

        private ButtonItem BItemTank;
        private ButtonItem BItemSolrinia;
        private ButtonItem BItemShell;
        private ButtonItem BItemBP;
        private ButtonItem BItemLotos;
        private ButtonItem BItemUser;
        private SuperTooltip Tooltips;
        private System.ComponentModel.IContainer components = null;

        #endregion


        public AvFuelForm()
            : base("AV_FUEL")
            {
            InitializeComponent();
            Localize();
            // The XOR drops the New flag from All, leaving the other standard toolbar items.
            ButtonsMask = (EToolbarItems.All ^ EToolbarItems.New);
            }

        #region ILocalizable Membres

        public void Localize()
            {
            // With no localizer, the caption and buttons keep their designer texts and get no
            // tooltips.
            if (LC.Localizer != null)
                {
                Text = LC.Localizer["Analysis.AvFuelForm"];

                Tooltips.SetSuperTooltip(BItemTank, new SuperTooltipInfo(LC.Localizer["Analisys.TankTitle"], "", LC.Localizer["Analisys.TankHint"], null, null, eTooltipColor.Gray));
                Tooltips.SetSuperTooltip(BItemSolrinia, new SuperTooltipInfo(LC.Localizer["Analisys.SolriniaTitle"], "", LC.Localizer["Analisys.SolriniaHint"], null, null, eTooltipColor.Gray));
                Tooltips.SetSuperTooltip(BItemBP, new SuperTooltipInfo(LC.Localizer["Analisys.BPTitle"], "", LC.Localizer["Analisys.BPHint"], null, null, eTooltipColor.Gray));
                Tooltips.SetSuperTooltip(BItemShell, new SuperTooltipInfo(LC.Localizer["Analisys.ShellTitle"], "", LC.Localizer["Analisys.ShellHint"], null, null, eTooltipColor.Gray));
                Tooltips.SetSuperTooltip(BItemLotos, new SuperTooltipInfo(LC.Localizer["Analisys.LotosTitle"], "", LC.Localizer["Analisys.LotosHint"], null, null, eTooltipColor.Gray));
                Tooltips.SetSuperTooltip(BItemUser, new SuperTooltipInfo(LC.Localizer["Analisys.UserCardTitle"], "", LC.Localizer["Analisys.UserCardHint"], null, null, eTooltipColor.Gray));
                }
            }
            
        #endregion

        #region IFormPlugin Membres

        public FormInfo Info { get { return mFormInfo; } set { mFormInfo = value; } }
        public System.Drawing.Icon FormIcon { get { return Icon; } }
        public System.Collections.Generic.Dictionary<EFormImage, Image> FormImages { get { return null; } }

        #endregion

        #region IFormInitialize Members

        /// <summary>
        /// Calls through IFormInitialize reach this method because the class lists that interface
        /// itself; it finishes by running the base initialisation.
        /// </summary>
        public new bool InitContent()
            {
            BItemTank.Image = Resources.FuelBlue16_1;
            BItemSolrinia.Image = Resources.Solrinia;
            BItemShell.Image = Resources.Shell1;
            BItemBP.Image = Resources.BP1;
            BItemLotos.Image = Resources.Lotos;
            BItemUser.Image = Resources.Import16;

            // Tags hold plain ints because OnFleetImportClick unboxes them with an (int) cast; a
            // Tag of any other type would throw there.
            BItemSolrinia.Tag = (int)EFuelCard.Solrinia;
            BItemLotos.Tag = (int)EFuelCard.Lotos;
            BItemBP.Tag = (int)EFuelCard.BP;
            BItemShell.Tag = (int)EFuelCard.Shell;

            // The user button has no EFuelCard value, so it passes -1 to the import wizard;
            // BItemTank needs no Tag because it has its own handler.
            BItemUser.Tag = -1;


            // Must be created before any report, since OnNewReport calls SetDefaultDates on it.
            ParamPanel = (IReportParams)new AvFuelParams();

            AvFuelParams param;
            param = ParamPanel as AvFuelParams;
            if(param != null)
                {
                // Lets the panel's km/h switch change the current table's columns through
                // Params_OnKmHChanged.
                param.OnKmHChanged += Params_OnKmHChanged;
                mAvFuelParams = param;
				}

            return base.InitContent();
            }

        #endregion

        #region Évènements et méthodes privées

        protected override void OnNewReport(object sender, EventArgs e)
            {
            ReportElements report = new ReportElements();
            report.DataSet = new AvFuelDataSet();
            report.DataSet.Caption = Symbol;
            report.DataSet.Symbol = Symbol;
            report.DataSet.Title = null;

            Reports.Add(report);
            report.Index = LastIndex;                   // Index dans le tableau
            // Stocker dans le report visuel
            ActRepData = report;

            // CreateNewDocument uses report.Index in the tab caption, so Index has to be set
            // before this call.
            CreateNewDocument(report);

            ParamPanel.SetDefaultDates(report.DataSet.Symbol);
            
            ReportStatus.LabelCodeName.Text = report.DataSet.Symbol;
            base.OnNewReport(sender, e);
            }

        protected override void CreateNewDocument(ReportElements rep)
            {
            AvFuelTable table = new AvFuelTable(this);
            // For example, an Index of 3 gives the localized table label followed by " 3".
            table.Text = String.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            // Throws InvalidCastException unless the report's data set is an AvFuelDataSet, as
            // OnNewReport creates it.
            table.ReportData = (AvFuelDataSet)rep.DataSet;

            table.InitContent();
            rep.TableView = table;
            table.Show(DocPanel);

            // Overwrites the previous reference, so older tables no longer follow the km/h switch
            // or supply the selected vehicle.
            mAvFuelTable = table;
            }

        protected override void OnGenerateReport(object sender, EventArgs e)
            {
            base.OnGenerateReport(sender, e);
            }

        private void OnFleetImportClick(object sender, EventArgs e)
            {
            // Only buttons whose Tag is an int may use this handler; the wizard receives the card
            // value, or -1 for the user button.
            FWizImport fu = new FWizImport((int)((ButtonItem)sender).Tag);
            fu.InitContent();
            fu.ShowDialog();
            }

        private void OnFuelTanItemClick(object sender, EventArgs e)
            {
            FAddRefuel addRefuel = new FAddRefuel();
            // The vehicle is optional: with no selection the dialog opens without an
            // IdMeasureObject. mAvFuelTable is only set once a report document exists, so it may be
            // null here; mAvFuelParams must be assigned before this handler runs.
            if (mAvFuelTable != null && mAvFuelTable.SelectedVehicle != null)
                addRefuel.IdMeasureObject = (int)mAvFuelTable.SelectedVehicle;
            // The refuel dialog is limited to the same start and stop dates as the report
            // parameters.
            addRefuel.RangeFrom = this.mAvFuelParams.DtRange.StartDateTime;
            addRefuel.RangeTo = this.mAvFuelParams.DtRange.StopDateTime;
            addRefuel.ShowDialog();
            }

        private void Params_OnKmHChanged(object sender, Boolean km)
            {
            // Before the first report there is no table, so the change is ignored and only later
            // tables can pick it up.
            if(mAvFuelTable != null)
                mAvFuelTable.SetColumnsKmH(km);
            }
        #endregion

        #region Обязательный код компонента

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
            {
            if (disposing && (components != null))
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }

        /// <summary>
        /// The six buttons are inserted before the toolbar's last existing item, in the order Tank,
        /// Solrinia, Lotos, Shell, BP, User; only Tank, Solrinia and Shell are aligned to the far
        /// side.
        /// </summary>
        private void InitializeComponent()
            {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AvFuelForm));
            this.BItemTank = new DevComponents.DotNetBar.ButtonItem();
            this.BItemSolrinia = new DevComponents.DotNetBar.ButtonItem();
            this.BItemShell = new DevComponents.DotNetBar.ButtonItem();
            this.BItemBP = new DevComponents.DotNetBar.ButtonItem();
            this.BItemLotos = new DevComponents.DotNetBar.ButtonItem();
            this.BItemUser = new DevComponents.DotNetBar.ButtonItem();
            this.Tooltips = new DevComponents.DotNetBar.SuperTooltip();
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Size = new System.Drawing.Size(765, 25);
            // 
            // ToolBar
            // 
            this.ToolBar.Items.InsertRange(this.ToolBar.Items.Count - 1, new DevComponents.DotNetBar.BaseItem[] {
            this.BItemTank,
            this.BItemSolrinia,
            this.BItemLotos,
            this.BItemShell,
            this.BItemBP,
            this.BItemUser});
            this.ToolBar.Size = new System.Drawing.Size(723, 25);
            // 
            // BItemNew
            // 
            this.BItemNew.Visible = true;
            // 
            // BItemTable
            // 
            this.BItemTable.Visible = true;
            // 
            // BItemChart
            // 
            this.BItemChart.Visible = false;
            // 
            // BItemHelp
            // 
            this.BItemHelp.BeginGroup = true;
            // 
            // DocPanel
            // 
            this.DocPanel.Size = new System.Drawing.Size(723, 502);
            // 
            // BItemTank
            // 
            this.BItemTank.ImageIndex = 0;
            this.BItemTank.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.BItemTank.Name = "BItemTank";
            this.BItemTank.Text = "BItemTank";
            this.BItemTank.Click += new System.EventHandler(this.OnFuelTanItemClick);
            // 
            // BItemSolrinia
            // 
            this.BItemSolrinia.ImageIndex = 0;
            this.BItemSolrinia.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.BItemSolrinia.Name = "BItemSolrinia";
            this.BItemSolrinia.Text = "BItemSolrinia";
            this.BItemSolrinia.Click += new System.EventHandler(this.OnFleetImportClick);
            // 
            // BItemShell
            // 
            this.BItemShell.ImageIndex = 0;
            this.BItemShell.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.BItemShell.Name = "BItemShell";
            this.BItemShell.Text = "BItemShell";
            this.BItemShell.Click += new System.EventHandler(this.OnFleetImportClick);
            // 
            // BItemBP
            // 
            this.BItemBP.ImageIndex = 0;
            this.BItemBP.Name = "BItemBP";
            this.BItemBP.Text = "BItemBP";
            this.BItemBP.Click += new System.EventHandler(this.OnFleetImportClick);
            // 
            // BItemLotos
            // 
            this.BItemLotos.ImageIndex = 0;
            this.BItemLotos.Name = "BItemLotos";
            this.BItemLotos.Text = "BItemLotos";
            this.BItemLotos.Click += new System.EventHandler(this.OnFleetImportClick);
            // 
            // BItemUser
            // 
            this.BItemUser.ImageIndex = 0;
            this.BItemUser.Name = "BItemUser";
            this.BItemUser.Text = "buttonItem1";
            this.BItemUser.Click += new System.EventHandler(this.OnFleetImportClick);
            // 
            // AvFuelForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(765, 552);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AvFuelForm";
            this.Text = "AvFuelForm";
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
            this.ResumeLayout(false);

            }
        #endregion
        }
    }
