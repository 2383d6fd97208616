/*
 * Opens each listed studio, customer service, flow and report page in English and checks its
 * captions. Each Theory row gives a page and one English text that must appear on it.
 * Captions.Check first runs the page-wide caption and alternate-text checks on the same HTML.
 */
using System.Net;
using Lorrolio.CRMS.Tests.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.Studio
{
    /// <summary>
    /// The studio, customer service, report and flow screens, opened in English, caption each entry box
    /// by language key (no box without text before it) and give each image button its alternate text.
    /// </summary>
    [Collection("site")]
    public class CaptionsTests
    {
        private readonly SiteFixture site;

        public CaptionsTests(SiteFixture site)
        {
            this.site = site;
        }

        [Theory]
        [InlineData("Studio/SchemeInfo.aspx?op=1", "<td>Participants</td>")]
        [InlineData("Studio/SchemeList.aspx", "<td>Priority</td>")]
        [InlineData("Studio/MemoInfo.aspx?op=1", "<td>Note time</td>")]
        [InlineData("Studio/BulletinInfo.aspx?op=1", "<td>Published by</td>")]
        [InlineData("Studio/MyPlanOrTask/AddPlanOrTask.aspx", "<td>Selected employees</td>")]
        [InlineData("Studio/MyPlanOrTask/PlanOrTaskGeneral.aspx", "<td>Created by</td>")]
        [InlineData("Studio/MyCalendar/AddCalendar.aspx", "<td>Time</td>")]
        [InlineData("Studio/TrackOutContactInfo.aspx?op=new", "alt=\"Select customer\"")]
        [InlineData("MyStudio/Bulletin/BulletinGeneral.aspx", "<td>Valid?</td>")]
        [InlineData("CustomerServiceCenter/Complain/NewComplain.aspx", "alt=\"Select product\"")]
        [InlineData("CustomerServiceCenter/Communication/NewCommunication.aspx", "<td>Customer address</td>")]
        [InlineData("CustomerServiceCenter/CaseAnalyse/CaseAnalyseSearch.aspx", "Created on <input")]
        [InlineData("CustomerService/GroupMailSend.aspx", "Mail content <textarea")]
        [InlineData("FlowAudit/FlowInfo.aspx?op=1", "Review step<br />")]
        [InlineData("Reports/OutStatistics.aspx", "<td>Visit time</td>")]
        [InlineData("Reports/PaidDetails.aspx", "<td>Payment status</td>")]
        [InlineData("Reports/CustTrends.aspx", "<td>Period</td>")]
        public void EnglishScreen_CaptionsEachBoxAndNamesEachImageButton(string page, string english)
        {
            // "1033" is the locale id for US English, so the pages render with their English
            // resources.
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl, "1033"))
            {
                string html = client.Get(page);
                // A page that fails to load is reported here, rather than showing up later as a
                // missing caption.
                Assert.Equal(HttpStatusCode.OK, client.Status);
                Captions.Check(page, html);
                // The row's own text proves that the English resource was used, not just that each
                // box has some caption.
                Assert.Contains(english, html);
            }
        }
    }
}
