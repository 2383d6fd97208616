/*
 * Checks Print.aspx against lists the user has just searched in the same session. Each search page
 * is queried first, and then Print.aspx is fetched with that list's reportID. The printed page is
 * reduced to text cells by turning every tag into "|", so the checks can match heads and rows in
 * order. The last test runs six sessions at once, each searching and printing repeatedly, and
 * every request must come back with status OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketAnalysis
{
    /// <summary>Print.aspx given a list's reportID: the list the user searched (ProductSearch, which stores its
    /// query, head and filters through Lorrolio.CRMS.Common's Service; Communication, whose data class stores the query under an alias
    /// of the list's function) printed under its column heads.</summary>
    [Collection("site")]
    public class ListPrintTests
    {
        private readonly SiteFixture site;

        public ListPrintTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void Print_ShowsTheSearchedRowsUnderTheListsHeads()
        {
            string id = Guid.NewGuid().ToString("N").Substring(0, 6);
            // Two codes share the searched prefix PR+id, and the third, PX+id, must be left out of
            // the print.
            foreach (string p in new[] { "PR" + id + "A", "PR" + id + "B", "PX" + id + "C" })
                PromotionFormTests.NewProduct(site.BaseUrl, p, "印" + p, "12.5");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("MarketAnalysis/Product/ProductSearch.aspx");
                client.Post(new Dictionary<string, string> { { "txtProdCD", "PR" + id }, { "btnSearch", "查询" } });
                // The search page's print button points to reportID 40110.
                Assert.Contains("linkPath=Print.aspx&amp;reportID=40110", client.Html);

                // Each tag and the whitespace around it becomes "|", for example "<td> PR1A
                // </td><td>x</td>" becomes "|PR1A||x|", so adjacent cells are split by "||".
                string print = Regex.Replace(client.Get("Print.aspx?reportID=40110"), "\\s*<[^>]*>\\s*", "|");
                // The print shows the search filter as well as the rows.
                Assert.Contains("|产品编号： PR" + id + "|", print);
                // The heads come first, then rows A and B in that order, each code next to its
                // name.
                Assert.Matches("\\|产品编号\\|\\|产品名称\\|.*\\|PR" + id + "A\\|\\|印PR" + id + "A\\|.*\\|PR" + id + "B\\|\\|印PR" + id + "B\\|", print);
                Assert.DoesNotContain("PX" + id + "C", print);
            }
        }

        [Fact]
        public void Print_ShowsTheSearchedCommunications()
        {
            string id = Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string a = CustomerResource.CreateCustomerTests.NewCustomer(client, "印甲" + id, "0755-1"), b = CustomerResource.CreateCustomerTests.NewCustomer(client, "印乙" + id, "0755-2");
                // Customer a gets two communications and b one, so the print must show two 甲 rows
                // and no 乙 row.
                foreach (string c in new[] { a, a, b })
                {
                    client.Get("CustomerServiceCenter/Communication/NewCommunication.aspx?Action=ADD&CustKey=" + c);
                    client.Post(new Dictionary<string, string> { { "ddlOfferMeth", "1" }, { "txtContent", "沟通" + (c == a ? "PA" : "PB") + id }, { "btnSave", "保存" } });
                }
                client.Get("CustomerServiceCenter/Communication/Communication.aspx");
                client.Post(new Dictionary<string, string> { { "txtCustName", "印甲" + id }, { "btnQuery", "查询" } });
                // The print uses the query the Communication page just ran, with reportID 20080.
                string print = Regex.Replace(client.Get("Print.aspx?reportID=20080"), "\\s*<[^>]*>\\s*", "|");
                Assert.Matches("\\|客户名称\\|\\|沟通方式\\|.*\\|印甲" + id + "\\|.*\\|沟通PA" + id + "\\|.*\\|印甲" + id + "\\|.*\\|沟通PA" + id + "\\|", print);
                Assert.DoesNotContain("印乙" + id, print);
            }
        }

        [Fact]
        public void SearchAndPrint_InSeveralWindowsAtOnce_EachShowsItsPage()
        {
            // Six separate logged-in sessions, each run on its own thread below.
            List<WebFormsClient> clients = Enumerable.Range(0, 6).Select(i => WebFormsClient.LoggedIn(site.BaseUrl)).ToList();
            // Up to six sessions search and print at once, five rounds each; each must keep
            // getting its own pages with status OK while the others run.
            Parallel.ForEach(clients, new ParallelOptions { MaxDegreeOfParallelism = 6 }, client =>
            {
                for (int k = 0; k < 5; k++)
                {
                    client.Get("MarketAnalysis/Product/ProductSearch.aspx");
                    client.Post(new Dictionary<string, string> { { "txtProdCD", "PR" }, { "btnSearch", "查询" } });
                    Assert.Equal(HttpStatusCode.OK, client.Status);
                    Assert.Contains("reportID=40110", client.Html);
                    client.Get("Print.aspx?reportID=40110");
                    Assert.Equal(HttpStatusCode.OK, client.Status);
                }
                client.Dispose();
            });
        }
    }
}
