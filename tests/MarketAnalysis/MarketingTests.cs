/*
 * Exercises the marketing campaign screens over HTTP: MarketingInfo saves a campaign, puts it in
 * force and executes it, MarketingList shows campaigns through a saved custom query, and
 * SelectMarketing picks one. NewCampaign is the shared entry point and returns the number shown in
 * the read-only field. List saves a query named after the campaign text and opens the list through
 * it. Grid and Box cut the list's table and one row's checkbox out of the page. The last test
 * changes site-wide settings, then removes the flow's users and switches the reminder off in a
 * finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.FlowAudit;
using Xunit;
using static Lorrolio.CRMS.Tests.SendMail.SendMailHost;

namespace Lorrolio.CRMS.Tests.MarketAnalysis
{
    /// <summary>
    /// The marketing campaigns: MarketingInfo (saved, put in force, executed), MarketingList listed by a saved
    /// custom query of module 40050 (a new one deleted, one in force kept), SelectMarketing (an executed one chosen), over HTTP;
    /// one submitted to a two-node flow (提交审核) and passed at the first on Audit mails and texts the second node's auditor (AuditRemind's 67).
    /// </summary>
    [Collection("site")]
    public class MarketingTests
    {
        private const string Info = "MarketAnalysis/MarketingInfo.aspx?op=1&status=1";
        private readonly SiteFixture site;

        public MarketingTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A new campaign saved on MarketingInfo; its number.</summary>
        private static string NewCampaign(WebFormsClient client, string name)
        {
            client.Get(Info);
            // The client stays on the saved campaign's page, which is why callers can post
            // btnEffect, btnExcute or btnSubmitToAudit right after this.
            client.Post(new Dictionary<string, string> { { "txtMarketName", name }, { "txtStartDT", "2026-12-01" }, { "txtEndDT", "2099-12-31" }, { "txtLeader", "张三" }, { "btnSave", "保存" } });
            Assert.Contains("<span id=\"lblMsg\">保存成功！", client.Html);
            // The number is read from the read-only txtMarketNo input. If the markup does not
            // match, the result is an empty string.
            return Regex.Match(client.Html, "value=\"(\\d+)\" readonly=\"ReadOnly\" name=\"txtMarketNo\"").Groups[1].Value;
        }

        /// <summary>MarketingList listed by a query of module 40050 whose campaign name contains the given text.</summary>
        private static string List(WebFormsClient client, string name)
        {
            client.Get("CustomerResource/AdvancedCustomSearch.aspx?ModuleID=40050");
            // Row 0 of the advanced search control gets the text as its value and is marked for
            // display, and the query is saved under that same text as its name.
            client.Post(new Dictionary<string, string> { { "txtSearchName", name }, { "AdvancedSearchControl1$txtValue0", name }, { "AdvancedSearchControl1$chkDisplay0", "on" }, { "btnSave", "保存" } });
            // The new query's id is the value of the option whose text is the name. The name goes
            // into the pattern as it stands, so it must not contain regex metacharacters.
            string query = Regex.Match(client.Html, "value=\"(\\d+)\">" + name + "<").Groups[1].Value;
            client.Get("MarketAnalysis/MarketingList.aspx");
            // Posting drpAllSearch as the event target runs the list with that query.
            client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
            return Grid(client.Html);
        }

        private static string Grid(string html)
        {
            return Regex.Match(html, "<table[^>]*id=\"gvList\".*?</table>", RegexOptions.Singleline).Value;
        }

        private static string Box(string grid, string text)
        {
            // The negative lookahead stops the match from running past the end of a row, so only a
            // row that itself contains the text is taken.
            string row = Regex.Match(grid, "<tr>(?:(?!</tr>).)*" + text + ".*?</tr>", RegexOptions.Singleline).Value;
            // Groups[0] is the whole input tag, so callers can look for disabled in it or take its
            // name attribute.
            return Regex.Match(row, "<input[^>]*name=\"([^\"]*chkSelect)\"[^>]*>").Groups[0].Value;
        }

        [Fact]
        public void Campaigns_SavedRunListedSelectedAndDeleted()
        {
            string name = "营" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                NewCampaign(client, name + "甲");
                NewCampaign(client, name + "乙");
                // btnEffect and btnExcute act on the campaign still open in the client, which is
                // the 乙 one saved last.
                client.Post(new Dictionary<string, string> { { "btnEffect", "生效" } });
                Assert.Contains("生效成功！", client.Html);
                client.Post(new Dictionary<string, string> { { "btnExcute", "执行" } });
                Assert.Contains("执行成功！", client.Html);

                string grid = List(client, name);
                Assert.Contains(name + "甲", grid);
                // An executed campaign's checkbox is disabled in the list, so it cannot be chosen
                // for deletion.
                Assert.Contains("disabled", Box(grid, name + "乙"));
                string box = Regex.Match(Box(grid, name + "甲"), "name=\"([^\"]*)\"").Groups[1].Value;
                // Only the 甲 box is posted as checked, so the delete removes 甲 and leaves 乙.
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnDelete", "删除" } });
                grid = Grid(client.Html);
                Assert.DoesNotContain(name + "甲", grid);
                Assert.Contains(name + "乙", grid);

                client.Get("MarketAnalysis/SelectMarketing.aspx");
                // With empty dates the search depends on the name alone.
                client.Post(new Dictionary<string, string> { { "txtMarketName", name }, { "txtStartDT", "" }, { "txtEndDT", "" }, { "btnSearch", "查询" } });
                Assert.Contains(name + "乙", Grid(client.Html));
                // ctl02 is the first data row; posting its key link answers with the script that
                // closes the dialog.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "gvList$ctl02$lbtnKey" } });
                Assert.Contains("CloseWindow()", client.Html);
            }
        }

        [Fact]
        public void CampaignWithoutRequiredFields_IsNotSaved()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                int before = Convert.ToInt32(SqlHelper.GetInstance().ExecuteScalar("SELECT COUNT(*) FROM MARKETING"));
                client.Get(Info);
                client.Post(new Dictionary<string, string> { { "txtMarketName", "" }, { "txtStartDT", "" }, { "txtEndDT", "2099-12-31" }, { "btnSave", "保存" } });
                foreach (string req in new[] { "Req1", "Req3", "Req5" })
                    Assert.Contains("<span id=\"" + req + "\" style=\"color:Red;\">*</span>", client.Html);
                Assert.DoesNotContain("<span id=\"Req4\" style=\"color:Red;\">", client.Html);
                // An unchanged row count shows that the refused save wrote nothing.
                Assert.Equal(before, Convert.ToInt32(SqlHelper.GetInstance().ExecuteScalar("SELECT COUNT(*) FROM MARKETING")));
            }
        }

        [Fact]
        public void CampaignPutInForceMeanwhile_IsNotDeleted()
        {
            string name = "效" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            using (WebFormsClient other = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = NewCampaign(client, name);
                string box = Regex.Match(Box(List(client, name), name), "name=\"([^\"]*)\"").Groups[1].Value;
                other.Get("MarketAnalysis/MarketingInfo.aspx?op=0&status=0&key=" + key);
                // The other session puts the campaign in force after this client loaded the list,
                // so the checkbox this client posts is still enabled but out of date.
                other.Post(new Dictionary<string, string> { { "btnEffect", "生效" } });
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnDelete", "删除" } });
                // The server checks the current status at delete time and refuses, and the
                // campaign stays in the grid.
                Assert.Contains("资料状态已改变，不能删除！", client.Html);
                Assert.Contains(name, Grid(client.Html));
            }
        }

        [Fact]
        public void CampaignPassedAtTheFirstNode_MailsAndTextsTheNextAuditorWithTheCompanyName()
        {
            // The address and mobile are unique per run, so the mail and text found below belong
            // only to this test.
            string name = "审" + Guid.NewGuid().ToString("N").Substring(0, 8), address = "mkt-" + name.Substring(1) + "@localhost", mobile = NewMobile(), flow;
            string company = AuditRemindTests.Company();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // the second node audited by an employee with a mail address and a mobile; the flow the administrator's on FlowSetting
                AuditRemindTests.Employee(client, name + "人", address, mobile);
                flow = FlowTests.AuditedFlow(client, name, "6", "admin," + name + "人", name + "经理", name + "总经理");
                client.Get("FlowAudit/FlowSetting.aspx?from=1&uid=1");
                // The flow is set as the campaign flow on FlowSetting, so it can be chosen in
                // ddlFlow when the campaign is submitted.
                client.Post(new Dictionary<string, string> { { "marketActivityFlow", flow }, { "btnSave", "保存" } });
                UseSmsAccount();
                // Both the mail and the text of the campaign-awaiting-audit reminder are switched
                // on, and the settings page must report the save.
                Assert.Contains("保存成功！", SystemSetting.EmailNoteInfoTests.Switch(client, "市场活动待审核提醒", true, true));
            }
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    string no = NewCampaign(client, name);
                    client.Post(new Dictionary<string, string> { { "ddlFlow", flow }, { "btnSubmitToAudit", "提交审核" } });
                    Assert.Contains("提交审核成功！", client.Html);
                    // Mailed runs the audit and waits, up to the given limit, for a mail to the
                    // address. Passing at the first node with 2 and 同意 sends the campaign on to
                    // the second node's auditor.
                    Mail mail = AuditRemindTests.Mailed(address, () => AuditTests.Audit(client, "FlowAudit/MyAuditting.aspx", no, name + "经理", "2", "同意"), 20000);
                    Assert.Equal("市场活动等待您审核", mail.Subject);
                    // Carriage returns are removed so the company name can be found at the start
                    // of a line, followed by a space.
                    Assert.Contains("\n" + company + " ", mail.Body.Replace("\r", ""));
                    // Single requires exactly one recorded text line holding the mobile, and that
                    // line must end with the company name.
                    Assert.EndsWith("等待您审核。" + company + "\"}", SmsRecorded().Split('\n').Single(l => l.Contains(mobile)));
                }
            }
            finally
            {
                // This runs even when an assert fails: the flow's FLOW_USER rows are deleted and
                // the reminder is switched off again.
                Exec("DELETE FROM FLOW_USER WHERE FU_FLOW_KEY = @p0", int.Parse(flow));
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                    SystemSetting.EmailNoteInfoTests.Switch(client, "市场活动待审核提醒", false, false);
            }
        }
    }
}
