/*
 * Displays organization units as a tree on the left and a read-only detail card on the right, and
 * lets users with the right access add, edit, delete, archive or restore units and export the tree
 * as CSV. Selecting a tree item calls SetContent, which reads the record through BaseJORead, fills
 * the text boxes and the XML-built registry controls, records the archived flag and enables the
 * buttons. ActIndex is the shared selection state: SetContent sets it, ClearContent resets it to
 * -1, and the delete and archive handlers act on it. mAccessGranted stays false until SetGrants
 * runs, and the tree stays empty until InitContent loads it. After each successful change the form
 * posts a card-file message and refreshes the object count sent to ContentNotify listeners.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.Plugins;
using DevComponents.DotNetBar;
using System.Windows.Forms;
using Torlafen.CommonComp.TreeControls;
using Torlafen.LangTools;
using Torlafen.BaseForms;
using System.Xml;


namespace Torlafen.CardFiles
{
	public class FormOrgUnit : CFBaseForm, IFormPlugin, ILocalizable, IFormInitialize
	{
        Plugins.FormInfo mInfo;
        /// <summary>
        /// XMLCtrls root of the embedded RegInfo schema. It is set in InitializeXMLComponent and
        /// searched again by DaneRegisterInfoXml whenever a unit uses a different template id.
        /// </summary>
        XmlNode SchemaRoot;
        /// <summary>
        /// Written only by SetGrants and read by EnableButtons. It decides whether any action
        /// button can be enabled.
        /// </summary>
        bool mAccessGranted;
        /// <summary>
        /// Taken from the current record's Archived flag in SetContent and reset in ClearContent.
        /// It disables editing and chooses between restore and archive in BItemArchive_Click.
        /// </summary>
        bool mIsArchived;
        /// <summary>
        /// Id of a unit that was just added and could not yet be selected in the tree. Null means
        /// no selection is pending.
        /// </summary>
        int? NewOrgUnitId = null;

        System.ComponentModel.IContainer components;

        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private DevComponents.DotNetBar.Bar ToolBar;
        private DevComponents.DotNetBar.ButtonItem BItemAdd;
        private DevComponents.DotNetBar.ButtonItem BItemMod;
        private DevComponents.DotNetBar.ButtonItem BItemDel;
        private DevComponents.DotNetBar.ButtonItem BItemSearch;
        private DevComponents.DotNetBar.ButtonItem BItemHelp;
        private DevComponents.DotNetBar.ExpandableSplitter expandableSplitter1;
        private DevComponents.DotNetBar.PanelEx panelEx2;
        private System.Windows.Forms.Button BtnEditRegInfo;
        private System.Windows.Forms.Button BtnEditNrs;
        private System.Windows.Forms.Button BtnEditAdres;
        private System.Windows.Forms.Button BtnEditNazwaL;
        private BevelLine BevelLineAdres;
        private BevelLine BevelLineDane;
        private BevelLine BevelLineNazwa;
        private System.Windows.Forms.TextBox TextBoxEmail;
        private System.Windows.Forms.TextBox TextBoxState;
        private System.Windows.Forms.TextBox TextBoxCountryCode;
        private System.Windows.Forms.Label LabelNip;
        private System.Windows.Forms.TextBox TextBoxRegon;
        private System.Windows.Forms.Label LabelPhone;
        private System.Windows.Forms.TextBox TextBoxFax;
        private System.Windows.Forms.Label LabelStreet;
        private System.Windows.Forms.TextBox TextBoxNameL2;
        private System.Windows.Forms.Label LabelNameL2;
        private System.Windows.Forms.TextBox TextBoxCountry;
        private System.Windows.Forms.Label LabelRegon;
        private System.Windows.Forms.TextBox TextBoxPhone;
        private System.Windows.Forms.Label LabelEmail;
        private System.Windows.Forms.Label LabelCity;
        private System.Windows.Forms.TextBox TextBoxPost;
        private System.Windows.Forms.Label LabelNameL1;
        private System.Windows.Forms.TextBox TextBoxStreet;
        private System.Windows.Forms.Label LabelState;
        private System.Windows.Forms.Label LabelPost;
        private System.Windows.Forms.Label LabelUrl;
        private System.Windows.Forms.Label LabelCountrCode;
        private System.Windows.Forms.TextBox TextBoxPostCode;
        private System.Windows.Forms.TextBox TextBoxCity;
        private System.Windows.Forms.Label LabelCountry;
        private System.Windows.Forms.Label LabelFax;
        private System.Windows.Forms.Label LabelPostCode;
        private System.Windows.Forms.TextBox TextBoxNameL1;
        private System.Windows.Forms.TextBox TextBoxUrl;
        private System.Windows.Forms.TextBox TextBoxNip;
        private Torlafen.CommonComp.XmlControls CtrlFactory;
        private FilteredOrganizationUnitsTreeView AdvTreeJO;
        private DevComponents.DotNetBar.ButtonItem BItemArchive;
        private DevComponents.DotNetBar.ButtonItem BItemArchived;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox TextBoxArea;
        private DevComponents.DotNetBar.LabelItem labelItem1;
        private DevComponents.DotNetBar.ButtonItem BItemCSV;
        private System.Windows.Forms.Label LabelExteranlSys;
        private System.Windows.Forms.TextBox TextBoxIDExternal;
        private System.Windows.Forms.Label LabelMPK;
        private System.Windows.Forms.TextBox TextBoxMPK;

        /// <summary>
        /// One instance per form. It is loaded once in InitContent and passed by reference to every
        /// edit dialog opened from ShowModForm.
        /// </summary>
        private OrgUnitGlobalCfg OgrUnitGLobalCfg = new OrgUnitGlobalCfg();

		public FormOrgUnit()
		{
			// The designer controls, including CtrlFactory, must exist before
			// InitializeXMLComponent builds registry controls inside CtrlFactory.
			InitializeComponent();
            // This runs inside the constructor, so a missing or malformed RegInfo schema makes the
            // form itself fail to construct.
            InitializeXMLComponent();
            // Besides colours, this replaces the Empty16 placeholder icons that the designer
            // assigns to every toolbar item.
            ChangeColors();
            // Replaces the designer's placeholder label texts such as "LabelNip" with localized
            // strings.
            Localize();
            this.DoubleBuffered = true;

            // These int tags replace the designer's string tags because ButtonsEdit_Click unboxes
            // Tag straight to int. They must come after InitializeComponent, or the designer would
            // write its strings back. Each value is passed to FOrgUnitEdit.EPageEditOrgUnit as the
            // tab to open. 0 is used by the toolbar Modify button.
            BtnEditRegInfo.Tag = 4;
            BtnEditNrs.Tag = 3;
            BtnEditAdres.Tag = 2;
            BtnEditNazwaL.Tag = 1;

			// mAccessGranted is still false here, so every action, including Add, starts disabled
			// until SetGrants and then a selection enable them.
			EnableButtons(false);
		}

		/// <summary>
		/// Reads every caption, section header and tooltip from LC.Localizer by key. The
		/// external-system label set here is later rebuilt with the system name appended by
		/// InitContent and SetContent.
		/// </summary>
		public void Localize()
		{
			LabelNameL1.Text = LC.Localizer["CardFiles.LabelNameL1"];
			LabelNameL2.Text = LC.Localizer["CardFiles.LabelNameL2"];
			LabelCountrCode.Text = LC.Localizer["CardFiles.LabelCountrCode"];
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
			LabelExteranlSys.Text = LC.Localizer["CardFiles.LabelIdExternalSys"];
			LabelMPK.Text = LC.Localizer["CardFiles.LabelMPK"];

			BevelLineNazwa.Text = LC.Localizer["CardFiles.BevelLineNazwa"];
			BevelLineAdres.Text = LC.Localizer["CardFiles.BevelLineAdres"];
			BevelLineDane.Text = LC.Localizer["CardFiles.BevelLineDane"];

			AddHint(BItemAdd, LC.Localizer["CardFiles.AddTitle"], "", LC.Localizer["CardFiles.AddOrgUnitHint"]);
			AddHint(BItemDel, LC.Localizer["CardFiles.DelTitle"], "", LC.Localizer["CardFiles.DelOrgUnitHint"]);
			AddHint(BItemMod, LC.Localizer["CardFiles.ModTitle"], "", LC.Localizer["CardFiles.ModOrgUnitHint"]);
			AddHint(BItemSearch, LC.Localizer["CardFiles.SearchTitle"], "", LC.Localizer["CardFiles.SearchOrgUnitHint"]);
			AddHint(BItemHelp, LC.Localizer["CardFiles.HelpTitle"], "", LC.Localizer["CardFiles.HelpHint"]);

			AddHint(BtnEditNazwaL, LC.Localizer["CardFiles.ModTitle"], "", LC.Localizer["CardFiles.BtnEditNazwaLHint"]);
			AddHint(BtnEditAdres, LC.Localizer["CardFiles.ModTitle"], "", LC.Localizer["CardFiles.BtnEditAdresHint"]);
			AddHint(BtnEditNrs, LC.Localizer["CardFiles.ModTitle"], "", LC.Localizer["CardFiles.BtnEditNrsHint"]);
			AddHint(BtnEditRegInfo, LC.Localizer["CardFiles.ModTitle"], "", LC.Localizer["CardFiles.BtnEditRegInfoHint"]);

			AddHint(BItemArchive, LC.Localizer["CardFiles.ArchiveTitle"], "", LC.Localizer["CardFiles.ArchiveOrgUnitHint"]);
			AddHint(BItemArchived, LC.Localizer["CardFiles.ArchivedTitle"], "", LC.Localizer["CardFiles.ShowArchivedOrgUnitHint"]);

            // The same key supplies both the tooltip title and its body text.
            AddHint(BItemCSV, LC.Localizer["StdReports.BItemCsvTitle"], "", LC.Localizer["StdReports.BItemCsvTitle"]);
		}
	
		#region IFormPlugin Members
	
		public FormInfo Info
		{
			set{mInfo = value;}
			get{return mInfo;}
		}

		public System.Drawing.Icon FormIcon { get { return null; } }

		public System.Collections.Generic.Dictionary<EFormImage, System.Drawing.Image> FormImages
		{
			get{return null;}
		}
		#endregion

        /// <summary>
        /// Loads the global org-unit config before the tree fills, since ShowModForm hands that
        /// same instance to the edit dialog.
        /// </summary>
        public bool InitContent()
		{
            OgrUnitGLobalCfg.LoadCfg();

            // Trim drops the trailing space when ExternalSystemName is empty.
            LabelExteranlSys.Text = string.Format("{0} {1}", LC.Localizer["CardFiles.LabelIdExternalSys"], AGS.ExternalSystemName).Trim();

            // StartRefresh follows Initialize, so ItemsCount read a few lines below reflects
            // whatever the tree has loaded by then.
            AdvTreeJO.Initialize(0);
            AdvTreeJO.StartRefresh();
            // This overrides the designer's true, so archived units are only shown through the
            // BItemArchived toggle.
            AdvTreeJO.UserCanDisplayArchivedItems = false;
            // The handler is attached in code rather than in the designer. The deferred selection
            // after Add depends on it.
            AdvTreeJO.OrganizationUnitAdded += AdvTreeJO_OrganizationUnitAdded;

            SetObjectsCount(AdvTreeJO.ItemsCount);
            // An empty tree disables export. BItemCSV_Click checks the count again.
            BItemCSV.Enabled = AdvTreeJO.ItemsCount > 0;

            return true;
		}

		/// <summary>
		/// Loads one unit by id into the detail panel. ActIndex changes only after ReadRecord
		/// succeeds. On an SQL error the panel is cleared, which sets ActIndex to -1, and listeners
		/// get Failure instead of Normal.
		/// </summary>
		public void SetContent(int index)
		{
			BaseJORead BJ = new BaseJORead();

			try
			{
				// ActIndex has not changed yet, so the Loading notice carries the previously shown
				// id.
				if( ContentNotify != null )
					ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.Loading, ObjectCount));
				// Only SqlException is handled below. Any other exception from ReadRecord leaves
				// the method, and ActIndex keeps the old id.
				BJ.ReadRecord(index);
				ActIndex = index;
			}
			catch(System.Data.SqlClient.SqlException SqlExp)
			{
				FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, SqlExp);
				TorlafenMessageBox.Show(SqlExp.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);

				ClearContent();

				if( ContentNotify != null )
					ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.Failure, ObjectCount));

				return;
			}


			// The fields are filled only after the read succeeded, because the catch block returns
			// early.
			TextBoxNameL1.Text = BJ.NameL1;
			TextBoxNameL2.Text = BJ.NameL2;
			TextBoxCountryCode.Text = BJ.CountryCode;
			TextBoxCountry.Text = BJ.Country;
			TextBoxState.Text = BJ.State;
			TextBoxCity.Text = BJ.City;
			TextBoxPostCode.Text = BJ.PostCode;
			TextBoxPost.Text = BJ.Post;
			TextBoxStreet.Text = BJ.Street;
			TextBoxNip.Text = BJ.Nip;
			TextBoxRegon.Text = BJ.Regon;
			TextBoxPhone.Text = BJ.Phone;
			TextBoxFax.Text = BJ.Fax;
			TextBoxEmail.Text = BJ.Email;
			TextBoxUrl.Text = BJ.Url;
            TextBoxIDExternal.Text = BJ.IdExternalSys;
            // Rebuilt on every selection in the same way as in InitContent, so the label follows
            // the current AGS.ExternalSystemName.
            LabelExteranlSys.Text = string.Format("{0} {1}", LC.Localizer["CardFiles.LabelIdExternalSys"], AGS.ExternalSystemName).Trim();

            // -1 stands for "no area", so a database NULL shows an empty box instead of calling
            // MapTools.GetArea.
            int nIdArea = BJ.IdArea.IsNull ? -1 : BJ.IdArea.Value;
            if (nIdArea == -1)
                TextBoxArea.Text = "";
            else
                TextBoxArea.Text = MapTools.GetArea(nIdArea);

            // A null cost-centre id gives an empty box. Otherwise the name is looked up through
            // AGS.GetMPKName.
            TextBoxMPK.Text = !BJ.IdMPK.IsNull ? AGS.GetMPKName(BJ.IdMPK.Value) : "";

			// The registry XML is handled last among the fields, since it may rebuild the controls
			// inside CtrlFactory before their values are set.
			DaneRegisterInfoXml( BJ.RegInfo );

			// Listeners hear Normal before the archived flag and the button states below are
			// updated.
			if( ContentNotify != null )
				ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.Normal, ObjectCount));

            // mIsArchived has to be set before EnableButtons(true) below, because Modify, Delete
            // and the edit buttons are gated on it. The archive button icon switches between
            // restore and archive accordingly.
            if (!BJ.Archived.IsNull && BJ.Archived.Value == 1)
            {
                BItemArchive.Image = Torlafen.ResData.Properties.Resources.FromArchive16;
                mIsArchived = true;
            }
            else
            {
                BItemArchive.Image = Torlafen.ResData.Properties.Resources.ToArchive16;
                mIsArchived = false;
            }

            EnableButtons(true);
		}
        
		/// <summary>
		/// Resets the panel to "nothing selected". ActIndex -1 makes the delete and archive
		/// handlers return early, and listeners receive a Clear notification.
		/// </summary>
		private void ClearContent()
		{
			TextBoxNameL1.Clear();
			TextBoxNameL2.Clear();
			TextBoxCountryCode.Clear();
			TextBoxCountry.Clear();
			TextBoxState.Clear();
			TextBoxCity.Clear();
			TextBoxPostCode.Clear();
			TextBoxPost.Clear();
			TextBoxStreet.Clear();
			TextBoxNip.Clear();
			TextBoxRegon.Clear();
			TextBoxPhone.Clear();
			TextBoxFax.Clear();
			TextBoxEmail.Clear();
			TextBoxUrl.Clear();
			TextBoxIDExternal.Clear();
            TextBoxMPK.Clear();

			// The XML-built registry controls are cleared through CtrlFactory, together with the
			// fixed text boxes above.
			CtrlFactory.ClearTexts();

            // From here on, BItemDel_Click and BItemArchive_Click return at once until a unit is
            // selected again.
            ActIndex = -1;
            mIsArchived = false;
			EnableButtons(false);

			if( ContentNotify != null )
				ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.Clear, ObjectCount));
		}

        /// <summary>
        /// Fills the extra-registry controls from a unit's RegInfo XML. If the text does not parse,
        /// the controls are rebuilt from the default "Reading" template and the values are left
        /// empty. If the root is not RegInfo, nothing is changed and the previous unit's values
        /// stay visible.
        /// </summary>
        private void DaneRegisterInfoXml(string xml)
		{
			// Each call parses the stored string into a fresh document. Only CtrlFactory's
			// controls carry state between units.
			XmlDocument doc = new XmlDocument();
			// With a null resolver, no external DTDs or entities are fetched while the stored XML
			// is parsed.
			doc.XmlResolver = null;
			try
			{
                doc.LoadXml(xml);
			}
			catch(Exception exp)
			{
				FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, exp);
								
				// The default template is looked up without a template id, the same lookup
				// InitializeXMLComponent uses at start-up.
				XmlNode RegNew = CtrlFactory.FindNodeinSchema(SchemaRoot, "Reading");
				if (RegNew != null)
				{
					CtrlFactory.DeleteAllCtrls();
					CtrlFactory.InitializeCtrlsFromXML(RegNew);
				}
				else
					FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Warning, "Nie znaleziono schematu 'Reading'");
				return;
			}

			// doc["RegInfo"] matches only a top-level element named RegInfo. Any other root makes
			// the method return without touching the controls.
			XmlNode root = doc["RegInfo"];
			if( root == null )
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Warning, "Invalid xml file: \"{0}\". Root node must be 'RegistryInfo'.", xml);
				return;
			}
			
			// Without an id attribute, the template is not switched and the values go into
			// whatever controls are currently built.
			if( root.Attributes["id"] != null )
			{
				var RegTmpType = root.Attributes["id"].Value;
										
				if( SchemaRoot != null )
				{
					// Controls are rebuilt only when the template id changes, so moving between
					// units of the same type keeps the existing controls and only their values are
					// replaced.
					if( CtrlFactory.TmpType != RegTmpType )
					{
						// Example: unit A has id "T1" and unit B has id "T2". Selecting A and then
						// B rebuilds the controls from the T2 template, and selecting A again
						// rebuilds them for T1.
						XmlNode RegNew = CtrlFactory.FindNodeinSchema(SchemaRoot, "Reading", RegTmpType);
						if( RegNew != null )
						{
							CtrlFactory.DeleteAllCtrls();
							CtrlFactory.InitializeCtrlsFromXML(RegNew);
						}
						else
                        { 
							// The method returns without setting values, so the panel still shows
							// the controls and values of the previously displayed unit.
							FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Warning, "Nie znaleziono schematu {0}", RegTmpType);
                            return;
                        }
					}

				}
			}
											
			// Values are set from the RegInfo element itself, after any rebuild, so they match the
			// controls' current template.
			CtrlFactory.SetCtrlsValuesFromXML(root);
		}

		public override void RefreshContent(ERefreshReason reason, RefreshArgs param)
		{
			base.RefreshContent(reason, param);
		}
        
		/// <summary>
		/// Add depends only on rights, because it needs no selection. Archive stays enabled for
		/// archived units so they can be restored. Edit and delete are blocked for archived units.
		/// </summary>
		private void EnableButtons(bool enabled)
		{
			// Example: with access granted and an archived unit selected, Add and Archive are
			// enabled, while Modify, Delete and the four edit buttons are disabled.
			BItemAdd.Enabled = mAccessGranted;
            BItemDel.Enabled = enabled && mAccessGranted && !mIsArchived;
            BItemMod.Enabled = enabled && mAccessGranted && !mIsArchived;
            BItemArchive.Enabled = enabled && mAccessGranted;

            BtnEditRegInfo.Enabled = enabled && mAccessGranted && !mIsArchived;
            BtnEditNrs.Enabled = enabled && mAccessGranted && !mIsArchived;
            BtnEditAdres.Enabled = enabled && mAccessGranted && !mIsArchived;
            BtnEditNazwaL.Enabled = enabled && mAccessGranted && !mIsArchived;
		}
        
		/// <summary>
		/// Builds the extra-registry panel from the embedded RegInfo resource. SchemaRoot is kept
		/// for later template switches in DaneRegisterInfoXml. It throws IOException when the root
		/// is not XMLCtrls or no "Reading" node exists.
		/// </summary>
		private void InitializeXMLComponent()
		{
			XmlDocument doc = new XmlDocument();
            // LoadXml throws an XmlException if the embedded resource is malformed, and the
            // exception escapes to the constructor.
            doc.LoadXml(Torlafen.Kernel.Properties.Resources.RegInfo);
			
			SchemaRoot = doc["XMLCtrls"];

			if( SchemaRoot == null )
				throw new System.IO.IOException("Niepoprawny plik schematu.\n SchematRegInfo: \"" + Torlafen.Kernel.Properties.Resources.RegInfo);

			// With no template id, this picks the template used until a unit's RegInfo names
			// another one.
			XmlNode RegNew = CtrlFactory.FindNodeinSchema(SchemaRoot, "Reading");
			if (RegNew == null)
				throw new System.IO.IOException("Nie znaleziono aktywnego schematu.");
			CtrlFactory.DeleteAllCtrls();
			CtrlFactory.InitializeCtrlsFromXML(RegNew);
		}

		/// <summary>
		/// Opens the edit dialog on the given tab for the tree's selected unit. It reloads the
		/// detail panel only when the dialog returns OK.
		/// </summary>
		private void ShowModForm(int tabNr)
		{
			// The target comes from the tree's selection, not from ActIndex, so a unit that failed
			// to load can still be edited while it is selected.
			ITreeObject jo = AdvTreeJO.SelectedOrganizationUnit;
			if( jo == null )
			{
                TorlafenMessageBox.Show(LC.Localizer["CardFiles.ZaznJednOrg"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return;				
			}

            FOrgUnitEdit form = new FOrgUnitEdit();
            form.InitContent();
            form.SetEditedID(jo.Id);
			// Casting an int to an enum does not check the value. The tag numbers 0 to 4 must
			// therefore match the dialog's EPageEditOrgUnit members.
			form.SetTabNr((FOrgUnitEdit.EPageEditOrgUnit)tabNr);
            form.SetOrgUnitCfg(OgrUnitGLobalCfg);

			if( form.ShowDialog() == DialogResult.OK)
			{
                // The saved unit is read back by its id so the card shows the edited values, and
                // the count is refreshed in case the tree changed.
                SetContent(jo.Id);
                SetObjectsCount(AdvTreeJO.ItemsCount);
			}
		}

		private void ChangeColors()
		{
			// Every read-only field and the tree get colours from AGS.Const instead of the
			// designer's fixed colour.
			TextBoxNameL1.BackColor = AGS.Const.TextBoxBgColor;
			TextBoxNameL2.BackColor = AGS.Const.TextBoxBgColor;
			TextBoxCountryCode.BackColor = AGS.Const.TextBoxBgColor;
			TextBoxCountry.BackColor = AGS.Const.TextBoxBgColor;
			TextBoxState.BackColor = AGS.Const.TextBoxBgColor;
			TextBoxCity.BackColor = AGS.Const.TextBoxBgColor;
			TextBoxPostCode.BackColor = AGS.Const.TextBoxBgColor;
			TextBoxPost.BackColor = AGS.Const.TextBoxBgColor;
			TextBoxStreet.BackColor = AGS.Const.TextBoxBgColor;
			TextBoxNip.BackColor = AGS.Const.TextBoxBgColor;
			TextBoxRegon.BackColor = AGS.Const.TextBoxBgColor;
			TextBoxPhone.BackColor = AGS.Const.TextBoxBgColor;
			TextBoxFax.BackColor = AGS.Const.TextBoxBgColor;
			TextBoxEmail.BackColor = AGS.Const.TextBoxBgColor;
			TextBoxUrl.BackColor = AGS.Const.TextBoxBgColor;
			TextBoxArea.BackColor = AGS.Const.TextBoxBgColor;
			TextBoxIDExternal.BackColor = AGS.Const.TextBoxBgColor;
            TextBoxMPK.BackColor = AGS.Const.TextBoxBgColor;
            AdvTreeJO.BackColor = AGS.Const.ListBgColor;

            BItemAdd.Image = Torlafen.ResData.Properties.Resources.Add16;
            BItemMod.Image = Torlafen.ResData.Properties.Resources.Edit16;
            BItemDel.Image = Torlafen.ResData.Properties.Resources.Delete16;
            BItemSearch.Image = Torlafen.ResData.Properties.Resources.Search16;
            BItemHelp.Image = Torlafen.ResData.Properties.Resources.Info16;
            // This is the start-up icon. SetContent switches it between the archive and restore
            // images for each selected unit.
            BItemArchive.Image = Torlafen.ResData.Properties.Resources.ToArchive16;
            BItemArchived.Image = Torlafen.ResData.Properties.Resources.Archive16;
            BItemCSV.Image = Torlafen.ResData.Properties.Resources.ExportCSV;
		}

		/// <summary>
		/// Only the Administrator, ConfigurationOrgUnits and Maintenance levels can change units.
		/// Every other level gets read-only access, and the method always reports success.
		/// </summary>
		public override bool SetGrants(EUserRightLevel level)
		{
			// Example: Administrator sets mAccessGranted to true, while any level not listed, such
			// as a read-only one, sets it to false. The buttons change only at the next
			// EnableButtons call.
			if( level != EUserRightLevel.Administrator &&
                level != EUserRightLevel.ConfigurationOrgUnits &&
                level != EUserRightLevel.Maintenance )
				mAccessGranted = false;
			else
                mAccessGranted = true;

			return true;
		}

		private void AdvTreeJO_AfterSelect(object sender, TreeObjectEventArgs e)
		{
			// A null selection is ignored, so the card keeps showing the last loaded unit.
			if (e.TreeObject == null)
				return;

			SetContent(e.TreeObject.Id);
		}

        /// <summary>
        /// Completes a deferred selection after Add. When the new unit was not yet in the tree at
        /// dialog close, it is selected once the tree reports it added, and the pending id is then
        /// cleared so later additions are ignored.
        /// </summary>
        /// <summary>Keeps the count of units shown and tells the main window the list changed.</summary>
        private void SetObjectsCount(int count)
        {
            // ObjectCount is kept on the form and also sent with CountChanged, together with the
            // current ActIndex.
            ObjectCount = count;
            if (ContentNotify != null)
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.CountChanged, ObjectCount));
        }

        private void AdvTreeJO_OrganizationUnitAdded(object sender, OrganizationUnitTreeObjectEventArgs e)
        {
            // NewOrgUnitId is checked for null first, so additions that arrive while no selection
            // is pending are ignored.
            if (NewOrgUnitId != null && e.OrganizationUnit.Id == NewOrgUnitId)
            {
                AdvTreeJO.SelectGroup(NewOrgUnitId.Value);
                NewOrgUnitId = null;
            }
        }

		private void addDelModLogo1_ClickAdd(object sender, System.EventArgs e)
		{
            // The wizard is set up with InitContent before ParentOwner is set and the dialog is
            // shown.
            FormWizardJedOrg form = new FormWizardJedOrg();
			form.InitContent();
			// The currently shown unit becomes the proposed parent. With no selection this is -1.
			form.ParentOwner = ActIndex;
            if (form.ShowDialog() == DialogResult.OK)
			{
                // The count is refreshed before the selection attempt, so listeners see the new
                // total even when the selection has to wait.
                SetObjectsCount(AdvTreeJO.ItemsCount);
                // SelectGroup returns false when the tree has not loaded the new unit yet. The id
                // is remembered for AdvTreeJO_OrganizationUnitAdded.
                if (!AdvTreeJO.SelectGroup(form.NewOwner))
                {
                    NewOrgUnitId = form.NewOwner;                    
                }
			}
		}

		private void addDelModLogo1_ClickDel(object sender, System.EventArgs e)
		{
			if (AdvTreeJO.SelectedOrganizationUnit == null)
			{
				TorlafenMessageBox.Show(LC.Localizer["CardFiles.ZaznJednOrg"], LC.Localizer["CardFiles.DelOrgUnit"]);
				return;
			}
			var mess = LC.Localizer["Common.ConfirmDelete"];
			if (TorlafenMessageBox.Show(mess, LC.Localizer["CardFiles.DelOrgUnit"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) == DialogResult.Yes)
			{
				ClearContent();
			}
		}

		private void addDelModLogo1_ClickMod(object sender, System.EventArgs e)
		{
			ShowModForm(0);
		}		

		/// <summary>
		/// Only the four section edit buttons are wired to this handler in the designer, and each
		/// carries the int tab number assigned in the constructor.
		/// </summary>
		private void ButtonsEdit_Click(object sender, System.EventArgs e)
		{
			var ctrlsender = sender as Control;
			
			ShowModForm((int)ctrlsender.Tag);
		}

		/// <summary>
		/// A unit is deleted only when it has no objects, workers, sub-units or FM events, checked
		/// in that order. The first hit shows its own message. A null result ends the action
		/// without a message, and no deletion is attempted.
		/// </summary>
		private void BItemDel_Click(object sender, System.EventArgs e)
		{
			// ActIndex is -1 after ClearContent or a failed load, and then nothing is checked.
			if( ActIndex < 0 )
				return;

            // One BaseJODelete built for the current id serves every dependency check and the
            // final Delete.
            BaseJODelete bj = new BaseJODelete(ActIndex);
            bool? result = bj.HasMObjects();
            if (result == null) return;
            if (result == true)
            {
                TorlafenMessageBox.Show(LC.Localizer["CardFiles.DnAMObjects"], LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Information);
                return;
            }
            result = bj.HasWorkers();
            if (result == null) return;
            if (result == true)
            {
                TorlafenMessageBox.Show(LC.Localizer["CardFiles.DnAWorkers"], LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Information);
                return;
            }
            result = bj.HasSubOwners();
            if (result == null) return;
            if (result == true)
            {
                TorlafenMessageBox.Show(LC.Localizer["CardFiles.DnASubOwners"], LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Information);
                return;
            }
            result = bj.HasFMEvents();
            if (result == null) return;
            if (result == true)
            {
                TorlafenMessageBox.Show(LC.Localizer["CardFiles.DnAFMEvents"], LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Information);
                return;
            }
			// This confirmation appears only after all four checks return false.
			if (TorlafenMessageBox.Show(LC.Localizer["CardFiles.ConfirmDeleteOwner"], LC.Localizer["Messages.Question"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) == DialogResult.Yes)
            {
                // When Delete returns false, no message is posted and the card still shows the
                // unit.
                if (bj.Delete())
                {
                    // Other clients are notified only after the database delete succeeds, using
                    // the id still held in ActIndex. ClearContent comes afterwards because it
                    // resets ActIndex to -1.
                    AGS.CliConn.PostMsg(new Shared.Communication3.MSG_CardFileMsgPacket(DataTypes.CardFiles.TypeJedOrg, ModTypes.Delete, ActIndex, AGS.ApplicationToken), typeof(Shared.Communication3.MSG_CardFileMsgReply));
                    ClearContent();
                    SetObjectsCount(AdvTreeJO.ItemsCount);
                }
            }
		}

        /// <summary>
        /// Toggling archived visibility rebuilds the tree, so the current selection is dropped and
        /// the count refreshed.
        /// </summary>
        private void BItemArchived_Click(object sender, EventArgs e)
        {
            // BItemArchived has AutoCheckOnClick, so its checked state flips along with
            // ShowArchived. Both start as false and unchecked.
            AdvTreeJO.ShowArchived = !AdvTreeJO.ShowArchived;
            ClearContent();
            SetObjectsCount(AdvTreeJO.ItemsCount);
        }

        /// <summary>
        /// The same button restores or archives depending on mIsArchived. Archiving checks only
        /// active dependants, unlike delete, and a null check result aborts without a message. Both
        /// paths broadcast Modify rather than Delete, since the record still exists.
        /// </summary>
        private void BItemArchive_Click(object sender, EventArgs e)
        {
            if (ActIndex < 0)
                return;

            // Restore and Archive both go through the same BaseJODelete instance that the
            // dependency checks use.
            BaseJODelete bj = new BaseJODelete(ActIndex);
            
            if (mIsArchived)
            {
                if (TorlafenMessageBox.Show(LC.Localizer["CardFiles.ConfirmRestoreOwner"], LC.Localizer["Messages.Question"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) == DialogResult.Yes)
                {
                    if (bj.Restore())
                    {
                        AGS.CliConn.PostMsg(new Shared.Communication3.MSG_CardFileMsgPacket(DataTypes.CardFiles.TypeJedOrg, ModTypes.Modify, ActIndex, AGS.ApplicationToken), typeof(Shared.Communication3.MSG_CardFileMsgReply));
                        // The panel is cleared because the unit's archived state, and possibly its
                        // visibility in the tree, have changed.
                        ClearContent();
                        SetObjectsCount(AdvTreeJO.ItemsCount);
                    }
                }
            }
            else
            {
                // FM events are not checked here, unlike in BItemDel_Click. A unit with events but
                // no active objects, workers or sub-units can still be archived.
                bool? result = bj.HasActivMObjects();
                if (result == null) return;
                if (result == true)
                {
                    TorlafenMessageBox.Show(LC.Localizer["CardFiles.AnAMObjects"], LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Information);
                    return;
                }
                result = bj.HasActivWorkers();
                if (result == null) return;
                if (result == true)
                {
                    TorlafenMessageBox.Show(LC.Localizer["CardFiles.AnAWorkers"], LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Information);
                    return;
                }
                result = bj.HasActivSubOwners();
                if (result == null) return;
                if (result == true)
                {
                    TorlafenMessageBox.Show(LC.Localizer["CardFiles.AnASubOwners"], LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Information);
                    return;
                }
                if (TorlafenMessageBox.Show(LC.Localizer["CardFiles.ConfirmArchiveOwner"], LC.Localizer["Messages.Question"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) == DialogResult.Yes)
                {
                    // On failure nothing is posted or cleared, and the card keeps showing the
                    // unit.
                    if (bj.Archive())
                    {
                        AGS.CliConn.PostMsg(new Shared.Communication3.MSG_CardFileMsgPacket(DataTypes.CardFiles.TypeJedOrg, ModTypes.Modify, ActIndex, AGS.ApplicationToken), typeof(Shared.Communication3.MSG_CardFileMsgReply));
                        ClearContent();
                        SetObjectsCount(AdvTreeJO.ItemsCount);
                    }
                }
            }
        }

		private void BItemHelp_Click(object sender, System.EventArgs e)
		{
            AGS.ShowHelp(this,"FormOrgUnit");
		}

        /// <summary>
        /// Exports the tree levels as CSV in UTF-16 (Encoding.Unicode writes a byte-order mark).
        /// Write errors are only logged, and the user gets no message.
        /// </summary>
        private void BItemCSV_Click(object sender, EventArgs e)
        {
            // This guard repeats the Enabled check made in InitContent, because the count may have
            // changed since then.
            if (AdvTreeJO.ItemsCount <= 0) return;

            // The tree data is gathered before the dialog opens, so a cancelled dialog still reads
            // the levels once.
            IEnumerable<TreeObjectLevel> data = AdvTreeJO.GetObjectLevels();

            var saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "CSV | *.csv";

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    var CSV = TreeObjectLevel.BuildCSV(data);

                    // WriteAllText replaces an existing file at the chosen path. BuildCSV runs
                    // inside the try, so errors from building the CSV are only logged as well.
                    File.WriteAllText(saveFileDialog.FileName, CSV, System.Text.Encoding.Unicode);
                }
                catch (Exception ex)
                {
                    FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
                }
            }
        }

		protected override void Dispose(bool disposing)
		{
			// Only components is disposed here. The child controls are released by base.Dispose
			// through the form's control collection.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Lays out the toolbar at the top, the tree docked left at 229 pixels wide, a splitter,
		/// and the detail panel filling the rest, with the registry controls anchored at the
		/// bottom. It wires the tree's ItemSelected event and the toolbar and edit-button clicks.
		/// BItemSearch is hidden and has no click handler. The string tags, fixed colours and
		/// Empty16 icons set here are all replaced at run time by the constructor and ChangeColors.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormOrgUnit));
			this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
			this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
			this.AdvTreeJO = new FilteredOrganizationUnitsTreeView();
			this.ToolBar = new DevComponents.DotNetBar.Bar();
			this.BItemAdd = new DevComponents.DotNetBar.ButtonItem();
			this.BItemMod = new DevComponents.DotNetBar.ButtonItem();
			this.BItemDel = new DevComponents.DotNetBar.ButtonItem();
			this.BItemArchive = new DevComponents.DotNetBar.ButtonItem();
			this.BItemSearch = new DevComponents.DotNetBar.ButtonItem();
			this.BItemArchived = new DevComponents.DotNetBar.ButtonItem();
			this.labelItem1 = new DevComponents.DotNetBar.LabelItem();
			this.BItemCSV = new DevComponents.DotNetBar.ButtonItem();
			this.BItemHelp = new DevComponents.DotNetBar.ButtonItem();
			this.expandableSplitter1 = new DevComponents.DotNetBar.ExpandableSplitter();
			this.panelEx2 = new DevComponents.DotNetBar.PanelEx();
			this.LabelMPK = new System.Windows.Forms.Label();
			this.TextBoxMPK = new System.Windows.Forms.TextBox();
			this.BtnEditRegInfo = new System.Windows.Forms.Button();
			this.BtnEditNrs = new System.Windows.Forms.Button();
			this.BtnEditAdres = new System.Windows.Forms.Button();
			this.BtnEditNazwaL = new System.Windows.Forms.Button();
			this.BevelLineAdres = new BevelLine();
			this.BevelLineDane = new BevelLine();
			this.BevelLineNazwa = new BevelLine();
			this.TextBoxEmail = new System.Windows.Forms.TextBox();
			this.TextBoxState = new System.Windows.Forms.TextBox();
			this.TextBoxCountryCode = new System.Windows.Forms.TextBox();
			this.LabelNip = new System.Windows.Forms.Label();
			this.TextBoxRegon = new System.Windows.Forms.TextBox();
			this.LabelPhone = new System.Windows.Forms.Label();
			this.TextBoxFax = new System.Windows.Forms.TextBox();
			this.LabelStreet = new System.Windows.Forms.Label();
			this.TextBoxNameL2 = new System.Windows.Forms.TextBox();
			this.LabelNameL2 = new System.Windows.Forms.Label();
			this.TextBoxCountry = new System.Windows.Forms.TextBox();
			this.LabelRegon = new System.Windows.Forms.Label();
			this.TextBoxPhone = new System.Windows.Forms.TextBox();
			this.LabelEmail = new System.Windows.Forms.Label();
			this.LabelCity = new System.Windows.Forms.Label();
			this.TextBoxPost = new System.Windows.Forms.TextBox();
			this.LabelNameL1 = new System.Windows.Forms.Label();
			this.TextBoxStreet = new System.Windows.Forms.TextBox();
			this.LabelState = new System.Windows.Forms.Label();
			this.LabelPost = new System.Windows.Forms.Label();
			this.LabelExteranlSys = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.LabelUrl = new System.Windows.Forms.Label();
			this.LabelCountrCode = new System.Windows.Forms.Label();
			this.TextBoxPostCode = new System.Windows.Forms.TextBox();
			this.TextBoxCity = new System.Windows.Forms.TextBox();
			this.LabelCountry = new System.Windows.Forms.Label();
			this.LabelFax = new System.Windows.Forms.Label();
			this.LabelPostCode = new System.Windows.Forms.Label();
			this.TextBoxIDExternal = new System.Windows.Forms.TextBox();
			this.TextBoxArea = new System.Windows.Forms.TextBox();
			this.TextBoxNameL1 = new System.Windows.Forms.TextBox();
			this.TextBoxUrl = new System.Windows.Forms.TextBox();
			this.TextBoxNip = new System.Windows.Forms.TextBox();
			this.CtrlFactory = new Torlafen.CommonComp.XmlControls();
			this.panelEx1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
			this.panelEx2.SuspendLayout();
			this.SuspendLayout();
			// 
			// elementStyle1
			// 
			this.elementStyle1.Class = "";
			this.elementStyle1.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.elementStyle1.Name = "elementStyle1";
			this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
			// 
			// panelEx1
			// 
			this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.panelEx1.Controls.Add(this.AdvTreeJO);
			this.panelEx1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelEx1.Location = new System.Drawing.Point(0, 25);
			this.panelEx1.Name = "panelEx1";
			this.panelEx1.Size = new System.Drawing.Size(229, 609);
			this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panelEx1.Style.GradientAngle = 90;
			this.panelEx1.TabIndex = 4;
			// 
			// AdvTreeJO
			// 
			this.AdvTreeJO.DefaultChecked = true;
			this.AdvTreeJO.Dock = System.Windows.Forms.DockStyle.Fill;
			this.AdvTreeJO.GroupsFilterWatermarkText = "";
			this.AdvTreeJO.Location = new System.Drawing.Point(0, 0);
			this.AdvTreeJO.Name = "AdvTreeJO";
			this.AdvTreeJO.ObjectsFilterWatermarkText = "";
			this.AdvTreeJO.ShowArchived = false;
			this.AdvTreeJO.ShowArchivedLocalizeText = "ShowArchived";
			this.AdvTreeJO.Size = new System.Drawing.Size(229, 609);
			this.AdvTreeJO.TabIndex = 0;
			this.AdvTreeJO.UserCanDisplayArchivedItems = true;
			this.AdvTreeJO.ItemSelected += new System.EventHandler<TreeObjectEventArgs>(this.AdvTreeJO_AfterSelect);
			// 
			// ToolBar
			// 
			this.ToolBar.AccessibleDescription = "DotNetBar Bar (ToolBar)";
			this.ToolBar.AccessibleName = "DotNetBar Bar";
			this.ToolBar.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
			this.ToolBar.Dock = System.Windows.Forms.DockStyle.Top;
			this.ToolBar.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.Office2003;
			this.ToolBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
			this.BItemAdd,
			this.BItemMod,
			this.BItemDel,
			this.BItemArchive,
			this.BItemSearch,
			this.BItemArchived,
			this.labelItem1,
			this.BItemCSV,
			this.BItemHelp});
			this.ToolBar.Location = new System.Drawing.Point(0, 0);
			this.ToolBar.Name = "ToolBar";
			this.ToolBar.RoundCorners = false;
			this.ToolBar.Size = new System.Drawing.Size(1136, 25);
			this.ToolBar.Stretch = true;
			this.ToolBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.ToolBar.TabIndex = 109;
			this.ToolBar.TabStop = false;
			this.ToolBar.Text = "bar1";
			// 
			// BItemAdd
			// 
			this.BItemAdd.BeginGroup = true;
			this.BItemAdd.Image = Properties.Resources.Empty16;
			this.BItemAdd.Name = "BItemAdd";
			this.BItemAdd.Text = "bItemAdd";
			this.BItemAdd.Click += new System.EventHandler(this.addDelModLogo1_ClickAdd);
			// 
			// BItemMod
			// 
			this.BItemMod.Image = Properties.Resources.Empty16;
			this.BItemMod.Name = "BItemMod";
			this.BItemMod.Text = "buttonItem2";
			this.BItemMod.Click += new System.EventHandler(this.addDelModLogo1_ClickMod);
			// 
			// BItemDel
			// 
			this.BItemDel.Image = Properties.Resources.Empty16;
			this.BItemDel.Name = "BItemDel";
			this.BItemDel.Text = "buttonItem3";
			this.BItemDel.Click += new System.EventHandler(this.BItemDel_Click);
			// 
			// BItemArchive
			// 
			this.BItemArchive.Image = Properties.Resources.Empty16;
			this.BItemArchive.Name = "BItemArchive";
			this.BItemArchive.Text = "buttonItem1";
			this.BItemArchive.Click += new System.EventHandler(this.BItemArchive_Click);
			// 
			// BItemSearch
			// 
			this.BItemSearch.BeginGroup = true;
			this.BItemSearch.Image = Properties.Resources.Empty16;
			this.BItemSearch.Name = "BItemSearch";
			this.BItemSearch.Text = "buttonItem1";
			this.BItemSearch.Visible = false;
			// 
			// BItemArchived
			// 
			this.BItemArchived.AutoCheckOnClick = true;
			this.BItemArchived.BeginGroup = true;
			this.BItemArchived.Image = Properties.Resources.Empty16;
			this.BItemArchived.Name = "BItemArchived";
			this.BItemArchived.Text = "buttonItem2";
			this.BItemArchived.Click += new System.EventHandler(this.BItemArchived_Click);
			// 
			// labelItem1
			// 
			this.labelItem1.Name = "labelItem1";
			this.labelItem1.Text = "     ";
			// 
			// BItemCSV
			// 
			this.BItemCSV.Image = Properties.Resources.Empty16;
			this.BItemCSV.Name = "BItemCSV";
			this.BItemCSV.Click += new System.EventHandler(this.BItemCSV_Click);
			// 
			// BItemHelp
			// 
			this.BItemHelp.Image = Properties.Resources.Empty16;
			this.BItemHelp.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
			this.BItemHelp.Name = "BItemHelp";
			this.BItemHelp.Text = "buttonItem4";
			this.BItemHelp.Click += new System.EventHandler(this.BItemHelp_Click);
			// 
			// expandableSplitter1
			// 
			this.expandableSplitter1.BackColor2 = System.Drawing.Color.FromArgb(101, 147, 207);
			this.expandableSplitter1.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.expandableSplitter1.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.expandableSplitter1.ExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
			this.expandableSplitter1.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.expandableSplitter1.ExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.expandableSplitter1.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
			this.expandableSplitter1.GripDarkColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.expandableSplitter1.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
			this.expandableSplitter1.GripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
			this.expandableSplitter1.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
			this.expandableSplitter1.HotBackColor = System.Drawing.Color.FromArgb(252, 151, 61);
			this.expandableSplitter1.HotBackColor2 = System.Drawing.Color.FromArgb(255, 184, 94);
			this.expandableSplitter1.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
			this.expandableSplitter1.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
			this.expandableSplitter1.HotExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
			this.expandableSplitter1.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.expandableSplitter1.HotExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.expandableSplitter1.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
			this.expandableSplitter1.HotGripDarkColor = System.Drawing.Color.FromArgb(101, 147, 207);
			this.expandableSplitter1.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.expandableSplitter1.HotGripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
			this.expandableSplitter1.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
			this.expandableSplitter1.Location = new System.Drawing.Point(229, 25);
			this.expandableSplitter1.Name = "expandableSplitter1";
			this.expandableSplitter1.Size = new System.Drawing.Size(5, 609);
			this.expandableSplitter1.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
			this.expandableSplitter1.TabIndex = 110;
			this.expandableSplitter1.TabStop = false;
			// 
			// panelEx2
			// 
			this.panelEx2.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.panelEx2.Controls.Add(this.LabelMPK);
			this.panelEx2.Controls.Add(this.TextBoxMPK);
			this.panelEx2.Controls.Add(this.BtnEditRegInfo);
			this.panelEx2.Controls.Add(this.BtnEditNrs);
			this.panelEx2.Controls.Add(this.BtnEditAdres);
			this.panelEx2.Controls.Add(this.BtnEditNazwaL);
			this.panelEx2.Controls.Add(this.BevelLineAdres);
			this.panelEx2.Controls.Add(this.BevelLineDane);
			this.panelEx2.Controls.Add(this.BevelLineNazwa);
			this.panelEx2.Controls.Add(this.TextBoxEmail);
			this.panelEx2.Controls.Add(this.TextBoxState);
			this.panelEx2.Controls.Add(this.TextBoxCountryCode);
			this.panelEx2.Controls.Add(this.LabelNip);
			this.panelEx2.Controls.Add(this.TextBoxRegon);
			this.panelEx2.Controls.Add(this.LabelPhone);
			this.panelEx2.Controls.Add(this.TextBoxFax);
			this.panelEx2.Controls.Add(this.LabelStreet);
			this.panelEx2.Controls.Add(this.TextBoxNameL2);
			this.panelEx2.Controls.Add(this.LabelNameL2);
			this.panelEx2.Controls.Add(this.TextBoxCountry);
			this.panelEx2.Controls.Add(this.LabelRegon);
			this.panelEx2.Controls.Add(this.TextBoxPhone);
			this.panelEx2.Controls.Add(this.LabelEmail);
			this.panelEx2.Controls.Add(this.LabelCity);
			this.panelEx2.Controls.Add(this.TextBoxPost);
			this.panelEx2.Controls.Add(this.LabelNameL1);
			this.panelEx2.Controls.Add(this.TextBoxStreet);
			this.panelEx2.Controls.Add(this.LabelState);
			this.panelEx2.Controls.Add(this.LabelPost);
			this.panelEx2.Controls.Add(this.LabelExteranlSys);
			this.panelEx2.Controls.Add(this.label1);
			this.panelEx2.Controls.Add(this.LabelUrl);
			this.panelEx2.Controls.Add(this.LabelCountrCode);
			this.panelEx2.Controls.Add(this.TextBoxPostCode);
			this.panelEx2.Controls.Add(this.TextBoxCity);
			this.panelEx2.Controls.Add(this.LabelCountry);
			this.panelEx2.Controls.Add(this.LabelFax);
			this.panelEx2.Controls.Add(this.LabelPostCode);
			this.panelEx2.Controls.Add(this.TextBoxIDExternal);
			this.panelEx2.Controls.Add(this.TextBoxArea);
			this.panelEx2.Controls.Add(this.TextBoxNameL1);
			this.panelEx2.Controls.Add(this.TextBoxUrl);
			this.panelEx2.Controls.Add(this.TextBoxNip);
			this.panelEx2.Controls.Add(this.CtrlFactory);
			this.panelEx2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelEx2.Location = new System.Drawing.Point(234, 25);
			this.panelEx2.Name = "panelEx2";
			this.panelEx2.Size = new System.Drawing.Size(902, 609);
			this.panelEx2.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx2.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx2.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.panelEx2.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.panelEx2.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panelEx2.Style.GradientAngle = 90;
			this.panelEx2.TabIndex = 111;
			// 
			// LabelMPK
			// 
			this.LabelMPK.Location = new System.Drawing.Point(6, 468);
			this.LabelMPK.Name = "LabelMPK";
			this.LabelMPK.Size = new System.Drawing.Size(191, 13);
			this.LabelMPK.TabIndex = 92;
			this.LabelMPK.Text = "Label - MPK";
			this.LabelMPK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TextBoxMPK
			// 
			this.TextBoxMPK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.TextBoxMPK.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
			this.TextBoxMPK.Location = new System.Drawing.Point(203, 465);
			this.TextBoxMPK.Name = "TextBoxMPK";
			this.TextBoxMPK.ReadOnly = true;
			this.TextBoxMPK.Size = new System.Drawing.Size(655, 20);
			this.TextBoxMPK.TabIndex = 93;
			this.TextBoxMPK.TabStop = false;
			// 
			// BtnEditRegInfo
			// 
			this.BtnEditRegInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnEditRegInfo.Image = ((System.Drawing.Image)(resources.GetObject("BtnEditRegInfo.Image")));
			this.BtnEditRegInfo.Location = new System.Drawing.Point(864, 513);
			this.BtnEditRegInfo.Name = "BtnEditRegInfo";
			this.BtnEditRegInfo.Size = new System.Drawing.Size(26, 23);
			this.BtnEditRegInfo.TabIndex = 81;
			this.BtnEditRegInfo.Tag = "4";
			this.BtnEditRegInfo.UseVisualStyleBackColor = true;
			this.BtnEditRegInfo.Click += new System.EventHandler(this.ButtonsEdit_Click);
			// 
			// BtnEditNrs
			// 
			this.BtnEditNrs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnEditNrs.Image = ((System.Drawing.Image)(resources.GetObject("BtnEditNrs.Image")));
			this.BtnEditNrs.Location = new System.Drawing.Point(864, 279);
			this.BtnEditNrs.Name = "BtnEditNrs";
			this.BtnEditNrs.Size = new System.Drawing.Size(26, 23);
			this.BtnEditNrs.TabIndex = 79;
			this.BtnEditNrs.Tag = "3";
			this.BtnEditNrs.UseVisualStyleBackColor = true;
			this.BtnEditNrs.Click += new System.EventHandler(this.ButtonsEdit_Click);
			// 
			// BtnEditAdres
			// 
			this.BtnEditAdres.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnEditAdres.Image = ((System.Drawing.Image)(resources.GetObject("BtnEditAdres.Image")));
			this.BtnEditAdres.Location = new System.Drawing.Point(864, 94);
			this.BtnEditAdres.Name = "BtnEditAdres";
			this.BtnEditAdres.Size = new System.Drawing.Size(26, 23);
			this.BtnEditAdres.TabIndex = 77;
			this.BtnEditAdres.Tag = "2";
			this.BtnEditAdres.UseVisualStyleBackColor = true;
			this.BtnEditAdres.Click += new System.EventHandler(this.ButtonsEdit_Click);
			// 
			// BtnEditNazwaL
			// 
			this.BtnEditNazwaL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnEditNazwaL.Image = ((System.Drawing.Image)(resources.GetObject("BtnEditNazwaL.Image")));
			this.BtnEditNazwaL.Location = new System.Drawing.Point(864, 24);
			this.BtnEditNazwaL.Name = "BtnEditNazwaL";
			this.BtnEditNazwaL.Size = new System.Drawing.Size(26, 23);
			this.BtnEditNazwaL.TabIndex = 75;
			this.BtnEditNazwaL.Tag = "1";
			this.BtnEditNazwaL.UseVisualStyleBackColor = true;
			this.BtnEditNazwaL.Click += new System.EventHandler(this.ButtonsEdit_Click);
			// 
			// BevelLineAdres
			// 
			this.BevelLineAdres.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.BevelLineAdres.Angle = 90;
			this.BevelLineAdres.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BevelLineAdres.ForeColor = System.Drawing.Color.DarkBlue;
			this.BevelLineAdres.Location = new System.Drawing.Point(12, 76);
			this.BevelLineAdres.Name = "BevelLineAdres";
			this.BevelLineAdres.Size = new System.Drawing.Size(878, 12);
			this.BevelLineAdres.TabIndex = 90;
			this.BevelLineAdres.Text = "BevelAdres";
			// 
			// BevelLineDane
			// 
			this.BevelLineDane.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.BevelLineDane.Angle = 90;
			this.BevelLineDane.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BevelLineDane.ForeColor = System.Drawing.Color.DarkBlue;
			this.BevelLineDane.Location = new System.Drawing.Point(11, 262);
			this.BevelLineDane.Name = "BevelLineDane";
			this.BevelLineDane.Size = new System.Drawing.Size(878, 11);
			this.BevelLineDane.TabIndex = 89;
			this.BevelLineDane.Text = "BevelDane";
			// 
			// BevelLineNazwa
			// 
			this.BevelLineNazwa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.BevelLineNazwa.Angle = 90;
			this.BevelLineNazwa.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BevelLineNazwa.ForeColor = System.Drawing.Color.DarkBlue;
			this.BevelLineNazwa.Location = new System.Drawing.Point(12, 8);
			this.BevelLineNazwa.Name = "BevelLineNazwa";
			this.BevelLineNazwa.Size = new System.Drawing.Size(878, 16);
			this.BevelLineNazwa.TabIndex = 88;
			this.BevelLineNazwa.Text = "BevelNazwa";
			// 
			// TextBoxEmail
			// 
			this.TextBoxEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.TextBoxEmail.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
			this.TextBoxEmail.Location = new System.Drawing.Point(203, 373);
			this.TextBoxEmail.Name = "TextBoxEmail";
			this.TextBoxEmail.ReadOnly = true;
			this.TextBoxEmail.Size = new System.Drawing.Size(655, 20);
			this.TextBoxEmail.TabIndex = 85;
			this.TextBoxEmail.TabStop = false;
			// 
			// TextBoxState
			// 
			this.TextBoxState.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.TextBoxState.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
			this.TextBoxState.Location = new System.Drawing.Point(203, 142);
			this.TextBoxState.Name = "TextBoxState";
			this.TextBoxState.ReadOnly = true;
			this.TextBoxState.Size = new System.Drawing.Size(655, 20);
			this.TextBoxState.TabIndex = 66;
			this.TextBoxState.TabStop = false;
			// 
			// TextBoxCountryCode
			// 
			this.TextBoxCountryCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.TextBoxCountryCode.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
			this.TextBoxCountryCode.Location = new System.Drawing.Point(203, 96);
			this.TextBoxCountryCode.MinimumSize = new System.Drawing.Size(150, 20);
			this.TextBoxCountryCode.Name = "TextBoxCountryCode";
			this.TextBoxCountryCode.ReadOnly = true;
			this.TextBoxCountryCode.Size = new System.Drawing.Size(655, 20);
			this.TextBoxCountryCode.TabIndex = 71;
			this.TextBoxCountryCode.TabStop = false;
			// 
			// LabelNip
			// 
			this.LabelNip.Location = new System.Drawing.Point(32, 284);
			this.LabelNip.Name = "LabelNip";
			this.LabelNip.Size = new System.Drawing.Size(165, 13);
			this.LabelNip.TabIndex = 56;
			this.LabelNip.Text = "LabelNip";
			this.LabelNip.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TextBoxRegon
			// 
			this.TextBoxRegon.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.TextBoxRegon.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
			this.TextBoxRegon.Location = new System.Drawing.Point(203, 304);
			this.TextBoxRegon.Name = "TextBoxRegon";
			this.TextBoxRegon.ReadOnly = true;
			this.TextBoxRegon.Size = new System.Drawing.Size(655, 20);
			this.TextBoxRegon.TabIndex = 70;
			this.TextBoxRegon.TabStop = false;
			// 
			// LabelPhone
			// 
			this.LabelPhone.Location = new System.Drawing.Point(32, 330);
			this.LabelPhone.Name = "LabelPhone";
			this.LabelPhone.Size = new System.Drawing.Size(165, 13);
			this.LabelPhone.TabIndex = 82;
			this.LabelPhone.Text = "LabelPhone";
			this.LabelPhone.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TextBoxFax
			// 
			this.TextBoxFax.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.TextBoxFax.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
			this.TextBoxFax.Location = new System.Drawing.Point(203, 350);
			this.TextBoxFax.Name = "TextBoxFax";
			this.TextBoxFax.ReadOnly = true;
			this.TextBoxFax.Size = new System.Drawing.Size(655, 20);
			this.TextBoxFax.TabIndex = 84;
			this.TextBoxFax.TabStop = false;
			// 
			// LabelStreet
			// 
			this.LabelStreet.Location = new System.Drawing.Point(32, 237);
			this.LabelStreet.Name = "LabelStreet";
			this.LabelStreet.Size = new System.Drawing.Size(165, 13);
			this.LabelStreet.TabIndex = 80;
			this.LabelStreet.Text = "LabelStreet";
			this.LabelStreet.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TextBoxNameL2
			// 
			this.TextBoxNameL2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.TextBoxNameL2.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
			this.TextBoxNameL2.Location = new System.Drawing.Point(204, 49);
			this.TextBoxNameL2.Name = "TextBoxNameL2";
			this.TextBoxNameL2.ReadOnly = true;
			this.TextBoxNameL2.Size = new System.Drawing.Size(654, 20);
			this.TextBoxNameL2.TabIndex = 69;
			this.TextBoxNameL2.TabStop = false;
			// 
			// LabelNameL2
			// 
			this.LabelNameL2.Location = new System.Drawing.Point(32, 52);
			this.LabelNameL2.Name = "LabelNameL2";
			this.LabelNameL2.Size = new System.Drawing.Size(165, 13);
			this.LabelNameL2.TabIndex = 54;
			this.LabelNameL2.Text = "LabelNameL2";
			this.LabelNameL2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TextBoxCountry
			// 
			this.TextBoxCountry.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.TextBoxCountry.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
			this.TextBoxCountry.Location = new System.Drawing.Point(203, 119);
			this.TextBoxCountry.Name = "TextBoxCountry";
			this.TextBoxCountry.ReadOnly = true;
			this.TextBoxCountry.Size = new System.Drawing.Size(655, 20);
			this.TextBoxCountry.TabIndex = 65;
			this.TextBoxCountry.TabStop = false;
			// 
			// LabelRegon
			// 
			this.LabelRegon.Location = new System.Drawing.Point(32, 307);
			this.LabelRegon.Name = "LabelRegon";
			this.LabelRegon.Size = new System.Drawing.Size(165, 13);
			this.LabelRegon.TabIndex = 63;
			this.LabelRegon.Text = "LabelRegon";
			this.LabelRegon.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TextBoxPhone
			// 
			this.TextBoxPhone.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.TextBoxPhone.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
			this.TextBoxPhone.Location = new System.Drawing.Point(203, 327);
			this.TextBoxPhone.Name = "TextBoxPhone";
			this.TextBoxPhone.ReadOnly = true;
			this.TextBoxPhone.Size = new System.Drawing.Size(655, 20);
			this.TextBoxPhone.TabIndex = 87;
			this.TextBoxPhone.TabStop = false;
			// 
			// LabelEmail
			// 
			this.LabelEmail.Location = new System.Drawing.Point(32, 376);
			this.LabelEmail.Name = "LabelEmail";
			this.LabelEmail.Size = new System.Drawing.Size(165, 13);
			this.LabelEmail.TabIndex = 74;
			this.LabelEmail.Text = "LabelEmail";
			this.LabelEmail.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelCity
			// 
			this.LabelCity.Location = new System.Drawing.Point(32, 168);
			this.LabelCity.Name = "LabelCity";
			this.LabelCity.Size = new System.Drawing.Size(165, 13);
			this.LabelCity.TabIndex = 60;
			this.LabelCity.Text = "LabelCity";
			this.LabelCity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TextBoxPost
			// 
			this.TextBoxPost.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.TextBoxPost.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
			this.TextBoxPost.Location = new System.Drawing.Point(203, 211);
			this.TextBoxPost.Name = "TextBoxPost";
			this.TextBoxPost.ReadOnly = true;
			this.TextBoxPost.Size = new System.Drawing.Size(655, 20);
			this.TextBoxPost.TabIndex = 67;
			this.TextBoxPost.TabStop = false;
			// 
			// LabelNameL1
			// 
			this.LabelNameL1.Location = new System.Drawing.Point(32, 29);
			this.LabelNameL1.Name = "LabelNameL1";
			this.LabelNameL1.Size = new System.Drawing.Size(165, 13);
			this.LabelNameL1.TabIndex = 61;
			this.LabelNameL1.Text = "LabelNameL1";
			this.LabelNameL1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TextBoxStreet
			// 
			this.TextBoxStreet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.TextBoxStreet.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
			this.TextBoxStreet.Location = new System.Drawing.Point(203, 234);
			this.TextBoxStreet.Name = "TextBoxStreet";
			this.TextBoxStreet.ReadOnly = true;
			this.TextBoxStreet.Size = new System.Drawing.Size(655, 20);
			this.TextBoxStreet.TabIndex = 86;
			this.TextBoxStreet.TabStop = false;
			// 
			// LabelState
			// 
			this.LabelState.Location = new System.Drawing.Point(32, 145);
			this.LabelState.Name = "LabelState";
			this.LabelState.Size = new System.Drawing.Size(165, 13);
			this.LabelState.TabIndex = 59;
			this.LabelState.Text = "LabelState";
			this.LabelState.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelPost
			// 
			this.LabelPost.Location = new System.Drawing.Point(32, 214);
			this.LabelPost.Name = "LabelPost";
			this.LabelPost.Size = new System.Drawing.Size(165, 13);
			this.LabelPost.TabIndex = 58;
			this.LabelPost.Text = "LabelPost";
			this.LabelPost.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelExteranlSys
			// 
			this.LabelExteranlSys.Location = new System.Drawing.Point(6, 445);
			this.LabelExteranlSys.Name = "LabelExteranlSys";
			this.LabelExteranlSys.Size = new System.Drawing.Size(191, 13);
			this.LabelExteranlSys.TabIndex = 76;
			this.LabelExteranlSys.Text = "Id systemu zewn.";
			this.LabelExteranlSys.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(32, 422);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(165, 13);
			this.label1.TabIndex = 76;
			this.label1.Text = "Obszar";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelUrl
			// 
			this.LabelUrl.Location = new System.Drawing.Point(32, 399);
			this.LabelUrl.Name = "LabelUrl";
			this.LabelUrl.Size = new System.Drawing.Size(165, 13);
			this.LabelUrl.TabIndex = 76;
			this.LabelUrl.Text = "LabelUrl";
			this.LabelUrl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelCountrCode
			// 
			this.LabelCountrCode.Location = new System.Drawing.Point(32, 99);
			this.LabelCountrCode.Name = "LabelCountrCode";
			this.LabelCountrCode.Size = new System.Drawing.Size(165, 13);
			this.LabelCountrCode.TabIndex = 55;
			this.LabelCountrCode.Text = "LabelCountrCode";
			this.LabelCountrCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TextBoxPostCode
			// 
			this.TextBoxPostCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.TextBoxPostCode.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
			this.TextBoxPostCode.Location = new System.Drawing.Point(203, 188);
			this.TextBoxPostCode.Name = "TextBoxPostCode";
			this.TextBoxPostCode.ReadOnly = true;
			this.TextBoxPostCode.Size = new System.Drawing.Size(655, 20);
			this.TextBoxPostCode.TabIndex = 72;
			this.TextBoxPostCode.TabStop = false;
			// 
			// TextBoxCity
			// 
			this.TextBoxCity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.TextBoxCity.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
			this.TextBoxCity.Location = new System.Drawing.Point(203, 165);
			this.TextBoxCity.Name = "TextBoxCity";
			this.TextBoxCity.ReadOnly = true;
			this.TextBoxCity.Size = new System.Drawing.Size(655, 20);
			this.TextBoxCity.TabIndex = 73;
			this.TextBoxCity.TabStop = false;
			// 
			// LabelCountry
			// 
			this.LabelCountry.Location = new System.Drawing.Point(32, 122);
			this.LabelCountry.Name = "LabelCountry";
			this.LabelCountry.Size = new System.Drawing.Size(165, 13);
			this.LabelCountry.TabIndex = 57;
			this.LabelCountry.Text = "LabelCountry";
			this.LabelCountry.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelFax
			// 
			this.LabelFax.Location = new System.Drawing.Point(32, 353);
			this.LabelFax.Name = "LabelFax";
			this.LabelFax.Size = new System.Drawing.Size(165, 13);
			this.LabelFax.TabIndex = 78;
			this.LabelFax.Text = "LabelFax";
			this.LabelFax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelPostCode
			// 
			this.LabelPostCode.Location = new System.Drawing.Point(32, 191);
			this.LabelPostCode.Name = "LabelPostCode";
			this.LabelPostCode.Size = new System.Drawing.Size(165, 13);
			this.LabelPostCode.TabIndex = 62;
			this.LabelPostCode.Text = "LabelPostCode";
			this.LabelPostCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TextBoxIDExternal
			// 
			this.TextBoxIDExternal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.TextBoxIDExternal.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
			this.TextBoxIDExternal.Location = new System.Drawing.Point(203, 442);
			this.TextBoxIDExternal.Name = "TextBoxIDExternal";
			this.TextBoxIDExternal.ReadOnly = true;
			this.TextBoxIDExternal.Size = new System.Drawing.Size(655, 20);
			this.TextBoxIDExternal.TabIndex = 83;
			this.TextBoxIDExternal.TabStop = false;
			// 
			// TextBoxArea
			// 
			this.TextBoxArea.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.TextBoxArea.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
			this.TextBoxArea.Location = new System.Drawing.Point(203, 419);
			this.TextBoxArea.Name = "TextBoxArea";
			this.TextBoxArea.ReadOnly = true;
			this.TextBoxArea.Size = new System.Drawing.Size(655, 20);
			this.TextBoxArea.TabIndex = 83;
			this.TextBoxArea.TabStop = false;
			// 
			// TextBoxNameL1
			// 
			this.TextBoxNameL1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.TextBoxNameL1.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
			this.TextBoxNameL1.Location = new System.Drawing.Point(204, 26);
			this.TextBoxNameL1.MinimumSize = new System.Drawing.Size(150, 20);
			this.TextBoxNameL1.Name = "TextBoxNameL1";
			this.TextBoxNameL1.ReadOnly = true;
			this.TextBoxNameL1.Size = new System.Drawing.Size(654, 20);
			this.TextBoxNameL1.TabIndex = 64;
			this.TextBoxNameL1.TabStop = false;
			// 
			// TextBoxUrl
			// 
			this.TextBoxUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.TextBoxUrl.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
			this.TextBoxUrl.Location = new System.Drawing.Point(203, 396);
			this.TextBoxUrl.Name = "TextBoxUrl";
			this.TextBoxUrl.ReadOnly = true;
			this.TextBoxUrl.Size = new System.Drawing.Size(655, 20);
			this.TextBoxUrl.TabIndex = 83;
			this.TextBoxUrl.TabStop = false;
			// 
			// TextBoxNip
			// 
			this.TextBoxNip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.TextBoxNip.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
			this.TextBoxNip.Location = new System.Drawing.Point(203, 281);
			this.TextBoxNip.MinimumSize = new System.Drawing.Size(150, 20);
			this.TextBoxNip.Name = "TextBoxNip";
			this.TextBoxNip.ReadOnly = true;
			this.TextBoxNip.Size = new System.Drawing.Size(655, 20);
			this.TextBoxNip.TabIndex = 68;
			this.TextBoxNip.TabStop = false;
			// 
			// CtrlFactory
			// 
			this.CtrlFactory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.CtrlFactory.Location = new System.Drawing.Point(5, 491);
			this.CtrlFactory.Name = "CtrlFactory";
			this.CtrlFactory.Size = new System.Drawing.Size(894, 115);
			this.CtrlFactory.TabIndex = 91;
			// 
			// FormOrgUnit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(1136, 634);
			this.Controls.Add(this.panelEx2);
			this.Controls.Add(this.expandableSplitter1);
			this.Controls.Add(this.panelEx1);
			this.Controls.Add(this.ToolBar);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormOrgUnit";
			this.Text = "Jednostki organizacyjne";
			this.panelEx1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
			this.panelEx2.ResumeLayout(false);
			this.panelEx2.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
