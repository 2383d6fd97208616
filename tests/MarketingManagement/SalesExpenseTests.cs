using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketingManagement
{
    /// <summary>
    /// The sales expenses: the list (VenditionExpenditureSearche) and its new dialog (NewVenditionExpenditure),
    /// both in CommonPage. The dialog's handlers are empty in the code, and the list searches the dictionary
    /// table by the expense's columns, which it does not hold: a search finds nothing and the list shows its
    /// empty row.
    /// </summary>
    [Collection("site")]
    public class SalesExpenseTests
    {
        private const string List = "CommonPage.aspx?Val=MarketingManagement/Usercontrols/VenditionExpenditureSearche.ascx";
        private readonly SiteFixture site;

        public SalesExpenseTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void TheExpenseSearchWantsACondition_AndTheNewDialogSavesNothing()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(List);
                string search = ContractSearchTests.Field(client.Html, "btn_Searche");
                client.Post(new Dictionary<string, string> { { search, "查询" } });
                Assert.Equal("请至少输入一个查询条件.", ContractSearchTests.Alert(client.Html));

                client.Post(new Dictionary<string, string> { { ContractSearchTests.Field(client.Html, "txt_SCS_COSTS_TYPE_CD"), "1" }, { search, "查询" } });
                Assert.Equal("", ContractSearchTests.Alert(client.Html));
                Assert.Matches("<tr>\\s*<td></td><td></td><td></td>\\s*</tr>\\s*</table>", client.Html);   // the empty row only

                client.Get("CommonPage.aspx?Val=MarketingManagement/Usercontrols/NewVenditionExpenditure.ascx");
                string before = Regex.Replace(client.Html, "<input type=\"hidden\"[^>]*>", "");
                client.Post(new Dictionary<string, string> { { ContractSearchTests.Field(client.Html, "btn_Save"), "保存" } });
                Assert.Equal(before, Regex.Replace(client.Html, "<input type=\"hidden\"[^>]*>", ""));
            }
        }
    }
}
