/*
 * A dialog for picking vehicles. The user chooses an organisational unit in a tree combo, which
 * loads that unit's cars into the left list. A text filter narrows that list, and buttons or
 * double-clicks move entries into the right list or remove them from it. The host should call
 * InitContent before showing the dialog and read the result afterwards. On OK the right list is
 * copied into mListMO. ListMO hands back that copy, and DevListStr turns it into device serial
 * numbers through a vehicle-to-device map built in the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using XPTable.Models;
using XPTable.Events;
using Torlafen.BaseForms;
using FentaTo;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.ResData.Properties;
using DevComponents.Editors;

namespace Torlafen.CommonComp
{
	/// <summary>
	/// Okno wybierania pojazdów
	/// </summary>
	public class FormChoiceCars : CFBaseForm, ILocalizable, IFormInitialize
	{
        #region Private Fields

        /// <summary>
        /// Holds the confirmed selection. InitContent empties it, and okCancelLogo1_ClickOk
        /// replaces it with a new list rather than adding to it.
        /// </summary>
        private List<MOData> mListMO = new List<MOData>();
        /// <summary>
        /// Stays null until the tree raises a selection change. FillLViewVehicle reads null as "no
        /// unit" and shows an empty list.
        /// </summary>
        private OrgUnitObj mActUnit;
        private IContainer components;
        private OkCancelLogo okCancelLogo1;
        private Panel panel1;
        private Panel panel2;
        private ComboTreeUnits CBTreeUnits;
        private Panel panel3;
        private TextBox TBoxFilter;
        private Label label1;
        private MObjectList VehiclesList2;
        private MObjectList VehiclesList;
        private Button BtnRightOne;
        private Button BtnLeftOne;
        private Button BtnLeftAll;
        private Button BtnRightAll;
        private DevComponents.DotNetBar.LabelX LabelCars;
        /// <summary>
        /// Maps a measure-object id to its device. It is filled only in the constructor and read
        /// only by DevListStr.
        /// </summary>
        private Dictionary<int, DeviceCacheObj> mDeviceByMOID = new Dictionary<int, DeviceCacheObj>();
        #endregion

        /// <summary>
        /// Konstruktor.
        /// </summary>
        public FormChoiceCars()
        {
            // Must run first, because SetImages and Localize set properties on controls that
            // InitializeComponent creates.
            InitializeComponent();
            SetImages();
            Localize();

            // The map is built once, here, so devices added to the cache while the dialog is open
            // never reach DevListStr.
            DeviceCache cacheDevice = AGS.CacheMgr.GetCache(DataTypes.CardFiles.DEVICE, CacheRefreshType.USER_DEMAND) as DeviceCache;
            if (cacheDevice != null)
            {
                foreach (DeviceCacheObj device in cacheDevice.Items)
                {
                    // Devices with a negative measure-object id are skipped. If several devices
                    // point to the same vehicle, only the first one met in the cache is kept.
                    if (device.IdMeasureObject >= 0 && !mDeviceByMOID.ContainsKey(device.IdMeasureObject))
                    {
                        mDeviceByMOID.Add(device.IdMeasureObject, device);
                    }
                }
            }
        }

        #region ILocalizable Members

        /// <summary>
        /// Tłumaczy tekst kontrolek na bieżący język.
        /// </summary>
        public void Localize()
        {
            // With no localizer the hint is not added, and the combo keeps only its designer
            // watermark text.
            if (LC.Localizer != null)
            {
                AddHint(CBTreeUnits,
                    LC.Localizer["CardFiles.TreeUnitsTitle"],
                    string.Empty,
                    LC.Localizer["CardFiles.TreeUnitsHint"]);
            }
        }

        #endregion

        #region IFormInitialize Members

        /// <summary>
        /// Wypełnia okno danymi.
        /// </summary>
        public bool InitContent()
        {
            // FillLViewVehicle uses mActUnit, which only CBTreeUnits_SelectionChanged sets. If no
            // selection event has set it, the left list comes out empty with a count of zero.
            CBTreeUnits.RefreshTree();
            FillLViewVehicle();

            // The result stays empty until OK is pressed, so after this call a cancelled dialog
            // reports no vehicles.
            mListMO.Clear();
            return true;
        }
        #endregion

        #region Handlers
        private void okCancelLogo1_ClickOk(object sender, EventArgs e)
        {
            // The selection is copied only on OK. ListMO and DevListStr read this copy, not the
            // live right-hand list.
            mListMO = VehiclesList2.GetMOList();
        }

        private void CBTreeUnits_SelectionChanged(object sender, DevComponents.AdvTree.AdvTreeNodeEventArgs e)
        {
            // The unit is stored before the reload because FillLViewVehicle reads the field, not
            // the event arguments.
            mActUnit = CBTreeUnits.SelectedUnit;
            FillLViewVehicle();
        }


        private void TBoxFilter_TextChanged(object sender, EventArgs e)
        {
            // Runs on every keystroke. It filters the rows already loaded for the current unit and
            // does not reload from the unit.
            VehiclesList.Filter(TBoxFilter.Text.ToLower());
        }
        private void BtnRightOne_Click(object sender, EventArgs e)
        {
            MOData mo = VehiclesList.SelectedMOData;
            // With no row selected the click does nothing.
            if (mo != null)
            {
                VehiclesList2.AddMOData(mo);
            }
        }
        private void BtnRightAll_Click(object sender, EventArgs e)
        {
            // Only the right list is told to change. The left list keeps its rows.
            VehiclesList2.AddMODataList(VehiclesList.GetMOList());
        }

        private void BtnLeftAll_Click(object sender, EventArgs e)
        {
            // Empties the right list only. A selection confirmed earlier in mListMO stays until OK
            // is pressed again.
            VehiclesList2.ClearAll();
        }

        private void VehiclesList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Does the same as BtnRightOne_Click, so a double-click and the arrow button behave
            // alike.
            MOData mo = VehiclesList.SelectedMOData;
            if (mo != null)
            {
                VehiclesList2.AddMOData(mo);
            }
        }

        private void VehiclesList2_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            MOData mo = VehiclesList2.SelectedMOData;
            if (mo == null) return;
            // Removal goes by IdMO, the same as BtnLeftOne_Click.
            VehiclesList2.DeleteOne(mo.IdMO);
        }

        private void BtnLeftOne_Click(object sender, EventArgs e)
        {
            MOData mo = VehiclesList2.SelectedMOData;
            if (mo == null) return;
            VehiclesList2.DeleteOne(mo.IdMO);
        }

        #endregion


        #region public
        // Lista zaznaczonych MO, bez archiwalnych
        public List<MOData> ListMO
        {
            // Returns the stored list itself, so changes made by the caller also change what
            // DevListStr reports.
            get { return mListMO; }
        }
        // SN w Device Cache ... 
        public String DevListStr
        {
            get
            {
                StringBuilder allDevices = new StringBuilder("");
                DeviceCacheObj device = null;
                // A null list gives an empty string rather than an exception.
                if (mListMO != null)
                {
                    foreach (MOData mo in mListMO)
                    {
                        // Vehicles without a device add nothing. Example: vehicles 5 and 7, where
                        // only 5 has a device with serial "A1", give "A1 ". Every serial keeps a
                        // trailing space, and an empty selection gives an empty string.
                        if (mDeviceByMOID.TryGetValue(mo.IdMO, out device))
                        {
                            // The serial is looked up in the constructor-time map, so a vehicle
                            // whose device appeared later is skipped.
                            allDevices.AppendFormat("{0} ", device.SerialNr);
                        }
                    }
                }
                return allDevices.ToString();
            }
        }
        #endregion

        private void FillLViewVehicle()
        {
            // Without a unit there is nothing to load, so the list is emptied and the object count
            // set to zero.
            if (mActUnit == null)
            {
                VehiclesList.ClearList();
                ObjectCount = 0;
                return;
            }
            // Loads only vehicles of type CAR for the chosen unit.
            VehiclesList.RefreshList(mActUnit.Index, MOTypes.CAR);
            // The filter text is applied again after the reload, so a change of unit keeps what
            // was typed in the search box. It is lower-cased the same way as in
            // TBoxFilter_TextChanged.
            VehiclesList.Filter(TBoxFilter.Text.ToLower());
            // The count is read after the filter is applied, so it reflects the list in its final
            // state for this reload.
            ObjectCount = VehiclesList.RowCount;
        }


        private void SetImages()
        {
            // Button images come from the shared resource assembly. They are set in code, not in
            // InitializeComponent.
            BtnRightOne.Image = ResData.Properties.Resources.RightOne16;
            BtnLeftOne.Image = ResData.Properties.Resources.LeftOne16;
            BtnRightAll.Image = ResData.Properties.Resources.RightAll16;
            BtnLeftAll.Image = ResData.Properties.Resources.LeftAll16;
        }
        protected override void Dispose(bool disposing)
        {
            // components owns CBTreeUnits, which was built with that container, so it is disposed
            // here together with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Inicjalizuje kontrolki okna.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
            this.panel1 = new System.Windows.Forms.Panel();
            this.VehiclesList = new Torlafen.CommonComp.MObjectList();
            this.panel3 = new System.Windows.Forms.Panel();
            this.TBoxFilter = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.CBTreeUnits = new Torlafen.CommonComp.ComboTreeUnits(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.VehiclesList2 = new Torlafen.CommonComp.MObjectList();
            this.LabelCars = new DevComponents.DotNetBar.LabelX();
            this.BtnRightOne = new System.Windows.Forms.Button();
            this.BtnLeftOne = new System.Windows.Forms.Button();
            this.BtnLeftAll = new System.Windows.Forms.Button();
            this.BtnRightAll = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.VehiclesList)).BeginInit();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.VehiclesList2)).BeginInit();
            this.SuspendLayout();
            // 
            // okCancelLogo1
            // 
            this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.okCancelLogo1.Location = new System.Drawing.Point(0, 459);
            this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new System.Drawing.Size(576, 49);
            this.okCancelLogo1.TabIndex = 1;
            this.okCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.okCancelLogo1_ClickOk);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.VehiclesList);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.CBTreeUnits);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(249, 459);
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
            this.VehiclesList.Location = new System.Drawing.Point(0, 22);
            this.VehiclesList.Name = "VehiclesList";
            this.VehiclesList.NoItemsText = "";
            this.VehiclesList.SelectedVehicle = -1;
            this.VehiclesList.ShowArchived = false;
            this.VehiclesList.ShowCarerMO = false;
            this.VehiclesList.Size = new System.Drawing.Size(247, 407);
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
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 429);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(247, 28);
            this.panel3.TabIndex = 10004;
            // 
            // TBoxFilter
            // 
            this.TBoxFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxFilter.BackColor = System.Drawing.SystemColors.Window;
            this.TBoxFilter.Location = new System.Drawing.Point(53, 4);
            this.TBoxFilter.Name = "TBoxFilter";
            this.TBoxFilter.Size = new System.Drawing.Size(193, 20);
            this.TBoxFilter.TabIndex = 1;
            this.TBoxFilter.TextChanged += new System.EventHandler(this.TBoxFilter_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Szukaj:";
            // 
            // CBTreeUnits
            // 
            this.CBTreeUnits.BackColor = System.Drawing.SystemColors.Window;
            // 
            // 
            // 
            this.CBTreeUnits.BackgroundStyle.Class = "TextBoxBorder";
            this.CBTreeUnits.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.CBTreeUnits.ButtonDropDown.Visible = true;
            this.CBTreeUnits.Dock = System.Windows.Forms.DockStyle.Top;
            this.CBTreeUnits.ImageIndex = 0;
            this.CBTreeUnits.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.CBTreeUnits.Location = new System.Drawing.Point(0, 0);
            this.CBTreeUnits.Name = "CBTreeUnits";
            this.CBTreeUnits.SelectedUnit = null;
            this.CBTreeUnits.SelectedUnitId = -1;
            this.CBTreeUnits.Size = new System.Drawing.Size(247, 22);
            this.CBTreeUnits.TabIndex = 10003;
            // 
            // 
            // 
            this.CBTreeUnits.WatermarkFont = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.CBTreeUnits.WatermarkText = " Jednostka organizacyjna";
            this.CBTreeUnits.SelectionChanged += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.CBTreeUnits_SelectionChanged);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.VehiclesList2);
            this.panel2.Controls.Add(this.LabelCars);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(310, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(266, 459);
            this.panel2.TabIndex = 2;
            // 
            // VehiclesList2
            // 
            this.VehiclesList2.AlternatingRowColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(238)))), ((int)(((byte)(255)))));
            this.VehiclesList2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.VehiclesList2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.VehiclesList2.EnableWordWrap = true;
            this.VehiclesList2.FullRowSelect = true;
            this.VehiclesList2.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.VehiclesList2.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.VehiclesList2.Location = new System.Drawing.Point(0, 23);
            this.VehiclesList2.Name = "VehiclesList2";
            this.VehiclesList2.NoItemsText = "";
            this.VehiclesList2.SelectedVehicle = -1;
            this.VehiclesList2.ShowArchived = false;
            this.VehiclesList2.ShowCarerMO = false;
            this.VehiclesList2.Size = new System.Drawing.Size(264, 434);
            this.VehiclesList2.TabIndex = 10006;
            this.VehiclesList2.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.VehiclesList2.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.VehiclesList2.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.VehiclesList2_MouseDoubleClick);
            // 
            // LabelCars
            // 
            this.LabelCars.AntiAlias = false;
            // 
            // 
            // 
            this.LabelCars.BackgroundStyle.Class = "";
            this.LabelCars.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LabelCars.Dock = System.Windows.Forms.DockStyle.Top;
            this.LabelCars.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.LabelCars.Location = new System.Drawing.Point(0, 0);
            this.LabelCars.Name = "LabelCars";
            this.LabelCars.Size = new System.Drawing.Size(264, 23);
            this.LabelCars.TabIndex = 0;
            this.LabelCars.Text = "Wybrane pojazdy";
            this.LabelCars.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // BtnRightOne
            // 
            this.BtnRightOne.Location = new System.Drawing.Point(264, 116);
            this.BtnRightOne.Name = "BtnRightOne";
            this.BtnRightOne.Size = new System.Drawing.Size(26, 24);
            this.BtnRightOne.TabIndex = 193;
            this.BtnRightOne.Tag = "1";
            this.BtnRightOne.UseVisualStyleBackColor = true;
            this.BtnRightOne.Click += new System.EventHandler(this.BtnRightOne_Click);
            // 
            // BtnLeftOne
            // 
            this.BtnLeftOne.Location = new System.Drawing.Point(264, 268);
            this.BtnLeftOne.Name = "BtnLeftOne";
            this.BtnLeftOne.Size = new System.Drawing.Size(26, 24);
            this.BtnLeftOne.TabIndex = 194;
            this.BtnLeftOne.Tag = "1";
            this.BtnLeftOne.UseVisualStyleBackColor = true;
            this.BtnLeftOne.Click += new System.EventHandler(this.BtnLeftOne_Click);
            // 
            // BtnLeftAll
            // 
            this.BtnLeftAll.Location = new System.Drawing.Point(264, 298);
            this.BtnLeftAll.Name = "BtnLeftAll";
            this.BtnLeftAll.Size = new System.Drawing.Size(26, 24);
            this.BtnLeftAll.TabIndex = 195;
            this.BtnLeftAll.Tag = "1";
            this.BtnLeftAll.UseVisualStyleBackColor = true;
            this.BtnLeftAll.Click += new System.EventHandler(this.BtnLeftAll_Click);
            // 
            // BtnRightAll
            // 
            this.BtnRightAll.Location = new System.Drawing.Point(264, 146);
            this.BtnRightAll.Name = "BtnRightAll";
            this.BtnRightAll.Size = new System.Drawing.Size(26, 24);
            this.BtnRightAll.TabIndex = 196;
            this.BtnRightAll.Tag = "1";
            this.BtnRightAll.UseVisualStyleBackColor = true;
            this.BtnRightAll.Click += new System.EventHandler(this.BtnRightAll_Click);
            // 
            // FormChoiceCars
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(576, 508);
            this.Controls.Add(this.BtnLeftAll);
            this.Controls.Add(this.BtnRightAll);
            this.Controls.Add(this.BtnRightOne);
            this.Controls.Add(this.BtnLeftOne);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.okCancelLogo1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormChoiceCars";
            this.ShowIcon = false;
            this.ShowInTaskbar = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wybierz pojazdy";
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.VehiclesList)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.VehiclesList2)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
