using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>068's ShortcutList: menus moved into and out of the user's shortcuts (USER_SHORTCUT_MENU).</summary>
    [Collection("site")]
    public class ShortcutListTests
    {
        private readonly SiteFixture site;

        public ShortcutListTests(SiteFixture site)
        {
            this.site = site;
        }

        private static int Count()
        {
            return Convert.ToInt32(SqlHelper.GetInstance().ExecuteScalar("SELECT COUNT(1) FROM USER_SHORTCUT_MENU WHERE USM_USER_ID = N'admin'"));
        }

        private static string Grid(string html, string id)
        {
            return Regex.Match(html, "<table[^>]*id=\"" + id + "\".*?</table>", RegexOptions.Singleline).Value;
        }

        [Fact]
        public void AMenuIsMovedIntoTheShortcutsAndBack()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SystemSetting/ShortcutList.aspx");
                int before = Count();
                string menu = Regex.Match(Grid(client.Html, "gvNotShow"), "<td>([^<]+)</td>").Groups[1].Value;
                Assert.DoesNotContain("<td>" + menu + "</td>", Grid(client.Html, "gvShow"));

                client.Post(new Dictionary<string, string> { { "gvNotShow$ctl02$chkSelect", "on" }, { "btnRight", "" } });
                Assert.Equal(before + 1, Count());
                Assert.Contains("<td>" + menu + "</td>", Grid(client.Html, "gvShow"));
                Assert.DoesNotContain("<td>" + menu + "</td>", Grid(client.Html, "gvNotShow"));
                // The page function refreshLeft reloads the frame's left panel, which lists the shortcut now.
                Assert.Contains("<script>refreshLeft()</script>", client.Html);
                Assert.Contains("function refreshLeft() { parent.frames['left'].location.reload(); }", client.Html);
                Assert.Contains("id=\"left\" name=\"left\" src=\"LeftPanelPage.aspx\"", client.Get("Default.aspx"));
                Assert.Contains(">" + menu + "<", client.Get("LeftPanelPage.aspx"));
                client.Get("SystemSetting/ShortcutList.aspx");

                int row = Regex.Matches(Grid(client.Html, "gvShow").Substring(0, Grid(client.Html, "gvShow").IndexOf("<td>" + menu + "</td>")), "<tr").Count;
                client.Post(new Dictionary<string, string> { { "gvShow$ctl" + (row).ToString("00") + "$chkSelect", "on" }, { "btnLeft", "" } });
                Assert.Equal(before, Count());
                Assert.Contains("<td>" + menu + "</td>", Grid(client.Html, "gvNotShow"));
            }
        }
    }
}
