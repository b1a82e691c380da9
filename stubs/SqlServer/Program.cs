// Stand-in for Microsoft SQL Server (the product's database server): listens on 127.0.0.1 (port from the
// "Port" appSetting or the first argument) and speaks TDS 7.4 as Mono's SqlClient does (MS-TDS: PRELOGIN without
// encryption, LOGIN7, SQL batches, RPC sp_executesql, transaction manager requests, attention). Every statement is
// turned into PostgreSQL by Translator and run through Npgsql, one PostgreSQL database per Initial Catalog.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Npgsql;

namespace ObvoRa.Stubs.SqlServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var port = int.Parse(args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["Port"]);
            Pg.Server = args.Length > 1 ? args[1] : ConfigurationManager.AppSettings["PostgreSql"];
            Pg.Ensure("master");
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
            while (true)
            {
                var client = listener.AcceptTcpClient();
                new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
            }
        }
    }

    /// <summary>PostgreSQL side: connection strings, database creation and the T-SQL support objects of each database.</summary>
    public static class Pg
    {
        public static string Server;
        static readonly HashSet<string> Ready = new HashSet<string>();

        public static string Cs(string db) => new NpgsqlConnectionStringBuilder(Server) { Database = db, Enlist = false, NoResetOnClose = true }.ToString();

        public static NpgsqlConnection Open(NpgsqlConnection c)
        {
            if (c.FullState != System.Data.ConnectionState.Open) { c.Close(); c.Open(); }
            return c;
        }

        /// <summary>The PostgreSQL database of a catalog name (SQL Server compares them without case), or null.</summary>
        public static string Find(string db)
        {
            using (var c = new NpgsqlConnection(Cs("postgres")))
            using (var cmd = new NpgsqlCommand("SELECT datname FROM pg_database WHERE lower(datname) = lower(@n) ORDER BY datname <> @n LIMIT 1", c))
            {
                c.Open();
                cmd.Parameters.AddWithValue("n", db);
                return (string)cmd.ExecuteScalar();
            }
        }

        public static void Admin(string sql)
        {
            using (var c = new NpgsqlConnection(Cs("postgres")))
            using (var cmd = new NpgsqlCommand(sql, c)) { c.Open(); cmd.ExecuteNonQuery(); }
        }

        /// <summary>Creates the database if missing and installs the T-SQL functions, operators and catalog views once per process.</summary>
        public static void Ensure(string db)
        {
            lock (Ready)
            {
                if (Ready.Contains(db)) return;
                if (Find(db) == null) Admin("CREATE DATABASE " + Translator.Q(db));
                using (var c = new NpgsqlConnection(Cs(db)))
                using (var cmd = new NpgsqlCommand(Support, c)) { c.Open(); cmd.ExecuteNonQuery(); }
                Ready.Add(db);
            }
        }

        public static void Drop(string db)
        {
            lock (Ready) { Ready.Remove(db); Admin("DROP DATABASE IF EXISTS " + Translator.Q(db) + " WITH (FORCE)"); NpgsqlConnection.ClearAllPools(); }
        }

        /// <summary>BACKUP DATABASE: a pg_dump archive (custom format) of the database in the given file.</summary>
        public static void Dump(string[] dbAndFile)
        {
            var b = new NpgsqlConnectionStringBuilder(Server);
            var psi = new System.Diagnostics.ProcessStartInfo("pg_dump", $"-Fc -h {b.Host} -p {b.Port} -U {b.Username} -f \"{dbAndFile[1]}\" \"{dbAndFile[0]}\"") { UseShellExecute = false, RedirectStandardError = true };
            psi.EnvironmentVariables["PGPASSWORD"] = b.Password ?? "";
            using (var p = System.Diagnostics.Process.Start(psi))
            {
                var err = p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0) throw new InvalidOperationException("BACKUP DATABASE failed: " + err);
            }
        }

        /// <summary>
        /// Several of these T-SQL helpers behave otherwise than SQL Server's: newsequentialid gives
        /// random rather than increasing GUIDs, str ignores its length argument and pads nothing,
        /// scope_identity returns lastval (the last sequence value fetched anywhere in the session,
        /// not the last identity of the current scope), and serverproperty answers only
        /// EngineEdition, as 3, giving null for every other property.
        /// </summary>
        const string Support = @"
UPDATE pg_cast SET castcontext = 'a' WHERE castsource = 'int4'::regtype AND casttarget = 'bool'::regtype;
CREATE SCHEMA IF NOT EXISTS sys;
CREATE OR REPLACE VIEW sys.databases AS SELECT datname::text AS name, oid::int AS database_id FROM pg_database;
CREATE SCHEMA IF NOT EXISTS ""INFORMATION_SCHEMA"";
CREATE OR REPLACE VIEW ""INFORMATION_SCHEMA"".""TABLES"" AS SELECT current_database()::text AS ""TABLE_CATALOG"",
 (CASE table_schema WHEN 'public' THEN 'dbo' ELSE table_schema END)::text AS ""TABLE_SCHEMA"", table_name::text AS ""TABLE_NAME"",
 (CASE table_type WHEN 'VIEW' THEN 'VIEW' ELSE 'BASE TABLE' END)::text AS ""TABLE_TYPE""
 FROM information_schema.tables WHERE table_schema NOT IN ('pg_catalog', 'information_schema', 'sys', 'INFORMATION_SCHEMA');
CREATE OR REPLACE VIEW ""INFORMATION_SCHEMA"".""COLUMNS"" AS SELECT (CASE table_schema WHEN 'public' THEN 'dbo' ELSE table_schema END)::text AS ""TABLE_SCHEMA"",
 table_name::text AS ""TABLE_NAME"", column_name::text AS ""COLUMN_NAME"" FROM information_schema.columns WHERE table_schema = 'public';
CREATE OR REPLACE VIEW public.sysindexes AS SELECT indexname::text AS name FROM pg_indexes WHERE schemaname = 'public';
CREATE OR REPLACE FUNCTION getdate() RETURNS timestamp LANGUAGE sql AS 'SELECT localtimestamp';
CREATE OR REPLACE FUNCTION sysdatetime() RETURNS timestamp LANGUAGE sql AS 'SELECT localtimestamp';
CREATE OR REPLACE FUNCTION getutcdate() RETURNS timestamp LANGUAGE sql AS 'SELECT timezone(''utc'', now())';
CREATE OR REPLACE FUNCTION sysutcdatetime() RETURNS timestamp LANGUAGE sql AS 'SELECT timezone(''utc'', now())';
CREATE OR REPLACE FUNCTION len(text) RETURNS int LANGUAGE sql IMMUTABLE AS 'SELECT length(rtrim($1))';
CREATE OR REPLACE FUNCTION datalength(text) RETURNS int LANGUAGE sql IMMUTABLE AS 'SELECT 2 * length($1)';
CREATE OR REPLACE FUNCTION datalength(bytea) RETURNS int LANGUAGE sql IMMUTABLE AS 'SELECT length($1)';
CREATE OR REPLACE FUNCTION charindex(text, text) RETURNS int LANGUAGE sql IMMUTABLE AS 'SELECT strpos($2, $1)';
CREATE OR REPLACE FUNCTION charindex(text, text, bigint) RETURNS int LANGUAGE sql IMMUTABLE AS
 'SELECT CASE WHEN $3 <= 1 THEN strpos($2, $1) ELSE coalesce(nullif(strpos(substr($2, $3::int), $1), 0) + $3::int - 1, 0) END';
CREATE OR REPLACE FUNCTION replicate(text, bigint) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT repeat($1, $2::int)';
CREATE OR REPLACE FUNCTION str(float8, int DEFAULT 10, int DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT round($1::numeric, $3)::text';
CREATE OR REPLACE FUNCTION round(float8, int) RETURNS float8 LANGUAGE sql IMMUTABLE AS 'SELECT round($1::numeric, $2)::float8';
CREATE OR REPLACE FUNCTION square(float8) RETURNS float8 LANGUAGE sql IMMUTABLE AS 'SELECT $1 * $1';
CREATE OR REPLACE FUNCTION newid() RETURNS uuid LANGUAGE sql AS 'SELECT gen_random_uuid()';
CREATE OR REPLACE FUNCTION newsequentialid() RETURNS uuid LANGUAGE sql AS 'SELECT gen_random_uuid()';
CREATE OR REPLACE FUNCTION serverproperty(text) RETURNS int LANGUAGE sql AS $$SELECT CASE lower($1) WHEN 'engineedition' THEN 3 END$$;
CREATE OR REPLACE FUNCTION db_id(text) RETURNS int LANGUAGE sql AS 'SELECT oid::int FROM pg_database WHERE datname = $1';
CREATE OR REPLACE FUNCTION db_id() RETURNS int LANGUAGE sql AS 'SELECT oid::int FROM pg_database WHERE datname = current_database()';
CREATE OR REPLACE FUNCTION db_name() RETURNS text LANGUAGE sql AS 'SELECT current_database()::text';
CREATE OR REPLACE FUNCTION tsql_name(text) RETURNS text LANGUAGE sql IMMUTABLE AS $$SELECT regexp_replace(regexp_replace($1, '^\[?dbo\]?\.', '', 'i'), '^\[(.*)\]$', '\1')$$;
CREATE OR REPLACE FUNCTION object_id(text, text DEFAULT NULL) RETURNS int LANGUAGE sql AS $$SELECT coalesce(
 (SELECT oid::int FROM pg_class WHERE relname = tsql_name($1) AND relnamespace = 'public'::regnamespace LIMIT 1),
 (SELECT oid::int FROM pg_constraint WHERE conname = tsql_name($1) LIMIT 1),
 (SELECT oid::int FROM pg_trigger WHERE tgname = tsql_name($1) LIMIT 1))$$;
CREATE OR REPLACE FUNCTION objectproperty(int, text) RETURNS int LANGUAGE sql STRICT AS
 $$SELECT CASE lower($2) WHEN 'istrigger' THEN (SELECT count(*)::int FROM pg_trigger WHERE oid = $1) WHEN 'isconstraint' THEN (SELECT count(*)::int FROM pg_constraint WHERE oid = $1) END$$;
CREATE OR REPLACE FUNCTION scope_identity() RETURNS numeric LANGUAGE sql AS 'SELECT lastval()::numeric';
CREATE OR REPLACE FUNCTION tsql_part(text) RETURNS text LANGUAGE sql IMMUTABLE AS $$SELECT CASE lower($1)
 WHEN 'yy' THEN 'year' WHEN 'yyyy' THEN 'year' WHEN 'qq' THEN 'quarter' WHEN 'q' THEN 'quarter' WHEN 'mm' THEN 'month' WHEN 'm' THEN 'month'
 WHEN 'dy' THEN 'dayofyear' WHEN 'y' THEN 'dayofyear' WHEN 'dd' THEN 'day' WHEN 'd' THEN 'day' WHEN 'wk' THEN 'week' WHEN 'ww' THEN 'week'
 WHEN 'dw' THEN 'weekday' WHEN 'hh' THEN 'hour' WHEN 'mi' THEN 'minute' WHEN 'n' THEN 'minute' WHEN 'ss' THEN 'second' WHEN 's' THEN 'second'
 WHEN 'ms' THEN 'millisecond' WHEN 'mcs' THEN 'microsecond' ELSE lower($1) END$$;
CREATE OR REPLACE FUNCTION dateadd(text, float8, timestamp) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$SELECT CASE tsql_part($1)
 WHEN 'quarter' THEN $3 + trunc($2) * 3 * interval '1 month' WHEN 'dayofyear' THEN $3 + trunc($2) * interval '1 day'
 WHEN 'weekday' THEN $3 + trunc($2) * interval '1 day' WHEN 'nanosecond' THEN $3 ELSE $3 + trunc($2) * ('1 ' || tsql_part($1))::interval END$$;
CREATE OR REPLACE FUNCTION datediff(text, timestamp, timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $$SELECT (CASE tsql_part($1)
 WHEN 'year' THEN date_part('year', $3) - date_part('year', $2)
 WHEN 'quarter' THEN (date_part('year', $3) * 4 + date_part('quarter', $3)) - (date_part('year', $2) * 4 + date_part('quarter', $2))
 WHEN 'month' THEN (date_part('year', $3) * 12 + date_part('month', $3)) - (date_part('year', $2) * 12 + date_part('month', $2))
 WHEN 'week' THEN (($3::date - date_part('dow', $3)::int) - ($2::date - date_part('dow', $2)::int)) / 7
 WHEN 'hour' THEN (date_part('epoch', date_trunc('hour', $3)) - date_part('epoch', date_trunc('hour', $2))) / 3600
 WHEN 'minute' THEN (date_part('epoch', date_trunc('minute', $3)) - date_part('epoch', date_trunc('minute', $2))) / 60
 WHEN 'second' THEN date_part('epoch', date_trunc('second', $3)) - date_part('epoch', date_trunc('second', $2))
 WHEN 'millisecond' THEN (date_part('epoch', date_trunc('milliseconds', $3)) - date_part('epoch', date_trunc('milliseconds', $2))) * 1000
 ELSE $3::date - $2::date END)::int$$;
CREATE OR REPLACE FUNCTION datepart(text, timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $$SELECT (CASE tsql_part($1)
 WHEN 'weekday' THEN date_part('dow', $2) + 1 WHEN 'dayofyear' THEN date_part('doy', $2) WHEN 'second' THEN floor(date_part('second', $2))
 WHEN 'millisecond' THEN floor(date_part('milliseconds', $2))::int % 1000 WHEN 'iso_week' THEN date_part('week', $2)
 WHEN 'week' THEN floor((date_part('doy', $2) + date_part('dow', date_trunc('year', $2)) - 1) / 7) + 1
 ELSE date_part(tsql_part($1), $2) END)::int$$;
CREATE OR REPLACE FUNCTION datepart(text, time) RETURNS int LANGUAGE sql IMMUTABLE AS 'SELECT datepart($1, ''2000-01-01''::date + $2)';
CREATE OR REPLACE FUNCTION tsql_count(int, anyelement) RETURNS int LANGUAGE sql STRICT IMMUTABLE AS 'SELECT $1 + 1';
CREATE OR REPLACE FUNCTION tsql_booleq(boolean, int) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT $1 = ($2 <> 0)';
CREATE OR REPLACE FUNCTION tsql_boolne(boolean, int) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT $1 <> ($2 <> 0)';
CREATE OR REPLACE FUNCTION tsql_inteq(int, boolean) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT $2 = ($1 <> 0)';
CREATE OR REPLACE FUNCTION tsql_intne(int, boolean) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT $2 <> ($1 <> 0)';
CREATE SEQUENCE IF NOT EXISTS tsql_rv;
CREATE OR REPLACE FUNCTION tsql_rv() RETURNS bytea LANGUAGE sql AS $$SELECT int8send(nextval('tsql_rv'))$$;
CREATE OR REPLACE FUNCTION tsql_rv_trg() RETURNS trigger LANGUAGE plpgsql AS
 $$BEGIN NEW := jsonb_populate_record(NEW, jsonb_build_object(TG_ARGV[0], '\x' || encode(tsql_rv(), 'hex'))); RETURN NEW; END$$;
DO $$BEGIN CREATE DOMAIN tinyint AS smallint CHECK (VALUE BETWEEN 0 AND 255); EXCEPTION WHEN duplicate_object THEN END$$;
DO $$BEGIN
 IF NOT EXISTS (SELECT 1 FROM pg_proc WHERE proname = 'tsql_count' AND prokind = 'a') THEN
  CREATE AGGREGATE tsql_count(*) (sfunc = int4inc, stype = int, initcond = '0');
  CREATE AGGREGATE tsql_count(anyelement) (sfunc = tsql_count, stype = int, initcond = '0');
  CREATE AGGREGATE tsql_sum(int) (sfunc = int4pl, stype = int);
  CREATE AGGREGATE tsql_sum(bigint) (sfunc = int8pl, stype = bigint);
  CREATE AGGREGATE tsql_sum(numeric) (sfunc = numeric_add, stype = numeric);
  CREATE AGGREGATE tsql_sum(real) (sfunc = float4pl, stype = real);
  CREATE AGGREGATE tsql_sum(float8) (sfunc = float8pl, stype = float8);
  CREATE OPERATOR = (leftarg = boolean, rightarg = int, function = tsql_booleq);
  CREATE OPERATOR <> (leftarg = boolean, rightarg = int, function = tsql_boolne);
  CREATE OPERATOR = (leftarg = int, rightarg = boolean, function = tsql_inteq);
  CREATE OPERATOR <> (leftarg = int, rightarg = boolean, function = tsql_intne);
  CREATE OPERATOR + (leftarg = text, rightarg = text, function = textcat);
 END IF;
END$$;";
    }

    public class TsqlException : Exception
    {
        public readonly int Number;
        public TsqlException(int number, string message) : base(message) { Number = number; }
    }

    /// <summary>One client connection: reads TDS messages and answers them.</summary>
    public class Session
    {
        const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
        internal static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // Latin1_General (LCID 1033), code page 1252
        readonly TcpClient _tcp;
        readonly Stream _net;
        int _packetSize = 4096;
        NpgsqlConnection _pg; // held only while a transaction is open; otherwise back in Npgsql's pool between requests
        NpgsqlTransaction _tx;
        long _txId, _rowCount; // _rowCount: @@ROWCOUNT, the rows of the last statement run
        string _sql, _pgSql; // the request being run and its PostgreSQL form, written to the log on errors
        readonly MemoryStream _out = new MemoryStream();
        BinaryWriter W;

        public Session(TcpClient tcp) { _tcp = tcp; tcp.NoDelay = true; _net = tcp.GetStream(); W = new BinaryWriter(_out, Encoding.Unicode); }

        public void Run()
        {
            try
            {
                while (true)
                {
                    var msg = Read(out var type, out var status);
                    if (msg == null) break;
                    var r = new BinaryReader(new MemoryStream(msg), Encoding.Unicode);
                    try
                    {
                        // A reset flag is acted on only while a transaction is open, and then it
                        // only drops that transaction. SQL Server resets the whole session state
                        // to that of a fresh login on each such request.
                        if ((status & 0x18) != 0 && _tx != null) { _tx = null; _pg.Close(); } // connection reset from SqlClient's pool
                        // Only these message types are answered, and any other, such as a bulk
                        // load, gets an error. SQL Server accepts bulk loads.
                        switch (type)
                        {
                            case 18: PreLogin(); break;
                            case 16: Login(msg); break;
                            case 1: SkipHeaders(r); Execute(Encoding.Unicode.GetString(msg, (int)r.BaseStream.Position, msg.Length - (int)r.BaseStream.Position), null, false); break;
                            case 3: Rpc(r); break;
                            case 14: Transaction(r); break;
                            // An attention gets an immediate DONE with the attention flag 0x20,
                            // and nothing is cancelled. The previous request has already been
                            // answered in full before this message is read, whereas SQL Server
                            // stops the batch that is running.
                            case 6: DoneToken(Done, 0x20, 0); break;
                        default: throw new NotSupportedException("TDS message type " + type);
                        }
                    }
                    catch (Exception e) when (!(e is IOException)) { Fail(e, type == 3 ? DoneProc : Done); }
                    if (_tx == null) _pg?.Close();
                    Flush();
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is EndOfStreamException) { }
            catch (Exception e) { Console.Error.WriteLine(e); }
            finally { _pg?.Dispose(); _tcp.Close(); }
        }

        byte[] Read(out byte type, out byte status)
        {
            var body = new MemoryStream();
            var h = new byte[8];
            type = status = 0;
            do
            {
                if (!Fill(h, 8)) return null;
                type = h[0]; status = h[1];
                var len = (h[2] << 8 | h[3]) - 8;
                var b = new byte[len];
                if (!Fill(b, len)) return null;
                body.Write(b, 0, len);
            } while ((h[1] & 1) == 0);
            return body.ToArray();
        }

        bool Fill(byte[] b, int n)
        {
            for (int o = 0, k; o < n; o += k) if ((k = _net.Read(b, o, n - o)) <= 0) return false;
            return true;
        }

        void Flush()
        {
            var data = _out.ToArray();
            _out.SetLength(0);
            var max = _packetSize - 8;
            for (var o = 0; o < data.Length || o == 0; o += max)
            {
                var n = Math.Min(max, data.Length - o);
                var last = o + n >= data.Length;
                var packet = new byte[n + 8];
                packet[0] = 4; packet[1] = (byte)(last ? 1 : 0); packet[2] = (byte)((n + 8) >> 8); packet[3] = (byte)(n + 8); packet[6] = 1;
                Buffer.BlockCopy(data, o, packet, 8, n);
                _net.Write(packet, 0, packet.Length);
                if (last) break;
            }
        }

        void PreLogin()
        {
            // VERSION, ENCRYPTION (2 = not supported), INSTOPT, THREADID, MARS; option table then data.
            byte[][] opts = { new byte[] { 13, 0, 0x0F, 0xA0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
            int off = opts.Length * 5 + 1;
            for (var i = 0; i < opts.Length; i++) { W.Write((byte)i); W.Write((byte)(off >> 8)); W.Write((byte)off); W.Write((byte)0); W.Write((byte)opts[i].Length); off += opts[i].Length; }
            W.Write((byte)0xFF);
            foreach (var o in opts) W.Write(o);
        }

        /// <summary>
        /// Neither the user nor the password is checked, so any login succeeds if its database
        /// exists. SQL Server authenticates the login and refuses bad credentials with error 18456.
        /// </summary>
        void Login(byte[] m)
        {
            string Str(int at) { int ib = BitConverter.ToUInt16(m, at), cch = BitConverter.ToUInt16(m, at + 2); return Encoding.Unicode.GetString(m, ib, cch * 2); }
            _packetSize = Math.Max(512, BitConverter.ToInt32(m, 8));
            var db = Str(68);
            if (db.Length == 0) db = "master";
            try
            {
                var found = db.Equals("master", StringComparison.OrdinalIgnoreCase) ? "master" : Pg.Find(db);
                if (found == null)
                {
                    Error(4060, $"Cannot open database \"{db}\" requested by the login. The login failed.", 11);
                    Error(18456, "Login failed for user '" + Str(40) + "'.", 14);
                    DoneToken(Done, 2, 0);
                    return;
                }
                Open(db = found);
            }
            catch (Exception e) { Error(4060, e.Message, 11); DoneToken(Done, 2, 0); return; }
            EnvChange(1, db, "master");
            EnvChange(2, "us_english", "");
            // The collation sent is always Latin1_General with code page 1252, whatever the
            // PostgreSQL database uses. SQL Server reports the database's own collation.
            Token(0xE3, w => { w.Write((byte)7); w.Write((byte)5); w.Write(Collation); w.Write((byte)0); });
            EnvChange(4, _packetSize.ToString(), "4096");
            Token(0xAD, w => { w.Write((byte)1); w.Write(new byte[] { 0x74, 0, 0, 4 }); BVarChar(w, "Microsoft SQL Server"); w.Write(new byte[] { 13, 0, 0x0F, 0xA0 }); });
            DoneToken(Done, 0, 0);
        }

        void Open(string db)
        {
            Pg.Ensure(db);
            _pg?.Dispose();
            _pg = new NpgsqlConnection(Pg.Cs(db));
            Pg.Open(_pg);
        }

        static void SkipHeaders(BinaryReader r)
        {
            var total = r.ReadInt32();
            r.BaseStream.Position = total;
        }

        void Rpc(BinaryReader r)
        {
            SkipHeaders(r);
            var nameLen = r.ReadUInt16();
            string proc = nameLen == 0xFFFF ? (r.ReadUInt16() == 10 ? "sp_executesql" : "?") : new string(r.ReadChars(nameLen));
            r.ReadUInt16();
            var ps = new List<NpgsqlParameter>();
            while (r.BaseStream.Position < r.BaseStream.Length)
            {
                var name = new string(r.ReadChars(r.ReadByte()));
                r.ReadByte();
                ps.Add(Params.Read(r, name));
            }
            // Only sp_executesql is run, and any other procedure name is answered with error 2812.
            // SQL Server runs any stored procedure that exists.
            if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || ps.Count == 0)
            {
                Error(2812, $"Could not find stored procedure '{proc}'.", 16);
                DoneToken(DoneProc, 2, 0);
                return;
            }
            Execute((string)ps[0].Value, ps.Skip(2).ToList(), true);
        }

        void Transaction(BinaryReader r)
        {
            SkipHeaders(r);
            var req = r.ReadUInt16();
            try
            {
                if (req == 5)
                {
                    var iso = r.ReadByte();
                    // TDS isolation levels are mapped this way: 4 (serializable) becomes
                    // Serializable, 3 (repeatable read) and 5 (snapshot) become RepeatableRead,
                    // and all others, read uncommitted included, become ReadCommitted, because
                    // PostgreSQL allows no dirty reads. SQL Server honours read uncommitted.
                    _tx = Pg.Open(_pg).BeginTransaction(iso == 4 ? System.Data.IsolationLevel.Serializable : iso == 3 || iso == 5 ? System.Data.IsolationLevel.RepeatableRead : System.Data.IsolationLevel.ReadCommitted);
                    var id = BitConverter.GetBytes(++_txId);
                    Token(0xE3, w => { w.Write((byte)8); w.Write((byte)8); w.Write(id); w.Write((byte)0); });
                }
                else if (req == 7 || req == 8)
                {
                    var name = new string(r.ReadChars(r.ReadByte()));
                    if (req == 8 && name.Length > 0) { _tx?.Rollback(name); DoneToken(Done, 0, 0); return; }
                    if (req == 7) _tx?.Commit(); else _tx?.Rollback();
                    _tx = null;
                    var id = BitConverter.GetBytes(_txId);
                    Token(0xE3, w => { w.Write((byte)(req == 7 ? 9 : 10)); w.Write((byte)0); w.Write((byte)8); w.Write(id); });
                }
                else if (req == 9) _tx?.Save(new string(r.ReadChars(r.ReadByte())));
                DoneToken(Done, 0, 0);
            }
            catch (Exception e) { Fail(e, Done); }
        }

        /// <summary>Runs a batch or an sp_executesql call: each translated statement gives its result set or row count.</summary>
        void Execute(string tsql, List<NpgsqlParameter> ps, bool rpc)
        {
            var done = rpc ? DoneInProc : Done;
            _sql = tsql;
            try
            {
                var stmts = Translator.Translate(tsql);
                for (var i = 0; i < stmts.Count; i++)
                {
                    var s = stmts[i];
                    if (s.StartsWith("\u0001IF "))
                    {
                        var sp = s.IndexOf(' ', 4);
                        if (!Convert.ToBoolean(Scalar("SELECT CASE WHEN " + s.Substring(sp + 1) + " THEN true ELSE false END", ps)))
                        {
                            i += int.Parse(s.Substring(4, sp - 4));
                            if (i + 1 < stmts.Count && stmts[i + 1].StartsWith("\u0001ELSE ")) i++;
                        }
                        continue;
                    }
                    if (s.StartsWith("\u0001ELSE ")) { i += int.Parse(s.Substring(6)); continue; }
                    if (s == "\u0001NOOP") { DoneToken(done, 1, 0); continue; }
                    if (s.StartsWith("\u0001CREATEDB ")) { if (Pg.Find(s.Substring(10)) != null) throw new TsqlException(1801, $"Database '{s.Substring(10)}' already exists. Choose a different database name."); Pg.Ensure(s.Substring(10)); DoneToken(done, 1, 0); continue; }
                    if (s.StartsWith("\u0001DROPDB ")) { Pg.Drop(s.Substring(8)); DoneToken(done, 1, 0); continue; }
                    if (s.StartsWith("\u0001BACKUP ")) { Pg.Dump(s.Substring(8).Split('\u0002').Select(a => a.StartsWith("@") ? ps.First(p => p.ParameterName.Equals(a.Substring(1), StringComparison.OrdinalIgnoreCase)).Value.ToString() : a).ToArray()); DoneToken(done, 1, 0); continue; }
                    Run(s, ps, done);
                }
            }
            catch (Exception e) { Fail(e, rpc ? DoneProc : Done); return; }
            if (rpc) { W.Write((byte)0x79); W.Write(0); DoneToken(DoneProc, 0, 0); }
            else DoneToken(Done, 0, 0);
        }

        NpgsqlCommand Command(string sql, List<NpgsqlParameter> ps)
        {
            var cmd = new NpgsqlCommand(sql, Pg.Open(_pg), _tx);
            if (ps != null)
                foreach (var p in ps)
                    if (sql.IndexOf(p.ParameterName, StringComparison.OrdinalIgnoreCase) >= 0)
                        cmd.Parameters.Add(new NpgsqlParameter(p.ParameterName, p.NpgsqlDbType) { Value = p.Value });
            return cmd;
        }

        object Scalar(string sql, List<NpgsqlParameter> ps) => Guard(() => { using (var c = Command(sql, ps)) return c.ExecuteScalar(); });

        // Inside a transaction a failed statement is rolled back alone, as SQL Server does, not the whole transaction.
        TR Guard<TR>(Func<TR> f)
        {
            if (_tx == null) return f();
            _tx.Save("tsql_stmt");
            try { var r = f(); _tx.Release("tsql_stmt"); return r; }
            catch (PostgresException) { _tx.Rollback("tsql_stmt"); throw; }
        }

        void Run(string sql, List<NpgsqlParameter> ps, byte done)
        {
            _pgSql = sql = sql.Replace(Translator.RowCount, _rowCount.ToString());
            var rows = new List<object[]>();
            var affected = 0;
            var cols = Guard(() =>
            {
                using (var cmd = Command(sql, ps))
                using (var rd = cmd.ExecuteReader())
                {
                    var c = Results.Columns(rd);
                    while (rd.Read()) { var v = new object[rd.FieldCount]; rd.GetValues(v); rows.Add(v); }
                    affected = rd.RecordsAffected;
                    rd.Close();
                    Results.Tinyint(c, _pg, _tx);
                    return c;
                }
            });
            _rowCount = cols.Length == 0 ? Math.Max(0, affected) : rows.Count;
            if (cols.Length == 0) { DoneToken(done, 0x11, Math.Max(0, affected)); return; }
            Results.Write(W, cols, rows);
            // a SELECT's count is marked as such (current command 0xC1), so SqlClient leaves it out of RecordsAffected
            DoneToken(done, 0x11, rows.Count, sql.StartsWith("SELECT", StringComparison.OrdinalIgnoreCase) ? (ushort)0xC1 : (ushort)0);
        }

        void Fail(Exception e, byte done)
        {
            if (e is NpgsqlException && !(e is PostgresException)) { _tx = null; _pg?.Close(); } // a broken connection: the next request opens a new one
            var pe = e as PostgresException;
            // SQL Server gives each kind of error its own number, but here only these PostgreSQL
            // states are mapped to their nearest SQL Server numbers; for example, 23505, a unique
            // violation, becomes 2627. Every other failure becomes 50000, the number SQL Server
            // uses for ad hoc RAISERROR messages.
            var n = e is TsqlException te ? te.Number : pe == null ? 50000 : pe.SqlState == "42P01" ? 208 : pe.SqlState == "42703" ? 207 : pe.SqlState == "23505" ? 2627
                : pe.SqlState == "23503" ? 547 : pe.SqlState == "23502" ? 515 : pe.SqlState == "42P07" ? 2714 : pe.SqlState == "3D000" ? 911 : pe.SqlState == "40P01" ? 1205 : pe.SqlState == "42883" ? 195 : 50000;
            Console.Error.WriteLine("error " + n + ": " + e.Message + "\n  T-SQL: " + _sql + "\n  PostgreSQL: " + _pgSql);
            Error(n, pe?.MessageText ?? e.Message, 16);
            DoneToken(done, 2, 0);
        }

        void Error(int number, string msg, byte cls) => Token(0xAA, w =>
        {
            w.Write(number); w.Write((byte)1); w.Write(cls);
            w.Write((ushort)msg.Length); w.Write(msg.ToCharArray());
            BVarChar(w, "ObvoRa"); BVarChar(w, ""); w.Write(1);
        });

        void EnvChange(byte type, string v, string old) => Token(0xE3, w => { w.Write(type); BVarChar(w, v); BVarChar(w, old); });

        static void BVarChar(BinaryWriter w, string s) { w.Write((byte)s.Length); w.Write(s.ToCharArray()); }

        void Token(byte token, Action<BinaryWriter> body)
        {
            var ms = new MemoryStream();
            body(new BinaryWriter(ms, Encoding.Unicode));
            W.Write(token); W.Write((ushort)ms.Length); W.Write(ms.ToArray());
        }

        void DoneToken(byte token, ushort status, long count, ushort command = 0)
        {
            W.Write(token); W.Write(status); W.Write(command); W.Write(count);
        }
    }
}
