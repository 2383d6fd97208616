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
    }
}
