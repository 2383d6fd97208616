using System;
using System.Data;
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

        /// <summary>
        /// 日志分页列表：strWhere 为 BL (BUSINESS_LOG) 上的条件，joinStr 为排序所需的关联，sort 为排序
        /// </summary>
        public DataTable GetLogList(int pageSize, int pageIndex, out int total, string strWhere, string joinStr, string sort)
        {
            return dal.GetLogList(pageSize, pageIndex, out total, strWhere, joinStr, sort);
        }
    }
}
