/*
 * Makes two customers through CreateCustomerTests, then uses one logged-in client to search them
 * on CustomerGeneral by name and by phone. It follows a name's link through CustomerInfoNew to
 * PersonalInfoNew, ticks both in "more" mode and reads them back on Test.aspx, and deletes one.
 * Fields of the embedded search control are posted under the Uc prefix. The second test presses
 * delete with nothing ticked.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// The customer search page (CustomerGeneral, hosting CustSearch): customers searched
    /// by name and phone, opened, several taken at once ("more", read back on the CustomerManage/Test page), deleted.
    /// </summary>
    [Collection("site")]
    public class CustomerSearchTests
    {
        /// <summary>
        /// Internal so that other test classes can open the same page.
        /// </summary>
        internal const string Page = "CustomerResource/CustomerManage/CustomerGeneral.aspx";
        /// <summary>
        /// Naming-container prefix of the embedded search control; its field names are built from
        /// it.
        /// </summary>
        private const string Uc = "CustSearch1$";
        private readonly SiteFixture site;

        public CustomerSearchTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Posts back to the page last loaded, so the caller must get Page first. The phone
        /// defaults to "", which searches by name alone.
        /// </summary>
        internal static void Search(WebFormsClient client, string name, string phone = "")
        {
            client.Post(new Dictionary<string, string> { { Uc + "txtCustName", name }, { Uc + "txtPhoneNo", phone }, { Uc + "btSearch", "" } });
        }

        /// <summary>The check box of the listed customer with this name.</summary>
        private static string Box(string html, string name)
        {
            // Returns the name of the checkbox whose row contains ">" + name + "<". The tempered
            // token keeps the box and the name in the same row. Returns "" when no row matches.
            // The name goes into the pattern unescaped; the names used here are Chinese characters
            // and hex digits.
            return Regex.Match(html, "name=\"(CustSearch1\\$gvCustList\\$ctl\\d+\\$chkSelect)\"(?:(?!</tr>).)*>" + name + "<", RegexOptions.Singleline).Groups[1].Value;
        }

        [Fact]
        public void CustomersAreSearchedTakenSeveralAtOnceAndDeleted()
        {
            string name = "查" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // The phones differ in their last digits, so a phone search can separate the two
                // customers.
                string first = CreateCustomerTests.NewCustomer(client, name + "甲", "0755-81");
                string second = CreateCustomerTests.NewCustomer(client, name + "乙", "0755-82");

                client.Get(Page);
                Search(client, name);
                Assert.Contains(">" + name + "甲</a>", client.Html);
                // Assert.Matches uses default options, so . excludes newlines and the link and the
                // 0755-82 cell must be on one line of the HTML.
                Assert.Matches(">" + name + "乙</a>.*?<td>0755-82</td>", client.Html);
                // A name opens the customer's details (CustomerInfoNew), which go on by his type.
                Assert.Contains("CustomerInfoNew.aspx&amp;CustKey=" + first + "&amp;CustType=1&amp;Status=browse", client.Html);
                // Location is the final URL after redirects; a type-1 customer in browse mode ends
                // on PersonalInfoNew.
                client.Get("CustomerResource/CustomerManage/CustomerInfoNew.aspx?CustKey=" + first + "&CustType=1&Status=browse");
                Assert.EndsWith("/PersonalInfoNew.aspx", client.Location.AbsolutePath);
                // Without CustType the request still lands on PersonalInfoNew, and the query
                // string is passed on unchanged.
                client.Get("CustomerResource/CustomerManage/CustomerInfoNew.aspx?CustKey=" + first + "&Status=edit");
                Assert.Equal("?CustKey=" + first + "&Status=edit", client.Location.Query);
                Assert.EndsWith("/PersonalInfoNew.aspx", client.Location.AbsolutePath);
                client.Get(Page);
                Search(client, name, "0755-82");
                Assert.Contains(">" + name + "乙</a>", client.Html);
                Assert.DoesNotContain(name + "甲", client.Html);

                // "more": the ticked customers go to the calling page (Test.aspx reads them back).
                client.Get(Page + "?SearchType=search&more=more");
                // This search runs on the "more" page just loaded, so its list is the one whose
                // boxes are ticked.
                Search(client, name);
                // Both boxes are ticked in one post; btnOK answers with a script that closes the
                // window.
                client.Post(new Dictionary<string, string> { { Box(client.Html, name + "甲"), "on" }, { Box(client.Html, name + "乙"), "on" }, { Uc + "btnOK", "" } });
                Assert.Contains("window.close();", client.Html);
                client.Get("CustomerResource/CustomerManage/Test.aspx");
                client.Post(new Dictionary<string, string> { { "Button3", "Button" } });
                // The order of the keys is not fixed, so the alternation accepts both orders.
                Assert.Matches("<span id=\"Label1\">(" + second + "," + first + "|" + first + "," + second + ")</span>", client.Html);
                // Only Label2's text up to its first '<' is searched for 乙's name.
                Assert.Contains(name + "乙", Regex.Match(client.Html, "<span id=\"Label2\">[^<]*").Value);

                client.Get(Page);
                Search(client, name);
                // Only 乙 is ticked, and the re-listed results must still show 甲.
                client.Post(new Dictionary<string, string> { { Box(client.Html, name + "乙"), "on" }, { Uc + "btnDelete", "" } });
                Assert.Contains(">" + name + "甲</a>", client.Html);
                Assert.DoesNotContain(name + "乙", client.Html);
            }
        }

        [Fact]
        public void DeletingWithNoCustomerTickedWarns()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(Page);
                // No checkbox is posted, so the delete must answer with the warning alert.
                client.Post(new Dictionary<string, string> { { Uc + "btnDelete", "" } });
                Assert.Contains("alert('删除警告')", client.Html);
            }
        }
    }
}
