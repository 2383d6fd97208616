/*
 * Logs in with language 1033 and loads each listed SystemSetting page. Every page must answer OK,
 * and its HTML goes to Captions.Check with the page name, so a failure names the page. Several
 * entries carry query strings that open a page in its new, edit or find mode, so those modes are
 * covered too. After the loop it checks the Phone and Extension captions on EmployeeEdit and the
 * old-password caption on ChangePassword.
 */
using Lorrolio.CRMS.Tests.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// In English each entry box of the system settings' screens has its caption before it
    /// and each image button its alternate text; EmployeeEdit tells the phone from the extension.
    /// </summary>
    [Collection("site")]
    public class CaptionsTests
    {
        private readonly SiteFixture site;

        public CaptionsTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void SystemSettingScreens_CaptionEachBoxAndImageButton()
        {
            // Paths are relative to SystemSetting/; an empty key, as on CountryInfo or
            // ProvinceInfo, opens the page for a new entry.
            string[] pages = { "EmployeeEdit.aspx?mode=1", "EmployeeManage.aspx", "EmployeeSelect.aspx?operate=find", "EmployeeList.aspx",
                "ChangePassword.aspx", "SystemInitPasswordRework.aspx", "UserManage/Users.aspx", "UserManage/UserInfo.aspx?UserID=admin",
                "CompanyInfo.aspx?op=edit", "companyInfoSet.aspx?operate=alter", "Register.aspx", "EmailServerInfo.aspx", "SMSServerInfo.aspx",
                "EmailSendInterval.aspx", "CustSearchSettings.aspx", "CustFollowUpCycle.aspx", "CustSalesMaxCount.aspx", "DecimalNumSet.aspx",
                "PagesizeSet.aspx", "RecordingSettings.aspx", "BackUpRestoreSet.aspx", "AuditProcessInfo.aspx", "DeleteLog.aspx?op=1",
                "DepartmentEdit.aspx?mode=1", "DepartmentSet.aspx", "CountryList.aspx", "CountryInfo.aspx?op=new&key=", "ProvinceList.aspx",
                "ProvinceInfo.aspx?key=&countryID=1", "CityList.aspx", "CityInfo.aspx?key=&countryID=1&provinceID=", "DictionaryList.aspx",
                "CustomWindowInfo.aspx", "SetCommonFunc.aspx", "LogList.aspx", "SysActionLog.aspx", "EmailRecord.aspx", "SMSRecordList.aspx",
                "ProductExport.aspx", "ProductList.aspx", "ImportData.aspx", "UserIPInfo.aspx?op=new&userid=admin",
                "SelectCustGroup.aspx?SearchType=multi" };
            // 1033 is the locale id of US English, so every caption is expected in English.
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl, "1033"))
            {
                foreach (string page in pages)
                {
                    string html = client.Get("SystemSetting/" + page);
                    // The page path is the failure message, so a non-OK answer names its page.
                    Assert.True(client.Status == System.Net.HttpStatusCode.OK, page);
                    Captions.Check(page, html);
                }
                string edit = client.Get("SystemSetting/EmployeeEdit.aspx?mode=1");
                // Each caption must sit in the cell just before its own box, which tells the phone
                // box from the extension box.
                Assert.Contains("<td>Phone</td><td><input type=\"text\" name=\"txtTel\"", edit);
                Assert.Contains("<td>Extension</td><td><input type=\"text\" name=\"txtPhoneExt\"", edit);
                Assert.Contains("Old password</td>", client.Get("SystemSetting/ChangePassword.aspx"));
            }
        }
    }
}
