using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// EmployeeEdit: an employee saved without a login gets one later: the page's showUserInfo shows the login rows
    /// the server hid when 系统用户 is ticked, btnSave_onClick lets the save through with a login name and matching
    /// passwords, and the employee's user is written with that password, over HTTP.
    /// </summary>
    [Collection("site")]
    public class EmployeeLoginTests
    {
        private readonly SiteFixture site;

        public EmployeeLoginTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void AnEmployeeWithoutLogin_IsGivenOneThroughTheShownLoginRows()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SystemSetting/EmployeeEdit.aspx?mode=1");
                string no = Regex.Match(client.Html, "value=\"([^\"]*)\" name=\"txtEmpNo\"").Groups[1].Value;
                client.Post(new Dictionary<string, string> { { "txtEmpName", "登" + tag }, { "btnSave", "保存" } });
                Assert.Contains("OnGoing()", client.Html);

                client.Get("SystemSetting/EmployeeEdit.aspx?EmployeeId=" + no + "&mode=2");
                Assert.Matches("id=\"rowUserInfo\"[^>]*display:none", client.Html);
                Assert.Contains("onclick=\"showUserInfo(this)\"", client.Html);
                Assert.Contains("function showUserInfo(box)", client.Html);
                Assert.Contains("<script>onLoad()</script>", client.Html);
                Assert.Contains("onclick=\"return btnSave_onClick();\"", client.Html);
                Assert.Contains("if (pwd.value != confirm.value)", client.Html);
                client.Post(new Dictionary<string, string> { { "ckbIsUser", "on" }, { "hidValue", "true" }, { "txtUserName", "lg" + tag }, { "txtPassword", "pw9" }, { "txtConfrim", "pw9" }, { "btnSave", "保存" } });
                Assert.Contains("window.returnValue = 1", client.Html);
                Assert.Equal("lg" + tag + "|" + System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile("pw9", "MD5"),
                    Convert.ToString(SqlHelper.GetInstance().ExecuteScalar("SELECT USER_ID + '|' + USER_PASSWORD FROM USERS WHERE USER_EMP_KEY = '" + no + "'")));
            }
        }
    }
}
