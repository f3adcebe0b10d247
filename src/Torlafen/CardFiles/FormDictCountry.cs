/*
 * Runs a modal dialog for keeping a dictionary of countries, where each record holds a code, a
 * name and an English name. The constructor applies localized captions. The caller must then pass
 * an IDictionaryCountryHelper to InitializeHelper, which supplies titles, column captions and
 * field limits, fills the list view and stores new records. Saving trims the three inputs, rejects
 * any blank one, hands them to the helper and, on success, keeps the name for LastValue and
 * reloads the list. Right-clicking a listed row opens a context menu.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.BaseForms;


namespace Torlafen.CardFiles
{
	public class FormDictCountry : System.Windows.Forms.Form, ILocalizable
	{
        /// <summary>
        /// Stays null until InitializeHelper runs; GetAllRecords and ButtonAdd_Click skip all
        /// helper work while it is null.
        /// </summary>
        private IDictionaryCountryHelper mHelper = null;

        public FormDictCountry()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Localize must follow InitializeComponent because it writes to the controls created
            // there; InitializeHelper later overwrites the title, list caption and column texts
            // with the helper's wording.
            Localize();  

            // Enter and Escape are routed to the buttons of the shared OK/Cancel strip.
            this.AcceptButton = okCancelLogo1.AcceptButton; 
            this.CancelButton = okCancelLogo1.CancelButton;
        }


        #region Localization

        public void Localize()
        {
            // With no localizer the texts set in InitializeComponent stay as they are.
            if (LC.Localizer != null)
            {
                // caption
                this.Text = LC.Localizer["CardFiles.DictTitle"];
                // label
                BLineCaption.Text = LC.Localizer["CardFiles.DictionaryTitle"];
                // button
                ButtonAdd.Text = LC.Localizer["Common.Button_Save"];
                // context menu
                MnuItemMod.Text = LC.Localizer["Common.Button_Mod"];
                MnuItemDel.Text = LC.Localizer["Common.Button_Del"];
                // columns
                ColumnLp.Text = LC.Localizer["Common.Lp"];
                ColumnCode.Text = LC.Localizer["CardFiles.CountryCode"];
                ColumnName.Text = LC.Localizer["CardFiles.CountryName"];
                ColumnEng.Text = LC.Localizer["CardFiles.EnglishName"];
                // labels
                LabelCountry.Text = LC.Localizer["CardFiles.Country"];
                LabelEng.Text = LC.Localizer["CardFiles.EnglishName2"];
            }
        }

        #endregion                
        #region Exposed fields

        /// <summary>
        /// Returns true whenever it does not throw; a null helper raises ArgumentException. It can
        /// be called again, because the list is cleared before being refilled.
        /// </summary>
        public bool InitializeHelper(IDictionaryCountryHelper helper)
        {
            if (helper == null)
            {
                throw new ArgumentException(@"Argument ""helper"" is not a IDictionaryCountrHelper");
            }

            mHelper = helper;  // keep reference

            // setup dialog window
            this.Text = mHelper.DictionaryTitle;
            BLineCaption.Text = mHelper.ListTitle;
            // columns
            ColumnLp.Text = mHelper.ColumnLp;
            ColumnCode.Text = mHelper.ColumnCode;
            ColumnName.Text = mHelper.ColumnName;
            ColumnEng.Text = mHelper.ColumnEng;

            
            // Replaces the length limits set in InitializeComponent: the name and English fields
            // take MaxLength and the code field takes MaxCodeLength.
            TextBoxName.CharacterCasing = mHelper.CharacterCasing;
            TextBoxName.MaxLength = mHelper.MaxLength;   // edit fields
            TextBoxEng.MaxLength = mHelper.MaxLength;
            TextBoxCode.MaxLength = mHelper.MaxCodeLength;

            if (ListViewDict.Items.Count > 0)
            {
                ListViewDict.Items.Clear();
            }

            // fill list with records
            GetAllRecords();

            return true;
        }

        /// <summary>
        /// Name from the last successful save in this dialog, or an empty string if nothing was
        /// saved.
        /// </summary>
        public string LastValue
        { 
            get 
            { 
                return mSavedValue; 
            }
        }

        #endregion
        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #endregion
        #region Local helpers

        private void ContextMenuLV_Opening(object sender, CancelEventArgs e)
        {
            
        }

        private void MnuItemMod_Click(object sender, EventArgs e)
        {
           
        }

        private void MnuItemDel_Click(object sender, EventArgs e)
        {
           
        }

        private void ListViewDict_MouseDown(object sender, MouseEventArgs e)
        {
            // The menu opens only for a right click on an actual row; a click on empty space in
            // the list returns no item and is ignored.
            if (e.Button == MouseButtons.Right)
            {
                if (ListViewDict.GetItemAt(e.X, e.Y) != null)
                {
                    // GetItemAt works in list-view client coordinates, while Show expects screen
                    // coordinates, hence the conversion.
                    Point screenPoint = ListViewDict.PointToScreen(new Point(e.X, e.Y));

                    ContextMenuLV.Show(screenPoint);
                }
            }

        }

        #endregion
         

        private void FormDict_Load(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// The helper adds rows to the given list view, so callers clear the list first to avoid
        /// duplicate rows.
        /// </summary>
        private void GetAllRecords()
        {
            if (mHelper != null)
            {
                mHelper.FillList(ListViewDict);
            }
        }

        private void ButtonAdd_Click(object sender, EventArgs e)
        {
            string code = TextBoxCode.Text.Trim();
            string name =  TextBoxName.Text.Trim();
            string eng = TextBoxEng.Text.Trim();

            // Trimming comes first, so a field of only spaces counts as empty: "  " becomes "" and
            // shows the warning without calling the helper.
            if (code == "" || name == "" || eng == "")
            {
                TorlafenMessageBox.Show(LC.Localizer["CardFiles.CountryFieldFail"], "", MessageBoxButtons.OK,
                                                            MessageBoxIconA.Warning);
                return;
            }
            if (mHelper != null)
            {   
                // If SaveValue returns false, LastValue and the list stay unchanged; in either
                // case the input boxes keep their text.
                if (mHelper.SaveValue(code, name, eng))
                {
                    mSavedValue = name;   // for caller

                    if (ListViewDict.Items.Count > 0)
                    {
                        ListViewDict.Items.Clear();
                    }

                    GetAllRecords();     // refresh
                } 
            }
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ButtonAdd = new System.Windows.Forms.Button();
            this.ListViewDict = new System.Windows.Forms.ListView();
            this.ColumnLp = new System.Windows.Forms.ColumnHeader();
            this.ColumnCode = new System.Windows.Forms.ColumnHeader();
            this.ColumnName = new System.Windows.Forms.ColumnHeader();
            this.ColumnEng = new System.Windows.Forms.ColumnHeader();
            this.TextBoxEng = new System.Windows.Forms.TextBox();
            this.BLineCaption = new Torlafen.Kernel.BevelLine();
            this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
            this.LabelCountry = new System.Windows.Forms.Label();
            this.TextBoxCode = new System.Windows.Forms.TextBox();
            this.LabelEng = new System.Windows.Forms.Label();
            this.TextBoxName = new System.Windows.Forms.TextBox();
            this.ToolTipsHnd = new System.Windows.Forms.ToolTip(this.components);
            this.ContextMenuLV = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MnuItemMod = new System.Windows.Forms.ToolStripMenuItem();
            this.MnuItemDel = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuLV.SuspendLayout();
            this.SuspendLayout();
            // 
            // ButtonAdd
            // 
            this.ButtonAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonAdd.Location = new System.Drawing.Point(304, 312);
            this.ButtonAdd.Name = "ButtonAdd";
            this.ButtonAdd.Size = new System.Drawing.Size(88, 22);
            this.ButtonAdd.TabIndex = 4;
            this.ButtonAdd.Text = "Dodaj";
            this.ButtonAdd.UseVisualStyleBackColor = true;
            this.ButtonAdd.Click += new System.EventHandler(this.ButtonAdd_Click);
            // 
            // ListViewDict
            // 
            this.ListViewDict.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ListViewDict.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColumnLp,
            this.ColumnCode,
            this.ColumnName,
            this.ColumnEng});
            this.ListViewDict.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ListViewDict.FullRowSelect = true;
            this.ListViewDict.GridLines = true;
            this.ListViewDict.HideSelection = false;
            this.ListViewDict.LabelWrap = false;
            this.ListViewDict.Location = new System.Drawing.Point(12, 22);
            this.ListViewDict.MultiSelect = false;
            this.ListViewDict.Name = "ListViewDict";
            this.ListViewDict.ShowGroups = false;
            this.ListViewDict.Size = new System.Drawing.Size(380, 284);
            this.ListViewDict.TabIndex = 0;
            this.ListViewDict.UseCompatibleStateImageBehavior = false;
            this.ListViewDict.View = System.Windows.Forms.View.Details;
            this.ListViewDict.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListViewDict_MouseDown);
            // 
            // ColumnLp
            // 
            this.ColumnLp.Text = "Lp.";
            this.ColumnLp.Width = 35;
            // 
            // ColumnCode
            // 
            this.ColumnCode.Text = "Kod";
            this.ColumnCode.Width = 40;
            // 
            // ColumnName
            // 
            this.ColumnName.Text = "Nazwa";
            this.ColumnName.Width = 150;
            // 
            // ColumnEng
            // 
            this.ColumnEng.Text = "Nazwa angielska";
            this.ColumnEng.Width = 150;
            // 
            // TextBoxEng
            // 
            this.TextBoxEng.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxEng.Location = new System.Drawing.Point(100, 341);
            this.TextBoxEng.MaxLength = 30;
            this.TextBoxEng.Name = "TextBoxEng";
            this.TextBoxEng.Size = new System.Drawing.Size(290, 20);
            this.TextBoxEng.TabIndex = 3;
            this.ToolTipsHnd.SetToolTip(this.TextBoxEng, "Nazwa angielska kraju");
            // 
            // BLineCaption
            // 
            this.BLineCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.BLineCaption.Angle = 90;
            this.BLineCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineCaption.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineCaption.Location = new System.Drawing.Point(12, 2);
            this.BLineCaption.Name = "BLineCaption";
            this.BLineCaption.Size = new System.Drawing.Size(380, 18);
            this.BLineCaption.TabIndex = 6;
            this.BLineCaption.Text = "Lista krajów";
            // 
            // okCancelLogo1
            // 
            this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.okCancelLogo1.Location = new System.Drawing.Point(0, 367);
            this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new System.Drawing.Size(402, 48);
            this.okCancelLogo1.TabIndex = 5;
            // 
            // LabelCountry
            // 
            this.LabelCountry.Location = new System.Drawing.Point(11, 317);
            this.LabelCountry.Name = "LabelCountry";
            this.LabelCountry.Size = new System.Drawing.Size(46, 16);
            this.LabelCountry.TabIndex = 10;
            this.LabelCountry.Text = "Kraj";
            this.LabelCountry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TextBoxCode
            // 
            this.TextBoxCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.TextBoxCode.Location = new System.Drawing.Point(63, 314);
            this.TextBoxCode.MaxLength = 3;
            this.TextBoxCode.Name = "TextBoxCode";
            this.TextBoxCode.Size = new System.Drawing.Size(31, 20);
            this.TextBoxCode.TabIndex = 1;
            this.ToolTipsHnd.SetToolTip(this.TextBoxCode, "Kod kraju");
            // 
            // LabelEng
            // 
            this.LabelEng.Location = new System.Drawing.Point(11, 342);
            this.LabelEng.Name = "LabelEng";
            this.LabelEng.Size = new System.Drawing.Size(83, 16);
            this.LabelEng.TabIndex = 12;
            this.LabelEng.Text = "Nazwa ang.";
            this.LabelEng.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TextBoxName
            // 
            this.TextBoxName.Location = new System.Drawing.Point(100, 314);
            this.TextBoxName.MaxLength = 30;
            this.TextBoxName.Name = "TextBoxName";
            this.TextBoxName.Size = new System.Drawing.Size(198, 20);
            this.TextBoxName.TabIndex = 2;
            this.ToolTipsHnd.SetToolTip(this.TextBoxName, "Nazwa kraju");
            // 
            // ContextMenuLV
            // 
            this.ContextMenuLV.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MnuItemMod,
            this.MnuItemDel});
            this.ContextMenuLV.Name = "ContextMenuLV";
            this.ContextMenuLV.Size = new System.Drawing.Size(106, 48);
            // 
            // MnuItemMod
            // 
            this.MnuItemMod.Name = "MnuItemMod";
            this.MnuItemMod.Size = new System.Drawing.Size(105, 22);
            this.MnuItemMod.Text = "Edytuj";
            this.MnuItemMod.Click += new System.EventHandler(this.MnuItemMod_Click);
            // 
            // MnuItemDel
            // 
            this.MnuItemDel.Name = "MnuItemDel";
            this.MnuItemDel.Size = new System.Drawing.Size(105, 22);
            this.MnuItemDel.Text = "Usuń";
            this.MnuItemDel.Click += new System.EventHandler(this.MnuItemDel_Click);
            // 
            // FormDictCountry
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(402, 415);
            this.Controls.Add(this.TextBoxName);
            this.Controls.Add(this.LabelEng);
            this.Controls.Add(this.TextBoxCode);
            this.Controls.Add(this.LabelCountry);
            this.Controls.Add(this.ButtonAdd);
            this.Controls.Add(this.ListViewDict);
            this.Controls.Add(this.TextBoxEng);
            this.Controls.Add(this.BLineCaption);
            this.Controls.Add(this.okCancelLogo1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDictCountry";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FormDictCountry";
            this.ContextMenuLV.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private IContainer components;
        private Button ButtonAdd;
        private ListView ListViewDict;
        private ColumnHeader ColumnLp;
        private ColumnHeader ColumnCode;
        private TextBox TextBoxEng;
        private BevelLine BLineCaption;
        private Torlafen.CommonComp.OkCancelLogo okCancelLogo1;
        private Label LabelCountry;
        private TextBox TextBoxCode;
        private ColumnHeader ColumnName;
        private ColumnHeader ColumnEng;
        private Label LabelEng;
        private TextBox TextBoxName;
        /// <summary>
        /// Starts as an empty string, so LastValue never returns null.
        /// </summary>
        private string  mSavedValue = "";
        private ToolTip ToolTipsHnd;
        private ContextMenuStrip ContextMenuLV;
        private ToolStripMenuItem MnuItemMod;
        private ToolStripMenuItem MnuItemDel;


    }
}
