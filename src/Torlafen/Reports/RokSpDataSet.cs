using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.Plugins;
using Torlafen.LangTools;
using Torlafen.DataTypes;

using DevComponents.DotNetBar;

using FentaTo.Log;


namespace Torlafen.Reports
{
	/// <summary>
	/// Summary description for RokSpDataSet.
	/// </summary>
	public class RokSpDataSet : ReportDataSet
	{
		private RokSpParamsObj mParam = null;

		public RokSpDataSet(): base()
		{
			AddColumn( ResultTable, "ResidenceTime",	Type.GetType("System.Int32") );
			AddColumn( ResultTable, "InAreaTime",		Type.GetType("System.DateTime") );
			AddColumn( ResultTable, "ExitAreaTime",		Type.GetType("System.DateTime") );
			AddColumn( ResultTable, "idArea",			Type.GetType("System.Int32") );
			AddColumn( ResultTable, "idMeasureObject",	Type.GetType("System.Int32") );
			AddColumn( ResultTable, "StayTime",			Type.GetType("System.Int32") );
			AddColumn( ResultTable, "StayCnt",			Type.GetType("System.Int32") );

			AddColumn( ResultTable, "AreaName",			Type.GetType("System.String") );

			AddColumn( ResultTable, "InAreaTimeLocal",	Type.GetType("System.DateTime") );
			AddColumn( ResultTable, "ExitAreaTimeLocal", Type.GetType("System.DateTime") );

			AddColumn( ResultTable, "Distance",	Type.GetType("System.Double") );
		}

		public override IReportParameters Parameters
		{
			get { return mParam; }
			set
			{
				// The value must be a RokSpParamsObj, otherwise the cast throws. A new object
				// built from it is stored.
				mParam = new RokSpParamsObj((RokSpParamsObj)value);
			}
		}

		/// <summary>
		/// Создает список на основе только id
		/// </summary>
		/// <param name="list1">id</param>
		/// <returns>созданный список</returns>
		private List<AreaObj> GetList(List<int> list1)
		{
			List<AreaObj> res = new List<AreaObj>();
			AreaCache cache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.Areas, FentaTo.CacheRefreshType.OnDemand) as AreaCache;

			if(cache == null)	return res;

			foreach (int id in list1)
			{
				AreaObj item = cache.GetItem(id);
				if(item != null) res.Add(item);
			}

			return res;
		}

		public override bool ReadData()
		{
			// This is a copy, so removing visited ids below leaves mParam.Areas untouched.
			List<int> list1 = new List<int>(mParam.Areas);

			SqlStmt stmt = null;
			RowsFetched = -1;

			SqlConnection sqlConn = AGS.SqlConn;
			try
			{
				DataTable idsTable = AutoRepParams.CreateDataTable(list1);
				SqlCommand cmd = sqlConn.CreateCommand();
				cmd.CommandType = CommandType.Text;
				cmd.CommandText = " SELECT ResidenceTime,InAreaTime,ExitAreaTime,idArea,idMeasureObject,StayTime,StayCnt,AreaName,Distance FROM AreasVisitsRep( @start, @stop, @idMO, @aggType, @ids) ";
				cmd.Parameters.Add("@start", SqlDbType.DateTime).Value	= mParam.DateStart;
				cmd.Parameters.Add("@stop", SqlDbType.DateTime).Value	= mParam.DateStop;
				cmd.Parameters.Add("@idMO", SqlDbType.Int).Value		= mParam.MOID;
				cmd.Parameters.Add("@aggType", SqlDbType.Int).Value	= (int)EAggregateValues.StayArea;
				// The area ids travel as a table-valued parameter of type dbo.IdsType.
				SqlParameter param=cmd.Parameters.AddWithValue("@ids", idsTable);
				param.SqlDbType=SqlDbType.Structured;
				param.TypeName="dbo.IdsType";
				SqlDataReader rdr = null;
				EntryTable.Load(rdr = cmd.ExecuteReader());
				if(rdr!=null)rdr.Close();

				//Отрезки привязанные ко входу в зону, выходу и стоянке вписываем  в ResultTable
				//взяв из событий
				stmt = new SqlStmt(AGS.SqlConn);
				// The statement is prepared once and reused for every row. Only the time window
				// changes, because the vehicle id is fixed.
				stmt.InitQuery();
				//Запрашиваем события типа стоянка попадающие в заданный промежуток
				stmt.Append(" SELECT ei.start, ei.stop");
				stmt.Append("   FROM Events ei ");
				stmt.Append("   JOIN EventConditions eic ON ei.idEventCOndition = eic.idEventCondition  ");
				// This is an overlap test, so events that only partly fall inside the window are
				// still returned.
				stmt.Append("  WHERE ei.start <= @stop ");
				stmt.Append("    AND ei.stop >= @start ");
				stmt.AppendFormat("AND eic.idAggregateValue = {0} ", (int)EAggregateValues.Stay);
				stmt.Append("    AND ei.idMeasureObject = @idMeasureObject ");
				stmt.Append("  ORDER BY ei.start ");

				stmt.AddParameter("@start", System.Data.SqlDbType.DateTime);
				stmt.AddParameter("@stop", System.Data.SqlDbType.DateTime);
				stmt.AddParameter("@idMeasureObject", System.Data.SqlDbType.Int, mParam.MOID);
				stmt.PrepareQuery();

				for(int i = 0; i < EntryTable.Rows.Count; i++)
				{
					//Перетаскиваем данные из Entry в результирующую таблицу
					DataRow row = EntryTable.Rows[i];
					DateTime prevEvntStart = DateTime.MinValue;

					DataRow result= ResultTable.NewRow();
					result["ResidenceTime"]	= row["ResidenceTime"];
					result["InAreaTime"]	= row["InAreaTime"];
					result["ExitAreaTime"]	= row["ExitAreaTime"];
					result["idArea"]		= row["idArea"];
					result["idMeasureObject"] = row["idMeasureObject"];
					result["StayTime"]		= row["StayTime"];
					result["StayCnt"]		= row["StayCnt"];
					result["AreaName"]		= row["AreaName"];
					result["Distance"]      = row["Distance"];

					int areaId = (int)row["idArea"];
					// Whatever is left in list1 after the loop is the set of unvisited areas. A
					// repeat visit to the same area finds the id already gone, and Remove then
					// does nothing.
					list1.Remove(areaId);


					//Запрашиваем события типа  стоянка
					stmt.SetValue(0, result["InAreaTime"]);
					stmt.SetValue(1, result["ExitAreaTime"]);
					stmt.Execute();

					while(stmt.Read())
					{
						DateTime evntStartTime = stmt.GetDateTime(0);
						DateTime evntStopTime = stmt.GetDateTime(1);

						// если это первый проход
						// или следующий
						// обновляем счетчики времени и количества stay
						if(prevEvntStart == DateTime.MinValue)
						{	// так как данные с сервера за период, когда объект зашел и вышел из зоны
							// то проводим проверку: полного совпадения конечно не будет,
							// но возможно (!) есть похожие случаи
							if(evntStartTime > (DateTime)row["InAreaTime"])
							{
								// не "похоже" - надо посчитать интервал
								result["StayTime"] = (int)result["StayTime"] + (int)(evntStartTime - (DateTime)result["InAreaTime"]).TotalSeconds;
								result["StayCnt"] = (int)result["StayCnt"] + 1;
							}
						}
						else
						{
							// StayTime adds up the gaps around the Stay events: from entry to the
							// first event, between one event's stop and the next event's start,
							// and from the last stop to exit. Each gap adds one to StayCnt.
							// Example: in area 10:00–11:00, events 10:10–10:20 and 10:40–10:50
							// give 600+1200+600 = 2400 s and 3 more stays, added to the server's
							// values.
							result["StayTime"] = (int)result["StayTime"] + (int)(evntStartTime - prevEvntStart).TotalSeconds;
							result["StayCnt"] = (int)result["StayCnt"] + 1;
						}

						// This holds the previous event's stop time, not its start.
						// DateTime.MinValue means no event has been read yet for this row.
						prevEvntStart = evntStopTime;
					}

					// пост обработка - если мы встретили в конце события stay, то учесть и их
					if(prevEvntStart != DateTime.MinValue)
					{	// так как данные с сервера за период, когда объект зашел и вышел из зоны
						// то проводим проверку: полного совпадения конечно не будет,
						// но возможно (!) есть похожие случаи
						if(prevEvntStart < (DateTime)result["ExitAreaTime"])
						{
							// не "похоже" - надо посчитать интервал
							result["StayTime"] = (int)result["StayTime"] +
								(int)((DateTime)result["ExitAreaTime"] - prevEvntStart).TotalSeconds;
							result["StayCnt"] = (int)result["StayCnt"] + 1;
						}
					}
					else
					{
						// With no overlapping Stay event, the server values are replaced, not
						// added to: the whole time in the area counts as one stay.
						result["StayTime"] = (int)((DateTime)result["ExitAreaTime"] - (DateTime)result["InAreaTime"]).TotalSeconds;
							result["StayCnt"] = 1;
					}


					// The reader must be closed before the statement executes again for the next
					// row.
					stmt.CloseReader();

					// Отображать ли посещенные зоны
					int stayTime = 0;
					if(!DBNull.Value.Equals(result["StayTime"]))
						stayTime = (int)result["StayTime"];

					DateTime timeLocal = DateTime.MinValue;
					if(!DBNull.Value.Equals(result["ExitAreaTime"]))
					{
						timeLocal = (DateTime)result["ExitAreaTime"];
						// ToLocalTime treats a value of unspecified kind as UTC.
						result["ExitAreaTimeLocal"] = timeLocal.ToLocalTime();
					}
					if(!DBNull.Value.Equals(result["InAreaTime"]))
					{
						timeLocal = (DateTime)result["InAreaTime"];
						result["InAreaTimeLocal"] = timeLocal.ToLocalTime();
					}

					// Rows with zero stay time appear only when ShowNotVisited is set. All other
					// rows appear only when ShowVisited is set.
					if(stayTime == 0)
					{
						if(mParam.ShowNotVisited)
							ResultTable.Rows.Add(result);
					}
					else if(mParam.ShowVisited)
						ResultTable.Rows.Add(result);
				}	// for  i

				// Отображать ли непосещенные зоны:
				// в ResultTable вписываем 
				// полигоны которые не попали в список посещенных
				if(mParam.ShowNotVisited)
				{
					// Ids missing from the area cache are dropped, and if there is no cache no
					// rows are added.
					List<AreaObj> notVisited = GetList(list1);
					foreach (AreaObj item in notVisited)
					{
						DataRow result = ResultTable.NewRow();
						result["ResidenceTime"]		= 0;
						result["StayTime"]			= 0;
						result["StayCnt"]			= 0;
						result["idArea"]			= item.Index;
						result["idMeasureObject"]   = mParam.MOID;
						result["AreaName"]			= item.Name;

						ResultTable.Rows.Add(result);
					}
				}
			
				// RowsFetched stays -1 unless reading finishes without a SqlException.
				RowsFetched = ResultTable.Rows.Count;
			}
			catch(SqlException ex)
			{
				if(stmt!=null) stmt.Close();

				Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, 
					LC.Localizer["Messages.SqlError"], 
					MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return false;
			}
			finally
			{
				if(stmt!=null) stmt.Close();
			}

			// The base class is called only on success; a SQL error returns false before reaching
			// it.
			return base.ReadData();
		}

		public override bool Recalculate()
		{
			// Всегда используется готовая таблица
			UseResultTable = true;
			return true;
		}

		private string GetAreasLst()
		{
			StringBuilder sb = new StringBuilder(10000);
			int cnt = mParam.Areas.Count;
			for (int i = 0; i < cnt; i++)
			{
				sb.AppendFormat("{0},", mParam.Areas[i]);
			}
			// At least one area is expected. "3,7," becomes "3,7", but with no areas Remove gets
			// -1 and throws.
			sb.Remove(sb.Length-1, 1);
			return sb.ToString();
		}
	}
}
