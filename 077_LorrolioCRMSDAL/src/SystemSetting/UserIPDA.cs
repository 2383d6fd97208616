using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 数据访问类 USER_IP (用户允许登录的IP)
    /// </summary>
    public class UserIPDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 取用户的登录IP设置
        /// </summary>
        public DataTable Get(string userId)
        {
            SqlParameter[] pms = { new SqlParameter("@IP_USER_ID", SqlDbType.NVarChar, 20) };
            pms[0].Value = (object)userId ?? DBNull.Value;
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT * FROM USER_IP WHERE IP_USER_ID = @IP_USER_ID ORDER BY IP_ID", ref dt, pms);
            return dt;
        }
    }
}
