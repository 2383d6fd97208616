namespace Lorrolio.CRMS.Entities
{
    /// <summary>
    /// 付款审核状态 (0 not submitted, 1 approved, 2 in audit, 3 rejected)
    /// </summary>
    public enum PaymentAudit
    {
        Aproving = 2
    }
}
