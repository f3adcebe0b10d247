/*
 * Small modal dialog for a route point's fuel type and amount. The constructor fills the type list
 * from FuelTypesDict, the caller sets the start values through InitContent and shows the dialog,
 * and after OK it reads FuelType and FuelCount.
 */
using System;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.CommonComp;
using BradeZaWebApi.Application.Shared.Vehicles;

namespace Torlafen.RoutePlanning.Sollelio
{
    /// <summary>
    /// Asks for the fuel type and amount to deliver at a route point that has no orders (the
    /// amount of a point with orders is the sum of its orders). InitContent takes the current
    /// values; FuelType and FuelCount give the chosen ones.
    /// </summary>
    public class FSetFuelTank : Form
    {
        private ComboBox CBoxFuelType;
        private NumericUpDown NumFuelCount;
        private Label LFuelType;
        private Label LFuelCount;
        private Button BtnOk;
        private Button BtnCancel;

        public FSetFuelTank()
        {
            InitializeComponent();
            Localize();
            // Items follow the key order of FuelTypesDict.Dict. Each item keeps its enum value so
            // InitContent can find it, and the list shows the text returned by ToString.
            foreach (FuelTypes ft in FuelTypesDict.Dict.Keys)
                CBoxFuelType.Items.Add(new KeyValuePair(ft, FuelTypesDict.Dict[ft]));
        }

        public FuelTypes FuelType
        {
            get
            {
                KeyValuePair item = CBoxFuelType.SelectedItem as KeyValuePair;
                // With nothing selected the getter falls back to FuelTypes.Other.
                return item == null ? FuelTypes.Other : item.Type;
            }
        }

        public int FuelCount
        {
            // Value stays between 0 (the default Minimum) and the Maximum of 1000000, so the cast
            // to int cannot overflow.
            get { return (int)NumFuelCount.Value; }
        }

        public void InitContent(FuelTypes fuelType, int fuelCount)
        {
            // Clearing the selection first means a type that is not in the list leaves nothing
            // selected, and OK is then refused.
            CBoxFuelType.SelectedIndex = -1;
            foreach (KeyValuePair item in CBoxFuelType.Items)
            {
                if (item.Type == fuelType)
                {
                    CBoxFuelType.SelectedItem = item;
                    break;
                }
            }
            // NumericUpDown throws on a value outside Minimum..Maximum, so the count is clamped
            // first: -5 becomes 0 and 2000000 becomes 1000000.
            NumFuelCount.Value = Math.Max(NumFuelCount.Minimum, Math.Min(NumFuelCount.Maximum, fuelCount));
        }

        private void Localize()
        {
            if (LC.Localizer != null)
            {
                Text = LC.Localizer["RoutePlan.LabelSetFuelTankPoint"];
                LFuelType.Text = LC.Localizer["RoutePlan.FuelType"];
                LFuelCount.Text = LC.Localizer["RoutePlan.FuelCount"];
                BtnOk.Text = LC.Localizer["Common.OK"];
                BtnCancel.Text = LC.Localizer["Common.Cancel"];
            }
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            // A fuel type must be chosen before the dialog closes.
            if (CBoxFuelType.SelectedIndex < 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.FuelType"], LC.Localizer["Messages.Error"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                // BtnOk's DialogResult is OK, so the click would close the form; resetting it to
                // None keeps the dialog open.
                DialogResult = DialogResult.None;
            }
        }

        /// <summary>One fuel type of the combo box with its name.</summary>
        private class KeyValuePair
        {
            public readonly FuelTypes Type;
            private readonly string mText;

            public KeyValuePair(FuelTypes type, string text)
            {
                Type = type;
                mText = text;
            }

            public override string ToString()
            {
                return mText;
            }
        }

        private void InitializeComponent()
        {
            this.LFuelType = new Label();
            this.CBoxFuelType = new ComboBox();
            this.LFuelCount = new Label();
            this.NumFuelCount = new NumericUpDown();
            this.BtnOk = new Button();
            this.BtnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.NumFuelCount)).BeginInit();
            this.SuspendLayout();
            // 
            // LFuelType
            // 
            this.LFuelType.Location = new System.Drawing.Point(12, 15);
            this.LFuelType.Name = "LFuelType";
            this.LFuelType.Size = new System.Drawing.Size(100, 20);
            this.LFuelType.Text = "Rodzaj paliwa";
            // 
            // CBoxFuelType
            // 
            this.CBoxFuelType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CBoxFuelType.Location = new System.Drawing.Point(118, 12);
            this.CBoxFuelType.Name = "CBoxFuelType";
            this.CBoxFuelType.Size = new System.Drawing.Size(140, 21);
            this.CBoxFuelType.TabIndex = 0;
            // 
            // LFuelCount
            // 
            this.LFuelCount.Location = new System.Drawing.Point(12, 42);
            this.LFuelCount.Name = "LFuelCount";
            this.LFuelCount.Size = new System.Drawing.Size(100, 20);
            this.LFuelCount.Text = "Ilość [l]";
            // 
            // NumFuelCount
            // 
            this.NumFuelCount.Location = new System.Drawing.Point(118, 39);
            this.NumFuelCount.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.NumFuelCount.Name = "NumFuelCount";
            this.NumFuelCount.Size = new System.Drawing.Size(140, 20);
            this.NumFuelCount.TabIndex = 1;
            // 
            // BtnOk
            // 
            this.BtnOk.DialogResult = DialogResult.OK;
            this.BtnOk.Location = new System.Drawing.Point(102, 74);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(75, 23);
            this.BtnOk.TabIndex = 2;
            this.BtnOk.Text = "OK";
            this.BtnOk.Click += new EventHandler(this.BtnOk_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.DialogResult = DialogResult.Cancel;
            this.BtnCancel.Location = new System.Drawing.Point(183, 74);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(75, 23);
            this.BtnCancel.TabIndex = 3;
            this.BtnCancel.Text = "Anuluj";
            // 
            // FSetFuelTank
            // 
            this.AcceptButton = this.BtnOk;
            this.CancelButton = this.BtnCancel;
            this.ClientSize = new System.Drawing.Size(272, 109);
            this.Controls.Add(this.LFuelType);
            this.Controls.Add(this.CBoxFuelType);
            this.Controls.Add(this.LFuelCount);
            this.Controls.Add(this.NumFuelCount);
            this.Controls.Add(this.BtnOk);
            this.Controls.Add(this.BtnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FSetFuelTank";
            this.StartPosition = FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.NumFuelCount)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
