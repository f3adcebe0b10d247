/*
 * A multi-page wizard collects the data for one new organisational unit, saves it as a single
 * record and then posts an "Owners added" message to other connected clients. The constructor
 * builds the designer controls, then the schema-driven extra fields from the RegInfo resource,
 * then the localized texts, and finally loads the parent-unit tree and the cost-centre list. The
 * caller is expected to call InitContent, optionally set ParentOwner or CountryCode, show the form
 * as a dialog, and read NewOwner when the result is OK. On Finish, CheckData validates the input
 * and copies every control into a BaseJOWrite, and AddRecord then stores it. The area id picked in
 * the area dialog lives in mIdArea until CheckData reads it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using DevComponents.DotNetBar;

using Torlafen.BaseForms;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.Maps;
using Torlafen.LangTools;
using Torlafen.Kernel.Properties;

using FentaTo.Communication;
using Shared.Communication3;

namespace Torlafen.CardFiles
{
    /// <summary>
    /// This wizard adds one organisational unit. It validates the input, saves it through
    /// BaseJOWrite, and notifies other clients.
    /// </summary>
    public class FormWizardJedOrg : Form, ILocalizable
    {
        /// <summary>
        /// Root element of the parsed RegInfo resource, set once by InitializeXMLComponent and used
        /// there only to look up the "Editing" node.
        /// </summary>
        XmlNode SchemaRoot;

        /// <summary>
        /// A value of -1 means "not set". mNewOwner keeps -1 until a save succeeds.
        /// </summary>
        int mNewOwner = -1;
        /// <summary>
        /// Holds the value last given to ParentOwner. CheckData takes the parent from the tree
        /// combo's selection, so later user changes in the combo are not reflected here.
        /// </summary>
        int mOwnerParent = -1;
        /// <summary>
        /// Area id chosen in BtnChoseFirm_Click. It stays -1 until the area dialog returns an area,
        /// and CheckData turns any negative value into SQL null.
        /// </summary>
        int mIdArea = -1;

        /// <summary>
        /// Cancel-confirmation texts, filled by Localize and read by the cancel handler.
        /// </summary>
        string msgCancelWizardJO;
        string msgTitleCancelWizardJO;

        public FormWizardJedOrg()
        {
            DoubleBuffered = true;

            InitializeComponent();
            // Needs the controls created by InitializeComponent (XmlControls and WizPageDet3JO).
            // Any IOException from it propagates out of the constructor, so the form is never
            // created.
            InitializeXMLComponent();

            // Localize runs after InitializeComponent so that it replaces the designer's
            // placeholder texts.
            Localize();

            // Loads the unit tree. The ParentOwner setter and the duplicate-name check in
            // CheckData both depend on this tree.
            ComboBoxNadrzJO.RefreshTree();

            // Loads the cost-centre items that CheckData reads through comboMPK1.MPK. BtnMPK_Click
            // reloads them after the dictionary dialog.
            comboMPK1.RefreshCombo();
        }

        /// <summary>
        /// The constructor does not call this, so the caller has to. Without it the country combo
        /// is never filled by this class.
        /// </summary>
        public void InitContent()
        {
            CBCountryCode.FillCombo();
            // The list is filled before the default code is set. Call InitContent before setting
            // CountryCode, or this "PL" default will overwrite the caller's value.
            CBCountryCode.CountryCode = "PL";
            // These MaxLength values replace the designer's 15 with the common name length used by
            // SqlStmt.
            TextBoxFax.MaxLength = SqlStmt.CommonNameLen;
            // Phone and fax share one limit. Text already in the box is not truncated by this
            // call.
            TextBoxPhone.MaxLength = SqlStmt.CommonNameLen;
        }

        /// <summary>
        /// Id of the unit returned by AddRecord. It is meaningful only when the dialog ended with
        /// DialogResult.OK, because that is set only after a save and broadcast.
        /// </summary>
        [Browsable(false)]
        public int NewOwner
        {
            get
            {
                return mNewOwner;
            }
        }

        /// <summary>
        /// The getter returns the last assigned value, not whatever the user currently has selected
        /// in the tree.
        /// </summary>
        [Browsable(false)]
        public int ParentOwner
        {
            get
            {
                return mOwnerParent;
            }
            set
            {
                mOwnerParent = value;
                // Preselects the parent in the tree. The setter is meant to be used after
                // construction, because the constructor has already loaded the tree.
                ComboBoxNadrzJO.SelectedUnitId = mOwnerParent;
            }
        }

        /// <summary>
        /// Write-only pass-through to the country combo. At save time the combo's IdCountry is what
        /// gets stored, not this string.
        /// </summary>
        [Browsable(false)]
        public string CountryCode
        {
            set
            {
                CBCountryCode.CountryCode = value;
            }
        }

        #region ILocalizable members

        /// <summary>
        /// Replaces every designer text from LC.Localizer. The Finish button takes the save caption
        /// because pressing it stores the record.
        /// </summary>
        public void Localize()
        {
            Text = LC.Localizer["CardFiles.FormWizardJedOrg"];

            LabelWitamyWizardJO.Text = LC.Localizer["CardFiles.LabelWitamyWizard"];
            LabelOpisWizardJO.Text = LC.Localizer["CardFiles.LabelOpisWizardJO"];
            LabelWizardNext.Text = LC.Localizer["CardFiles.LabelWizardNext"];

            WizdPageMainJO.PageTitle = LC.Localizer["CardFiles.MainPageTitleJO"];
            WizdPageMainJO.PageDescription = LC.Localizer["CardFiles.MainPageDescJO"];

            WizardJO.BackButtonText = LC.Localizer["Common.BackButtonText"];
            WizardJO.NextButtonText = LC.Localizer["Common.NextButtonText"];
            WizardJO.FinishButtonText = LC.Localizer["Common.Button_Save"];
            WizardJO.CancelButtonText = LC.Localizer["Common.Button_Cancel"];
            WizardJO.HelpButtonText = LC.Localizer["Common.Button_Help"];

            LabelNazwaJO.Text = LC.Localizer["CardFiles.LabelNazwaJO"];
            LabelJednNadrzJO.Text = LC.Localizer["CardFiles.LabelJednNadrzJO"];

            LabelNameL1.Text = LC.Localizer["CardFiles.LabelNameL1"];
            LabelNameL2.Text = LC.Localizer["CardFiles.LabelNameL2"];

            LabelCountrCode.Text = LC.Localizer["CardFiles.LabelCountrCodeCtr"];
            LabelNip.Text = LC.Localizer["CardFiles.LabelNip"];
            LabelRegon.Text = LC.Localizer["CardFiles.LabelRegon"];

            LabelCountry.Text = LC.Localizer["CardFiles.LabelCountry"];
            LabelState.Text = LC.Localizer["CardFiles.LabelState"];
            LabelCity.Text = LC.Localizer["CardFiles.LabelCity"];
            LabelPostCode.Text = LC.Localizer["CardFiles.LabelPostCode"];
            LabelPost.Text = LC.Localizer["CardFiles.LabelPost"];
            LabelStreet.Text = LC.Localizer["CardFiles.LabelStreet"];
            LabelPhone.Text = LC.Localizer["CardFiles.LabelPhone"];
            LabelFax.Text = LC.Localizer["CardFiles.LabelFax"];
            LabelEmail.Text = LC.Localizer["CardFiles.LabelEmail"];
            LabelUrl.Text = LC.Localizer["CardFiles.LabelUrl"];
            LabelIdExternalSys.Text = LC.Localizer["CardFiles.LabelIdExternalSys"];
            LabelMPK.Text = LC.Localizer["CardFiles.LabelMPK"];

            WizPageDet1JO.PageDescription = LC.Localizer["CardFiles.WizPageDescDet1JO"];
            WizPageDet1JO.PageTitle = LC.Localizer["CardFiles.WizPageTitleDet1JO"];
            // All detail pages share one title key and one description key.
            WizPageDet2JO.PageDescription = LC.Localizer["CardFiles.WizPageDescDet1JO"];
            WizPageDet2JO.PageTitle = LC.Localizer["CardFiles.WizPageTitleDet1JO"];
            WizPageDet3JO.PageDescription = LC.Localizer["CardFiles.WizPageDescDet1JO"];
            WizPageDet3JO.PageTitle = LC.Localizer["CardFiles.WizPageTitleDet1JO"];
            WizPageDet4JO.PageDescription = LC.Localizer["CardFiles.WizPageDescDet1JO"];
            WizPageDet4JO.PageTitle = LC.Localizer["CardFiles.WizPageTitleDet1JO"];

            // These texts are kept for the cancel confirmation.
            msgCancelWizardJO = LC.Localizer["CardFiles.MsgCancelWizard"];
            msgTitleCancelWizardJO = LC.Localizer["CardFiles.msgTitleCancelWizard"];

        }
        #endregion

        /// <summary>
        /// Parses the RegInfo resource, finds its "Editing" schema node and rebuilds the
        /// extra-field controls on the last page from it. The values of these controls are read
        /// back later through GetXmlFromCtrls.
        /// </summary>
        private void InitializeXMLComponent()
        {
            var Document = new XmlDocument();
            Document.LoadXml(Torlafen.Kernel.Properties.Resources.RegInfo);
            SchemaRoot = Document["XMLCtrls"];
            // The resource must parse as XML with an XMLCtrls root element. Otherwise construction
            // fails with an IOException.
            if (SchemaRoot == null)
                throw (new IOException("Invalid schema of RegistryInfo in CardFiles resource.\n"
                    + " SchematRegInfo: \"" + Torlafen.Kernel.Properties.Resources.RegInfo
                    + "\". Root node must be 'RegistryInfo'."));

            // Searches under SchemaRoot for the node named "Editing". If it is absent,
            // construction stops with an IOException.
            XmlNode aSchemaRootEditNode = XmlControls.FindNodeinSchema(SchemaRoot, "Editing");
            if (aSchemaRootEditNode == null)
                throw (new IOException("Nie znaleziono aktywnego schematu."));

            // The extra fields are rebuilt from the "Editing" schema node. If that node yields no
            // controls, Next on WizPageDet3JO is disabled, so the extra-fields page cannot be
            // reached.
            XmlControls.DeleteAllCtrls();
            // .. i budujemy nowy
            if (XmlControls.InitializeCtrlsFromXML(aSchemaRootEditNode) > 0)
            {
                // Auto hands control of Next on this page back to the wizard, so the user can
                // reach the page holding the schema-built fields.
                WizPageDet3JO.NextButtonEnabled = eWizardButtonState.Auto;
            }
            else
            {
                WizPageDet3JO.NextButtonEnabled = eWizardButtonState.False;
            }
        }

        //*************************************************************
        // Metoda  :   WizardJO_CancelButtonClick
        //-------------------------------------------------------------
        // Opis    :  Obsluga przycisku CancelButton
        //-------------------------------------------------------------
        // Zmienne :  sender - nadawca zdarzenia
        //*************************************************************
        private void WizardJO_CancelButtonClick(object sender, CancelEventArgs e)
        {
            // Only a Yes answer closes the wizard. No returns to the current page with the data
            // kept.
            if (TorlafenMessageBox.Show(msgCancelWizardJO, msgTitleCancelWizardJO, MessageBoxButtons.YesNo, MessageBoxIconA.Question)
                == DialogResult.Yes)
                Close();
        }


        //*************************************************************
        // Metoda  :   WizardJO_FinishButtonClick
        //-------------------------------------------------------------
        // Opis    :  Obsluga przycisku FinishButton
        //-------------------------------------------------------------
        // Zmienne :  sender - nadawca zdarzenia
        //*************************************************************
        private void WizardJO_FinishButtonClick(object sender, CancelEventArgs e)
        {
            // Passed by ref to CheckData, which sets its fields only after every check has passed.
            BaseJOWrite jo = new BaseJOWrite();
            // If validation fails, the wizard stays open with its entered data intact.
            if (!CheckData(ref jo)) return;

            // Only SqlException is handled here. Any other exception from AddRecord leaves this
            // handler without a broadcast and without closing the form.
            try
            {
                // AddRecord can return SqlStmt.NullInt without throwing. That counts as a failed
                // save, so the wizard stays open and nothing is broadcast. mNewOwner is left
                // holding that value.
                mNewOwner = jo.AddRecord();
                if (mNewOwner == SqlStmt.NullInt) // to trudno uznac za sukces. nie ma wyjątku. obstaw, że się nie udało
                    return;
            }
            catch (SqlException ex)
            {
                // The localized prefix is joined to the database message. Returning keeps the
                // wizard open, so the user can correct the data and press Finish again.
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message,
                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }

            // Other connected clients are told about the new Owners record only after a successful
            // save, so they never refresh for a record that does not exist.
            AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(Torlafen.DataTypes.CardFiles.Owners, ModTypes.Add,
                mNewOwner, AGS.ApplicationToken), typeof(MSG_CardFileMsgReply));

            // Setting DialogResult to OK before Close lets the caller tell a save apart from a
            // cancel and then read NewOwner.
            DialogResult = DialogResult.OK;
            Close();
        }



        /// <summary>
        /// Runs three checks in order and stops at the first failure, showing one warning and
        /// returning false. For example, an empty name shows msgErrNameJO, and neither NameL1 nor
        /// uniqueness is checked. Only when all three pass does it copy every control into jo,
        /// mapping "nothing chosen" selections to SqlInt32.Null, and return true.
        /// </summary>
        private bool CheckData(ref BaseJOWrite jo)
        {

            // Only an empty string fails here. A name made only of spaces has a length above zero
            // and passes.
            if (TextBoxNazwaJO.Text.Length <= 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.msgErrNameJO"], LC.Localizer["Messages.Warning"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }

            // NameL1 is copied from the name on every name edit, so this check fails only if the
            // user cleared NameL1 after last editing the name.
            if (TextBoxNameL1.Text.Length <= 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.msgErrNameL1JO"], LC.Localizer["Messages.Warning"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }

            // The name must be unique among the units the tree combo knows about. Checking this
            // before filling jo means a duplicate never reaches AddRecord.
            if (ComboBoxNadrzJO.NameExist(TextBoxNazwaJO.Text))
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.msgErrNameExistJO"], LC.Localizer["Messages.Warning"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }

            // Stored exactly as typed, without trimming.
            jo.Name = TextBoxNazwaJO.Text;
            // A selection of zero or less, including the designer default of -1, is stored as SQL
            // null, so the unit gets no parent.
            jo.IdOwnerParent = ComboBoxNadrzJO.SelectedUnitId > 0 ? ComboBoxNadrzJO.SelectedUnitId : SqlInt32.Null;
            jo.NameL1 = TextBoxNameL1.Text;
            jo.NameL2 = TextBoxNameL2.Text;
            // Same rule as the parent: the designer default IdCountry of -1, or any value of zero
            // or less, is stored as null.
            jo.IdCountry = CBCountryCode.IdCountry > 0 ? CBCountryCode.IdCountry : SqlInt32.Null;
            // A state is stored only when one is selected. The items are RegionCacheObj entries
            // added by FillComboBoxRegion.
            jo.IdState = ComboBoxState.SelectedIndex >= 0 ? ((RegionCacheObj)ComboBoxState.SelectedItem).Index : SqlInt32.Null;
            // Address and contact texts are copied as typed. An empty text box gives an empty
            // string, not SQL null.
            jo.City = TextBoxCity.Text;
            jo.PostCode = TextBoxPostCode.Text;
            jo.Post = TextBoxPost.Text;
            jo.Street = TextBoxStreet.Text;

            jo.Nip = TextBoxNip.Text;
            jo.Regon = TextBoxRegon.Text;
            jo.Phone = TextBoxPhone.Text;
            jo.Fax = TextBoxFax.Text;
            jo.Email = TextBoxEmail.Text;
            jo.Url = TextBoxUrl.Text;

            // The -1 sentinel for "no area chosen" is stored as SQL null.
            jo.IdArea = (mIdArea < 0) ? SqlInt32.Null : mIdArea;
            // Kept as free text; it is not parsed as a number.
            jo.IdExternalSys = TextBoxIdExternalSys.Text;

            // With no cost centre chosen, the value is stored as SQL null.
            jo.IdMPK = comboMPK1.MPK.HasValue ? comboMPK1.MPK.Value : SqlInt32.Null;

            // Values from the schema-built extra-field controls are saved as one XML string.
            string xmlStr = GetXmlFromCtrls();

            // The XML built from the extra fields is stored in a single column value.
            jo.RegInfo = xmlStr;

            return true;
        }

        /// <summary>
        /// Collects the current values of the schema-built controls through XmlControls, passing
        /// "RegInfo" as the name.
        /// </summary>
        private string GetXmlFromCtrls()
        {
            return XmlControls.GetCtrlsValuesToXML("RegInfo");
        }

        private void TextBoxNazwaJO_TextChanged(object sender, EventArgs e)
        {
            // The handler does nothing when it is raised by a sender that is not a TextBox.
            TextBox aTextBox = sender as TextBox;

            if (aTextBox == null)
                return;

            // Every edit of the unit name overwrites NameL1. A manual NameL1 entry is lost if the
            // name is changed afterwards. The main page's Next button stays disabled while the
            // name is empty.
            TextBoxNameL1.Text = aTextBox.Text;
            if (aTextBox.Text.Length == 0)
                WizdPageMainJO.NextButtonEnabled = eWizardButtonState.False;
            else
                WizdPageMainJO.NextButtonEnabled = eWizardButtonState.Auto;


        }
        /// <summary>
        /// Procedura filtuje dla indeksu kraju wszystkie województwa.
        /// </summary>
        /// <param >idCountry</param>
        private void FillComboBoxRegion(int idCountry)
        {
            // Cleared before the id is checked, so a country change never leaves the states of the
            // previous country in the list.
            ComboBoxState.Items.Clear();

            // A negative country id leaves the state list empty.
            if (idCountry < 0)
                return;

            // Anything other than a RegionsCache makes the cast yield null, and the state list
            // then stays empty.
            RegionsCache aRegionsCache = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.Regions) as RegionsCache;

            if (aRegionsCache == null)
                return;

            // Linear scan in cache order. For idCountry 5, only regions whose IdCountry is 5 are
            // added; all others are skipped.
            foreach (RegionCacheObj aRegion in aRegionsCache.Items)
            {
                if (aRegion.IdCountry == idCountry)
                    ComboBoxState.Items.Add(aRegion);
            }

            // No state is preselected, so IdState is saved as null until the user picks one.
            ComboBoxState.SelectedIndex = -1;
        }

        /// <summary>
        /// Reakcja na zmiane indeksu kraju zmiane w zależności od wybranego kraju.
        /// </summary>
        private void CBCountryCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A cleared country selection leaves the previous state list in place.
            if (CBCountryCode.SelectedIndex < 0) return;
            // Every new country selection refills the list and clears the chosen state. A state
            // picked earlier must therefore be picked again.
            FillComboBoxRegion(CBCountryCode.IdCountry);
        }

        private void WizardJO_HelpButtonClick(object sender, CancelEventArgs e)
        {
            // Opens help under the key "FormWizardJedOrg" with this form as owner.
            AGS.ShowHelp(this, "FormWizardJedOrg");
        }

        /// <summary>
        /// Przycisk zalacza dialog do wyboru firmy
        /// </summary>
        private void BtnChoseFirm_Click(object sender, EventArgs e)
        {
            // The previous area is remembered so the text box is rewritten only when the choice
            // actually changes. Cancelling the dialog keeps the current area.
            int lastPlaceId = mIdArea;

            // A new dialog is created on each click, so it starts with no selection of its own.
            FChoiceArea aChoice = new FChoiceArea(false);

            if (aChoice.ShowDialog() == DialogResult.OK)
            {
                // The dialog returning no area resets the selection to -1 and clears the text.
                mIdArea = (aChoice.Area == null) ? -1 : aChoice.Area.IdArea.Value;
                // The text box is rewritten only when the id changes. For example, going from -1
                // to area 12 writes "Name; Info; ID:12" using the trimmed name and info, while
                // picking area 12 again leaves the text as it is.
                if (mIdArea != lastPlaceId)
                    if (mIdArea == -1)
                        TBFirmLocalization.Text = "";
                    else
                        TBFirmLocalization.Text = string.Format("{0}; {1}; ID:{2}", aChoice.Area.Name.Trim(), aChoice.Area.Info.Trim(), aChoice.Area.IdArea.Value);
            }
            aChoice = null;
            GC.Collect();
        }

        /// <summary>
        /// Opens the cost-centre dictionary editor. After an OK result, the combo is reloaded and
        /// the dictionary's last value is selected.
        /// </summary>
        private void BtnMPK_Click(object sender, EventArgs e)
        {
            MPKHelper aMPKHelper = new MPKHelper();
            aMPKHelper.DictionaryTitle = LC.Localizer["CardFiles.BMnuMPK"];
            aMPKHelper.ListTitle = LC.Localizer["CardFiles.MPKList"];
            aMPKHelper.Column1Value = LC.Localizer["Common.Value"];
            // Normal casing keeps entered values as typed instead of forcing upper or lower case.
            aMPKHelper.CharacterCasing = CharacterCasing.Normal;
            FormDict dictForm = new FormDict();

            dictForm.InitializeHelper(aMPKHelper);
            if (dictForm.ShowDialog() == DialogResult.OK)
            {
                // The combo is reloaded first so that a value just added in the dictionary is
                // present when it is selected by text.
                comboMPK1.RefreshCombo();
                comboMPK1.Text = dictForm.LastValue;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container owns the designer components created with it, including the
            // unit tree and country combos. When called from a finalizer (disposing false),
            // managed objects are left alone.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The order in WizardPages fixes the step order: welcome, main data, names, address,
        /// registry and contact data, then the schema fields. The main page starts with Next
        /// disabled until a name is typed. The three detail pages enable Finish, so the record can
        /// be saved before the last page is reached.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.WizardJO = new DevComponents.DotNetBar.Wizard();
            this.WizdPageWelcomeJO = new DevComponents.DotNetBar.WizardPage();
            this.LabelWitamyWizardJO = new System.Windows.Forms.Label();
            this.LabelOpisWizardJO = new System.Windows.Forms.Label();
            this.LabelWizardNext = new System.Windows.Forms.Label();
            this.WizdPageMainJO = new DevComponents.DotNetBar.WizardPage();
            this.ComboBoxNadrzJO = new Torlafen.CommonComp.ComboTreeUnits(this.components);
            this.LabelJednNadrzJO = new System.Windows.Forms.Label();
            this.LabelNazwaJO = new System.Windows.Forms.Label();
            this.TextBoxNazwaJO = new System.Windows.Forms.TextBox();
            this.WizPageDet1JO = new DevComponents.DotNetBar.WizardPage();
            this.TextBoxNameL2 = new System.Windows.Forms.TextBox();
            this.LabelNameL2 = new System.Windows.Forms.Label();
            this.LabelNameL1 = new System.Windows.Forms.Label();
            this.TextBoxNameL1 = new System.Windows.Forms.TextBox();
            this.WizPageDet2JO = new DevComponents.DotNetBar.WizardPage();
            this.ComboBoxState = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.CBCountryCode = new CountryCombo(this.components);
            this.TextBoxCountry = new System.Windows.Forms.TextBox();
            this.LabelState = new System.Windows.Forms.Label();
            this.LabelCountry = new System.Windows.Forms.Label();
            this.LabelCountrCode = new System.Windows.Forms.Label();
            this.LabelStreet = new System.Windows.Forms.Label();
            this.LabelCity = new System.Windows.Forms.Label();
            this.TextBoxPost = new System.Windows.Forms.TextBox();
            this.TextBoxStreet = new System.Windows.Forms.TextBox();
            this.LabelPost = new System.Windows.Forms.Label();
            this.TextBoxPostCode = new System.Windows.Forms.TextBox();
            this.TextBoxCity = new System.Windows.Forms.TextBox();
            this.LabelPostCode = new System.Windows.Forms.Label();
            this.WizPageDet3JO = new DevComponents.DotNetBar.WizardPage();
            this.comboMPK1 = new Torlafen.CommonComp.ComboMPK();
            this.BtnMPK = new System.Windows.Forms.Button();
            this.LabelMPK = new System.Windows.Forms.Label();
            this.BtnChoseFirm = new System.Windows.Forms.Button();
            this.LabelFirmLocalization = new System.Windows.Forms.Label();
            this.TBFirmLocalization = new System.Windows.Forms.TextBox();
            this.LabelNip = new System.Windows.Forms.Label();
            this.TextBoxNip = new System.Windows.Forms.TextBox();
            this.TextBoxIdExternalSys = new System.Windows.Forms.TextBox();
            this.TextBoxEmail = new System.Windows.Forms.TextBox();
            this.TextBoxRegon = new System.Windows.Forms.TextBox();
            this.LabelPhone = new System.Windows.Forms.Label();
            this.TextBoxFax = new System.Windows.Forms.TextBox();
            this.LabelRegon = new System.Windows.Forms.Label();
            this.TextBoxPhone = new System.Windows.Forms.TextBox();
            this.LabelIdExternalSys = new System.Windows.Forms.Label();
            this.LabelEmail = new System.Windows.Forms.Label();
            this.LabelUrl = new System.Windows.Forms.Label();
            this.LabelFax = new System.Windows.Forms.Label();
            this.TextBoxUrl = new System.Windows.Forms.TextBox();
            this.WizPageDet4JO = new DevComponents.DotNetBar.WizardPage();
            this.XmlControls = new Torlafen.CommonComp.XmlControls();
            this.WizardJO.SuspendLayout();
            this.WizdPageWelcomeJO.SuspendLayout();
            this.WizdPageMainJO.SuspendLayout();
            this.WizPageDet1JO.SuspendLayout();
            this.WizPageDet2JO.SuspendLayout();
            this.WizPageDet3JO.SuspendLayout();
            this.WizPageDet4JO.SuspendLayout();
            this.SuspendLayout();
            // 
            // WizardJO
            // 
            this.WizardJO.Cursor = System.Windows.Forms.Cursors.Default;
            this.WizardJO.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WizardJO.FinishButtonAlwaysVisible = true;
            this.WizardJO.FinishButtonTabIndex = 3;
            this.WizardJO.FooterStyle.BackColor = System.Drawing.SystemColors.Control;
            this.WizardJO.FooterStyle.BackColorGradientAngle = 90;
            this.WizardJO.FooterStyle.BackgroundImage = global::Torlafen.CardFiles.Properties.Resources.LogoTTsm32_10;
            this.WizardJO.FooterStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.BottomLeft;
            this.WizardJO.FooterStyle.BorderBottomWidth = 1;
            this.WizardJO.FooterStyle.BorderColor = System.Drawing.SystemColors.Control;
            this.WizardJO.FooterStyle.BorderLeftWidth = 1;
            this.WizardJO.FooterStyle.BorderRightWidth = 1;
            this.WizardJO.FooterStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Etched;
            this.WizardJO.FooterStyle.BorderTopColor = System.Drawing.SystemColors.Control;
            this.WizardJO.FooterStyle.BorderTopWidth = 1;
            this.WizardJO.FooterStyle.Class = "";
            this.WizardJO.FooterStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizardJO.FooterStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.WizardJO.FooterStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.WizardJO.FormCancelButton = DevComponents.DotNetBar.eWizardFormCancelButton.None;
            this.WizardJO.HeaderCaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.WizardJO.HeaderImage = global::Torlafen.CardFiles.Properties.Resources.kreator_firmy1;
            this.WizardJO.HeaderStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.WizardJO.HeaderStyle.BackColorGradientAngle = 90;
            this.WizardJO.HeaderStyle.BackgroundImage = global::Torlafen.CardFiles.Properties.Resources.WizDes01;
            this.WizardJO.HeaderStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.Tile;
            this.WizardJO.HeaderStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Etched;
            this.WizardJO.HeaderStyle.BorderBottomWidth = 1;
            this.WizardJO.HeaderStyle.BorderColor = System.Drawing.SystemColors.Control;
            this.WizardJO.HeaderStyle.BorderLeftWidth = 1;
            this.WizardJO.HeaderStyle.BorderRightWidth = 1;
            this.WizardJO.HeaderStyle.BorderTopWidth = 1;
            this.WizardJO.HeaderStyle.Class = "";
            this.WizardJO.HeaderStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizardJO.HeaderStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.WizardJO.HeaderStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.WizardJO.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.WizardJO.Location = new System.Drawing.Point(0, 0);
            this.WizardJO.Name = "WizardJO";
            this.WizardJO.Size = new System.Drawing.Size(564, 388);
            this.WizardJO.TabIndex = 0;
            this.WizardJO.WizardPages.AddRange(new DevComponents.DotNetBar.WizardPage[] {
            this.WizdPageWelcomeJO,
            this.WizdPageMainJO,
            this.WizPageDet1JO,
            this.WizPageDet2JO,
            this.WizPageDet3JO,
            this.WizPageDet4JO});
            this.WizardJO.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardJO_FinishButtonClick);
            this.WizardJO.CancelButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardJO_CancelButtonClick);
            this.WizardJO.HelpButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardJO_HelpButtonClick);
            // 
            // WizdPageWelcomeJO
            // 
            this.WizdPageWelcomeJO.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WizdPageWelcomeJO.BackColor = System.Drawing.Color.White;
            this.WizdPageWelcomeJO.Controls.Add(this.LabelWitamyWizardJO);
            this.WizdPageWelcomeJO.Controls.Add(this.LabelOpisWizardJO);
            this.WizdPageWelcomeJO.Controls.Add(this.LabelWizardNext);
            this.WizdPageWelcomeJO.InteriorPage = false;
            this.WizdPageWelcomeJO.Location = new System.Drawing.Point(0, 0);
            this.WizdPageWelcomeJO.Name = "WizdPageWelcomeJO";
            this.WizdPageWelcomeJO.Size = new System.Drawing.Size(564, 342);
            this.WizdPageWelcomeJO.Style.BackColor = System.Drawing.Color.White;
            this.WizdPageWelcomeJO.Style.BackgroundImage = global::Torlafen.CardFiles.Properties.Resources.kreator_firmy;
            this.WizdPageWelcomeJO.Style.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.TopLeft;
            this.WizdPageWelcomeJO.Style.Class = "";
            this.WizdPageWelcomeJO.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizdPageWelcomeJO.StyleMouseDown.Class = "";
            this.WizdPageWelcomeJO.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizdPageWelcomeJO.StyleMouseOver.Class = "";
            this.WizdPageWelcomeJO.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizdPageWelcomeJO.TabIndex = 7;
            // 
            // LabelWitamyWizardJO
            // 
            this.LabelWitamyWizardJO.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelWitamyWizardJO.BackColor = System.Drawing.Color.Transparent;
            this.LabelWitamyWizardJO.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F);
            this.LabelWitamyWizardJO.Location = new System.Drawing.Point(207, 18);
            this.LabelWitamyWizardJO.Name = "LabelWitamyWizardJO";
            this.LabelWitamyWizardJO.Size = new System.Drawing.Size(350, 102);
            this.LabelWitamyWizardJO.TabIndex = 0;
            this.LabelWitamyWizardJO.Text = "Witamy w kreatorze dodawania jednostek organizacyjnych";
            // 
            // LabelOpisWizardJO
            // 
            this.LabelOpisWizardJO.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelOpisWizardJO.BackColor = System.Drawing.Color.Transparent;
            this.LabelOpisWizardJO.Location = new System.Drawing.Point(210, 155);
            this.LabelOpisWizardJO.Name = "LabelOpisWizardJO";
            this.LabelOpisWizardJO.Size = new System.Drawing.Size(339, 111);
            this.LabelOpisWizardJO.TabIndex = 1;
            this.LabelOpisWizardJO.Text = "This wizard will guide you through the adding organization units";
            // 
            // LabelWizardNext
            // 
            this.LabelWizardNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LabelWizardNext.AutoSize = true;
            this.LabelWizardNext.BackColor = System.Drawing.Color.Transparent;
            this.LabelWizardNext.Location = new System.Drawing.Point(210, 319);
            this.LabelWizardNext.Name = "LabelWizardNext";
            this.LabelWizardNext.Size = new System.Drawing.Size(120, 13);
            this.LabelWizardNext.TabIndex = 2;
            this.LabelWizardNext.Text = "To continue, click Next.";
            // 
            // WizdPageMainJO
            // 
            this.WizdPageMainJO.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WizdPageMainJO.AntiAlias = false;
            this.WizdPageMainJO.Controls.Add(this.ComboBoxNadrzJO);
            this.WizdPageMainJO.Controls.Add(this.LabelJednNadrzJO);
            this.WizdPageMainJO.Controls.Add(this.LabelNazwaJO);
            this.WizdPageMainJO.Controls.Add(this.TextBoxNazwaJO);
            this.WizdPageMainJO.Location = new System.Drawing.Point(7, 72);
            this.WizdPageMainJO.Name = "WizdPageMainJO";
            this.WizdPageMainJO.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
            this.WizdPageMainJO.PageDescription = "Podaj nazwę jednostki oraz jej jednostkę nadrzedną. Możesz określić czy chcesz wprowadzać szczególowe dane jednostki.";
            this.WizdPageMainJO.PageTitle = "Wypełnianie podstawowych danych";
            this.WizdPageMainJO.Size = new System.Drawing.Size(550, 258);
            this.WizdPageMainJO.Style.Class = "";
            this.WizdPageMainJO.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizdPageMainJO.StyleMouseDown.Class = "";
            this.WizdPageMainJO.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizdPageMainJO.StyleMouseOver.Class = "";
            this.WizdPageMainJO.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizdPageMainJO.TabIndex = 8;
            // 
            // ComboBoxNadrzJO
            // 
            this.ComboBoxNadrzJO.BackColor = System.Drawing.SystemColors.Window;
            this.ComboBoxNadrzJO.BackgroundStyle.Class = "TextBoxBorder";
            this.ComboBoxNadrzJO.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ComboBoxNadrzJO.ButtonDropDown.Visible = true;
            this.ComboBoxNadrzJO.ImageIndex = 0;
            this.ComboBoxNadrzJO.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.ComboBoxNadrzJO.Location = new System.Drawing.Point(256, 53);
            this.ComboBoxNadrzJO.Name = "ComboBoxNadrzJO";
            this.ComboBoxNadrzJO.SelectedUnit = null;
            this.ComboBoxNadrzJO.SelectedUnitId = -1;
            this.ComboBoxNadrzJO.Size = new System.Drawing.Size(239, 20);
            this.ComboBoxNadrzJO.TabIndex = 1;
            // 
            // LabelJednNadrzJO
            // 
            this.LabelJednNadrzJO.Location = new System.Drawing.Point(58, 52);
            this.LabelJednNadrzJO.Name = "LabelJednNadrzJO";
            this.LabelJednNadrzJO.Size = new System.Drawing.Size(192, 23);
            this.LabelJednNadrzJO.TabIndex = 7;
            this.LabelJednNadrzJO.Text = "label2";
            this.LabelJednNadrzJO.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelNazwaJO
            // 
            this.LabelNazwaJO.Location = new System.Drawing.Point(58, 25);
            this.LabelNazwaJO.Name = "LabelNazwaJO";
            this.LabelNazwaJO.Size = new System.Drawing.Size(192, 23);
            this.LabelNazwaJO.TabIndex = 6;
            this.LabelNazwaJO.Text = "label1";
            this.LabelNazwaJO.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxNazwaJO
            // 
            this.TextBoxNazwaJO.Location = new System.Drawing.Point(256, 27);
            this.TextBoxNazwaJO.MaxLength = 50;
            this.TextBoxNazwaJO.Name = "TextBoxNazwaJO";
            this.TextBoxNazwaJO.Size = new System.Drawing.Size(239, 20);
            this.TextBoxNazwaJO.TabIndex = 0;
            this.TextBoxNazwaJO.TextChanged += new System.EventHandler(this.TextBoxNazwaJO_TextChanged);
            // 
            // WizPageDet1JO
            // 
            this.WizPageDet1JO.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WizPageDet1JO.AntiAlias = false;
            this.WizPageDet1JO.Controls.Add(this.TextBoxNameL2);
            this.WizPageDet1JO.Controls.Add(this.LabelNameL2);
            this.WizPageDet1JO.Controls.Add(this.LabelNameL1);
            this.WizPageDet1JO.Controls.Add(this.TextBoxNameL1);
            this.WizPageDet1JO.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.Auto;
            this.WizPageDet1JO.Location = new System.Drawing.Point(7, 72);
            this.WizPageDet1JO.Name = "WizPageDet1JO";
            this.WizPageDet1JO.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.Auto;
            this.WizPageDet1JO.PageDescription = "Możesz wypełnić poniższe pola";
            this.WizPageDet1JO.PageTitle = "Szczegółowe dane jednostki cz. 1";
            this.WizPageDet1JO.Size = new System.Drawing.Size(550, 258);
            this.WizPageDet1JO.Style.Class = "";
            this.WizPageDet1JO.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageDet1JO.StyleMouseDown.Class = "";
            this.WizPageDet1JO.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageDet1JO.StyleMouseOver.Class = "";
            this.WizPageDet1JO.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageDet1JO.TabIndex = 9;
            // 
            // TextBoxNameL2
            // 
            this.TextBoxNameL2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxNameL2.Location = new System.Drawing.Point(195, 53);
            this.TextBoxNameL2.MaxLength = 60;
            this.TextBoxNameL2.Name = "TextBoxNameL2";
            this.TextBoxNameL2.Size = new System.Drawing.Size(300, 20);
            this.TextBoxNameL2.TabIndex = 1;
            // 
            // LabelNameL2
            // 
            this.LabelNameL2.Location = new System.Drawing.Point(54, 56);
            this.LabelNameL2.Name = "LabelNameL2";
            this.LabelNameL2.Size = new System.Drawing.Size(138, 13);
            this.LabelNameL2.TabIndex = 2;
            this.LabelNameL2.Text = "LabelNameL2";
            this.LabelNameL2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelNameL1
            // 
            this.LabelNameL1.Location = new System.Drawing.Point(54, 30);
            this.LabelNameL1.Name = "LabelNameL1";
            this.LabelNameL1.Size = new System.Drawing.Size(138, 13);
            this.LabelNameL1.TabIndex = 4;
            this.LabelNameL1.Text = "LabelNameL1";
            this.LabelNameL1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxNameL1
            // 
            this.TextBoxNameL1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxNameL1.Location = new System.Drawing.Point(195, 27);
            this.TextBoxNameL1.MaxLength = 60;
            this.TextBoxNameL1.Name = "TextBoxNameL1";
            this.TextBoxNameL1.Size = new System.Drawing.Size(300, 20);
            this.TextBoxNameL1.TabIndex = 0;
            // 
            // WizPageDet2JO
            // 
            this.WizPageDet2JO.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WizPageDet2JO.AntiAlias = false;
            this.WizPageDet2JO.Controls.Add(this.ComboBoxState);
            this.WizPageDet2JO.Controls.Add(this.CBCountryCode);
            this.WizPageDet2JO.Controls.Add(this.TextBoxCountry);
            this.WizPageDet2JO.Controls.Add(this.LabelState);
            this.WizPageDet2JO.Controls.Add(this.LabelCountry);
            this.WizPageDet2JO.Controls.Add(this.LabelCountrCode);
            this.WizPageDet2JO.Controls.Add(this.LabelStreet);
            this.WizPageDet2JO.Controls.Add(this.LabelCity);
            this.WizPageDet2JO.Controls.Add(this.TextBoxPost);
            this.WizPageDet2JO.Controls.Add(this.TextBoxStreet);
            this.WizPageDet2JO.Controls.Add(this.LabelPost);
            this.WizPageDet2JO.Controls.Add(this.TextBoxPostCode);
            this.WizPageDet2JO.Controls.Add(this.TextBoxCity);
            this.WizPageDet2JO.Controls.Add(this.LabelPostCode);
            this.WizPageDet2JO.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.Auto;
            this.WizPageDet2JO.Location = new System.Drawing.Point(7, 72);
            this.WizPageDet2JO.Name = "WizPageDet2JO";
            this.WizPageDet2JO.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.Auto;
            this.WizPageDet2JO.PageDescription = "< Wizard step description >";
            this.WizPageDet2JO.PageTitle = "< Wizard step title >";
            this.WizPageDet2JO.Size = new System.Drawing.Size(550, 258);
            this.WizPageDet2JO.Style.Class = "";
            this.WizPageDet2JO.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageDet2JO.StyleMouseDown.Class = "";
            this.WizPageDet2JO.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageDet2JO.StyleMouseOver.Class = "";
            this.WizPageDet2JO.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageDet2JO.TabIndex = 10;
            // 
            // ComboBoxState
            // 
            this.ComboBoxState.DisplayMember = "Text";
            this.ComboBoxState.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboBoxState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxState.FormattingEnabled = true;
            this.ComboBoxState.ItemHeight = 14;
            this.ComboBoxState.Location = new System.Drawing.Point(173, 56);
            this.ComboBoxState.Name = "ComboBoxState";
            this.ComboBoxState.Size = new System.Drawing.Size(144, 20);
            this.ComboBoxState.TabIndex = 1;
            // 
            // CBCountryCode
            // 
            this.CBCountryCode.BackColor = System.Drawing.SystemColors.Window;
            this.CBCountryCode.BackgroundStyle.Class = "TextBoxBorder";
            this.CBCountryCode.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.CBCountryCode.ButtonDropDown.Visible = true;
            this.CBCountryCode.CountryCode = "";
            this.CBCountryCode.DropDownWidth = 200;
            this.CBCountryCode.IdCountry = -1;
            this.CBCountryCode.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.CBCountryCode.Location = new System.Drawing.Point(173, 27);
            this.CBCountryCode.Name = "CBCountryCode";
            this.CBCountryCode.Size = new System.Drawing.Size(323, 23);
            this.CBCountryCode.TabIndex = 0;
            this.CBCountryCode.SelectedIndexChanged += new System.EventHandler(this.CBCountryCode_SelectedIndexChanged);
            // 
            // TextBoxCountry
            // 
            this.TextBoxCountry.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxCountry.Location = new System.Drawing.Point(187, 176);
            this.TextBoxCountry.MaxLength = 30;
            this.TextBoxCountry.Name = "TextBoxCountry";
            this.TextBoxCountry.Size = new System.Drawing.Size(105, 20);
            this.TextBoxCountry.TabIndex = 26;
            this.TextBoxCountry.Visible = false;
            // 
            // LabelState
            // 
            this.LabelState.Location = new System.Drawing.Point(42, 59);
            this.LabelState.Name = "LabelState";
            this.LabelState.Size = new System.Drawing.Size(125, 13);
            this.LabelState.TabIndex = 23;
            this.LabelState.Text = "LabelState";
            this.LabelState.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelCountry
            // 
            this.LabelCountry.Location = new System.Drawing.Point(47, 180);
            this.LabelCountry.Name = "LabelCountry";
            this.LabelCountry.Size = new System.Drawing.Size(138, 13);
            this.LabelCountry.TabIndex = 24;
            this.LabelCountry.Text = "LabelCountry";
            this.LabelCountry.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.LabelCountry.Visible = false;
            // 
            // LabelCountrCode
            // 
            this.LabelCountrCode.Location = new System.Drawing.Point(36, 34);
            this.LabelCountrCode.Name = "LabelCountrCode";
            this.LabelCountrCode.Size = new System.Drawing.Size(131, 13);
            this.LabelCountrCode.TabIndex = 21;
            this.LabelCountrCode.Text = "LabelCountrCode";
            this.LabelCountrCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelStreet
            // 
            this.LabelStreet.Location = new System.Drawing.Point(42, 111);
            this.LabelStreet.Name = "LabelStreet";
            this.LabelStreet.Size = new System.Drawing.Size(125, 13);
            this.LabelStreet.TabIndex = 19;
            this.LabelStreet.Text = "LabelStreet";
            this.LabelStreet.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelCity
            // 
            this.LabelCity.Location = new System.Drawing.Point(319, 59);
            this.LabelCity.Name = "LabelCity";
            this.LabelCity.Size = new System.Drawing.Size(69, 13);
            this.LabelCity.TabIndex = 11;
            this.LabelCity.Text = "LabelCity";
            this.LabelCity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxPost
            // 
            this.TextBoxPost.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxPost.Location = new System.Drawing.Point(390, 82);
            this.TextBoxPost.MaxLength = 30;
            this.TextBoxPost.Name = "TextBoxPost";
            this.TextBoxPost.Size = new System.Drawing.Size(106, 20);
            this.TextBoxPost.TabIndex = 4;
            // 
            // TextBoxStreet
            // 
            this.TextBoxStreet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxStreet.Location = new System.Drawing.Point(173, 108);
            this.TextBoxStreet.MaxLength = 50;
            this.TextBoxStreet.Name = "TextBoxStreet";
            this.TextBoxStreet.Size = new System.Drawing.Size(323, 20);
            this.TextBoxStreet.TabIndex = 5;
            // 
            // LabelPost
            // 
            this.LabelPost.Location = new System.Drawing.Point(322, 85);
            this.LabelPost.Name = "LabelPost";
            this.LabelPost.Size = new System.Drawing.Size(66, 13);
            this.LabelPost.TabIndex = 12;
            this.LabelPost.Text = "LabelPost";
            this.LabelPost.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxPostCode
            // 
            this.TextBoxPostCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxPostCode.Location = new System.Drawing.Point(173, 82);
            this.TextBoxPostCode.MaxLength = 10;
            this.TextBoxPostCode.Name = "TextBoxPostCode";
            this.TextBoxPostCode.Size = new System.Drawing.Size(143, 20);
            this.TextBoxPostCode.TabIndex = 3;
            // 
            // TextBoxCity
            // 
            this.TextBoxCity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxCity.Location = new System.Drawing.Point(390, 56);
            this.TextBoxCity.MaxLength = 30;
            this.TextBoxCity.Name = "TextBoxCity";
            this.TextBoxCity.Size = new System.Drawing.Size(106, 20);
            this.TextBoxCity.TabIndex = 2;
            // 
            // LabelPostCode
            // 
            this.LabelPostCode.Location = new System.Drawing.Point(42, 85);
            this.LabelPostCode.Name = "LabelPostCode";
            this.LabelPostCode.Size = new System.Drawing.Size(125, 13);
            this.LabelPostCode.TabIndex = 14;
            this.LabelPostCode.Text = "LabelPostCode";
            this.LabelPostCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // WizPageDet3JO
            // 
            this.WizPageDet3JO.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WizPageDet3JO.AntiAlias = false;
            this.WizPageDet3JO.Controls.Add(this.comboMPK1);
            this.WizPageDet3JO.Controls.Add(this.BtnMPK);
            this.WizPageDet3JO.Controls.Add(this.LabelMPK);
            this.WizPageDet3JO.Controls.Add(this.BtnChoseFirm);
            this.WizPageDet3JO.Controls.Add(this.LabelFirmLocalization);
            this.WizPageDet3JO.Controls.Add(this.TBFirmLocalization);
            this.WizPageDet3JO.Controls.Add(this.LabelNip);
            this.WizPageDet3JO.Controls.Add(this.TextBoxNip);
            this.WizPageDet3JO.Controls.Add(this.TextBoxIdExternalSys);
            this.WizPageDet3JO.Controls.Add(this.TextBoxEmail);
            this.WizPageDet3JO.Controls.Add(this.TextBoxRegon);
            this.WizPageDet3JO.Controls.Add(this.LabelPhone);
            this.WizPageDet3JO.Controls.Add(this.TextBoxFax);
            this.WizPageDet3JO.Controls.Add(this.LabelRegon);
            this.WizPageDet3JO.Controls.Add(this.TextBoxPhone);
            this.WizPageDet3JO.Controls.Add(this.LabelIdExternalSys);
            this.WizPageDet3JO.Controls.Add(this.LabelEmail);
            this.WizPageDet3JO.Controls.Add(this.LabelUrl);
            this.WizPageDet3JO.Controls.Add(this.LabelFax);
            this.WizPageDet3JO.Controls.Add(this.TextBoxUrl);
            this.WizPageDet3JO.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.Auto;
            this.WizPageDet3JO.Location = new System.Drawing.Point(7, 72);
            this.WizPageDet3JO.Name = "WizPageDet3JO";
            this.WizPageDet3JO.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.Auto;
            this.WizPageDet3JO.PageDescription = "< Wizard step description >";
            this.WizPageDet3JO.PageTitle = "< Wizard step title >";
            this.WizPageDet3JO.Size = new System.Drawing.Size(550, 258);
            this.WizPageDet3JO.Style.Class = "";
            this.WizPageDet3JO.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageDet3JO.StyleMouseDown.Class = "";
            this.WizPageDet3JO.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageDet3JO.StyleMouseOver.Class = "";
            this.WizPageDet3JO.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageDet3JO.TabIndex = 11;
            // 
            // comboMPK1
            // 
            this.comboMPK1.DisplayMember = "Text";
            this.comboMPK1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboMPK1.DropDownHeight = 150;
            this.comboMPK1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboMPK1.DropDownWidth = 300;
            this.comboMPK1.FormattingEnabled = true;
            this.comboMPK1.IntegralHeight = false;
            this.comboMPK1.ItemHeight = 14;
            this.comboMPK1.Location = new System.Drawing.Point(194, 237);
            this.comboMPK1.MaxDropDownItems = 25;
            this.comboMPK1.MPK = null;
            this.comboMPK1.Name = "comboMPK1";
            this.comboMPK1.Size = new System.Drawing.Size(274, 20);
            this.comboMPK1.Sorted = true;
            this.comboMPK1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.comboMPK1.TabIndex = 41;
            // 
            // BtnMPK
            // 
            this.BtnMPK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnMPK.Location = new System.Drawing.Point(471, 236);
            this.BtnMPK.Name = "BtnMPK";
            this.BtnMPK.Size = new System.Drawing.Size(24, 22);
            this.BtnMPK.TabIndex = 40;
            this.BtnMPK.Text = "...";
            this.BtnMPK.UseVisualStyleBackColor = true;
            this.BtnMPK.Click += new System.EventHandler(this.BtnMPK_Click);
            // 
            // LabelMPK
            // 
            this.LabelMPK.BackColor = System.Drawing.Color.Transparent;
            this.LabelMPK.Location = new System.Drawing.Point(66, 239);
            this.LabelMPK.Name = "LabelMPK";
            this.LabelMPK.Size = new System.Drawing.Size(123, 15);
            this.LabelMPK.TabIndex = 39;
            this.LabelMPK.Text = "Centrum kosztów MPK";
            this.LabelMPK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // BtnChoseFirm
            // 
            this.BtnChoseFirm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnChoseFirm.Location = new System.Drawing.Point(471, 183);
            this.BtnChoseFirm.Name = "BtnChoseFirm";
            this.BtnChoseFirm.Size = new System.Drawing.Size(24, 22);
            this.BtnChoseFirm.TabIndex = 24;
            this.BtnChoseFirm.Text = "...";
            this.BtnChoseFirm.UseVisualStyleBackColor = true;
            this.BtnChoseFirm.Click += new System.EventHandler(this.BtnChoseFirm_Click);
            // 
            // LabelFirmLocalization
            // 
            this.LabelFirmLocalization.Location = new System.Drawing.Point(60, 184);
            this.LabelFirmLocalization.Name = "LabelFirmLocalization";
            this.LabelFirmLocalization.Size = new System.Drawing.Size(129, 16);
            this.LabelFirmLocalization.TabIndex = 25;
            this.LabelFirmLocalization.Text = "Obszar dla jednostki";
            this.LabelFirmLocalization.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBFirmLocalization
            // 
            this.TBFirmLocalization.Enabled = false;
            this.TBFirmLocalization.Location = new System.Drawing.Point(194, 184);
            this.TBFirmLocalization.MaxLength = 250;
            this.TBFirmLocalization.Name = "TBFirmLocalization";
            this.TBFirmLocalization.Size = new System.Drawing.Size(273, 20);
            this.TBFirmLocalization.TabIndex = 23;
            // 
            // LabelNip
            // 
            this.LabelNip.Location = new System.Drawing.Point(51, 30);
            this.LabelNip.Name = "LabelNip";
            this.LabelNip.Size = new System.Drawing.Size(138, 13);
            this.LabelNip.TabIndex = 22;
            this.LabelNip.Text = "LabelNip";
            this.LabelNip.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxNip
            // 
            this.TextBoxNip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxNip.Location = new System.Drawing.Point(194, 27);
            this.TextBoxNip.MaxLength = 20;
            this.TextBoxNip.Name = "TextBoxNip";
            this.TextBoxNip.Size = new System.Drawing.Size(300, 20);
            this.TextBoxNip.TabIndex = 0;
            // 
            // TextBoxIdExternalSys
            // 
            this.TextBoxIdExternalSys.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxIdExternalSys.Location = new System.Drawing.Point(194, 210);
            this.TextBoxIdExternalSys.MaxLength = 60;
            this.TextBoxIdExternalSys.Name = "TextBoxIdExternalSys";
            this.TextBoxIdExternalSys.Size = new System.Drawing.Size(300, 20);
            this.TextBoxIdExternalSys.TabIndex = 4;
            // 
            // TextBoxEmail
            // 
            this.TextBoxEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxEmail.Location = new System.Drawing.Point(194, 131);
            this.TextBoxEmail.MaxLength = 60;
            this.TextBoxEmail.Name = "TextBoxEmail";
            this.TextBoxEmail.Size = new System.Drawing.Size(300, 20);
            this.TextBoxEmail.TabIndex = 4;
            // 
            // TextBoxRegon
            // 
            this.TextBoxRegon.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxRegon.Location = new System.Drawing.Point(194, 53);
            this.TextBoxRegon.MaxLength = 20;
            this.TextBoxRegon.Name = "TextBoxRegon";
            this.TextBoxRegon.Size = new System.Drawing.Size(300, 20);
            this.TextBoxRegon.TabIndex = 1;
            // 
            // LabelPhone
            // 
            this.LabelPhone.Location = new System.Drawing.Point(51, 82);
            this.LabelPhone.Name = "LabelPhone";
            this.LabelPhone.Size = new System.Drawing.Size(138, 13);
            this.LabelPhone.TabIndex = 17;
            this.LabelPhone.Text = "LabelPhone";
            this.LabelPhone.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxFax
            // 
            this.TextBoxFax.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxFax.Location = new System.Drawing.Point(194, 105);
            this.TextBoxFax.MaxLength = 15;
            this.TextBoxFax.Name = "TextBoxFax";
            this.TextBoxFax.Size = new System.Drawing.Size(300, 20);
            this.TextBoxFax.TabIndex = 3;
            // 
            // LabelRegon
            // 
            this.LabelRegon.Location = new System.Drawing.Point(51, 56);
            this.LabelRegon.Name = "LabelRegon";
            this.LabelRegon.Size = new System.Drawing.Size(138, 13);
            this.LabelRegon.TabIndex = 12;
            this.LabelRegon.Text = "LabelRegon";
            this.LabelRegon.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxPhone
            // 
            this.TextBoxPhone.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxPhone.Location = new System.Drawing.Point(194, 79);
            this.TextBoxPhone.MaxLength = 15;
            this.TextBoxPhone.Name = "TextBoxPhone";
            this.TextBoxPhone.Size = new System.Drawing.Size(300, 20);
            this.TextBoxPhone.TabIndex = 2;
            // 
            // LabelIdExternalSys
            // 
            this.LabelIdExternalSys.Location = new System.Drawing.Point(51, 213);
            this.LabelIdExternalSys.Name = "LabelIdExternalSys";
            this.LabelIdExternalSys.Size = new System.Drawing.Size(138, 13);
            this.LabelIdExternalSys.TabIndex = 14;
            this.LabelIdExternalSys.Text = "Id systemu zewn.";
            this.LabelIdExternalSys.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelEmail
            // 
            this.LabelEmail.Location = new System.Drawing.Point(51, 134);
            this.LabelEmail.Name = "LabelEmail";
            this.LabelEmail.Size = new System.Drawing.Size(138, 13);
            this.LabelEmail.TabIndex = 14;
            this.LabelEmail.Text = "LabelEmail";
            this.LabelEmail.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelUrl
            // 
            this.LabelUrl.Location = new System.Drawing.Point(51, 160);
            this.LabelUrl.Name = "LabelUrl";
            this.LabelUrl.Size = new System.Drawing.Size(138, 13);
            this.LabelUrl.TabIndex = 15;
            this.LabelUrl.Text = "LabelUrl";
            this.LabelUrl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelFax
            // 
            this.LabelFax.Location = new System.Drawing.Point(51, 108);
            this.LabelFax.Name = "LabelFax";
            this.LabelFax.Size = new System.Drawing.Size(138, 13);
            this.LabelFax.TabIndex = 16;
            this.LabelFax.Text = "LabelFax";
            this.LabelFax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxUrl
            // 
            this.TextBoxUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxUrl.Location = new System.Drawing.Point(194, 157);
            this.TextBoxUrl.MaxLength = 60;
            this.TextBoxUrl.Name = "TextBoxUrl";
            this.TextBoxUrl.Size = new System.Drawing.Size(300, 20);
            this.TextBoxUrl.TabIndex = 5;
            // 
            // WizPageDet4JO
            // 
            this.WizPageDet4JO.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WizPageDet4JO.AntiAlias = false;
            this.WizPageDet4JO.Controls.Add(this.XmlControls);
            this.WizPageDet4JO.Location = new System.Drawing.Point(7, 72);
            this.WizPageDet4JO.Name = "WizPageDet4JO";
            this.WizPageDet4JO.PageDescription = "< Wizard step description >";
            this.WizPageDet4JO.PageTitle = "< Wizard step title >";
            this.WizPageDet4JO.Size = new System.Drawing.Size(550, 258);
            this.WizPageDet4JO.Style.Class = "";
            this.WizPageDet4JO.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageDet4JO.StyleMouseDown.Class = "";
            this.WizPageDet4JO.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageDet4JO.StyleMouseOver.Class = "";
            this.WizPageDet4JO.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageDet4JO.TabIndex = 12;
            // 
            // XmlControls
            // 
            this.XmlControls.Location = new System.Drawing.Point(51, 26);
            this.XmlControls.Name = "XmlControls";
            this.XmlControls.Size = new System.Drawing.Size(455, 217);
            this.XmlControls.TabIndex = 0;
            // 
            // FormWizardJedOrg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(564, 388);
            this.Controls.Add(this.WizardJO);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormWizardJedOrg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Dodaw..";
            this.WizardJO.ResumeLayout(false);
            this.WizdPageWelcomeJO.ResumeLayout(false);
            this.WizdPageWelcomeJO.PerformLayout();
            this.WizdPageMainJO.ResumeLayout(false);
            this.WizdPageMainJO.PerformLayout();
            this.WizPageDet1JO.ResumeLayout(false);
            this.WizPageDet1JO.PerformLayout();
            this.WizPageDet2JO.ResumeLayout(false);
            this.WizPageDet2JO.PerformLayout();
            this.WizPageDet3JO.ResumeLayout(false);
            this.WizPageDet3JO.PerformLayout();
            this.WizPageDet4JO.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Container that Dispose releases; components built with it are disposed along with it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.Wizard WizardJO;
        private DevComponents.DotNetBar.WizardPage WizdPageWelcomeJO;
        private System.Windows.Forms.Label LabelWitamyWizardJO;
        private System.Windows.Forms.Label LabelOpisWizardJO;
        private System.Windows.Forms.Label LabelWizardNext;
        private DevComponents.DotNetBar.WizardPage WizdPageMainJO;
        private DevComponents.DotNetBar.WizardPage WizPageDet1JO;
        private DevComponents.DotNetBar.WizardPage WizPageDet2JO;
        private System.Windows.Forms.TextBox TextBoxNazwaJO;
        private System.Windows.Forms.TextBox TextBoxNameL2;
        private System.Windows.Forms.Label LabelNameL2;
        private System.Windows.Forms.Label LabelNameL1;
        private System.Windows.Forms.TextBox TextBoxNameL1;
        private System.Windows.Forms.Label LabelStreet;
        private System.Windows.Forms.Label LabelCity;
        private System.Windows.Forms.TextBox TextBoxPost;
        private System.Windows.Forms.TextBox TextBoxStreet;
        private System.Windows.Forms.Label LabelPost;
        private System.Windows.Forms.TextBox TextBoxPostCode;
        private System.Windows.Forms.TextBox TextBoxCity;
        private System.Windows.Forms.Label LabelPostCode;
        private DevComponents.DotNetBar.WizardPage WizPageDet3JO;
        private System.Windows.Forms.TextBox TextBoxEmail;
        private System.Windows.Forms.TextBox TextBoxRegon;
        private System.Windows.Forms.Label LabelPhone;
        private System.Windows.Forms.TextBox TextBoxFax;
        private System.Windows.Forms.Label LabelRegon;
        private System.Windows.Forms.TextBox TextBoxPhone;
        private System.Windows.Forms.Label LabelEmail;
        private System.Windows.Forms.Label LabelUrl;
        private System.Windows.Forms.Label LabelFax;
        private System.Windows.Forms.TextBox TextBoxUrl;
        private DevComponents.DotNetBar.WizardPage WizPageDet4JO;
        /// <summary>
        /// Hosts the controls built from the "Editing" schema node; their values become jo.RegInfo.
        /// </summary>
        private Torlafen.CommonComp.XmlControls XmlControls;
        private System.Windows.Forms.Label LabelJednNadrzJO;
        private System.Windows.Forms.Label LabelNazwaJO;
        private System.Windows.Forms.TextBox TextBoxCountry;
        private System.Windows.Forms.Label LabelState;
        private System.Windows.Forms.Label LabelCountry;
        private System.Windows.Forms.Label LabelCountrCode;
        private System.Windows.Forms.Label LabelNip;
        private System.Windows.Forms.TextBox TextBoxNip;
        /// <summary>
        /// Supplies the parent id and the duplicate-name check used by CheckData.
        /// </summary>
        private Torlafen.CommonComp.ComboTreeUnits ComboBoxNadrzJO;
        private CountryCombo CBCountryCode;
        /// <summary>
        /// Items are RegionCacheObj entries added by FillComboBoxRegion; with no selection, IdState
        /// is saved as null.
        /// </summary>
        private DevComponents.DotNetBar.Controls.ComboBoxEx ComboBoxState;
        private System.Windows.Forms.Button BtnChoseFirm;
        private System.Windows.Forms.Label LabelFirmLocalization;
        /// <summary>
        /// Disabled, so the user cannot type here; only BtnChoseFirm_Click writes it, and the saved
        /// area comes from mIdArea.
        /// </summary>
        private System.Windows.Forms.TextBox TBFirmLocalization;
        private System.Windows.Forms.TextBox TextBoxIdExternalSys;
        private System.Windows.Forms.Label LabelIdExternalSys;
        /// <summary>
        /// Its nullable MPK value is stored as IdMPK, or as null when empty.
        /// </summary>
        private Torlafen.CommonComp.ComboMPK comboMPK1;
        private System.Windows.Forms.Button BtnMPK;
        private System.Windows.Forms.Label LabelMPK;
    }
}
