/*
 * A modal dialog that edits a RefuelingDto in place. The constructor builds the layout, bounds the
 * date picker by the card's period and fills the driver list from the card. In edit mode it also
 * copies the refuelling's numbers and texts into the boxes. Nothing is written back until Accept
 * succeeds, and Cancel leaves the DTO as it was. Accept parses the four numbers with either a
 * comma or a point as the decimal separator, writes every field and closes with DialogResult.OK,
 * which tells the caller that the DTO changed.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using BradeZa.Vehicle;
using BradeZaWebApi.Application.Shared.RoadCards;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.CardFiles.RoadCards
{
    /// <summary>
    /// Adds or edits one refuelling of a road card: the date (within the card's period), the
    /// counter the vehicle has (mileage or machine hours), the litres, the price, the driver (one
    /// of the card's), the invoice and the seller. OK writes them into the refuelling given.
    /// </summary>
    public class FormEditRefueling : Form
    {
        private readonly RefuelingDto mRefueling;
        private readonly RoadCardDetailsDto mCard;
        private readonly IVehicle mVehicle;

        private readonly DateTimePicker PickDate = new DateTimePicker();
        private readonly TextBox TBoxMileage = new TextBox();
        private readonly TextBox TBoxMachineHours = new TextBox();
        private readonly TextBox TBoxLitres = new TextBox();
        private readonly TextBox TBoxPrice = new TextBox();
        private readonly ComboBox CBoxDriver = new ComboBox();
        private readonly TextBox TBoxInvoice = new TextBox();
        private readonly TextBox TBoxSeller = new TextBox();

        public FormEditRefueling(IVehicle vehicle, RoadCardDetailsDto roadCardDetails, RefuelingDto refueling, bool editMode)
        {
            mVehicle = vehicle;
            mCard = roadCardDetails;
            mRefueling = refueling;
            Text = editMode ? "Edycja tankowania" : "Nowe tankowanie";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            Width = 380;
            Height = 330;

            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            PickDate.Format = DateTimePickerFormat.Custom;
            PickDate.CustomFormat = "yyyy-MM-dd HH:mm";
            CBoxDriver.DropDownStyle = ComboBoxStyle.DropDownList;
            // The table has two columns and fills left to right, so each call adds a label and
            // control pair, and the call order is the row order on screen.
            AddRow(table, "Data", PickDate);
            AddRow(table, "Przebieg", TBoxMileage);
            AddRow(table, "Motogodziny", TBoxMachineHours);
            AddRow(table, "Ilość [l]", TBoxLitres);
            AddRow(table, "Wartość", TBoxPrice);
            AddRow(table, "Kierowca", CBoxDriver);
            AddRow(table, "Faktura", TBoxInvoice);
            AddRow(table, "Sprzedawca", TBoxSeller);

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            // When no localizer is loaded, the buttons fall back to fixed captions.
            Button cancel = new Button { Text = LC.Localizer != null ? LC.Localizer["Common.Cancel"] : "Cancel", DialogResult = DialogResult.Cancel };
            // OK has no DialogResult of its own, so the dialog closes only after Accept has
            // validated the input.
            Button ok = new Button { Text = LC.Localizer != null ? LC.Localizer["Common.OK"] : "OK" };
            ok.Click += (s, e) => Accept();
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(table);
            Controls.Add(buttons);
            // Esc and Cancel close the dialog with DialogResult.Cancel and leave the refuelling
            // untouched.
            CancelButton = cancel;

            // The card's period bounds the date; a new refuelling starts at the card's start.
            if (mCard != null)
            {
                PickDate.MinDate = mCard.DateFrom;
                // MaxDate is raised to DateFrom when the card ends at or before its start. This
                // keeps MaxDate from falling below MinDate, which the picker rejects.
                PickDate.MaxDate = mCard.DateTo > mCard.DateFrom ? mCard.DateTo : mCard.DateFrom;
                if (mCard.Drivers != null)
                    CBoxDriver.Items.AddRange(mCard.Drivers.Cast<object>().ToArray());
            }
            // A new refuelling with an unset date (DateTime.MinValue) starts on the card's first
            // day. Without a card, the date stays MinValue.
            DateTime date = refueling.Date == DateTime.MinValue && mCard != null ? mCard.DateFrom : refueling.Date;
            // A date outside the range is not assigned, because the picker would throw; the picker
            // then keeps the value its range gives it.
            if (date >= PickDate.MinDate && date <= PickDate.MaxDate)
                PickDate.Value = date;
            // A vehicle without a given counter disables that box, and with no vehicle both boxes
            // stay on. Disabling only blocks typing: in edit mode the stored value is still shown
            // and written back by Accept.
            TBoxMileage.Enabled = vehicle == null || vehicle.HasDistanceCounter;
            TBoxMachineHours.Enabled = vehicle == null || vehicle.HasMotohoursCounter;
            if (editMode)
            {
                // Values are shown in the current culture, e.g. 45.5 as "45,5" under a comma
                // culture; ParseNumber reads either separator back.
                TBoxMileage.Text = refueling.Mileage.ToString(CultureInfo.CurrentCulture);
                TBoxMachineHours.Text = refueling.MachineHours.ToString(CultureInfo.CurrentCulture);
                TBoxLitres.Text = refueling.FuelAmountLitres.ToString(CultureInfo.CurrentCulture);
                TBoxPrice.Text = refueling.TotalPrice.ToString(CultureInfo.CurrentCulture);
                TBoxInvoice.Text = refueling.InvoiceNumber ?? "";
                TBoxSeller.Text = refueling.SellerName ?? "";
            }
            if (refueling.Driver != null)
                CBoxDriver.SelectedItem = CBoxDriver.Items.Cast<RoadCardDriverDto>().FirstOrDefault(d => d.Equals(refueling.Driver));
        }

        private static void AddRow(TableLayoutPanel table, string label, Control control)
        {
            // All controls get the same width, so the second column lines up.
            control.Width = 220;
            table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(control);
        }

        private static bool ParseNumber(TextBox box, out double value)
        {
            // Spaces are removed first, so "1 250,5" is read as 1250.5.
            string text = box.Text.Trim().Replace(" ", "");
            value = 0;
            // Empty text counts as valid and gives 0. Otherwise the comma becomes a point and the
            // text is parsed with the invariant culture, so "12,5" and "12.5" both give 12.5.
            return text.Length == 0
                || double.TryParse(text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>The litres must be a number above zero; the other numbers may be empty (0).</summary>
        private void Accept()
        {
            double mileage, hours, litres, price;
            // Every number is checked before any field is written, so rejected input leaves the
            // refuelling unchanged. Litres must also be above zero, so an empty litres box gives 0
            // and is refused.
            if (!ParseNumber(TBoxMileage, out mileage) || !ParseNumber(TBoxMachineHours, out hours)
                || !ParseNumber(TBoxLitres, out litres) || !ParseNumber(TBoxPrice, out price) || litres <= 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.Error"], Text, MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return;
            }
            mRefueling.Date = PickDate.Value;
            mRefueling.Mileage = mileage;
            mRefueling.MachineHours = hours;
            mRefueling.FuelAmountLitres = litres;
            mRefueling.TotalPrice = price;
            // With no driver selected, the refuelling's driver becomes null.
            mRefueling.Driver = CBoxDriver.SelectedItem as RoadCardDriverDto;
            mRefueling.InvoiceNumber = TBoxInvoice.Text.Trim();
            mRefueling.SellerName = TBoxSeller.Text.Trim();
            // This result is how the caller learns that the refuelling was changed.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
