namespace Torlafen.CardFiles
{
    partial class FindSpecial
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.CBox_Columns = new System.Windows.Forms.ComboBox();
            this.TBox_Find = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.SuspendLayout();
            // 
            // CBox_Columns
            // 
            this.CBox_Columns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CBox_Columns.DropDownHeight = 500;
            this.CBox_Columns.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBox_Columns.DropDownWidth = 300;
            this.CBox_Columns.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CBox_Columns.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.CBox_Columns.FormattingEnabled = true;
            this.CBox_Columns.IntegralHeight = false;
            this.CBox_Columns.ItemHeight = 16;
            this.CBox_Columns.Location = new System.Drawing.Point(0, 0);
            this.CBox_Columns.MaxDropDownItems = 100;
            this.CBox_Columns.Name = "CBox_Columns";
            this.CBox_Columns.Size = new System.Drawing.Size(172, 24);
            this.CBox_Columns.TabIndex = 0;
            // 
            // TBox_Find
            // 
            this.TBox_Find.Border.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.TBox_Find.Border.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.TBox_Find.Border.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.TBox_Find.Border.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.TBox_Find.Border.Class = "TextBoxBorder";
            this.TBox_Find.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.TBox_Find.ButtonCustom.Visible = true;
            this.TBox_Find.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TBox_Find.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TBox_Find.Location = new System.Drawing.Point(0, 0);
            this.TBox_Find.Name = "TBox_Find";
            this.TBox_Find.Size = new System.Drawing.Size(172, 20);
            this.TBox_Find.TabIndex = 1;
            this.TBox_Find.WatermarkBehavior = DevComponents.DotNetBar.eWatermarkBehavior.HideNonEmpty;
            this.TBox_Find.WatermarkText = "Szukaj ...";
            // 
            // FindSpecial
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TBox_Find);
            this.Controls.Add(this.CBox_Columns);
            this.Name = "FindSpecial";
            this.Size = new System.Drawing.Size(172, 27);
            this.ResumeLayout(false);
        }

        public System.Windows.Forms.ComboBox CBox_Columns;
        public DevComponents.DotNetBar.Controls.TextBoxX TBox_Find;
    }
}
