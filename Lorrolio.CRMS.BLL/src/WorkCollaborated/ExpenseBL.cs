/*
 * Forwards the expense statistics report query to SalesCostDA, passing the where and order strings
 * through unchanged.
 */
using System.Data;
using Lorrolio.CRMS.DAL.SalesBehavior;

namespace Lorrolio.CRMS.BLL.WorkCollaborated
{
    /// <summary>
    /// 业务逻辑类 ExpenseBL (费用统计报表)
    /// </summary>
    public class ExpenseBL
    {
        private readonly SalesCostDA dal = new SalesCostDA();

        /// <summary>
        /// 费用统计 (Reports/ExpenseStatistics)
        /// </summary>
        public DataTable GetExpenseStatistics(string strWhere, string strOrder)
        {
            return dal.GetExpenseStatistics(strWhere, strOrder);
        }
    }
}
