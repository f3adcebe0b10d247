/*
 * Runs a sequence of connection steps on a background worker behind a small splash form and turns
 * the outcome into the form's DialogResult. On load it builds an ordered list of step delegates:
 * SQL, the application server and the Web API, then the map service when a map module is set and a
 * diagnostic connection in diagnostic mode. The worker runs them in order and reports progress
 * before and after each one, so the UI thread can update the matching label. The first step that
 * returns false ends the run with Abort, leaving its text in ErrorMesssage and possibly setting
 * IsICEReason or IsPasswordExpired for the caller to read. Callers must fill the connection
 * properties before the form loads, because the steps read them on the worker thread.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Threading;
using DevComponents.DotNetBar;
using System.Runtime.InteropServices;
using System.Security;
using System.Data.SqlClient;
using System.Data;


using Torlafen.Utils;
using Torlafen.LangTools;
using Torlafen.ClientConn;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.Utils.GlobalConfiguration;
using WebApiLibrary.Config;
using WebApiLibrary.Authentication;
using WebApiLibrary.Log;
using WebApiLibrary.Permissions;
using BradeZaWebApi.Presentation.Http.Crm.Requests;
using BradeZaWebApi.Presentation.Http.Shared;
using WebApiLibrary.Common;
using FentaTo;
using Shared.Communication3;

namespace Torlafen.TorlafenClient
{
	using Log = FentaTo.Log; // Torlafen.Log is the server's log namespace
	public class FormConnect : System.Windows.Forms.Form, ILocalizable
	{
		private System.ComponentModel.IContainer components;
		private DevComponents.DotNetBar.PanelEx PanelBgd;
		private DevComponents.DotNetBar.LabelX LabelMaps;
		private DevComponents.DotNetBar.LabelX LabelTorlafen;
		private DevComponents.DotNetBar.LabelX LabelSql;
		private Torlafen.CommonComp.AnimatedProgressBar animatedProgressBar1;
		private DevComponents.DotNetBar.LabelX LabelTitle;
		private System.ComponentModel.BackgroundWorker ConnectionBgdWorker;
		private DevComponents.DotNetBar.ButtonX BtnCancel;

		public string DatabaseServerAddress { get; set; }
		public string DataBaseName { get; set; }
		public string Login { get; set; }
		public SecureString Password { get; set; }
		public string ServerIP { get; set; }
		public int SeverPort { get; set; }
		public int DiagPort { get; set; }

		public Torlafen.Plugins.IMapModule MapModule { get; set; }
		public string License { get; set; }
		
		public string APILogin { get; set; }
		public SecureString APIPassword { get; set; }
		
		public string ErrorMesssage { get; private set; }
		public bool IsICEReason { get; private set; }
		public bool IsPasswordExpired { get; private set; }

		/// <summary>
		/// Only Sql, Server and Maps have labels here, so progress reports for ServerDiagnostic and
		/// WebAPI are ignored by ConnectionBgdWorker_ProgressChanged.
		/// </summary>
		private Dictionary<ConnectionStep, LabelX> ConnectionStepsLabels = new Dictionary<ConnectionStep, LabelX>();

		/// <summary>
		/// Passed as the UserState of ReportProgress to tell a step's start from its successful
		/// end.
		/// </summary>
		private enum ConnectionProgress { Begining, End };
		/// <summary>
		/// Each value is cast to int and sent as the progress percentage, then cast back in the
		/// progress handler, so the report carries the step rather than a real percentage.
		/// </summary>
		private enum ConnectionStep { Sql, Server, ServerDiagnostic, Maps, WebAPI}

		/// <summary>
		/// Pairs a step with the delegate that performs it; the delegate returns true on success
		/// and sets ErrorMesssage before returning false.
		/// </summary>
		private class ConnectionStepAction
		{
			public ConnectionStep Step;
			public Func<bool> Action;
		}

		/// <summary>
		/// Filled in FormConnect_Load; list order is execution order in ConnectionBgdWorker_DoWork.
		/// </summary>
		private List<ConnectionStepAction> ConnectionSteps = new List<ConnectionStepAction>();
		

		/// <summary>
		/// Localize runs before the labels are registered and stores each label's base text in its
		/// Tag, which the progress handler later extends with a status suffix.
		/// </summary>
		public FormConnect()
		{
			InitializeComponent();
			Localize();
			LoadSkin();

			ConnectionStepsLabels.Add(ConnectionStep.Sql, LabelSql);
			ConnectionStepsLabels.Add(ConnectionStep.Server, LabelTorlafen);
			ConnectionStepsLabels.Add(ConnectionStep.Maps, LabelMaps);
			
		}

		/// <summary>
		/// Every step label starts with the NoAccess icon; the progress handler swaps it once that
		/// step completes.
		/// </summary>
		private void LoadSkin()
		{
			PanelBgd.Style.BackgroundImage = ResData.Properties.Resources.FormConnectBgd;

			LabelMaps.Image = ResData.Properties.Resources.NoAccess16;
			LabelTorlafen.Image = ResData.Properties.Resources.NoAccess16;
			LabelSql.Image = ResData.Properties.Resources.NoAccess16;
		}

		public void Localize()
		{
			// Without a localizer the designer texts stay and the Tags stay unset, so status text
			// is later shown without the label's base name.
			if(LC.Localizer != null)
			{
				LabelMaps.Text = LC.Localizer["TorlafenClient.LabelMaps"];
				// Keeping the base text in Tag lets each progress update rebuild the label from
				// scratch instead of appending suffix after suffix.
				LabelMaps.Tag = LabelMaps.Text;
				LabelTorlafen.Text = LC.Localizer["TorlafenClient.LabelTorlafen"];
				LabelTorlafen.Tag = LabelTorlafen.Text;
				LabelSql.Text = LC.Localizer["TorlafenClient.LabelSql"];
				LabelSql.Tag = LabelSql.Text;

				LabelTitle.Text = LC.Localizer["TorlafenClient.ConnectFormTitle"];

				BtnCancel.Text = LC.Localizer["Common.Button_Break"];
			}
		}

		/// <summary>
		/// Setting DialogResult on a modal form closes it at once; CancelAsync only raises
		/// CancellationPending, which DoWork does not poll, so a step already running continues to
		/// its end.
		/// </summary>
		private void BtnCancel_Click(object sender, EventArgs e)
		{
			ConnectionBgdWorker.CancelAsync();
			this.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// The worker is started here rather than in the constructor, so the properties set by the
		/// caller after construction are in place when the steps read them.
		/// </summary>
		private void FormConnect_Load(object sender, EventArgs e)
		{
			animatedProgressBar1.ColorSchema = new CommonComp.ConnectingProgressBar();
			animatedProgressBar1.Value = 100;
			animatedProgressBar1.StartAnimation();

			ConnectionSteps.Add(new ConnectionStepAction { Step = ConnectionStep.Sql, Action = ConnectToSql });
			ConnectionSteps.Add(new ConnectionStepAction { Step = ConnectionStep.Server, Action = ConnectToServer });
			ConnectionSteps.Add(new ConnectionStepAction { Step = ConnectionStep.WebAPI, Action = ConnectToWebAPIbyWebApiLibrary });

			
			// The Maps step and its label are tied to MapModule, because ConnectToMapCenter calls
			// into it without a null check.
			if(MapModule != null)
			{
				ConnectionSteps.Add(new ConnectionStepAction { Step = ConnectionStep.Maps, Action = ConnectToMapCenter });
				LabelMaps.Visible = true;
			}
			else
			{
				LabelMaps.Visible = false;
			}

			if(AGS.IsDiagnosticMode)
			{
				ConnectionSteps.Add(new ConnectionStepAction { Step = ConnectionStep.ServerDiagnostic, Action = ConnectToServerDiag });
			}

			// Started only after the list is complete, since DoWork enumerates it on another
			// thread and a later change would break that enumeration.
			ConnectionBgdWorker.RunWorkerAsync();
		}


		/// <summary>
		/// Builds a library Config with the main and additional endpoints, installs it and a log
		/// callback into the library's shared instances, authenticates by database name and then
		/// requires the Desktop permission. Any exception or a missing permission returns false
		/// with ErrorMesssage set.
		/// </summary>
		private bool ConnectToWebAPIbyWebApiLibrary()
		{

			Config config = new Config();

			config.ApiEndpointsList.Add(AGS.Config.WebAPI.MainAddress);
			config.ApiEndpointsList.Add(AGS.Config.WebAPI.AdditionalAddress);
			config.IsAccessWhenNotConnectedToWebAPI = true;
			Log.Logs.Log(Log.Logs.LogLevel.Information, "WEBAPI addressess loaded from config:\nMainAddress: {0}\nAdditionalAddress: {1}", AGS.Config.WebAPI.MainAddress, AGS.Config.WebAPI.AdditionalAddress);

			SetProxyForWebAPI(config);

			// Assigned to shared instances, so each run of this step replaces the configuration
			// and log routing used by later library calls.
			BradeZaConfig.Instance.Config = config;
			BradeZaLog.Instance.LogFunc = LogFromWebApiLibrary;

			try
			{
				// Defaults to the SQL database name when no prefix mapping applies.
				string webApiDbName = DataBaseName;
				// Maps a database name with the "Old_" prefix to the Web API's name, for example
				// "Old_Fleet" becomes "Torlafen_Fleet". Only the second segment is kept, so
				// "Old_A_B" becomes "Torlafen_A".
				if(DataBaseName.StartsWith("Old_") == true)
				{
					// The name starts with "Old_", so the split yields at least two parts; "Old_"
					// alone gives ["Old", ""] and thus "Torlafen_".
					string[] splited = DataBaseName.Split('_');
					webApiDbName = string.Format("Torlafen_{0}", splited[1]);
				}
				
				WebApiLibrary.Authentication.BradeZaAuthentication.Instance.AuthenticateUserByDatabaseName(DatabaseServerAddress, webApiDbName, APILogin, AGS.DecryptString(APIPassword), true, AGS.Platform, AGS.ComputerName, AGS.ApplicationAndVersion);

				bool permitted = WebApiLibrary.Permissions.BradeZaPermissions.Instance.IsPermitted(ClientPermission.Desktop);
				Log.Logs.Log(Log.Logs.LogLevel.Information, WebApiLibrary.Permissions.BradeZaPermissions.Instance.LogClientPermissions());
				// Registered after the permission query but before its result is checked, so it is
				// added even when access is then denied.
				Log.Logs.AddNewDelegateLog(LoggerWebService.WriteLog, Log.Logs.LogLevel.Error, Log.Logs.EFormatFlags.MESSAGE | Log.Logs.EFormatFlags.ORIGIN | Log.Logs.EFormatFlags.EXCEPTION_MESSAGE, "", "yyyy-MM-dd HH:mm:ss", 0);

				if(!permitted)
				{
					// The log line and ErrorMesssage use fixed Polish text instead of a localizer
					// key, unlike the other steps.
					Log.Logs.Log(Log.Logs.LogLevel.Information, "Web API - Brak uprawnień do aplikacji Desktop");
					ErrorMesssage =  "Brak uprawnień do aplikacji Desktop";
					return false;
				}
			}
			catch(Exception ex)
			{
				Log.Logs.Log(Log.Logs.LogLevel.Error, ex);
				ErrorMesssage = ex.Message;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Touches cfg only when a proxy is configured; otherwise cfg.Proxy keeps whatever Config
		/// set up.
		/// </summary>
		private void SetProxyForWebAPI(Config cfg)
		{	
			if(AGS.Config.WebAPI.UseProxy == true)
			{
				cfg.Proxy = new Proxy();
				cfg.Proxy.Address = AGS.Config.WebAPI.ProxyAddress;
				cfg.Proxy.BypassProxyOnLocal = AGS.Config.WebAPI.BypassProxyOnLocal;
				cfg.Proxy.UseDefaultCredentials = AGS.Config.WebAPI.ProxyUseDefaultCredentials;
			}
		}

		/// <summary>
		/// Joins the record's non-empty fields as "Name: value\n" lines in a fixed order; a record
		/// with Message "x" and ClassName "C" and nothing else becomes "Message: x\nClassName:
		/// C\n". The exception, when present, goes through the exception overload.
		/// </summary>
		private void LogFromWebApiLibrary(ILogRecord record)
		{
			Log.Logs.LogLevel level = ConvertLogLevel(record.Level);
			string message = (string.IsNullOrEmpty(record.Message) == true ? "" : String.Format("Message: {0}\n", record.Message));
			string className = (string.IsNullOrEmpty(record.ClassName) == true ? "" :String.Format("ClassName: {0}\n", record.ClassName));
			string threadId = (record.ThreadId == null ? "" : String.Format("threadId: {0}\n", record.ThreadId));
			string fileName = (string.IsNullOrEmpty(record.FileName) == true ? "" : String.Format("FileName: {0}\n", record.FileName));
			string fileNumber = (record.FileLineNumber == null ? "" : String.Format("FileLineNumber: {0}\n", record.FileLineNumber));
			

			string msg = String.Format("{0}{1}{2}{3}{4}", message, className, threadId, fileName, fileNumber);
			
			if(record.Exception != null)
			{
				Log.Logs.Log(level, record.Exception, msg );
			}
			else
			{
				Log.Logs.Log(level, msg );
			}
		}

		/// <summary>
		/// Any level not listed is logged as FatalError, so new library levels show up as fatal
		/// until mapped.
		/// </summary>
		private Log.Logs.LogLevel ConvertLogLevel(LogLevel logLevel)
		{
			switch(logLevel)
			{
			case LogLevel.FatalError:
				return Log.Logs.LogLevel.FatalError;
			case LogLevel.Warning:
				return Log.Logs.LogLevel.Warning;
			case LogLevel.Error:
				return Log.Logs.LogLevel.Error;
			case LogLevel.Event:
				return Log.Logs.LogLevel.Event;
			case LogLevel.Information:
				return Log.Logs.LogLevel.Information;
			default:
				return Log.Logs.LogLevel.FatalError;

			}
		}

		/// <summary>
		/// Builds a SQL authentication connection string, publishes it to AGS.SqlConnMgr, checks
		/// the schema version and loads remote configuration. SqlException numbers are mapped to
		/// localized messages; any other exception also clears the connection string.
		/// </summary>
		private bool ConnectToSql()
		{
			try
			{
				SqlConnectionStringBuilder connStrBldr = new SqlConnectionStringBuilder();
				connStrBldr.DataSource = DatabaseServerAddress;
				connStrBldr.InitialCatalog = DataBaseName;
				connStrBldr.UserID = Login;
				connStrBldr.Password = AGS.DecryptString(Password);
				connStrBldr.IntegratedSecurity = false;
				connStrBldr.Encrypt = AGS.Config.Server.SqlConnectionEncrypt;
				connStrBldr.TrustServerCertificate = false;
				connStrBldr.WorkstationID = AGS.WorkstationID;
				connStrBldr.MultipleActiveResultSets = true;
					

				// Five seconds keeps an unreachable server from holding the splash form for long.
				connStrBldr.ConnectTimeout = 5;

				// Must be set before CheckDbVersion and GetRemoteConfiguration, which take their
				// connections from AGS.
				AGS.SqlConnMgr.ConnectionString = connStrBldr.ConnectionString;
				
				CheckDbVersion();
				GetRemoteConfiguration();

				AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
			}
			catch(SqlException eSql)
			{
				if(eSql.InnerException != null)
					Log.Logs.Log(Log.Logs.LogLevel.Error, eSql.InnerException.Message);
				Log.Logs.Log(Log.Logs.LogLevel.Error, "Number: " + eSql.Number);
				Log.Logs.Log(Log.Logs.LogLevel.Warning, eSql);

				// IsICEReason is set for unreachable servers and unknown errors, but not for a
				// missing database, bad credentials or an expired password.
				switch(eSql.Number)
				{
					// 2 and 53 = cannot connect to SQL Server
				case 2:
				case 53:
					ErrorMesssage = LC.Localizer["Messages.SerwerNotFound"];
					IsICEReason = true;
					break;

					// 4060 = cannot open database requested
				case 4060:
					ErrorMesssage = LC.Localizer["Messages.DataBaseNotFound"];
					break;

					// Cannot open SQL Server using supplied user ID or password.
				case 18452:
				case 18456:
					ErrorMesssage = LC.Localizer["Messages.LoginError"];
					break;

					// Password has expired, or must be changed because of the password policy of the domain network.
				case 18487:
				case 18488:
					// The server's own message is shown here, and IsPasswordExpired tells the
					// caller that the password must be changed.
					this.ErrorMesssage = eSql.Message;
					IsPasswordExpired = true;
					break;

				default:
					ErrorMesssage = LC.Localizer["Messages.OtherConnError"] + eSql.Message;

					IsICEReason = true;

					break;
				}
				return false;
			}
			catch(Exception ex)
			{
				Log.Logs.Log(Log.Logs.LogLevel.Warning, ex);
				ErrorMesssage = LC.Localizer["Messages.OtherConnError"] + ex.Message;
				// Only this generic path clears the connection string; the SqlException path
				// leaves it set.
				AGS.SqlConnMgr.ClearConnectionString();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Reads the highest DatabaseVersion id; a value below 179 (for example 178) throws, and
		/// ConnectToSql reports that as OtherConnError. An empty table gives DBNull, which is not
		/// an int, so no check happens and AGS.DatabaseVersion is left unchanged.
		/// </summary>
		private void CheckDbVersion()
		{
			SqlConnection conn = null;

			try
			{
				conn = AGS.SqlConn;

				SqlCommand sqlCmd = conn.CreateCommand();
				sqlCmd.CommandText = "SELECT MAX(idVersion) FROM DatabaseVersion ";

				object o = sqlCmd.ExecuteScalar();
				if(o != null && o is int)
				{
					int dbVersion = (int)o;

					if(dbVersion < 179)
					{
						throw new Exception("Incorrect database version.");
					}

					AGS.DatabaseVersion = dbVersion;
				}
			}
			finally
			{
				// The connection is handed back through Unlock even when the query or the version
				// check throws.
				if(conn != null)
					AGS.SqlConnMgr.Unlock(conn);
			}
		}

		/// <summary>
		/// Server settings load before client settings; both swallow and log their errors, so the
		/// SQL step still succeeds without remote configuration.
		/// </summary>
		private void GetRemoteConfiguration()
		{
			GetServerConfiguration();
			GetClientConfiguration();
		}

		private void GetServerConfiguration()
		{
			SqlConnection conn = null;

			try
			{
				conn = AGS.SqlConn;

				SqlCommand sqlCmd = conn.CreateCommand();
				sqlCmd.CommandText = "SELECT config FROM [Ext_CommonData].[dbo].[GlobalConfig] WHERE idConfigType = @configType";
				sqlCmd.Parameters.Add("@configType", SqlDbType.Int).Value = GlobalConfigTypes.GlobalConfiguration;

				object o = sqlCmd.ExecuteScalar();
				// A NULL column or a missing row leaves the server configuration untouched.
				if(o != null && o is string)
				{
					string strConfig = (string)o;

					MainConfiguration mainCfg = XmlSerializationSupport.Instance.DeserializeFormXml<MainConfiguration>(strConfig);

					AGS.Config.SetGlobalServerConfiguration(mainCfg);
				}
			}
			catch(Exception e)
			{
				Log.Logs.Log(Log.Logs.LogLevel.Error, e);
			}
			finally
			{
				if(conn != null)
					AGS.SqlConnMgr.Unlock(conn);
			}
		}

		/// <summary>
		/// Reads the same configuration type through BaseGlobalConfig and applies it as client
		/// settings; a failed read or an empty text is skipped.
		/// </summary>
		private void GetClientConfiguration()
		{
			try
			{
				BaseGlobalConfig globalConfig = new BaseGlobalConfig();
				if(globalConfig.Read(GlobalConfigTypes.GlobalConfiguration) && string.IsNullOrEmpty(globalConfig.Config) == false)
				{
					MainConfiguration mainCfg = XmlSerializationSupport.Instance.DeserializeFormXml<MainConfiguration>(globalConfig.Config);

					AGS.Config.SetGlobalClientConfiguration(mainCfg);
				}
			}
			catch(Exception e)
			{
				Log.Logs.Log(Log.Logs.LogLevel.Error, e);
			}
		}

		private bool ConnectToMapCenter()
		{
			try
			{
				// The && short-circuits, so Connect is not called when ConfigureMapService fails.
				bool result = MapModule.ConfigureMapService(License) && MapModule.Connect();
				if(!result)
					ErrorMesssage = LC.Localizer["Messages.MapServerConnError"];
				return result;
			}
			catch(MapInterface.MapCommunicationException eMapComm)
			{
				Log.Logs.Log(Log.Logs.LogLevel.Warning, eMapComm);
				ErrorMesssage = LC.Localizer["Messages.MapConnectionError"];
				IsICEReason = true;
				return false;
			}
			catch(Exception ex)
			{
				Log.Logs.Log(Log.Logs.LogLevel.Warning, ex);
				ErrorMesssage = LC.Localizer["Messages.OtherConnError"] + ex.Message;
				return false;
			}
		}

		/// <summary>
		/// Any previous client connection is stopped and dropped first, so a retry never leaves two
		/// connections; on failure AGS.CliConn ends up null.
		/// </summary>
		private bool ConnectToServer()
		{
			if(AGS.CliConn != null)
			{
				AGS.CliConn.Stop();
				AGS.CliConn = null;
			}
			AGS.CliConn = new ClientConn2();

			if(Connect(AGS.CliConn, SeverPort) == false)
			{
				AGS.CliConn.Stop();
				AGS.CliConn = null;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Starts the connection and then polls its authorization state every 50 ms for up to 30
		/// seconds. Pending keeps waiting, Authorized succeeds, and any other state fails at once
		/// with its localized reason. Sleeping is acceptable because this runs on the worker
		/// thread.
		/// </summary>
		private bool Connect(GaltavanCliMgr conn, int port)
		{
			try
			{
				conn.AppVersion = Application.ProductVersion;
				conn.LicenceKey = AGS.LicenseKey.DocumentText;
				conn.Login = this.Login;            
				conn.DBName = this.DataBaseName;
				conn.Host = this.ServerIP;
				conn.Port = port;
				conn.UsingSSL = AGS.Config.Server.UsingSSL;
				conn.Start();

				DateTime startTime = DateTime.UtcNow;
				while(true)
				{
					if(DateTime.UtcNow - startTime > TimeSpan.FromSeconds(30))
					{
						Log.Logs.Log(Log.Logs.LogLevel.Error, "{0} timeout expired", conn.ToString());
						ErrorMesssage = LC.Localizer["Messages.TimeoutConnError"];
						IsICEReason = true;
						return false;
					}

					if(conn.AuthorizationState == AuthorizationStatus.Authorized)
					{
						return true;
					}
					else if(conn.AuthorizationState != AuthorizationStatus.Pending)
					{
						Log.Logs.Log(Log.Logs.LogLevel.Error, "{0} connection authorization problem: {1}", conn.ToString(), conn.AuthorizationState);
						// ExceptionText returns an empty string for states it does not list,
						// leaving only the generic prefix.
						ErrorMesssage = LC.Localizer["Messages.AuthorizeConnProblem"] + " " + ExceptionText(conn.AuthorizationState);
						return false;
					}
					else
						Thread.Sleep(50);

				}
			}
			catch(InitializationException eInit)
			{
				Log.Logs.Log(Log.Logs.LogLevel.Warning, eInit);
				ErrorMesssage = LC.Localizer["Messages.CryptConnError"];
			}
			catch(ConnCloseException eCon)
			{
				Log.Logs.Log(Log.Logs.LogLevel.Warning, eCon);
				ErrorMesssage = LC.Localizer["Messages.BreakConnError"];
			}
			catch (FIPSSecurityException fipsEx)
			{
				Log.Logs.Log(Log.Logs.LogLevel.Warning, fipsEx);
				ErrorMesssage = LC.Localizer["Messages.FIPSError"];                
			}
			catch(Exception ex)
			{
				Log.Logs.Log(Log.Logs.LogLevel.Warning, ex);
				ErrorMesssage = LC.Localizer["Messages.OtherConnError"] + ex.Message;
			}
			// Reached only after one of the catch blocks has set ErrorMesssage.
			return false;
		}

		/// <summary>
		/// Same replace-then-connect pattern as ConnectToServer, using the diagnostic port and
		/// AGS.DiagConn.
		/// </summary>
		private bool ConnectToServerDiag()
		{
			if(AGS.DiagConn != null)
			{
				AGS.DiagConn.Stop();
				AGS.DiagConn = null;
			}
			AGS.DiagConn = new DiagConn2();

			if(Connect(AGS.DiagConn, DiagPort) == false)
			{
				AGS.DiagConn.Stop();
				AGS.DiagConn = null;
				return false;
			}
			return true;
		}

		private string ExceptionText(AuthorizationStatus err)
		{
			string szErr = "";
			switch(err)
			{
			case AuthorizationStatus.MessageSendError: szErr = LC.Localizer["Devices.MMCSendError"]; break;
			case AuthorizationStatus.AuthLicenseExpiration: szErr = LC.Localizer["Messages.AuthLicenseExpiration"]; break;
			case AuthorizationStatus.AuthLicenceFail: szErr = LC.Localizer["Messages.AuthLicenseFail"]; break;
			case AuthorizationStatus.AuthModuleAccessFail: szErr = LC.Localizer["Messages.AuthModuleAccessFail"]; break;
			case AuthorizationStatus.AuthTooManyCopies: szErr = LC.Localizer["Messages.AuthTooManyCopies"]; break;
			case AuthorizationStatus.AuthUnknownClientID: szErr = LC.Localizer["Messages.AuthUnknownClientID"]; break;
			case AuthorizationStatus.AuthUnknownUser: szErr = LC.Localizer["Messages.AuthUnknownUser"]; break;
			case AuthorizationStatus.AuthUnknownDatabase: szErr = LC.Localizer["Messages.UnknownDatabase"]; break;
			case AuthorizationStatus.AuthAppVersionFail: szErr = LC.Localizer["Messages.AppVersionFail1"]; break;
			}
			return szErr;
		}

		/// <summary>
		/// Runs on the UI thread; e.Result holds the DialogResult chosen by DoWork, and assigning
		/// it closes the modal form.
		/// </summary>
		private void ConnectionBgdWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if(e.Cancelled == true)
			{
				this.DialogResult = DialogResult.Cancel;
				return;
			}

			this.DialogResult = (DialogResult)e.Result;
		}

		/// <summary>
		/// Runs on the UI thread, so labels can be changed here; e.ProgressPercentage carries a
		/// ConnectionStep rather than a percentage.
		/// </summary>
		private void ConnectionBgdWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			ConnectionStep step = (ConnectionStep)e.ProgressPercentage;
			ConnectionProgress progress = (ConnectionProgress)e.UserState;

			if(ConnectionStepsLabels.ContainsKey(step))
			{
				LabelX label = ConnectionStepsLabels[step];

				if(progress == ConnectionProgress.Begining)
				{
					label.Text = (label.Tag as string) + LC.Localizer["TorlafenClient.FCConnecting"];
				}
				else
				{
					label.Text = (label.Tag as string) + LC.Localizer["TorlafenClient.FCConnected"];
					// The icon changes only at a step's end, so a failed step keeps the NoAccess
					// icon.
					label.Image = ResData.Properties.Resources.Hyperlink16;
				}
			}
		}

		/// <summary>
		/// Runs the steps in list order and stops at the first that fails. The login date goes to
		/// the CRM only after every step succeeds, and its own failure is just logged without
		/// changing the OK result.
		/// </summary>
		private void ConnectionBgdWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			foreach (var step in ConnectionSteps)
			{
				ConnectionBgdWorker.ReportProgress((int)step.Step, ConnectionProgress.Begining);
				if (!step.Action())
				{
					e.Result = DialogResult.Abort;
					return;
				}
				ConnectionBgdWorker.ReportProgress((int)step.Step, ConnectionProgress.End);
			}

			AddLoginDateToCrm();

			e.Result = DialogResult.OK;
		}
		
		/// <summary>
		/// Sends the request through the Web API client set up by the WebAPI step; any exception is
		/// logged as a warning and swallowed.
		/// </summary>
		private void AddLoginDateToCrm()
		{
			try
			{
				AddFirstLoginDateToCrmRequest request = new AddFirstLoginDateToCrmRequest();
				request.AppType = 1;
				BradeZaApi.Instance.SendRequest<EmptyResponse>(request, "AddFirstLoginDateToCrm", HttpMethod.POST);
			}
			catch(Exception ex)
			{
				Log.Logs.Log(Log.Logs.LogLevel.Warning, ex, "Failed request AddFirstLoginDateToCrm");
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Disposes the designer container, which owns the animated progress bar.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The Polish texts set here are replaced by Localize whenever a localizer is available.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Torlafen.CommonComp.ConnectingProgressBar connectingProgressBar1 = new Torlafen.CommonComp.ConnectingProgressBar();
			this.PanelBgd = new DevComponents.DotNetBar.PanelEx();
			this.BtnCancel = new DevComponents.DotNetBar.ButtonX();
			this.LabelTitle = new DevComponents.DotNetBar.LabelX();
			this.LabelMaps = new DevComponents.DotNetBar.LabelX();
			this.LabelTorlafen = new DevComponents.DotNetBar.LabelX();
			this.LabelSql = new DevComponents.DotNetBar.LabelX();
			this.ConnectionBgdWorker = new System.ComponentModel.BackgroundWorker();
			this.animatedProgressBar1 = new Torlafen.CommonComp.AnimatedProgressBar(this.components);
			this.PanelBgd.SuspendLayout();
			this.SuspendLayout();
			// 
			// PanelBgd
			// 
			this.PanelBgd.CanvasColor = System.Drawing.Color.Gray;
			this.PanelBgd.Controls.Add(this.LabelMaps);
			this.PanelBgd.Controls.Add(this.LabelTorlafen);
			this.PanelBgd.Controls.Add(this.LabelSql);
			this.PanelBgd.Controls.Add(this.BtnCancel);
			this.PanelBgd.Controls.Add(this.LabelTitle);
			this.PanelBgd.Controls.Add(this.animatedProgressBar1);
			this.PanelBgd.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PanelBgd.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.PanelBgd.Location = new System.Drawing.Point(0, 0);
			this.PanelBgd.Name = "PanelBgd";
			this.PanelBgd.Size = new System.Drawing.Size(420, 200);
			this.PanelBgd.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.PanelBgd.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.PanelBgd.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.PanelBgd.Style.BorderColor.Color = System.Drawing.Color.SaddleBrown;
			this.PanelBgd.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.PanelBgd.Style.GradientAngle = 90;
			this.PanelBgd.TabIndex = 0;
			// 
			// BtnCancel
			// 
			this.BtnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BtnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.BtnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BtnCancel.Location = new System.Drawing.Point(326, 29);
			this.BtnCancel.Name = "BtnCancel";
			this.BtnCancel.Size = new System.Drawing.Size(75, 23);
			this.BtnCancel.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.BtnCancel.TabIndex = 6;
			this.BtnCancel.Text = "Przerwij";
			this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
			// 
			// LabelTitle
			// 
			this.LabelTitle.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.LabelTitle.BackgroundStyle.Class = "";
			this.LabelTitle.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.LabelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.LabelTitle.ForeColor = System.Drawing.Color.White;
			this.LabelTitle.Location = new System.Drawing.Point(205, 98);
			this.LabelTitle.Name = "LabelTitle";
			this.LabelTitle.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.LabelTitle.Size = new System.Drawing.Size(200, 17);
			this.LabelTitle.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
			this.LabelTitle.TabIndex = 5;
			this.LabelTitle.Text = "Trwa łączenie z serwerami...";
			this.LabelTitle.TextAlignment = System.Drawing.StringAlignment.Far;
			this.LabelTitle.Visible = false;
			// 
			// LabelMaps
			// 
			this.LabelMaps.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.LabelMaps.BackgroundStyle.Class = "";
			this.LabelMaps.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.LabelMaps.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.LabelMaps.ForeColor = System.Drawing.Color.White;
			this.LabelMaps.Location = new System.Drawing.Point(14, 131);
			this.LabelMaps.Name = "LabelMaps";
			this.LabelMaps.Size = new System.Drawing.Size(352, 23);
			this.LabelMaps.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
			this.LabelMaps.TabIndex = 3;
			this.LabelMaps.Text = "Serwer map";
			// 
			// LabelTorlafen
			// 
			this.LabelTorlafen.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.LabelTorlafen.BackgroundStyle.Class = "";
			this.LabelTorlafen.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.LabelTorlafen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.LabelTorlafen.ForeColor = System.Drawing.Color.White;
			this.LabelTorlafen.Location = new System.Drawing.Point(14, 100);
			this.LabelTorlafen.Name = "LabelTorlafen";
			this.LabelTorlafen.Size = new System.Drawing.Size(352, 23);
			this.LabelTorlafen.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
			this.LabelTorlafen.TabIndex = 2;
			this.LabelTorlafen.Text = "Serwer Galtavan - trwa łączenie...";
			// 
			// LabelSql
			// 
			this.LabelSql.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.LabelSql.BackgroundStyle.Class = "";
			this.LabelSql.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.LabelSql.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.LabelSql.ForeColor = System.Drawing.Color.White;
			this.LabelSql.Location = new System.Drawing.Point(14, 69);
			this.LabelSql.Name = "LabelSql";
			this.LabelSql.Size = new System.Drawing.Size(352, 23);
			this.LabelSql.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
			this.LabelSql.TabIndex = 1;
			this.LabelSql.Text = "Serwer bazy danych - połączony";
			// 
			// ConnectionBgdWorker
			// 
			this.ConnectionBgdWorker.WorkerReportsProgress = true;
			this.ConnectionBgdWorker.WorkerSupportsCancellation = true;
			this.ConnectionBgdWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.ConnectionBgdWorker_DoWork);
			this.ConnectionBgdWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.ConnectionBgdWorker_RunWorkerCompleted);
			this.ConnectionBgdWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.ConnectionBgdWorker_ProgressChanged);
			// 
			// animatedProgressBar1
			// 
			this.animatedProgressBar1.AltForeColor = System.Drawing.Color.White;
			this.animatedProgressBar1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.animatedProgressBar1.ColorSchema = connectingProgressBar1;
			this.animatedProgressBar1.Location = new System.Drawing.Point(0, 183);
			this.animatedProgressBar1.MarqueePercentage = 25;
			this.animatedProgressBar1.MarqueeSpeed = 10;
			this.animatedProgressBar1.MarqueeStep = 1;
			this.animatedProgressBar1.Maximum = 100;
			this.animatedProgressBar1.Minimum = 0;
			this.animatedProgressBar1.Name = "animatedProgressBar1";
			this.animatedProgressBar1.ProgressPadding = 0;
			this.animatedProgressBar1.ProgressType = ProgressODoom.ProgressType.Marquee;
			this.animatedProgressBar1.ShowPercentage = false;
			this.animatedProgressBar1.Size = new System.Drawing.Size(420, 17);
			this.animatedProgressBar1.TabIndex = 4;
			this.animatedProgressBar1.UseTimer = false;
			this.animatedProgressBar1.Value = 0;
			// 
			// FormConnect
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Silver;
			this.ClientSize = new System.Drawing.Size(420, 200);
			this.Controls.Add(this.PanelBgd);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "FormConnect";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Trwa łączenie z serwerami...";
			this.Load += new System.EventHandler(this.FormConnect_Load);
			this.PanelBgd.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
