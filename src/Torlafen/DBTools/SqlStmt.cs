using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Text;
using Torlafen.Kernel;
using System.Linq;
using FentaTo.Log;

namespace Torlafen.DBTools {
	/// <summary>
	/// Generic functions of the Database Kernel
	/// </summary>
	public class SqlStmt : IDisposable {
		/// <summary>
		/// A sentinel callers use for "no value" in int fields. -1 must therefore never be a valid
		/// id.
		/// </summary>
		public static readonly int NullInt = -1;
		/// <summary>
		/// These lengths are the sizes to pass to AddParameter for string columns of the matching
		/// width.
		/// </summary>
		public static readonly int ShortStringLen      = 10;   // max 10 chars
        public static readonly int ShortNameLen        = 20;   // max 20 chars
		public static readonly int CommonNameLen       = 30;   // max 30 chars
        public static readonly int LongNameLen         = 50;   // max 50 chars
        public static readonly int InfoTextLen         = 512;  // max 512 chars
        public static readonly int VeryLongNameLen     = 150;  // max 150 chars
        public static readonly int SymbolLen           = 15;   // max 15 chars
        public static readonly int XmlLen              = 1024; // max XML len is 1024
        public static readonly int XmlLongLen          = 2048; // max XML len is 2048

        private SqlTransaction mTranssact;

        private SqlDataReader mReader;
		private SqlCommand mCommand;
		private StringBuilder mStmt;
		private SqlConnection mConn;
		private bool mQueryFormBuilder;
		private bool mTransactionOpen;
		private bool disposed = false;

		public SqlStmt(SqlConnection conn)
			: this(conn, 120) {
		}

		/// <summary>
		/// Constructor of the database utilities
		/// In case timeout is 0 no timeout will be used
		/// So query will be executed (with no timeout).
		/// Default timeout is 120s
		/// </summary>
		/// <param name="conn"></param>
		public SqlStmt(SqlConnection conn, int timeout) {
			// The timeout is in seconds. 0 removes the limit.
			mConn = conn;
			mCommand = conn.CreateCommand();
			mCommand.CommandTimeout = timeout;
        }

        /// <summary>
        /// This rolls back an open transaction, returns the connection to the pool only once and
        /// sets disposed, so the object cannot run further commands.
        /// </summary>
        public void Dispose() {
            if (mConn != null && !disposed) {
                if (mReader != null && !mReader.IsClosed) mReader.Close();
                if (mTransactionOpen && mTranssact != null) {
                    mTranssact.Rollback();
                    mTransactionOpen = false;
                }
                AGS.SqlConnMgr.Unlock(mConn);
                disposed = true;
            }
        }

		public string Query {
			get { return mCommand.CommandText; }

			// Setting Query directly turns off the builder, so a later PrepareQuery keeps this
			// text instead of overwriting it with mStmt.
			set {
				mCommand.CommandText = value;
				mQueryFormBuilder = false;
			}
		}

		/// <summary>
		/// Indicates or specifies how the CommandText property is interpreted.
		/// Possible values are:
		/// Text - SQL text command, default int the constructor
		/// StoredProcedure - The name of a stored procedure.
		/// TableDirect - The name of a table.
		/// </summary>
		public CommandType CommandType {
			get { return mCommand.CommandType; }

			set { mCommand.CommandType = value; }
		}

		/// <summary>
		/// Gets or sets the wait time before terminating
		/// the attempt to execute a command and generating an error.
		/// In case value is 0 no timeout will be used.
		/// </summary>
		public int CommandTimeout {
			get { return mCommand.CommandTimeout; }

			set { mCommand.CommandTimeout = value; }
		}

		public void BeginTransaction() {
			// The command must be bound to the transaction as well. SqlClient rejects commands on
			// a connection with a pending transaction when the command's Transaction does not
			// match it.
			if (disposed) throw new Exception("SqlSmt object already disposed... You need to create another one...");
			mTranssact = mConn.BeginTransaction();
			mCommand.Transaction = mTranssact;
			mTransactionOpen = true;
		}

		/// <summary>
		/// The transaction is started before Prepare, so the prepare step is already bound to the
		/// transaction.
		/// </summary>
		public void PrepareQueryAndBeginTransaction() {
			BeginTransaction();
			PrepareQuery();
		}
        
		/// <summary>
		/// Prepers the SQL statemen which will be executed through
		/// the SQL server. This function ivokes .Net Prepare function
		/// prepareing all the parameters in the SQL statement. 
		/// </summary>
		/// <returns>SqlStmt object</returns>
		public SqlStmt PrepareQuery() {
			if (disposed) throw new Exception("SqlSmt object already disposed... You have to create another one...");
			// Text built with InitQuery and Append is copied into the command only here. Executing
			// without PrepareQuery runs whatever CommandText was before.
			if (mQueryFormBuilder) {
				mCommand.CommandText = mStmt.ToString();				
			}
			mCommand.Prepare();
			return this;
		}

		/// <summary>
		/// Executes the prepered statment through the SQL client
		/// </summary>
		public SqlDataReader Execute() {
			if (disposed) throw new Exception("SqlSmt object already disposed... You have to create another one...");
			mReader = mCommand.ExecuteReader();
			return mReader;
		}

		public SqlDataReader Execute(CommandBehavior cb) {
			if (disposed) throw new Exception("SqlSmt object already disposed... You have to create another one...");
			mReader = mCommand.ExecuteReader(cb);
			return mReader;
		}

		public int ExecuteNonQuery() {
			if (disposed) throw new Exception("SqlSmt object already disposed... You have to create another one...");
			return mCommand.ExecuteNonQuery();
		}

		public object ExecuteScalar() {
			if (disposed) throw new Exception("SqlSmt object already disposed... You have to create another one...");
			return mCommand.ExecuteScalar();
		}

		public void Close() {
			if (disposed)
				return;

			if (mReader != null)
				mReader.Close();

			// While a transaction is open, Close only closes the reader and keeps the connection
			// locked and the object usable. Commit or Rollback must end it.
			if(!mTransactionOpen){
                AGS.SqlConnMgr.Unlock(mConn);
				disposed = true;
			}
		}

		/// <summary>
		/// This function should be called when using transactions.
		/// Automaticly closes transaction and closes command.
		/// </summary>
		public void Commit() {
			if (disposed)
				return;
			// Calling Commit or Rollback without a prior BeginTransaction fails here because
			// mTranssact is null. After either call, every method that checks disposed throws.
			mTranssact.Commit();
            AGS.SqlConnMgr.Unlock(mConn);
			mTransactionOpen = false;
			disposed = true;
		}

		/// <summary>
		/// This function should be called when using transactions.
		/// Automaticly closes transaction and closes command.
		/// </summary>
		public void Rollback() {
			if (disposed)
				return;
			if (mTranssact.Connection != null)
				mTranssact.Rollback();
            AGS.SqlConnMgr.Unlock(mConn);
			mTransactionOpen = false;
			disposed = true;
		}


		/// <summary>
		/// Reads data from the SQL table
		/// Returns true if there is a next row, otherwise false.
		/// </summary>
		/// <returns></returns>
		public bool Read() {
			if (disposed) throw new Exception("SqlSmt object already disposed... You have to create another one...");
			return mReader.Read();
		}

		/// <summary>
		/// Resets SqlCommand associated with SqlSmt object.
		/// Sets the CommandType to Text, CommadText to empty string AND
		/// clears all the parameters. This method is useful when you use
		/// one SqlSmt throw the whole session which happens often with WebSites.
		/// </summary>
		public void Reset() {
			if (disposed) throw new Exception("SqlSmt object already disposed... You have to create another one...");
			mCommand.CommandType = CommandType.Text;
			mCommand.CommandText = "";
			mCommand.Parameters.Clear();
			// Reset leaves any open transaction and the connection lock untouched. It only makes
			// the command reusable.
			if (mReader != null && !mReader.IsClosed) mReader.Close();
		}

		/// <summary>
		/// Closes SqlDataReaderd assocaited with SqlSmt object
		/// </summary>
		public void CloseReader() {
			if (disposed) throw new Exception("SqlSmt object already disposed... You have to create another one...");
			if (mReader != null && !mReader.IsClosed) mReader.Close();
		}

		/// <summary>
		/// Utilities which have to be used to construct SQL statment
		/// like stored procedure.
		/// </summary>
		public SqlStmt InitQuery() {
			if (disposed) throw new Exception("SqlSmt object already disposed... You have to create another one...");
			// Each InitQuery starts a new empty statement. Append and AppendFormat before
			// InitQuery fail because mStmt is null.
			mStmt = new StringBuilder();
			mQueryFormBuilder = true;
			return this;
		}
		public SqlStmt Append(string stmt) {
			if (disposed) throw new Exception("SqlSmt object already disposed... You have to create another one...");
			mStmt.Append(stmt);
			return this;
		}

		public SqlStmt AppendFormat(string format, params object[] args) {
			if (disposed) throw new Exception("SqlSmt object already disposed... You have to create another one...");
			mStmt.AppendFormat(format, args);
			return this;
		}

		/// <summary>
		/// Clears the parameter list
		/// </summary>
		public void ClearParams() {
			mCommand.Parameters.Clear();
		}

		/// <summary>
		/// Function to add input parameters to the list.
		/// All the parameters from the list have to be added
		/// before and in the same order as they are specified in the
		/// stored procedure
		/// </summary>
		/// <param name="name">parameters name</param>
		/// <param name="type">Data Type of the parameter</param>
		/// <returns>return the instance for chaining</returns>
		public SqlStmt AddParameter(string name, SqlDbType type) {
			mCommand.Parameters.Add(name, type);
			return this;
		}

		public SqlStmt AddParameter(string name, SqlDbType type, int size) {
			// Callers give a length for text, binary and XML types, and an int value (an id, a flag) for the others.
			switch (type) {
				case SqlDbType.Char: case SqlDbType.NChar: case SqlDbType.VarChar: case SqlDbType.NVarChar: case SqlDbType.Text:
				case SqlDbType.NText: case SqlDbType.Binary: case SqlDbType.VarBinary: case SqlDbType.Image: case SqlDbType.Xml:
					mCommand.Parameters.Add(name, type, size); break;
				default: mCommand.Parameters.Add(name, type).Value = size; break;
			}
			return this;
		}

		/// <summary>
		/// Function to add output type parameters to the list.
		/// All the parameters from the list have to be added
		/// before and in the same order as they are specified in the
		/// stored procedure
		/// </summary>
		/// <param name="name">parameters name</param>
		/// <param name="type">Data Type of the parameter</param>
		/// <returns>return the instance for chaining</returns>
		public SqlStmt AddParameter(string name, SqlDbType type, ParameterDirection dir) {
			mCommand.Parameters.Add(name, type).Direction = dir;
			return this;
		}
		/// <summary>
		/// Function to add output type parameters to the list.
		/// All the parameters from the list have to be added
		/// before and in the same order as they are specified in the
		/// stored procedure
		/// </summary>
		/// <param name="name">parameters name</param>
		/// <param name="type">Data Type of the parameter</param>
		/// <returns>return the instance for chaining</returns>
		public SqlStmt AddParameter(string name, SqlDbType type, int size, ParameterDirection dir) {
			mCommand.Parameters.Add(name, type, size).Direction = dir;
			return this;
		}

		/// <summary>
		/// Function to add input parameters to the list.
		/// All the parameters from the list have to be added
		/// before and in the same order as they are specified in the
		/// stored procedure
		/// </summary>
		/// <param name="name">parameters name</param>
		/// <param name="type">Data Type of the parameter</param>
		/// <param name="value">Value of the parameter</param>
		/// <returns>return the instance for chaining</returns>
		public SqlStmt AddParameter(string name, SqlDbType type, object value) {
			// A SqlDateTime goes on as the DateTime (or DBNull) that every date type takes.
			if (value is SqlDateTime)
				value = ((SqlDateTime)value).IsNull ? DBNull.Value : (object)((SqlDateTime)value).Value;
			mCommand.Parameters.Add(name, type).Value = value;
			return this;
		}

		/// <summary>
		/// Function to add input parameters to the list.
		/// All the parameters from the list have to be added
		/// before and in the same order as they are specified in the
		/// stored procedure
		/// </summary>
		/// <param name="name">parameters name</param>
		/// <param name="type">Data Type of the parameter</param>
		/// <param name="value">Value of the parameter</param>
		/// <returns>return the instance for chaining</returns>
		public SqlStmt AddParameter(string name, SqlDbType type, byte prec, byte scale, object value) {
			SqlParameter sp = mCommand.Parameters.Add(name, type);
			sp.Value = value;
			sp.Precision = prec;
			sp.Scale = scale;
			return this;
		}
		/// <summary>
		/// Function to add input parameters to the list.
		/// All the parameters from the list have to be added
		/// before and in the same order as they are specified in the
		/// stored procedure
		/// </summary>
		/// <param name="name">parameters name</param>
		/// <param name="type">Data Type of the parameter</param>
		/// <param name="value">Value of the parameter</param>
		/// <returns>return the instance for chaining</returns>
		public SqlStmt AddParameter(string name, SqlDbType type, int size, object value) {
			mCommand.Parameters.Add(name, type, size).Value = value;
			return this;
		}

		public SqlStmt AddParameterWithValue(string name, SqlDbType type, string typeName, object value) {
			// AddWithValue infers a type from value. That type is then overwritten with the
			// explicit one, and TypeName names the server type, as needed for table-valued
			// parameters.
			var sp = mCommand.Parameters.AddWithValue(name, value);
			sp.SqlDbType = type;
			sp.TypeName = typeName;
			return this;
		}

		public SqlStmt SetValue(string paramName, object value) {
			// An unknown name or index throws from the parameter collection instead of adding a
			// parameter.
			mCommand.Parameters[paramName].Value = value;
			return this;
		}

		public SqlStmt SetValue(int index, object value) {
			mCommand.Parameters[index].Value = value;
			return this;
		}

		public object GetValue(string paramName) {
			return mCommand.Parameters[paramName].Value;
		}

		public object GetValue(int index) {
			return mCommand.Parameters[index].Value;
		}


		public bool IsNull(int column) {
			return mReader.IsDBNull(column);
		}
		// ---- Reader -----
		public byte GetInt8(int column, byte def) {
			// A direct cast unboxes, so the column's CLR type must match exactly. For example, a
			// bigint column read with GetInt32 throws InvalidCastException instead of converting.
			return mReader.IsDBNull(column) ? def : (byte)mReader[column];
		}

		public Int16 GetInt16(int column, Int16 def) {
			return mReader.IsDBNull(column) ? def : (Int16)mReader[column];
		}

		public int GetInt32(int column, int def) {
			return mReader.IsDBNull(column) ? def : (int)mReader[column];
		}

		public Int64 GetInt64(int column, Int64 def) {
			return mReader.IsDBNull(column) ? def : (Int64)mReader[column];
		}


		/// <summary>
		/// Returns value of the column as Float, or the default
		///   if the field has NULL value
		/// </summary>
		/// <param name="column"></param>
		/// <returns></returns>
		public float GetFloat(int column, float def) {
			// The value goes through its text form, so any column whose ToString parses as a
			// number works, including decimal and int columns. The parse uses the current culture.
			return mReader.IsDBNull(column) ? def : float.Parse(mReader[column].ToString());
		}
		/// <summary>
		/// Returns value of the column as Double, or the default
		///   if the field has NULL value
		/// </summary>
		/// <param name="column"></param>
		/// <returns></returns>
		public double GetDouble(int column, double def) {
			return mReader.IsDBNull(column) ? def : double.Parse(mReader[column].ToString());
		}
		/// <summary>
		/// Returns value of the column as Boolean, or the default
		///   if the field has NULL value
		/// </summary>
		/// <param name="column"></param>
		/// <returns></returns>
		public bool GetBoolean(int column, bool def) {
			return mReader.IsDBNull(column) ? def : (bool)mReader[column];
		}
		/// <summary>
		/// Returns value of the column as String, or the default
		///   if the field has NULL value
		/// </summary>
		/// <param name="column"></param>
		/// <returns></returns>
		public string GetString(int column, string def) {
			return mReader.IsDBNull(column) ? def : mReader[column].ToString();
		}
		/// <summary>
		/// Returns value of the column as DateTime, or the default
		///   if the field has NULL value
		/// </summary>
		/// <param name="column"></param>
		/// <returns></returns>
		public DateTime GetDateTime(int column, DateTime def) {
			return mReader.IsDBNull(column) ? def : (DateTime)mReader[column];
		}
		public byte[] GetBinary(int column, byte[] def) {
			return mReader.IsDBNull(column) ? def : (byte[])mReader[column];
		}

		public string GetXmlString(int column, string def) {
			// XML columns are read as SqlXml, because the plain indexer would not give the XML
			// text directly.
			return mReader.IsDBNull(column) ? def : mReader.GetSqlXml(column).Value;
		}

		/// <summary>
		/// Returns value of the column as Byte - Error during this function
		///   if there is no such column or fileld has NULL value
		///   or can't convert it to Byte type the ERROR will raised
		/// </summary>
		/// <param name="column"></param>
		/// <returns></returns>
		public byte GetInt8(int column) {
			if (mReader.IsDBNull(column)) throw new SqlNullValueException();
			return (byte)mReader[column];
		}

		/// <summary>
		/// Returns value of the column as Int16 - Error during this function
		///   if there is no such column or fileld has NULL value
		///   or can't convert it to Int16 type the ERROR will raised
		/// </summary>
		/// <param name="column"></param>
		/// <returns></returns>
		public Int16 GetInt16(int column) {
			if (mReader.IsDBNull(column)) throw new SqlNullValueException();
			return (Int16)mReader[column];
		}

		/// <summary>
		/// Returns value of the column as Int32 - Error during this function
		///   if there is no such column or fileld has NULL value
		///   or can't convert it to Int32 type the ERROR will raised
		/// </summary>
		/// <param name="column"></param>
		/// <returns></returns>
		public int GetInt32(int column) {
			if (mReader.IsDBNull(column)) throw new SqlNullValueException();
			return (Int32)mReader[column];
		}

		/// <summary>
		/// Returns value of the column as Int64 - Error during this function
		///   if there is no such column or fileld has NULL value
		///   or can't convert it to Int64 type the ERROR will raised
		/// </summary>
		/// <param name="column"></param>
		/// <returns></returns>
		public Int64 GetInt64(int column) {
			if (mReader.IsDBNull(column)) throw new SqlNullValueException();
			return (Int64)mReader[column];
		}

		/// <summary>
		/// Returns value of the column as Decimal - Error during this function
		///   if there is no such column or fileld has NULL value
		///   or can't convert it to Decimal type the ERROR will raised
		/// </summary>
		/// <param name="column"></param>
		/// <returns></returns>
		public Decimal GetDecimal(int column) {
			if (mReader.IsDBNull(column)) throw new SqlNullValueException();
			// GetDecimal on the reader requires a decimal or numeric column and does not convert
			// other types.
			return mReader.GetDecimal(column);
		}
		/// <summary>
		/// Returns value of the column as Float - Error during this function
		///   if there is no such column or fileld has NULL value
		///   or can't convert it to Float type the ERROR will raised
		/// </summary>
		/// <param name="column"></param>
		/// <returns></returns>
		public float GetFloat(int column) {
			if (mReader.IsDBNull(column)) throw new SqlNullValueException();
			return float.Parse(mReader[column].ToString());
		}
		/// <summary>
		/// Returns value of the column as Double - Error during this function
		///   if there is no such column or fileld has NULL value
		///   or can't convert it to Double type the ERROR will raised
		/// </summary>
		/// <param name="column"></param>
		/// <returns></returns>
		public double GetDouble(int column) {
			if (mReader.IsDBNull(column)) throw new SqlNullValueException();
			return double.Parse(mReader[column].ToString());
		}
		/// <summary>
		/// Returns value of the column as Boolean - Error during this function
		///   if there is no such column or fileld has NULL value
		///   or can't convert it to Boolean type the ERROR will raised
		/// </summary>
		/// <param name="column"></param>
		/// <returns></returns>
		public bool GetBoolean(int column) {
			if (mReader.IsDBNull(column)) throw new SqlNullValueException();
			return (bool)mReader[column];
		}
		/// <summary>
		/// Returns value of the column as String - Error during this function
		///   if there is no such column or fileld has NULL value
		///   the ERROR will raised
		/// </summary>
		/// <param name="column"></param>
		/// <returns></returns>
		public string GetString(int column) {
			if (mReader.IsDBNull(column)) throw new SqlNullValueException();
			return mReader[column].ToString();
		}

		/// <summary>
		/// Returns value of the column as DateTime - Error during this function
		///   if there is no such column or fileld has NULL value
		///   or can't convert it to DateTime type the ERROR will raised
		/// </summary>
		/// <param name="column"></param>
		/// <returns></returns>
		public DateTime GetDateTime(int column) {
			if (mReader.IsDBNull(column)) throw new SqlNullValueException();
			return (DateTime)mReader[column];
		}
		/// <summary>
		/// Returns value of the column as byte array
		/// </summary>
		/// <param name="column"></param>
		/// <returns></returns>
		public byte[] GetBinary(int column) {
			if (mReader.IsDBNull(column)) throw new SqlNullValueException();
			return (byte[])mReader[column];
		}

        /// <summary>
        /// These SqlTypes getters do not throw on NULL. They return a value whose IsNull is true,
        /// so they can serve instead of calling IsNull first.
        /// </summary>
        public SqlByte GetSqlByte(int column) {
            return mReader.GetSqlByte(column);
        }
        public SqlInt16 GetSqlInt16(int column) {
            return mReader.GetSqlInt16(column);
        }
        public SqlInt32 GetSqlInt32(int column) {
            return mReader.GetSqlInt32(column);
        }
        public SqlInt64 GetSqlInt64(int column) {
            return mReader.GetSqlInt64(column);
        }
        public SqlDouble GetSqlDouble(int column) {
            return mReader.GetSqlDouble(column);
        }
        public SqlSingle GetSqlSingle(int column) {
            return mReader.GetSqlSingle(column);
        }
        public SqlBoolean GetSqlBoolean(int column) {
            return mReader.GetSqlBoolean(column);
        }
        public SqlString GetSqlString(int column) {
            return mReader.GetSqlString(column);
        }
        public SqlDateTime GetSqlDateTime(int column) {
            return mReader.GetSqlDateTime(column);
        }
    }   // public class SqlStmt



    public class SqlConnectionManager : IDisposable {
        class ConnectionObj {
            public SqlConnection Connection;
            public DateTime CreateTime = DateTime.UtcNow;
            public bool Used;
            public ConnectionObj(SqlConnection conn, bool use) {
                Connection = conn;
                Used = use;
            }
        }
        List<ConnectionObj> mConnections;
        System.Security.SecureString mConnectionString;
        // Monitor lock
        object mLock = new object();
        TimeSpan mConnectionMaxTime = TimeSpan.FromHours(2);
        // ============================================================
        public SqlConnectionManager() {
            mConnections = new List<ConnectionObj>(10);
        }

        // ============================================================
        public int ConnectionCount {
            get { return mConnections.Count; }
        }

        public string ConnectionString {
            // The plain connection string exists only while this getter's result is in use. It is
            // stored encrypted in a SecureString.
            get { return AGS.DecryptString(mConnectionString); }
            set { mConnectionString = AGS.EncryptString(value); }
        }

        /// <summary>
        /// After this, new connections cannot be opened, but pooled connections stay open and can
        /// still be handed out.
        /// </summary>
        public void ClearConnectionString() {
            if (mConnectionString != null)
            {
                mConnectionString.Clear();
                mConnectionString.Dispose();
                mConnectionString = null;
            }
        }
        /// <summary>
        /// Returns a free SQL connection. Function will try
        /// to find free existing connection, or if there are no free
        /// connection it will try to make new connection to the database.
        /// Throws an exception if the connection cannot be made
        /// or the connection limit is reached.
        /// </summary>
        /// <returns>Actually a SQLConnection!</returns>
        public SqlConnection GetConnection() {
            // Only one caller at a time may scan or change the pool, so a connection can never be
            // handed out twice between the Used check and the Used assignment.
            lock (mLock) {
                // first look for the free regular connections
                for (int i = 0; i < mConnections.Count; i++) {
                    // Entries whose connection is no longer open are dropped and i is stepped
                    // back, so the element that slides into slot i is still examined.
                    if (mConnections[i].Connection.State != ConnectionState.Open) {
                        mConnections.RemoveAt(i);
                        i--;
                        continue;
                    }

                    if (!mConnections[i].Used) {
                        // A free connection is reused only if a test query still succeeds and it
                        // is younger than mConnectionMaxTime (two hours). Otherwise it is closed
                        // and removed, and the scan goes on.
                        if (!TestConnection(mConnections[i].Connection) ||
                            (DateTime.UtcNow - mConnections[i].CreateTime) > mConnectionMaxTime) {
                            if (mConnections[i].Connection.State == ConnectionState.Open)
                                mConnections[i].Connection.Close();
                            mConnections.RemoveAt(i);
                            i--;
                            continue;
                        }
                        // The connection is marked Used before it is returned. It becomes free
                        // again only through Unlock, which SqlStmt calls from Close, Commit,
                        // Rollback and Dispose.
                        mConnections[i].Used = true;
                        return mConnections[i].Connection;
                    }
                }

                // When the pool has no free connection and no connection string is set, or it was
                // cleared, the caller gets null instead of an exception.
                if (mConnectionString == null)
                    return null;

                // Remove conection if connections limit is reached
                int connLimit = 8, connIndex = connLimit - 2;

                if (mConnections.Count >= connLimit && connIndex >= 0 && !mConnections[connIndex].Used) {
                    if (mConnections[connIndex].Connection.State == ConnectionState.Open)
                        mConnections[connIndex].Connection.Close();
                    mConnections.RemoveAt(connIndex);
                }

                // A new connection is opened here, inside the lock, so a slow or failing Open
                // blocks every other caller until it returns or throws. An exception from Open
                // leaves the pool unchanged.
                if (mConnections.Count < 10) {
                    var conn = new SqlConnection(AGS.DecryptString(mConnectionString));
                    Logs.Log(Logs.LogLevel.Debug, "\n>>>>>>>AddConnection()\nmConnections.Count:{0}", mConnections.Count);

                    conn.Open();
                    AddConnection(conn);
                    Lock(conn);
                    return conn;
                } else {
                    throw new Exception("SqlConnection limit is reached");
                }
            }
        }

        /// <summary>
        /// This runs a trivial round trip on the server. Any exception is logged as a warning and
        /// only means "do not reuse this connection".
        /// </summary>
        private bool TestConnection(SqlConnection conn) {
            try {
                SqlCommand dbCmd = conn.CreateCommand();
                dbCmd.CommandText = "SELECT GetDate()";
                dbCmd.ExecuteNonQuery();
            } catch (Exception exc) {
                Logs.Log(Logs.LogLevel.Warning, exc);
                return false;
            }
            return true;
        }

        /// <summary>
        /// This connection is never added to mConnections, so Lock, Unlock and CloseAll do not see
        /// it and the caller must close it. It returns null if no connection string is set or if
        /// opening fails; the failure is only logged.
        /// </summary>
        public SqlConnection GetCacheConnection() {
            lock (mLock) {
                if (mConnectionString == null) {
                    return null;
                }

                try {
                    var conn = new SqlConnection(AGS.DecryptString(mConnectionString));
                    conn.Open();
                    return conn;
                } catch (Exception exc) {
                    Logs.Log(Logs.LogLevel.Error, exc);
                }
                return null;
            }
        }

        /// <summary>
        /// A connection added here starts with Used set to false and has the current UTC creation
        /// time, which is where its two-hour age is counted from.
        /// </summary>
        public void AddConnection(SqlConnection conn) {
            var ci = new ConnectionObj(conn, false);
            mConnections.Add(ci);
        }

        public void CloseAll() {
            lock (mLock) {
                // Close and Dispose errors are swallowed so that one broken connection cannot stop
                // the rest from being released and the list from being cleared.
                foreach (var c in mConnections) {
                    try {
                        if (c.Connection != null) {
                            c.Connection.Close();
                            c.Connection.Dispose();
                        }
                    } catch {
                        // we really don't care...
                    }
                }
                mConnections.Clear();
            }
        }

        public void Lock(SqlConnection conn) {
            ConnectionStatus(conn, true);
        }

        public void Unlock(SqlConnection conn) {
            ConnectionStatus(conn, false);
        }

        /// <summary>
        /// Matching is by reference. A connection that is not in the pool, such as one from
        /// GetCacheConnection, is silently ignored.
        /// </summary>
        private void ConnectionStatus(SqlConnection conn, bool st) {
            lock (mLock) {
                foreach (var conInfo in mConnections) {
                    if (conInfo.Connection == conn) {
                        conInfo.Used = st;
                        break;
                    }
                }
            }
        }

        public IEnumerable<string> GetDatabaseList() {
            try {
                using (var conn = new SqlConnection(ConnectionString)) {
                    conn.Open();
                    var cmd = conn.CreateCommand();
                    // The brackets make the underscore a literal character. Without them, LIKE
                    // would treat "_" as "any single character".
                    cmd.CommandText = @"use master; select name from sys.databases where name like 'Torlafen[_]%' order by name";
                    using (var reader = cmd.ExecuteReader()) {
                        var databaseList = new List<string>();
                        while (reader.Read()) {
                            var dbname = reader.GetString(0);
                            databaseList.Add(dbname);
                        }
                        return databaseList;
                    }
                }
            } catch (Exception ex) {
                Logs.Log(Logs.LogLevel.Warning, ex);
                return Enumerable.Empty<string>(); ;
            }
        }
        public void Dispose() {
            CloseAll();
        }
    }
}
