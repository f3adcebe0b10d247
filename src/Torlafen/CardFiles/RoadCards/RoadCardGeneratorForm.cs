/*
 * Builds the command line for an external road-card generator program and launches it. The
 * constructor stores the mode and the selection, then the chosen InitializeForm branch shows one
 * of three input panels and fills the editable arguments box. Each mode has its own Command*
 * builder, which puts the lowercased database name from GetDatabaseName into the arguments. The
 * value-change handlers rebuild the arguments whenever the month, year or day count changes. Start
 * runs the program with whatever text is in the box at that moment.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Torlafen.Kernel;
using FentaTo.Log;

namespace Torlafen.CardFiles.RoadCards
{
    /// <summary>
    /// Klasa odpowiedzialna za pojedynczy formularz tworzenia ścieżek
    /// </summary>
    public partial class RoadCardGeneratorForm : Form
    {
        private readonly RoadCardsGeneratorRecalcType RecalcType;
        private readonly uint CheckedCount;
        private readonly string CheckedIds;
        private readonly string CheckedVehicle;

        /// <summary>
        /// Konstruktor standardowy tworzenia formularza
        /// </summary>
        public RoadCardGeneratorForm(RoadCardsGeneratorRecalcType recalcType, string formDescription, uint checkedCount, string checkedIds, IEnumerable<int> checkedVehicle)
        {
            // Fields are assigned before InitializeComponent, whose wired handlers read RecalcType
            // and CheckedVehicle if they fire during setup.
            RecalcType = recalcType;
            CheckedCount = checkedCount;
            CheckedIds = checkedIds;
            // The vehicle sequence is enumerated once; exactly one id yields that id, and zero or
            // several yield the fixed placeholder text passed as /idvehicle.
            var checkedVehicleList = checkedVehicle.ToList();
            CheckedVehicle = checkedVehicleList.Count == 1 ? checkedVehicleList.ElementAt(0).ToString() : "ZaznaczJedenPojazdWDrzewiePojazdów";
            InitializeComponent();
            Text = formDescription;
            // Must follow InitializeComponent because every branch writes to controls created
            // there.
            InitializeForm();
        }

        /// <summary>
        /// Inicjalizacja formularza
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        private void InitializeForm()
        {
            switch (RecalcType)
            {
                case RoadCardsGeneratorRecalcType.RecalcDetails:
                    InitializeFormRecalcDetails();
                    break;
                case RoadCardsGeneratorRecalcType.RefuelingsLate:
                    InitializeFormRefuelingsLate();
                    break;
                case RoadCardsGeneratorRecalcType.GenerateCards:
                    InitializeFormGenerateCards();
                    break;
                case RoadCardsGeneratorRecalcType.GenerateCardsForselectedVehicle:
                    InitializeFormGenerateCardsForCheckedVehicle();
                    break;
                default:
                    // An enum value with no branch makes the constructor itself throw, so the form
                    // is never shown.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it.
            this.DialogResult = DialogResult.Cancel;
        }

        private void ButtonStart_Click(object sender, EventArgs e)
        {
            const string command = "Generator\\RoadCardsGenerator.exe";
            // The generator is looked up in a Generator subfolder next to the running executable.
            var file = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath) ?? string.Empty, command);

            var start = new ProcessStartInfo(file)
            {
                Arguments = this.ArgumentsTextBox.Text,
                UseShellExecute = true
            };

            try
            {
                Process.Start(start);
            }
            catch (Exception ex)
            {
                TorlafenMessageBox.Show(@"Brak pliku " + file, @"Błąd", MessageBoxButtons.OK, MessageBoxIconA.Error);
                Logs.Log(Logs.LogLevel.Error, ex);
            }

            // Reached even after a failed start, so the dialog still closes with OK.
            DialogResult = DialogResult.OK;
        }

        private void InitializeFormRecalcDetails()
        {
            LabelInfo.Text = $@"Ilość zaznaczonych kart: {CheckedCount}";

            PanelRecalcDetails.Visible = true;
            PanelRefuelingsLate.Visible = false;
            PanelGenerateCards.Visible = false;

            ArgumentsTextBox.Text = CommandArgumentsRecalcDetails();
        }

        private void InitializeFormRefuelingsLate()
        {
            LabelDays.Text = @"Podaj ilość dni";
            TextBoxDays.Text = @"20";

            PanelRecalcDetails.Visible = false;
            PanelRefuelingsLate.Visible = true;
            PanelGenerateCards.Visible = false;

            ArgumentsTextBox.Text = CommandArgumentsRefuelingsLate();
        }

        private void InitializeFormGenerateCards()
        {
            LabelDays.Text = @"Podaj miesiąc";
            // Each assignment can raise UpDown_ValueChanged, which in this mode rebuilds the
            // arguments box.
            UpDownMonth.Value = DateTime.Now.Month;
            UpDownYear.Value = DateTime.Now.Year;

            PanelRecalcDetails.Visible = false;
            PanelRefuelingsLate.Visible = false;
            PanelGenerateCards.Visible = true;

            ArgumentsTextBox.Text = CommandArgumentsGenerateCards();
        }

        private void InitializeFormGenerateCardsForCheckedVehicle()
        {
            LabelDays.Text = @"Podaj miesiąc";
            UpDownMonth.Value = DateTime.Now.Month;
            UpDownYear.Value = DateTime.Now.Year;

            PanelRecalcDetails.Visible = false;
            PanelRefuelingsLate.Visible = false;
            PanelGenerateCards.Visible = true;

            ArgumentsTextBox.Text = CommandArgumentsGenerateCardsForCheckedVehicle();
        }

        private string CommandArgumentsRecalcDetails()
        {
            // CheckedIds is inserted as given, with no formatting by this form.
            return $"/mode:RecalcDetails /company:{GetDatabaseName()} /idroadcard:{CheckedIds}";
        }

        private string CommandArgumentsRefuelingsLate()
        {
            // The days text is copied verbatim, so "20" gives "/days:20" and a blank or
            // non-numeric entry passes through unchanged.
            return $"/mode:RefuelingsLate /company:{GetDatabaseName()} /days:{TextBoxDays.Text}";
        }

        private string CommandArgumentsGenerateCards()
        {
            // Day 1 keeps the date valid for every month; month 3 gives "01.03." followed by the
            // four-digit year, since '.' is a literal separator in this format.
            var date = new DateTime(Decimal.ToInt32(UpDownYear.Value), Decimal.ToInt32(UpDownMonth.Value), 1);
            var formattedDate = date.ToString("dd.MM.yyyy");

            return $"/mode:generateroadcards /company:{GetDatabaseName()} /date:{formattedDate}";
        }

        private string CommandArgumentsGenerateCardsForCheckedVehicle()
        {
            var date = new DateTime(Decimal.ToInt32(UpDownYear.Value), Decimal.ToInt32(UpDownMonth.Value), 1);
            var formattedDate = date.ToString("dd.MM.yyyy");

            return $"/mode:generateroadcards /company:{GetDatabaseName()} /date:{formattedDate} /idvehicle:{CheckedVehicle}";
        }

        private string GetDatabaseName()
        {
            //Takie proste obejście nazwy bazy tekomtest, nie służy do innych celów
            var databaseName = AGS.CurrentDBName;
            // The prefix is stripped only when it starts the name, e.g. "Torlafen_ABC" becomes
            // "abc".
            if (databaseName.IndexOf("Torlafen_", StringComparison.Ordinal) == 0)
            {
                databaseName = databaseName.Substring("Torlafen_".Length).ToLower();
            }

            // Compared exactly and after the prefix step, so only the all-lowercase form of this
            // name is replaced.
            if (databaseName.Equals("tekomtest"))
            {
                databaseName = "lannobex01";
            }
            // Lowercasing here also covers names that had no prefix.
            return databaseName.ToLower();
        }

        private void UpDown_ValueChanged(object sender, EventArgs e)
        {
            // Only the two generate-cards modes rebuild on month or year changes, and doing so
            // overwrites any manual edits to the arguments.
            if (RecalcType == RoadCardsGeneratorRecalcType.GenerateCards)
            {
                ArgumentsTextBox.Text = CommandArgumentsGenerateCards();
            }

            if (RecalcType == RoadCardsGeneratorRecalcType.GenerateCardsForselectedVehicle)
            {
                ArgumentsTextBox.Text = CommandArgumentsGenerateCardsForCheckedVehicle();
            }
        }

        private void TextBoxDays_TextChanged(object sender, EventArgs e)
        {
            // Rebuilds in every mode, though the days box is shown only in the late-refuelings
            // mode.
            ArgumentsTextBox.Text = CommandArgumentsRefuelingsLate();
        }
    }
}
