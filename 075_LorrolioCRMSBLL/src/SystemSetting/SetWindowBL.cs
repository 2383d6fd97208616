using System.Data;
using Lorrolio.CRMS.DAL.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 SetWindowBL (列表的显示字段)
    /// </summary>
    public class SetWindowBL
    {
        private readonly SetWindowDA dal = new SetWindowDA();

        /// <summary>
        /// 程序 swProg 的列表所显示的字段，依 SW_SEQ 排序
        /// </summary>
        public DataTable GetUserSetWindowList(string swProg, string userId)
        {
            return dal.GetUserSetWindowList(swProg);
        }
    }
}
