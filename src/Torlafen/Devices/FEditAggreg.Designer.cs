namespace Torlafen.Devices
{
    partial class FEditAggreg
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
            this.tabControl1 = new DevComponents.DotNetBar.TabControl();
            this.tabControlPanel3 = new DevComponents.DotNetBar.TabControlPanel();
            this.LabelAggForAgg = new System.Windows.Forms.Label();
            this.LabelMatrix = new System.Windows.Forms.Label();
            this.LabelMovePr = new System.Windows.Forms.Label();
            this.LabelFiltr = new System.Windows.Forms.Label();
            this.LabelSumDistrub = new System.Windows.Forms.Label();
            this.LabelVoltageFor = new System.Windows.Forms.Label();
            this.LabelJM2 = new System.Windows.Forms.Label();
            this.LabelJM1 = new System.Windows.Forms.Label();
            this.LabelThreshold3 = new System.Windows.Forms.Label();
            this.LabelThreshold2 = new System.Windows.Forms.Label();
            this.LabelMoveFor = new System.Windows.Forms.Label();
            this.TBoxMoveThresold = new System.Windows.Forms.TextBox();
            this.LabelInterval = new System.Windows.Forms.Label();
            this.TBoxVoltageThresold = new System.Windows.Forms.TextBox();
            this.TextBoxInterval = new System.Windows.Forms.TextBox();
            this.LabelFuelCapacity = new System.Windows.Forms.Label();
            this.TextBoxFuelCap = new System.Windows.Forms.TextBox();
            this.TabItemFuel = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel1 = new DevComponents.DotNetBar.TabControlPanel();
            this.LabelAgrValue1 = new System.Windows.Forms.Label();
            this.LabelSign = new System.Windows.Forms.Label();
            this.LabelThreshold = new System.Windows.Forms.Label();
            this.TextBoxThresold = new System.Windows.Forms.TextBox();
            this.TabItemAnalog = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel4 = new DevComponents.DotNetBar.TabControlPanel();
            this.ComboArea = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.LabelMonitoring = new System.Windows.Forms.Label();
            this.LabelAgrValue3 = new System.Windows.Forms.Label();
            this.LabelArea = new System.Windows.Forms.Label();
            this.TabItemPoz = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel2 = new DevComponents.DotNetBar.TabControlPanel();
            this.ComboBox01 = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.LabelAgrValue2 = new System.Windows.Forms.Label();
            this.LabelMonState = new System.Windows.Forms.Label();
            this.TabItemBinary = new DevComponents.DotNetBar.TabItem(this.components);
            this.PanelMenu = new DevComponents.DotNetBar.ItemPanel();
            this.BItemAnalog = new DevComponents.DotNetBar.ButtonItem();
            this.BItemBinary = new DevComponents.DotNetBar.ButtonItem();
            this.BItemFuel = new DevComponents.DotNetBar.ButtonItem();
            this.BItemPosition = new DevComponents.DotNetBar.ButtonItem();
            this.BLineAggP = new Torlafen.Kernel.BevelLine();
            this.ComboMonitPoz = new Torlafen.CommonComp.ComboSigns();
            this.ComboAggregVal3 = new Torlafen.CommonComp.ComboAggregationValues();
            this.ComboFuelAggVals = new Torlafen.CommonComp.ComboAggregationValues();
            this.BLineAggF = new Torlafen.Kernel.BevelLine();
            this.BLineAggB = new Torlafen.Kernel.BevelLine();
            this.ComboAggregVal2 = new Torlafen.CommonComp.ComboAggregationValues();
            this.BLineAggA = new Torlafen.Kernel.BevelLine();
            this.ComboBoxSign = new Torlafen.CommonComp.ComboSigns();
            this.ComboAggregVal1 = new Torlafen.CommonComp.ComboAggregationValues();
            this.saveCancelLogo1 = new Torlafen.CommonComp.SaveCancelLogo();
            this.BtnProbe = new System.Windows.Forms.RadioButton();
            this.BtnSwimmer = new System.Windows.Forms.RadioButton();
            this.SuperTooltip1 = new DevComponents.DotNetBar.SuperTooltip();
            this.ComboMovePr = new ComboMovePriorityType();
            this.ComboMatrix = new ComboMatrixType();
            this.ComboFiltr = new ComboAggAccuracy();
            this.ComboSumDistrub = new ComboAggAccuracy();
            this.ComboParamsVoltage = new ComboParams();
            this.ComboParamsMove = new ComboParams();
            this.FeulSensorTypePanel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabControlPanel3.SuspendLayout();
            this.tabControlPanel1.SuspendLayout();
            this.tabControlPanel4.SuspendLayout();
            this.tabControlPanel2.SuspendLayout();
            this.FeulSensorTypePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.CanReorderTabs = false;
            this.tabControl1.ColorScheme.TabBackground = System.Drawing.SystemColors.Control;
            this.tabControl1.Controls.Add(this.tabControlPanel3);
            this.tabControl1.Controls.Add(this.tabControlPanel1);
            this.tabControl1.Controls.Add(this.tabControlPanel4);
            this.tabControl1.Controls.Add(this.tabControlPanel2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(51, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedTabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.tabControl1.SelectedTabIndex = 3;
            this.tabControl1.Size = new System.Drawing.Size(462, 330);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.MultilineNoNavigationBox;
            this.tabControl1.Tabs.Add(this.TabItemAnalog);
            this.tabControl1.Tabs.Add(this.TabItemBinary);
            this.tabControl1.Tabs.Add(this.TabItemFuel);
            this.tabControl1.Tabs.Add(this.TabItemPoz);
            this.tabControl1.TabsVisible = false;
            this.tabControl1.Text = "tabControl1";
            // 
            // tabControlPanel3
            // 
            this.tabControlPanel3.Controls.Add(this.FeulSensorTypePanel);
            this.tabControlPanel3.Controls.Add(this.ComboFuelAggVals);
            this.tabControlPanel3.Controls.Add(this.LabelAggForAgg);
            this.tabControlPanel3.Controls.Add(this.ComboMovePr);
            this.tabControlPanel3.Controls.Add(this.ComboMatrix);
            this.tabControlPanel3.Controls.Add(this.ComboFiltr);
            this.tabControlPanel3.Controls.Add(this.ComboSumDistrub);
            this.tabControlPanel3.Controls.Add(this.ComboParamsVoltage);
            this.tabControlPanel3.Controls.Add(this.ComboParamsMove);
            this.tabControlPanel3.Controls.Add(this.LabelMatrix);
            this.tabControlPanel3.Controls.Add(this.LabelMovePr);
            this.tabControlPanel3.Controls.Add(this.LabelFiltr);
            this.tabControlPanel3.Controls.Add(this.LabelSumDistrub);
            this.tabControlPanel3.Controls.Add(this.LabelVoltageFor);
            this.tabControlPanel3.Controls.Add(this.LabelJM2);
            this.tabControlPanel3.Controls.Add(this.LabelJM1);
            this.tabControlPanel3.Controls.Add(this.LabelThreshold3);
            this.tabControlPanel3.Controls.Add(this.LabelThreshold2);
            this.tabControlPanel3.Controls.Add(this.LabelMoveFor);
            this.tabControlPanel3.Controls.Add(this.TBoxMoveThresold);
            this.tabControlPanel3.Controls.Add(this.LabelInterval);
            this.tabControlPanel3.Controls.Add(this.TBoxVoltageThresold);
            this.tabControlPanel3.Controls.Add(this.TextBoxInterval);
            this.tabControlPanel3.Controls.Add(this.LabelFuelCapacity);
            this.tabControlPanel3.Controls.Add(this.TextBoxFuelCap);
            this.tabControlPanel3.Controls.Add(this.BLineAggF);
            this.tabControlPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel3.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel3.Name = "tabControlPanel3";
            this.tabControlPanel3.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel3.Size = new System.Drawing.Size(462, 304);
            this.tabControlPanel3.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel3.Style.BackColor2.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel3.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel3.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(168)))), ((int)(((byte)(153)))));
            this.tabControlPanel3.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right)
                        | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel3.Style.GradientAngle = -90;
            this.tabControlPanel3.TabIndex = 3;
            this.tabControlPanel3.TabItem = this.TabItemFuel;
            // 
            // FeulSensorTypePanel
            // 
            this.FeulSensorTypePanel.Controls.Add(this.BtnSwimmer);
            this.FeulSensorTypePanel.Controls.Add(this.BtnProbe);
            this.FeulSensorTypePanel.Location = new System.Drawing.Point(340, 14);
            this.FeulSensorTypePanel.Name = "FeulSensorTypePanel";
            this.FeulSensorTypePanel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.FeulSensorTypePanel.Size = new System.Drawing.Size(165, 30);
            this.FeulSensorTypePanel.TabIndex = 18;
            // 
            // LabelAggForAgg
            // 
            this.LabelAggForAgg.Location = new System.Drawing.Point(2, 262);
            this.LabelAggForAgg.Name = "LabelAggForAgg";
            this.LabelAggForAgg.Size = new System.Drawing.Size(148, 13);
            this.LabelAggForAgg.TabIndex = 163;
            this.LabelAggForAgg.Text = "---Rozliczanie paliwa dla";
            this.LabelAggForAgg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelMatrix
            // 
            this.LabelMatrix.BackColor = System.Drawing.Color.Transparent;
            this.LabelMatrix.Location = new System.Drawing.Point(3, 236);
            this.LabelMatrix.Name = "LabelMatrix";
            this.LabelMatrix.Size = new System.Drawing.Size(148, 13);
            this.LabelMatrix.TabIndex = 20;
            this.LabelMatrix.Text = "---Macierz decyzyjności";
            this.LabelMatrix.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelMovePr
            // 
            this.LabelMovePr.BackColor = System.Drawing.Color.Transparent;
            this.LabelMovePr.Location = new System.Drawing.Point(3, 209);
            this.LabelMovePr.Name = "LabelMovePr";
            this.LabelMovePr.Size = new System.Drawing.Size(148, 13);
            this.LabelMovePr.TabIndex = 19;
            this.LabelMovePr.Text = "---Priorytet ruchu";
            this.LabelMovePr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelFiltr
            // 
            this.LabelFiltr.BackColor = System.Drawing.Color.Transparent;
            this.LabelFiltr.Location = new System.Drawing.Point(3, 182);
            this.LabelFiltr.Name = "LabelFiltr";
            this.LabelFiltr.Size = new System.Drawing.Size(148, 13);
            this.LabelFiltr.TabIndex = 22;
            this.LabelFiltr.Text = "---Filtrowanie szumo-czasów";
            this.LabelFiltr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelSumDistrub
            // 
            this.LabelSumDistrub.BackColor = System.Drawing.Color.Transparent;
            this.LabelSumDistrub.Location = new System.Drawing.Point(3, 155);
            this.LabelSumDistrub.Name = "LabelSumDistrub";
            this.LabelSumDistrub.Size = new System.Drawing.Size(148, 13);
            this.LabelSumDistrub.TabIndex = 21;
            this.LabelSumDistrub.Text = "---Sumowanie zakłóceń";
            this.LabelSumDistrub.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelVoltageFor
            // 
            this.LabelVoltageFor.BackColor = System.Drawing.Color.Transparent;
            this.LabelVoltageFor.Location = new System.Drawing.Point(3, 128);
            this.LabelVoltageFor.Name = "LabelVoltageFor";
            this.LabelVoltageFor.Size = new System.Drawing.Size(148, 13);
            this.LabelVoltageFor.TabIndex = 16;
            this.LabelVoltageFor.Text = "---Napięcie dla";
            this.LabelVoltageFor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelJM2
            // 
            this.LabelJM2.BackColor = System.Drawing.Color.Transparent;
            this.LabelJM2.Location = new System.Drawing.Point(396, 123);
            this.LabelJM2.Name = "LabelJM2";
            this.LabelJM2.Size = new System.Drawing.Size(49, 13);
            this.LabelJM2.TabIndex = 15;
            this.LabelJM2.Text = "---jm";
            this.LabelJM2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelJM1
            // 
            this.LabelJM1.BackColor = System.Drawing.Color.Transparent;
            this.LabelJM1.Location = new System.Drawing.Point(396, 97);
            this.LabelJM1.Name = "LabelJM1";
            this.LabelJM1.Size = new System.Drawing.Size(49, 13);
            this.LabelJM1.TabIndex = 15;
            this.LabelJM1.Text = "---jm";
            this.LabelJM1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelThreshold3
            // 
            this.LabelThreshold3.BackColor = System.Drawing.Color.Transparent;
            this.LabelThreshold3.Location = new System.Drawing.Point(287, 123);
            this.LabelThreshold3.Name = "LabelThreshold3";
            this.LabelThreshold3.Size = new System.Drawing.Size(58, 13);
            this.LabelThreshold3.TabIndex = 15;
            this.LabelThreshold3.Text = "---Próg";
            this.LabelThreshold3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelThreshold2
            // 
            this.LabelThreshold2.BackColor = System.Drawing.Color.Transparent;
            this.LabelThreshold2.Location = new System.Drawing.Point(287, 97);
            this.LabelThreshold2.Name = "LabelThreshold2";
            this.LabelThreshold2.Size = new System.Drawing.Size(58, 13);
            this.LabelThreshold2.TabIndex = 18;
            this.LabelThreshold2.Text = "---Próg";
            this.LabelThreshold2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelMoveFor
            // 
            this.LabelMoveFor.BackColor = System.Drawing.Color.Transparent;
            this.LabelMoveFor.Location = new System.Drawing.Point(3, 101);
            this.LabelMoveFor.Name = "LabelMoveFor";
            this.LabelMoveFor.Size = new System.Drawing.Size(148, 13);
            this.LabelMoveFor.TabIndex = 17;
            this.LabelMoveFor.Text = "---Ruch dla";
            this.LabelMoveFor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxMoveThresold
            // 
            this.TBoxMoveThresold.Location = new System.Drawing.Point(349, 94);
            this.TBoxMoveThresold.Name = "TBoxMoveThresold";
            this.TBoxMoveThresold.Size = new System.Drawing.Size(47, 20);
            this.TBoxMoveThresold.TabIndex = 12;
            // 
            // LabelInterval
            // 
            this.LabelInterval.BackColor = System.Drawing.Color.Transparent;
            this.LabelInterval.Location = new System.Drawing.Point(3, 74);
            this.LabelInterval.Name = "LabelInterval";
            this.LabelInterval.Size = new System.Drawing.Size(148, 13);
            this.LabelInterval.TabIndex = 13;
            this.LabelInterval.Text = "---Interwał pomiarów";
            this.LabelInterval.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxVoltageThresold
            // 
            this.TBoxVoltageThresold.Location = new System.Drawing.Point(349, 120);
            this.TBoxVoltageThresold.Name = "TBoxVoltageThresold";
            this.TBoxVoltageThresold.Size = new System.Drawing.Size(47, 20);
            this.TBoxVoltageThresold.TabIndex = 10;
            // 
            // TextBoxInterval
            // 
            this.TextBoxInterval.Location = new System.Drawing.Point(160, 70);
            this.TextBoxInterval.Name = "TextBoxInterval";
            this.TextBoxInterval.Size = new System.Drawing.Size(121, 20);
            this.TextBoxInterval.TabIndex = 9;
            // 
            // LabelFuelCapacity
            // 
            this.LabelFuelCapacity.BackColor = System.Drawing.Color.Transparent;
            this.LabelFuelCapacity.Location = new System.Drawing.Point(3, 47);
            this.LabelFuelCapacity.Name = "LabelFuelCapacity";
            this.LabelFuelCapacity.Size = new System.Drawing.Size(148, 13);
            this.LabelFuelCapacity.TabIndex = 14;
            this.LabelFuelCapacity.Text = "---Pojemność zbiornika";
            this.LabelFuelCapacity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxFuelCap
            // 
            this.TextBoxFuelCap.Location = new System.Drawing.Point(160, 43);
            this.TextBoxFuelCap.Name = "TextBoxFuelCap";
            this.TextBoxFuelCap.Size = new System.Drawing.Size(121, 20);
            this.TextBoxFuelCap.TabIndex = 11;
            // 
            // TabItemFuel
            // 
            this.TabItemFuel.AttachedControl = this.tabControlPanel3;
            this.TabItemFuel.BackColor = System.Drawing.SystemColors.Control;
            this.TabItemFuel.BackColor2 = System.Drawing.SystemColors.Control;
            this.TabItemFuel.Name = "TabItemFuel";
            this.TabItemFuel.Text = "tabItem3";
            // 
            // tabControlPanel1
            // 
            this.tabControlPanel1.CanvasColor = System.Drawing.Color.Empty;
            this.tabControlPanel1.Controls.Add(this.BLineAggA);
            this.tabControlPanel1.Controls.Add(this.ComboBoxSign);
            this.tabControlPanel1.Controls.Add(this.ComboAggregVal1);
            this.tabControlPanel1.Controls.Add(this.LabelAgrValue1);
            this.tabControlPanel1.Controls.Add(this.LabelSign);
            this.tabControlPanel1.Controls.Add(this.LabelThreshold);
            this.tabControlPanel1.Controls.Add(this.TextBoxThresold);
            this.tabControlPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel1.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel1.Name = "tabControlPanel1";
            this.tabControlPanel1.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel1.Size = new System.Drawing.Size(462, 304);
            this.tabControlPanel1.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel1.Style.BackColor2.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel1.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(168)))), ((int)(((byte)(153)))));
            this.tabControlPanel1.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right)
                        | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel1.Style.GradientAngle = -90;
            this.tabControlPanel1.TabIndex = 1;
            this.tabControlPanel1.TabItem = this.TabItemAnalog;
            // 
            // LabelAgrValue1
            // 
            this.LabelAgrValue1.BackColor = System.Drawing.Color.Transparent;
            this.LabelAgrValue1.Location = new System.Drawing.Point(10, 96);
            this.LabelAgrValue1.Name = "LabelAgrValue1";
            this.LabelAgrValue1.Size = new System.Drawing.Size(189, 13);
            this.LabelAgrValue1.TabIndex = 39;
            this.LabelAgrValue1.Text = "---Agregowana wartość";
            this.LabelAgrValue1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelSign
            // 
            this.LabelSign.BackColor = System.Drawing.Color.Transparent;
            this.LabelSign.Location = new System.Drawing.Point(10, 127);
            this.LabelSign.Name = "LabelSign";
            this.LabelSign.Size = new System.Drawing.Size(189, 13);
            this.LabelSign.TabIndex = 37;
            this.LabelSign.Text = "---Znak";
            this.LabelSign.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelThreshold
            // 
            this.LabelThreshold.BackColor = System.Drawing.Color.Transparent;
            this.LabelThreshold.Location = new System.Drawing.Point(10, 158);
            this.LabelThreshold.Name = "LabelThreshold";
            this.LabelThreshold.Size = new System.Drawing.Size(189, 13);
            this.LabelThreshold.TabIndex = 38;
            this.LabelThreshold.Text = "---Wartość progowa";
            this.LabelThreshold.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxThresold
            // 
            this.TextBoxThresold.Location = new System.Drawing.Point(204, 154);
            this.TextBoxThresold.Name = "TextBoxThresold";
            this.TextBoxThresold.Size = new System.Drawing.Size(136, 20);
            this.TextBoxThresold.TabIndex = 36;
            this.TextBoxThresold.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TabItemAnalog
            // 
            this.TabItemAnalog.AttachedControl = this.tabControlPanel1;
            this.TabItemAnalog.BackColor = System.Drawing.SystemColors.Control;
            this.TabItemAnalog.BackColor2 = System.Drawing.SystemColors.Control;
            this.TabItemAnalog.Name = "TabItemAnalog";
            this.TabItemAnalog.Text = "tabItem1";
            // 
            // tabControlPanel4
            // 
            this.tabControlPanel4.Controls.Add(this.BLineAggP);
            this.tabControlPanel4.Controls.Add(this.ComboMonitPoz);
            this.tabControlPanel4.Controls.Add(this.ComboAggregVal3);
            this.tabControlPanel4.Controls.Add(this.ComboArea);
            this.tabControlPanel4.Controls.Add(this.LabelMonitoring);
            this.tabControlPanel4.Controls.Add(this.LabelAgrValue3);
            this.tabControlPanel4.Controls.Add(this.LabelArea);
            this.tabControlPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel4.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel4.Name = "tabControlPanel4";
            this.tabControlPanel4.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel4.Size = new System.Drawing.Size(462, 304);
            this.tabControlPanel4.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel4.Style.BackColor2.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel4.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel4.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(168)))), ((int)(((byte)(153)))));
            this.tabControlPanel4.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right)
                        | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel4.Style.GradientAngle = -90;
            this.tabControlPanel4.TabIndex = 4;
            this.tabControlPanel4.TabItem = this.TabItemPoz;
            // 
            // ComboArea
            // 
            this.ComboArea.DisplayMember = "Text";
            this.ComboArea.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboArea.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboArea.FormattingEnabled = true;
            this.ComboArea.ItemHeight = 14;
            this.ComboArea.Location = new System.Drawing.Point(204, 154);
            this.ComboArea.Name = "ComboArea";
            this.ComboArea.Size = new System.Drawing.Size(136, 20);
            this.ComboArea.Sorted = true;
            this.ComboArea.TabIndex = 16;
            // 
            // LabelMonitoring
            // 
            this.LabelMonitoring.BackColor = System.Drawing.Color.Transparent;
            this.LabelMonitoring.Location = new System.Drawing.Point(1, 123);
            this.LabelMonitoring.Name = "LabelMonitoring";
            this.LabelMonitoring.Size = new System.Drawing.Size(197, 17);
            this.LabelMonitoring.TabIndex = 13;
            this.LabelMonitoring.Text = "---Monitorowany";
            this.LabelMonitoring.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelAgrValue3
            // 
            this.LabelAgrValue3.BackColor = System.Drawing.Color.Transparent;
            this.LabelAgrValue3.Location = new System.Drawing.Point(1, 90);
            this.LabelAgrValue3.Name = "LabelAgrValue3";
            this.LabelAgrValue3.Size = new System.Drawing.Size(197, 17);
            this.LabelAgrValue3.TabIndex = 14;
            this.LabelAgrValue3.Text = "---Agregowana wartość";
            this.LabelAgrValue3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelArea
            // 
            this.LabelArea.BackColor = System.Drawing.Color.Transparent;
            this.LabelArea.Location = new System.Drawing.Point(1, 158);
            this.LabelArea.Name = "LabelArea";
            this.LabelArea.Size = new System.Drawing.Size(197, 17);
            this.LabelArea.TabIndex = 15;
            this.LabelArea.Text = "---Wybierz obszar";
            this.LabelArea.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TabItemPoz
            // 
            this.TabItemPoz.AttachedControl = this.tabControlPanel4;
            this.TabItemPoz.BackColor = System.Drawing.SystemColors.Control;
            this.TabItemPoz.BackColor2 = System.Drawing.SystemColors.Control;
            this.TabItemPoz.Name = "TabItemPoz";
            this.TabItemPoz.Text = "tabItem4";
            // 
            // tabControlPanel2
            // 
            this.tabControlPanel2.Controls.Add(this.BLineAggB);
            this.tabControlPanel2.Controls.Add(this.ComboAggregVal2);
            this.tabControlPanel2.Controls.Add(this.ComboBox01);
            this.tabControlPanel2.Controls.Add(this.LabelAgrValue2);
            this.tabControlPanel2.Controls.Add(this.LabelMonState);
            this.tabControlPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel2.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel2.Name = "tabControlPanel2";
            this.tabControlPanel2.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel2.Size = new System.Drawing.Size(462, 304);
            this.tabControlPanel2.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel2.Style.BackColor2.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel2.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(168)))), ((int)(((byte)(153)))));
            this.tabControlPanel2.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right)
                        | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel2.Style.GradientAngle = -90;
            this.tabControlPanel2.TabIndex = 0;
            this.tabControlPanel2.TabItem = this.TabItemBinary;
            // 
            // ComboBox01
            // 
            this.ComboBox01.DisplayMember = "Text";
            this.ComboBox01.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboBox01.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBox01.FormattingEnabled = true;
            this.ComboBox01.ItemHeight = 14;
            this.ComboBox01.Location = new System.Drawing.Point(229, 122);
            this.ComboBox01.Name = "ComboBox01";
            this.ComboBox01.Size = new System.Drawing.Size(136, 20);
            this.ComboBox01.Sorted = true;
            this.ComboBox01.TabIndex = 12;
            // 
            // LabelAgrValue2
            // 
            this.LabelAgrValue2.BackColor = System.Drawing.Color.Transparent;
            this.LabelAgrValue2.Location = new System.Drawing.Point(34, 94);
            this.LabelAgrValue2.Name = "LabelAgrValue2";
            this.LabelAgrValue2.Size = new System.Drawing.Size(189, 13);
            this.LabelAgrValue2.TabIndex = 11;
            this.LabelAgrValue2.Text = "---Agregowana wartość";
            this.LabelAgrValue2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelMonState
            // 
            this.LabelMonState.BackColor = System.Drawing.Color.Transparent;
            this.LabelMonState.Location = new System.Drawing.Point(34, 126);
            this.LabelMonState.Name = "LabelMonState";
            this.LabelMonState.Size = new System.Drawing.Size(189, 13);
            this.LabelMonState.TabIndex = 10;
            this.LabelMonState.Text = "---Monitorowany stan";
            this.LabelMonState.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TabItemBinary
            // 
            this.TabItemBinary.AttachedControl = this.tabControlPanel2;
            this.TabItemBinary.BackColor = System.Drawing.SystemColors.Control;
            this.TabItemBinary.BackColor2 = System.Drawing.SystemColors.Control;
            this.TabItemBinary.Name = "TabItemBinary";
            this.TabItemBinary.Text = "tabItem2";
            // 
            // PanelMenu
            // 
            this.PanelMenu.AutoScroll = true;
            this.PanelMenu.BackgroundStyle.BackColor = System.Drawing.Color.White;
            this.PanelMenu.BackgroundStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.Tile;
            this.PanelMenu.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.PanelMenu.BackgroundStyle.BorderBottomWidth = 1;
            this.PanelMenu.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
            this.PanelMenu.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.PanelMenu.BackgroundStyle.BorderLeftWidth = 1;
            this.PanelMenu.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.PanelMenu.BackgroundStyle.BorderRightWidth = 1;
            this.PanelMenu.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.PanelMenu.BackgroundStyle.BorderTopWidth = 1;
            this.PanelMenu.BackgroundStyle.Class = "";
            this.PanelMenu.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.PanelMenu.BackgroundStyle.PaddingBottom = 1;
            this.PanelMenu.BackgroundStyle.PaddingLeft = 1;
            this.PanelMenu.BackgroundStyle.PaddingRight = 1;
            this.PanelMenu.BackgroundStyle.PaddingTop = 1;
            this.PanelMenu.ContainerControlProcessDialogKey = true;
            this.PanelMenu.Dock = System.Windows.Forms.DockStyle.Left;
            this.PanelMenu.FadeEffect = false;
            this.PanelMenu.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BItemAnalog,
            this.BItemBinary,
            this.BItemFuel,
            this.BItemPosition});
            this.PanelMenu.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.PanelMenu.LicenseKey = "DOTNETBAR-LICENSE-KEY";
            this.PanelMenu.Location = new System.Drawing.Point(0, 0);
            this.PanelMenu.Name = "PanelMenu";
            this.PanelMenu.Size = new System.Drawing.Size(51, 330);
            this.PanelMenu.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.PanelMenu.TabIndex = 10;
            this.PanelMenu.Text = "itemPanel1";
            this.PanelMenu.Visible = false;
            // 
            // BItemAnalog
            // 
            this.BItemAnalog.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.TextOnlyAlways;
            this.BItemAnalog.ColorTable = DevComponents.DotNetBar.eButtonColor.Orange;
            this.BItemAnalog.Name = "BItemAnalog";
            this.BItemAnalog.OptionGroup = "Menu";
            this.BItemAnalog.Text = "Analog";
            this.BItemAnalog.Click += new System.EventHandler(this.BItem_Click);
            // 
            // BItemBinary
            // 
            this.BItemBinary.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.TextOnlyAlways;
            this.BItemBinary.ColorTable = DevComponents.DotNetBar.eButtonColor.Orange;
            this.BItemBinary.Name = "BItemBinary";
            this.BItemBinary.OptionGroup = "Menu";
            this.BItemBinary.Text = "Binary";
            this.BItemBinary.Click += new System.EventHandler(this.BItem_Click);
            // 
            // BItemFuel
            // 
            this.BItemFuel.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.TextOnlyAlways;
            this.BItemFuel.ColorTable = DevComponents.DotNetBar.eButtonColor.Orange;
            this.BItemFuel.Name = "BItemFuel";
            this.BItemFuel.OptionGroup = "Menu";
            this.BItemFuel.Text = "Fuel";
            this.BItemFuel.Click += new System.EventHandler(this.BItem_Click);
            // 
            // BItemPosition
            // 
            this.BItemPosition.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.TextOnlyAlways;
            this.BItemPosition.ColorTable = DevComponents.DotNetBar.eButtonColor.Orange;
            this.BItemPosition.Name = "BItemPosition";
            this.BItemPosition.OptionGroup = "Menu";
            this.BItemPosition.Text = "Position";
            this.BItemPosition.Click += new System.EventHandler(this.BItem_Click);
            // 
            // BLineAggP
            // 
            this.BLineAggP.Angle = 90;
            this.BLineAggP.Dock = System.Windows.Forms.DockStyle.Top;
            this.BLineAggP.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineAggP.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineAggP.Location = new System.Drawing.Point(1, 1);
            this.BLineAggP.Name = "BLineAggP";
            this.BLineAggP.Size = new System.Drawing.Size(460, 18);
            this.BLineAggP.TabIndex = 162;
            this.BLineAggP.Text = "---Agregacja pozycji";
            // 
            // ComboMonitPoz
            // 
            this.ComboMonitPoz.DisplayMember = "Text";
            this.ComboMonitPoz.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboMonitPoz.DropDownHeight = 150;
            this.ComboMonitPoz.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboMonitPoz.FormattingEnabled = true;
            this.ComboMonitPoz.IntegralHeight = false;
            this.ComboMonitPoz.ItemHeight = 14;
            this.ComboMonitPoz.Location = new System.Drawing.Point(204, 122);
            this.ComboMonitPoz.MaxDropDownItems = 25;
            this.ComboMonitPoz.Name = "ComboMonitPoz";
            this.ComboMonitPoz.SelectedSign = null;
            this.ComboMonitPoz.Size = new System.Drawing.Size(136, 20);
            this.ComboMonitPoz.Sorted = true;
            this.ComboMonitPoz.TabIndex = 18;
            // 
            // ComboAggregVal3
            // 
            this.ComboAggregVal3.DisplayMember = "Text";
            this.ComboAggregVal3.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboAggregVal3.DropDownHeight = 150;
            this.ComboAggregVal3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboAggregVal3.FormattingEnabled = true;
            this.ComboAggregVal3.IntegralHeight = false;
            this.ComboAggregVal3.ItemHeight = 14;
            this.ComboAggregVal3.Location = new System.Drawing.Point(204, 89);
            this.ComboAggregVal3.MaxDropDownItems = 25;
            this.ComboAggregVal3.Name = "ComboAggregVal3";
            this.ComboAggregVal3.SelectedID = null;
            this.ComboAggregVal3.Size = new System.Drawing.Size(136, 20);
            this.ComboAggregVal3.Sorted = true;
            this.ComboAggregVal3.TabIndex = 17;
            // 
            // ComboFuelAggVals
            // 
            this.ComboFuelAggVals.DisplayMember = "Text";
            this.ComboFuelAggVals.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboFuelAggVals.DropDownHeight = 150;
            this.ComboFuelAggVals.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboFuelAggVals.FormattingEnabled = true;
            this.ComboFuelAggVals.IntegralHeight = false;
            this.ComboFuelAggVals.ItemHeight = 14;
            this.ComboFuelAggVals.Location = new System.Drawing.Point(160, 259);
            this.ComboFuelAggVals.MaxDropDownItems = 25;
            this.ComboFuelAggVals.Name = "ComboFuelAggVals";
            this.ComboFuelAggVals.SelectedID = null;
            this.ComboFuelAggVals.Size = new System.Drawing.Size(235, 20);
            this.ComboFuelAggVals.Sorted = true;
            this.ComboFuelAggVals.TabIndex = 164;
            // 
            // BLineAggF
            // 
            this.BLineAggF.Angle = 90;
            this.BLineAggF.Dock = System.Windows.Forms.DockStyle.Top;
            this.BLineAggF.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineAggF.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineAggF.Location = new System.Drawing.Point(1, 1);
            this.BLineAggF.Name = "BLineAggF";
            this.BLineAggF.Size = new System.Drawing.Size(460, 18);
            this.BLineAggF.TabIndex = 162;
            this.BLineAggF.Text = "---Agregacja paliwowa";
            // 
            // BLineAggB
            // 
            this.BLineAggB.Angle = 90;
            this.BLineAggB.Dock = System.Windows.Forms.DockStyle.Top;
            this.BLineAggB.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineAggB.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineAggB.Location = new System.Drawing.Point(1, 1);
            this.BLineAggB.Name = "BLineAggB";
            this.BLineAggB.Size = new System.Drawing.Size(460, 18);
            this.BLineAggB.TabIndex = 161;
            this.BLineAggB.Text = "---Agregacja binarna";
            // 
            // ComboAggregVal2
            // 
            this.ComboAggregVal2.DisplayMember = "Text";
            this.ComboAggregVal2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboAggregVal2.DropDownHeight = 150;
            this.ComboAggregVal2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboAggregVal2.FormattingEnabled = true;
            this.ComboAggregVal2.IntegralHeight = false;
            this.ComboAggregVal2.ItemHeight = 14;
            this.ComboAggregVal2.Location = new System.Drawing.Point(229, 96);
            this.ComboAggregVal2.MaxDropDownItems = 25;
            this.ComboAggregVal2.Name = "ComboAggregVal2";
            this.ComboAggregVal2.SelectedID = null;
            this.ComboAggregVal2.Size = new System.Drawing.Size(136, 20);
            this.ComboAggregVal2.Sorted = true;
            this.ComboAggregVal2.TabIndex = 13;
            // 
            // BLineAggA
            // 
            this.BLineAggA.Angle = 90;
            this.BLineAggA.Dock = System.Windows.Forms.DockStyle.Top;
            this.BLineAggA.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineAggA.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineAggA.Location = new System.Drawing.Point(1, 1);
            this.BLineAggA.Name = "BLineAggA";
            this.BLineAggA.Size = new System.Drawing.Size(460, 18);
            this.BLineAggA.TabIndex = 160;
            this.BLineAggA.Text = "---Agregacja analogowa";
            // 
            // ComboBoxSign
            // 
            this.ComboBoxSign.DisplayMember = "Text";
            this.ComboBoxSign.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboBoxSign.DropDownHeight = 150;
            this.ComboBoxSign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxSign.FormattingEnabled = true;
            this.ComboBoxSign.IntegralHeight = false;
            this.ComboBoxSign.ItemHeight = 14;
            this.ComboBoxSign.Location = new System.Drawing.Point(204, 122);
            this.ComboBoxSign.MaxDropDownItems = 25;
            this.ComboBoxSign.Name = "ComboBoxSign";
            this.ComboBoxSign.SelectedSign = null;
            this.ComboBoxSign.Size = new System.Drawing.Size(136, 20);
            this.ComboBoxSign.Sorted = true;
            this.ComboBoxSign.TabIndex = 41;
            // 
            // ComboAggregVal1
            // 
            this.ComboAggregVal1.DisplayMember = "Text";
            this.ComboAggregVal1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboAggregVal1.DropDownHeight = 150;
            this.ComboAggregVal1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboAggregVal1.FormattingEnabled = true;
            this.ComboAggregVal1.IntegralHeight = false;
            this.ComboAggregVal1.ItemHeight = 14;
            this.ComboAggregVal1.Location = new System.Drawing.Point(204, 89);
            this.ComboAggregVal1.MaxDropDownItems = 25;
            this.ComboAggregVal1.Name = "ComboAggregVal1";
            this.ComboAggregVal1.SelectedID = null;
            this.ComboAggregVal1.Size = new System.Drawing.Size(136, 20);
            this.ComboAggregVal1.Sorted = true;
            this.ComboAggregVal1.TabIndex = 40;
            // 
            // saveCancelLogo1
            // 
            this.saveCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.saveCancelLogo1.Location = new System.Drawing.Point(0, 330);
            this.saveCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.saveCancelLogo1.Name = "saveCancelLogo1";
            this.saveCancelLogo1.Size = new System.Drawing.Size(513, 48);
            this.saveCancelLogo1.TabIndex = 1;
            this.saveCancelLogo1.ClickSave += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.saveCancelLogo1_ClickSave);
            this.saveCancelLogo1.ClickHelp += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.saveCancelLogo1_ClickHelp);
            // 
            // BtnProbe
            // 
            this.BtnProbe.Appearance = System.Windows.Forms.Appearance.Button;
            this.BtnProbe.Location = new System.Drawing.Point(5, 3);
            this.BtnProbe.Name = "BtnProbe";
            this.BtnProbe.Size = new System.Drawing.Size(75, 23);
            this.SuperTooltip1.SetSuperTooltip(this.BtnProbe, new DevComponents.DotNetBar.SuperTooltipInfo("", "", "", null, null, DevComponents.DotNetBar.eTooltipColor.System));
            this.BtnProbe.TabIndex = 165;
            this.BtnProbe.Text = "Sonda";
            this.BtnProbe.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.BtnProbe.UseVisualStyleBackColor = true;
            this.BtnProbe.CheckedChanged += new System.EventHandler(this.BtnProbeCheckChanged);
            // 
            // BtnSwimmer
            // 
            this.BtnSwimmer.Appearance = System.Windows.Forms.Appearance.Button;
            this.BtnSwimmer.Location = new System.Drawing.Point(85, 3);
            this.BtnSwimmer.Name = "BtnSwimmer";
            this.BtnSwimmer.Size = new System.Drawing.Size(75, 23);
            this.BtnSwimmer.TabIndex = 165;
            this.BtnSwimmer.Text = "Can/pływak";
            this.BtnSwimmer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.BtnSwimmer.UseVisualStyleBackColor = true;
            this.BtnSwimmer.CheckedChanged += new System.EventHandler(this.BtnSwimmerCheckChanged);
            // 
            // SuperTooltip1
            // 
            this.SuperTooltip1.LicenseKey = "DOTNETBAR-LICENSE-KEY";
            // 
            // ComboMovePr
            // 
            this.ComboMovePr.DisplayMember = "Text";
            this.ComboMovePr.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboMovePr.DropDownHeight = 150;
            this.ComboMovePr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboMovePr.FormattingEnabled = true;
            this.ComboMovePr.IntegralHeight = false;
            this.ComboMovePr.ItemHeight = 14;
            this.ComboMovePr.Location = new System.Drawing.Point(161, 206);
            this.ComboMovePr.MaxDropDownItems = 25;
            this.ComboMovePr.Name = "ComboMovePr";
            this.ComboMovePr.SelectedType = null;
            this.ComboMovePr.Size = new System.Drawing.Size(235, 20);
            this.ComboMovePr.Sorted = true;
            this.ComboMovePr.TabIndex = 28;
            // 
            // ComboMatrix
            // 
            this.ComboMatrix.DisplayMember = "Text";
            this.ComboMatrix.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboMatrix.DropDownHeight = 150;
            this.ComboMatrix.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboMatrix.FormattingEnabled = true;
            this.ComboMatrix.IntegralHeight = false;
            this.ComboMatrix.ItemHeight = 14;
            this.ComboMatrix.Location = new System.Drawing.Point(161, 233);
            this.ComboMatrix.MaxDropDownItems = 25;
            this.ComboMatrix.Name = "ComboMatrix";
            this.ComboMatrix.SelectedType = null;
            this.ComboMatrix.Size = new System.Drawing.Size(235, 20);
            this.ComboMatrix.Sorted = true;
            this.ComboMatrix.TabIndex = 27;
            // 
            // ComboFiltr
            // 
            this.ComboFiltr.DisplayMember = "Text";
            this.ComboFiltr.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboFiltr.DropDownHeight = 150;
            this.ComboFiltr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboFiltr.FormattingEnabled = true;
            this.ComboFiltr.IntegralHeight = false;
            this.ComboFiltr.ItemHeight = 14;
            this.ComboFiltr.Location = new System.Drawing.Point(161, 179);
            this.ComboFiltr.MaxDropDownItems = 25;
            this.ComboFiltr.Name = "ComboFiltr";
            this.ComboFiltr.SelectedType = null;
            this.ComboFiltr.Size = new System.Drawing.Size(120, 20);
            this.ComboFiltr.Sorted = true;
            this.ComboFiltr.TabIndex = 25;
            // 
            // ComboSumDistrub
            // 
            this.ComboSumDistrub.DisplayMember = "Text";
            this.ComboSumDistrub.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboSumDistrub.DropDownHeight = 150;
            this.ComboSumDistrub.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboSumDistrub.FormattingEnabled = true;
            this.ComboSumDistrub.IntegralHeight = false;
            this.ComboSumDistrub.ItemHeight = 14;
            this.ComboSumDistrub.Location = new System.Drawing.Point(161, 152);
            this.ComboSumDistrub.MaxDropDownItems = 25;
            this.ComboSumDistrub.Name = "ComboSumDistrub";
            this.ComboSumDistrub.SelectedType = null;
            this.ComboSumDistrub.Size = new System.Drawing.Size(120, 20);
            this.ComboSumDistrub.Sorted = true;
            this.ComboSumDistrub.TabIndex = 26;
            // 
            // ComboParamsVoltage
            // 
            this.ComboParamsVoltage.DisplayMember = "Text";
            this.ComboParamsVoltage.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboParamsVoltage.DropDownHeight = 150;
            this.ComboParamsVoltage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboParamsVoltage.FormattingEnabled = true;
            this.ComboParamsVoltage.IntegralHeight = false;
            this.ComboParamsVoltage.ItemHeight = 14;
            this.ComboParamsVoltage.Location = new System.Drawing.Point(160, 123);
            this.ComboParamsVoltage.MaxDropDownItems = 25;
            this.ComboParamsVoltage.Name = "ComboParamsVoltage";
            this.ComboParamsVoltage.SelectedID = null;
            this.ComboParamsVoltage.Size = new System.Drawing.Size(121, 20);
            this.ComboParamsVoltage.Sorted = true;
            this.ComboParamsVoltage.TabIndex = 23;
            this.ComboParamsVoltage.SelectedIndexChanged += new System.EventHandler(this.ComboParamsVoltage_SelectedIndexChanged);
            // 
            // ComboParamsMove
            // 
            this.ComboParamsMove.DisplayMember = "Text";
            this.ComboParamsMove.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboParamsMove.DropDownHeight = 150;
            this.ComboParamsMove.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboParamsMove.FormattingEnabled = true;
            this.ComboParamsMove.IntegralHeight = false;
            this.ComboParamsMove.ItemHeight = 14;
            this.ComboParamsMove.Location = new System.Drawing.Point(160, 95);
            this.ComboParamsMove.MaxDropDownItems = 25;
            this.ComboParamsMove.Name = "ComboParamsMove";
            this.ComboParamsMove.SelectedID = null;
            this.ComboParamsMove.Size = new System.Drawing.Size(121, 20);
            this.ComboParamsMove.Sorted = true;
            this.ComboParamsMove.TabIndex = 24;
            this.ComboParamsMove.SelectedIndexChanged += new System.EventHandler(this.ComboParamsMove_SelectedIndexChanged);
            // 
            // FEditAggreg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(513, 378);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.PanelMenu);
            this.Controls.Add(this.saveCancelLogo1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FEditAggreg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FEditAggreg";
            this.Load += new System.EventHandler(this.FEditAggreg_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabControlPanel3.ResumeLayout(false);
            this.tabControlPanel3.PerformLayout();
            this.tabControlPanel1.ResumeLayout(false);
            this.tabControlPanel1.PerformLayout();
            this.tabControlPanel4.ResumeLayout(false);
            this.tabControlPanel2.ResumeLayout(false);
            this.FeulSensorTypePanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.TabControl tabControl1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel1;
        private DevComponents.DotNetBar.TabItem TabItemAnalog;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel2;
        private DevComponents.DotNetBar.TabItem TabItemBinary;
        private Torlafen.CommonComp.SaveCancelLogo saveCancelLogo1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel4;
        private DevComponents.DotNetBar.TabItem TabItemPoz;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel3;
        private DevComponents.DotNetBar.TabItem TabItemFuel;
        private DevComponents.DotNetBar.ItemPanel PanelMenu;
        private DevComponents.DotNetBar.ButtonItem BItemAnalog;
        private DevComponents.DotNetBar.ButtonItem BItemBinary;
        private DevComponents.DotNetBar.ButtonItem BItemFuel;
        private DevComponents.DotNetBar.ButtonItem BItemPosition;
        private Torlafen.CommonComp.ComboSigns ComboBoxSign;
        private Torlafen.CommonComp.ComboAggregationValues ComboAggregVal1;
        private System.Windows.Forms.Label LabelAgrValue1;
        private System.Windows.Forms.Label LabelSign;
        private System.Windows.Forms.Label LabelThreshold;
        private System.Windows.Forms.TextBox TextBoxThresold;
        private Torlafen.CommonComp.ComboAggregationValues ComboAggregVal2;
        private DevComponents.DotNetBar.Controls.ComboBoxEx ComboBox01;
        private System.Windows.Forms.Label LabelAgrValue2;
        private System.Windows.Forms.Label LabelMonState;
        private ComboMovePriorityType ComboMovePr;
        private ComboMatrixType ComboMatrix;
        private ComboAggAccuracy ComboFiltr;
        private ComboAggAccuracy ComboSumDistrub;
        private ComboParams ComboParamsVoltage;
        private ComboParams ComboParamsMove;
        private System.Windows.Forms.Label LabelMatrix;
        private System.Windows.Forms.Label LabelMovePr;
        private System.Windows.Forms.Label LabelFiltr;
        private System.Windows.Forms.Label LabelSumDistrub;
        private System.Windows.Forms.Label LabelVoltageFor;
        private System.Windows.Forms.Label LabelThreshold3;
        private System.Windows.Forms.Label LabelThreshold2;
        private System.Windows.Forms.Label LabelMoveFor;
        private System.Windows.Forms.TextBox TBoxMoveThresold;
        private System.Windows.Forms.Label LabelInterval;
        private System.Windows.Forms.TextBox TBoxVoltageThresold;
        private System.Windows.Forms.TextBox TextBoxInterval;
        private System.Windows.Forms.Label LabelFuelCapacity;
        private System.Windows.Forms.TextBox TextBoxFuelCap;
        private Torlafen.CommonComp.ComboSigns ComboMonitPoz;
        private Torlafen.CommonComp.ComboAggregationValues ComboAggregVal3;
        private DevComponents.DotNetBar.Controls.ComboBoxEx ComboArea;
        private System.Windows.Forms.Label LabelMonitoring;
        private System.Windows.Forms.Label LabelAgrValue3;
        private System.Windows.Forms.Label LabelArea;
        private Torlafen.Kernel.BevelLine BLineAggA;
        private Torlafen.Kernel.BevelLine BLineAggP;
        private Torlafen.Kernel.BevelLine BLineAggF;
        private Torlafen.Kernel.BevelLine BLineAggB;
        private System.Windows.Forms.Label LabelJM2;
        private System.Windows.Forms.Label LabelJM1;
        private Torlafen.CommonComp.ComboAggregationValues ComboFuelAggVals;
        private System.Windows.Forms.Label LabelAggForAgg;
        private System.Windows.Forms.RadioButton BtnProbe;
        private System.Windows.Forms.RadioButton BtnSwimmer;
        private DevComponents.DotNetBar.SuperTooltip SuperTooltip1;
        private System.Windows.Forms.Panel FeulSensorTypePanel;
    }
}
