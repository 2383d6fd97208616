using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// The shortcut panel (SystemSetting/Usercontrols/CommonFunc.ascx, the old left panel's, which no page
    /// hosts: it opens in CommonPage.aspx?Val=...): the user's shortcut functions, set on SetCommonFunc,
    /// in his order, each a link into the main frame with the default icon where the function has none.
    /// </summary>
    [Collection("site")]
    public class ShortcutPanelTests
    {
        private const string Panel = "CommonPage.aspx?Val=~/SystemSetting/Usercontrols/CommonFunc.ascx";
        private const string Settings = "SystemSetting/SetCommonFunc.aspx";
        private readonly SiteFixture site;

        public ShortcutPanelTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>The check box and text of each row of a grid of the settings page.</summary>
        private static MatchCollection Rows(string html, string grid)
        {
            string table = Regex.Match(html, "<table[^>]*id=\"" + grid + "\".*?</table>", RegexOptions.Singleline).Value;
            return Regex.Matches(table, "name=\"([^\"]*)\"(?:(?!name=).)*?</td><td>([^<]*)</td>", RegexOptions.Singleline);
        }

        [Fact]
        public void ThePanelLinksTheUsersShortcuts()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // The first two functions offered, set as shortcuts, the first moved below the second.
                client.Get(Settings);
                MatchCollection offered = Rows(client.Html, "gvUnsettingMenu");
                string first = offered[0].Groups[2].Value, second = offered[1].Groups[2].Value;
                client.Post(new Dictionary<string, string> { { offered[0].Groups[1].Value, "on" }, { offered[1].Groups[1].Value, "on" }, { "btnSetShutCutMenu", "x" } });
                client.Post(new Dictionary<string, string> { { "ibtnDown.x", "1" }, { "ibtnDown.y", "1" } });

                client.Get(Panel);
                MatchCollection links = Regex.Matches(client.Html, "<a id=\"ctl02_rptCommonFunc_ctl\\d+_hlkFuncName\" href=\"([^\"]*)\" target=\"main\">([^<]*)</a>");
                Assert.Equal(2, links.Count);
                Assert.Equal(second, links[0].Groups[2].Value);
                Assert.Equal(first, links[1].Groups[2].Value);
                Assert.StartsWith("/", links[1].Groups[1].Value);   // "~/" resolved onto the site's root
                Assert.Equal(2, Regex.Matches(client.Html, "src=\"[^\"]*Images/ShortCut/none.jpg\"").Count);

                client.Get(Settings);
                MatchCollection set = Rows(client.Html, "gvShutCutMenu");
                client.Post(new Dictionary<string, string> { { set[0].Groups[1].Value, "on" }, { set[1].Groups[1].Value, "on" }, { "btnUnsetShutCutMenu", "x" } });
                client.Get(Panel);
                Assert.DoesNotContain("hlkFuncName", client.Html);
            }
        }
    }
}
