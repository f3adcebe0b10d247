using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.CommonComp;

namespace Torlafen.Status
{
	public partial class StatusCfgCanv : UserControl, Kernel.IConfigCanvas
	{
		#region Windows Form Designer Generated Code
        //Required designer variable.
        private System.ComponentModel.Container components = null;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough]private void InitializeComponent()
		{
		    this.BevelMap = new Torlafen.Kernel.BevelLine();
		    this.BevelOther = new Torlafen.Kernel.BevelLine();
		    this.CBZoom = new DevComponents.DotNetBar.Controls.ComboBoxEx();
		    this.CBoxSound = new System.Windows.Forms.CheckBox();
		    this.BtnChooseSound = new System.Windows.Forms.Button();
		    this.EBoxSound = new System.Windows.Forms.TextBox();
		    this.LabelZoom = new System.Windows.Forms.Label();
		    this.LabelSound = new System.Windows.Forms.Label();
		    this.CBoxOnLine = new System.Windows.Forms.CheckBox();
		    this.TBoxOld = new Torlafen.CommonComp.NumericTextBox();
		    this.TBoxNonActual = new Torlafen.CommonComp.NumericTextBox();
		    this.LabelOld = new System.Windows.Forms.Label();
		    this.LabelNonActual = new System.Windows.Forms.Label();
		    this.LabelMin1 = new System.Windows.Forms.Label();
		    this.LabelMin2 = new System.Windows.Forms.Label();
		    this.CBoxReciveStatusData = new System.Windows.Forms.CheckBox();
		    this.CBoxAddToAllForms = new System.Windows.Forms.CheckBox();
		    this.BtnDelSettings = new System.Windows.Forms.Button();
		    this.LabelResetViewInfo = new System.Windows.Forms.Label();
		    this.ChBoxShowSN = new System.Windows.Forms.CheckBox();
		    this.ChBoxDoubleWidth = new System.Windows.Forms.CheckBox();
		    this.CBoxShortFrame = new System.Windows.Forms.CheckBox();
		    this.CBoxFrameDriver = new System.Windows.Forms.CheckBox();
		    this.SuspendLayout();
		    // 
		    // BevelMap
		    // 
		    this.BevelMap.Angle = 90;
		    this.BevelMap.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
		    this.BevelMap.ForeColor = System.Drawing.Color.DarkBlue;
		    this.BevelMap.Location = new System.Drawing.Point(16, 3);
		    this.BevelMap.Name = "BevelMap";
		    this.BevelMap.Size = new System.Drawing.Size(421, 18);
		    this.BevelMap.TabIndex = 18;
		    this.BevelMap.Text = "Mapa statusowa";
		    this.BevelMap.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
							| System.Windows.Forms.AnchorStyles.Right)));
		    // 
		    // BevelOther
		    // 
		    this.BevelOther.Angle = 90;
		    this.BevelOther.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
		    this.BevelOther.ForeColor = System.Drawing.Color.DarkBlue;
		    this.BevelOther.Location = new System.Drawing.Point(16, 91);
		    this.BevelOther.Name = "BevelOther";
		    this.BevelOther.Size = new System.Drawing.Size(421, 18);
		    this.BevelOther.TabIndex = 23;
		    this.BevelOther.Text = "Inne";
		    this.BevelOther.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
							| System.Windows.Forms.AnchorStyles.Right)));
		    // 
		    // CBZoom
		    // 
		    this.CBZoom.DisplayMember = "Text";
		    this.CBZoom.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
		    this.CBZoom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		    this.CBZoom.FormattingEnabled = true;
		    this.CBZoom.ItemHeight = 14;
		    this.CBZoom.Location = new System.Drawing.Point(169, 24);
		    this.CBZoom.Name = "CBZoom";
		    this.CBZoom.Size = new System.Drawing.Size(100, 20);
		    this.CBZoom.TabIndex = 3;
		    // 
		    // CBoxSound
		    // 
		    this.CBoxSound.AutoSize = true;
		    this.CBoxSound.Location = new System.Drawing.Point(16, 114);
		    this.CBoxSound.Name = "CBoxSound";
		    this.CBoxSound.Size = new System.Drawing.Size(198, 17);
		    this.CBoxSound.TabIndex = 4;
		    this.CBoxSound.Text = "Odtwórz dźwięk przy zmianie statusu";
		    this.CBoxSound.UseVisualStyleBackColor = true;
		    this.CBoxSound.CheckedChanged += new System.EventHandler(this.CBoxSound_CheckedChanged);
		    // 
		    // BtnChooseSound
		    // 
		    this.BtnChooseSound.Location = new System.Drawing.Point(410, 133);
		    this.BtnChooseSound.Name = "BtnChooseSound";
		    this.BtnChooseSound.Size = new System.Drawing.Size(27, 23);
		    this.BtnChooseSound.TabIndex = 6;
		    this.BtnChooseSound.Text = "...";
		    this.BtnChooseSound.UseVisualStyleBackColor = true;
		    this.BtnChooseSound.Click += new System.EventHandler(this.BtnChooseSound_Click);
		    this.BtnChooseSound.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		    // 
		    // EBoxSound
		    // 
		    this.EBoxSound.Location = new System.Drawing.Point(99, 134);
		    this.EBoxSound.MaxLength = 250;
		    this.EBoxSound.Name = "EBoxSound";
		    this.EBoxSound.Size = new System.Drawing.Size(305, 20);
		    this.EBoxSound.TabIndex = 5;
		    this.EBoxSound.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
							| System.Windows.Forms.AnchorStyles.Right)));
		    // 
		    // LabelZoom
		    // 
		    this.LabelZoom.Location = new System.Drawing.Point(16, 26);
		    this.LabelZoom.Name = "LabelZoom";
		    this.LabelZoom.Size = new System.Drawing.Size(147, 16);
		    this.LabelZoom.TabIndex = 37;
		    this.LabelZoom.Text = "Początkowe powiększenie";
		    // 
		    // LabelSound
		    // 
		    this.LabelSound.Location = new System.Drawing.Point(16, 136);
		    this.LabelSound.Name = "LabelSound";
		    this.LabelSound.Size = new System.Drawing.Size(80, 16);
		    this.LabelSound.TabIndex = 38;
		    this.LabelSound.Text = "Plik dźwiękowy";
		    // 
		    // CBoxOnLine
		    // 
		    this.CBoxOnLine.AutoSize = true;
		    this.CBoxOnLine.Location = new System.Drawing.Point(16, 157);
		    this.CBoxOnLine.Name = "CBoxOnLine";
		    this.CBoxOnLine.Size = new System.Drawing.Size(154, 17);
		    this.CBoxOnLine.TabIndex = 7;
		    this.CBoxOnLine.Text = "Pokaż tylko obiekty On-line";
		    this.CBoxOnLine.UseVisualStyleBackColor = true;
		    // 
		    // TBoxOld
		    // 
		    this.TBoxOld.Location = new System.Drawing.Point(202, 198);
		    this.TBoxOld.Name = "TBoxOld";
		    this.TBoxOld.Size = new System.Drawing.Size(60, 20);
		    this.TBoxOld.TabIndex = 9;
		    this.TBoxOld.Text = "120";
		    // 
		    // TBoxNonActual
		    // 
		    this.TBoxNonActual.Location = new System.Drawing.Point(202, 177);
		    this.TBoxNonActual.Name = "TBoxNonActual";
		    this.TBoxNonActual.Size = new System.Drawing.Size(60, 20);
		    this.TBoxNonActual.TabIndex = 8;
		    this.TBoxNonActual.Text = "10";
		    // 
		    // LabelOld
		    // 
		    this.LabelOld.Location = new System.Drawing.Point(16, 200);
		    this.LabelOld.Name = "LabelOld";
		    this.LabelOld.Size = new System.Drawing.Size(173, 16);
		    this.LabelOld.TabIndex = 9;
		    this.LabelOld.Text = "Oznacz dane jako przestarzałe po:";
		    // 
		    // LabelNonActual
		    // 
		    this.LabelNonActual.Location = new System.Drawing.Point(16, 179);
		    this.LabelNonActual.Name = "LabelNonActual";
		    this.LabelNonActual.Size = new System.Drawing.Size(183, 16);
		    this.LabelNonActual.TabIndex = 7;
		    this.LabelNonActual.Text = "Oznacz dane jako nieaktualne po:";
		    // 
		    // LabelMin1
		    // 
		    this.LabelMin1.Location = new System.Drawing.Point(268, 179);
		    this.LabelMin1.Name = "LabelMin1";
		    this.LabelMin1.Size = new System.Drawing.Size(63, 16);
		    this.LabelMin1.TabIndex = 44;
		    this.LabelMin1.Text = "minutach";
		    // 
		    // LabelMin2
		    // 
		    this.LabelMin2.Location = new System.Drawing.Point(268, 200);
		    this.LabelMin2.Name = "LabelMin2";
		    this.LabelMin2.Size = new System.Drawing.Size(63, 16);
		    this.LabelMin2.TabIndex = 45;
		    this.LabelMin2.Text = "minutach";
		    // 
		    // CBoxReciveStatusData
		    // 
		    this.CBoxReciveStatusData.AutoSize = true;
		    this.CBoxReciveStatusData.Location = new System.Drawing.Point(16, 221);
		    this.CBoxReciveStatusData.Name = "CBoxReciveStatusData";
		    this.CBoxReciveStatusData.Size = new System.Drawing.Size(265, 17);
		    this.CBoxReciveStatusData.TabIndex = 10;
		    this.CBoxReciveStatusData.Text = "Nasłuchuj danych statusowych po starcie aplikacji";
		    this.CBoxReciveStatusData.UseVisualStyleBackColor = true;
		    // 
		    // CBoxAddToAllForms
		    // 
		    this.CBoxAddToAllForms.AutoSize = true;
		    this.CBoxAddToAllForms.Location = new System.Drawing.Point(16, 243);
		    this.CBoxAddToAllForms.Name = "CBoxAddToAllForms";
		    this.CBoxAddToAllForms.Size = new System.Drawing.Size(314, 17);
		    this.CBoxAddToAllForms.TabIndex = 11;
		    this.CBoxAddToAllForms.Text = "Obiekty monitorowane dodaj do wszystkich form statusowych";
		    this.CBoxAddToAllForms.UseVisualStyleBackColor = true;
		    // 
		    // BtnDelSettings
		    // 
		    this.BtnDelSettings.Location = new System.Drawing.Point(16, 341);
		    this.BtnDelSettings.Name = "BtnDelSettings";
		    this.BtnDelSettings.Size = new System.Drawing.Size(180, 23);
		    this.BtnDelSettings.TabIndex = 46;
		    this.BtnDelSettings.Text = "button1";
		    this.BtnDelSettings.UseVisualStyleBackColor = true;
		    this.BtnDelSettings.Click += new System.EventHandler(this.OnBtnDelSettingsClick);
		    // 
		    // LabelResetViewInfo
		    // 
		    this.LabelResetViewInfo.Location = new System.Drawing.Point(16, 309);
		    this.LabelResetViewInfo.Name = "LabelResetViewInfo";
		    this.LabelResetViewInfo.Size = new System.Drawing.Size(421, 27);
		    this.LabelResetViewInfo.TabIndex = 47;
		    this.LabelResetViewInfo.Text = "label1";
		    this.LabelResetViewInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
							| System.Windows.Forms.AnchorStyles.Right)));
		    // 
		    // ChBoxShowSN
		    // 
		    this.ChBoxShowSN.AutoSize = true;
		    this.ChBoxShowSN.Location = new System.Drawing.Point(16, 265);
		    this.ChBoxShowSN.Name = "ChBoxShowSN";
		    this.ChBoxShowSN.Size = new System.Drawing.Size(151, 17);
		    this.ChBoxShowSN.TabIndex = 48;
		    this.ChBoxShowSN.Text = "Wyświetl numery urządzeń";
		    this.ChBoxShowSN.UseVisualStyleBackColor = true;
		    // 
		    // ChBoxDoubleWidth
		    // 
		    this.ChBoxDoubleWidth.AutoSize = true;
		    this.ChBoxDoubleWidth.Location = new System.Drawing.Point(16, 287);
		    this.ChBoxDoubleWidth.Name = "ChBoxDoubleWidth";
		    this.ChBoxDoubleWidth.Size = new System.Drawing.Size(161, 17);
		    this.ChBoxDoubleWidth.TabIndex = 49;
		    this.ChBoxDoubleWidth.Text = "Podwójna wysokość wiersza";
		    this.ChBoxDoubleWidth.UseVisualStyleBackColor = true;
		    this.ChBoxDoubleWidth.Visible = false;
		    // 
		    // CBoxShortFrame
		    // 
		    this.CBoxShortFrame.AutoSize = true;
		    this.CBoxShortFrame.Location = new System.Drawing.Point(16, 47);
		    this.CBoxShortFrame.Name = "CBoxShortFrame";
		    this.CBoxShortFrame.Size = new System.Drawing.Size(246, 17);
		    this.CBoxShortFrame.TabIndex = 50;
		    this.CBoxShortFrame.Text = "Skrócone opisy pojazdów na mapie statusowej";
		    this.CBoxShortFrame.UseVisualStyleBackColor = true;
		    // 
		    // CBoxFrameDriver
		    // 
		    this.CBoxFrameDriver.AutoSize = true;
		    this.CBoxFrameDriver.Location = new System.Drawing.Point(16, 69);
		    this.CBoxFrameDriver.Name = "CBoxFrameDriver";
		    this.CBoxFrameDriver.Size = new System.Drawing.Size(327, 17);
		    this.CBoxFrameDriver.TabIndex = 51;
		    this.CBoxFrameDriver.Text = "Informacja o kierowcy w opisach pojazdów na mapie statusowej";
		    this.CBoxFrameDriver.UseVisualStyleBackColor = true;
		    // 
		    // StatusCfgCanv
		    // 
		    this.AutoScaleMode = AutoScaleMode.None;
		    this.Controls.Add(this.CBoxFrameDriver);
		    this.Controls.Add(this.CBoxShortFrame);
		    this.Controls.Add(this.ChBoxDoubleWidth);
		    this.Controls.Add(this.ChBoxShowSN);
		    this.Controls.Add(this.LabelResetViewInfo);
		    this.Controls.Add(this.BtnDelSettings);
		    this.Controls.Add(this.CBoxAddToAllForms);
		    this.Controls.Add(this.CBoxReciveStatusData);
		    this.Controls.Add(this.LabelMin2);
		    this.Controls.Add(this.LabelMin1);
		    this.Controls.Add(this.LabelNonActual);
		    this.Controls.Add(this.LabelOld);
		    this.Controls.Add(this.TBoxNonActual);
		    this.Controls.Add(this.TBoxOld);
		    this.Controls.Add(this.CBoxOnLine);
		    this.Controls.Add(this.LabelSound);
		    this.Controls.Add(this.LabelZoom);
		    this.Controls.Add(this.BtnChooseSound);
		    this.Controls.Add(this.EBoxSound);
		    this.Controls.Add(this.CBoxSound);
		    this.Controls.Add(this.CBZoom);
		    this.Controls.Add(this.BevelOther);
		    this.Controls.Add(this.BevelMap);
		    this.Name = "StatusCfgCanv";
		    this.Size = new System.Drawing.Size(452, 376);
		    this.ResumeLayout(false);
		    this.PerformLayout();
		}
		#endregion
		
		Kernel.BevelLine BevelMap;
		Kernel.BevelLine BevelOther;
		DevComponents.DotNetBar.Controls.ComboBoxEx CBZoom;
		CheckBox CBoxSound;
		Button BtnChooseSound;
		TextBox EBoxSound;
		Label LabelZoom;
		Label LabelSound;
		CheckBox CBoxOnLine;
		NumericTextBox TBoxOld;
		NumericTextBox TBoxNonActual;
		Label LabelOld;
		Label LabelNonActual;
		Label LabelMin1;
		Label LabelMin2;
		CheckBox CBoxReciveStatusData;
		CheckBox CBoxAddToAllForms;
		private bool mGroupsDeleted;
		private Button BtnDelSettings;
		private Label LabelResetViewInfo;
		private CheckBox ChBoxShowSN;
		private CheckBox ChBoxDoubleWidth;
		private CheckBox CBoxShortFrame;
		private CheckBox CBoxFrameDriver;
	}
}
