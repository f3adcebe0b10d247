/*
 * User control that shows e-toll account balances as a vertical list of cards and refreshes them
 * from the web API in the background. Initialize decides from the API connection whether the
 * feature is active, creates the refresh timer, and either starts the first load or shows the
 * empty-state card. Each load runs on the BackgroundWorker. The completion handler then sets
 * Status, and UpdateETollBalanceList redraws the view for that Status on the UI thread. Once
 * EtollBalanceTimerActivate enables the timer, the load repeats every two minutes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Timers;
using System.Windows.Forms;
using BradeZaWebApi.Presentation.Http.Shared;
using WebApiLibrary.Common;

namespace Torlafen.CardFiles.ETollBalance
{
    public partial class ETollBalanceCardsList : UserControl
    {
        /// <summary>
        /// Space kept free for the vertical scrollbar when CalculateCardWidth sizes cards.
        /// </summary>
        private const int SCROLLBAR_MARIGIN = 20;
        private const int TIMER_INTERVAL = 120_000;
        /// <summary>
        /// The feature counts as active only when the API is connected and this property has a
        /// value.
        /// </summary>
        private const string ETOLL_PROPERTY = "ETollEndpoint";

        /// <summary>
        /// The field is static, so every instance of this control shares it, and each Initialize
        /// call replaces it with a new disabled timer.
        /// </summary>
        private static System.Timers.Timer webApiTimer;
        private ETollBalanceStatus Status;
        private List<ETollBalance> Balances;
        private bool IsEtollActive;
        public bool IsDefineAlertOpen;
        private readonly BackgroundWorker eTollBalanceLoader = new BackgroundWorker();

        public ETollBalanceCardsList()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();

            eTollBalanceLoader.DoWork -= LoadETollBalances;
            eTollBalanceLoader.RunWorkerCompleted -= LoadETollBalancesCompleted;
            eTollBalanceLoader.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// EtollBalanceTimerActivate has no effect until this runs, because the timer is created
        /// here. Balances is set last, so after this returns it is an empty list until a load
        /// completes.
        /// </summary>
        public void Initialize()
        {
            //Check if the connection to the API is active first
            IsEtollActive = BradeZaApiConnector.Instance.IsConnected ? BradeZaApi.Instance.IsAnyPropertyValueSet(ETOLL_PROPERTY) : false;
            //Set interval for raising an event
            SetWebApiTimer();
            //Get balance and display or hide controls
            GetETollBalanceStatus();
            Balances = new List<ETollBalance>();
        }

        /// <summary>
        /// Does nothing before Initialize has created the timer. Enabling also starts a load at
        /// once instead of waiting for the first tick.
        /// </summary>
        public void EtollBalanceTimerActivate(bool enableTimer)
        {
            if (webApiTimer != null)
            {
                webApiTimer.Enabled = enableTimer;
                if (enableTimer == true) RunBackgroundWorker();
            }
        }

        /// <summary>
        /// Any exception thrown while enabling the controls or starting the load switches to
        /// APIError with the controls hidden.
        /// </summary>
        private void GetETollBalanceStatus()
        {
            try
            {
                if (IsEtollActive)
                {
                    Status = ETollBalanceStatus.Enabled;
                    EnableControls(true);
                    GetETollBalance();
                }
                else
                {
                    Status = ETollBalanceStatus.Disabled;
                    EnableControls(false);
                    UpdateETollBalanceList(null);
                }
            }

            catch
            {
                Status = ETollBalanceStatus.APIError;
                EnableControls(false);
                UpdateETollBalanceList(null);
            }
        }

        private void GetETollBalance()
        {
            eTollBalanceLoader.DoWork += LoadETollBalances;
            eTollBalanceLoader.RunWorkerCompleted += LoadETollBalancesCompleted;
            RunBackgroundWorker();
        }

        private void SetWebApiTimer()
        {
            webApiTimer = new System.Timers.Timer(TIMER_INTERVAL);
            webApiTimer.Elapsed += ElapsedEvent;
            webApiTimer.AutoReset = true;
            webApiTimer.Enabled = false;
        }

        /// <summary>
        /// Raised on a thread-pool thread, not the UI thread, so the start is passed to the UI
        /// thread; RunBackgroundWorker skips the tick if the previous load is still busy.
        /// </summary>
        private void ElapsedEvent(object source, ElapsedEventArgs e)
        {
            BeginInvoke(new MethodInvoker(RunBackgroundWorker));
        }

        /// <summary>
        /// Status must already be set, because it alone selects the view; unknown values fall back
        /// to the empty-state view.
        /// </summary>
        private void UpdateETollBalanceList(List<ETollBalance> balances)
        {
            Balances = balances;
            switch (Status)
            {
                case ETollBalanceStatus.Disabled:
                    HandleStatusDisabled();
                    break;

                case ETollBalanceStatus.APIError:
                case ETollBalanceStatus.EnabledButNoData:
                    HandleStatusAPIErrorOrEnabledButNoData();
                    break;

                case ETollBalanceStatus.Enabled:
                    HandleStatusEnabled(balances);
                    break;

                default:
                    HandleStatusDisabled();
                    break;
            }
        }

        /// <summary>
        /// The empty-state card is added to this control rather than to the list panel, 15 pixels
        /// from the top and centered. Invoke on the panel runs the work on the UI thread.
        /// </summary>
        private void HandleStatusDisabled()
        {
            MethodInvoker invoker = new MethodInvoker(() =>
            {
                flpETollBalanceCardsList.Controls.Clear();
                var card = new ETollBalanceEmptyStateCard();
                this.Controls.Add(card);
                card.Anchor = AnchorStyles.Top;
                card.Top = 15;
                card.Left = CalculateCardPosition(card.Width);
            });
            flpETollBalanceCardsList.Invoke(invoker);
        }

        /// <summary>
        /// Old information cards are removed first so that repeated timer loads in the same state
        /// do not stack cards.
        /// </summary>
        private void HandleStatusAPIErrorOrEnabledButNoData()
        {
            MethodInvoker invoker = new MethodInvoker(() =>
            {
                flpETollBalanceCardsList.Controls.Clear();
                RemoveInformationCards();
                GetInfoTextLines(out string infoTextLine1, out string infoTextLine2);
                var card = new ETollBalanceInformationStateCard(infoTextLine1, infoTextLine2);
                this.Controls.Add(card);
                card.Anchor = AnchorStyles.Top;
                card.Top = 15;
                card.Left = CalculateCardPosition(card.Width);
            });
            flpETollBalanceCardsList.Invoke(invoker);
        }

        private void RemoveInformationCards()
        {
            // ToList takes a snapshot, because removing items from Controls while enumerating it
            // directly would change the collection under the loop.
            foreach (var oldCard in this.Controls.OfType<ETollBalanceInformationStateCard>().ToList())
            {
                this.Controls.Remove(oldCard);
                oldCard.Dispose();
            }
        }

        private void GetInfoTextLines(out string infoTextLine1, out string infoTextLine2)
        {
            if (Status == ETollBalanceStatus.APIError)
            {
                infoTextLine1 = Torlafen.LangTools.LC.Localizer["CardFiles.ETollBalanceAPIErorrLine1"];
                infoTextLine2 = Torlafen.LangTools.LC.Localizer["CardFiles.ETollBalanceAPIErorrLine2"];
                return;
            }
            infoTextLine1 = Torlafen.LangTools.LC.Localizer["CardFiles.ETollBalanceNodataLine1"];
            infoTextLine2 = Torlafen.LangTools.LC.Localizer["CardFiles.ETollBalanceNodataLine2"];
        }

        /// <summary>
        /// The panel alternates cards and one-pixel separators, so card i sits at index 2i. With
        /// three balances the controls are card, separator, card, separator, card, and the cards
        /// are at 0, 2 and 4. The card count is matched first, then each card is updated in place.
        /// </summary>
        private void HandleStatusEnabled(List<ETollBalance> balances)
        {
            MethodInvoker invoker = new MethodInvoker(() =>
            {
                RemoveInformationCards();
                int currentCardsNumber = flpETollBalanceCardsList.Controls.OfType<ETollBalanceCard>().Count();
                int newCardsNumber = balances.Count;

                if (currentCardsNumber != newCardsNumber)
                {
                    ChangeCardsNumber(currentCardsNumber, newCardsNumber);
                }

                for (int i = 0; i < balances.Count; i++)
                {
                    (flpETollBalanceCardsList.Controls[i*2] as ETollBalanceCard).Update(balances[i]);
                }
            });
            flpETollBalanceCardsList.Invoke(invoker);
        }

        /// <summary>
        /// Going from 3 cards (5 controls) to 1, diffInNumber is 2, so index 1 is removed four
        /// times and only the first card remains. balancesNumber is at least 1 here, because an
        /// empty result sets EnabledButNoData instead of Enabled.
        /// </summary>
        private void ChangeCardsNumber(int cardsNumber, int balancesNumber)
        {
            var diffInNumber = cardsNumber - balancesNumber;

            if (diffInNumber > 0)
            {
                for (int i = 0; i <= (diffInNumber * 2) - 1; i++)
                {
                    flpETollBalanceCardsList.Controls.RemoveAt(2 * balancesNumber - 1);
                }
            }
            else
            {
                for (int i = 0; i < -diffInNumber; i++)
                {
                    var card = new ETollBalanceCard();
                    card.Width = CalculateCardWidth(card.Margin.Left, card.Margin.Right);

                        // A separator comes before each new card except the first card in an empty
                        // panel. Going from 0 to 2 cards gives card, separator, card; going from 1
                        // to 3 appends separator, card, separator, card.
                        if (cardsNumber != 0 || i != 0)
                        {
                        var separator = new Label()
                        {
                            Height = 1,
                            Width = card.Width,
                            BackColor = Color.FromArgb(217, 219, 221)
                        };
                        flpETollBalanceCardsList.Controls.Add(separator);
                        }

                    flpETollBalanceCardsList.Controls.Add(card);
                }
            }
        }

        private void EnableControls(bool enabled)
        {
            pnlDisclaimerAndAlert.Enabled = enabled;
            pnlDisclaimerAndAlert.Visible = enabled;

            etbdDisclaimer.Enabled = enabled;
            etbdDisclaimer.Visible = enabled;

            flpETollBalanceCardsList.Enabled = enabled;
            flpETollBalanceCardsList.Visible = enabled;
        }

        /// <summary>
        /// The IsBusy check skips a start while a load is still running, because RunWorkerAsync on
        /// a busy BackgroundWorker throws InvalidOperationException.
        /// </summary>
        private void RunBackgroundWorker()
        {
            if (!eTollBalanceLoader.IsBusy)
            {
                eTollBalanceLoader.RunWorkerAsync();
            }
        }

        /// <summary>
        /// When Disabled, every enabled and visible direct child, including the empty-state card,
        /// is re-centered. Otherwise every card and separator in the list is resized and the bottom
        /// panel is re-centered.
        /// </summary>
        private void ETollBalanceCardsList_Resize(object sender, EventArgs e)
        {
            if (Status == ETollBalanceStatus.Disabled)
            {
                for (int i = 0; i < this.Controls.Count; i++)
                {
                    var control = this.Controls[i];
                    if (control.Enabled && control.Visible)
                    {
                        control.Left = CalculateCardPosition(control.Width);
                    }
                }
            }
            else 
            {
                for (int i = 0; i < flpETollBalanceCardsList.Controls.Count; i++)
                {
                var cardControl = flpETollBalanceCardsList.Controls[i];
                cardControl.Width = CalculateCardWidth(cardControl.Margin.Left, cardControl.Margin.Right);
                }
                pnlDisclaimerAndAlert.Left = CalculateCardPosition(pnlDisclaimerAndAlert.Width);
            }
        }

        /// <summary>
        /// Example: a width of 364 with margins 3 and 3 gives 364 - 20 - 3 - 3 = 338.
        /// </summary>
        private int CalculateCardWidth(int leftMargin, int rightMargin)
        {
            return this.Size.Width - SCROLLBAR_MARIGIN - leftMargin - rightMargin;
        }

        /// <summary>
        /// Centers the width and shifts it 10 pixels left: client width 364 and width 290 give (364
        /// - 290) / 2 - 10 = 27. A width within 20 pixels of the client width gives a negative
        /// value; for example, 300 and 290 give -5.
        /// </summary>
        private int CalculateCardPosition(int width)
        {
            if (this.ClientSize.Width < width)
            {
                return 0;
            }
            return (this.ClientSize.Width - width) / 2 - 10;
        }

        /// <summary>
        /// Runs on a worker thread. A null response or a non-Ok status yields an empty list, which
        /// later becomes EnabledButNoData. An exception thrown here arrives in the completion
        /// handler as e.Error.
        /// </summary>
        private void LoadETollBalances(object sender, DoWorkEventArgs e)
        {
            var request = new DefaultRequest();
            var response = BradeZaApi.Instance.SendRequest<GetETollBalanceResponse>(request, "GetETollBalance");
            e.Result = response != null && response.Status == HttpStatus.Ok ? response.Result.Result : new List<ETollBalance>();
        }

        /// <summary>
        /// On error or a null result nothing changes and the previous view stays. Status is set
        /// before UpdateETollBalanceList because that method switches on it.
        /// </summary>
        private void LoadETollBalancesCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error == null && e.Result != null)
            {
                var balances = e.Result as List<ETollBalance>;
                if (balances.Count == 0)
                {
                    EnableControls(false);
                    Status = ETollBalanceStatus.EnabledButNoData;
                }
                else
                {
                    Status = ETollBalanceStatus.Enabled;
                    EnableControls(true);
                }
                UpdateETollBalanceList(balances);
            }
        }

        private void btnDefineAlerts_Click(object sender, EventArgs e)
        {
            // The alert editor receives the balances from the latest load and is shown modally at
            // this control's Location.
            FEditETollBalanceAlertDefinitions editForm = new FEditETollBalanceAlertDefinitions(Balances);
            editForm.Location = this.Location;
            editForm.ShowDialog();
        }
    }
}
