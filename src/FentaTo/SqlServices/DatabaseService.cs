/*
 * Lists database names from sys.databases, sorted by name, through a factory connection switched
 * to master.
 */
using System.Collections.Generic;
using System.Data;

namespace FentaTo.SqlServices
{
	public class DatabaseService : IDatabaseService
	{
		private readonly ISqlConnectionFactory ConnectionFactory;

		public DatabaseService(ISqlConnectionFactory connectionFactory)
		{
			this.ConnectionFactory = connectionFactory;
		}

		public IEnumerable<string> GetDatabases(string nameFilter)
		{
			using (IDbConnection connection = ConnectionFactory.GetConnection("master"))
			using (IDbCommand cmd = connection.CreateCommand())
			{
				// A null or empty filter lists every database. Otherwise nameFilter is passed as a
				// parameter to LIKE, so the caller supplies any wildcards: Sales% matches names
				// that start with Sales.
				if (string.IsNullOrEmpty(nameFilter))
					cmd.CommandText = "select name from sys.databases order by name";
				else
				{
					cmd.CommandText = "select name from sys.databases where name like @nameFilter order by name";
					IDbDataParameter filterParam = cmd.CreateParameter();
					filterParam.ParameterName = "@nameFilter";
					filterParam.Value = nameFilter;
					cmd.Parameters.Add(filterParam);
				}

				using (IDataReader reader = cmd.ExecuteReader())
				{
					// All rows are read into a list before the reader and connection are disposed,
					// so the result needs no open connection.
					List<string> dbNames = new List<string>();
					while (reader.Read())
					{
						dbNames.Add(reader.GetString(0));
					}
					return dbNames;
				}
			}
		}
	}
}
