using Lorrolio.CRMS.DAL.SalesBehavior;
using Lorrolio.CRMS.Entities.SalesBehavior;

namespace Lorrolio.CRMS.BLL.SalesBehavior
{
    /// <summary>
    /// 业务逻辑类 ContractBL (销售合同)
    /// </summary>
    public class ContractBL
    {
        private readonly ContractDAL dal = new ContractDAL();

        /// <summary>
        /// 按合同号取合同，没有时返回null
        /// </summary>
        public Contract GetModel(string contractNo)
        {
            return dal.GetModel(contractNo);
        }

        /// <summary>
        /// 订单是否已有合同；condition 为另加的条件 (以 " and " 起首，如排除合同本身)
        /// </summary>
        public bool HasContract(string orderNo, string condition)
        {
            return dal.HasContract(orderNo, condition);
        }
    }
}
