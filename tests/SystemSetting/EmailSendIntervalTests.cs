/*
 * Checks the mail send interval page end to end. Every Mail_Setting row is disabled first, then a
 * mail server is saved through the EmailServerInfo helper. The interval page is then put into its
 * edit state, where an empty value is refused and 45 is saved. The saved value is read back both
 * from SYS_INFO and from the reloaded form. The finally block deletes the enabled server row the
 * test created, whatever the outcome.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>EmailSendInterval: the seconds between mails, SYS_INFO 24, shown with the company's enabled mail server.</summary>
    [Collection("site")]
    public class EmailSendIntervalTests
    {
        private readonly SiteFixture site;

        public EmailSendIntervalTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void TheIntervalIsSavedAndShownWithTheMailServer()
        {
            SqlHelper db = SqlHelper.GetInstance();
            // Disabling every row first leaves the server saved below as the only enabled one.
            db.ExecuteNonquery("UPDATE Mail_Setting SET ENABLE = 0");
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    // The mail server entered on EmailServerInfo.
                    Assert.Contains("保存成功！", AdvancedSearchSettingTests.Save(client, "EmailServerInfo.aspx", new Dictionary<string, string> { { "txtDisplayName", "CRM" },
                        { "txtServer", "127.0.0.1" }, { "txtPort", "2525" }, { "txtEmail", "crm@local" }, { "txtLoginID", "crm" }, { "txtPassword", "secret" }, { "pwdState", "1" } }));
                    client.Get("SystemSetting/EmailSendInterval.aspx");
                    // This post of btnUpdate switches the page into its edit state before any
                    // interval is posted.
                    client.Post(new Dictionary<string, string> { { "btnUpdate", "" } });

                    // An empty interval is refused by the page's validation and saves nothing.
                    client.Post(new Dictionary<string, string> { { "txtInterval", "" }, { "btnSave", "" } });
                    Assert.DoesNotContain("保存成功！", client.Html);

                    client.Post(new Dictionary<string, string> { { "txtInterval", "45" }, { "btnSave", "" } });
                    Assert.Contains("id=\"lblMsg\">保存成功！<", client.Html);
                    // SYS_VALUE is read as text, so it is compared with the string "45" rather
                    // than a number.
                    Assert.Equal("45", Convert.ToString(db.ExecuteScalar("SELECT SYS_VALUE FROM SYS_INFO WHERE SYS_ID = 24")));
                    // The reload must show 45 in txtInterval, so the page reads the stored value
                    // back rather than keeping the post.
                    Assert.Contains("value=\"45\" name=\"txtInterval\"", client.Get("SystemSetting/EmailSendInterval.aspx"));
                }
            }
            finally
            {
                db.ExecuteNonquery("DELETE FROM Mail_Setting WHERE ENABLE = 1");
            }
        }
    }
}
