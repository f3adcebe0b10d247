namespace Torlafen.RoutePlanning
{
    partial class RoutePlannerCfgCanv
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
            this.LabelFirmLocalization = new System.Windows.Forms.Label();
            this.TBFirmLocalization = new System.Windows.Forms.TextBox();
            this.LabelRouteTime = new System.Windows.Forms.Label();
            this.BtnChoseFirm = new System.Windows.Forms.Button();
            this.FolderBrowserDlg = new System.Windows.Forms.FolderBrowserDialog();
            this.LabelOptType = new System.Windows.Forms.Label();
            this.InputBreakTime = new DevComponents.Editors.IntegerInput();
            this.CheckOrder = new System.Windows.Forms.CheckBox();
            this.LabelBreakTime = new System.Windows.Forms.Label();
            this.LabelFiltr1 = new System.Windows.Forms.Label();
            this.InputRouteTime = new DevComponents.Editors.IntegerInput();
            this.LabelH = new System.Windows.Forms.Label();
            this.LabelM = new System.Windows.Forms.Label();
            this.ComboCalcTypes = new Torlafen.CommonComp.ComboRouteCalculateTypes();
            this.ComboPeriod = new Torlafen.CommonComp.ComboPeriod();
            this.BevelOther = new Torlafen.Kernel.BevelLine();
            this.BevelRoute = new Torlafen.Kernel.BevelLine();
            this.LShowRoutesDays = new System.Windows.Forms.Label();
            this.TBShowRoutesDays = new System.Windows.Forms.TextBox();
            this.ComboCarType = new Torlafen.CommonComp.ComboRouteCarTypes();
            this.LabelCarType = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.InputBreakTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InputRouteTime)).BeginInit();
            this.SuspendLayout();
            // 
            // LabelFirmLocalization
            // 
            this.LabelFirmLocalization.Location = new System.Drawing.Point(12, 156);
            this.LabelFirmLocalization.Name = "LabelFirmLocalization";
            this.LabelFirmLocalization.Size = new System.Drawing.Size(156, 16);
            this.LabelFirmLocalization.TabIndex = 9;
            this.LabelFirmLocalization.Text = "---Obszar dla siedziby firmy";
            // 
            // TBFirmLocalization
            // 
            this.TBFirmLocalization.Enabled = false;
            this.TBFirmLocalization.Location = new System.Drawing.Point(187, 153);
            this.TBFirmLocalization.MaxLength = 250;
            this.TBFirmLocalization.Name = "TBFirmLocalization";
            this.TBFirmLocalization.Size = new System.Drawing.Size(225, 20);
            this.TBFirmLocalization.TabIndex = 2;
            // 
            // LabelRouteTime
            // 
            this.LabelRouteTime.Location = new System.Drawing.Point(12, 33);
            this.LabelRouteTime.Name = "LabelRouteTime";
            this.LabelRouteTime.Size = new System.Drawing.Size(156, 14);
            this.LabelRouteTime.TabIndex = 6;
            this.LabelRouteTime.Text = "---Średni czas trwania trasy";
            // 
            // BtnChoseFirm
            // 
            this.BtnChoseFirm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnChoseFirm.Location = new System.Drawing.Point(415, 151);
            this.BtnChoseFirm.Name = "BtnChoseFirm";
            this.BtnChoseFirm.Size = new System.Drawing.Size(27, 23);
            this.BtnChoseFirm.TabIndex = 3;
            this.BtnChoseFirm.Text = "...";
            this.BtnChoseFirm.UseVisualStyleBackColor = true;
            this.BtnChoseFirm.Click += new System.EventHandler(this.BtnChoseFirm_Click);
            // 
            // LabelOptType
            // 
            this.LabelOptType.Location = new System.Drawing.Point(12, 213);
            this.LabelOptType.Name = "LabelOptType";
            this.LabelOptType.Size = new System.Drawing.Size(156, 13);
            this.LabelOptType.TabIndex = 10;
            this.LabelOptType.Text = "---Sposób planowania tras";
            // 
            // InputBreakTime
            // 
            // 
            // 
            // 
            this.InputBreakTime.BackgroundStyle.Class = "DateTimeInputBackground";
            this.InputBreakTime.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.InputBreakTime.FocusHighlightEnabled = true;
            this.InputBreakTime.Location = new System.Drawing.Point(187, 55);
            this.InputBreakTime.MaxValue = 600;
            this.InputBreakTime.MinValue = 0;
            this.InputBreakTime.Name = "InputBreakTime";
            this.InputBreakTime.ShowUpDown = true;
            this.InputBreakTime.Size = new System.Drawing.Size(74, 20);
            this.InputBreakTime.TabIndex = 14;
            this.InputBreakTime.Value = 15;
            this.InputBreakTime.WatermarkText = "min: 0   max: 15000";
            // 
            // CheckOrder
            // 
            this.CheckOrder.Location = new System.Drawing.Point(17, 85);
            this.CheckOrder.Name = "CheckOrder";
            this.CheckOrder.Size = new System.Drawing.Size(249, 17);
            this.CheckOrder.TabIndex = 13;
            this.CheckOrder.Text = "---Uwzględniaj kolejność odwiedzania punktów trasy";
            this.CheckOrder.UseVisualStyleBackColor = true;
            // 
            // LabelBreakTime
            // 
            this.LabelBreakTime.Location = new System.Drawing.Point(12, 56);
            this.LabelBreakTime.Name = "LabelBreakTime";
            this.LabelBreakTime.Size = new System.Drawing.Size(156, 20);
            this.LabelBreakTime.TabIndex = 12;
            this.LabelBreakTime.Text = "---Czas postoju w punktach";
            this.LabelBreakTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelFiltr1
            // 
            this.LabelFiltr1.Location = new System.Drawing.Point(12, 186);
            this.LabelFiltr1.Name = "LabelFiltr1";
            this.LabelFiltr1.Size = new System.Drawing.Size(156, 17);
            this.LabelFiltr1.TabIndex = 9;
            this.LabelFiltr1.Text = "---Ustawienie filtra dokumentów";
            // 
            // InputRouteTime
            // 
            // 
            // 
            // 
            this.InputRouteTime.BackgroundStyle.Class = "DateTimeInputBackground";
            this.InputRouteTime.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.InputRouteTime.FocusHighlightEnabled = true;
            this.InputRouteTime.Location = new System.Drawing.Point(187, 30);
            this.InputRouteTime.MaxValue = 48;
            this.InputRouteTime.MinValue = 0;
            this.InputRouteTime.Name = "InputRouteTime";
            this.InputRouteTime.ShowUpDown = true;
            this.InputRouteTime.Size = new System.Drawing.Size(74, 20);
            this.InputRouteTime.TabIndex = 14;
            this.InputRouteTime.Value = 15;
            this.InputRouteTime.WatermarkText = "min: 0   max: 15000";
            // 
            // LabelH
            // 
            this.LabelH.Location = new System.Drawing.Point(264, 33);
            this.LabelH.Name = "LabelH";
            this.LabelH.Size = new System.Drawing.Size(47, 14);
            this.LabelH.TabIndex = 6;
            this.LabelH.Text = "--godz.";
            // 
            // LabelM
            // 
            this.LabelM.Location = new System.Drawing.Point(267, 56);
            this.LabelM.Name = "LabelM";
            this.LabelM.Size = new System.Drawing.Size(35, 14);
            this.LabelM.TabIndex = 6;
            this.LabelM.Text = "--min.";
            // 
            // ComboCalcTypes
            // 
            this.ComboCalcTypes.DisplayMember = "Text";
            this.ComboCalcTypes.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboCalcTypes.DropDownHeight = 150;
            this.ComboCalcTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboCalcTypes.FormattingEnabled = true;
            this.ComboCalcTypes.IntegralHeight = false;
            this.ComboCalcTypes.ItemHeight = 14;
            this.ComboCalcTypes.Location = new System.Drawing.Point(187, 209);
            this.ComboCalcTypes.MaxDropDownItems = 25;
            this.ComboCalcTypes.Name = "ComboCalcTypes";
            this.ComboCalcTypes.SelectedType = Torlafen.MapInterface.RouteCalculateTypes.Quickest;
            this.ComboCalcTypes.Size = new System.Drawing.Size(141, 20);
            this.ComboCalcTypes.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ComboCalcTypes.TabIndex = 196;
            // 
            // ComboPeriod
            // 
            this.ComboPeriod.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboPeriod.DropDownHeight = 150;
            this.ComboPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboPeriod.FormattingEnabled = true;
            this.ComboPeriod.IntegralHeight = false;
            this.ComboPeriod.ItemHeight = 14;
            this.ComboPeriod.Location = new System.Drawing.Point(187, 181);
            this.ComboPeriod.MaxDropDownItems = 25;
            this.ComboPeriod.Name = "ComboPeriod";
            this.ComboPeriod.SelectedPeriod = Torlafen.CommonComp.EPeriod.PreviousMonth_15_15;
            this.ComboPeriod.Size = new System.Drawing.Size(141, 20);
            this.ComboPeriod.TabIndex = 195;
            // 
            // BevelOther
            // 
            this.BevelOther.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelOther.Angle = 90;
            this.BevelOther.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelOther.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelOther.Location = new System.Drawing.Point(11, 122);
            this.BevelOther.Name = "BevelOther";
            this.BevelOther.Size = new System.Drawing.Size(432, 18);
            this.BevelOther.TabIndex = 8;
            this.BevelOther.Text = "---Pozostałe ustawienia";
            // 
            // BevelRoute
            // 
            this.BevelRoute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelRoute.Angle = 90;
            this.BevelRoute.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelRoute.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelRoute.Location = new System.Drawing.Point(11, 3);
            this.BevelRoute.Name = "BevelRoute";
            this.BevelRoute.Size = new System.Drawing.Size(429, 18);
            this.BevelRoute.TabIndex = 5;
            this.BevelRoute.Text = "---Planowana trasa";
            // 
            // LShowRoutesDays
            // 
            this.LShowRoutesDays.Location = new System.Drawing.Point(14, 269);
            this.LShowRoutesDays.Name = "LShowRoutesDays";
            this.LShowRoutesDays.Size = new System.Drawing.Size(167, 13);
            this.LShowRoutesDays.TabIndex = 10;
            this.LShowRoutesDays.Text = "---Wyświetlanie tras. Ilość dni: ";
            // 
            // TBShowRoutesDays
            // 
            this.TBShowRoutesDays.Location = new System.Drawing.Point(187, 266);
            this.TBShowRoutesDays.MaxLength = 250;
            this.TBShowRoutesDays.Name = "TBShowRoutesDays";
            this.TBShowRoutesDays.Size = new System.Drawing.Size(46, 20);
            this.TBShowRoutesDays.TabIndex = 2;
            // 
            // ComboCarType
            // 
            this.ComboCarType.DisplayMember = "Text";
            this.ComboCarType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboCarType.DropDownHeight = 150;
            this.ComboCarType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboCarType.FormattingEnabled = true;
            this.ComboCarType.IntegralHeight = false;
            this.ComboCarType.ItemHeight = 14;
            this.ComboCarType.Location = new System.Drawing.Point(187, 238);
            this.ComboCarType.MaxDropDownItems = 25;
            this.ComboCarType.Name = "ComboCarType";
            this.ComboCarType.SelectedType = Torlafen.MapInterface.VehicleTypes.PassengerCar;
            this.ComboCarType.Size = new System.Drawing.Size(141, 20);
            this.ComboCarType.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ComboCarType.TabIndex = 198;
            // 
            // LabelCarType
            // 
            this.LabelCarType.Location = new System.Drawing.Point(12, 242);
            this.LabelCarType.Name = "LabelCarType";
            this.LabelCarType.Size = new System.Drawing.Size(156, 13);
            this.LabelCarType.TabIndex = 197;
            this.LabelCarType.Text = "---Rodzaj pojazdu";
            // 
            // RoutePlannerCfgCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ComboCarType);
            this.Controls.Add(this.LabelCarType);
            this.Controls.Add(this.ComboCalcTypes);
            this.Controls.Add(this.ComboPeriod);
            this.Controls.Add(this.InputRouteTime);
            this.Controls.Add(this.InputBreakTime);
            this.Controls.Add(this.CheckOrder);
            this.Controls.Add(this.LabelBreakTime);
            this.Controls.Add(this.BtnChoseFirm);
            this.Controls.Add(this.BevelOther);
            this.Controls.Add(this.BevelRoute);
            this.Controls.Add(this.LShowRoutesDays);
            this.Controls.Add(this.LabelOptType);
            this.Controls.Add(this.LabelFiltr1);
            this.Controls.Add(this.LabelFirmLocalization);
            this.Controls.Add(this.TBShowRoutesDays);
            this.Controls.Add(this.TBFirmLocalization);
            this.Controls.Add(this.LabelM);
            this.Controls.Add(this.LabelH);
            this.Controls.Add(this.LabelRouteTime);
            this.Name = "RoutePlannerCfgCanv";
            this.Size = new System.Drawing.Size(456, 298);
            ((System.ComponentModel.ISupportInitialize)(this.InputBreakTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InputRouteTime)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label LabelFirmLocalization;
        private System.Windows.Forms.TextBox TBFirmLocalization;
        private System.Windows.Forms.Label LabelRouteTime;
        private Kernel.BevelLine BevelRoute;
        private Kernel.BevelLine BevelOther;
        private System.Windows.Forms.Button BtnChoseFirm;
        private System.Windows.Forms.FolderBrowserDialog FolderBrowserDlg;
        private System.Windows.Forms.Label LabelOptType;
        private DevComponents.Editors.IntegerInput InputBreakTime;
        private System.Windows.Forms.CheckBox CheckOrder;
        private System.Windows.Forms.Label LabelBreakTime;
        private System.Windows.Forms.Label LabelFiltr1;
        private CommonComp.ComboPeriod ComboPeriod;
        private DevComponents.Editors.IntegerInput InputRouteTime;
        private System.Windows.Forms.Label LabelH;
        private System.Windows.Forms.Label LabelM;
        private CommonComp.ComboRouteCalculateTypes ComboCalcTypes;
        private System.Windows.Forms.Label LShowRoutesDays;
        private System.Windows.Forms.TextBox TBShowRoutesDays;
        private CommonComp.ComboRouteCarTypes ComboCarType;
        private System.Windows.Forms.Label LabelCarType;
    }
}
