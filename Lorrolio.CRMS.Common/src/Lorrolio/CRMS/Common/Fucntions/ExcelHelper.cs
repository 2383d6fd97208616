/*
 * Sends two DataTables to the browser as tab-separated text labeled as an Excel download. The
 * output is an optional header line, then a caption row built from the second column of each
 * dtHeader row, then one line per dtBody row. Each body cell is looked up by the column name held
 * in the first column of dtHeader. An optional footer follows, and the response is ended.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;

namespace Lorrolio.CRMS.Common.Fucntions
{
    /// <summary>
    /// Summary description for ExcelHelper.
    /// </summary>
    public class ExcelHelper
    {
        /// <summary>
        /// DataTable数据导出到excel
        /// </summary>
        /// <param name="dtHeader">表头部</param>
        /// <param name="dtBody">数据</param>
        /// <param name="page">当前Page对象</param>
        /// <param name="FileName">输出的文件名称</param>
        ///<param name="header">标题</param>
        public static void DataTableToExcel(DataTable dtHeader, DataTable dtBody, Page page, string FileName,string header,string footer)
        {
            // Clear drops any page output already buffered, so the download holds only what is
            // written below. Buffer keeps it all in memory until End.
            HttpResponse response = page.Response;
            response.Clear();
            response.Buffer = true;
            response.Charset = "";
            response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
            response.ContentType = "application/vnd.ms-excel";
            // The file name is URL-encoded as UTF-8 so that non-ASCII names fit in the header.
            response.AppendHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode(FileName, System.Text.Encoding.UTF8));                                                                            //以字符流的形式下载文件
            //写标题

            if(header!="")
            {
                response.Write(header);
            }

            // This newline is written even when the header is empty, so the caption row always
            // starts on a fresh line.
            response.Write("\n");
            //按显示的列名输出
            foreach(DataRow Row in dtHeader.Rows)
            {
                // The rows of dtHeader set both the column order and the captions. Every cell,
                // including the last, is followed by a tab.
                response.Write(Row[1].ToString());
                response.Write("\t");
            }
            response.Write("\n");
            foreach(DataRow dr in dtBody.Rows)
            {
                //按显示的列名输出
                foreach(DataRow drhead in dtHeader.Rows)
                {
                    // A DBNull value leaves the cell empty, but its tab is still written so the
                    // columns stay aligned. For example, header rows (Name, Customer) and (Age,
                    // Years) with Name="Li" and Age=DBNull give the line "Li\t\t".
                    if(dr[drhead[0].ToString()]!=System.DBNull.Value)
                    {
                        response.Write(dr[drhead[0].ToString()].ToString());
                    }
                   response.Write("\t");
                }
                response.Write("\n");
            }
            //写页脚
            if(footer!="")
            {
                response.Write(footer);
            }
            response.Write("\n");
            // End finishes the response, so nothing the page would render afterwards is added to
            // the file.
            response.End();
        }
    }
}
