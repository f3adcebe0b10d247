namespace Torlafen.Alarms
{
	// ======================================================================================
	// ******************************************************************************** Автобуксировка
	// ======================================================================================
	partial class AutoTowingCanv	// StdAlarmAutoTowing
	{
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.NumericUpDown NMinTowwingLen;
		private System.Windows.Forms.Label LabelMinTowingLen;
		private System.Windows.Forms.Label label1;

		private System.Windows.Forms.NumericUpDown NSegmentLength;
		private System.Windows.Forms.Label LabelSegmentLength;
		private System.Windows.Forms.Label label2;

		private System.Windows.Forms.NumericUpDown NSatelitesCount;
		private System.Windows.Forms.Label LabelSatelitesCount;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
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
			this.NMinTowwingLen = new System.Windows.Forms.NumericUpDown();
			this.LabelMinTowingLen = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.NSegmentLength = new System.Windows.Forms.NumericUpDown();
			this.LabelSegmentLength = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.NSatelitesCount = new System.Windows.Forms.NumericUpDown();
			this.LabelSatelitesCount = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.NMinTowwingLen)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NSegmentLength)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NSatelitesCount)).BeginInit();
			this.SuspendLayout();
			// 
			// NMinTowwingLen
			// 
			this.NMinTowwingLen.Location = new System.Drawing.Point(21, 41);
			this.NMinTowwingLen.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.NMinTowwingLen.Name = "NMinTowwingLen";
			this.NMinTowwingLen.Size = new System.Drawing.Size(78, 20);
			this.NMinTowwingLen.TabIndex = 3;
			this.NMinTowwingLen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.NMinTowwingLen.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// LabelMinTowingLen
			// 
			this.LabelMinTowingLen.AutoSize = true;
			this.LabelMinTowingLen.Location = new System.Drawing.Point(18, 25);
			this.LabelMinTowingLen.Name = "LabelMinTowingLen";
			this.LabelMinTowingLen.Size = new System.Drawing.Size(35, 13);
			this.LabelMinTowingLen.TabIndex = 2;
			this.LabelMinTowingLen.Text = "label1";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(105, 43);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(21, 13);
			this.label1.TabIndex = 4;
			this.label1.Text = "km";
			// 
			// NSegmentLength
			// 
			this.NSegmentLength.Increment = new decimal(new int[] {
            50,
            0,
            0,
            0});
			this.NSegmentLength.Location = new System.Drawing.Point(21, 86);
			this.NSegmentLength.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.NSegmentLength.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
			this.NSegmentLength.Name = "NSegmentLength";
			this.NSegmentLength.Size = new System.Drawing.Size(78, 20);
			this.NSegmentLength.TabIndex = 6;
			this.NSegmentLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.NSegmentLength.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
			// 
			// LabelSegmentLength
			// 
			this.LabelSegmentLength.AutoSize = true;
			this.LabelSegmentLength.Location = new System.Drawing.Point(18, 70);
			this.LabelSegmentLength.Name = "LabelSegmentLength";
			this.LabelSegmentLength.Size = new System.Drawing.Size(35, 13);
			this.LabelSegmentLength.TabIndex = 5;
			this.LabelSegmentLength.Text = "label1";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(105, 88);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(15, 13);
			this.label2.TabIndex = 7;
			this.label2.Text = "m";
			// 
			// NSatelitesCount
			// 
			this.NSatelitesCount.Location = new System.Drawing.Point(21, 135);
			this.NSatelitesCount.Maximum = new decimal(new int[] {
            32,
            0,
            0,
            0});
			this.NSatelitesCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.NSatelitesCount.Name = "NSatelitesCount";
			this.NSatelitesCount.Size = new System.Drawing.Size(78, 20);
			this.NSatelitesCount.TabIndex = 9;
			this.NSatelitesCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.NSatelitesCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// LabelSatelitesCount
			// 
			this.LabelSatelitesCount.AutoSize = true;
			this.LabelSatelitesCount.Location = new System.Drawing.Point(18, 119);
			this.LabelSatelitesCount.Name = "LabelSatelitesCount";
			this.LabelSatelitesCount.Size = new System.Drawing.Size(35, 13);
			this.LabelSatelitesCount.TabIndex = 8;
			this.LabelSatelitesCount.Text = "label1";
			// 
			// AutoTowingCanv
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.NSatelitesCount);
			this.Controls.Add(this.LabelSatelitesCount);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.NSegmentLength);
			this.Controls.Add(this.LabelSegmentLength);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.NMinTowwingLen);
			this.Controls.Add(this.LabelMinTowingLen);
			this.Name = "AutoTowingCanv";
			this.Size = new System.Drawing.Size(386, 169);
			((System.ComponentModel.ISupportInitialize)(this.NMinTowwingLen)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NSegmentLength)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NSatelitesCount)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
	// ======================================================================================
	// ******************************************************************************** Автобуксировка
	// ======================================================================================
}
