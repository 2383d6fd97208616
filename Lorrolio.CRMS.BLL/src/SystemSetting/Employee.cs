/*
 * Business layer for employees, with every call going through the data-access Employee object held
 * in EmpOption. The read methods create an empty EmployeeData and let the data layer fill it. Some
 * of them also read the linked system-user row into out strings, turning DBNull into "". In those
 * read methods, an exception goes to ExceptionManager and is thrown again only when that handler
 * returns true; otherwise the caller gets whatever was filled before the failure. The search,
 * insert, update, delete and extended-info methods have no such handling, so their failures reach
 * the caller.
 */
using System;
using System.Data;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.BLL.SystemSetting
{

	public class Employee
	{
		/// <summary>
		/// The data layer shared by all methods except the two SearchEmployee overloads, which each
		/// build their own instance.
		/// </summary>
		private Lorrolio.CRMS.DAL.SystemSetting.Employee EmpOption = new Lorrolio.CRMS.DAL.SystemSetting.Employee();

		/// <summary>
		/// 取得当前雇员
		/// </summary>
		public EmployeeData GetEmployee()
		{			
			EmployeeData emp = new EmployeeData();

			// When HandleException returns false the exception is swallowed, and the possibly
			// empty emp is still returned.
			try
			{
				// The data layer fills the passed object in place rather than returning a new one.
				EmpOption.GetEmployee(emp);
			}
			catch (Exception ex)
			{
				if (ExceptionManager.HandleException(ex, "CRMS"))
				{
					throw ex;
				}
			}

			return emp;
		}

		/// <summary>
		/// 通过雇员Id,取得雇员信息
		/// </summary>
		/// <param name="id">雇员Id</param>
		/// <param name="userId">系统用户Id</param>
		/// <param name="pwd">系统用户密码</param>
		/// <returns>雇员数据</returns>
		public EmployeeData GetEmployeeById(string id, out string userId, out string pwd)
		{		
			EmployeeData empData = new EmployeeData();
			// Out parameters must be assigned before any exit, so they start as "" and stay "" if
			// the lookups throw and the exception is swallowed.
			userId = "";
			pwd = "";
			DataTable dt = null;

			try
			{
				// Two separate reads: the employee's own fields into empData, then the system-user
				// row linked to the same employee id.
				EmpOption.GetEmployeeById(empData, id);
				dt = EmpOption.GetUserInfoByEmployeeId(id);
				// An employee with no system user gets empty strings rather than an error.
				if (dt.Rows.Count == 0)
				{
					userId = "";
					pwd = "";
				}
				else
				{
					// Only the first row is read; a DBNull column becomes "" instead of the text
					// "".
					userId = dt.Rows[0]["USER_ID"] is DBNull?"":dt.Rows[0]["USER_ID"].ToString();
					pwd = dt.Rows[0]["USER_PASSWORD"] is DBNull?"":dt.Rows[0]["USER_PASSWORD"].ToString();
				}
			}
			catch (Exception ex)
			{
				if (ExceptionManager.HandleException(ex, "CRMS"))
				{
					throw ex;
				}
			}

			return empData;
		}

		/// <summary>
		/// 通过雇员Id,取得雇员信息
		/// </summary>
		/// <param name="id">雇员Id</param>
		/// <param name="userId">系统用户Id</param>
		/// <param name="pwd">系统用户密码</param>
		/// <param name="userRole">系统用户角色Id</param>
		/// <param name="userState">系统用户状态</param>
		/// <returns>雇员数据</returns>
		public EmployeeData GetEmployeeById(string id, out string userId, out string pwd, out string userRole, out string userState)
		{		
			EmployeeData empData = new EmployeeData();
			userId = "";
			pwd = "";
			userRole = "";
            userState = "";
			DataTable dt = null;

			try
			{
				EmpOption.GetEmployeeById(empData, id);
				dt = EmpOption.GetUserInfoByEmployeeId(id);
				if (dt.Rows.Count == 0)
				{
					userId = "";
					pwd = "";
					userRole = "";
                    userState = "";
				}
				else
				{
					userId = dt.Rows[0]["USER_ID"] is DBNull?"":dt.Rows[0]["USER_ID"].ToString();
					pwd = dt.Rows[0]["USER_PASSWORD"] is DBNull?"":dt.Rows[0]["USER_PASSWORD"].ToString();
					// The column lookup on a DataRow falls back to a case-insensitive match, so
					// these lower-case names find the columns.
					userRole = dt.Rows[0]["user_role_id"] is DBNull?"":dt.Rows[0]["user_role_id"].ToString();
                    userState = dt.Rows[0]["user_state_cd"] is DBNull ? "" : dt.Rows[0]["user_state_cd"].ToString();
				}
			}
			catch (Exception ex)
			{
				if (ExceptionManager.HandleException(ex, "CRMS"))
				{
					throw ex;
				}
			}

			return empData;
		}

        /// <summary>
        /// 通过雇员Id,取得雇员信息（角色为角色描述）
        /// </summary>
        /// <param name="id">雇员Id</param>
        /// <param name="userId">系统用户Id</param>
        /// <param name="pwd">系统用户密码</param>
        /// <param name="userRole">系统用户角色描述</param>
        /// <param name="userState">系统用户状态</param>
        /// <returns>雇员数据</returns>
        public EmployeeData GetEmployeeById2(string id, out string userId, out string pwd, out string userRole, out string userState)
        {
            EmployeeData empData = new EmployeeData();
            userId = "";
            pwd = "";
            userRole = "";
            userState = "";
            DataTable dt = null;

            try
            {
                EmpOption.GetEmployeeById(empData, id);
                // Uses the second user-info query, whose row carries the role description UR_DESC
                // instead of the role id.
                dt = EmpOption.GetUserInfoByEmployeeId2(id);
                if (dt.Rows.Count == 0)
                {
                    userId = "";
                    pwd = "";
                    userRole = "";
                    userState = "";
                }
                else
                {
                    userId = dt.Rows[0]["USER_ID"] is DBNull ? "" : dt.Rows[0]["USER_ID"].ToString();
                    pwd = dt.Rows[0]["USER_PASSWORD"] is DBNull ? "" : dt.Rows[0]["USER_PASSWORD"].ToString();
					userRole = dt.Rows[0]["UR_DESC"] is DBNull ? "" : dt.Rows[0]["UR_DESC"].ToString();
                    userState = dt.Rows[0]["USER_STATE_CD"] is DBNull ? "" : dt.Rows[0]["USER_STATE_CD"].ToString();
                }
            }
            catch (Exception ex)
            {
                if (ExceptionManager.HandleException(ex, "CRMS"))
                {
                    throw ex;
                }
            }

            return empData;
        }
		
		/// <summary>
		/// 通过部门取得雇员信息
		/// </summary>
		/// <param name="deptId">部门Id</param>
		public EmployeeData GetEmployeeByDepartmentId(string deptId)
		{
			EmployeeData emp = new EmployeeData();

			try
			{
				// The data layer fills emp from the department id; the lookup is by department,
				// not by employee.
				EmpOption.GetEmployeeByDepartmentId(emp, deptId);
			}
			catch (Exception ex)
			{
				if (ExceptionManager.HandleException(ex, "CRMS"))
				{
					throw ex;
				}
			}

			return emp;
		}

		/// <summary>
		/// 查询雇员
		/// </summary>
		/// <param name="parms">查询条件</param>
		public DataTable SearchEmployee(System.Collections.Hashtable parms)
		{
			// 查询
			Lorrolio.CRMS.DAL.SystemSetting.Employee empt = new Lorrolio.CRMS.DAL.SystemSetting.Employee();			
			// Returns the data layer's table as is; no ExceptionManager handling here, so a
			// failure reaches the caller.
			return empt.SearchEmployee(parms);
		}

		/// <summary>
		/// 查询雇员
		/// </summary>
		/// <param name="parms">查询条件</param>
		/// <param name="isSales"></param>
		public DataTable SearchEmployee(System.Collections.Hashtable parms, string isSales)
		{
			// 查询
			Lorrolio.CRMS.DAL.SystemSetting.Employee empt = new Lorrolio.CRMS.DAL.SystemSetting.Employee();			
			return empt.SearchEmployee(parms, isSales);
		}

		/// <summary>
		/// 更新雇员
		/// </summary>
		public int UpdateEmployee(EmployeeData empt, string userId, string pwd, string userRole, string userState)
        {
			// Passes the result straight through, and with it any exception; the user-account
			// values travel with the employee data.
			return EmpOption.UpdateEmployee(empt, userId, pwd, userRole, userState);
		}

		/// <summary>
		/// 添加雇员信息
		/// </summary>
		public int InsertEmployee(EmployeeData empt, string userId, string pwd, string userRole, string userState)
		{
			return EmpOption.InsertEmployee(empt, userId, pwd, userRole, userState);
		}

		public bool DeleteEmployee(string[] emplIds)
		{
            int i = EmpOption.DeleteEmployee(emplIds);

            // True when the data layer reports at least one affected row, for example 2 gives true
            // and 0 gives false.
            return i > 0 ? true : false;
		}

		/// <summary>
		/// 根据员工号获取员工信息
		/// </summary>
		/// <param name="key">员工号</param>
		/// <returns>员工信息</returns>
		public Lorrolio.CRMS.Common.EmployeeExtend GetEmployeeExtendById(string key)
		{
			// Returns null when the key matches no row, so callers must check before using the
			// result.
			DataTable dt = EmpOption.GetEmployeeExtendById(key);
			Lorrolio.CRMS.Common.EmployeeExtend loginResult = null;
			if(dt.Rows.Count>0)
			{
				loginResult = new EmployeeExtend();
				loginResult.EmployeeId = dt.Rows[0]["emp_emp_no"]==null?string.Empty:dt.Rows[0]["emp_emp_no"].ToString();
				loginResult.DepartId = dt.Rows[0]["Emp_dept_No"]==null?string.Empty:dt.Rows[0]["Emp_dept_No"].ToString();
				loginResult.DepartText = dt.Rows[0]["emp_dept_Text"]==null?string.Empty:dt.Rows[0]["emp_dept_Text"].ToString();
				// Job is the only numeric field: DBNull becomes 0, and any other value goes
				// through Convert.ToInt32.
				loginResult.Job = dt.Rows[0]["emp_job_cd"] is DBNull?0:Convert.ToInt32(dt.Rows[0]["emp_job_cd"]);
				loginResult.JobText = dt.Rows[0]["emp_job_text"]==null?string.Empty:dt.Rows[0]["emp_job_text"].ToString();
				loginResult.Name = dt.Rows[0]["emp_name"]==null?string.Empty:dt.Rows[0]["emp_name"].ToString();
				loginResult.Phone = dt.Rows[0]["emp_phone_no"]==null?string.Empty:dt.Rows[0]["emp_phone_no"].ToString();
				loginResult.Address = dt.Rows[0]["emp_addr"]==null?string.Empty:dt.Rows[0]["emp_addr"].ToString();
				loginResult.Email = dt.Rows[0]["emp_email"]==null?string.Empty:dt.Rows[0]["emp_email"].ToString();
			}
			return loginResult;
		}
	}
}
