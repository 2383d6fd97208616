/*
 * Manages each user's shortcut menu in USER_SHORTCUT_MENU. One query lists the valid menus a user
 * has pinned, in their saved order. Another lists the child menus the user is allowed to open but
 * has not pinned. Together these split a user's usable menus into pinned items and candidates. Add
 * pins a menu at the end of the list and Remove unpins it. The user ID is always sent as a
 * parameter, with null becoming DBNull.
 */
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
            // The INNER JOIN and MENU_VALID_FG = 1 hide pinned rows whose menu is missing or
            // invalid, though those rows stay in the table. Equal USM_ORDER values are ordered by
            // MENU_ID.
            string sql = @"SELECT M.MENU_ID, M.MENU_PARENT_ID, M.MENU_TEXT, M.MENU_URL FROM USER_SHORTCUT_MENU S
 INNER JOIN MENU M ON M.MENU_ID = S.USM_MENU_ID WHERE S.USM_USER_ID = @USER_ID AND M.MENU_VALID_FG = 1 ORDER BY S.USM_ORDER, M.MENU_ID";
            SqlParameter[] pms = { new SqlParameter("@USER_ID", SqlDbType.NVarChar, 20) };
            pms[0].Value = (object)userId ?? DBNull.Value;
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, pms);
            return dt;
        }
        /// <summary>
        /// 用户有权限 (全部权限、USER_GROUP_MENU 或其程序 MENU_PROG 的组权限或本人权限 USER_CONTROL，无程序的人人可见) 但未设为快捷菜单的子菜单
        /// </summary>
        public DataTable GetUserUnShowMenu(string userId)
        {
            // A child menu (MENU_PARENT_ID not 0) is offered if it is not yet pinned and one of
            // these holds: the user's group has all rights, the group is granted the menu, the
            // menu has no MENU_PROG, the group holds a right on that program, or the user has a
            // type-0 USER_CONTROL row for it whose UC_CNTL contains a 1. With the LEFT JOIN, a
            // user with no group can still pass through the last three tests, because a NULL G
            // fails the group checks. An unknown user ID fails the outer EXISTS and gets no rows.
            string sql = @"SELECT M.MENU_ID, M.MENU_PARENT_ID, M.MENU_TEXT, M.MENU_URL FROM MENU M
 WHERE M.MENU_VALID_FG = 1 AND M.MENU_PARENT_ID <> 0
 AND NOT EXISTS (SELECT 1 FROM USER_SHORTCUT_MENU S WHERE S.USM_USER_ID = @USER_ID AND S.USM_MENU_ID = M.MENU_ID)
 AND EXISTS (SELECT 1 FROM USERS U LEFT JOIN USER_GROUP G ON G.UG_ID = U.USER_GRP_ID WHERE U.USER_ID = @USER_ID
 AND (G.UG_ALL_RIGHT_FG = 1 OR EXISTS (SELECT 1 FROM USER_GROUP_MENU GM WHERE GM.UGM_UG_ID = G.UG_ID AND GM.UGM_MENU_ID = M.MENU_ID)
 OR M.MENU_PROG IS NULL OR EXISTS (SELECT 1 FROM USER_GROUP_RIGHT R WHERE R.UGR_UG_ID = G.UG_ID AND R.UGR_FUNCTION = M.MENU_PROG)
 OR EXISTS (SELECT 1 FROM USER_CONTROL C WHERE C.UC_USER_ID = U.USER_ID AND C.UC_TYPE = 0 AND C.UC_PROG = M.MENU_PROG AND C.UC_CNTL LIKE '%1%')))
 ORDER BY M.MENU_PARENT_ID, M.MENU_ORDER, M.MENU_ID";
            SqlParameter[] pms = { new SqlParameter("@USER_ID", SqlDbType.NVarChar, 20) };
            pms[0].Value = (object)userId ?? DBNull.Value;
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, pms);
            return dt;
        }

        /// <summary>
        /// 加入快捷菜单 (排在最后)
        /// </summary>
        public void Add(int menuId, string userId)
        {
            // The new position is the user's highest USM_ORDER plus 1, or 1 when nothing is
            // pinned. For example, existing orders 1, 2 and 5 give 6.
            database.ExecuteNonqueryWithParam(CommandType.Text,
                @"INSERT INTO USER_SHORTCUT_MENU (USM_USER_ID, USM_MENU_ID, USM_ORDER)
 SELECT @USER_ID, @MENU_ID, ISNULL(MAX(USM_ORDER), 0) + 1 FROM USER_SHORTCUT_MENU WHERE USM_USER_ID = @USER_ID",
                new SqlParameter("@USER_ID", (object)userId ?? DBNull.Value), new SqlParameter("@MENU_ID", menuId));
        }

        /// <summary>
        /// 从快捷菜单移除
        /// </summary>
        public void Remove(int menuId, string userId)
        {
            // Deletes every row for that user and menu. Gaps left in USM_ORDER do no harm, because
            // reads only sort by it.
            database.ExecuteNonqueryWithParam(CommandType.Text,
                "DELETE FROM USER_SHORTCUT_MENU WHERE USM_USER_ID = @USER_ID AND USM_MENU_ID = @MENU_ID",
                new SqlParameter("@USER_ID", (object)userId ?? DBNull.Value), new SqlParameter("@MENU_ID", menuId));
        }
    }
}
