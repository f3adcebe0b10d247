/*
 * Dialog for picking one vehicle from a list. InitContent refreshes the unit tree and fills the
 * list. Choosing a unit in the tree reloads the vehicles, and the filter box narrows them by
 * lowercased text. OK or a double-click stores the selected row's MOData, which SelectedCar
 * exposes. If no row is selected, both paths set DialogResult to None so the dialog stays open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Torlafen.BaseForms;
using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.Plugins;

namespace Torlafen.CommonComp
{
    /// <summary>
    /// Wybór pojazdu z listy pojazdów.
    /// Wykorzystuje komponent pod nazwą ComboTreeUnits (CBTreeUnits).
    /// </summary>
    public class FormChoiceCar : CFBaseForm, ILocalizable, IFormInitialize
    {
        /// <summary>
        /// Aktualna jednostka organizacyjna.
        /// </summary>
        private OrgUnitObj mActUnit;

        /// <summary>
        /// MOData - obiekt zawierający informację o wybranym pojeździe.
        /// </summary>
        private MOData mMO = null;

        private ComboTreeUnits CBTreeUnits;
        private OkCancelLogo okCancelLogo1;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private TextBox TBoxFilter;
        private Label label1;
        private MObjectList VehiclesList;

        // Inicjalizacja
        public FormChoiceCar()
        {
            // Localize reads CBTreeUnits, so it must run after InitializeComponent has created the
            // controls.
            InitializeComponent();
            Localize();
        }

        private void FormChoiceCar_Load(object sender, EventArgs e)
        {
            // Keyboard input goes to the filter box, so typing narrows the list at once.
            ActiveControl = TBoxFilter;
            TBoxFilter.Focus();
        }

        /// <summary>
        /// Dane wybranego pojazdu.
        /// </summary>
        public MOData SelectedCar { get { return mMO; } }



        /// <summary>
        /// Wykonuje operację lokalizowania komponentu.
        /// </summary>
        public void Localize()
        {
            // Without a localizer the tree gets no hint; nothing else is localized here.
            if (LC.Localizer != null)
            {
                AddHint(CBTreeUnits, LC.Localizer["CardFiles.TreeUnitsTitle"], "", 
                    LC.Localizer["CardFiles.TreeUnitsHint"]);
            }
        }

        #region IFormInitialize Members

        public bool InitContent()
        {
            // FillLViewVehicle only clears the list while mActUnit is null, and mActUnit is set
            // only by the tree's SelectionChanged handler.
            CBTreeUnits.RefreshTree();
            FillLViewVehicle();
            return true;
        }

        #endregion

        private void okCancelLogo1_ClickOk(object sender, EventArgs e)
        {
            mMO = VehiclesList.SelectedMOData;
            if (mMO == null)
            {
                // None cancels the close, so the user must pick a row first; otherwise
                // DialogResult is left untouched here.
                DialogResult = DialogResult.None;
                return;
            }
        }

        private void CBTreeUnits_SelectionChanged(object sender, DevComponents.AdvTree.AdvTreeNodeEventArgs e)
        {
            mActUnit = CBTreeUnits.SelectedUnit;
            FillLViewVehicle();
        }

        /// <summary>
        /// Wyświetl listę pojazdów zawartych w aktualnej jednostce
        /// organizacyjnej.
        /// </summary>
        private void FillLViewVehicle()
        {
          /* Jeżeli aktualna jednostka (mActUnit) jest nullem
           * to czyścimy widok - oznacza to, że aktualnie zaznaczona 
           * jednostka nie zawiera żadnych uprawnień.
           */
          if (mActUnit == null)
          {
            // A zero ObjectCount keeps the counter in line with the emptied list.
            VehiclesList.ClearList();
            ObjectCount = 0;
            return;
          }

          VehiclesList.RefreshList(-1, MOTypes.MOVehicle);

          // Reapplies the current filter text after the reload, lowercased the same way as in the
          // TextChanged handler.
          VehiclesList.Filter(TBoxFilter.Text.ToLower());

          // RowCount is read after the filter has been applied.
          ObjectCount = VehiclesList.RowCount;
        }

        private void TBoxFilter_TextChanged(object sender, EventArgs e)
        {
          // This handler only re-filters; ObjectCount is not updated here.
          VehiclesList.Filter(TBoxFilter.Text.ToLower());
        }

        private void VehiclesList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            mMO = VehiclesList.SelectedMOData;
            if (mMO == null)
            {
                DialogResult = DialogResult.None;
                return;
            }

            // A valid row closes the dialog with OK directly.
            DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tree and filter panel dock to the top, the list fills the rest, and the OK/Cancel
        /// bar docks at the bottom; CBTreeUnits starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.okCancelLogo1 = new OkCancelLogo();
            this.panel1 = new System.Windows.Forms.Panel();
            this.VehiclesList = new MObjectList();
            this.panel3 = new System.Windows.Forms.Panel();
            this.TBoxFilter = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.CBTreeUnits = new ComboTreeUnits(this.components);
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.VehiclesList)).BeginInit();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // okCancelLogo1
            // 
            this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.okCancelLogo1.Location = new System.Drawing.Point(0, 459);
            this.okCancelLogo1.LogoVisible = true;
            this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new System.Drawing.Size(345, 49);
            this.okCancelLogo1.TabIndex = 1;
            this.okCancelLogo1.ClickOk += new OkCancelLogo.EventHandler(this.okCancelLogo1_ClickOk);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.VehiclesList);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.CBTreeUnits);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(345, 459);
            this.panel1.TabIndex = 2;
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
            this.VehiclesList.Location = new System.Drawing.Point(0, 50);
            this.VehiclesList.Name = "VehiclesList";
            this.VehiclesList.NoItemsText = "";
            this.VehiclesList.OnlyEPP = false;
            this.VehiclesList.RedCarsList = null;
            this.VehiclesList.RedMode = MObjectList.RedIconEnum.None;
            this.VehiclesList.SelectedVehicle = -1;
            this.VehiclesList.SelectionForeColor = System.Drawing.Color.Black;
            this.VehiclesList.ShowArchived = false;
            this.VehiclesList.ShowCarerMO = false;
            this.VehiclesList.Size = new System.Drawing.Size(343, 407);
            this.VehiclesList.TabIndex = 10005;
            this.VehiclesList.Text = "mObjectList1";
            this.VehiclesList.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.VehiclesList.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.VehiclesList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.VehiclesList_MouseDoubleClick);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.TBoxFilter);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 22);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(343, 28);
            this.panel3.TabIndex = 10004;
            // 
            // TBoxFilter
            // 
            this.TBoxFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxFilter.BackColor = System.Drawing.SystemColors.Window;
            this.TBoxFilter.Location = new System.Drawing.Point(93, 4);
            this.TBoxFilter.Name = "TBoxFilter";
            this.TBoxFilter.Size = new System.Drawing.Size(243, 20);
            this.TBoxFilter.TabIndex = 1;
            this.TBoxFilter.TextChanged += new System.EventHandler(this.TBoxFilter_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Szukaj pojazdu:";
            // 
            // CBTreeUnits
            // 
            this.CBTreeUnits.BackColor = System.Drawing.SystemColors.Window;
            this.CBTreeUnits.BackgroundStyle.Class = "TextBoxBorder";
            this.CBTreeUnits.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.CBTreeUnits.ButtonDropDown.Visible = true;
            this.CBTreeUnits.Dock = System.Windows.Forms.DockStyle.Top;
            this.CBTreeUnits.ImageIndex = 0;
            this.CBTreeUnits.LicenseKey = "00000000-0000-0000-0000-000000000000";
            this.CBTreeUnits.Location = new System.Drawing.Point(0, 0);
            this.CBTreeUnits.Name = "CBTreeUnits";
            this.CBTreeUnits.SelectedUnit = null;
            this.CBTreeUnits.SelectedUnitId = -1;
            this.CBTreeUnits.Size = new System.Drawing.Size(343, 22);
            this.CBTreeUnits.TabIndex = 10003;
            this.CBTreeUnits.Visible = false;
            this.CBTreeUnits.WatermarkFont = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.CBTreeUnits.WatermarkText = " Jednostka organizacyjna";
            this.CBTreeUnits.SelectionChanged += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.CBTreeUnits_SelectionChanged);
            // 
            // FormChoiceCar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(345, 508);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.okCancelLogo1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormChoiceCar";
            this.ShowIcon = false;
            this.ShowInTaskbar = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wybierz pojazdy";
            this.Load += new System.EventHandler(this.FormChoiceCar_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.VehiclesList)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
