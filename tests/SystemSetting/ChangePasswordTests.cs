using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>068's ChangePassword: the logged-in user's password, changed when the old one matches (MD5 in USERS).</summary>
    [Collection("site")]
    public class ChangePasswordTests
    {
        private readonly SiteFixture site;

        public ChangePasswordTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Hash()
        {
            return Convert.ToString(SqlHelper.GetInstance().ExecuteScalar("SELECT USER_PASSWORD FROM USERS WHERE USER_ID = N'admin'"));
        }

        [Fact]
        public void ThePasswordIsChangedOnlyWithTheRightOldOne()
        {
            string before = Hash();
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    client.Get("SystemSetting/ChangePassword.aspx");
                    Assert.Contains("value=\"admin\" readonly=\"ReadOnly\" name=\"txtUserID\"", client.Html);

                    client.Post(new Dictionary<string, string> { { "txtOldPassword", "wrong" }, { "txtNewPassword", "pw2" }, { "txtConfirmNewPassword", "pw2" }, { "btnSave", "" } });
                    Assert.Contains("id=\"lblMsg\">旧密码错误！<", client.Html);
                    Assert.Equal(before, Hash());

                    client.Post(new Dictionary<string, string> { { "txtOldPassword", "admin" }, { "txtNewPassword", "pw2" }, { "txtConfirmNewPassword", "pw2" }, { "btnSave", "" } });
                    Assert.Contains("id=\"lblMsg\">密码修改成功！<", client.Html);
                    Assert.Contains("disabled=\"disabled\" id=\"btnSave\"", client.Html);
                    Assert.NotEqual(before, Hash());
                }
                using (WebFormsClient client = new WebFormsClient(site.BaseUrl))
                {
                    client.Get("LoginPage.aspx");
                    client.Post(WebFormsClient.LoginForm("admin", "pw2"));
                    Assert.EndsWith("/Default.aspx", client.Location.AbsolutePath);
                }
            }
            finally
            {
                SqlHelper.GetInstance().ExecuteNonquery("UPDATE USERS SET USER_PASSWORD = N'" + before + "' WHERE USER_ID = N'admin'");
            }
        }
    }
}
