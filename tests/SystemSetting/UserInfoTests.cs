using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// SystemSetting/UserInfo: the logged-in user's own record and personal mail server (PERSONAL_MAIL_SETTING), a save writes the
    /// login fields back to the login it read only, not over another login of the same employee.
    /// </summary>
    [Collection("site")]
    public class UserInfoTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public UserInfoTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Scalar(string sql)
        {
            return Convert.ToString(db.ExecuteScalar(sql));
        }

        [Fact]
        public void OwnRecordAndMailServerAreSaved()
        {
            string name = "ui" + Guid.NewGuid().ToString("N").Substring(0, 8), other = name + "b";
            string emp = EmployeeListTests.NewEmployee(name), login = Scalar("SELECT USER_ID FROM USERS WHERE USER_EMP_KEY = N'" + emp + "'");
            using (WebFormsClient admin = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // SystemSetting/UserManage/UserInfo makes a login for the employee picked in its dialog: he has a second login.
                Dictionary<string, string> create = new Dictionary<string, string> { { "txtUserID", other }, { "txtPassWord", "pw" }, { "drpRole", "1" }, { "drpState", "0" }, { "btnCreate", "" } };
                UserManageTests.PickEmployee(admin, name);
                admin.Get("SystemSetting/UserManage/UserInfo.aspx");
                admin.Post(create);
                Assert.Equal(emp, Scalar("SELECT USER_EMP_KEY FROM USERS WHERE USER_ID = N'" + other + "'"));
                GroupRightsTests.LogOut(admin);
            }
            using (WebFormsClient client = new WebFormsClient(site.BaseUrl))
            {
                client.Get("LoginPage.aspx");
                client.Post(WebFormsClient.LoginForm(login, "pw1"));
                try
                {
                    client.Get("SystemSetting/UserInfo.aspx");
                    Assert.Contains("value=\"" + emp + "\" readonly=\"ReadOnly\" name=\"txtEmpNo\"", client.Html);
                    Assert.Matches("name=\"ddlDept\\$divshow\"[^>]*value=\"总部\"", client.Html);   // his department shows
                    Assert.Empty(Common.Captions.Unlabelled(client.Html));
                    client.Post(new Dictionary<string, string> { { "btnUpdate", "" } });
                    Assert.Matches("<input[^>]*name=\"txtBirthday\"[^>]*readonly=\"readonly\" onclick=\"WdatePicker\\(\\)\"", client.Html);   // the date picker's box

                    // 保存 keeps the personal mail server while an SMTP server is given (hfMailSettingRemark 1), else removes it (0).
                    Assert.Contains("document.getElementById('hfMailSettingRemark').value = document.getElementById('txtServer').value == '' ? '0' : '1';", client.Html.Replace("&#39;", "'"));
                    // No phone: the page's validators show and nothing is saved.
                    client.Post(new Dictionary<string, string> { { "txtTel", "" }, { "txtEmail", "me@example.com" }, { "btnSave", "" } });
                    Assert.Contains("<span id=\"reqTel\" style=\"color:Red;\">*", client.Html);
                    Assert.Equal("02100000000", Scalar("SELECT EMP_PHONE_NO FROM EMPLOYEE WHERE EMP_EMP_NO = N'" + emp + "'"));

                    client.Post(new Dictionary<string, string> { { "txtTel", "021-6230" }, { "txtEmail", "me@example.com" }, { "hfMailSettingRemark", "1" },
                        { "txtServer", "127.0.0.1" }, { "txtPort", "25" }, { "txtLoginID", "me" }, { "txtMailSetAddr", "me@example.com" }, { "txtPassword", "pw" }, { "pwdState", "1" }, { "txtBirthday", "1981-06-18" }, { "btnSave", "" } });
                    Assert.Contains("保存成功！", client.Html);
                    Assert.Equal("021-6230", Scalar("SELECT EMP_PHONE_NO FROM EMPLOYEE WHERE EMP_EMP_NO = N'" + emp + "'"));
                    Assert.Equal(new DateTime(1981, 6, 18), Convert.ToDateTime(db.ExecuteScalar("SELECT EMP_DOB FROM EMPLOYEE WHERE EMP_EMP_NO = N'" + emp + "'")));
                    Assert.Equal("pw", Scalar("SELECT PASSOWORD FROM PERSONAL_MAIL_SETTING WHERE EMP_EMP_NO = N'" + emp + "'"));
                    Assert.Contains("name=\"btnTest\"", client.Html);

                    // The save wrote the login fields back to the one login it read, not over the employee's other login.
                    Assert.Equal("1", Scalar("SELECT USER_GRP_ID FROM USERS WHERE USER_ID = N'" + login + "'"));
                    Assert.Equal("", Scalar("SELECT USER_GRP_ID FROM USERS WHERE USER_ID = N'" + other + "'"));

                    // 修改 and 保存 again, the password box untouched (its mask posted): pwdState is set by typing only, the stored password stays.
                    client.Post(new Dictionary<string, string> { { "btnUpdate", "" } });
                    client.Post(new Dictionary<string, string> { { "hfMailSettingRemark", "1" }, { "btnSave", "" } });
                    Assert.Equal("pw", Scalar("SELECT PASSOWORD FROM PERSONAL_MAIL_SETTING WHERE EMP_EMP_NO = N'" + emp + "'"));

                    // Saved again without the mail fields: the personal mail server is removed.
                    client.Post(new Dictionary<string, string> { { "btnUpdate", "" } });
                    client.Post(new Dictionary<string, string> { { "txtTel", "021-6230" }, { "txtEmail", "me@example.com" }, { "hfMailSettingRemark", "0" }, { "btnSave", "" } });
                    Assert.Contains("保存成功！", client.Html);
                    Assert.Equal("0", Scalar("SELECT COUNT(1) FROM PERSONAL_MAIL_SETTING WHERE EMP_EMP_NO = N'" + emp + "'"));

                    // Its reloads of the session's user by employee kept the session's own login.
                    Assert.Contains("value=\"" + login + "\" readonly=\"ReadOnly\" name=\"txtUserID\"", client.Get("SystemSetting/ChangePassword.aspx"));
                }
                finally
                {
                    GroupRightsTests.LogOut(client);
                }
            }
        }
    }
}
