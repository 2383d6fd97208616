/*
 * Exercises the resource move list and the re-assignment form it hands on to, through a logged-in
 * WebFormsClient. Owners are first given to customers on SalesList through SalesOwnerTests.Add. A
 * saved query of module 10005 on the owner's name then selects the rows. The chosen rows are
 * posted on with the reassign button, and the new employee is posted on ResetResourceInfo. Owns
 * reads CUST_EMP_REL afterwards to see which owner relations moved and which stayed.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.SalesBehavior;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// The resource move (ResourceMoveList): the customers an employee owns, found by a saved custom query of module
    /// 10005 on the owner's name, sorted, and the chosen ones handed to the re-assignment (ResetResourceInfo), which moves them to another employee, over HTTP.
    /// </summary>
    [Collection("site")]
    public class ResourceMoveTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public ResourceMoveTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// The grid with id gvResourceAlloc, up to the first closing table tag; the move list and
        /// the re-assignment form both use this id.
        /// </summary>
        private static string Grid(string html)
        {
            return Regex.Match(html, "<table[^>]*id=\"gvResourceAlloc\".*?</table>", RegexOptions.Singleline).Value;
        }

        private static int Owns(string customer, string empNo)
        {
            // Counts the owner relations between the customer with that exact name and the
            // employee number, joining CUST_EMP_REL to CUST by customer key. The result is 0 or 1
            // here.
            return Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM CUST_EMP_REL r INNER JOIN CUST c ON c.CUST_KEY = r.CER_CUST_KEY WHERE c.CUS_NM_LINE = N'" + customer + "' AND r.CER_EMP_NO = '" + empNo + "'"));
        }

        [Fact]
        public void ResourceMove_ListsTheOwnersCustomersAndHandsTheChosenOnToTheReassignment()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            // The owner is made directly in the database helper of the employee tests, so it needs
            // no client.
            string emp = SystemSetting.EmployeeListTests.NewEmployee("移" + tag);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                foreach (string name in new[] { "客户A" + tag, "客户B" + tag })
                {
                    client.Get("CustomerResource/SalesList.aspx?custkey=" + CustomerContactTests.NewCustomer(name));
                    // The page's answer starts with SetEscOwners when the owner is added.
                    Assert.StartsWith("SetEscOwners", SalesOwnerTests.Add(client, emp, "1"));
                }
                string query = OwnerQuery(client, "移" + tag);

                client.Get("CustomerResource/ResourceMoveList.aspx");
                // Before a query is chosen, the grid shows none of this test's rows.
                Assert.DoesNotContain(tag, Grid(client.Html));
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                // One row per customer owned by the employee, each showing the owner's name once.
                Assert.Equal(2, Regex.Matches(Grid(client.Html), "移" + tag).Count);
                Assert.True(Grid(client.Html).IndexOf("客户B" + tag) < Grid(client.Html).IndexOf("客户A" + tag));   // the newest owner first
                // A sort postback on the customer-name column puts A before B, the reverse of the
                // order the query returned.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "gvResourceAlloc" }, { "__EVENTARGUMENT", "Sort$CUS_NM_LINE" } });
                string grid = Grid(client.Html);
                Assert.True(grid.IndexOf("客户A" + tag) < grid.IndexOf("客户B" + tag));

                // The first checkbox in the sorted grid belongs to customer A's row.
                string box = Regex.Match(grid, "name=\"([^\"]*chbSelect)\"").Groups[1].Value;
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnReAlloc", "资源移转" } });
                Assert.EndsWith("/CustomerResource/ResetResourceInfo.aspx", client.Location.AbsolutePath);
                // The re-assignment form opens in its op=2 mode.
                Assert.Equal("?op=2", client.Location.Query);
                string chosen = Grid(client.Html);   // the chosen customer with its owner, ready to move
                Assert.Contains("客户A" + tag, chosen);
                Assert.Contains("移" + tag, chosen);
                Assert.DoesNotContain("客户B" + tag, chosen);

                string to = SystemSetting.EmployeeListTests.NewEmployee("新" + tag);
                // Posts the new owner as the employee selection fills it, with the hidden employee
                // number and the shown name.
                client.Post(new Dictionary<string, string> { { "hdnEmpNo", to }, { "txtEmployeeName", "新" + tag }, { "btnOk", "确定" } });
                Assert.EndsWith("/CustomerResource/ResourceMoveList.aspx", client.Location.AbsolutePath);
                Assert.Equal(1, Owns("客户A" + tag, to));
                // A's relation moved from the old owner to the new one, while B, which was not
                // chosen, keeps its old owner.
                Assert.Equal(0, Owns("客户A" + tag, emp));
                Assert.Equal(1, Owns("客户B" + tag, emp));
            }
        }

        [Fact]
        public void ResourceMove_HandsOnOnlyTheChosenOwnerOfACustomer()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            // Both owner names start with the same text and end in different characters, so one
            // query on that text finds them both.
            string first = SystemSetting.EmployeeListTests.NewEmployee("移" + tag + "甲");
            string second = SystemSetting.EmployeeListTests.NewEmployee("移" + tag + "乙");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("CustomerResource/SalesList.aspx?custkey=" + CustomerContactTests.NewCustomer("客户A" + tag));
                Assert.StartsWith("SetEscOwners", SalesOwnerTests.Add(client, first, "1"));
                string b = CustomerContactTests.NewCustomer("客户B" + tag);
                // Customer B gets two owners and A gets one.
                foreach (string emp in new[] { first, second })
                {
                    client.Get("CustomerResource/SalesList.aspx?custkey=" + b);
                    Assert.StartsWith("SetEscOwners", SalesOwnerTests.Add(client, emp, "1"));
                }
                string query = OwnerQuery(client, "移" + tag);

                client.Get("CustomerResource/ResourceMoveList.aspx");
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                string grid = Grid(client.Html);
                // Three rows: A with the first owner, and B once for each owner.
                Assert.Equal(3, Regex.Matches(grid, "移" + tag).Count);
                // Chooses A's row with the first owner and B's row with the second, so each
                // customer is chosen once.
                client.Post(new Dictionary<string, string> { { Box(grid, "客户A" + tag, "移" + tag + "甲"), "on" }, { Box(grid, "客户B" + tag, "移" + tag + "乙"), "on" },
                    { "btnReAlloc", "资源移转" } });
                string chosen = Grid(client.Html);
                // The form lists each chosen customer equally often, which shows that only the two
                // chosen rows were handed on.
                Assert.Equal(Regex.Matches(chosen, "客户A" + tag).Count, Regex.Matches(chosen, "客户B" + tag).Count);

                string to = SystemSetting.EmployeeListTests.NewEmployee("新" + tag);
                client.Post(new Dictionary<string, string> { { "hdnEmpNo", to }, { "txtEmployeeName", "新" + tag }, { "btnOk", "确定" } });
                Assert.Equal(1, Owns("客户A" + tag, to));
                Assert.Equal(1, Owns("客户B" + tag, to));
                // B's relation with the second owner moved to the new employee, while B's relation
                // with the first owner, not chosen, stays.
                Assert.Equal(1, Owns("客户B" + tag, first));
                Assert.Equal(0, Owns("客户B" + tag, second));
            }
        }

        /// <summary>A saved query of the resource move (10005) whose second column (the owner) contains the text; its id.</summary>
        private static string OwnerQuery(WebFormsClient client, string owner)
        {
            // The saved query puts the owner text in the second condition column and shows that
            // column; the returned id is the option value whose text is the query name.
            client.Get("CustomerResource/AdvancedCustomSearch.aspx?ModuleID=10005");
            client.Post(new Dictionary<string, string> { { "txtSearchName", owner }, { "AdvancedSearchControl1$txtValue1", owner },
                { "AdvancedSearchControl1$chkDisplay1", "on" }, { "btnSave", "保存" } });
            return Regex.Match(client.Html, "value=\"(\\d+)\">" + owner + "<").Groups[1].Value;
        }

        private static string Box(string grid, string customer, string owner)
        {
            // Walks the rows in order, header included, and takes the checkbox of the first row
            // holding both the customer and the owner.
            foreach (Match row in Regex.Matches(grid, "<tr.*?</tr>", RegexOptions.Singleline))
            {
                if (row.Value.Contains(customer) && row.Value.Contains(owner))
                {
                    return Regex.Match(row.Value, "name=\"([^\"]*chbSelect)\"").Groups[1].Value;
                }
            }
            // When no row holds both texts, an empty field name is returned.
            return "";
        }
    }
}
