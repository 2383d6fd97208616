/*
 * Covers the company mail server page over HTTP in three cases. The first enters a server when
 * none is enabled, the second changes it without retyping the password, and the third uses Cancel
 * with an invalid port. Values are read back from the enabled Mail_Setting row by joining host,
 * port and password into one string. The first test disables all rows up front and deletes the
 * enabled row at the end. The second test saves its own settings through the shared Save helper.
 */
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>EmailServerInfo: the company's outgoing mail server (the enabled Mail_Setting row): entered when
    /// there is none, then changed; the password is kept unless it was typed again.</summary>
    [Collection("site")]
    public class EmailServerInfoTests
    {
        private readonly SiteFixture site;

        public EmailServerInfoTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Returns the raw scalar so callers can compare it as a string or convert it as needed.
        /// </summary>
        private static object Scalar(string sql)
        {
            return SqlHelper.GetInstance().ExecuteScalar(sql);
        }

        [Fact]
        public void TheServerIsEnteredThenChangedKeepingItsPassword()
        {
            // With no enabled row, the first save is the "entered when there is none" case.
            SqlHelper.GetInstance().ExecuteNonquery("UPDATE Mail_Setting SET ENABLE = 0");
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    Dictionary<string, string> form = new Dictionary<string, string> { { "txtDisplayName", "CRM" }, { "txtServer", "smtp.local" }, { "txtPort", "25" },
                        { "txtEmail", "crm@local" }, { "txtLoginID", "crm" }, { "txtPassword", "secret" }, { "pwdState", "1" } };
                    Assert.Contains("保存成功！", AdvancedSearchSettingTests.Save(client, "EmailServerInfo.aspx", form));
                    // PORT is cast to nvarchar so the three values join as "smtp.local|25|secret".
                    Assert.Equal("smtp.local|25|secret", Scalar("SELECT HOST + '|' + CAST(PORT AS nvarchar(10)) + '|' + PASSOWORD FROM Mail_Setting WHERE ENABLE = 1"));

                    Assert.Contains("value=\"smtp.local\"", client.Get("SystemSetting/EmailServerInfo.aspx"));
                    form["txtServer"] = "mail.local";
                    // The mask goes in the password field with pwdState "0". The stored password
                    // must still be "secret" afterwards, while the host changes to mail.local.
                    form["txtPassword"] = "******";
                    form["pwdState"] = "0";
                    Assert.Contains("保存成功！", AdvancedSearchSettingTests.Save(client, "EmailServerInfo.aspx", form));
                    // Exactly one enabled row after the second save shows it changed the existing
                    // server and did not add another.
                    Assert.Equal(1, System.Convert.ToInt32(Scalar("SELECT COUNT(1) FROM Mail_Setting WHERE ENABLE = 1")));
                    Assert.Equal("mail.local|25|secret", Scalar("SELECT HOST + '|' + CAST(PORT AS nvarchar(10)) + '|' + PASSOWORD FROM Mail_Setting WHERE ENABLE = 1"));
                }
            }
            finally
            {
                SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM Mail_Setting WHERE ENABLE = 1");
            }
        }

        [Fact]
        public void CancelWithANonNumberInThePortShowsTheSavedSettingsAgain()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl).AsBrowser())
            {
                Dictionary<string, string> form = new Dictionary<string, string> { { "txtDisplayName", "CRM" }, { "txtServer", "127.0.0.1" }, { "txtPort", "2525" },
                    { "txtEmail", "crm@localhost" }, { "txtLoginID", "crm" }, { "txtPassword", "crm" }, { "pwdState", "1" } };
                Assert.Contains("保存成功！", AdvancedSearchSettingTests.Save(client, "EmailServerInfo.aspx", form));
                // btnUpdate opens the form for editing, which the Cancel and Save posts below both
                // need.
                client.Post(new Dictionary<string, string> { { "btnUpdate", "修改" } });
                // 取消 posts back without the port's validators (the browser's script would stop it on "abc")
                Assert.Contains("<input type=\"submit\" name=\"btnCancel\" value=\"取消\" id=\"btnCancel\" />", client.Html);
                // Cancel shows the saved port 2525 again with the field disabled, ignoring the
                // posted "abc".
                Assert.Contains("value=\"2525\" name=\"txtPort\" disabled=\"disabled\"", client.Post(new Dictionary<string, string> { { "txtPort", "abc" }, { "btnCancel", "取消" } }));

                client.Post(new Dictionary<string, string> { { "btnUpdate", "修改" } });
                // Saving "abc" shows the cvPort marker instead of saving. The enabled row keeps
                // port 2525, which the next line checks.
                Assert.Contains("<span id=\"cvPort\" style=\"color:Red;\">*</span>", client.Post(new Dictionary<string, string> { { "txtPort", "abc" }, { "btnSave", "保存" } }));
                Assert.Equal(2525, System.Convert.ToInt32(Scalar("SELECT PORT FROM Mail_Setting WHERE ENABLE = 1")));
            }
        }
    }
}
