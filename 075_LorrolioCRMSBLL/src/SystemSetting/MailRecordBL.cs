namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 MailRecordBL (已发邮件的记录)
    /// </summary>
    public class MailRecordBL
    {
    }
}
