namespace Torlafen.Alarms
{
    partial class ComplexCanv
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.BtnAdd = new DevComponents.DotNetBar.ButtonX();
            this.BItemAnalog = new DevComponents.DotNetBar.ButtonItem();
            this.BItemBinary = new DevComponents.DotNetBar.ButtonItem();
            this.BItemLocation = new DevComponents.DotNetBar.ButtonItem();
            this.BItemRFID = new DevComponents.DotNetBar.ButtonItem();
            this.BtnMod = new DevComponents.DotNetBar.ButtonX();
            this.BtnDel = new DevComponents.DotNetBar.ButtonX();
            this.GroupIcoList = new System.Windows.Forms.ImageList(this.components);
            this.BrwsTable = new Torlafen.CommonComp.BrwsTable(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.BrwsTable)).BeginInit();
            this.SuspendLayout();
            // 
            // BtnAdd
            // 
            this.BtnAdd.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnAdd.AutoExpandOnClick = true;
            this.BtnAdd.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.BtnAdd.Location = new System.Drawing.Point(390, 3);
            this.BtnAdd.Name = "BtnAdd";
            this.BtnAdd.Size = new System.Drawing.Size(43, 26);
            this.BtnAdd.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnAdd.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BItemAnalog,
            this.BItemBinary,
            this.BItemLocation,
            this.BItemRFID});
            this.BtnAdd.TabIndex = 5;
            // 
            // BItemAnalog
            // 
            this.BItemAnalog.GlobalItem = false;
            this.BItemAnalog.Image = global::Torlafen.Alarms.Properties.Resources.AnalogAlarm;
            this.BItemAnalog.Name = "BItemAnalog";
            this.BItemAnalog.Tag = "0";
            this.BItemAnalog.Text = "Analogowy";
            this.BItemAnalog.Click += new System.EventHandler(this.OnBtnAddClick);
            // 
            // BItemBinary
            // 
            this.BItemBinary.GlobalItem = false;
            this.BItemBinary.Image = global::Torlafen.Alarms.Properties.Resources.BinaryAlarm;
            this.BItemBinary.Name = "BItemBinary";
            this.BItemBinary.Tag = "1";
            this.BItemBinary.Text = "Binarny";
            this.BItemBinary.Click += new System.EventHandler(this.OnBtnAddClick);
            // 
            // BItemLocation
            // 
            this.BItemLocation.GlobalItem = false;
            this.BItemLocation.Name = "BItemLocation";
            this.BItemLocation.Text = "Obszar";
            this.BItemLocation.Click += new System.EventHandler(this.OnBtnAddClick);
            // 
            // BItemRFID
            // 
            this.BItemRFID.GlobalItem = false;
            this.BItemRFID.Name = "BItemRFID";
            this.BItemRFID.Text = "Identyfikacja kierowcy";
            this.BItemRFID.Click += new System.EventHandler(this.OnBtnAddClick);
            // 
            // BtnMod
            // 
            this.BtnMod.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnMod.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnMod.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.BtnMod.Location = new System.Drawing.Point(390, 35);
            this.BtnMod.Name = "BtnMod";
            this.BtnMod.Size = new System.Drawing.Size(43, 26);
            this.BtnMod.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnMod.TabIndex = 6;
            this.BtnMod.Click += new System.EventHandler(this.OnBtnModClick);
            // 
            // BtnDel
            // 
            this.BtnDel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnDel.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.BtnDel.Location = new System.Drawing.Point(390, 67);
            this.BtnDel.Name = "BtnDel";
            this.BtnDel.Size = new System.Drawing.Size(43, 26);
            this.BtnDel.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnDel.TabIndex = 7;
            this.BtnDel.Click += new System.EventHandler(this.OnBtnDelClick);
            // 
            // GroupIcoList
            // 
            this.GroupIcoList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.GroupIcoList.ImageSize = new System.Drawing.Size(16, 16);
            this.GroupIcoList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // BrwsTable
            // 
            this.BrwsTable.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
            this.BrwsTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.BrwsTable.FullRowSelect = true;
            this.BrwsTable.GridLines = XPTable.Models.GridLines.Both;
            this.BrwsTable.Location = new System.Drawing.Point(3, 3);
            this.BrwsTable.Name = "BrwsTable";
            this.BrwsTable.NoItemsText = "";
            this.BrwsTable.Size = new System.Drawing.Size(381, 163);
            this.BrwsTable.SortedColumnBackColor = System.Drawing.Color.Transparent;
            this.BrwsTable.TabIndex = 4;
            this.BrwsTable.Text = "brwsTable1";
            // 
            // ComplexCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.BtnDel);
            this.Controls.Add(this.BtnMod);
            this.Controls.Add(this.BtnAdd);
            this.Controls.Add(this.BrwsTable);
            this.Name = "ComplexCanv";
            this.Size = new System.Drawing.Size(441, 169);
            ((System.ComponentModel.ISupportInitialize)(this.BrwsTable)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Torlafen.CommonComp.BrwsTable BrwsTable;
        private DevComponents.DotNetBar.ButtonX BtnAdd;
        private DevComponents.DotNetBar.ButtonItem BItemAnalog;
        private DevComponents.DotNetBar.ButtonItem BItemBinary;
        private DevComponents.DotNetBar.ButtonX BtnMod;
        private DevComponents.DotNetBar.ButtonX BtnDel;
        private System.Windows.Forms.ImageList GroupIcoList;
        private DevComponents.DotNetBar.ButtonItem BItemLocation;
        private DevComponents.DotNetBar.ButtonItem BItemRFID;
    }
}
