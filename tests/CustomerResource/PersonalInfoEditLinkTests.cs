/*
 * Opens a customer's PersonalInfoNew page in browse mode and checks that no Save button is
 * rendered. It then takes the edit button's location.href target, follows it, and checks that the
 * final page is PersonalInfoNew again, now with a Save button and the customer's name.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// The 编辑 button of a personal customer browsed on PersonalInfoNew leads, through CustomerInfoNew, to his
    /// details ready to edit, over HTTP.
    /// </summary>
    [Collection("site")]
    public class PersonalInfoEditLinkTests
    {
        /// <summary>
        /// Naming prefix of the personal-info control inside the master page.
        /// </summary>
        private const string Uc = "ctl00$ContentPlaceHolder1$CustPersonalInfo1$";
        private readonly SiteFixture site;

        public PersonalInfoEditLinkTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void EditButton_OpensTheCustomerForEditing()
        {
            string name = "编" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The customer is made directly, before logging in, so the pages only read him.
            string key = CustomerDetailsTests.NewCustomer(name);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("CustomerResource/CustomerManage/PersonalInfoNew.aspx?CustKey=" + key + "&Status=BROWSE");
                Assert.DoesNotContain("name=\"" + Uc + "btnSave\"", client.Html);
                string button = Regex.Match(client.Html, "<input[^>]*name=\"" + Regex.Escape(Uc + "btnEdit") + "\"[^>]*>").Value;
                // The onclick attribute is HTML-encoded, so it is decoded before the relative link
                // is captured.
                string link = Regex.Match(WebUtility.HtmlDecode(button), "location.href ='([^']*)'").Groups[1].Value;
                // The link is resolved against the current page URL, and the leading slash is
                // stripped because Get takes site-relative paths.
                client.Get(new Uri(client.Location, link).PathAndQuery.TrimStart('/'));
                Assert.Equal(HttpStatusCode.OK, client.Status);
                // Location is the URL after any redirect through CustomerInfoNew.
                Assert.EndsWith("/CustomerResource/CustomerManage/PersonalInfoNew.aspx", client.Location.AbsolutePath);
                Assert.Contains("name=\"" + Uc + "btnSave\"", client.Html);
                Assert.Contains(name, client.Html);
            }
        }
    }
}
