namespace Torlafen.Service.Devices
{
    partial class FRMDevicesInfoContent
    {
        /// <summary>
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod generowany przez Projektanta składników

        /// <summary>
        /// Metoda wymagana do obsługi projektanta — nie należy modyfikować
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FRMDevicesInfoContent));
			this.TableModel1 = new XPTable.Models.TableModel();
			this.DeviceTable = new XPTable.Models.Table();
			this.ColumnModel1 = new XPTable.Models.ColumnModel();
			this.TC1 = new XPTable.Models.TextColumn();
			this.IC2 = new XPTable.Models.ImageColumn();
			this.TC7 = new XPTable.Models.TextColumn();
			this.TC9 = new XPTable.Models.TextColumn();
			this.TC8 = new XPTable.Models.TextColumn();
			this.IC16 = new XPTable.Models.ImageColumn();
			this.TC18 = new XPTable.Models.TextColumn();
			this.TC14 = new XPTable.Models.TextColumn();
			this.TC13 = new XPTable.Models.TextColumn();
			this.TC3 = new XPTable.Models.TextColumn();
			this.TC4 = new XPTable.Models.TextColumn();
			this.TC12 = new XPTable.Models.TextColumn();
			this.TC11 = new XPTable.Models.TextColumn();
			this.TC10 = new XPTable.Models.TextColumn();
			this.TC5 = new XPTable.Models.TextColumn();
			this.TC17 = new XPTable.Models.TextColumn();
			this.TC6 = new XPTable.Models.TextColumn();
			this.TC15 = new XPTable.Models.TextColumn();
			this.TableMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.DataSendMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.CopyErrMsgMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.GetDevDataMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.RefreshTimer = new System.Windows.Forms.Timer(this.components);
			this.DevToolStrip = new System.Windows.Forms.ToolStrip();
			this.TSB_Refresh = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.TSCB_FilterDatabase = new System.Windows.Forms.ToolStripComboBox();
			this.LFilter = new System.Windows.Forms.ToolStripLabel();
			this.TBoxFilter = new System.Windows.Forms.ToolStripTextBox();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.CBoxDevTypes = new System.Windows.Forms.ToolStripComboBox();
			this.CopySNMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			((System.ComponentModel.ISupportInitialize)(this.DeviceTable)).BeginInit();
			this.TableMenu.SuspendLayout();
			this.DevToolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// TableModel1
			// 
			this.TableModel1.RowHeight = 17;
			// 
			// DeviceTable
			// 
			this.DeviceTable.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
			this.DeviceTable.ColumnModel = this.ColumnModel1;
			this.DeviceTable.ContextMenuStrip = this.TableMenu;
			this.DeviceTable.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DeviceTable.EnableHeaderContextMenu = false;
			this.DeviceTable.EnableToolTips = true;
			this.DeviceTable.FullRowSelect = true;
			this.DeviceTable.GridLines = XPTable.Models.GridLines.Both;
			this.DeviceTable.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.DeviceTable.Location = new System.Drawing.Point(0, 25);
			this.DeviceTable.Name = "DeviceTable";
			this.DeviceTable.NoItemsText = "";
			this.DeviceTable.Size = new System.Drawing.Size(818, 357);
			this.DeviceTable.TabIndex = 5;
			this.DeviceTable.TableModel = this.TableModel1;
			this.DeviceTable.HeaderClick += new XPTable.Events.HeaderMouseEventHandler(this.DeviceTable_HeaderClick);
			this.DeviceTable.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.DeviceTable_MouseDoubleClick);
			// 
			// ColumnModel1
			// 
			this.ColumnModel1.Columns.AddRange(new XPTable.Models.Column[]{
            this.TC1, 
            this.IC2, 
            this.TC7, 
            this.TC9, 
            this.TC8, 
            this.IC16,
			this.TC18,
            this.TC14,
            this.TC13,
            this.TC3, 
            this.TC4, 
            this.TC12, 
            this.TC11, 
            this.TC10, 
            this.TC5,
			this.TC17,
            this.TC6, 
            this.TC15});
			// 
			// TC1
			// 
			this.TC1.Editable = false;
			this.TC1.Text = "Lp.";
			this.TC1.Width = 38;
			// 
			// IC2
			// 
			this.IC2.Alignment = XPTable.Models.ColumnAlignment.Center;
			this.IC2.DrawText = false;
			this.IC2.Editable = true;
			this.IC2.Text = "Status";
			this.IC2.Width = 55;
			// 
			// TC7
			// 
			this.TC7.Editable = false;
			this.TC7.Text = "Baza danych";
			this.TC7.Width = 135;
			// 
			// TC9
			// 
			this.TC9.Editable = false;
			this.TC9.Text = "Nr seryjny";
			this.TC9.Width = 105;
			// 
			// TC8
			// 
			this.TC8.Editable = false;
			this.TC8.Text = "Typ urz.";
			this.TC8.Width = 65;
			// 
			// IC16
			// 
			this.IC16.Alignment = XPTable.Models.ColumnAlignment.Center;
			this.IC16.DrawText = false;
			this.IC16.Text = "Z";
			this.IC16.Width = 30;
			// 
			// TC18
			// 
			this.TC18.Editable = false;
			this.TC18.Text = "Flagi";
			this.TC18.Width = 80;
			// 
			// TC14
			// 
			this.TC14.Editable = false;
			this.TC14.Text = "Alarmy";
			this.TC14.Width = 100;
			// 
			// TC13
			// 
			this.TC13.Editable = false;
			this.TC13.Text = "Czas alarmów";
			this.TC13.Width = 120;
			// 
			// TC3
			// 
			this.TC3.Editable = false;
			this.TC3.Text = "Czas podłączenia";
			this.TC3.Width = 120;
			// 
			// TC4
			// 
			this.TC4.Editable = false;
			this.TC4.Text = "Czas rozłączenia";
			this.TC4.Width = 120;
			// 
			// TC12
			// 
			this.TC12.Editable = false;
			this.TC12.Text = "Typ rekordu";
			this.TC12.Width = 90;
			// 
			// TC11
			// 
			this.TC11.Editable = false;
			this.TC11.Text = "Czas rekordu";
			this.TC11.Width = 120;
			// 
			// TC10
			// 
			this.TC10.Editable = false;
			this.TC10.Text = "Czas pakietu";
			this.TC10.Width = 120;
			// 
			// TC5
			// 
			this.TC5.Editable = false;
			this.TC5.Text = "Ostatni błąd";
			this.TC5.Width = 90;
			// 
			// TC17
			// 
			this.TC17.Editable = false;
			this.TC17.Text = "Opis błędu";
			this.TC17.Width = 120;
			// 
			// TC6
			// 
			this.TC6.Editable = false;
			this.TC6.Text = "Czas błędu";
			this.TC6.Width = 120;
			// 
			// TC15
			// 
			this.TC15.Editable = false;
			this.TC15.Text = "Adres";
			this.TC15.Width = 110;
			// 
			// TableMenu
			// 
			this.TableMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DataSendMenuItem,
			this.CopyErrMsgMenuItem,
            this.GetDevDataMenuItem,
			this.CopySNMenuItem});
			this.TableMenu.Name = "TableMenu";
			this.TableMenu.Size = new System.Drawing.Size(225, 114);
			// 
			// DataSendMenuItem
			// 
			this.DataSendMenuItem.Name = "DataSendMenuItem";
			this.DataSendMenuItem.Size = new System.Drawing.Size(224, 22);
			this.DataSendMenuItem.Text = "Wysyłanie danych";
			this.DataSendMenuItem.Click += new System.EventHandler(this.OnSendDataMenuClick);
			// 
			// CopyErrMsgMenuItem
			// 
			this.CopyErrMsgMenuItem.Name = "CopyErrMsgMenuItem";
			this.CopyErrMsgMenuItem.Size = new System.Drawing.Size(224, 22);
			this.CopyErrMsgMenuItem.Text = "Kopiuj opis błędu";
			this.CopyErrMsgMenuItem.Click += new System.EventHandler(this.OnCopyErrMsgClick);
			// 
			// GetDevDataMenuItem
			// 
			this.GetDevDataMenuItem.Name = "GetDevDataMenuItem";
			this.GetDevDataMenuItem.Size = new System.Drawing.Size(224, 22);
			this.GetDevDataMenuItem.Text = "Podgląd danych źródłowych";
			this.GetDevDataMenuItem.Click += new System.EventHandler(this.OnGetDevDataClick);
			// 
			// RefreshTimer
			// 
			this.RefreshTimer.Interval = 1000;
			this.RefreshTimer.Tick += new System.EventHandler(this.RefreshTimer_Tick);
			// 
			// DevToolStrip
			// 
			this.DevToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSB_Refresh,
            this.toolStripSeparator1,
			this.TSCB_FilterDatabase,
			this.LFilter,
			this.TBoxFilter,
			this.toolStripLabel1,
			this.CBoxDevTypes});
			this.DevToolStrip.Location = new System.Drawing.Point(0, 0);
			this.DevToolStrip.Name = "DevToolStrip";
			this.DevToolStrip.Size = new System.Drawing.Size(818, 25);
			this.DevToolStrip.TabIndex = 6;
			// 
			// TSB_Refresh
			// 
			this.TSB_Refresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.TSB_Refresh.Image = ((System.Drawing.Image)(resources.GetObject("TSB_Refresh.Image")));
			this.TSB_Refresh.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.TSB_Refresh.Name = "TSB_Refresh";
			this.TSB_Refresh.Size = new System.Drawing.Size(23, 22);
			this.TSB_Refresh.ToolTipText = "Odśwież listę";
			this.TSB_Refresh.Click += new System.EventHandler(this.TSB_Refresh_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// TSCB_FilterDatabase
			// 
			this.TSCB_FilterDatabase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.TSCB_FilterDatabase.Name = "TSCB_FilterDatabase";
			this.TSCB_FilterDatabase.Size = new System.Drawing.Size(130, 25);
			this.TSCB_FilterDatabase.SelectedIndexChanged += new System.EventHandler(this.TSCB_FilterDatabase_SelectedIndexChanged);
			// 
			// LFilter
			// 
			this.LFilter.AutoSize = false;
			this.LFilter.Name = "LFilter";
			this.LFilter.Size = new System.Drawing.Size(50, 22);
			this.LFilter.Text = "Filtr:";
			this.LFilter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TBoxFilter
			// 
			this.TBoxFilter.MaxLength = 50;
			this.TBoxFilter.Name = "TBoxFilter";
			this.TBoxFilter.Size = new System.Drawing.Size(120, 25);
			this.TBoxFilter.TextChanged += new System.EventHandler(this.OnFilterTextChanged);
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.AutoSize = false;
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new System.Drawing.Size(40, 22);
			this.toolStripLabel1.Text = "Typ:";
			this.toolStripLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CBoxDevTypes
			// 
			this.CBoxDevTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxDevTypes.Name = "CBoxDevTypes";
			this.CBoxDevTypes.Size = new System.Drawing.Size(121, 25);
			this.CBoxDevTypes.SelectedIndexChanged += new System.EventHandler(this.OnFilterDevTypeChange);
			// 
			// CopySNMenuItem
			// 
			this.CopySNMenuItem.Name = "CopySNMenuItem";
			this.CopySNMenuItem.Size = new System.Drawing.Size(224, 22);
			this.CopySNMenuItem.Text = "Kopiuj numer seryjny";
			this.CopySNMenuItem.Click += new System.EventHandler(this.OnCopySNClick);
			// 
			// FRMDevicesInfoContent
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(818, 382);
			this.Controls.Add(this.DeviceTable);
			this.Controls.Add(this.DevToolStrip);
			this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.HideOnClose = true;
			this.Name = "FRMDevicesInfoContent";
			this.Text = "FRMDevicesInfoContent";
			((System.ComponentModel.ISupportInitialize)(this.DeviceTable)).EndInit();
			this.TableMenu.ResumeLayout(false);
			this.DevToolStrip.ResumeLayout(false);
			this.DevToolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion

		private XPTable.Models.TableModel TableModel1;
		private XPTable.Models.Table DeviceTable;
		private XPTable.Models.ColumnModel ColumnModel1;
		private System.Windows.Forms.Timer RefreshTimer;
		private XPTable.Models.TextColumn TC1;
		private XPTable.Models.ImageColumn IC2;
		private XPTable.Models.TextColumn TC3;
		private XPTable.Models.TextColumn TC4;
		private XPTable.Models.TextColumn TC5;
		private XPTable.Models.TextColumn TC6;
		private XPTable.Models.TextColumn TC7;
		private XPTable.Models.TextColumn TC8;
		private XPTable.Models.TextColumn TC9;
		private XPTable.Models.TextColumn TC10;
		private XPTable.Models.TextColumn TC11;
		private XPTable.Models.TextColumn TC12;
		private XPTable.Models.TextColumn TC13;
		private XPTable.Models.TextColumn TC14;
		private XPTable.Models.TextColumn TC15;
		private XPTable.Models.ImageColumn IC16;
		private XPTable.Models.TextColumn TC17;
		private System.Windows.Forms.ToolStrip DevToolStrip;
		private System.Windows.Forms.ToolStripComboBox TSCB_FilterDatabase;
		private System.Windows.Forms.ToolStripButton TSB_Refresh;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ContextMenuStrip TableMenu;
		private System.Windows.Forms.ToolStripMenuItem DataSendMenuItem;
		private System.Windows.Forms.ToolStripMenuItem CopyErrMsgMenuItem;
		private System.Windows.Forms.ToolStripMenuItem GetDevDataMenuItem;
		private System.Windows.Forms.ToolStripLabel LFilter;
		private System.Windows.Forms.ToolStripTextBox TBoxFilter;
		private XPTable.Models.TextColumn TC18;
		private System.Windows.Forms.ToolStripLabel toolStripLabel1;
		private System.Windows.Forms.ToolStripComboBox CBoxDevTypes;
		private System.Windows.Forms.ToolStripMenuItem CopySNMenuItem;
    }
}
