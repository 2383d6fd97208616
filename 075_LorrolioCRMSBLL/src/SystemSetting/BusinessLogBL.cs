using System;
using Lorrolio.CRMS.DAL.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 BusinessLogBL (日志 BUSINESS_LOG)
    /// </summary>
    public class BusinessLogBL
    {
        private readonly BusinessLogDA dal = new BusinessLogDA();

        /// <summary>
        /// 删除某日之前的日志：flag "1" 业务日志，"0" 登录日志
        /// </summary>
        public void Delete(DateTime before, string flag)
        {
            dal.Delete(before, flag);
        }
    }
}
