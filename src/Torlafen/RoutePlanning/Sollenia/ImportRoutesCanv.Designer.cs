namespace Torlafen.RoutePlanning.Sollenia {
    partial class ImportRoutesCanv {
        /// <summary> 
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent() {
            this.LvRoutes = new System.Windows.Forms.ListView();
            this.ColSeller = new System.Windows.Forms.ColumnHeader();
            this.ColDate = new System.Windows.Forms.ColumnHeader();
            this.ColPointCnt = new System.Windows.Forms.ColumnHeader();
            this.ColDistance = new System.Windows.Forms.ColumnHeader();
            this.ColOptimal = new System.Windows.Forms.ColumnHeader();
            this.ColDiffrent = new System.Windows.Forms.ColumnHeader();
            this.LSellers = new System.Windows.Forms.Label();
            this.LSellersCnt = new System.Windows.Forms.Label();
            this.LRoutesCnt = new System.Windows.Forms.Label();
            this.LRoutes = new System.Windows.Forms.Label();
            this.BgWorker = new System.ComponentModel.BackgroundWorker();
            this.RoutingProgress = new System.Windows.Forms.ProgressBar();
            this.BtnOptimalize = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // LvRoutes
            // 
            this.LvRoutes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LvRoutes.CheckBoxes = true;
            this.LvRoutes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColSeller,
            this.ColDate,
            this.ColPointCnt,
            this.ColDistance,
            this.ColOptimal,
            this.ColDiffrent});
            this.LvRoutes.FullRowSelect = true;
            this.LvRoutes.GridLines = true;
            this.LvRoutes.HideSelection = false;
            this.LvRoutes.Location = new System.Drawing.Point(3, 30);
            this.LvRoutes.MultiSelect = false;
            this.LvRoutes.Name = "LvRoutes";
            this.LvRoutes.Size = new System.Drawing.Size(565, 186);
            this.LvRoutes.TabIndex = 0;
            this.LvRoutes.UseCompatibleStateImageBehavior = false;
            this.LvRoutes.View = System.Windows.Forms.View.Details;
            // 
            // ColSeller
            // 
            this.ColSeller.Text = "Przedstawiciel";
            this.ColSeller.Width = 150;
            // 
            // ColDate
            // 
            this.ColDate.Text = "Dzień";
            this.ColDate.Width = 130;
            // 
            // ColPointCnt
            // 
            this.ColPointCnt.Text = "Ilość punktów";
            this.ColPointCnt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ColPointCnt.Width = 80;
            // 
            // ColDistance
            // 
            this.ColDistance.Text = "Długość [km]";
            this.ColDistance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ColDistance.Width = 80;
            // 
            // ColOptimal
            // 
            this.ColOptimal.Text = "Optymalna [km]";
            this.ColOptimal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ColOptimal.Width = 90;
            // 
            // LSellers
            // 
            this.LSellers.Location = new System.Drawing.Point(5, 4);
            this.LSellers.Name = "LSellers";
            this.LSellers.Size = new System.Drawing.Size(100, 23);
            this.LSellers.TabIndex = 1;
            this.LSellers.Text = "Przedstawicieli:";
            this.LSellers.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LSellersCnt
            // 
            this.LSellersCnt.Location = new System.Drawing.Point(111, 4);
            this.LSellersCnt.Name = "LSellersCnt";
            this.LSellersCnt.Size = new System.Drawing.Size(72, 23);
            this.LSellersCnt.TabIndex = 2;
            this.LSellersCnt.Text = "-";
            this.LSellersCnt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LRoutesCnt
            // 
            this.LRoutesCnt.Location = new System.Drawing.Point(311, 4);
            this.LRoutesCnt.Name = "LRoutesCnt";
            this.LRoutesCnt.Size = new System.Drawing.Size(72, 23);
            this.LRoutesCnt.TabIndex = 4;
            this.LRoutesCnt.Text = "-";
            this.LRoutesCnt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LRoutes
            // 
            this.LRoutes.Location = new System.Drawing.Point(205, 4);
            this.LRoutes.Name = "LRoutes";
            this.LRoutes.Size = new System.Drawing.Size(100, 23);
            this.LRoutes.TabIndex = 3;
            this.LRoutes.Text = "Trasówek:";
            this.LRoutes.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // BgWorker
            // 
            this.BgWorker.WorkerReportsProgress = true;
            this.BgWorker.WorkerSupportsCancellation = true;
            this.BgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.OnRoutingWork);
            this.BgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.OnRoutingCompleted);
            this.BgWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.OnRoutingProgress);
            // 
            // RoutingProgress
            // 
            this.RoutingProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.RoutingProgress.Location = new System.Drawing.Point(84, 222);
            this.RoutingProgress.Name = "RoutingProgress";
            this.RoutingProgress.Size = new System.Drawing.Size(484, 23);
            this.RoutingProgress.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.RoutingProgress.TabIndex = 5;
            // 
            // BtnOptimalize
            // 
            this.BtnOptimalize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BtnOptimalize.Location = new System.Drawing.Point(3, 222);
            this.BtnOptimalize.Name = "BtnOptimalize";
            this.BtnOptimalize.Size = new System.Drawing.Size(75, 23);
            this.BtnOptimalize.TabIndex = 6;
            this.BtnOptimalize.Text = "Trasuj";
            this.BtnOptimalize.UseVisualStyleBackColor = true;
            this.BtnOptimalize.Click += new System.EventHandler(this.OnBtnRoutingClick);
            // 
            // ColDiffrent
            // 
            this.ColDiffrent.Text = "Różnica [km]";
            this.ColDiffrent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ColDiffrent.Width = 80;
            // 
            // ImportRoutesCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.BtnOptimalize);
            this.Controls.Add(this.RoutingProgress);
            this.Controls.Add(this.LRoutesCnt);
            this.Controls.Add(this.LRoutes);
            this.Controls.Add(this.LSellersCnt);
            this.Controls.Add(this.LSellers);
            this.Controls.Add(this.LvRoutes);
            this.Name = "ImportRoutesCanv";
            this.Size = new System.Drawing.Size(571, 252);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView LvRoutes;
        private System.Windows.Forms.ColumnHeader ColSeller;
        private System.Windows.Forms.ColumnHeader ColDate;
        private System.Windows.Forms.ColumnHeader ColPointCnt;
        private System.Windows.Forms.Label LSellers;
        private System.Windows.Forms.Label LSellersCnt;
        private System.Windows.Forms.Label LRoutesCnt;
        private System.Windows.Forms.Label LRoutes;
        private System.Windows.Forms.ColumnHeader ColDistance;
        private System.Windows.Forms.ColumnHeader ColOptimal;
        private System.ComponentModel.BackgroundWorker BgWorker;
        private System.Windows.Forms.ProgressBar RoutingProgress;
        private System.Windows.Forms.Button BtnOptimalize;
        private System.Windows.Forms.ColumnHeader ColDiffrent;
    }
}
