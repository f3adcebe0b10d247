/*
 * Mirrors one tachograph slot's counters in memory. SetData loads a full MSG_TachoSlotData, and
 * IncreaseTimesAddSeconds advances the counters that match the current work state between loads.
 * The properties expose the counters raw or formatted. A negative counter marks a missing reading:
 * it is never advanced and its formatted form is "--". Copy transfers only the state, the card,
 * the day totals, the dates and lastStateTime between instances. DriverName resolves the card
 * number to a worker through the worker cache.
 */
using System;
using Shared.Communication3;
using Torlafen.Kernel;
using FentaTo.Log;
using Torlafen.LangTools;

namespace Torlafen.Status
{
    public class TachoSlotData
    {
        /// <summary>
        /// Tacho posle perexoda v Work ili Drive primerny 0.3-0.5 sec. Terefor esli poterya svyazi to pri infr-m schitaet chto v sostojanii Ready poetomu obnovlyaem dannie v 5-10 raz menshe
        /// </summary>
        public const int MinLastTachoStatePeriodSeconds = 10;
        /// <summary>
        /// SetData takes it from the message, or forces it to WorkStateNotAvaible when no driver
        /// card is present. It selects which counters IncreaseTimesAddSeconds advances.
        /// </summary>
        public ETachoWorkState State;
        /// <summary>
        /// startDay and the two recommended rest times stay at DateTime.MinValue until SetData
        /// loads them.
        /// </summary>
        protected DateTime startDay = DateTime.MinValue;
        protected DateTime recommended_Rest9h = DateTime.MinValue;
        protected DateTime recommended_Rest11h = DateTime.MinValue;
        /// <summary>
        /// Starts at -1 until the first SetData. IncreaseTimesAddSeconds advances it only once it
        /// has reached MinLastTachoStatePeriodSeconds.
        /// </summary>
        protected int lastStateTime = -1;
        public long IDCard = 0;
        private double dayTime_Rest = 0;
        private double dayTime_Ready = 0;
        private double dayTime_Work = 0;
        private double dayTime_Drive = 0;
        private double act_45h = 0;
        private double act_dayMax9h = 0;
        private double act_DayMax10h = 0;
        private int act_DaysOver9h = 0;
        private double act_2Weeks = 0;
        private double rest_45min = 0;
        private double rest_9hToday = 0;
        private double rest_11hToday = 0;
        private int rest_Week = 0;
        private double rest_PrevWeek = 0;
        private double rest_2Weeks = 0;
        private double work_6h = 0;
        private double work_13h = 0;
        private double work_15h = 0;
        private double work_Week = 0;
        
        public TachoSlotData()
        {
        }

        public void SetData(MSG_TachoSlotData slot)
        {
            // offset is zero, so every value below is stored as received, apart from the two int
            // casts.
            int offset = 0;
            // Poskolku Proverka ISTINNI tolko na baze, a v pamati mi prosto perezapisivaem to esli net kartochki vodvatelya to ostavlyaem odno i to je znachenie kak na baze
            // Vse drugoe chitaem srazu
            State = slot.State;
            // A card id of zero or less overrides the state reported in the message, so a slot
            // without a card shows no work state.
            if (slot.S_IDCard <= 0)
            {
                State = ETachoWorkState.WorkStateNotAvaible;
            }
            IDCard = slot.S_IDCard;
            dayTime_Rest = slot.S_DayTime_Rest + offset;
            dayTime_Ready = slot.S_DayTime_Ready + offset;
            dayTime_Work = slot.S_DayTime_Work + offset;
            dayTime_Drive = slot.S_DayTime_Drive + offset;
            startDay = slot.S_StartDay;
            recommended_Rest9h = slot.S_Recommended_Rest9h;
            recommended_Rest11h = slot.S_Recommended_Rest11h;
            act_45h = slot.S_Act_45h + offset;
            act_dayMax9h = slot.S_Act_DayMax9h + offset;
            act_DaysOver9h = (int)slot.S_Act_DaysOver9h + offset;
            act_DayMax10h = slot.S_Act_DayMax10h + offset;
            act_2Weeks = slot.S_Act_2Weeks + offset;
            rest_45min = slot.S_Rest_45min + offset;
            rest_9hToday = slot.S_Rest_9hToday + offset;
            rest_11hToday = slot.S_Rest_11hToday + offset;
            rest_Week = (int)slot.S_Rest_Week + offset;
            rest_PrevWeek = slot.S_Rest_PrevWeek + offset;
            rest_2Weeks = slot.S_Rest_2Weeks + offset;
            work_6h = slot.S_Work_6h + offset;
            work_13h = slot.S_Work_13h + offset;
            work_15h = slot.S_Work_15h + offset;
            work_Week = slot.S_Work_Weekly + offset;
            SetLastStateTime(slot);
        }

        /// <summary>
        /// Copies only the state, lastStateTime, the card id, the four day totals, the start day
        /// and the two recommended rest times. The act_, rest_ and work_ counters of this instance
        /// keep their old values.
        /// </summary>
        public void Copy(TachoSlotData slot)
        {
            State = slot.State;
            lastStateTime = slot.LastStateTime;
            IDCard = slot.IDCard;
            dayTime_Rest = slot.dayTime_Rest;
            dayTime_Ready = slot.dayTime_Ready;
            dayTime_Work = slot.dayTime_Work;
            dayTime_Drive = slot.dayTime_Drive;
            startDay = slot.startDay;
            recommended_Rest9h = slot.recommended_Rest9h;
            recommended_Rest11h = slot.recommended_Rest11h;
        }

        /// <summary>
        /// Advances the counters tied to the current State by the elapsed seconds. Counters holding
        /// a negative value are left alone. States other than Rest, Ready, Work and Drive change
        /// nothing here except possibly lastStateTime.
        /// </summary>
        public void IncreaseTimesAddSeconds(double seconds)
        {
            // Chtoby v parameter lastState vsegda nahodilos' pravilnoe znachenie uvelichivaet kogda ono uje pervih chetire raza bilo sbrosheno na bazi
            if (lastStateTime >= MinLastTachoStatePeriodSeconds)
            {
                // The cast truncates. With lastStateTime 12 and seconds 1.7 it becomes 13, so
                // fractional intervals are lost from this counter while the double counters keep
                // them.
                lastStateTime += (int)seconds;
            }
            switch (State)
            {
                // work_15h advances in all four states and work_13h in every state but Ready, so
                // both also run during rest.
                case ETachoWorkState.Rest:
                    if (dayTime_Rest >= 0) dayTime_Rest += seconds;
                    if (rest_45min >= 0) rest_45min += seconds;
                    if (rest_9hToday >= 0) rest_9hToday += seconds;
                    if (rest_11hToday >= 0) rest_11hToday += seconds;
                    if (rest_PrevWeek >= 0) rest_PrevWeek += seconds;
                    if (work_13h >= 0) work_13h += seconds;        
                    if (work_15h >= 0) work_15h += seconds;
                    break;
                case ETachoWorkState.Ready:
                    if (dayTime_Ready >= 0) dayTime_Ready += seconds;                    
                    if (work_15h >= 0) work_15h += seconds;
                    break;
                case ETachoWorkState.Work:
                    if (dayTime_Work >= 0) dayTime_Work += seconds;
                    if (work_6h >= 0) work_6h += seconds;
                    if (work_13h >= 0) work_13h += seconds;
                    if (work_15h >= 0) work_15h += seconds;                    
                    break;
                // Driving feeds the driving totals and also work_6h, which otherwise grows only
                // during Work.
                case ETachoWorkState.Drive:
                    if (dayTime_Drive >= 0) dayTime_Drive += seconds;                    
                    if (act_45h >= 0) act_45h += seconds;
                    if (act_dayMax9h >= 0) act_dayMax9h += seconds;
                    if (act_DayMax10h >= 0) act_DayMax10h += seconds;
                    if (act_2Weeks >= 0) act_2Weeks += seconds;                    
                    if (work_6h >= 0) work_6h += seconds;
                    if (work_13h >= 0) work_13h += seconds;
                    if (work_15h >= 0) work_15h += seconds;
                    break;
            }
        }

        private void ToConsole1()
        {
            // Writes one semicolon-separated line with the current time, the state, the card and
            // every counter, each counter formatted by ToTime.
            Console.WriteLine("Czas:{0}; State:{1, -10}; IDCard:{2, -20}; dt_r:{3, -10}; dt_Ready:{4, -10}; dt_w:{5, -10}; dt_Drive:{6, -10}; act_45h  :{7, -10}; act_24h:{8, -10}; act_DaysOver9h:{9, -10}; act_Week:{10, -10}; act_2Weeks:{11, -10}; r_45min:{12, -10}; r_9hToday:{13, -10}; r_9hYesterday:{14, -10}; r_Week:{15, -10}; r_PrevWeek:{16, -10}; r_2Weeks:{17, -10}; w_6h:{18, -10}; w_13h:{19, -10}; w_15h:{20, -10}; w_Week:{21, -10} ", DateTime.Now.ToString(), State.ToString(), IDCard.ToString(), ToTime(dayTime_Rest), ToTime(dayTime_Ready), ToTime(dayTime_Work), ToTime(dayTime_Drive), ToTime(act_45h), ToTime(act_dayMax9h), ToTime(act_DayMax10h), ToTime(act_DaysOver9h), ToTime(act_2Weeks), ToTime(rest_45min), ToTime(rest_9hToday), ToTime(rest_11hToday), ToTime(rest_Week), ToTime(rest_PrevWeek), ToTime(rest_2Weeks), ToTime(work_6h), ToTime(work_13h), ToTime(work_15h), ToTime(work_Week));
        }

        private void ToConsole2()
        {
            Console.WriteLine("Czas:{0}; State:{1, -10}; IDCard:{2, -20}; dt_r:{3, -10}; dt_Ready:{4, -10}; dt_w:{5, -10}; dt_Drive:{6, -10}; ", DateTime.Now.ToString(), State.ToString(), IDCard.ToString(), ToTime(dayTime_Rest), ToTime(dayTime_Ready), ToTime(dayTime_Work), ToTime(dayTime_Drive));
        }

        /// <summary>
        /// A negative value is shown as "--". Any other value goes through AGS.TimeSpanFormat with
        /// its second argument false.
        /// </summary>
        private string ToTime(double value)
        {
            if (value < 0)
                return "--";
            return AGS.TimeSpanFormat(value, false);
        }

        /// <summary>
        /// lastStateTime is taken from the slot's S_Act_DaysInWeek field and cast to int.
        /// </summary>
        private void SetLastStateTime(MSG_TachoSlotData slot)
        {
            lastStateTime = (int)slot.S_Act_DaysInWeek;
        }

        /// <summary>
        /// Returns "--" when there is no card. Otherwise it returns the ToString of the first
        /// cached worker with an active RFID matching the card, or the card number as text if no
        /// worker matches.
        /// </summary>
        public string DriverName
        {
            get
            {
                string name = IDCard.ToString();
                if (IDCard <= 0)
                    return "--";
                // The result is cast with as, so a cache of another type, or none at all, gives
                // null and the card number is returned.
                WorkersCache cache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.Workers, FentaTo.CacheRefreshType.EnsureCreated) as WorkersCache;
                if (cache == null)
                {
                    return name;
                }
                foreach (WorkerCacheObj w in cache.Items)
                {
                    // The scan stops at the first match, so a card matched by several workers
                    // names only the first one in cache order.
                    if (w.HaveActiveRfid(IDCard))
                        return w.ToString();
                }
                return name;
            }
        }

        public string DayTime_Rest
        {
            get { return ToTime(dayTime_Rest); }
        }

        public double DayTimeRest
        {
            get { return dayTime_Rest; }
        }

        public string DayTime_Ready
        {
            get { return ToTime(dayTime_Ready); }
        }

        public double DayTimeReady
        {
            get { return dayTime_Ready; }
        }

        public string DayTime_Work
        {
            get { return ToTime(dayTime_Work); }
        }

        public double DayTimeWork
        {
            get { return dayTime_Work; }
        }

        public string DayTime_Drive
        {
            get { return ToTime(dayTime_Drive); }
        }

        public double DayTimeDrive
        {
            get { return dayTime_Drive; }
        }

        public double Act_45h
        {
            get { return act_45h; }
        }

        public double Act_DayMax9h
        {
            get { return act_dayMax9h; }
        }

        public double Act_DayMax10h
        {
            get { return act_DayMax10h; }
        }

        public int Act_DaysOver9h
        {
            get { return act_DaysOver9h; }
        }

        public double Act_2Weeks
        {
            get { return act_2Weeks; }
        }

        public double Rest_45min
        {
            get { return rest_45min; }
        }

        public double Rest_9hToday
        {
            get { return rest_9hToday; }
        }

        public double Rest_11hToday
        {
            get { return rest_11hToday; }
        }

        public int Rest_Week
        {
            get { return rest_Week; }
        }

        public double Rest_PrevWeek
        {
            get { return rest_PrevWeek; }
        }

        public double Rest_2Weeks
        {
            get { return rest_2Weeks; }
        }

        public double Work_6h
        {
            get { return work_6h; }
        }

        public double Work_13h
        {
            get { return work_13h; }
        }

        public double Work_15h
        {
            get { return work_15h; }
        }

        public double Work_Week
        {
            get { return work_Week; }
        }

        /// <summary>
        /// Holds -1 before any SetData, because the field starts there.
        /// </summary>
        public int LastStateTime
        {
            get { return lastStateTime; }
        }
    }


}
