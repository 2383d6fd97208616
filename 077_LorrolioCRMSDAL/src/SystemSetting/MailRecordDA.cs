using System.Data;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 数据访问类 MAIL_RECORD (已发邮件的记录)
    /// </summary>
    public class MailRecordDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 记下一封邮件：status 1 发送成功，0 失败
        /// </summary>
        public void Add(string to, string subject, string content, string attachs, string empNo, int status)
        {
            database.ExecuteNonqueryWithParam(CommandType.Text,
                @"INSERT INTO MAIL_RECORD (MAIL_SUBJECT, MAIL_CONTENT, MAIL_TO, MAIL_CREATEBY, MAIL_DT, MAIL_ATTACHMENT_IS, MAIL_ATTACHMENT_LIST, MAIL_STATUS_CD)
 VALUES (@Subject, @Content, @To, @EmpNo, GETDATE(), @AttachIs, @Attachs, @Status)",
                SqlHelperExtensions.Param("@Subject", subject), SqlHelperExtensions.Param("@Content", content), SqlHelperExtensions.Param("@To", to),
                SqlHelperExtensions.Param("@EmpNo", empNo), SqlHelperExtensions.Param("@AttachIs", string.IsNullOrEmpty(attachs) ? 0 : 1),
                SqlHelperExtensions.Param("@Attachs", attachs), SqlHelperExtensions.Param("@Status", status));
        }
    }
}
