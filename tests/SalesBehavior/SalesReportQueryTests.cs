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
    /// 012: the figures behind the sales report's query panels (UC_Query_Sales, UC_Query_Analyse,
    /// UC_Query_SalesEmployeeAnalyse), through ReportLogic as the panels call it. Their host page (021's
    /// SalesReport) is not in this build. Orders are entered through OrderBLL, customers, their group and
    /// the follow-ups (no screen in the build enters them) as rows.
    /// </summary>
    [Collection("site")]
    public class SalesReportQueryTests
    {
        private static readonly SqlHelper Db = SqlHelper.GetInstance();

        private static void Order(string no, string cust, string date, decimal total, int status)
        {
            Db.ExecuteNonqueryWithParam("DELETE FROM ORDERITEM WHERE ODIT_NO = @p; DELETE FROM ORDERMAST WHERE ODMT_NO = @p", new SqlParameter("@p", no));
            DataTable items = new DataTable();
            foreach (string c in new[] { "PRODUCTNUMBER", "PRODUCTNAME", "PRODUCTSPEC", "PRODUCTPRICE", "PRODUCTUNIT", "PRODUCTQTY", "PRODUCTUNITFLAG", "PRODUCTDIS", "PRODUCTTOTAL" })
                items.Columns.Add(c);
            items.Rows.Add("P-01", "Printer", "", total.ToString(), "pc", "1", "false", "1", total.ToString());
            Assert.True(new OrderBLL().insertOrder(no, "", "", cust, cust, "", "", "", "", "", "1", status, 0, 1, 1, 0, date, items));
        }

        /// <summary>Two salesmen, three customers (the first in group 9901), orders of 2019 and 2020 and follow-ups.</summary>
        private static void Enter()
        {
            foreach (string sql in new[] {
                "DELETE FROM SALES_LEAD WHERE SL_EMP_NO LIKE N'RPT-E%'", "DELETE FROM CUST_CUST_GRP_REL WHERE CGR_GRP_KEY = 9901",
                "DELETE FROM CUST WHERE CUST_KEY LIKE N'RPT-C%'", "DELETE FROM EMPLOYEE WHERE EMP_EMP_NO LIKE N'RPT-E%'",
                "INSERT INTO EMPLOYEE (EMP_EMP_NO, EMP_NAME, EMP_DEPT_NO) VALUES (N'RPT-E1', N'Seller One', 1), (N'RPT-E2', N'Seller Two', 1)",
                "INSERT INTO CUST (CUST_KEY, CUS_NM_LINE, CUS_EMP_ID) VALUES (N'RPT-C1', N'Cust One', N'RPT-E1'), (N'RPT-C2', N'Cust Two', N'RPT-E1'), (N'RPT-C3', N'Cust Three', N'RPT-E2')",
                "INSERT INTO CUST_CUST_GRP_REL (CGR_GRP_KEY, CGR_CUST_KEY) VALUES (9901, N'RPT-C1')",
                "INSERT INTO SALES_LEAD (SL_KEY, SL_EMP_NO, SL_CUST_KEY, SL_STATUS, SL_RESULT_DT) VALUES (N'RPT-L1', N'RPT-E1', N'RPT-C1', 1, '2020-03-02'), (N'RPT-L2', N'RPT-E1', N'RPT-C1', 1, '2020-04-02'), (N'RPT-L3', N'RPT-E1', N'RPT-C2', 0, NULL), (N'RPT-L4', N'RPT-E2', N'RPT-C3', 1, '2020-05-02')" })
                Db.ExecuteNonquery(sql);
            Order("RPT-O1", "RPT-C1", "2020-03-10", 100m, 1);
            Order("RPT-O2", "RPT-C2", "2020-03-20", 50m, 1);
            Order("RPT-O3", "RPT-C3", "2020-05-05", 70m, 1);
            Order("RPT-O4", "RPT-C1", "2019-03-15", 30m, 1);
            Order("RPT-O5", "RPT-C1", "2020-03-12", 999m, 0);   // not concluded: counts nowhere
        }

        private static object[] Row(DataTable t, int i, params string[] columns)
        {
            return columns.Select(c => t.Rows[i][c] is decimal d ? (object)Math.Round(d, 2) : t.Rows[i][c].ToString()).ToArray();
        }

        [Fact]
        public void SalesTotals_YearOnYear_AndSalesmen_AreComputedFromTheConcludedOrders()
        {
            Enter();
            ReportLogic report = new ReportLogic();

            // Sales totals by month (UC_Query_Sales): each month of the range, empty ones too; by customer group only its customers.
            DataTable months = report.GetSalesTotalData("Month", "2020-03-01", "2020-05-31", "");
            Assert.Equal(3, months.Rows.Count);
            Assert.Equal(new object[] { "3月份", 150m }, Row(months, 0, "Interval", "total"));
            Assert.Equal(new object[] { "4月份", 0m }, Row(months, 1, "Interval", "total"));
            Assert.Equal(new object[] { "5月份", 70m }, Row(months, 2, "Interval", "total"));
            Assert.Equal(100m, Convert.ToDecimal(report.GetSalesTotalData("Month", "2020-03-01", "2020-03-31", "9901").Rows[0]["total"]));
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
            DataTable salesmen = report.GetSalesEmployeeAnalyse("RPT-E1,RPT-E2,", "2020-01-01", "2020-04-30");
            Assert.Equal(2, salesmen.Rows.Count);
            Assert.Equal(new object[] { "Seller One", "1", "2" }, Row(salesmen, 0, "employeeName", "trackCust", "factCust"));
            Assert.Equal(new object[] { "Seller Two", "0", "0" }, Row(salesmen, 1, "employeeName", "trackCust", "factCust"));
        }
    }
}
