using System.Collections.Generic;
using Lorrolio.CRMS.DAL;
using Lorrolio.CRMS.Entities.CustomerResource;

namespace Lorrolio.CRMS.BLL
{
    /// <summary>
    /// 业务逻辑类 RemindBL (活动、备忘的提醒)
    /// </summary>
    public class RemindBL
    {
        private readonly RemindDA dal = new RemindDA();

        /// <summary>
        /// 员工到时的提醒 (活动、备忘)
        /// </summary>
        /// <param name="empNo">员工编号</param>
        public List<Remind> GetRemindList(string empNo)
        {
            return dal.GetRemindList(empNo);
        }

        /// <summary>
        /// 活动的提醒 (REMIND 类型 1)，没有时返回null
        /// </summary>
        public Remind GetModel(string actKey)
        {
            return dal.GetModel(actKey);
        }
    }
}
