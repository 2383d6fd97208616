using System.Data;
using Lorrolio.CRMS.DAOFactory.FlowAudit;

namespace Lorrolio.CRMS.BLL.FlowAudit
{
    /// <summary>
    /// 审批人的审批
    /// </summary>
    public class AuditDetailBLL
    {
        private AuditDA dal = new AuditDA();

        public DataTable GetAuditAttachment(int adKey)
        {
            return dal.GetAuditAttachment(adKey);
        }
    }
}
