using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>ApplyRegister: the online edition's registration application (ONLINE_REG of the access
    /// cookie that SetFrom.aspx sets) takes the company's details; the edition and status stay as they were.</summary>
    [Collection("site")]
    public class ApplyRegisterTests
    {
        private readonly SiteFixture site;

        public ApplyRegisterTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void AnApplicationStoresTheCompanyAndLeavesTheEditionUnregistered()
        {
            // The online registration service (outside this build) enters the access row.
            SqlHelper db = SqlHelper.GetInstance();
            db.ExecuteNonquery("DELETE FROM ONLINE_REG WHERE OR_ACCESS_INDEX = 'TST_AR'");
            db.ExecuteNonquery("INSERT INTO ONLINE_REG (OR_ACCESS_INDEX, OR_COMPANY_NM, OR_CONTACT, OR_TEL) VALUES ('TST_AR', N'旧公司', N'张三', '123')");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SetFrom.aspx?from=TST_AR");
                string html = client.Get("SystemSetting/ApplyRegister.aspx");
                Assert.Contains("value=\"旧公司\"", html);

                // Without a company name nothing is submitted.
                html = client.Post(new Dictionary<string, string> { { "txtCompanyName", "" }, { "btnSubmit", "提交" } });
                Assert.DoesNotContain("提交成功", html);
                Assert.Equal("旧公司", db.ExecuteScalar("SELECT OR_COMPANY_NM FROM ONLINE_REG WHERE OR_ACCESS_INDEX = 'TST_AR'"));

                html = client.Post(new Dictionary<string, string> { { "txtCompanyName", "新公司" }, { "txtEmail", "a@b.cn" }, { "btnSubmit", "提交" } });
                Assert.Contains("提交成功！", html);
                Assert.Equal("新公司|a@b.cn|1|1", db.ExecuteScalar("SELECT OR_COMPANY_NM + '|' + OR_EMAIL + '|' + CAST(OR_VER_CD AS nvarchar(5)) + '|' + CAST(OR_STATUS_CD AS nvarchar(5)) FROM ONLINE_REG WHERE OR_ACCESS_INDEX = 'TST_AR'"));
            }
        }
    }
}
