using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.CustomerResource;
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.CustomerResource
{
    /// <summary>
    /// 业务逻辑类 CustBLL (客户)
    /// </summary>
    public class CustBLL
    {
        /// <summary>
        /// 系统参数：客户跟进周期(天)
        /// </summary>
        private const int SYS_FOLLOW_UP_CYCLE = 14;

        private readonly CustDAL dal = new CustDAL();

        /// <summary>
        /// 按跟进周期检查客户：超过周期没有跟进的客户退回公共客户；周期未设置(0)时不检查
        /// </summary>
        public void CheckCustByFollowUpCycle()
        {
            SysInfo info = new SysInfoDA().Select(SYS_FOLLOW_UP_CYCLE);
            int days = info == null ? 0 : Method.FixToInt(info.Sys_Value);
            if (days > 0)
            {
                dal.ReleaseByFollowUpCycle(days);
            }
        }

        public DataTable GetCustListByAuth(string strWhere, string strTop, string strSort)
        {
            return dal.GetCustListByAuth(strWhere, strTop, strSort);
        }

        public string CheckCust(string custName, string empNo, bool isManager)
        {
            return dal.CheckCust(custName, empNo, isManager);
        }

        public void UpdateModifyDT(string custKey, string empNo)
        {
            dal.UpdateModifyDT(custKey, empNo);
        }
    }
}
