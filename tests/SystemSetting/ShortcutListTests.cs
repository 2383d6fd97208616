/*
 * Tests the shortcut list page, which moves menus between gvNotShow (outside the shortcuts) and
 * gvShow (inside them), checking admin's USER_SHORTCUT_MENU row count. One test moves the first
 * available menu in, checks that it reaches the frame's left panel, and moves it back. The other
 * checks that every row of the reports and settings submenus opens with status OK at its own
 * address. It then makes the first row of each submenu a shortcut, opens the panel's shortcut
 * links and removes the shortcuts again.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>ShortcutList: menus moved into and out of the user's shortcuts (USER_SHORTCUT_MENU).</summary>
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
            // Counts admin's shortcut rows; each test compares it before and after its moves, so
            // it must end at the start value.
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
                // The first plain text cell of gvNotShow is the first data row's menu, which is
                // the row ticked next.
                string menu = Regex.Match(Grid(client.Html, "gvNotShow"), "<td>([^<]+)</td>").Groups[1].Value;
                Assert.DoesNotContain("<td>" + menu + "</td>", Grid(client.Html, "gvShow"));

                // gvNotShow$ctl02 is that first data row; btnRight moves ticked rows into the
                // shortcuts.
                client.Post(new Dictionary<string, string> { { "gvNotShow$ctl02$chkSelect", "on" }, { "btnRight", "" } });
                Assert.Equal(before + 1, Count());
                Assert.Contains("<td>" + menu + "</td>", Grid(client.Html, "gvShow"));
                Assert.DoesNotContain("<td>" + menu + "</td>", Grid(client.Html, "gvNotShow"));
                // The page function refreshLeft reloads the frame's left panel, which lists the shortcut now.
                Assert.Contains("<script>refreshLeft()</script>", client.Html);
                Assert.Contains("function refreshLeft() { parent.frames['left'].location.reload(); }", client.Html);
                Assert.Contains("id=\"left\" name=\"left\" src=\"LeftPanelPage.aspx\"", client.Get("Default.aspx"));
                Assert.Contains(">" + menu + "<", client.Get("LeftPanelPage.aspx"));
                // Reloads the list, because the client now holds the left panel page.
                client.Get("SystemSetting/ShortcutList.aspx");

                // Counts the <tr tags up to the menu's cell, its own row included; for the first
                // data row the header and its own row give 2, which the "00" format turns into
                // ctl02.
                int row = Regex.Matches(Grid(client.Html, "gvShow").Substring(0, Grid(client.Html, "gvShow").IndexOf("<td>" + menu + "</td>")), "<tr").Count;
                client.Post(new Dictionary<string, string> { { "gvShow$ctl" + (row).ToString("00") + "$chkSelect", "on" }, { "btnLeft", "" } });
                Assert.Equal(before, Count());
                Assert.Contains("<td>" + menu + "</td>", Grid(client.Html, "gvNotShow"));
            }
        }

        /// <summary>Opens a link of the frame (relative to Default.aspx) and checks that the page itself answers.</summary>
        private void Opens(WebFormsClient client, string link)
        {
            client.Get(link);
            // Passes only on status OK with the final Location equal to the link resolved against
            // BaseUrl, so a redirect elsewhere fails with the link, status and location in the
            // message.
            Assert.True(client.Status == System.Net.HttpStatusCode.OK && client.Location == new Uri(new Uri(site.BaseUrl), link), link + " opens " + client.Status + " " + client.Location);
        }

        /// <summary>Ticks the named menus in a grid of ShortcutList and moves them with the button.</summary>
        private static void Move(WebFormsClient client, string grid, string button, List<string> names)
        {
            client.Get("SystemSetting/ShortcutList.aspx");
            Dictionary<string, string> form = new Dictionary<string, string> { { button, "" } };
            foreach (string name in names)
                form[Regex.Match(Grid(client.Html, grid), "name=\"([^\"]*)\" /></td><td>" + name + "</td>").Groups[1].Value] = "on";
            client.Post(form);
        }

        [Fact]
        public void TheReportAndSettingsRowsOfTheFrameAndTheirShortcutsOpenTheirPages()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // Menu 8, the reports (its rows under ReportPath), and 10, the system settings, in the frame's menu.
                string frame = client.Html;
                List<string> names = new List<string>();
                foreach (string menu in new[] { "8", "10" })
                {
                    // Each submenu's rows span from its div to the first newline followed by
                    // </div>.
                    string rows = Regex.Match(frame, "id=\"subMenu" + menu + "\">(.*?)\n</div>", RegexOptions.Singleline).Groups[1].Value;
                    MatchCollection links = Regex.Matches(rows, "loadMainPage\\('([^']*)',this\\)\">\\s*<div[^>]*>([^<]*)<");
                    // More than ten links must be found in each submenu, or the test fails with
                    // that menu's number.
                    Assert.True(links.Count > 10, menu);
                    foreach (Match link in links) Opens(client, link.Groups[1].Value);
                    // The first row's display text is kept as the menu name to make a shortcut of.
                    names.Add(links[0].Groups[2].Value);
                }
                // The first report row's link must begin with /Reports/.
                Assert.StartsWith("/Reports/", Regex.Match(frame, "id=\"subMenu8\">.*?loadMainPage\\('([^']*)'", RegexOptions.Singleline).Groups[1].Value);

                // The first row of each, made a shortcut of the left panel, opens there too; then taken off again.
                int before = Count();
                Move(client, "gvNotShow", "btnRight", names);
                Assert.Equal(before + 2, Count());
                string panel = client.Get("LeftPanelPage.aspx");
                // Panel shortcuts call FocusLeftMenu with the page link; the report shortcut's
                // link begins with /Reports/.
                Assert.Contains("FocusLeftMenu(1,this,'/Reports/", panel);
                foreach (Match shortcut in Regex.Matches(panel, "FocusLeftMenu\\(1,this,'([^']*)'\\)")) Opens(client, shortcut.Groups[1].Value);
                // Moving both back out brings the count back to its starting value.
                Move(client, "gvShow", "btnLeft", names);
                Assert.Equal(before, Count());
            }
        }
    }
}
