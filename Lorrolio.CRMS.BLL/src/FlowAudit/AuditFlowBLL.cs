/*
 * Lists the approvals waiting for or already done by the current user. It also submits a document
 * to an approval flow, cancels or deletes that flow's forms, and reads their records. All calls go
 * to one AuditDA instance, and the list methods return the total row count through out.
 */
using System.Data;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.DAOFactory.FlowAudit;

namespace Lorrolio.CRMS.BLL.FlowAudit
{
    /// <summary>
    /// 审批流转 (待审、审批记录)
    /// </summary>
    public class AuditFlowBLL
    {
        private AuditDA dal = new AuditDA();

        public DataTable GetMyAudittingList(string strWhere, int pageSize, int pageIndex, string field, string order, out int rowsCount)
        {
            // strWhere, field and order reach the DA as SQL text. rowsCount is the total across
            // all pages.
            return dal.GetMyAudittingList(strWhere, pageSize, pageIndex, field, order, out rowsCount);
        }

        public DataTable GetMyAuditedList(string strWhere, int pageSize, int pageIndex, string field, string order, out int rowsCount)
        {
            return dal.GetMyAuditedList(strWhere, pageSize, pageIndex, field, order, out rowsCount);
        }

        /// <summary>
        /// 员工可用的某类型有效流程 (FLOW_KEY、FLOW_NAME)
        /// </summary>
        public DataTable GetMyFlowOfInUserByType(string empNo, int flowType)
        {
            return dal.GetMyFlowOfInUserByType(empNo, flowType);
        }

        /// <summary>
        /// 把单据 (relKey) 提交到流程 flowKey 审批；流程没有节点时返回false
        /// </summary>
        public bool SubmitFlowToAudit(int flowKey, string empNo, ConstantEnum.FlowType flowType, int deptNo, string relKey)
        {
            // The flow type enum is passed to the DA as its int value, and relKey ties the new
            // form to the document.
            return dal.SubmitFlowToAudit(flowKey, empNo, (int)flowType, relKey);
        }

        /// <summary>
        /// 删除单据的审批单及其审批
        /// </summary>
        public void DeleteAudit(string relKey, int relType)
        {
            // The relation key and the relation type together identify the document whose forms
            // are removed.
            dal.DeleteAudit(relKey, relType);
        }

        /// <summary>
        /// 撤销审批单上尚待审核的审批
        /// </summary>
        public void CancelAudit(int auKey)
        {
            // Entries already decided stay as they are. Only the pending entries are cancelled.
            dal.CancelAudit(auKey);
        }

        public DataTable GetAuditRecords(int auId, string relKey, int relType)
        {
            // The records can be looked up by form number or by document key and type.
            return dal.GetAuditRecords(auId, relKey, relType);
        }
}
}
