/*
 * Checks that links on the older MarketFlow and PromotionList pages open the newer campaign and
 * promotion forms. Dialog reads the dialog address a control carries and turns it into a path the
 * client can request, and each page opened is checked for a field or button that tells the forms
 * apart.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketAnalysis
{
    /// <summary>
    /// The older screens' links to the promotion and campaign forms open the newer forms: MarketFlow's 新建市场推广 and
    /// 新建推广方案 (MarketingInfo, CreateOrEditPromotion), Promotion/PromotionList's edit and view links (CreateOrEditPromotion).
    /// </summary>
    [Collection("site")]
    public class OldScreenLinksTests
    {
        private readonly SiteFixture site;

        public OldScreenLinksTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>The dialog page a control of the current page opens (ModalDialogFrame's linkPath).</summary>
        private static string Dialog(string html, string id)
        {
            // HTML-decoding turns &amp; back into & before the path is cut out.
            string tag = WebUtility.HtmlDecode(Regex.Match(html, "<[^>]*id=\"" + id + "\"[^>]*>").Value);
            string path = Regex.Match(tag, "linkPath=([^']*)'").Groups[1].Value;
            int amp = path.IndexOf('&');
            // linkPath joins the page and its query with &, so the first & becomes ?. For example,
            // "MarketAnalysis/Product/ProductSearch.aspx&SearchType=SearchMult" becomes
            // "MarketAnalysis/Product/ProductSearch.aspx?SearchType=SearchMult". A path with no &
            // is used as it is, and a missing control gives an empty path.
            return amp < 0 ? path : path.Substring(0, amp) + "?" + path.Substring(amp + 1);
        }

        [Fact]
        public void OldLinks_OpenTheNewerForms()
        {
            string name = "旧" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                PromotionFormTests.Enter(client, name.Substring(1), name);
                string flow = client.Get("MarketFlow.aspx");
                Assert.Contains("name=\"txtMarketName\"", client.Get(Dialog(flow, "lbtnNewMarketGeneralize")));
                Assert.Contains("name=\"txtPromotionName\"", client.Get(Dialog(flow, "lbtnNewCase")));

                client.Get("MarketAnalysis/Promotion/PromotionList.aspx");
                // The empty status lists promotions of any status, and the unique name leaves the
                // promotion just entered in the first row, ctl02.
                string list = client.Post(new Dictionary<string, string> { { "txtPromoName", name }, { "ddlPromStatCd", "" }, { "btnSearch", "查询" } });
                string edit = client.Get(Dialog(list, "gvPromotion_ctl02_ibtnEdit"));
                Assert.Contains("value=\"" + name + "\"", edit);
                Assert.Contains("name=\"btnSave\"", edit);
                string view = client.Get(Dialog(list, "gvPromotion_ctl02_lbtnPromId"));
                Assert.Contains("value=\"" + name + "\"", view);
                // The view link opens the same form filled in but without its save button.
                Assert.DoesNotContain("name=\"btnSave\"", view);
            }
        }
    }
}
