namespace Torlafen.Alarms
{
    partial class FWizAddAlarm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.WizardAlarms = new DevComponents.DotNetBar.Wizard();
            this.WizAlarmWelcomePage = new DevComponents.DotNetBar.WizardPage();
            this.LabelWelcome = new System.Windows.Forms.Label();
            this.LabelDesc = new System.Windows.Forms.Label();
            this.LabelNext = new System.Windows.Forms.Label();
            this.WizSelectMOPage = new DevComponents.DotNetBar.WizardPage();
            this.AlarmObjectsTree = new Torlafen.Alarms.AlarmObjects();
            this.ObjectsTree = new Torlafen.CommonComp.ObjectTreeView(this.components);
            this.WizAlarmTypePage = new DevComponents.DotNetBar.WizardPage();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.PanelMsg = new DevComponents.DotNetBar.PanelEx();
            this.LabelMessage = new Torlafen.Kernel.GMarkupLabel();
            this.BrwsTable = new Torlafen.CommonComp.BrwsTable(this.components);
            this.WizAlarmParamsPage = new DevComponents.DotNetBar.WizardPage();
            this.WizAlarmPeriodPage = new DevComponents.DotNetBar.WizardPage();
            this.DelaysCanv = new Torlafen.Alarms.Canvas.DelayAlarmCanv();
            this.AlarmPeriod = new Torlafen.Alarms.AlarmPeriodCanv();
            this.GroupIcoList = new System.Windows.Forms.ImageList(this.components);
            this.WizardAlarms.SuspendLayout();
            this.WizAlarmWelcomePage.SuspendLayout();
            this.WizSelectMOPage.SuspendLayout();
            this.AlarmObjectsTree.SuspendLayout();
            this.WizAlarmTypePage.SuspendLayout();
            this.panelEx1.SuspendLayout();
            this.PanelMsg.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BrwsTable)).BeginInit();
            this.WizAlarmPeriodPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // WizardAlarms
            // 
            this.WizardAlarms.Cursor = System.Windows.Forms.Cursors.Default;
            this.WizardAlarms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WizardAlarms.FinishButtonAlwaysVisible = true;
            this.WizardAlarms.FinishButtonTabIndex = 3;
            this.WizardAlarms.FooterStyle.BackColor = System.Drawing.SystemColors.Control;
            this.WizardAlarms.FooterStyle.BackColorGradientAngle = 90;
            this.WizardAlarms.FooterStyle.BorderBottomWidth = 1;
            this.WizardAlarms.FooterStyle.BorderColor = System.Drawing.SystemColors.Control;
            this.WizardAlarms.FooterStyle.BorderLeftWidth = 1;
            this.WizardAlarms.FooterStyle.BorderRightWidth = 1;
            this.WizardAlarms.FooterStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Etched;
            this.WizardAlarms.FooterStyle.BorderTopColor = System.Drawing.SystemColors.Control;
            this.WizardAlarms.FooterStyle.BorderTopWidth = 1;
            this.WizardAlarms.FooterStyle.Class = "";
            this.WizardAlarms.FooterStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizardAlarms.FooterStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.WizardAlarms.FooterStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.WizardAlarms.FormCancelButton = DevComponents.DotNetBar.eWizardFormCancelButton.Cancel;
            this.WizardAlarms.HeaderCaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.WizardAlarms.HeaderStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.WizardAlarms.HeaderStyle.BackColorGradientAngle = 90;
            this.WizardAlarms.HeaderStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Etched;
            this.WizardAlarms.HeaderStyle.BorderBottomWidth = 1;
            this.WizardAlarms.HeaderStyle.BorderColor = System.Drawing.SystemColors.Control;
            this.WizardAlarms.HeaderStyle.BorderLeftWidth = 1;
            this.WizardAlarms.HeaderStyle.BorderRightWidth = 1;
            this.WizardAlarms.HeaderStyle.BorderTopWidth = 1;
            this.WizardAlarms.HeaderStyle.Class = "";
            this.WizardAlarms.HeaderStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizardAlarms.HeaderStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.WizardAlarms.HeaderStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.WizardAlarms.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.WizardAlarms.Location = new System.Drawing.Point(0, 0);
            this.WizardAlarms.Name = "WizardAlarms";
            this.WizardAlarms.Size = new System.Drawing.Size(639, 426);
            this.WizardAlarms.TabIndex = 1;
            this.WizardAlarms.WizardPages.AddRange(new DevComponents.DotNetBar.WizardPage[] {
            this.WizAlarmWelcomePage,
            this.WizSelectMOPage,
            this.WizAlarmTypePage,
            this.WizAlarmParamsPage,
            this.WizAlarmPeriodPage});
            this.WizardAlarms.BackButtonClick += new System.ComponentModel.CancelEventHandler(this.OnBtnBackClick);
            this.WizardAlarms.NextButtonClick += new System.ComponentModel.CancelEventHandler(this.OnBtnNextClick);
            this.WizardAlarms.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.OnBtnFinishClick);
            this.WizardAlarms.CancelButtonClick += new System.ComponentModel.CancelEventHandler(this.OnBtnCancelClick);
            this.WizardAlarms.HelpButtonClick += new System.ComponentModel.CancelEventHandler(this.OnBtnHelpClick);
            this.WizardAlarms.WizardPageChanging += new DevComponents.DotNetBar.WizardCancelPageChangeEventHandler(this.OnPageChanging);
            this.WizardAlarms.WizardPageChanged += new DevComponents.DotNetBar.WizardPageChangeEventHandler(this.OnPageChanged);
            // 
            // WizAlarmWelcomePage
            // 
            this.WizAlarmWelcomePage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WizAlarmWelcomePage.BackColor = System.Drawing.Color.White;
            this.WizAlarmWelcomePage.Controls.Add(this.LabelWelcome);
            this.WizAlarmWelcomePage.Controls.Add(this.LabelDesc);
            this.WizAlarmWelcomePage.Controls.Add(this.LabelNext);
            this.WizAlarmWelcomePage.InteriorPage = false;
            this.WizAlarmWelcomePage.Location = new System.Drawing.Point(0, 0);
            this.WizAlarmWelcomePage.Name = "WizAlarmWelcomePage";
            this.WizAlarmWelcomePage.Size = new System.Drawing.Size(639, 380);
            this.WizAlarmWelcomePage.Style.BackColor = System.Drawing.Color.White;
            this.WizAlarmWelcomePage.Style.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.RightCenter;
            this.WizAlarmWelcomePage.Style.Class = "";
            this.WizAlarmWelcomePage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizAlarmWelcomePage.StyleMouseDown.Class = "";
            this.WizAlarmWelcomePage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizAlarmWelcomePage.StyleMouseOver.Class = "";
            this.WizAlarmWelcomePage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizAlarmWelcomePage.TabIndex = 7;
            // 
            // LabelWelcome
            // 
            this.LabelWelcome.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelWelcome.BackColor = System.Drawing.Color.Transparent;
            this.LabelWelcome.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F);
            this.LabelWelcome.Location = new System.Drawing.Point(210, 18);
            this.LabelWelcome.Name = "LabelWelcome";
            this.LabelWelcome.Size = new System.Drawing.Size(415, 66);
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
            this.LabelDesc.Size = new System.Drawing.Size(414, 248);
            this.LabelDesc.TabIndex = 1;
            this.LabelDesc.Text = "This wizard will guide you through the <Enter Process Name>.\r\n\r\n<Enter brief description of the process wizard is covering.>";
            // 
            // LabelNext
            // 
            this.LabelNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LabelNext.BackColor = System.Drawing.Color.Transparent;
            this.LabelNext.Location = new System.Drawing.Point(210, 357);
            this.LabelNext.Name = "LabelNext";
            this.LabelNext.Size = new System.Drawing.Size(120, 13);
            this.LabelNext.TabIndex = 2;
            this.LabelNext.Text = "To continue, click Next.";
            // 
            // WizSelectMOPage
            // 
            this.WizSelectMOPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WizSelectMOPage.AntiAlias = false;
            this.WizSelectMOPage.Controls.Add(this.AlarmObjectsTree);
            this.WizSelectMOPage.Location = new System.Drawing.Point(7, 72);
            this.WizSelectMOPage.Name = "WizSelectMOPage";
            this.WizSelectMOPage.PageDescription = "< Wizard step description >";
            this.WizSelectMOPage.PageTitle = "< Wizard step title >";
            this.WizSelectMOPage.Size = new System.Drawing.Size(625, 296);
            this.WizSelectMOPage.Style.Class = "";
            this.WizSelectMOPage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizSelectMOPage.StyleMouseDown.Class = "";
            this.WizSelectMOPage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizSelectMOPage.StyleMouseOver.Class = "";
            this.WizSelectMOPage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizSelectMOPage.TabIndex = 8;
            // 
            // AlarmObjectsTree
            // 
            this.AlarmObjectsTree.Controls.Add(this.ObjectsTree);
            this.AlarmObjectsTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AlarmObjectsTree.Location = new System.Drawing.Point(0, 0);
            this.AlarmObjectsTree.Name = "AlarmObjectsTree";
            this.AlarmObjectsTree.Size = new System.Drawing.Size(625, 296);
            this.AlarmObjectsTree.TabIndex = 4;
            // 
            // ObjectsTree
            // 
            this.ObjectsTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ObjectsTree.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.ObjectsTree.HideSelection = false;
            this.ObjectsTree.Location = new System.Drawing.Point(0, 0);
            this.ObjectsTree.Name = "ObjectsTree";
            this.ObjectsTree.OnlyArchived = false;
            this.ObjectsTree.ShowArchived = false;
            this.ObjectsTree.Size = new System.Drawing.Size(625, 296);
            this.ObjectsTree.TabIndex = 0;
            // 
            // WizAlarmTypePage
            // 
            this.WizAlarmTypePage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WizAlarmTypePage.AntiAlias = false;
            this.WizAlarmTypePage.Controls.Add(this.panelEx1);
            this.WizAlarmTypePage.Controls.Add(this.BrwsTable);
            this.WizAlarmTypePage.Location = new System.Drawing.Point(7, 72);
            this.WizAlarmTypePage.Name = "WizAlarmTypePage";
            this.WizAlarmTypePage.PageDescription = "< Wizard step description >";
            this.WizAlarmTypePage.PageTitle = "< Wizard step title >";
            this.WizAlarmTypePage.Size = new System.Drawing.Size(625, 296);
            this.WizAlarmTypePage.Style.Class = "";
            this.WizAlarmTypePage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizAlarmTypePage.StyleMouseDown.Class = "";
            this.WizAlarmTypePage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizAlarmTypePage.StyleMouseOver.Class = "";
            this.WizAlarmTypePage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizAlarmTypePage.TabIndex = 9;
            // 
            // panelEx1
            // 
            this.panelEx1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.Controls.Add(this.PanelMsg);
            this.panelEx1.Location = new System.Drawing.Point(5, 236);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Padding = new System.Windows.Forms.Padding(1);
            this.panelEx1.Size = new System.Drawing.Size(615, 60);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 11;
            this.panelEx1.Text = "panelEx1";
            // 
            // PanelMsg
            // 
            this.PanelMsg.AutoScroll = true;
            this.PanelMsg.CanvasColor = System.Drawing.SystemColors.Control;
            this.PanelMsg.Controls.Add(this.LabelMessage);
            this.PanelMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PanelMsg.Location = new System.Drawing.Point(1, 1);
            this.PanelMsg.Name = "PanelMsg";
            this.PanelMsg.Padding = new System.Windows.Forms.Padding(1);
            this.PanelMsg.Size = new System.Drawing.Size(613, 58);
            this.PanelMsg.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.PanelMsg.Style.BackColor1.Color = System.Drawing.Color.MintCream;
            this.PanelMsg.Style.BackColor2.Color = System.Drawing.Color.MintCream;
            this.PanelMsg.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.PanelMsg.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.PanelMsg.Style.GradientAngle = 90;
            this.PanelMsg.TabIndex = 9;
            // 
            // LabelMessage
            // 
            this.LabelMessage.BackColor = System.Drawing.Color.Transparent;
            this.LabelMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelMessage.Location = new System.Drawing.Point(1, 1);
            this.LabelMessage.Name = "LabelMessage";
            this.LabelMessage.Padding = new System.Windows.Forms.Padding(3);
            this.LabelMessage.RenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.LabelMessage.Size = new System.Drawing.Size(611, 56);
            this.LabelMessage.TabIndex = 4;
            // 
            // BrwsTable
            // 
            this.BrwsTable.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
            this.BrwsTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BrwsTable.FullRowSelect = true;
            this.BrwsTable.GridLines = XPTable.Models.GridLines.Both;
            this.BrwsTable.Location = new System.Drawing.Point(5, 3);
            this.BrwsTable.Name = "BrwsTable";
            this.BrwsTable.NoItemsText = "";
            this.BrwsTable.Size = new System.Drawing.Size(615, 227);
            this.BrwsTable.SortedColumnBackColor = System.Drawing.Color.Transparent;
            this.BrwsTable.TabIndex = 3;
            this.BrwsTable.Text = "brwsTable1";
            this.BrwsTable.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.OnAlarmTypeChanged);
            // 
            // WizAlarmParamsPage
            // 
            this.WizAlarmParamsPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WizAlarmParamsPage.AntiAlias = false;
            this.WizAlarmParamsPage.Location = new System.Drawing.Point(7, 72);
            this.WizAlarmParamsPage.Name = "WizAlarmParamsPage";
            this.WizAlarmParamsPage.PageDescription = "< Wizard step description >";
            this.WizAlarmParamsPage.PageTitle = "< Wizard step title >";
            this.WizAlarmParamsPage.Size = new System.Drawing.Size(625, 296);
            this.WizAlarmParamsPage.Style.Class = "";
            this.WizAlarmParamsPage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizAlarmParamsPage.StyleMouseDown.Class = "";
            this.WizAlarmParamsPage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizAlarmParamsPage.StyleMouseOver.Class = "";
            this.WizAlarmParamsPage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizAlarmParamsPage.TabIndex = 10;
            // 
            // WizAlarmPeriodPage
            // 
            this.WizAlarmPeriodPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WizAlarmPeriodPage.AntiAlias = false;
            this.WizAlarmPeriodPage.Controls.Add(this.DelaysCanv);
            this.WizAlarmPeriodPage.Controls.Add(this.AlarmPeriod);
            this.WizAlarmPeriodPage.Location = new System.Drawing.Point(7, 72);
            this.WizAlarmPeriodPage.Name = "WizAlarmPeriodPage";
            this.WizAlarmPeriodPage.PageDescription = "< Wizard step description >";
            this.WizAlarmPeriodPage.PageTitle = "< Wizard step title >";
            this.WizAlarmPeriodPage.Size = new System.Drawing.Size(625, 296);
            this.WizAlarmPeriodPage.Style.Class = "";
            this.WizAlarmPeriodPage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizAlarmPeriodPage.StyleMouseDown.Class = "";
            this.WizAlarmPeriodPage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizAlarmPeriodPage.StyleMouseOver.Class = "";
            this.WizAlarmPeriodPage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizAlarmPeriodPage.TabIndex = 11;
            // 
            // DelaysCanv
            // 
            this.DelaysCanv.Location = new System.Drawing.Point(65, 152);
            this.DelaysCanv.Name = "DelaysCanv";
            this.DelaysCanv.Size = new System.Drawing.Size(464, 111);
            this.DelaysCanv.TabIndex = 1;
            // 
            // AlarmPeriod
            // 
            this.AlarmPeriod.Location = new System.Drawing.Point(65, 3);
            this.AlarmPeriod.Name = "AlarmPeriod";
            this.AlarmPeriod.Size = new System.Drawing.Size(464, 143);
            this.AlarmPeriod.TabIndex = 0;
            // 
            // GroupIcoList
            // 
            this.GroupIcoList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.GroupIcoList.ImageSize = new System.Drawing.Size(16, 16);
            this.GroupIcoList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // FWizAddAlarm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(639, 426);
            this.Controls.Add(this.WizardAlarms);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FWizAddAlarm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FWizAddAlarm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosingPage);
            this.WizardAlarms.ResumeLayout(false);
            this.WizAlarmWelcomePage.ResumeLayout(false);
            this.WizSelectMOPage.ResumeLayout(false);
            this.AlarmObjectsTree.ResumeLayout(false);
            this.WizAlarmTypePage.ResumeLayout(false);
            this.panelEx1.ResumeLayout(false);
            this.PanelMsg.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BrwsTable)).EndInit();
            this.WizAlarmPeriodPage.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private DevComponents.DotNetBar.Wizard WizardAlarms;
        private DevComponents.DotNetBar.WizardPage WizAlarmWelcomePage;
        private System.Windows.Forms.Label LabelWelcome;
        private System.Windows.Forms.Label LabelDesc;
        private System.Windows.Forms.Label LabelNext;
        private DevComponents.DotNetBar.WizardPage WizSelectMOPage;
        private Torlafen.Alarms.AlarmObjects AlarmObjectsTree;
        private Torlafen.CommonComp.ObjectTreeView ObjectsTree;
        private DevComponents.DotNetBar.WizardPage WizAlarmTypePage;
        private Torlafen.CommonComp.BrwsTable BrwsTable;
        private DevComponents.DotNetBar.WizardPage WizAlarmParamsPage;
        private DevComponents.DotNetBar.WizardPage WizAlarmPeriodPage;
        private System.Windows.Forms.ImageList GroupIcoList;
        private Torlafen.Alarms.AlarmPeriodCanv AlarmPeriod;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private Torlafen.Alarms.Canvas.DelayAlarmCanv DelaysCanv;
    }
}
