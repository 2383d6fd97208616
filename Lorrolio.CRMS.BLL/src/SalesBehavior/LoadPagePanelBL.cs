/*
 * Supplies the home page's daily panels. GetList passes the panel type and employee to the data
 * layer, and GetHandingEvent turns two text timestamps into DateTime values before querying the
 * employee's pending items between them.
 */
using System;
using System.Data;
using System.Globalization;
using Lorrolio.CRMS.DAL.SalesBehavior;

namespace Lorrolio.CRMS.BLL.SalesBehavior
{
    /// <summary>
    /// 业务逻辑类 LoadPagePanelBL (首页今日事务)
    /// </summary>
    public class LoadPagePanelBL
    {
        private readonly LoadPagePanelDA dal = new LoadPagePanelDA();

        /// <summary>
        /// 栏目列表："0" 新客户，"1" 销售机会，"2" 待拜访，"3" 待处理的客户服务
        /// </summary>
        public DataTable GetList(string type, string empNo)
        {
            return dal.GetList(type, empNo);
        }

        /// <summary>
        /// 时间段(yyyy-MM-dd HH:mm:ss)内的待办事项；timeRange 为所选的时间范围(1 今天 … 5 本月)
        /// </summary>
        public DataTable GetHandingEvent(int timeRange, string empNo, string startTime, string endTime)
        {
            // ParseExact with the invariant culture accepts only the exact pattern. A missing
            // seconds part or a different separator throws FormatException before any query runs.
            DateTime start = DateTime.ParseExact(startTime, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            DateTime end = DateTime.ParseExact(endTime, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            return dal.GetHandingEvent(empNo, start, end);
        }
    }
}
