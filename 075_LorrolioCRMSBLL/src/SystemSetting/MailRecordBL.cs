using System;
using System.Data;
using Lorrolio.CRMS.DAL.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 MailRecordBL (发信记录 MAIL_RECORD)
    /// </summary>
    public class MailRecordBL
    {
        private readonly MailRecordDA dal = new MailRecordDA();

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
            return dal.GetMailList(pageSize, pageIndex, sort, null, strWhere, out total);
        }

        /// <summary>
        /// 删除某日之前的全部发信记录
        /// </summary>
        public int Delete(DateTime before)
        {
            return dal.Delete("MAIL_RECORD", before, null);
        }

        /// <summary>
        /// 删除某员工某日之前的发信记录
        /// </summary>
        public int DeletePersonalMail(DateTime before, string empNo)
        {
            return dal.Delete("MAIL_RECORD", before, empNo);
        }
    }
}
