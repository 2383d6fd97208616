/*
 * Drives the contract pages over HTTP with a logged-in WebFormsClient and checks each outcome both
 * in the returned HTML and in the SALES_CONTRACT, SALES_CONT_PAY and SALES_CONT_REMIT tables.
 * NewOrderTests.Orders supplies two orders of 2 × 500 = 1000 each, plus a saved order query.
 * NewContract picks one of those orders in SelectOrder, opens the new contract form, enters the
 * payment items in their dialog and saves. Save can also resume a form captured earlier, which
 * lets a test post a form that was opened before another contract was saved. Each test prefixes
 * its data with a fresh GUID fragment, so rows left by earlier runs do not match.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>
    /// Contracts made from an order (ContractInfo with the order picked in SelectOrder and its payment items entered
    /// in ContractPayItems; ContractList listed by a saved custom query of module 30080, deleted; ContractList_sub),
    /// the contract selection (SelectContract), and their remittances (ContractRemitInfo, ContractRemit, the paid sum on ViewContractInfo), over HTTP.
    /// The orders are entered on NewOrder.
    /// </summary>
    [Collection("site")]
    public class ContractTests
    {
        /// <summary>
        /// Shared helper used to read the tables directly after each page action.
        /// </summary>
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private const string Info = "SalesBehavior/ContractInfo.aspx";
        private readonly SiteFixture site;

        public ContractTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>The new contract form with the order picked in SelectOrder.</summary>
        private static void OpenWithOrder(WebFormsClient client, string orderQuery, string orderNo)
        {
            client.Get("SalesBehavior/SelectOrder.aspx");
            client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", orderQuery } });
            // The link's control id is read from its HTML-encoded __doPostBack call, matched by
            // the visible order number. If the order is not listed, the id is empty.
            string link = Regex.Match(client.Html, "__doPostBack\\(&#39;([^&]*LinkOrderNo)&#39;,&#39;&#39;\\)\">" + orderNo + "<").Groups[1].Value;
            client.Post(new Dictionary<string, string> { { "__EVENTTARGET", link } });
            // The new form is opened after the pick, and its "..." search button is posted to
            // bring the picked order into the form.
            client.Get(Info + "?op=new&key=");
            client.Post(new Dictionary<string, string> { { "btnseachorderno", "..." } });
        }

        /// <summary>Payment items of the given amounts entered in their dialog, then the form (left at html) saved; the page after saving.</summary>
        private static string Save(WebFormsClient client, string form, Uri page, string subject, params string[] amounts)
        {
            foreach (string amount in amounts)
            {
                // Each amount gets its own dialog visit, all with the same pay date.
                client.Get("SalesBehavior/ContractPayItems.aspx?op=new&orderNo=1000.00");
                client.Post(new Dictionary<string, string> { { "txtPayAcount", amount }, { "txtPayDate", "2027-02-01" }, { "btnSave", "保存" } });
            }
            // The dialogs replaced Html and Location, so both are set back by reflection; the next
            // post then goes from the contract form, not from the last dialog.
            typeof(WebFormsClient).GetProperty("Html").SetValue(client, form);
            typeof(WebFormsClient).GetProperty("Location").SetValue(client, page);
            // 新增 is posted before 保存, as on NewOrder, to list the entered items on the form before
            // it is saved.
            client.Post(new Dictionary<string, string> { { "btnNew", "新增" } });
            client.Post(new Dictionary<string, string> { { "txtContractSubject", subject }, { "btnSave", "保存" } });
            return client.Html;
        }

        /// <summary>A new contract of the order with payment items of the given amounts; the page after saving.</summary>
        internal static string NewContract(WebFormsClient client, string orderQuery, string orderNo, string subject, params string[] amounts)
        {
            OpenWithOrder(client, orderQuery, orderNo);
            // The form just opened is captured before Save, because the payment item dialogs
            // navigate the client away from it.
            return Save(client, client.Html, client.Location, subject, amounts);
        }

        /// <summary>A contract of a new order with payment items of 600 and 400; its number.</summary>
        private static string ContractOf600And400(WebFormsClient client, string prefix)
        {
            string[] nos;
            // The first order totals 1000, so the items 600 and 400 match its amount exactly.
            NewContract(client, NewOrderTests.Orders(client, prefix, out nos), nos[0], prefix, "600", "400");
            // Rows[0] throws IndexOutOfRangeException when no contract was saved for the order.
            return Rows("SELECT SC_NO FROM SALES_CONTRACT WHERE SC_ORDER_NO = N'" + nos[0] + "'").Rows[0][0].ToString();
        }

        private static DataTable Rows(string sql)
        {
            DataTable dt = new DataTable();
            // LoadData fills the table passed by ref.
            db.LoadData(sql, ref dt);
            return dt;
        }

        private static string Grid(string html, string id)
        {
            // Singleline lets .*? cross line breaks, and the lazy match ends at the first
            // </table>. The result is an empty string when no table has that id.
            return Regex.Match(html, "<table[^>]*id=\"" + id + "\".*?</table>", RegexOptions.Singleline).Value;
        }

        [Fact]
        public void Contracts_MadeFromOrders_ListedAndDeleted()
        {
            string prefix = "合" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string[] nos;
                string orders = NewOrderTests.Orders(client, prefix, out nos);
                // 600 + 400 = 1000 equals the order's total, so the save succeeds. The second
                // order gets a single item of 1000.
                Assert.Contains("保存成功！", NewContract(client, orders, nos[0], prefix + "甲", "600", "400"));
                NewContract(client, orders, nos[1], prefix + "乙", "1000");
                DataTable first = Rows("SELECT SC_NO, SC_CONT_NAME, SC_TOTAL_AMT, SC_STATUS, SC_CUST_KEY FROM SALES_CONTRACT WHERE SC_ORDER_NO = N'" + nos[0] + "'");
                string no = first.Rows[0]["SC_NO"].ToString();
                Assert.Equal(prefix + "甲", first.Rows[0]["SC_CONT_NAME"]);
                Assert.Equal(1000m, Convert.ToDecimal(first.Rows[0]["SC_TOTAL_AMT"]));
                // A newly saved contract is expected to have status 1; the win later in the file
                // expects 2.
                Assert.Equal(1, Convert.ToInt32(first.Rows[0]["SC_STATUS"]));
                Assert.Equal(2, Rows("SELECT SCP_KEY FROM SALES_CONT_PAY WHERE SCP_SC_NO = N'" + no + "'").Rows.Count);

                client.Get(Info + "?op=view&key=" + no);
                Assert.Contains(prefix + "甲", client.Html);
                // The payment item grid shows the amounts with two decimals, such as 600.00.
                Assert.Contains("600.00", Grid(client.Html, "gvPayterms"));
                // The customer's contract sub-list is expected to show the other contract of the
                // same customer as well.
                client.Get("SalesBehavior/ContractList_sub.aspx?custkey=" + first.Rows[0]["SC_CUST_KEY"]);
                Assert.Contains(prefix + "乙", Grid(client.Html, "gvContractList"));
                client.Get("SalesBehavior/SelectContract.aspx?custkey=" + first.Rows[0]["SC_CUST_KEY"]);
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", Regex.Match(client.Html, "__doPostBack\\(&#39;([^&]*Contract_KEYLink)&#39;,&#39;&#39;\\)\">" + no + "<").Groups[1].Value } });
                // Picking a contract in SelectContract should answer with a script that sets
                // returnValue to true and closes the dialog.
                Assert.Matches("js/PageFunctions.js\"></script>[\\s\\S]*<script>window.returnValue=true;window.close\\(\\)</script>", client.Html);

                client.Get("CustomerResource/AdvancedCustomSearch.aspx?ModuleID=30080");
                // The saved query is named after the prefix, and its first condition carries the
                // prefix as its value.
                client.Post(new Dictionary<string, string> { { "txtSearchName", prefix }, { "AdvancedSearchControl1$txtValue1", prefix }, { "AdvancedSearchControl1$chkDisplay1", "on" }, { "btnSave", "保存" } });
                // The query's id is the option value whose visible text is the prefix.
                string query = Regex.Match(client.Html, "value=\"(\\d+)\">" + prefix + "<").Groups[1].Value;
                client.Get("SalesBehavior/ContractList.aspx");
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                string grid = Grid(client.Html, "gvContractList");
                Assert.Contains(prefix + "甲", grid);
                Assert.Contains(prefix + "乙", grid);
                // The tempered pattern (?:(?!</tr>).)* keeps the match inside a single row, so the
                // checkbox found belongs to the 甲 contract's row.
                string row = Regex.Match(grid, "<tr>(?:(?!</tr>).)*" + prefix + "甲.*?</tr>", RegexOptions.Singleline).Value;
                client.Post(new Dictionary<string, string> { { Regex.Match(row, "name=\"([^\"]*chkSelect)\"").Groups[1].Value, "on" }, { "btnDelete", "删除" } });
                Assert.DoesNotContain(prefix + "甲", Grid(client.Html, "gvContractList"));
                Assert.Contains(prefix + "乙", Grid(client.Html, "gvContractList"));
                // Deleting the contract is expected to delete its payment items too.
                Assert.Equal(0, Rows("SELECT SCP_KEY FROM SALES_CONT_PAY WHERE SCP_SC_NO = N'" + no + "'").Rows.Count);
            }
        }

        /// <summary>On the contract's edit its two payment items are deleted one after the other, each the first row the grid shows.</summary>
        [Fact]
        public void PayItems_DeletedOneAfterTheOther_OnTheEdit_AreBothGone()
        {
            string prefix = "删" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string no = ContractOf600And400(client, prefix);
                client.Get(Info + "?op=edit&key=" + no);
                Assert.Contains("400.00", Grid(client.Html, "gvPayterms"));
                // ctl02 names the first data row of the GridView. After 600.00 is deleted, 400.00
                // moves into that row, so the same field name is posted again.
                client.Post(new Dictionary<string, string> { { "gvPayterms$ctl02$chkSelect", "on" }, { "btndel", "删除" } });
                Assert.DoesNotContain("600.00", Grid(client.Html, "gvPayterms"));
                Assert.Contains("400.00", Grid(client.Html, "gvPayterms"));
                client.Post(new Dictionary<string, string> { { "gvPayterms$ctl02$chkSelect", "on" }, { "btndel", "删除" } });
                Assert.DoesNotContain("400.00", Grid(client.Html, "gvPayterms"));
            }
        }

        [Fact]
        public void PayItemsShortOfTheTotal_OrASecondContractOfTheOrder_AreRefused()
        {
            string prefix = "缺" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string[] nos;
                string orders = NewOrderTests.Orders(client, prefix, out nos);
                // A single item of 600 against the order's 1000 is refused, and no contract row is
                // written.
                Assert.Contains("付款条项的金额合计与合同金额不符！", NewContract(client, orders, nos[0], prefix, "600"));
                Assert.Equal(0, Rows("SELECT SC_NO FROM SALES_CONTRACT WHERE SC_ORDER_NO = N'" + nos[0] + "'").Rows.Count);
                // a second form on the same order, left open while the first contract is saved
                OpenWithOrder(client, orders, nos[0]);
                // The form and its address are kept so they can be posted after the first contract
                // exists.
                string form = client.Html;
                Uri page = client.Location;
                NewContract(client, orders, nos[0], prefix, "1000");
                // Posting the stale form for the same order gives the "already has a contract"
                // message, and the count of contracts stays 1.
                Assert.Contains("该订单已有合同！", Save(client, form, page, prefix + "二", "1000"));
                Assert.Equal(1, Rows("SELECT SC_NO FROM SALES_CONTRACT WHERE SC_ORDER_NO = N'" + nos[0] + "'").Rows.Count);
            }
        }

        [Fact]
        public void Remittances_RecordedListedAndDeleted_AndAWonContractIsKept()
        {
            string prefix = "款" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string no = ContractOf600And400(client, prefix);
                // MIN(SCP_KEY) picks one of the contract's two items; the remittance of 600 is
                // recorded against that key.
                string item = Rows("SELECT MIN(SCP_KEY) FROM SALES_CONT_PAY WHERE SCP_SC_NO = N'" + no + "'").Rows[0][0].ToString();

                client.Get("SalesBehavior/ContractRemitInfo.aspx?op=1&SCP_KEY=" + item + "&ContractNo=" + no);
                // chkEndFG is checked, so the item is expected to be saved as ended (SCP_END_FG =
                // 1).
                client.Post(new Dictionary<string, string> { { "ddlPayMethod", "1" }, { "txtPayDate", "2027-02-03" }, { "txtPayAcount", "600" }, { "chkEndFG", "on" }, { "btnSave", "保存" } });
                Assert.Contains("CloseWindow()", client.Html);
                Assert.Equal(1, Convert.ToInt32(Rows("SELECT SCP_END_FG FROM SALES_CONT_PAY WHERE SCP_KEY = " + item).Rows[0][0]));
                client.Get("SalesBehavior/ContractRemit.aspx?ContractNo=" + no);
                Assert.Contains("600.00", Grid(client.Html, "gvRemit"));
                client.Get("SalesBehavior/ViewContractInfo.aspx?key=" + no);
                // Paid 600 plus unpaid 400 adds up to the contract total of 1000.
                Assert.Contains("已付款： 600.00", client.Html);
                Assert.Contains("未付款： 400.00", client.Html);

                client.Get(Info + "?op=view&key=" + no);
                // The contract is put in force first, then closed as won (赢单), which gives status
                // 2.
                client.Post(new Dictionary<string, string> { { "btnEffect", "生效" } });
                Assert.Contains("合同已生效！", client.Html);
                client.Post(new Dictionary<string, string> { { "btnEndCase", "赢单" } });
                Assert.Contains("赢单成功！", client.Html);
                Assert.Equal(2, Convert.ToInt32(Rows("SELECT SC_STATUS FROM SALES_CONTRACT WHERE SC_NO = N'" + no + "'").Rows[0][0]));

                client.Get("SalesBehavior/ContractRemit.aspx?ContractNo=" + no);
                // The remittance grid has the single remittance, so the first checkbox found is
                // that remittance's checkbox.
                string box = Regex.Match(Grid(client.Html, "gvRemit"), "name=\"([^\"]*chkSelect)\"").Groups[1].Value;
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnDel", "删除" } });
                Assert.DoesNotContain("600.00", Grid(client.Html, "gvRemit"));
                // The remittance row is removed even though the contract is won.
                Assert.Equal(0, Rows("SELECT SCR_KEY FROM SALES_CONT_REMIT WHERE SCR_SC_NO = N'" + no + "'").Rows.Count);
            }
        }

        [Fact]
        public void AnAttachmentNamedAsAServerPage_IsNotStored()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(Info + "?op=new&key=");
                // The private http field is read so the form can be sent as multipart with a file.
                HttpClient http = (HttpClient)typeof(WebFormsClient).GetField("http", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(client);
                // The upload posts the current form with the file under the field name
                // RelatedFile.
                string html = Studio.SchemeAttachmentTests.Post(http, client.Location.ToString(), client.Html, new Dictionary<string, string> { { "btnUpload", "上传" } },
                    "x.txt", Encoding.UTF8.GetBytes("terms"), "RelatedFile");
                Assert.Contains("x.txt", Grid(html, "gvContractAttachment"));
                // The second upload posts from the first upload's response, so the form state from
                // that response goes with it.
                html = Studio.SchemeAttachmentTests.Post(http, client.Location.ToString(), html, new Dictionary<string, string> { { "btnUpload", "上传" } },
                    "x.aspx", Encoding.UTF8.GetBytes("<%@ Page Language=\"C#\" %>"), "RelatedFile");
                Assert.DoesNotContain("x.aspx", Grid(html, "gvContractAttachment"));
                // The upload directory under the site root must contain no .aspx file.
                Assert.Empty(Directory.GetFiles(Path.Combine(SiteFixture.Root, "web", "UploadFiles", "ContractTerms"), "*.aspx"));
            }
        }
    }
}
