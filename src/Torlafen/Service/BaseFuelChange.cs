/*
 * Writes operator decisions about fuel level changes to the database through stored procedures.
 * Each method that touches the database opens its own SqlStmt on the shared Kernel.AGS.SqlConn
 * connection, inside a transaction. Accept and Discard both go through ChangeGrade, and the two
 * differ only in the grade they send. AddChange inserts a change and then two descriptions of it,
 * storing the returned ids on the passed FuelChange, and ChangeBestValue later reads those ids. On
 * SqlException each of these methods logs the error, shows a message box, tries a rollback and
 * returns false; other exceptions leave the method.
 */
using System;
using System.Data;

using Torlafen.DBTools;
using Torlafen.FuelAgregationDefs;
using System.Windows.Forms;
using System.Data.SqlClient;
using FentaTo.Log;
using Torlafen.Kernel;
using Torlafen.LangTools;
using System.Data.SqlTypes;

namespace Torlafen.Service
{
    /// <summary>
    /// Класс для изменения информации об изменениях уровня ТСМ
    /// </summary>
	internal static class BaseFuelChange
	{
        /// <summary>
        /// Подтвердить измеение уровня ТСМ
        /// </summary>
        /// <param name="idFuelChange">ID принимаемого изменения</param>
        /// <returns>true - принятие выполнено успешно</returns>
        public static bool Accept(int idFuelChange)
        {
            // Sends AcceptFuelChange.Checked as the grade. The result is whatever ChangeGrade
            // returns, so false means an SQL error has already been shown to the user.
            return ChangeGrade(idFuelChange, AcceptFuelChange.Checked);
        }

        /// <summary>
        /// Отменить изменение уровня ТСМ
        /// </summary>
        /// <param name="idFuelChange">ID отменяемого изменения</param>
        /// <returns>true - отмена прошла успешно</returns>
        public static bool Discard(int idFuelChange)
        {
            // Differs from Accept only in the grade passed to ChangeGrade, which here is
            // AcceptFuelChange.Bad.
            return ChangeGrade(idFuelChange, AcceptFuelChange.Bad);
        }

        /// <summary>
        /// Изменить значение, для которого принимается решение
        /// </summary>
        /// <param name="idFuelChange">ID принимаемого изменения</param>
        /// <param name="changeVal">Значение изменения</param>
        /// <returns>true - изменение прошло успешно</returns>
        public static bool ChangeVal(int idFuelChange, float changeVal)
        {
            // Declared outside the try so that catch and finally can tell whether the statement
            // was created before the failure; it stays null if the SqlStmt constructor threw.
            SqlStmt query = null;
            try
            {
                query = new SqlStmt(Kernel.AGS.SqlConn);
                query.BeginTransaction();
                // Plain-text EXEC with named placeholders, so CommandType keeps its default and
                // the values travel as the parameters bound below.
                query.Query = "EXEC modFuelChangeValue @idFuelChange, @idDBUser, @changeVal";
                query.AddParameter("@idFuelChange", SqlDbType.Int, idFuelChange);
                // The id of the logged-in user is read from global kernel state at call time and
                // sent along with the change.
                query.AddParameter("@idDBUser", SqlDbType.Int, Kernel.AGS.Glob.User.IdDbUser);
                // Sent as SqlDbType.Real, which has the same single-precision width as the float
                // argument.
                query.AddParameter("@changeVal", SqlDbType.Real, changeVal);
                query.PrepareQuery();
                query.ExecuteNonQuery();
                query.Close();
                // Reached only if ExecuteNonQuery returned without throwing; an SqlException there
                // skips the commit and jumps to the catch.
                query.Commit();
            }
            catch (SqlException ex)
            {
                if (query != null)
                    query.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                // The localized prefix is joined with the raw server message, so the user sees the
                // SQL Server error text itself.
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message, LC.Localizer["Messages.SqlError"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                // Rollback is wrapped on its own so that a failing rollback is reported as well
                // but cannot replace the original error; the method still returns false.
                try
                {
                    if (query != null)
                        query.Rollback();
                }
                catch (Exception exRoll)
                {
                    Logs.Log(Logs.LogLevel.Error, exRoll);
                    TorlafenMessageBox.Show(exRoll.Message, LC.Localizer["Messages.SqlError"],
                        MessageBoxButtons.OK, MessageBoxIconA.Error);
                }
                // For SQL errors this false is the only failure signal, because callers receive no
                // exception.
                return false;
            }
            finally
            {
                // Runs on both the success and the failure paths, so Close is also reached when a
                // non-SQL exception leaves the method.
                if (query != null)
                    query.Close();
            }
            return true;
        }

        /// <summary>
        /// Создать изменения в базе данных
        /// </summary>
        /// <param name="change">Созданное изменение уровня ТСМ</param>
        public static bool AddChange(FuelChange change, float changeVal)
        {
            SqlStmt query = null;
            try
            {
                query = new SqlStmt(Kernel.AGS.SqlConn);
                query.BeginTransaction();
                // Unlike the EXEC text used by the other methods, this procedure is called by name
                // so that its RETURN value can be captured.
                query.CommandType = CommandType.StoredProcedure;
                query.Query = "addFuelChange";
                // ReturnValue direction means no input is sent; after execution this parameter
                // holds the procedure's return value, which is read back as the new change id.
                query.AddParameter("@idFuelChange", SqlDbType.Int, ParameterDirection.ReturnValue);
                query.AddParameter("@idMeasureObject", SqlDbType.Real, change.MeasureObjID);
                query.AddParameter("@idFuelAgregation", SqlDbType.Int, change.AggregationID);
                query.AddParameter("@idFuelLevelStart", SqlDbType.Int, change.LevelStartID);
                query.AddParameter("@idFuelLevelStop", SqlDbType.Int, change.LevelStopID);
                // A new change is inserted already graded Checked, the same grade Accept sends.
                query.AddParameter("@accepted", SqlDbType.TinyInt, (byte)AcceptFuelChange.Checked);
                query.AddParameter("@algoritmVer", SqlDbType.TinyInt, 100);
                // Both coordinates are sent as database NULL through SqlDouble.Null.
                query.AddParameter("@latitude", SqlDbType.Float, SqlDouble.Null);
                query.AddParameter("@longitude", SqlDbType.Float, SqlDouble.Null);
                query.PrepareQuery();
                query.ExecuteNonQuery();
                // Must be read before Reset and before the description inserts, because they send
                // change.ID. The cast assumes the procedure returned an int.
                change.ID = (int)query.GetValue("@idFuelChange");

                // The same statement object is reused for the next procedure, and one Commit at
                // the end follows all three calls.
                query.Reset();
                query.CommandType = CommandType.StoredProcedure;
                query.Query = "addFuelChangeDesc";
                query.AddParameter("@idFuelChangeDesc", SqlDbType.Int, ParameterDirection.ReturnValue);
                query.AddParameter("@idFuelChange", SqlDbType.Int, change.ID);
                // The description interval runs from the end of the starting level to the start of
                // the ending level. For example, a start level stopping at 10:05 and a stop level
                // starting at 10:20 give 10:05–10:20.
                query.AddParameter("@start", SqlDbType.DateTime, change.LevelStart.Stop);
                query.AddParameter("@stop", SqlDbType.DateTime, change.LevelStop.Start);
                query.AddParameter("@changeVal", SqlDbType.Real, changeVal);
                query.AddParameter("@valRate", SqlDbType.Real, 1f);
                // A constant 0 would pick the ParameterDirection overload: the value goes as object.
                query.AddParameter("@sdValRate", SqlDbType.Real, (object)0f);
                query.AddParameter("@accepted", SqlDbType.TinyInt, (byte)AcceptFuelChange.Checked);
                // This first description is flagged both best and move. The second one below gets
                // false for both, so after AddChange the with-move variant starts as the best one.
                query.AddParameter("@best", SqlDbType.Bit, true);
                query.AddParameter("@move", SqlDbType.Bit, true);
                query.PrepareQuery();
                query.ExecuteNonQuery();
                // The in-memory copy mirrors the values just sent, with ALR and SD holding the
                // same 1 and 0 sent as @valRate and @sdValRate, so the FuelChange can be used
                // without reloading it.
                change.DescWidthMove = new FuelChangeDesc()
                {
                    ALR = 1,
                    Best = true,
                    ChangeVal = changeVal,
                    Grade = AcceptFuelChange.Checked,
                    IdFuelChangeDesc = (int)query.GetValue("@idFuelChangeDesc"),
                    Move = true,
                    SD = 0,
                    Start = change.LevelStart.Stop,
                    Stop = change.LevelStop.Start
                };

                // Second insert for the same interval and value; only best and move differ from
                // the first, both false.
                query.Reset();
                query.CommandType = CommandType.StoredProcedure;
                query.Query = "addFuelChangeDesc";
                query.AddParameter("@idFuelChangeDesc", SqlDbType.Int, ParameterDirection.ReturnValue);
                query.AddParameter("@idFuelChange", SqlDbType.Int, change.ID);
                query.AddParameter("@start", SqlDbType.DateTime, change.LevelStart.Stop);
                query.AddParameter("@stop", SqlDbType.DateTime, change.LevelStop.Start);
                query.AddParameter("@changeVal", SqlDbType.Real, changeVal);
                query.AddParameter("@valRate", SqlDbType.Real, 1f);
                query.AddParameter("@sdValRate", SqlDbType.Real, (object)0f);
                query.AddParameter("@accepted", SqlDbType.TinyInt, (byte)AcceptFuelChange.Checked);
                query.AddParameter("@best", SqlDbType.Bit, false);
                query.AddParameter("@move", SqlDbType.Bit, false);
                query.PrepareQuery();
                query.ExecuteNonQuery();
                // DescNoMove receives the second returned id, which ChangeBestValue later sends as
                // descriptor A.
                change.DescNoMove = new FuelChangeDesc()
                {
                    ALR = 1,
                    Best = false,
                    ChangeVal = changeVal,
                    Grade = AcceptFuelChange.Checked,
                    IdFuelChangeDesc = (int)query.GetValue("@idFuelChangeDesc"),
                    Move = false,
                    SD = 0,
                    Start = change.LevelStart.Stop,
                    Stop = change.LevelStop.Start
                };

                query.Close();
                query.Commit();
            }
            catch (SqlException ex)
            {
                if (query != null)
                    query.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message, LC.Localizer["Messages.SqlError"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                try
                {
                    if (query != null)
                        query.Rollback();
                }
                catch (Exception exRoll)
                {
                    Logs.Log(Logs.LogLevel.Error, exRoll);
                    TorlafenMessageBox.Show(exRoll.Message, LC.Localizer["Messages.SqlError"],
                        MessageBoxButtons.OK, MessageBoxIconA.Error);
                }
                // On this path the passed change may already hold the ID and DescWidthMove set
                // above, and nothing here clears them.
                return false;
            }
            finally
            {
                if (query != null)
                    query.Close();
            }
            return true;
        }

        /// <summary>
        /// Изменить вариант измерения с максимальным значением для ббухгалтерчекого учета
        /// </summary>
        /// <param name="change">Изменеие уровня ТСМ</param>
        public static bool ChangeBestValue(FuelChange change)
        {
            SqlStmt query = null;
            try
            {
                query = new SqlStmt(Kernel.AGS.SqlConn);
                query.BeginTransaction();
                // Sends both description ids of the change, no-move as A and with-move as B. The
                // change must carry ID, DescNoMove and DescWidthMove, as AddChange leaves it;
                // otherwise a null description throws NullReferenceException, which this catch
                // does not handle.
                query.Query = "EXEC switchFuelChangeDesc @idFuelChange, @idFuelChangeDescA, @idFuelChangeDescB, @idDBUser";
                query.AddParameter("@idFuelChange", SqlDbType.Int, change.ID);
                query.AddParameter("@idFuelChangeDescA", SqlDbType.Int, change.DescNoMove.IdFuelChangeDesc);
                query.AddParameter("@idFuelChangeDescB", SqlDbType.Int, change.DescWidthMove.IdFuelChangeDesc);
                // As in ChangeVal and ChangeGrade, the acting user's id is sent with the switch.
                query.AddParameter("@idDBUser", SqlDbType.Int, Kernel.AGS.Glob.User.IdDbUser);
                query.PrepareQuery();
                query.ExecuteNonQuery();
                query.Close();
                // Commit comes only after the switch procedure ran without an SqlException.
                query.Commit();
            }
            catch (SqlException ex)
            {
                if (query != null)
                    query.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message, LC.Localizer["Messages.SqlError"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                try
                {
                    if (query != null)
                        query.Rollback();
                }
                catch (Exception exRoll)
                {
                    Logs.Log(Logs.LogLevel.Error, exRoll);
                    TorlafenMessageBox.Show(exRoll.Message, LC.Localizer["Messages.SqlError"],
                        MessageBoxButtons.OK, MessageBoxIconA.Error);
                }
                return false;
            }
            finally
            {
                if (query != null)
                    query.Close();
            }
            return true;
        }

        /// <summary>
        /// Отменить или подтвердить измеенение уровня ТСМ
        /// </summary>
        /// <param name="idFuelChange">ID принимаемого измения</param>
        /// <param name="grade">Принять/Отменить измнение</param>
        /// <returns>true - действие выполнено успешно</returns>
        private static bool ChangeGrade(int idFuelChange, AcceptFuelChange grade)
        {
            SqlStmt query = null;
            try
            {
                query = new SqlStmt(Kernel.AGS.SqlConn);
                query.BeginTransaction();
                // Shared by Accept and Discard, which differ only in the grade value.
                query.Query = "EXEC modFuelChangeGrade @idFuelChange, @idDBUser, @grade";
                query.AddParameter("@idFuelChange", SqlDbType.Int, idFuelChange);
                query.AddParameter("@idDBUser", SqlDbType.Int, Kernel.AGS.Glob.User.IdDbUser);
                // The enum is sent through an int cast here, while AddChange sends the same enum
                // as a byte; both go as SqlDbType.TinyInt.
                query.AddParameter("@grade", SqlDbType.TinyInt, (int)grade);
                query.PrepareQuery();
                query.ExecuteNonQuery();
                query.Close();
                // As in the other methods, Commit follows the single ExecuteNonQuery, so an
                // SqlException skips it.
                query.Commit();
            }
            catch (SqlException ex)
            {
                if (query != null)
                    query.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message, LC.Localizer["Messages.SqlError"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                try
                {
                    if (query != null)
                        query.Rollback();
                }
                catch (Exception exRoll)
                {
                    Logs.Log(Logs.LogLevel.Error, exRoll);
                    TorlafenMessageBox.Show(exRoll.Message, LC.Localizer["Messages.SqlError"],
                        MessageBoxButtons.OK, MessageBoxIconA.Error);
                }
                // Accept and Discard pass this false straight to their callers.
                return false;
            }
            finally
            {
                // Reached on every path out of the method, including a non-SQL exception thrown
                // before the catch.
                if (query != null)
                    query.Close();
            }
            return true;
        }
	}
}
