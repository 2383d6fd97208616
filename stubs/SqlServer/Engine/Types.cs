// Stand-in for Microsoft SQL Server (see README): T-SQL types and their PostgreSQL equivalents.
using System.Globalization;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn.Engine
{
    /// <summary>A T-SQL type: base name in lower case, length (-1 = max, 0 = none), precision, scale.</summary>
    sealed class TsqlType
    {
        public string Name; public int Length; public byte Precision, Scale;
        public override string ToString() =>
            Length != 0 ? $"{Name}({(Length < 0 ? "max" : Length.ToString())})" : Name is "decimal" or "numeric" ? $"{Name}({Precision},{Scale})" : Name;
    }

    static class Types
    {
        public static TsqlType Parse(DataTypeReference d)
        {
            string name = d.Name.BaseIdentifier.Value.ToLowerInvariant();
            var t = new TsqlType { Name = name };
            if (d is ParameterizedDataTypeReference p && p.Parameters.Count > 0)
            {
                if (IsString(name) || name is "varbinary" or "binary")
                    t.Length = p.Parameters[0] is MaxLiteral ? -1 : int.Parse(p.Parameters[0].Value);
                else if (name is "decimal" or "numeric")
                {
                    t.Precision = byte.Parse(p.Parameters[0].Value);
                    t.Scale = p.Parameters.Count > 1 ? byte.Parse(p.Parameters[1].Value) : (byte)0;
                }
            }
            else if (name is "char" or "varchar" or "nchar" or "nvarchar" or "binary" or "varbinary") t.Length = d is SqlDataTypeReference ? 30 : 0;
            else if (name is "decimal" or "numeric") { t.Precision = 18; }
            // A char, varchar, nchar, nvarchar, binary or varbinary type from the parser with no
            // size reaches this point with length 30, even in a declaration. SQL Server gives such
            // a type length 1 there and uses 30 only in CAST and CONVERT.
            Normalize(t);
            return t;
        }

        public static TsqlType Parse(string s)
        {
            s = (s ?? "nvarchar").Trim().ToLowerInvariant().Replace("[", "").Replace("]", "");
            int i = s.IndexOf('(');
            var t = new TsqlType { Name = (i < 0 ? s : s.Substring(0, i)).Trim() };
            if (i >= 0)
            {
                var args = s.Substring(i + 1).TrimEnd(')').Split(',');
                if (t.Name is "decimal" or "numeric") { t.Precision = byte.Parse(args[0]); t.Scale = args.Length > 1 ? byte.Parse(args[1]) : (byte)0; }
                else t.Length = args[0].Trim() == "max" ? -1 : int.Parse(args[0]);
            }
            else if (t.Name is "decimal" or "numeric") t.Precision = 18;
            Normalize(t);
            return t;
        }

        static void Normalize(TsqlType t)
        {
            if (t.Name == "sysname") { t.Name = "nvarchar"; t.Length = 128; }
            if (t.Name is "text" or "ntext" or "image" or "xml") t.Length = 0;
            if (t.Name is "char" or "nchar" or "binary" && t.Length == 0) t.Length = 1;
        }

        public static bool IsNumber(string name) => name is "int" or "bigint" or "smallint" or "tinyint" or "bit" or "decimal" or "numeric" or "money" or "smallmoney" or "float" or "real";

        public static bool IsDate(string name) => name is "datetime" or "smalldatetime" or "date" or "datetime2";

        public static bool IsString(string name) => name is "char" or "varchar" or "nchar" or "nvarchar" or "text" or "ntext" or "sysname" or "xml";

        public static string PgType(TsqlType t) => t.Name switch
        {
            "int" => "integer", "bigint" => "bigint", "smallint" or "tinyint" or "bit" => "smallint",
            "decimal" or "numeric" => $"numeric({t.Precision},{t.Scale})", "money" => "numeric(19,4)", "smallmoney" => "numeric(10,4)",
            "float" => "double precision", "real" => "real",
            "datetime" or "smalldatetime" or "datetime2" => "timestamp(3)", "date" => "date", "time" => "time",
            "char" or "nchar" => t.Length > 0 ? $"char({t.Length})" : "char(1)",
            "varchar" or "nvarchar" or "sysname" => t.Length > 0 ? $"varchar({t.Length})" : "text",
            "text" or "ntext" or "xml" => "text",
            "binary" or "varbinary" or "image" or "timestamp" or "rowversion" => "bytea",
            "uniqueidentifier" => "uuid", "sql_variant" => "text",
            _ => throw new TsqlException(2715, $"Column, parameter, or variable: Cannot find data type {t.Name}.")
        };

        /// <summary>PostgreSQL type of a value, from its declared T-SQL type when known, else from the CLR value.</summary>
        public static string PgType(string tsqlType, object value)
        {
            if (tsqlType != null) { var t = Parse(tsqlType); return IsString(t.Name) ? "text" : PgType(t) is var p && p.StartsWith("numeric") ? "numeric" : p; }
            return value switch
            {
                int => "integer", long => "bigint", short or byte or bool => "smallint", decimal => "numeric", double => "double precision",
                float => "real", DateTime => "timestamp(3)", Guid => "uuid", byte[] => "bytea", _ => "text"
            };
        }

        /// <summary>A value as the declared T-SQL type holds it (CLR types of the contract).</summary>
        public static object Coerce(object v, string tsqlType)
        {
            if (v == null || v is DBNull || tsqlType == null) return v ?? DBNull.Value;
            var t = Parse(tsqlType);
            var ci = CultureInfo.InvariantCulture;
            try
            {
                switch (t.Name)
                {
                    case "int": return v is string s0 ? int.Parse(s0.Trim(), ci) : Convert.ToInt32(v is bool b0 ? (b0 ? 1 : 0) : v, ci);
                    case "bigint": return Convert.ToInt64(v is string s1 ? decimal.Parse(s1.Trim(), ci) : v is bool b1 ? (b1 ? 1 : 0) : v, ci);
                    case "smallint": return Convert.ToInt16(v is bool b2 ? (b2 ? 1 : 0) : v, ci);
                    case "tinyint": return Convert.ToByte(v is bool b3 ? (b3 ? 1 : 0) : v, ci);
                    // Any string other than an empty one, "0" or "false" becomes 1 here, so 'abc'
                    // gives 1. SQL Server raises a conversion error for a string that is neither
                    // true, false nor a number.
                    case "bit": return v is bool ? v : v is string s4 ? (s4.Equals("true", StringComparison.OrdinalIgnoreCase) || s4.Trim() != "0" && s4.Trim() != "" && !s4.Equals("false", StringComparison.OrdinalIgnoreCase)) : Convert.ToDecimal(v, ci) != 0;
                    case "decimal": case "numeric": case "money": case "smallmoney":
                        return v is string s5 ? decimal.Parse(s5.Trim(), NumberStyles.Float, ci) : Convert.ToDecimal(v, ci);
                    case "float": return Convert.ToDouble(v, ci);
                    case "real": return Convert.ToSingle(v, ci);
                    case "datetime": case "smalldatetime": case "datetime2": case "date":
                        return v is DateTime ? v : v is DateOnly d ? d.ToDateTime(TimeOnly.MinValue) : DateTime.Parse(Convert.ToString(v, ci), ci);
                    case "uniqueidentifier": return v is Guid ? v : Guid.Parse(v.ToString());
                    case "binary": case "varbinary": case "image": return v;
                }
                if (IsString(t.Name))
                {
                    // A DateTime is written here with its day and hour unpadded. SQL Server's
                    // default style pads each of them to two places with a leading space.
                    string s = v switch
                    {
                        string x => x, DateTime dt => dt.ToString("MMM d yyyy h:mmtt", ci), bool bb => bb ? "1" : "0",
                        decimal m => m.ToString(ci), double dd => dd.ToString(ci), _ => Convert.ToString(v, ci)
                    };
                    return t.Length > 0 && s.Length > t.Length ? s.Substring(0, t.Length) : s;
                }
            }
            catch (Exception e) when (e is FormatException or InvalidCastException or OverflowException)
            {
                throw new TsqlException(245, $"Conversion failed when converting the value '{v}' to data type {t.Name}.");
            }
            return v;
        }

        /// <summary>A value bound to PostgreSQL: bit as smallint, everything else as is.</summary>
        public static object ToPg(object v) => v switch { null => DBNull.Value, bool b => (short)(b ? 1 : 0), byte x => (short)x, DateOnly d => d.ToDateTime(TimeOnly.MinValue), _ => v };

        /// <summary>Column description from a declared T-SQL type.</summary>
        public static ColumnInfo Column(string name, TsqlType t)
        {
            var c = new ColumnInfo { Name = name, SqlType = t.Name };
            switch (t.Name)
            {
                case "sysname": c.SqlType = "nvarchar"; c.MaxLength = 128; break;
                // Here date, datetime2 and time are described as datetime, and on the next line
                // xml is described as ntext. SQL Server describes these columns by their own
                // types.
                case "date": case "datetime2": case "time": c.SqlType = "datetime"; break;
                case "xml": c.SqlType = "ntext"; break;
                case "timestamp": case "rowversion": c.SqlType = "varbinary"; c.MaxLength = 8; break;
                case "sql_variant": c.SqlType = "nvarchar"; c.MaxLength = 4000; break;
            }
            if (c.SqlType is "char" or "varchar" or "nchar" or "nvarchar" or "binary" or "varbinary") c.MaxLength = t.Length == 0 ? 1 : t.Length;
            if (c.SqlType is "decimal" or "numeric") { c.Precision = t.Precision; c.Scale = t.Scale; }
            if (c.SqlType == "money") { c.Precision = 19; c.Scale = 4; }
            return c;
        }

        /// <summary>Column description from PostgreSQL's type when the column is no declared table column.</summary>
        public static ColumnInfo Column(string name, string pgType, int typmod, List<object[]> rows, int ordinal)
        {
            var c = new ColumnInfo { Name = name, IsExpression = true };
            pgType = System.Text.RegularExpressions.Regex.Replace(pgType, @"\(\d+(,\d+)?\)", "");   // "timestamp(3) without time zone"
            switch (pgType)
            {
                case "integer": c.SqlType = "int"; break;
                case "bigint":   // count(), sum(int) are int in SQL Server
                    // The type is chosen from the values: a bigint expression whose values all fit
                    // in int is described as int. SQL Server types the column from the expression
                    // alone, whatever the rows hold.
                    c.SqlType = rows.All(r => r[ordinal] is DBNull || (long)r[ordinal] is >= int.MinValue and <= int.MaxValue) ? "int" : "bigint";
                    if (c.SqlType == "int") foreach (var r in rows) if (r[ordinal] is long l) r[ordinal] = (int)l;
                    break;
                case "smallint": c.SqlType = "smallint"; break;
                case "numeric":
                    c.SqlType = "decimal";
                    if (typmod >= 4) { c.Precision = (byte)Math.Min(38, ((typmod - 4) >> 16) & 0xffff); c.Scale = (byte)((typmod - 4) & 0xffff); }
                    else
                    {
                        // With no typmod, the scale comes from the values (at most 12) and the
                        // precision is fixed at 38, and the values are rounded to match. SQL
                        // Server derives both from the expression.
                        c.Scale = (byte)Math.Min(12, rows.Select(r => r[ordinal] is decimal d ? (int)d.Scale : 0).DefaultIfEmpty(0).Max());
                        c.Precision = 38;
                        foreach (var r in rows) if (r[ordinal] is decimal d) r[ordinal] = Math.Round(d, c.Scale);
                    }
                    break;
                case "double precision": c.SqlType = "float"; break;
                case "real": c.SqlType = "real"; break;
                case "boolean": c.SqlType = "bit"; break;
                case "uuid": c.SqlType = "uniqueidentifier"; break;
                case "bytea": c.SqlType = "varbinary"; c.MaxLength = -1; break;
                case "timestamp without time zone": case "timestamp with time zone": case "date": c.SqlType = "datetime"; break;
                case "oid": c.SqlType = "int"; foreach (var r in rows) if (r[ordinal] is uint u) r[ordinal] = (int)u; break;
                default:
                    c.SqlType = "nvarchar";
                    int max = rows.Select(r => r[ordinal] is string s ? s.Length : 0).DefaultIfEmpty(0).Max();
                    c.MaxLength = typmod > 4 && pgType.StartsWith("character") ? typmod - 4 : max > 4000 ? -1 : 4000;
                    foreach (var r in rows) if (r[ordinal] != null && !(r[ordinal] is DBNull) && !(r[ordinal] is string)) r[ordinal] = Convert.ToString(r[ordinal], CultureInfo.InvariantCulture);
                    break;
            }
            return c;
        }
    }
}
