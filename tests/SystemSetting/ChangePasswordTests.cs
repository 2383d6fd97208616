/*
 * Runs the same password change from two entry points: ChangePassword.aspx directly, or the page
 * behind the 修改密码 button on UserInfo. It keeps the admin's stored hash, tries a wrong old password
 * and expects the hash unchanged, then the right one and expects it changed. It then logs in anew
 * with the new password. The finally block writes the kept hash back, so the admin/admin login of
 * the other tests keeps working whatever fails.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>ChangePassword: the logged-in user's password, changed when the old one matches (MD5 in USERS); opened from
    /// its menu row and, at SystemSetting/UserPasswordRework.aspx, from the 个人信息 (SystemSetting/UserInfo) 修改密码 button.</summary>
    [Collection("site")]
    public class ChangePasswordTests
    {
        private readonly SiteFixture site;

        public ChangePasswordTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Convert.ToString turns a null or DBNull result into an empty string instead of throwing.
        /// </summary>
        private static string Hash()
        {
            return Convert.ToString(SqlHelper.GetInstance().ExecuteScalar("SELECT USER_PASSWORD FROM USERS WHERE USER_ID = N'admin'"));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ThePasswordIsChangedOnlyWithTheRightOldOne(bool fromUserInfo)
        {
            string before = Hash(), page = "SystemSetting/ChangePassword.aspx";
            if (fromUserInfo) // read on a login of its own: 个人信息 reloads the session's user by employee, who may have other logins
                using (WebFormsClient info = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    info.Get("SystemSetting/UserInfo.aspx");
                    // The button's script carries the target after linkPath= up to &#39;, and the
                    // captured path replaces the default page.
                    page = Regex.Match(info.Html, "linkPath=([^&]+)&#39;[^>]*id=\"btnChangePassword\"").Groups[1].Value;
                }
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    client.Get(page);
                    Assert.Contains("value=\"admin\" readonly=\"ReadOnly\" name=\"txtUserID\"", client.Html);

                    // btnSave is posted with an empty value; its name alone triggers the click.
                    client.Post(new Dictionary<string, string> { { "txtOldPassword", "wrong" }, { "txtNewPassword", "pw2" }, { "txtConfirmNewPassword", "pw2" }, { "btnSave", "" } });
                    Assert.Contains("id=\"lblMsg\">旧密码错误！<", client.Html);
                    Assert.Equal(before, Hash());

                    client.Post(new Dictionary<string, string> { { "txtOldPassword", "admin" }, { "txtNewPassword", "pw2" }, { "txtConfirmNewPassword", "pw2" }, { "btnSave", "" } });
                    Assert.Contains("id=\"lblMsg\">密码修改成功！<", client.Html);
                    // After a successful change Save is disabled, so a second change needs the
                    // page reloaded.
                    Assert.Contains("disabled=\"disabled\" id=\"btnSave\"", client.Html);
                    Assert.NotEqual(before, Hash());
                }
                // A client without a login, so the login below has to succeed with the new
                // password.
                using (WebFormsClient client = new WebFormsClient(site.BaseUrl))
                {
                    client.Get("LoginPage.aspx");
                    client.Post(WebFormsClient.LoginForm("admin", "pw2"));
                    // A successful login ends on Default.aspx; a refused one stays on the login
                    // page.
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
