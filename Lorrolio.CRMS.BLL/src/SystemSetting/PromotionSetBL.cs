/*
 * Reads and saves two on/off settings: whether promotions end automatically when they expire, and
 * whether marketing campaigns do. Every call is handed straight to PromotionSetDA.
 */
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 PromotionSetBL (PROMOTION_SET：到期是否自动结束)
    /// </summary>
    public class PromotionSetBL
    {
        private readonly PromotionSetDA dal = new PromotionSetDA();

        /// <summary>
        /// 推广到期是否自动结束 (1 是)
        /// </summary>
        public int GetPromotionSet()
        {
            // The key string picks the setting row, and a value of 1 means end automatically.
            return dal.GetSet("PROMOTION_SET");
        }

        /// <summary>
        /// 营销活动到期是否自动结束 (1 是)
        /// </summary>
        public int GetMarketingSet()
        {
            return dal.GetSet("MARKETING_SET");
        }

        public bool Update(PromotionSet model)
        {
            return dal.Update(model);
        }
    }
}
