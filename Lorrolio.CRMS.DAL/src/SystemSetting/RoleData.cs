/*
 * Lists the ur_id and ur_desc of every user_role row through a single RoleData created lazily by
 * GetInstance. The private constructor leaves GetInstance as the only way to obtain it.
 */
using System.Data;

using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    public class RoleData
    {        
        //create a new instance of the sqlhelper
        private SqlHelper database = SqlHelper.GetInstance();

        //singleton parttern
        private RoleData(){ }
        private static RoleData role;
        public static RoleData GetInstance()
        {
            // The first call creates the instance, and every later call returns that same one.
            if (role == null)
            {
                role = new RoleData();
            }

            return role;            
        }

        /// <summary>
        /// 查找到所有的群组
        /// </summary>
        public DataTable GetRole()
        {
            string sql = "select ur_id,ur_desc from user_role";           
            DataTable dt = new DataTable();
            database.LoadData(sql, ref dt);
            return dt;
        }

    }
}
