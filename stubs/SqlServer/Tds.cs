// Stand-in for Microsoft SQL Server (see Program.cs): the TDS wire format — packets, the tokens
// this server writes, and the reading of the values a client sends (MS-TDS, TDS 7.2-7.4).
using System.Buffers.Binary;
using System.Globalization;
using System.Net.Sockets;
using System.Text;

namespace StoreMan.Stubs.SqlServer;

/// <summary>TDS packet framing over one client socket.</summary>
sealed class TdsStream
{
    public const byte PreLogin = 0x12, Login7 = 0x10, SqlBatch = 0x01, Rpc = 0x03, Attention = 0x06,
        TransactionManager = 0x0E, TabularResult = 0x04;
    public const byte StatusEom = 0x01, StatusResetConnection = 0x08, StatusResetConnectionSkipTran = 0x10;

    readonly NetworkStream _net;
    public int PacketSize = 4096;
    /// <summary>
    /// Every connection announces SPID 51 here, whereas SQL Server gives each session its own SPID.
    /// </summary>
    public ushort Spid = 51;

    public TdsStream(NetworkStream net) { _net = net; }

    /// <summary>Reads one whole message; returns false at end of stream.</summary>
    public bool Read(out byte type, out byte firstStatus, out byte[] payload)
    {
        type = 0; firstStatus = 0; payload = null;
        var body = new MemoryStream();
        var header = new byte[8];
        bool first = true;
        while (true)
        {
            if (!ReadExactly(header, 8)) return false;
            if (first) { type = header[0]; firstStatus = header[1]; first = false; }
            int length = BinaryPrimitives.ReadUInt16BigEndian(header.AsSpan(2));
            var data = new byte[length - 8];
            if (!ReadExactly(data, data.Length)) return false;
            body.Write(data);
            if ((header[1] & StatusEom) != 0) break;
        }
        payload = body.ToArray();
        return true;
    }

    bool ReadExactly(byte[] buf, int count)
    {
        int off = 0;
        while (off < count)
        {
            int n = _net.Read(buf, off, count - off);
            if (n <= 0) return false;
            off += n;
        }
        return true;
    }

    public void Write(byte type, byte[] message)
    {
        int max = PacketSize - 8, off = 0;
        byte id = 1;
        do
        {
            int n = Math.Min(max, message.Length - off);
            var packet = new byte[n + 8];
            packet[0] = type;
            packet[1] = (byte)(off + n >= message.Length ? StatusEom : 0);
            BinaryPrimitives.WriteUInt16BigEndian(packet.AsSpan(2), (ushort)(n + 8));
            BinaryPrimitives.WriteUInt16BigEndian(packet.AsSpan(4), Spid);
            packet[6] = id++;
            Buffer.BlockCopy(message, off, packet, 8, n);
            _net.Write(packet, 0, packet.Length);
            off += n;
        } while (off < message.Length);
        _net.Flush();
    }
}

/// <summary>Little-endian reader over a request payload.</summary>
sealed class TdsReader
{
    readonly byte[] _b;
    public int Pos;
    public TdsReader(byte[] b, int pos = 0) { _b = b; Pos = pos; }
    public bool AtEnd => Pos >= _b.Length;
    public byte Byte() => _b[Pos++];
    public ushort UShort() { var v = BinaryPrimitives.ReadUInt16LittleEndian(_b.AsSpan(Pos)); Pos += 2; return v; }
    public int Int() { var v = BinaryPrimitives.ReadInt32LittleEndian(_b.AsSpan(Pos)); Pos += 4; return v; }
    public uint UInt() { var v = BinaryPrimitives.ReadUInt32LittleEndian(_b.AsSpan(Pos)); Pos += 4; return v; }
    public long Long() { var v = BinaryPrimitives.ReadInt64LittleEndian(_b.AsSpan(Pos)); Pos += 8; return v; }
    public ulong ULong() { var v = BinaryPrimitives.ReadUInt64LittleEndian(_b.AsSpan(Pos)); Pos += 8; return v; }
    public byte[] Bytes(int n) { var r = _b.AsSpan(Pos, n).ToArray(); Pos += n; return r; }
    public string Unicode(int chars) { var s = Encoding.Unicode.GetString(_b, Pos, chars * 2); Pos += chars * 2; return s; }
    public string BVarChar() => Unicode(Byte());
    public string UsVarChar() => Unicode(UShort());

    /// <summary>Skips ALL_HEADERS and returns the transaction descriptor it names (0 if none).</summary>
    public long AllHeaders()
    {
        int start = Pos, total = Int();
        long descriptor = 0;
        while (Pos < start + total)
        {
            int hlen = Int(); ushort htype = UShort();
            if (htype == 2) descriptor = BinaryPrimitives.ReadInt64LittleEndian(_b.AsSpan(Pos));
            Pos += hlen - 6;
        }
        Pos = start + total;
        return descriptor;
    }
}

/// <summary>A column or parameter type as TDS describes it (TYPE_INFO).</summary>
sealed class TdsType
{
    public const byte IntN = 0x26, BitN = 0x68, FltN = 0x6D, MoneyN = 0x6E, DateTimN = 0x6F, DecimalN = 0x6A,
        NumericN = 0x6C, BigVarChar = 0xA7, BigChar = 0xAF, NVarChar = 0xE7, NChar = 0xEF, Text = 0x23,
        NText = 0x63, Image = 0x22, BigVarBinary = 0xA5, BigBinary = 0xAD, Guid = 0x24, DateN = 0x28,
        DateTime2N = 0x2A, Int1 = 0x30, Bit = 0x32, Int2 = 0x34, Int4 = 0x38, DateTime = 0x3D, Flt8 = 0x3E,
        Money = 0x3C, Int8 = 0x7F;

    public byte Code;
    public int Length;          // byte length; 0xFFFF = MAX (PLP) for the var types
    public byte Precision, Scale;
    public byte[] Collation;

    public bool IsPlp => (Code is NVarChar or BigVarChar or BigVarBinary or NChar or BigChar or BigBinary) && Length == 0xFFFF;
    public bool IsUnicode => Code is NVarChar or NChar or NText;
    public bool IsBinary => Code is BigVarBinary or BigBinary or Image;

    /// <summary>
    /// Character types that carry no collation of their own are announced with this one fixed
    /// collation, whereas SQL Server sends the collation of the column, database or server.
    /// </summary>
    public static readonly byte[] DefaultCollation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // Latin1_General CP1252, CI_AS

    public static TdsType Read(TdsReader r)
    {
        var t = new TdsType { Code = r.Byte() };
        switch (t.Code)
        {
            case IntN: case BitN: case FltN: case MoneyN: case DateTimN: case Guid:
                t.Length = r.Byte(); break;
            case DecimalN: case NumericN:
                t.Length = r.Byte(); t.Precision = r.Byte(); t.Scale = r.Byte(); break;
            case BigVarChar: case BigChar: case NVarChar: case NChar:
                t.Length = r.UShort(); t.Collation = r.Bytes(5); break;
            case BigVarBinary: case BigBinary:
                t.Length = r.UShort(); break;
            case Text: case NText:
                t.Length = r.Int(); t.Collation = r.Bytes(5); break;
            case Image:
                t.Length = r.Int(); break;
            case DateN: break;
            case DateTime2N: t.Scale = r.Byte(); break;
            case Int1: case Bit: t.Length = 1; break;
            case Int2: t.Length = 2; break;
            case Int4: t.Length = 4; break;
            case Int8: case DateTime: case Flt8: case Money: t.Length = 8; break;
            // Types such as time, datetimeoffset, xml and sql_variant throw here, whereas SQL
            // Server accepts them as RPC parameters.
            default: throw new NotSupportedException($"TDS type 0x{t.Code:X2} is not supported by this stand-in");
        }
        return t;
    }

    /// <summary>Reads one value of this type (RPC parameter), as a .NET value or DBNull.</summary>
    public object ReadValue(TdsReader r)
    {
        switch (Code)
        {
            case Int1: case Bit: case Int2: case Int4: case Int8: case DateTime: case Flt8: case Money:
                return Fixed(r, Length);
            case IntN: case BitN: case FltN: case MoneyN: case DateTimN: case Guid:
            {
                int len = r.Byte();
                return len == 0 ? DBNull.Value : Fixed(r, len);
            }
            case DecimalN: case NumericN:
            {
                int len = r.Byte();
                if (len == 0) return DBNull.Value;
                bool positive = r.Byte() == 1;
                var mag = new System.Numerics.BigInteger(r.Bytes(len - 1), isUnsigned: true);
                decimal d = (decimal)mag / (decimal)System.Numerics.BigInteger.Pow(10, Scale);
                return positive ? d : -d;
            }
            case DateN:
            {
                int len = r.Byte();
                if (len == 0) return DBNull.Value;
                var b = r.Bytes(3);
                return new System.DateTime(1, 1, 1).AddDays(b[0] | b[1] << 8 | b[2] << 16);
            }
            case DateTime2N:
            {
                int len = r.Byte();
                if (len == 0) return DBNull.Value;
                var b = r.Bytes(len);
                long ticks = 0;
                for (int i = len - 4; i >= 0; i--) ticks = ticks << 8 | b[i];
                for (int i = Scale; i < 7; i++) ticks *= 10;
                int days = b[len - 3] | b[len - 2] << 8 | b[len - 1] << 16;
                return new System.DateTime(1, 1, 1).AddDays(days).AddTicks(ticks);
            }
            case Text: case NText: case Image:
            {
                int tlen = r.Int();
                if (tlen == -1) return DBNull.Value;
                return Decode(r.Bytes(tlen));
            }
            default:
            {
                if (IsPlp)
                {
                    ulong total = r.ULong();
                    if (total == ulong.MaxValue) return DBNull.Value;
                    var ms = new MemoryStream();
                    for (uint chunk = r.UInt(); chunk != 0; chunk = r.UInt()) ms.Write(r.Bytes((int)chunk));
                    return Decode(ms.ToArray());
                }
                int len = r.UShort();
                return len == 0xFFFF ? DBNull.Value : Decode(r.Bytes(len));
            }
        }
    }

    object Decode(byte[] bytes)
    {
        if (IsBinary) return bytes;
        if (IsUnicode) return Encoding.Unicode.GetString(bytes);
        return CodePage.GetString(bytes);
    }

    static Encoding _cp;
    /// <summary>Code page 1252 of the collation this server announces (varchar, char, text).</summary>
    public static Encoding CodePage
    {
        get
        {
            if (_cp == null)
            {
                Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                _cp = Encoding.GetEncoding(1252);
            }
            return _cp;
        }
    }

    object Fixed(TdsReader r, int len)
    {
        switch (Code)
        {
            case IntN: case Int1: case Int2: case Int4: case Int8:
                return len switch { 1 => (object)(int)r.Byte(), 2 => (int)(short)r.UShort(), 4 => r.Int(), _ => r.Long() };
            case BitN: case Bit: return r.Byte() != 0;
            case FltN: case Flt8: return len == 4 ? BitConverter.Int32BitsToSingle(r.Int()) : BitConverter.Int64BitsToDouble(r.Long());
            case MoneyN: case Money:
                if (len == 4) return r.Int() / 10000m;
                long hi = r.Int(); long lo = r.UInt();
                return (hi << 32 | lo) / 10000m;
            case DateTimN: case DateTime:
                if (len == 4) { int d = r.UShort(); int m = r.UShort(); return new System.DateTime(1900, 1, 1).AddDays(d).AddMinutes(m); }
                int days = r.Int(); uint t300 = r.UInt();
                return new System.DateTime(1900, 1, 1).AddDays(days).AddTicks((long)Math.Round(t300 * 10000000.0 / 300));
            case Guid: return new System.Guid(r.Bytes(16));
        }
        throw new NotSupportedException();
    }

    /// <summary>The PostgreSQL literal text of a value (parameters are sent untyped, like literals).</summary>
    public static string ToPgText(object v) => v switch
    {
        bool b => b ? "1" : "0",
        System.DateTime d => d.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture),
        IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
        _ => v.ToString()
    };

    // ---------- writing ----------

    public void WriteInfo(TdsWriter w, bool inColMetadata)
    {
        w.Byte(Code);
        switch (Code)
        {
            case IntN: case BitN: case FltN: case MoneyN: case DateTimN: case Guid: w.Byte((byte)Length); break;
            case DecimalN: case NumericN: w.Byte((byte)Length); w.Byte(Precision); w.Byte(Scale); break;
            case BigVarChar: case BigChar: case NVarChar: case NChar: w.UShort((ushort)Length); w.Raw(Collation ?? DefaultCollation); break;
            case BigVarBinary: case BigBinary: w.UShort((ushort)Length); break;
            // Date, datetime2, text, image and the fixed-length codes throw here, so result
            // columns of those types cannot be described, whereas SQL Server sends COLMETADATA for
            // them, including date and datetime2 to TDS 7.3 and later clients.
            default: throw new NotSupportedException($"cannot write TDS type 0x{Code:X2}");
        }
    }

    /// <summary>Writes a value (ROW or RETURNVALUE) converted to this type.</summary>
    public void WriteValue(TdsWriter w, object v)
    {
        bool isNull = v == null || v is DBNull;
        switch (Code)
        {
            case IntN:
                if (isNull) { w.Byte(0); return; }
                w.Byte((byte)Length);
                long l = Convert.ToInt64(v, CultureInfo.InvariantCulture);
                if (Length == 1) w.Byte(checked((byte)l));
                else if (Length == 2) w.UShort((ushort)checked((short)l));
                else if (Length == 4) w.Int(checked((int)l));
                else w.Long(l);
                return;
            case BitN:
                if (isNull) { w.Byte(0); return; }
                w.Byte(1); w.Byte((byte)(ToBool(v) ? 1 : 0)); return;
            case FltN:
                if (isNull) { w.Byte(0); return; }
                w.Byte((byte)Length);
                double dbl = Convert.ToDouble(v, CultureInfo.InvariantCulture);
                if (Length == 4) w.Int(BitConverter.SingleToInt32Bits((float)dbl)); else w.Long(BitConverter.DoubleToInt64Bits(dbl));
                return;
            case MoneyN:
                if (isNull) { w.Byte(0); return; }
                w.Byte((byte)Length);
                long money = (long)Math.Round(Convert.ToDecimal(v, CultureInfo.InvariantCulture) * 10000m);
                if (Length == 4) w.Int(checked((int)money)); else { w.Int((int)(money >> 32)); w.Int((int)money); }
                return;
            case DateTimN:
            {
                if (isNull) { w.Byte(0); return; }
                var d = ToDateTime(v);
                var diff = d - new System.DateTime(1900, 1, 1);
                int days = (int)Math.Floor(diff.TotalDays);
                var rest = diff - TimeSpan.FromDays(days);
                w.Byte(8); w.Int(days); w.Int((int)Math.Round(rest.Ticks * 300.0 / TimeSpan.TicksPerSecond));
                return;
            }
            case DecimalN: case NumericN:
            {
                if (isNull) { w.Byte(0); return; }
                decimal dec = Math.Round(Convert.ToDecimal(v, CultureInfo.InvariantCulture), Scale, MidpointRounding.AwayFromZero);
                var mag = System.Numerics.BigInteger.Abs(new System.Numerics.BigInteger(dec * Pow10(Scale)));
                w.Byte(17); w.Byte((byte)(dec >= 0 ? 1 : 0));
                var bytes = mag.ToByteArray(isUnsigned: true);
                var fixedBytes = new byte[16];
                Array.Copy(bytes, fixedBytes, Math.Min(16, bytes.Length));
                w.Raw(fixedBytes);
                return;
            }
            case Guid:
                if (isNull) { w.Byte(0); return; }
                w.Byte(16); w.Raw(((System.Guid)v).ToByteArray()); return;
        }
        // character and binary types
        byte[] data = null;
        if (!isNull)
        {
            if (IsBinary) data = v as byte[] ?? Encoding.UTF8.GetBytes(ToPgText(v));
            else
            {
                string s = v as string ?? ToPgText(v);
                data = IsUnicode ? Encoding.Unicode.GetBytes(s) : CodePage.GetBytes(s);
            }
        }
        if (IsPlp)
        {
            if (data == null) { w.Long(-1); return; }
            w.Long(data.Length);
            if (data.Length > 0) { w.Int(data.Length); w.Raw(data); }
            w.Int(0);
            return;
        }
        if (data == null) { w.UShort(0xFFFF); return; }
        if (data.Length > Length) Array.Resize(ref data, Length);
        w.UShort((ushort)data.Length); w.Raw(data);
    }

    static decimal Pow10(int n) { decimal r = 1; for (int i = 0; i < n; i++) r *= 10; return r; }

    static bool ToBool(object v) => v switch
    {
        bool b => b,
        string s => s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase) || s == "T",
        _ => Convert.ToInt64(v, CultureInfo.InvariantCulture) != 0
    };

    static System.DateTime ToDateTime(object v) => v switch
    {
        System.DateTime d => d,
        DateOnly d => d.ToDateTime(TimeOnly.MinValue),
        DateTimeOffset o => o.LocalDateTime,
        string s => System.DateTime.Parse(s, CultureInfo.InvariantCulture),
        _ => Convert.ToDateTime(v, CultureInfo.InvariantCulture)
    };
}

/// <summary>Builds a server response (a token stream).</summary>
sealed class TdsWriter
{
    readonly MemoryStream _m = new();
    public byte[] ToArray() => _m.ToArray();
    public int Length => (int)_m.Length;
    public void Byte(byte b) => _m.WriteByte(b);
    public void UShort(ushort v) { Span<byte> s = stackalloc byte[2]; BinaryPrimitives.WriteUInt16LittleEndian(s, v); _m.Write(s); }
    public void Int(int v) { Span<byte> s = stackalloc byte[4]; BinaryPrimitives.WriteInt32LittleEndian(s, v); _m.Write(s); }
    public void Long(long v) { Span<byte> s = stackalloc byte[8]; BinaryPrimitives.WriteInt64LittleEndian(s, v); _m.Write(s); }
    public void Raw(byte[] b) => _m.Write(b);
    public void BVarChar(string s) { s ??= ""; Byte((byte)s.Length); Raw(Encoding.Unicode.GetBytes(s)); }
    public void UsVarChar(string s) { s ??= ""; UShort((ushort)s.Length); Raw(Encoding.Unicode.GetBytes(s)); }

    /// <summary>Writes a token with a USHORT length prefix produced by <paramref name="body"/>.</summary>
    public void Token(byte token, Action<TdsWriter> body)
    {
        var inner = new TdsWriter();
        body(inner);
        var b = inner.ToArray();
        Byte(token); UShort((ushort)b.Length); Raw(b);
    }

    public const ushort DoneMore = 0x01, DoneError = 0x02, DoneInXact = 0x04, DoneCount = 0x10, DoneAttn = 0x20;
    public const byte TokDone = 0xFD, TokDoneProc = 0xFE, TokDoneInProc = 0xFF;

    public void Done(byte token, ushort status, ushort curCmd, long rows)
    {
        Byte(token); UShort(status); UShort(curCmd); Long(rows);
    }

    public void EnvChange(byte type, string newValue, string oldValue) =>
        Token(0xE3, t => { t.Byte(type); t.BVarChar(newValue); t.BVarChar(oldValue); });

    public void EnvChangeBinary(byte type, byte[] newValue, byte[] oldValue) =>
        Token(0xE3, t => { t.Byte(type); t.Byte((byte)newValue.Length); t.Raw(newValue); t.Byte((byte)oldValue.Length); t.Raw(oldValue); });

    public void Message(bool error, int number, byte state, byte severity, string text, string proc = "") =>
        Token(error ? (byte)0xAA : (byte)0xAB, t =>
        {
            t.Int(number); t.Byte(state); t.Byte(severity); t.UsVarChar(text);
            // The server name is a fixed text and the line number is always 1, whereas SQL Server
            // sends its own instance name and the batch line that raised the message.
            t.BVarChar("STOREMAN-STANDIN"); t.BVarChar(proc); t.Int(1);
        });
}
