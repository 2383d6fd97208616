using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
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
    /// An order made on NewOrder with its products entered on OrderProduct (its opportunity made from the typed
    /// subject), listed on the customer's MoreOrderList, shown on ViewOrder and deleted from the list; an order
    /// without products refused. The customer is entered on CreateCustomer; his owner relation, which the salesman list
    /// reads, is entered by a step not joined, so it stands as a row.
    /// </summary>
    [Collection("site")]
    public class NewOrderTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public NewOrderTests(SiteFixture site)
        {
            this.site = site;
        }

        internal static string Value(string html, string name)
        {
            Match m = Regex.Match(html, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>");
            return System.Net.WebUtility.HtmlDecode(Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value);
        }

        internal static DataRow Row(string sql, params SqlParameter[] ps)
        {
            DataTable dt = null;
            db.LoadData(CommandType.Text, sql, ref dt, ps);
            return dt.Rows.Count == 0 ? null : dt.Rows[0];
        }

        /// <summary>A customer entered through the customer screen, made the administrator's (employee 1) on his owners' list.</summary>
        internal static string OwnedCustomer(WebFormsClient client, string name)
        {
            string cust = CreateCustomerTests.NewCustomer(client, name, "0755-61");
            client.Get("CustomerResource/SalesList.aspx?custkey=" + cust);   // the customer's owners, as the card opens them
            SalesOwnerTests.Add(client, "1", "1");
            return cust;
        }

        /// <summary>Back on a page left for a dialog of the same session (as the browser keeps the opener).</summary>
        private static void Back(WebFormsClient client, string html, Uri location)
        {
            typeof(WebFormsClient).GetProperty("Html").SetValue(client, html);
            typeof(WebFormsClient).GetProperty("Location").SetValue(client, location);
        }

        /// <summary>A new order of the customer with the given products (no, name, price, qty, net price); the save's page.</summary>
        internal static string SaveOrder(WebFormsClient client, string custKey, string opportunity, params string[][] products)
        {
            NewWithProducts(client, custKey, products);
            return client.Post(new Dictionary<string, string> { { "txtOppor", opportunity }, { "btnSave", "保存" } });
        }

        /// <summary>NewOrder for the customer, the given products entered on OrderProduct and listed (新增) on it.</summary>
        private static void NewWithProducts(WebFormsClient client, string custKey, params string[][] products)
        {
            client.Get("SalesBehavior/NewOrder.aspx?op=new&custkey=" + custKey);
            string html = client.Html;
            Uri location = client.Location;
            foreach (string[] p in products)
            {
                client.Get("SalesBehavior/OrderProduct.aspx?SearchType=single&&isUpdate=y&op=new");
                client.Post(new Dictionary<string, string> { { "txtPartNumber", p[0] }, { "txtproduct", p[1] }, { "txtPrice", p[2] },
                    { "txtQty", p[3] }, { "txtRealPrice", p[4] }, { "btnSave", "保存" } });
                Assert.Contains("returnValue=1;window.close();", client.Html);
            }
            Back(client, html, location);
            client.Post(new Dictionary<string, string> { { "btnNew", "新增" } });
        }

        /// <summary>A text file uploaded (上传) on the order's page: its form posted as multipart with the file.</summary>
        private static void Upload(WebFormsClient client, string fileName, string text)
        {
            HttpClient http = (HttpClient)typeof(WebFormsClient).GetField("http", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(client);
            Back(client, Studio.SchemeAttachmentTests.Post(http, client.Location.ToString(), client.Html, new Dictionary<string, string> { { "btnUpload", "上传" } },
                fileName, Encoding.UTF8.GetBytes(text), "RelatedFile"), client.Location);
        }

        /// <summary>The attachment links of the order's page: file name → its URL.</summary>
        private static Dictionary<string, string> Attachments(string html)
        {
            Dictionary<string, string> links = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Regex.Match(html, "<table[^>]*id=\"gvAttachment\".*?</table>", RegexOptions.Singleline).Value, "href=\"\\.\\./(UploadFiles/[^\"]+)\"[^>]*>([^<]+)<"))
                links[m.Groups[2].Value] = m.Groups[1].Value;
            return links;
        }

        /// <summary>Two orders (in progress and not audited; 2 of a product at 500 each) of a new customer named {prefix} entered on NewOrder:
        /// their numbers, and the saved order query for the customer.</summary>
        internal static string Orders(WebFormsClient client, string prefix, out string[] nos)
        {
            string custKey = NewOrderTests.OwnedCustomer(client, prefix);
            nos = new string[2];
            for (int n = 0; n < 2; n++)
            {
                NewOrderTests.SaveOrder(client, custKey, prefix + "商机", new[] { prefix + "P", "产品", "500", "2", "500" });
                nos[n] = NewOrderTests.Value(client.Html, "txtOrderNO");
            }
            return OrderQuery(client, prefix);
        }

        /// <summary>The order confirmed on its page (btnSubmitToComplete, which an order offers while its maker has no order flow:
        /// the administrator's department is left none on FlowSetting first); the page after it.</summary>
        internal static string Confirm(WebFormsClient client, string orderNo)
        {
            client.Get("FlowAudit/FlowSetting.aspx?from=0&dept=1");
            client.Post(new Dictionary<string, string> { { "orderFlow", "" }, { "chkOrderflow2", "on" }, { "btnSave", "保存" } });
            client.Get("SalesBehavior/NewOrder.aspx?op=view&key=" + orderNo);
            return client.Post(new Dictionary<string, string> { { "btnSubmitToComplete", "确认" } });
        }

        /// <summary>The confirmations done while AuditProcessInfo lets an order take effect on its confirmation (so the orders are in
        /// force), the setting put back after them.</summary>
        internal static void InForceOnConfirmation(WebFormsClient client, Action confirm)
        {
            string before = Convert.ToString(db.ExecuteScalar("SELECT SY_VALUE FROM SYSSLB WHERE SY_NO = 9"));
            Action<string> effect = flag =>
            {
                client.Get("SystemSetting/AuditProcessInfo.aspx");
                client.Post(new Dictionary<string, string> { { "btnUpate", "修改" } });
                client.Post(new Dictionary<string, string> { { "ddlOrderEffFlag", flag }, { "btnSave", "保存" } });
            };
            effect("0");
            try
            {
                confirm();
            }
            finally
            {
                effect(before);
            }
        }

        /// <summary>A saved query of the order module (30070) for the customer's name; its id.</summary>
        internal static string OrderQuery(WebFormsClient client, string custName)
        {
            client.Get("CustomerResource/AdvancedCustomSearch.aspx?ModuleID=30070");
            client.Post(new Dictionary<string, string> { { "txtSearchName", custName }, { "AdvancedSearchControl1$txtValue1", custName }, { "AdvancedSearchControl1$chkDisplay1", "on" }, { "btnSave", "保存" } });
            return Regex.Match(client.Html, "value=\"(\\d+)\">" + Regex.Escape(custName) + "<").Groups[1].Value;
        }

        [Fact]
        public void Order_SavedWithItsProducts_ListedViewedAndDeleted()
        {
            string name = "订" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = OwnedCustomer(client, name);
                SaveOrder(client, cust, name + "商机", new[] { "P1" + name, "甲" + name, "100", "2", "90" }, new[] { "P2" + name, "乙" + name, "50", "1", "50" });
                Assert.Contains("保存成功！", client.Html);
                string orderNo = Value(client.Html, "txtOrderNO");
                DataRow order = Row("SELECT SO_TOTAL, SO_SALES_NO, SO_ORDER_STATUS, R.SRF_SUBJECT FROM SALES_ORDER LEFT JOIN SALES_REFERRL R ON R.SRF_KEY = SO_REF_NO WHERE SO_ORDER_NO = @n",
                    new SqlParameter("@n", orderNo));
                Assert.Equal(230m, Convert.ToDecimal(order["SO_TOTAL"]));
                Assert.Equal(name + "商机", order["SRF_SUBJECT"].ToString());
                Assert.Equal("1", order["SO_ORDER_STATUS"].ToString());

                client.Get("SalesBehavior/MoreOrderList.aspx?custKey=" + cust);
                Assert.Contains(">" + orderNo + "<", client.Html);
                Assert.Contains("进行中", client.Html);

                client.Get("SalesBehavior/ViewOrder.aspx?key=" + orderNo);
                Assert.Contains("甲" + name, client.Html);
                Assert.Contains("乙" + name, client.Html);
                Assert.Equal("230.00", Value(client.Html, "txttotal"));

                client.Get("SalesBehavior/MoreOrderList.aspx?custKey=" + cust);
                client.Post(new Dictionary<string, string> { { "gvBusinessInfo$ctl02$ckbSelect", "on" }, { "btnDelete", "删除" } });
                Assert.DoesNotContain(">" + orderNo + "<", client.Html);
                Assert.Null(Row("SELECT 1 FROM SALES_ORDER_DETAIL WHERE SOD_ORDER_NO = @n", new SqlParameter("@n", orderNo)));
                Assert.Null(Row("SELECT 1 FROM SALES_ORDER WHERE SO_ORDER_NO = @n", new SqlParameter("@n", orderNo)));
            }
        }

        [Fact]
        public void OrderAttachment_MovedUnderItsName_MailedWithIt_AndASecondAddedOnTheEdit()
        {
            string name = "附" + Guid.NewGuid().ToString("N").Substring(0, 6), address = "order-" + name.Substring(1) + "@localhost";
            SendMail.SendMailHost.RunServers();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // the administrator's own mail server (UserInfo), through which the order's mail goes
                client.Get("SystemSetting/UserInfo.aspx");
                client.Post(new Dictionary<string, string> { { "btnUpdate", "修改" } });
                client.Post(new Dictionary<string, string> { { "txtTel", "021-6230" }, { "txtEmail", "admin@localhost" }, { "hfMailSettingRemark", "1" }, { "txtServer", "127.0.0.1" },
                    { "txtPort", "2525" }, { "txtLoginID", "crm" }, { "txtMailSetAddr", "crm@localhost" }, { "txtPassword", "crm" }, { "pwdState", "1" }, { "btnSave", "保存" } });
                try
                {
                    Assert.Contains("保存成功！", client.Html);
                    NewWithProducts(client, OwnedCustomer(client, name), new[] { "P" + name, "甲" + name, "100", "1", "100" });
                    Upload(client, "first.txt", "first " + name);
                    client.Post(new Dictionary<string, string> { { "txtOppor", name + "商机" }, { "txtEmail", address }, { "chkSendMail", "on" }, { "chkSendAtt", "on" }, { "btnSave", "保存" } });
                    Assert.Contains("保存成功！", client.Html);
                    string orderNo = Value(client.Html, "txtOrderNO"), first = Attachments(client.Html)["first.txt"];
                    Assert.Equal("first " + name, client.Get(first));
                    SendMail.SendMailHost.Mail mail = Assert.Single(SendMail.SendMailHost.MailsTo(address));
                    Assert.Contains(orderNo, mail.Subject);
                    Assert.Contains(first.Substring(first.LastIndexOf('/') + 1), mail.Body);
                    Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("first " + name)), mail.Body);

                    client.Get("SalesBehavior/NewOrder.aspx?op=edit&status=1&key=" + orderNo + "&rmdType=0");
                    Upload(client, "second.txt", "second " + name);
                    client.Post(new Dictionary<string, string> { { "btnSave", "保存" } });
                    Assert.Contains("保存成功！", client.Html);
                    Dictionary<string, string> links = Attachments(client.Get("SalesBehavior/NewOrder.aspx?op=view&key=" + orderNo));
                    Assert.Equal(new[] { "first.txt", "second.txt" }, links.Keys.OrderBy(k => k).ToArray());
                    Assert.Equal("first " + name, client.Get(links["first.txt"]));
                    Assert.Equal("second " + name, client.Get(links["second.txt"]));
                }
                finally
                {
                    // the seed's administrator again, without a mail server
                    db.ExecuteNonquery("DELETE FROM PERSONAL_MAIL_SETTING WHERE EMP_EMP_NO = N'1'");
                    db.ExecuteNonquery("UPDATE EMPLOYEE SET EMP_PHONE_NO = NULL, EMP_EMAIL = NULL, EMP_SEX_CD = NULL, EMP_ETHNIC_IND_CD = NULL WHERE EMP_EMP_NO = N'1'");
                }
            }
        }

        /// <summary>An order in force (confirmed while AuditProcessInfo lets an order take effect on its confirmation) made void with
        /// 作废 on its page: the void status is saved, not only shown.</summary>
        [Fact]
        public void OrderInForce_MadeVoid_IsSavedVoid()
        {
            string name = "废" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                SaveOrder(client, OwnedCustomer(client, name), name + "商机", new[] { "P" + name, "甲" + name, "100", "1", "100" });
                string orderNo = Value(client.Html, "txtOrderNO");
                InForceOnConfirmation(client, () => Confirm(client, orderNo));
                Func<string> status = () => Convert.ToString(db.ExecuteScalar("SELECT SO_ORDER_STATUS FROM SALES_ORDER WHERE SO_ORDER_NO = N'" + orderNo + "'"));
                Assert.Equal("8", status());

                client.Get("SalesBehavior/NewOrder.aspx?op=view&key=" + orderNo);
                client.Post(new Dictionary<string, string> { { "btnInvalid", "作废" } });
                Assert.Equal("9", status());
            }
        }

        [Fact]
        public void OrderWithoutProducts_IsRefusedWithTheCodesMessage()
        {
            string name = "订" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = OwnedCustomer(client, name);
                SaveOrder(client, cust, name + "商机");
                Assert.Contains("请添加订单产品！", client.Html);
                Assert.Null(Row("SELECT 1 FROM SALES_ORDER WHERE SO_CUST_KEY = @c", new SqlParameter("@c", cust)));
            }
        }
    }
}
