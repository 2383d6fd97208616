/*
 * The explicit numbers are the stored type codes, so renumbering a member changes the meaning of
 * values already saved.
 */
namespace Lorrolio.CRMS.Entities.FlowAudit
{
    /// <summary>
    /// 审批对象类型 (AUDIT.AU_REL_TYP_CD)
    /// </summary>
    public enum ObjectType
    {
        Order = 1,
        Quotation = 2,
        Contract = 3,
        Cost = 4,
        Behavior = 5,
        Marketing = 6
    }
}
