/*
 * Checks the pages that market analysis screens open as dialogs by reading each dialog link from
 * the current page and fetching it in the same session. Dialog turns a control's linkPath into a
 * URL the client can request. The first test builds a group on CreateCustGroup, reads its 查看客户
 * link, then finds the same group's edit link on CustGroupList. Both links must reach one profile
 * page listing the group's name and both customers. The second test launches a promotion and
 * follows its related-customers link.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketAnalysis
{
    /// <summary>
    /// The customer-group pages the MarketAnalysis screens open: CustGroupList's group link and CreateCustGroup's 查看客户 open the group in
    /// CustomerGroupProfile with its customers; the promotion form's 查看相关客户 opens ParticipateTestCustList with
    /// the customers a launched promotion reached.
    /// </summary>
    [Collection("site")]
    public class CustGroupPagesTests
    {
        private readonly SiteFixture site;

        public CustGroupPagesTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>The dialog page a control of the current page opens (ModalDialogFrame's linkPath).</summary>
        private static string Dialog(string html, string id)
        {
            // HtmlDecode turns &amp; back into &, so the split below works on plain characters.
            string tag = WebUtility.HtmlDecode(Regex.Match(html, "<[^>]*id=\"" + id + "\"[^>]*>").Value);
            // The link runs from linkPath= up to the next single quote.
            string path = Regex.Match(tag, "linkPath=([^']*)'").Groups[1].Value;
            int amp = path.IndexOf('&');
            // Only the first & becomes ?, for example Page.aspx&a=1&b=2 becomes Page.aspx?a=1&b=2;
            // a path without & is returned unchanged.
            return amp < 0 ? path : path.Substring(0, amp) + "?" + path.Substring(amp + 1);
        }

        [Fact]
        public void GroupLink_OpensTheGroupWithItsCustomers()
        {
            string name = "页" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                foreach (string n in new[] { "甲", "乙" })
                    CustomerResource.CreateCustomerTests.NewCustomer(client, name + n, "0755-1");
                client.Get("MarketAnalysis/CreateCustGroup.aspx");
                // The condition matches names containing name, which covers both customers made
                // above; the next two posts add it to the expression and complete the group under
                // that name.
                client.Post(new Dictionary<string, string> { { "ddlCategory", "1" }, { "ddlOperator", "LIKE '%~v~%'" }, { "hdfValue", name }, { "hdfValueDesc", name }, { "btnOK", "确定" } });
                client.Post(new Dictionary<string, string> { { "ddlCategory", "1" }, { "btnAddExpression", "加入" } });
                client.Post(new Dictionary<string, string> { { "ddlCategory", "1" }, { "txtCustGroup", name }, { "btnComplete", "完成" } });
                // Read after completion, when the page's 查看客户 button points to the new group.
                string display = Dialog(client.Html, "btnDisplay");

                client.Get("MarketAnalysis/CustGroupList.aspx");
                client.Post(new Dictionary<string, string> { { "txtCustGroupName", name }, { "btnSearch", "查询" } });
                // The edit button's id is matched by pattern because its ctl number depends on the
                // row's position in the grid.
                string edit = Dialog(client.Html, Regex.Match(client.Html, "id=\"(gvCustGroupList_ctl\\d+_ibtnEdit)\"").Groups[1].Value);
                Assert.EndsWith("&Enabled=true", edit);
                // The two links must differ only in the Enabled flag.
                Assert.Equal(display.Replace("Enabled=false", "Enabled=true"), edit);
                foreach (string page in new[] { display, edit })
                {
                    string html = client.Get(page);
                    Assert.Contains("value=\"" + name + "\" name=\"txtCustGrpDesc\"", html);
                    Assert.Contains(name + "甲", html);
                    Assert.Contains(name + "乙", html);
                }
            }
        }

        [Fact]
        public void RelatedCustomers_OfALaunchedPromotion_AreListed()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string id = PromotionFormTests.Enter(client, tag, "参" + tag);
                PromotionFormTests.Launch(client, id);
                // Reads the related-customers link from the page that Launch leaves in the client.
                string html = client.Get(Dialog(client.Html, "btnViewRelateCust"));
                Assert.Contains("群" + tag + "甲", html);
                Assert.Contains("群" + tag + "乙", html);
            }
        }
    }
}
