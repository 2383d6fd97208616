/*
 * Serializable holders for one competitor and three child lists: contact methods, products and
 * activities. Each child row carries an int id and an int status code that tells what to do with
 * the row. The three lists have no initializer and are null until assigned. Every child type
 * carries [Serializable] as well, because serializing the parent also serializes its list
 * elements.
 */
using System;
using System.Collections.Generic;

namespace Lorrolio.CRMS.Entities.MarketAnalysis
{
    /// <summary>
    /// 实体类 竞争对手 (RIVALIFO) 与其联系方式、产品、活动
    /// </summary>
    [Serializable]
    public class FellowTrader
    {
        public string RIVA_NO { get; set; }
        public string RIVA_NAME { get; set; }
        public string RIVA_MARK_AREA { get; set; }
        public string RIVA_PRINCIPAL { get; set; }
        public string RIVA_INDUSTRY { get; set; }
        public string RIVA_INTRO { get; set; }
        public string RIVA_CREATE_BY { get; set; }
        public string RIVA_LST_MAINT_BY { get; set; }
        public List<FellowTraderLink> RIVA_LINK { get; set; }
        public List<FellowTraderProd> RIVA_PROD { get; set; }
        public List<FellowTraderPloy> RIVA_PLOY { get; set; }
    }

    /// <summary>
    /// 竞争对手联系方式 (RIVALLINK)；RIVL_STATUS：0 未改，1 新增，2 修改，3 删除
    /// </summary>
    [Serializable]
    public class FellowTraderLink
    {
        public int RIVL_ID { get; set; }
        public int RIVL_TYPE_CD { get; set; }
        public string RIVL_TYPE_DESCR { get; set; }
        public string RIVL_VALUE { get; set; }
        /// <summary>
        /// Plain int, so an untouched row reads 0, the unchanged code.
        /// </summary>
        public int RIVL_STATUS { get; set; }
    }

    /// <summary>
    /// 竞争对手产品 (RIVALPROD)；RIVP_STATUS 同 RIVL_STATUS
    /// </summary>
    [Serializable]
    public class FellowTraderProd
    {
        public int RIVP_ID { get; set; }
        public string RIVP_NAME { get; set; }
        public string RIVP_CLASS { get; set; }
        public string RIVP_TYPE { get; set; }
        public string RIVP_UNIT { get; set; }
        /// <summary>
        /// Nullable price, so a product can have none; RIVP_MAIN is a bool flag on the same row.
        /// </summary>
        public decimal? RIVP_PRICE { get; set; }
        public bool RIVP_MAIN { get; set; }
        public int RIVP_STATUS { get; set; }
    }

    /// <summary>
    /// 竞争对手活动 (RIVALPLOY)；RIVY_STATUS 同 RIVL_STATUS
    /// </summary>
    [Serializable]
    public class FellowTraderPloy
    {
        public int RIVY_ID { get; set; }
        public string RIVY_TITLE { get; set; }
        /// <summary>
        /// Nullable activity date; the place, principal, class, text and result are free strings.
        /// </summary>
        public DateTime? RIVY_DT { get; set; }
        public string RIVY_PLACE { get; set; }
        public string RIVY_PRINCIPAL { get; set; }
        public string RIVY_CLASS { get; set; }
        public string RIVY_TEXT { get; set; }
        public string RIVY_RESULT { get; set; }
        public int RIVY_STATUS { get; set; }
    }
}
