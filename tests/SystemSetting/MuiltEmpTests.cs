using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// The people picker (SystemSetting/MuiltEmp) that MarketingInfo, FlowInfo and ActivityInfo open:
    /// employees chosen in SelectEmployee are added to the list (by name), one is removed, the list is handed back.
    /// </summary>
    [Collection("site")]
    public class MuiltEmpTests
    {
        private readonly SiteFixture site;

        public MuiltEmpTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>The administrator picked as a user does from the page the client has open: ticked in SelectEmployee (found by a
        /// saved name query), added in MuiltEmp and handed back; then back on that page (as the dialog returns to its opener).</summary>
        internal static void PickAdmin(WebFormsClient client, string relationClass, string sessionName)
        {
            string html = client.Html;
            Uri location = client.Location;
            string query = EmployeeListTests.NameQuery(client, "admin");
            client.Get("SystemSetting/SelectEmployee.aspx?SearchType=multi");
            client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
            string box = Regex.Match(client.Html, "name=\"([^\"]*ckbSelect)\"(?:(?!</tr>).)*>admin<", RegexOptions.Singleline).Groups[1].Value;
            client.Post(new Dictionary<string, string> { { box, "on" }, { "btnOK", "x" } });
            client.Get("SystemSetting/MuiltEmp.aspx?op=1&MsRalationClass=" + relationClass + "&MsRalationKey=&sessionName=" + sessionName);
            client.Post(new Dictionary<string, string> { { "btnAdd", "x" } });
            client.Post(new Dictionary<string, string> { { "btnConfirm", "x" } });
            typeof(WebFormsClient).GetProperty("Html").SetValue(client, html);
            typeof(WebFormsClient).GetProperty("Location").SetValue(client, location);
        }

        private static string Grid(string html)
        {
            return Regex.Match(html, "<table[^>]*id=\"gvShow\".*?</table>", RegexOptions.Singleline).Value;
        }

        [Fact]
        public void ChosenEmployeesAreAddedRemovedAndHandedBack()
        {
            string name = "员" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string first = EmployeeListTests.NewEmployee(name + "B");
            string second = EmployeeListTests.NewEmployee(name + "A");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string query = EmployeeListTests.NameQuery(client, name);
                // The selection dialog that btnAdd opens before it posts back: both employees ticked.
                client.Get("SystemSetting/SelectEmployee.aspx?SearchType=multi");
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                Dictionary<string, string> ticks = new Dictionary<string, string> { { "btnOK", "x" } };
                foreach (Match m in Regex.Matches(client.Html, "name=\"([^\"]*ckbSelect)\""))
                {
                    ticks[m.Groups[1].Value] = "on";
                }
                client.Post(ticks);
                Assert.Contains("CloseWindow()", client.Html);

                client.Get("SystemSetting/MuiltEmp.aspx?op=1&MsRalationClass=MARKETING&MsRalationKey=M1&sessionName=MarketEmp1");
                Assert.DoesNotContain(name, Grid(client.Html));
                client.Post(new Dictionary<string, string> { { "btnAdd", "x" } });
                string grid = Grid(client.Html);
                Assert.True(grid.IndexOf(name + "A") < grid.IndexOf(name + "B"));
                Assert.Contains("<td>" + first + "</td>", grid);

                string box = Regex.Match(grid, "name=\"([^\"]*chbSelect)\"(?:(?!</tr>).)*>" + name + "A<", RegexOptions.Singleline).Groups[1].Value;
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnDel", "x" } });
                Assert.DoesNotContain(second, Grid(client.Html));
                Assert.Contains(first, Grid(client.Html));

                client.Post(new Dictionary<string, string> { { "btnConfirm", "x" } });
                Assert.Contains("CloseWindow()", client.Html);
            }
        }
    }
}
