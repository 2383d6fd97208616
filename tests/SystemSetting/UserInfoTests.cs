using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>062's UserInfo: the logged-in user's own record and personal mail server (PERSONAL_MAIL_SETTING).</summary>
    [Collection("site")]
    public class UserInfoTests
    {
        private readonly SiteFixture site;

        public UserInfoTests(SiteFixture site)
        {
            this.site = site;
        }

        private static object Scalar(string sql)
        {
            return SqlHelper.GetInstance().ExecuteScalar(sql);
        }

        [Fact]
        public void OwnRecordAndMailServerAreSaved()
        {
            object tel = Scalar("SELECT EMP_PHONE_NO FROM EMPLOYEE WHERE EMP_EMP_NO = N'1'");
            object email = Scalar("SELECT EMP_EMAIL FROM EMPLOYEE WHERE EMP_EMP_NO = N'1'");
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    client.Get("SystemSetting/UserInfo.aspx");
                    Assert.Contains("value=\"1\" readonly=\"ReadOnly\" name=\"txtEmpNo\"", client.Html);
                    client.Post(new Dictionary<string, string> { { "btnUpdate", "" } });

                    // No phone: the page's validators show and nothing is saved.
                    client.Post(new Dictionary<string, string> { { "txtTel", "" }, { "txtEmail", "me@example.com" }, { "btnSave", "" } });
                    Assert.Contains("<span id=\"reqTel\" style=\"color:Red;\">*", client.Html);
                    Assert.DoesNotContain("保存成功！", client.Html);
                    Assert.Equal(Convert.ToString(tel), Convert.ToString(Scalar("SELECT EMP_PHONE_NO FROM EMPLOYEE WHERE EMP_EMP_NO = N'1'")));

                    client.Post(new Dictionary<string, string> { { "txtTel", "021-6230" }, { "txtEmail", "me@example.com" }, { "hfMailSettingRemark", "1" },
                        { "txtServer", "127.0.0.1" }, { "txtPort", "25" }, { "txtLoginID", "me" }, { "txtMailSetAddr", "me@example.com" }, { "txtPassword", "pw" }, { "pwdState", "1" }, { "btnSave", "" } });
                    Assert.Contains("保存成功！", client.Html);
                    Assert.Equal("021-6230", Scalar("SELECT EMP_PHONE_NO FROM EMPLOYEE WHERE EMP_EMP_NO = N'1'"));
                    Assert.Equal("pw", Scalar("SELECT PASSOWORD FROM PERSONAL_MAIL_SETTING WHERE EMP_EMP_NO = N'1'"));
                    Assert.Contains("name=\"btnTest\"", client.Html);

                    // Saved again without the mail fields: the personal mail server is removed.
                    client.Post(new Dictionary<string, string> { { "btnUpdate", "" } });
                    client.Post(new Dictionary<string, string> { { "txtTel", "021-6230" }, { "txtEmail", "me@example.com" }, { "hfMailSettingRemark", "0" }, { "btnSave", "" } });
                    Assert.Contains("保存成功！", client.Html);
                    Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(1) FROM PERSONAL_MAIL_SETTING WHERE EMP_EMP_NO = N'1'")));
                }
            }
            finally
            {
                SqlHelper.GetInstance().ExecuteNonqueryWithParam("UPDATE EMPLOYEE SET EMP_PHONE_NO = @p0, EMP_EMAIL = @p1 WHERE EMP_EMP_NO = N'1'",
                    SqlHelperExtensions.Param("@p0", tel), SqlHelperExtensions.Param("@p1", email));
                SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM PERSONAL_MAIL_SETTING WHERE EMP_EMP_NO = N'1'");
            }
        }
    }
}
