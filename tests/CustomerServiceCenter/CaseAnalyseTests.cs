using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.BLL.CustomerServiceCenter;
using Lorrolio.CRMS.Entities.CustomerServiceCenter;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerServiceCenter
{
    /// <summary>
    /// 040's case analysis: complaints by the product or employee complained about, and enquiries
    /// by type, filtered by content and date. The enquiries are entered on the consultation form
    /// (052), the complaints through the business classes the complaint screen saves with (that
    /// screen is not in the build yet).
    /// </summary>
    [Collection("site")]
    public class CaseAnalyseTests
    {
        private const string Url = "CustomerServiceCenter/CaseAnalyse/CaseAnalyseSearch.aspx";
        private readonly SiteFixture site;

        public CaseAnalyseTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string NewNo()
        {
            return "T" + Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        /// <summary>A complaint against an employee (type 2), as NewComplain saves it.</summary>
        private static string AddComplaint(string empNo, string content, DateTime created)
        {
            CustComplaintData cmp = new CustComplaintData();
            cmp.NewRow();
            cmp.Index = 0;
            cmp.CcmpCcmpNo = NewNo();
            cmp.CcmpTypeCd = 2;
            cmp.CcmpEmerCd = 1;
            cmp.CcmpStatusCd = 1;
            cmp.CcmpContent = content;
            cmp.CcmpDealEmpNo = empNo;
            cmp.CcmpDealDt = created;
            cmp.CcmpCreateBy = "admin";
            cmp.CcmpCreateDt = created;
            cmp.CcmpVisitedFg = false;
            new CustComplaint().Add(cmp, empNo);
            CustComplaintsObjectData obj = new CustComplaintsObjectData();
            obj.NewRow();
            obj.Index = 0;
            obj.CmoObjectType = 2;
            obj.CmoObjectId = empNo;
            obj.CmoCmpNo = cmp.CcmpCcmpNo;
            new CustComplaintsObject().Add(obj);
            return cmp.CcmpCcmpNo;
        }

        [Fact]
        public void ComplaintsAgainstAnEmployeeAndEnquiriesOfATypeAreListed()
        {
            string word = "w" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string first = AddComplaint("1", word + " 服务态度差", DateTime.Now);
            string second = AddComplaint("1", word + " 回复太慢", DateTime.Now);
            string old = AddComplaint("1", word + " 去年的投诉", DateTime.Now.AddYears(-1));
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // Enquiries entered on 052's consultation form.
                string[] cust = ConsultationTests.CustomerWithContact(client, "分析客户" + word);
                string enquiry = ConsultationTests.Enter(client, cust, word + " 产品价格", "btnSave");
                string otherType = ConsultationTests.Enter(client, cust, word + " 服务时间", "btnSave", type: "2");

                // The service flow page's case-analysis link opens the screen in the main frame.
                client.Get("CustServiceFlow.aspx");
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "lbutCaseAnalyse" }, { "__EVENTARGUMENT", "" } });
                string link = Regex.Match(client.Html, "loadMainPage\\('([^']*)'\\)").Groups[1].Value;
                Assert.Equal(Url.ToUpper(), link);
                client.Get(link);
                // The employee tab; the employee dialog leaves the chosen employee in hfempID.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "menuType" }, { "__EVENTARGUMENT", "1" } });
                client.Post(new Dictionary<string, string> { { "hfempID", "1" }, { "txtEmpName", "admin" }, { "txtComContent", word },
                    { "txtBegDate", DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd") }, { "txtEndDate", DateTime.Today.ToString("yyyy-MM-dd") },
                    { "btnconSearch", "查询" } });
                Assert.Contains("<td>" + first + "</td><td>admin</td>", client.Html);
                Assert.Contains("<td>" + second + "</td><td>admin</td>", client.Html);
                Assert.DoesNotContain(old, client.Html);
                Assert.DoesNotContain(enquiry, client.Html);

                // The enquiry tab, by type.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "menuType" }, { "__EVENTARGUMENT", "2" } });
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
            string no = AddComplaint("1", word, DateTime.Now);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(Url);
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "menuType" }, { "__EVENTARGUMENT", "1" } });
                client.Post(new Dictionary<string, string> { { "txtComContent", word },
                    { "txtBegDate", DateTime.Today.ToString("yyyy-MM-dd") }, { "txtEndDate", DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd") },
                    { "btnconSearch", "查询" } });
                Assert.Matches("<span id=\"valcDate\"[^>]*>\\*</span>", client.Html);
                Assert.DoesNotContain(no, client.Html);
            }
        }

        [Fact]
        public void ThePagerPagesTheLastSearchTenRowsAPage()
        {
            string word = "w" + Guid.NewGuid().ToString("N").Substring(0, 8);
            for (int i = 0; i < 11; i++)
                AddComplaint("1", word, DateTime.Now);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(Url);
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "menuType" }, { "__EVENTARGUMENT", "1" } });
                client.Post(new Dictionary<string, string> { { "txtComContent", word }, { "btnconSearch", "查询" } });
                Assert.Equal(10, Regex.Matches(client.Html, "<td>" + word + "\\.\\.\\.</td>").Count);
                // Page 2 comes from the cached result, not from the filters on the form.
                client.Post(new Dictionary<string, string> { { "txtComContent", "" }, { "__EVENTTARGET", "pagerItem" }, { "__EVENTARGUMENT", "2" } });
                Assert.Equal(1, Regex.Matches(client.Html, "<td>" + word + "\\.\\.\\.</td>").Count);
            }
        }
    }
}
