/*
 * Passes customer other-email operations straight to a single CustEmailsDAL. The exceptions are
 * CheckEmailExists, which first parses its "owner key,email" condition, and SetMainEmail, which
 * converts the record key with Method.FixToInt before the call.
 */
using Lorrolio.CRMS.Common;
using System.Collections.Generic;
using Lorrolio.CRMS.DAL.CustomerResource;
using Lorrolio.CRMS.Entities.CustomerResource;

namespace Lorrolio.CRMS.BLL.CustomerResource
{
    /// <summary>
    /// 业务逻辑类 CustEmailsBLL (客户其他Email)
    /// </summary>
    public class CustEmailsBLL
    {
        private readonly CustEmailsDAL dal = new CustEmailsDAL();

        /// <summary>
        /// 除编号为 key 的记录外，客户是否已有此 Email；condition 为 "客户键值,Email"
        /// </summary>
        public bool CheckEmailExists(int key, string condition)
        {
            string[] values = condition.Split(new[] { ',' }, 2);
            return values.Length == 2 && dal.CheckEmailExists(key, values[0], values[1]);
        }
        public bool Add(CUST_Emails model)
        {
            return dal.Add(model);
        }

        public bool Update(CUST_Emails model)
        {
            return dal.Update(model);
        }

        public CUST_Emails GetModel(int key)
        {
            return dal.GetModel(key);
        }
    
        public List<CUST_Emails> GetListArray(string key)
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
            // The owner key stays a string, while the record key is converted to an int for the
            // data layer.
            return dal.SetMainEmail(ownerKey, Method.FixToInt(key), email, empNo);
        }
}
}
