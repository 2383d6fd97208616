/*
 * Drives the follow-up pages of a sales chance over HTTP. Create opens TrackInfo for a customer,
 * reads the number it shows and saves a follow-up with a fixed future appointment. Search filters
 * TrackManager by customer name and flattens each data row to pipe-separated text. Edit posts a
 * result and its date. The tests check the whole flow: the list, completion, the view and the
 * reminder screen. They also check the refusals without a chance or without a result date, and
 * that a chance cannot be deleted while follow-ups refer to it. Customers and chances come from
 * SalesChanceTests.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>
    /// The follow-ups of a sales chance: the list (TrackManager.aspx) with its search and delete,
    /// the new/edit dialog (TrackInfo.aspx), the view (TrackView.aspx) and the reminder screen
    /// (Wake.aspx). Customers are rows (see SalesChanceTests); the chance is entered on the sales chance dialog.
    /// The reminder switch for customer bookings (SETREMID type 4) is the seeded one.
    /// </summary>
    [Collection("site")]
    public class TrackTests
    {
        private const string List = "SalesBehavior/Track/TrackManager.aspx";
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public TrackTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Returns the text of the first alert('...') on the page, or an empty string when there is
        /// none.
        /// </summary>
        private static string Alert(string html)
        {
            return Regex.Match(html, "alert\\('([^']*)'\\)").Groups[1].Value;
        }

        /// <summary>
        /// Every tag becomes '|', then any run of whitespace and pipes becomes one '|'.
        /// "&lt;tr&gt;&lt;td&gt; A &lt;/td&gt;&lt;td&gt;B&lt;/td&gt;&lt;/tr&gt;" first gives "|| A
        /// ||B||" and then "|A|B|".
        /// </summary>
        private static string Text(string html)
        {
            return Regex.Replace(Regex.Replace(html, "<[^>]*>", "|"), "\\s*\\|[\\s|]*", "|");
        }

        /// <summary>The new follow-up dialog as the chance's dialog opens it (SaleCustNo); returns the follow-up's number.</summary>
        private static string Create(WebFormsClient client, string custKey, string theme, bool wake)
        {
            client.Get("SalesBehavior/Track/TrackInfo.aspx?operate=Create&SaleCustNo=" + custKey);
            // The dialog shows the follow-up's number in labNO before saving. It is read here
            // because the list and the view are later looked up by it.
            string no = Regex.Match(client.Html, "id=\"labNO\">([^<]*)<").Groups[1].Value;
            Dictionary<string, string> form = new Dictionary<string, string> { { "ddlLinkMan", SalesChanceTests.Contact(custKey) }, { "txtTrackDate", "2026-12-20 10:00" },
                { "drpTrackType", "3" }, { "txtTrackTheme", theme }, { "txtTrackContent", theme + "的内容" }, { "btnSave", "保存" } };
            // chkCreateWake is posted only when asked for. The view later reports whether a
            // reminder was created.
            if (wake) form["chkCreateWake"] = "on";
            client.Post(form);
            // ShowOnGoing() appears in the page only after a successful save, so a refused save
            // fails here.
            Assert.Contains("ShowOnGoing()", client.Html);
            return no;
        }

        /// <summary>The list searched by customer name: the data rows' cells as text.</summary>
        private static List<string> Search(WebFormsClient client, string custKey)
        {
            client.Get(List);
            client.Post(new Dictionary<string, string> { { "txtCustName", "客户" + custKey }, { "btnSearch", "查询" } });
            List<string> rows = new List<string>();
            // Only rows holding a chkSingleSelect checkbox are data rows; this skips the header. A
            // row showing disedit.png is one that can no longer be edited, and its text is marked
            // with "done".
            foreach (Match row in Regex.Matches(client.Html, "<tr>(.*?)</tr>", RegexOptions.Singleline))
                if (row.Value.Contains("chkSingleSelect"))
                    rows.Add(Text(row.Groups[1].Value) + (row.Value.Contains("disedit.png") ? "done" : ""));
            return rows;
        }

        private static string Edit(WebFormsClient client, string no, string custKey, string result, string resultDate)
        {
            client.Get("SalesBehavior/Track/TrackInfo.aspx?operate=Edit&leadNo=" + no);
            // Returns the page after the post, so callers can read its alert or its validation
            // label.
            return client.Post(new Dictionary<string, string> { { "ddlLinkMan", SalesChanceTests.Contact(custKey) },
                { "drpTrackType", "3" }, { "txtResult", result }, { "txtDescript", result + "的说明" }, { "txtResultDate", resultDate }, { "btnSave", "保存" } });
        }

        [Fact]
        public void FollowUpsAreEnteredListedCompletedAndViewed()
        {
            db.ExecuteNonquery("UPDATE SETREMID SET SR_FG = 1 WHERE SR_TYPE = 4");   // the seeded switch; another test may have switched it off
            string cust = SalesChanceTests.NewCustomer();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                SalesChanceTests.Create(client, cust, "打印机采购", "5000");
                string first = Create(client, cust, "上门演示", true);
                string second = Create(client, cust, "电话回访", false);

                List<string> rows = Search(client, cust);
                Assert.Equal(2, rows.Count);   // newest first
                // The two &nbsp; cells are the empty result date and result of a follow-up that is
                // not yet completed.
                Assert.Equal("|客户" + cust + "|张三|0755-1|电话回访|2026-12-20 10:00|&nbsp;|&nbsp;|Chance Seller|" + second + "|", rows[0]);
                Assert.Equal("|客户" + cust + "|张三|0755-1|上门演示|2026-12-20 10:00|&nbsp;|&nbsp;|Chance Seller|" + first + "|", rows[1]);

                // The result with its date completes the follow-up: the list no longer offers to edit it.
                string date = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") + " 09:00";
                Assert.Equal("更新成功", Alert(Edit(client, first, cust, "已下单", date)));
                // Index 1 is the first follow-up, still second in the list because the order does
                // not change when it is completed.
                Assert.Equal("|客户" + cust + "|张三|0755-1|上门演示|2026-12-20 10:00|" + date + "|已下单|Chance Seller|" + first + "|done", Search(client, cust)[1]);

                string view = Text(client.Get("SalesBehavior/Track/TrackView.aspx?leadNo=" + first));
                // The view names the chance by its subject and shows the chance's own key, as
                // SalesChanceTests.Chances returns it.
                Assert.Contains("|机会主题|打印机采购|" + SalesChanceTests.Chances(cust)[0] + "|", view);
                // Drop-down type 3 is shown by its label. The result's description comes from
                // Edit, and the reminder is shown as created because of chkCreateWake.
                Assert.Contains("|预约时间|2026-12-20 10:00|接触方式|拜访|接触主题|接触内容|上门演示的内容|接触结果|已下单的说明|接触时间|" + date + "|消息提醒|已创建|", view);
                Assert.Contains("|消息提醒|未创建|", Text(client.Get("SalesBehavior/Track/TrackView.aspx?leadNo=" + second)));

                // The reminder screen shows the appointment's date without its time.
                Assert.Contains("|客户名称|客户" + cust + "|预约时间|2026-12-20|接触主题|上门演示|接触方式|拜访|", Text(client.Get("SalesBehavior/Track/Wake.aspx?leadNo=" + first)));
                // Posting btnCreate on that same screen creates the reminder message.
                Assert.Equal("新建消息提醒成功!", Alert(client.Post(new Dictionary<string, string> { { "btnCreate", "新建" } })));
            }
        }

        [Fact]
        public void AFollowUpNeedsAnOpenChanceAndAResultItsDate()
        {
            string cust = SalesChanceTests.NewCustomer();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // Without a chance the dialog alerts as soon as it opens.
                client.Get("SalesBehavior/Track/TrackInfo.aspx?operate=Create&SaleCustNo=" + cust);
                Assert.Equal("没有关联销售机会！", Alert(client.Html));
                // A save posted anyway is refused with the same alert, and the list stays empty.
                client.Post(new Dictionary<string, string> { { "ddlLinkMan", SalesChanceTests.Contact(cust) }, { "txtTrackDate", "2026-12-20 10:00" }, { "drpTrackType", "1" }, { "txtTrackTheme", "x" }, { "btnSave", "保存" } });
                Assert.Equal("没有关联销售机会！", Alert(client.Html));
                Assert.Empty(Search(client, cust));

                SalesChanceTests.Create(client, cust, "打印机采购", "5000");
                string no = Create(client, cust, "上门演示", false);
                // A result without a result date is refused by the Alertdate label, and the list
                // still shows no result.
                Assert.Contains("id=\"Alertdate\">接触结果必须有接触时间<", Edit(client, no, cust, "已下单", ""));
                Assert.DoesNotContain("已下单", Search(client, cust)[0]);
            }
        }

        [Fact]
        public void AChanceWithFollowUpsIsKeptUntilTheyAreDeleted()
        {
            string cust = SalesChanceTests.NewCustomer();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                SalesChanceTests.Create(client, cust, "打印机采购", "5000", "1");   // the administrator's own chance, which he may delete
                string chance = SalesChanceTests.Chances(cust)[0];
                Create(client, cust, "上门演示", false);

                client.Get("SalesBehavior/SalesChance/Sales.aspx");
                client.Post(new Dictionary<string, string> { { "txtCustomer", "客户" + cust }, { "drpPhase", "" }, { "btnSearch", "查询" } });
                Assert.Contains("|销售跟踪|", Text(client.Html));   // the follow-up moved the chance on
                // ctl02 is the first data row's checkbox in the GridView, because ctl01 is its
                // header row.
                client.Post(new Dictionary<string, string> { { "gvResult$ctl02$chkSingleSelect", "on" }, { "drpPhase", "" }, { "btnDelete", "删除" } });
                Assert.Equal("下列销售机会正在被使用不能删除:" + chance, Alert(client.Html));

                // Search leaves the client on TrackManager, so the next post deletes the single
                // follow-up there.
                Assert.Single(Search(client, cust));
                client.Post(new Dictionary<string, string> { { "gvResult$ctl02$chkSingleSelect", "on" }, { "btnDelete", "删除" } });
                Assert.Equal("更新成功", Alert(client.Html));
                Assert.Empty(Search(client, cust));

                // With the follow-up gone, the same delete on the chance list now removes the
                // chance.
                client.Get("SalesBehavior/SalesChance/Sales.aspx");
                client.Post(new Dictionary<string, string> { { "txtCustomer", "客户" + cust }, { "drpPhase", "" }, { "btnSearch", "查询" } });
                client.Post(new Dictionary<string, string> { { "gvResult$ctl02$chkSingleSelect", "on" }, { "drpPhase", "" }, { "btnDelete", "删除" } });
                Assert.Empty(SalesChanceTests.Chances(cust));
            }
            // This runs after the using block, so it is skipped when an assertion above fails.
            db.ExecuteNonqueryWithParam("DELETE FROM CUST WHERE CUST_KEY = @k", new SqlParameter("@k", cust));   // leaves the administrator's home page as it was
        }
    }
}
