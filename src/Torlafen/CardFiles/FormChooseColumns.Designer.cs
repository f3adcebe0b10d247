namespace Torlafen.CardFiles {
	partial class FormChooseColumns {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent() {
			this.panel1 = new System.Windows.Forms.Panel();
			this.UnitsTreeView1 = new Torlafen.CommonComp.TreeControls.FilteredOrganizationUnitsTreeView();
			this.BLineJO = new Torlafen.Kernel.BevelLine();
			this.panel2 = new System.Windows.Forms.Panel();
			this.tagListView1 = new Torlafen.CommonComp.TagListView();
			this.BLineColumns = new Torlafen.Kernel.BevelLine();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.UnitsTreeView1);
			this.panel1.Controls.Add(this.BLineJO);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel1.Location = new System.Drawing.Point(335, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(264, 308);
			this.panel1.TabIndex = 3;
			// 
			// UnitsTreeView1
			// 
			this.UnitsTreeView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UnitsTreeView1.GroupsFilterWatermarkText = "";
			this.UnitsTreeView1.Location = new System.Drawing.Point(0, 18);
			this.UnitsTreeView1.Name = "UnitsTreeView1";
			this.UnitsTreeView1.ObjectsFilterWatermarkText = "";
			this.UnitsTreeView1.ShowArchivedLocalizeText = "ShowArchived";
			this.UnitsTreeView1.Size = new System.Drawing.Size(264, 290);
			this.UnitsTreeView1.TabIndex = 2;
			this.UnitsTreeView1.UserCanDisplayArchivedItems = true;
			// 
			// BLineJO
			// 
			this.BLineJO.Angle = 90;
			this.BLineJO.Dock = System.Windows.Forms.DockStyle.Top;
			this.BLineJO.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BLineJO.ForeColor = System.Drawing.Color.DarkBlue;
			this.BLineJO.Location = new System.Drawing.Point(0, 0);
			this.BLineJO.Name = "BLineJO";
			this.BLineJO.Size = new System.Drawing.Size(264, 18);
			this.BLineJO.TabIndex = 148;
			this.BLineJO.Text = "Jednostki organizacyjne";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.tagListView1);
			this.panel2.Controls.Add(this.BLineColumns);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(335, 308);
			this.panel2.TabIndex = 4;
			// 
			// tagListView1
			// 
			this.tagListView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tagListView1.Location = new System.Drawing.Point(0, 18);
			this.tagListView1.Name = "tagListView1";
			this.tagListView1.Size = new System.Drawing.Size(335, 290);
			this.tagListView1.TabIndex = 0;
			// 
			// BLineColumns
			// 
			this.BLineColumns.Angle = 90;
			this.BLineColumns.Dock = System.Windows.Forms.DockStyle.Top;
			this.BLineColumns.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BLineColumns.ForeColor = System.Drawing.Color.DarkBlue;
			this.BLineColumns.Location = new System.Drawing.Point(0, 0);
			this.BLineColumns.Name = "BLineColumns";
			this.BLineColumns.Size = new System.Drawing.Size(335, 18);
			this.BLineColumns.TabIndex = 148;
			this.BLineColumns.Text = "Wybór kolumn do eksportu";
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.DefaultExt = "xls";
			this.saveFileDialog1.Filter = "Pliki Excela xls(*.xls)|*.xls|Pliki tekstowe csv (*.csv)|*.csv";
			this.saveFileDialog1.Title = "Zapisz jako";
			// 
			// okCancelLogo1
			// 
			this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.okCancelLogo1.Location = new System.Drawing.Point(0, 308);
			this.okCancelLogo1.LogoVisible = true;
			this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
			this.okCancelLogo1.Name = "okCancelLogo1";
			this.okCancelLogo1.Size = new System.Drawing.Size(599, 48);
			this.okCancelLogo1.TabIndex = 1;
			this.okCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.okCancelLogo1_ClickOk);
			// 
			// FormChooseColumns
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(599, 356);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.okCancelLogo1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormChooseColumns";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Ustawienia eksportu";
			this.Load += new System.EventHandler(this.FormChooseColumns_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private Torlafen.CommonComp.TagListView tagListView1;
		private Torlafen.CommonComp.OkCancelLogo okCancelLogo1;
		private Torlafen.CommonComp.TreeControls.FilteredOrganizationUnitsTreeView UnitsTreeView1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private Torlafen.Kernel.BevelLine BLineColumns;
		private Torlafen.Kernel.BevelLine BLineJO;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
	}
}
