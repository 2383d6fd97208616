using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.CustomSearch
{
    /// <summary>
    /// 数据访问类 USER_QUERY / EMPLOYEE_QUERY_REL (自定义查询与员工默认查询)
    /// </summary>
    public class UserQueryDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 员工是否已有默认查询
        /// </summary>
        public bool ExistDefaultQuery(string empNo)
        {
            SqlParameter[] pms = { new SqlParameter("@EQR_EmpNo", SqlDbType.NVarChar, 20) };
            pms[0].Value = (object)empNo ?? DBNull.Value;
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT COUNT(1) FROM EMPLOYEE_QUERY_REL WHERE EQR_EmpNo = @EQR_EmpNo AND EQR_DefaultFg = 1", ref dt, pms);
            return dt != null && dt.Rows.Count > 0 && Convert.ToInt32(dt.Rows[0][0]) > 0;
        }

        /// <summary>
        /// 为员工按各模块的系统查询建立默认查询
        /// </summary>
        public int InsertDefaultQueryForNewEmployee(string empNo)
        {
            string sql = @"INSERT INTO EMPLOYEE_QUERY_REL (EQR_EmpNo, EQR_ModuleID, EQR_QueryID, EQR_DefaultFg)
 SELECT @EQR_EmpNo, Q.UQ_ModuleID, MIN(Q.UQ_QueryID), 1 FROM USER_QUERY Q
 WHERE Q.UQ_SystemFg = 1 AND NOT EXISTS (SELECT 1 FROM EMPLOYEE_QUERY_REL R WHERE R.EQR_EmpNo = @EQR_EmpNo AND R.EQR_ModuleID = Q.UQ_ModuleID)
 GROUP BY Q.UQ_ModuleID";
            SqlParameter[] pms = { new SqlParameter("@EQR_EmpNo", SqlDbType.NVarChar, 20) };
            pms[0].Value = (object)empNo ?? DBNull.Value;
            return database.ExecuteNonqueryWithParam(CommandType.Text, sql, pms);
        }
    }
}
