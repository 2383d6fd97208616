namespace Lorrolio.CRMS.Entities.DataControl
{
    /// <summary>
    /// 审批对象类型 (AUDIT.AU_REL_TYP_CD)
    /// </summary>
    public enum AuditType
    {
        Contract = 3
    }
}
