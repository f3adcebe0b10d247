using System;
using System.Windows.Forms;

namespace Torlafen.CommonComp
{
	partial class ToolTipBalloon : DevComponents.DotNetBar.Balloon 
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
			if (disposing)
			{
				if (components != null)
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
			this.LabelX = new DevComponents.DotNetBar.LabelX();
        	this.BtnOK = new System.Windows.Forms.Button();
        	this.SuspendLayout();
        	// 
        	// LabelX
        	// 
        	this.LabelX.AutoSize = true;
        	this.LabelX.BackColor = System.Drawing.Color.Transparent;
        	// 
        	// 
        	// 
        	this.LabelX.BackgroundStyle.Class = "";
        	this.LabelX.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        	this.LabelX.ForeColor = System.Drawing.Color.Black;
        	this.LabelX.Location = new System.Drawing.Point(17, 34);
        	this.LabelX.Name = "LabelX";
        	this.LabelX.Size = new System.Drawing.Size(147, 34);
        	this.LabelX.TabIndex = 4;
        	this.LabelX.Text = "<b><font size=\'10\'>Przełączanie pomiędzy <br>widokami</br></font></b>";
        	this.LabelX.TextLineAlignment = System.Drawing.StringAlignment.Near;
        	this.LabelX.WordWrap = true;
        	// 
        	// BtnOK
        	// 
        	this.BtnOK.Location = new System.Drawing.Point(17, 83);
        	this.BtnOK.Name = "BtnOK";
        	this.BtnOK.Size = new System.Drawing.Size(75, 23);
        	this.BtnOK.TabIndex = 5;
        	this.BtnOK.Text = "Rozumiem";
        	this.BtnOK.UseVisualStyleBackColor = true;
        	this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
        	// 
        	// ToolTipBalloon
        	// 
        	this.AlertAnimation = DevComponents.DotNetBar.eAlertAnimation.None;
        	this.AutoCloseTimeOut = 20;
        	this.BackColor = System.Drawing.Color.White;
        	this.BackColor2 = System.Drawing.Color.White;
        	this.ClientSize = new System.Drawing.Size(191, 113);
        	this.Controls.Add(this.BtnOK);
        	this.Controls.Add(this.LabelX);
        	this.ForeColor = System.Drawing.Color.Black;
        	this.Location = new System.Drawing.Point(0, 0);
        	this.Name = "ToolTipBalloon";
        	this.ShowCloseButton = false;
        	this.ShowIcon = false;
        	this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MKToolTip_MouseMove);
        	this.ResumeLayout(false);
        	this.PerformLayout();
        }

        private DevComponents.DotNetBar.LabelX LabelX;
        private System.Windows.Forms.Button BtnOK;

#endregion
    }
}
