/*
 * Runs the EPP_PO report as a docked form. Each new report gets its own data set and table tab.
 * Parameter-panel changes are pushed into the active table, and a table's Generate event is routed
 * back to the base generation logic. Result codes raised by the data set are shown as warnings on
 * the UI thread. When a report is finished, its header is filled with period dates, odometer
 * readings and an optional taxpayer signature.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.CommonComp;
using Torlafen.Reports;
using Torlafen.ResData.Properties;
using Torlafen.Kernel;
using Torlafen.Plugins;
using System.Drawing;

namespace Torlafen.UserReports
{
  public partial class EppPoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
  {
    /// <summary>
    /// Static, so every instance of the form reads and writes the same FormInfo through Info.
    /// </summary>
    private static FormInfo mFormInfo;
    private DevComponents.DotNetBar.ButtonItem mBtnSetDesc;
    /// <summary>
    /// Lets ShowRCMessage call itself again on the UI thread when it is raised from another thread.
    /// </summary>
    private delegate void ShowRC(VatResultCodes rc);

    /// <summary>
    /// Hides the New toolbar button and shows the auto-generation button instead.
    /// </summary>
    public EppPoForm()
      : base("EPP_PO")
    {
      InitializeComponent();
      Localize();
      Icon = Resources.VAT161;

      ButtonsMask &= ~EToolbarItems.BtnNew;
      BItemAutoGen.Visible = true;
      BItemAutoGen.Click += new EventHandler(BItemAutoGen_Click);
    }

    public void Localize()
    {
      if (LC.Localizer != null) Text = LC.Localizer["Analysis.EppPoForm"];
    }

    public FormInfo Info
    {
      get { return mFormInfo; }
      set { mFormInfo = value; }
    }

    public Icon FormIcon
    {
      get { return Icon; }
    }

    public Dictionary<EFormImage, Image> FormImages
    {
      get { return null; }
    }

    /// <summary>
    /// The set-description button starts disabled and is enabled by CreateNewDocument once a table
    /// exists.
    /// </summary>
    public bool InitContent()
    {
      ParamPanel = new EppPoParams();
      EppPoParams parms = ParamPanel as EppPoParams;
      if (parms != null)
      {
        parms.ConfigChanged += par_ConfigChanged;
      }

      mBtnSetDesc = InsertToolBarBtn(10,
        "BtnSetDesc",
        LC.Localizer["UserReports.LabelSetEventDesc"],
        true,
        true,
        Resources.Edit16,
        DevComponents.DotNetBar.eButtonStyle.ImageAndText);
      mBtnSetDesc.Enabled = false;
      mBtnSetDesc.Click += OnBtnSetDescClick;

      return base.InitContent();
    }

    /// <summary>
    /// Does nothing until the active report has a table view; the table then re-applies the changed
    /// parameters itself.
    /// </summary>
    private void par_ConfigChanged(object sender, EppPoParams.ConfigChangedEventArgs e)
    {
      if (ActRepData != null && ActRepData.TableView != null)
      {
        (ActRepData.TableView as EppPoTable).UpdateParams(e.Params);
      }
    }

    /// <summary>
    /// Order matters here: the report is added to Reports before its Index is taken from LastIndex,
    /// and it becomes active before its document is created.
    /// </summary>
    protected override void OnNewReport(object sender, EventArgs e)
    {
      ReportElements ve = new ReportElements();
      ve.DataSet = new EppPoDataSet();
      ve.DataSet.Caption = Symbol;
      ve.DataSet.Symbol = Symbol;
      ve.DataSet.Title = null;
      Reports.Add(ve);
      ve.Index = LastIndex;
      ActRepData = ve;
      CreateNewDocument(ve);
      ParamPanel.SetDefaultDates(ve.DataSet.Symbol);
      ReportStatus.LabelCodeName.Text = ve.DataSet.Symbol;
      base.OnNewReport(sender, e);
    }

    /// <summary>
    /// The tab title ends with the report index; for index 2 it reads as the localized table
    /// caption followed by " 2".
    /// </summary>
    protected override void CreateNewDocument(ReportElements rep)
    {
      EppPoTable t = new EppPoTable(this);
      t.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
      t.ReportData = (EppPoDataSet)rep.DataSet;
      // The data set may raise this event off the UI thread, which is why ShowRCMessage marshals
      // through Invoke.
      t.ReportData.VatReportGenerated += (s, e) => { ShowRCMessage(e.RC); };
      t.InitContent();
      t.Generate += (s, ea) => { NewGenerate(s, ea); };

      rep.TableView = t;
      t.Show(DocPanel);
      mBtnSetDesc.Enabled = true;
    }

    private void NewGenerate(object s, EventArgs ea)
    {
      base.OnGenerateReport(s, ea);
    }

    /// <summary>
    /// Print and export buttons are re-enabled whenever RowsFetched is zero or more, so an empty
    /// result still enables them.
    /// </summary>
    protected override void StopGenerate(bool successful)
    {
      base.StopGenerate(successful);
      if (ActRepData != null && ActRepData.DataSet.RowsFetched >= 0) EnablePEBtns(true);
    }

    /// <summary>
    /// Only the two listed codes produce a warning box; every other code is ignored.
    /// </summary>
    private void ShowRCMessage(VatResultCodes rc)
    {
      if (InvokeRequired)
      {
        Invoke(new ShowRC(ShowRCMessage), new object[] { rc });
        return;
      }
      switch (rc)
      {
        case VatResultCodes.RoutesLenSeparationError:
          TorlafenMessageBox.Show("Modyfikowane długości tras, synchronizacje licznika oraz filtr długości wykluczają się wzajemnie w podanym okresie czasu.", LC.Localizer["UserReports.EPP_PO_Label"],
            MessageBoxButtons.OK, MessageBoxIconA.Warning);
          break;
        case VatResultCodes.CounterSynchNegative:
          TorlafenMessageBox.Show("Niepoprawna synchronizacja stanu licznika", LC.Localizer["UserReports.EPP_PO_Label"],
            MessageBoxButtons.OK, MessageBoxIconA.Warning);
          break;
      }
    }

    protected override void OnGenerateReport(object sender, EventArgs e)
    {
      base.OnGenerateReport(sender, e);
    }

    /// <summary>
    /// The export table is prepared before the header is built. A missing EPP date or odometer
    /// value becomes an empty string. Dates are shown in local time as yyyy-MM-dd, and odometers
    /// get one decimal plus "km", so 1234.56 becomes 1234.6 (using the current culture's decimal
    /// mark) followed by km.
    /// </summary>
    protected override RepViewHeader FillActiveRepHead(ReportElements repData)
    {
      EppPoParamsObj parm = repData.DataSet.Parameters as EppPoParamsObj;
      EppPoDataSet ds = repData.DataSet as EppPoDataSet;

      (repData.TableView as EppPoTable).SetupExportTable();

      RepViewHeader result = new RepViewHeader(repData, LC.Localizer["Common.LabVehicle"] + ": " + parm.VehicleName, false);

      if (parm.EppStart.HasValue)
        result.OtherParams.Add("EppStart", parm.EppStart.Value.ToLocalTime().ToString("yyyy-MM-dd"));
      else
        result.OtherParams.Add("EppStart", string.Empty);

      if (parm.EppStop.HasValue)
        result.OtherParams.Add("EppStop", parm.EppStop.Value.ToLocalTime().ToString("yyyy-MM-dd"));
      else
        result.OtherParams.Add("EppStop", string.Empty);

      if (ds.OdometerEppStart.HasValue)
        result.OtherParams.Add("EppOdometerStart", ds.OdometerEppStart.Value.ToString("F1") + "km");
      else
        result.OtherParams.Add("EppOdometerStart", string.Empty);

      if (ds.OdometerEppStop.HasValue)
        result.OtherParams.Add("EppOdometerStop", ds.OdometerEppStop.Value.ToString("F1") + "km");
      else
        result.OtherParams.Add("EppOdometerStop", string.Empty);

      result.OtherParams.Add("PeriodStart", parm.ReportStartDate.ToLocalTime().ToString("yyyy-MM-dd"));
      result.OtherParams.Add("PeriodStop", parm.ReportStopDate.ToLocalTime().ToString("yyyy-MM-dd"));
      result.OtherParams.Add("PeriodOdometerStart", ds.OdometerStart.ToString("F1") + "km");
      result.OtherParams.Add("PeriodOdometerStop", ds.OdometerStop.ToString("F1") + "km");

      // info o zalogowanym użytkowniku dla nowej wersji wydruku EPP-PO
      string tpSign = string.Empty;
      string tpInfo = string.Empty;
      // The signature is filled only when the option is set and a user is logged in (IdUser above
      // 0). Trim removes the stray space when the first name or last name is empty.
      if (parm.PutLogedUserNameToTaxpayerSign && AGS.Glob.User.IdUser > 0)
      {
        tpSign = string.Format("{0} {1}", AGS.Glob.User.Name, AGS.Glob.User.LastName).Trim();
        tpInfo = LC.Localizer["UserReports.EPP_PO_TaxpayerSignInfo"];
      }
      result.OtherParams.Add("TaxpayerSign", tpSign);
      result.OtherParams.Add("TaxpayerSignInfo", tpInfo);

      return result;
    }

    /// <summary>
    /// Passes the click on to the active table, and returns silently if there is no table or it is
    /// not an EppPoTable.
    /// </summary>
    private void OnBtnSetDescClick(object sender, EventArgs e)
    {
      ReportElements re = GetActiveRepData();
      if (re.TableView == null) return;
      EppPoTable tbl = re.TableView as EppPoTable;
      if (tbl == null) return;
      tbl.OnSetDescriptionClick(sender, e);
    }

    /// <summary>
    /// Only works with EppPoParamsObj parameters, which are handed to the dialog in serialized
    /// form; a confirmation message is shown only after OK.
    /// </summary>
    private void BItemAutoGen_Click(object sender, EventArgs e)
    {
      if (!(ParamPanel.Parameters is EppPoParamsObj parms)) return;
      FormAutoGenParams f = new FormAutoGenParams(parms.Serialize(), Symbol);
      if (f.ShowDialog() == DialogResult.OK) AutoRepParams.AddedRepMessageBox(f.AutoRepParams);
    }

    private void BItemHelp_Click(object sender, EventArgs e)
    {
      AGS.ShowHelp(this, "EPP_PO");
    }
  }
}
