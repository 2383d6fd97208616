namespace Lorrolio.CRMS.Entities
{
    /// <summary>
    /// 客户相关枚举
    /// </summary>
    public class CustomerEnum
    {
        /// <summary>
        /// 审核状态 (0 not submitted, 1 approved, 2 in audit, 3 rejected)
        /// </summary>
        public enum CustomerAuditStatus
        {
            审核中 = 2
        }
    }
}
