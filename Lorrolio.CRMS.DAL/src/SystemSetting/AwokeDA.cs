/*
 * Manages reminder rows in SYS_REMIND for employees. GetListForAwake counts an employee's pending
 * reminders by type, the Add methods insert new reminders marked as not received, and the Remove
 * methods delete reminders by record key or customer key. All calls go through one shared
 * SqlHelper. Each insert first reads the next RMD_NO through GetMaxID and then runs as a separate
 * statement.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 数据访问类：提醒 (SYS_REMIND)
    /// </summary>
    public class AwokeDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 员工未接收的提醒，按类型汇总 (RMD_TYPE, RMD_TYPE_DESCR, RMD_LINK, NUMBERS)
        /// </summary>
        public DataTable GetListForAwake(string empNo)
        {
            // Counts only reminders not yet received (RMD_RECEIVED_FG = 0) whose start time has
            // passed, grouped by type. MAX is needed because the description column is not in the
            // GROUP BY, and RMD_LINK is the same fixed page link on every row.
            string sql = @"SELECT R.RMD_TYPE, MAX(C.CDE_CODE_DESCR) AS RMD_TYPE_DESCR,
 N'Studio/CareAndWake/RemindMsgList.aspx?' AS RMD_LINK, COUNT(1) AS NUMBERS
 FROM SYS_REMIND R LEFT JOIN CODE_DESCR C ON C.CDE_INT_TYP_CD = N'RMD_TYPE_CD' AND C.CDE_CODE = CAST(R.RMD_TYPE AS nvarchar(50))
 WHERE R.RMD_EMP_ID = @RMD_EMP_ID AND R.RMD_RECEIVED_FG = 0 AND R.RMD_START_DT <= @NOW
 GROUP BY R.RMD_TYPE ORDER BY R.RMD_TYPE";
            SqlParameter[] pms = { new SqlParameter("@RMD_EMP_ID", SqlDbType.NVarChar, 20), new SqlParameter("@NOW", SqlDbType.DateTime) };
            pms[0].Value = (object)empNo ?? DBNull.Value;
            // The cutoff time comes from the application server's clock, not the database's.
            pms[1].Value = DateTime.Now;
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, pms);
            return dt;
        }

        /// <summary>
        /// 新增一条提醒 (RMD_NO 取下一个编号)
        /// </summary>
        public int AddRemind(string empNo, string key, int type)
        {
            // Casting RMD_NO to INT makes the maximum numeric, so '10' ranks above '9'; the result
            // is turned back into text for the insert.
            string rmdNo = database.GetMaxID(" CAST(RMD_NO AS INT) ", "SYS_REMIND").ToString();
            // RMD_START_DT and RMD_TRUE_DT get the same timestamp, so GetListForAwake counts the
            // reminder at once. Returns the affected row count.
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                @"INSERT INTO SYS_REMIND (RMD_NO, RMD_TYPE, RMD_START_DT, RMD_TRUE_DT, RMD_EMP_ID, RMD_RECEIVED_FG, RMD_KEY)
 VALUES (@RMD_NO, @RMD_TYPE, @NOW, @NOW, @RMD_EMP_ID, 0, @RMD_KEY)",
                Param("@RMD_NO", rmdNo), Param("@RMD_TYPE", type), Param("@NOW", DateTime.Now), Param("@RMD_EMP_ID", empNo), Param("@RMD_KEY", key));
        }

        /// <summary>
        /// 删除某记录的某类提醒；empNo 为空时不分员工
        /// </summary>
        public int RemoveRemind(string empNo, string key, int type)
        {
            // An empty @RMD_EMP_ID makes the first OR branch true, so a null or empty empNo
            // deletes the key's reminders of that type for every employee.
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                "DELETE FROM SYS_REMIND WHERE RMD_KEY = @RMD_KEY AND RMD_TYPE = @RMD_TYPE AND (@RMD_EMP_ID = N'' OR RMD_EMP_ID = @RMD_EMP_ID)",
                Param("@RMD_KEY", key), Param("@RMD_TYPE", type), Param("@RMD_EMP_ID", empNo ?? string.Empty));
        }

        /// <summary>
        /// 删除员工关于某客户的提醒
        /// </summary>
        public int RemoveCustRemind(string empNo, string custKey)
        {
            // Unlike RemoveRemind, the employee is always part of the filter here.
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                "DELETE FROM SYS_REMIND WHERE RMD_CUSK_KEY = @RMD_CUSK_KEY AND RMD_EMP_ID = @RMD_EMP_ID",
                Param("@RMD_CUSK_KEY", custKey), Param("@RMD_EMP_ID", empNo));
        }
    

        /// <summary>
        /// 新增一条关于客户的提醒 (RMD_KEY 与 RMD_CUSK_KEY 为客户编号)
        /// </summary>
        public int AddCustRemind(string empNo, string custKey, int type)
        {
            string rmdNo = database.GetMaxID(" CAST(RMD_NO AS INT) ", "SYS_REMIND").ToString();
            // The single @RMD_KEY parameter fills both RMD_KEY and RMD_CUSK_KEY, which is how
            // RemoveCustRemind finds these rows by customer.
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                @"INSERT INTO SYS_REMIND (RMD_NO, RMD_TYPE, RMD_START_DT, RMD_TRUE_DT, RMD_EMP_ID, RMD_RECEIVED_FG, RMD_KEY, RMD_CUSK_KEY)
 VALUES (@RMD_NO, @RMD_TYPE, @NOW, @NOW, @RMD_EMP_ID, 0, @RMD_KEY, @RMD_KEY)",
                Param("@RMD_NO", rmdNo), Param("@RMD_TYPE", type), Param("@NOW", DateTime.Now), Param("@RMD_EMP_ID", empNo), Param("@RMD_KEY", custKey));
        }
    }
}
