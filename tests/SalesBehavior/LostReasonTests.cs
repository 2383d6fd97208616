/*
 * Drives the LostReason page over HTTP. An opportunity made through the opportunity form is set
 * lost with a note. The same page is then posted for a key that no opportunity has, and it must
 * show its failure message.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>An opportunity set lost with its reason (LostReason), and the code's message for one that is not there.</summary>
    [Collection("site")]
    public class LostReasonTests
    {
        private readonly SiteFixture site;

        public LostReasonTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void Opportunity_IsSetLostWithItsReason_AnUnknownOneIsRefused()
        {
            SqlHelper db = SqlHelper.GetInstance();
            // The 流 mark plus the first 8 hex digits of a new GUID gives a name unique to this
            // run, so rows left by earlier runs don't get in the way.
            string name = "流" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // Amount 100 and stage 0; the opportunity starts open, so the loss below is a real
                // change of state.
                string key = OpportunityTests.NewOpportunity(client, NewOrderTests.OwnedCustomer(client, name), "流失机会", "100", "0");   // open
                client.Get("SalesBehavior/LostReason.aspx?srKey=" + key);
                client.Post(new Dictionary<string, string> { { "txtNote", "价格太高" }, { "btnSave", "保存" } });
                Assert.Contains("window.close();returnValue=1", client.Html);
                // After the save the row must carry status 2, and the note typed in txtNote is
                // stored as its SRF_REMARK.
                Assert.Equal(2, Convert.ToInt32(db.ExecuteScalar("SELECT SRF_STATUS FROM SALES_REFERRL WHERE SRF_KEY = N'" + key + "'")));
                Assert.Equal("价格太高", db.ExecuteScalar("SELECT SRF_REMARK FROM SALES_REFERRL WHERE SRF_KEY = N'" + key + "'"));

                // Prefixing NO to an existing key gives a key that no opportunity has, so the save
                // must fail and the page must show its failure text.
                client.Get("SalesBehavior/LostReason.aspx?srKey=NO" + key);
                client.Post(new Dictionary<string, string> { { "txtNote", "x" }, { "btnSave", "保存" } });
                Assert.Contains("设为流失失败！", client.Html);
            }
        }
    }
}
