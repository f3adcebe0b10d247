/*
 * Collects the data for one new person through a five-page wizard and saves it as a single
 * BasePersonalSave record. The caller constructs the form, which also localizes it, may preset
 * ActOrgUnit, calls InitContent and then shows the dialog. Next presses validate the current page,
 * and the name page decides whether the address page is shown. Finish runs CheckData, which copies
 * every page's controls into the record, and then calls Save. On success the form stores the owner
 * unit and new person id in mActUnit and mNewPerson, posts an insert notice and closes with OK, so
 * the caller reads both values after the dialog returns.
 */
using System;
using System.Windows.Forms;
using AK = Torlafen.Kernel;
using DB = Torlafen.DBTools;
using ALC = Torlafen.LangTools.LC;
using System.Data.SqlTypes;

namespace Torlafen.CardFiles
{

	public class FWizPerson : System.Windows.Forms.Form , LangTools.ILocalizable, Plugins.IFormPlugin
	{

		/// <summary>
		/// Backs ActOrgUnit. It is -1 until the caller sets it or a save overwrites it with the
		/// saved owner unit.
		/// </summary>
		private int mActUnit = -1;
		/// <summary>
		/// Backs NewPerson. Only WizardPerson_FinishButtonClick writes it, and only after Save
		/// succeeded.
		/// </summary>
		private int mNewPerson = -1;

		private System.ComponentModel.IContainer components;

		public FWizPerson()
		{
			// Must run before Localize, which writes texts into the labels, pages and wizard
			// buttons created here.
			InitializeComponent();
			// Overwrites the designer texts when a localizer exists. Without one, the designer
			// texts stay in place.
			Localize();
		}

		/// <summary>
		/// Setting this also preselects the unit in the unit combo. After a successful save it
		/// holds the unit the person was saved under.
		/// </summary>
		public int ActOrgUnit 
		{
			get{return(mActUnit);}
			set
			{
			  mActUnit = value;
			  // The combo exists from the constructor on, so the setter can be used as soon as the
			  // form is built.
			  OrgUnitCanv.ComboBoxUnit.SelectedUnitId = mActUnit;
			}
		}

		/// <summary>
		/// Stays -1 until a save succeeds. It then holds the id of the created person.
		/// </summary>
		public int NewPerson
		{
			get{return (mNewPerson);}
		}

		#region IFormPlugin Members

    /// <summary>
    /// This wizard supplies no plugin info, icon or images; the setter discards the value.
    /// </summary>
    Plugins.FormInfo Plugins.IFormPlugin.Info
    {
      get
      {
        // The getter returns null for the plugin info.
        return null;
      }
      set
      {
      }
    }

    System.Drawing.Icon Plugins.IFormPlugin.FormIcon
    {
      get { return null; }
    }

    System.Collections.Generic.Dictionary<Plugins.EFormImage, System.Drawing.Image> Plugins.IFormPlugin.FormImages
    {
      get { return null; }
    }

    #endregion

#region LangTools.ILocalizable Members

		/// <summary>
		/// If no localizer is set, the texts from the designer stay in place.
		/// </summary>
		public void Localize()
		{
			if(ALC.Localizer!=null)
			{
				// Each lookup is keyed by a resource name, and its result replaces the text
				// assigned in InitializeComponent.
				this.Text = ALC.Localizer["CardFiles.FWizPersonTitle"];

        WizardPerson.BackButtonText = ALC.Localizer["Common.BackButtonText"];
        WizardPerson.NextButtonText = ALC.Localizer["Common.NextButtonText"];
        // The Finish button carries the save label, because pressing it saves the record.
        WizardPerson.FinishButtonText = ALC.Localizer["Common.Button_Save"];
        WizardPerson.CancelButtonText = ALC.Localizer["Common.Button_Cancel"];
        WizardPerson.HelpButtonText = ALC.Localizer["Common.Button_Help"];

        LabelWelcome.Text = ALC.Localizer["CardFiles.PerwonWizWelcome"];
        LabelDesc.Text = ALC.Localizer["CardFiles.PersonWizDesc"];
        LabelNextInfo.Text = ALC.Localizer["CardFiles.LabelWizardNext"];

        WizPageName.PageDescription = ALC.Localizer["CardFiles.WizPageNameInf"];
        WizPageName.PageTitle = ALC.Localizer["CardFiles.WizPageNameTitle"];

        WizPageAddr.PageDescription = ALC.Localizer["CardFiles.WizPageAddrInf"];
        WizPageAddr.PageTitle = ALC.Localizer["CardFiles.WizPageAddrTitle"];

        WizPageUnit.PageDescription = ALC.Localizer["CardFiles.WizPageUnitInf"];
        WizPageUnit.PageTitle = ALC.Localizer["CardFiles.WizPageUnitTitle"];

        WizardPageIndentifiers.PageDescription = ALC.Localizer["CardFiles.WizardPageIndentifiersInf"];
        WizardPageIndentifiers.PageTitle = ALC.Localizer["CardFiles.WizardPageIndentifiersTitle"];
			}
		}
#endregion

		/// <summary>
		/// The constructor does not call this. The caller runs it to load the page controls before
		/// showing the wizard.
		/// </summary>
		public void InitContent()
		{
      // Loads the three canvases and the identifier control. Their contents are only read later,
      // by CheckData and the Next checks.
      AddrCanv.Init();
      NameCanv.Init();
      OrgUnitCanv.Init();
      PersonIdentifiers.Initialize();
		}

    private void WizardPerson_WizardPageChanging(object sender, DevComponents.DotNetBar.WizardCancelPageChangeEventArgs e)
    {
      // Only a Next press from the name page is redirected: ticking the address box leads to the
      // address page, otherwise the address page is skipped and the unit page follows.
      if ((e.PageChangeSource == DevComponents.DotNetBar.eWizardPageChangeSource.NextButton) && (e.OldPage == WizPageName))
      {
        if (NameCanv.CheckBoxAddress.Checked)
        {
          // For example, with the box ticked, Next on the name page shows the address page.
          e.NewPage = WizPageAddr;
        }
        else
        {
          // With the box clear, the address page is passed over, and its fields keep the state
          // left by AddrCanv.Init.
          e.NewPage = WizPageUnit;
        }
      }  
   }

    /// <summary>
    /// Each page's required fields are checked here, and setting e.Cancel keeps the wizard on the
    /// current page.
    /// </summary>
    private void WizardPerson_NextButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
    {
      if (WizardPerson.SelectedPage == WizPageName)
      {
        if (NameCanv.TextBoxName.Text.Length <= 0)
        {
          // Each check shows its message, cancels and returns at once, so only the first empty
          // field is reported per press.
          AK.TorlafenMessageBox.Show(ALC.Localizer["Messages.NullUserName"],ALC.Localizer["Messages.Error"]
            ,System.Windows.Forms.MessageBoxButtons.OK,AK.MessageBoxIconA.Error);

          e.Cancel = true;
          return;
        }

        
        if (NameCanv.TextBoxSurname.Text.Length <= 0)
        {
          AK.TorlafenMessageBox.Show(ALC.Localizer["Messages.NullSurname"],ALC.Localizer["Messages.Error"]
            ,System.Windows.Forms.MessageBoxButtons.OK,AK.MessageBoxIconA.Error);

          e.Cancel = true;
          return;
        }

        if (NameCanv.TextBoxAcronym.Text.Length <= 0)
        {
          AK.TorlafenMessageBox.Show(ALC.Localizer["Messages.NullAcronym"],ALC.Localizer["Messages.Error"]
            ,System.Windows.Forms.MessageBoxButtons.OK,AK.MessageBoxIconA.Error);

          e.Cancel = true;
          return;
        }
      }

      // The name and unit blocks are independent, because SelectedPage can match at most one of
      // them.
      if (WizardPerson.SelectedPage == WizPageUnit)
      {
        // Any negative unit id counts as no unit chosen, matching the -1 that mActUnit starts
        // with.
        if (OrgUnitCanv.ComboBoxUnit.SelectedUnitId < 0)
        {
          AK.TorlafenMessageBox.Show(ALC.Localizer["Messages.NullBaseUnit"],ALC.Localizer["Messages.Error"]
            ,System.Windows.Forms.MessageBoxButtons.OK,AK.MessageBoxIconA.Error);

          e.Cancel = true;
          return;
        }

        // An index of -1 means no appointment is selected.
        if (OrgUnitCanv.ComboBoxAppoint.SelectedIndex < 0)
        {
          AK.TorlafenMessageBox.Show(ALC.Localizer["Messages.NullAppoint"],ALC.Localizer["Messages.Error"]
            ,System.Windows.Forms.MessageBoxButtons.OK,AK.MessageBoxIconA.Error);

          e.Cancel = true;
          return;
        }
      }
    }

    /// <summary>
    /// The wizard closes only when the user confirms with Yes; otherwise it stays open.
    /// </summary>
    private void WizardPerson_CancelButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // The answer is read from the Yes/No box. Closing here leaves DialogResult unset, so the
      // caller does not see OK and NewPerson stays -1.
      if (AK.TorlafenMessageBox.Show(ALC.Localizer["CardFiles.MsgCancelWizard"], ALC.Localizer["CardFiles.msgTitleCancelWizard"],
        MessageBoxButtons.YesNo, AK.MessageBoxIconA.Question) == DialogResult.Yes)
      {
        this.Close();
      }
    }

    /// <summary>
    /// The dialog stays open if validation fails or Save returns DB.SqlStmt.NullInt. The ids are
    /// stored and the server is notified only after a successful save.
    /// </summary>
    private void WizardPerson_FinishButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // A fresh record is built on each Finish press, so values from an earlier failed attempt are
      // not carried over.
      BasePersonalSave sd = new BasePersonalSave();

      // CheckData fills sd field by field and returns false at the first field that fails, after
      // it has shown its own message.
      if (CheckData(ref sd))
      {
        // DB.SqlStmt.NullInt is the value that marks a failed save. Any other result counts as
        // success.
        if (sd.Save() != DB.SqlStmt.NullInt)
        {
					// Reads back the owner unit that CheckData copied from the unit combo.
					mActUnit = (int)sd.IdOwner;
					mNewPerson =  (int)sd.IdUser;

					// Reports the new person id as an insert into the personnel card file.
					Kernel.AGS.CliConn.PostMsg(new Shared.Communication3.MSG_CardFileMsgPacket(
						DataTypes.CardFiles.CF_PersonnelFile,
						DataTypes.ModTypes.mtInsert,
						mNewPerson,
						Kernel.AGS.ApplicationToken), typeof(Shared.Communication3.MSG_CardFileMsgReply));

          // DialogResult is set before Close so that the caller's ShowDialog returns OK. The
          // caller can then read NewPerson and ActOrgUnit.
          this.DialogResult = System.Windows.Forms.DialogResult.OK;
          this.Close();
        }
      }

    }

    private void WizardPerson_HelpButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // Opens the help topic keyed by the form name.
      AK.AGS.ShowHelp(this, "FWizPerson");
    }

    /// <summary>
    /// Finish is always visible, so the user can finish from any page without the Next checks; this
    /// repeats them. It stops at the first failing field after showing its message, leaving dat
    /// partly filled.
    /// </summary>
    private bool CheckData(ref BasePersonalSave dat)
    {
 
      // The length is tested on the untrimmed text, so a name of only spaces passes and is stored
      // as an empty string after Trim.
      if (NameCanv.TextBoxName.Text.Length <= 0)
      {
        AK.TorlafenMessageBox.Show(ALC.Localizer["Messages.NullUserName"],ALC.Localizer["Messages.Warning"]
          ,System.Windows.Forms.MessageBoxButtons.OK,AK.MessageBoxIconA.Warning);
        return(false);
      }
      dat.Name = NameCanv.TextBoxName.Text.Trim();

      if (NameCanv.TextBoxSurname.Text.Length <= 0)
      {
        AK.TorlafenMessageBox.Show(ALC.Localizer["Messages.NullSurname"],ALC.Localizer["Messages.Warning"]
          ,System.Windows.Forms.MessageBoxButtons.OK,AK.MessageBoxIconA.Warning);

        return(false);
      }
      dat.LastName = NameCanv.TextBoxSurname.Text.Trim();

      if (NameCanv.TextBoxAcronym.Text.Length <= 0)
      {
        AK.TorlafenMessageBox.Show(ALC.Localizer["Messages.NullAcronym"],ALC.Localizer["Messages.Warning"]
          ,System.Windows.Forms.MessageBoxButtons.OK,AK.MessageBoxIconA.Warning);

        return(false);
      }
      dat.Acronym = NameCanv.TextBoxAcronym.Text.Trim();

      // Optional text fields that are blank after trimming are stored as SQL NULL, not as an empty
      // string.
      if (NameCanv.TextBoxIdentityCard.Text.Trim().Length <= 0)
      {
        dat.IdCard = SqlString.Null;
      }
      else
      {
        // For example, "  AB12 " is stored as "AB12".
        dat.IdCard = NameCanv.TextBoxIdentityCard.Text.Trim();
      }

      if (NameCanv.TextBoxDriverLicense.Text.Trim().Length <= 0)
      {
        dat.DriverLic = SqlString.Null;
      }
      else
      {
        dat.DriverLic = NameCanv.TextBoxDriverLicense.Text.Trim();
      }

      // PESEL is optional, but a non-empty value must pass FPersonals.CorrectPesel or the whole
      // save is refused.
      string pesel = NameCanv.TextBoxPesel.Text.Trim();

      if (pesel.Length <= 0)
      {
        dat.Pesel = SqlString.Null;
      }
      else
      {
        // FPersonals.CorrectPesel is the only judge of validity here. On failure the record is not
        // saved, and the user stays in the wizard.
        if (FPersonals.CorrectPesel(pesel))
        {
          dat.Pesel = pesel;
        }
        else
        {
          AK.TorlafenMessageBox.Show(ALC.Localizer["Messages.PeselError"],ALC.Localizer["Messages.Warning"],
            System.Windows.Forms.MessageBoxButtons.OK,AK.MessageBoxIconA.Warning);

          return (false);
        }
      }

      // The birth date is set only when the picker is checked; otherwise DateOfBirth keeps
      // whatever BasePersonalSave starts with.
      if (NameCanv.BirthDatePicker.LockUpdateChecked)
      {
        // Value is taken from the picker only when its check box is ticked.
        dat.DateOfBirth = NameCanv.BirthDatePicker.Value;
      }


      // The UserPhoto flag decides whether an image is stored. The designer starts it at false.
      if (NameCanv.UserPhoto)
      {
        // FEditPerson.GetBytesFromImg turns the picture box image into the bytes kept in Photo.
        dat.Photo = FEditPerson.GetBytesFromImg(NameCanv.PBoxPhoto.Image);
      }
      else
      {
        dat.Photo = null;
      }

      // Address fields are read even when the address page was skipped, so they hold whatever
      // AddrCanv.Init left in them.
      if (AddrCanv.TextBoxStrAddr.Text.Trim().Length <= 0)
      {
        dat.StreetAddr = SqlString.Null;
      }
      else
      {
        dat.StreetAddr = AddrCanv.TextBoxStrAddr.Text.Trim();
      }

      if (AddrCanv.TextBoxCity.Text.Trim().Length <= 0)
      {
        dat.City = SqlString.Null;
      }
      else
      {
        dat.City = AddrCanv.TextBoxCity.Text.Trim();
      }

      if (AddrCanv.TextBoxPostCode.Text.Trim().Length <= 0)
      {
        dat.PostCode = SqlString.Null;
      }
      else
      {
        dat.PostCode = AddrCanv.TextBoxPostCode.Text.Trim();
      }

      if (AddrCanv.TextBoxPost.Text.Trim().Length <= 0)
      {
        dat.Post = SqlString.Null;
      }
      else
      {
        dat.Post = AddrCanv.TextBoxPost.Text.Trim();
      }

      if (AddrCanv.TextBoxPhone.Text.Trim().Length <= 0)
      {
        dat.Phone = SqlString.Null;
      }
      else
      {
        dat.Phone = AddrCanv.TextBoxPhone.Text.Trim();
      }

      if (AddrCanv.TBoxEmail.Text.Trim().Length <= 0)
      {
        dat.Email = SqlString.Null;
      }
      else
      {
        System.Text.RegularExpressions.Regex mail_pattern = new System.Text.RegularExpressions.Regex(
          @"[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?",
          System.Text.RegularExpressions.RegexOptions.Compiled | System.Text.RegularExpressions.RegexOptions.IgnoreCase);

        // Text that fails the pattern stops the whole save, even though e-mail is optional.
        if (mail_pattern.IsMatch(AddrCanv.TBoxEmail.Text.Trim()))
        {
          dat.Email = AddrCanv.TBoxEmail.Text.Trim();
        }
        else
        {
          AK.TorlafenMessageBox.Show(ALC.Localizer["Messages.ErrEmail"],ALC.Localizer["Messages.Error"]
            ,System.Windows.Forms.MessageBoxButtons.OK,AK.MessageBoxIconA.Error);
          return(false);
        }
      }

      if (AddrCanv.TextBoxCellPhone.Text.Trim().Length <= 0)
      {
        dat.CellPhone = SqlString.Null;
      }
      else
      {
        // Empty cell phone text after trimming falls into the SQL NULL branch, as with the other
        // optional fields.
        dat.CellPhone = AddrCanv.TextBoxCellPhone.Text.Trim();
      }

			// DB.SqlStmt.NullInt is the combo's "no country" value and maps to SqlInt32.Null.
			if (AddrCanv.CBCountryCode.IdCountry == DB.SqlStmt.NullInt)
			{
				dat.IdCountry = SqlInt32.Null;
			}
			else
			{
				dat.IdCountry = AddrCanv.CBCountryCode.IdCountry;
			}

			// An index of -1 means no state is selected, and it is stored as SQL NULL.
			if (AddrCanv.ComboBoxState.SelectedIndex < 0)
			{
				dat.IdState = SqlInt32.Null;
			}
			else
			{
				// Items in the state combo are AK.RegionCacheObj, and their Index is stored.
				dat.IdState = ((AK.RegionCacheObj)(AddrCanv.ComboBoxState.SelectedItem)).Index;
			}

			// A home unit is required; without one nothing is saved.
			if (OrgUnitCanv.ComboBoxUnit.SelectedUnitId == DB.SqlStmt.NullInt)
			{
				AK.TorlafenMessageBox.Show(ALC.Localizer["Messages.NullBaseUnit"],ALC.Localizer["Messages.Error"]
					,System.Windows.Forms.MessageBoxButtons.OK,AK.MessageBoxIconA.Error);

				return(false);
			}
			// IdOwner is later read back into mActUnit after a successful save.
			dat.IdOwner = OrgUnitCanv.ComboBoxUnit.SelectedUnitId;

			// An appointment is required like the unit. Its index is checked before the cast below
			// can run.
			if (OrgUnitCanv.ComboBoxAppoint.SelectedIndex < 0)
			{
				AK.TorlafenMessageBox.Show(ALC.Localizer["Messages.NullAppoint"],ALC.Localizer["Messages.Error"]
					,System.Windows.Forms.MessageBoxButtons.OK,AK.MessageBoxIconA.Error);

				return(false);
			}

			// Items in the position combo are AK.AppointmentObj. This cast relies on the index
			// check above.
			dat.IdAppointment = ((AK.AppointmentObj)(OrgUnitCanv.ComboBoxAppoint.SelectedItem)).Index;
			// Identifiers entered on the last page are appended to the record as new ones.
			dat.WorkerIdentifiers.AddRange(this.PersonIdentifiers.NewIdentifiers);

      // The private-routes permission is stored as a plain boolean taken from the check box.
      dat.PrivRoutesPermission = OrgUnitCanv.CHB_PrivRoutesPermission.Checked;

      // No cost centre selected is stored as SQL NULL.
      dat.IdMPK = OrgUnitCanv.comboMPK1.MPK.HasValue ? new SqlInt32(OrgUnitCanv.comboMPK1.MPK.Value) : SqlInt32.Null;

			// A new record is always saved without a GlobalID.
			dat.GlobalID = SqlString.Null;

      // Reached only when every required field passed and every optional field was converted.
      return (true);
    }

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are disposed here, and only when disposing is true.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


    /// <summary>
    /// The five pages below are added to the wizard in the order welcome, name, address, unit,
    /// identifiers. Each page after the welcome page holds one docked control whose fields
    /// CheckData reads.
    /// </summary>
    private DevComponents.DotNetBar.Wizard WizardPerson;
    private DevComponents.DotNetBar.WizardPage WizPageWelcome;
    private DevComponents.DotNetBar.WizardPage WizPageName;
    private DevComponents.DotNetBar.WizardPage WizPageAddr;
    private DevComponents.DotNetBar.WizardPage WizPageUnit;
    private Torlafen.CardFiles.Canvas.PersonAddrCanv AddrCanv;
    private Torlafen.CardFiles.Canvas.PersonNameCanv NameCanv;
    private Torlafen.CardFiles.Canvas.PersonOrgUnitCanv OrgUnitCanv;
		private System.Windows.Forms.Label LabelWelcome;
		private System.Windows.Forms.Label LabelDesc;
    private System.Windows.Forms.Label LabelNextInfo;
    private DevComponents.DotNetBar.WizardPage WizardPageIndentifiers;
    private Torlafen.CardFiles.Canvas.PersonIdentifiersControl PersonIdentifiers;

		/// <summary>
		/// Builds the wizard and its pages and wires the Next, Finish, Cancel, Help and
		/// page-changing handlers. The Finish button stays visible on every page. The texts set
		/// here are the fallback that Localize replaces.
		/// </summary>
		private void InitializeComponent()
		{
      this.WizardPerson = new DevComponents.DotNetBar.Wizard();
      this.WizPageWelcome = new DevComponents.DotNetBar.WizardPage();
      this.LabelWelcome = new System.Windows.Forms.Label();
      this.LabelDesc = new System.Windows.Forms.Label();
      this.LabelNextInfo = new System.Windows.Forms.Label();
      this.WizPageName = new DevComponents.DotNetBar.WizardPage();
      this.NameCanv = new Torlafen.CardFiles.Canvas.PersonNameCanv();
      this.WizPageAddr = new DevComponents.DotNetBar.WizardPage();
      this.AddrCanv = new Torlafen.CardFiles.Canvas.PersonAddrCanv();
      this.WizPageUnit = new DevComponents.DotNetBar.WizardPage();
      this.OrgUnitCanv = new Torlafen.CardFiles.Canvas.PersonOrgUnitCanv();
      this.WizardPageIndentifiers = new DevComponents.DotNetBar.WizardPage();
      this.PersonIdentifiers = new Torlafen.CardFiles.Canvas.PersonIdentifiersControl();
      this.WizardPerson.SuspendLayout();
      this.WizPageWelcome.SuspendLayout();
      this.WizPageName.SuspendLayout();
      this.WizPageAddr.SuspendLayout();
      this.WizPageUnit.SuspendLayout();
      this.WizardPageIndentifiers.SuspendLayout();
      this.SuspendLayout();
      // 
      // WizardPerson
      // 
      this.WizardPerson.BackColor = System.Drawing.SystemColors.Control;
      this.WizardPerson.Cursor = System.Windows.Forms.Cursors.Default;
      this.WizardPerson.Dock = System.Windows.Forms.DockStyle.Fill;
      this.WizardPerson.FinishButtonAlwaysVisible = true;
      this.WizardPerson.FinishButtonTabIndex = 3;
      this.WizardPerson.FooterStyle.BackColor = System.Drawing.SystemColors.Control;
      this.WizardPerson.FooterStyle.BackColorGradientAngle = 90;
      this.WizardPerson.FooterStyle.BackgroundImage = global::Torlafen.CardFiles.Properties.Resources.LogoTTsm32_10;
      this.WizardPerson.FooterStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.TopLeft;
      this.WizardPerson.FooterStyle.BorderBottomWidth = 1;
      this.WizardPerson.FooterStyle.BorderColor = System.Drawing.SystemColors.Control;
      this.WizardPerson.FooterStyle.BorderLeftWidth = 1;
      this.WizardPerson.FooterStyle.BorderRightWidth = 1;
      this.WizardPerson.FooterStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.RaisedInner;
      this.WizardPerson.FooterStyle.BorderTopColor = System.Drawing.SystemColors.Control;
      this.WizardPerson.FooterStyle.BorderTopWidth = 1;
      this.WizardPerson.FooterStyle.Class = "";
      this.WizardPerson.FooterStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.WizardPerson.FooterStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
      this.WizardPerson.FooterStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
      this.WizardPerson.ForeColor = System.Drawing.SystemColors.ControlText;
      this.WizardPerson.HeaderCaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
      this.WizardPerson.HeaderImage = global::Torlafen.CardFiles.Properties.Resources.kreator_pracownicy1;
      this.WizardPerson.HeaderStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      this.WizardPerson.HeaderStyle.BackColorGradientAngle = 90;
      this.WizardPerson.HeaderStyle.BackgroundImage = global::Torlafen.CardFiles.Properties.Resources.WizDes01;
      this.WizardPerson.HeaderStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.Tile;
      this.WizardPerson.HeaderStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.RaisedInner;
      this.WizardPerson.HeaderStyle.BorderBottomWidth = 1;
      this.WizardPerson.HeaderStyle.BorderColor = System.Drawing.SystemColors.Control;
      this.WizardPerson.HeaderStyle.BorderLeftWidth = 1;
      this.WizardPerson.HeaderStyle.BorderRightWidth = 1;
      this.WizardPerson.HeaderStyle.BorderTopWidth = 1;
      this.WizardPerson.HeaderStyle.Class = "";
      this.WizardPerson.HeaderStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.WizardPerson.HeaderStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
      this.WizardPerson.HeaderStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
      this.WizardPerson.LicenseKey = "<DOTNETBAR-LICENSE-KEY>";
      this.WizardPerson.Location = new System.Drawing.Point(0, 0);
      this.WizardPerson.Name = "WizardPerson";
      this.WizardPerson.Size = new System.Drawing.Size(644, 402);
      this.WizardPerson.TabIndex = 0;
      this.WizardPerson.WizardPages.AddRange(new DevComponents.DotNetBar.WizardPage[] {
            this.WizPageWelcome,
            this.WizPageName,
            this.WizPageAddr,
            this.WizPageUnit,
            this.WizardPageIndentifiers});
      this.WizardPerson.NextButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardPerson_NextButtonClick);
      this.WizardPerson.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardPerson_FinishButtonClick);
      this.WizardPerson.CancelButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardPerson_CancelButtonClick);
      this.WizardPerson.HelpButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardPerson_HelpButtonClick);
      this.WizardPerson.WizardPageChanging += new DevComponents.DotNetBar.WizardCancelPageChangeEventHandler(this.WizardPerson_WizardPageChanging);
      // 
      // WizPageWelcome
      // 
      this.WizPageWelcome.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
      this.WizPageWelcome.BackColor = System.Drawing.Color.White;
      this.WizPageWelcome.Controls.Add(this.LabelWelcome);
      this.WizPageWelcome.Controls.Add(this.LabelDesc);
      this.WizPageWelcome.Controls.Add(this.LabelNextInfo);
      this.WizPageWelcome.InteriorPage = false;
      this.WizPageWelcome.Location = new System.Drawing.Point(0, 0);
      this.WizPageWelcome.Name = "WizPageWelcome";
      this.WizPageWelcome.Size = new System.Drawing.Size(644, 356);
      this.WizPageWelcome.Style.BackColor = System.Drawing.Color.White;
      this.WizPageWelcome.Style.BackgroundImage = global::Torlafen.CardFiles.Properties.Resources.kreator_pracownicy;
      this.WizPageWelcome.Style.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.TopLeft;
      this.WizPageWelcome.Style.Class = "";
      this.WizPageWelcome.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.WizPageWelcome.StyleMouseDown.Class = "";
      this.WizPageWelcome.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.WizPageWelcome.StyleMouseOver.Class = "";
      this.WizPageWelcome.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.WizPageWelcome.TabIndex = 7;
      // 
      // LabelWelcome
      // 
      this.LabelWelcome.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.LabelWelcome.BackColor = System.Drawing.Color.Transparent;
      this.LabelWelcome.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F);
      this.LabelWelcome.Location = new System.Drawing.Point(210, 18);
      this.LabelWelcome.Name = "LabelWelcome";
      this.LabelWelcome.Size = new System.Drawing.Size(420, 66);
      this.LabelWelcome.TabIndex = 0;
      this.LabelWelcome.Text = "Witamy w kreatorze konta pracownika";
      // 
      // LabelDesc
      // 
      this.LabelDesc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.LabelDesc.BackColor = System.Drawing.Color.Transparent;
      this.LabelDesc.Location = new System.Drawing.Point(210, 100);
      this.LabelDesc.Name = "LabelDesc";
      this.LabelDesc.Size = new System.Drawing.Size(419, 224);
      this.LabelDesc.TabIndex = 1;
      this.LabelDesc.Text = "This wizard will guide you through the <Enter Process Name>.\r\n\r\n<Enter brief desc" +
          "ription of the process wizard is covering.>";
      // 
      // LabelNextInfo
      // 
      this.LabelNextInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.LabelNextInfo.BackColor = System.Drawing.Color.Transparent;
      this.LabelNextInfo.Location = new System.Drawing.Point(210, 333);
      this.LabelNextInfo.Name = "LabelNextInfo";
      this.LabelNextInfo.Size = new System.Drawing.Size(391, 13);
      this.LabelNextInfo.TabIndex = 2;
      this.LabelNextInfo.Text = "Kliknij Dalej aby kontynuować";
      // 
      // WizPageName
      // 
      this.WizPageName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
      this.WizPageName.AntiAlias = false;
      this.WizPageName.Controls.Add(this.NameCanv);
      this.WizPageName.Location = new System.Drawing.Point(7, 72);
      this.WizPageName.Name = "WizPageName";
      this.WizPageName.PageDescription = "Na tym etapie należy podać imię i nazwisko pracownika";
      this.WizPageName.PageTitle = "Imię i nazwisko";
      this.WizPageName.Size = new System.Drawing.Size(630, 272);
      this.WizPageName.Style.Class = "";
      this.WizPageName.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.WizPageName.StyleMouseDown.Class = "";
      this.WizPageName.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.WizPageName.StyleMouseOver.Class = "";
      this.WizPageName.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.WizPageName.TabIndex = 8;
      // 
      // NameCanv
      // 
      this.NameCanv.Dock = System.Windows.Forms.DockStyle.Fill;
      this.NameCanv.Location = new System.Drawing.Point(0, 0);
      this.NameCanv.Name = "NameCanv";
      this.NameCanv.Size = new System.Drawing.Size(630, 272);
      this.NameCanv.TabIndex = 0;
      this.NameCanv.UserPhoto = false;
      // 
      // WizPageAddr
      // 
      this.WizPageAddr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
      this.WizPageAddr.AntiAlias = false;
      this.WizPageAddr.Controls.Add(this.AddrCanv);
      this.WizPageAddr.Location = new System.Drawing.Point(7, 72);
      this.WizPageAddr.Name = "WizPageAddr";
      this.WizPageAddr.PageDescription = "Adres zamieszkania i numery telefonów pracownika";
      this.WizPageAddr.PageTitle = "Dane teleadresowe";
      this.WizPageAddr.Size = new System.Drawing.Size(630, 272);
      this.WizPageAddr.Style.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.TopLeft;
      this.WizPageAddr.Style.Class = "";
      this.WizPageAddr.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.WizPageAddr.StyleMouseDown.Class = "";
      this.WizPageAddr.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.WizPageAddr.StyleMouseOver.Class = "";
      this.WizPageAddr.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.WizPageAddr.TabIndex = 9;
      // 
      // AddrCanv
      // 
      this.AddrCanv.Dock = System.Windows.Forms.DockStyle.Fill;
      this.AddrCanv.Location = new System.Drawing.Point(0, 0);
      this.AddrCanv.Name = "AddrCanv";
      this.AddrCanv.Size = new System.Drawing.Size(630, 272);
      this.AddrCanv.TabIndex = 0;
      // 
      // WizPageUnit
      // 
      this.WizPageUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
      this.WizPageUnit.AntiAlias = false;
      this.WizPageUnit.Controls.Add(this.OrgUnitCanv);
      this.WizPageUnit.Location = new System.Drawing.Point(7, 72);
      this.WizPageUnit.Name = "WizPageUnit";
      this.WizPageUnit.PageDescription = "Wybór macierzystej jednostki organizacyjnej i stanowiska pracy";
      this.WizPageUnit.PageTitle = "Jednostka organizacyjna i stanowisko";
      this.WizPageUnit.Size = new System.Drawing.Size(630, 272);
      this.WizPageUnit.Style.Class = "";
      this.WizPageUnit.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.WizPageUnit.StyleMouseDown.Class = "";
      this.WizPageUnit.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.WizPageUnit.StyleMouseOver.Class = "";
      this.WizPageUnit.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.WizPageUnit.TabIndex = 11;
      // 
      // OrgUnitCanv
      // 
      this.OrgUnitCanv.Dock = System.Windows.Forms.DockStyle.Fill;
      this.OrgUnitCanv.Location = new System.Drawing.Point(0, 0);
      this.OrgUnitCanv.Name = "OrgUnitCanv";
      this.OrgUnitCanv.Size = new System.Drawing.Size(630, 272);
      this.OrgUnitCanv.TabIndex = 0;
      // 
      // WizardPageIndentifiers
      // 
      this.WizardPageIndentifiers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
      this.WizardPageIndentifiers.AntiAlias = false;
      this.WizardPageIndentifiers.Controls.Add(this.PersonIdentifiers);
      this.WizardPageIndentifiers.Location = new System.Drawing.Point(7, 72);
      this.WizardPageIndentifiers.Name = "WizardPageIndentifiers";
      this.WizardPageIndentifiers.PageDescription = "Identyfikacja za pomocą pastylki, karty tachografu, telefonu...";
      this.WizardPageIndentifiers.PageTitle = "Identyfikacja pracownika";
      this.WizardPageIndentifiers.Size = new System.Drawing.Size(630, 272);
      this.WizardPageIndentifiers.Style.Class = "";
      this.WizardPageIndentifiers.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.WizardPageIndentifiers.StyleMouseDown.Class = "";
      this.WizardPageIndentifiers.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.WizardPageIndentifiers.StyleMouseOver.Class = "";
      this.WizardPageIndentifiers.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.WizardPageIndentifiers.TabIndex = 12;
      // 
      // PersonIdentifiers
      // 
      this.PersonIdentifiers.Dock = System.Windows.Forms.DockStyle.Fill;
      this.PersonIdentifiers.Location = new System.Drawing.Point(0, 0);
      this.PersonIdentifiers.Name = "Indentifiers";
      this.PersonIdentifiers.Padding = new System.Windows.Forms.Padding(10);
      this.PersonIdentifiers.Size = new System.Drawing.Size(630, 272);
      this.PersonIdentifiers.TabIndex = 0;
      // 
      // FWizPerson
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(644, 402);
      this.Controls.Add(this.WizardPerson);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FWizPerson";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Konto pracownika";
      this.WizardPerson.ResumeLayout(false);
      this.WizPageWelcome.ResumeLayout(false);
      this.WizPageName.ResumeLayout(false);
      this.WizPageAddr.ResumeLayout(false);
      this.WizPageUnit.ResumeLayout(false);
      this.WizardPageIndentifiers.ResumeLayout(false);
      this.ResumeLayout(false);

		}
		#endregion

  }
}
