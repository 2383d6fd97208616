/*
 * Tests the FlowSetting page, which chooses the approval flows a department or an employee may
 * use. The choices for departments are stored in FLOW_DEPT and those for employees in FLOW_USER.
 * The test creates flows on FlowInfo and departments through DepartmentSetTests' helpers. It then
 * posts the settings page in department mode (from=0) and employee mode (from=1) and checks the
 * stored rows by direct counts. Because it works on the shared administrator (employee 1) and
 * department 1, the steps have to run in the order written.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.SystemSetting;
using Xunit;

namespace Lorrolio.CRMS.Tests.FlowAudit
{
    /// <summary>FlowSetting: the flows a department (from DepartmentSet) or an employee may use, by type
    /// (FLOW_DEPT, FLOW_USER). A department's choice can go down to its departments and to their employees.</summary>
    [Collection("site")]
    public class FlowSettingTests
    {
        private readonly SiteFixture site;

        public FlowSettingTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string NewFlow(WebFormsClient client, string name, string type)
        {
            client.Get("FlowAudit/FlowInfo.aspx?op=1");
            // The first post adds one node to the new flow, and the second saves the flow with its
            // name, type and valid flag.
            client.Post(new Dictionary<string, string> { { "txtNodeName", "经理" }, { "radAuditType", "0" }, { "chkIsValid", "on" }, { "btnNodeAdd", "添加" } });
            client.Post(new Dictionary<string, string> { { "txtName", name }, { "ddlType", type }, { "chkIsValid", "on" }, { "btnSave", "保存" } });
            // The name is concatenated into the SQL; only the fixed FS- names of this test are
            // passed.
            return DepartmentSetTests.Scalar("SELECT FLOW_KEY FROM FLOW WHERE FLOW_NAME = N'" + name + "'").ToString();
        }

        private static int Count(string sql)
        {
            return System.Convert.ToInt32(DepartmentSetTests.Scalar(sql));
        }

        [Fact]
        public void ADepartmentsFlowsGoDownToItsDepartmentsAndEmployees()
        {
            // Rows from earlier runs are deleted first, children before parents, so each name
            // lookup below finds a single row.
            SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM DEPT WHERE DEPT_NAME LIKE N'FS-%'; DELETE FROM FLOW_PHASE WHERE FP_FLOW_KEY IN (SELECT FLOW_KEY FROM FLOW WHERE FLOW_NAME LIKE N'FS-%'); DELETE FROM FLOW WHERE FLOW_NAME LIKE N'FS-%'");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // Type 1 flows appear as orderFlow and are stored with type code 1. Type 2 appears
                // as priceFlow and is stored with type code 2.
                string a = NewFlow(client, "FS-订单甲", "1"), b = NewFlow(client, "FS-订单乙", "1"), q = NewFlow(client, "FS-报价", "2");
                client.Get(DepartmentSetTests.Page);
                DepartmentSetTests.New(client, "FS-华东");
                DepartmentSetTests.New(client, "FS-上海");
                string east = DepartmentSetTests.Scalar("SELECT DEPT_ID FROM DEPT WHERE DEPT_NAME = N'FS-华东'").ToString();
                string shanghai = DepartmentSetTests.Scalar("SELECT DEPT_ID FROM DEPT WHERE DEPT_NAME = N'FS-上海'").ToString();
                client.Get(DepartmentSetTests.Page);
                DepartmentSetTests.Select(client, "FS-华东");
                client.Post(new Dictionary<string, string> { { "btnhd", "" } });
                // The department page's hidden button answers with a link to FlowSetting that
                // carries the selected department's id.
                Assert.Contains("FlowAudit/FlowSetting.aspx&amp;from=0&amp;dept=" + east, client.Html);

                client.Get("FlowAudit/FlowSetting.aspx?from=0&dept=" + east);
                // An unchecked box is rendered with two spaces before the closing slash; the
                // checked form appears at 340.
                Assert.Matches("name=\"orderFlow\" value=\"" + a + "\"  />FS-订单甲", client.Html);
                // Ticking chkOrderflow makes the order flows pass down to the departments below,
                // so FS-上海 gets both order flows but no quotation flow.
                client.Post(new Dictionary<string, string> { { "orderFlow", a + "," + b }, { "chkOrderflow", "on" }, { "priceFlow", q }, { "btnSave", "保存" } });
                Assert.Equal("保存成功！", DepartmentSetTests.Msg(client.Html));
                Assert.Matches("name=\"orderFlow\" value=\"" + b + "\" checked=\"checked\" />", client.Html);
                Assert.Equal(2, Count("SELECT COUNT(1) FROM FLOW_DEPT WHERE FD_TYP_CD = 1 AND FD_DEPT_ID = " + shanghai));
                Assert.Equal(0, Count("SELECT COUNT(1) FROM FLOW_DEPT WHERE FD_TYP_CD = 2 AND FD_DEPT_ID = " + shanghai));
                Assert.Equal(1, Count("SELECT COUNT(1) FROM FLOW_DEPT WHERE FD_TYP_CD = 2 AND FD_DEPT_ID = " + east));

                // Nothing ticked takes the type's flows away; the employees of the department get them with the second box.
                client.Get("FlowAudit/FlowSetting.aspx?from=0&dept=1");
                client.Post(new Dictionary<string, string> { { "orderFlow", a }, { "chkOrderflow2", "on" }, { "btnSave", "保存" } });
                // Department 1's employees get the flow through the second box, which includes the
                // administrator, employee 1.
                Assert.Equal(1, Count("SELECT COUNT(1) FROM FLOW_USER WHERE FU_EMP_NO = N'1' AND FU_TYP_CD = 1 AND FU_FLOW_KEY = " + a));
                client.Get("FlowAudit/FlowSetting.aspx?from=0&dept=" + east);
                // Empty lists remove every flow of both types from the department.
                client.Post(new Dictionary<string, string> { { "orderFlow", "" }, { "priceFlow", "" }, { "btnSave", "保存" } });
                Assert.Equal(0, Count("SELECT COUNT(1) FROM FLOW_DEPT WHERE FD_DEPT_ID = " + east));

                // An employee's own flows.
                client.Get("FlowAudit/FlowSetting.aspx?from=1&uid=1");
                // The page in employee mode has no box for passing flows down.
                Assert.DoesNotContain("id=\"chkOrderflow\"", client.Html);
                client.Post(new Dictionary<string, string> { { "orderFlow", "" }, { "priceFlow", q }, { "btnSave", "保存" } });
                Assert.Equal("保存成功！", DepartmentSetTests.Msg(client.Html));
                // Saving replaces the employee's earlier order flow, leaving only the quotation
                // flow as his single row.
                Assert.Equal(q, DepartmentSetTests.Scalar("SELECT MIN(FU_FLOW_KEY) FROM FLOW_USER WHERE FU_EMP_NO = N'1'").ToString());
                Assert.Equal(1, Count("SELECT COUNT(1) FROM FLOW_USER WHERE FU_EMP_NO = N'1'"));
            }
        }
    }
}
