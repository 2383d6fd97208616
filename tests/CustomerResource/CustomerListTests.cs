/*
 * Lists customers through a saved custom query, both on the customer list and on the customer
 * selection page, and deletes them through the list's checkboxes. Each test creates customers with
 * a unique name prefix, saves a query on that prefix with NameQuery and selects it by posting the
 * drpAllSearch drop-down, so each grid holds only that test's customers. Grid cuts the customer
 * table out of the page and Box finds a row's checkbox in it; both are also used by other test
 * classes. The database is queried directly where the page alone can't show that a row stayed.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// My customers (CustInfoList) and the customer selection (SelectCustomer_sub) listed by a saved custom
    /// query (AdvancedCustomSearch), a customer deleted, one with an order kept, over HTTP.
    /// </summary>
    [Collection("site")]
    public class CustomerListTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public CustomerListTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A query of the customer module whose customer name contains the given text; its id.</summary>
        internal static string NameQuery(WebFormsClient client, string name)
        {
            client.Get("CustomerResource/AdvancedCustomSearch.aspx?ModuleID=2");
            // Fills the value of the first condition row and ticks its display box, and names the
            // query after the same text so it can be found again.
            client.Post(new Dictionary<string, string> { { "txtSearchName", name }, { "AdvancedSearchControl1$txtValue0", name }, { "AdvancedSearchControl1$chkDisplay0", "on" }, { "btnSave", "保存" } });
            // The saved query appears as an option whose text is its name; the option's numeric
            // value is the id, or an empty string when no option matches.
            return Regex.Match(client.Html, "value=\"(\\d+)\">" + name + "<").Groups[1].Value;
        }

        internal static string Grid(string html)
        {
            // Takes the table with id gvCustList, up to the first closing table tag after it, so
            // other text on the page, such as the query's name in the drop-down, can't satisfy the
            // grid assertions.
            return Regex.Match(html, "<table[^>]*id=\"gvCustList\".*?</table>", RegexOptions.Singleline).Value;
        }

        internal static string Box(string grid, string text)
        {
            // Finds the first row that contains text, kept to one row by the tempered pattern, and
            // then the name of its checkbox ending in chkSelect; the result is empty when no row
            // matches.
            string row = Regex.Match(grid, "<tr>(?:(?!</tr>).)*" + text + ".*?</tr>", RegexOptions.Singleline).Value;
            return Regex.Match(row, "name=\"([^\"]*chkSelect)\"").Groups[1].Value;
        }

        [Fact]
        public void MyCustomers_ListedByQueryAndDeleted()
        {
            string name = "列" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                CreateCustomerTests.NewCustomer(client, name + "甲", "0755-51");
                CreateCustomerTests.NewCustomer(client, name + "乙", "0755-52");
                string query = NameQuery(client, name);

                client.Get("CustomerResource/CustInfoList.aspx");
                // Posting __EVENTTARGET with the drop-down's name triggers its change postback,
                // which reloads the grid with the chosen query.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                string grid = Grid(client.Html);
                Assert.Contains(name + "甲", grid);
                // The second customer shows up by his phone number, so the query lists both
                // customers.
                Assert.Contains("0755-52", grid);

                // Only the first customer's row is ticked before the delete, so the second must
                // stay listed.
                client.Post(new Dictionary<string, string> { { Box(grid, name + "甲"), "on" }, { "btnDelete", "删除" } });
                grid = Grid(client.Html);
                Assert.DoesNotContain(name + "甲", grid);
                Assert.Contains(name + "乙", grid);
            }
        }

        [Fact]
        public void CustomerWithAnOrder_IsNotDeleted()
        {
            string name = "订" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CreateCustomerTests.NewCustomer(client, name, "0755-53");
                client.Get("CustomerResource/SalesList.aspx?custkey=" + key);   // admin his owner, whose order is entered on the order form
                SalesOwnerTests.Add(client, "1", "1");
                // The order's line values are all built from the name, which keeps them unique to
                // this run.
                SalesBehavior.NewOrderTests.SaveOrder(client, key, name, new[] { "P" + name, "甲" + name, "100", "1", "100" });
                Assert.Contains("保存成功！", client.Html);
                string query = NameQuery(client, name);
                client.Get("CustomerResource/CustInfoList.aspx");
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                // The delete of a customer with an order is refused with a message that names him.
                client.Post(new Dictionary<string, string> { { Box(Grid(client.Html), name), "on" }, { "btnDelete", "删除" } });
                Assert.Contains("客户“" + name + "”有订单或合同，不能删除！", client.Html);
                // Exactly one CUST row with this key is still there afterwards.
                Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM CUST WHERE CUST_KEY = '" + key + "'")));
            }
        }

        [Fact]
        public void SelectCustomers_ChosenOnesAreReturned_NoneChosenIsRefused()
        {
            string name = "选" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                CreateCustomerTests.NewCustomer(client, name + "甲", "0755-54");
                CreateCustomerTests.NewCustomer(client, name + "乙", "0755-55");
                string query = NameQuery(client, name);

                client.Get("CustomerResource/SelectCustomer_sub.aspx?SearchType=multi");
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                string grid = Grid(client.Html);
                Assert.Contains(name + "乙", grid);
                // Submitting with nothing ticked is refused with the alert checked below.
                client.Post(new Dictionary<string, string> { { "btnOK", "确定" } });
                Assert.Contains("alert('该资料已被删除！')", client.Html);

                // With one box ticked, the page answers with the script that closes the selection
                // window.
                client.Post(new Dictionary<string, string> { { Box(Grid(client.Html), name + "甲"), "on" }, { "btnOK", "确定" } });
                Assert.Contains("CloseWindow()", client.Html);
            }
        }

        [Fact]
        public void SelectCustomers_AreSortedByName()
        {
            string name = "序" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                CreateCustomerTests.NewCustomer(client, name + "A", "0755-56");
                CreateCustomerTests.NewCustomer(client, name + "B", "0755-57");
                string query = NameQuery(client, name);

                client.Get("CustomerResource/SelectCustomer_sub.aspx?SearchType=multi");
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                // A GridView sort postback on CUS_NM_LINE; the first one puts A before B.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "gvCustList" }, { "__EVENTARGUMENT", "Sort$CUS_NM_LINE" } });
                string grid = Grid(client.Html);
                // IndexOf >= 0 is checked first because a missing name gives -1, which would
                // otherwise pass as coming first; on failure the grid is shown as the message.
                Assert.True(grid.IndexOf(name + "A") >= 0 && grid.IndexOf(name + "A") < grid.IndexOf(name + "B"), grid);
                // The same sort posted again reverses the order, so B comes before A.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "gvCustList" }, { "__EVENTARGUMENT", "Sort$CUS_NM_LINE" } });
                grid = Grid(client.Html);
                Assert.True(grid.IndexOf(name + "B") >= 0 && grid.IndexOf(name + "B") < grid.IndexOf(name + "A"), grid);
            }
        }
    }
}
