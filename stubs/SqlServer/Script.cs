// Stands in for Microsoft SQL Server: the statement runner (DECLARE, SET, SELECT, DML, EXEC, RETURN,
// IF/ELSE, BEGIN...END, transactions, USE, CREATE ...) over SQLite.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServerStandIn
{
    partial class Engine
    {
        const string RowCountVar = "@__rowcount";
        const string ReturnVar = "@__return";
        const string IdentityVar = "@__identity";

        /// <summary>Runs a batch or a procedure body; results go to w with DONE tokens of kind done.</summary>
        void RunScript(string text, Vars vars, TokenWriter w, byte done, out int status)
        {
            status = 0;
            var toks = Translator.Tokenize(text);
            var first = toks.FirstOrDefault(t => t.Kind != TokKind.Space);
            if (first != null && (first.Is("CREATE") || first.Is("ALTER")) && toks.Any(t => t.Is("PROC") || t.Is("PROCEDURE")))
            {
                var words = toks.Where(t => t.Kind != TokKind.Space).Take(4).ToList();
                if (words.Any(t => t.Is("PROC") || t.Is("PROCEDURE")))
                {
                    CreateProc(toks);
                    return;
                }
            }
            if (first != null && first.Is("CREATE"))
            {
                var words = toks.Where(t => t.Kind != TokKind.Space).ToList();
                if (words.Count > 1 && (words[1].Is("FUNCTION") || words[1].Is("VIEW") || words[1].Is("TRIGGER")))
                {
                    Ddl(words, w);
                    return;
                }
            }
            var stmts = Translator.SplitStatements(toks);
            RunList(stmts, 0, stmts.Count, vars, w, done, ref status);
        }

        /// <summary>Runs stmts[from..to); false when RETURN ended it.</summary>
        bool RunList(List<List<Tok>> stmts, int from, int to, Vars vars, TokenWriter w, byte done, ref int status)
        {
            for (int i = from; i < to; i++)
            {
                var st = stmts[i];
                var head = st[0];
                if (head.Is("IF"))
                {
                    bool cond = Values.ToLong(Eval(Translator.Join(st.Skip(1)) , vars, true)) != 0;
                    int thenEnd = UnitEnd(stmts, i + 1);
                    int elseEnd = thenEnd;
                    if (thenEnd < to && stmts[thenEnd][0].Is("ELSE")) elseEnd = UnitEnd(stmts, thenEnd + 1);
                    bool go = cond ? RunList(stmts, i + 1, thenEnd, vars, w, done, ref status)
                        : elseEnd > thenEnd ? RunList(stmts, thenEnd + 1, elseEnd, vars, w, done, ref status) : true;
                    if (!go) return false;
                    i = elseEnd - 1;
                    continue;
                }
                if (head.Is("BEGIN") && !IsTranWord(st)) continue;
                if (head.Is("END") || head.Is("ELSE")) continue;
                if (!RunStatement(st, vars, w, done, ref status)) return false;
            }
            return true;
        }

        static bool IsTranWord(List<Tok> st)
        {
            return st.Count > 1 && (st[1].Is("TRAN") || st[1].Is("TRANSACTION"));
        }

        /// <summary>End (exclusive) of the statement or BEGIN...END block that starts at i.</summary>
        static int UnitEnd(List<List<Tok>> stmts, int i)
        {
            if (i >= stmts.Count) return i;
            if (stmts[i][0].Is("IF"))
            {
                int e = UnitEnd(stmts, i + 1);
                if (e < stmts.Count && stmts[e][0].Is("ELSE")) e = UnitEnd(stmts, e + 1);
                return e;
            }
            if (!stmts[i][0].Is("BEGIN") || IsTranWord(stmts[i])) return i + 1;
            int depth = 0;
            for (int k = i; k < stmts.Count; k++)
            {
                if (stmts[k][0].Is("BEGIN") && !IsTranWord(stmts[k])) depth++;
                else if (stmts[k][0].Is("END") && --depth == 0) return k + 1;
            }
            return stmts.Count;
        }

        bool RunStatement(List<Tok> st, Vars vars, TokenWriter w, byte done, ref int status)
        {
            var words = st;
            string h = words[0].Text.ToUpperInvariant();
            Tok second = words.Count > 1 ? words[1] : null;
            switch (h)
            {
            case "SET":
                // SET followed by anything but a variable, such as SET NOCOUNT ON or SET
                // XACT_ABORT ON, is accepted and ignored. In SQL Server, SET NOCOUNT ON stops
                // statements from reporting row counts, while here every statement still sends its
                // DONE token with a count.
                if (second != null && second.Kind == TokKind.Var)
                {
                    int eq = words.FindIndex(t => t.Text == "=");
                    vars[second.Text] = Eval(Translator.Join(words.Skip(eq + 1)), vars);
                }
                return true;
            case "DECLARE":
                foreach (var part in Translator.SplitTop(words.Skip(1).ToList(), ","))
                {
                    var name = part.First(t => t.Kind == TokKind.Var).Text;
                    int eq = part.FindIndex(t => t.Text == "=");
                    vars[name] = eq < 0 ? null : Eval(Translator.Join(part.Skip(eq + 1)), vars);
                }
                return true;
            // PRINT, GRANT, DENY, REVOKE and GO do nothing in this stub. SQL Server sends a
            // PRINT's text to the client as an informational message and applies the permission
            // statements, so neither a message nor a permission change comes of them here.
            case "PRINT": case "GRANT": case "DENY": case "REVOKE": case "GO":
                return true;
            case "USE":
                {
                    string db = second.Text;
                    string canon = mCatalog.Canonical(db);
                    if (canon == null) throw new SqlError(911, "Database '" + db + "' does not exist. Make sure that the name is entered correctly.");
                    string old = Database;
                    Open(canon);
                    w.EnvChange(1, canon, old);
                    return true;
                }
            case "BEGIN":
                Tran("BEGIN", w);
                return true;
            case "COMMIT":
                Tran("COMMIT", w);
                return true;
            case "ROLLBACK":
                Tran("ROLLBACK", w);
                return true;
            case "RETURN":
                {
                    object rv = words.Count > 1 ? Eval(Translator.Join(words.Skip(1)), vars) : null;
                    // a scalar function's body hands back its value, a procedure a status
                    if (vars.ContainsKey(ReturnVar)) vars[ReturnVar] = rv;
                    else status = (int)Values.ToLong(rv ?? 0L);
                    return false;
                }
            case "EXEC": case "EXECUTE":
                Exec(words, vars, w, done);
                return true;
            case "CREATE": case "ALTER": case "DROP":
                if (Ddl(words, w)) return true;
                break;
            case "TRUNCATE":
                // TRUNCATE TABLE is rewritten as a DELETE of every row, and the rows removed are
                // counted into @@ROWCOUNT and the DONE token. SQL Server's TRUNCATE TABLE also
                // resets the table's identity seed and reports no row count, and this rewrite asks
                // for neither.
                words = new List<Tok> { new Tok(TokKind.Word, "DELETE"), new Tok(TokKind.Word, "FROM") }.Concat(words.Skip(2)).ToList();
                break;
            case "SELECT":
                {
                    int k = 1;
                    if (k < words.Count && words[k].Is("DISTINCT")) k++;
                    if (k + 1 < words.Count && words[k].Kind == TokKind.Var && words[k + 1].Text == "=")
                    {
                        AssignSelect(words, k, vars);
                        return true;
                    }
                    break;
                }
            }
            var res = Query(Translator.Translate(words, this, vars), vars);
            bool isSelect = res.Columns.Count > 0;
            if (isSelect)
            {
                w.ColMetadata(res.Columns);
                foreach (var row in res.Rows) w.Row(res.Columns, row);
                vars[RowCountVar] = (long)res.Rows.Count;
                w.Done(done, 0x0011, 0xC1, res.Rows.Count);
            }
            else
            {
                vars[RowCountVar] = (long)res.Changes;
                // SCOPE_IDENTITY(): an INSERT that inserted nothing leaves it as it was
                if (h == "INSERT" && res.Changes > 0) vars[IdentityVar] = raw.sqlite3_last_insert_rowid(mConn.Handle);
                w.Done(done, 0x0011, (ushort)(h == "INSERT" ? 0xC3 : h == "DELETE" ? 0xC4 : 0xC5), res.Changes);
            }
            return true;
        }

        void AssignSelect(List<Tok> words, int k, Vars vars)
        {
            int from = words.Count;
            int depth = 0;
            for (int i = k; i < words.Count; i++)
            {
                if (words[i].Text == "(") depth++;
                else if (words[i].Text == ")") depth--;
                else if (depth == 0 && words[i].Is("FROM")) { from = i; break; }
            }
            var targets = new List<string>();
            var exprs = new List<string>();
            foreach (var item in Translator.SplitTop(words.Skip(k).Take(from - k).ToList(), ","))
            {
                targets.Add(item[0].Text);
                exprs.Add(Translator.Join(item.Skip(2)));
            }
            string sql = "SELECT " + string.Join(", ", exprs) + " " + Translator.Join(words.Skip(from));
            var res = Query(Translator.Translate(Translator.Tokenize(sql), this, vars), vars);
            if (res.Rows.Count > 0)
            {
                var last = res.Rows[res.Rows.Count - 1];
                for (int i = 0; i < targets.Count; i++) vars[targets[i]] = last[i];
            }
            vars[RowCountVar] = (long)res.Rows.Count;
        }

        /// <summary>EXEC [@ret =] proc [@p =] value [OUTPUT], ...</summary>
        void Exec(List<Tok> words, Vars vars, TokenWriter w, byte done)
        {
            int k = 1;
            string retVar = null;
            if (words[k].Kind == TokKind.Var && words.Count > k + 1 && words[k + 1].Text == "=") { retVar = words[k].Text; k += 2; }
            var nameToks = new List<Tok>();
            while (k < words.Count && (words[k].Kind == TokKind.Word || words[k].Kind == TokKind.Ident || words[k].Text == "."))
                nameToks.Add(words[k++]);
            string fullName = string.Concat(nameToks.Select(t => t.Text));
            string name = Translator.ProcName(fullName);
            var args = new List<KeyValuePair<string, object>>();
            var outMap = new List<KeyValuePair<int, string>>();
            if (k < words.Count)
                foreach (var part in Translator.SplitTop(words.Skip(k).ToList(), ","))
                {
                    var p = part.ToList();
                    bool isOut = p.Count > 1 && (p[p.Count - 1].Is("OUTPUT") || p[p.Count - 1].Is("OUT"));
                    if (isOut) p.RemoveAt(p.Count - 1);
                    string pname = null;
                    if (p.Count > 2 && p[0].Kind == TokKind.Var && p[1].Text == "=") { pname = p[0].Text; p = p.Skip(2).ToList(); }
                    object v = Eval(Translator.Join(p), vars);
                    args.Add(new KeyValuePair<string, object>(pname, v));
                    if (isOut && p.Count == 1 && p[0].Kind == TokKind.Var) outMap.Add(new KeyValuePair<int, string>(args.Count - 1, p[0].Text));
                }
            Vars outs;
            int st = RunProc(fullName, args, w, out outs);
            // A positional output argument takes the name of the procedure's parameter.
            Proc proc = null;
            foreach (var o in outMap)
                vars[o.Value] = outs[args[o.Key].Key ?? (proc = proc ?? FindProc(name, ProcDatabase(fullName))).Params[o.Key].Name];
            if (retVar != null) vars[retVar] = (long)st;
        }

        // ---------------------------------------------------------------- DDL

        bool Ddl(List<Tok> words, TokenWriter w)
        {
            string what = words[1].Text.ToUpperInvariant();
            if (words[0].Is("CREATE") && what == "DATABASE")
            {
                mCatalog.CreateDatabase(words[2].Text);
                return true;
            }
            if (words[0].Is("CREATE") && what == "LOGIN")
            {
                var pw = words.FirstOrDefault(t => t.Kind == TokKind.String);
                mCatalog.CreateLogin(words[2].Text, pw == null ? "" : pw.Text);
                return true;
            }
            if (words[0].Is("CREATE") && what == "TYPE")
            {
                // CREATE TYPE name AS TABLE (columns): the columns of a table-valued parameter
                int open = words.FindIndex(x => x.Text == "(");
                var type = new Proc { Name = "type:" + Translator.ProcName(string.Concat(words.Skip(2).TakeWhile(x => !x.Is("AS")).Select(x => x.Text))), Body = "" };
                // PRIMARY, UNIQUE and INDEX entries are dropped, so the temporary table that
                // TvpTable builds from this type enforces no key. SQL Server rejects duplicate
                // rows in a table-valued parameter whose table type declares a primary key or
                // unique constraint.
                foreach (var part in Translator.SplitTop(words.Skip(open + 1).Take(words.Count - open - 2).ToList(), ","))
                    if (!part[0].Is("PRIMARY") && !part[0].Is("UNIQUE") && !part[0].Is("INDEX"))
                        type.Params.Add(new ProcParam { Name = part[0].Text, Type = part[1].Text });
                StoreProc(type);
                return true;
            }
            // USER, ROLE, SCHEMA and AUTHORIZATION statements succeed without doing anything, as
            // do ALTER and DROP of a DATABASE or LOGIN. SQL Server creates, changes or removes
            // these, so here a dropped database or login stays in the catalog.
            if (what == "USER" || what == "ROLE" || what == "SCHEMA" || what == "AUTHORIZATION" || what == "DATABASE" || what == "LOGIN")
                return true;
            if (words[0].Is("CREATE") && what == "FUNCTION")
            {
                CreateFunction(words);
                return true;
            }
            if (words[0].Is("CREATE") && what == "VIEW")
            {
                int asIdx = words.FindIndex(x => x.Is("AS"));
                Query("CREATE VIEW " + Translator.Translate(words.Skip(2).Take(asIdx - 2).ToList(), this, null) + " AS "
                    + Translator.Translate(words.Skip(asIdx + 1).ToList(), this, new Vars()), new Vars());
                return true;
            }
            if (words[0].Is("CREATE") && what == "TRIGGER")
            {
                // CREATE TRIGGER name ON table AFTER INSERT[, UPDATE] AS statements: one SQLite row
                // trigger per event, whose statements read the row written as the table inserted.
                int on = words.FindIndex(x => x.Is("ON"));
                int after = words.FindIndex(on, x => x.Is("AFTER") || x.Is("FOR"));
                int asIdx = words.FindIndex(after, x => x.Is("AS"));
                string table = words[after - 1].Text;
                var cols = new List<string>();
                using (var cmd = mConn.CreateCommand())
                {
                    cmd.CommandText = "SELECT name FROM pragma_table_info(@t)";
                    cmd.Parameters.AddWithValue("@t", table);
                    using (var rd = cmd.ExecuteReader()) while (rd.Read()) cols.Add(rd.GetString(0));
                }
                var row = Translator.Tokenize("(SELECT " + string.Join(", ", cols.Select(c => "NEW.[" + c + "] AS [" + c + "]")) + ")");
                var body = new List<Tok>();
                foreach (var x in words.Skip(asIdx + 1)) if (x.Is("inserted")) body.AddRange(row); else body.Add(x);
                var stmts = Translator.SplitStatements(body).Where(st => !st[0].Is("BEGIN") && !st[0].Is("END"))
                    .Select(st => Translator.Translate(st, this, new Vars())).ToList();
                // Only INSERT and UPDATE events get a trigger, so an AFTER DELETE trigger is never
                // created and nothing stands in for the deleted table. A row trigger also never
                // fires for a statement that touches no rows, where SQL Server fires its statement
                // trigger even then.
                foreach (var ev in words.Skip(after + 1).Take(asIdx - after - 1).Where(x => x.Is("INSERT") || x.Is("UPDATE")))
                    Query("CREATE TRIGGER [" + words[on - 1].Text + "_" + ev.Text + "] AFTER " + ev.Text + " ON [" + table + "] FOR EACH ROW BEGIN "
                        + string.Join("; ", stmts) + "; END", new Vars());
                return true;
            }
            if (words[0].Is("CREATE") && what == "TABLE")
            {
                Query(Translator.CreateTable(words, this), new Vars());
                return true;
            }
            if (words[0].Is("CREATE") && words.Skip(1).TakeWhile(t => !t.Is("ON")).Any(t => t.Is("INDEX")))
            {
                // CLUSTERED and NONCLUSTERED are dropped, so every index is a plain secondary one.
                // The statement is also cut at the first closing bracket after ON, so INCLUDE
                // columns, a WHERE filter or WITH options are lost, all of which SQL Server keeps.
                var kept = words.Where(t => !t.Is("CLUSTERED") && !t.Is("NONCLUSTERED")).ToList();
                int on = kept.FindIndex(t => t.Is("ON"));
                int close = kept.FindIndex(on, t => t.Text == ")");
                Query(Translator.Translate(kept.Take(close + 1).ToList(), this, new Vars()), new Vars());
                return true;
            }
            return false;
        }

        /// <summary>CREATE FUNCTION name (@p type, ...) RETURNS TABLE AS RETURN (select): an inline
        /// table-valued function, put in place of its call with the arguments bound; RETURNS type AS
        /// BEGIN ... RETURN e END: a scalar function, run by TSQL_FN.</summary>
        void CreateFunction(List<Tok> t)
        {
            int open = t.FindIndex(x => x.Text == "(");
            var name = Translator.ProcName(string.Concat(t.Skip(2).Take(open - 2).Select(x => x.Text)));
            int close = t.FindIndex(open, x => x.Is("RETURNS")) - 1;
            var proc = new Proc { Name = "fn:" + name };
            foreach (var part in Translator.SplitTop(t.Skip(open + 1).Take(close - open - 1).ToList(), ","))
                proc.Params.Add(new ProcParam { Name = part[0].Text, Type = Translator.Join(part.Skip(1)) });
            if (!t[close + 2].Is("TABLE"))
            {
                int asIdx = close + 2, depth = 0;
                for (; asIdx < t.Count; asIdx++)
                {
                    if (t[asIdx].Text == "(") depth++;
                    else if (t[asIdx].Text == ")") depth--;
                    else if (depth == 0 && t[asIdx].Is("AS")) break;
                }
                proc.Name = "sfn:" + name;
                proc.Params.Add(new ProcParam { Name = "RETURNS", Type = Translator.Join(t.Skip(close + 2).Take(asIdx - close - 2)) });
                proc.Body = Translator.Join(t.Skip(asIdx + 1));
                StoreProc(proc);
                mTvfs = null;
                return;
            }
            var body = t.Skip(t.FindIndex(x => x.Is("RETURN")) + 1).ToList();
            while (body.Count > 0 && body[body.Count - 1].Text == ";") body.RemoveAt(body.Count - 1);
            if (body[0].Text == "(" && body[body.Count - 1].Text == ")") body = body.Skip(1).Take(body.Count - 2).ToList();
            proc.Body = Translator.Join(body);
            StoreProc(proc);
            mTvfs = null;
        }

        Dictionary<string, Proc> mTvfs;

        /// <summary>The inline table-valued function of that name, or null.</summary>
        public Proc Tvf(string name) { return Function("fn:" + name); }

        /// <summary>The scalar function of that name, or null.</summary>
        public Proc ScalarFn(string name) { return Function("sfn:" + name); }

        Proc Function(string key)
        {
            if (mTvfs == null)
            {
                mTvfs = new Dictionary<string, Proc>(StringComparer.OrdinalIgnoreCase);
                using (var cmd = mConn.CreateCommand())
                {
                    cmd.CommandText = "SELECT name FROM main.__procs WHERE name LIKE 'fn:%' OR name LIKE 'sfn:%'";
                    var names = new List<string>();
                    using (var rd = cmd.ExecuteReader()) while (rd.Read()) names.Add(rd.GetString(0));
                    foreach (var n in names) mTvfs[n] = FindProc(n);
                }
            }
            Proc p;
            return mTvfs.TryGetValue(key, out p) ? p : null;
        }

        readonly List<string> mTvpTables = new List<string>();

        /// <summary>The temporary table that holds a table-valued parameter's rows, under the
        /// column names of its table type; dropped when the request ends.</summary>
        public string TvpTable(Tvp tvp)
        {
            if (tvp.Table != null) return tvp.Table;
            Proc type;
            try { type = FindProc("type:" + Translator.ProcName(tvp.TypeName)); }
            catch (SqlError) { throw new SqlError(2715, "Cannot find data type " + tvp.TypeName + "."); }
            string name = "__tvp" + mTvpTables.Count + "_" + Environment.TickCount;
            ExecRaw("CREATE TEMP TABLE [" + name + "] (" + string.Join(", ", type.Params.Select(c => "[" + c.Name + "] " + c.Type)) + ")", null);
            mTvpTables.Add(name);
            foreach (var row in tvp.Rows)
            {
                var v = new Vars();
                for (int i = 0; i < row.Length; i++) v["@c" + i] = row[i];
                Query("INSERT INTO temp.[" + name + "] VALUES (" + string.Join(", ", row.Select((x, i) => "@c" + i)) + ")", v);
            }
            return tvp.Table = "temp.[" + name + "]";
        }

        void DropTvpTables()
        {
            foreach (string n in mTvpTables) ExecRaw("DROP TABLE IF EXISTS temp.[" + n + "]", null);
            mTvpTables.Clear();
        }

        /// <summary>TSQL_FN('name', args...): runs the scalar function's body with its parameters bound.</summary>
        object CallFunction(object[] a)
        {
            Proc p = ScalarFn((string)a[0]);
            var vars = new Vars();
            // Arguments the caller leaves out become NULL, and any beyond the declared parameters
            // are ignored. SQL Server rejects a scalar function call with too few or too many
            // arguments, and it fills in only parameters that have defaults, and only when the
            // call says DEFAULT.
            for (int i = 0; i < p.Params.Count - 1; i++) vars[p.Params[i].Name] = i + 1 < a.Length ? Values.Bindable(a[i + 1] is DBNull ? null : a[i + 1]) : null;
            vars[ReturnVar] = null;
            int status;
            RunScript(p.Body, vars, new TokenWriter(), 0xFF, out status);
            // the value in the declared RETURNS type (the last entry)
            return Functions.Convert(new[] { p.Params[p.Params.Count - 1].Type, vars[ReturnVar] });
        }

        void CreateProc(List<Tok> toks)
        {
            var t = toks.Where(x => x.Kind != TokKind.Space).ToList();
            int k = 1;
            while (!t[k].Is("PROC") && !t[k].Is("PROCEDURE")) k++;
            k++;
            var name = new StringBuilder();
            while (t[k].Kind == TokKind.Word || t[k].Kind == TokKind.Ident || t[k].Text == ".")
            {
                if (t[k].Is("AS")) break;
                name.Append(t[k].Text); k++;
            }
            var proc = new Proc { Name = Translator.ProcName(name.ToString()) };
            int asIdx = k, depth = 0;
            for (; asIdx < t.Count; asIdx++)
            {
                if (t[asIdx].Text == "(") depth++;
                else if (t[asIdx].Text == ")") depth--;
                else if (depth == 0 && t[asIdx].Is("AS")) break;
            }
            var plist = t.Skip(k).Take(asIdx - k).ToList();
            if (plist.Count > 0 && plist[0].Text == "(" && plist[plist.Count - 1].Text == ")") plist = plist.Skip(1).Take(plist.Count - 2).ToList();
            foreach (var part in Translator.SplitTop(plist, ","))
            {
                var p = new ProcParam { Name = part[0].Text };
                int eq = part.FindIndex(x => x.Text == "=");
                p.Output = part.Any(x => x.Is("OUTPUT") || x.Is("OUT"));
                var typeToks = part.Skip(1).Take((eq < 0 ? part.Count : eq) - 1).Where(x => !x.Is("OUTPUT") && !x.Is("OUT") && !x.Is("READONLY"));
                p.Type = Translator.Join(typeToks);
                if (eq >= 0) p.Default = Translator.Join(part.Skip(eq + 1).Where(x => !x.Is("OUTPUT") && !x.Is("OUT")));
                proc.Params.Add(p);
            }
            // The body keeps its text from after AS.
            int asPos = 0, seen = 0;
            var asTok = t[asIdx];
            for (; asPos < toks.Count; asPos++) if (ReferenceEquals(toks[asPos], asTok)) break;
            proc.Body = Translator.Join(toks.Skip(asPos + 1), keepSpace: true);
            StoreProc(proc);
        }

        // ---------------------------------------------------------------- SQLite

        public class Result
        {
            public List<Column> Columns = new List<Column>();
            public List<object[]> Rows = new List<object[]>();
            public int Changes;
        }

        object Eval(string expr, Vars vars, bool condition = false)
        {
            string sql = condition ? "SELECT CASE WHEN " + expr + " THEN 1 ELSE 0 END" : "SELECT " + expr;
            var res = Query(Translator.Translate(Translator.Tokenize(sql), this, vars), vars);
            return res.Rows.Count > 0 ? res.Rows[0][0] : null;
        }

        void ExecRaw(string sql, Vars vars) { Query(sql, vars ?? new Vars()); }

        public Result Query(string sql, Vars vars)
        {
            var db = mConn.Handle;
            var res = new Result();
            int rc = raw.sqlite3_prepare_v2(db, sql, out sqlite3_stmt stmt, out string tail);
            if (rc != raw.SQLITE_OK) throw MapError(db, rc, sql);
            try
            {
                if (stmt == null) return res;
                int pc = raw.sqlite3_bind_parameter_count(stmt);
                for (int i = 1; i <= pc; i++)
                {
                    string pn = raw.sqlite3_bind_parameter_name(stmt, i).utf8_to_string();
                    object v;
                    if (pn == null || !vars.TryGetValue(pn, out v))
                        throw new SqlError(137, "Must declare the scalar variable \"" + pn + "\".", 15);
                    v = Values.Bindable(v);
                    switch (v)
                    {
                    case null: raw.sqlite3_bind_null(stmt, i); break;
                    case long l: raw.sqlite3_bind_int64(stmt, i, l); break;
                    case double d: raw.sqlite3_bind_double(stmt, i, d); break;
                    case byte[] b: raw.sqlite3_bind_blob(stmt, i, b); break;
                    default: raw.sqlite3_bind_text(stmt, i, v.ToString()); break;
                    }
                }
                int n = raw.sqlite3_column_count(stmt);
                var decl = new SqlType[n];
                var exprs = new string[n];
                for (int c = 0; c < n; c++)
                {
                    string name = exprs[c] = raw.sqlite3_column_name(stmt, c).utf8_to_string();
                    if (name != null && (name.Contains('(') || name.Contains(' ') || name.Contains('@'))) name = "";
                    res.Columns.Add(new Column { Name = name });
                    decl[c] = SqlType.FromDecl(raw.sqlite3_column_decltype(stmt, c).utf8_to_string());
                }
                while (true)
                {
                    rc = raw.sqlite3_step(stmt);
                    if (rc == raw.SQLITE_DONE) break;
                    if (rc != raw.SQLITE_ROW) throw MapError(db, rc, sql);
                    var row = new object[n];
                    for (int c = 0; c < n; c++)
                    {
                        switch (raw.sqlite3_column_type(stmt, c))
                        {
                        case raw.SQLITE_INTEGER: row[c] = raw.sqlite3_column_int64(stmt, c); break;
                        case raw.SQLITE_FLOAT: row[c] = raw.sqlite3_column_double(stmt, c); break;
                        case raw.SQLITE_TEXT: row[c] = raw.sqlite3_column_text(stmt, c).utf8_to_string(); break;
                        case raw.SQLITE_BLOB: row[c] = raw.sqlite3_column_blob(stmt, c).ToArray(); break;
                        default: row[c] = null; break;
                        }
                    }
                    res.Rows.Add(row);
                }
                if (n == 0) res.Changes = raw.sqlite3_changes(db);
                // SQL Server names a plain column as the query spells it, SQLite as its table declares it
                string h, tl;
                var sel = res.Columns.Any(x => !string.IsNullOrEmpty(x.Name) && sql.IndexOf(x.Name, StringComparison.Ordinal) < 0) ? SelectItems(sql, n, out h, out tl) : null;
                for (int c = 0; sel != null && c < n; c++)
                    if (sel[c].Count > 0 && sel[c][sel[c].Count - 1].IsName && string.Equals(sel[c][sel[c].Count - 1].Text, res.Columns[c].Name, StringComparison.OrdinalIgnoreCase))
                        res.Columns[c].Name = sel[c][sel[c].Count - 1].Text;
                SqlType[] derived = decl.Contains(null) ? Derived(sql, n, vars) : null;
                for (int c = 0; c < n; c++) res.Columns[c].Type = decl[c] ?? derived?[c] ?? Infer(res.Rows, c, exprs[c]);
                return res;
            }
            finally
            {
                if (stmt != null) raw.sqlite3_finalize(stmt);
            }
        }

        /// <summary>The types SQL Server gives the computed result columns of a SELECT where SQLite gives
        /// none (null where unknown): ABS, ISNULL, MIN, MAX and a sign keep their argument's type, ROUND
        /// too but makes a real a float; SUM and AVG of a decimal are decimal, of a real or float float, of an int int;
        /// DATEDIFF is an int; arithmetic
        /// with a real, float, money or decimal operand has the highest of its operands' types; a column
        /// or subquery has the declared type SQLite finds for it in the same FROM, else a subquery the type
        /// of what it selects; a concatenation is text; a variable has its value's type.</summary>
        SqlType[] Derived(string sql, int n, Vars vars = null)
        {
            string head, tail;
            var items = SelectItems(sql, n, out head, out tail);
            if (items == null) return null;
            var res = new SqlType[n];
            for (int c = 0; c < n; c++)
            {
                var e = items[c];
                // an alias: AS name, or a name after a bracket or a name
                if (e.Count > 2 && e[e.Count - 2].Is("AS")) e = e.Take(e.Count - 2).ToList();
                else if (e.Count > 1 && e[e.Count - 1].IsName && !e[e.Count - 1].Is("END") && (e[e.Count - 2].Text == ")" || e[e.Count - 2].IsName)) e = e.Take(e.Count - 1).ToList();
                res[c] = e.Count == 1 && e[0].Kind == TokKind.Var && vars != null && vars.TryGetValue(e[0].Text, out var v) && v != null
                    ? Infer(new List<object[]> { new[] { v } }, 0, null) : TypeOf(e, head, tail);
            }
            return res;
        }

        /// <summary>The top SELECT's n result items, with what stands before and after its list.</summary>
        static List<List<Tok>> SelectItems(string sql, int n, out string head, out string tail)
        {
            head = tail = null;
            var t = Translator.Tokenize(sql).Where(x => x.Kind != TokKind.Space).ToList();
            int depth = 0, sel = -1, from = t.Count;
            for (int i = 0; i < t.Count; i++)
            {
                if (t[i].Kind == TokKind.Sym && t[i].Text == "(") depth++;
                else if (t[i].Kind == TokKind.Sym && t[i].Text == ")") depth--;
                else if (depth == 0 && sel < 0 && t[i].Is("SELECT")) sel = i;
                else if (depth == 0 && sel >= 0 && t[i].Is("FROM")) { from = i; break; }
            }
            if (sel < 0) return null;
            int first = t.Count > sel + 1 && (t[sel + 1].Is("DISTINCT") || t[sel + 1].Is("ALL")) ? sel + 2 : sel + 1;
            var items = Translator.SplitTop(t.Skip(first).Take(from - first).ToList(), ",");
            if (n >= 0 && items.Count != n) return null;
            head = string.Join(" ", t.Take(sel).Select(x => x.Sql()));
            // without a top ORDER BY, which may name the list's aliases (no matter to the types)
            int order = from;
            for (depth = 0; order < t.Count; order++)
            {
                if (t[order].Kind == TokKind.Sym && t[order].Text == "(") depth++;
                else if (t[order].Kind == TokKind.Sym && t[order].Text == ")") depth--;
                else if (depth == 0 && t[order].Is("ORDER") && order + 1 < t.Count && t[order + 1].Is("BY")) break;
            }
            tail = string.Join(" ", t.Skip(from).Take(order - from).Select(x => x.Sql()));
            return items;
        }

        static int Rank(SqlType t)
        {
            return t == null ? -1 : Array.IndexOf(new[] { SqlKind.TinyInt, SqlKind.SmallInt, SqlKind.Int, SqlKind.BigInt, SqlKind.Decimal, SqlKind.Money, SqlKind.Real, SqlKind.Float }, t.Kind);
        }

        SqlType TypeOf(List<Tok> e, string head, string tail)
        {
            while (e.Count > 2 && e[0].Text == "(" && !e[1].Is("SELECT") && Translator.FindClose(e, 0) == e.Count - 1) e = e.Skip(1).Take(e.Count - 2).ToList();
            if (e.Count == 0) return null;
            if (e[0].Is("CASE") && CaseEnd(e, 0) == e.Count - 1) return CaseType(e, head, tail);
            if (Translator.SplitTop(e, "||").Count > 1) return new SqlType { Kind = SqlKind.NVarChar, Max = true };
            // arithmetic: the operands between + - * / % outside brackets (a sign is no operator)
            var ops = new List<List<Tok>> { new List<Tok>() };
            int depth = 0;
            for (int i = 0; i < e.Count; i++)
            {
                if (e[i].Text == "(") depth++;
                else if (e[i].Text == ")") depth--;
                if (depth == 0 && e[i].Kind == TokKind.Sym && "+-*/%".Contains(e[i].Text) && ops[ops.Count - 1].Count > 0) { ops.Add(new List<Tok>()); continue; }
                ops[ops.Count - 1].Add(e[i]);
            }
            if (ops.Count > 1)
            {
                SqlType best = null;
                foreach (var op in ops)
                {
                    if (op.Count == 1 && op[0].Kind == TokKind.Number || op.Count == 2 && (op[0].Text == "-" || op[0].Text == "+") && op[1].Kind == TokKind.Number) continue; // a literal, signed or not, takes the other operands' type
                    var ot = TypeOf(op, head, tail);
                    if (Rank(ot) < 0) return null;
                    if (best == null || Rank(ot) > Rank(best) || ot.Kind == SqlKind.Decimal && best.Kind == SqlKind.Decimal && ot.Scale > best.Scale) best = ot;
                }
                if (best == null || Rank(best) < Rank(new SqlType { Kind = SqlKind.Decimal })) return null; // integers as before
                return best.Kind == SqlKind.Decimal ? new SqlType { Kind = SqlKind.Decimal, Precision = 38, Scale = best.Scale } : best;
            }
            if (e[0].Kind == TokKind.Sym && (e[0].Text == "-" || e[0].Text == "+")) return TypeOf(e.Skip(1).ToList(), head, tail);
            if (e.Count > 2 && e[0].Kind == TokKind.Word && e[1].Text == "(" && Translator.FindClose(e, 1) == e.Count - 1)
            {
                var args = Translator.SplitTop(e.Skip(2).Take(e.Count - 3).ToList(), ",");
                if (args.Count == 0) return null;
                var a0 = args[0].Count > 1 && args[0][0].Is("DISTINCT") ? args[0].Skip(1).ToList() : args[0];
                switch (e[0].Text.ToUpperInvariant())
                {
                case "ABS": case "IFNULL": case "MIN": case "MAX":
                    return TypeOf(a0, head, tail);
                case "CONVERT": // CONVERT(type, e), CAST(e AS type): the declared type, whatever e is
                    {
                        var ct = a0.Count == 1 && a0[0].Kind == TokKind.String ? SqlType.FromDecl(a0[0].Text) : null;
                        // without a length the stand-in does not cut the text, so it may be long
                        if (ct != null && ct.Kind == SqlKind.NVarChar) ct.Max = a0[0].Text.ToUpperInvariant().Contains("MAX") || !a0[0].Text.Contains("(");
                        return ct;
                    }
                case "RTRIM": case "LTRIM": case "TRIM": case "UPPER": case "LOWER": case "SUBSTR": case "REPLACE": case "LEFT": case "RIGHT": // text
                    {
                        var at = TypeOf(a0, head, tail);
                        return at != null && at.Kind == SqlKind.NVarChar ? at : new SqlType { Kind = SqlKind.NVarChar };
                    }
                case "ROUND": // a real is rounded to a float, a tinyint or smallint to an int
                    {
                        var at = TypeOf(a0, head, tail);
                        if (at == null) return null;
                        return at.Kind == SqlKind.Real ? new SqlType { Kind = SqlKind.Float } : at.Kind == SqlKind.TinyInt || at.Kind == SqlKind.SmallInt ? new SqlType { Kind = SqlKind.Int } : at;
                    }
                case "SUM": case "TSQL_AVG":
                    {
                        var at = TypeOf(a0, head, tail);
                        if (at == null) return null;
                        if (at.Kind == SqlKind.Decimal) return new SqlType { Kind = SqlKind.Decimal, Precision = 38, Scale = e[0].Text.Equals("SUM", StringComparison.OrdinalIgnoreCase) ? at.Scale : Math.Max((byte)6, at.Scale) };
                        if (at.Kind == SqlKind.Real || at.Kind == SqlKind.Float) return new SqlType { Kind = SqlKind.Float };
                        return at.Kind == SqlKind.Money || at.Kind == SqlKind.Int ? at : null;
                    }
                case "DATEDIFF": return new SqlType { Kind = SqlKind.Int };
                default: return null;
                }
            }
            // a column or subquery: the declared type SQLite gives it, or a CTE's column the type of its expression
            SqlType decl;
            int rc = raw.sqlite3_prepare_v2(mConn.Handle, head + " SELECT " + string.Join(" ", e.Select(x => x.Sql())) + " " + tail, out sqlite3_stmt stmt, out string rest);
            try { decl = rc == raw.SQLITE_OK && stmt != null ? SqlType.FromDecl(raw.sqlite3_column_decltype(stmt, 0).utf8_to_string()) : null; }
            finally { if (stmt != null) raw.sqlite3_finalize(stmt); }
            // a correlated subquery's WHERE names the outer query's tables: its column is typed by its FROM alone
            int where = rc != raw.SQLITE_OK && tail != null ? tail.IndexOf(" WHERE ", StringComparison.OrdinalIgnoreCase) : -1;
            if (where > 0 && tail.IndexOf('(', 0, where) < 0)
                return TypeOf(e, head, tail.Substring(0, where));
            if (decl == null && e.Count > 2 && e[0].Text == "(" && e[1].Is("SELECT") && Translator.FindClose(e, 0) == e.Count - 1)
                return Derived(string.Join(" ", e.Skip(1).Take(e.Count - 2).Select(x => x.Sql())), 1)?[0];
            return decl ?? CteColumnType(e, head);
        }

        /// <summary>The type of the column name or t.name of a CTE of head (WITH x AS (SELECT ...), ...): the type
        /// of the expression the first CTE that has a column of that name gives it; null if none has.</summary>
        SqlType CteColumnType(List<Tok> e, string head)
        {
            if (!(e.Count == 1 && e[0].IsName || e.Count == 3 && e[1].Text == "." && e[2].IsName) || string.IsNullOrEmpty(head)) return null;
            string name = e[e.Count - 1].Text;
            var t = Translator.Tokenize(head).Where(x => x.Kind != TokKind.Space).ToList();
            for (int i = 1; i + 2 < t.Count; i++)
            {
                if (!t[i].IsName || !t[i + 1].Is("AS") || t[i + 2].Text != "(" || !(t[i - 1].Is("WITH") || t[i - 1].Text == ",")) continue;
                int close = Translator.FindClose(t, i + 2);
                string before = string.Join(" ", t.Take(i - 1).Select(x => x.Sql())), bodyHead, bodyTail;
                string cteHead = before.Length == 0 ? "" : before.TrimEnd(',', ' ');
                var items = SelectItems(string.Join(" ", t.Skip(i + 3).Take(close - i - 3).Select(x => x.Sql())), -1, out bodyHead, out bodyTail);
                foreach (var item in items ?? new List<List<Tok>>())
                {
                    int n = item.Count;
                    var expr = n > 2 && item[n - 2].Is("AS") ? item.Take(n - 2).ToList()
                        : n > 1 && item[n - 1].IsName && !item[n - 1].Is("END") && (item[n - 2].Text == ")" || item[n - 2].IsName) ? item.Take(n - 1).ToList() : item;
                    if (item[n - 1].IsName && string.Equals(item[n - 1].Text, name, StringComparison.OrdinalIgnoreCase))
                        return TypeOf(expr, cteHead.Length == 0 ? bodyHead : cteHead + " " + bodyHead, bodyTail);
                }
                i = close;
            }
            return null;
        }

        /// <summary>The index of the END of the CASE at i.</summary>
        static int CaseEnd(List<Tok> e, int i)
        {
            int depth = 0;
            for (int k = i; k < e.Count; k++)
            {
                if (e[k].Is("CASE")) depth++;
                else if (e[k].Is("END") && --depth == 0) return k;
            }
            return -1;
        }

        /// <summary>CASE ... THEN r ... ELSE r END: the type of its results (NULL and variables aside) when they
        /// are all known: one type, or the highest of number types; null otherwise.</summary>
        SqlType CaseType(List<Tok> e, string head, string tail)
        {
            var results = new List<List<Tok>>();
            List<Tok> cur = null;
            int depth = 0;
            for (int k = 1; k < e.Count - 1; k++)
            {
                if (e[k].Text == "(" || e[k].Is("CASE")) depth++;
                else if (e[k].Text == ")" || e[k].Is("END")) depth--;
                else if (depth == 0 && (e[k].Is("THEN") || e[k].Is("ELSE"))) { results.Add(cur = new List<Tok>()); continue; }
                else if (depth == 0 && e[k].Is("WHEN")) { cur = null; continue; }
                if (cur != null) cur.Add(e[k]);
            }
            SqlType best = null;
            foreach (var r in results)
            {
                if (r.Count == 1 && (r[0].Is("NULL") || r[0].Kind == TokKind.Var)) continue;
                var rt = TypeOf(r, head, tail);
                if (rt == null) return null;
                if (best == null || Rank(rt) > Rank(best) && Rank(best) >= 0) best = rt;
                else if (rt.Kind != best.Kind && (Rank(rt) < 0 || Rank(best) < 0)) return null;
            }
            return best;
        }

        /// <summary>The type of a computed column, from its values.</summary>
        static SqlType Infer(List<object[]> rows, int c, string expr)
        {
            // The type comes from the values returned, so the same query can report int on one run
            // and bigint or float on another, and it reports int when no row has a value. SQL
            // Server fixes a result column's type from the query alone, whatever the data.
            var vals = rows.Select(r => r[c]).Where(v => v != null).ToList();
            // With no value to go by, a text function's result is text, anything else an int.
            if (vals.Count == 0)
                return new SqlType { Kind = expr != null && System.Text.RegularExpressions.Regex.IsMatch(expr, @"^\s*(RTRIM|LTRIM|TRIM|UPPER|LOWER|SUBSTR|REPLACE)\s*\(", System.Text.RegularExpressions.RegexOptions.IgnoreCase) ? SqlKind.NVarChar : SqlKind.Int };
            if (vals.All(v => v is long))
                return new SqlType { Kind = vals.All(v => (long)v >= int.MinValue && (long)v <= int.MaxValue) ? SqlKind.Int : SqlKind.BigInt };
            if (vals.All(v => v is long || v is double)) return new SqlType { Kind = SqlKind.Float };
            if (vals.All(v => v is string s && Values.LooksLikeDate(s))) return new SqlType { Kind = SqlKind.DateTime };
            if (vals.Any(v => v is byte[])) return new SqlType { Kind = SqlKind.VarBinary, Max = true };
            return new SqlType { Kind = SqlKind.NVarChar, Max = vals.Any(v => Values.ToText(v).Length > 4000) };
        }

        static SqlError MapError(sqlite3 db, int rc, string sql)
        {
            int ext = raw.sqlite3_extended_errcode(db);
            string msg = raw.sqlite3_errmsg(db).utf8_to_string();
            switch (ext)
            {
            // Both of these codes give 2627 here. SQL Server uses 2627 only for PRIMARY KEY and
            // UNIQUE constraints and 2601 for a duplicate in a unique index, and its message names
            // the constraint and object where this one carries SQLite's text.
            case 1555: case 2067: return new SqlError(2627, "Violation of PRIMARY KEY or UNIQUE KEY constraint. Cannot insert duplicate key. (" + msg + ")", 14);
            case 1299: return new SqlError(515, "Cannot insert the value NULL into column. (" + msg + ")");
            case 787: return new SqlError(547, "The statement conflicted with a FOREIGN KEY constraint. (" + msg + ")");
            // These two codes become error 1205. SQL Server raises 1205 only for the victim of a
            // deadlock and otherwise makes a blocked statement wait for the lock.
            case 5: case 6: return new SqlError(1205, "Transaction was deadlocked on lock resources. (" + msg + ")", 13);
            }
            if (msg.StartsWith("no such table")) return new SqlError(208, "Invalid object name '" + msg.Substring(msg.IndexOf(':') + 1).Trim() + "'.");
            if (msg.StartsWith("no such column")) return new SqlError(207, "Invalid column name '" + msg.Substring(msg.IndexOf(':') + 1).Trim() + "'.");
            if (msg.Contains("syntax error")) return new SqlError(102, "Incorrect syntax: " + msg + " in: " + sql, 15);
            return new SqlError(50000, msg + " in: " + sql);
        }

        // ---------------------------------------------------------------- loading db/

        /// <summary>Runs the db/*.sql files in name order: 000_* start in master, the others in the
        /// product database (the first Torlafen_* database); GO separates batches.</summary>
        public static void Load(Catalog catalog, string dir)
        {
            var files = System.IO.Directory.GetFiles(dir, "*.sql").OrderBy(f => System.IO.Path.GetFileName(f), StringComparer.Ordinal).ToList();
            foreach (var file in files)
            {
                string start = "master";
                if (!System.IO.Path.GetFileName(file).StartsWith("000"))
                    start = catalog.Databases().FirstOrDefault(d => d.StartsWith("Torlafen_", StringComparison.OrdinalIgnoreCase)) ?? "master";
                using (var e = new Engine(catalog, start))
                {
                    var batch = new StringBuilder();
                    int line = 0, batchLine = 1;
                    foreach (string l in System.IO.File.ReadAllLines(file).Append("GO"))
                    {
                        line++;
                        // Only a line holding GO by itself ends a batch. The GO n repeat count
                        // that SQL Server's sqlcmd accepts is not recognised, so such a line is
                        // added to the batch as text.
                        if (l.Trim().Equals("GO", StringComparison.OrdinalIgnoreCase))
                        {
                            if (batch.ToString().Trim().Length > 0)
                            {
                                try
                                {
                                    int status;
                                    e.RunScript(batch.ToString(), new Vars(), new TokenWriter(), 0xFD, out status);
                                }
                                catch (SqlError ex)
                                {
                                    throw new Exception(System.IO.Path.GetFileName(file) + " (batch at line " + batchLine + "): " + ex.Message);
                                }
                            }
                            batch.Clear();
                            batchLine = line + 1;
                            continue;
                        }
                        batch.AppendLine(l);
                    }
                }
            }
        }
    }
}
