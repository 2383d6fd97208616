namespace Lorrolio.CRMS.Entities.SalesBehavior
{
    /// <summary>
    /// 审核状态 (SC_AUDIT_STATUS: 0 not submitted, 1 approved, 2 in audit, 3 rejected).
    /// </summary>
    public enum AuditStatusEnum
    {
        UNCHECK = 0,
        APPROVED = 1
    }
}
