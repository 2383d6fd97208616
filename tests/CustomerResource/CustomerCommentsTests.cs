/*
 * Drives the customer comment screens over HTTP as a logged-in user and checks the rendered HTML,
 * and in one test the database as well. Each test first creates its own customer with a name made
 * unique by a slice of a new GUID, so runs never see each other's rows. Details builds the details
 * URL in edit mode. Grid cuts the comment table out of a page so that row assertions ignore the
 * rest of the markup. The first test runs a full cycle in order: two comments are added, one is
 * edited through the id found in its row, and the other is deleted through its row's checkbox.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// A customer's comments: the CustomerComments list on the customer's details
    /// (PersonalInfoNew with the CustInfoCustPersonalInfo control) and the NewCustomerComments form it opens, new and edit.
    /// </summary>
    [Collection("site")]
    public class CustomerCommentsTests
    {
        private const string Form = "CustomerResource/CustomerManage/NewCustomerComments.aspx";
        /// <summary>
        /// Uc is the naming-container prefix of the comment list control on the details page, so
        /// posted field names for that control must start with it.
        /// </summary>
        private const string Uc = "ctl00$ContentPlaceHolder1$CustPersonalInfo1$CustomerComments1$";
        private readonly SiteFixture site;

        public CustomerCommentsTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Details(string key)
        {
            return "CustomerResource/CustomerManage/PersonalInfoNew.aspx?CustKey=" + key + "&Status=EDIT";
        }

        /// <summary>The rows of the comment list.</summary>
        private static string Grid(string html)
        {
            // Singleline lets .*? span line breaks, and the lazy match stops at the first </table>
            // after the grid's opening tag; an empty string comes back when the grid is absent.
            return Regex.Match(html, "<table[^>]*CustomerComments1_gvComments\".*?</table>", RegexOptions.Singleline).Value;
        }

        [Fact]
        public void CommentsAreEnteredEditedAndDeletedOnTheCustomersList()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CreateCustomerTests.NewCustomer(client, "意见" + Guid.NewGuid().ToString("N").Substring(0, 6), "0755-71");
                client.Get(Details(key));
                // The new-comment link carries the customer key; &amp; is how the ampersands
                // appear inside the rendered attribute.
                Assert.Contains("NewCustomerComments.aspx&amp;model=new&amp;CustId=" + key, client.Html);
                foreach (string text in new[] { "送货太慢", "服务很好" })
                {
                    client.Get(Form + "?model=new&CustId=" + key);
                    // The form fills the user field with the logged-in user, here admin.
                    Assert.Contains("value=\"admin\" name=\"txtUserId\"", client.Html);
                    client.Post(new Dictionary<string, string> { { "txtComments", text }, { "btnSave", "保存" } });
                    // ConfirmMessage() in the response marks a saved new comment.
                    Assert.Contains("ConfirmMessage()", client.Html);
                }

                client.Get(Details(key));
                // Each grid row shows the text, the user and a yyyy/MM/dd date in adjacent cells.
                Assert.Matches("<td>送货太慢</td><td>admin</td><td>\\d{4}/\\d{2}/\\d{2}</td>", Grid(client.Html));
                // The edit link's script carries the comment id as CommId=, closed by &#39; (an
                // encoded quote). Anchoring on the row's first text cell picks that comment's id
                // and not the other's.
                string id = Regex.Match(Grid(client.Html), "CommId=(\\d+)&#39;[^>]*/></td><td>送货太慢<").Groups[1].Value;
                client.Get(Form + "?model=Update&CommId=" + id);
                Assert.Contains("送货太慢</textarea>", client.Html);
                client.Post(new Dictionary<string, string> { { "txtComments", "送货慢了两天" }, { "btnSave", "保存" } });
                // An edit closes its dialog with a true return value, where a new comment gets the
                // confirm script instead.
                Assert.Contains("window.returnValue = true;window.close();", client.Html);

                client.Get(Details(key));
                Assert.Contains("<td>送货慢了两天</td>", Grid(client.Html));
                // The tempered group (?:(?!</tr>).)* cannot step past a row end, so the captured
                // checkbox name belongs to the row holding 服务很好 and not to an earlier row.
                string box = Regex.Match(Grid(client.Html), "name=\"([^\"]*chkSelect)\"(?:(?!</tr>).)*>服务很好<", RegexOptions.Singleline).Groups[1].Value;
                // The delete button lives in the comment control, so its name carries the Uc
                // prefix like the checkbox name.
                client.Post(new Dictionary<string, string> { { box, "on" }, { Uc + "btnDelete", "" } });
                Assert.DoesNotContain("服务很好", Grid(client.Html));
                // The other comment survives, so the delete touched only the checked row.
                Assert.Contains("<td>送货慢了两天</td>", Grid(client.Html));
            }
        }

        /// <summary>An edited comment dates the customer's last activity today, as a new one does (the customer's activity dated in
        /// the past first).</summary>
        [Fact]
        public void AnEditedCommentDatesTheCustomersActivityToday()
        {
            SqlHelper db = SqlHelper.GetInstance();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CreateCustomerTests.NewCustomer(client, "意见" + Guid.NewGuid().ToString("N").Substring(0, 6), "0755-72");
                client.Get(Form + "?model=new&CustId=" + key);
                client.Post(new Dictionary<string, string> { { "txtComments", "包装破损" }, { "btnSave", "保存" } });
                // The customer has just one comment, so the scalar is that comment's key.
                string id = Convert.ToString(db.ExecuteScalar("SELECT CCO_KEY FROM CUST_COMMENTS WHERE CCO_CUST_KEY = N'" + key + "'"));
                // The last activity date is pushed into the past, so the assertion below can only
                // pass if the edit itself sets it again.
                db.ExecuteNonquery("UPDATE CUST SET CUS_LST_ACTIVITY_DT = '2020-01-01' WHERE CUST_KEY = N'" + key + "'");

                client.Get(Form + "?model=Update&CommId=" + id);
                client.Post(new Dictionary<string, string> { { "txtComments", "包装破损已换货" }, { "btnSave", "保存" } });
                Assert.Contains("window.returnValue = true;window.close();", client.Html);
                // Only the date part is compared, so the time of day the page stores does not
                // matter.
                Assert.Equal(DateTime.Today, Convert.ToDateTime(db.ExecuteScalar("SELECT CUS_LST_ACTIVITY_DT FROM CUST WHERE CUST_KEY = N'" + key + "'")).Date);
            }
        }

        [Fact]
        public void ACommentNeedsASavedCustomer()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // An empty CustId stands for a customer not yet saved; the form answers with its
                // message instead of saving the comment.
                client.Get(Form + "?model=new&CustId=");
                client.Post(new Dictionary<string, string> { { "txtComments", "很好" }, { "btnSave", "保存" } });
                Assert.Contains("请先保存客户信息.", client.Html);
            }
        }
    }
}
