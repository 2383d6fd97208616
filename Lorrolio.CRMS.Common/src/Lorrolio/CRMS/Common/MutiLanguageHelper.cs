/*
 * Resolves text keys to strings for a language and caches each language's full key table in
 * memory, keyed by LCID. A lookup tries the requested language, then the default language from
 * LANGUAGE_SET, then returns the key itself, so a missing translation shows the key instead of
 * failing. Translate applies the same lookup in place to DataTable cells, optionally adding a
 * colon. After strings change in the database, RemoveCache must be called or the cached tables
 * keep serving the old text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading;

namespace Lorrolio.CRMS.Common
{
    /// <summary>
    /// 多语言辅助类
    /// 语言字串存于 MUTI_LANGUAGE (Lan_Key, Lan_ID, Lan_Value)，语言列表存于 LANGUAGE_SET。
    /// 查找顺序：指定语言 -> 默认语言 -> KEY 本身。
    /// </summary>
    public static class MutiLanguageHelper
    {
        /// <summary>
        /// 程序的默认语言（简体中文）
        /// </summary>
        public const int DEFAULT_LAN_ID = 2052;

        private const string LANGUAGE_SQL = "SELECT Lan_Key, Lan_Value FROM MUTI_LANGUAGE WHERE Lan_ID = @Lan_ID";
        private const string DEFAULT_LAN_SQL = "SELECT Lan_ID FROM LANGUAGE_SET WHERE Lan_Default = 1";

        /// <summary>
        /// Guards only reads and writes of the languages dictionary; database loads run outside it.
        /// </summary>
        private static readonly object syncRoot = new object();
        private static Dictionary<int, Dictionary<string, string>> languages = new Dictionary<int, Dictionary<string, string>>();
        /// <summary>
        /// 0 means not loaded yet. GetDefaultLanID fills it on first use and RemoveCache resets it.
        /// </summary>
        private static int defaultLanID = 0;

        /// <summary>
        /// 当前语言：当前线程的区域（Global 按 Cookie/Session 设定）
        /// </summary>
        public static int GetCurrentLangID()
        {
            return Thread.CurrentThread.CurrentCulture.LCID;
        }

        /// <summary>
        /// 默认语言：LANGUAGE_SET 中标为默认的语言，没有则为简体中文
        /// </summary>
        public static int GetDefaultLanID()
        {
            if (defaultLanID == 0)
            {
                object obj = SqlHelper.GetInstance().ExecuteScalar(DEFAULT_LAN_SQL);
                // If no row is flagged as default, or its Lan_ID is NULL, the value falls back to
                // 2052.
                defaultLanID = (obj == null || obj == DBNull.Value) ? DEFAULT_LAN_ID : Convert.ToInt32(obj);
            }
            return defaultLanID;
        }

        /// <summary>
        /// 语言字串修改后清除缓存
        /// </summary>
        public static void RemoveCache()
        {
            lock (syncRoot)
            {
                // The dictionary is replaced rather than cleared, so a table a caller already
                // holds stays intact while new lookups reload from the database.
                languages = new Dictionary<int, Dictionary<string, string>>();
                defaultLanID = 0;
            }
        }

        private static Dictionary<string, string> GetLanguage(int lcid)
        {
            Dictionary<string, string> result;
            lock (syncRoot)
            {
                if (languages.TryGetValue(lcid, out result))
                {
                    return result;
                }
            }
            DataSet ds = new DataSet();
            // The load runs without the lock, so a slow load does not block lookups in other
            // languages. Two first requests for the same LCID may both load; the later store wins,
            // and both read the same rows.
            SqlHelper.GetInstance().LoadDataWithParam(LANGUAGE_SQL, ds, "MUTI_LANGUAGE", new SqlParameter("@Lan_ID", lcid));
            // SQL Server 的默认排序规则不区分大小写，KEY 比较亦同
            result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (DataRow dr in ds.Tables["MUTI_LANGUAGE"].Rows)
            {
                // Indexer assignment is used instead of Add, so keys that differ only in case do
                // not throw and the last row wins. A NULL Lan_Value is stored as "", so the key is
                // found and returns an empty string instead of falling back.
                result[dr["Lan_Key"].ToString()] = dr["Lan_Value"] == DBNull.Value ? "" : dr["Lan_Value"].ToString();
            }
            lock (syncRoot)
            {
                languages[lcid] = result;
            }
            return result;
        }

        /// <summary>
        /// 取得語言字串（目前語系）
        /// </summary>
        public static string GetMutillanguage(string key)
        {
            return GetMutillanguage(key, GetCurrentLangID());
        }

        /// <summary>
        /// 取得語言字串：指定语言没有则取默认语言，仍没有则返回 KEY
        /// </summary>
        public static string GetMutillanguage(string key, int lcid)
        {
            if (string.IsNullOrEmpty(key))
            {
                // A null or empty key returns "" without loading any language.
                return "";
            }
            string value;
            if (GetLanguage(lcid).TryGetValue(key, out value))
            {
                return value;
            }
            int defaultLan = GetDefaultLanID();
            // The default language is tried only when it differs from the requested one. For
            // example, "Save" missing under 1033 but present under 2052 returns the 2052 text; if
            // it is absent from both, "Save" itself comes back.
            if (defaultLan != lcid && GetLanguage(defaultLan).TryGetValue(key, out value))
            {
                return value;
            }
            return key;
        }

        /// <summary>
        /// 取得語言字串並加冒號（中文用全角冒號）
        /// </summary>
        public static string GetMutillanguageWithColon(string key)
        {
            return AddColon(GetMutillanguage(key), GetCurrentLangID());
        }

        private static string AddColon(string text, int lcid)
        {
            // Only these two LCIDs get the full-width colon; all others get ":". The colon follows
            // the passed language even when the text came from the default-language fallback.
            return text + ((lcid == 2052 || lcid == 1028) ? "：" : ":");
        }

        /// <summary>
        /// 转换数据：指定列的值作为语言KEY替换为目前語系的字串，未指定列时转换所有字符串列
        /// </summary>
        public static void GetMutillanguageDataTable(DataTable dt, params string[] columns)
        {
            Translate(dt, columns, false, true);
        }

        public static void GetMutillanguageDataTable(DataSet ds, params string[] columns)
        {
            if (ds == null) return;
            foreach (DataTable dt in ds.Tables)
            {
                Translate(dt, columns, false, true);
            }
        }

        public static void GetMutillanguageDataTableWithColon(DataTable dt, params string[] columns)
        {
            Translate(dt, columns, true, true);
        }

        public static void GetMutillanguageDataTableWithColon(DataSet ds, params string[] columns)
        {
            if (ds == null) return;
            foreach (DataTable dt in ds.Tables)
            {
                Translate(dt, columns, true, true);
            }
        }

        /// <summary>
        /// 只转换指定的列
        /// </summary>
        public static void GetMutillanguageDataTableforsomefield(DataTable dt, params string[] columns)
        {
            Translate(dt, columns, false, false);
        }

        public static void GetMutillanguageDataTablebyArrayList(DataTable dt, ArrayList columns)
        {
            // ToArray(typeof(string)) throws InvalidCastException if any element is not a string.
            // A null or empty list translates nothing.
            string[] names = columns == null ? null : (string[])columns.ToArray(typeof(string));
            Translate(dt, names, false, false);
        }

        private static void Translate(DataTable dt, string[] columns, bool withColon, bool allWhenEmpty)
        {
            if (dt == null) return;
            List<DataColumn> cols = new List<DataColumn>();
            // With no names given, the DataTable and DataSet overloads pass allWhenEmpty true and
            // translate every string column. The forsomefield and ArrayList forms pass false and
            // change nothing.
            if (columns == null || columns.Length == 0)
            {
                if (!allWhenEmpty) return;
                foreach (DataColumn col in dt.Columns)
                {
                    if (col.DataType == typeof(string)) cols.Add(col);
                }
            }
            else
            {
                foreach (string name in columns)
                {
                    // Names that are empty, absent from the table or not string-typed are skipped
                    // silently.
                    if (!string.IsNullOrEmpty(name) && dt.Columns.Contains(name) && dt.Columns[name].DataType == typeof(string))
                    {
                        cols.Add(dt.Columns[name]);
                    }
                }
            }
            int lcid = GetCurrentLangID();
            foreach (DataColumn col in cols)
            {
                // Columns are made writable with no length limit because a translated value, or
                // one with a colon added, may exceed the original limit, and writing it would
                // otherwise throw.
                col.ReadOnly = false;
                col.MaxLength = -1;
            }
            foreach (DataRow dr in dt.Rows)
            {
                // Deleted rows have no current values to read, so they are skipped.
                if (dr.RowState == DataRowState.Deleted) continue;
                foreach (DataColumn col in cols)
                {
                    // DBNull cells are left alone. Every other value is used as a key, so text
                    // with no entry comes back unchanged but still gains a colon when withColon is
                    // set. Each assignment marks the row Modified.
                    if (dr[col] == DBNull.Value) continue;
                    string text = GetMutillanguage(dr[col].ToString(), lcid);
                    dr[col] = withColon ? AddColon(text, lcid) : text;
                }
            }
        }
    }
}
