using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>
    /// The sales chances: the list (Sales.aspx) with its search and delete, the new/edit dialog
    /// (CreateNewSale.aspx) and the view (ViewSales.aspx). Customers and their contacts are entered
    /// as rows (no customer screen of the build enters them).
    /// </summary>
    [Collection("site")]
    public class SalesChanceTests
    {
        private const string List = "SalesBehavior/SalesChance/Sales.aspx";
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public SalesChanceTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string seller;

        /// <summary>The salesman Chance Seller, entered on EmployeeInfo once; his number.</summary>
        internal static string Seller
        {
            get { return seller ?? (seller = Lorrolio.CRMS.Tests.SystemSetting.EmployeeListTests.NewEmployee("Chance Seller")); }
        }

        /// <summary>A customer named 客户KEY with one contact (张三, 0755-1), entered on CreateCustomer and given to the salesman
        /// Chance Seller on the owners' list, by a client of its own.</summary>
        internal static string NewCustomer()
        {
            const string uc = "CreateCustomer1$";
            using (WebFormsClient client = WebFormsClient.LoggedIn("http://127.0.0.1:" + (Environment.GetEnvironmentVariable("SITE_PORT") ?? "8080") + "/"))
            {
                client.Get("CustomerResource/CustomerManage/CreateCustomer.aspx");
                string key = Regex.Match(Regex.Match(client.Html, "<input[^>]*name=\"" + Regex.Escape(uc) + "txtPersonalCustID\"[^>]*>").Value, "value=\"([^\"]*)\"").Groups[1].Value;
                client.Post(new Dictionary<string, string> { { uc + "txtName", "客户" + key }, { uc + "txtLinkman", "张三" }, { uc + "txtCustPhone", "0755-1" },
                    { uc + "txtLinkmanPhone", "0755-1" }, { uc + "hdnCity", "深圳" }, { uc + "txtAddress", "深圳市" }, { uc + "btnSave", "x" } });
                client.Get("CustomerResource/SalesList.aspx?custkey=" + key);
                SalesOwnerTests.Add(client, Seller, "1");
                return key;
            }
        }

        /// <summary>The customer's contact (the one NewCustomer enters); his key.</summary>
        internal static string Contact(string custKey)
        {
            return Convert.ToString(db.ExecuteScalar("SELECT MIN(CCM_KEY) FROM CUST_CONTACTMAN WHERE CCM_CUST_KEY = N'" + custKey + "'"));
        }

        private static string Alert(string html)
        {
            return Regex.Match(html, "alert\\('([^']*)'\\)").Groups[1].Value;
        }

        /// <summary>The new-chance dialog as the customer's pages open it (CustKey), the chance given to an employee as the
        /// employee dialog leaves him (the customer's salesman Chance Seller unless said otherwise); returns the page after saving.</summary>
        internal static string Create(WebFormsClient client, string custKey, string theme, string amount, string employee = null)
        {
            employee = employee ?? Seller;
            client.Get("SalesBehavior/SalesChance/CreateNewSale.aspx?CustKey=" + custKey);
            return client.Post(new Dictionary<string, string> { { "ddlCustomer", custKey }, { "hidEmployeeID", employee }, { "txtTheme", theme }, { "txtWill", "有意购买" },
                { "txtDescription", theme + "的描述" }, { "ddlImportance", "1" }, { "txtIntending", amount }, { "txtPercent", "60" }, { "ddlPhase", "0" }, { "btnAdd", "保存" } });
        }

        /// <summary>The list searched by customer name: the data rows' cells as text.</summary>
        private static List<string> Search(WebFormsClient client, string custKey)
        {
            client.Get(List);
            client.Post(new Dictionary<string, string> { { "txtCustomer", "客户" + custKey }, { "drpPhase", "" }, { "btnSearch", "查询" } });
            List<string> rows = new List<string>();
            foreach (Match row in Regex.Matches(client.Html, "<tr>(.*?)</tr>", RegexOptions.Singleline))
                if (row.Value.Contains("chkSingleSelect"))
                    rows.Add(Regex.Replace(Regex.Replace(row.Groups[1].Value, "<[^>]*>", "|"), "\\s*\\|[\\s|]*", "|"));
            return rows;
        }

        /// <summary>The customer's chances: their numbers.</summary>
        internal static List<string> Chances(string custKey)
        {
            DataTable dt;
            db.LoadData(CommandType.Text, "SELECT SRF_NO FROM SALES_REFERRL WHERE SRF_CUST_KEY = @k", out dt, new SqlParameter("@k", custKey));
            return dt.Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToList();
        }

        [Fact]
        public void NewChancesAreListedEditedAndViewed()
        {
            string first = NewCustomer(), second = NewCustomer();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Assert.Contains("ShowConform('')", Create(client, first, "打印机采购", "5000"));
                Assert.Contains("ShowConform('')", Create(client, second, "复印机采购", "800"));

                List<string> rows = Search(client, first);
                Assert.Single(rows);
                Assert.Contains("|打印机采购|客户" + first + "|Chance Seller|有意购买|5000.00|60 %|未完成|销售机会|", rows[0]);
                Assert.Contains("|复印机采购|客户" + second + "|Chance Seller|", Search(client, second)[0]);

                // Edit: the customer stays, the phase and amount change; the dialog now offers the follow-up.
                string no = Chances(first)[0];
                client.Get("SalesBehavior/SalesChance/CreateNewSale.aspx?operate=Edit&salesNum=" + no);
                Assert.Contains("value=\"5000.00\" name=\"txtIntending\"", client.Html);
                Assert.Contains("TrackInfo.aspx&amp;operate=Create&amp;SaleCustNo=" + first, client.Html);
                client.Post(new Dictionary<string, string> { { "ddlImportance", "2" }, { "txtIntending", "6000" }, { "ddlPhase", "1" }, { "btnAdd", "保存" } });
                Assert.Equal("更新成功", Alert(client.Html));

                string view = Regex.Replace(Regex.Replace(client.Get("SalesBehavior/SalesChance/ViewSales.aspx?salesNum=" + no), "<[^>]*>", "|"), "\\s*\\|[\\s|]*", "|");
                Assert.Contains("|机会编号|" + no + "|机会主题|打印机采购|客户名称|客户" + first + "|联系人|张三|联系电话|0755-1|地址|深圳市|个人客户|来电|所属人|Chance Seller|", view);
                Assert.Contains("|重要级别|中|预计金额|6,000.00|可能性|60|%|销售阶段|销售跟踪|", view);
            }
        }

        [Fact]
        public void ASecondOpenChanceOfTheCustomerIsRefused()
        {
            string cust = NewCustomer();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Create(client, cust, "打印机采购", "5000");
                string html = Create(client, cust, "再一个", "100");
                Assert.Equal("该客户的销售机会尚未完成,新建失败!", Alert(html));
                Assert.Contains("DisableCreateSale()", html);
                Assert.Single(Chances(cust));
            }
        }

        [Fact]
        public void AChanceNothingUsesIsDeleted()
        {
            string cust = NewCustomer();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Create(client, cust, "打印机采购", "", "");   // given to nobody: a sales manager may delete it
                Assert.Single(Search(client, cust));
                client.Post(new Dictionary<string, string> { { "gvResult$ctl02$chkSingleSelect", "on" }, { "drpPhase", "" }, { "btnDelete", "删除" } });
                Assert.Equal("删除成功", Alert(client.Html));   // COMMON_MESSAGE_DELETE, the success text
                Assert.Empty(Search(client, cust));
            }
        }

        [Fact]
        public void TheViewOffersTheAssignOnlyForAChanceGivenToNobody()
        {
            string given = NewCustomer(), free = NewCustomer();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Create(client, given, "打印机采购", "5000");
                Create(client, free, "复印机采购", "800", "");
                Func<string, string> assign = cust => Regex.Match(client.Get("SalesBehavior/SalesChance/ViewSales.aspx?salesNum=" + Chances(cust)[0]), "<input[^>]*name=\"btnAssign\"[^>]*>").Value;
                Assert.Contains("disabled", assign(given));
                Assert.DoesNotContain("disabled", assign(free));
            }
        }
    }
}
