/*
 * Shows a promotion analysis report for the start and end dates given in the query string, with
 * localized headers and numbered rows. Each row's customer-group link opens a dialog. Printing
 * builds a ReportPrint from a localized title, the date range and a DataTable whose captions match
 * the grid headers, calls PrintToHtml, and then registers a script that opens Print.aspx in a
 * modal dialog.
 */
using System;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL.MarketAnalysis;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;

public class MarketAnalysis_PromotionReport : PageBase, System.Web.SessionState.IRequiresSessionState
{
    protected KYlabel lblTitle;
    protected KYlabel KYlabel1;
    protected Label lblStartDate;
    protected KYlabel KYlabel2;
    protected Label lblEndDate;
    protected KYGridView gvAnalysisList;
    protected KYButton btnPrint;
    protected HtmlForm form1;

    private PromotionBL promotionBL = new PromotionBL();

    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Expires = -1;
        if (!IsPostBack)
        {
            InitMulti();
            // Dates are shown in the current culture's short date format.
            lblStartDate.Text = StartDate.ToShortDateString();
            lblEndDate.Text = EndDate.ToShortDateString();
            BindgvAnalysisList();
        }
    }

    private string PromotionID
    {
        get { return Request.QueryString["PromotionID"]; }
    }

    private string CustKeys
    {
        get { return Request.QueryString["CustKeys"]; }
    }

    /// <summary>
    /// Convert.ToDateTime returns DateTime.MinValue for a missing parameter and throws
    /// FormatException for text it cannot parse.
    /// </summary>
    private DateTime StartDate
    {
        get { return Convert.ToDateTime(Request.QueryString["StartDate"]); }
    }

    private DateTime EndDate
    {
        get { return Convert.ToDateTime(Request.QueryString["EndDate"]); }
    }

    protected void lbtnCustGroupName_Click(object sender, EventArgs e)
    {
    }

    private void InitMulti()
    {
        gvAnalysisList.Columns[0].HeaderText = GetMutillanguage("COMMON_NO.");
        gvAnalysisList.Columns[1].HeaderText = GetMutillanguage("MarketAnalysis_CustomerGroupName");
        gvAnalysisList.Columns[2].HeaderText = GetMutillanguage("MarketAnalysis_CustomerCount");
        gvAnalysisList.Columns[3].HeaderText = GetMutillanguage("MarketAnalysis_AnalysisPromotion_TatchPercent");
        gvAnalysisList.Columns[4].HeaderText = GetMutillanguage("MarketAnalysis_AnalysisPromotion_HandPercent");
    }

    private void BindgvAnalysisList()
    {
    }

    protected void gvAnalysisList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label lblNo = (Label)e.Row.FindControl("lblNo");
            // RowIndex is zero-based, so the first data row is numbered 1.
            lblNo.Text = (e.Row.RowIndex + 1).ToString();
            LinkButton lbtnCustGroupName = (LinkButton)e.Row.FindControl("lbtnCustGroupName");
            string url = "MarketAnalysis/CustomerGroup/CustomerGroupProfile.aspx?custgroupkey={0}&Enabled={1}";
            // The group link opens the customer-group page (CustomerGroupProfile) read-only, keyed by the row's
            // CommandArgument.
            ShowModalDialog2(lbtnCustGroupName, "MarketAnalysis_ViewCustomerGroup", string.Format(url, lbtnCustGroupName.CommandArgument, "false"), 755, 580, true);
        }
    }

    protected void btnPrint_Click(object sender, EventArgs e)
    {
        new ReportPrint
        {
            // The extra line joins the colon-suffixed start and end labels with their short dates,
            // separated by three spaces.
            Title = GetMutillanguage("MarketAnalysis_AnalysisPromotion"),
            ExtraInfo = GetMutillanguageWithColon("MarketAnalysis_StartDate") + " " + StartDate.ToShortDateString() + "   " + GetMutillanguageWithColon("MarketAnalysis_EndDate") + " " + EndDate.ToShortDateString(),
            SrcDataTable = GetPrintDataSource()
        }.PrintToHtml();
        // The script is registered after PrintToHtml, so the dialog opens only once the response
        // reaches the browser.
        ClientScript.RegisterStartupScript(GetType(), "s", "<script>window.showModalDialog('../Print.aspx?Title=MarketAnalysis_AnalysisPromotion',window,'dialogWidth:600px;dialogHeight:650px;');</script>");
    }

    /// <summary>
    /// Column captions use the same resource keys and order as grid columns 0 to 4.
    /// </summary>
    private DataTable GetPrintDataSource()
    {
        DataTable dt = new DataTable();
        dt.Columns.Add("No").Caption = GetMutillanguage("COMMON_NO.");
        dt.Columns.Add("CustGroupName").Caption = GetMutillanguage("MarketAnalysis_CustomerGroupName");
        dt.Columns.Add("CustXsellCount").Caption = GetMutillanguage("MarketAnalysis_CustomerCount");
        dt.Columns.Add("JCL").Caption = GetMutillanguage("MarketAnalysis_AnalysisPromotion_TatchPercent");
        dt.Columns.Add("CJL").Caption = GetMutillanguage("MarketAnalysis_AnalysisPromotion_HandPercent");
        return dt;
    }
}
