using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketAnalysis
{
    /// <summary>003's Print.aspx given a list's reportID: the list the user searched (064's ProductSearch, which stores its
    /// query, head and filters through 076's Service; 014's Communication, whose data class stores the query under an alias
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

        [Fact]
        public void Print_ShowsTheSearchedCommunications()
        {
            string id = Guid.NewGuid().ToString("N").Substring(0, 6);
            foreach (string c in new[] { "PA", "PA", "PB" })
                SqlHelper.GetInstance().ExecuteNonquery("INSERT INTO CUST_COMMUNICATION (CCMM_KEY, CCMM_CUST_KEY, CCMM_METHOD_CD, CCMM_CONTENT, CCMM_CREATE_BY, CCMM_CREATE_DT) VALUES (N'"
                    + Guid.NewGuid().ToString("N").Substring(0, 16) + "', N'" + c + id + "', 1, N'沟通" + c + id + "', N'1', GETDATE())");
            SqlHelper.GetInstance().ExecuteNonquery("INSERT INTO CUST (CUST_KEY, CUS_NM_LINE, CUS_TYP_CD) VALUES (N'PA" + id + "', N'印甲" + id + "', 2), (N'PB" + id + "', N'印乙" + id + "', 2)");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("CustomerServiceCenter/Communication/Communication.aspx");
                client.Post(new Dictionary<string, string> { { "txtCustName", "印甲" + id }, { "btnQuery", "查询" } });
                string print = Regex.Replace(client.Get("Print.aspx?reportID=20080"), "\\s*<[^>]*>\\s*", "|");
                Assert.Matches("\\|客户名称\\|\\|沟通方式\\|.*\\|印甲" + id + "\\|.*\\|沟通PA" + id + "\\|.*\\|印甲" + id + "\\|.*\\|沟通PA" + id + "\\|", print);
                Assert.DoesNotContain("印乙" + id, print);
            }
        }
    }
}
