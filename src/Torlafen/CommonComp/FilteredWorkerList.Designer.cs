namespace Torlafen.CommonComp
{
    partial class FilteredWorkerList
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
            this.TBoxSearch = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.WorkerList = new Torlafen.CommonComp.WorkerList();
            ((System.ComponentModel.ISupportInitialize)(this.WorkerList)).BeginInit();
            this.SuspendLayout();
            // 
            // TBoxSearch
            // 
            this.TBoxSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxSearch.BackColor = System.Drawing.Color.White;
            this.TBoxSearch.Border.BackColor = System.Drawing.Color.White;
            this.TBoxSearch.Border.BackColor2 = System.Drawing.Color.White;
            this.TBoxSearch.Border.BorderBottomWidth = 1;
            this.TBoxSearch.Border.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.TBoxSearch.Border.BorderLeftWidth = 1;
            this.TBoxSearch.Border.BorderRightWidth = 1;
            this.TBoxSearch.Border.BorderTopWidth = 1;
            this.TBoxSearch.Border.Class = "TextBoxBorder";
            this.TBoxSearch.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.TBoxSearch.ButtonCustom.Visible = true;
            this.TBoxSearch.Location = new System.Drawing.Point(3, 3);
            this.TBoxSearch.MaxLength = 30;
            this.TBoxSearch.Name = "TBoxSearch";
            this.TBoxSearch.Size = new System.Drawing.Size(229, 20);
            this.TBoxSearch.TabIndex = 1;
            this.TBoxSearch.WatermarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.TBoxSearch.WatermarkText = "szukaj...";
            this.TBoxSearch.TextChanged += new System.EventHandler(this.TBoxSearch_TextChanged);
            // 
            // WorkerList
            // 
            this.WorkerList.AlternatingRowColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.WorkerList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WorkerList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.WorkerList.EnableWordWrap = true;
            this.WorkerList.FullRowSelect = true;
            this.WorkerList.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.WorkerList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.WorkerList.Location = new System.Drawing.Point(3, 29);
            this.WorkerList.Name = "WorkerList";
            this.WorkerList.SelectedWorker = -1;
            this.WorkerList.ShowArchived = false;
            this.WorkerList.Size = new System.Drawing.Size(229, 260);
            this.WorkerList.TabIndex = 2;
            this.WorkerList.Text = "workerList1";
            this.WorkerList.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.WorkerList.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.WorkerList.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.WorkerList_SelectionChanged);
            // 
            // FilteredWorkerList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.WorkerList);
            this.Controls.Add(this.TBoxSearch);
            this.Name = "FilteredWorkerList";
            this.Size = new System.Drawing.Size(235, 292);
            ((System.ComponentModel.ISupportInitialize)(this.WorkerList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public DevComponents.DotNetBar.Controls.TextBoxX TBoxSearch;
        private Torlafen.CommonComp.WorkerList WorkerList;
    }
}
