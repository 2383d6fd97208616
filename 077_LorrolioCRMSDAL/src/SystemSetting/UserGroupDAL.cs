using System;
using System.Data;
using Lorrolio.CRMS.Common;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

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

        /// <summary>
        /// 除 groupId 外，名称为 groupName 的用户组笔数
        /// </summary>
        public int CountGroupName(int groupId, string groupName)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT COUNT(1) FROM USER_GROUP WHERE UG_GROUP_NAME = @UG_GROUP_NAME AND UG_ID <> @UG_ID",
                ref dt, Param("@UG_GROUP_NAME", groupName), Param("@UG_ID", groupId));
            return Convert.ToInt32(dt.Rows[0][0]);
        }

        /// <summary>
        /// 用户组下的用户(未删除)笔数
        /// </summary>
        public int CountUsers(int groupId)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT COUNT(1) FROM USERS WHERE USER_GRP_ID = @USER_GRP_ID AND USER_DEL_FG = 0",
                ref dt, Param("@USER_GRP_ID", groupId));
            return Convert.ToInt32(dt.Rows[0][0]);
        }
    }
}
