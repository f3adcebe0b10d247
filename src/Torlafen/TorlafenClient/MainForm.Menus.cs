/*
 * Menu handlers, startup steps, configuration and language refresh, and update-process setup for
 * the main window. Dictionary menu items fill a helper object with localized titles and column
 * captions, hand it to a FormDict and show it modally. When the company-card dictionary changes,
 * an already created tachograph form is refreshed. The Reports menu acts on the active docked
 * report document according to its IsOnGenerate flag. MainForm_Load lays out the navigation panel,
 * attaches and closes the splash screen. MainForm_Shown then checks the configuration, starts the
 * update check and asks for a login, and InitUpdateProcess builds an FTP or HTTP update pipeline
 * for CurrentProtocol.
 */
namespace Torlafen.TorlafenClient
{
    using Log = FentaTo.Log; // Torlafen.Log is the server's log namespace
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using Torlafen.Analisys;
    using Torlafen.ResData;
    using Torlafen.BaseForms;
    using Torlafen.CardFiles;
    using Torlafen.Kernel;
    using static Torlafen.Kernel.AGS;
    using Torlafen.LangTools;
    using Torlafen.Plugins;
    using Torlafen.Reports;
    using Torlafen.ResData.Properties;
    using Torlafen.Service;
    using Torlafen.Status;
    using DevComponents.DotNetBar;
    using Torlafen.ConfigTools;
    using Microsoft.Win32;
    using FentaTo.Log;
    using LogLevel = FentaTo.Log.Logs.LogLevel;
    using Application = Torlafen.ResData.Properties.Resources;
    using Torlafen.TorlafenClient.Update;
    using Torlafen.Utils.GlobalConfiguration.Connections;
    using Newtonsoft.Json;
    using FormInfo = Torlafen.Plugins.FormInfo;
    using IContentNotify = Torlafen.Plugins.IContentNotify;

    public partial class MainForm : Form, ILocalizable, IContentNotify
    {
    #region Zdarzenia menu Inne

    /// <summary>
    /// Opens the route-target dictionary; unlike the other dictionaries it sets an empty list
    /// title.
    /// </summary>
    private void BMnuRouteTarget_Click(object sender, EventArgs e)
    {
      RouteTargetHelper rth = new RouteTargetHelper();
      rth.DictionaryTitle = LC.Localizer["CardFiles.BMnuRouteTarget"];
      rth.ListTitle = "";
      rth.Column1Value = LC.Localizer["Common.Value"];
      rth.CharacterCasing = CharacterCasing.Normal;
      FormDict fd = new FormDict();
      // InitializeHelper is called only after every caption is set, so the dialog receives the
      // finished helper before it is shown.
      fd.InitializeHelper(rth);
      fd.ShowDialog();
    }

    /// <summary>
    /// Opens the additional-devices dictionary using the same helper and FormDict pattern as the
    /// other dictionary menu items.
    /// </summary>
    private void BItemAditionalDevices_Click(object sender, EventArgs e)
    {
      AditionalDevicesHelper fdh = new AditionalDevicesHelper();
      fdh.DictionaryTitle = LC.Localizer["CardFiles.BMnuAditionalDevices"];
      fdh.ListTitle = LC.Localizer["CardFiles.AditionalDevicesList"];
      fdh.Column1Value = LC.Localizer["Common.Value"];
      fdh.CharacterCasing = CharacterCasing.Normal;
      FormDict fd = new FormDict();
      fd.InitializeHelper(fdh);
      fd.ShowDialog();
    }

    /// <summary>
    /// Opens the FK account dictionary with a single value column.
    /// </summary>
    private void BItemFKAccount_Click(object sender, EventArgs e)
    {
      FKAccountHelper fdh = new FKAccountHelper();
      fdh.DictionaryTitle = LC.Localizer["CardFiles.BMnuFKAccount"];
      fdh.ListTitle = LC.Localizer["CardFiles.FKAccountList"];
      fdh.Column1Value = LC.Localizer["Common.Value"];
      fdh.CharacterCasing = CharacterCasing.Normal;
      FormDict fd = new FormDict();
      fd.InitializeHelper(fdh);
      fd.ShowDialog();
    }

    /// <summary>
    /// Opens the environmental-protection dictionary with a single value column.
    /// </summary>
    private void BItemEnvironmentalProtection_Click(object sender, EventArgs e)
    {
      EnvironmentalProtectionHelper fdh = new EnvironmentalProtectionHelper();
      fdh.DictionaryTitle = LC.Localizer["CardFiles.BMnuEnvironmentalProtection"];
      fdh.ListTitle = LC.Localizer["CardFiles.EnvironmentalProtectionList"];
      fdh.Column1Value = LC.Localizer["Common.Value"];
      fdh.CharacterCasing = CharacterCasing.Normal;
      FormDict fd = new FormDict();
      fd.InitializeHelper(fdh);
      fd.ShowDialog();
    }

    /// <summary>
    /// Definiuje nazwy/nr karty firmowej kierowcy wyświetlane w Tacho
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void BMnuTachoCompanyCards_Click(object sender, EventArgs e)
    {
      // Company cards use two columns, the card name and its serial number, where the other
      // dictionaries use one value column.
      TachoCompanyCardsHelper tcch = new TachoCompanyCardsHelper();
      tcch.DictionaryTitle = LC.Localizer["CardFiles.BMnuCompanyCardName"];
      tcch.ListTitle = LC.Localizer["CardFiles.CompanyCardNameList"];
      tcch.Column1Value = LC.Localizer["CardFiles.CompanyCardName"];
      tcch.Column2Value = LC.Localizer["CardFiles.SerialNumber"];
      tcch.CharacterCasing = CharacterCasing.Normal;
      FormDict fd = new FormDict();
      fd.InitializeHelper(tcch);
      // Subscribed before ShowDialog, so changes saved while the modal dialog is open reach
      // form_OnDictCompanyCardsChanged.
      fd.OnDictCompanyCardsChanged += form_OnDictCompanyCardsChanged;
      fd.ShowDialog();
    }

    /// <summary>
    /// Updates the company-card list in the TACHO_1 form, but only if the Tacho module is loaded
    /// and that form has already been created; otherwise it does nothing and creates no form.
    /// </summary>
    private void form_OnDictCompanyCardsChanged()
    {
      // ContainsKey is checked first, so a missing Tacho module gives null instead of a lookup
      // exception.
      IModulePlugin plugin = AGS.Glob.ModuleList.ContainsKey(ERegisteredModules.Tacho) ? AGS.Glob.ModuleList[ERegisteredModules.Tacho] : null;
      if (plugin == null)
        return;
      FormInfo fi = AGS.GetFormByName("TACHO_1");
      if (plugin.FormIsCreated(fi))
      {
        bool b;
        // The out flag from FormFactory is not used here; only the returned form is needed to call
        // RefreshCompanyCards.
        Torlafen.Tacho.Tacho1Form TachoForm1 = (Torlafen.Tacho.Tacho1Form)plugin.FormFactory(fi, out b);
        TachoForm1.RefreshCompanyCards();
      }
    }

    /// <summary>
    /// Shows the module list modally.
    /// </summary>
    private void MenuItemModuleList_Click(object sender, EventArgs e)
    {
      ModList frm = new ModList();
      frm.ShowDialog();
    }

    /// <summary>
    /// Wywołanie okna informacji o programie
    /// </summary>
    private void MnuAbout_Click(object sender, EventArgs e)
    {
      FormAbout fa = new FormAbout();
      fa.ShowDialog();
    }

    /// <summary>
    /// Wywołanie okna historii wersji
    /// </summary>
    private void MnuHistory_Click(object sender, EventArgs e)
    {
      Update.FormVersionHistory fa = new Update.FormVersionHistory();
      fa.ShowDialog();
    }

    private void BMnuHelpIndex_Click(object sender, EventArgs e)
    {
      // Opens the help topic "MainHelp" with this window as the owner.
      AGS.ShowHelp(this, "MainHelp");
    }

    #endregion

    #region Inne

    //Zdarzenia menu dodatkowego - wywoływanie via menu kontekstowe
    private void BItemSendError_Click(object sender, EventArgs e)
    {
      // The screenshot always goes to scr.gif in the application data folder, so each report
      // overwrites the previous capture.
      string FName = string.Format("{0}\\{1}", AGS.ApplicationDataPath, "scr.gif");
      //Wykonanie screenshota
      try
      {
        int TryCnt = 0;
        // Clearing first means ContainsImage below can only see the new capture, not an image left
        // on the clipboard earlier.
        Clipboard.Clear();
        // Sends the Print Screen key so the system puts a screen image on the clipboard.
        SendKeys.SendWait("{PRTSC}");
        // Polls every 100 ms until the image appears; the break runs when TryCnt reaches 11, so
        // the wait is at most about 1.1 s.
        while (!Clipboard.ContainsImage())
        {
          Thread.Sleep(100);
          TryCnt++;
          if (TryCnt > 10)
          {
            break;
          }
        }
        Console.WriteLine("cnt:{0}", TryCnt);
        // If no image arrived in time, no file is written and the send-error dialog still opens.
        if (Clipboard.ContainsImage())
          Clipboard.GetImage().Save(FName, ImageFormat.Gif);
      }
      catch (Exception ex)
      {
        // Any failure during capture or save is logged, and the handler returns without opening
        // the send-error dialog.
        Logs.Log(LogLevel.Error, ex);
        return;
      }

      FormSendError fse = new FormSendError();
      // The confirmation message is shown only when the dialog returns OK.
      if (fse.ShowDialog() == DialogResult.OK)
          TorlafenMessageBox.Show(LC.Localizer["TorlafenClient.ErrorSended"],
          LC.Localizer["TorlafenClient.AppTitle"],
          MessageBoxButtons.OK, MessageBoxIconA.Information);
    }

    private void TooltipsLink_MarkupLinkClick(object sender, MarkupLinkClickEventArgs e)
    {
      // Opens the link's target through the shell's default handler.
      Process.Start(e.HRef);
    }

    private void Tooltips_BeforeTooltipDisplay(object sender, SuperTooltipEventArgs e)
    {
      // Hides a visible link tooltip before another tooltip is shown, so both are not on screen at
      // once.
      if (TooltipsLink.IsTooltipVisible)
        TooltipsLink.HideTooltip();
    }
    private void SetStatusLabelIndex(int index)
    {
      // Negative indexes are clamped to 0 and padded to five digits: -3 gives "#00000" and 42
      // gives "#00042".
      StatusLabIndex.Text = String.Format("#{0:00000}", Math.Max(index, 0));
    }

    private void SetStatusLabelCount(int cnt)
    {
      // Padded to at least four digits with no clamping: 7 gives "0007" and 12345 stays "12345".
      StatusLabObjCount.Text = String.Format("{0:0000}", cnt);
    }
    #endregion

    /// <summary>
    /// Reloads the configuration, then reapplies the fixed white tint and Office 2010 Silver style
    /// to both style managers, the same values LoadSkin sets, and repaints.
    /// </summary>
    private void RefreshConfiguration()
    {
      AGS.Config.RefreshConfig();
      StyleManagerMain.ManagerColorTint = Color.White;
      StyleManagerLannobex.ManagerColorTint = Color.White;
      StyleManagerMain.ManagerStyle = DevComponents.DotNetBar.eStyle.Office2010Silver;
      StyleManagerLannobex.ManagerStyle = DevComponents.DotNetBar.eStyle.Office2010Silver;
      Refresh();
    }
    private void RefreshLanguage()
    {
      try
      {
        // Relocalizes only when the configured language differs from the current one, with
        // "Polish" as the default, so an unchanged setting costs nothing.
        if (LC.Localizer.Language != AGS.Config.GetValue("/Main/Language", "Polish"))
        {
          LC.Localizer.Language = AGS.Config.GetValue("/Main/Language", "Polish");
          Localize();
          RefreshMenuAndToolbars();
        }
      }
      catch (ArgumentException ex)
      {
        // ArgumentException is caught before the general handler because, as the message says, it
        // signals a duplicate key in the language file.
        TorlafenMessageBox.Show("Language file error: An element with the same key already exists.", "Error",
        MessageBoxButtons.OK, MessageBoxIconA.Error);
        Logs.Log(LogLevel.Error, ex);
      }
      catch (Exception ex)
      {
        TorlafenMessageBox.Show("Language file error.", "Error",
        MessageBoxButtons.OK, MessageBoxIconA.Error);
        Logs.Log(LogLevel.Error, ex);
      }
    }

    private void BMnuReportsF5_Click(object sender, EventArgs e)
    {
      // F5 acts only when the active document is a report and it is not already generating, so a
      // second generation is never started over a running one.
      FBaseDockReport f = MainDockPanel.ActiveDocument as FBaseDockReport;
      if (f != null)
      {
        if (!f.IsOnGenerate)
        {
          f.GenerateReport(sender, e);
        }
      }
    }

    private void BMnuReports_PopupShowing(object sender, EventArgs e)
    {
      // Keeps the menu state in line with the active document: with no report both items are
      // disabled; otherwise exactly one of generate or cancel is enabled.
      FBaseDockReport f = MainDockPanel.ActiveDocument as FBaseDockReport;
      if (f == null)
      {
        BMnuReportsF5.Enabled = false;
        BMnuReportsCancel.Enabled = false;
        return;
      }
      BMnuReportsF5.Enabled = !f.IsOnGenerate;
      BMnuReportsCancel.Enabled = f.IsOnGenerate;
    }

    private void BMnuReportsCancel_Click(object sender, EventArgs e)
    {
      // Cancels only while a report is being generated; otherwise the click does nothing.
      FBaseDockReport f = MainDockPanel.ActiveDocument as FBaseDockReport;
      if (f != null)
      {
        if (f.IsOnGenerate)
        {
          f.CancelGenerate(sender, e);
        }
      }
    }

    private void BMnuStatus_PopupShowing(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// mNewSMS equal to -1 means no new SMS is waiting; InitContent is told whether one is.
    /// </summary>
    private void OnBtnNewSMSClick(object sender, EventArgs e)
    {
      FSMS fsms = new FSMS();

      fsms.InitContent(mNewSMS != -1);

      if (mNewSMS != -1)
      {
        // Clears the new-SMS marker, postpones the next check by one minute and restores image 0,
        // the normal icon that LoadSkin adds before the yellow one.
        mNewSMS = -1;
        mNexSMSCheck = DateTime.Now.AddMinutes(1);
        BItemNewSMS2.Image = SMSImageList.Images[0];
      }

      fsms.ShowDialog(this);
    }

    /// <summary>
    /// Stores the show-all flag in AGS.Reports and under "/Reports/ShowAll", saving at once so it
    /// persists, and then rebuilds the report panel.
    /// </summary>
    private void SetRepsVisible(bool showAll)
    {
      AGS.Reports.ShowAll = showAll;
      AGS.Config.PutValue<bool>("/Reports/ShowAll", AGS.Reports.ShowAll);
      AGS.Config.SaveConfig();
      RefreshReportPanel();
      // Drops the reference to the item under the context menu, since the report panel has just
      // been rebuilt.
      mItemUnderMenu = null;

      // Selects the navigation panel and checks the report item.
      NavPanelCard.Select();
      NavItemRep.Checked = true;
    }

    /// <summary>
    /// Forwards the flag to SetRepsVisible unchanged.
    /// </summary>
    private void SwitchRepsVisible(bool show)
    {
      if (show)
      {
        SetRepsVisible(true);
      }
      else
      {
        SetRepsVisible(false);
      }
    }
    #region Zdarzenia kontrolki TooltipsLink

    /// <summary>
    /// Opens the vendor's social-media page in the default browser; any failure to start the
    /// browser is ignored.
    /// </summary>
    private void MI_Facebook_Click(Object sender, EventArgs e)
    {

      ProcessStartInfo ps = new ProcessStartInfo(@"https://www.facebook.com/ExampleVendorPage");
      ps.UseShellExecute = true;
      try
      {
        Process.Start(ps);
      }
      catch { }
    }
    private void MI_Contact_Click(Object sender, EventArgs e)
    {

      // Opens the vendor's contact page the same way, also ignoring failures.
      ProcessStartInfo ps = new ProcessStartInfo(@"http://www.vendor.example/kontakt");
      ps.UseShellExecute = true;
      try
      {
        Process.Start(ps);
      }
      catch { }
    }
    #endregion

    /// <summary>
    /// Reads the last used update protocol from the current user's registry and falls back to FTP
    /// if the key or value is missing.
    /// </summary>
    private UpdateProtocol GetLastUsedUpdateProtocol()
    {
      try
      {
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Constants.Client.ClientRegistryPath))
        {
            object obj = key?.GetValue(Constants.Client.LastUsedUpdateProtocolKey);
            if (obj == null)
                return UpdateProtocol.FTP;

          // A DWORD value comes back as a boxed int; a value of any other type throws on unboxing,
          // is logged as a warning below, and FTP is returned.
          return (UpdateProtocol)((int)obj);
        }
      }
      catch (Exception ex)
      {
        Logs.Log(LogLevel.Warning, ex);
      }

      return UpdateProtocol.FTP;
    }

    /// <summary>
    /// Does nothing if a process exists and the protocol is unchanged. If the configured protocol
    /// changed while an update is under way, only the new protocol is recorded, and the running
    /// process is kept. Otherwise the old process is taken down and rebuilt. On the first call the
    /// value already in CurrentProtocol is used.
    /// </summary>
    private void InitUpdateProcess()
    {
      if (UpdateProcess != null)
      {
        if (CurrentProtocol == AGS.Config.UpdateProtocol)
          return;

        if (UpdateProcess.ProcessBegun)
        {
          CurrentProtocol = AGS.Config.UpdateProtocol;
          SetLastUsedUpdateProtocol(AGS.Config.UpdateProtocol);
          return;
        }

        // Unsubscribing before End and Dispose keeps the old instance from showing the update
        // button or closing the window.
        UpdateProcess.DownloadCompleted -= UpdateProcess_DownloadCompleted;
        UpdateProcess.InstallationStarted -= UpdateProcess_InstallationStarted;
        UpdateProcess.End(true);
        UpdateProcess.Dispose();
        UpdateProcess = null;
        CurrentProtocol = AGS.Config.UpdateProtocol;
      }

      Logs.Log(LogLevel.Information, string.Format("Prepare update process with {0} protocol", CurrentProtocol));
      // Both protocols download into the "Update" folder under the application data path.
      string DownloadPath = Path.Combine(AGS.ApplicationDataPath, "Update");
      IDownloadProcessFactory downloadFactory = new DownloadProcessFactory(CurrentProtocol);

      // The branches differ only in the update-check and installer classes and the server setting;
      // any protocol other than FTP takes the HTTP branch.
      if (CurrentProtocol == UpdateProtocol.FTP)
      {
        UserInfoProxy userInfo = new UserInfoProxy();
        IUpdateCheck updateCheck = new Update.FtpUpdate.UpdateCheck(AGS.Config.UpdateFtpServer, DownloadPath, userInfo);
        IInstallationProcessStarter installation = new Update.FtpUpdate.InstallationProcessStarter();
        UpdateProcess = new UpdateProcess(this, updateCheck, downloadFactory, installation, DownloadPath, userInfo.ClientId);
      }
      else
      {
        UserInfoProxy userInfo = new UserInfoProxy();
        IUpdateCheck updateCheck = new Update.HttpUpdate.UpdateCheck(AGS.Config.UpdateHttpServer, DownloadPath, userInfo);
        IInstallationProcessStarter installation = new Update.HttpUpdate.InstallationProcessStarter();
        UpdateProcess = new UpdateProcess(this, updateCheck, downloadFactory, installation, DownloadPath, userInfo.ClientId);
      }

      // Handlers are attached only to the new instance, matching the unsubscription from the old
      // one above.
      UpdateProcess.DownloadCompleted += UpdateProcess_DownloadCompleted;
      UpdateProcess.InstallationStarted += UpdateProcess_InstallationStarted;
      SetLastUsedUpdateProtocol(CurrentProtocol);
    }

    /// <summary>
    /// CreateSubKey opens or creates the key; the protocol is stored as a DWORD, and errors are
    /// only logged as warnings.
    /// </summary>
    private void SetLastUsedUpdateProtocol(UpdateProtocol protocol)
    {
      try
      {
        RegistryKey key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Lannobex\\BradeZa");
        key?.SetValue("UpdateProtocol", (int)protocol, RegistryValueKind.DWord);
        key?.Close();
      }
      catch (Exception ex)
      {
        Logs.Log(LogLevel.Warning, ex);
      }
    }

    private void OnMenuUpdateClick(object sender, EventArgs e)
    {
      // A manual check passes false, whereas the startup call in MainForm_Shown passes true;
      // UpdateProcess must already have been built.
      UpdateProcess.CheckAndStart(false);
    }

    private void UpdateProcess_InstallationStarted(object sender, EventArgs e)
    {
      // Logs off first if the user is logged in, which the enabled logout item indicates, and then
      // closes the main window.
      if (BMnuLogout.Enabled)
        Logoff();

      Close();
    }

    private void UpdateProcess_DownloadCompleted(object sender, EventArgs e)
    {
      // Shows the update button and invalidates the menu bar so it is redrawn with the button.
      UpdateBtn.Visible = true;
      BMainMenu.Invalidate();
    }

    private void SetOwners(Form frm)
    {
      if (SplashScreen.SplashForm.InvokeRequired && !mInvoked)//jeśli wykonywane w threadzie innym niż kontener ekranu powitalnego, to wywołanie SetOwners powtórzone na threadzie kontenera.
      {
        // The flag is set before Invoke, so the marshalled call takes the else branch even if
        // InvokeRequired is still true, and the method cannot recurse.
        mInvoked = true;
        SetOwnerCallback d = new SetOwnerCallback(SetOwners);
        this.Invoke(d, new object[] { this });
      }
      else    //Już pracujemy na threadzie odpowiednim dla uchwytu
      {
        SplashScreen.SplashForm.Owner = this;
      }
    }

    /// <summary>
    /// Runs once the window is visible: splash wait, configuration check, report visibility, update
    /// check, login, then the command-line menu options and RunForm.
    /// </summary>
    private void MainForm_Shown(object sender, EventArgs e)
    {
      if (AGS.ShowSplash)
      {
        SplashScreen.Thread.Join();//Oczekiwanie na zniknięcie logo
        Refresh();//w przypadku Windows 7 wymagane wywołanie, aby okno główne się odświeżyło (w XP to jest niepotrzebne)
        Thread.Sleep(350);//dodatkowe opoznienie: czasami okno "logowanie" jest prześwitywane
        SplashScreen.Thread = null;
      }

      if (!AGS.Config.IsCorrect)
      {
        TorlafenMessageBox.Show(LC.Localizer["Messages.SetupConnectioConfig"],
        LC.Localizer["TorlafenClient.AppTitle"],
        MessageBoxButtons.OK,
                            MessageBoxIconA.Information);
        // If the user cancels the configuration dialog, the rest is skipped, including the update
        // check and login.
        if (!ChangeConfiguration())
            return;
      }

      SwitchRepsVisible(AGS.Reports.ShowAll);

      UpdateProcess.CheckAndStart(true);
      // A failed or cancelled login closes connections and clears state; the window stays open.
      if (!LoginUser(true))
      {
        CloseConnectionsAndClear();
      }
      NavPanelCard.Select();
      NavItemRep.Checked = true;
      mNavPanelCfg = true;
      // Presence of the argument hides the item whatever its value.
      BMnuPassChange.Visible = AGS.Args["hidepassmod"] == null;
      BMnuConfig.Visible = AGS.Args["hideconfig"] == null;
      RunForm();
      UpdateCheckTimeout.Reset();
    }

    /// <summary>
    /// Any dialog result other than Cancel counts as accepted: the configuration is reapplied, a
    /// refresh with SQL is raised and true is returned.
    /// </summary>
    private bool ChangeConfiguration()
    {
      FormConfig formConfig = new FormConfig();
      formConfig.SetContent();
      DialogResult dr = formConfig.ShowDialog();
      if (dr != DialogResult.Cancel)
      {
        RefreshConfiguration();
        AGS.RiseRefreshEvent(ERefreshReason.RefreshWithSQL, null);
        return true;
      };
      return false;
    }
    private void MainForm_Load(object sender, EventArgs e)
    {
      // Restores the navigation panel width, default 190, and its expanded state, default true;
      // the height is kept.
      NavigPanel.Size = new Size(AGS.Config.GetValue("/Main/NavigPanel/Width", 190), NavigPanel.Size.Height);
      NavigPanel.Expanded = AGS.Config.GetValue("/Main/NavigPanel/Expanded", true);
      // The SMS check worker gets its handlers here, before RefreshTimer starts.
      SMSCheckerWorker.DoWork += CheckForNewSMSFromDB;
      SMSCheckerWorker.RunWorkerCompleted += CheckedCompletedForNewSMSFromDb;
      RefreshTimer.Start();
      mBackLogo = Torlafen.ResData.Properties.Resources.tlo_aplikacji;
      SetStatusLabelIndex(0);
      Text = string.Format("{0} - [{1}]", AGS.AppTitle, AGS.LicenseKey.GetString("/Data/ClientID"));
      // Placeholder text for the server time until a real value is shown.
      SrvTimeStatusLabel.Text = "....-..-..  ..:..";

      // The mLayoutCalled guard attaches the splash screen to this window and closes it only the
      // first time Load runs.
      if (!mLayoutCalled)
      {
        mLayoutCalled = true;
        if (SplashScreen.SplashForm != null)
        {
          SetOwners(this);      //Łaczy ekran powitalny i okno główne w jedno
        }
        Activate();             //Okno główne ma mieć focus ze wzgledu na układ groupbox w kreatorze
        SplashScreen.CloseForm();
      }
      OnContentNotify += mAnimateIconHelper.OnContentNotify;
      // closeapp gives seconds of idle time converted to milliseconds: "300" sets IdleTime to
      // 300000, and a non-numeric value leaves it unchanged.
      if (AGS.Args["closeapp"] != null)
      {
          string AddTimeStr = AGS.Args["closeapp"];
          int AddTimeInt = 0;
          if (int.TryParse(AddTimeStr, out AddTimeInt))
          {
              AGS.IdleTime = AddTimeInt * 1000;
          }
      }
    }

    /// <summary>
    /// Assigns the style and every menu, navigation and status image. Each navigation item gets
    /// separate hover, normal and pressed images.
    /// </summary>
    private void LoadSkin()
    {
      StyleManagerMain.ManagerColorTint = Color.White;
      StyleManagerLannobex.ManagerColorTint = Color.White;
      StyleManagerMain.ManagerStyle = DevComponents.DotNetBar.eStyle.Office2010Silver;
      StyleManagerLannobex.ManagerStyle = DevComponents.DotNetBar.eStyle.Office2010Silver;
      UpdateBtn.Image = TorlafenClient.Properties.Resources.Update;
      UpdateBtn.Tag = 0;
      BItemTeamViewer2.Image = Application.TeamViewer16_2;
      BItemFacebook2.Image = Application.Facebook16_2;
      BItemContact2.Image = Application.Contact16_2;
      BItemSendError2.Image = Application.Send16_2;
      BItemNewSMS2.Image = Application.SendSms16_2;
      BMnuLogin.DisabledImage = Application.LoginDisable16;
      BMnuLogin.Image = Application.LoginEnable16;
      BMnuLogout.DisabledImage = Application.LogoffDisable16;
      BMnuLogout.Image = Application.LogoffEnable16;
      BMnuPassChange.Image = Application.PassChange16;
      BMnuConfig.Image = Application.Config16;
      BMnuExit.Image = Application.Exit16;

      NavItemCard.HoverImage = Application.CardYellow224;
      NavItemCard.Image = Application.CardBlue224;
      NavItemCard.PressedImage = Application.CardRed224;

      NavItemRep.HoverImage = Application.ReportYellow224;
      NavItemRep.Image = Application.ReportBlue224;
      NavItemRep.PressedImage = Application.ReportRed224;

      NavItemMap.HoverImage = Application.MapGlobeYellow;
      NavItemMap.Image = Application.MapGlobeBlue;
      NavItemMap.PressedImage = Application.MapGlobeRed;

      NavItemPlugin.HoverImage = Application.PluginYellow;
      NavItemPlugin.Image = Application.PluginBlue;
      NavItemPlugin.PressedImage = Application.PluginRed;

      NavItemAn.HoverImage = Application.AnalisYellow224;
      NavItemAn.Image = Application.AnalisBlue224;
      NavItemAn.PressedImage = Application.AnalisRed224;

      NavItemStatus.HoverImage = Application.StatusYellow;
      NavItemStatus.Image = Application.StatusBlue;
      NavItemStatus.PressedImage = Application.StatusRed;

      NavItemService.HoverImage = Application.ServiceYellow;
      NavItemService.Image = Application.ServiceBlue;
      NavItemService.PressedImage = Application.ServiceRed;

      NavItemTacho.HoverImage = Application.CardYellow224;
      NavItemTacho.Image = Application.CardBlue224;
      NavItemTacho.PressedImage = Application.CardRed224;

      NavItemRoadCards.HoverImage = Application.CardYellow224;
      NavItemRoadCards.Image = Application.CardBlue224;
      NavItemRoadCards.PressedImage = Application.CardRed224;

      // The e-toll item uses one image for all three states.
      NavItemETollBalance.HoverImage = Application.ETollBalance;
      NavItemETollBalance.Image = Application.ETollBalance;
      NavItemETollBalance.PressedImage = Application.ETollBalance;

      StatusLabIndex.Image = Application.LabIndex16;
      SrvTimeStatusLabel.Image = Application.ServerTime16;
      // Index 0 is the normal SMS icon and index 1 the yellow one; OnBtnNewSMSClick resets to
      // index 0.
      SMSImageList.Images.Add(Application.SendSms16_2);
      SMSImageList.Images.Add(Application.SendSms16_2_yellow);
    }

    /// <summary>
    /// Hides both remote-help items when the remote-help executable is missing from the startup
    /// folder.
    /// </summary>
    private void HideTeamViewer()
    {
      if (File.Exists(System.Windows.Forms.Application.StartupPath + "\\TeamViewerQS.exe") == false)
      {
        BItemTeamViewer2.Visible = false;
        MI_RemoteHelp.Visible = false;
        // Shortcuts are cleared too, so a hidden item cannot be triggered from the keyboard.
        MI_RemoteHelp.Shortcuts.Clear();
      }
    }
    /// <summary>
    /// ActIndex always reads 0 and ignores writes, and ActState always returns null.
    /// </summary>
    public int ActIndex
    {
      get { return 0; }
      set { }
    }

    public ContentNotifyArgs ActState
    {
      get { return null; }
    }
  }
}
