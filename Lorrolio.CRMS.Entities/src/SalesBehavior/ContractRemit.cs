/*
 * Carries one contract remittance record, tying a dated amount to a payment item and to the
 * employee who entered it.
 */
using System;

namespace Lorrolio.CRMS.Entities.SalesBehavior
{
    /// <summary>
    /// 实体类 SALES_CONT_REMIT (合同回款记录)
    /// </summary>
    [Serializable]
    public class ContractRemit
    {
        public int SCR_KEY { get; set; }
        public string SCR_SC_NO { get; set; }
        /// <summary>回款所对的付款项 (SALES_CONT_PAY.SCP_KEY)</summary>
        public int SCP_KEY { get; set; }
        public int SCR_SEQ { get; set; }
        /// <summary>
        /// An unset date stays DateTime.MinValue, since the type is not nullable.
        /// </summary>
        public DateTime SCR_REMIT_DT { get; set; }
        /// <summary>
        /// Kept as given; nothing here sums it against the payment item or the contract.
        /// </summary>
        public decimal SCR_REMIT_AMT { get; set; }
        /// <summary>付款方式 (CODE_DESCR 'PayMethod_CD')</summary>
        public int SCP_PAY_METHOD { get; set; }
        public string SCR_REMARK { get; set; }
        /// <summary>该付款项已付清 (1)</summary>
        public int? SCP_End_Fg { get; set; }
        /// <summary>登记人员工号</summary>
        public string SCR_EMP_NO { get; set; }
        /// <summary>登记人姓名 (读出时)</summary>
        public string SCR_EMP_NAME { get; set; }
    }
}
