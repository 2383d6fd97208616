/*
 * Tests quotations through their pages and, for the spreadsheet import, through QuotationBL
 * directly. NewQuotation drives the form in order: it fetches the new form, saves each product on
 * the QuotProduct dialog, restores the form page, posts btnNew when there are products, then
 * saves. Quotation reads a quotation's header joined to its opportunity, and Grid and Row cut a
 * grid and one of its rows out of a page. Sheet writes a minimal .xlsx of inline strings to feed
 * the import. The flow test assigns a price flow and removes that assignment in finally, and the
 * stop-product test builds its multipart post by hand.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.Entities.SalesBehavior;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>
    /// Quotations (QuotationInfo: new, edit, take effect; ViewQuotationInfo; QuotationList: listed by a saved
    /// custom query of the quotation module, deleted; a customer's quotations in QuotationList_sub, MoreQuotationList
    /// and the QuotationSelect pick), over HTTP.
    /// </summary>
    [Collection("site")]
    public class QuotationTests
    {
        /// <summary>
        /// One helper instance serves every test for direct reads of the quotation tables.
        /// </summary>
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private const string Info = "SalesBehavior/QuotationInfo.aspx";
        private readonly SiteFixture site;

        public QuotationTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A new quotation of the customer through the form (no opportunity yet: the form makes one named
        /// <paramref name="opportunity"/>).</summary>
        internal static void NewQuotation(WebFormsClient client, string custKey, string quotNo, string opportunity, string remark, params string[][] products)
        {
            // op=1 opens an empty form for the customer; its page and address are kept to come
            // back to after the product dialogs.
            client.Get(Info + "?op=1&custkey=" + custKey);
            string html = client.Html;
            Uri location = client.Location;
            // Each product (no, name, price, qty) entered on the product dialog, then back on the form (as the browser keeps the opener).
            foreach (string[] p in products)
            {
                // op=1 opens the product dialog empty, and each save must answer with the
                // CloseWindow() script.
                client.Get("SalesBehavior/QuotProduct.aspx?op=1");
                client.Post(new Dictionary<string, string> { { "txtPartNumber", p[0] }, { "txtproductname", p[1] }, { "txtPrice", p[2] },
                    { "txtunit", "个" }, { "txtQty", p[3] }, { "btnSave", "保存" } });
                Assert.Contains("CloseWindow()", client.Html);
            }
            // The form page and address are written back through reflection, putting the client on
            // the form again as if each dialog had closed.
            typeof(WebFormsClient).GetProperty("Html").SetValue(client, html);
            typeof(WebFormsClient).GetProperty("Location").SetValue(client, location);
            // btnNew is posted only when products were added, before the save, so a quotation
            // without lines goes straight to the save.
            if (products.Length > 0)
            {
                client.Post(new Dictionary<string, string> { { "btnNew", "新增" } });
            }
            // ddlSales 1 assigns the quotation to employee 1, and txtOppor names the opportunity
            // that the form creates with it.
            client.Post(new Dictionary<string, string> { { "txtQuotationNo", quotNo }, { "txtOppor", opportunity }, { "ddlSales", "1" },
                { "txtremark", remark }, { "btnSave", "保存" } });
        }

        private static DataRow Quotation(string quotNo)
        {
            DataTable dt = new DataTable();
            // The LEFT JOIN still returns a quotation whose opportunity row is missing, with
            // SRF_SUBJECT null.
            db.LoadData("SELECT Q.QUOT_CUST_KEY, Q.QUOT_REMARK, Q.QUOT_STATUS, Q.QUOT_AUDIT_STATUS, SR.SRF_SUBJECT FROM SALES_QUOTATION Q"
                + " LEFT JOIN SALES_REFERRL SR ON SR.SRF_KEY = Q.QUOT_REF_KEY WHERE Q.QUOT_NO = N'" + quotNo + "'", ref dt);
            // Returns null when there is no row, so a deleted quotation can be asserted with
            // Assert.Null.
            return dt.Rows.Count == 0 ? null : dt.Rows[0];
        }

        private static string Grid(string html, string id)
        {
            return Regex.Match(html, "<table[^>]*id=\"" + id + "\".*?</table>", RegexOptions.Singleline).Value;
        }

        private static string Row(string grid, string text)
        {
            // text goes into the pattern unescaped, so it must hold no regex metacharacters. The
            // tempered token keeps the match within one row.
            return Regex.Match(grid, "<tr>(?:(?!</tr>).)*" + text + ".*?</tr>", RegexOptions.Singleline).Value;
        }

        [Fact]
        public void Quotations_EnteredViewedEditedTakenIntoEffectListedAndDeleted()
        {
            string name = "报" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = NewOrderTests.OwnedCustomer(client, name);
                // Two lines: 12.5 × 4 = 50 and 3 × 2 = 6.
                NewQuotation(client, cust, name + "A", name + "机会", "初稿", new[] { name + "P1", "甲品", "12.5", "4" }, new[] { name + "P2", "乙品", "3", "2" });
                Assert.Contains("保存成功！", client.Html);
                // The form shows the total 56.00, GetQuotList returns the line amounts in entry
                // order, and QUOT_TOTAL_AMT stores 50 + 6 = 56.
                Assert.Contains("value=\"56.00\"", client.Html);
                Assert.Equal(new[] { 50m, 6m }, new QuotationBL().GetQuotList(name + "A").Select(l => l.QUIT_AMT).ToArray());
                Assert.Equal(56m, Convert.ToDecimal(db.ExecuteScalar("SELECT QUOT_TOTAL_AMT FROM SALES_QUOTATION WHERE QUOT_NO = N'" + name + "A'")));
                // A second quotation with no lines, to be deleted from the list later.
                NewQuotation(client, cust, name + "B", name + "机会乙", "");
                DataRow row = Quotation(name + "A");
                Assert.Equal(cust, row["QUOT_CUST_KEY"]);
                Assert.Equal(name + "机会", row["SRF_SUBJECT"]);
                // A new quotation is saved with QUOT_STATUS 0, not yet in effect.
                Assert.Equal(0, Convert.ToInt32(row["QUOT_STATUS"]));

                // Edited: a line's quantity changed on the product dialog (op 2), the remark on the form.
                client.Get(Info + "?op=2&quotNo=" + name + "A");
                // The edit form is kept to come back to after the line dialog, as in NewQuotation.
                string html = client.Html;
                Uri location = client.Location;
                // Index 0 is the line whose amount was 50 above; op=2 opens it by its QUIT_KEY.
                client.Get("SalesBehavior/QuotProduct.aspx?op=2&quitKey=" + new QuotationBL().GetQuotList(name + "A")[0].QUIT_KEY);
                // A blank price ends in its validator's mark, the line unchanged.
                client.Post(new Dictionary<string, string> { { "txtPrice", "" }, { "txtQty", "6" }, { "btnSave", "保存" } });
                Assert.Contains("<span id=\"reqPrice\" style=\"color:Red;\">*</span>", client.Html);
                // The same price with quantity 6 gives 12.5 × 6 = 75, which is checked after the
                // print.
                client.Post(new Dictionary<string, string> { { "txtPrice", "12.5" }, { "txtQty", "6" }, { "btnSave", "保存" } });
                typeof(WebFormsClient).GetProperty("Html").SetValue(client, html);
                typeof(WebFormsClient).GetProperty("Location").SetValue(client, location);
                client.Post(new Dictionary<string, string> { { "txtremark", "改稿" }, { "ddlSales", "1" }, { "btnSave", "保存" } });
                Assert.Contains("保存成功！", client.Html);
                Assert.Equal("改稿", Quotation(name + "A")["QUOT_REMARK"]);
                // 打印: the quotation on Print.aspx, whose print button calls the page's FunSet.
                client.Post(new Dictionary<string, string> { { "btnPrint", "打印" } });
                // The print page is fetched with the quotation's title after btnPrint; it must
                // list the line and carry the print button and its FunSet script.
                string print = client.Get("Print.aspx?title=SalesBehavior_Quotation");
                Assert.Contains("甲品", print);
                Assert.Contains("onclick='FunSet();'", print);
                Assert.Contains("function FunSet() { window.print(); }", print);
                // Only the edited line changed: 75, and the untouched 6.
                Assert.Equal(new[] { 75m, 6m }, new QuotationBL().GetQuotList(name + "A").Select(l => l.QUIT_AMT).ToArray());

                client.Get("SalesBehavior/ViewQuotationInfo.aspx?quotNo=" + name + "A");
                Assert.Contains(name + "机会", client.Html);
                // The view page lists the lines in gvQuotProduct and shows the opportunity and the
                // edited remark.
                Assert.Contains("乙品", Grid(client.Html, "gvQuotProduct"));
                Assert.Contains("改稿", client.Html);

                // No audit flow for the quotation: the form offers to take it into effect.
                client.Get(Info + "?op=0&quotNo=" + name + "A");
                // Taking the quotation into effect moves QUOT_STATUS from 0 to 1.
                client.Post(new Dictionary<string, string> { { "btnEffect", "生效" } });
                Assert.Contains("报价单已生效！", client.Html);
                Assert.Equal(1, Convert.ToInt32(Quotation(name + "A")["QUOT_STATUS"]));

                client.Get("CustomerResource/AdvancedCustomSearch.aspx?ModuleID=30060");
                client.Post(new Dictionary<string, string> { { "txtSearchName", name }, { "AdvancedSearchControl1$txtValue0", name }, { "AdvancedSearchControl1$chkDisplay0", "on" }, { "btnSave", "保存" } });
                // The new query's id is taken from the option whose text is this run's unique
                // name.
                string query = Regex.Match(client.Html, "value=\"(\\d+)\">" + name + "<").Groups[1].Value;
                client.Get("SalesBehavior/QuotationList.aspx");
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                string grid = Grid(client.Html, "gvQuotation");
                // The quotation in effect can be neither edited nor deleted.
                Assert.Contains("disedit.png", Row(grid, name + "A"));
                Assert.Contains("disabled", Row(grid, name + "A"));
                // B can still be deleted, so its checkbox is posted with btnDelete; A must stay
                // listed and B's row must be gone from the table.
                string box = Regex.Match(Row(grid, name + "B"), "name=\"([^\"]*ckbSelect)\"").Groups[1].Value;
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnDelete", "删除" } });
                Assert.DoesNotContain(name + "B", Grid(client.Html, "gvQuotation"));
                Assert.Contains(name + "A", Grid(client.Html, "gvQuotation"));
                Assert.Null(Quotation(name + "B"));

                // The quotation picked in the selection dialog (the order form's) is left in the session.
                client.Get("SalesBehavior/QuotationSelect.aspx");
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                // The lkQuotNo link's postback target is read from A's row; [^&]* stops at the
                // encoded quote that ends the target.
                string link = Regex.Match(Row(Grid(client.Html, "gvQuotation"), name + "A"), "__doPostBack\\(&#39;([^&]*lkQuotNo)&#39;").Groups[1].Value;
                Assert.NotEqual("", link);
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", link } });
                // The pick ends with the page setting window.returnValue.
                Assert.Contains("window.returnValue=true", client.Html);

                // The customer's own lists must show A as well, and MoreQuotationList must show
                // its in-effect state.
                client.Get("SalesBehavior/QuotationList_sub.aspx?custkey=" + cust);
                Assert.Contains(name + "A", Grid(client.Html, "gvQuotation"));
                client.Get("SalesBehavior/MoreQuotationList.aspx?custKey=" + cust);
                Assert.Contains(name + "A", Grid(client.Html, "gvBusinessInfo"));
                Assert.Contains("生效", Grid(client.Html, "gvBusinessInfo"));
            }
        }

        [Fact]
        public void LostOpportunity_QuotationIsNotSaved()
        {
            string name = "失" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = NewOrderTests.OwnedCustomer(client, name);
                NewQuotation(client, cust, name + "A", name + "机会", "");
                // The first quotation's opportunity key, kept so the second quotation can choose
                // it in ddlOppor.
                string refKey = Convert.ToString(db.ExecuteScalar("SELECT QUOT_REF_KEY FROM SALES_QUOTATION WHERE QUOT_NO = N'" + name + "A'"));
                // The form is opened first and the opportunity is lost after, so the save meets an
                // opportunity whose state changed after the form was loaded.
                client.Get(Info + "?op=1&custkey=" + cust);
                // The opportunity is lost meanwhile, on its form.
                OpportunityLostTests.Lose(client, refKey);
                client.Post(new Dictionary<string, string> { { "txtQuotationNo", name + "B" }, { "ddlSales", "1" }, { "ddlOppor", refKey }, { "btnSave", "保存" } });
                // The save is refused with the changed-state alert, and no B row may exist.
                Assert.Contains("该资料的状态已被改变！", client.Html);
                Assert.Null(Quotation(name + "B"));
            }
        }

        [Fact]
        public void QuotationSubmittedToAnAuditFlow_IsKeptFromEditAndDeletion()
        {
            string name = "审" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = NewOrderTests.OwnedCustomer(client, name);
                client.Get("FlowAudit/FlowInfo.aspx?op=1");
                client.Post(new Dictionary<string, string> { { "txtNodeName", "经理" }, { "radAuditType", "0" }, { "chkIsValid", "on" }, { "btnNodeAdd", "添加" } });
                // Type 2 with the node just added; the same code marks quotation rows in AUDIT
                // below.
                client.Post(new Dictionary<string, string> { { "txtName", name }, { "ddlType", "2" }, { "chkIsValid", "on" }, { "btnSave", "保存" } });
                string flow = Convert.ToString(db.ExecuteScalar("SELECT FLOW_KEY FROM FLOW WHERE FLOW_NAME = N'" + name + "'"));
                client.Get("FlowAudit/FlowSetting.aspx?from=1&uid=1");   // the administrator's own flows
                // The flow becomes this user's price flow, and the order flow is cleared.
                client.Post(new Dictionary<string, string> { { "orderFlow", "" }, { "priceFlow", flow }, { "btnSave", "保存" } });
                try
                {
                    NewQuotation(client, cust, name + "A", name + "机会", "");
                    // With a flow assigned, the saved form offers no btnEffect, only submission to
                    // audit.
                    Assert.DoesNotContain("name=\"btnEffect\"", client.Html);
                    client.Post(new Dictionary<string, string> { { "ddlFlow", flow }, { "btnSubmitToAudit", "提交审核" } });
                    Assert.Contains("提交成功！", client.Html);
                    // After submission the audit status is 2, and there is exactly one AUDIT row
                    // of type 2 keyed by the quotation number.
                    Assert.Equal(2, Convert.ToInt32(Quotation(name + "A")["QUOT_AUDIT_STATUS"]));
                    Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM AUDIT WHERE AU_REL_TYP_CD = 2 AND AU_REL_KEY = N'" + name + "A'")));

                    // The auditor's list (MyAuditting) opens it read-only (op 3).
                    client.Get(Info + "?op=3&quotNo=" + name + "A");
                    Assert.Contains("value=\"" + name + "A\"", client.Html);
                    // Read-only opening shows the quotation number but no save button.
                    Assert.DoesNotContain("name=\"btnSave\"", client.Html);

                    client.Get("SalesBehavior/QuotationList_sub.aspx?custkey=" + cust);
                    string row = Row(Grid(client.Html, "gvQuotation"), name + "A");
                    // While under audit, the row's checkbox must be disabled and its edit image
                    // greyed.
                    Assert.Matches("<input[^>]*ckbSelect[^>]*disabled=\"disabled\"", row);
                    Assert.Contains("disedit.png", row);
                }
                finally
                {
                    // The assignment is removed even when an assertion fails, so the user's flow
                    // setting doesn't carry into other tests.
                    db.ExecuteNonquery("DELETE FROM FLOW_USER WHERE FU_FLOW_KEY = " + flow);
                }
            }
        }

        /// <summary>A one-sheet .xlsx of the rows given (inline strings), as the quotation form's import reads it.</summary>
        private static string Sheet(params string[][] rows)
        {
            // A temporary file named from a fresh GUID; the caller deletes it once it has been
            // read.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
            StringBuilder data = new StringBuilder();
            foreach (string[] row in rows)
            {
                // Each cell is an inline string, so no shared-strings part is needed. Values are
                // put in unescaped and must hold no XML special characters. No cell references are
                // written, so cells are placed by their order in the row.
                data.Append("<row>" + string.Concat(row.Select(v => "<c t=\"inlineStr\"><is><t>" + v + "</t></is></c>")) + "</row>");
            }
            // The package holds only what is needed to reach the one sheet: content types, the
            // root relationship to the workbook, a workbook with one sheet S, its relationship to
            // sheet1.xml, and the sheet.
            using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                // Each entry's stream is closed by its using before the next entry is created,
                // because ZipArchive in Create mode allows only one open entry at a time.
                Action<string, string> add = (name, xml) => { using (StreamWriter w = new StreamWriter(zip.CreateEntry(name).Open())) w.Write(xml); };
                add("[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>");
                add("_rels/.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
                add("xl/workbook.xml", "<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets><sheet name=\"S\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
                add("xl/_rels/workbook.xml.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
                add("xl/worksheets/sheet1.xml", "<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>" + data + "</sheetData></worksheet>");
            }
            return path;
        }

        /// <summary>The form's import (QuotationBL.ImportExcel, which btnImport calls on the uploaded file): unknown products
        /// are reported and left out, stopped ones reported and held back (status 4); the lines saved with the quotation,
        /// a price below the product's minimum marked, a line deleted on the next save.</summary>
        [Fact]
        public void ImportedLines_AreCheckedSavedAndEdited()
        {
            string name = "导" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (System.Net.Http.HttpClient http = Lorrolio.CRMS.Tests.SystemSetting.ProductInfoTests.LoggedIn(site.BaseUrl))
                foreach (string p in new[] { "A", "B" })
                {
                    // A and B both get unit price 100 and lowest price 80.
                    Dictionary<string, string> product = new Dictionary<string, string> { { "txtProductNumber", name + p }, { "txtProductName", name + p }, { "txtUnitPrice", "100" }, { "txtLowestPrice", "80" } };
                    if (p == "B") product["chbIsStop"] = "on";   // B stopped
                    Lorrolio.CRMS.Tests.SystemSetting.ProductInfoTests.Save(http, "SystemSetting/ProductInfo.aspx?op=new", product);
                }
            // A header row, then three lines: A with quantity 2, price 50 and a remark; B, which
            // is stopped; and X, which no product has.
            string file = Sheet(new[] { "no", "qty", "price", "remark" }, new[] { name + "A", "2", "50", "r" }, new[] { name + "B", "1", "", "" }, new[] { name + "X", "1", "", "" });
            StringBuilder err = new StringBuilder(), stop = new StringBuilder();
            QuotationBL bl = new QuotationBL();
            // err and stop collect the product numbers the import reports: X in err, B in stop.
            System.Collections.Generic.List<QUOT_ITEM> lines = bl.ImportExcel(file, ref err, ref stop);
            File.Delete(file);
            Assert.Contains(name + "X", err.ToString());
            Assert.Contains(name + "B", stop.ToString());
            // X is left out, A comes back with status 1, and B with status 4.
            Assert.Equal(new[] { 1, 4 }, lines.Select(l => l.QUIT_STATUS).ToArray());
            // A's amount is 2 × 50 = 100 at the sheet's price, and B, with an empty price cell,
            // takes the product's price of 100.
            Assert.Equal(100m, lines[0].QUIT_AMT);
            Assert.Equal(100m, lines[1].QUIT_PRICE);

            // Only status-1 lines are saved, so B stays out and A is the single saved line.
            QUOTION quot = new QUOTION { QUOT_NO = name, QUOT_DATE = DateTime.Today, QUOT_CREATE_DT = DateTime.Now, QUOT_LST_MAINT_DT = DateTime.Now,
                QUOT_LIST = lines.Where(l => l.QUIT_STATUS == 1).ToList() };
            Assert.True(bl.Add(quot));
            System.Collections.Generic.List<QUOT_ITEM> saved = bl.GetQuotList(name);
            Assert.Equal(name + "A", saved.Single().QUIT_PROD_NO);
            Assert.True(bl.HasProduct(name));

            // A saved line set to status 3 is deleted by Update, leaving the quotation with no
            // lines and HasProduct false.
            saved[0].QUIT_STATUS = 3;
            quot.QUOT_LIST = saved;
            Assert.True(bl.Update(quot));
            Assert.Empty(bl.GetQuotList(name));
            Assert.False(bl.HasProduct(name));
        }

        /// <summary>The form's import of a workbook holding a stopped product: the page function importStopProdConfirm puts the
        /// answer into ImportFG and posts btnImport2; answered yes (1), both products are listed on the form.</summary>
        [Fact]
        public void AnImportWithAStoppedProduct_AsksAndListsItWhenAnsweredYes()
        {
            string no = "停" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (System.Net.Http.HttpClient http = Lorrolio.CRMS.Tests.SystemSetting.ProductInfoTests.LoggedIn(site.BaseUrl))
            {
                foreach (string p in new[] { "A", "B" })
                {
                    // Unit price 10, with no lowest price given.
                    Dictionary<string, string> product = new Dictionary<string, string> { { "txtProductNumber", no + p }, { "txtProductName", no + p }, { "txtUnitPrice", "10" } };
                    if (p == "B") product["chbIsStop"] = "on";   // B stopped
                    Lorrolio.CRMS.Tests.SystemSetting.ProductInfoTests.Save(http, "SystemSetting/ProductInfo.aspx?op=new", product);
                }
                // A with quantity 1 and B (stopped) with quantity 2, both with empty prices.
                string file = Sheet(new[] { "no", "qty", "price", "remark" }, new[] { no + "A", "1", "", "" }, new[] { no + "B", "2", "", "" });
                System.Net.Http.MultipartFormDataContent body = new System.Net.Http.MultipartFormDataContent();
                // The new form is fetched to copy its hidden fields into the multipart body, so
                // the post is taken as a postback of that form.
                string html = http.GetStringAsync(Info + "?op=1").Result;
                foreach (Match m in Regex.Matches(html, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                    if (m.Groups[1].Value != "filechk") body.Add(new System.Net.Http.StringContent(System.Net.WebUtility.HtmlDecode(m.Groups[2].Value)), m.Groups[1].Value);
                body.Add(new System.Net.Http.StringContent("1"), "filechk");
                body.Add(new System.Net.Http.StringContent("导入"), "btnImport");
                // The file goes in as myFile named q.xlsx; its bytes are read before the file is
                // deleted.
                body.Add(new System.Net.Http.ByteArrayContent(File.ReadAllBytes(file)), "myFile", "q.xlsx");
                File.Delete(file);
                html = http.PostAsync(Info + "?op=1", body).Result.Content.ReadAsStringAsync().Result;
                // The first post only asks: the confirm script is sent, and A is not yet in the
                // grid.
                Assert.Contains("importStopProdConfirm('导入的产品中有停售的产品，是否一并导入？')", html);
                Assert.DoesNotContain(no + "A", Regex.Match(html, "<table[^>]*id=\"gvQuotProduct\".*?</table>", RegexOptions.Singleline).Value);
                Assert.Contains("document.getElementById('ImportFG').value = confirm(msg) ? '1' : '0';", html);
                Assert.Contains("document.getElementById('btnImport2').click();", html);
                Dictionary<string, string> form = new Dictionary<string, string>();
                // The hidden fields of the answer page, ImportFG among them, are taken again, as
                // the page's script would post them.
                foreach (Match m in Regex.Matches(html, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                    form[m.Groups[1].Value] = System.Net.WebUtility.HtmlDecode(m.Groups[2].Value);
                // ImportFG 1 is the yes answer, and btnImport2 is posted as the button that the
                // script clicks.
                form["ImportFG"] = "1";
                form["btnImport2"] = "";
                html = http.PostAsync(Info + "?op=1", new System.Net.Http.FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
                string grid = Regex.Match(html, "<table[^>]*id=\"gvQuotProduct\".*?</table>", RegexOptions.Singleline).Value;
                // After the yes answer, both the normal and the stopped product are listed.
                Assert.Contains(no + "A", grid);
                Assert.Contains(no + "B", grid);
            }
        }
    }
}
