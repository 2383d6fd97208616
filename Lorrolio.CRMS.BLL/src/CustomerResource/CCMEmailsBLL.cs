/*
 * Forwards each contact other-email operation to a single CCMEmailsDAL instance. Only two methods
 * add logic: CheckEmailExists splits its condition string before querying, and SetMainEmail
 * converts the record key to an int first.
 */
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.Common;
using System.Collections.Generic;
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
        /// 除编号为 key 的记录外，联系人是否已有此 Email；condition 为 "联系人键值,Email"
        /// </summary>
        public bool CheckEmailExists(int key, string condition)
        {
            // Splitting into at most two pieces keeps everything after the first comma as the
            // email, so "12,a,b" gives key "12" and email "a,b". A condition with no comma gives
            // one piece, and the method returns false without querying.
            string[] values = condition.Split(new[] { ',' }, 2);
            return values.Length == 2 && dal.CheckEmailExists(key, values[0], values[1]);
        }
    
        public List<CCM_Emails> GetListArray(string key)
        {
            return dal.GetListArray(key);
        }

        public bool Delete(int key)
        {
            return dal.Delete(key);
        }

        /// <summary>
        /// 把编号为 key 的其他Email设为主Email，原主Email换入其位
        /// </summary>
        public bool SetMainEmail(string ownerKey, string key, string email, string empNo)
        {
            return dal.SetMainEmail(ownerKey, Method.FixToInt(key), email, empNo);
        }

        public CCM_Emails GetModel(int key)
        {
            return dal.GetModel(key);
        }

        public bool Add(CCM_Emails model)
        {
            return dal.Add(model);
        }

        public bool Update(CCM_Emails model)
        {
            return dal.Update(model);
        }
}
}
