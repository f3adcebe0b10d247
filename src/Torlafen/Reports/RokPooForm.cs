using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Rendering;

using Torlafen.Plugins;
using Torlafen.DataTypes;
using FentaTo;
using Torlafen.Kernel;
using Torlafen.LangTools;

using Torlafen.Reports;

using BradeZa.Vehicle;
using BradeZa.VehicleEvent;
using FentaTo.Log;

using BradeZa;

using Torlafen.ResData.Properties;

namespace Torlafen.Reports
{
  /// <summary>
  /// Dockable report window; each new report adds its own dataset and table tab.
  /// </summary>
  public class RokPooForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
  {
    #region Form fields

    /// <summary>
    /// form's information
    /// </summary>
    private static FormInfo mFormInfo;
    /// <summary>
    /// Элемент формы ROK_POO
    /// </summary>
    private RokPooTable mRokPooTable;

    /// <summary>
    /// Элемент формы ROK_POO
    /// </summary>
    private RokPooParams mRokPooParams;

    #endregion

    private System.ComponentModel.IContainer components = null;

    public RokPooForm()
      : base("ROK_POO")
    {
      // Localize follows InitializeComponent so that designer values cannot overwrite localized
      // text.
      InitializeComponent();

      Localize();

      // Selects which toolbar buttons the base form shows for this report.
      ButtonsMask = EToolbarItems.BItemNew | EToolbarItems.BItemTable | 
        EToolbarItems.BItemPreview | EToolbarItems.BItemPrint | 
        EToolbarItems.BItemDoc | EToolbarItems.BItemExcel | EToolbarItems.BItemGenerate | EToolbarItems.BItemCancel |
        EToolbarItems.BItemHelp | EToolbarItems.BItemPrintAll | EToolbarItems.BItemExportAll |
        EToolbarItems.BItemGenerateAll | EToolbarItems.BItemMail
        |EToolbarItems.BItemCsv | EToolbarItems.BItmemXML1;

      Icon = Resources.AdminCar161;
    }

    #region IFormPlugin members

    /// <summary>
    /// Gets or Sets form's information.
    /// </summary>
    public FormInfo Info
    {
      // The backing field is static, so every RokPooForm window shares one FormInfo.
      get { return mFormInfo; }
      set { mFormInfo = value; }
    }

    /// <summary>
    /// Gets form's icon.
    /// </summary>
    public Icon FormIcon
    {
      get { return Icon; }
    }

    /// <summary>
    /// Gets form's images.
    /// </summary>
    public Dictionary<EFormImage, Image> FormImages
    {
      // Null means the form supplies no extra images.
      get { return null; }
    }
    #endregion

    #region Localization
    void ILocalizable.Localize()
    {
      Localize();

      // Localization for an active instance localization on language change
      if (LC.Localizer != null)
        Text = LC.Localizer["StdReports.ROK_POO_Title"];
    }
    #endregion

    #region IReportFrame members

    public override bool InitContent()
    {
      // mRokPooParams is set only when the panel really is a RokPooParams.
      ParamPanel = new RokPooParams();
      RokPooParams pp = ParamPanel as RokPooParams;
      if (pp != null)
        mRokPooParams = pp;

      return base.InitContent();
    }

    //----------------------------------------------------

    /// <summary>
    /// Вызывается при нажатии кнопки "новый отчет" - для заполнения полей
    /// Reports 
    /// </summary>
    /// <param name="sender">отправитель</param>
    /// <param name="e">event args</param>
    protected override void OnNewReport(object sender, EventArgs e)
    {
      // The dataset must exist and Index must be set before CreateNewDocument, which reads both
      // for the tab and its data.
      ReportElements repdata = new ReportElements();
      repdata.DataSet = new RokPooDataSet();
      repdata.DataSet.Caption = Symbol;
      repdata.DataSet.Symbol = Symbol;
      repdata.DataSet.Title = null;
      Reports.Add(repdata);

      repdata.Index = LastIndex;

      ActRepData = repdata;

      CreateNewDocument(repdata);

      // because of parameters cleaning during Clone method execution
      ParamPanel.SetDefaultDates(repdata.DataSet.Symbol);

      ReportStatus.LabelCodeName.Text = repdata.DataSet.Symbol;
      base.OnNewReport(sender, e);
    }

    /// <summary>
    /// Write report parameters information into report header class.
    /// </summary>
    /// <param name="repData">основной класс</param>
    /// <returns>отчет</returns>
    protected override RepViewHeader FillActiveRepHead(ReportElements repData)
    {
      IReportParameters p = repData.DataSet.Parameters;

      // top header
      string topHeaderText = "";

      return new RepViewHeader(repData, topHeaderText, true);
    }

    /// <summary>
    /// Initiates creation of new document when new report was created.
    /// </summary>
    /// <param name="rep">new report</param>
    protected override void CreateNewDocument(ReportElements rep)
    {
      // create new document
      RokPooTable table = new RokPooTable(this);
      table.Text = LC.Localizer["StdReports.TableTab"] + " " + rep.Index;
      // Throws InvalidCastException unless the report's dataset is a RokPooDataSet.
      table.ReportData = (RokPooDataSet)rep.DataSet;
      table.InitContent();
      rep.TableView = table;
      mRokPooTable = table;
      table.Show(DocPanel);
    }
    #endregion

    private void BItemAddArea_Click(object sender, EventArgs e)
    {
      // вызов формы областей
      FormInfo f = AGS.GetFormByName("FormClientAreasMap");
      // If the areas form is not registered, the button does nothing.
      if (f == null)
        return;

      // Check user privilege to access the form
      if (!AGS.Glob.User.HasAccessToForm(f))
      {
        TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"],
                            LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        return;
      }

      int? data = 1;
      // The message is sent only when a handler is attached.
      if (FormMessage != null)
        FormMessage((Form)this, new FormMessageArgs((int)EFormMessageSender.CurrentForm,
                                                                        EFormMessageType.ActivateForm, Info.IdForm,
                                                                        FormMessageArgs.GetId((ushort)7000, (ushort)f.IdForm),
                                                                        data));
    }

		/// <summary>
		/// The Dispose method performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only designer components are released here; the base class disposes the rest.
			if (disposing && components != null)
				components.Dispose();
			
			base.Dispose(disposing);
		}
    
    #region Windows Form Designer generated code

    /// <summary>
		/// The InitializeComponent method required for Windows Form Designer support.
		/// Do not modify the contents of this method with the code-editor.
		/// </summary>
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
			this.SuspendLayout();
			// 
			// ReportStatus
			// 
			this.ReportStatus.Size = new System.Drawing.Size(1060, 25);
			// 
			// ToolBar
			// 
			this.ToolBar.ColorScheme.BarBackground = System.Drawing.Color.White;
			this.ToolBar.ColorScheme.BarStripeColor = System.Drawing.Color.White;
			this.ToolBar.Size = new System.Drawing.Size(1060, 36);
			// 
			// DocPanel
			// 
			this.DocPanel.Location = new System.Drawing.Point(0, 36);
			this.DocPanel.Size = new System.Drawing.Size(1060, 491);
			// 
			// BItemAddArea
			// 
			this.BItemAddArea.Visible = true;
    	this.BItemAddArea.Click += new System.EventHandler(this.BItemAddArea_Click);
      
			// 
			// RokPooForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1060, 552);
			this.Name = "RokPooForm";
			this.Text = "RokPooForm";
			((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
  }
}
