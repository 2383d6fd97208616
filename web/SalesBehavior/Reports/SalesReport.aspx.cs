/*
 * Sales report page that picks one of three query user controls from the "type" query string. The
 * control validates the input and fetches the data, which is then shown in a local RDLC report.
 * The control is loaded again on every request, postbacks included, because btnReport_Click works
 * through uc. After a successful run, the data and column heads are put in session for the detail
 * page that btnDetail opens.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Microsoft.Reporting.WebForms;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.SalesBehavior;

public partial class SalesBehavior_Reports_SalesReport :
    PageBase
{
    /// <summary>
    /// Set in Page_Load on each request; it is cast to IReportData, so every control loaded here
    /// must implement that interface.
    /// </summary>
    private UserControl uc;

    private ReportLogic report = new ReportLogic();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            // The detail button stays disabled until a report run has filled the session data that
            // the detail page reads.
            btnDetail.Enabled = false;
            ShowModalDialog2(btnDetail, "报表数据", "SalesBehavior/Reports/ReportDataDetail.aspx", 400, 400, true);
        }
        // A missing or unknown type falls back to the sales order query, matching the default
        // branch in btnReport_Click.
        switch (Request.QueryString["type"])
        {
            case "order":
                uc = (UserControl)Page.LoadControl("~/SalesBehavior/Usercontrols/UC_Query_Sales.ascx");
                break;
            case "analyse":
                uc = (UserControl)Page.LoadControl("~/SalesBehavior/Usercontrols/UC_Query_Analyse.ascx");
                break;
            case "employee":
                uc = (UserControl)Page.LoadControl("~/SalesBehavior/Usercontrols/UC_Query_SalesEmployeeAnalyse.ascx");
                break;
            default:
                uc = (UserControl)Page.LoadControl("~/SalesBehavior/Usercontrols/UC_Query_Sales.ascx");
                break;
        }
        ExecuteClientFunction("SetChoisedPanle('" + EscapeScriptString(Request.QueryString["type"]) + "')");
        phQuery.Controls.Add(uc);
        ((IReportData)uc).CustomSetting(hidInfo.Value);
    }

    /// <summary>
    /// Makes a value fit inside a single-quoted JavaScript literal. Backslashes are doubled first
    /// so the escapes added later are not escaped again, and angle brackets become \x3c and \x3e so
    /// the value cannot close a script tag. For example, a'b becomes a\'b, and null gives an empty
    /// string.
    /// </summary>
    private static string EscapeScriptString(string value)
    {
        if (value == null)
        {
            return "";
        }
        return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"").Replace("<", "\\x3c").Replace(">", "\\x3e").Replace("\r", "\\r").Replace("\n", "\\n");
    }

    protected void btnReport_Click(object sender, EventArgs e)
    {
        IReportData q = (IReportData)uc;
        string alert = q.Validate();
        // An empty string from Validate means the input passed; any other text is shown to the
        // user as a message.
        if (alert == "")
        {
            q.CustomSetting(hidInfo.Value);
            DataTable _res = q.GetReportData();

            labStartDate.Text = SessionState["StartDate"].ToString();
            labEndDate.Text = SessionState["EndDate"].ToString();
            labError.Text = SessionState["ErrorMessage"].ToString();
            SessionState["Data"] = _res;
            SessionState["DetailHead"] = q.ReturnDataHead();

            // Each dataset name must match the one declared in its RDLC file, or the report cannot
            // find its data.
            ReportDataSource _ds = null;
            switch (Request.QueryString["type"])
            {
                case "order":
                    _ds = new ReportDataSource("ReportDataSet_SalesTotal", _res);
                    rvResutl.LocalReport.ReportPath = Server.MapPath("ReportSales.rdlc");
                    break;
                case "analyse":
                    _ds = new ReportDataSource("ReportDataSet_SalesAnalyse", _res);
                    rvResutl.LocalReport.ReportPath = Server.MapPath("ReportAnalyse.rdlc");
                    break;
                case "employee":
                    _ds = new ReportDataSource("ReportDataSet_SalesEmployeeAnalyse", _res);
                    rvResutl.LocalReport.ReportPath = Server.MapPath("SalesEmployeeAnalyse.rdlc");
                    break;
                default:
                    _ds = new ReportDataSource("ReportDataSet_SalesTotal", _res);
                    rvResutl.LocalReport.ReportPath = Server.MapPath("ReportSales.rdlc");
                    break;
            }

            // Clearing first leaves only this run's data source on the report, so repeated runs do
            // not pile up sources.
            rvResutl.LocalReport.DataSources.Clear();
            rvResutl.LocalReport.DataSources.Add(_ds);
            rvResutl.LocalReport.Refresh();

            btnDetail.Enabled = true;
        }
        else
        {
            DisplayClientMessage(alert);
        }
    }
}
