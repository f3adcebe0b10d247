/*
 * A WinForms user control for entering vehicle details: trade mark and model picked from cached
 * dictionary lists, several identifying numbers, production year and an optional EPP date range.
 * Init must run after construction to seed the EPP dates and fill the trade mark list. Choosing a
 * trade mark stores its id in mActTradeMark and refills the model list, keeping only models of
 * that mark. The getters turn control contents into SQL types through Parser, and the two
 * validating methods show a localized warning and return false on bad input.
 */
using Torlafen.BaseForms;
using Torlafen.CardFiles.Services.Message;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using DevComponents.DotNetBar;
using System.Windows.Forms;
using System.Drawing;
using System;
using Torlafen.CardFiles.FormsAndTools;
using System.Data.SqlTypes;

namespace Torlafen.CardFiles
{
    public class VehicleInfoCanv : UserControl, ILocalizable, ICanvas
    {
        /// <summary>
        /// Shows the warnings raised by GetProdYear and VerifyEppDates.
        /// </summary>
        private IMessageService messageService = new MessageService();
        /// <summary>
        /// This instance is used only for parsing the production year; the text and date getters
        /// call static Parser methods.
        /// </summary>
        private Parser parser = new Parser();
        /// <summary>
        /// Id of the currently chosen trade mark, -1 until the user picks one. It drives both the
        /// reselection in FillComboBoxTradeMark and the model filter in FillComboBoxModel, and it
        /// is not reset when the trade mark selection is cleared.
        /// </summary>
        private int mActTradeMark = -1;

        //Constructors & destructors
        #region Constructors & destructors

        public VehicleInfoCanv()
        {
            // InitializeComponent must come first, because Localize writes to the label controls
            // it creates.
            InitializeComponent();
            //Localize labels
            Localize();
        }

        #endregion

        //Localize labels
        #region Localize

        public void Localize()
        {
            // Without a localizer the labels keep the texts set in the designer.
            if (LC.Localizer != null)
            {
                LabelTradeMark.Text = LC.Localizer["CardFiles.LabelTradeMark"];
                LabelRegNr.Text = LC.Localizer["CardFiles.LabelRegNr"];
                LabelInfo.Text = LC.Localizer["CardFiles.LabelInfo"];
                LabelProdYear.Text = LC.Localizer["CardFiles.LabelProdYear"];
                LabelRegCard.Text = LC.Localizer["CardFiles.LabelRegCard"];
                LabelModel.Text = LC.Localizer["CardFiles.LabelModel"];
                LabelVin.Text = LC.Localizer["CardFiles.LabelVin"];
                LabelEngineNr.Text = LC.Localizer["CardFiles.LabelEngineNr"];
                LabelWarrantyCard.Text = LC.Localizer["CardFiles.LabelWarrantyCard"];
                LabelEppStart.Text = LC.Localizer["CardFiles.LabelEppStart"];
                LabelEppStop.Text = LC.Localizer["CardFiles.LabelEppStop"];
                LabInsurance.Text = LC.Localizer["CardFiles.LabInsurance"];
            }
        }

        #endregion

        //Initialization
        #region Initialization

        public void Init()
        {
            // The default EPP period covers today from 00:00:00 to 23:59:59, which is midnight
            // plus one day minus one second. These values only count once the user ticks the date
            // checkboxes, and both start unticked.
            DtEppStart.Value = DateTime.Today;
            DtEppStop.Value = DateTime.Today.AddDays(1).AddSeconds(-1);
            // On the first call mActTradeMark is -1, so no trade mark is preselected and the model
            // list stays empty until the user picks one.
            FillComboBoxTradeMark();
        }

        #endregion

        #region GetVehicleTradeMarkId

        public SqlInt32 GetVehicleTradeMarkId()
        {
            // With no selection the caller gets SqlInt32.Null, so it stores a database null
            // instead of an id.
            if (ComboBoxTradeMark.SelectedIndex < 0)
                return SqlInt32.Null;

            TradeMarkObj vehicleModel = (TradeMarkObj)ComboBoxTradeMark.SelectedItem;
            return vehicleModel.Index;
        }

        #endregion


        #region GetVehicleModelId
        public SqlInt32 GetVehicleModelId()
        {
            if (ComboBoxModel.SelectedIndex < 0)
                return SqlInt32.Null;

            VehicleModelObj obj = (VehicleModelObj)ComboBoxModel.SelectedItem;
            return obj.Index;
        }

        #endregion

        #region GetRegistrationNumber

        /// <summary>
        /// Like the other text getters, this passes the raw control text to Parser.GetSqlString,
        /// which decides how empty text is represented.
        /// </summary>
        public SqlString GetRegistrationNumber()
        {
            return Parser.GetSqlString(TextBoxRegNr.Text);
        }

        #endregion

        #region GetRegistrationCard

        public SqlString GetRegistrationCard()
        {
            return Parser.GetSqlString(TextBoxRegCard.Text);
        }

        #endregion

        #region GetVIN
        public SqlString GetVIN()
        {
            return Parser.GetSqlString(TextBoxVin.Text);
        }

        #endregion

        #region GetEngineNr
        public SqlString GetEngineNr()
        {
            return Parser.GetSqlString(TextBoxEngineNr.Text);
        }

        #endregion

        #region GetWarrantyCard
        public SqlString GetWarrantyCard()
        {
            return Parser.GetSqlString(TextBoxWarrantyCard.Text);
        }
        #endregion

        #region GetInsuranceNr

        public SqlString GetInsuranceNr()
        {
            return Parser.GetSqlString(TBoxInsurance.Text);
        }

        #endregion

        #region GetInfo

        public SqlString GetInfo()
        {
            return Parser.GetSqlString(TextBoxInfo.Text);
        }

        #endregion

        #region GetProdYear

        /// <summary>
        /// TextBoxProdYear has the mask "0000" with a space prompt, so the text holds at most four
        /// digits. A false result means the user has already been warned, and the caller should
        /// stop saving.
        /// </summary>
        public bool GetProdYear(ref SqlInt16 result)
        {
            if (parser.TryParse(TextBoxProdYear.Text, ref result))
                return true;

            messageService.GenerateWarning(LC.Localizer["Messages.msgErrProdYear"]);
            return false;
        }

        #endregion

        #region VerifyEppDates

        /// <summary>
        /// The range is checked only when both date checkboxes are ticked; if either is unticked
        /// the check passes. For example, start today 10:00 and stop today 09:00 gives a warning
        /// and false, while equal values pass.
        /// </summary>
        public bool VerifyEppDates()
        {
            //Check if epp dates are set - if yes start<=stop
            if ((DtEppStart.LockUpdateChecked) && (DtEppStop.LockUpdateChecked))
                if (DtEppStart.Value > DtEppStop.Value)
                {
                    messageService.GenerateWarning(LC.Localizer["Messages.MsgEppPeriodFail"]);
                    return false;
                }
            return true;
        }

        #endregion

        #region GetEppStartDate

        public SqlDateTime GetEppStartDate()
        {
            // The checkbox state is passed along with the value so that Parser can tell an unset
            // date from a chosen one.
            return Parser.GetSqlDateTime(DtEppStart.Value, DtEppStart.LockUpdateChecked);
        }

        #endregion

        #region GetEppStopDate

        public SqlDateTime GetEppStopDate()
        {
            return Parser.GetSqlDateTime(DtEppStop.Value, DtEppStop.LockUpdateChecked);
        }

        #endregion

        #region FillComboBoxTradeMark

        private void FillComboBoxTradeMark()
        {
            // Clearing first lets the method be called again after a dictionary edit without
            // duplicating items.
            ComboBoxTradeMark.Items.Clear();
            TradeMarksCache cache = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.TradeMarks) as TradeMarksCache;
            int selectedIndex = -1;
            foreach (TradeMarkObj item in cache.Items)
            {
                int position = ComboBoxTradeMark.Items.Add(item);
                // Records the position of the item matching mActTradeMark so that a refill keeps
                // the current choice. If no item matches, the selection stays cleared at -1.
                if (item.Index == mActTradeMark)
                    selectedIndex = position;
            }

            // Clearing the items reset SelectedIndex to -1, so assigning a found position raises
            // SelectedIndexChanged, and the handler then reloads the model list.
            ComboBoxTradeMark.SelectedIndex = selectedIndex;
        }

        #endregion

        #region FillComboBoxModel

        private void FillComboBoxModel()
        {
            ComboBoxModel.Items.Clear();
            VehicleModelsCache cache = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.VehicleModels) as VehicleModelsCache;
            // If no model cache is available, the model list is left empty.
            if (cache == null) return;
            
            foreach (VehicleModelObj item in cache.Items)
            {
                // Keeps only models belonging to the current trade mark; with mActTradeMark at -1,
                // only models whose IdMark is -1 would appear.
                if (item.IdMark == mActTradeMark)
                    ComboBoxModel.Items.Add(item);
            }
            // No model is preselected after a refill, so GetVehicleModelId returns Null until the
            // user chooses one.
            ComboBoxModel.SelectedIndex = -1;
        }

        #endregion

        #region ButtonMarka_Click

        //Trade mark list edition
        private void ButtonMarka_Click(object sender, EventArgs e)
        {
            // Opens the trade mark dictionary as a modal dialog. On OK the list is reloaded and
            // the entry named by formDict.LastValue is selected.
            TradeMarkHelper helper = new TradeMarkHelper();
            helper.DictionaryTitle = LC.Localizer["CardFiles.DictTradeTitle"];
            helper.ListTitle = LC.Localizer["CardFiles.DictTradeList"];
            helper.Column1Value = LC.Localizer["Common.Value"];
            helper.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            FormDict formDict = new FormDict();
            formDict.InitializeHelper(helper);
            if (formDict.ShowDialog() == DialogResult.OK)
            {
                FillComboBoxTradeMark();
                // In a DropDownList combo, assigning Text selects the item with matching display
                // text. That raises SelectedIndexChanged and reloads the models for the new mark.
                ComboBoxTradeMark.Text = formDict.LastValue;
            }
        }

        #endregion

        #region ButtonModel_Click

        //Vehicle models list edition
        private void ButtonModel_Click(object sender, EventArgs e)
        {
            //Dict helper
            VehicleModelHelper helper = new VehicleModelHelper();
            helper.DictionaryTitle = LC.Localizer["CardFiles.DictVehNodelTitle"];
            helper.ListTitle = LC.Localizer["CardFiles.DictVehModelList"];
            helper.Column1Value = LC.Localizer["CardFiles.LabelModel"];
            helper.CategoryLabel = LC.Localizer["CardFiles.CatModel"];
            helper.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            
            // The dialog edits models under a category. The category is set to the current trade
            // mark id after InitializeHelper and before ShowDialog, and stays unset when no mark
            // is selected.
            FormDictCat formDict = new FormDictCat();
            formDict.InitializeHelper(helper);
            if (ComboBoxTradeMark.SelectedIndex >= 0)
                helper.Category = ((TradeMarkObj)ComboBoxTradeMark.SelectedItem).Index;

            if (formDict.ShowDialog() == DialogResult.OK)
            {
                // Reloads the models for mActTradeMark, then selects the value last entered in the
                // dialog by its text.
                FillComboBoxModel();
                ComboBoxModel.Text = formDict.LastValue;
            }
        }

        #endregion

        #region ComboBoxTradeMark_SelectedIndexChanged

        private void ComboBoxTradeMark_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the trade mark leaves mActTradeMark and the model list as they were.
            if (ComboBoxTradeMark.SelectedIndex < 0) return;
            
            TradeMarkObj obj = (TradeMarkObj)ComboBoxTradeMark.SelectedItem;
            mActTradeMark = obj.Index;
            FillComboBoxModel();
        }

        #endregion

        #region DtEppStart.LockUpdateChanged

        /// <summary>
        /// Unticking the start date also unticks and disables the stop date, so a stop date can't
        /// be set without a start date. Ticking the start date only re-enables the stop picker and
        /// leaves it unticked. The designer creates the stop picker disabled to match this rule.
        /// </summary>
        private void OnDtEppStartLockChanged(object sender, EventArgs e)
        {
            if (!DtEppStart.LockUpdateChecked)
            {
                DtEppStop.LockUpdateChecked = false;
                DtEppStop.Enabled = false;
            }
            else
                DtEppStop.Enabled = true;
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Disposes the component container only when called with disposing true, then lets the
        /// base class release the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region InitializeComponent

        #region Windows Form Designer generated code

        /// <summary>
        /// Maps the ICanvas Name to the control's own Name property.
        /// </summary>
        string ICanvas.Name { get => Name; set => Name = value; }

        #region Component members

        private System.ComponentModel.IContainer components;

        #endregion

        #region Controls

        #region Buttons

        private ButtonX ButtonModel;
        private ButtonX ButtonMarka;

        #endregion

        #region Labels

        private Label LabelRegNr;
        private Label LabelInfo;
        private Label LabelProdYear;
        private Label LabelRegCard;
        private Label LabelModel;
        private Label LabelTradeMark;

        #endregion

        #region ComboBoxes

        public DevComponents.DotNetBar.Controls.ComboBoxEx ComboBoxModel;

        #endregion

        #region TextBoxes
        public TextBox TextBoxRegNr;
        public TextBox TextBoxInfo;
        public MaskedTextBox TextBoxRegCard;

        #endregion

        #region ComboBoxes

        public DevComponents.DotNetBar.Controls.ComboBoxEx ComboBoxTradeMark;

        #endregion

        #region MaskedTexBoxes
        /// <summary>
        /// Its text is parsed by GetProdYear into a SqlInt16.
        /// </summary>
        public MaskedTextBox TextBoxProdYear;

        #endregion

        #region TextBoxes

        public TextBox TextBoxVin;
        private Label LabelVin;
        public TextBox TextBoxEngineNr;
        private Label LabelEngineNr;
        public TextBox TextBoxWarrantyCard;
        private Label LabelWarrantyCard;
        

        #endregion

        #region Labels

        private Label LabelEppStop;
        private Label LabelEppStart;
        /// <summary>
        /// Both date pickers show a checkbox. Its state, LockUpdateChecked, marks whether the date
        /// is set and is read by VerifyEppDates and the EPP date getters.
        /// </summary>
        internal DevComponents.Editors.DateTimeAdv.DateTimeInput DtEppStart;
        internal DevComponents.Editors.DateTimeAdv.DateTimeInput DtEppStop;

        #endregion

        #region TextBoxes
        public TextBox TBoxInsurance;

        #endregion

        #region Labels
        private Label LabInsurance;


        #endregion

        #endregion

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ButtonModel = new DevComponents.DotNetBar.ButtonX();
            this.ComboBoxModel = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.ButtonMarka = new DevComponents.DotNetBar.ButtonX();
            this.TextBoxRegNr = new System.Windows.Forms.TextBox();
            this.TextBoxInfo = new System.Windows.Forms.TextBox();
            this.TextBoxRegCard = new System.Windows.Forms.MaskedTextBox();
            this.LabelRegNr = new System.Windows.Forms.Label();
            this.LabelInfo = new System.Windows.Forms.Label();
            this.LabelProdYear = new System.Windows.Forms.Label();
            this.LabelRegCard = new System.Windows.Forms.Label();
            this.LabelModel = new System.Windows.Forms.Label();
            this.ComboBoxTradeMark = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.LabelTradeMark = new System.Windows.Forms.Label();
            this.TextBoxProdYear = new System.Windows.Forms.MaskedTextBox();
            this.TextBoxVin = new System.Windows.Forms.TextBox();
            this.LabelVin = new System.Windows.Forms.Label();
            this.TextBoxEngineNr = new System.Windows.Forms.TextBox();
            this.LabelEngineNr = new System.Windows.Forms.Label();
            this.TextBoxWarrantyCard = new System.Windows.Forms.TextBox();
            this.LabelWarrantyCard = new System.Windows.Forms.Label();
            this.LabelEppStop = new System.Windows.Forms.Label();
            this.LabelEppStart = new System.Windows.Forms.Label();
            this.DtEppStart = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.DtEppStop = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.TBoxInsurance = new System.Windows.Forms.TextBox();
            this.LabInsurance = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.DtEppStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DtEppStop)).BeginInit();
            this.SuspendLayout();
            // 
            // ButtonModel
            // 
            this.ButtonModel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.ButtonModel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonModel.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.ButtonModel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ButtonModel.Location = new System.Drawing.Point(587, 31);
            this.ButtonModel.Name = "ButtonModel";
            this.ButtonModel.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor();
            this.ButtonModel.Size = new System.Drawing.Size(20, 20);
            this.ButtonModel.TabIndex = 3;
            this.ButtonModel.Text = "...";
            this.ButtonModel.Click += new System.EventHandler(this.ButtonModel_Click);
            // 
            // ComboBoxModel
            // 
            this.ComboBoxModel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ComboBoxModel.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.ComboBoxModel.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.ComboBoxModel.DisplayMember = "Text";
            this.ComboBoxModel.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboBoxModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxModel.FormattingEnabled = true;
            this.ComboBoxModel.ItemHeight = 16;
            this.ComboBoxModel.Location = new System.Drawing.Point(450, 30);
            this.ComboBoxModel.MaxDropDownItems = 12;
            this.ComboBoxModel.Name = "ComboBoxModel";
            this.ComboBoxModel.Size = new System.Drawing.Size(137, 22);
            this.ComboBoxModel.TabIndex = 2;
            // 
            // ButtonMarka
            // 
            this.ButtonMarka.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.ButtonMarka.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.ButtonMarka.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ButtonMarka.Location = new System.Drawing.Point(291, 31);
            this.ButtonMarka.Name = "ButtonMarka";
            this.ButtonMarka.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor();
            this.ButtonMarka.Size = new System.Drawing.Size(20, 20);
            this.ButtonMarka.TabIndex = 1;
            this.ButtonMarka.Text = "...";
            this.ButtonMarka.Click += new System.EventHandler(this.ButtonMarka_Click);
            // 
            // TextBoxRegNr
            // 
            this.TextBoxRegNr.Location = new System.Drawing.Point(135, 91);
            this.TextBoxRegNr.Name = "TextBoxRegNr";
            this.TextBoxRegNr.Size = new System.Drawing.Size(175, 20);
            this.TextBoxRegNr.TabIndex = 6;
            // 
            // TextBoxInfo
            // 
            this.TextBoxInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxInfo.Location = new System.Drawing.Point(135, 206);
            this.TextBoxInfo.Multiline = true;
            this.TextBoxInfo.Name = "TextBoxInfo";
            this.TextBoxInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.TextBoxInfo.Size = new System.Drawing.Size(472, 51);
            this.TextBoxInfo.TabIndex = 13;
            // 
            // TextBoxRegCard
            // 
            this.TextBoxRegCard.Location = new System.Drawing.Point(135, 61);
            this.TextBoxRegCard.Name = "TextBoxRegCard";
            this.TextBoxRegCard.Size = new System.Drawing.Size(175, 20);
            this.TextBoxRegCard.TabIndex = 4;
            // 
            // LabelRegNr
            // 
            this.LabelRegNr.Location = new System.Drawing.Point(13, 89);
            this.LabelRegNr.Name = "LabelRegNr";
            this.LabelRegNr.Size = new System.Drawing.Size(115, 23);
            this.LabelRegNr.TabIndex = 48;
            this.LabelRegNr.Text = "Numer rejestracyjny";
            this.LabelRegNr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelInfo
            // 
            this.LabelInfo.Location = new System.Drawing.Point(13, 207);
            this.LabelInfo.Name = "LabelInfo";
            this.LabelInfo.Size = new System.Drawing.Size(115, 23);
            this.LabelInfo.TabIndex = 47;
            this.LabelInfo.Text = "Opis / uwagi";
            this.LabelInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelProdYear
            // 
            this.LabelProdYear.Location = new System.Drawing.Point(317, 59);
            this.LabelProdYear.Name = "LabelProdYear";
            this.LabelProdYear.Size = new System.Drawing.Size(128, 23);
            this.LabelProdYear.TabIndex = 46;
            this.LabelProdYear.Text = "Rok produkcji";
            this.LabelProdYear.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelRegCard
            // 
            this.LabelRegCard.Location = new System.Drawing.Point(13, 59);
            this.LabelRegCard.Name = "LabelRegCard";
            this.LabelRegCard.Size = new System.Drawing.Size(115, 23);
            this.LabelRegCard.TabIndex = 45;
            this.LabelRegCard.Text = "Dowód rejestracyjny";
            this.LabelRegCard.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelModel
            // 
            this.LabelModel.Location = new System.Drawing.Point(317, 29);
            this.LabelModel.Name = "LabelModel";
            this.LabelModel.Size = new System.Drawing.Size(128, 23);
            this.LabelModel.TabIndex = 44;
            this.LabelModel.Text = "Model";
            this.LabelModel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ComboBoxTradeMark
            // 
            this.ComboBoxTradeMark.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.ComboBoxTradeMark.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.ComboBoxTradeMark.DisplayMember = "Text";
            this.ComboBoxTradeMark.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboBoxTradeMark.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxTradeMark.FormattingEnabled = true;
            this.ComboBoxTradeMark.ItemHeight = 16;
            this.ComboBoxTradeMark.Location = new System.Drawing.Point(135, 30);
            this.ComboBoxTradeMark.MaxDropDownItems = 12;
            this.ComboBoxTradeMark.Name = "ComboBoxTradeMark";
            this.ComboBoxTradeMark.Size = new System.Drawing.Size(155, 22);
            this.ComboBoxTradeMark.TabIndex = 0;
            this.ComboBoxTradeMark.SelectedIndexChanged += new System.EventHandler(this.ComboBoxTradeMark_SelectedIndexChanged);
            // 
            // LabelTradeMark
            // 
            this.LabelTradeMark.Location = new System.Drawing.Point(13, 29);
            this.LabelTradeMark.Name = "LabelTradeMark";
            this.LabelTradeMark.Size = new System.Drawing.Size(115, 23);
            this.LabelTradeMark.TabIndex = 41;
            this.LabelTradeMark.Text = "Producent / Marka";
            this.LabelTradeMark.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxProdYear
            // 
            this.TextBoxProdYear.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxProdYear.Location = new System.Drawing.Point(450, 61);
            this.TextBoxProdYear.Mask = "0000";
            this.TextBoxProdYear.Name = "TextBoxProdYear";
            this.TextBoxProdYear.PromptChar = ' ';
            this.TextBoxProdYear.Size = new System.Drawing.Size(157, 20);
            this.TextBoxProdYear.TabIndex = 5;
            // 
            // TextBoxVin
            // 
            this.TextBoxVin.Location = new System.Drawing.Point(135, 121);
            this.TextBoxVin.MaxLength = 20;
            this.TextBoxVin.Name = "TextBoxVin";
            this.TextBoxVin.Size = new System.Drawing.Size(175, 20);
            this.TextBoxVin.TabIndex = 8;
            // 
            // LabelVin
            // 
            this.LabelVin.Location = new System.Drawing.Point(13, 119);
            this.LabelVin.Name = "LabelVin";
            this.LabelVin.Size = new System.Drawing.Size(115, 23);
            this.LabelVin.TabIndex = 50;
            this.LabelVin.Text = "Numer nadwozia (VIN)";
            this.LabelVin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxEngineNr
            // 
            this.TextBoxEngineNr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxEngineNr.Location = new System.Drawing.Point(450, 92);
            this.TextBoxEngineNr.MaxLength = 30;
            this.TextBoxEngineNr.Name = "TextBoxEngineNr";
            this.TextBoxEngineNr.Size = new System.Drawing.Size(157, 20);
            this.TextBoxEngineNr.TabIndex = 7;
            // 
            // LabelEngineNr
            // 
            this.LabelEngineNr.Location = new System.Drawing.Point(316, 90);
            this.LabelEngineNr.Name = "LabelEngineNr";
            this.LabelEngineNr.Size = new System.Drawing.Size(129, 23);
            this.LabelEngineNr.TabIndex = 52;
            this.LabelEngineNr.Text = "Numer silnika";
            this.LabelEngineNr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxWarrantyCard
            // 
            this.TextBoxWarrantyCard.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxWarrantyCard.Location = new System.Drawing.Point(450, 122);
            this.TextBoxWarrantyCard.MaxLength = 20;
            this.TextBoxWarrantyCard.Name = "TextBoxWarrantyCard";
            this.TextBoxWarrantyCard.Size = new System.Drawing.Size(157, 20);
            this.TextBoxWarrantyCard.TabIndex = 9;
            // 
            // LabelWarrantyCard
            // 
            this.LabelWarrantyCard.Location = new System.Drawing.Point(316, 120);
            this.LabelWarrantyCard.Name = "LabelWarrantyCard";
            this.LabelWarrantyCard.Size = new System.Drawing.Size(129, 23);
            this.LabelWarrantyCard.TabIndex = 54;
            this.LabelWarrantyCard.Text = "Nr gwarancji";
            this.LabelWarrantyCard.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelEppStop
            // 
            this.LabelEppStop.Location = new System.Drawing.Point(-1, 178);
            this.LabelEppStop.Name = "LabelEppStop";
            this.LabelEppStop.Size = new System.Drawing.Size(129, 23);
            this.LabelEppStop.TabIndex = 58;
            this.LabelEppStop.Text = "Data zakończenia EPP";
            this.LabelEppStop.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelEppStart
            // 
            this.LabelEppStart.Location = new System.Drawing.Point(13, 148);
            this.LabelEppStart.Name = "LabelEppStart";
            this.LabelEppStart.Size = new System.Drawing.Size(115, 23);
            this.LabelEppStart.TabIndex = 57;
            this.LabelEppStart.Text = "Data rozpoczęcia EPP";
            this.LabelEppStart.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // DtEppStart
            // 
            this.DtEppStart.AllowEmptyState = false;
            // 
            // 
            // 
            this.DtEppStart.BackgroundStyle.Class = "DateTimeInputBackground";
            this.DtEppStart.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtEppStart.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
            this.DtEppStart.ButtonDropDown.Visible = true;
            this.DtEppStart.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.DtEppStart.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
            this.DtEppStart.Location = new System.Drawing.Point(135, 151);
            this.DtEppStart.LockUpdateChecked = false;
            // 
            // 
            // 
            this.DtEppStart.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
            // 
            // 
            // 
            this.DtEppStart.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
            this.DtEppStart.MonthCalendar.BackgroundStyle.Class = "";
            this.DtEppStart.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtEppStart.MonthCalendar.ClearButtonVisible = true;
            // 
            // 
            // 
            this.DtEppStart.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.DtEppStart.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.DtEppStart.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.DtEppStart.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DtEppStart.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.DtEppStart.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.DtEppStart.MonthCalendar.CommandsBackgroundStyle.Class = "";
            this.DtEppStart.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.DtEppStart.MonthCalendar.DisplayMonth = new System.DateTime(2014, 4, 1, 0, 0, 0, 0);
            this.DtEppStart.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
            this.DtEppStart.MonthCalendar.MarkedDates = new System.DateTime[0];
            this.DtEppStart.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
            // 
            // 
            // 
            this.DtEppStart.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.DtEppStart.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.DtEppStart.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.DtEppStart.MonthCalendar.NavigationBackgroundStyle.Class = "";
            this.DtEppStart.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtEppStart.MonthCalendar.TodayButtonVisible = true;
            this.DtEppStart.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
            this.DtEppStart.Name = "DtEppStart";
            this.DtEppStart.ShowCheckBox = true;
            this.DtEppStart.Size = new System.Drawing.Size(175, 20);
            this.DtEppStart.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.DtEppStart.TabIndex = 10;
            this.DtEppStart.LockUpdateChanged += new System.EventHandler(this.OnDtEppStartLockChanged);
            // 
            // DtEppStop
            // 
            this.DtEppStop.AllowEmptyState = false;
            // 
            // 
            // 
            this.DtEppStop.BackgroundStyle.Class = "DateTimeInputBackground";
            this.DtEppStop.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtEppStop.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
            this.DtEppStop.ButtonDropDown.Visible = true;
            this.DtEppStop.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.DtEppStop.Enabled = false;
            this.DtEppStop.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
            this.DtEppStop.Location = new System.Drawing.Point(136, 180);
            this.DtEppStop.LockUpdateChecked = false;
            // 
            // 
            // 
            this.DtEppStop.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
            // 
            // 
            // 
            this.DtEppStop.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
            this.DtEppStop.MonthCalendar.BackgroundStyle.Class = "";
            this.DtEppStop.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtEppStop.MonthCalendar.ClearButtonVisible = true;
            // 
            // 
            // 
            this.DtEppStop.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.DtEppStop.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.DtEppStop.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.DtEppStop.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DtEppStop.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.DtEppStop.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.DtEppStop.MonthCalendar.CommandsBackgroundStyle.Class = "";
            this.DtEppStop.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.DtEppStop.MonthCalendar.DisplayMonth = new System.DateTime(2014, 4, 1, 0, 0, 0, 0);
            this.DtEppStop.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
            this.DtEppStop.MonthCalendar.MarkedDates = new System.DateTime[0];
            this.DtEppStop.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
            // 
            // 
            // 
            this.DtEppStop.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.DtEppStop.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.DtEppStop.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.DtEppStop.MonthCalendar.NavigationBackgroundStyle.Class = "";
            this.DtEppStop.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtEppStop.MonthCalendar.TodayButtonVisible = true;
            this.DtEppStop.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
            this.DtEppStop.Name = "DtEppStop";
            this.DtEppStop.ShowCheckBox = true;
            this.DtEppStop.Size = new System.Drawing.Size(175, 20);
            this.DtEppStop.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.DtEppStop.TabIndex = 12;
            // 
            // TBoxInsurance
            // 
            this.TBoxInsurance.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxInsurance.Location = new System.Drawing.Point(453, 151);
            this.TBoxInsurance.MaxLength = 30;
            this.TBoxInsurance.Name = "TBoxInsurance";
            this.TBoxInsurance.Size = new System.Drawing.Size(154, 20);
            this.TBoxInsurance.TabIndex = 11;
            // 
            // LabInsurance
            // 
            this.LabInsurance.Location = new System.Drawing.Point(366, 148);
            this.LabInsurance.Name = "LabInsurance";
            this.LabInsurance.Size = new System.Drawing.Size(81, 23);
            this.LabInsurance.TabIndex = 192;
            this.LabInsurance.Text = "Nr polisy";
            this.LabInsurance.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // VehicleInfoCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TBoxInsurance);
            this.Controls.Add(this.LabInsurance);
            this.Controls.Add(this.DtEppStop);
            this.Controls.Add(this.DtEppStart);
            this.Controls.Add(this.LabelEppStop);
            this.Controls.Add(this.LabelEppStart);
            this.Controls.Add(this.TextBoxWarrantyCard);
            this.Controls.Add(this.LabelWarrantyCard);
            this.Controls.Add(this.TextBoxEngineNr);
            this.Controls.Add(this.LabelEngineNr);
            this.Controls.Add(this.TextBoxVin);
            this.Controls.Add(this.LabelVin);
            this.Controls.Add(this.TextBoxProdYear);
            this.Controls.Add(this.ButtonModel);
            this.Controls.Add(this.ComboBoxModel);
            this.Controls.Add(this.ButtonMarka);
            this.Controls.Add(this.TextBoxRegNr);
            this.Controls.Add(this.TextBoxInfo);
            this.Controls.Add(this.TextBoxRegCard);
            this.Controls.Add(this.LabelRegNr);
            this.Controls.Add(this.LabelInfo);
            this.Controls.Add(this.LabelProdYear);
            this.Controls.Add(this.LabelRegCard);
            this.Controls.Add(this.LabelModel);
            this.Controls.Add(this.ComboBoxTradeMark);
            this.Controls.Add(this.LabelTradeMark);
            this.Name = "VehicleInfoCanv";
            this.Size = new System.Drawing.Size(631, 272);
            ((System.ComponentModel.ISupportInitialize)(this.DtEppStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DtEppStop)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion
    }
}
