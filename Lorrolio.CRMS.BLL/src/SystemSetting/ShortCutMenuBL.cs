/*
 * Lists a user's shortcut menus and the menus not yet shown as shortcuts. It adds or removes a
 * selection of menus with one data call per menu.
 */
using System.Collections;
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

        public DataTable GetUserUnShowMenu(string userId)
        {
            return dal.GetUserUnShowMenu(userId);
        }

        /// <summary>
        /// 把所选菜单(键为菜单编号)加入快捷菜单
        /// </summary>
        public void AddToShortCut(Hashtable menus, string userId)
        {
            // Only the keys are used, and each must convert to an int menu id. A bad key throws
            // after the earlier menus have already been added.
            foreach (object menuId in menus.Keys)
            {
                dal.Add(System.Convert.ToInt32(menuId), userId);
            }
        }

        /// <summary>
        /// 把所选菜单(键为菜单编号)从快捷菜单移除
        /// </summary>
        public void RemoveShortCut(Hashtable menus, string userId)
        {
            // Handles the keys the same way as AddToShortCut.
            foreach (object menuId in menus.Keys)
            {
                dal.Remove(System.Convert.ToInt32(menuId), userId);
            }
        }
    }
}
