/*
 * Exercises the cross-sell screen through a logged-in WebFormsClient, then checks the rows it
 * leaves. Each test makes its own customer with one offer through PromotionFormTests.Offered under
 * a fresh tag. It reads the offer's id and the contact's key straight from the tables and posts
 * against the grid's first data row (ctl02). The first test raises the status dropdown's postback
 * before the save. The second closes the offer in the database between the page's load and the
 * save.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketAnalysis
{
    /// <summary>
    /// The cross-sell screen (PromotionXsell.aspx?CustKey=...): a customer's current offers, one refused with a
    /// reason and saved with an activity. Customers, promotions and their offers are entered as rows, products on ProductInfo.
    /// </summary>
    [Collection("site")]
    public class PromotionXsellTests
    {
        /// <summary>
        /// One shared SqlHelper for the lookups before the posts and the checks after them.
        /// </summary>
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public PromotionXsellTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>The offer made to the customer (his one cross-sell prompt).</summary>
        private static string Offer(string cust)
        {
            // MAX reduces the customer's offers to a single id, read before any post so that the
            // later check hits that same row.
            return db.ExecuteScalar("SELECT MAX(AXS_XSELL_ID) FROM CUST_XSELL_PROMPT WHERE AXS_C_CUST_KEY = N'" + cust + "'").ToString();
        }

        private static string Contact(string cust)
        {
            // The key is posted as ddlContact on every post of both tests.
            return db.ExecuteScalar("SELECT CCM_KEY FROM CUST_CONTACTMAN WHERE CCM_CUST_KEY = N'" + cust + "'").ToString();
        }

        [Fact]
        public void Offer_RefusedWithAReason_IsSavedWithAnActivity()
        {
            // Eight hex characters of a new Guid keep each run's names apart; the tag reappears in
            // the group and promotion names asserted below.
            string tag = "XS" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = PromotionFormTests.Offered(client, tag, "推" + tag), offer = Offer(cust);
                client.Get("MarketAnalysis/PromotionXsell.aspx?CustKey=" + cust);
                Assert.Contains("value=\"群" + tag + "甲\"", client.Html);
                Assert.Contains("value=\"0755-1\"", client.Html);
                Assert.Contains("推" + tag, client.Html);
                // __EVENTTARGET makes this a postback of the first row's status dropdown set to 1,
                // without a save. The next post repeats the status and contact and adds reason 1,
                // the content and btnSave.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "gvXsell$ctl02$ddlPromStatus" }, { "gvXsell$ctl02$ddlPromStatus", "1" }, { "ddlContact", Contact(cust) } });
                client.Post(new Dictionary<string, string> { { "gvXsell$ctl02$ddlPromStatus", "1" }, { "gvXsell$ctl02$ddlRejectReason", "1" }, { "ddlContact", Contact(cust) },
                    { "txtCommunicateContent", "电话联系" }, { "btnSave", "保存" } });
                Assert.Contains("<span id=\"lblMessage\">保存成功！", client.Html);
                // Status and reason codes come back joined by a bar, so "1|1" checks both in one
                // read.
                Assert.Equal("1|1", Convert.ToString(db.ExecuteScalar("SELECT CAST(AXS_STATUS_CD AS nvarchar(5)) + N'|' + CAST(AXS_REJ_REASON_CD AS nvarchar(5)) FROM CUST_XSELL_PROMPT WHERE AXS_XSELL_ID = " + offer)));
                // The activity is found by its remarks, which hold the posted content. Its
                // description names the promotion and the reason, and reason code 1 shows as 价格太高.
                string desc = Convert.ToString(db.ExecuteScalar("SELECT ACT_DESCRIPTION FROM ACTIVITY WHERE ACT_CUS_KEY = N'" + cust + "' AND ACT_REMARKS = N'电话联系'"));
                Assert.Contains("推广：推" + tag, desc);
                Assert.Contains("拒绝原因：价格太高", desc);
            }
        }

        [Fact]
        public void OfferClosedMeanwhile_IsNotSaved()
        {
            string tag = "XC" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = PromotionFormTests.Offered(client, tag, "推" + tag), offer = Offer(cust);
                client.Get("MarketAnalysis/PromotionXsell.aspx?CustKey=" + cust);
                // Setting AXS_ST_FLG after the GET leaves the page holding a state the database no
                // longer has.
                db.ExecuteNonquery("UPDATE CUST_XSELL_PROMPT SET AXS_ST_FLG = 1 WHERE AXS_XSELL_ID = " + offer);
                // Status 2 is saved without any reason field.
                client.Post(new Dictionary<string, string> { { "gvXsell$ctl02$ddlPromStatus", "2" }, { "ddlContact", Contact(cust) }, { "btnSave", "保存" } });
                Assert.Contains("资料状态已改变，不能删除！", client.Html);
                Assert.Contains("CloseWindow()", client.Html);
                // The refused save writes no activity at all for the customer.
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM ACTIVITY WHERE ACT_CUS_KEY = N'" + cust + "'")));
            }
        }
    }
}
