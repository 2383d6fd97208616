using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.SalesBehavior;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketingManagement
{
    /// <summary>
    /// 072's orders: CreateOrder.aspx with its item dialog (OrderItem.aspx, whose product comes from 064's
    /// ProductSearch.aspx), the list SearchOrder.aspx and the view ViewOrder.aspx. The customer and its sales
    /// chance come as 030's tests enter them; the product is a row (its create form is 064's multipart form).
    /// </summary>
    [Collection("site")]
    public class OrderTests
    {
        private const string Create = "MarketingManagement/Orders/CreateOrder.aspx";
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public OrderTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Alert(string html)
        {
            return Regex.Match(html, "alert\\('([^']*)'\\)").Groups[1].Value;
        }

        private static string Value(string html, string name)
        {
            return Regex.Match(html, "value=\"([^\"]*)\"[^>]*name=\"" + name + "\"").Groups[1].Value;
        }

        /// <summary>The client back on a page it left (the dialogs are other pages of the same session).</summary>
        private static void Back(WebFormsClient client, string html, Uri location)
        {
            typeof(WebFormsClient).GetProperty("Html").SetValue(client, html);
            typeof(WebFormsClient).GetProperty("Location").SetValue(client, location);
        }

        /// <summary>A product row with the given code, name and price.</summary>
        private static void Product(string code, string name, decimal price)
        {
            db.ExecuteNonqueryWithParam("DELETE FROM PRODUCT WHERE PROD_PROD_CD = @c; INSERT INTO PRODUCT (PROD_PROD_CD, PROD_SHORT_DESC, PROD_CLASS_ID, PROD_UNIT_PRICE, PROD_UNIT_MEASURE, PROD_SPEC, PORD_SALES_STATUS) VALUES (@c, @n, 1, @p, N'个', N'标准', 0)",
                new SqlParameter("@c", code), new SqlParameter("@n", name), new SqlParameter("@p", price));
        }

        /// <summary>Opens the order form for the customer (as the customer pages do) and adds the products through the item dialog.</summary>
        internal static void NewOrder(WebFormsClient client, string custKey, params string[] products)
        {
            string form = client.Get(Create + "?SaleCustNo=" + custKey);
            Uri at = client.Location;
            foreach (string product in products)
            {
                client.Get("MarketAnalysis/Product/ProductSearch.aspx?SearchType=SearchSingle");
                client.Post(new Dictionary<string, string> { { "txtProdCD", product }, { "btnSearch", "查询" } });
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "gvProduct$ctl02$lbtnProdCD" } });
                client.Get("MarketingManagement/Orders/OrderItem.aspx");
                client.Post(new Dictionary<string, string> { { "imgbtnSearchProduct.x", "1" }, { "imgbtnSearchProduct.y", "1" } });
                decimal price = decimal.Parse(Value(client.Html, "txtProductPrice"));
                client.Post(new Dictionary<string, string> { { "txtProductQTY", "2" }, { "txtProductTotal", (price * 2).ToString() }, { "btnCreate", "Create" } });
            }
            Back(client, form, at);
            client.Post(new Dictionary<string, string> { { "ddlCustomer", custKey }, { "drpOrderStatus", "0" }, { "drpPayMode", "2" }, { "drpPayTerm", "1" }, { "btnCreate", "Create" } });
        }

        private static string Save(WebFormsClient client, string custKey)
        {
            return client.Post(new Dictionary<string, string> { { "ddlCustomer", custKey }, { "drpOrderStatus", "0" }, { "drpPayMode", "2" }, { "drpPayTerm", "1" }, { "btnSave", "Save" } });
        }

        [Fact]
        public void NewOrdersAreListedAndViewed()
        {
            Product("OT-P1", "OT-Printer", 100m);
            Product("OT-P2", "OT-Toner", 25m);
            string first = SalesChanceTests.NewCustomer(), second = SalesChanceTests.NewCustomer();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                SalesChanceTests.Create(client, first, "打印机采购", "5000");
                SalesChanceTests.Create(client, second, "碳粉采购", "100");

                NewOrder(client, first, "OT-P1", "OT-P2");
                Assert.Contains(">OT-Printer<", client.Html);
                Assert.Contains(">OT-Toner<", client.Html);
                string no = Value(client.Html, "txtOrderNumber");
                Assert.Equal(SalesChanceTests.Chances(first)[0], Value(client.Html, "txtSaleHap"));
                Assert.Contains("ShowConform('新建订单成功,编号：" + no + ",是否继续?')", Save(client, first));

                NewOrder(client, second, "OT-P2");
                string no2 = Value(client.Html, "txtOrderNumber");
                Assert.Contains("ShowConform('新建订单成功,编号：" + no2 + ",是否继续?')", Save(client, second));

                client.Get("MarketingManagement/Orders/SearchOrder.aspx");
                string list = client.Post(new Dictionary<string, string> { { "txtCustomerName", "客户" + first }, { "drpOrderStatus", "" }, { "btnSearch", "Search" } });
                Assert.Contains(">" + no + "<", list);
                Assert.DoesNotContain(">" + no2 + "<", list);
                // The order picker (FindOrder, as the contract search opens it for a customer) offers the same order.
                client.Get("MarketingManagement/Orders/FindOrder.aspx?SearchType=Search&CustName=" + Uri.EscapeDataString("客户" + first));
                Assert.Contains(">" + no + "<", client.Html);
                Assert.DoesNotContain(">" + no2 + "<", client.Html);
                Assert.Contains("window.close()", client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "gvOrder$ctl02$lbtnOrderNumber" } }));

                string view = client.Get("MarketingManagement/Orders/ViewOrder.aspx?orderNumber=" + no);
                Assert.Equal("客户" + first, Value(view, "txtCustomerName"));
                Assert.Equal("转账", Value(view, "txtPayMode"));
                Assert.Equal("预付", Value(view, "txtPayTerm"));
                Assert.Contains("250.00", view);
                Assert.Contains(">OT-Toner<", view);
            }
        }

        [Fact]
        public void AnOrderWithoutProductsOrWithAUsedChanceIsRefused()
        {
            Product("OT-P3", "OT-Paper", 5m);
            string cust = SalesChanceTests.NewCustomer();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                SalesChanceTests.Create(client, cust, "纸张采购", "50");
                client.Get(Create + "?SaleCustNo=" + cust);
                Assert.Equal("该订单没有产品！", Alert(Save(client, cust)));

                NewOrder(client, cust, "OT-P3");
                string form = client.Html;
                Uri at = client.Location;
                client.Get("MarketAnalysis/Product/ProductSearch.aspx?SearchType=SearchSingle");
                client.Post(new Dictionary<string, string> { { "txtProdCD", "OT-P3" }, { "btnSearch", "查询" } });
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "gvProduct$ctl02$lbtnProdCD" } });
                client.Get("MarketingManagement/Orders/OrderItem.aspx");
                Assert.Equal("已经存在该产品！", Alert(client.Post(new Dictionary<string, string> { { "imgbtnSearchProduct.x", "1" }, { "imgbtnSearchProduct.y", "1" } })));
                Back(client, form, at);
                Assert.Contains("ShowConform", Save(client, cust));
                // The chance now has an order: the form no longer offers it, and saving without it saves nothing.
                Assert.Equal("该客户的销售机会已经建有未完成的订单!", Alert(client.Get(Create + "?SaleCustNo=" + cust)));
            }
        }

        /// <summary>The order flow of the system settings (SYSSLB 4 check, 5 approval: Y/N), as 034's settings page keeps it.</summary>
        private static void Flow(string check, string approve)
        {
            db.ExecuteNonqueryWithParam("UPDATE SYSSLB SET SY_VALUE = @c WHERE SY_NO = 4; UPDATE SYSSLB SET SY_VALUE = @a WHERE SY_NO = 5",
                new SqlParameter("@c", check), new SqlParameter("@a", approve));
        }

        private static string Search(WebFormsClient client, string list, string custKey)
        {
            client.Get("MarketingManagement/Orders/" + list + ".aspx");
            return client.Post(new Dictionary<string, string> { { "txtCustomerName", "客户" + custKey }, { "btnSearch", "Search" } });
        }

        [Fact]
        public void AnOrderSubmittedIsCheckedThenApproved()
        {
            Product("OT-P4", "OT-Scanner", 300m);
            string cust = SalesChanceTests.NewCustomer();
            Flow("Y", "Y");
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    SalesChanceTests.Create(client, cust, "扫描仪采购", "600");
                    NewOrder(client, cust, "OT-P4");
                    string no = Value(client.Html, "txtOrderNumber");
                    Assert.Equal("请选择审核人！", Alert(client.Post(new Dictionary<string, string> { { "ddlCustomer", cust }, { "drpOrderStatus", "0" }, { "drpPayMode", "1" }, { "drpPayTerm", "1" }, { "btnSubmission", "Submission" } })));
                    // The checker as the employee dialog leaves him: the administrator (employee 1).
                    Assert.Contains("ShowConform('新建订单成功并且已经提交审核,编号：" + no + ",是否继续?')",
                        client.Post(new Dictionary<string, string> { { "ddlCustomer", cust }, { "drpOrderStatus", "0" }, { "drpPayMode", "1" }, { "drpPayTerm", "1" }, { "txtEmployeeId", "1" }, { "btnSubmission", "Submission" } }));

                    Assert.Contains(">" + no + "<", Search(client, "CheckOrderList", cust));
                    Assert.DoesNotContain(">" + no + "<", Search(client, "AudiOrderList", cust));
                    client.Get("MarketingManagement/Orders/CheckOrder.aspx?orderNumber=" + no);
                    Assert.Equal("请选择审批人！", Alert(client.Post(new Dictionary<string, string> { { "rbtnlCheckFlag", "1" }, { "btnSubmission", "Submission" } })));
                    Assert.Contains("ShowConform('订单审核成功并且已经提交审批编号：" + no + "')",
                        client.Post(new Dictionary<string, string> { { "rbtnlCheckFlag", "1" }, { "txtCheckContent", "价格合适" }, { "txtEmployeeId", "1" }, { "btnSubmission", "Submission" } }));

                    Assert.DoesNotContain(">" + no + "<", Search(client, "CheckOrderList", cust));
                    Assert.Contains(">" + no + "<", Search(client, "AudiOrderList", cust));
                    client.Get("MarketingManagement/Orders/AudiOrder.aspx?orderNumber=" + no);
                    Assert.Contains("ShowConform('订单审批成功,编号：" + no + "')",
                        client.Post(new Dictionary<string, string> { { "rbtnlAudiFlag", "6" }, { "txtAudiContent", "同意" }, { "btnSave", "Save" } }));
                    Assert.DoesNotContain(">" + no + "<", Search(client, "AudiOrderList", cust));

                    string view = client.Get("MarketingManagement/Orders/ViewOrder.aspx?orderNumber=" + no);
                    Assert.Contains("审核记录", view);
                    Assert.Equal("签核完成", Value(view, "txtOrderStatus"));
                    Assert.Contains("价格合适", view);
                    Assert.Contains("审批记录", view);
                }
            }
            finally
            {
                Flow("N", "N");
            }
        }

        [Fact]
        public void ADraftOrderIsEditedThenDeleted()
        {
            Product("OT-P5", "OT-Desk", 80m);
            Product("OT-P6", "OT-Chair", 20m);
            string cust = SalesChanceTests.NewCustomer();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                SalesChanceTests.Create(client, cust, "办公家具", "200");
                NewOrder(client, cust, "OT-P5", "OT-P6");
                string no = Value(client.Html, "txtOrderNumber");
                Save(client, cust);

                // Edit: the first item goes, the payment becomes cash.
                client.Get("MarketingManagement/Orders/EditOrder.aspx?orderNumber=" + no);
                Assert.Contains(">OT-Desk<", client.Html);
                client.Post(new Dictionary<string, string> { { "ddlCustomer", cust }, { "drpPayMode", "2" }, { "drpPayTerm", "1" }, { "gvOrderItem$ctl02$chkSingleSelect", "on" }, { "btnDelete", "Delete" } });
                Assert.DoesNotContain(">OT-Desk<", client.Html);
                Assert.Contains("ShowConform('修改订单成功,编号：" + no + "')",
                    client.Post(new Dictionary<string, string> { { "ddlCustomer", cust }, { "drpPayMode", "1" }, { "drpPayTerm", "1" }, { "btnSave", "Save" } }));
                string view = client.Get("MarketingManagement/Orders/ViewOrder.aspx?orderNumber=" + no);
                Assert.Equal("现金", Value(view, "txtPayMode"));
                Assert.DoesNotContain(">OT-Desk<", view);
                Assert.Contains(">OT-Chair<", view);

                // The list deletes the checked draft.
                string list = Search(client, "SearchOrder", cust);
                Assert.Contains(">" + no + "<", list);
                list = client.Post(new Dictionary<string, string> { { "gvOrder$ctl02$chkSingleSelect", "on" }, { "drpOrderStatus", "" }, { "btnDelete", "Delete" } });
                Assert.Equal(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("COMMON_MESSAGE_DELETE"), Alert(list));
                Assert.DoesNotContain(">" + no + "<", Search(client, "SearchOrder", cust));
            }
        }

        [Fact]
        public void AQuotationPickedFillsTheOrder()
        {
            string cust = SalesChanceTests.NewCustomer(), quot = "OT-Q" + cust.Substring(2, 8);
            // No screen of the build enters quotations: the quotation is rows.
            db.ExecuteNonqueryWithParam(@"INSERT INTO QUOTMAST (QUOT_NO, QUOT_CUST_KEY, QUOT_CUST_NAME, QUOT_CREATE_BY, QUOT_CREATE_DT) VALUES (@q, @c, @n, N'1', GETDATE());
 INSERT INTO QUOTITEM (QUIT_NO, QUIT_SEQ, QUIT_SKNO, QUIT_SKNAME, QUIT_SPEC, QUIT_UNIT, QUIT_PRICE, QUIT_QTY, QUIT_DIS) VALUES (@q, 1, N'OT-Q1', N'OT-Projector', N'标准', N'台', 400, 2, 1), (@q, 2, N'OT-Q2', N'OT-Screen', N'标准', N'块', 100, 1, 1)",
                new SqlParameter("@q", quot), new SqlParameter("@c", cust), new SqlParameter("@n", "客户" + cust));
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                SalesChanceTests.Create(client, cust, "投影仪采购", "900");
                string form = client.Get(Create + "?SaleCustNo=" + cust);
                Uri at = client.Location;
                client.Get("MarketingManagement/Orders/SearcheQuotation.aspx?custNO=" + cust);
                Assert.Contains(">" + quot + "<", client.Html);
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "gvQuotation$ctl02$lbtnQuot" } });
                Back(client, form, at);
                client.Post(new Dictionary<string, string> { { "ddlCustomer", cust }, { "drpOrderStatus", "0" }, { "drpPayMode", "1" }, { "drpPayTerm", "1" }, { "ibtnSearchQuot.x", "1" }, { "ibtnSearchQuot.y", "1" } });
                Assert.Equal(quot, Value(client.Html, "txtQuoteNumber"));
                Assert.Contains(">OT-Projector<", client.Html);
                Assert.Contains(">OT-Screen<", client.Html);
                string no = Value(client.Html, "txtOrderNumber");
                Assert.Contains("ShowConform('新建订单成功,编号：" + no, Save(client, cust));
                string view = client.Get("MarketingManagement/Orders/ViewOrder.aspx?orderNumber=" + no);
                Assert.Equal(quot, Value(view, "txtQuoteNumber"));
                Assert.Equal("900.00", Regex.Match(view, "id=\"lblTotalMoney\">([^<]*)<").Groups[1].Value);
            }
        }
    }
}
