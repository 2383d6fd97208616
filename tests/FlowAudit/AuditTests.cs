/*
 * Runs orders and fees through audit flows on the site and checks what each step leaves behind:
 * pending lists, audit pages, AUDIT and SALES_ORDER states, audit records with an attachment, and
 * the mails and texts sent to auditors and creators. Submit creates an order for a fresh customer
 * and submits it to a flow. Audit finds an entry's link in a pending list, opens it and posts a
 * result. Each test first builds a flow with FlowTests.AuditedFlow and binds it to an employee on
 * FlowSetting, then removes the flow's FLOW_USER rows in a finally block. The mail tests also
 * switch reminders on, and off again, around their work.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.SalesBehavior;
using Xunit;

namespace Lorrolio.CRMS.Tests.FlowAudit
{
    /// <summary>
    /// The Audit page: orders submitted on NewOrder to a two-phase flow whose auditor is the administrator; one is passed
    /// through both phases from MyAuditting (after the first pass MyAudited offers its 重审), the other refused from the
    /// home page's to-do link. The records, the audit and the order's audit state follow; 提交审核 mails the first node's auditor
    /// and the last pass the order's creator the seeded 订单审核进度通知 (the order's audit has moved on, not that it is audited),
    /// the first pass the next node's auditor the seeded 订单待审核提醒 (流程审批), in lines of plain text.
    /// </summary>
    [Collection("site")]
    public class AuditTests
    {
        /// <summary>
        /// The shared SqlHelper reads and writes the audit, order, employee and attachment tables
        /// directly.
        /// </summary>
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public AuditTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Scalar(string sql, string no)
        {
            return Convert.ToString(db.ExecuteScalar(sql.Replace("@n", "N'" + no + "'")));
        }

        /// <summary>
        /// NewOrderTests builds the customer and saves the order. The order number is read from
        /// txtOrderNO on the page the save leaves, and the flow is then submitted from that same
        /// page.
        /// </summary>
        internal static string Submit(WebFormsClient client, string name, string flow)
        {
            string cust = NewOrderTests.OwnedCustomer(client, name);
            NewOrderTests.SaveOrder(client, cust, name + "商机", new[] { "P" + name, "甲" + name, "100", "1", "100" });
            string orderNo = NewOrderTests.Value(client.Html, "txtOrderNO");
            // The flow is chosen on the order page still loaded from the save, so it applies to
            // that order.
            client.Post(new Dictionary<string, string> { { "ddlFlow", flow }, { "btnSubmitToAudit", "提交审核" } });
            Assert.Contains("提交成功！", client.Html);
            return orderNo;
        }

        /// <summary>The audit page as the pending list links it for the order, posted with the result and remark.</summary>
        internal static void Audit(WebFormsClient client, string list, string orderNo, string node, string result, string remark)
        {
            // The first pattern looks for the order number as link text, then for an Audit.aspx
            // address with its adid and optional auid later in the same row. The (?:(?!</tr>).)*?
            // part stops the search at that row's end.
            string html = client.Get(list);
            string url = Regex.Match(html, ">[^<]*" + orderNo + "</a>(?:(?!</tr>).)*?(FlowAudit/Audit\\.aspx&amp;adid=\\d+(&amp;auid=\\d+)?)", RegexOptions.Singleline).Groups[1].Value;
            // The second pattern covers lists where the Audit.aspx link itself carries the order
            // number as its text.
            if (url.Length == 0)
                url = Regex.Match(html, "(FlowAudit/Audit\\.aspx&amp;adid=\\d+)[^>]*>[^<]*" + orderNo + "<").Groups[1].Value;
            Assert.NotEqual("", url);
            // The address is HTML-encoded and uses & where ? belongs. For example,
            // FlowAudit/Audit.aspx&amp;adid=12&amp;auid=3 becomes
            // FlowAudit/Audit.aspx?adid=12&auid=3.
            client.Get(url.Replace("&amp;", "&").Replace(".aspx&", ".aspx?"));
            Assert.Contains(orderNo, client.Html);
            // Checking the node name confirms the entry is at the expected phase of the flow.
            Assert.Contains(node, client.Html);
            // In these tests rblResult 2 is posted to pass and 3 to refuse.
            client.Post(new Dictionary<string, string> { { "rblResult", result }, { "txtremark", remark }, { "btnAudit", "审核" } });
            // The dialog writes window.returnValue=true once the audit is recorded.
            Assert.Contains("window.returnValue=true", client.Html);
        }

        [Fact]
        public void TheSubmissionAndTheLastPassMailTheOrdersAuditProgress_NotThatItIsAudited()
        {
            // The address is unique per run, so the mails waited for at it belong to this test.
            string name = "终" + Guid.NewGuid().ToString("N").Substring(0, 6), address = "audited-" + name.Substring(1) + "@localhost";
            int creatorClass = (int)Lorrolio.CRMS.Entities.ConstantEnum.MailTemplateLanguage.OrderCreatorConfigure, memberClass = (int)Lorrolio.CRMS.Entities.ConstantEnum.MailTemplateLanguage.OrderMemberAuditConfigure;
            string flow;
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // The flow has two nodes named after the run, and both list admin as auditor. It
                // is bound as the administrator's order flow on FlowSetting with uid=1.
                flow = FlowTests.AuditedFlow(client, name, "1", "admin", name + "经理", name + "总经理");
                client.Get("FlowAudit/FlowSetting.aspx?from=1&uid=1");
                client.Post(new Dictionary<string, string> { { "orderFlow", flow }, { "priceFlow", "" }, { "btnSave", "保存" } });
            }
            // The administrator's address is kept here so the finally block can write it back
            // after the test address replaces it.
            string email = Scalar("SELECT EMP_EMAIL FROM EMPLOYEE WHERE EMP_EMP_NO = @n", "1");
            db.ExecuteNonqueryWithParam("UPDATE EMPLOYEE SET EMP_EMAIL = @e WHERE EMP_EMP_NO = N'1'", new SqlParameter("@e", address));
            // The seeded 订单审核进度通知 (put back from the seed: other tests write their own text) and 订单待审核提醒 (流程审批), their mails on.
            SendMail.SendMailHost.Exec("DELETE FROM SET_REMID_MSG WHERE SS_Class_ID = @p0", creatorClass);
            // The creator template's rows were deleted just above and the seed script is re-run,
            // so the seeded text is what the mails use, whatever other tests wrote.
            SendMail.SendMailHost.Exec(System.IO.File.ReadAllText(System.IO.Path.Combine(SiteFixture.Root, "db", "seed", "062_remind_templates.sql")));
            // Mail is switched on for both template classes here and off again in finally.
            SendMail.SendMailHost.Exec("UPDATE SET_REMID_MSG SET SS_Mail_FG = 1 WHERE SS_Class_ID IN (@p0, @p1)", creatorClass, memberClass);
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    string orderNo = null;
                    // 提交审核: the first node's auditor (the administrator) gets the creator's text: it names the order and does not say it was audited
                    SendMail.SendMailHost.Mail mail = AuditRemindTests.Mailed(address, () => orderNo = Submit(client, name, flow), 20000);
                    Assert.Contains("客户" + name + "的订单" + orderNo + " (", mail.Body);
                    Assert.DoesNotContain("已审核", mail.Subject + mail.Body);
                    // plain text: the template's lines on lines of their own, no HTML tag
                    mail = AuditRemindTests.Mailed(address, () => Audit(client, "FlowAudit/MyAuditting.aspx", orderNo, name + "经理", "2", "同意"), 20000);
                    Assert.Equal("订单等待您审核", mail.Subject);
                    // \r is removed so the check holds for both \r\n and \n line ends. The colon
                    // must end a line before the order line begins.
                    Assert.Contains("：\n客户" + name + "的订单" + orderNo + " (", mail.Body.Replace("\r", ""));
                    Assert.DoesNotContain("<br/>", mail.Body);
                    // the last pass: the creator gets the same text
                    mail = AuditRemindTests.Mailed(address, () => Audit(client, "FlowAudit/MyAuditting.aspx", orderNo, name + "总经理", "2", "同意"), 20000);
                    Assert.Contains("客户" + name + "的订单" + orderNo + " (", mail.Body);
                    Assert.DoesNotContain("已审核", mail.Subject + mail.Body);
                }
            }
            finally
            {
                // These cleanups run even if an assertion failed: the flow bindings go, and the
                // administrator's address and mail flags are restored.
                db.ExecuteNonquery("DELETE FROM FLOW_USER WHERE FU_FLOW_KEY = " + flow);
                db.ExecuteNonqueryWithParam("UPDATE EMPLOYEE SET EMP_EMAIL = @e WHERE EMP_EMP_NO = N'1'", new SqlParameter("@e", (object)email ?? DBNull.Value));
                SendMail.SendMailHost.Exec("UPDATE SET_REMID_MSG SET SS_Mail_FG = 0 WHERE SS_Class_ID IN (@p0, @p1)", creatorClass, memberClass);
            }
        }

        /// <summary>An employee's fees (CostInfo) submitted to a fee flow audited by the administrator, then by the employee: one passed at the first
        /// node mails and texts him (the next auditor) 费用等待您审核, one refused there him (the creator) 费用已被退回; a fee has no customer to name.</summary>
        [Fact]
        public void AFeePassedAtTheFirstNodeAndOneRefused_MailAndTextTheSeededTextsAllFilledIn()
        {
            // A fresh mobile number from the mail host lets the SMS lookup below find only this
            // run's texts.
            string name = "费审" + Guid.NewGuid().ToString("N").Substring(0, 6), address = "fee-" + name.Substring(2) + "@localhost", mobile = SendMail.SendMailHost.NewMobile();
            string emp, flow;
            // fees[i] receives the number of each submitted fee, used later to find its audit
            // entry and its text.
            string[] notes = { "费用待审核提醒", "费用审核退回通知" }, fees = new string[2];
            SendMail.SendMailHost.UseSmsAccount();
            using (WebFormsClient admin = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // The new employee gets the unique address and mobile, so every mail and text of
                // this test reaches him.
                emp = AuditRemindTests.Employee(admin, name, address, mobile);
                // The fee flow lists admin and the new employee as auditors, with two nodes named
                // after the run.
                flow = FlowTests.AuditedFlow(admin, name, "4", "admin," + name, name + "经理", name + "总经理");
                admin.Get("FlowAudit/FlowSetting.aspx?from=1&uid=" + emp);
                admin.Post(new Dictionary<string, string> { { "feesFlow", flow }, { "btnSave", "保存" } });
                // Switch is called with true, true for each note here, and with false, false in
                // finally.
                foreach (string note in notes) Assert.Contains("保存成功！", SystemSetting.EmailNoteInfoTests.Switch(admin, note, true, true));
                // The administrator logs out before the employee logs in on a new client.
                SystemSetting.GroupRightsTests.LogOut(admin);
            }
            try
            {
                using (WebFormsClient client = new WebFormsClient(site.BaseUrl))
                {
                    client.Get("LoginPage.aspx");
                    // The employee's user id is looked up by his employee key, and he logs in with
                    // the password pw1.
                    client.Post(WebFormsClient.LoginForm(Scalar("SELECT USER_ID FROM USERS WHERE USER_EMP_KEY = @n", emp), "pw1"));
                    try
                    {
                        CustomerResource.CreateCustomerTests.NewCustomer(client, name, "0755-125");
                        string query = CostTests.Query(client, 2, name);
                        // Two fees of 80 are created, each submitted to the flow right after it is
                        // saved.
                        for (int i = 0; i < 2; i++)
                        {
                            fees[i] = CostTests.NewCost(client, query, name, "80");
                            client.Post(new Dictionary<string, string> { { "ddlFlow", flow }, { "btnSubmitToAudit", "提交审核" } });
                            Assert.Contains("提交成功！", client.Html);
                        }
                    }
                    finally
                    {
                        SystemSetting.GroupRightsTests.LogOut(client);
                    }
                }
                using (WebFormsClient admin = WebFormsClient.LoggedIn(site.BaseUrl))
                    for (int i = 0; i < 2; i++)
                    {
                        // For i = 0 the fee is passed at the first node and the employee, as next
                        // auditor, is mailed. For i = 1 it is refused and the employee, as
                        // creator, is mailed. Both mails reach the same address.
                        SendMail.SendMailHost.Mail mail = AuditRemindTests.Mailed(address, () => Audit(admin, "FlowAudit/MyAuditting.aspx", fees[i], name + "经理", i == 0 ? "2" : "3", "意见"), 20000);
                        // The text is found by the employee's mobile and the fee number within its
                        // content.
                        string sms = Convert.ToString(SendMail.SendMailHost.Scalar("SELECT SMS_CONTENT FROM SMS_RECORD WHERE SMS_TO = @p0 AND SMS_CONTENT LIKE @p1", mobile, "%" + fees[i] + "%"));
                        Assert.Equal(i == 0 ? "费用等待您审核" : "费用已被退回", mail.Subject);
                        Assert.Contains(name + "：\n费用" + fees[i] + " (", mail.Body.Replace("\r", ""));
                        Assert.StartsWith(name + "：费用" + fees[i] + " ", sms);
                        // A [ anywhere in the mail or the text fails the test; this is the check
                        // that the seeded texts came out all filled in.
                        Assert.DoesNotContain("[", mail.Body + sms);
                    }
            }
            finally
            {
                // The flow bindings are removed and both notes are switched off, even after a
                // failure.
                SendMail.SendMailHost.Exec("DELETE FROM FLOW_USER WHERE FU_FLOW_KEY = @p0", int.Parse(flow));
                using (WebFormsClient admin = WebFormsClient.LoggedIn(site.BaseUrl))
                    foreach (string note in notes) SystemSetting.EmailNoteInfoTests.Switch(admin, note, false, false);
            }
        }

        [Fact]
        public void AnOrderIsPassedThroughItsFlow_AnotherRefusedFromTheHomePage()
        {
            string name = "核" + Guid.NewGuid().ToString("N").Substring(0, 6);
            string flow;
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // The order flow, audited by the administrator, made his own on FlowSetting.
                flow = FlowTests.AuditedFlow(client, name, "1", "admin", name + "经理", name + "总经理");
                client.Get("FlowAudit/FlowSetting.aspx?from=1&uid=1");
                client.Post(new Dictionary<string, string> { { "orderFlow", flow }, { "priceFlow", "" }, { "btnSave", "保存" } });
            }
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    // Both orders use the same flow. The second gets its own customer and order
                    // values through the R suffix on the name.
                    string passed = Submit(client, name, flow), refused = Submit(client, name + "R", flow);
                    // AU_KEY of the passed order's audit, used below for the ReAudit link, the
                    // record page and the attachment.
                    string au = Scalar("SELECT AU_KEY FROM AUDIT WHERE AU_REL_TYP_CD = 1 AND AU_REL_KEY = @n", passed);

                    // The flow view (ViewAudit) the pending list links: the flow's phases, the current one in bold.
                    string view = Regex.Match(client.Get("FlowAudit/MyAuditting.aspx"), ">" + passed + "</a>(?:(?!</tr>).)*?FlowAudit/(ViewAudit\\.aspx&amp;node=\\d+&amp;key=\\d+)", RegexOptions.Singleline).Groups[1].Value;
                    // The ViewAudit link from the passed order's row is decoded the same way as
                    // Audit's link.
                    client.Get("FlowAudit/" + view.Replace("&amp;", "&").Replace(".aspx&", ".aspx?"));
                    // The bold row must be the first node, since no audit has been made yet.
                    Assert.Matches("<tr[^>]*font-weight:bold;[^>]*>\\s*<td>" + name + "经理</td>", client.Html);
                    Assert.Contains(name + "总经理", client.Html);

                    Audit(client, "FlowAudit/MyAuditting.aspx", passed, name + "经理", "2", "价格可以");
                    client.Get("FlowAudit/MyAudited.aspx");
                    // After the first pass MyAudited offers ReAudit for this audit.
                    Assert.Contains("FlowAudit/ReAudit.aspx&amp;auid=" + au + "&amp;", client.Html);
                    Audit(client, "FlowAudit/MyAuditting.aspx", passed, name + "总经理", "2", "同意签约");
                    // After both passes the audit reads 2 and the order's SO_AUDIT_STATUS reads 1.
                    // The refused order below reads 3 in both.
                    Assert.Equal("2", Scalar("SELECT AU_STAT_CD FROM AUDIT WHERE AU_REL_TYP_CD = 1 AND AU_REL_KEY = @n", passed));
                    Assert.Equal("1", Scalar("SELECT SO_AUDIT_STATUS FROM SALES_ORDER WHERE SO_ORDER_NO = @n", passed));
                    client.Get("FlowAudit/AuditRecord.aspx?auid=" + au + "&no=" + passed + "&type=1");
                    Assert.Contains("价格可以", client.Html);
                    Assert.Contains("同意签约", client.Html);
                    Assert.Contains("审核通过", client.Html);
                    // An attachment of the first audit is listed and downloads through DownloadFile.
                    string folder = System.IO.Path.Combine(SiteFixture.Root, "web", "UploadFiles");
                    System.IO.Directory.CreateDirectory(folder);
                    System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "audit-" + name + ".txt"), "AUDIT-ATT");
                    // Ties the attachment to the audit's lowest AD_KEY, the first audit made,
                    // storing the key as text in AT_RELATION_KEY with AT_TYPE 3.
                    db.ExecuteNonquery("INSERT INTO ATTACHMENT (AT_FILE_NAME, AT_FILE_URL, AT_TYPE, AT_RELATION_KEY) SELECT N'意见.txt', N'audit-" + name + ".txt', 3, CAST(MIN(AD_KEY) AS nvarchar(50)) FROM AUDIT_DETAIL WHERE AD_AU_KEY = " + au);
                    // [./]* drops any leading ../ or ./ so the link is relative to the site root.
                    string link = Regex.Match(client.Get("FlowAudit/AuditRecord.aspx?auid=" + au + "&no=" + passed + "&type=1"), "href=\"[./]*(SystemSetting/DownloadFile\\.aspx\\?atId=\\d+)\">意见.txt").Groups[1].Value;
                    // The download must return exactly the text written to the file above.
                    Assert.Equal("AUDIT-ATT", client.Get(link));
                    System.IO.File.Delete(System.IO.Path.Combine(folder, "audit-" + name + ".txt"));

                    // This order is refused from TodayErrand.aspx, the home page's to-do list, at
                    // its first node.
                    Audit(client, "TodayErrand.aspx", refused, name + "经理", "3", "价格太低");
                    Assert.Equal("3", Scalar("SELECT AU_STAT_CD FROM AUDIT WHERE AU_REL_TYP_CD = 1 AND AU_REL_KEY = @n", refused));
                    Assert.Equal("3", Scalar("SELECT SO_AUDIT_STATUS FROM SALES_ORDER WHERE SO_ORDER_NO = @n", refused));
                    // A refused order no longer appears in the pending list.
                    Assert.DoesNotContain(">" + refused + "</a>", client.Get("FlowAudit/MyAuditting.aspx"));
                    // The audited entry can't be audited again.
                    string ad = Scalar("SELECT MAX(AD_KEY) FROM AUDIT_DETAIL WHERE AD_AU_KEY = (SELECT AU_KEY FROM AUDIT WHERE AU_REL_TYP_CD = 1 AND AU_REL_KEY = @n)", refused);
                    // Opening the refused order's latest audit entry directly returns 该签核已被删除！.
                    Assert.Contains("该签核已被删除！", client.Get("FlowAudit/Audit.aspx?adid=" + ad));
                }
            }
            finally
            {
                // The flow's FLOW_USER rows are removed even if an assertion failed.
                db.ExecuteNonquery("DELETE FROM FLOW_USER WHERE FU_FLOW_KEY = " + flow);
            }
        }
    }
}
