using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.FlowAudit
{
    /// <summary>
    /// 057: the audits waiting for me (MyAuditting: search by number, type, state) and an audit's record (AuditRecord).
    /// The audits stand as rows: the order, quotation and contract screens that submit them are not in the build.
    /// </summary>
    [Collection("site")]
    public class MyAudittingTests
    {
        private const string List = "FlowAudit/MyAuditting.aspx";
        private readonly SiteFixture site;

        public MyAudittingTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Key(string sql)
        {
            return SqlHelper.GetInstance().ExecuteScalar(sql).ToString();
        }

        private static string Audit(string flow, string phase, string no, int type, int state, string dt)
        {
            SqlHelper.GetInstance().ExecuteNonquery("INSERT INTO AUDIT (AU_REL_KEY, AU_REL_TYP_CD, AU_FLOW_KEY, AU_FP_KEY, AU_STAT_CD, AU_CREATE_BY, AU_CREATE_DT) VALUES (N'"
                + no + "', " + type + ", " + flow + ", " + phase + ", " + state + ", N'1', '" + dt + "')");
            return Key("SELECT AU_KEY FROM AUDIT WHERE AU_REL_KEY = N'" + no + "'");
        }

        private static void Detail(string au, string phase, string emp, int state, string remark)
        {
            SqlHelper.GetInstance().ExecuteNonquery("INSERT INTO AUDIT_DETAIL (AD_AU_KEY, AD_FP_KEY, AD_EMP_NO, AD_STAT_CD, AD_REMARK, AD_AUDIT_DT) VALUES ("
                + au + ", " + phase + ", N'" + emp + "', " + state + ", N'" + remark + "', '2026-03-01')");
        }

        [Fact]
        public void MyPendingAudits_AreListedAndSearched_WithTheirRecord()
        {
            SqlHelper db = SqlHelper.GetInstance();
            db.ExecuteNonquery(@"DELETE FROM AUDIT_DETAIL WHERE AD_AU_KEY IN (SELECT AU_KEY FROM AUDIT WHERE AU_REL_KEY LIKE N'MA-%'); DELETE FROM AUDIT WHERE AU_REL_KEY LIKE N'MA-%';
 DELETE FROM FLOW_PHASE WHERE FP_FLOW_KEY IN (SELECT FLOW_KEY FROM FLOW WHERE FLOW_NAME = N'MA-F'); DELETE FROM FLOW WHERE FLOW_NAME = N'MA-F';
 INSERT INTO FLOW (FLOW_NAME, FLOW_TYP_CD, FLOW_IS_VALID) VALUES (N'MA-F', 1, 1)");
            string flow = Key("SELECT FLOW_KEY FROM FLOW WHERE FLOW_NAME = N'MA-F'");
            db.ExecuteNonquery("INSERT INTO FLOW_PHASE (FP_FLOW_KEY, FP_NM, FP_SEQ, FP_NEED_ALL_FG) VALUES (" + flow + ", N'MA-经理', 0, 0), (" + flow + ", N'MA-总经理', 1, 0)");
            string p1 = Key("SELECT FP_KEY FROM FLOW_PHASE WHERE FP_NM = N'MA-经理'"), p2 = Key("SELECT FP_KEY FROM FLOW_PHASE WHERE FP_NM = N'MA-总经理'");
            Detail(Audit(flow, p1, "MA-O1", 1, 0, "2026-01-05"), p1, "1", 0, "");
            string q = Audit(flow, p2, "MA-O2", 1, 1, "2026-02-01");
            Detail(q, p1, "1", 2, "MA-ok");
            Detail(q, p2, "1", 0, "");
            Detail(Audit(flow, p1, "MA-C1", 3, 0, "2026-02-02"), p1, "X9", 0, "");

            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(List);
                Assert.Contains(">MA-O1</a>", client.Html);
                Assert.Contains(">MA-O2</a>", client.Html);
                Assert.DoesNotContain("MA-C1", client.Html);
                Assert.Contains("FlowAudit/AuditRecord.aspx&amp;auid=" + q + "&amp;no=MA-O2&amp;type=1", client.Html);

                client.Post(new Dictionary<string, string> { { "txtNo", "MA-O1" }, { "btnSearch", "查询" } });
                Assert.Contains(">MA-O1</a>", client.Html);
                Assert.DoesNotContain("MA-O2", client.Html);
                client.Post(new Dictionary<string, string> { { "txtNo", "MA-" }, { "ddlType", "1" }, { "ddlStatus", "1" }, { "btnSearch", "查询" } });
                Assert.Contains(">MA-O2</a>", client.Html);
                Assert.DoesNotContain(">MA-O1</a>", client.Html);
                client.Post(new Dictionary<string, string> { { "txtNo", "MA-" }, { "ddlType", "2" }, { "ddlStatus", "" }, { "btnSearch", "查询" } });
                Assert.DoesNotContain(">MA-O", client.Html);

                client.Get("FlowAudit/AuditRecord.aspx?auid=" + q + "&no=MA-O2&type=1");
                Assert.Matches("MA-经理</td><td>[^<]*</td><td>审核通过</td><td>MA-ok</td>", client.Html);
                Assert.DoesNotContain("MA-总经理", client.Html);
                // A number with no audit: the code's "deleted" message, and the window closes.
                client.Get("FlowAudit/AuditRecord.aspx?no=MA-X&type=2");
                Assert.Contains("CloseWindow()", client.Html);
            }
        }
    }
}
