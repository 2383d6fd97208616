/*
 * Sets up a customer, a product, a sales chance and a saved order in one English session. It then
 * fetches each sales, order and market page and passes its HTML to Captions.Check, which checks
 * that every entry box has a caption and every image button has alternate text. The order number
 * is taken from the order form before it is saved, so ViewOrder opens on an order that really
 * exists. Two final checks pin one caption and one alternate text to their exact markup.
 */
using System;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Tests.Common;
using Lorrolio.CRMS.Tests.MarketingManagement;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>
    /// The sales, order and market screens, after an English login, give each entry box a caption and
    /// each image button its alternate text (MarketingManagement/Orders/ViewOrder of an order made on CreateOrder, its item dialog, the search lists).
    /// </summary>
    [Collection("site")]
    public class CaptionsTests
    {
        private readonly SiteFixture site;

        public CaptionsTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void SalesScreens_CaptionEachBox_AndNameEachImageButton()
        {
            string cust = SalesChanceTests.NewCustomer();
            // Eight hex digits of a new GUID make the product code differ from run to run; "10" is
            // passed alongside the site address.
            string product = MarketAnalysis.ProductTests.NewProduct(site.BaseUrl, "CAP" + Guid.NewGuid().ToString("N").Substring(0, 8), "10");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl, "1033"))
            {
                SalesChanceTests.Create(client, cust, "Caption test", "10");
                OrderTests.NewOrder(client, cust, product);
                // The number is read from the txtOrderNumber box while the new order form is still
                // the current page. The pattern only matches when the value attribute comes before
                // the name attribute.
                string order = Regex.Match(client.Html, "value=\"([^\"]*)\"[^>]*name=\"txtOrderNumber\"").Groups[1].Value;
                OrderTests.Save(client, cust);
                foreach (string page in new[] { "MarketingManagement/Orders/ViewOrder.aspx?orderNumber=" + order, "MarketingManagement/Orders/OrderItem.aspx",
                    "MarketingManagement/Orders/CreateOrder.aspx", "MarketingManagement/Orders/AudiOrderList.aspx", "MarketingManagement/Orders/FindOrder.aspx",
                    "MarketingManagement/Orders/SearcheQuotation.aspx?custNO=" + cust, "MarketAnalysis/CustGroupList.aspx", "MarketAnalysis/Product/ProductCreate.aspx",
                    "MarketAnalysis/CustomerGroup/CreateCustomerGroup.aspx", "MarketAnalysis/CustomerGroup/LogicExpression.aspx?ActionMode=actAdd&CustType=0",
                    "MarketAnalysis/Reports/CustomerAnalysis.aspx", "SalesBehavior/OpportunityList.aspx", "SalesBehavior/ActivityInfo.aspx", "SalesBehavior/NewOrder.aspx?op=new",
                    "SalesBehavior/SalesGoal/AddSalesGoal.aspx", "SalesBehavior/Reports/SalesReport.aspx?type=order" })
                {
                    string html = client.Get(page);
                    // The page path is the failure message, so a failing run names the page that
                    // broke.
                    Assert.True(client.Status == System.Net.HttpStatusCode.OK, page);
                    Captions.Check(page, html);
                }
                // No tag may stand between the caption text and the input, so the caption must be
                // plain text directly before the box.
                Assert.Matches("Payment terms<input[^>]*name=\"txtPayTerm\"", client.Get("MarketingManagement/Orders/ViewOrder.aspx?orderNumber=" + order));
                Assert.Contains("alt=\"Find product\"", client.Get("MarketingManagement/Orders/OrderItem.aspx"));
            }
        }
    }
}
