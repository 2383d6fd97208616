using System;
using System.Data;
using Lorrolio.CRMS.DAL.CustomerResource;
using Lorrolio.CRMS.Entities.CustomerResource;

namespace Lorrolio.CRMS.BLL.CustomerResource
{
    /// <summary>
    /// 业务逻辑类 CustBLL (客户)
    /// </summary>
    public class CustBLL
    {
        private readonly CustDAL dal = new CustDAL();

        /// <summary>
        /// 按跟进周期检查客户：超过周期没有跟进的客户退回公共客户；周期未设置(0)时不检查
        /// </summary>
        public void CheckCustByFollowUpCycle()
        {
            dal.CheckCustByFollowUpCycle(DateTime.Now);
        }

        public DataTable GetCustListByAuth(string strWhere, string strTop, string strSort)
        {
            return dal.GetList(strWhere, strTop, strSort);
        }

        public string CheckCust(string custName, string empNo, bool isManager)
        {
            return dal.CheckCust(custName, empNo, isManager);
        }

        public void UpdateModifyDT(string custKey, string empNo)
        {
            dal.UpdateModifyDT(custKey, empNo);
        }

        /// <summary>
        /// 按客户编号取客户(带负责人姓名、完整地址)，没有时返回null
        /// </summary>
        public Cust SearchCustByKey(string custKey)
        {
            return dal.SearchCustByKey(custKey);
        }

        /// <summary>
        /// 客户电话是否已存在
        /// </summary>
        public bool CheckPhoneExists(string phoneNo, string strWhere)
        {
            return dal.CheckPhoneExists(phoneNo, strWhere);
        }

        public DataTable GetList(string strWhere, string strTop, string strSort)
        {
            return dal.GetList(strWhere, strTop, strSort);
        }
    }
}
