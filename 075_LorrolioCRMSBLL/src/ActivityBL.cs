using Lorrolio.CRMS.DAL;
using Lorrolio.CRMS.Entities;

namespace Lorrolio.CRMS.BLL
{
    /// <summary>
    /// 业务逻辑类 ActivityBL (活动 ACTIVITY)
    /// </summary>
    public class ActivityBL
    {
        private readonly ActivityDA dal = new ActivityDA();

        /// <summary>
        /// 按编号取活动，没有时返回null
        /// </summary>
        public Activity GetModel(string key)
        {
            return dal.GetModel(key);
        }

        public bool Update(Activity model)
        {
            return dal.Update(model);
        }

        public bool Add(Activity model)
        {
            return dal.Add(model);
        }
    }
}
