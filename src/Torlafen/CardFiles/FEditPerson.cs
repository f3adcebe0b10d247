/*
 * Dialog for creating or editing one person's record, split into four pages (name, address,
 * position, identifiers) that are picked from a side menu of buttons, not from the hidden tabs.
 * The caller sets IdUser, IdOwner and EditPage before the form loads. On load the chosen page is
 * selected and SetContent fills every page from BasePersonalRead. On save, CheckData copies and
 * validates the page fields into a BasePersonalEdit and stops at the first error with a message.
 * Only when that succeeds and the save returns an id is a worker-change message posted and the
 * dialog closed with OK.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Data.SqlTypes;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using DevComponents.DotNetBar;

using Torlafen.Kernel;
using Torlafen.LangTools;
using FentaTo;
using Torlafen.DBTools;
using Torlafen.Plugins;
using Torlafen.CardFiles.Canvas;
using Torlafen.ResData.Properties;

namespace Torlafen.CardFiles
{
    /// <summary>
    /// Okno edycyjne danych
    /// </summary>
    public partial class FEditPerson : Form, ILocalizable, IFormPlugin
    {
        /// <summary>
        /// Page identifiers; their integer values are the tab indexes, so this order must match the
        /// order of tabControl1.Tabs (name, address, position, identifiers), since the menu button
        /// tags and the load step both use them as indexes.
        /// </summary>
        public enum EPageEditPerson
        {
            TabName,
            TabAddress,
            TabAppoint,
            TabIdentifiers,
        }
        /// <summary>
        /// Page shown on load; 0 is TabName, so the name page opens unless EditPage is set.
        /// </summary>
        private EPageEditPerson mTabNr = 0;
        private int mIdUser = SqlStmt.NullInt;    // zawiera ID edytowanej osoby (modyfikacja), lub SqlStmt.NullInt (nowa osoba)
        /// <summary>
        /// Unit owning the person; CheckData overwrites it with the unit chosen in the position
        /// page, so after a save IdOwner reports the saved unit.
        /// </summary>
        private int mIdOwner = SqlStmt.NullInt;


        public FEditPerson()
        {
            // Localize runs after InitializeComponent so translated texts replace the designer
            // texts.
            InitializeComponent();
            Localize();
            NameCanv.CheckBoxAddress.Visible = false;
            // Each menu button stores its page number in Tag; BItem_Click and FEditPerson_Load
            // read it back as the tab index.
            BItemName.Tag = (int)EPageEditPerson.TabName;
            BItemAddress.Tag = (int)EPageEditPerson.TabAddress;
            BItemAppoint.Tag = (int)EPageEditPerson.TabAppoint;
            BItemIdentifiers.Tag = (int)EPageEditPerson.TabIdentifiers;
        }

        public Torlafen.Plugins.FormInfo Info { get; set; }
        /// <summary>
        /// The form supplies no icon or images of its own to the plugin host.
        /// </summary>
        public Icon FormIcon { get => null; }
        public Dictionary<EFormImage, Image> FormImages { get => null; }

        public void Localize()
        {
            // Without a localizer the designer texts stay in place; the tab captions are never
            // translated because the tabs are not visible.
            if (LC.Localizer != null)
            {
                Text = LC.Localizer["CardFiles.FEditPersonTitle"];
                BItemName.Text = LC.Localizer["CardFiles.EPTabName"];
                BItemAppoint.Text = LC.Localizer["CardFiles.EPTabAppoint"];
                BItemAddress.Text = LC.Localizer["CardFiles.EPTabAddress"];
                BItemIdentifiers.Text = LC.Localizer["CardFiles.Identification"];
            }
        }

        /// <summary>
        /// ID edytowanej osoby
        /// </summary>
        public int IdUser
        {
            set { mIdUser = value; }
            get { return mIdUser; }
        }

        public int IdOwner
        {
            set { mIdOwner = value; }
            get { return mIdOwner; }
        }

        public EPageEditPerson EditPage
        {
            set { mTabNr = value; }
            get { return mTabNr; }
        }

        /// <summary>
        /// Prepares each page control through its own initializer; nothing in this form calls it,
        /// so the caller decides when it runs.
        /// </summary>
        public void InitContent()
        {
            AddrCanv.Init();
            NameCanv.Init();
            OrgUnitCanv.Init();
            PersonIndentifiers.Initialize();
        }

        public void SetContent(int id)
        {
            // A negative id skips loading and leaves the pages empty, as for a new person.
            if (id < 0) return;
            BasePersonalRead dat = new BasePersonalRead();
            // If the read fails, no field is touched and the pages keep their current content.
            if (dat.Read(id))
            {
                //strona name
                //Imie i nazwisko
                NameCanv.TextBoxName.Text = dat.Name;
                NameCanv.TextBoxSurname.Text = dat.LastName;
                NameCanv.TextBoxAcronym.Text = dat.ToString(dat.Acronym);
                //ID
                NameCanv.TextBoxIdentityCard.Text = dat.ToString(dat.IdCard);
                NameCanv.TextBoxDriverLicense.Text = dat.ToString(dat.DriverLic);
                NameCanv.TextBoxPesel.Text = dat.ToString(dat.Pesel);
                //zdjecie
                NameCanv.PBoxPhoto.Image = GetImage(dat.Photo);
                // UserPhoto records whether a stored photo was loaded; CheckData saves a photo
                // only while this flag is set.
                NameCanv.UserPhoto = NameCanv.PBoxPhoto.Image != null;
                //data urodzin
                if (!dat.DateOfBirth.IsNull)
                {
                    // The picker is marked checked before its value is set; CheckData reads the
                    // birth date only when it is checked, so a record without a date stays without
                    // one.
                    NameCanv.BirthDatePicker.LockUpdateChecked =true;
                    NameCanv.BirthDatePicker.Value = dat.DateOfBirth.Value;
                }

                //adres
                AddrCanv.TextBoxStrAddr.Text = dat.ToString(dat.StreetAddr);
                AddrCanv.TextBoxCity.Text = dat.ToString(dat.City);
                AddrCanv.TextBoxPostCode.Text = dat.ToString(dat.PostCode);
                AddrCanv.TextBoxPost.Text = dat.ToString(dat.Post);

                AddrCanv.TextBoxPhone.Text = dat.ToString(dat.Phone);
                AddrCanv.TBoxEmail.Text = dat.ToString(dat.Email);
                AddrCanv.TextBoxCellPhone.Text = dat.ToString(dat.CellPhone);

                //kraj z listy                
                AddrCanv.CBCountryCode.IdCountry = dat.IdCountry.IsNull ? SqlStmt.NullInt : dat.IdCountry.Value;

                //region                
                AddrCanv.ComboBoxState.Text = dat.ToString(dat.State);

                //appointment
                //jednostka macierzysta
                OrgUnitCanv.CHB_PrivRoutesPermission.Checked =  !dat.PrivRoutesPermission.IsNull && dat.PrivRoutesPermission.Value;
                OrgUnitCanv.ComboBoxAppoint.Text = dat.ToString(dat.Appointment);
                OrgUnitCanv.ComboBoxUnit.SelectedUnitId = dat.IdOwner.IsNull ? SqlStmt.NullInt : dat.IdOwner.Value;
                OrgUnitCanv.CHB_PrivRoutesPermission.Checked = !dat.PrivRoutesPermission.IsNull && dat.PrivRoutesPermission.Value;

                // A null cost-centre id becomes a null int?, which CheckData saves back as
                // SqlInt32.Null.
                OrgUnitCanv.comboMPK1.MPK = dat.IdMPK.IsNull ? (int?)null : dat.IdMPK.Value;

                //identifiers
                PersonIndentifiers.SetIdentifiers(dat.WorkerIdentifiers);
                // The identifiers control is given the person's id alongside the identifiers read
                // from the record.
                PersonIndentifiers.WorkerId = id;
            }
        }        

        /// <summary>
        /// Copies the page fields into dat and returns false at the first invalid one after showing
        /// an error message; fields copied before that point stay set in dat. Name, surname,
        /// acronym, a unique acronym, the base unit and the position are required; the other text
        /// fields are trimmed and stored as SQL null when empty.
        /// </summary>
        private bool CheckData(BasePersonalEdit dat)
        {
            dat.IdUser = mIdUser;
            //personalia
            //imie i nazwisko
            if (NameCanv.TextBoxName.Text.Length <= 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NullUserName"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            else
                dat.Name = NameCanv.TextBoxName.Text.Trim();
            if (NameCanv.TextBoxSurname.Text.Length <= 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NullSurname"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            else
                dat.LastName = NameCanv.TextBoxSurname.Text.Trim();
            if (NameCanv.TextBoxAcronym.Text.Length <= 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NullAcronym"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            else
            {
                // Uniqueness is checked against the workers cache, leaving out the person being
                // edited so that keeping one's own acronym is allowed.
                if (AcronymExists(NameCanv.TextBoxAcronym.Text, mIdUser))
                {
                    TorlafenMessageBox.Show(LC.Localizer["Messages.AcronymExists"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return false;
                }
                else
                    dat.Acronym = NameCanv.TextBoxAcronym.Text.Trim();
            }
            //ID            
            if (NameCanv.TextBoxIdentityCard.Text.Trim().Length <= 0)
                dat.IdCard = SqlString.Null;
            else
                dat.IdCard = NameCanv.TextBoxIdentityCard.Text.Trim();
            if (NameCanv.TextBoxDriverLicense.Text.Trim().Length <= 0)
                dat.DriverLic = SqlString.Null;
            else
                dat.DriverLic = NameCanv.TextBoxDriverLicense.Text.Trim();
            //nmer PESEL
            string txt = NameCanv.TextBoxPesel.Text.Trim();
            // An empty PESEL is stored as null; a non-empty one must pass FPersonals.CorrectPesel
            // or the save is refused.
            if (txt.Length <= 0)
                dat.Pesel = SqlString.Null;
            else
                if (FPersonals.CorrectPesel(txt))
                    dat.Pesel = txt;
                else
                {
                    TorlafenMessageBox.Show(LC.Localizer["Messages.PeselError"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return false;
                }
            //data urodzin
            if(NameCanv.BirthDatePicker.LockUpdateChecked)
                dat.DateOfBirth = NameCanv.BirthDatePicker.Value;

            //zdjecie
            if (NameCanv.UserPhoto)
                dat.Photo = GetBytesFromImg(NameCanv.PBoxPhoto.Image);
            else
                dat.Photo = null;

            //adres
            if (AddrCanv.TextBoxStrAddr.Text.Trim().Length <= 0)
                dat.StreetAddr = SqlString.Null;
            else
                dat.StreetAddr = AddrCanv.TextBoxStrAddr.Text.Trim();

            if (AddrCanv.TextBoxCity.Text.Trim().Length <= 0)
                dat.City = SqlString.Null;
            else
                dat.City = AddrCanv.TextBoxCity.Text.Trim();

            if (AddrCanv.TextBoxPostCode.Text.Trim().Length <= 0)
                dat.PostCode = SqlString.Null;
            else
                dat.PostCode = AddrCanv.TextBoxPostCode.Text.Trim();

            if (AddrCanv.TextBoxPost.Text.Trim().Length <= 0)
                dat.Post = SqlString.Null;
            else
                dat.Post = AddrCanv.TextBoxPost.Text.Trim();

            if (AddrCanv.TextBoxPhone.Text.Trim().Length <= 0)
                dat.Phone = SqlString.Null;
            else
                dat.Phone = AddrCanv.TextBoxPhone.Text.Trim();

            if (AddrCanv.TextBoxCellPhone.Text.Trim().Length <= 0)
                dat.CellPhone = SqlString.Null;
            else
                dat.CellPhone = AddrCanv.TextBoxCellPhone.Text.Trim();

            if (AddrCanv.TBoxEmail.Text.Trim().Length <= 0)
                dat.Email = SqlString.Null;
            else
            {
                // IsMatch accepts the text if the pattern is found in it, and then the whole
                // trimmed text is stored; case is ignored.
                Regex reEmail = new Regex(@"[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                if (reEmail.IsMatch(AddrCanv.TBoxEmail.Text.Trim()))
                    dat.Email = AddrCanv.TBoxEmail.Text.Trim();
                else
                {
                    TorlafenMessageBox.Show(LC.Localizer["Messages.ErrEmail"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return false;
                }
            }

            //kraj                 
            if (AddrCanv.CBCountryCode.IdCountry == SqlStmt.NullInt)
                dat.IdCountry = SqlInt32.Null;
            else
                dat.IdCountry = AddrCanv.CBCountryCode.IdCountry;

            //region            
            if (AddrCanv.ComboBoxState.SelectedIndex < 0)
                dat.IdState = SqlInt32.Null;
            else
                dat.IdState = ((RegionCacheObj)AddrCanv.ComboBoxState.SelectedItem).Index;
          

            //stanowisko
            if (OrgUnitCanv.ComboBoxUnit.SelectedUnitId == SqlStmt.NullInt)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NullBaseUnit"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            else
                dat.IdOwner = mIdOwner = OrgUnitCanv.ComboBoxUnit.SelectedUnitId;

            if (OrgUnitCanv.ComboBoxAppoint.SelectedIndex < 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NullAppoint"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            else
                dat.IdAppointment =((AppointmentObj)OrgUnitCanv.ComboBoxAppoint.SelectedItem).Index;

            //identifiers
            dat.UpdatedIdentifiers.AddRange(PersonIndentifiers.UpdatedIdentifiers);
            dat.NewIdentifiers.AddRange(PersonIndentifiers.NewIdentifiers);
            dat.DeletedIdentifiers.AddRange(PersonIndentifiers.DeletedIdentifiers);

            dat.PrivRoutesPermission = OrgUnitCanv.CHB_PrivRoutesPermission.Checked;
            dat.IdMPK = OrgUnitCanv.comboMPK1.MPK.HasValue ? new SqlInt32(OrgUnitCanv.comboMPK1.MPK.Value) : SqlInt32.Null;
            // GlobalID is always saved as null from this dialog.
            dat.GlobalID = SqlString.Null;

            return true;
        }

        /// <summary>
        /// Returns true when any cached worker other than editedIdUser has the same acronym,
        /// compared trimmed and lower-cased, so "ABC " matches "abc". If the workers cache is not
        /// available it returns false and the check is skipped.
        /// </summary>
        private bool AcronymExists(string acronim, int editedIdUser)
        {
            WorkersCache workersCache = (AGS.CacheMgr.GetCache(DataTypes.CardFiles.EWorkers)) as WorkersCache;
            if (workersCache == null) return false;

            foreach (WorkerCacheObj workerCacheObj in workersCache.Items)
                if (workerCacheObj.Index != editedIdUser && workerCacheObj.Acronym.ToLower().Trim().Equals(acronim.ToLower().Trim()))
                    return true;
            return false;
        }

        private void FEditPerson_Load(object sender, EventArgs e)
        {
            // Runs on load, so IdUser and EditPage have to be set before the form is shown; later
            // changes do not reload the pages.
            this.tabControl1.SelectedTabIndex = (int)mTabNr;
            // Only the button whose Tag equals the chosen page is checked, which keeps the menu in
            // step with the selected tab.
            BItemName.Checked = (int)BItemName.Tag == (int)mTabNr;
            BItemAddress.Checked = (int)BItemAddress.Tag == (int)mTabNr;
            BItemAppoint.Checked = (int)BItemAppoint.Tag == (int)mTabNr;
            BItemIdentifiers.Checked = (int)BItemIdentifiers.Tag == (int)mTabNr;
            SetContent(mIdUser);

        }

        

        private void LogoButtons_ClickSave(object sender, EventArgs e)
        {
            BasePersonalEdit dat = new BasePersonalEdit();
            // Short-circuit order matters: Save runs only after CheckData succeeds, and a save
            // that returns SqlStmt.NullInt keeps the dialog open.
            if (CheckData(dat) && dat.Save() != SqlStmt.NullInt)
            {
                // The notification carries mIdUser as set before opening, not the id returned by
                // Save.
                AGS.CliConn.PostMsg(new Shared.Communication3.MSG_CardFileMsgPacket(DataTypes.CardFiles.EWorkers, DataTypes.ModTypes.EUserModify, mIdUser, AGS.ApplicationToken), typeof(Shared.Communication3.MSG_CardFileMsgReply));
                DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void LogoButtons_ClickHelp(object sender, EventArgs e)
        {
            AGS.ShowHelp(this, "FEditPerson");
        }

        private void BItem_Click(object sender, EventArgs e)
        {
            ButtonItem item = sender as ButtonItem;
            // The button's Tag holds the page number, which is used directly as the tab index.
            tabControl1.SelectedTabIndex = (int)item.Tag;
        }
        /// <summary>
        /// Konwersja z tablicy bajtów do obrazka
        /// </summary>
        /// <param name="tab">tablica bajtów</param>
        /// <returns>gotowa do wyświetlania bitmapa</returns>
        public static Bitmap GetImage(byte[] tab)
        {
            // A null byte array, such as a record without a photo, gives no image.
            if (tab == null) return null;
            // The memory stream is not closed here; the Bitmap keeps reading from it.
            return new Bitmap(new MemoryStream(tab));
        }

        /// <summary>
        /// Konwersja Image na tablicę bajtów
        /// </summary>
        /// <param name="img">obraz</param>
        /// <returns>tablica bajtów, która może być zapisana w bazie danych</returns>
        public static byte[] GetBytesFromImg(Image img)
        {
            if (img == null) return null;
            // Copying into a new Bitmap before saving means any Image type is written the same
            // way, always as JPEG, whatever its source format.
            Bitmap btm = new Bitmap(img);
            MemoryStream ms = new MemoryStream();
            btm.Save(ms, ImageFormat.Jpeg);
            return ms.ToArray();
        }

        /// <summary>
        /// konwersja domyślnego zdjęcia na odpowiednie pod względem płci
        /// </summary>
        /// <param name="name">imię osoby</param>
        /// <returns>domyślny obraz</returns>
        public static Bitmap GetDefaultImg(string name)
        {
            // Chooses the default picture from the last letter of the trimmed, lower-cased first
            // name: "Anna " becomes "anna", which ends in 'a' and gives woman128; "Jan" and an
            // empty name give man128.
            string txt = name.Trim().ToLower();
            if (txt.Length == 0) return Resources.man128; //mężczyzna
            if (txt[txt.Length - 1] == 'a') return Resources.woman128; //kobieta
            return Resources.man128; //domyślnie mężczyzna
        }
    }
}
