using System;

namespace Lorrolio.CRMS.Entities.MarketAnalysis
{
    /// <summary>
    /// 实体类 MARKETING (营销活动)
    /// </summary>
    [Serializable]
    public class Marketing
    {
        public string MKT_KEY { get; set; }
        public string MKT_NAME { get; set; }
    }
}
