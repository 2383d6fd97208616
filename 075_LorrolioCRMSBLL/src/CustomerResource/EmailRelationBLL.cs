using System.Data;
using Lorrolio.CRMS.DAL.CustomerResource;

namespace Lorrolio.CRMS.BLL.CustomerResource
{
    /// <summary>
    /// 业务逻辑类 EmailRelation (邮件收件人与客户、联系人的关系)
    /// </summary>
    public class EmailRelationBLL
    {
    }
}
