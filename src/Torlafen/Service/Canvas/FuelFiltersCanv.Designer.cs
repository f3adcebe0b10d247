namespace Torlafen.Service.Canvas
{
    partial class FuelFiltersCanv
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.TBoxWorkFilterValue = new System.Windows.Forms.TextBox();
            this.TBoxVoltageFilterValue = new System.Windows.Forms.TextBox();
            this.TBoxMoveFilterValue = new System.Windows.Forms.TextBox();
            this.LabelWorkFilterUnit = new System.Windows.Forms.Label();
            this.LabelWorkFilter = new System.Windows.Forms.Label();
            this.LabelVoltageFilterUnit = new System.Windows.Forms.Label();
            this.LabelVoltageFilter = new System.Windows.Forms.Label();
            this.LabelMoveFilterUnit = new System.Windows.Forms.Label();
            this.LabelMoveFilter = new System.Windows.Forms.Label();
            this.CBoxMoveFilters = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.CBoxWorkFilters = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.CBoxPowerFilters = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.TBoxWorkTime = new System.Windows.Forms.TextBox();
            this.LabelWorkTime = new System.Windows.Forms.Label();
            this.LabelWorkTimeUnit = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // TBoxWorkFilterValue
            // 
            this.TBoxWorkFilterValue.BackColor = System.Drawing.SystemColors.Window;
            this.TBoxWorkFilterValue.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TBoxWorkFilterValue.Location = new System.Drawing.Point(307, 56);
            this.TBoxWorkFilterValue.MaxLength = 50;
            this.TBoxWorkFilterValue.MinimumSize = new System.Drawing.Size(50, 4);
            this.TBoxWorkFilterValue.Name = "TBoxWorkFilterValue";
            this.TBoxWorkFilterValue.Size = new System.Drawing.Size(82, 20);
            this.TBoxWorkFilterValue.TabIndex = 3;
            this.TBoxWorkFilterValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TBoxVoltageFilterValue
            // 
            this.TBoxVoltageFilterValue.BackColor = System.Drawing.SystemColors.Window;
            this.TBoxVoltageFilterValue.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TBoxVoltageFilterValue.Location = new System.Drawing.Point(307, 114);
            this.TBoxVoltageFilterValue.MaxLength = 50;
            this.TBoxVoltageFilterValue.MinimumSize = new System.Drawing.Size(50, 4);
            this.TBoxVoltageFilterValue.Name = "TBoxVoltageFilterValue";
            this.TBoxVoltageFilterValue.Size = new System.Drawing.Size(82, 20);
            this.TBoxVoltageFilterValue.TabIndex = 6;
            this.TBoxVoltageFilterValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TBoxMoveFilterValue
            // 
            this.TBoxMoveFilterValue.BackColor = System.Drawing.SystemColors.Window;
            this.TBoxMoveFilterValue.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TBoxMoveFilterValue.Location = new System.Drawing.Point(307, 26);
            this.TBoxMoveFilterValue.MaxLength = 50;
            this.TBoxMoveFilterValue.MinimumSize = new System.Drawing.Size(50, 4);
            this.TBoxMoveFilterValue.Name = "TBoxMoveFilterValue";
            this.TBoxMoveFilterValue.Size = new System.Drawing.Size(82, 20);
            this.TBoxMoveFilterValue.TabIndex = 1;
            this.TBoxMoveFilterValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LabelWorkFilterUnit
            // 
            this.LabelWorkFilterUnit.Location = new System.Drawing.Point(395, 54);
            this.LabelWorkFilterUnit.Name = "LabelWorkFilterUnit";
            this.LabelWorkFilterUnit.Size = new System.Drawing.Size(58, 23);
            this.LabelWorkFilterUnit.TabIndex = 224;
            this.LabelWorkFilterUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelWorkFilter
            // 
            this.LabelWorkFilter.Location = new System.Drawing.Point(12, 54);
            this.LabelWorkFilter.Name = "LabelWorkFilter";
            this.LabelWorkFilter.Size = new System.Drawing.Size(143, 23);
            this.LabelWorkFilter.TabIndex = 223;
            this.LabelWorkFilter.Text = "Filtr pracy";
            this.LabelWorkFilter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelVoltageFilterUnit
            // 
            this.LabelVoltageFilterUnit.Location = new System.Drawing.Point(395, 112);
            this.LabelVoltageFilterUnit.Name = "LabelVoltageFilterUnit";
            this.LabelVoltageFilterUnit.Size = new System.Drawing.Size(43, 23);
            this.LabelVoltageFilterUnit.TabIndex = 221;
            this.LabelVoltageFilterUnit.Text = "[V]";
            this.LabelVoltageFilterUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelVoltageFilter
            // 
            this.LabelVoltageFilter.Location = new System.Drawing.Point(12, 112);
            this.LabelVoltageFilter.Name = "LabelVoltageFilter";
            this.LabelVoltageFilter.Size = new System.Drawing.Size(143, 23);
            this.LabelVoltageFilter.TabIndex = 220;
            this.LabelVoltageFilter.Text = "Filtr zasilania";
            this.LabelVoltageFilter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelMoveFilterUnit
            // 
            this.LabelMoveFilterUnit.Location = new System.Drawing.Point(395, 24);
            this.LabelMoveFilterUnit.Name = "LabelMoveFilterUnit";
            this.LabelMoveFilterUnit.Size = new System.Drawing.Size(58, 23);
            this.LabelMoveFilterUnit.TabIndex = 218;
            this.LabelMoveFilterUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelMoveFilter
            // 
            this.LabelMoveFilter.Location = new System.Drawing.Point(12, 24);
            this.LabelMoveFilter.Name = "LabelMoveFilter";
            this.LabelMoveFilter.Size = new System.Drawing.Size(143, 23);
            this.LabelMoveFilter.TabIndex = 217;
            this.LabelMoveFilter.Text = "Filtr ruchu";
            this.LabelMoveFilter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CBoxMoveFilters
            // 
            this.CBoxMoveFilters.DisplayMember = "Text";
            this.CBoxMoveFilters.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CBoxMoveFilters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxMoveFilters.FormattingEnabled = true;
            this.CBoxMoveFilters.ItemHeight = 14;
            this.CBoxMoveFilters.Location = new System.Drawing.Point(161, 26);
            this.CBoxMoveFilters.Name = "CBoxMoveFilters";
            this.CBoxMoveFilters.Size = new System.Drawing.Size(140, 20);
            this.CBoxMoveFilters.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.CBoxMoveFilters.TabIndex = 0;
            this.CBoxMoveFilters.SelectedIndexChanged += new System.EventHandler(this.OnMoveFilterParamChange);
            // 
            // CBoxWorkFilters
            // 
            this.CBoxWorkFilters.DisplayMember = "Text";
            this.CBoxWorkFilters.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CBoxWorkFilters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxWorkFilters.FormattingEnabled = true;
            this.CBoxWorkFilters.ItemHeight = 14;
            this.CBoxWorkFilters.Location = new System.Drawing.Point(161, 56);
            this.CBoxWorkFilters.Name = "CBoxWorkFilters";
            this.CBoxWorkFilters.Size = new System.Drawing.Size(140, 20);
            this.CBoxWorkFilters.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.CBoxWorkFilters.TabIndex = 2;
            this.CBoxWorkFilters.SelectedIndexChanged += new System.EventHandler(this.OnWorkFilterParamChange);
            // 
            // CBoxPowerFilters
            // 
            this.CBoxPowerFilters.DisplayMember = "Text";
            this.CBoxPowerFilters.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CBoxPowerFilters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxPowerFilters.FormattingEnabled = true;
            this.CBoxPowerFilters.ItemHeight = 14;
            this.CBoxPowerFilters.Location = new System.Drawing.Point(161, 115);
            this.CBoxPowerFilters.Name = "CBoxPowerFilters";
            this.CBoxPowerFilters.Size = new System.Drawing.Size(140, 20);
            this.CBoxPowerFilters.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.CBoxPowerFilters.TabIndex = 5;
            this.CBoxPowerFilters.SelectedIndexChanged += new System.EventHandler(this.OnPowerFilterParamChange);
            // 
            // TBoxWorkTime
            // 
            this.TBoxWorkTime.BackColor = System.Drawing.SystemColors.Window;
            this.TBoxWorkTime.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TBoxWorkTime.Location = new System.Drawing.Point(161, 85);
            this.TBoxWorkTime.MaxLength = 50;
            this.TBoxWorkTime.MinimumSize = new System.Drawing.Size(50, 4);
            this.TBoxWorkTime.Name = "TBoxWorkTime";
            this.TBoxWorkTime.Size = new System.Drawing.Size(140, 20);
            this.TBoxWorkTime.TabIndex = 4;
            this.TBoxWorkTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LabelWorkTime
            // 
            this.LabelWorkTime.Location = new System.Drawing.Point(12, 83);
            this.LabelWorkTime.Name = "LabelWorkTime";
            this.LabelWorkTime.Size = new System.Drawing.Size(143, 23);
            this.LabelWorkTime.TabIndex = 226;
            this.LabelWorkTime.Text = "Próg filtra pracy";
            this.LabelWorkTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelWorkTimeUnit
            // 
            this.LabelWorkTimeUnit.Location = new System.Drawing.Point(307, 83);
            this.LabelWorkTimeUnit.Name = "LabelWorkTimeUnit";
            this.LabelWorkTimeUnit.Size = new System.Drawing.Size(43, 23);
            this.LabelWorkTimeUnit.TabIndex = 227;
            this.LabelWorkTimeUnit.Text = "[%]";
            this.LabelWorkTimeUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FuelFiltersCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LabelWorkTimeUnit);
            this.Controls.Add(this.LabelWorkTime);
            this.Controls.Add(this.TBoxWorkTime);
            this.Controls.Add(this.CBoxPowerFilters);
            this.Controls.Add(this.CBoxWorkFilters);
            this.Controls.Add(this.CBoxMoveFilters);
            this.Controls.Add(this.TBoxWorkFilterValue);
            this.Controls.Add(this.TBoxVoltageFilterValue);
            this.Controls.Add(this.TBoxMoveFilterValue);
            this.Controls.Add(this.LabelWorkFilterUnit);
            this.Controls.Add(this.LabelWorkFilter);
            this.Controls.Add(this.LabelVoltageFilterUnit);
            this.Controls.Add(this.LabelVoltageFilter);
            this.Controls.Add(this.LabelMoveFilterUnit);
            this.Controls.Add(this.LabelMoveFilter);
            this.Name = "FuelFiltersCanv";
            this.Size = new System.Drawing.Size(536, 165);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.TextBox TBoxWorkFilterValue;
        private System.Windows.Forms.TextBox TBoxVoltageFilterValue;
        private System.Windows.Forms.TextBox TBoxMoveFilterValue;
        private System.Windows.Forms.Label LabelWorkFilterUnit;
        private System.Windows.Forms.Label LabelWorkFilter;
        private System.Windows.Forms.Label LabelVoltageFilterUnit;
        private System.Windows.Forms.Label LabelVoltageFilter;
        private System.Windows.Forms.Label LabelMoveFilterUnit;
        private System.Windows.Forms.Label LabelMoveFilter;
        private DevComponents.DotNetBar.Controls.ComboBoxEx CBoxMoveFilters;
        private DevComponents.DotNetBar.Controls.ComboBoxEx CBoxWorkFilters;
        private DevComponents.DotNetBar.Controls.ComboBoxEx CBoxPowerFilters;
        private System.Windows.Forms.TextBox TBoxWorkTime;
        private System.Windows.Forms.Label LabelWorkTime;
        private System.Windows.Forms.Label LabelWorkTimeUnit;
    }
}
