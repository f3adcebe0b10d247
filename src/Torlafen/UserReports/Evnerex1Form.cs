/*
 * Dockable Windows Forms window for this report. The constructor lays out the form, sets its icon
 * and localized title, and sets the toolbar mask. InitContent installs the parameter panel. For
 * each new report, OnNewReport wraps a new Evnerex1DataSet in ReportElements, adds it to Reports,
 * makes it active, and opens a table tab in DocPanel. FillActiveRepHead titles each view with the
 * vehicle name taken from the report's parameters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using FentaTo.Log;
using Torlafen.CommonComp;
using FentaTo;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.ResData;
using Torlafen.UserReports.Properties;

namespace Torlafen.UserReports
{
  //---------------------------------------------------------------------------
  public class Evnerex1Form : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
    /// <summary>
    /// Static, so Info set through any instance is seen by every Evnerex1Form.
    /// </summary>
    private static FormInfo    mFormInfo;
    private System.ComponentModel.IContainer components;
    //---------------------------------------------------------------------------
    public Evnerex1Form() : base ("Evnerex1")
      {
      InitializeComponent();
      this.Icon = Resources.Report;
      // Runs after InitializeComponent so the localized title replaces the designer text; if
      // LC.Localizer is null, the designer text stays.
      Localize();
      ButtonsMask = (EToolbarItems)0xfffb;
      }

    //---------------------------------------------------------------------------
    public override bool InitContent()
      {
      // Created here because OnNewReport later calls SetDefaultDates on ParamPanel, so the panel
      // must exist before any report is created.
      ParamPanel = new Evnerex1Params();
      return base.InitContent();
      }

    //---------------------------------------------------------------------------
    public override void Localize()
      {
      base.Localize();
      if (LC.Localizer != null)
        {
        this.Text = LC.Localizer["UserReports.Evnerex1Form"];
        }
      }

    //---------------------------------------------------------------------------
    public FormInfo Info
      {
      get { return mFormInfo; }
      set { mFormInfo = value; }
      }

    //---------------------------------------------------------------------------
    public System.Drawing.Icon FormIcon
      {
      get { return this.Icon; }
      }

    //---------------------------------------------------------------------------
    public Dictionary<EFormImage, Image> FormImages
      {
      get { return null; }
      }
    //---------------------------------------------------------------------------
    protected override void OnNewReport(Object sender, EventArgs e)
      {
      ReportElements repData = new ReportElements();
      repData.DataSet = new Evnerex1DataSet();
      // Caption and Symbol both take the form's Symbol; the symbol also keys the default dates and
      // the status label below.
      repData.DataSet.Caption = Symbol;
      repData.DataSet.Symbol = Symbol;
      repData.DataSet.Title = null;

      Reports.Add(repData);
      // Index is read from LastIndex after the Add, and CreateNewDocument puts it in the tab
      // caption.
      repData.Index = LastIndex;

      // The new report becomes active before its table view is built.
      ActRepData = repData;
      CreateNewDocument(repData);
      ParamPanel.SetDefaultDates(repData.DataSet.Symbol);
      ReportStatus.LabelCodeName.Text = repData.DataSet.Symbol;
      base.OnNewReport(sender, e);
      }

    //-------------------------------------------------------------------------
    protected override RepViewHeader FillActiveRepHead(ReportElements repData)
      {
      Evnerex1ParamsObj prms = repData.DataSet.Parameters as Evnerex1ParamsObj;
      // Assumes Parameters is a Evnerex1ParamsObj; anything else gives null and a
      // NullReferenceException here.
      return new RepViewHeader(repData, LC.Localizer["StdReports.Vehicle__"] + prms.VehicleName, true);
      }

    //-------------------------------------------------------------------------
    protected override void CreateNewDocument(ReportElements rep)
      {
      var table = new Evnerex1Table(this);
      // With index 2, the tab reads the localized table label followed by " 2".
      table.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
      // The cast throws InvalidCastException if the report holds any other data set type.
      table.ReportData = (Evnerex1DataSet)rep.DataSet;
      table.InitContent();
      rep.TableView = table;
      // Docks the table as a tab inside DocPanel; it is stored in rep.TableView first so the
      // report keeps a reference to its view.
      table.Show(DocPanel);
      }

    //---------------------------------------------------------------------------
    protected override void CreateNewChart(ReportElements rep)
      {
      }

    //---------------------------------------------------------------------------
    protected override void Dispose(bool disposing)
      {
      // Disposes the designer container only on an explicit dispose and only if one exists; the
      // base dispose runs in both cases.
      if (disposing && (components != null))
        {
        components.Dispose();
        }
      base.Dispose(disposing);
      }

    #region Windows Form Designer generated code

    //-------------------------------------------------------------------------
    private void InitializeComponent()
      {
      this.SuspendLayout();
      // 
      // ReportStatus
      // 
      this.ReportStatus.Size = new System.Drawing.Size(767, 25);
      //
      // DocPanel
      // 
      this.DocPanel.Size = new System.Drawing.Size(767, 502);
      // 
      // Evnerex1Form
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(767, 552);
      this.Name = "Evnerex1Form";
      this.Text = "Evnerex1Form";
      this.ResumeLayout(false);
      }
    #endregion

    }//class Evnerex1Form: FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
  }//namespace
