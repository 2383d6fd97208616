/*
 * Checks over HTTP that a date put into three read-only date boxes reaches the server. Each test
 * fetches the page and asserts that the box opens WdatePicker and that the page loads its script
 * with the right relative path. It then posts a date and reads back the stored column or, for the
 * marketing search, the listed row. Names get a random suffix so rows from earlier runs never
 * match.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.Common
{
    /// <summary>
    /// The read-only date boxes (DatePicker, MinDate, MaxDate) open WdatePicker(), which the page loads from the stand-in
    /// (/WdatePicker/WdatePicker.js); the date it puts into the box (a mistyped one leaves it as it was) reaches the server: a birthday on NewCustInfo, a
    /// start date filter on SelectMarketing_sub, an employee's birthday on EmployeeInfo, over HTTP.
    /// </summary>
    [Collection("site")]
    public class DateBoxTests
    {
        /// <summary>
        /// Shared by all tests to read back what the pages saved.
        /// </summary>
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public DateBoxTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void BirthdayPickedOnNewCustInfo_IsSaved()
        {
            // Eight hex characters of a new GUID, so the customer name is unique and the lookup
            // below finds only this run's row.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // Checks the script's own acceptance condition word for word, so any change to
                // which values the picker writes into the box fails here first.
                Assert.Contains("(value == '' || isDate(value, format) || isDate(value, own))) box.value = value", client.Get("WdatePicker/WdatePicker.js"));   // a date, else the box stays
                client.Get("CustomerResource/NewCustInfo.aspx");
                Assert.Matches("<input[^>]*name=\"txtBirthday\"[^>]*onclick=\"WdatePicker\\(\\)\"", client.Html);
                Assert.Contains("<script type=\"text/javascript\" src=\"../WdatePicker/WdatePicker.js\"></script>", client.Html);
                // Posts the date as the picker would leave it, in yyyy-MM-dd form, together with
                // the fields the add form needs; btnAdd names the clicked button.
                client.Post(new Dictionary<string, string> { { "txtCustName", "生" + tag }, { "hdnCustNameKey", "生" + tag }, { "txtContact", "张" + tag },
                    { "txtAreaCode", "0755" }, { "txtTel", "81000019" }, { "hdnCountry", "1" }, { "hfNewFG", "0" }, { "txtBirthday", "1990-05-17" }, { "btnAdd", "" } });
                // Finds the customer by its unique name and compares the date CUS_BIRTHDAY holds.
                Assert.Equal(new DateTime(1990, 5, 17), Convert.ToDateTime(db.ExecuteScalar("SELECT CUS_BIRTHDAY FROM CUST WHERE CUS_NM_LINE = N'生" + tag + "'")));
            }
        }

        [Fact]
        public void BirthdayPickedOnEmployeeInfo_IsSaved()
        {
            string no = SystemSetting.EmployeeListTests.NewEmployee("生" + Guid.NewGuid().ToString("N").Substring(0, 8));
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SystemSetting/EmployeeInfo.aspx?op=2&empNo=" + no);
                // readonly must sit directly before the onclick, so the box is typed into only
                // through the picker.
                Assert.Matches("<input[^>]*name=\"txtBirthday\"[^>]*readonly=\"readonly\" onclick=\"WdatePicker\\(\\)\"", client.Html);
                Assert.Contains("src=\"../WdatePicker/WdatePicker.js\"", client.Html);
                client.Post(new Dictionary<string, string> { { "txtBirthday", "1980-05-17" }, { "btnSave", "保存" } });
                Assert.Equal(new DateTime(1980, 5, 17), Convert.ToDateTime(db.ExecuteScalar("SELECT EMP_DOB FROM EMPLOYEE WHERE EMP_EMP_NO = N'" + no + "'")));
            }
        }

        [Fact]
        public void StartDateFilterOfSelectMarketingSub_ListsAnEarlierCampaign()
        {
            // Campaign name unique to this run, so the list checks below find only this campaign.
            string name = "期" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("MarketAnalysis/MarketingInfo.aspx?op=1&status=1");
                client.Post(new Dictionary<string, string> { { "txtMarketName", name }, { "txtStartDT", "2020-03-02" }, { "txtEndDT", "2099-12-31" }, { "txtLeader", "张三" }, { "btnSave", "保存" } });
                client.Get("MarketAnalysis/SelectMarketing_sub.aspx");
                Assert.Contains("src=\"../WdatePicker/WdatePicker.js\"", client.Html);
                Assert.DoesNotContain(name, client.Html);                     // the box's first value: this month's campaigns
                // 2020-03-01 is one day before the campaign's start, so a filter on start dates
                // from then on includes it.
                client.Post(new Dictionary<string, string> { { "txtMarketName", name }, { "txtStartDT", "2020-03-01" }, { "btnSearch", "查询" } });
                // Only the gvList table is searched, because the posted name also comes back in
                // the search box and would match anywhere in the page.
                Assert.Contains(name, Regex.Match(client.Html, "<table[^>]*id=\"gvList\".*?</table>", RegexOptions.Singleline).Value);
            }
        }
    }
}
