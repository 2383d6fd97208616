using System.Data;
using Lorrolio.CRMS.DAL.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 AwokeBL (提醒)
    /// </summary>
    public class AwokeBL
    {
        private readonly AwokeDA dal = new AwokeDA();

        /// <summary>
        /// 员工待处理的提醒，按类型汇总
        /// </summary>
        public DataTable GetListForAwake(string empNo)
        {
            return dal.GetListForAwake(empNo);
        }
    }
}
