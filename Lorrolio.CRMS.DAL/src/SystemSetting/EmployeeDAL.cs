/*
 * Reads and writes employees together with their login accounts in USERS, through one shared
 * SqlHelper. Single-record reads run SELECT_MODEL plus a WHERE clause and map the first row with
 * DataRowToModel. List reads return raw DataTables for paging, autocomplete and permission
 * lookups. Add and Update write EMPLOYEE first, both from the same EmployeeParams set, and touch
 * USERS only after that row succeeds. Deletion only sets delete flags, and most reads filter on
 * EMP_DEL_FG or USER_DEL_FG = 0.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SystemSetting;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 数据访问类 EMPLOYEE / USERS
    /// </summary>
    public class EmployeeDAL
    {
        /// <summary>
        /// Because the field is static, every method of every EmployeeDAL object uses this one
        /// helper instance.
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// DataRowToModel reads these columns. The inner join drops an employee that has no USERS
        /// row. The left joins only leave group, department or role names null when those rows are
        /// missing. Callers append a WHERE clause that begins with a space.
        /// </summary>
        private const string SELECT_MODEL = @"SELECT E.*, U.USER_ID, U.USER_PASSWORD, U.USER_GRP_ID, U.USER_STATE_CD, U.USER_KEY_LOGIN, U.USER_ROLE_ID,
 G.UG_GROUP_NAME, D.DEPT_NAME, R.UR_DESC
 FROM EMPLOYEE E INNER JOIN USERS U ON U.USER_EMP_KEY = E.EMP_EMP_NO
 LEFT JOIN USER_GROUP G ON G.UG_ID = U.USER_GRP_ID
 LEFT JOIN DEPT D ON D.DEPT_ID = E.EMP_DEPT_NO
 LEFT JOIN user_role R ON R.UR_ID = U.USER_ROLE_ID ";

        /// <summary>
        /// 按登录帐号取用户(含员工资料)
        /// </summary>
        public EMPLOYEE GetModelByUser(string userId)
        {
            // A null userId is sent as DBNull, and an equality test never matches DBNull, so the
            // method then returns null.
            SqlParameter[] pms = { new SqlParameter("@USER_ID", SqlDbType.NVarChar, 20) };
            pms[0].Value = (object)userId ?? DBNull.Value;
            DataTable dt = null;
            // Only accounts without the delete flag are found. If several rows match,
            // DataRowToModel keeps the first one.
            database.LoadData(CommandType.Text, SELECT_MODEL + " WHERE U.USER_ID = @USER_ID AND U.USER_DEL_FG = 0", ref dt, pms);
            return DataRowToModel(dt);
        }

        /// <summary>
        /// 按员工编号取用户(含员工资料)
        /// </summary>
        public EMPLOYEE GetModel(string empNo)
        {
            SqlParameter[] pms = { new SqlParameter("@EMP_EMP_NO", SqlDbType.NVarChar, 20) };
            pms[0].Value = (object)empNo ?? DBNull.Value;
            DataTable dt = null;
            // No delete flag is tested here, unlike GetModelByUser, so a flagged employee or
            // account is still returned.
            database.LoadData(CommandType.Text, SELECT_MODEL + " WHERE E.EMP_EMP_NO = @EMP_EMP_NO", ref dt, pms);
            return DataRowToModel(dt);
        }

        /// <summary>
        /// 自动完成用：合乎条件的前 top 笔在职员工 (EMP_EMP_NO, EMP_NAME)；where 为员工栏位的条件
        /// </summary>
        public DataTable GetListForautocomplete(string where, int top)
        {
            DataTable dt = null;
            // The caller's condition is wrapped in parentheses so that an OR inside it cannot get
            // around EMP_DEL_FG = 0. TOP takes a parameter, so top = 10 returns at most the first
            // 10 employees in name order.
            database.LoadData(CommandType.Text, "SELECT TOP (@TOP) EMP_EMP_NO, EMP_NAME FROM EMPLOYEE WHERE EMP_DEL_FG = 0 AND (" + where + ") ORDER BY EMP_NAME",
                ref dt, Param("@TOP", top));
            return dt;
        }

        /// <summary>
        /// 员工一览(分页)：where 为以 " AND " 起首的 E(EMPLOYEE)/U(USERS) 条件，joinStr 为条件与排序所需的表连接，
        /// orderBy 为排序栏(空时按员工编号)，countJoinStr 为计算笔数所需的表连接
        /// </summary>
        public DataTable GetEmployeeList(int pageSize, int pageIndex, ref int recordCount, string where, string joinStr, string orderBy, string countJoinStr)
        {
            // The count uses countJoinStr with the same where text. So where may only name tables
            // that both countJoinStr and joinStr bring in, and E is the fixed alias in both
            // statements.
            recordCount = Count("SELECT COUNT(1) FROM EMPLOYEE E " + countJoinStr + " WHERE E.EMP_DEL_FG = 0 " + where);
            // Each correlated MAX subquery yields one value per employee. An employee with several
            // USERS rows still appears once, and one with none gets nulls. EMP_JOB_CD and
            // USER_STATE_CD are cast to nvarchar(20) so they can be compared with CDE_CODE.
            // orderBy must not be null, because it is trimmed. An empty or blank orderBy falls
            // back to the employee number, since OFFSET/FETCH needs an ORDER BY.
            string sql = @"SELECT E.EMP_EMP_NO, E.EMP_NAME, E.EMP_MOBILE_PHONE_NO, E.EMP_PHONE_EXT,
 (SELECT MAX(XU.USER_ID) FROM USERS XU WHERE XU.USER_EMP_KEY = E.EMP_EMP_NO) AS USER_ID,
 (SELECT MAX(XU.USER_STATE_CD) FROM USERS XU WHERE XU.USER_EMP_KEY = E.EMP_EMP_NO) AS USER_STATE_CD,
 (SELECT MAX(XU.USER_GRP_ID) FROM USERS XU WHERE XU.USER_EMP_KEY = E.EMP_EMP_NO) AS USER_GRP_ID,
 (SELECT MAX(XD.DEPT_NAME) FROM DEPT XD WHERE XD.DEPT_ID = E.EMP_DEPT_NO) AS DEPT_DESCR,
 (SELECT MAX(XJ.CDE_CODE_DESCR) FROM CODE_DESCR XJ WHERE XJ.CDE_INT_TYP_CD = 'EMP_JOB_CD' AND XJ.CDE_CODE = CAST(E.EMP_JOB_CD AS nvarchar(20))) AS JOB_DESCR,
 (SELECT MAX(XG.UG_GROUP_NAME) FROM USERS XU INNER JOIN USER_GROUP XG ON XG.UG_ID = XU.USER_GRP_ID WHERE XU.USER_EMP_KEY = E.EMP_EMP_NO) AS UG_GROUP_NAME,
 (SELECT MAX(XS.CDE_CODE_DESCR) FROM USERS XU INNER JOIN CODE_DESCR XS ON XS.CDE_INT_TYP_CD = 'USER_STATE_CD' AND XS.CDE_CODE = CAST(XU.USER_STATE_CD AS nvarchar(20)) WHERE XU.USER_EMP_KEY = E.EMP_EMP_NO) AS STATE_DESCR
 FROM EMPLOYEE E " + joinStr + @" WHERE E.EMP_DEL_FG = 0 " + where + @"
 ORDER BY " + (string.IsNullOrEmpty(orderBy.Trim()) ? "E.EMP_EMP_NO" : orderBy) + @" OFFSET @FROM ROWS FETCH NEXT @SIZE ROWS ONLY";
            DataTable dt = null;
            // Pages are 1-based. For example, pageIndex 3 with pageSize 20 gives @FROM = 40, so
            // rows 41 to 60 come back.
            database.LoadData(CommandType.Text, sql, ref dt, Param("@FROM", (pageIndex - 1) * pageSize), Param("@SIZE", pageSize));
            return dt;
        }

        /// <summary>
        /// 按姓名取员工编号(未删除)，没有时返回 string.Empty
        /// </summary>
        public string GetEmpNoByName(string empName)
        {
            DataTable dt = null;
            // If several undeleted employees share the name, ORDER BY makes the lowest employee
            // number the one returned.
            database.LoadData(CommandType.Text, "SELECT TOP 1 EMP_EMP_NO FROM EMPLOYEE WHERE EMP_NAME = @EMP_NAME AND EMP_DEL_FG = 0 ORDER BY EMP_EMP_NO",
                ref dt, Param("@EMP_NAME", empName));
            return dt == null || dt.Rows.Count == 0 ? string.Empty : dt.Rows[0][0].ToString();
        }

        /// <summary>
        /// Runs a COUNT statement and converts its first cell. COUNT without GROUP BY always
        /// returns exactly one row, so Rows[0] exists.
        /// </summary>
        private static int Count(string sql, params SqlParameter[] pms)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, pms);
            return Convert.ToInt32(dt.Rows[0][0]);
        }

        /// <summary>
        /// 员工是否存在(未删除)
        /// </summary>
        public bool Exists(string empNo)
        {
            // Deleted employees count as absent here, but NewEmpNo still sees their numbers, so a
            // flagged number reads as free without ever being issued again.
            return Count("SELECT COUNT(1) FROM EMPLOYEE WHERE EMP_EMP_NO = @EMP_EMP_NO AND EMP_DEL_FG = 0", Param("@EMP_EMP_NO", empNo)) > 0;
        }

        /// <summary>
        /// 登录帐号是否存在(未删除)
        /// </summary>
        public bool UserExists(string userId)
        {
            // Only accounts with USER_DEL_FG = 0 count as existing.
            return Count("SELECT COUNT(1) FROM USERS WHERE USER_ID = @USER_ID AND USER_DEL_FG = 0", Param("@USER_ID", userId)) > 0;
        }

        /// <summary>
        /// 旧密码相符时改为新密码，返回修改的行数
        /// </summary>
        public int ChangePassword(string userId, string oldPassword, string newPassword)
        {
            // The old password is part of the WHERE clause. A wrong old password or an unknown
            // userId updates nothing, and the return of 0 is the only sign of it.
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                "UPDATE USERS SET USER_PASSWORD = @NEW_PASSWORD, USER_LST_MAINT_DT = @NOW WHERE USER_ID = @USER_ID AND USER_PASSWORD = @OLD_PASSWORD",
                Param("@NEW_PASSWORD", newPassword), Param("@NOW", DateTime.Now), Param("@USER_ID", userId), Param("@OLD_PASSWORD", oldPassword));
        }

        /// <summary>
        /// 下一个员工编号 (EMP + 6 位流水号)
        /// </summary>
        public string NewEmpNo()
        {
            DataTable dt = null;
            // Every number beginning with EMP is read, deleted ones included.
            database.LoadData(CommandType.Text, "SELECT EMP_EMP_NO FROM EMPLOYEE WHERE EMP_EMP_NO LIKE N'EMP%'", ref dt);
            int max = 0;
            foreach (DataRow row in dt.Rows)
            {
                int n;
                // Substring(3) drops the EMP prefix. A suffix that is not a whole number fails
                // TryParse and is skipped; for example, plain EMP leaves an empty suffix.
                if (int.TryParse(row[0].ToString().Substring(3), out n) && n > max)
                {
                    max = n;
                }
            }
            // If EMP000041 is the highest number, max is 41 and the result is EMP000042. The
            // format pads to at least six digits, so after 999999 the next number is EMP1000000.
            return "EMP" + (max + 1).ToString("000000");
        }

        /// <summary>
        /// 新增员工与其登录帐号
        /// </summary>
        public bool Add(EMPLOYEE model)
        {
            // A single timestamp, passed as @NOW, fills both the create date and the
            // last-maintained date.
            DateTime now = DateTime.Now;
            int rows = database.ExecuteNonqueryWithParam(CommandType.Text,
                @"INSERT INTO EMPLOYEE (EMP_EMP_NO, EMP_NAME, EMP_DEPT_NO, EMP_JOB_CD, EMP_SEX_CD, EMP_ETHNIC_IND_CD, EMP_DOB, EMP_ADDR, EMP_PHONE_NO,
 EMP_PHONE_EXT, EMP_MOBILE_PHONE_NO, EMP_EMAIL, EMP_STATUS_CD, EMP_HOMEPAGE_STYLE_CD, EMP_REMARK, EMP_CREATE_BY, EMP_CREATE_DT, EMP_LST_MAINT_BY, EMP_LST_MAINT_DT)
 VALUES (@EMP_EMP_NO, @EMP_NAME, @EMP_DEPT_NO, @EMP_JOB_CD, @EMP_SEX_CD, @EMP_ETHNIC_IND_CD, @EMP_DOB, @EMP_ADDR, @EMP_PHONE_NO,
 @EMP_PHONE_EXT, @EMP_MOBILE_PHONE_NO, @EMP_EMAIL, @EMP_STATUS_CD, @EMP_HOMEPAGE_STYLE_CD, @EMP_REMARK, @EMP_CREATE_BY, @NOW, @EMP_LST_MAINT_BY, @NOW)",
                EmployeeParams(model, now));
            // If the employee row is not inserted, no account is created.
            if (rows == 0)
            {
                return false;
            }
            // The user gets the seeded role (the first of user_role), which the UserPermission and UserInfo screens join.
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                @"INSERT INTO USERS (USER_ID, USER_NAME, USER_PASSWORD, USER_EMP_KEY, USER_GRP_ID, USER_ROLE_ID, USER_STATE_CD, USER_KEY_LOGIN)
 VALUES (@USER_ID, @EMP_NAME, @USER_PASSWORD, @EMP_EMP_NO, @USER_GRP_ID, (SELECT MIN(UR_ID) FROM user_role), @USER_STATE_CD, @USER_KEY_LOGIN)",
                Param("@USER_ID", model.USER_ID), Param("@EMP_NAME", model.EMP_NAME), Param("@USER_PASSWORD", model.USER_PASSWORD), Param("@EMP_EMP_NO", model.EMP_EMP_NO),
                Param("@USER_GRP_ID", model.USER_GRP_ID), Param("@USER_STATE_CD", model.USER_STATE_CD), Param("@USER_KEY_LOGIN", model.USER_KEY_LOGIN)) > 0;
        }

        /// <summary>
        /// 修改员工资料与其登录帐号的用户组、状态 (密码另由 ChangePassword 修改)
        /// </summary>
        public bool Update(EMPLOYEE model)
        {
            // This reuses the same EmployeeParams set. @EMP_CREATE_BY is included, but the UPDATE
            // leaves the creator column as it was.
            DateTime now = DateTime.Now;
            int rows = database.ExecuteNonqueryWithParam(CommandType.Text,
                @"UPDATE EMPLOYEE SET EMP_NAME = @EMP_NAME, EMP_DEPT_NO = @EMP_DEPT_NO, EMP_JOB_CD = @EMP_JOB_CD, EMP_SEX_CD = @EMP_SEX_CD,
 EMP_ETHNIC_IND_CD = @EMP_ETHNIC_IND_CD, EMP_DOB = @EMP_DOB, EMP_ADDR = @EMP_ADDR, EMP_PHONE_NO = @EMP_PHONE_NO, EMP_PHONE_EXT = @EMP_PHONE_EXT,
 EMP_MOBILE_PHONE_NO = @EMP_MOBILE_PHONE_NO, EMP_EMAIL = @EMP_EMAIL, EMP_STATUS_CD = @EMP_STATUS_CD, EMP_HOMEPAGE_STYLE_CD = @EMP_HOMEPAGE_STYLE_CD,
 EMP_REMARK = @EMP_REMARK, EMP_LST_MAINT_BY = @EMP_LST_MAINT_BY, EMP_LST_MAINT_DT = @NOW WHERE EMP_EMP_NO = @EMP_EMP_NO",
                EmployeeParams(model, now));
            // An unknown employee number updates nothing and leaves the account alone.
            if (rows == 0)
            {
                return false;
            }
            // An empty USER_ID skips the account update. Otherwise the account name follows
            // EMP_NAME. This row count is not checked, so the method returns true even when no
            // USERS row matches.
            if (!string.IsNullOrEmpty(model.USER_ID))
            {
                database.ExecuteNonqueryWithParam(CommandType.Text,
                    "UPDATE USERS SET USER_NAME = @EMP_NAME, USER_GRP_ID = @USER_GRP_ID, USER_STATE_CD = @USER_STATE_CD, USER_KEY_LOGIN = @USER_KEY_LOGIN, USER_LST_MAINT_DT = @NOW WHERE USER_ID = @USER_ID",
                    Param("@EMP_NAME", model.EMP_NAME), Param("@USER_GRP_ID", model.USER_GRP_ID), Param("@USER_STATE_CD", model.USER_STATE_CD),
                    Param("@USER_KEY_LOGIN", model.USER_KEY_LOGIN), Param("@NOW", now), Param("@USER_ID", model.USER_ID));
            }
            return true;
        }

        /// <summary>
        /// 删除员工与其登录帐号 (做删除标记)
        /// </summary>
        public int Delete(string empNo)
        {
            // Accounts are flagged by employee key first. The return value is only the EMPLOYEE
            // count, which is 0 for an unknown number.
            database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE USERS SET USER_DEL_FG = 1 WHERE USER_EMP_KEY = @EMP_EMP_NO", Param("@EMP_EMP_NO", empNo));
            return database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE EMPLOYEE SET EMP_DEL_FG = 1 WHERE EMP_EMP_NO = @EMP_EMP_NO", Param("@EMP_EMP_NO", empNo));
        }

        /// <summary>
        /// Builds one parameter set for both the INSERT and the UPDATE; SQL Server accepts
        /// parameters that a statement does not reference. A DateTime.MinValue EMP_DOB is written
        /// as NULL.
        /// </summary>
        private static SqlParameter[] EmployeeParams(EMPLOYEE model, DateTime now)
        {
            return new SqlParameter[] {
                Param("@EMP_EMP_NO", model.EMP_EMP_NO), Param("@EMP_NAME", model.EMP_NAME), Param("@EMP_DEPT_NO", model.EMP_DEPT_NO), Param("@EMP_JOB_CD", model.EMP_JOB_CD),
                Param("@EMP_SEX_CD", model.EMP_SEX_CD), Param("@EMP_ETHNIC_IND_CD", model.EMP_ETHNIC_IND_CD),
                Param("@EMP_DOB", model.EMP_DOB == DateTime.MinValue ? (object)DBNull.Value : model.EMP_DOB), Param("@EMP_ADDR", model.EMP_ADDR),
                Param("@EMP_PHONE_NO", model.EMP_PHONE_NO), Param("@EMP_PHONE_EXT", model.EMP_PHONE_EXT), Param("@EMP_MOBILE_PHONE_NO", model.EMP_MOBILE_PHONE_NO),
                Param("@EMP_EMAIL", model.EMP_EMAIL), Param("@EMP_STATUS_CD", model.EMP_STATUS_CD), Param("@EMP_HOMEPAGE_STYLE_CD", model.EMP_HOMEPAGE_STYLE_CD),
                Param("@EMP_REMARK", model.EMP_REMARK), Param("@EMP_CREATE_BY", model.EMP_CREATE_BY), Param("@EMP_LST_MAINT_BY", model.EMP_LST_MAINT_BY), Param("@NOW", now) };
        }

        private static EMPLOYEE DataRowToModel(DataTable dt)
        {
            // A missing table or an empty result yields null, not an empty model.
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            // Only the first row is mapped into the model.
            DataRow row = dt.Rows[0];
            EMPLOYEE model = new EMPLOYEE();
            model.USER_ID = Method.FixToString(row["USER_ID"]);
            model.USER_PASSWORD = Method.FixToString(row["USER_PASSWORD"]);
            model.USER_GRP_ID = Method.FixToInt(row["USER_GRP_ID"]);
            model.USER_GRP_NAME = Method.FixToString(row["UG_GROUP_NAME"]);
            model.USER_STATE_CD = Method.FixToInt(row["USER_STATE_CD"]);
            model.RoleID = Method.FixToString(row["USER_ROLE_ID"]);
            model.RoleName = Method.FixToString(row["UR_DESC"]);
            // A NULL flag reads as false.
            model.USER_KEY_LOGIN = row["USER_KEY_LOGIN"] != DBNull.Value && Convert.ToBoolean(row["USER_KEY_LOGIN"]);
            model.EMP_EMP_NO = Method.FixToString(row["EMP_EMP_NO"]);
            model.EMP_NAME = Method.FixToString(row["EMP_NAME"]);
            model.EMP_DEPT_NO = Method.FixToInt(row["EMP_DEPT_NO"]);
            model.EMP_DEPT_TEXT = Method.FixToString(row["DEPT_NAME"]);
            model.EMP_JOB_CD = Method.FixToInt(row["EMP_JOB_CD"]);
            model.EMP_SEX_CD = Method.FixToInt(row["EMP_SEX_CD"]);
            model.EMP_ETHNIC_IND_CD = Method.FixToInt(row["EMP_ETHNIC_IND_CD"]);
            model.EMP_DOB = Method.FixToDateTime(row["EMP_DOB"]);
            model.EMP_ADDR = Method.FixToString(row["EMP_ADDR"]);
            model.EMP_PHONE_NO = Method.FixToString(row["EMP_PHONE_NO"]);
            model.EMP_PHONE_EXT = Method.FixToString(row["EMP_PHONE_EXT"]);
            model.EMP_MOBILE_PHONE_NO = Method.FixToString(row["EMP_MOBILE_PHONE_NO"]);
            model.EMP_EMAIL = Method.FixToString(row["EMP_EMAIL"]);
            model.EMP_STATUS_CD = Method.FixToInt(row["EMP_STATUS_CD"]);
            model.EMP_HOMEPAGE_STYLE_CD = Method.FixToInt(row["EMP_HOMEPAGE_STYLE_CD"]);
            model.EMP_REMARK = Method.FixToString(row["EMP_REMARK"]);
            model.EMP_CREATE_BY = Method.FixToString(row["EMP_CREATE_BY"]);
            model.EMP_LST_MAINT_BY = Method.FixToString(row["EMP_LST_MAINT_BY"]);
            return model;
        }

        /// <summary>
        /// 有该功能该操作权限 (用户组有全部权限或 USER_GROUP_RIGHT 中有该记录) 的在职员工 (EMP_EMP_NO、EMP_NAME)
        /// </summary>
        public DataTable GetListByRight(string function, string operate)
        {
            DataTable dt = null;
            // Lists only undeleted employees whose account state is 0. A group qualifies either
            // through its all-rights flag or through a USER_GROUP_RIGHT row that matches both
            // function and operate.
            database.LoadData(CommandType.Text, @"SELECT E.EMP_EMP_NO, E.EMP_NAME FROM EMPLOYEE E INNER JOIN USERS U ON U.USER_EMP_KEY = E.EMP_EMP_NO
 INNER JOIN USER_GROUP G ON G.UG_ID = U.USER_GRP_ID WHERE E.EMP_DEL_FG = 0 AND U.USER_STATE_CD = 0
 AND (G.UG_ALL_RIGHT_FG = 1 OR EXISTS (SELECT 1 FROM USER_GROUP_RIGHT R WHERE R.UGR_UG_ID = G.UG_ID AND R.UGR_FUNCTION = @FUNCTION AND R.UGR_OPERATE = @OPERATE))
 ORDER BY E.EMP_NAME", ref dt, Param("@FUNCTION", function), Param("@OPERATE", operate));
            return dt;
        }
    }
}
