namespace CRMService
{
    /// <summary>
    /// One scheduled SMS from SMS_RECORD, as SMSFunc hands it to SendSMSBll.SendTimingSMS.
    /// </summary>
    public class SMSRecord
    {
        int _sms_id;
        string _sms_to;
        string _sms_content;

        public int SMS_ID
        {
            get { return _sms_id; }
            set { _sms_id = value; }
        }
        public string SMS_TO
        {
            get { return _sms_to; }
            set { _sms_to = value; }
        }
        public string SMS_CONTENT
        {
            get { return _sms_content; }
            set { _sms_content = value; }
        }
    }
}
