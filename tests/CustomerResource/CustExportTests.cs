/*
 * Checks the customer export page against a saved custom query. Two customers share a unique name
 * prefix, and a query matching that prefix is saved on AdvancedCustomSearch. CustExport keeps its
 * export button disabled until the query is chosen from drpAllSearch. Exporting one ticked row
 * must yield a where clause restricted to that customer's key, plus a link to CustListExport.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>The customer export list (CustExport): customers listed by a saved query, the chosen ones handed to the export.</summary>
    [Collection("site")]
    public class CustExportTests
    {
        private readonly SiteFixture site;

        public CustExportTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void TheChosenCustomersOfAQueryAreExported()
        {
            string name = "导" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string first = CreateCustomerTests.NewCustomer(client, name + "甲", "0755-61");
                CreateCustomerTests.NewCustomer(client, name + "乙", "0755-62");
                client.Get("CustomerResource/AdvancedCustomSearch.aspx?ModuleID=2");
                // Saves the query under the prefix itself. The first criterion's value is the
                // prefix and its display box is ticked, so both customers match.
                client.Post(new Dictionary<string, string> { { "txtSearchName", name }, { "AdvancedSearchControl1$txtValue0", name }, { "AdvancedSearchControl1$chkDisplay0", "on" }, { "btnSave", "保存" } });
                // The new query's id is read from the option whose text is exactly the prefix.
                string query = Regex.Match(client.Html, "value=\"(\\d+)\">" + name + "<").Groups[1].Value;

                // Without a query nothing is listed and nothing can be exported.
                client.Get("SystemSetting/CustExport.aspx");
                Assert.Contains("disabled=\"disabled\" id=\"btnExport\"", client.Html);

                // Setting __EVENTTARGET to the dropdown replays its autopostback with the chosen
                // query.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                string grid = Regex.Match(client.Html, "<table[^>]*id=\"gvCustList\".*?</table>", RegexOptions.Singleline).Value;
                Assert.Contains(">" + name + "甲<", grid);
                Assert.Contains(">" + name + "乙<", grid);
                Assert.DoesNotContain("disabled=\"disabled\" id=\"btnExport\"", client.Html);

                // The row pattern forbids a </tr> between <tr> and the first key. The match
                // therefore starts at the row that holds the key rather than at an earlier one.
                string row = Regex.Match(grid, "<tr>(?:(?!</tr>).)*" + first + ".*?</tr>", RegexOptions.Singleline).Value;
                string box = Regex.Match(row, "name=\"([^\"]*chkSelect)\"").Groups[1].Value;
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnExport", "导出" } });
                string where = Regex.Match(client.Html, "<input[^>]*id=\"hfWhere\"[^>]*>").Value;
                // hfWhere carries the filter handed to the export. With only the first customer
                // ticked, it must end in an IN list holding just that key, with HTML-encoded
                // quotes.
                Assert.Contains("and CUST_KEY in (&#39;" + first + "&#39;)", where);
                Assert.Contains("linkPath=CustomerResource/CustListExport.aspx", client.Html);
            }
        }
    }
}
