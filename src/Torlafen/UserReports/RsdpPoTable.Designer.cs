namespace Torlafen.UserReports
    {
    partial class RsdpPoTable
        {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>        
        private Torlafen.Reports.RepHeader RsdpPoHead;
        private System.ComponentModel.IContainer components;
        private Torlafen.CommonComp.BrwsTableDs TableView;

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

        private void InitializeComponent()
            {
            components = new System.ComponentModel.Container();
            RsdpPoHead = new Torlafen.Reports.RepHeader();
            TableView = new Torlafen.CommonComp.BrwsTableDs(components);
            ((System.ComponentModel.ISupportInitialize)(TableView)).BeginInit();
            SuspendLayout();
            // 
            // RsdpPoHead
            // 
            RsdpPoHead.BackColor = System.Drawing.Color.White;
            RsdpPoHead.Dock = System.Windows.Forms.DockStyle.Top;
            RsdpPoHead.Location = new System.Drawing.Point(0, 0);
            RsdpPoHead.MainDescName = "Pojazd";
            RsdpPoHead.Name = "RsdpPoHead";
            RsdpPoHead.Size = new System.Drawing.Size(567, 79);
            RsdpPoHead.TabIndex = 5;
            // 
            // TableView
            // 
            TableView.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
            TableView.BackSummary = System.Drawing.Color.Beige;
            TableView.Dock = System.Windows.Forms.DockStyle.Fill;
            TableView.FontSummary = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 238);
            TableView.ForeSummary = System.Drawing.SystemColors.WindowText;
            TableView.FullRowSelect = true;
            TableView.GridLines = XPTable.Models.GridLines.Both;
            TableView.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            TableView.IndexCol = -1;
            TableView.IndexNameCol = null;
            TableView.Location = new System.Drawing.Point(0, 79);
            TableView.Name = "TableView";
            TableView.NoItemsText = "";
            TableView.ShowSummary = true;
            TableView.Size = new System.Drawing.Size(567, 475);
            TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
            TableView.TabIndex = 6;
            TableView.Text = "brwsTableDs1";
            // 
            // RsdpPoTable
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(567, 554);
            Controls.Add(TableView);
            Controls.Add(RsdpPoHead);
            DoubleBuffered = true;
            Name = "RsdpPoTable";
            ((System.ComponentModel.ISupportInitialize)(TableView)).EndInit();
            ResumeLayout(false);

            }

        #endregion

        }
    }
