/*
 * Records business and login log entries in BUSINESS_LOG, where LOG_CLASS_ID 0 marks a login
 * entry. Add inserts a row and returns its identity, and that LOG_ID is what UpdateLogoutTime
 * later uses to close a login. Delete removes old rows of one kind. GetLogList loads every
 * matching row with its employee and code names, then cuts out the requested page in memory.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 日志数据访问类：BUSINESS_LOG（业务日志 LOG_CLASS_ID&lt;&gt;0，登录日志 LOG_CLASS_ID=0）
    /// </summary>
    public class BusinessLogDA
    {
        public static SqlHelper database = SqlHelper.GetInstance();

        private const string INSERT_SQL = "INSERT INTO BUSINESS_LOG (LOG_CLASS_ID, LOG_RECORD_KEY, LOG_EMP_NO, LOG_OPERATE_TYPE, LOG_OPERATE_DT, LOG_IP) "
            + "VALUES (@LOG_CLASS_ID, @LOG_RECORD_KEY, @LOG_EMP_NO, @LOG_OPERATE_TYPE, @LOG_OPERATE_DT, @LOG_IP); SELECT @@IDENTITY AS LOG_ID";
        private const string LOGOUT_SQL = "UPDATE BUSINESS_LOG SET LOG_LOGOUT_DT = @LOG_LOGOUT_DT WHERE LOG_ID = @LOG_ID";

        /// <summary>
        /// 新增一条日志，返回 LOG_ID
        /// </summary>
        public int Add(int classId, string recordKey, string empNo, int operateType, DateTime operateDT, string ip)
        {
            DataSet ds = new DataSet();
            database.LoadDataWithParam(INSERT_SQL, ds, "BUSINESS_LOG",
                new SqlParameter("@LOG_CLASS_ID", classId),
                new SqlParameter("@LOG_RECORD_KEY", (object)recordKey ?? DBNull.Value),
                new SqlParameter("@LOG_EMP_NO", (object)empNo ?? DBNull.Value),
                new SqlParameter("@LOG_OPERATE_TYPE", operateType),
                new SqlParameter("@LOG_OPERATE_DT", operateDT),
                new SqlParameter("@LOG_IP", (object)ip ?? DBNull.Value));
            // Reads the first row of the table named BUSINESS_LOG, the name that was given to
            // LoadDataWithParam.
            return Convert.ToInt32(ds.Tables["BUSINESS_LOG"].Rows[0]["LOG_ID"]);
        }

        /// <summary>
        /// 登录日志记下退出时间
        /// </summary>
        public int UpdateLogoutTime(int logId, DateTime logoutDT)
        {
            return database.ExecuteNonqueryWithParam(LOGOUT_SQL,
                new SqlParameter("@LOG_LOGOUT_DT", logoutDT), new SqlParameter("@LOG_ID", logId));
        }
            /// <summary>
        /// 删除某日之前的日志：flag "1" 业务日志，"0" 登录日志
        /// </summary>
        public int Delete(DateTime before, string flag)
        {
            // Any flag other than "0", including null, selects business entries (LOG_CLASS_ID <>
            // 0).
            return database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM BUSINESS_LOG WHERE LOG_OPERATE_DT < @DT AND "
                + (flag == "0" ? "LOG_CLASS_ID = 0" : "LOG_CLASS_ID <> 0"), new SqlParameter("@DT", before));
        }

        /// <summary>
        /// 日志分页列表 (BL 为 BUSINESS_LOG，EMP_NAME 为操作员工，LOG_CLASS、OPERATE_TYPE 为功能、操作类型的字典名称)
        /// </summary>
        public DataTable GetLogList(int pageSize, int pageIndex, out int total, string strWhere, string joinStr, string sort)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT BL.*, (SELECT EMP_NAME FROM EMPLOYEE WHERE EMP_EMP_NO = BL.LOG_EMP_NO) AS EMP_NAME, "
                + "(SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD = N'LOG_CLASS_CD' AND CDE_CODE = CAST(BL.LOG_CLASS_ID AS nvarchar(50))) AS LOG_CLASS, "
                + "(SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD = N'OPER_CLASS_CD' AND CDE_CODE = CAST(BL.LOG_OPERATE_TYPE AS nvarchar(50))) AS OPERATE_TYPE FROM BUSINESS_LOG BL "
                + joinStr + " WHERE 1 = 1 " + strWhere + " ORDER BY " + (string.IsNullOrEmpty(sort) ? "BL.LOG_OPERATE_DT DESC" : sort), ref dt);
            // total is the full number of rows matched, counted before paging.
            total = dt.Rows.Count;
            // Clone copies only the schema, so ImportRow fills a table that has the same columns.
            DataTable page = dt.Clone();
            // pageIndex is 1-based, and values below 1 are treated as page 1. Example: pageSize 20
            // and pageIndex 3 give start 40 and rows 40 to 59. An index past the end yields an
            // empty page.
            int start = Math.Max(pageIndex - 1, 0) * pageSize;
            for (int i = start; i < dt.Rows.Count && i < start + pageSize; i++)
            {
                page.ImportRow(dt.Rows[i]);
            }
            return page;
        }
    }
}
