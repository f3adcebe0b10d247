namespace Torlafen.CommonComp
{
    partial class FXMLViewer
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
            this.XmlTreeView1 = new XmlExplorer.Controls.XPathNavigatorTreeView();
            this.OkCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
            this.SuspendLayout();
            // 
            // XmlTreeView1
            // 
            this.XmlTreeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.XmlTreeView1.ExpandAllXml = false;
            this.XmlTreeView1.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.XmlTreeView1.FullRowSelect = true;
            this.XmlTreeView1.HideSelection = false;
            this.XmlTreeView1.ItemHeight = 16;
            this.XmlTreeView1.LabelEdit = true;
            this.XmlTreeView1.Location = new System.Drawing.Point(0, 0);
            this.XmlTreeView1.Margin = new System.Windows.Forms.Padding(10);
            this.XmlTreeView1.Name = "XmlTreeView1";
            this.XmlTreeView1.Navigator = null;
            this.XmlTreeView1.Size = new System.Drawing.Size(796, 543);
            this.XmlTreeView1.TabIndex = 0;
            // 
            // OkCancelLogo1
            // 
            this.OkCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.OkCancelLogo1.Location = new System.Drawing.Point(0, 543);
            this.OkCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.OkCancelLogo1.Name = "OkCancelLogo1";
            this.OkCancelLogo1.Size = new System.Drawing.Size(796, 48);
            this.OkCancelLogo1.TabIndex = 184;
            // 
            // FXMLViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(796, 591);
            this.Controls.Add(this.XmlTreeView1);
            this.Controls.Add(this.OkCancelLogo1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FXMLViewer";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Podgląd XML ";
            this.ResumeLayout(false);

        }

        #endregion

        private XmlExplorer.Controls.XPathNavigatorTreeView XmlTreeView1;
        private OkCancelLogo OkCancelLogo1;


    }
}
