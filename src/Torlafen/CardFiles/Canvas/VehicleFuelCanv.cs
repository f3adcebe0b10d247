/*
 * A Windows Forms panel for a vehicle's fuel and engine data: fuel type, how fuel is settled,
 * consumption norm, tank count, fuel card, speeds and engine capacity. The constructor builds the
 * controls and puts localized text on the labels. Init must then be called to fill both combo
 * boxes; until it runs, the FuelType and FuelCalc setters find nothing to select. Each Get method
 * reads one box. Text fields go through Parser into a SqlTypes value, and a localized warning is
 * shown if parsing fails. The combo boxes map their selection to an enum value, or to the SQL null
 * when nothing is chosen.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlTypes;
using DevComponents.DotNetBar.Controls;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.CardFiles.FormsAndTools;
using Torlafen.CardFiles.Services.Message;
using Torlafen.LangTools;
using Torlafen.DataTypes;

namespace Torlafen.CardFiles.Canvas
{
	public class VehicleFuelCanv : UserControl, ILocalizable, ICanvas
    {
        /// <summary>
        /// Shows the warning each Get method raises when its text does not parse.
        /// </summary>
        private IMessageService messageService;
	    /// <summary>
	    /// Instance parser used by the TryParse calls; GetFuelCard uses the static
	    /// Parser.GetSqlString instead.
	    /// </summary>
	    private Parser parser;

        private System.ComponentModel.IContainer components;
        private Label LabelFuelCalc;
        private Label LabelFuelAlg;
        private Label LabelFuel;
        private Label LabelNoTanks;
        public ComboBoxEx ComboBoxFuelCalc;
        public ComboBoxEx ComboBoxFuelAlg;
        public ComboBoxEx ComboBoxFuel;
        public MaskedTextBox TextBoxNoTanks;
        private Label LabelCombustion;
        public TextBox TextBoxFuelCard;
        private Label LabelFuelCard;
        private Label LabelIdleSpeed;
        private Label LabelMaxSpeed;
        private Label LabelEngineSpeedMax;
        public NumericTextBox TBoxMaxSpeed;
        public NumericTextBox TBoxIdleSpeed;
        public NumericTextBox TBoxCombustion;
        public NumericTextBox TBoxMaxEngSpeed;
        private Label LabelEngineCapacity;
        public NumericTextBox TBoxEngineCapacity;

        /// <summary>
        /// Explicit ICanvas member that forwards to Control.Name, so callers going through the
        /// interface see and change the same name that InitializeComponent sets.
        /// </summary>
        string ICanvas.Name
        {
            get { return this.Name; }
            set { this.Name = value; }
        }

        public VehicleFuelCanv()
        {
            this.messageService = new MessageService();
            this.parser = new Parser();
            //
            // Required for Windows NT.NET Form Designer support
            //
            InitializeComponent();

            // Must follow InitializeComponent, because the labels it writes to are created there.
            Localize();
        }

        public void Localize()
        {
            // Without a localizer the labels keep the Polish texts set in InitializeComponent.
            if (LC.Localizer == null) return;

            LabelFuelCalc.Text = LC.Localizer["CardFiles.LabelFuelCalc"];
            LabelFuelAlg.Text = LC.Localizer["CardFiles.LabelFuelAlg"];
            LabelFuel.Text = LC.Localizer["CardFiles.LabelFuel"];
            LabelNoTanks.Text = LC.Localizer["CardFiles.LabelNoTanks"];

            LabelCombustion.Text = LC.Localizer["CardFiles.LabelCombustion"];

            LabelFuelCard.Text = LC.Localizer["CardFiles.LabelFuelCard"];

            LabelIdleSpeed.Text = LC.Localizer["CardFiles.LabelIdleSpeed"];
            LabelMaxSpeed.Text  = LC.Localizer["CardFiles.LabelMaxSpeed"];

           LabelEngineCapacity.Text = LC.Localizer["CardFiles.LabelEngineCapacity"];
        }

        /// <summary>
        /// Each call appends the item lists again, so a second call would duplicate every entry.
        /// </summary>
        public void Init()
        {
            FillComboBoxes();
        }

        #region Metody wyznaczające dane

        public SqlString GetFuelCard()
        {
            return Parser.GetSqlString(TextBoxFuelCard.Text);
        }        

        /// <summary>
        /// On success result holds the parsed value and true is returned. On failure a warning is
        /// shown and false is returned, so callers must check the bool before using result.
        /// </summary>
        public bool GetIdleEngSpeed(ref SqlInt32 result)
        {
            if (parser.TryParse(TBoxIdleSpeed.Text, ref result))
                return true;

            this.messageService.GenerateWarning(LC.Localizer["Messages.msgErrIdleEngSpeed"]);
            return false;

        }

        public bool GetMaxEngSpeed(ref SqlInt32 result)
        {
            if (parser.TryParse(TBoxMaxEngSpeed.Text, ref result))
                return true;

            this.messageService.GenerateWarning(LC.Localizer["Messages.msgErrMaxEngSpeed"]);
            return false;
        }

        /// <summary>
        /// Parsed into SqlInt16, a narrower range than the SqlInt32 used for the engine speeds, so
        /// a value past 32767 should fail here and raise the warning.
        /// </summary>
        public bool GetMaxSpeed(ref SqlInt16 result)
        {
            if (parser.TryParse(TBoxMaxSpeed.Text, ref result))
                return true;

            this.messageService.GenerateWarning(LC.Localizer["Messages.msgErrMaxSpeed"]);
            return false;
        }

        public bool GetEngineCapacity(ref SqlInt32 result)
        {
            if (parser.TryParse(TBoxEngineCapacity.Text, ref result))
                return true;

            this.messageService.GenerateWarning(LC.Localizer["Messages.msgErrEngCapacity"]);
            return false;
        }

        /// <summary>
        /// The mask "00" on TextBoxNoTanks allows at most two digits, so a parsed value stays
        /// within 0 to 99 and fits SqlByte.
        /// </summary>
        public bool GetFuelTank(ref SqlByte result)
        {
            if (parser.TryParse(TextBoxNoTanks.Text, ref result))
                return true;

            this.messageService.GenerateWarning(LC.Localizer["Messages.msgErrFuelTank"]);
            return false;
        }

        /// <summary>
        /// Goes through int to SqlInt16, so the stored id is the enum's underlying number. With no
        /// selection it returns SqlInt16.Null rather than the number of EFuelType.Brak.
        /// </summary>
        public SqlInt16 GetVehicleFuelTypeId()
        {
            if (this.ComboBoxFuel.SelectedIndex != -1)
                return (SqlInt16) ((int) this.FuelType);
            else
                return SqlInt16.Null;
        }

        /// <summary>
        /// Same mapping as the fuel type: enum number cast to SqlByte, or SqlByte.Null when nothing
        /// is chosen.
        /// </summary>
        public SqlByte GetVehicleFuelCalculationType()
        {
            if (this.ComboBoxFuelCalc.SelectedIndex != -1)
                return (SqlByte)((int)this.FuelCalc);
            else
                return SqlByte.Null;
        }

        public bool GetCombustion(ref SqlDouble result)
        {
            if (parser.TryParse(TBoxCombustion.Text, ref result))
                return true;

            this.messageService.GenerateWarning(LC.Localizer["Messages.msgErrCombustion"]);
            return false;
        }

        /// <summary>
        /// Returns SqlByte.Null for every call; it reads no control.
        /// </summary>
        public SqlByte GetRefuelCalcID()
        {
            return SqlByte.Null;
        }

        #endregion

        #region Właściwości

        /// <summary>
        /// The getter gives Brak when nothing is selected. The setter selects the first item whose
        /// enum matches. Brak is never added as an item, so setting it, or any value not in the
        /// list, clears the selection.
        /// </summary>
        public EFuelType FuelType
        {
            get
            {
                if (this.ComboBoxFuel.SelectedIndex < 0)
                    return EFuelType.Brak;

                return ((CFuelType)this.ComboBoxFuel.SelectedItem).FuelType;
            }
            set
            {
                foreach (object obj in this.ComboBoxFuel.Items)
                {
                    if (((CFuelType)obj).FuelType == value)
                    {
                        this.ComboBoxFuel.SelectedItem = obj;
                        return;
                    }
                }
                this.ComboBoxFuel.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Works like FuelType. Only Qty_On__km and Qty_On__mh are in the list, so any other value
        /// leaves nothing selected.
        /// </summary>
        public EFuelCalc FuelCalc
        {
            get
            {
                if (this.ComboBoxFuelCalc.SelectedIndex < 0)
                    return EFuelCalc.Brak;

                return ((CFuelCalc)this.ComboBoxFuelCalc.SelectedItem).FuelCalc;
            }
            set
            {
                foreach (object obj in this.ComboBoxFuelCalc.Items)
                {
                    if (((CFuelCalc)obj).FuelCalc == value)
                    {
                        this.ComboBoxFuelCalc.SelectedItem = obj;
                        return;
                    }
                }
                this.ComboBoxFuelCalc.SelectedIndex = -1;
            }
        }

        #endregion

        #region Implementacja metod klas bazowych

        /// <summary>
        /// Wypełnia dane w listach typu ComboBox
        /// </summary>
        private void FillComboBoxes()
        {
            // The display names are read from the localizer once, here; a later Localize call does
            // not update combo items.
            this.ComboBoxFuelCalc.Items.Add
                (new CFuelCalc(EFuelCalc.Qty_On__km, LC.Localizer["TorlafenClient.LitrPerKm"]));
            this.ComboBoxFuelCalc.Items.Add
                (new CFuelCalc(EFuelCalc.Qty_On__mh, LC.Localizer["TorlafenClient.LitrPerMh"]));

            this.ComboBoxFuel.Items.Add(new CFuelType(EFuelType.Benzyna, LC.Localizer["TorlafenClient.FuelTypePB"]));
            this.ComboBoxFuel.Items.Add(new CFuelType(EFuelType.ON, LC.Localizer["TorlafenClient.FuelTypeON"]));
            this.ComboBoxFuel.Items.Add(new CFuelType(EFuelType.BenzynaPlusLPG, LC.Localizer["TorlafenClient.FuelTypePB_LPG"]));
            this.ComboBoxFuel.Items.Add(new CFuelType(EFuelType.LPG, LC.Localizer["TorlafenClient.FuelTypeLPG"]));
            this.ComboBoxFuel.Items.Add(new CFuelType(EFuelType.CNG, LC.Localizer["TorlafenClient.FuelTypeCNG"]));
            this.ComboBoxFuel.Items.Add(new CFuelType(EFuelType.ONplusCNG, LC.Localizer["TorlafenClient.FuelTypeON_CNG"]));
            this.ComboBoxFuel.Items.Add(new CFuelType(EFuelType.Nieokreślony, LC.Localizer["TorlafenClient.FuelTypeUnknown"]));
        }

        #endregion

        /// <summary>
        /// Frees the designer container if it exists, then lets the base control release the child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places every child control between SuspendLayout and ResumeLayout, so layout
        /// runs once at the end. ComboBoxFuelAlg and LabelFuelAlg are created hidden. TabIndex runs
        /// fuel type, calculation, combustion, tanks, card, then the speed boxes.
        /// </summary>
        private void InitializeComponent()
        {
            this.ComboBoxFuelCalc = new ComboBoxEx();
            this.LabelFuelCalc = new Label();
            this.ComboBoxFuelAlg = new ComboBoxEx();
            this.LabelFuelAlg = new Label();
            this.ComboBoxFuel = new ComboBoxEx();
            this.LabelFuel = new Label();
            this.TextBoxNoTanks = new MaskedTextBox();
            this.LabelNoTanks = new Label();
            this.LabelCombustion = new Label();
            this.TextBoxFuelCard = new TextBox();
            this.LabelFuelCard = new Label();
            this.LabelIdleSpeed = new Label();
            this.LabelMaxSpeed = new Label();
            this.LabelEngineSpeedMax = new Label();
            this.TBoxMaxSpeed = new NumericTextBox();
            this.TBoxIdleSpeed = new NumericTextBox();
            this.TBoxCombustion = new NumericTextBox();
            this.TBoxMaxEngSpeed = new NumericTextBox();
            this.LabelEngineCapacity = new Label();
            this.TBoxEngineCapacity = new NumericTextBox();
            this.SuspendLayout();
            //
            // ComboBoxFuelCalc
            //
            this.ComboBoxFuelCalc.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ComboBoxFuelCalc.DisplayMember = "Text";
            this.ComboBoxFuelCalc.DrawMode = DrawMode.OwnerDrawFixed;
            this.ComboBoxFuelCalc.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ComboBoxFuelCalc.FormattingEnabled = true;
            this.ComboBoxFuelCalc.ItemHeight = 14;
            this.ComboBoxFuelCalc.Location = new Point(194, 40);
            this.ComboBoxFuelCalc.MaxDropDownItems = 12;
            this.ComboBoxFuelCalc.Name = "ComboBoxFuelCalc";
            this.ComboBoxFuelCalc.Size = new Size(336, 20);
            this.ComboBoxFuelCalc.TabIndex = 1;
            //
            // LabelFuelCalc
            //
            this.LabelFuelCalc.Location = new Point(48, 37);
            this.LabelFuelCalc.Name = "LabelFuelCalc";
            this.LabelFuelCalc.Size = new Size(140, 23);
            this.LabelFuelCalc.TabIndex = 10;
            this.LabelFuelCalc.Text = "Rozliczanie paliwa";
            this.LabelFuelCalc.TextAlign = ContentAlignment.MiddleRight;
            //
            // ComboBoxFuelAlg
            //
            this.ComboBoxFuelAlg.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ComboBoxFuelAlg.DisplayMember = "Text";
            this.ComboBoxFuelAlg.DrawMode = DrawMode.OwnerDrawFixed;
            this.ComboBoxFuelAlg.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ComboBoxFuelAlg.FormattingEnabled = true;
            this.ComboBoxFuelAlg.ItemHeight = 14;
            this.ComboBoxFuelAlg.Location = new Point(194, 263);
            this.ComboBoxFuelAlg.MaxDropDownItems = 12;
            this.ComboBoxFuelAlg.Name = "ComboBoxFuelAlg";
            this.ComboBoxFuelAlg.Size = new Size(336, 20);
            this.ComboBoxFuelAlg.TabIndex = 7;
            this.ComboBoxFuelAlg.Visible = false;
            //
            // LabelFuelAlg
            //
            this.LabelFuelAlg.Location = new Point(48, 260);
            this.LabelFuelAlg.Name = "LabelFuelAlg";
            this.LabelFuelAlg.Size = new Size(140, 23);
            this.LabelFuelAlg.TabIndex = 16;
            this.LabelFuelAlg.Text = "Algorytm tankowań";
            this.LabelFuelAlg.TextAlign = ContentAlignment.MiddleRight;
            this.LabelFuelAlg.Visible = false;
            //
            // ComboBoxFuel
            //
            this.ComboBoxFuel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ComboBoxFuel.DisplayMember = "Text";
            this.ComboBoxFuel.DrawMode = DrawMode.OwnerDrawFixed;
            this.ComboBoxFuel.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ComboBoxFuel.FormattingEnabled = true;
            this.ComboBoxFuel.ItemHeight = 14;
            this.ComboBoxFuel.Location = new Point(194, 12);
            this.ComboBoxFuel.MaxDropDownItems = 12;
            this.ComboBoxFuel.Name = "ComboBoxFuel";
            this.ComboBoxFuel.Size = new Size(336, 20);
            this.ComboBoxFuel.TabIndex = 0;
            //
            // LabelFuel
            //
            this.LabelFuel.Location = new Point(48, 9);
            this.LabelFuel.Name = "LabelFuel";
            this.LabelFuel.Size = new Size(140, 23);
            this.LabelFuel.TabIndex = 9;
            this.LabelFuel.Text = "Rodzaj paliwa";
            this.LabelFuel.TextAlign = ContentAlignment.MiddleRight;
            //
            // TextBoxNoTanks
            //
            this.TextBoxNoTanks.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.TextBoxNoTanks.Location = new Point(194, 96);
            this.TextBoxNoTanks.Mask = "00";
            this.TextBoxNoTanks.Name = "TextBoxNoTanks";
            this.TextBoxNoTanks.Size = new Size(336, 20);
            this.TextBoxNoTanks.TabIndex = 3;
            //
            // LabelNoTanks
            //
            this.LabelNoTanks.Location = new Point(48, 93);
            this.LabelNoTanks.Name = "LabelNoTanks";
            this.LabelNoTanks.Size = new Size(140, 23);
            this.LabelNoTanks.TabIndex = 12;
            this.LabelNoTanks.Text = "Liczba zbiorników";
            this.LabelNoTanks.TextAlign = ContentAlignment.MiddleRight;
            //
            // LabelCombustion
            //
            this.LabelCombustion.Location = new Point(48, 65);
            this.LabelCombustion.Name = "LabelCombustion";
            this.LabelCombustion.Size = new Size(140, 23);
            this.LabelCombustion.TabIndex = 11;
            this.LabelCombustion.Text = "Norma spalania";
            this.LabelCombustion.TextAlign = ContentAlignment.MiddleRight;
            //
            // TextBoxFuelCard
            //
            this.TextBoxFuelCard.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.TextBoxFuelCard.Location = new Point(194, 124);
            this.TextBoxFuelCard.MaxLength = 50;
            this.TextBoxFuelCard.Name = "TextBoxFuelCard";
            this.TextBoxFuelCard.Size = new Size(336, 20);
            this.TextBoxFuelCard.TabIndex = 4;
            //
            // LabelFuelCard
            //
            this.LabelFuelCard.Location = new Point(51, 121);
            this.LabelFuelCard.Name = "LabelFuelCard";
            this.LabelFuelCard.Size = new Size(136, 23);
            this.LabelFuelCard.TabIndex = 13;
            this.LabelFuelCard.Text = "Numer karty paliwowej";
            this.LabelFuelCard.TextAlign = ContentAlignment.MiddleRight;
            //
            // LabelIdleSpeed
            //
            this.LabelIdleSpeed.Location = new Point(48, 149);
            this.LabelIdleSpeed.Name = "LabelIdleSpeed";
            this.LabelIdleSpeed.Size = new Size(140, 23);
            this.LabelIdleSpeed.TabIndex = 14;
            this.LabelIdleSpeed.Text = "Obroty biegu jałowego";
            this.LabelIdleSpeed.TextAlign = ContentAlignment.MiddleRight;
            //
            // LabelMaxSpeed
            //
            this.LabelMaxSpeed.Location = new Point(48, 177);
            this.LabelMaxSpeed.Name = "LabelMaxSpeed";
            this.LabelMaxSpeed.Size = new Size(140, 23);
            this.LabelMaxSpeed.TabIndex = 15;
            this.LabelMaxSpeed.Text = "Prędkość maksymalna";
            this.LabelMaxSpeed.TextAlign = ContentAlignment.MiddleRight;
            //
            // LabelEngineSpeedMax
            //
            this.LabelEngineSpeedMax.Location = new Point(76, 205);
            this.LabelEngineSpeedMax.Name = "LabelEngineSpeedMax";
            this.LabelEngineSpeedMax.Size = new Size(111, 23);
            this.LabelEngineSpeedMax.TabIndex = 17;
            this.LabelEngineSpeedMax.Text = "Obroty max.";
            this.LabelEngineSpeedMax.TextAlign = ContentAlignment.MiddleRight;
            //
            // TBoxMaxSpeed
            //
            this.TBoxMaxSpeed.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.TBoxMaxSpeed.Location = new Point(194, 180);
            this.TBoxMaxSpeed.Name = "TBoxMaxSpeed";
            this.TBoxMaxSpeed.Size = new Size(336, 20);
            this.TBoxMaxSpeed.TabIndex = 6;
            this.TBoxMaxSpeed.Text = "";
            this.TBoxMaxSpeed.TextAlign = HorizontalAlignment.Left;
            //
            // TBoxIdleSpeed
            //
            this.TBoxIdleSpeed.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.TBoxIdleSpeed.Location = new Point(194, 152);
            this.TBoxIdleSpeed.Name = "TBoxIdleSpeed";
            this.TBoxIdleSpeed.Size = new Size(336, 20);
            this.TBoxIdleSpeed.TabIndex = 5;
            this.TBoxIdleSpeed.Text = "";
            this.TBoxIdleSpeed.TextAlign = HorizontalAlignment.Left;
            //
            // TBoxCombustion
            //
            this.TBoxCombustion.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.TBoxCombustion.Location = new Point(194, 68);
            this.TBoxCombustion.Name = "TBoxCombustion";
            this.TBoxCombustion.Size = new Size(336, 20);
            this.TBoxCombustion.TabIndex = 2;
            this.TBoxCombustion.Text = "";
            this.TBoxCombustion.TextAlign = HorizontalAlignment.Left;
            //
            // TBoxMaxEngSpeed
            //
            this.TBoxMaxEngSpeed.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.TBoxMaxEngSpeed.Location = new Point(194, 207);
            this.TBoxMaxEngSpeed.Name = "TBoxMaxEngSpeed";
            this.TBoxMaxEngSpeed.Size = new Size(336, 20);
            this.TBoxMaxEngSpeed.TabIndex = 8;
            this.TBoxMaxEngSpeed.Text = "";
            this.TBoxMaxEngSpeed.TextAlign = HorizontalAlignment.Left;
            //
            // LabelEngineCapacity
            //
            this.LabelEngineCapacity.Location = new Point(76, 233);
            this.LabelEngineCapacity.Name = "LabelEngineCapacity";
            this.LabelEngineCapacity.Size = new Size(111, 23);
            this.LabelEngineCapacity.TabIndex = 19;
            this.LabelEngineCapacity.Text = "Pojemność silnika";
            this.LabelEngineCapacity.TextAlign = ContentAlignment.MiddleRight;
            //
            // TBoxEngineCapacity
            //
            this.TBoxEngineCapacity.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.TBoxEngineCapacity.Location = new Point(194, 235);
            this.TBoxEngineCapacity.Name = "TBoxEngineCapacity";
            this.TBoxEngineCapacity.Size = new Size(336, 20);
            this.TBoxEngineCapacity.TabIndex = 18;
            this.TBoxEngineCapacity.Text = "";
            this.TBoxEngineCapacity.TextAlign = HorizontalAlignment.Left;
            //
            // VehicleFuelCanv
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.LabelEngineCapacity);
            this.Controls.Add(this.TBoxEngineCapacity);
            this.Controls.Add(this.LabelEngineSpeedMax);
            this.Controls.Add(this.TBoxMaxSpeed);
            this.Controls.Add(this.LabelMaxSpeed);
            this.Controls.Add(this.TBoxMaxEngSpeed);
            this.Controls.Add(this.TBoxIdleSpeed);
            this.Controls.Add(this.LabelIdleSpeed);
            this.Controls.Add(this.TextBoxFuelCard);
            this.Controls.Add(this.LabelFuelCard);
            this.Controls.Add(this.TBoxCombustion);
            this.Controls.Add(this.LabelCombustion);
            this.Controls.Add(this.ComboBoxFuelCalc);
            this.Controls.Add(this.LabelFuelCalc);
            this.Controls.Add(this.ComboBoxFuelAlg);
            this.Controls.Add(this.LabelFuelAlg);
            this.Controls.Add(this.ComboBoxFuel);
            this.Controls.Add(this.LabelFuel);
            this.Controls.Add(this.TextBoxNoTanks);
            this.Controls.Add(this.LabelNoTanks);
            this.Name = "VehicleFuelCanv";
            this.Size = new Size(640, 288);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Pomocnicze klasy wyliczeniowe
        
        /// <summary>
        /// A combo item pairing an EFuelCalc value with its display name. ToString returns the
        /// name, and FuelCalc is what the property getter reads and the setter matches on.
        /// </summary>
        private class CFuelCalc
        {
            private string mName;
            private EFuelCalc mFuelCalc;

            public CFuelCalc(EFuelCalc calc, string name)
            {
                mName = name;
                mFuelCalc = calc;
            }

            public override string ToString()
            {
                return mName;
            }

            public EFuelCalc FuelCalc
            {
                get {return mFuelCalc;}
            }
        }

        /// <summary>
        /// A combo item pairing an EFuelType value with its localized name, read back by the
        /// FuelType property.
        /// </summary>
        private class CFuelType
        {
            private string mName;
            private EFuelType mFuelType;

            public CFuelType(EFuelType type, string name)
            {
                mName = name;
                mFuelType = type;
            }

            public override string ToString()
            {
                return mName;
            }

            public EFuelType FuelType
            {
                get {return mFuelType;}
            }
        }

        #endregion
    }
}
