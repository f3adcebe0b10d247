/*
 * Collects a place to look up and checks it before closing with OK. In address mode the city or
 * ZIP code must be filled in, and the trimmed fields go into a new PTL. In coordinate mode ParseLL
 * reads the text and the result is range-checked into LL. The checkbox toggles which inputs are
 * enabled, and BtnOK_Click copies its state into ByLonLat so the caller knows whether to read LL
 * or PTL. The constructor lays the controls out by hand and then runs Localize to set the
 * captions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.MapControl;
using Torlafen.MapInterface;
using Torlafen.Kernel;

namespace Torlafen.Maps
{
    /// <summary>
    /// Dialog asking where to look on a map: either an address, handed back as PTL for the
    /// geocoder, or typed coordinates ("lat lon", separated by a space, ';' or ','), handed back as
    /// LL with ByLonLat set.
    /// </summary>
    public class FormFindAddress : Form, ILocalizable
    {
        private CheckBox CheckBoxLonLat = new CheckBox();
        private TextBox TBLonLat = new TextBox();
        private Label LabelCountry = new Label(), LabelCity = new Label(), LabelZipCode = new Label(),
            LabelStreet = new Label(), LabelStreetNr = new Label();
        internal TextBox TBoxCountry = new TextBox(), TBoxCity = new TextBox(), TBoxZipCode = new TextBox(),
            TBoxStreet = new TextBox(), TBoxStreetNr = new TextBox();
        private Button BtnOK = new Button(), BtnCancel = new Button();

        public bool ByLonLat { get; private set; }
        public LonLat LL { get; private set; }
        public PointToLocalize PTL { get; private set; }

        public FormFindAddress()
        {
            Text = "FormFindAddress";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 230);
            // Rows start at 12 and step 26 pixels, so after the five address rows the coordinate
            // row lands at y = 142, above the buttons at 195; labels sit 3 pixels lower to line up
            // with the text boxes.
            int y = 12;
            foreach (var row in new[] {
                Tuple.Create(LabelCountry, TBoxCountry), Tuple.Create(LabelCity, TBoxCity), Tuple.Create(LabelZipCode, TBoxZipCode),
                Tuple.Create(LabelStreet, TBoxStreet), Tuple.Create(LabelStreetNr, TBoxStreetNr) })
            {
                row.Item1.SetBounds(12, y + 3, 100, 20);
                row.Item2.SetBounds(118, y, 190, 20);
                Controls.Add(row.Item1);
                Controls.Add(row.Item2);
                y += 26;
            }
            CheckBoxLonLat.SetBounds(12, y + 2, 100, 20);
            TBLonLat.SetBounds(118, y, 190, 20);
            TBLonLat.Enabled = false;
            CheckBoxLonLat.CheckedChanged += CheckBoxLonLat_CheckedChanged;
            BtnOK.SetBounds(152, 195, 75, 23);
            BtnCancel.SetBounds(233, 195, 75, 23);
            BtnCancel.DialogResult = DialogResult.Cancel;
            BtnOK.Click += BtnOK_Click;
            AcceptButton = BtnOK;
            CancelButton = BtnCancel;
            Controls.AddRange(new Control[] { CheckBoxLonLat, TBLonLat, BtnOK, BtnCancel });
            Localize();
        }

        public void Localize()
        {
            // Without a localizer the captions stay as set: the title keeps its placeholder text
            // and the labels and buttons stay empty.
            if (LC.Localizer == null) return;
            Text = LC.Localizer["RoutePlan.FindTitle"];
            LabelCountry.Text = LC.Localizer["Maps.Country"];
            LabelCity.Text = LC.Localizer["Maps.City"];
            LabelZipCode.Text = LC.Localizer["Maps.ZipCode"];
            LabelStreet.Text = LC.Localizer["Maps.Street"];
            LabelStreetNr.Text = LC.Localizer["Maps.StreetNr"];
            CheckBoxLonLat.Text = LC.Localizer["Maps.LonLat"];
            BtnOK.Text = LC.Localizer["Buttons.OK"];
            BtnCancel.Text = LC.Localizer["Buttons.Cancel"];
        }

        private void CheckBoxLonLat_CheckedChanged(object sender, EventArgs e)
        {
            bool isLocation = CheckBoxLonLat.Checked;
            TBLonLat.Enabled = isLocation;
            foreach (TextBox tb in new[] { TBoxCountry, TBoxCity, TBoxZipCode, TBoxStreet, TBoxStreetNr })
                tb.Enabled = !isLocation;
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            ByLonLat = CheckBoxLonLat.Checked;
            if (ByLonLat)
            {
                LL = ParseLL(TBLonLat.Text);
                // Longitude must lie within ±180 and latitude within ±90; on failure the dialog
                // stays open because DialogResult is not set.
                if (LL == null || Math.Abs(LL.Longitude) > 180.0 || Math.Abs(LL.Latitude) > 90.0)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Maps.BadFormatLL"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Hand);
                    return;
                }
            }
            else
            {
                // Country, street and number may be blank, but a lookup needs at least a city or a
                // ZIP code.
                if (TBoxCity.Text.Trim().Length == 0 && TBoxZipCode.Text.Trim().Length == 0)
                {
                    TorlafenMessageBox.Show(string.Format(LC.Localizer["Maps.CityOrZipErr"], LC.Localizer["Maps.City"], LC.Localizer["Maps.ZipCode"]), LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Hand);
                    return;
                }
                PTL = new PointToLocalize();
                PTL.Country = TBoxCountry.Text.Trim();
                PTL.County = "";
                PTL.District = "";
                PTL.City = TBoxCity.Text.Trim();
                PTL.Zip = TBoxZipCode.Text.Trim();
                PTL.Street = TBoxStreet.Text.Trim();
                PTL.StreetNumber = TBoxStreetNr.Text.Trim();
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// "lat lon" to a point, split at the first space, else ';', else ',' (so a decimal comma
        /// stays inside a number when a space separates them); null when it does not parse.
        /// </summary>
        internal static LonLat ParseLL(string text)
        {
            text = text.Trim();
            int idx = -1;
            // Each separator is searched for from index 1 only while none has been found yet, so a
            // separator at position 0 is never used. For "48,5;16,3" there is no space, so ';' is
            // found at 4 and the comma inside "48,5" is left for the number.
            foreach (char sep in new[] { ' ', ';', ',' })
                if (idx <= 0 && text.Length > 1)
                    idx = text.IndexOf(sep, 1);
            double lat, lon;
            // Stray semicolons are dropped from each half, so "48.5 ;16.3" gives 48.5 and 16.3;
            // text shorter than two characters or with no separator leaves idx at -1 and yields
            // null.
            if (idx <= 0 || !double.TryParse(Torlafen.MapControl.UICulture.Sep2Local(text.Substring(0, idx).Replace(";", "").Trim()), out lat)
                || !double.TryParse(Torlafen.MapControl.UICulture.Sep2Local(text.Substring(idx + 1).Replace(";", "").Trim()), out lon))
                return null;
            // The text gives latitude first, but the point is built longitude first.
            return new LonLat(lon, lat);
        }
    }
}
