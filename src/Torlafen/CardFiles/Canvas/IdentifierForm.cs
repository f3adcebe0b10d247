/*
 * A modal dialog built entirely in code. The constructor lays out the fields and fills the type
 * list from the identifier types cache and the country list. SetDataToEdit then shows an existing
 * identifier, and BtnOk_Click checks the input and copies it into the properties the caller reads
 * after OK. Those properties stay unset unless the dialog closes with OK.
 */
using System;
using System.Windows.Forms;
using FentaTo;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.CardFiles.Canvas
{
    /// <summary>
    /// Adds or edits one worker identifier (RFID card): its type from the identifier types cache,
    /// its number, the days it applies from and to, and its country. An identifier already saved
    /// keeps its number; only a new one may change it.
    /// </summary>
    public class IdentifierForm : Form
    {
        private readonly ComboBox CBType = new ComboBox();
        private readonly TextBox TBoxNumber = new TextBox();
        private readonly DateTimePicker DTApply = new DateTimePicker();
        private readonly DateTimePicker DTExpire = new DateTimePicker();
        private readonly CountryCombo CBCountry = new CountryCombo();
        private readonly Button BtnOk = new Button();
        private readonly Button BtnCancel = new Button();

        public IdentifierForm()
        {
            Text = LC.Localizer != null ? LC.Localizer["CardFiles.AddIdentifier"] : "";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(300, 190);
            CBType.DropDownStyle = ComboBoxStyle.DropDownList;
            // The expiry picker starts unchecked; an unchecked box stands for no end date and
            // gives a null ExpireDate.
            DTExpire.ShowCheckBox = true;
            DTExpire.Checked = false;
            DTApply.Value = DateTime.Today;
            // Fields are stacked 28 pixels apart from the top, at 10, 38, 66, 94 and 122, which
            // leaves the buttons at 155 below the last one.
            int top = 10;
            foreach (Control c in new Control[] { CBType, TBoxNumber, DTApply, DTExpire, CBCountry })
            {
                c.SetBounds(10, top, 280, 21);
                Controls.Add(c);
                top += 28;
            }
            BtnOk.Text = "OK";
            BtnOk.SetBounds(134, 155, 75, 23);
            BtnOk.Click += BtnOk_Click;
            BtnCancel.Text = "Cancel";
            // Cancel closes the dialog through its DialogResult; OK has none, so BtnOk_Click alone
            // decides whether the form closes.
            BtnCancel.DialogResult = DialogResult.Cancel;
            BtnCancel.SetBounds(215, 155, 75, 23);
            Controls.Add(BtnOk);
            Controls.Add(BtnCancel);
            AcceptButton = BtnOk;
            CancelButton = BtnCancel;

            // Without a cache manager or a types cache the list stays empty, and BtnOk_Click then
            // falls back to RfidType.Driver.
            RfidTypesCache types = AGS.CacheMgr != null ? AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.RfidTypes, CacheRefreshType.IfNotSet) as RfidTypesCache : null;
            if (types != null)
                foreach (RfidTypeObj t in types.Items)
                    CBType.Items.Add(t);
            if (CBType.Items.Count > 0)
                CBType.SelectedIndex = 0;
            CBCountry.FillCombo();
        }

        public int WorkerId { get; set; }

        public RfidType IdentifierType { get; private set; }
        public long Number { get; private set; }
        public string NumberText { get; private set; }
        public DateTime ApplyDate { get; private set; }
        public DateTime? ExpireDate { get; private set; }
        public int? IdCountry { get; private set; }

        /// <summary>Shows the identifier's data; a saved one (isNew false) keeps its number.</summary>
        public void SetDataToEdit(WorkerRfid identifier, bool isNew)
        {
            // Types are matched by Index against the enum's value; with no match the type selected
            // before, the first one from the constructor, stays selected.
            foreach (RfidTypeObj t in CBType.Items)
                if (t.Index == (int)identifier.RfidType)
                    CBType.SelectedItem = t;
            TBoxNumber.Text = identifier.RfidText;
            TBoxNumber.ReadOnly = !isNew;
            DTApply.Value = identifier.ApplyDate;
            DTExpire.Checked = identifier.ExpireDate.HasValue;
            if (identifier.ExpireDate.HasValue)
                DTExpire.Value = identifier.ExpireDate.Value;
            // A missing country is shown as SqlStmt.NullInt.
            CBCountry.IdCountry = identifier.IdCountry ?? SqlStmt.NullInt;
        }

        /// <summary>Refuses an empty number and an end before the start.</summary>
        private void BtnOk_Click(object sender, EventArgs e)
        {
            string text = TBoxNumber.Text.Trim();
            // Returning without a DialogResult keeps the dialog open and shows no message; the
            // dates are compared as whole days, so an end on the start day passes.
            if (text.Length == 0 || (DTExpire.Checked && DTExpire.Value.Date < DTApply.Value.Date))
                return;
            RfidTypeObj type = CBType.SelectedItem as RfidTypeObj;
            IdentifierType = type != null ? (RfidType)type.Index : RfidType.Driver;
            NumberText = text;
            // NumberText keeps the trimmed text as typed, while Number holds what
            // NormalizeToNumber makes of it.
            Number = WorkerRfid.NormalizeToNumber(text);
            ApplyDate = DTApply.Value.Date;
            ExpireDate = DTExpire.Checked ? DTExpire.Value.Date : (DateTime?)null;
            // A country id of zero or below is stored as no country.
            IdCountry = CBCountry.IdCountry > 0 ? CBCountry.IdCountry : (int?)null;
            // Setting DialogResult closes the modal dialog with OK.
            DialogResult = DialogResult.OK;
        }
    }
}
