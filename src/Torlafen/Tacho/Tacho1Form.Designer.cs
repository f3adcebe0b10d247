using DevComponents.DotNetBar;

namespace Torlafen.Tacho
{
    partial class Tacho1Form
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
            this.BItemImport = new DevComponents.DotNetBar.ButtonItem();
            this.BItemAddVehilcle = new DevComponents.DotNetBar.ButtonItem();
            this.LabelItemSeparator2 = new DevComponents.DotNetBar.LabelItem();
            this.BItemDictCompanyCards = new DevComponents.DotNetBar.ButtonItem();
            this.LabelItemSeparator3 = new DevComponents.DotNetBar.LabelItem();
            this.ComboBoxExCompanyCards = new DevComponents.DotNetBar.ComboBoxItem();
            this.Tooltips = new DevComponents.DotNetBar.SuperTooltip();
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
            this.ToolBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Size = new System.Drawing.Size(1248, 25);
            // 
            // ToolBar
            // 
            this.ToolBar.ColorScheme.BarBackground = System.Drawing.Color.White;
            this.ToolBar.ColorScheme.BarStripeColor = System.Drawing.Color.White;
            this.ToolBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BItemImport,
            this.BItemAddVehilcle,
            this.LabelItemSeparator2,
            this.BItemDictCompanyCards,
            this.LabelItemSeparator3,
            this.ComboBoxExCompanyCards});
            this.ToolBar.Size = new System.Drawing.Size(1248, 36);
            // 
            // DocPanel
            // 
            this.DocPanel.Size = new System.Drawing.Size(1248, 491);
            // 
            // BItemImport
            // 
            this.BItemImport.ImageIndex = 0;
            this.BItemImport.Name = "BItemImport";
            this.BItemImport.Text = "Import pliku DDD";
            this.BItemImport.Click += new System.EventHandler(this.BItemImport_Click);
            // 
            // BItemAddVehilcle
            // 
            this.BItemAddVehilcle.ImageIndex = 0;
            this.BItemAddVehilcle.Name = "BItemAddVehilcle";
            this.BItemAddVehilcle.Text = "BItemAddVehilcle";
            this.BItemAddVehilcle.Click += new System.EventHandler(this.BItemAddVehilcle_Click);
            // 
            // LabelItemSeparator2
            // 
            this.LabelItemSeparator2.Name = "LabelItemSeparator2";
            this.LabelItemSeparator2.Visible = false;
            // 
            // BItemDictCompanyCards
            // 
            this.BItemDictCompanyCards.Name = "BItemDictCompanyCards";
            this.BItemDictCompanyCards.Visible = false;
            // 
            // LabelItemSeparator3
            // 
            this.LabelItemSeparator3.Name = "LabelItemSeparator3";
            this.LabelItemSeparator3.Visible = false;
            // 
            // ComboBoxExCompanyCards
            // 
            this.ComboBoxExCompanyCards.ComboWidth = 200;
            this.ComboBoxExCompanyCards.Name = "ComboBoxExCompanyCards";
            this.ComboBoxExCompanyCards.Visible = false;
            // 
            // Tacho1Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1248, 552);
            this.Name = "Tacho1Form";
            this.Text = "Tacho1Form";
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
            this.ToolBar.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ButtonItem BItemImport;
        private ButtonItem BItemAddVehilcle;
        private LabelItem LabelItemSeparator2;
        private ButtonItem BItemDictCompanyCards;
        private LabelItem LabelItemSeparator3;
        private ComboBoxItem ComboBoxExCompanyCards;
        private SuperTooltip Tooltips;
    }
}
