using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// An employee with his log-in account entered in the employee form (SystemSetting/EmployeeInfo, opened from
    /// EmployeeList), then edited; a log-in name taken already is refused with the code's message.
    /// </summary>
    [Collection("site")]
    public class EmployeeInfoTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public EmployeeInfoTests(SiteFixture site)
        {
            this.site = site;
        }

        private static Dictionary<string, string> Form(string name, string login)
        {
            return new Dictionary<string, string> {
                { "txtEmpName", name }, { "txtTel", "021-5555" }, { "txtEmail", login + "@example.com" }, { "txtLoginName", login },
                { "txtPassword", "pw1" }, { "txtConfirmPassword", "pw1" }, { "ddlDept$hfdeptid", "1" }, { "ddlDept$divshow", "总公司" }, { "ddlGroup", "1" }, { "btnSave", "保存" } };
        }

        [Fact]
        public void AnEmployeeIsEnteredEditedAndADuplicateLoginRefused()
        {
            string login = "ei" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SystemSetting/EmployeeInfo.aspx?op=1");
                Assert.Contains("自动编号", client.Html);
                // Each box has its caption; the nation list holds 汉族 once.
                Assert.Empty(Lorrolio.CRMS.Tests.Common.Captions.Unlabelled(client.Html));
                Assert.Matches("<option value=\"0\">汉族</option>\\s*<option value=\"1\">少数民族</option>\\s*</select>", client.Html);
                // A click on a department of the tree: setdeptvalue puts its number into ddlDept$hfdeptid, which the save reads.
                Assert.Contains("href=\"javascript:setdeptvalue(&#39;1&#39;,", client.Html);
                Assert.Contains("box.querySelector(\"input[id$='hfdeptid']\").value = id;", client.Html);
                client.Post(Form("员工" + login, login));
                Assert.Contains("CloseWindow()", client.Html);
                string no = Convert.ToString(db.ExecuteScalar("SELECT USER_EMP_KEY FROM USERS WHERE USER_ID = N'" + login + "'"));
                Assert.NotEmpty(no);
                Assert.Equal("员工" + login, Convert.ToString(db.ExecuteScalar("SELECT EMP_NAME FROM EMPLOYEE WHERE EMP_EMP_NO = N'" + no + "'")));

                client.Get("SystemSetting/EmployeeInfo.aspx?op=1");
                client.Post(Form("员工2" + login, login));
                Assert.Contains("该登录帐号已存在！", client.Html);

                client.Get("SystemSetting/EmployeeInfo.aspx?op=2&empNo=" + no);
                Assert.Contains("linkPath=FlowAudit/FlowSetting.aspx&amp;from=1&amp;op=1&amp;uid=" + no + "&amp;", client.Html);
                // The department box shows the employee's department, so a save that changes only the phone passes its validator and keeps it.
                Assert.Matches("name=\"ddlDept\\$divshow\"[^>]*value=\"总部\"", client.Html);
                client.Post(new Dictionary<string, string> { { "txtTel", "021-6666" }, { "btnSave", "保存" } });
                Assert.Contains("保存成功！", client.Html);
                Assert.Equal("021-6666|1", Convert.ToString(db.ExecuteScalar("SELECT EMP_PHONE_NO + '|' + CAST(EMP_DEPT_NO AS nvarchar(10)) FROM EMPLOYEE WHERE EMP_EMP_NO = N'" + no + "'")));
            }
        }
    }
}
