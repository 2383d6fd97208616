/*
 * Maintains the permission rows in user_control for users and roles, and reads the role, module
 * and group lists that a permission screen needs. A user_control row ties an id to a program
 * (uc_prog), a type and a control string (uc_cntl). Programs are grouped into modules by
 * uc_prog_class in user_contl_define, and only programs with uc_prog_fg = 0 are used. The code
 * treats type 1 rows keyed by a role id as a role's permissions and type 0 rows keyed by a user id
 * as a user's own, and TransferToUser copies the former into the latter. GetInstance hands out one
 * shared object, and every method uses one static SqlHelper.
 */
using System;
using System.Data;
using Lorrolio.CRMS.Common;
using System.Data.SqlClient;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// AccessControl 的數據訪問層。
    /// </summary>
    public class AccessControlDB : IDisposable
    {
        /// <summary>
        /// The single instance that GetInstance creates on first use; the private constructor makes
        /// callers go through GetInstance.
        /// </summary>
        private static AccessControlDB ac;
        private static SqlHelper database = SqlHelper.GetInstance();
        private AccessControlDB()
        {
        }

        public static AccessControlDB GetInstance()
        {
            if (ac == null)
            {
                ac = new AccessControlDB();
            }
            return ac;
        }

        private static string EscapeSql(string value)
        {
            // Doubles single quotes so a value stays inside one SQL string literal in the queries
            // built with string.Format; null passes through as null.
            return value == null ? null : value.Replace("'", "''");
        }

        public static void SetAccessToDB(DataTable dt, int modelID, string id, UC_Type type)
        {
            // Removes only this id's rows of this type for programs of module modelID, so other
            // modules keep their permissions. It runs before the inserts, so saving the same
            // module twice replaces its rows instead of adding copies.
            string strSQl = @"delete from user_control where uc_prog in (
                        select uc_prog from user_contl_define d where uc_prog_class = @modelID and uc_prog_fg = 0
                        ) and uc_user_id =@id and uc_type = @type";
            SqlParameter[] para = new SqlParameter[]{
                                   new SqlParameter("@id",SqlDbType.NVarChar,30),
                                   new SqlParameter("@type",SqlDbType.Int),
                                   new SqlParameter("@modelID",SqlDbType.Int)
                               };

            para[0].Value = id;
            para[1].Value = (int)type;
            para[2].Value = modelID;
            database.ExecuteNonqueryWithParam(strSQl, para);

            // Each row of dt must have uc_prog and uc_cntl columns; an empty table leaves this id
            // with no permissions in the module.
            foreach (DataRow dr in dt.Rows)
            {
                // The insert gives no column list, so the columns of user_control must be ordered
                // user id, program, type, control.
                strSQl = "insert into user_control values(@id,@prog,@type,@cntl)";
                SqlParameter[] insertPara = new SqlParameter[]{
                                   new SqlParameter("@id",SqlDbType.NVarChar,30),
                                   new SqlParameter("@prog",SqlDbType.NVarChar),
                                   new SqlParameter("@type",SqlDbType.Int),
                                   new SqlParameter("@cntl",SqlDbType.NVarChar)
                               };

                insertPara[0].Value = id;
                insertPara[1].Value = dr["uc_prog"].ToString();
                insertPara[2].Value = (int)type;
                insertPara[3].Value = dr["uc_cntl"].ToString();
                database.ExecuteNonqueryWithParam(strSQl, insertPara);
            }
        }

        /// <summary>
        /// 初始化用戶組
        /// </summary>
        /// <returns></returns>
        public DataTable InitRole()
        {
            string strSQL = "select * from user_role";
            DataTable dt = new DataTable();
            database.LoadData(strSQL, ref dt);
            return dt;
        }

        /// <summary>
        /// 初始化TreeView內容
        /// </summary> 
        /// <returns>DataTable</returns>
        public DataTable InitTreeView()
        {
            // distinct returns each module once with its name, sorted by module number.
            string strSQL = "select distinct uc_prog_classnm ,uc_prog_class from user_contl_define where uc_prog_fg = 0 order by uc_prog_class";
            DataTable dt = new DataTable();
            database.LoadData(strSQL, ref dt);
            return dt;
        }


        /// <summary>
        /// 初始化組名內容
        /// </summary>  
        /// <returns>DataTable</returns>
        public DataTable InitRoleGroup()
        {
            // Reads code table entries of type UR_GRP_NM, aliased as descr and val.
            string strSQL = "select cde_code_descr descr,cde_code val from code_descr where cde_int_typ_cd = 'UR_GRP_NM'";
            DataTable dt = new DataTable();
            database.LoadData(strSQL, ref dt);
            return dt;
        }

        /// <summary>
        /// 在傳入該角色模塊ID查詢擁有的功能
        /// </summary>
        /// <param name="modelID">模塊ID</param>
        /// <returns></returns>
        public DataTable GetFunctionByModel(int modelID, string id, Common.UC_Type type, string permissionLen)
        {
            // The right join lists every program of the module whether or not the id has a row for
            // it. For example, if the module holds programs A and B and only A has a control row,
            // A shows its stored uc_cntl and B shows the permissionLen value.
            string strSQL = "select uc_prog_nm,def.uc_prog, isnull(uc_cntl,@permissionLen) uc_cntl from ";
            strSQL += "(select con.uc_prog,con.uc_cntl from user_control con,user_contl_define def where con.uc_prog = def.uc_prog and uc_user_id = @id and uc_type = @type and uc_prog_fg = 0) col right join ";
            strSQL += "(select * from user_contl_define where uc_prog_class = @modelID and uc_prog_fg = 0) def ";
            strSQL += "on col.uc_prog = def.uc_prog ";
            SqlParameter[] para = new SqlParameter[]{
                                   new SqlParameter("@id",SqlDbType.NVarChar,30),
                                   new SqlParameter("@type",SqlDbType.Int),
                                   new SqlParameter("@modelID",SqlDbType.Int),
                                   new SqlParameter("@permissionLen",SqlDbType.NVarChar)
                               };

            para[0].Value = id;
            para[1].Value = (int)type;
            para[2].Value = modelID;
            // A null default becomes an empty string, so programs without a row then show empty
            // text.
            para[3].Value = permissionLen ?? "";

            DataTable dt = new DataTable();
            database.LoadData(CommandType.Text, strSQL, ref dt, para);
            return dt;
        }
        
        /// <summary>
        /// 轉換將角色遷移給User,
        /// </summary>
        /// <param name="roleID">角色編號</param>
        /// <param name="userID">用戶的ID</param>
        public void TransferToUser(string roleID, string userID)
        {
            //1. 先刪去該用戶原有的權力
            string strSql = "delete from user_control where ";
            // Only the user's own type 0 rows are removed; rows kept under the role id are not
            // touched.
            strSql += "uc_user_id = @userID and uc_type = 0";
            SqlParameter[] deletePara = new SqlParameter[]{
                                   new SqlParameter("@userID",SqlDbType.NVarChar,30)
                               };
            deletePara[0].Value = userID ?? "";
            database.ExecuteNonqueryWithParam(strSql, deletePara);
            //2. 更改該用戶的君色ID
            strSql = "update users set user_role_id = @roleID where user_id = @userID";
            SqlParameter[] updatePara = new SqlParameter[]{
                                   new SqlParameter("@roleID",SqlDbType.NVarChar,30),
                                   new SqlParameter("@userID",SqlDbType.NVarChar,30)
                               };
            updatePara[0].Value = roleID;
            updatePara[1].Value = userID ?? "";
            // Sets the user's role to the new role id.
            database.ExecuteNonqueryWithParam(strSql, updatePara);
            //3. 把該用戶原有的權力寫入他的個人權力檔裡面
            strSql = "insert into user_control ";
            // Copies the role's type 1 rows as the user's type 0 rows with the same control
            // strings. If role R has rows for programs A and B, the user ends with rows A and B;
            // the delete in step 1 keeps this from adding duplicates.
            strSql += "select @userID uc_user_id,uc_prog,0 uc_type,uc_cntl from user_control where uc_user_id = @roleID and uc_type = 1";
            SqlParameter[] insertPara = new SqlParameter[]{
                                   new SqlParameter("@userID",SqlDbType.NVarChar,30),
                                   new SqlParameter("@roleID",SqlDbType.NVarChar,30)
                               };
            insertPara[0].Value = userID ?? "";
            insertPara[1].Value = roleID ?? "";
            database.ExecuteNonqueryWithParam(strSql, insertPara);
        }


        /// <summary>
        /// 更新組名
        /// </summary>
        /// <param name="groupID">組名編號</param>
        /// <param name="roleName">角色名</param>
        public void UpdateGroup(string groupID, string roleName)
        {
            // Every role whose description equals roleName gets the group number, so roles sharing
            // a description are changed together.
            string strSQL = "update user_role set ur_grp_nm = @groupID where ur_desc = @roleName";
            SqlParameter[] para = new SqlParameter[]{
                                   new SqlParameter("@groupID",SqlDbType.NVarChar),
                                   new SqlParameter("@roleName",SqlDbType.NVarChar)
                               };
            para[0].Value = groupID ?? "";
            para[1].Value = roleName;
            database.ExecuteNonqueryWithParam(strSQL, para);
        }


        /// <summary>
        /// 取得組名編號
        /// </summary>
        /// <param name="roleName">角色名</param>
        /// <returns>組名編號</returns>
        public string GetGroupID(string roleName)
        {
            // A role without a group yields -1, returned as "-1"; if no role matches and the
            // scalar comes back null, Convert.ToString returns an empty string.
            string strSQL = "select isnull(ur_grp_nm,-1) grp from user_role where ur_desc = '{0}'";
            strSQL = string.Format(strSQL, EscapeSql(roleName));
            return Convert.ToString(database.ExecuteScalar(strSQL));
        }

        /// <summary>
        /// 按照用戶來取得角色編號
        /// </summary>
        /// <param name="UserID">用戶編號</param> 
        /// <returns>用戶角色編號</returns>
        public string GetRoleID(string userID)
        {
            string strSQL = "select user_role_id from users where user_id = '{0}'";
            strSQL = string.Format(strSQL, EscapeSql(userID));
            // An unknown user gives an empty string in the same way.
            return Convert.ToString(database.ExecuteScalar(strSQL));
        }

        /// <summary>
        /// 驗證用戶有多少個
        /// </summary>
        /// <param name="userID">用戶編號</param>
        /// <returns>用戶數量</returns>
        public bool ValidateUserID(string userID)
        {
            string strSQL = "select count(*) num from users where user_id = '{0}'";
            strSQL = string.Format(strSQL, EscapeSql(userID));
            int intNum = Convert.ToInt32(database.ExecuteScalar(strSQL));
            // True only when exactly one row matches; no match or duplicate user ids both give
            // false.
            if (intNum == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Holds no resources, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
