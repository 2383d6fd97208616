using System.Data;
using Lorrolio.CRMS.DAL.CustomerResource;
using Lorrolio.CRMS.Entities.CustomerResource;

namespace Lorrolio.CRMS.BLL.CustomerResource
{
    /// <summary>
    /// 业务逻辑类 CustCommunicationBL (客户的联络记录 CUST_COMMUNICATION)
    /// </summary>
    public class CustCommunicationBL
    {
        private readonly CustCommunicationDAL dal = new CustCommunicationDAL();

        /// <summary>
        /// 沟通记录第 pageIndex 页 (strWhere 以 " AND ..." 起首，CC 为 CUST_COMMUNICATION)；sortJoin 为排序所需的关联表
        /// </summary>
        public DataTable GetCommunicationList(int pageSize, int pageIndex, ref int totalCount, string strWhere, string sortJoin, string strSort, int authority, string empNo, string sortJoinC)
        {
            return dal.GetCommunicationList(pageSize, pageIndex, ref totalCount, strWhere, sortJoin + " " + sortJoinC, strSort);
        }

        public CUST_COMMUNICATION GetModel(string ccKey)
        {
            return dal.GetModel(ccKey);
        }

        public bool Delete(string ccKey)
        {
            return dal.Delete(ccKey);
        }
    }
}
