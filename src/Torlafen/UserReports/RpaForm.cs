/*
 * Hosts the RPA report as a dockable report plugin. The constructor builds the layout, localizes
 * it and chooses the toolbar buttons. InitContent attaches an RpaParams panel. For each new
 * report, OnNewReport creates an RpaDataSet, registers it with the form and opens an RpaTable view
 * bound to it in the document panel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

using Torlafen.DataTypes;
using Torlafen.Kernel;
using static Torlafen.Kernel.AGS;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.ResData;
using Torlafen.ResData.Properties;

using DevComponents.DotNetBar;
using DevComponents.Editors;
using FentaTo.Log;
using WeifenLuo.WinFormsUI.Docking;

using Resources = Torlafen.ResData.Properties.Resources;

namespace Torlafen.UserReports
{
	/// <summary>
	/// Плагин отчета RpaForm
	/// </summary>
	public class RpaForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
	{
        /// <summary>
        /// Static, so the plugin description set through Info is shared by every instance of the
        /// form.
        /// </summary>
        private static FormInfo mFormInfo;
        RpaTable mRpaTable;
        RpaParams mRpaParams;
        private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Конструктор
		/// </summary>
		public RpaForm()
			: base("RPA")
		{
			InitializeComponent();
			// Localize runs after InitializeComponent, so the localized title replaces the
			// designer text "RpaForm".
			this.Localize();
			
            this.Icon = Resources.ReportFuel16_red1;

            // The mask decides which shared toolbar items the base report form shows for this
            // report.
            this.ButtonsMask = EToolbarItems.chartRows | EToolbarItems.chartColumns | EToolbarItems.dateTimeStart | EToolbarItems.dateTimeEnd |
                               EToolbarItems.pagesGoto |
                               EToolbarItems.tableView |              
                               EToolbarItems.totalRows |
                               EToolbarItems.pageToolbars |
                               EToolbarItems.refresh |
                               EToolbarItems.filter |
                               EToolbarItems.filterButtons | 
                               EToolbarItems.sortable;

        }

        /// <summary>
        /// инициализация элементов отчета
        /// </summary>
        /// <returns></returns>
        public override bool InitContent()
        {

            // The panel is created before base.InitContent, and a reference to it is kept in
            // mRpaParams when it is an RpaParams.
            ParamPanel = new RpaParams();
            RpaParams rp = ParamPanel as RpaParams;
            if (rp != null)
            {
                this.mRpaParams = rp;
            }
           return base.InitContent();
        }

        private void Par_OnShowHideColumnsBTChanged(bool calcBTCols)
        {
           
        }

        private void Params_OnUseShiftsChanged(object sender, bool useShifts)
        {
            
        }

        private void par_OnFilterChanged(object sender, string txt)
        {
            
        }

        /// <summary>
        /// Локализация формы
        /// </summary>
        public override void Localize()
        {
            base.Localize();
            // The title is set only when a localizer is available; otherwise the existing text
            // stays.
            if (LC.Localizer != null)
            {
                Text = LC.Localizer["StdReports.RPA_Title"];
            }
        }

        // implementation of IFormPlugin
        #region IFormPlugin
        /// <summary>
        /// Описание плагина отчета
        /// </summary>
        public FormInfo Info
        {
            get { return mFormInfo; }
            set { mFormInfo = value; }
        }
        /// <summary>
        /// Иконка плагина
        /// </summary>
        public Icon FormIcon
        {
            get { return this.Icon; }
        }
        /// <summary>
        /// Набор изображений, представляющих плагин в различных элементах интерфейса
        /// </summary>
        public Dictionary<EFormImage, Image> FormImages
        {
            // No extra images are supplied; only FormIcon represents the plugin.
            get { return null; }
        }
        #endregion /IFormPlugin

        protected override void OnNewReport(object sender, EventArgs e)
        {
            ReportElements rep = new ReportElements();
            RpaDataSet repData = new RpaDataSet();
            repData.Caption = Symbol;
            repData.Symbol = Symbol;
            repData.Title = null;
            rep.DataSet = repData;
            // The report is added to Reports before its index is read from LastIndex, and the
            // index must be set before CreateNewDocument, which puts it in the table tab title.
            Reports.Add(rep);
            rep.Index = LastIndex;
            ActRepData = rep;
            CreateNewDocument(rep);
            // Default dates are applied to the parameter panel under the new data set's symbol.
            ParamPanel.SetDefaultDates(rep.DataSet.Symbol);
            ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;
            base.OnNewReport(sender, e);
        }

        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            IReportParameters param = repData.DataSet.Parameters;
            return new RepViewHeader(repData, "", true);
        }

        protected override void CreateNewDocument(ReportElements rep)
        {
            RpaTable tableView = new RpaTable(this);
            tableView.Text = String.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            // The view is bound to the data set of this report, so each table tab shows its own
            // report.
            tableView.ReportData = (RpaDataSet)rep.DataSet;
            tableView.InitContent();
            rep.TableView = tableView;
            // Only the most recently created table view is kept here.
            mRpaTable = tableView;
            tableView.Show(DocPanel);
        }

        /// <summary>
        /// Освобождение ресурсов
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the sizes of the status bar, toolbar and document panel; the toolbar changes are
        /// bracketed by BeginInit and EndInit and layout is suspended until the end.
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
            // 
            // DocPanel
            // 
            this.DocPanel.Location = new System.Drawing.Point(0, 36);
            this.DocPanel.Size = new System.Drawing.Size(771, 491);
            // 
            // RpaForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(771, 552);
            this.Name = "RpaForm";
            this.Text = "RpaForm";
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
