using System;
using Torlafen.Kernel;
using System.Xml.Serialization;
using Torlafen.Maps;
using Torlafen.MapInterface;
using Torlafen.Reports;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Report row for one vehicle and work day. Rows sort by IdMo, then by WorkDay.
    /// </summary>
    internal class RzpUrItemRow : IComparable
    {
        /// <summary>
        /// Id объекта наблюдения
        /// </summary>
        public int IdMo { get; set; }

        /// <summary>
        /// Тип строки
        /// </summary>
        public ERowType RowType { get; set; }

        /// <summary>
        /// Транспортное средство
        /// </summary>
        public string MoName { get; set; }

        /// <summary>
        /// Подразделение
        /// </summary>
        public string OrgUnit { get; set; }

        /// <summary>
        /// Начало рабочего дня
        /// </summary>
        public DateTime? WorkDay { get; set; }

        /// <summary>
        /// Начало работы
        /// </summary>
        public DateTime? StartTime { get; set; }

        /// <summary>
        /// Конец работы
        /// </summary>
        public DateTime? StopTime { get; set; }

        /// <summary>
        /// Время работы
        /// </summary>
        public int? WorkTime { get; set; }

        /// <summary>
        /// Одометр начало
        /// </summary>
        public double? OdometerStart { get; set; }

        /// <summary>
        /// Одометр конец
        /// </summary>
        public double? OdometerStop { get; set; }

        /// <summary>
        /// Пробег
        /// </summary>
        public double? Distance { get; set; }

        /// <summary>
        /// Уровень топлива на начало
        /// </summary>
        public double? FuelStart { get; set; }

        /// <summary>
        /// Уровень топлива на конец
        /// </summary>
        public double? FuelStop { get; set; }

        /// <summary>
        /// Расход топлива
        /// </summary>
        public double? FuelUsage { get; set; }

        /// <summary>
        /// Расход топлива (л/час)
        /// </summary>
        public double? FuelUsagePH
        {
            // Derived value, litres per hour, with WorkTime in seconds. For example, 30 l over
            // 7200 s gives 30 / 2 = 15. It is null when either value is null, zero or negative.
            get { return FuelUsage > 0 && WorkTime > 0 ? FuelUsage/(WorkTime/3600.0) : null; }
            // The setter discards its value, so this property always reflects FuelUsage and
            // WorkTime.
            set { }
        }

        /// <summary>
        /// Расход топлива (л/100км)
        /// </summary>
        public double? FuelUsageKM
        {
            // Derived value, litres per 100 km. For example, 12 l over 150 km gives 12 / 150 * 100
            // = 8. It is null unless both values are positive.
            get { return FuelUsage > 0 && Distance > 0 ? (FuelUsage/Distance)*100 : null; }
            // The setter discards its value, so assigning it has no effect.
            set { }
        }

        /// <summary>
        /// Заправлено с бака
        /// </summary>
        public double? FuelTank { get; set; }

        /// <summary>
        /// Фактически полученное топливо
        /// </summary>
        public double? FuelTankFleet { get; set; }

        /// <summary>
        /// Событие
        /// </summary>
        public int IdEvent { get; set; }

        public RzpUrItemRow()
        {

        }

        public RzpUrItemRow(ERowType rowType)
        {
            RowType = rowType;
        }

        /// <summary>
        /// Builds a new row from the listed properties. The two derived consumption values are
        /// recomputed from the copied fields, not taken from the assignments.
        /// </summary>
        public RzpUrItemRow Copy()
        {
            return new RzpUrItemRow
                       {
                           IdMo = IdMo,
                           RowType = RowType,
                           MoName = MoName,
                           OrgUnit = OrgUnit,
                           WorkDay = WorkDay,
                           StartTime = StartTime,
                           StopTime = StopTime,
                           WorkTime = WorkTime,
                           OdometerStart = OdometerStart,
                           OdometerStop = OdometerStop,
                           Distance = Distance,
                           FuelStart = FuelStart,
                           FuelStop = FuelStop,
                           FuelUsage = FuelUsage,
                           FuelUsagePH = FuelUsagePH,
                           FuelUsageKM = FuelUsageKM,
                           FuelTank = FuelTank,
                           FuelTankFleet = FuelTankFleet
                       };
        }

        /// <summary>
        /// The cast throws when obj is not a RzpUrItemRow. Rows with the same IdMo compare equal
        /// when either WorkDay is null.
        /// </summary>
        public int CompareTo(object obj)
        {
            var elem = (RzpUrItemRow)obj;
            var res = IdMo.CompareTo(elem.IdMo);
            if (res == 0)
            {
                if (WorkDay != null)
                {
                    if (elem.WorkDay != null)
                    {
                        res = WorkDay.Value.CompareTo(elem.WorkDay.Value);
                    }
                }
            }
            return res;
        }
    }
}
