/*
 * Records sent mail, and reads or purges the MAIL_RECORD history through MailRecordDA. The
 * personal and all-staff forms of listing and deleting each share one data call. They differ only
 * in the employee number, which is null for the all-staff form.
 */
using System;
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 MailRecordBL (发信记录 MAIL_RECORD)
    /// </summary>
    public class MailRecordBL
    {
        private readonly MailRecordDA dal = new MailRecordDA();

        /// <summary>
        /// 记下一封发出的邮件：status 1 发送成功，0 失败；attachs 为附件列表
        /// </summary>
        public void MailOnRecord(string to, string subject, string content, string attachs, string empNo, int status)
        {
            // The status value and attachment list are stored exactly as given; this layer does
            // not check them.
            dal.Add(to, subject, content, attachs, empNo, status);
        }

        /// <summary>
        /// 一页某员工发的邮件
        /// </summary>
        public DataTable GetMailList(int pageSize, int pageIndex, string sort, string empNo, string strWhere, out int total)
        {
            return dal.GetMailList(pageSize, pageIndex, sort, empNo, strWhere, out total);
        }

        /// <summary>
        /// 一页全部员工发的邮件
        /// </summary>
        public DataTable GetAllMailList(int pageSize, int pageIndex, string sort, string strWhere, out int total)
        {
            // Passing a null employee number is what widens the page to mail from every sender.
            return dal.GetMailList(pageSize, pageIndex, sort, null, strWhere, out total);
        }

        /// <summary>
        /// 删除某日之前的全部发信记录
        /// </summary>
        public int Delete(DateTime before)
        {
            // The table name and the cutoff go to the data layer. A null employee number removes
            // the records of every employee, and the affected count is returned.
            return dal.Delete("MAIL_RECORD", before, null);
        }

        /// <summary>
        /// 删除某员工某日之前的发信记录
        /// </summary>
        public int DeletePersonalMail(DateTime before, string empNo)
        {
            return dal.Delete("MAIL_RECORD", before, empNo);
        }

        /// <summary>
        /// 一封发信记录 (编号 MAIL_ID)
        /// </summary>
        public MailRecord GetModel(string id)
        {
            // The text id is converted with Method.FixToInt before the lookup; what a non-numeric
            // id becomes is decided there.
            return dal.GetMail(Method.FixToInt(id));
        }
    }
}
