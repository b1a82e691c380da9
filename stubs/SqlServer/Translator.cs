// Stand-in for Microsoft SQL Server, part 3: turns the T-SQL that the product and EF6's SQL Server provider send
// into PostgreSQL. A tokenizer splits the batch into statements; each is rewritten on its tokens: [names] and bare
// names become "names" keeping their case ([dbo]. dropped), N'' literals, TOP -> LIMIT, APPLY -> JOIN LATERAL,
// CAST/CONVERT/CREATE TABLE types, DATEADD-style date parts, DELETE/UPDATE ... FROM alias forms, INSERT without INTO,
// EF's "SELECT ... WHERE @@ROWCOUNT > 0 AND [Id] = scope_identity()" after INSERT/UPDATE, CREATE/DROP DATABASE, IF.
// Functions such as GETDATE, LEN, DATEADD and the catalog views are created in every database (Pg.Support).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ObvoRa.Stubs.SqlServer
{
    public static class Translator
    {
        class T
        {
            public char K; // w word, q quoted name, s string, n number, v @variable, p punctuation, ' ' space, r ready PostgreSQL text
            public string S;
            public T(char k, string s) { K = k; S = s; }
            public string L => S.ToLowerInvariant();
            public bool Is(string w) => (K == 'w' || K == 'r') && string.Equals(S, w, StringComparison.OrdinalIgnoreCase);
        }

        static readonly HashSet<string> Keywords = new HashSet<string>((
            "select from where and or not null is in exists like escape as on join inner left right outer full cross apply group by order asc desc having " +
            "union all distinct top offset fetch next first rows row only case when then else end insert into values update set delete truncate table " +
            "create database index unique nonclustered clustered primary key foreign references constraint alter add drop default identity between " +
            "with if begin commit rollback tran transaction declare exec execute percent ties cascade no action collate over partition except " +
            "intersect column check nulls include view use for cast convert current_timestamp lateral true false restart any some").Split(' '));

        static readonly HashSet<string> Starters = new HashSet<string>(
            "select insert update delete create alter drop truncate declare exec execute if set begin commit rollback use print".Split(' '));

        static readonly Dictionary<string, string> Functions = new Dictionary<string, string>
        {
            { "isnull", "coalesce" }, { "count", "tsql_count" }, { "count_big", "count" }, { "sum", "tsql_sum" }, { "ceiling", "ceil" }, { "log", "ln" }
        };

        /// <summary>Where @@ROWCOUNT stands: the session writes the previous statement's row count there.</summary>
        public const string RowCount = "\u0001ROWCOUNT";

        /// <summary>Quotes a name for PostgreSQL; names over 63 bytes are shortened with a hash so they stay distinct.</summary>
        public static string Q(string name)
        {
            if (Encoding.UTF8.GetByteCount(name) > 63)
            {
                uint h = 2166136261;
                foreach (var c in name) h = (h ^ c) * 16777619;
                name = name.Substring(0, 50) + "_" + h.ToString("x8");
            }
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        public static List<string> Translate(string sql) => Translate(Split(Tokenize(sql)));

        static List<string> Translate(List<List<T>> stmts)
        {
            var result = new List<string>();
            for (var i = 0; i < stmts.Count; i++)
            {
                var s = stmts[i];
                // EF reads store-generated values after INSERT/UPDATE with "SELECT cols FROM T WHERE @@ROWCOUNT > 0 AND [Id] =
                // scope_identity()": run after the statement, so it sees what its AFTER triggers set, as in SQL Server; the
                // identity is the table's own sequence value (other sequences, e.g. rowversion defaults, may run later).
                var si = s.FindIndex(t => t.Is("scope_identity"));
                if (i > 0 && si > 0 && s.Any(t => t.K == 'v' && t.L == "@@rowcount") && s[0].Is("select") && stmts[i - 1][0].Is("insert"))
                {
                    var table = Q(Last(s, s.FindIndex(t => t.Is("from")) + 1)).Replace("'", "''");
                    var column = s[Prev(s, Prev(s, si))].S.Replace("'", "''");
                    s.RemoveRange(si, Close(s, Sig(s, si + 1)) - si + 1);
                    s.Insert(si, new T('r', $"currval(pg_get_serial_sequence('{table}', '{column}'))"));
                }
                if (s[0].Is("if"))
                {
                    // IF cond stmt [ELSE stmt], each a statement or a BEGIN ... END block: the condition is evaluated first
                    var n = Count(s);
                    var body = Translate(stmts.GetRange(i + 1, Math.Min(n, stmts.Count - i - 1)));
                    result.Add("\u0001IF " + body.Count + " " + Emit(s.Skip(1).Where(t => t.K != '#').ToList()));
                    result.AddRange(body);
                    i += n;
                    if (i + 1 < stmts.Count && stmts[i + 1][0].Is("else"))
                    {
                        var m = Count(stmts[++i]);
                        body = Translate(stmts.GetRange(i + 1, Math.Min(m, stmts.Count - i - 1)));
                        result.Add("\u0001ELSE " + body.Count);
                        result.AddRange(body);
                        i += m;
                    }
                    continue;
                }
                if (s[0].Is("exec") || s[0].Is("execute"))
                {
                    var a = Sig(s, 1);
                    // Only EXEC sp_executesql with a string literal is handled; any other EXEC
                    // throws NotSupportedException in this stub, unlike SQL Server, which runs any
                    // stored procedure. Parameter definitions and values that follow the literal
                    // are ignored here, whereas SQL Server's sp_executesql binds them to the
                    // batch.
                    if (a < 0 || !s[a].Is("sp_executesql") || Sig(s, a + 1) < 0 || s[Sig(s, a + 1)].K != 's') throw new NotSupportedException("Only EXEC sp_executesql N'...' is supported.");
                    var lit = s[Sig(s, a + 1)].S;
                    result.AddRange(Translate(lit.Substring(1, lit.Length - 2).Replace("''", "'")));
                    continue;
                }
                result.AddRange(Statement(s));
            }
            return result;
        }

        static int Count(List<T> s) => s.FirstOrDefault(t => t.K == '#') is T c ? int.Parse(c.S) : 1;

        // CREATE TRIGGER name ON table AFTER INSERT|UPDATE|DELETE AS body -> a plpgsql function over the transition tables
        // "Inserted"/"Deleted"; like SQL Server (RECURSIVE_TRIGGERS off) a trigger's own statements don't fire triggers again.
        static IEnumerable<string> Trigger(List<T> s)
        {
            var name = Last(s, Sig(s, 1) + 1);
            var on = s.FindIndex(t => t.Is("on"));
            var table = Last(s, on + 1);
            var asAt = s.FindIndex(on, t => t.Is("as"));
            var events = s.Skip(on).Take(asAt - on).Where(t => t.Is("insert") || t.Is("update") || t.Is("delete")).Select(t => t.L).ToList();
            var body = string.Join(";\n", Translate(Split(s.Skip(asAt + 1).ToList())));
            foreach (var ev in events)
            {
                var fn = Q(events.Count == 1 ? name : name + "_" + ev);
                // The function returns at once whenever pg_trigger_depth() is above 1, so a
                // trigger fired from inside any other trigger's statements is skipped, even one on
                // a different table. SQL Server with its default nested-triggers setting still
                // fires triggers on other tables and only suppresses direct recursion.
                yield return $"CREATE OR REPLACE FUNCTION {fn}() RETURNS trigger LANGUAGE plpgsql AS $tsql$BEGIN IF pg_trigger_depth() > 1 THEN RETURN NULL; END IF;\n{body};\nRETURN NULL; END$tsql$";
                var refs = ev == "insert" ? "NEW TABLE AS \"Inserted\"" : ev == "delete" ? "OLD TABLE AS \"Deleted\"" : "NEW TABLE AS \"Inserted\" OLD TABLE AS \"Deleted\"";
                yield return $"CREATE TRIGGER {fn} AFTER {ev.ToUpperInvariant()} ON {Q(table)} REFERENCING {refs} FOR EACH STATEMENT EXECUTE FUNCTION {fn}()";
            }
        }

        static IEnumerable<string> Statement(List<T> s)
        {
            var first = s[0].L;
            var second = Sig(s, 1) >= 0 ? s[Sig(s, 1)].L : "";
            // SET, USE, PRINT and ALTER DATABASE become a no-op marker, so session options such as
            // SET DATEFIRST, a database switch or printed messages have no effect in this stub,
            // unlike SQL Server, which applies them.
            if (first == "set" || first == "use" || first == "print" || (first == "alter" && second == "database")) return new[] { "\u0001NOOP" };
            if ((first == "create" || first == "drop") && second == "database")
                return new[] { (first == "create" ? "\u0001CREATEDB " : "\u0001DROPDB ") + s[Sig(s, Sig(s, 1) + 1)].S };
            if (first == "create" && second == "trigger") return Trigger(s);
            if (first == "backup") // BACKUP DATABASE db TO DISK = file: run as pg_dump by the session
                return new[] { "\u0001BACKUP " + s[Sig(s, Sig(s, 1) + 1)].S + "\u0002" + s[Sig(s, Sig(s, s.FindIndex(t => t.Is("disk")) + 1) + 1)].S.Trim('\'') };
            if (first == "drop" && second == "trigger")
                return new[] { "DO $$DECLARE r record; BEGIN FOR r IN SELECT tgrelid::regclass AS t FROM pg_trigger WHERE tgname = '" + Last(s, Sig(s, 1) + 1).Replace("'", "''") +
                    "' LOOP EXECUTE format('DROP TRIGGER %I ON %s', '" + Last(s, Sig(s, 1) + 1).Replace("'", "''") + "', r.t); END LOOP; END$$" };
            var dflt = s.FindIndex(t => t.Is("default"));
            if (first == "alter" && dflt > 0 && s.Any(t => t.Is("constraint")) && s.FindIndex(dflt, t => t.Is("for")) is int fr && fr > 0)
            {
                // ALTER TABLE T ADD CONSTRAINT DF DEFAULT expr FOR col -> ALTER TABLE T ALTER COLUMN col SET DEFAULT expr
                return new[] { "ALTER TABLE " + Q(Last(s, s.FindIndex(t => t.Is("table")) + 1)) + " ALTER COLUMN " + Q(s[Sig(s, fr + 1)].S) + " SET DEFAULT " + Emit(s.GetRange(dflt + 1, fr - dflt - 1)) };
            }
            // Each BEGIN, COMMIT and ROLLBACK passes straight through as one flat transaction
            // command, whereas SQL Server nests BEGIN TRANSACTION and an inner COMMIT only lowers
            // @@TRANCOUNT without committing.
            if (first == "begin" || first == "commit" || first == "rollback") return new[] { first == "begin" ? "BEGIN" : first.ToUpperInvariant() };
            var extra = new List<string>();
            if (first == "delete")
            {
                var a = Sig(s, 1);
                if (s[a].K == 'q' || (s[a].K == 'w' && !s[a].Is("from")))
                {
                    var b = Sig(s, a + 1);
                    if (b < 0 || !s[b].Is("from")) s.Insert(a, new T('r', "FROM "));
                    else if (Joined(s, b, s[a].S) is List<T> table) // DELETE alias FROM T AS alias JOIN ... -> rows chosen by ctid
                    {
                        var q = new T('q', s[a].S);
                        var all = new List<T> { new T('r', "DELETE FROM ") }.Concat(table).Concat(new[] { new T('r', " AS "), q, new T('r', " WHERE "), q, new T('r', ".ctid IN (SELECT "), q, new T('r', ".ctid FROM ") })
                            .Concat(s.Skip(b + 1)).Concat(new[] { new T('r', ")") }).ToList();
                        s.Clear();
                        s.AddRange(all);
                    }
                    else s.RemoveRange(a, b - a); // DELETE alias FROM T AS alias WHERE ... -> DELETE FROM T AS alias WHERE ...
                }
            }
            else if (first == "update") FixUpdate(s);
            else if (first == "insert" && !s[Sig(s, 1)].Is("into")) s.Insert(Sig(s, 1), new T('r', "INTO "));
            else if (first == "truncate") s.Add(new T('r', " RESTART IDENTITY"));
            else if (first == "create" || first == "alter") Ddl(s, extra);
            else if (first == "drop" && second == "index")
            {
                var on = s.FindIndex(t => t.Is("on"));
                if (on > 0) { var name = s[Sig(s, Sig(s, 1) + 1)].S; var table = Last(s, on + 1); s.RemoveRange(Sig(s, 1), s.Count - Sig(s, 1)); s.Add(new T('r', "INDEX IF EXISTS " + Q(table + "_" + name))); }
            }
            var sql = Emit(s);
            return new[] { sql }.Concat(extra);
        }

        // UPDATE [Extent1] SET [Extent1].[c] = @p FROM [dbo].[T] AS [Extent1] WHERE ... -> UPDATE "T" AS "Extent1" SET "c" = @p WHERE ...
        static void FixUpdate(List<T> s)
        {
            var a = Sig(s, 1);
            var set = Sig(s, a + 1);
            if (set < 0 || !s[set].Is("set")) return;
            int from = -1, where = s.Count, depth = 0;
            for (var i = set; i < s.Count; i++)
            {
                if (s[i].S == "(") depth++; else if (s[i].S == ")") depth--;
                else if (depth == 0 && s[i].Is("from") && from < 0) from = i;
                else if (depth == 0 && s[i].Is("where") && from > 0) { where = i; break; }
            }
            var alias = s[a].S;
            if (from > 0 && Joined(s, from, alias) is List<T> joined)
            {
                var q = new T('q', alias);
                var all = new List<T> { s[0], new T(' ', " ") }.Concat(joined).Concat(new[] { new T('r', " AS "), q, new T(' ', " ") }).Concat(s.Skip(set).Take(from - set))
                    .Concat(new[] { new T('r', " WHERE "), q, new T('r', ".ctid IN (SELECT "), q, new T('r', ".ctid FROM ") }).Concat(s.Skip(from + 1)).Concat(new[] { new T('r', ")") }).ToList();
                s.Clear();
                s.AddRange(all);
            }
            else if (from > 0)
            {
                var table = s.GetRange(from + 1, where - from - 1);
                s.RemoveRange(from, where - from);
                s.RemoveAt(a);
                s.InsertRange(a, table);
                s.Insert(a + table.Count, new T(' ', " "));
            }
            depth = 0;
            for (var i = s.FindIndex(t => t.Is("set")) + 1; i < s.Count; i++)
            {
                if (s[i].S == "(") depth++; else if (s[i].S == ")") depth--;
                if (depth != 0 || (s[i].K != 'q' && s[i].K != 'w')) continue;
                var p = Prev(s, i);
                var dot = Sig(s, i + 1);
                if (p >= 0 && (s[p].Is("set") || s[p].S == ",") && dot > 0 && s[dot].S == "." && s[i].S.Equals(alias, StringComparison.OrdinalIgnoreCase))
                    s.RemoveRange(i, dot - i + 1);
                if (s[i].Is("where")) break;
            }
        }

        // The table of alias when the FROM clause at from joins other tables (JOIN, APPLY or a comma), else null.
        static List<T> Joined(List<T> s, int from, string alias)
        {
            int depth = 0, asAt = -1;
            var join = false;
            for (var i = from + 1; i < s.Count && !(depth == 0 && s[i].Is("where")); i++)
            {
                if (s[i].S == "(") depth++; else if (s[i].S == ")") depth--;
                else if (depth == 0 && (s[i].Is("join") || s[i].Is("apply") || s[i].S == ",")) join = true;
                else if (depth == 0 && asAt < 0 && (s[i].K == 'q' || s[i].K == 'w') && s[i].S.Equals(alias, StringComparison.OrdinalIgnoreCase) && Prev(s, i) is int p && p > from && s[p].Is("as")) asAt = p;
            }
            return join && asAt > 0 ? s.GetRange(from + 1, asAt - from - 1) : null;
        }

        // CREATE TABLE / ALTER TABLE ADD column types, IDENTITY, CLUSTERED, index names (per table in SQL Server, per schema here), rowversion.
        static void Ddl(List<T> s, List<string> extra)
        {
            var tableAt = s.FindIndex(t => t.Is("table"));
            var create = s[0].Is("create");
            if (create && tableAt < 0)
            {
                var idx = s.FindIndex(t => t.Is("index"));
                var on = s.FindIndex(t => t.Is("on"));
                if (idx > 0 && on > idx)
                {
                    var n = Sig(s, idx + 1);
                    var name = s[n].S;
                    s[n] = new T('r', "IF NOT EXISTS " + Q(Last(s, on + 1) + "_" + name));
                }
                return;
            }
            if (tableAt < 0) return;
            var table = Last(s, tableAt + 1);
            int depth = 0;
            for (var i = tableAt; i < s.Count; i++)
            {
                var t = s[i];
                if (t.S == "(") depth++; else if (t.S == ")") depth--;
                if (t.Is("identity"))
                {
                    s[i] = new T('r', "GENERATED BY DEFAULT AS IDENTITY");
                    var n = Sig(s, i + 1);
                    if (n > 0 && s[n].S == "(") s.RemoveRange(n, Close(s, n) - n + 1);
                    continue;
                }
                // a column definition starts after "(" or "," of the CREATE TABLE list, or after ADD
                var p = Prev(s, i);
                var colStart = (t.K == 'q' || (t.K == 'w' && !Keywords.Contains(t.L))) && p >= 0 &&
                    ((create && depth == 1 && (s[p].S == "(" || s[p].S == ",")) || (!create && depth == 0 && s[p].Is("add")));
                if (!colStart) continue;
                var ty = Sig(s, i + 1);
                var end = TypeEnd(s, ty);
                var pg = PgType(s, ty, end);
                if (pg == "bytea" && (s[ty].L == "rowversion" || s[ty].L == "timestamp"))
                {
                    pg = "bytea DEFAULT tsql_rv()";
                    extra.Add($"CREATE TRIGGER {Q("rv_" + table)} BEFORE UPDATE ON {Q(table)} FOR EACH ROW EXECUTE FUNCTION tsql_rv_trg('{t.S.Replace("'", "''")}')");
                }
                s.RemoveRange(ty, end - ty);
                s.Insert(ty, new T('r', pg));
            }
        }

        static int TypeEnd(List<T> s, int ty)
        {
            var n = Sig(s, ty + 1);
            return n > 0 && s[n].S == "(" ? Close(s, n) + 1 : ty + 1;
        }

        static string PgType(List<T> s, int ty, int end)
        {
            var name = s[ty].L;
            var args = string.Concat(s.Skip(ty + 1).Take(end - ty - 1).Where(t => t.K != ' ').Select(t => t.S)).ToLowerInvariant();
            switch (name)
            {
                case "nvarchar": case "varchar": case "nchar": case "char":
                    return args == "" || args == "(max)" ? "text" : (name.EndsWith("char") && !name.Contains("var") ? "char" : "varchar") + args;
                case "ntext": case "text": case "xml": case "sql_variant": case "sysname": return "text";
                case "varbinary": case "binary": case "image": case "rowversion": case "timestamp": return "bytea";
                case "bit": return "boolean";
                case "tinyint": return "tinyint";
                // datetime, datetime2 and smalldatetime all become timestamp with microsecond
                // precision. SQL Server rounds datetime to about 1/300 second and smalldatetime to
                // the minute, and keeps 100-nanosecond steps for datetime2, so stored values can
                // differ in their last digits.
                case "datetime": case "datetime2": case "smalldatetime": return "timestamp";
                case "datetimeoffset": return "timestamptz";
                case "time": return "time";
                case "uniqueidentifier": return "uuid";
                case "float": return args != "" && int.Parse(args.Trim('(', ')')) <= 24 ? "real" : "float8";
                case "money": return "numeric(19,4)";
                case "smallmoney": return "numeric(10,4)";
                case "decimal": case "numeric": return "numeric" + args;
                default: return name + args;
            }
        }

        static string Last(List<T> s, int from)
        {
            // the last name of a possibly qualified name starting at from: [dbo].[T] -> T
            var i = Sig(s, from);
            var name = s[i].S;
            while (Sig(s, i + 1) > 0 && s[Sig(s, i + 1)].S == ".") { i = Sig(s, Sig(s, i + 1) + 1); name = s[i].S; }
            return name;
        }

        static string Emit(List<T> s)
        {
            Rewrite(s);
            var sb = new StringBuilder();
            for (var i = 0; i < s.Count; i++)
            {
                var t = s[i];
                var next = Sig(s, i + 1);
                switch (t.K)
                {
                    case 'q':
                    case 'w':
                        if (t.L == "dbo" && next > 0 && s[next].S == ".") { i = next; continue; }
                        // CLUSTERED and NONCLUSTERED are dropped, so no physical row order is kept
                        // as in SQL Server. LIKE always becomes ILIKE, which is case-insensitive
                        // whatever the column's collation, while SQL Server's case sensitivity
                        // follows the collation.
                        if (t.K == 'w' && Keywords.Contains(t.L))
                            sb.Append(t.L == "clustered" || t.L == "nonclustered" ? "" : t.L == "like" ? "ILIKE" : t.L == "asc" ? "ASC NULLS FIRST" : t.L == "desc" ? "DESC NULLS LAST" : t.S);
                        else if (t.K == 'w' && next > 0 && s[next].S == "(" && !IsNamePosition(s, i))
                            sb.Append(Functions.TryGetValue(t.L, out var f) ? f : t.L);
                        else sb.Append(Q(t.S));
                        break;
                    case 'v':
                        switch (t.L)
                        {
                            case "@@identity": sb.Append("lastval()"); break;
                            // @@VERSION yields a fixed literal here, not the running server's real
                            // version text.
                            case "@@version": sb.Append("'Microsoft SQL Server 2016 (ObvoRa stand-in on PostgreSQL)'"); break;
                            case "@@spid": sb.Append("pg_backend_pid()"); break;
                            case "@@rowcount": sb.Append(RowCount); break;
                            // @@TRANCOUNT is always 0 in this stub, even inside an open
                            // transaction, whereas SQL Server returns the number of active BEGIN
                            // TRANSACTION levels.
                            case "@@trancount": sb.Append("0"); break;
                            // @@DATEFIRST is fixed at 7 here. In SQL Server it follows SET
                            // DATEFIRST and the session language, but SET is a no-op in this stub.
                            case "@@datefirst": sb.Append("7"); break;
                            default: sb.Append(t.S); break;
                        }
                        break;
                    default: sb.Append(t.S); break;
                }
            }
            return sb.ToString().Trim();
        }

        static bool IsNamePosition(List<T> s, int i)
        {
            var p = Prev(s, i);
            return p >= 0 && (s[p].S == "." || s[p].Is("into") || s[p].Is("table") || s[p].Is("on") || s[p].Is("references") || s[p].Is("update")
                || s[p].Is("from") || s[p].Is("join") || s[p].Is("index"));
        }

        // Token-level rewrites that need structure: TOP, APPLY, CAST/CONVERT types, date-part arguments.
        static void Rewrite(List<T> s)
        {
            for (var i = 0; i < s.Count; i++)
            {
                var t = s[i];
                if (t.K != 'w') continue;
                var n = Sig(s, i + 1);
                switch (t.L)
                {
                    case "top":
                    {
                        List<T> expr;
                        int after;
                        if (s[n].S == "(") { var c = Close(s, n); expr = s.GetRange(n, c - n + 1); after = c + 1; }
                        else { expr = new List<T> { s[n] }; after = n + 1; }
                        var m = Sig(s, after);
                        if (m > 0 && s[m].Is("percent")) after = m + 1;
                        s.RemoveRange(i, after - i);
                        int depth = 0, j = i;
                        for (; j < s.Count; j++)
                        {
                            if (s[j].S == "(") depth++;
                            else if (s[j].S == ")" && --depth < 0) break;
                            else if (depth == 0 && (s[j].Is("union") || s[j].Is("except") || s[j].Is("intersect"))) break;
                        }
                        s.Insert(j, new T('r', " LIMIT " + Emit(expr) + " "));
                        i--;
                        break;
                    }
                    case "cross":
                    case "outer":
                        if (n > 0 && s[n].Is("apply"))
                        {
                            s.RemoveRange(i, n - i + 1);
                            s.Insert(i, new T('r', t.L == "cross" ? "CROSS JOIN LATERAL" : "LEFT JOIN LATERAL"));
                            if (t.L == "outer")
                            {
                                var o = Sig(s, i + 1);
                                var end = s[o].S == "(" ? Close(s, o) : o;
                                var a = Sig(s, end + 1);
                                if (a > 0 && s[a].Is("as")) a = Sig(s, a + 1);
                                if (a > 0 && (s[a].K == 'q' || (s[a].K == 'w' && !Keywords.Contains(s[a].L)))) end = a;
                                s.Insert(end + 1, new T('r', " ON TRUE"));
                            }
                        }
                        break;
                    case "dateadd":
                    case "datediff":
                    case "datepart":
                    case "datename":
                        if (n > 0 && s[n].S == "(")
                        {
                            var a = Sig(s, n + 1);
                            if (s[a].K == 'w' || s[a].K == 'q') s[a] = new T('s', "'" + s[a].L + "'");
                            for (int j = a + 1, d = 0; j < s.Count && d >= 0; j++) // date literals: '2024-01-31' -> '2024-01-31'::timestamp
                            {
                                if (s[j].S == "(") d++; else if (s[j].S == ")") d--;
                                else if (d == 0 && s[j].K == 's' && s[Prev(s, j)].S == "," && Sig(s, j + 1) is int e && e > 0 && (s[e].S == "," || s[e].S == ")")) s[j] = new T('r', s[j].S + "::timestamp");
                            }
                        }
                        break;
                    case "cast":
                        if (n > 0 && s[n].S == "(")
                        {
                            var c = Close(s, n);
                            var asAt = -1;
                            for (int j = n + 1, d = 0; j < c; j++)
                            {
                                if (s[j].S == "(") d++; else if (s[j].S == ")") d--;
                                else if (d == 0 && s[j].Is("as")) asAt = j;
                            }
                            if (asAt > 0)
                            {
                                var ty = Sig(s, asAt + 1);
                                var pg = PgType(s, ty, c);
                                s.RemoveRange(ty, c - ty);
                                s.Insert(ty, new T('r', pg));
                            }
                        }
                        break;
                    case "convert":
                        if (n > 0 && s[n].S == "(")
                        {
                            // CONVERT(type, expr[, style]) -> CAST(expr AS type); style 102 (yyyy.mm.dd) is how EF truncates dates.
                            var c = Close(s, n);
                            var ty = Sig(s, n + 1);
                            var te = TypeEnd(s, ty);
                            var pg = PgType(s, ty, te);
                            var comma = Sig(s, te);
                            int styleComma = -1;
                            for (int j = comma + 1, d = 0; j < c; j++)
                            {
                                if (s[j].S == "(") d++; else if (s[j].S == ")") d--;
                                else if (d == 0 && s[j].S == ",") styleComma = j;
                            }
                            var exprEnd = styleComma > 0 ? styleComma : c;
                            var style = styleComma > 0 ? string.Concat(s.Skip(styleComma + 1).Take(c - styleComma - 1).Select(x => x.S)).Trim() : "";
                            var expr = s.GetRange(comma + 1, exprEnd - comma - 1);
                            string pre = "CAST(", post = " AS " + pg + ")";
                            if (style == "102" && (pg == "text" || pg.StartsWith("varchar"))) { pre = "to_char("; post = ", 'YYYY.MM.DD')"; }
                            else if (style == "102") { pre = "CAST(to_timestamp("; post = ", 'YYYY.MM.DD') AS " + pg + ")"; }
                            s.RemoveRange(i, c - i + 1);
                            s.Insert(i, new T('r', post));
                            s.InsertRange(i, expr);
                            s.Insert(i, new T('r', pre));
                        }
                        break;
                }
            }
        }

        static int Sig(List<T> s, int i) { for (; i < s.Count; i++) if (s[i].K != ' ') return i; return -1; }
        static int Prev(List<T> s, int i) { for (i--; i >= 0; i--) if (s[i].K != ' ') return i; return -1; }

        static int Close(List<T> s, int open)
        {
            for (int i = open, d = 0; i < s.Count; i++)
            {
                if (s[i].S == "(") d++;
                else if (s[i].S == ")" && --d == 0) return i;
            }
            throw new FormatException("Unbalanced parentheses.");
        }

        static List<List<T>> Split(List<T> tokens)
        {
            var all = new List<List<T>>();
            var cur = new List<T>();
            var blocks = new Stack<int>();
            int depth = 0, cases = 0;
            bool insertOpen = false;
            void Flush() { if (cur.Any(x => x.K != ' ')) all.Add(cur); cur = new List<T>(); insertOpen = false; }
            for (var k = 0; k < tokens.Count; k++)
            {
                var t = tokens[k];
                if (t.S == "(" && t.K == 'p') depth++;
                if (t.S == ")" && t.K == 'p') depth--;
                var l = t.K == 'w' ? t.L : null;
                var first = cur.Count > 0 ? cur[0].L : null;
                if (first == "create" && cur.Any(x => x.Is("trigger"))) { cur.Add(t); continue; } // the trigger body is the rest of the batch
                if (l == "case") cases++;
                var n = Sig(tokens, k + 1);
                if (depth == 0 && l == "begin" && !(n > 0 && (tokens[n].Is("tran") || tokens[n].Is("transaction"))))
                {
                    Flush();
                    blocks.Push(all.Count);
                    continue;
                }
                if (depth == 0 && l == "end" && cases == 0 && blocks.Count > 0)
                {
                    Flush();
                    var start = blocks.Pop();
                    if (start > 0 && (all[start - 1][0].Is("if") || all[start - 1][0].Is("else"))) all[start - 1].Add(new T('#', (all.Count - start).ToString()));
                    continue;
                }
                if (l == "end" && cases > 0) cases--;
                if (depth == 0 && l == "else" && cases == 0)
                {
                    Flush();
                    all.Add(new List<T> { t });
                    continue;
                }
                var p = Prev(cur, cur.Count);
                var prev = p >= 0 ? cur[p].L : "";
                var split = t.S == ";" && t.K == 'p';
                if (!split && depth == 0 && l != null && Starters.Contains(l) && cur.Count > 0)
                {
                    split = true;
                    if (l == "select" && (insertOpen || new[] { "union", "all", "except", "intersect", "as", "(" }.Contains(prev))) split = false;
                    if ((l == "set" && (first == "update" || first == "alter")) || ((l == "drop" || l == "add") && first == "alter")) split = false;
                    if ((l == "update" || l == "delete" || l == "insert") && (prev == "on" || prev == "," || prev == "after" || prev == "for")) split = false;
                    if (first == "if" && cur.Count(x => x.K != ' ') == 1) split = false;
                    if ((first == "exec" || first == "execute") && l == "sp_executesql") split = false;
                }
                if (split)
                {
                    Flush();
                    if (t.S == ";") continue;
                }
                if (cur.Count == 0 && t.K == ' ') continue;
                if (cur.Count == 0 && l == "insert") insertOpen = true;
                if (insertOpen && depth == 0 && (l == "values" || l == "select" || l == "default")) insertOpen = l == "select" && cur.Count == 0;
                cur.Add(t);
            }
            Flush();
            return all;
        }

        static List<T> Tokenize(string q)
        {
            var r = new List<T>();
            for (var i = 0; i < q.Length;)
            {
                var c = q[i];
                int j = i + 1;
                if (char.IsWhiteSpace(c)) { while (j < q.Length && char.IsWhiteSpace(q[j])) j++; r.Add(new T(' ', " ")); }
                else if (c == '-' && j < q.Length && q[j] == '-') { while (j < q.Length && q[j] != '\n') j++; r.Add(new T(' ', " ")); }
                else if (c == '/' && j < q.Length && q[j] == '*') { j = q.IndexOf("*/", j + 1, StringComparison.Ordinal); j = j < 0 ? q.Length : j + 2; r.Add(new T(' ', " ")); }
                else if (c == '\'' || ((c == 'N' || c == 'n') && j < q.Length && q[j] == '\''))
                {
                    var start = c == '\'' ? i : i + 1;
                    for (j = start + 1; j < q.Length; j++) if (q[j] == '\'') { if (j + 1 < q.Length && q[j + 1] == '\'') j++; else break; }
                    r.Add(new T('s', q.Substring(start, ++j - start)));
                }
                else if (c == '[' || c == '"')
                {
                    var close = c == '[' ? ']' : '"';
                    var sb = new StringBuilder();
                    for (; j < q.Length; j++) { if (q[j] == close) { if (j + 1 < q.Length && q[j + 1] == close) j++; else break; } sb.Append(q[j]); }
                    j++;
                    r.Add(new T('q', sb.ToString()));
                }
                else if (c == '0' && j < q.Length && (q[j] == 'x' || q[j] == 'X'))
                {
                    j++;
                    while (j < q.Length && Uri.IsHexDigit(q[j])) j++;
                    r.Add(new T('n', "'\\x" + q.Substring(i + 2, j - i - 2) + "'::bytea"));
                }
                else if (char.IsDigit(c) || (c == '.' && j < q.Length && char.IsDigit(q[j])))
                {
                    while (j < q.Length && (char.IsDigit(q[j]) || q[j] == '.' || ((q[j] == 'e' || q[j] == 'E') && j + 1 < q.Length && (char.IsDigit(q[j + 1]) || q[j + 1] == '-' || q[j + 1] == '+')))) j += q[j] == 'e' || q[j] == 'E' ? 2 : 1;
                    r.Add(new T('n', q.Substring(i, j - i)));
                }
                else if (c == '@' || char.IsLetter(c) || c == '_' || c == '#')
                {
                    while (j < q.Length && (char.IsLetterOrDigit(q[j]) || q[j] == '_' || q[j] == '@' || q[j] == '$' || q[j] == '#')) j++;
                    r.Add(new T(c == '@' ? 'v' : 'w', q.Substring(i, j - i)));
                }
                else
                {
                    if (j < q.Length && (q.Substring(i, 2) is var two) && (two == "<>" || two == "<=" || two == ">=" || two == "!=")) j++;
                    r.Add(new T('p', q.Substring(i, j - i)));
                }
                i = j;
            }
            return r;
        }
    }
}
