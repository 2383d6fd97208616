/*
 * Reads one system parameter by id and updates its value, passing both calls to SysInfoDA.
 */
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 SysInfoBL (系统参数)
    /// </summary>
    public class SysInfoBL
    {
        private readonly SysInfoDA dal = new SysInfoDA();

        /// <summary>
        /// 取一个系统参数，没有时返回null
        /// </summary>
        public SysInfo Select(int sysId)
        {
            return dal.Select(sysId);
        }

        /// <summary>
        /// 修改系统参数的值，返回影响的行数
        /// </summary>
        public int Update(int sysId, string value)
        {
            // A return of 0 means no parameter had that id.
            return dal.Update(sysId, value);
        }
    }
}
