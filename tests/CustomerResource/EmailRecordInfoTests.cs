/*
 * Seeds an Email row, three EmailRelation rows and one attachment whose URL names no file, then
 * opens the mail view in browse mode (op=0) and in edit mode (op=2). Browse mode must show the
 * subject, the recipients, the sender, the body, two recipients linked to the customer and the
 * missing-file notice. Edit mode must clear the customer of one recipient and leave the other
 * linked.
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
    /// The e-mail view of the customer card (CustomerResource/EmailRecordInfo, opened from RelationCustEmail): the mail,
    /// its recipients and its attachment, which being gone sends the notice file; in edit mode a recipient's customer is
    /// cleared, over HTTP. The mail is entered directly, as the Outlook link stores it.
    /// </summary>
    [Collection("site")]
    public class EmailRecordInfoTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public EmailRecordInfoTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Finds the whole input tag with this exact (escaped) name, so the order of attributes
        /// inside it does not matter, then returns its HTML-decoded value. Returns "" if the tag or
        /// the value is absent.
        /// </summary>
        private static string Value(string html, string name)
        {
            Match m = Regex.Match(html, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>");
            return WebUtility.HtmlDecode(Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value);
        }

        [Fact]
        public void MailView_ShowsTheMailAndClearsARecipientsCustomer()
        {
            string name = "阅" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = CustomerCardTests.NewCustomer(client, name, "甲", "88000009");
                // The insert and SCOPE_IDENTITY run in one batch, so the scalar is the new mail's
                // key. The N prefix keeps the Chinese subject as Unicode.
                string mail = db.ExecuteScalar("INSERT INTO Email (Email_Subject, Email_Body, Email_BodyFormat, Email_EmpNo, Email_Create_DT, Email_from, Email_Status) VALUES (N'"
                    + name + "报价', N'<b>价格</b>', 1, '1', GETDATE(), 'me@example.com', 1); SELECT CAST(SCOPE_IDENTITY() AS int)").ToString();
                // Two type-1 rows linked to the customer and one type-4 row with a NULL customer,
                // so exactly two rows can show the customer.
                db.ExecuteNonqueryWithParam("INSERT INTO EmailRelation (ER_Email_Key, ER_EmailType, ER_EmailAddress, ER_Cust_Key) VALUES (" + mail + ", 1, 'to@example.com', N'" + cust + "'), ("
                    + mail + ", 1, 'two@example.com', N'" + cust + "'), (" + mail + ", 4, 'me@example.com', NULL)");
                // The attachment is tied to the mail by AT_RELATION_KEY. Its URL includes the
                // unique name, so it points to no existing file.
                string at = db.ExecuteScalar("INSERT INTO ATTACHMENT (AT_FILE_NAME, AT_FILE_URL, AT_RELATION_KEY, AT_TYPE) VALUES (N'报价.txt', N'/gone" + name + ".txt', N'" + mail
                    + "', 11); SELECT CAST(SCOPE_IDENTITY() AS int)").ToString();

                client.Get("CustomerResource/RelationCustEmail.aspx?custkey=" + cust);
                // The link sits inside an HTML attribute, so & and the closing quote appear
                // encoded.
                Assert.Contains("linkPath=CustomerResource/EmailRecordInfo.aspx&amp;op=0&amp;emailKey=" + mail + "&#39;", client.Html);   // the subject opens the view
                client.Get("CustomerResource/EmailRecordInfo.aspx?op=0&emailKey=" + mail);
                Assert.Equal(HttpStatusCode.OK, client.Status);
                Assert.Equal(name + "报价", Value(client.Html, "txtSubject"));
                // The expected value is the two type-1 addresses joined by ';' with no spaces.
                Assert.Equal("to@example.com;two@example.com", Value(client.Html, "txtRecipient"));
                Assert.Equal("me@example.com", Value(client.Html, "txtSender"));
                Assert.Equal("<b>价格</b>", WebUtility.HtmlDecode(Regex.Match(client.Html, "name=\"hfEmailBody\" value=\"([^\"]*)\"").Groups[1].Value));
                // Counts spans holding the customer's name inside gvRel: one for each linked
                // recipient, none for the NULL row.
                Assert.Equal(2, Regex.Matches(Regex.Match(client.Html, "<table[^>]*id=\"gvRel\".*?</table>", RegexOptions.Singleline).Value, ">" + name + "</span>").Count);   // the recipients' customer
                Assert.Contains("EmailAttachmentDownload.aspx?atId=" + at + "&", client.Html);
                // Downloading an attachment whose file is missing returns the notice as the body,
                // trimmed of surrounding whitespace.
                Assert.Equal("文件不存在。", client.Get("CustomerResource/EmailAttachmentDownload.aspx?atId=" + at).Trim());

                client.Get("CustomerResource/EmailRecordInfo.aspx?op=2&emailKey=" + mail);
                string grid = Regex.Match(client.Html, "<table[^>]*id=\"gvRel\".*?</table>", RegexOptions.Singleline).Value;
                string row = Regex.Match(grid, "<tr>(?:(?!</tr>).)*two@example.com.*?</tr>", RegexOptions.Singleline).Value;
                Assert.Contains("window.confirm(&#39;确定要清空该收件人关联的客户与联系人吗？&#39;)", row);
                // The delete link is a __doPostBack link. Its control name is taken from the
                // encoded script and posted as __EVENTTARGET. The client runs no script, so the
                // confirm dialog never appears.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", Regex.Match(row, "__doPostBack\\(&#39;([^&]*lbtdelete)&#39;").Groups[1].Value } });
                Assert.Equal(HttpStatusCode.OK, client.Status);
                Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM EmailRelation WHERE ER_Email_Key = " + mail + " AND ER_Cust_Key IS NOT NULL")));
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM EmailRelation WHERE ER_Email_Key = " + mail + " AND ER_EmailAddress = 'two@example.com' AND ER_Cust_Key IS NOT NULL")));
            }
        }
    }
}
