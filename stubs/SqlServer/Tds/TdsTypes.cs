// Stand-in for Microsoft SQL Server (see README): TDS data types (TYPE_INFO) and their values,
// read from RPC parameters and written in COLMETADATA/ROW and RETURNVALUE tokens.
using System.Globalization;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn.Tds
{
    sealed class TdsType
    {
        // TDS type codes
        public const byte Null = 0x1F, Int1 = 0x30, Bit = 0x32, Int2 = 0x34, Int4 = 0x38, DateTim4 = 0x3A, Flt4 = 0x3B,
            Money = 0x3C, DateTime = 0x3D, Flt8 = 0x3E, Money4 = 0x7A, Int8 = 0x7F,
            Guid = 0x24, IntN = 0x26, Decimal = 0x37, Numeric = 0x3F, BitN = 0x68, DecimalN = 0x6A, NumericN = 0x6C,
            FltN = 0x6D, MoneyN = 0x6E, DateTimN = 0x6F,
            Char = 0x2F, VarChar = 0x27, Binary = 0x2D, VarBinary = 0x25,
            BigVarBin = 0xA5, BigVarChr = 0xA7, BigBinary = 0xAD, BigChar = 0xAF, NVarChar = 0xE7, NChar = 0xEF, Xml = 0xF1,
            Text = 0x23, Image = 0x22, NText = 0x63;

        /// <summary>The server's collation, Chinese_PRC_CI_AS (LCID 2052, code page 936), as the CRM's own
        /// database had (its default language is 2052): char/varchar values travel in code page 936.</summary>
        public static readonly byte[] DefaultCollation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };
        public static readonly Encoding Ansi;
        static TdsType()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            // Char data is always read and written in code page 936 here. The collation a client
            // sends in TYPE_INFO is kept but never used to choose the encoding, unlike SQL Server,
            // which decodes each value by its own collation.
            Ansi = Encoding.GetEncoding(936);
        }

        public byte Type;
        public int Length;           // type length: bytes (fixed/BYTELEN/USHORTLEN/LONGLEN); 0xFFFF = max (PLP)
        public byte Precision, Scale;
        public byte[] Collation;
        public string TableName;     // text/ntext/image columns only

        bool IsChar => Type is BigVarChr or BigChar or NVarChar or NChar or Text or NText or Char or VarChar;
        bool IsUnicode => Type is NVarChar or NChar or NText;
        bool IsUShortLen => Type is BigVarBin or BigVarChr or BigBinary or BigChar or NVarChar or NChar;
        bool IsLong => Type is Text or NText or Image;
        public bool IsPlp => (IsUShortLen && Length == 0xFFFF) || Type == Xml;

        static byte NullableOf(byte t) => t switch
        {
            Int1 or Int2 or Int4 or Int8 => IntN, Bit => BitN, Flt4 or Flt8 => FltN,
            Money or Money4 => MoneyN, DateTime or DateTim4 => DateTimN, _ => t
        };

        /// <summary>The type for a NOT NULL column: SqlClient reads such a column in its fixed-length form
        /// (INT4 rather than INTN, ...), without a length byte before each value.</summary>
        public TdsType NotNull()
        {
            byte t = Type switch
            {
                IntN => Length switch { 1 => Int1, 2 => Int2, 4 => Int4, _ => Int8 },
                BitN => Bit, FltN => Length == 4 ? Flt4 : Flt8, MoneyN => Length == 4 ? Money4 : Money,
                DateTimN => Length == 4 ? DateTim4 : DateTime, _ => Type
            };
            return t == Type ? this : new TdsType { Type = t, Length = FixedLength(t) };
        }

        static int FixedLength(byte t) => t switch
        {
            Null => 0, Int1 or Bit => 1, Int2 => 2, Int4 or DateTim4 or Flt4 or Money4 => 4,
            Money or DateTime or Flt8 or Int8 => 8, _ => -1
        };

        // ---- TYPE_INFO ----

        public static TdsType Read(TdsReader r)
        {
            var t = new TdsType { Type = r.Byte() };
            int fixedLen = FixedLength(t.Type);
            if (fixedLen >= 0) { t.Length = fixedLen; return t; }
            switch (t.Type)
            {
                case Decimal: case Numeric: case DecimalN: case NumericN:
                    t.Length = r.Byte(); t.Precision = r.Byte(); t.Scale = r.Byte(); break;
                case Xml:
                    // The schema collection names of a typed XML parameter are read and dropped,
                    // so no value is checked against a schema, unlike SQL Server, which validates
                    // typed XML.
                    if (r.Byte() != 0) { r.BVarChar(); r.BVarChar(); r.UsVarChar(); }   // schema collection
                    t.Length = 0xFFFF; break;
                case Text: case NText: case Image:
                    t.Length = r.Int();
                    if (t.Type != Image) t.Collation = r.Bytes(5);
                    break;
                default:
                    if (t.IsUShortLen) { t.Length = r.UShort(); if (t.IsChar) t.Collation = r.Bytes(5); }
                    else t.Length = r.Byte();      // GUID, INTN, BITN, FLTN, MONEYN, DATETIMN, legacy (var)char/binary
                    break;
            }
            return t;
        }

        public void Write(TdsWriter w)
        {
            w.Byte(Type);
            if (FixedLength(Type) >= 0) return;
            switch (Type)
            {
                case Decimal: case Numeric: case DecimalN: case NumericN: w.Byte((byte)Length); w.Byte(Precision); w.Byte(Scale); break;
                case Xml: w.Byte(0); break;
                case Text: case NText: case Image:
                    w.Int(Length);
                    if (Type != Image) w.Bytes(Collation ?? DefaultCollation);
                    if (TableName != null)
                    {
                        var parts = TableName.Length == 0 ? Array.Empty<string>() : TableName.Split('.');
                        w.Byte((byte)parts.Length);
                        foreach (var p in parts) w.UsVarChar(p);
                    }
                    break;
                default:
                    if (IsUShortLen) { w.UShort(Length); if (IsChar) w.Bytes(Collation ?? DefaultCollation); }
                    else w.Byte((byte)Length);
                    break;
            }
        }

        /// <summary>The T-SQL name of the type, as a declaration would give it.</summary>
        public string SqlName
        {
            get
            {
                string n(int len) => len == 0xFFFF ? "max" : Math.Max(1, len).ToString(CultureInfo.InvariantCulture);
                return Type switch
                {
                    Int1 => "tinyint", Int2 => "smallint", Int4 => "int", Int8 => "bigint",
                    IntN => Length switch { 1 => "tinyint", 2 => "smallint", 8 => "bigint", _ => "int" },
                    Bit or BitN => "bit",
                    Flt4 => "real", Flt8 => "float", FltN => Length == 4 ? "real" : "float",
                    Money4 => "smallmoney", Money => "money", MoneyN => Length == 4 ? "smallmoney" : "money",
                    DateTim4 => "smalldatetime", DateTime => "datetime", DateTimN => Length == 4 ? "smalldatetime" : "datetime",
                    Decimal or DecimalN => $"decimal({Precision},{Scale})",
                    Numeric or NumericN => $"numeric({Precision},{Scale})",
                    Guid => "uniqueidentifier",
                    BigVarChr or VarChar => $"varchar({n(Length)})", BigChar or Char => $"char({n(Length)})",
                    NVarChar => $"nvarchar({(Length == 0xFFFF ? "max" : n(Length / 2))})", NChar => $"nchar({n(Length / 2)})",
                    BigVarBin or VarBinary => $"varbinary({n(Length)})", BigBinary or Binary => $"binary({n(Length)})",
                    Text => "text", NText => "ntext", Image => "image", Xml => "xml",
                    _ => "sql_variant"
                };
            }
        }

        // ---- type for a result column or a value ----

        public static TdsType ForColumn(ColumnInfo c, IEnumerable<object> values)
        {
            int len = c.MaxLength;
            switch ((c.SqlType ?? "").ToLowerInvariant())
            {
                case "int": return new TdsType { Type = IntN, Length = 4 };
                case "bigint": return new TdsType { Type = IntN, Length = 8 };
                case "smallint": return new TdsType { Type = IntN, Length = 2 };
                case "tinyint": return new TdsType { Type = IntN, Length = 1 };
                case "bit": return new TdsType { Type = BitN, Length = 1 };
                case "float": return new TdsType { Type = FltN, Length = 8 };
                case "real": return new TdsType { Type = FltN, Length = 4 };
                case "money": return new TdsType { Type = MoneyN, Length = 8 };
                case "smallmoney": return new TdsType { Type = MoneyN, Length = 4 };
                case "datetime": return new TdsType { Type = DateTimN, Length = 8 };
                case "smalldatetime": return new TdsType { Type = DateTimN, Length = 4 };
                case "uniqueidentifier": return new TdsType { Type = Guid, Length = 16 };
                case "decimal": case "numeric":
                    // precision and scale as declared, widened where a value would not fit
                    byte p = c.Precision, s = c.Scale, maxScale = 0;
                    int intDigits = 1;
                    foreach (var v in values)
                        if (v is decimal d)
                        {
                            maxScale = Math.Max(maxScale, (byte)((decimal.GetBits(d)[3] >> 16) & 0xFF));
                            intDigits = Math.Max(intDigits, Math.Truncate(Math.Abs(d)).ToString(CultureInfo.InvariantCulture).Length);
                        }
                    if (p == 0) { p = 38; s = Math.Max(s, maxScale); }
                    else if (intDigits > p - s) p = (byte)Math.Min(38, intDigits + s);
                    return new TdsType { Type = c.SqlType == "numeric" ? NumericN : DecimalN, Length = 17, Precision = p, Scale = s };
                case "char": return len > 0 && len <= 8000 ? new TdsType { Type = BigChar, Length = len } : VarLen(BigVarChr, -1);
                case "nchar": return len > 0 && len <= 4000 ? new TdsType { Type = NChar, Length = len * 2 } : VarLen(NVarChar, -1);
                case "varchar": return VarLen(BigVarChr, len);
                case "nvarchar": return VarLen(NVarChar, len > 4000 ? -1 : len * 2);
                case "binary": return len > 0 && len <= 8000 ? new TdsType { Type = BigBinary, Length = len } : VarLen(BigVarBin, -1);
                case "timestamp": case "rowversion": return new TdsType { Type = BigBinary, Length = 8 };
                case "varbinary": return VarLen(BigVarBin, len);
                case "text": return new TdsType { Type = Text, Length = int.MaxValue, TableName = c.BaseTable ?? "" };
                case "ntext": return new TdsType { Type = NText, Length = int.MaxValue - 1, TableName = c.BaseTable ?? "" };
                case "image": return new TdsType { Type = Image, Length = int.MaxValue, TableName = c.BaseTable ?? "" };
                // Any type name not listed, such as date, time, datetime2 or datetimeoffset, goes
                // out as nvarchar(max). SQL Server sends these in their own TDS types to clients
                // that support them.
                default: return VarLen(NVarChar, -1);
            }
        }

        static TdsType VarLen(byte type, int len) =>
            new TdsType { Type = type, Length = len <= 0 || len > 8000 ? 0xFFFF : len, Collation = null };

        public static TdsType ForValue(object v) => v switch
        {
            int => new TdsType { Type = IntN, Length = 4 },
            long => new TdsType { Type = IntN, Length = 8 },
            short => new TdsType { Type = IntN, Length = 2 },
            byte => new TdsType { Type = IntN, Length = 1 },
            bool => new TdsType { Type = BitN, Length = 1 },
            double => new TdsType { Type = FltN, Length = 8 },
            float => new TdsType { Type = FltN, Length = 4 },
            decimal d => new TdsType { Type = DecimalN, Length = 17, Precision = 38, Scale = (byte)((decimal.GetBits(d)[3] >> 16) & 0xFF) },
            System.DateTime => new TdsType { Type = DateTimN, Length = 8 },
            System.Guid => new TdsType { Type = Guid, Length = 16 },
            byte[] => VarLen(BigVarBin, -1),
            _ => VarLen(NVarChar, -1)
        };

        // ---- values ----

        static readonly System.DateTime Base1900 = new System.DateTime(1900, 1, 1);

        /// <summary>Reads an RPC parameter value of this type (DBNull.Value for NULL).</summary>
        public object ReadValue(TdsReader r)
        {
            if (IsPlp)
            {
                long total = r.Long();
                if (total == -1) return DBNull.Value;
                var ms = new MemoryStream();
                for (int chunk; (chunk = r.Int()) != 0;) ms.Write(r.Bytes(chunk));
                return Decode(ms.ToArray());
            }
            if (IsLong)
            {
                int n = r.Int();
                return n == -1 ? DBNull.Value : Decode(r.Bytes(n));
            }
            int len;
            if (IsUShortLen) { len = r.UShort(); if (len == 0xFFFF) return DBNull.Value; return Decode(r.Bytes(len)); }
            if (FixedLength(Type) >= 0) len = FixedLength(Type);
            else { len = r.Byte(); if (len == 0 && !IsChar && Type is not (Binary or VarBinary)) return DBNull.Value; }
            int start = r.Pos;
            object v = Type switch
            {
                Int1 or Int2 or Int4 or Int8 or IntN => len switch
                {
                    1 => (object)r.Byte(), 2 => (short)r.UShort(), 4 => r.Int(), _ => r.Long()
                },
                Bit or BitN => r.Byte() != 0,
                Flt4 or Flt8 or FltN => len == 4 ? (object)BitConverter.Int32BitsToSingle(r.Int()) : BitConverter.Int64BitsToDouble(r.Long()),
                Money4 or Money or MoneyN => len == 4 ? r.Int() / 10000m : (((long)r.Int() << 32) | r.UInt()) / 10000m,
                DateTim4 or DateTime or DateTimN => len == 4
                    ? Base1900.AddDays(r.UShort()).AddMinutes(r.UShort())
                    : Base1900.AddDays(r.Int()).AddTicks((long)Math.Round(r.UInt() * (10_000_000m / 300m))),
                Decimal or Numeric or DecimalN or NumericN => ReadDecimal(r, len),
                Guid => new System.Guid(r.Bytes(16)),
                _ => Decode(r.Bytes(len))
            };
            r.Pos = start + len;
            return v;
        }

        object Decode(byte[] b) => Type switch
        {
            NVarChar or NChar or NText or Xml => Encoding.Unicode.GetString(b),
            BigVarChr or BigChar or Text or Char or VarChar => Ansi.GetString(b),
            _ => b
        };

        decimal ReadDecimal(TdsReader r, int len)
        {
            bool positive = r.Byte() == 1;
            var b = new byte[16];
            r.Bytes(len - 1).CopyTo(b, 0);
            if (Scale <= 28 && BitConverter.ToInt32(b, 12) == 0)
                return new decimal(BitConverter.ToInt32(b, 0), BitConverter.ToInt32(b, 4), BitConverter.ToInt32(b, 8), !positive, Scale);
            // Magnitudes beyond the 29 digits that .NET decimal can hold throw here, while SQL
            // Server accepts decimal and numeric values of up to 38 digits.
            decimal v = (decimal)new BigInteger(b, isUnsigned: true);   // OverflowException beyond decimal's range
            for (int i = 0; i < Scale; i++) v /= 10;
            return positive ? v : -v;
        }

        /// <summary>Writes a value of this type as in ROW and RETURNVALUE tokens.</summary>
        public void WriteValue(TdsWriter w, object v)
        {
            bool isNull = v == null || v is DBNull;
            if (IsPlp)
            {
                if (isNull) { w.Long(-1); return; }
                var b = Encode(v);
                w.Long(b.Length);
                if (b.Length > 0) { w.Int(b.Length); w.Bytes(b); }
                w.Int(0);
                return;
            }
            if (IsLong)
            {
                if (isNull) { w.Byte(0); return; }
                var b = Encode(v);
                // The text pointer and timestamp are all zeros, unlike SQL Server, which sends a
                // real pointer to the stored value.
                w.Byte(16); w.Bytes(new byte[16]);     // text pointer
                w.Bytes(new byte[8]);                   // timestamp
                w.Int(b.Length); w.Bytes(b);
                return;
            }
            if (IsUShortLen)
            {
                if (isNull) { w.UShort(0xFFFF); return; }
                var b = Encode(v);
                w.UShort(b.Length); w.Bytes(b);
                return;
            }
            var ci = CultureInfo.InvariantCulture;
            byte kind = NullableOf(Type);
            if (kind is IntN or BitN or FltN or MoneyN or DateTimN)
            {
                int len = FixedLength(Type);
                if (len < 0)
                {
                    if (isNull) { w.Byte(0); return; }
                    w.Byte((byte)(len = Length));
                }
                else if (isNull) throw new InvalidCastException("NULL in a NOT NULL column");
                switch (kind)
                {
                    case IntN:
                        if (len == 1) w.Byte(Convert.ToByte(v, ci));
                        else if (len == 2) w.UShort(Convert.ToInt16(v, ci));
                        else if (len == 4) w.Int(Convert.ToInt32(v, ci));
                        else w.Long(Convert.ToInt64(v, ci));
                        break;
                    case BitN: w.Byte(Convert.ToBoolean(v, ci) ? (byte)1 : (byte)0); break;
                    case FltN:
                        if (len == 4) w.Int(BitConverter.SingleToInt32Bits(Convert.ToSingle(v, ci)));
                        else w.Long(BitConverter.DoubleToInt64Bits(Convert.ToDouble(v, ci)));
                        break;
                    case MoneyN:
                        long m = (long)Math.Round(Convert.ToDecimal(v, ci) * 10000m);
                        if (len == 4) w.Int(checked((int)m));
                        else { w.Int((int)(m >> 32)); w.Int((int)m); }
                        break;
                    case DateTimN:
                        var dt = Convert.ToDateTime(v, ci);
                        if (len == 4)
                        {
                            var sm = dt.AddSeconds(30);   // smalldatetime rounds to the minute
                            w.UShort((sm.Date - Base1900).Days);
                            w.UShort((int)sm.TimeOfDay.TotalMinutes);
                        }
                        else
                        {
                            int days = (dt.Date - Base1900).Days;
                            long ticks = (long)Math.Round(dt.TimeOfDay.Ticks * 300m / 10_000_000m);
                            if (ticks >= 300L * 86400) { days++; ticks = 0; }
                            w.Int(days); w.Int((int)ticks);
                        }
                        break;
                }
                return;
            }
            if (isNull) { w.Byte(0); return; }
            switch (Type)
            {
                case DecimalN: case NumericN: WriteDecimal(w, Convert.ToDecimal(v, ci)); break;
                case Guid:
                    w.Byte(16);
                    w.Bytes((v is System.Guid g ? g : System.Guid.Parse(v.ToString())).ToByteArray());
                    break;
                default: { var b = Encode(v); w.Byte((byte)b.Length); w.Bytes(b); break; }
            }
        }

        byte[] Encode(object v)
        {
            if (v is byte[] b) return b;
            string s = v switch
            {
                string str => str,
                System.DateTime d => d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture),
                IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
                _ => v.ToString()
            };
            if (IsUnicode || Type == Xml) return Encoding.Unicode.GetBytes(s);
            if (IsChar) return Ansi.GetBytes(s);
            return Encoding.Unicode.GetBytes(s);
        }

        void WriteDecimal(TdsWriter w, decimal d)
        {
            // Scale is capped at 28, the most .NET decimal keeps, so digits past the 28th decimal
            // place are rounded away and sent as zeros. SQL Server allows a scale of up to 38 and
            // keeps those digits.
            d = Math.Round(d, Math.Min((int)Scale, 28));
            int[] bits = decimal.GetBits(d);
            int scale = (bits[3] >> 16) & 0xFF;
            var mag = new BigInteger((uint)bits[0]) | (new BigInteger((uint)bits[1]) << 32) | (new BigInteger((uint)bits[2]) << 64);
            mag *= BigInteger.Pow(10, Scale - scale);
            var bytes = new byte[16];
            mag.TryWriteBytes(bytes, out _, isUnsigned: true);
            w.Byte(17);
            w.Byte(d < 0 ? (byte)0 : (byte)1);
            w.Bytes(bytes);
        }
    }
}
