/*
 * A docked window that lists fuel aggregation items and shows their live aggregation status pushed
 * from the diagnostic connection. InitContent builds the content pane, then subscribes to status
 * messages and turns on the aggregation-status view, but only if SetGrants has already granted
 * access. OnFormClosed unsubscribes and turns the view off when nothing else still listens. The
 * content pane reports the selected item through RefreshStatus. That item is kept in mActItem and
 * decides which toolbar buttons are enabled and what Recalc and Delete act on.
 */
namespace Torlafen.Service
{
  using CardFiles = Torlafen.DataTypes.CardFiles;
  #region usings

  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Windows.Forms;
  using Torlafen.BaseForms;
  using Torlafen.DataTypes;
  using Torlafen.LangTools;
  using Torlafen.Kernel;
  using Torlafen.Plugins;
  using DevComponents.DotNetBar;
  using Shared.Communication3;
  using Torlafen.ResData;
  using FentaTo.Communication;
  using Torlafen.Service.Properties;
  using WeifenLuo.WinFormsUI.Docking;
  #endregion

  public partial class FFuelAggStatus : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
  {
    #region fields
    /// <summary>
    /// Informaion about card file
    /// </summary>
    private static FormInfo mFormInfo;
    /// <summary>
    /// Content
    /// </summary>
    private FuelStatusContent mContent;
    /// <summary>
    /// Right to acces denird/granted.
    /// </summary>
    private bool mAccessGranted;
    /// <summary>
    /// Actual fuel aggregation.
    /// </summary>
    FuelAggregation mActItem;
    #endregion

    #region constructor
    public FFuelAggStatus()
    {
      // Localize and ChangeColors must come after InitializeComponent, because they set hints and
      // images on toolbar items it creates. ChangeColors replaces the designer's FStatus16
      // placeholder images.
      InitializeComponent();
      Localize();
      ChangeColors();
    }
    #endregion

    #region ILocalizable Members

    /// <summary>
    /// Localize the control declaration according the current culture
    /// </summary>
    public void Localize()
    {
      // Without a localizer, the title and buttons keep their designer values and get no hints.
      if (LC.Localizer != null)
      {
        Text = LC.Localizer["Service.FFuelAggStatusTitle"];
        AddHint(BItemHelp, LC.Localizer["CardFiles.HelpTitle"], "", LC.Localizer["CardFiles.HelpHint"]);
        AddHint(BItemRefresh, LC.Localizer["Service.BItemRefreshTitle"], "", LC.Localizer["Service.BItemRefreshHint"]);
        AddHint(BItemRecalc, LC.Localizer["Service.RecalcTitleHint"], "", LC.Localizer["Service.FuelRecalcHint"]);
        AddHint(BItemDel, LC.Localizer["CardFiles.DelTitle"], "", LC.Localizer["Service.FuelBtnDelHint"]);
        AddHint(BItemArchived, LC.Localizer["CardFiles.ArchivedTitle"], "", LC.Localizer["CardFiles.ShowArchivedHint"]);
        AddHint(TBoxFilter, LC.Localizer["Service.FilterTitle"], "", LC.Localizer["Service.FilterHint"]);
      }
    }
    #endregion

    #region IFormInitialize Members
    public bool InitContent()
    {
      // The content pane is created before the status subscription, because OnAggregStatusChange
      // forwards messages to mContent.
      this.Icon = Service.Properties.Resources.FuelCardFile;
      mContent = new FuelStatusContent(this);
      mContent.InitContent();
      mContent.Show(DocPanel);
      // Placeholder timestamp shown until RefreshStatus receives an item that has a refresh time.
      this.StatusBar.LabelLastDate.Text = "....-..-.. ..:..:..";
      // Without a connection or without access, the form neither subscribes nor touches the status
      // label.
      if ((AGS.DiagConn != null) && mAccessGranted)
      {
        AGS.DiagConn.AggregStatusMessageEvent += new DiagConn2.AggregStatusMessageDelegate(OnAggregStatusChange);
        // The result of enabling the view selects the text and icon: failure shows NoAccess16,
        // success shows Hyperlink16.
        if (!AGS.DiagConn.EnabledDiagnosticViewT(true, ViewType.VIEW_AGGREG_STATUS, null))
        {
          StatusBar.LabelStatus.Text = LC.Localizer["Service.ConnectionFail"];
          StatusBar.LabelStateIcon.Image = ResData.Properties.Resources.NoAccess16;
        }
        else
        {
          StatusBar.LabelStatus.Text = LC.Localizer["Service.ConnectionOK"];
          StatusBar.LabelStateIcon.Image = ResData.Properties.Resources.Hyperlink16;
        }
      }
      // Recalc and Delete start disabled. Refresh follows mAccessGranted alone.
      EnableButtons(false);
      
      return true;
    }
    #endregion

    #region events handlers
    protected override void OnFormClosed(FormClosedEventArgs e)
    {
      if (AGS.DiagConn != null)
      {
        // Removal works with a new delegate instance, since delegates compare equal by target and
        // method.
        AGS.DiagConn.AggregStatusMessageEvent -= new DiagConn2.AggregStatusMessageDelegate(OnAggregStatusChange);
        // The view is switched off only when IsAggregStatusListened is false, so other listeners
        // keep receiving status.
        if (!AGS.DiagConn.IsAggregStatusListened)
        {
          AGS.DiagConn.EnabledDiagnosticViewT(false, ViewType.VIEW_AGGREG_STATUS, null);
        }
      }
      base.OnFormClosed(e);
    }
    #endregion

    #region public methods

    public override void RefreshContent(ERefreshReason reason, RefreshArgs param)
    {
      base.RefreshContent(reason, param);
      // DataChanged and LangChanged are skipped here. For other reasons, the form reloads only
      // when the change concerns fuel aggregations, kontragents or lists.
      if ((reason != ERefreshReason.DataChanged) && (reason != ERefreshReason.LangChanged))
      {
        if ((param.CardFile == CardFiles.FuelAggregation) ||
          (param.CardFile == CardFiles.Kontragents) ||
          (param.CardFile == CardFiles.Lists))
          RefreshContent();
      }
    }
    /// <summary>
    /// Sets granted acces to CF.
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public override bool SetGrants(EUserRightLevel level)
    {
      // Access is granted for every level except View, NoAcces, Insert and Delete. The method
      // returns true either way.
      if ((level == EUserRightLevel.View) || (level == EUserRightLevel.NoAcces) ||
        (level == EUserRightLevel.Insert) || (level == EUserRightLevel.Delete))
        mAccessGranted = false;
      else
        mAccessGranted = true;
      return true;
    }
    #endregion

    #region internal methods
    internal void RefreshStatus(FuelAggregation agg)
    {
      mActItem = agg;
      if (agg != null)
      {
        // The id is zero-padded to five digits, so id 42 shows "#00042".
        this.StatusBar.LabelIndex.Text = String.Format("#{0:00000}", agg.IdFuelAggregation.Value);
        if (agg.RefreshTime.HasValue)
          this.StatusBar.LabelLastDate.Text = agg.RefreshTime.Value.ToString("yyyy-MM-dd HH:mm:ss");
        else
          this.StatusBar.LabelLastDate.Text = "....-..-.. ..:..:..";
        EnableButtons(true);
      }
      else
      {
        this.StatusBar.LabelIndex.Text = String.Format("#{0:00000}", 0);
        this.StatusBar.LabelLastDate.Text = "....-..-.. ..:..:..";
        EnableButtons(false);
      }
    }
    #endregion

    #region private methods
    /// <summary>
    /// Включает/выключает клавиши ToolBar и прочие.
    /// </summary>
    /// <param name="enabled"></param>
    private void EnableButtons(bool enabled)
    {
      this.BItemRefresh.Enabled = mAccessGranted;
      // Recalc needs access, the enabled flag and a selected item. Off.Value is read only when an
      // item exists, so an item marked Off disables Recalc but not Delete.
      bool canRecalc = mAccessGranted && enabled && (mActItem != null);
      if (mActItem != null)
      {
        canRecalc = canRecalc && !(mActItem.Off.Value);
      }
      this.BItemRecalc.Enabled = canRecalc;
      this.BItemDel.Enabled = mAccessGranted && enabled && (mActItem != null);
    }
    private void ChangeColors()
    {
      BItemRecalc.Image = ((System.Drawing.Image)(Service.Properties.Resources.Recalculate16));
      BItemDel.Image = Torlafen.ResData.Properties.Resources.Delete16;
      BItemHelp.Image = Torlafen.ResData.Properties.Resources.Info16;
      BItemRefresh.Image = Torlafen.ResData.Properties.Resources.Generate16;
      BItemArchived.Image = Torlafen.ResData.Properties.Resources.ViewArchive16;
    }
    #endregion

    #region IFormPlugin Members
    /// <summary>
    /// Information about plugin form.
    /// </summary>
    public FormInfo Info
    {
      get { return mFormInfo; }
      set { mFormInfo = value; }
    }
    public System.Drawing.Icon FormIcon
    {
      get { return base.Icon; }
    }
    public Dictionary<EFormImage, System.Drawing.Image> FormImages
    {
      get { return null; }
    }
    #endregion

    #region IContentForm Members

    /// <summary>
    /// Stop form activity state.
    /// </summary>
    public override ContentNotifyArgs ActState
    {
      get { return null; }
    }
    #endregion

    #region events
    private void OnBtnHelpClick(object sender, EventArgs e)
    {
      AGS.ShowHelp(this, "FFuelAggStatus");
    }
    private void OnBtnRefreshClick(object sender, EventArgs e)
    {
      RefreshContent();
    }
    private void OnRecalcClick(object sender, EventArgs e)
    {
      if (mActItem == null)
        return;
      // The modal dialog receives the item's id and start time, and its StopTime as is. The list
      // is not reloaded after the dialog closes.
      FRecalcFuel recalc = new FRecalcFuel();
      recalc.IdAggregation = mActItem.IdFuelAggregation.Value;
      recalc.StartTime = mActItem.StartTime.Value;
      recalc.StopTime = mActItem.StopTime;      
      recalc.InitContent();
      recalc.ShowDialog();
    }
    private void OnBtnDelClick(object sender, EventArgs e)
    {
      if (mActItem == null)
        return;
      DialogResult result = TorlafenMessageBox.Show(LC.Localizer["Service.MsgDelFuelAggregQuery"],
                                              LC.Localizer["Service.MsgTitleFuelAggregation"],
                                              MessageBoxButtons.YesNo, MessageBoxIconA.Question);
      if (result != DialogResult.Yes)
        return;
      // The local row is removed and a DELETE packet is posted to other clients only when the
      // database removal reports success.
      int id = mActItem.IdFuelAggregation.Value;
      if (BaseFuelAggData.RemoveAggregation(id))
      {
        mContent.RemoveAggregation(id);
        AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(CardFiles.FuelAggregation, ModTypes.DELETE, id, AGS.ApplicationToken), typeof(MSG_CardFileMsgReply));
      }
    }
    private void OnBtnArchivedClick(object sender, EventArgs e)
    {
      // The archive icon shows the mode now active, and the list is reloaded in that mode.
      mContent.Archived = !mContent.Archived;
      if (mContent.Archived)
        BItemArchived.Image = Torlafen.ResData.Properties.Resources.Archive16;
      else
        BItemArchived.Image = Torlafen.ResData.Properties.Resources.ViewArchive16;
      RefreshContent();
    }
    private void OnFilterTextChanged(object sender, EventArgs e)
    {
      // Text shorter than three characters clears the filter: "ab" shows everything, while "abc"
      // filters by "abc".
      if (TBoxFilter.Text.Length < 3)
        mContent.FilterChange("");
      else
        mContent.FilterChange(TBoxFilter.Text);
    }
    #endregion

    #region service
    private delegate void NewMsgDelegate(DevDataType type, object statusData);
    /// <summary>
    /// Событие об изменении состояния агрегации и подключении к диагностике.
    /// </summary>
    /// <param name="type"></param>
    /// <param name="statusData"></param>
    private void OnAggregStatusChange(DevDataType type, object statusData)
    {
      // Off the UI thread, a single message for another aggregation module or another database
      // (names compared case-insensitively) is dropped before marshalling. A list is marshalled
      // whole and filtered later.
      if (InvokeRequired)
      {
        if (statusData is MSG_AggregObjSatus)
        {
          MSG_AggregObjSatus stateMsg = (MSG_AggregObjSatus)statusData;
          if ((stateMsg.AggregType != AggregationModules.Fuel) ||
            (!stateMsg.S_BaseName.Equals(AGS.CurrentDBName, StringComparison.CurrentCultureIgnoreCase)))
            return;
        }
        // BeginInvoke calls this method again asynchronously on the UI thread, where it takes the
        // second branch.
        this.BeginInvoke(new NewMsgDelegate(OnAggregStatusChange), new object[] { type, statusData });
        return;
      }
      // On the UI thread, a single message goes to the content pane without the module and
      // database check. Items of a list are checked one by one.
      if (statusData is MSG_AggregObjSatus)
        mContent.RefreshStatus(statusData as MSG_AggregObjSatus);
      else
        foreach (MSG_AggregObjSatus stateMsg in statusData as MsgList<MSG_AggregObjSatus>)
          if ((stateMsg.AggregType == AggregationModules.Fuel) &&
           (stateMsg.S_BaseName.Equals(AGS.CurrentDBName, StringComparison.CurrentCultureIgnoreCase)))
            mContent.RefreshStatus(stateMsg);
    }
    private void RefreshContent()
    {
      // StartActive and StopActive, together with the progress bar, bracket SetupContent, which
      // runs on the calling thread.
      if (ContentNotify != null)
        ContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.StartActive));
      StatusBar.ProgressBar.Start();
      mContent.SetupContent();
      if (ContentNotify != null)
        ContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.StopActive));
      StatusBar.ProgressBar.Stop(true);
    }
    #endregion
  }
}
