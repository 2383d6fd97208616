using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Lorrolio.CRMS.BLL.MarketingManagement;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>
    /// The figures behind the sales report's query panels (UC_Query_Sales, UC_Query_Analyse,
    /// UC_Query_SalesEmployeeAnalyse), through ReportLogic as the panels call it. Their host page
    /// (SalesReport) is not in this build. Orders are entered through OrderBLL, salesmen, customers and their group on
    /// their screens, the follow-ups (dated in 2020) as rows.
    /// </summary>
    [Collection("site")]
    public class SalesReportQueryTests
    {
        private static readonly SqlHelper Db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public SalesReportQueryTests(SiteFixture site)
        {
            this.site = site;
        }

        private static void Order(string no, string cust, string date, decimal total, int status)
        {
            Db.ExecuteNonqueryWithParam("DELETE FROM ORDERITEM WHERE ODIT_NO = @p; DELETE FROM ORDERMAST WHERE ODMT_NO = @p", new SqlParameter("@p", no));
            DataTable items = new DataTable();
            foreach (string c in new[] { "PRODUCTNUMBER", "PRODUCTNAME", "PRODUCTSPEC", "PRODUCTPRICE", "PRODUCTUNIT", "PRODUCTQTY", "PRODUCTUNITFLAG", "PRODUCTDIS", "PRODUCTTOTAL" })
                items.Columns.Add(c);
            items.Rows.Add("P-01", "Printer", "", total.ToString(), "pc", "1", "false", "1", total.ToString());
            Assert.True(new OrderBLL().insertOrder(no, "", "", cust, cust, "", "", "", "", "", "1", status, 0, 1, 1, 0, date, items));
        }

        /// <summary>Two salesmen (EmployeeInfo), three customers (CreateCustomer, given to them on the owners' list; the first in a
        /// customer group made on CreateCustomerGroup), orders of 2019 and 2020 and follow-ups; the salesmen's numbers and the group.</summary>
        private string[] Enter()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            string e1 = Lorrolio.CRMS.Tests.SystemSetting.EmployeeListTests.NewEmployee("Seller One"), e2 = Lorrolio.CRMS.Tests.SystemSetting.EmployeeListTests.NewEmployee("Seller Two");
            string[] c = new string[3];
            string group;
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                foreach (int i in new[] { 0, 1, 2 })
                {
                    c[i] = Lorrolio.CRMS.Tests.CustomerResource.CreateCustomerTests.NewCustomer(client, "Cust" + i + tag, "0755-79");
                    client.Get("CustomerResource/SalesList.aspx?custkey=" + c[i]);
                    Lorrolio.CRMS.Tests.CustomerResource.SalesOwnerTests.Add(client, i < 2 ? e1 : e2, "1");
                }
                group = Lorrolio.CRMS.Tests.MarketAnalysis.CustomerGroupTests.NewGroup(client, "RPT" + tag, "Cust0" + tag);
            }
            // The follow-ups as rows: their results lie in 2020, and the follow-up screen dates a result today.
            Db.ExecuteNonqueryWithParam("INSERT INTO SALES_LEAD (SL_KEY, SL_EMP_NO, SL_CUST_KEY, SL_STATUS, SL_RESULT_DT) VALUES (@t + N'1', @e1, @c1, 1, '2020-03-02'), (@t + N'2', @e1, @c1, 1, '2020-04-02'), (@t + N'3', @e1, @c2, 0, NULL), (@t + N'4', @e2, @c3, 1, '2020-05-02')",
                new SqlParameter("@t", "RPT" + tag), new SqlParameter("@e1", e1), new SqlParameter("@e2", e2), new SqlParameter("@c1", c[0]), new SqlParameter("@c2", c[1]), new SqlParameter("@c3", c[2]));
            Order("RPT-O1", c[0], "2020-03-10", 100m, 1);
            Order("RPT-O2", c[1], "2020-03-20", 50m, 1);
            Order("RPT-O3", c[2], "2020-05-05", 70m, 1);
            Order("RPT-O4", c[0], "2019-03-15", 30m, 1);
            Order("RPT-O5", c[0], "2020-03-12", 999m, 0);   // not concluded: counts nowhere
            return new[] { e1, e2, group };
        }

        private static object[] Row(DataTable table, int i, params string[] columns)
        {
            return columns.Select(c => table.Rows[i][c] is decimal d ? (object)Math.Round(d, 2) : table.Rows[i][c].ToString()).ToArray();
        }

        [Fact]
        public void SalesTotals_YearOnYear_AndSalesmen_AreComputedFromTheConcludedOrders()
        {
            string[] entered = Enter();
            ReportLogic report = new ReportLogic();

            // Sales totals by month (UC_Query_Sales): each month of the range, empty ones too; by customer group only its customers.
            DataTable months = report.GetSalesTotalData("Month", "2020-03-01", "2020-05-31", "");
            Assert.Equal(3, months.Rows.Count);
            Assert.Equal(new object[] { "3月份", 150m }, Row(months, 0, "Interval", "total"));
            Assert.Equal(new object[] { "4月份", 0m }, Row(months, 1, "Interval", "total"));
            Assert.Equal(new object[] { "5月份", 70m }, Row(months, 2, "Interval", "total"));
            Assert.Equal(100m, Convert.ToDecimal(report.GetSalesTotalData("Month", "2020-03-01", "2020-03-31", entered[2]).Rows[0]["total"]));
            DataTable quarters = report.GetSalesTotalData("Quarter", "2020-01-01", "2020-06-30", "");
            Assert.Equal(new object[] { "2020年1季度", 150m }, Row(quarters, 0, "Interval", "total"));
            Assert.Equal(new object[] { "2020年2季度", 70m }, Row(quarters, 1, "Interval", "total"));
            DataTable weeks = report.GetSalesTotalData("Week", "2020-03-08", "2020-03-21", "");
            Assert.Equal(new object[] { "第1周", 100m }, Row(weeks, 0, "Interval", "total"));
            Assert.Equal(new object[] { "第2周", 50m }, Row(weeks, 1, "Interval", "total"));

            // Year on year (UC_Query_Analyse passes the start a year early): March 2020 against March 2019.
            DataTable analyse = report.GetSalesAnalyseData("Month", "2019-03-01", "2020-05-31", "");
            Assert.Equal(3, analyse.Rows.Count);
            Assert.Equal(new object[] { "3月份", 30m, 150m }, Row(analyse, 0, "Interval", "PrecTotal", "SelfTotal"));
            Assert.Equal(new object[] { "5月份", 0m, 70m }, Row(analyse, 2, "Interval", "PrecTotal", "SelfTotal"));
            Assert.Equal(new object[] { "1季度", 30m, 150m }, Row(report.GetSalesAnalyseData("Quarter", "2019-01-01", "2020-03-31", ""), 0, "Interval", "PrecTotal", "SelfTotal"));

            // Salesmen (UC_Query_SalesEmployeeAnalyse's key list ends in a comma): customers followed up and customers who bought.
            DataTable salesmen = report.GetSalesEmployeeAnalyse(entered[0] + "," + entered[1] + ",", "2020-01-01", "2020-04-30");
            Assert.Equal(2, salesmen.Rows.Count);
            Assert.Equal(new object[] { "Seller One", "1", "2" }, Row(salesmen, 0, "employeeName", "trackCust", "factCust"));
            Assert.Equal(new object[] { "Seller Two", "0", "0" }, Row(salesmen, 1, "employeeName", "trackCust", "factCust"));
        }
    }
}
