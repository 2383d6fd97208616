/*
 * Lists the queries an employee may choose in one module: the system queries plus the employee's
 * own. Each comes with DefaultFg, the count of EMPLOYEE_QUERY_REL rows that mark it as that
 * employee's default in the module.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.CustomSearch
{
    /// <summary>
    /// 数据访问类：员工在某模块可选的自定义查询 (USER_QUERY / EMPLOYEE_QUERY_REL)
    /// </summary>
    public class CustomSearchDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        private const string QUERY_LIST_SQL = @"SELECT Q.UQ_QueryID, Q.UQ_QueryName,
 (SELECT COUNT(1) FROM EMPLOYEE_QUERY_REL R WHERE R.EQR_EmpNo = @EmpNo AND R.EQR_ModuleID = Q.UQ_ModuleID AND R.EQR_QueryID = Q.UQ_QueryID AND R.EQR_DefaultFg = 1) AS DefaultFg
 FROM USER_QUERY Q WHERE Q.UQ_ModuleID = @ModuleID AND (Q.UQ_SystemFg = 1 OR Q.EMP_NO = @EmpNo) ORDER BY Q.UQ_QueryID";

        /// <summary>
        /// 系统预置查询与员工自己的查询（UQ_QueryID, UQ_QueryName, DefaultFg）
        /// </summary>
        public DataTable GetEmployeeQueries(string empNo, int moduleId)
        {
            DataSet ds = new DataSet();
            // A null empNo is sent as DBNull. Comparisons with NULL are never true, so only system
            // queries come back, each with DefaultFg 0.
            database.LoadDataWithParam(QUERY_LIST_SQL, ds, "USER_QUERY",
                new SqlParameter("@EmpNo", (object)empNo ?? DBNull.Value), new SqlParameter("@ModuleID", moduleId));
            return ds.Tables["USER_QUERY"];
        }
    }
}
