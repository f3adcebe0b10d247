using System;

using Torlafen.Plugins;

namespace Torlafen.Kernel
{
    /// <summary>
    /// Настройки действий по умолчанию для конкретного отчёта
    /// </summary>
    public class ReportDefaultDates
    {
        /// <summary>
        /// Уникальное имя для отчёта - строковый код
        /// </summary>
        private String mReportSymbol;
        /// <summary>
        /// Имя отчёта
        /// </summary>
        private String mReportName;

        /// <summary>
        /// Symbolic code of the report whose dates a report with Dates equal to 0 inherits.
        /// </summary>
        private String mParent;
        /// <summary>
        /// Предопределённые даты
        /// </summary>
        private EReportDefDates mDates = EReportDefDates.NotDefined;
        /// <summary>
        /// Последние даты для работы отчёта
        /// </summary>
        private DateTime mLastStart = DateTime.MinValue;
        /// <summary>
        /// Последние даты для работы отчёта
        /// </summary>
        private DateTime mLastStop = DateTime.MinValue;
        /// <summary>
        /// Время генерации последнего отчёта
        /// </summary>
        private DateTime mGenerateDate = DateTime.MinValue;
        /// <summary>
        /// Строковое представление предопределённого значения
        /// </summary>
        private String mDatesStr;

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public ReportDefaultDates() { }
        /// <summary>
        /// Конструктор по установленными предопределёнными датами
        /// </summary>
        public ReportDefaultDates(String symbol, EReportDefDates rd, String parent, String datesStr)
        {
            mReportSymbol = symbol;
            mDates = rd;
            mParent = parent;
            mDatesStr = datesStr;
        }
        /// <summary>
        /// Конструктор по установленными последними датами
        /// </summary>
        public ReportDefaultDates(String symbol, DateTime start, DateTime stop, DateTime generate)
        {
            mReportSymbol = symbol;
            mLastStart = start;
            mLastStop = stop;
            mGenerateDate = generate;
        }

        /// <summary>
        /// Символьный код отчёта
        /// </summary>
        public String ReportSymbol
        {
            get { return mReportSymbol; }
            set { mReportSymbol = value; }
        }
        /// <summary>
        /// Наименование отчёта
        /// </summary>
        public String ReportName
        {
            get
            {
                // The name is filled lazily from the form's menu item and cached; it stays empty
                // if no form has that symbol.
                if (String.IsNullOrEmpty(mReportName))
                {
                    FormInfo fi = AGS.GetFormByName(mReportSymbol);
                    if (fi != null)
                        mReportName = fi.MenuItemName;
                }
                return mReportName;
            }
            set { mReportName = value; }
        }
        /// <summary>
        /// Getter/setter предопределённых дат
        /// </summary>
        public EReportDefDates Dates
        {
            get { return mDates; }
            set
            {
                if (mDates != value)
                {
                    mDates = value;
                }
            }
        }
        /// <summary>
        /// Символьный код родительской формы
        /// </summary>
        public String Parent
        {
            get { return mParent; }
            set { mParent = value; }
        }

        /// <summary>
        /// Даты предопределённого отчёта (строковое представление)
        /// </summary>
        public String DatesStr
        {
            get { return mDatesStr; }
            set { mDatesStr = value; }
        }
        /// <summary>
        /// Начальное время периода для отчёта
        /// </summary>
        public DateTime LastStart
        {
            get { return mLastStart; }
            set { mLastStart = value; }
        }
        /// <summary>
        /// Конечное время периода для отчёта
        /// </summary>
        public DateTime LastStop
        {
            get { return mLastStop; }
            set { mLastStop = value; }
        }
        /// <summary>
        /// Время генерации отчёта
        /// </summary>
        public DateTime GenerateDate
        {
            get { return mGenerateDate; }
            set { mGenerateDate = value; }
        }

        /// <summary>
        /// Возвращает начальную дату для отчёта по умолчанию
        /// </summary>
        public DateTime DefaultStart
        {
            // These are the last-used dates, not the preset; they stay at DateTime.MinValue until
            // a report has been generated.
            get { return mLastStart; }
        }
        /// <summary>
        /// Возвращает конечную дату для отчёта по умолчанию
        /// </summary>
        public DateTime DefaultStop
        {
            get { return mLastStop; }
        }
    }
}
