using System;

namespace Lorrolio.CRMS.Entities.SystemSetting
{
    /// <summary>
    /// 实体类 PROMOTION_SET (促销、营销活动到期是否自动结束：1 是，0 否)
    /// </summary>
    [Serializable]
    public class PromotionSet
    {
        public int PROMOTION_SET { get; set; }
        public int MARKETING_SET { get; set; }
    }
}
