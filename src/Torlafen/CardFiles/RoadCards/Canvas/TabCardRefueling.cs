/*
 * A user control that shows a road card's refuelings in a read-only grid and keeps the card's
 * Refuels list and the grid rows in step as entries are added, edited or deleted through
 * FormEditRefueling. Initialize must run first, because it stores the card and the read-only flag
 * that EnableControls, IsButtonEditAndDeleteEnabled and the button handlers read. Each row's Tag
 * holds the same RefuelingDto instance as the card's list, and that is how selection, refresh and
 * delete find their entry. Changes raise FuelAmountChanged, and the Report button raises
 * GoToReportClicked with the card's vehicle and period converted to UTC.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using DevComponents.DotNetBar;
using BradeZa.Vehicle;
using BradeZaWebApi.Application.Shared.RoadCards;
using BradeZaWebApi.Application.Shared.Vehicles;

namespace Torlafen.CardFiles.RoadCards.Canvas
{
    /// <summary>
    /// Lists a road card's refuelings and lets them be added, edited or deleted while the card
    /// status allows it.
    /// </summary>
    public class TabCardRefueling : UserControl
    {
        #region Fields

        /// <summary>
        /// Formats a day such as the 5th of March, a Tuesday, as "5 Mar, Tue" in an English
        /// culture; month and day names follow the current culture.
        /// </summary>
        private const string DayFormat = "d MMM, ddd";
        /// <summary>
        /// A 24-hour clock, so 2:05 in the afternoon shows as 14:05.
        /// </summary>
        private const string TimeFormat = "HH:mm";

        /// <summary>
        /// Cache behind the Vehicle property. It is filled lazily by GetVehicle and cleared when
        /// the card's vehicle id no longer matches.
        /// </summary>
        private IVehicle _vehicle;

        #endregion Fields

        #region Ctor

        public TabCardRefueling()
        {
            // InitializeComponent creates the grid columns, so it must run before the header loop
            // below.
            InitializeComponent();

            // Headers take their column's cell alignment, so right-aligned numeric columns get
            // right-aligned headers.
            foreach (DataGridViewColumn col in Grid.Columns)
            {
                col.HeaderCell.Style.Alignment = col.DefaultCellStyle.Alignment;
            }
        }

        #endregion Ctor

        #region Properties

        /// <summary>
        /// Set only by Initialize. Most members below read it without a null check.
        /// </summary>
        private RoadCardDetailsDto RoadCard { get; set; }

        /// <summary>
        /// Set only by Initialize. IsButtonEditAndDeleteEnabled reads it so that selection changes
        /// still respect read-only mode.
        /// </summary>
        private bool IsReadOnly { get; set; }
        
        /// <summary>
        /// Nullable so that it is null while no card is loaded, which keeps the comparison in
        /// EnableControls false.
        /// </summary>
        private DateTime? DateFrom => RoadCard?.DateFrom;

        private DateTime? DateTo => RoadCard?.DateTo;

        /// <summary>
        /// Falls back to the enum's default value when no card is loaded.
        /// </summary>
        private FuelTypes FuelType => RoadCard?.Vehicle.FuelType ?? default(FuelTypes);

        /// <summary>
        /// Resolved lazily because GetVehicle goes to the database. Add and Edit pass the result to
        /// the dialog, so the dialog gets null if the lookup failed.
        /// </summary>
        private IVehicle Vehicle
        {
            get
            {
                if (RoadCard == null)
                    return null;

                // The cached vehicle is dropped when the card now points to another vehicle. A
                // null from GetVehicle is not cached, so the next access tries the lookup again.
                if (_vehicle != null && _vehicle.VehicleId != RoadCard.Vehicle.IdMeasureObject)
                    _vehicle = null;

                // The assignment inside the expression stores the lookup result and returns it in
                // one step.
                return _vehicle ?? (_vehicle = GetVehicle(RoadCard.Vehicle));
            }
        }

        /// <summary>
        /// The Cast succeeds because SetUpRowData puts a RefuelingDto in the Tag of every row it
        /// fills.
        /// </summary>
        private RefuelingDto SelectedRefueling
        {
            get
            {
                // The grid has MultiSelect off, so at most one row is selected. Null when nothing
                // is selected.
                return Grid
                    .SelectedRows.Cast<DataGridViewRow>()
                    .Select(a => a.Tag)
                    .Cast<RefuelingDto>()
                    .FirstOrDefault();
            }
        }

        #endregion Properties
        
        #region Methods
        
        #region Public

        /// <summary>
        /// Loads the card's refuelings into the grid and sets the buttons from the card status and
        /// the read-only flag. Throws on a null card.
        /// </summary>
        public void Initialize(RoadCardDetailsDto roadCardDetails, bool isReadOnly)
        {
            if (roadCardDetails == null)
                throw new ArgumentNullException(nameof(roadCardDetails));

            // Rows are cleared first so that calling Initialize again does not duplicate entries.
            ClearRows();

            // Both values are stored before AddRows, because AddRow reads them through
            // IsButtonEditAndDeleteEnabled.
            RoadCard = roadCardDetails;
            IsReadOnly = isReadOnly;
            
            AddRows(RoadCard.Refuels);

            // Runs last so that it overrides the Edit and Delete states left by AddRow and also
            // sets Add, which AddRow never touches.
            EnableControls(RoadCard.Status, isReadOnly);
        }

        #endregion
        
        #region Private

        #region DataGrid

        private void EnableControls(CardStatus status, bool isReadOnly)
        {
            // Read-only wins over every status. Only when it is false does the card status decide.
            if (isReadOnly)
            {
                ButtonAdd.Enabled = false;
                ButtonEdit.Enabled = false;
                ButtonDelete.Enabled = false;
                return;
            }

            switch (status)
            {
                case CardStatus.Planned:
                case CardStatus.InProgress:
                case CardStatus.WaitingForApprove:
                    // Adding is possible only after the card's start time has passed. If DateFrom
                    // is null, the comparison is false and Add stays disabled.
                    ButtonAdd.Enabled = DateTime.Now > DateFrom;
                    // Edit and Delete also need a selected row, the same rule
                    // IsButtonEditAndDeleteEnabled applies on later selection changes.
                    ButtonEdit.Enabled = SelectedRefueling != null;
                    ButtonDelete.Enabled = SelectedRefueling != null;
                    break;
                // Final statuses: no change to refuelings is allowed.
                case CardStatus.Approved:
                case CardStatus.Rejected:
                    ButtonAdd.Enabled = false;
                    ButtonEdit.Enabled = false;
                    ButtonDelete.Enabled = false;
                    break;
                default:
                    // Any status not listed throws, so a new CardStatus value has to be handled
                    // here.
                    throw new NotImplementedException($"Unknow enum {typeof(CardStatus)} state {status}.");
            }
        }

        #endregion

        #region Rows

        /// <summary>
        /// Adds one row per entry in enumeration order. A null sequence throws from the foreach.
        /// </summary>
        private void AddRows(IEnumerable<RefuelingDto> refuelings)
        {
            foreach (var refuling in refuelings)
            {
                AddRow(refuling);
            }
        }

        /// <summary>
        /// Removes grid rows only. RoadCard.Refuels is left as it is.
        /// </summary>
        private void ClearRows()
        {
            Grid.Rows.Clear();
        }

        private void AddRow(RefuelingDto refuling)
        {
            // Rows.Add() appends an empty row and returns its index, which is then used to fetch
            // the row and fill its cells.
            var rowId = Grid.Rows.Add();
            var row = Grid.Rows[rowId];
            SetUpRowData(row, refuling);

            // Recomputed after each added row so Edit and Delete follow the current selection and
            // the card status.
            var isButtonEditAndDeleteEnabled = IsButtonEditAndDeleteEnabled();

            ButtonEdit.Enabled = ButtonDelete.Enabled = isButtonEditAndDeleteEnabled;
        }

        private void SetUpRowData(DataGridViewRow row, RefuelingDto refuling)
        {
            // N2 uses two decimals and the culture's separators, so 1234.5 litres shows as
            // "1,234.50" followed by the localized litre unit in an English culture.
            row.Cells[ColFuel.Index].Value = $"{refuling.FuelAmountLitres:N2} {LC.Localizer["Common.Unit_l"]}";
            // The enum member's name is shown as the cell text.
            row.Cells[ColType.Index].Value = refuling.FuelType.ToString();
            // The stored date is converted to local time before both the day and the time columns
            // are formatted.
            var date = refuling.Date.ToLocalTime();
            row.Cells[ColDate.Index].Value = date.ToString(DayFormat);
            row.Cells[ColTime.Index].Value = date.ToString(TimeFormat);
            // A missing driver shows an empty cell. The counter cell below shows mileage when it
            // is positive or when machine hours are not. For example, mileage 0 with 12.5 machine
            // hours shows "12.5" and the hour unit, while 0 and 0 shows "0.0" and the km unit.
            row.Cells[ColDriver.Index].Value = refuling.Driver != null ? refuling.Driver.FullName : "";

            // counter
            row.Cells[ColCounter.Index].Value = refuling.Mileage > 0.0 || refuling.MachineHours <= 0.0
                ? $"{refuling.Mileage:N1} {LC.Localizer["Common.Unit_km"]}"
                : $"{refuling.MachineHours:N1} {LC.Localizer["Common.Unit_h"]}";

            // Price per litre is derived from the total and the litres, for example 250.00 / 50.00
            // = 5.00.
            row.Cells[ColPricePerLiter.Index].Value = $"{refuling.TotalPrice / refuling.FuelAmountLitres:N2} {LC.Localizer["Common.Unit_PLN"]}";
            // The gross total uses two decimals with the localized currency unit, for example 250
            // becomes "250.00".
            row.Cells[ColTotalPriceGross.Index].Value = $"{refuling.TotalPrice:N2} {LC.Localizer["Common.Unit_PLN"]}";
            // The invoice number is shown exactly as stored.
            row.Cells[ColInvoice.Index].Value = refuling.InvoiceNumber;
            // The row keeps the same DTO instance that RoadCard.Refuels holds. SelectedRefueling
            // and FindRowForRefueling depend on this.
            row.Tag = refuling;
        }

        private DataGridViewRow FindRowForRefueling(RefuelingDto refueling)
        {
            // Matches by reference, not by value. Returns null when no row holds this instance.
            return Grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(x => x.Tag == refueling);
        }

        /// <summary>
        /// Rewrites the cells of the row holding this instance after the dialog changed the DTO in
        /// place.
        /// </summary>
        private void RefreshRow(RefuelingDto refueling)
        {
            if (refueling == null)
                throw new ArgumentNullException(nameof(refueling));

            var row = FindRowForRefueling(refueling);
            SetUpRowData(row, refueling);
        }
        #endregion
        
        #region Buttons

        #region Add

        private void ButtonAdd_Click(object sender, EventArgs e)
        {
            // The new entry starts with the vehicle's fuel type; the dialog fills in the remaining
            // fields.
            var refueling = new RefuelingDto
            {
                FuelType = RoadCard.Vehicle.FuelType
            };

            // editMode false opens the dialog for a new entry. On cancel the new DTO is discarded
            // and neither the list nor the grid changes.
            var result = EditRefueling(refueling, Vehicle, RoadCard, false);
            if (result)
            {
                // The entry is added to the card's list before its row, so both hold the same
                // instance.
                RoadCard.Refuels.Add(refueling);
                AddRow(refueling);
                OnFuelAmountChanged();
            }
        }

        #endregion

        #region Edit

        private void ButtonEdit_Click(object sender, EventArgs e)
        {
            var refueling = SelectedRefueling;
            // The dialog changes the DTO in place, so the amount must be read before it opens.
            // FuelAmountChanged is raised only if the litres differ afterwards.
            var originAmount = refueling.FuelAmountLitres;
            var result = EditRefueling(refueling, Vehicle, RoadCard, true);
            if (result)
            {
                // The row is rewritten on every OK, even when the litres are unchanged, because
                // other fields may have been edited.
                RefreshRow(refueling);
                if (originAmount != refueling.FuelAmountLitres)
                    OnFuelAmountChanged();
            }
        }

        /// <summary>
        /// Edycja paliwa
        /// </summary>
        /// <param name="vehicle">Pojazd</param>
        /// <param name="roadCardDetails">Karta ewidencji</param>
        private bool EditRefueling(RefuelingDto refueling, IVehicle vehicle, RoadCardDetailsDto roadCardDetails, bool editMode)
        {
            // The dialog gets the DTO instance itself. After OK, callers use that same instance.
            using (var formEditRefueling = new FormEditRefueling(vehicle, roadCardDetails, refueling, editMode))
            {
                // Only OK counts as success. Cancel or closing the window returns false, and the
                // using block disposes the form either way.
                if (formEditRefueling.ShowDialog() == DialogResult.OK)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Delete

        private void ButtonDelete_Click(object sender, EventArgs e)
        {
            var refueling = SelectedRefueling;
            if (refueling == null)
                return;

            // Removes the same instance from the card's list and from the grid.
            RoadCard.Refuels.Remove(refueling);
            // The row is found by reference, which works after the list removal because the grid
            // still holds the same instance.
            var row = FindRowForRefueling(refueling);
            Grid.Rows.Remove(row);
            // Raised on every delete, whatever amount the entry had.
            OnFuelAmountChanged();
        }

        #endregion
        
        /// <summary>
        /// Errors are logged and give null instead of an exception. The connection is unlocked in
        /// finally only if it was obtained.
        /// </summary>
        private IVehicle GetVehicle(RoadCardVehicleDto vehicle)
        {
            SqlConnection conn = null;
            try
            {
                conn = AGS.SqlConn;
                // Each call creates a BradeZa instance on the shared connection and loads the
                // vehicle by the card's IdMeasureObject, the same id the Vehicle property compares
                // with VehicleId.
                return BradeZa.BradeZa.CreateInstance(conn).GetVehicle(vehicle.IdMeasureObject);
            }
            catch (Exception ex)
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
                return null;
            }
            finally
            {
                if (conn != null)
                    AGS.SqlConnMgr.Unlock(conn);
            }
        }

        #endregion
        
        /// <summary>
        /// Add is not changed here, so it keeps the state EnableControls gave it.
        /// </summary>
        private void Grid_SelectionChanged(object sender, EventArgs e)
        {
            var isButtonEditAndDeleteEnabled = IsButtonEditAndDeleteEnabled();

            ButtonEdit.Enabled = ButtonDelete.Enabled = isButtonEditAndDeleteEnabled;
        }

        /// <summary>
        /// The editable statuses here must match those in EnableControls. Otherwise selection
        /// changes would re-enable buttons that Initialize disabled.
        /// </summary>
        private bool IsButtonEditAndDeleteEnabled()
        {
            // Short-circuit order matters: RoadCard.Status is read only after a row is selected,
            // so an empty grid never reaches RoadCard.
            return !IsReadOnly && SelectedRefueling != null &&
                            (RoadCard.Status == CardStatus.Planned ||
                            RoadCard.Status == CardStatus.InProgress ||
                            RoadCard.Status == CardStatus.WaitingForApprove);
        }

        #endregion

        #endregion
        
        #region Events
        
        /// <summary>
        /// Carries no amounts; EventArgs.Empty is always passed.
        /// </summary>
        public event EventHandler FuelAmountChanged;

        /// <summary>
        /// Raised after an add or a delete, and after an edit only when the litres changed.
        /// </summary>
        private void OnFuelAmountChanged()
        {
            FuelAmountChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raised only from ButtonReport_Click.
        /// </summary>
        public event ClickGoToReport GoToReportClicked;

        private void OnGoToReport(GoToReportEventsArgs arg)
        {
            GoToReportClicked?.Invoke(this, arg);
        }

        private void ButtonReport_Click(object sender, EventArgs e)
        {
            // Rebuilds both dates with Kind Local, so ToUniversalTime always treats them as local
            // wall-clock time whatever Kind they arrived with. Milliseconds are dropped. For
            // example, 08:00 local at UTC+2 is sent as 06:00 UTC.
            var dateFrom = new DateTime(RoadCard.DateFrom.Year, RoadCard.DateFrom.Month, RoadCard.DateFrom.Day, RoadCard.DateFrom.Hour,
                RoadCard.DateFrom.Minute, RoadCard.DateFrom.Second, DateTimeKind.Local);
            var dateTo = new DateTime(RoadCard.DateTo.Year, RoadCard.DateTo.Month, RoadCard.DateTo.Day, RoadCard.DateTo.Hour,
                RoadCard.DateTo.Minute, RoadCard.DateTo.Second, DateTimeKind.Local);

            // Passes the vehicle id, the UTC period and a fixed report key; this control opens
            // nothing itself.
            OnGoToReport(new GoToReportEventsArgs(RoadCard.Vehicle.IdMeasureObject, dateFrom.ToUniversalTime(),
                dateTo.ToUniversalTime(), "TANK_GS"));
        }
        
        #endregion

        #region Generated Code

        /// <summary>
        /// Disposes the designer components when disposing, then lets the base class dispose the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Builds a 5-column, 2-row table with the grid spanning the top row and the buttons in
        /// columns 0, 1, 2 and 4 below it. Column 3 takes the remaining width, which pushes Delete
        /// to the far right. Edit and Delete start disabled, and the grid is read-only,
        /// single-select and full-row-select.
        /// </summary>
        private void InitializeComponent()
        {
            var dataGridViewCellStyle1 = new DataGridViewCellStyle();
            var dataGridViewCellStyle2 = new DataGridViewCellStyle();
            var dataGridViewCellStyle3 = new DataGridViewCellStyle();
            var dataGridViewCellStyle4 = new DataGridViewCellStyle();
            var dataGridViewCellStyle5 = new DataGridViewCellStyle();
            var dataGridViewCellStyle6 = new DataGridViewCellStyle();
            var dataGridViewCellStyle7 = new DataGridViewCellStyle();
            var dataGridViewCellStyle8 = new DataGridViewCellStyle();
            var dataGridViewCellStyle9 = new DataGridViewCellStyle();
            this.MainLayout = new System.Windows.Forms.TableLayoutPanel();
            this.ColDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFuel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColCounter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColDriver = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColPricePerLiter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColTotalPriceGross = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColInvoice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ButtonAdd = new DevComponents.DotNetBar.ButtonX();
            this.ButtonDelete = new DevComponents.DotNetBar.ButtonX();
            this.ButtonReport = new DevComponents.DotNetBar.ButtonX();
            this.ButtonEdit = new DevComponents.DotNetBar.ButtonX();
            this.Grid = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.MainLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.SuspendLayout();
            // 
            // MainLayout
            // 
            this.MainLayout.BackColor = System.Drawing.Color.WhiteSmoke;
            this.MainLayout.ColumnCount = 5;
            this.MainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.MainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.MainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.MainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.MainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.MainLayout.Controls.Add(this.Grid, 0, 0);
            this.MainLayout.Controls.Add(this.ButtonAdd, 0, 1);
            this.MainLayout.Controls.Add(this.ButtonDelete, 4, 1);
            this.MainLayout.Controls.Add(this.ButtonReport, 2, 1);
            this.MainLayout.Controls.Add(this.ButtonEdit, 1, 1);
            this.MainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainLayout.Location = new System.Drawing.Point(0, 0);
            this.MainLayout.Name = "MainLayout";
            this.MainLayout.RowCount = 2;
            this.MainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.MainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 52F));
            this.MainLayout.Size = new System.Drawing.Size(1171, 487);
            this.MainLayout.TabIndex = 3;
            // 
            // ColDate
            // 
            this.ColDate.HeaderText = "Data";
            this.ColDate.Name = "ColDate";
            this.ColDate.ReadOnly = true;
            this.ColDate.Width = 94;
            // 
            // ColTime
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColTime.DefaultCellStyle = dataGridViewCellStyle1;
            this.ColTime.HeaderText = "Czas";
            this.ColTime.Name = "ColTime";
            this.ColTime.ReadOnly = true;
            this.ColTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColTime.Width = 77;
            // 
            // ColFuel
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColFuel.DefaultCellStyle = dataGridViewCellStyle2;
            this.ColFuel.HeaderText = "Zatankowano";
            this.ColFuel.Name = "ColFuel";
            this.ColFuel.ReadOnly = true;
            this.ColFuel.Width = 90;
            // 
            // ColCounter
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColCounter.DefaultCellStyle = dataGridViewCellStyle3;
            this.ColCounter.HeaderText = "Licznik";
            this.ColCounter.Name = "ColCounter";
            this.ColCounter.ReadOnly = true;
            this.ColCounter.Width = 120;
            // 
            // ColDriver
            // 
            this.ColDriver.HeaderText = "Kierowca";
            this.ColDriver.Name = "ColDriver";
            this.ColDriver.ReadOnly = true;
            this.ColDriver.Width = 150;
            // 
            // ColType
            // 
            this.ColType.HeaderText = "Typ paliwa";
            this.ColType.Name = "ColType";
            this.ColType.ReadOnly = true;
            this.ColType.Width = 80;
            // 
            // ColPricePerLiter
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColPricePerLiter.DefaultCellStyle = dataGridViewCellStyle4;
            this.ColPricePerLiter.HeaderText = "Cena za litr";
            this.ColPricePerLiter.Name = "ColPricePerLiter";
            this.ColPricePerLiter.ReadOnly = true;
            this.ColPricePerLiter.Width = 78;
            // 
            // ColTotalPriceGross
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColTotalPriceGross.DefaultCellStyle = dataGridViewCellStyle5;
            this.ColTotalPriceGross.HeaderText = "Razem brutto";
            this.ColTotalPriceGross.Name = "ColTotalPriceGross";
            this.ColTotalPriceGross.ReadOnly = true;
            this.ColTotalPriceGross.Width = 104;
            // 
            // ColInvoice
            // 
            this.ColInvoice.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColInvoice.HeaderText = "Numer FV / rachunku";
            this.ColInvoice.Name = "ColInvoice";
            this.ColInvoice.ReadOnly = true;
            // 
            // ButtonAdd
            // 
            this.ButtonAdd.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.ButtonAdd.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ButtonAdd.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.ButtonAdd.EnableMarkup = false;
            this.ButtonAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ButtonAdd.Location = new System.Drawing.Point(2, 447);
            this.ButtonAdd.Margin = new System.Windows.Forms.Padding(2);
            this.ButtonAdd.Name = "ButtonAdd";
            this.ButtonAdd.Size = new System.Drawing.Size(132, 28);
            this.ButtonAdd.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.ButtonAdd.TabIndex = 25;
            this.ButtonAdd.Text = "Dodaj tankowanie";
            this.ButtonAdd.Click += new System.EventHandler(this.ButtonAdd_Click);
            // 
            // ButtonDelete
            // 
            this.ButtonDelete.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.ButtonDelete.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ButtonDelete.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.ButtonDelete.Enabled = false;
            this.ButtonDelete.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ButtonDelete.Location = new System.Drawing.Point(1097, 447);
            this.ButtonDelete.Margin = new System.Windows.Forms.Padding(2);
            this.ButtonDelete.Name = "ButtonDelete";
            this.ButtonDelete.Size = new System.Drawing.Size(72, 28);
            this.ButtonDelete.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.ButtonDelete.TabIndex = 27;
            this.ButtonDelete.Text = "Usuń";
            this.ButtonDelete.Click += new System.EventHandler(this.ButtonDelete_Click);
            // 
            // ButtonReport
            // 
            this.ButtonReport.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.ButtonReport.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ButtonReport.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.ButtonReport.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ButtonReport.Location = new System.Drawing.Point(214, 447);
            this.ButtonReport.Margin = new System.Windows.Forms.Padding(2);
            this.ButtonReport.Name = "ButtonReport";
            this.ButtonReport.Size = new System.Drawing.Size(72, 28);
            this.ButtonReport.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.ButtonReport.TabIndex = 28;
            this.ButtonReport.Text = "Raport";
            this.ButtonReport.Click += new System.EventHandler(this.ButtonReport_Click);
            // 
            // ButtonEdit
            // 
            this.ButtonEdit.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.ButtonEdit.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ButtonEdit.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.ButtonEdit.Enabled = false;
            this.ButtonEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ButtonEdit.Location = new System.Drawing.Point(138, 447);
            this.ButtonEdit.Margin = new System.Windows.Forms.Padding(2);
            this.ButtonEdit.Name = "ButtonEdit";
            this.ButtonEdit.Size = new System.Drawing.Size(72, 28);
            this.ButtonEdit.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.ButtonEdit.TabIndex = 26;
            this.ButtonEdit.Text = "Edytuj";
            this.ButtonEdit.Click += new System.EventHandler(this.ButtonEdit_Click);
            // 
            // Grid
            // 
            this.Grid.AllowUserToAddRows = false;
            this.Grid.AllowUserToDeleteRows = false;
            this.Grid.AllowUserToResizeRows = false;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.White;
            this.Grid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle6;
            this.Grid.BackgroundColor = System.Drawing.Color.White;
            this.Grid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Grid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.Cyan;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            dataGridViewCellStyle7.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.Grid.ColumnHeadersHeight = 27;
            this.Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColDate,
            this.ColTime,
            this.ColFuel,
            this.ColCounter,
            this.ColDriver,
            this.ColType,
            this.ColPricePerLiter,
            this.ColTotalPriceGross,
            this.ColInvoice});
            this.MainLayout.SetColumnSpan(this.Grid, 5);
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Grid.DefaultCellStyle = dataGridViewCellStyle8;
            this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Grid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.Grid.EnableHeadersVisualStyles = false;
            this.Grid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            this.Grid.HighlightSelectedColumnHeaders = false;
            this.Grid.Location = new System.Drawing.Point(3, 3);
            this.Grid.MultiSelect = false;
            this.Grid.Name = "Grid";
            this.Grid.ReadOnly = true;
            this.Grid.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Grid.RowHeadersDefaultCellStyle = dataGridViewCellStyle9;
            this.Grid.RowHeadersVisible = false;
            this.Grid.RowHeadersWidth = 50;
            this.Grid.RowTemplate.Height = 25;
            this.Grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.Grid.ShowCellErrors = false;
            this.Grid.ShowCellToolTips = false;
            this.Grid.ShowEditingIcon = false;
            this.Grid.ShowRowErrors = false;
            this.Grid.Size = new System.Drawing.Size(1165, 429);
            this.Grid.TabIndex = 2;
            this.Grid.SelectionChanged += new System.EventHandler(this.Grid_SelectionChanged);
            // 
            // TabCardRefueling
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.MainLayout);
            this.Name = "TabCardRefueling";
            this.Size = new System.Drawing.Size(1171, 487);
            this.MainLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Checked for null in Dispose before it is disposed.
        /// </summary>
        private IContainer components;
        private TableLayoutPanel MainLayout;
        private ButtonX ButtonAdd;
        private ButtonX ButtonEdit;
        private ButtonX ButtonDelete;
        private ButtonX ButtonReport;
        /// <summary>
        /// Its SelectionChanged is wired to Grid_SelectionChanged, which keeps Edit and Delete in
        /// step with the selection.
        /// </summary>
        private DevComponents.DotNetBar.Controls.DataGridViewX Grid;
        /// <summary>
        /// SetUpRowData addresses cells through each column's Index, so reordering columns here
        /// keeps values in their own columns.
        /// </summary>
        private DataGridViewTextBoxColumn ColDate;
        private DataGridViewTextBoxColumn ColTime;
        private DataGridViewTextBoxColumn ColFuel;
        private DataGridViewTextBoxColumn ColCounter;
        private DataGridViewTextBoxColumn ColDriver;
        private DataGridViewTextBoxColumn ColType;
        private DataGridViewTextBoxColumn ColPricePerLiter;
        private DataGridViewTextBoxColumn ColTotalPriceGross;
        private DataGridViewTextBoxColumn ColInvoice;

        #endregion
    }
}
