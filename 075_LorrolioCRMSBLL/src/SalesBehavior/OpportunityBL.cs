using Lorrolio.CRMS.DAL.SalesBehavior;
using Lorrolio.CRMS.Entities;

namespace Lorrolio.CRMS.BLL.SalesBehavior
{
    /// <summary>
    /// 业务逻辑类 OpportunityBL (销售机会)
    /// </summary>
    public class OpportunityBL
    {
        private readonly OpportunityDA dal = new OpportunityDA();

        /// <summary>
        /// 按编号取销售机会，没有时返回null
        /// </summary>
        public OpportunityData GetModel(string key)
        {
            return dal.GetModel(key);
        }

        /// <summary>
        /// 销售机会编号是否存在 (condition 非空时为客户编号)
        /// </summary>
        public bool SalesExistsOpp(string key, string condition)
        {
            return dal.SalesExistsOpp(key, condition);
        }
    }
}
