/*
 * Lists visit records (SLO rows, each with an employee, joiners, customer, contact, status and
 * address) in a local report filtered by the search form. Page_Load fills the status list and a
 * default date range once, then calls LoadReport. LoadReport combines the WHERE fragment from
 * GetWhere and the fixed order from GetOrder, fetches the table through outBll.GetOutStatistics,
 * and binds it with the captions from GetReportParameters. btnSearch_Click repeats LoadReport with
 * the current inputs, and GetPartMullanague shapes the row-count text.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using Lorrolio.CRMS.BLL.CRMSetting;
using Lorrolio.CRMS.BLL.Studio;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Microsoft.Reporting.WebForms;

public partial class Reports_OutStatistics : PageBase
{
    readonly OutBL outBll = new OutBL();

    #region Page_Load & Event Handler
    protected void Page_Load(object sender, EventArgs e)
    {
        // An Expires of -1 marks the response as already expired, so the browser fetches the page
        // again instead of showing a cached report.
        Response.Expires = -1;
        if (!IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl.OutstatisticsReport);
            rptResult.ShowExportControls = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.OutstatisticsReport, ConstantEnum.Operate.Export);
            InitPageControls();
            LoadReport();
        }
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        LoadReport();
    }
    #endregion

    #region Methods
    private void InitPageControls()
    {
        UIHelper.BindCodesToDdl(ddlOutStatus, "SLO_STATUS", true);
        // The range defaults to the first day of the current month through today, and the status
        // defaults to the value "1", so the first load is already filtered.
        txtOutDateStart.Text = DateTimeEx.GetFirstofMonthDate(DateTime.Now).ToShortDateString();
        txtOutDateEnd.Text = DateTime.Now.ToShortDateString();
        ddlOutStatus.SelectedValue = "1";
    }

    private void LoadReport()
    {
        var dtSource = new DataTable();
        string where = GetWhere();
        string order = GetOrder();
        dtSource = outBll.GetOutStatistics(where, order);
        if (dtSource.Rows.Count > 0)
        {
            // The row count goes into the localized total text. The label is hidden for zero rows,
            // while the report itself still shows, empty.
            KYlbl_totals.Text = GetPartMullanague(dtSource.Rows.Count.ToString());
            KYlbl_totals.Visible = true;
        }
        else
        {
            KYlbl_totals.Visible = false;
        }

        var parameters = GetReportParameters().ToArray();
        var ds = new ReportDataSource("dsOutStatistics_dtOutStatistics", dtSource);

        //设置数据集
        rptResult.Visible = true;
        // The viewer stays visible even for an empty table. Clearing before adding keeps one
        // dsOutStatistics_dtOutStatistics source across repeated searches.
        rptResult.LocalReport.DataSources.Clear();
        rptResult.LocalReport.SetParameters(parameters);
        rptResult.LocalReport.DataSources.Add(ds);
        rptResult.LocalReport.Refresh();
    }

    /// <summary>
    /// Each name must match a parameter declared in the report definition, because SetParameters
    /// rejects unknown names. Every value is a localized caption except TimeFormat.
    /// </summary>
    private List<ReportParameter> GetReportParameters()
    {
        var parameters = new List<ReportParameter>();
        ReportParameter param = null;
        param = new ReportParameter("Lan_Index", GetMutillanguage("Knowledge_Item"));
        parameters.Add(param);

        param = new ReportParameter("Lan_Title", GetMutillanguage("SMENUFUNC_MENUTEXT_10008_12"));
        parameters.Add(param);

        param = new ReportParameter("Lan_OutTime", GetMutillanguage("Studio_GoToVisitCust_Time"));
        parameters.Add(param);

        param = new ReportParameter("Lan_EmpName", GetMutillanguage("Studio_GoToVisitCust_EMP"));
        parameters.Add(param);

        param = new ReportParameter("Lan_Joiners", GetMutillanguage("Studio_GoToVisitCust_Join"));
        parameters.Add(param);

        param = new ReportParameter("Lan_CustName", GetMutillanguage("CustomerResource_CustName"));
        parameters.Add(param);

        param = new ReportParameter("Lan_CCM", GetMutillanguage("Studio_GoToVisitCust_ContactMan"));
        parameters.Add(param);

        param = new ReportParameter("Lan_Phone", GetMutillanguage("CustomerResource_MainContactTel"));
        parameters.Add(param);

        param = new ReportParameter("Lan_Status", GetMutillanguage("Studio_Status"));
        parameters.Add(param);

        param = new ReportParameter("Lan_Subject", GetMutillanguage("Studio_GoToVisitCust_Subject"));
        parameters.Add(param);

        // TimeFormat is the current date format plus " HH:mm", so a date format of "yyyy-MM-dd"
        // gives "yyyy-MM-dd HH:mm".
        param = new ReportParameter("TimeFormat", string.Format("{0} HH:mm", UIHelper.CurrentDateFormat));
        parameters.Add(param);

        param = new ReportParameter("Lan_Address", GetMutillanguage("CustomerResource_Address"));
        parameters.Add(param);

        param = new ReportParameter("Lan_Remark", GetMutillanguage("CustomerResource_Remarks"));
        parameters.Add(param);

        return parameters;
    }

    /// <summary>
    /// The order is fixed: the newest SLO_LEAD_DT comes first.
    /// </summary>
    private string GetOrder()
    {
        var orderStr = new StringBuilder();
        orderStr.Append("slo.SLO_LEAD_DT DESC ");
        return orderStr.ToString();
    }

    private string GetWhere()
    {
        var strBuilder = new StringBuilder();
        // This clause is always added. A row is visible only if its employee appears in
        // V_GetAllRelEmp for the current employee as DL_EMP_NO, or the current employee is listed
        // in MULTI_SELECT as a TrackContactOutJoin joiner of that row. Every later clause only
        // narrows this set.
        strBuilder.AppendFormat("AND ( slo.SLO_EMP_NO IN (SELECT EMP_EMP_NO FROM V_GetAllRelEmp WHERE DL_EMP_NO=N'{0}') OR slo.SLO_KEY IN ( SELECT MS_RALATION_KEY FROM dbo.MULTI_SELECT WHERE SLO_KEY =MS_RALATION_KEY AND MS_RALATION_CLASS='TrackContactOutJoin' AND MS_SELECT_KEY =N'{0}')) ", UserInfo.EMP_EMP_NO);
        if (!String.IsNullOrEmpty(txtCustName.Text.Trim()))
        {
            // Each filled text box is trimmed, passed through Method.FilterSql and matched as a
            // contains search with LIKE '%text%'. Blank boxes add nothing.
            strBuilder.AppendFormat("AND cst.CUS_NM_LINE LIKE N'%{0}%' ", Method.FilterSql(txtCustName.Text.Trim()));
        }

        if (!String.IsNullOrEmpty(txtEmpName.Text.Trim()))
        {
            strBuilder.AppendFormat("AND emp.EMP_NAME LIKE N'%{0}%' ", Method.FilterSql(txtEmpName.Text.Trim()));
        }

        if (!String.IsNullOrEmpty(txtOutDateStart.Text.Trim()))
        {
            // The start text gets " 0:00:00" and the end text gets " 23:59:59" appended, so both
            // whole days are included. The same day as start and end covers exactly that day.
            // Neither text is parsed as a date here.
            strBuilder.AppendFormat("AND slo.SLO_LEAD_DT >= '{0}' ", string.Format("{0} 0:00:00", Method.FilterSql(txtOutDateStart.Text.Trim())));
        }

        if (!String.IsNullOrEmpty(txtOutDateEnd.Text.Trim()))
        {
            strBuilder.AppendFormat("AND slo.SLO_LEAD_DT <= '{0}' ", string.Format("{0} 23:59:59", Method.FilterSql(txtOutDateEnd.Text.Trim())));
        }

        // An empty selected value means no status filter.
        if (!String.IsNullOrEmpty(ddlOutStatus.SelectedValue))
        {
            strBuilder.AppendFormat("AND slo.SLO_STATUS = {0} ", Method.FixToInt(ddlOutStatus.SelectedValue));
        }
        if (!string.IsNullOrEmpty(txtJoiners.Text.Trim()))
        {
            // A visit matches when any of its TrackContactOutJoin rows links to an employee whose
            // name contains the text. EXISTS keeps one result per visit even when several joiners
            // match.
            strBuilder.AppendFormat("AND EXISTS(SELECT 1 FROM dbo.MULTI_SELECT ms LEFT OUTER JOIN dbo.EMPLOYEE emp1 ON ms.MS_SELECT_KEY=emp1.EMP_EMP_NO WHERE ms.MS_RALATION_KEY=slo.SLO_KEY AND MS_RALATION_CLASS=N'TrackContactOutJoin' AND emp1.EMP_NAME LIKE N'%{0}%') ", Method.FilterSql(txtJoiners.Text.Trim()));
        }

        if (!String.IsNullOrEmpty(txtCCM.Text.Trim()))
        {
            strBuilder.AppendFormat("AND slo.SLO_CCM_NAME LIKE N'%{0}%' ", Method.FilterSql(txtCCM.Text.Trim()));
        }
        if (!String.IsNullOrEmpty(txtAddress.Text.Trim()))
        {
            strBuilder.AppendFormat("AND slo.SLO_ADDRESS LIKE N'%{0}%' ", Method.FilterSql(txtAddress.Text.Trim()));
        }
        if (!String.IsNullOrEmpty(txtCCMTel.Text.Trim()))
        {
            strBuilder.AppendFormat("AND slo.SLO_CCM_PHONE LIKE N'%{0}%' ", Method.FilterSql(txtCCMTel.Text.Trim()));
        }
        if (!String.IsNullOrEmpty(txtSubject.Text.Trim()))
        {
            strBuilder.AppendFormat("AND slo.SLO_SUBJECT LIKE N'%{0}%' ", Method.FilterSql(txtSubject.Text.Trim()));
        }
        if (!String.IsNullOrEmpty(txtRemark.Text.Trim()))
        {
            strBuilder.AppendFormat("AND slo.SLO_REMARK LIKE N'%{0}%' ", Method.FilterSql(txtRemark.Text.Trim()));
        }
        return strBuilder.ToString();
    }

    /// <summary>
    /// Takes the localized paging text up to the first '/' and puts val into its {0}. For a text of
    /// the form "Total {0} / Page {1}" and val "7", it returns "Total 7 ". Without a '/', the whole
    /// text is used.
    /// </summary>
    private string GetPartMullanague(string val)
    {
        string totalStr = GetMutillanguage("COMMON_GridView_Paging_Text");
        string part1 = totalStr.Split('/')[0];
        return string.Format(part1, val);
    }
    #endregion


}
