// Stand-in for Microsoft SQL Server, part 2: TDS value coding (MS-TDS TYPE_INFO / TYPE_VARBYTE). Reads the typed
// parameters of RPC requests into Npgsql parameters and writes PostgreSQL result sets as COLMETADATA and ROW tokens
// with the SQL Server types SqlClient's reader expects (int, bigint, smallint, bit, decimal, float, real, nvarchar,
// varbinary, datetime2, date, time, datetimeoffset, uniqueidentifier).
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using System.Text;
using Npgsql;
using NpgsqlTypes;

namespace ObvoRa.Stubs.SqlServer
{
    public static class Params
    {
        static readonly DateTime Day1 = new DateTime(1, 1, 1), Day1900 = new DateTime(1900, 1, 1);

        public static NpgsqlParameter Read(BinaryReader r, string name)
        {
            var t = r.ReadByte();
            object v;
            NpgsqlDbType nt;
            int len, scale = 0, prec = 0;
            switch (t)
            {
                case 0x30: return P(name, NpgsqlDbType.Smallint, (short)r.ReadByte());
                case 0x32: return P(name, NpgsqlDbType.Boolean, r.ReadByte() != 0);
                case 0x34: return P(name, NpgsqlDbType.Smallint, r.ReadInt16());
                case 0x38: return P(name, NpgsqlDbType.Integer, r.ReadInt32());
                case 0x7F: return P(name, NpgsqlDbType.Bigint, r.ReadInt64());
                case 0x3B: return P(name, NpgsqlDbType.Real, r.ReadSingle());
                case 0x3E: return P(name, NpgsqlDbType.Double, r.ReadDouble());
                case 0x3D: return P(name, NpgsqlDbType.Timestamp, Day1900.AddDays(r.ReadInt32()).AddMilliseconds(r.ReadUInt32() * 10 / 3.0));
                case 0x26: case 0x68: case 0x6D: case 0x6F: case 0x6E: // INTN, BITN, FLTN, DATETIMN, MONEYN
                    r.ReadByte(); len = r.ReadByte();
                    nt = t == 0x68 ? NpgsqlDbType.Boolean : t == 0x6D ? (len == 4 ? NpgsqlDbType.Real : NpgsqlDbType.Double)
                        : t == 0x6F ? NpgsqlDbType.Timestamp : t == 0x6E ? NpgsqlDbType.Numeric
                        : len == 1 || len == 2 ? NpgsqlDbType.Smallint : len == 4 ? NpgsqlDbType.Integer : NpgsqlDbType.Bigint;
                    if (len == 0) return P(name, nt, DBNull.Value);
                    switch (t)
                    {
                        case 0x68: v = r.ReadByte() != 0; break;
                        case 0x6D: v = len == 4 ? (object)r.ReadSingle() : r.ReadDouble(); break;
                        case 0x6F: v = len == 4 ? Day1900.AddDays(r.ReadUInt16()).AddMinutes(r.ReadUInt16()) : Day1900.AddDays(r.ReadInt32()).AddMilliseconds(Math.Round(r.ReadUInt32() * 10 / 3.0)); break;
                        case 0x6E: v = len == 4 ? r.ReadInt32() / 10000m : ((long)r.ReadInt32() << 32 | r.ReadUInt32()) / 10000m; break;
                        default: v = len == 1 ? (short)r.ReadByte() : len == 2 ? r.ReadInt16() : len == 4 ? (object)r.ReadInt32() : r.ReadInt64(); break;
                    }
                    return P(name, nt, v);
                case 0x6A: case 0x6C: // DECIMALN, NUMERICN
                    r.ReadByte(); prec = r.ReadByte(); scale = r.ReadByte(); len = r.ReadByte();
                    if (len == 0) return P(name, NpgsqlDbType.Numeric, DBNull.Value);
                    var pos = r.ReadByte() == 1;
                    var d = new int[4];
                    for (var i = 0; i < (len - 1) / 4; i++) d[i] = r.ReadInt32();
                    return P(name, NpgsqlDbType.Numeric, new SqlDecimal((byte)prec, (byte)scale, pos, d).Value);
                case 0x24: // GUID
                    r.ReadByte(); len = r.ReadByte();
                    return P(name, NpgsqlDbType.Uuid, len == 0 ? DBNull.Value : (object)new Guid(r.ReadBytes(16)));
                case 0x28: // DATEN
                    len = r.ReadByte();
                    return P(name, NpgsqlDbType.Date, len == 0 ? DBNull.Value : (object)Day1.AddDays(U(r, 3)));
                case 0x29: case 0x2A: case 0x2B: // TIMEN, DATETIME2N, DATETIMEOFFSETN
                    scale = r.ReadByte(); len = r.ReadByte();
                    nt = t == 0x29 ? NpgsqlDbType.Time : t == 0x2A ? NpgsqlDbType.Timestamp : NpgsqlDbType.TimestampTz;
                    if (len == 0) return P(name, nt, DBNull.Value);
                    var tl = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                    var ticks = U(r, tl) * (long)Math.Pow(10, 7 - scale);
                    if (t == 0x29) return P(name, nt, new TimeSpan(ticks));
                    var dt = Day1.AddDays(U(r, 3)).AddTicks(ticks);
                    return t == 0x2A ? P(name, nt, dt) : P(name, nt, new DateTimeOffset(dt.AddMinutes(r.ReadInt16()), TimeSpan.Zero));
                case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD: // NVARCHAR, NCHAR, VARCHAR, CHAR, VARBINARY, BINARY
                    var max = r.ReadUInt16();
                    if (t != 0xA5 && t != 0xAD) r.ReadBytes(5);
                    byte[] b;
                    if (max == 0xFFFF) b = Plp(r);
                    else { len = r.ReadUInt16(); b = len == 0xFFFF ? null : r.ReadBytes(len); }
                    return Bytes(name, t, b);
                case 0x63: case 0x23: case 0x22: // NTEXT, TEXT, IMAGE
                    r.ReadInt32();
                    if (t != 0x22) r.ReadBytes(5);
                    len = r.ReadInt32();
                    return Bytes(name, t, len < 0 ? null : r.ReadBytes(len));
                default: throw new NotSupportedException("TDS parameter type 0x" + t.ToString("X2"));
            }
        }

        static NpgsqlParameter Bytes(string name, byte t, byte[] b)
        {
            var bin = t == 0xA5 || t == 0xAD || t == 0x22;
            // VARCHAR, CHAR and TEXT bytes are always decoded as Windows-1252, and the collation
            // skipped before them is ignored. SQL Server uses the code page of the value's
            // collation.
            object v = b == null ? DBNull.Value : bin ? b : (object)(t == 0xE7 || t == 0xEF || t == 0x63 ? Encoding.Unicode : Encoding.GetEncoding(1252)).GetString(b);
            return P(name, bin ? NpgsqlDbType.Bytea : NpgsqlDbType.Text, v);
        }

        static byte[] Plp(BinaryReader r)
        {
            if (r.ReadUInt64() == ulong.MaxValue) return null;
            var ms = new MemoryStream();
            for (uint n; (n = r.ReadUInt32()) != 0;) ms.Write(r.ReadBytes((int)n), 0, (int)n);
            return ms.ToArray();
        }

        static long U(BinaryReader r, int n)
        {
            long v = 0;
            for (var i = 0; i < n; i++) v |= (long)r.ReadByte() << (8 * i);
            return v;
        }

        static NpgsqlParameter P(string name, NpgsqlDbType t, object v) => new NpgsqlParameter(name.TrimStart('@'), t) { Value = v };
    }

    public static class Results
    {
        static readonly DateTime Day1 = new DateTime(1, 1, 1);

        public class Col { public Type Type; public string DataType, Name; public uint Table; public short Att; public bool Tiny; }

        public static Col[] Columns(NpgsqlDataReader rd)
        {
            // tinyint columns are a domain over smallint: only the table's own column type tells them apart (see Tinyint)
            var schema = Enumerable.Range(0, rd.FieldCount).Any(i => rd.GetFieldType(i) == typeof(short)) ? rd.GetColumnSchema() : null;
            return Enumerable.Range(0, rd.FieldCount).Select(i => new Col { Type = rd.GetFieldType(i), DataType = rd.GetDataTypeName(i), Name = rd.GetName(i),
                Table = schema != null && rd.GetFieldType(i) == typeof(short) ? schema[i].TableOID : 0, Att = schema?[i].ColumnAttributeNumber ?? 0 }).ToArray();
        }

        static readonly Dictionary<string, bool> TinyCache = new Dictionary<string, bool>();

        public static void Tinyint(Col[] cols, NpgsqlConnection c, NpgsqlTransaction tx)
        {
            foreach (var col in cols.Where(x => x.Table != 0))
            {
                var key = c.Database + "/" + col.Table + "/" + col.Att;
                lock (TinyCache)
                    if (!TinyCache.TryGetValue(key, out col.Tiny))
                        using (var cmd = new NpgsqlCommand("SELECT count(*) FROM pg_attribute WHERE attrelid = @t AND attnum = @a AND atttypid = 'tinyint'::regtype", c, tx))
                        {
                            cmd.Parameters.AddWithValue("t", NpgsqlDbType.Oid, col.Table);
                            cmd.Parameters.AddWithValue("a", col.Att);
                            TinyCache[key] = col.Tiny = (long)cmd.ExecuteScalar() > 0;
                        }
            }
        }

        public static void Write(BinaryWriter w, Col[] cols, List<object[]> rows)
        {
            var n = cols.Length;
            var kinds = new char[n];
            var scales = new byte[n];
            w.Write((byte)0x81); w.Write((ushort)n);
            for (var i = 0; i < n; i++)
            {
                var ft = cols[i].Type;
                var dn = cols[i].DataType;
                // Every column is flagged nullable here, while SQL Server reports each column's
                // actual nullability.
                w.Write(0); w.Write((ushort)1); // user type, flags: nullable
                // The SQL Server type is chosen from the .NET type PostgreSQL reports, not from a
                // declared column type. Real SQL Server describes each column by its own type, so
                // a money or datetime column arrives here as decimal or datetime2.
                if (ft == typeof(short) && cols[i].Tiny) { kinds[i] = '1'; w.Write((byte)0x26); w.Write((byte)1); }
                else if (ft == typeof(short)) { kinds[i] = '2'; w.Write((byte)0x26); w.Write((byte)2); }
                else if (ft == typeof(int)) { kinds[i] = '4'; w.Write((byte)0x26); w.Write((byte)4); }
                else if (ft == typeof(long) || ft == typeof(uint)) { kinds[i] = '8'; w.Write((byte)0x26); w.Write((byte)8); }
                else if (ft == typeof(bool)) { kinds[i] = 'b'; w.Write((byte)0x68); w.Write((byte)1); }
                else if (ft == typeof(double)) { kinds[i] = 'd'; w.Write((byte)0x6D); w.Write((byte)8); }
                else if (ft == typeof(float)) { kinds[i] = 'f'; w.Write((byte)0x6D); w.Write((byte)4); }
                else if (ft == typeof(decimal))
                {
                    kinds[i] = 'm';
                    foreach (var row in rows) if (row[i] is decimal m) scales[i] = Math.Max(scales[i], (byte)((decimal.GetBits(m)[3] >> 16) & 0xFF));
                    // Precision is always 38 and the scale is the largest one found among these
                    // rows, while SQL Server sends the column's declared precision and scale.
                    w.Write((byte)0x6A); w.Write((byte)17); w.Write((byte)38); w.Write(scales[i]);
                }
                else if (ft == typeof(Guid)) { kinds[i] = 'g'; w.Write((byte)0x24); w.Write((byte)16); }
                else if (ft == typeof(DateTime) && dn == "date") { kinds[i] = 'D'; w.Write((byte)0x28); }
                else if (ft == typeof(DateTime)) { kinds[i] = 'T'; w.Write((byte)0x2A); w.Write((byte)7); }
                else if (ft == typeof(DateTimeOffset)) { kinds[i] = 'o'; w.Write((byte)0x2B); w.Write((byte)7); }
                else if (ft == typeof(TimeSpan)) { kinds[i] = 't'; w.Write((byte)0x29); w.Write((byte)7); }
                else if (ft == typeof(byte[])) { kinds[i] = 'x'; w.Write((byte)0xA5); w.Write((ushort)0xFFFF); }
                else { kinds[i] = 's'; w.Write((byte)0xE7); w.Write((ushort)0xFFFF); w.Write(Session.Collation); }
                var name = cols[i].Name;
                w.Write((byte)name.Length); w.Write(name.ToCharArray());
            }
            foreach (var row in rows)
            {
                w.Write((byte)0xD1);
                for (var i = 0; i < n; i++) Value(w, kinds[i], scales[i], row[i]);
            }
        }

        static void Value(BinaryWriter w, char k, byte scale, object v)
        {
            var nul = v == null || v is DBNull;
            if (k == 's' || k == 'x')
            {
                if (nul) { w.Write(ulong.MaxValue); return; }
                var b = k == 'x' ? (byte[])v : Encoding.Unicode.GetBytes(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture));
                w.Write((ulong)b.Length);
                if (b.Length > 0) { w.Write(b.Length); w.Write(b); }
                w.Write(0);
                return;
            }
            if (nul) { w.Write((byte)0); return; }
            switch (k)
            {
                case '1': w.Write((byte)1); w.Write((byte)(short)v); break;
                case '2': w.Write((byte)2); w.Write((short)v); break;
                case '4': w.Write((byte)4); w.Write((int)v); break;
                case '8': w.Write((byte)8); w.Write(Convert.ToInt64(v)); break;
                case 'b': w.Write((byte)1); w.Write((bool)v ? (byte)1 : (byte)0); break;
                case 'd': w.Write((byte)8); w.Write((double)v); break;
                case 'f': w.Write((byte)4); w.Write((float)v); break;
                case 'm':
                    var sd = SqlDecimal.ConvertToPrecScale(new SqlDecimal((decimal)v), 38, scale);
                    w.Write((byte)17); w.Write(sd.IsPositive ? (byte)1 : (byte)0);
                    foreach (var x in sd.Data) w.Write(x);
                    break;
                case 'g': w.Write((byte)16); w.Write(((Guid)v).ToByteArray()); break;
                case 'D': w.Write((byte)3); Int(w, (((DateTime)v) - Day1).Days, 3); break;
                case 't': w.Write((byte)5); Int(w, ((TimeSpan)v).Ticks, 5); break;
                case 'T': case 'o':
                    var dt = k == 'o' ? ((DateTimeOffset)v).UtcDateTime : (DateTime)v;
                    // PostgreSQL keeps microseconds, datetime2 100 ns: its largest value comes back whole.
                    if (dt.Ticks == DateTime.MaxValue.Ticks - 9) dt = DateTime.MaxValue;
                    w.Write((byte)(k == 'o' ? 10 : 8)); Int(w, dt.TimeOfDay.Ticks, 5); Int(w, (dt.Date - Day1).Days, 3);
                    if (k == 'o') w.Write((short)((DateTimeOffset)v).Offset.TotalMinutes);
                    break;
            }
        }

        static void Int(BinaryWriter w, long v, int n) { for (var i = 0; i < n; i++) w.Write((byte)(v >> (8 * i))); }
    }
}
