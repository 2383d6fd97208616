/*
 * Keeps the keywords stored in CUST_NAME_ILG_ANALYSIS and supplies the customer names from CUST
 * that they apply to. Keyword rows are listed (optionally sorted), checked for duplicates, added
 * with their new identity written back, updated and deleted, one statement each. GetAllCustName
 * and GetCustName read names from CUST. ResetKeys runs a list of SQL statements built by the
 * caller inside one transaction on the helper's connection, so either every statement lands or
 * none does.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.CustomerResource;

namespace Lorrolio.CRMS.DAL.CustomerResource
{
    /// <summary>
    /// 数据访问类 CUST_NAME_ILG_ANALYSIS (客户名称查重时忽略的关键字)
    /// </summary>
    public class CustNameIlgAnalysisDAL
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 全部关键字
        /// </summary>
        public DataTable GetList()
        {
            DataTable dt = null;
            database.LoadData("SELECT * FROM CUST_NAME_ILG_ANALYSIS", ref dt);
            return dt;
        }

        /// <summary>
        /// 除编号为 cniaKey 的记录外，是否已有此关键字
        /// </summary>
        public bool Exist(int cniaKey, string nameKey)
        {
            // The <> condition lets an edited row keep its own keyword; for a new keyword pass a
            // key that no row has.
            string sql = "SELECT COUNT(1) FROM CUST_NAME_ILG_ANALYSIS WHERE CNIA_KEY <> @CNIA_KEY AND CNIA_NAME_KEY = @CNIA_NAME_KEY";
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, SqlHelperExtensions.Param("@CNIA_KEY", cniaKey), SqlHelperExtensions.Param("@CNIA_NAME_KEY", nameKey));
            return dt != null && dt.Rows.Count > 0 && Convert.ToInt32(dt.Rows[0][0]) > 0;
        }

        /// <summary>
        /// 全部关键字，按 sortConditions (GridView 的排序列与方向) 排序
        /// </summary>
        public DataTable GetList(string sortConditions)
        {
            string sql = "SELECT * FROM CUST_NAME_ILG_ANALYSIS";
            if (!string.IsNullOrEmpty(sortConditions))
            {
                // sortConditions is appended as given. For example, "CNIA_NAME_KEY DESC" yields
                // ORDER BY CNIA_NAME_KEY DESC. Null or empty leaves the row order to the database.
                sql += " ORDER BY " + sortConditions;
            }
            DataTable dt = null;
            database.LoadData(sql, ref dt);
            return dt;
        }

        /// <summary>
        /// 新增关键字，item.CNIA_KEY 取得新编号
        /// </summary>
        public bool Add(CustNameIlgAnalysis item)
        {
            DataTable dt = null;
            // SCOPE_IDENTITY returns the identity created by this INSERT in this scope. It is cast
            // to int so the single result cell converts directly.
            database.LoadData(CommandType.Text, "INSERT INTO CUST_NAME_ILG_ANALYSIS (CNIA_NAME_KEY) VALUES (@CNIA_NAME_KEY); SELECT CAST(SCOPE_IDENTITY() AS int)", ref dt,
                SqlHelperExtensions.Param("@CNIA_NAME_KEY", item.CNIA_NAME_KEY));
            if (dt == null || dt.Rows.Count == 0)
            {
                return false;
            }
            // The new key is written into the caller's object, so the caller can use it after Add
            // returns.
            item.CNIA_KEY = Convert.ToInt32(dt.Rows[0][0]);
            return true;
        }

        /// <summary>
        /// 修改关键字
        /// </summary>
        public bool Update(CustNameIlgAnalysis item)
        {
            return database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE CUST_NAME_ILG_ANALYSIS SET CNIA_NAME_KEY = @CNIA_NAME_KEY WHERE CNIA_KEY = @CNIA_KEY",
                SqlHelperExtensions.Param("@CNIA_NAME_KEY", item.CNIA_NAME_KEY), SqlHelperExtensions.Param("@CNIA_KEY", item.CNIA_KEY)) > 0;
        }

        /// <summary>
        /// 删除关键字
        /// </summary>
        public bool Delete(int cniaKey)
        {
            return database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM CUST_NAME_ILG_ANALYSIS WHERE CNIA_KEY = @CNIA_KEY",
                SqlHelperExtensions.Param("@CNIA_KEY", cniaKey)) > 0;
        }

        /// <summary>
        /// 全部客户的编号与名称
        /// </summary>
        public DataTable GetAllCustName()
        {
            DataTable dt = null;
            database.LoadData("SELECT CUST_KEY, CUS_NM_LINE FROM CUST", ref dt);
            return dt;
        }

        /// <summary>
        /// 在一个事务中执行全部语句，任一失败则全部回滚
        /// </summary>
        public bool ResetKeys(List<string> updateSqls)
        {
            // The transaction is opened on the helper's connection, and each ExecuteNonquery call
            // is given that transaction so every statement joins it.
            DbConnection connection = database.Conn;
            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();
            try
            {
                // An empty list commits nothing and still returns true.
                foreach (string sql in updateSqls)
                {
                    database.ExecuteNonquery(CommandType.Text, sql, transaction);
                }
                transaction.Commit();
                return true;
            }
            catch
            {
                // An exception from any statement undoes all earlier ones, and the method reports
                // false instead of throwing.
                transaction.Rollback();
                return false;
            }
            finally
            {
                // Runs after both commit and rollback, so the connection is not left open.
                connection.Close();
            }
        }
    

        /// <summary>
        /// 尚无名称关键字 (CUS_NAME_KEY) 的客户名称 (CUS_NM_LINE)
        /// </summary>
        public DataTable GetCustName()
        {
            DataTable dt = null;
            // Null and empty name keys both count as missing. DISTINCT returns each such name
            // once, even when several customers share it.
            database.LoadData("SELECT DISTINCT CUS_NM_LINE FROM CUST WHERE (CUS_NAME_KEY IS NULL OR CUS_NAME_KEY = '') AND CUS_NM_LINE IS NOT NULL", ref dt);
            return dt;
        }
    }
}
