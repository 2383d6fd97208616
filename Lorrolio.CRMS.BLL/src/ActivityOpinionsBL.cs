/*
 * Thin business layer over ActivityOpinionsDA for superiors' opinions on activities. Each method
 * forwards its argument unchanged and returns the data layer's result, so lookup by numeric key,
 * insert, update and the per-activity list behave exactly as the data layer does.
 */
using Lorrolio.CRMS.DAL;
using Lorrolio.CRMS.Entities;

namespace Lorrolio.CRMS.BLL
{
    /// <summary>
    /// 业务逻辑类 ActivityOpinionsBL (活动的上级意见 ACTIVITY_OPINIONS)
    /// </summary>
    public class ActivityOpinionsBL
    {
        private readonly ActivityOpinionsDA dal = new ActivityOpinionsDA();

        /// <summary>
        /// 按编号取意见，没有时返回null
        /// </summary>
        public ActivityOpinions GetModel(int key)
        {
            return dal.GetModel(key);
        }

        public bool Add(ActivityOpinions model)
        {
            return dal.Add(model);
        }

        public bool Update(ActivityOpinions model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// 活动的上级意见
        /// </summary>
        public System.Collections.Generic.List<ActivityOpinions> GetListArray(string actKey)
        {
            return dal.GetListArray(actKey);
        }
    }
}
