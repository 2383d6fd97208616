/*
 * Logs in over HTTP and reads the sales start page, checking that three link buttons carry their
 * ids and text, and that the new follow-up link points at TrackInfo.aspx. It then posts back as
 * each of the other two links and checks the script that loads their screen in the main frame.
 * Finally it fetches the follow-up list itself.
 */
using System.Collections.Generic;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>The sales start page (flow.aspx) shows its links to a new follow-up, the follow-ups and the sales costs,
    /// and the follow-ups' link loads their list.</summary>
    [Collection("site")]
    public class SalesFlowLinksTests
    {
        private readonly SiteFixture site;

        public SalesFlowLinksTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void TheFollowUpAndCostLinksShowTheirText_AndOpenTheirScreens()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("flow.aspx");
                Assert.Matches("id=\"lbtnCreateTrack\"[^>]*Track/TrackInfo.aspx[^>]*>新建跟踪</a>", client.Html);
                Assert.Matches("id=\"lbtnTrackManager\"[^>]*>跟踪接触</a>", client.Html);
                Assert.Matches("id=\"lbtnSalesCost\"[^>]*>销售费用</a>", client.Html);

                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "lbtnSalesCost" } });
                Assert.Contains("loadMainPage('SalesBehavior/SalesCost/SalesCostGeneral.aspx')", client.Html);
                // The start page is fetched again before the second postback, so that this
                // postback is made from the start page and not from the answer to the first one.
                client.Get("flow.aspx");
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "lbtnTrackManager" } });
                Assert.Contains("loadMainPage('SalesBehavior/Track/TrackManager.aspx')", client.Html);
                Assert.Contains("action=\"TrackManager.aspx\"", client.Get("SalesBehavior/Track/TrackManager.aspx"));
            }
        }
    }
}
