using System.Data;
using Lorrolio.CRMS.DAL.SalesBehavior;
using Lorrolio.CRMS.Entities.SalesBehavior;

namespace Lorrolio.CRMS.BLL.SalesBehavior
{
    /// <summary>
    /// 业务逻辑类 ContractRemitBL (合同回款 SALES_CONT_REMIT)
    /// </summary>
    public class ContractRemitBL
    {
        private readonly ContractRemitDA dal = new ContractRemitDA();

        /// <summary>
        /// 回款记录 (SCR_REMIT_AMT 等)；strWhere 以 " AND " 起首
        /// </summary>
        public DataTable GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        /// <summary>
        /// 回款列表：回款记录连同付款方式 (PAY_METHOD_DESCR) 与登记人姓名 (EMP_NAME)；strWhere 以 " AND " 起首
        /// </summary>
        public DataTable GetRemitList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        /// <summary>
        /// 按编号取回款记录，没有时返回null
        /// </summary>
        public ContractRemit GetModel(int key)
        {
            return dal.GetModel(key);
        }

        public int Add(ContractRemit model)
        {
            return dal.Add(model);
        }

        public bool Update(ContractRemit model)
        {
            return dal.Update(model) > 0;
        }

        public bool Delete(int key)
        {
            return dal.Delete(key) > 0;
        }
    }
}
