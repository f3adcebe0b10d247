using System;
using System.Collections.Generic;
using System.Linq;

using Torlafen.Kernel;
using Torlafen.DBTools;
using System.Data.SqlClient;
using FentaTo.Log;

namespace Torlafen.Reports
{
    /// <summary>
    /// Класс для хранения параметров и методов маршрутных порталов
    /// </summary>
    public class RtrPrParamsObj : IReportParameters
    {
        /// <summary>
        /// Flags, so Workers | Cars gives 3 for a report on both.
        /// </summary>
        [Flags]
        public enum RtrPrRepType
        {
            Empty = 0x0,
            Workers = 0x01,
            Cars = 0x02
        }

        private DateTime mDateStart;
        private DateTime mDateStop;
        private string mRapName;
        private bool mAllProffesions = true;
        private List<int> mWorkersList;
        private List<int> mTagsList;
        private string mTagsNames = "";
        private RtrPrRepType mRepType;

        /// <summary>
        /// Конструктор
        /// </summary>
        public RtrPrParamsObj()
        {
            this.mDateStart = DateTime.Now;
            this.mDateStop = DateTime.Now;
            this.mWorkersList = null;
            this.mTagsList = null;
            this.mTagsNames = "";
            // Overrides the field initialiser above, so a new object starts with AllProffesions
            // false.
            this.mAllProffesions = false;
            this.mRepType = RtrPrRepType.Empty;
        }

        /// <summary>
        /// Конструктор копирования
        /// </summary>
        /// <param name="obj"></param>
        public RtrPrParamsObj(RtrPrParamsObj obj)
        {
            this.mDateStart = obj.mDateStart;
            this.mDateStop = obj.mDateStop;
            this.mRapName = obj.mRapName;
            // The lists are copied so the copy can be edited without changing the source; null
            // stays null.
            this.mWorkersList = obj.mWorkersList == null ? null : new List<int>(obj.mWorkersList);
            this.mTagsList = obj.mTagsList == null ? null : new List<int>(obj.mTagsList);
            this.mAllProffesions = obj.mAllProffesions;
            this.mTagsNames = obj.mTagsNames;
            this.mRepType = obj.mRepType;
        }

        /// <summary>
        /// Нчало временного диапазона
        /// </summary>
        public DateTime DateStart
        {
            get { return mDateStart; }
            set { mDateStart = value; }
        }

        /// <summary>
        /// Конец временного диапазона
        /// </summary>
        public DateTime DateStop
        {
            get { return mDateStop; }
            set { mDateStop = value; }
        }

        /// <summary>
        /// Имя отчета(Порядок вывода групп ТС)
        /// </summary>
        public string RapName
        {
            get { return mRapName; }
            set { mRapName = value; }
        }

        /// <summary>
        /// Сериализация
        /// </summary>
        /// <returns></returns>
        public string Serialize()
        {
            return "";
        }
        /// <summary>
        /// Получить список пользователей для запроса
        /// </summary>
        /// <returns></returns>
        public ReportMainParameter GetMainParameter()
        {
            return null;
        }

        /// <summary>
        /// Получить список строкой для запроса
        /// </summary>
        /// <returns></returns>
        public string GetTagsLst()
        {
            // Builds a comma-separated list for an SQL IN clause, e.g. [3, 7, 12] gives "3, 7,
            // 12"; an empty list gives "".
            string tmp = "";
            for (int i = 0; i < mTagsList.Count; ++i)
            {
                tmp += mTagsList[i].ToString();
                if (i != mTagsList.Count - 1)
                    tmp += ", ";
            }
            return tmp;
        }
        /// <summary>
        /// Десериализация
        /// </summary>
        /// <param name="xml"></param>
        public void Deserialize(string xml)
        {
        }

        /// <summary>
        /// Returns the staff filtered by profession; null when WorkersList is null or the query
        /// fails, WorkersList itself when AllProffesions is set.
        /// </summary>
        public List<int> GetWorkersListFiltrByTags()
        {
            return this.GetLstWorkersFromCarTags();
        }

        /// <summary>
        /// Получить список пользователей с тегами из списка транспортных средств
        /// </summary>
        /// <returns></returns>
        public List<int> GetLstWorkersFromCarTags()
        {
            List<int> ret = new List<int>();
            SqlStmt stmt = null;
            SqlConnection SqlConn = null;
            if (this.mWorkersList == null)
                return null;
            try
            {
                SqlConn = AGS.SqlConn;
                stmt = new SqlStmt(SqlConn);
                stmt.InitQuery();
                // The all-professions shortcut comes after the statement is built, so the finally
                // block still closes it and unlocks the connection.
                if (this.AllProffesions == true)
                    return this.mWorkersList;
                stmt.Append(" SELECT w.idUser FROM Workers w  ");
                // TagsList must be non-null when AllProffesions is false, or GetTagsLst throws; an
                // empty TagsList yields "IN ()", which is not valid SQL.
                stmt.AppendFormat(" WHERE w.idAppointment IN ({0}) ", GetTagsLst());
                stmt.AppendFormat(" AND w.idUser IN ({0}) ", AGS.IntListToStr(mWorkersList));
                // Archived staff are dropped; a NULL archived flag counts as active.
                stmt.Append(" AND (w.archived IS NULL OR w.archived = 0) ");

                stmt.PrepareQuery();
                stmt.Execute(); //statement execution

                while (stmt.Read())
                    ret.Add(stmt.GetSqlInt32(0).Value);
                stmt.Close();
            }
            catch (SqlException e)
            {
                if (stmt != null)
                    stmt.Close();
                Logs.Log(Logs.LogLevel.Error, e);
                return null;
            }
            finally
            {
                // Close may run twice on the success and error paths, as the try and catch blocks
                // already call it.
                if (stmt != null) stmt.Close();
                // The connection is taken from the shared AGS pool and must be unlocked on every
                // exit, including the early returns.
                AGS.SqlConnMgr.Unlock(SqlConn);
            }

            return ret;
        }

        /// <summary>
        /// Получить список работников с тегами строкой для запроса
        /// </summary>
        /// <returns></returns>
        public string GetWorkersListFiltrByTagsStr()
        {
            return "";
        }

        /// <summary>
        /// Список пользователей
        /// </summary>
        public List<int> WorkersList
        {
            get { return mWorkersList; }
            set { mWorkersList = value; }
        }

        /// <summary>
        /// Список тегов
        /// </summary>
        public List<int> TagsList
        {
            get { return mTagsList; }
            set { mTagsList = value; }
        }

        /// <summary>
        /// Указывает на режим "все профессии"
        /// </summary>
        public bool AllProffesions
        {
            get { return mAllProffesions; }
            set { mAllProffesions = value; }
        }

        /// <summary>
        /// Имена групп тегов
        /// </summary>
        public string TagsNames
        {
            get { return mTagsNames; }
            set { mTagsNames = value; }
        }

        /// <summary>
        /// Тип рапорта:
        /// Empty - еще не обработан
        /// Workers - рапорт по работникам
        /// Cars - рапорт по техническим средствам
        /// </summary>
        public RtrPrRepType RepType
        {
            get { return mRepType; }
            set { mRepType = value; }
        }
    }
}
