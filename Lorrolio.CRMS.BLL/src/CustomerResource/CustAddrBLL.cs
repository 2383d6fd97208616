/*
 * Business layer for a customer's extra addresses; each method is a direct pass-through to one
 * CustAddrDAL call.
 */
using System.Data;
using Lorrolio.CRMS.DAL.CustomerResource;
using Lorrolio.CRMS.Entities.CustomerResource;

namespace Lorrolio.CRMS.BLL.CustomerResource
{
    /// <summary>
    /// 业务逻辑类 CustAddrBLL (客户其他地址)
    /// </summary>
    public class CustAddrBLL
    {
        private readonly CustAddrDAL dal = new CustAddrDAL();

        public CustAddr SearchCustAddrByKey(int key)
        {
            // A lookup by address key goes to the DAL's GetModel; only the name differs here.
            return dal.GetModel(key);
        }

        public bool Add(CustAddr model)
        {
            return dal.Add(model);
        }

        public bool Update(CustAddr model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// 客户的地址
        /// </summary>
        public DataTable GetList(string custKey)
        {
            return dal.GetList(custKey);
        }

        public bool Delete(int key)
        {
            return dal.Delete(key);
        }
    }
}
