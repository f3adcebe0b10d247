/*
 * Lays out a user control with a search box across the top and a one-column list below, both
 * anchored so they stretch with the control. InitializeComponent wires the search box's filter
 * event and the control's Load and Resize events to handlers in this class; Dispose releases the
 * component container.
 */
namespace Torlafen.CommonComp.SearchListControl
{
    partial class SearchListControl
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
            // Only the designer's component container is disposed here. Child controls are
            // released by base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SearchTextControl = new Torlafen.CommonComp.SearchControl();
            this.ItemsListView = new System.Windows.Forms.ListView();
            this.ItemNameColumn = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // SearchTextControl
            // 
            this.SearchTextControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SearchTextControl.Location = new System.Drawing.Point(3, 3);
            this.SearchTextControl.Name = "SearchTextControl";
            this.SearchTextControl.Size = new System.Drawing.Size(267, 31);
            this.SearchTextControl.TabIndex = 3;
            this.SearchTextControl.WatermarkSearchText = "Szukaj ...";
            this.SearchTextControl.FilterTextChanged += new System.EventHandler<System.EventArgs>(this.SearchTextControl_FilterTextChanged);
            // 
            // ItemsListView
            // 
            this.ItemsListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ItemsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ItemNameColumn});
            this.ItemsListView.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ItemsListView.FullRowSelect = true;
            this.ItemsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.ItemsListView.Location = new System.Drawing.Point(3, 40);
            this.ItemsListView.MultiSelect = false;
            this.ItemsListView.Name = "ItemsListView";
            this.ItemsListView.Size = new System.Drawing.Size(267, 348);
            this.ItemsListView.TabIndex = 4;
            this.ItemsListView.UseCompatibleStateImageBehavior = false;
            this.ItemsListView.View = System.Windows.Forms.View.Details;
            // 
            // ItemNameColumn
            // 
            this.ItemNameColumn.Width = 263;
            // 
            // SearchListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ItemsListView);
            this.Controls.Add(this.SearchTextControl);
            this.Name = "SearchListControl";
            this.Size = new System.Drawing.Size(273, 391);
            this.Load += new System.EventHandler(this.SearchListControl_Load);
            this.Resize += new System.EventHandler(this.SearchListControl_Resize);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Its FilterTextChanged event redraws the list, so each edit re-filters Items.
        /// </summary>
        private SearchControl SearchTextControl;
        /// <summary>
        /// Anchored on all four sides, so it grows with the control; MultiSelect is false, so only
        /// one row can be selected at a time.
        /// </summary>
        private System.Windows.Forms.ListView ItemsListView;
        /// <summary>
        /// The width is fixed at 263, just inside the 267-pixel list, and this code never changes
        /// it when the list stretches.
        /// </summary>
        private System.Windows.Forms.ColumnHeader ItemNameColumn;
    }
}
