/*
 * Enters two communications for a fresh customer through the new-communication dialog, then checks
 * them on the customer's service page in edit mode. That page runs inside a master page, so its
 * ids carry the ctl00 prefixes. Row finds a communication's row by its content, and the CCMM_KEY
 * read from CUST_COMMUNICATION is matched against the row's links and the delete message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// The communications on a customer's service page (CustomerManage/ServiceInfo), entered in the new-communication
    /// dialog: listed with the links that open and edit them, and one deleted, over HTTP.
    /// </summary>
    [Collection("site")]
    public class ServiceCommunicationsTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        /// <summary>
        /// Name prefix the master page gives the service page's controls in posted field names.
        /// </summary>
        private const string Uc = "ctl00$ContentPlaceHolder1$";
        private readonly SiteFixture site;

        public ServiceCommunicationsTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Row(string html, string text)
        {
            string grid = Regex.Match(html, "<table[^>]*id=\"ctl00_ContentPlaceHolder1_gvGT\".*?</table>", RegexOptions.Singleline).Value;
            // The first row of the gvGT grid that contains the text, or null when none does.
            return Regex.Matches(grid, "<tr.*?</tr>", RegexOptions.Singleline).Cast<Match>().Select(m => m.Value).FirstOrDefault(r => r.Contains(text));
        }

        [Fact]
        public void Communications_AreOpenedAndOneDeleted()
        {
            string name = "沟" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string key = CustomerDetailsTests.NewCustomer(name);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                foreach (string content in new[] { name + "回访", name + "报价" })
                {
                    client.Get("CustomerServiceCenter/Communication/NewCommunication.aspx?Action=ADD&CustKey=" + key);
                    client.Post(new Dictionary<string, string> { { "ddlOfferMeth", "1" }, { "txtContent", content }, { "txtResult", "好" }, { "btnSave", "保存" } });
                }
                string page = "CustomerResource/CustomerManage/ServiceInfo.aspx?CustKey=" + key + "&Status=EDIT";
                client.Get(page);
                string row = Row(client.Html, name + "报价");
                string commKey = Convert.ToString(db.ExecuteScalar("SELECT CCMM_KEY FROM CUST_COMMUNICATION WHERE CCMM_CONTENT = N'" + name + "报价'"));
                // The links are checked as they appear in the raw page, so & appears encoded as
                // &amp;.
                Assert.Contains("CommunicationDetail.aspx&amp;sKey=" + commKey + "&amp;IsView=1", row);       // the number opens it
                Assert.Contains("CommunicationDetail.aspx&amp;sKey=" + commKey + "&amp;Enabled=True", row);   // the icon edits it
                Assert.NotNull(Row(client.Html, name + "回访"));

                string box = Regex.Match(row, "name=\"([^\"]*chkSelect)\"").Groups[1].Value;
                // Ticks the row's checkbox and posts the delete button under its prefixed name.
                client.Post(new Dictionary<string, string> { { box, "on" }, { Uc + "btnDeleteGT", "删除" } });
                // The page is decoded first, and the delete message names the communication's key.
                Assert.Contains("客户沟通(" + commKey + ")删除成功!", WebUtility.HtmlDecode(client.Html));
                Assert.Null(Row(client.Html, name + "报价"));
                // Only the ticked communication is gone, and the other stays listed.
                Assert.NotNull(Row(client.Html, name + "回访"));
            }
        }
    }
}
