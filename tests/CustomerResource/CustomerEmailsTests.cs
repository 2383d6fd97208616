/*
 * Checks a customer's mail screens over HTTP. Two mails are sent to the customer's contact through
 * SendMail and listed on the customer card and on the full list, where one is deleted. An
 * attachment row pointing at a file written under web/UploadFiles is then downloaded. NewMail
 * sends through SendMailToContactTests.Send and looks up the stored mail by its subject, which the
 * GUID-based name keeps unique. The test starts the mail servers and points sending at port 2525
 * before any mail goes out, and removes the file in finally even when an assertion fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// The mails of a customer on his card (RelationCustEmail) and all of them (MoreCustEmailList, one taken off the
    /// customer), with a mail's attachment downloaded (EmailAttachmentDownload), over HTTP.
    /// </summary>
    [Collection("site")]
    public class CustomerEmailsTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public CustomerEmailsTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A mail to the customer's contact sent on SendMail (which keeps it in the mail list); returns its key.</summary>
        private static string NewMail(WebFormsClient client, string contact, string subject)
        {
            Assert.Equal("邮件已发送！", SendMailToContactTests.Send(client, "to@example.com", contact, subject));
            // The subject carries the test's unique name, so the lookup finds only this mail.
            return Convert.ToString(db.ExecuteScalar("SELECT Email_Key FROM Email WHERE Email_Subject = N'" + subject + "'"));
        }

        [Fact]
        public void Mails_AreListedTakenOffAndTheirAttachmentDownloaded()
        {
            SendMail.SendMailHost.RunServers();
            SendMail.SendMailHost.UseMailServer(2525);
            string name = "邮" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string folder = Path.Combine(SiteFixture.Root, "web", "UploadFiles");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, name + ".txt"), "MAIL-ATTACHMENT");
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    string key = CustomerCardTests.NewCustomer(client, name, "甲", "88000001");
                    // A customer created by CustomerCardTests.NewCustomer comes with a contact,
                    // whose key this scalar reads.
                    string contact = Convert.ToString(db.ExecuteScalar("SELECT CCM_KEY FROM CUST_CONTACTMAN WHERE CCM_CUST_KEY = '" + key + "'"));
                    string first = NewMail(client, contact, name + "报价");
                    NewMail(client, contact, name + "合同");

                    client.Get("CustomerResource/RelationCustEmail.aspx?custkey=" + key);
                    string grid = Regex.Match(client.Html, "<table[^>]*id=\"gvRelation\".*?</table>", RegexOptions.Singleline).Value;
                    Assert.Contains(name + "报价", grid);
                    Assert.Contains("to@example.com", grid);

                    client.Get("CustomerResource/MoreCustEmailList.aspx?custkey=" + key);
                    grid = Regex.Match(client.Html, "<table[^>]*id=\"gvCommunicat\".*?</table>", RegexOptions.Singleline).Value;
                    string row = Regex.Match(grid, "<tr>(?:(?!</tr>).)*" + name + "报价.*?</tr>", RegexOptions.Singleline).Value;
                    // The tempered group keeps the row to one <tr>; checking its box and posting
                    // btnDelete takes that mail off the list.
                    client.Post(new Dictionary<string, string> { { Regex.Match(row, "name=\"([^\"]*chkSelect)\"").Groups[1].Value, "on" }, { "btnDelete", "删除" } });
                    grid = Regex.Match(client.Html, "<table[^>]*id=\"gvCommunicat\".*?</table>", RegexOptions.Singleline).Value;
                    Assert.DoesNotContain(name + "报价", grid);
                    Assert.Contains(name + "合同", grid);

                    // a mail's attachment as the Outlook link stores it (SendMail sends none)
                    string at = db.ExecuteScalar("INSERT INTO ATTACHMENT (AT_FILE_NAME, AT_FILE_URL, AT_RELATION_KEY, AT_TYPE) VALUES (N'报价.txt', N'/" + name + ".txt', N'" + first
                        + "', 11); SELECT CAST(SCOPE_IDENTITY() AS int)").ToString();
                    // The attachment's url names the file written above and its relation key is
                    // the first mail; SCOPE_IDENTITY returns the new attachment id, and the
                    // download body must be the file's exact text.
                    Assert.Equal("MAIL-ATTACHMENT", client.Get("CustomerResource/EmailAttachmentDownload.aspx?atId=" + at));
                }
            }
            finally
            {
                // Runs even when an assertion fails, so the upload folder is not left holding this
                // test's file.
                File.Delete(Path.Combine(folder, name + ".txt"));
            }
        }
    }
}
