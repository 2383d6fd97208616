using System.Data;
using Lorrolio.CRMS.DAL.SalesBehavior;
using Lorrolio.CRMS.Entities.SalesBehavior;

namespace Lorrolio.CRMS.BLL.SalesBehavior
{
    /// <summary>
    /// 业务逻辑类 OrderCheckFlowBL (订单的复核/审批流程 ORDER_CHECK_FLOW)
    /// </summary>
    public class OrderCheckFlowBL
    {
        private readonly OrderCheckFlowDA dal = new OrderCheckFlowDA();

        /// <summary>
        /// 提交一笔流程给 CF_EMP_NO 签核
        /// </summary>
        public void ADD(OrderCheckFlow model)
        {
            dal.Add(model);
        }

        /// <summary>
        /// 签核流程 key：状态改为 status (1 已签核、2 驳回)，签核意见为 model.CF_CHECK_TEXT
        /// </summary>
        public void ChangeFlowStatus(string key, int status, OrderCheckFlow model)
        {
            dal.ChangeFlowStatus(key, status, model.CF_CHECK_TEXT);
        }

        /// <summary>
        /// 待 empNo 签核的该种类 (0 复核、1 审批) 流程，where 以 " and " 起首
        /// </summary>
        public DataTable GetCheckList(int checkType, string empNo, string where)
        {
            return dal.GetCheckList(checkType, empNo, where);
        }

        /// <summary>
        /// empNo 已签核、可再审核的流程
        /// </summary>
        public DataTable GetCheckList(string empNo)
        {
            return dal.GetCheckList(empNo);
        }

        /// <summary>
        /// 取流程，没有时返回null
        /// </summary>
        public OrderCheckFlow GetFlowModel(string key)
        {
            return dal.GetFlowModel(key);
        }

        /// <summary>
        /// 再审核：只记下签核意见、日期、状态与再审核标志
        /// </summary>
        public bool ReAuditCheckFlow(OrderCheckFlow model)
        {
            return dal.Update(model);
        }
    }
}
