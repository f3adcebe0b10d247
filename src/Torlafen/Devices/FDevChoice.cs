/*
 * A device picker dialog: the list is filled when the form loads and narrows as the user types in
 * the search box. OK is refused until a device is selected, and the Sel* properties then report
 * the chosen device's values from the list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.BaseForms;
using Torlafen.LangTools;
using Torlafen.DataTypes;
using Torlafen.Kernel;

namespace Torlafen.Devices
{
	public class FDevChoice : CFBaseForm, ILocalizable
    {

		private IContainer components;
        private Panel panel1;
        private TextBox TBoxFilter;
        private Label LabelFind;
        private CommonComp.DeviceList DevList;
        private CommonComp.OkCancelLogo okCancelLogo1;



		public FDevChoice()
		{
			InitializeComponent();
            Localize();
		}

        public void Localize()
        {
            LabelFind.Text = LC.Localizer["Common.Button_Search"];
            Text = LC.Localizer["CardFiles.DevChoiceErr"];
            LabelFind.Text = LC.Localizer["Common.Search_"];
        }

        private void FDevChoice_Load(object sender, EventArgs e)
        {
            DevList.RefreshListSpecial();
        }


        private void TBoxFilter_TextChanged(object sender, EventArgs e)
        {
            // The search text is lowercased before it reaches the list's filter, on every change
            // of the box.
            DevList.Filter(TBoxFilter.Text.ToLower(), 0);
        }

        private void okCancelLogo1_ClickOk(object sender, EventArgs e)
        {                     
            // A negative SelectedDevice means nothing is selected; the designer presets it to -1.
            if (DevList.SelectedDevice < 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["CardFiles.DevChoiceErr"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                // DialogResult None keeps a modally shown form open so the user can still pick a
                // device.
                DialogResult = DialogResult.None;
            }
            else
                DialogResult = DialogResult.OK;
        }




        /// <summary>
        /// Each property reads the list's selection at the moment it is called rather than a value
        /// stored on OK.
        /// </summary>
        public int SelDevice
        {
            get { return DevList.SelectedDevice; }
        }

        public string SelDevSerial
        {
            get { return DevList.SelectedDevSerial; }
        }


        public int SelDevType
        {
            get { return DevList.SelectedDevType; }

        }

        public int SelDevSubtype
        {
            get { return DevList.SelectedDevSubtype; }

        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.panel1 = new System.Windows.Forms.Panel();
            this.TBoxFilter = new System.Windows.Forms.TextBox();
            this.LabelFind = new System.Windows.Forms.Label();
            this.DevList = new Torlafen.CommonComp.DeviceList();
            this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DevList)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.TBoxFilter);
            this.panel1.Controls.Add(this.LabelFind);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 394);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(307, 28);
            this.panel1.TabIndex = 7;
            // 
            // TBoxFilter
            // 
            this.TBoxFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.TBoxFilter.BackColor = System.Drawing.SystemColors.Window;
            this.TBoxFilter.Location = new System.Drawing.Point(53, 4);
            this.TBoxFilter.Name = "TBoxFilter";
            this.TBoxFilter.Size = new System.Drawing.Size(242, 20);
            this.TBoxFilter.TabIndex = 1;
            this.TBoxFilter.TextChanged += new System.EventHandler(this.TBoxFilter_TextChanged);
            // 
            // LabelFind
            // 
            this.LabelFind.AutoSize = true;
            this.LabelFind.Location = new System.Drawing.Point(5, 7);
            this.LabelFind.Name = "LabelFind";
            this.LabelFind.Size = new System.Drawing.Size(42, 13);
            this.LabelFind.TabIndex = 0;
            this.LabelFind.Text = "Szukaj:";
            // 
            // DevList
            // 
            this.DevList.AlternatingRowColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(238)))), ((int)(((byte)(255)))));
            this.DevList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.DevList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DevList.EnableWordWrap = true;
            this.DevList.FullRowSelect = true;
            this.DevList.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.DevList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.DevList.Location = new System.Drawing.Point(0, 0);
            this.DevList.Name = "DevList";
            this.DevList.SelectedActive = false;
            this.DevList.SelectedDevice = -1;
            this.DevList.ShowArchived = false;
            this.DevList.Size = new System.Drawing.Size(307, 394);
            this.DevList.TabIndex = 8;
            this.DevList.Text = "DeviceList";
            // 
            // okCancelLogo1
            // 
            this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.okCancelLogo1.Location = new System.Drawing.Point(0, 422);
            this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new System.Drawing.Size(307, 48);
            this.okCancelLogo1.TabIndex = 1;
            this.okCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.okCancelLogo1_ClickOk);
            // 
            // FDevChoice
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(307, 470);
            this.Controls.Add(this.DevList);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.okCancelLogo1);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(350, 1000);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(315, 200);
            this.Name = "FDevChoice";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FDevChoice1";
            this.Load += new System.EventHandler(this.FDevChoice_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DevList)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

	}
}
