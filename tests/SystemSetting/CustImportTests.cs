/*
 * Exercises the customer import pages with real HTTP posts. An .xls built by
 * ImportProductInfoTests.Workbook is uploaded to ImportConfig; the mapping page's hidden fields
 * are then posted back with a hand-written column mapping, and ImportMapped imports and names its
 * batch in an IMN_MAINID link. Hidden carries each page's hidden inputs forward, Configure does
 * the upload step, and Import chains both for other test classes. Results are checked in the HTML,
 * in CUST, CUST_CONTACTMAN and CUST_EMP_REL, and in the batch's Import_Main row and details.
 * StandardImport posts to ImportInfo instead, which has no mapping step.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// The customer import wizard: ImportConfig (the file and the repeat settings) → ImportMapped (file columns mapped to
    /// customer and contact fields) → ImportTip (the counts), the batch then listed on ImportItem; a customer that exists
    /// by name is not imported and is named in the batch's log; a file that is no .xls gives the page's message.
    /// ImportInfo imports the standard format at once: a row without a name is named, an existing customer is named or,
    /// when overwriting is chosen, changed.
    /// </summary>
    [Collection("site")]
    public class CustImportTests
    {
        private readonly SiteFixture site;

        public CustImportTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Collects every hidden input of a page into a form dictionary with its HTML-decoded
        /// value, so the next post carries the page's state; an input without a value maps to an
        /// empty string, and a name seen twice keeps the last value. The pattern only matches
        /// inputs written with type, name and id in that order.
        /// </summary>
        internal static Dictionary<string, string> Hidden(string html)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(html, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\"(?: value=\"([^\"]*)\")?"))
                form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
            return form;
        }

        /// <summary>Posts ImportConfig with the file, the first row a title, repeats judged by name and not imported.</summary>
        private static string Configure(HttpClient http, byte[] file, string name)
        {
            MultipartFormDataContent body = new MultipartFormDataContent();
            // The hidden fields come from a fresh GET, so the upload posts that page's own state.
            Dictionary<string, string> form = Hidden(http.GetStringAsync("SystemSetting/ImportConfig.aspx?ModuleName=CUST").Result);
            // These fields make the choices named above; hdnEscOwner makes admin the owner, which
            // the first test finds in CUST_EMP_REL.
            foreach (var kv in new Dictionary<string, string> { { "chkIsHaveTitle", "on" }, { "chkCustName", "on" }, { "ddlYesOrNo", "0" }, { "ddlMatch", "1" },
                { "ddlRelationType", "1" }, { "hdnEscOwner", "admin" }, { "txtRelationMgr", "" }, { "txtErrorNum", "0" }, { "KYbtnNext", "下一步" } })
                form[kv.Key] = kv.Value;
            foreach (var kv in form)
                body.Add(new StringContent(kv.Value, Encoding.UTF8), kv.Key);
            // The file goes last as the flUpload part, with the part name and the file name quoted
            // by hand in the header.
            ByteArrayContent content = new ByteArrayContent(file);
            content.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("form-data") { Name = "\"flUpload\"", FileName = "\"" + name + "\"" };
            body.Add(content);
            // Blocks on Result and returns the mapping page, or the page with its message when the
            // file is refused.
            return http.PostAsync("SystemSetting/ImportConfig.aspx?ModuleName=CUST", body).Result.Content.ReadAsStringAsync().Result;
        }

        /// <summary>Customers (name, phone 5559, contact name+联; a name repeated is logged, not imported) imported from the file through the wizard, owned
        /// by admin, the mapping saved under the mapper's name if one is given; the batch's number.</summary>
        internal static string Import(HttpClient http, string file, string mapper, params string[] names)
        {
            // The first row holds the titles, which the title setting makes the page skip; each
            // name then gets phone 5559 and its name plus 联 as contact, so a name given twice
            // yields a row that is logged.
            List<string[]> rows = new List<string[]> { new[] { "公司", "电话", "联系人" } };
            foreach (string name in names) rows.Add(new[] { name, "5559", name + "联" });
            Dictionary<string, string> form = Hidden(Configure(http, ImportProductInfoTests.Workbook(rows.ToArray()), file));
            // Entries are split by #, each starting index|title|field: column 0 goes to
            // CUS_NM_LINE and column 1 to CUS_PHONE_NO of CUST, column 2 to CCM_NAME of
            // CUST_CONTACTMAN.
            form["hiddenField"] = "0|公司|CUS_NM_LINE|0|CUST|2|200#1|电话|CUS_PHONE_NO|0|CUST|2|100#2|联系人|CCM_NAME|0|CUST_CONTACTMAN|2|100";
            form["btnImport"] = "导入";
            // With a null mapper the mapping is not saved.
            if (mapper != null)
            {
                form["chkIsMapper"] = "on";
                form["txtMapName"] = mapper;
            }
            string html = http.PostAsync("SystemSetting/ImportMapped.aspx", new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
            // The batch number is read from the IMN_MAINID link of the result page, or is an empty
            // string when no link is there.
            return Regex.Match(html, "IMN_MAINID=([0-9]+)").Groups[1].Value;
        }

        [Fact]
        public void CustomersAreImportedThroughTheWizard_AnExistingNameIsLoggedNotImported()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            HttpClient http = ProductInfoTests.LoggedIn(site.BaseUrl);
            // Three rows under the titles, the third repeating the first's name, so two customers
            // are imported and sheet row 4 is logged.
            byte[] book = ImportProductInfoTests.Workbook(new[] {
                new[] { "公司", "电话", "联系人" },
                new[] { "导入甲" + tag, "5550" + tag, "张" + tag },
                new[] { "导入乙" + tag, "5551", "" },
                new[] { "导入甲" + tag, "5552", "" } });

            string html = Configure(http, book, "custs.xls");
            // The mapping page shows the file's titles and rows, and offers the customer name
            // field among the options.
            Assert.Contains(">公司<", html);
            Assert.Contains("导入甲" + tag, html);
            Assert.Contains("<option value='CUS_NM_LINE|0|CUST|2|200'>客户名称</option>", html);

            Dictionary<string, string> form = Hidden(html);
            form["hiddenField"] = "0|公司|CUS_NM_LINE|0|CUST|2|200#1|电话|CUS_PHONE_NO|0|CUST|2|100#2|联系人|CCM_NAME|0|CUST_CONTACTMAN|2|100";
            form["btnImport"] = "导入";
            form["chkIsMapper"] = "on";
            form["txtMapName"] = "方案" + tag;
            html = http.PostAsync("SystemSetting/ImportMapped.aspx", new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
            // 成功 2 笔 counts the two distinct names; the repeated row is not counted as a success.
            Assert.Contains("导入完成：成功 2 笔，失败", html);
            string mainId = Regex.Match(html, "IMN_MAINID=([0-9]+)").Groups[1].Value;

            SqlHelper db = SqlHelper.GetInstance();
            // One query joins the customer to its contact and its owner, proving that phone,
            // contact name and the admin owner all came from the one row.
            Assert.Equal("5550" + tag + "|张" + tag + "|admin", Convert.ToString(db.ExecuteScalar(
                "SELECT C.CUS_PHONE_NO + '|' + M.CCM_NAME + '|' + R.CER_EMP_NO FROM CUST C JOIN CUST_CONTACTMAN M ON M.CCM_CUST_KEY = C.CUST_KEY JOIN CUST_EMP_REL R ON R.CER_CUST_KEY = C.CUST_KEY WHERE C.CUS_NM_LINE = N'导入甲" + tag + "'")));
            // The batch holds two detail rows, one for each imported customer.
            Assert.Equal(2, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(1) FROM Import_Main_Detail WHERE IMD_MAIN_ID = " + mainId)));
            // The log names the repeat by its sheet row: the titles are row 1, so the third data
            // row is 第4行.
            Assert.Contains("第4行：客户“导入甲" + tag + "”", Convert.ToString(db.ExecuteScalar("SELECT IMN_REMARK FROM Import_Main WHERE IMN_MAINID = " + mainId)));
            // ImportItem lists the batch; the & after the number keeps a longer number from
            // matching.
            Assert.Contains("IMN_MAINID=" + int.Parse(mainId) + "&", http.GetStringAsync("SystemSetting/ImportItem.aspx").Result);

            // The saved mapper is offered on the next file's mapping page; choosing it asks the host for its columns (file column → field).
            string mapper = Regex.Match(Configure(http, book, "custs.xls"), "<option value=\"(\\d+)\">方案" + tag + "</option>").Groups[1].Value;
            // The mapper's columns come back as itemid, the file column index, and text, the field
            // it feeds.
            string columns = http.GetStringAsync("AutoCompleteAsyn.aspx?type=getmapperdetails&words=" + mapper).Result;
            Assert.Contains("{\"itemid\":\"0\",\"text\":\"CUS_NM_LINE\"}", columns);
            Assert.Contains("{\"itemid\":\"2\",\"text\":\"CCM_NAME\"}", columns);

            // A .csv name with bytes that are no workbook is refused at the upload step.
            Assert.Contains("请选择正确的文件 (.xls)！", Configure(http, Encoding.UTF8.GetBytes("a,b"), "custs.csv"));
            http.Dispose();
        }

        [Fact]
        public void AWordInAWholeNumberColumn_IsLoggedNotImported()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            HttpClient http = ProductInfoTests.LoggedIn(site.BaseUrl);
            // Row 2 has the whole number 2 under 客户类型, row 3 a word.
            byte[] book = ImportProductInfoTests.Workbook(new[] {
                new[] { "公司", "客户类型" }, new[] { "类型甲" + tag, "2" }, new[] { "类型乙" + tag, "大客户" } });
            Dictionary<string, string> form = Hidden(Configure(http, book, "custs.xls"));
            // Only two columns are mapped; the second goes to CUS_TYP_CD.
            form["hiddenField"] = "0|公司|CUS_NM_LINE|0|CUST|2|200#1|客户类型|CUS_TYP_CD|0|CUST|1|0";
            form["btnImport"] = "导入";
            string html = http.PostAsync("SystemSetting/ImportMapped.aspx", new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
            string mainId = Regex.Match(html, "IMN_MAINID=([0-9]+)").Groups[1].Value;

            SqlHelper db = SqlHelper.GetInstance();
            // Only the row with a number is imported; the word is logged by row and column as
            // 第3行第2列, the title row being row 1.
            Assert.Equal(2, Convert.ToInt32(db.ExecuteScalar("SELECT CUS_TYP_CD FROM CUST WHERE CUS_NM_LINE = N'类型甲" + tag + "'")));
            Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(1) FROM CUST WHERE CUS_NM_LINE = N'类型乙" + tag + "'")));
            Assert.Contains("第3行第2列：须为整数。", Convert.ToString(db.ExecuteScalar("SELECT IMN_REMARK FROM Import_Main WHERE IMN_MAINID = " + mainId)));
            http.Dispose();
        }

        /// <summary>
        /// Posts a workbook to ImportInfo with repeats judged by name and no owner; overWrite is
        /// sent as ddlYesOrNo, where 0 names an existing customer and skips it and 1 changes it.
        /// The file part is named myFile and always sent as custs.xls.
        /// </summary>
        private static string StandardImport(HttpClient http, byte[] file, string overWrite)
        {
            MultipartFormDataContent body = new MultipartFormDataContent();
            Dictionary<string, string> form = Hidden(http.GetStringAsync("SystemSetting/ImportInfo.aspx").Result);
            foreach (var kv in new Dictionary<string, string> { { "chkCustName", "on" }, { "ddlMatch", "1" }, { "ddlYesOrNo", overWrite }, { "hdnEscOwner", "" }, { "btnImport", "导入" } })
                form[kv.Key] = kv.Value;
            foreach (var kv in form)
                body.Add(new StringContent(kv.Value, Encoding.UTF8), kv.Key);
            ByteArrayContent content = new ByteArrayContent(file);
            content.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("form-data") { Name = "\"myFile\"", FileName = "\"custs.xls\"" };
            body.Add(content);
            return http.PostAsync("SystemSetting/ImportInfo.aspx", body).Result.Content.ReadAsStringAsync().Result;
        }

        [Fact]
        public void StandardFormatIsImported_ExistingCustomersAreNamedOrOverwritten()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            HttpClient http = ProductInfoTests.LoggedIn(site.BaseUrl);
            // The title row of the standard format, which ImportInfo reads without any mapping
            // step.
            string[] title = { "客户名称", "电话", "电子邮件", "地址", "联系人", "手机", "备注" };
            string html = StandardImport(http, ImportProductInfoTests.Workbook(new[] { title,
                new[] { "标准甲" + tag, "111", "a@x.cn", "上海", "张" + tag, "139", "" }, new[] { "", "222", "", "", "", "", "" } }), "0");
            Assert.Contains("第3行：客户名称不能为空！", html);
            Assert.Contains("导入完成！", html);
            SqlHelper db = SqlHelper.GetInstance();
            string sql = "SELECT C.CUS_PHONE_NO + '|' + M.CCM_NAME FROM CUST C JOIN CUST_CONTACTMAN M ON M.CCM_CUST_KEY = C.CUST_KEY WHERE C.CUS_NM_LINE = N'标准甲" + tag + "'";
            Assert.Equal("111|张" + tag, Convert.ToString(db.ExecuteScalar(sql)));

            // The same name with a new phone and every other cell blank.
            byte[] again = ImportProductInfoTests.Workbook(new[] { title, new[] { "标准甲" + tag, "333", "", "", "", "", "" } });
            html = StandardImport(http, again, "0");
            Assert.Contains("第2行：客户“标准甲" + tag + "”已存在！", html);
            // With overwriting off nothing is imported, and the page says so.
            Assert.Contains("没有导入任何资料！", html);
            Assert.Contains("导入完成！", StandardImport(http, again, "1"));
            // After overwriting the phone is 333, while the contact still holds the first import's
            // name.
            Assert.Equal("333|张" + tag, Convert.ToString(db.ExecuteScalar(sql)));
            http.Dispose();
        }
    }
}
