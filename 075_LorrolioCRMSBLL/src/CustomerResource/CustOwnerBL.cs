using System.Data;
using Lorrolio.CRMS.DAL.CustomerResource;

namespace Lorrolio.CRMS.BLL.CustomerResource
{
    /// <summary>
    /// 业务逻辑类 CustOwnerBL (客户负责人)
    /// </summary>
    public class CustOwnerBL
    {
        private readonly CustOwnerDAL dal = new CustOwnerDAL();

        public DataTable GetCustOwnerEmpInfoList(string custKey)
        {
            return dal.GetCustOwnerEmpInfoList(custKey);
        }
    }
}
