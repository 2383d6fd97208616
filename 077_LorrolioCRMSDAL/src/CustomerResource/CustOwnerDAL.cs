using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.CustomerResource
{
    /// <summary>
    /// 数据访问类 CUST_EMP_REL (客户与负责员工)
    /// </summary>
    public class CustOwnerDAL
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 客户的负责员工 (CER_EMP_NO, CER_EMP_NAME)
        /// </summary>
        public DataTable GetCustOwnerEmpInfoList(string custKey)
        {
            string sql = @"SELECT R.CER_EMP_NO, E.EMP_NAME AS CER_EMP_NAME FROM CUST_EMP_REL R
 INNER JOIN EMPLOYEE E ON E.EMP_EMP_NO = R.CER_EMP_NO WHERE R.CER_CUST_KEY = @CER_CUST_KEY ORDER BY R.CER_EMP_NO";
            SqlParameter[] pms = { new SqlParameter("@CER_CUST_KEY", SqlDbType.NVarChar, 20) };
            pms[0].Value = (object)custKey ?? DBNull.Value;
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, pms);
            return dt;
        }
    }
}
