using System;
using System.Data.SqlClient;
using System.Net;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// 070: a contact's page (ContactsInfo) opens SendMail and SendSMS (toPerson=cust) from its 发邮件/发短信 buttons, and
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
            return WebUtility.HtmlDecode(Regex.Match(Regex.Match(html, "<input[^>]*id=\"" + id + "\"[^>]*>").Value, "onclick=\"([^\"]*)\"").Groups[1].Value);
        }

        /// <summary>The value of the opener's field that the dialog's script copies into its field.</summary>
        private static string Copied(string dialog, string contactPage, string field)
        {
            string from = Regex.Match(dialog, "\\['" + field + "', '([^']*)'\\]").Groups[1].Value;
            Assert.Contains("id=\"" + field + "\"", dialog);
            return WebUtility.HtmlDecode(Regex.Match(Regex.Match(contactPage, "<input[^>]*id=\"" + from + "\"[^>]*>").Value, "value=\"([^\"]*)\"").Groups[1].Value);
        }

        [Fact]
        public void MailAndSmsButtons_OpenTheirPagesForTheContact()
        {
            string name = "信" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string cust = CustomerContactTests.NewCustomer(name);
            string contact = "9" + new Random().Next(1000, 9999);
            db.ExecuteNonqueryWithParam("DELETE FROM CUST_CONTACTMAN WHERE CCM_KEY = @k", new SqlParameter("@k", contact));
            db.ExecuteNonqueryWithParam("INSERT INTO CUST_CONTACTMAN (CCM_KEY, CCM_CUST_KEY, CCM_NAME, CCM_TEL, CCM_EMAIL, CCM_MOBILE_PHONE, CCM_CHIEFLY_FG, CCM_DEL_FG) VALUES (@k, @c, @n, N'0755-9', @e, N'13900000083', 1, 0)",
                new SqlParameter("@k", contact), new SqlParameter("@c", cust), new SqlParameter("@n", name + "王"), new SqlParameter("@e", name.Substring(1) + "@example.com"));
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string page = client.Get("CustomerResource/ContactsInfo.aspx?op=view&custkey=" + cust + "&key=" + contact);
                Assert.Contains("linkPath=CustomerResource/SendMail.aspx'", OnClick(page, "btnEmail"));
                Assert.Contains("linkPath=CustomerResource/SendSMS.aspx&toPerson=cust'", OnClick(page, "btnSMS"));
                Assert.Contains("linkPath=CustomerResource/SendSMS.aspx&toPerson=cust'", OnClick(page, "btnSMSone"));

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
