/*
 * Customer purchase summary, forwarded to SalesInfoDA.
 */
using System.Data;
using Lorrolio.CRMS.DAL.CustomerResource;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.BLL.CustomerResource
{
    /// <summary>
    /// 客户销售情况
    /// </summary>
    public class SalesInfo
    {
       // 数据访问对象.
        private SalesInfoDA da=new SalesInfoDA();

        /// <summary>
        /// 查询客户的产品购买情况
        /// </summary>
        /// <param name="custKey">客户Key</param>
        /// <param name="startDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>查询结果</returns>
        public DataTable GetProductTotalList(string custKey, string startDate, string endDate)
        {            
            // Start and end dates are passed as strings, with no parsing or checking here.
            return da.GetProductTotalList(custKey, startDate, endDate);
        }
    }
}
