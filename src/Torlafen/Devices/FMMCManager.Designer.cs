namespace Torlafen.Devices
{
	partial class FMMCManager
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMMCManager));
			Torlafen.CommonComp.StandardProgressBar standardProgressBar1 = new Torlafen.CommonComp.StandardProgressBar();
			Torlafen.CommonComp.ConnectingProgressBar connectingProgressBar1 = new Torlafen.CommonComp.ConnectingProgressBar();
			this.LvTasks = new System.Windows.Forms.ListView();
			this.ColTask = new System.Windows.Forms.ColumnHeader();
			this.ColEndTime = new System.Windows.Forms.ColumnHeader();
			this.ColDescription = new System.Windows.Forms.ColumnHeader();
			this.ProcessImgLst = new System.Windows.Forms.ImageList(this.components);
			this.BtnRead = new System.Windows.Forms.Button();
			this.LProcessStatus = new System.Windows.Forms.Label();
			this.LExpireTime = new System.Windows.Forms.Label();
			this.LRemainingTime = new System.Windows.Forms.Label();
			this.BtnStop = new System.Windows.Forms.Button();
			this.PxImage = new System.Windows.Forms.PictureBox();
			this.FormLogo = new Torlafen.CommonComp.SaveCancelLogo();
			this.SendProgressBar = new Torlafen.CommonComp.StdProgressBar(this.components);
			this.BtnSend = new System.Windows.Forms.Button();
			this.ReadProgressBar = new Torlafen.CommonComp.AnimatedProgressBar(this.components);
			this.LExpireTimeVal = new System.Windows.Forms.Label();
			this.LRemainingTimeVal = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.PxImage)).BeginInit();
			this.SuspendLayout();
			// 
			// LvTasks
			// 
			this.LvTasks.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.ColTask,
			this.ColEndTime,
			this.ColDescription});
			this.LvTasks.FullRowSelect = true;
			this.LvTasks.HideSelection = false;
			this.LvTasks.Location = new System.Drawing.Point(12, 119);
			this.LvTasks.MultiSelect = false;
			this.LvTasks.Name = "LvTasks";
			this.LvTasks.Size = new System.Drawing.Size(570, 195);
			this.LvTasks.SmallImageList = this.ProcessImgLst;
			this.LvTasks.TabIndex = 3;
			this.LvTasks.UseCompatibleStateImageBehavior = false;
			this.LvTasks.View = System.Windows.Forms.View.Details;
			// 
			// ColTask
			// 
			this.ColTask.Text = "Zadanie";
			this.ColTask.Width = 170;
			// 
			// ColEndTime
			// 
			this.ColEndTime.Text = "Czas";
			this.ColEndTime.Width = 125;
			// 
			// ColDescription
			// 
			this.ColDescription.Text = "Opis";
			this.ColDescription.Width = 245;
			// 
			// ProcessImgLst
			// 
			this.ProcessImgLst.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ProcessImgLst.ImageStream")));
			this.ProcessImgLst.TransparentColor = System.Drawing.Color.Transparent;
			this.ProcessImgLst.Images.SetKeyName(0, "WaitCircle.png");
			this.ProcessImgLst.Images.SetKeyName(1, "ProcessCircle.png");
			this.ProcessImgLst.Images.SetKeyName(2, "OKCircle.png");
			this.ProcessImgLst.Images.SetKeyName(3, "ErrorCircle.png");
			// 
			// BtnRead
			// 
			this.BtnRead.Location = new System.Drawing.Point(507, 11);
			this.BtnRead.Name = "BtnRead";
			this.BtnRead.Size = new System.Drawing.Size(75, 23);
			this.BtnRead.TabIndex = 0;
			this.BtnRead.Text = "Odczytaj";
			this.BtnRead.UseVisualStyleBackColor = true;
			this.BtnRead.Click += new System.EventHandler(this.OnBtnReadClick);
			// 
			// LProcessStatus
			// 
			this.LProcessStatus.AutoSize = true;
			this.LProcessStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.LProcessStatus.Location = new System.Drawing.Point(121, 14);
			this.LProcessStatus.Name = "LProcessStatus";
			this.LProcessStatus.Size = new System.Drawing.Size(123, 19);
			this.LProcessStatus.TabIndex = 3;
			this.LProcessStatus.Text = "Process status";
			// 
			// LExpireTime
			// 
			this.LExpireTime.AutoSize = true;
			this.LExpireTime.Location = new System.Drawing.Point(122, 44);
			this.LExpireTime.Name = "LExpireTime";
			this.LExpireTime.Size = new System.Drawing.Size(55, 13);
			this.LExpireTime.TabIndex = 4;
			this.LExpireTime.Text = "Upłynęło:";
			// 
			// LRemainingTime
			// 
			this.LRemainingTime.AutoSize = true;
			this.LRemainingTime.Location = new System.Drawing.Point(122, 65);
			this.LRemainingTime.Name = "LRemainingTime";
			this.LRemainingTime.Size = new System.Drawing.Size(58, 13);
			this.LRemainingTime.TabIndex = 5;
			this.LRemainingTime.Text = "Pozostało:";
			// 
			// BtnStop
			// 
			this.BtnStop.Enabled = false;
			this.BtnStop.Location = new System.Drawing.Point(507, 88);
			this.BtnStop.Name = "BtnStop";
			this.BtnStop.Size = new System.Drawing.Size(75, 23);
			this.BtnStop.TabIndex = 2;
			this.BtnStop.Text = "Przerwij";
			this.BtnStop.UseVisualStyleBackColor = true;
			this.BtnStop.Click += new System.EventHandler(this.OnBtnStopClick);
			// 
			// PxImage
			// 
			this.PxImage.Image = global::Torlafen.Devices.Properties.Resources.SDCardTransferToSerwer;
			this.PxImage.InitialImage = global::Torlafen.Devices.Properties.Resources.SDCardTransferToSerwer;
			this.PxImage.Location = new System.Drawing.Point(12, 11);
			this.PxImage.Name = "PxImage";
			this.PxImage.Size = new System.Drawing.Size(100, 100);
			this.PxImage.TabIndex = 6;
			this.PxImage.TabStop = false;
			// 
			// FormLogo
			// 
			this.FormLogo.ButtonSaveEnabled = false;
			this.FormLogo.ButtonSaveVisible = false;
			this.FormLogo.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.FormLogo.Location = new System.Drawing.Point(0, 326);
			this.FormLogo.MinimumSize = new System.Drawing.Size(0, 48);
			this.FormLogo.Name = "FormLogo";
			this.FormLogo.Size = new System.Drawing.Size(594, 48);
			this.FormLogo.TabIndex = 4;
			this.FormLogo.ClickHelp += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.OnHelpClick);
			this.FormLogo.ClickCancel += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.OnCancelClick);
			// 
			// SendProgressBar
			// 
			this.SendProgressBar.AltForeColor = System.Drawing.Color.White;
			this.SendProgressBar.ColorSchema = standardProgressBar1;
			this.SendProgressBar.Location = new System.Drawing.Point(125, 89);
			this.SendProgressBar.MarqueePercentage = 25;
			this.SendProgressBar.MarqueeSpeed = 30;
			this.SendProgressBar.MarqueeStep = 1;
			this.SendProgressBar.Maximum = 100;
			this.SendProgressBar.Minimum = 0;
			this.SendProgressBar.Name = "SendProgressBar";
			this.SendProgressBar.ProgressPadding = 0;
			this.SendProgressBar.ProgressType = ProgressODoom.ProgressType.Smooth;
			this.SendProgressBar.ShowPercentage = true;
			this.SendProgressBar.Size = new System.Drawing.Size(372, 21);
			this.SendProgressBar.TabIndex = 9;
			this.SendProgressBar.Value = 0;
			this.SendProgressBar.Visible = false;
			// 
			// BtnSend
			// 
			this.BtnSend.Location = new System.Drawing.Point(507, 49);
			this.BtnSend.Name = "BtnSend";
			this.BtnSend.Size = new System.Drawing.Size(75, 23);
			this.BtnSend.TabIndex = 1;
			this.BtnSend.Text = "Wyślij";
			this.BtnSend.UseVisualStyleBackColor = true;
			this.BtnSend.Click += new System.EventHandler(this.OnBtnSendClick);
			// 
			// ReadProgressBar
			// 
			this.ReadProgressBar.AltForeColor = System.Drawing.Color.White;
			this.ReadProgressBar.ColorSchema = connectingProgressBar1;
			this.ReadProgressBar.Location = new System.Drawing.Point(125, 89);
			this.ReadProgressBar.MarqueePercentage = 25;
			this.ReadProgressBar.MarqueeSpeed = 10;
			this.ReadProgressBar.MarqueeStep = 1;
			this.ReadProgressBar.Maximum = 100;
			this.ReadProgressBar.Minimum = 0;
			this.ReadProgressBar.Name = "ReadProgressBar";
			this.ReadProgressBar.ProgressPadding = 0;
			this.ReadProgressBar.ProgressType = ProgressODoom.ProgressType.Smooth;
			this.ReadProgressBar.ShowPercentage = false;
			this.ReadProgressBar.Size = new System.Drawing.Size(372, 21);
			this.ReadProgressBar.TabIndex = 11;
			this.ReadProgressBar.Value = 0;
			// 
			// LExpireTimeVal
			// 
			this.LExpireTimeVal.AutoSize = true;
			this.LExpireTimeVal.Location = new System.Drawing.Point(200, 44);
			this.LExpireTimeVal.Name = "LExpireTimeVal";
			this.LExpireTimeVal.Size = new System.Drawing.Size(19, 13);
			this.LExpireTimeVal.TabIndex = 12;
			this.LExpireTimeVal.Text = "-   ";
			// 
			// LRemainingTimeVal
			// 
			this.LRemainingTimeVal.AutoSize = true;
			this.LRemainingTimeVal.Location = new System.Drawing.Point(200, 65);
			this.LRemainingTimeVal.Name = "LRemainingTimeVal";
			this.LRemainingTimeVal.Size = new System.Drawing.Size(19, 13);
			this.LRemainingTimeVal.TabIndex = 13;
			this.LRemainingTimeVal.Text = "-   ";
			// 
			// FMMCManager
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(594, 374);
			this.Controls.Add(this.LRemainingTimeVal);
			this.Controls.Add(this.LExpireTimeVal);
			this.Controls.Add(this.ReadProgressBar);
			this.Controls.Add(this.BtnSend);
			this.Controls.Add(this.SendProgressBar);
			this.Controls.Add(this.FormLogo);
			this.Controls.Add(this.BtnStop);
			this.Controls.Add(this.PxImage);
			this.Controls.Add(this.LRemainingTime);
			this.Controls.Add(this.LExpireTime);
			this.Controls.Add(this.LProcessStatus);
			this.Controls.Add(this.BtnRead);
			this.Controls.Add(this.LvTasks);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "FMMCManager";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "MMCManager";
			this.Shown += new System.EventHandler(this.OnFormShown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
			((System.ComponentModel.ISupportInitialize)(this.PxImage)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.ListView LvTasks;
		private System.Windows.Forms.Button BtnRead;
		private System.Windows.Forms.Label LProcessStatus;
		private System.Windows.Forms.Label LExpireTime;
		private System.Windows.Forms.Label LRemainingTime;
		private System.Windows.Forms.ColumnHeader ColTask;
		private System.Windows.Forms.ColumnHeader ColEndTime;
		private System.Windows.Forms.ColumnHeader ColDescription;
		private System.Windows.Forms.PictureBox PxImage;
		private System.Windows.Forms.Button BtnStop;
		private System.Windows.Forms.ImageList ProcessImgLst;
		private Torlafen.CommonComp.SaveCancelLogo FormLogo;
		private Torlafen.CommonComp.StdProgressBar SendProgressBar;
		private System.Windows.Forms.Button BtnSend;
		private Torlafen.CommonComp.AnimatedProgressBar ReadProgressBar;
		private System.Windows.Forms.Label LExpireTimeVal;
		private System.Windows.Forms.Label LRemainingTimeVal;
	}
}
