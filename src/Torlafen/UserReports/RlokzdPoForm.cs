/*
 * Defines a dockable report window for the RLOKZD_PO report, with its parameter panel, header,
 * table view and plugin details. Each new report gets a RlokzdPoDataSet, is registered in Reports,
 * and is shown in a table tab inside DocPanel.
 */
#region Using directives

using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.UserReports.Properties;

#endregion Using directives

namespace Torlafen.UserReports
{
  public partial class RlokzdPoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
  {
    #region Instance fields
    /// <summary>
    /// Static, so every instance of this form shares the same plugin info.
    /// </summary>
    static FormInfo mFormInfo = null;
    #endregion

    #region Constructors
    /// <summary>
    /// The string passed to the base constructor is this report's symbol.
    /// </summary>
    public RlokzdPoForm() : base("RLOKZD_PO")
    {
      InitializeComponent();

      this.Icon = Resources.Report;

      Localize();

      ButtonsMask = (FBaseDockReport.EToolbarItems)0xFFFB;
    }

    #endregion

    #region Instance methods

    public override bool InitContent()
    {
      // The parameter panel is assigned before base.InitContent runs.
      ParamPanel = new RlokzdPoParams();
      return base.InitContent();
    }

    public override void Localize()
    {
      base.Localize();

      if (LC.Localizer != null)
        this.Text = LC.Localizer["StdReports.RlokzdPoForm"];
    }

    #endregion

    #region Overrided methods

    protected override void OnNewReport(object sender, System.EventArgs e)
    {
      ReportElements repData = new ReportElements();

      repData.DataSet = new RlokzdPoDataSet();

      repData.DataSet.Caption = Symbol;
      repData.DataSet.Symbol = Symbol;
      repData.DataSet.Title = null;

      // Index is set after Add, and before CreateNewDocument uses it in the tab caption.
      Reports.Add(repData);
      repData.Index = LastIndex;
      ActRepData = repData;

      CreateNewDocument(repData);

      // Default dates are set by symbol after the document exists.
      ParamPanel.SetDefaultDates(repData.DataSet.Symbol);

      ReportStatus.LabelCodeName.Text = repData.DataSet.Symbol;

      base.OnNewReport(sender, e);
    }

    protected override RepViewHeader FillActiveRepHead(ReportElements repData)
    {
      RlokzdPoParamsObj param = repData.DataSet.Parameters as RlokzdPoParamsObj;
      // The header reads VehicleName from the data set's parameters.
      return new RepViewHeader(repData, LC.Localizer["StdReports.Vehicle__"] + param.VehicleName, true);
    }

    protected override void CreateNewDocument(ReportElements rep)
    {
      RlokzdPoTable docView = new RlokzdPoTable(this);
      docView.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);

      docView.ReportData = (RlokzdPoDataSet)rep.DataSet;

      docView.InitContent();

      rep.TableView = docView;
      docView.Show(DocPanel);
    }

    /// <summary>
    /// This report has no chart view.
    /// </summary>
    protected override void CreateNewChart(ReportElements rep)
    {}
    #endregion

    #region Properties
    #endregion

    #region IFormPlugin Members
    public FormInfo Info
    {
      get { return mFormInfo; }
      set { mFormInfo = value; }
    }

    public Icon FormIcon
    {
      get { return (base.Icon); }
    }

    /// <summary>
    /// No extra images are given for this form.
    /// </summary>
    public Dictionary<EFormImage, Image> FormImages
    { get { return null; } }
    #endregion
  }
}
