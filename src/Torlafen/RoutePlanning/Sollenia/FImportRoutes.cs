/*
 * Runs a five-page import wizard dialog: a source page reads raw rows, a filter page builds an
 * ImportFilter, a preview page turns them into records, and a route page builds routes from those
 * records. Each page's Tag holds its step index, and the Next, Back, Cancel and Finish handlers
 * branch on that index to validate the page being left. The row list and the filter are created
 * once and shared by reference with the canvases in InitContent. After the dialog closes with OK,
 * the caller reads ImportTime and ImportRoutes.
 */
using Torlafen.LangTools;
using Torlafen.ResData.Properties;
using DevComponents.DotNetBar;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;

namespace Torlafen.RoutePlanning.Sollenia
{
  internal partial class FImportRoutes : Form, ILocalizable
  {
    /// <summary>
    /// Dispose checks this for null before disposing it.
    /// </summary>
    private System.ComponentModel.IContainer components = (IContainer) null;
    private Wizard WizardImport;
    private WizardPage WelcomePage;
    private Label LabelWelcome;
    private Label LabelDesc;
    private Label LabelNextInfo;
    private WizardPage SourcePage;
    private ImportSourceCanv SourceCanv;
    private WizardPage FilterPage;
    private ImportFilterCanv FilterCanv;
    private WizardPage PreviewPage;
    private PrivibexImportPreviewCanv ViewCanv;
    private WizardPage RoutePage;
    private ImportRoutesCanv RoutesCanv;
    /// <summary>
    /// FilterCanv and ViewCanv get this same list instance in InitContent, so assigning a new list
    /// here later would leave them holding the old one.
    /// </summary>
    private List<List<string>> mValues = new List<List<string>>();
    /// <summary>
    /// Filled by FilterCanv.CheckFilter on step 2, then read by ViewCanv and by
    /// SourceCanv.SaveChanges on step 3.
    /// </summary>
    private ImportFilter mFilter = new ImportFilter();
    private List<ImportRecord> mRecords = new List<ImportRecord>();

    /// <summary>
    /// InitializeComponent must run first, because the calls after it set properties on the
    /// controls it creates.
    /// </summary>
    public FImportRoutes()
    {
      this.InitializeComponent();
      this.Localize();
      this.ChangeSkin();
      this.InitContent();
    }

    public void Localize()
    {
      // Without a localizer, the placeholder texts set in InitializeComponent stay on screen.
      if (Torlafen.LangTools.LC.Localizer == null)
        return;
      this.Text = Torlafen.LangTools.LC.Localizer["RoutePlan.FImportRoutesTitle"];
      this.WizardImport.BackButtonText = Torlafen.LangTools.LC.Localizer["Common.BackButtonText"];
      this.WizardImport.NextButtonText = Torlafen.LangTools.LC.Localizer["Common.NextButtonText"];
      this.WizardImport.FinishButtonText = Torlafen.LangTools.LC.Localizer["Common.Button_Save"];
      this.WizardImport.CancelButtonText = Torlafen.LangTools.LC.Localizer["Common.Button_Cancel"];
      this.WizardImport.HelpButtonText = Torlafen.LangTools.LC.Localizer["Common.Button_Help"];
      this.LabelWelcome.Text = Torlafen.LangTools.LC.Localizer["RoutePlan.ImportRouteWelcome"];
      this.LabelDesc.Text = Torlafen.LangTools.LC.Localizer["RoutePlan.ImportRouteDesc"];
      this.LabelNextInfo.Text = Torlafen.LangTools.LC.Localizer["CardFiles.LabelWizardNext"];
      this.SourcePage.PageTitle = Torlafen.LangTools.LC.Localizer["RoutePlan.SourcePageTitle"];
      this.SourcePage.PageDescription = Torlafen.LangTools.LC.Localizer["RoutePlan.SourcePageDesc"];
      this.FilterPage.PageTitle = Torlafen.LangTools.LC.Localizer["RoutePlan.FilterPageTitle"];
      this.FilterPage.PageDescription = Torlafen.LangTools.LC.Localizer["RoutePlan.FilterPageDesc"];
      this.PreviewPage.PageTitle = Torlafen.LangTools.LC.Localizer["RoutePlan.PreviewPageTitle"];
      this.PreviewPage.PageDescription = Torlafen.LangTools.LC.Localizer["RoutePlan.PreviewPageDesc"];
      this.RoutePage.PageTitle = Torlafen.LangTools.LC.Localizer["RoutePlan.RoutePageTitle"];
      this.RoutePage.PageDescription = Torlafen.LangTools.LC.Localizer["RoutePlan.RoutePageDesc"];
    }

    private void ChangeSkin()
    {
      this.WizardImport.FooterStyle.BackgroundImage = (Image) Resources.LogoTTsm32_10;
      this.WizardImport.FooterStyle.BackgroundImagePosition = eStyleBackgroundImage.TopLeft;
      this.WizardImport.HeaderStyle.BackgroundImage = (Image) Resources.WizDes01;
      this.WizardImport.HeaderStyle.BackgroundImagePosition = eStyleBackgroundImage.Tile;
      this.WizardImport.HeaderImage = (Image) Torlafen.RoutePlanning.Properties.Resources.kreator_trasowki_mini;
    }

    public void InitContent()
    {
      // The handlers cast these tags to int, and step 4 marks the route page, which gets special
      // handling.
      this.WelcomePage.Tag = (object) 0;
      this.SourcePage.Tag = (object) 1;
      this.FilterPage.Tag = (object) 2;
      this.PreviewPage.Tag = (object) 3;
      this.RoutePage.Tag = (object) 4;
      // Gives the filter and preview canvases the shared row list and filter before any page reads
      // them.
      this.SourceCanv.Init();
      this.FilterCanv.ImportValues = this.mValues;
      this.ViewCanv.ImportValues = this.mValues;
      this.ViewCanv.ImportFilter = this.mFilter;
    }

    private void OnBtnCancelClick(object sender, CancelEventArgs e)
    {
      // On the route page, routing must stop first; if StopRouting returns false, the dialog stays
      // open and no confirmation is shown.
      if (this.WizardImport.SelectedPage.Tag != null && (int) this.WizardImport.SelectedPage.Tag == 4 && !this.RoutesCanv.StopRouting())
        return;
      if (TorlafenMessageBox.Show(Torlafen.LangTools.LC.Localizer["CardFiles.MsgCancelWizard"], Torlafen.LangTools.LC.Localizer["CardFiles.msgTitleCancelWizard"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) != DialogResult.Yes)
        return;
      this.Close();
    }

    private void OnBtnFinishClick(object sender, CancelEventArgs e)
    {
      // Finish acts only on the route page; Save is skipped when Check fails, and OK is set only
      // when both succeed.
      if (this.WizardImport.SelectedPage.Tag == null || (int) this.WizardImport.SelectedPage.Tag != 4 || !this.RoutesCanv.Check() || !this.RoutesCanv.Save())
        return;
      this.DialogResult = DialogResult.OK;
      this.Close();
    }

    private void OnBtnBackClick(object sender, CancelEventArgs e)
    {
      // Leaving the route page backwards is blocked when routing cannot be stopped; other pages go
      // back freely.
      if (this.WizardImport.SelectedPage.Tag == null || (int) this.WizardImport.SelectedPage.Tag != 4 || this.RoutesCanv.StopRouting())
        return;
      e.Cancel = true;
    }

    private void OnBtnNextClick(object sender, CancelEventArgs e)
    {
      // A page without a Tag is left with no checks.
      if (this.WizardImport.SelectedPage.Tag == null)
        return;
      switch ((int) this.WizardImport.SelectedPage.Tag)
      {
        case 1:
          // A failed read keeps the wizard on this page. FilterCanv is re-initialised only when
          // the file changed, so moving back and forth keeps the filter settings, and the flag is
          // cleared so the next pass does not re-initialise it.
          if (!this.SourceCanv.ReadData(this.mValues))
          {
            e.Cancel = true;
            break;
          }
          else
          {
            if (!this.SourceCanv.FileChanged)
              break;
            this.FilterCanv.Init();
            this.SourceCanv.FileChanged = false;
            break;
          }
        case 2:
          // Same pattern as step 1: an invalid filter blocks moving on, and the preview is rebuilt
          // only when the filter changed.
          if (!this.FilterCanv.CheckFilter(this.mFilter))
          {
            e.Cancel = true;
            break;
          }
          else
          {
            if (!this.FilterCanv.FilterChanged)
              break;
            this.ViewCanv.Init();
            this.FilterCanv.FilterChanged = false;
            break;
          }
        case 3:
          // Three checks run in order, and the first failure cancels the move. The route page is
          // initialised only after SaveChanges has stored the filter and the preview records.
          if (!this.ViewCanv.Check())
          {
            e.Cancel = true;
            break;
          }
          else if (!this.ViewCanv.LocalizeClients())
          {
            e.Cancel = true;
            break;
          }
          else if (!this.SourceCanv.SaveChanges(this.mFilter, this.ViewCanv.Records))
          {
            e.Cancel = true;
            break;
          }
          else
          {
            this.RoutesCanv.Init(this.ViewCanv.ImportFrom, this.ViewCanv.Records);
            break;
          }
        default:
          break;
      }
    }

    /// <summary>
    /// The import date comes from the preview canvas.
    /// </summary>
    public DateTime ImportTime
    {
      get
      {
        return this.ViewCanv.ImportFrom;
      }
    }

    /// <summary>
    /// Routes built on the last page; read them after the dialog returns OK.
    /// </summary>
    public List<BasePlanRoute> ImportRoutes
    {
      get
      {
        return this.RoutesCanv.ImportRoutes;
      }
    }
  }
}
