#pragma warning disable 1591

namespace Torlafen.Service.Canvas
{
	partial class FuelGradeSummaryCanv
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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.LabelMovePriority = new System.Windows.Forms.Label();
			this.LabelGradeMatrix = new System.Windows.Forms.Label();
			this.CBoxMovePriority = new Torlafen.Devices.ComboMovePriorityType();
			this.CBoxGradeMatrix = new Torlafen.Devices.ComboMatrixType();
			this.SuspendLayout();
			// 
			// LabelMovePriority
			// 
			this.LabelMovePriority.Location = new System.Drawing.Point(12, 24);
			this.LabelMovePriority.Name = "LabelMovePriority";
			this.LabelMovePriority.Size = new System.Drawing.Size(144+-1, 23);
			this.LabelMovePriority.TabIndex = 241;
			this.LabelMovePriority.Text = "Priorytet ruchu";
			this.LabelMovePriority.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelGradeMatrix
			// 
			this.LabelGradeMatrix.Location = new System.Drawing.Point(12, 52);
			this.LabelGradeMatrix.Name = "LabelGradeMatrix";
			this.LabelGradeMatrix.Size = new System.Drawing.Size(144+-1, 23);
			this.LabelGradeMatrix.TabIndex = 240;
			this.LabelGradeMatrix.Text = "Macierz decyzyjności";
			this.LabelGradeMatrix.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

			// 
			// CBoxGradeMatrix
			// 
			this.CBoxGradeMatrix.DisplayMember = "Text";
			this.CBoxGradeMatrix.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.CBoxGradeMatrix.DropDownHeight = 150;
			this.CBoxGradeMatrix.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxGradeMatrix.FormattingEnabled = true;
			this.CBoxGradeMatrix.IntegralHeight = false;
			this.CBoxGradeMatrix.ItemHeight = 14;
			this.CBoxGradeMatrix.Location = new System.Drawing.Point(160 + 1, 26 + 28);
			this.CBoxGradeMatrix.MaxDropDownItems = 25;
			this.CBoxGradeMatrix.Name = "CBoxGradeMatrix";
			this.CBoxGradeMatrix.SelectedType = null;
			this.CBoxGradeMatrix.Size = new System.Drawing.Size(273, 20);
			this.CBoxGradeMatrix.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.CBoxGradeMatrix.TabIndex = 243;
			// 
			// CBoxMovePriority
			// 
			this.CBoxMovePriority.DisplayMember = "Text";
			this.CBoxMovePriority.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.CBoxMovePriority.DropDownHeight = 150;
			this.CBoxMovePriority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxMovePriority.FormattingEnabled = true;
			this.CBoxMovePriority.IntegralHeight = false;
			this.CBoxMovePriority.ItemHeight = 14;
			this.CBoxMovePriority.Location = new System.Drawing.Point(160 + 1, 26 + 0);
			this.CBoxMovePriority.MaxDropDownItems = 25;
			this.CBoxMovePriority.Name = "CBoxMovePriority";
			this.CBoxMovePriority.SelectedType = null;
			this.CBoxMovePriority.Size = new System.Drawing.Size(273, 20);
			this.CBoxMovePriority.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.CBoxMovePriority.TabIndex = 242;


			// 
			// FuelGradeSummaryCanv
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.CBoxGradeMatrix);
			this.Controls.Add(this.CBoxMovePriority);
			this.Controls.Add(this.LabelMovePriority);
			this.Controls.Add(this.LabelGradeMatrix);
			this.Name = "FuelGradeSummaryCanv";
			this.Size = new System.Drawing.Size(524 + 12, 120 + 45);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Label LabelMovePriority;
		private System.Windows.Forms.Label LabelGradeMatrix;
		private Torlafen.Devices.ComboMovePriorityType CBoxMovePriority;
		private Torlafen.Devices.ComboMatrixType CBoxGradeMatrix;
	}
}
#pragma warning restore 1591
