/*
 * Enters complaints in the new-complaint dialog in its three ways and checks them in the list, on
 * the detail page and in SYS_REMIND. It also edits and deletes a saved complaint, pages the list,
 * and checks the dialog's refusals. Create loads the dialog, reads the number it offers, lays the
 * test's fields over a default contact and urgency, and returns the script message. Search loads
 * the list and flattens each data row. Every test uses a fresh customer, so the list filtered by
 * that name holds only its own complaints.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Net;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerServiceCenter
{
    /// <summary>
    /// The customer complaints: the new-complaint dialog (saved, handled at once, or handed to an
    /// employee), the list with its filters, editing and deleting a saved complaint, and the detail
    /// page. The customer with his contact and the product are entered on their screens; the complained-about employee is the administrator (EMP_EMP_NO 1).
    /// </summary>
    [Collection("site")]
    public class ComplainTests
    {
        private const string List = "CustomerServiceCenter/Complain/Complain.aspx";
        private const string New = "CustomerServiceCenter/Complain/NewComplain.aspx?Action=ADD&CustKey=";
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public ComplainTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A customer without a contact: the new-customer screen always saves one with him.</summary>
        private static string CustomerWithoutContact()
        {
            // Next excludes its upper bound, so the key is one of 900000000 to 999999998.
            string key = new Random().Next(900000000, 999999999).ToString();            // a number, as the program numbers customers
            // The row is inserted straight into CUST, so no contact is made with this customer.
            db.ExecuteNonqueryWithParam("INSERT INTO CUST (CUST_KEY, CUS_NM_LINE, CUS_TYP_CD, CUS_ADDR_LINE1) VALUES (@k, @n, 2, N'深圳市')",
                new SqlParameter("@k", key), new SqlParameter("@n", "客户" + key));
            return key;
        }

        /// <summary>A product entered on the product form; returns its number.</summary>
        private string NewProduct()
        {
            string code = "P" + Guid.NewGuid().ToString("N").Substring(0, 12);
            // The product is named 打印机 plus its code; the list and the detail page show that name
            // for a product complaint.
            Lorrolio.CRMS.Tests.MarketAnalysis.PromotionFormTests.NewProduct(site.BaseUrl, code, "打印机" + code, "100");
            return code;
        }

        /// <summary>The new-complaint dialog as the list opens it for the customer: fills the form,
        /// clicks the button and returns the complaint number it showed and the page's alert or confirm.</summary>
        private static string Create(WebFormsClient client, string custKey, Dictionary<string, string> values, out string message)
        {
            client.Get(New + custKey);
            // The number is read before the post, from the value written just before
            // name="txtServiceNo". The complaint is saved under it unless the test posts its own
            // txtServiceNo.
            string no = Regex.Match(client.Html, "value=\"(\\d+)\" name=\"txtServiceNo\"").Groups[1].Value;
            Dictionary<string, string> form = new Dictionary<string, string> { { "ddlContact", ConsultationTests.Contact(custKey) }, { "ddlUrgencyLevel", "2" } };
            // The indexer overwrites, so a test's own ddlContact, ddlUrgencyLevel or txtServiceNo
            // replaces the default.
            foreach (KeyValuePair<string, string> kv in values) form[kv.Key] = kv.Value;
            client.Post(form);
            // Takes the first quoted text of a script that opens with if(!confirm( or alert(. A
            // page with <script>alert('请选择联系人!') gives 请选择联系人!, and a page with neither gives "".
            message = Regex.Match(client.Html, "<script>\\s*(?:if\\(!confirm|alert)\\('([^']*)'").Groups[1].Value;
            return no;
        }

        /// <summary>The list filtered by the customer's name (and whether handled): the data rows as text.</summary>
        private static List<string> Search(WebFormsClient client, string custKey, string isDeal)
        {
            client.Get(List);
            // ddlIsDeal "2" lists handled and unhandled complaints alike; "1" lists only handled
            // ones.
            client.Post(new Dictionary<string, string> { { "txtCustName", "客户" + custKey }, { "ddlIsRequest", "2" }, { "ddlIsDeal", isDeal }, { "btnSearch", "查询" } });
            List<string> rows = new List<string>();
            // Only bare <tr> rows holding a cbItem box are data rows. Tags become bars and
            // whitespace goes, so each cell reads as |text|.
            foreach (Match row in Regex.Matches(client.Html, "<tr>(.*?)</tr>", RegexOptions.Singleline))
                if (row.Value.Contains("cbItem"))
                    rows.Add(Regex.Replace(Regex.Replace(row.Groups[1].Value, "<[^>]*>", "|"), "\\s+", ""));
            return rows;
        }

        [Fact]
        public void ComplaintsEnteredInTheDialogAreListedAndShownInDetail()
        {
            string product = NewProduct();
            string message;
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = ConsultationTests.NewCustomer(client);
                // The service flow page's complaint link opens the list in the main frame.
                client.Get("CustServiceFlow.aspx");
                // Posting the link button's name as __EVENTTARGET runs its click, and the answer's
                // loadMainPage call must name the list.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "lbtnComplain" }, { "__EVENTARGUMENT", "" } });
                Assert.Equal(List, Regex.Match(client.Html, "loadMainPage\\('([^']*)'\\)").Groups[1].Value);
                client.Get(List);
                Assert.Contains("linkPath=CustomerServiceCenter/Complain/NewComplain.aspx&amp;Action=ADD", client.Html);
                string saved = Create(client, cust, new Dictionary<string, string> { { "hfCompEmployee", "1" }, { "txtContent", "服务态度差" }, { "btnSave", "保存" } }, out message);
                Assert.Equal("保存客户投诉成功,是否继续?", message);
                // CompObject switches the complained-about object to the product in hfProductID. A
                // process result sent with btnProcess handles the complaint at once.
                string handled = Create(client, cust, new Dictionary<string, string> { { "CompObject", "radlProduct" }, { "hfProductID", product }, { "txtContent", "打印机卡纸" }, { "txtProcessResult", "已更换" }, { "btnProcess", "处理" } }, out message);
                Assert.Equal("处理客户投诉成功,是否继续?", message);
                // radlProcessYes hands the complaint to the employee in hfToEmployee, so no result
                // is posted.
                string handedOver = Create(client, cust, new Dictionary<string, string> { { "hfCompEmployee", "1" }, { "Process", "radlProcessYes" }, { "hfToEmployee", "1" }, { "txtContent", "上门迟到" }, { "btnProcess", "处理" } }, out message);
                Assert.Equal("处理客户投诉成功,是否继续?", message);

                List<string> rows = Search(client, cust, "2");
                Assert.Equal(3, rows.Count);
                string all = string.Join("\n", rows);
                // Number, customer, type, object, urgency, hand-over requested, handled.
                Assert.Contains("|" + saved + "||客户" + cust + "||服务人员||admin||紧急||否||否|", all);
                // Create always posts urgency "2", shown as 紧急. The handled complaint lists its
                // product's name and 是 as handled; the handed-over one lists 是 for hand-over and 否
                // for handled.
                Assert.Contains("|" + handled + "||客户" + cust + "||产品||打印机" + product + "||紧急||否||是|", all);
                Assert.Contains("|" + handedOver + "||客户" + cust + "||服务人员||admin||紧急||是||否|", all);
                rows = Search(client, cust, "1");
                Assert.Single(rows);
                Assert.Contains("|" + handled + "|", rows[0]);

                // The employee it was handed to gets a service reminder that leads to it.
                DataTable dt = null;
                // RMD_KEY holds the complaint number followed by &Type=2. LoadData fills dt by
                // ref, and Rows[0] throws if no reminder was written, which fails the test.
                db.LoadData(CommandType.Text, "SELECT RMD_EMP_ID, RMD_TYPE FROM SYS_REMIND WHERE RMD_KEY = @k", ref dt, new SqlParameter("@k", handedOver + "&Type=2"));
                Assert.Equal("1", dt.Rows[0]["RMD_EMP_ID"].ToString());
                Assert.Equal(1, Convert.ToInt32(dt.Rows[0]["RMD_TYPE"]));

                client.Get("CustomerServiceCenter/Complain/ComplainDetail.aspx?CMPNO=" + handled);
                // Every tag becomes a bar and whitespace is dropped, so a field's text can be
                // matched between bars.
                string page = Regex.Replace(Regex.Replace(client.Html, "<[^>]*>", "|"), "\\s+", "");
                Assert.Contains("|客户" + cust + "|", page);
                Assert.Contains("|打印机" + product + "|", page);
                Assert.Contains("打印机卡纸", page);
                Assert.Contains("已更换", page);
                // The handled complaint's detail calls showType('2'); the handed-over one below
                // calls showType('1').
                Assert.Contains("showType('2')", client.Html);
                // The detail control: a complaint handed over shows the employee it went to.
                client.Get("CustomerServiceCenter/Complain/ComplainDetail.aspx?CMPNO=" + handedOver);
                Assert.Matches("id=\"ComplainDetail1_lblToEmployee\">admin<", client.Html);
                Assert.Contains("showType('1')", client.Html);
            }
        }

        [Fact]
        public void ASavedComplaintIsEditedAndDeletedOnlyWhileNew()
        {
            string message;
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = ConsultationTests.NewCustomer(client);
                string saved = Create(client, cust, new Dictionary<string, string> { { "hfCompEmployee", "1" }, { "txtContent", "初次投诉" }, { "btnSave", "保存" } }, out message);
                string handled = Create(client, cust, new Dictionary<string, string> { { "hfCompEmployee", "1" }, { "txtContent", "已处理的投诉" }, { "txtProcessResult", "已道歉" }, { "btnProcess", "处理" } }, out message);
                Search(client, cust, "2");
                // A complaint handled at once gets no edit link in the list, while the saved one
                // still has one.
                Assert.DoesNotContain("CMPNO=" + handled, client.Html);
                // The link is HTML-encoded in a linkPath argument. Decoding it and turning the
                // first & after .aspx into ? gives …NewComplain.aspx?Action=EDIT&CMPNO= followed
                // by the number.
                string edit = WebUtility.HtmlDecode(Regex.Match(client.Html, "linkPath=(CustomerServiceCenter/Complain/NewComplain.aspx&amp;Action=EDIT&amp;CMPNO=" + saved + ")").Groups[1].Value).Replace(".aspx&", ".aspx?");
                client.Get(edit);
                Assert.Contains("初次投诉</textarea>", client.Html);
                // Urgency "1" is posted here and shows as 一般 on the detail page below.
                client.Post(new Dictionary<string, string> { { "ddlContact", ConsultationTests.Contact(cust) }, { "ddlUrgencyLevel", "1" }, { "txtContent", "再次投诉" }, { "btnSave", "保存" } });
                Assert.Contains("alert('更新成功,');window.returnValue=1;window.close();", client.Html);
                client.Get("CustomerServiceCenter/Complain/ComplainDetail.aspx?CMPNO=" + saved);
                Assert.Contains("再次投诉</textarea>", client.Html);
                Assert.Contains("一般", client.Html);

                List<string> rows = Search(client, cust, "2");
                // With two rows, the handled one has the other index: savedRow 0 gives handledRow
                // 1. Grid rows are named from ctl02, so index 1 is grList$ctl03$cbItem.
                int savedRow = rows.FindIndex(r => r.Contains("|" + saved + "|")), handledRow = 1 - savedRow;
                Assert.Matches("name=\"grList\\$ctl0" + (handledRow + 2) + "\\$cbItem\" disabled=\"disabled\"", client.Html);
                // The disabled box is posted anyway, and the page answers with its warning.
                client.Post(new Dictionary<string, string> { { "grList$ctl0" + (handledRow + 2) + "$cbItem", "on" }, { "btnDelete", "删除" } });
                Assert.Contains("alert('删除警告')", client.Html);
                client.Post(new Dictionary<string, string> { { "grList$ctl0" + (savedRow + 2) + "$cbItem", "on" }, { "btnDelete", "删除" } });
                rows = Search(client, cust, "2");
                Assert.Single(rows);
                Assert.Contains("|" + handled + "|", rows[0]);
            }
        }

        [Fact]
        public void TheListPagesTheLastSearchTenRowsAPage()
        {
            string message;
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = ConsultationTests.NewCustomer(client);
                // Eleven complaints for one customer is one more than a page, so page one lists 10
                // and page two the 1 left.
                for (int i = 0; i < 11; i++)
                    Create(client, cust, new Dictionary<string, string> { { "hfCompEmployee", "1" }, { "btnSave", "保存" } }, out message);
                Assert.Equal(10, Search(client, cust, "2").Count);
                // Page 2 comes from the cached result, not from the filters on the form.
                client.Post(new Dictionary<string, string> { { "txtCustName", "" }, { "__EVENTTARGET", "pagerItem" }, { "__EVENTARGUMENT", "2" } });
                // The customer's name occurs once, in the single row of page two, even though
                // txtCustName was posted empty.
                Assert.Single(Regex.Matches(client.Html, "客户" + cust));
            }
        }

        [Fact]
        public void TheDialogRefusesAnIncompleteOrDuplicateComplaintWithItsMessages()
        {
            string message;
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = ConsultationTests.NewCustomer(client);
                // No complained-about employee is posted, and the dialog answers with this text.
                Create(client, cust, new Dictionary<string, string> { { "txtContent", "未选被投诉人" }, { "btnSave", "保存" } }, out message);
                Assert.Equal("客户联系人基本信息", message);
                // The product object is chosen, but no hfProductID is posted.
                Create(client, cust, new Dictionary<string, string> { { "CompObject", "radlProduct" }, { "txtContent", "未选产品" }, { "btnSave", "保存" } }, out message);
                Assert.Equal("客户产品基本信息", message);
                // btnProcess with neither content nor a process result is refused.
                Create(client, cust, new Dictionary<string, string> { { "hfCompEmployee", "1" }, { "btnProcess", "处理" } }, out message);
                Assert.Equal("处理内容及结果不能为空", message);
                // A hand-over without hfToEmployee is refused.
                Create(client, cust, new Dictionary<string, string> { { "hfCompEmployee", "1" }, { "Process", "radlProcessYes" }, { "btnProcess", "处理" } }, out message);
                Assert.Equal("选择的员工无效", message);
                string saved = Create(client, cust, new Dictionary<string, string> { { "hfCompEmployee", "1" }, { "btnSave", "保存" } }, out message);
                // The saved complaint's number is posted as this one's txtServiceNo, which forces
                // a duplicate.
                Create(client, cust, new Dictionary<string, string> { { "hfCompEmployee", "1" }, { "txtServiceNo", saved }, { "btnSave", "保存" } }, out message);
                Assert.Equal("该投诉编号已经存在，请重新输入!", message);

                string noContact = CustomerWithoutContact();
                client.Get(New + noContact);
                // The customer has no contact, so ddlContact is left out of the post and the page
                // asks for one.
                client.Post(new Dictionary<string, string> { { "ddlUrgencyLevel", "1" }, { "hfCompEmployee", "1" }, { "btnSave", "保存" } });
                Assert.Contains("alert('请选择联系人!')", client.Html);
                // Of every attempt under this customer, only the complaint saved above exists;
                // each refused one left nothing behind.
                Assert.Single(Search(client, cust, "2"));
            }
        }
    }
}
