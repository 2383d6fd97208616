using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.FlowAudit
{
    /// <summary>
    /// Audit flows: a flow and its nodes entered on FlowInfo (new, then edit), listed on ViewFlow.
    /// (A browser posts a checked box as "on"; the test client posts the box's empty value, so the tests give "on".)
    /// The nodes here have no auditors; AuditedFlow picks them in the employee selection dialogs (SelectEmployee, MuiltEmp).
    /// </summary>
    [Collection("site")]
    public class FlowTests
    {
        private const string Info = "FlowAudit/FlowInfo.aspx";
        private readonly SiteFixture site;

        public FlowTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Msg(string html)
        {
            return Regex.Match(html, "<span id=\"lblMsg\">([^<]*)</span>").Groups[1].Value;
        }

        private static void Node(WebFormsClient client, string name)
        {
            client.Post(new Dictionary<string, string> { { "txtNodeName", name }, { "radAuditType", "0" }, { "chkIsValid", "on" }, { "btnNodeAdd", "添加" } });
        }

        private static void NewFlow(WebFormsClient client, string name, params string[] nodes)
        {
            client.Get(Info + "?op=1");
            foreach (string node in nodes) Node(client, node);
            client.Post(new Dictionary<string, string> { { "txtName", name }, { "ddlType", "1" }, { "chkIsValid", "on" }, { "txtRemark", "r " + name }, { "btnSave", "保存" } });
        }

        /// <summary>A flow of the type entered on FlowInfo, each node audited by the employee of that name (the administrator is
        /// "admin"; "a,b" names one per node) picked on SelectEmployee and MuiltEmp, which btnSearchEmp opens and then reads; returns its key.</summary>
        internal static string AuditedFlow(WebFormsClient client, string name, string type, string auditors, params string[] nodes)
        {
            string[] names = auditors.Split(','), queries = System.Array.ConvertAll(names, n => SystemSetting.EmployeeListTests.NameQuery(client, n));
            client.Get(Info + "?op=1");
            for (int i = 0; i < nodes.Length; i++)
            {
                string node = nodes[i], auditor = names[System.Math.Min(i, names.Length - 1)], query = queries[System.Math.Min(i, names.Length - 1)];
                string html = client.Html;
                System.Uri at = client.Location;
                client.Get("SystemSetting/SelectEmployee.aspx?SearchType=multi");
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                client.Post(new Dictionary<string, string> { { Regex.Match(client.Html, "name=\"([^\"]*ckbSelect)\"(?:(?!</tr>).)*>" + auditor + "<", RegexOptions.Singleline).Groups[1].Value, "on" }, { "btnOK", "x" } });
                client.Get("SystemSetting/MuiltEmp.aspx?op=1&MsRalationClass=FLOWAUDIT&MsRalationKey=&sessionName=AUDITList");
                client.Post(new Dictionary<string, string> { { "btnAdd", "x" } });
                client.Post(new Dictionary<string, string> { { "btnConfirm", "x" } });
                MarketAnalysis.PromotionFormTests.Back(client, html, at);
                client.Post(new Dictionary<string, string> { { "btnSearchEmp", "x" } });
                Node(client, node);
            }
            client.Post(new Dictionary<string, string> { { "txtName", name }, { "ddlType", type }, { "chkIsValid", "on" }, { "btnSave", "保存" } });
            Assert.Contains("CloseWindow()", client.Html);
            return SqlHelper.GetInstance().ExecuteScalar("SELECT FLOW_KEY FROM FLOW WHERE FLOW_NAME = N'" + name + "'").ToString();
        }

        [Fact]
        public void Flows_AreEnteredWithTheirNodes_Edited_AndListed()
        {
            SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM FLOW_PHASE WHERE FP_FLOW_KEY IN (SELECT FLOW_KEY FROM FLOW WHERE FLOW_NAME LIKE N'FT-%'); DELETE FROM FLOW WHERE FLOW_NAME LIKE N'FT-%'");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // The code's checks: a flow needs a node, a node's name is unique in its flow.
                client.Get(Info + "?op=1");
                client.Post(new Dictionary<string, string> { { "txtName", "FT-A" }, { "ddlType", "1" }, { "btnSave", "保存" } });
                Assert.Equal("请先添加审批节点", Msg(client.Html));
                Node(client, "经理");
                Node(client, "经理");
                Assert.Contains("节点名称已存在", client.Html);

                NewFlow(client, "FT-A", "经理", "总经理");
                Assert.Contains("CloseWindow()", client.Html);
                NewFlow(client, "FT-B", "财务");
                // The same name within a type is refused.
                NewFlow(client, "FT-A", "x");
                Assert.Equal("流程名称已存在", Msg(client.Html));

                string key = SqlHelper.GetInstance().ExecuteScalar("SELECT FLOW_KEY FROM FLOW WHERE FLOW_NAME = N'FT-A'").ToString();
                client.Get(Info + "?op=0&key=" + key);
                Assert.Contains("value=\"FT-A\"", client.Html);
                Assert.Matches("<option value=\"\\d+\">经理</option>\\s*<option value=\"\\d+\">总经理</option>", client.Html);

                client.Get(Info + "?op=2&key=" + key);
                Node(client, "董事长");
                client.Post(new Dictionary<string, string> { { "txtName", "FT-A2" }, { "chkIsValid", "on" }, { "btnSave", "保存" } });
                Assert.Equal("保存成功！", Msg(client.Html));

                client.Get("FlowAudit/ViewFlow.aspx?ty=1");
                Assert.Contains("FT-A2", client.Html);
                Assert.Contains("FT-B", client.Html);
                Assert.Contains("linkPath=FlowAudit/FlowInfo.aspx&amp;op=0&amp;key=" + key + "&#39;", client.Html);
                client.Get(Info + "?op=0&key=" + key);
                Assert.Contains(">董事长</option>", client.Html);
            }
        }
    }
}
