namespace Lorrolio.CRMS.Entities.DataControl
{
    /// <summary>
    /// 附件类型 (ATTACHMENT.AT_TYPE)
    /// </summary>
    public enum ItemType
    {
        /// <summary>合同附件</summary>
        SCAttachment = 2
    }
}
