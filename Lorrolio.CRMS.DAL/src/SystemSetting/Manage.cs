/*
 * Gives one shared object for reading and changing rows in the users table and in the role,
 * employee and code lookups joined to it. GetInstace creates the object on first use and returns
 * the same one after that; its SqlHelper comes from SqlHelper.GetInstance. Writes to users use
 * typed SqlParameters and report success only when exactly one row changed. Lookups build text SQL
 * with EscapeSql-escaped values and return DataTables or a DataSet.
 */
namespace Lorrolio.CRMS.DAL.SystemSetting
{
    public class Manage
    {
        /// <summary>
        /// This field holds the only instance; it stays null until the first call to GetInstace.
        /// </summary>
        private static Lorrolio.CRMS.DAL.SystemSetting.Manage manage; //单例引用

        //构造函数
        private Manage()
        {

        }

        /// <summary>
        /// 创建该组件的唯一实例
        /// </summary>
        /// <returns>该组件的唯一实例</returns>
        public static Lorrolio.CRMS.DAL.SystemSetting.Manage GetInstace()
        {
            // The object is created only on the first call, and every later call returns that same
            // object.
            if (manage == null)
            {
                manage = new Lorrolio.CRMS.DAL.SystemSetting.Manage();
            }
            return manage;
        }

        /// <summary>
        /// 获取数据库数据的实体
        /// </summary>
        private Lorrolio.CRMS.Common.SqlHelper database = Lorrolio.CRMS.Common.SqlHelper.GetInstance();

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubling single quotes keeps user ids inside their quoted literals in the text
            // queries below, so ab'c is sent as ab''c.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 获取初始值的数据集
        /// </summary>
        /// <returns></returns>
        public System.Data.DataSet GetInitData()
        {
            // Both selects run in one batch, so one round trip returns two result sets.
            string strSql = "begin " +
                             "select ur_id,ur_desc from user_role " +
                             "select cde_code,cde_code_descr from code_descr where cde_int_typ_cd = 'user_state_cd' " +
                          "end ";

            System.Data.DataSet data = new System.Data.DataSet();
            // The names follow the order of the selects: the first result, with ur_id and ur_desc,
            // becomes "role", and the second, with cde_code and cde_code_descr, becomes "state".
            string[] tables = { "role", "state" };
            database.LoadData(strSql, data, tables);
            return data;
        }

        /// <summary>
        /// 查询用户的信息
        /// </summary>
        /// <param name="userID">用户名</param>
        /// <param name="employeeName">人员姓名</param>
        /// <param name="roleID">角色ID</param>
        /// <param name="stateID">状态ID</param>
        /// <returns>返回查询结果</returns>
        public System.Data.DataTable GetUsersList(string userID, string employeeName, int roleID,int stateID)
        {
            System.Data.DataTable dataTable = new System.Data.DataTable();
            // The four filters are passed by position after the name "UserSearch", so their order
            // must stay userID, employeeName, roleID, stateID.
            database.LoadData("UserSearch", ref dataTable, userID, employeeName, roleID,stateID);
            return dataTable;
        } 

        /// <summary>
        /// 创建用户
        /// </summary>
        /// <param name="userID">用户名</param>
        /// <param name="password">密码</param>
        /// <param name="employeeID">人员ID</param>
        /// <param name="roleID">角色ID</param>
        /// <param name="stateID">状态ID</param>
        /// <returns>true:成功，false:失败</returns>
        public bool CreateUser(string userID, string password, string employeeID, int roleID, int stateID)
        {
            // The declared sizes bound the text values: 40 characters for the ids and 64 for the
            // password. SqlClient cuts a longer value to that length when it sends it.
            System.Data.SqlClient.SqlParameter[] parameters ={   

                new System.Data.SqlClient.SqlParameter("@userID", System.Data.SqlDbType.VarChar, 40), 
                new System.Data.SqlClient.SqlParameter("@password", System.Data.SqlDbType.VarChar, 64),            
                new System.Data.SqlClient.SqlParameter("@employeeID", System.Data.SqlDbType.VarChar, 40),
                new System.Data.SqlClient.SqlParameter("@roleID",System.Data.SqlDbType.Int),
                new System.Data.SqlClient.SqlParameter("@stateID",System.Data.SqlDbType.Int),
            };

            // Values are set by index, so each position must match the order of the parameter
            // array above.
            parameters[0].Value = userID;
            parameters[1].Value = password;
            parameters[2].Value = employeeID;
            parameters[3].Value = roleID;
            parameters[4].Value = stateID;
            string strSql = "insert into users (user_id,user_password,user_emp_key,user_role_id,user_state_cd)";
            strSql += "values(@userID,@password,@employeeID,@roleID,@stateID)";
            int result = database.ExecuteNonqueryWithParam(strSql, parameters);
            // Any row count other than exactly one, including zero, is reported as failure.
            if (result == 1)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 获取用户信息
        /// </summary>
        /// <param name="userID">用户名称</param>
        public System.Data.DataTable GetUserInfo(string userID)
        {
            // The aliases give callers the column names userID, employeeName, role and state.
            // Because this is an inner join, a user with no matching employee row yields an empty
            // table.
            string strSql = "select user_id userID,emp_name employeeName,u.user_role_id role,u.user_state_cd state from users u,employee e ";
            strSql += "where u.user_emp_key = e.emp_emp_no and u.user_id = '{0}'";
            strSql = string.Format(strSql,EscapeSql(userID));
            System.Data.DataTable table = new System.Data.DataTable();
            database.LoadData(strSql, ref table);
            return table;
        }

        /// <summary>
        /// 更新用户信息
        /// </summary>
        /// <param name="userID">用户名</param>
        /// <param name="password">密码</param>
        /// <param name="employeeID">人员ID</param>
        /// <param name="roleID">角色ID</param>
        /// <param name="stateID">状态ID</param>
        /// <param name="oldUserID">旧的用户名</param>
        /// <returns></returns>
        public bool UpdateUserInfo(string userID, string password, string employeeID, int roleID, int stateID,string oldUserID)
        {
            // SET uses @userID and WHERE uses @oldUserID, so a user can be renamed; passing the
            // same value for both keeps the id. The password is always overwritten, so the caller
            // must supply the current one to keep it.
            string strSql = "update users set user_id = @userID,user_password = @password,user_emp_key = @employeeID,user_role_id = @roleID,user_state_cd = @stateID where user_id = @oldUserID";
                    System.Data.SqlClient.SqlParameter[] parameters ={   

                new System.Data.SqlClient.SqlParameter("@userID", System.Data.SqlDbType.VarChar, 40), 
                new System.Data.SqlClient.SqlParameter("@password", System.Data.SqlDbType.VarChar, 64),
                new System.Data.SqlClient.SqlParameter("@employeeID", System.Data.SqlDbType.VarChar, 40),
                new System.Data.SqlClient.SqlParameter("@roleID",System.Data.SqlDbType.Int),
                new System.Data.SqlClient.SqlParameter("@stateID",System.Data.SqlDbType.Int),
                new System.Data.SqlClient.SqlParameter("@oldUserID", System.Data.SqlDbType.VarChar, 40),
            };
            parameters[0].Value = userID;
            parameters[1].Value = password;
            parameters[2].Value = employeeID;
            parameters[3].Value = roleID;
            parameters[4].Value = stateID;
            parameters[5].Value = oldUserID;
            int resourt = database.ExecuteNonqueryWithParam(strSql, parameters);
            // False covers both no matching oldUserID and more than one affected row.
            if (resourt == 1)
                return true;
            else
                return false;
        }


        /// <summary>
        /// 获取用户信息，权限使用
        /// </summary>
        /// <param name="userID">用户名</param>
        /// <returns>返回一个data</returns>
        public System.Data.DataTable GetUserInfoInPermisssion(string userID)
        {
            // Role and state come back as descriptions rather than ids. The four-way inner join
            // drops the user if any lookup row is missing.
            string strSql = "select user_id,emp_name,r.ur_desc,c.cde_code_descr state from users u,user_role r,employee e,code_descr c ";
            strSql += "where c.cde_code = u.user_state_cd and cde_int_typ_cd = 'USER_STATE_CD' and u.user_role_id = r.ur_id and u.user_emp_key = e.emp_emp_no and u.user_id = '{0}'";
            strSql = string.Format(strSql, EscapeSql(userID));
            System.Data.DataTable table = new System.Data.DataTable();
            database.LoadData(strSql, ref table);
            return table;
        }

        /// <summary>
        /// 删除用户
        /// </summary>
        /// <param name="userID">用户名</param>
        /// <returns>true：成功，false：失败</returns>
        public bool DeleteUser(string userID)
        {
            string strSql = "delete from users where user_id = '{0}'";
            strSql = string.Format(strSql, EscapeSql(userID));
            int result = database.ExecuteNonquery(strSql);
            // A user id that does not exist deletes zero rows and returns false.
            if (result == 1)
                return true;
            else
                return false;
        }


        public string GetUserRoleName(string userId)
        {
            // The inner join means a user whose user_role_id has no user_role row gives no result,
            // the same as an unknown user.
            string strSql = "select ur_desc from users inner join user_role on ur_id=user_role_id where user_id='" + EscapeSql(userId) + "'";
            object roleName = database.ExecuteScalar(strSql);
            // A null result, such as for an unknown user, becomes "". A DBNull value also ends up
            // as "", because its ToString is empty.
            if (object.Equals(roleName, null))
                return "";
            else
                return roleName.ToString();
        }
    }
}
