/*
 * Merges two personal customers through the customer search's merge button and the merger dialog
 * it opens, then checks the result in the page and in the CUST, CUST_PERS and CUST_CONTACTMAN
 * tables. The first customer gets only an email and the second only an occupation, so the merged
 * record shows whether empty values are filled from the other customer. The dialog's URL decides
 * which key is kept, so the test reads both keys from the returned script and doesn't assume an
 * order. A second test goes through the refusals: one box ticked, mixed customer kinds, an unknown
 * key and customers without particulars.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// The customer merger (CustomerManage/CustMerger, opened by the merge button of CustSearch on
    /// CustomerGeneral): two customers entered on CreateCustomer, their particulars on PersonalInfoNew,
    /// merged into the first one ticked, which keeps his values and takes the other's where his are empty.
    /// </summary>
    [Collection("site")]
    public class CustomerMergerTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private const string Uc = "CustSearch1$";
        private const string Particulars = "ctl00$ContentPlaceHolder1$CustPersonalInfo1$";
        private readonly SiteFixture site;

        public CustomerMergerTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>The check box of the listed customer with this name.</summary>
        private static string Box(string html, string name)
        {
            // Finds the checkbox name in the search grid row that has the name as element text;
            // the tempered pattern stops the match from crossing into another row.
            return Regex.Match(html, "name=\"(CustSearch1\\$gvCustList\\$ctl\\d+\\$chkSelect)\"(?:(?!</tr>).)*>" + name + "<", RegexOptions.Singleline).Groups[1].Value;
        }

        private static void SaveParticulars(WebFormsClient client, string key, string email, string occupation)
        {
            // Opens the particulars form in edit mode and saves email and occupation under the
            // control's prefixed field names; an empty string posts that field empty.
            client.Get("CustomerResource/CustomerManage/PersonalInfoNew.aspx?CustKey=" + key + "&Status=EDIT");
            client.Post(new Dictionary<string, string> { { Particulars + "txtEmail", email }, { Particulars + "txtOccup", occupation }, { Particulars + "btnSave", "x" } });
        }

        [Fact]
        public void TwoCustomersTickedAreMergedIntoTheFirst()
        {
            string name = "并" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string first = CreateCustomerTests.NewCustomer(client, name + "甲", "0755-91");
                string second = CreateCustomerTests.NewCustomer(client, name + "乙", "0755-92");
                SaveParticulars(client, first, first + "@crm.cn", "");
                SaveParticulars(client, second, "", "教师");

                client.Get(CustomerSearchTests.Page);
                CustomerSearchTests.Search(client, name);
                // Both boxes are ticked and the merge button is posted; the answer is a script
                // that opens the merger dialog.
                client.Post(new Dictionary<string, string> { { Box(client.Html, name + "甲"), "on" }, { Box(client.Html, name + "乙"), "on" }, { Uc + "btnUnite", "" } });
                // Group 1 is the dialog's relative URL, and groups 2 and 3 are the two keys, the
                // first of which is the customer kept.
                Match open = Regex.Match(client.Html, "showModalDialog\\('(CustMerger.aspx\\?CustKeyA=(\\w+)&CustKeyB=(\\w+))'");
                string kept = open.Groups[2].Value, gone = open.Groups[3].Value;
                // Sorting both pairs compares them as sets, so the test holds whichever ticked
                // customer the page put first.
                Assert.Equal(new[] { first, second }.OrderBy(k => k), new[] { kept, gone }.OrderBy(k => k));
                string keptName = kept == first ? name + "甲" : name + "乙";

                // The page shows the merged customer: his own values, the other's where his are empty.
                client.Get("CustomerResource/CustomerManage/" + open.Groups[1].Value);
                Assert.Contains("客户名称：" + keptName + "<br />", client.Html);
                Assert.Contains("客户类型：个人客户<br />", client.Html);
                // The email comes from the first customer and the occupation from the second,
                // whichever of them is kept.
                Assert.Contains("Email：" + first + "@crm.cn<br />", client.Html);
                Assert.Contains("职业：教师<br />", client.Html);
                client.Post(new Dictionary<string, string> { { "btnMerger", "合并" } });
                Assert.Contains("closewindow('合并客户资料成功！')", client.Html);

                client.Get(CustomerSearchTests.Page);
                CustomerSearchTests.Search(client, name);
                Assert.Contains(">" + keptName + "</a>", client.Html);
                // Exactly one of the two names is still found by the search.
                Assert.Single(Regex.Matches(client.Html, ">" + name + "[甲乙]</a>"));
                Assert.Equal(first + "@crm.cn|教师", db.ExecuteScalar("SELECT C.CUS_EMAIL + '|' + P.PER_EMP_OCCUP FROM CUST C JOIN CUST_PERS P ON P.PER_CUST_KEY = C.CUST_KEY WHERE C.CUST_KEY = '" + kept + "'"));
                // The merged-away customer's particulars row is gone.
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM CUST_PERS WHERE PER_CUST_KEY = '" + gone + "'")));
                // both customers' contacts now belong to the one kept
                Assert.Equal(2, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM CUST_CONTACTMAN WHERE CCM_CUST_KEY = '" + kept + "'")));
            }
        }

        [Fact]
        public void AWrongSelectionGetsTheCodesMessage()
        {
            string name = "误" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string person = CreateCustomerTests.NewCustomer(client, name, "0755-93");
                client.Get(CustomerSearchTests.Page);
                CustomerSearchTests.Search(client, name);
                // Only one customer is ticked.
                client.Post(new Dictionary<string, string> { { Box(client.Html, name), "on" }, { Uc + "btnUnite", "" } });
                Assert.Contains("alert('请选择两个客户进行合并');", client.Html);

                // a business customer cannot be merged with a personal one; nor a customer that is not there, nor one without particulars
                client.Get("CustomerResource/CustomerManage/CreateCustomer.aspx");
                // Posting the radio list's second item as the event target switches the form to
                // the business customer layout with its own fields.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "CreateCustomer1$rbtLstCustomer$1" }, { "CreateCustomer1$rbtLstCustomer", "2" } });
                // The business form shows the new customer's key already filled in
                // txtCommerceCustID; the input tag is found first and its value read after, so the
                // order of attributes in the tag doesn't matter.
                string business = Regex.Match(Regex.Match(client.Html, "<input[^>]*name=\"CreateCustomer1\\$txtCommerceCustID\"[^>]*>").Value, "value=\"([^\"]*)\"").Groups[1].Value;
                client.Post(new Dictionary<string, string> { { "CreateCustomer1$txtCommerceName", name + "司" }, { "CreateCustomer1$txtLinkman", name }, { "CreateCustomer1$btnSave", "x" } });
                client.Get("CustomerResource/CustomerManage/CustMerger.aspx?CustKeyA=" + person + "&CustKeyB=" + business);
                Assert.Contains("客户类别不一至！", client.Html);
                // When the pair is refused, no merge button is rendered.
                Assert.DoesNotContain("name=\"btnMerger\"", client.Html);
                client.Get("CustomerResource/CustomerManage/CustMerger.aspx?CustKeyA=" + person + "&CustKeyB=NONE");
                Assert.Contains("客户[NONE]不存在！", client.Html);
                // two personal customers whose particulars were never saved
                string other = CreateCustomerTests.NewCustomer(client, name + "乙", "0755-94");
                // The page answers with its error text instead of the merged view.
                client.Get("CustomerResource/CustomerManage/CustMerger.aspx?CustKeyA=" + person + "&CustKeyB=" + other);
                Assert.Contains("客户客户出错！", client.Html);
            }
        }
    }
}
