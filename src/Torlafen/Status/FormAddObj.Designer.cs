namespace Torlafen.Status
{
    partial class FormAddObj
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ListViewObjects = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.MenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.PopMItemCheck = new System.Windows.Forms.ToolStripMenuItem();
            this.PopMItemUncheck = new System.Windows.Forms.ToolStripMenuItem();
            this.CBoxGroup = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.ListViewSelected = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.BtnRemOne = new DevComponents.DotNetBar.ButtonX();
            this.BtnAddAll = new DevComponents.DotNetBar.ButtonX();
            this.BtnRemAll = new DevComponents.DotNetBar.ButtonX();
            this.BtnAddOne = new DevComponents.DotNetBar.ButtonX();
            this.BtnGroups = new DevComponents.DotNetBar.ButtonX();
            this.saveCancelLogo1 = new Torlafen.CommonComp.SaveCancelLogo();
            this.BevelSelected = new Torlafen.Kernel.BevelLine();
            this.BLineObjects = new Torlafen.Kernel.BevelLine();
            this.CBTreeUnits = new Torlafen.CommonComp.ComboTreeUnits(this.components);
            this.MenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // ListViewObjects
            // 
            this.ListViewObjects.AllowDrop = true;
            this.ListViewObjects.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.ListViewObjects.Border.Class = "ListViewBorder";
            this.ListViewObjects.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ListViewObjects.Location = new System.Drawing.Point(12, 58);
            this.ListViewObjects.Name = "ListViewObjects";
            this.ListViewObjects.Size = new System.Drawing.Size(291, 375);
            this.ListViewObjects.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.ListViewObjects.TabIndex = 2;
            this.ListViewObjects.UseCompatibleStateImageBehavior = false;
            this.ListViewObjects.View = System.Windows.Forms.View.List;
            // 
            // MenuStrip
            // 
            this.MenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PopMItemCheck,
            this.PopMItemUncheck});
            this.MenuStrip.Name = "MenuStrip";
            this.MenuStrip.ShowImageMargin = false;
            this.MenuStrip.Size = new System.Drawing.Size(140, 48);
            // 
            // PopMItemCheck
            // 
            this.PopMItemCheck.Name = "PopMItemCheck";
            this.PopMItemCheck.Size = new System.Drawing.Size(139, 22);
            this.PopMItemCheck.Text = "Zaznacz wszystkie";
            this.PopMItemCheck.Click += new System.EventHandler(this.PopMItemCheck_Click);
            // 
            // PopMItemUncheck
            // 
            this.PopMItemUncheck.Name = "PopMItemUncheck";
            this.PopMItemUncheck.Size = new System.Drawing.Size(139, 22);
            this.PopMItemUncheck.Text = "Odznacz wszystkie";
            this.PopMItemUncheck.Click += new System.EventHandler(this.PopMItemUncheck_Click);
            // 
            // CBoxGroup
            // 
            this.CBoxGroup.DisplayMember = "Text";
            this.CBoxGroup.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CBoxGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxGroup.ItemHeight = 14;
            this.CBoxGroup.Location = new System.Drawing.Point(337, 32);
            this.CBoxGroup.MaxLength = 50;
            this.CBoxGroup.Name = "CBoxGroup";
            this.CBoxGroup.Size = new System.Drawing.Size(266, 20);
            this.CBoxGroup.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.CBoxGroup.TabIndex = 7;
            this.CBoxGroup.WatermarkFont = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.CBoxGroup.WatermarkText = "Brak grupy";
            this.CBoxGroup.SelectedIndexChanged += new System.EventHandler(this.CBoxGroup_SelectedIndexChanged);
            // 
            // ListViewSelected
            // 
            this.ListViewSelected.AllowDrop = true;
            this.ListViewSelected.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.ListViewSelected.Border.Class = "ListViewBorder";
            this.ListViewSelected.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ListViewSelected.ContextMenuStrip = this.MenuStrip;
            this.ListViewSelected.Location = new System.Drawing.Point(337, 58);
            this.ListViewSelected.Name = "ListViewSelected";
            this.ListViewSelected.Size = new System.Drawing.Size(291, 375);
            this.ListViewSelected.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.ListViewSelected.TabIndex = 13;
            this.ListViewSelected.UseCompatibleStateImageBehavior = false;
            this.ListViewSelected.View = System.Windows.Forms.View.List;
            // 
            // BtnRemOne
            // 
            this.BtnRemOne.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnRemOne.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.BtnRemOne.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BtnRemOne.Location = new System.Drawing.Point(309, 250);
            this.BtnRemOne.Name = "BtnRemOne";
            this.BtnRemOne.Size = new System.Drawing.Size(22, 22);
            this.BtnRemOne.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnRemOne.TabIndex = 6;
            this.BtnRemOne.Text = "<";
            this.BtnRemOne.Click += new System.EventHandler(this.BtnRemOne_Click);
            // 
            // BtnAddAll
            // 
            this.BtnAddAll.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnAddAll.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.BtnAddAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BtnAddAll.Location = new System.Drawing.Point(309, 194);
            this.BtnAddAll.Name = "BtnAddAll";
            this.BtnAddAll.Size = new System.Drawing.Size(22, 22);
            this.BtnAddAll.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnAddAll.TabIndex = 4;
            this.BtnAddAll.Text = ">>";
            this.BtnAddAll.Click += new System.EventHandler(this.BtnAddAll_Click);
            // 
            // BtnRemAll
            // 
            this.BtnRemAll.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnRemAll.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.BtnRemAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BtnRemAll.Location = new System.Drawing.Point(309, 222);
            this.BtnRemAll.Name = "BtnRemAll";
            this.BtnRemAll.Size = new System.Drawing.Size(22, 22);
            this.BtnRemAll.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnRemAll.TabIndex = 5;
            this.BtnRemAll.Text = "<<";
            this.BtnRemAll.Click += new System.EventHandler(this.BtnRemAll_Click);
            // 
            // BtnAddOne
            // 
            this.BtnAddOne.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnAddOne.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.BtnAddOne.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BtnAddOne.Location = new System.Drawing.Point(309, 166);
            this.BtnAddOne.Name = "BtnAddOne";
            this.BtnAddOne.Size = new System.Drawing.Size(22, 22);
            this.BtnAddOne.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnAddOne.TabIndex = 3;
            this.BtnAddOne.Text = ">";
            this.BtnAddOne.Click += new System.EventHandler(this.BtnAddOne_Click);
            // 
            // BtnGroups
            // 
            this.BtnGroups.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnGroups.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.BtnGroups.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BtnGroups.Location = new System.Drawing.Point(604, 32);
            this.BtnGroups.Name = "BtnGroups";
            this.BtnGroups.Size = new System.Drawing.Size(24, 20);
            this.BtnGroups.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnGroups.TabIndex = 12;
            this.BtnGroups.Text = "...";
            this.BtnGroups.Click += new System.EventHandler(this.BtnDelGroup_Click);
            // 
            // saveCancelLogo1
            // 
            this.saveCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.saveCancelLogo1.Location = new System.Drawing.Point(0, 439);
            this.saveCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.saveCancelLogo1.Name = "saveCancelLogo1";
            this.saveCancelLogo1.Size = new System.Drawing.Size(639, 48);
            this.saveCancelLogo1.TabIndex = 10024;
            // 
            // BevelSelected
            // 
            this.BevelSelected.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelSelected.Angle = 90;
            this.BevelSelected.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelSelected.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelSelected.Location = new System.Drawing.Point(337, 8);
            this.BevelSelected.Name = "BevelSelected";
            this.BevelSelected.Size = new System.Drawing.Size(291, 18);
            this.BevelSelected.TabIndex = 10023;
            this.BevelSelected.Text = "Wybrane obiekty";
            // 
            // BLineObjects
            // 
            this.BLineObjects.Angle = 90;
            this.BLineObjects.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineObjects.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineObjects.Location = new System.Drawing.Point(12, 8);
            this.BLineObjects.Name = "BLineObjects";
            this.BLineObjects.Size = new System.Drawing.Size(291, 18);
            this.BLineObjects.TabIndex = 10006;
            this.BLineObjects.Text = "Lista obiektów";
            // 
            // CBTreeUnits
            // 
            this.CBTreeUnits.BackColor = System.Drawing.SystemColors.Window;
            this.CBTreeUnits.BackgroundStyle.Class = "TextBoxBorder";
            this.CBTreeUnits.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.CBTreeUnits.ButtonDropDown.Visible = true;
            this.CBTreeUnits.ImageIndex = 0;
            this.CBTreeUnits.LicenseKey = "YOUR-LICENSE-KEY";
            this.CBTreeUnits.Location = new System.Drawing.Point(12, 32);
            this.CBTreeUnits.Name = "CBTreeUnits";
            this.CBTreeUnits.SelectedUnit = null;
            this.CBTreeUnits.SelectedUnitId = -1;
            this.CBTreeUnits.Size = new System.Drawing.Size(291, 20);
            this.CBTreeUnits.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.CBTreeUnits.TabIndex = 0;
            this.CBTreeUnits.WatermarkFont = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.CBTreeUnits.WatermarkText = " Jednostka organizacyjna";
            this.CBTreeUnits.SelectionChanged += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.CBTreeUnits_SelectionChanged);
            // 
            // FormAddObj
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(639, 487);
            this.Controls.Add(this.saveCancelLogo1);
            this.Controls.Add(this.BtnAddOne);
            this.Controls.Add(this.BtnGroups);
            this.Controls.Add(this.BevelSelected);
            this.Controls.Add(this.BtnRemAll);
            this.Controls.Add(this.BtnAddAll);
            this.Controls.Add(this.BtnRemOne);
            this.Controls.Add(this.ListViewSelected);
            this.Controls.Add(this.BLineObjects);
            this.Controls.Add(this.CBoxGroup);
            this.Controls.Add(this.ListViewObjects);
            this.Controls.Add(this.CBTreeUnits);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAddObj";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = " ";
            this.MenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Torlafen.CommonComp.ComboTreeUnits CBTreeUnits;
        private DevComponents.DotNetBar.Controls.ListViewEx ListViewObjects;
        private Torlafen.Kernel.BevelLine BLineObjects;
        private System.Windows.Forms.ContextMenuStrip MenuStrip;
        private System.Windows.Forms.ToolStripMenuItem PopMItemCheck;
        private System.Windows.Forms.ToolStripMenuItem PopMItemUncheck;
        private DevComponents.DotNetBar.Controls.ComboBoxEx CBoxGroup;
        private DevComponents.DotNetBar.Controls.ListViewEx ListViewSelected;
        private DevComponents.DotNetBar.ButtonX BtnRemOne;
        private DevComponents.DotNetBar.ButtonX BtnAddAll;
        private DevComponents.DotNetBar.ButtonX BtnRemAll;
        private DevComponents.DotNetBar.ButtonX BtnAddOne;
        private Torlafen.Kernel.BevelLine BevelSelected;
        private DevComponents.DotNetBar.ButtonX BtnGroups;
        private Torlafen.CommonComp.SaveCancelLogo saveCancelLogo1;
    }
}
