/*
 * Manages products: listing and paging, checking names and numbers, reading with the unit name
 * localized, adding, updating, deleting only when unreferenced, exporting chosen columns, and
 * importing from Excel. GetCondition writes LIKE conditions into UQ_WhereString in the same " AND
 * ..." form the list methods take. GetExportList maps the chosen SETWINDOW rows to SQL column
 * aliases. ImportFromExcel reads the first worksheet, checks each row with Exists and inserts it
 * through Add.
 */
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 ProductListBL (产品)
    /// </summary>
    public class ProductListBL
    {
        private readonly ProductListDA dal = new ProductListDA();

        /// <summary>
        /// 产品列表
        /// </summary>
        /// <param name="where">以 " AND ..." 起首的条件</param>
        /// <param name="top">如 " top 10 "</param>
        /// <param name="order">如 "ORDER BY PROD_NAME"</param>
        public DataTable GetProductList(string where, string top, string order)
        {
            return dal.GetProductList(where, top, order);
        }

        /// <summary>
        /// 产品名称是否正确：正确时返回产品编号，否则返回空字串
        /// </summary>
        public string ProductExists(string prodName)
        {
            // The name is trimmed before the lookup, so prodName must not be null.
            return dal.GetProdNoByName(prodName.Trim());
        }

        /// <summary>
        /// 产品编号是否正确：正确时返回产品编号，否则返回空字串
        /// </summary>
        public string ProductNoExists(string prodNo)
        {
            return dal.GetProdNoByNo(prodNo.Trim());
        }

        /// <summary>
        /// 产品编号是否存在
        /// </summary>
        public bool Exists(string prodNo)
        {
            // Unlike ProductNoExists, this method does not trim the number, so surrounding spaces
            // take part in the match.
            return dal.GetProdNoByNo(prodNo) != string.Empty;
        }

        /// <summary>
        /// 取产品，单位名称按当前语言；没有时返回 null
        /// </summary>
        public ProductListE GetModel(string prodNo)
        {
            ProductListE model = dal.GetModel(prodNo);
            // The stored unit name is a language key and is replaced with its text. Empty names
            // are left unchanged.
            if (model != null && !string.IsNullOrEmpty(model.PROD_UNIT_NAME))
            {
                model.PROD_UNIT_NAME = MutiLanguageHelper.GetMutillanguage(model.PROD_UNIT_NAME);
            }
            return model;
        }

        public bool Add(ProductListE model)
        {
            return dal.Add(model);
        }

        public bool Update(ProductListE model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// 产品列表第 pageIndex 页 (选择产品)：where 以 " AND ..." 起首，top 不用，order 如 "PROD_NAME DESC"
        /// </summary>
        public DataTable GetProductList(int pageSize, int pageIndex, out int recordCount, string where, string top, string order)
        {
            return dal.GetProductList(pageSize, pageIndex, out recordCount, where, order);
        }

        /// <summary>
        /// 由客制查询的条件值组成查询条件 UQ_WhereString (选择产品模块的可查询列：9003001 产品编号、9003002 产品名称)
        /// </summary>
        public void GetCondition(ref UserQuery userQuery, int moduleId)
        {
            System.Text.StringBuilder where = new System.Text.StringBuilder();
            if (userQuery.ListUserQueryDetail != null)
            {
                foreach (UserQueryDetail detail in userQuery.ListUserQueryDetail)
                {
                    // Empty query values add no condition, and column ids other than the two cases
                    // below are ignored.
                    if (string.IsNullOrEmpty(detail.UQD_ColumnValue))
                    {
                        continue;
                    }
                    // Single quotes are doubled so the value stays inside the N'...' literal:
                    // O'Brien becomes O''Brien.
                    string value = detail.UQD_ColumnValue.Replace("'", "''");
                    switch (detail.UQD_ColumnID)
                    {
                        case 9003001:
                            where.Append(" AND P.PROD_PROD_NO LIKE N'%" + value + "%'");
                            break;
                        case 9003002:
                            where.Append(" AND P.PROD_NAME LIKE N'%" + value + "%'");
                            break;
                    }
                }
            }
            // Always overwrites UQ_WhereString, with an empty string when no condition applies.
            userQuery.UQ_WhereString = where.ToString();
        }

        /// <summary>
        /// 删除产品：被订单或促销引用时不删除，resVal 为引用笔数
        /// </summary>
        public bool Delete(string prodNo, ref int resVal)
        {
            resVal = dal.GetReferenceCount(prodNo);
            // The reference count is checked first. Because of short-circuit evaluation,
            // dal.Delete runs only when the count is 0, and the result is false if that delete
            // fails.
            return resVal == 0 && dal.Delete(prodNo);
        }

        /// <summary>
        /// 导出产品列表：swIds 为选中的导出字段 (SETWINDOW 程序 90030 的 SW_ID，逗号分隔)，fdOrder 为排序，where 为列表的条件；
        /// formatStr 返回以文本输出的列 (SW_FIELD_FORMAT 为 "@" 的，如产品编号)
        /// </summary>
        public DataTable GetExportList(string swIds, string fdOrder, string where, out string formatStr)
        {
            // Ids must be listed without spaces, as in "3,5", because each piece is compared
            // exactly with the SW_ID text.
            System.Collections.Generic.List<string> ids = new System.Collections.Generic.List<string>(swIds.Split(','));
            System.Text.StringBuilder fields = new System.Text.StringBuilder();
            System.Text.StringBuilder format = new System.Text.StringBuilder();
            // Output columns follow the order in which the SETWINDOW rows come back, not the order
            // of the ids in swIds.
            foreach (DataRow dr in new SetWindowDA().GetAllList("90030").Rows)
            {
                if (!ids.Contains(dr["SW_ID"].ToString()))
                {
                    continue;
                }
                // A "]" is doubled so the name stays inside its bracketed alias: "Price]" becomes
                // [Price]]].
                string name = dr["SW_NAME"].ToString().Replace("]", "]]");
                fields.Append(fields.Length > 0 ? ", " : "").Append(dr["SW_FIELD"]).Append(" AS [").Append(name).Append("]");
                if (dr["SW_FIELD_FORMAT"].ToString().Trim() == "@")
                {
                    // formatStr holds the display names without escaping, separated by commas, so
                    // the export step can match them to the alias headers.
                    format.Append(format.Length > 0 ? "," : "").Append(dr["SW_NAME"]);
                }
            }
            formatStr = format.ToString();
            // When no id matches, only PROD_PROD_NO is exported.
            return dal.GetExportList(fields.Length > 0 ? fields.ToString() : "PROD_PROD_NO", where, fdOrder);
        }

        /// <summary>
        /// 从 Excel 文件导入产品：第一个工作表，第一行为标题，各列依次为产品编号、产品名称、类别 (名称)、规格、包装、单价 (与产品导出的栏位相同)。
        /// 产品编号空时自动编号；没有名称的行与编号已存在的行不导入，写入 msg。返回 1 有产品导入，0 没有产品导入，-1 文件不能读取
        /// </summary>
        public int ImportFromExcel(string filePath, string empNo, out System.Text.StringBuilder msg)
        {
            // msg is created first, so it is non-null even when the file cannot be read.
            msg = new System.Text.StringBuilder();
            DataTable sheet;
            try
            {
                using (System.IO.FileStream stream = System.IO.File.OpenRead(filePath))
                using (ExcelDataReader.IExcelDataReader reader = ExcelDataReader.ExcelReaderFactory.CreateReader(stream))
                {
                    sheet = new DataTable();
                    // Reads the sheet the same way as ImportMapperBL.ExecleDs: first worksheet
                    // only, with columns widened as needed.
                    while (reader.Read())
                    {
                        while (sheet.Columns.Count < reader.FieldCount)
                        {
                            sheet.Columns.Add();
                        }
                        DataRow row = sheet.NewRow();
                        for (int c = 0; c < reader.FieldCount; c++)
                        {
                            row[c] = reader.GetValue(c) ?? System.DBNull.Value;
                        }
                        sheet.Rows.Add(row);
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.WriteExceptionLog(ex);
                // -1 marks an unreadable file, which keeps it distinct from 0, a readable file in
                // which no row was imported.
                return -1;
            }
            // Category codes are loaded once and matched by their description text for every row.
            DataTable classes = new CodeDescription().GetCodeDescrByTypeID("PROD_TYP_CD").CodeDescrTable;
            int imported = 0;
            // Starts at 1 to skip the title row. i + 1 in the messages gives the row number shown
            // in the spreadsheet, so sheet.Rows[1] is reported as row 2.
            for (int i = 1; i < sheet.Rows.Count; i++)
            {
                DataRow row = sheet.Rows[i];
                string prodNo = Cell(row, 0);
                string name = Cell(row, 1);
                if (name == string.Empty)
                {
                    msg.AppendFormat("<span style=\"color:Red;\">{0}</span><br/>", string.Format(MutiLanguageHelper.GetMutillanguage("SystemSetting_ImportRowNoName"), i + 1));
                    continue;
                }
                // A blank number is filled by drawing generated numbers until one is unused. A
                // number taken from the file that already exists is reported and skipped.
                if (prodNo == string.Empty)
                {
                    do
                    {
                        prodNo = IDGenerator.GetID(ConstantEnum.AutoIDType.ProductNo);
                    } while (Exists(prodNo));
                }
                else if (Exists(prodNo))
                {
                    msg.AppendFormat("<span style=\"color:Red;\">{0}</span><br/>", string.Format(MutiLanguageHelper.GetMutillanguage("SystemSetting_ImportRowExists"), i + 1, prodNo));
                    continue;
                }
                ProductListE model = new ProductListE();
                model.PROD_PROD_NO = prodNo;
                model.PROD_NAME = name;
                // The category is matched by exact description text. With no match, PROD_CLASS_ID
                // keeps its default, and with several matches the last one wins.
                foreach (DataRow code in classes.Rows)
                {
                    if (code["CDE_CODE_DESCR"].ToString() == Cell(row, 2))
                    {
                        model.PROD_CLASS_ID = Method.FixToInt(code["CDE_CODE"]);
                    }
                }
                model.PROD_SPEC = Cell(row, 3);
                // The packaging cell is converted with Method.FixToInt and the price cell with
                // Method.FixToDec.
                model.PROD_UNIT_MEASURE = Method.FixToInt(Cell(row, 4));
                model.PROD_UNIT_PRICE = Method.FixToDec(Cell(row, 5));
                model.PROD_CREATE_BY = model.PROD_LST_MAINT_BY = empNo;
                // The create and maintenance stamps share one value, so both record the same time.
                model.PROD_CREATE_DT = model.PROD_LST_MAINT_DT = System.DateTime.Now;
                // A row whose Add fails is neither counted nor reported in msg.
                if (Add(model))
                {
                    imported++;
                }
            }
            // Returns 1 if at least one row was added, even when other rows were rejected.
            return imported > 0 ? 1 : 0;
        }

        private static string Cell(DataRow row, int column)
        {
            // Returns "" for a column beyond the sheet's width or a DBNull cell; otherwise returns
            // the trimmed cell text.
            return column < row.Table.Columns.Count && row[column] != System.DBNull.Value ? row[column].ToString().Trim() : string.Empty;
        }

        /// <summary>
        /// 记下产品最近售出 (赢单) 的时间
        /// </summary>
        public void ChangeProductSaleDate(string prodNo, System.DateTime saleDate)
        {
            // Forwards the product number and sale time unchanged to the data layer.
            dal.ChangeProductSaleDate(prodNo, saleDate);
        }
    }
}
