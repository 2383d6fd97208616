/*
 * Shows printable HTML from the session and clears it afterwards. When a reportID is given it
 * first reruns the stored report query, keeps only the columns listed in the stored header, names
 * them by their captions, attaches the stored filters and has ReportPrint render the result.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Data;
using Lorrolio.CRMS.Common;

public partial class Print : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // A negative expiry marks the response as already expired, so each print request is
        // fetched anew.
        Response.Expires = -1;
        if (Request.QueryString["reportID"] != null)
        {
            // 列表页经 Service 为此用户此报表存下的查询：SQL、表头（“列名,字段;”）与筛选条件（“名称\a值\u0006”）
            ReportSQL report = new Service("", (Function)Convert.ToInt32(Request.QueryString["reportID"])).GetReportSQL();
            DataTable data = new DataTable();
            // SQLType is compared as text against the stored-procedure enum value; parameters are
            // passed as clones, or as an empty array when absent.
            SqlHelper.GetInstance().LoadData(report.SQLType == ((int)SQLType.StoredProcedure).ToString() ? CommandType.StoredProcedure : CommandType.Text, report.SQLText, ref data,
                report.Parameters == null ? new object[0] : Array.ConvertAll(report.Parameters, p => ((ICloneable)p).Clone()));
            List<string> fields = new List<string>(), heads = new List<string>();
            // Entries without a comma are skipped; Name,CUST;Phone,TEL; gives heads Name, Phone
            // and fields CUST, TEL in the same order, so column i of the projected table gets
            // caption i.
            foreach (string head in Convert.ToString(report.GridViewHead).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (head.Contains(",")) { heads.Add(head.Split(',')[0]); fields.Add(head.Split(',')[1]); }
            }
            ReportPrint print = new ReportPrint();
            print.SrcDataTable = data.DefaultView.ToTable(false, fields.ToArray());
            for (int i = 0; i < heads.Count; i++) print.SrcDataTable.Columns[i].Caption = heads[i];
            Dictionary<string, object> filters = new Dictionary<string, object>();
            foreach (string filter in Convert.ToString(report.Filter).Split(new char[] { '\u0006' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Each entry splits at the BEL character into name and value; a repeated name
                // keeps its last value.
                filters[filter.Split('\a')[0]] = filter.Split('\a')[1];
            }
            print.FilterList = filters;
            print.PrintToHtml();
        }
        if (HttpContext.Current.Session["PrintHtml"] != null)
        {
            if (Request.QueryString["title"] != null)
            {
                hfTitle.Value = GetMutillanguage(Request.QueryString["title"]);
            }
            divContain.InnerHtml = Convert.ToString(HttpContext.Current.Session["PrintHtml"]);
            //当打印一个页面时，如果该页面以前生成过Session，清空之，避免打印相同信息
            HttpContext.Current.Session.Remove("PrintHtml");
        }
    }
}
