// Stands in for Microsoft SQL Server: turns the T-SQL this project sends into SQLite's dialect
// (dbo. and three-part names, TOP, ISNULL/LEN/SUBSTRING, CONVERT/CAST, DATEADD/DATEDIFF, LIKE
// patterns with [ ], string +, @@IDENTITY/SCOPE_IDENTITY, table hints, CREATE TABLE types,
// OUTER/CROSS APPLY of one row, STUFF((... FOR XML PATH('')), ...), name = expr column aliases,
// xml.value()/xml.exist(), OPTION(...) query hints).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    enum TokKind { Space, Word, Ident, String, Number, Var, Sym }

    class Tok
    {
        public TokKind Kind;
        public string Text;
        public Tok(TokKind k, string t) { Kind = k; Text = t; }
        public bool Is(string word) { return Kind == TokKind.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase); }
        public bool IsName { get { return Kind == TokKind.Word || Kind == TokKind.Ident; } }
        public string Sql()
        {
            switch (Kind)
            {
            case TokKind.Space: return " ";
            case TokKind.Ident: return "[" + Text.Replace("]", "]]") + "]";
            case TokKind.String: return "'" + Text.Replace("'", "''") + "'";
            default: return Text;
            }
        }
    }

    static class Translator
    {
        public static List<Tok> Tokenize(string s)
        {
            var list = new List<Tok>();
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c)) { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; list.Add(new Tok(TokKind.Space, " ")); continue; }
                if (c == '-' && i + 1 < s.Length && s[i + 1] == '-') { while (i < s.Length && s[i] != '\n') i++; list.Add(new Tok(TokKind.Space, " ")); continue; }
                if (c == '/' && i + 1 < s.Length && s[i + 1] == '*') { int e = s.IndexOf("*/", i + 2); i = e < 0 ? s.Length : e + 2; list.Add(new Tok(TokKind.Space, " ")); continue; }
                if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < s.Length && s[i + 1] == '\''))
                {
                    if (c != '\'') i++;
                    var sb = new StringBuilder();
                    i++;
                    while (i < s.Length)
                    {
                        if (s[i] == '\'') { if (i + 1 < s.Length && s[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } i++; break; }
                        sb.Append(s[i++]);
                    }
                    list.Add(new Tok(TokKind.String, sb.ToString()));
                    continue;
                }
                if (c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : '"';
                    var sb = new StringBuilder();
                    i++;
                    while (i < s.Length)
                    {
                        if (s[i] == close) { if (i + 1 < s.Length && s[i + 1] == close) { sb.Append(close); i += 2; continue; } i++; break; }
                        sb.Append(s[i++]);
                    }
                    list.Add(new Tok(TokKind.Ident, sb.ToString()));
                    continue;
                }
                if (c == '@')
                {
                    int st = i++;
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '@' || s[i] == '#' || s[i] == '$')) i++;
                    list.Add(new Tok(TokKind.Var, s.Substring(st, i - st)));
                    continue;
                }
                if (char.IsDigit(c) || (c == '.' && i + 1 < s.Length && char.IsDigit(s[i + 1])))
                {
                    int st = i;
                    if (c == '0' && i + 1 < s.Length && (s[i + 1] == 'x' || s[i + 1] == 'X'))
                    {
                        i += 2;
                        while (i < s.Length && Uri.IsHexDigit(s[i])) i++;
                        list.Add(new Tok(TokKind.Number, "X'" + s.Substring(st + 2, i - st - 2) + "'"));
                        continue;
                    }
                    while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    if (i < s.Length && (s[i] == 'e' || s[i] == 'E') && i + 1 < s.Length && (char.IsDigit(s[i + 1]) || s[i + 1] == '-' || s[i + 1] == '+'))
                    {
                        i += 2;
                        while (i < s.Length && char.IsDigit(s[i])) i++;
                    }
                    list.Add(new Tok(TokKind.Number, s.Substring(st, i - st)));
                    continue;
                }
                if (char.IsLetter(c) || c == '_' || c == '#')
                {
                    int st = i;
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '#' || s[i] == '$')) i++;
                    list.Add(new Tok(TokKind.Word, s.Substring(st, i - st)));
                    continue;
                }
                if (i + 1 < s.Length)
                {
                    string two = s.Substring(i, 2);
                    if (two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "||" || two == "+=" || two == "-=")
                    {
                        list.Add(new Tok(TokKind.Sym, two)); i += 2; continue;
                    }
                }
                list.Add(new Tok(TokKind.Sym, c.ToString()));
                i++;
            }
            return list;
        }

        public static string Join(IEnumerable<Tok> toks, bool keepSpace = false)
        {
            var sb = new StringBuilder();
            foreach (var t in toks)
            {
                if (t.Kind == TokKind.Space) { if (keepSpace) sb.Append(' '); continue; }
                if (!keepSpace && sb.Length > 0) sb.Append(' ');
                sb.Append(t.Sql());
            }
            return sb.ToString();
        }

        /// <summary>Splits at top-level occurrences of sep (a symbol).</summary>
        public static List<List<Tok>> SplitTop(List<Tok> toks, string sep)
        {
            var res = new List<List<Tok>>();
            var cur = new List<Tok>();
            int depth = 0;
            foreach (var t in toks)
            {
                if (t.Kind == TokKind.Space) continue;
                if (t.Text == "(" && t.Kind == TokKind.Sym) depth++;
                else if (t.Text == ")" && t.Kind == TokKind.Sym) depth--;
                if (depth == 0 && t.Kind == TokKind.Sym && t.Text == sep) { if (cur.Count > 0) res.Add(cur); cur = new List<Tok>(); continue; }
                cur.Add(t);
            }
            if (cur.Count > 0) res.Add(cur);
            return res;
        }

        static readonly HashSet<string> StatementWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "DECLARE", "SET", "INSERT", "UPDATE", "DELETE", "EXEC", "EXECUTE", "RETURN", "BEGIN", "END", "IF", "ELSE",
            "PRINT", "USE", "COMMIT", "ROLLBACK", "TRUNCATE", "CREATE", "DROP", "ALTER", "GRANT", "SELECT", "WITH",
        };

        /// <summary>Statements of a batch, without spaces: split at ';' and where a new statement
        /// begins without one (T-SQL needs no separator).</summary>
        public static List<List<Tok>> SplitStatements(List<Tok> toks)
        {
            var res = new List<List<Tok>>();
            var cur = new List<Tok>();
            int depth = 0, caseDepth = 0;
            bool valuesSeen = false, cteVerbSeen = false;
            Tok prev = null;
            foreach (var t in toks)
            {
                if (t.Kind == TokKind.Space) continue;
                if (t.Kind == TokKind.Sym && t.Text == "(") depth++;
                if (t.Kind == TokKind.Sym && t.Text == ")") depth--;
                if (t.Is("CASE")) caseDepth++;
                bool split = false;
                if (depth == 0 && t.Kind == TokKind.Sym && t.Text == ";") { if (cur.Count > 0) res.Add(cur); cur = new List<Tok>(); valuesSeen = false; cteVerbSeen = false; prev = null; continue; }
                if (depth == 0 && cur.Count > 0 && t.Kind == TokKind.Word && StatementWords.Contains(t.Text))
                {
                    string first = cur[0].Text.ToUpperInvariant();
                    string w = t.Text.ToUpperInvariant();
                    if (w == "END") split = caseDepth == 0;
                    else if (w == "SELECT")
                        split = !(prev != null && (prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT") || prev.Is("INTERSECT") || prev.Is("AS")))
                            && (first == "SELECT" || first == "UPDATE" || first == "DELETE" || first == "SET" || first == "DECLARE" || first == "EXEC"
                                || first == "EXECUTE" || first == "IF" || first == "RETURN" || first == "ELSE" || first == "BEGIN" || first == "END" || (first == "INSERT" && valuesSeen));
                    else if (w == "SET") split = first != "UPDATE";
                    // T-SQL ends the statement before a CTE with ';', and WITH also starts table hints.
                    else if (w == "WITH") split = false;
                    else if (w == "UPDATE" || w == "DELETE") split = !(prev != null && (prev.Is("ON") || prev.Is("FOR")));
                    else if (w == "ELSE") split = caseDepth == 0;
                    else if (w == "BEGIN" || w == "IF" || w == "RETURN" || w == "DECLARE" || w == "PRINT") split = true;
                    else if (w == "COMMIT" || w == "ROLLBACK" || w == "EXEC" || w == "EXECUTE" || w == "INSERT" || w == "USE" || w == "TRUNCATE" || w == "GRANT")
                        split = !(first == "INSERT" && !valuesSeen && (w == "EXEC" || w == "EXECUTE"));
                    else split = first != "CREATE" || w == "CREATE";
                    if (prev != null && (prev.Is("BEGIN") && (t.Is("TRAN") || t.Is("TRANSACTION")))) split = false;
                    // WITH cte AS (...) SELECT/INSERT/UPDATE/DELETE is one statement.
                    if (first == "WITH" && !cteVerbSeen && (w == "SELECT" || w == "INSERT" || w == "UPDATE" || w == "DELETE")) { split = false; cteVerbSeen = true; }
                    if (split) { res.Add(cur); cur = new List<Tok>(); valuesSeen = false; cteVerbSeen = false; }
                }
                if (t.Is("END") && caseDepth > 0) caseDepth--;
                if (t.Is("VALUES")) valuesSeen = true;
                cur.Add(t);
                // BEGIN and END of a block stand alone; BEGIN TRAN does not.
                if (depth == 0 && cur.Count == 1 && t.Is("END") && caseDepth == 0) { res.Add(cur); cur = new List<Tok>(); }
                prev = t;
            }
            if (cur.Count > 0) res.Add(cur);
            // A bare BEGIN (block) is its own statement.
            var outList = new List<List<Tok>>();
            foreach (var st in res)
            {
                if (st[0].Is("BEGIN") && st.Count > 1 && !st[1].Is("TRAN") && !st[1].Is("TRANSACTION"))
                {
                    outList.Add(new List<Tok> { st[0] });
                    outList.Add(st.Skip(1).ToList());
                }
                else if (st[0].Is("ELSE") && st.Count > 1)
                {
                    outList.Add(new List<Tok> { st[0] });
                    outList.Add(st.Skip(1).ToList());
                }
                else outList.Add(st);
            }
            return outList;
        }

        /// <summary>A procedure name without brackets, database or schema.</summary>
        public static string ProcName(string name)
        {
            var parts = name.Split('.');
            return parts[parts.Length - 1].Trim().Trim('[', ']', '"');
        }

        static readonly HashSet<string> DatePartFns = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "DATEADD", "DATEDIFF", "DATEPART", "DATENAME" };
        static readonly HashSet<string> Hints = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "NOLOCK", "ROWLOCK", "UPDLOCK", "HOLDLOCK", "READPAST", "TABLOCK", "TABLOCKX", "READUNCOMMITTED", "PAGLOCK", "XLOCK", "INDEX", "READCOMMITTED", "SERIALIZABLE", "REPEATABLEREAD" };

        /// <summary>The SQLite text of one statement (tokens without spaces).</summary>
        public static string Translate(List<Tok> input, Engine engine, Vars vars)
        {
            var t = CastToConvert(ForXmlPath(AliasEquals(Apply(XmlMethods(input.Where(x => x.Kind != TokKind.Space).ToList())))));
            if (engine != null && vars != null) t = TypedNegation(TypedConvert(t, engine));
            var sb = new StringBuilder();
            var limits = new Stack<KeyValuePair<int, string>>();
            var typed = new Stack<KeyValuePair<int, string>>();
            int depth = 0;
            for (int i = 0; i < t.Count; i++)
            {
                Tok k = t[i];
                Tok next = i + 1 < t.Count ? t[i + 1] : null;
                if (k.Kind == TokKind.Sym && k.Text == "(")
                {
                    // table hints: WITH (NOLOCK) or (NOLOCK)
                    if (next != null && next.Kind == TokKind.Word && Hints.Contains(next.Text))
                    {
                        // A table hint is skipped along with its brackets and any WITH before it.
                        // This stub takes no locks and reads the same under NOLOCK, UPDLOCK,
                        // READPAST or an INDEX hint, while SQL Server honours each of them.
                        int e = t.FindIndex(i, x => x.Text == ")");
                        if (sb.ToString().TrimEnd().EndsWith(" WITH", StringComparison.OrdinalIgnoreCase))
                            sb.Length = sb.ToString().TrimEnd().Length - 4;
                        i = e;
                        continue;
                    }
                    depth++;
                    Append(sb, "(");
                    continue;
                }
                if (k.Kind == TokKind.Sym && k.Text == ")")
                {
                    while (limits.Count > 0 && limits.Peek().Key == depth) Append(sb, " LIMIT " + limits.Pop().Value);
                    depth--;
                    Append(sb, ")");
                    while (typed.Count > 0 && typed.Peek().Key == depth + 1) Append(sb, typed.Pop().Value);
                    continue;
                }
                if (k.Kind == TokKind.Var)
                {
                    string v = k.Text.ToUpperInvariant();
                    if (v == "@@IDENTITY") Append(sb, "last_insert_rowid()");
                    else if (v == "@@ROWCOUNT") Append(sb, "@__rowcount");
                    else if (v == "@@ERROR") Append(sb, "0");
                    else if (v == "@@TRANCOUNT") Append(sb, "0");
                    else if (v == "@@SPID") Append(sb, "51");
                    else if (v == "@@VERSION") Append(sb, "'Microsoft SQL Server (SqlServer stand-in on SQLite)'");
                    else if (vars != null && engine != null && vars.TryGetValue(k.Text, out var tv) && tv is Tvp tvp) Append(sb, engine.TvpTable(tvp));
                    else Append(sb, "@" + k.Text.Substring(1).ToLowerInvariant());
                    continue;
                }
                // + becomes || only when the token before or after it is a string literal or a
                // text variable that does not look like a date. For example, col1 + col2 on two
                // text columns stays +, which SQLite evaluates as numeric addition, while SQL
                // Server concatenates.
                if (k.Kind == TokKind.Sym && k.Text == "+" && (IsStringish(i > 0 ? t[i - 1] : null, vars) || IsStringish(next, vars)))
                {
                    Append(sb, "||");
                    continue;
                }
                if (k.Is("TOP") && i > 0 && (t[i - 1].Is("SELECT") || t[i - 1].Is("DISTINCT")))
                {
                    string n;
                    if (next.Text == "(")
                    {
                        int e = FindClose(t, i + 1);
                        n = Translate(t.Skip(i + 2).Take(e - i - 2).ToList(), engine, vars);
                        i = e;
                    }
                    else { n = next.Text.StartsWith("@") ? "@" + next.Text.Substring(1).ToLowerInvariant() : next.Text; i++; }
                    // PERCENT is dropped, so TOP 10 PERCENT limits the result to 10 rows instead
                    // of ten percent of them, as SQL Server would.
                    if (i + 1 < t.Count && t[i + 1].Is("PERCENT")) i++;
                    limits.Push(new KeyValuePair<int, string>(depth, n));
                    continue;
                }
                if (k.Is("LIKE") && next != null && next.Kind == TokKind.String && next.Text.Contains('['))
                {
                    string pat = next.Text.Replace("\\", "\\\\");
                    // Only a single character in brackets, such as [%], becomes an escaped
                    // character. A set or range such as [a-c] or [^x] stays literal text for
                    // SQLite's LIKE, while SQL Server matches it as a character class.
                    pat = System.Text.RegularExpressions.Regex.Replace(pat, @"\[(.)\]", m => "\\" + m.Groups[1].Value);
                    Append(sb, "LIKE '" + pat.Replace("'", "''") + "' ESCAPE '\\'");
                    i++;
                    continue;
                }
                if (k.Kind == TokKind.Word && next != null && next.Text == "(")
                {
                    string f = k.Text.ToUpperInvariant();
                    if (f == "ISNULL") { Append(sb, "IFNULL"); continue; }
                    // SQLite's LENGTH counts trailing spaces, which SQL Server's LEN leaves out.
                    // For example, LEN('ab  ') is 2 in SQL Server and 4 here.
                    if (f == "LEN") { Append(sb, "LENGTH"); continue; }
                    if (f == "AVG") { Append(sb, "TSQL_AVG"); continue; }
                    if (f == "SUBSTRING") { Append(sb, "SUBSTR"); continue; }
                    // the identity the scope's last INSERT gave (Engine.RunStatement), NULL before one gave any
                    if (f == "SCOPE_IDENTITY") { Append(sb, vars != null && vars.ContainsKey("@__identity") ? "@__identity" : "NULL"); i = FindClose(t, i + 1); continue; }
                    // The table argument is skipped up to its closing bracket. The result is the
                    // connection's last inserted rowid, while SQL Server gives the last identity
                    // generated for the named table in any session.
                    if (f == "IDENT_CURRENT") { Append(sb, "last_insert_rowid()"); i = FindClose(t, i + 1); continue; }
                    if (DatePartFns.Contains(f) && i + 2 < t.Count && t[i + 2].IsName)
                    {
                        Append(sb, f); Append(sb, "("); depth++;
                        Append(sb, "'" + t[i + 2].Text + "'");
                        i += 2;
                        continue;
                    }
                    if (f == "CONVERT")
                    {
                        int comma = i + 2, d = 0;
                        for (; comma < t.Count; comma++)
                        {
                            if (t[comma].Text == "(") d++;
                            else if (t[comma].Text == ")") d--;
                            else if (d == 0 && t[comma].Text == ",") break;
                        }
                        Append(sb, "CONVERT"); Append(sb, "("); depth++;
                        Append(sb, "'" + string.Concat(t.Skip(i + 2).Take(comma - i - 2).Select(x => x.Text)).Replace("'", "''") + "'");
                        i = comma - 1;
                        continue;
                    }
                }
                if (k.IsName && engine != null)
                {
                    // inline table-valued function: name(args) or dbo.name(args)
                    int nameAt = i;
                    if (k.Text.Equals("dbo", StringComparison.OrdinalIgnoreCase) && next != null && next.Text == "." && i + 3 < t.Count && t[i + 3].Text == "(") nameAt = i + 2;
                    if (nameAt + 1 < t.Count && t[nameAt + 1].Text == "(" && t[nameAt].IsName)
                    {
                        Proc sfn = engine.ScalarFn(t[nameAt].Text);
                        if (sfn != null)
                        {
                            // the result in the function's RETURNS type, as TypedConvert does
                            string col = vars != null ? engine.TypedColumn(sfn.Params[sfn.Params.Count - 1].Type) : null;
                            if (col != null)
                            {
                                Append(sb, "(SELECT");
                                typed.Push(new KeyValuePair<int, string>(depth + 1, " UNION ALL SELECT [" + col + "] FROM __typed)"));
                            }
                            Append(sb, "TSQL_FN"); Append(sb, "("); depth++;
                            Append(sb, "'" + t[nameAt].Text.Replace("'", "''") + "'");
                            if (t[nameAt + 2].Text != ")") Append(sb, ",");
                            i = nameAt + 1;
                            continue;
                        }
                        Proc fn = engine.Tvf(t[nameAt].Text);
                        if (fn != null)
                        {
                            int close = FindClose(t, nameAt + 1);
                            var args = SplitTop(t.Skip(nameAt + 2).Take(close - nameAt - 2).ToList(), ",");
                            var body = new List<Tok>();
                            foreach (var bt in Tokenize(fn.Body).Where(x => x.Kind != TokKind.Space))
                            {
                                int pi = fn.Params.FindIndex(p => bt.Kind == TokKind.Var && p.Name.Equals(bt.Text, StringComparison.OrdinalIgnoreCase));
                                if (pi < 0 || pi >= args.Count) { body.Add(bt); continue; }
                                body.Add(new Tok(TokKind.Sym, "("));
                                body.AddRange(args[pi]);
                                body.Add(new Tok(TokKind.Sym, ")"));
                            }
                            Append(sb, "(" + Translate(body, engine, vars) + ")");
                            i = close;
                            continue;
                        }
                    }
                }
                if (k.IsName && next != null && next.Text == "." )
                {
                    // dotted name: db.schema.obj, db..obj, schema.obj, alias.col
                    var parts = new List<string> { k.Text };
                    int j = i + 1;
                    while (j < t.Count && t[j].Text == ".")
                    {
                        if (j + 1 < t.Count && t[j + 1].IsName) { parts.Add(t[j + 1].Text); j += 2; }
                        else if (j + 1 < t.Count && t[j + 1].Text == ".") { parts.Add(""); j += 1; }
                        else break;
                    }
                    i = j - 1;
                    Append(sb, DottedName(parts, engine));
                    continue;
                }
                Append(sb, k.Sql());
            }
            while (limits.Count > 0) Append(sb, " LIMIT " + limits.Pop().Value);
            return sb.ToString();
        }

        static bool IsStringish(Tok t, Vars vars)
        {
            if (t == null) return false;
            if (t.Kind == TokKind.String) return true;
            if (t.Kind == TokKind.Var && vars != null && vars.TryGetValue(t.Text, out var v) && v is string s && !Values.LooksLikeDate(s)) return true;
            return false;
        }

        static string DottedName(List<string> parts, Engine engine)
        {
            string Q(string s) { return "[" + s.Replace("]", "]]") + "]"; }
            bool isMaster = string.Equals(engine.Database, "master", StringComparison.OrdinalIgnoreCase);
            if (parts.Count >= 3)
            {
                string db = parts[0], schema = parts[1], obj = parts[2];
                string rest = string.Concat(parts.Skip(3).Select(p => "." + Q(p)));
                if (schema.Equals("sys", StringComparison.OrdinalIgnoreCase))
                    return (isMaster ? "" : "[master].") + Q("sys_" + obj) + rest;
                if (string.Equals(db, engine.Database, StringComparison.OrdinalIgnoreCase)) return Q(obj) + rest;
                return Q(db) + "." + Q(obj) + rest;
            }
            if (parts[0].Equals("dbo", StringComparison.OrdinalIgnoreCase)) return (engine.ProcDb != null ? Q(engine.ProcDb) + "." : "") + Q(parts[1]);
            if (parts[0].Equals("sys", StringComparison.OrdinalIgnoreCase)) return (isMaster ? "" : "[master].") + Q("sys_" + parts[1]);
            return Q(parts[0]) + "." + Q(parts[1]);
        }

        public static int FindClose(List<Tok> t, int open)
        {
            int d = 0;
            for (int i = open; i < t.Count; i++)
            {
                if (t[i].Text == "(" && t[i].Kind == TokKind.Sym) d++;
                else if (t[i].Text == ")" && t[i].Kind == TokKind.Sym && --d == 0) return i;
            }
            return t.Count - 1;
        }

        /// <summary>OUTER/CROSS APPLY (SELECT [TOP 1] e [AS] a, ... [FROM ...]) [AS] v: SQLite has no
        /// lateral join, so each v.a becomes the correlated subquery (SELECT e FROM ...), and a CROSS
        /// APPLY keeps only the rows for which its subquery has a row. The project's APPLYs give one
        /// row at most (TOP 1 or a SELECT without FROM). The deepest APPLY goes first, so an inner
        /// alias is replaced before an outer one of the same name.</summary>
        static List<Tok> Apply(List<Tok> t)
        {
            while (true)
            {
                int at = -1, best = -1, depth = 0;
                for (int i = 0; i < t.Count; i++)
                {
                    if (t[i].Kind == TokKind.Sym && t[i].Text == "(") depth++;
                    else if (t[i].Kind == TokKind.Sym && t[i].Text == ")") depth--;
                    else if (t[i].Is("APPLY") && i > 0 && (t[i - 1].Is("OUTER") || t[i - 1].Is("CROSS")) && depth > best) { best = depth; at = i; }
                }
                if (at < 0 || at + 1 >= t.Count || t[at + 1].Text != "(") return t;
                int close = FindClose(t, at + 1);
                int aliasAt = close + 1 < t.Count && t[close + 1].Is("AS") ? close + 2 : close + 1;
                string alias = t[aliasAt].Text;
                var sub = t.Skip(at + 2).Take(close - at - 2).ToList();
                int k = 1;
                if (k < sub.Count && sub[k].Is("TOP")) k = sub[k + 1].Text == "(" ? FindClose(sub, k + 1) + 1 : k + 2;
                int from = sub.Count, d = 0;
                for (int i = k; i < sub.Count; i++)
                {
                    if (sub[i].Text == "(") d++;
                    else if (sub[i].Text == ")") d--;
                    else if (d == 0 && sub[i].Is("FROM")) { from = i; break; }
                }
                var rest = sub.Skip(from).ToList();
                var cols = new Dictionary<string, List<Tok>>(StringComparer.OrdinalIgnoreCase);
                foreach (var item in SplitTop(sub.Skip(k).Take(from - k).ToList(), ","))
                {
                    int n = item.Count;
                    if (n > 2 && item[1].Text == "=" && item[0].IsName) cols[item[0].Text] = item.Skip(2).ToList();
                    else if (n > 2 && item[n - 2].Is("AS")) cols[item[n - 1].Text] = item.Take(n - 2).ToList();
                    else if (n > 1 && item[n - 1].IsName && item[n - 2].Text != ".") cols[item[n - 1].Text] = item.Take(n - 1).ToList();
                    else cols[item[n - 1].Text] = item;
                }
                // the references are those of the brackets that hold the APPLY
                int gStart = 0, gEnd = t.Count;
                d = 0;
                for (int i = at - 1; i >= 0; i--)
                {
                    if (t[i].Text == ")") d++;
                    else if (t[i].Text == "(" && d-- == 0) { gStart = i + 1; gEnd = FindClose(t, i); break; }
                }
                var res = new List<Tok>();
                d = 0;
                for (int i = 0; i < t.Count; i++)
                {
                    if (t[i].Kind == TokKind.Sym && t[i].Text == "(") d++;
                    else if (t[i].Kind == TokKind.Sym && t[i].Text == ")") d--;
                    if (i == at - 1)
                    {
                        if (t[at - 1].Is("CROSS") && rest.Count > 0)
                        {
                            res.AddRange(Tokenize("JOIN (SELECT 1) AS").Where(x => x.Kind != TokKind.Space));
                            res.Add(new Tok(TokKind.Ident, alias));
                            res.AddRange(Tokenize("ON EXISTS ( SELECT 1").Where(x => x.Kind != TokKind.Space));
                            res.AddRange(rest);
                            res.Add(new Tok(TokKind.Sym, ")"));
                        }
                        i = aliasAt;
                        continue;
                    }
                    List<Tok> expr;
                    if (i >= gStart && i < gEnd && i + 2 < t.Count && t[i].IsName && string.Equals(t[i].Text, alias, StringComparison.OrdinalIgnoreCase)
                        && t[i + 1].Text == "." && cols.TryGetValue(t[i + 2].Text, out expr))
                    {
                        res.Add(new Tok(TokKind.Sym, "("));
                        res.Add(new Tok(TokKind.Word, "SELECT"));
                        res.AddRange(expr);
                        res.AddRange(rest);
                        res.Add(new Tok(TokKind.Sym, ")"));
                        // a column of the select list keeps its name
                        Tok before = i > 0 ? t[i - 1] : null, after = i + 3 < t.Count ? t[i + 3] : null;
                        if (d == best && before != null && (before.Text == "," || before.Is("SELECT") || before.Is("DISTINCT"))
                            && (after == null || after.Text == "," || after.Is("FROM")))
                        {
                            res.Add(new Tok(TokKind.Word, "AS"));
                            res.Add(new Tok(TokKind.Ident, t[i + 2].Text));
                        }
                        i += 2;
                        continue;
                    }
                    res.Add(t[i]);
                }
                t = res;
            }
        }

        /// <summary>col.value('xpath', 'type') becomes CONVERT(type, XML_VALUE(col, 'xpath')) and
        /// col.exist('xpath') XML_EXIST(col, 'xpath'), run on the stored XML text; a trailing
        /// OPTION(...) query hint is dropped.</summary>
        static List<Tok> XmlMethods(List<Tok> t)
        {
            if (t.Count > 2 && t[t.Count - 1].Text == ")")
            {
                int d = 0, open = t.Count - 1;
                for (; open >= 0; open--)
                {
                    if (t[open].Text == ")") d++;
                    else if (t[open].Text == "(" && --d == 0) break;
                }
                if (open > 0 && t[open - 1].Is("OPTION")) t = t.Take(open - 1).ToList();
            }
            for (int i = 1; i + 3 < t.Count; i++)
            {
                if (t[i].Text != "." || !(t[i + 1].Is("value") || t[i + 1].Is("exist")) || t[i + 2].Text != "(" || t[i + 3].Kind != TokKind.String) continue;
                int start = i - 1;
                while (start >= 2 && t[start - 1].Text == "." && t[start - 2].IsName) start -= 2;
                int close = FindClose(t, i + 2);
                var col = t.Skip(start).Take(i - start);
                var repl = new List<Tok>();
                if (t[i + 1].Is("exist"))
                {
                    repl.Add(new Tok(TokKind.Word, "XML_EXIST"));
                    repl.Add(new Tok(TokKind.Sym, "("));
                    repl.AddRange(col);
                    repl.Add(new Tok(TokKind.Sym, ","));
                    repl.Add(t[i + 3]);
                    repl.Add(new Tok(TokKind.Sym, ")"));
                }
                else
                {
                    repl.Add(new Tok(TokKind.Word, "CONVERT"));
                    repl.Add(new Tok(TokKind.Sym, "("));
                    repl.AddRange(Tokenize(t[i + 5].Text).Where(x => x.Kind != TokKind.Space));
                    repl.AddRange(Tokenize(", XML_VALUE(").Where(x => x.Kind != TokKind.Space));
                    repl.AddRange(col);
                    repl.Add(new Tok(TokKind.Sym, ","));
                    repl.Add(t[i + 3]);
                    repl.Add(new Tok(TokKind.Sym, ")"));
                    repl.Add(new Tok(TokKind.Sym, ")"));
                }
                t = t.Take(start).Concat(repl).Concat(t.Skip(close + 1)).ToList();
                i = start + repl.Count - 1;
            }
            return t;
        }

        /// <summary>SELECT name = expr, T-SQL's form of a column alias, becomes expr AS [name].</summary>
        static List<Tok> AliasEquals(List<Tok> t)
        {
            if (!t.Any(x => x.Text == "=")) return t;
            var res = new List<Tok>(t.Count);
            for (int i = 0; i < t.Count; i++)
            {
                res.Add(t[i]);
                if (!t[i].Is("SELECT")) continue;
                int k = i + 1;
                if (k < t.Count && (t[k].Is("DISTINCT") || t[k].Is("ALL"))) res.Add(t[k++]);
                if (k < t.Count && t[k].Is("TOP"))
                {
                    int e = k + 1 < t.Count && t[k + 1].Text == "(" ? FindClose(t, k + 1) : k + 1;
                    while (k <= e && k < t.Count) res.Add(t[k++]);
                    if (k < t.Count && t[k].Is("PERCENT")) res.Add(t[k++]);
                }
                int d = 0, start = k, j = k;
                for (; j < t.Count; j++)
                {
                    if (t[j].Text == "(") d++;
                    else if (t[j].Text == ")") { if (d == 0) break; d--; }
                    else if (d == 0 && (t[j].Is("FROM") || t[j].Is("INTO") || t[j].Is("WHERE") || t[j].Is("UNION") || t[j].Is("ORDER") || t[j].Is("GROUP") || t[j].Text == ";")) break;
                    else if (d == 0 && t[j].Text == ",")
                    {
                        res.AddRange(AliasItem(t.Skip(start).Take(j - start).ToList()));
                        res.Add(t[j]);
                        start = j + 1;
                    }
                }
                res.AddRange(AliasItem(t.Skip(start).Take(j - start).ToList()));
                i = j - 1;
            }
            return res;
        }

        static List<Tok> AliasItem(List<Tok> item)
        {
            if (item.Count > 2 && item[0].IsName && item[1].Text == "=" && item[1].Kind == TokKind.Sym)
                return AliasEquals(item.Skip(2).ToList()).Concat(new[] { new Tok(TokKind.Word, "AS"), new Tok(TokKind.Ident, item[0].Text) }).ToList();
            // t.col: SQL Server names the column col and ORDER BY col finds it; SQLite finds only an AS name.
            if (item.Count == 3 && item[0].IsName && item[1].Text == "." && item[2].IsName)
                return item.Concat(new[] { new Tok(TokKind.Word, "AS"), new Tok(TokKind.Ident, item[2].Text) }).ToList();
            return AliasEquals(item);
        }

        /// <summary>(SELECT e FROM ... FOR XML PATH('')): the values of e joined into one text, as
        /// the STUFF((...), 1, n, '') lists of names are made.</summary>
        static List<Tok> ForXmlPath(List<Tok> t)
        {
            for (int i = 0; i + 3 < t.Count; i++)
            {
                if (!(t[i].Is("FOR") && t[i + 1].Is("XML") && t[i + 2].Is("PATH"))) continue;
                int end = FindClose(t, i + 3);
                int open = i, d = 0;
                for (; open >= 0; open--)
                {
                    if (t[open].Text == ")") d++;
                    else if (t[open].Text == "(" && d-- == 0) break;
                }
                if (open < 0 || !t[open + 1].Is("SELECT")) continue;
                int from = open + 2;
                d = 0;
                for (; from < i; from++)
                {
                    if (t[from].Text == "(") d++;
                    else if (t[from].Text == ")") d--;
                    else if (d == 0 && t[from].Is("FROM")) break;
                }
                // The PATH('...') argument is skipped along with its brackets, so every value is
                // joined bare. SQL Server wraps each value in an element of that name when the
                // name is not empty.
                var repl = Tokenize("SELECT group_concat(XML_TEXT(__x), '') FROM (SELECT").Where(x => x.Kind != TokKind.Space).ToList();
                repl.AddRange(t.Skip(open + 2).Take(from - open - 2));
                repl.AddRange(Tokenize("AS __x").Where(x => x.Kind != TokKind.Space));
                repl.AddRange(t.Skip(from).Take(i - from));
                repl.Add(new Tok(TokKind.Sym, ")"));
                t = t.Take(open + 1).Concat(repl).Concat(t.Skip(end + 1)).ToList();
            }
            return t;
        }

        /// <summary>CAST(e AS type) becomes CONVERT(type, e), which the CONVERT function runs.</summary>
        static List<Tok> CastToConvert(List<Tok> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].Is("CAST") || i + 1 >= t.Count || t[i + 1].Text != "(") continue;
                int close = FindClose(t, i + 1);
                int d = 0, asIdx = -1;
                for (int k = i + 2; k < close; k++)
                {
                    if (t[k].Text == "(") d++;
                    else if (t[k].Text == ")") d--;
                    else if (d == 0 && t[k].Is("AS")) asIdx = k;
                }
                if (asIdx < 0) continue;
                var expr = t.Skip(i + 2).Take(asIdx - i - 2).ToList();
                var type = t.Skip(asIdx + 1).Take(close - asIdx - 1).ToList();
                var repl = new List<Tok> { new Tok(TokKind.Word, "CONVERT"), new Tok(TokKind.Sym, "(") };
                repl.AddRange(type);
                repl.Add(new Tok(TokKind.Sym, ","));
                repl.AddRange(expr);
                repl.Add(new Tok(TokKind.Sym, ")"));
                // a bit is read from the BIT column of temp.__bit, so its result column is typed bit
                if (type.Count == 1 && type[0].Is("BIT"))
                    repl = Tokenize("(SELECT v FROM temp.__bit WHERE v =").Where(x => x.Kind != TokKind.Space).Concat(repl).Concat(new[] { new Tok(TokKind.Sym, ")") }).ToList();
                t = t.Take(i).Concat(repl).Concat(t.Skip(close + 1)).ToList();
            }
            return t;
        }

        /// <summary>CONVERT(type, e) to a number type becomes (SELECT CONVERT(type, e) UNION ALL SELECT
        /// [type] FROM __typed): __typed has no rows, so the value is e's, and SQLite gives it the declared
        /// type of the compound's last column, so the result column has the type SQL Server gives it
        /// (a REAL four bytes, a DECIMAL a decimal) also through subqueries, CTEs and functions.</summary>
        static List<Tok> TypedConvert(List<Tok> t, Engine engine)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].Is("CONVERT") || i + 1 >= t.Count || t[i + 1].Text != "(") continue;
                int close = FindClose(t, i + 1), comma = i + 2, d = 0;
                for (; comma < close; comma++)
                {
                    if (t[comma].Text == "(") d++;
                    else if (t[comma].Text == ")") d--;
                    else if (d == 0 && t[comma].Text == ",") break;
                }
                string col = engine.TypedColumn(string.Concat(t.Skip(i + 2).Take(comma - i - 2).Select(x => x.Text)));
                if (col == null) continue;
                var repl = new List<Tok> { new Tok(TokKind.Sym, "("), new Tok(TokKind.Word, "SELECT") };
                repl.AddRange(t.Skip(i).Take(close - i + 1));
                repl.AddRange(Tokenize("UNION ALL SELECT").Where(x => x.Kind != TokKind.Space));
                repl.Add(new Tok(TokKind.Ident, col));
                repl.AddRange(Tokenize("FROM __typed)").Where(x => x.Kind != TokKind.Space));
                t = t.Take(i).Concat(repl).Concat(t.Skip(close + 1)).ToList();
                i += 2;
            }
            return t;
        }

        /// <summary>A negated column as a select item, -c or -t.c, becomes (SELECT -c UNION ALL SELECT c FROM __typed):
        /// the value is -c's, and the compound's last column, c's own, gives it c's declared type, as SQL
        /// Server types -c, also through subqueries and CTEs.</summary>
        static List<Tok> TypedNegation(List<Tok> t)
        {
            for (int i = 1; i + 1 < t.Count; i++)
            {
                if (t[i].Kind != TokKind.Sym || t[i].Text != "-" || !(t[i - 1].Is("SELECT") || t[i - 1].Is("DISTINCT") || t[i - 1].Text == ",") || !t[i + 1].IsName) continue;
                int end = i + 3 < t.Count && t[i + 2].Text == "." && t[i + 3].IsName ? i + 3 : i + 1;
                Tok after = end + 1 < t.Count ? t[end + 1] : null;
                if (after != null && !after.IsName && after.Text != ",") continue;
                var col = t.Skip(i + 1).Take(end - i).ToList();
                var repl = Tokenize("(SELECT -").Where(x => x.Kind != TokKind.Space).Concat(col)
                    .Concat(Tokenize("UNION ALL SELECT").Where(x => x.Kind != TokKind.Space)).Concat(col)
                    .Concat(Tokenize("FROM __typed)").Where(x => x.Kind != TokKind.Space)).ToList();
                t = t.Take(i).Concat(repl).Concat(t.Skip(end + 1)).ToList();
                i += repl.Count - 1;
            }
            return t;
        }

        static void Append(StringBuilder sb, string s)
        {
            if (sb.Length > 0 && s != ")" && s != "," && !s.StartsWith(" ")) sb.Append(' ');
            sb.Append(s);
        }

        /// <summary>CREATE TABLE in SQLite's form: declared types kept (they say what a column
        /// returns), text compared without case, dates as instants, IDENTITY as an autoincrement key.</summary>
        public static string CreateTable(List<Tok> words, Engine engine)
        {
            int open = words.FindIndex(x => x.Text == "(");
            int close = FindClose(words, open);
            string name = Translate(words.Skip(2).Take(open - 2).ToList(), engine, null);
            var defs = SplitTop(words.Skip(open + 1).Take(close - open - 1).ToList(), ",");
            var cols = new List<string>();
            string identity = null;
            string pkCols = null;
            foreach (var d in defs)
            {
                var f = d.Where(x => !x.Is("CLUSTERED") && !x.Is("NONCLUSTERED") && !x.Is("ROWGUIDCOL")).ToList();
                // WITH (...) and ON [PRIMARY] after constraints
                for (int i = 0; i < f.Count; i++)
                {
                    if (f[i].Is("WITH") && i + 1 < f.Count && f[i + 1].Text == "(") { int e = FindClose(f, i + 1); f.RemoveRange(i, e - i + 1); i--; }
                    else if (f[i].Is("ON") && i + 1 < f.Count && f[i + 1].IsName && f[i + 1].Text.Equals("PRIMARY", StringComparison.OrdinalIgnoreCase)) { f.RemoveRange(i, 2); i--; }
                }
                bool tableConstraint = f[0].Is("CONSTRAINT") || f[0].Is("PRIMARY") || f[0].Is("UNIQUE") || f[0].Is("FOREIGN") || f[0].Is("CHECK");
                if (tableConstraint)
                {
                    int pk = f.FindIndex(x => x.Is("PRIMARY"));
                    if (pk >= 0)
                    {
                        int o = f.FindIndex(pk, x => x.Text == "(");
                        pkCols = string.Join(",", SplitTop(f.Skip(o + 1).Take(FindClose(f, o) - o - 1).ToList(), ",").Select(p => p[0].Text));
                    }
                    // ASC and DESC are removed from table constraints, so a key's declared sort
                    // order is lost.
                    cols.Add(Translate(f, engine, null).Replace(" ASC", "").Replace(" DESC", ""));
                    continue;
                }
                string col = f[0].Text;
                int k = 1;
                var type = new StringBuilder(f[k++].Text.ToUpperInvariant());
                if (k < f.Count && f[k].Text == "(")
                {
                    int e = FindClose(f, k);
                    type.Append("(" + string.Concat(f.Skip(k + 1).Take(e - k - 1).Select(x => x.Text)) + ")");
                    k = e + 1;
                }
                // SQLite takes only numbers in a type's brackets: NVARCHAR(MAX) is kept as NVARCHAR_MAX.
                string ty = type.ToString().Replace("(MAX)", "_MAX");
                var rest = new List<Tok>();
                bool isIdentity = false;
                for (; k < f.Count; k++)
                {
                    // The IDENTITY(seed, increment) arguments are skipped, and the column becomes
                    // SQLite's autoincrement key counting 1, 2, 3. This matches SQL Server only
                    // for IDENTITY(1,1).
                    if (f[k].Is("IDENTITY")) { isIdentity = true; if (k + 1 < f.Count && f[k + 1].Text == "(") k = FindClose(f, k + 1); continue; }
                    // The COLLATE clause and its collation name are skipped. Text columns get
                    // NOCASE below whatever collation was declared, while SQL Server compares them
                    // by that collation.
                    if (f[k].Is("COLLATE")) { k++; continue; }
                    rest.Add(f[k]);
                }
                if (isIdentity) identity = col;
                string restSql = Translate(rest, engine, null);
                if (isIdentity && rest.Any(x => x.Is("PRIMARY")))
                    cols.Add("[" + col + "] INTEGER PRIMARY KEY AUTOINCREMENT");
                else
                {
                    bool text = ty.Contains("CHAR") || ty.Contains("TEXT") || ty.StartsWith("UNIQUEIDENTIFIER") || ty.StartsWith("SYSNAME");
                    // a date and time compares as its instant, whatever text wrote it
                    string collate = text ? " COLLATE NOCASE" : SqlType.FromDecl(ty)?.Kind == SqlKind.DateTime ? " COLLATE TSQL_DATETIME" : "";
                    cols.Add("[" + col + "] " + ty + collate + (restSql.Length > 0 ? " " + restSql : ""));
                }
            }
            if (identity != null && pkCols != null && pkCols.Equals(identity, StringComparison.OrdinalIgnoreCase))
            {
                // the identity column is the key: make it SQLite's autoincrement key
                cols = cols.Where(c => !c.Contains("PRIMARY KEY")).ToList();
                int idx = cols.FindIndex(c => c.StartsWith("[" + identity + "] ", StringComparison.OrdinalIgnoreCase));
                string c0 = cols[idx];
                cols[idx] = "[" + identity + "] INTEGER PRIMARY KEY AUTOINCREMENT" + (c0.Contains(" NOT NULL") ? "" : "");
            }
            else if (identity != null && !cols.Any(c => c.Contains("AUTOINCREMENT")))
                throw new SqlError(50000, "The stand-in needs the IDENTITY column of " + name + " to be its primary key.");
            return "CREATE TABLE " + name + " (" + string.Join(", ", cols) + ")";
        }
    }

    /// <summary>T-SQL functions SQLite lacks, registered on each connection.</summary>
    static class Functions
    {
        public static void Register(SqliteConnection c)
        {
            c.CreateFunction("GETDATE", () => Values.Format(DateTime.Now));
            c.CreateFunction("SYSDATETIME", () => Values.Format(DateTime.Now));
            c.CreateFunction("GETUTCDATE", () => Values.Format(DateTime.UtcNow));
            c.CreateCollation("TSQL_DATETIME", (a, b) => string.CompareOrdinal(Values.Canonical(a), Values.Canonical(b)));
            c.CreateFunction("NEWID", () => Guid.NewGuid().ToString().ToUpperInvariant());
            c.CreateFunction("DATEADD", (string part, object n, object d) => d == null || n == null ? null : Values.Format(DateAdd(part, Values.ToDouble(n), Values.ToDateTime(d).Value)));
            c.CreateFunction("DATEDIFF", (string part, object a, object b) => a == null || b == null ? (object)null : DateDiff(part, Values.ToDateTime(a).Value, Values.ToDateTime(b).Value));
            c.CreateFunction("DATEPART", (string part, object d) => d == null ? (object)null : DatePart(part, Values.ToDateTime(d).Value));
            c.CreateFunction("YEAR", (object d) => d == null ? (object)null : (long)Values.ToDateTime(d).Value.Year);
            c.CreateFunction("MONTH", (object d) => d == null ? (object)null : (long)Values.ToDateTime(d).Value.Month);
            c.CreateFunction("DAY", (object d) => d == null ? (object)null : (long)Values.ToDateTime(d).Value.Day);
            c.CreateFunction("LEFT", (string s, long n) => s == null ? null : s.Substring(0, (int)Math.Min(n, s.Length)));
            c.CreateFunction("RIGHT", (string s, long n) => s == null ? null : s.Substring(s.Length - (int)Math.Min(n, s.Length)));
            // There is no third start-position argument, and the search always ignores case. SQL
            // Server takes an optional start and compares by collation.
            c.CreateFunction("CHARINDEX", (string a, string b) => a == null || b == null ? 0L : (long)(b.IndexOf(a, StringComparison.OrdinalIgnoreCase) + 1));
            c.CreateFunction("FLOOR", (double d) => Math.Floor(d));
            c.CreateFunction("CEILING", (double d) => Math.Ceiling(d));
            c.CreateFunction("POWER", (double a, double b) => Math.Pow(a, b));
            c.CreateFunction("CONVERT", (object[] a) => Convert(a));
            c.CreateFunction("STUFF", (string s, long start, long n, string with) => s == null || start < 1 || start > s.Length ? null
                : s.Substring(0, (int)start - 1) + with + s.Substring((int)Math.Min(s.Length, start - 1 + n)));
            // FOR XML PATH('') writes text with XML's escapes.
            // xml.value() and xml.exist(): XPath on the stored XML text.
            c.CreateFunction("XML_VALUE", (string x, string path) => x == null ? null : XmlNav(x).SelectSingleNode(path)?.Value);
            c.CreateFunction("XML_EXIST", (string x, string path) => x == null ? (object)null : XmlNav(x).SelectSingleNode(path) != null ? 1L : 0L);
            c.CreateFunction("XML_TEXT", (string s) => s == null ? null : System.Security.SecurityElement.Escape(s).Replace("&apos;", "'").Replace("&quot;", "\""));
            // AVG of integers is an integer in T-SQL (truncated); SQLite's avg() always gives a float.
            c.CreateAggregate("TSQL_AVG", (Sum: 0.0, Ints: 0L, Count: 0L, AllInt: true),
                (Func<(double Sum, long Ints, long Count, bool AllInt), object, (double Sum, long Ints, long Count, bool AllInt)>)((a, v) =>
                    v == null ? a : (a.Sum + Values.ToDouble(v), v is long l ? a.Ints + l : a.Ints, a.Count + 1, a.AllInt && v is long)),
                a => a.Count == 0 ? null : a.AllInt ? (object)(a.Ints / a.Count) : a.Sum / a.Count);
        }

        /// <summary>The stored XML, a document or (as an XML column may hold) a fragment.</summary>
        static System.Xml.XPath.XPathNavigator XmlNav(string x)
        {
            var settings = new System.Xml.XmlReaderSettings { ConformanceLevel = System.Xml.ConformanceLevel.Auto };
            return new System.Xml.XPath.XPathDocument(System.Xml.XmlReader.Create(new System.IO.StringReader(x), settings)).CreateNavigator();
        }

        static DateTime DateAdd(string part, double n, DateTime d)
        {
            switch (part.ToLowerInvariant())
            {
            case "year": case "yy": case "yyyy": return d.AddYears((int)n);
            case "month": case "mm": case "m": return d.AddMonths((int)n);
            case "week": case "wk": case "ww": return d.AddDays(7 * (int)n);
            case "hour": case "hh": return d.AddHours((int)n);
            case "minute": case "mi": case "n": return d.AddMinutes((int)n);
            case "second": case "ss": case "s": return d.AddSeconds((int)n);
            case "millisecond": case "ms": return d.AddMilliseconds((int)n);
            // Every datepart not listed above, including day, dayofyear and quarter, adds days.
            // For example, DATEADD(quarter, 1, d) adds one day here and three months in SQL
            // Server.
            default: return d.AddDays((int)n);
            }
        }

        static long DateDiff(string part, DateTime a, DateTime b)
        {
            switch (part.ToLowerInvariant())
            {
            case "year": case "yy": case "yyyy": return b.Year - a.Year;
            case "month": case "mm": case "m": return (b.Year - a.Year) * 12 + b.Month - a.Month;
            case "week": case "wk": case "ww": return (long)Math.Floor((b.Date.AddDays(-(int)b.DayOfWeek) - a.Date.AddDays(-(int)a.DayOfWeek)).TotalDays / 7);
            case "hour": case "hh": return (long)Math.Floor((Trunc(b, TimeSpan.TicksPerHour) - Trunc(a, TimeSpan.TicksPerHour)).TotalHours);
            case "minute": case "mi": case "n": return (long)Math.Floor((Trunc(b, TimeSpan.TicksPerMinute) - Trunc(a, TimeSpan.TicksPerMinute)).TotalMinutes);
            case "second": case "ss": case "s": return (long)Math.Floor((Trunc(b, TimeSpan.TicksPerSecond) - Trunc(a, TimeSpan.TicksPerSecond)).TotalSeconds);
            case "millisecond": case "ms": return (long)(b - a).TotalMilliseconds;
            // Every datepart not listed above, such as quarter, is counted in days. SQL Server
            // counts quarter boundaries instead.
            default: return (long)(b.Date - a.Date).TotalDays;
            }
        }

        static DateTime Trunc(DateTime d, long ticks) { return new DateTime(d.Ticks - d.Ticks % ticks); }

        static long DatePart(string part, DateTime d)
        {
            switch (part.ToLowerInvariant())
            {
            case "year": case "yy": case "yyyy": return d.Year;
            case "month": case "mm": case "m": return d.Month;
            case "day": case "dd": case "d": return d.Day;
            case "hour": case "hh": return d.Hour;
            case "minute": case "mi": case "n": return d.Minute;
            case "second": case "ss": case "s": return d.Second;
            // Sunday is always 1 here, while SQL Server numbers weekdays from the SET DATEFIRST
            // setting.
            case "weekday": case "dw": return (int)d.DayOfWeek + 1;
            case "dayofyear": case "dy": case "y": return d.DayOfYear;
            // Week, quarter, millisecond and any other datepart not listed above fall back to the
            // day of the month, while SQL Server gives that part's own value.
            default: return d.Day;
            }
        }

        /// <summary>CONVERT(type, value [, style]) and CAST.</summary>
        public static object Convert(object[] a)
        {
            string type = ((string)a[0]).ToUpperInvariant();
            object v = a[1] is DBNull ? null : a[1];
            if (v == null) return null;
            int style = a.Length > 2 && a[2] != null && !(a[2] is DBNull) ? (int)Values.ToLong(a[2]) : 0;
            var t = SqlType.FromDecl(type);
            // A type that SqlType.FromDecl does not recognise returns the value unconverted, while
            // SQL Server rejects a type name it does not know.
            if (t == null) return v;
            switch (t.Kind)
            {
            case SqlKind.Int: case SqlKind.BigInt: case SqlKind.SmallInt: case SqlKind.TinyInt: case SqlKind.Bit:
                // Text containing a point is truncated, so CONVERT(int, '1.5') gives 1 here, while
                // SQL Server fails with a conversion error.
                if (v is string s && s.Contains('.')) return (long)double.Parse(s, CultureInfo.InvariantCulture);
                // A real number is cut to its whole part, as SQL Server converts it.
                if (v is double real) return (long)real;
                return Values.ToLong(v);
            case SqlKind.Float: case SqlKind.Real: case SqlKind.Decimal: case SqlKind.Money:
                // DECIMAL and MONEY come back as doubles, so they lose the exact decimal value SQL
                // Server keeps.
                return Values.ToDouble(v);
            case SqlKind.DateTime:
                {
                    var d = Values.ToDateTime(v).Value;
                    if (type.StartsWith("DATE") && !type.StartsWith("DATETIME")) d = d.Date;
                    return Values.Format(d);
                }
            case SqlKind.NVarChar:
                {
                    string txt;
                    if (v is string vs && Values.LooksLikeDate(vs) && style != 0)
                    {
                        var d = Values.ToDateTime(vs).Value;
                        string fmt = style == 112 ? "yyyyMMdd" : style == 108 || style == 8 ? "HH:mm:ss" : style == 104 ? "dd.MM.yyyy"
                            : style == 103 ? "dd/MM/yyyy" : style == 23 ? "yyyy-MM-dd" : style == 121 || style == 21 ? Values.DateFormat
                            : style == 126 ? "yyyy-MM-ddTHH:mm:ss.fff" : "yyyy-MM-dd HH:mm:ss";
                        txt = d.ToString(fmt, CultureInfo.InvariantCulture);
                    }
                    else txt = Values.ToText(v);
                    int p = type.IndexOf('(');
                    // Text is cut only when the type names a length. SQL Server cuts
                    // CONVERT(nvarchar, x) without a length to 30 characters.
                    if (p > 0 && int.TryParse(type.Substring(p + 1).TrimEnd(')'), out int len) && txt.Length > len) txt = txt.Substring(0, len);
                    return txt;
                }
            case SqlKind.Guid: return Values.ToText(v).ToUpperInvariant();
            default: return v;
            }
        }
    }
}
