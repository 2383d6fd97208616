/*
 * Tests the employee picker other screens use. Employees created with
 * EmployeeListTests.NewEmployee are searched by a random name prefix, and one is chosen through
 * its name link. The sales cost page must then show that employee as its salesman. The choice and
 * the sales cost request have to go through the same logged-in client for the handover to be seen.
 * A second test checks that an employee created suspended is not listed.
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
    /// Choosing an employee in SystemSetting/EmployeeSelect, which hands him to the calling screen
    /// through Session["EmployeeExtend"] (here the sales costs), over HTTP.
    /// </summary>
    [Collection("site")]
    public class EmployeeSelectTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private const string Page = "SystemSetting/EmployeeSelect.aspx";
        private readonly SiteFixture site;

        public EmployeeSelectTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Grid(string html)
        {
            return Regex.Match(html, "<table[^>]*id=\"gvEmployee\".*?</table>", RegexOptions.Singleline).Value;
        }

        [Fact]
        public void Choose_HandsTheEmployeeToTheSalesCostSearch()
        {
            string name = "择" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string first = EmployeeListTests.NewEmployee(name + "甲");
            string second = EmployeeListTests.NewEmployee(name + "乙");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // SearchType=search is the mode both tests open the picker in.
                client.Get(Page + "?SearchType=search");
                client.Post(new Dictionary<string, string> { { "txtEmployeeName", name }, { "btnSearch", "x" } });
                string grid = Grid(client.Html);
                Assert.Contains(name + "甲", grid);
                // Every employee made by NewEmployee has this phone, so the grid also shows his
                // phone column.
                Assert.Contains("02100000000", grid);
                // These links pass an empty second argument, which the pattern requires; the
                // captured group is the event target.
                string link = Regex.Match(grid, "__doPostBack\\(&#39;([^&]*)&#39;,&#39;&#39;\\)\">" + name + "乙<").Groups[1].Value;
                // Stops here if the link was not found, rather than posting an empty event target.
                Assert.NotEmpty(link);
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", link }, { "__EVENTARGUMENT", "" } });
                // The picker answers by setting returnValue to 1 and closing its window.
                Assert.Contains("window.returnValue=1;window.close()", client.Html);

                client.Get("SalesBehavior/SalesCost/SalesCostGeneral.aspx");
                // imgSaleManSel is an image button, and ASP.NET raises its click from the .x and
                // .y coordinates posted with it.
                client.Post(new Dictionary<string, string> { { "imgSaleManSel.x", "1" }, { "imgSaleManSel.y", "1" } });
                // Attribute order is not fixed, so both orders of id and value are accepted.
                Assert.Matches("id=\"iptSaleMan\"[^>]*value=\"" + name + "乙\"|value=\"" + name + "乙\"[^>]*id=\"iptSaleMan\"", client.Html);
                // The page must hold the number of the chosen employee and must not hold the
                // number of the other one.
                Assert.Contains("value=\"" + second + "\"", client.Html);
                Assert.DoesNotContain(first, client.Html);
            }
        }

        [Fact]
        public void Search_ListsNoDisabledUser()
        {
            string name = "择" + Guid.NewGuid().ToString("N").Substring(0, 8);
            EmployeeListTests.NewEmployee(name + "甲");
            // true posts the suspend box, so this employee's account is disabled.
            EmployeeListTests.NewEmployee(name + "乙", true);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(Page + "?SearchType=search");
                client.Post(new Dictionary<string, string> { { "txtEmployeeName", name }, { "btnSearch", "x" } });
                Assert.Contains(name + "甲", Grid(client.Html));
                Assert.DoesNotContain(name + "乙", Grid(client.Html));
            }
        }
    }
}
