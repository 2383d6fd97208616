using Lorrolio.CRMS.DAL.MarketAnalysis.Marketing;

namespace Lorrolio.CRMS.BLL.MarketAnalysis
{
    /// <summary>
    /// 业务逻辑类 MarketingBL (营销活动 MARKETING)
    /// </summary>
    public class MarketingBL
    {
        private readonly MarketingDA dal = new MarketingDA();

        /// <summary>
        /// 按市场活动编号取营销活动，没有时返回null
        /// </summary>
        public Entities.MarketAnalysis.Marketing GetModel(string key)
        {
            return dal.GetModel(key);
        }
    }
}
