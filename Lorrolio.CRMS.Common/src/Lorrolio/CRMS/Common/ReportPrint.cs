/*
 * Builds a printable HTML fragment from a title, extra info, translated filter labels, a data
 * table and a footer, and stores it in session for a print page to render. Callers set the
 * properties first and then call PrintToHtml; nothing is written to the response here. Every piece
 * of text is HTML-encoded before it goes into the markup.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web;

namespace Lorrolio.CRMS.Common
{
    /// <summary>
    /// 打印：把数据做成 HTML 放在 Session["PrintHtml"]，由 Print.aspx 显示
    /// </summary>
    public class ReportPrint
    {
        private string _title = "";
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            set { _title = value; }
        }

        private string _extraInfo = "";
        /// <summary>
        /// 标题下的附加信息
        /// </summary>
        public string ExtraInfo
        {
            set { _extraInfo = value; }
        }

        private Dictionary<string, object> _filterList;
        /// <summary>
        /// 查询条件：语言KEY -> 值
        /// </summary>
        public Dictionary<string, object> FilterList
        {
            set { _filterList = value; }
        }

        private DataTable _srcDataTable;
        /// <summary>
        /// 数据，列的 Caption 为显示的列名
        /// </summary>
        public DataTable SrcDataTable
        {
            get { return _srcDataTable; }
            set { _srcDataTable = value; }
        }

        private string _footerInfo = "";
        /// <summary>
        /// 页脚
        /// </summary>
        public string FooterInfo
        {
            set { _footerInfo = value; }
        }

        /// <summary>
        /// 生成打印用的 HTML
        /// </summary>
        public void PrintToHtml()
        {
            StringBuilder html = new StringBuilder();
            // Empty sections are left out entirely, so no blank div is emitted.
            if (!string.IsNullOrEmpty(_title))
            {
                html.AppendFormat("<div class=\"printTitle\">{0}</div>", HttpUtility.HtmlEncode(_title));
            }
            if (!string.IsNullOrEmpty(_extraInfo))
            {
                html.AppendFormat("<div class=\"printInfo\">{0}</div>", HttpUtility.HtmlEncode(_extraInfo));
            }
            if (_filterList != null)
            {
                foreach (KeyValuePair<string, object> filter in _filterList)
                {
                    // Each filter key is looked up in the current language with a colon added,
                    // then followed by its value; a null value prints as empty.
                    html.AppendFormat("<div class=\"printFilter\">{0} {1}</div>",
                        HttpUtility.HtmlEncode(MutiLanguageHelper.GetMutillanguageWithColon(filter.Key)),
                        HttpUtility.HtmlEncode(Convert.ToString(filter.Value)));
                }
            }
            // The table element is always written, so a null SrcDataTable still yields an empty
            // table.
            html.Append("<table class=\"printTable\" border=\"1\" cellspacing=\"0\" cellpadding=\"2\">");
            if (_srcDataTable != null)
            {
                html.Append("<tr>");
                foreach (DataColumn col in _srcDataTable.Columns)
                {
                    // Caption falls back to the column name when none was set.
                    html.AppendFormat("<th>{0}</th>", HttpUtility.HtmlEncode(col.Caption));
                }
                html.Append("</tr>");
                foreach (DataRow dr in _srcDataTable.Rows)
                {
                    html.Append("<tr>");
                    foreach (DataColumn col in _srcDataTable.Columns)
                    {
                        // Convert.ToString turns DBNull into "", so NULL cells print empty; other
                        // values use current-culture formatting.
                        html.AppendFormat("<td>{0}</td>", HttpUtility.HtmlEncode(Convert.ToString(dr[col])));
                    }
                    html.Append("</tr>");
                }
            }
            html.Append("</table>");
            if (!string.IsNullOrEmpty(_footerInfo))
            {
                html.AppendFormat("<div class=\"printFooter\">{0}</div>", HttpUtility.HtmlEncode(_footerInfo));
            }
            // Overwrites any earlier print output for the session, so this must run during a
            // request that has session state.
            HttpContext.Current.Session["PrintHtml"] = html.ToString();
        }
    }
}
