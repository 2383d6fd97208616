/*
 * Drives the customer and employee name lookups of AutoCompleteAsyn.aspx over HTTP with a
 * logged-in WebFormsClient. One test checks the lookup script, reads the customer's key back from
 * the host by name, posts a consultation carrying that key and reads the saved row from the
 * database. The other two add a condition that matches nothing to the lookups and expect the same
 * answers.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.Common
{
    /// <summary>
    /// The auto-complete boxes (AutoCompleteAsyn.SetAttribute): the page loads js/AutoComplete.js, whose showdata lists
    /// the host's matches and whose CheckData puts the key the host answers for the name into the hidden field; a
    /// consultation entered from the list (no customer in the URL) is then the customer's, over HTTP.
    /// </summary>
    [Collection("site")]
    public class AutoCompleteTests
    {
        private readonly SiteFixture site;

        public AutoCompleteTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void RequestInfo_CustomerBoxFillsTheKeyFromTheHost_AndTheConsultationIsTheCustomers()
        {
            // One character plus the first 8 hex digits of a fresh Guid gives a 9-character name
            // that no other run shares.
            string name = "联" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = CustomerCardTests.NewCustomer(client, name, "张" + name, "81000041");
                string script = client.Get("js/AutoComplete.js");
                Assert.Contains("function showdata(box, hidden, validator, P, type, filter, startIdx)", script);
                Assert.Contains("function CheckData(box, type, Do, hiddenId, validator, P)", script);
                // The names the boxes' scripts use are declared before PageBase's load script selects and blurs the first box.
                Assert.Contains("document.addEventListener(\"focusin\", autoDeclare, true);", script);
                // Only the first 5 characters are sent (the prefix and 4 hex digits), so the
                // customer must be found by a partial name, and its item pairs the key with the
                // full name.
                Assert.Contains("\"itemid\":\"" + cust + "\",\"text\":\"" + name + "\"", client.Get("AutoCompleteAsyn.aspx?type=GetCustName&words=" + Uri.EscapeDataString(name.Substring(0, 5)) + "&condition="));
                // Groups[1] is empty when the answer has no value:"…", so the next assertion fails
                // rather than the code throwing.
                string key = Regex.Match(client.Get("AutoCompleteAsyn.aspx?type=CheckCustData&words=" + Uri.EscapeDataString(name) + "&condition="), "value:\"([^\"]*)\"").Groups[1].Value;
                Assert.Equal(cust, key);

                // reqKey is empty, so no customer comes from the URL and the key can only arrive
                // in the posted hidden field.
                client.Get("CustomerService/RequestInfo.aspx?op=new&reqKey=");
                Assert.Contains("<script type=\"text/javascript\" src=\"../js/AutoComplete.js\">", client.Html);
                Assert.Contains("onkeyup=\"showdata(this,hdnCustKey,rdvCustName,", client.Html);
                Assert.Contains("onblur=\"CheckData(this,", client.Html);
                client.Post(new Dictionary<string, string> { { "txtCustName", name }, { "hdnCustKey", key }, { "txtSummar", name + "咨询" }, { "txtDesc", "说明" }, { "btnSave", "保存" } });
                Assert.Contains("保存成功！", client.Html);
                // The summary holds the unique name, so it picks out exactly this consultation's
                // row.
                Assert.Equal(cust, Convert.ToString(SqlHelper.GetInstance().ExecuteScalar("SELECT ADV_CUST_KEY FROM ADVISORIES WHERE ADV_PRO_SUMMAR = N'" + name + "咨询'")));
            }
        }

        [Fact]
        public void NameLists_TakeNoSqlFromTheRequestsCondition()
        {
            string name = "条" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = CustomerCardTests.NewCustomer(client, name, "张" + name, "81000042");
                // A condition that would narrow any query to nothing; each lookup below must still
                // answer as if it were absent.
                string condition = "&condition=" + Uri.EscapeDataString(" AND 1=0");
                Assert.Contains("\"itemid\":\"" + cust + "\"", client.Get("AutoCompleteAsyn.aspx?type=GetCustName&words=" + Uri.EscapeDataString(name) + condition));
                Assert.Contains("\"text\":\"admin\"", client.Get("AutoCompleteAsyn.aspx?type=GetEmpName&words=adm" + condition));
                // The doubled backslashes expect a literal \r\n escape inside the script answer,
                // not a line break.
                Assert.Contains("Msg:\"1. " + name + "\\r\\n\"", client.Get("AutoCompleteAsyn.aspx?type=GetSameCustName&words=" + Uri.EscapeDataString(name) + condition));
            }
        }

        [Fact]
        public void PhoneCheck_TakesNoSqlFromTheRequestsCondition()
        {
            string name = "话" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Random.Next's upper bound is exclusive, so this is 8 followed by 7 digits from
            // 1000000 to 9999998.
            string tel = "8" + new Random().Next(1000000, 9999999);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                CustomerCardTests.NewCustomer(client, name, "张" + name, tel);
                Assert.Contains("value:\"1\"", client.Get("AutoCompleteAsyn.aspx?type=CheckCustPhoneExists&words=" + tel + "&condition=" + Uri.EscapeDataString(" AND 1=0")));
            }
        }
    }
}
