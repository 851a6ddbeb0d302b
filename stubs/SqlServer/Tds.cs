// TDS 7.4 framing for the SQL Server stand-in: packets, pre-login, login and the token stream.
using System.Buffers.Binary;
using System.Globalization;
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

public sealed class TdsConnection
{
    private const int PacketSize = 4096;
    private readonly TcpClient client;
    private readonly NetworkStream stream;
    private readonly string connectionString;
    private readonly Procedures procedures;

    public TdsConnection(TcpClient client, string connectionString, Procedures procedures)
    {
        this.client = client;
        stream = client.GetStream();
        this.connectionString = connectionString;
        this.procedures = procedures;
    }

    public void Serve()
    {
        using SqliteConnection db = new SqliteConnection(connectionString);
        db.Open();
        Executor executor = new Executor(db, procedures);
        try
        {
            while (true)
            {
                (byte type, byte status, byte[] payload) = ReadMessage();
                if (type == 0)
                    return;
                // A pooled connection's first request asks for a reset: roll back what was left.
                if ((status & 0x08) != 0)
                    executor.Reset();
                switch (type)
                {
                    case 0x12:
                        // The client's pre-login options are not read, and every client gets this
                        // same fixed reply, where SQL Server answers from the options the client
                        // sends.
                        Send(0x04, Convert.FromHexString("00001A000601002000010200210001030022000004002200" + "01FF0F0007D00000020000"));
                        break;
                    case 0x10:
                        Send(0x04, LoginReply(payload));
                        break;
                    case 0x01:
                        {
                            int headers = BinaryPrimitives.ReadInt32LittleEndian(payload);
                            string sql = Encoding.Unicode.GetString(payload, headers, payload.Length - headers);
                            Console.WriteLine("batch: " + sql.Trim());
                            TokenWriter output = new TokenWriter();
                            executor.Run(sql, new Dictionary<string, object>(), output, false);
                            Send(0x04, output.ToArray());
                            break;
                        }
                    case 0x03:
                        {
                            (string sql, Dictionary<string, object> parameters) = RpcReader.Read(payload);
                            Console.WriteLine("rpc: " + sql.Trim() + " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
                            TokenWriter output = new TokenWriter();
                            executor.Run(sql, parameters, output, true);
                            Send(0x04, output.ToArray());
                            break;
                        }
                    // Each batch runs to its end before the next message is read, so nothing is
                    // left to cancel and only the acknowledgement is written.
                    case 0x06:
                        {
                            TokenWriter output = new TokenWriter();
                            output.Done(0xFD, 0x20, 0, 0);
                            Send(0x04, output.ToArray());
                            break;
                        }
                    default:
                        {
                            TokenWriter output = new TokenWriter();
                            output.Error("Request type " + type + " is not supported by this stand-in.");
                            output.Done(0xFD, 0x02, 0, 0);
                            Send(0x04, output.ToArray());
                            break;
                        }
                }
            }
        }
        catch (IOException)
        {
        }
        finally
        {
            client.Close();
        }
    }

    private static byte[] LoginReply(byte[] login)
    {
        // Only the database name is read from the login record. No user name or password is
        // checked, so any login succeeds, and the name is echoed back without checking that such a
        // database exists, unlike SQL Server.
        int offset = BinaryPrimitives.ReadUInt16LittleEndian(login.AsSpan(68));
        int length = BinaryPrimitives.ReadUInt16LittleEndian(login.AsSpan(70));
        string database = length > 0 ? Encoding.Unicode.GetString(login, offset, length * 2) : "master";
        TokenWriter w = new TokenWriter();
        w.EnvChange(1, database, "master");
        w.Raw(Convert.FromHexString("E30800070509" + "04D0003400"));
        MemoryStream ack = new MemoryStream();
        ack.WriteByte(0x01);
        ack.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
        byte[] name = Encoding.Unicode.GetBytes("SQLite stand-in");
        ack.WriteByte((byte)(name.Length / 2));
        ack.Write(name);
        ack.Write(new byte[] { 0x0F, 0x00, 0x07, 0xD0 });
        w.Byte(0xAD);
        w.UShort((ushort)ack.Length);
        w.Raw(ack.ToArray());
        // The packet size is always 4096, whatever size the client asked for at login, where SQL
        // Server agrees to the requested size within its limits.
        w.EnvChange(4, PacketSize.ToString(CultureInfo.InvariantCulture), "4096");
        w.Done(0xFD, 0, 0, 0);
        return w.ToArray();
    }

    private (byte, byte, byte[]) ReadMessage()
    {
        MemoryStream payload = new MemoryStream();
        byte type = 0, status;
        do
        {
            byte[] header = new byte[8];
            if (!ReadExactly(header))
                return (0, 0, null);
            type = header[0];
            status = header[1];
            int length = BinaryPrimitives.ReadUInt16BigEndian(header.AsSpan(2));
            byte[] body = new byte[length - 8];
            if (!ReadExactly(body))
                return (0, 0, null);
            payload.Write(body);
        } while ((status & 0x01) == 0);
        return (type, status, payload.ToArray());
    }

    private bool ReadExactly(byte[] buffer)
    {
        int read = 0;
        while (read < buffer.Length)
        {
            int n = stream.Read(buffer, read, buffer.Length - read);
            if (n == 0)
                return false;
            read += n;
        }
        return true;
    }

    private void Send(byte type, byte[] data)
    {
        int offset = 0;
        byte packetId = 1;
        do
        {
            int chunk = Math.Min(PacketSize - 8, data.Length - offset);
            byte[] packet = new byte[chunk + 8];
            packet[0] = type;
            packet[1] = (byte)(offset + chunk >= data.Length ? 0x01 : 0x00);
            BinaryPrimitives.WriteUInt16BigEndian(packet.AsSpan(2), (ushort)packet.Length);
            // Bytes 4 and 5 of the header, the SPID, stay zero, where SQL Server puts the
            // session's id there.
            packet[6] = packetId++;
            Array.Copy(data, offset, packet, 8, chunk);
            stream.Write(packet);
            offset += chunk;
        } while (offset < data.Length);
    }
}

/// <summary>Writes the token stream of one reply.</summary>
public sealed class TokenWriter
{
    private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    private readonly MemoryStream buffer = new MemoryStream();
    private int lastDone = -1;
    public bool Failed;
    public string LastError;

    public void Byte(byte b) => buffer.WriteByte(b);
    public void Raw(byte[] b) => buffer.Write(b);
    public void UShort(ushort v) { Span<byte> s = stackalloc byte[2]; BinaryPrimitives.WriteUInt16LittleEndian(s, v); buffer.Write(s); }
    public void Int(int v) { Span<byte> s = stackalloc byte[4]; BinaryPrimitives.WriteInt32LittleEndian(s, v); buffer.Write(s); }
    public void Long(long v) { Span<byte> s = stackalloc byte[8]; BinaryPrimitives.WriteInt64LittleEndian(s, v); buffer.Write(s); }

    public void BVarchar(string text)
    {
        byte[] b = Encoding.Unicode.GetBytes(text);
        Byte((byte)(b.Length / 2));
        Raw(b);
    }

    public void EnvChange(byte kind, string newValue, string oldValue)
    {
        byte[] n = Encoding.Unicode.GetBytes(newValue), o = Encoding.Unicode.GetBytes(oldValue);
        Byte(0xE3);
        UShort((ushort)(3 + n.Length + o.Length));
        Byte(kind);
        BVarchar(newValue);
        BVarchar(oldValue);
    }

    /// <summary>DONE, DONEPROC or DONEINPROC; status 0x01 more, 0x02 error, 0x10 count.</summary>
    public void Done(byte token, ushort status, ushort command, long rows)
    {
        if (lastDone >= 0)
            buffer.GetBuffer()[lastDone + 1] |= 0x01;
        lastDone = (int)buffer.Length;
        Byte(token);
        UShort(status);
        UShort(command);
        Long(rows);
    }

    public void Error(string message)
    {
        Failed = true;
        LastError = message;
        byte[] text = Encoding.Unicode.GetBytes(message);
        byte[] server = Encoding.Unicode.GetBytes("standin");
        Byte(0xAA);
        UShort((ushort)(4 + 1 + 1 + 2 + text.Length + 1 + server.Length + 1 + 4));
        Int(50000);
        Byte(1);
        Byte(16);
        UShort((ushort)(text.Length / 2));
        Raw(text);
        BVarchar("standin");
        BVarchar("");
        Int(1);
    }

    /// <summary>COLMETADATA and ROW tokens for a buffered result; each column's type follows its values.</summary>
    public void Result(IList<string> names, IList<object[]> rows)
    {
        // Column types come from the values, not from a schema. A column with no non-null value
        // goes out as nvarchar, and every column is flagged nullable, where SQL Server sends each
        // column's declared type and nullability.
        char[] kinds = new char[names.Count];
        for (int c = 0; c < names.Count; c++)
        {
            IEnumerable<object> values = rows.Select(r => r[c]).Where(v => v != null && v != DBNull.Value);
            kinds[c] = !values.Any() ? 's'
                : values.All(v => v is long l && l >= int.MinValue && l <= int.MaxValue) ? 'i'
                : values.All(v => v is long) ? 'l'
                : values.All(v => v is long || v is double) ? 'f'
                : values.All(v => v is byte[] b && b.Length <= 8000) ? 'b'
                : values.All(v => !(v is byte[]) && Text(v).Length <= 4000) ? 's' : 'm';
        }
        Byte(0x81);
        UShort((ushort)names.Count);
        for (int c = 0; c < names.Count; c++)
        {
            Int(0);
            UShort(0x0001);
            switch (kinds[c])
            {
                case 'i': Raw(new byte[] { 0x26, 4 }); break;
                case 'l': Raw(new byte[] { 0x26, 8 }); break;
                case 'f': Raw(new byte[] { 0x6D, 8 }); break;
                case 'b': Byte(0xA5); UShort(8000); break;
                case 's': Byte(0xE7); UShort(8000); Raw(Collation); break;
                default: Byte(0xE7); UShort(0xFFFF); Raw(Collation); break;
            }
            BVarchar(names[c]);
        }
        foreach (object[] row in rows)
        {
            Byte(0xD1);
            for (int c = 0; c < names.Count; c++)
            {
                object v = row[c];
                bool isNull = v == null || v == DBNull.Value;
                switch (kinds[c])
                {
                    case 'i': if (isNull) Byte(0); else { Byte(4); Int((int)(long)v); } break;
                    case 'l': if (isNull) Byte(0); else { Byte(8); Long((long)v); } break;
                    case 'f':
                        if (isNull) Byte(0);
                        else { Byte(8); Long(BitConverter.DoubleToInt64Bits(Convert.ToDouble(v, CultureInfo.InvariantCulture))); }
                        break;
                    case 'b': if (isNull) UShort(0xFFFF); else { UShort((ushort)((byte[])v).Length); Raw((byte[])v); } break;
                    case 's':
                        if (isNull) UShort(0xFFFF);
                        else { byte[] t = Encoding.Unicode.GetBytes(Text(v)); UShort((ushort)t.Length); Raw(t); }
                        break;
                    default:
                        if (isNull) Long(-1);
                        else
                        {
                            byte[] t = Encoding.Unicode.GetBytes(Text(v));
                            Long(t.Length);
                            if (t.Length > 0) { Int(t.Length); Raw(t); }
                            Int(0);
                        }
                        break;
                }
            }
        }
    }

    public static string Text(object v)
    {
        return v is byte[] b ? Convert.ToBase64String(b) : Convert.ToString(v, CultureInfo.InvariantCulture);
    }

    public byte[] ToArray() => buffer.ToArray();
}

/// <summary>Reads an RPC request: sp_executesql's statement and its parameters, by name.</summary>
public static class RpcReader
{
    public static (string, Dictionary<string, object>) Read(byte[] p)
    {
        int i = BinaryPrimitives.ReadInt32LittleEndian(p);
        ushort nameLength = BinaryPrimitives.ReadUInt16LittleEndian(p.AsSpan(i));
        i += 2;
        int procId = -1;
        if (nameLength == 0xFFFF)
        {
            procId = BinaryPrimitives.ReadUInt16LittleEndian(p.AsSpan(i));
            i += 2;
        }
        else
        {
            i += nameLength * 2;
        }
        i += 2;
        List<(string, object)> values = new List<(string, object)>();
        while (i < p.Length && p[i] != 0xFF && p[i] != 0x80)
        {
            int n = p[i++];
            string name = Encoding.Unicode.GetString(p, i, n * 2);
            i += n * 2;
            i++;
            values.Add((name, Value(p, ref i)));
        }
        if (procId != 10)
            throw new NotSupportedException("only sp_executesql is supported");
        Dictionary<string, object> parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        string[] declared = values.Count > 1 ? System.Text.RegularExpressions.Regex.Matches((string)values[1].Item2 ?? "", @"@\w+").Select(m => m.Value).ToArray() : new string[0];
        for (int k = 2; k < values.Count; k++)
            parameters[values[k].Item1 != "" ? values[k].Item1 : declared[k - 2]] = values[k].Item2;
        return ((string)values[0].Item2, parameters);
    }

    private static object Value(byte[] p, ref int i)
    {
        byte type = p[i++];
        switch (type)
        {
            case 0x26:
            case 0x68:
                {
                    i++;
                    int len = p[i++];
                    long v = len == 0 ? 0 : len == 1 ? p[i] : len == 2 ? BinaryPrimitives.ReadInt16LittleEndian(p.AsSpan(i)) : len == 4 ? BinaryPrimitives.ReadInt32LittleEndian(p.AsSpan(i)) : BinaryPrimitives.ReadInt64LittleEndian(p.AsSpan(i));
                    i += len;
                    return len == 0 ? null : v;
                }
            case 0x6D:
                {
                    i++;
                    int len = p[i++];
                    object v = len == 0 ? null : len == 4 ? (double)BinaryPrimitives.ReadSingleLittleEndian(p.AsSpan(i)) : BinaryPrimitives.ReadDoubleLittleEndian(p.AsSpan(i));
                    i += len;
                    return v;
                }
            case 0x6A:
            case 0x6C:
                {
                    i++;
                    i++;
                    byte scale = p[i++];
                    int len = p[i++];
                    if (len == 0)
                        return null;
                    bool positive = p[i] == 1;
                    System.Numerics.BigInteger magnitude = new System.Numerics.BigInteger(p.AsSpan(i + 1, len - 1), isUnsigned: true);
                    i += len;
                    decimal value = (decimal)magnitude / (decimal)Math.Pow(10, scale);
                    // Decimal and numeric parameters are turned into double, so digits beyond
                    // double precision are lost. SQL Server keeps the declared precision and
                    // scale.
                    return (double)(positive ? value : -value);
                }
            case 0x6F:
                {
                    i++;
                    int len = p[i++];
                    if (len == 0)
                        return null;
                    DateTime at = len == 8
                        ? new DateTime(1900, 1, 1).AddDays(BinaryPrimitives.ReadInt32LittleEndian(p.AsSpan(i))).AddMilliseconds(BinaryPrimitives.ReadUInt32LittleEndian(p.AsSpan(i + 4)) * 10.0 / 3)
                        : new DateTime(1900, 1, 1).AddDays(BinaryPrimitives.ReadUInt16LittleEndian(p.AsSpan(i))).AddMinutes(BinaryPrimitives.ReadUInt16LittleEndian(p.AsSpan(i + 2)));
                    i += len;
                    // Datetime parameters are bound as text in this form rather than as date
                    // values, unlike SQL Server.
                    return at.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                }
            case 0xE7:
            case 0xEF:
            case 0xA7:
            case 0xAF:
            case 0xA5:
            case 0xAD:
                {
                    ushort max = BinaryPrimitives.ReadUInt16LittleEndian(p.AsSpan(i));
                    i += 2;
                    bool binary = type == 0xA5 || type == 0xAD;
                    if (!binary)
                        i += 5;
                    byte[] data;
                    if (max == 0xFFFF)
                    {
                        ulong total = BinaryPrimitives.ReadUInt64LittleEndian(p.AsSpan(i));
                        i += 8;
                        if (total == ulong.MaxValue)
                            return null;
                        MemoryStream chunks = new MemoryStream();
                        while (true)
                        {
                            int chunk = BinaryPrimitives.ReadInt32LittleEndian(p.AsSpan(i));
                            i += 4;
                            if (chunk == 0)
                                break;
                            chunks.Write(p, i, chunk);
                            i += chunk;
                        }
                        data = chunks.ToArray();
                    }
                    else
                    {
                        ushort len = BinaryPrimitives.ReadUInt16LittleEndian(p.AsSpan(i));
                        i += 2;
                        if (len == 0xFFFF)
                            return null;
                        data = p.AsSpan(i, len).ToArray();
                        i += len;
                    }
                    return binary ? data : type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetString(data) : Encoding.Latin1.GetString(data);
                }
            default:
                throw new NotSupportedException("parameter type 0x" + type.ToString("X2") + " is not supported");
        }
    }
}
