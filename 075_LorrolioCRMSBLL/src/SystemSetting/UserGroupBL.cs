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
    }
}
