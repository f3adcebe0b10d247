/*
 * A WinForms dialog that shows dictionary entries supplied by an IDictionaryHelper and lets the
 * user add, edit and delete them. InitializeHelper must be called after construction. It copies
 * titles, column captions and text limits from the helper, picks one of three layouts from the
 * helper's runtime type, and then loads the list through the helper. In the standard layout,
 * values are typed into TextBoxNew and saved with ButtonAdd, and editing is tracked in mEditMode
 * and mEditId. The tachograph card layout edits rows through a FormDict_AddMod dialog and
 * re-raises its change event, while the environmental protection layout adds a menu item that
 * opens FormCo2States for the selected row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Torlafen.Kernel;
using Torlafen.CommonComp;
using Torlafen.LangTools;
using Torlafen.ResData;

namespace Torlafen.BaseForms
{
    /// <summary>
    /// Formularz słownika
    /// </summary>
    public class FormDict : Form, ILocalizable
    {
        /// <summary>
        /// Picks the behaviour of MnuItemAdd_Click and MnuItemMod_Click and which extra controls
        /// exist; it is set only by InitializeHelper.
        /// </summary>
        public enum FormDictType
        {
            TachoCompanyCardsForm,	// Formularz tachometrów przedsiębiorstwa
            EnvironmentalProtectionForm,  // Formularz Ochrona Srodowiska
			StandardForm            // Standardowa wersja
        }

        /// <summary>
        /// Pomocnik słownika
        /// </summary>
        private IDictionaryHelper mHelper;

        /// <summary>
        /// Holds the last value that SaveValue or ModValue accepted, exposed through LastValue; it
        /// stays empty if nothing is saved successfully.
        /// </summary>
        private string mSavedValue = "";

        /// <summary>
        /// True from choosing edit in the standard or environmental layout until the next save or
        /// mouse press on the list; it makes ButtonAdd_Click modify instead of add.
        /// </summary>
        private bool mEditMode;

        /// <summary>
        /// Tag id of the row being edited, captured when editing starts and read only while
        /// mEditMode is true.
        /// </summary>
        private int mEditId;

        private FormDictType FormType = FormDictType.StandardForm;

        /// <summary>
        /// Podaj ostatnia wartość
        /// </summary>
        public string LastValue
        {
            get { return mSavedValue; }
        }
        /// <summary>
        /// Formularz słownika
        /// </summary>
        public FormDict() 
		{
            // Localize must run after InitializeComponent because it writes to the controls;
            // InitializeHelper later overwrites the title, caption and column texts with the
            // helper's values.
            InitializeComponent();
            Localize();

            // Takes Enter and Esc handling from the OkCancelLogo buttons, so Enter triggers that
            // control's accept button and not ButtonAdd.
            AcceptButton = okCancelLogo1.AcceptButton;
            CancelButton = okCancelLogo1.CancelButton;


            Button_Add.Image = Torlafen.ResData.Properties.Resources.Add16;

        }

        /// <summary>
        /// Wykonaj lokalizacje
        /// </summary>
        public void Localize()
        {
            // Without a localizer, the designer's Polish texts stay in place.
            if (LC.Localizer != null)
            {
                Text = LC.Localizer["CardFiles.DictTitle"];
                BLineCaption.Text = LC.Localizer["CardFiles.DictionaryTitle"];
                ButtonAdd.Text = LC.Localizer["Common.Button_Save"];
                MnuItemMod.Text = LC.Localizer["Common.Button_Mod"];
                MnuItemDel.Text = LC.Localizer["Common.Button_Del"];
                ColumnLp.Text = LC.Localizer["Common.Lp"];
                ColumnValue.Text = LC.Localizer["Common.Value"];
                Button_Add.Text = LC.Localizer["CardFiles.AddTitle"];
            }
        }

        #region TachoCompanyCards

        /// <summary>
        /// Zdarzenie zmiany stanu kart firmowych
        /// </summary>
        public event DictCompanyCardsChangedDelegate OnDictCompanyCardsChanged;
        #endregion
        /// <summary>
        /// Zainicjuj helper
        /// </summary>
        /// <param name="helper">Helper słownika</param>
        /// <returns></returns>
        public bool InitializeHelper(IDictionaryHelper helper)
        {
            // A null helper is rejected with an exception; otherwise the method always returns
            // true.
            if (helper == null)
            {
                throw new ArgumentException("Argument \"helper\" is not a IDictionaryHelper");
            }

            mHelper = helper;
            FormType = FormDictType.StandardForm;

            Text = mHelper.DictionaryTitle;
            BLineCaption.Text = mHelper.ListTitle;
            ColumnLp.Text = mHelper.ColumnLp;
            ColumnValue.Text = mHelper.Column1Value;
            TextBoxNew.CharacterCasing = mHelper.CharacterCasing;
            TextBoxNew.MaxLength = mHelper.MaxLength;
            // The two widenings add up: MaxLength 80 adds 100 to the form and the column, and
            // MaxLength 150 adds 100 + 200 = 300. The special layouts below then set absolute
            // sizes, which replace this.
            if (mHelper.MaxLength > 50)
            {
                Width += 100;
                ColumnValue.Width += 100;
            }
            if (mHelper.MaxLength > 100)
            {
                Width += 200;
                ColumnValue.Width += 200;
            }

            // The type checks run after the generic setup so the special layouts can override
            // sizes and captions; each check sets FormType independently.
            if (helper is TachoCompanyCardsHelper)
            {
                FormType = FormDictType.TachoCompanyCardsForm;
                InitTachoCompanyCardsForm();
            }

            if ( helper is EnvironmentalProtectionHelper )
            {
                FormType = FormDictType.EnvironmentalProtectionForm;
                InitEnvironmentalProtectionForm();
            }

            // Loading comes last so that the extra serial number column from the tachograph layout
            // exists before the helper fills the rows.
            FillTable();

            return true;
        }
        /// <summary>
        /// Inicjuj formularz Ochrona Srodowiska
        /// </summary>
        private void InitEnvironmentalProtectionForm()
        {
            // Sets a fixed size and inserts the add item at the top of the context menu; unlike
            // the tachograph layout, TextBoxNew and ButtonAdd stay visible for plain values.
            Size = new Size(800, 422);
            ColumnValue.Width = 700;
            MnuItemAdd = new ToolStripMenuItem();
            MnuItemAdd.Name = "MnuItemAddRateCo2";
            MnuItemAdd.Size = new System.Drawing.Size(107, 22);
            MnuItemAdd.Text = "Dodaj Stawki CO₂";
            MnuItemAdd.Click += MnuItemAdd_Click;
            ContextMenuLV.Items.Insert(0, MnuItemAdd);
        }


        /// <summary>
        /// Inicjuj formularz kart firmowych tachometrów
        /// </summary>
        private void InitTachoCompanyCardsForm()
        {
            // Adds a third column from Column2Value, which is why MnuItemMod_Click reads
            // SubItems[2]. It hides the text entry, grows the list by 25 pixels into the freed
            // space, and shows Button_Add in its place.
            Size = new Size(400, 422);

            ColumnSerialNumber = new ColumnHeader();
            ColumnSerialNumber.Text = mHelper.Column2Value;
            ColumnSerialNumber.Width = 150;
            ColumnValue.Width = 150;
            ListViewDict.Columns.Add(ColumnSerialNumber);

            MnuItemAdd = new ToolStripMenuItem();
            MnuItemAdd.Name = "MnuItemAdd";
            MnuItemAdd.Size = new System.Drawing.Size(107, 22);
            MnuItemAdd.Text = "Dodaj";
            MnuItemAdd.Click += MnuItemAdd_Click;
            ContextMenuLV.Items.Insert(0, MnuItemAdd);

            TextBoxNew.Visible = false;
            ButtonAdd.Visible = false;
            ListViewDict.Height += 25;
            okCancelLogo1.LogoVisible = false;
            Button_Add.Visible = true;
        }



        /// <summary>
        /// Kliknieto Dodaj Karte
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MnuItemAdd_Click(object sender, EventArgs e)
        {
            // The standard layout has no case, so nothing happens there; it also never creates
            // MnuItemAdd.
            switch (FormType)
            {
                case FormDictType.TachoCompanyCardsForm:
                    if (mHelper is TachoCompanyCardsHelper == false)
                    {
                        return;
                    }

                    // The full namespace name is needed because the plain name FormDictType here
                    // would resolve to the nested enum of this class.
                    FormDict_AddMod form = new FormDict_AddMod(Torlafen.BaseForms.FormDictType.TachoCompanyCards, false, mHelper);
                    form.OnDictCompanyCardsChanged += form_OnDictCompanyCardsChanged;
                    // ShowDialog blocks until the dialog closes, and the list is then reloaded to
                    // show whatever it saved.
                    form.ShowDialog();
                    FillTable();
                    break;

                case FormDictType.EnvironmentalProtectionForm:
                     // Row Tags are cast to int here, as in edit and delete, so the helper must
                     // store an int id in each item's Tag.
                     if (ListViewDict.SelectedItems.Count < 1)
                        {
                           return;
                        }
                    var formEnvProtRateCo2s = new Co2States.FormCo2States((int)ListViewDict.SelectedItems[0].Tag);
                    formEnvProtRateCo2s.ShowDialog();
                    break;
            }
        }

        /// <summary>
        /// Forwards the dialog's change notification to this form's own subscribers.
        /// </summary>
        void form_OnDictCompanyCardsChanged()
        {
 	        DictCompanyCardsChanged();
        }

        private void DictCompanyCardsChanged()
        {
          // Skips raising the event when no handler is attached.
          if (OnDictCompanyCardsChanged != null)
	        {
                OnDictCompanyCardsChanged();
            }
        }

        private void ContextMenuLV_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }



        /// <summary>
        /// Kliknieto Edytuj Karte
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MnuItemMod_Click(object sender, EventArgs e)
        {
            // Column 0 is the ordinal, column 1 the value and column 2 the serial number, so
            // SubItems[1] and SubItems[2] fill the edit dialog.
            if (FormType == FormDictType.TachoCompanyCardsForm)
            {
                if (mHelper is TachoCompanyCardsHelper == false)
                {
                    return;
                }

                FormDict_AddMod form = new FormDict_AddMod(Torlafen.BaseForms.FormDictType.TachoCompanyCards, true, mHelper);
                form.IdCompanyCard = (int)ListViewDict.SelectedItems[0].Tag;
                form.CompanyName = ListViewDict.SelectedItems[0].SubItems[1].Text.Trim();
                form.SerialNumber = ListViewDict.SelectedItems[0].SubItems[2].Text.Trim();
                form.OnDictCompanyCardsChanged += form_OnDictCompanyCardsChanged;
                form.ShowDialog();
                FillTable();
            }
            else
            {
                // Only prepares the edit by loading the text and remembering the id; the change is
                // written in ButtonAdd_Click.
                if (mHelper != null)
                {
                    if (ListViewDict.SelectedItems.Count < 1)
                    {
                        return;
                    }
                    mEditId = (int)ListViewDict.SelectedItems[0].Tag;
                    TextBoxNew.Text = ListViewDict.SelectedItems[0].SubItems[1].Text.Trim();
                    TextBoxNew.Focus();

                    mEditMode = true;
                }
            }
        }

        /// <summary>
        /// Kliknieto Usun Karte
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MnuItemDel_Click(object sender, EventArgs e)
        {
            // Deletes through the helper and reloads the list only when DelValue reports success.
            if (mHelper != null)
            {
                if (ListViewDict.SelectedItems.Count < 1)
                {
                    return;
                }

                int id = (int)ListViewDict.SelectedItems[0].Tag;
                if (mHelper.DelValue(id))
                {
                    FillTable();
                }
            }

            // Raised even when DelValue returns false, but not when nothing was selected, because
            // the early return leaves the method first.
            if (mHelper is TachoCompanyCardsHelper)
            {
                DictCompanyCardsChanged();
            }
        }



        /// <summary>
        /// Kliknieto na liscie wyszukiwania
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListViewDict_MouseDown(object sender, MouseEventArgs e)
        {
            // Any mouse press on the list cancels a pending edit and clears the text box, so an
            // edit must be saved before the list is clicked again.
            if (mEditMode)
            {
                mEditMode = false;
                TextBoxNew.Text = "";
            }

            if (e.Button == MouseButtons.Right)
            {
                // A right-click on a row shows edit and delete; on empty space, the menu appears
                // with only the add item and only in layouts that created MnuItemAdd.
                if (ListViewDict.GetItemAt(e.X,e.Y) != null)
                {
                    MnuItemDel.Visible = true;
                    MnuItemMod.Visible = true;

                    // ContextMenuStrip.Show expects screen coordinates, so the list-relative mouse
                    // point is converted first.
                    Point loc = ListViewDict.PointToScreen(new Point(e.X,e.Y));
                    ContextMenuLV.Show(loc);
                }
                else
                {
                    if (MnuItemAdd != null)
                    {
                        MnuItemDel.Visible = false;
                        MnuItemMod.Visible = false;
                        
                        Point loc = ListViewDict.PointToScreen(new Point(e.X,e.Y));
                        ContextMenuLV.Show(loc);
                    }
                }
            }
        }

        /// <summary>
        /// Zdarzenie ladowania formularza
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormDict_Load(object sender, EventArgs e)
        {
        }



        #region Tabela

        /// <summary>
        /// Pobierz liste rekordow
        /// </summary>
        private void GetAllRecords()
        {
            if (mHelper != null)
            {
                // The helper decides the row contents and Tags; the form relies only on the column
                // order and int Tags.
                mHelper.FillList(ListViewDict);
            }
        }

        /// <summary>
        /// Kliknieto Zapisz
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonAdd_Click(object sender, EventArgs e)
        {
            if (mHelper == null)
            {
                return;
            }

            // Input is trimmed, so blank or whitespace-only text is ignored.
            string value = TextBoxNew.Text.Trim();
            if (value.Length < 1)
            {
                return;
            }

            // ModValue uses the Tag of the row chosen for editing, stored when editing started,
            // so a later change of selection does not redirect it.
            if (mEditMode)
            {
                // A selected row is still required here, although the id itself comes from
                // mEditId.
                if (ListViewDict.SelectedItems.Count < 1)
                {
                    return;
                }
                int id = mEditId;

                // Edit mode ends and the text box is cleared even when ModValue fails; mSavedValue
                // changes only on success.
                if (mHelper.ModValue(id, value))
                {
                    mSavedValue = value;
                }
                mEditMode = false;
                TextBoxNew.Text = "";
                FillTable();
            }
            else
            {
                // When adding, the text box keeps its content, and the list reloads only if
                // SaveValue succeeds.
                if (mHelper.SaveValue(value))
                {
                    mSavedValue = value;
                    FillTable();
                }
            }

            
        }
        /// <summary>
        /// Wypelnij tabele
        /// </summary>
        private void FillTable()
        {
            // Clearing first keeps the helper's FillList from appending to the old rows.
            if (ListViewDict.Items.Count > 0)
            {
                ListViewDict.Items.Clear();
            }

            GetAllRecords();
        }
        #endregion

        /// <summary>
        /// The visible button in the tachograph layout reuses the context-menu add path.
        /// </summary>
        private void Button_Add_Click(object sender, EventArgs e)
        {
            MnuItemAdd_Click(sender, e);
        }

        #region Designer Part

        /// <summary>
        /// Created in code by the special layouts rather than by the designer, so it is null in the
        /// standard layout.
        /// </summary>
        private ToolStripMenuItem MnuItemAdd;

        /// <summary>
        /// Zdefiniowane komponenty
        /// </summary>
        private System.ComponentModel.IContainer components;

        private OkCancelLogo okCancelLogo1;

        private BevelLine BLineCaption;

        private ListView ListViewDict;

        private TextBox TextBoxNew;

        private Button ButtonAdd;

        private ContextMenuStrip ContextMenuLV;

        private ToolStripMenuItem MnuItemMod;

        private ToolStripMenuItem MnuItemDel;

        private ColumnHeader ColumnLp;

        /// <summary>
        /// Created only by InitializeTachoCompanyCardsForm, and null otherwise.
        /// </summary>
        private ColumnHeader ColumnSerialNumber;

        private ColumnHeader ColumnValue;

        /// <summary>
        /// Czyszczenie uzywanych komponentow
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The components container owns the context menu; the form's child controls are
            // disposed by base.Dispose.
            if (disposing)
            {
                if (components != null)
                {

                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Zbuduj zawartosc ekranu
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.ListViewDict = new System.Windows.Forms.ListView();
            this.ColumnLp = new System.Windows.Forms.ColumnHeader();
            this.ColumnValue = new System.Windows.Forms.ColumnHeader();
            this.ContextMenuLV = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MnuItemMod = new System.Windows.Forms.ToolStripMenuItem();
            this.MnuItemDel = new System.Windows.Forms.ToolStripMenuItem();
            this.TextBoxNew = new System.Windows.Forms.TextBox();
            this.ButtonAdd = new System.Windows.Forms.Button();
            this.Button_Add = new DevComponents.DotNetBar.ButtonX();
            this.BLineCaption = new Torlafen.Kernel.BevelLine();
            this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
            this.ContextMenuLV.SuspendLayout();
            this.SuspendLayout();
            // 
            // ListViewDict
            // 
            this.ListViewDict.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ListViewDict.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColumnLp,
            this.ColumnValue});
            this.ListViewDict.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ListViewDict.FullRowSelect = true;
            this.ListViewDict.GridLines = true;
            this.ListViewDict.HideSelection = false;
            this.ListViewDict.LabelWrap = false;
            this.ListViewDict.Location = new System.Drawing.Point(12, 24);
            this.ListViewDict.MultiSelect = false;
            this.ListViewDict.Name = "ListViewDict";
            this.ListViewDict.ShowGroups = false;
            this.ListViewDict.Size = new System.Drawing.Size(338, 280);
            this.ListViewDict.TabIndex = 2;
            this.ListViewDict.UseCompatibleStateImageBehavior = false;
            this.ListViewDict.View = System.Windows.Forms.View.Details;
            this.ListViewDict.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListViewDict_MouseDown);
            // 
            // ColumnLp
            // 
            this.ColumnLp.Text = "Lp.";
            this.ColumnLp.Width = 35;
            // 
            // ColumnValue
            // 
            this.ColumnValue.Text = "Wartość";
            this.ColumnValue.Width = 270;
            // 
            // ContextMenuLV
            // 
            this.ContextMenuLV.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MnuItemMod,
            this.MnuItemDel});
            this.ContextMenuLV.Name = "ContextMenuLV";
            this.ContextMenuLV.Size = new System.Drawing.Size(108, 48);
            // 
            // MnuItemMod
            // 
            this.MnuItemMod.Name = "MnuItemMod";
            this.MnuItemMod.Size = new System.Drawing.Size(107, 22);
            this.MnuItemMod.Text = "Edytuj";
            this.MnuItemMod.Click += new System.EventHandler(this.MnuItemMod_Click);
            // 
            // MnuItemDel
            // 
            this.MnuItemDel.Name = "MnuItemDel";
            this.MnuItemDel.Size = new System.Drawing.Size(107, 22);
            this.MnuItemDel.Text = "Usuń";
            this.MnuItemDel.Click += new System.EventHandler(this.MnuItemDel_Click);
            // 
            // TextBoxNew
            // 
            this.TextBoxNew.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxNew.Location = new System.Drawing.Point(12, 311);
            this.TextBoxNew.MaxLength = 50;
            this.TextBoxNew.Name = "TextBoxNew";
            this.TextBoxNew.Size = new System.Drawing.Size(243, 20);
            this.TextBoxNew.TabIndex = 3;
            // 
            // ButtonAdd
            // 
            this.ButtonAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonAdd.Location = new System.Drawing.Point(262, 309);
            this.ButtonAdd.Name = "ButtonAdd";
            this.ButtonAdd.Size = new System.Drawing.Size(88, 22);
            this.ButtonAdd.TabIndex = 4;
            this.ButtonAdd.Text = "Dodaj";
            this.ButtonAdd.UseVisualStyleBackColor = true;
            this.ButtonAdd.Click += new System.EventHandler(this.ButtonAdd_Click);
            // 
            // Button_Add
            // 
            this.Button_Add.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.Button_Add.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.Button_Add.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.Button_Add.FocusCuesEnabled = false;
            this.Button_Add.HotTrackingStyle = DevComponents.DotNetBar.eHotTrackingStyle.ResizeItem;
            this.Button_Add.ImageFixedSize = new System.Drawing.Size(20, 20);
            this.Button_Add.Location = new System.Drawing.Point(12, 349);
            this.Button_Add.Name = "Button_Add";
            this.Button_Add.Size = new System.Drawing.Size(75, 23);
            this.Button_Add.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.Button_Add.TabIndex = 5;
            this.Button_Add.Text = "Dodaj";
            this.Button_Add.Visible = false;
            this.Button_Add.Click += new System.EventHandler(this.Button_Add_Click);
            // 
            // BLineCaption
            // 
            this.BLineCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BLineCaption.Angle = 90;
            this.BLineCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineCaption.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineCaption.Location = new System.Drawing.Point(12, 4);
            this.BLineCaption.Name = "BLineCaption";
            this.BLineCaption.Size = new System.Drawing.Size(338, 18);
            this.BLineCaption.TabIndex = 1;
            this.BLineCaption.Text = "Lista stanowisk roboczych";
            // 
            // okCancelLogo1
            // 
            this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.okCancelLogo1.Location = new System.Drawing.Point(0, 336);
            this.okCancelLogo1.LogoVisible = true;
            this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new System.Drawing.Size(362, 48);
            this.okCancelLogo1.TabIndex = 0;
            // 
            // FormDict
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(362, 384);
            this.Controls.Add(this.Button_Add);
            this.Controls.Add(this.ButtonAdd);
            this.Controls.Add(this.ListViewDict);
            this.Controls.Add(this.TextBoxNew);
            this.Controls.Add(this.BLineCaption);
            this.Controls.Add(this.okCancelLogo1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDict";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Słownik";
            this.Load += new System.EventHandler(this.FormDict_Load);
            this.ContextMenuLV.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// DotNetBar button that is hidden by default and made visible only by the tachograph
        /// layout.
        /// </summary>
        private DevComponents.DotNetBar.ButtonX Button_Add;


    }
}
