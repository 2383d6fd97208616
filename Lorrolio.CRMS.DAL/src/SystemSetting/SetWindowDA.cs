/*
 * Reads and edits the SETWINDOW column definitions of each program's lists and the per-user column
 * choices kept in USER_SETWINDOW. A user with no USER_SETWINDOW row for a program sees that
 * program's visible fields. The first change through AddUserSet, DeleteUserSet or AdjustUserSetSeq
 * calls EnsureUserSet, which copies those fields into the user's rows before the change is
 * applied. Lists returned for display go through ReadNames, which swaps stored field names for the
 * current language's text.
 */
using System;
using System.Text;
using Lorrolio.CRMS.Common ;
using System.Data;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    public class SetWindowDA
    {
        /// <summary>
        /// Public and static, so every SetWindowDA and any outside code share this one helper.
        /// </summary>
        public static SqlHelper database = SqlHelper.GetInstance();
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string swProg, int swID)
        {
            StringBuilder strSql = new StringBuilder();
            // swID is an int and goes into the text unquoted; only swProg needs its quotes
            // doubled.
            strSql.AppendFormat("select count(1) from SETWINDOW where SW_PROG='{0}' AND SW_ID = {1} ", EscapeQuote(swProg), swID);
            return database.Exists(strSql.ToString());   ;
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update(SetwindowData model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update SETWINDOW set ");
            strSql.Append("SW_SEQ = " + model.SwSeq + ",");
            // Any SwShowFg other than 1 is stored as 0.
            string visibleFg = (model.SwShowFg == 1) ? "1" : "0";
            strSql.Append("SW_SHOW_FG = " + visibleFg + ",");
            // A width of -1 is written as NULL.
            if (model.SwWidth == -1)
            {
                strSql.AppendFormat(" SW_WIDTH=NULL ,");
            }
            else
            {
                strSql.Append("SW_WIDTH = " + model.SwWidth + ",");
            }
            strSql.AppendFormat(" SW_SHOW_NAME = '{0}' ", EscapeQuote(model.SwShowName) );

            strSql.AppendFormat(" where SW_PROG='{0}' AND  SW_ID = {1} ", EscapeQuote(model.SwProg), model.SwId);
            database.ExecuteNonquery(strSql.ToString());
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public SetwindowData GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select [SW_PROG],[SW_ID],[SW_SEQ],[SW_FIELD],[SW_NAME],[SW_SHOW_FG],[SW_WIDTH],[SW_TABLE],[SW_DEFAULT],[SW_SHOW_NAME] ");
            strSql.Append(" FROM SETWINDOW ");
            // strWhere is appended as raw SQL after the where keyword. A blank string returns
            // every row, and null would throw at Trim.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.AppendFormat(" ORDER BY SW_PROG,SW_SEQ ");
            SetwindowData ds = new SetwindowData();
            // The rows fill the table named SETWINDOW inside the typed SetwindowData.
            database.LoadData(strSql.ToString(), ds, "SETWINDOW");
            return ds;
        }

        public DataSet GeSWProgList()
        {
            // The inner join with USER_CONTL_DEFINE leaves out programs without an entry there and
            // supplies UC_PROG_NM as the display name.
            StringBuilder strSql = new StringBuilder(@" SELECT DISTINCT SW_PROG ,UC_PROG_NM 
                            FROM SETWINDOW A INNER JOIN USER_CONTL_DEFINE B ON A.SW_PROG = B.UC_PROG ORDER BY SW_PROG");
            
            DataSet ds = new DataSet();
            database.LoadData(strSql.ToString(), ds, "ProgList");
            return ds;
        }
        /// <summary>
        /// 调整字段顺序（上移下移)
        /// </summary>
        public void AdjustSetSeq(string progID, string swID,OrderDirection direction)
        {
            int intDirection = (int)direction;
            // The stored procedure AdjustWindowSetSeq receives the program, the field id and the
            // integer value of the direction.
            database.ExecuteNonquery("AdjustWindowSetSeq", progID, swID, intDirection);
        }
        /// <summary>
        /// 改变显示状态
        /// </summary>
        public void ChangeVisible(string progID, string swID, bool visible)
        {
            int visibleValue = visible ? 1 : 0;
            // visible is sent as 1 or 0 to the ChangeWindowSetVisible stored procedure.
            database.ExecuteNonquery("ChangeWindowSetVisible", progID, swID, visibleValue);
        }

        /// <summary>
        /// 用户的列表所显示的字段：用户自己设过的 (USER_SETWINDOW，依 USW_SEQ)，没设过时为程序的 SW_SHOW_FG = 1 字段 (依 SW_SEQ)；
        /// 表头 SW_NAME，数据列 SW_FIELD_SHOW，格式 SW_FIELD_FORMAT，对齐 SW_FIELD_HALIGN，排序表达式 SW_FIELD_SORT
        /// </summary>
        public DataTable GetUserSetWindowList(string swProg, string userId)
        {
            DataTable dt = new DataTable();
            // NOT EXISTS applies the program defaults only while the user has no row for this
            // program; once one exists, only the user's rows show. Example: a user who keeps
            // fields 3 and 7 sees only those two, even if others have SW_SHOW_FG 1. A null userId
            // is sent as DBNull, which matches no row, so the defaults show.
            database.LoadData(CommandType.Text, @"SELECT S.SW_PROG, S.SW_ID, ISNULL(U.USW_SEQ, S.SW_SEQ) AS SW_SEQ, S.SW_NAME, S.SW_DEFAULT, S.SW_FIELD_SHOW, S.SW_FIELD_FORMAT, S.SW_FIELD_HALIGN, S.SW_FIELD_SORT
 FROM SETWINDOW S LEFT JOIN USER_SETWINDOW U ON U.USW_PROG = S.SW_PROG AND U.USW_ID = S.SW_ID AND U.USW_USER_ID = @USER_ID
 WHERE S.SW_PROG = @SW_PROG AND (U.USW_ID IS NOT NULL OR (S.SW_SHOW_FG = 1 AND NOT EXISTS (SELECT 1 FROM USER_SETWINDOW X WHERE X.USW_USER_ID = @USER_ID AND X.USW_PROG = @SW_PROG)))
 ORDER BY ISNULL(U.USW_SEQ, S.SW_SEQ), S.SW_ID", ref dt, SqlHelperExtensions.Param("@SW_PROG", swProg), SqlHelperExtensions.Param("@USER_ID", (object)userId ?? DBNull.Value));
            return ReadNames(dt);
        }

        /// <summary>
        /// 程序中用户的列表没有显示的字段
        /// </summary>
        public DataTable GetSetWindowList(string swProg, string userId)
        {
            // The user's shown fields are found through GetUserSetWindowList and then removed by
            // SW_ID from the program's full field list.
            DataTable shown = GetUserSetWindowList(swProg, userId);
            DataTable dt = new DataTable();
            database.LoadData(CommandType.Text, "SELECT SW_PROG, SW_ID, SW_SEQ, SW_NAME, SW_DEFAULT FROM SETWINDOW WHERE SW_PROG = @SW_PROG ORDER BY SW_SEQ, SW_ID", ref dt, SqlHelperExtensions.Param("@SW_PROG", swProg));
            foreach (DataRow row in shown.Rows)
            {
                // Select returns an array, so removing rows from dt inside this loop does not
                // disturb it.
                foreach (DataRow field in dt.Select("SW_ID = " + Convert.ToInt32(row["SW_ID"])))
                {
                    dt.Rows.Remove(field);
                }
            }
            return ReadNames(dt);
        }

        /// <summary>
        /// 用户第一次设定程序的字段时，先把程序显示的字段记为用户的设定
        /// </summary>
        private void EnsureUserSet(string userId, string swProg)
        {
            // Without this copy, adding one field for a user with no rows would make that field
            // the user's only column, because GetUserSetWindowList drops the defaults once any row
            // exists. Fields without SW_SEQ take their SW_ID as order.
            database.ExecuteNonqueryWithParam(CommandType.Text, @"IF NOT EXISTS (SELECT 1 FROM USER_SETWINDOW WHERE USW_USER_ID = @USER_ID AND USW_PROG = @SW_PROG)
 INSERT INTO USER_SETWINDOW (USW_USER_ID, USW_PROG, USW_ID, USW_SEQ) SELECT @USER_ID, SW_PROG, SW_ID, ISNULL(SW_SEQ, SW_ID) FROM SETWINDOW WHERE SW_PROG = @SW_PROG AND SW_SHOW_FG = 1",
                SqlHelperExtensions.Param("@USER_ID", userId), SqlHelperExtensions.Param("@SW_PROG", swProg));
        }

        /// <summary>
        /// 把字段加到用户的列表最后
        /// </summary>
        public void AddUserSet(string userId, string swProg, string swID)
        {
            EnsureUserSet(userId, swProg);
            // A field already present is not inserted twice. Otherwise it gets the highest USW_SEQ
            // plus one, so orders 1, 2, 5 give 6, and an empty list gives 1. swID must be numeric,
            // or Convert.ToInt32 throws.
            database.ExecuteNonqueryWithParam(CommandType.Text, @"IF NOT EXISTS (SELECT 1 FROM USER_SETWINDOW WHERE USW_USER_ID = @USER_ID AND USW_PROG = @SW_PROG AND USW_ID = @SW_ID)
 INSERT INTO USER_SETWINDOW (USW_USER_ID, USW_PROG, USW_ID, USW_SEQ) SELECT @USER_ID, @SW_PROG, @SW_ID, ISNULL(MAX(USW_SEQ), 0) + 1 FROM USER_SETWINDOW WHERE USW_USER_ID = @USER_ID AND USW_PROG = @SW_PROG",
                SqlHelperExtensions.Param("@USER_ID", userId), SqlHelperExtensions.Param("@SW_PROG", swProg), SqlHelperExtensions.Param("@SW_ID", Convert.ToInt32(swID)));
        }

        /// <summary>
        /// 从用户的列表去掉字段
        /// </summary>
        public void DeleteUserSet(string userId, string swProg, string swID)
        {
            EnsureUserSet(userId, swProg);
            // EnsureUserSet runs first, so removing one default field keeps the other defaults in
            // the user's list.
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM USER_SETWINDOW WHERE USW_USER_ID = @USER_ID AND USW_PROG = @SW_PROG AND USW_ID = @SW_ID",
                SqlHelperExtensions.Param("@USER_ID", userId), SqlHelperExtensions.Param("@SW_PROG", swProg), SqlHelperExtensions.Param("@SW_ID", Convert.ToInt32(swID)));
        }

        /// <summary>
        /// 字段与用户列表中的上一个 (UP) 或下一个 (DOWN) 字段交换顺序；已在最前或最后时返回 false
        /// </summary>
        public bool AdjustUserSetSeq(string userId, string swProg, string swID, OrderDirection direction)
        {
            EnsureUserSet(userId, swProg);
            // The order is read after EnsureUserSet, so the positions come from the user's own
            // rows.
            DataTable list = GetUserSetWindowList(swProg, userId);
            for (int i = 0; i < list.Rows.Count; i++)
            {
                if (Convert.ToInt32(list.Rows[i]["SW_ID"]) != Convert.ToInt32(swID))
                {
                    continue;
                }
                // UP pairs the field with the row before it and DOWN with the row after. The first
                // row moving up or the last moving down returns false.
                int other = direction == OrderDirection.UP ? i - 1 : i + 1;
                if (other < 0 || other >= list.Rows.Count)
                {
                    return false;
                }
                // 依现在的位置重编顺序后交换两者
                for (int j = 0; j < list.Rows.Count; j++)
                {
                    // Each row is set to its position plus one, except the two swapped rows.
                    // Example: ids 4, 9, 2 with 9 moving UP (i 1, other 0) get 2, 1, 3, giving the
                    // order 9, 4, 2; gaps in the old USW_SEQ values disappear.
                    int seq = j == i ? other + 1 : (j == other ? i + 1 : j + 1);
                    database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE USER_SETWINDOW SET USW_SEQ = @SEQ WHERE USW_USER_ID = @USER_ID AND USW_PROG = @SW_PROG AND USW_ID = @SW_ID",
                        SqlHelperExtensions.Param("@SEQ", seq), SqlHelperExtensions.Param("@USER_ID", userId), SqlHelperExtensions.Param("@SW_PROG", swProg), SqlHelperExtensions.Param("@SW_ID", list.Rows[j]["SW_ID"]));
                }
                return true;
            }
            // Reached only when swID is not in the user's list.
            return false;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeQuote(string value)
        {
            // Doubling quotes keeps the value inside the SQL string literal that surrounds it.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 程序 swProg 的全部字段 (导出时选择)，依 SW_SEQ 排序
        /// </summary>
        public DataTable GetAllList(string swProg)
        {
            DataTable dt = null;
            // dt is filled through the ref argument and then given display names.
            database.LoadData(CommandType.Text, "SELECT SW_PROG, SW_ID, SW_SEQ, SW_FIELD, SW_NAME, SW_FIELD_FORMAT FROM SETWINDOW WHERE SW_PROG = @SW_PROG ORDER BY SW_SEQ, SW_ID", ref dt, SqlHelperExtensions.Param("@SW_PROG", swProg));
            return ReadNames(dt);
        }

        /// <summary>
        /// 字段名 SW_NAME 取语言KEY SETWINDOW_SW_NAME_程序_序号 在目前语言的字串；存的名称不是该KEY的简体字串 (改过的或没有KEY的) 时照存的显示
        /// </summary>
        internal static DataTable ReadNames(DataTable dt)
        {
            foreach (DataRow row in dt.Rows)
            {
                // The key is built from program and field id: program P1, field 3 gives
                // SETWINDOW_SW_NAME_P1_3. The table must carry SW_PROG, SW_ID and SW_NAME.
                string key = "SETWINDOW_SW_NAME_" + row["SW_PROG"] + "_" + row["SW_ID"];
                if (row["SW_NAME"].ToString() == MutiLanguageHelper.GetMutillanguage(key, MutiLanguageHelper.DEFAULT_LAN_ID))
                {
                    // The row is changed in place, and the same table is returned to the caller.
                    row["SW_NAME"] = MutiLanguageHelper.GetMutillanguage(key);
                }
            }
            return dt;
        }
    }
}
