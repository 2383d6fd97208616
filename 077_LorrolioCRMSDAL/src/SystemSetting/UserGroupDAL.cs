using System.Data;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 数据访问类 USER_GROUP (用户组)
    /// </summary>
    public class UserGroupDAL
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 全部用户组 (UG_ID, UG_GROUP_NAME)
        /// </summary>
        public DataTable GetGroupList()
        {
            DataTable dt = null;
            database.LoadData("SELECT UG_ID, UG_GROUP_NAME FROM USER_GROUP ORDER BY UG_ID", ref dt);
            return dt;
        }
    }
}
