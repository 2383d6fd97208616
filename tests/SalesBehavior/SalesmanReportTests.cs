using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>The per-salesman report (021 SalesReport, UC_Query_SalesEmployeeAnalyse): two employees given the sales right
    /// (program 90030) on 045's UserPermission are offered by EmployeeSelect's salesman list, and the report runs for them.
    /// The employees and their users stand as rows.</summary>
    [Collection("site")]
    public class SalesmanReportTests
    {
        private readonly SiteFixture site;

        public SalesmanReportTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void SalesmenGrantedOnUserPermission_ArePickedAndReported()
        {
            string id = Guid.NewGuid().ToString("N").Substring(0, 8);
            SqlHelper db = SqlHelper.GetInstance();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                foreach (string n in new[] { "1", "2" })
                {
                    db.ExecuteNonquery("INSERT INTO EMPLOYEE (EMP_EMP_NO, EMP_NAME, EMP_DEPT_NO, EMP_DEL_FG) VALUES (N'SM" + id + n + "', N'业务员" + id + n + "', 1, 0)");
                    db.ExecuteNonquery("INSERT INTO USERS (USER_ID, USER_NAME, USER_PASSWORD, USER_EMP_KEY, USER_GRP_ID, USER_ROLE_ID, USER_STATE_CD) VALUES (N'sm" + id + n + "', N'sm" + id + n + "', N'x', N'SM" + id + n + "', 1, 1, 0)");
                    client.Get("SystemSetting/UserManage/UserPermission.aspx?UserID=sm" + id + n);
                    client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "tvModel" }, { "__EVENTARGUMENT", "sel|7" } });   // module 9
                    string box = Regex.Match(client.Html, "<td>FPXSJH</td>(?:(?!</tr>).)*?name=\"(gvPermission\\$ctl\\d+\\$ctl00)\"", RegexOptions.Singleline).Groups[1].Value;
                    Assert.Contains("权限信息修改成功！", client.Post(new Dictionary<string, string> { { box, "on" }, { "btnOK", "" } }));
                }

                client.Get("SalesBehavior/Reports/SalesReport.aspx?type=employee");
                string report = client.Html;
                Uri reportUrl = client.Location;
                client.Get("SystemSetting/EmployeeSelect.aspx?Sales=true&returnTable=true&x=" + id);
                Dictionary<string, string> pick = new Dictionary<string, string> { { "btnOk", "确定" } };
                foreach (string n in new[] { "1", "2" })
                    pick[Regex.Match(client.Html, "name=\"(gvEmployee\\$ctl\\d+\\$ckbSelect)\"(?:(?!</tr>).)*>SM" + id + n + "<", RegexOptions.Singleline).Groups[1].Value] = "on";
                Assert.Contains("window.returnValue=1", client.Post(pick));

                typeof(WebFormsClient).GetProperty("Html").SetValue(client, report);   // back on the report, as the dialog returns
                typeof(WebFormsClient).GetProperty("Location").SetValue(client, reportUrl);
                client.Post(new Dictionary<string, string> { { "ctl02$btnAdd", "" } });
                string text = Regex.Replace(client.Post(new Dictionary<string, string> { { "ctl02$txtStartDate", "2020-01-01" }, { "ctl02$txtEndDate", "2030-12-31" }, { "btnReport", "" } }), "\\s*<[^>]*>\\s*", "|");
                Assert.Contains("|SM" + id + "1||业务员" + id + "1||0||0|", text);
                Assert.Contains("|SM" + id + "2||业务员" + id + "2||0||0|", text);
            }
        }
    }
}
