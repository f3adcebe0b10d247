using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data.SqlClient;


namespace Torlafen.CardFiles.Cars
{
    partial class ImportCarsWizard
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportCarsWizard));
            this.WizardImport = new DevComponents.DotNetBar.Wizard();
            this.ImportWelcomePage = new DevComponents.DotNetBar.WizardPage();
            this.LabelWelcome = new System.Windows.Forms.Label();
            this.LabelDesc = new System.Windows.Forms.Label();
            this.LabelNextInfo = new System.Windows.Forms.Label();
            this.ImportSourcePage = new DevComponents.DotNetBar.WizardPage();
            this.ImportSourceCanv = new Torlafen.CardFiles.Cars.ImportCars.ImportSourceCanv();
            this.ImportFilterPage = new DevComponents.DotNetBar.WizardPage();
            this.ImportFilterCanv = new Torlafen.CardFiles.Cars.ImportCars.ImportFilterCanv();
            this.ImportPreviewPage = new DevComponents.DotNetBar.WizardPage();
            this.ImportPreviewCanv = new Torlafen.CardFiles.Cars.ImportCars.ImportPreviewCanv();
            this.ImportSummaryPage = new DevComponents.DotNetBar.WizardPage();
            this.label3 = new System.Windows.Forms.Label();
            this.progressBarX1 = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.RichTextBox1 = new System.Windows.Forms.RichTextBox();
            this.BGWorker1 = new System.ComponentModel.BackgroundWorker();
            this.WizardImport.SuspendLayout();
            this.ImportWelcomePage.SuspendLayout();
            this.ImportSourcePage.SuspendLayout();
            this.ImportFilterPage.SuspendLayout();
            this.ImportPreviewPage.SuspendLayout();
            this.ImportSummaryPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // WizardImport
            // 
            this.WizardImport.BackButtonText = "< Wstecz";
            this.WizardImport.CancelButtonText = "Anuluj";
            this.WizardImport.Cursor = System.Windows.Forms.Cursors.Default;
            this.WizardImport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WizardImport.FinishButtonAlwaysVisible = true;
            this.WizardImport.FinishButtonTabIndex = 3;
            this.WizardImport.FinishButtonText = "Zakończ";
            // 
            // 
            // 
            this.WizardImport.FooterStyle.BackColor = System.Drawing.SystemColors.Control;
            this.WizardImport.FooterStyle.BackColorGradientAngle = 90;
            this.WizardImport.FooterStyle.BorderBottomWidth = 1;
            this.WizardImport.FooterStyle.BorderColor = System.Drawing.SystemColors.Control;
            this.WizardImport.FooterStyle.BorderLeftWidth = 1;
            this.WizardImport.FooterStyle.BorderRightWidth = 1;
            this.WizardImport.FooterStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Double;
            this.WizardImport.FooterStyle.BorderTopColor = System.Drawing.SystemColors.Control;
            this.WizardImport.FooterStyle.BorderTopWidth = 1;
            this.WizardImport.FooterStyle.Class = "";
            this.WizardImport.FooterStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizardImport.FooterStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.WizardImport.FooterStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.WizardImport.FormCancelButton = DevComponents.DotNetBar.eWizardFormCancelButton.NeverVisible;
            this.WizardImport.HeaderCaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // 
            // 
            this.WizardImport.HeaderStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.WizardImport.HeaderStyle.BackColorGradientAngle = 90;
            this.WizardImport.HeaderStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Double;
            this.WizardImport.HeaderStyle.BorderBottomWidth = 1;
            this.WizardImport.HeaderStyle.BorderColor = System.Drawing.SystemColors.Control;
            this.WizardImport.HeaderStyle.BorderLeftWidth = 1;
            this.WizardImport.HeaderStyle.BorderRightWidth = 1;
            this.WizardImport.HeaderStyle.BorderTopWidth = 1;
            this.WizardImport.HeaderStyle.Class = "";
            this.WizardImport.HeaderStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizardImport.HeaderStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.WizardImport.HeaderStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.WizardImport.HelpButtonVisible = false;
            this.WizardImport.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.WizardImport.Location = new System.Drawing.Point(0, 0);
            this.WizardImport.Name = "WizardImport";
            this.WizardImport.NextButtonText = "Dalej >";
            this.WizardImport.Size = new System.Drawing.Size(1090, 635);
            this.WizardImport.TabIndex = 1;
            this.WizardImport.WizardPages.AddRange(new DevComponents.DotNetBar.WizardPage[] {
            this.ImportWelcomePage,
            this.ImportSourcePage,
            this.ImportFilterPage,
            this.ImportPreviewPage,
            this.ImportSummaryPage});
            this.WizardImport.NextButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardImport_NextButtonClick);
            this.WizardImport.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardImport_FinishButtonClick);
            this.WizardImport.CancelButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardImport_CancelButtonClick);
            this.WizardImport.WizardPageChanging += new DevComponents.DotNetBar.WizardCancelPageChangeEventHandler(this.WizardImport_WizardPageChanging);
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
            this.ImportWelcomePage.Size = new System.Drawing.Size(1090, 589);
            // 
            // 
            // 
            this.ImportWelcomePage.Style.BackColor = System.Drawing.Color.White;
            this.ImportWelcomePage.Style.BackgroundImage = global::Torlafen.CardFiles.Properties.Resources.wizardCarsNew200;
            this.ImportWelcomePage.Style.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.TopRight;
            this.ImportWelcomePage.Style.Class = "";
            this.ImportWelcomePage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.ImportWelcomePage.StyleMouseDown.Class = "";
            this.ImportWelcomePage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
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
            this.LabelWelcome.Size = new System.Drawing.Size(866, 66);
            this.LabelWelcome.TabIndex = 0;
            this.LabelWelcome.Text = "Witamy w kreatorze importu danych pojazdów";
            // 
            // LabelDesc
            // 
            this.LabelDesc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelDesc.BackColor = System.Drawing.Color.Transparent;
            this.LabelDesc.Location = new System.Drawing.Point(210, 100);
            this.LabelDesc.Name = "LabelDesc";
            this.LabelDesc.Size = new System.Drawing.Size(865, 457);
            this.LabelDesc.TabIndex = 1;
            this.LabelDesc.Text = resources.GetString("LabelDesc.Text");
            // 
            // LabelNextInfo
            // 
            this.LabelNextInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LabelNextInfo.BackColor = System.Drawing.Color.Transparent;
            this.LabelNextInfo.Location = new System.Drawing.Point(210, 566);
            this.LabelNextInfo.Name = "LabelNextInfo";
            this.LabelNextInfo.Size = new System.Drawing.Size(422, 13);
            this.LabelNextInfo.TabIndex = 2;
            this.LabelNextInfo.Text = "Kliknij przycisk Dalej aby kontynuować";
            // 
            // ImportSourcePage
            // 
            this.ImportSourcePage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ImportSourcePage.AntiAlias = false;
            this.ImportSourcePage.Controls.Add(this.ImportSourceCanv);
            this.ImportSourcePage.Location = new System.Drawing.Point(7, 72);
            this.ImportSourcePage.Name = "ImportSourcePage";
            this.ImportSourcePage.PageDescription = "W tym kroku należy wskazać plik do importu";
            this.ImportSourcePage.PageTitle = "Wybór pliku źródłowego";
            this.ImportSourcePage.Size = new System.Drawing.Size(1076, 505);
            // 
            // 
            // 
            this.ImportSourcePage.Style.Class = "";
            this.ImportSourcePage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.ImportSourcePage.StyleMouseDown.Class = "";
            this.ImportSourcePage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.ImportSourcePage.StyleMouseOver.Class = "";
            this.ImportSourcePage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ImportSourcePage.TabIndex = 8;
            // 
            // ImportSourceCanv
            // 
            this.ImportSourceCanv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ImportSourceCanv.FileChanged = false;
            this.ImportSourceCanv.Location = new System.Drawing.Point(0, 0);
            this.ImportSourceCanv.Name = "ImportSourceCanv";
            this.ImportSourceCanv.Size = new System.Drawing.Size(1076, 505);
            this.ImportSourceCanv.TabIndex = 0;
            // 
            // ImportFilterPage
            // 
            this.ImportFilterPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ImportFilterPage.AntiAlias = false;
            this.ImportFilterPage.Controls.Add(this.ImportFilterCanv);
            this.ImportFilterPage.Location = new System.Drawing.Point(7, 72);
            this.ImportFilterPage.Name = "ImportFilterPage";
            this.ImportFilterPage.PageDescription = "W tym kroku należy wyrać importowane dane. Pole zaznaczone na czerwono będzie iden" +
                "tyfikować pojazd.";
            this.ImportFilterPage.PageTitle = "Przypisanie danych do odpowiednich pól";
            this.ImportFilterPage.Size = new System.Drawing.Size(1076, 505);
            // 
            // 
            // 
            this.ImportFilterPage.Style.Class = "";
            this.ImportFilterPage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.ImportFilterPage.StyleMouseDown.Class = "";
            this.ImportFilterPage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.ImportFilterPage.StyleMouseOver.Class = "";
            this.ImportFilterPage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ImportFilterPage.TabIndex = 9;
            // 
            // ImportFilterCanv
            // 
            this.ImportFilterCanv.AutoScroll = true;
            this.ImportFilterCanv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ImportFilterCanv.ImportValues = null;
            this.ImportFilterCanv.Location = new System.Drawing.Point(0, 0);
            this.ImportFilterCanv.Name = "ImportFilterCanv";
            this.ImportFilterCanv.Size = new System.Drawing.Size(1076, 505);
            this.ImportFilterCanv.TabIndex = 0;
            // 
            // ImportPreviewPage
            // 
            this.ImportPreviewPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ImportPreviewPage.AntiAlias = false;
            this.ImportPreviewPage.Controls.Add(this.ImportPreviewCanv);
            this.ImportPreviewPage.Location = new System.Drawing.Point(7, 72);
            this.ImportPreviewPage.Name = "ImportPreviewPage";
            this.ImportPreviewPage.PageDescription = "Podgląd wykrytych powiązań pojazdów z pliku i z systemu BradeZa. Dane pojazdów niepo" +
                "wiązanych nie zostaną zaimportowane.";
            this.ImportPreviewPage.PageTitle = "Podgląd importu";
            this.ImportPreviewPage.Size = new System.Drawing.Size(1076, 505);
            // 
            // 
            // 
            this.ImportPreviewPage.Style.Class = "";
            this.ImportPreviewPage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.ImportPreviewPage.StyleMouseDown.Class = "";
            this.ImportPreviewPage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.ImportPreviewPage.StyleMouseOver.Class = "";
            this.ImportPreviewPage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ImportPreviewPage.TabIndex = 12;
            // 
            // ImportPreviewCanv
            // 
            this.ImportPreviewCanv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ImportPreviewCanv.Location = new System.Drawing.Point(0, 0);
            this.ImportPreviewCanv.Name = "ImportPreviewCanv";
            this.ImportPreviewCanv.Size = new System.Drawing.Size(1076, 505);
            this.ImportPreviewCanv.TabIndex = 0;
            // 
            // ImportSummaryPage
            // 
            this.ImportSummaryPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ImportSummaryPage.AntiAlias = false;
            this.ImportSummaryPage.Controls.Add(this.label3);
            this.ImportSummaryPage.Controls.Add(this.progressBarX1);
            this.ImportSummaryPage.Controls.Add(this.RichTextBox1);
            this.ImportSummaryPage.Location = new System.Drawing.Point(7, 72);
            this.ImportSummaryPage.Name = "ImportSummaryPage";
            this.ImportSummaryPage.PageDescription = "Podgląd postępu importu oraz podsumowanie. Wciśnij przycisk \"Import\" aby rozpocz" +
                "ąć import danych.";
            this.ImportSummaryPage.PageTitle = "Import danych";
            this.ImportSummaryPage.Size = new System.Drawing.Size(1076, 505);
            // 
            // 
            // 
            this.ImportSummaryPage.Style.Class = "";
            this.ImportSummaryPage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.ImportSummaryPage.StyleMouseDown.Class = "";
            this.ImportSummaryPage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.ImportSummaryPage.StyleMouseOver.Class = "";
            this.ImportSummaryPage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ImportSummaryPage.TabIndex = 11;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(90, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(42, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Raport:";
            // 
            // progressBarX1
            // 
            // 
            // 
            // 
            this.progressBarX1.BackgroundStyle.Class = "";
            this.progressBarX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.progressBarX1.Location = new System.Drawing.Point(93, 448);
            this.progressBarX1.Name = "progressBarX1";
            this.progressBarX1.Size = new System.Drawing.Size(896, 23);
            this.progressBarX1.TabIndex = 5;
            this.progressBarX1.TextVisible = true;
            // 
            // RichTextBox1
            // 
            this.RichTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.RichTextBox1.Location = new System.Drawing.Point(93, 32);
            this.RichTextBox1.Name = "RichTextBox1";
            this.RichTextBox1.Size = new System.Drawing.Size(896, 405);
            this.RichTextBox1.TabIndex = 4;
            this.RichTextBox1.Text = "";
            // 
            // BGWorker1
            // 
            this.BGWorker1.WorkerReportsProgress = true;
            this.BGWorker1.WorkerSupportsCancellation = true;
            this.BGWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BGWorker1_DoWork);
            this.BGWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.BGWorker1_ProgressChanged);
            this.BGWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BGWorker1_RunWorkerCompleted);
            // 
            // ImportCarsWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1090, 635);
            this.Controls.Add(this.WizardImport);
            this.MinimizeBox = false;
            this.Name = "ImportCarsWizard";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import danych do pojazdów";
            this.WizardImport.ResumeLayout(false);
            this.ImportWelcomePage.ResumeLayout(false);
            this.ImportSourcePage.ResumeLayout(false);
            this.ImportFilterPage.ResumeLayout(false);
            this.ImportPreviewPage.ResumeLayout(false);
            this.ImportSummaryPage.ResumeLayout(false);
            this.ImportSummaryPage.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        private DevComponents.DotNetBar.Wizard WizardImport;
        private DevComponents.DotNetBar.WizardPage ImportWelcomePage;
        private System.Windows.Forms.Label LabelWelcome;
        private System.Windows.Forms.Label LabelDesc;
        private System.Windows.Forms.Label LabelNextInfo;
        private DevComponents.DotNetBar.WizardPage ImportSourcePage;
        private DevComponents.DotNetBar.WizardPage ImportFilterPage;
        private DevComponents.DotNetBar.WizardPage ImportPreviewPage;
        private DevComponents.DotNetBar.WizardPage ImportSummaryPage;
        private ImportCars.ImportSourceCanv ImportSourceCanv;
        private Torlafen.CardFiles.Cars.ImportCars.ImportFilterCanv ImportFilterCanv;
        private Torlafen.CardFiles.Cars.ImportCars.ImportPreviewCanv ImportPreviewCanv;
        private System.Windows.Forms.Label label3;
        private DevComponents.DotNetBar.Controls.ProgressBarX progressBarX1;
        private System.Windows.Forms.RichTextBox RichTextBox1;
        private System.ComponentModel.BackgroundWorker BGWorker1;
    }
}
