namespace Torlafen.CommonComp
{
    partial class VehicleSubTypesCanvas
    {
        private System.ComponentModel.IContainer components;
        private TagListView TagListView;
        private System.Windows.Forms.CheckBox CheckAllTags;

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
            this.TagListView = new TagListView();
            this.SuspendLayout();
            // 
            // CheckAllTags
            // 
            this.CheckAllTags.Dock = System.Windows.Forms.DockStyle.Top;
            this.CheckAllTags.Location = new System.Drawing.Point(0, 0);
            this.CheckAllTags.Name = "CheckAllTags";
            this.CheckAllTags.Padding = new System.Windows.Forms.Padding(6, 2, 0, 0);
            this.CheckAllTags.Size = new System.Drawing.Size(290, 21);
            this.CheckAllTags.TabIndex = 76;
            this.CheckAllTags.Text = "---Wszystkie";
            this.CheckAllTags.UseVisualStyleBackColor = true;
            this.CheckAllTags.CheckedChanged += new System.EventHandler(this.OnCheckAllTagsClick);
            // 
            // TagListView
            // 
            this.TagListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TagListView.Enabled = false;
            this.TagListView.Location = new System.Drawing.Point(0, 21);
            this.TagListView.Name = "TagListView";
            this.TagListView.Size = new System.Drawing.Size(290, 138);
            this.TagListView.TabIndex = 77;
            this.TagListView.TopLabelVisible = false;
            // 
            // VehicleSubTypesCanvas
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TagListView);
            this.Controls.Add(this.CheckAllTags);
            this.Name = "VehicleSubTypesCanvas";
            this.Size = new System.Drawing.Size(290, 159);
            this.ResumeLayout(false);
        }
    }
}
