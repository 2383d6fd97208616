/*
 * Stores and lists CUST_COMMUNICATION records, each a contact made with a customer, optionally
 * tied to a contact person through CC_CCM_KEY. GetModel turns DBNull into null, DateTime.MinValue
 * or false. ModelParams turns those values back into null parameters, so a record that is read and
 * saved keeps its empty fields. Add and Update share ModelParams. GetList and GetCommunicationList
 * splice caller-built SQL fragments into their queries, and GetCommunicationList passes the
 * finished text to the Pagination stored procedure and reads back the total count.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.CustomerResource;

namespace Lorrolio.CRMS.DAL.CustomerResource
{
    /// <summary>
    /// 数据访问类 CUST_COMMUNICATION (与客户的沟通记录，新版的 CC_ 列)
    /// </summary>
    public class CustCommunicationDAL
    {
        /// <summary>
        /// Static, so all instances share one SqlHelper.
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 沟通记录，最近的在前；strWhere 为调用方拼好的条件 (" AND ...")，strTop 如 "TOP 3"
        /// </summary>
        public DataTable GetList(string strWhere, string strTop)
        {
            DataTable dt = null;
            // WHERE CC_KEY IS NOT NULL gives strWhere a clause to extend, so strWhere must be
            // empty or start with AND, and strTop must be empty or a TOP clause. Records with the
            // same CC_COMMU_DT are listed newest-created first.
            database.LoadData("SELECT " + strTop + " * FROM CUST_COMMUNICATION WHERE CC_KEY IS NOT NULL " + strWhere + " ORDER BY CC_COMMU_DT DESC, CC_CREATE_DT DESC", ref dt);
            return dt;
        }

        /// <summary>
        /// 按编号取一条沟通记录，没有时返回null
        /// </summary>
        public CUST_COMMUNICATION GetModel(string ccKey)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT * FROM CUST_COMMUNICATION WHERE CC_KEY = @CC_KEY", ref dt, SqlHelperExtensions.Param("@CC_KEY", ccKey));
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow dr = dt.Rows[0];
            CUST_COMMUNICATION m = new CUST_COMMUNICATION();
            m.CC_KEY = dr["CC_KEY"].ToString();
            m.CC_CUST_KEY = dr["CC_CUST_KEY"].ToString();
            // A DBNull contact key stays null rather than becoming an empty string, which matches
            // ModelParams sending empty keys as null.
            m.CC_CCM_KEY = dr["CC_CCM_KEY"] == DBNull.Value ? null : dr["CC_CCM_KEY"].ToString();
            m.CC_METHOD_CD = Method.FixToInt(dr["CC_METHOD_CD"]);
            // The model fields are not nullable, so a DBNull date becomes DateTime.MinValue and a
            // DBNull flag becomes false; ModelParams maps MinValue back to null.
            m.CC_COMMU_DT = dr["CC_COMMU_DT"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(dr["CC_COMMU_DT"]);
            m.CC_FOLLOWUP_FG = dr["CC_FOLLOWUP_FG"] != DBNull.Value && Convert.ToBoolean(dr["CC_FOLLOWUP_FG"]);
            m.CC_TITLE = dr["CC_TITLE"].ToString();
            m.CC_CONTENT = dr["CC_CONTENT"].ToString();
            m.CC_RESULT = dr["CC_RESULT"].ToString();
            m.CC_CREATE_BY = dr["CC_CREATE_BY"].ToString();
            m.CC_LST_MAINT_BY = dr["CC_LST_MAINT_BY"].ToString();
            return m;
        }

        private static SqlParameter[] ModelParams(CUST_COMMUNICATION m)
        {
            return new SqlParameter[] {
                SqlHelperExtensions.Param("@CC_KEY", m.CC_KEY), SqlHelperExtensions.Param("@CC_CUST_KEY", m.CC_CUST_KEY),
                SqlHelperExtensions.Param("@CC_CCM_KEY", string.IsNullOrEmpty(m.CC_CCM_KEY) ? null : m.CC_CCM_KEY),
                SqlHelperExtensions.Param("@CC_METHOD_CD", m.CC_METHOD_CD),
                SqlHelperExtensions.Param("@CC_COMMU_DT", m.CC_COMMU_DT == DateTime.MinValue ? (object)null : m.CC_COMMU_DT),
                SqlHelperExtensions.Param("@CC_FOLLOWUP_FG", m.CC_FOLLOWUP_FG), SqlHelperExtensions.Param("@CC_TITLE", m.CC_TITLE),
                SqlHelperExtensions.Param("@CC_CONTENT", m.CC_CONTENT), SqlHelperExtensions.Param("@CC_RESULT", m.CC_RESULT),
                SqlHelperExtensions.Param("@CC_CREATE_BY", m.CC_CREATE_BY), SqlHelperExtensions.Param("@CC_LST_MAINT_BY", m.CC_LST_MAINT_BY),
                SqlHelperExtensions.Param("@NOW", DateTime.Now) };
        }

        /// <summary>
        /// 增加一条沟通记录
        /// </summary>
        public bool Add(CUST_COMMUNICATION m)
        {
            // CC_KEY is not generated here, so the caller must set it before Add.
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                "INSERT INTO CUST_COMMUNICATION (CC_KEY, CC_CUST_KEY, CC_CCM_KEY, CC_METHOD_CD, CC_COMMU_DT, CC_FOLLOWUP_FG, CC_TITLE, CC_CONTENT, CC_RESULT, CC_CREATE_BY, CC_CREATE_DT, CC_LST_MAINT_BY, CC_LST_MAINT_DT)"
                + " VALUES (@CC_KEY, @CC_CUST_KEY, @CC_CCM_KEY, @CC_METHOD_CD, @CC_COMMU_DT, @CC_FOLLOWUP_FG, @CC_TITLE, @CC_CONTENT, @CC_RESULT, @CC_CREATE_BY, @NOW, @CC_LST_MAINT_BY, @NOW)",
                ModelParams(m)) > 0;
        }

        /// <summary>
        /// 修改一条沟通记录 (创建人不变)
        /// </summary>
        public bool Update(CUST_COMMUNICATION m)
        {
            // CC_CREATE_BY and CC_CREATE_DT are not in the SET list, so creator and creation time
            // stay; CC_LST_MAINT_DT moves to @NOW.
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                "UPDATE CUST_COMMUNICATION SET CC_CUST_KEY = @CC_CUST_KEY, CC_CCM_KEY = @CC_CCM_KEY, CC_METHOD_CD = @CC_METHOD_CD, CC_COMMU_DT = @CC_COMMU_DT, CC_FOLLOWUP_FG = @CC_FOLLOWUP_FG,"
                + " CC_TITLE = @CC_TITLE, CC_CONTENT = @CC_CONTENT, CC_RESULT = @CC_RESULT, CC_LST_MAINT_BY = @CC_LST_MAINT_BY, CC_LST_MAINT_DT = @NOW WHERE CC_KEY = @CC_KEY",
                ModelParams(m)) > 0;
        }

        /// <summary>
        /// 删除一条沟通记录
        /// </summary>
        public bool Delete(string ccKey)
        {
            return database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM CUST_COMMUNICATION WHERE CC_KEY = @CC_KEY", SqlHelperExtensions.Param("@CC_KEY", ccKey)) > 0;
        }

        /// <summary>
        /// 沟通记录列表第 pageIndex 页：strJoin 为调用方的关联 (排序、查询所需)，strWhere 为条件 (" AND ...")；
        /// CC_METHOD、CC_FOLLOWUP 为语言字串的 KEY，REL 为 empNo 与客户的关系 (1 负责)；authority 3 时只列 empNo 负责的客户或自己建的记录
        /// </summary>
        public DataTable GetCommunicationList(int pageSize, int pageIndex, ref int recordCount, string strWhere, string strJoin, string strSort, int authority, string empNo)
        {
            // empNo is written into N'...' literals in the query text instead of being passed as a
            // parameter, so its single quotes are doubled to keep each literal whole. empNo must
            // not be null.
            string emp = empNo.Replace("'", "''");
            // rel is true when CUST_EMP_REL links the employee to the record's customer. It feeds
            // the REL column and, for authority 3, the row filter.
            string rel = "EXISTS (SELECT 1 FROM CUST_EMP_REL cer WHERE cer.CER_CUST_KEY = CC.CC_CUST_KEY AND cer.CER_EMP_NO = N'" + emp + "')";
            // The method code is turned into a language key: code 4 gives
            // 'CODE_DESCR_CC_METHOD_CD_4'. A follow-up flag of 1 gives 'CODE_DESCR_YESORNO_1', and
            // any other value gives '..._0'. strJoin comes right after the CC alias so joined
            // tables can refer to CC.
            string query = "SELECT CC.CC_KEY, CC.CC_TITLE, CC.CC_CUST_KEY, CC.CC_CREATE_BY, CC.CC_COMMU_DT, (SELECT CUS_NM_LINE FROM CUST WHERE CUST_KEY = CC.CC_CUST_KEY) AS CUS_NM_LINE,"
                + " N'CODE_DESCR_CC_METHOD_CD_' + CAST(CC.CC_METHOD_CD AS nvarchar(10)) AS CC_METHOD,"
                + " CASE WHEN CC.CC_FOLLOWUP_FG = 1 THEN N'CODE_DESCR_YESORNO_1' ELSE N'CODE_DESCR_YESORNO_0' END AS CC_FOLLOWUP,"
                + " (SELECT EMP_NAME FROM EMPLOYEE WHERE EMP_EMP_NO = CC.CC_CREATE_BY) AS EMP_NAME,"
                + " CASE WHEN " + rel + " THEN 1 ELSE 0 END AS REL"
                + " FROM CUST_COMMUNICATION CC " + strJoin + " WHERE CC.CC_KEY IS NOT NULL " + strWhere;
            // With authority 3 and empNo 'E01', a row stays only if E01 is linked to its customer
            // or created the record; any other authority adds no filter.
            if (authority == 3)
            {
                query += " AND (" + rel + " OR CC.CC_CREATE_BY = N'" + emp + "')";
            }
            // Pagination receives the query text, page size, page number and sort order, and
            // returns @RecordsCount and @PageCount as outputs. The built query has to fit the 4000
            // characters declared for @QueryStr.
            SqlParameter[] param = new SqlParameter[6]{
                new SqlParameter("@QueryStr",SqlDbType.NVarChar,4000),new SqlParameter("@PageSize",SqlDbType.Int),
                new SqlParameter("@PageCurrent",SqlDbType.Int),new SqlParameter("@RecordsCount",SqlDbType.Int),
                new SqlParameter("@PageCount",SqlDbType.Int),new SqlParameter("@FdOrder",SqlDbType.NVarChar,1000)
            };
            param[0].Value = query;
            param[1].Value = pageSize;
            param[2].Value = pageIndex;
            param[3].Direction = ParameterDirection.Output;
            param[4].Direction = ParameterDirection.Output;
            // strSort is trimmed first, so it must not be null; a blank value sorts by newest
            // communication date.
            param[5].Value = string.IsNullOrEmpty(strSort.Trim()) ? "CC_COMMU_DT DESC" : strSort;
            DataTable t = null;
            database.LoadData(CommandType.StoredProcedure, "Pagination", ref t, param);
            // Only the record count reaches the caller; @PageCount is not read.
            recordCount = Method.FixToInt(param[3].Value);
            return t;
        }
    }
}
