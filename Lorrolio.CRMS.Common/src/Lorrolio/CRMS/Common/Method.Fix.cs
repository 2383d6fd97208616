/*
 * Tolerant conversions for database cells and request values, plus helpers that read the current
 * request, a cookie and server paths through HttpContext.Current. The converters treat null and
 * DBNull as empty and return a zero value instead of throwing. Parsing uses the current thread
 * culture, which is the same culture MutiLanguageHelper reads. QueryStringToInt chains QueryString
 * into FixToInt.
 */
using System;
using System.Web;

namespace Lorrolio.CRMS.Common
{
    /// <summary>
    /// Method 的类型转换与请求取值部分 (页面以 Method.FixToInt(x) 或 x.FixToInt() 调用)
    /// </summary>
    public static partial class Method
    {
        /// <summary>
        /// 资源分配、移转列表每页最多的行数
        /// </summary>
        public const int max_allocklist = 100;

        /// <summary>
        /// 转换成整型，空值或无法转换时返回0
        /// </summary>
        public static int FixToInt(this object obj)
        {
            // Null and DBNull return 0, so a raw DataRow cell can be passed without a prior check.
            if (obj == null || obj == DBNull.Value) return 0;
            int val;
            if (int.TryParse(obj.ToString().Trim(), out val)) return val;
            decimal dec;
            // Fallback for decimal text: "12.7" fails int parsing, and the cast truncates toward
            // zero to 12 ("-3.9" gives -3). A decimal outside the int range makes the cast throw
            // OverflowException.
            if (decimal.TryParse(obj.ToString().Trim(), out dec)) return (int)dec;
            return 0;
        }

        /// <summary>
        /// 转换成短整型，空值或无法转换时返回0
        /// </summary>
        public static short FixToShort(this object obj)
        {
            // Goes through FixToInt, so the same null, trim and decimal rules apply. The cast does
            // not clamp to the short range.
            return (short)FixToInt(obj);
        }

        /// <summary>
        /// 转换成decimal，空值或无法转换时返回0
        /// </summary>
        public static decimal FixToDec(this object obj)
        {
            if (obj == null || obj == DBNull.Value) return 0;
            decimal val;
            // The decimal separator that is accepted follows the current thread culture.
            if (decimal.TryParse(obj.ToString().Trim(), out val)) return val;
            return 0;
        }

        /// <summary>
        /// 转换成double，空值或无法转换时返回0
        /// </summary>
        public static double FixToDouble(this object obj)
        {
            if (obj == null || obj == DBNull.Value) return 0;
            double val;
            if (double.TryParse(obj.ToString().Trim(), out val)) return val;
            return 0;
        }

        /// <summary>
        /// 转换成日期，空值或无法转换时返回DateTime.MinValue
        /// </summary>
        public static DateTime FixToDateTime(this object obj)
        {
            if (obj == null || obj == DBNull.Value) return DateTime.MinValue;
            // A boxed DateTime is returned as is, which skips a string round trip that could lose
            // fractional seconds.
            if (obj is DateTime) return (DateTime)obj;
            DateTime val;
            // Unparsable text gives DateTime.MinValue, which ActivityDA.Params treats as a time
            // that was not set.
            if (DateTime.TryParse(obj.ToString().Trim(), out val)) return val;
            return DateTime.MinValue;
        }

        /// <summary>
        /// 转换成字符串，空值返回string.Empty
        /// </summary>
        public static string FixToString(this object obj)
        {
            if (obj == null || obj == DBNull.Value) return string.Empty;
            return obj.ToString();
        }

        /// <summary>
        /// 过滤SQL语句中的单引号
        /// </summary>
        public static string FilterSql(string str)
        {
            // Null or empty input returns string.Empty; only non-empty text reaches FilterChar.
            return string.IsNullOrEmpty(str) ? string.Empty : FilterChar(str);
        }

        /// <summary>
        /// 取当前请求的QueryString值，没有时返回string.Empty
        /// </summary>
        public static string QueryString(string key)
        {
            HttpContext context = HttpContext.Current;
            // Outside a request, or when the key is absent, this returns the empty string, so
            // callers never get null.
            if (context == null || context.Request.QueryString[key] == null) return string.Empty;
            return context.Request.QueryString[key].Trim();
        }

        /// <summary>
        /// 取当前请求的QueryString整型值，没有或无法转换时返回0
        /// </summary>
        public static int QueryStringToInt(string key)
        {
            // A missing key becomes "" and therefore 0, the same as non-numeric text such as
            // "abc".
            return FixToInt(QueryString(key));
        }

        /// <summary>
        /// 网站内文件 (如 "~/images/Warn.gif") 的完整网址
        /// </summary>
        public static string GetHttpHostPath(string path)
        {
            HttpContext context = HttpContext.Current;
            return "http://" + context.Request.ServerVariables["HTTP_HOST"] + VirtualPathUtility.ToAbsolute(path);
        }

        /// <summary>
        /// 访问来源 (Cookie "ACCESS_FROM")
        /// </summary>
        public static string AccessFromCookie
        {
            get
            {
                HttpContext context = HttpContext.Current;
                if (context == null || context.Request.Cookies["ACCESS_FROM"] == null) return string.Empty;
                // The cookie value is URL-decoded, so %20 comes back as a space.
                return HttpUtility.UrlDecode(context.Request.Cookies["ACCESS_FROM"].Value);
            }
        }

        /// <summary>
        /// 电话录音的保存目录：相对网站的路径转成物理路径，目录不存在时建立
        /// </summary>
        public static string GetRecordingPath(string path)
        {
            string physical = path;
            // A rooted path is used as given. A relative path is mapped only during a request;
            // otherwise it stays relative to the process working directory.
            if (!System.IO.Path.IsPathRooted(path) && HttpContext.Current != null)
            {
                physical = HttpContext.Current.Server.MapPath(path);
            }
            if (!System.IO.Directory.Exists(physical))
            {
                // CreateDirectory also creates missing parent directories.
                System.IO.Directory.CreateDirectory(physical);
            }
            return physical;
        }
    

        /// <summary>
        /// 去掉导入文字中的控制字符 (换行、跳格等) 与首尾空白
        /// </summary>
        public static string FilterSpecialChar(string str)
        {
            if (string.IsNullOrEmpty(str)) return string.Empty;
            System.Text.StringBuilder sb = new System.Text.StringBuilder(str.Length);
            foreach (char c in str)
            {
                // Control characters are dropped anywhere in the text, not only at the ends:
                // "A\tB\r\n" becomes "AB". Trim then removes ordinary spaces at both ends.
                if (!char.IsControl(c)) sb.Append(c);
            }
            return sb.ToString().Trim();
        }
    }
}
