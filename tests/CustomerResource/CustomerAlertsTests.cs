/*
 * Tests customer alerts through CustAlertsList and the CustAlertInfo dialog under CustomerManage.
 * Alert builds the dialog's form from a type, an active flag and a text. The first test enters two
 * alerts and reads the list's order and labels. It takes one alert's CALKEY from its row, edits
 * and views it, then deletes the other by its checkbox. The second test checks the refusals for an
 * empty text and for a delete with nothing ticked.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// A customer's alerts, listed on CustAlertsList (CustomerHead's alert button) and entered,
    /// edited and viewed on the CustAlertInfo dialog it opens; deleted from the list.
    /// </summary>
    [Collection("site")]
    public class CustomerAlertsTests
    {
        private const string Dir = "CustomerResource/CustomerManage/";
        private readonly SiteFixture site;

        public CustomerAlertsTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// btnOK goes with an empty value. The posted key alone picks the button.
        /// </summary>
        private static Dictionary<string, string> Alert(string type, string ind, string text)
        {
            return new Dictionary<string, string> { { "ddlType", type }, { "rblAlertInd", ind }, { "txtExplain", text }, { "btnOK", "" } };
        }

        [Fact]
        public void AlertsAreEnteredEditedViewedAndDeleted()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CreateCustomerTests.NewCustomer(client, "警" + Guid.NewGuid().ToString("N").Substring(0, 6), "0755-31");
                client.Get(Dir + "CustAlertsList.aspx?CustKey=" + key);
                // The list links to the dialog, passing the customer key as CUSTKEY.
                Assert.Contains("CustAlertInfo.aspx&amp;CUSTKEY=" + key, client.Html);
                client.Get(Dir + "CustAlertInfo.aspx?CUSTKEY=" + key);
                client.Post(Alert("2", "1", "欠款未还"));
                // ShowConform() in the response marks a saved new alert.
                Assert.Contains("ShowConform()", client.Html);
                // The second alert is posted on the page returned after the first.
                client.Post(Alert("1", "0", "地址待核实"));

                client.Get(Dir + "CustAlertsList.aspx?CustKey=" + key);
                // The later alert is listed first. Type 1 shows as 一般 and type 2 as 紧急; flag 1
                // shows as 有效 and flag 0 as 无效.
                Assert.Matches("(?s)<td>一般</td><td>无效</td><td>地址待核实</td>.*<td>紧急</td><td>有效</td><td>欠款未还</td>", client.Html);
                // Takes the CALKEY whose link sits in the same row as 欠款未还. The lookahead keeps
                // the match from running past that row's </tr>.
                string first = Regex.Match(client.Html, "CALKEY=(\\d+)&#39;(?:(?!</tr>).)*>欠款未还<", RegexOptions.Singleline).Groups[1].Value;

                client.Get(Dir + "CustAlertInfo.aspx?Type=UPDATE&CALKEY=" + first);
                Assert.Contains("欠款未还</textarea>", client.Html);
                // The flag goes from 1 to 0 and the text changes, while the type stays 2.
                client.Post(Alert("2", "0", "欠款已还"));
                Assert.Contains("ShowSaveOk()", client.Html);
                client.Get(Dir + "CustAlertInfo.aspx?Type=VIEW&CALKEY=" + first);
                Assert.Contains("word-wrap: break-word'>欠款已还</div>", client.Html);
                // VIEW shows the text in a div and offers no OK button.
                Assert.DoesNotContain("name=\"btnOK\"", client.Html);

                client.Get(Dir + "CustAlertsList.aspx?CustKey=" + key);
                Assert.Contains("<td>紧急</td><td>无效</td><td>欠款已还</td>", client.Html);
                // The checkbox name is taken from the row holding 地址待核实, with the same within-row
                // lookahead.
                string box = Regex.Match(client.Html, "name=\"([^\"]*chkSingleSelect)\"(?:(?!</tr>).)*>地址待核实<", RegexOptions.Singleline).Groups[1].Value;
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnDel", "" } });
                Assert.Contains("alert('删除成功!')", client.Html);
                Assert.DoesNotContain("地址待核实", client.Html);
                Assert.Contains("欠款已还", client.Html);
            }
        }

        [Fact]
        public void AnAlertNeedsItsTextAndDeletingATickedAlert()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CreateCustomerTests.NewCustomer(client, "警" + Guid.NewGuid().ToString("N").Substring(0, 6), "0755-32");
                client.Get(Dir + "CustAlertInfo.aspx?CUSTKEY=" + key);
                // Empty text is refused with an alert before anything is saved.
                client.Post(Alert("1", "1", ""));
                Assert.Contains("alert('预警内容不能为空')", client.Html);
                client.Get(Dir + "CustAlertsList.aspx?CustKey=" + key);
                client.Post(new Dictionary<string, string> { { "btnDel", "" } });
                // A delete with no box ticked is refused with this alert text.
                Assert.Contains("alert('未选择任何产品!')", client.Html);
            }
        }
    }
}
