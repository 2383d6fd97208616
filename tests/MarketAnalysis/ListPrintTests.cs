using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketAnalysis
{
    /// <summary>003's Print.aspx given a list's reportID: the list the user searched (064's ProductSearch, which stores its
    /// query, head and filters through 076's Service) printed under its column heads.</summary>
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
            foreach (string p in new[] { "PR" + id + "A", "PR" + id + "B", "PX" + id + "C" })
                SqlHelper.GetInstance().ExecuteNonquery("INSERT INTO PRODUCT (PROD_PROD_CD, PROD_SHORT_DESC, PROD_CLASS_ID, PROD_UNIT_PRICE) VALUES (N'" + p + "', N'印" + p + "', 1, 12.5)");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("MarketAnalysis/Product/ProductSearch.aspx");
                client.Post(new Dictionary<string, string> { { "txtProdCD", "PR" + id }, { "btnSearch", "查询" } });
                Assert.Contains("linkPath=Print.aspx&amp;reportID=40110", client.Html);

                string print = Regex.Replace(client.Get("Print.aspx?reportID=40110"), "\\s*<[^>]*>\\s*", "|");
                Assert.Contains("|产品编号： PR" + id + "|", print);
                Assert.Matches("\\|产品编号\\|\\|产品名称\\|.*\\|PR" + id + "A\\|\\|印PR" + id + "A\\|.*\\|PR" + id + "B\\|\\|印PR" + id + "B\\|", print);
                Assert.DoesNotContain("PX" + id + "C", print);
            }
        }
    }
}
