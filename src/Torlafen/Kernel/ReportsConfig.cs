/*
 * Keeps the settings that decide which date range a report opens with: a global default period
 * kind, per-report entries keyed by report symbol, and a registry of report forms.
 * SetLastGeneratedReport stores the range a report was last built with and remembers that report
 * as the latest. DefaultStart and DefaultStop then resolve a range for a symbol. When
 * ReportDatesFromCfg is false they take it from that latest report; otherwise they use the
 * report's own period kind, its parent's stored dates or kind, or the global default. GetStart and
 * GetStop turn a period kind into concrete moments relative to the current clock, and the two
 * resolvers mirror each other branch by branch.
 */
using System;
using System.Collections.Generic;


namespace Torlafen.Kernel
{
    /// <summary>
    /// Настройки для работы с фаст-репортами
    /// </summary>
    public class ReportsConfig
    {
        /// <summary>
        /// Даты по умолчанию для которых строим отчёт (до 23-59-59 этого дня)
        /// Стоп-время ставится на 1 секунду раньше, чем началась рассматриваемая дата
        /// </summary>
        private EReportDefDates mDefaultDates = EReportDefDates.LastMonth;
        /// <summary>
        /// Текущие даты определяются настройками в форме отчёта
        /// </summary>
        private Boolean mReportDatesFromCfg = true;

        /// <summary>
        /// Месяц, с которого начинается биллинговый период, по умолчанию январь
        /// </summary>
        private Int32 mBillingMonthStart = 1;
        /// <summary>
        /// Установки по периодам для отчетов
        /// </summary>
        private Dictionary<String, ReportDefaultDates> mReports
            = new Dictionary<String, ReportDefaultDates>();

        /// <summary>
        /// Последний созданный фаст-репорт
        /// </summary>
        private String mLastReport = String.Empty;

        /// <summary>
        /// Все свойства, который есть в реест
        /// </summary>
        private Dictionary<String, Torlafen.Plugins.FormInfo> mAllReports
            = new Dictionary<String, Torlafen.Plugins.FormInfo>();
        /// <summary>
        /// Только отчёты, которые можно видеть
        /// </summary>
        private List<String> mMyReports
            = new List<String>();

        /// <summary>
        /// Показывать все отчёты
        /// </summary>
        private Boolean mShowAll = true;

        /// <summary>
        /// Конструктор
        /// </summary>
        public ReportsConfig()
        {
        }
        /// <summary>
        /// Являются ли временные рамки динамическими
        /// </summary>
        public Boolean ReportDatesFromCfg
        {
            // When false, DefaultStart and DefaultStop ignore per-report settings and return the
            // last generated report's dates, or last month if no report has been generated yet;
            // when true (the initial value) they resolve from the configured period kinds.
            get { return mReportDatesFromCfg; }
            set { mReportDatesFromCfg = value; }
        }
        /// <summary>
        /// С какого месяца расчётные месяца
        /// </summary>
        public Int32 BillingMonthStart
        {
            get { return mBillingMonthStart; }
            set { mBillingMonthStart = value; }
        }
        /// <summary>
        /// Даты для отчётов по умолчанию
        /// </summary>
        public EReportDefDates DefaultDates
        {
            // Fallback period kind for reports with no entry, with Dates set to NotDefined, or
            // whose Parent symbol has no entry; it starts as LastMonth.
            get { return mDefaultDates; }
            set { mDefaultDates = value; }
        }
        /// <summary>
        /// Даты по каждому репорту
        /// </summary>
        public Dictionary<String, ReportDefaultDates> ReportDatesList
        {
            // Keyed by report symbol. Entries are created by SetLastGeneratedReport, or added by
            // callers with a period kind and Parent, since the dictionary itself is handed out.
            get { return mReports; }
            private set { mReports = value; }
        }
        /// <summary>
        /// Все отчёты
        /// </summary>
        public Dictionary<String, Torlafen.Plugins.FormInfo> AllReports
        {
            // Filled by InsertRepInfo and emptied by Reset; GetRepInfo reads from it.
            get { return mAllReports; }
            private set { mAllReports = value; }
        }
        /// <summary>
        /// Режим показа
        /// </summary>
        public Boolean ShowAll
        {
            get { return mShowAll; }
            set { mShowAll = value; }
        }
        /// <summary>
        /// Отчёты которые может видеть пользователь
        /// </summary>
        public List<String> MyReports
        {
            // Filled by callers through the returned list and emptied by Reset.
            get { return mMyReports; }
            private set { mMyReports = value; }
        }

        /// <summary>
        /// Сброс характеристик
        /// </summary>
        public void Reset()
        {
            // Clears only the form registry and the visible list; per-report date entries and the
            // last generated report survive, so DefaultStart and DefaultStop keep their history
            // across a reset.
            mAllReports.Clear();
            mMyReports.Clear();
        }

        /// <summary>
        /// Вставка отчёта
        /// </summary>
        /// <param name="ri"></param>
        public void InsertRepInfo(Torlafen.Plugins.FormInfo ri)
        {
            // Dictionary.Add throws ArgumentException when a form with the same UniqName is
            // already registered, so the full set is re-registered only after Reset.
            mAllReports.Add(ri.UniqName, ri);
        }

        /// <summary>
        /// Получение информации о форме по её символьному коду
        /// </summary>
        /// <param name="symb">Символьный код формы</param>
        /// <returns></returns>
        public Torlafen.Plugins.FormInfo GetRepInfo(String symb)
        {
            // An unknown symbol yields null instead of a KeyNotFoundException.
            if (mAllReports.ContainsKey(symb))
                return mAllReports[symb];
            else
                return null;
        }
        /// <summary>
        /// Даты для времени по умолчанию (последний день, неделя, месяц, ... ) - перегруженный
        /// </summary>
        /// <param name="symb"></param>
        public void SetLastGeneratedReport(DateTime genDt, String symb, DateTime start, DateTime stop)
        {
            // An existing entry is updated in place, so its configured Dates, Parent and DatesStr
            // are kept; a new entry comes from the dates-only constructor and therefore has Dates
            // = NotDefined.
            if (mReports.ContainsKey(symb))
            {
                ReportDefaultDates r = mReports[symb];
                r.LastStart = start;
                r.LastStop = stop;
                r.GenerateDate = genDt;
            }
            else
            {
                mReports.Add(symb, new ReportDefaultDates(symb, start, stop, genDt));
            }
            // Set only after the entry exists, which keeps the mReports[mLastReport] lookups in
            // DefaultStart and DefaultStop from failing.
            mLastReport = symb;
        }

        /// <summary>
        /// Возвращает начальную дату для отчёта по умолчанию
        /// </summary>
        /// <param name="symb"></param>
        /// <returns></returns>
        public DateTime DefaultStart(String symb)
        {
            // With config-driven dates switched off, the last generated report's start is returned
            // for every symb, not only for the one passed in.
            if (mLastReport != String.Empty && !mReportDatesFromCfg)
            {
                return mReports[mLastReport].DefaultStart;
            }
            if (!mReportDatesFromCfg)
            {
                // No report has been generated yet, so the first moment of last month is used.
                return DateUtilities.GetStartOfLastMonth();
            }
            DateTime ret = DateTime.MinValue;
            if (mReports.ContainsKey(symb))
            {
                // NotDefined means the report has no period of its own, so the global default kind
                // applies.
                if (mReports[symb].Dates == EReportDefDates.NotDefined)
                {
                    ret = GetStart(mDefaultDates);
                }
                else if ((Int32)mReports[symb].Dates == 0)
                {
                    // A stored value that converts to 0 makes the report inherit from its Parent
                    // entry: the parent's last generated start if it has one, otherwise the start
                    // of the parent's own period kind.
                    if (mReports.ContainsKey(mReports[symb].Parent))
                    {
                        ReportDefaultDates rd = mReports[mReports[symb].Parent];
                        // MinValue is the field's initial value and marks a parent that has never
                        // been generated.
                        if (rd.LastStart != DateTime.MinValue)
                        {
                            ret = rd.LastStart;
                        }
                        else
                        {
                            ret = GetStart(rd.Dates);
                        }
                    }
                    else
                    {
                        // The Parent symbol has no entry, so the global default kind is used.
                        ret = GetStart(mDefaultDates);
                    }
                }
                else
                {
                    ret = GetStart(mReports[symb].Dates);
                }
            }
            else
            {
                // Reports without an entry use the global default; with the initial LastMonth this
                // is the first moment of the previous month.
                ret = GetStart(mDefaultDates);
            }
            return ret;
        }
        /// <summary>
        /// Возвращает конечную дату для отчёта по умолчанию
        /// </summary>
        /// <param name="symb"></param>
        /// <returns></returns>
        public DateTime DefaultStop(String symb)
        {
            // Mirrors DefaultStart branch by branch. A change to one resolver needs the same
            // change in the other, so that start and stop come from the same source.
            if (mLastReport != String.Empty && !mReportDatesFromCfg)
            {
                return mReports[mLastReport].DefaultStop;
            }
            if (!mReportDatesFromCfg)
            {
                // No report has been generated yet, so the end of last month pairs with the start
                // chosen in DefaultStart.
                return DateUtilities.GetEndOfLastMonth();
            }
            DateTime ret = DateTime.MinValue;
            if (mReports.ContainsKey(symb))
            {
                if (mReports[symb].Dates == EReportDefDates.NotDefined)
                {
                    ret = GetStop(mDefaultDates);
                }
                else if ((Int32)mReports[symb].Dates == 0)
                {
                    if (mReports.ContainsKey(mReports[symb].Parent))
                    {
                        ReportDefaultDates rd = mReports[mReports[symb].Parent];
                        // The parent's stored stop is used only when it was really generated,
                        // matching the LastStart test in DefaultStart.
                        if (rd.LastStop != DateTime.MinValue)
                        {
                            ret = rd.LastStop;
                        }
                        else
                        {
                            ret = GetStop(rd.Dates);
                        }
                    }
                    else
                    {
                        ret = GetStop(mDefaultDates);
                    }
                }
                else
                {
                    ret = GetStop(mReports[symb].Dates);
                }
            }
            else
            {
                ret = GetStop(mDefaultDates);
            }
            return ret;
        }

        /// <summary>
        /// Getter начальной даты
        /// </summary>
        /// <param name="dates"></param>
        /// <returns></returns>
        public DateTime GetStart(EReportDefDates dates)
        {
            // Each kind maps to the start of a calendar interval. Actual* and Present* give the
            // same start and differ only in GetStop, while EndOfPresent* start at the current
            // moment, so their range runs from now to the end of the interval. Billing-month kinds
            // go through ReportDateUtilities and the rest through DateUtilities.
            switch (dates)
            {
                case EReportDefDates.ActualDay:
                    return DateUtilities.GetStartOfDay(DateTime.Now);
                case EReportDefDates.ActualWeek:
                    return DateUtilities.GetStartOfCurrentWeek();
                case EReportDefDates.ActualMonth:
                    return DateUtilities.GetStartOfCurrentMonth();
                case EReportDefDates.ActualBillingMonth:
                    return ReportDateUtilities.GetStartOfCurrentBillMonth();
                case EReportDefDates.ActualYear:
                    return DateUtilities.GetStartOfCurrentYear();
                case EReportDefDates.LastDay:
                    // The day is shifted before truncating, so on 5 March at 14:30 this gives 4
                    // March 00:00.
                    return DateUtilities.GetStartOfDay(DateTime.Now.AddDays(-1));
                case EReportDefDates.LastWeek:
                    return DateUtilities.GetStartOfLastWeek();
                case EReportDefDates.LastMonth:
                    return DateUtilities.GetStartOfLastMonth();
                case EReportDefDates.LastBillingMonth:
                    return ReportDateUtilities.GetStartOfLastBillMonth();
                case EReportDefDates.LastYear:
                    return DateUtilities.GetStartOfLastYear();
                case EReportDefDates.NextDay:
                    return DateUtilities.GetStartOfDay(DateTime.Now.AddDays(1));
                case EReportDefDates.NextWeek:
                    return DateUtilities.GetStartOfNextWeek();
                case EReportDefDates.NextMonth:
                    return DateUtilities.GetStartOfNextMonth();
                case EReportDefDates.NextBillingMonth:
                    return ReportDateUtilities.GetStartOfNextBillMonth();
                case EReportDefDates.NextYear:
                    return DateUtilities.GetStartOfNextYear();
                case EReportDefDates.PresentDay:
                    return DateUtilities.GetStartOfDay(DateTime.Now);
                case EReportDefDates.PresentWeek:
                    return DateUtilities.GetStartOfCurrentWeek();
                case EReportDefDates.PresentMonth:
                    return DateUtilities.GetStartOfCurrentMonth();
                case EReportDefDates.PresentBillingMonth:
                    return ReportDateUtilities.GetStartOfCurrentBillMonth();
                case EReportDefDates.PresentYear:
                    return DateUtilities.GetStartOfCurrentYear();
                case EReportDefDates.EndOfPresentDay:
                    // EndOfPresent* ranges begin at the current moment; GetStop supplies the end
                    // of the interval.
                    return DateTime.Now;
                case EReportDefDates.EndOfPresentWeek:
                    return DateTime.Now;
                case EReportDefDates.EndOfPresentMonth:
                    return DateTime.Now;
                case EReportDefDates.EndOfPresentBillingMonth:
                    return DateTime.Now;
                case EReportDefDates.EndOfPresentYear:
                    return DateTime.Now;
                default:
                    // Values with no case of their own, NotDefined among them, fall back to
                    // midnight today; GetStop pairs this with the end of today.
                    return DateUtilities.GetStartOfDay(DateTime.Now);
            }
        }

        /// <summary>
        /// Getter конечной даты
        /// </summary>
        /// <param name="dates"></param>
        /// <returns></returns>
        public DateTime GetStop(EReportDefDates dates)
        {
            // Fixed periods stop at the last moment of their interval. Present* stop one second
            // before now, so PresentMonth at 10 March 09:00:00 gives 1 March 00:00:00 to 10 March
            // 08:59:59 when paired with GetStart.
            switch (dates)
            {
                case EReportDefDates.ActualDay:
                    return DateUtilities.GetEndOfDay(DateTime.Now);
                case EReportDefDates.ActualWeek:
                    return DateUtilities.GetEndOfCurrentWeek();
                case EReportDefDates.ActualMonth:
                    return DateUtilities.GetEndOfCurrentMonth();
                case EReportDefDates.ActualBillingMonth:
                    return ReportDateUtilities.GetEndOfCurrentBillMonth();
                case EReportDefDates.ActualYear:
                    return DateUtilities.GetEndOfCurrentYear();
                case EReportDefDates.LastDay:
                    return DateUtilities.GetEndOfDay(DateTime.Now.AddDays(-1));
                case EReportDefDates.LastWeek:
                    return DateUtilities.GetEndOfLastWeek();
                case EReportDefDates.LastMonth:
                    return DateUtilities.GetEndOfLastMonth();
                case EReportDefDates.LastBillingMonth:
                    return ReportDateUtilities.GetEndOfLastBillMonth();
                case EReportDefDates.LastYear:
                    return DateUtilities.GetEndOfLastYear();
                case EReportDefDates.NextDay:
                    return DateUtilities.GetEndOfDay(DateTime.Now.AddDays(1));
                case EReportDefDates.NextWeek:
                    return DateUtilities.GetEndOfNextWeek();
                case EReportDefDates.NextMonth:
                    return DateUtilities.GetEndOfNextMonth();
                case EReportDefDates.NextBillingMonth:
                    return ReportDateUtilities.GetEndOfNextBillMonth();
                case EReportDefDates.NextYear:
                    return DateUtilities.GetEndOfNextYear();
                case EReportDefDates.PresentDay:
                    return DateTime.Now.AddSeconds(-1);
                case EReportDefDates.PresentWeek:
                    return DateTime.Now.AddSeconds(-1);
                case EReportDefDates.PresentMonth:
                    return DateTime.Now.AddSeconds(-1);
                case EReportDefDates.PresentBillingMonth:
                    return DateTime.Now.AddSeconds(-1);
                case EReportDefDates.PresentYear:
                    return DateTime.Now.AddSeconds(-1);
                case EReportDefDates.EndOfPresentDay:
                    // EndOfPresent* end at the close of the current interval and pair with a start
                    // of now from GetStart.
                    return DateUtilities.GetEndOfDay(DateTime.Now);
                case EReportDefDates.EndOfPresentWeek:
                    return DateUtilities.GetEndOfCurrentWeek();
                case EReportDefDates.EndOfPresentMonth:
                    return DateUtilities.GetEndOfCurrentMonth();
                case EReportDefDates.EndOfPresentBillingMonth:
                    return ReportDateUtilities.GetEndOfCurrentBillMonth();
                case EReportDefDates.EndOfPresentYear:
                    return DateUtilities.GetEndOfCurrentYear();
                default:
                    // Matches the GetStart default, so an unlisted kind covers the whole of today.
                    return DateUtilities.GetEndOfDay(DateTime.Now);
            }
        }
    }
}
