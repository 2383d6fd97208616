/*
 * Reads a user's menu rows from SQL Server through one shared SqlHelper, each method filling a
 * DataTable from a parameterized query. The older queries join USER_SMENU to SMENUFUNC on uc_prog
 * = review_prog and match the user id. GetTopMenu and GetSubMenu run the same rights query and
 * differ only in the clause they append: top rows have MENU_PARENT_ID 0, and sub rows have any
 * other parent. Only the first GetData catches errors.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL
{
    public class MenuNvaDA
    {
        /// <summary>
        /// Every method here uses this one static instance from SqlHelper.GetInstance.
        /// </summary>
        private static SqlHelper help = SqlHelper.GetInstance();

        /// <summary>
        /// 说明：得到这个user对应的主菜单及子菜单
        /// </summary>
        public static DataTable GetData(string userId)
        {
            try
            {
                // distinct leaves one row per menutitle and menukey pair, sorted by menukey.
                string sql = @"select distinct menutitle,menukey from dbo.USER_SMENU ,dbo.SMENUFUNC where uc_prog = review_prog and user_id = @USER_ID  order by menukey ";
                SqlParameter[] pms = new SqlParameter[]{
                        new SqlParameter("@USER_ID",SqlDbType.NVarChar)
                    };
                pms[0].Value = (object)userId ?? DBNull.Value;
                DataTable dt = null;
                help.LoadData(CommandType.Text, sql, out dt, pms);
                return dt;
            }
            catch
            {
                // Any failure is swallowed, so callers get null instead of an exception and must
                // check for it.
                return null;
            }

        }

        /// <summary>
        /// 说明：得到这个user对应的主菜单及子菜单
        /// </summary>
        public static DataTable GetData(decimal menuCode, string userId)
        {
            // Rows for the given user and for the shared 'common' id come back together, ordered
            // by menukey then ptcode so the entries of one menu stay grouped.
            string sql = @"select USER_SMENU.*,ptcode,menutext,menutitle,menukey,menucode,href 
                    from dbo.USER_SMENU ,dbo.SMENUFUNC 
                    where uc_prog = review_prog and user_id in(@USER_ID,'common')  
                    order by menukey,ptcode";
            SqlParameter[] pms = new SqlParameter[]{
                        new SqlParameter("@USER_ID",SqlDbType.NVarChar)
                    };
            pms[0].Value = (object)userId ?? DBNull.Value;
            DataTable dt = null;
            // Errors from LoadData are not caught here and reach the caller.
            help.LoadData(CommandType.Text, sql, out dt, pms);
            return dt;        
        }

        public static DataTable GetDataRefUserID(decimal menuCode, string userId)
        {
            // Both the menu code and the user id must match; the id parameter is declared with
            // length 20.
            string sql = @"SELECT * FROM SMENUFUNC WHERE MENUCODE=@MENUCODE AND USER_ID=@USER_ID ORDER BY PTCODE";
            SqlParameter[] pms = new SqlParameter[]{
                        new SqlParameter("@MENUCODE",SqlDbType.Decimal),
                        new SqlParameter("@USER_ID",SqlDbType.NVarChar,20)
                    };
            pms[0].Value = menuCode;
            pms[1].Value = userId;
            DataTable dt = null;
            help.LoadData(CommandType.Text, sql, out dt, pms);
            return dt;

        }
        /// <summary>
        /// 说明：得到这个user对应的子菜单
        /// </summary>
        public static DataTable GetSubMenuData(decimal menuCode, string userId)
        {
            // Returns exactly what GetData(menuCode, userId) returns.
            return GetData(menuCode, userId);
        }

            // A row shows to a group with all rights, with the row in USER_GROUP_MENU, or with a right on the program of the
            // row (MENU_PROG; a row without one shows to all) given to the group or to the user himself (his USER_CONTROL row,
            // UC_TYPE 0, with a term set), a top row when one of its rows shows.
            private const string MENU_BY_RIGHT = @"SELECT M.MENU_ID, M.MENU_PARENT_ID, M.MENU_TEXT, M.MENU_URL, M.MENU_ORDER
 FROM MENU M WHERE M.MENU_VALID_FG = 1 AND EXISTS (SELECT 1 FROM USERS U LEFT JOIN USER_GROUP G ON G.UG_ID = U.USER_GRP_ID
 WHERE U.USER_ID = @USER_ID AND (G.UG_ALL_RIGHT_FG = 1 OR EXISTS (SELECT 1 FROM USER_GROUP_MENU GM WHERE GM.UGM_UG_ID = G.UG_ID AND GM.UGM_MENU_ID = M.MENU_ID)
 OR EXISTS (SELECT 1 FROM MENU P WHERE P.MENU_VALID_FG = 1 AND P.MENU_PARENT_ID <> 0 AND (P.MENU_ID = M.MENU_ID OR P.MENU_PARENT_ID = M.MENU_ID)
 AND (P.MENU_PROG IS NULL OR EXISTS (SELECT 1 FROM USER_GROUP_RIGHT R WHERE R.UGR_UG_ID = G.UG_ID AND R.UGR_FUNCTION = P.MENU_PROG)
 OR EXISTS (SELECT 1 FROM USER_CONTROL C WHERE C.UC_USER_ID = U.USER_ID AND C.UC_TYPE = 0 AND C.UC_PROG = P.MENU_PROG AND C.UC_CNTL LIKE '%1%'))))) ";

        /// <summary>
        /// 说明：得到这个user有权限的顶层菜单 (MENU_ID, MENU_PARENT_ID, MENU_TEXT, MENU_URL)
        /// </summary>
        public static DataTable GetTopMenu(string userId)
        {
            SqlParameter[] pms = new SqlParameter[]{
                        new SqlParameter("@USER_ID",SqlDbType.NVarChar,20)
                    };
            pms[0].Value = (object)userId ?? DBNull.Value;
            DataTable dt = null;
            // The shared query ends inside its WHERE, so the appended AND narrows it to parent 0.
            // For example, top row 5 is kept when its valid child 7 (parent 5) has a granted
            // program, because the P subquery reaches children through P.MENU_PARENT_ID =
            // M.MENU_ID. USER_GROUP is left-joined, so a user with no group still reaches rows
            // through the USER_CONTROL and program-less paths.
            help.LoadData(CommandType.Text, MENU_BY_RIGHT + " AND M.MENU_PARENT_ID = 0 ORDER BY M.MENU_ORDER, M.MENU_ID", ref dt, pms);
            return dt;
        }

        /// <summary>
        /// 说明：得到这个user有权限的子菜单 (MENU_ID, MENU_PARENT_ID, MENU_TEXT, MENU_URL)
        /// </summary>
        public static DataTable GetSubMenu(string userId)
        {
            SqlParameter[] pms = new SqlParameter[]{
                        new SqlParameter("@USER_ID",SqlDbType.NVarChar,20)
                    };
            pms[0].Value = (object)userId ?? DBNull.Value;
            DataTable dt = null;
            // Sorting by MENU_PARENT_ID first keeps each parent's children together in MENU_ORDER,
            // then MENU_ID order, so they line up with GetTopMenu rows by parent id.
            help.LoadData(CommandType.Text, MENU_BY_RIGHT + " AND M.MENU_PARENT_ID <> 0 ORDER BY M.MENU_PARENT_ID, M.MENU_ORDER, M.MENU_ID", ref dt, pms);
            return dt;
        }

    }
}
