/*
 * Reads the current company name from COMPANY_INFO, then edits the details in the op=edit dialog
 * of CompanyInfo. It checks the result both in the database and on the read-only view. The last
 * post writes only the original name back; the phone and bank name stay as this test set them.
 */
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>CompanyInfo: the company's details (COMPANY_INFO), shown read-only and edited in the dialog
    /// the page opens on itself (op=edit).</summary>
    [Collection("site")]
    public class CompanyInfoEditTests
    {
        private readonly SiteFixture site;

        public CompanyInfoEditTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void TheDetailsAreEditedInTheDialogAndShownReadOnly()
        {
            // ExecuteScalar reads the first row, so this keeps that row's name for the closing
            // restore.
            string name = SqlHelper.GetInstance().ExecuteScalar("SELECT CP_NAME FROM COMPANY_INFO").ToString();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SystemSetting/CompanyInfo.aspx");
                // The view links to its own edit mode; the edit itself is posted to the op=edit
                // page loaded next.
                Assert.Contains("CompanyInfo.aspx&amp;op=edit", client.Html);
                client.Get("SystemSetting/CompanyInfo.aspx?op=edit");
                string html = client.Post(new Dictionary<string, string> { { "txtCompanyName", "CI-甲公司" }, { "txtPhone", "021-1234" }, { "txtBankName", "工商银行" }, { "btnSave", "保存" } });
                Assert.Contains("保存成功！", html);
                Assert.Equal("工商银行", SqlHelper.GetInstance().ExecuteScalar("SELECT CP_BANK_NAME FROM COMPANY_INFO"));
                html = client.Get("SystemSetting/CompanyInfo.aspx");
                // The saved name comes back in a read-only box on the plain view.
                Assert.Contains("value=\"CI-甲公司\" readonly=\"ReadOnly\" name=\"txtCompanyName\"", html);
                client.Get("SystemSetting/CompanyInfo.aspx?op=edit");
                client.Post(new Dictionary<string, string> { { "txtCompanyName", name }, { "btnSave", "保存" } });
            }
        }
    }
}
