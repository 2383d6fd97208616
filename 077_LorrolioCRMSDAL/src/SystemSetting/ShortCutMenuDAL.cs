using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 数据访问类 USER_SHORTCUT_MENU (用户的快捷菜单)
    /// </summary>
    public class ShortCutMenuDAL
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 用户的快捷菜单 (MENU_ID, MENU_PARENT_ID, MENU_TEXT, MENU_URL)，按设定顺序
        /// </summary>
        public DataTable GetUserShortCutMenu(string userId)
        {
            string sql = @"SELECT M.MENU_ID, M.MENU_PARENT_ID, M.MENU_TEXT, M.MENU_URL FROM USER_SHORTCUT_MENU S
 INNER JOIN MENU M ON M.MENU_ID = S.USM_MENU_ID WHERE S.USM_USER_ID = @USER_ID AND M.MENU_VALID_FG = 1 ORDER BY S.USM_ORDER, M.MENU_ID";
            SqlParameter[] pms = { new SqlParameter("@USER_ID", SqlDbType.NVarChar, 20) };
            pms[0].Value = (object)userId ?? DBNull.Value;
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, pms);
            return dt;
        }
    }
}
