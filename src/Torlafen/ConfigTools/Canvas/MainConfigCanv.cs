/*
 * Provides the main page of the configuration window. It moves application settings between the
 * shared AGS.Config store and its check boxes and combo boxes, and lets the user replace the
 * license file. InitContent must run before SetContent, because SetContent only selects items that
 * InitContent has already added to the combo boxes. The "load maps" check box adds or removes the
 * map form in the auto-run list, and SetContent calls that handler itself once selections are
 * made. GetContent writes every control back to AGS.Config and applies the chosen log level at
 * once. The overloads taking an object do nothing.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

using Torlafen.LangTools;
using Torlafen.Kernel;
using FLogs = FentaTo.Log.Logs;

namespace Torlafen.ConfigTools.Canvas
{
    /// <summary>
    /// Główna zakładka konfiguracji aplikacji, dosępna w każdej wersji
    /// </summary>
    public class MainConfigCanv : UserControl, IConfigCanvas, ILocalizable
    {
        /// <summary>
        /// Kontener przechowujący dostępne style kolorowania aplikacji
        /// </summary>
        private class SkinObj
        {
            /// <summary>
            /// Styl kolorowania
            /// </summary>
            public DevComponents.DotNetBar.eStyle Style;
            /// <summary>
            /// Nazwa stylu
            /// </summary>
            public string Name;

            /// <summary>
            /// Konstruktor kontenera
            /// </summary>
            /// <param name="style">Styl kolorowania</param>
            /// <param name="name">Nazwa stylu</param>
            public SkinObj(DevComponents.DotNetBar.eStyle style, string name)
            {
                this.Style = style;
                this.Name = name;
            }

            /// <summary>
            /// Tekstowa reprezentacja obiektu
            /// </summary>
            /// <returns>Nazwa stylu</returns>
            public override string ToString()
            {
                // Gives the text the skin combo box shows for this entry.
                return this.Name;
            }
        }

        /// <summary>
        /// Kontener automatycznie uruchamianych okien
        /// </summary>
        private class AutoForm
        {
            /// <summary>
            /// Nazwa automatycznie uruchamianego okna
            /// </summary>
            public string FormName;
            /// <summary>
            /// Nazwa okna wyświetlana w kontrolce
            /// </summary>
            public string Text;

            /// <summary>
            /// Konstruktor kontenera
            /// </summary>
            /// <param name="formName">Nazwa automatycznie uruchamianego okna</param>
            /// <param name="text">Nazwa okna wyświetlana w kontrolce</param>
            public AutoForm(string formName, string text)
            {
                this.FormName = formName;
                this.Text = text;
            }

            /// <summary>
            /// Tekstowa reprezentacja obiektu
            /// </summary>
            /// <returns>Nazwa okna wyświetlana w kontrolce</returns>
            public override string ToString()
            {
                // Gives the text the auto-run combo box shows for this entry; FormName is the
                // value that gets stored.
                return this.Text;
            }
        }

        public MainConfigCanv()
        {
            // The controls must exist before Localize assigns their texts.
            this.InitializeComponent();
            // Runs once here, so the license ID and expiration labels are filled in when the page
            // is built.
            Localize();
        }

        public void Localize()
        {
            // With no localizer, the Polish texts set in InitializeComponent remain.
            if (LangTools.LC.Localizer != null)
            {
                BevelMainSettings.Text = LangTools.LC.Localizer["ConfigTools.BevelMainSettings"];
                BevelAddSettings.Text = LangTools.LC.Localizer["ConfigTools.BevelAddSettings"];
                ChBoxSplash.Text = LangTools.LC.Localizer["ConfigTools.ChBoxSplash"];
                ChBoxConfirmation.Text = LangTools.LC.Localizer["ConfigTools.ChBoxConfirmation"];
                ChBoxShowArchivumForm.Text = LangTools.LC.Localizer["ConfigTools.ChBoxShowArchivumForm"];
                ChBoxMaps.Text = LangTools.LC.Localizer["ConfigTools.ChBoxMaps"];
                ChBoxOfflineMap.Text = LangTools.LC.Localizer["ConfigTools.ChBoxOfflineMaps"];
                BevelSkinStyle.Text = LC.Localizer["ConfigTools.BevelSkinStyle"];
                LAutoFormRun.Text = LangTools.LC.Localizer["ConfigTools.AutoFormRun"];
                BevelLicense.Text = LC.Localizer["ConfigTools.License"];
                // The license ID is added after the localized prefix; it is empty when there is no
                // license or reading it failed.
                LLicenseID.Text = LC.Localizer["ConfigTools.LicenseID"] + " " + GetLiceseID();
                // The expiry text comes from GetExpirationTime, so the label may show a fixed
                // "never expires" text or an empty suffix.
                LLicenseExpiration.Text = LC.Localizer["ConfigTools.LicenseExpiration"] + " " + GetExpirationTime();
                BtnLicenseChange.Text = LC.Localizer["ConfigTools.BtnChange"];
                BtnLicenseShow.Text = LC.Localizer["ConfigTools.BtnShow"];
                LogLevelLabel.Text = LC.Localizer["ConfigTools.LogLevel"];
                LogsBevelLine.Text = LC.Localizer["ConfigTools.LogsConfiguration"];
            }
        }

        /// <summary>
        /// Obsługa zmiany stanu kontrolki włączającej ładowanie map
        /// Powoduje utworzenie i uaktualnienie listy z nazwami aktywnych kontrolek
        /// </summary>
        /// <param name="sender">Nadawca zdarzenia</param>
        /// <param name="e">Argumenty zdarzenia</param>
        private void ChBoxMaps_CheckedChanged(object sender, EventArgs e)
        {
            // Null when the map form is not in the list, which is how the else branch knows
            // whether to add it.
            AutoForm map = FindAutoForm("FormStatusMap");

            if (!ChBoxMaps.Checked)
            {//jeśli kontrolka stała się nie aktywna
                CBAutoForms.Items.Remove(map);

                // If the removed map entry was selected, the selection becomes -1, so it falls
                // back to the first item, which InitContent fills with the "Empty" entry.
                if (CBAutoForms.SelectedIndex < 0)
                    CBAutoForms.SelectedIndex = 0;
            }//jeśli
            else
            {//w przeciwnym wypadku
                // Checking the box again after it was already checked does not add a second map
                // entry.
                if (map == null)
                {//jeśli pozycji w kontrlatce nie ma tworzymy ją
                    // A re-added entry goes to the end of the list, not back to its place after
                    // the tab form.
                    CBAutoForms.Items.Add(new AutoForm("FormStatusMap", 
                        LangTools.LC.Localizer["StatusMod.FormStatusMapTitle"]));
                }//jeśli
            }//else
        }

        /// <summary>
        /// Znajduje pozycję automatycznie uruchamianego okna odpowiadającą parametrowi
        /// </summary>
        /// <param name="formName">Nazwa okna</param>
        /// <returns>Odpowiedni kontener z podaną na wejściu nazwą</returns>
        private AutoForm FindAutoForm(string formName)
        {
            AutoForm ret = null;

            // Every item is cast to AutoForm, so the list must only ever hold AutoForm objects.
            foreach (object it in this.CBAutoForms.Items)
            {
                // Names match without regard to case, and the first match wins; for example
                // "formstatusmap" finds the "FormStatusMap" entry.
                if (((AutoForm)it).FormName.ToLower() == formName.ToLower())
                {
                    ret = (AutoForm)it;

                    return ret;
                }
            }

            // Null here means no item matched.
            return ret;
        }

        /// <summary>
        /// Zwraca informację o terminie ważności licencji
        /// </summary>
        /// <returns>Termin ważności licencji</returns>
        private string GetExpirationTime()
        {
            try
            {
                // With no loaded license the method falls through and returns an empty string.
                if (AGS.LicenseKey != null)
                {
                    DateTime dt = AGS.LicenseKey.ExpirationTime;

                    // Dates within two days of DateTime.MaxValue count as "never expires"; an
                    // ExpirationTime equal to MaxValue returns the fixed, non-localized text,
                    // anything earlier is shown as year-month-day.
                    if (dt >= DateTime.MaxValue.AddDays(-2))//2 dni na wypadek różnic w czasie między komputerami
                        return "Nie wygasa";
                    else
                        return dt.ToString("yyyy-MM-dd");
                }
            }
            catch (Exception exc)
            {
                // Any error reading the license is only logged, and the caller gets an empty
                // string.
                FLogs.Log(FLogs.LogLevel.Error, exc);
            }

            return "";
        }

        /// <summary>
        /// Pobiera identifikator licencji
        /// </summary>
        /// <returns>Identifikator licencji</returns>
        private string GetLiceseID()
        {
            try
            {
                // Same pattern as GetExpirationTime: no license or an error both end in an empty
                // string.
                if (AGS.LicenseKey != null)
                    return AGS.LicenseKey.LicenseID;
            }
            catch (Exception exc)
            {
                FLogs.Log(FLogs.LogLevel.Error, exc);
            }

            return "";
        }

        /// <summary>
        /// Obsługa akcji zmiany licencji
        /// </summary>
        /// <param name="sender">Nadawca zdarzenia</param>
        /// <param name="e">Argumenty zdarzenia</param>
        private void OnBtnChangeClick(object sender, EventArgs e)
        {
            // Nothing happens unless the user confirms a file in the dialog.
            if (this.LicenseDlg.ShowDialog(this) == DialogResult.OK)
            {
                try 
                {
                    //sprawdzanie zawartości pliku licencji
                    using (Utils.LicenseKey l_key = new Utils.LicenseKey())
                    {
                        // The chosen file is loaded and checked against the built-in public key;
                        // on failure the current license file is left untouched.
                        if (!l_key.LoadAndVeryfi(LicenseDlg.FileName, PublicKey.PublicKey.PubKey))
                        {
                            TorlafenMessageBox.Show(LC.Localizer["Messages.AuthLicenseKeyFailed"], 
                                LC.Localizer["TorlafenClient.AppTitle"], MessageBoxButtons.OK,
                                MessageBoxIconA.Error);

                            return;
                        }

                        // A valid file whose stored expiration time is already in the past is also
                        // rejected before anything is copied.
                        if(l_key.GetDateTime("/Data/ExpirationTime") < DateTime.Now)
                        {
                            TorlafenMessageBox.Show(LC.Localizer["Messages.AuthLicenseExpiration"], 
                                LC.Localizer["TorlafenClient.AppTitle"], MessageBoxButtons.OK, 
                                MessageBoxIconA.Error);

                            return;
                        }                       
                    }//using

                    //archiwizowanie starego pliku
                    int ii = AGS.LicenseKey.FileName.LastIndexOf('\\');
                    // Keeps everything up to and including the last backslash, so a path such as
                    // C:\App\key.alk gives C:\App\ as the folder for the backup copy.
                    string s_dir = AGS.LicenseKey.FileName.Remove(ii + 1);

                    // The current license is first copied to a timestamp-named file in the same
                    // folder; this copy does not overwrite, so an existing file with the same name
                    // throws and goes to the catch block.
                    File.Copy(AGS.LicenseKey.FileName, s_dir + DateTime.Now.ToString("yyyyMMddHHmmss.alk"));

                    // Only then is the chosen file copied over the current license path,
                    // overwriting it.
                    File.Copy(this.LicenseDlg.FileName, AGS.LicenseKey.FileName, true);

                    TorlafenMessageBox.Show(LC.Localizer["ConfigTools.ChangeLicenseOK"], 
                        LC.Localizer["TorlafenClient.AppTitle"], 
                        MessageBoxButtons.OK, MessageBoxIconA.Information);
                }
                catch (Exception exc) 
                {
                    // Any copy or read failure lands here; the backup copy may already exist at
                    // this point.
                    FLogs.Log(FLogs.LogLevel.Error, exc);

                    TorlafenMessageBox.Show(LC.Localizer["ConfigTools.ChangeLicenseFail"], 
                        LC.Localizer["TorlafenClient.AppTitle"], MessageBoxButtons.OK, 
                        MessageBoxIconA.Error);
                }
            }//if
        }

        /// <summary>
        /// Obsługa akcji przeglądania licencji
        /// </summary>
        /// <param name="sender">Nadawca zdarzenia</param>
        /// <param name="e">Argumenty zdarzenia</param>
        private void OnBtnShowClick(object sender, EventArgs e)
        {
            try 
            {
                // Opens the current license file in Notepad; this button is hidden by
                // InitializeComponent, and any failure, including no loaded license, is logged and
                // reported.
                Process.Start(new ProcessStartInfo("notepad.exe", AGS.LicenseKey.FileName));
            }
            catch (Exception exc) 
            {
                FLogs.Log(FLogs.LogLevel.Error, exc);

                TorlafenMessageBox.Show(LC.Localizer["ConfigTools.ShowLicenseFail"], 
                    LC.Localizer["TorlafenClient.AppTitle"], MessageBoxButtons.OK, 
                    MessageBoxIconA.Error);
            }
        }

        /// <summary>
        /// Obsługa akcji wyświetlenia dialogu wyboru odcienia aplikacji
        /// </summary>
        /// <param name="sender">Nadawca zdarzenia</param>
        /// <param name="e">Argumenty zdarzenia</param>
        private void BtnChoseColor_Click(object sender, EventArgs e)
        {
            // The dialog starts on the current swatch color, so cancelling leaves the tint
            // unchanged.
            this.ColorDialogTint.Color = this.LabelColor.BackColor;

            if (this.ColorDialogTint.ShowDialog() == DialogResult.OK)
            {
                // The swatch label holds the chosen tint; GetContent reads it from there.
                this.LabelColor.BackColor = this.ColorDialogTint.Color;
            }
        }

        #region Fabryka

        /// <summary>
        /// The interface name is mapped straight onto the control's own Name.
        /// </summary>
        string IConfigCanvas.Name
        {
            get { return this.Name; }
            set { this.Name = value; }
        }

        /// <summary>
        /// Nazwa używana w oknie konfiguracji
        /// </summary>
        public string MenuItemName
        {
            // Looked up on every read, so the menu text follows the current language.
            get { return LC.Localizer["ConfigTools.MainConfig"]; }
        }

        /// <summary>
        /// Funkcja inicjująca stronę konfiguracji
        /// </summary>
        public void InitContent()
        {
            // Adds eight skin entries; calling InitContent twice would add every entry, auto-run
            // form and log level a second time.
            this.CBSkinStyle.Items.Add(new SkinObj(DevComponents.DotNetBar.eStyle.Office2007Black,
                LangTools.LC.Localizer["ConfigTools.StOffice2007Black"]));

            this.CBSkinStyle.Items.Add(new SkinObj(DevComponents.DotNetBar.eStyle.Office2007Blue,
                LangTools.LC.Localizer["ConfigTools.StOffice2007Blue"]));

            this.CBSkinStyle.Items.Add(new SkinObj(DevComponents.DotNetBar.eStyle.Office2007Silver,
                LangTools.LC.Localizer["ConfigTools.StOffice2007Silver"]));

            this.CBSkinStyle.Items.Add(new SkinObj(DevComponents.DotNetBar.eStyle.Office2007VistaGlass,
                LangTools.LC.Localizer["ConfigTools.StOffice2007VistaGlass"]));

            this.CBSkinStyle.Items.Add(new SkinObj(DevComponents.DotNetBar.eStyle.Office2010Black,
                LangTools.LC.Localizer["ConfigTools.StOffice2010Black"]));

            this.CBSkinStyle.Items.Add(new SkinObj(DevComponents.DotNetBar.eStyle.Office2010Blue,
                LangTools.LC.Localizer["ConfigTools.StOffice2010Blue"]));

            this.CBSkinStyle.Items.Add(new SkinObj(DevComponents.DotNetBar.eStyle.Office2010Silver,
                LangTools.LC.Localizer["ConfigTools.StOffice2010Silver"]));

            this.CBSkinStyle.Items.Add(new SkinObj(DevComponents.DotNetBar.eStyle.Windows7Blue,
                LangTools.LC.Localizer["ConfigTools.StWindows7Blue"]));

            // "Empty" must stay first, since ChBoxMaps_CheckedChanged falls back to index 0 when
            // the map entry is removed.
            this.CBAutoForms.Items.Add(new AutoForm("Empty", LangTools.LC.Localizer["ConfigTools.NoAutoFormRun"]));
            this.CBAutoForms.Items.Add(new AutoForm("FormStatusTab", LangTools.LC.Localizer["StatusMod.FormStatusTabTitle"]));
            this.CBAutoForms.Items.Add(new AutoForm("FormStatusMap", LangTools.LC.Localizer["StatusMod.FormStatusMapTitle"]));

            // Each log level is added as a boxed enum value, so SetContent can select one by
            // passing the enum value.
            foreach (var item in Enum.GetValues(typeof(FLogs.LogLevel)))
            {
                this.LogLevelCombo.Items.Add(item);
            }
        }

        /// <summary>
        /// Nadpisanie funkcji dostarczania danych do obiektu zakładki konfiguracji w celu uniknięcia konieczności dostarczania obiektu danych
        /// </summary>
        /// <param name="cnt"></param>
        public void SetContent(object cnt)
        {
        }

        /// <summary>
        /// Nadpisanie funkcji pobierania danych z obiektu zakładki konfiguracji w celu uniknięcia konieczności dostarczania obiektu danych
        /// </summary>
        /// <param name="cnt"></param>
        /// <returns></returns>
        public bool GetContent(ref object cnt)
        {
            // This page reads and writes AGS.Config directly, so no data object is exchanged.
            return false;
        }

        /// <summary>
        /// Wczytanie zawartości strony z kontenera
        /// </summary>
        public void SetContent()
        {
            // The second argument is the default used when the key is absent from the
            // configuration.
            this.ChBoxSplash.Checked = AGS.Config.GetValue("/Main/Splashscreen", false);
            this.ChBoxConfirmation.Checked = AGS.Config.GetValue("/Main/ExitConfirm", true);
            this.ChBoxShowArchivumForm.Checked = AGS.Config.GetValue("/Main/Archivum/ShowArchForm", true);
            this.ChBoxMaps.Checked = AGS.Config.GetValue("/Main/LoadMaps", true);
            this.ChBoxOfflineMap.Checked = AGS.Config.GetValue("/Main/OfflineMaps", false);

            // This start value is replaced in both branches below.
            int skin = (int)DevComponents.DotNetBar.eStyle.Office2007Blue;
            string formName = "";

            //pobieranie wartości przy pierwszym starcie programu
            if (AGS.Config.GetValue("/Main/SomeOneTimeForced", true))
            {
                // On first start the black skin and the tab form are forced, whatever is stored;
                // GetContent clears the flag when settings are saved.
                skin = (int)DevComponents.DotNetBar.eStyle.Office2007Black;
                formName = "FormStatusTab";
            }
            else
            {
                skin = AGS.Config.GetValue("/Main/SkinStyle", (int)DevComponents.DotNetBar.eStyle.Office2007Black);
                formName = AGS.Config.GetValue("/Main/AutoRunForm", "FormStatusTab");
            }

            // If no skin entry matches the stored number, the selection is left as it was.
            foreach (object it in this.CBSkinStyle.Items)
            {
                if ((int)((SkinObj)it).Style == skin)
                {
                    this.CBSkinStyle.SelectedItem = (SkinObj)it;
                    break;
                }
            }

            //pobranie składowych odcienia
            int tintCol = AGS.Config.GetValue("/Main/TintColor", ColorTranslator.ToWin32(AGS.Const.DefaultTintColor));

            // The stored tint is a Win32 color number, red in the low byte and blue in the high
            // byte; for example 255 becomes pure red.
            this.LabelColor.BackColor = ColorTranslator.FromWin32(tintCol);

            // Same case-insensitive match as FindAutoForm, but a stored name not in the list
            // leaves the selection unchanged.
            foreach (object it in this.CBAutoForms.Items)
            {
                if (((AutoForm)it).FormName.ToLower() == formName.ToLower())
                {
                    this.CBAutoForms.SelectedItem = (AutoForm)it;
                    break;
                }
            }

            // Called after the selection is made, so with maps off a stored "FormStatusMap" choice
            // is removed and the selection moves to "Empty".
            this.ChBoxMaps_CheckedChanged(null, null);

            // The level is stored as text, defaulting to "Debug", and turned back into the enum by
            // GetLogLevel.
            FLogs.LogLevel l_level = FLogs.GetLogLevel(AGS.Config.GetValue("/Main/LogLevel", "Debug"));

            this.LogLevelCombo.SelectedItem = l_level;
        }

        /// <summary>
        /// Wczytanie zawartości strony do kontenera
        /// </summary>
        /// <returns>Informacja czy udalo się wczytać zawartość</returns>
        public bool GetContent()
        {
            AGS.Config.PutValue("/Main/Splashscreen", this.ChBoxSplash.Checked);
            AGS.Config.PutValue("/Main/ExitConfirm", this.ChBoxConfirmation.Checked);
            AGS.Config.PutValue("/Main/Archivum/ShowArchForm", this.ChBoxShowArchivumForm.Checked);
            AGS.Config.PutValue("/Main/LoadMaps", this.ChBoxMaps.Checked);
            AGS.Config.PutValue("/Main/OfflineMaps", this.ChBoxOfflineMap.Checked);
            // The cast assumes a SkinObj is selected; the value is stored as the enum's integer,
            // which SetContent compares against.
            AGS.Config.PutValue("/Main/SkinStyle", (int)(((SkinObj)this.CBSkinStyle.SelectedItem).Style));

            // Mirrors SetContent: the swatch color is saved as a Win32 color number.
            AGS.Config.PutValue("/Main/TintColor", ColorTranslator.ToWin32(this.LabelColor.BackColor));
            // Clearing the flag here means every later SetContent uses the stored skin and
            // auto-run form instead of the forced ones.
            AGS.Config.PutValue("/Main/SomeOneTimeForced", false);//zapisanie informacji o tym, że następne starty programu nie będą używały wartości wymuszonych

            // The stored value is FormName, not the localized display text, so it survives a
            // language change.
            AGS.Config.PutValue("/Main/AutoRunForm", ((AutoForm)CBAutoForms.SelectedItem).FormName);

            //pobranie ustawienia o logowaniu
            FLogs.LogLevel l_level = (FLogs.LogLevel)this.LogLevelCombo.SelectedItem;

            // Saved as the enum name so GetLogLevel can read it back as text.
            AGS.Config.PutValue("/Main/LogLevel", l_level.ToString());

            // The new level takes effect for file logging straight away, not only on the next
            // start.
            FLogs.ChangeAllFileLogLevel(l_level);

            // Always reports success; nothing in this method checks for failure.
            return true;
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Wymagana zmienna projektanta
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Zwolnienie używanych zasobów
        /// </summary>
        /// <param name="disposing">true jeśli zasoby zarządzane mają zostać zwolnione</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the controls are disposed through the
            // base control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places all controls; the skin combo box, its heading, the tint swatch, the
        /// color button and the show-license button start hidden, though SetContent and GetContent
        /// still read and write the skin and tint values.
        /// </summary>
        private void InitializeComponent()
        {
            this.ChBoxSplash = new System.Windows.Forms.CheckBox();
            this.ChBoxConfirmation = new System.Windows.Forms.CheckBox();
            this.ChBoxMaps = new System.Windows.Forms.CheckBox();
            this.CBSkinStyle = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.CBAutoForms = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.LAutoFormRun = new System.Windows.Forms.Label();
            this.LLicenseID = new System.Windows.Forms.Label();
            this.LLicenseExpiration = new System.Windows.Forms.Label();
            this.BtnLicenseChange = new System.Windows.Forms.Button();
            this.LicenseDlg = new System.Windows.Forms.OpenFileDialog();
            this.BevelLicense = new Torlafen.Kernel.BevelLine();
            this.BevelSkinStyle = new Torlafen.Kernel.BevelLine();
            this.BevelAddSettings = new Torlafen.Kernel.BevelLine();
            this.BevelMainSettings = new Torlafen.Kernel.BevelLine();
            this.BtnLicenseShow = new System.Windows.Forms.Button();
            this.ChBoxShowArchivumForm = new System.Windows.Forms.CheckBox();
            this.LabelColor = new System.Windows.Forms.Label();
            this.BtnChoseColor = new System.Windows.Forms.Button();
            this.ColorDialogTint = new System.Windows.Forms.ColorDialog();
            this.ChBoxOfflineMap = new System.Windows.Forms.CheckBox();
            this.LogsBevelLine = new Torlafen.Kernel.BevelLine();
            this.LogLevelLabel = new System.Windows.Forms.Label();
            this.LogLevelCombo = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.SuspendLayout();
            // 
            // ChBoxSplash
            // 
            this.ChBoxSplash.AutoSize = true;
            this.ChBoxSplash.Location = new System.Drawing.Point(32, 34);
            this.ChBoxSplash.Name = "ChBoxSplash";
            this.ChBoxSplash.Size = new System.Drawing.Size(133, 17);
            this.ChBoxSplash.TabIndex = 0;
            this.ChBoxSplash.Text = "Pokaż ekran powitalny";
            this.ChBoxSplash.UseVisualStyleBackColor = true;
            // 
            // ChBoxConfirmation
            // 
            this.ChBoxConfirmation.AutoSize = true;
            this.ChBoxConfirmation.Location = new System.Drawing.Point(32, 55);
            this.ChBoxConfirmation.Name = "ChBoxConfirmation";
            this.ChBoxConfirmation.Size = new System.Drawing.Size(245, 17);
            this.ChBoxConfirmation.TabIndex = 11;
            this.ChBoxConfirmation.Text = "Wymagane potwierdzenie zamknięcia aplikacji";
            this.ChBoxConfirmation.UseVisualStyleBackColor = true;
            // 
            // ChBoxMaps
            // 
            this.ChBoxMaps.AutoSize = true;
            this.ChBoxMaps.Location = new System.Drawing.Point(32, 135);
            this.ChBoxMaps.Name = "ChBoxMaps";
            this.ChBoxMaps.Size = new System.Drawing.Size(216, 17);
            this.ChBoxMaps.TabIndex = 13;
            this.ChBoxMaps.Text = "Załaduj moduł map przy starcie aplikacji";
            this.ChBoxMaps.UseVisualStyleBackColor = true;
            this.ChBoxMaps.CheckedChanged += new System.EventHandler(this.ChBoxMaps_CheckedChanged);
            // 
            // CBSkinStyle
            // 
            this.CBSkinStyle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CBSkinStyle.DisplayMember = "Text";
            this.CBSkinStyle.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CBSkinStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBSkinStyle.FormattingEnabled = true;
            this.CBSkinStyle.ItemHeight = 14;
            this.CBSkinStyle.Location = new System.Drawing.Point(51, 309);
            this.CBSkinStyle.Name = "CBSkinStyle";
            this.CBSkinStyle.Size = new System.Drawing.Size(226, 20);
            this.CBSkinStyle.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.CBSkinStyle.TabIndex = 15;
            this.CBSkinStyle.Visible = false;
            // 
            // CBAutoForms
            // 
            this.CBAutoForms.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CBAutoForms.DisplayMember = "Text";
            this.CBAutoForms.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CBAutoForms.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBAutoForms.FormattingEnabled = true;
            this.CBAutoForms.ItemHeight = 14;
            this.CBAutoForms.Location = new System.Drawing.Point(51, 180);
            this.CBAutoForms.Name = "CBAutoForms";
            this.CBAutoForms.Size = new System.Drawing.Size(225, 20);
            this.CBAutoForms.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.CBAutoForms.TabIndex = 15;
            // 
            // LAutoFormRun
            // 
            this.LAutoFormRun.AutoSize = true;
            this.LAutoFormRun.Location = new System.Drawing.Point(49, 160);
            this.LAutoFormRun.Name = "LAutoFormRun";
            this.LAutoFormRun.Size = new System.Drawing.Size(240, 13);
            this.LAutoFormRun.TabIndex = 17;
            this.LAutoFormRun.Text = "Po starcie aplikacji automatycznie uruchom okno:";
            // 
            // LLicenseID
            // 
            this.LLicenseID.AutoSize = true;
            this.LLicenseID.Location = new System.Drawing.Point(29, 240);
            this.LLicenseID.Name = "LLicenseID";
            this.LLicenseID.Size = new System.Drawing.Size(71, 13);
            this.LLicenseID.TabIndex = 19;
            this.LLicenseID.Text = "-Identyfikator:";
            // 
            // LLicenseExpiration
            // 
            this.LLicenseExpiration.AutoSize = true;
            this.LLicenseExpiration.Location = new System.Drawing.Point(29, 268);
            this.LLicenseExpiration.Name = "LLicenseExpiration";
            this.LLicenseExpiration.Size = new System.Drawing.Size(83, 13);
            this.LLicenseExpiration.TabIndex = 20;
            this.LLicenseExpiration.Text = "-Data ważności:";
            // 
            // BtnLicenseChange
            // 
            this.BtnLicenseChange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnLicenseChange.Location = new System.Drawing.Point(291, 235);
            this.BtnLicenseChange.Name = "BtnLicenseChange";
            this.BtnLicenseChange.Size = new System.Drawing.Size(75, 23);
            this.BtnLicenseChange.TabIndex = 21;
            this.BtnLicenseChange.Text = "Zmień";
            this.BtnLicenseChange.UseVisualStyleBackColor = true;
            this.BtnLicenseChange.Click += new System.EventHandler(this.OnBtnChangeClick);
            // 
            // LicenseDlg
            // 
            this.LicenseDlg.DefaultExt = "*.alk";
            this.LicenseDlg.Filter = "Plik licencji (*.alk)|*.alk";
            this.LicenseDlg.Title = "Wybierz plik licencji...";
            // 
            // BevelLicense
            // 
            this.BevelLicense.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelLicense.Angle = 90;
            this.BevelLicense.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelLicense.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelLicense.Location = new System.Drawing.Point(16, 216);
            this.BevelLicense.Name = "BevelLicense";
            this.BevelLicense.Size = new System.Drawing.Size(350, 18);
            this.BevelLicense.TabIndex = 18;
            this.BevelLicense.Text = "- Licencja";
            // 
            // BevelSkinStyle
            // 
            this.BevelSkinStyle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelSkinStyle.Angle = 90;
            this.BevelSkinStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelSkinStyle.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelSkinStyle.Location = new System.Drawing.Point(16, 286);
            this.BevelSkinStyle.Name = "BevelSkinStyle";
            this.BevelSkinStyle.Size = new System.Drawing.Size(350, 18);
            this.BevelSkinStyle.TabIndex = 14;
            this.BevelSkinStyle.Text = "Styl kolorowania i odcień aplikacji";
            this.BevelSkinStyle.Visible = false;
            // 
            // BevelAddSettings
            // 
            this.BevelAddSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelAddSettings.Angle = 90;
            this.BevelAddSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelAddSettings.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelAddSettings.Location = new System.Drawing.Point(16, 108);
            this.BevelAddSettings.Name = "BevelAddSettings";
            this.BevelAddSettings.Size = new System.Drawing.Size(350, 18);
            this.BevelAddSettings.TabIndex = 12;
            this.BevelAddSettings.Text = "Ustawienia dodatkowe";
            // 
            // BevelMainSettings
            // 
            this.BevelMainSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelMainSettings.Angle = 90;
            this.BevelMainSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelMainSettings.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelMainSettings.Location = new System.Drawing.Point(16, 6);
            this.BevelMainSettings.Name = "BevelMainSettings";
            this.BevelMainSettings.Size = new System.Drawing.Size(350, 18);
            this.BevelMainSettings.TabIndex = 10;
            this.BevelMainSettings.Text = "Ustawienia główne";
            // 
            // BtnLicenseShow
            // 
            this.BtnLicenseShow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnLicenseShow.Location = new System.Drawing.Point(291, 263);
            this.BtnLicenseShow.Name = "BtnLicenseShow";
            this.BtnLicenseShow.Size = new System.Drawing.Size(75, 23);
            this.BtnLicenseShow.TabIndex = 22;
            this.BtnLicenseShow.Text = "Wyświetl";
            this.BtnLicenseShow.UseVisualStyleBackColor = true;
            this.BtnLicenseShow.Visible = false;
            this.BtnLicenseShow.Click += new System.EventHandler(this.OnBtnShowClick);
            // 
            // ChBoxShowArchivumForm
            // 
            this.ChBoxShowArchivumForm.AutoSize = true;
            this.ChBoxShowArchivumForm.Location = new System.Drawing.Point(32, 78);
            this.ChBoxShowArchivumForm.Name = "ChBoxShowArchivumForm";
            this.ChBoxShowArchivumForm.Size = new System.Drawing.Size(148, 17);
            this.ChBoxShowArchivumForm.TabIndex = 23;
            this.ChBoxShowArchivumForm.Text = "-Pokaż okno wyboru bazy";
            this.ChBoxShowArchivumForm.UseVisualStyleBackColor = true;
            // 
            // LabelColor
            // 
            this.LabelColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelColor.BackColor = System.Drawing.Color.White;
            this.LabelColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LabelColor.ForeColor = System.Drawing.SystemColors.ControlText;
            this.LabelColor.Location = new System.Drawing.Point(300, 309);
            this.LabelColor.Name = "LabelColor";
            this.LabelColor.Size = new System.Drawing.Size(22, 20);
            this.LabelColor.TabIndex = 24;
            this.LabelColor.Visible = false;
            // 
            // BtnChoseColor
            // 
            this.BtnChoseColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnChoseColor.Location = new System.Drawing.Point(326, 307);
            this.BtnChoseColor.Name = "BtnChoseColor";
            this.BtnChoseColor.Size = new System.Drawing.Size(27, 25);
            this.BtnChoseColor.TabIndex = 25;
            this.BtnChoseColor.Text = "...";
            this.BtnChoseColor.UseVisualStyleBackColor = true;
            this.BtnChoseColor.Visible = false;
            this.BtnChoseColor.Click += new System.EventHandler(this.BtnChoseColor_Click);
            // 
            // ColorDialogTint
            // 
            this.ColorDialogTint.AnyColor = true;
            this.ColorDialogTint.FullOpen = true;
            // 
            // ChBoxOfflineMap
            // 
            this.ChBoxOfflineMap.AutoSize = true;
            this.ChBoxOfflineMap.Location = new System.Drawing.Point(273, 135);
            this.ChBoxOfflineMap.Name = "ChBoxOfflineMap";
            this.ChBoxOfflineMap.Size = new System.Drawing.Size(78, 17);
            this.ChBoxOfflineMap.TabIndex = 26;
            this.ChBoxOfflineMap.Text = "Tryb offline";
            this.ChBoxOfflineMap.UseVisualStyleBackColor = true;
            // 
            // LogsBevelLine
            // 
            this.LogsBevelLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LogsBevelLine.Angle = 90;
            this.LogsBevelLine.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.LogsBevelLine.ForeColor = System.Drawing.Color.DarkBlue;
            this.LogsBevelLine.Location = new System.Drawing.Point(16, 315);
            this.LogsBevelLine.Name = "LogsBevelLine";
            this.LogsBevelLine.Size = new System.Drawing.Size(350, 18);
            this.LogsBevelLine.TabIndex = 27;
            this.LogsBevelLine.Text = "-Ustawienia logowania";
            // 
            // LogLevelLabel
            // 
            this.LogLevelLabel.AutoSize = true;
            this.LogLevelLabel.Location = new System.Drawing.Point(32, 345);
            this.LogLevelLabel.Name = "LogLevelLabel";
            this.LogLevelLabel.Size = new System.Drawing.Size(95, 13);
            this.LogLevelLabel.TabIndex = 28;
            this.LogLevelLabel.Text = "-Poziom logowania";
            // 
            // LogLevelCombo
            // 
            this.LogLevelCombo.DisplayMember = "Text";
            this.LogLevelCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.LogLevelCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LogLevelCombo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.LogLevelCombo.FormattingEnabled = true;
            this.LogLevelCombo.ItemHeight = 14;
            this.LogLevelCombo.Location = new System.Drawing.Point(162, 342);
            this.LogLevelCombo.Name = "LogLevelCombo";
            this.LogLevelCombo.Size = new System.Drawing.Size(115, 20);
            this.LogLevelCombo.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.LogLevelCombo.TabIndex = 29;
            // 
            // MainConfigCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LogLevelCombo);
            this.Controls.Add(this.LogLevelLabel);
            this.Controls.Add(this.LogsBevelLine);
            this.Controls.Add(this.ChBoxOfflineMap);
            this.Controls.Add(this.BtnChoseColor);
            this.Controls.Add(this.LabelColor);
            this.Controls.Add(this.ChBoxShowArchivumForm);
            this.Controls.Add(this.BtnLicenseShow);
            this.Controls.Add(this.BtnLicenseChange);
            this.Controls.Add(this.LLicenseExpiration);
            this.Controls.Add(this.LLicenseID);
            this.Controls.Add(this.BevelLicense);
            this.Controls.Add(this.LAutoFormRun);
            this.Controls.Add(this.CBAutoForms);
            this.Controls.Add(this.CBSkinStyle);
            this.Controls.Add(this.BevelSkinStyle);
            this.Controls.Add(this.ChBoxMaps);
            this.Controls.Add(this.BevelAddSettings);
            this.Controls.Add(this.ChBoxConfirmation);
            this.Controls.Add(this.ChBoxSplash);
            this.Controls.Add(this.BevelMainSettings);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Name = "MainConfigCanv";
            this.Size = new System.Drawing.Size(381, 348);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Torlafen.Kernel.BevelLine BevelMainSettings;
        private System.Windows.Forms.CheckBox ChBoxSplash;
        private System.Windows.Forms.CheckBox ChBoxConfirmation;
        private Torlafen.Kernel.BevelLine BevelAddSettings;
        private System.Windows.Forms.CheckBox ChBoxMaps;
        private Torlafen.Kernel.BevelLine BevelSkinStyle;
        /// <summary>
        /// Hidden, yet its selected SkinObj is still saved by GetContent.
        /// </summary>
        private DevComponents.DotNetBar.Controls.ComboBoxEx CBSkinStyle;
        /// <summary>
        /// Its items change at run time as the "load maps" check box toggles the map entry.
        /// </summary>
        private DevComponents.DotNetBar.Controls.ComboBoxEx CBAutoForms;
        private System.Windows.Forms.Label LAutoFormRun;
        private Torlafen.Kernel.BevelLine BevelLicense;
        private System.Windows.Forms.Label LLicenseID;
        private System.Windows.Forms.Label LLicenseExpiration;
        private System.Windows.Forms.Button BtnLicenseChange;
        /// <summary>
        /// Limited to license files with the .alk extension.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog LicenseDlg;
        private System.Windows.Forms.Button BtnLicenseShow;
        private System.Windows.Forms.CheckBox ChBoxShowArchivumForm;
        /// <summary>
        /// Its background color is the tint value that GetContent saves.
        /// </summary>
        private System.Windows.Forms.Label LabelColor;
        private System.Windows.Forms.Button BtnChoseColor;
        private System.Windows.Forms.ColorDialog ColorDialogTint;
        private System.Windows.Forms.CheckBox ChBoxOfflineMap;
        /// <summary>
        /// Holds the log level enum values added by InitContent.
        /// </summary>
        private DevComponents.DotNetBar.Controls.ComboBoxEx LogLevelCombo;
        private Torlafen.Kernel.BevelLine LogsBevelLine;
        private System.Windows.Forms.Label LogLevelLabel;
    }
}
