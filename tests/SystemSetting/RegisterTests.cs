using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// Register (opened from About): a registration without serial number and company name is not sent; one with
    /// them gets the licence server's refusal (the stand-in refuses everything) in the code's words, and the install
    /// stays unregistered with nothing saved.
    /// </summary>
    [Collection("site")]
    public class RegisterTests
    {
        private readonly SiteFixture site;

        public RegisterTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void ARegistrationIsRefusedAndTheInstallStaysUnregistered()
        {
            string serial = Convert.ToString(SqlHelper.GetInstance().ExecuteScalar("SELECT CP_SERVICE_NO FROM COMPANY_INFO"));
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SystemSetting/Register.aspx");
                Assert.Contains("id=\"NotReg\"", client.Html);
                client.Post(new Dictionary<string, string> { { "txtSerialNum", "" }, { "txtCompanyName", "" }, { "btnCreateRegNo", "注册" } });
                Assert.Contains("<span id=\"reqSerialNum\" style=\"color:Red;\">*</span>", client.Html);
                Assert.Equal("", Regex.Match(client.Html, "id=\"lblMsg\">([^<]*)<").Groups[1].Value);

                client.Post(new Dictionary<string, string> { { "txtSerialNum", "SN-0001" }, { "txtCompanyName", "公司" }, { "btnCreateRegNo", "注册" } });
                Assert.Equal("序列号错误！", Regex.Match(client.Html, "id=\"lblMsg\">([^<]*)<").Groups[1].Value);
                client.Get("SystemSetting/Register.aspx");
                Assert.Contains("id=\"NotReg\"", client.Html);
                Assert.DoesNotContain("id=\"ReRegister\"", client.Html);
            }
            Assert.Equal(serial, Convert.ToString(SqlHelper.GetInstance().ExecuteScalar("SELECT CP_SERVICE_NO FROM COMPANY_INFO")));
        }
    }
}
