/*
 * Loads per-user report generation statistics for a date range from SQL Server and reshapes them
 * for a table view and a chart. ReadData runs one grouped query into EntryTable, using the dates
 * from the RuraUParamsObj set through Parameters. Recalculate then copies those rows into
 * ResultTable, dropping two service accounts and giving users with no statistics a count of zero.
 * After that, it mirrors each result row into ChartTable, which RuraUChart binds to.
 */
using System;

using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.LangTools;
using Torlafen.Reports;

using FentaTo.Log;

using Torlafen.CommonComp;

namespace Torlafen.Reports
{
	public class RuraUDataSet : ReportDataSet
	{
        #region Atrybuty

        private RuraUParamsObj mParam;

        #endregion
       
		public RuraUDataSet()
		{
			// ResultTable feeds the table view; ChartTable keeps only the columns the chart needs.
			AddColumn(ResultTable, "UserName",			System.Type.GetType("System.String"));
			AddColumn(ResultTable, "WorkerName",		System.Type.GetType("System.String"));
			AddColumn(ResultTable, "IdDBUser",			System.Type.GetType("System.Int32"));
			AddColumn(ResultTable, "GenCnt",			System.Type.GetType("System.Int32"));
			AddColumn(ResultTable, "AvgGenTime",		System.Type.GetType("System.Int32"));
			AddColumn(ResultTable, "MaxGenTime",		System.Type.GetType("System.Int32"));
			
			
			AddColumn(ChartTable, "UserName",			Type.GetType("System.String"));
			AddColumn(ChartTable, "WorkerName",			Type.GetType("System.String"));
			AddColumn(ChartTable, "GenCnt",				Type.GetType("System.Int32"));
			AddColumn(ChartTable, "AvgGenTime",			Type.GetType("System.Int32"));
		}

		public override IReportParameters Parameters
		{
            get { return mParam; }
            // Stores a copy made by the copy constructor, so later edits to the caller's object do
            // not affect this data set; a value of another type makes the cast throw.
            set { mParam = new RuraUParamsObj((RuraUParamsObj)value); }
		}		

		public override Boolean ReadData()
		{
			SqlStmt	s = null;
			try
			{
				s = new SqlStmt(AGS.SqlConn);
				s.InitQuery();
                s.Append(" SELECT u.userName AS UserName, (RTRIM(p.lastName) +' '+ RTRIM(p.name)) as WorkerName , ");
                // Count(*) also counts the single outer-joined row of a user with no statistics,
                // giving GenCnt 1; Recalculate resets this to 0 when rs.idDBUser is NULL.
                s.Append(" rs.idDBUser, u.idDBUser AS IdDBUser2, Count(*) as GenCnt, AVG(rs.genTime) as AvgGenTime, MAX(rs.genTime) as MaxGenTime ");
                s.Append(" from Users u "); 
                // Keeping the date condition in the ON clause keeps every user in the result, with
                // NULL statistics columns when nothing falls in the range.
                s.Append(" left outer join ReportsStats rs  ON (rs.idDBUser = u.idDBUser AND rs.start BETWEEN @start and @stop) ");
                s.Append(" left outer join Persons p ON (p.idUser = u.idUser) ");
                s.Append(" group by rs.idDBUser, u.idDBUser, u.userName, (RTRIM(p.lastName) +' '+ RTRIM(p.name)) ");
                s.Append(" order by GenCnt desc ");

				s.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
				s.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
				s.PrepareQuery();

				EntryTable.Load(s.Execute(CommandBehavior.Default));
				RowsFetched = EntryTable.Rows.Count;
				s.Close();
			}
			catch(SqlException e)
			{
				if (s != null)
					s.Close();
				Logs.Log(Logs.LogLevel.Error, e);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"]+e.Message,LC.Localizer["Messages.SqlError"],
					MessageBoxButtons.OK,MessageBoxIconA.Error);
				// On an SQL error the message is logged and shown, and false is returned without
				// calling base.ReadData.
				return false;
			}
			finally
			{
				if(s != null) s.Close();
			}

			return base.ReadData();
		}

		public override Boolean Recalculate()
		{
			UseResultTable = true;

			foreach(DataRow r in EntryTable.Rows)
			{
				DataRow	dr = ResultTable.NewRow();
                // A NULL rs.idDBUser means the user had no statistics in the range, so the count
                // is 0 and the id is taken from the Users table.
                if (r["idDBUser"] == DBNull.Value)
                {
                    dr["GenCnt"] = 0;
                    dr["IdDBUser"] = r["IdDBUser2"];
                }
                else
                {
                    dr["GenCnt"] = r["GenCnt"];
                    dr["IdDBUser"] = r["IdDBUser"];
                }
                string userName = (string)r["UserName"];
                // Rows for the accounts serwisadmin and serwis are skipped; the comparison is
                // case-sensitive.
                if (!userName.Equals("serwisadmin") && !userName.Equals("serwis"))
                { 
                    dr["UserName"] = r["UserName"];
				    dr["WorkerName"] = r["WorkerName"];
                    dr["AvgGenTime"] =  r["AvgGenTime"];
                    dr["MaxGenTime"] = r["MaxGenTime"];
				    ResultTable.Rows.Add(dr);
                }
			}

			// ChartTable receives the same rows in the same order as ResultTable, which follows
			// the query's GenCnt descending order.
			foreach (DataRow rDr in ResultTable.Rows)
			{
				DataRow	dr = ChartTable.NewRow();
				dr["UserName"]   = rDr["UserName"];
				dr["WorkerName"] = rDr["WorkerName"];
				dr["GenCnt"]	 = rDr["GenCnt"];
				dr["AvgGenTime"] = rDr["AvgGenTime"];
				ChartTable.Rows.Add(dr);
			}

			// RowsFetched now counts the filtered result rows rather than the raw rows read by
			// ReadData.
			RowsFetched = ResultTable.Rows.Count;
			return true;
		}
    }
}
