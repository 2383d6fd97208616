/*
 * Checks three print pages against records entered without a screen. EnterOrder saves an order
 * with two items through OrderBLL, and the contract test saves a contract over such an order
 * through ContractBLL. The quotation test inserts its master and item rows with SQL. Each test
 * loads the print page with the record's number and reads single cells by id through Cell. The
 * order and contract pages are then posted back through their export button to check the exported
 * markup. Every setup first deletes rows with the same numbers, so reruns find one copy of each
 * record.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.BLL.MarketingManagement;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketingManagement
{
    /// <summary>
    /// The print pages of an order (with its Excel export), a contract (with its Word export) and a
    /// quotation. No screen in the build enters orders, contracts or quotations yet: the orders and the
    /// contract are entered through their business classes (OrderBLL, ContractBLL), the quotation as rows.
    /// </summary>
    [Collection("site")]
    public class PrintTests
    {
        private readonly SiteFixture site;

        public PrintTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Cell(string html, string id)
        {
            // Returns the text from the opening tag of the td with this id up to the next tag. The
            // result is empty when no such cell exists or the cell starts with markup. The id goes
            // into the pattern unescaped, so it must hold no regex characters.
            return Regex.Match(html, "<td id=\"" + id + "\"[^>]*>([^<]*)<").Groups[1].Value;
        }

        /// <summary>An order of the admin (employee 1) for a customer, with two items, as CreateOrder saves it.</summary>
        private static void EnterOrder(string orderNo)
        {
            // Both deletes share one parameter, and the items go before the master.
            SqlHelper.GetInstance().ExecuteNonqueryWithParam("DELETE FROM ORDERITEM WHERE ODIT_NO = @p; DELETE FROM ORDERMAST WHERE ODMT_NO = @p", new SqlParameter("@p", orderNo));
            DataTable items = new DataTable();
            // All columns are untyped strings; the item totals 270 (100 × 3 at 0.9) and 100 (50 ×
            // 2) make the 370.00 the print page sums.
            foreach (string c in new[] { "PRODUCTNUMBER", "PRODUCTNAME", "PRODUCTSPEC", "PRODUCTPRICE", "PRODUCTUNIT", "PRODUCTQTY", "PRODUCTUNITFLAG", "PRODUCTDIS", "PRODUCTTOTAL" })
                items.Columns.Add(c);
            items.Rows.Add("P-01", "Printer", "A4", "100", "pc", "3", "false", "0.9", "270");
            items.Rows.Add("P-02", "Toner", "black", "50", "box", "2", "false", "1", "100");
            Assert.True(new OrderBLL().insertOrder(orderNo, "", "", "PRT-C1", "Print Customer", "1 Main St", "East", "Harbour", "200000", "555-0100",
                "1", 0, 0, 1, 2, 0, "", items));
        }

        [Fact]
        public void AnOrder_PrintsWithItsItemsAndTotal_AndExportsToExcel()
        {
            // Two orders exist, so the page must show the one named in the query string.
            EnterOrder("PRT-O1");
            EnterOrder("PRT-O2");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("MarketingManagement/Prints/PrintOrder.aspx?orderNumber=PRT-O1");
                Assert.Equal("本公司", Cell(client.Html, "tdCompany"));
                Assert.Equal("PRT-O1", Cell(client.Html, "tdOrderNo"));
                // The employee number 1 saved with the order is shown as the user name admin.
                Assert.Equal("admin", Cell(client.Html, "tdOrderEmpNo"));
                Assert.Equal("Print Customer", Cell(client.Html, "tdCustName"));
                Assert.Equal("未送审", Cell(client.Html, "tdOrderStatus"));
                // The address cell joins state, city and street with no separator.
                Assert.Equal("EastHarbour1 Main St", Cell(client.Html, "tdCustAddr"));
                Assert.Equal("现金", Cell(client.Html, "tdPay"));
                // The total is the sum of the item totals, 270 + 100 = 370.
                Assert.Equal("合计：370.00", Cell(client.Html, "tdTotalAmt"));
                Assert.Contains(">Printer<", client.Html);
                Assert.Contains(">Toner<", client.Html);

                // Posting the export button returns the page markup itself, with a non-breaking
                // space before each cell value.
                client.Post(new Dictionary<string, string> { { "btnToExcel", "导出EXCEL" } });
                Assert.Contains("<td id=\"tdOrderNo\" align=\"left\">&nbsp;PRT-O1<", client.Html);
                Assert.DoesNotContain("btnToExcel", client.Html);   // the buttons and the state are stripped from the sheet
                Assert.DoesNotContain("btnprint", client.Html);
                Assert.DoesNotContain("__VIEWSTATE", client.Html);
            }
        }

        [Fact]
        public void AContract_PrintsWithItsOrderItemsAndPayments_AndExportsToWord()
        {
            // The contract's SC_ORDER_NO names this order, and the contract page lists that
            // order's items.
            EnterOrder("PRT-O3");
            SqlHelper db = SqlHelper.GetInstance();
            db.ExecuteNonquery("DELETE FROM SALES_CONT_PAY WHERE SCP_SC_NO = N'PRT-SC1'; DELETE FROM SALES_CONTRACT WHERE SC_NO = N'PRT-SC1'");
            DataTable mast = ContractBLL.GetContractMastDataTable(true);
            DataRow m = mast.Rows[0];
            // SC_SIGNED_EMP_NAME holds the employee number 1, which the page shows as admin. The
            // content has a line break and angle brackets to test how it is rendered.
            m["SC_NO"] = "PRT-SC1"; m["SC_CONT_NAME"] = "Supply contract"; m["SC_SIGNED_DT"] = new DateTime(2026, 12, 1); m["SC_CONT_EFFE_DT"] = new DateTime(2026, 12, 2);
            m["SC_SIGNED_EMP_NAME"] = "1"; m["SC_SIGNED_AUTH_EMP_NAME"] = "Buyer Boss"; m["SC_SIGNED_ADDR"] = "Harbour"; m["SC_ORDER_NO"] = "PRT-O3";
            m["SC_TOTAL_AMT"] = 370m; m["SC_CONT_CONTENT"] = "line one\r\nline <two>"; m["SC_CONT_STATUS_CD"] = 1;
            DataTable pay = ContractBLL.GetPaymentModeDataTable(false);
            // 60% and 40% of 370 give 222 and 148, the amounts the payment rows show.
            pay.Rows.Add(null, null, null, 60.0, 222m, new DateTime(2026, 12, 10));
            pay.Rows.Add(null, null, null, 40.0, 148m, new DateTime(2027, 1, 10));
            Assert.True(ContractBLL.Save(mast, pay, null, "admin"));

            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("MarketingManagement/Prints/PrintContract.aspx?No=PRT-SC1");
                Assert.Equal("Supply contract", Cell(client.Html, "td_SC_CONT_NAME"));
                Assert.Equal("admin", Cell(client.Html, "td_SC_SIGNED_EMP_NAME"));
                Assert.Equal("PRT-O3", Cell(client.Html, "td_OrderNo"));
                Assert.Equal("370.00", Cell(client.Html, "td_SC_TOTAL_AMT"));
                // The content is HTML-encoded and its CRLF turned into a break tag, so the
                // brackets stay text while the line break renders.
                Assert.Contains("line one<br />line &lt;two&gt;", client.Html);
                Assert.Contains(">Printer<", client.Html);                        // the order's items
                // Each payment amount is written into a two-column cell with two decimals.
                Assert.Contains("<td align=center colspan=\"2\" >222.00</td>", client.Html);
                Assert.Contains("<td align=center colspan=\"2\" >148.00</td>", client.Html);

                // The Word export is posted through the same btnToExcel button with another
                // caption, and its markup keeps the same cells.
                client.Post(new Dictionary<string, string> { { "btnToExcel", "导出Word" } });
                Assert.Contains("<td id=\"td_OrderNo\" align=\"left\">&nbsp;PRT-O3<", client.Html);
                Assert.DoesNotContain("btnprint", client.Html);

                // Without a contract number only the company header is filled.
                client.Get("MarketingManagement/Prints/PrintContract.aspx");
                // Without a No parameter the header cell is still filled.
                Assert.Equal("本公司", Cell(client.Html, "tdCompany"));
                Assert.Equal("", Cell(client.Html, "td_SC_CONT_NAME"));
            }
        }

        [Fact]
        public void AQuotation_PrintsItsItemsAndTheirSum()
        {
            SqlHelper db = SqlHelper.GetInstance();
            db.ExecuteNonquery("DELETE FROM QUOTITEM WHERE QUIT_NO = N'PRT-Q1'; DELETE FROM QUOTMAST WHERE QUOT_NO = N'PRT-Q1'");
            // QUOT_CREATE_BY 1 shows as admin. The subtotals 300 and 100, plus the Paper row whose
            // QUIT_STOT is NULL, give the 400.00 checked below.
            db.ExecuteNonqueryWithParam(@"INSERT INTO QUOTMAST (QUOT_NO, QUOT_CUST_KEY, QUOT_CUST_NAME, QUOT_ADDR, QUOT_STATE, QUOT_CITY, QUOT_ZIP, QUOT_PHONE, QUOT_CREATE_BY, QUOT_CREATE_DT)
 VALUES (N'PRT-Q1', N'PRT-C1', N'Print Customer', N'1 Main St', N'East', N'Harbour', N'200000', N'555-0100', N'1', @dt);
 INSERT INTO QUOTITEM (QUIT_NO, QUIT_SEQ, QUIT_SKNAME, QUIT_PRICE, QUIT_QTY, QUIT_STOT, QUIT_PAYMODE, QUIT_PAYTERM) VALUES
 (N'PRT-Q1', 1, N'Printer', 100, 3, 300, 1, 1), (N'PRT-Q1', 2, N'Toner', 50, 2, 100, 2, 2), (N'PRT-Q1', 3, N'Paper', 5, 1, NULL, 1, 2)",
                new SqlParameter("@dt", new DateTime(2026, 12, 5)));
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // QuotNo selects the quotation whose master and items are printed.
                client.Get("MarketingManagement/Prints/PrintQuot.aspx?QuotNo=PRT-Q1");
                Assert.Equal("PRT-Q1", Cell(client.Html, "tdQuotNo"));
                Assert.Equal("admin", Cell(client.Html, "tdEmpName"));
                Assert.Equal("EastHarbour1 Main St", Cell(client.Html, "tdCustAddr"));
                Assert.Contains(">Toner<", client.Html);
                Assert.Equal("合计：400.00", Cell(client.Html, "tdTotalAmt"));   // a missing subtotal counts 0
            }
        }
    }
}
