/*
 * Saves an opinion for an activity key through the opinion dialog in new mode and finds the stored
 * row by that key. It then reopens the opinion in edit mode, replaces the text and reads the
 * change back from ACTIVITY_OPINIONS.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>A superior's opinion on an activity (ActivityOpinion, the dialog ActivityInfo opens: new, then edit), over HTTP.</summary>
    [Collection("site")]
    public class ActivityOpinionTests
    {
        private readonly SiteFixture site;

        public ActivityOpinionTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void Opinion_GivenOnAnActivity_IsEditedLater()
        {
            SqlHelper db = SqlHelper.GetInstance();
            // The key is just a unique string, and the AO_ACT_KEY lookup depends on no other
            // opinion having it.
            string act = "AO" + Guid.NewGuid().ToString("N").Substring(0, 10);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SalesBehavior/ActivityOpinion.aspx?ACT_KEY=" + act + "&op=1");
                client.Post(new Dictionary<string, string> { { "txtContent", "先报价" }, { "btnSave", "保存" } });
                Assert.Contains("CloseWindow()", client.Html);
                string key = Convert.ToString(db.ExecuteScalar("SELECT AO_KEY FROM ACTIVITY_OPINIONS WHERE AO_ACT_KEY = N'" + act + "'"));

                client.Get("SalesBehavior/ActivityOpinion.aspx?AO_KEY=" + key + "&op=2");
                // The edit form must show the saved text; the expected CRLF is the line break
                // right after the textarea's opening tag in the markup.
                Assert.Contains(">\r\n先报价</textarea>", client.Html);
                client.Post(new Dictionary<string, string> { { "txtContent", "再拜访" }, { "btnSave", "保存" } });
                Assert.Contains("保存成功！", client.Html);
                // The check reads the stored column, not the page.
                Assert.Equal("再拜访", db.ExecuteScalar("SELECT AO_CONTENT FROM ACTIVITY_OPINIONS WHERE AO_KEY = " + key));
            }
        }
    }
}
