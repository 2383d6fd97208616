using System;
using System.Data;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 系统设定数据访问类（SYS_INFO、SETREMID）
    /// </summary>
    public class CRMSettingsDA
    {
        public static SqlHelper database = SqlHelper.GetInstance();

        private const string SYS_INFO_SQL = "SELECT SYS_ID, SYS_VALUE FROM SYS_INFO";
        private const string REMIND_SQL = "SELECT COUNT(*) AS CNT FROM SETREMID WHERE SR_FG = 1";

        /// <summary>
        /// 所有系统参数（SYS_ID, SYS_VALUE）
        /// </summary>
        public DataTable GetSysInfo()
        {
            DataTable dt = new DataTable();
            database.LoadData(SYS_INFO_SQL, ref dt);
            return dt;
        }

        /// <summary>
        /// 启用的提醒设定数
        /// </summary>
        public int GetEnabledRemindCount()
        {
            DataTable dt = new DataTable();
            database.LoadData(REMIND_SQL, ref dt);
            return Convert.ToInt32(dt.Rows[0]["CNT"]);
        }
    }
}
