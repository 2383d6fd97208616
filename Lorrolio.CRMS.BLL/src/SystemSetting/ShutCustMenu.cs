/*
 * Per-user shortcut menu entries. It lists set and unset menu functions, adds, updates and removes
 * entries, reads the highest sequence number and moves entries, all through a ShutCutMenuDA made
 * in the constructor.
 */
using System.Data;
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 快捷菜单处理
    /// </summary>
    public class ShutCustMenu
    {
        /// <summary>
        /// Starts as null and is set in the constructor, so every method can rely on it.
        /// </summary>
        private ShutCutMenuDA dal = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ShutCustMenu()
        {
            dal = new ShutCutMenuDA();
        }

        /// <summary>
        /// 查询某用户的快捷菜单按序
        /// </summary>
        /// <param name="userAuthorId">授权ID</param>
        /// <returns>查询结果</returns>
        public DataTable GetShortCutMenuByUserId(string userAuthorId)
        {
            return dal.GetShortCutMenuByUserId(userAuthorId);
        }

        /// <summary>
        /// 查询某用户尚未设置的菜单操作
        /// </summary>
        /// <param name="userAuthorId">授权ID</param>
        /// <returns>查询结果</returns>
        public DataTable GetUnsettingMenuFunc(string userAuthorId)
        {
            return dal.GetUnsettingMenuFunc(userAuthorId);
        }

        /// <summary>
        /// 保存菜单
        /// </summary>
        /// <param name="scmReal">快捷菜单设置表实体</param>
        public void AddShortCutMenu(ShortCutMenuData scmReal)
        {
            dal.Add(scmReal);
        }

        /// <summary>
        /// 保存编辑结果
        /// </summary>
        /// <param name="scmReal">快捷菜单设置表实体</param>
        public void UpdateShortCutMenuSqe(ShortCutMenuData scmReal)
        {
            dal.Update(scmReal);
        }

        /// <summary>
        /// 取消菜单
        /// </summary>
        /// <param name="menuCode">菜单ID</param>
        /// <param name="ptCode">权限代码</param>
        /// <param name="menuSqe">菜单顺序</param>
        /// <param name="userAuthorId">授权ID</param>
        public void DeleteShortCutMenuSqe(string menuCode, int ptCode, int menuSqe, string userAuthorId)
        {
            // An entry is identified by menu code, permission code, sequence number and
            // authorization ID together.
            dal.Delete(menuCode, ptCode, menuSqe, userAuthorId);
        }

        /// <summary>
        /// 获取某用户最大顺序号
        /// </summary>
        /// <param name="userAuthorId">授权ID</param>
        /// <returns>查询结果</returns>
        public int GetMaxSqe(string userAuthorId)
        {
            return dal.GetMaxSqe(userAuthorId);
        }

        /// <summary>
        /// 按方向调整菜单顺序
        /// </summary>
        /// <param name="menuCode">菜单ID</param>
        /// <param name="ptCode">权限代码</param>
        /// <param name="userAuthorId">授权ID</param>
        /// <param name="moveDirect">-1向上移动一次 1向下移动一次</param>
        public void AdjustSetSeq(string menuCode, string ptCode, string userAuthorId, int moveDirect)
        {
            // ptCode is a string here, while DeleteShortCutMenuSqe takes it as an int; both go to
            // the data layer as given.
            dal.AdjustSetSeq(menuCode, ptCode, userAuthorId, moveDirect);
        }
    }
}
