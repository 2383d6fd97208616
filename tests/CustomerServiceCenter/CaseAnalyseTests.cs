/*
 * Creates complaints and enquiries for a fresh customer, then searches them on the case-analysis
 * screen by employee, by enquiry type, by content and by date range, and pages the result.
 * AddComplaint enters each complaint in the new-complaint dialog and backdates it in
 * CUST_COMPLAINTS when asked. The screen's tabs are switched by posting menuType with the tab's
 * index before the search button is posted. A random word in every content makes the content
 * filter find only this test's rows.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerServiceCenter
{
    /// <summary>
    /// The case analysis: complaints by the product or employee complained about, and enquiries
    /// by type, filtered by content and date. The complaints are entered in the complaint dialog,
    /// the enquiries on the consultation form.
    /// </summary>
    [Collection("site")]
    public class CaseAnalyseTests
    {
        private const string Url = "CustomerServiceCenter/CaseAnalyse/CaseAnalyseSearch.aspx";
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public CaseAnalyseTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A complaint against an employee (type 2), entered in the new-complaint dialog; one
        /// created on another day gets that date afterwards (the dialog stamps the present).</summary>
        private static string AddComplaint(WebFormsClient client, string custKey, string empNo, string content, DateTime created)
        {
            client.Get("CustomerServiceCenter/Complain/NewComplain.aspx?Action=ADD&CustKey=" + custKey);
            // The dialog shows the number it will save under before the post. The pattern needs
            // the digits in a value attribute written just before name="txtServiceNo".
            string no = Regex.Match(client.Html, "value=\"(\\d+)\" name=\"txtServiceNo\"").Groups[1].Value;
            client.Post(new Dictionary<string, string> { { "ddlContact", ConsultationTests.Contact(custKey) }, { "ddlUrgencyLevel", "1" }, { "hfCompEmployee", empNo }, { "txtContent", content }, { "btnSave", "保存" } });
            Assert.Contains("保存客户投诉成功", client.Html);
            // Only the date part is compared, so a complaint for today keeps the stamp the dialog
            // gave it; any other day is written afterwards by complaint number.
            if (created.Date != DateTime.Today)
                db.ExecuteNonqueryWithParam("UPDATE CUST_COMPLAINTS SET CCMP_CREATE_DT = @d WHERE CCMP_CCMP_NO = @n", new SqlParameter("@d", created), new SqlParameter("@n", no));
            return no;
        }

        [Fact]
        public void ComplaintsAgainstAnEmployeeAndEnquiriesOfATypeAreListed()
        {
            string word = "w" + Guid.NewGuid().ToString("N").Substring(0, 8);

            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = ConsultationTests.NewCustomer(client);
                // Enquiries entered on the consultation form.
                string enquiry = ConsultationTests.Enter(client, new[] { cust, ConsultationTests.Contact(cust) }, word + " 产品价格", "btnSave");
                string otherType = ConsultationTests.Enter(client, new[] { cust, ConsultationTests.Contact(cust) }, word + " 服务时间", "btnSave", type: "2");
                string first = AddComplaint(client, cust, "1", word + " 服务态度差", DateTime.Now);
                string second = AddComplaint(client, cust, "1", word + " 回复太慢", DateTime.Now);
                string old = AddComplaint(client, cust, "1", word + " 去年的投诉", DateTime.Now.AddYears(-1));
                // The service flow page's case-analysis link opens the screen in the main frame.
                client.Get("CustServiceFlow.aspx");
                // Posting the link button's name as __EVENTTARGET with an empty argument runs its
                // server-side click, and the answer carries a loadMainPage call.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "lbutCaseAnalyse" }, { "__EVENTARGUMENT", "" } });
                string link = Regex.Match(client.Html, "loadMainPage\\('([^']*)'\\)").Groups[1].Value;
                Assert.Equal(Url, link);
                client.Get(link);
                // The employee tab; the employee dialog leaves the chosen employee in hfempID.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "menuType" }, { "__EVENTARGUMENT", "1" } });
                // The range runs from yesterday to today as yyyy-MM-dd. It keeps the two
                // complaints made today and leaves out the one dated a year back.
                client.Post(new Dictionary<string, string> { { "hfempID", "1" }, { "txtEmpName", "admin" }, { "txtComContent", word },
                    { "txtBegDate", DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd") }, { "txtEndDate", DateTime.Today.ToString("yyyy-MM-dd") },
                    { "btnconSearch", "查询" } });
                // Each complaint's number cell is followed by the employee's name, so employee "1"
                // shows as admin.
                Assert.Contains("<td>" + first + "</td><td>admin</td>", client.Html);
                Assert.Contains("<td>" + second + "</td><td>admin</td>", client.Html);
                Assert.DoesNotContain(old, client.Html);
                // The enquiry carries the same word, yet the employee tab lists complaints only.
                Assert.DoesNotContain(enquiry, client.Html);

                // The enquiry tab, by type.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "menuType" }, { "__EVENTARGUMENT", "2" } });
                // Type "1" shows as 产品咨询. The enquiry entered with type "2" carries the same word
                // and must not be listed.
                client.Post(new Dictionary<string, string> { { "ddlType", "1" }, { "txtConContext", word }, { "btnconSearch", "查询" } });
                Assert.Contains("<td>" + enquiry + "</td><td>产品咨询</td>", client.Html);
                Assert.DoesNotContain(otherType, client.Html);
                Assert.DoesNotContain(first, client.Html);
            }
        }

        [Fact]
        public void AnEndDateBeforeTheBeginDateIsMarkedAndFindsNothing()
        {
            string word = "w" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string no = AddComplaint(client, ConsultationTests.NewCustomer(client), "1", word, DateTime.Now);
                client.Get(Url);
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "menuType" }, { "__EVENTARGUMENT", "1" } });
                client.Post(new Dictionary<string, string> { { "txtComContent", word },
                    { "txtBegDate", DateTime.Today.ToString("yyyy-MM-dd") }, { "txtEndDate", DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd") },
                    { "btnconSearch", "查询" } });
                // The date validator's span shows its asterisk because the end date comes before
                // the begin date.
                Assert.Matches("<span id=\"valcDate\"[^>]*>\\*</span>", client.Html);
                Assert.DoesNotContain(no, client.Html);
            }
        }

        [Fact]
        public void ThePagerPagesTheLastSearchTenRowsAPage()
        {
            string word = "w" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = ConsultationTests.NewCustomer(client);
                // Eleven complaints is one more than the ten rows a page holds, so page one shows
                // 10 and page two the 1 left over.
                for (int i = 0; i < 11; i++)
                    AddComplaint(client, cust, "1", word, DateTime.Now);
                client.Get(Url);
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "menuType" }, { "__EVENTARGUMENT", "1" } });
                client.Post(new Dictionary<string, string> { { "txtComContent", word }, { "btnconSearch", "查询" } });
                // The grid shows each content as the word followed by three dots, so each match is
                // one row. The dots are escaped in the pattern.
                Assert.Equal(10, Regex.Matches(client.Html, "<td>" + word + "\\.\\.\\.</td>").Count);
                // Page 2 comes from the cached result, not from the filters on the form.
                client.Post(new Dictionary<string, string> { { "txtComContent", "" }, { "__EVENTTARGET", "pagerItem" }, { "__EVENTARGUMENT", "2" } });
                Assert.Equal(1, Regex.Matches(client.Html, "<td>" + word + "\\.\\.\\.</td>").Count);
            }
        }
    }
}
