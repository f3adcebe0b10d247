/*
 * Lets the user view, add, edit and delete CO₂ rates, one per fuel type, for the
 * environmental-protection id given to the constructor. The constructor fills the fuel-type combo
 * and the list. Each button checks the combo and the rate text, checks for duplicates against the
 * rows now in the list, calls AddRecord, ModRecord or DelRecord on a record, and then reloads the
 * list through Writer.GetList. Selecting a row copies its fuel type and rate into the inputs. Each
 * row's Tag holds its record, which selection, editing and the duplicate checks all read.
 */
namespace Torlafen.BaseForms.Co2States
{
    using Torlafen.CommonComp;
    using Torlafen.Kernel;
    using Torlafen.LangTools;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;

    public class FormCo2States : Form
    {

        /// <summary>
        /// Used only to load the list; the constructor sets its IdDictEnvironmentalProtection
        /// before the first GetList call, and every reload reuses that setting.
        /// </summary>
        BaseCo2Rate Writer = new BaseCo2Rate();

        /// <summary>
        /// Copied into each new record in ButtonAdd_Click so the record carries the same id the
        /// list was loaded with.
        /// </summary>
        private int IdEnviromentalProtection;

        /// <summary>
        /// The combo and list exist only after InitializeComponent, so filling them must follow it.
        /// </summary>
        public FormCo2States(int idEnviromentalProtection)
        {
            IdEnviromentalProtection = idEnviromentalProtection;
            Writer.IdDictEnvironmentalProtection = idEnviromentalProtection;
            InitializeComponent();
            comboFuelTypesCo2.RefreshCombo();
            FillList(Writer.GetList());
        }

        /// <summary>
        /// Checks the fuel type before the rate, so when both are invalid only the fuel-type
        /// message appears.
        /// </summary>
        private void ButtonAdd_Click(object sender, EventArgs e)
        {
            BaseCo2Rate record = new BaseCo2Rate();
            decimal rateValue;

            if ((comboFuelTypesCo2.SelectedType == null) || (comboFuelTypesCo2.SelectedType == FuelTypesCo2.NieDotyczy))
            {
                TorlafenMessageBox.Show("Wybierz typ paliwa", "Informacja",
                    MessageBoxButtons.OK, MessageBoxIconA.Information);
                return;
            }

            if (!ParseToCurrency(TBCost.Text.Trim(), out rateValue))
            {
                return;
            }

            record.Id = -1;
            record.IdDictEnvironmentalProtection = IdEnviromentalProtection;
            record.IdCo2FuelType = (int)comboFuelTypesCo2.SelectedType;
            record.Co2Rate = rateValue;

            // The record is built before the check but only stored when its fuel type is not
            // already listed.
            if (CanAddRate((FuelTypesCo2)comboFuelTypesCo2.SelectedType))
            {
                record.AddRecord();
                FillList(Writer.GetList());
            }
            else
            {
                TorlafenMessageBox.Show("Taki typ paliwa już istnieje.", "Informacja",
                    MessageBoxButtons.OK, MessageBoxIconA.Information);
            }
        }

        /// <summary>
        /// Unlike Add, this parses the rate before checking the fuel type, so when both are invalid
        /// only the rate warning appears.
        /// </summary>
        private void ButtonMod_Click(object sender, EventArgs e)
        {
            if (SelectedRate == null)
            {
                TorlafenMessageBox.Show("Zaznacz wiersz na liście", "Informacja", MessageBoxButtons.OK, MessageBoxIconA.Information);
                return;
            }
            BaseCo2Rate record = SelectedRate;
            if (record == null)
                return;
            decimal rateValue;

            if (!ParseToCurrency(TBCost.Text.Trim(), out rateValue))
            {
                return;
            }

            if ((comboFuelTypesCo2.SelectedType == null) || (comboFuelTypesCo2.SelectedType == FuelTypesCo2.NieDotyczy))
            {
                TorlafenMessageBox.Show("Wybierz typ paliwa", "Informacja",
                    MessageBoxButtons.OK, MessageBoxIconA.Information);
                return;
            }

            // For example, with rows Diesel (selected) and Petrol, switching the selected row to
            // Petrol finds one Petrol row that is not the selected one and is refused, while
            // keeping Diesel and changing only the rate is allowed.
            if (CanModRate((FuelTypesCo2)comboFuelTypesCo2.SelectedType))
            {
                // The record is the object stored in the selected row's Tag, so its fields change
                // in memory before ModRecord saves it and the list is rebuilt.
                record.IdCo2FuelType = (int)comboFuelTypesCo2.SelectedType;
                record.Co2Rate = rateValue;
                record.ModRecord();
                FillList(Writer.GetList());
            }
            else
            {
                TorlafenMessageBox.Show("Taki typ paliwa już istnieje.", "Informacja",
                    MessageBoxButtons.OK, MessageBoxIconA.Information);
            }
        }

        /// <summary>
        /// Deletes the selected row's record at once and reloads, so the duplicate checks see the
        /// type as free again.
        /// </summary>
        private void ButtonDel_Click(object sender, EventArgs e)
        {
            if (SelectedRate == null)
            {
                TorlafenMessageBox.Show("Zaznacz wiersz na liście", "Informacja", MessageBoxButtons.OK, MessageBoxIconA.Information);
                return;
            }
            SelectedRate.DelRecord();
            FillList(Writer.GetList());
        }

        /// <summary>
        /// Rebuilds the list and resets the inputs; each row's Tag keeps its record for selection
        /// and the duplicate checks.
        /// </summary>
        public void FillList(List<BaseCo2Rate> list)
        {
            ListViewItem item;
           
            ListViewDict.Items.Clear();

            // A null list leaves the view empty and returns before the inputs are reset.
            if (list == null)
                return;

            foreach (BaseCo2Rate p in list)
            {
                // The first column shows the text looked up for the record's fuel type. The second
                // shows the rate in the current culture, which ParseToCurrency can read back when
                // the row is edited.
                item = ListViewDict.Items.Add(new ListViewItem(FuelTypesCo2Dict.Dict[(FuelTypesCo2)p.IdCo2FuelType]));
                item.SubItems.Add(p.Co2Rate.ToString(CultureInfo.CurrentCulture));
                item.Tag = p;
            }
            // NieDotyczy is what Add and Edit treat as no fuel type chosen.
            comboFuelTypesCo2.SelectedType = FuelTypesCo2.NieDotyczy;
            // Clearing the text means the next Add or Edit needs a new rate, or the empty-input
            // warning appears.
            TBCost.Text = "";
        }

        /// <summary>
        /// MultiSelect is off, so at most one row can be selected; null when none is.
        /// </summary>
        private BaseCo2Rate SelectedRate
        {
            get
            {
                if (ListViewDict.SelectedItems.Count < 1)
                {
                    return null;
                }
                else
                {
                    return (BaseCo2Rate)ListViewDict.SelectedItems[0].Tag;
                }
            }
        }

        /// <summary>
        /// Parses with the invariant culture after turning every comma into a dot, so "12,50" and
        /// "12.50" both give 12.50, matching the comma that CurrentCulture may produce in the list
        /// and text box. A value holding both a dot and a comma, such as "1.234,50", becomes
        /// "1.234.50" and fails. On failure the warning is shown here, so callers only return.
        /// </summary>
        private bool ParseToCurrency(string rateValueString, out decimal rateValue)
        {
            if (decimal.TryParse(rateValueString.Replace(",", "."),
                                 NumberStyles.Currency,
                                 CultureInfo.InvariantCulture,
                                 out rateValue))
            {
                return true;
            }
            else
            {
                // Callers pass trimmed text, so whitespace-only input also lands here and asks for
                // a rate instead of showing the bad value.
                if (string.IsNullOrEmpty(rateValueString))
                {
                    TorlafenMessageBox.Show("Wpisz stawkę.", LC.Localizer["Messages.Warning"], MessageBoxButtons.OK,
                                        MessageBoxIconA.Warning);
                }
                else
                {
                    TorlafenMessageBox.Show("Popraw wprowadzoną stawkę: " + rateValueString
                           , LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                }
                return false;
            }
        }

        /// <summary>
        /// Clearing the selection, as FillList does, leaves the inputs as they are.
        /// </summary>
        private void ListViewDict_SelectedIndexChanged(object sender, EventArgs e)
        {
            BaseCo2Rate record = SelectedRate;
            if (record != null)
            {
                comboFuelTypesCo2.SelectedType = (FuelTypesCo2)record.IdCo2FuelType;
                TBCost.Text = record.Co2Rate.ToString(CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// True only when no listed row has the type. For example, if the list holds a Diesel row,
        /// adding another Diesel rate is refused whatever its value.
        /// </summary>
        private bool CanAddRate(FuelTypesCo2 type)
        {
            if (FuelTypeCount(type) == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Editing is allowed when no listed row has the type, or exactly one does and the selected
        /// row carries that type.
        /// </summary>
        private bool CanModRate(FuelTypesCo2 type)
        {
            if (FuelTypeCount(type) == 0)
            {
                return true;
            }
            // SelectedRate is not null here, because ButtonMod_Click returns earlier when no row
            // is selected.
            if (FuelTypeCount(type) == 1 && SelectedRate.IdCo2FuelType == (int)type)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Counts rows as last filled into the list view, not stored records, so the duplicate rule
        /// holds only while the list is reloaded after every change.
        /// </summary>
        private int FuelTypeCount(FuelTypesCo2 type)
        {
            int count=0;
            foreach (ListViewItem item in ListViewDict.Items)
            {
                BaseCo2Rate rate = (BaseCo2Rate)item.Tag;
                if ((int)type == rate.IdCo2FuelType)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Holds the components created with it in InitializeComponent, such as ContextMenuLV, so
        /// Dispose can release them together.
        /// </summary>
        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls and wires the three buttons' Click handlers and the list's
        /// SelectedIndexChanged handler. The list's MultiSelect = false is what SelectedRate relies
        /// on to read only the first selected item.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ListViewDict = new System.Windows.Forms.ListView();
            this.ColumnCo2FuelType = new System.Windows.Forms.ColumnHeader();
            this.ColumnCo2Rate = new System.Windows.Forms.ColumnHeader();
            this.ContextMenuLV = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MnuItemMod = new System.Windows.Forms.ToolStripMenuItem();
            this.MnuItemDel = new System.Windows.Forms.ToolStripMenuItem();
            this.ButtonAdd = new System.Windows.Forms.Button();
            this.BLineCaption = new Torlafen.Kernel.BevelLine();
            this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
            this.ButtonMod = new System.Windows.Forms.Button();
            this.ButtonDel = new System.Windows.Forms.Button();
            this.TBCost = new System.Windows.Forms.TextBox();
            this.comboFuelTypesCo2 = new Torlafen.CommonComp.ComboFuelTypesCo2();
            this.ContextMenuLV.SuspendLayout();
            this.SuspendLayout();
            // 
            // ListViewDict
            // 
            this.ListViewDict.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ListViewDict.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ListViewDict.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColumnCo2FuelType,
            this.ColumnCo2Rate});
            this.ListViewDict.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ListViewDict.FullRowSelect = true;
            this.ListViewDict.GridLines = true;
            this.ListViewDict.HideSelection = false;
            this.ListViewDict.LabelWrap = false;
            this.ListViewDict.Location = new System.Drawing.Point(15, 44);
            this.ListViewDict.Margin = new System.Windows.Forms.Padding(9, 7, 9, 7);
            this.ListViewDict.MultiSelect = false;
            this.ListViewDict.Name = "ListViewDict";
            this.ListViewDict.ShowGroups = false;
            this.ListViewDict.Size = new System.Drawing.Size(422, 193);
            this.ListViewDict.TabIndex = 8;
            this.ListViewDict.UseCompatibleStateImageBehavior = false;
            this.ListViewDict.View = System.Windows.Forms.View.Details;
            this.ListViewDict.SelectedIndexChanged += new System.EventHandler(this.ListViewDict_SelectedIndexChanged);
            // 
            // ColumnCo2FuelType
            // 
            this.ColumnCo2FuelType.Text = "Rodzaj paliwa";
            this.ColumnCo2FuelType.Width = 300;
            // 
            // ColumnCo2Rate
            // 
            this.ColumnCo2Rate.Text = "Stawki CO₂";
            this.ColumnCo2Rate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ColumnCo2Rate.Width = 100;
            // 
            // ContextMenuLV
            // 
            this.ContextMenuLV.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MnuItemMod,
            this.MnuItemDel});
            this.ContextMenuLV.Name = "ContextMenuLV";
            this.ContextMenuLV.Size = new System.Drawing.Size(120, 52);
            // 
            // MnuItemMod
            // 
            this.MnuItemMod.Name = "MnuItemMod";
            this.MnuItemMod.Size = new System.Drawing.Size(119, 24);
            this.MnuItemMod.Text = "Edytuj";
            // 
            // MnuItemDel
            // 
            this.MnuItemDel.Name = "MnuItemDel";
            this.MnuItemDel.Size = new System.Drawing.Size(119, 24);
            this.MnuItemDel.Text = "Usuń";
            // 
            // ButtonAdd
            // 
            this.ButtonAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonAdd.Location = new System.Drawing.Point(162, 282);
            this.ButtonAdd.Margin = new System.Windows.Forms.Padding(9, 7, 9, 7);
            this.ButtonAdd.Name = "ButtonAdd";
            this.ButtonAdd.Size = new System.Drawing.Size(83, 24);
            this.ButtonAdd.TabIndex = 10;
            this.ButtonAdd.Text = "Dodaj";
            this.ButtonAdd.UseVisualStyleBackColor = true;
            this.ButtonAdd.Click += new System.EventHandler(this.ButtonAdd_Click);
            // 
            // BLineCaption
            // 
            this.BLineCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BLineCaption.Angle = 90;
            this.BLineCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineCaption.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineCaption.Location = new System.Drawing.Point(15, -1);
            this.BLineCaption.Margin = new System.Windows.Forms.Padding(9, 7, 9, 7);
            this.BLineCaption.Name = "BLineCaption";
            this.BLineCaption.Size = new System.Drawing.Size(422, 41);
            this.BLineCaption.TabIndex = 7;
            this.BLineCaption.Text = "Stawki CO₂";
            // 
            // okCancelLogo1
            // 
            this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.okCancelLogo1.Location = new System.Drawing.Point(0, 344);
            this.okCancelLogo1.LogoVisible = true;
            this.okCancelLogo1.Margin = new System.Windows.Forms.Padding(9, 7, 9, 7);
            this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 10);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new System.Drawing.Size(449, 60);
            this.okCancelLogo1.TabIndex = 6;
            // 
            // ButtonMod
            // 
            this.ButtonMod.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonMod.Location = new System.Drawing.Point(251, 282);
            this.ButtonMod.Margin = new System.Windows.Forms.Padding(9, 7, 9, 7);
            this.ButtonMod.Name = "ButtonMod";
            this.ButtonMod.Size = new System.Drawing.Size(83, 24);
            this.ButtonMod.TabIndex = 10;
            this.ButtonMod.Text = "Edytuj";
            this.ButtonMod.UseVisualStyleBackColor = true;
            this.ButtonMod.Click += new System.EventHandler(this.ButtonMod_Click);
            // 
            // ButtonDel
            // 
            this.ButtonDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonDel.Location = new System.Drawing.Point(339, 282);
            this.ButtonDel.Margin = new System.Windows.Forms.Padding(9, 7, 9, 7);
            this.ButtonDel.Name = "ButtonDel";
            this.ButtonDel.Size = new System.Drawing.Size(83, 24);
            this.ButtonDel.TabIndex = 10;
            this.ButtonDel.Text = "Usuń";
            this.ButtonDel.UseVisualStyleBackColor = true;
            this.ButtonDel.Click += new System.EventHandler(this.ButtonDel_Click);
            // 
            // TBCost
            // 
            this.TBCost.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.TBCost.Location = new System.Drawing.Point(323, 251);
            this.TBCost.Margin = new System.Windows.Forms.Padding(9, 7, 9, 7);
            this.TBCost.Name = "TBCost";
            this.TBCost.Size = new System.Drawing.Size(99, 22);
            this.TBCost.TabIndex = 197;
            // 
            // comboFuelTypesCo2
            // 
            this.comboFuelTypesCo2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboFuelTypesCo2.DisplayMember = "Text";
            this.comboFuelTypesCo2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboFuelTypesCo2.DropDownHeight = 150;
            this.comboFuelTypesCo2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboFuelTypesCo2.FormattingEnabled = true;
            this.comboFuelTypesCo2.IntegralHeight = false;
            this.comboFuelTypesCo2.ItemHeight = 16;
            this.comboFuelTypesCo2.Location = new System.Drawing.Point(15, 251);
            this.comboFuelTypesCo2.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.comboFuelTypesCo2.MaxDropDownItems = 25;
            this.comboFuelTypesCo2.Name = "comboFuelTypesCo2";
            this.comboFuelTypesCo2.SelectedType = null;
            this.comboFuelTypesCo2.Size = new System.Drawing.Size(306, 22);
            this.comboFuelTypesCo2.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.comboFuelTypesCo2.TabIndex = 198;
            // 
            // FormCo2States
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(449, 404);
            this.Controls.Add(this.comboFuelTypesCo2);
            this.Controls.Add(this.okCancelLogo1);
            this.Controls.Add(this.TBCost);
            this.Controls.Add(this.ListViewDict);
            this.Controls.Add(this.ButtonDel);
            this.Controls.Add(this.ButtonMod);
            this.Controls.Add(this.ButtonAdd);
            this.Controls.Add(this.BLineCaption);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(455, 342);
            this.Name = "FormCo2States";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Definiowanie stawek za zanieczyszczenie powietrza przez silniki spalinowe";
            this.ContextMenuLV.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// All of these fields are assigned in InitializeComponent, so no method that uses them may
        /// run before the constructor has called it.
        /// </summary>
        private ListView ListViewDict;
        private ColumnHeader ColumnCo2FuelType;
        private ColumnHeader ColumnCo2Rate;
        private ContextMenuStrip ContextMenuLV;
        private ToolStripMenuItem MnuItemMod;
        private ToolStripMenuItem MnuItemDel;
        private Button ButtonAdd;
        private BevelLine BLineCaption;
        private OkCancelLogo okCancelLogo1;
        private Button ButtonMod;
        private Button ButtonDel;
        private TextBox TBCost;
        /// <summary>
        /// InitializeComponent leaves SelectedType null. The constructor then calls RefreshCombo,
        /// and FillList sets the type to NieDotyczy after each load.
        /// </summary>
        private ComboFuelTypesCo2 comboFuelTypesCo2;

    }

}
