/*
 * Drives the SMS account page and the message-type page through a logged-in WebFormsClient,
 * posting form fields as a browser would and checking both the returned HTML and the rows behind
 * the pages through the shared SqlHelper. Each post depends on the page state left by the one
 * before it, so 修改 is posted before every 保存. The message-type test reads SYS_INFO 3 and 4 first
 * and writes them back in finally, so later tests see the values they had.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.SendMail;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// SMSServerInfo (the SMS gateway account, SMS_SETTING) and SmsMailSettings (which message types go by SMS and
    /// by mail, SYS_INFO 3 and 4): 保存 disabled until 修改; an account without a login name is not saved; an account
    /// saved, saved again with its password untouched, and tested against the gateway; the message types ticked and saved.
    /// </summary>
    [Collection("site")]
    public class SmsSettingsTests
    {
        /// <summary>
        /// One SqlHelper, shared by both tests, reads the rows the pages write and puts back the
        /// values changed.
        /// </summary>
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public SmsSettingsTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Message(string html)
        {
            // Returns the text of the lblMsg span, or an empty string when the span is absent or
            // empty, because a failed Match yields an empty group value.
            return Regex.Match(html, "id=\"lblMsg\">([^<]*)<").Groups[1].Value;
        }

        [Fact]
        public void TheGatewayAccountIsSavedAndTested()
        {
            // A random eight-hex-digit suffix gives each run its own login name, so the
            // SMS_SETTING lookup below finds only this run's row.
            string id = "sms" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Starts SendMailHost's servers before the page is used, ahead of the 测试 post below.
            SendMailHost.RunServers();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SystemSetting/SMSServerInfo.aspx");
                Assert.Contains("disabled=\"disabled\" id=\"btnSave\"", client.Html);
                // 修改 switches the form to edit mode; without it the 保存 post below would meet the
                // disabled button asserted above.
                client.Post(new Dictionary<string, string> { { "ddlSmsType", "0" }, { "btnUpdate", "修改" } });
                // An empty login name trips the reqLoginID validator, so the page shows its red
                // star and lblMsg stays empty, meaning nothing was saved.
                client.Post(new Dictionary<string, string> { { "txtLoginID", "" }, { "ddlSmsType", "0" }, { "btnSave", "保存" } });
                Assert.Contains("<span id=\"reqLoginID\" style=\"color:Red;\">*</span>", client.Html);
                Assert.Equal("", Message(client.Html));

                client.Post(new Dictionary<string, string> { { "txtLoginID", id }, { "txtPassword", "pw" }, { "pwdState", "1" }, { "ddlSmsType", "0" }, { "btnSave", "保存" } });
                Assert.Equal("保存成功！", Message(client.Html));
                client.Post(new Dictionary<string, string> { { "ddlSmsType", "0" }, { "btnUpdate", "修改" } });
                // The second save posts the masked ****** and no pwdState, and the query below
                // checks that the stored password is still the pw saved first.
                client.Post(new Dictionary<string, string> { { "txtLoginID", id }, { "txtPassword", "******" }, { "ddlSmsType", "0" }, { "txtSplit", ";" }, { "btnSave", "保存" } });
                Assert.Equal("保存成功！", Message(client.Html));
                // Only this run's row matches the login name, and it must also carry SMS_ENABLE =
                // 1.
                Assert.Equal("pw", Convert.ToString(db.ExecuteScalar("SELECT SMS_LOGINPWD FROM SMS_SETTING WHERE SMS_LOGINID = N'" + id + "' AND SMS_ENABLE = 1")));

                // 测试 uses the saved account; the balance message in lblMsg is the expected reply.
                client.Post(new Dictionary<string, string> { { "ddlSmsType", "0" }, { "btnTest", "测试" } });
                Assert.Equal("短信余额充足！", Message(client.Html));
                // the menu leads to this page, not to the unfinished EmailAndSMSParSetting, which reads the account otherwise
                client.Get("Default.aspx");
                Assert.Contains("SystemSetting/SMSServerInfo.aspx", client.Html);
                Assert.DoesNotContain("EmailAndSMSParSetting", client.Html);
            }
        }

        [Fact]
        public void TheMessageTypesAreTickedAndSaved()
        {
            // Keeps the current values of SYS_INFO 3 and 4 so finally can restore them whatever
            // the assertions do.
            string sms = Convert.ToString(db.ExecuteScalar("SELECT SYS_VALUE FROM SYS_INFO WHERE SYS_ID = 3"));
            string mail = Convert.ToString(db.ExecuteScalar("SELECT SYS_VALUE FROM SYS_INFO WHERE SYS_ID = 4"));
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    client.Get("SystemSetting/SmsMailSettings.aspx");
                    Assert.Contains("<label for=\"cblSms_1\">提醒</label>", client.Html);
                    client.Post(new Dictionary<string, string> { { "btnUpdate", "修改" } });
                    // Checkbox names follow list$index: cblSms$1 ticks the second SMS box and
                    // cblEmail$0 the first mail box; boxes not posted count as unticked.
                    client.Post(new Dictionary<string, string> { { "cblSms$1", "2" }, { "cblEmail$0", "1" }, { "btnSave", "保存" } });
                    Assert.Equal("保存成功！", Message(client.Html));
                    // Only the first two positions follow the boxes, e.g. cblSms$1 ticked alone
                    // gives 0,1 for SMS and cblEmail$0 alone gives 1,0 for mail; the later
                    // positions stay 9.
                    Assert.Equal("0,1,9,9,9,9,9", Convert.ToString(db.ExecuteScalar("SELECT SYS_VALUE FROM SYS_INFO WHERE SYS_ID = 3")));
                    Assert.Equal("1,0,9,9,9,9,9", Convert.ToString(db.ExecuteScalar("SELECT SYS_VALUE FROM SYS_INFO WHERE SYS_ID = 4")));
                    // After saving, the list is shown disabled again with the ticked box still
                    // checked.
                    Assert.Contains("name=\"cblSms$1\" disabled=\"disabled\" checked=\"checked\"", client.Html);
                }
            }
            finally
            {
                // Parameterised updates write back the values read before the test.
                db.ExecuteNonqueryWithParam("UPDATE SYS_INFO SET SYS_VALUE = @p0 WHERE SYS_ID = 3", SqlHelperExtensions.Param("@p0", sms));
                db.ExecuteNonqueryWithParam("UPDATE SYS_INFO SET SYS_VALUE = @p0 WHERE SYS_ID = 4", SqlHelperExtensions.Param("@p0", mail));
            }
        }
    }
}
