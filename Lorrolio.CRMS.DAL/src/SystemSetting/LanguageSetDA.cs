/*
 * Reads the valid languages from LANGUAGE_SET and the strings stored per language key in
 * MUTI_LANGUAGE, and saves those strings. GetMutiLangModel returns one row per valid language with
 * an empty Lan_Value, a shape a caller can fill in and pass to SaveMutiLangValue, while
 * GetMutiLangValue returns the same shape with the stored values. All language queries order by
 * Lan_Order and then Lan_ID, so their rows line up with one another.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 语言设定数据访问类：LANGUAGE_SET（语言列表）、MUTI_LANGUAGE（语言字串）
    /// </summary>
    public class LanguageSetDA
    {
        /// <summary>
        /// Public, so code outside the class can use this same helper instance.
        /// </summary>
        public static SqlHelper database = SqlHelper.GetInstance();

        private const string VALID_LANGUAGE_SQL = "SELECT Lan_ID, Lan_Name_Key FROM LANGUAGE_SET WHERE Lan_Valid = 1 ORDER BY Lan_Order, Lan_ID";
        private const string CHECK_LANGUAGE_SQL = "SELECT COUNT(*) FROM LANGUAGE_SET WHERE Lan_Valid = 1 AND Lan_ID = @Lan_ID";
        /// <summary>
        /// N'' gives every row an nvarchar Lan_Value holding an empty string, so this table has the
        /// same columns as the value query below.
        /// </summary>
        private const string MUTI_LANG_MODEL_SQL = "SELECT Lan_ID, Lan_Name_Key, N'' AS Lan_Value FROM LANGUAGE_SET WHERE Lan_Valid = 1 ORDER BY Lan_Order, Lan_ID";
        private const string MUTI_LANG_VALUE_SQL = "SELECT S.Lan_ID, S.Lan_Name_Key, ISNULL(M.Lan_Value, N'') AS Lan_Value FROM LANGUAGE_SET S LEFT JOIN MUTI_LANGUAGE M ON M.Lan_ID = S.Lan_ID AND M.Lan_Key = @Lan_Key WHERE S.Lan_Valid = 1 ORDER BY S.Lan_Order, S.Lan_ID";
        private const string INSERT_SQL = "INSERT INTO MUTI_LANGUAGE (Lan_Key, Lan_ID, Lan_Value) VALUES (@Lan_Key, @Lan_ID, @Lan_Value)";
        private const string UPDATE_SQL = "UPDATE MUTI_LANGUAGE SET Lan_Value = @Lan_Value WHERE Lan_Key = @Lan_Key AND Lan_ID = @Lan_ID";

        /// <summary>
        /// 所有有效语言
        /// </summary>
        public DataSet GetAllValidLanguage()
        {
            DataSet ds = new DataSet();
            database.LoadData(VALID_LANGUAGE_SQL, ds, "LANGUAGE_SET");
            return ds;
        }

        /// <summary>
        /// 语言是否有效
        /// </summary>
        public bool CheckLanValid(int lanID)
        {
            DataSet ds = new DataSet();
            database.LoadDataWithParam(CHECK_LANGUAGE_SQL, ds, "LANGUAGE_SET", new SqlParameter("@Lan_ID", lanID));
            // COUNT(*) always yields one row; above 0 means a row with this Lan_ID has Lan_Valid =
            // 1.
            return Convert.ToInt32(ds.Tables["LANGUAGE_SET"].Rows[0][0]) > 0;
        }

        /// <summary>
        /// 空的多语言表（每个有效语言一行）
        /// </summary>
        public DataTable GetMutiLangModel()
        {
            DataTable dt = new DataTable();
            database.LoadData(MUTI_LANG_MODEL_SQL, ref dt);
            return dt;
        }

        /// <summary>
        /// 某语言KEY在各有效语言的字串
        /// </summary>
        public DataTable GetMutiLangValue(string lanKey)
        {
            DataSet ds = new DataSet();
            database.LoadDataWithParam(MUTI_LANG_VALUE_SQL, ds, "MUTI_LANGUAGE", new SqlParameter("@Lan_Key", lanKey));
            // The result is found again by the table name passed to LoadDataWithParam.
            return ds.Tables["MUTI_LANGUAGE"];
        }

        /// <summary>
        /// 写入语言字串（行：Lan_ID, Lan_Value）；update 为 true 时先更新，没有该行再新增
        /// </summary>
        public bool SaveMutiLangValue(string lanKey, DataTable values, bool update)
        {
            // The using block disposes the connection, closing it, also when the catch rethrows.
            using (DbConnection conn = database.Conn)
            {
                conn.Open();
                DbTransaction trans = conn.BeginTransaction();
                try
                {
                    // Each row must have Lan_ID and Lan_Value columns; others, such as
                    // Lan_Name_Key from GetMutiLangValue, are ignored.
                    foreach (DataRow dr in values.Rows)
                    {
                        // DBNull is stored as an empty string, so a string written here is never
                        // NULL.
                        object value = dr["Lan_Value"] == DBNull.Value ? (object)string.Empty : dr["Lan_Value"];
                        int count = 0;
                        // With update false, count stays 0 and every row is inserted. With update
                        // true and no existing (lanKey, Lan_ID) row, the UPDATE affects 0 rows and
                        // the INSERT below runs instead.
                        if (update)
                        {
                            count = database.ExecuteNonqueryWithParam(CommandType.Text, UPDATE_SQL, trans,
                                new SqlParameter("@Lan_Value", value), new SqlParameter("@Lan_Key", lanKey), new SqlParameter("@Lan_ID", Convert.ToInt32(dr["Lan_ID"])));
                        }
                        if (count == 0)
                        {
                            database.ExecuteNonqueryWithParam(CommandType.Text, INSERT_SQL, trans,
                                new SqlParameter("@Lan_Key", lanKey), new SqlParameter("@Lan_ID", Convert.ToInt32(dr["Lan_ID"])), new SqlParameter("@Lan_Value", value));
                        }
                    }
                    trans.Commit();
                    return true;
                }
                catch
                {
                    // Undoes every row already written in this call, then rethrows, so the method
                    // never returns false.
                    trans.Rollback();
                    throw;
                }
            }
        }
    }
}
