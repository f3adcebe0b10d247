/*
 * Holds the application's local settings in an XML document with root "Config", handled by the
 * XMLDocSupport base, and layers server-supplied settings over them by priority. LoadConfig
 * resolves the file under the application data folder and loads the document. It then fills the
 * global report settings in AGS.Reports and each server-related section, and saves at once when
 * the base marks the document modified or no file was loaded. SetGlobalClientConfiguration and
 * SetGlobalServerConfiguration replace one priority layer in every section from a
 * MainConfiguration. Every section object receives this instance, so all of them read and write
 * the same document.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using Torlafen.Utils;
using Torlafen.Utils.GlobalConfiguration;
using Torlafen.Utils.GlobalConfiguration.Connections;
using FentaTo.Log;
using Torlafen.Kernel;
using System.Xml.Serialization;

using System.Xml;

#endregion

namespace Torlafen.Kernel
{
    /// <summary>
    /// Kontener danych konfiguracyjnych - lokalizacja bazy danych, adres serwera
    /// licencji, lokalizacja raportów itp.
    /// </summary>
    public class Configuration : XMLDocSupport
    {
        /// <summary>
        /// Fallbacks for when the document has no entry. The message server address is passed to
        /// GetValue as its default, and the recipient and contact page become the defaults of their
        /// priority holders.
        /// </summary>
        private class DefaultValues
        {
            public const string ICEMsgServerAdrress     = @"http://203.0.113.10/engine.php";
            public const string NotifyMainRecipient     = @"support@vendor.example";
            public const string ContactPage             = @"https://www.vendor.example/contact";
            public const UpdateProtocol Protocol        = UpdateProtocol.Http;

        }

        /// <summary>
        /// Paths below the document root under which each value is read and written.
        /// </summary>
        private class ConfigurationPaths
        {
            public const string ICEMsgServerAddress     = @"/ICEMsgServerAddress";
            public const string NotifyMainRecipient     = @"/Mail/NotifyMainRecipient";
            public const string ContactPage             = @"/ContactPage";
            public const string Protocol                = @"/Main/UpdateProtocol";
        }
 
        /// <summary>
        /// Set only by LoadConfig. RefreshConfig, SaveConfig and both report savers use this path,
        /// so LoadConfig has to run before any of them.
        /// </summary>
        private string ConfigPath;

        /// <summary>
        /// A plain field rather than a priority holder, so an address supplied by SetConfiguration
        /// overwrites the local one outright.
        /// </summary>
        private string ICEMsgServerAddressValue;   
        private readonly StringConfigValueByPriority NotifyMainRecipientValue;
        private readonly StringConfigValueByPriority ContactPageValue;

        private readonly ServerConfiguration ServerConfigurationValue;
        private readonly MapsConfiguration MapsConfigurationValue;
        private readonly WebAPIConfiguration WebAPIConfigurationValue;
        private readonly UpdateHttpServerConfiguration UpdateHttpServerConfigurationValue;
        private readonly UpdateFtpServerConfiguration UpdateFtpServerConfigurationValue;
        private readonly SMTPConfiguration SMTPConfigurationValue;
        private readonly FormAccessConfiguration FormAccessConfigurationValue;
        private readonly UpdateProtocolConfigValueByPriority ProtocolValue;

        #region Public properties

        public string ICEMsgServerAddress
        {
            get { return this.ICEMsgServerAddressValue; }
            set
            {
                  // The field is updated and the value is handed to PutValue under its path;
                  // nothing is written to disk until a save runs.
                  this.ICEMsgServerAddressValue=value;
                  this.PutValue(ConfigurationPaths.ICEMsgServerAddress, value);
            }

        }

        public string NotifyMainRecipient{ get { return NotifyMainRecipientValue.GetValue(); } }

        public string ContactPage { get { return ContactPageValue.GetValue(); } }

        public UpdateProtocol UpdateProtocol
        {
            get
            {
                return ProtocolValue.GetValue();
            }
        }

        public IServerLocalConfiguration Server
        {
            get{ return this.ServerConfigurationValue; }
        } 

        public IMapsConfiguration Maps
        {
            get { return this.MapsConfigurationValue; }
        }

        public IWebAPILocalConfiguration WebAPI
        {
            get { return this.WebAPIConfigurationValue; }
        }

        public IUpdateServerConfiguration UpdateFtpServer
        {
            get { return this.UpdateFtpServerConfigurationValue; }
        }

        public IUpdateHttpServerConfiguration UpdateHttpServer
        {
            get { return this.UpdateHttpServerConfigurationValue; }
        }

        public ISMTPLocalConfiguration SMTPServer
        {
            get { return this.SMTPConfigurationValue; }
        }

        public IFormAccessConfiguration FormAccess
        {
            get{ return this.FormAccessConfigurationValue; }
        }

        /// <summary>
        /// Returns the base class's mIsLoaded flag. LoadServersConfiguration saves when it is
        /// false, so a run without a file still ends with one written to ConfigPath.
        /// </summary>
        public bool IsConfigLoaded
        {
            get
            {
                return mIsLoaded;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Only wires each section and priority holder to this document with its default and path;
        /// nothing is read until LoadConfig. The protocol holder starts from UpdateProtocol.Http.
        /// </summary>
        public Configuration() : base("Config")
        {
            this.ServerConfigurationValue               = new ServerConfiguration(this);
            this.MapsConfigurationValue                 = new MapsConfiguration(this);
            this.WebAPIConfigurationValue               = new WebAPIConfiguration(this);
            this.UpdateHttpServerConfigurationValue     = new UpdateHttpServerConfiguration(this);
            this.UpdateFtpServerConfigurationValue      = new UpdateFtpServerConfiguration(this);
            this.SMTPConfigurationValue                 = new SMTPConfiguration(this);
            this.FormAccessConfigurationValue           = new FormAccessConfiguration(this);
            this.NotifyMainRecipientValue               = new StringConfigValueByPriority( DefaultValues.NotifyMainRecipient, this, ConfigurationPaths.NotifyMainRecipient);
            this.ContactPageValue                       = new StringConfigValueByPriority( DefaultValues.ContactPage, this, ConfigurationPaths.ContactPage);
            this.ProtocolValue                          = new UpdateProtocolConfigValueByPriority(UpdateProtocol.Http, this, ConfigurationPaths.Protocol);
        }

        /// <summary>
        /// Reports are loaded before servers because LoadServersConfiguration may call SaveConfig,
        /// which writes AGS.Reports back into the document and needs it filled first.
        /// </summary>
        public void LoadConfig(string cfgFileName)
        {
            ConfigPath = GetFilePath(cfgFileName);
            LoadFromFile(ConfigPath);
            LoadReportsConfig();
            LoadServersConfiguration();
        }

        private void LoadServersConfiguration()
        {
            // Goes through this class's GetValue, so a %mycarcfg% token in the stored address is
            // replaced with the application data path.
            this.ICEMsgServerAddressValue = GetValue(ConfigurationPaths.ICEMsgServerAddress, DefaultValues.ICEMsgServerAdrress);
            this.NotifyMainRecipientValue.LoadLocalValue();
            this.ContactPageValue.LoadLocalValue();
            this.ProtocolValue.LoadLocalValue();
            this.ServerConfigurationValue.LoadLocalValues();
            this.MapsConfigurationValue.LoadLocalValues();
            this.WebAPIConfigurationValue.LoadLocalValues();
            this.UpdateHttpServerConfigurationValue.LoadLocalValues();
            this.UpdateFtpServerConfigurationValue.LoadLocalValues();
            this.SMTPConfigurationValue.LoadLocalValues();
            this.FormAccessConfigurationValue.LoadLocalValues();

            // Saves when the base marks the document modified, or when no file was loaded so that
            // one gets created.
            if ( base.IsModified || !this.IsConfigLoaded )
            {
                SaveConfig();
            }
        }

        /// <summary>
        /// Stores the given settings as the ClientFromServer layer; which layer wins is decided by
        /// the priority holders.
        /// </summary>
        public void SetGlobalClientConfiguration( MainConfiguration config )
        {
            this.SetConfiguration(ConfigurationPriority.ClientFromServer, config);
        }

        /// <summary>
        /// Same as the client variant, but at GlobalFromServer priority.
        /// </summary>
        public void SetGlobalServerConfiguration(MainConfiguration config)
        {
            this.SetConfiguration(ConfigurationPriority.GlobalFromServer, config);
        }

        private void SetConfiguration(ConfigurationPriority priority, MainConfiguration config)
        {
            // The layer is cleared first so that a section that is null in the new
            // MainConfiguration does not keep values from an earlier call at this priority.
            ClearConfiguration( priority );

            if (config.Server != null)
                this.ServerConfigurationValue.SetValues(priority, config.Server);

            if (config.Maps != null)
                this.MapsConfigurationValue.SetValues(priority, config.Maps);

            if (config.WebAPI != null)
                this.WebAPIConfigurationValue.SetValues(priority, config.WebAPI);

            if (config.SMTP != null)
                this.SMTPConfigurationValue.SetValues(priority, config.SMTP);
                        
            if (config.UpdateServer != null)
                this.UpdateFtpServerConfigurationValue.SetValues(priority, config.UpdateServer);

            if (config.UpdateServerHttp != null)
                this.UpdateHttpServerConfigurationValue.SetValues(priority, config.UpdateServerHttp);

            if (config.FormAccess != null)
                this.FormAccessConfigurationValue.SetValues(priority, config.FormAccess);

            // A null or empty address keeps the current one; otherwise the property setter
            // replaces the local value, which is not kept per priority.
            if (!string.IsNullOrEmpty(config.ICEMsgServerAddress))
                this.ICEMsgServerAddress = config.ICEMsgServerAddress;

            // Set unconditionally, unlike the sections above, with whatever config.Protocol holds.
            this.ProtocolValue.SetValue(priority, config.Protocol);

            // Writes the file only when the base marks the document modified.
            if (base.IsModified)
                SaveConfig();
        }

        /// <summary>
        /// Czysci profil konfiguracji o podanym priorytecie
        /// </summary>
        private void ClearConfiguration(ConfigurationPriority priority)
        {
            this.ServerConfigurationValue.ClearValues( priority );
            this.MapsConfigurationValue.ClearValues( priority );
            this.WebAPIConfigurationValue.ClearValues(priority);
            this.SMTPConfigurationValue.ClearValues(priority);
            this.UpdateHttpServerConfigurationValue.ClearValues(priority);
            this.UpdateFtpServerConfigurationValue.ClearValues(priority);
            this.FormAccessConfigurationValue.ClearValues(priority);
            // The protocol holder is keyed by the numeric value of the priority.
            this.ProtocolValue.RemoveValue((int)priority);
        }

        /// <summary>
        /// Rereads the file from the last LoadConfig without the seed-copy step, then reloads
        /// reports and server values in the same order.
        /// </summary>
        public void RefreshConfig()
        {
            this.LoadFromFile(ConfigPath);
            LoadReportsConfig();
            LoadServersConfiguration();
        }

         
        /// <summary>
        /// True only when both the server address and the database address are non-empty; null
        /// counts as empty.
        /// </summary>
        public bool IsCorrect
        {
            get
            {
                return (!String.IsNullOrEmpty(this.ServerConfigurationValue.Address)) &&
                    (!String.IsNullOrEmpty(this.ServerConfigurationValue.DBAddress));
            }
        }

        public void SaveConfig()
        {
            // Report lists are written into the document first; SaveReportsConfig also saves to
            // ConfigPath on its own before SaveToFile runs here.
            SaveReportsConfig();
            SaveToFile(ConfigPath);
        }

        #endregion

        #region Private helper methods

        /// <summary>
        /// The config file lives in the application data folder. On first run it is seeded from
        /// Galtavan.cfg beside the executable. A failed copy is ignored and the path is still
        /// returned; loading then runs without a file and the later save creates one.
        /// </summary>
        private string GetFilePath(string fileName)
        {
            string n = AGS.ApplicationDataPath + @"\" + fileName;
            if (!File.Exists(n))
            {
                //copy file
                string path = Application.ExecutablePath;
                // Cutting after the last backslash drops the executable's file name and keeps its
                // folder, including the trailing separator.
                string file = path.Remove(path.LastIndexOf(@"\") + 1) + @"Galtavan.cfg";
                if (File.Exists(file))
                    try
                    {
                        File.Copy(file, n);
                    }
                    catch
                    { }
            }
            return n;
        }
        #endregion

        #region Reports

        /// <summary>
        /// Fills the global AGS.Reports object, creating it on first use. The scalar settings are
        /// read through AGS.Config with defaults: WeekStart for default dates, 1 for the billing
        /// month start, and true for the two flags.
        /// </summary>
        private void LoadReportsConfig()
        {
            if (AGS.Reports == null)
                AGS.Reports = new ReportsConfig();
            AGS.Reports.ReportDatesFromCfg = AGS.Config.GetValue("ReportDatesFromCfg", true);
            // Stored as an int, and the cast takes whatever number is found as an EReportDefDates
            // value.
            AGS.Reports.DefaultDates = (EReportDefDates)AGS.Config.GetValue("/Reports/DefaultStartDate", (int)EReportDefDates.WeekStart);
            AGS.Reports.BillingMonthStart = AGS.Config.GetValue("/Reports/BillingMonth/Start", 1);
            AGS.Reports.ShowAll = AGS.Config.GetValue("/Reports/ShowAll", true);
            System.Xml.XmlNode node;
            node = mXmlDoc.SelectSingleNode(mRootName + "/Reports/Details");
            // Without a Details node the method returns before reading MyReports, and both lists
            // keep their previous contents.
            if (node == null)
            {
                Logs.Log(Logs.LogLevel.Warning, "No reports definitions");
                return;
            }
            else
            {
                // Cleared before rebuilding, so a refresh mirrors the file instead of adding to
                // the last load.
                AGS.Reports.ReportDatesList.Clear();
                foreach (System.Xml.XmlNode nd in node.ChildNodes)
                {
                    // Only Report elements carrying a symbol attribute are taken; all other
                    // children are skipped.
                    if (nd.Name == "Report" && nd.Attributes["symbol"] != null)
                    {
                        EReportDefDates dates = EReportDefDates.NotDefined;
                        // A missing dates attribute gives NotDefined. A present one must be an
                        // integer or Convert.ToInt32 throws; for example, dates="3" becomes
                        // (EReportDefDates)3.
                        if (nd.Attributes["dates"] != null)
                            dates = (EReportDefDates)Convert.ToInt32(nd.Attributes["dates"].Value);
                        // The symbol is used both as the key and as the stored symbol. A missing
                        // parent becomes an empty string, which SaveReportsConfig reads as "write
                        // no parent attribute".
                        AGS.Reports.ReportDatesList.Add(nd.Attributes["symbol"].Value, new ReportDefaultDates(nd.Attributes["symbol"].Value, dates,
                            nd.Attributes["parent"] != null ? nd.Attributes["parent"].Value : "", ""));
                    }
                }
            }
            node = mXmlDoc.SelectSingleNode(mRootName + "/Reports/MyReports");
            if (node == null)
            {
                Logs.Log(Logs.LogLevel.Warning, "No my reports defined");
                return;
            }
            // The order of the Report elements is kept in MyReports.
            AGS.Reports.MyReports.Clear();
            foreach (System.Xml.XmlNode nd in node.ChildNodes)
            {
                if (nd.Name == "Report" && nd.Attributes["symbol"] != null)
                {
                    AGS.Reports.MyReports.Add(nd.Attributes["symbol"].Value);
                }
            }
        }

        /// <summary>
        /// Rebuilds the Details node from AGS.Reports.ReportDatesList and writes the file at once.
        /// The /Reports parent is ensured first, so the Details node has a place to go.
        /// </summary>
        public void SaveReportsConfig()
        {
            if (mXmlDoc.SelectSingleNode(mRootName + "/Reports") == null)
                CreateMissingNode(mRootName + "/Reports");
            System.Xml.XmlNode node = mXmlDoc.SelectSingleNode(mRootName + "/Reports/Details");
            // A missing Details node is created. An existing one is emptied with RemoveAll, so
            // entries dropped from the list also disappear from the file.
            if (node == null)
                node = CreateMissingNode(mRootName + "/Reports/Details");
            else
                node.RemoveAll();
            foreach (ReportDefaultDates dates in AGS.Reports.ReportDatesList.Values)
            {
                System.Xml.XmlNode nd = node.OwnerDocument.CreateElement("Report");
                System.Xml.XmlAttribute atr = node.OwnerDocument.CreateAttribute("symbol");
                atr.Value = dates.ReportSymbol;
                nd.Attributes.Append(atr);
                atr = node.OwnerDocument.CreateAttribute("dates");
                // Written as the enum's integer value, matching the Convert.ToInt32 read in
                // LoadReportsConfig.
                atr.Value = ((int)dates.Dates).ToString();
                nd.Attributes.Append(atr);
                if (dates.Parent != String.Empty)
                {
                    atr = node.OwnerDocument.CreateAttribute("parent");
                    atr.Value = dates.Parent;
                    nd.Attributes.Append(atr);
                }
                if (node != null)
                    node.AppendChild(nd);
            }
            // Sets the same flag that LoadServersConfiguration and SetConfiguration test, then
            // saves immediately.
            IsModified = true;
            SaveToFile(ConfigPath);
        }

        /// <summary>
        /// Same rebuild-and-save pattern as SaveReportsConfig, applied to the MyReports list with
        /// its order kept by index.
        /// </summary>
        public void SaveMyReports()
        {
            if (mXmlDoc.SelectSingleNode(mRootName + "/Reports") == null)
                CreateMissingNode(mRootName + "/Reports");
            System.Xml.XmlNode node = mXmlDoc.SelectSingleNode(mRootName + "/Reports/MyReports");
            if (node == null)
                node = CreateMissingNode(mRootName + "/Reports/MyReports");
            else
                node.RemoveAll();
            for (int i = 0; i < AGS.Reports.MyReports.Count; i++)
            {
                System.Xml.XmlNode nd = node.OwnerDocument.CreateElement("Report");
                System.Xml.XmlAttribute atr = node.OwnerDocument.CreateAttribute("symbol");
                atr.Value = AGS.Reports.MyReports[i];
                nd.Attributes.Append(atr);
                if (node != null)
                    node.AppendChild(nd);
            }
            IsModified = true;
            SaveToFile(ConfigPath);
        }
        #endregion

        /// <summary>
        /// Hides the base GetValue with new, so only calls made through a Configuration reference
        /// get the substitution. For example, "%mycarcfg%\maps" becomes AGS.ApplicationDataPath
        /// followed by "\maps".
        /// </summary>
        public new string GetValue(string xPath, string defaultValue)
        {
            return base.GetValue(xPath, defaultValue).Replace("%mycarcfg%", AGS.ApplicationDataPath);
        }

    }

    /// <summary>
    /// Exception with a fixed message, meant for a priority holder that has no value.
    /// </summary>
    class ValueByPriorityEmptyException : Exception
    {
        public ValueByPriorityEmptyException() : base("Value by priority is empty") { }
    }

}
