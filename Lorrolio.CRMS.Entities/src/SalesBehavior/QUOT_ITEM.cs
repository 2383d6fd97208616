/*
 * Carries one product line of a quotation, including an edit status that travels with the line but
 * is not saved.
 */
using System;

namespace Lorrolio.CRMS.Entities.SalesBehavior
{
    /// <summary>
    /// 实体类 QUOT_ITEM (报价单的产品明细)
    /// </summary>
    [Serializable]
    public class QUOT_ITEM
    {
        public int QUIT_KEY { get; set; }
        public string QUIT_QUOT_NO { get; set; }
        public int QUIT_SEQ { get; set; }
        public string QUIT_PROD_NO { get; set; }
        public string QUIT_PROD_NAME { get; set; }
        public decimal QUIT_PRICE { get; set; }
        public string QUIT_UNIT { get; set; }
        public decimal QUIT_QTY { get; set; }
        /// <summary>
        /// Not computed from price and quantity; a line with price 12.5 and quantity 4 holds 50
        /// only if the caller sets it.
        /// </summary>
        public decimal QUIT_AMT { get; set; }
        public string QUIT_REMARK { get; set; }
        /// <summary>画面上的编辑状态 (0 未改，1 新增，2 修改，3 删除，4 导入的停用产品)，不存入数据库</summary>
        public int QUIT_STATUS { get; set; }
        /// <summary>产品规格 (PRODUCT.PROD_SPEC)</summary>
        public string PROD_SPEC { get; set; }
    }
}
