/*
 * Renders a filtered report of requests. On first load it checks access, fills the type,
 * satisfaction and status lists, defaults the processed date range to the current month with
 * status "2", and loads the report. LoadReport gets a condition fragment of "AND "-prefixed
 * clauses from GetWhere and a fixed sort from GetOrder, and passes both to
 * AdvisoriesBL.GetRequestDetails. It then binds the table and the parameters from
 * GetReportParameters to the local report. Nothing is cached, so every search rebuilds the
 * condition from the controls as they stand.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Collections.Generic;
using Microsoft.Reporting.WebForms;
using Lorrolio.CRMS.BLL.CustomerService;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL;

public partial class Reports_RequestDetails : PageBase
{
    /// <summary>
    /// Business layer object queried by LoadReport.
    /// </summary>
    private AdvisoriesBL requestBl = new AdvisoriesBL();

    protected void Page_Load(object sender, EventArgs e)
    {
        // A negative expiry marks the response as already expired, so the browser does not reuse a
        // cached copy.
        Response.Expires = -1;
        if (!IsPostBack)
        {
            // Runs only on the first request; later loads come from btnSearch_Click, which fires
            // after the controls have taken their posted values.
            AuthorizationReview(ConstantEnum.UserControl.Rpt_RequestDetails);
            rptResult.ShowExportControls = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.Rpt_RequestDetails, ConstantEnum.Operate.Export);
            // Defaults must be set before LoadReport, because GetWhere reads them on this same
            // request.
            InitPageControls();
            LoadReport();
        }
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Rebuilds the condition from the current control values on every click.
        LoadReport();
    }
    void InitPageControls()
    {
        // Each list is bound from a code group; GetWhere adds no clause for a list whose
        // SelectedValue is empty.
        UIHelper.BindCodesToDdl(ddlRequestType, "CCN_CONS_TYPE_CD", true);
        UIHelper.BindCodesToDdl(ddlCustSatis, "COMP_CUST_STATIS", true);
        UIHelper.BindCodesToDdl(ddlStatus, "COMP_STATE_CD", true);
        
        // Only the processed date range gets defaults, so the empty request date range does not
        // filter the first load.
        txtProcessedDateStart.Text = DateTimeEx.GetFirstofMonthDate(DateTime.Now).ToShortDateString();
        txtProcessedDateEnd.Text = DateTime.Now.ToShortDateString();
        ddlStatus.SelectedValue = "2";
    }

    /// <summary>
    /// Queries, sets the count label and binds the report in one pass; it is called on the first
    /// load and on each search.
    /// </summary>
    private void LoadReport()
    {
        DataTable dtResult = new DataTable();

        string stag = GetWhere();
        string order = GetOrder();

        dtResult = requestBl.GetRequestDetails(stag, order);

        // With no rows the count label is hidden rather than showing zero, but the viewer still
        // renders the empty report.
        if (dtResult.Rows.Count > 0)
        {
            KYlbl_totals.Text = GetPartMullanague(dtResult.Rows.Count.ToString());
            KYlbl_totals.Visible = true;
        }
        else
        {
            KYlbl_totals.Visible = false;
        }

        ReportParameter[] rptParams = GetReportParameters().ToArray();
        // The data source name must match the dataset name the report definition expects.
        ReportDataSource dsResult = new ReportDataSource("dsRequestDetails_dtRequestDetails", dtResult);

        rptResult.Visible = true;
        // Old sources are cleared before the new one is added, so exactly one remains after
        // repeated searches, and parameters are set before Refresh so the rerender uses them.
        rptResult.LocalReport.DataSources.Clear();
        rptResult.LocalReport.SetParameters(rptParams);
        rptResult.LocalReport.DataSources.Add(dsResult);
        rptResult.LocalReport.Refresh();
    }
       
    /// <summary>
    /// Collects the localized title and column header texts plus the date format; each name must
    /// match a parameter the report declares, or SetParameters rejects the set.
    /// </summary>
    private List<ReportParameter> GetReportParameters()
    {
        List<ReportParameter> rptParams = new List<ReportParameter>();

        ReportParameter rptParam = null;
        rptParam = new ReportParameter("Lan_Index", GetMutillanguage("Knowledge_Item"));
        rptParams.Add(rptParam);

        rptParam = new ReportParameter("Lan_Title", GetMutillanguage("SMENUFUNC_MENUTEXT_10008_13"));
        rptParams.Add(rptParam);

        rptParam = new ReportParameter("Lan_CustName", GetMutillanguage("CustomerService_CustName"));
        rptParams.Add(rptParam);
        rptParam = new ReportParameter("Lan_RequestDate", GetMutillanguage("CustomerService_RequestDate"));
        rptParams.Add(rptParam);
        rptParam = new ReportParameter("Lan_RequestType", GetMutillanguage("CustomerService_RequestType"));
        rptParams.Add(rptParam);

        rptParam = new ReportParameter("Lan_Status", GetMutillanguage("CustomerService_Status"));
        rptParams.Add(rptParam);
        rptParam = new ReportParameter("Lan_Acceptor", GetMutillanguage("CustomerService_AskCreator"));
        rptParams.Add(rptParam);
        rptParam = new ReportParameter("Lan_ProcessedBy", GetMutillanguage("CustomerService_dealWith"));
        rptParams.Add(rptParam);

        rptParam = new ReportParameter("Lan_ProcessedTime", GetMutillanguage("CustomerService_ProcessDT"));
        rptParams.Add(rptParam);
        rptParam = new ReportParameter("Lan_Subject", GetMutillanguage("CustomerService_AskTitle"));
        rptParams.Add(rptParam);

        rptParam = new ReportParameter("Lan_CustSatis", GetMutillanguage("Report_Satisfaction"));
        rptParams.Add(rptParam);
        // DateFormat carries the user's current date format rather than a localized label.
        rptParam = new ReportParameter("DateFormat", UIHelper.CurrentDateFormat);
        rptParams.Add(rptParam);
        
        return rptParams;
    }

    /// <summary>
    /// Always returns the same descending request date order; no user-chosen sort is applied.
    /// </summary>
    private string GetOrder()
    {
        StringBuilder order = new StringBuilder();

        order.Append("C.ADV_DATE DESC ");
        
        return order.ToString();
    }

    /// <summary>
    /// Appends one clause per non-empty filter; the result is empty only when no filter is set and
    /// the user has Read rights on the _ALL control.
    /// </summary>
    private string GetWhere()
    {
        StringBuilder stag = new StringBuilder();

        if (!Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.Rpt_RequestDetails_ALL, ConstantEnum.Operate.Read))
        {
            // The user's employee number fills all four {0} placeholders, matching rows where they
            // or an employee listed for them in V_GetAllRelEmp is the current processor or
            // creator.
            stag.AppendFormat("AND (C.ADV_CURRENT_PROC_BY=N'{0}' OR C.ADV_CREATE_BY=N'{0}' OR C.ADV_CURRENT_PROC_BY IN (SELECT EMP_EMP_NO FROM V_GetAllRelEmp WHERE dl_emp_no = N'{0}') OR C.ADV_CREATE_BY IN (SELECT  EMP_EMP_NO FROM V_GetAllRelEmp WHERE dl_emp_no = N'{0}')) ", UserInfo.EMP_EMP_NO);
        }
        if (!string.IsNullOrEmpty(txtCustName.Text.Trim()))
        {
            // Free text goes through Method.FilterSql and is then wrapped in % signs for a
            // contains match.
            stag.AppendFormat("AND C.ADV_CUST_NAME LIKE N'%{0}%' ", Method.FilterSql(txtCustName.Text.Trim()));
        }
        if (!string.IsNullOrEmpty(txtProcessedBy.Text.Trim()))
        {
            
            // The handler name is taken from E1 when the status is 2 or no B1 row joins, and from
            // E2 otherwise.
            stag.AppendFormat("AND (CASE WHEN C.ADV_STATUS = 2 OR B1.REV_ADV_CLP_KEY IS NULL THEN E1.EMP_NAME ELSE E2.EMP_NAME END) LIKE N'%{0}%' ", Method.FilterSql(txtProcessedBy.Text.Trim()));
        }

        if (!string.IsNullOrEmpty(ddlCustSatis.SelectedValue))
        {
            stag.AppendFormat("AND RV2.REV_CUST_SATIS = {0}", ddlCustSatis.SelectedValue);
        }
        if (!string.IsNullOrEmpty(ddlRequestType.SelectedValue))
        {
            stag.AppendFormat("AND C.ADV_TYPE = {0}", ddlRequestType.SelectedValue);
        }
        if (!string.IsNullOrEmpty(txtRequestDateStart.Text.Trim()))
        {
            // The start date gets " 0:00:00" and the end date " 23:59:59" appended after single
            // quotes are doubled, so text X becomes 'X 23:59:59' and the whole end day is
            // included.
            stag.AppendFormat("AND C.ADV_DATE >= '{0}'", string.Format("{0} 0:00:00", txtRequestDateStart.Text.Trim().Replace("'", "''")));
        }
        if (!string.IsNullOrEmpty(txtRequestDateEnd.Text.Trim()))
        {
            stag.AppendFormat("AND C.ADV_DATE <= '{0}'", string.Format("{0} 23:59:59", txtRequestDateEnd.Text.Trim().Replace("'", "''")));
        }

        if (!string.IsNullOrEmpty(txtProcessedDateStart.Text.Trim()))
        {
            // Uses the same CASE as the handler filter: ADV_LST_MAINT_DT for status 2 or no B1
            // match, otherwise RV1.REV_DEALWITH_DT.
            stag.AppendFormat("AND (CASE WHEN C.ADV_STATUS = 2 OR B1.REV_ADV_CLP_KEY IS NULL THEN C.ADV_LST_MAINT_DT ELSE RV1.REV_DEALWITH_DT END) >= '{0}'", string.Format("{0} 0:00:00", txtProcessedDateStart.Text.Trim().Replace("'", "''")));
        }
        if (!string.IsNullOrEmpty(txtProcessedDateEnd.Text.Trim()))
        {
            stag.AppendFormat("AND (CASE WHEN C.ADV_STATUS = 2 OR B1.REV_ADV_CLP_KEY IS NULL THEN C.ADV_LST_MAINT_DT ELSE RV1.REV_DEALWITH_DT END) <= '{0}'", string.Format("{0} 23:59:59", txtProcessedDateEnd.Text.Trim().Replace("'", "''")));
        }
         if (!string.IsNullOrEmpty(txtCreator.Text.Trim()))
        {
            stag.AppendFormat("AND E1.EMP_NAME LIKE N'%{0}%' ", Method.FilterSql(txtCreator.Text.Trim()));
        }
        if (!string.IsNullOrEmpty(ddlStatus.SelectedValue))
        {
            // On first load this applies the "2" that InitPageControls preselects.
            stag.AppendFormat("AND C.ADV_STATUS = {0} ", ddlStatus.SelectedValue);
        }
        if (!string.IsNullOrEmpty(txtSubject.Text.Trim()))
        {
            stag.AppendFormat("AND C.ADV_PRO_SUMMAR LIKE N'%{0}%' ", Method.FilterSql(txtSubject.Text.Trim()));
        }

        return stag.ToString();
    }

    /// <summary>
    /// Uses the text before the first '/' of the shared paging resource as a format string, with
    /// the row count as {0}; if there is no '/', the whole text is used.
    /// </summary>
    private string GetPartMullanague(string val)
    {
        string pagingText = GetMutillanguage("COMMON_GridView_Paging_Text");
        string firstPart;

        firstPart = pagingText.Split('/')[0];
        return string.Format(firstPart, val);
    }
}
