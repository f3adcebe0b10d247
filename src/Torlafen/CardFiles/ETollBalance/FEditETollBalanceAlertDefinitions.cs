/*
 * Lets a user edit e-TOLL balance alert definitions, each holding an account id, an amount
 * threshold and a set of worker receivers. On Load, the event handlers are attached and LoadData
 * fills the account combo from the balances given to the constructor. It then loads alerts from
 * ETollBalanceDatabaseHelper into a BindingList handed to the alert list control, and builds the
 * worker list from the workers cache. CurrentAlert is the shared state: selecting, adding or
 * deleting an alert sets it, and PopulateAlertDetails copies it into the amount box, receiver list
 * and both combos. Edits flag the alert new or updated and enable Save, which writes flagged
 * alerts in list order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

using Torlafen.CardFiles.ETollBalance.AlertList;
using Torlafen.CardFiles.ETollBalance.ETollBalanceAlertReceiverList;
using Torlafen.CardFiles.ETollBalance.Database;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.ResData.Properties;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace Torlafen.CardFiles.ETollBalance
{
    /// <summary>
    /// Takes the accounts to offer from the caller; everything else is read in the Load event, and
    /// closing can be cancelled by the unsaved-changes prompt.
    /// </summary>
    public class FEditETollBalanceAlertDefinitions : Form
    {
        #region Constants
        /// <summary>
        /// The save button's back colour shows whether saving is possible. EnableSaveButton
        /// switches between these two.
        /// </summary>
        private readonly Color BtnSaveDisabledColor = Color.Gray;
        private readonly Color BtnSaveEnabledColor = Color.FromArgb(0, 155, 255);
        #endregion

        #region Fields
        /// <summary>
        /// Assigned only in LoadData and null before that, which
        /// cbETollBalance_SelectedIndexChanged checks for. EnableSaveButton validates every entry,
        /// and btmSave_Click walks it in order.
        /// </summary>
        private BindingList<ETollBalanceAlertDefinition> Alerts;
        /// <summary>
        /// The alert whose details the right-hand controls show. It stays null until LoadData finds
        /// an alert or one is added, and most handlers read it directly, so they expect it to be
        /// set.
        /// </summary>
        private ETollBalanceAlertDefinition CurrentAlert;
        /// <summary>
        /// Used only to fill the account combo with ids.
        /// </summary>
        private readonly List<ETollBalance> Balances;
        /// <summary>
        /// Built once from the workers cache and never shrunk. RefreshWorkerList toggles each
        /// item's Visible flag and binds the combo to the visible subset, so this list keeps every
        /// worker while the combo shows only some.
        /// </summary>
        private readonly List<WorkerListItem> WorkersList = new List<WorkerListItem>();

        private IContainer components;
        private ETollBalanceAlertDefinitionList alAlertList;
        private Label lblAlertListTitle;
        private Label lblAlertConfigurationTitle;
        private Label lblETollBalance;
        private ComboBoxEx cbETollBalance;
        private Label lblMoneyLimit;
        private TextBoxX txtAlertAmount;
        private Label lblSendTo;
        private Panel panel1;
        private ButtonX btnAddAlert;
        private ButtonX btnSave;
        private Panel panel2;
        private ButtonX btnAddEmployee;
        private ComboBoxEx cbWorker;
        private Label lblCurrency;
        private ElementHost elementHost1;
        /// <summary>
        /// Set as the Child of elementHost1, so this receiver list is a WPF element inside the
        /// WinForms form. It is reloaded with a new BindingList whenever CurrentAlert or its
        /// receivers change.
        /// </summary>
        private ETollBalanceAlertReceiverList.ETollBalanceAlertReceiverList adlAlertDetailList;
        private PictureBox pictureBox1;
        #endregion

        #region Constructor
        /// <summary>
        /// The account combo holds each balance's IdETollBalance as a boxed int.
        /// cbETollBalance_SelectedIndexChanged casts it back to int.
        /// </summary>
        public FEditETollBalanceAlertDefinitions(List<ETollBalance> balances)
        {
            // Only stored here. The combo is filled later, when the Load event runs LoadData,
            // because the controls exist only after InitializeComponent.
            Balances = balances;
            InitializeComponent();
            // Overwrites the designer's fixed texts with localized ones, so it must run after
            // InitializeComponent has created the labels and buttons.
            Localize();
        }
        #endregion

        #region Helper Methods
        private void Localize()
        {
            lblAlertListTitle.Text = LC.Localizer["CardFiles.AlertListTitle"];
            lblAlertConfigurationTitle.Text = LC.Localizer["CardFiles.AlertConfigurationTitle"];
            lblETollBalance.Text = LC.Localizer["CardFiles.ETollBalance"];
            lblMoneyLimit.Text = LC.Localizer["CardFiles.MoneyLimit"];
            lblSendTo.Text = LC.Localizer["CardFiles.SendTo"];
            btnSave.Text = LC.Localizer["Common.Button_Save"];
            btnAddAlert.Text = LC.Localizer["CardFiles.AddAlert"];
        }

        /// <summary>
        /// Runs once per Load. Running it again would attach each handler a second time, and each
        /// event would then be handled twice.
        /// </summary>
        private void Initialize()
        {
            alAlertList.AlertSelected += OnAlertSelected;
            alAlertList.AlertDeleted += OnAlertDeleted;
            adlAlertDetailList.AlertReceiverDeleted += OnAlertReceiverDeleted;
            adlAlertDetailList.AlertReceiverUpdated += OnAlertReceiverUpdated;
        }

        /// <summary>
        /// The order matters. The account combo is filled before alerts are shown, so
        /// PopulateAlertDetails can select an account id. The worker combo is bound before
        /// PopulateAlertDetails calls RefreshWorkerList.
        /// </summary>
        private void LoadData()
        {
            pictureBox1.Image = Resources.magnifier16;
            foreach (var b in Balances)
            {
                // Items are the raw ids, not the balance objects, so PopulateAlertDetails can
                // select an account by assigning an alert's IdETollBalance as SelectedItem.
                cbETollBalance.Items.Add(b.IdETollBalance);
            }
            // With a single account there is nothing to choose, so it is preselected.
            if (cbETollBalance.Items.Count == 1)
            {
                cbETollBalance.SelectedIndex = 0;
            }

            Alerts = new BindingList<ETollBalanceAlertDefinition>(ETollBalanceDatabaseHelper.GetAlerts());
            alAlertList.LoadData(Alerts);
            LoadWorkerData();
            if (Alerts.Count > 0)
            {
                CurrentAlert = Alerts.First();
                adlAlertDetailList.LoadData(new BindingList<ETollBalanceAlertReceiver>
                    (CurrentAlert.ETollBalanceAlertReceivers));
                PopulateAlertDetails(CurrentAlert);
                alAlertList.SelectAlert(0);
                EnableControls(true);
            }
            else
            {
                EnableControls(false);
            }
        }

        private void LoadWorkerData()
        {
            // Each worker's Index becomes the combo's value and later the receiver's IdWorker.
            // RefreshWorkerList and btnAddEmployee_Click match receivers to workers by this
            // number.
            foreach (var qWorker in (AGS.CacheMgr.GetCache(DataTypes.CardFiles.Workers) as WorkersCache).Items)
            {
                var workerListItem = new WorkerListItem
                {
                    Index = qWorker.Index, Name = qWorker.TagName, EMail = qWorker.Email, PhoneNumber = qWorker.CellPhone
                };
                WorkersList.Add(workerListItem);
            }

            // Runs on the full worker list before binding, so every item the combo shows has
            // already passed through it.
            ETollBalanceDatabaseHelper.UpdateWorkerPushData(WorkersList);

            cbWorker.DataSource = WorkersList;
            cbWorker.DisplayMember = "Name";
            cbWorker.ValueMember = "Index";
            // Binding a DataSource selects the first worker, so the selection is cleared to keep
            // the box empty.
            cbWorker.SelectedItem = null;
            // Autocomplete uses ListItems, so typed text completes only against the workers
            // currently bound, which RefreshWorkerList narrows.
            cbWorker.AutoCompleteSource = AutoCompleteSource.ListItems;
            cbWorker.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
        }

        private void EnableControls(bool enable)
        {
            // When enable is false, CurrentAlert is never read, so this can run with no alert
            // loaded. The account can be changed only on a new alert or one that has no account
            // yet.
            cbETollBalance.Enabled = enable && (CurrentAlert.IsNew || cbETollBalance.SelectedIndex < 0);
            // A default alert keeps its amount read-only.
            txtAlertAmount.Enabled = enable && !CurrentAlert.IsDefault;
            // The add button itself is not switched here. Its handler ignores clicks when no
            // worker is selected.
            cbWorker.Enabled = enable;
        }

        /// <summary>
        /// Every caller passes CurrentAlert. Setting the amount text raises TextChanged, which the
        /// designer routes to txtAlertAmount_KeyUp. That handler parses the same number back, finds
        /// it equal to AlertAmount and changes nothing.
        /// </summary>
        private void PopulateAlertDetails(ETollBalanceAlertDefinition alert)
        {
            txtAlertAmount.Text = alert.AlertAmount.ToString();
            adlAlertDetailList.LoadData(new BindingList<ETollBalanceAlertReceiver>(alert.ETollBalanceAlertReceivers));
            // A null IdETollBalance clears the account selection. EnableControls on the next line
            // reads SelectedIndex, so the cleared combo stays unlocked for an alert with no
            // account.
            cbETollBalance.SelectedItem = alert.IdETollBalance != null ? alert.IdETollBalance : null;
            EnableControls(true);
            // Rebinding the worker combo can select its first item, so the selection is cleared
            // after RefreshWorkerList and not before.
            RefreshWorkerList();
            cbWorker.SelectedItem = null;
        }

        private void RefreshWorkerList()
        {
            // Workers already receiving the current alert are hidden, so the same worker can't be
            // picked twice. btnAddEmployee_Click still checks this on its own.
            foreach (var wli in WorkersList)
            {
                wli.Visible = !CurrentAlert.ETollBalanceAlertReceivers.Any(w => w.IdWorker == wli.Index);
            }
            // A new list holding the same item objects is bound each time. With workers 1, 2 and 3
            // and a receiver for worker 2, the combo gets 1 and 3.
            cbWorker.DataSource = WorkersList.Where(w => w.Visible).ToList();
        }
        #endregion

        #region Events
        private void OnAlertSelected(object sender, AlertSelectedEventArgs e)
        {
            // First throws if no alert has this id, so ids in Alerts must stay unique, including
            // the negative ones for unsaved alerts.
            CurrentAlert = Alerts.Where(x => x.IdETollBalanceAlertDefinition == e.IdETollBalanceAlertDefinition)
                .First();
            PopulateAlertDetails(CurrentAlert);
        }

        private void OnAlertDeleted(object sender, AlertDeletedEventArgs e)
        {
            if (TorlafenMessageBox.Show(LC.Localizer["CardFiles.DeleteETollBalanceAlertDefinition"], LC.Localizer["Messages.Question"],
                    MessageBoxButtons.YesNo, MessageBoxIconA.Question) == DialogResult.Yes)
            {
                // e.Index is applied to Alerts, so the list control's row order must match the
                // order of Alerts.
                var alert = Alerts[e.Index];
                Alerts.Remove(alert);
                ETollBalanceDatabaseHelper.DeleteAlert(alert.IdETollBalanceAlertDefinition);
                // Selects the previous alert. When the first alert is deleted, the controls are
                // cleared instead, even if other alerts remain.
                if (e.Index > 0)
                {
                    // Removing a later item leaves earlier indexes unchanged. Deleting C at index
                    // 2 from A, B, C selects index 1, which is B.
                    alAlertList.SelectAlert(e.Index - 1);
                    CurrentAlert = alAlertList.Alerts[e.Index - 1];
                    PopulateAlertDetails(CurrentAlert);
                }
                else
                {
                    // CurrentAlert still refers to the deleted alert here. Only the controls are
                    // cleared and disabled.
                    ClearControls();
                    EnableControls(false);
                }
            }
        }

        private void OnAlertReceiverDeleted(object sender, AlertReceiverChangedEventArgs e)
        {
            // The second argument is true only for an alert that is already saved.
            // PopulateAlertDetails then reloads the receiver list and shows the removed worker in
            // the combo again.
            CurrentAlert.DeleteReceiver(e.AlertReceiver, !CurrentAlert.IsNew);
            PopulateAlertDetails(CurrentAlert);
            SetAsUpdatedAndEnableSaveButton();
        }

        private void OnAlertReceiverUpdated(object sender, AlertReceiverChangedEventArgs e)
        {
            // The receiver list raised this change itself, so it is not reloaded here. Only the
            // alert's flags and the save button change.
            CurrentAlert.UpdateReceiver(e.AlertReceiver);
            SetAsUpdatedAndEnableSaveButton();
        }

        private void ClearControls()
        {
            // Clearing the text raises TextChanged. txtAlertAmount_KeyUp then fails to parse the
            // empty string and leaves AlertAmount unchanged.
            txtAlertAmount.Text = "";
            cbETollBalance.SelectedItem = null;
            cbWorker.SelectedItem = null;
        }

        /// <summary>
        /// Marks the alert new and redraws the list with it selected, so its unsaved status shows.
        /// </summary>
        private void SetAsNewEndEnableSaveButton()
        {
            CurrentAlert.IsNew = true;
            EnableSaveButton(true);
            alAlertList.LoadDataAndSelectItem(Alerts.IndexOf(CurrentAlert));
            alAlertList.UpdateAlertStatus();
        }

        private void SetAsUpdatedAndEnableSaveButton()
        {
            // Unlike SetAsNewEndEnableSaveButton, this does not reload the list. It only refreshes
            // the list's status.
            CurrentAlert.IsUpdated = true;
            EnableSaveButton(true);
            alAlertList.UpdateAlertStatus();
        }

        private void EnableSaveButton(bool enable)
        {
            // Saving stays disabled while any alert is invalid, whatever the caller asks for.
            var isValid = Alerts.All(x => x.IsValid);
            enable &= isValid;
            btnSave.Enabled = enable;
            btnSave.BackColor = enable ? BtnSaveEnabledColor : BtnSaveDisabledColor;
        }

        /// <summary>
        /// Handlers are attached before LoadData, so events raised while the lists fill already
        /// reach them.
        /// </summary>
        private void FEditETollBalanceAlertDefinitions_Load(object sender, EventArgs e)
        {
            Initialize();
            LoadData();
        }

        private void btnAddAlert_Click(object sender, EventArgs e)
        {
            // Unsaved alerts get negative ids so OnAlertSelected can tell them apart by id. The
            // new id is one below the lowest negative id so far: with -1 and -3 present it is -4,
            // and with none present it is -1.
            var setNegativeIndex = -1;
            if (alAlertList.Alerts.Any(x => x.IdETollBalanceAlertDefinition < 0))
            {
                setNegativeIndex += alAlertList.Alerts.Min(x => x.IdETollBalanceAlertDefinition);
            }
           
            var alert = new ETollBalanceAlertDefinition(null) { IdETollBalanceAlertDefinition = setNegativeIndex};
            alAlertList.Alerts.Add(alert);
            alAlertList.LoadDataAndSelectItem(alAlertList.Alerts.Count - 1);
            // This must be set before SetAsNewEndEnableSaveButton, which flags and looks up
            // CurrentAlert rather than the local alert.
            CurrentAlert = alert;
            SetAsNewEndEnableSaveButton();
            // This runs after IsNew has been set to true, so EnableControls unlocks the account
            // combo for the new alert.
            EnableControls(true);
            PopulateAlertDetails(alert);
        }

        private void btnAddEmployee_Click(object sender, EventArgs e)
        {
            if (cbWorker.SelectedItem == null)
            {
                return;
            }

            var worker = (WorkerListItem)cbWorker.SelectedItem;
            if (CurrentAlert.ETollBalanceAlertReceivers.Any(x => x.IdWorker == worker.Index))
            {
                return;
            }

            // The receiver copies the worker's display data and takes the alert's current id. For
            // an unsaved alert that id is the negative one from btnAddAlert_Click.
            var newReceiver = new ETollBalanceAlertReceiver
            {
                IdETollBalanceAlertDefinition = CurrentAlert.IdETollBalanceAlertDefinition,
                IdWorker = worker.Index,
                WorkerName = worker.Name,
                WorkerEMail = worker.EMail,
                WorkerPhoneNumber = worker.PhoneNumber,
                WorkerHasPushConfigured = worker.HasPushConfigured
            };

            CurrentAlert.AddReceiver(newReceiver);
            // A new BindingList is built from the alert's receivers so the list shows the added
            // worker.
            adlAlertDetailList.LoadData(
                new BindingList<ETollBalanceAlertReceiver>(CurrentAlert.ETollBalanceAlertReceivers));
            cbWorker.SelectedItem = null;

            // After this call the added worker is hidden from the combo.
            RefreshWorkerList();

            SetAsUpdatedAndEnableSaveButton();
        }

        private void cbETollBalance_SelectedIndexChanged(object sender, EventArgs e)
        {
            // LoadData can select index 0 before Alerts is assigned, which raises this event with
            // no alert loaded.
            if (Alerts == null)
            {
                return;
            }

            // Only a pick the user makes in the combo counts. Selections set from code, as in
            // LoadData and PopulateAlertDetails, also raise this event and must not mark the alert
            // updated.
            if (!((ComboBoxEx)sender).Focused)
            {
                return;
            }

            if (cbETollBalance.SelectedIndex >= 0)
            {
                // A chosen account makes SelectedIndex at least 0. EnableControls then locks the
                // account combo unless the alert is new.
                EnableControls(true);
                var chosenETollBalance = (int)cbETollBalance.Items[cbETollBalance.SelectedIndex];
                if (CurrentAlert.IdETollBalance != chosenETollBalance)
                {
                    CurrentAlert.IdETollBalance = (int)cbETollBalance.Items[cbETollBalance.SelectedIndex];
                    SetAsUpdatedAndEnableSaveButton();
                    alAlertList.LoadDataAndSelectItem(Alerts.IndexOf(CurrentAlert));
                }
            }
        }

        /// <summary>
        /// Alerts are checked and written one by one in list order. When a later alert stops the
        /// loop, the earlier ones are already in the database.
        /// </summary>
        private void btmSave_Click(object sender, EventArgs e)
        {
            foreach (var alert in Alerts)
            {
                // Every alert is checked, whether flagged or not. Any alert without receivers
                // stops the save before the alerts after it are written.
                if (alert.ETollBalanceAlertReceivers.Count == 0)
                {
                    TorlafenMessageBox.Show(LC.Localizer["CardFiles.ETollBalanceNoAlertReceiver"], LC.Localizer["Messages.Warning"],
                        MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    return;
                }
                if (!alert.IsValid)
                {
                    TorlafenMessageBox.Show(LC.Localizer["CardFiles.ETollBalanceAlertReceiverNotConfigured"], LC.Localizer["Messages.Info"],
                         MessageBoxButtons.OK, MessageBoxIconA.Info);
                    return;
                }

                if (alert.IsUpdated)
                {
                    // An updated alert with no account ends the save without a message, and the
                    // alerts after it are not written.
                    if (alert.IdETollBalance == null)
                    {
                        return;
                    }

                    
                    if (alert.IsNew)
                    {
                        ETollBalanceDatabaseHelper.CreateAlert(alert);
                        // Cleared after creation so the next save updates the row instead of
                        // creating it again.
                        alert.IsNew = false;
                    }
                    else
                    {
                        ETollBalanceDatabaseHelper.UpdateAlert(alert);
                    }
                    // Both flags are reset only after a successful write, so an alert that wasn't
                    // reached stays marked for the next save.
                    alert.IsUpdated = false;
                    alert.ClearTrackedChanges();
                }
            }

            EnableControls(true);
            // The loop has cleared every flag it reached, so the button is turned off and the list
            // is reloaded to show the saved state.
            EnableSaveButton(false);
            alAlertList.LoadData();
        }

        /// <summary>
        /// Ctrl+V arrives as a control character and passes this filter. For pasted text, only the
        /// TryParse in txtAlertAmount_KeyUp decides whether the value is used.
        /// </summary>
        private void txtAlertAmount_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits and control keys such as Backspace reach the text box.
            if (!(char.IsControl(e.KeyChar) || (char.IsDigit(e.KeyChar))))
            {
                e.Handled = true;
                return;
            }

            // The first accepted key marks the alert updated, even if the value ends up the same.
            if (!CurrentAlert.IsUpdated)
            {
                SetAsUpdatedAndEnableSaveButton();
            }
        }

        /// <summary>
        /// Also called from TextChanged with a null KeyEventArgs, so this handler must not read e.
        /// </summary>
        private void txtAlertAmount_KeyUp(object sender, KeyEventArgs e)
        {
            // The amount changes only when the whole text parses as an int. Empty text or a value
            // above int.MaxValue, such as 3000000000, leaves AlertAmount as it was.
            if (int.TryParse(((TextBoxX)sender).Text, out int amount))
            {
                if (CurrentAlert.AlertAmount != amount)
                {
                    CurrentAlert.AlertAmount = amount;
                    if (!CurrentAlert.IsUpdated)
                    {
                        SetAsUpdatedAndEnableSaveButton();
                    }
                    // The list is reloaded with the same alert selected so that it shows the new
                    // amount.
                    alAlertList.LoadDataAndSelectItem(Alerts.IndexOf(CurrentAlert));
                }
            }
        }

        private void FEditETollBalanceAlertDefinitions_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only the alert that is selected now is checked for unsaved changes before closing.
            if (CurrentAlert != null && (CurrentAlert.IsNew || CurrentAlert.IsUpdated))
            {
                if (TorlafenMessageBox.Show(LC.Localizer["CardFiles.CancelETollBalanceAlertDefinition"], LC.Localizer["Messages.Question"],
                        MessageBoxButtons.YesNo, MessageBoxIconA.Warning) == DialogResult.No)
                {
                    // Cancelling keeps the form open with the edits intact. Answering Yes lets it
                    // close without saving.
                    e.Cancel = true;
                }
            }
        }
        #endregion

        #region Designer
        /// <summary>
        /// Disposes the components container when disposing. base.Dispose then handles the form and
        /// its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Localize replaces the fixed texts set here for its seven labels and buttons.
        /// lblCurrency, both watermarks and the form title keep their texts. btnSave starts
        /// disabled until an edit enables it.
        /// </summary>
        private void InitializeComponent()
        {
            lblAlertListTitle = new Label();
            lblAlertConfigurationTitle = new Label();
            lblETollBalance = new Label();
            cbETollBalance = new ComboBoxEx();
            lblMoneyLimit = new Label();
            txtAlertAmount = new TextBoxX();
            lblSendTo = new Label();
            panel1 = new Panel();
            btnAddAlert = new ButtonX();
            btnSave = new ButtonX();
            panel2 = new Panel();
            pictureBox1 = new PictureBox();
            btnAddEmployee = new ButtonX();
            cbWorker = new ComboBoxEx();
            lblCurrency = new Label();
            elementHost1 = new ElementHost();
            adlAlertDetailList = new ETollBalanceAlertReceiverList.ETollBalanceAlertReceiverList();
            alAlertList = new ETollBalanceAlertDefinitionList();
            panel2.SuspendLayout();
            ((ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            // 
            // lblAlertListTitle
            // 
            lblAlertListTitle.AutoSize = true;
            lblAlertListTitle.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            lblAlertListTitle.Location = new Point(12, 9);
            lblAlertListTitle.Name = "lblAlertListTitle";
            lblAlertListTitle.Size = new Size(136, 16);
            lblAlertListTitle.TabIndex = 5;
            lblAlertListTitle.Text = "Lista powiadomień";
            // 
            // lblAlertConfigurationTitle
            // 
            lblAlertConfigurationTitle.AutoSize = true;
            lblAlertConfigurationTitle.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            lblAlertConfigurationTitle.Location = new Point(316, 9);
            lblAlertConfigurationTitle.Name = "lblAlertConfigurationTitle";
            lblAlertConfigurationTitle.Size = new Size(202, 16);
            lblAlertConfigurationTitle.TabIndex = 6;
            lblAlertConfigurationTitle.Text = "Konfiguracja powiadomienia";
            // 
            // lblETollBalance
            // 
            lblETollBalance.AutoSize = true;
            lblETollBalance.Location = new Point(316, 52);
            lblETollBalance.Name = "lblETollBalance";
            lblETollBalance.Size = new Size(114, 13);
            lblETollBalance.TabIndex = 9;
            lblETollBalance.Text = "Wybierz konto e-TOLL";
            // 
            // cbETollBalance
            // 
            cbETollBalance.DropDownStyle = ComboBoxStyle.DropDownList;
            cbETollBalance.FlatStyle = FlatStyle.Flat;
            cbETollBalance.FormattingEnabled = true;
            cbETollBalance.Location = new Point(451, 52);
            cbETollBalance.Name = "cbETollBalance";
            cbETollBalance.Size = new Size(200, 21);
            cbETollBalance.TabIndex = 10;
            cbETollBalance.WatermarkText = "Wybierz saldo";
            cbETollBalance.SelectedIndexChanged += cbETollBalance_SelectedIndexChanged;
            // 
            // lblMoneyLimit
            // 
            lblMoneyLimit.AutoSize = true;
            lblMoneyLimit.Location = new Point(316, 85);
            lblMoneyLimit.Name = "lblMoneyLimit";
            lblMoneyLimit.Size = new Size(123, 13);
            lblMoneyLimit.TabIndex = 11;
            lblMoneyLimit.Text = "Powiadom poniżej kwoty";
            // 
            // txtAlertAmount
            // 
            txtAlertAmount.Border.BorderColor = Color.White;
            txtAlertAmount.Border.BorderLeftWidth = 2;
            txtAlertAmount.Border.BorderRightWidth = 2;
            txtAlertAmount.Border.BorderTopWidth = 2;
            txtAlertAmount.Border.Class = "TextBoxBorder";
            txtAlertAmount.Border.CornerType = eCornerType.Square;
            txtAlertAmount.Location = new Point(451, 85);
            txtAlertAmount.Name = "txtAlertAmount";
            txtAlertAmount.Size = new Size(181, 21);
            txtAlertAmount.TabIndex = 12;
            txtAlertAmount.TextAlign = HorizontalAlignment.Right;
            txtAlertAmount.KeyPress += txtAlertAmount_KeyPress;
            txtAlertAmount.KeyUp += txtAlertAmount_KeyUp;
            txtAlertAmount.TextChanged += (s, ev) => txtAlertAmount_KeyUp(s, null);
            // 
            // lblSendTo
            // 
            lblSendTo.AutoSize = true;
            lblSendTo.Location = new Point(316, 118);
            lblSendTo.Name = "lblSendTo";
            lblSendTo.Size = new Size(103, 13);
            lblSendTo.TabIndex = 13;
            lblSendTo.Text = "Wybierz pracownika";
            // 
            // panel1
            // 
            panel1.BackColor = Color.White;
            panel1.Location = new Point(15, 435);
            panel1.Name = "panel1";
            panel1.Size = new Size(289, 55);
            panel1.TabIndex = 14;
            // 
            // btnAddAlert
            // 
            btnAddAlert.AccessibleRole = AccessibleRole.PushButton;
            btnAddAlert.BackColor = Color.FromArgb(0, 150, 255);
            btnAddAlert.ColorTable = eButtonColor.Flat;
            btnAddAlert.ForeColor = Color.White;
            btnAddAlert.Location = new Point(15, 456);
            btnAddAlert.Name = "btnAddAlert";
            btnAddAlert.Size = new Size(287, 30);
            btnAddAlert.Style = eDotNetBarStyle.StyleManagerControlled;
            btnAddAlert.TabIndex = 0;
            btnAddAlert.Text = "Dodaj powiadomienie";
            btnAddAlert.Click += btnAddAlert_Click;
            // 
            // btnSave
            // 
            btnSave.AccessibleRole = AccessibleRole.PushButton;
            btnSave.BackColor = Color.DarkGray;
            btnSave.ColorTable = eButtonColor.Flat;
            btnSave.Enabled = false;
            btnSave.ForeColor = Color.White;
            btnSave.Location = new Point(310, 456);
            btnSave.Name = "btnSave";
            btnSave.Size = new Size(93, 30);
            btnSave.TabIndex = 15;
            btnSave.Text = "Zapisz";
            btnSave.Click += btmSave_Click;
            // 
            // panel2
            // 
            panel2.BackColor = SystemColors.Control;
            panel2.Controls.Add(pictureBox1);
            panel2.Controls.Add(btnAddEmployee);
            panel2.Controls.Add(cbWorker);
            panel2.Location = new Point(451, 112);
            panel2.Name = "panel2";
            panel2.Size = new Size(261, 30);
            panel2.TabIndex = 16;
            // 
            // pictureBox1
            // 
            pictureBox1.BackColor = SystemColors.Window;
            pictureBox1.BackgroundImageLayout = ImageLayout.Center;
            pictureBox1.Location = new Point(0, 5);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(21, 21);
            pictureBox1.TabIndex = 24;
            pictureBox1.TabStop = false;
            // 
            // btnAddEmployee
            // 
            btnAddEmployee.AccessibleRole = AccessibleRole.PushButton;
            btnAddEmployee.BackColor = Color.FromArgb(0, 140, 255);
            btnAddEmployee.ColorTable = eButtonColor.Flat;
            btnAddEmployee.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            btnAddEmployee.ForeColor = Color.White;
            btnAddEmployee.Location = new Point(209, 3);
            btnAddEmployee.Name = "btnAddEmployee";
            btnAddEmployee.Size = new Size(31, 24);
            btnAddEmployee.TabIndex = 1;
            btnAddEmployee.Text = "+";
            btnAddEmployee.Click += btnAddEmployee_Click;
            // 
            // cbWorker
            // 
            cbWorker.FlatStyle = FlatStyle.Flat;
            cbWorker.FormattingEnabled = true;
            cbWorker.Location = new Point(21, 5);
            cbWorker.Name = "cbWorker";
            cbWorker.Size = new Size(179, 21);
            cbWorker.TabIndex = 0;
            cbWorker.WatermarkText = "Wybierz pracownika";
            // 
            // lblCurrency
            // 
            lblCurrency.AutoSize = true;
            lblCurrency.Location = new Point(638, 90);
            lblCurrency.Name = "lblCurrency";
            lblCurrency.Size = new Size(16, 13);
            lblCurrency.TabIndex = 18;
            lblCurrency.Text = "zł";
            // 
            // elementHost1
            // 
            elementHost1.Location = new Point(310, 144);
            elementHost1.Name = "elementHost1";
            elementHost1.Size = new Size(664, 306);
            elementHost1.TabIndex = 19;
            elementHost1.Text = "elementHost1";
            elementHost1.Child = adlAlertDetailList;
            // 
            // alAlertList
            // 
            alAlertList.Location = new Point(15, 52);
            alAlertList.Name = "alAlertList";
            alAlertList.Size = new Size(289, 386);
            alAlertList.TabIndex = 0;
            // 
            // FEditETollBalanceAlertDefinitions
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CausesValidation = false;
            ClientSize = new Size(990, 498);
            Controls.Add(btnAddAlert);
            Controls.Add(elementHost1);
            Controls.Add(alAlertList);
            Controls.Add(lblCurrency);
            Controls.Add(panel2);
            Controls.Add(btnSave);
            Controls.Add(panel1);
            Controls.Add(lblSendTo);
            Controls.Add(txtAlertAmount);
            Controls.Add(lblMoneyLimit);
            Controls.Add(cbETollBalance);
            Controls.Add(lblETollBalance);
            Controls.Add(lblAlertConfigurationTitle);
            Controls.Add(lblAlertListTitle);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FEditETollBalanceAlertDefinitions";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Powiadomienia o stanie salda e-TOLL";
            FormClosing += FEditETollBalanceAlertDefinitions_FormClosing;
            Load += FEditETollBalanceAlertDefinitions_Load;
            panel2.ResumeLayout(false);
            ((ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
