/*
 * Takes orders through their screens with WebFormsClient: created from a customer's sales chance,
 * filled through the product search and the item dialog, then saved, listed, viewed, edited,
 * deleted, completed, checked and approved. NewOrder and Save are also used by other test classes.
 * Back puts the client on a page it saved earlier, so that after visiting dialog pages the next
 * Post acts on the order form again within the same session. Products come from Product, and
 * customers and chances from SalesChanceTests. Tests that need the check and approval steps switch
 * them on with Flow and switch them off in a finally block, because the setting lives in one
 * shared table row.
 */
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
    /// The orders: CreateOrder.aspx with its item dialog (OrderItem.aspx, whose product comes from
    /// ProductSearch.aspx), the list SearchOrder.aspx and the view ViewOrder.aspx. The customer and its sales
    /// chance come as SalesChanceTests enters them; the products are entered on ProductCreate.
    /// </summary>
    [Collection("site")]
    public class OrderTests
    {
        /// <summary>
        /// The order form's path; callers append ?SaleCustNo= to open it for a customer.
        /// </summary>
        private const string Create = "MarketingManagement/Orders/CreateOrder.aspx";
        /// <summary>
        /// Shared database helper, used for the product cleanup, the flow settings and the
        /// quotation rows.
        /// </summary>
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public OrderTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Returns the text inside the first alert('...') call on the page, or an empty string when
        /// the page has none.
        /// </summary>
        private static string Alert(string html)
        {
            return Regex.Match(html, "alert\\('([^']*)'\\)").Groups[1].Value;
        }

        /// <summary>
        /// Returns the value attribute of the input with this name. The pattern needs value to come
        /// before name inside the tag, and it returns an empty string when nothing matches.
        /// </summary>
        private static string Value(string html, string name)
        {
            return Regex.Match(html, "value=\"([^\"]*)\"[^>]*name=\"" + name + "\"").Groups[1].Value;
        }

        /// <summary>The client back on a page it left (the dialogs are other pages of the same session).</summary>
        private static void Back(WebFormsClient client, string html, Uri location)
        {
            // Html and Location are set through reflection, so their setters need not be public.
            // After this, the client's current page is the one saved earlier.
            typeof(WebFormsClient).GetProperty("Html").SetValue(client, html);
            typeof(WebFormsClient).GetProperty("Location").SetValue(client, location);
        }

        /// <summary>A product with the given name and price entered on ProductCreate (one of an earlier run removed first); its number.</summary>
        private string Product(string name, string price)
        {
            // Removes any product with this short description before entering it again, then
            // returns the number that NewProduct gives back.
            db.ExecuteNonqueryWithParam("DELETE FROM PRODUCT WHERE PROD_SHORT_DESC = @n", new SqlParameter("@n", name));
            return MarketAnalysis.ProductTests.NewProduct(site.BaseUrl, name, price);
        }

        /// <summary>Opens the order form for the customer (as the customer pages do) and adds the products through the item dialog.</summary>
        internal static void NewOrder(WebFormsClient client, string custKey, params string[] products)
        {
            // The form's HTML and address are kept so that Back can return to the form once the
            // dialog pages are done.
            string form = client.Get(Create + "?SaleCustNo=" + custKey);
            Uri at = client.Location;
            foreach (string product in products)
            {
                // For each product, the search finds it by number and the first grid row (ctl02)
                // is picked, and the item dialog then loads it through its image button.
                client.Get("MarketAnalysis/Product/ProductSearch.aspx?SearchType=SearchSingle");
                client.Post(new Dictionary<string, string> { { "txtProdCD", product }, { "btnSearch", "查询" } });
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "gvProduct$ctl02$lbtnProdCD" } });
                client.Get("MarketingManagement/Orders/OrderItem.aspx");
                client.Post(new Dictionary<string, string> { { "imgbtnSearchProduct.x", "1" }, { "imgbtnSearchProduct.y", "1" } });
                decimal price = decimal.Parse(Value(client.Html, "txtProductPrice"));
                // Quantity 2, with a total of twice the price the dialog shows: a price of 100
                // gives 200.
                client.Post(new Dictionary<string, string> { { "txtProductQTY", "2" }, { "txtProductTotal", (price * 2).ToString() }, { "btnCreate", "Create" } });
            }
            // Back on the order form, btnCreate posts customer, status 0, pay mode 2 and term 1.
            // The page then shows the order number and the items, and the saving is left to Save
            // or a submission.
            Back(client, form, at);
            client.Post(new Dictionary<string, string> { { "ddlCustomer", custKey }, { "drpOrderStatus", "0" }, { "drpPayMode", "2" }, { "drpPayTerm", "1" }, { "btnCreate", "Create" } });
        }

        /// <summary>
        /// Posts the same fields with btnSave and returns the response HTML, which carries the
        /// ShowConform or alert message.
        /// </summary>
        internal static string Save(WebFormsClient client, string custKey)
        {
            return client.Post(new Dictionary<string, string> { { "ddlCustomer", custKey }, { "drpOrderStatus", "0" }, { "drpPayMode", "2" }, { "drpPayTerm", "1" }, { "btnSave", "Save" } });
        }

        [Fact]
        public void NewOrdersAreListedAndViewed()
        {
            // Prices of 100 and 25; the first order takes 2 of each.
            string p1 = Product("OT-Printer", "100");
            string p2 = Product("OT-Toner", "25");
            // Two customers, so the name search below can show that it separates their orders.
            string first = SalesChanceTests.NewCustomer(), second = SalesChanceTests.NewCustomer();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                SalesChanceTests.Create(client, first, "打印机采购", "5000");
                SalesChanceTests.Create(client, second, "碳粉采购", "100");

                NewOrder(client, first, p1, p2);
                Assert.Contains(">OT-Printer<", client.Html);
                Assert.Contains(">OT-Toner<", client.Html);
                string no = Value(client.Html, "txtOrderNumber");
                // The form fills in the sales chance with the customer's first chance.
                Assert.Equal(SalesChanceTests.Chances(first)[0], Value(client.Html, "txtSaleHap"));
                Assert.Contains("ShowConform('新建订单成功,编号：" + no + ",是否继续?')", Save(client, first));

                NewOrder(client, second, p2);
                string no2 = Value(client.Html, "txtOrderNumber");
                Assert.Contains("ShowConform('新建订单成功,编号：" + no2 + ",是否继续?')", Save(client, second));

                client.Get("MarketingManagement/Orders/SearchOrder.aspx");
                // Customers from SalesChanceTests.NewCustomer are searched by the name 客户 followed
                // by their key; an empty drpOrderStatus searches all statuses.
                string list = client.Post(new Dictionary<string, string> { { "txtCustomerName", "客户" + first }, { "drpOrderStatus", "" }, { "btnSearch", "Search" } });
                Assert.Contains(">" + no + "<", list);
                Assert.DoesNotContain(">" + no2 + "<", list);
                // The order picker (FindOrder, as the contract search opens it for a customer) offers the same order.
                client.Get("MarketingManagement/Orders/FindOrder.aspx?SearchType=Search&CustName=" + Uri.EscapeDataString("客户" + first));
                Assert.Contains(">" + no + "<", client.Html);
                Assert.DoesNotContain(">" + no2 + "<", client.Html);
                // Picking the first order in the picker answers with a script that closes the
                // window.
                Assert.Contains("window.close()", client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "gvOrder$ctl02$lbtnOrderNumber" } }));

                string view = client.Get("MarketingManagement/Orders/ViewOrder.aspx?orderNumber=" + no);
                Assert.Equal("客户" + first, Value(view, "txtCustomerName"));
                // Pay mode 2 is shown as 转账 and term 1 as 预付.
                Assert.Equal("转账", Value(view, "txtPayMode"));
                Assert.Equal("预付", Value(view, "txtPayTerm"));
                // The first order's total: 2 × 100 + 2 × 25 = 250.00.
                Assert.Contains("250.00", view);
                Assert.Contains(">OT-Toner<", view);
            }
        }

        [Fact]
        public void AnOrderWithoutProductsOrWithAUsedChanceIsRefused()
        {
            string p3 = Product("OT-Paper", "5");
            string cust = SalesChanceTests.NewCustomer();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                SalesChanceTests.Create(client, cust, "纸张采购", "50");
                client.Get(Create + "?SaleCustNo=" + cust);
                // Saving a form that has no items is refused with an alert.
                Assert.Equal("该订单没有产品！", Alert(Save(client, cust)));

                // The form now holds one OT-Paper item; the same product is then picked again
                // through the search.
                NewOrder(client, cust, p3);
                string form = client.Html;
                Uri at = client.Location;
                client.Get("MarketAnalysis/Product/ProductSearch.aspx?SearchType=SearchSingle");
                client.Post(new Dictionary<string, string> { { "txtProdCD", p3 }, { "btnSearch", "查询" } });
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "gvProduct$ctl02$lbtnProdCD" } });
                client.Get("MarketingManagement/Orders/OrderItem.aspx");
                // Loading a product that is already on the form gives the duplicate alert instead
                // of filling the dialog.
                Assert.Equal("已经存在该产品！", Alert(client.Post(new Dictionary<string, string> { { "imgbtnSearchProduct.x", "1" }, { "imgbtnSearchProduct.y", "1" } })));
                // Back on the form that still holds the single item, the save goes through.
                Back(client, form, at);
                Assert.Contains("ShowConform", Save(client, cust));
                // The chance now has an order: the form no longer offers it, and saving without it saves nothing.
                Assert.Equal("该客户的销售机会已经建有未完成的订单!", Alert(client.Get(Create + "?SaleCustNo=" + cust)));
            }
        }

        /// <summary>The order flow of the system settings (SYSSLB 4 check, 5 approval: Y/N), as SysBaseSetting keeps it.</summary>
        private static void Flow(string check, string approve)
        {
            // SY_NO 4 turns the check on or off and SY_NO 5 the approval, each Y or N. With Y and
            // Y, a submitted order goes through the check and then the approval.
            db.ExecuteNonqueryWithParam("UPDATE SYSSLB SET SY_VALUE = @c WHERE SY_NO = 4; UPDATE SYSSLB SET SY_VALUE = @a WHERE SY_NO = 5",
                new SqlParameter("@c", check), new SqlParameter("@a", approve));
        }

        /// <summary>
        /// Opens a list page by name (SearchOrder, CheckOrderList or AudiOrderList), searches by
        /// the customer's name and returns the result HTML.
        /// </summary>
        private static string Search(WebFormsClient client, string list, string custKey)
        {
            client.Get("MarketingManagement/Orders/" + list + ".aspx");
            return client.Post(new Dictionary<string, string> { { "txtCustomerName", "客户" + custKey }, { "btnSearch", "Search" } });
        }

        [Fact]
        public void AnOrderSubmittedIsCheckedThenApproved()
        {
            string p4 = Product("OT-Scanner", "300");
            string cust = SalesChanceTests.NewCustomer();
            // The flow setting is shared, so the finally block sets it back to N and N even when
            // an assertion fails.
            Flow("Y", "Y");
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    SalesChanceTests.Create(client, cust, "扫描仪采购", "600");
                    NewOrder(client, cust, p4);
                    string no = Value(client.Html, "txtOrderNumber");
                    // Submitting without txtEmployeeId, the checker, is refused.
                    Assert.Equal("请选择审核人！", Alert(client.Post(new Dictionary<string, string> { { "ddlCustomer", cust }, { "drpOrderStatus", "0" }, { "drpPayMode", "1" }, { "drpPayTerm", "1" }, { "btnSubmission", "Submission" } })));
                    // The checker as the employee dialog leaves him: the administrator (employee 1).
                    Assert.Contains("ShowConform('新建订单成功并且已经提交审核,编号：" + no + ",是否继续?')",
                        client.Post(new Dictionary<string, string> { { "ddlCustomer", cust }, { "drpOrderStatus", "0" }, { "drpPayMode", "1" }, { "drpPayTerm", "1" }, { "txtEmployeeId", "1" }, { "btnSubmission", "Submission" } }));

                    // Once submitted, the order waits on the check list and not yet on the
                    // approval list.
                    Assert.Contains(">" + no + "<", Search(client, "CheckOrderList", cust));
                    Assert.DoesNotContain(">" + no + "<", Search(client, "AudiOrderList", cust));
                    client.Get("MarketingManagement/Orders/CheckOrder.aspx?orderNumber=" + no);
                    // Passing the check (flag 1) without naming an approver is refused.
                    Assert.Equal("请选择审批人！", Alert(client.Post(new Dictionary<string, string> { { "rbtnlCheckFlag", "1" }, { "btnSubmission", "Submission" } })));
                    Assert.Contains("ShowConform('订单审核成功并且已经提交审批编号：" + no + "')",
                        client.Post(new Dictionary<string, string> { { "rbtnlCheckFlag", "1" }, { "txtCheckContent", "价格合适" }, { "txtEmployeeId", "1" }, { "btnSubmission", "Submission" } }));

                    // After the check the order moves from the check list to the approval list.
                    Assert.DoesNotContain(">" + no + "<", Search(client, "CheckOrderList", cust));
                    Assert.Contains(">" + no + "<", Search(client, "AudiOrderList", cust));
                    client.Get("MarketingManagement/Orders/AudiOrder.aspx?orderNumber=" + no);
                    // Approval flag 6 approves; the order then leaves the approval list and its
                    // view shows 签核完成.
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
        public void TwoOrdersCheckedSideBySideEachGetTheirOwnCheck()
        {
            string p7 = Product("OT-Monitor", "150");
            string first = SalesChanceTests.NewCustomer(), second = SalesChanceTests.NewCustomer();
            // Check and approval are switched on so that each submission lands on the check list;
            // the finally block switches them off again.
            Flow("Y", "Y");
            try
            {
                // Two clients log in separately, so each keeps its own session and page state.
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                using (WebFormsClient other = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    string[] nos = new string[2];
                    string[] custs = { first, second };
                    for (int i = 0; i < 2; i++)
                    {
                        SalesChanceTests.Create(client, custs[i], "显示器采购", "300");
                        NewOrder(client, custs[i], p7);
                        nos[i] = Value(client.Html, "txtOrderNumber");
                        Assert.Contains("ShowConform('新建订单成功并且已经提交审核,编号：" + nos[i] + ",是否继续?')",
                            client.Post(new Dictionary<string, string> { { "ddlCustomer", custs[i] }, { "drpOrderStatus", "0" }, { "drpPayMode", "1" }, { "drpPayTerm", "1" }, { "txtEmployeeId", "1" }, { "btnSubmission", "Submission" } }));
                    }
                    // The first order is opened for its check, then someone else opens the second one.
                    client.Get("MarketingManagement/Orders/CheckOrder.aspx?orderNumber=" + nos[0]);
                    // The second session opens another order's check page after the first session
                    // has opened its own page and before it posts.
                    other.Get("MarketingManagement/Orders/CheckOrder.aspx?orderNumber=" + nos[1]);
                    Assert.Contains("ShowConform('订单审核成功并且已经提交审批编号：" + nos[0] + "')",
                        client.Post(new Dictionary<string, string> { { "rbtnlCheckFlag", "1" }, { "txtCheckContent", "价格合适" }, { "txtEmployeeId", "1" }, { "btnSubmission", "Submission" } }));
                    // Only the first order leaves the check list; the second, opened in the other
                    // session, is still waiting there.
                    Assert.DoesNotContain(">" + nos[0] + "<", Search(client, "CheckOrderList", first));
                    Assert.Contains(">" + nos[1] + "<", Search(client, "CheckOrderList", second));
                }
            }
            finally
            {
                Flow("N", "N");
            }
        }

        [Fact]
        public void ACompletedOrderShowsItsState()
        {
            string lamp = Product("OT-Lamp", "30");
            // A unique name, so the list search below finds only this customer's order.
            string name = "完" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // a customer of the administrator's, who may complete its order
                string cust = Lorrolio.CRMS.Tests.CustomerResource.CreateCustomerTests.NewCustomer(client, name, "0755-7");
                SalesChanceTests.Create(client, cust, "灯具采购", "60", "1");
                NewOrder(client, cust, lamp);
                string no = Value(client.Html, "txtOrderNumber");
                // The order is only saved, not submitted, before it is completed from its view.
                Save(client, cust);
                client.Get("MarketingManagement/Orders/ViewOrder.aspx?orderNumber=" + no);
                Assert.Contains("ShowConform('订单已完成！')", client.Post(new Dictionary<string, string> { { "btnComplete", "Complete" } }));
                // After completion the view shows the status 完成单据.
                Assert.Equal("完成单据", Value(client.Get("MarketingManagement/Orders/ViewOrder.aspx?orderNumber=" + no), "txtOrderStatus"));
                client.Get("MarketingManagement/Orders/SearchOrder.aspx");
                // The tempered part (?:(?!</tr>).)* keeps the match within the order's own table
                // row. Without Singleline the dot also stops at line breaks.
                Assert.Matches(">" + no + "<(?:(?!</tr>).)*>完成单据<", client.Post(new Dictionary<string, string> { { "txtCustomerName", name }, { "btnSearch", "Search" } }));
            }
        }

        [Fact]
        public void ADraftOrderIsEditedThenDeleted()
        {
            string p5 = Product("OT-Desk", "80");
            string p6 = Product("OT-Chair", "20");
            string cust = SalesChanceTests.NewCustomer();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                SalesChanceTests.Create(client, cust, "办公家具", "200");
                // Prices of 80 and 20; the desk is added first, so it is the first item row.
                NewOrder(client, cust, p5, p6);
                string no = Value(client.Html, "txtOrderNumber");
                Save(client, cust);

                // Edit: the first item goes, the payment becomes cash.
                client.Get("MarketingManagement/Orders/EditOrder.aspx?orderNumber=" + no);
                Assert.Contains(">OT-Desk<", client.Html);
                // gvOrderItem$ctl02 is the first item, OT-Desk; deleting it changes only the form,
                // and the Save below stores the change.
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
                // Checks the first listed order, the draft found above, and deletes it; the alert
                // must equal the shared resource text COMMON_MESSAGE_DELETE.
                list = client.Post(new Dictionary<string, string> { { "gvOrder$ctl02$chkSingleSelect", "on" }, { "drpOrderStatus", "" }, { "btnDelete", "Delete" } });
                Assert.Equal(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("COMMON_MESSAGE_DELETE"), Alert(list));
                Assert.DoesNotContain(">" + no + "<", Search(client, "SearchOrder", cust));
            }
        }

        [Fact]
        public void AnEditSavedAfterTheOrderWasCompletedChangesNothing()
        {
            // Prices of 10 and 4; with 2 of each the total is 2 × 10 + 2 × 4 = 28.
            string p8 = Product("OT-Cable", "10");
            string p9 = Product("OT-Plug", "4");
            string name = "锁" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = Lorrolio.CRMS.Tests.CustomerResource.CreateCustomerTests.NewCustomer(client, name, "0755-8");
                SalesChanceTests.Create(client, cust, "线缆采购", "30", "1");
                NewOrder(client, cust, p8, p9);
                string no = Value(client.Html, "txtOrderNumber");
                Save(client, cust);

                // The edit page is open when the order is completed from its view.
                string form = client.Get("MarketingManagement/Orders/EditOrder.aspx?orderNumber=" + no);
                Uri at = client.Location;
                client.Get("MarketingManagement/Orders/ViewOrder.aspx?orderNumber=" + no);
                Assert.Contains("ShowConform('订单已完成！')", client.Post(new Dictionary<string, string> { { "btnComplete", "Complete" } }));
                // Back on the edit page loaded before the order was completed, the first item is
                // deleted and the change saved.
                Back(client, form, at);
                client.Post(new Dictionary<string, string> { { "ddlCustomer", cust }, { "drpPayMode", "2" }, { "drpPayTerm", "1" }, { "gvOrderItem$ctl02$chkSingleSelect", "on" }, { "btnDelete", "Delete" } });
                // The save after completion is refused.
                Assert.Equal("修改订单失败！", Alert(client.Post(new Dictionary<string, string> { { "ddlCustomer", cust }, { "drpPayMode", "2" }, { "drpPayTerm", "1" }, { "btnSave", "Save" } })));
                string view = client.Get("MarketingManagement/Orders/ViewOrder.aspx?orderNumber=" + no);
                Assert.Contains(">OT-Cable<", view);
                // Both items are still there, so the total stays 28.00.
                Assert.Equal("28.00", Regex.Match(view, "id=\"lblTotalMoney\">([^<]*)<").Groups[1].Value);
            }
        }

        [Fact]
        public void AQuotationPickedFillsTheOrder()
        {
            string cust = SalesChanceTests.NewCustomer(), quot = "OT-Q" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // No screen of the build enters quotations: the quotation is rows.
            db.ExecuteNonqueryWithParam(@"INSERT INTO QUOTMAST (QUOT_NO, QUOT_CUST_KEY, QUOT_CUST_NAME, QUOT_CREATE_BY, QUOT_CREATE_DT) VALUES (@q, @c, @n, N'1', GETDATE());
 INSERT INTO QUOTITEM (QUIT_NO, QUIT_SEQ, QUIT_SKNO, QUIT_SKNAME, QUIT_SPEC, QUIT_UNIT, QUIT_PRICE, QUIT_QTY, QUIT_DIS) VALUES (@q, 1, N'OT-Q1', N'OT-Projector', N'标准', N'台', 400, 2, 1), (@q, 2, N'OT-Q2', N'OT-Screen', N'标准', N'块', 100, 1, 1)",
                new SqlParameter("@q", quot), new SqlParameter("@c", cust), new SqlParameter("@n", "客户" + cust));
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                SalesChanceTests.Create(client, cust, "投影仪采购", "900");
                string form = client.Get(Create + "?SaleCustNo=" + cust);
                Uri at = client.Location;
                // The quotation search for this customer lists the quotation inserted above.
                client.Get("MarketingManagement/Orders/SearcheQuotation.aspx?custNO=" + cust);
                Assert.Contains(">" + quot + "<", client.Html);
                // Picking the first row chooses the quotation; Back then returns to the order
                // form.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "gvQuotation$ctl02$lbtnQuot" } });
                Back(client, form, at);
                // The image button loads the picked quotation into the form, filling in its number
                // and its items.
                client.Post(new Dictionary<string, string> { { "ddlCustomer", cust }, { "drpOrderStatus", "0" }, { "drpPayMode", "1" }, { "drpPayTerm", "1" }, { "ibtnSearchQuot.x", "1" }, { "ibtnSearchQuot.y", "1" } });
                Assert.Equal(quot, Value(client.Html, "txtQuoteNumber"));
                Assert.Contains(">OT-Projector<", client.Html);
                Assert.Contains(">OT-Screen<", client.Html);
                string no = Value(client.Html, "txtOrderNumber");
                Assert.Contains("ShowConform('新建订单成功,编号：" + no, Save(client, cust));
                string view = client.Get("MarketingManagement/Orders/ViewOrder.aspx?orderNumber=" + no);
                Assert.Equal(quot, Value(view, "txtQuoteNumber"));
                // The total is 2 × 400 + 1 × 100 = 900.00.
                Assert.Equal("900.00", Regex.Match(view, "id=\"lblTotalMoney\">([^<]*)<").Groups[1].Value);
            }
        }

        [Fact]
        public void AnItemsDiscountGivesItsActualPriceAndSubtotal()
        {
            // Price 100, the base for the discount arithmetic below.
            string lens = Product("OT-Lens", "100");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // The form is opened without SaleCustNo, since this test only checks how an item's
                // row is computed.
                string form = client.Get(Create);
                Uri at = client.Location;
                client.Get("MarketAnalysis/Product/ProductSearch.aspx?SearchType=SearchSingle");
                client.Post(new Dictionary<string, string> { { "txtProdCD", lens }, { "btnSearch", "查询" } });
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "gvProduct$ctl02$lbtnProdCD" } });
                string item = client.Get("MarketingManagement/Orders/OrderItem.aspx");
                // The page's script, on the quantity's and the discount's change: hfDis, the actual price and the subtotal.
                Assert.Matches("name=\"txtProductQTY\"[^>]*onchange=\"CountTotal\\(\\);\"", item);
                Assert.Matches("name=\"txtProductDIS\"[^>]*onchange=\"CountTotal\\(\\);\"", item);
                // An empty discount counts as 100, the full price.
                Assert.Contains("document.getElementById('hfDis').value = dis == \"\" ? \"100\" : dis;", item);
                Assert.Contains("(document.getElementById('txtProductPrice').value * document.getElementById('hfDis').value / 100).toFixed(2)", item);
                Assert.Contains("(factPrice * document.getElementById('txtProductQTY').value).toFixed(2)", item);
                client.Post(new Dictionary<string, string> { { "imgbtnSearchProduct.x", "1" }, { "imgbtnSearchProduct.y", "1" } });
                // 3 at 90 as the script leaves the boxes
                client.Post(new Dictionary<string, string> { { "txtProductQTY", "3" }, { "txtProductDIS", "90" }, { "hfDis", "90" }, { "txtProductFactPrice", "90.00" }, { "txtProductTotal", "270.00" }, { "btnCreate", "Create" } });
                Back(client, form, at);
                // Posting the form shows the item row: quantity 3, discount 0.9 (90 / 100), actual
                // price 100 × 90 / 100 = 90.00 and subtotal 90 × 3 = 270.00.
                Assert.Contains("<td>3</td><td>0.9</td><td>90.00</td><td>270.00</td>", client.Post(new Dictionary<string, string> { { "btnCreate", "Create" } }));
            }
        }
    }
}
