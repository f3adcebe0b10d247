/*
 * Runs a six-page import wizard as a plugin form. The source, filter, cost type, preview and
 * summary pages each host one canvas control. InitContent tags each page with its position, 0 to
 * 5, and gives the canvases the same value list, import filter, record list and filter-settings
 * list. The Next handler switches on the current page's tag, validates that page's canvas and
 * prepares the next one, cancelling the move on failure. On the summary page, Finish saves, closes
 * with OK and reports success; Cancel asks for confirmation before closing.
 */
namespace Torlafen.FleetMgr
{
	using System.Drawing;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows.Forms;
	using DevComponents.DotNetBar;
	
	using Torlafen;
	using Torlafen.FleetMgr.Import;
	using Torlafen.FleetMgr;
	using Torlafen.Kernel;
	using Torlafen.Plugins;

	public class	FWizImport:
		System.Windows.Forms.Form,
  		Torlafen.LangTools.ILocalizable,
		IFormPlugin
	{
		/// <summary>
		/// Backing field for Info; this class never fills it, so it holds only what a caller stores
		/// through the setter.
		/// </summary>
		FormInfo mFormInfo;
		
		#region Konstruktory i destruktory
		
		///////////////////////////////////////////////////////////////////////////////////////////
		// konstruktory:
		public FWizImport()
		{
			//
			// Wymagane dla obs≥ugi magika Projektanta formularzy Windows
			//
			InitializeComponent();
			// Localize writes into the controls InitializeComponent creates, so it must run after
			// it.
			Localize();
			ChangeSkin();
		}

		/// <summary>
		/// The id reaches CanvFilter.Init in InitContent and again whenever the source file
		/// changes; the parameterless constructor leaves it at -1.
		/// </summary>
		public FWizImport(int idDefImport)
		{
			//
			// Wymagane dla obs≥ugi magika Projektanta formularzy Windows
			//
			InitializeComponent();
			Localize();
			ChangeSkin();
			// Stored last, which is harmless because nothing reads it until InitContent runs.
			mIdDefaultImport = idDefImport;
		}

		#region InitContent()
		///////////////////////////////////////////////////////////////////////////////////////////
		#endregion
		public void InitContent()
		{
			// OnBtnNextClick and OnBtnFinishClick switch on these integer tags, so they must
			// follow the page order added to WizardImport, welcome 0 through summary 5. The
			// constructors do not call this method, and those handlers depend on these tags.
			ImportWelcomePage.Tag = 0;
			ImportSourcePage.Tag = 1;
			ImportFilterPage.Tag = 2;
			ImportCostTypePage.Tag = 3;
			ImportPreviewPage.Tag = 4;
			ImportSummaryPage.Tag = 5;
			// mFilters is loaded here, before CanvFilter.Init runs, so the filter canvas starts
			// with the stored filter settings.
			BaseImport.LoadFilters(mFilters);
			CanvSource.Init();
			// Every canvas gets the same mValues, mFilter, mRecords and mFilters objects, so what
			// one page puts into them is what later pages work with. Assigning a new instance to
			// one of these fields would no longer reach the canvases.
			CanvFilter.ImportValues = mValues;
			CanvFilter.Filters = mFilters;
			CanvFilter.Init(mIdDefaultImport);
			CanvasCostType.ImportValues = mValues;
			CanvasCostType.Filters = mFilters;
			CanvPreview.ImportValues = mValues;
			CanvPreview.ImportFilter = mFilter;
			CanvPreview.Init();
			CanvSave.ImportValues = mValues;
			CanvSave.ImportFilter = mFilter;
			CanvSave.Records = mRecords;
			CanvSave.Filters = mFilters;
			CanvSave.Init();
		}
		#region ChangeSkin
		///////////////////////////////////////////////////////////////////////////////////////////
		#endregion
		private void ChangeSkin()
		{
			// Overrides the designer's header and footer backgrounds: the footer image sits at the
			// top left and the header image is tiled.
			WizardImport.FooterStyle.BackgroundImage = ResData.Properties.Resources.LogoTTsm32_10;
			WizardImport.FooterStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.TopLeft;
			WizardImport.HeaderStyle.BackgroundImage = ResData.Properties.Resources.WizDes01;
			WizardImport.HeaderStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.Tile;
		}
		
		#region Publiczne metody interfejsu IFormPlugin
		///////////////////////////////////////////////////////////////////////////////////////////
		// informacje o pluginie:
		#region Info
		///////////////////////////////////////////////////////////////////////////////////////////
		#endregion
		public FormInfo Info
		{
			get { return mFormInfo; }
			set { mFormInfo = value; }
		}

		#region FormIcon
		///////////////////////////////////////////////////////////////////////////////////////////
		#endregion
		public Icon FormIcon
		{
			get { return this.Icon; }
		}

		#region FormImages
		///////////////////////////////////////////////////////////////////////////////////////////
		#endregion
		public System.Collections.Generic.Dictionary<EFormImage, System.Drawing.Image> FormImages
		{
			// Always returns null, so this form offers no image set through the plugin interface.
			get { return null; }
		}
		#endregion
		#region Localize
		///////////////////////////////////////////////////////////////////////////////////////////
		#endregion
		public void Localize()
		{
			// With no localizer set, the designer's placeholder texts stay on the labels and
			// pages.
			if(LangTools.LC.Localizer != null)
			{
				Text = LangTools.LC.Localizer["FleetMgr.FWizImportTitle"];
				//
				WizardImport.BackButtonText = LangTools.LC.Localizer["Common.BackButtonText"];
				WizardImport.NextButtonText = LangTools.LC.Localizer["Common.NextButtonText"];
				// Finish is labelled with the common save text, since finishing on the summary
				// page saves the import.
				WizardImport.FinishButtonText = LangTools.LC.Localizer["Common.Button_Save"];
				WizardImport.CancelButtonText = LangTools.LC.Localizer["Common.Button_Cancel"];
				WizardImport.HelpButtonText = LangTools.LC.Localizer["Common.Button_Help"];
				//
				LabelWelcome.Text = LangTools.LC.Localizer["FleetMgr.WizImportWelcome"];
				LabelDesc.Text = LangTools.LC.Localizer["FleetMgr.WizImportDesc"];
				LabelNextInfo.Text = LangTools.LC.Localizer["CardFiles.LabelWizardNext"];
				//
				ImportSourcePage.PageTitle = LangTools.LC.Localizer["FleetMgr.ImportSourcePageTitle"];
				ImportSourcePage.PageDescription = LangTools.LC.Localizer["FleetMgr.ImportSourcePageDesc"];
				ImportFilterPage.PageTitle = LangTools.LC.Localizer["FleetMgr.ImportFilterPageTitle"];
				ImportFilterPage.PageDescription = LangTools.LC.Localizer["FleetMgr.ImportFilterPageDesc"];
				ImportCostTypePage.PageTitle = LangTools.LC.Localizer["FleetMgr.ImportCostTypePageTitle"];
				ImportCostTypePage.PageDescription = LangTools.LC.Localizer["FleetMgr.ImportCostTypePageDesc"];
				ImportPreviewPage.PageTitle = LangTools.LC.Localizer["FleetMgr.ImportPreviewPageTitle"];
				ImportPreviewPage.PageDescription = LangTools.LC.Localizer["FleetMgr.ImportPreviewPageDesc"];
				ImportSummaryPage.PageTitle = LangTools.LC.Localizer["FleetMgr.ImportSummaryPageTitle"];
				ImportSummaryPage.PageDescription = LangTools.LC.Localizer["FleetMgr.ImportSummaryPageDesc"];
			}
		}
		#endregion

		#region Obs≥uga zdarzeÒ wizarda
		
		///////////////////////////////////////////////////////////////////////////////////////////
		// obsÚuga zdarzenia BtnCancel, gdy zostanie wciúniÍty przycisk wychodzπcy z kreatora
		#region OnBtnCancelClick
		///////////////////////////////////////////////////////////////////////////////////////////
		#endregion
		private void OnBtnCancelClick(object sender, CancelEventArgs e)
		{
			// Only a Yes answer closes the form; No returns without changing anything.
			if(TorlafenMessageBox.Show(LangTools.LC.Localizer["CardFiles.MsgCancelWizard"],
				LangTools.LC.Localizer["CardFiles.msgTitleCancelWizard"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) == System.Windows.Forms.DialogResult.Yes)
			{
				Close();
			}
		}

		///////////////////////////////////////////////////////////////////////////////////////////
		// obsÚuga zdarzenia BtnFinish, gdy zostanie wciúniÍty przycisk Finalizujπcy kreatora
		#region OnBtnFinishClick
		///////////////////////////////////////////////////////////////////////////////////////////
		#endregion
		private void OnBtnFinishClick(object sender, CancelEventArgs e)
		{
			// Pages without a tag are ignored.
			if(WizardImport.SelectedPage.Tag == null)
				return;
			switch((int)WizardImport.SelectedPage.Tag)
			{
				// Only the summary page, tag 5, acts on Finish; on any other page the handler does
				// nothing.
				case 5:
					// If the save fails, the method returns with the form still open, so the user
					// stays on the summary page.
					if(!CanvSave.Save())
						return;
					// DialogResult is set before Close so that a caller using the form as a dialog
					// gets OK. The success message box appears only after the form has closed.
					DialogResult = System.Windows.Forms.DialogResult.OK;
					Close();
					TorlafenMessageBox.Show(LangTools.LC.Localizer["Analisys.ImportCorrect"],
						LangTools.LC.Localizer["FleetMgr.Import"],MessageBoxButtons.OK,MessageBoxIconA.Information);
				break;
			}
		}
		
		///////////////////////////////////////////////////////////////////////////////////////////
		// obsluga zdarzenia BtnHelp, gdy zostanie wciøniety przycisk helpa kreatora
		#region OnBtnHelpClick
		///////////////////////////////////////////////////////////////////////////////////////////
		#endregion
		private void OnBtnHelpClick(object sender, CancelEventArgs e)
		{
			// Opens help under this wizard's fixed topic key.
			AGS.ShowHelp(this, "FWizFuelImport");
		}
		
		///////////////////////////////////////////////////////////////////////////////////////////
		// obsÚuga zdarzenia BtnNext, gdy zostanie wciúniÍty przycisk nastÍpny kreatora
		#region OnBtnNextClick
		///////////////////////////////////////////////////////////////////////////////////////////
		#endregion
		private void OnBtnNextClick(object sender, CancelEventArgs e)
		{
			if(WizardImport.SelectedPage.Tag == null)
				return;
			// Each case checks the page being left and prepares a later one; setting e.Cancel
			// keeps the user on the current page. Tags 0 and 5 have no case, so Next passes
			// through them unchecked.
			switch((int)WizardImport.SelectedPage.Tag)
			{
				case 1:
					// The source canvas reads into mValues, the list the filter, cost type,
					// preview and save canvases also hold.
					if(!CanvSource.ReadData(mValues))
					{
						e.Cancel = true;
						return;
					}
					// The filter page is re-initialized only when another file was chosen, so
					// going back and forward without changing the file keeps its state. Clearing
					// the flag makes the next pass skip this step.
					if(CanvSource.FileChanged)
					{
						CanvFilter.Init(mIdDefaultImport);
						CanvSource.FileChanged = false;
					}
				break;
				case 2:
					// mFilter is the same object the preview and save canvases received in
					// InitContent.
					if(!CanvFilter.CheckFilter(mFilter))
					{
						e.Cancel = true;
						return;
					}
					// The cost type canvas gets the chosen filter and is rebuilt only when the
					// filter changed. Otherwise its earlier choices remain.
					if(CanvFilter.FilterChanged)
					{
						CanvasCostType.ChosenFilter = CanvFilter.ChosenFilter;
						CanvasCostType.Init();
						CanvFilter.FilterChanged = false;
					}
				break;
				case 3:
					if(!CanvasCostType.CheckFilter(mFilter))
					{
						e.Cancel = true;
						return;
					}
					// The preview is rebuilt on every pass from page 3, so it reflects the latest
					// filter and cost type choices.
					CanvPreview.Init();
				break;
				case 4:
					// Check receives mRecords, the same list CanvSave got in InitContent and uses
					// when Finish calls Save.
					if(!CanvPreview.Check(mRecords))
					{
						e.Cancel = true;
						return;
					}	
					// The save canvas is re-initialized each time the preview is accepted.
					CanvSave.Init();
				break;
			}
		}
		
		///////////////////////////////////////////////////////////////////////////////////////////
		// obsÚuga zdarzenia BtnBack, gdy zostanie wciúniÍty przycisk powrotu kreatora
		#region OnBtnBackClick
		///////////////////////////////////////////////////////////////////////////////////////////
		#endregion
		private void OnBtnBackClick(object sender, CancelEventArgs e)
		{
			
		}

		#endregion
		
		#region Prywatne pola klasy FWizImport
		///////////////////////////////////////////////////////////////////////////////////////////
		// pola prywatne klasy:
		List<List<string>> mValues = new List<List<string>>();												// obiekt przechowujπcy wczytane wartoúci z pliku
		/// <summary>
		/// These objects are created once per form and must stay non-null, because InitContent
		/// passes them straight to the canvases.
		/// </summary>
		ImportFilter mFilter = new ImportFilter();															// obiekt filtra importu
		List<ImportRecord> mRecords = new List<ImportRecord>();												// lista rekordow do zapisania
		List<ImportFilterSettings> mFilters = new List<ImportFilterSettings>();								// lista zaimportowanych filtrow
		/// <summary>
		/// Stays -1 unless the constructor that takes an id was used.
		/// </summary>
		private int mIdDefaultImport = -1;
		#endregion

		#region Clean up
		///////////////////////////////////////////////////////////////////////////////////////////
		#endregion
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only when disposing is true; base.Dispose runs in
			// both cases.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Komponenty wygenerowane w Projektancie formularzy Windows
		///////////////////////////////////////////////////////////////////////////////////////////
		// komponenty klasy:
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// InitializeComponent adds the six pages to WizardImport in the order that the InitContent
		/// tags assume.
		/// </summary>
		private DevComponents.DotNetBar.Wizard WizardImport;
		private DevComponents.DotNetBar.WizardPage ImportWelcomePage;
		private System.Windows.Forms.Label LabelWelcome;
		private System.Windows.Forms.Label LabelDesc;
		private System.Windows.Forms.Label LabelNextInfo;
		private DevComponents.DotNetBar.WizardPage ImportSourcePage;
		private DevComponents.DotNetBar.WizardPage ImportFilterPage;
		private DevComponents.DotNetBar.WizardPage ImportPreviewPage;
		/// <summary>
		/// Each canvas fills its page and carries out that step's reading, checking or saving for
		/// the handlers above.
		/// </summary>
		private Torlafen.FleetMgr.Import.ImportSourceCanv CanvSource;
		private Torlafen.FleetMgr.Import.ImportFilterCanv CanvFilter;
		private Torlafen.FleetMgr.Import.ImportPreviewCanv CanvPreview;
		private DevComponents.DotNetBar.WizardPage ImportSummaryPage;
		private Torlafen.FleetMgr.Import.ImportSaveCanv CanvSave;
		private DevComponents.DotNetBar.WizardPage ImportCostTypePage;
		private Torlafen.FleetMgr.Import.ImportCostTypesCanv CanvasCostType;
			#region InitializeComponent
			///////////////////////////////////////////////////////////////////////////////////////////
		private void InitializeComponent()
		{
			this.WizardImport = new DevComponents.DotNetBar.Wizard();
			this.ImportWelcomePage = new DevComponents.DotNetBar.WizardPage();
			this.LabelWelcome = new System.Windows.Forms.Label();
			this.LabelDesc = new System.Windows.Forms.Label();
			this.LabelNextInfo = new System.Windows.Forms.Label();
			this.ImportSourcePage = new DevComponents.DotNetBar.WizardPage();
			this.CanvSource = new Torlafen.FleetMgr.Import.ImportSourceCanv();
			this.ImportFilterPage = new DevComponents.DotNetBar.WizardPage();
			this.CanvFilter = new Torlafen.FleetMgr.Import.ImportFilterCanv();
			this.ImportCostTypePage = new DevComponents.DotNetBar.WizardPage();
			this.CanvasCostType = new Torlafen.FleetMgr.Import.ImportCostTypesCanv();
			this.ImportPreviewPage = new DevComponents.DotNetBar.WizardPage();
			this.CanvPreview = new Torlafen.FleetMgr.Import.ImportPreviewCanv();
			this.ImportSummaryPage = new DevComponents.DotNetBar.WizardPage();
			this.CanvSave = new Torlafen.FleetMgr.Import.ImportSaveCanv();
			this.WizardImport.SuspendLayout();
			this.ImportWelcomePage.SuspendLayout();
			this.ImportSourcePage.SuspendLayout();
			this.ImportFilterPage.SuspendLayout();
			this.ImportCostTypePage.SuspendLayout();
			this.ImportPreviewPage.SuspendLayout();
			this.ImportSummaryPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// WizardImport
			// 
			this.WizardImport.Cursor = System.Windows.Forms.Cursors.Default;
			this.WizardImport.Dock = System.Windows.Forms.DockStyle.Fill;
			this.WizardImport.FinishButtonTabIndex = 3;
			// 
			// 
			// 
			this.WizardImport.FooterStyle.BackColor = System.Drawing.SystemColors.Control;
			this.WizardImport.FooterStyle.BackColorGradientAngle = 90;
			this.WizardImport.FooterStyle.BorderBottomWidth = 1;
			this.WizardImport.FooterStyle.BorderColor = System.Drawing.SystemColors.Control;
			this.WizardImport.FooterStyle.BorderLeftWidth = 1;
			this.WizardImport.FooterStyle.BorderRightWidth = 1;
			this.WizardImport.FooterStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Etched;
			this.WizardImport.FooterStyle.BorderTopColor = System.Drawing.SystemColors.Control;
			this.WizardImport.FooterStyle.BorderTopWidth = 1;
			this.WizardImport.FooterStyle.Class = "";
			this.WizardImport.FooterStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizardImport.FooterStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
			this.WizardImport.FooterStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ControlText;
			this.WizardImport.FormCancelButton = DevComponents.DotNetBar.eWizardFormCancelButton.AsCancelButton;
			this.WizardImport.HeaderCaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.WizardImport.HeaderImage = global::Torlafen.FleetMgr.Properties.Resources.kreator_import_paliwo_logo;
			// 
			// 
			// 
			this.WizardImport.HeaderStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.WizardImport.HeaderStyle.BackColorGradientAngle = 90;
			this.WizardImport.HeaderStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Etched;
			this.WizardImport.HeaderStyle.BorderBottomWidth = 1;
			this.WizardImport.HeaderStyle.BorderColor = System.Drawing.SystemColors.Control;
			this.WizardImport.HeaderStyle.BorderLeftWidth = 1;
			this.WizardImport.HeaderStyle.BorderRightWidth = 1;
			this.WizardImport.HeaderStyle.BorderTopWidth = 1;
			this.WizardImport.HeaderStyle.Class = "";
			this.WizardImport.HeaderStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizardImport.HeaderStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
			this.WizardImport.HeaderStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ControlText;
			this.WizardImport.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
			this.WizardImport.Location = new System.Drawing.Point(0, 0);
			this.WizardImport.Name = "WizardImport";
			this.WizardImport.Size = new System.Drawing.Size(1078, 527);
			this.WizardImport.TabIndex = 0;
			this.WizardImport.WizardPages.AddRange(new DevComponents.DotNetBar.WizardPage[] {
            this.ImportWelcomePage,
            this.ImportSourcePage,
            this.ImportFilterPage,
            this.ImportCostTypePage,
            this.ImportPreviewPage,
            this.ImportSummaryPage});
			this.WizardImport.BackButtonClick += new System.ComponentModel.CancelEventHandler(this.OnBtnBackClick);
			this.WizardImport.NextButtonClick += new System.ComponentModel.CancelEventHandler(this.OnBtnNextClick);
			this.WizardImport.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.OnBtnFinishClick);
			this.WizardImport.CancelButtonClick += new System.ComponentModel.CancelEventHandler(this.OnBtnCancelClick);
			this.WizardImport.HelpButtonClick += new System.ComponentModel.CancelEventHandler(this.OnBtnHelpClick);
			// 
			// ImportWelcomePage
			// 
			this.ImportWelcomePage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
							| System.Windows.Forms.AnchorStyles.Left) 
							| System.Windows.Forms.AnchorStyles.Right)));
			this.ImportWelcomePage.BackColor = System.Drawing.Color.White;
			this.ImportWelcomePage.Controls.Add(this.LabelWelcome);
			this.ImportWelcomePage.Controls.Add(this.LabelDesc);
			this.ImportWelcomePage.Controls.Add(this.LabelNextInfo);
			this.ImportWelcomePage.InteriorPage = false;
			this.ImportWelcomePage.Location = new System.Drawing.Point(0, 0);
			this.ImportWelcomePage.Name = "ImportWelcomePage";
			this.ImportWelcomePage.Size = new System.Drawing.Size(1078, 481);
			// 
			// 
			// 
			this.ImportWelcomePage.Style.BackColor = System.Drawing.Color.White;
			this.ImportWelcomePage.Style.BackgroundImage = global::Torlafen.FleetMgr.Properties.Resources.kreator_import_paliwo;
			this.ImportWelcomePage.Style.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.TopLeft;
			this.ImportWelcomePage.Style.Class = "";
			this.ImportWelcomePage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.ImportWelcomePage.StyleMouseDown.Class = "";
			this.ImportWelcomePage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.ImportWelcomePage.StyleMouseOver.Class = "";
			this.ImportWelcomePage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.ImportWelcomePage.TabIndex = 7;
			this.ImportWelcomePage.Tag = "";
			// 
			// LabelWelcome
			// 
			this.LabelWelcome.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
							| System.Windows.Forms.AnchorStyles.Right)));
			this.LabelWelcome.BackColor = System.Drawing.Color.Transparent;
			this.LabelWelcome.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F);
			this.LabelWelcome.Location = new System.Drawing.Point(210, 18);
			this.LabelWelcome.Name = "LabelWelcome";
			this.LabelWelcome.Size = new System.Drawing.Size(854, 66);
			this.LabelWelcome.TabIndex = 0;
			this.LabelWelcome.Text = "Welcome to the <Wizard Name> Wizard";
			// 
			// LabelDesc
			// 
			this.LabelDesc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
							| System.Windows.Forms.AnchorStyles.Left) 
							| System.Windows.Forms.AnchorStyles.Right)));
			this.LabelDesc.BackColor = System.Drawing.Color.Transparent;
			this.LabelDesc.Location = new System.Drawing.Point(210, 100);
			this.LabelDesc.Name = "LabelDesc";
			this.LabelDesc.Size = new System.Drawing.Size(853, 349);
			this.LabelDesc.TabIndex = 1;
			this.LabelDesc.Text = "This wizard will guide you through the <Enter Process Name>.\r\n\r\n<Enter brief des" +
    "cription of the process wizard is covering.>";
			// 
			// LabelNextInfo
			// 
			this.LabelNextInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.LabelNextInfo.BackColor = System.Drawing.Color.Transparent;
			this.LabelNextInfo.Location = new System.Drawing.Point(210, 458);
			this.LabelNextInfo.Name = "LabelNextInfo";
			this.LabelNextInfo.Size = new System.Drawing.Size(120, 13);
			this.LabelNextInfo.TabIndex = 2;
			this.LabelNextInfo.Text = "To continue, click Next.";
			// 
			// ImportSourcePage
			// 
			this.ImportSourcePage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
							| System.Windows.Forms.AnchorStyles.Left) 
							| System.Windows.Forms.AnchorStyles.Right)));
			this.ImportSourcePage.AntiAlias = false;
			this.ImportSourcePage.Controls.Add(this.CanvSource);
			this.ImportSourcePage.Location = new System.Drawing.Point(7, 72);
			this.ImportSourcePage.Name = "ImportSourcePage";
			this.ImportSourcePage.PageDescription = "< Wizard step description >";
			this.ImportSourcePage.PageTitle = "< Wizard step title >";
			this.ImportSourcePage.Size = new System.Drawing.Size(1064, 397);
			// 
			// 
			// 
			this.ImportSourcePage.Style.Class = "";
			this.ImportSourcePage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.ImportSourcePage.StyleMouseDown.Class = "";
			this.ImportSourcePage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.ImportSourcePage.StyleMouseOver.Class = "";
			this.ImportSourcePage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.ImportSourcePage.TabIndex = 8;
			// 
			// CanvSource
			// 
			this.CanvSource.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CanvSource.FileChanged = false;
			this.CanvSource.Location = new System.Drawing.Point(0, 0);
			this.CanvSource.Name = "CanvSource";
			this.CanvSource.Size = new System.Drawing.Size(1064, 397);
			this.CanvSource.TabIndex = 0;
			// 
			// ImportFilterPage
			// 
			this.ImportFilterPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
							| System.Windows.Forms.AnchorStyles.Left) 
							| System.Windows.Forms.AnchorStyles.Right)));
			this.ImportFilterPage.AntiAlias = false;
			this.ImportFilterPage.Controls.Add(this.CanvFilter);
			this.ImportFilterPage.Location = new System.Drawing.Point(7, 72);
			this.ImportFilterPage.Name = "ImportFilterPage";
			this.ImportFilterPage.PageDescription = "< Wizard step description >";
			this.ImportFilterPage.PageTitle = "< Wizard step title >";
			this.ImportFilterPage.Size = new System.Drawing.Size(1064, 397);
			// 
			// 
			// 
			this.ImportFilterPage.Style.Class = "";
			this.ImportFilterPage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.ImportFilterPage.StyleMouseDown.Class = "";
			this.ImportFilterPage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.ImportFilterPage.StyleMouseOver.Class = "";
			this.ImportFilterPage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.ImportFilterPage.TabIndex = 9;
			// 
			// CanvFilter
			// 
			this.CanvFilter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CanvFilter.FilterChanged = false;
			this.CanvFilter.ImportValues = null;
			this.CanvFilter.Location = new System.Drawing.Point(0, 0);
			this.CanvFilter.Name = "CanvFilter";
			this.CanvFilter.Size = new System.Drawing.Size(1064, 397);
			this.CanvFilter.TabIndex = 0;
			// 
			// ImportCostTypePage
			// 
			this.ImportCostTypePage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
							| System.Windows.Forms.AnchorStyles.Left) 
							| System.Windows.Forms.AnchorStyles.Right)));
			this.ImportCostTypePage.AntiAlias = false;
			this.ImportCostTypePage.Controls.Add(this.CanvasCostType);
			this.ImportCostTypePage.Location = new System.Drawing.Point(7, 72);
			this.ImportCostTypePage.Name = "ImportCostTypePage";
			this.ImportCostTypePage.PageDescription = "< Wizard step description >";
			this.ImportCostTypePage.PageTitle = "< Wizard step title >";
			this.ImportCostTypePage.Size = new System.Drawing.Size(1064, 397);
			// 
			// 
			// 
			this.ImportCostTypePage.Style.Class = "";
			this.ImportCostTypePage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.ImportCostTypePage.StyleMouseDown.Class = "";
			this.ImportCostTypePage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.ImportCostTypePage.StyleMouseOver.Class = "";
			this.ImportCostTypePage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.ImportCostTypePage.TabIndex = 12;
			// 
			// CanvasCostType
			// 
			this.CanvasCostType.FilterChanged = false;
			this.CanvasCostType.ImportValues = null;
			this.CanvasCostType.Location = new System.Drawing.Point(-7, -12);
			this.CanvasCostType.Name = "CanvasCostType";
			this.CanvasCostType.Size = new System.Drawing.Size(860, 421);
			this.CanvasCostType.TabIndex = 0;
			// 
			// ImportPreviewPage
			// 
			this.ImportPreviewPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
							| System.Windows.Forms.AnchorStyles.Left) 
							| System.Windows.Forms.AnchorStyles.Right)));
			this.ImportPreviewPage.AntiAlias = false;
			this.ImportPreviewPage.Controls.Add(this.CanvPreview);
			this.ImportPreviewPage.Location = new System.Drawing.Point(7, 72);
			this.ImportPreviewPage.Name = "ImportPreviewPage";
			this.ImportPreviewPage.PageDescription = "< Wizard step description >";
			this.ImportPreviewPage.PageTitle = "< Wizard step title >";
			this.ImportPreviewPage.Size = new System.Drawing.Size(1064, 397);
			// 
			// 
			// 
			this.ImportPreviewPage.Style.Class = "";
			this.ImportPreviewPage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.ImportPreviewPage.StyleMouseDown.Class = "";
			this.ImportPreviewPage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.ImportPreviewPage.StyleMouseOver.Class = "";
			this.ImportPreviewPage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.ImportPreviewPage.TabIndex = 10;
			// 
			// CanvPreview
			// 
			this.CanvPreview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CanvPreview.ImportValues = null;
			this.CanvPreview.Location = new System.Drawing.Point(0, 0);
			this.CanvPreview.Name = "CanvPreview";
			this.CanvPreview.Size = new System.Drawing.Size(1064, 397);
			this.CanvPreview.TabIndex = 0;
			// 
			// ImportSummaryPage
			// 
			this.ImportSummaryPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
							| System.Windows.Forms.AnchorStyles.Left) 
							| System.Windows.Forms.AnchorStyles.Right)));
			this.ImportSummaryPage.AntiAlias = false;
			this.ImportSummaryPage.Controls.Add(this.CanvSave);
			this.ImportSummaryPage.Location = new System.Drawing.Point(7, 72);
			this.ImportSummaryPage.Name = "ImportSummaryPage";
			this.ImportSummaryPage.PageDescription = "< Wizard step description >";
			this.ImportSummaryPage.PageTitle = "< Wizard step title >";
			this.ImportSummaryPage.Size = new System.Drawing.Size(1064, 397);
			// 
			// 
			// 
			this.ImportSummaryPage.Style.Class = "";
			this.ImportSummaryPage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.ImportSummaryPage.StyleMouseDown.Class = "";
			this.ImportSummaryPage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.ImportSummaryPage.StyleMouseOver.Class = "";
			this.ImportSummaryPage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.ImportSummaryPage.TabIndex = 11;
			// 
			// CanvSave
			// 
			this.CanvSave.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CanvSave.ImportValues = null;
			this.CanvSave.Location = new System.Drawing.Point(0, 0);
			this.CanvSave.Name = "CanvSave";
			this.CanvSave.Size = new System.Drawing.Size(1064, 397);
			this.CanvSave.TabIndex = 0;
			// 
			// FWizImport
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1078, 527);
			this.Controls.Add(this.WizardImport);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FWizImport";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FWizImport";
			this.WizardImport.ResumeLayout(false);
			this.ImportWelcomePage.ResumeLayout(false);
			this.ImportSourcePage.ResumeLayout(false);
			this.ImportFilterPage.ResumeLayout(false);
			this.ImportCostTypePage.ResumeLayout(false);
			this.ImportPreviewPage.ResumeLayout(false);
			this.ImportSummaryPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
