/*
 * Records one text message: the receiving number, its content, the contact and customer it
 * concerns, when it was created and sent, who created it, and a numeric id. Both times are plain
 * DateTime values, so a record that was never set reads DateTime.MinValue instead of null.
 */
using System;

namespace Lorrolio.CRMS.Entities.SystemSetting
{
    /// <summary>
    /// 实体类 SMS_RECORD (短信记录)
    /// </summary>
    [Serializable]
    public class SMSRecord
    {
        public SMSRecord()
        { }

        /// <summary>
        /// Runtime serialization writes these private fields under their own names because the
        /// class is Serializable; SMS_ID is an auto-property and has no field listed here.
        /// </summary>
        private string _sms_to;
        private string _sms_content;
        private string _sms_ccm_key;
        private string _sms_cust_key;
        private DateTime _sms_create_date;
        private DateTime _sms_send_dt;
        private string _sms_creator;
        /// <summary>
        /// 接收手机号
        /// </summary>
        public string SMS_TO
        {
            set { _sms_to = value; }
            get { return _sms_to; }
        }
        /// <summary>
        /// 短信内容
        /// </summary>
        public string SMS_CONTENT
        {
            set { _sms_content = value; }
            get { return _sms_content; }
        }
        /// <summary>
        /// 联系人
        /// </summary>
        public string SMS_CCM_KEY
        {
            set { _sms_ccm_key = value; }
            get { return _sms_ccm_key; }
        }
        /// <summary>
        /// 客户
        /// </summary>
        public string SMS_CUST_KEY
        {
            set { _sms_cust_key = value; }
            get { return _sms_cust_key; }
        }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime SMS_CREATE_DATE
        {
            set { _sms_create_date = value; }
            get { return _sms_create_date; }
        }
        /// <summary>
        /// 发送时间
        /// </summary>
        public DateTime SMS_SEND_DT
        {
            set { _sms_send_dt = value; }
            get { return _sms_send_dt; }
        }
        /// <summary>
        /// 创建人
        /// </summary>
        public string SMS_CREATOR
        {
            set { _sms_creator = value; }
            get { return _sms_creator; }
        }
        /// <summary>
        /// 编号
        /// </summary>
        public int SMS_ID { get; set; }
    }
}
