/*
 * Settings page that loads the map module's configuration into its fields and writes it back after
 * validation. SetContent reads each AGS.Config value, with a default, into the controls.
 * GetContent checks the proxy address and the port, then writes the values back and passes the
 * alternative-map flag to the running module through SetAlternativeMapOn. The CheckedChanged
 * handlers keep the proxy and digital-map fields enabled only while their switches allow it. A
 * static nullable flag, shared by all instances, holds the last alternative-map value the module
 * accepted, and SetContent prefers it over the stored key.
 */
#region USINGS

using System;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.MapControl;
using FentaTo.Log;

#endregion USINGS

namespace Torlafen.Maps
{
    /// <summary>
    /// Settings page for the map module: server address and port, proxy, cache folder and size
    /// limit, and an external digital map file.
    /// </summary>
    public class MapsCfgCanv : UserControl, IConfigCanvas, ILocalizable
    {
        private System.Windows.Forms.Label LabelCachePath;
        private System.Windows.Forms.TextBox CachePathTB;
        private System.Windows.Forms.TextBox AdressTB;
        private System.Windows.Forms.Label LabelAdress;
        private Torlafen.Kernel.BevelLine BevelConnection;
        private Torlafen.Kernel.BevelLine BevelFolders;
        private System.Windows.Forms.Label LabelPort;
        private System.Windows.Forms.TextBox PortTB;
        private System.Windows.Forms.Button BtnChoseMoveDir;
        private System.Windows.Forms.FolderBrowserDialog FolderBrowserDlg;
        private System.Windows.Forms.TextBox MaxCacheSizeTB;
        private System.Windows.Forms.Label LabelMaxCacheSize;
        private System.Windows.Forms.Label Label1;
        private System.Windows.Forms.Label LabelClearCache;
        private System.Windows.Forms.Button BtnClearCache;
        private System.Windows.Forms.CheckBox ChbProxy;
        private System.Windows.Forms.CheckBox ChbBypassLocal;
        private System.Windows.Forms.RadioButton RbDefaultProxy;
        private System.Windows.Forms.RadioButton RbOwnProxySettings;
        private System.Windows.Forms.TextBox TBoxProxyAddress;
        private System.Windows.Forms.CheckBox ChbDefaultCredentials;
        private System.Windows.Forms.Button BtnDigitMapPath;
        private Torlafen.Kernel.BevelLine BevelDigitalMap;
        private System.Windows.Forms.Label LabelDigitMapPath;
        private System.Windows.Forms.TextBox TBPathDigitMap;
        private System.Windows.Forms.CheckBox CHBDigitMapOn;
        private System.Windows.Forms.OpenFileDialog OpenFileDialog1;
        private System.Windows.Forms.CheckBox ChBoxUseAlternativeMap;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Null until SetAlternativeMapOn reaches a module for the first time. Because it is
        /// static, every instance of the page and the MapCtrl delegate share it. GetContent does
        /// not write the UseAlternativeMap key, so once this flag is set it is the value that
        /// SetContent shows.
        /// </summary>
        private static bool? alternativeMapOn;

        public MapsCfgCanv()
        {
            InitializeComponent();
            // Localize must run after InitializeComponent, because it writes to the controls
            // created there.
            Localize();
        }

        #region IConfigCanvas Members

        /// <summary>
        /// The localizer is read on each access, so the menu text follows the current language.
        /// </summary>
        public string MenuItemName => LC.Localizer["Maps.MapsCfgName"];

        /// <summary>
        /// The explicit interface member forwards to Control.Name.
        /// </summary>
        string IConfigCanvas.Name
        {
            get => Name;
            set => Name = value;
        }

        /// <summary>
        /// Pobieranie zawartości kontrolki.
        /// </summary>
        /// <returns></returns>
        public bool GetContent()
        {
            // An empty proxy address is rejected only when the proxy is on and own settings are
            // chosen. With the default proxy, or with no proxy, an empty address is accepted.
            if (ChbProxy.Checked && !RbDefaultProxy.Checked)
            {
                if (TBoxProxyAddress.Text.Length == 0)
                {
                    TorlafenMessageBox.Show(@"Podaj adres serwera proxy.");
                    return false;
                }
            }

            // ReSharper disable once RedundantAssignment
            int port = -1;
            // Both checks run before the first write. A false return therefore leaves the stored
            // configuration untouched.
            if (!int.TryParse(PortTB.Text, out port))
            {
                // Any text that parses as a 32-bit integer passes, negative values included. Empty
                // text, letters, or a number beyond the Int32 range bring up this message.
                TorlafenMessageBox.Show(@"Podaj prawidłowy port serwera map.");
                return false;
            }

            // Only the address is trimmed. The cache path, size, proxy address and map path are
            // stored exactly as typed.
            AGS.Config.Maps.MapCenterAddress = AdressTB.Text.Trim();
            AGS.Config.Maps.MapCenterPort = port;
            // Changing the path here does not move or clear the existing cache. It only stores the
            // new folder name.
            AGS.Config.PutValue("/Main/Maps/CachePath", CachePathTB.Text);
            // The size is stored as the raw text. SetContent falls back to "1024", which the page
            // shows as 1024 MB.
            AGS.Config.PutValue("/Main/Maps/MaxCacheSize", MaxCacheSizeTB.Text);
            AGS.Config.PutValue("/Main/Maps/UseProxy", ChbProxy.Checked);
            // The proxy choices are saved even when UseProxy is off, so they reappear when the
            // proxy is switched on again.
            AGS.Config.PutValue("/Main/Maps/UseDefaultProxy", RbDefaultProxy.Checked);
            AGS.Config.PutValue("/Main/Maps/ProxyAddress", TBoxProxyAddress.Text);
            AGS.Config.PutValue("/Main/Maps/ProxyBypassOnLocal", ChbBypassLocal.Checked);
            AGS.Config.PutValue("/Main/Maps/ProxyDefCredentials", ChbDefaultCredentials.Checked);

            // The map path is saved even while the digital map is off, so it reappears when the
            // option is switched on again.
            AGS.Config.PutValue("/Main/Maps/DigitMapEnabled", CHBDigitMapOn.Checked);
            AGS.Config.PutValue("/Main/Maps/DigitMapFilePath", TBPathDigitMap.Text);

            // The alternative-map flag goes to the running map module rather than into the
            // configuration keys above.
            SetAlternativeMapOn(ChBoxUseAlternativeMap.Checked);

            // True is returned only after every write above has been issued.
            return true;
        }

        /// <summary>
        /// Only the parameterless GetContent and SetContent are supported. The object-based
        /// overloads always throw.
        /// </summary>
        public bool GetContent(ref object cnt)
        {
            throw new NotSupportedException();
        }

        public void SetContent(object cnt)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Nothing is prepared here. All loading happens in SetContent.
        /// </summary>
        public void InitContent() { }

        /// <summary>
        /// Ustawianie zawartości kontrolki.
        /// </summary>
        /// <returns></returns>
        public void SetContent()
        {
            // The address and port go through typed Maps properties. Every other setting goes
            // through a "/Main/Maps/..." key with an inline default.
            AdressTB.Text = AGS.Config.Maps.MapCenterAddress;
            PortTB.Text = AGS.Config.Maps.MapCenterPort.ToString();
            // BtnClearCache_Click reads the same key with the same default, so keep the two
            // defaults in step.
            CachePathTB.Text = AGS.Config.GetValue("/Main/Maps/CachePath", AGS.ApplicationDataPath + @"\Cache");
            MaxCacheSizeTB.Text = AGS.Config.GetValue("/Main/Maps/MaxCacheSize", 1024.ToString());
            // ChbProxy is set before the radio buttons. OnProxyChange, raised by the radio changes
            // below, therefore reads the final proxy switch.
            ChbProxy.Checked = AGS.Config.GetValue("/Main/Maps/UseProxy", false);
            bool defProxy = AGS.Config.GetValue("/Main/Maps/UseDefaultProxy", true);
            // Both buttons are set explicitly. For example, with defProxy false, unchecking
            // RbDefaultProxy and then checking RbOwnProxySettings each raise OnProxyChange, and
            // the second call enables the address fields if the proxy is on.
            RbDefaultProxy.Checked = defProxy;
            RbOwnProxySettings.Checked = !defProxy;
            TBoxProxyAddress.Text = AGS.Config.GetValue("/Main/Maps/ProxyAddress", "");
            ChbBypassLocal.Checked = AGS.Config.GetValue("/Main/Maps/ProxyBypassOnLocal", true);
            ChbDefaultCredentials.Checked = AGS.Config.GetValue("/Main/Maps/ProxyDefCredentials", false);

            var digMapOn = AGS.Config.GetValue("/Main/Maps/DigitMapEnabled", false);
            // This raises CHBDigitMapOn_CheckedChanged only on a change. The designer starts
            // unchecked with the path controls disabled, so both states stay consistent.
            CHBDigitMapOn.Checked = digMapOn;
            TBPathDigitMap.Text = AGS.Config.GetValue("/Main/Maps/DigitMapFilePath", "");
            // If the module has accepted a value during this session, that value wins over the
            // stored key.
            ChBoxUseAlternativeMap.Checked = alternativeMapOn ?? AGS.Config.GetValue("/Main/Maps/UseAlternativeMap", false);
        }

        #endregion IConfigCanvas Members

        /// <summary>
        /// This is static so MapCtrl can switch the alternative map without an instance of this
        /// page.
        /// </summary>
        public static void SetAMODelegate()
        {
            // Hands the private static setter to MapCtrl. Calls from the map control then pass the
            // same ModInfo check and update the shared flag.
            MapCtrl.SetAMODelegate(SetAlternativeMapOn);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The dash-prefixed texts are placeholders that Localize replaces. The proxy detail
        /// controls and the digital-map path controls start disabled, which matches their unchecked
        /// switches. ChBoxUseAlternativeMap is created hidden, and nothing in this class makes it
        /// visible.
        /// </summary>
        private void InitializeComponent()
        {
            this.LabelCachePath = new System.Windows.Forms.Label();
            this.CachePathTB = new System.Windows.Forms.TextBox();
            this.AdressTB = new System.Windows.Forms.TextBox();
            this.LabelAdress = new System.Windows.Forms.Label();
            this.LabelPort = new System.Windows.Forms.Label();
            this.PortTB = new System.Windows.Forms.TextBox();
            this.BtnChoseMoveDir = new System.Windows.Forms.Button();
            this.FolderBrowserDlg = new System.Windows.Forms.FolderBrowserDialog();
            this.MaxCacheSizeTB = new System.Windows.Forms.TextBox();
            this.LabelMaxCacheSize = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.LabelClearCache = new System.Windows.Forms.Label();
            this.BtnClearCache = new System.Windows.Forms.Button();
            this.ChbProxy = new System.Windows.Forms.CheckBox();
            this.ChbBypassLocal = new System.Windows.Forms.CheckBox();
            this.RbDefaultProxy = new System.Windows.Forms.RadioButton();
            this.RbOwnProxySettings = new System.Windows.Forms.RadioButton();
            this.TBoxProxyAddress = new System.Windows.Forms.TextBox();
            this.ChbDefaultCredentials = new System.Windows.Forms.CheckBox();
            this.BtnDigitMapPath = new System.Windows.Forms.Button();
            this.BevelDigitalMap = new Torlafen.Kernel.BevelLine();
            this.LabelDigitMapPath = new System.Windows.Forms.Label();
            this.TBPathDigitMap = new System.Windows.Forms.TextBox();
            this.CHBDigitMapOn = new System.Windows.Forms.CheckBox();
            this.OpenFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.BevelFolders = new Torlafen.Kernel.BevelLine();
            this.BevelConnection = new Torlafen.Kernel.BevelLine();
            this.ChBoxUseAlternativeMap = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // LabelCachePath
            // 
            this.LabelCachePath.Location = new System.Drawing.Point(12, 251);
            this.LabelCachePath.Name = "LabelCachePath";
            this.LabelCachePath.Size = new System.Drawing.Size(156, 13);
            this.LabelCachePath.TabIndex = 14;
            this.LabelCachePath.Text = "---Ścieżka do katalogu Cache:";
            // 
            // CachePathTB
            // 
            this.CachePathTB.Location = new System.Drawing.Point(175, 248);
            this.CachePathTB.MaxLength = 250;
            this.CachePathTB.Name = "CachePathTB";
            this.CachePathTB.Size = new System.Drawing.Size(197, 20);
            this.CachePathTB.TabIndex = 8;
            // 
            // AdressTB
            // 
            this.AdressTB.Location = new System.Drawing.Point(175, 26);
            this.AdressTB.MaxLength = 150;
            this.AdressTB.Name = "AdressTB";
            this.AdressTB.Size = new System.Drawing.Size(197, 20);
            this.AdressTB.TabIndex = 0;
            // 
            // LabelAdress
            // 
            this.LabelAdress.Location = new System.Drawing.Point(12, 29);
            this.LabelAdress.Name = "LabelAdress";
            this.LabelAdress.Size = new System.Drawing.Size(156, 13);
            this.LabelAdress.TabIndex = 11;
            this.LabelAdress.Text = "---Adres serwera mapy:";
            // 
            // LabelPort
            // 
            this.LabelPort.Location = new System.Drawing.Point(12, 55);
            this.LabelPort.Name = "LabelPort";
            this.LabelPort.Size = new System.Drawing.Size(156, 13);
            this.LabelPort.TabIndex = 12;
            this.LabelPort.Text = "---Port";
            // 
            // PortTB
            // 
            this.PortTB.Location = new System.Drawing.Point(175, 52);
            this.PortTB.MaxLength = 150;
            this.PortTB.Name = "PortTB";
            this.PortTB.Size = new System.Drawing.Size(68, 20);
            this.PortTB.TabIndex = 1;
            // 
            // BtnChoseMoveDir
            // 
            this.BtnChoseMoveDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnChoseMoveDir.Location = new System.Drawing.Point(377, 247);
            this.BtnChoseMoveDir.Name = "BtnChoseMoveDir";
            this.BtnChoseMoveDir.Size = new System.Drawing.Size(27, 23);
            this.BtnChoseMoveDir.TabIndex = 9;
            this.BtnChoseMoveDir.Text = "...";
            this.BtnChoseMoveDir.UseVisualStyleBackColor = true;
            this.BtnChoseMoveDir.Click += new System.EventHandler(this.BtnChoseMoveDir_Click);
            // 
            // MaxCacheSizeTB
            // 
            this.MaxCacheSizeTB.Location = new System.Drawing.Point(175, 274);
            this.MaxCacheSizeTB.MaxLength = 250;
            this.MaxCacheSizeTB.Name = "MaxCacheSizeTB";
            this.MaxCacheSizeTB.Size = new System.Drawing.Size(197, 20);
            this.MaxCacheSizeTB.TabIndex = 10;
            // 
            // LabelMaxCacheSize
            // 
            this.LabelMaxCacheSize.Location = new System.Drawing.Point(12, 277);
            this.LabelMaxCacheSize.Name = "LabelMaxCacheSize";
            this.LabelMaxCacheSize.Size = new System.Drawing.Size(156, 13);
            this.LabelMaxCacheSize.TabIndex = 15;
            this.LabelMaxCacheSize.Text = "---Maksymalny rozmiar cache\'a";
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.Location = new System.Drawing.Point(377, 278);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(23, 13);
            this.Label1.TabIndex = 16;
            this.Label1.Text = "MB";
            // 
            // LabelClearCache
            // 
            this.LabelClearCache.Location = new System.Drawing.Point(12, 303);
            this.LabelClearCache.Name = "LabelClearCache";
            this.LabelClearCache.Size = new System.Drawing.Size(156, 13);
            this.LabelClearCache.TabIndex = 17;
            this.LabelClearCache.Text = "---Czyszczenie cache\'a";
            // 
            // BtnClearCache
            // 
            this.BtnClearCache.Location = new System.Drawing.Point(175, 298);
            this.BtnClearCache.Name = "BtnClearCache";
            this.BtnClearCache.Size = new System.Drawing.Size(68, 23);
            this.BtnClearCache.TabIndex = 11;
            this.BtnClearCache.Text = "...";
            this.BtnClearCache.UseVisualStyleBackColor = true;
            this.BtnClearCache.Click += new System.EventHandler(this.BtnClearCache_Click);
            // 
            // ChbProxy
            // 
            this.ChbProxy.AutoSize = true;
            this.ChbProxy.Location = new System.Drawing.Point(15, 80);
            this.ChbProxy.Name = "ChbProxy";
            this.ChbProxy.Size = new System.Drawing.Size(58, 17);
            this.ChbProxy.TabIndex = 2;
            this.ChbProxy.Text = "--Proxy";
            this.ChbProxy.UseVisualStyleBackColor = true;
            this.ChbProxy.CheckedChanged += new System.EventHandler(this.OnProxyChange);
            // 
            // ChbBypassLocal
            // 
            this.ChbBypassLocal.AutoSize = true;
            this.ChbBypassLocal.Enabled = false;
            this.ChbBypassLocal.Location = new System.Drawing.Point(175, 149);
            this.ChbBypassLocal.Name = "ChbBypassLocal";
            this.ChbBypassLocal.Size = new System.Drawing.Size(32, 17);
            this.ChbBypassLocal.TabIndex = 6;
            this.ChbBypassLocal.Text = "--";
            this.ChbBypassLocal.UseVisualStyleBackColor = true;
            // 
            // RbDefaultProxy
            // 
            this.RbDefaultProxy.AutoSize = true;
            this.RbDefaultProxy.Checked = true;
            this.RbDefaultProxy.Enabled = false;
            this.RbDefaultProxy.Location = new System.Drawing.Point(34, 101);
            this.RbDefaultProxy.Name = "RbDefaultProxy";
            this.RbDefaultProxy.Size = new System.Drawing.Size(196, 17);
            this.RbDefaultProxy.TabIndex = 3;
            this.RbDefaultProxy.TabStop = true;
            this.RbDefaultProxy.Text = "--Używaj domyślnych ustawień proxy";
            this.RbDefaultProxy.UseVisualStyleBackColor = true;
            this.RbDefaultProxy.CheckedChanged += new System.EventHandler(this.OnProxyChange);
            // 
            // RbOwnProxySettings
            // 
            this.RbOwnProxySettings.AutoSize = true;
            this.RbOwnProxySettings.Enabled = false;
            this.RbOwnProxySettings.Location = new System.Drawing.Point(34, 123);
            this.RbOwnProxySettings.Name = "RbOwnProxySettings";
            this.RbOwnProxySettings.Size = new System.Drawing.Size(122, 17);
            this.RbOwnProxySettings.TabIndex = 4;
            this.RbOwnProxySettings.Text = "--Własne ustawienia";
            this.RbOwnProxySettings.UseVisualStyleBackColor = true;
            this.RbOwnProxySettings.CheckedChanged += new System.EventHandler(this.OnProxyChange);
            // 
            // TBoxProxyAddress
            // 
            this.TBoxProxyAddress.Enabled = false;
            this.TBoxProxyAddress.Location = new System.Drawing.Point(175, 122);
            this.TBoxProxyAddress.Name = "TBoxProxyAddress";
            this.TBoxProxyAddress.Size = new System.Drawing.Size(197, 20);
            this.TBoxProxyAddress.TabIndex = 5;
            // 
            // ChbDefaultCredentials
            // 
            this.ChbDefaultCredentials.AutoSize = true;
            this.ChbDefaultCredentials.Enabled = false;
            this.ChbDefaultCredentials.Location = new System.Drawing.Point(175, 172);
            this.ChbDefaultCredentials.Name = "ChbDefaultCredentials";
            this.ChbDefaultCredentials.Size = new System.Drawing.Size(192, 17);
            this.ChbDefaultCredentials.TabIndex = 7;
            this.ChbDefaultCredentials.Text = "-- Używaj domyślnych poświadczeń";
            this.ChbDefaultCredentials.UseVisualStyleBackColor = true;
            // 
            // BtnDigitMapPath
            // 
            this.BtnDigitMapPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnDigitMapPath.Enabled = false;
            this.BtnDigitMapPath.Location = new System.Drawing.Point(378, 385);
            this.BtnDigitMapPath.Name = "BtnDigitMapPath";
            this.BtnDigitMapPath.Size = new System.Drawing.Size(27, 23);
            this.BtnDigitMapPath.TabIndex = 19;
            this.BtnDigitMapPath.Text = "...";
            this.BtnDigitMapPath.UseVisualStyleBackColor = true;
            this.BtnDigitMapPath.Click += new System.EventHandler(this.BtnDigitMapPath_Click);
            // 
            // BevelDigitalMap
            // 
            this.BevelDigitalMap.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelDigitalMap.Angle = 90;
            this.BevelDigitalMap.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelDigitalMap.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelDigitalMap.Location = new System.Drawing.Point(12, 340);
            this.BevelDigitalMap.Name = "BevelDigitalMap";
            this.BevelDigitalMap.Size = new System.Drawing.Size(432, 18);
            this.BevelDigitalMap.TabIndex = 20;
            this.BevelDigitalMap.Text = "---Dodatkowe mapy cyfrowe";
            // 
            // LabelDigitMapPath
            // 
            this.LabelDigitMapPath.Enabled = false;
            this.LabelDigitMapPath.Location = new System.Drawing.Point(13, 389);
            this.LabelDigitMapPath.Name = "LabelDigitMapPath";
            this.LabelDigitMapPath.Size = new System.Drawing.Size(156, 13);
            this.LabelDigitMapPath.TabIndex = 21;
            this.LabelDigitMapPath.Text = "---Ścieżka pliku z mapą";
            // 
            // TBPathDigitMap
            // 
            this.TBPathDigitMap.Enabled = false;
            this.TBPathDigitMap.Location = new System.Drawing.Point(176, 386);
            this.TBPathDigitMap.MaxLength = 250;
            this.TBPathDigitMap.Name = "TBPathDigitMap";
            this.TBPathDigitMap.Size = new System.Drawing.Size(197, 20);
            this.TBPathDigitMap.TabIndex = 18;
            // 
            // CHBDigitMapOn
            // 
            this.CHBDigitMapOn.AutoSize = true;
            this.CHBDigitMapOn.Location = new System.Drawing.Point(16, 366);
            this.CHBDigitMapOn.Name = "CHBDigitMapOn";
            this.CHBDigitMapOn.Size = new System.Drawing.Size(195, 17);
            this.CHBDigitMapOn.TabIndex = 22;
            this.CHBDigitMapOn.Text = "--Używaj zewnętrznej mapy cyforwej";
            this.CHBDigitMapOn.UseVisualStyleBackColor = true;
            this.CHBDigitMapOn.CheckedChanged += new System.EventHandler(this.CHBDigitMapOn_CheckedChanged);
            // 
            // BevelFolders
            // 
            this.BevelFolders.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelFolders.Angle = 90;
            this.BevelFolders.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelFolders.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelFolders.Location = new System.Drawing.Point(11, 222);
            this.BevelFolders.Name = "BevelFolders";
            this.BevelFolders.Size = new System.Drawing.Size(432, 18);
            this.BevelFolders.TabIndex = 13;
            this.BevelFolders.Text = "---Ustawienia folderów";
            // 
            // BevelConnection
            // 
            this.BevelConnection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelConnection.Angle = 90;
            this.BevelConnection.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelConnection.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelConnection.Location = new System.Drawing.Point(11, 3);
            this.BevelConnection.Name = "BevelConnection";
            this.BevelConnection.Size = new System.Drawing.Size(429, 18);
            this.BevelConnection.TabIndex = 10;
            this.BevelConnection.Text = "---Połączenie";
            // 
            // ChBoxUseAlternativeMap
            // 
            this.ChBoxUseAlternativeMap.AutoSize = true;
            this.ChBoxUseAlternativeMap.Location = new System.Drawing.Point(15, 199);
            this.ChBoxUseAlternativeMap.Name = "ChBoxUseAlternativeMap";
            this.ChBoxUseAlternativeMap.Size = new System.Drawing.Size(145, 17);
            this.ChBoxUseAlternativeMap.TabIndex = 23;
            this.ChBoxUseAlternativeMap.Text = "--Użyj mapy alternatywnej";
            this.ChBoxUseAlternativeMap.UseVisualStyleBackColor = true;
            this.ChBoxUseAlternativeMap.Visible = false;
            // 
            // MapsCfgCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ChBoxUseAlternativeMap);
            this.Controls.Add(this.CHBDigitMapOn);
            this.Controls.Add(this.BtnDigitMapPath);
            this.Controls.Add(this.BevelDigitalMap);
            this.Controls.Add(this.LabelDigitMapPath);
            this.Controls.Add(this.TBPathDigitMap);
            this.Controls.Add(this.ChbDefaultCredentials);
            this.Controls.Add(this.TBoxProxyAddress);
            this.Controls.Add(this.RbOwnProxySettings);
            this.Controls.Add(this.RbDefaultProxy);
            this.Controls.Add(this.ChbBypassLocal);
            this.Controls.Add(this.ChbProxy);
            this.Controls.Add(this.BtnClearCache);
            this.Controls.Add(this.BtnChoseMoveDir);
            this.Controls.Add(this.BevelFolders);
            this.Controls.Add(this.BevelConnection);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.LabelClearCache);
            this.Controls.Add(this.LabelMaxCacheSize);
            this.Controls.Add(this.MaxCacheSizeTB);
            this.Controls.Add(this.LabelCachePath);
            this.Controls.Add(this.CachePathTB);
            this.Controls.Add(this.PortTB);
            this.Controls.Add(this.AdressTB);
            this.Controls.Add(this.LabelPort);
            this.Controls.Add(this.LabelAdress);
            this.Name = "MapsCfgCanv";
            this.Size = new System.Drawing.Size(456, 413);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #region DESIGNER

        private void BtnDigitMapPath_Click(object sender, EventArgs e)
        {
            // No filter is set on the dialog, so any file can be picked. Cancelling leaves the
            // current path unchanged.
            if (OpenFileDialog1.ShowDialog() == DialogResult.OK)
            {
                TBPathDigitMap.Text = OpenFileDialog1.FileName;
            }
        }

        private void BtnChoseMoveDir_Click(object sender, EventArgs e)
        {
            // Choosing a folder only fills the text box. It is stored when GetContent runs.
            if (FolderBrowserDlg.ShowDialog() != DialogResult.OK)
                return;

            CachePathTB.Text = FolderBrowserDlg.SelectedPath;
        }

        private void BtnClearCache_Click(object sender, EventArgs e)
        {
            var cachePath = AGS.Config.GetValue("/Main/Maps/CachePath", AGS.ApplicationDataPath + @"\Cache");

            var resp = TorlafenMessageBox.Show(LC.Localizer["Maps.ConfirmClearcache"],
                LC.Localizer["Messages.Confirmation"], MessageBoxButtons.YesNo, MessageBoxIconA.Question);

            if (resp != DialogResult.Yes)
                return;

            // This sets the cursor of this page only, not of the whole application.
            Cursor = Cursors.WaitCursor;
            try
            {
                // The clearing itself happens in the module. This handler only confirms, shows
                // progress and reports the result.
                MInf.ModInfo.ClearMapCache();
            }
            catch (Exception ex)
            {
                // The cursor is reset before the error box, so the dialog does not appear under
                // the wait cursor. The success path resets it at the end.
                Cursor = Cursors.Default;
                TorlafenMessageBox.Show(string.Format(LC.Localizer["Maps.ClearCacheError"], ex.Message), LC.Localizer["Messages.Error"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                // The user sees only ex.Message, while the log receives the whole exception.
                Logs.Log(Logs.LogLevel.Error, ex);
                return;
            }
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// All three proxy controls share this handler. For example, with the proxy on and the
        /// default proxy chosen, both radio buttons are enabled, but the address, bypass and
        /// credential fields are disabled. With the proxy off, all five controls are disabled.
        /// </summary>
        private void OnProxyChange(object sender, EventArgs e)
        {
            RbDefaultProxy.Enabled = ChbProxy.Checked;
            RbOwnProxySettings.Enabled = ChbProxy.Checked;
            // The address, bypass and credential fields are editable only for own proxy settings.
            TBoxProxyAddress.Enabled = ChbProxy.Checked && RbOwnProxySettings.Checked;
            ChbBypassLocal.Enabled = ChbProxy.Checked && RbOwnProxySettings.Checked;
            ChbDefaultCredentials.Enabled = ChbProxy.Checked && RbOwnProxySettings.Checked;
        }

        private void CHBDigitMapOn_CheckedChanged(object sender, EventArgs e)
        {
            // The label, text box and browse button follow the checkbox together, so the path can
            // be edited only while the map is enabled.
            LabelDigitMapPath.Enabled = CHBDigitMapOn.Checked;
            TBPathDigitMap.Enabled = CHBDigitMapOn.Checked;
            BtnDigitMapPath.Enabled = CHBDigitMapOn.Checked;
        }
        #endregion DESIGNER

        #region LOCAL

        /// <summary>
        /// When MInf.ModInfo is null the request is dropped, not kept for later.
        /// </summary>
        private static void SetAlternativeMapOn(bool mapOn)
        {
            // The shared flag changes only after the module call returns. If SetUseAlternativeMap
            // throws, the flag keeps its previous value.
            if (MInf.ModInfo != null)
            {
                MInf.ModInfo.SetUseAlternativeMap(mapOn);
                alternativeMapOn = mapOn;
            }
        }

        #endregion LOCAL

        #region ILocalizable Members

        /// <summary>
        /// Each text is looked up by key, one per control. Because this method is public through
        /// ILocalizable, it can be run again to switch the page to another language.
        /// </summary>
        public void Localize()
        {
            // Without a localizer, the designer texts prefixed with dashes stay visible.
            if (LC.Localizer != null)
            {
                LabelAdress.Text = LC.Localizer["Maps.AdressTB"];
                LabelCachePath.Text = LC.Localizer["Maps.CachePathTB"];
                LabelMaxCacheSize.Text = LC.Localizer["Maps.MaxCacheSize"];
                BevelConnection.Text = LC.Localizer["Maps.BevelConnection"];
                BevelFolders.Text = LC.Localizer["Maps.BevelFolders"];
                LabelPort.Text = LC.Localizer["Maps.LabelPort"];
                LabelClearCache.Text = LC.Localizer["Maps.LabelClearCache"];
                BtnClearCache.Text = LC.Localizer["Maps.BtnClearCache"];
                ChbProxy.Text = LC.Localizer["Maps.UseProxy"];
                RbDefaultProxy.Text = LC.Localizer["Maps.UseDefaulfProxy"];
                RbOwnProxySettings.Text = LC.Localizer["Maps.OwnProxySettings"];
                ChbBypassLocal.Text = LC.Localizer["Maps.ProxyBypassOnLocal"];
                ChbDefaultCredentials.Text = LC.Localizer["Maps.ProxyDefCredentials"];
                BevelDigitalMap.Text = LC.Localizer["Maps.BevelDigitalMap"];
                CHBDigitMapOn.Text = LC.Localizer["Maps.CHBDigitMapOn"];
                LabelDigitMapPath.Text = LC.Localizer["Maps.LabelDigitMapPath"];
                ChBoxUseAlternativeMap.Text = LC.Localizer["Maps.LabelUseAlternativeMap"];
            }
        }

        #endregion
    }
}
