using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.FlowAudit
{
    /// <summary>
    /// 057: the audits I have audited (MyAudited) and taking back my pass (ReAudit, opened from MyAudited).
    /// The audits and the contract stand as rows: the contract screens that submit them are not in the build.
    /// </summary>
    [Collection("site")]
    public class MyAuditedTests
    {
        private const string List = "FlowAudit/MyAudited.aspx";
        private readonly SiteFixture site;

        public MyAuditedTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Key(string sql)
        {
            return SqlHelper.GetInstance().ExecuteScalar(sql).ToString();
        }

        private static string Audit(string flow, string phase, string no, int state)
        {
            SqlHelper.GetInstance().ExecuteNonquery("INSERT INTO AUDIT (AU_REL_KEY, AU_REL_TYP_CD, AU_FLOW_KEY, AU_FP_KEY, AU_STAT_CD, AU_CREATE_BY, AU_CREATE_DT) VALUES (N'"
                + no + "', 3, " + flow + ", " + phase + ", " + state + ", N'1', '2026-03-01')");
            return Key("SELECT AU_KEY FROM AUDIT WHERE AU_REL_KEY = N'" + no + "'");
        }

        private static void Detail(string au, string phase, string emp, int state)
        {
            SqlHelper.GetInstance().ExecuteNonquery("INSERT INTO AUDIT_DETAIL (AD_AU_KEY, AD_FP_KEY, AD_EMP_NO, AD_STAT_CD, AD_REMARK, AD_AUDIT_DT) VALUES ("
                + au + ", " + phase + ", N'" + emp + "', " + state + ", N'', '2026-03-02')");
        }

        [Fact]
        public void MyAuditedList_ReAuditTakesBackMyPass()
        {
            SqlHelper db = SqlHelper.GetInstance();
            db.ExecuteNonquery(@"DELETE FROM AUDIT_DETAIL WHERE AD_AU_KEY IN (SELECT AU_KEY FROM AUDIT WHERE AU_REL_KEY LIKE N'RA-%'); DELETE FROM AUDIT WHERE AU_REL_KEY LIKE N'RA-%';
 DELETE FROM SALES_CONTRACT WHERE SC_NO LIKE N'RA-%';
 INSERT INTO SALES_CONTRACT (SC_NO, SC_STATUS, SC_AUDIT_STATUS) VALUES (N'RA-C1', 1, 1), (N'RA-C2', 2, 1)");
            string flow;
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                flow = FlowTests.AuditedFlow(client, "RA-F" + System.Guid.NewGuid().ToString("N").Substring(0, 6), "3", "admin", "RA-经理", "RA-总经理");
            string p1 = Key("SELECT MIN(FP_KEY) FROM FLOW_PHASE WHERE FP_FLOW_KEY = " + flow), p2 = Key("SELECT MAX(FP_KEY) FROM FLOW_PHASE WHERE FP_FLOW_KEY = " + flow);
            string a1 = Audit(flow, p2, "RA-C1", 1);
            Detail(a1, p1, "1", 2);
            Detail(a1, p2, "X9", 0);
            string a2 = Audit(flow, p2, "RA-C2", 1);
            Detail(a2, p1, "1", 2);
            Detail(Audit(flow, p1, "RA-C3", 0), p1, "1", 0);

            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(List);
                Assert.Contains(">RA-C1</a>", client.Html);
                Assert.Contains(">RA-C2</a>", client.Html);
                Assert.DoesNotContain("RA-C3", client.Html);
                // Only the contract still in edit may be re-audited.
                Assert.Contains("FlowAudit/ReAudit.aspx&amp;auid=" + a1 + "&amp;fpkey=" + p2, client.Html);
                Assert.DoesNotContain("ReAudit.aspx&amp;auid=" + a2 + "&", client.Html);

                client.Get("FlowAudit/ReAudit.aspx?auid=" + a1 + "&fpkey=" + p2);
                client.Post(new Dictionary<string, string> { { "txtremark", "RA-back" }, { "btnReject", "重提审核" } });
                Assert.Contains("window.returnValue=true", client.Html);
                Assert.Equal(p1, Key("SELECT AU_FP_KEY FROM AUDIT WHERE AU_KEY = " + a1));
                Assert.Equal("0", Key("SELECT COUNT(1) FROM AUDIT_DETAIL WHERE AD_AU_KEY = " + a1 + " AND AD_EMP_NO = N'X9'"));

                // Back in my pending audits, out of my audited ones.
                client.Get(List);
                Assert.DoesNotContain(">RA-C1</a>", client.Html);
                client.Get("FlowAudit/MyAuditting.aspx");
                Assert.Contains(">RA-C1</a>", client.Html);
            }
        }
    }
}
