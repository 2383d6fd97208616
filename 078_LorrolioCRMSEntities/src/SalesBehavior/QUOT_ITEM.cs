using System;

namespace Lorrolio.CRMS.Entities.SalesBehavior
{
    /// <summary>
    /// 实体类 QUOT_ITEM (报价单的产品)；QUIT_STATUS 为 ConstantEnum.RowAddEditOrg (行新增、行修改)
    /// </summary>
    [Serializable]
    public class QUOT_ITEM
    {
        public int QUIT_KEY { get; set; }
        public int QUIT_SEQ { get; set; }
        public string QUIT_QUOT_NO { get; set; }
        public string QUIT_PROD_NO { get; set; }
        public string QUIT_PROD_NAME { get; set; }
        public string PROD_SPEC { get; set; }
        public decimal QUIT_PRICE { get; set; }
        public string QUIT_UNIT { get; set; }
        public decimal QUIT_QTY { get; set; }
        public decimal QUIT_AMT { get; set; }
        public string QUIT_REMARK { get; set; }
        public int QUIT_STATUS { get; set; }
    }
}
