/*
 * Stores calendar days in the DayCalendar table, each day tied either to a client (IdOwner) or to
 * a measuring object (IdMeasurObject), with a work-day flag and a name. BaseCalendar and
 * BaseMultiCalendar carry the field values, and the derived classes pass them as parameters to the
 * stored procedures addDayCalendar, modDayCalendar and delDayCalendar, or to plain SELECT queries.
 * The multi-day path keys ids by date. SetIdDayCalendar first fills in the ids of dates already
 * stored. Save then adds the dates still without an id, Mod updates those that have one, and
 * ModOrSave does both in one batch. Each method builds a SqlStmt on AGS.SqlConn and works inside a
 * transaction; on a SqlException it logs the error, shows a localized message box and returns a
 * failure value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Torlafen.DBTools;
using Torlafen.LangTools;
using Torlafen.Kernel;
using System.Windows.Forms;
using FentaTo.Log;

namespace Torlafen.Organizer
{
	/// <summary>
	/// Базовый класс для хранения календаря
	/// </summary>
	public class BaseCalendar
	{
		/// <summary>
		/// Идентификатор дня в календаре
		/// </summary>
		public SqlInt32 IdDayCalendar;

		/// <summary>
		/// День в календаре
		/// </summary>
		public SqlDateTime Day;

		/// <summary>
		/// Идентификатор Клиента
		/// </summary>
		public SqlInt32 IdOwner;

		/// <summary>
		/// Идентификатор Измерительного объекта
		/// </summary>
		public SqlInt32 IdMeasurObject;

		/// <summary>
		/// Признак рабочего дня
		/// </summary>
		public SqlBoolean IsWorkDay;

		/// <summary>
		/// Наименование дня
		/// </summary>
		public SqlString Name;
	}

	/// <summary>
	/// Класс для сохранения календарных дней
	/// </summary>
	public class BaseDefDaySave : BaseCalendar
	{
		/// <summary>
		/// Сохранение календарного дня в таблицу DayCalendar
		/// </summary>
		/// <returns>Успешность сохранения</returns>
		public bool Save()
		{
			// Declared outside the try so the catch block can close and roll back the statement;
			// it stays null if the constructor itself throws, which is why the checks below test
			// for null.
			SqlStmt SqlStmt1 = null;
			try
			{
				SqlStmt1 = new SqlStmt(AGS.SqlConn);

				// The write runs in its own transaction, which is committed after the statement is
				// closed; only SqlException is caught below, so any other exception type leaves
				// the method without a rollback.
				SqlStmt1.BeginTransaction();
				SqlStmt1.Query =
					"EXEC addDayCalendar @idOwner, @day, @name, @isWorkDay, @idMO ";

				// All five fields are passed to addDayCalendar as they are, so both IdOwner and
				// IdMeasurObject are sent even when one of them is null.
				SqlStmt1.AddParameter
					("@idOwner", SqlDbType.Int, IdOwner);

				SqlStmt1.AddParameter
					("@day", SqlDbType.DateTime, Day);

				// The length argument sizes the VarChar parameter to SqlStmt.LongNameLen.
				SqlStmt1.AddParameter
					("@name", SqlDbType.VarChar, SqlStmt.LongNameLen, Name);

				SqlStmt1.AddParameter
					("@isWorkDay", SqlDbType.Bit, IsWorkDay);

				SqlStmt1.AddParameter
					("@idMO", SqlDbType.Int, IdMeasurObject);

				SqlStmt1.PrepareQuery();

				SqlStmt1.ExecuteNonQuery();

				SqlStmt1.Close();
				SqlStmt1.Commit();
			}

			catch (SqlException Exception)
			{
				// The statement is closed and the error reported before the rollback is attempted.
				if (SqlStmt1 != null) SqlStmt1.Close();
				Logs.Log(Logs.LogLevel.Error, Exception);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + Exception.Message,
						LC.Localizer["Messages.SqlError"],
						MessageBoxButtons.OK, MessageBoxIconA.Error);
				// A failing rollback is logged and shown as a second message box; the method
				// returns false whether or not the rollback succeeds.
				try
				{
					if (SqlStmt1 != null) SqlStmt1.Rollback();
				}
				catch (Exception Exception2)
				{
					Logs.Log(Logs.LogLevel.Error, Exception2);
					TorlafenMessageBox.Show(Exception2.Message,
									LC.Localizer["Messages.SqlError"],
									MessageBoxButtons.OK, MessageBoxIconA.Error);
					return false;
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Установка idDayCalendar уже существующего календарного дня если он попытается сохранится 
		/// </summary>
		/// <returns>Удачно ли выполнено</returns>
		public bool SetIdDayCalendar()
		{
			// Copies the id of a row already stored for Day into IdDayCalendar, which Mod then
			// passes as @idDayCalendar.
			SqlStmt SqlStmt1 = null;

			try
			{
				SqlStmt1 = new SqlStmt(AGS.SqlConn);
				SqlStmt1.InitQuery();

				SqlStmt1.Append("SELECT a.idDayCalendar FROM DayCalendar a ");
				SqlStmt1.Append(" WHERE a.day = @day ");

				// The filter depends on which identifier is null. A null IdMeasurObject limits the
				// match to the client's rows that have no measuring object, and a null IdOwner
				// limits it to the measuring object's rows that have no client. When both are set,
				// neither clause is added and only the date filters.
				if (IdMeasurObject.IsNull)
				{
					SqlStmt1.Append(" AND a.idOwner = @idOwner AND a.idMeasureObject IS NULL ");
				}

				if (IdOwner.IsNull)
				{
					SqlStmt1.Append(" AND a.idOwner IS NULL AND a.idMeasureObject = @idMeasureObject ");
				}

				// All three parameters are added whatever clauses were appended, so the query text
				// decides which of them are used.
				SqlStmt1.AddParameter("@idMeasureObject", SqlDbType.Int, IdMeasurObject);
				SqlStmt1.AddParameter("@idOwner", SqlDbType.Int, IdOwner);
				SqlStmt1.AddParameter("@day", SqlDbType.DateTime, Day);

				SqlStmt1.PrepareQueryAndBeginTransaction();
				SqlStmt1.Execute();

				// When no row matches, IdDayCalendar keeps its previous value and the method still
				// returns true, so true means the query ran, not that an id was found; if several
				// rows match, only the first one read is taken.
				if (SqlStmt1.Read())
					IdDayCalendar = SqlStmt1.GetInt32(0);
				
				SqlStmt1.Close();
				SqlStmt1.Commit();
			}
			catch (SqlException Exception)
			{
				if (SqlStmt1 != null)
					SqlStmt1.Close();
				Logs.Log(Logs.LogLevel.Error, Exception);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + Exception.Message,
						LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				try
				{
					if (SqlStmt1 != null)
						SqlStmt1.Rollback();
				}
				catch (Exception Exception2)
				{
					Logs.Log(Logs.LogLevel.Error, Exception2);
				}
				// A read error returns false after the rollback attempt; a failing rollback here
				// is only logged, not shown.
				return false;
			}
			finally
			{
				if (SqlStmt1 != null) SqlStmt1.Close();
			}
			return true;
		}

		/// <summary>
		/// Модификация календарного дня
		/// </summary>
		/// <returns>Удачно ли выполнено</returns>
		public bool Mod()
		{
			SqlStmt SqlStmt1 = null;
			try
			{
				SqlStmt1 = new SqlStmt(AGS.SqlConn);

				SqlStmt1.BeginTransaction();
				// Unlike Save, the procedure's measuring-object parameter is named
				// @idMeasureObject, and IdDayCalendar selects the row being changed.
				SqlStmt1.Query = "EXEC modDayCalendar @idDayCalendar, @idOwner, @day, @name, @isWorkDay, @idMeasureObject ";

				SqlStmt1.AddParameter("@idDayCalendar", SqlDbType.Int, IdDayCalendar);

				SqlStmt1.AddParameter("@idOwner", SqlDbType.Int, IdOwner);

				SqlStmt1.AddParameter("@day", SqlDbType.DateTime, Day);

				SqlStmt1.AddParameter("@name", SqlDbType.VarChar, SqlStmt.LongNameLen, Name);

				SqlStmt1.AddParameter("@isWorkDay", SqlDbType.Bit, IsWorkDay);

				SqlStmt1.AddParameter("@idMeasureObject", SqlDbType.Int, IdMeasurObject);

				SqlStmt1.PrepareQuery();

				SqlStmt1.ExecuteNonQuery();
				SqlStmt1.Close();
				SqlStmt1.Commit();
			}

			catch (SqlException Exception)
			{
				if (SqlStmt1 != null)
					SqlStmt1.Close();
				Logs.Log(Logs.LogLevel.Error, Exception);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + Exception.Message,
						LC.Localizer["Messages.SqlError"],
						MessageBoxButtons.OK, MessageBoxIconA.Error);
				try
				{
					if (SqlStmt1 != null)
						SqlStmt1.Rollback();
				}
				catch (Exception Exception2)
				{
					Logs.Log(Logs.LogLevel.Error, Exception2);
					TorlafenMessageBox.Show(Exception2.Message,
									LC.Localizer["Messages.SqlError"],
									MessageBoxButtons.OK, MessageBoxIconA.Error);
					return false;
				}
				return false;
			}
			return true;
		}
		/// <summary>
		/// Проверка, корректна ли дата? Есть ли в календаре уже такая дата?
		/// </summary>
		/// <returns>Верна ли дата?</returns>
		public bool IsDateCorrect(DateTime dateTime, SqlInt32 owner, SqlInt32 idMO)
		{
			SqlStmt SqlStmt1 = null;
			// Result starts false, so a query that returns no row also reports the date as not
			// correct.
			bool Result = false;

			try
			{
				SqlStmt1 = new SqlStmt(AGS.SqlConn);
				SqlStmt1.InitQuery();

				SqlStmt1.Append("SELECT COUNT(a.idDayCalendar) FROM DayCalendar a ");
				SqlStmt1.Append(" WHERE a.day = @day ");

				// The owner takes precedence: with a non-null owner only idOwner is compared and
				// idMO is ignored, and only a null owner falls back to the measuring object.
				if (owner.IsNull)
				{
					SqlStmt1.Append("         AND a.idMeasureObject = @idMO ");
					SqlStmt1.AddParameter("@idMO", SqlDbType.Int, idMO);
				}
				else
				{
					SqlStmt1.Append("         AND a.idOwner = @idOwner ");
					SqlStmt1.AddParameter("@idOwner", SqlDbType.Int, owner);
				}

				// Passing dateTime.Date drops the time of day, so a value at 14:30 is compared as
				// midnight of the same day.
				SqlStmt1.AddParameter("@day", SqlDbType.DateTime, dateTime.Date);

				SqlStmt1.PrepareQueryAndBeginTransaction();
				SqlStmt1.Execute();

				// The result is true only when the count is 0, meaning no row exists yet for that
				// date and that owner or measuring object; a single existing row makes it false.
				if (SqlStmt1.Read())
					Result = (SqlStmt1.GetInt32(0) == 0);

				SqlStmt1.Close();
				SqlStmt1.Commit();
			}
			catch (SqlException Exception)
			{
				if (SqlStmt1 != null)
					SqlStmt1.Close();
				Logs.Log(Logs.LogLevel.Error, Exception);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + Exception.Message,
						LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				// A read error also returns false, so a caller cannot tell an occupied date from a
				// failed query; no rollback is attempted here.
				return false;
			}
			finally
			{
				if (SqlStmt1 != null) SqlStmt1.Close();
			}
			return Result;
		}
	}

	/// <summary>
	/// Класс для удаления календарных дней
	/// </summary>
	public class BaseDefDayDel : BaseCalendar
	{
		/// <summary>
		/// Удаление конкретного календарного дня из таблицы DayCalendar
		/// </summary>
		/// <param name="idDay">Идентификатор календарного дня</param>
		/// <returns>Успешность удаления</returns>
		public bool Save(Int32 idDay)
		{
			SqlStmt SqlStmt1 = null;
			try
			{
				SqlStmt1 = new SqlStmt(AGS.SqlConn);

				SqlStmt1.BeginTransaction();
				SqlStmt1.Query = "EXEC delDayCalendar @idDayCalendar ";

				// The id comes from the argument; none of the BaseCalendar fields this class
				// inherits are used.
				SqlStmt1.AddParameter("@idDayCalendar", SqlDbType.Int, (SqlInt32)idDay);

				SqlStmt1.PrepareQuery();

				SqlStmt1.ExecuteNonQuery();

				SqlStmt1.Close();
				SqlStmt1.Commit();
			}
			catch (SqlException Exception)
			{
				if (SqlStmt1 != null)
					SqlStmt1.Close();
				Logs.Log(Logs.LogLevel.Error, Exception);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + Exception.Message,
						LC.Localizer["Messages.SqlError"],
						MessageBoxButtons.OK, MessageBoxIconA.Error);
				try
				{
					if (SqlStmt1 != null)
						SqlStmt1.Rollback();
				}
				catch (Exception Exception2)
				{
					Logs.Log(Logs.LogLevel.Error, Exception2);
					TorlafenMessageBox.Show(Exception2.Message,
									LC.Localizer["Messages.SqlError"],
									MessageBoxButtons.OK, MessageBoxIconA.Error);
					return false;
				}
				return false;
			}
			return true;
		}
	}

	/// <summary>
	/// Базовый класс для сохранения, модификации календаря, но с несколькими днями
	/// </summary>
	public class BaseMultiCalendar
	{
		/// <summary>
		/// Дни календаря и их ID
		/// </summary>
		public Dictionary<SqlDateTime, SqlInt32> Days;

		/// <summary>
		/// Идентификатор Клиента
		/// </summary>
		public SqlInt32 IdOwner;

		/// <summary>
		/// Идентификатор Измерительного объекта
		/// </summary>
		public SqlInt32 IdMeasurObject;

		/// <summary>
		/// Признак рабочего дня
		/// </summary>
		public SqlBoolean IsWorkDay;

		/// <summary>
		/// Наименование дня
		/// </summary>
		public SqlString Name;

		/// <summary>
		/// Creating Days here lets each multi-day method test Days.Count without a null check.
		/// </summary>
		public BaseMultiCalendar()
		{
			Days = new Dictionary<SqlDateTime, SqlInt32>();
		}
	}

	/// <summary>
	/// Keys of Days are the dates to write. A null SqlInt32 value marks a date with no stored row
	/// yet, and a non-null value holds its idDayCalendar; this decides whether Save, Mod or
	/// ModOrSave adds or updates the date.
	/// </summary>
	public class BaseMultiDefDaySave : BaseMultiCalendar
	{
		/// <summary>
		/// Установка idDayCalendar уже существующего календарного дня если он попытается сохранится 
		/// </summary>
		/// <returns>-1 - неудачная операция, 0 - нет устанновок, все сохраняем, больше 0 - количество установок ID</returns>
		public int SetIdDayCalendar()
		{
			// Needed because an empty dictionary would otherwise produce an empty IN ( ) list in
			// the query below.
			if (Days.Count <= 0)
				return 0;

			int Result = 0;
			SqlStmt SqlStmt1 = null;

			try
			{
				SqlStmt1 = new SqlStmt(AGS.SqlConn);
				SqlStmt1.InitQuery();

				SqlStmt1.Append("SELECT a.day, a.idDayCalendar FROM DayCalendar a ");
				SqlStmt1.Append(" WHERE a.day IN ( ");

				int i = 0;

				// One numbered parameter is made per date; for three keys the text becomes IN (
				// @day0 , @day1 , @day2 ).
				foreach (SqlDateTime day in Days.Keys)
				{
					if (i > 0)
					{
						SqlStmt1.Append(",");
					}

					SqlStmt1.AppendFormat(" @day{0} ", i);
					SqlStmt1.AddParameter(string.Format("@day{0}", i), SqlDbType.DateTime, day);
					i++;
				}

				SqlStmt1.Append(" ) ");

				// Same owner-or-measuring-object filter as the single-day SetIdDayCalendar, but
				// here each parameter is added only when its clause is appended.
				if (IdMeasurObject.IsNull)
				{
					SqlStmt1.Append(" AND a.idOwner = @idOwner AND a.idMeasureObject IS NULL ");
					SqlStmt1.AddParameter("@idOwner", SqlDbType.Int, IdOwner);
				}

				if (IdOwner.IsNull)
				{
					SqlStmt1.Append(" AND a.idOwner IS NULL AND a.idMeasureObject = @idMeasureObject ");
					SqlStmt1.AddParameter("@idMeasureObject", SqlDbType.Int, IdMeasurObject);
				}

				SqlStmt1.PrepareQueryAndBeginTransaction();
				SqlStmt1.Execute();

				// Each returned row overwrites the id stored under its date, and Result counts
				// rows rather than distinct dates; dates with no row keep their null id for Save.
				while (SqlStmt1.Read())
				{
					SqlDateTime day = SqlStmt1.GetDateTime(0);
					SqlInt32 idDayCalendar = SqlStmt1.GetInt32(1);
					Days[day] = idDayCalendar;
					Result++;
				}

				// Commit follows Close, as in the other read methods.
				SqlStmt1.Close();
				SqlStmt1.Commit();
			}
			catch (SqlException Exception)
			{
				if (SqlStmt1 != null)
					SqlStmt1.Close();
				Logs.Log(Logs.LogLevel.Error, Exception);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + Exception.Message,
						LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				try
				{
					if (SqlStmt1 != null)
						SqlStmt1.Rollback();
				}
				catch (Exception Exception2)
				{
					Logs.Log(Logs.LogLevel.Error, Exception2);
				}
				// -1 marks a failure, as distinct from 0, which means the query ran but found no
				// stored dates.
				return -1;
			}
			finally
			{
				if (SqlStmt1 != null) SqlStmt1.Close();
			}
			return Result;
		}

		/// <summary>
		/// Сохранение календарного дня в таблицу DayCalendar
		/// </summary>
		/// <returns>-1 - неудачная операция, 0 - нет записей, больше 0 - количество записей</returns>
		public int Save()
		{
			if (Days.Count <= 0)
				return 0;

			int Result = 0;
			SqlStmt SqlStmt1 = null;
			try
			{
				SqlStmt1 = new SqlStmt(AGS.SqlConn);
				SqlStmt1.InitQuery();

				// All adds go into one batch inside a single transaction, so a SqlException during
				// the batch leads to a rollback attempt for the whole batch.
				SqlStmt1.BeginTransaction();

				foreach (SqlDateTime day in Days.Keys)
				{
					// Only dates still without an id are added, and Result serves as both the
					// counter and the parameter suffix. For example, ids {null, 5, null} yield two
					// EXEC statements using @day0 and @day1, and a return value of 2.
					if (Days[day].IsNull)
					{
						SqlStmt1.AppendFormat(" EXEC addDayCalendar @idOwner, @day{0}, @name, @isWorkDay, @idMO; ",Result);
						SqlStmt1.AddParameter(string.Format("@day{0}",Result), SqlDbType.DateTime, day);
						Result++;
					}
				}

				// When every date already has an id, nothing is executed, the begun transaction is
				// committed and 0 is returned.
				if (Result == 0)
				{
					SqlStmt1.Close();
					SqlStmt1.Commit();
					return 0;
				}

				// The shared values are added once after the loop and used by every EXEC in the
				// batch, so all added dates get the same name, work-day flag, client and measuring
				// object.
				SqlStmt1.AddParameter("@idOwner", SqlDbType.Int, IdOwner);

				SqlStmt1.AddParameter("@name", SqlDbType.VarChar, SqlStmt.LongNameLen, Name);

				SqlStmt1.AddParameter("@isWorkDay", SqlDbType.Bit, IsWorkDay);

				SqlStmt1.AddParameter("@idMO", SqlDbType.Int, IdMeasurObject);

				SqlStmt1.PrepareQuery();

				SqlStmt1.ExecuteNonQuery();

				SqlStmt1.Close();
				SqlStmt1.Commit();
			}

			catch (SqlException Exception)
			{
				if (SqlStmt1 != null)
					SqlStmt1.Close();
				Logs.Log(Logs.LogLevel.Error, Exception);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + Exception.Message,
						LC.Localizer["Messages.SqlError"],
						MessageBoxButtons.OK, MessageBoxIconA.Error);
				try
				{
					if (SqlStmt1 != null)
						SqlStmt1.Rollback();
				}
				catch (Exception Exception2)
				{
					Logs.Log(Logs.LogLevel.Error, Exception2);
					TorlafenMessageBox.Show(Exception2.Message,
									LC.Localizer["Messages.SqlError"],
									MessageBoxButtons.OK, MessageBoxIconA.Error);
				}
				return -1;
			}
			return Result;
		}

		/// <summary>
		/// Модификация календарного дня уже существующего календарного дня из таблицы DayCalendar
		/// </summary>
		/// <returns>-1 - неудачная операция, 0 - нет записей, больше 0 - количество записей</returns>
		public int Mod()
		{
			if (Days.Count <= 0)
				return 0;

			int Result = 0;
			SqlStmt SqlStmt1 = null;
			try
			{
				SqlStmt1 = new SqlStmt(AGS.SqlConn);
				SqlStmt1.InitQuery();

				SqlStmt1.BeginTransaction();

				foreach (SqlDateTime day in Days.Keys)
				{
					// Mirrors Save: only dates that already have an id are updated, each with its
					// own @idDayCalendar{n} and @day{n}.
					if (!Days[day].IsNull)
					{
						SqlStmt1.AppendFormat(" EXEC modDayCalendar @idDayCalendar{0}, @idOwner, @day{0}, @name, @isWorkDay, @idMeasureObject; ", Result);
						SqlStmt1.AddParameter(string.Format("@idDayCalendar{0}", Result), SqlDbType.Int, Days[day]);
						SqlStmt1.AddParameter(string.Format("@day{0}", Result), SqlDbType.DateTime, day);
						Result++;
					}
				}

				if (Result == 0)
				{
					SqlStmt1.Close();
					SqlStmt1.Commit();
					return 0;
				}

				// Shared parameters are added once for the whole batch; here the measuring object
				// goes as @idMeasureObject, matching the text built above.
				SqlStmt1.AddParameter("@idOwner", SqlDbType.Int, IdOwner);

				SqlStmt1.AddParameter("@name", SqlDbType.VarChar, SqlStmt.LongNameLen, Name);

				SqlStmt1.AddParameter("@isWorkDay", SqlDbType.Bit, IsWorkDay);

				SqlStmt1.AddParameter("@idMeasureObject", SqlDbType.Int, IdMeasurObject);

				SqlStmt1.PrepareQuery();

				SqlStmt1.ExecuteNonQuery();

				SqlStmt1.Close();
				SqlStmt1.Commit();
			}

			catch (SqlException Exception)
			{
				if (SqlStmt1 != null)
					SqlStmt1.Close();
				Logs.Log(Logs.LogLevel.Error, Exception);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + Exception.Message,
						LC.Localizer["Messages.SqlError"],
						MessageBoxButtons.OK, MessageBoxIconA.Error);
				try
				{
					if (SqlStmt1 != null)
						SqlStmt1.Rollback();
				}
				catch (Exception Exception2)
				{
					Logs.Log(Logs.LogLevel.Error, Exception2);
					TorlafenMessageBox.Show(Exception2.Message,
									LC.Localizer["Messages.SqlError"],
									MessageBoxButtons.OK, MessageBoxIconA.Error);
				}
				// Returns -1 even when the rollback also fails; that second failure is logged and
				// shown.
				return -1;
			}
			return Result;
		}

		/// <summary>
		/// Модификация и сохранение календарного дня в таблицу DayCalendar
		/// </summary>
		/// <returns>-1 - неудачная операция, 0 - нет записей, больше 0 - количество записей</returns>
		public int ModOrSave()
		{
			if (Days.Count <= 0)
				return 0;

			int Result = 0;
			SqlStmt SqlStmt1 = null;
			try
			{
				SqlStmt1 = new SqlStmt(AGS.SqlConn);
				SqlStmt1.InitQuery();

				SqlStmt1.BeginTransaction();

				// Updates are appended first and adds second, and both loops count with the same
				// Result, so the suffixes keep running. For example, ids {7, null} give
				// @idDayCalendar0 and @day0 for the update and @day1 for the add, and the method
				// returns 2.
				foreach (SqlDateTime day in Days.Keys)
				{
					if (!Days[day].IsNull)
					{
						SqlStmt1.AppendFormat(" EXEC modDayCalendar @idDayCalendar{0}, @idOwner, @day{0}, @name, @isWorkDay, @idMO; ", Result);
						SqlStmt1.AddParameter(string.Format("@idDayCalendar{0}", Result), SqlDbType.Int, Days[day]);
						SqlStmt1.AddParameter(string.Format("@day{0}", Result), SqlDbType.DateTime, day);
						Result++;
					}
				}

				foreach (SqlDateTime day in Days.Keys)
				{
					if (Days[day].IsNull)
					{
						// Both loops use @idMO, so this batch declares the measuring object once
						// under that name.
						SqlStmt1.AppendFormat(" EXEC addDayCalendar @idOwner, @day{0}, @name, @isWorkDay, @idMO; ", Result);
						SqlStmt1.AddParameter(string.Format("@day{0}", Result), SqlDbType.DateTime, day);
						Result++;
					}
				}

				if (Result == 0)
				{
					SqlStmt1.Close();
					return 0;
				}

				SqlStmt1.AddParameter("@idOwner", SqlDbType.Int, IdOwner);

				SqlStmt1.AddParameter("@name", SqlDbType.VarChar, SqlStmt.LongNameLen, Name);

				SqlStmt1.AddParameter("@isWorkDay", SqlDbType.Bit, IsWorkDay);

				SqlStmt1.AddParameter("@idMO", SqlDbType.Int, IdMeasurObject);

				SqlStmt1.PrepareQuery();

				SqlStmt1.ExecuteNonQuery();

				SqlStmt1.Close();
				SqlStmt1.Commit();
			}

			catch (SqlException Exception)
			{
				if (SqlStmt1 != null)
					SqlStmt1.Close();
				Logs.Log(Logs.LogLevel.Error, Exception);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + Exception.Message,
						LC.Localizer["Messages.SqlError"],
						MessageBoxButtons.OK, MessageBoxIconA.Error);
				try
				{
					if (SqlStmt1 != null)
						SqlStmt1.Rollback();
				}
				catch (Exception Exception2)
				{
					Logs.Log(Logs.LogLevel.Error, Exception2);
					TorlafenMessageBox.Show(Exception2.Message,
									LC.Localizer["Messages.SqlError"],
									MessageBoxButtons.OK, MessageBoxIconA.Error);
				}
				return -1;
			}
			// The return value is the number of EXEC statements built, updates plus adds, not a
			// row count reported by the database.
			return Result;
		}
	}
}
