/*
 * As admin, makes two users through GroupAndUser with the sales analysis function, looks up each
 * one's employee number, and ticks one permission box for each on UserPermission before logging
 * out. The first user then logs in, opens the employee report, picks both employees in
 * EmployeeSelect, and returns to the report as the dialog would. The report's text must hold a row
 * for each employee. The finally block logs that user out even when an assert fails.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>The per-salesman report (SalesReport, UC_Query_SalesEmployeeAnalyse): two employees made on EmployeeInfo (each in a
    /// group made on UserGroupList with the sales analysis' review) and given the sales right (program 90030) on UserPermission are
    /// offered by EmployeeSelect's salesman list, and the report runs for them, here run by the first of them logged in.</summary>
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
            SqlHelper db = SqlHelper.GetInstance();
            string[] logins = new string[2], nos = new string[2];
            using (WebFormsClient admin = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                for (int i = 0; i < 2; i++)
                {
                    logins[i] = Lorrolio.CRMS.Tests.SystemSetting.GroupRightsTests.GroupAndUser(admin, new Dictionary<int, string> { { (int)Function.XSFX, "01000000" } });
                    nos[i] = Convert.ToString(db.ExecuteScalar("SELECT USER_EMP_KEY FROM USERS WHERE USER_ID = N'" + logins[i] + "'"));
                    admin.Get("SystemSetting/UserManage/UserPermission.aspx?UserID=" + logins[i]);
                    admin.Post(new Dictionary<string, string> { { "__EVENTTARGET", "tvModel" }, { "__EVENTARGUMENT", "sel|8" } });   // module 9, after 1-8
                    // The lazy match stays within the row that holds that program's name and takes
                    // the name of its first gvPermission checkbox, so the grid's control numbers
                    // need not be known.
                    string box = Regex.Match(admin.Html, "<td>产品；旧版：分配销售机会</td>(?:(?!</tr>).)*?name=\"(gvPermission\\$ctl\\d+\\$ctl00)\"", RegexOptions.Singleline).Groups[1].Value;
                    Assert.Contains("权限信息修改成功！", admin.Post(new Dictionary<string, string> { { box, "on" }, { "btnOK", "" } }));
                }
                Lorrolio.CRMS.Tests.SystemSetting.GroupRightsTests.LogOut(admin);
            }
            using (WebFormsClient client = new WebFormsClient(site.BaseUrl))
            {
                client.Get("LoginPage.aspx");
                client.Post(WebFormsClient.LoginForm(logins[0], "pw1"));
                try
                {
                    client.Get("SalesBehavior/Reports/SalesReport.aspx?type=employee");
                    string report = client.Html;
                    Uri reportUrl = client.Location;
                    client.Get("SystemSetting/EmployeeSelect.aspx?Sales=true&returnTable=true&x=" + logins[0]);
                    Dictionary<string, string> pick = new Dictionary<string, string> { { "btnOk", "确定" } };
                    foreach (string no in nos)
                        pick[Regex.Match(client.Html, "name=\"(gvEmployee\\$ctl\\d+\\$ckbSelect)\"(?:(?!</tr>).)*>" + no + "<", RegexOptions.Singleline).Groups[1].Value] = "on";
                    Assert.Contains("window.returnValue=1", client.Post(pick));

                    typeof(WebFormsClient).GetProperty("Html").SetValue(client, report);   // back on the report, as the dialog returns
                    typeof(WebFormsClient).GetProperty("Location").SetValue(client, reportUrl);
                    client.Post(new Dictionary<string, string> { { "ctl02$btnAdd", "" } });
                    // Every tag, with the whitespace around it, becomes "|", so each cell's text
                    // sits between bars and adjacent tags show as "||".
                    string text = Regex.Replace(client.Post(new Dictionary<string, string> { { "ctl02$txtStartDate", "2020-01-01" }, { "ctl02$txtEndDate", "2030-12-31" }, { "btnReport", "" } }), "\\s*<[^>]*>\\s*", "|");
                    // With no sales, each row reads as the number, 员工 plus the login, and two
                    // zeros.
                    for (int i = 0; i < 2; i++)
                        Assert.Contains("|" + nos[i] + "||员工" + logins[i] + "||0||0|", text);
                }
                finally
                {
                    Lorrolio.CRMS.Tests.SystemSetting.GroupRightsTests.LogOut(client);
                }
            }
        }
    }
}
