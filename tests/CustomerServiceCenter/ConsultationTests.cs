/*
 * These tests cover customer consultations from entry to deletion. Helpers create a customer with
 * an extra contact through the customer screens. Enter opens NewConsulatin for that customer and
 * posts it with either btnSave or btnProcess, returning the number the form proposed. Search
 * reaches the list through the service flow page's postback link and filters it by customer name.
 * Outcomes are checked in the returned HTML, in CUST_DEAL_SERVICE, or through the consultation
 * BLL's Exists.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerServiceCenter
{
    /// <summary>
    /// The consultations: entered on NewConsulatin (opened for a customer, as the customer's
    /// service page opens it), listed and searched on Consulatin, edited and deleted while untouched.
    /// </summary>
    [Collection("site")]
    public class ConsultationTests
    {
        private const string List = "CustomerServiceCenter/Consultation/Consulatin.aspx";
        private const string Form = "CustomerServiceCenter/Consultation/NewConsulatin.aspx";
        /// <summary>
        /// Used for the direct queries on contacts and handling results.
        /// </summary>
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public ConsultationTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Isolates the whole input tag by its escaped name first, so attribute order does not
        /// matter and names containing "$" match literally. It returns "" when either the tag or
        /// its value attribute is missing, and the value is not HTML-decoded.
        /// </summary>
        private static string Value(string html, string name)
        {
            string input = Regex.Match(html, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>").Value;
            return Regex.Match(input, "value=\"([^\"]*)\"").Groups[1].Value;
        }

        /// <summary>A customer named 客户KEY, himself his contact (0755-1234), entered on the new-customer screen; returns his key.</summary>
        internal static string NewCustomer(WebFormsClient client)
        {
            client.Get("CustomerResource/CustomerManage/CreateCustomer.aspx");
            // The proposed customer ID doubles as the name suffix, so each customer gets its own
            // name.
            string key = Value(client.Html, "CreateCustomer1$txtPersonalCustID");
            // Field names carry the CreateCustomer1$ prefix of the control that hosts the form.
            client.Post(new Dictionary<string, string> { { "CreateCustomer1$txtName", "客户" + key }, { "CreateCustomer1$txtLinkman", "客户" + key }, { "CreateCustomer1$txtCustPhone", "0755-1234" },
                { "CreateCustomer1$txtLinkmanPhone", "0755-1234" }, { "CreateCustomer1$hdnCity", "深圳" }, { "CreateCustomer1$txtAddress", "深圳市" }, { "CreateCustomer1$btnSave", "x" } });
            return key;
        }

        /// <summary>The customer's first contact (the one the new-customer screen saved with him).</summary>
        internal static string Contact(string custKey)
        {
            // The contact with the smallest key is taken as the first; with no contacts the null
            // result converts to "".
            return Convert.ToString(db.ExecuteScalar("SELECT MIN(CCM_KEY) FROM CUST_CONTACTMAN WHERE CCM_CUST_KEY = '" + custKey + "'"));
        }

        /// <summary>A customer with one more contact (entered on the contact form); returns the customer key and the contact key.</summary>
        internal static string[] CustomerWithContact(WebFormsClient client, string name)
        {
            string custKey = CreateCustomerTests.NewCustomer(client, name, "0755-1234");
            // The new contact's key is what Enter later posts as ddlContact.
            string contact = CustomerContactTests.SaveNew(client, custKey, new Dictionary<string, string> { { "txtName", "张咨询" }, { "rblSex", "1" } });
            return new[] { custKey, contact };
        }

        /// <summary>Opens the form for the customer and posts it with the given button; returns the consultation number it showed.</summary>
        internal static string Enter(WebFormsClient client, string[] cust, string content, string button, string result = "", string type = "1")
        {
            client.Get(Form + "?Action=ADD&CustKey=" + cust[0]);
            // Read before posting, because the number is the one the add form proposed.
            string no = Value(client.Html, "txtServiceNo");
            // Type "1" and urgency "2" are what the list shows as 产品咨询 and 紧急; radNoRequest means
            // no answer is requested, so no employee is needed.
            client.Post(new Dictionary<string, string> { { "ddlContact", cust[1] }, { "ddlQuestinoType", type }, { "ddlUrgencyLevel", "2" },
                { "txtContent", content }, { "Request", "radNoRequest" }, { "txtProcessResult", result }, { button, "x" } });
            return no;
        }

        /// <summary>Opens the list from the service flow page's consultation link and searches it by customer.</summary>
        private static void Search(WebFormsClient client, string custName)
        {
            client.Get("CustServiceFlow.aspx");
            client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "lbutConsultation" }, { "__EVENTARGUMENT", "" } });
            // The postback answers with a loadMainPage script rather than a redirect; the test
            // checks the path it names and then follows it.
            string link = Regex.Match(client.Html, "loadMainPage\\('([^']*)'\\)").Groups[1].Value;
            Assert.Equal(List, link);
            client.Get(link);
            // Only the customer name narrows the search; the other filters are left open, so both
            // the saved and the handled consultations appear.
            client.Post(new Dictionary<string, string> { { "txtCustName", custName }, { "ddlConsuType", "" }, { "ddlRequestAnswer", "-1" },
                { "ddlHasAnswer", "-1" }, { "ddlUrgency", "" }, { "ddlStatus", "" }, { "btnQuery", "查询" } });
        }

        [Fact]
        public void ConsultationsAreEnteredListedEditedAndDeleted()
        {
            string name = "咨询客户" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string[] cust = CustomerWithContact(client, name);
                // Saved only: still to be handled.
                string saved = Enter(client, cust, "价格是多少", "btnSave");
                Assert.Contains("保存客户咨询成功,是否继续?", client.Html);
                // Handled at once with its result: answered.
                string handled = Enter(client, cust, "保修多久", "btnProcess", "保修一年");
                Assert.Contains("处理客户咨询成功,是否继续?", client.Html);
                Assert.Equal("保修一年", db.ExecuteScalar("SELECT CDS_DEAL_CONTENT FROM CUST_DEAL_SERVICE WHERE CDS_OBJECT_TYPE_CD = 1 AND CDS_OBJECT_NO = '" + handled + "'"));

                Search(client, name);
                Assert.Matches(saved + "</span>\\s*</td><td>\\s*" + name + "\\s*</td><td>产品咨询</td><td>紧急</td><td>否</td><td>否</td><td>价格是多少</td>", client.Html);
                // The final column differs from the saved row (是 against 否), marking the handled
                // one as answered.
                Assert.Matches(handled + "</span>\\s*</td><td>\\s*" + name + "\\s*</td><td>产品咨询</td><td>紧急</td><td>否</td><td>是</td>", client.Html);
                // Only the untouched one can be edited.
                Assert.Contains("NewConsulatin.aspx&amp;Action=EDIT&amp;CCNNO=" + saved, client.Html);
                // The handled consultation has no edit link; the number appears only in an encoded
                // query string when a row can be edited.
                Assert.DoesNotContain("CCNNO=" + handled, client.Html);

                client.Get(Form + "?Action=EDIT&CCNNO=" + saved);
                Assert.Matches(">\\s*价格是多少</textarea>", client.Html);
                client.Post(new Dictionary<string, string> { { "ddlContact", cust[1] }, { "txtContent", "价格和运费" }, { "btnSave", "x" } });
                // The edit answers with an alert and window.returnValue=1, as a dialog reply.
                Assert.Contains("alert('更新成功,');window.returnValue=1;", client.Html);

                Search(client, name);
                Assert.Contains("<td>价格和运费</td>", client.Html);
                // The handled one's box is disabled; the saved one's row is ticked.
                string box = Regex.Match(client.Html, "name=\"(grList\\$ctl\\d+\\$cbItem)\"(?:(?!</tr>).)*>" + saved + "<", RegexOptions.Singleline).Groups[1].Value;
                // Button3 deletes the ticked rows; the handled row stays listed.
                client.Post(new Dictionary<string, string> { { box, "on" }, { "Button3", "x" } });
                Assert.DoesNotContain(saved, client.Html);
                Assert.Contains(handled, client.Html);

                // A reminder of a consultation opens its detail page.
                client.Get("Studio/CareAndWake/Responsepage.aspx?Type=1&ServerNO=" + handled);
                // The reminder page sets the detail URL in a script; its leading slash is dropped
                // before the request.
                client.Get(Regex.Match(client.Html, "var url = '/([^']*)'").Groups[1].Value);
                Assert.Equal("/" + "CustomerServiceCenter/Consultation/ConsulatinDetail.aspx", client.Location.AbsolutePath);
                Assert.Equal(System.Net.HttpStatusCode.OK, client.Status);
                // It hosts the detail control: the consultation's number, content and result.
                Assert.Contains("<span id=\"ConsulatinDetail1_lblServiceNO\">" + handled + "</span>", client.Html);
                Assert.Matches(">\\s*保修多久</textarea>", client.Html);
                Assert.Matches(">\\s*保修一年</textarea>", client.Html);
            }
        }

        [Fact]
        public void AHandledConsultationNeedsItsResultAndAHandedOnOneItsEmployee()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string[] cust = CustomerWithContact(client, "咨询客户" + Guid.NewGuid().ToString("N").Substring(0, 6));
                string no = Enter(client, cust, "保修多久", "btnProcess");
                // Processing without a result is refused with an alert.
                Assert.Contains("alert('处理内容及结果不能为空');", client.Html);

                // Posting again from the refused page, now requesting an answer but naming no
                // employee, is refused as well.
                client.Post(new Dictionary<string, string> { { "ddlContact", cust[1] }, { "Request", "radRequest" }, { "btnSave", "x" } });
                Assert.Contains("alert('选择的员工无效');", client.Html);
                // Neither refused post stored the proposed number.
                Assert.False(new Lorrolio.CRMS.BLL.CustomerServiceCenter.CustConsultation().Exists(no));
            }
        }

        [Fact]
        public void ANumberInUseIsRefused()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string[] cust = CustomerWithContact(client, "咨询客户" + Guid.NewGuid().ToString("N").Substring(0, 6));
                string no = Enter(client, cust, "第一次", "btnSave");
                client.Get(Form + "?Action=ADD&CustKey=" + cust[0]);
                // The earlier consultation's number is typed into a fresh add form, which refuses
                // it as already in use.
                client.Post(new Dictionary<string, string> { { "txtServiceNo", no }, { "ddlContact", cust[1] }, { "txtContent", "第二次" }, { "btnSave", "x" } });
                Assert.Contains("alert('服务咨询编号已存在,请重新输入.');", client.Html);
            }
        }

        [Fact]
        public void AnEditedConsultationKeepsItsContentAsWritten()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string[] cust = CustomerWithContact(client, "咨询客户" + Guid.NewGuid().ToString("N").Substring(0, 6));
                string no = Enter(client, cust, "价格 & 运费", "btnSave");

                client.Get(Form + "?Action=EDIT&CCNNO=" + no);
                // The textarea content is HTML-decoded before it is compared and posted back, as a
                // browser would do.
                string shown = System.Net.WebUtility.HtmlDecode(Regex.Match(client.Html, "name=\"txtContent\"[^>]*>\\s*([^<]*)</textarea>").Groups[1].Value);
                Assert.Equal("价格 & 运费", shown);
                client.Post(new Dictionary<string, string> { { "ddlContact", cust[1] }, { "txtContent", shown }, { "btnSave", "x" } });
                Assert.Contains("alert('更新成功,');", client.Html);
                client.Get(Form + "?Action=EDIT&CCNNO=" + no);
                // After a save and a reload, the ampersand is still encoded only once and not
                // twice.
                Assert.Matches(">\\s*价格 &amp; 运费</textarea>", client.Html);
            }
        }

        [Fact]
        public void AnEditedResultTooLongOnceStoredIsRefusedAndTheOldResultKept()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string[] cust = CustomerWithContact(client, "咨询客户" + Guid.NewGuid().ToString("N").Substring(0, 6));
                string no = Enter(client, cust, "价格是多少", "btnSave", "已答复");
                // 500 characters, the & stored as &amp;.
                client.Get(Form + "?Action=EDIT&CCNNO=" + no);
                // 499 characters plus "&" make 500 as typed, but storing the "&" as "&amp;" pushes
                // the text past the limit.
                client.Post(new Dictionary<string, string> { { "ddlContact", cust[1] }, { "txtProcessResult", new string('好', 499) + "&" }, { "btnSave", "x" } });
                Assert.Contains("alert('处理结果内容过长');", client.Html);
                client.Get(Form + "?Action=EDIT&CCNNO=" + no);
                // The refused edit left the earlier result in place.
                Assert.Matches(">\\s*已答复</textarea>", client.Html);
            }
        }
    }
}
