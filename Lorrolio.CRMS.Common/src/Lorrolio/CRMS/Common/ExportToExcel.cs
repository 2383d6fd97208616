/*
 * Prepares a DataTable for ExcelHelper.DataTableToExcel and sends it through the current page.
 * Export builds a header table of (ColumnName, Caption) pairs from the data's columns. For each
 * column named in FormatStr, it adds a string copy suffixed _text that holds an Excel formula
 * yielding the literal text, and repoints that header row at the copy. Title, FooterInfo and
 * FormatStr are write-only and must be set before Export.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using Lorrolio.CRMS.Common.Fucntions;

namespace Lorrolio.CRMS.Common
{
    /// <summary>
    /// 把 DataTable 导出为 Excel 下载（经 ExcelHelper：标题行、列名行、数据、页脚）
    /// </summary>
    public class ExportToExcel
    {
        private string _title = "";
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            set { _title = value; }
        }

        private string _footerInfo = "";
        /// <summary>
        /// 页脚
        /// </summary>
        public string FooterInfo
        {
            set { _footerInfo = value; }
        }

        private string _formatStr = "";
        /// <summary>
        /// 以文本输出的列名，逗号分隔（例如电话、编号，Excel 不把它们当数字）
        /// </summary>
        public string FormatStr
        {
            set { _formatStr = value; }
        }

        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="dt">数据，列的 Caption 为显示的列名</param>
        /// <param name="fileName">文件名（不含扩展名）</param>
        public void Export(DataTable dt, string fileName)
        {
            DataTable dtHeader = new DataTable();
            dtHeader.Columns.Add("ColumnName", typeof(string));
            dtHeader.Columns.Add("Caption", typeof(string));
            // One header row per data column, in column order.
            foreach (DataColumn col in dt.Columns)
            {
                dtHeader.Rows.Add(col.ColumnName, col.Caption);
            }

            DataTable dtBody = dt;
            if (!string.IsNullOrEmpty(_formatStr))
            {
                // Copied so the caller's table gains no extra columns. Without FormatStr the
                // original table is passed on as is.
                dtBody = dt.Copy();
                foreach (string name in _formatStr.Split(','))
                {
                    string colName = name.Trim();
                    // Blank or unknown names are skipped, so "Phone, ,Foo" converts only Phone.
                    if (colName == "" || !dtBody.Columns.Contains(colName))
                    {
                        continue;
                    }
                    DataColumn textCol = new DataColumn(colName + "_text", typeof(string));
                    dtBody.Columns.Add(textCol);
                    foreach (DataRow dr in dtBody.Rows)
                    {
                        if (dr[colName] != DBNull.Value)
                        {
                            // For example, "0123456" becomes ="0123456", which keeps the leading
                            // zero. Embedded quotes are doubled to keep the formula well-formed,
                            // and DBNull leaves the cell empty.
                            dr[textCol] = "=\"" + dr[colName].ToString().Replace("\"", "\"\"") + "\"";
                        }
                    }
                    foreach (DataRow hr in dtHeader.Rows)
                    {
                        if (hr[0].ToString() == colName)
                        {
                            // The row keeps its caption but now names the _text column, so no
                            // header row points at the original column any more.
                            hr[0] = textCol.ColumnName;
                        }
                    }
                }
            }

            // Null when the current handler is not a Page.
            Page page = HttpContext.Current.Handler as Page;
            // ".xls" is appended here, so fileName is given without an extension.
            ExcelHelper.DataTableToExcel(dtHeader, dtBody, page, fileName + ".xls", _title, _footerInfo);
        }
    }
}
