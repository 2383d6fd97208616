/*
 * Serializable holder for one product promotion. It has a planned start and end, a separate
 * execution start and end, a status code and a test flag.
 */
using System;

namespace Lorrolio.CRMS.Entities.MarketAnalysis
{
    /// <summary>
    /// 实体类 PROMOTION (产品推广)；PRO_STAT_CD 为 CODE_DESCR 'PRO_STAT_CD' (0 新建 ... 3 已完成)
    /// </summary>
    [Serializable]
    public class Promotion
    {
        public int PRO_PROM_ID { get; set; }
        public string PRO_PROM_NM { get; set; }
        public DateTime? PRO_START_DT { get; set; }
        public DateTime? PRO_END_DT { get; set; }
        public int? PRO_STAT_CD { get; set; }
        public string PRO_PROMOTION_DESC { get; set; }
        /// <summary>
        /// Plain bool, so an unset promotion reads as not a test.
        /// </summary>
        public bool PRO_TEST_FG { get; set; }
        public DateTime? PRO_EXEC_DT { get; set; }
        public DateTime? PRO_EXEC_END_DT { get; set; }
    }
}
