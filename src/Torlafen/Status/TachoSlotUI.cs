/*
 * Extends the slot data with fifteen display rows covering driving, rest and work limits, each
 * holding a localized name, a description and a fixed maximum. The constructor creates every row
 * once. SetActualData copies a slot and then pushes each of its readings into the matching row,
 * and CleanActualData resets the state and clears every row. The remaining properties turn IDCard
 * into driver text through the workers cache, and turn the stored times into display strings.
 */
using System;
using System.Linq;

namespace Torlafen.Status
{
    internal class TachoSlotUI : TachoSlotData
    {
        #region Constants

        /// <summary>
        /// The time maxima are whole seconds that match the hours in each name, for example 16200 =
        /// 4.5 h and 32400 = 9 h. DaysOver9h and RestWeek are plain counts, which is why their rows
        /// use TachoDetailsRowDay.
        /// </summary>
        private const int cMax_45h = 16200;
        private const int cMax_DayMax9h = 32400;
        private const int cMax_DayMax10h = 36000;
        private const int cMax_DaysOver9h = 2;
        private const int cMax_2Weeks = 324000;
        private const int cMax_Rest45 = 2700;
        private const int cMax_Rest9hToday = 32400;
        private const int cMax_Rest11hToday = 39600;
        private const int cMax_RestWeek = 3;
        private const int cMax_RestPrevWeek = 86400;
        private const int cMax_Rest2Weeks = 86400;
        private const int cMax_Work6h = 21600;
        private const int cMax_Work13h = 46800;
        private const int cMax_Work15h = 54000;
        private const int cMax_WorkInWeek = 518400;

        /// <summary>
        /// These initializers run before any constructor body, so each instance picks up the
        /// localized text current at construction. Rows built earlier do not change when the
        /// language changes.
        /// </summary>
        private string cName_45h = LangTools.LC.Localizer["Tacho.cName_45h"];
        private string cDesc_45h = LangTools.LC.Localizer["Tacho.cDesc_45h"];
        private string cName_DayMax9h = LangTools.LC.Localizer["Tacho.cName_DayMax9h"];
        private string cDesc_DayMax9h = LangTools.LC.Localizer["Tacho.cDesc_DayMax9h"];
        private string cName_DayMax10h = LangTools.LC.Localizer["Tacho.cName_DayMax10h"];
        private string cDesc_DayMax10h = LangTools.LC.Localizer["Tacho.cDesc_DayMax10h"];
        private string cName_DaysOver9h = LangTools.LC.Localizer["Tacho.cName_DaysOver9h"];
        private string cDesc_DaysOver9h = LangTools.LC.Localizer["Tacho.cDesc_DaysOver9h"];
        private string cName_2Weeks = LangTools.LC.Localizer["Tacho.cName_2Weeks"];
        private string cDesc_2Weeks = LangTools.LC.Localizer["Tacho.cDesc_2Weeks"];
        private string cName_Rest45 = LangTools.LC.Localizer["Tacho.cName_Rest45"];
        private string cDesc_Rest45 = LangTools.LC.Localizer["Tacho.cDesc_Rest45"];
        private string cName_Rest9hToday = LangTools.LC.Localizer["Tacho.cName_Rest9hToday"];
        private string cDesc_Rest9hToday = LangTools.LC.Localizer["Tacho.cDesc_Rest9hToday"];
        private string cName_Rest11hToday = LangTools.LC.Localizer["Tacho.cName_Rest11hToday"];
        private string cDesc_Rest11hToday = LangTools.LC.Localizer["Tacho.cDesc_Rest11hToday"];
        private string cName_RestWeek = LangTools.LC.Localizer["Tacho.cName_RestWeek"];
        private string cDesc_RestWeek = LangTools.LC.Localizer["Tacho.cDesc_RestWeek"];
        private string cName_RestPrevWeek = LangTools.LC.Localizer["Tacho.cName_RestPrevWeek"];
        private string cDesc_RestPrevWeek = LangTools.LC.Localizer["Tacho.cDesc_RestPrevWeek"];
        private string cName_Rest2Weeks = LangTools.LC.Localizer["Tacho.cName_Rest2Weeks"];
        private string cDesc_Rest2Weeks = LangTools.LC.Localizer["Tacho.cDesc_Rest2Weeks"];
        private string cName_Work6h = LangTools.LC.Localizer["Tacho.cName_Work6h"];
        private string cDesc_Work6h = LangTools.LC.Localizer["Tacho.cDesc_Work6h"];
        private string cName_Work13h = LangTools.LC.Localizer["Tacho.cName_Work13h"];
        private string cDesc_Work13h = LangTools.LC.Localizer["Tacho.cDesc_Work13h"];
        private string cName_Work15h = LangTools.LC.Localizer["Tacho.cName_Work15h"];
        private string cDesc_Work15h = LangTools.LC.Localizer["Tacho.cDesc_Work15h"];
        private string cName_WorkInWeek = LangTools.LC.Localizer["Tacho.cName_WorkInWeek"];
        private string cDesc_WorkInWeek = LangTools.LC.Localizer["Tacho.cDesc_WorkInWeek"];

        #endregion

        /// <summary>
        /// Each row field is assigned once in the constructor. SetActualData and CleanActualData
        /// only change the rows' Act values.
        /// </summary>
        public TachoDetailsRow ActualDrive_4_5h = null;
        public TachoDetailsRow ActualDrive_DayMax9h = null;
        /// <summary>
        /// Declared as the Day subclass so the count is shown as an integer and not as a time span.
        /// </summary>
        public TachoDetailsRowDay ActualDrive_DaysOver9h = null;
        public TachoDetailsRow ActualDrive_DayMax10h = null;
        public TachoDetailsRow ActualDrive_2Weeks = null;

        public TachoDetailsRow Rest_45min = null;
        public TachoDetailsRow Rest_9hToday = null;
        public TachoDetailsRow Rest_11hToday = null;
        public TachoDetailsRowDay Rest_Week = null;
        public TachoDetailsRow Rest_PrevWeek = null;
        public TachoDetailsRow Rest_2Weeks = null;

        public TachoDetailsRow Work_6h = null;
        public TachoDetailsRow Work_13h = null;
        public TachoDetailsRow Work_15h = null;
        public TachoDetailsRow Work_Week = null;

        public TachoSlotUI()
            : base()
        {
            ActualDrive_4_5h = new TachoDetailsRow(cName_45h, cDesc_45h, cMax_45h);
            ActualDrive_DayMax9h = new TachoDetailsRow(cName_DayMax9h, cDesc_DayMax9h, cMax_DayMax9h);
            ActualDrive_DaysOver9h = new TachoDetailsRowDay(cName_DaysOver9h, cDesc_DaysOver9h, cMax_DaysOver9h);
            ActualDrive_DayMax10h = new TachoDetailsRow(cName_DayMax10h, cDesc_DayMax10h, cMax_DayMax10h);
            ActualDrive_2Weeks = new TachoDetailsRow(cName_2Weeks, cDesc_2Weeks, cMax_2Weeks);

            // The false argument turns off ShowWarnings for the rest rows. Rest_PrevWeek and
            // Rest_2Weeks also pass false for ShowRemaining, so their remaining column is blank.
            Rest_45min = new TachoDetailsRow(cName_Rest45, cDesc_Rest45, cMax_Rest45, false);
            Rest_9hToday = new TachoDetailsRow(cName_Rest9hToday, cDesc_Rest9hToday, cMax_Rest9hToday, false);
            Rest_11hToday = new TachoDetailsRow(cName_Rest11hToday, cDesc_Rest11hToday, cMax_Rest11hToday, false);
            // Rest_Week uses the Day subclass, whose RemainingStr ignores ShowRemaining, so it
            // still shows a remaining count.
            Rest_Week = new TachoDetailsRowDay(cName_RestWeek, cDesc_RestWeek, cMax_RestWeek);
            Rest_PrevWeek = new TachoDetailsRow(cName_RestPrevWeek, cDesc_RestPrevWeek, cMax_RestPrevWeek, false, false);
            Rest_2Weeks = new TachoDetailsRow(cName_Rest2Weeks, cDesc_Rest2Weeks, cMax_Rest2Weeks, false, false);

            Work_6h = new TachoDetailsRow(cName_Work6h, cDesc_Work6h, cMax_Work6h);
            Work_13h = new TachoDetailsRow(cName_Work13h, cDesc_Work13h, cMax_Work13h);
            Work_15h = new TachoDetailsRow(cName_Work15h, cDesc_Work15h, cMax_Work15h);
            Work_Week = new TachoDetailsRow(cName_WorkInWeek, cDesc_WorkInWeek, cMax_WorkInWeek);
        }

        public void SetActualData(TachoSlotData slot)
        {
            // The row updates below read from the slot argument, not from this object, so their
            // values do not depend on what Copy stores.
            Copy(slot);

            // A negative reading means no data: -1 becomes null and the row shows "--". Zero
            // counts as a real reading and is kept.
            ActualDrive_4_5h.Act = slot.Act_45h < 0 ? null : (Double?)slot.Act_45h;
            ActualDrive_DayMax9h.Act = slot.Act_DayMax9h < 0 ? null : (Double?)slot.Act_DayMax9h;
            ActualDrive_DayMax10h.Act = slot.Act_DayMax10h < 0 ? null : (Double?)slot.Act_DayMax10h;
            ActualDrive_DaysOver9h.Act = slot.Act_DaysOver9h < 0 ? null : (Double?)slot.Act_DaysOver9h;
            ActualDrive_2Weeks.Act = slot.Act_2Weeks < 0 ? null : (Double?)slot.Act_2Weeks;

            Rest_45min.Act = slot.Rest_45min < 0 ? null : (Double?)slot.Rest_45min;
            Rest_9hToday.Act = slot.Rest_9hToday < 0 ? null : (Double?)slot.Rest_9hToday;
            Rest_11hToday.Act = slot.Rest_11hToday < 0 ? null : (Double?)slot.Rest_11hToday;
            Rest_Week.Act = slot.Rest_Week < 0 ? null : (Double?)slot.Rest_Week;
            Rest_PrevWeek.Act = slot.Rest_PrevWeek < 0 ? null : (Double?)slot.Rest_PrevWeek;
            Rest_2Weeks.Act = slot.Rest_2Weeks < 0 ? null : (Double?)slot.Rest_2Weeks;

            Work_6h.Act = slot.Work_6h < 0 ? null : (Double?)slot.Work_6h;
            Work_13h.Act = slot.Work_13h < 0 ? null : (Double?)slot.Work_13h;
            Work_15h.Act = slot.Work_15h < 0 ? null : (Double?)slot.Work_15h;
            Work_Week.Act = slot.Work_Week < 0 ? null : (Double?)slot.Work_Week;
        }

        public void CleanActualData()
        {
            // With IDCard reset to 0, DriverName returns "--" and DriverTab returns an empty
            // string until new data arrives.
            State = Shared.Communication3.ETachoWorkState.Undefined;
            lastStateTime = -1;
            IDCard = 0;          

            ActualDrive_4_5h.Act = null;
            ActualDrive_DayMax9h.Act = null;
            ActualDrive_DayMax10h.Act = null;
            ActualDrive_DaysOver9h.Act = null;
            ActualDrive_2Weeks.Act = null;

            Rest_45min.Act = null;
            Rest_9hToday.Act = null;
            Rest_11hToday.Act = null;
            Rest_Week.Act = null;
            Rest_PrevWeek.Act = null;
            Rest_2Weeks.Act = null;

            Work_6h.Act = null;
            Work_13h.Act = null;
            Work_15h.Act = null;
            Work_Week.Act = null;
        }

        public string DriverName
        {
            get
            {
                // Zero or negative IDs return "--" here. DriverTab only tests for exactly 0, so a
                // negative ID still goes through its cache lookup.
                if (IDCard <= 0)
                    return "--";

                // A missing cache, or no worker holding this card as an active RFID, falls back to
                // the bare card number.
                Kernel.WorkersCache cache = Kernel.AGS.CacheMgr.GetCache(DataTypes.CardFiles.Workers) as Kernel.WorkersCache;
                if (cache == null)
                    return IDCard.ToString();

                Kernel.WorkerCacheObj worker = cache.Items.FirstOrDefault(x => x.HaveActiveRfid(IDCard));
                if (worker == null)
                    return IDCard.ToString();

                // The text of the matching identifier is used when one is found, otherwise the
                // number. The result reads like "<worker> (<card text>)", with the worker written
                // through its ToString.
                Kernel.WorkerRfid rfid = worker.Identifiers.FirstOrDefault(x => x.Rfid == IDCard);
                String cardText = (rfid != null) ? rfid.RfidText : IDCard.ToString();
                return String.Format("{0} ({1})", worker, cardText);
                
            }
        }

        public string DriverTab
        {
            get
            {
                if (IDCard == 0)
                    return "";

                Kernel.WorkersCache cache = Kernel.AGS.CacheMgr.GetCache(DataTypes.CardFiles.Workers) as Kernel.WorkersCache;
                if (cache == null)
                    return "";

                // Returns only the first worker with a matching active RFID, without the card
                // text, and an empty string when none matches.
                foreach (var worker in cache.Items)
                {
                    if (worker.HaveActiveRfid(IDCard))
                        return worker.ToString();
                }

                return "";
            }
        }

        public String StartDay { get { return ToDateStr(startDay);  } }

        public String Recommended_Rest9h { get { return ToDateStr(recommended_Rest9h); } }

        public String Recommended_Rest11h { get { return ToDateStr(recommended_Rest11h); } }

        private String ToDateStr(DateTime date)
        {
            // MinValue and MaxValue both mean no time is set and are shown as "--".
            if (date == DateTime.MinValue || date == DateTime.MaxValue)
                return "--";

            // ToLocalTime treats a value of Kind Unspecified as UTC. The output shows 24-hour time
            // first and then the ISO date.
            return String.Format("godz. {0:HH:mm}   {0:yyyy-MM-dd}", date.ToLocalTime());
        }
    }
}
