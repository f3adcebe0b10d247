/*
 * A five-page import wizard: the source page reads file rows into a shared list, the filter page
 * fills a shared filter, and the preview page builds records from both. The finish page shows
 * those records, and Finish saves them to the database. InitContent hands the same mValues list
 * and mFilter object to the page canvases. Each page's Next check therefore has to fill those
 * instances in place, because the form never reassigns them. The constructor must call
 * InitializeComponent first, because the other setup steps use controls that only exist after it
 * runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using DevComponents.DotNetBar;


namespace Torlafen.RoutePlanning.Privibex
{
//   <summary>
//   Формочка для импорта заявок
//   </summary>
  public class FImportOrders : Form, ILocalizable
  {
    #region Поля и конструктор приложения

    //Контейнер для объектов
    private IContainer components;

    //Список строк, полученных из файла
    private List<List<String>> mValues = new List<List<String>>();

    //Фильтр импорта
    private ImportFilter mFilter = new ImportFilter();

    //Записи для импорта
    private List<BaseImportRecord> mRecords = new List<BaseImportRecord>();

    //Конструктор приложения
    public FImportOrders()
    {
      // The order matters: Localize, ChangeSkin and InitContent all touch designer controls that
      // are created here.
      this.InitializeComponent();
      this.Localize();
      this.ChangeSkin();
      this.InitContent();
    }

    #endregion

    #region Локализация и скин

    //  <summary>
    //  Локализация
    //  </summary>
    public void Localize()
    {
      // With no localizer, the designer's placeholder texts stay visible. The method is public, so
      // calling it again re-applies the current language.
      if (LC.Localizer != null)
      {
        // Общее
        this.Text = LC.Localizer["RoutePlan.Privibex_FImportTitle"];
        // Визард
        this.WizardImport.BackButtonText = LC.Localizer["Common.BackButtonText"];
        // The Finish button is labelled as a save, since pressing it writes the records to the
        // database.
        this.WizardImport.NextButtonText = LC.Localizer["Common.NextButtonText"];
        this.WizardImport.FinishButtonText = LC.Localizer["Common.Button_Save"];
        this.WizardImport.CancelButtonText = LC.Localizer["Common.Button_Cancel"];
        this.WizardImport.HelpButtonText = LC.Localizer["Common.Button_Help"];
        //Стартовая страница
        this.LabelWelcome.Text = LC.Localizer["RoutePlan.Privibex_ImportWelcome"];
        this.LabelDesc.Text = LC.Localizer["RoutePlan.Privibex_ImportDesc"];
        this.LabelNextInfo.Text = LC.Localizer["CardFiles.LabelWizardNext"];
        //Страница выбора источника
        this.SourcePage.PageTitle = LC.Localizer["RoutePlan.SourcePageTitle"];
        this.SourcePage.PageDescription = LC.Localizer["RoutePlan.Privibex_SourcePageDesc"];
        //Страница выбора фильтра
        this.FilterPage.PageTitle = LC.Localizer["RoutePlan.FilterPageTitle"];
        this.FilterPage.PageDescription = LC.Localizer["RoutePlan.FilterPageDesc"];
        //Страница предварительного просмотра
        this.PreviewPage.PageTitle = LC.Localizer["RoutePlan.PreviewPageTitle"];
        this.PreviewPage.PageDescription = LC.Localizer["RoutePlan.PreviewPageDesc"];
        //Страница завершения
        this.FinishPage.PageTitle = LC.Localizer["RoutePlan.Privibex_FinishPageTitle"];
        this.FinishPage.PageDescription = LC.Localizer["RoutePlan.Privibex_FinishPageDesc"];
      }
    }

    //  <summary>
    //  Смена скина визарда
    //  </summary>
    private void ChangeSkin()
    {
      // Runs after InitializeComponent, so these images replace whatever header and footer styling
      // the designer set.
      this.WizardImport.FooterStyle.BackgroundImage = Torlafen.ResData.Properties.Resources.LogoTTsm32_10;
      this.WizardImport.FooterStyle.BackgroundImagePosition = eStyleBackgroundImage.TopLeft;
      this.WizardImport.HeaderStyle.BackgroundImage = Torlafen.ResData.Properties.Resources.WizDes01;
      this.WizardImport.HeaderStyle.BackgroundImagePosition = eStyleBackgroundImage.Tile;
      this.WizardImport.HeaderImage = Torlafen.RoutePlanning.Properties.Resources.kreator_trasowki_mini;
    }

    #endregion

    #region Инициализация формы

    // <summary>
    // Инициализация формы
    // </summary>
    public void InitContent()
    {
      //Инициирую теги страниц, упрощает обработку данных в формочке
      this.WelcomePage.Tag = 0;
      // The tags 0 to 4 follow the order of the pages in WizardPages and are what OnBtnNextClick
      // and OnBtnFinishClick switch on. If pages are reordered, these numbers must change with
      // them.
      this.SourcePage.Tag = 1;
      this.FilterPage.Tag = 2;
      this.PreviewPage.Tag = 3;
      this.FinishPage.Tag = 4;
      //Инициирую содержимое страниц
      this.SourceCanv.Init();
      // The filter and preview canvases get references to the same list and filter, not copies.
      // Rows read on the source page and settings checked on the filter page reach them without
      // being passed again.
      this.FilterCanv.ImportValues = this.mValues;
      this.PreviewCanv.ImportValues = this.mValues;
      this.PreviewCanv.ImportFilter = this.mFilter;
    }

    #endregion

    #region События страниц

    //  <summary>
    //  Обработка нажатия на кнопку Отмена(Cancel)
    //  </summary>
    private void OnBtnCancelClick(object sender, CancelEventArgs e)
    {
      if (TorlafenMessageBox.Show(
                LC.Localizer["CardFiles.MsgCancelWizard"],
                LC.Localizer["CardFiles.msgTitleCancelWizard"],
                MessageBoxButtons.YesNo,
                MessageBoxIconA.Question) == DialogResult.No)
      {
        // Setting Cancel keeps the wizard open when the user answers No.
        e.Cancel = true;
      }//if (TorlafenMessageBox.Show(
    }//OnBtnCancelClick

    //  <summary>
    //  Обработка нажатия на кнопку сохранить(Save)
    //  </summary>
    private void OnBtnFinishClick(object sender, CancelEventArgs e)
    {
      if (this.WizardImport.SelectedPage.Tag == null)
      {
        return;
      }//if (this.WizardImport.SelectedPage.Tag == null)
      // Tag holds a boxed int from InitContent, so this unboxing cast works. Saving happens only
      // from the finish page, tag 4.
      if ((int)(this.WizardImport.SelectedPage.Tag) != 4)
      {
        return;
      }//if (((int)(this.WizardImport.SelectedPage.Tag) != 4
      //Сохраняем данные в общую таблицу
      this.SaveAllDb();
      //Успішное завершення
      this.DialogResult = DialogResult.OK;
      // The dialog result is set before closing so the caller can see the import finished.
      this.Close();
    }//OnBtnFinishClick

    //  <summary>
    //  Обработка нажатия на кнопку Вперед(Next)
    //  </summary>
    private void OnBtnNextClick(object sender, CancelEventArgs e)
    {
      //Проверка на всякий случай
      if (this.WizardImport.SelectedPage.Tag == null)
      {
        return;
      }//if (this.WizardImport.SelectedPage.Tag == null)
      // Setting e.Cancel in any case keeps the wizard on the current page. The welcome page (tag
      // 0) needs no check and falls through.
      switch ((int)(this.WizardImport.SelectedPage.Tag))
      {
        case 1:
          // ReadData fills mValues in place. If it returns false, the user stays on the source
          // page.
          if (!this.SourceCanv.ReadData(this.mValues))
          {
            e.Cancel = true;
            return;
          }
          // The filter page is reset only when a different file was read. Stepping back and
          // forward without changing the file keeps the user's filter choices; the flag is then
          // cleared.
          if (this.SourceCanv.FileChanged)
          {
            this.FilterCanv.Init();
            this.SourceCanv.FileChanged = false;
          }
          break;
        case 2:
          // CheckFilter writes into the shared mFilter and blocks moving on if the filter is not
          // valid.
          if (!this.FilterCanv.CheckFilter(this.mFilter))
          {
            e.Cancel = true;
            return;
          }
          // As with the file, the preview is rebuilt only when the filter changed since the last
          // pass.
          if (this.FilterCanv.FilterChanged)
          {
            this.PreviewCanv.Init();
            this.FilterCanv.FilterChanged = false;
          }
          break;
        case 3:
          // Если не все объекты были локализированы
          if (!this.PreviewCanv.Localized)
          {
            // Clients that are not yet localized get resolved here, and the user stays on the
            // preview page. They must press Next again, when Localized is checked once more.
            this.PreviewCanv.LocalizeClients();
            e.Cancel = true;
            return;
          }
          if (!this.PreviewCanv.CheckBeforImport())
          {
            e.Cancel = true;
            return;
          }
          // The preview's record list becomes what the finish page shows and what SaveAllDb later
          // saves.
          this.mRecords = this.PreviewCanv.Records;
          this.FinishCanv.Init(this.mRecords);
          break;
      }//switch ((int)(this.WizardImport.SelectedPage.Tag))
    }//OnBtnNextClick

    #endregion

    #region Взаимодействие с бд

    //  <summary>
    //  Сохранение данных в бд
    //  </summary>
    private bool SaveAllDb()
    {
      // Если записей нет
      if (this.mRecords == null)
      {
        // A null list ends the save without any message; the caller does not look at the returned
        // value.
        return false;
      }//if (this.mRecords == null)
      PrivibexSaveDb saveDbClient = new PrivibexSaveDb();
      int errorCount;
      String errorDesc;
      // SaveAllRecord reports how many records failed and a description through out parameters.
      // The count goes into the {0} placeholder of either message, and the description into {1} of
      // the error message.
      if (saveDbClient.SaveAllRecord(this.mRecords, out errorCount, out errorDesc))
      {
        TorlafenMessageBox.Show(
          string.Format(LC.Localizer["RoutePlan.EIRFinishImport"], errorCount),
          LC.Localizer["Messages.Info"],
          MessageBoxButtons.OK,
          MessageBoxIconA.Info);
        return true;
      }
      else
      {
        TorlafenMessageBox.Show(
          String.Format(LC.Localizer["RoutePlan.EIRFinishImportError"], errorCount, errorDesc),
          LC.Localizer["Messages.Error"],
          MessageBoxButtons.OK,
          MessageBoxIconA.Error);
        return true;
      }
    }//SaveAllDb
    
    #endregion

    #region InitializeComponent()

    // <summary>
    //  Выполняет определяемые приложением задачи, связанные с удалением,
    //  высвобождением или сбросом неуправляемых ресурсов.
    // </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      // Run the base cleanup in every case, after the designer components are released.
      base.Dispose(disposing);
    }

    // <summary>
    //  Требуемый метод для поддержки конструктора — не изменяйте 
    //  содержимое этого метода с помощью редактора кода.
    // </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources =
        new System.ComponentModel.ComponentResourceManager(typeof(FImportOrders));
      this.WelcomePage = new DevComponents.DotNetBar.WizardPage();
      this.LabelWelcome = new System.Windows.Forms.Label();
      this.LabelDesc = new System.Windows.Forms.Label();
      this.LabelNextInfo = new System.Windows.Forms.Label();
      this.WizardImport = new DevComponents.DotNetBar.Wizard();
      this.SourcePage = new DevComponents.DotNetBar.WizardPage();
      this.SourceCanv = new Torlafen.RoutePlanning.Privibex.PrivibexImportSourceCanv();
      this.FilterPage = new DevComponents.DotNetBar.WizardPage();
      this.FilterCanv = new Torlafen.RoutePlanning.Privibex.PrivibexImportFilterCanv();
      this.PreviewPage = new DevComponents.DotNetBar.WizardPage();
      this.PreviewCanv = new Torlafen.RoutePlanning.Privibex.PrivibexImportPreviewCanv();
      this.FinishPage = new DevComponents.DotNetBar.WizardPage();
      this.FinishCanv = new Torlafen.RoutePlanning.Privibex.PrivibexImportFinishCanv();
      this.WelcomePage.SuspendLayout();
      this.WizardImport.SuspendLayout();
      this.SourcePage.SuspendLayout();
      this.FilterPage.SuspendLayout();
      this.PreviewPage.SuspendLayout();
      this.FinishPage.SuspendLayout();
      this.SuspendLayout();
      // WelcomePage
      this.WelcomePage.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.WelcomePage.BackColor = System.Drawing.Color.White;
      this.WelcomePage.Controls.Add(this.LabelWelcome);
      this.WelcomePage.Controls.Add(this.LabelDesc);
      this.WelcomePage.Controls.Add(this.LabelNextInfo);
      this.WelcomePage.InteriorPage = false;
      this.WelcomePage.Location = new System.Drawing.Point(0, 0);
      this.WelcomePage.Name = "WelcomePage";
      this.WelcomePage.Size = new System.Drawing.Size(966, 513);
      this.WelcomePage.Style.BackColor = System.Drawing.Color.White;
      this.WelcomePage.Style.BackgroundImage = ((System.Drawing.Image) (resources.GetObject("WelcomePage.Style.BackgroundImage")));
      this.WelcomePage.Style.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.TopLeft;
      this.WelcomePage.Style.Class = "";
      this.WelcomePage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.WelcomePage.StyleMouseDown.Class = "";
      this.WelcomePage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.WelcomePage.StyleMouseOver.Class = "";
      this.WelcomePage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.WelcomePage.TabIndex = 7;
      // LabelWelcome
      this.LabelWelcome.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.LabelWelcome.BackColor = System.Drawing.Color.Transparent;
      this.LabelWelcome.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F);
      this.LabelWelcome.Location = new System.Drawing.Point(210, 18);
      this.LabelWelcome.Name = "LabelWelcome";
      this.LabelWelcome.Size = new System.Drawing.Size(742, 66);
      this.LabelWelcome.TabIndex = 0;
      this.LabelWelcome.Text = "Welcome to the <Wizard Name> Wizard";
      // LabelDesc
      this.LabelDesc.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.LabelDesc.BackColor = System.Drawing.Color.Transparent;
      this.LabelDesc.Location = new System.Drawing.Point(210, 100);
      this.LabelDesc.Name = "LabelDesc";
      this.LabelDesc.Size = new System.Drawing.Size(741, 381);
      this.LabelDesc.TabIndex = 1;
      this.LabelDesc.Text = "This wizard will guide you through the <Enter Process Name>.\r\n\r\n<Enter brief desc" +
          "ription of the process wizard is covering.>";
      // LabelNextInfo
      this.LabelNextInfo.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.LabelNextInfo.BackColor = System.Drawing.Color.Transparent;
      this.LabelNextInfo.Location = new System.Drawing.Point(210, 490);
      this.LabelNextInfo.Name = "LabelNextInfo";
      this.LabelNextInfo.Size = new System.Drawing.Size(120, 13);
      this.LabelNextInfo.TabIndex = 2;
      this.LabelNextInfo.Text = "To continue, click Next.";
      // WizardImport
      this.WizardImport.Cursor = System.Windows.Forms.Cursors.Default;
      this.WizardImport.Dock = System.Windows.Forms.DockStyle.Fill;
      this.WizardImport.FinishButtonTabIndex = 3;
      this.WizardImport.FooterStyle.BackColor = System.Drawing.SystemColors.Control;
      this.WizardImport.FooterStyle.BackColorGradientAngle = 90;
      this.WizardImport.FooterStyle.BorderBottomWidth = 1;
      this.WizardImport.FooterStyle.BorderColor = System.Drawing.SystemColors.Control;
      this.WizardImport.FooterStyle.BorderLeftWidth = 1;
      this.WizardImport.FooterStyle.BorderRightWidth = 1;
      this.WizardImport.FooterStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.None;
      this.WizardImport.FooterStyle.BorderTopColor = System.Drawing.SystemColors.Control;
      this.WizardImport.FooterStyle.BorderTopWidth = 1;
      this.WizardImport.FooterStyle.Class = "";
      this.WizardImport.FooterStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.WizardImport.FooterStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
      this.WizardImport.FooterStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
      this.WizardImport.HeaderCaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
      this.WizardImport.HeaderStyle.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (255)))), ((int) (((byte) (255)))), ((int) (((byte) (255)))));
      this.WizardImport.HeaderStyle.BackColorGradientAngle = 90;
      this.WizardImport.HeaderStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.None;
      this.WizardImport.HeaderStyle.BorderBottomWidth = 1;
      this.WizardImport.HeaderStyle.BorderColor = System.Drawing.SystemColors.Control;
      this.WizardImport.HeaderStyle.BorderLeftWidth = 1;
      this.WizardImport.HeaderStyle.BorderRightWidth = 1;
      this.WizardImport.HeaderStyle.BorderTopWidth = 1;
      this.WizardImport.HeaderStyle.Class = "";
      this.WizardImport.HeaderStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.WizardImport.HeaderStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
      this.WizardImport.HeaderStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
      this.WizardImport.HelpButtonVisible = false;
      this.WizardImport.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
      this.WizardImport.Location = new System.Drawing.Point(0, 0);
      this.WizardImport.Name = "WizardImport";
      this.WizardImport.Size = new System.Drawing.Size(966, 559);
      this.WizardImport.TabIndex = 1;
      this.WizardImport.WizardPages.AddRange(new DevComponents.DotNetBar.WizardPage[] {
            this.WelcomePage,
            this.SourcePage,
            this.FilterPage,
            this.PreviewPage,
            this.FinishPage});
      this.WizardImport.CancelButtonClick += new System.ComponentModel.CancelEventHandler(this.OnBtnCancelClick);
      this.WizardImport.NextButtonClick += new System.ComponentModel.CancelEventHandler(this.OnBtnNextClick);
      this.WizardImport.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.OnBtnFinishClick);
      // SourcePage
      this.SourcePage.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.SourcePage.AntiAlias = false;
      this.SourcePage.Controls.Add(this.SourceCanv);
      this.SourcePage.Location = new System.Drawing.Point(7, 72);
      this.SourcePage.Name = "SourcePage";
      this.SourcePage.PageDescription = "< Wizard step description >";
      this.SourcePage.PageTitle = "< Wizard step title >";
      this.SourcePage.Size = new System.Drawing.Size(952, 429);
      this.SourcePage.Style.Class = "";
      this.SourcePage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.SourcePage.StyleMouseDown.Class = "";
      this.SourcePage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.SourcePage.StyleMouseOver.Class = "";
      this.SourcePage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.SourcePage.TabIndex = 8;
      // SourceCanv
      this.SourceCanv.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.SourceCanv.FileChanged = false;
      this.SourceCanv.Location = new System.Drawing.Point(55, 3);
      this.SourceCanv.Name = "SourceCanv";
      this.SourceCanv.Size = new System.Drawing.Size(841, 426);
      this.SourceCanv.TabIndex = 0;
      // FilterPage
      this.FilterPage.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.FilterPage.AntiAlias = false;
      this.FilterPage.Controls.Add(this.FilterCanv);
      this.FilterPage.Location = new System.Drawing.Point(7, 72);
      this.FilterPage.Name = "FilterPage";
      this.FilterPage.PageDescription = "< Wizard step description >";
      this.FilterPage.PageTitle = "< Wizard step title >";
      this.FilterPage.Size = new System.Drawing.Size(952, 429);
      this.FilterPage.Style.Class = "";
      this.FilterPage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.FilterPage.StyleMouseDown.Class = "";
      this.FilterPage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.FilterPage.StyleMouseOver.Class = "";
      this.FilterPage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.FilterPage.TabIndex = 9;
      // FilterCanv
      this.FilterCanv.FilterChanged = false;
      this.FilterCanv.ImportValues = null;
      this.FilterCanv.Location = new System.Drawing.Point(67, 0);
      this.FilterCanv.Name = "FilterCanv";
      this.FilterCanv.Size = new System.Drawing.Size(587, 358);
      this.FilterCanv.TabIndex = 0;
      // PreviewPage
      this.PreviewPage.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.PreviewPage.AntiAlias = false;
      this.PreviewPage.Controls.Add(this.PreviewCanv);
      this.PreviewPage.Location = new System.Drawing.Point(7, 72);
      this.PreviewPage.Name = "PreviewPage";
      this.PreviewPage.PageDescription = "< Wizard step description >";
      this.PreviewPage.PageTitle = "< Wizard step title >";
      this.PreviewPage.Size = new System.Drawing.Size(952, 429);
      this.PreviewPage.Style.Class = "";
      this.PreviewPage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.PreviewPage.StyleMouseDown.Class = "";
      this.PreviewPage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.PreviewPage.StyleMouseOver.Class = "";
      this.PreviewPage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.PreviewPage.TabIndex = 10;
      // PreviewCanv
      this.PreviewCanv.ImportFilter = null;
      this.PreviewCanv.ImportValues = null;
      this.PreviewCanv.Location = new System.Drawing.Point(49, 0);
      this.PreviewCanv.Name = "PreviewCanv";
      this.PreviewCanv.Size = new System.Drawing.Size(854, 429);
      this.PreviewCanv.TabIndex = 0;
      // FinishPage
      this.FinishPage.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.FinishPage.AntiAlias = false;
      this.FinishPage.Controls.Add(this.FinishCanv);
      this.FinishPage.Location = new System.Drawing.Point(7, 72);
      this.FinishPage.Name = "FinishPage";
      this.FinishPage.PageDescription = "< Wizard step description >";
      this.FinishPage.PageTitle = "< Wizard step title >";
      this.FinishPage.Size = new System.Drawing.Size(952, 429);
      this.FinishPage.Style.Class = "";
      this.FinishPage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.FinishPage.StyleMouseDown.Class = "";
      this.FinishPage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.FinishPage.StyleMouseOver.Class = "";
      this.FinishPage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.FinishPage.TabIndex = 11;
      // FinishCanv
      this.FinishCanv.Location = new System.Drawing.Point(51, 3);
      this.FinishCanv.Name = "FinishCanv";
      this.FinishCanv.Size = new System.Drawing.Size(850, 423);
      this.FinishCanv.TabIndex = 0;
      // FImportOrders
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(966, 559);
      this.Controls.Add(this.WizardImport);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FImportOrders";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "FImportOrders";
      this.WelcomePage.ResumeLayout(false);
      this.WizardImport.ResumeLayout(false);
      this.SourcePage.ResumeLayout(false);
      this.FilterPage.ResumeLayout(false);
      this.PreviewPage.ResumeLayout(false);
      this.FinishPage.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    private WizardPage WelcomePage;
    private System.Windows.Forms.Label LabelWelcome;
    private System.Windows.Forms.Label LabelDesc;
    private System.Windows.Forms.Label LabelNextInfo;
    private Wizard WizardImport;
    private WizardPage SourcePage;
    private WizardPage FilterPage;
    private WizardPage PreviewPage;
    private WizardPage FinishPage;
    /// <summary>
    /// Each canvas holds one step's content and its check logic; the form only moves data between
    /// them.
    /// </summary>
    private PrivibexImportSourceCanv SourceCanv;
    private PrivibexImportFilterCanv FilterCanv;
    private PrivibexImportPreviewCanv PreviewCanv;
    private PrivibexImportFinishCanv FinishCanv;
    #endregion

  }//FImportOrders
}//Torlafen.RoutePlanning.Privibex
