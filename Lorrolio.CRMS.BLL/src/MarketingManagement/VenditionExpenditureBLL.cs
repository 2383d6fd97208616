/*
 * Sales-expense queries exposed as static methods that call VenditionExpenditureDA directly.
 */
using System.Data.SqlClient;
using System.Data;
using Lorrolio.CRMS.DAL.MarketingManagement;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.BLL.MarketingManagement
{
    /// <summary>
    /// 销售费用的BLL层，负责调用DAL层
    /// </summary>
    public class VenditionExpenditureBLL
    {
        /// <summary>
        /// 根据表达式获取销售费用详细信息
        /// </summary>
        /// <param name="sql">表达式</param>
        /// <param name="parameters">参数数据</param>
        /// <returns>销售费用详细表</returns>
        public static DataTable GetSearcheResult(string sql, SqlParameter[] parameters)
        {
            // The query text and its parameters reach the data layer unchanged; nothing is built
            // or checked here.
            return VenditionExpenditureDA.GetSearcheResult(sql, parameters);
        }

        /// <summary>
        /// 获取销售费用的状态列表
        /// </summary>
        /// <param name="addNullRow">是否需要空行</param>
        /// <returns>销售费用的状态列表</returns>
        public static DataTable GetQuotmastDataTable(bool addNullRow) 
        {
           // addNullRow is passed through to the data layer unchanged.
           return VenditionExpenditureDA.GetQuotmastDataTable(addNullRow);
        }
    }
}
