/*
 * Handles data access for employees and their linked users rows. Lookups fill the EMPLOYEE table
 * of an EmployeeData entity or return a DataTable. The two SearchEmployee overloads build a WHERE
 * clause from "operator,column" keys in a Hashtable. Inserts and updates go through stored
 * procedures, and their outcome is mapped to 0, 1 or 2. DeleteEmployee sets delete flags on users
 * and EMPLOYEE rows inside one transaction. Most methods pass errors to
 * ExceptionManager.HandleException, rethrow only when it returns true, and otherwise return
 * whatever they had built so far.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Text;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// Summary description for Employee.
    /// </summary>
    public class Employee
    {
        /// <summary>
        /// Shared by all instances, since the field is static.
        /// </summary>
        public static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// This query has no WHERE clause, so it also returns soft-deleted rows and employee number
        /// '1', both of which the searches exclude.
        /// </summary>
        public const string GET_EMPLOYEE_SQL = "SELECT * FROM EMPLOYEE";
        /// <summary>
        /// 根据部门获取员工
        /// </summary>
        public const string GETEMPLOYEE_BY_DEPT_ID = "SELECT * FROM EMPLOYEE WHERE EMP_DEPT_NO = @DEPTID";
        //修改员工
        public const string UPDATE_EMPLOYEE = "UpdateEmployee";
        //增加员工明细
        public const string INSERT_EMPLOYEE = "InsertEmployee";
        #region Employee

        /// <summary>
        /// Fills the EMPLOYEE table of the given entity with every employee row, including
        /// soft-deleted ones. Errors go to ExceptionManager and are rethrown only when it returns
        /// true.
        /// </summary>
        public void GetEmployee(EmployeeData Empe)
        {
            try
            {
                database.LoadData(GET_EMPLOYEE_SQL, Empe, "EMPLOYEE");
            }
            catch (Exception ex)
            {
                // When HandleException returns false the error is swallowed and the entity is left
                // as it was.
                if (ExceptionManager.HandleException(ex, "CRMS")) throw ex;
            }
        }

        /// <summary>
        /// Loads into the entity's EMPLOYEE table the rows whose EMP_EMP_NO equals eId. A null eId
        /// is sent as an empty string rather than NULL. Errors follow the same HandleException rule
        /// as GetEmployee.
        /// </summary>
        public void GetEmployeeById(EmployeeData empe, string eId)
        {
            string selectSql = "SELECT * FROM EMPLOYEE  where EMP_EMP_NO = @EID";

            try
            {
                // The parameter is given no size, so the provider takes its size from the value.
                SqlParameter pr_eId = new SqlParameter("@EID", SqlDbType.NVarChar);
                pr_eId.Value = eId ?? string.Empty;
                database.LoadDataWithParam(selectSql, empe, "EMPLOYEE", pr_eId);
            }
            catch (Exception ex)
            {
                if (ExceptionManager.HandleException(ex, "CRMS")) throw ex;
            }
        }

        /// <summary>
        /// Does an exact match on EMP_Name, with no wildcards, and loads the matches into the
        /// entity's EMPLOYEE table. A null name is sent as an empty string.
        /// </summary>
        public void GetEmployeeByName(EmployeeData empe, string name)
        {
            string selectSql = "SELECT * FROM EMPLOYEE  where EMP_Name = @NAME";

            try
            {
                SqlParameter pr_name = new SqlParameter("@NAME", SqlDbType.NVarChar);
                pr_name.Value = name ?? string.Empty;
                database.LoadDataWithParam(selectSql, empe, "EMPLOYEE", pr_name);
            }
            catch (Exception ex)
            {
                if (ExceptionManager.HandleException(ex, "CRMS")) throw ex;
            }

        }

        /// <summary>
        /// 通过部门ID获取员工信息
        /// </summary>
        /// <param name="Empe">员工实体类</param>
        /// <param name="deptId">部门ID</param>
        public void GetEmployeeByDepartmentId(EmployeeData Empe, string deptId)
        {
            try
            {
                // Size 18 matches the @EmptDeptId parameter that InsertEmployee and UpdateEmployee
                // send. Unlike the id and name lookups, deptId is assigned without replacing null.
                SqlParameter pr_deptId = new SqlParameter("@DEPTID", SqlDbType.NVarChar, 18);
                pr_deptId.Value = deptId;
                database.LoadDataWithParam(GETEMPLOYEE_BY_DEPT_ID, Empe, "EMPLOYEE", pr_deptId);
            }
            catch (Exception ex)
            {
                if (ExceptionManager.HandleException(ex, "CRMS")) throw ex;

            }
        }

        /// <summary>
        /// Each Hashtable key is "operator,column", and its value is the search text. The column
        /// part must name one of the eight @ placeholders in the query. Department, job, employee
        /// status and user state are resolved to descriptions from code_descr, and rows come back
        /// with the highest employee number first.
        /// </summary>
        public DataTable SearchEmployee(Hashtable parms)
        {
            string cmdString = "select e.emp_emp_no,d.cde_code_descr dept_desc,tmp.cde_code_descr job, state.cde_code_descr jobstate,e.emp_name,u.user_id,e.emp_phone_no,e.emp_phone_ext,r.ur_desc,s.cde_code_descr state from employee e left join (select cde_code,cde_code_descr from code_descr where cde_int_typ_cd = 'DEPARTMENT') d on e.emp_dept_no = d.cde_code left join (select cde_code,cde_code_descr from code_descr where cde_int_typ_cd = 'emp_job_cd') tmp on tmp.cde_code = e.emp_job_cd left join users u on e.emp_emp_no = u.user_emp_key left join user_role r on u.user_role_id = r.ur_id left join (select cde_code,cde_code_descr from code_descr where cde_int_typ_cd = 'USER_STATE_CD') s on u.USER_STATE_CD = s.cde_code left join (select cde_code,cde_code_descr from code_descr where cde_int_typ_cd = 'EMP_STATUS_CD') state on e.EMP_STATUS_CD = state.cde_code where 1=1 and e.emp_emp_no <> '1' and e.emp_del_fg = 0 and @emp_dept_no and @emp_job_cd and @emp_name and @emp_phone_no and @emp_phone_ext and @user_role_id and @user_state_cd and @user_id order by e.emp_emp_no desc";

            // One parameter is created per entry, even when its condition is switched off below.
            // An unused parameter is harmless to SQL Server.
            SqlParameter[] arParams = new SqlParameter[parms.Count];
            int j = 0;
            foreach (DictionaryEntry pr in parms)
            {
                SqlParameter param = new SqlParameter();
                string key = pr.Key as string;
                // Every key must contain a comma, because keyParts[1] is read. For example,
                // "like,emp_name" splits into the operator "like" and the column "emp_name".
                string[] keyParts = key.Split(',');

                // The parameter name equals the placeholder, so after the rewrite below the
                // "@column" left in the text binds to this value.
                param.ParameterName = "@" + keyParts[1];
                param.SqlDbType = SqlDbType.NVarChar;
                param.Size = 100;
                param.Value = pr.Value as string;

                #region "--条件区分--"

                // "", "-1", "%" and "%%" mean "no filter". With the key "=,emp_dept_no" and value
                // "D01", "@emp_dept_no" becomes "emp_dept_no = @emp_dept_no". With the value "-1"
                // it becomes "1 = 1".
                if ((pr.Value as string) != "" && (pr.Value as string) != "-1" && (pr.Value as string) != "%" && (pr.Value as string) != "%%")
                {
                    // The operator is inserted verbatim, so a like filter needs its wildcards in
                    // the value: "like,emp_name" with "%li%" gives "emp_name like @emp_name". A
                    // value of "%" or "%%" would match everything under like anyway, so it is
                    // turned into 1 = 1.
                    cmdString = cmdString.Replace("@" + keyParts[1], keyParts[1] + " " + keyParts[0] + " @" + keyParts[1]);
                }
                else
                {
                    // Every placeholder left in the text must be replaced. Placeholders with no
                    // matching key stay as a bare "@name" term and make the SQL invalid, so
                    // callers must supply all eight keys.
                    cmdString = cmdString.Replace("@" + keyParts[1], "1 = 1");
                }
                #endregion
                // Parameters are stored in Hashtable enumeration order. The order does not matter,
                // because SqlClient binds them by name.
                arParams[j] = param;
                j++;

            }
            DataTable infoTable = new DataTable();
            // Because the table starts out empty, the caller gets an empty table rather than null
            // when the load leaves it unchanged.
            database.LoadData(CommandType.Text, cmdString, ref infoTable, arParams);
            return infoTable;
        }

        /// <summary>
        /// Same filtering as the overload above. It also keeps only users with user_state_cd 0, and
        /// narrows by role before ordering.
        /// </summary>
        public DataTable SearchEmployee(Hashtable parms, string role)
        {
            // The fixed filter user_state_cd=0 tests the left-joined users row, so employees
            // without a users row are dropped as well.
            string cmdString = "select e.emp_emp_no,d.cde_code_descr dept_desc,tmp.cde_code_descr job, state.cde_code_descr jobstate,e.emp_name,u.user_id,e.emp_phone_no,e.emp_phone_ext,r.ur_desc,s.cde_code_descr state from employee e left join (select cde_code,cde_code_descr from code_descr where cde_int_typ_cd = 'DEPARTMENT') d on e.emp_dept_no = d.cde_code left join (select cde_code,cde_code_descr from code_descr where cde_int_typ_cd = 'emp_job_cd') tmp on tmp.cde_code = e.emp_job_cd left join users u on e.emp_emp_no = u.user_emp_key left join user_role r on u.user_role_id = r.ur_id left join (select cde_code,cde_code_descr from code_descr where cde_int_typ_cd = 'USER_STATE_CD') s on u.USER_STATE_CD = s.cde_code left join (select cde_code,cde_code_descr from code_descr where cde_int_typ_cd = 'EMP_STATUS_CD') state on e.EMP_STATUS_CD = state.cde_code where 1=1 and user_state_cd=0 and e.emp_del_fg = 0 and e.emp_emp_no <> '1' and @emp_dept_no and @emp_job_cd and @emp_name and @emp_phone_no and @emp_phone_ext and @user_role_id and @user_state_cd and @user_id ";
            // Each role limits the result to users whose user_control flag string has a '1' at a
            // fixed position for a given program. The position is 1-based in substring. An unknown
            // role adds no condition.
            switch (role)
            {
                case "Auditing":
                    // For example, a uc_cntl of "0000011" has a '1' at positions 6 and 7, so that
                    // user passes both "Auditing" and "Approve" for program '50040'.
                    cmdString += "and user_id in (select uc_user_id from user_control where uc_prog = '50040' and uc_type = 0 and substring(uc_cntl,6,1) = '1') ";
                    break;
                case "Approve":
                    cmdString += "and user_id in (select uc_user_id from user_control where uc_prog = '50040' and uc_type = 0 and substring(uc_cntl,7,1) = '1') ";
                    break;
                case "Service":
                    cmdString += "and user_id in (select uc_user_id from user_control where uc_prog = '20030' and uc_type = 0 and substring(uc_cntl,2,1) = '1') ";
                    break;
                // The role is matched against the literal text "true", not a role name.
                case "true":
                    // left(uc_cntl,1) reads the first flag, the same as substring(uc_cntl,1,1),
                    // for program '90030'.
                    cmdString += "and user_id in (select uc_user_id from user_control where uc_prog = '90030' and uc_type = 0 and left(uc_cntl,1) = '1') ";
                    break;
                case "Login":
                    // "Login" keeps employees that have an active users row (state 0). The
                    // e.emp_del_fg test inside the subquery refers to the outer employee row.
                    cmdString += "and e.emp_emp_no in (select USER_EMP_KEY from users where user_state_cd=0 and e.emp_del_fg = 0 )";
                    break;

                default:
                    break;

            }
            // ORDER BY is appended after the role clause. Every role clause ends in a space so the
            // two do not run together.
            cmdString += "order by e.emp_emp_no desc";
            // The same placeholder rewrite as in the first overload runs here after the role
            // clause is appended. The role clauses contain no @ names, so the rewrite leaves them
            // unchanged.
            SqlParameter[] arParams = new SqlParameter[parms.Count];
            int j = 0;
            foreach (DictionaryEntry pr in parms)
            {
                SqlParameter param = new SqlParameter();
                string key = pr.Key as string;
                string[] keyParts = key.Split(',');

                param.ParameterName = "@" + keyParts[1];
                param.SqlDbType = SqlDbType.NVarChar;
                param.Size = 100;
                param.Value = pr.Value as string;

                #region "--条件区分--"

                if ((pr.Value as string) != "" && (pr.Value as string) != "-1" && (pr.Value as string) != "%" && (pr.Value as string) != "%%")
                {
                    cmdString = cmdString.Replace("@" + keyParts[1], keyParts[1] + " " + keyParts[0] + " @" + keyParts[1]);
                }
                else
                {
                    cmdString = cmdString.Replace("@" + keyParts[1], "1 = 1");
                }
                #endregion
                arParams[j] = param;
                j++;

            }
            DataTable infoTable = new DataTable();
            database.LoadData(CommandType.Text, cmdString, ref infoTable, arParams);
            return infoTable;
        }

        /// <summary>
        /// 修改员工
        /// </summary>
        /// <returns>0错误，1成功，2重复</returns>
        public int UpdateEmployee(EmployeeData empt, string userId, string password, string userRole, string userState)
        {
            // Slots 0 to 15 hold the procedure's parameters and slot 16 its return value. The
            // names must match the procedure's, because stored procedure parameters bind by name.
            SqlParameter[] arParameters = new SqlParameter[17];

            // A null entity returns 0 before any parameter is assigned.
            if (empt == null) return 0;
            // The entity must carry at least one row, although the values come from its
            // properties.
            if (empt.EmployeeTable.Rows.Count == 0) return 0;

            #region SqlParameter

            arParameters[0] = new SqlParameter("@EmptNo", SqlDbType.NVarChar, 18);
            arParameters[1] = new SqlParameter("@EmptName", SqlDbType.NVarChar, 50);
            arParameters[2] = new SqlParameter("@EmptDeptId", SqlDbType.NVarChar, 18);
            // @EmptJobId, @EmptStetus, @userRole and @userState are SmallInt. The string userRole
            // and userState values are converted when the command runs, so "3" is sent as 3.
            arParameters[3] = new SqlParameter("@EmptJobId", SqlDbType.SmallInt);
            arParameters[4] = new SqlParameter("@Addr", SqlDbType.NVarChar, 60);
            arParameters[5] = new SqlParameter("@Tel", SqlDbType.NVarChar, 40);
            arParameters[6] = new SqlParameter("@PhoneExt", SqlDbType.NVarChar, 50);
            arParameters[7] = new SqlParameter("@EmptStetus", SqlDbType.SmallInt);
            arParameters[8] = new SqlParameter("@ModifyBy", SqlDbType.NVarChar, 18);
            arParameters[9] = new SqlParameter("@Remark", SqlDbType.NVarChar, 500);
            arParameters[10] = new SqlParameter("@UserId", SqlDbType.NVarChar, 35);
            arParameters[11] = new SqlParameter("@UserPassword", SqlDbType.NVarChar, 32);
            arParameters[12] = new SqlParameter("@UserName", SqlDbType.NVarChar, 20);
            arParameters[13] = new SqlParameter("@userRole", SqlDbType.SmallInt);
            arParameters[14] = new SqlParameter("@userState", SqlDbType.SmallInt);
            arParameters[15] = new SqlParameter("@EMP_PHONE_SMSSERVICE", SqlDbType.Bit);
            arParameters[16] = new SqlParameter("@return", SqlDbType.Int);
            #endregion

            if (empt != null)
            {
                #region assignment parameter:
                // Required fields are copied as they are. Only the optional ones below are
                // switched to DBNull when empty.
                arParameters[0].Value = empt.EmpEmpNo;
                arParameters[1].Value = empt.EmpName;
                arParameters[2].Value = empt.EmpDeptNo;
                arParameters[3].Value = empt.EmpJobNo;
                arParameters[4].Value = empt.EmpAddr;
                arParameters[5].Value = empt.EmpPhoneNo;
                // Empty optional strings are sent as NULL rather than "", so the procedure can
                // tell "not given" from a blank value.
                if (string.IsNullOrEmpty(empt.PhoneExt))
                {
                    arParameters[6].Value = DBNull.Value;
                }
                else
                {
                    arParameters[6].Value = empt.PhoneExt;
                }
                arParameters[7].Value = empt.EmpStatusCd;
                // @ModifyBy takes the entity's EmpLstMaintBy value, and @Remark on the next line
                // takes EmpDesc.
                arParameters[8].Value = empt.EmpLstMaintBy;
                arParameters[9].Value = empt.EmpDesc;
                if (string.IsNullOrEmpty(userId))
                {
                    arParameters[10].Value = DBNull.Value;
                }
                else
                {
                    arParameters[10].Value = userId;
                }
                if (string.IsNullOrEmpty(password))
                {
                    arParameters[11].Value = DBNull.Value;
                }
                else
                {
                    arParameters[11].Value = password;
                }
                // @UserName is always NULL here. The login name is not set by this method.
                arParameters[12].Value = DBNull.Value;
                if (string.IsNullOrEmpty(userRole))
                {
                    arParameters[13].Value = DBNull.Value;
                }
                else
                {
                    arParameters[13].Value = userRole;
                }
                if (string.IsNullOrEmpty(userState))
                {
                    arParameters[14].Value = DBNull.Value;
                }
                else
                {
                    arParameters[14].Value = userState;
                }
                // Sent as the Bit parameter @EMP_PHONE_SMSSERVICE.
                arParameters[15].Value = empt.EmpPhoneSMSService;
                // The procedure's RETURN value is read only in the catch, to tell a duplicate from
                // other errors.
                arParameters[16].Direction = ParameterDirection.ReturnValue;
                #endregion
                try
                {
                    // The row count is ignored, so any call that does not throw returns 1.
                    database.ExecuteNonqueryWithParam(CommandType.StoredProcedure, UPDATE_EMPLOYEE, arParameters);
                    return 1;
                }
                catch
                {
                    // The return value may be unset when the call threw, so it is checked for an
                    // int before the cast.
                    if (arParameters[16].Value is int && (int)arParameters[16].Value == 2)
                    {
                        return 2;
                    }
                    return 0;
                }
            }

            return 0;
        }

        /// <summary>
        /// 增加员工明细
        /// </summary>
        /// <param name="empt">增加员工实体</param>
        /// <returns>0错误，1成功，2重复</returns>
        public int InsertEmployee(EmployeeData empt, string userId, string password, string userRole, string userState)
        {
            // The parameter layout is the same as in UpdateEmployee, except that slot 8 is
            // @CreateBy instead of @ModifyBy. The procedure called is InsertEmployee.
            SqlParameter[] arParameters = new SqlParameter[17];
            if (empt == null) return 0;

            // As in UpdateEmployee, an entity with no rows returns 0 before any parameter is set.
            if (empt.EmployeeTable.Rows.Count == 0) return 0;

            #region SqlParameter
            arParameters[0] = new SqlParameter("@EmptNo", SqlDbType.NVarChar, 18);
            arParameters[1] = new SqlParameter("@EmptName", SqlDbType.NVarChar, 50);
            arParameters[2] = new SqlParameter("@EmptDeptId", SqlDbType.NVarChar, 18);
            arParameters[3] = new SqlParameter("@EmptJobId", SqlDbType.SmallInt);
            arParameters[4] = new SqlParameter("@Addr", SqlDbType.NVarChar, 60);
            arParameters[5] = new SqlParameter("@Tel", SqlDbType.NVarChar, 40);
            arParameters[6] = new SqlParameter("@PhoneExt", SqlDbType.NVarChar, 50);
            arParameters[7] = new SqlParameter("@EmptStetus", SqlDbType.SmallInt);
            arParameters[8] = new SqlParameter("@CreateBy", SqlDbType.NVarChar, 18);
            arParameters[9] = new SqlParameter("@Remark", SqlDbType.NVarChar, 500);
            arParameters[10] = new SqlParameter("@UserId", SqlDbType.NVarChar, 35);
            arParameters[11] = new SqlParameter("@UserPassword", SqlDbType.NVarChar, 32);
            arParameters[12] = new SqlParameter("@UserName", SqlDbType.NVarChar, 20);
            arParameters[13] = new SqlParameter("@UserRole", SqlDbType.SmallInt);
            arParameters[14] = new SqlParameter("@UserState", SqlDbType.SmallInt);
            arParameters[15] = new SqlParameter("@EMP_PHONE_SMSSERVICE", SqlDbType.Bit);
            arParameters[16] = new SqlParameter("@return", SqlDbType.Int);
            #endregion

            if (empt != null)
            {
                #region assignment parameter:
                arParameters[0].Value = empt.EmpEmpNo;
                arParameters[1].Value = empt.EmpName;
                arParameters[2].Value = empt.EmpDeptNo;
                arParameters[3].Value = empt.EmpJobNo;
                arParameters[4].Value = empt.EmpAddr;
                arParameters[5].Value = empt.EmpPhoneNo;
                if (string.IsNullOrEmpty(empt.PhoneExt))
                {
                    arParameters[6].Value = DBNull.Value;
                }
                else
                {
                    arParameters[6].Value = empt.PhoneExt;
                }

                arParameters[7].Value = empt.EmpStatusCd;
                // The creator sent as @CreateBy is read from EmpLstMaintBy. No separate create-by
                // property is used.
                arParameters[8].Value = empt.EmpLstMaintBy;
                arParameters[9].Value = empt.EmpDesc;
                if (string.IsNullOrEmpty(userId))
                {
                    arParameters[10].Value = DBNull.Value;
                }
                else
                {
                    arParameters[10].Value = userId;
                }
                if (string.IsNullOrEmpty(password))
                {
                    arParameters[11].Value = DBNull.Value;
                }
                else
                {
                    arParameters[11].Value = password;
                }
                // The login name is never passed. It is always NULL.
                arParameters[12].Value = DBNull.Value;
                if (string.IsNullOrEmpty(userRole))
                {
                    arParameters[13].Value = DBNull.Value;
                }
                else
                {
                    arParameters[13].Value = userRole;
                }
                if (string.IsNullOrEmpty(userState))
                {
                    arParameters[14].Value = DBNull.Value;
                }
                else
                {
                    arParameters[14].Value = userState;
                }
                arParameters[15].Value = empt.EmpPhoneSMSService;
                arParameters[16].Direction = ParameterDirection.ReturnValue;
                #endregion
                try
                {
                    // Any completed call returns 1. In the catch, a procedure return value of 2
                    // maps to 2, and anything else maps to 0.
                    database.ExecuteNonqueryWithParam(CommandType.StoredProcedure, INSERT_EMPLOYEE, arParameters);
                    return 1;
                }
                catch
                {
                    if (arParameters[16].Value is int && (int)arParameters[16].Value == 2)
                    {
                        return 2;
                    }
                    return 0;

                }
            }
            return 0;
        }

        /// <summary>
        /// Returns every users row linked to the employee. A null id becomes "" and matches
        /// nothing, giving an empty table.
        /// </summary>
        public DataTable GetUserInfoByEmployeeId(string EmployeeId)
        {
            // Because the table starts out empty, an error that HandleException swallows still
            // returns an empty table, not null.
            DataTable dt = new DataTable();

            try
            {
                SqlParameter[] arParams = new SqlParameter[] { new SqlParameter("@EmployeeId", EmployeeId ?? string.Empty) };
                database.LoadData(CommandType.Text, "select * from users where user_emp_key = @EmployeeId", ref dt, arParams);
            }
            catch (Exception ex)
            {
                if (ExceptionManager.HandleException(ex, "CRMS")) throw ex;
            }

            return dt;

        }

        /// <summary>
        /// Like GetUserInfoByEmployeeId, but only id, password, role description and state. The
        /// left join keeps users whose role has no user_role row.
        /// </summary>
        public DataTable GetUserInfoByEmployeeId2(string EmployeeId)
        {
            DataTable dt = new DataTable();

            try
            {
                SqlParameter[] arParams = new SqlParameter[] { new SqlParameter("@EmployeeId", EmployeeId ?? string.Empty) };
                // USER_STATE_CD comes back as the raw code. Only the role is turned into text,
                // through UR_DESC.
                database.LoadData(CommandType.Text, "select USER_ID,USER_PASSWORD,UR_DESC,USER_STATE_CD from users u left join user_role r on u.user_role_id = ur_id where user_emp_key = @EmployeeId", ref dt, arParams);
            }
            catch (Exception ex)
            {
                if (ExceptionManager.HandleException(ex, "CRMS")) throw ex;
            }

            return dt;
        }

        /// <summary>
        /// 删除指定员工（做删除标志）
        /// </summary>
        /// <param name="employeeId">要删除的员工ID</param>
        /// <returns></returns>
        public int DeleteEmployee(string[] employeeId)
        {
            // One OR term is built per id, with parameter names taken from the loop index. The
            // same text serves both updates below.
            string delWhere = string.Empty;
            for (int i = 0; i < employeeId.Length; i++)
            {
                // For two ids this builds " EMP_EMP_NO = @EmpNo0 OR  EMP_EMP_NO = @EmpNo1 OR ".
                // The trailing "OR " is cut off below.
                delWhere += " EMP_EMP_NO = @EmpNo" + i + " OR ";
            }
            // An empty array produces no terms, so 1 is returned without opening a connection.
            if (string.IsNullOrEmpty(delWhere))
                return 1;
            // Keeps the text up to the last "OR", leaving only a trailing space.
            delWhere = delWhere.Substring(0, delWhere.LastIndexOf("OR",delWhere.Length));
            // int.MinValue is returned when an error is rolled back and HandleException swallows
            // it.
            int result = int.MinValue;
            System.Data.Common.DbConnection conn = database.Conn;
            // The connection is opened here and closed in finally, so that ExecuteDelete can run
            // both statements on it under one transaction.
            conn.Open();
            System.Data.Common.DbTransaction trans = conn.BeginTransaction();
            try
            {
                // Only the column name is swapped, so the @EmpNoN names still line up with the
                // parameters added in ExecuteDelete.
                ExecuteDelete(trans, " update Users set user_del_fg = 1 where " + delWhere.Replace("EMP_EMP_NO", "USER_EMP_KEY"), employeeId);
                // The users update runs first, and its count is discarded. The result is the
                // number of EMPLOYEE rows flagged, which is smaller than the number of ids when
                // some ids match no row.
                result = ExecuteDelete(trans, " update EMPLOYEE set emp_del_fg = 1 WHERE " + delWhere, employeeId);
                trans.Commit();
            }
            catch (Exception ex)
            {
                // Rollback also undoes the users flags, so neither update is kept without the
                // other.
                trans.Rollback();
                if (ExceptionManager.HandleException(ex, "CRMS")) throw ex;
            }
            finally
            {
                // The transaction is disposed before the connection is closed.
                trans.Dispose();
                conn.Close();
            }
            return result;
        }

        private static int ExecuteDelete(System.Data.Common.DbTransaction trans, string sql, string[] employeeId)
        {
            using (System.Data.Common.DbCommand cmd = trans.Connection.CreateCommand())
            {
                // SqlClient refuses to run a command on a connection with an open transaction
                // unless the command is enlisted in that transaction.
                cmd.Transaction = trans;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = sql;
                for (int i = 0; i < employeeId.Length; i++)
                {
                    System.Data.Common.DbParameter p = cmd.CreateParameter();
                    p.ParameterName = "@EmpNo" + i;
                    p.DbType = DbType.String;
                    p.Value = employeeId[i] ?? string.Empty;
                    cmd.Parameters.Add(p);
                }
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// One employee with its department and job descriptions resolved by scalar subqueries. A
        /// missing code yields NULL text rather than dropping the row.
        /// </summary>
        public DataTable GetEmployeeExtendById(string key)
        {
            // Each scalar subquery must find at most one code_descr row for its type and code.
            // Otherwise SQL Server raises an error for that subquery.
            StringBuilder cmdString = new StringBuilder();

            cmdString.Append("select emp_emp_no,Emp_dept_No,");
            cmdString.Append(" emp_dept_Text = (select cde_code_descr ");
            cmdString.Append(" from code_descr where cde_int_typ_cd = 'DEPARTMENT' and cde_code = emp_dept_no),");

            cmdString.Append(" emp_job_cd,emp_job_text = (select cde_code_descr from code_descr");
            cmdString.Append(" where cde_int_typ_cd='EMP_JOB_CD' and cde_code=emp_job_cd),");

            // Only these columns come back. The descriptions appear under the emp_dept_Text and
            // emp_job_text aliases.
            cmdString.Append(" emp_name,emp_addr,emp_phone_no,emp_email");
            cmdString.Append(" from employee where emp_emp_no=@key");

            DataTable dt = new DataTable();
            try
            {
                // A null key is sent as an empty string rather than NULL.
                SqlParameter[] arParams = new SqlParameter[] { new SqlParameter("@key", key ?? string.Empty) };
                database.LoadData(CommandType.Text, cmdString.ToString(), ref dt, arParams);
            }
            catch (Exception ex)
            {
                if (ExceptionManager.HandleException(ex, "CRMS")) throw ex;
            }
            // If HandleException swallows an error, the empty table created above is returned.
            return dt;
        }
        #endregion
    }
}
