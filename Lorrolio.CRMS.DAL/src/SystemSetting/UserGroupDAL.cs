/*
 * Reads and writes user groups, their members and their rights for the permission screens. Rights
 * travel as one TermCount-character string per program, where character n is '1' when operation n
 * is granted. GroupCntl builds that string from UG_ALL_RIGHT_FG and the (program, operate) rows of
 * USER_GROUP_RIGHT. UserCntl prefers the user's own USER_CONTROL row and falls back to the group's
 * string. GetAuth runs either builder over every program of USER_CONTROL_DEFINE, and SaveGroupAuth
 * and SaveUserAuth write the strings back in those two storage forms.
 */
using System;
using System.Data;
using Lorrolio.CRMS.Common;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 数据访问类 USER_GROUP (用户组)
    /// </summary>
    public class UserGroupDAL
    {
        /// <summary>
        /// Static, so every instance of this class shares the one helper obtained when the class is
        /// first used.
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 全部用户组 (UG_ID, UG_GROUP_NAME)
        /// </summary>
        public DataTable GetGroupList()
        {
            DataTable dt = null;
            database.LoadData("SELECT UG_ID, UG_GROUP_NAME FROM USER_GROUP ORDER BY UG_ID", ref dt);
            return dt;
        }

        /// <summary>
        /// 除 groupId 外，名称为 groupName 的用户组笔数
        /// </summary>
        public int CountGroupName(int groupId, string groupName)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT COUNT(1) FROM USER_GROUP WHERE UG_GROUP_NAME = @UG_GROUP_NAME AND UG_ID <> @UG_ID",
                ref dt, Param("@UG_GROUP_NAME", groupName), Param("@UG_ID", groupId));
            // COUNT(1) always yields exactly one row, so Rows[0][0] exists. A groupId that matches
            // no group, such as one not yet created, makes this count every group with that name.
            return Convert.ToInt32(dt.Rows[0][0]);
        }

        /// <summary>
        /// 用户组下的用户(未删除)笔数
        /// </summary>
        public int CountUsers(int groupId)
        {
            DataTable dt = null;
            // Users flagged deleted (USER_DEL_FG not 0) are not counted.
            database.LoadData(CommandType.Text, "SELECT COUNT(1) FROM USERS WHERE USER_GRP_ID = @USER_GRP_ID AND USER_DEL_FG = 0",
                ref dt, Param("@USER_GRP_ID", groupId));
            return Convert.ToInt32(dt.Rows[0][0]);
        }

        /// <summary>
        /// 权限字串的位数：web/App_Data/permissionTerm.xml 的 Term 个数 (第 n 位为操作 n)
        /// </summary>
        private const int TermCount = 8;

        /// <summary>
        /// 用户组是否存在
        /// </summary>
        public bool ExistGroup(int groupId)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT COUNT(1) FROM USER_GROUP WHERE UG_ID = @UG_ID", ref dt, Param("@UG_ID", groupId));
            return Convert.ToInt32(dt.Rows[0][0]) > 0;
        }

        /// <summary>
        /// 用户组名称
        /// </summary>
        public string GetGroupName(int groupId)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT UG_GROUP_NAME FROM USER_GROUP WHERE UG_ID = @UG_ID", ref dt, Param("@UG_ID", groupId));
            // An unknown id gives an empty string instead of an exception, because the query then
            // returns no rows.
            return dt.Rows.Count == 0 ? string.Empty : dt.Rows[0][0].ToString();
        }

        /// <summary>
        /// 删除用户组及其功能、菜单权限
        /// </summary>
        public bool Delete(int groupId)
        {
            // The rights and menu rows go first and the group row last, and each statement runs on
            // its own. The result reports only the last delete: true means the group row existed.
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM USER_GROUP_RIGHT WHERE UGR_UG_ID = @UG_ID", Param("@UG_ID", groupId));
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM USER_GROUP_MENU WHERE UGM_UG_ID = @UG_ID", Param("@UG_ID", groupId));
            return database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM USER_GROUP WHERE UG_ID = @UG_ID", Param("@UG_ID", groupId)) > 0;
        }

        /// <summary>
        /// 新增用户组，返回其 UG_ID
        /// </summary>
        public int AddGroup(string groupName)
        {
            DataTable dt = null;
            // The INSERT and the SELECT run as one batch, and SCOPE_IDENTITY returns the identity
            // that INSERT produced in this scope. So the single returned cell is the new UG_ID,
            // and the new group starts with UG_ALL_RIGHT_FG 0.
            database.LoadData(CommandType.Text, "INSERT INTO USER_GROUP (UG_GROUP_NAME, UG_ALL_RIGHT_FG) VALUES (@UG_GROUP_NAME, 0); SELECT CAST(SCOPE_IDENTITY() AS int)",
                ref dt, Param("@UG_GROUP_NAME", groupName));
            return Convert.ToInt32(dt.Rows[0][0]);
        }

        /// <summary>
        /// 修改用户组名称
        /// </summary>
        public void UpdateGroupName(int groupId, string groupName)
        {
            database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE USER_GROUP SET UG_GROUP_NAME = @UG_GROUP_NAME WHERE UG_ID = @UG_ID",
                Param("@UG_GROUP_NAME", groupName), Param("@UG_ID", groupId));
        }

        /// <summary>
        /// 用户组的用户 (USER_ID, EMP_NAME)
        /// </summary>
        public DataTable GetUserListByID(int groupId)
        {
            DataTable dt = null;
            // The inner join drops users whose USER_EMP_KEY has no EMPLOYEE row.
            database.LoadData(CommandType.Text, "SELECT U.USER_ID, E.EMP_NAME FROM USERS U INNER JOIN EMPLOYEE E ON E.EMP_EMP_NO = U.USER_EMP_KEY WHERE U.USER_GRP_ID = @USER_GRP_ID AND U.USER_DEL_FG = 0 ORDER BY U.USER_ID",
                ref dt, Param("@USER_GRP_ID", groupId));
            return dt;
        }

        /// <summary>
        /// 参与权限设定的程序的分类 (UCD_PROG_CLASS, UCD_PROG_CLASSNM)
        /// </summary>
        public DataTable GetClassList()
        {
            DataTable dt = null;
            // DISTINCT works on the id and name pair, so a class id stored with two different
            // names gives two rows.
            database.LoadData("SELECT DISTINCT UC_PROG_CLASS AS UCD_PROG_CLASS, UC_PROG_CLASSNM AS UCD_PROG_CLASSNM FROM USER_CONTL_DEFINE WHERE UC_PROG_FG = 0 ORDER BY UC_PROG_CLASS", ref dt);
            return dt;
        }

        /// <summary>
        /// 程序的权限表 (UC_PROG_CLASS, UC_PROG, UC_PROG_NM, UC_CNTL, UCD_PROG_SEQ)：classId 为 0 时全部分类；
        /// 每个程序的权限字串由 cntl(程序) 给出
        /// </summary>
        private DataTable GetAuth(int classId, Func<string, string> cntl)
        {
            DataTable progs = null;
            database.LoadData(CommandType.Text, "SELECT UC_PROG_CLASS, UC_PROG, UC_PROG_NM FROM USER_CONTL_DEFINE WHERE UC_PROG_FG = 0 AND (@CLASS = 0 OR UC_PROG_CLASS = @CLASS) ORDER BY UC_PROG",
                ref progs, Param("@CLASS", classId));
            // The columns are added in a fixed order because Rows.Add below passes its values by
            // position.
            DataTable dt = new DataTable("USER_CONTROL");
            dt.Columns.Add("UC_PROG_CLASS", typeof(int));
            dt.Columns.Add("UC_PROG", typeof(string));
            dt.Columns.Add("UC_PROG_NM", typeof(string));
            dt.Columns.Add("UC_CNTL", typeof(string));
            dt.Columns.Add("UCD_PROG_SEQ", typeof(int));
            // cntl runs once per program, but GroupCntl and UserCntl have already read their
            // tables when the delegate was made, so this loop issues no query per row.
            foreach (DataRow dr in progs.Rows)
            {
                // The trimmed code is what cntl receives, and also what Method.FixToInt converts
                // for UCD_PROG_SEQ.
                string prog = dr["UC_PROG"].ToString().Trim();
                dt.Rows.Add(Convert.ToInt32(dr["UC_PROG_CLASS"]), prog, dr["UC_PROG_NM"].ToString(), cntl(prog), Method.FixToInt(prog));
            }
            return dt;
        }

        /// <summary>
        /// 用户组的权限字串：全部权限的组全为 1，否则 USER_GROUP_RIGHT 中有 (程序, 操作 n) 的第 n 位为 1
        /// </summary>
        private Func<string, string> GroupCntl(int groupId)
        {
            DataTable g = null;
            database.LoadData(CommandType.Text, "SELECT UG_ALL_RIGHT_FG FROM USER_GROUP WHERE UG_ID = @UG_ID", ref g, Param("@UG_ID", groupId));
            // A missing group gives no row, so all stays false and only its rights rows can set
            // characters.
            bool all = g.Rows.Count > 0 && Convert.ToBoolean(g.Rows[0][0]);
            DataTable rights = null;
            // Every rights row of the group is read once here; the returned delegate filters this
            // table in memory for each program.
            database.LoadData(CommandType.Text, "SELECT UGR_FUNCTION, UGR_OPERATE FROM USER_GROUP_RIGHT WHERE UGR_UG_ID = @UG_ID", ref rights, Param("@UG_ID", groupId));
            return prog =>
            {
                // An all-rights group starts at 11111111 and stays that way. Otherwise the string
                // starts at 00000000, and a row with operate 3 turns it into 00100000.
                char[] bits = new string(all ? '1' : '0', TermCount).ToCharArray();
                // Quotes are doubled because the program code is placed inside a DataTable filter
                // expression.
                foreach (DataRow r in rights.Select("UGR_FUNCTION = '" + prog.Replace("'", "''") + "'"))
                {
                    int op = Method.FixToInt(r["UGR_OPERATE"]);
                    // Operate values outside 1..TermCount are skipped, so they never index past
                    // the array.
                    if (op >= 1 && op <= TermCount) bits[op - 1] = '1';
                }
                return new string(bits);
            };
        }

        /// <summary>
        /// 用户的权限字串：USER_CONTROL 中本人 (UC_TYPE 0) 的行，没有时为其用户组的
        /// </summary>
        private Func<string, string> UserCntl(string userId)
        {
            DataTable u = null;
            database.LoadData(CommandType.Text, "SELECT USER_GRP_ID FROM USERS WHERE USER_ID = @USER_ID", ref u, Param("@USER_ID", userId));
            // A user with no USERS row falls back to whatever GroupCntl builds for group id 0.
            Func<string, string> group = GroupCntl(u.Rows.Count == 0 ? 0 : Method.FixToInt(u.Rows[0][0]));
            DataTable own = null;
            // Only personal rows (UC_TYPE 0) are read.
            database.LoadData(CommandType.Text, "SELECT UC_PROG, UC_CNTL FROM USER_CONTROL WHERE UC_USER_ID = @USER_ID AND UC_TYPE = 0", ref own, Param("@USER_ID", userId));
            return prog =>
            {
                DataRow[] rows = own.Select("UC_PROG = '" + prog.Replace("'", "''") + "'");
                // Only the first matching row counts, and it replaces the group's string even when
                // it grants less. A shorter stored string is padded with '0', so "101" becomes
                // 10100000; a longer one is returned as stored.
                return rows.Length > 0 ? rows[0]["UC_CNTL"].ToString().Trim().PadRight(TermCount, '0') : group(prog);
            };
        }

        /// <summary>
        /// Gives every program an all-zero string (00000000) without reading any rights.
        /// </summary>
        public DataTable GetDefaultAuth(int classId)
        {
            return GetAuth(classId, prog => new string('0', TermCount));
        }

        /// <summary>
        /// Shows what a group grants, with all-rights groups fully set.
        /// </summary>
        public DataTable GetGroupAuth(int classId, int groupId)
        {
            return GetAuth(classId, GroupCntl(groupId));
        }

        /// <summary>
        /// Shows what a user's effective string is: their personal row if one exists, otherwise
        /// their group's string.
        /// </summary>
        public DataTable GetUserAuth(int classId, string userId)
        {
            return GetAuth(classId, UserCntl(userId));
        }

        /// <summary>
        /// 保存用户组的权限：programs 与 cntls 一一对应，每个程序先删后写 USER_GROUP_RIGHT (权限字串第 n 位为 1 即操作 n)
        /// </summary>
        public void SaveGroupAuth(int groupId, string[] programs, string[] cntls)
        {
            // cntls needs at least as many entries as programs; entry i belongs to programs[i].
            for (int i = 0; i < programs.Length; i++)
            {
                // Deleting first makes each save a replacement, so a cleared '1' disappears.
                // Programs not listed keep their rows.
                database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM USER_GROUP_RIGHT WHERE UGR_UG_ID = @UG_ID AND UGR_FUNCTION = @FUNCTION",
                    Param("@UG_ID", groupId), Param("@FUNCTION", programs[i]));
                // Example: 01010000 inserts operates "2" and "4". A '1' beyond TermCount is also
                // stored, but GroupCntl ignores it on read.
                for (int n = 0; n < cntls[i].Length; n++)
                {
                    if (cntls[i][n] == '1')
                    {
                        database.ExecuteNonqueryWithParam(CommandType.Text, "INSERT INTO USER_GROUP_RIGHT (UGR_UG_ID, UGR_FUNCTION, UGR_OPERATE) VALUES (@UG_ID, @FUNCTION, @OPERATE)",
                            Param("@UG_ID", groupId), Param("@FUNCTION", programs[i]), Param("@OPERATE", (n + 1).ToString()));
                    }
                }
            }
        }

        /// <summary>
        /// 保存用户本人的权限：USER_CONTROL (UC_TYPE 0) 每个程序先删后写
        /// </summary>
        public void SaveUserAuth(string userId, string[] programs, string[] cntls)
        {
            for (int i = 0; i < programs.Length; i++)
            {
                // The string is stored as given, and UserCntl pads it on read. Even an all-zero
                // string creates a personal row, and from then on that row overrides the group.
                database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM USER_CONTROL WHERE UC_USER_ID = @USER_ID AND UC_PROG = @PROG AND UC_TYPE = 0",
                    Param("@USER_ID", userId), Param("@PROG", programs[i]));
                database.ExecuteNonqueryWithParam(CommandType.Text, "INSERT INTO USER_CONTROL (UC_USER_ID, UC_PROG, UC_TYPE, UC_CNTL) VALUES (@USER_ID, @PROG, 0, @CNTL)",
                    Param("@USER_ID", userId), Param("@PROG", programs[i]), Param("@CNTL", cntls[i]));
            }
        }
    }
}
