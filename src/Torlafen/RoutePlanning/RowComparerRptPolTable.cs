using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.Utils;

namespace Torlafen.RoutePlanning
{
    /// <summary>
    /// Компарер для засортировки линий в таблице построения отчета ROUTE PLAN COMPLIANCE.
    /// </summary>
    public class RowComparerRptPolTable : IComparer
    {
        //Возможные значения для модификатора сортировки.
        private static int sortOrderModifier = 1;
        /// <summary>
        /// Column index and column are static, so every instance shares them and the most recently
        /// constructed comparer decides the sort column for all.
        /// </summary>
        private static int mColumnIndex = 0;
        private static DataGridViewColumn mCol = null;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="sortOrder">Направление сортировки.</param>
        /// <param name="col">Колонка.</param>
        public RowComparerRptPolTable(SortOrder sortOrder, DataGridViewColumn col)
        {
            // Kept separately because the default branch reads cells by position while the named
            // cases switch on the column name.
            mColumnIndex = col.Index;
            mCol = col;
            //У модификатора сортировки должно быть только одно значение.
            if (sortOrder == SortOrder.Descending){
                sortOrderModifier = -1;
            } else if (sortOrder == SortOrder.Ascending) {
                sortOrderModifier = 1;
            }
        }

        /// <summary>
        /// Метод.
        /// </summary>
        /// <param name="x">Строка 1.</param>
        /// <param name="y">Строка 2.</param>
        /// <returns>Строки, которые нельзя сравнить, сохраняют свой порядок. Иначе ифнормация о том, больше ли меньше или равна строка 1 строке 2.</returns>
        public int Compare(object x, object y)
        {
            DataGridViewRow r1 = (DataGridViewRow)x;
            DataGridViewRow r2 = (DataGridViewRow)y;

            // Rows without a tag are not ordered by a column: they keep their place in the grid.
            if (r1.Tag == null) { return r1.Index.CompareTo(r2.Index); }
            if (r2.Tag == null) { return r1.Index.CompareTo(r2.Index); }


            // Tags of another type become null here and keep their place like untagged rows.
            RptPolItemRow item1 = r1.Tag as RptPolItemRow;
            RptPolItemRow item2 = r2.Tag as RptPolItemRow;

            if (item1 == null) { return r1.Index.CompareTo(r2.Index); }
            if (item2 == null) { return r1.Index.CompareTo(r2.Index); }

            //Если обе строки "горизонтальные".
            if (item1.RowType == ERowType.Horizontal && item2.RowType == ERowType.Horizontal){

                //Если строки "горизонтальные", то и их владелец одинаковы.
                if (item1.IdOwner.HasValue && item2.IdOwner.HasValue && item1.IdOwner.Value != item2.IdOwner.Value) { return r1.Index.CompareTo(r2.Index); }

                // The modifier flips the result for descending order, e.g. 1 becomes -1.
                return CompareColSwitch(r1, r2) * sortOrderModifier;
            }
            //Если строки "вертикальные", и они одного типа.
            else if (item1.RowType == ERowType.Vertical && item2.RowType == ERowType.Vertical)
            {

                // Inside the Vertical branch both row types are already Vertical, so these total
                // and unknown checks never fire.
                if (item1.RowType == ERowType.TotalCntOn) return -1;
                if (item2.RowType == ERowType.TotalCntOn) return -1;

                if (item1.RowType == ERowType.TotalCntOff) return -1;
                if (item2.RowType == ERowType.TotalCntOff) return -1;

                if (item1.RowType == ERowType.UnknownsCnt) return -1;
                if (item2.RowType == ERowType.UnknownsCnt) return -1;

                //Если строки разных типов.
                if (item1.RowType != item2.RowType) { return -1; }

                //Если строки со статусом "маршрут", есть владелец строки.
                if (item1.RowType == ERowType.Vertical && item2.RowType == ERowType.Vertical
                     && item1.IdMo.Value != item2.IdMo.Value) { return r1.Index.CompareTo(r2.Index); }

                // Only vertical rows with the same IdMo reach here, so the column order applies
                // only within one unit; IdMo must have a value or .Value throws.
                return CompareColSwitch(r1, r2) * sortOrderModifier;
            }

            // Mixed horizontal and vertical rows, and any other row types (the report's headers,
            // routes, totals and empty lines), keep their place in the grid.
            return r1.Index.CompareTo(r2.Index);
        }

        /// <summary>
        /// Метод.
        /// </summary>
        /// <param name="r1">Строка 1.</param>
        /// <param name="r2">Строка 2.</param>
        /// <returns>Информация о том, больше ли меньше или равна строка 1 строке 2.</returns>
        private int CompareColSwitch(DataGridViewRow r1, DataGridViewRow r2)
        {
            // Stays 0, meaning equal, when a named column compares rows of neither matching type
            // or when the default branch fails.
            int result = 0;

            if (r1.Tag == null) { return -1; }
            if (r2.Tag == null) { return -1; }

            RptPolItemRow item1 = r1.Tag as RptPolItemRow;
            RptPolItemRow item2 = r2.Tag as RptPolItemRow;

            if (item1 == null) { return -1; }
            if (item2 == null) { return -1; }

            // Total, unknown and details rows are rejected here as well, so this method never
            // orders them even if called directly.
            if (item1.RowType == ERowType.TotalCntOn) return -1;
            if (item2.RowType == ERowType.TotalCntOn) return -1;
            if (item1.RowType == ERowType.TotalCntOff) return -1;
            if (item2.RowType == ERowType.TotalCntOff) return -1;

            if (item1.RowType == ERowType.UnknownsCnt) return -1;
            if (item2.RowType == ERowType.UnknownsCnt) return -1;
            if (item1.RowType == ERowType.Details) return -1;
            if (item2.RowType == ERowType.Details) return -1;
            if (item1.RowType != item2.RowType) { return -1; }

            //Если строки "горизонтальные", то и их владелец одинаковы.
            if (item1.IdOwner.HasValue && item2.IdOwner.HasValue && item1.IdOwner.Value != item2.IdOwner.Value) { return -1; }

            // Named columns sort by the row's item fields; any other column falls back to the raw
            // cell value.
            switch (mCol.Name)
            {
                    #region Date
                case "ColDate":

                    //Если обе строки относятся к колонке "Дата строительства площадки".
                    if (item1.RowType == ERowType.Horizontal && item2.RowType == ERowType.Horizontal){
                        // Horizontal rows sort by RowName, vertical rows by route start date;
                        // CompareTo throws if item1's name is null.
                        string item1Name = item1.RowName;
                        string item2Name = item2.RowName;
                        result = item1Name.CompareTo(item2Name);
                    } else if (item1.RowType == ERowType.Vertical && item2.RowType == ERowType.Vertical){
                        //Если обе строки относятся к колонке "Дата активности объекта ()".
                        DateTime item1RouteDateStart = item1.RouteDateStart.HasValue ? item1.RouteDateStart.Value : DateTime.MinValue;
                        // A missing start date becomes DateTime.MinValue, so rows without a date
                        // sort first in ascending order.
                        DateTime item2RouteDateStart = item2.RouteDateStart.HasValue ? item2.RouteDateStart.Value : DateTime.MinValue;
                        result = item1RouteDateStart.CompareTo(item2RouteDateStart);
                    }

                    break;
                #endregion
                #region Object or Route
                case "ColRouteName":
                    //Если строки относятся к колонке "Объект" или "Название маршрута", то сравниваются их названия.
                    string name1 = item1.RouteName;
                    string name2 = item2.RouteName;
                    // Throws NullReferenceException when name1 is null; a null name2 sorts before
                    // any non-null name1.
                    result = name1.CompareTo(name2);
                    break;
                #endregion
                #region PlanPts
                case "ColPlanPts":
                    //Если обе строки относятся к колонке "План. ТТ".
                    int cnt1 = item1.PlanPointsCnt.HasValue ? item1.PlanPointsCnt.Value : int.MinValue;
                    // A missing count becomes int.MinValue, so it sorts below every real count,
                    // including 0.
                    int cnt2 = item2.PlanPointsCnt.HasValue ? item2.PlanPointsCnt.Value : int.MinValue;
                    result = cnt1.CompareTo(cnt2);
                    break;
                #endregion
                #region CntVisitedPts
                case "ColVisitedPts":
                    //Если обе строки относятся к колонке "Количество посещенных ТТ".
                    int v1 = item1.VisitedPts.HasValue ? item1.VisitedPts.Value : int.MinValue;
                    int v2 = item2.VisitedPts.HasValue ? item2.VisitedPts.Value : int.MinValue;
                    result = v1.CompareTo(v2);
                    break;
                #endregion
                #region CntNoVisitedPts
                case "ColNoVisitedPts":
                    //Если обе строки относятся к колонке "Количество НЕ посещенных ТТ".
                    int nv1 = item1.NoVisitedPts.HasValue ? item1.NoVisitedPts.Value : int.MinValue;
                    int nv2 = item2.NoVisitedPts.HasValue ? item2.NoVisitedPts.Value : int.MinValue;
                    result = nv1.CompareTo(nv2);
                    break;
                #endregion
                #region FirstPointTime
                case "ColFirstPointTime":
                    //Если обе строки относятся к колонке "ПВТТ".
                    DateTime f1 = item1.FirstPointTime.HasValue ? item1.FirstPointTime.Value : DateTime.MinValue;
                    // A missing time becomes DateTime.MinValue and so sorts before any recorded
                    // time.
                    DateTime f2 = item2.FirstPointTime.HasValue ? item2.FirstPointTime.Value : DateTime.MinValue;
                    result = f1.CompareTo(f2);
                    break;
                #endregion
                #region LastPointTime
                case "ColLastPointTime":
                    //Если обе строки относятся к колонке "ПСТТ".
                    DateTime l1 = item1.LastPointTime.HasValue ? item1.LastPointTime.Value : DateTime.MinValue;
                    DateTime l2 = item2.LastPointTime.HasValue ? item2.LastPointTime.Value : DateTime.MinValue;
                    result = l1.CompareTo(l2);
                    break;
                #endregion
                #region AvgVisitTime
                case "ColAvgVisitTime":
                    //Если обе строки относятся к колонке "Среднее время посещения ТТ".
                    int a1 = item1.AvgVisitTime.HasValue ? item1.AvgVisitTime.Value : int.MinValue;
                    // Missing visit times map to int.MinValue and sort before real values, as with
                    // the point counts.
                    int a2 = item2.AvgVisitTime.HasValue ? item2.AvgVisitTime.Value : int.MinValue;
                    result = a1.CompareTo(a2);
                    break;
                #endregion
                #region MinVisitTime
                case "ColMinVisitTime":
                    //Если обе строки относятся к колонке "Минимальное время посещения ТТ".
                    int min1 = item1.MinVisitTime.HasValue ? item1.MinVisitTime.Value : int.MinValue;
                    int min2 = item2.MinVisitTime.HasValue ? item2.MinVisitTime.Value : int.MinValue;
                    result = min1.CompareTo(min2);
                    break;
                #endregion
                #region MaxVisitTime
                case "ColMaxVisitTime":
                    //Если обе строки относятся к колонке "Максимальное время посещения ТТ".
                    int max1 = item1.MaxVisitTime.HasValue ? item1.MaxVisitTime.Value : int.MinValue;
                    int max2 = item2.MaxVisitTime.HasValue ? item2.MaxVisitTime.Value : int.MinValue;
                    result = max1.CompareTo(max2);
                    break;
                #endregion
                default:
                    #region DefaultProcess
                    try
                    {
                        // The unboxing cast only succeeds when the cell holds a boxed double; an
                        // int or string cell throws InvalidCastException.
                        double d1 = r1.Cells[mColumnIndex].Value == null ? double.MinValue : (double)r1.Cells[mColumnIndex].Value;
                        double d2 = r2.Cells[mColumnIndex].Value == null ? double.MinValue : (double)r2.Cells[mColumnIndex].Value;
                        // A null cell becomes double.MinValue and sorts first in ascending order.
                        result = d1.CompareTo(d2);
                    }
                    catch (Exception)
                    {
                    }
                    // Any exception leaves result at 0, so unreadable cells compare as equal.
                    break;

                #endregion
            }

            return result;
        }
    }
}
