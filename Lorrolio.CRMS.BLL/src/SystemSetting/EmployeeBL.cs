/*
 * Business layer for employees and their login accounts, passing most reads and writes to
 * EmployeeDAL. Login checks the account in three steps, each failing with its own message key, and
 * the out overload for external callers delegates to the ref one. GetModel uses the session's user
 * when the employee number matches. Add refuses a login id that is already taken and assigns a new
 * employee number before inserting. GetCondition turns custom query values into a SQL condition on
 * employee alias E.
 */
using System;
using System.Data;
using System.Text;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 EmployeeBL (员工与登录用户)
    /// </summary>
    public class EmployeeBL
    {
        private readonly EmployeeDAL dal = new EmployeeDAL();

        /// <summary>
        /// 登录验证：用户是否存在，密码(MD5)是否正确，用户是否可用
        /// </summary>
        /// <param name="userName">登录帐号</param>
        /// <param name="password">MD5后的密码</param>
        /// <param name="msg">失败时返回提示信息的多语言键</param>
        /// <param name="user">成功时返回的用户信息</param>
        public bool LoginUser(string userName, string password, ref string msg, ref EMPLOYEE user)
        {
            // The order of checks decides which message is returned: unknown account, then wrong
            // password, then a state other than 0 (suspended). Passwords are compared ignoring
            // case, so an MD5 hex digest matches in either case. user is set only on success.
            EMPLOYEE model = dal.GetModelByUser(userName);
            if (model == null)
            {
                msg = "LoginPage_ErrorMsg_UserNotExist";
                return false;
            }
            if (!string.Equals(model.USER_PASSWORD, password, StringComparison.OrdinalIgnoreCase))
            {
                msg = "LoginPage_ErrorMsg_PasswordError";
                return false;
            }
            if (model.USER_STATE_CD != 0)
            {
                msg = "LoginPage_ErrorMsg_UserSuspended";
                return false;
            }
            msg = string.Empty;
            user = model;
            return true;
        }

        /// <summary>
        /// 登录验证 (外部服务调用；accessIndex 为在线版的访问标识，单一数据库时不参与验证)
        /// </summary>
        public bool LoginUser(string userName, string password, out string msg, out EMPLOYEE user, string accessIndex = null)
        {
            // Out parameters must be assigned before they can be passed by ref. accessIndex is not
            // passed on.
            msg = string.Empty;
            user = null;
            return LoginUser(userName, password, ref msg, ref user);
        }

        /// <summary>
        /// 按员工编号取实体
        /// </summary>
        public EMPLOYEE GetModel(string empNo)
        {
            // The logged-in user's employee gives back his own login (the employee may have others), so a page that reloads the session's user keeps him.
            EMPLOYEE own = System.Web.HttpContext.Current == null || System.Web.HttpContext.Current.Session == null ? null : System.Web.HttpContext.Current.Session["UserInfo"] as EMPLOYEE;
            // With no HTTP context, no session, no user in the session, or a different employee
            // number, the lookup is by employee number.
            return own != null && own.EMP_EMP_NO == empNo ? dal.GetModelByUser(own.USER_ID) : dal.GetModel(empNo);
        }

        /// <summary>
        /// 按登录帐号取实体
        /// </summary>
        public EMPLOYEE GetModelByUser(string userId)
        {
            return dal.GetModelByUser(userId);
        }

        /// <summary>
        /// 自动完成用：合乎条件的前 top 笔员工 (EMP_EMP_NO, EMP_NAME)
        /// </summary>
        /// <param name="where">员工栏位的条件，如 " EMP_NAME like N'张%' "</param>
        public DataTable GetListForautocomplete(string where, int top)
        {
            return dal.GetListForautocomplete(where, top);
        }

        /// <summary>
        /// 员工一览(分页)：条件、条件与排序所需的表连接、排序栏、计算笔数所需的表连接；recordCount 返回总笔数
        /// </summary>
        public DataTable GetEmployeeList(int pageSize, int pageIndex, ref int recordCount, string where, string joinStr, string orderBy, string countJoinStr)
        {
            return dal.GetEmployeeList(pageSize, pageIndex, ref recordCount, where, joinStr, orderBy, countJoinStr);
        }

        /// <summary>
        /// 员工一览(分页)：条件 (员工栏位 E.*) 与排序栏；recordCount 返回总笔数
        /// </summary>
        public DataTable GetEmployeeList(int pageSize, int pageIndex, ref int recordCount, string where, string orderBy)
        {
            // Empty strings are given for both join parameters, and a null orderBy is turned into
            // an empty string before the call.
            return dal.GetEmployeeList(pageSize, pageIndex, ref recordCount, where, string.Empty, orderBy ?? string.Empty, string.Empty);
        }

        /// <summary>
        /// 由客制查询的条件值组成查询条件 UQ_WhereString (员工模块的可查询列：9002001 姓名、9002002 登录帐号、9002003 部门)
        /// </summary>
        public void GetCondition(UserQuery userQuery, int moduleId)
        {
            StringBuilder where = new StringBuilder();
            if (userQuery.ListUserQueryDetail != null)
            {
                foreach (UserQueryDetail detail in userQuery.ListUserQueryDetail)
                {
                    if (string.IsNullOrEmpty(detail.UQD_ColumnValue))
                    {
                        continue;
                    }
                    // Quotes are doubled as in the other condition builder, and unknown ids add
                    // nothing. For a login value such as "ad", an EXISTS test on USERS is
                    // appended, linking USER_EMP_KEY to E.EMP_EMP_NO. An employee therefore
                    // matches when any of his accounts contains the value.
                    string value = detail.UQD_ColumnValue.Replace("'", "''");
                    switch (detail.UQD_ColumnID)
                    {
                        case 9002001:
                            where.Append(" AND E.EMP_NAME LIKE N'%" + value + "%'");
                            break;
                        case 9002002:
                            where.Append(" AND EXISTS (SELECT 1 FROM USERS U WHERE U.USER_EMP_KEY = E.EMP_EMP_NO AND U.USER_ID LIKE N'%" + value + "%')");
                            break;
                        case 9002003:
                            where.Append(" AND EXISTS (SELECT 1 FROM DEPT D WHERE D.DEPT_ID = E.EMP_DEPT_NO AND D.DEPT_NAME LIKE N'%" + value + "%')");
                            break;
                    }
                }
            }
            // UQ_WhereString is overwritten each time, and it becomes empty when no detail has a
            // value.
            userQuery.UQ_WhereString = where.ToString();
        }

        /// <summary>
        /// 员工姓名是否正确：正确时返回员工编号，否则返回空字串
        /// </summary>
        public string CheckValue(string empName)
        {
            // The name is trimmed so that surrounding spaces do not block a match. A null empName
            // throws here.
            return dal.GetEmpNoByName(empName.Trim());
        }
        /// <summary>
        /// 员工是否存在
        /// </summary>
        public bool Exists(string empNo)
        {
            return dal.Exists(empNo);
        }

        /// <summary>
        /// 登录帐号是否存在
        /// </summary>
        public bool UserExists(string userId)
        {
            return dal.UserExists(userId);
        }

        /// <summary>
        /// 修改密码(MD5)：0 旧密码错误，1 成功
        /// </summary>
        public int ChangePassword(string userId, string oldPassword, string newPassword)
        {
            // Any positive count from the data layer maps to 1, and 0 or less maps to 0.
            return dal.ChangePassword(userId, oldPassword, newPassword) > 0 ? 1 : 0;
        }

        /// <summary>
        /// 新增员工与登录帐号：0 失败，1 成功，2 登录帐号已存在；员工编号由系统产生
        /// </summary>
        public int Add(EMPLOYEE model)
        {
            // The login id is checked before a number is drawn, so a duplicate returns 2 without a
            // new employee number. A drawn number is written into model, so the caller sees it
            // even when Add returns 0.
            if (dal.UserExists(model.USER_ID))
            {
                return 2;
            }
            model.EMP_EMP_NO = dal.NewEmpNo();
            return dal.Add(model) ? 1 : 0;
        }

        /// <summary>
        /// 修改员工资料
        /// </summary>
        public bool Update(EMPLOYEE model)
        {
            return dal.Update(model);
        }
        /// <summary>
        /// 删除员工 (员工与登录帐号做删除标记)
        /// </summary>
        public void Delete(string empNo)
        {
            dal.Delete(empNo);
        }

        /// <summary>
        /// 可签核订单的员工：有 function 功能第 authorIndex 项操作 (ConstantEnum.Operate：6 复核、7 审批) 权限的员工
        /// </summary>
        public DataTable GetListForApproveOrder(int authorIndex, Lorrolio.CRMS.Entities.ConstantEnum.UserControl function)
        {
            // authorIndex is cast to ConstantEnum.Operate, and both enum names are passed as
            // strings. For example, 6 passes the name of Operate value 6. A value with no named
            // member passes its digits instead.
            return dal.GetListByRight(function.ToString(), ((Lorrolio.CRMS.Entities.ConstantEnum.Operate)authorIndex).ToString());
        }
    }
}
