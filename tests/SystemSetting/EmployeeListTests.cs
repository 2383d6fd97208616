/*
 * Tests the employee list and the single-choice employee dialog. Both show nothing until a saved
 * custom query of module 90020 is chosen in drpAllSearch. NewEmployee and NameQuery are internal
 * so that other test classes reuse them. NewEmployee creates an employee with a login through
 * EmployeeInfo and reads his number back from USERS. NameQuery saves a name filter and scrapes the
 * new query's id from the dropdown. The main test creates two employees with a shared random name,
 * lists them, soft-deletes one through its checkbox and picks the other in the dialog. A second
 * test checks that the first row of an 'admin' query cannot be ticked.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// The employee list (EmployeeList) and the employee selection (SelectEmployee), both listed by a saved
    /// custom query of the employee module (90020), an employee deleted, one chosen.
    /// </summary>
    [Collection("site")]
    public class EmployeeListTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public EmployeeListTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>An employee (phone 02100000000) with his log-in account, suspended or not, entered on EmployeeInfo by a client of
        /// its own; returns his number.</summary>
        internal static string NewEmployee(string name, bool suspended = false)
        {
            // Ten random hex characters keep logins apart across runs. The login is also used for
            // the e-mail and for finding the employee afterwards.
            string login = "el" + Guid.NewGuid().ToString("N").Substring(0, 10);
            // The helper logs in with its own client from CreateCustomerTests.BaseUrl, so it needs
            // no fixture instance and other classes can call it.
            using (WebFormsClient client = WebFormsClient.LoggedIn(CustomerResource.CreateCustomerTests.BaseUrl))
            {
                client.Get("SystemSetting/EmployeeInfo.aspx?op=1");
                Dictionary<string, string> form = new Dictionary<string, string> { { "txtEmpName", name }, { "txtTel", "02100000000" }, { "txtEmail", login + "@example.com" },
                    { "txtLoginName", login }, { "txtPassword", "pw1" }, { "txtConfirmPassword", "pw1" }, { "ddlDept$hfdeptid", "1" }, { "ddlDept$divshow", "总公司" }, { "ddlGroup", "1" }, { "btnSave", "保存" } };
                // The suspend box is posted only when wanted; an unticked checkbox is simply
                // absent from a form post.
                if (suspended) form["chkSuspend"] = "on";
                client.Post(form);
                Assert.Contains("CloseWindow()", client.Html);
            }
            // The employee number is looked up in USERS by the login just posted.
            return Convert.ToString(db.ExecuteScalar("SELECT USER_EMP_KEY FROM USERS WHERE USER_ID = N'" + login + "'"));
        }

        /// <summary>A saved query of the employee module whose employee name contains the given text; its id.</summary>
        internal static string NameQuery(WebFormsClient client, string name)
        {
            client.Get("CustomerResource/AdvancedCustomSearch.aspx?ModuleID=90020");
            // Row 0 of the search control gets the name as its value and is marked for display,
            // and the query is saved under that same name.
            client.Post(new Dictionary<string, string> { { "txtSearchName", name }, { "AdvancedSearchControl1$txtValue0", name }, { "AdvancedSearchControl1$chkDisplay0", "on" }, { "btnSave", "保存" } });
            // The saved query shows as an option whose text is the name, and the digits of its
            // value are the id. If no option matches, the empty string comes back.
            return Regex.Match(client.Html, "value=\"(\\d+)\">" + name + "<").Groups[1].Value;
        }

        private static string Grid(string html)
        {
            // Singleline lets the lazy .*? cross lines up to the first </table>. When the grid is
            // not rendered, the result is empty, which the "no query, no list" check relies on.
            return Regex.Match(html, "<table[^>]*id=\"gvEmployee\".*?</table>", RegexOptions.Singleline).Value;
        }

        [Fact]
        public void EmployeesAreListedByQueryDeletedAndChosen()
        {
            string name = "员" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string first = NewEmployee(name + "甲");
            string second = NewEmployee(name + "乙");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string query = NameQuery(client, name);

                // Without a query the list stays empty.
                client.Get("SystemSetting/EmployeeList.aspx");
                Assert.Equal("", Grid(client.Html));
                // Naming drpAllSearch as __EVENTTARGET makes ASP.NET raise that dropdown's change
                // event, as an automatic postback would.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                string grid = Grid(client.Html);
                Assert.Contains(">" + name + "甲<", grid);
                // The second employee is found by his login, read from USERS, in its own cell.
                Assert.Contains("<td>" + db.ExecuteScalar("SELECT USER_ID FROM USERS WHERE USER_EMP_KEY = N'" + second + "'") + "</td>", grid);

                // The tempered part (?:(?!</tr>).)* keeps the match inside one row, so the
                // checkbox found is the one in the row of 甲.
                string box = Regex.Match(grid, "name=\"([^\"]*ckbSelect)\"(?:(?!</tr>).)*>" + name + "甲<", RegexOptions.Singleline).Groups[1].Value;
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnDelete", "删除" } });
                Assert.DoesNotContain(name + "甲", Grid(client.Html));
                Assert.Contains(name + "乙", Grid(client.Html));
                // The delete is soft: the EMPLOYEE row stays, with EMP_DEL_FG set to 1.
                Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar("SELECT EMP_DEL_FG FROM EMPLOYEE WHERE EMP_EMP_NO = N'" + first + "'")));

                // The selection dialog: one employee chosen by his name.
                client.Get("SystemSetting/SelectEmployee.aspx?SearchType=single");
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                // The name link calls __doPostBack with HTML-encoded quotes (&#39;), and its first
                // argument, the control id, becomes the event target.
                string link = Regex.Match(Grid(client.Html), "__doPostBack\\(&#39;([^&]*)&#39;,&#39;[^&]*&#39;\\)\">" + name + "乙<").Groups[1].Value;
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", link } });
                Assert.Contains("CloseWindow()", client.Html);
            }
        }

        [Fact]
        public void TheUserOwnRowCannotBeDeleted()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string query = NameQuery(client, "admin");
                client.Get("SystemSetting/EmployeeList.aspx");
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                // ctl02 is the grid's first data row, and its box must be rendered disabled.
                Assert.Contains("name=\"gvEmployee$ctl02$ckbSelect\" disabled=\"disabled\"", client.Html);
            }
        }
    }
}
