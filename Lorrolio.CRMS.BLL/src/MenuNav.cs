/*
 * Static, stateless entry points for building the navigation menu for one user. Each method
 * forwards the user's ID, and for sub-menus the parent menu code, to MenuNvaDA and returns its
 * table unchanged. No instance is needed, and no filtering or caching happens at this layer.
 */
using System.Xml.XPath;
using System.Data;
using Lorrolio.CRMS.DAL;

namespace Lorrolio.CRMS.BLL
{
	/// <summary>
	/// 菜单导航
	/// </summary>
	public class MenuNav
	{
		/// <summary>
		/// 输出弹出菜单所需数据
		/// </summary>
		/// <param name="userId">用户工号</param>
		/// <returns></returns>
		public static DataTable GetData(string userId)
		{
			return MenuNvaDA.GetData(userId);
		}

        /// <summary>
        /// 输出弹出菜单所需的子菜单数据
        /// </summary>
        /// <param name="menuCode">上级菜单代号</param>
        /// <param name="userId">用户工号</param>
        /// <returns></returns>
        public static DataTable GetSubMenuData(decimal menuCode, string userId)
        {
            return MenuNvaDA.GetSubMenuData(menuCode, userId);
        }

        /// <summary>
        /// 用户有权限的顶层菜单
        /// </summary>
        public static DataTable GetTopMenu(string userId)
        {
            return MenuNvaDA.GetTopMenu(userId);
        }

        /// <summary>
        /// 用户有权限的子菜单
        /// </summary>
        public static DataTable GetSubMenu(string userId)
        {
            return MenuNvaDA.GetSubMenu(userId);
        }
	}
}
