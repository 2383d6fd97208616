/*
 * Business layer for quotations over QuotionDA that also produces files and mail. ToHtml renders
 * the header fields and item rows as HTML-encoded tables with localized labels. Convert2Html wraps
 * that markup in a page saved as a temp_ file under the quotation upload folder, SendMail uses the
 * same markup as the mail body, and DelTempFile deletes every temp_ file in that folder. Export
 * builds a DataTable with the same nine columns for Excel, and ImportExcel reads a spreadsheet
 * into new QUOT_ITEM rows checked against ProductListBL. The list page size comes from system
 * settings on each call.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.SalesBehavior;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SalesBehavior;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.SalesBehavior
{
    /// <summary>
    /// 业务逻辑类 QuotationBL (报价单)
    /// </summary>
    public class QuotationBL
    {
        private readonly QuotionDA dal = new QuotionDA();

        /// <summary>
        /// 按报价单号取报价单，没有时返回null
        /// </summary>
        public QUOTION GetModel(string quotNo)
        {
            return dal.GetModel(quotNo);
        }

        /// <summary>
        /// 报价单号是否存在
        /// </summary>
        public bool CheckQuotationNo(string quotNo)
        {
            // The full quotation is loaded just to test whether it exists.
            return dal.GetModel(quotNo) != null;
        }

        /// <summary>
        /// 订单号是否存在
        /// </summary>
        public bool OrderExists(string orderNo)
        {
            // The check goes straight to OrderDAL, so it looks at orders, not quotations.
            return new OrderDAL().GetOrderModel(orderNo) != null;
        }

        /// <summary>
        /// 报价单的产品 (订单由报价单带入产品时用)
        /// </summary>
        public System.Data.DataTable GetItems(string quotNo)
        {
            return dal.GetItemTable(quotNo);
        }
        /// 新增报价单与其产品明细 (QUOT_LIST)
        /// </summary>
        public bool Add(QUOTION model)
        {
            // Success is whatever the data layer reports; this class adds no validation.
            return dal.Add(model);
        }

        /// <summary>
        /// 修改报价单与其产品明细 (QUOT_LIST 中新增、修改、删除的)
        /// </summary>
        public bool Update(QUOTION model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// 删除报价单、其产品明细与附件记录
        /// </summary>
        public void Delete(string quotNo)
        {
            // The quotation and its items are removed first, then its attachment records, found by
            // quotation number plus the quotation attachment type.
            dal.Delete(quotNo);
            new AttachmentBl().DeleteRel(quotNo, (int)ConstantEnum.attType.QUATTACH);
        }

        /// <summary>
        /// 报价单的产品明细
        /// </summary>
        public List<QUOT_ITEM> GetQuotList(string quotNo)
        {
            return dal.GetItems(quotNo);
        }

        /// <summary>
        /// 由客制查询的条件值组成查询条件 UQ_WhereString (报价单模块的可查询列：7141 报价单号、7142 客户名称、7143 业务员)
        /// </summary>
        public void GetCondition(UserQuery userQuery, int moduleId)
        {
            StringBuilder where = new StringBuilder();
            if (userQuery.ListUserQueryDetail != null)
            {
                foreach (UserQueryDetail detail in userQuery.ListUserQueryDetail)
                {
                    if (string.IsNullOrEmpty(detail.UQD_ColumnValue))
                    {
                        continue;
                    }
                    string value = detail.UQD_ColumnValue.Replace("'", "''");
                    switch (detail.UQD_ColumnID)
                    {
                        case 7141:
                            where.Append(" AND Q.QUOT_NO LIKE N'%" + value + "%'");
                            break;
                        case 7142:
                            where.Append(" AND CU.CUS_NM_LINE LIKE N'%" + value + "%'");
                            break;
                        case 7143:
                            where.Append(" AND E.EMP_NAME LIKE N'%" + value + "%'");
                            break;
                    }
                }
            }
            userQuery.UQ_WhereString = where.ToString();
        }

        /// <summary>
        /// 报价单列表第 pageIndex 页 (条件 strWhere 以 " AND " 起首)，总笔数填入 recordCount
        /// </summary>
        public DataTable GetList(int pageIndex, string strWhere, string strSort, ref int recordCount, string empNo)
        {
            // The page size comes from ListPageSize, not from the caller.
            return dal.GetList(strWhere, strSort, empNo, pageIndex, ListPageSize, out recordCount);
        }

        /// <summary>
        /// 同上，不按员工看与客户的关系
        /// </summary>
        public DataTable GetList(int pageIndex, string strWhere, out int recordCount, string strSort)
        {
            // This passes an empty employee number to the same data-layer query.
            return dal.GetList(strWhere, strSort, string.Empty, pageIndex, ListPageSize, out recordCount);
        }

        /// <summary>
        /// 全部报价单的审批状态与其审批单的状态 (QUOT_NO、QUOT_AUDIT_STATUS、AU_STAT_CD)
        /// </summary>
        public DataTable GetQuotations()
        {
            return dal.GetQuotations();
        }

        /// <summary>
        /// 改报价单的审批状态
        /// </summary>
        public bool SetAuditStatus(string quotNo, int status)
        {
            return dal.SetAuditStatus(quotNo, status);
        }

        /// <summary>
        /// 改报价单的单据状态
        /// </summary>
        public bool SetStatus(string quotNo, int status)
        {
            return dal.SetStatus(quotNo, status);
        }

        /// <summary>
        /// 是否设了报价低于最低售价的提醒 (SYS_INFO 27 的第二项：订单,报价,合同)
        /// </summary>
        public bool LessThanRemind()
        {
            SysInfo info = new SysInfoBL().Select((int)ConstantEnum.SysInfo.NotAllowOrderPriceLtMinimumPrice);
            if (info == null || string.IsNullOrEmpty(info.Sys_Value))
            {
                return false;
            }
            // Example: "1,1,0" gives values[1] equal to "1", so the result is true. A single value
            // "1" has length 1 and gives false.
            string[] values = info.Sys_Value.Split(',');
            return values.Length > 1 && values[1] != "0";
        }

        /// <summary>
        /// 报价单是否有低于最低售价的产品
        /// </summary>
        public bool HasProduct(string quotNo)
        {
            return dal.HasProductBelowMiniPrice(quotNo);
        }

        /// <summary>
        /// 删除报价单画面上传而未随报价单保存的附件与打印的临时文件 (~/UploadFiles/Quotation/temp_*)
        /// </summary>
        public void DelTempFile()
        {
            // MapPath needs a live request. Without one, HttpContext.Current is null and this
            // throws NullReferenceException.
            string path = HttpContext.Current.Server.MapPath("~/UploadFiles/Quotation");
            if (!Directory.Exists(path))
            {
                return;
            }
            // The "temp_*" pattern matches every file in the shared folder whose name starts with
            // temp_, so all users' pending temp files are removed. File.Delete throws on a locked
            // file, which stops the remaining deletes.
            foreach (string file in Directory.GetFiles(path, "temp_*"))
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// 报价单 (表头与产品明细) 写成 HTML 文件 ~/UploadFiles/Quotation/temp_*.htm，返回其相对上传目录的路径
        /// </summary>
        public string Convert2Html(string quotNo)
        {
            // The folder is created on first use. The GUID makes every call write a new file, and
            // these files accumulate until DelTempFile runs.
            string dir = HttpContext.Current.Server.MapPath("~/UploadFiles/Quotation");
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            string fileName = "temp_" + Guid.NewGuid().ToString() + ".htm";
            // Encoding.UTF8 writes a byte-order mark, and the content matches the page's declared
            // utf-8 charset.
            File.WriteAllText(Path.Combine(dir, fileName), "<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" /></head><body>"
                + ToHtml(quotNo) + "</body></html>", Encoding.UTF8);
            // The result is relative to the UploadFiles root, e.g. "Quotation/temp_" followed by
            // the GUID and ".htm".
            return "Quotation/" + fileName;
        }

        private string ToHtml(string quotNo)
        {
            // An unknown quotation yields an empty string, so Convert2Html then writes a page with
            // an empty body.
            QUOTION model = dal.GetModel(quotNo);
            StringBuilder sb = new StringBuilder();
            if (model == null)
            {
                return string.Empty;
            }
            sb.Append("<table>");
            Row(sb, "SalesBehavior_QuotationNo", model.QUOT_NO);
            // DateTime.MinValue is treated as no date and shows a blank cell; other dates use the
            // current culture's short format.
            Row(sb, "SalesBehavior_QuotationDate", model.QUOT_DATE == DateTime.MinValue ? "" : model.QUOT_DATE.ToShortDateString());
            Row(sb, "SalesBehavior_lblCustName", model.QUOT_CUST_NAME);
            Row(sb, "SalesBehavior_lblContact", model.QUOT_CONTACT_MAN);
            Row(sb, "SalesBehavior_lblAddr", model.QUOT_ADDR);
            sb.Append("</table><table border=\"1\" cellspacing=\"0\"><tr>");
            // These nine label keys must stay in the same order as the item values below and the
            // keys in Export.
            foreach (string key in new string[] { "SalesBehavior_QuotSN", "SalesBehavior_PartNumber", "SalesBehavior_ProductName", "SystemSetting_ProductSize",
                "SalesBehavior_UnitPrice", "SalesBehavior_Unit", "SalesBehavior_Qty", "SalesBehavior_TotalAmount", "SalesBehavior_Instruction" })
            {
                sb.Append("<th>" + HttpUtility.HtmlEncode(MutiLanguageHelper.GetMutillanguage(key)) + "</th>");
            }
            sb.Append("</tr>");
            decimal total = 0;
            // Items come from a second query, separate from the header model.
            foreach (QUOT_ITEM item in dal.GetItems(quotNo))
            {
                sb.Append("<tr>");
                // Price and amount show thousands separators and two decimals, and quantity shows
                // up to four decimals with trailing zeros dropped. Examples: 1234.5 gives
                // "1,234.50", 12.5000 gives "12.5" and 3 gives "3".
                foreach (string value in new string[] { item.QUIT_SEQ.ToString(), item.QUIT_PROD_NO, item.QUIT_PROD_NAME, item.PROD_SPEC,
                    item.QUIT_PRICE.ToString("#,##0.00"), item.QUIT_UNIT, item.QUIT_QTY.ToString("0.####"), item.QUIT_AMT.ToString("#,##0.00"), item.QUIT_REMARK })
                {
                    sb.Append("<td>" + HttpUtility.HtmlEncode(value) + "</td>");
                }
                sb.Append("</tr>");
                // The total adds up the stored line amounts rather than recomputing price times
                // quantity; lines of 100.00 and 25.50 give "125.50".
                total += item.QUIT_AMT;
            }
            sb.Append("</table><table>");
            Row(sb, "SalesBehavior_TotalAmount", total.ToString("#,##0.00"));
            sb.Append("</table>");
            return sb.ToString();
        }

        private static void Row(StringBuilder sb, string key, string value)
        {
            // Both the label and the value are HTML-encoded. A null value encodes to null and so
            // prints as an empty cell.
            sb.Append("<tr><td>" + HttpUtility.HtmlEncode(MutiLanguageHelper.GetMutillanguage(key)) + "</td><td>" + HttpUtility.HtmlEncode(value) + "</td></tr>");
        }

        /// <summary>
        /// 报价单的产品明细导出为 Excel 下载
        /// </summary>
        public void Export(string quotNo)
        {
            // Columns are named by the language keys and given localized captions. Every cell is a
            // string, and numbers use plain two-decimal formats with no thousands separators,
            // unlike the HTML.
            DataTable dt = new DataTable();
            string[] keys = { "SalesBehavior_QuotSN", "SalesBehavior_PartNumber", "SalesBehavior_ProductName", "SystemSetting_ProductSize",
                "SalesBehavior_UnitPrice", "SalesBehavior_Unit", "SalesBehavior_Qty", "SalesBehavior_TotalAmount", "SalesBehavior_Instruction" };
            foreach (string key in keys)
            {
                dt.Columns.Add(key).Caption = MutiLanguageHelper.GetMutillanguage(key);
            }
            foreach (QUOT_ITEM item in dal.GetItems(quotNo))
            {
                dt.Rows.Add(item.QUIT_SEQ.ToString(), item.QUIT_PROD_NO, item.QUIT_PROD_NAME, item.PROD_SPEC, item.QUIT_PRICE.ToString("0.00"),
                    item.QUIT_UNIT, item.QUIT_QTY.ToString("0.####"), item.QUIT_AMT.ToString("0.00"), item.QUIT_REMARK);
            }
            ExportToExcel export = new ExportToExcel();
            export.Title = MutiLanguageHelper.GetMutillanguage("SalesBehavior_Quotation") + " " + quotNo;
            export.FormatStr = "SalesBehavior_PartNumber";
            export.Export(dt, quotNo);
        }

        /// <summary>
        /// 把报价单发给客户 (to 为空时发到报价单的邮箱)，withAttachments 时带上报价单的附件；经公司发信服务器
        /// </summary>
        public void SendMail(string to, string quotNo, bool withAttachments, string empNo)
        {
            // An unknown quotation number sends nothing and reports nothing.
            QUOTION model = dal.GetModel(quotNo);
            if (model == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(to))
            {
                // If the quotation's contact email is also empty, it is still passed on as the
                // recipient.
                to = model.QUOT_CCM_EMAIL;
            }
            StringBuilder files = new StringBuilder();
            if (withAttachments)
            {
                string root = HttpContext.Current.Server.MapPath("~/UploadFiles");
                foreach (ATTACHMENT att in new AttachmentBl().GetModelList(quotNo, (int)ConstantEnum.attType.QUATTACH))
                {
                    // Paths are joined with a trailing ";" after each one, so two attachments give
                    // "a;b;". Path.Combine returns AT_FILE_URL alone when it is already rooted.
                    files.Append(Path.Combine(root, att.AT_FILE_URL) + ";");
                }
            }
            // The mail body is the bare ToHtml markup, without the html and head wrapper that
            // Convert2Html adds.
            SetRemidMsgBL.SendMail(to, MutiLanguageHelper.GetMutillanguage("SalesBehavior_Quotation") + " " + quotNo, ToHtml(quotNo), files.ToString());
        }

        /// <summary>
        /// 读入报价产品的 Excel 表 (首行为标题；各行：产品编号、数量、单价、说明；单价空时取产品的售价)：
        /// 不存在的产品记入 errInfo 并略过，停售的产品记入 stopProdInfo 并标为 4 (由画面决定是否带入)，其余标为新增 (1)；
        /// 读不了文件时返回 null
        /// </summary>
        public List<QUOT_ITEM> ImportExcel(string filePath, ref StringBuilder errInfo, ref StringBuilder stopProdInfo)
        {
            List<QUOT_ITEM> list = new List<QUOT_ITEM>();
            ProductListBL prodBl = new ProductListBL();
            try
            {
                // The file is opened read-only, and both the stream and the reader are disposed at
                // the end. Read() walks only the first worksheet.
                using (FileStream stream = File.Open(filePath, FileMode.Open, FileAccess.Read))
                using (ExcelDataReader.IExcelDataReader reader = ExcelDataReader.ExcelReaderFactory.CreateReader(stream))
                {
                    int row = 0;
                    while (reader.Read())
                    {
                        // The counter includes skipped rows, so the messages quote the
                        // spreadsheet's own row numbers, starting with the header as row 1.
                        row++;
                        if (row == 1 || reader.FieldCount == 0)
                        {
                            continue;
                        }
                        string prodNo = Method.FixToString(reader.GetValue(0)).Trim();
                        if (string.IsNullOrEmpty(prodNo))
                        {
                            // Rows with a blank product number are skipped without a message.
                            continue;
                        }
                        ProductListE prod = prodBl.GetModel(prodNo);
                        if (prod == null)
                        {
                            // Each message has the form "row: product text" plus a newline. For
                            // example, an unknown product on row 5 gives "5: " followed by the
                            // product number and the localized failure text.
                            errInfo.Append(string.Format("{0}: {1} {2}\n", row, prodNo, MutiLanguageHelper.GetMutillanguage("SalesBehavior_ImportFail")));
                            continue;
                        }
                        QUOT_ITEM item = new QUOT_ITEM();
                        // Key and sequence both count only accepted items, so rejected rows leave
                        // no gaps. If rows 2 and 4 are accepted and row 3 is not, they get 1 and
                        // 2.
                        item.QUIT_KEY = list.Count + 1;
                        item.QUIT_SEQ = list.Count + 1;
                        item.QUIT_PROD_NO = prod.PROD_PROD_NO;
                        item.QUIT_PROD_NAME = prod.PROD_NAME;
                        item.PROD_SPEC = prod.PROD_SPEC;
                        item.QUIT_UNIT = prod.PROD_UNIT_NAME;
                        // A missing quantity column gives a quantity of 0.
                        item.QUIT_QTY = reader.FieldCount > 1 ? Method.FixToDec(reader.GetValue(1)) : 0;
                        object price = reader.FieldCount > 2 ? reader.GetValue(2) : null;
                        // An absent or empty price cell takes the product's unit price, while an
                        // explicit 0 stays 0. Example: quantity 3 with a blank price and a unit
                        // price of 10 gives an amount of 30.
                        item.QUIT_PRICE = price == null || string.IsNullOrEmpty(price.ToString()) ? prod.PROD_UNIT_PRICE : Method.FixToDec(price);
                        item.QUIT_AMT = item.QUIT_PRICE * item.QUIT_QTY;
                        item.QUIT_REMARK = reader.FieldCount > 3 ? Method.FixToString(reader.GetValue(3)) : string.Empty;
                        if (prod.PORD_STOP_FG)
                        {
                            // A stopped product is still added to the list, with status 4 instead
                            // of the new-item status.
                            item.QUIT_STATUS = 4;
                            stopProdInfo.Append(string.Format("{0}: {1} {2}\n", row, prod.PROD_PROD_NO, prod.PROD_NAME));
                        }
                        else
                        {
                            item.QUIT_STATUS = 1;
                        }
                        list.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing file, an unreadable format or a failed lookup, is
                // logged and discards all rows read so far. errInfo and stopProdInfo may already
                // hold lines by then.
                LogHelper.WriteExceptionLog(ex);
                return null;
            }
            // A file containing only the header row returns an empty list, not null.
            return list;
        }

        /// <summary>
        /// 列表每页行数 (SYS_INFO 10，未设时取 appSettings 的 DefaultPageSize)，与画面的分页一致
        /// </summary>
        private static int ListPageSize
        {
            get
            {
                SysInfo info = new SysInfoBL().Select((int)ConstantEnum.SysInfoEnum.PageSize);
                int size = info == null ? 0 : Method.FixToInt(info.Sys_Value);
                // A missing setting, or one that converts to 0, falls back to DefaultPageSize. It
                // is read afresh on each access.
                return size == 0 ? Method.FixToInt(ConfigurationManager.AppSettings["DefaultPageSize"]) : size;
            }
        }
    }
}
