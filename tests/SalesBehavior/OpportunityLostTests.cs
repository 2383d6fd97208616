/*
 * Checks the lost action of the opportunity view in two halves. First, the view must wire btnLost
 * to open the LostReason dialog for the key held in hfSrKey. Second, once that dialog has saved a
 * reason, posting btnLost must leave the opportunity lost with that reason. Lose is shared with
 * tests that need an opportunity lost while they keep another form open.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>流失 on an opportunity's view opens the LostReason dialog for it and, when that returns 1, posts back:
    /// the opportunity ends up lost with its reason.</summary>
    [Collection("site")]
    public class OpportunityLostTests
    {
        private const string Info = "SalesBehavior/OpportunityInfo.aspx";
        private readonly SiteFixture site;

        public OpportunityLostTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>The opportunity lost with a reason on LostReason (which the form's btnLost opens), then back on the page the
        /// client had open (as the other window leaves it).</summary>
        internal static void Lose(WebFormsClient client, string key)
        {
            // The caller's page and address are saved first, because the dialog's Get replaces
            // them and the caller's next Post must go back to its own form.
            string html = client.Html;
            Uri location = client.Location;
            client.Get("SalesBehavior/LostReason.aspx?srKey=" + key);
            // The dialog must answer with returnValue=1, the result the opener waits for before it
            // posts back.
            Assert.Contains("returnValue=1", client.Post(new Dictionary<string, string> { { "txtNote", "预算取消" }, { "btnSave", "保存" } }));
            // Html and Location are written back through reflection, whatever the access of their
            // setters. This puts the client on the caller's page again, as a browser does when the
            // dialog window closes.
            typeof(WebFormsClient).GetProperty("Html").SetValue(client, html);
            typeof(WebFormsClient).GetProperty("Location").SetValue(client, location);
        }

        [Fact]
        public void Lost_OpensTheReasonDialog_AndTheOpportunityIsLostWithItsReason()
        {
            string name = "失" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = OpportunityTests.NewOpportunity(client, NewOrderTests.OwnedCustomer(client, name), name, "900", "0");
                client.Get(Info + "?op=view&key=" + key);
                // The view must hold the opportunity's key in hfSrKey, because the btnLost script
                // reads the key from there.
                Assert.Contains("value=\"" + key + "\"", Regex.Match(client.Html, "<input[^>]*id=\"hfSrKey\"[^>]*>").Value);
                Assert.Contains("showModalDialog(&#39;LostReason.aspx?srKey=&#39; + document.getElementById(&#39;hfSrKey&#39;).value",
                    Regex.Match(client.Html, "<input[^>]*name=\"btnLost\"[^>]*>").Value);

                // The dialog's save is done directly, because the client cannot run the
                // showModalDialog script. From here on the opportunity carries its reason.
                client.Get("SalesBehavior/LostReason.aspx?srKey=" + key);
                client.Post(new Dictionary<string, string> { { "txtNote", "预算取消" }, { "btnSave", "保存" } });
                Assert.Contains("returnValue=1", client.Html);

                client.Get(Info + "?op=view&key=" + key);
                // Posting btnLost plays the page's postback after the dialog returned 1, and the
                // page must answer with its lost message.
                client.Post(new Dictionary<string, string> { { "btnLost", "流失" } });
                Assert.Contains("该商机已设为流失！", client.Html);
                DataTable dt = new DataTable();
                SqlHelper.GetInstance().LoadData("SELECT SRF_STATUS, SRF_REMARK FROM SALES_REFERRL WHERE SRF_KEY = N'" + key + "'", ref dt);
                // Values are compared as text: status 2 is the lost state, and the remark holds
                // the note from the dialog.
                Assert.Equal("2", dt.Rows[0]["SRF_STATUS"].ToString());
                Assert.Equal("预算取消", dt.Rows[0]["SRF_REMARK"].ToString());
            }
        }
    }
}
