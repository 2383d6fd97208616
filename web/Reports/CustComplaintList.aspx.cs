/*
 * Builds a filtered customer complaint report page. On first load it checks access, fills the
 * type, status and satisfaction lists, defaults the processing date range to the first of the
 * current month through today with status "2", and renders the report. BindGrid turns the filter
 * controls into a SQL condition fragment of " AND "-prefixed clauses and passes it with a sort
 * string to ComplainBL.GetComplaintList. It then feeds the returned table and localized column
 * headers to the ReportViewer's local report. The condition is cached in ViewState, so new filter
 * values take effect only through the search button, which clears that cache.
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
using Microsoft.Reporting.WebForms;
using Lorrolio.CRMS.BLL.CustomerService;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL;

public partial class Reports_CustComplaintList : PageBase
{
    /// <summary>
    /// Business layer object queried by BindGrid; the field initializer runs for every page
    /// instance, so each request gets its own.
    /// </summary>
    ComplainBL compBl = new ComplainBL();
    protected void Page_Load(object sender, EventArgs e)
    {
        // A negative expiry marks the response as already expired, so the browser requests the
        // page again instead of reusing a cached copy.
        Response.Expires = -1;
        if (!IsPostBack)
        {
            // Access check, list binding and defaults run only on the first request; later reports
            // come from btnSearch_Click.
            AuthorizationReview(ConstantEnum.UserControl.Rpt_CustComplaintList);
            // The viewer shows its export controls only when the user holds the Export right on
            // this report.
            rptResult.ShowExportControls = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.Rpt_CustComplaintList, ConstantEnum.Operate.Export);
            // Each list is filled from a code group; BindGrid adds no clause for a list whose
            // SelectedValue is empty.
            UIHelper.BindCodesToDdl(ddlType, "COMP_TYP_CD", true);
            UIHelper.BindCodesToDdl(ddlStatus, "COMP_STATE_CD", true);
            UIHelper.BindCodesToDdl(ddlSatis, "COMP_CUST_STATIS", true);
            txtProcessDTMin.Text = DateTimeEx.GetFirstofMonthDate(DateTime.Now).ToShortDateString();
            txtProcessDTMax.Text = DateTime.Now.ToShortDateString();
            // The first report therefore shows only status "2" entries processed this month,
            // because BindGrid reads these defaults on the same request.
            ddlStatus.SelectedValue = "2";
            BindGrid();
        }
    }

    /// <summary>
    /// Builds or reuses the condition fragment, queries the complaints, sets the row count label
    /// and binds the table and header parameters to the local report.
    /// </summary>
    private void BindGrid()
    {
        string sortStr = "";
        // The sort order comes only from ViewState; when nothing is stored there, an empty string
        // is passed on.
        if (ViewState["sortStr"] != null)
        {
            sortStr = ViewState["sortStr"].ToString();
        }

        StringBuilder strWhere = new StringBuilder();

        // The fragment is built only when no cached copy exists, so later edits to the filter
        // boxes are ignored until btnSearch_Click removes the cache.
        if (ViewState["strWhere"] == null)
        {
            if (!string.IsNullOrEmpty(txtCustName.Text.Trim()))
            {
                strWhere.Append(" AND C.CLP_CUST_NAME LIKE N'%" + FilterSql(txtCustName.Text) + "%' ");
            }

            // The start date is used as typed, with single quotes doubled, while the end date
            // below is dropped unless it parses as a date.
            if (txtStartDT.Text.Trim() != "")
            {
                strWhere.AppendFormat(" AND C.CLP_DATE>=N'{0}' ", txtStartDT.Text.Trim().Replace("'", "''"));
            }
            DateTime endDT;
            // One day is added and compared with <, so the whole end day counts: an end date of
            // day 15 gives CLP_DATE < day 16, which still matches an entry at 23:59 on day 15.
            if (txtEndDT.Text.Trim() != "" && DateTime.TryParse(txtEndDT.Text.Trim(), out endDT))
            {
                strWhere.AppendFormat(" AND C.CLP_DATE<N'{0}' ", endDT.AddDays(1).ToShortDateString()); 
            }
            if (!string.IsNullOrEmpty(ddlType.SelectedValue))
            {
                strWhere.AppendFormat(" AND CLP_TYPE = {0} ", ddlType.SelectedValue);
            }
            if (!string.IsNullOrEmpty(txtCreator.Text.Trim()))
            {
                strWhere.AppendFormat(" AND E1.EMP_NAME LIKE N'%{0}%' ", FilterSql(txtCreator.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(txtDealler.Text.Trim()))
            {
                // The handler name is matched against E1's name when the status is 2 or no B row
                // joins (REV_ADV_CLP_KEY is null), and against E2's name otherwise.
                strWhere.AppendFormat(" AND (CASE WHEN C.CLP_STATUS = 2 OR B.REV_ADV_CLP_KEY IS NULL THEN E1.EMP_NAME ELSE E2.EMP_NAME END) LIKE N'%{0}%' ", FilterSql(txtDealler.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(txtProcessDTMin.Text.Trim()))
            {
                // The processing date uses the same CASE as the handler filter; the minimum gets "
                // 0:00:00" and the maximum " 23:59:59" appended, so text X becomes 'X 0:00:00' and
                // both boundary days are fully included.
                strWhere.AppendFormat(" AND (CASE WHEN C.CLP_STATUS = 2 OR B.REV_ADV_CLP_KEY IS NULL THEN C.CLP_LST_MAINT_DT ELSE A.REV_DEALWITH_DT END)>='{0}' ", string.Format("{0} 0:00:00", txtProcessDTMin.Text.Trim().Replace("'", "''")));
            }
            if (!string.IsNullOrEmpty(txtProcessDTMax.Text.Trim()))
            {
                strWhere.AppendFormat(" AND (CASE WHEN C.CLP_STATUS = 2 OR B.REV_ADV_CLP_KEY IS NULL THEN C.CLP_LST_MAINT_DT ELSE A.REV_DEALWITH_DT END)<='{0}' ", string.Format("{0} 23:59:59", txtProcessDTMax.Text.Trim().Replace("'", "''")));
            }
            if (!string.IsNullOrEmpty(ddlStatus.SelectedValue))
            {
                strWhere.AppendFormat(" AND C.CLP_STATUS = {0}", ddlStatus.SelectedValue);
            }
            if (!string.IsNullOrEmpty(ddlSatis.SelectedValue))
            {
                strWhere.AppendFormat(" AND RV2.REV_CUST_SATIS = {0}", ddlSatis.SelectedValue);
            }
            // Without Read rights on the _ALL control, rows are limited to those whose current
            // processor or creator is the user's own employee number or an employee that
            // V_GetAllRelEmp lists under their dl_emp_no.
            if (!Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.Rpt_CustComplaintList_ALL, ConstantEnum.Operate.Read))
            {
                strWhere.AppendFormat(" AND (C.CLP_CURRENT_PROC_BY='{0}' OR C.CLP_EMP_NO='{0}' OR C.CLP_CURRENT_PROC_BY in (SELECT  EMP_EMP_NO from V_GetAllRelEmp  where dl_emp_no = '{0}') OR C.CLP_EMP_NO in (SELECT  EMP_EMP_NO from V_GetAllRelEmp  where dl_emp_no = '{0}')) ", UserInfo.EMP_EMP_NO);
            }
            // Stored as a plain string so that later BindGrid calls in this page's postbacks reuse
            // exactly the same filter.
            ViewState["strWhere"] = strWhere.ToString();
        }
        else
        {
            strWhere.Append(ViewState["strWhere"].ToString());
        }
        DataTable dt = new DataTable();
        dt = compBl.GetComplaintList(strWhere.ToString(), sortStr);

        // With no rows the count label is hidden rather than showing zero, while the viewer is
        // still made visible so the empty report renders.
        if (dt.Rows.Count > 0)
        {
            KYlbl_totals.Text = getPartMullanague(dt.Rows.Count.ToString());
            KYlbl_totals.Visible = true;
        }
        else
        {
            KYlbl_totals.Visible = false;
        }
        rptResult.Visible = true;

        // Title and headers are localized strings, and DateTimeFormat passes the user's current
        // date format; the names must match the parameters the report definition declares, or
        // SetParameters rejects them.
        ReportParameter[] rptParams = new ReportParameter[] 
        {
            new ReportParameter("Title",GetMutillanguage("SMENUFUNC_MENUTEXT_10008_6")),
            new ReportParameter("Header_No",GetMutillanguage("SalesBehavior_Item")),
            new ReportParameter("Header_CustName",GetMutillanguage("CustomerResource_CustName")),
            new ReportParameter("Header_ComplaintDate",GetMutillanguage("Report_ComplaintDate")),
            new ReportParameter("Header_ComplaintType", GetMutillanguage("CustomerService_ComplainType")),
            new ReportParameter("Header_Status",GetMutillanguage("CustomerService_ComplaintState")),
            new ReportParameter("Header_EscOwner",GetMutillanguage("CustomerService_AskCreator")),
            new ReportParameter("Header_DealPerson",GetMutillanguage("CustomerService_dealWith")),
            new ReportParameter("Header_DealDate",GetMutillanguage("CustomerService_ProcessDT")),
            new ReportParameter("DateTimeFormat", UIHelper.CurrentDateFormat),
            new ReportParameter("Header_STIS",GetMutillanguage("Report_Satisfaction"))
        };

        rptResult.LocalReport.SetParameters(rptParams);

        // The data source name must match the report's dataset name; clearing first leaves exactly
        // one source each time the page rebinds.
        ReportDataSource ds = new ReportDataSource("CustComplaint_DT_List", dt);
        rptResult.LocalReport.DataSources.Clear();
        rptResult.LocalReport.DataSources.Add(ds);
        rptResult.LocalReport.Refresh();
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Removing the cached fragment makes BindGrid read the filter controls as they are now.
        ViewState.Remove("strWhere");
        ViewState.Remove("filterList");
        BindGrid();
    }

    /// <summary>
    /// Uses the text before the first '/' of the shared paging resource as a format string, with
    /// the row count as {0}; if the text has no '/', the whole string is used.
    /// </summary>
    private string getPartMullanague(string val)
    {
        string pagingText = GetMutillanguage("COMMON_GridView_Paging_Text");
        string firstPart;

        firstPart = pagingText.Split('/')[0];
        return string.Format(firstPart, val);
    }
}
