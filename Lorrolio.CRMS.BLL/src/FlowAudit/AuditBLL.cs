using Lorrolio.CRMS.DAOFactory.FlowAudit;
using Lorrolio.CRMS.Entities.FlowAudit;

namespace Lorrolio.CRMS.BLL.FlowAudit
{
    /// <summary>
    /// 审批单
    /// </summary>
    public class AuditBLL
    {
        private AuditDA dal = new AuditDA();

        public AUDIT GetAuditByKey(int auKey)
        {
            return dal.GetAuditByKey(auKey);
        }

        /// <summary>
        /// 单据 (relKey，审批对象类型 relType) 最近的审批单，没有时返回null
        /// </summary>
        public AUDIT GetAuditByRelKey(string relKey, int relType)
        {
            return dal.GetAuditByRelKey(relKey, relType);
        }

        /// <summary>
        /// 按费用审批单的状态 (AU_STAT_CD) 改费用的审批状态
        /// </summary>
        public void SetFeeAuditStatus(string costKey, int auditStatus)
        {
            dal.SetFeeAuditStatus(costKey, auditStatus);
        }

        /// <summary>
        /// 重提审核：审核通过的人收回其通过，审批单退回到其审核的节点，由其重新审核
        /// </summary>
        public void ReAudit(int auKey, string empNo, string remark)
        {
            dal.ReAudit(auKey, empNo, remark);
        }
    
        /// <summary>
        /// 审批人审批其待审 (adKey)：auditStatus 2 通过 (审批单到下一节点，没有时审批通过)，3 未通过 (审批单未通过)；
        /// 返回审批单，这笔待审已审或不在当前节点时返回null
        /// </summary>
        public AUDIT Audit(int adKey, int auditStatus, string remark)
        {
            return dal.Audit(adKey, auditStatus, remark);
        }

        /// <summary>
        /// 营销活动的审批状态按其审批单的状态 (AU_STAT_CD：2 通过，3 未通过，其他审核中) 改为 1 通过、3 未通过、2 审核中
        /// </summary>
        public void SetMarketActivityAuditStatus(string mktKey, int auditStatus)
        {
            int status = auditStatus == 2 ? 1 : auditStatus == 3 ? 3 : 2;
            new Lorrolio.CRMS.DAL.MarketAnalysis.Marketing.MarketingDA().UpdateAuditStatus(mktKey, status);
        }

        /// <summary>
        /// 订单的审批状态改为其审批单的状态
        /// </summary>
        public void SetOrderAuditStatus(string orderNo, int auditStatus)
        {
            new Lorrolio.CRMS.DAL.SalesBehavior.OrderDAL().SetAuditStatus(orderNo, auditStatus);
        }

        /// <summary>
        /// 拜访单审核中时按其审批单的状态 (AU_STAT_CD：2 通过，3 未通过，其他审核中) 改其审批状态 (1 通过，3 未通过，2 审核中)
        /// </summary>
        public void SetVisitCustomerAuditStatus(string sloKey, int auditStatus)
        {
            int status = auditStatus == 2 ? 1 : auditStatus == 3 ? 3 : 2;
            new Lorrolio.CRMS.DAL.Studio.TrackContactOutDA().UpdateStatusColumn(sloKey, true, status);
        }

        /// <summary>
        /// 合同的审批状态改为其审批单的状态 (AU_STAT_CD：2 通过，3 未通过，其他审核中 → 1 通过，3 未通过，2 审核中)
        /// </summary>
        public void SetContractAuditStatus(string contractNo, int auditStatus)
        {
            int status = auditStatus == 2 ? 1 : auditStatus == 3 ? 3 : 2;
            new Lorrolio.CRMS.DAL.SalesBehavior.ContractDAL().SetAuditStatus(contractNo, status);
        }

        /// <summary>
        /// 报价单的审批状态按其审批单的状态 (AU_STAT_CD：2 通过，3 未通过，其他审核中) 改为 1 通过、3 未通过、2 审核中
        /// </summary>
        public void SetQuotationAuditStatus(string quotNo, int auditStatus)
        {
            int status = auditStatus == 2 ? 1 : auditStatus == 3 ? 3 : 2;
            new Lorrolio.CRMS.DAL.SalesBehavior.QuotionDA().SetAuditStatus(quotNo, status);
        }
}
}
