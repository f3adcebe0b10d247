// Stands in for Microsoft SQL Server: runs the T-SQL the project sends on SQLite (Microsoft.Data.Sqlite).
// One SQLite file per database (master keeps sys.databases and the logins); other databases are
// attached under their names, so three-part names work. CREATE PROCEDURE bodies are stored and run
// statement by statement with their parameters bound; so are scalar functions (CREATE FUNCTION ...
// RETURNS type AS BEGIN ... END), while inline table-valued ones are put in place of their call.
// Table-valued parameters become temporary tables with the columns of their CREATE TYPE ... AS TABLE.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServerStandIn
{
    /// <summary>
    /// Serves client requests over SQLite in SQL Server's manner. Catalog keeps one SQLite file per
    /// database and lists the databases and logins in master. Each Engine holds one client
    /// connection: it opens the current database's file and attaches every other database under its
    /// own name. Batch, RPC and transaction-manager requests are read from a TdsReader, run over a
    /// per-call Vars table, and answered through a TokenWriter, each ending with a DONE token whose
    /// status marks an error. Stored procedures live as rows of __procs, with one parameter per
    /// line and tab-separated fields, and are bound by name or by position before their body runs.
    /// SqlType and Values turn declared types and wire values into the long, double, text or blob
    /// forms SQLite binds.
    /// </summary>
    enum SqlKind { Int, BigInt, SmallInt, TinyInt, Bit, Float, Real, Decimal, Money, DateTime, NVarChar, VarBinary, Guid, Xml }

    class SqlType
    {
        public SqlKind Kind;
        public byte Precision = 18, Scale;
        public bool Max;

        /// <summary>The type a declared T-SQL (or SQLite) column type stands for; null if none.</summary>
        public static SqlType FromDecl(string decl)
        {
            if (string.IsNullOrEmpty(decl)) return null;
            string d = decl.ToUpperInvariant();
            var t = new SqlType();
            if (d.Contains("BIGINT")) t.Kind = SqlKind.BigInt;
            else if (d.Contains("SMALLINT")) t.Kind = SqlKind.SmallInt;
            else if (d.Contains("TINYINT")) t.Kind = SqlKind.TinyInt;
            else if (d.StartsWith("BIT")) t.Kind = SqlKind.Bit;
            else if (d.Contains("INT")) t.Kind = SqlKind.Int;
            else if (d.Contains("UNIQUEIDENTIFIER")) t.Kind = SqlKind.Guid;
            else if (d.Contains("MONEY")) t.Kind = SqlKind.Money;
            else if (d.StartsWith("DECIMAL") || d.StartsWith("NUMERIC"))
            {
                t.Kind = SqlKind.Decimal;
                int p = d.IndexOf('(');
                if (p > 0)
                {
                    var parts = d.Substring(p + 1).TrimEnd(')', ' ').Split(',');
                    t.Precision = byte.Parse(parts[0].Trim());
                    if (parts.Length > 1) t.Scale = byte.Parse(parts[1].Trim());
                }
            }
            else if (d.StartsWith("FLOAT") || d.StartsWith("DOUBLE")) t.Kind = SqlKind.Float;
            else if (d.StartsWith("REAL")) t.Kind = SqlKind.Real;
            else if (d.Contains("DATE") || d.StartsWith("TIME")) t.Kind = SqlKind.DateTime;
            else if (d.StartsWith("XML")) t.Kind = SqlKind.Xml;
            else if (d.Contains("BINARY") || d.StartsWith("IMAGE") || d.StartsWith("BLOB")) { t.Kind = SqlKind.VarBinary; t.Max = d.Contains("MAX") || d.StartsWith("IMAGE") || d.StartsWith("BLOB"); }
            else if (d.Contains("CHAR") || d.Contains("TEXT")) { t.Kind = SqlKind.NVarChar; }
            else return null;
            return t;
        }
    }

    class Column { public string Name; public SqlType Type; }

    class SqlError : Exception
    {
        public readonly int Number;
        public readonly byte Class;
        public SqlError(int number, string message, byte cls = 16) : base(message) { Number = number; Class = cls; }
    }

    static class Values
    {
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
        public static string Format(DateTime d) { return d.ToString(DateFormat, CultureInfo.InvariantCulture); }
        public static string DateTime(byte[] b)
        {
            int days = BitConverter.ToInt32(b, 0);
            uint ticks = BitConverter.ToUInt32(b, 4);
            return Format(new DateTime(1900, 1, 1).AddDays(days).AddMilliseconds(Math.Round(ticks / 0.3)));
        }
        public static double Money(byte[] b)
        {
            long v = ((long)BitConverter.ToInt32(b, 0) << 32) | BitConverter.ToUInt32(b, 4);
            return (double)(v / 10000m);
        }
        public static long ToLong(object v)
        {
            if (v is string s) return (long)double.Parse(s, CultureInfo.InvariantCulture);
            return Convert.ToInt64(v, CultureInfo.InvariantCulture);
        }
        public static double ToDouble(object v)
        {
            if (v is string s) return double.Parse(s, CultureInfo.InvariantCulture);
            return Convert.ToDouble(v, CultureInfo.InvariantCulture);
        }
        public static string ToText(object v)
        {
            if (v is double d) return d.ToString("R", CultureInfo.InvariantCulture);
            if (v is byte[] b) return Encoding.UTF8.GetString(b);
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }
        static readonly string[] DateFormats = { DateFormat, "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd", "yyyyMMdd", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm" };
        public static DateTime? ToDateTime(object v)
        {
            if (v == null) return null;
            if (v is string s)
            {
                if (System.DateTime.TryParseExact(s.Trim(), DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dt)) return dt;
                return System.DateTime.Parse(s, CultureInfo.InvariantCulture);
            }
            // A number counts days from 1900-01-01, as SQL Server converts numbers to datetime.
            return new DateTime(1900, 1, 1).AddDays(ToDouble(v));
        }
        /// <summary>A date's text in the one form a parameter has (TSQL_DATETIME compares by it); other text as it is.</summary>
        public static string Canonical(string s)
        {
            return System.DateTime.TryParseExact(s.Trim(), DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dt) ? Format(dt) : s;
        }
        public static bool LooksLikeDate(string s)
        {
            return s.Length >= 16 && s.Length <= 27 && s[4] == '-' && s[7] == '-' && s[10] == ' ' && s[13] == ':'
                && System.DateTime.TryParseExact(s, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out _);
        }
        /// <summary>A value SQLite can bind: long, double, string, byte[] or null.</summary>
        public static object Bindable(object v)
        {
            switch (v)
            {
            case null: return null;
            case DBNull _: return null;
            case bool b: return b ? 1L : 0L;
            case byte _: case short _: case int _: case long _: case sbyte _: case ushort _: case uint _: return Convert.ToInt64(v);
            case float f: return (double)f;
            case decimal m: return (double)m;
            case DateTime d: return Format(d);
            case Guid g: return g.ToString().ToUpperInvariant();
            default: return v;
            }
        }
    }

    /// <summary>The databases (one SQLite file each) and the logins, kept in master.</summary>
    class Catalog
    {
        public readonly string DataDir;
        readonly object mLock = new object();

        public Catalog(string dataDir)
        {
            DataDir = dataDir;
            Directory.CreateDirectory(dataDir);
            using (var c = OpenFile("master"))
            {
                Exec(c, "CREATE TABLE IF NOT EXISTS sys_databases (name NVARCHAR(128) COLLATE NOCASE PRIMARY KEY, database_id INT)");
                Exec(c, "CREATE TABLE IF NOT EXISTS sys_logins (name NVARCHAR(128) COLLATE NOCASE PRIMARY KEY, password NVARCHAR(128))");
                Exec(c, "CREATE VIEW IF NOT EXISTS sys_sql_logins AS SELECT name FROM sys_logins");
                Exec(c, "CREATE TABLE IF NOT EXISTS __procs (name TEXT COLLATE NOCASE PRIMARY KEY, params TEXT, body TEXT)");
                Exec(c, TypedTable);
                // Only master is listed here, so the first database made gets id 2. SQL Server
                // also lists tempdb, model and msdb, and numbers user databases after those four
                // system ones.
                Exec(c, "INSERT OR IGNORE INTO sys_databases (name, database_id) VALUES ('master', 1)");
            }
        }

        /// <summary>The empty table whose columns give computed results their type (Engine.TypedColumn).</summary>
        public const string TypedTable = "CREATE TABLE IF NOT EXISTS __typed (v INT, [REAL] REAL, [FLOAT] FLOAT, [MONEY] MONEY, [BIGINT] BIGINT, [SMALLINT] SMALLINT, [TINYINT] TINYINT)";

        public bool IsNew { get { return Databases().Count <= 1 && !Logins().Any(); } }

        public string FilePath(string db) { return Path.Combine(DataDir, db + ".sqlite"); }

        public SqliteConnection OpenFile(string db)
        {
            var c = new SqliteConnection("Data Source=" + FilePath(db) + ";Pooling=False");
            c.Open();
            Exec(c, "PRAGMA journal_mode=WAL");
            raw.sqlite3_busy_timeout(c.Handle, 20000);
            return c;
        }

        static void Exec(SqliteConnection c, string sql)
        {
            using (var cmd = c.CreateCommand()) { cmd.CommandText = sql; cmd.ExecuteNonQuery(); }
        }

        public List<string> Databases()
        {
            lock (mLock)
                using (var c = OpenFile("master"))
                using (var cmd = c.CreateCommand())
                {
                    cmd.CommandText = "SELECT name FROM sys_databases ORDER BY database_id";
                    var list = new List<string>();
                    using (var r = cmd.ExecuteReader()) while (r.Read()) list.Add(r.GetString(0));
                    return list;
                }
        }

        public bool LoginExists(string user) { return Logins().Any(n => string.Equals(n, user, StringComparison.OrdinalIgnoreCase)); }

        List<string> Logins()
        {
            lock (mLock)
                using (var c = OpenFile("master"))
                using (var cmd = c.CreateCommand())
                {
                    cmd.CommandText = "SELECT name FROM sys_logins";
                    var list = new List<string>();
                    using (var r = cmd.ExecuteReader()) while (r.Read()) list.Add(r.GetString(0));
                    return list;
                }
        }

        public string Canonical(string db)
        {
            return Databases().FirstOrDefault(d => string.Equals(d, db, StringComparison.OrdinalIgnoreCase));
        }

        public bool Exists(string db) { return Canonical(db) != null; }

        public bool CheckLogin(string user, string password)
        {
            lock (mLock)
                using (var c = OpenFile("master"))
                using (var cmd = c.CreateCommand())
                {
                    cmd.CommandText = "SELECT password FROM sys_logins WHERE name = @n";
                    cmd.Parameters.AddWithValue("@n", user);
                    object o = cmd.ExecuteScalar();
                    return o is string pw && pw == password;
                }
        }

        public void CreateLogin(string user, string password)
        {
            lock (mLock)
                using (var c = OpenFile("master"))
                using (var cmd = c.CreateCommand())
                {
                    cmd.CommandText = "INSERT OR REPLACE INTO sys_logins (name, password) VALUES (@n, @p)";
                    cmd.Parameters.AddWithValue("@n", user);
                    cmd.Parameters.AddWithValue("@p", password);
                    cmd.ExecuteNonQuery();
                }
        }

        public void CreateDatabase(string name)
        {
            if (Exists(name)) throw new SqlError(1801, "Database '" + name + "' already exists. Choose a different database name.");
            lock (mLock)
            {
                using (var c = OpenFile(name))
                {
                    Exec(c, "CREATE TABLE IF NOT EXISTS __procs (name TEXT COLLATE NOCASE PRIMARY KEY, params TEXT, body TEXT)");
                    Exec(c, TypedTable);
                }
                using (var c = OpenFile("master"))
                using (var cmd = c.CreateCommand())
                {
                    cmd.CommandText = "INSERT INTO sys_databases (name, database_id) VALUES (@n, (SELECT MAX(database_id) + 1 FROM sys_databases))";
                    cmd.Parameters.AddWithValue("@n", name);
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }

    /// <summary>Variables of a batch or procedure call (names without case, with '@').</summary>
    class Vars : Dictionary<string, object>
    {
        public Vars() : base(StringComparer.OrdinalIgnoreCase) { }
    }

    class Proc
    {
        public string Name;
        public List<ProcParam> Params = new List<ProcParam>();
        public string Body;
    }

    class ProcParam { public string Name; public string Type; public string Default; public bool Output; }

    class Prepared { public string Stmt; public List<string> Names; }

    /// <summary>The work of one client connection: its SQLite connection, current database, transaction.</summary>
    partial class Engine : IDisposable
    {
        readonly Catalog mCatalog;
        SqliteConnection mConn;
        public string Database;
        /// <summary>The database of the procedure whose body runs when it is not Database (a
        /// three-part name [db].[dbo].proc): its dbo. names are that database's.</summary>
        public string ProcDb;
        bool mInTran;
        readonly Dictionary<int, Prepared> mPrepared = new Dictionary<int, Prepared>();
        int mNextHandle = 1;
        /// <summary>
        /// Every transaction gets this same fixed descriptor, while SQL Server gives each
        /// transaction its own 8-byte descriptor in the ENVCHANGE it sends.
        /// </summary>
        static readonly byte[] TranDescriptor = { 1, 0, 0, 0, 0, 0, 0, 0 };

        public Engine(Catalog catalog, string database)
        {
            mCatalog = catalog;
            Open(catalog.Canonical(database) ?? database);
            mLoginDatabase = Database;
        }

        readonly string mLoginDatabase;

        public void Dispose()
        {
            if (mConn != null) mConn.Dispose();
            mConn = null;
        }

        void Open(string db)
        {
            // Changing database inside a transaction fails here with error 3902, while SQL Server
            // allows USE inside a transaction.
            if (mInTran) throw new SqlError(3902, "USE is not allowed inside a transaction.");
            Dispose();
            mConn = mCatalog.OpenFile(db);
            Database = db;
            foreach (string other in mCatalog.Databases())
            {
                if (string.Equals(other, db, StringComparison.OrdinalIgnoreCase)) continue;
                using (var cmd = mConn.CreateCommand())
                {
                    cmd.CommandText = "ATTACH DATABASE @f AS [" + other + "]";
                    cmd.Parameters.AddWithValue("@f", mCatalog.FilePath(other));
                    cmd.ExecuteNonQuery();
                }
            }
            Functions.Register(mConn);
            mConn.CreateFunction("TSQL_FN", (object[] a) => CallFunction(a));
            ExecRaw("CREATE TEMP TABLE __bit (v BIT)", null);
            ExecRaw("INSERT INTO temp.__bit VALUES (0), (1)", null);
            ExecRaw(Catalog.TypedTable.Replace("EXISTS __typed", "EXISTS main.__typed"), null);
            mTvfs = null;
        }

        static readonly SqlKind[] TypedKinds = { SqlKind.Real, SqlKind.Float, SqlKind.Decimal, SqlKind.Money, SqlKind.BigInt, SqlKind.SmallInt, SqlKind.TinyInt };

        /// <summary>The column of the empty table __typed (in each database, so views may use it) declared
        /// as that number type, added when first asked for; null for other types.</summary>
        public string TypedColumn(string decl)
        {
            var ty = SqlType.FromDecl(decl);
            if (ty == null || !TypedKinds.Contains(ty.Kind)) return null;
            string col = decl.Replace(" ", "").ToUpperInvariant();
            var v = new Vars { ["@n"] = col };
            if (Query("SELECT 1 FROM pragma_table_info('__typed', 'main') WHERE name = @n", v).Rows.Count > 0) return col;
            // a DECIMAL(p,s) not asked for yet; not waiting for another connection's writing
            raw.sqlite3_busy_timeout(mConn.Handle, 0);
            try { ExecRaw("ALTER TABLE main.__typed ADD COLUMN [" + col + "] " + col, null); }
            catch (SqlError) { return null; }
            finally { raw.sqlite3_busy_timeout(mConn.Handle, 20000); }
            return col;
        }

        // ---------------------------------------------------------------- requests

        /// <summary>A SQL batch message.</summary>
        public void Batch(string text, TokenWriter w)
        {
            var vars = new Vars();
            try
            {
                int status;
                RunScript(text, vars, w, 0xFD, out status);
                w.Done(0xFD, 0, 0, 0);
            }
            catch (Exception ex)
            {
                var e = ex as SqlError ?? new SqlError(50000, ex.Message);
                // The error's line number is always 1 here, in batches and RPC calls alike, while
                // SQL Server reports the line where the error arose.
                w.Error(e.Number, 1, e.Class, e.Message, "");
                w.Done(0xFD, 0x0002, 0, 0);
            }
        }

        class RpcParam { public string Name; public byte Status; public SqlType Type; public object Value; }

        /// <summary>An RPC message: sp_executesql, sp_prepexec/sp_execute/sp_unprepare or a procedure.</summary>
        public void Rpc(TdsReader r, TokenWriter w)
        {
            r.SkipAllHeaders();
            while (r.More)
            {
                int nameLen = r.U16();
                string name = null;
                int procId = 0;
                if (nameLen == 0xFFFF) procId = r.U16(); else name = r.Unicode(nameLen);
                r.U16();
                var ps = new List<RpcParam>();
                while (r.More && r.Buf[r.Pos] != 0x80 && r.Buf[r.Pos] != 0xFF && r.Buf[r.Pos] != 0xFE)
                {
                    var p = new RpcParam();
                    p.Name = r.BVarChar().TrimEnd(); // names compare as SQL Server compares text, without trailing spaces
                    p.Status = r.U8();
                    p.Value = r.TypedValue(out p.Type);
                    ps.Add(p);
                }
                if (name != null)
                {
                    string n = Translator.ProcName(name);
                    procId = n.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) ? 10
                        : n.Equals("sp_prepare", StringComparison.OrdinalIgnoreCase) ? 11
                        : n.Equals("sp_execute", StringComparison.OrdinalIgnoreCase) ? 12
                        : n.Equals("sp_prepexec", StringComparison.OrdinalIgnoreCase) ? 13
                        : n.Equals("sp_unprepare", StringComparison.OrdinalIgnoreCase) ? 15 : 0;
                }
                try
                {
                    RunRpc(procId, name, ps, w);
                    w.Done(0xFE, 0, 0xE0, 0);
                }
                catch (Exception ex)
                {
                    var e = ex as SqlError ?? new SqlError(50000, ex.Message);
                    w.Error(e.Number, 1, e.Class, e.Message, name ?? "");
                    w.Done(0xFE, 0x0002, 0xE0, 0);
                }
                finally { DropTvpTables(); }
                if (r.More) r.U8();
            }
        }

        void RunRpc(int procId, string name, List<RpcParam> ps, TokenWriter w)
        {
            var vars = new Vars();
            int status = 0;
            switch (procId)
            {
            case 10: // sp_executesql @stmt, @params, values
                {
                    List<string> names = ps.Count > 1 ? DeclaredNames(ps[1].Value as string) : new List<string>();
                    BindArgs(ps, 2, names, vars);
                    RunScript((string)ps[0].Value, vars, w, 0xFF, out status);
                    break;
                }
            case 11: case 13: // sp_prepare / sp_prepexec @handle OUTPUT, @params, @stmt, values
                {
                    var prep = new Prepared { Stmt = (string)ps[2].Value, Names = DeclaredNames(ps[1].Value as string) };
                    int handle = mNextHandle++;
                    mPrepared[handle] = prep;
                    vars[ps[0].Name.Length > 0 ? ps[0].Name : "@handle"] = (long)handle;
                    ps[0].Value = (long)handle;
                    if (procId == 13)
                    {
                        BindArgs(ps, 3, prep.Names, vars);
                        RunScript(prep.Stmt, vars, w, 0xFF, out status);
                    }
                    w.ReturnValue(0, ps[0].Name, new SqlType { Kind = SqlKind.Int }, handle);
                    ReturnOutputs(ps, 3, vars, w);
                    w.ReturnStatus(0);
                    return;
                }
            case 12: // sp_execute @handle, values
                {
                    Prepared prep;
                    if (!mPrepared.TryGetValue((int)Values.ToLong(ps[0].Value), out prep))
                        throw new SqlError(8179, "Could not find prepared statement with handle " + ps[0].Value + ".");
                    BindArgs(ps, 1, prep.Names, vars);
                    RunScript(prep.Stmt, vars, w, 0xFF, out status);
                    ReturnOutputs(ps, 1, vars, w);
                    w.ReturnStatus(0);
                    return;
                }
            case 15: // sp_unprepare @handle
                mPrepared.Remove((int)Values.ToLong(ps[0].Value));
                w.ReturnStatus(0);
                return;
            case 0:
                {
                    var args = ps.Select(p => new KeyValuePair<string, object>(p.Name, p.Value)).ToList();
                    Vars outs;
                    status = RunProc(name, args, w, out outs);
                    w.ReturnStatus(status);
                    for (int i = 0; i < ps.Count; i++)
                        if ((ps[i].Status & 1) != 0)
                        {
                            object v;
                            outs.TryGetValue(ps[i].Name, out v);
                            w.ReturnValue((ushort)i, ps[i].Name, ps[i].Type, v);
                        }
                    return;
                }
            // Other well-known procedure ids, such as the sp_cursor family and sp_prepexecrpc, end
            // here with error 2812, while SQL Server runs them.
            default:
                throw new SqlError(2812, "Could not find stored procedure '" + (name ?? ("#" + procId)) + "'.");
            }
            ReturnOutputs(ps, 2, vars, w);
            w.ReturnStatus(status);
        }

        static void ReturnOutputs(List<RpcParam> ps, int first, Vars vars, TokenWriter w)
        {
            for (int i = first; i < ps.Count; i++)
                if ((ps[i].Status & 1) != 0)
                {
                    object v;
                    vars.TryGetValue(ps[i].Name, out v);
                    w.ReturnValue((ushort)i, ps[i].Name, ps[i].Type, v);
                }
        }

        static List<string> DeclaredNames(string decl)
        {
            var names = new List<string>();
            if (string.IsNullOrEmpty(decl)) return names;
            foreach (var part in Translator.SplitTop(Translator.Tokenize(decl), ","))
            {
                var v = part.FirstOrDefault(t => t.Kind == TokKind.Var);
                if (v != null) names.Add(v.Text);
            }
            return names;
        }

        static void BindArgs(List<RpcParam> ps, int first, List<string> names, Vars vars)
        {
            for (int i = first; i < ps.Count; i++)
            {
                string n = ps[i].Name;
                if (string.IsNullOrEmpty(n) && i - first < names.Count) n = names[i - first];
                if (!string.IsNullOrEmpty(n)) vars[n] = Values.Bindable(ps[i].Value);
            }
            foreach (string n in names) if (!vars.ContainsKey(n)) vars[n] = null;
        }

        /// <summary>A transaction manager request (begin, commit, rollback).</summary>
        public void TransactionRequest(TdsReader r, TokenWriter w)
        {
            r.SkipAllHeaders();
            int req = r.U16();
            try
            {
                switch (req)
                {
                // The isolation level and transaction name that come with a begin request, and the
                // commit request's begin-new flag, are never read here. Save-point and
                // distributed-transaction requests fail with 3933, while SQL Server accepts all of
                // these.
                case 5: Tran("BEGIN", w); break;
                case 7: Tran("COMMIT", w); break;
                case 8: Tran("ROLLBACK", w); break;
                default: throw new SqlError(3933, "Transaction request " + req + " is not supported.");
                }
                w.Done(0xFD, 0, 0, 0);
            }
            catch (SqlError e)
            {
                w.Error(e.Number, 1, e.Class, e.Message, "");
                w.Done(0xFD, 0x0002, 0, 0);
            }
        }

        /// <summary>The reset a pooled connection asks for (sp_reset_connection).</summary>
        public void Reset(TokenWriter w)
        {
            // Temporary tables stay on the SQLite connection unless the database changes and Open
            // reconnects, while SQL Server's sp_reset_connection drops the connection's temporary
            // tables.
            if (mInTran) { ExecRaw("ROLLBACK", null); mInTran = false; }
            mPrepared.Clear();
            if (!string.Equals(Database, mLoginDatabase, StringComparison.OrdinalIgnoreCase))
            {
                string old = Database;
                Open(mLoginDatabase);
                w.EnvChange(1, mLoginDatabase, old);
            }
            w.EnvChangeBytes(18, new byte[0], new byte[0]);
        }

        void Tran(string what, TokenWriter w)
        {
            if (what == "BEGIN")
            {
                if (!mInTran) ExecRaw("BEGIN", null);
                mInTran = true;
                w.EnvChangeBytes(8, TranDescriptor, new byte[0]);
                return;
            }
            if (!mInTran) throw new SqlError(3902, "The " + what + " TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            ExecRaw(what, null);
            mInTran = false;
            w.EnvChangeBytes(what == "COMMIT" ? (byte)9 : (byte)10, new byte[0], TranDescriptor);
        }

        // ---------------------------------------------------------------- procedures

        Proc FindProc(string name, string db = null)
        {
            using (var cmd = mConn.CreateCommand())
            {
                cmd.CommandText = "SELECT name, params, body FROM " + (db == null ? "main" : "[" + db + "]") + ".__procs WHERE name = @n";
                cmd.Parameters.AddWithValue("@n", name);
                using (var rd = cmd.ExecuteReader())
                {
                    if (!rd.Read()) throw new SqlError(2812, "Could not find stored procedure '" + name + "'.");
                    var p = new Proc { Name = rd.GetString(0), Body = rd.GetString(2) };
                    foreach (string line in rd.GetString(1).Split('\n', StringSplitOptions.RemoveEmptyEntries))
                    {
                        var f = line.Split('\t');
                        p.Params.Add(new ProcParam { Name = f[0], Type = f[1], Output = f[2] == "1", Default = f.Length > 3 && f[3].Length > 0 ? f[3] : null });
                    }
                    return p;
                }
            }
        }

        void StoreProc(Proc p)
        {
            using (var cmd = mConn.CreateCommand())
            {
                cmd.CommandText = "INSERT OR REPLACE INTO main.__procs (name, params, body) VALUES (@n, @p, @b)";
                cmd.Parameters.AddWithValue("@n", p.Name);
                cmd.Parameters.AddWithValue("@p", string.Join("\n", p.Params.Select(x => x.Name + "\t" + x.Type + "\t" + (x.Output ? "1" : "0") + "\t" + (x.Default ?? ""))));
                cmd.Parameters.AddWithValue("@b", p.Body);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>Runs a stored procedure: arguments by name or by position, then the body in order.</summary>
        int RunProc(string name, List<KeyValuePair<string, object>> args, TokenWriter w, out Vars outs)
        {
            string db = ProcDatabase(name);
            name = Translator.ProcName(name);
            if (SystemProc(name, args)) { outs = new Vars(); return 0; }
            Proc p = FindProc(name, db);
            var vars = new Vars();
            for (int i = 0; i < args.Count; i++)
            {
                string n = args[i].Key;
                if (string.IsNullOrEmpty(n))
                {
                    if (i >= p.Params.Count) throw new SqlError(8144, "Procedure or function " + name + " has too many arguments specified.");
                    n = p.Params[i].Name;
                }
                if (!p.Params.Any(x => x.Name.Equals(n, StringComparison.OrdinalIgnoreCase)))
                    throw new SqlError(8145, n + " is not a parameter for procedure " + name + ".");
                vars[n] = Values.Bindable(args[i].Value);
                // a table-valued argument sent without its type's name has the parameter's type
                if (args[i].Value is Tvp tv && string.IsNullOrEmpty(tv.TypeName))
                    tv.TypeName = p.Params.First(x => x.Name.Equals(n, StringComparison.OrdinalIgnoreCase)).Type;
            }
            foreach (var pp in p.Params)
                if (!vars.ContainsKey(pp.Name))
                {
                    if (pp.Default == null && !pp.Output)
                        throw new SqlError(201, "Procedure or function '" + name + "' expects parameter '" + pp.Name + "', which was not supplied.");
                    vars[pp.Name] = pp.Default == null ? null : Eval(pp.Default, vars);
                }
            int status;
            string oldDb = ProcDb;
            if (db != null) ProcDb = db;
            try { RunScript(p.Body, vars, w, 0xFF, out status); }
            finally { ProcDb = oldDb; }
            outs = vars;
            return status;
        }

        static readonly Dictionary<string, string[]> SystemProcs = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
        {
            ["sp_addlogin"] = new[] { "@loginame", "@passwd", "@defdb" },
            ["sp_password"] = new[] { "@old", "@new", "@loginame" },
            ["sp_grantdbaccess"] = new[] { "@loginame", "@name_in_db" },
            ["sp_addrolemember"] = new[] { "@rolename", "@membername" },
        };

        /// <summary>
        /// The system procedures that keep logins, as SQL Server runs them (arguments by name or by
        /// position): sp_addlogin makes a login, sp_password sets an existing login's password;
        /// sp_grantdbaccess and sp_addrolemember are taken as CREATE USER and ALTER ROLE are (no
        /// permissions are kept). False for any other procedure.
        /// </summary>
        bool SystemProc(string name, List<KeyValuePair<string, object>> args)
        {
            string[] names;
            if (!SystemProcs.TryGetValue(name, out names)) return false;
            var v = new Vars();
            for (int i = 0; i < args.Count; i++) v[string.IsNullOrEmpty(args[i].Key) ? names[i] : args[i].Key] = args[i].Value;
            object login;
            v.TryGetValue("@loginame", out login);
            bool exists = login is string l && mCatalog.LoginExists(l);
            if (name.Equals("sp_addlogin", StringComparison.OrdinalIgnoreCase))
            {
                if (exists) throw new SqlError(15025, "The server principal '" + login + "' already exists.");
                // @defdb is accepted but never used, so no default database is set, as sp_addlogin
                // does in SQL Server.
                mCatalog.CreateLogin((string)login, v.TryGetValue("@passwd", out var pw) ? pw as string ?? "" : "");
            }
            else if (name.Equals("sp_password", StringComparison.OrdinalIgnoreCase))
            {
                if (!exists) throw new SqlError(15151, "Cannot alter the login '" + login + "', because it does not exist or you do not have permission.");
                mCatalog.CreateLogin((string)login, v.TryGetValue("@new", out var pw) ? pw as string ?? "" : "");
            }
            return true;
        }

        /// <summary>The database a three-part procedure name names, when it is another than the
        /// current one (null otherwise).</summary>
        string ProcDatabase(string name)
        {
            var parts = name.Split('.');
            if (parts.Length < 3) return null;
            string db = mCatalog.Canonical(parts[parts.Length - 3].Trim().Trim('[', ']', '"'));
            return db == null || string.Equals(db, Database, StringComparison.OrdinalIgnoreCase) ? null : db;
        }
    }
}
