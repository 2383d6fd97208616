using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.Net;
using System.Text;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 SendSMSBll (发送短信)：经短信网关 (appSettings SMSServerURL) 用启用的短信帐号
    /// (SMS_SETTING) 发送，记入短信记录 (SMS_RECORD，状态 1 已发送，0 失败) 与网关应答日志 (SMS_LOG)。
    /// 网关：GET {url}balance?uid=&amp;pwd= 答剩余条数；POST {url}send (uid, pwd, type, to, content)
    /// 发送成功答 "000"，否则答错误代码。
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
            if (result.Length > 50)
            {
                result = result.Substring(0, 50);
            }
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
            string serverUrl = ConfigurationManager.AppSettings["SMSServerURL"];
            if (string.IsNullOrEmpty(serverUrl))
            {
                return "no SMSServerURL";
            }
            if (!serverUrl.EndsWith("/"))
            {
                serverUrl += "/";
            }
            DataRow setting = dal.GetSMSSetting();
            if (setting == null)
            {
                return "no sms setting";
            }
            string uid = Method.FixToString(setting["SMS_LOGINID"]);
            string pwd = Method.FixToString(setting["SMS_LOGINPWD"]);
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    if (checkBalance)
                    {
                        string balance = client.DownloadString(serverUrl + "balance?uid=" + Uri.EscapeDataString(uid) + "&pwd=" + Uri.EscapeDataString(pwd));
                        int left;
                        int count = (mobiles ?? string.Empty).Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Length;
                        if (!int.TryParse(balance.Trim(), out left) || left < count)
                        {
                            return "balance " + balance.Trim();
                        }
                    }
                    NameValueCollection form = new NameValueCollection();
                    form["uid"] = uid;
                    form["pwd"] = pwd;
                    form["type"] = Method.FixToInt(setting["SMS_TYPE"]).ToString();
                    form["to"] = mobiles;
                    form["content"] = content;
                    return Encoding.UTF8.GetString(client.UploadValues(serverUrl + "send", "POST", form)).Trim();
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteExceptionLog(ex);
                return ex.Message;
            }
        }
    }
}
