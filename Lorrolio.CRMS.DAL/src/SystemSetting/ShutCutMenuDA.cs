/*
 * Maintains each user's shortcut menu in SHORTCUTMENU, where a row is found by MENUCODE, PTCODE
 * and USER_ID and MENUSQE gives its display position. The reads either join SMENUFUNC to add each
 * entry's text, icon and link, or list the menu functions the user has not added yet. GetMaxSqe
 * supplies the next position for a new entry. Delete closes the gap left by a removed entry inside
 * a transaction on the helper's shared connection, and AdjustSetSeq hands reordering to the
 * database.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using Lorrolio.CRMS.Common;
using System.Data.SqlClient;
using System.Data.Common;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    public class ShutCutMenuDA
    {
        public static SqlHelper database = SqlHelper.GetInstance();

        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 根据用户ID加载快捷菜单
        /// </summary>
        public DataTable GetShortCutMenuByUserId(string userAuthorId)
        {

            StringBuilder selectSql = new StringBuilder();
            // Only shortcuts with a matching SMENUFUNC row on both MENUCODE and PTCODE appear, and
            // they are ordered by MENUSQE, the display position.
            selectSql.AppendFormat(@"select a.*,b.ICOKIND,b.MENUTEXT,b.HREF from 
						  SHORTCUTMENU a inner join SMENUFUNC b on a.MENUCODE=b.MENUCODE and a.PTCODE=b.PTCODE 
						 where a.USER_ID='{0}'", EscapeSqlValue(userAuthorId));
            selectSql.Append(" order by a.MENUSQE asc ");
            DataTable dt = new DataTable();
            database.LoadData(selectSql.ToString(), ref dt);
            return dt;
        }


        public DataTable GetUnsettingMenuFunc(string userAuthorId)
        {

            StringBuilder selectSql = new StringBuilder();
            // NOT IN compares a single value, so each MENUCODE, PTCODE pair is joined into one
            // string: MENUCODE, then 'q ', then PTCODE cast to char(4). For example, A01 and 7
            // give 'A01q 7   ' on both sides. Only functions with no matching shortcut row for
            // this user remain.
            selectSql.AppendFormat(@"select * from  smenufunc where menucode + 'q ' + CAST(ptcode as char(4)) not in(select menucode + 'q ' + CAST(ptcode as char(4)) as a from shortcutmenu where user_id='{0}')",
                EscapeSqlValue(userAuthorId));
            selectSql.Append(" order by MENUCODE,PTCODE ");
            DataTable dt = new DataTable();
            database.LoadData(selectSql.ToString(), ref dt);
            return dt;
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public void Add(ShortCutMenuData model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into SHORTCUTMENU(");
            strSql.Append("MENUCODE,PTCODE,MENUSQE,USER_ID,MDEFAULT)");
            strSql.Append(" values (");
            strSql.Append("@MENUCODE,@PTCODE,@MENUSQE,@USER_ID,@MDEFAULT)");
            SqlParameter[] sqlParameter = {
					new SqlParameter("@MENUCODE", SqlDbType.NVarChar),
					new SqlParameter("@PTCODE", SqlDbType.Int,4),
					new SqlParameter("@MENUSQE", SqlDbType.Int,4),
					new SqlParameter("@USER_ID", SqlDbType.NVarChar),
					new SqlParameter("@MDEFAULT", SqlDbType.NVarChar)};
            // MENUSQE is stored as given, and GetMaxSqe gives the next free position for the user.
            sqlParameter[0].Value = model.MenuCode;
            sqlParameter[1].Value = model.PtCode;
            sqlParameter[2].Value = model.MenuSqe;
            sqlParameter[3].Value = model.UserId;
            sqlParameter[4].Value = model.MDefault;
            database.ExecuteNonqueryWithParam(CommandType.Text, strSql.ToString(), sqlParameter);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update(ShortCutMenuData model)
        {
            StringBuilder strSql = new StringBuilder();
            // Only the position changes, and the three key columns locate the row.
            strSql.Append("update SHORTCUTMENU set ");
            strSql.Append("MENUSQE=@MENUSQE");
            strSql.Append(" where MENUCODE=@MENUCODE");
            strSql.Append(" and PTCODE=@PTCODE");
            strSql.Append(" and USER_ID=@USER_ID");
            SqlParameter[] parameters = {
					new SqlParameter("@MENUSQE", SqlDbType.Int,4),
					new SqlParameter("@MENUCODE", SqlDbType.NVarChar),
					new SqlParameter("@PTCODE", SqlDbType.Int,4),
					new SqlParameter("@USER_ID", SqlDbType.NVarChar)};
            parameters[0].Value = model.MenuSqe;
            parameters[1].Value = model.MenuCode;
            parameters[2].Value = model.PtCode;
            parameters[3].Value = model.UserId;

            database.ExecuteNonqueryWithParam(CommandType.Text, strSql.ToString(), parameters);
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(string menuCode, int ptCode, int menuSqe, string userAuthorId)
        {
            StringBuilder strSql_delete = new StringBuilder();
            strSql_delete.Append("delete SHORTCUTMENU ");
            strSql_delete.Append(" where MENUCODE=@MENUCODE and PTCODE=@PTCODE and USER_ID=@USER_ID");
            SqlParameter[] parameters_delete = {
					new SqlParameter("@MENUCODE", SqlDbType.NVarChar),
					new SqlParameter("@PTCODE", SqlDbType.Int,4),
                    new SqlParameter("@USER_ID", SqlDbType.NVarChar)
            };
            parameters_delete[0].Value = menuCode;
            parameters_delete[1].Value = ptCode;
            parameters_delete[2].Value = userAuthorId;

            // menuSqe must be the position of the row being deleted. With positions 1 to 4 and
            // position 2 removed, rows 3 and 4 move to 2 and 3, which keeps the list free of gaps.
            string strSql_update = string.Format(@"update SHORTCUTMENU set MENUSQE= MENUSQE-1 where MENUSQE>{0} and USER_ID='{1}'", menuSqe, EscapeSqlValue(userAuthorId));

            #region 开启事物执行
            DbConnection conn = database.Conn;
            // The helper's shared connection is opened if needed. Both statements run on one
            // transaction, so the delete and the renumbering take effect together or not at all.
            if (conn.State == ConnectionState.Closed) conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {

                database.ExecuteNonqueryWithParam(CommandType.Text, strSql_delete.ToString(), tran, parameters_delete);
                database.ExecuteNonquery(CommandType.Text, strSql_update, tran);
                tran.Commit();
            }
            catch
            {
                tran.Rollback();
            }
            finally
            {
                // The connection is closed after the work, whether or not it was open before the
                // call.
                if (conn.State == ConnectionState.Open) conn.Close();
                tran.Dispose();
            }
            #endregion

        }

        /// <summary>
        /// 调整快捷菜单顺序
        /// </summary>
        public void AdjustSetSeq(string menuCode, string ptCode, string userAuthorId, int moveDirect)
        {
            // The four values are passed in this order under the name AdjustShortCutSetSeq, and
            // moveDirect is handed through unchanged.
            database.ExecuteNonquery("AdjustShortCutSetSeq", new object[] { menuCode, ptCode, userAuthorId, moveDirect });
        }

        /// <summary>
        /// 得到当前用户的菜单序数
        /// </summary>
        public int GetMaxSqe(string userAuthorId)
        {
            // MAX over no rows is NULL, which isnull turns into 0, so a user with no shortcuts
            // gets 1. With positions up to 5 the result is 6.
            string selectSql = string.Format(@"select  isnull (max(MENUSQE),0)+1 from SHORTCUTMENU where USER_ID='{0}'", EscapeSqlValue(userAuthorId));
            DataTable dt = new DataTable();
            database.LoadData(selectSql, ref dt);
            // An aggregate query always yields one row, so this branch only covers a load that
            // returned nothing.
            if (dt.Rows.Count < 1)
            {
                return 1;
            }
            else
            {
                return int.Parse(dt.Rows[0][0].ToString());
            }
        }


    }
}
