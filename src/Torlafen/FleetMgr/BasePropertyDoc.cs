/*
 * Holds one property document as SQL-typed fields that can carry database NULL, and loads the
 * equipment attached to a document. ReadEquipment joins the document-equipment link table with
 * equipment names and fills two parallel collections in the same row order: VehicleEquipment with
 * names and IdEquipment with ids, IdEquipmentCnt telling how many id slots are used. Save returns
 * false unless a subclass overrides it.
 */
using System;
using System.Collections.Generic;

namespace Torlafen.FleetMgr
{
    /// <summary>
    /// Базовый класс для записи заявки имущества в БД
    /// </summary>
    public class BasePropertyDoc
    {
        #region Поля документа

        public System.Data.SqlTypes.SqlInt32 IdPropertyDoc;
        public System.Data.SqlTypes.SqlDateTime DateCreate;
        public System.Data.SqlTypes.SqlInt32 DocNr;
        public System.Data.SqlTypes.SqlString DocNrTxt;
        public System.Data.SqlTypes.SqlString Place;
        public System.Data.SqlTypes.SqlDateTime Date;
        public System.Data.SqlTypes.SqlInt16 DocType;
        public System.Data.SqlTypes.SqlInt32 IdSupervisor;
        public System.Data.SqlTypes.SqlInt32 IdWorker;
        public System.Data.SqlTypes.SqlInt32 IdMeasureObject;
        public System.Data.SqlTypes.SqlInt32 PrevPropertyDoc;
        public System.Data.SqlTypes.SqlString Info;
        public System.Data.SqlTypes.SqlDateTime DateModif;
        public System.Data.SqlTypes.SqlSingle Meter;
        public System.Data.SqlTypes.SqlSingle FuelLevel;
        public System.Data.SqlTypes.SqlInt32 IdMpk;
        /// <summary>
        /// Equipment ids filled by ReadEquipment; the array can be longer than the number of ids,
        /// so only the first IdEquipmentCnt entries are valid.
        /// </summary>
        public int[] IdEquipment;
        public int IdEquipmentCnt;
        public bool IsNewDoc;
        public BasePropertyDoc PrevDoc;

        #endregion

        #region Функции

        public virtual bool Save()
        {
            return false;
        }

        /// <summary>
        /// Returns an empty string for a SQL NULL instead of the value's own text for null.
        /// </summary>
        public string ToString(System.Data.SqlTypes.INullable obj)
        {
            if (obj.IsNull)
                return "";
            return obj.ToString();
        }

        /// <summary>
        /// Each call replaces earlier results: the name list is cleared and a fresh id array
        /// allocated. On SqlException it logs, shows the read error and returns false, leaving
        /// whatever rows were read before the failure.
        /// </summary>
        public bool ReadEquipment(int idPropertyDoc)
        {
            Torlafen.DBTools.SqlStmt s = null;

            try
            {
                s = new Torlafen.DBTools.SqlStmt(Torlafen.Kernel.AGS.SqlConn);
                s.InitQuery();
                s.Query = "SELECT a.idEquipment, RTRIM(b.name) FROM FMRelPropDocEquip a JOIN FMEquipment b " +
                            "ON a.idEquipment = b.idEquipment  WHERE a.idPropertyDoc = @idPropertyDoc ";

                s.AddParameter("@idPropertyDoc", System.Data.SqlDbType.Int);
                
                s.PrepareQuery();
                // The id is bound by position; index 0 is the only parameter.
                s.SetValue(0, idPropertyDoc);

                s.Execute();

                VehicleEquipment.Clear();

                int initialSize = 20;
                IdEquipmentCnt = 0;
                IdEquipment = new int[initialSize];

                while (s.Read())
                {
                    VehicleEquipment.Add(s.GetSqlString(1).ToString());

                    // The array starts with 20 slots and grows by 5 when full: with 23 rows the
                    // 21st row resizes it to 25, leaving IdEquipmentCnt at 23 and two unused
                    // slots.
                    if (IdEquipmentCnt >= initialSize)
                    {
                        initialSize += 5;
                        Array.Resize(ref IdEquipment, initialSize);
                    }
                    IdEquipment[IdEquipmentCnt++] = s.GetSqlInt32(0).Value;
                }

                s.Close();

                return true;
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                // If the SqlStmt constructor threw, s is null and there is nothing to close.
                if (s != null)
                    s.Close();
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, e);
#pragma warning disable 612,618
                Torlafen.Kernel.TorlafenMessageBox.
                    Show(Torlafen.LangTools.LC.Localizer["Messages.DbReadError"] + e.Message,
                    Torlafen.LangTools.LC.Localizer["Messages.SqlError"],
                    System.Windows.Forms.MessageBoxButtons.OK,
                    Torlafen.Kernel.MessageBoxIconA.Exclamation);
#pragma warning restore 612,618

                return false;
            }
            finally
            {
                if (s != null)
                    s.Close();
            }
        }

        #endregion
        #region Поля

        /// <summary>
        /// список основных фондов для заявки ремонта
        /// </summary>
        /// <remarks>формируется вне класса</remarks>
        public List<string> VehicleEquipment = new List<string>(10);

        #endregion
    }
}
