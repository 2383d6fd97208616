/*
 * Checks over HTTP that unticking the header box on the group mail page clears the choice. The
 * test makes one accepting contact, searches with a saved group-send query, and ticks the header
 * box together with the contact's box. It then posts the header box's postback again without the
 * header field, which is how an unticked box is sent, while the contact's box is still posted as
 * ticked. The response must clear the kept addresses and call the page's script that unticks the
 * rows; a later send must store no mail.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;
using static Lorrolio.CRMS.Tests.CustomerService.MailReceiverTests;

namespace Lorrolio.CRMS.Tests.CustomerService
{
    /// <summary>
    /// GroupMailSend: un-ticking 全选 empties the recipients and the page's CheckAllNoWithcheckBoxName un-ticks the
    /// contacts' boxes the postback brought back ticked; a send then mails nobody, over HTTP.
    /// </summary>
    [Collection("site")]
    public class GroupMailUncheckAllTests
    {
        private const string Page = "CustomerService/GroupMailSend.aspx";
        private const string CheckAll = "gvCustList$ctl01$chkHeader_all";
        private readonly SiteFixture site;

        public GroupMailUncheckAllTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void UncheckAll_EmptiesTheRecipientsAndUnticksTheRows()
        {
            string cust = "全选客户" + Guid.NewGuid().ToString("N").Substring(0, 6);
            string subject = "全选" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                NewContact(CreateCustomerTests.NewCustomer(client, cust, "0755-0"), "赵全选", "zhao@example.com", null, "1,1", "1,1");
                string query = SaveQuery(client, cust);
                Search(client, Page, query);
                // The page must define the script function that the uncheck response calls later.
                Assert.Contains("function CheckAllNoWithcheckBoxName(gridId, boxName)", client.Html);
                // Finds the checkbox name in the contact's row of gvCustList so that it can be
                // posted as ticked.
                string box = Name(CheckBox(Row(client.Html, "gvCustList", "赵全选")));
                client.Post(new Dictionary<string, string> { { "drpAllSearch", query }, { "__EVENTTARGET", CheckAll }, { CheckAll, "on" }, { box, "on" } });
                Assert.Contains("zhao@example.com", Regex.Match(client.Html, "name=\"txt_Keeping_email\"[^>]*value=\"([^\"]*)\"").Groups[1].Value);

                // The header field is left out while the header is still the event target, which
                // the server reads as unticking; the row box is still sent as ticked, as a browser
                // would send it.
                client.Post(new Dictionary<string, string> { { "drpAllSearch", query }, { "__EVENTTARGET", CheckAll }, { box, "on" } });
                Assert.Contains("<script>CheckAllNoWithcheckBoxName('gvCustList','chkSelect')</script>", client.Html);
                // With the header unticked, the kept address list is empty even though the row box
                // was posted.
                Assert.Equal("", Regex.Match(client.Html, "name=\"txt_Keeping_email\"[^>]*value=\"([^\"]*)\"").Groups[1].Value);
                client.Post(new Dictionary<string, string> { { "drpAllSearch", query }, { "txtTitle", subject }, { "txtSMSContent", "你好" }, { "btn_SendEmail_sub", "x" } });
                // The random subject limits the count to this run: nothing was mailed.
                Assert.Equal(0, Convert.ToInt32(SqlHelper.GetInstance().ExecuteScalar("SELECT COUNT(*) FROM Email WHERE Email_Subject = N'" + subject + "'")));
            }
        }
    }
}
