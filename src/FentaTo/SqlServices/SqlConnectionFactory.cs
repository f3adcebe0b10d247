/*
 * Holds one connection string, either built from a config object or taken as given, and hands out
 * SqlConnections that are already open; callers own each connection and dispose it.
 */
using System.Data;
using System.Data.SqlClient;

namespace FentaTo.SqlServices
{
	public class SqlConnectionFactory : ISqlConnectionFactory
	{
		private readonly string ConnectionString;

		public SqlConnectionFactory(ISqlConnectionConfig cfg)
		{
			this.ConnectionString = CreateConnectionString(cfg);
		}

		public SqlConnectionFactory(string connectionString)
		{
			this.ConnectionString = connectionString;
		}

		/// <summary>
		/// Always requests encryption with certificate validation. Login and password are set only
		/// when WindowsAuthentication is off, and an empty DatabaseName leaves the server's default
		/// database.
		/// </summary>
		private string CreateConnectionString(ISqlConnectionConfig cfg)
		{
			SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
			builder.Encrypt = true;
			builder.TrustServerCertificate = false;
			builder.DataSource = cfg.ServerAddress;
			if (!string.IsNullOrEmpty(cfg.DatabaseName))
				builder.InitialCatalog = cfg.DatabaseName;
			if (!cfg.WindowsAuthentication)
			{
				builder.UserID = cfg.Login;
				builder.Password = cfg.Password;
			}
			builder.IntegratedSecurity = cfg.WindowsAuthentication;
			return builder.ConnectionString;
		}

		public IDbConnection GetConnection()
		{
			SqlConnection connection = new SqlConnection(ConnectionString);
			connection.Open();
			return connection;
		}

		/// <summary>
		/// Opens with whatever catalog the string names, then switches to databaseName.
		/// </summary>
		public IDbConnection GetConnection(string databaseName)
		{
			IDbConnection connection = GetConnection();
			connection.ChangeDatabase(databaseName);
			return connection;
		}
	}
}
