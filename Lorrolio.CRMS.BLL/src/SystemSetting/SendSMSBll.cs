/*
 * SendSMS gets the gateway reply from Send. It then always writes both the record and the log
 * before returning, so failed messages are recorded as well as sent ones.
 */
using System;
using System.Configuration;
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;
using SendMail_Crm;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 SendSMSBll (发送短信)：经短信网关 (appSettings SMSServerURL) 用启用的短信帐号
    /// (SMS_SETTING) 发送，记入短信记录 (SMS_RECORD，状态 1 已发送，0 失败) 与网关应答日志 (SMS_LOG)。
    /// 网关的协议在 SendMail_Crm 的 SmsGateway (本项目链接该文件)。
    /// </summary>
    public class SendSMSBll
    {
        private readonly SendSMSDAL dal = new SendSMSDAL();

        /// <summary>
        /// 发送一条短信；checkBalance 时先查余额，不足不发。失败时 errormsg 为网关应答或原因
        /// </summary>
        public bool SendSMS(SMSRecord sms, bool checkBalance, ref string errormsg)
        {
            string result = Send(sms.SMS_TO, sms.SMS_CONTENT, checkBalance);
            // Cut to 50 characters before it is stored in the record and the log and returned as
            // errormsg.
            if (result.Length > 50)
            {
                result = result.Substring(0, 50);
            }
            // Only the exact reply "000" counts as sent. Any other reply, or a reason text from
            // Send, is a failure.
            bool sent = result == "000";
            dal.AddRecord(sms, sent ? 1 : 0);
            dal.AddLog(sms.SMS_TO, sms.SMS_CONTENT, sms.SMS_CREATOR, result);
            errormsg = sent ? string.Empty : result;
            return sent;
        }

        /// <summary>
        /// 返回网关的应答；没有发送时返回原因
        /// </summary>
        private string Send(string mobiles, string content, bool checkBalance)
        {
            // Reasons like this come back as the reply text, so they end up in SMS_LOG and in
            // errormsg.
            string serverUrl = ConfigurationManager.AppSettings["SMSServerURL"];
            if (string.IsNullOrEmpty(serverUrl))
            {
                return "no SMSServerURL";
            }
            DataRow setting = dal.GetSMSSetting();
            if (setting == null)
            {
                return "no sms setting";
            }
            try
            {
                return SmsGateway.Send(serverUrl, Method.FixToString(setting["SMS_LOGINID"]), Method.FixToString(setting["SMS_LOGINPWD"]),
                    Method.FixToInt(setting["SMS_TYPE"]), mobiles, content, checkBalance);
            }
            catch (Exception ex)
            {
                // The exception is logged and its message is returned in place of a reply, so
                // SendSMS records a failure instead of throwing.
                LogHelper.WriteExceptionLog(ex);
                return ex.Message;
            }
        }

        /// <summary>
        /// 短信帐号的余量："-01" 等为网关的错误码，否则为 "001/帐号/余量/发一条所需的量"
        /// </summary>
        public string GetUserInfo()
        {
            DataRow setting = dal.GetSMSSetting();
            // When there is no account row, the balance query still runs with an empty login and
            // password.
            string uid = setting == null ? string.Empty : Method.FixToString(setting["SMS_LOGINID"]);
            string balance = SmsGateway.Balance(ConfigurationManager.AppSettings["SMSServerURL"], uid, setting == null ? string.Empty : Method.FixToString(setting["SMS_LOGINPWD"]));
            // A reply starting with "-" is returned as it is. Otherwise, for example, account
            // "abc" with balance "120" becomes "001/abc/120/1".
            return balance.StartsWith("-") ? balance : "001/" + uid + "/" + balance + "/1";
        }
    }
}
