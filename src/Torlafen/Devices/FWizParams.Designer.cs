using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.FuelAgregationDefs;

namespace Torlafen.Devices
{
    partial class FWizParams
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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

        #region Windows Form Designer generated code

        #region Agregacja paliwowa

        private DevComponents.DotNetBar.WizardPage WizPageAgrF;
        private Label LabelMatrix;
        private Label LabelMovePr;
        private Label LabelFiltr;
        private Label LabelSumDistrub;
        private Label LabelVoltageFor;
        private Label LabelMoveFor;
        private Label LabelInterval;
        private TextBox TBoxVoltageThresold;
        private TextBox TextBoxInterval;
        private Label LabelFuelCapacity;
        private TextBox TextBoxFuelCap;

        #endregion Agregacja paliwowa

        #region Agregacja binarna

        private DevComponents.DotNetBar.WizardPage WizPageAgrB;
        private DevComponents.DotNetBar.Controls.ComboBoxEx ComboBox01;
        private Label LabelAgrValue2;
        private Label LabelMonState;

        #endregion Agregacja binarna

        #region Agregacja analogowa

        private DevComponents.DotNetBar.WizardPage WizPageAgrA;
        private Label LabelAgrValue1;
        private Label LabelSign;
        private Label LabelThreshold;
        private TextBox TextBoxThresold;

        #endregion Agregacja analogowa

        // Strona parametrów głównych.

        private DevComponents.DotNetBar.WizardPage WizdPageMainPar;

        private CheckBox ChBoxAgreg;
        private Torlafen.CommonComp.ComboJM ComboJM1;
        private DevSensorsCombo SensorsCombo;
        private TextBox TextBoxParamName;
        private DevComponents.DotNetBar.Controls.ComboBoxEx ComboParamType;
        private Label LabelSensor;
        private Label LabelJM;
        private Label LabelParamName;
        private Label LabelParamType;

        // Strona powitalna parametru.

        private DevComponents.DotNetBar.WizardPage WizdPageWelcomePar;
        private Label LabelWelcomeWizardPar;
        private Label LabelDescWizardPar;
        private Label LabelWizardNext;
        private DevComponents.DotNetBar.Wizard WizardPar;
        private Label LabelThreshold3;
        private Label LabelThreshold2;
        private TextBox TBoxMoveThresold;
        private DevComponents.DotNetBar.WizardPage WizPageAgrP;
        private Label LabelAgrValue3;
        private DevComponents.DotNetBar.Controls.ComboBoxEx ComboArea;
        private Label LabelArea;
        private Label LabelMonitoring;
        private ComboAggregationValues ComboAggregVal1;
        private ComboAggregationValues ComboAggregVal2;
        private ComboAggregationValues ComboAggregVal3;
        private ComboSigns ComboBoxSign;
        private ComboSigns ComboMonitPoz;
        private ComboParams ComboParamsVoltage;
        private ComboParams ComboParamsMove;
        private ComboMovePriorityType ComboMovePr;
        private ComboMatrixType ComboMatrix;
        private ComboAggAccuracy ComboFiltr;
        private ComboAggAccuracy ComboSumDistrub;
        private Label LabelJM2;
        private Label LabelJM1;
        private ComboAggregationValues ComboFuelAggVals;
        private Label LabelAggForAgg;
        private Label LabelSubtype;
        private DevComponents.DotNetBar.Controls.ComboBoxEx ComboBoxSubtypes;
        private Button BtnSwimmer;
        private Button BtnProbe;
        private DevComponents.DotNetBar.SuperTooltip SuperTooltip1;

        /// <summary>
        /// Inicjalizacja formularza.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.WizPageAgrF = new DevComponents.DotNetBar.WizardPage();
            this.BtnSwimmer = new System.Windows.Forms.Button();
            this.BtnProbe = new System.Windows.Forms.Button();
            this.ComboFuelAggVals = new Torlafen.CommonComp.ComboAggregationValues();
            this.LabelAggForAgg = new System.Windows.Forms.Label();
            this.LabelJM2 = new System.Windows.Forms.Label();
            this.LabelJM1 = new System.Windows.Forms.Label();
            this.ComboMovePr = new Torlafen.Devices.ComboMovePriorityType();
            this.ComboMatrix = new Torlafen.Devices.ComboMatrixType();
            this.ComboFiltr = new Torlafen.Devices.ComboAggAccuracy();
            this.ComboSumDistrub = new Torlafen.Devices.ComboAggAccuracy();
            this.ComboParamsVoltage = new Torlafen.Devices.ComboParams();
            this.ComboParamsMove = new Torlafen.Devices.ComboParams();
            this.LabelMatrix = new System.Windows.Forms.Label();
            this.LabelMovePr = new System.Windows.Forms.Label();
            this.LabelFiltr = new System.Windows.Forms.Label();
            this.LabelSumDistrub = new System.Windows.Forms.Label();
            this.LabelVoltageFor = new System.Windows.Forms.Label();
            this.LabelThreshold3 = new System.Windows.Forms.Label();
            this.LabelThreshold2 = new System.Windows.Forms.Label();
            this.LabelMoveFor = new System.Windows.Forms.Label();
            this.TBoxMoveThresold = new System.Windows.Forms.TextBox();
            this.LabelInterval = new System.Windows.Forms.Label();
            this.TBoxVoltageThresold = new System.Windows.Forms.TextBox();
            this.TextBoxInterval = new System.Windows.Forms.TextBox();
            this.LabelFuelCapacity = new System.Windows.Forms.Label();
            this.TextBoxFuelCap = new System.Windows.Forms.TextBox();
            this.WizPageAgrB = new DevComponents.DotNetBar.WizardPage();
            this.ComboAggregVal2 = new Torlafen.CommonComp.ComboAggregationValues();
            this.ComboBox01 = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.LabelAgrValue2 = new System.Windows.Forms.Label();
            this.LabelMonState = new System.Windows.Forms.Label();
            this.WizPageAgrA = new DevComponents.DotNetBar.WizardPage();
            this.ComboBoxSign = new Torlafen.CommonComp.ComboSigns();
            this.ComboAggregVal1 = new Torlafen.CommonComp.ComboAggregationValues();
            this.LabelAgrValue1 = new System.Windows.Forms.Label();
            this.LabelSign = new System.Windows.Forms.Label();
            this.LabelThreshold = new System.Windows.Forms.Label();
            this.TextBoxThresold = new System.Windows.Forms.TextBox();
            this.WizdPageMainPar = new DevComponents.DotNetBar.WizardPage();
            this.LabelSubtype = new System.Windows.Forms.Label();
            this.ComboBoxSubtypes = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.ChBoxAgreg = new System.Windows.Forms.CheckBox();
            this.ComboJM1 = new Torlafen.CommonComp.ComboJM();
            this.SensorsCombo = new Torlafen.Devices.DevSensorsCombo();
            this.TextBoxParamName = new System.Windows.Forms.TextBox();
            this.ComboParamType = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.LabelSensor = new System.Windows.Forms.Label();
            this.LabelJM = new System.Windows.Forms.Label();
            this.LabelParamName = new System.Windows.Forms.Label();
            this.LabelParamType = new System.Windows.Forms.Label();
            this.WizdPageWelcomePar = new DevComponents.DotNetBar.WizardPage();
            this.LabelWelcomeWizardPar = new System.Windows.Forms.Label();
            this.LabelDescWizardPar = new System.Windows.Forms.Label();
            this.LabelWizardNext = new System.Windows.Forms.Label();
            this.WizardPar = new DevComponents.DotNetBar.Wizard();
            this.WizPageAgrP = new DevComponents.DotNetBar.WizardPage();
            this.ComboMonitPoz = new Torlafen.CommonComp.ComboSigns();
            this.ComboAggregVal3 = new Torlafen.CommonComp.ComboAggregationValues();
            this.ComboArea = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.LabelMonitoring = new System.Windows.Forms.Label();
            this.LabelAgrValue3 = new System.Windows.Forms.Label();
            this.LabelArea = new System.Windows.Forms.Label();
            this.SuperTooltip1 = new DevComponents.DotNetBar.SuperTooltip();
            this.WizPageAgrF.SuspendLayout();
            this.WizPageAgrB.SuspendLayout();
            this.WizPageAgrA.SuspendLayout();
            this.WizdPageMainPar.SuspendLayout();
            this.WizdPageWelcomePar.SuspendLayout();
            this.WizardPar.SuspendLayout();
            this.WizPageAgrP.SuspendLayout();
            this.SuspendLayout();
            // 
            // WizPageAgrF
            // 
            this.WizPageAgrF.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.WizPageAgrF.AntiAlias = false;
            this.WizPageAgrF.Controls.Add(this.BtnSwimmer);
            this.WizPageAgrF.Controls.Add(this.BtnProbe);
            this.WizPageAgrF.Controls.Add(this.ComboFuelAggVals);
            this.WizPageAgrF.Controls.Add(this.LabelAggForAgg);
            this.WizPageAgrF.Controls.Add(this.LabelJM2);
            this.WizPageAgrF.Controls.Add(this.LabelJM1);
            this.WizPageAgrF.Controls.Add(this.ComboMovePr);
            this.WizPageAgrF.Controls.Add(this.ComboMatrix);
            this.WizPageAgrF.Controls.Add(this.ComboFiltr);
            this.WizPageAgrF.Controls.Add(this.ComboSumDistrub);
            this.WizPageAgrF.Controls.Add(this.ComboParamsVoltage);
            this.WizPageAgrF.Controls.Add(this.ComboParamsMove);
            this.WizPageAgrF.Controls.Add(this.LabelMatrix);
            this.WizPageAgrF.Controls.Add(this.LabelMovePr);
            this.WizPageAgrF.Controls.Add(this.LabelFiltr);
            this.WizPageAgrF.Controls.Add(this.LabelSumDistrub);
            this.WizPageAgrF.Controls.Add(this.LabelVoltageFor);
            this.WizPageAgrF.Controls.Add(this.LabelThreshold3);
            this.WizPageAgrF.Controls.Add(this.LabelThreshold2);
            this.WizPageAgrF.Controls.Add(this.LabelMoveFor);
            this.WizPageAgrF.Controls.Add(this.TBoxMoveThresold);
            this.WizPageAgrF.Controls.Add(this.LabelInterval);
            this.WizPageAgrF.Controls.Add(this.TBoxVoltageThresold);
            this.WizPageAgrF.Controls.Add(this.TextBoxInterval);
            this.WizPageAgrF.Controls.Add(this.LabelFuelCapacity);
            this.WizPageAgrF.Controls.Add(this.TextBoxFuelCap);
            this.WizPageAgrF.Location = new System.Drawing.Point(7, 72);
            this.WizPageAgrF.Name = "WizPageAgrF";
            this.WizPageAgrF.PageDescription = "---Określ szczegółowe parametry algorytmu tankowań";
            this.WizPageAgrF.PageTitle = "---Agregacja paliwowa";
            this.WizPageAgrF.Size = new System.Drawing.Size(556, 258);
            // 
            // 
            // 
            this.WizPageAgrF.Style.Class = "";
            this.WizPageAgrF.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.WizPageAgrF.StyleMouseDown.Class = "";
            this.WizPageAgrF.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.WizPageAgrF.StyleMouseOver.Class = "";
            this.WizPageAgrF.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageAgrF.TabIndex = 12;
            // 
            // BtnSwimmer
            // 
            this.BtnSwimmer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnSwimmer.Location = new System.Drawing.Point(476, 0);
            this.BtnSwimmer.Name = "BtnSwimmer";
            this.BtnSwimmer.Size = new System.Drawing.Size(75, 23);
            this.BtnSwimmer.TabIndex = 167;
            this.BtnSwimmer.Text = "Can/pływak";
            this.BtnSwimmer.UseVisualStyleBackColor = true;
            this.BtnSwimmer.Click += new System.EventHandler(this.BtnSwimmer_Click);
            // 
            // BtnProbe
            // 
            this.BtnProbe.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnProbe.Location = new System.Drawing.Point(395, 0);
            this.BtnProbe.Name = "BtnProbe";
            this.BtnProbe.Size = new System.Drawing.Size(75, 23);
            this.BtnProbe.TabIndex = 166;
            this.BtnProbe.Text = "Sonda";
            this.BtnProbe.UseVisualStyleBackColor = true;
            this.BtnProbe.Click += new System.EventHandler(this.BtnProbe_Click);
            // 
            // ComboFuelAggVals
            // 
            this.ComboFuelAggVals.DisplayMember = "Text";
            this.ComboFuelAggVals.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboFuelAggVals.DropDownHeight = 150;
            this.ComboFuelAggVals.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboFuelAggVals.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ComboFuelAggVals.FormattingEnabled = true;
            this.ComboFuelAggVals.IntegralHeight = false;
            this.ComboFuelAggVals.ItemHeight = 14;
            this.ComboFuelAggVals.Location = new System.Drawing.Point(213, 232);
            this.ComboFuelAggVals.MaxDropDownItems = 25;
            this.ComboFuelAggVals.Name = "ComboFuelAggVals";
            this.ComboFuelAggVals.SelectedID = null;
            this.ComboFuelAggVals.Size = new System.Drawing.Size(235, 20);
            this.ComboFuelAggVals.Sorted = true;
            this.ComboFuelAggVals.TabIndex = 19;
            // 
            // LabelAggForAgg
            // 
            this.LabelAggForAgg.Location = new System.Drawing.Point(55, 235);
            this.LabelAggForAgg.Name = "LabelAggForAgg";
            this.LabelAggForAgg.Size = new System.Drawing.Size(148, 13);
            this.LabelAggForAgg.TabIndex = 18;
            this.LabelAggForAgg.Text = "---Rozliczanie paliwa dla";
            this.LabelAggForAgg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelJM2
            // 
            this.LabelJM2.Location = new System.Drawing.Point(450, 98);
            this.LabelJM2.Name = "LabelJM2";
            this.LabelJM2.Size = new System.Drawing.Size(49, 13);
            this.LabelJM2.TabIndex = 17;
            this.LabelJM2.Text = "---jm";
            this.LabelJM2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelJM1
            // 
            this.LabelJM1.Location = new System.Drawing.Point(450, 72);
            this.LabelJM1.Name = "LabelJM1";
            this.LabelJM1.Size = new System.Drawing.Size(49, 13);
            this.LabelJM1.TabIndex = 16;
            this.LabelJM1.Text = "---jm";
            this.LabelJM1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            this.ComboMovePr.Location = new System.Drawing.Point(214, 179);
            this.ComboMovePr.MaxDropDownItems = 25;
            this.ComboMovePr.Name = "ComboMovePr";
            this.ComboMovePr.SelectedType = null;
            this.ComboMovePr.Size = new System.Drawing.Size(235, 20);
            this.ComboMovePr.Sorted = true;
            this.ComboMovePr.TabIndex = 8;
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
            this.ComboMatrix.Location = new System.Drawing.Point(214, 206);
            this.ComboMatrix.MaxDropDownItems = 25;
            this.ComboMatrix.Name = "ComboMatrix";
            this.ComboMatrix.SelectedType = null;
            this.ComboMatrix.Size = new System.Drawing.Size(235, 20);
            this.ComboMatrix.Sorted = true;
            this.ComboMatrix.TabIndex = 9;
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
            this.ComboFiltr.Location = new System.Drawing.Point(214, 152);
            this.ComboFiltr.MaxDropDownItems = 25;
            this.ComboFiltr.Name = "ComboFiltr";
            this.ComboFiltr.SelectedType = null;
            this.ComboFiltr.Size = new System.Drawing.Size(120, 20);
            this.ComboFiltr.Sorted = true;
            this.ComboFiltr.TabIndex = 7;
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
            this.ComboSumDistrub.Location = new System.Drawing.Point(214, 125);
            this.ComboSumDistrub.MaxDropDownItems = 25;
            this.ComboSumDistrub.Name = "ComboSumDistrub";
            this.ComboSumDistrub.SelectedType = null;
            this.ComboSumDistrub.Size = new System.Drawing.Size(120, 20);
            this.ComboSumDistrub.Sorted = true;
            this.ComboSumDistrub.TabIndex = 6;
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
            this.ComboParamsVoltage.Location = new System.Drawing.Point(213, 96);
            this.ComboParamsVoltage.MaxDropDownItems = 25;
            this.ComboParamsVoltage.Name = "ComboParamsVoltage";
            this.ComboParamsVoltage.SelectedID = null;
            this.ComboParamsVoltage.SelectedType = Torlafen.DataTypes.ParamTypes.NULL;
            this.ComboParamsVoltage.Size = new System.Drawing.Size(121, 20);
            this.ComboParamsVoltage.Sorted = true;
            this.ComboParamsVoltage.TabIndex = 4;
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
            this.ComboParamsMove.Location = new System.Drawing.Point(213, 68);
            this.ComboParamsMove.MaxDropDownItems = 25;
            this.ComboParamsMove.Name = "ComboParamsMove";
            this.ComboParamsMove.SelectedID = null;
            this.ComboParamsMove.SelectedType = Torlafen.DataTypes.ParamTypes.NULL;
            this.ComboParamsMove.Size = new System.Drawing.Size(121, 20);
            this.ComboParamsMove.Sorted = true;
            this.ComboParamsMove.TabIndex = 2;
            this.ComboParamsMove.SelectedIndexChanged += new System.EventHandler(this.ComboParamsMove_SelectedIndexChanged);
            // 
            // LabelMatrix
            // 
            this.LabelMatrix.Location = new System.Drawing.Point(56, 209);
            this.LabelMatrix.Name = "LabelMatrix";
            this.LabelMatrix.Size = new System.Drawing.Size(148, 13);
            this.LabelMatrix.TabIndex = 4;
            this.LabelMatrix.Text = "---Macierz decyzyjności";
            this.LabelMatrix.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelMovePr
            // 
            this.LabelMovePr.Location = new System.Drawing.Point(56, 182);
            this.LabelMovePr.Name = "LabelMovePr";
            this.LabelMovePr.Size = new System.Drawing.Size(148, 13);
            this.LabelMovePr.TabIndex = 4;
            this.LabelMovePr.Text = "---Priorytet ruchu";
            this.LabelMovePr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelFiltr
            // 
            this.LabelFiltr.Location = new System.Drawing.Point(56, 155);
            this.LabelFiltr.Name = "LabelFiltr";
            this.LabelFiltr.Size = new System.Drawing.Size(148, 13);
            this.LabelFiltr.TabIndex = 4;
            this.LabelFiltr.Text = "---Filtrowanie szumo-czasów";
            this.LabelFiltr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelSumDistrub
            // 
            this.LabelSumDistrub.Location = new System.Drawing.Point(56, 128);
            this.LabelSumDistrub.Name = "LabelSumDistrub";
            this.LabelSumDistrub.Size = new System.Drawing.Size(148, 13);
            this.LabelSumDistrub.TabIndex = 4;
            this.LabelSumDistrub.Text = "---Sumowanie zakłóceń";
            this.LabelSumDistrub.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelVoltageFor
            // 
            this.LabelVoltageFor.Location = new System.Drawing.Point(56, 101);
            this.LabelVoltageFor.Name = "LabelVoltageFor";
            this.LabelVoltageFor.Size = new System.Drawing.Size(148, 13);
            this.LabelVoltageFor.TabIndex = 4;
            this.LabelVoltageFor.Text = "---Napięcie dla";
            this.LabelVoltageFor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelThreshold3
            // 
            this.LabelThreshold3.Location = new System.Drawing.Point(340, 98);
            this.LabelThreshold3.Name = "LabelThreshold3";
            this.LabelThreshold3.Size = new System.Drawing.Size(58, 13);
            this.LabelThreshold3.TabIndex = 4;
            this.LabelThreshold3.Text = "---Próg";
            this.LabelThreshold3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelThreshold2
            // 
            this.LabelThreshold2.Location = new System.Drawing.Point(340, 72);
            this.LabelThreshold2.Name = "LabelThreshold2";
            this.LabelThreshold2.Size = new System.Drawing.Size(58, 13);
            this.LabelThreshold2.TabIndex = 4;
            this.LabelThreshold2.Text = "---Próg";
            this.LabelThreshold2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelMoveFor
            // 
            this.LabelMoveFor.Location = new System.Drawing.Point(56, 74);
            this.LabelMoveFor.Name = "LabelMoveFor";
            this.LabelMoveFor.Size = new System.Drawing.Size(148, 13);
            this.LabelMoveFor.TabIndex = 4;
            this.LabelMoveFor.Text = "---Ruch dla";
            this.LabelMoveFor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxMoveThresold
            // 
            this.TBoxMoveThresold.Location = new System.Drawing.Point(402, 69);
            this.TBoxMoveThresold.Name = "TBoxMoveThresold";
            this.TBoxMoveThresold.Size = new System.Drawing.Size(47, 20);
            this.TBoxMoveThresold.TabIndex = 3;
            // 
            // LabelInterval
            // 
            this.LabelInterval.Location = new System.Drawing.Point(56, 47);
            this.LabelInterval.Name = "LabelInterval";
            this.LabelInterval.Size = new System.Drawing.Size(148, 13);
            this.LabelInterval.TabIndex = 1;
            this.LabelInterval.Text = "---Interwał pomiarów";
            this.LabelInterval.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxVoltageThresold
            // 
            this.TBoxVoltageThresold.Location = new System.Drawing.Point(402, 95);
            this.TBoxVoltageThresold.Name = "TBoxVoltageThresold";
            this.TBoxVoltageThresold.Size = new System.Drawing.Size(47, 20);
            this.TBoxVoltageThresold.TabIndex = 5;
            // 
            // TextBoxInterval
            // 
            this.TextBoxInterval.Location = new System.Drawing.Point(213, 43);
            this.TextBoxInterval.Name = "TextBoxInterval";
            this.TextBoxInterval.Size = new System.Drawing.Size(121, 20);
            this.TextBoxInterval.TabIndex = 1;
            // 
            // LabelFuelCapacity
            // 
            this.LabelFuelCapacity.Location = new System.Drawing.Point(56, 20);
            this.LabelFuelCapacity.Name = "LabelFuelCapacity";
            this.LabelFuelCapacity.Size = new System.Drawing.Size(148, 13);
            this.LabelFuelCapacity.TabIndex = 1;
            this.LabelFuelCapacity.Text = "---Pojemność zbiornika";
            this.LabelFuelCapacity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxFuelCap
            // 
            this.TextBoxFuelCap.Location = new System.Drawing.Point(213, 16);
            this.TextBoxFuelCap.Name = "TextBoxFuelCap";
            this.TextBoxFuelCap.Size = new System.Drawing.Size(121, 20);
            this.TextBoxFuelCap.TabIndex = 0;
            // 
            // WizPageAgrB
            // 
            this.WizPageAgrB.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.WizPageAgrB.AntiAlias = false;
            this.WizPageAgrB.Controls.Add(this.ComboAggregVal2);
            this.WizPageAgrB.Controls.Add(this.ComboBox01);
            this.WizPageAgrB.Controls.Add(this.LabelAgrValue2);
            this.WizPageAgrB.Controls.Add(this.LabelMonState);
            this.WizPageAgrB.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
            this.WizPageAgrB.Location = new System.Drawing.Point(7, 72);
            this.WizPageAgrB.Name = "WizPageAgrB";
            this.WizPageAgrB.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
            this.WizPageAgrB.PageDescription = "---Należy określić, agregowane wartości (0, 1)";
            this.WizPageAgrB.PageTitle = "---Agregacja binarna";
            this.WizPageAgrB.Size = new System.Drawing.Size(556, 258);
            // 
            // 
            // 
            this.WizPageAgrB.Style.Class = "";
            this.WizPageAgrB.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.WizPageAgrB.StyleMouseDown.Class = "";
            this.WizPageAgrB.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.WizPageAgrB.StyleMouseOver.Class = "";
            this.WizPageAgrB.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageAgrB.TabIndex = 10;
            // 
            // ComboAggregVal2
            // 
            this.ComboAggregVal2.DisplayMember = "Text";
            this.ComboAggregVal2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboAggregVal2.DropDownHeight = 150;
            this.ComboAggregVal2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboAggregVal2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ComboAggregVal2.FormattingEnabled = true;
            this.ComboAggregVal2.IntegralHeight = false;
            this.ComboAggregVal2.ItemHeight = 14;
            this.ComboAggregVal2.Location = new System.Drawing.Point(251, 60);
            this.ComboAggregVal2.MaxDropDownItems = 25;
            this.ComboAggregVal2.Name = "ComboAggregVal2";
            this.ComboAggregVal2.SelectedID = null;
            this.ComboAggregVal2.Size = new System.Drawing.Size(136, 20);
            this.ComboAggregVal2.Sorted = true;
            this.ComboAggregVal2.TabIndex = 9;
            // 
            // ComboBox01
            // 
            this.ComboBox01.DisplayMember = "Text";
            this.ComboBox01.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboBox01.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBox01.FormattingEnabled = true;
            this.ComboBox01.ItemHeight = 14;
            this.ComboBox01.Location = new System.Drawing.Point(251, 86);
            this.ComboBox01.Name = "ComboBox01";
            this.ComboBox01.Size = new System.Drawing.Size(136, 20);
            this.ComboBox01.Sorted = true;
            this.ComboBox01.TabIndex = 8;
            // 
            // LabelAgrValue2
            // 
            this.LabelAgrValue2.Location = new System.Drawing.Point(56, 58);
            this.LabelAgrValue2.Name = "LabelAgrValue2";
            this.LabelAgrValue2.Size = new System.Drawing.Size(189, 13);
            this.LabelAgrValue2.TabIndex = 7;
            this.LabelAgrValue2.Text = "---Agregowana wartość";
            this.LabelAgrValue2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelMonState
            // 
            this.LabelMonState.Location = new System.Drawing.Point(56, 90);
            this.LabelMonState.Name = "LabelMonState";
            this.LabelMonState.Size = new System.Drawing.Size(189, 13);
            this.LabelMonState.TabIndex = 0;
            this.LabelMonState.Text = "---Monitorowany stan";
            this.LabelMonState.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // WizPageAgrA
            // 
            this.WizPageAgrA.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.WizPageAgrA.AntiAlias = false;
            this.WizPageAgrA.Controls.Add(this.ComboBoxSign);
            this.WizPageAgrA.Controls.Add(this.ComboAggregVal1);
            this.WizPageAgrA.Controls.Add(this.LabelAgrValue1);
            this.WizPageAgrA.Controls.Add(this.LabelSign);
            this.WizPageAgrA.Controls.Add(this.LabelThreshold);
            this.WizPageAgrA.Controls.Add(this.TextBoxThresold);
            this.WizPageAgrA.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
            this.WizPageAgrA.Location = new System.Drawing.Point(7, 72);
            this.WizPageAgrA.Name = "WizPageAgrA";
            this.WizPageAgrA.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
            this.WizPageAgrA.PageDescription = "---Należy wpisać warunek agregacji czyli znak i wartość progową. Agregowane będą " +
                "dane spełniające warunek.";
            this.WizPageAgrA.PageTitle = "---Agregacja analogowa";
            this.WizPageAgrA.Size = new System.Drawing.Size(556, 258);
            // 
            // 
            // 
            this.WizPageAgrA.Style.Class = "";
            this.WizPageAgrA.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.WizPageAgrA.StyleMouseDown.Class = "";
            this.WizPageAgrA.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.WizPageAgrA.StyleMouseOver.Class = "";
            this.WizPageAgrA.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageAgrA.TabIndex = 9;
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
            this.ComboBoxSign.Location = new System.Drawing.Point(251, 85);
            this.ComboBoxSign.MaxDropDownItems = 25;
            this.ComboBoxSign.Name = "ComboBoxSign";
            this.ComboBoxSign.SelectedSign = null;
            this.ComboBoxSign.Size = new System.Drawing.Size(136, 20);
            this.ComboBoxSign.Sorted = true;
            this.ComboBoxSign.TabIndex = 8;
            // 
            // ComboAggregVal1
            // 
            this.ComboAggregVal1.DisplayMember = "Text";
            this.ComboAggregVal1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboAggregVal1.DropDownHeight = 150;
            this.ComboAggregVal1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboAggregVal1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ComboAggregVal1.FormattingEnabled = true;
            this.ComboAggregVal1.IntegralHeight = false;
            this.ComboAggregVal1.ItemHeight = 14;
            this.ComboAggregVal1.Location = new System.Drawing.Point(251, 52);
            this.ComboAggregVal1.MaxDropDownItems = 25;
            this.ComboAggregVal1.Name = "ComboAggregVal1";
            this.ComboAggregVal1.SelectedID = null;
            this.ComboAggregVal1.Size = new System.Drawing.Size(136, 20);
            this.ComboAggregVal1.Sorted = true;
            this.ComboAggregVal1.TabIndex = 7;
            // 
            // LabelAgrValue1
            // 
            this.LabelAgrValue1.Location = new System.Drawing.Point(57, 59);
            this.LabelAgrValue1.Name = "LabelAgrValue1";
            this.LabelAgrValue1.Size = new System.Drawing.Size(189, 13);
            this.LabelAgrValue1.TabIndex = 2;
            this.LabelAgrValue1.Text = "---Agregowana wartość";
            this.LabelAgrValue1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelSign
            // 
            this.LabelSign.Location = new System.Drawing.Point(57, 90);
            this.LabelSign.Name = "LabelSign";
            this.LabelSign.Size = new System.Drawing.Size(189, 13);
            this.LabelSign.TabIndex = 2;
            this.LabelSign.Text = "---Znak";
            this.LabelSign.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelThreshold
            // 
            this.LabelThreshold.Location = new System.Drawing.Point(57, 121);
            this.LabelThreshold.Name = "LabelThreshold";
            this.LabelThreshold.Size = new System.Drawing.Size(189, 13);
            this.LabelThreshold.TabIndex = 2;
            this.LabelThreshold.Text = "---Wartość progowa";
            this.LabelThreshold.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxThresold
            // 
            this.TextBoxThresold.Location = new System.Drawing.Point(251, 117);
            this.TextBoxThresold.Name = "TextBoxThresold";
            this.TextBoxThresold.Size = new System.Drawing.Size(136, 20);
            this.TextBoxThresold.TabIndex = 1;
            this.TextBoxThresold.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // WizdPageMainPar
            // 
            this.WizdPageMainPar.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.WizdPageMainPar.AntiAlias = false;
            this.WizdPageMainPar.Controls.Add(this.LabelSubtype);
            this.WizdPageMainPar.Controls.Add(this.ComboBoxSubtypes);
            this.WizdPageMainPar.Controls.Add(this.ChBoxAgreg);
            this.WizdPageMainPar.Controls.Add(this.ComboJM1);
            this.WizdPageMainPar.Controls.Add(this.SensorsCombo);
            this.WizdPageMainPar.Controls.Add(this.TextBoxParamName);
            this.WizdPageMainPar.Controls.Add(this.ComboParamType);
            this.WizdPageMainPar.Controls.Add(this.LabelSensor);
            this.WizdPageMainPar.Controls.Add(this.LabelJM);
            this.WizdPageMainPar.Controls.Add(this.LabelParamName);
            this.WizdPageMainPar.Controls.Add(this.LabelParamType);
            this.WizdPageMainPar.Location = new System.Drawing.Point(7, 72);
            this.WizdPageMainPar.Name = "WizdPageMainPar";
            this.WizdPageMainPar.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
            this.WizdPageMainPar.PageDescription = "---Wypełnij poniższe pola. Zaznaczanie pola \"Bez agregacji\" umożliwi zakończenie" +
                " procesu dodawania parametru.";
            this.WizdPageMainPar.PageTitle = "---Wypełnianie podstawowych danych";
            this.WizdPageMainPar.Size = new System.Drawing.Size(556, 258);
            // 
            // 
            // 
            this.WizdPageMainPar.Style.Class = "";
            this.WizdPageMainPar.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.WizdPageMainPar.StyleMouseDown.Class = "";
            this.WizdPageMainPar.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.WizdPageMainPar.StyleMouseOver.Class = "";
            this.WizdPageMainPar.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizdPageMainPar.TabIndex = 8;
            // 
            // LabelSubtype
            // 
            this.LabelSubtype.Location = new System.Drawing.Point(111, 161);
            this.LabelSubtype.Name = "LabelSubtype";
            this.LabelSubtype.Size = new System.Drawing.Size(133, 13);
            this.LabelSubtype.TabIndex = 15;
            this.LabelSubtype.Text = "--Podtyp parametru";
            this.LabelSubtype.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ComboBoxSubtypes
            // 
            this.ComboBoxSubtypes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ComboBoxSubtypes.DisplayMember = "Text";
            this.ComboBoxSubtypes.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboBoxSubtypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxSubtypes.FormattingEnabled = true;
            this.ComboBoxSubtypes.ItemHeight = 16;
            this.ComboBoxSubtypes.Location = new System.Drawing.Point(247, 156);
            this.ComboBoxSubtypes.MaxDropDownItems = 12;
            this.ComboBoxSubtypes.Name = "ComboBoxSubtypes";
            this.ComboBoxSubtypes.Size = new System.Drawing.Size(194, 22);
            this.ComboBoxSubtypes.TabIndex = 14;
            // 
            // ChBoxAgreg
            // 
            this.ChBoxAgreg.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ChBoxAgreg.Location = new System.Drawing.Point(65, 191);
            this.ChBoxAgreg.Name = "ChBoxAgreg";
            this.ChBoxAgreg.Size = new System.Drawing.Size(376, 17);
            this.ChBoxAgreg.TabIndex = 13;
            this.ChBoxAgreg.Text = "---Bez agregacji";
            this.ChBoxAgreg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ChBoxAgreg.UseVisualStyleBackColor = true;
            this.ChBoxAgreg.CheckedChanged += new System.EventHandler(this.ChBoxAgreg_CheckedChanged);
            // 
            // ComboJM1
            // 
            this.ComboJM1.DisplayMember = "Text";
            this.ComboJM1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboJM1.DropDownHeight = 150;
            this.ComboJM1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboJM1.FormattingEnabled = true;
            this.ComboJM1.IntegralHeight = false;
            this.ComboJM1.ItemHeight = 14;
            this.ComboJM1.Location = new System.Drawing.Point(247, 124);
            this.ComboJM1.MaxDropDownItems = 25;
            this.ComboJM1.Name = "ComboJM1";
            this.ComboJM1.SelectedID = null;
            this.ComboJM1.SelectedUnit = BradeZaWebApi.Application.Shared.VehicleExpenses.MeasureUnits.NULL;
            this.ComboJM1.Size = new System.Drawing.Size(194, 20);
            this.ComboJM1.Sorted = true;
            this.ComboJM1.TabIndex = 12;
            // 
            // SensorsCombo
            // 
            this.SensorsCombo.BackColor = System.Drawing.SystemColors.Window;
            // 
            // 
            // 
            this.SensorsCombo.BackgroundStyle.Class = "TextBoxBorder";
            this.SensorsCombo.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.SensorsCombo.ButtonDropDown.Visible = true;
            this.SensorsCombo.GridLinesColor = System.Drawing.Color.Silver;
            this.SensorsCombo.LicenseKey = "DOTNETBAR-LICENSE-KEY";
            this.SensorsCombo.Location = new System.Drawing.Point(164, 25);
            this.SensorsCombo.Name = "SensorsCombo";
            this.SensorsCombo.Size = new System.Drawing.Size(277, 23);
            this.SensorsCombo.TabIndex = 11;
            this.SensorsCombo.SelectedIndexChanged += new System.EventHandler(this.SensorsCombo_SelectedIndexChanged);
            // 
            // TextBoxParamName
            // 
            this.TextBoxParamName.Location = new System.Drawing.Point(247, 90);
            this.TextBoxParamName.Name = "TextBoxParamName";
            this.TextBoxParamName.Size = new System.Drawing.Size(194, 20);
            this.TextBoxParamName.TabIndex = 10;
            // 
            // ComboParamType
            // 
            this.ComboParamType.DisplayMember = "Text";
            this.ComboParamType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboParamType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboParamType.FormattingEnabled = true;
            this.ComboParamType.ItemHeight = 14;
            this.ComboParamType.Location = new System.Drawing.Point(209, 59);
            this.ComboParamType.Name = "ComboParamType";
            this.ComboParamType.Size = new System.Drawing.Size(232, 20);
            this.ComboParamType.Sorted = true;
            this.ComboParamType.TabIndex = 5;
            this.ComboParamType.SelectedIndexChanged += new System.EventHandler(this.ComboParamType_SelectedIndexChanged);
            // 
            // LabelSensor
            // 
            this.LabelSensor.Location = new System.Drawing.Point(57, 29);
            this.LabelSensor.Name = "LabelSensor";
            this.LabelSensor.Size = new System.Drawing.Size(97, 13);
            this.LabelSensor.TabIndex = 6;
            this.LabelSensor.Text = "---Czujnik";
            this.LabelSensor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelJM
            // 
            this.LabelJM.Location = new System.Drawing.Point(72, 128);
            this.LabelJM.Name = "LabelJM";
            this.LabelJM.Size = new System.Drawing.Size(168, 13);
            this.LabelJM.TabIndex = 7;
            this.LabelJM.Text = "---Jendnostka parametru";
            this.LabelJM.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelParamName
            // 
            this.LabelParamName.Location = new System.Drawing.Point(56, 94);
            this.LabelParamName.Name = "LabelParamName";
            this.LabelParamName.Size = new System.Drawing.Size(184, 13);
            this.LabelParamName.TabIndex = 8;
            this.LabelParamName.Text = "---Nazwa własna parametru";
            this.LabelParamName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelParamType
            // 
            this.LabelParamType.Location = new System.Drawing.Point(56, 64);
            this.LabelParamType.Name = "LabelParamType";
            this.LabelParamType.Size = new System.Drawing.Size(131, 13);
            this.LabelParamType.TabIndex = 9;
            this.LabelParamType.Text = "---Typ parametru";
            this.LabelParamType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // WizdPageWelcomePar
            // 
            this.WizdPageWelcomePar.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.WizdPageWelcomePar.BackColor = System.Drawing.Color.White;
            this.WizdPageWelcomePar.Controls.Add(this.LabelWelcomeWizardPar);
            this.WizdPageWelcomePar.Controls.Add(this.LabelDescWizardPar);
            this.WizdPageWelcomePar.Controls.Add(this.LabelWizardNext);
            this.WizdPageWelcomePar.InteriorPage = false;
            this.WizdPageWelcomePar.Location = new System.Drawing.Point(0, 0);
            this.WizdPageWelcomePar.Name = "WizdPageWelcomePar";
            this.WizdPageWelcomePar.Size = new System.Drawing.Size(570, 342);
            // 
            // 
            // 
            this.WizdPageWelcomePar.Style.BackColor = System.Drawing.Color.White;
            this.WizdPageWelcomePar.Style.BackgroundImage = global::Torlafen.Devices.Properties.Resources.kreator_agregacje;
            this.WizdPageWelcomePar.Style.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.Left;
            this.WizdPageWelcomePar.Style.Class = "";
            this.WizdPageWelcomePar.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.WizdPageWelcomePar.StyleMouseDown.Class = "";
            this.WizdPageWelcomePar.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.WizdPageWelcomePar.StyleMouseOver.Class = "";
            this.WizdPageWelcomePar.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizdPageWelcomePar.TabIndex = 7;
            // 
            // LabelWelcomeWizardPar
            // 
            this.LabelWelcomeWizardPar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelWelcomeWizardPar.BackColor = System.Drawing.Color.Transparent;
            this.LabelWelcomeWizardPar.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F);
            this.LabelWelcomeWizardPar.Location = new System.Drawing.Point(207, 18);
            this.LabelWelcomeWizardPar.Name = "LabelWelcomeWizardPar";
            this.LabelWelcomeWizardPar.Size = new System.Drawing.Size(356, 102);
            this.LabelWelcomeWizardPar.TabIndex = 0;
            this.LabelWelcomeWizardPar.Text = "---Witamy w kreatorze dodawania parametrów.";
            // 
            // LabelDescWizardPar
            // 
            this.LabelDescWizardPar.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelDescWizardPar.BackColor = System.Drawing.Color.Transparent;
            this.LabelDescWizardPar.Location = new System.Drawing.Point(210, 155);
            this.LabelDescWizardPar.Name = "LabelDescWizardPar";
            this.LabelDescWizardPar.Size = new System.Drawing.Size(345, 111);
            this.LabelDescWizardPar.TabIndex = 1;
            this.LabelDescWizardPar.Text = "---This wizard will guide you through the adding organization units";
            // 
            // LabelWizardNext
            // 
            this.LabelWizardNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LabelWizardNext.AutoSize = true;
            this.LabelWizardNext.BackColor = System.Drawing.Color.Transparent;
            this.LabelWizardNext.Location = new System.Drawing.Point(210, 319);
            this.LabelWizardNext.Name = "LabelWizardNext";
            this.LabelWizardNext.Size = new System.Drawing.Size(129, 13);
            this.LabelWizardNext.TabIndex = 2;
            this.LabelWizardNext.Text = "---To continue, click Next.";
            // 
            // WizardPar
            // 
            this.WizardPar.Cursor = System.Windows.Forms.Cursors.Default;
            this.WizardPar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WizardPar.FinishButtonAlwaysVisible = true;
            this.WizardPar.FinishButtonTabIndex = 3;
            // 
            // 
            // 
            this.WizardPar.FooterStyle.BackColor = System.Drawing.SystemColors.Control;
            this.WizardPar.FooterStyle.BackColorGradientAngle = 90;
            this.WizardPar.FooterStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.BottomRight;
            this.WizardPar.FooterStyle.BorderBottomWidth = 1;
            this.WizardPar.FooterStyle.BorderColor = System.Drawing.SystemColors.Control;
            this.WizardPar.FooterStyle.BorderLeftWidth = 1;
            this.WizardPar.FooterStyle.BorderRightWidth = 1;
            this.WizardPar.FooterStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Groove;
            this.WizardPar.FooterStyle.BorderTopColor = System.Drawing.SystemColors.Control;
            this.WizardPar.FooterStyle.BorderTopWidth = 1;
            this.WizardPar.FooterStyle.Class = "";
            this.WizardPar.FooterStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizardPar.FooterStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.WizardPar.FooterStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.WizardPar.FormCancelButton = DevComponents.DotNetBar.eWizardFormCancelButton.Existing;
            this.WizardPar.HeaderCaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.WizardPar.HeaderImage = global::Torlafen.Devices.Properties.Resources.kreator_agregacje1;
            // 
            // 
            // 
            this.WizardPar.HeaderStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.WizardPar.HeaderStyle.BackColorGradientAngle = 90;
            this.WizardPar.HeaderStyle.BackgroundImage = global::Torlafen.Devices.Properties.Resources.WizDes01;
            this.WizardPar.HeaderStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.Center;
            this.WizardPar.HeaderStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Groove;
            this.WizardPar.HeaderStyle.BorderBottomWidth = 1;
            this.WizardPar.HeaderStyle.BorderColor = System.Drawing.SystemColors.Control;
            this.WizardPar.HeaderStyle.BorderLeftWidth = 1;
            this.WizardPar.HeaderStyle.BorderRightWidth = 1;
            this.WizardPar.HeaderStyle.BorderTopWidth = 1;
            this.WizardPar.HeaderStyle.Class = "";
            this.WizardPar.HeaderStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizardPar.HeaderStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.WizardPar.HeaderStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.WizardPar.LicenseKey = "DOTNETBAR-LICENSE-KEY";
            this.WizardPar.Location = new System.Drawing.Point(0, 0);
            this.WizardPar.Name = "WizardPar";
            this.WizardPar.Size = new System.Drawing.Size(570, 388);
            this.WizardPar.TabIndex = 0;
            this.WizardPar.WizardPages.AddRange(new DevComponents.DotNetBar.WizardPage[] {
            this.WizdPageWelcomePar,
            this.WizdPageMainPar,
            this.WizPageAgrA,
            this.WizPageAgrB,
            this.WizPageAgrF,
            this.WizPageAgrP});
            this.WizardPar.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardPar_FinishButtonClick);
            this.WizardPar.CancelButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardPar_CancelButtonClick);
            this.WizardPar.HelpButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardPar_HelpButtonClick);
            this.WizardPar.WizardPageChanging += new DevComponents.DotNetBar.WizardCancelPageChangeEventHandler(this.WizardPar_WizardPageChanging);
            // 
            // WizPageAgrP
            // 
            this.WizPageAgrP.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.WizPageAgrP.AntiAlias = false;
            this.WizPageAgrP.Controls.Add(this.ComboMonitPoz);
            this.WizPageAgrP.Controls.Add(this.ComboAggregVal3);
            this.WizPageAgrP.Controls.Add(this.ComboArea);
            this.WizPageAgrP.Controls.Add(this.LabelMonitoring);
            this.WizPageAgrP.Controls.Add(this.LabelAgrValue3);
            this.WizPageAgrP.Controls.Add(this.LabelArea);
            this.WizPageAgrP.Location = new System.Drawing.Point(7, 72);
            this.WizPageAgrP.Name = "WizPageAgrP";
            this.WizPageAgrP.PageDescription = "---Agregacja ma na celu monitorowanie wjazdu lub wyjazdu pojazdu z wybranego obs" +
                "zaru";
            this.WizPageAgrP.PageTitle = "---Agregacja pozycji";
            this.WizPageAgrP.Size = new System.Drawing.Size(556, 258);
            // 
            // 
            // 
            this.WizPageAgrP.Style.Class = "";
            this.WizPageAgrP.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.WizPageAgrP.StyleMouseDown.Class = "";
            this.WizPageAgrP.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.WizPageAgrP.StyleMouseOver.Class = "";
            this.WizPageAgrP.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageAgrP.TabIndex = 13;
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
            this.ComboMonitPoz.Location = new System.Drawing.Point(260, 85);
            this.ComboMonitPoz.MaxDropDownItems = 25;
            this.ComboMonitPoz.Name = "ComboMonitPoz";
            this.ComboMonitPoz.SelectedSign = null;
            this.ComboMonitPoz.Size = new System.Drawing.Size(136, 20);
            this.ComboMonitPoz.Sorted = true;
            this.ComboMonitPoz.TabIndex = 12;
            // 
            // ComboAggregVal3
            // 
            this.ComboAggregVal3.DisplayMember = "Text";
            this.ComboAggregVal3.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboAggregVal3.DropDownHeight = 150;
            this.ComboAggregVal3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboAggregVal3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ComboAggregVal3.FormattingEnabled = true;
            this.ComboAggregVal3.IntegralHeight = false;
            this.ComboAggregVal3.ItemHeight = 14;
            this.ComboAggregVal3.Location = new System.Drawing.Point(260, 52);
            this.ComboAggregVal3.MaxDropDownItems = 25;
            this.ComboAggregVal3.Name = "ComboAggregVal3";
            this.ComboAggregVal3.SelectedID = null;
            this.ComboAggregVal3.Size = new System.Drawing.Size(136, 20);
            this.ComboAggregVal3.Sorted = true;
            this.ComboAggregVal3.TabIndex = 11;
            // 
            // ComboArea
            // 
            this.ComboArea.DisplayMember = "Text";
            this.ComboArea.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboArea.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboArea.FormattingEnabled = true;
            this.ComboArea.ItemHeight = 14;
            this.ComboArea.Location = new System.Drawing.Point(260, 117);
            this.ComboArea.Name = "ComboArea";
            this.ComboArea.Size = new System.Drawing.Size(136, 20);
            this.ComboArea.Sorted = true;
            this.ComboArea.TabIndex = 10;
            // 
            // LabelMonitoring
            // 
            this.LabelMonitoring.Location = new System.Drawing.Point(57, 88);
            this.LabelMonitoring.Name = "LabelMonitoring";
            this.LabelMonitoring.Size = new System.Drawing.Size(197, 17);
            this.LabelMonitoring.TabIndex = 9;
            this.LabelMonitoring.Text = "---Monitorowany";
            this.LabelMonitoring.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelAgrValue3
            // 
            this.LabelAgrValue3.Location = new System.Drawing.Point(57, 54);
            this.LabelAgrValue3.Name = "LabelAgrValue3";
            this.LabelAgrValue3.Size = new System.Drawing.Size(197, 17);
            this.LabelAgrValue3.TabIndex = 9;
            this.LabelAgrValue3.Text = "---Agregowana wartość";
            this.LabelAgrValue3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelArea
            // 
            this.LabelArea.Location = new System.Drawing.Point(57, 124);
            this.LabelArea.Name = "LabelArea";
            this.LabelArea.Size = new System.Drawing.Size(197, 17);
            this.LabelArea.TabIndex = 9;
            this.LabelArea.Text = "---Wybierz obszar";
            this.LabelArea.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // SuperTooltip1
            // 
            this.SuperTooltip1.LicenseKey = "DOTNETBAR-LICENSE-KEY";
            // 
            // FWizParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(570, 388);
            this.Controls.Add(this.WizardPar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FWizParams";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "---Dodaw..";
            this.WizPageAgrF.ResumeLayout(false);
            this.WizPageAgrF.PerformLayout();
            this.WizPageAgrB.ResumeLayout(false);
            this.WizPageAgrA.ResumeLayout(false);
            this.WizPageAgrA.PerformLayout();
            this.WizdPageMainPar.ResumeLayout(false);
            this.WizdPageMainPar.PerformLayout();
            this.WizdPageWelcomePar.ResumeLayout(false);
            this.WizdPageWelcomePar.PerformLayout();
            this.WizardPar.ResumeLayout(false);
            this.WizPageAgrP.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
