/*
 * Tests order checking and the order audit flow over HTTP. Order builds a test order: it saves the
 * order through NewOrderTests, then sets the order's status by SQL and inserts a pending
 * ORDER_CHECK_FLOW row for it (check type 0, employee and submitter N'1', state 0). Field reads
 * one column of the order joined to that check row. The check tests post the first row of the
 * Orderaudit grid, so each one first narrows the list to its own order number. The flow test
 * builds a flow, assigns it to the user, submits an order and finds it on MyAuditting, and it
 * removes the assignment in any case.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>
    /// The order check flow. An order made on NewOrder, sent for checking to the administrator, is checked on
    /// Orderaudit without a next checker (it takes effect, SYSSLB 9 = 2), shown on OrderAuditHistory and re-audited on
    /// OrderReAudit; a check of an order whose state moved on is refused. An order is also submitted on NewOrder to an audit
    /// flow of its maker (made on FlowInfo and FlowSetting), which then waits on the auditor's MyAuditting list. The check rows
    /// (ORDER_CHECK_FLOW) stand as rows: nothing in the build submits an order to the check flow (NewOrder's Submit is never called).
    /// </summary>
    [Collection("site")]
    public class OrderAuditTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public OrderAuditTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Order(WebFormsClient client, string name, int status)
        {
            string cust = NewOrderTests.OwnedCustomer(client, name);
            NewOrderTests.SaveOrder(client, cust, name + "商机", new[] { "P" + name, "甲" + name, "100", "1", "100" });
            string orderNo = NewOrderTests.Value(client.Html, "txtOrderNO");
            // The status is set by SQL so each test starts from the state it needs: 2 for a check
            // that must pass, 1 for one that must be refused.
            db.ExecuteNonqueryWithParam("UPDATE SALES_ORDER SET SO_ORDER_STATUS = @s WHERE SO_ORDER_NO = @n", new SqlParameter("@s", status), new SqlParameter("@n", orderNo));
            // The pending check row (CF_STATUS_CD 0) is what Orderaudit lists, and CF_RLATION_KEY
            // ties it to the order number.
            db.ExecuteNonqueryWithParam(@"INSERT INTO ORDER_CHECK_FLOW (CF_CHECK_TYPE, CF_RLATION_KEY, CF_RLATION_TYPE, CF_EMP_NO, CF_SUBMIT_EMP_NO, CF_STATUS_CD)
 VALUES (0, @n, N'SALES_ORDER', N'1', N'1', 0)", new SqlParameter("@n", orderNo));
            return orderNo;
        }

        private static string Field(string orderNo, string column)
        {
            // The LEFT JOIN keeps the order's columns readable even without a check row. The first
            // value comes back as text, so numbers compare as strings such as "8".
            return NewOrderTests.Row("SELECT " + column + " FROM SALES_ORDER LEFT JOIN ORDER_CHECK_FLOW ON CF_RLATION_KEY = SO_ORDER_NO WHERE SO_ORDER_NO = @n",
                new SqlParameter("@n", orderNo))[0].ToString();
        }

        [Fact]
        public void Order_CheckedTakesEffect_ShownInItsHistory_AndReAudited()
        {
            string name = "审" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string orderNo = Order(client, name, 2);
                client.Get("SalesBehavior/Orderaudit.aspx?type=0");
                Assert.Contains(">" + orderNo + "<", client.Html);
                // Searching by the order number leaves this order as the only row, which is why
                // the next post can name gvorder$ctl02, the grid's first data row under WebForms
                // naming.
                client.Post(new Dictionary<string, string> { { "txtorderno", orderNo }, { "btSearch", "查询" } });
                // An empty ddlApproved means no next checker, so the check is final: the order
                // moves to status 8 and its check row to 1.
                client.Post(new Dictionary<string, string> { { "gvorder$ctl02$ckbSelect", "on" }, { "ddlApproved", "" }, { "txtremark", "可以" }, { "btnSave", "审核" } });
                // The page answers with the script that sets the dialog's returnValue and closes
                // it.
                Assert.Contains("window.returnValue=true,window.close()", client.Html);
                Assert.Equal("8", Field(orderNo, "SO_ORDER_STATUS"));
                Assert.Equal("1", Field(orderNo, "CF_STATUS_CD"));

                // The history page must show the check as 复核 with the result 通过.
                client.Get("SalesBehavior/OrderAuditHistory.aspx?key=" + orderNo);
                Assert.Contains("复核", client.Html);
                Assert.Contains("通过", client.Html);

                client.Get("SalesBehavior/OrderReAudit.aspx?type=0");
                Assert.Contains(">" + orderNo + "<", client.Html);
                // The reaudit grid is not filtered, so the order's checkbox is found by its name
                // followed by this order number before any row end.
                string box = System.Text.RegularExpressions.Regex.Match(client.Html,
                    "name=\"(gvorder\\$ctl\\d+\\$ckbSelect)\"(?:(?!</tr>).)*>" + orderNo + "<", System.Text.RegularExpressions.RegexOptions.Singleline).Groups[1].Value;
                // btnReject undoes the check: the check row must move to state 2 and keep the
                // remark as its CF_CHECK_TEXT.
                client.Post(new Dictionary<string, string> { { box, "on" }, { "txtremark", "重审" }, { "btnReject", "反审核" } });
                Assert.Contains("window.returnValue=true,window.close()", client.Html);
                Assert.Equal("2", Field(orderNo, "CF_STATUS_CD"));
                Assert.Equal("重审", Field(orderNo, "CF_CHECK_TEXT"));
            }
        }

        /// <summary>Checked on to a next checker (复核): while the mail of 订单待审核提醒 (订单复核) is switched on on EmailNoteInfo,
        /// the checker is mailed its 订单待审核 (class 43).</summary>
        [Fact]
        public void Order_CheckedOnToANextChecker_IsMailedToHimUnderItsSwitch()
        {
            // The address is built from the run's unique name, so the mail caught can only be this
            // test's.
            string name = "复" + Guid.NewGuid().ToString("N").Substring(0, 6), address = "check-" + name.Substring(1) + "@localhost";
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // A new employee with that address; his key is chosen as the next checker below.
                string checker = FlowAudit.AuditRemindTests.Employee(client, name, address, "");
                string orderNo = Order(client, name, 2);
                // The switch is turned on before the check and off again in finally, so a failing
                // assertion doesn't leave the mail enabled for other tests.
                Assert.Contains("保存成功！", SystemSetting.EmailNoteInfoTests.Switch(client, "订单待审核提醒 (订单复核)", true, false));
                try
                {
                    // Mailed runs the posts in the lambda and returns the mail caught for the
                    // address, with 20000 passed as its limit.
                    SendMail.SendMailHost.Mail mail = FlowAudit.AuditRemindTests.Mailed(address, () =>
                    {
                        client.Get("SalesBehavior/Orderaudit.aspx?type=0");
                        client.Post(new Dictionary<string, string> { { "txtorderno", orderNo }, { "btSearch", "查询" } });
                        // This time ddlApproved names the checker, so the order is passed on to
                        // him instead of taking effect, and that pass triggers the mail.
                        client.Post(new Dictionary<string, string> { { "gvorder$ctl02$ckbSelect", "on" }, { "ddlApproved", checker }, { "btnSave", "审核" } });
                    }, 20000);
                    Assert.Equal("订单待审核", mail.Subject);
                    // The body must name this order number followed by a space and an opening
                    // bracket.
                    Assert.Contains("的订单" + orderNo + " (", mail.Body);
                }
                finally
                {
                    SystemSetting.EmailNoteInfoTests.Switch(client, "订单待审核提醒 (订单复核)", false, false);
                }
            }
        }

        [Fact]
        public void Check_OfAnOrderWhoseStateMovedOn_IsRefused()
        {
            string name = "审" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // Status 1 instead of 2, so the check page sees the order's state as changed and
                // must refuse.
                string orderNo = Order(client, name, 1);
                client.Get("SalesBehavior/Orderaudit.aspx?type=0");
                client.Post(new Dictionary<string, string> { { "txtorderno", orderNo }, { "btSearch", "查询" } });
                client.Post(new Dictionary<string, string> { { "gvorder$ctl02$ckbSelect", "on" }, { "ddlApproved", "" }, { "btnSave", "审核" } });
                Assert.Contains("该资料的状态已被改变！", client.Html);
                // Neither the order's status nor its check row may move.
                Assert.Equal("1", Field(orderNo, "SO_ORDER_STATUS"));
                Assert.Equal("0", Field(orderNo, "CF_STATUS_CD"));
            }
        }

        [Fact]
        public void Order_SubmittedToItsAuditFlow_WaitsForTheFlowsAuditor()
        {
            string name = "流" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient admin = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // The flow on FlowInfo, the administrator its node's auditor (picked on SelectEmployee and MuiltEmp, which
                // btnSearchEmp opens), given to him on FlowSetting.
                admin.Get("FlowAudit/FlowInfo.aspx?op=1");
                Lorrolio.CRMS.Tests.SystemSetting.MuiltEmpTests.PickAdmin(admin, "FLOWAUDIT", "AUDITList");
                admin.Post(new Dictionary<string, string> { { "btnSearchEmp", "..." } });
                // The node is added before the flow is saved, so the saved flow holds that one
                // node.
                admin.Post(new Dictionary<string, string> { { "txtNodeName", "经理" }, { "radAuditType", "0" }, { "chkIsValid", "on" }, { "btnNodeAdd", "添加" } });
                // Type 1 is the same code that AUDIT uses for orders below; FlowSetting takes this
                // flow as its orderFlow.
                admin.Post(new Dictionary<string, string> { { "txtName", name }, { "ddlType", "1" }, { "chkIsValid", "on" }, { "btnSave", "保存" } });
            }
            // The flow and phase keys are looked up by the unique name. The flow has a single
            // node, so its single phase is the one the audit row must point at.
            string flow = NewOrderTests.Row("SELECT FLOW_KEY FROM FLOW WHERE FLOW_NAME = @f", new SqlParameter("@f", name))[0].ToString();
            string phase = NewOrderTests.Row("SELECT FP_KEY FROM FLOW_PHASE WHERE FP_FLOW_KEY = " + flow)[0].ToString();
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    client.Get("FlowAudit/FlowSetting.aspx?from=1&uid=1");
                    // The flow becomes this user's order flow, and the price flow is cleared.
                    client.Post(new Dictionary<string, string> { { "orderFlow", flow }, { "priceFlow", "" }, { "btnSave", "保存" } });
                    string cust = NewOrderTests.OwnedCustomer(client, name);
                    NewOrderTests.SaveOrder(client, cust, name + "商机", new[] { "P" + name, "甲" + name, "100", "1", "100" });
                    string orderNo = NewOrderTests.Value(client.Html, "txtOrderNO");
                    // The saved order's page must offer the flow in ddlFlow, under its name.
                    Assert.Contains("value=\"" + flow + "\">" + name + "<", client.Html);
                    client.Post(new Dictionary<string, string> { { "ddlFlow", flow }, { "btnSubmitToAudit", "提交审核" } });
                    Assert.Contains("提交成功！", client.Html);
                    // Submitting sets the order's SO_AUDIT_STATUS to 2 and writes an AUDIT row of
                    // type 1 that points at the flow's phase.
                    Assert.Equal("2", Field(orderNo, "SO_AUDIT_STATUS"));
                    Assert.Equal(phase, NewOrderTests.Row("SELECT AU_FP_KEY FROM AUDIT WHERE AU_REL_KEY = @n AND AU_REL_TYP_CD = 1", new SqlParameter("@n", orderNo))[0].ToString());

                    client.Get("FlowAudit/MyAuditting.aspx");
                    Assert.Contains(">" + orderNo + "</a>", client.Html);
                }
            }
            finally
            {
                // The assignment is removed even when an assertion fails, so the user's flow
                // setting doesn't carry into other tests.
                db.ExecuteNonquery("DELETE FROM FLOW_USER WHERE FU_FLOW_KEY = " + flow);
            }
        }
    }
}
