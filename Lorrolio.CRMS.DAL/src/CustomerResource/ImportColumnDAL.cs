/*
 * Supports customer import. ImportData writes prepared statements all-or-nothing. GetColExt and
 * GetAreaID turn a country, province or city name into its key through a query template stored in
 * Import_Column, and GetColExt must run first to supply the template that GetAreaID executes. The
 * name-key methods fill CUS_NAME_KEY for customers that lack one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.CustomerResource
{
    /// <summary>
    /// 数据访问类 Import_Column (可导入的栏位) 及客户导入写入的资料
    /// </summary>
    public class ImportColumnDAL
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 在一个事务中执行一笔导入资料的语句；成功返回 1，出错时回滚并返回 0
        /// </summary>
        public int ImportData(List<string> sqls)
        {
            // All the statements share one opened connection and one transaction; the finally
            // block closes the connection whatever happens.
            SqlConnection conn = database.Conn as SqlConnection;
            conn.Open();
            SqlTransaction tran = conn.BeginTransaction();
            try
            {
                foreach (string sql in sqls)
                {
                    // Each statement runs within the transaction, and the first one that throws
                    // stops the loop.
                    database.ExecuteNonquery(CommandType.Text, sql, tran);
                }
                tran.Commit();
                return 1;
            }
            catch (Exception ex)
            {
                // Rolling back undoes the statements already run in the transaction. An empty list
                // commits nothing and still returns 1.
                tran.Rollback();
                LogHelper.WriteExceptionLog(ex);
                return 0;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// 地区类型为 type (3 国家，4 省份，5 城市) 的栏位查其编号的语句 (IC_COL_EXT，以 @NAME 为名称)
        /// </summary>
        public string GetColExt(int type)
        {
            DataTable dt = null;
            // Without ORDER BY, whichever row comes first is used when several columns of this
            // type carry a template. No row gives an empty string, which GetAreaID treats as not
            // found.
            database.LoadData(CommandType.Text, "SELECT IC_COL_EXT FROM Import_Column WHERE IC_COL_TYPE = @IC_COL_TYPE AND IC_COL_EXT IS NOT NULL",
                ref dt, new SqlParameter("@IC_COL_TYPE", type));
            return dt == null || dt.Rows.Count == 0 ? string.Empty : Method.FixToString(dt.Rows[0][0]);
        }

        /// <summary>
        /// 以 template 按名称查地区编号；查不到时为空
        /// </summary>
        public string GetAreaID(string template, string name)
        {
            if (string.IsNullOrEmpty(template))
            {
                return string.Empty;
            }
            DataTable dt = null;
            // The template runs as it is, with the name bound to @NAME; the first cell of the
            // first row is taken as the key.
            database.LoadData(CommandType.Text, template, ref dt, new SqlParameter("@NAME", name));
            return dt == null || dt.Rows.Count == 0 ? string.Empty : Method.FixToString(dt.Rows[0][0]);
        }

        /// <summary>
        /// 系统参数 SYS_INFO (SYS_ID, SYS_VALUE)
        /// </summary>
        public DataTable GetSysInfo(string sysId)
        {
            DataTable dt = null;
            // SYS_ID is compared with sysId after it has been passed through Method.FixToInt.
            database.LoadData(CommandType.Text, "SELECT SYS_ID, SYS_VALUE FROM SYS_INFO WHERE SYS_ID = @SYS_ID", ref dt, new SqlParameter("@SYS_ID", Method.FixToInt(sysId)));
            return dt;
        }

        /// <summary>
        /// 是否有客户尚无名称关键字 (CUS_NAME_KEY)
        /// </summary>
        public bool HasCustWithoutNameKey()
        {
            return Convert.ToInt32(database.ExecuteScalar("SELECT COUNT(1) FROM CUST WHERE CUS_NAME_KEY IS NULL OR CUS_NAME_KEY = ''")) > 0;
        }

        /// <summary>
        /// 名称 (去空格) 为 custName 且尚无关键字的客户，关键字设为 nameKey
        /// </summary>
        public void UpdateCustNameKey(string nameKey, string custName)
        {
            DataTable dt = null;
            // Every customer without a key is loaded and compared in memory with spaces removed,
            // so a stored name 'ABC Trading' matches custName 'ABCTrading'. Each match is updated
            // in its own statement, and once its key is set a later call no longer picks it up.
            database.LoadData("SELECT CUST_KEY, CUS_NM_LINE FROM CUST WHERE CUS_NAME_KEY IS NULL OR CUS_NAME_KEY = ''", ref dt);
            foreach (DataRow dr in dt.Rows)
            {
                if (Method.FixToString(dr["CUS_NM_LINE"]).Replace(" ", "") == custName)
                {
                    database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE CUST SET CUS_NAME_KEY = @CUS_NAME_KEY WHERE CUST_KEY = @CUST_KEY",
                        new SqlParameter("@CUS_NAME_KEY", nameKey), new SqlParameter("@CUST_KEY", dr["CUST_KEY"]));
                }
            }
        }
    }
}
