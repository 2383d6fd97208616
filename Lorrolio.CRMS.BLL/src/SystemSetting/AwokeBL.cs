/*
 * Thin business layer for employee reminders. Each method makes one call on the shared AwokeDA
 * instance to list, add or remove reminders, which are keyed by employee number, record key and an
 * integer reminder type.
 */
using System.Data;
using Lorrolio.CRMS.DAL.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 AwokeBL (提醒)
    /// </summary>
    public class AwokeBL
    {
        /// <summary>
        /// Every method goes through this one data-access object; the class itself holds no other
        /// state.
        /// </summary>
        private readonly AwokeDA dal = new AwokeDA();

        /// <summary>
        /// 员工待处理的提醒，按类型汇总
        /// </summary>
        public DataTable GetListForAwake(string empNo)
        {
            return dal.GetListForAwake(empNo);
        }
        /// <summary>
        /// 提醒员工处理某记录 (type 为提醒类型)
        /// </summary>
        public void AddRemind(string empNo, string key, int type)
        {
            dal.AddRemind(empNo, key, type);
        }

        /// <summary>
        /// 删除某记录的某类提醒；empNo 为空时删除所有员工的
        /// </summary>
        public void RemoveRemind(string empNo, string key, int type)
        {
            dal.RemoveRemind(empNo, key, type);
        }

        /// <summary>
        /// 删除员工关于某客户的提醒
        /// </summary>
        public void RemoveRemind(string empNo, string custKey)
        {
            dal.RemoveCustRemind(empNo, custKey);
        }

        /// <summary>
        /// 删除订单的某类提醒
        /// </summary>
        public void RemoveOrderRemind(string orderNo, int type)
        {
            // Passing string.Empty as the employee number selects RemoveRemind's all-employees
            // case, so this order's reminders of this type are removed for every employee.
            dal.RemoveRemind(string.Empty, orderNo, type);
        }
    

        /// <summary>
        /// 提醒员工：分给他一个客户 (重要告警类提醒，RemoveRemind(empNo, custKey) 删除)
        /// </summary>
        public void RemindCustomerResource(string empNo, string custKey)
        {
            // ImportantAlert has no explicit value and is sixth in declaration order, so the
            // stored type is 5; RemoveRemind(empNo, custKey) later removes this reminder by
            // customer key, not by type.
            dal.AddCustRemind(empNo, custKey, (int)Lorrolio.CRMS.BLL.Studio.RemindMessageType.ImportantAlert);
        }

    }
}
