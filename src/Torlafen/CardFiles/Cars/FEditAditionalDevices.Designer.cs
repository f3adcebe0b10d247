namespace Torlafen.CardFiles.Cars
{
    partial class FEditAditionalDevices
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.SaveCancel = new Torlafen.CommonComp.SaveCancelLogo();
            this.GridX = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.ColSt = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColNa = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColVal = new DevComponents.DotNetBar.Controls.DataGridViewDoubleInputColumn();
            this.ColAggregateValue = new System.Windows.Forms.DataGridViewComboBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.GridX)).BeginInit();
            this.SuspendLayout();
            // 
            // SaveCancel
            // 
            this.SaveCancel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.SaveCancel.Location = new System.Drawing.Point(0, 516);
            this.SaveCancel.Margin = new System.Windows.Forms.Padding(4);
            this.SaveCancel.Name = "SaveCancel";
            this.SaveCancel.Size = new System.Drawing.Size(782, 65);
            this.SaveCancel.TabIndex = 3;
            this.SaveCancel.ClickSave += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.SaveCancel_ClickSave);
            // 
            // GridX
            // 
            this.GridX.AllowUserToAddRows = false;
            this.GridX.AllowUserToDeleteRows = false;
            this.GridX.AllowUserToResizeRows = false;
            this.GridX.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.GridX.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GridX.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColSt,
            this.ColNa,
            this.ColVal,
            this.ColAggregateValue});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.GridX.DefaultCellStyle = dataGridViewCellStyle1;
            this.GridX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridX.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(132)))), ((int)(((byte)(132)))));
            this.GridX.Location = new System.Drawing.Point(0, 0);
            this.GridX.Name = "GridX";
            this.GridX.RowHeadersVisible = false;
            this.GridX.RowTemplate.Height = 24;
            this.GridX.ShowCellErrors = false;
            this.GridX.ShowCellToolTips = false;
            this.GridX.ShowEditingIcon = false;
            this.GridX.ShowRowErrors = false;
            this.GridX.Size = new System.Drawing.Size(782, 516);
            this.GridX.TabIndex = 4;
            this.GridX.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.GridX_DataError);
            // 
            // ColSt
            // 
            this.ColSt.FillWeight = 30F;
            this.ColSt.HeaderText = "Stan";
            this.ColSt.Name = "ColSt";
            this.ColSt.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // ColNa
            // 
            this.ColNa.FillWeight = 200F;
            this.ColNa.HeaderText = "Nazwa";
            this.ColNa.Name = "ColNa";
            this.ColNa.ReadOnly = true;
            // 
            // ColVal
            // 
            this.ColVal.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
            this.ColVal.BackgroundStyle.Class = "DataGridViewNumericBorder";
            this.ColVal.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ColVal.BackgroundStyle.TextColor = System.Drawing.SystemColors.ControlText;
            this.ColVal.FillWeight = 50F;
            this.ColVal.HeaderText = "Wartość";
            this.ColVal.Increment = 1D;
            this.ColVal.InputHorizontalAlignment = DevComponents.Editors.eHorizontalAlignment.Left;
            this.ColVal.Name = "ColVal";
            this.ColVal.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // ColAggregateValue
            // 
            this.ColAggregateValue.FillWeight = 200F;
            this.ColAggregateValue.HeaderText = "Wartość agregowana";
            this.ColAggregateValue.Name = "ColAggregateValue";
            // 
            // FEditAditionalDevices
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(782, 581);
            this.Controls.Add(this.GridX);
            this.Controls.Add(this.SaveCancel);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FEditAditionalDevices";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Urządzenia dodatkowe";
            ((System.ComponentModel.ISupportInitialize)(this.GridX)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Torlafen.CommonComp.SaveCancelLogo SaveCancel;
        private DevComponents.DotNetBar.Controls.DataGridViewX GridX;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColSt;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColNa;
        private DevComponents.DotNetBar.Controls.DataGridViewDoubleInputColumn ColVal;
        private System.Windows.Forms.DataGridViewComboBoxColumn ColAggregateValue;
    }
}
