namespace Torlafen.RoutePlanning.Sollenia
{
  partial class FImportRoutes
  {
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof (FImportRoutes));
      this.WizardImport = new global::DevComponents.DotNetBar.Wizard();
      this.WelcomePage = new global::DevComponents.DotNetBar.WizardPage();
      this.LabelWelcome = new System.Windows.Forms.Label();
      this.LabelDesc = new System.Windows.Forms.Label();
      this.LabelNextInfo = new System.Windows.Forms.Label();
      this.SourcePage = new global::DevComponents.DotNetBar.WizardPage();
      this.SourceCanv = new ImportSourceCanv();
      this.FilterPage = new global::DevComponents.DotNetBar.WizardPage();
      this.FilterCanv = new ImportFilterCanv();
      this.PreviewPage = new global::DevComponents.DotNetBar.WizardPage();
      this.ViewCanv = new PrivibexImportPreviewCanv();
      this.RoutePage = new global::DevComponents.DotNetBar.WizardPage();
      this.RoutesCanv = new ImportRoutesCanv();
      this.WizardImport.SuspendLayout();
      this.WelcomePage.SuspendLayout();
      this.SourcePage.SuspendLayout();
      this.FilterPage.SuspendLayout();
      this.PreviewPage.SuspendLayout();
      this.RoutePage.SuspendLayout();
      this.SuspendLayout();
      this.WizardImport.Cursor = System.Windows.Forms.Cursors.Default;
      this.WizardImport.Dock = System.Windows.Forms.DockStyle.Fill;
      this.WizardImport.FinishButtonTabIndex = 3;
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
      this.WizardImport.FooterStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
      this.WizardImport.HeaderCaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte) 0);
      this.WizardImport.HeaderStyle.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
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
      this.WizardImport.HeaderStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
      this.WizardImport.HelpButtonVisible = false;
      this.WizardImport.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
      this.WizardImport.Location = new System.Drawing.Point(0, 0);
      this.WizardImport.Name = "WizardImport";
      this.WizardImport.Size = new System.Drawing.Size(976, 569);
      this.WizardImport.TabIndex = 0;
      this.WizardImport.WizardPages.AddRange(new global::DevComponents.DotNetBar.WizardPage[] 
      {
        this.WelcomePage,
        this.SourcePage,
        this.FilterPage,
        this.PreviewPage,
        this.RoutePage
      });
      this.WizardImport.CancelButtonClick += new System.ComponentModel.CancelEventHandler(this.OnBtnCancelClick);
      this.WizardImport.BackButtonClick += new System.ComponentModel.CancelEventHandler(this.OnBtnBackClick);
      this.WizardImport.NextButtonClick += new System.ComponentModel.CancelEventHandler(this.OnBtnNextClick);
      this.WizardImport.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.OnBtnFinishClick);
      this.WelcomePage.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
      this.WelcomePage.BackColor = System.Drawing.Color.White;
      this.WelcomePage.Controls.Add((System.Windows.Forms.Control) this.LabelWelcome);
      this.WelcomePage.Controls.Add((System.Windows.Forms.Control) this.LabelDesc);
      this.WelcomePage.Controls.Add((System.Windows.Forms.Control) this.LabelNextInfo);
      this.WelcomePage.InteriorPage = false;
      this.WelcomePage.Location = new System.Drawing.Point(0, 0);
      this.WelcomePage.Name = "WelcomePage";
      this.WelcomePage.Size = new System.Drawing.Size(976, 523);
      this.WelcomePage.Style.BackColor = System.Drawing.Color.White;
      this.WelcomePage.Style.BackgroundImage = ((System.Drawing.Image) componentResourceManager.GetObject("WelcomePage.Style.BackgroundImage"));
      this.WelcomePage.Style.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.TopLeft;
      this.WelcomePage.Style.Class = "";
      this.WelcomePage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.WelcomePage.StyleMouseDown.Class = "";
      this.WelcomePage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.WelcomePage.StyleMouseOver.Class = "";
      this.WelcomePage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.WelcomePage.TabIndex = 7;
      this.LabelWelcome.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top);
      this.LabelWelcome.BackColor = System.Drawing.Color.Transparent;
      this.LabelWelcome.Font = new System.Drawing.Font("Microsoft Sans Serif", 16f);
      this.LabelWelcome.Location = new System.Drawing.Point(210, 18);
      this.LabelWelcome.Name = "LabelWelcome";
      this.LabelWelcome.Size = new System.Drawing.Size(752, 66);
      this.LabelWelcome.TabIndex = 0;
      this.LabelWelcome.Text = "Welcome to the <Wizard Name> Wizard";
      this.LabelDesc.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom);
      this.LabelDesc.BackColor = System.Drawing.Color.Transparent;
      this.LabelDesc.Location = new System.Drawing.Point(210, 100);
      this.LabelDesc.Name = "LabelDesc";
      this.LabelDesc.Size = new System.Drawing.Size(751, 391);
      this.LabelDesc.TabIndex = 1;
      this.LabelDesc.Text = "This wizard will guide you through the <Enter Process Name>.\r\n\r\n<Enter brief descrip" +
      "tion of the process wizard is covering.>";
      this.LabelNextInfo.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
      this.LabelNextInfo.BackColor = System.Drawing.Color.Transparent;
      this.LabelNextInfo.Location = new System.Drawing.Point(210, 500);
      this.LabelNextInfo.Name = "LabelNextInfo";
      this.LabelNextInfo.Size = new System.Drawing.Size(120, 13);
      this.LabelNextInfo.TabIndex = 2;
      this.LabelNextInfo.Text = "To continue, click Next.";
      this.SourcePage.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
      this.SourcePage.AntiAlias = false;
      this.SourcePage.Controls.Add((System.Windows.Forms.Control) this.SourceCanv);
      this.SourcePage.Location = new System.Drawing.Point(7, 72);
      this.SourcePage.Name = "SourcePage";
      this.SourcePage.PageDescription = "< Wizard step description >";
      this.SourcePage.PageTitle = "< Wizard step title >";
      this.SourcePage.Size = new System.Drawing.Size(962, 439);
      this.SourcePage.Style.Class = "";
      this.SourcePage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.SourcePage.StyleMouseDown.Class = "";
      this.SourcePage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.SourcePage.StyleMouseOver.Class = "";
      this.SourcePage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.SourcePage.TabIndex = 8;
      this.SourceCanv.FileChanged = false;
      this.SourceCanv.Location = new System.Drawing.Point(57, 0);
      this.SourceCanv.Name = "SourceCanv";
      this.SourceCanv.Size = new System.Drawing.Size(705, 244);
      this.SourceCanv.TabIndex = 0;
      this.FilterPage.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
      this.FilterPage.AntiAlias = false;
      this.FilterPage.Controls.Add((System.Windows.Forms.Control) this.FilterCanv);
      this.FilterPage.Location = new System.Drawing.Point(7, 72);
      this.FilterPage.Name = "FilterPage";
      this.FilterPage.PageDescription = "< Wizard step description >";
      this.FilterPage.PageTitle = "< Wizard step title >";
      this.FilterPage.Size = new System.Drawing.Size(962, 439);
      this.FilterPage.Style.Class = "";
      this.FilterPage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.FilterPage.StyleMouseDown.Class = "";
      this.FilterPage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.FilterPage.StyleMouseOver.Class = "";
      this.FilterPage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.FilterPage.TabIndex = 9;
      this.FilterCanv.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
      this.FilterCanv.FilterChanged = false;
      this.FilterCanv.ImportValues = (System.Collections.Generic.List<System.Collections.Generic.List<string>>) null;
      this.FilterCanv.Location = new System.Drawing.Point(5, 0);
      this.FilterCanv.Name = "FilterCanv";
      this.FilterCanv.Size = new System.Drawing.Size(952, 436);
      this.FilterCanv.TabIndex = 0;
      this.PreviewPage.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
      this.PreviewPage.AntiAlias = false;
      this.PreviewPage.Controls.Add((System.Windows.Forms.Control) this.ViewCanv);
      this.PreviewPage.Location = new System.Drawing.Point(7, 72);
      this.PreviewPage.Name = "PreviewPage";
      this.PreviewPage.PageDescription = "< Wizard step description >";
      this.PreviewPage.PageTitle = "< Wizard step title >";
      this.PreviewPage.Size = new System.Drawing.Size(962, 439);
      this.PreviewPage.Style.Class = "";
      this.PreviewPage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.PreviewPage.StyleMouseDown.Class = "";
      this.PreviewPage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.PreviewPage.StyleMouseOver.Class = "";
      this.PreviewPage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.PreviewPage.TabIndex = 10;
      this.ViewCanv.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
      this.ViewCanv.ImportFilter = (ImportFilter) null;
      this.ViewCanv.ImportValues = (System.Collections.Generic.List<System.Collections.Generic.List<string>>) null;
      this.ViewCanv.Location = new System.Drawing.Point(0, 0);
      this.ViewCanv.Name = "ViewCanv";
      this.ViewCanv.Size = new System.Drawing.Size(957, 436);
      this.ViewCanv.TabIndex = 0;
      this.RoutePage.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
      this.RoutePage.AntiAlias = false;
      this.RoutePage.Controls.Add((System.Windows.Forms.Control) this.RoutesCanv);
      this.RoutePage.Location = new System.Drawing.Point(7, 72);
      this.RoutePage.Name = "RoutePage";
      this.RoutePage.PageDescription = "< Wizard step description >";
      this.RoutePage.PageTitle = "< Wizard step title >";
      this.RoutePage.Size = new System.Drawing.Size(962, 439);
      this.RoutePage.Style.Class = "";
      this.RoutePage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.RoutePage.StyleMouseDown.Class = "";
      this.RoutePage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.RoutePage.StyleMouseOver.Class = "";
      this.RoutePage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.RoutePage.TabIndex = 11;
      this.RoutesCanv.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
      this.RoutesCanv.Location = new System.Drawing.Point(58, 3);
      this.RoutesCanv.Name = "RoutesCanv";
      this.RoutesCanv.Size = new System.Drawing.Size(847, 436);
      this.RoutesCanv.TabIndex = 0;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(976, 569);
      this.Controls.Add((System.Windows.Forms.Control) this.WizardImport);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FImportRoutes";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "FImportRoutes";
      this.WizardImport.ResumeLayout(false);
      this.WelcomePage.ResumeLayout(false);
      this.SourcePage.ResumeLayout(false);
      this.FilterPage.ResumeLayout(false);
      this.PreviewPage.ResumeLayout(false);
      this.RoutePage.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}
