using System.Data;
using Lorrolio.CRMS.DAL.CustomerResource;
using Lorrolio.CRMS.Entities.CustomerData;
using Lorrolio.CRMS.Entities.CustomerResource;

namespace Lorrolio.CRMS.BLL.CustomerResource
{
    /// <summary>
    /// 业务逻辑类 CustContactManBLL (客户联系人)
    /// </summary>
    public class CustContactManBLL
    {
        private readonly CustContactManDAL dal = new CustContactManDAL();

        /// <summary>
        /// 客户的联系人，主联系人在前
        /// </summary>
        public DataTable GetList(string custKey)
        {
            return dal.GetList(custKey);
        }

        /// <summary>
        /// 联系人电话是否已存在
        /// </summary>
        public bool CheckPhoneExists(string phoneNo, string strWhere)
        {
            return dal.CheckPhoneExists(phoneNo, strWhere);
        }

        /// <summary>
        /// 按联系人编号取联系人，没有时返回null
        /// </summary>
        public CustContactMan GetCustContactManByKey(string ccmKey)
        {
            CustContactmanData data = new CustContactmanDA().GetModel(ccmKey);
            if (data == null)
            {
                return null;
            }
            CustContactMan model = new CustContactMan();
            model.CCM_TEL = data.CcmTel;
            model.CCM_KEY = data.CcmKey;
            model.CCM_CUST_KEY = data.CcmCustKey;
            model.CCM_NAME = data.CcmName;
            return model;
        }
    }
}
