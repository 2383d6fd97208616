using System;
using System.Configuration;

namespace SendMail_Crm
{
    /// <summary>
    /// Sends SMS for one company database through the SMS gateway named by the SMSServerURL app
    /// setting, with the account of that database's SMS_SETTING row, and records each message:
    /// reminders as new SMS_RECORD rows, scheduled ones by updating their SMS_RECORD status;
    /// the gateway's answer goes to SMS_LOG. Status 1 is sent, 0 failed (2 is scheduled).
    /// The gateway's protocol is in SmsGateway.
    /// </summary>
    public class SendSMSBll
    {
        private SendMail service = new SendMail();
        private string serverUrl = ConfigurationManager.AppSettings["SMSServerURL"].Trim();

        public SendSMSBll(string connectionStr)
        {
            service.ConnectionString = connectionStr;
        }

        public bool SendSMS(string mobiles, string content, bool checkBalance)
        {
            string result = Send(mobiles, content, checkBalance);
            bool sent = result == "000";
            service.SMSOnRecord(mobiles, content, DateTime.Now, sent ? 1 : 0);
            service.SaveSmsLog(mobiles, content, "", result);
            return sent;
        }

        public bool SendTimingSMS(CRMService.SMSRecord sms)
        {
            string result = Send(sms.SMS_TO, sms.SMS_CONTENT, false);
            bool sent = result == "000";
            service.UpdateTimingSMSStatus(sms.SMS_ID, sent ? 1 : 0);
            service.SaveSmsLog(sms.SMS_TO, sms.SMS_CONTENT, "", result);
            return sent;
        }

        /// <summary>
        /// Returns the gateway's answer, or a short reason when nothing was sent.
        /// </summary>
        private string Send(string mobiles, string content, bool checkBalance)
        {
            CRMService_MailSetting.SMSSetting ss = service.GetSMSSitting();
            if (ss == null)
                return "no sms setting";
            try
            {
                return SmsGateway.Send(serverUrl, ss.LOGIN, ss.PASSOWORD, (int)ss.TYPE, mobiles, content, checkBalance);
            }
            catch (Exception ex)
            {
                service.log(ex.Message);
                return ex.Message.Length > 50 ? ex.Message.Substring(0, 50) : ex.Message;
            }
        }
    }
}
