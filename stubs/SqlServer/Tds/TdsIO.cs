// Stand-in for Microsoft SQL Server (see README): reading and writing TDS messages
// (8-byte packet headers, messages split and joined by the negotiated packet size).
using System.Buffers.Binary;
using System.IO;
using System.Text;

namespace SqlServerStandIn.Tds
{
    /// <summary>One client message (all its packets joined).</summary>
    sealed class TdsMessage
    {
        public byte Type;
        public byte Status;          // status of the first packet (reset-connection bits)
        public byte[] Data;

        /// <summary>Reads one whole message; null when the client has closed the connection.</summary>
        public static TdsMessage Read(Stream s)
        {
            var header = new byte[8];
            var body = new MemoryStream();
            TdsMessage m = null;
            while (true)
            {
                if (!ReadFull(s, header, 8)) return null;
                int len = BinaryPrimitives.ReadUInt16BigEndian(header.AsSpan(2));
                if (len < 8) throw new InvalidDataException("bad TDS packet length");
                var payload = new byte[len - 8];
                if (!ReadFull(s, payload, payload.Length)) return null;
                m ??= new TdsMessage { Type = header[0], Status = header[1] };
                body.Write(payload);
                if ((header[1] & 0x01) != 0) break;   // EOM
            }
            m.Data = body.ToArray();
            return m;
        }

        static bool ReadFull(Stream s, byte[] b, int n)
        {
            int got = 0;
            while (got < n)
            {
                int r = s.Read(b, got, n - got);
                if (r <= 0) return false;
                got += r;
            }
            return true;
        }
    }

    /// <summary>Little-endian reader over a message body.</summary>
    sealed class TdsReader
    {
        readonly byte[] _b;
        public int Pos;
        public TdsReader(byte[] b, int pos = 0) { _b = b; Pos = pos; }
        public bool AtEnd => Pos >= _b.Length;
        public int Length => _b.Length;
        public byte Peek() => _b[Pos];
        public byte Byte() => _b[Pos++];
        public ushort UShort() { var v = BinaryPrimitives.ReadUInt16LittleEndian(_b.AsSpan(Pos)); Pos += 2; return v; }
        public int Int() { var v = BinaryPrimitives.ReadInt32LittleEndian(_b.AsSpan(Pos)); Pos += 4; return v; }
        public uint UInt() => (uint)Int();
        public long Long() { var v = BinaryPrimitives.ReadInt64LittleEndian(_b.AsSpan(Pos)); Pos += 8; return v; }
        public byte[] Bytes(int n) { var v = _b.AsSpan(Pos, n).ToArray(); Pos += n; return v; }
        public string Unicode(int chars) { var v = Encoding.Unicode.GetString(_b, Pos, chars * 2); Pos += chars * 2; return v; }
        public string BVarChar() => Unicode(Byte());
        public string UsVarChar() => Unicode(UShort());

        /// <summary>Skips ALL_HEADERS and returns the transaction descriptor it carries (0 if none).</summary>
        public long AllHeaders()
        {
            int start = Pos, total = Int();
            long descriptor = 0;
            while (Pos < start + total)
            {
                int hstart = Pos, hlen = Int();
                if (UShort() == 2) descriptor = Long();
                Pos = hstart + hlen;
            }
            Pos = start + total;
            return descriptor;
        }
    }

    /// <summary>Little-endian writer. With a stream it sends packets of PacketSize as it fills
    /// (the last one flagged end-of-message by Flush); without one it collects bytes for a token body.</summary>
    sealed class TdsWriter
    {
        readonly Stream _net;
        byte[] _buf;
        int _len;
        byte _packetId;
        public int PacketSize = 4096;
        public byte PacketType = 4;     // tabular result
        public ushort Spid;

        public TdsWriter(Stream net)
        {
            _net = net;
            _buf = new byte[net == null ? 256 : 32768 + 8];
            _len = net == null ? 0 : 8;
        }

        public int Count => _len;
        public void Clear() => _len = 0;
        /// <summary>Copies what this buffer writer holds to another writer.</summary>
        public void CopyTo(TdsWriter w) => w.Bytes(_buf.AsSpan(0, _len));

        public void Bytes(ReadOnlySpan<byte> v)
        {
            while (v.Length > 0)
            {
                if (_net != null && _len >= PacketSize) SendPacket(false);
                int room = _net != null ? PacketSize - _len : v.Length;
                if (_net == null && _len + room > _buf.Length) Array.Resize(ref _buf, Math.Max(_buf.Length * 2, _len + room));
                int n = Math.Min(room, v.Length);
                v.Slice(0, n).CopyTo(_buf.AsSpan(_len));
                _len += n;
                v = v.Slice(n);
            }
        }

        public void Byte(byte v) => Bytes(stackalloc byte[] { v });
        public void UShort(int v) { Span<byte> b = stackalloc byte[2]; BinaryPrimitives.WriteUInt16LittleEndian(b, (ushort)v); Bytes(b); }
        public void Int(int v) { Span<byte> b = stackalloc byte[4]; BinaryPrimitives.WriteInt32LittleEndian(b, v); Bytes(b); }
        public void Long(long v) { Span<byte> b = stackalloc byte[8]; BinaryPrimitives.WriteInt64LittleEndian(b, v); Bytes(b); }
        public void Unicode(string s) => Bytes(Encoding.Unicode.GetBytes(s ?? ""));
        public void BVarChar(string s) { s = Cut(s, 255); Byte((byte)s.Length); Unicode(s); }
        public void UsVarChar(string s) { s = Cut(s, 8000); UShort(s.Length); Unicode(s); }   // fits a token's 2-byte length
        static string Cut(string s, int max) => s == null ? "" : s.Length > max ? s.Substring(0, max) : s;

        /// <summary>Writes a token whose body is preceded by its 2-byte length.</summary>
        public void Token(byte token, Action<TdsWriter> body)
        {
            var t = new TdsWriter(null);
            body(t);
            Byte(token);
            UShort(t.Count);
            Bytes(t._buf.AsSpan(0, t._len));
        }

        void SendPacket(bool eom)
        {
            _buf[0] = PacketType;
            _buf[1] = (byte)(eom ? 1 : 0);
            BinaryPrimitives.WriteUInt16BigEndian(_buf.AsSpan(2), (ushort)_len);
            BinaryPrimitives.WriteUInt16BigEndian(_buf.AsSpan(4), Spid);
            _buf[6] = ++_packetId;
            _buf[7] = 0;
            _net.Write(_buf, 0, _len);
            _len = 8;
        }

        /// <summary>Sends what is buffered as the last packet of the message.</summary>
        public void Flush()
        {
            SendPacket(true);
            _net.Flush();
        }
    }
}
