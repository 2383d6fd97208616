/*
 * Reads and maintains the DEPT tree and the employees linked to it. Each department stores its
 * parent, parent path and level. DEPT_LEADERS holds the leaders' employee numbers as one
 * comma-separated string, and every leader lookup wraps both that list and the employee number in
 * commas so that LIKE only matches whole entries. Add and Update build the stored leader list with
 * LeaderList; Update first reads the current leaders through GetDeptPincipals and then applies the
 * changes. ToModel and ToEmployees map result rows to entities.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 数据访问类 DEPT (部门)；DEPT_LEADERS 为负责人员工编号，以逗号分隔
    /// </summary>
    public class DepartmentSetDAL
    {
        /// <summary>
        /// Static helper shared by every instance of this class.
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// Shared column list. The trailing space lets callers append WHERE or ORDER BY directly.
        /// DEPT_LEADERS is not selected, so ToModel never sees the leaders.
        /// </summary>
        private const string SELECT_DEPT = "SELECT DEPT_ID, DEPT_NAME, DEPT_PARENT, DEPT_PARENT_PATH, DEPT_LEVEL, DEPT_DESCR FROM DEPT ";

        /// <summary>
        /// 全部部门，上级在前
        /// </summary>
        public List<DepartmentSet> GetDeptStructInfo()
        {
            DataTable dt = null;
            // Ordering by DEPT_LEVEL puts parents ahead of their children as long as each tier has
            // a higher level; ties are broken by DEPT_ID.
            database.LoadData(SELECT_DEPT + "ORDER BY DEPT_LEVEL, DEPT_ID", ref dt);
            List<DepartmentSet> list = new List<DepartmentSet>();
            foreach (DataRow row in dt.Rows)
            {
                list.Add(ToModel(row));
            }
            return list;
        }

        /// <summary>
        /// 部门基本资料，没有时返回空的实体
        /// </summary>
        public DepartmentSet GetDeptBaseInfo(int deptId)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, SELECT_DEPT + "WHERE DEPT_ID = @DEPT_ID", ref dt, new SqlParameter("@DEPT_ID", deptId));
            // An unknown id yields a new default DepartmentSet rather than null.
            return dt.Rows.Count == 0 ? new DepartmentSet() : ToModel(dt.Rows[0]);
        }

        /// <summary>
        /// 员工是否为某个部门的负责人
        /// </summary>
        public bool IsPincipal(string empNo)
        {
            DataTable dt = null;
            // Wrapping both sides in commas makes '12' match ',3,12,' but not ',3,125,'. ISNULL
            // turns a department without leaders into ',,' so that it simply fails to match.
            database.LoadData(CommandType.Text,
                "SELECT COUNT(1) FROM DEPT WHERE N',' + ISNULL(DEPT_LEADERS, N'') + N',' LIKE N'%,' + @EMP_NO + N',%'",
                ref dt, new SqlParameter("@EMP_NO", SqlDbType.NVarChar, 20) { Value = (object)empNo ?? DBNull.Value });
            return Convert.ToInt32(dt.Rows[0][0]) > 0;
        }

        /// <summary>
        /// EMP_JOB_CD is cast to text to look up the job title in the EMP_JOB_CD code group. The
        /// LEFT JOIN keeps employees whose code has no description.
        /// </summary>
        private const string SELECT_EMP = @"SELECT E.EMP_EMP_NO, E.EMP_NAME, E.EMP_DEPT_NO, E.EMP_JOB_CD, C.CDE_CODE_DESCR AS EMP_JOB_NAME FROM EMPLOYEE E
 LEFT JOIN CODE_DESCR C ON C.CDE_INT_TYP_CD = N'EMP_JOB_CD' AND C.CDE_CODE = CAST(E.EMP_JOB_CD AS nvarchar(10)) ";

        /// <summary>
        /// 部门负责人
        /// </summary>
        public List<EMPLOYEE> GetDeptPincipals(int deptId)
        {
            DataTable dt = null;
            // Uses the same comma-wrapped LIKE as IsPincipal, but joined per employee, so each
            // employee listed in the department's DEPT_LEADERS becomes one row.
            database.LoadData(CommandType.Text, SELECT_EMP + @"INNER JOIN DEPT D ON N',' + ISNULL(D.DEPT_LEADERS, N'') + N',' LIKE N'%,' + E.EMP_EMP_NO + N',%'
 WHERE D.DEPT_ID = @DEPT_ID ORDER BY E.EMP_EMP_NO", ref dt, new SqlParameter("@DEPT_ID", deptId));
            return ToEmployees(dt);
        }

        /// <summary>
        /// 部门的员工
        /// </summary>
        public List<EMPLOYEE> GetUnderlingsByDept(int deptId)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, SELECT_EMP + "WHERE E.EMP_DEPT_NO = @DEPT_ID ORDER BY E.EMP_EMP_NO", ref dt, new SqlParameter("@DEPT_ID", deptId));
            return ToEmployees(dt);
        }

        /// <summary>
        /// 没有下属部门也没有员工的部门才能删除
        /// </summary>
        public bool IsCanDeleted(int deptId)
        {
            DataTable dt = null;
            // Adds the child-department count and the employee count in one scalar, and only a sum
            // of 0 allows deletion. Example: 0 children and 2 employees give 2, so the result is
            // false.
            database.LoadData(CommandType.Text, "SELECT (SELECT COUNT(1) FROM DEPT WHERE DEPT_PARENT = @DEPT_ID) + (SELECT COUNT(1) FROM EMPLOYEE WHERE EMP_DEPT_NO = @DEPT_ID)",
                ref dt, new SqlParameter("@DEPT_ID", deptId));
            return Convert.ToInt32(dt.Rows[0][0]) == 0;
        }

        public bool DeleteDepart(int deptId)
        {
            // This method does not check for children or employees; that test is done separately
            // by IsCanDeleted.
            return database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM DEPT WHERE DEPT_ID = @DEPT_ID", new SqlParameter("@DEPT_ID", deptId)) > 0;
        }

        /// <summary>
        /// 同一上级下是否已有同名的 (别的) 部门
        /// </summary>
        public bool CheckExists(DepartmentSet dept)
        {
            DataTable dt = null;
            // DEPT_ID <> @DEPT_ID leaves the department itself out, so saving a department under
            // its current name is not reported as a conflict.
            database.LoadData(CommandType.Text, "SELECT COUNT(1) FROM DEPT WHERE DEPT_NAME = @DEPT_NAME AND DEPT_PARENT = @DEPT_PARENT AND DEPT_ID <> @DEPT_ID",
                ref dt, new SqlParameter("@DEPT_NAME", SqlDbType.NVarChar, 100) { Value = (object)dept.DEPT_NAME ?? DBNull.Value },
                new SqlParameter("@DEPT_PARENT", dept.DEPT_PARENT), new SqlParameter("@DEPT_ID", dept.DEPT_ID));
            return Convert.ToInt32(dt.Rows[0][0]) > 0;
        }

        /// <summary>
        /// 新增部门 (含负责人)，返回新部门的 ID
        /// </summary>
        public int AddDepartMentInfo(DepartmentSet dept)
        {
            DataTable dt = null;
            // The trailing SELECT returns SCOPE_IDENTITY as an int, which is read from the first
            // cell as the new DEPT_ID. LeaderList starts from an empty list, so every entry not
            // marked DELETE becomes a leader.
            database.LoadData(CommandType.Text, @"INSERT INTO DEPT (DEPT_NAME, DEPT_PARENT, DEPT_PARENT_PATH, DEPT_LEVEL, DEPT_LEADERS, DEPT_DESCR, DEPT_CREATE_BY, DEPT_LST_MAINT_BY)
 VALUES (@DEPT_NAME, @DEPT_PARENT, @DEPT_PARENT_PATH, @DEPT_LEVEL, @DEPT_LEADERS, @DEPT_DESCR, @DEPT_CREATE_BY, @DEPT_LST_MAINT_BY); SELECT CAST(SCOPE_IDENTITY() AS int)",
                ref dt, new SqlParameter("@DEPT_NAME", SqlDbType.NVarChar, 100) { Value = (object)dept.DEPT_NAME ?? DBNull.Value },
                new SqlParameter("@DEPT_PARENT", dept.DEPT_PARENT),
                new SqlParameter("@DEPT_PARENT_PATH", SqlDbType.NVarChar, 500) { Value = (object)dept.DEPT_PARENT_PATH ?? DBNull.Value },
                new SqlParameter("@DEPT_LEVEL", dept.DEPT_LEVEL),
                new SqlParameter("@DEPT_LEADERS", SqlDbType.NVarChar, 500) { Value = LeaderList(dept.DEPT_LEADERS, new List<string>()) },
                new SqlParameter("@DEPT_DESCR", SqlDbType.NVarChar, 500) { Value = (object)dept.DEPT_DESC ?? DBNull.Value },
                new SqlParameter("@DEPT_CREATE_BY", SqlDbType.NVarChar, 20) { Value = (object)dept.DEPT_CREATE_BY ?? DBNull.Value },
                new SqlParameter("@DEPT_LST_MAINT_BY", SqlDbType.NVarChar, 20) { Value = (object)dept.DEPT_LST_MAINT_BY ?? DBNull.Value });
            return Convert.ToInt32(dt.Rows[0][0]);
        }

        /// <summary>
        /// 修改部门名称、说明；DEPT_LEADERS 只含变动的负责人 (Status 为 ADD 的加上，DELETE 的去掉)
        /// </summary>
        public bool UpdateDepartMentInfo(DepartmentSet dept)
        {
            List<string> leaders = new List<string>();
            // The current leader numbers are loaded first so that the change list can be applied
            // on top of them. Without this step the update would replace the stored list instead
            // of amending it.
            foreach (EMPLOYEE emp in GetDeptPincipals(dept.DEPT_ID))
            {
                leaders.Add(emp.EMP_EMP_NO);
            }
            // DEPT_PARENT, the parent path and the level are not in the SET list, so this update
            // never moves a department in the tree.
            return database.ExecuteNonqueryWithParam(CommandType.Text, @"UPDATE DEPT SET DEPT_NAME = @DEPT_NAME, DEPT_DESCR = @DEPT_DESCR, DEPT_LEADERS = @DEPT_LEADERS,
 DEPT_LST_MAINT_BY = @DEPT_LST_MAINT_BY WHERE DEPT_ID = @DEPT_ID",
                new SqlParameter("@DEPT_NAME", SqlDbType.NVarChar, 100) { Value = (object)dept.DEPT_NAME ?? DBNull.Value },
                new SqlParameter("@DEPT_DESCR", SqlDbType.NVarChar, 500) { Value = (object)dept.DEPT_DESC ?? DBNull.Value },
                new SqlParameter("@DEPT_LEADERS", SqlDbType.NVarChar, 500) { Value = LeaderList(dept.DEPT_LEADERS, leaders) },
                new SqlParameter("@DEPT_LST_MAINT_BY", SqlDbType.NVarChar, 20) { Value = (object)dept.DEPT_LST_MAINT_BY ?? DBNull.Value },
                new SqlParameter("@DEPT_ID", dept.DEPT_ID)) > 0;
        }

        /// <summary>
        /// Entries with Status DELETE are removed from the leaders; any other entry is added unless
        /// it is already present, so no duplicates appear. An empty result is stored as DBNull.
        /// Example: leaders [A,B] with changes A DELETE and C ADD give "B,C".
        /// </summary>
        private static object LeaderList(List<EMPLOYEE> changes, List<string> leaders)
        {
            if (changes != null)
            {
                foreach (EMPLOYEE emp in changes)
                {
                    if (emp.Status == (int)Lorrolio.CRMS.Entities.ConstantEnum.Operate.DELETE) leaders.Remove(emp.EMP_EMP_NO);
                    else if (!leaders.Contains(emp.EMP_EMP_NO)) leaders.Add(emp.EMP_EMP_NO);
                }
            }
            return leaders.Count == 0 ? (object)DBNull.Value : string.Join(",", leaders);
        }

        /// <summary>
        /// The column names read here must match those selected by SELECT_EMP, including the
        /// EMP_JOB_NAME alias.
        /// </summary>
        private static List<EMPLOYEE> ToEmployees(DataTable dt)
        {
            List<EMPLOYEE> list = new List<EMPLOYEE>();
            foreach (DataRow row in dt.Rows)
            {
                EMPLOYEE emp = new EMPLOYEE();
                emp.EMP_EMP_NO = Method.FixToString(row["EMP_EMP_NO"]);
                emp.EMP_NAME = Method.FixToString(row["EMP_NAME"]);
                emp.EMP_DEPT_NO = Method.FixToInt(row["EMP_DEPT_NO"]);
                emp.EMP_JOB_CD = Method.FixToInt(row["EMP_JOB_CD"]);
                emp.EMP_JOB_NAME = Method.FixToString(row["EMP_JOB_NAME"]);
                list.Add(emp);
            }
            return list;
        }

        /// <summary>
        /// The DEPT_DESCR column fills the DEPT_DESC property, and leaders are never mapped here.
        /// </summary>
        private static DepartmentSet ToModel(DataRow row)
        {
            DepartmentSet model = new DepartmentSet();
            model.DEPT_ID = Method.FixToInt(row["DEPT_ID"]);
            model.DEPT_NAME = Method.FixToString(row["DEPT_NAME"]);
            model.DEPT_PARENT = Method.FixToInt(row["DEPT_PARENT"]);
            model.DEPT_PARENT_PATH = Method.FixToString(row["DEPT_PARENT_PATH"]);
            model.DEPT_LEVEL = Method.FixToInt(row["DEPT_LEVEL"]);
            model.DEPT_DESC = Method.FixToString(row["DEPT_DESCR"]);
            return model;
        }
    }
}
