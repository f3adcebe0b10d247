namespace Torlafen.MapControl
{
    partial class MapCtrl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Kod generowany przez Projektanta składników

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ToolPanel = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.EditorPanel = new System.Windows.Forms.Panel();
            this.BtnPolyline = new System.Windows.Forms.Button();
            this.BtnPolygone = new System.Windows.Forms.Button();
            this.BtnCircle = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.SaveBtn = new System.Windows.Forms.Button();
            this.Timer1 = new System.Windows.Forms.Timer(this.components);
            this.AnimationPanel = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.LabelPoints = new System.Windows.Forms.Label();
            this.LabelSpeed = new System.Windows.Forms.Label();
            this.LabelInterval = new System.Windows.Forms.Label();
            this.SliderAnimation = new DevComponents.DotNetBar.Controls.Slider();
            this.BtnMinSpeed = new System.Windows.Forms.Button();
            this.BackwardBtn = new System.Windows.Forms.Button();
            this.BtnExitAnim = new System.Windows.Forms.Button();
            this.BtnMaxSpeed = new System.Windows.Forms.Button();
            this.ForwardBtn = new System.Windows.Forms.Button();
            this.PauseBtn = new System.Windows.Forms.Button();
            this.StopBtn = new System.Windows.Forms.Button();
            this.PlayBtn = new System.Windows.Forms.Button();
            this.TimerAnimation = new System.Windows.Forms.Timer(this.components);
            this.LinkLabelAuthors = new System.Windows.Forms.LinkLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.EmapaBtn = new DevComponents.DotNetBar.ButtonX();
            this.OpenStreetMapBtn = new DevComponents.DotNetBar.ButtonX();
            this.MapaPBox = new System.Windows.Forms.PictureBox();
            this.ZoomSL = new DevComponents.DotNetBar.Controls.Slider();
            this.MapToolTips = new System.Windows.Forms.ToolTip(this.components);
            this.ToolPanel.SuspendLayout();
            this.EditorPanel.SuspendLayout();
            this.AnimationPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MapaPBox)).BeginInit();
            this.MapaPBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // ToolPanel
            // 
            this.ToolPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.ToolPanel.Controls.Add(this.button1);
            this.ToolPanel.Controls.Add(this.label4);
            this.ToolPanel.Controls.Add(this.label3);
            this.ToolPanel.Controls.Add(this.label2);
            this.ToolPanel.Controls.Add(this.label1);
            this.ToolPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ToolPanel.Location = new System.Drawing.Point(0, 397);
            this.ToolPanel.Name = "ToolPanel";
            this.ToolPanel.Size = new System.Drawing.Size(796, 55);
            this.ToolPanel.TabIndex = 2;
            this.ToolPanel.Visible = false;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(747, 28);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(46, 23);
            this.button1.TabIndex = 4;
            this.button1.Text = "Board";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(333, 33);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(35, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "label4";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(29, 33);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "label3";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(29, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(37, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Kursor";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(29, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Middle";
            // 
            // EditorPanel
            // 
            this.EditorPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.EditorPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.EditorPanel.Controls.Add(this.BtnPolyline);
            this.EditorPanel.Controls.Add(this.BtnPolygone);
            this.EditorPanel.Controls.Add(this.BtnCircle);
            this.EditorPanel.Controls.Add(this.label5);
            this.EditorPanel.Controls.Add(this.CancelBtn);
            this.EditorPanel.Controls.Add(this.SaveBtn);
            this.EditorPanel.Location = new System.Drawing.Point(50, 4);
            this.EditorPanel.Name = "EditorPanel";
            this.EditorPanel.Size = new System.Drawing.Size(202, 76);
            this.EditorPanel.TabIndex = 3;
            this.EditorPanel.Visible = false;
            // 
            // BtnPolyline
            // 
            this.BtnPolyline.Location = new System.Drawing.Point(116, 22);
            this.BtnPolyline.Name = "BtnPolyline";
            this.BtnPolyline.Size = new System.Drawing.Size(24, 24);
            this.BtnPolyline.TabIndex = 3;
            this.BtnPolyline.UseVisualStyleBackColor = true;
            this.BtnPolyline.Click += new System.EventHandler(this.BtnPolyline_Click);
            // 
            // BtnPolygone
            // 
            this.BtnPolygone.Location = new System.Drawing.Point(86, 22);
            this.BtnPolygone.Name = "BtnPolygone";
            this.BtnPolygone.Size = new System.Drawing.Size(24, 24);
            this.BtnPolygone.TabIndex = 3;
            this.BtnPolygone.UseVisualStyleBackColor = true;
            this.BtnPolygone.Click += new System.EventHandler(this.BtnPolygone_Click);
            // 
            // BtnCircle
            // 
            this.BtnCircle.Location = new System.Drawing.Point(57, 22);
            this.BtnCircle.Name = "BtnCircle";
            this.BtnCircle.Size = new System.Drawing.Size(24, 24);
            this.BtnCircle.TabIndex = 3;
            this.BtnCircle.UseVisualStyleBackColor = true;
            this.BtnCircle.Click += new System.EventHandler(this.BtnCircle_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label5.Location = new System.Drawing.Point(10, 6);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(182, 16);
            this.label5.TabIndex = 2;
            this.label5.Text = "TRYB EDYCJI OBSZARU";
            // 
            // CancelBtn
            // 
            this.CancelBtn.Location = new System.Drawing.Point(110, 47);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 1;
            this.CancelBtn.Text = "Anuluj";
            this.CancelBtn.UseVisualStyleBackColor = true;
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // SaveBtn
            // 
            this.SaveBtn.Location = new System.Drawing.Point(12, 47);
            this.SaveBtn.Name = "SaveBtn";
            this.SaveBtn.Size = new System.Drawing.Size(75, 23);
            this.SaveBtn.TabIndex = 0;
            this.SaveBtn.Text = "Akceptuj";
            this.SaveBtn.UseVisualStyleBackColor = true;
            this.SaveBtn.Click += new System.EventHandler(this.SaveBtn_Click);
            // 
            // Timer1
            // 
            this.Timer1.Interval = 300;
            this.Timer1.Tick += new System.EventHandler(this.Timer1_Tick);
            // 
            // AnimationPanel
            // 
            this.AnimationPanel.BackColor = System.Drawing.SystemColors.Control;
            this.AnimationPanel.Controls.Add(this.label7);
            this.AnimationPanel.Controls.Add(this.label6);
            this.AnimationPanel.Controls.Add(this.LabelPoints);
            this.AnimationPanel.Controls.Add(this.LabelSpeed);
            this.AnimationPanel.Controls.Add(this.LabelInterval);
            this.AnimationPanel.Controls.Add(this.SliderAnimation);
            this.AnimationPanel.Controls.Add(this.BtnMinSpeed);
            this.AnimationPanel.Controls.Add(this.BackwardBtn);
            this.AnimationPanel.Controls.Add(this.BtnExitAnim);
            this.AnimationPanel.Controls.Add(this.BtnMaxSpeed);
            this.AnimationPanel.Controls.Add(this.ForwardBtn);
            this.AnimationPanel.Controls.Add(this.PauseBtn);
            this.AnimationPanel.Controls.Add(this.StopBtn);
            this.AnimationPanel.Controls.Add(this.PlayBtn);
            this.AnimationPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.AnimationPanel.Location = new System.Drawing.Point(0, 340);
            this.AnimationPanel.Name = "AnimationPanel";
            this.AnimationPanel.Size = new System.Drawing.Size(796, 57);
            this.AnimationPanel.TabIndex = 4;
            this.AnimationPanel.Visible = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label7.Location = new System.Drawing.Point(159, 24);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(60, 9);
            this.label7.TabIndex = 19;
            this.label7.Text = "PUNKTY TRAS";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label6.Location = new System.Drawing.Point(366, 24);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(31, 9);
            this.label6.TabIndex = 19;
            this.label6.Text = "SPEED";
            // 
            // LabelPoints
            // 
            this.LabelPoints.AutoSize = true;
            this.LabelPoints.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.5F);
            this.LabelPoints.Location = new System.Drawing.Point(159, 36);
            this.LabelPoints.Name = "LabelPoints";
            this.LabelPoints.Size = new System.Drawing.Size(10, 12);
            this.LabelPoints.TabIndex = 18;
            this.LabelPoints.Text = "0";
            // 
            // LabelSpeed
            // 
            this.LabelSpeed.AutoSize = true;
            this.LabelSpeed.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.5F);
            this.LabelSpeed.Location = new System.Drawing.Point(366, 36);
            this.LabelSpeed.Name = "LabelSpeed";
            this.LabelSpeed.Size = new System.Drawing.Size(10, 12);
            this.LabelSpeed.TabIndex = 18;
            this.LabelSpeed.Text = "5";
            // 
            // LabelInterval
            // 
            this.LabelInterval.AutoSize = true;
            this.LabelInterval.Location = new System.Drawing.Point(493, 28);
            this.LabelInterval.Name = "LabelInterval";
            this.LabelInterval.Size = new System.Drawing.Size(13, 13);
            this.LabelInterval.TabIndex = 16;
            this.LabelInterval.Text = "5";
            this.LabelInterval.Visible = false;
            // 
            // SliderAnimation
            // 
            // 
            // 
            // 
            this.SliderAnimation.BackgroundStyle.Class = "";
            this.SliderAnimation.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.SliderAnimation.Dock = System.Windows.Forms.DockStyle.Top;
            this.SliderAnimation.LabelVisible = false;
            this.SliderAnimation.LabelWidth = 5;
            this.SliderAnimation.Location = new System.Drawing.Point(0, 0);
            this.SliderAnimation.Margin = new System.Windows.Forms.Padding(6);
            this.SliderAnimation.Name = "SliderAnimation";
            this.SliderAnimation.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SliderAnimation.Size = new System.Drawing.Size(796, 16);
            this.SliderAnimation.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.SliderAnimation.TabIndex = 15;
            this.SliderAnimation.Value = 0;
            this.SliderAnimation.ValueChanged += new System.EventHandler(this.SliderAnimation_ValueChanged);
            // 
            // BtnMinSpeed
            // 
            this.BtnMinSpeed.Image = global::Torlafen.MapControl.Properties.Resources.VCRSkipBackNormal;
            this.BtnMinSpeed.Location = new System.Drawing.Point(297, 21);
            this.BtnMinSpeed.Name = "BtnMinSpeed";
            this.BtnMinSpeed.Size = new System.Drawing.Size(33, 32);
            this.BtnMinSpeed.TabIndex = 14;
            this.BtnMinSpeed.UseVisualStyleBackColor = true;
            this.BtnMinSpeed.Click += new System.EventHandler(this.BtnMinSpeed_Click);
            // 
            // BackwardBtn
            // 
            this.BackwardBtn.Image = global::Torlafen.MapControl.Properties.Resources.VCRSkanBackNormal;
            this.BackwardBtn.Location = new System.Drawing.Point(330, 21);
            this.BackwardBtn.Name = "BackwardBtn";
            this.BackwardBtn.Size = new System.Drawing.Size(33, 32);
            this.BackwardBtn.TabIndex = 14;
            this.BackwardBtn.UseVisualStyleBackColor = true;
            this.BackwardBtn.Click += new System.EventHandler(this.BackwardBtn_Click);
            // 
            // BtnExitAnim
            // 
            this.BtnExitAnim.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnExitAnim.Image = global::Torlafen.MapControl.Properties.Resources.ErrorCircle;
            this.BtnExitAnim.Location = new System.Drawing.Point(741, 21);
            this.BtnExitAnim.Name = "BtnExitAnim";
            this.BtnExitAnim.Size = new System.Drawing.Size(33, 32);
            this.BtnExitAnim.TabIndex = 14;
            this.BtnExitAnim.UseVisualStyleBackColor = true;
            this.BtnExitAnim.Click += new System.EventHandler(this.BtnExitAnim_Click);
            // 
            // BtnMaxSpeed
            // 
            this.BtnMaxSpeed.Image = global::Torlafen.MapControl.Properties.Resources.VCRSkipForwardNormal;
            this.BtnMaxSpeed.Location = new System.Drawing.Point(433, 21);
            this.BtnMaxSpeed.Name = "BtnMaxSpeed";
            this.BtnMaxSpeed.Size = new System.Drawing.Size(33, 32);
            this.BtnMaxSpeed.TabIndex = 14;
            this.BtnMaxSpeed.UseVisualStyleBackColor = true;
            this.BtnMaxSpeed.Click += new System.EventHandler(this.BtnMaxSpeed_Click);
            // 
            // ForwardBtn
            // 
            this.ForwardBtn.Image = global::Torlafen.MapControl.Properties.Resources.VCRSkanForwardNormal;
            this.ForwardBtn.Location = new System.Drawing.Point(399, 21);
            this.ForwardBtn.Name = "ForwardBtn";
            this.ForwardBtn.Size = new System.Drawing.Size(33, 32);
            this.ForwardBtn.TabIndex = 14;
            this.ForwardBtn.UseVisualStyleBackColor = true;
            this.ForwardBtn.Click += new System.EventHandler(this.ForwardBtn_Click);
            // 
            // PauseBtn
            // 
            this.PauseBtn.Image = global::Torlafen.MapControl.Properties.Resources.VCRPauseNormal;
            this.PauseBtn.Location = new System.Drawing.Point(84, 21);
            this.PauseBtn.Name = "PauseBtn";
            this.PauseBtn.Size = new System.Drawing.Size(33, 32);
            this.PauseBtn.TabIndex = 14;
            this.PauseBtn.UseVisualStyleBackColor = true;
            this.PauseBtn.Click += new System.EventHandler(this.PauseBtn_Click);
            // 
            // StopBtn
            // 
            this.StopBtn.Image = global::Torlafen.MapControl.Properties.Resources.VCRStopNormal;
            this.StopBtn.Location = new System.Drawing.Point(49, 21);
            this.StopBtn.Name = "StopBtn";
            this.StopBtn.Size = new System.Drawing.Size(33, 32);
            this.StopBtn.TabIndex = 14;
            this.StopBtn.UseVisualStyleBackColor = true;
            this.StopBtn.Click += new System.EventHandler(this.StopBtn_Click);
            // 
            // PlayBtn
            // 
            this.PlayBtn.Image = global::Torlafen.MapControl.Properties.Resources.VCRPlayNormal;
            this.PlayBtn.Location = new System.Drawing.Point(121, 21);
            this.PlayBtn.Name = "PlayBtn";
            this.PlayBtn.Size = new System.Drawing.Size(33, 32);
            this.PlayBtn.TabIndex = 14;
            this.PlayBtn.UseVisualStyleBackColor = true;
            this.PlayBtn.Click += new System.EventHandler(this.PlayBtn_Click);
            // 
            // TimerAnimation
            // 
            this.TimerAnimation.Interval = 500;
            this.TimerAnimation.Tick += new System.EventHandler(this.TimerAnimation_Tick);
            // 
            // LinkLabelAuthors
            // 
            this.LinkLabelAuthors.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.LinkLabelAuthors.AutoSize = true;
            this.LinkLabelAuthors.BackColor = System.Drawing.Color.WhiteSmoke;
            this.LinkLabelAuthors.ForeColor = System.Drawing.SystemColors.ControlText;
            this.LinkLabelAuthors.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(168)))));
            this.LinkLabelAuthors.Location = new System.Drawing.Point(625, 323);
            this.LinkLabelAuthors.Name = "LinkLabelAuthors";
            this.LinkLabelAuthors.Size = new System.Drawing.Size(166, 13);
            this.LinkLabelAuthors.TabIndex = 2;
            this.LinkLabelAuthors.TabStop = true;
            this.LinkLabelAuthors.Text = "Źródło mapy: OpenStreetMap.org";
            this.LinkLabelAuthors.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(168)))));
            this.LinkLabelAuthors.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkClicked);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.EmapaBtn);
            this.panel1.Controls.Add(this.OpenStreetMapBtn);
            this.panel1.Controls.Add(this.EditorPanel);
            this.panel1.Controls.Add(this.LinkLabelAuthors);
            this.panel1.Controls.Add(this.MapaPBox);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(796, 340);
            this.panel1.TabIndex = 7;
            // 
            // EmapaBtn
            // 
            this.EmapaBtn.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.EmapaBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.EmapaBtn.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.EmapaBtn.Image = global::Torlafen.MapControl.Properties.Resources.Emapa;
            this.EmapaBtn.Location = new System.Drawing.Point(564, 4);
            this.EmapaBtn.Name = "EmapaBtn";
            this.EmapaBtn.Size = new System.Drawing.Size(110, 26);
            this.EmapaBtn.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.EmapaBtn.TabIndex = 5;
            this.EmapaBtn.Text = "Emapa";
            this.EmapaBtn.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.EmapaBtn.Click += new System.EventHandler(this.EmapaBtn_Click);
            // 
            // OpenStreetMapBtn
            // 
            this.OpenStreetMapBtn.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.OpenStreetMapBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.OpenStreetMapBtn.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.OpenStreetMapBtn.Image = global::Torlafen.MapControl.Properties.Resources.OpenStreetMap;
            this.OpenStreetMapBtn.Location = new System.Drawing.Point(683, 4);
            this.OpenStreetMapBtn.Name = "OpenStreetMapBtn";
            this.OpenStreetMapBtn.Size = new System.Drawing.Size(110, 26);
            this.OpenStreetMapBtn.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.OpenStreetMapBtn.TabIndex = 4;
            this.OpenStreetMapBtn.Text = "OpenStreetMap";
            this.OpenStreetMapBtn.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.OpenStreetMapBtn.Click += new System.EventHandler(this.OpenStreetMapBtn_Click);
            // 
            // MapaPBox
            // 
            this.MapaPBox.BackColor = System.Drawing.Color.White;
            this.MapaPBox.Controls.Add(this.ZoomSL);
            this.MapaPBox.Cursor = System.Windows.Forms.Cursors.Default;
            this.MapaPBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MapaPBox.Location = new System.Drawing.Point(0, 0);
            this.MapaPBox.Name = "MapaPBox";
            this.MapaPBox.Size = new System.Drawing.Size(796, 340);
            this.MapaPBox.TabIndex = 1;
            this.MapaPBox.TabStop = false;
            this.MapaPBox.Paint += new System.Windows.Forms.PaintEventHandler(this.MapaPBox_Paint);
            this.MapaPBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.MapaPBox_MouseDoubleClick);
            this.MapaPBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MapaPBox_MouseDown);
            this.MapaPBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MapaPBox_MouseMove);
            this.MapaPBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MapaPBox_MouseUp);
            // 
            // ZoomSL
            // 
            this.ZoomSL.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.ZoomSL.BackgroundStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(100)))), ((int)(((byte)(149)))), ((int)(((byte)(237)))));
            this.ZoomSL.BackgroundStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.Center;
            this.ZoomSL.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ZoomSL.BackgroundStyle.BorderBottomWidth = 1;
            this.ZoomSL.BackgroundStyle.BorderColor = System.Drawing.Color.Blue;
            this.ZoomSL.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ZoomSL.BackgroundStyle.BorderLeftWidth = 1;
            this.ZoomSL.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ZoomSL.BackgroundStyle.BorderRightWidth = 1;
            this.ZoomSL.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ZoomSL.BackgroundStyle.BorderTopWidth = 1;
            this.ZoomSL.BackgroundStyle.Class = "";
            this.ZoomSL.BackgroundStyle.CornerDiameter = 6;
            this.ZoomSL.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.ZoomSL.BackgroundStyle.PaddingBottom = 5;
            this.ZoomSL.BackgroundStyle.PaddingLeft = 5;
            this.ZoomSL.BackgroundStyle.PaddingRight = 5;
            this.ZoomSL.BackgroundStyle.PaddingTop = 5;
            this.ZoomSL.CausesValidation = false;
            this.ZoomSL.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ZoomSL.DecreaseTooltip = "Oddalenie, rolka (-)";
            this.ZoomSL.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.ZoomSL.IncreaseTooltip = "Zbliżenie, rolka (+)";
            this.ZoomSL.LabelVisible = false;
            this.ZoomSL.LabelWidth = 20;
            this.ZoomSL.Location = new System.Drawing.Point(5, 4);
            this.ZoomSL.Maximum = 18;
            this.ZoomSL.Minimum = 3;
            this.ZoomSL.Name = "ZoomSL";
            this.ZoomSL.Size = new System.Drawing.Size(39, 173);
            this.ZoomSL.SliderOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.ZoomSL.TabIndex = 12;
            this.ZoomSL.Text = "7";
            this.ZoomSL.Value = 7;
            this.ZoomSL.ValueChanged += new System.EventHandler(this.ZoomSL_ValueChanged);
            this.ZoomSL.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ZoomSL_KeyDown);
            this.ZoomSL.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ZoomSL_MouseUp);
            // 
            // MapCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.AnimationPanel);
            this.Controls.Add(this.ToolPanel);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Name = "MapCtrl";
            this.Size = new System.Drawing.Size(796, 452);
            this.Load += new System.EventHandler(this.MapCtrl_Load);
            this.Resize += new System.EventHandler(this.MapCtrl_Resize);
            this.ToolPanel.ResumeLayout(false);
            this.ToolPanel.PerformLayout();
            this.EditorPanel.ResumeLayout(false);
            this.EditorPanel.PerformLayout();
            this.AnimationPanel.ResumeLayout(false);
            this.AnimationPanel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MapaPBox)).EndInit();
            this.MapaPBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox MapaPBox;
        private System.Windows.Forms.Panel ToolPanel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private DevComponents.DotNetBar.Controls.Slider ZoomSL;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel EditorPanel;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.Button SaveBtn;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Timer Timer1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Panel AnimationPanel;
        private System.Windows.Forms.Button BackwardBtn;
        private System.Windows.Forms.Button ForwardBtn;
        private System.Windows.Forms.Button PauseBtn;
        private System.Windows.Forms.Button StopBtn;
        private System.Windows.Forms.Button PlayBtn;
        private DevComponents.DotNetBar.Controls.Slider SliderAnimation;
        private System.Windows.Forms.Timer TimerAnimation;
        private System.Windows.Forms.Label LabelInterval;
        private System.Windows.Forms.Label LabelSpeed;
        private System.Windows.Forms.Button BtnMinSpeed;
        private System.Windows.Forms.Button BtnMaxSpeed;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label LabelPoints;
        private System.Windows.Forms.Button BtnExitAnim;
        private System.Windows.Forms.Button BtnCircle;
        private System.Windows.Forms.Button BtnPolyline;
        private System.Windows.Forms.Button BtnPolygone;
        private System.Windows.Forms.LinkLabel LinkLabelAuthors;
        private System.Windows.Forms.Panel panel1;
        private DevComponents.DotNetBar.ButtonX OpenStreetMapBtn;
        private DevComponents.DotNetBar.ButtonX EmapaBtn;
        private System.Windows.Forms.ToolTip MapToolTips;
    }
}
