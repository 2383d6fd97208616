/*
 * Drives the sales cost pages through one logged-in client. On the add form, choosing a customer
 * posts back before each item is saved with a sales chance, type, amount and content, and the
 * running total is checked. The first test saves two costs, then edits the first, changing one
 * item and deleting the other. It searches the list, including by amount, opens the detail page,
 * and writes off the second before deleting the first. The helpers Customer, Item and Save work on
 * whatever page the client holds, so the add form must be loaded before they are used. The second
 * test checks that a cost whose item content is too long is neither reported saved nor stored.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>
    /// Sales costs: a cost and its items entered on AddSalesCost, listed and searched on SalesCostGeneral,
    /// shown on ShowSalesCost, written off (核销) and deleted. The customers are entered on CreateCustomer, the chance on CreateNewSale.
    /// </summary>
    [Collection("site")]
    public class SalesCostTests
    {
        private const string Add = "SalesBehavior/SalesCost/AddSalesCost.aspx";
        private const string List = "SalesBehavior/SalesCost/SalesCostGeneral.aspx";
        private readonly SiteFixture site;

        public SalesCostTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Returns the text inside the first alert('...') call on the page, or an empty string when
        /// there is none.
        /// </summary>
        private static string Alert(string html)
        {
            return Regex.Match(html, "alert\\('([^']*)'\\)").Groups[1].Value;
        }

        /// <summary>
        /// Sets __EVENTTARGET to ddlCustomer so the customer dropdown's postback runs and the form
        /// redraws for that customer before an item is posted.
        /// </summary>
        private static void Customer(WebFormsClient client, string custKey)
        {
            client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "ddlCustomer" }, { "ddlCustomer", custKey }, { "ddlCostType", "1" } });
        }

        /// <summary>
        /// Two posts: first the customer postback, then the item save with its chance, type, amount
        /// and content. Every item goes through this pair in that order.
        /// </summary>
        private static void Item(WebFormsClient client, string custKey, string chance, string type, string amount, string content)
        {
            Customer(client, custKey);
            client.Post(new Dictionary<string, string> { { "ddlCustomer", custKey }, { "ddlSalewChance", chance }, { "ddlCostType", type },
                { "txtCostDetail", amount }, { "txtCostContent", content }, { "btnCostItemSave", " 保 存 " } });
        }

        /// <summary>
        /// Reads the cost number shown in txtCostNo before saving, then returns it as the handle
        /// for later checks. The reply must offer AddContinueConfirm, which shows the save went
        /// through.
        /// </summary>
        private static string Save(WebFormsClient client)
        {
            string no = Regex.Match(client.Html, "name=\"txtCostNo\"[^>]*value=\"([^\"]*)\"").Groups[1].Value;
            client.Post(new Dictionary<string, string> { { "ddlCustomer", "-1" }, { "ddlCostType", "1" }, { "btnSave", "保存" } });
            Assert.Contains("AddContinueConfirm('销售费用')", client.Html);
            return no;
        }

        [Fact]
        public void Costs_AreEnteredWithTheirItems_Listed_Shown_WrittenOffAndDeleted()
        {
            // Six hex digits of a GUID make the customer names unique per run.
            string name = "Cost Customer " + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // Two customers entered on CreateCustomer (the latest active, so the form offers them), the first with a chance on CreateNewSale.
                string c2 = CreateCustomerTests.NewCustomer(client, "No Chance " + name, "0755-78"), c1 = CreateCustomerTests.NewCustomer(client, name, "0755-78");
                // c1 gets one sales chance, so Chances(c1)[0] below is that chance.
                SalesChanceTests.Create(client, c1, "chance", "100", "1");
                string chance = SalesChanceTests.Chances(c1)[0];
                client.Get(Add);
                // The code's checks: an item needs a sales chance of its customer, a cost needs an item.
                Customer(client, c2);
                // c2 has no sales chance, so its item is refused with an alert.
                client.Post(new Dictionary<string, string> { { "ddlCustomer", c2 }, { "ddlCostType", "1" }, { "txtCostDetail", "10" }, { "btnCostItemSave", " 保 存 " } });
                Assert.Equal("没有关联销售机会！", Alert(client.Html));
                // Saving before any item exists is refused with its own alert.
                client.Post(new Dictionary<string, string> { { "ddlCustomer", "-1" }, { "ddlCostType", "1" }, { "btnSave", "保存" } });
                Assert.Equal("必须有一条费用详细信息,保存失败!", Alert(client.Html));

                Item(client, c1, chance, "1", "", "taxi");   // a blank amount ends in its validator's mark
                Assert.Contains("<span id=\"reqCostDetail\" style=\"color:Red;\">*</span>", client.Html);
                Item(client, c1, chance, "1", "100", "taxi");
                Item(client, c1, chance, "2", "250.5", "dinner");
                // The two stored items sum to 100 + 250.5 = 350.50, shown with two decimals. The
                // blank-amount item before them was not added.
                Assert.Contains("value=\"350.50\"", Regex.Match(client.Html, "<input[^>]*iptTotalMoney[^>]*>").Value);
                // The first cost holds taxi and dinner. The form then starts afresh, so the second
                // holds only the gift of 80.
                string first = Save(client);
                Item(client, c1, chance, "3", "80", "gift");
                string second = Save(client);

                // Change the first on its edit page: the dinner's amount, and the taxi item deleted.
                client.Get(Add + "?id=" + first);
                // In grid naming ctl02 is the first data row and ctl03 the second, so this clicks
                // edit on the dinner item and loads its 250.50 into the form.
                client.Post(new Dictionary<string, string> { { "gvSalesItem$ctl03$ibtnEdit.x", "1" }, { "gvSalesItem$ctl03$ibtnEdit.y", "1" }, { "ddlCustomer", "-1" }, { "ddlCostType", "1" } });
                Assert.Contains("value=\"250.50\" name=\"txtCostDetail\"", client.Html);
                // Saving with the modify button overwrites the dinner item: type 2, amount 300.
                client.Post(new Dictionary<string, string> { { "ddlCustomer", c1 }, { "ddlSalewChance", chance }, { "ddlCostType", "2" }, { "txtCostDetail", "300" }, { "btnCostItemSave", " 修 改 " } });
                // Ticks the first row, the taxi item, and deletes it, leaving only the dinner.
                client.Post(new Dictionary<string, string> { { "gvSalesItem$ctl02$chkSelect", "on" }, { "ddlCustomer", "-1" }, { "ddlCostType", "1" }, { "btnCostItemDelete", "删除" } });
                // After both changes the total is 300.00.
                Assert.Contains("value=\"300.00\"", Regex.Match(client.Html, "<input[^>]*iptTotalMoney[^>]*>").Value);
                client.Post(new Dictionary<string, string> { { "ddlCustomer", "-1" }, { "ddlCostType", "1" }, { "btnSave", "保存" } });
                // The edit page signals a successful save through window.returnValue = true.
                Assert.Contains("window.returnValue = true", client.Html);

                client.Get(List);
                client.Post(new Dictionary<string, string> { { "ddlCostType", "-1" }, { "btnSearch", "查询" } });
                Assert.Contains(">" + first + "</span>", client.Html);
                Assert.Contains(">" + second + "</span>", client.Html);
                // The first cost's row shows 300.00, the not-written-off status and the creator
                // admin.
                Assert.Contains("<td>300.00</td><td>未核销</td><td>admin</td>", client.Html);
                // With 200 in txtCostMoney1 the first (300.00) stays and the second (80.00) drops
                // out, so this field acts as a lower bound.
                client.Post(new Dictionary<string, string> { { "ddlCostType", "-1" }, { "txtCostMoney1", "200" }, { "btnSearch", "查询" } });
                Assert.Contains(">" + first + "</span>", client.Html);
                Assert.DoesNotContain(">" + second + "</span>", client.Html);
                // A non-numeric amount yields the input message in place of the filtered list.
                client.Post(new Dictionary<string, string> { { "ddlCostType", "-1" }, { "txtCostMoney1", "abc" }, { "btnSearch", "查询" } });
                Assert.Contains("费用金额输入不当", client.Html);

                client.Get("SalesBehavior/SalesCost/ShowSalesCost.aspx?id=" + first);
                Assert.Contains("<td id=\"tdTotalMoney\">300.00</td>", client.Html);
                // The item row lists customer, chance, the label for type 2, amount and content.
                Assert.Contains("<td>" + name + "</td><td>" + chance + "</td><td>招待费</td><td>300.00</td><td>dinner</td>", client.Html);
                Assert.DoesNotContain("taxi", client.Html);

                // Write the second off on its edit page: the list then shows it written off, not to be changed.
                client.Get(Add + "?id=" + second);
                // btnCheck writes the cost off and answers with an alert.
                client.Post(new Dictionary<string, string> { { "ddlCustomer", "-1" }, { "ddlCostType", "1" }, { "btnCheck", "核销" } });
                Assert.Equal("核销成功。", Alert(client.Html));
                client.Get(List);
                client.Post(new Dictionary<string, string> { { "ddlCostType", "-1" }, { "btnSearch", "查询" } });
                Assert.Contains("<td>80.00</td><td>已核销</td>", client.Html);

                // Delete the first.
                string row = Regex.Match(client.Html, "name=\"(gvSalesCost\\$ctl\\d+)\\$chkSelect\"(?=(?:(?!</tr>).)*>" + first + "</span>)", RegexOptions.Singleline).Groups[1].Value;
                client.Post(new Dictionary<string, string> { { "ddlCostType", "-1" }, { row + "$chkSelect", "on" }, { "btnDel", "删除" } });
                Assert.Equal("删除成功", Alert(client.Html));   // COMMON_MESSAGE_DELETE, the success text
                Assert.DoesNotContain(">" + first + "</span>", client.Html);
                // Deleting one cost leaves the written-off second listed.
                Assert.Contains(">" + second + "</span>", client.Html);
            }
        }

        [Fact]
        public void ACostWhoseItemCannotBeStored_IsNotReportedSaved()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = CreateCustomerTests.NewCustomer(client, "Long Cost " + Guid.NewGuid().ToString("N").Substring(0, 6), "0755-79");
                SalesChanceTests.Create(client, cust, "chance", "100", "1");
                client.Get(Add);
                // The number is read before the save, since the page's reply is not expected to
                // confirm the save.
                string no = Regex.Match(client.Html, "name=\"txtCostNo\"[^>]*value=\"([^\"]*)\"").Groups[1].Value;
                // The 600-character content goes through the same two-post item path as a normal
                // item.
                Item(client, cust, SalesChanceTests.Chances(cust)[0], "1", "100", new string('x', 600));   // longer than SCI_COSTS_CONTENT holds
                client.Post(new Dictionary<string, string> { { "ddlCustomer", "-1" }, { "ddlCostType", "1" }, { "btnSave", "保存" } });
                Assert.DoesNotContain("AddContinueConfirm('销售费用')", client.Html);
                // No SALES_COSTS row carries the number, so nothing of the cost was stored.
                Assert.Equal(0, Convert.ToInt32(SqlHelper.GetInstance().ExecuteScalar("SELECT COUNT(1) FROM SALES_COSTS WHERE SCS_KEY = N'" + no + "'")));
            }
        }
    }
}
