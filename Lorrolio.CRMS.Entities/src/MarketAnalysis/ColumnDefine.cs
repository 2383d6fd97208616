/*
 * Serializable holders for customer-group conditions. CategoryUsage names a category by int id,
 * and ColumnDefine describes one usable column by its table, column and business names.
 */
using System;

namespace Lorrolio.CRMS.Entities.MarketAnalysis
{
    /// <summary>
    /// 实体类 CATEGORY_USAGE (客户群条件字段的分类)
    /// </summary>
    [Serializable]
    public class CategoryUsage
    {
        public int CU_ID { get; set; }
        public string CU_NM { get; set; }
    }

    /// <summary>
    /// 实体类 COLUMN_DEF (客户群条件可用的字段)
    /// </summary>
    [Serializable]
    public class ColumnDefine
    {
        public int COL_ID { get; set; }
        public string COL_TBL_NM { get; set; }
        public string COL_NM { get; set; }
        public string COL_BUS_NM { get; set; }
        public string COL_INT_TYP_CD { get; set; }
        /// <summary>
        /// The SQL function text, value-control type and type code are all kept as strings.
        /// </summary>
        public string COL_SQLFUNC { get; set; }
        public string COL_VALUE_CTRL_TYPE { get; set; }
    }
}
