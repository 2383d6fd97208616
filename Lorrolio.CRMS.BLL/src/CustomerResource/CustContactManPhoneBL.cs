/*
 * Business layer for a contact person's extra phone numbers. Every method forwards its arguments
 * unchanged to one CustContactManPhoneDAL instance, which is created with this object and shared
 * by all its calls. No checks or conversions are added on the way.
 */
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.DAL.CustomerResource;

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
            // The record with number key is left out of the check, so a record being edited is not
            // counted as its own duplicate. strWhere is handed to the DAL exactly as the caller
            // built it.
            return dal.CheckContactManPhoneExists(key, strWhere);
        }
    
        public CustContactManPhone SearchCustContactManPhoneByKey(int key)
        {
            return dal.GetModel(key);
        }

        public bool Add(CustContactManPhone model)
        {
            return dal.Add(model);
        }

        public bool Update(CustContactManPhone model)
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
