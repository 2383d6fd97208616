/*
 * Authenticates users and loads their profile. LoginUser asks UserDA for a numeric login result
 * and maps it to a localized message from the resource manager. Only on success does it build a
 * UserDO through GetMyUserByID, which copies fixed columns from the first row of the USER table.
 * The remaining methods forward profile and password updates to UserDA.
 */
using System;
using System.Text;
using System.Data;
using Lorrolio.CRMS.DAL;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomerData;
using static Lorrolio.CRMS.Common.Resources.ResourceManager;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.BLL
{
    public class UserBA
    {
        /// <summary>
        /// 验证登录，判断的结果是用户是否存在，密码是否正确，用户是否可用
        /// </summary> 
        /// <param name="strUserName">登录用户名</param>
        /// <param name="strPwd">登录密码</param>
        /// <param name="errMsg">返回提示信息</param>
        /// <param name="user">登录成功时返回的用户信息</param>
        /// <returns>true/false</returns>
        public bool LoginUser(string strUserName, string strPwd, ref string errMsg, ref UserDO user)
        {
            bool success = true;
            try
            {
                // Result codes 1 through 5 each have their own LOGIN_000n message and only 1
                // counts as success. Any other value gets the generic INFOR_0006 message.
                int result = UserDA.LoginUser(strUserName, strPwd);

                switch (result)
                {
                    case 1:
                        errMsg = Resource.GetString("LOGIN_0001");
                        // The profile is loaded with the trimmed user name, whereas the login
                        // check above received the name untrimmed.
                        user = GetMyUserByID(strUserName.Trim());
                        success = true;
                        break;
                    case 2:
                        errMsg = Resource.GetString("LOGIN_0002");
                        success = false;
                        break;
                    case 3:
                        errMsg = Resource.GetString("LOGIN_0003");
                        success = false;
                        break;
                    case 4:
                        errMsg = Resource.GetString("LOGIN_0004");
                        success = false;
                        break;
                    case 5:
                        errMsg = Resource.GetString("LOGIN_0005");
                        success = false;
                        break;
                    default:
                        success = false;
                        errMsg = Resource.GetString("INFOR_0006");
                        break;
                }
            }
            catch (Exception ex)
            {
                // On an exception, errMsg and user keep whatever values the caller passed in.
                // HandleException decides whether to rethrow; otherwise false is returned.
                success = false;

                if (ExceptionManager.HandleException(ex, "CRMS"))
                {
                    throw;
                }
            }

            return success;

        }

        /// <summary>
        /// 获得当前用户信息
        /// </summary>
        /// <returns></returns> 
        public UserDO GetMyUserByID(string userID)
        {
            UserDO user = new UserDO();

            // The dataset must contain a USER table with at least one row; an empty table makes
            // Rows[0] throw.
            DataSet ds = UserDA.GetUserByID(userID);


            DataRow rw = ds.Tables["USER"].Rows[0];

            // UserID comes from the argument, not the row; every other field is read by column
            // name through Method.GetStringVaule.
            user.UserID = userID;
            user.UserName = Method.GetStringVaule(rw["user_name"]);
            user.RoleID = Method.GetStringVaule(rw["user_role_id"]);
            user.RoleName = Method.GetStringVaule(rw["ur_desc"]);
            user.EmployeeID = Method.GetStringVaule(rw["user_emp_key"]);
            user.EmployeeName = Method.GetStringVaule(rw["emp_name"]);
            user.PhoneNo = Method.GetStringVaule(rw["emp_phone_no"]);
            user.PhoneEXT = Method.GetStringVaule(rw["emp_phone_ext"]);
            user.DepartmantID = Method.GetStringVaule(rw["emp_dept_no"]);
            user.DepartmantName = Method.GetStringVaule(rw["department"]);
            user.JobID = Method.GetStringVaule(rw["emp_job_cd"]);
            user.JobName = Method.GetStringVaule(rw["job"]);
            user.Address = Method.GetStringVaule(rw["emp_addr"]);
            user.GroupID = Method.GetStringVaule(rw["user_grp_id"]);

            return user;
        }

        /// <summary>
        /// 修改用户的显示信息
        /// </summary>
        /// <param name="phone"></param>
        /// <param name="phoneExt"></param>
        /// <param name="address"></param>
        /// <param name="employeeID"></param>
        /// <returns></returns>
        public bool UpdateEmployeeInfo(string phone, string phoneExt ,string address, string employeeID)
        {
            return UserDA.UpdateEmployeeInfo(phone, phoneExt, address, employeeID );
        }

        /// <summary>
        /// 修改用户密码
        /// </summary>
        /// <param name="oldPassword"></param>
        /// <param name="password"></param>
        /// <param name="userID"></param>
        /// <returns></returns>
        public bool UpdateUserPassword(string oldPassword, string password, string userID)
        {
            // Both the old and the new password go to UserDA, and its boolean result is returned
            // unchanged.
            return UserDA.UpdateUserPassword(oldPassword, password, userID);
        }
    }
}
