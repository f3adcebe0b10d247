// Stands in for Microsoft SQL Server: the TDS 7.4 side (MS-TDS), with MARS session framing (MS-SMP).
// Pre-login without encryption, LOGIN7 checked against the logins kept in master, SQL batches,
// RPC calls, transaction manager requests and attention; the work goes to Engine (SQLite).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>One client connection (one TCP socket, one or more MARS sessions).</summary>
    class TdsConnection
    {
        readonly TcpClient mClient;
        readonly Stream mStream;
        readonly Catalog mCatalog;
        readonly object mWriteLock = new object();
        Engine mEngine;
        int mPacketSize = 4096;
        bool mMars;
        bool mLoggedIn;
        readonly Dictionary<ushort, SmpSession> mSessions = new Dictionary<ushort, SmpSession>();

        class SmpSession
        {
            public uint SendSeq;
            public uint Received;
            public MemoryStream Message = new MemoryStream();
            public byte MessageType;
            public bool Reset;
        }

        public TdsConnection(TcpClient client, Catalog catalog)
        {
            mClient = client;
            mStream = client.GetStream();
            mCatalog = catalog;
        }

        public void Run()
        {
            try
            {
                var plain = new SmpSession();
                byte[] head = new byte[16];
                while (true)
                {
                    if (!ReadFull(head, 0, 1)) break;
                    if (mLoggedIn && mMars && head[0] == 0x53)
                    {
                        if (!ReadFull(head, 1, 15)) break;
                        byte flags = head[1];
                        ushort sid = BitConverter.ToUInt16(head, 2);
                        int len = BitConverter.ToInt32(head, 4);
                        byte[] payload = new byte[len - 16];
                        if (!ReadFull(payload, 0, payload.Length)) break;
                        SmpSession s;
                        lock (mSessions)
                        {
                            if (!mSessions.TryGetValue(sid, out s)) { s = new SmpSession(); mSessions[sid] = s; }
                        }
                        if ((flags & 0x04) != 0) // FIN
                        {
                            SendSmp(sid, s, 0x04, null);
                            lock (mSessions) mSessions.Remove(sid);
                            continue;
                        }
                        if ((flags & 0x08) == 0) continue; // SYN or ACK
                        s.Received++;
                        SendSmp(sid, s, 0x02, null);
                        OnTdsPacket(payload, 0, payload.Length, s, sid);
                    }
                    else
                    {
                        if (!ReadFull(head, 1, 7)) break;
                        int len = (head[2] << 8) | head[3];
                        byte[] packet = new byte[len];
                        Array.Copy(head, packet, 8);
                        if (!ReadFull(packet, 8, len - 8)) break;
                        OnTdsPacket(packet, 0, len, plain, null);
                    }
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            catch (Exception ex) { Console.Error.WriteLine(ex); }
            finally
            {
                if (mEngine != null) mEngine.Dispose();
                mClient.Close();
            }
        }

        bool ReadFull(byte[] buf, int off, int count)
        {
            while (count > 0)
            {
                int n = mStream.Read(buf, off, count);
                if (n <= 0) return false;
                off += n; count -= n;
            }
            return true;
        }

        void OnTdsPacket(byte[] p, int off, int len, SmpSession s, ushort? sid)
        {
            byte type = p[off];
            byte status = p[off + 1];
            if (s.Message.Length == 0) { s.MessageType = type; s.Reset = (status & 0x18) != 0; }
            s.Message.Write(p, off + 8, len - 8);
            if ((status & 0x01) == 0) return;
            byte[] msg = s.Message.ToArray();
            byte msgType = s.MessageType;
            s.Message = new MemoryStream();
            var w = new TokenWriter();
            byte replyType = 0x04;
            // A pooled connection handed out again: roll back what it left open.
            if (s.Reset && mEngine != null) mEngine.Reset(w);
            switch (msgType)
            {
            case 0x12: Prelogin(msg, w); break;
            case 0x10: Login(msg, w); break;
            case 0x01: mEngine.Batch(ReadBatchText(msg), w); break;
            case 0x03: mEngine.Rpc(new TdsReader(msg), w); break;
            case 0x0E: mEngine.TransactionRequest(new TdsReader(msg), w); break;
            // An attention message is answered with a DONE that carries the attention flag and
            // nothing else. Each message is handled in full before the next read, so no request is
            // still running to cancel. SQL Server, by contrast, stops the running batch and then
            // sends this acknowledgement.
            case 0x06: w.Done(0xFD, 0x0020, 0, 0); break;
            default: w.Error(0, 1, 16, "Unsupported TDS message " + msgType, ""); w.Done(0xFD, 0x0002, 0, 0); break;
            }
            Send(replyType, w.ToArray(), s, sid);
        }

        static string ReadBatchText(byte[] msg)
        {
            int skip = BitConverter.ToInt32(msg, 0);
            return Encoding.Unicode.GetString(msg, skip, msg.Length - skip);
        }

        void Prelogin(byte[] msg, TokenWriter w)
        {
            byte mars = 0;
            int i = 0;
            while (i < msg.Length && msg[i] != 0xFF)
            {
                int o = (msg[i + 1] << 8) | msg[i + 2];
                int l = (msg[i + 3] << 8) | msg[i + 4];
                if (msg[i] == 4 && l > 0) mars = msg[o];
                i += 5;
            }
            mMars = mars != 0;
            // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS
            var opts = new List<(byte, byte[])> {
                (0, new byte[] { 12, 0, 0x10, 0x04, 0, 0 }),
                (1, new byte[] { 2 }),
                (2, new byte[] { 0 }),
                (3, new byte[0]),
                (4, new byte[] { mars }),
            };
            int offset = opts.Count * 5 + 1;
            var head = new MemoryStream();
            var body = new MemoryStream();
            foreach (var (tok, data) in opts)
            {
                head.WriteByte(tok);
                head.WriteByte((byte)(offset >> 8)); head.WriteByte((byte)offset);
                head.WriteByte((byte)(data.Length >> 8)); head.WriteByte((byte)data.Length);
                body.Write(data, 0, data.Length);
                offset += data.Length;
            }
            head.WriteByte(0xFF);
            w.Raw(head.ToArray());
            w.Raw(body.ToArray());
        }

        void Login(byte[] msg, TokenWriter w)
        {
            int packetSize = BitConverter.ToInt32(msg, 8);
            string Field(int pos)
            {
                int o = BitConverter.ToUInt16(msg, pos), l = BitConverter.ToUInt16(msg, pos + 2);
                return Encoding.Unicode.GetString(msg, o, l * 2);
            }
            string user = Field(40);
            int po = BitConverter.ToUInt16(msg, 44), pl = BitConverter.ToUInt16(msg, 46);
            byte[] pw = new byte[pl * 2];
            for (int k = 0; k < pw.Length; k++)
            {
                byte b = (byte)(msg[po + k] ^ 0xA5);
                pw[k] = (byte)((b << 4) | (b >> 4));
            }
            string password = Encoding.Unicode.GetString(pw);
            string database = Field(68);
            if (!mCatalog.CheckLogin(user, password))
            {
                w.Error(18456, 1, 14, "Login failed for user '" + user + "'.", "");
                w.Done(0xFD, 0x0002, 0, 0);
                return;
            }
            if (string.IsNullOrEmpty(database)) database = "master";
            if (!mCatalog.Exists(database))
            {
                w.Error(4060, 1, 11, "Cannot open database \"" + database + "\" requested by the login. The login failed.", "");
                w.Error(18456, 1, 14, "Login failed for user '" + user + "'.", "");
                w.Done(0xFD, 0x0002, 0, 0);
                return;
            }
            if (packetSize >= 512 && packetSize <= 32767) mPacketSize = packetSize;
            mEngine = new Engine(mCatalog, database);
            // After login only the database, collation and packet size changes are sent. SQL
            // Server also sends a language change and informational messages about the changed
            // database context and language setting, so clients that wait for those will not get
            // them here.
            w.EnvChange(1, database, "master");
            w.EnvChangeBytes(7, TokenWriter.Collation, new byte[0]);
            w.EnvChange(4, mPacketSize.ToString(), "4096");
            // LOGINACK
            var ack = new TokenWriter();
            ack.U8(1); ack.U32BE(0x74000004); ack.BVarChar("Microsoft SQL Server"); ack.Raw(new byte[] { 12, 0, 0x10, 0x04 });
            byte[] a = ack.ToArray();
            w.U8(0xAD); w.U16((ushort)a.Length); w.Raw(a);
            w.Done(0xFD, 0, 0, 0);
            mLoggedIn = true;
        }

        void Send(byte type, byte[] data, SmpSession s, ushort? sid)
        {
            int max = mPacketSize - 8;
            int pos = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(max, data.Length - pos);
                bool last = pos + n >= data.Length;
                byte[] pk = new byte[n + 8];
                pk[0] = type; pk[1] = (byte)(last ? 1 : 0);
                pk[2] = (byte)((n + 8) >> 8); pk[3] = (byte)(n + 8);
                // The SPID in bytes 4–5 of every reply packet is fixed at 51 for all connections.
                // SQL Server puts the real session id of the connection there, so clients that
                // read the SPID from packet headers will see the same value on every connection.
                pk[4] = 0; pk[5] = 51; pk[6] = id++; pk[7] = 0;
                Array.Copy(data, pos, pk, 8, n);
                pos += n;
                if (sid.HasValue) SendSmp(sid.Value, s, 0x08, pk);
                else lock (mWriteLock) mStream.Write(pk, 0, pk.Length);
            } while (pos < data.Length);
            lock (mWriteLock) mStream.Flush();
        }

        void SendSmp(ushort sid, SmpSession s, byte flags, byte[] payload)
        {
            int len = 16 + (payload == null ? 0 : payload.Length);
            byte[] f = new byte[len];
            f[0] = 0x53; f[1] = flags;
            BitConverter.GetBytes(sid).CopyTo(f, 2);
            BitConverter.GetBytes(len).CopyTo(f, 4);
            lock (mWriteLock)
            {
                if (flags == 0x08) s.SendSeq++;
                BitConverter.GetBytes(s.SendSeq).CopyTo(f, 8);
                BitConverter.GetBytes(s.Received + 4).CopyTo(f, 12);
                if (payload != null) payload.CopyTo(f, 16);
                mStream.Write(f, 0, f.Length);
                mStream.Flush();
            }
        }
    }

    /// <summary>Reads a TDS request body (little endian).</summary>
    class TdsReader
    {
        public readonly byte[] Buf;
        public int Pos;
        public TdsReader(byte[] buf) { Buf = buf; }
        public bool More { get { return Pos < Buf.Length; } }
        public byte U8() { return Buf[Pos++]; }
        public ushort U16() { ushort v = BitConverter.ToUInt16(Buf, Pos); Pos += 2; return v; }
        public int I32() { int v = BitConverter.ToInt32(Buf, Pos); Pos += 4; return v; }
        public long I64() { long v = BitConverter.ToInt64(Buf, Pos); Pos += 8; return v; }
        public byte[] Bytes(int n) { byte[] b = new byte[n]; Array.Copy(Buf, Pos, b, 0, n); Pos += n; return b; }
        public string Unicode(int chars) { string s = Encoding.Unicode.GetString(Buf, Pos, chars * 2); Pos += chars * 2; return s; }
        public string BVarChar() { return Unicode(U8()); }
        public void SkipAllHeaders() { Pos += BitConverter.ToInt32(Buf, Pos); }

        /// <summary>Partially length-prefixed bytes; null for a NULL value.</summary>
        public byte[] Plp()
        {
            ulong total = (ulong)I64();
            if (total == 0xFFFFFFFFFFFFFFFF) return null;
            var ms = new MemoryStream();
            while (true)
            {
                int n = I32();
                if (n == 0) break;
                ms.Write(Buf, Pos, n); Pos += n;
            }
            return ms.ToArray();
        }

        /// <summary>Reads a TYPE_INFO and the value after it (RPC parameters).</summary>
        public object TypedValue(out SqlType type)
        {
            byte t = U8();
            type = new SqlType();
            switch (t)
            {
            case 0x1F: type.Kind = SqlKind.Int; return null;
            case 0x30: type.Kind = SqlKind.TinyInt; return (long)U8();
            case 0x32: type.Kind = SqlKind.Bit; return (long)U8();
            case 0x34: type.Kind = SqlKind.SmallInt; return (long)(short)U16();
            case 0x38: type.Kind = SqlKind.Int; return (long)I32();
            case 0x7F: type.Kind = SqlKind.BigInt; return I64();
            case 0x3E: type.Kind = SqlKind.Float; return BitConverter.ToDouble(Bytes(8), 0);
            case 0x3B: type.Kind = SqlKind.Real; return (double)BitConverter.ToSingle(Bytes(4), 0);
            case 0x3C: type.Kind = SqlKind.Money; return Values.Money(Bytes(8));
            case 0x7A: type.Kind = SqlKind.Money; return I32() / 10000.0;
            case 0x3D: type.Kind = SqlKind.DateTime; return Values.DateTime(Bytes(8));
            case 0x3A: { type.Kind = SqlKind.DateTime; int d = U16(), m = U16(); return Values.Format(new DateTime(1900, 1, 1).AddDays(d).AddMinutes(m)); }
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:
                {
                    int max = U8();
                    type.Kind = t == 0x68 ? SqlKind.Bit : t == 0x6D ? (max == 4 ? SqlKind.Real : SqlKind.Float)
                        : t == 0x6E ? SqlKind.Money : t == 0x6F ? SqlKind.DateTime : t == 0x24 ? SqlKind.Guid
                        : max == 8 ? SqlKind.BigInt : max == 2 ? SqlKind.SmallInt : max == 1 ? SqlKind.TinyInt : SqlKind.Int;
                    int len = U8();
                    if (len == 0) return null;
                    byte[] b = Bytes(len);
                    switch (t)
                    {
                    case 0x26: return len == 1 ? b[0] : len == 2 ? BitConverter.ToInt16(b, 0) : len == 4 ? BitConverter.ToInt32(b, 0) : BitConverter.ToInt64(b, 0);
                    case 0x68: return (long)b[0];
                    case 0x6D: return len == 4 ? BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0);
                    case 0x6E: return len == 4 ? BitConverter.ToInt32(b, 0) / 10000.0 : Values.Money(b);
                    case 0x6F:
                        if (len == 4) return Values.Format(new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2)));
                        return Values.DateTime(b);
                    default: return new Guid(b).ToString().ToUpperInvariant();
                    }
                }
            case 0x6A: case 0x6C:
                {
                    U8(); type.Precision = U8(); type.Scale = U8(); type.Kind = SqlKind.Decimal;
                    int len = U8();
                    if (len == 0) return null;
                    byte[] b = Bytes(len);
                    decimal v = 0;
                    for (int k = len - 1; k >= 1; k--) v = v * 256 + b[k];
                    for (int k = 0; k < type.Scale; k++) v /= 10;
                    return (double)(b[0] == 1 ? v : -v);
                }
            case 0x28:
                {
                    type.Kind = SqlKind.DateTime;
                    int len = U8(); if (len == 0) return null;
                    byte[] b = Bytes(3);
                    return Values.Format(new DateTime(1, 1, 1).AddDays(b[0] | (b[1] << 8) | (b[2] << 16)));
                }
            case 0x29: case 0x2A: case 0x2B:
                {
                    int scale = U8(); type.Kind = SqlKind.DateTime;
                    int len = U8(); if (len == 0) return null;
                    byte[] b = Bytes(len);
                    int tl = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                    long ticks = 0;
                    for (int k = tl - 1; k >= 0; k--) ticks = ticks * 256 + b[k];
                    for (int k = scale; k < 7; k++) ticks *= 10;
                    if (t == 0x29) return new TimeSpan(ticks).ToString();
                    int days = b[tl] | (b[tl + 1] << 8) | (b[tl + 2] << 16);
                    return Values.Format(new DateTime(1, 1, 1).AddDays(days).AddTicks(ticks));
                }
            case 0xA7: case 0xAF: case 0xE7: case 0xEF:
                {
                    int max = U16(); Pos += 5;
                    bool wide = t == 0xE7 || t == 0xEF;
                    type.Kind = SqlKind.NVarChar;
                    byte[] b;
                    if (max == 0xFFFF) b = Plp();
                    else { int len = U16(); b = len == 0xFFFF ? null : Bytes(len); }
                    if (b == null) return null;
                    return wide ? Encoding.Unicode.GetString(b) : TokenWriter.Ansi.GetString(b);
                }
            case 0xA5: case 0xAD:
                {
                    int max = U16(); type.Kind = SqlKind.VarBinary;
                    if (max == 0xFFFF) return Plp();
                    int len = U16(); return len == 0xFFFF ? null : Bytes(len);
                }
            case 0x23: case 0x63: case 0x22:
                {
                    I32(); if (t != 0x22) Pos += 5;
                    type.Kind = t == 0x22 ? SqlKind.VarBinary : SqlKind.NVarChar;
                    int len = I32();
                    if (len == -1) return null;
                    byte[] b = Bytes(len);
                    return t == 0x22 ? b : t == 0x63 ? Encoding.Unicode.GetString(b) : (object)TokenWriter.Ansi.GetString(b);
                }
            case 0xF1:
                {
                    type.Kind = SqlKind.Xml;
                    if (U8() != 0) { BVarChar(); BVarChar(); Unicode(U16()); }
                    byte[] b = Plp();
                    return b == null ? null : Encoding.Unicode.GetString(b).TrimStart('\uFEFF');
                }
            case 0xF3: // a table-valued parameter: its type's name, column types, then the rows
                {
                    var tvp = new Tvp();
                    BVarChar(); BVarChar(); tvp.TypeName = BVarChar();
                    int count = U16();
                    var infos = new List<byte[]>();
                    for (int c = 0; count != 0xFFFF && c < count; c++)
                    {
                        I32(); U16();
                        int start = Pos;
                        SkipTypeInfo();
                        infos.Add(Buf.Skip(start).Take(Pos - start).ToArray());
                        BVarChar();
                    }
                    for (byte tok = U8(); tok != 0; tok = U8()) Pos += U16() * (tok == 0x10 ? 3 : 2);
                    while (U8() == 0x01)
                    {
                        var row = new object[infos.Count];
                        for (int c = 0; c < infos.Count; c++)
                        {
                            // the column's TYPE_INFO put before its value, read as a parameter is
                            var one = new TdsReader(infos[c].Concat(Buf.Skip(Pos)).ToArray());
                            SqlType ct;
                            row[c] = Values.Bindable(one.TypedValue(out ct));
                            Pos += one.Pos - infos[c].Length;
                        }
                        tvp.Rows.Add(row);
                    }
                    type.Kind = SqlKind.Int;
                    return tvp;
                }
            // Any parameter type missing from the cases above, such as a sql_variant or a CLR
            // user-defined type, ends the RPC with error 8016. SQL Server accepts those types.
            default:
                throw new SqlError(8016, "The incoming tabular data stream (TDS) remote procedure call (RPC) protocol stream is incorrect. Type 0x" + t.ToString("X2") + " is not supported.");
            }
        }

        /// <summary>Steps over a TYPE_INFO (the column types of a table-valued parameter).</summary>
        void SkipTypeInfo()
        {
            byte t = U8();
            switch (t)
            {
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24: case 0x29: case 0x2A: case 0x2B: Pos += 1; break;
            case 0x6A: case 0x6C: Pos += 3; break;
            case 0xA7: case 0xAF: case 0xE7: case 0xEF: Pos += 7; break;
            case 0xA5: case 0xAD: Pos += 2; break;
            case 0xF1: Pos += 1; break;
            }
        }
    }

    /// <summary>The rows of a table-valued parameter; Table names the temporary table that holds
    /// them once a statement reads it.</summary>
    class Tvp
    {
        public string TypeName;
        public List<object[]> Rows = new List<object[]>();
        public string Table;
    }

    /// <summary>Builds the token stream of a reply.</summary>
    class TokenWriter
    {
        readonly MemoryStream mMs = new MemoryStream();
        public byte[] ToArray() { return mMs.ToArray(); }
        public void Raw(byte[] b) { mMs.Write(b, 0, b.Length); }
        public void U8(byte b) { mMs.WriteByte(b); }
        public void U16(ushort v) { Raw(BitConverter.GetBytes(v)); }
        public void I32(int v) { Raw(BitConverter.GetBytes(v)); }
        public void I64(long v) { Raw(BitConverter.GetBytes(v)); }
        public void U32BE(uint v) { Raw(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }); }
        public void BVarChar(string s) { U8((byte)s.Length); Raw(Encoding.Unicode.GetBytes(s)); }
        public void USVarChar(string s) { U16((ushort)s.Length); Raw(Encoding.Unicode.GetBytes(s)); }

        public void Done(byte token, ushort status, ushort curCmd, long count)
        {
            U8(token); U16(status); U16(curCmd); I64(count);
        }

        public void Error(int number, byte state, byte cls, string message, string proc)
        {
            var t = new TokenWriter();
            // The server name in every error token is always the fixed text shown, and the line
            // number is always 1. SQL Server sends its own instance name and the line of the batch
            // or procedure that raised the error.
            t.I32(number); t.U8(state); t.U8(cls); t.USVarChar(message); t.BVarChar("SqlServerStandIn"); t.BVarChar(proc ?? ""); t.I32(1);
            byte[] b = t.ToArray();
            U8(0xAA); U16((ushort)b.Length); Raw(b);
        }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            var t = new TokenWriter();
            t.U8(type); t.BVarChar(newValue); t.BVarChar(oldValue);
            byte[] b = t.ToArray();
            U8(0xE3); U16((ushort)b.Length); Raw(b);
        }

        public void EnvChangeBytes(byte type, byte[] newValue, byte[] oldValue)
        {
            var t = new TokenWriter();
            t.U8(type); t.U8((byte)newValue.Length); t.Raw(newValue); t.U8((byte)oldValue.Length); t.Raw(oldValue);
            byte[] b = t.ToArray();
            U8(0xE3); U16((ushort)b.Length); Raw(b);
        }

        /// <summary>Polish_CI_AS, as the product's database has: non-Unicode text in code page 1250.</summary>
        public static readonly byte[] Collation = { 0x15, 0x04, 0xD0, 0x00, 0x00 };
        public static readonly Encoding Ansi = CodePagesEncodingProvider.Instance.GetEncoding(1250);

        /// <summary>TYPE_INFO of a column or returned parameter.</summary>
        public void TypeInfo(SqlType t)
        {
            switch (t.Kind)
            {
            case SqlKind.TinyInt: U8(0x26); U8(1); break;
            case SqlKind.SmallInt: U8(0x26); U8(2); break;
            case SqlKind.Int: U8(0x26); U8(4); break;
            case SqlKind.BigInt: U8(0x26); U8(8); break;
            case SqlKind.Bit: U8(0x68); U8(1); break;
            case SqlKind.Float: U8(0x6D); U8(8); break;
            case SqlKind.Real: U8(0x6D); U8(4); break;
            case SqlKind.Money: U8(0x6E); U8(8); break;
            // Every date or time kind is returned as an 8-byte datetime, because TypedValue maps
            // date, time, datetime2 and datetimeoffset parameters all to SqlKind.DateTime. SQL
            // Server returns those columns in their own types, with their own precision.
            case SqlKind.DateTime: U8(0x6F); U8(8); break;
            // Decimal values are always announced with the largest length, 17, whatever the
            // precision. SQL Server gives 5, 9, 13 or 17 bytes depending on the precision of the
            // column.
            case SqlKind.Decimal: U8(0x6A); U8(17); U8(t.Precision); U8(t.Scale); break;
            case SqlKind.Guid: U8(0x24); U8(16); break;
            // Non-MAX text and binary columns are always announced with a maximum of 8000 bytes,
            // not their declared length. Text columns always carry the one fixed collation. SQL
            // Server reports each column's declared size and its own collation.
            case SqlKind.NVarChar: U8(0xE7); U16(t.Max ? (ushort)0xFFFF : (ushort)8000); Raw(Collation); break;
            case SqlKind.VarBinary: U8(0xA5); U16(t.Max ? (ushort)0xFFFF : (ushort)8000); break;
            case SqlKind.Xml: U8(0xF1); U8(0); break;
            }
        }

        /// <summary>A value in the form TypeInfo announced.</summary>
        public void Value(SqlType t, object v)
        {
            switch (t.Kind)
            {
            case SqlKind.TinyInt: case SqlKind.SmallInt: case SqlKind.Int: case SqlKind.BigInt:
                {
                    if (v == null) { U8(0); break; }
                    long l = Values.ToLong(v);
                    if (t.Kind == SqlKind.TinyInt) { U8(1); U8((byte)l); }
                    else if (t.Kind == SqlKind.SmallInt) { U8(2); Raw(BitConverter.GetBytes((short)l)); }
                    else if (t.Kind == SqlKind.Int) { U8(4); I32((int)l); }
                    else { U8(8); I64(l); }
                    break;
                }
            case SqlKind.Bit:
                if (v == null) U8(0); else { U8(1); U8(Values.ToLong(v) != 0 ? (byte)1 : (byte)0); }
                break;
            case SqlKind.Float:
                if (v == null) U8(0); else { U8(8); Raw(BitConverter.GetBytes(Values.ToDouble(v))); }
                break;
            case SqlKind.Real:
                if (v == null) U8(0); else { U8(4); Raw(BitConverter.GetBytes((float)Values.ToDouble(v))); }
                break;
            case SqlKind.Money:
                if (v == null) U8(0);
                else
                {
                    long m = (long)Math.Round((decimal)Values.ToDouble(v) * 10000m);
                    U8(8); I32((int)(m >> 32)); I32((int)m);
                }
                break;
            case SqlKind.DateTime:
                {
                    DateTime? d = v == null ? (DateTime?)null : Values.ToDateTime(v);
                    if (d == null) { U8(0); break; }
                    var baseDate = new DateTime(1900, 1, 1);
                    int days = (int)(d.Value.Date - baseDate).TotalDays;
                    uint ticks = (uint)Math.Round((d.Value - d.Value.Date).TotalMilliseconds * 0.3);
                    U8(8); I32(days); Raw(BitConverter.GetBytes(ticks));
                    break;
                }
            case SqlKind.Decimal:
                {
                    if (v == null) { U8(0); break; }
                    decimal dv = Math.Round((decimal)Values.ToDouble(v), t.Scale);
                    for (int k = 0; k < t.Scale; k++) dv *= 10;
                    bool neg = dv < 0;
                    var big = new System.Numerics.BigInteger(Math.Abs(dv));
                    byte[] mag = new byte[16];
                    byte[] bb = big.ToByteArray();
                    Array.Copy(bb, mag, Math.Min(bb.Length, 16));
                    U8(17); U8(neg ? (byte)0 : (byte)1); Raw(mag);
                    break;
                }
            case SqlKind.Guid:
                if (v == null) U8(0);
                else { U8(16); Raw((v is byte[] gb && gb.Length == 16 ? new Guid(gb) : Guid.Parse(v.ToString())).ToByteArray()); }
                break;
            case SqlKind.NVarChar:
                {
                    byte[] b = v == null ? null : Encoding.Unicode.GetBytes(Values.ToText(v));
                    if (t.Max) Plp(b);
                    else if (b == null) U16(0xFFFF);
                    else { U16((ushort)b.Length); Raw(b); }
                    break;
                }
            case SqlKind.VarBinary:
                {
                    byte[] b = v == null ? null : v is byte[] bv ? bv : Encoding.UTF8.GetBytes(Values.ToText(v));
                    if (t.Max) Plp(b);
                    else if (b == null) U16(0xFFFF);
                    else { U16((ushort)b.Length); Raw(b); }
                    break;
                }
            case SqlKind.Xml:
                Plp(v == null ? null : Encoding.Unicode.GetBytes(Values.ToText(v)));
                break;
            }
        }

        void Plp(byte[] b)
        {
            if (b == null) { I64(-1); return; }
            I64(b.Length);
            if (b.Length > 0) { I32(b.Length); Raw(b); }
            I32(0);
        }

        public void ColMetadata(IList<Column> cols)
        {
            U8(0x81); U16((ushort)cols.Count);
            foreach (var c in cols)
            {
                // Every column is reported with the same flags, among them the nullable bit, so
                // even NOT NULL columns look nullable to the client. SQL Server sets these flags
                // per column.
                I32(0); U16(0x0001 | 0x0008); TypeInfo(c.Type); BVarChar(c.Name ?? "");
            }
        }

        public void Row(IList<Column> cols, object[] row)
        {
            U8(0xD1);
            for (int i = 0; i < cols.Count; i++) Value(cols[i].Type, row[i]);
        }

        public void ReturnStatus(int v) { U8(0x79); I32(v); }

        public void ReturnValue(ushort ordinal, string name, SqlType t, object v)
        {
            U8(0xAC); U16(ordinal); BVarChar(name); U8(1); I32(0); U16(0x0001 | 0x0008); TypeInfo(t); Value(t, v);
        }
    }
}
