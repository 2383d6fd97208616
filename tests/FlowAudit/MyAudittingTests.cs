/*
 * Checks the pending-audit list and its record window against audits made in two ways: through the
 * site, where flows are built by FlowTests.AuditedFlow, assigned on FlowSetting, and orders are
 * submitted and passed by AuditTests, and as rows written straight into AUDIT and AUDIT_DETAIL by
 * Audit and Detail. The test sets up every audit first. Then it reads the list, posts three
 * searches in turn on the same page, and opens AuditRecord twice. Key is the scalar reader that
 * both the setup and the assertions use.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.FlowAudit
{
    /// <summary>
    /// The audits waiting for me (MyAuditting: search by number, type, state) and an audit's record (AuditRecord).
    /// The audits stand as rows: the order, quotation and contract screens that submit them are not in the build.
    /// </summary>
    [Collection("site")]
    public class MyAudittingTests
    {
        /// <summary>
        /// The pending list is the start page of the test and is also the page handed to
        /// AuditTests.Audit for finding the audit to pass.
        /// </summary>
        private const string List = "FlowAudit/MyAuditting.aspx";
        private readonly SiteFixture site;

        public MyAudittingTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Returns the first column of the first row as text; the test reads audit and phase keys
        /// with it.
        /// </summary>
        private static string Key(string sql)
        {
            return SqlHelper.GetInstance().ExecuteScalar(sql).ToString();
        }

        /// <summary>
        /// Writes one AUDIT row for the number no, with its relation type and state, created by
        /// employee 1 at dt and standing at the given phase of the flow, then reads its key back by
        /// number. The lookup expects no other audit to carry that number, which the run's tag
        /// inside the number provides.
        /// </summary>
        private static string Audit(string flow, string phase, string no, int type, int state, string dt)
        {
            SqlHelper.GetInstance().ExecuteNonquery("INSERT INTO AUDIT (AU_REL_KEY, AU_REL_TYP_CD, AU_FLOW_KEY, AU_FP_KEY, AU_STAT_CD, AU_CREATE_BY, AU_CREATE_DT) VALUES (N'"
                + no + "', " + type + ", " + flow + ", " + phase + ", " + state + ", N'1', '" + dt + "')");
            return Key("SELECT AU_KEY FROM AUDIT WHERE AU_REL_KEY = N'" + no + "'");
        }

        /// <summary>
        /// Adds one step to audit au at the given phase for employee emp, with its state and
        /// remark, always dated 2026-03-01.
        /// </summary>
        private static void Detail(string au, string phase, string emp, int state, string remark)
        {
            SqlHelper.GetInstance().ExecuteNonquery("INSERT INTO AUDIT_DETAIL (AD_AU_KEY, AD_FP_KEY, AD_EMP_NO, AD_STAT_CD, AD_REMARK, AD_AUDIT_DT) VALUES ("
                + au + ", " + phase + ", N'" + emp + "', " + state + ", N'" + remark + "', '2026-03-01')");
        }

        [Fact]
        public void MyPendingAudits_AreListedAndSearched_WithTheirRecord()
        {
            // Six hex characters from a new GUID make every number and flow name of this run
            // differ from earlier runs, so lookups by name or number find a single row.
            string tag = System.Guid.NewGuid().ToString("N").Substring(0, 6), o1, o2, c1, q;
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // Order flows of the administrator (FlowInfo, FlowSetting): one he audits, one another employee (EmployeeInfo) audits.
                string flow = FlowTests.AuditedFlow(client, "MA-F" + tag, "1", "admin", "MA-经理", "MA-总经理");
                AuditRemindTests.Employee(client, "MA-X" + tag, "x@example.com", "");
                // The other flow's only node is audited by MA-X, so the order c1 submitted to it
                // waits on that employee and not on the administrator.
                string other = FlowTests.AuditedFlow(client, "MA-G" + tag, "1", "MA-X" + tag, "MA-主管");
                client.Get("FlowAudit/FlowSetting.aspx?from=1&uid=1");
                // uid=1 is the administrator: both flows become his order flows, and no quotation
                // flow is set.
                client.Post(new Dictionary<string, string> { { "orderFlow", flow + "," + other }, { "priceFlow", "" }, { "btnSave", "保存" } });
                // An order passed its first node, another pending on the other employee.
                o2 = AuditTests.Submit(client, "MA" + tag, flow);
                // Passing the first node moves o2 on to MA-总经理, whom the administrator also
                // audits, so o2 stays in his pending list.
                AuditTests.Audit(client, List, o2, "MA-经理", "2", "MA-ok");
                c1 = AuditTests.Submit(client, "MC" + tag, other);
                q = Key("SELECT AU_KEY FROM AUDIT WHERE AU_REL_TYP_CD = 1 AND AU_REL_KEY = N'" + o2 + "'");
                // An order's audit not started stays a row (state 0: a submit starts it at 1).
                string p1 = Key("SELECT MIN(FP_KEY) FROM FLOW_PHASE WHERE FP_FLOW_KEY = " + flow);
                // o1 is assigned inline: an order audit not yet started (state 0) at the flow's
                // first phase, with an unaudited step for employee 1.
                Detail(Audit(flow, p1, o1 = "MA-O1" + tag, 1, 0, "2026-01-05"), p1, "1", 0, "");
                // Unassigns both flows from the administrator; the audits already made keep their
                // flow keys, and the list below still shows o1 and o2.
                SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM FLOW_USER WHERE FU_FLOW_KEY IN (" + flow + ", " + other + ")");

                client.Get(List);
                Assert.Contains(">" + o1 + "</a>", client.Html);
                Assert.Contains(">" + o2 + "</a>", client.Html);
                Assert.DoesNotContain(">" + c1 + "</a>", client.Html);
                // The record link is HTML-encoded, so its separators appear as &amp;.
                Assert.Contains("FlowAudit/AuditRecord.aspx&amp;auid=" + q + "&amp;no=" + o2 + "&amp;type=1", client.Html);

                // A search by number narrows the list to o1 alone.
                client.Post(new Dictionary<string, string> { { "txtNo", o1 }, { "btnSearch", "查询" } });
                Assert.Contains(">" + o1 + "</a>", client.Html);
                Assert.DoesNotContain(">" + o2 + "</a>", client.Html);
                // With the number cleared, type 1 and state 1 keep the submitted o2 and drop o1,
                // which is still at state 0.
                client.Post(new Dictionary<string, string> { { "txtNo", "" }, { "ddlType", "1" }, { "ddlStatus", "1" }, { "btnSearch", "查询" } });
                Assert.Contains(">" + o2 + "</a>", client.Html);
                Assert.DoesNotContain(">" + o1 + "</a>", client.Html);
                // Type 2 with any state drops both orders, since their audits are type 1.
                client.Post(new Dictionary<string, string> { { "txtNo", "" }, { "ddlType", "2" }, { "ddlStatus", "" }, { "btnSearch", "查询" } });
                Assert.DoesNotContain(">" + o1 + "</a>", client.Html);
                Assert.DoesNotContain(">" + o2 + "</a>", client.Html);

                client.Get("FlowAudit/AuditRecord.aspx?auid=" + q + "&no=" + o2 + "&type=1");
                // One record row: node name, any date text, the pass status, then the remark given
                // when passing.
                Assert.Matches("MA-经理</td><td>[^<]*</td><td>审核通过</td><td>MA-ok</td>", client.Html);
                // The record lists only nodes already audited; the second node has not been
                // reached yet.
                Assert.DoesNotContain("MA-总经理", client.Html);
                // A number with no audit: the code's "deleted" message, and the window closes.
                client.Get("FlowAudit/AuditRecord.aspx?no=MA-X&type=2");
                Assert.Contains("CloseWindow()", client.Html);
            }
        }
    }
}
