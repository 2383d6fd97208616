/*
 * Toggles reminder classes on the SMS reminder page and reloads it to see which boxes come back
 * checked. Rows of the data list are addressed by their naming-container ids ctl00, ctl01 and
 * ctl02 under the prefix P, so the test depends on the list's row order. An edit postback enables
 * the boxes before each save, and any box not posted is saved as off.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// The SMS reminder settings (SystemSetting/NoteSetting, under set.master): switch reminder
    /// classes on and off, over HTTP.
    /// </summary>
    [Collection("site")]
    public class NoteSettingTests
    {
        private const string Page = "SystemSetting/NoteSetting.aspx?type=3";
        /// <summary>
        /// Prefix that the master page's content placeholder puts on every control name.
        /// </summary>
        private const string P = "ctl00$ContentPlaceHolder1$";
        private readonly SiteFixture site;

        public NoteSettingTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// True when the row's chkIsAware input carries checked="checked". The full name is
        /// regex-escaped because it contains $ characters, e.g.
        /// ctl00$ContentPlaceHolder1$dlstNote$ctl02$chkIsAware.
        /// </summary>
        private static bool Checked(string html, string item)
        {
            return Regex.IsMatch(html, "<input[^>]*name=\"" + Regex.Escape(P + "dlstNote$" + item + "$chkIsAware") + "\"[^>]*checked=\"checked\"");
        }

        [Fact]
        public void Save_SwitchesTheClassesOnAndOff()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(Page);
                Assert.Contains("class=\"level1 selected\" href=\"NoteSetting.aspx?type=3\"", client.Html);
                Assert.Contains("客户生日", client.Html);
                // Before the edit postback the first row's box renders disabled.
                Assert.Matches("name=\"" + Regex.Escape(P + "dlstNote$ctl00$chkIsAware") + "\"[^>]*disabled", client.Html);
                client.Post(new Dictionary<string, string> { { P + "btnUpdate", "x" } });
                // The client posts a checked box without a value as empty, which the page reads as unchecked.
                client.Post(new Dictionary<string, string> { { P + "dlstNote$ctl00$chkIsAware", "on" }, { P + "dlstNote$ctl02$chkIsAware", "on" }, { P + "btnSave", "x" } });
                Assert.Contains("短信提醒配置更新成功！", client.Html);

                client.Get(Page);
                Assert.True(Checked(client.Html, "ctl00"));
                Assert.False(Checked(client.Html, "ctl01"));
                Assert.True(Checked(client.Html, "ctl02"));

                client.Post(new Dictionary<string, string> { { P + "btnUpdate", "x" } });
                // Only row ctl02 is posted, so ctl00 is switched off by being left out.
                client.Post(new Dictionary<string, string> { { P + "dlstNote$ctl02$chkIsAware", "on" }, { P + "btnSave", "x" } });
                client.Get(Page);
                Assert.False(Checked(client.Html, "ctl00"));
                Assert.True(Checked(client.Html, "ctl02"));
            }
        }
    }
}
