using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.FlowAudit
{
    /// <summary>
    /// The audits I have audited (MyAudited) and taking back my pass (ReAudit, opened from MyAudited).
    /// The contracts are made from orders on ContractInfo and submitted there to contract flows of FlowInfo/FlowSetting, passed on Audit.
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

        /// <summary>A new contract of the order submitted to the flow on ContractInfo; its number.</summary>
        private static string Submit(WebFormsClient client, string orders, string order, string flow)
        {
            SalesBehavior.ContractTests.NewContract(client, orders, order, "RA" + order, "1000");
            string no = Key("SELECT SC_NO FROM SALES_CONTRACT WHERE SC_ORDER_NO = N'" + order + "'");
            client.Get("SalesBehavior/ContractInfo.aspx?op=view&key=" + no);
            client.Post(new Dictionary<string, string> { { "ddlFlow", flow }, { "btnSubmitToAudit", "提交审核" } });
            Assert.Contains("提交成功！", client.Html);
            return no;
        }

        [Fact]
        public void MyAuditedList_ReAuditTakesBackMyPass()
        {
            string tag = System.Guid.NewGuid().ToString("N").Substring(0, 6), flow = "0", one = "0", c1, c2, c3, a1, a2, p1, p2;
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    // Contract flows (type 3) of the administrator: one whose second node another employee audits, one of a node he audits.
                    AuditRemindTests.Employee(client, "RA-X" + tag, "x@example.com", "");
                    flow = FlowTests.AuditedFlow(client, "RA-F" + tag, "3", "admin,RA-X" + tag, "RA-经理", "RA-总经理");
                    one = FlowTests.AuditedFlow(client, "RA-G" + tag, "3", "admin", "RA-主管");
                    client.Get("FlowAudit/FlowSetting.aspx?from=1&uid=1");
                    client.Post(new Dictionary<string, string> { { "contactFlow", flow + "," + one }, { "btnSave", "保存" } });
                    p1 = Key("SELECT MIN(FP_KEY) FROM FLOW_PHASE WHERE FP_FLOW_KEY = " + flow);
                    p2 = Key("SELECT MAX(FP_KEY) FROM FLOW_PHASE WHERE FP_FLOW_KEY = " + flow);
                    string[] nos, more;
                    string orders = SalesBehavior.NewOrderTests.Orders(client, "RA" + tag, out nos), others = SalesBehavior.NewOrderTests.Orders(client, "RB" + tag, out more);
                    // C1 passed by me, pending on the other employee; C2 passed, in effect and won; C3 not yet audited by me.
                    c1 = Submit(client, orders, nos[0], flow);
                    AuditTests.Audit(client, "FlowAudit/MyAuditting.aspx", c1, "RA-经理", "2", "RA-ok");
                    c2 = Submit(client, orders, nos[1], one);
                    AuditTests.Audit(client, "FlowAudit/MyAuditting.aspx", c2, "RA-主管", "2", "RA-ok");
                    client.Get("SalesBehavior/ContractInfo.aspx?op=view&key=" + c2);
                    client.Post(new Dictionary<string, string> { { "btnEffect", "生效" } });
                    client.Post(new Dictionary<string, string> { { "btnEndCase", "赢单" } });
                    c3 = Submit(client, others, more[0], flow);
                    a1 = Key("SELECT AU_KEY FROM AUDIT WHERE AU_REL_TYP_CD = 3 AND AU_REL_KEY = N'" + c1 + "'");
                    a2 = Key("SELECT AU_KEY FROM AUDIT WHERE AU_REL_TYP_CD = 3 AND AU_REL_KEY = N'" + c2 + "'");
                    Assert.Equal("2", Key("SELECT SC_STATUS FROM SALES_CONTRACT WHERE SC_NO = N'" + c2 + "'"));
                }
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    client.Get(List);
                    Assert.Contains(">" + c1 + "</a>", client.Html);
                    Assert.Contains(">" + c2 + "</a>", client.Html);
                    Assert.DoesNotContain(">" + c3 + "</a>", client.Html);
                    // Only the contract still in edit may be re-audited.
                    Assert.Contains("FlowAudit/ReAudit.aspx&amp;auid=" + a1 + "&amp;fpkey=" + p2, client.Html);
                    Assert.DoesNotContain("ReAudit.aspx&amp;auid=" + a2 + "&", client.Html);

                    Assert.Equal("1", Key("SELECT COUNT(1) FROM AUDIT_DETAIL WHERE AD_AU_KEY = " + a1 + " AND AD_FP_KEY = " + p2));
                    client.Get("FlowAudit/ReAudit.aspx?auid=" + a1 + "&fpkey=" + p2);
                    client.Post(new Dictionary<string, string> { { "txtremark", "RA-back" }, { "btnReject", "重提审核" } });
                    Assert.Contains("window.returnValue=true", client.Html);
                    Assert.Equal(p1, Key("SELECT AU_FP_KEY FROM AUDIT WHERE AU_KEY = " + a1));
                    Assert.Equal("0", Key("SELECT COUNT(1) FROM AUDIT_DETAIL WHERE AD_AU_KEY = " + a1 + " AND AD_FP_KEY = " + p2));

                    // Back in my pending audits, out of my audited ones.
                    client.Get(List);
                    Assert.DoesNotContain(">" + c1 + "</a>", client.Html);
                    client.Get("FlowAudit/MyAuditting.aspx");
                    Assert.Contains(">" + c1 + "</a>", client.Html);
                }
            }
            finally
            {
                SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM FLOW_USER WHERE FU_FLOW_KEY IN (" + flow + ", " + one + ")");
            }
        }
    }
}
