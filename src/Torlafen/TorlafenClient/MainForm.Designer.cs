using System;
using System.Text;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using DevComponents.DotNetBar;
namespace Torlafen.TorlafenClient
{
    using Log = FentaTo.Log; // Torlafen.Log is the server's log namespace
    using Cache = FentaTo; // the cache manager is FentaTo.CacheMngr
    partial class MainForm : IContentNotify
    {
        #region Login
        private bool LoginUser(bool allowToGaltaVanin)
        {
            // adresy serwerwów
            AGS.DatabaseServerAddress = (AGS.Args["s"] != null) ? AGS.Args["s"] : (AGS.Config.Server.DBAddress);
            AGS.ACAddress = (AGS.Args["ac"] != null) ? AGS.Args["ac"] : (AGS.Config.Server.Address);

            // okno logowania
            FormLogin frm = new FormLogin();
            frm.DatabaseAddress = AGS.DatabaseServerAddress;
            frm.ClientWithPrefix = (AGS.Args["db"] != null) ? "Torlafen_" + AGS.Args["db"] : AGS.LicenseKey.BaseName;

            if (AGS.Args["u"] != null)
                frm.LoginWithPrefix = AGS.Args["u"];
            else if (!string.IsNullOrEmpty(AGS.LicenseKey.Login))
                frm.LoginWithPrefix = AGS.LicenseKey.Login;

            if (AGS.Args["p"] != null)
                frm.SecurePassword = AGS.EncryptString(AGS.Args["p"]);
            else if (!string.IsNullOrEmpty(AGS.LicenseKey.Password))
                frm.SecurePassword = AGS.EncryptString(FentaTo.PsswdSupport.Decrypt(AGS.LicenseKey.Password));

            bool galtaVanin = false;
            if (allowToGaltaVanin && AGS.Args["galtavanon"] != null && AGS.Args["galtavanon"] == "on")
                galtaVanin = true;

            if (galtaVanin || frm.ShowDialog() == DialogResult.OK)
            {
                string db = frm.ClientWithPrefix;
                AGS.ApiLogin = (AGS.Args["e"] != null ? AGS.Args["e"] : frm.LoginWithPrefix);

                // sprawdzenie czy istniejące archiwalne bazy
                FormArchivedDB archForm = new FormArchivedDB();
                archForm.Login = frm.LoginWithPrefix;
                archForm.DBAddress = AGS.DatabaseServerAddress;
                archForm.DataBase = db;
                archForm.SecurePassword = frm.SecurePassword;
                if (archForm.HasArchiveBases())
                {
                    if (AGS.Config.GetValue("/Main/Archivum/ShowArchForm", true) || AGS.Config.GetValue("/Main/Archivum/LastDBName", "") == "")
                    {
                        if (archForm.ShowDialog(this) != DialogResult.OK)
                            return false;

                        db = archForm.ArchivumDB;
                    }
                    else
                        db = AGS.Config.GetValue("/Main/Archivum/LastDBName", db);
                }

                AGS.CurrentDBName = db;

                if(OnContentNotify != null)
                    OnContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.Notification, LC.Localizer["TorlafenClient.StartSQLConn"]));

                LoadModules();
                InitModules();

            	BradeZa.BradeZa.ClearCaches();

                IMapModule mapModule = (AGS.Glob.ModuleList.ContainsKey(ERegisteredModules.MapModule)) ? (AGS.Glob.ModuleList[ERegisteredModules.MapModule] as IMapModule) : null;

                FormConnect frmconn = new FormConnect();
                frmconn.DatabaseServerAddress = AGS.DatabaseServerAddress;
                frmconn.DataBaseName = AGS.CurrentDBName;
                frmconn.Login = frm.LoginWithPrefix;
                frmconn.Password = frm.SecurePassword;
                frmconn.ServerIP = AGS.ACAddress;
                frmconn.SeverPort = AGS.Config.Server.Port;
                frmconn.DiagPort = AGS.Config.Server.DiagPort;
                frmconn.MapModule = mapModule;
                frmconn.License = AGS.LicenseKey.DocumentText;
                frmconn.APILogin = AGS.ApiLogin;
                frmconn.APIPassword = AGS.Args["apip"] != null ? AGS.EncryptString(AGS.Args["apip"]) : frm.SecurePassword;
                DialogResult res = frmconn.ShowDialog();
                if (res != DialogResult.OK)
                {
                    if (OnContentNotify != null)
                        OnContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.CleanNotification));

                    if (res == DialogResult.Cancel)
                        return false;

                    TorlafenMessageBox.Show(frmconn.ErrorMesssage, 
                   LC.Localizer["Messages.CliConnError"], 
                    MessageBoxButtons.OK, 
                    MessageBoxIconA.Error);

                    if (frmconn.IsPasswordExpired)
                    {
                        ShowFormPassChange(frmconn.Login);
                        return false;
                    }

                    if(frmconn.IsICEReason)
                        ShowMsgFromICEServer(); // pobierz wiadomość z serwera ICE

                    return false;
                }

                ///Utworzenie cache'u
                AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);

                AGS.CliConn.ErrorProcessEvent += new ClientConn.ClientConn2.ConnectionErrorDelegate(OnConnectionError);
                AGS.CliConn.SrvMessageEvent += new ClientConn.ClientConn2.SrvMessageDelegate(OnNewSrvMessage);

                if (!LoadUserData(frm.LoginWithPrefix, frm.SecurePassword))
                {
                    if (OnContentNotify != null)
                        OnContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.CleanNotification));

                    return false;
                }

                LoadRoadCardsModule();

                InitMenuAndPanel();
                HideEmptyMenusAndPanels();
                SetApplicationTitle();
                ShowPendingTasks();
                
                Status.SGP.Initialize();

                if (AGS.Glob.User.IdUser > 0)
                {
                    Status.SGP.AddCrashDelegate(OnCrashParamRefresh);
                }

                AGS.TableColSettings = new TableColumnSettings();
                ///Muszą być zainicjowane przed GetFormsInfo, GetModulesInfo, GetReportsInfo
                if (!AGS.TableColSettings.Initialize())
                {
                    FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Information, "Inicjalizacja dla ustawień kolumn nie powiodła się.");
                }

                //Załadowanie cache'y
                AGS.CacheMgr.LoadCaches();

                // Unikalne dla demo
                if (AGS.Glob.User.Login == "tt_tekomtest" || AGS.Glob.User.Login == "tt_demo")
                    BMnuPassChange.Enabled = false;

                mMsg.Pause();
                mPaymentMsg.CheckAndRun();
                PayMsgTimer.Start();

                InitAdditionalDigitalMap();
                LoadPoiPoints();

                AGS.TachoStatusIsVisible = AGS.CheckTachoStatusVisibility();

                AutoRunForm();

                if (OnContentNotify != null)
                    OnContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.SuccessNotification, LC.Localizer["TorlafenClient.SuccessConn"]));

                BItemNewSMS2.Image = SMSImageList.Images[0];
                BItemNewSMS2.Enabled = true;
                CheckForNewSMS();

                AGS.CliConn.UserSMSReplyEvent += new ClientConn.ClientConn2.UserSMSReplyDelegate(OnUserSMSReply);

                InitUpdateProcess();
                UpdateProcess.CheckAndStart(true);

                if (TorlafenClient.Update.AboutNewVersionForm.NeedToShowVersionInfo())
                {
                    Torlafen.TorlafenClient.Update.AboutNewVersionForm frmNewVersion = new Torlafen.TorlafenClient.Update.AboutNewVersionForm();
                    frmNewVersion.ShowDialog(this);
                }

                return true;
            }
            return false;
        }

        private void LoadRoadCardsModule()
        {
            bool allowRoadCards = WebApiLibrary.Permissions.BradeZaPermissions.Instance.TryIsPermitted(WebApiLibrary.Permissions.ClientPermission.RoadCards);
            bool viewCardFileType = WebApiLibrary.Permissions.BradeZaPermissions.Instance.TryIsPermitted(WebApiLibrary.Permissions.UserPermission.View_VW_Karty_drogowe_CardFileType);

            if (allowRoadCards && viewCardFileType)
            {
                AGS.Glob.ModuleList.Add(ERegisteredModules.SpecCardsMod, Torlafen.CardFiles.MInf.ModRoadCardInfo);
            }
            else 
            {
                // serwisadmin potrzebuje odświeżania okienek na podstawie komunikatów okienek
                if (AGS.Glob.User.Login.ToLower().Equals("serwisadmin"))
                    AGS.Glob.ModuleList.Add(ERegisteredModules.SpecCardsMod, Torlafen.CardFiles.MInf.ModRoadCardInfo);
            }
        }

        private void LoadPoiPoints()
        {
            AGS.PoiDS = new POI.ExternPoiDS();
            try
            {
                if (AGS.PoiDS.Open(AGS.PoiPointsFilePath))
                    return;
            }
            catch (Exception e) { FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.FatalError, e); }; 

            AGS.PoiDS = null;
            TorlafenMessageBox.Show(LC.Localizer["Messages.POIInitError"], 
                LC.Localizer["Messages.InitError"], 
                MessageBoxButtons.OK, 
                MessageBoxIconA.Error);
        }

        private void ShowPendingTasks()
        {
            Torlafen.Plugins.FormInfo formInfo = AGS.GetFormByName("FTaskEvents");
            if (formInfo == null)
                return;

            if (AGS.Glob.User.HasAccessToForm(formInfo))
            {
                if (AGS.Config.GetValue("/Main/AlarmsAndTasks/TaskRemind", true) && AGS.Glob.User.HaveTasks())
                {
                    if (TorlafenMessageBox.Show(LC.Localizer["Messages.TaskRemindMsg"], LC.Localizer["TorlafenClient.AppTitle"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) == DialogResult.Yes)
                    {
                        Alarms.FTaskEvents frm = RunFromFormInfo(formInfo, AGS.Glob.ModuleList[(ERegisteredModules)formInfo.IdModule]) as Alarms.FTaskEvents;
                        frm.ShowForUser();
                    }
                }
            }
        }

        private void SetApplicationTitle()
        {
            string dbDesc = AGS.CurrentDBName;
            // ucięcie prefixu "Torlafen_"
            // numerki archiwalnych baz w postaci "Torlafen_AAAAMMDD_AAAAMMDD"
            if (dbDesc.IndexOf("Torlafen_") == 0)
                dbDesc = dbDesc.Substring("Torlafen_".Length);
            else
            {
                dbDesc = dbDesc.Substring(4);
                // wstawianie - i do
                int s = dbDesc.Length;
                dbDesc = dbDesc.Insert(s - 2, "-");
                dbDesc = dbDesc.Insert(s - 4, "-");
                dbDesc = dbDesc.Replace("_", " do ");
            }

            this.Text = string.Format("{0} - [{3}] - {1} {2}", AGS.AppTitle,
                AGS.Glob.User.Name,
                AGS.Glob.User.LastName,
                dbDesc);
        }

        private bool LoadUserData(string login, System.Security.SecureString pass)
        {
            AGS.Glob.User = new Kernel.UserInfo(login, pass);

            try
            {
                if (AGS.Glob.User.ReadUserData())
                    return true;

                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.FatalError, "AGS.Glob.User.ReadUserData");
                TorlafenMessageBox.Show(LC.Localizer["Messages.UserDataError"], 
                    LC.Localizer["Messages.OpError"], 
                    MessageBoxButtons.OK, 
                    MessageBoxIconA.Error);
            }
            catch (System.Data.SqlClient.SqlException se)
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.FatalError, se);
                TorlafenMessageBox.Show(LC.Localizer["Messages.OtherConnError"] + se.Message, 
                    LC.Localizer["Messages.SqlError"], 
                    MessageBoxButtons.OK, 
                    MessageBoxIconA.Error);
            }
            catch (Exception e)
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.FatalError, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.OtherConnError"] + e.Message, 
                    LC.Localizer["Messages.Error"], 
                    MessageBoxButtons.OK, 
                    MessageBoxIconA.Error);
            }

            AGS.Glob.User = null;
            return false;
        }

        private void CloseConnectionsAndClear()
        {
            try
            {
                // zamknięcie połączenia do serwera
                if (AGS.CliConn != null)
                {
                    AGS.CliConn.Stop();
                    AGS.CliConn = null;
                }

                if (AGS.DiagConn != null)
                {
                    AGS.DiagConn.Stop();
                    AGS.DiagConn = null;
                }

                // zamknięcie połączenia cache
                if (AGS.CacheConn != null)
                {
                    AGS.CacheConn.Close();
                    AGS.CacheConn = null;
                }

                // wyczyszczenie inf. o cache'ach
                if (AGS.CacheMgr != null)
                {
                    AGS.CacheMgr.SaveCaches();
                    AGS.CacheMgr = null;
                }

                AGS.SqlConnMgr.CloseAll();
                // wyczyszczenie SqlConnectionString'ow
                AGS.SqlConnMgr.ClearConnectionString();

                if (AGS.IsMapsModuleLoaded)
                {
                    ((IMapModule)Torlafen.Maps.MInf.ModInfo).Disconnect();
                }

                // wyczyszczenie danych użytkownika
                if (AGS.Glob.User != null)
                    AGS.Glob.User = null;

            	BradeZa.BradeZa.ClearCaches();
            }
            catch (Exception e)
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, e);
            }
        }
        #endregion Login

        /// <summary>
        /// załadowanie dodatkowej mapy cyfrowej
        /// </summary>
        static void InitAdditionalDigitalMap()
        {
            if (!AGS.Config.GetValue("/Main/Maps/DigitMapEnabled", false))
                return;

            string digitMapFilePath = AGS.Config.GetValue("/Main/Maps/DigitMapFilePath", "");
            AGS.ExternMDS = new ExternMap.ExternMapDS();
            bool ret = false;
            bool gps = true;
            try
            {
                ret = AGS.ExternMDS.Init(digitMapFilePath);
            }
            catch (Exception e)
            {
                gps = false;
                TorlafenMessageBox.Show(LC.Localizer["Messages.DigitalMapLoadError"], 
                    LC.Localizer["Messages.InitError"], 
                    MessageBoxButtons.OK, 
                    MessageBoxIconA.Error);
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.FatalError, e);
                AGS.ExternMDS = null;
            }

            if (!ret)
            {
                if (gps)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Messages.DigitalMapInitError"], 
                        LC.Localizer["Messages.InitError"], 
                        MessageBoxButtons.OK, 
                        MessageBoxIconA.Error);
                    AGS.ExternMDS = null;
                }
            }            
        }

        private void ShowCommunicationError()
        {
            MalfunctionInfo error = mMsg.GetMessage(AGS.ACAddress, MessagePriority.Error);
            if(error!=null)
            {
                TorlafenMessageBox.Show(error.Message, LC.Localizer["Messages.CliConnError"], 
                MessageBoxButtons.OK, MessageBoxIconA.Error);
            }
        }

        private void ShowMapError()
        {
            MalfunctionInfo error = mMsg.GetMessage(AGS.ACAddress, MessagePriority.Error);
            if (error != null)
            {
                TorlafenMessageBox.Show(error.Message, LC.Localizer["Messages.MapError"], 
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
            }
        }

        /// <summary>
        /// Pobiera wiadomość tekstową z serwera ICE
        /// </summary>
        private void ShowMsgFromICEServer()
        {
            string retmsg = "";
            // czytanie z serwera
            try
            {
                System.Net.HttpWebRequest hwr = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(AGS.Config.ICEMsgServerAddress);
                hwr.Method = "POST";
                string srv = AGS.ACAddress;
                string param = string.Format("mode=readActive&srv={0}", srv);
                byte[] byteArray = new UTF8Encoding().GetBytes(param);
                hwr.ContentType = "application/x-www-form-urlencoded";
                hwr.ContentLength = byteArray.Length;
                System.IO.Stream ios = hwr.GetRequestStream();
                ios.Write(byteArray, 0, byteArray.Length);
                ios.Close();
                System.Net.WebResponse wr = hwr.GetResponse();
                System.IO.StreamReader sr = new System.IO.StreamReader(wr.GetResponseStream());
                const int BUF_SIZE = 256;
                char[] buf = new char[BUF_SIZE];
                int rsize = sr.Read(buf, 0, BUF_SIZE);
                StringBuilder sb = new StringBuilder();
                while (rsize > 0)
                {
                    string str1 = new string(buf, 0, rsize);
                    sb.Append(str1);
                    rsize = sr.Read(buf, 0, BUF_SIZE);
                }
                retmsg = sb.ToString();

                wr.Close();
            }
            catch (Exception e) { FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Trace, e); }; 
            
            if (retmsg.Length > 0 && retmsg.IndexOf("ok") == 0)
            {
                Message msg = new Message();
                msg.IdMessage = -1;
                msg.IdMessageType = (int)EMessageType.MessageText;
                msg.Interval = 0;
                msg.IsActive = true;
                msg.LangCode = "pl";
                msg.MsgText = retmsg.Substring(2);
                msg.OutSideDB = true;
                msg.ShowTime = 0;
                // wyświetlanie 
                FormTextMsg frm = new FormTextMsg(msg);
                frm.ShowDialog(this);
            }
        }

        private void AutoRunForm()
        {
            string formName = "";
            if (AGS.Config.GetValue("/Main/SomeOneTimeForced", true))
                formName = "FormStatusTab";
            else
                formName = AGS.Config.GetValue("/Main/AutoRunForm", "FormStatusTab");

            Torlafen.Plugins.FormInfo formInfo = AGS.GetFormByName(formName);
            if (formInfo != null && AGS.Glob.User.HasAccessToForm(formInfo))
                RunFromFormInfo(formInfo, AGS.Glob.ModuleList[(ERegisteredModules)formInfo.IdModule]);            
        }

        private void Logoff()
        {
            try
            {
                Analisys.AgCvDataSet.FreeInstance();
                RoutePlanning.Sollenia.FSolleniaRoutePlanning.ClearCache();
                BItemNewSMS2.Enabled = false;
                BItemNewSMS2.Image = SMSImageList.Images[0];
                if (AGS.CliConn != null)
                {
                    AGS.CliConn.UserSMSReplyEvent -= new ClientConn.ClientConn2.UserSMSReplyDelegate(OnUserSMSReply);
                }

                if (AGS.Glob.User != null)
                {
                    AGS.Glob.User.SaveUserLog(false, true);
                }

                PayMsgTimer.Stop();
                mPaymentMsg.ClearMessages();

                CloseAllWindows();
                RemoveFromPanelAndMenu();

                if (AGS.TableColSettings != null)
                {
                    AGS.TableColSettings.Dispose();
                    AGS.TableColSettings = null;
                }

                if ((AGS.Glob.User != null) && (AGS.Glob.User.IdUser > 0))
                {
                    Status.SGP.DelCrashDelegate(OnCrashParamRefresh);
                }
                Status.SGP.Dispose();
              
                CloseConnectionsAndClear();
                AGS.ExternMDS = null;

                LoginItems(false);
                this.Text = string.Format("{0} - [{1}]", AGS.AppTitle, AGS.LicenseKey.GetString("/Data/ClientID"));
                SrvTimeStatusLabel.Text = "....-..-..  ..:..";
                SrvConnInfo.Text = "";

                PanelReports.Items.Clear();

                mMsg.Continue();

                if (OnContentNotify != null)
                    OnContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.Nothing));
            }
            catch (System.Data.SqlClient.SqlException se)
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.FatalError, se);
                TorlafenMessageBox.Show(LC.Localizer["Messages.LogoffError"],
                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
            }
        }

        private void OnUserSMSReply(int idUser, string number, string msg)
        {
            // zabezpieczenie
            if (this.InvokeRequired)
            {
                // dostęp przez wielowątkowość
                if (AGS.Glob.User.IdUser == idUser)
                {
                    this.BeginInvoke(new SMSReplyDelegate(OnUserSMSReply), new object[] { idUser, number, msg });
                }

                return;
            }

            // jeżeli metoda została wywołana jako odpowiedź na zdarzenie
            mNewSMS = 1;
            // ustaw ikonę 'nowej wiadomości'
            BItemNewSMS2.Image = SMSImageList.Images[mNewSMS];
        }

        /// <summary>
        /// metoda do sprawdzania, czy pojawiła się nowa wiadomość do odczytania
        /// przez użytkownika, ustawia właściwość mNewSMS oraz sprawdza datę ost. checka
        /// </summary>
        private void CheckForNewSMS()
        {
            // ustawia kolejny czas sprawdzania
            mNexSMSCheck = DateTime.Now.AddMinutes(1);

            if (AGS.Glob.User == null) 
                return;

            // sprawdzanie w wątku pobocznym
            if (!SMSCheckerWorker.IsBusy)
                SMSCheckerWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Metoda która ma za zadanie stwierdzić istnienie nowych wiadomości SMS od kierowców
        /// setuje wielowartościowy result: 
        ///  - int = -1 -> brak nowych wiadomości                        
        ///  - int = 1 -> istnieją nowe, nieodczytane wiadomości
        /// </summary>
        private void CheckForNewSMSFromDB(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            int result = Status.SMSCheck.HaveNewSMS() ? 1 : -1;
            e.Result = result;
        }

        private void CheckedCompletedForNewSMSFromDb(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error == null && e.Result != null)
            {
                mNewSMS = (int)e.Result;
                if (mNewSMS == -1)
                {
                    BItemNewSMS2.Image = SMSImageList.Images[0];
                }
                Status.FSMS.CheckReaded = false;
            }
        }

        public void OnCrashParamRefresh(Status.MOInfo info)
		{
			// dostęp przez wielowątkowość
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new CrashParamRefresh(OnCrashParamRefresh), new object[] { info });
				return;
			}

			ShowCrashAlarm(info);
		}

        /// <summary>
        /// Asynchroniczne pokazywanie informacji o stanie kolizji
        /// </summary>
        /// <param name="moi"></param>
        private void ShowCrashAlarm(Status.MOInfo moi)
        {
            if (AGS.Glob.User == null) return;
            if (AGS.Glob.User.IdUser <= 0) return;
            if (mCrashAlertMsgShowed)
                return;

            if (moi.Crash != null && moi.Crash.Confirmed == false && moi.Crash.Value)
            {
                // potwierdzenie przez użytkownika alarmu nastąpiło w bazie w dniu i czasem koniec aktualnej ramki
                DateTime? alarmConfirmed = AGS.Glob.User.CrashAlarmConfirmed(moi.ID, moi.Crash.StartTime);

                // odczyt poprawny
                if (alarmConfirmed.HasValue)
                {
                    // alarm nie był ANI PRZEGLĄDANY ANI POTWIERDZONY - OKNO INFORMACYJNE
                    if (alarmConfirmed == DateTime.MinValue)
                    {
                        mCrashAlertMsgShowed = true;
                        TorlafenMessageBox.Show(string.Format(LC.Localizer["Messages.CrashAlarmMessage"], 
                            moi.Name, moi.Crash.StartTime.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss")),
                            LC.Localizer["Messages.CrashAlarmTitle"], 
                            MessageBoxButtons.OK, 
                            MessageBoxIconA.Warning);
                        mCrashAlertMsgShowed = false;
                        if (AGS.Glob.User.ConfirmCrashAlarm(moi.ID, moi.Crash.StartTime))
                            moi.Crash.Confirmed = true;
                    }
                    // alarm był już potwierdzony
                    else
                        moi.Crash.Confirmed = true;

                }
            }
        }
        private void OnNewSrvMessage(FentaTo.Communication.MsgBase msg)
		{
			if (msg is Shared.Communication3.MSG_CardFileMsgPacket)
			{
				Shared.Communication3.MSG_CardFileMsgPacket rmsg = msg as Shared.Communication3.MSG_CardFileMsgPacket;
				((Cache.CacheMngr)AGS.CacheMgr).SetRefreshMsg(rmsg.S_CardFileID, rmsg.ModyfiType, rmsg.S_RecordID);
				RefreshForms(rmsg.CardFileID, rmsg.S_RecordID, rmsg.S_Token, rmsg.ModyfiType);
			}
		}

		private void OnConnectionError(ClientConn.ConnectionErrorCodes errCode)
        {
        }
        private void PaintBackground(System.Drawing.Graphics g)
        {
            System.Drawing.Rectangle rec = this.ClientRectangle;
            rec.Inflate(2, 2);
            rec.X = rec.Width - mBackLogo.Width;
            rec.Y = rec.Height - mBackLogo.Height;
            rec.Width = mBackLogo.Width;
            rec.Height = mBackLogo.Height;
            g.DrawImage(mBackLogo, rec);
        }

        private void MainForm_Resize(object sender, EventArgs e)
        {
            this.mCheckDegeocodeBlock = true;
        }

        private void NavigPanel_Resize(object sender, EventArgs e)
        {
            if (NavigPanel.Expanded && mNavPanelCfg)
            {
                AGS.Config.PutValue("/Main/NavigPanel/Width", (NavigPanel as System.Windows.Forms.Control).Size.Width);
            }
        }

        private void MainDockPanel_ActiveDocumentChanged(object sender, EventArgs e)
        {
            if (MainDockPanel.ActiveDocument != null)
            {
                IActivatePanel dc = MainDockPanel.ActiveDocument as IActivatePanel;
                if (dc == null) return;
                dc.ActivatePanel();
                mFormHistory.Activate(MainDockPanel.ActiveDocument);
                
                DeactivatePrev();
            }
            this.mCheckDegeocodeBlock = true;
        }

        private void DeactivatePrev()
        {
            IActivatePanel dc = mFormHistory.ReadPrev() as IActivatePanel;
            if (dc != null)
                dc.DeactivatePanel();
        }

        private void MainDockPanel_ActiveContentChanged(object sender, EventArgs e)
        {
            this.mCheckDegeocodeBlock = true;
        }

        private void MainDockPanel_ClosingAllTabs(object sender, WeifenLuo.WinFormsUI.Docking.ClosingAllTabsEventArgs e)
        {
            if (TorlafenMessageBox.Show(LC.Localizer["Messages.CloseAllTabs"], 
                LC.Localizer["Messages.Question"], MessageBoxButtons.YesNo, MessageBoxIconA.Information) != DialogResult.Yes)
            {
                e.CloseResult = WeifenLuo.WinFormsUI.Docking.ClosingAllTabsEventArgs.CloseResultType.Abort;
            }
            else
            {
                this.mFormHistory.Clear();
            }
        }
    }
}
