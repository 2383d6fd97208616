using Lorrolio.CRMS.DAL.CustomerResource;
using Lorrolio.CRMS.Entities.CustomerResource;

namespace Lorrolio.CRMS.BLL.CustomerResource
{
    /// <summary>
    /// 业务逻辑类 CustContactManPhoneBL (联系人其他电话)
    /// </summary>
    public class CustContactManPhoneBL
    {
        private readonly CustContactManPhoneDAL dal = new CustContactManPhoneDAL();

        /// <summary>
        /// 除编号为 key 的记录外，是否有符合条件 strWhere 的记录
        /// </summary>
        public bool CheckContactManPhoneExists(int key, string strWhere)
        {
            return dal.CheckContactManPhoneExists(key, strWhere);
        }
    

        /// <summary>
        /// 新增一个联系人电话
        /// </summary>
        public bool Add(CustContactManPhone model)
        {
            return dal.Add(model) > 0;
        }
    }
}
