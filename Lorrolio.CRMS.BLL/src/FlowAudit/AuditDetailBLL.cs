/*
 * Reads single approval entries through an AuditDA instance. It fetches an entry's attachments and
 * its row, and tells whether an employee has already passed a given approval form.
 */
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
        /// 审批人的一笔审批 (AD_AU_KEY、AD_FP_KEY、AD_EMP_NO、AD_STAT_CD)，没有时返回null
        /// </summary>
        public DataRow GetAuditDetail(int adKey)
        {
            // The row gives the form, phase, employee and status of one entry.
            return dal.GetAuditDetail(adKey);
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
