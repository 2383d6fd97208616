using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.CustomerResource;

namespace Lorrolio.CRMS.DAL.CustomerResource
{
    /// <summary>
    /// 数据访问类 CUST_COMMUNICATION (与客户的沟通记录)
    /// </summary>
    public class CustCommunicationDAL
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 沟通记录第 pageIndex 页 (CC 为 CUST_COMMUNICATION)：主题、客户、沟通方式 (CC_METHOD)、期望联系 (CC_FOLLOWUP，YESORNO 的语言键)、
        /// 记录的员工及其姓名、时间；strWhere 以 " AND ..." 接在条件后，sortJoin 为排序所需的关联表
        /// </summary>
        public DataTable GetCommunicationList(int pageSize, int pageIndex, ref int totalCount, string strWhere, string sortJoin, string strSort)
        {
            string query = @"SELECT CC.CC_KEY, CC.CC_CUST_KEY, CC.CC_TITLE, CC.CC_COMMU_DT, CC.CC_CREATE_BY, CC.CC_CREATE_DT, CUST.CUS_NM_LINE,
 M.CDE_CODE_DESCR AS CC_METHOD, N'CODE_DESCR_YESORNO_' + CASE WHEN CC.CC_FOLLOWUP_FG = 1 THEN N'1' ELSE N'0' END AS CC_FOLLOWUP, EMP.EMP_NAME
 FROM CUST_COMMUNICATION CC LEFT JOIN CUST ON CUST.CUST_KEY = CC.CC_CUST_KEY
 LEFT JOIN CODE_DESCR M ON M.CDE_INT_TYP_CD = N'CC_METHOD_CD' AND M.CDE_CODE = CAST(CC.CC_METHOD_CD AS nvarchar(10))
 LEFT JOIN EMPLOYEE EMP ON EMP.EMP_EMP_NO = CC.CC_CREATE_BY " + sortJoin + " WHERE CC.CC_KEY IS NOT NULL " + strWhere;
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
            param[5].Value = string.IsNullOrEmpty(strSort) ? "CC_COMMU_DT DESC" : strSort;
            DataTable t = null;
            database.LoadData(CommandType.StoredProcedure, "Pagination", ref t, param);
            totalCount = (int)param[3].Value;
            return t;
        }

        /// <summary>
        /// 沟通记录；没有时返回null
        /// </summary>
        public CUST_COMMUNICATION GetModel(string ccKey)
        {
            DataTable dt;
            database.LoadData(CommandType.Text, "SELECT CC_KEY, CC_CUST_KEY, CC_TITLE, CC_CREATE_BY FROM CUST_COMMUNICATION WHERE CC_KEY = @CC_KEY", out dt,
                SqlHelperExtensions.Param("@CC_KEY", ccKey));
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            CUST_COMMUNICATION model = new CUST_COMMUNICATION();
            model.CC_KEY = dt.Rows[0]["CC_KEY"].ToString();
            model.CC_CUST_KEY = dt.Rows[0]["CC_CUST_KEY"].ToString();
            model.CC_TITLE = dt.Rows[0]["CC_TITLE"].ToString();
            model.CC_CREATE_BY = dt.Rows[0]["CC_CREATE_BY"].ToString();
            return model;
        }

        public bool Delete(string ccKey)
        {
            return database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM CUST_COMMUNICATION WHERE CC_KEY = @CC_KEY", SqlHelperExtensions.Param("@CC_KEY", ccKey)) > 0;
        }
    }
}
