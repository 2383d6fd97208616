/*
 * Checks that a contact's view page wires its mail and SMS buttons to the SendMail and SendSMS
 * dialogs, and that each dialog's script names an input on that contact page to copy into its own
 * field. The test first creates a customer and a contact through the multipart contact form over a
 * plain HttpClient. It reads the contact's key back from the database by its unique name, then
 * fetches the pages with a WebFormsClient. OnClick and Copied pull values out of raw HTML with
 * regular expressions, so they depend on the exact markup.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// A contact's page (ContactsInfo) opens SendMail and SendSMS (toPerson=cust) from its 发邮件/发短信 buttons, and
    /// the two pages take the contact's name, address or mobile and key from the fields of that page, over HTTP.
    /// </summary>
    [Collection("site")]
    public class ContactMailSmsButtonsTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public ContactMailSmsButtonsTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string OnClick(string html, string id)
        {
            // Finds the first input with the given id, then its onclick attribute, and
            // HTML-decodes it so entity-encoded quotes compare as plain characters; a missing
            // input or attribute yields an empty string.
            return WebUtility.HtmlDecode(Regex.Match(Regex.Match(html, "<input[^>]*id=\"" + id + "\"[^>]*>").Value, "onclick=\"([^\"]*)\"").Groups[1].Value);
        }

        /// <summary>The value of the opener's field that the dialog's script copies into its field.</summary>
        private static string Copied(string dialog, string contactPage, string field)
        {
            // The dialog's script holds pairs such as ['hfd_email', 'openerId']; the second
            // element is the id of the contact page's input whose decoded value is returned.
            string from = Regex.Match(dialog, "\\['" + field + "', '([^']*)'\\]").Groups[1].Value;
            // Requires the dialog to carry the target field itself, so a script pair left behind
            // after the field is removed still fails.
            Assert.Contains("id=\"" + field + "\"", dialog);
            return WebUtility.HtmlDecode(Regex.Match(Regex.Match(contactPage, "<input[^>]*id=\"" + from + "\"[^>]*>").Value, "value=\"([^\"]*)\"").Groups[1].Value);
        }

        [Fact]
        public void MailAndSmsButtons_OpenTheirPagesForTheContact()
        {
            // The Guid fragment keeps the name unique across runs, so the SELECT by name finds
            // exactly this contact.
            string name = "信" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string cust = CustomerContactTests.NewCustomer(name);
            using (System.Net.Http.HttpClient http = SystemSetting.ProductInfoTests.LoggedIn(site.BaseUrl))   // the contact entered on the contact form
                ContactsInfoTests.Save(http, "CustomerResource/ContactsInfo.aspx?op=new&custkey=" + cust, new Dictionary<string, string> { { "txtName", name + "王" },
                    { "txtContactTel", "0755-9" }, { "txtEmail", name.Substring(1) + "@example.com" }, { "txtMobile", "13900000083" } }, "", new byte[0]);
            string contact = Convert.ToString(db.ExecuteScalar("SELECT CCM_KEY FROM CUST_CONTACTMAN WHERE CCM_NAME = N'" + name + "王'"));
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string page = client.Get("CustomerResource/ContactsInfo.aspx?op=view&custkey=" + cust + "&key=" + contact);
                // The trailing quote pins the end of linkPath, so SendMail must be opened with
                // nothing appended.
                Assert.Contains("linkPath=CustomerResource/SendMail.aspx'", OnClick(page, "btnEmail"));
                Assert.Contains("linkPath=CustomerResource/SendSMS.aspx&toPerson=cust'", OnClick(page, "btnSMS"));
                Assert.Contains("linkPath=CustomerResource/SendSMS.aspx&toPerson=cust'", OnClick(page, "btnSMSone"));

                // The dialogs get no contact key in their URL, so every value they show must come
                // through the copied page fields.
                string mail = client.Get("CustomerResource/SendMail.aspx");
                Assert.Equal(name + "王", Copied(mail, page, "txtMailPerson"));
                Assert.Equal(name.Substring(1) + "@example.com", Copied(mail, page, "hfd_email"));
                Assert.Equal(contact, Copied(mail, page, "hfCCMKey"));
                string sms = client.Get("CustomerResource/SendSMS.aspx?toPerson=cust");
                Assert.Equal("13900000083", Copied(sms, page, "hfd_mobile"));
                Assert.Equal(contact, Copied(sms, page, "hfCCMKey"));
            }
        }
    }
}
