/*
 * Reads, adds, edits and deletes comment rows in CUST_COMMENTS for a customer through a static
 * SqlHelper. Every database call is wrapped the same way: the exception goes to
 * ExceptionManager.HandleException under "CRMS" and is rethrown only when that returns true.
 * Otherwise the method falls through to its default result, an empty table or false. Lookups and
 * delete splice keys into the SQL text, while add and update use typed parameters.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.CustomerResource.Customer
{
    /// <summary>
    /// 客户评论
    /// </summary>
    public class CustomerComments
    {
        /// <summary>
        /// The SqlHelper is public and static, so all instances share it and outside code can reach
        /// it.
        /// </summary>
        public static SqlHelper database = SqlHelper.GetInstance();
       
        /// <summary>
        /// 根据客户ID查客户评论
        /// </summary>
        /// <param name="custId"></param>
        /// <returns></returns>
        public DataTable GetCommentsListByCustomerId(string custId)
        {
            // The creator column is replaced by the matching EMPLOYEE name, or NULL if there is
            // none. custId has its quotes doubled before it is formatted into the quoted filter.
            string sql = @"select CCO_KEY,CCO_CUST_KEY,CCO_CMNT_LINE,CCO_CMNT_DATE,
                (select EMP_NAME FROM EMPLOYEE WHERE EMP_EMP_NO=CCO_CREATE_BY) AS CCO_CREATE_BY,
                CCO_EFF_FRM_DT,CCO_EFF_TO_DT,CCO_LST_MAINT_DT,CCO_LST_MAINT_BY,CCO_CREATE_DT,
                CCO_FILE_PATH,CCO_REMARK,CCO_DEFAULT from CUST_COMMENTS where CCO_CUST_KEY = '{0}'";

            // The table is created up front, so the caller gets an empty table rather than null
            // when loading fails and the exception is not rethrown.
            DataTable oDt = new DataTable();
            try
            {
                database.LoadData(string.Format(sql, EscapeQuotes(custId)), ref oDt); 
            }
            catch (Exception ex)
            {
                if (ExceptionManager.HandleException(ex, "CRMS"))
                {
                    throw ex;
                }
            }

            return oDt;
        }

        /// <summary>
        /// 根据客户评论ID查客户评论
        /// </summary>
        /// <param name="Key"></param>
        /// <returns></returns>
        public DataTable GetCommentByKey(int Key)
        {
            // The integer key is written inside quotes, and SQL Server converts it when comparing
            // with CCO_KEY. All columns are returned.
            string sql = @"select * from CUST_COMMENTS where CCO_KEY = '{0}'";             

            DataTable oDt = new DataTable();
            try
            {
                database.LoadData(string.Format(sql,Key), ref oDt); 
            }
            catch (Exception ex)
            {
                if (ExceptionManager.HandleException(ex, "CRMS"))
                {
                    throw ex;
                }
            }

            return oDt;
        }

        /// <summary>
        /// 新增客户评论
        /// </summary>
        /// <param name="custId"></param>
        /// <param name="comment"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public bool AddComments(string custId, string comment, string userId)
        {
            int iRet = 0;
            // Only customer, text, creator and creation time are inserted; CCO_KEY and every other
            // column are left to the table.
            string sql = @"Insert into CUST_COMMENTS (CCO_CUST_KEY,CCO_CMNT_LINE,CCO_CREATE_BY,CCO_CREATE_DT) values(@CCO_CUST_KEY,@CCO_CMNT_LINE,@CCO_CREATE_BY,@CCO_CREATE_DT)";
            SqlParameter[] pms = new SqlParameter[] { 
                new SqlParameter("@CCO_CUST_KEY",SqlDbType.NVarChar,18),
                new SqlParameter("@CCO_CMNT_LINE",SqlDbType.NVarChar,500),
                new SqlParameter("@CCO_CREATE_BY",SqlDbType.NVarChar,18),
                new SqlParameter("@CCO_CREATE_DT",SqlDbType.DateTime)
            };

            pms[0].Value = custId;
            pms[1].Value = comment;
            pms[2].Value = userId;
            // The creation time comes from the application's local clock, not from the database.
            pms[3].Value = System.DateTime.Now;

            try
            {
                iRet = database.ExecuteNonqueryWithParam(sql, pms);
            }
            catch (Exception ex)
            {
                if (ExceptionManager.HandleException(ex, "CRMS"))
                {
                    throw ex;
                }

            }

            // True when at least one row was inserted.
            return iRet > 0;
        }

        /// <summary>
        /// 删除客户评论
        /// </summary>
        /// <param name="keyList">comment key list</param>
        /// <returns></returns>
        public bool Delete(string keyList)
        {
            if (string.IsNullOrEmpty(keyList)) return false;
            int iRet = 0;


            string strWhere = string.Empty;
            // Entries that do not parse as integers are skipped, so only digits reach the SQL. For
            // "3,x,5" the loop builds " CCO_KEY=3 or  CCO_KEY=5 or ", and the Substring below cuts
            // from the last "or" to leave the two conditions.
            string[] keys = keyList.Split(new char[] { ',' });
            foreach (string key in keys)
            {
                int keyValue;
                if (!int.TryParse(key, out keyValue)) continue;
                strWhere += " CCO_KEY=" + keyValue + " or ";
            }
            if (!string.IsNullOrEmpty(strWhere))
            {
                strWhere = strWhere.Substring(0, strWhere.LastIndexOf("or"));
            }
                        
            try
            {
                iRet = database.ExecuteNonquery("delete CUST_COMMENTS where "+ strWhere);
            }
            catch (Exception ex)
            {
                if (ExceptionManager.HandleException(ex, "CRMS"))
                {
                    throw ex;
                }

            }
            return iRet > 0;
        }

        /// <summary>
        /// 更新客户评论
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="text">内容</param>
        /// <param name="userId">UserId</param>
        /// <returns></returns>
        public bool Update(int key, string text, string userId)
        {
            // The maintenance date is spliced as text in the invariant yyyy-MM-dd HH:mm:ss form,
            // unlike the other values, which are parameters.
            string sql = @"Update CUST_COMMENTS set CCO_CMNT_LINE =@CCO_CMNT_LINE,CCO_LST_MAINT_BY=@CCO_LST_MAINT_BY,CCO_LST_MAINT_DT='" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' where CCO_KEY=@CCO_KEY";
            int iRet = 0;
            // CCO_KEY is typed Int to match the key argument; the text parameter sets no size.
            SqlParameter[] pms = new SqlParameter[] { 
                new SqlParameter("@CCO_CMNT_LINE",SqlDbType.NVarChar),
                new SqlParameter("@CCO_LST_MAINT_BY",SqlDbType.NVarChar,18),
                new SqlParameter("@CCO_KEY",SqlDbType.Int)                
            };

            pms[0].Value = text;
            pms[1].Value = userId;
            pms[2].Value = key;
            try
            {
                iRet = database.ExecuteNonqueryWithParam(CommandType.Text, sql, pms);
            }
            catch (Exception ex)
            {
                if (ExceptionManager.HandleException(ex, "CRMS"))
                {
                    throw ex;
                }
            }
            // True when a row with that key was updated.
            return iRet > 0;
        }

        /// <summary>
        /// Doubles single quotes so custId can be placed inside the quoted filter; null stays null.
        /// </summary>
        private static string EscapeQuotes(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
