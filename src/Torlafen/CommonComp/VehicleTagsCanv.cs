/*
 * Lets the user take all vehicle tags, or check a subset of them combined either as a sum or as an
 * intersection. InitControl fills the tag list and checks the all-tags box. Through
 * CheckedChanged, that box disables the list and both radio buttons while checked and enables them
 * when cleared. Callers read the choice back through the properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Torlafen.LangTools;

namespace Torlafen.CommonComp
{
    public class VehicleTagsCanv : UserControl, ILocalizable 
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox CheckAllTags;
        private TagListView TagListView;
        private System.Windows.Forms.RadioButton RBSum;
        private System.Windows.Forms.RadioButton RBInter;

        public VehicleTagsCanv()
        {
            InitializeComponent();
            Localize();
        }

        public void Localize() {
            if (LC.Localizer != null) {
                CheckAllTags.Text = LC.Localizer["StdReports.RepCheckAllTags"];
                this.RBSum.Text = LC.Localizer["StdReports.RBSum2"];
                this.RBInter.Text = LC.Localizer["StdReports.RBInter2"];
            }
        }

        /// <summary>
        /// Call this before reading the tag properties, because the list is empty until
        /// FillVehicleTags runs.
        /// </summary>
        public void InitControl() {
            TagListView.FillVehicleTags(null);
            CheckAllTags.Checked = true;
        }

        /// <summary>
        /// Wired to CheckedChanged rather than Click, so it also runs when CheckedAll is set from
        /// code.
        /// </summary>
        private void OnCheckAllTagsClick(object sender, EventArgs e) 
        {
            if (CheckAllTags.Checked) {
                TagListView.Enabled = false;
                RBSum.Enabled = false;
                RBInter.Enabled = false;
            }
            else {
                TagListView.Enabled = true;
                RBSum.Enabled = true;
                RBInter.Enabled = true;
            }
        }

        [Browsable(false)]
        public bool CheckedAll {
            get { return CheckAllTags.Checked; }
            set { CheckAllTags.Checked = value; }
        }

        /// <summary>
        /// Setting this to false does not check RBInter, so both radios can end up unchecked.
        /// </summary>
        [Browsable(false)]
        public bool TagsSumm {
            get { return RBSum.Checked; }
            set { RBSum.Checked = value; }
        }

        [Browsable(false)]
        public bool TagsInter {
            get { return RBInter.Checked; }
            set { RBInter.Checked = value; }
        }

        /// <summary>
        /// Returns the checked tag ids even when the all-tags box is checked, so callers check
        /// CheckedAll first.
        /// </summary>
        [Browsable(false)]
        public List<int> SelectedTagsList {
            get { return TagListView.CheckedItemsLst(); }
        }

        [Browsable(false)]
        public string SelectedTagsNames {
            get { return TagListView.CheckedTags2(); }
        }

        /// <summary>
        /// Shows or hides both radios together, and the getter reads RBSum alone.
        /// </summary>
        public bool IsRadioTagsVisible {
            get { return RBSum.Visible; }
            set {
                RBSum.Visible = RBInter.Visible = value;
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.CheckAllTags = new System.Windows.Forms.CheckBox();
            this.TagListView = new TagListView();
            this.RBSum = new System.Windows.Forms.RadioButton();
            this.RBInter = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();

            this.CheckAllTags.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CheckAllTags.Location = new System.Drawing.Point(3, 3);
            this.CheckAllTags.Name = "CheckAllTags";
            this.CheckAllTags.Size = new System.Drawing.Size(378, 17);
            this.CheckAllTags.TabIndex = 71;
            this.CheckAllTags.Text = "---Wszystkie pojazdy";
            this.CheckAllTags.UseVisualStyleBackColor = true;
            this.CheckAllTags.CheckedChanged += new System.EventHandler(this.OnCheckAllTagsClick);

            this.TagListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TagListView.Enabled = false;
            this.TagListView.Location = new System.Drawing.Point(3, 26);
            this.TagListView.Name = "TagListView";
            this.TagListView.Size = new System.Drawing.Size(378, 146);
            this.TagListView.TabIndex = 72;
            this.TagListView.TopLabelVisible = false;

            this.RBSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.RBSum.AutoSize = true;
            this.RBSum.Checked = true;
            this.RBSum.Enabled = false;
            this.RBSum.Location = new System.Drawing.Point(3, 178);
            this.RBSum.Name = "RBSum";
            this.RBSum.Size = new System.Drawing.Size(93, 17);
            this.RBSum.TabIndex = 75;
            this.RBSum.TabStop = true;
            this.RBSum.Text = "---Suma tagów";
            this.RBSum.UseVisualStyleBackColor = true;

            this.RBInter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.RBInter.AutoSize = true;
            this.RBInter.Enabled = false;
            this.RBInter.Location = new System.Drawing.Point(106, 178);
            this.RBInter.Name = "RBInter";
            this.RBInter.Size = new System.Drawing.Size(105, 17);
            this.RBInter.TabIndex = 74;
            this.RBInter.Text = "---Część wspólna";
            this.RBInter.UseVisualStyleBackColor = true;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.RBSum);
            this.Controls.Add(this.RBInter);
            this.Controls.Add(this.TagListView);
            this.Controls.Add(this.CheckAllTags);
            this.Name = "VehicleTagsCanv";
            this.Size = new System.Drawing.Size(384, 204);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
