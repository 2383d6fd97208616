using System.Data;
using Lorrolio.CRMS.DAL.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 ShortCutMenuBL (快捷菜单)
    /// </summary>
    public class ShortCutMenuBL
    {
        private readonly ShortCutMenuDAL dal = new ShortCutMenuDAL();

        public DataTable GetUserShortCutMenu(string userId)
        {
            return dal.GetUserShortCutMenu(userId);
        }
    }
}
