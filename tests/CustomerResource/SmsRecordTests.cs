/*
 * Sends SMS messages to a customer's contacts through SendSMS and follows the stored records
 * across the card panel, the list with its phone search, the record form and the customer's full
 * list. The main test first sets up SendMailHost's servers and SMS account. It then builds a
 * customer with two contacts and sends two messages for the first contact. Afterwards it moves one
 * record to the second contact and deletes the other. Grid, Row and Value pull the SMS grid, one
 * of its rows and an input's value out of returned HTML with regular expressions, and the row
 * lookups key on unique message texts.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.SalesBehavior;
using Lorrolio.CRMS.Tests.SendMail;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// The SMS to a customer's contact (SendSMS through the SMS gateway stand-in) and its records: the customer card's
    /// SMS panel (SMSRecordGrid), the SMS list (SMSRecordList), the record form (SMSRecordInfo) that links it to another
    /// contact picked in SelectCCM, and the customer's full list (SMSRecordMore) that deletes one, over HTTP.
    /// </summary>
    [Collection("site")]
    public class SmsRecordTests
    {
        /// <summary>
        /// One static helper shared by every test here, used for the direct SQL checks and for the
        /// SMS_SETTING delete.
        /// </summary>
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        /// <summary>
        /// Fixture of the "site" collection; its BaseUrl is where each logged-in client starts.
        /// </summary>
        private readonly SiteFixture site;

        public SmsRecordTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>SendSMS as a contact's page opens it (it fills the number and the contact); the message shown.</summary>
        internal static string Send(WebFormsClient client, string mobile, string contact, string text)
        {
            // The query only says the message goes to a customer; the number and the contact key
            // are posted in the hidden fields hfd_mobile and hfCCMKey, as a contact's page would
            // set them.
            client.Get("CustomerResource/SendSMS.aspx?toPerson=cust");
            client.Post(new Dictionary<string, string> { { "hfd_mobile", mobile }, { "hfCCMKey", contact }, { "txtSMSContent", text }, { "btnSend", "发送" } });
            // Gives the text inside the Label1 element up to the next tag, or an empty string when
            // there is no such label. Callers compare it with an exact message such as 发送成功！ or a
            // gateway code.
            return Regex.Match(client.Html, "id=\"Label1\"[^>]*>([^<]*)").Groups[1].Value;
        }

        private static string Grid(string html)
        {
            // Singleline lets .*? cross line breaks, and the lazy match ends at the first </table>
            // after the grid's opening tag.
            return Regex.Match(html, "<table[^>]*id=\"gvSMSList\".*?</table>", RegexOptions.Singleline).Value;
        }

        private static string Row(string html, string text)
        {
            // The (?!</tr>) guard keeps the match inside one row: it starts at a <tr> with no
            // </tr> before the text, so the row returned is the one holding the text. Only rows
            // written as a bare <tr> are found, and the result is empty when no row holds the
            // text.
            return Regex.Match(Grid(html), "<tr>(?:(?!</tr>).)*" + Regex.Escape(text) + ".*?</tr>", RegexOptions.Singleline).Value;
        }

        private static string Value(string html, string name)
        {
            // Finds the input by its name attribute and then reads its value as written, without
            // HTML-decoding it.
            return Regex.Match(Regex.Match(html, "<input[^>]*name=\"" + name + "\"[^>]*>").Value, "value=\"([^\"]*)\"").Groups[1].Value;
        }

        [Fact]
        public void SmsToAContact_SentListedLinkedToAnotherContactAndDeleted()
        {
            // The servers and the account must be set up before any send. Without an account,
            // SendSMS answers with its own message, as the second test checks.
            SendMailHost.RunServers();
            SendMailHost.UseSmsAccount();
            // The eight-character tag makes the contact names and message texts unique, so the row
            // lookups and SQL checks below hit only this run's records.
            string name = "信" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string mobile = SendMailHost.NewMobile();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = CustomerContactTests.NewCustomer(name);
                // Both contacts belong to one customer; the keys li and wang are what the hidden
                // contact field and the SMS_CCM_KEY check use.
                string li = CustomerContactTests.SaveNew(client, cust, new Dictionary<string, string> { { "txtName", name + "李" }, { "rblSex", "1" } });
                string wang = CustomerContactTests.SaveNew(client, cust, new Dictionary<string, string> { { "txtName", name + "王" }, { "rblSex", "1" } });
                // Both messages are sent for the first contact, one to a fixed number and one to
                // the fresh mobile, so the phone search below can tell them apart.
                Assert.Equal("发送成功！", Send(client, "13800000001", li, name + "一"));
                Assert.Equal("发送成功！", Send(client, mobile, li, name + "二"));

                client.Get("CustomerResource/SMSRecordGrid.aspx?custkey=" + cust);
                Assert.Contains(name + "李", Row(client.Html, name + "一"));
                Assert.Contains(mobile, Row(client.Html, name + "二"));

                client.Get("CustomerResource/SMSRecordList.aspx");
                // The phone search keeps only the message sent to the fresh mobile.
                client.Post(new Dictionary<string, string> { { "txtPhone", mobile }, { "btSearch", "查询" } });
                Assert.Contains(name + "二", Grid(client.Html));
                Assert.DoesNotContain(name + "一", Grid(client.Html));

                // the record of the second SMS, opened for editing, is given to the other contact picked in SelectCCM
                string id = Convert.ToString(db.ExecuteScalar("SELECT SMS_ID FROM SMS_RECORD WHERE SMS_CONTENT = N'" + name + "二'"));
                // op=2 opens the existing record for editing. Its page and address are kept
                // because the picker visit below replaces the client's current page.
                client.Get("CustomerResource/SMSRecordInfo.aspx?op=2&smsKey=" + id);
                string form = client.Html;
                Uri page = client.Location;
                Assert.Equal(name + "李", Value(form, "txtCCMName"));
                string query = CostTests.Query(client, 10020, name);
                client.Get("CustomerResource/SelectCCM.aspx");
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                // This is the postback target of the link whose text is the second contact's name;
                // the page writes the __doPostBack quotes as &#39;.
                string pick = Regex.Match(client.Html, "__doPostBack\\(&#39;(gvLink\\$ctl\\d+\\$lbtnName)&#39;,&#39;&#39;\\)\">" + name + "王<").Groups[1].Value;
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", pick } });
                Assert.Contains("CloseWindow()", client.Html);
                // Puts the saved record form back through reflection, so the next post is built
                // from the form again, as after the picker window closes.
                typeof(WebFormsClient).GetProperty("Html").SetValue(client, form);
                typeof(WebFormsClient).GetProperty("Location").SetValue(client, page);
                // Posting btnSearchCCM makes the form take up the contact picked in SelectCCM, and
                // its name box then holds the second contact.
                client.Post(new Dictionary<string, string> { { "btnSearchCCM", "..." } });
                Assert.Equal(name + "王", Value(client.Html, "txtCCMName"));
                client.Post(new Dictionary<string, string> { { "btnSave", "保存" } });
                Assert.Contains("保存成功！", client.Html);
                Assert.Equal(wang, Convert.ToString(db.ExecuteScalar("SELECT SMS_CCM_KEY FROM SMS_RECORD WHERE SMS_ID = " + id)));
                // the number becomes one of the new contact's phones
                Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM CUST_CONTACTMAN_PHONE WHERE CMPH_CUST_KEY = '" + wang + "' AND CMPH_PHONE_NO = '" + mobile + "'")));

                // The full list deletes the rows whose checkboxes are ticked. The box name is
                // taken from the row of the first message.
                client.Get("CustomerResource/SMSRecordMore.aspx?custkey=" + cust);
                string box = Regex.Match(Row(client.Html, name + "一"), "name=\"([^\"]*chkSelect)\"").Groups[1].Value;
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnDelete", "删除" } });
                Assert.DoesNotContain(name + "一", Grid(client.Html));
                // The remaining record shows the contact it was moved to, and the count confirms a
                // single record is left for the customer.
                Assert.Contains(name + "王", Row(client.Html, name + "二"));
                Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM SMS_RECORD WHERE SMS_CUST_KEY = '" + cust + "'")));
            }
        }

        [Fact]
        public void SendSms_WithoutAnSmsAccount_GivesTheCodesMessage()
        {
            // Removes every enabled SMS setting so SendSMS finds no account. The finally block
            // puts one back for the tests that send.
            db.ExecuteNonquery("DELETE FROM SMS_SETTING WHERE SMS_ENABLE = 1");
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    // The call passes no contact key. The page's own message comes back, and the
                    // count below checks that nothing was recorded.
                    Assert.Equal("短信帐号尚未设置！", Send(client, "13800000009", "", "无帐号"));
                }
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM SMS_RECORD WHERE SMS_CONTENT = N'无帐号'")));
            }
            finally
            {
                // Restores an SMS account even when an assertion above fails.
                SendMailHost.UseSmsAccount();
            }
        }

        [Fact]
        public void SendSms_ToSeveralNumbers_OneRefused_GivesTheGatewaysCode()
        {
            SendMailHost.RunServers();
            SendMailHost.UseSmsAccount();
            // Send returns the label's text, which here is the gateway's code rather than a
            // success message.
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // the blank number between the commas is refused (-02), the last one is sent
                Assert.Equal("-02", Send(client, "13800000001, ," + SendMailHost.NewMobile(), "", "一个被拒"));
            }
        }
    }
}
