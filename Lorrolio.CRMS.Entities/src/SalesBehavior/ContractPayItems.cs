using System;

namespace Lorrolio.CRMS.Entities.SalesBehavior
{
    /// <summary>
    /// 实体类 SALES_CONT_PAY (合同付款条项)
    /// </summary>
    [Serializable]
    public class ContractPayItems
    {
        public int SCP_KEY { get; set; }
        public int SCP_SEQ { get; set; }
        public decimal SCP_PAY_PERC { get; set; }
        public decimal SCP_PAY_AMT { get; set; }
        public DateTime SCP_PAY_DT { get; set; }
        /// <summary>
        /// 画面上的改动：0 已保存，1 新增，2 删除
        /// </summary>
        public int LOAD_STATUS { get; set; }
    }
}
