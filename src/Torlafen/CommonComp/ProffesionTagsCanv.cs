/*
 * A user control for choosing professions, either all of them or a checked subset, from an
 * embedded TagListView, with two radio buttons choosing between sum and intersection. The
 * constructor builds the child controls and then applies localized captions. InitControl fills the
 * list and ticks the "all" box, whose CheckedChanged handler disables the list and both radio
 * buttons while it stays ticked. Callers read the result through the non-browsable properties,
 * which read the child controls' current state on each call without caching anything.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Torlafen.CommonComp
{
    public class ProffesionTagsCanv : UserControl, Torlafen.LangTools.ILocalizable
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox CheckAllTags;
        private TagListView TagListView;
        private System.Windows.Forms.RadioButton RBSum;
        private System.Windows.Forms.RadioButton RBInter;

        public ProffesionTagsCanv(): base()
        {
            InitializeComponent();
            // Localize must run after InitializeComponent because it writes Text on the child
            // controls. When no Localizer is set, the designer captions remain.
            Localize();
        }
		/// <summary>
		/// Metoda ta implementuje metody interfejsu ILocable. Powinna znaleźć się we wszystkich klasach okienkowych (ale nie w dialogach)
		/// </summary>
		public void Localize()
		{
			if (Torlafen.LangTools.LC.Localizer != null)
			{
                CheckAllTags.Text = LangTools.LC.Localizer["StdReports.RepCheckAllTagsProff"];
                RBSum.Text = LangTools.LC.Localizer["StdReports.RBSum2"];
                RBInter.Text = LangTools.LC.Localizer["StdReports.RBInter2"];
			}
		}

        public void InitControl()
        {
            TagListView.FillProffesionTags(null);
            // The box starts unchecked, so setting it to true here raises CheckedChanged, and
            // OnCheckAllTagsClick disables the list and the radio buttons.
            CheckAllTags.Checked = true;
        }

        /// <summary>
        /// This handler is wired to CheckedChanged rather than Click, so it also runs when Checked
        /// is set from code through CheckedAll or InitControl.
        /// </summary>
        void OnCheckAllTagsClick(object sender, EventArgs e)
        {
            if (CheckAllTags.Checked)
            {
                TagListView.Enabled = false;
                RBSum.Enabled = false;
                RBInter.Enabled = false;
            }
            else
            {
                TagListView.Enabled = true;
                RBSum.Enabled = true;
                RBInter.Enabled = true;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public bool CheckedAll { get { return CheckAllTags.Checked; } set { CheckAllTags.Checked = value; } }

        [System.ComponentModel.Browsable(false)]
        public bool TagsSumm 
        { 
            get
            { return RBSum.Checked; } 
            set 
            { RBSum.Checked = value; } 
        }

        [System.ComponentModel.Browsable(false)]
        public bool TagsInter
        {
            get
            { return RBInter.Checked; }
            set
            { RBInter.Checked = value; }
        }

        /// <summary>
        /// Each read asks TagListView for its currently checked items, so the result follows
        /// whatever is checked at that moment.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public System.Collections.Generic.List<int> SelectedTagsList { get { return TagListView.CheckedItemsLst(); } }
        [System.ComponentModel.Browsable(false)]
        public string SelectedTagsNames { get { return TagListView.CheckedTags2(); } }

        #region Component Designer generated code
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
            this.CheckAllTags = new System.Windows.Forms.CheckBox();
            this.RBSum = new System.Windows.Forms.RadioButton();
            this.RBInter = new System.Windows.Forms.RadioButton();
            this.TagListView = new TagListView();
            this.SuspendLayout();
            // 
            // CheckAllTags
            // 
            this.CheckAllTags.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.CheckAllTags.Location = new System.Drawing.Point(3, 7);
            this.CheckAllTags.Name = "CheckAllTags";
            this.CheckAllTags.Size = new System.Drawing.Size(378, 17);
            this.CheckAllTags.TabIndex = 71;
            this.CheckAllTags.Text = "---Wszystkie stanowiska";
            this.CheckAllTags.UseVisualStyleBackColor = true;
            this.CheckAllTags.CheckedChanged += new System.EventHandler(this.OnCheckAllTagsClick);
            // 
            // RBSum
            // 
            this.RBSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.RBSum.AutoSize = true;
            this.RBSum.Checked = true;
            this.RBSum.Enabled = false;
            this.RBSum.Location = new System.Drawing.Point(3, 182);
            this.RBSum.Name = "RBSum";
            this.RBSum.Size = new System.Drawing.Size(93, 17);
            this.RBSum.TabIndex = 75;
            this.RBSum.TabStop = true;
            this.RBSum.Text = "---Suma tagów";
            this.RBSum.UseVisualStyleBackColor = true;
            this.RBSum.Visible = false;
            // 
            // RBInter
            // 
            this.RBInter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.RBInter.AutoSize = true;
            this.RBInter.Enabled = false;
            this.RBInter.Location = new System.Drawing.Point(106, 182);
            this.RBInter.Name = "RBInter";
            this.RBInter.Size = new System.Drawing.Size(105, 17);
            this.RBInter.TabIndex = 74;
            this.RBInter.Text = "---Część wspólna";
            this.RBInter.UseVisualStyleBackColor = true;
            this.RBInter.Visible = false;
            // 
            // TagListView
            // 
            this.TagListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.TagListView.Enabled = false;
            this.TagListView.Location = new System.Drawing.Point(3, 26);
            this.TagListView.Name = "TagListView";
            this.TagListView.Size = new System.Drawing.Size(378, 177);
            this.TagListView.TabIndex = 72;
            this.TagListView.TopLabelVisible = false;
            // 
            // ProffesionTagsCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TagListView);
            this.Controls.Add(this.RBSum);
            this.Controls.Add(this.RBInter);
            this.Controls.Add(this.CheckAllTags);
            this.Name = "ProffesionTagsCanv";
            this.Size = new System.Drawing.Size(384, 208);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
