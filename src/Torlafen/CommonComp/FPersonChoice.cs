/*
 * A modal dialog for picking one worker from a WorkerList. Typing in the search box narrows the
 * list, and OK or a double-click on a cell runs the same check before the dialog closes. The
 * selection lives in WorkersList and is read back through SelWorker, while the colour and icon
 * properties are passed straight through to the list. InitializeComponent must run before
 * Localize, because Localize writes to controls that InitializeComponent creates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.DataTypes;
using Torlafen.Kernel;

namespace Torlafen.CommonComp
{
    public class FPersonChoice : Form, ILocalizable
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox TBoxFilter;
        private System.Windows.Forms.Label LabelFind;
        private WorkerList WorkersList;
        private OkCancelLogo okCancelLogo1;

        /// <summary>
        /// Optional veto that receives the selected worker id; returning false keeps the dialog
        /// open, and leaving it null accepts any selected worker.
        /// </summary>
        public Func<int, bool> CheckWorker { get; set; }
        /// <summary>
        /// Forwards to the list, so setting it before the dialog is shown affects how rows are
        /// drawn.
        /// </summary>
        public WorkerList.SpecialIconType RedMode
        {
            get { return WorkersList.RedMode; }
            set { WorkersList.RedMode = value; }
        }

        public List<int> SecondColorWorkers
        {
            get { return WorkersList.SecondColorWorkers; }
            set { WorkersList.SecondColorWorkers = value; }
        }

        public List<int> ThirdColorWorkers
        {
            get { return WorkersList.ThirdColorWorkers; }
            set { WorkersList.ThirdColorWorkers = value; }
        }

        public FPersonChoice()
        {
            InitializeComponent();
            // Localize sets the label and title texts, replacing the designer defaults.
            Localize();
        }

        public void Localize()
        {
            LabelFind.Text = LC.Localizer["Common.Button_Search"];
            Text = LC.Localizer["CardFiles.WorkerChoice"];
            LabelFind.Text = LC.Localizer["Common.Search_"];

        }

        private void FPersonChoice_Load(object sender, EventArgs e)
        {
            // The list is filled on Load, so it is populated before the form first appears.
            WorkersList.RefreshList(-1);
        }

        private void TBoxFilter_TextChanged(object sender, EventArgs e)
        {
            // The filter always receives lower-case text.
            WorkersList.Filter(TBoxFilter.Text.ToLower());
        }

        private void okCancelLogo1_ClickOk(object sender, EventArgs e)
        {
            // A negative id means nothing is selected; the designer sets SelectedWorker to -1 at
            // start.
            if (WorkersList.SelectedWorker < 0)
            {

                TorlafenMessageBox.Show(LC.Localizer["CardFiles.WorkerChoice"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK,
                    MessageBoxIconA.Error);
                // DialogResult.None keeps the modal form open, so the user can pick again.
                DialogResult = DialogResult.None;
            }
            else if (CheckWorker != null && !CheckWorker(WorkersList.SelectedWorker))
                DialogResult = DialogResult.None;
            else
                DialogResult = DialogResult.OK;
        }

       

        public int SelWorker
        {
            get { return WorkersList.SelectedWorker; }
        }

        private void WorkersList_CellDoubleClick(object sender, XPTable.Events.CellMouseEventArgs e)
        {
            // A double-click goes through the same validation as OK; the handler never reads its
            // EventArgs, so passing null is harmless.
            okCancelLogo1_ClickOk(this, null);
        }

        private void FPersonChoice_Shown(object sender, EventArgs e)
        {
            // Focus is set in Shown because a control can only take focus once it is visible, so
            // the user can start typing the filter at once.
            TBoxFilter.Focus();

        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.TBoxFilter = new System.Windows.Forms.TextBox();
            this.LabelFind = new System.Windows.Forms.Label();
            this.WorkersList = new WorkerList();
            this.okCancelLogo1 = new OkCancelLogo();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WorkersList)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.TBoxFilter);
            this.panel1.Controls.Add(this.LabelFind);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 394);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(350, 28);
            this.panel1.TabIndex = 3;
            // 
            // TBoxFilter
            // 
            this.TBoxFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxFilter.BackColor = System.Drawing.SystemColors.Window;
            this.TBoxFilter.Location = new System.Drawing.Point(53, 4);
            this.TBoxFilter.Name = "TBoxFilter";
            this.TBoxFilter.Size = new System.Drawing.Size(285, 20);
            this.TBoxFilter.TabIndex = 0;
            this.TBoxFilter.TextChanged += new System.EventHandler(this.TBoxFilter_TextChanged);
            // 
            // LabelFind
            // 
            this.LabelFind.AutoSize = true;
            this.LabelFind.Location = new System.Drawing.Point(5, 7);
            this.LabelFind.Name = "LabelFind";
            this.LabelFind.Size = new System.Drawing.Size(42, 13);
            this.LabelFind.TabIndex = 4;
            this.LabelFind.Text = "Szukaj:";
            // 
            // WorkersList
            // 
            this.WorkersList.AlternatingRowColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(238)))), ((int)(((byte)(255)))));
            this.WorkersList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.WorkersList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WorkersList.EnableWordWrap = true;
            this.WorkersList.FullRowSelect = true;
            this.WorkersList.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.WorkersList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.WorkersList.Location = new System.Drawing.Point(0, 0);
            this.WorkersList.Name = "WorkersList";
            this.WorkersList.SelectedWorker = -1;
            this.WorkersList.ShowArchived = false;
            this.WorkersList.Size = new System.Drawing.Size(350, 394);
            this.WorkersList.TabIndex = 1;
            this.WorkersList.Text = "DeviceList";
            this.WorkersList.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.WorkersList.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.WorkersList.CellDoubleClick += new XPTable.Events.CellMouseEventHandler(this.WorkersList_CellDoubleClick);
            // 
            // okCancelLogo1
            // 
            this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.okCancelLogo1.Location = new System.Drawing.Point(0, 422);
            this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new System.Drawing.Size(350, 48);
            this.okCancelLogo1.TabIndex = 2;
            this.okCancelLogo1.ClickOk += new OkCancelLogo.EventHandler(this.okCancelLogo1_ClickOk);
            // 
            // FPersonChoice
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(350, 470);
            this.Controls.Add(this.WorkersList);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.okCancelLogo1);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(400, 1000);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(315, 200);
            this.Name = "FPersonChoice";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FPersonChoice1";
            this.Load += new System.EventHandler(this.FPersonChoice_Load);
            this.Shown += new System.EventHandler(this.FPersonChoice_Shown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WorkersList)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
