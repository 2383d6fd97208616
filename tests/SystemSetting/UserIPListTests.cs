/*
 * Tests the page listing the addresses a user may log in from by driving the real site over HTTP.
 * Two addresses are added for admin through UserIPInfo, then UserIPList is checked for the column
 * header, both addresses and the link to add a new one. The second row is deleted, and the
 * read-only mode (op=0) is checked to show no buttons. USER_IP rows for admin are cleared before
 * and after the run, so leftovers from earlier runs never change what the list shows.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>UserIPList: the addresses a user may log in from, listed and deleted (entered through UserIPInfo).</summary>
    [Collection("site")]
    public class UserIPListTests
    {
        private readonly SiteFixture site;

        public UserIPListTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void AddressesAreListedAndDeleted()
        {
            // Starts from an empty list for admin, so exactly the two addresses added below
            // appear.
            SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM USER_IP WHERE IP_USER_ID = N'admin'");
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    foreach (string start in new[] { "127.0.0.1", "127.0.0.2" })
                    {
                        // Each save needs a fresh GET so the POST carries that form's own view
                        // state.
                        client.Get("SystemSetting/UserIPInfo.aspx?op=new&userid=admin");
                        client.Post(new Dictionary<string, string> { { "ddlIPType", "0" }, { "txtIPStart", start }, { "btnSave", "" } });
                    }
                    client.Get("SystemSetting/UserIPList.aspx?op=1&userid=admin");
                    Assert.Contains("登录地址类型", client.Html);
                    Assert.Contains("127.0.0.1", client.Html);
                    Assert.Contains("127.0.0.2", client.Html);
                    // The add link is HTML-encoded, so its query string separators appear as &amp;
                    // in the raw page.
                    Assert.Contains("linkPath=SystemSetting/UserIPInfo.aspx&amp;op=new&amp;userid=admin", client.Html);

                    // Index 1 picks the second grid row's select box; the asserts below expect
                    // that row to be 127.0.0.2.
                    string second = Regex.Matches(client.Html, "name=\"(gvIPList\\$ctl\\d+\\$chkSelect)\"")[1].Groups[1].Value;
                    client.Post(new Dictionary<string, string> { { second, "on" }, { "btnDelete", "" } });
                    Assert.Contains("127.0.0.1", client.Html);
                    Assert.DoesNotContain("127.0.0.2", client.Html);

                    // Opened from the employee form with op=0 (read only): no new or delete button.
                    client.Get("SystemSetting/UserIPList.aspx?op=0&userid=admin");
                    Assert.DoesNotContain("name=\"btnNew\"", client.Html);
                    Assert.DoesNotContain("name=\"btnDelete\"", client.Html);
                }
            }
            finally
            {
                // Runs even when an assert fails, so admin is not left with test addresses.
                SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM USER_IP WHERE IP_USER_ID = N'admin'");
            }
        }
    }
}
