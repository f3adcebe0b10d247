namespace Torlafen.Alarms
{
    partial class FTaskTypes
    {
        /// <summary>
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Wyczyœæ wszystkie u¿ywane zasoby.
        /// </summary>
        /// <param name="disposing">prawda, je¿eli zarz¹dzane zasoby powinny zostaæ zlikwidowane; w przeciwnym wypadku, fa³sz.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod generowany przez Projektanta formularzy Windows

        /// <summary>
        /// Metoda wymagana do obs³ugi projektanta — nie nale¿y modyfikowaæ
        /// jej zawartoœci w edytorze kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
            this.BLineProp = new Torlafen.Kernel.BevelLine();
            this.BLineTaskTypes = new Torlafen.Kernel.BevelLine();
            this.BtnDel = new DevComponents.DotNetBar.ButtonX();
            this.BtnSave = new DevComponents.DotNetBar.ButtonX();
            this.PropertyGrid = new DevComponents.DotNetBar.AdvPropertyGrid();
            this.BrwsTable = new Torlafen.CommonComp.BrwsTable(this.components);
            this.BtnAdd = new DevComponents.DotNetBar.ButtonX();
            this.GroupIcoList = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.PropertyGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BrwsTable)).BeginInit();
            this.SuspendLayout();
            // 
            // okCancelLogo1
            // 
            this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.okCancelLogo1.Location = new System.Drawing.Point(0, 437);
            this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new System.Drawing.Size(673, 48);
            this.okCancelLogo1.TabIndex = 2;
            this.okCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.okCancelLogo1_ClickOk);
            // 
            // BLineProp
            // 
            this.BLineProp.Angle = 90;
            this.BLineProp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineProp.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineProp.Location = new System.Drawing.Point(12, 254);
            this.BLineProp.Name = "BLineProp";
            this.BLineProp.Size = new System.Drawing.Size(520, 22);
            this.BLineProp.TabIndex = 14;
            this.BLineProp.Text = "Właściwości typu";
            // 
            // BLineTaskTypes
            // 
            this.BLineTaskTypes.Angle = 90;
            this.BLineTaskTypes.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineTaskTypes.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineTaskTypes.Location = new System.Drawing.Point(12, 1);
            this.BLineTaskTypes.Name = "BLineTaskTypes";
            this.BLineTaskTypes.Size = new System.Drawing.Size(717, 22);
            this.BLineTaskTypes.TabIndex = 13;
            this.BLineTaskTypes.Text = "Lista typów alarmów";
            // 
            // BtnDel
            // 
            this.BtnDel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnDel.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.BtnDel.Location = new System.Drawing.Point(548, 315);
            this.BtnDel.Name = "BtnDel";
            this.BtnDel.Size = new System.Drawing.Size(117, 23);
            this.BtnDel.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnDel.TabIndex = 12;
            this.BtnDel.Text = "Usuń typ zadania";
            this.BtnDel.Click += new System.EventHandler(this.BtnDel_Click);
            // 
            // BtnSave
            // 
            this.BtnSave.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnSave.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.BtnSave.Location = new System.Drawing.Point(548, 286);
            this.BtnSave.Name = "BtnSave";
            this.BtnSave.Size = new System.Drawing.Size(117, 23);
            this.BtnSave.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnSave.TabIndex = 11;
            this.BtnSave.Text = "Zapisz zmiany";
            this.BtnSave.Click += new System.EventHandler(this.BtnSave_Click);
            // 
            // PropertyGrid
            // 
            this.PropertyGrid.GridLinesColor = System.Drawing.Color.LightGray;
            this.PropertyGrid.HelpType = DevComponents.DotNetBar.ePropertyGridHelpType.Description;
            this.PropertyGrid.Location = new System.Drawing.Point(12, 277);
            this.PropertyGrid.Name = "PropertyGrid";
            this.PropertyGrid.SearchBoxVisible = false;
            this.PropertyGrid.Size = new System.Drawing.Size(520, 148);
            this.PropertyGrid.TabIndex = 10;
            this.PropertyGrid.Text = "advPropertyGrid1";
            this.PropertyGrid.ToolbarVisible = false;
            this.PropertyGrid.PropertyValueChanged += new System.ComponentModel.PropertyChangedEventHandler(this.PropertyGrid_PropertyValueChanged);
            // 
            // BrwsTable
            // 
            this.BrwsTable.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
            this.BrwsTable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BrwsTable.FullRowSelect = true;
            this.BrwsTable.GridLines = XPTable.Models.GridLines.Both;
            this.BrwsTable.Location = new System.Drawing.Point(12, 25);
            this.BrwsTable.Name = "BrwsTable";
            this.BrwsTable.NoItemsText = "";
            this.BrwsTable.Size = new System.Drawing.Size(652, 223);
            this.BrwsTable.SortedColumnBackColor = System.Drawing.Color.Transparent;
            this.BrwsTable.TabIndex = 9;
            this.BrwsTable.Text = "brwsTable1";
            this.BrwsTable.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.BrwsTable_SelectionChanged);
            // 
            // BtnAdd
            // 
            this.BtnAdd.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnAdd.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.BtnAdd.Location = new System.Drawing.Point(548, 257);
            this.BtnAdd.Name = "BtnAdd";
            this.BtnAdd.Size = new System.Drawing.Size(117, 23);
            this.BtnAdd.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnAdd.TabIndex = 15;
            this.BtnAdd.Text = "Nowy typ zadania";
            this.BtnAdd.Click += new System.EventHandler(this.BtnAdd_Click);
            // 
            // GroupIcoList
            // 
            this.GroupIcoList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.GroupIcoList.ImageSize = new System.Drawing.Size(16, 16);
            this.GroupIcoList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // FTaskTypes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(673, 485);
            this.Controls.Add(this.BtnAdd);
            this.Controls.Add(this.BLineProp);
            this.Controls.Add(this.BLineTaskTypes);
            this.Controls.Add(this.BtnDel);
            this.Controls.Add(this.BtnSave);
            this.Controls.Add(this.PropertyGrid);
            this.Controls.Add(this.BrwsTable);
            this.Controls.Add(this.okCancelLogo1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FTaskTypes";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FTaskTypes";
            ((System.ComponentModel.ISupportInitialize)(this.PropertyGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BrwsTable)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Torlafen.CommonComp.OkCancelLogo okCancelLogo1;
        private Torlafen.Kernel.BevelLine BLineProp;
        private Torlafen.Kernel.BevelLine BLineTaskTypes;
        private DevComponents.DotNetBar.ButtonX BtnDel;
        private DevComponents.DotNetBar.ButtonX BtnSave;
        private DevComponents.DotNetBar.AdvPropertyGrid PropertyGrid;
        private Torlafen.CommonComp.BrwsTable BrwsTable;
        private DevComponents.DotNetBar.ButtonX BtnAdd;
        private System.Windows.Forms.ImageList GroupIcoList;
    }
}
