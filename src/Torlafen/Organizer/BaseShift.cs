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
	/// Класс для графиков работ
	/// </summary>
	public class BaseShiftData
	{
		/// <summary>
		/// Идентификатор Графика работ
		/// </summary>
		public SqlInt32 IdSchedule;

		/// <summary>
		/// Начало смены
		/// </summary>
		public SqlDateTime StartHour;

		/// <summary>
		/// Конец смены
		/// </summary>
		public SqlDateTime StopHour;

		/// <summary>
		/// Перерыв в работе
		/// </summary>
		public SqlInt32 BreakTime;

		/// <summary>
		/// Дата начала использования преобразования
		/// </summary>
		public SqlDateTime StartDate;

		/// <summary>
		/// Дата конца использования преобразования
		/// </summary>
		public SqlDateTime StopDate;

		/// <summary>
		/// Период повторения
		/// </summary>
		public SqlInt32 Recurrence;

		/// <summary>
		/// идентификатор типа работ
		/// </summary>
		public SqlInt32 IdScheduleTask;

		/// <summary>
		/// Тип работ
		/// </summary>
		public SqlInt16 TaskType;
		
		/// <summary>
		/// Имя типа работ
		/// </summary>
		public SqlString TaskName;
		
		/// <summary>
		/// Информация по работе
		/// </summary>
		public SqlString TaskInfo;

		/// <summary>
		/// Порядковый номер
		/// </summary>
		public SqlInt32 OrderNumber;

		/// <summary>
		/// День недели из которого осуществляется копирование
		/// </summary>
		public SqlByte DayOfWeek;
	}

	/// <summary>
	/// Класс для хранения смен. Идентификация смены на определнном дне и ее день
	/// </summary>
	public class ShiftKey
	{
		/// <summary>
		/// Первичный ключ в таблице смен
		/// </summary>
		public Int32 Nr;

		/// <summary>
		/// День, в котором находится смена
		/// </summary>
		public DayOfWeek Day;

		/// <summary>
		/// Конструктор ключа
		/// </summary>
		/// <param name="nr">Первичный ключ в таблице смен</param>
		/// <param name="day">День, в котором данная смена</param>
		public ShiftKey(int nr, int day)
		{
			// The int is cast to DayOfWeek without checking its range, so values outside 0 to 6
			// are kept as they are.
			Nr = nr;
			Day = (DayOfWeek)day;
		}
	}

	/// <summary>
	/// Класс для хранения смен и обслуживание их. Поиск, удаление, ...
	/// </summary>
	public class BaseShifts
	{
		/// <summary>
		/// Хранение смен. Ключом является класс ShiftKey
		/// </summary>
		public Dictionary<ShiftKey, BaseShiftData> Shifts;

		/// <summary>
		/// Идентификатор схемы графика
		/// </summary>
		public SqlInt32 IdScheduleGroup;

		/// <summary>
		/// Идентификатор типа графика
		/// </summary>
		public SqlInt16 ScheduleType;

		/// <summary>
		/// имя схемы графика
		/// </summary>
		public SqlString ScheduleGroupName;

		/// <summary>
		/// Тип сущности для которой составлен график
		/// </summary>
		public SqlInt16 EntityType;

		/// <summary>
		/// Ид сущности, для которой составлен график
		/// </summary>
		public SqlInt32 IdScheduleEntity;

		/// <summary>
		/// Имя сущности, для которой составлен график
		/// </summary>
		public SqlString EntityName;

		/// <summary>
		/// Констурктор
		/// </summary>
		public BaseShifts()
		{
			// 21 - Максимально количество смен (3 смены * 7 дней), для того чтобы сразу выделить оперативную память
			Shifts = new Dictionary<ShiftKey, BaseShiftData>(21);
		}
		/// <summary>
		/// Получение первой схемы для графика
		/// </summary>
		/// <returns>Идентификатор схемы или SqlStmt.NullInt при неудаче</returns>
		public int GetScheduleGroup()
		{
			// Returns an int rather than SqlInt32; SqlStmt.NullInt marks both "no group" and "read
			// error".
			SqlStmt SqlStmt1 = null;
			int Result = SqlStmt.NullInt;

			try
			{
				SqlStmt1 = new SqlStmt(AGS.SqlConn);
				SqlStmt1.InitQuery();

				SqlStmt1.Append("SELECT TOP(1) idScheduleGroup FROM ScheduleGroups ");
				// The schedule type is formatted into the SQL as a number, not passed as a
				// parameter; only the first matching group is used.
				SqlStmt1.AppendFormat(" WHERE scheduleType = {0}", (Int16)DataTypes.ScheduleTypes.ScheduleWork);

				SqlStmt1.PrepareQueryAndBeginTransaction();
				SqlStmt1.Execute();

				if (SqlStmt1.Read())
					Result = SqlStmt1.GetSqlInt32(0).Value;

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
				return SqlStmt.NullInt;
			}
			finally
			{
				if (SqlStmt1 != null) SqlStmt1.Close();
			}
			return Result;
		}

		/// <summary>
		/// Проверка, корректна ли дата?. В применение новых графиков
		/// </summary>
		/// <returns>Верна ли дата?</returns>
		public bool IsStartDateCorrect(DateTime date, int entity, Int16 eType)
		{
			SqlStmt SqlStmt1 = null;
			bool Result = false;

			try
			{
				SqlStmt1 = new SqlStmt(AGS.SqlConn);
				SqlStmt1.InitQuery();

				SqlStmt1.Append("SELECT COUNT(a.idSchedule) FROM ScheduleData a ");
				SqlStmt1.Append("JOIN RelEntityScheduleData b ON a.idSchedule = b.idSchedule ");
				// Entity id and type are written into the query text as integers, while the date
				// is passed as a parameter.
				SqlStmt1.AppendFormat(" WHERE b.idScheduleEntity = {0}", entity);
				SqlStmt1.AppendFormat("   AND b.entityType = {0}", eType);
				// Any existing schedule starting on or after the date makes the date invalid, so a
				// new schedule can only begin after all existing ones for this entity.
				SqlStmt1.Append("         AND a.startDate >= @startDate");
				SqlStmt1.AddParameter("@startDate", SqlDbType.DateTime, date);

				SqlStmt1.PrepareQueryAndBeginTransaction();
				SqlStmt1.Execute();

				// True only when no such schedule exists; a read error also returns false.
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
				return false;
			}
			finally
			{
				if (SqlStmt1 != null) SqlStmt1.Close();
			}
			return Result;
		}

		/// <summary>
		/// Удаление всего графика
		/// </summary>
		/// <returns>Удачно ли выполнено</returns>
		public bool DeleteShifts()
		{
			SqlStmt SqlStmt1 = null;
			// The group is looked up before the transaction starts; if no work schedule group
			// exists, nothing is deleted and false is returned.
			int idGroup = GetScheduleGroup();

			if (idGroup == SqlStmt.NullInt)
				return false;

			try
			{
				SqlStmt1 = new SqlStmt(AGS.SqlConn);

				SqlStmt1.BeginTransaction();

				SqlStmt1.Query = "EXEC delAllScheduleData @idScheduleGroup, @idScheduleEntity, @entityType, @taskType ";

				SqlStmt1.AddParameter("@idScheduleGroup", SqlDbType.Int, (SqlInt32)idGroup);
				SqlStmt1.AddParameter("@idScheduleEntity", SqlDbType.Int, IdScheduleEntity);
				SqlStmt1.AddParameter("@entityType", SqlDbType.SmallInt, EntityType);
				// Only work-type tasks of the entity in that group are deleted.
				SqlStmt1.AddParameter("@taskType", SqlDbType.SmallInt, (SqlInt16)(Int16)DataTypes.ScheduleTaskType.Shift);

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
			catch (Exception Exception)
			{
				if (SqlStmt1 != null) SqlStmt1.Close();
				Logs.Log(Logs.LogLevel.Error, Exception);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + Exception.Message,
						LC.Localizer["Messages.SqlError"],
						MessageBoxButtons.OK, MessageBoxIconA.Error);
				try
				{
					if (SqlStmt1 != null) SqlStmt1.Rollback();
				}
				catch (Exception Exception2)
				{
					Logs.Log(Logs.LogLevel.Error, Exception2);
				}
				return false;
			}
			return true;
		}
	}
}
