/*
 * Provides a user control for picking a billing month and year, together with the event args it
 * raises carrying the chosen cycle. Twelve month buttons sit in a three-column, four-row grid. The
 * arrow buttons only move a staged year (yearTmp) and its label. That staged year becomes the
 * selected year when a month is clicked, which raises SelectionChanged and then MonthSelected.
 * Setting Year or Cycle from code commits at once and resets the staged year, and a visibility
 * change discards any staged year that was not committed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LC = Torlafen.LangTools.LC;

using BradeZaWebApi.Application.Shared.RoadCards;

namespace Torlafen.CardFiles.RoadCards
{
    /// <summary>
    /// Carries the cycle the picker built from its committed month and year at the moment of the
    /// change.
    /// </summary>
    public class SelectedBillingCycleChanged : EventArgs
    {
        public BillingCycleDto Cycle { get; private set; }

        public SelectedBillingCycleChanged(BillingCycleDto cycle)
        {
            Cycle = cycle;
        }
    }

    public partial class BillingCyclePicker : UserControl
    {
        [Description("Wybrany rok.")]
        public int Year
        {
            get => year;
            // A new year is committed and the staged year is reset to match, so a later month
            // click cannot bring back an older staged value; assigning the current year does
            // nothing and raises no event.
            set {
                if (year != value) {
                    year = yearTmp = value;
                    LabelYear.Text = year.ToString();
                    OnSelectionChanged();
                }
            }
        }

        [Description("Wybrany miesiąc.")]
        public int Month
        {
            get => month;
            set {
                // Fires when the month differs and lies in 1 to 12 (the month range of DateTime),
                // or when a staged year is waiting, so clicking the same month still commits a
                // browsed year. Example: year 2024, ▶ pressed twice so yearTmp is 2026; clicking
                // March sets month 3 and year 2026 and raises one event.
                if ((month != value && value >= DateTime.MinValue.Month && value <= DateTime.MaxValue.Month) || year != yearTmp) {
                    month = value;
                    year = yearTmp;
                    OnSelectionChanged();
                }
            }
        }

        [Browsable(false)]
        public BillingCycleDto Cycle
        {
            // A new DTO is built on each read, so changing the returned object does not affect the
            // control.
            get => new BillingCycleDto { Month=month, Year=year, };
            set {
                // A null cycle is ignored, and one equal to the current selection raises no event.
                if (value != null) {
                    if (value.Month != month || value.Year != year) {
                        year = yearTmp = value.Year;
                        LabelYear.Text = year.ToString();
                        month = value.Month;
                        OnSelectionChanged();
                    }
                }
            }
        }

        [Description("Wywoływane przy zmianie miesiąca lub roku.")]
        public event EventHandler<SelectedBillingCycleChanged> SelectionChanged;

        [Description("Wywoływane gdy użytkownik kliknie w jeden z przycisków miesięcy.")]
        public event EventHandler MonthSelected;


        /// <summary>
        /// Committed values start at the current date; yearTmp is set equal to year in the
        /// constructor.
        /// </summary>
        private int year = DateTime.Now.Year;
        private int yearTmp;
        private int month = DateTime.Now.Month;

        public BillingCyclePicker()
        {
            InitializeComponent();
            DoubleBuffered = true;
            GenerateButtons();
            LabelYear.Text = year.ToString();
            yearTmp = year;
        }

        public void Localize()
        {
            // Every control in MonthTable is cast to MonthButton, so only month buttons may be
            // added to that table.
            foreach (var control in this.MonthTable.Controls) {
                (control as MonthButton).Localize();
            }
        }


        private void OnSelectionChanged()
        {
            SelectionChanged?.Invoke(this, new SelectedBillingCycleChanged(Cycle));
        }

        private void OnMonthButtonClick()
        {
            // Commits the staged year without raising SelectionChanged, then tells listeners that
            // a month button was clicked.
            year = yearTmp;
            MonthSelected?.Invoke(this, EventArgs.Empty);
        }


        private class MonthButton : Button
        {
            private const string LocalizeModule = "Common.";
            private static string[] LocalizationKeys = { "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December", };

            public int Month { get; set; }

            public MonthButton(int month)
            {
                Month = month;
                this.Dock = DockStyle.Fill;
                this.TextAlign = ContentAlignment.MiddleLeft;
                this.Margin = new Padding();
            }

            public void Localize()
            {
                // Month 1 maps to index 0, so March reads the key "Common.March".
                this.Text = LC.Localizer[LocalizeModule + LocalizationKeys[Month-1]];
            }
        }

        private void GenerateButtons()
        {
            // Button i goes to column i % 3 and row i / 3. For example, May (i = 4) lands in
            // column 1, row 1.
            for (int i = 0; i < 12; i++) {
                var button = new MonthButton(i + 1);
                button.Click += MonthButtonClicked;
                this.MonthTable.Controls.Add(button, i % 3, i / 3);
            }

            ButtonYearDecrement.Text = "◀";
            ButtonYearIncrement.Text = "▶";
        }

        private void MonthButtonClicked(object sender, EventArgs e)
        {
            var button = sender as MonthButton;
            this.Month = button.Month;
            OnMonthButtonClick();
        }

        private void ButtonYearIncrement_Click(object sender, EventArgs e)
        {
            // Only the staged year and its label change; Year and SelectionChanged wait for a
            // month click.
            yearTmp++;
            LabelYear.Text = yearTmp.ToString();
        }

        private void ButtonYearDecrement_Click(object sender, EventArgs e)
        {
            yearTmp--;
            LabelYear.Text = yearTmp.ToString();
        }

        private void BillingCyclePicker_VisibleChanged(object sender, EventArgs e)
        {
            Console.WriteLine(Visible);
            // Drops any year browsed but not committed, so the label shows the selected year
            // again.
            yearTmp = year;
            LabelYear.Text = year.ToString();
        }
    }
}
