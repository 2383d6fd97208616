/*
 * Exercises a quotation's product list and its add dialog within one logged-in session. Add opens
 * the dialog, posts a product and then puts the list page back as the client's current page. The
 * next Post therefore goes to the list, which takes the saved product in when its add button is
 * posted. Products come from ProductTests.NewProduct, whose returned number is what the dialog and
 * the lookup expect. The tests cover the dialog's alerts, the list's rows and its total in figures
 * and words, editing, deletion on a later page, and the lookup callback.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketingManagement
{
    /// <summary>
    /// A quotation's products (QuotationPorducts, in CommonPage) with the add dialog
    /// (AddQuotationPorducts) and its product lookup. The products are entered on ProductCreate.
    /// </summary>
    [Collection("site")]
    public class QuotationProductsTests
    {
        private const string List = "CommonPage.aspx?Val=MarketingManagement/Usercontrols/QuotationPorducts.ascx";
        private const string Dialog = "CommonPage.aspx?Val=MarketingManagement/Usercontrols/AddQuotationPorducts.ascx";
        private readonly SiteFixture site;

        public QuotationProductsTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Alert(string html)
        {
            // Reads the message of the first alert('...') call, or an empty string when the page
            // has none.
            return Regex.Match(html, "alert\\('([^']*)'\\)").Groups[1].Value;
        }

        /// <summary>Saves a product in the dialog, opened in the list's session; the client then stands on
        /// the list page again, as the closed dialog leaves the browser.</summary>
        private static string Add(WebFormsClient client, string no, string name, string unit, string qty, string price)
        {
            // Keeps the list's markup and address, which the dialog's pages would otherwise
            // replace in the client.
            string listHtml = client.Html;
            Uri listUri = client.Location;
            // The dialog is fetched with the list's cookies, so what it saves is what the list
            // later takes in.
            client.Get(Dialog);
            // Pay mode 2 and pay term 1 are the options every added row shows. The unit drop-down
            // is posted empty, so the unit comes from the text box, and an empty one draws the
            // unit alert.
            string html = client.Post(new Dictionary<string, string> { { "ctl02$txt_QUIT_SKNO", no }, { "ctl02$txt_QUIT_SKNAME", name }, { "ctl02$txt_QUIT_UNIT", unit },
                { "ctl02$txt_QUIT_QTY", qty }, { "ctl02$txt_QUIT_PRICE", price }, { "ctl02$ddl_QUIT_PAYMODE", "2" }, { "ctl02$ddl_QUIT_PAYTERM", "1" },
                { "ctl02$ddl_QUIT_UNIT", "" }, { "ctl02$btn_Save", "保存" } });
            // Html and Location are written through reflection, so the next Post is built from the
            // list's form and sent to the list's address.
            typeof(WebFormsClient).GetProperty("Html").SetValue(client, listHtml);
            typeof(WebFormsClient).GetProperty("Location").SetValue(client, listUri);
            // Returns the dialog's response, which holds either an alert or the closing script.
            return html;
        }

        [Fact]
        public void ProductsAddedInTheDialog_AreListedWithTheirTotal_AndDeleted()
        {
            // Products are removed by short description, clearing those from earlier runs before
            // new numbers are made.
            SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM PRODUCT WHERE PROD_SHORT_DESC IN (N'QP-Lamp', N'QP-Desk')");
            // NewProduct returns the number the product was saved under; the optional last
            // argument sets the desk's unit.
            string lamp = MarketAnalysis.ProductTests.NewProduct(site.BaseUrl, "QP-Lamp", "12.5"), desk = MarketAnalysis.ProductTests.NewProduct(site.BaseUrl, "QP-Desk", "80", "箱");
            using (WebFormsClient list = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                list.Get(List);
                Assert.Contains("AddQuotationPorducts.ascx", list.Html);   // the add button opens the dialog

                // The dialog's checks.
                Assert.Equal("产品:[QP-9]QP-Lamp 不存在.", Alert(Add(list, "QP-9", "QP-Lamp", "个", "1", "1")));
                Assert.Equal("请选择产品单位.", Alert(Add(list, lamp, "QP-Lamp", "", "1", "1")));
                // A quantity that is not a number fails once the product and unit pass.
                Assert.Equal("输入产品数量错误.", Alert(Add(list, lamp, "QP-Lamp", "个", "x", "1")));

                // Two products, each added in the dialog and taken into the list by its add button.
                Assert.Contains("window.parent.close()", Add(list, lamp, "QP-Lamp", "个", "4", "12.50"));
                list.Post(new Dictionary<string, string> { { "ctl02$btn_Add", "增加" } });
                Assert.Contains("window.parent.close()", Add(list, desk, "QP-Desk", "箱", "2", "80"));
                list.Post(new Dictionary<string, string> { { "ctl02$btn_Add", "增加" } });
                // Row totals are quantity × price, so 4 × 12.50 = 50.00 and 2 × 80 = 160.00; pay
                // mode and term show the options 2 and 1 that Add posts.
                Assert.Contains("<td>" + lamp + "</td><td>QP-Lamp</td><td>个</td><td>4</td><td>12.50</td><td>转账</td><td>预付</td><td>50.00</td>", list.Html);
                Assert.Contains("<td>" + desk + "</td><td>QP-Desk</td><td>箱</td><td>2</td><td>80.00</td><td>转账</td><td>预付</td><td>160.00</td>", list.Html);
                // The read-only total is 50 + 160 = 210.00, and the span holds that amount in
                // words.
                Assert.Contains("value=\"210.00\" readonly=\"ReadOnly\" name=\"ctl02$txt_Total\"", list.Html);
                Assert.Contains(">贰佰壹拾元整</span>", list.Html);

                // Change the desk's quantity in the edit form under the list.
                list.Post(new Dictionary<string, string> { { "ctl02$gv_Producets$ctl03$ibtnEdit.x", "1" }, { "ctl02$gv_Producets$ctl03$ibtnEdit.y", "1" } });
                // ctl03 is the second row, the desk, and the form under the list is filled with
                // its quantity 2.
                Assert.Contains("value=\"2\" name=\"ctl02$AddQuotationPorducts1$txt_QUIT_QTY\"", list.Html);
                // Quantity 3 gives 3 × 80 = 240.00, and the words change to match 50 + 240 = 290.
                list.Post(new Dictionary<string, string> { { "ctl02$AddQuotationPorducts1$txt_QUIT_SKNO", desk }, { "ctl02$AddQuotationPorducts1$txt_QUIT_QTY", "3" },
                    { "ctl02$AddQuotationPorducts1$ddl_QUIT_PAYMODE", "2" }, { "ctl02$AddQuotationPorducts1$ddl_QUIT_PAYTERM", "1" }, { "ctl02$AddQuotationPorducts1$ddl_QUIT_UNIT", "" },
                    { "ctl02$AddQuotationPorducts1$btn_Save", "保存" } });
                Assert.Contains("<td>" + desk + "</td><td>QP-Desk</td><td>箱</td><td>3</td><td>80.00</td><td>转账</td><td>预付</td><td>240.00</td>", list.Html);
                Assert.Contains(">贰佰玖拾元整</span>", list.Html);

                // Delete the first.
                list.Post(new Dictionary<string, string> { { "ctl02$gv_Producets$ctl02$chkSelect", "on" }, { "ctl02$btn_Del", "删除" } });
                // With the lamp deleted, only the desk's 240.00 is left in the total.
                Assert.DoesNotContain("<td>" + lamp + "</td>", list.Html);
                Assert.Contains("value=\"240.00\" readonly=\"ReadOnly\" name=\"ctl02$txt_Total\"", list.Html);
                Assert.Contains(">贰佰肆拾元整</span>", list.Html);
            }
        }

        [Fact]
        public void AProductTickedOnTheSecondPage_IsTheOneDeleted()
        {
            SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM PRODUCT WHERE PROD_SHORT_DESC = N'QP-Pen'");
            string pen = MarketAnalysis.ProductTests.NewProduct(site.BaseUrl, "QP-Pen", "1");
            using (WebFormsClient list = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                list.Get(List);
                // Eleven rows of quantities 1 to 11: ten on the first page, the eleventh on the second.
                for (int qty = 1; qty <= 11; qty++)
                {
                    // Each pass adds a row of quantity qty at price 1, so the rows' totals are 1
                    // to 11.
                    Assert.Contains("window.parent.close()", Add(list, pen, "QP-Pen", "个", qty.ToString(), "1"));
                    list.Post(new Dictionary<string, string> { { "ctl02$btn_Add", "增加" } });
                }
                // 1 + 2 + … + 11 = 66.
                Assert.Contains("value=\"66.00\" readonly=\"ReadOnly\" name=\"ctl02$txt_Total\"", list.Html);
                // The pager is driven by an event postback whose argument is the page number, 2
                // here.
                list.Post(new Dictionary<string, string> { { "__EVENTTARGET", "ctl02$pagerNav" }, { "__EVENTARGUMENT", "2" } });
                // The first cell is the row's sequence number, so the eleventh row stands alone on
                // page 2.
                Assert.Contains("<td>11</td><td>" + pen + "</td><td>QP-Pen</td><td>个</td><td>11</td>", list.Html);
                // ctl02 is the first row of the page shown, so the tick deletes the eleventh
                // product: 66 − 11 = 55.
                list.Post(new Dictionary<string, string> { { "ctl02$gv_Producets$ctl02$chkSelect", "on" }, { "ctl02$btn_Del", "删除" } });
                Assert.Contains("value=\"55.00\" readonly=\"ReadOnly\" name=\"ctl02$txt_Total\"", list.Html);
            }
        }

        [Fact]
        public void TheProductLookup_AnswersWithTheProductOrNothing()
        {
            SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM PRODUCT WHERE PROD_SHORT_DESC = N'QP-Chair'");
            string chair = MarketAnalysis.ProductTests.NewProduct(site.BaseUrl, "QP-Chair", "20");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(Dialog);
                // The lookup script that the product number's blur calls finds its boxes through the control's $.
                Assert.Contains("onblur=\"GetProductData();\"", client.Html);
                Assert.Contains("function $(id) { return document.getElementById(id); }", client.Html);
                Dictionary<string, string> call = new Dictionary<string, string> { { "Ajax_CallBackType", "MarketingManagement_AddQuotationPorducts" },
                    { "Ajax_CallBackMethod", "GetProductData" }, { "Ajax_CallBackArgument0", " " + chair + " " } };
                // The answer is JSON whose value is a script building an array of number, name,
                // price with two decimals, and unit.
                Assert.Equal("{\"value\":\"new Array('" + chair + "','QP-Chair','20.00','个');\",\"error\":null}", client.Post(call));
                client.Get(Dialog);
                call["Ajax_CallBackArgument0"] = "QP-none";
                // An unknown number answers with an empty value and no error.
                Assert.Equal("{\"value\":\"\",\"error\":null}", client.Post(call));
            }
        }
    }
}
