/*
 * Lets the user add or edit a tachograph company card as a name plus a serial number, and fills
 * the serial in from a card reader. The constructor sets texts, the picture and the helper only
 * for the tachograph company card type. In that case it also starts a timer that polls registry
 * values every three seconds while the form is visible. On OK the entries are validated, passed to
 * the helper as a new or modified record depending on edit mode, and subscribers of the change
 * event are notified. Any change to the serial field resets the card picture to its empty state,
 * so the active picture shows only right after a reader fills the field.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.ResData.Properties;
using Microsoft.Win32;

namespace Torlafen.BaseForms
{
    /// <summary>
    /// Delegat do zdarzenia zmiany w słowniku kart firmowych tachografu
    /// </summary>
    public delegate void DictCompanyCardsChangedDelegate();
    
    /// <summary>
    /// Klasa odpowiedzialna za wyświetlenie widoku dodawania lub edycji słownika karty firmowej tachografu
    /// </summary>
    public class FormDict_AddMod : Form
    {
        /// <summary>
        /// Overwritten by the constructor; true makes OK call ModValue, false makes it call
        /// SaveValue, and the value also picks the window title.
        /// </summary>
        private bool EditMode=true;
        private string mCompanyName="";
        private string mSerialNumber="";
        /// <summary>
        /// Same object as mHelper, cast in the constructor; stays null unless the form type is the
        /// tachograph company card.
        /// </summary>
        private TachoCompanyCardsHelper TachoHelper;
        /// <summary>
        /// Zmienna przechowująca identyfikator karty firmowej
        /// </summary>
        public int IdCompanyCard = -1;
        private IDictionaryHelper mHelper;
        /// <summary>
        /// Polls the reader state; it is created in InitTachoTimer and, since it is not added to
        /// the components container, disposed separately in Dispose.
        /// </summary>
        private Timer TmTacho;
        private IContainer components;
        private OkCancelLogo okCancelLogo1;
        private TextBox TBValue1;
        private TextBox TBValue2;
        private Label Label1;
        private Label Label2;
        private Label LabDesc;
        private PictureBox ImgTacho;
        private BevelLine BLineCaption;
        /// <summary>
        /// Zdarzenie zmiany w słowniku kart firmowych tachografu
        /// </summary>
        public event DictCompanyCardsChangedDelegate OnDictCompanyCardsChanged;

        /// <summary>
        /// Numer seryjny karty firmowej
        /// </summary>
        public string SerialNumber
        {
            get
            {
                return mSerialNumber;
            }
            set
            {
                mSerialNumber = value;
                // Writing the text box raises its TextChanged handler, which resets the card
                // picture.
                TBValue2.Text = value;
            }
        }

        /// <summary>
        /// Nazwa karty firmowej
        /// </summary>
        public string CompanyName
        {
            get
            {
                return mCompanyName;
            }
            set
            {
                mCompanyName = value;
                // Only the text box is kept in step here; the OK handler reads the text box, not
                // this field.
                TBValue1.Text = value;
            }
        }

        /// <summary>
        /// Konstruktor klasy <see cref="FormDict_AddMod"/>
        /// </summary>
        /// <param name="type">Przyjmuje wartość z <see cref="FormDictType"/></param>
        /// <param name="isEditMode">Określa, czy w oknie włączona jest edycja</param>
        /// <param name="helper">Obiekt pomocnika edycji kart firmowych tachografu</param>
        public FormDict_AddMod(FormDictType type, bool isEditMode, IDictionaryHelper helper)
        {
            // The controls must exist before the localized texts below are assigned to them.
            InitializeComponent();
            EditMode = isEditMode;
            mHelper = helper;
            if (type == FormDictType.TachoCompanyCard)
            {
                Label1.Text = LC.Localizer["CardFiles.CompanyCardName"];
                Label2.Text = LC.Localizer["CardFiles.SerialNumber"];
                LabDesc.Text = LC.Localizer["CardFiles.InsertTachoCard"];
                BLineCaption.Text = LC.Localizer["CardFiles.TachoTitle_AddCard"];
                Text = EditMode ? LC.Localizer["CardFiles.ModTachoCompanyCard"] : LC.Localizer["CardFiles.AdddTachoCompanyCard"];
                ImgTacho.Image = Resources.TachoCardEmpty;
                // Throws InvalidCastException if the helper passed for this type is of another
                // class.
                TachoHelper = (TachoCompanyCardsHelper)mHelper;
                TBValue2.TextChanged += TBValue2_TextChanged;
                okCancelLogo1.LogoVisible = false;
                // Polling starts only for this form type; for other types no timer exists and
                // Dispose skips it.
                InitTachoTimer();
            }
        }

        /// <summary>
        /// Clears the active picture whenever the serial changes, whether it was typed by the user
        /// or written by the timer or the SerialNumber setter.
        /// </summary>
        private void TBValue2_TextChanged(object sender, EventArgs e)
        {
            ImgTacho.Image = Resources.TachoCardEmpty;
        }

        /// <summary>
        /// Raises the change event; the null check avoids a NullReferenceException when nobody has
        /// subscribed.
        /// </summary>
        private void DictCompanyCardsChanged()
        {
            if (OnDictCompanyCardsChanged != null)
                OnDictCompanyCardsChanged();  
        }

        /// <summary>
        /// Validates both fields and stores them. These locals hide the CompanyName and
        /// SerialNumber properties, so their backing fields are not updated here. The name is
        /// trimmed, so a name made only of spaces is rejected, while the serial is taken as typed.
        /// </summary>
        private void okCancelLogo1_ClickOk(object sender, EventArgs e)
        {
            string CompanyName = TBValue1.Text.Trim();
            if (string.IsNullOrEmpty(CompanyName))
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.EmptyCompanyName"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                // Setting DialogResult to None keeps a modal dialog from closing with this click,
                // so the user can correct the field.
                DialogResult = DialogResult.None;
                return;
            }
            string SerialNumber = TBValue2.Text;
            if (string.IsNullOrEmpty(SerialNumber))
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.EmptyTachoCardSerial"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                DialogResult = DialogResult.None;
                return;
            }
            // In edit mode, IdCompanyCard selects the record to modify; it is -1 unless the caller
            // assigned it.
            if (EditMode)
                TachoHelper.ModValue(IdCompanyCard,CompanyName,SerialNumber);
            else
                TachoHelper.SaveValue(CompanyName,SerialNumber);
            // Reached only after a save or modify call; both validation failures return before
            // this point.
            DictCompanyCardsChanged();
        }

        #region Timer
        /// <summary>
        /// Uses a 3000 ms interval; the VisibleChanged handler disables the timer while the form is
        /// hidden and re-enables it when the form is shown.
        /// </summary>
        private void InitTachoTimer()
        {
            TmTacho = new Timer();
            TmTacho.Interval = 3000;
            TmTacho.Tick += new EventHandler(TmTacho_Tick);
            TmTacho.Start();
            VisibleChanged += (s, e) => TmTacho.Enabled = Visible;
        }

        /// <summary>
        /// Each tick does nothing once the serial field holds text, so a typed or already read
        /// number is never overwritten. Otherwise it reads the reader state from the registry and
        /// gives up quietly at the first missing or stale value. Any exception is swallowed,
        /// leaving the field unchanged.
        /// </summary>
        private void TmTacho_Tick(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(TBValue2.Text))
                    return;
                ImgTacho.Image = Resources.TachoCardEmpty;
                RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\LANNOBEXTechnologia\TachoService");
                if (key == null)
                    return;

                object val = key.GetValue("LastStateTime");
                if (val == null)
                    return;
                // LastStateTime is read as UTC DateTime ticks. An unparseable value leaves 0, so
                // the computed age is huge and the tick returns. A state written 4 s ago passes;
                // one written 12 s ago does not.
                long ticks = 0;
                long.TryParse(val.ToString(), out ticks);
                if (new TimeSpan(DateTime.UtcNow.Ticks - ticks).TotalSeconds > 10)
                    return;
                // CardNumber is tried first; 0 means no card is there, or that GetValue found the
                // value absent or unparseable.
                ulong CardID = GetValue(key.GetValue("CardNumber"));
                if (CardID <= 0)
                {
                    ulong cnt = GetValue(key.GetValue("ReadersCount"));
                    if (cnt <= 0)
                        return;
                    // Scans Card1Number up to Card(cnt-1)Number and stops at the first nonzero
                    // one. With ReadersCount 3 it checks Card1Number and Card2Number; with 1 it
                    // checks none.
                    for (ulong i = 1; i < cnt; i++)
                    {
                        CardID = GetValue(key.GetValue("Card" + i.ToString() + "Number"));
                        if (CardID > 0)
                            break;
                    }
                    if (CardID <= 0)
                        return;
                }
                // The text is set before the image because this assignment raises
                // TBValue2_TextChanged, which would replace an earlier active image with the empty
                // one.
                TBValue2.Text = CardID.ToString().Trim();
                ImgTacho.Image = Resources.TachoCardActive;
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Converts a registry value to ulong through its string form; null, negative, non-numeric
        /// or too large values all give 0, which callers treat as no card.
        /// </summary>
        private ulong GetValue(object obj)
        {
            if (obj == null)
                return 0;
            ulong result = 0;
            ulong.TryParse(obj.ToString(), out result);
            return result;
        }
        #endregion Timer

        /// <summary>
        /// Zwalnia używane zasoby.
        /// </summary>
        /// <param name="disposing">Określa, czy zwalniać zasoby zarządzane</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            // The timer is not owned by components, so it is disposed here separately.
            if (disposing && TmTacho != null)
                TmTacho.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Both text boxes accept at most 50 characters; for the tachograph type the constructor
        /// replaces the label and caption texts set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.okCancelLogo1 = new OkCancelLogo();
            this.TBValue1 = new TextBox();
            this.TBValue2 = new TextBox();
            this.Label1 = new Label();
            this.Label2 = new Label();
            this.LabDesc = new Label();
            this.ImgTacho = new PictureBox();
            this.BLineCaption = new BevelLine();
            ((ISupportInitialize)(this.ImgTacho)).BeginInit();
            this.SuspendLayout();
            // 
            // okCancelLogo1
            // 
            this.okCancelLogo1.Dock = DockStyle.Bottom;
            this.okCancelLogo1.Location = new Point(0, 243);
            this.okCancelLogo1.MinimumSize = new Size(0, 48);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new Size(464, 48);
            this.okCancelLogo1.TabIndex = 2;
            this.okCancelLogo1.ClickOk += new OkCancelLogo.EventHandler(this.okCancelLogo1_ClickOk);
            // 
            // TBValue1
            // 
            this.TBValue1.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.TBValue1.Location = new Point(197, 50);
            this.TBValue1.MaxLength = 50;
            this.TBValue1.Name = "TBValue1";
            this.TBValue1.Size = new Size(216, 20);
            this.TBValue1.TabIndex = 0;
            // 
            // TBValue2
            // 
            this.TBValue2.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.TBValue2.Location = new Point(198, 109);
            this.TBValue2.MaxLength = 50;
            this.TBValue2.Name = "TBValue2";
            this.TBValue2.Size = new Size(215, 20);
            this.TBValue2.TabIndex = 1;
            // 
            // Label1
            // 
            this.Label1.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Label1.AutoSize = true;
            this.Label1.Location = new Point(194, 32);
            this.Label1.Name = "Label1";
            this.Label1.Size = new Size(35, 13);
            this.Label1.TabIndex = 3;
            this.Label1.Text = "label1";
            // 
            // Label2
            // 
            this.Label2.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.Label2.AutoSize = true;
            this.Label2.Location = new Point(194, 91);
            this.Label2.Name = "Label2";
            this.Label2.Size = new Size(35, 13);
            this.Label2.TabIndex = 4;
            this.Label2.Text = "label1";
            // 
            // LabDesc
            // 
            this.LabDesc.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.LabDesc.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.LabDesc.Location = new Point(195, 151);
            this.LabDesc.Name = "LabDesc";
            this.LabDesc.Size = new Size(204, 30);
            this.LabDesc.TabIndex = 5;
            this.LabDesc.Text = "Włóż kartę do czytnika lub wpisz jej numer seryjny";
            // 
            // ImgTacho
            // 
            this.ImgTacho.Location = new Point(21, 32);
            this.ImgTacho.Name = "ImgTacho";
            this.ImgTacho.Size = new Size(138, 193);
            this.ImgTacho.SizeMode = PictureBoxSizeMode.AutoSize;
            this.ImgTacho.TabIndex = 6;
            this.ImgTacho.TabStop = false;
            // 
            // BLineCaption
            // 
            this.BLineCaption.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.BLineCaption.Angle = 90;
            this.BLineCaption.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.BLineCaption.ForeColor = Color.DarkBlue;
            this.BLineCaption.Location = new Point(12, 4);
            this.BLineCaption.Name = "BLineCaption";
            this.BLineCaption.Size = new Size(440, 18);
            this.BLineCaption.TabIndex = 7;
            this.BLineCaption.Text = "Dodaj kartę";
            // 
            // FormDict_AddMod
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(464, 291);
            this.Controls.Add(this.BLineCaption);
            this.Controls.Add(this.ImgTacho);
            this.Controls.Add(this.LabDesc);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.TBValue2);
            this.Controls.Add(this.TBValue1);
            this.Controls.Add(this.okCancelLogo1);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MaximumSize = new Size(480, 330);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(480, 330);
            this.Name = "FormDict_AddMod";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "FormDict_AddMod";
            ((ISupportInitialize)(this.ImgTacho)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
