/*
 * Reads and updates system setting rows in SYSSLB, each found by its number SY_NO and holding a
 * text value SY_VALUE. Queries load their rows into a DataSet table named SYSSLB. Updates fill the
 * UPDATE_DATE template, with the value quoted and its single quotes doubled by EscapeValue, and
 * the number written in as an integer. UpdateBatch runs its statements inside one transaction on
 * the helper's connection and reports success as a bool.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;

using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SystemSetting;

 

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 系統設置數據訪問組件
    /// </summary>
    public class SysslbDA
    {
        public static SqlHelper database = SqlHelper.GetInstance();
        public static readonly string SELECT_SQL = "SELECT * FROM SYSSLB ";
        /// <summary>
        /// {0} sits inside quotes and {1} does not, so {1} must be numeric; both callers supply an
        /// int.
        /// </summary>
        public static readonly string UPDATE_DATE = " UPDATE SYSSLB SET SY_VALUE = '{0}' WHERE SY_NO = {1} ";
        /// <summary>
        /// 查找所有參數表信息
        /// </summary>
        /// <param name="sslbReal"></param>
        /// <returns></returns>
        public DataSet GetList(SysslbData sslbReal)
        {
            DataSet ds = new DataSet();
            database.LoadData(SELECT_SQL, ds, "SYSSLB");
            return ds;
        }

        /// <summary>
        /// 根據編號查詢系統設置參數信息
        /// </summary>
        /// <param name="sysId"></param>
        /// <returns></returns>
        public DataSet GetListById(int sysId)
        {
            DataSet ds = new DataSet();
            // sysId is an int, so only digits and a minus sign can reach the SQL text.
            string strSql = SELECT_SQL + " where SY_NO = " + sysId;
            database.LoadData(strSql, ds, "SYSSLB");
            return ds;
        }

        public void Update(string theValue,int sysId)
        {
            StringBuilder sqlStr = new StringBuilder();
            // For example, theValue "a'b" with sysId 5 gives UPDATE SYSSLB SET SY_VALUE = 'a''b'
            // WHERE SY_NO = 5.
            sqlStr.Append(string.Format(UPDATE_DATE, EscapeValue(theValue), sysId));
            database.ExecuteNonquery(sqlStr.ToString());
        }

        public bool UpdateBatch(ArrayList theValue, ArrayList sysId)
        {
            bool boo = false;
            // Empty or mismatched lists return false without touching the database; a null list
            // throws.
            if (theValue.Count > 0 && theValue.Count == sysId.Count)
            {
                StringBuilder sqlStr = new StringBuilder();
                System.Data.Common.DbConnection connection = database.Conn;
                if (connection.State == System.Data.ConnectionState.Closed)
                    connection.Open();
                System.Data.Common.DbTransaction trans = connection.BeginTransaction();
                try
                {
                    // Values and ids are paired by position. An id that Convert.ToInt32 cannot
                    // read throws, and the catch below then rolls the whole batch back.
                    for (int i = 0; i < sysId.Count; i++)
                    {
                        sqlStr.Append(string.Format(UPDATE_DATE, EscapeValue(theValue[i]), Convert.ToInt32(sysId[i])));
                        database.ExecuteNonquery(CommandType.Text, sqlStr.ToString(), trans);
                    }
                    trans.Commit();
                    boo = true;
                }
                catch
                {
                    // Any exception is swallowed here: the transaction is rolled back and false is
                    // returned instead of rethrowing.
                    boo = false;
                    trans.Rollback();
                }
                finally
                {
                    // The connection is closed whenever it is open at this point, whether or not
                    // this method opened it.
                    if (connection.State == System.Data.ConnectionState.Open)
                        connection.Close();
                    trans.Dispose();
                }
            }
            return boo;

        }

        private static string EscapeValue(object value)
        {
            // A null value becomes an empty string. Otherwise single quotes are doubled so the
            // value stays one SQL literal.
            return value == null ? "" : value.ToString().Replace("'", "''");
        }
    }
}
