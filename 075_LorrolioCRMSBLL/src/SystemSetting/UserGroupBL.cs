using System.Data;
using Lorrolio.CRMS.DAL.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 UserGroupBL (用户组)
    /// </summary>
    public class UserGroupBL
    {
        private readonly UserGroupDAL dal = new UserGroupDAL();

        public DataTable GetGroupList()
        {
            return dal.GetGroupList();
        }

        /// <summary>
        /// 用户组名称是否已被别的组使用：1 是，0 否
        /// </summary>
        /// <param name="groupId">当前的组 (新增时为 0)</param>
        /// <param name="groupName">名称</param>
        public int ExistGroupName(int groupId, string groupName)
        {
            return dal.CountGroupName(groupId, groupName.Trim()) > 0 ? 1 : 0;
        }

        /// <summary>
        /// 用户组下是否有用户
        /// </summary>
        public bool ExistUsers(int groupId)
        {
            return dal.CountUsers(groupId) > 0;
        }
    }
}
