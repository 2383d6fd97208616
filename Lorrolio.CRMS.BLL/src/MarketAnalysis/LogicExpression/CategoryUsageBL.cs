/*
 * Lists the customer-group condition-field categories, reading them through ColumnDefineDA, the
 * same data access class ColumnDefineBL uses for the fields themselves.
 */
using System.Collections.Generic;
using Lorrolio.CRMS.DAL.MarketAnalysis;
using Lorrolio.CRMS.Entities.MarketAnalysis;

namespace Lorrolio.CRMS.BLL.MarketAnalysis.LogicExpression
{
    /// <summary>
    /// 业务逻辑类 CategoryUsageBL (客户群条件字段的分类 CATEGORY_USAGE)
    /// </summary>
    public class CategoryUsageBL
    {
        private readonly ColumnDefineDA dal = new ColumnDefineDA();

        public List<CategoryUsage> GetList()
        {
            return dal.GetCategoryList();
        }
    }
}
