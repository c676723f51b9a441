// Stands in for SQL Server (a TDS listener handing statements to PostgreSQL): this file speaks
// TDS 7.4 to System.Data.SqlClient: PRELOGIN (no encryption), LOGIN7, SQL batches, RPC calls
// (sp_executesql and procedures by name) and the result tokens SqlClient reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using Npgsql;

// Builds the token stream of one reply.
class TokenWriter
{
    /// <summary>
    /// Each TdsConn reads 8-byte-headed packets until the end-of-message bit. It hands the
    /// reassembled message to PreLogin, Login, the SQL batch path, Rpc, or an attention or
    /// transaction reply. Batches and RPCs go to a Session, which writes its tokens into the shared
    /// TokenWriter Out. The connection then takes that buffer and sends it back, split into
    /// packets. Login must come first: it selects the database, records the packet size only after
    /// its own reply has gone out, and installs the OnUse hook that reports later database changes.
    /// </summary>
    public const byte DONE = 0xFD, DONEPROC = 0xFE, DONEINPROC = 0xFF;
    public const ushort DONE_MORE = 0x01, DONE_ERROR = 0x02, DONE_COUNT = 0x10, DONE_ATTN = 0x20;
    /// <summary>
    /// The login's collation change and every nvarchar column report this one collation, whereas
    /// SQL Server reports the collation of the database or column.
    /// </summary>
    public static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 }; // Chinese_PRC_CI_AS (code page 936)
    public int InProc;
    MemoryStream ms = new MemoryStream();
    BinaryWriter w;
    long lastDone = -1;
    public Action<int, string> OnError;

    public TokenWriter() { w = new BinaryWriter(ms); }

    public byte[] Take()
    {
        var b = ms.ToArray();
        ms = new MemoryStream(); w = new BinaryWriter(ms); lastDone = -1;
        return b;
    }

    public void FinishDone()
    {
        if (lastDone < 0) { Done(DONE, 0, 0, 0); }
        var pos = ms.Position;
        ms.Position = lastDone;
        var st = (ushort)(new BinaryReader(ms, Encoding.UTF8, true).ReadUInt16() & ~DONE_MORE);
        ms.Position = lastDone;
        w.Write(st);
        ms.Position = pos;
    }

    public void Done(byte token, ushort status, ushort curCmd, long count)
    {
        w.Write(token);
        lastDone = ms.Position;
        w.Write(status); w.Write(curCmd); w.Write((ulong)count);
    }

    void BVar(string s) { s ??= ""; w.Write((byte)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }
    void UsVar(string s) { s ??= ""; w.Write((ushort)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }

    public void Error(int number, byte cls, string msg, string server, bool info = false)
    {
        OnError?.Invoke(number, msg);
        if (msg.Length > 4000) msg = msg.Substring(0, 4000);
        var body = new MemoryStream();
        var bw = new BinaryWriter(body);
        bw.Write(number); bw.Write((byte)1); bw.Write(cls);
        bw.Write((ushort)msg.Length); bw.Write(Encoding.Unicode.GetBytes(msg));
        // The server argument is ignored, the line number is always 1 and the procedure name is
        // empty. SQL Server sends its own name, the procedure name and the line where the error
        // arose.
        string srv = "127.0.0.1";
        bw.Write((byte)srv.Length); bw.Write(Encoding.Unicode.GetBytes(srv));
        bw.Write((byte)0); bw.Write(1);
        w.Write(info ? (byte)0xAB : (byte)0xAA); w.Write((ushort)body.Length); w.Write(body.ToArray());
    }

    public void EnvChange(byte type, string nv, string ov)
    {
        var b = new MemoryStream(); var bw = new BinaryWriter(b);
        bw.Write(type);
        bw.Write((byte)nv.Length); bw.Write(Encoding.Unicode.GetBytes(nv));
        bw.Write((byte)ov.Length); bw.Write(Encoding.Unicode.GetBytes(ov));
        w.Write((byte)0xE3); w.Write((ushort)b.Length); w.Write(b.ToArray());
    }

    public void EnvCollation()
    {
        w.Write((byte)0xE3); w.Write((ushort)(1 + 1 + 5 + 1)); w.Write((byte)7);
        w.Write((byte)5); w.Write(Collation); w.Write((byte)0);
    }

    public void LoginAck()
    {
        string prog = "Microsoft SQL Server";
        w.Write((byte)0xAD); w.Write((ushort)(1 + 4 + 1 + prog.Length * 2 + 4));
        w.Write((byte)1);
        w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
        BVar(prog);
        w.Write(new byte[] { 11, 0, 0x0C, 0x1C });
    }

    public void ReturnStatus(int v) { w.Write((byte)0x79); w.Write(v); }

    // ---- result sets ---------------------------------------------------------------------

    enum CK { Int1, Int2, Int4, Int8, Flt4, Flt8, Bit, DateTime, Decimal, NVarChar, VarBinary }
    class Col { public string Name; public CK Kind; public byte Prec = 38, Scale; }

    static Col ColFor(Type t, string pgType, string name)
    {
        var c = new Col { Name = name == "?column?" ? "" : name };
        if (t == typeof(int)) c.Kind = CK.Int4;
        else if (t == typeof(short)) c.Kind = CK.Int2;
        else if (t == typeof(long)) c.Kind = CK.Int8;
        else if (t == typeof(byte)) c.Kind = CK.Int1;
        else if (t == typeof(double)) c.Kind = CK.Flt8;
        else if (t == typeof(float)) c.Kind = CK.Flt4;
        else if (t == typeof(bool)) c.Kind = CK.Bit;
        else if (t == typeof(DateTime) || t == typeof(TimeSpan) || t == typeof(DateTimeOffset) || t == typeof(DateOnly)) c.Kind = CK.DateTime;
        else if (t == typeof(decimal))
        {
            c.Kind = CK.Decimal;
            int open = pgType?.IndexOf('(') ?? -1;
            if (open > 0)
            {
                var ps = pgType.Substring(open + 1).TrimEnd(')').Split(',');
                c.Prec = byte.Parse(ps[0]); c.Scale = ps.Length > 1 ? byte.Parse(ps[1]) : (byte)0;
                c.Prec = Math.Min(c.Prec, (byte)38);
            }
            else c.Scale = 255; // from the data
        }
        else if (t == typeof(byte[])) c.Kind = CK.VarBinary;
        else c.Kind = CK.NVarChar;
        return c;
    }

    void TypeInfo(Col c)
    {
        switch (c.Kind)
        {
            case CK.Int1: w.Write((byte)0x26); w.Write((byte)1); break;
            case CK.Int2: w.Write((byte)0x26); w.Write((byte)2); break;
            case CK.Int4: w.Write((byte)0x26); w.Write((byte)4); break;
            case CK.Int8: w.Write((byte)0x26); w.Write((byte)8); break;
            case CK.Flt4: w.Write((byte)0x6D); w.Write((byte)4); break;
            case CK.Flt8: w.Write((byte)0x6D); w.Write((byte)8); break;
            case CK.Bit: w.Write((byte)0x68); w.Write((byte)1); break;
            // Every date and time kind goes out as 8-byte datetime, with 1/300-second precision.
            // SQL Server sends date, time, datetime2 and datetimeoffset as their own types.
            case CK.DateTime: w.Write((byte)0x6F); w.Write((byte)8); break;
            case CK.Decimal: w.Write((byte)0x6A); w.Write((byte)17); w.Write(c.Prec); w.Write(c.Scale); break;
            // Strings and binaries are always declared as nvarchar(max) and varbinary(max) PLP
            // streams, not with the declared lengths SQL Server reports.
            case CK.NVarChar: w.Write((byte)0xE7); w.Write((ushort)0xFFFF); w.Write(Collation); break;
            case CK.VarBinary: w.Write((byte)0xA5); w.Write((ushort)0xFFFF); break;
        }
    }

    void Value(Col c, object v)
    {
        if (v == null || v is DBNull)
        {
            if (c.Kind == CK.NVarChar || c.Kind == CK.VarBinary) w.Write(ulong.MaxValue);
            else w.Write((byte)0);
            return;
        }
        switch (c.Kind)
        {
            case CK.Int1: w.Write((byte)1); w.Write(Convert.ToByte(v)); break;
            case CK.Int2: w.Write((byte)2); w.Write(Convert.ToInt16(v)); break;
            case CK.Int4: w.Write((byte)4); w.Write(Convert.ToInt32(v)); break;
            case CK.Int8: w.Write((byte)8); w.Write(Convert.ToInt64(v)); break;
            case CK.Flt4: w.Write((byte)4); w.Write(Convert.ToSingle(v)); break;
            case CK.Flt8: w.Write((byte)8); w.Write(Convert.ToDouble(v)); break;
            case CK.Bit: w.Write((byte)1); w.Write(Convert.ToBoolean(v) ? (byte)1 : (byte)0); break;
            case CK.DateTime:
                {
                    DateTime d = v switch
                    {
                        DateTime x => x,
                        TimeSpan ts => new DateTime(1900, 1, 1) + ts,
                        DateTimeOffset o => o.LocalDateTime,
                        DateOnly dd => dd.ToDateTime(TimeOnly.MinValue),
                        _ => Convert.ToDateTime(v)
                    };
                    var day0 = new DateTime(1900, 1, 1);
                    int days = (int)Math.Floor((d.Date - day0).TotalDays);
                    long ticks = (long)Math.Round(d.TimeOfDay.Ticks / 10000m * 0.3m);
                    if (ticks >= 300L * 86400) { days++; ticks = 0; }
                    w.Write((byte)8); w.Write(days); w.Write((uint)ticks);
                    break;
                }
            case CK.Decimal:
                {
                    decimal d = Math.Round(Convert.ToDecimal(v), c.Scale, MidpointRounding.AwayFromZero);
                    int[] bits = decimal.GetBits(d);
                    var mant = (new BigInteger((uint)bits[2]) << 64) | (new BigInteger((uint)bits[1]) << 32) | new BigInteger((uint)bits[0]);
                    int sc = (bits[3] >> 16) & 0xFF;
                    mant *= BigInteger.Pow(10, c.Scale - sc);
                    var bytes = mant.ToByteArray(true, false);
                    w.Write((byte)17); w.Write(d < 0 ? (byte)0 : (byte)1);
                    var buf = new byte[16]; Array.Copy(bytes, buf, Math.Min(16, bytes.Length)); w.Write(buf);
                    break;
                }
            case CK.NVarChar:
                {
                    string s = v is string str ? str : v is char ch ? ch.ToString() : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
                    Plp(Encoding.Unicode.GetBytes(s));
                    break;
                }
            case CK.VarBinary: Plp((byte[])v); break;
        }
    }

    void Plp(byte[] b)
    {
        w.Write((ulong)b.Length);
        if (b.Length > 0) { w.Write((uint)b.Length); w.Write(b); }
        w.Write((uint)0);
    }

    // Sends one result set from a PostgreSQL reader; returns the number of rows.
    public long ResultSet(NpgsqlDataReader r)
    {
        int n = r.FieldCount;
        var cols = new Col[n];
        for (int i = 0; i < n; i++) cols[i] = ColFor(r.GetFieldType(i), r.GetDataTypeName(i), r.GetName(i));
        var rows = new List<object[]>();
        while (r.Read())
        {
            var row = new object[n];
            for (int i = 0; i < n; i++) row[i] = r.IsDBNull(i) ? null : r.GetValue(i);
            rows.Add(row);
        }
        for (int i = 0; i < n; i++)
            if (cols[i].Kind == CK.Decimal && cols[i].Scale == 255)
            {
                int sc = 0;
                foreach (var row in rows) if (row[i] is decimal d) sc = Math.Max(sc, (decimal.GetBits(d)[3] >> 16) & 0xFF);
                cols[i].Scale = (byte)Math.Min(sc, 18);
            }
        w.Write((byte)0x81); w.Write((ushort)n);
        foreach (var c in cols)
        {
            // The user type is always 0, and the flags mark every column nullable with unknown
            // updatability. SQL Server flags NOT NULL and identity columns as such.
            w.Write((uint)0); w.Write((ushort)0x0009);
            TypeInfo(c);
            BVar(c.Name);
        }
        foreach (var row in rows)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < n; i++) Value(cols[i], row[i]);
        }
        return rows.Count;
    }

    // Output parameter of a procedure.
    public void ReturnValue(ProcArg a, object v)
    {
        var c = ColFor(v?.GetType() ?? typeof(string), null, a.Name);
        if (c.Kind == CK.Decimal) c.Scale = (byte)((decimal.GetBits((decimal)v)[3] >> 16) & 0xFF);
        w.Write((byte)0xAC); w.Write((ushort)0); BVar(a.Name); w.Write((byte)1); w.Write((uint)0); w.Write((ushort)0x0009);
        TypeInfo(c);
        Value(c, v);
    }
}

// One client connection.
class TdsConn
{
    readonly TcpClient client;
    readonly NetworkStream ns;
    int packetSize = 4096;
    byte packetId;
    readonly Session session = new Session();

    public TdsConn(TcpClient c) { client = c; ns = c.GetStream(); }

    byte[] ReadFull(int n)
    {
        var b = new byte[n]; int o = 0;
        while (o < n) { int k = ns.Read(b, o, n - o); if (k <= 0) return null; o += k; }
        return b;
    }

    (byte, byte[]) ReadMessage()
    {
        var data = new MemoryStream();
        byte type = 0;
        bool first = true;
        while (true)
        {
            var h = ReadFull(8);
            if (h == null) return (0, null);
            type = h[0];
            // a pooled connection handed out again (sp_reset_connection): session options start over
            if (first && (h[1] & 0x18) != 0) session.NoCount = false;
            first = false;
            int len = (h[2] << 8) | h[3];
            var body = ReadFull(len - 8);
            if (body == null) return (0, null);
            data.Write(body);
            if ((h[1] & 1) != 0) break;
        }
        return (type, data.ToArray());
    }

    void Send(byte[] payload, byte type = 0x04)
    {
        int max = packetSize - 8, off = 0;
        do
        {
            int n = Math.Min(max, payload.Length - off);
            bool last = off + n >= payload.Length;
            var h = new byte[8];
            h[0] = type; h[1] = (byte)(last ? 1 : 0);
            h[2] = (byte)((n + 8) >> 8); h[3] = (byte)(n + 8);
            // The session id is fixed at 51 for every connection, where SQL Server sends each
            // session's own id.
            h[4] = 0; h[5] = 51; h[6] = ++packetId; h[7] = 0;
            ns.Write(h); ns.Write(payload, off, n);
            off += n;
        } while (off < payload.Length);
        ns.Flush();
    }

    public void Run()
    {
        try
        {
            while (true)
            {
                var (type, data) = ReadMessage();
                if (data == null) break;
                switch (type)
                {
                    case 0x12: Send(PreLogin()); break;
                    case 0x10: if (!Login(data)) return; break;
                    case 0x01:
                        {
                            int skip = BitConverter.ToInt32(data, 0);
                            session.Batch(Encoding.Unicode.GetString(data, skip, data.Length - skip), null);
                            Send(session.Out.Take());
                            break;
                        }
                    case 0x03: Rpc(data); Send(session.Out.Take()); break;
                    // The reply is DONE with the attention flag at once. Nothing is cancelled,
                    // since a batch has already run to completion before the next message is read.
                    case 0x06:
                        session.Out.Done(TokenWriter.DONE, TokenWriter.DONE_ATTN, 0, 0);
                        Send(session.Out.Take());
                        break;
                    // A transaction manager request is answered with a bare DONE. No transaction
                    // is begun or ended, and no transaction-descriptor change is sent, unlike SQL
                    // Server.
                    case 0x0E:
                        session.Out.FinishDone();
                        Send(session.Out.Take());
                        break;
                }
            }
        }
        catch (IOException) { }
        catch (ObjectDisposedException) { }
        catch (Exception e) { Console.Error.WriteLine("connection error: " + e); }
        finally
        {
            session.Pg?.Dispose();
            client.Close();
        }
    }

    static byte[] PreLogin()
    {
        var opts = new (byte, byte[])[] {
            (0x00, new byte[] { 11, 0, 0x0C, 0x1C, 0, 0 }), // version 11.0.3100
            (0x01, new byte[] { 0x02 }),                    // encryption not supported
            (0x02, new byte[] { 0x00 }),                    // instance ok
            (0x03, new byte[0]),                            // thread id
            (0x04, new byte[] { 0x00 }) };                  // no MARS
        var ms = new MemoryStream();
        int off = opts.Length * 5 + 1;
        foreach (var (t, d) in opts)
        {
            ms.WriteByte(t); ms.WriteByte((byte)(off >> 8)); ms.WriteByte((byte)off);
            ms.WriteByte((byte)(d.Length >> 8)); ms.WriteByte((byte)d.Length);
            off += d.Length;
        }
        ms.WriteByte(0xFF);
        foreach (var (_, d) in opts) ms.Write(d);
        return ms.ToArray();
    }

    bool Login(byte[] d)
    {
        int reqSize = BitConverter.ToInt32(d, 8);
        string Str(int at) => Encoding.Unicode.GetString(d, BitConverter.ToUInt16(d, at), BitConverter.ToUInt16(d, at + 2) * 2);
        string db = Str(68);
        if (db == "") db = "master";
        var o = session.Out;
        try { session.Use(db); }
        catch (SqlErr)
        {
            o.Error(4060, 11, "Cannot open database \"" + db + "\" requested by the login. The login failed.", null);
            o.Error(18456, 14, "Login failed for user '" + Str(40) + "'.", null);
            o.Done(TokenWriter.DONE, TokenWriter.DONE_ERROR, 0, 0);
            Send(o.Take());
            return false;
        }
        o.EnvChange(1, db, "master");
        o.EnvCollation();
        o.LoginAck();
        int size = reqSize >= 512 && reqSize <= 32767 ? reqSize : 4096;
        o.EnvChange(4, size.ToString(), "4096");
        o.Done(TokenWriter.DONE, 0, 0, 0);
        Send(o.Take());
        packetSize = size;
        session.OnUse = name => session.Out.EnvChange(1, name, db);
        return true;
    }

    // ---- RPC ----------------------------------------------------------------------------

    void Rpc(byte[] d)
    {
        int p = BitConverter.ToInt32(d, 0);
        int nameLen = BitConverter.ToUInt16(d, p); p += 2;
        string proc;
        // Only id 10 is understood. Other well-known ids, such as those of sp_prepare or
        // sp_execute, become "#id" names rather than being run as SQL Server would.
        if (nameLen == 0xFFFF) { int id = BitConverter.ToUInt16(d, p); p += 2; proc = id == 10 ? "sp_executesql" : "#" + id; }
        else { proc = Encoding.Unicode.GetString(d, p, nameLen * 2); p += nameLen * 2; }
        p += 2; // option flags
        var args = new List<ProcArg>();
        while (p < d.Length && d[p] != 0x80 && d[p] != 0xFF && d[p] != 0xFE)
        {
            int nl = d[p++];
            string name = Encoding.Unicode.GetString(d, p, nl * 2); p += nl * 2;
            byte status = d[p++];
            var (value, type) = ReadParam(d, ref p);
            args.Add(new ProcArg { Name = name == "" ? null : name, Value = value, Output = (status & 1) != 0, TypeInfo = Encoding.ASCII.GetBytes(type) });
        }
        if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
        {
            var scope = new Scope { InProc = true };
            // The parameter-declaration string in argument 1 is not parsed, and output parameters
            // of sp_executesql are not sent back. SQL Server does both.
            for (int i = 2; i < args.Count; i++)
                scope.Vars[args[i].Name] = new Var { Type = Encoding.ASCII.GetString(args[i].TypeInfo), Value = args[i].Value };
            session.Out.InProc++;
            try { session.Batch(args.Count > 0 ? args[0].Value as string ?? "" : "", scope); }
            finally { session.Out.InProc--; }
            return;
        }
        session.CallProc(proc, args);
    }

    static Encoding Ansi(int lcid) => Encoding.GetEncoding((lcid & 0xFFFFF) switch { 0x0804 => 936, 0x0404 => 950, 0x0411 => 932, 0x0412 => 949, _ => 1252 });

    // Reads TYPE_INFO and the value of one RPC parameter; returns the value and a T-SQL type name.
    static (object, string) ReadParam(byte[] d, ref int p)
    {
        byte t = d[p++];
        switch (t)
        {
            case 0x1F: return (null, "sql_variant");
            case 0x30: return (d[p++], "tinyint");
            case 0x32: return (d[p++] != 0, "bit");
            case 0x34: { var v = BitConverter.ToInt16(d, p); p += 2; return (v, "smallint"); }
            case 0x38: { var v = BitConverter.ToInt32(d, p); p += 4; return (v, "int"); }
            case 0x7F: { var v = BitConverter.ToInt64(d, p); p += 8; return (v, "bigint"); }
            case 0x3B: { var v = BitConverter.ToSingle(d, p); p += 4; return ((double)v, "real"); }
            case 0x3E: { var v = BitConverter.ToDouble(d, p); p += 8; return (v, "float"); }
            case 0x3D: { var v = DateTimeAt(d, p, 8); p += 8; return (v, "datetime"); }
            case 0x3A: { var v = DateTimeAt(d, p, 4); p += 4; return (v, "smalldatetime"); }
            case 0x3C: { var v = MoneyAt(d, p, 8); p += 8; return (v, "money"); }
            case 0x7A: { var v = MoneyAt(d, p, 4); p += 4; return (v, "money"); }
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:
                {
                    p++; // max length
                    int len = d[p++];
                    object v = null;
                    if (len > 0)
                        v = t switch
                        {
                            0x26 => len == 1 ? d[p] : len == 2 ? BitConverter.ToInt16(d, p) : len == 4 ? BitConverter.ToInt32(d, p) : (object)BitConverter.ToInt64(d, p),
                            0x68 => d[p] != 0,
                            0x6D => len == 4 ? BitConverter.ToSingle(d, p) : BitConverter.ToDouble(d, p),
                            0x6E => MoneyAt(d, p, len),
                            0x6F => DateTimeAt(d, p, len),
                            _ => new Guid(new ReadOnlySpan<byte>(d, p, 16))
                        };
                    p += len;
                    string tn = t switch { 0x26 => len == 1 ? "tinyint" : len == 2 ? "smallint" : len == 8 ? "bigint" : "int", 0x68 => "bit", 0x6D => "float", 0x6E => "money", 0x6F => "datetime", _ => "uniqueidentifier" };
                    return (v, tn);
                }
            case 0x6A: case 0x6C:
                {
                    p++; byte prec = d[p++]; byte scale = d[p++];
                    int len = d[p++];
                    if (len == 0) return (null, "decimal");
                    bool pos = d[p] == 1;
                    var mant = new BigInteger(new ReadOnlySpan<byte>(d, p + 1, len - 1), true, false);
                    p += len;
                    var v = (decimal)mant / (decimal)BigInteger.Pow(10, scale);
                    return (pos ? v : -v, "decimal(" + prec + "," + scale + ")");
                }
            case 0x28:
                {
                    int len = d[p++];
                    if (len == 0) return (null, "date");
                    int days = d[p] | d[p + 1] << 8 | d[p + 2] << 16; p += 3;
                    return (new DateTime(1, 1, 1).AddDays(days), "date");
                }
            case 0x2A:
                {
                    byte scale = d[p++];
                    int len = d[p++];
                    if (len == 0) return (null, "datetime2");
                    int tl = len - 3;
                    ulong tv = 0;
                    for (int i = tl - 1; i >= 0; i--) tv = (tv << 8) | d[p + i];
                    int days = d[p + tl] | d[p + tl + 1] << 8 | d[p + tl + 2] << 16;
                    p += len;
                    long ticks = (long)tv * (long)Math.Pow(10, 7 - scale);
                    return (new DateTime(1, 1, 1).AddDays(days).AddTicks(ticks), "datetime2");
                }
            case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD:
                {
                    int max = BitConverter.ToUInt16(d, p); p += 2;
                    bool chars = t != 0xA5 && t != 0xAD;
                    int lcid = 0;
                    if (chars) { lcid = BitConverter.ToInt32(d, p); p += 5; }
                    byte[] raw;
                    if (max == 0xFFFF)
                    {
                        ulong total = BitConverter.ToUInt64(d, p); p += 8;
                        if (total == ulong.MaxValue) raw = null;
                        else
                        {
                            var ms = new MemoryStream();
                            while (true) { int cl = BitConverter.ToInt32(d, p); p += 4; if (cl == 0) break; ms.Write(d, p, cl); p += cl; }
                            raw = ms.ToArray();
                        }
                    }
                    else
                    {
                        int len = BitConverter.ToUInt16(d, p); p += 2;
                        if (len == 0xFFFF) raw = null; else { raw = new byte[len]; Array.Copy(d, p, raw, 0, len); p += len; }
                    }
                    string tn = t switch { 0xA7 => "varchar(max)", 0xAF => "char(max)", 0xE7 => "nvarchar(max)", 0xEF => "nchar(max)", _ => "varbinary" };
                    if (raw == null) return (null, tn);
                    if (!chars) return (raw, tn);
                    return (t == 0xE7 || t == 0xEF ? Encoding.Unicode.GetString(raw) : Ansi(lcid).GetString(raw), tn);
                }
            case 0x23: case 0x63: case 0x22:
                {
                    p += 4; // max length
                    int lcid = 0;
                    if (t != 0x22) { lcid = BitConverter.ToInt32(d, p); p += 5; }
                    int len = BitConverter.ToInt32(d, p); p += 4;
                    string tn = t == 0x23 ? "text" : t == 0x63 ? "ntext" : "image";
                    if (len == -1) return (null, tn);
                    var raw = new byte[len]; Array.Copy(d, p, raw, 0, len); p += len;
                    if (t == 0x22) return (raw, tn);
                    return (t == 0x63 ? Encoding.Unicode.GetString(raw) : Ansi(lcid).GetString(raw), tn);
                }
            default:
                throw new InvalidDataException("unsupported parameter type 0x" + t.ToString("X2"));
        }
    }

    static DateTime DateTimeAt(byte[] d, int p, int len)
    {
        var day0 = new DateTime(1900, 1, 1);
        if (len == 4) return day0.AddDays(BitConverter.ToUInt16(d, p)).AddMinutes(BitConverter.ToUInt16(d, p + 2));
        int days = BitConverter.ToInt32(d, p);
        uint ticks = BitConverter.ToUInt32(d, p + 4);
        return day0.AddDays(days).AddTicks((long)Math.Round(ticks * 10000m / 0.3m));
    }

    static decimal MoneyAt(byte[] d, int p, int len)
    {
        long v = len == 4 ? BitConverter.ToInt32(d, p) : ((long)BitConverter.ToInt32(d, p) << 32) | BitConverter.ToUInt32(d, p + 4);
        return v / 10000m;
    }
}
