/*
 * Reads and writes CCM_COMMENTS rows, which are comment lines filed under a CCO_CCM_KEY, through
 * one shared SqlHelper instance. The two Add overloads and Update bind user values as parameters.
 * They write the current local time into the SQL text as a yyyy-MM-dd HH:mm:ss literal. The two
 * read methods build their WHERE clause by string formatting, so each cleans its input first:
 * GetList doubles single quotes and GetListByKey parses the key to an integer. Both reads replace
 * the creator's employee number with that employee's name from EMPLOYEE.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
namespace Lorrolio.CRMS.DAL.CustomerResource.ContactMan
{
    public class CcmCommentsDA
    {
        /// <summary>
        /// Ccm_CommentsDA类接口
        /// </summary>
        public static SqlHelper database = SqlHelper.GetInstance();
        /// <summary>
        /// The parameter sizes below cap the key and the user at 18 characters and the comment at
        /// 500. This overload leaves CCO_CMNT_DATE unset, unlike Add(DataRow).
        /// </summary>
        public void Add(string  CustomerId, string Comments,string User_ID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" insert into CCM_COMMENTS (CCO_CCM_KEY,CCO_CMNT_LINE,CCO_CREATE_DT,CCO_CREATE_BY)");
            strSql.Append( " values(@CCO_CCM_KEY,@CCO_CMNT_LINE,'"+DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")+"',@CCO_CREATE_BY)");
            
            SqlParameter[] parameters = {
					new SqlParameter("@CCO_CCM_KEY", SqlDbType.NVarChar,18),
					new SqlParameter("@CCO_CMNT_LINE", SqlDbType.NVarChar,500),
					new SqlParameter("@CCO_CREATE_BY", SqlDbType.NVarChar,18)};
            parameters[0].Value = CustomerId;
            parameters[1].Value = Comments;
            parameters[2].Value = User_ID;
            
            database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);

        }
        /// <summary>
        /// 直接通过一行得到去添加
        /// </summary>
        /// <param name="dr"></param>
        public void Add(DataRow dr)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" insert into CCM_COMMENTS (CCO_CCM_KEY,CCO_CMNT_LINE,CCO_CMNT_DATE,CCO_CREATE_BY,CCO_CREATE_DT)");
            strSql.Append( " values(@CCO_CCM_KEY,@CCO_CMNT_LINE,'" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "',@CCO_CREATE_BY,'"+DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")+"')");

            SqlParameter[] parameters = {
					new SqlParameter("@CCO_CCM_KEY", SqlDbType.NVarChar,18),
					new SqlParameter("@CCO_CMNT_LINE", SqlDbType.NVarChar,500),
					new SqlParameter("@CCO_CREATE_BY", SqlDbType.NVarChar,18)};
            // The row must have CCO_CCM_KEY, CCO_CMNT_LINE and CCO_CREATE_BY columns, and the
            // indexer throws if one is missing. Both CCO_CMNT_DATE and CCO_CREATE_DT take the
            // current time, so any dates the row carries are not used.
            parameters[0].Value = dr["CCO_CCM_KEY"];
            parameters[1].Value = dr["CCO_CMNT_LINE"];
            parameters[2].Value = dr["CCO_CREATE_BY"];

            database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);

        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="ccoKey"></param>
        public void Delete(int ccoKey)
        {

            // Removes the rows whose CCO_KEY equals ccoKey; a key that matches no row deletes
            // nothing.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete CCM_COMMENTS ");
            strSql.Append( " where CCO_KEY=@CCO_KEY");

            SqlParameter[] parameters = {
					new SqlParameter("@CCO_KEY", SqlDbType.Int,4)
					};
            parameters[0].Value = ccoKey;

            database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);
        }
        public DataTable GetList(string ccmKey)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT CCO_KEY , CCO_CCM_KEY , CCO_CMNT_LINE , CCO_CMNT_DATE , ");
            // The subquery turns CCO_CREATE_BY into the employee's name. It yields NULL when no
            // EMPLOYEE row matches, and SQL Server raises an error if more than one matches.
            strSql.Append("CCO_CREATE_BY  = (select EMP_NAME from EMPLOYEE where EMP_EMP_NO =CCO_CREATE_BY), ");
            strSql.Append("CCO_EFF_FRM_DT ,CCO_EFF_TO_DT , CCO_LST_MAINT_DT ,CCO_CREATE_DT , CCO_LST_MAINT_BY ,");
            strSql.Append("CCO_REMARK , CCO_DEFAULT , CCO_FILE_PATH  ");
            strSql.Append(" FROM CCM_COMMENTS WHERE CCO_CCM_KEY='{0}'  ");
            DataTable dt = new DataTable();
            // Doubling quotes keeps the key inside the string literal, so O'Neil becomes O''Neil.
            // A null key is formatted as an empty literal instead of throwing.
            database.LoadData(string.Format(strSql.ToString(), (ccmKey ?? string.Empty).Replace("'", "''")), ref dt);
            return dt;
        }
        /// <summary>
        /// 得到当前最大的KEY
        /// </summary>
        /// <returns></returns>
        public int GetMaxKey()
        {
            string strSql = "select max(CCO_KEY) from CCM_COMMENTS";
            // On an empty table MAX returns NULL, which is returned as 0.
            object maxKey = database.ExecuteScalar(strSql);
            return maxKey == DBNull.Value ? 0 : Convert.ToInt32(maxKey);
        }
        public DataTable GetListByKey(string key)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT CCO_KEY , CCO_CCM_KEY , CCO_CMNT_LINE , CCO_CMNT_DATE , ");
            strSql.Append("CCO_CREATE_BY  = (select EMP_NAME from EMPLOYEE where EMP_EMP_NO  =CCO_CREATE_BY ), ");
            strSql.Append("CCO_EFF_FRM_DT ,CCO_EFF_TO_DT , CCO_LST_MAINT_DT ,CCO_CREATE_DT , CCO_LST_MAINT_BY ,");
            strSql.Append("CCO_REMARK , CCO_DEFAULT , CCO_FILE_PATH  ");
            strSql.Append(" FROM CCM_COMMENTS WHERE CCO_KEY={0}  ");
            int ccoKey;
            // A key that is not a whole number leaves ccoKey at 0, so "abc" queries CCO_KEY=0
            // instead of failing. Only the parsed integer reaches the SQL text.
            int.TryParse(key, out ccoKey);
            DataTable dt = new DataTable();
            database.LoadData(string.Format(strSql.ToString(), ccoKey), ref dt);
            return dt;
        }
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="key"></param>
        /// <param name="text"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public bool Update(int key,string text,string userId)
        {
            // Only the comment text and the two maintenance columns change, and CCO_KEY picks the
            // row.
            string strSql = "Update CCM_COMMENTS set CCO_CMNT_LINE =@CCO_CMNT_LINE,CCO_LST_MAINT_BY=@CCO_LST_MAINT_BY,CCO_LST_MAINT_DT='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' where CCO_KEY=@CCO_KEY";
            int n = 0;
            SqlParameter[] pars ={
                                  new SqlParameter("@CCO_CMNT_LINE",SqlDbType.NVarChar),
                                  new SqlParameter("@CCO_LST_MAINT_BY",SqlDbType.NVarChar,18),
                                  new SqlParameter("@CCO_KEY",SqlDbType.Int)
                              };
            pars[0].Value = text;
            pars[1].Value = userId;
            pars[2].Value = key;
            try
            {
                n = database.ExecuteNonqueryWithParam(CommandType.Text, strSql, pars);

            }
            catch (Exception ex)
            {
                // HandleException decides whether to rethrow. When it returns false, the error is
                // swallowed, n stays 0 and the method reports false, just as when no row matched.
                if (ExceptionManager.HandleException(ex, "CRMS"))
                {
                    throw ex;
                }
            }

            return n > 0;
        }
    }
}
