using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;

namespace SendMail_Crm
{
    /// <summary>
    /// The SMS gateway's protocol, shared by SendMail_Crm's SendSMSBll and the site's (the BLL project links this file):
    /// GET {url}balance?uid=&amp;pwd= answers the number of messages left;
    /// POST {url}send (uid, pwd, type, to, content) answers "000" when sent, else an error code.
    /// </summary>
    internal static class SmsGateway
    {
        /// <summary>
        /// Returns the gateway's answer, or "balance n" when checkBalance finds too few messages left.
        /// Network errors are thrown to the caller.
        /// </summary>
        public static string Send(string serverUrl, string uid, string pwd, int type, string mobiles, string content, bool checkBalance)
        {
            if (!serverUrl.EndsWith("/"))
                serverUrl += "/";
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                if (checkBalance)
                {
                    string balance = client.DownloadString(serverUrl + "balance?uid=" + Uri.EscapeDataString(uid) + "&pwd=" + Uri.EscapeDataString(pwd));
                    int left;
                    int count = (mobiles ?? string.Empty).Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Length;
                    if (!int.TryParse(balance.Trim(), out left) || left < count)
                        return "balance " + balance.Trim();
                }
                NameValueCollection form = new NameValueCollection();
                form["uid"] = uid;
                form["pwd"] = pwd;
                form["type"] = type.ToString();
                form["to"] = mobiles;
                form["content"] = content;
                return Encoding.UTF8.GetString(client.UploadValues(serverUrl + "send", "POST", form)).Trim();
            }
        }

        /// <summary>
        /// The gateway's answer to a balance query: the messages left, or an error code such as "-01".
        /// </summary>
        public static string Balance(string serverUrl, string uid, string pwd)
        {
            if (!serverUrl.EndsWith("/"))
                serverUrl += "/";
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                return client.DownloadString(serverUrl + "balance?uid=" + Uri.EscapeDataString(uid) + "&pwd=" + Uri.EscapeDataString(pwd)).Trim();
            }
        }
    }
}
