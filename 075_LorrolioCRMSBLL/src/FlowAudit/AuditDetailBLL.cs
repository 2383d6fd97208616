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

        /// <summary>
        /// 该员工是否已在此审批单上审核通过
        /// </summary>
        public bool GetEmpAuditStatusIsPass(int auKey, string empNo)
        {
            return dal.GetEmpAuditStatusIsPass(auKey, empNo);
        }
    }
}
