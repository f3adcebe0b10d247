/*
 * Lists the road cards of the chosen billing cycle. InitContent, the refresh button and every
 * change of the cycle picker call RefreshContent. It clears the list, waits on the web API and
 * adds one row per card, keeping the card DTO in the row's Tag. A failed request is logged and
 * shown, leaves the list empty and returns false. On success, ObjectCount is set to the number of
 * rows added.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BradeZaWebApi.Application.Shared.RoadCards;
using BradeZaWebApi.Presentation.Http.RoadCards;
using FentaTo.Log;
using Torlafen.BaseForms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using WebApiLibrary.Common;

namespace Torlafen.CardFiles.RoadCards
{
    /// <summary>
    /// The road cards of one billing cycle, read from the web API (GetRoadCardsByBillingCycle):
    /// number, vehicle, period and status; choosing another month reads them again.
    /// </summary>
    public class FormRoadCards : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
    {
        private readonly BillingCyclePicker CyclePicker = new BillingCyclePicker();
        private readonly ListView ListCards = new ListView();
        private readonly ToolStrip Bar = new ToolStrip();
        private readonly ToolStripButton BItemRefresh = new ToolStripButton();

        public FormInfo Info { get; set; }

        public Icon FormIcon
        {
            get { return base.Icon; }
        }

        public Dictionary<EFormImage, Image> FormImages
        {
            get { return null; }
        }

        public FormRoadCards()
        {
            Text = "FormRoadCards";
            CyclePicker.Dock = DockStyle.Top;
            // Every change of cycle triggers a full reload that waits on the web API.
            CyclePicker.SelectionChanged += (s, e) => RefreshContent();
            ListCards.Dock = DockStyle.Fill;
            ListCards.View = View.Details;
            ListCards.FullRowSelect = true;
            ListCards.Columns.Add("Numer", 160);
            ListCards.Columns.Add("Pojazd", 180);
            ListCards.Columns.Add("Nr rej.", 100);
            ListCards.Columns.Add("Od", 90);
            ListCards.Columns.Add("Do", 90);
            ListCards.Columns.Add("Status", 100);
            BItemRefresh.Click += (s, e) => RefreshContent();
            Bar.Items.Add(BItemRefresh);
            Controls.Add(ListCards);
            Controls.Add(CyclePicker);
            Controls.Add(Bar);
            Localize();
        }

        public void Localize()
        {
            if (LC.Localizer == null)
                return;
            Text = LC.Localizer["CardFiles.RoadCardTitle"];
            BItemRefresh.Text = LC.Localizer["Common.Refresh"];
        }

        public bool InitContent()
        {
            return RefreshContent();
        }

        public bool RefreshContent()
        {
            ListCards.Items.Clear();
            IEnumerable<RoadCardDto> cards;
            try
            {
                // The call waits on Result before any row is added; any failure is caught below.
                cards = BradeZaApi.Instance.SendRequest<GetRoadCardsByBillingCycleResponse>(
                    new GetRoadCardsByBillingCycleRequest { Cycle = CyclePicker.Cycle }, "GetRoadCardsByBillingCycle").Result.RoadCards;
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(ex.Message, LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            int count = 0;
            // A null card list is treated as empty, so the result is an empty list and the method
            // still returns true.
            foreach (RoadCardDto card in cards ?? new RoadCardDto[0])
            {
                ListViewItem li = new ListViewItem(card.Number ?? "");
                // A card without a vehicle gets empty name and plate cells.
                li.SubItems.Add(card.Vehicle != null ? card.Vehicle.Name : "");
                li.SubItems.Add(card.Vehicle != null ? card.Vehicle.PlateNumber : "");
                // The dates are shown without their time part.
                li.SubItems.Add(card.DateFrom.ToString("yyyy-MM-dd"));
                li.SubItems.Add(card.DateTo.ToString("yyyy-MM-dd"));
                // Status is shown as its ToString text, without localization.
                li.SubItems.Add(card.Status.ToString());
                li.Tag = card;
                ListCards.Items.Add(li);
                count++;
            }
            // The count matches the rows just added, and the base form receives it as ObjectCount.
            ObjectCount = count;
            return true;
        }

        /// <summary>
        /// Host refreshes that carry a reason do nothing here; only the parameterless
        /// RefreshContent reloads the list.
        /// </summary>
        public override void RefreshContent(ERefreshReason reason, RefreshArgs param)
        {
        }
    }
}
