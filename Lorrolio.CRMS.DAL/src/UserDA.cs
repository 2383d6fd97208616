/*
 * Data access for operators, all through one static SqlHelper. It checks a login through a stored
 * procedure, loads a user's profile, and updates the user's own employee contact fields and
 * password. Each method builds its SqlParameter array, runs one command and turns the outcome into
 * an int, DataSet or bool.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Xml.Serialization;

using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL
{
	/// <summary>
	/// 描述: 操作员登录DAL
	/// </summary>
	public class UserDA
	{
		private static Lorrolio.CRMS.Common.SqlHelper database = Lorrolio.CRMS.Common.SqlHelper.GetInstance();
        public UserDA()
		{
		}


		public static  int LoginUser(string strUserName,string strPwd)
		{
			//定义sproc
			string strSprocName = "LoginValidate";

			//定义参数集
			SqlParameter[] arParms = new SqlParameter[] 
			{
				new SqlParameter("@userName",SqlDbType.NVarChar,20),
				new SqlParameter("@password",SqlDbType.NVarChar,32),
				new SqlParameter("@result",SqlDbType.Int,4)
			};
			
			//初始化参数集			
			arParms[0].Value = strUserName;
			arParms[1].Value = strPwd;
			// Without the Output direction the procedure's value would not be copied back into
			// this parameter after execution.
			arParms[2].Direction = ParameterDirection.Output;	
			arParms[2].Value = 0;

			//执行
			database.ExecuteNonqueryWithParam(CommandType.StoredProcedure, strSprocName, arParms);		

			//返回结果	
			return Convert.ToInt32(((SqlParameter)arParms.GetValue(2)).Value);
		}

        /// <summary>
        /// Users join employee, role, job code and department code with inner joins, so a user
        /// lacking any of these matches returns no rows.
        /// </summary>
        static readonly string GET_USER_BY_ID = "select u.user_id,u.user_name,u.user_emp_key,e.emp_name,u.user_role_id,r.ur_desc, u.user_grp_id ,e.emp_addr,e.emp_phone_no,e.emp_phone_ext,e.emp_dept_no,d.cde_code_descr department,e.emp_job_cd,j.cde_code_descr job from users u, employee e,user_role r, (select cde_code,cde_code_descr from code_descr where cde_int_typ_cd = 'EMP_JOB_CD') j, (select cde_code,cde_code_descr from code_descr where cde_int_typ_cd = 'DEPARTMENT') d where u.user_emp_key = e.emp_emp_no and u.user_role_id = r.ur_id and e.emp_job_cd = j.cde_code and e.emp_dept_no = d.cde_code and u.user_id = @userID";
        /// <summary>
        /// 根据用户ID返回用户信息
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public static DataSet GetUserByID(string userID)
        {
            DataSet infoSet = new DataSet();

            SqlParameter[] arParms = new SqlParameter[] 
			                         {
				                         new SqlParameter("@userID",userID)
			                         };

            // The rows land in a table named "USER" inside the returned DataSet.
            database.LoadData(CommandType.Text, GET_USER_BY_ID, infoSet, "USER", arParms);
            return infoSet;
        }

        /// <summary>
        /// Returns false on any exception, but true whenever the statement runs, even if no
        /// employee matched the ID.
        /// </summary>
        public static bool UpdateEmployeeInfo(string phone, string phoneExt, string address, string employeeID)
        {
            string sqlStr = "update employee set emp_phone_no=@phone,emp_phone_ext=@phoneExt,emp_addr=@address where EMP_EMP_NO = @employeeID";

            SqlParameter[] arParams = new SqlParameter[] 
                { 
                    new SqlParameter("@phone",SqlDbType.NVarChar),
                    new SqlParameter("@phoneExt",SqlDbType.Int),
                    new SqlParameter("@address",SqlDbType.NVarChar),
                    new SqlParameter("@employeeID",SqlDbType.NVarChar)
                };

            arParams[0].Value = phone;
            // An empty extension is stored as NULL. Any other text is sent to an Int parameter, so
            // a non-numeric value fails at execution and the method returns false.
            if (phoneExt == "")
            {
                arParams[1].Value = DBNull.Value;
            }
            else
            {
                arParams[1].Value = phoneExt;
            }
            arParams[2].Value = address;
            arParams[3].Value = employeeID;

            try
            {
                database.ExecuteNonqueryWithParam(sqlStr, arParams);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Because the old password is part of the WHERE clause, the row changes only when it
        /// matches. Success means exactly one row was affected, so a wrong old password gives zero
        /// rows and false. Null arguments are sent as empty strings.
        /// </summary>
        public static bool UpdateUserPassword(string oldPassword, string password, string userID)
        {
            string sqlStr = "update users set user_password = @password where user_id = @userID and user_password = @oldPassword";

            SqlParameter[] arParams = new SqlParameter[] 
                { 
                    new SqlParameter("@password",SqlDbType.NVarChar),
                    new SqlParameter("@userID",SqlDbType.NVarChar),
                    new SqlParameter("@oldPassword",SqlDbType.NVarChar)
                };

            arParams[0].Value = password ?? string.Empty;
            arParams[1].Value = userID ?? string.Empty;
            arParams[2].Value = oldPassword ?? string.Empty;
            try
            {
                int result = database.ExecuteNonqueryWithParam(sqlStr, arParams);
                if (result == 1)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
	}
}
