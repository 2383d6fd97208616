/*
 * Business layer for a customer's extra phone numbers. Each method passes its arguments unchanged
 * to one CustPhonesDAL instance that is shared by the object's calls.
 */
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.DAL.CustomerResource;

namespace Lorrolio.CRMS.BLL.CustomerResource
{
    /// <summary>
    /// 业务逻辑类 CustPhonesBLL (客户其他电话)
    /// </summary>
    public class CustPhonesBLL
    {
        private readonly CustPhonesDAL dal = new CustPhonesDAL();

        /// <summary>
        /// 除编号为 key 的记录外，是否有符合条件 strWhere 的记录
        /// </summary>
        public bool CheckPhoneExists(int key, string strWhere)
        {
            // The record numbered key is excluded, so re-saving an unchanged phone does not count
            // as a duplicate of itself.
            return dal.CheckPhoneExists(key, strWhere);
        }
    
        public CustPhones SearchCustPhonesByKey(int key)
        {
            return dal.GetModel(key);
        }

        public bool Add(CustPhones model)
        {
            return dal.Add(model);
        }

        public bool Update(CustPhones model)
        {
            return dal.Update(model);
        }

        public System.Data.DataTable GetList(string key)
        {
            return dal.GetList(key);
        }

        public bool Delete(int key)
        {
            return dal.Delete(key);
        }
}
}
