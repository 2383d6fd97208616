/*
 * Shows the detail grid for the report last run on the sales report page. It reads the result
 * table and column descriptions that page left in session, adds one bound column per description,
 * and binds the data. It then builds the grid header through Service and stores it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using Lorrolio.CRMS.Common;
public partial class SalesBehavior_Reports_ReportDataDetail :
    PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        //打印功能
        ShowModalDialog2(btnPrint, "PRINT_TITLE", "Print.aspx?operate=nosearch&reportID=" + Function.SalesBehavior_Reports_ReportDataDetail.ToString("D"), 700, 500, true);
        DataTable _dt_temp = SessionState["Data"] as DataTable;
        string[] StrSql = SessionState["DetailHead"] as string[];
        for (int i = 0; i < StrSql.Length; i++)
        {
            // Each entry is "header,field,format"; an entry with fewer than three comma-separated
            // parts throws here.
            string[] toSplit = (StrSql[i]).Split(",".ToCharArray());
            BoundField _bf = new BoundField();
            _bf.HeaderText = toSplit[0];
            _bf.DataField = toSplit[1];
            _bf.DataFormatString = toSplit[2];
            _bf.HtmlEncode = false;
            gvDataDetail.Columns.Add(_bf);
        }
        gvDataDetail.DataSource = _dt_temp;
        gvDataDetail.DataBind();
        //动态GridView表头
        string strHeadInfo = "";
        Service _ser = new Service(User_ID, Function.SalesBehavior_Reports_ReportDataDetail);
        strHeadInfo = _ser.BuildGridviewHead(gvDataDetail, 0);
        //记录此GridView表头数据
        _ser.SetGridviewHead(strHeadInfo);
    }
}
