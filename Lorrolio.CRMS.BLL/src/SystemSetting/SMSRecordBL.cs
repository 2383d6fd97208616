/*
 * Thin layer over MailRecordDA for SMS records. It deletes records older than a date, for everyone
 * or for one employee, reads single records and pages of SMS_RECORD, and saves which customer and
 * contact a message belongs to.
 */
using System;
using Lorrolio.CRMS.Common;
using System.Data;
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 SMSRecordBL (短信记录 SMS_RECORD)
    /// </summary>
    public class SMSRecordBL
    {
        /// <summary>
        /// The same data class also serves mail records; the table name passed to Delete selects
        /// SMS_RECORD.
        /// </summary>
        private readonly MailRecordDA dal = new MailRecordDA();

        /// <summary>
        /// 删除某日之前的全部短信记录
        /// </summary>
        public int Delete(DateTime before)
        {
            // A null employee number removes every sender's records from before the date.
            return dal.Delete("SMS_RECORD", before, null);
        }

        /// <summary>
        /// 删除某员工某日之前的短信记录
        /// </summary>
        public int DeletePersonalMail(DateTime before, string empNo)
        {
            return dal.Delete("SMS_RECORD", before, empNo);
        }

        /// <summary>
        /// 一条短信记录 (编号 SMS_ID)
        /// </summary>
        public SMSRecord GetModel(int id)
        {
            return dal.GetSMS(id);
        }

        /// <summary>
        /// 一页全部短信记录
        /// </summary>
        public DataTable GetAllSMSList(int pageSize, int pageIndex, string sort, string strWhere, out int total)
        {
            // A null employee filter lists every sender's messages, whereas GetMailList passes one
            // employee number.
            return dal.GetSMSList(pageSize, pageIndex, sort, null, strWhere, out total);
        }

        /// <summary>
        /// 一页某员工发的短信记录
        /// </summary>
        public DataTable GetMailList(int pageSize, int pageIndex, string sort, string empNo, string strWhere, out int total)
        {
            return dal.GetSMSList(pageSize, pageIndex, sort, empNo, strWhere, out total);
        }
    

        /// <summary>
        /// 一页短信记录 (sr 为 SMS_RECORD，emp 为发信人)
        /// </summary>
        public DataTable GetSMSTable(int pageSize, int pageIndex, string sort, string strWhere, out int total)
        {
            return dal.GetSMSTable(pageSize, pageIndex, sort, strWhere, out total);
        }

        /// <summary>
        /// 最近的三条短信记录
        /// </summary>
        public DataTable GetTopThreeSMS(string strWhere, string sort)
        {
            return dal.GetTopThreeSMS(strWhere, sort);
        }

        /// <summary>
        /// 保存短信记录所属的客户与联系人
        /// </summary>
        public bool Update(SMSRecord model)
        {
            // Writes only the customer and contact keys. true means at least one row changed, so
            // an unknown SMS_ID gives false.
            return dal.UpdateSMSRelation(model.SMS_ID, model.SMS_CUST_KEY, model.SMS_CCM_KEY) > 0;
        }

        /// <summary>
        /// 删除一条短信记录
        /// </summary>
        public bool Delete(int id)
        {
            // Returns false when no row matched the id.
            return dal.DeleteSMS(id) > 0;
        }
    }
}
