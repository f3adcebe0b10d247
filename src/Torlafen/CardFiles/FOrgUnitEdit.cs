/*
 * Edits one organisational unit record. The constructor builds the controls, loads the parent-unit
 * tree and the MPK list, localizes the texts and tags each menu button with its page. Callers then
 * pass the record id, start page and configuration through the setters; InitContent fills the
 * country list that Load later selects from. Load reads the record with BaseJORead and copies it
 * into the controls, including the registry XML rendered by XmlControls. Save runs CheckData to
 * validate and copy the controls into a BaseJOWrite, commits it, posts an edit notice and closes
 * with OK. mIdArea holds the chosen area across Load, the area buttons and CheckData.
 */
using System;
using System.Data.SqlTypes;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.Kernel.Properties;
using Torlafen.DBTools;
using FentaTo;
using ModTypes = Torlafen.DataTypes.ModTypes;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using System.Xml;
using System.IO;
using Torlafen.Maps;
using Torlafen.BaseForms;
using CardFilesE = Torlafen.DataTypes.CardFiles;
namespace Torlafen.CardFiles
{
	public partial class FOrgUnitEdit : Form,ILocalizable
	{
		/// <summary>
		/// Values 0 to 4 follow the order of tabControl1.Tabs, so casting a value to int gives its
		/// SelectedTabIndex.
		/// </summary>
		public enum EPageEditOrgUnit {TabItMain=0,TabItName,TabItAddres,TabItOtherData,TabItRegInfo}
		/// <summary>
		/// Used to read the record, as IdOwner on save, in the parent-cycle check and in the posted
		/// message.
		/// </summary>
		private int mID;
		private EPageEditOrgUnit mTabNr;
		/// <summary>
		/// Trimmed name as loaded; CheckData skips the duplicate-name check while the edited name
		/// still matches it.
		/// </summary>
		private string mNameJO;
        /// <summary>
        /// -1 means no area. Set by Load, BtnChoseFirm_Click and button1_Click, and saved as SQL
        /// null when negative.
        /// </summary>
        private int mIdArea=-1;
        /// <summary>
        /// Null until SetOrgUnitCfg is called; BtnExternalSysNameChange_Click throws in that case.
        /// </summary>
        private OrgUnitGlobalCfg mOgrUnitGLobalCfg;
		public FOrgUnitEdit()
		{
			InitializeComponent();
			ComboBoxNadrzJO.RefreshTree();
			Localize();
            this.BItemAddres.Tag = EPageEditOrgUnit.TabItAddres;
			this.BItemMain.Tag =EPageEditOrgUnit.TabItMain;
			this.BItemName.Tag = EPageEditOrgUnit.TabItName;
            this.BItemOtherData.Tag = EPageEditOrgUnit.TabItOtherData;
            this.BItemRegInfo.Tag = EPageEditOrgUnit.TabItRegInfo;
            // Runs after Localize, so the plain localized caption is replaced by one that includes
            // the external system name.
            this.LabelIdExternalSys.Text = ExternalSysLabel;
            comboMPK1.RefreshCombo();
		}
		public void InitContent() 
		{
			CBCountryCode.FillCombo();
			// Only a starting choice; Load selects the stored country afterwards.
			CBCountryCode.CountryCode = "PL";
			// Overrides the designer limit of 15 characters.
			TextBoxFax.MaxLength = SqlStmt.CommonNameLen;
			TextBoxPhone.MaxLength = SqlStmt.CommonNameLen;
		}

		public void Localize()
		{
			Text = LC.Localizer["CardFiles.FWizardJOEdit"];
			BItemAddres.Text = LC.Localizer["CardFiles.TabItAddres"];
			BItemMain.Text = LC.Localizer["CardFiles.TabItMain"];
			BItemName.Text = LC.Localizer["CardFiles.TabItName"];
			BItemOtherData.Text = LC.Localizer["CardFiles.TabItOtherData"];
			BItemRegInfo.Text = LC.Localizer["CardFiles.TabItRegInfo"];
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
            this.LabelIdExternalSys.Text = LC.Localizer["CardFiles.LabelIdExternalSys"];
            this.LabelMPK.Text = LC.Localizer["CardFiles.LabelMPK"];
		}
		
		public void SetEditedID(int id)
		{
			mID = id;
		}
		
		public void SetTabNr(EPageEditOrgUnit tabNr)
		{
			mTabNr = tabNr;
		}
        internal void SetOrgUnitCfg(OrgUnitGlobalCfg ogrUnitGLobalCfg)
        {
            mOgrUnitGLobalCfg = ogrUnitGLobalCfg;
        }

		private void FOrgUnitEdit_Load(object sender, EventArgs e)
		{
			// The enum-to-int cast relies on the enum order matching the tab order; exactly one
			// menu button ends up checked.
			tabControl1.SelectedTabIndex = (int)mTabNr;
			BItemAddres.Checked = ((EPageEditOrgUnit) BItemAddres.Tag) == mTabNr;
			BItemMain.Checked = ((EPageEditOrgUnit) BItemMain.Tag) == mTabNr;
			BItemName.Checked = ((EPageEditOrgUnit) BItemName.Tag) == mTabNr;
			BItemOtherData.Checked = ((EPageEditOrgUnit) BItemOtherData.Tag) == mTabNr;
            BItemRegInfo.Checked = ((EPageEditOrgUnit)BItemRegInfo.Tag) == mTabNr;

			// On an SQL error the form stays open with empty fields, and Save would still validate
			// and write whatever the user enters.
			BaseJORead jo = new BaseJORead();
			try
			{
				jo.ReadRecord(mID);
			}
			catch(System.Data.SqlClient.SqlException exc)
			{
				FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Warning, exc);
				TorlafenMessageBox.Show(exc.Message,LC.Localizer["Messages.SqlError"],
					MessageBoxButtons.OK,MessageBoxIconA.Error);
				return;
			}

			TextBoxNameL1.Text = jo.NameL1;
			TextBoxNameL2.Text = jo.NameL2;
			// A null country is passed on as SqlStmt.NullInt.
			CBCountryCode.SelectItem(jo.IdCountry.IsNull ? SqlStmt.NullInt : jo.IdCountry.Value);
            ComboBoxState.Text = jo.State;
			TextBoxCity.Text = jo.City;
			TextBoxPostCode.Text = jo.PostCode;
			TextBoxPost.Text = jo.Post;
			TextBoxStreet.Text = jo.Street;
			TextBoxNip.Text = jo.Nip;
			TextBoxRegon.Text = jo.Regon;
			TextBoxPhone.Text = jo.Phone;
			TextBoxFax.Text = jo.Fax;
			TextBoxEmail.Text = jo.Email;
			TextBoxUrl.Text = jo.Url;
			DaneRegisterInfoXml(jo.RegInfo);
			TextBoxNazwaJO.Text = jo.Name;
			mNameJO = jo.Name.Trim();

			// A unit without a parent is the top unit: its parent choice is locked, which also
			// makes CheckData skip the cycle check, and only then can the external system name be
			// changed.
			if (jo.IdOwnerParent.IsNull)
			{
				this.ComboBoxNadrzJO.SelectedUnitId = -1;
				this.ComboBoxNadrzJO.Enabled = false;

                this.BtnExternalSysNameChange.Visible = true;
            }
			else
			{
				this.ComboBoxNadrzJO.SelectItem(jo.IdOwnerParent);

                this.BtnExternalSysNameChange.Visible = false;
            }
			
			mIdArea = jo.IdArea.IsNull ? -1 : jo.IdArea.Value;
			if(mIdArea==-1)
			{
				this.TBFirmLocalization.Text = "";	
			}
			else
			{
                this.TBFirmLocalization.Text = MapTools.GetArea(mIdArea);
            }

            this.TextBoxIdExternalSys.Text = jo.IdExternalSys;

            this.comboMPK1.MPK = jo.IdMPK.IsNull ? new int?() : jo.IdMPK.Value;
		}


		/// <summary>
		/// The control layout comes from the RegInfo resource schema (root XMLCtrls). Unparsable
		/// data rebuilds empty controls from the "Editing" node and returns. A missing RegInfo root
		/// throws IOException. With an id attribute, the matching "Editing" node rebuilds the
		/// controls; without one, the current controls are kept and only values are set.
		/// </summary>
		private void DaneRegisterInfoXml(string xml)
		{
		  
			XmlNode schemaRoot=null;
            XmlDocument schema = new XmlDocument();
            schema.LoadXml(Resources.RegInfo);
            schemaRoot = schema["XMLCtrls"];

			XmlDocument doc = new XmlDocument();
			// Keeps the parser from fetching external DTDs or entities referenced by the stored
			// XML.
			doc.XmlResolver = null;
			XmlNode Root;
			try
			{
				doc.LoadXml(xml);
			}
			catch(Exception)
			{
				//plik z danymi o regionie mógł być przypadkowo uszkozony, 
				//wiec wystawiamy edycje bez danych
				XmlNode schNodeEdit = this.XmlControls.FindNodeinSchema(schemaRoot,"Editing");
				if(schNodeEdit==null)
				{
					throw new IOException("Nie znaleziono schematu.");
				}
				this.XmlControls.DeleteAllCtrls();
				this.XmlControls.InitializeCtrlsFromXML(schNodeEdit);
				return;
			}
		  
			Root = doc["RegInfo"];
			if(Root==null)
			{
				throw new IOException("Invalid xml file: \""+xml+"\". Root node must be 'RegistryInfo'.");
			}

			if(Root.Attributes["id"]!=null && schemaRoot!=null)
			{
				string id = Root.Attributes["id"].Value;
				XmlNode schNodeEdit = this.XmlControls.FindNodeinSchema(schemaRoot,"Editing",id);
				if(schNodeEdit==null)
				{
					throw new IOException("Nie znaleziono schematu.");
				}
				this.XmlControls.DeleteAllCtrls();
				this.XmlControls.InitializeCtrlsFromXML(schNodeEdit);
			}
			// Fills values into whichever control set is present at this point.
			this.XmlControls.SetCtrlsValuesFromXML(Root);
		}
		
		private void saveCancelLogo1_ClickSave(object sender, EventArgs e)
		{
			BaseJOWrite jo = new BaseJOWrite();
			// CheckData both validates and fills jo; on false it has already shown a warning and
			// the dialog stays open.
			if (CheckData(ref jo))
			{
				jo.ModRecordOwnerAndStamp();
				// Notifies other clients that this OrgUnit card, identified by mID, was edited.
				AGS.CliConn.PostMsg(
					new Shared.Communication3.MSG_CardFileMsgPacket(CardFilesE.OrgUnit,
															  ModTypes.Edit,
															  mID,
															  AGS.ApplicationToken),
					typeof(Shared.Communication3.MSG_CardFileMsgReply));
				this.DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void BItem_Click(object sender, EventArgs e)
		{
			DevComponents.DotNetBar.ButtonItem bItem = sender as DevComponents.DotNetBar.ButtonItem;
			// Tag holds the EPageEditOrgUnit value set in the constructor.
			tabControl1.SelectedTabIndex = (int)bItem.Tag;
		}
		
		/// <summary>
		/// Checks run in a fixed order and return at the first failure: name, first-language name,
		/// parent cycle (only when the parent choice is enabled), then name uniqueness. Fields are
		/// copied into jo only after every check passes.
		/// </summary>
		private bool CheckData(ref BaseJOWrite jo)
		{
			// Elementy wymagane
			if (TextBoxNazwaJO.Text.Length<=0)
			{
				TorlafenMessageBox.Show(LC.Localizer["Messages.msgErrNameJO"], LC.Localizer["Messages.Warning"],
					MessageBoxButtons.OK,MessageBoxIconA.Warning);
				return false;
			}
			if (TextBoxNameL1.Text.Length<=0)
			{
				TorlafenMessageBox.Show(LC.Localizer["Messages.msgErrNameL1JO"], LC.Localizer["Messages.Warning"],
					MessageBoxButtons.OK,MessageBoxIconA.Warning);
				return false;
			}

			// Any id of zero or less, such as the -1 set when there is no parent, becomes SQL
			// null.
			jo.IdOwnerParent = (ComboBoxNadrzJO.SelectedUnitId > 0) ? 
				new SqlInt32(ComboBoxNadrzJO.SelectedUnitId) : SqlInt32.Null;

			if (ComboBoxNadrzJO.Enabled == true) //jeżeli nie jest zablokowany wybór jednostki nadrzędnej (1 tylko jed w systemie -
												 //ma zablokowany wybór jednostki nadrzędnej)
			{
				if (ComboBoxNadrzJO.CorrectParent(ComboBoxNadrzJO.SelectedNode,mID) == false) // a OrgUnit can not be moved under one of its chaildren
				{
					TorlafenMessageBox.Show(LC.Localizer["Messages.msgErrParentJO"], LC.Localizer["Messages.Warning"],
						MessageBoxButtons.OK,MessageBoxIconA.Warning);
					return false;
				}

			}
			// The comparison trims but NameExist receives the raw text. For example, a loaded
			// "Sales" edited to "Sales " compares equal, so no lookup is made.
			if ( (mNameJO!=TextBoxNazwaJO.Text.Trim()) && (ComboBoxNadrzJO.NameExist(TextBoxNazwaJO.Text)==true) )
			{
				TorlafenMessageBox.Show(LC.Localizer["Messages.msgErrNameExistJO"], LC.Localizer["Messages.Warning"],
					MessageBoxButtons.OK,MessageBoxIconA.Warning);
				return false;
			}

			jo.IdOwner = mID;	
			jo.Name = TextBoxNazwaJO.Text;
			jo.NameL1 = TextBoxNameL1.Text;
			jo.NameL2 = TextBoxNameL2.Text;
			jo.IdCountry = CBCountryCode.IdCountry > 0 ? new SqlInt32(CBCountryCode.IdCountry) : SqlInt32.Null;
			// Reads the region's Index from the selected cache object; with nothing selected, the
			// state is saved as null.
			jo.IdState = (ComboBoxState.SelectedIndex >= 0) ?
				new SqlInt32(((RegionCacheObj)ComboBoxState.SelectedItem).Index) : SqlInt32.Null;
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
			jo.RegInfo = this.XmlControls.GetCtrlsValuesToXML("RegInfo");
		    jo.IdArea=this.mIdArea<0 ? SqlInt32.Null : new SqlInt32(this.mIdArea);
		
            jo.IdExternalSys = this.TextBoxIdExternalSys.Text;

            jo.IdMPK = this.comboMPK1.MPK.HasValue ? new SqlInt32(this.comboMPK1.MPK.Value) : SqlInt32.Null;

			return true;
		}

		private void saveCancelLogo1_ClickHelp(object sender, EventArgs e)
		{
			AGS.ShowHelp(this, "FOrgUnitEdit");
		}

        /// <summary>
        /// Clearing first means a negative id or a missing cache leaves the list empty. Only
        /// regions of the given country are added, and none is preselected.
        /// </summary>
        private void FillComboBoxRegion(int idCountry)
        {
            ComboBoxState.Items.Clear();
            if (idCountry < 0)
                return;

            RegionsCache objCache = AGS.CacheMgr.GetCache(CardFilesE.RegionCache) as RegionsCache;
            if (objCache == null) return;
            foreach (RegionCacheObj o in objCache.Items)
            {
                if (o.IdCountry == idCountry)
                {
                    ComboBoxState.Items.Add(o);
                }
            }
            ComboBoxState.SelectedIndex = -1;
        }

        private void CBCountryCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores changes to no selection, which would otherwise empty the region list.
            if (CBCountryCode.SelectedIndex < 0)
                return;
            FillComboBoxRegion(CBCountryCode.IdCountry);                         
        }

        private void BtnChoseFirm_Click(object sender, EventArgs e)
        {
            int oldIdarea = this.mIdArea;
            FChoiceArea formChoice = new FChoiceArea(false);
            if (formChoice.ShowDialog() == DialogResult.OK)
            {
                // No area chosen maps to -1; the text box changes only when the id differs from
                // before.
                this.mIdArea = formChoice.Area == null ? -1 : formChoice.Area.IdArea.Value;
                if (this.mIdArea != oldIdarea)
                {
                    if (this.mIdArea == -1)
                    {
                        this.TBFirmLocalization.Text = "";
                    }
                    else
                    {
                        // For example, Name "North ", Info "zone " and id 7 give "North; zone;
                        // ID:7".
                        this.TBFirmLocalization.Text = string.Format("{0}; {1}; ID:{2}", formChoice.Area.Name.Trim(), formChoice.Area.Info.Trim(), formChoice.Area.IdArea.Value);
                    }
                }
            }

            formChoice = null;
            GC.Collect();
        }

        /// <summary>
        /// Clears the area, so CheckData saves it as null.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.mIdArea = -1;
            this.TBFirmLocalization.Text = "";	
        }

        private void BtnExternalSysNameChange_Click(object sender, EventArgs e)
        {
            FExternalSystemName frm = new FExternalSystemName();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                if (this.mOgrUnitGLobalCfg == null)
                {
                    // SetOrgUnitCfg must have been called before this button is used.
                    throw new Exception("Nie zainicjalizowano konfiguracji.");
                }
                this.mOgrUnitGLobalCfg.SaveCfg(frm.ExternalSysName);

                // Rebuilds the caption so it shows the newly saved system name.
                this.LabelIdExternalSys.Text = ExternalSysLabel;
            }
           
        }

        public string ExternalSysLabel
        {
            get
            {
                // Trim drops the trailing space when the system name is empty, e.g. "Id " becomes
                // "Id".
                return string.Format("{0} {1}",LC.Localizer["CardFiles.LabelIdExternalSys"],AGS.ExternalSystemName).Trim();
            }
        }

        private void BtnMPK_Click(object sender, EventArgs e)
        {
            MPKHelper mpkHelper = new MPKHelper();
            mpkHelper.DictionaryTitle = LC.Localizer["CardFiles.BMnuMPK"];
            mpkHelper.ListTitle = LC.Localizer["CardFiles.MPKList"];
            mpkHelper.Column1Value = LC.Localizer["Common.Value"];

            mpkHelper.CharacterCasing = CharacterCasing.Normal;

            FormDict formDict = new FormDict();
            formDict.InitializeHelper(mpkHelper);
           
            // On OK the list is reloaded so newly added entries exist, then the dictionary's last
            // value is placed in the combo text.
            if (formDict.ShowDialog() == DialogResult.OK)
            {
                this.comboMPK1.RefreshCombo();
                this.comboMPK1.Text = formDict.LastValue;
            }
        }
	}
}
