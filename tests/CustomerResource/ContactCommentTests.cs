/*
 * Tests the contact comment form over HTTP and checks the stored rows in CCM_COMMENTS directly
 * with SqlHelper. The first test saves a 300-character comment for a new contact and finds its row
 * as the highest CCO_KEY for that contact. It expects 255 characters stored, reopens that row in
 * update mode and saves a new text. The second test posts the form without a contact and expects
 * an alert and no row.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// A contact's comment (ContactManManage/NewLinkComment): a new one, then the same one changed, over HTTP.
    /// </summary>
    [Collection("site")]
    public class ContactCommentTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public ContactCommentTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Returns the first alert('...') argument on the page, or an empty string when there is
        /// none. A quote inside the message ends the capture.
        /// </summary>
        private static string Alert(string html)
        {
            return Regex.Match(html, "alert\\('([^']*)'\\)").Groups[1].Value;
        }

        private static Dictionary<string, string> Save(string comment)
        {
            return new Dictionary<string, string> { { "txtComments", comment }, { "btnSave", "x" } };
        }

        [Fact]
        public void NewLinkComment_SavesTheCommentCutTo255CharactersThenChangesIt()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string contact = CustomerContactTests.SaveNew(client, CustomerContactTests.NewCustomer("意见客户"),
                    new Dictionary<string, string> { { "txtName", "意见人" }, { "rblSex", "1" } });
                client.Get("CustomerResource/ContactManManage/NewLinkComment.aspx?LinkManId=" + contact);
                Assert.Contains("value=\"admin\"", client.Html);   // the writer, the user logged in
                client.Post(Save(new string('意', 300)));
                Assert.Contains("window.returnValue = true;", client.Html);
                Assert.Contains(">ConfirmMessage()<", client.Html);
                // MAX gives the row just written only while nothing else adds comments to this new
                // contact between the save and the query.
                int key = Convert.ToInt32(db.ExecuteScalar("SELECT MAX(CCO_KEY) FROM CCM_COMMENTS WHERE CCO_CCM_KEY = '" + contact + "'"));
                // 300 characters posted and 255 stored: the text is cut rather than refused.
                Assert.Equal(new string('意', 255), db.ExecuteScalar("SELECT CCO_CMNT_LINE FROM CCM_COMMENTS WHERE CCO_KEY = " + key));

                client.Get("CustomerResource/ContactManManage/NewLinkComment.aspx?CommId=" + key + "&model=Update");
                Assert.Contains(new string('意', 255) + "</textarea>", WebUtility.HtmlDecode(client.Html));
                client.Post(Save("改过的意见"));

                // The expected message is the STUDIO_UPDATE_SUCCESS resource with the comment's
                // label put into its {0}.
                Assert.Equal(string.Format(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("STUDIO_UPDATE_SUCCESS"), "用户意见"), Alert(client.Html));
                // Text and CCO_LST_MAINT_BY are joined by '|' in one query. The maintainer stored
                // is 1, not the user name the form showed.
                Assert.Equal("改过的意见|1", db.ExecuteScalar("SELECT CCO_CMNT_LINE + '|' + CCO_LST_MAINT_BY FROM CCM_COMMENTS WHERE CCO_KEY = " + key));
            }
        }

        [Fact]
        public void NewLinkComment_WithoutAContactAsksToSaveTheContactFirst()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("CustomerResource/ContactManManage/NewLinkComment.aspx");
                client.Post(Save("无联系人"));
                Assert.Equal("请先保存联系人信息.", Alert(client.Html));
                // Counts by the exact text posted, so a zero shows this save wrote nothing.
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(1) FROM CCM_COMMENTS WHERE CCO_CMNT_LINE = N'无联系人'")));
            }
        }
    }
}
