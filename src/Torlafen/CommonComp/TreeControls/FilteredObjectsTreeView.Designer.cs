namespace Torlafen.CommonComp.TreeControls
{
    partial class FilteredObjectsTreeView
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
            this.Pnl_Filter = new DevComponents.DotNetBar.PanelEx();
            this.panel1 = new System.Windows.Forms.Panel();
            this.FilterTextBox = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.FilterButtonsPanel = new System.Windows.Forms.Panel();
            this.SwitchToObjectsFilterButton = new DevComponents.DotNetBar.ButtonX();
            this.SwitchToGroupsFilterButton = new DevComponents.DotNetBar.ButtonX();
            this.GroupedTreeControl = new Torlafen.CommonComp.TreeControls.GroupedObjectTreeView();
            this.CheckButtonsPanel = new System.Windows.Forms.Panel();
            this.CheckAllVisibles = new DevComponents.DotNetBar.ButtonX();
            this.UncheckAllVisibles = new DevComponents.DotNetBar.ButtonX();
            this.Pnl_Filter.SuspendLayout();
            this.panel1.SuspendLayout();
            this.FilterButtonsPanel.SuspendLayout();
            this.CheckButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // Pnl_Filter
            // 
            this.Pnl_Filter.CanvasColor = System.Drawing.SystemColors.Control;
            this.Pnl_Filter.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.Pnl_Filter.Controls.Add(this.panel1);
            this.Pnl_Filter.Controls.Add(this.FilterButtonsPanel);
            this.Pnl_Filter.Controls.Add(this.CheckButtonsPanel);
            this.Pnl_Filter.Dock = System.Windows.Forms.DockStyle.Top;
            this.Pnl_Filter.Location = new System.Drawing.Point(0, 0);
            this.Pnl_Filter.Name = "Pnl_Filter";
            this.Pnl_Filter.Size = new System.Drawing.Size(358, 27);
            this.Pnl_Filter.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.Pnl_Filter.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.Pnl_Filter.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.Pnl_Filter.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.Pnl_Filter.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.Pnl_Filter.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.Pnl_Filter.Style.GradientAngle = 90;
            this.Pnl_Filter.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.FilterTextBox);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(2);
            this.panel1.Size = new System.Drawing.Size(254, 27);
            this.panel1.TabIndex = 3;
            // 
            // FilterTextBox
            // 
            this.FilterTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // 
            // 
            this.FilterTextBox.Border.Class = "TextBoxBorder";
            this.FilterTextBox.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.FilterTextBox.Location = new System.Drawing.Point(3, 3);
            this.FilterTextBox.Name = "FilterTextBox";
            this.FilterTextBox.Size = new System.Drawing.Size(250, 20);
            this.FilterTextBox.TabIndex = 2;
            this.FilterTextBox.TextChanged += new System.EventHandler(this.FilterTextBox_TextChanged);
            // 
            // FilterButtonsPanel
            // 
            this.FilterButtonsPanel.Controls.Add(this.SwitchToObjectsFilterButton);
            this.FilterButtonsPanel.Controls.Add(this.SwitchToGroupsFilterButton);
            this.FilterButtonsPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.FilterButtonsPanel.Location = new System.Drawing.Point(254, 0);
            this.FilterButtonsPanel.Name = "FilterButtonsPanel";
            this.FilterButtonsPanel.Size = new System.Drawing.Size(52, 27);
            this.FilterButtonsPanel.TabIndex = 4;
            // 
            // SwitchToObjectsFilterButton
            // 
            this.SwitchToObjectsFilterButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.SwitchToObjectsFilterButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.SwitchToObjectsFilterButton.Checked = true;
            this.SwitchToObjectsFilterButton.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.SwitchToObjectsFilterButton.Location = new System.Drawing.Point(4, 3);
            this.SwitchToObjectsFilterButton.Name = "SwitchToObjectsFilterButton";
            this.SwitchToObjectsFilterButton.Size = new System.Drawing.Size(20, 20);
            this.SwitchToObjectsFilterButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.SwitchToObjectsFilterButton.TabIndex = 0;
            this.SwitchToObjectsFilterButton.Click += new System.EventHandler(this.SwitchToObjectsFilterButton_Click);
            // 
            // SwitchToGroupsFilterButton
            // 
            this.SwitchToGroupsFilterButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.SwitchToGroupsFilterButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.SwitchToGroupsFilterButton.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.SwitchToGroupsFilterButton.Location = new System.Drawing.Point(28, 3);
            this.SwitchToGroupsFilterButton.Name = "SwitchToGroupsFilterButton";
            this.SwitchToGroupsFilterButton.Size = new System.Drawing.Size(20, 20);
            this.SwitchToGroupsFilterButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.SwitchToGroupsFilterButton.TabIndex = 1;
            this.SwitchToGroupsFilterButton.Click += new System.EventHandler(this.SwitchToGroupsFilterButton_Click);
            // 
            // GroupedTreeControl
            // 
            this.GroupedTreeControl.DefaultChecked = true;
            this.GroupedTreeControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GroupedTreeControl.Location = new System.Drawing.Point(0, 27);
            this.GroupedTreeControl.Name = "GroupedTreeControl";
            this.GroupedTreeControl.ShowArchived = false;
            this.GroupedTreeControl.ShowArchivedLocalizedText = "ShowArchived";
            this.GroupedTreeControl.Size = new System.Drawing.Size(358, 401);
            this.GroupedTreeControl.TabIndex = 2;
            this.GroupedTreeControl.UserCanDisplayArchivedItems = true;
            // 
            // CheckButtonsPanel
            // 
            this.CheckButtonsPanel.Controls.Add(this.CheckAllVisibles);
            this.CheckButtonsPanel.Controls.Add(this.UncheckAllVisibles);
            this.CheckButtonsPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.CheckButtonsPanel.Location = new System.Drawing.Point(306, 0);
            this.CheckButtonsPanel.Name = "CheckButtonsPanel";
            this.CheckButtonsPanel.Size = new System.Drawing.Size(52, 27);
            this.CheckButtonsPanel.TabIndex = 5;
            this.CheckButtonsPanel.Visible = false;
            // 
            // CheckAllVisibles
            // 
            this.CheckAllVisibles.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.CheckAllVisibles.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.CheckAllVisibles.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.CheckAllVisibles.Location = new System.Drawing.Point(4, 3);
            this.CheckAllVisibles.Name = "CheckAllVisibles";
            this.CheckAllVisibles.Size = new System.Drawing.Size(20, 20);
            this.CheckAllVisibles.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.CheckAllVisibles.TabIndex = 0;
            this.CheckAllVisibles.Click += new System.EventHandler(this.CheckAllVisibles_Click);
            // 
            // UncheckAllVisibles
            // 
            this.UncheckAllVisibles.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.UncheckAllVisibles.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.UncheckAllVisibles.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.UncheckAllVisibles.Location = new System.Drawing.Point(28, 3);
            this.UncheckAllVisibles.Name = "UncheckAllVisibles";
            this.UncheckAllVisibles.Size = new System.Drawing.Size(20, 20);
            this.UncheckAllVisibles.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.UncheckAllVisibles.TabIndex = 1;
            this.UncheckAllVisibles.Click += new System.EventHandler(this.UncheckAllVisibles_Click);
            // 
            // FilteredObjectsTreeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.GroupedTreeControl);
            this.Controls.Add(this.Pnl_Filter);
            this.Name = "FilteredObjectsTreeView";
            this.Size = new System.Drawing.Size(358, 428);
            this.Pnl_Filter.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.FilterButtonsPanel.ResumeLayout(false);
            this.CheckButtonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion


        private DevComponents.DotNetBar.PanelEx Pnl_Filter;
        private DevComponents.DotNetBar.Controls.TextBoxX FilterTextBox;
        private DevComponents.DotNetBar.ButtonX SwitchToGroupsFilterButton;
        private DevComponents.DotNetBar.ButtonX SwitchToObjectsFilterButton;
        protected GroupedObjectTreeView GroupedTreeControl;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel FilterButtonsPanel;
        private System.Windows.Forms.Panel CheckButtonsPanel;
        private DevComponents.DotNetBar.ButtonX CheckAllVisibles;
        private DevComponents.DotNetBar.ButtonX UncheckAllVisibles;
    }
}
