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
                if (words.Count > 1 && (words[1].Is("FUNCTION") || words[1].Is("VIEW")))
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
                status = words.Count > 1 ? (int)Values.ToLong(Eval(Translator.Join(words.Skip(1)), vars) ?? 0L) : 0;
                return false;
            case "EXEC": case "EXECUTE":
                Exec(words, vars, w, done);
                return true;
            case "CREATE": case "ALTER": case "DROP":
                if (Ddl(words, w)) return true;
                break;
            case "TRUNCATE":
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
            Proc proc = FindProc(name, ProcDatabase(fullName));
            Vars outs;
            int st = RunProc(fullName, args, w, out outs);
            foreach (var o in outMap)
                vars[o.Value] = outs[args[o.Key].Key ?? proc.Params[o.Key].Name];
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
            if (words[0].Is("CREATE") && what == "TABLE")
            {
                Query(Translator.CreateTable(words, this), new Vars());
                return true;
            }
            if (words[0].Is("CREATE") && words.Skip(1).TakeWhile(t => !t.Is("ON")).Any(t => t.Is("INDEX")))
            {
                var kept = words.Where(t => !t.Is("CLUSTERED") && !t.Is("NONCLUSTERED")).ToList();
                int on = kept.FindIndex(t => t.Is("ON"));
                int close = kept.FindIndex(on, t => t.Text == ")");
                Query(Translator.Translate(kept.Take(close + 1).ToList(), this, new Vars()), new Vars());
                return true;
            }
            return false;
        }

        /// <summary>CREATE FUNCTION name (@p type, ...) RETURNS TABLE AS RETURN (select): an inline
        /// table-valued function, put in place of its call with the arguments bound.</summary>
        void CreateFunction(List<Tok> t)
        {
            int open = t.FindIndex(x => x.Text == "(");
            var name = Translator.ProcName(string.Concat(t.Skip(2).Take(open - 2).Select(x => x.Text)));
            int close = t.FindIndex(open, x => x.Is("RETURNS")) - 1;
            var proc = new Proc { Name = "fn:" + name };
            foreach (var part in Translator.SplitTop(t.Skip(open + 1).Take(close - open - 1).ToList(), ","))
                proc.Params.Add(new ProcParam { Name = part[0].Text, Type = Translator.Join(part.Skip(1)) });
            var body = t.Skip(t.FindIndex(x => x.Is("RETURN")) + 1).ToList();
            while (body.Count > 0 && body[body.Count - 1].Text == ";") body.RemoveAt(body.Count - 1);
            if (body[0].Text == "(" && body[body.Count - 1].Text == ")") body = body.Skip(1).Take(body.Count - 2).ToList();
            proc.Body = Translator.Join(body);
            StoreProc(proc);
            mTvfs = null;
        }

        Dictionary<string, Proc> mTvfs;

        /// <summary>The inline table-valued function of that name, or null.</summary>
        public Proc Tvf(string name)
        {
            if (mTvfs == null)
            {
                mTvfs = new Dictionary<string, Proc>(StringComparer.OrdinalIgnoreCase);
                using (var cmd = mConn.CreateCommand())
                {
                    cmd.CommandText = "SELECT name FROM main.__procs WHERE name LIKE 'fn:%'";
                    var names = new List<string>();
                    using (var rd = cmd.ExecuteReader()) while (rd.Read()) names.Add(rd.GetString(0));
                    foreach (var n in names) mTvfs[n.Substring(3)] = FindProc(n);
                }
            }
            Proc p;
            return mTvfs.TryGetValue(name, out p) ? p : null;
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
                for (int c = 0; c < n; c++) res.Columns[c].Type = decl[c] ?? Infer(res.Rows, c, exprs[c]);
                return res;
            }
            finally
            {
                if (stmt != null) raw.sqlite3_finalize(stmt);
            }
        }

        /// <summary>The type of a computed column, from its values.</summary>
        static SqlType Infer(List<object[]> rows, int c, string expr)
        {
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
            case 1555: case 2067: return new SqlError(2627, "Violation of PRIMARY KEY or UNIQUE KEY constraint. Cannot insert duplicate key. (" + msg + ")", 14);
            case 1299: return new SqlError(515, "Cannot insert the value NULL into column. (" + msg + ")");
            case 787: return new SqlError(547, "The statement conflicted with a FOREIGN KEY constraint. (" + msg + ")");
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
