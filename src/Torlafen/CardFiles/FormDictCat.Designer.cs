namespace Torlafen.CardFiles {
	partial class FormDictCat {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.ListViewDict = new System.Windows.Forms.ListView();
			this.ColumnLp = new System.Windows.Forms.ColumnHeader();
			this.ColumnValue = new System.Windows.Forms.ColumnHeader();
			this.ContextMenuLV = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.MnuItemMod = new System.Windows.Forms.ToolStripMenuItem();
			this.MnuItemDel = new System.Windows.Forms.ToolStripMenuItem();
			this.TextBoxNew = new System.Windows.Forms.TextBox();
			this.ButtonAdd = new System.Windows.Forms.Button();
			this.BLineCaption = new Torlafen.Kernel.BevelLine();
			this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
			this.ComboBoxCat = new DevComponents.DotNetBar.Controls.ComboBoxEx();
			this.LabelCat = new System.Windows.Forms.Label();
			this.ContextMenuLV.SuspendLayout();
			this.SuspendLayout();
			// 
			// ListViewDict
			// 
			this.ListViewDict.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.ListViewDict.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.ColumnLp,
			this.ColumnValue});
			this.ListViewDict.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.ListViewDict.FullRowSelect = true;
			this.ListViewDict.GridLines = true;
			this.ListViewDict.HideSelection = false;
			this.ListViewDict.LabelWrap = false;
			this.ListViewDict.Location = new System.Drawing.Point(12, 53);
			this.ListViewDict.MultiSelect = false;
			this.ListViewDict.Name = "ListViewDict";
			this.ListViewDict.ShowGroups = false;
			this.ListViewDict.Size = new System.Drawing.Size(333, 251);
			this.ListViewDict.TabIndex = 2;
			this.ListViewDict.UseCompatibleStateImageBehavior = false;
			this.ListViewDict.View = System.Windows.Forms.View.Details;
			this.ListViewDict.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListViewDict_MouseDown);
			// 
			// ColumnLp
			// 
			this.ColumnLp.Text = "Lp.";
			this.ColumnLp.Width = 35;
			// 
			// ColumnValue
			// 
			this.ColumnValue.Text = "Wartość";
			this.ColumnValue.Width = 270;
			// 
			// ContextMenuLV
			// 
			this.ContextMenuLV.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MnuItemMod,
			this.MnuItemDel});
			this.ContextMenuLV.Name = "ContextMenuLV";
			this.ContextMenuLV.Size = new System.Drawing.Size(106, 48);
			// 
			// MnuItemMod
			// 
			this.MnuItemMod.Name = "MnuItemMod";
			this.MnuItemMod.Size = new System.Drawing.Size(105, 22);
			this.MnuItemMod.Text = "Edytuj";
			this.MnuItemMod.Click += new System.EventHandler(this.MnuItemMod_Click);
			// 
			// MnuItemDel
			// 
			this.MnuItemDel.Name = "MnuItemDel";
			this.MnuItemDel.Size = new System.Drawing.Size(105, 22);
			this.MnuItemDel.Text = "Usuń";
			this.MnuItemDel.Click += new System.EventHandler(this.MnuItemDel_Click);
			// 
			// TextBoxNew
			// 
			this.TextBoxNew.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.TextBoxNew.Location = new System.Drawing.Point(12, 311);
			this.TextBoxNew.MaxLength = 50;
			this.TextBoxNew.Name = "TextBoxNew";
			this.TextBoxNew.Size = new System.Drawing.Size(238, 20);
			this.TextBoxNew.TabIndex = 3;
			// 
			// ButtonAdd
			// 
			this.ButtonAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonAdd.Location = new System.Drawing.Point(257, 309);
			this.ButtonAdd.Name = "ButtonAdd";
			this.ButtonAdd.Size = new System.Drawing.Size(88, 22);
			this.ButtonAdd.TabIndex = 4;
			this.ButtonAdd.Text = "Dodaj";
			this.ButtonAdd.UseVisualStyleBackColor = true;
			this.ButtonAdd.Click += new System.EventHandler(this.ButtonAdd_Click);
			// 
			// BLineCaption
			// 
			this.BLineCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.BLineCaption.Angle = 90;
			this.BLineCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BLineCaption.ForeColor = System.Drawing.Color.DarkBlue;
			this.BLineCaption.Location = new System.Drawing.Point(12, 4);
			this.BLineCaption.Name = "BLineCaption";
			this.BLineCaption.Size = new System.Drawing.Size(333, 18);
			this.BLineCaption.TabIndex = 1;
			this.BLineCaption.Text = "Lista stanowisk roboczych";
			// 
			// okCancelLogo1
			// 
			this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.okCancelLogo1.Location = new System.Drawing.Point(0, 336);
			this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
			this.okCancelLogo1.Name = "okCancelLogo1";
			this.okCancelLogo1.Size = new System.Drawing.Size(357, 48);
			this.okCancelLogo1.TabIndex = 0;
			// 
			// ComboBoxCat
			// 
			this.ComboBoxCat.DisplayMember = "Text";
			this.ComboBoxCat.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.ComboBoxCat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxCat.FormattingEnabled = true;
			this.ComboBoxCat.ItemHeight = 14;
			this.ComboBoxCat.Location = new System.Drawing.Point(94, 27);
			this.ComboBoxCat.Name = "ComboBoxCat";
			this.ComboBoxCat.Size = new System.Drawing.Size(251, 20);
			this.ComboBoxCat.TabIndex = 5;
			this.ComboBoxCat.SelectedIndexChanged += new System.EventHandler(this.ComboBoxCat_SelectedIndexChanged);
			// 
			// LabelCat
			// 
			this.LabelCat.Location = new System.Drawing.Point(12, 30);
			this.LabelCat.Name = "LabelCat";
			this.LabelCat.Size = new System.Drawing.Size(76, 13);
			this.LabelCat.TabIndex = 6;
			this.LabelCat.Text = "Kategoria";
			this.LabelCat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// FormDictCat
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(357, 384);
			this.Controls.Add(this.LabelCat);
			this.Controls.Add(this.ComboBoxCat);
			this.Controls.Add(this.ButtonAdd);
			this.Controls.Add(this.ListViewDict);
			this.Controls.Add(this.TextBoxNew);
			this.Controls.Add(this.BLineCaption);
			this.Controls.Add(this.okCancelLogo1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormDictCat";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Słownik";
			this.Load += new System.EventHandler(this.FormDict_Load);
			this.ContextMenuLV.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private Torlafen.CommonComp.OkCancelLogo okCancelLogo1;
		private Torlafen.Kernel.BevelLine BLineCaption;
		private System.Windows.Forms.ListView ListViewDict;
		private System.Windows.Forms.TextBox TextBoxNew;
		private System.Windows.Forms.Button ButtonAdd;
		private System.Windows.Forms.ContextMenuStrip ContextMenuLV;
		private System.Windows.Forms.ToolStripMenuItem MnuItemMod;
		private System.Windows.Forms.ToolStripMenuItem MnuItemDel;
		private System.Windows.Forms.ColumnHeader ColumnLp;
		private System.Windows.Forms.ColumnHeader ColumnValue;
		private DevComponents.DotNetBar.Controls.ComboBoxEx ComboBoxCat;
		private System.Windows.Forms.Label LabelCat;
	}
}
