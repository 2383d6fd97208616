namespace Lorrolio.CRMS.Entities.CustomerResource
{
    /// <summary>
    /// 附件类型 (ATTACHMENT.AT_TYPE)
    /// </summary>
    public enum NoteTypeEnum
    {
        /// <summary>邮件附件</summary>
        Email = 11
    }
}
