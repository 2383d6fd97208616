using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// 062's UserInfo: the logged-in user's own record and personal mail server (PERSONAL_MAIL_SETTING), a save writes the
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
            string tel = Scalar("SELECT EMP_PHONE_NO FROM EMPLOYEE WHERE EMP_EMP_NO = N'1'");
            string email = Scalar("SELECT EMP_EMAIL FROM EMPLOYEE WHERE EMP_EMP_NO = N'1'");
            string other = "ui" + Guid.NewGuid().ToString("N").Substring(0, 8);
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    // A second login on the administrator's employee (045's user screen binds a new login to the employee who makes it).
                    client.Get("SystemSetting/UserManage/UserInfo.aspx");
                    client.Post(new Dictionary<string, string> { { "txtUserID", other }, { "txtPassWord", "pw" }, { "drpRole", "1" }, { "drpState", "0" }, { "btnCreate", "" } });
                    Assert.Equal("1", Scalar("SELECT USER_EMP_KEY FROM USERS WHERE USER_ID = N'" + other + "'"));

                    client.Get("SystemSetting/UserInfo.aspx");
                    Assert.Contains("value=\"1\" readonly=\"ReadOnly\" name=\"txtEmpNo\"", client.Html);
                    client.Post(new Dictionary<string, string> { { "btnUpdate", "" } });

                    // No phone: the page's validators show and nothing is saved.
                    client.Post(new Dictionary<string, string> { { "txtTel", "" }, { "txtEmail", "me@example.com" }, { "btnSave", "" } });
                    Assert.Contains("<span id=\"reqTel\" style=\"color:Red;\">*", client.Html);
                    Assert.Equal(tel, Scalar("SELECT EMP_PHONE_NO FROM EMPLOYEE WHERE EMP_EMP_NO = N'1'"));

                    client.Post(new Dictionary<string, string> { { "txtTel", "021-6230" }, { "txtEmail", "me@example.com" }, { "hfMailSettingRemark", "1" },
                        { "txtServer", "127.0.0.1" }, { "txtPort", "25" }, { "txtLoginID", "me" }, { "txtMailSetAddr", "me@example.com" }, { "txtPassword", "pw" }, { "pwdState", "1" }, { "btnSave", "" } });
                    Assert.Contains("保存成功！", client.Html);
                    Assert.Equal("021-6230", Scalar("SELECT EMP_PHONE_NO FROM EMPLOYEE WHERE EMP_EMP_NO = N'1'"));
                    Assert.Equal("pw", Scalar("SELECT PASSOWORD FROM PERSONAL_MAIL_SETTING WHERE EMP_EMP_NO = N'1'"));
                    Assert.Contains("name=\"btnTest\"", client.Html);

                    // The save wrote the login fields back to the one login it read, not over the employee's other login.
                    Assert.Equal("1", Scalar("SELECT USER_GRP_ID FROM USERS WHERE USER_ID = N'admin'"));
                    Assert.Equal("", Scalar("SELECT USER_GRP_ID FROM USERS WHERE USER_ID = N'" + other + "'"));

                    // Saved again without the mail fields: the personal mail server is removed.
                    client.Post(new Dictionary<string, string> { { "btnUpdate", "" } });
                    client.Post(new Dictionary<string, string> { { "txtTel", "021-6230" }, { "txtEmail", "me@example.com" }, { "hfMailSettingRemark", "0" }, { "btnSave", "" } });
                    Assert.Contains("保存成功！", client.Html);
                    Assert.Equal("0", Scalar("SELECT COUNT(1) FROM PERSONAL_MAIL_SETTING WHERE EMP_EMP_NO = N'1'"));
                }
            }
            finally
            {
                db.ExecuteNonqueryWithParam("UPDATE EMPLOYEE SET EMP_PHONE_NO = @p0, EMP_EMAIL = @p1 WHERE EMP_EMP_NO = N'1'",
                    SqlHelperExtensions.Param("@p0", tel), SqlHelperExtensions.Param("@p1", email));
                db.ExecuteNonquery("DELETE FROM USERS WHERE USER_ID = N'" + other + "'");
            }
        }
    }
}
