using System.Windows.Forms;

namespace Torlafen.CardFiles.RoadCards
{
    public partial class BillingCyclePicker : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        private TableLayoutPanel MonthTable;
        private TableLayoutPanel YearTable;
        private Label LabelYear;
        private Button ButtonYearDecrement;
        private Button ButtonYearIncrement;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.MonthTable = new System.Windows.Forms.TableLayoutPanel();
            this.YearTable = new System.Windows.Forms.TableLayoutPanel();
            this.LabelYear = new System.Windows.Forms.Label();
            this.ButtonYearDecrement = new System.Windows.Forms.Button();
            this.ButtonYearIncrement = new System.Windows.Forms.Button();
            this.YearTable.SuspendLayout();
            this.SuspendLayout();
            //
            // MonthTable
            //
            this.MonthTable.ColumnCount = 3;
            this.MonthTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.MonthTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.MonthTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.MonthTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.MonthTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.MonthTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MonthTable.Location = new System.Drawing.Point(0, 40);
            this.MonthTable.Name = "MonthTable";
            this.MonthTable.RowCount = 4;
            this.MonthTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.MonthTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.MonthTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.MonthTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.MonthTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.MonthTable.Size = new System.Drawing.Size(271, 181);
            this.MonthTable.TabIndex = 0;
            //
            // YearTable
            //
            this.YearTable.ColumnCount = 3;
            this.YearTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.YearTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.YearTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.YearTable.Controls.Add(this.LabelYear, 1, 0);
            this.YearTable.Controls.Add(this.ButtonYearDecrement, 0, 0);
            this.YearTable.Controls.Add(this.ButtonYearIncrement, 2, 0);
            this.YearTable.Dock = System.Windows.Forms.DockStyle.Top;
            this.YearTable.Location = new System.Drawing.Point(0, 0);
            this.YearTable.Name = "YearTable";
            this.YearTable.RowCount = 1;
            this.YearTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.YearTable.Size = new System.Drawing.Size(271, 40);
            this.YearTable.TabIndex = 1;
            //
            // LabelYear
            //
            this.LabelYear.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelYear.Location = new System.Drawing.Point(43, 0);
            this.LabelYear.Name = "LabelYear";
            this.LabelYear.Size = new System.Drawing.Size(185, 40);
            this.LabelYear.TabIndex = 0;
            this.LabelYear.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // ButtonYearDecrement
            //
            this.ButtonYearDecrement.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonYearDecrement.Location = new System.Drawing.Point(3, 3);
            this.ButtonYearDecrement.Name = "ButtonYearDecrement";
            this.ButtonYearDecrement.Size = new System.Drawing.Size(34, 34);
            this.ButtonYearDecrement.TabIndex = 1;
            this.ButtonYearDecrement.Text = "<";
            this.ButtonYearDecrement.UseVisualStyleBackColor = true;
            this.ButtonYearDecrement.Click += new System.EventHandler(this.ButtonYearDecrement_Click);
            //
            // ButtonYearIncrement
            //
            this.ButtonYearIncrement.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonYearIncrement.Location = new System.Drawing.Point(234, 3);
            this.ButtonYearIncrement.Name = "ButtonYearIncrement";
            this.ButtonYearIncrement.Size = new System.Drawing.Size(34, 34);
            this.ButtonYearIncrement.TabIndex = 2;
            this.ButtonYearIncrement.Text = ">";
            this.ButtonYearIncrement.UseVisualStyleBackColor = true;
            this.ButtonYearIncrement.Click += new System.EventHandler(this.ButtonYearIncrement_Click);
            //
            // BillingCyclePicker
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.MonthTable);
            this.Controls.Add(this.YearTable);
            this.Name = "BillingCyclePicker";
            this.Size = new System.Drawing.Size(271, 221);
            this.VisibleChanged += BillingCyclePicker_VisibleChanged;
            this.YearTable.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
