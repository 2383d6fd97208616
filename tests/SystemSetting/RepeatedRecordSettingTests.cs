/*
 * Drives the RepeatedRecordSetting page over HTTP, as the administrator and as a user with limited
 * rights, and checks what it does against SYS_INFO row 25 read straight from the database. The
 * first test sets the row to 1 before it starts and again in its finally block, so every test
 * starts from the same value whether or not an assertion fails.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>RepeatedRecordSetting: whether customers may share a name (SYS_INFO 25: 1 allowed, 0 not).</summary>
    [Collection("site")]
    public class RepeatedRecordSettingTests
    {
        private readonly SiteFixture site;

        public RepeatedRecordSettingTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Reads the stored flag as text; Convert.ToString turns a null result into an empty
        /// string.
        /// </summary>
        private static string Value()
        {
            return Convert.ToString(SqlHelper.GetInstance().ExecuteScalar("SELECT SYS_VALUE FROM SYS_INFO WHERE SYS_ID = 25"));
        }

        [Fact]
        public void SettingIsEditedSavedAndCancelled()
        {
            SqlHelper.GetInstance().ExecuteNonquery("UPDATE SYS_INFO SET SYS_VALUE = N'1' WHERE SYS_ID = 25");
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    client.Get("SystemSetting/RepeatedRecordSetting.aspx");
                    // With the value at 1, the not-allowed box starts unticked and disabled until
                    // btnUpdate puts the page into edit mode.
                    Assert.Contains("<input id=\"cbNotAllow\" type=\"checkbox\" name=\"cbNotAllow\" disabled=\"disabled\" />", client.Html);
                    client.Post(new Dictionary<string, string> { { "btnUpdate", "" } });
                    // Ticking cbNotAllow and saving stores 0, the inverse of the box.
                    client.Post(new Dictionary<string, string> { { "cbNotAllow", "on" }, { "btnSave", "" } });
                    Assert.Contains("保存成功！", client.Html);
                    Assert.Equal("0", Value());

                    // Cancelled edits are not written and the page shows the stored value again.
                    client.Post(new Dictionary<string, string> { { "btnUpdate", "" } });
                    client.Post(new Dictionary<string, string> { { "btnCancel", "" } });
                    // After cancel the box is disabled again and ticked, which matches the stored
                    // 0.
                    Assert.Contains("name=\"cbNotAllow\" disabled=\"disabled\" checked=\"checked\"", client.Html);
                    Assert.Equal("0", Value());
                }
            }
            finally
            {
                SqlHelper.GetInstance().ExecuteNonquery("UPDATE SYS_INFO SET SYS_VALUE = N'1' WHERE SYS_ID = 25");
            }
        }

        [Fact]
        public void AUserWithoutTheUpdateRight_SeesNoEditButton()
        {
            // The user's group gets only the rights string "11000000" on function 90210. With it
            // the page still renders the check box but no btnUpdate.
            GroupRightsTests.AsUserWith(site.BaseUrl, new Dictionary<int, string> { { 90210, "11000000" } }, (user, login) =>
            {
                string html = user.Get("SystemSetting/RepeatedRecordSetting.aspx");
                Assert.Contains("name=\"cbNotAllow\"", html);
                Assert.DoesNotContain("name=\"btnUpdate\"", html);
            });
        }
    }
}
