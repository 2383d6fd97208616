using Lorrolio.CRMS.DAL.CustomerResource;

namespace Lorrolio.CRMS.BLL.CustomerResource
{
    /// <summary>
    /// 业务逻辑类 CCMEmailsBLL (联系人其他Email)
    /// </summary>
    public class CCMEmailsBLL
    {
        private readonly CCMEmailsDAL dal = new CCMEmailsDAL();

        /// <summary>
        /// 除编号为 key 的记录外，是否有符合条件 strWhere 的记录
        /// </summary>
        public bool CheckEmailExists(int key, string strWhere)
        {
            return dal.CheckEmailExists(key, strWhere);
        }
    }
}
