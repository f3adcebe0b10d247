using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.Plugins;
using DevComponents.DotNetBar;
using Torlafen.DataTypes;
using Shared.Communication3;
using Torlafen.LangTools;


namespace Torlafen.Service
{
	internal class FWizEvent : Form, ILocalizable, IFormPlugin
	{
    private BaseEventParams mVehicleData;
    private AggregValueParams mParams;
    private EventConditionParams mNewAgg = new EventConditionParams();
    private EventConditionParams mCurrentAgg;
    private System.ComponentModel.IContainer components;
    private Wizard WizardEvent;
    private WizardPage WizardPageWelcome;
    private Label LabelWelcome;
    private Label LabelDesc;
    private Label LabelNextInfo;
    private WizardPage EventStartPage;
    private WizardPage EventParamsPage;
    private EventAggOptionsCanv AggOptionsCanv;
    private EventParamsCanv ParamsCanv;

    public FWizEvent()
		{
			InitializeComponent();
			Localize();
      ChangeSkin();
		}
    #region IFormPlugin Members

    public FormInfo Info
    {
      get { throw new NotImplementedException(); }
      set { throw new NotImplementedException(); }
    }

    public System.Drawing.Icon FormIcon
    {
      get { throw new NotImplementedException(); }
    }

    public Dictionary<Torlafen.Plugins.EFormImage, System.Drawing.Image> FormImages
    {
      get { throw new NotImplementedException(); }
    }

    public void Localize()
    {
      if (LC.Localizer != null)
      {
        Text = LC.Localizer["Service.FWizEventTitle"];

        WizardEvent.BackButtonText = LC.Localizer["Common.BackButtonText"];
        WizardEvent.NextButtonText = LC.Localizer["Common.NextButtonText"];
        WizardEvent.FinishButtonText = LC.Localizer["Common.Button_Save"];
        WizardEvent.CancelButtonText = LC.Localizer["Common.Button_Cancel"];
        WizardEvent.HelpButtonText = LC.Localizer["Common.Button_Help"];
        LabelWelcome.Text = LC.Localizer["Service.EventWizWelcome"];
        LabelDesc.Text = LC.Localizer["Service.EventWizDesc"];
        LabelNextInfo.Text = LC.Localizer["CardFiles.LabelWizardNext"];

        EventStartPage.PageTitle = LC.Localizer["Service.EventStartPageTitle"];
        EventStartPage.PageDescription = LC.Localizer["Service.EventStartPageDesc"]; 
        EventParamsPage.PageTitle = LC.Localizer["Service.EventParamsPageTitle"];
        EventParamsPage.PageDescription = LC.Localizer["Service.EventParamsPageDesc"]; 
      }
    }

    public void InitContent()
    {
      EventStartPage.Tag = 0;
      EventParamsPage.Tag = 1;

      AggOptionsCanv.AggregateValue = mParams;
      AggOptionsCanv.CurrentAggregation = mCurrentAgg;
      AggOptionsCanv.Init();

      ParamsCanv.VehicleData = mVehicleData;
      ParamsCanv.AggregateValue = mParams;
      ParamsCanv.CurrentAggregation = mCurrentAgg;
      ParamsCanv.Init();
    }

#endregion

    private void ChangeSkin()
    {
      WizardEvent.FooterStyle.BackgroundImage = ResData.Properties.Resources.LogoTTsm32_10;
      WizardEvent.FooterStyle.BackgroundImagePosition = eStyleBackgroundImage.BottomRight;

      WizardEvent.HeaderStyle.BackgroundImage = ResData.Properties.Resources.WizDes01;
      WizardEvent.HeaderStyle.BackgroundImagePosition = eStyleBackgroundImage.Center;
    }

    private void OnBtnNextClick(object sender, System.ComponentModel.CancelEventArgs e)
    {
      if (WizardEvent.SelectedPage.Tag == null) { return; }

      switch ((int)WizardEvent.SelectedPage.Tag)
      {
        case 0:
          if (!AggOptionsCanv.ReadData(mNewAgg, false)) { e.Cancel = true; }
          break;
      }
    }

    private void OnBtnHelpClick(object sender, System.ComponentModel.CancelEventArgs e)
    {
      AGS.ShowHelp(this, "FWizEvent");
    }

    private void OnBtnFinishClick(object sender, System.ComponentModel.CancelEventArgs e)
    {
      if(!ParamsCanv.ReadData(mNewAgg,false))
      { return; }
      BaseEventParamsWriter wr = new BaseEventParamsWriter();
      wr.IdMeasureObject = mVehicleData.IdMeasureObject;
      wr.IdAggregateValue = mParams.IdAggregationValue;
      if (mCurrentAgg != null && AggOptionsCanv.ChBoxContinueAggreg.Checked)
      {
        wr.IdCurrentCondition = mCurrentAgg.IdEventCondition.Value;
        wr.ChangeType = AggChangeType.Continue;
      }
      else
      { 
        wr.IdCurrentCondition = 0; 
        wr.ChangeType = AggChangeType.AddNew;
      }
      wr.Params = mNewAgg;
      if (!wr.Save())
      { return; } 
      this.DialogResult = DialogResult.OK;
      this.Close();
      AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(
        DataTypes.CardFiles.CurrentEventCondition,ModTypes.Add, mNewAgg.IdEventCondition.Value,
        AGS.ApplicationToken),typeof(MSG_CardFileMsgReply));
    }

    private void OnBtnCancelClick(object sender, System.ComponentModel.CancelEventArgs e)
    {
      if (TorlafenMessageBox.Show(LC.Localizer["CardFiles.MsgCancelWizard"], LC.Localizer["CardFiles.msgTitleCancelWizard"],
                              MessageBoxButtons.YesNo, MessageBoxIconA.Question) == DialogResult.Yes)
      { Close(); }
    }

    public BaseEventParams VehicleData
    {
      get { return mVehicleData; }
      set { mVehicleData = value; }
    }

    public AggregValueParams AggregateValue
    {
      get { return mParams; }
      set { mParams = value; }
    }

    public EventConditionParams CurrentAggregation
    {
      get { return mCurrentAgg; }
      set { mCurrentAgg = value; }
    }

    public EventConditionParams NewAggregation
    {
      get { return mNewAgg; }
    }

    public bool ContinueCurrent
    {
      get { return AggOptionsCanv.ChBoxContinueAggreg.Checked; }
    }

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
      this.WizardEvent = new DevComponents.DotNetBar.Wizard();
      this.WizardPageWelcome = new DevComponents.DotNetBar.WizardPage();
      this.LabelWelcome = new System.Windows.Forms.Label();
      this.LabelDesc = new System.Windows.Forms.Label();
      this.LabelNextInfo = new System.Windows.Forms.Label();
      this.EventStartPage = new DevComponents.DotNetBar.WizardPage();
      this.AggOptionsCanv = new Torlafen.Service.EventAggOptionsCanv();
      this.EventParamsPage = new DevComponents.DotNetBar.WizardPage();
      this.ParamsCanv = new Torlafen.Service.EventParamsCanv();
      this.WizardEvent.SuspendLayout();
      this.WizardPageWelcome.SuspendLayout();
      this.EventStartPage.SuspendLayout();
      this.EventParamsPage.SuspendLayout();
      this.SuspendLayout();
      // 
      // WizardEvent
      // 
      this.WizardEvent.Cursor = System.Windows.Forms.Cursors.Default;
      this.WizardEvent.Dock = System.Windows.Forms.DockStyle.Fill;
      this.WizardEvent.FinishButtonTabIndex = 3;
      // 
      // 
      // 
      this.WizardEvent.FooterStyle.BackColor = System.Drawing.SystemColors.Control;
      this.WizardEvent.FooterStyle.BackColorGradientAngle = 90;
      this.WizardEvent.FooterStyle.BorderBottomWidth = 1;
      this.WizardEvent.FooterStyle.BorderColor = System.Drawing.SystemColors.Control;
      this.WizardEvent.FooterStyle.BorderLeftWidth = 1;
      this.WizardEvent.FooterStyle.BorderRightWidth = 1;
      this.WizardEvent.FooterStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Etched;
      this.WizardEvent.FooterStyle.BorderTopColor = System.Drawing.SystemColors.Control;
      this.WizardEvent.FooterStyle.BorderTopWidth = 1;
      this.WizardEvent.FooterStyle.Class = "";
      this.WizardEvent.FooterStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.WizardEvent.FooterStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
      this.WizardEvent.FooterStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
      this.WizardEvent.HeaderCaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.WizardEvent.HeaderImage = global::Torlafen.Service.Properties.Resources.kreator_agregacje_logo;
      // 
      // 
      // 
      this.WizardEvent.HeaderStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      this.WizardEvent.HeaderStyle.BackColorGradientAngle = 90;
      this.WizardEvent.HeaderStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Etched;
      this.WizardEvent.HeaderStyle.BorderBottomWidth = 1;
      this.WizardEvent.HeaderStyle.BorderColor = System.Drawing.SystemColors.Control;
      this.WizardEvent.HeaderStyle.BorderLeftWidth = 1;
      this.WizardEvent.HeaderStyle.BorderRightWidth = 1;
      this.WizardEvent.HeaderStyle.BorderTopWidth = 1;
      this.WizardEvent.HeaderStyle.Class = "";
      this.WizardEvent.HeaderStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.WizardEvent.HeaderStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
      this.WizardEvent.HeaderStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
      this.WizardEvent.Location = new System.Drawing.Point(0, 0);
      this.WizardEvent.Name = "WizardEvent";
      this.WizardEvent.Size = new System.Drawing.Size(646, 389);
      this.WizardEvent.TabIndex = 0;
      this.WizardEvent.WizardPages.AddRange(new DevComponents.DotNetBar.WizardPage[] {
            this.WizardPageWelcome,
            this.EventStartPage,
            this.EventParamsPage});
      this.WizardEvent.CancelButtonClick += new System.ComponentModel.CancelEventHandler(this.OnBtnCancelClick);
      this.WizardEvent.NextButtonClick += new System.ComponentModel.CancelEventHandler(this.OnBtnNextClick);
      this.WizardEvent.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.OnBtnFinishClick);
      this.WizardEvent.HelpButtonClick += new System.ComponentModel.CancelEventHandler(this.OnBtnHelpClick);
      // 
      // WizardPageWelcome
      // 
      this.WizardPageWelcome.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.WizardPageWelcome.BackColor = System.Drawing.Color.White;
      this.WizardPageWelcome.Controls.Add(this.LabelWelcome);
      this.WizardPageWelcome.Controls.Add(this.LabelDesc);
      this.WizardPageWelcome.Controls.Add(this.LabelNextInfo);
      // 
      // 
      // 
      this.WizardPageWelcome.InteriorPage = false;
      this.WizardPageWelcome.Location = new System.Drawing.Point(0, 0);
      this.WizardPageWelcome.Name = "WizardPageWelcome";
      this.WizardPageWelcome.Size = new System.Drawing.Size(646, 343);
      // 
      // 
      // 
      this.WizardPageWelcome.Style.BackColor = System.Drawing.Color.White;
      this.WizardPageWelcome.Style.BackgroundImage = global::Torlafen.Service.Properties.Resources.kreator_agregacje;
      this.WizardPageWelcome.Style.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.BottomRight;
      this.WizardPageWelcome.Style.Class = "";
      this.WizardPageWelcome.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      // 
      // 
      // 
      this.WizardPageWelcome.StyleMouseDown.Class = "";
      this.WizardPageWelcome.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      // 
      // 
      // 
      this.WizardPageWelcome.StyleMouseOver.Class = "";
      this.WizardPageWelcome.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.WizardPageWelcome.TabIndex = 7;
      // 
      // LabelWelcome
      // 
      this.LabelWelcome.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.LabelWelcome.BackColor = System.Drawing.Color.Transparent;
      this.LabelWelcome.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F);
      this.LabelWelcome.Location = new System.Drawing.Point(210, 18);
      this.LabelWelcome.Name = "LabelWelcome";
      this.LabelWelcome.Size = new System.Drawing.Size(422, 66);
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
      this.LabelDesc.Size = new System.Drawing.Size(421, 211);
      this.LabelDesc.TabIndex = 1;
      this.LabelDesc.Text = "This wizard will guide you through the <Enter Process Name>.\r\n\r\n<Enter brief de" +
          "scription of the process wizard is covering.>";
      // 
      // LabelNextInfo
      // 
      this.LabelNextInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.LabelNextInfo.BackColor = System.Drawing.Color.Transparent;
      this.LabelNextInfo.Location = new System.Drawing.Point(210, 320);
      this.LabelNextInfo.Name = "LabelNextInfo";
      this.LabelNextInfo.Size = new System.Drawing.Size(120, 13);
      this.LabelNextInfo.TabIndex = 2;
      this.LabelNextInfo.Text = "To continue, click Next.";
      // 
      // EventStartPage
      // 
      this.EventStartPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.EventStartPage.AntiAlias = false;
      this.EventStartPage.Controls.Add(this.AggOptionsCanv);
      this.EventStartPage.Location = new System.Drawing.Point(7, 72);
      this.EventStartPage.Name = "EventStartPage";
      this.EventStartPage.PageDescription = "< Wizard step description >";
      this.EventStartPage.PageTitle = "< Wizard step title >";
      this.EventStartPage.Size = new System.Drawing.Size(632, 259);
      // 
      // 
      // 
      this.EventStartPage.Style.Class = "";
      this.EventStartPage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      // 
      // 
      // 
      this.EventStartPage.StyleMouseDown.Class = "";
      this.EventStartPage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      // 
      // 
      // 
      this.EventStartPage.StyleMouseOver.Class = "";
      this.EventStartPage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.EventStartPage.TabIndex = 8;
      // 
      // AggOptionsCanv
      // 
      this.AggOptionsCanv.AddMode = true;
      this.AggOptionsCanv.AggregateValue = null;
      this.AggOptionsCanv.CurrentAggregation = null;
      this.AggOptionsCanv.Location = new System.Drawing.Point(5, 0);
      this.AggOptionsCanv.Name = "AggOptionsCanv";
      this.AggOptionsCanv.Size = new System.Drawing.Size(622, 259);
      this.AggOptionsCanv.TabIndex = 0;
      // 
      // EventParamsPage
      // 
      this.EventParamsPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.EventParamsPage.AntiAlias = false;
      this.EventParamsPage.Controls.Add(this.ParamsCanv);
      this.EventParamsPage.Location = new System.Drawing.Point(7, 72);
      this.EventParamsPage.Name = "EventParamsPage";
      this.EventParamsPage.PageDescription = "< Wizard step description >";
      this.EventParamsPage.PageTitle = "< Wizard step title >";
      this.EventParamsPage.Size = new System.Drawing.Size(632, 259);
      // 
      // 
      // 
      this.EventParamsPage.Style.Class = "";
      this.EventParamsPage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      // 
      // 
      // 
      this.EventParamsPage.StyleMouseDown.Class = "";
      this.EventParamsPage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      // 
      // 
      // 
      this.EventParamsPage.StyleMouseOver.Class = "";
      this.EventParamsPage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.EventParamsPage.TabIndex = 9;
      // 
      // ParamsCanv
      // 
      this.ParamsCanv.AddMode = true;
      this.ParamsCanv.AggregateValue = null;
      this.ParamsCanv.CurrentAggregation = null;
      this.ParamsCanv.Location = new System.Drawing.Point(0, 0);
      this.ParamsCanv.Name = "ParamsCanv";
      this.ParamsCanv.Size = new System.Drawing.Size(632, 259);
      this.ParamsCanv.TabIndex = 0;
      this.ParamsCanv.VehicleData = null;
      // 
      // FWizEvent
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(646, 389);
      this.Controls.Add(this.WizardEvent);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FWizEvent";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Text = "FWizEvent";
      this.WizardEvent.ResumeLayout(false);
      this.WizardPageWelcome.ResumeLayout(false);
      this.EventStartPage.ResumeLayout(false);
      this.EventParamsPage.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion
  }
}
