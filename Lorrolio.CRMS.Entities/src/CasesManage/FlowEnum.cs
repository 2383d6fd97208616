/*
 * Names the six approval flow types by fixed numbers 1 to 6, the same values as KyConstant's audit
 * object types, so Contract and OBJECT_CONTRACT are both 3.
 */
namespace Lorrolio.CRMS.Entities.CasesManage
{
    /// <summary>
    /// 流程枚举
    /// </summary>
    public class FlowEnum
    {
        /// <summary>
        /// 审批流程类型 1-6 (AUDIT_FLOW, AUDIT.AU_REL_TYP_CD)
        /// </summary>
        public enum FlowType
        {
            OrderAudit = 1,
            Quotation = 2,
            Contract = 3,
            Fee = 4,
            Visiting = 5,
            MarketActivity = 6
        }
    }
}
