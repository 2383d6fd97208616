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
            dal.ClearRel(emailKey, custKey);
        }
    }
}
