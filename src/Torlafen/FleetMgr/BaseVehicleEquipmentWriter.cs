/*
 * Writes vehicle equipment types through stored procedures using the inherited IdEquipment and
 * Name: AddRecord inserts and stores the new id in IdEquipment, which ModRecord and DelRecord then
 * use to address the row. Each call opens its own SqlStmt and transaction, closes and commits on
 * success, and on SqlException closes, attempts a rollback, logs and shows the error, then returns
 * SqlStmt.NullInt or false. A failing rollback is logged and shown on its own before the main
 * error.
 */
using System;

namespace Torlafen.FleetMgr
{
    /// <summary>
    /// Базовый класс для записи типа характеристики вахикла в БД
    /// </summary>
    public class BaseVehicleEquipmentWriter : BaseVehicleEquipmentType
    {
        #region Service functions
        
        /// <summary>
        /// Добавление элемента характеристики вахикла. Выходное значения: IdEquipment.
        /// </summary>
        /// <returns>
        /// IdEquipment - успешное завершение
        /// SqlStmt.NullInt - SQLException
        /// </returns>
        public int AddRecord()
        {
            Torlafen.DBTools.SqlStmt s = null;

            try
            {
                s = new Torlafen.DBTools.SqlStmt(Torlafen.Kernel.AGS.SqlConn);

                s.Query = "EXEC addVehicleEquipment @name, @idEquipment OUTPUT";

                // The name is sent as NChar of length SqlStmt.LongNameLen.
                s.AddParameter("@name", System.Data.SqlDbType.NChar, Torlafen.DBTools.SqlStmt.LongNameLen, Name);
                // The procedure hands back the new id through this output parameter, read after
                // execution.
                s.AddParameter("@idEquipment", System.Data.SqlDbType.Int, System.Data.ParameterDirection.Output);

                // Открываем транзакцию
                s.PrepareQueryAndBeginTransaction();
                s.ExecuteNonQuery();

                // The output value is unboxed to int and then wrapped in SqlInt32, so IdEquipment
                // is no longer null after a successful insert.
                IdEquipment = (System.Data.SqlTypes.SqlInt32)(int)s.GetValue("@idEquipment");

                s.Close();
                s.Commit();
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                // If the SqlStmt constructor itself threw, s is still null here and there is
                // nothing to close.
                if (s != null)
                    s.Close();

                try
                {
                    if (s != null)
                        s.Rollback();
                }
                catch (Exception err)
                {
                    FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, err);
                    Torlafen.Kernel.TorlafenMessageBox.
                        Show(err.Message,
                        LangTools.LC.Localizer["Messages.SqlError"],
                        System.Windows.Forms.MessageBoxButtons.OK,
                        Torlafen.Kernel.MessageBoxIconA.Exclamation);
                }

                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, e);

                Torlafen.Kernel.TorlafenMessageBox.
                    Show(LangTools.LC.Localizer["Messages.DbSaveError"] + e.Message,
                    LangTools.LC.Localizer["Messages.SqlError"],
                    System.Windows.Forms.MessageBoxButtons.OK,
                    Torlafen.Kernel.MessageBoxIconA.Exclamation);

                // On failure IdEquipment keeps whatever value it had before the call.
                return Torlafen.DBTools.SqlStmt.NullInt;
            }

            // Returns the id just stored by the insert.
            return IdEquipment.Value;
        }

        /// <summary>
        /// Изменение элемента характеристики вахикла
        /// </summary>
        /// <returns>
        /// true - успешное завершение
        /// false - SQLException
        /// </returns>
        public bool ModRecord()
        {
            Torlafen.DBTools.SqlStmt s = null;

            try
            {
                s = new Torlafen.DBTools.SqlStmt(Torlafen.Kernel.AGS.SqlConn);

                s.Query = "EXEC modVehicleEquipment @idEquipment, @name";

                // IdEquipment identifies the row to change, so it must be set before the call.
                s.AddParameter("@idEquipment", System.Data.SqlDbType.Int, IdEquipment);
                s.AddParameter("@name", System.Data.SqlDbType.NChar, Torlafen.DBTools.SqlStmt.LongNameLen, Name);

                // Открываем транзакцию
                s.PrepareQueryAndBeginTransaction();
                s.ExecuteNonQuery();

                s.Close();
                s.Commit();
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                if (s != null)
                    s.Close();

                try
                {
                    if (s != null)
                        s.Rollback();
                }
                catch (Exception err)
                {
                    FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, err);
                    Torlafen.Kernel.TorlafenMessageBox.
                        Show(err.Message,
                        LangTools.LC.Localizer["Messages.SqlError"],
                        System.Windows.Forms.MessageBoxButtons.OK,
                        Torlafen.Kernel.MessageBoxIconA.Exclamation);
                }

                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, e);

                Torlafen.Kernel.TorlafenMessageBox.
                    Show(LangTools.LC.Localizer["Messages.DbSaveError"] + e.Message,
                    LangTools.LC.Localizer["Messages.SqlError"],
                    System.Windows.Forms.MessageBoxButtons.OK,
                    Torlafen.Kernel.MessageBoxIconA.Exclamation);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Удаление типа характеристики вахикла
        /// </summary>
        /// <returns>
        /// true - успешное завершение
        /// false - SQLException
        /// </returns>
        public bool DelRecord()
        {
            Torlafen.DBTools.SqlStmt s = null;

            try
            {
                s = new Torlafen.DBTools.SqlStmt(Torlafen.Kernel.AGS.SqlConn);

                s.Query = "EXEC delVehicleEquipment @idEquipment";

                // IdEquipment identifies the row to delete, so it must be set before the call.
                s.AddParameter("@idEquipment", System.Data.SqlDbType.Int, IdEquipment);

                // Открываем транзакцию.
                s.PrepareQueryAndBeginTransaction();
                s.ExecuteNonQuery();

                s.Close();
                s.Commit();
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                if (s != null)
                    s.Close();

                try
                {
                    if (s != null)
                        s.Rollback();
                }
                catch (Exception err)
                {
                    FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, err);
                    Torlafen.Kernel.TorlafenMessageBox.
                        Show(err.Message,
                        Torlafen.LangTools.LC.Localizer["Messages.SqlError"],
                        System.Windows.Forms.MessageBoxButtons.OK,
                        Torlafen.Kernel.MessageBoxIconA.Exclamation);
                }

                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, e);

                Torlafen.Kernel.TorlafenMessageBox.
                    Show(Torlafen.LangTools.LC.Localizer["Messages.DbSaveError"] + e.Message,
                    Torlafen.LangTools.LC.Localizer["Messages.SqlError"],
                    System.Windows.Forms.MessageBoxButtons.OK,
                    Torlafen.Kernel.MessageBoxIconA.Exclamation);

                return false;
            }

            return true;
        }	

        #endregion
    }
}
