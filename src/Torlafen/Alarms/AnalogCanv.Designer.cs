namespace Torlafen.Alarms
{
    partial class AnalogCanv
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.NPeriodCount = new System.Windows.Forms.NumericUpDown();
            this.LabelPeriod = new System.Windows.Forms.Label();
            this.CBoxParams = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.TBoxMaximum = new System.Windows.Forms.TextBox();
            this.TBoxMinimum = new System.Windows.Forms.TextBox();
            this.ChBoxMinimum = new System.Windows.Forms.CheckBox();
            this.ChBoxMaximum = new System.Windows.Forms.CheckBox();
            this.LabelParams = new System.Windows.Forms.Label();
            this.ChBoxAllParamTypes = new System.Windows.Forms.CheckBox();
            this.LabelParamSubtype = new System.Windows.Forms.Label();
            this.CBoxParamSubtype = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.ToolTips = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.NPeriodCount)).BeginInit();
            this.SuspendLayout();
            // 
            // NPeriodCount
            // 
            this.NPeriodCount.Location = new System.Drawing.Point(21, 205);
            this.NPeriodCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.NPeriodCount.Name = "NPeriodCount";
            this.NPeriodCount.Size = new System.Drawing.Size(78, 20);
            this.NPeriodCount.TabIndex = 3;
            this.NPeriodCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.NPeriodCount.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // LabelPeriod
            // 
            this.LabelPeriod.AutoSize = true;
            this.LabelPeriod.Location = new System.Drawing.Point(18, 189);
            this.LabelPeriod.Name = "LabelPeriod";
            this.LabelPeriod.Size = new System.Drawing.Size(35, 13);
            this.LabelPeriod.TabIndex = 2;
            this.LabelPeriod.Text = "label1";
            // 
            // CBoxParams
            // 
            this.CBoxParams.DisplayMember = "Text";
            this.CBoxParams.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CBoxParams.DropDownHeight = 150;
            this.CBoxParams.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxParams.FormattingEnabled = true;
            this.CBoxParams.IntegralHeight = false;
            this.CBoxParams.ItemHeight = 14;
            this.CBoxParams.Location = new System.Drawing.Point(21, 38);
            this.CBoxParams.MaxDropDownItems = 25;
            this.CBoxParams.Name = "CBoxParams";
            this.CBoxParams.Size = new System.Drawing.Size(194, 20);
            this.CBoxParams.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.CBoxParams.TabIndex = 5;
            this.CBoxParams.SelectedIndexChanged += new System.EventHandler(this.OnParamChanged);
            // 
            // TBoxMaximum
            // 
            this.TBoxMaximum.Location = new System.Drawing.Point(21, 166);
            this.TBoxMaximum.Name = "TBoxMaximum";
            this.TBoxMaximum.Size = new System.Drawing.Size(78, 20);
            this.TBoxMaximum.TabIndex = 11;
            this.TBoxMaximum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TBoxMinimum
            // 
            this.TBoxMinimum.Location = new System.Drawing.Point(21, 122);
            this.TBoxMinimum.Name = "TBoxMinimum";
            this.TBoxMinimum.Size = new System.Drawing.Size(78, 20);
            this.TBoxMinimum.TabIndex = 12;
            this.TBoxMinimum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ChBoxMinimum
            // 
            this.ChBoxMinimum.AutoSize = true;
            this.ChBoxMinimum.Location = new System.Drawing.Point(21, 104);
            this.ChBoxMinimum.Name = "ChBoxMinimum";
            this.ChBoxMinimum.Size = new System.Drawing.Size(80, 17);
            this.ChBoxMinimum.TabIndex = 13;
            this.ChBoxMinimum.Text = "checkBox1";
            this.ChBoxMinimum.UseVisualStyleBackColor = true;
            // 
            // ChBoxMaximum
            // 
            this.ChBoxMaximum.AutoSize = true;
            this.ChBoxMaximum.Location = new System.Drawing.Point(21, 148);
            this.ChBoxMaximum.Name = "ChBoxMaximum";
            this.ChBoxMaximum.Size = new System.Drawing.Size(80, 17);
            this.ChBoxMaximum.TabIndex = 14;
            this.ChBoxMaximum.Text = "checkBox2";
            this.ChBoxMaximum.UseVisualStyleBackColor = true;
            // 
            // LabelParams
            // 
            this.LabelParams.AutoSize = true;
            this.LabelParams.Location = new System.Drawing.Point(18, 22);
            this.LabelParams.Name = "LabelParams";
            this.LabelParams.Size = new System.Drawing.Size(35, 13);
            this.LabelParams.TabIndex = 15;
            this.LabelParams.Text = "label1";
            // 
            // ChBoxAllParamTypes
            // 
            this.ChBoxAllParamTypes.AutoSize = true;
            this.ChBoxAllParamTypes.Location = new System.Drawing.Point(221, 40);
            this.ChBoxAllParamTypes.Name = "ChBoxAllParamTypes";
            this.ChBoxAllParamTypes.Size = new System.Drawing.Size(80, 17);
            this.ChBoxAllParamTypes.TabIndex = 16;
            this.ChBoxAllParamTypes.Text = "checkBox1";
            this.ChBoxAllParamTypes.UseVisualStyleBackColor = true;
            this.ChBoxAllParamTypes.CheckedChanged += new System.EventHandler(this.OnAllParamsCheckChange);
            // 
            // LabelParamSubtype
            // 
            this.LabelParamSubtype.AutoSize = true;
            this.LabelParamSubtype.Location = new System.Drawing.Point(18, 62);
            this.LabelParamSubtype.Name = "LabelParamSubtype";
            this.LabelParamSubtype.Size = new System.Drawing.Size(35, 13);
            this.LabelParamSubtype.TabIndex = 23;
            this.LabelParamSubtype.Text = "label1";
            // 
            // CBoxParamSubtype
            // 
            this.CBoxParamSubtype.DisplayMember = "Text";
            this.CBoxParamSubtype.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CBoxParamSubtype.DropDownHeight = 150;
            this.CBoxParamSubtype.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxParamSubtype.FormattingEnabled = true;
            this.CBoxParamSubtype.IntegralHeight = false;
            this.CBoxParamSubtype.ItemHeight = 14;
            this.CBoxParamSubtype.Location = new System.Drawing.Point(21, 78);
            this.CBoxParamSubtype.MaxDropDownItems = 25;
            this.CBoxParamSubtype.Name = "CBoxParamSubtype";
            this.CBoxParamSubtype.Size = new System.Drawing.Size(194, 20);
            this.CBoxParamSubtype.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.CBoxParamSubtype.TabIndex = 22;
            // 
            // ToolTips
            // 
            this.ToolTips.ToolTipTitle = "Typy parametrów";
            // 
            // AnalogCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LabelParamSubtype);
            this.Controls.Add(this.CBoxParamSubtype);
            this.Controls.Add(this.ChBoxAllParamTypes);
            this.Controls.Add(this.LabelParams);
            this.Controls.Add(this.ChBoxMaximum);
            this.Controls.Add(this.ChBoxMinimum);
            this.Controls.Add(this.TBoxMinimum);
            this.Controls.Add(this.TBoxMaximum);
            this.Controls.Add(this.CBoxParams);
            this.Controls.Add(this.NPeriodCount);
            this.Controls.Add(this.LabelPeriod);
            this.Name = "AnalogCanv";
            this.Size = new System.Drawing.Size(386, 239);
            ((System.ComponentModel.ISupportInitialize)(this.NPeriodCount)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.NumericUpDown NPeriodCount;
        private System.Windows.Forms.Label LabelPeriod;
        private DevComponents.DotNetBar.Controls.ComboBoxEx CBoxParams;
        private System.Windows.Forms.TextBox TBoxMaximum;
        private System.Windows.Forms.TextBox TBoxMinimum;
        private System.Windows.Forms.CheckBox ChBoxMinimum;
        private System.Windows.Forms.CheckBox ChBoxMaximum;
        private System.Windows.Forms.Label LabelParams;
        private System.Windows.Forms.CheckBox ChBoxAllParamTypes;
        private System.Windows.Forms.Label LabelParamSubtype;
        private DevComponents.DotNetBar.Controls.ComboBoxEx CBoxParamSubtype;
        private System.Windows.Forms.ToolTip ToolTips;
    }
}
