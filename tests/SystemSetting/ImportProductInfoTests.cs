/*
 * Tests the product import page with workbooks built in memory. Workbook writes a minimal Office
 * Open XML package: the content-types part, the package and workbook relationships, a workbook
 * naming one sheet, and a sheet of inline-string cells. Import fetches the page, copies its hidden
 * fields into a multipart form, adds the import button and the file as myFile, and returns the
 * response. The test imports the same workbook twice, then a CSV and an empty upload, and checks
 * the page's messages and the PRODUCT rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Security;
using System.Text;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// ImportProductInfo: products imported from an Excel workbook (a title row, then number, name, class, spec,
    /// unit, price; the class named as ProductInfo offers it); a row without a name and a row whose number exists are left out and named; a file that is no
    /// workbook and no file at all give the page's warnings.
    /// </summary>
    [Collection("site")]
    public class ImportProductInfoTests
    {
        private readonly SiteFixture site;

        public ImportProductInfoTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A workbook of one sheet with these rows of text cells.</summary>
        internal static byte[] Workbook(string[][] rows)
        {
            StringBuilder sheet = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?><worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>");
            foreach (string[] row in rows)
            {
                sheet.Append("<row>");
                // Inline strings (t="inlineStr") keep each text inside its cell, so no
                // shared-strings part is needed. SecurityElement.Escape turns &, <, > and quotes
                // into entities.
                foreach (string cell in row)
                    sheet.Append("<c t=\"inlineStr\"><is><t>").Append(SecurityElement.Escape(cell)).Append("</t></is></c>");
                sheet.Append("</row>");
            }
            sheet.Append("</sheetData></worksheet>");
            // leaveOpen true keeps the stream usable after the archive is disposed. Disposal
            // writes the zip's central directory, so ToArray must come after the using block.
            MemoryStream stream = new MemoryStream();
            using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
            {
                // [Content_Types] declares the types, _rels/.rels points at xl/workbook.xml, and
                // the workbook's relationships map rId1 to worksheets/sheet1.xml.
                Dictionary<string, string> parts = new Dictionary<string, string> {
                    { "[Content_Types].xml", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>" },
                    { "_rels/.rels", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>" },
                    { "xl/workbook.xml", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets><sheet name=\"Sheet1\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>" },
                    { "xl/_rels/workbook.xml.rels", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>" },
                    { "xl/worksheets/sheet1.xml", sheet.ToString() } };
                // UTF8Encoding(false) writes no byte-order mark before the XML declaration that
                // states UTF-8.
                foreach (KeyValuePair<string, string> part in parts)
                    using (StreamWriter writer = new StreamWriter(zip.CreateEntry(part.Key).Open(), new UTF8Encoding(false)))
                        writer.Write(part.Value);
            }
            return stream.ToArray();
        }

        private static string Import(HttpClient http, byte[] file, string name)
        {
            // The page is fetched first so the post can carry its hidden state fields, as a
            // browser's would.
            string html = http.GetStringAsync("SystemSetting/ImportProductInfo.aspx").Result;
            MultipartFormDataContent body = new MultipartFormDataContent();
            // Matches hidden inputs written in the order name, id, value, and HTML-decodes their
            // values, which the page writes encoded in the attribute.
            foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(html, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                body.Add(new StringContent(System.Net.WebUtility.HtmlDecode(m.Groups[2].Value), Encoding.UTF8), m.Groups[1].Value);
            body.Add(new StringContent("导入", Encoding.UTF8), "btnImport");
            ByteArrayContent content = new ByteArrayContent(file);
            // Name and file name are given with their quotes, because the header writes them as
            // they are set.
            content.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("form-data") { Name = "\"myFile\"", FileName = "\"" + name + "\"" };
            body.Add(content);
            // .Result blocks on each task in turn, so the call returns the finished response body.
            return http.PostAsync("SystemSetting/ImportProductInfo.aspx", body).Result.Content.ReadAsStringAsync().Result;
        }

        [Fact]
        public void ProductsAreImported_RowsWithoutNameOrWithATakenNumberAreNamed()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            HttpClient http = ProductInfoTests.LoggedIn(site.BaseUrl);
            // The title row counts as row 1 in the messages. The data rows are 2 (no class), 3
            // (class 服务) and 4 (no name), so the nameless row is reported as 第4行.
            byte[] book = Workbook(new[] {
                new[] { "产品编号", "产品名称", "类别", "规格", "包装", "单价" },
                new[] { "IM" + tag + "1", "导入甲", "", "A4", "", "12.5" },
                new[] { "IM" + tag + "2", "导入乙", "服务", "A3", "", "8" },
                new[] { "IM" + tag + "3", "", "", "", "", "1" } });
            string html = Import(http, book, "products.xls");
            Assert.Contains("第4行：产品名称不能为空！", html);
            Assert.Contains("导入完成！", html);
            SqlHelper db = SqlHelper.GetInstance();
            // The cast shows the price with two decimals, so the 12.5 from the sheet reads back as
            // 12.50.
            Assert.Equal("导入甲|A4|12.50", Convert.ToString(db.ExecuteScalar("SELECT PROD_NAME + '|' + PROD_SPEC + '|' + CAST(PROD_UNIT_PRICE AS nvarchar(20)) FROM PRODUCT WHERE PROD_PROD_NO = N'IM" + tag + "1'")));
            // Only the rows from sheet rows 2 and 3 were stored.
            Assert.Equal(2, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(1) FROM PRODUCT WHERE PROD_PROD_NO LIKE N'IM" + tag + "%'")));
            // The class given by name is stored as its id, which the test expects to be 3.
            Assert.Equal(3, Convert.ToInt32(db.ExecuteScalar("SELECT PROD_CLASS_ID FROM PRODUCT WHERE PROD_PROD_NO = N'IM" + tag + "2'")));

            // On the second import every number is taken: the first refusal is reported for row 2,
            // and the page says nothing was imported.
            html = Import(http, book, "products.xls");
            Assert.Contains("第2行：产品编号“IM" + tag + "1”已存在！", html);
            Assert.Contains("没有导入任何资料！", html);

            // Bytes that are no workbook, under a .csv name, draw the format warning, which is
            // carried in a title attribute.
            Assert.Contains("title=\"文件格式错误，请选择Excel文件！\"", Import(http, Encoding.UTF8.GetBytes("a,b"), "products.csv"));
            // An empty body with an empty file name counts as no file chosen.
            Assert.Contains("title=\"请选择要导入的文件！\"", Import(http, new byte[0], ""));
            http.Dispose();
        }
    }
}
