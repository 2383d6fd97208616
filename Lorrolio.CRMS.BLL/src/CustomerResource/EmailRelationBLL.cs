/*
 * Edits the links between stored email recipients and CRM customers and contacts. It uses its own
 * EmailDAL instance, the same DAL class that EmailBLL uses. Links can be cleared for a whole email
 * and customer pair or for one recipient relation by its key. Update rewrites a single relation.
 */
using System.Data;
using Lorrolio.CRMS.DAL.CustomerResource;

namespace Lorrolio.CRMS.BLL.CustomerResource
{
    /// <summary>
    /// 业务逻辑类 EmailRelation (邮件收件人与客户、联系人的关系)
    /// </summary>
    public class EmailRelationBLL
    {
        private readonly EmailDAL dal = new EmailDAL();

        /// <summary>
        /// 邮件不再关联客户
        /// </summary>
        public void ClearRel(int emailKey, string custKey)
        {
            // Removes the link between the email and this one customer only.
            dal.ClearRel(emailKey, custKey);
        }

        /// <summary>
        /// 邮件收件关系的第 pageIndex 页
        /// </summary>
        public DataTable GetEmailRelationList(int pageSize, int pageIndex, string custName, int emailKey, string custKey, out int recordCount)
        {
            // The customer name, email key and customer key narrow the list. recordCount is the
            // total across all pages.
            return dal.GetEmailRelationList(pageSize, pageIndex, custName, emailKey, custKey, out recordCount);
        }

        /// <summary>
        /// 收件关系改为关联的客户与联系人
        /// </summary>
        public void Update(Lorrolio.CRMS.Entities.EmailRelation model)
        {
            // The entity fields map to the DAL arguments in this order. ER_Key selects the
            // relation row, and ER_Current_Update is passed last.
            dal.UpdateRelation(model.ER_Key, model.ER_Cust_Key, model.ER_Cust_Name, model.ER_CustCCM_Key, model.ER_CCM_Name, model.ER_Current_Update);
        }

        /// <summary>
        /// 收件关系不再关联客户与联系人
        /// </summary>
        public void ClearRel(int erKey)
        {
            dal.ClearRel(erKey);
        }
    }
}
