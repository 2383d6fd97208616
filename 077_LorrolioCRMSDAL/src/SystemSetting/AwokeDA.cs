using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;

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
            string sql = @"SELECT R.RMD_TYPE, MAX(C.CDE_CODE_DESCR) AS RMD_TYPE_DESCR,
 N'Studio/CareAndWake/RemindMsgList.aspx?' AS RMD_LINK, COUNT(1) AS NUMBERS
 FROM SYS_REMIND R LEFT JOIN CODE_DESCR C ON C.CDE_INT_TYP_CD = N'RMD_TYPE_CD' AND C.CDE_CODE = CAST(R.RMD_TYPE AS nvarchar(50))
 WHERE R.RMD_EMP_ID = @RMD_EMP_ID AND R.RMD_RECEIVED_FG = 0 AND R.RMD_START_DT <= @NOW
 GROUP BY R.RMD_TYPE ORDER BY R.RMD_TYPE";
            SqlParameter[] pms = { new SqlParameter("@RMD_EMP_ID", SqlDbType.NVarChar, 20), new SqlParameter("@NOW", SqlDbType.DateTime) };
            pms[0].Value = (object)empNo ?? DBNull.Value;
            pms[1].Value = DateTime.Now;
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, pms);
            return dt;
        }
    }
}
