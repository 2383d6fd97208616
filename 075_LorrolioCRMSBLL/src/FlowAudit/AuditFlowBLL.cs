using System.Data;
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

        /// <summary>
        /// 撤销审批单上尚待审核的审批
        /// </summary>
        public void CancelAudit(int auKey)
        {
            dal.CancelAudit(auKey);
        }

        public DataTable GetAuditRecords(int auId, string relKey, int relType)
        {
            return dal.GetAuditRecords(auId, relKey, relType);
        }
    }
}
