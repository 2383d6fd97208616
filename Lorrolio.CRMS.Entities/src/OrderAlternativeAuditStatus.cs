namespace Lorrolio.CRMS.Entities
{
    /// <summary>
    /// 订单审核状态 (SO_AUDIT_STATUS: 0 not submitted, 1 approved, 2 in audit, 3 rejected)
    /// </summary>
    public enum OrderAlternativeAuditStatus
    {
        Aproved = 1,
        Aproving = 2
    }
}
