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
            return dal.GetMyAudittingList(strWhere, pageSize, pageIndex, field, order, out rowsCount);
        }

        public DataTable GetMyAuditedList(string strWhere, int pageSize, int pageIndex, string field, string order, out int rowsCount)
        {
            return dal.GetMyAuditedList(strWhere, pageSize, pageIndex, field, order, out rowsCount);
        }

        public DataTable GetAuditRecords(int auId, string relKey, int relType)
        {
            return dal.GetAuditRecords(auId, relKey, relType);
        }
    
        /// <summary>
        /// 可用的 type 类流程 (FLOW_KEY、FLOW_NAME)
        /// </summary>
        public DataTable GetMyFlowOfInUserByType(string empNo, int type)
        {
            return dal.GetValidFlowsByType(type);
        }

        /// <summary>
        /// 以流程 flowKey 提交对象 relKey (类型 type) 审批：建审批单于第一个节点，其审批人各一行待审
        /// </summary>
        public bool SubmitFlowToAudit(int flowKey, string empNo, ConstantEnum.FlowType type, int deptNo, string relKey)
        {
            return dal.SubmitToAudit(flowKey, empNo, (int)type, relKey);
        }

        /// <summary>
        /// 删除对象 relKey (类型 type) 的审批单及其审批
        /// </summary>
        public void DeleteAudit(string relKey, int type)
        {
            dal.DeleteAudit(relKey, type);
        }
}
}
