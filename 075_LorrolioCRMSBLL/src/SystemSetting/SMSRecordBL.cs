using System;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 SMSRecordBL (短信记录 SMS_RECORD)
    /// </summary>
    public class SMSRecordBL
    {
        private readonly MailRecordDA dal = new MailRecordDA();

        /// <summary>
        /// 删除某日之前的全部短信记录
        /// </summary>
        public int Delete(DateTime before)
        {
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
    }
}
