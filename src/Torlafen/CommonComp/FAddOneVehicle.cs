/*
 * Lets the user pick one vehicle. Load calls RefreshList, which reloads the list and re-applies
 * the search text, and each later edit of the search box filters again with the lower-cased text.
 * OK and a double-click both go through okCancelLogo1_ClickOk. That method leaves DialogResult at
 * None to keep the dialog open, or sets OK, which closes the modal form. IdMO reads the list's
 * selection live rather than storing a copy.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.DataTypes;
using Torlafen.Kernel;

namespace Torlafen.CommonComp
{
    /// <summary>
    /// Modal picker that returns the id of one vehicle from a filterable list. Read IdMO after
    /// DialogResult.OK. Built like FPersonChoice, over an MObjectList.
    /// </summary>
    public class FAddOneVehicle : Form, ILocalizable
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox TBoxFilter;
        private System.Windows.Forms.Label LabelFind;
        private MObjectList VehiclesList;
        private OkCancelLogo okCancelLogo1;

        /// <summary>
        /// Optional extra check on the chosen id. Returning false keeps the dialog open.
        /// </summary>
        public Func<int, bool> CheckVehicle { get; set; }

        /// <summary>
        /// These properties have no storage of their own and pass straight through to the list
        /// control.
        /// </summary>
        public MObjectList.RedIconEnum RedMode
        {
            get { return VehiclesList.RedMode; }
            set { VehiclesList.RedMode = value; }
        }

        public List<int> RedCarsList
        {
            get { return VehiclesList.RedCarsList; }
            set { VehiclesList.RedCarsList = value; }
        }

        public FAddOneVehicle()
        {
            InitializeComponent();
            // Runs after InitializeComponent so that it replaces the captions the designer sets.
            Localize();
        }

        public void Localize()
        {
            // Without a localizer, the designer's built-in captions stay in place.
            if (LC.Localizer == null)
                return;
            Text = LC.Localizer["CardFiles.VehicleChoice"];
            LabelFind.Text = LC.Localizer["Common.Search_"];
        }

        /// <summary>
        /// Reloads every active vehicle, so icons follow RedMode and RedCarsList set before, and
        /// applies the current search text again.
        /// </summary>
        public void RefreshList()
        {
            VehiclesList.RefreshList(-1, MOTypes.MOVehicle);
            // Both this call and TBoxFilter_TextChanged pass lower-cased text, so a reload filters
            // exactly as typing does.
            VehiclesList.Filter(TBoxFilter.Text.ToLower());
        }

        private void FAddOneVehicle_Load(object sender, EventArgs e)
        {
            // Load fires before the form is first shown, so RedMode and RedCarsList must be
            // assigned before ShowDialog for the first list to use them.
            RefreshList();
        }

        private void TBoxFilter_TextChanged(object sender, EventArgs e)
        {
            VehiclesList.Filter(TBoxFilter.Text.ToLower());
        }

        private void okCancelLogo1_ClickOk(object sender, EventArgs e)
        {
            // A negative id means nothing is selected. None stops the dialog from closing.
            if (VehiclesList.SelectedVehicle < 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["CardFiles.VehicleChoice"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK,
                    MessageBoxIconA.Error);
                DialogResult = DialogResult.None;
            }
            else if (CheckVehicle != null && !CheckVehicle(VehiclesList.SelectedVehicle))
                DialogResult = DialogResult.None;
            else
                DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Is -1 until a row is selected. After OK it has passed the non-negative check.
        /// </summary>
        public int IdMO
        {
            // The value is read live, so after Cancel it still returns whatever row was selected.
            get { return VehiclesList.SelectedVehicle; }
        }

        private void VehiclesList_CellDoubleClick(object sender, XPTable.Events.CellMouseEventArgs e)
        {
            // Double-click goes through the same checks as OK, so it cannot skip CheckVehicle.
            okCancelLogo1_ClickOk(this, null);
        }

        private void FAddOneVehicle_Shown(object sender, EventArgs e)
        {
            // Shown fires after the form is on screen, so focus reliably lands in the search box
            // and typing filters at once.
            TBoxFilter.Focus();
        }

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// All three controls are docked. The last one added docks first, so in the 470-pixel
        /// client area okCancelLogo1 takes the bottom 48 pixels (y=422), panel1 takes the 28 pixels
        /// above it (y=394), and VehiclesList fills the top 394.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.TBoxFilter = new System.Windows.Forms.TextBox();
            this.LabelFind = new System.Windows.Forms.Label();
            this.VehiclesList = new MObjectList();
            this.okCancelLogo1 = new OkCancelLogo();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.VehiclesList)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.TBoxFilter);
            this.panel1.Controls.Add(this.LabelFind);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 394);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(350, 28);
            this.panel1.TabIndex = 3;
            // 
            // TBoxFilter
            // 
            this.TBoxFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxFilter.BackColor = System.Drawing.SystemColors.Window;
            this.TBoxFilter.Location = new System.Drawing.Point(53, 4);
            this.TBoxFilter.Name = "TBoxFilter";
            this.TBoxFilter.Size = new System.Drawing.Size(285, 20);
            this.TBoxFilter.TabIndex = 0;
            this.TBoxFilter.TextChanged += new System.EventHandler(this.TBoxFilter_TextChanged);
            // 
            // LabelFind
            // 
            this.LabelFind.AutoSize = true;
            this.LabelFind.Location = new System.Drawing.Point(5, 7);
            this.LabelFind.Name = "LabelFind";
            this.LabelFind.Size = new System.Drawing.Size(42, 13);
            this.LabelFind.TabIndex = 4;
            this.LabelFind.Text = "Szukaj:";
            // 
            // VehiclesList
            // 
            this.VehiclesList.AlternatingRowColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(238)))), ((int)(((byte)(255)))));
            this.VehiclesList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.VehiclesList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.VehiclesList.EnableWordWrap = true;
            this.VehiclesList.FullRowSelect = true;
            this.VehiclesList.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.VehiclesList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.VehiclesList.Location = new System.Drawing.Point(0, 0);
            this.VehiclesList.Name = "VehiclesList";
            this.VehiclesList.ShowArchived = false;
            this.VehiclesList.Size = new System.Drawing.Size(350, 394);
            this.VehiclesList.TabIndex = 1;
            this.VehiclesList.Text = "VehiclesList";
            this.VehiclesList.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.VehiclesList.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.VehiclesList.CellDoubleClick += new XPTable.Events.CellMouseEventHandler(this.VehiclesList_CellDoubleClick);
            // 
            // okCancelLogo1
            // 
            this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.okCancelLogo1.Location = new System.Drawing.Point(0, 422);
            this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new System.Drawing.Size(350, 48);
            this.okCancelLogo1.TabIndex = 2;
            this.okCancelLogo1.ClickOk += new OkCancelLogo.EventHandler(this.okCancelLogo1_ClickOk);
            // 
            // FAddOneVehicle
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(350, 470);
            this.Controls.Add(this.VehiclesList);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.okCancelLogo1);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(400, 1000);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(315, 200);
            this.Name = "FAddOneVehicle";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wybierz pojazd";
            this.Load += new System.EventHandler(this.FAddOneVehicle_Load);
            this.Shown += new System.EventHandler(this.FAddOneVehicle_Shown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.VehiclesList)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
