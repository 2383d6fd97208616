/*
 * Opens the promotion report for promotion 1 over a period given in the query string and checks
 * the period labels. The print button answers with a link to Print.aspx, and that page, loaded
 * next, must hold the report's headings and the end date.
 */
using System.Collections.Generic;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketAnalysis
{
    /// <summary>The promotion report (PromotionReport.aspx): the period it is given, printed through Print.aspx.</summary>
    [Collection("site")]
    public class PromotionReportTests
    {
        private readonly SiteFixture site;

        public PromotionReportTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void Report_ShowsItsPeriodAndPrints()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // The dates from the query string come back in the labels in y/M/d form, without
                // leading zeros.
                client.Get("MarketAnalysis/PromotionReport.aspx?PromotionID=1&StartDate=2026-12-01&EndDate=2026-12-31");
                Assert.Contains("<span id=\"lblStartDate\">2026/12/1</span>", client.Html);
                Assert.Contains("<span id=\"lblEndDate\">2026/12/31</span>", client.Html);
                client.Post(new Dictionary<string, string> { { "btnPrint", "打印" } });
                Assert.Contains("Print.aspx?Title=MarketAnalysis_AnalysisPromotion", client.Html);
                client.Get("Print.aspx?Title=MarketAnalysis_AnalysisPromotion");
                Assert.Contains("推广分析", client.Html);
                Assert.Contains("结束日期： 2026/12/31", client.Html);
                Assert.Contains("成交率", client.Html);
            }
        }
    }
}
