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

        public bool Add(Activity model)
        {
            return dal.Add(model);
        }
    }
}
