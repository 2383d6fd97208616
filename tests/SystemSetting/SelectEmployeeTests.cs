/*
 * Exercises the employee selection dialog over HTTP. Each test creates employees whose names share
 * a fresh random prefix, saves a name query for that prefix through EmployeeListTests.NameQuery,
 * and picks the query by posting drpAllSearch as __EVENTTARGET, so the grid lists only the test's
 * own rows. In multi mode rows are ticked and confirmed with btnOK. In single mode each row
 * carries a returnVal or returnMobileVal call. The last test checks header sorting on both the sub
 * page and the outer SelectEmployee page.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// Picking employees in the selection dialog (SystemSetting/SelectEmployee_sub), listed by a saved query
    /// of the employee module, one or several, over HTTP.
    /// </summary>
    [Collection("site")]
    public class SelectEmployeeTests
    {
        private const string Page = "SystemSetting/SelectEmployee_sub.aspx";
        private readonly SiteFixture site;

        public SelectEmployeeTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Cuts the gvEmployee table out of the page so assertions cannot match names elsewhere,
        /// such as the query drop-down. Returns an empty string when the table is absent.
        /// </summary>
        private static string Grid(string html)
        {
            return Regex.Match(html, "<table[^>]*id=\"gvEmployee\".*?</table>", RegexOptions.Singleline).Value;
        }

        [Fact]
        public void SelectSeveral_ListsTheQueriedEmployeesAndReturnsTheChosen()
        {
            // A fixed character followed by a Guid's first eight hex digits gives a prefix no
            // other run shares, so the saved query matches only these employees.
            string name = "员" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string first = EmployeeListTests.NewEmployee(name + "甲");
            string second = EmployeeListTests.NewEmployee(name + "乙");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string query = EmployeeListTests.NameQuery(client, name);
                client.Get(Page + "?SearchType=multi");
                // Before any query is chosen, btnOK is rendered disabled in multi mode.
                Assert.Matches("<input[^>]*name=\"btnOK\"[^>]*disabled=\"disabled\"", client.Html);
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                string grid = Grid(client.Html);
                Assert.Contains("value=\"" + first + "\"", grid);
                // The admin account does not match the prefix query, so it must not be listed.
                Assert.DoesNotContain(">admin<", grid);

                // Finds the check box of the row holding the second employee's key. The tempered
                // part cannot cross another "ckbSelect". With rows box1…first and box2…second, a
                // match starting at box1 fails at box2's name, so the captured name is box2's.
                string box = Regex.Match(grid, "name=\"([^\"]*ckbSelect)\"[^>]*>(?:(?!ckbSelect).)*value=\"" + second + "\"", RegexOptions.Singleline).Groups[1].Value;
                Assert.NotEmpty(box);
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnOK", "x" } });
                Assert.Contains("CloseWindow()", client.Html);
            }
        }

        [Fact]
        public void SelectOne_ReturnsTheEmployeeOrHisMobileForTheSmsScreen()
        {
            string name = "员" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string no = EmployeeListTests.NewEmployee(name + "甲");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string query = EmployeeListTests.NameQuery(client, name);
                client.Get(Page + "?SearchType=single");
                // Single mode renders no OK button; a row is chosen through its own script call.
                Assert.DoesNotContain("id=\"btnOK\"", client.Html);
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                // The call is HTML-encoded in the page (&#39; for quotes), so the expected text is
                // written that way, with the employee key followed by the name.
                Assert.Contains("returnVal(&#39;" + no + "&#39;,&#39;" + name + "甲&#39;", Grid(client.Html));

                // With ForMobile set, the rows call returnMobileVal instead of returnVal.
                client.Get(Page + "?SearchType=single&ForMobile=moblieWith");
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                Assert.Contains("returnMobileVal(&#39;" + no + "&#39;", Grid(client.Html));
            }
        }

        [Fact]
        public void AnEmployeeEnteredAsWorking_IsOffered()
        {
            string login = "sw" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SystemSetting/EmployeeInfo.aspx?op=1");
                // The option value for the working status is read from the form by its label, not
                // assumed, and then posted with the new employee's other fields.
                string working = Regex.Match(client.Html, "<option[^>]*value=\"(\\d+)\">在职</option>").Groups[1].Value;
                client.Post(new Dictionary<string, string> { { "txtEmpName", "在" + login }, { "txtTel", "021-5555" }, { "txtEmail", login + "@example.com" }, { "txtLoginName", login },
                    { "txtPassword", "pw1" }, { "txtConfirmPassword", "pw1" }, { "ddlDept$hfdeptid", "1" }, { "ddlDept$divshow", "总公司" }, { "ddlGroup", "1" },
                    { "ddlJobStatus", working }, { "btnSave", "保存" } });
                Assert.Contains("CloseWindow()", client.Html);
                // The key the site gave the new employee is read from USERS by login name to build
                // the expected returnVal call.
                string no = Convert.ToString(Lorrolio.CRMS.Common.SqlHelper.GetInstance().ExecuteScalar("SELECT USER_EMP_KEY FROM USERS WHERE USER_ID = N'" + login + "'"));

                string query = EmployeeListTests.NameQuery(client, "在" + login);
                client.Get(Page + "?SearchType=single");
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                Assert.Contains("returnVal(&#39;" + no + "&#39;,&#39;在" + login + "&#39;", Grid(client.Html));
            }
        }

        /// <summary>
        /// Runs once for each page; both render the gvEmployee grid and handle its sort event.
        /// </summary>
        [Theory]
        [InlineData(Page)]
        [InlineData("SystemSetting/SelectEmployee.aspx")]
        public void ClickingTheNameHeader_SortsByNameUpThenDown(string page)
        {
            string name = "序" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // B is created before A, so listing in insertion order would put B first; only a real
            // sort puts A ahead.
            EmployeeListTests.NewEmployee(name + "B");
            EmployeeListTests.NewEmployee(name + "A");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string query = EmployeeListTests.NameQuery(client, name);
                client.Get(page + "?SearchType=multi");
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                // Posting the grid as event target with Sort$EMP_NAME stands for a header click.
                // The first click sorts upward, and the same post again reverses the order.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "gvEmployee" }, { "__EVENTARGUMENT", "Sort$EMP_NAME" } });
                string grid = Grid(client.Html);
                // The >= 0 check stops a missing name, whose IndexOf is -1, from passing the
                // comparison. The grid text is the failure message.
                Assert.True(grid.IndexOf(name + "A") >= 0 && grid.IndexOf(name + "A") < grid.IndexOf(name + "B"), grid);
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "gvEmployee" }, { "__EVENTARGUMENT", "Sort$EMP_NAME" } });
                grid = Grid(client.Html);
                Assert.True(grid.IndexOf(name + "B") >= 0 && grid.IndexOf(name + "B") < grid.IndexOf(name + "A"), grid);
            }
        }
    }
}
