// Stand-in for SQL Server for this project: written from what its callers (Mono's SqlClient, the data-access code, db/MicroERP.sql) need, not from SQL Server.
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

// One client connection: TDS 7.4 without encryption; PRELOGIN, LOGIN7, SQL batches, RPC sp_executesql, ATTENTION.
sealed class Session
{
    const byte PreLoginPacket = 0x12, LoginPacket = 0x10, BatchPacket = 0x01, RpcPacket = 0x03, AttentionPacket = 0x06;
    const byte DoneToken = 0xFD, DoneProcToken = 0xFE, DoneInProcToken = 0xFF;
    const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;

    // SQL_Latin1_General_CP1_CI_AS; the client needs a default collation to send nvarchar parameters.
    internal static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

    readonly TcpClient client;
    readonly NetworkStream net;
    SqliteConnection db;
    int packetSize = 4096;

    public Session(TcpClient client)
    {
        this.client = client;
        net = client.GetStream();
    }

    public void Run()
    {
        try
        {
            while (true)
            {
                var (type, message) = ReadMessage();
                var w = new TdsWriter();
                switch (type)
                {
                    case PreLoginPacket: PreLogin(w); break;
                    case LoginPacket: Login(message, w); break;
                    case BatchPacket: Batch(message, w); break;
                    case RpcPacket: Rpc(message, w); break;
                    case AttentionPacket: w.Done(DoneToken, DoneAttention, 0, 0); break;
                    default:
                        w.Error($"TDS packet type {type} is not supported by this stand-in");
                        w.Done(DoneToken, DoneError, 0, 0);
                        break;
                }
                Send(w.ToArray());
            }
        }
        catch (Exception e) when (e is EndOfStreamException or IOException) { }
        catch (Exception e) { Console.Error.WriteLine(e); }
        finally
        {
            db?.Dispose();
            client.Dispose();
        }
    }

    (byte Type, byte[] Body) ReadMessage()
    {
        var header = new byte[8];
        var body = new MemoryStream();
        do
        {
            net.ReadExactly(header);
            var part = new byte[(header[2] << 8 | header[3]) - 8];
            net.ReadExactly(part);
            body.Write(part);
        } while ((header[1] & 0x01) == 0); // end of message; 0x08 (reset connection) needs nothing here
        return (header[0], body.ToArray());
    }

    // Sends a tabular result (type 4), split into packets of the negotiated size.
    void Send(byte[] data)
    {
        int offset = 0;
        byte packetId = 1;
        do
        {
            int n = Math.Min(packetSize - 8, data.Length - offset);
            var packet = new byte[n + 8];
            packet[0] = 0x04;
            packet[1] = (byte)(offset + n == data.Length ? 0x01 : 0x00);
            packet[2] = (byte)((n + 8) >> 8);
            packet[3] = (byte)(n + 8);
            // Every connection gets the same session ID here, while SQL Server gives each
            // connection its own.
            packet[5] = 52; // spid
            packet[6] = packetId++;
            Buffer.BlockCopy(data, offset, packet, 8, n);
            net.Write(packet);
            offset += n;
        } while (offset < data.Length);
    }

    static void PreLogin(TdsWriter w)
    {
        byte[][] options =
        {
            new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, // VERSION 15.0.2000
            new byte[] { 2 },                        // ENCRYPTION: not supported, so no TLS
            new byte[] { 0 },                        // INSTOPT: instance name accepted
            Array.Empty<byte>(),                     // THREADID
            new byte[] { 0 },                        // MARS off
        };
        int offset = options.Length * 5 + 1;
        for (int i = 0; i < options.Length; i++)
        {
            w.Write((byte)i);
            w.WriteBigEndian((ushort)offset);
            w.WriteBigEndian((ushort)options[i].Length);
            offset += options[i].Length;
        }
        w.Write((byte)0xFF);
        foreach (var option in options) w.Write(option);
    }

    // Any user and password will do.
    void Login(byte[] m, TdsWriter w)
    {
        int requested = BitConverter.ToInt32(m, 8);
        string database = Encoding.Unicode.GetString(m, BitConverter.ToUInt16(m, 68), BitConverter.ToUInt16(m, 70) * 2);
        if (database == "") database = "master";
        db?.Dispose();
        // Any database name is accepted and echoed back, and the session opens whatever
        // Program.Open returns regardless of that name. SQL Server fails a login to a database
        // that does not exist.
        db = Program.Open();

        w.Token(0xE3, b => { b.Write((byte)1); b.BVarChar(database); b.BVarChar("master"); });
        w.Token(0xE3, b => { b.Write((byte)7); b.Write((byte)Collation.Length); b.Write(Collation); b.Write((byte)0); });
        w.Token(0xAD, b =>
        {
            b.Write((byte)1);                          // T-SQL
            b.Write(new byte[] { 0x74, 0, 0, 0x04 });  // TDS 7.4
            b.BVarChar("Microsoft SQL Server");
            b.Write(new byte[] { 15, 0, 0x07, 0xD0 });
        });
        packetSize = requested >= 512 && requested <= 32767 ? requested : 4096;
        w.Token(0xE3, b => { b.Write((byte)4); b.BVarChar(packetSize.ToString()); b.BVarChar("4096"); });
        w.Done(DoneToken, 0, 0, 0);
    }

    void Batch(byte[] m, TdsWriter w)
    {
        int start = BitConverter.ToInt32(m, 0); // skip ALL_HEADERS
        Execute(Encoding.Unicode.GetString(m, start, m.Length - start), new(), w, rpc: false);
    }

    void Rpc(byte[] m, TdsWriter w)
    {
        var r = new TdsReader(m, BitConverter.ToInt32(m, 0)); // skip ALL_HEADERS
        int nameLength = r.UInt16();
        bool executeSql = nameLength == 0xFFFF
            ? r.UInt16() == 10
            : r.String(nameLength).EndsWith("sp_executesql", StringComparison.OrdinalIgnoreCase);
        r.UInt16(); // option flags
        var args = new List<(string Name, object Value)>();
        try
        {
            // SQL Server runs every RPC in a batched request; here the rest are ignored.
            while (!r.AtEnd && r.Peek != 0xFF && r.Peek != 0x80) // stop at a batch separator: one RPC is enough
            {
                string name = r.String(r.Byte());
                r.Byte(); // status flags
                args.Add((name, r.Value()));
            }
            if (!executeSql || args.Count == 0 || args[0].Value is not string)
                throw new NotSupportedException("only sp_executesql is supported by this stand-in");
        }
        catch (Exception e)
        {
            w.Error(e.Message);
            w.Done(DoneProcToken, DoneError, 0, 0);
            return;
        }
        // Skip(2) drops the statement and the declaration string, so declared parameter types are
        // ignored and values are bound as decoded. SQL Server converts each value to its declared
        // type.
        Execute((string)args[0].Value, args.Skip(2).ToList(), w, rpc: true);
    }

    // Runs the statement(s) on SQLite, then writes their result sets and row counts, or the error.
    void Execute(string sql, List<(string Name, object Value)> args, TdsWriter w, bool rpc)
    {
        byte done = rpc ? DoneInProcToken : DoneToken;
        var result = new TdsWriter();
        try
        {
            var sets = new List<ResultSet>();
            int affected;
            lock (Program.Gate)
            {
                using var cmd = db.CreateCommand();
                sql = Program.RewriteStatement(sql);
                foreach (var (name, value) in args)
                {
                    // T-SQL parameter names are case-insensitive, SQLite's are not.
                    sql = Regex.Replace(sql, Regex.Escape(name) + @"\b", name, RegexOptions.IgnoreCase);
                    cmd.Parameters.AddWithValue(name, value ?? DBNull.Value);
                }
                cmd.CommandText = sql;
                using var reader = cmd.ExecuteReader();
                do
                {
                    if (reader.FieldCount > 0) sets.Add(ResultSet.Read(reader, db));
                } while (reader.NextResult());
                affected = reader.RecordsAffected; // -1 when nothing was inserted, updated or deleted
            }

            bool changed = affected >= 0;
            for (int i = 0; i < sets.Count; i++)
            {
                sets[i].Write(result);
                bool more = rpc || changed || i < sets.Count - 1;
                result.Done(done, (ushort)(DoneCount | (more ? DoneMore : 0)), 0xC1, sets[i].Rows.Count);
            }
            if (changed || sets.Count == 0)
            {
                // Only the first word decides the command code, so a batch of several statements
                // reports one code. SQL Server reports each statement separately.
                ushort command = sql.TrimStart().Split(' ', '\t', '\r', '\n')[0].ToLowerInvariant() switch
                {
                    "update" => 0xC5,
                    "delete" => 0xC4,
                    _ => 0xC3,
                };
                // One count covers every statement, taken from SQLite's RecordsAffected, where SQL
                // Server sends a count per statement.
                result.Done(done, (ushort)((changed ? DoneCount : 0) | (rpc ? DoneMore : 0)), command, Math.Max(affected, 0));
            }
            if (rpc)
            {
                result.Write((byte)0x79); // RETURNSTATUS
                result.Write(0);
                result.Done(DoneProcToken, 0, 0, 0);
            }
            w.Write(result.ToArray());
        }
        catch (Exception e)
        {
            w.Error(e.Message);
            w.Done(rpc ? DoneProcToken : DoneToken, DoneError, 0, 0);
        }
    }
}

sealed class TdsWriter : BinaryWriter
{
    public TdsWriter() : base(new MemoryStream(), Encoding.Unicode) { }

    public byte[] ToArray()
    {
        Flush();
        return ((MemoryStream)BaseStream).ToArray();
    }

    public void WriteBigEndian(ushort value)
    {
        Write((byte)(value >> 8));
        Write((byte)value);
    }

    public void BVarChar(string s)
    {
        if (s.Length > 255) s = s.Substring(0, 255);
        Write((byte)s.Length);
        Write(Encoding.Unicode.GetBytes(s));
    }

    public void UsVarChar(string s)
    {
        Write((ushort)s.Length);
        Write(Encoding.Unicode.GetBytes(s));
    }

    // A token whose body is preceded by its length as a ushort.
    public void Token(byte token, Action<TdsWriter> body)
    {
        var b = new TdsWriter();
        body(b);
        byte[] bytes = b.ToArray();
        Write(token);
        Write((ushort)bytes.Length);
        Write(bytes);
    }

    public void Done(byte token, ushort status, ushort command, long rows)
    {
        Write(token);
        Write(status);
        Write(command);
        Write(rows);
    }

    public void Error(string message) => Token(0xAA, b =>
    {
        b.Write(50000);       // number
        b.Write((byte)1);     // state
        b.Write((byte)16);    // class
        b.UsVarChar(message.Length > 4000 ? message.Substring(0, 4000) : message);
        b.BVarChar("SqlServer");
        b.BVarChar("");       // procedure
        b.Write(1);           // line
    });
}

// Reads RPC parameters: TYPE_INFO followed by the value, as SQLite values (long, double, string, byte[] or null).
sealed class TdsReader
{
    readonly byte[] data;
    int pos;

    public TdsReader(byte[] data, int pos)
    {
        this.data = data;
        this.pos = pos;
    }

    public bool AtEnd => pos >= data.Length;
    public byte Peek => data[pos];
    public byte Byte() => data[pos++];
    public int UInt16() => BitConverter.ToUInt16(Bytes(2));
    public int Int32() => BitConverter.ToInt32(Bytes(4));
    public string String(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));

    public byte[] Bytes(int n)
    {
        var b = data.AsSpan(pos, n).ToArray();
        pos += n;
        return b;
    }

    public object Value()
    {
        byte type = Byte();
        switch (type)
        {
            case 0x1F: return null;                                               // NULL
            case 0x30: case 0x32: return Decode(type, Bytes(1), 0);               // TINYINT, BIT
            case 0x34: return Decode(type, Bytes(2), 0);                          // SMALLINT
            case 0x38: case 0x3A: case 0x3B: case 0x7A: return Decode(type, Bytes(4), 0);
            case 0x3C: case 0x3D: case 0x3E: case 0x7F: return Decode(type, Bytes(8), 0);
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F:                // INTN, BITN, FLTN, MONEYN, DATETIMN
                Byte();
                return Decode(type, Bytes(Byte()), 0);
            case 0x6A: case 0x6C:                                                 // DECIMALN, NUMERICN
                Byte();
                Byte();
                int scale = Byte();
                return Decode(type, Bytes(Byte()), scale);
            case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:     // (N)VARCHAR, (N)CHAR, VARBINARY, BINARY
            {
                int maxLength = UInt16();
                if (type is not (0xA5 or 0xAD)) Bytes(5); // collation
                if (maxLength == 0xFFFF) return Text(type, Plp());
                int n = UInt16();
                return Text(type, n == 0xFFFF ? null : Bytes(n));
            }
            case 0x63: case 0x23: case 0x22:                                      // NTEXT, TEXT, IMAGE
            {
                Int32();
                if (type != 0x22) Bytes(5);
                int n = Int32();
                return Text(type, n == -1 ? null : Bytes(n));
            }
            default: throw new NotSupportedException($"parameter type 0x{type:X2} is not supported by this stand-in");
        }
    }

    byte[] Plp()
    {
        if (BitConverter.ToUInt64(Bytes(8)) == ulong.MaxValue) return null;
        var all = new MemoryStream();
        for (int n = Int32(); n != 0; n = Int32()) all.Write(Bytes(n));
        return all.ToArray();
    }

    /// <summary>
    /// Varchar and char bytes are read as Latin-1 whatever collation was sent; SQL Server uses the
    /// collation's code page.
    /// </summary>
    static object Text(byte type, byte[] b) => b == null ? null : type switch
    {
        0xE7 or 0xEF or 0x63 => Encoding.Unicode.GetString(b),
        0xA5 or 0xAD or 0x22 => b,
        _ => Encoding.Latin1.GetString(b),
    };

    static object Decode(byte type, byte[] d, int scale)
    {
        if (d.Length == 0) return null;
        switch (type)
        {
            case 0x3B: case 0x3E: case 0x6D:
                return d.Length == 4 ? BitConverter.ToSingle(d) : BitConverter.ToDouble(d);
            case 0x3C: case 0x7A: case 0x6E:
                long units = d.Length == 4 ? BitConverter.ToInt32(d) : (long)BitConverter.ToInt32(d, 0) << 32 | BitConverter.ToUInt32(d, 4);
                return units / 10000.0;
            case 0x3A: case 0x3D: case 0x6F:
                // Datetimes are stored as text in this format.
                var time = d.Length == 4
                    ? ResultSet.Base.AddDays(BitConverter.ToUInt16(d, 0)).AddMinutes(BitConverter.ToUInt16(d, 2))
                    : ResultSet.Base.AddDays(BitConverter.ToInt32(d, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(d, 4) * 10 / 3.0));
                // Fractions of a second are dropped, while SQL Server keeps datetime to about 3
                // milliseconds.
                return time.ToString("yyyy-MM-dd HH:mm:ss");
            case 0x6A: case 0x6C:
                var magnitude = new BigInteger(d.AsSpan(1), isUnsigned: true);
                // Decimal and money parameters become double and lose digits beyond about 15
                // significant figures; SQL Server keeps the exact value.
                return (d[0] == 1 ? 1 : -1) * (double)magnitude / Math.Pow(10, scale);
            default:
                return d.Length switch
                {
                    1 => (long)d[0],
                    2 => (long)BitConverter.ToInt16(d),
                    4 => (long)BitConverter.ToInt32(d),
                    _ => BitConverter.ToInt64(d),
                };
        }
    }
}
