/*
 * Loads the settings menu user control through CommonPage, checks the labels of its first four
 * top-level links, then opens every link's target and expects that page to mark the same link as
 * selected.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// The settings menu (SystemSetting/Usercontrols/NoteSetting.ascx, which no page registers: it opens in
    /// CommonPage.aspx?Val=...): each item leads to its settings page, where set.master marks it chosen.
    /// </summary>
    [Collection("site")]
    public class SettingsMenuTests
    {
        private readonly SiteFixture site;

        public SettingsMenuTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void EachItemOpensItsSettingsPage()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("CommonPage.aspx?Val=~/SystemSetting/Usercontrols/NoteSetting.ascx");
                // Group 1 is the page path under SystemSetting and group 2 the visible label;
                // links of any other class are not matched.
                MatchCollection items = Regex.Matches(client.Html, "<a class=\"level1\" href=\"SystemSetting/([^\"]*)\">([^<]*)</a>");
                Assert.Equal(new[] { "基本设置", "提醒设置", "自动编号", "便签设置" }, new[] { items[0].Groups[2].Value, items[1].Groups[2].Value, items[2].Groups[2].Value, items[3].Groups[2].Value });
                foreach (Match item in items)
                {
                    client.Get("SystemSetting/" + item.Groups[1].Value);
                    // On the opened page the selected link's href is relative, without the
                    // SystemSetting/ prefix the menu's links carry.
                    Assert.Contains("class=\"level1 selected\" href=\"" + item.Groups[1].Value + "\"", client.Html);
                }
            }
        }
    }
}
