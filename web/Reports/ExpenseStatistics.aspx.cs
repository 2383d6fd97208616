/*
 * Shows a paged local report of expense items for the employees related to the signed-in user. On
 * the first request Page_Load checks access, enables export only for users with export rights,
 * sets the default filters and loads the report. Each search click reloads it. LoadReport asks
 * GetWhere and GetOrder for SQL fragments, passes them to ExpenseBL.GetExpenseStatistics, and
 * binds the resulting table. It also passes the localized column captions and formats as report
 * parameters.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.Common;
using System.Text;
using Lorrolio.CRMS.BLL.WorkCollaborated;
using Microsoft.Reporting.WebForms;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.BLL.CRMSetting;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common.Controls;
public partial class Reports_ExpenseStatistics : PageBase
{    
    ExpenseBL expenseBll = new ExpenseBL();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Marks the response as already expired, so the browser requests fresh report data instead
        // of reusing a cached page.
        Response.Expires = -1;
        if (!IsPostBack)
        {
            base.AuthorizationReview(ConstantEnum.UserControl.ExpenseStatistics);
            rptResult.ShowExportControls = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.ExpenseStatistics, ConstantEnum.Operate.EXPORT);
            InitPageControls();
            LoadReport();
        }
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        LoadReport();
    }

    #region 私有方法
    /// <summary>
    /// 初始化页面空间
    /// </summary>
    private void InitPageControls()
    {
        // The true argument adds a blank entry; a blank selection makes GetWhere skip that filter.
        UIHelper.BindCodesToDdl(ddlExpenseStatus, "FeeStatus_CD", true);
        UIHelper.BindCodesToDdl(ddlExpenseType, "FeeTpye_CD", true);
        // The default range runs from the first day of the current month to today; status defaults
        // to code "1".
        txtOccurDateStart.Text = DateTimeEx.GetFirstofMonthDate(DateTime.Now).ToShortDateString();
        txtOccurDateEnd.Text = DateTime.Now.ToShortDateString();
        this.ddlExpenseStatus.SelectedValue = "1";
    }

    private void LoadReport()
    {
        // The empty table is replaced by the query result on the next lines.
        DataTable queryResult = new DataTable();
        string strWhere = GetWhere();
        string strOrder = this.GetOrder();
        queryResult = expenseBll.GetExpenseStatistics(strWhere, strOrder);
        // With no rows the count label is hidden, but the report is still rendered with an empty
        // data source.
        if (queryResult.Rows.Count > 0)
        {
            // The row count is shown through the shared paging text; see GetPartMullanague.
            this.KYlbl_totals.Text = GetPartMullanague(queryResult.Rows.Count.ToString());
            this.KYlbl_totals.Visible = true;
        }
        else
        {
            this.KYlbl_totals.Visible = false;
        }
        
        // The names here must match the parameters declared in the report definition;
        // SetParameters rejects a name the report does not declare.
        ReportParameter[] parameters = new ReportParameter[] {
            new ReportParameter("Lan_CustName",GetMutillanguage("CustomerResource_CustName")),
            new ReportParameter("Lan_ExpenseNo",GetMutillanguage("SalesBehavior_FeeNO")),
            new ReportParameter("Lan_OccurDate",GetMutillanguage("SalesBehavior_FeeOcccurDT")),
            new ReportParameter("Lan_ContractNo",GetMutillanguage("SalesBehavior_ContractNo")),
            new ReportParameter("Lan_EmpName",GetMutillanguage("SalesBehavior_lblSalesman")),
            new ReportParameter("Lan_ExpenseType",GetMutillanguage("SalesBehavior_FeeTpye")),
            new ReportParameter("Lan_Amount",GetMutillanguage("SalesBehavior_TotalAmount")),
            new ReportParameter("Lan_ExpenseStatus",GetMutillanguage("SalesBehavior_FeePaystatus")),
             new ReportParameter("Lan_OppSubject",GetMutillanguage("SalesBehavior_OpportunitySubject")),
              new ReportParameter("Lan_Title",GetMutillanguage("SMENUFUNC_MENUTEXT_10008_11")),
               new ReportParameter("Lan_Total",GetMutillanguageWithColon("SalesBehavior_total")),
            new ReportParameter("Lan_Index",GetMutillanguage("Knowledge_Item")),
            new ReportParameter("DateFormat",UIHelper.CurrentDateFormat),
            new ReportParameter("Lan_Remark",GetMutillanguage("SalesBehavior_FeeDetailDescription")),
             new ReportParameter("CurrencyFormat", FormatManager.FORMAT_CURRENCY)
        };

        // The data source name must match the dataset name used in the report definition, or the
        // report has no rows to show.
        ReportDataSource ds = new ReportDataSource("ExpenseStatistics_dtExpenseStatistics", queryResult);
        rptResult.Visible = true;
        rptResult.LocalReport.DataSources.Clear();
        rptResult.LocalReport.SetParameters(parameters);
        this.rptResult.LocalReport.DataSources.Add(ds);
        rptResult.LocalReport.Refresh();
    }
    /// <summary>
    /// 获取order
    /// </summary>
    /// <returns></returns>
    private string GetOrder()
    {
        StringBuilder sb = new StringBuilder();
        // Newest expense dates come first.
        sb.Append("sci.SCI_COSTS_DT DESC ");
        return sb.ToString();
    }
    private string GetWhere()
    {
        StringBuilder whereStr = new StringBuilder();
        // This condition is always added, so users only see expenses of employees that
        // V_GetAllRelEmp relates to their own employee number.
        whereStr.AppendFormat("AND sco.SCS_EMP_NO IN (SELECT EMP_EMP_NO FROM V_GetAllRelEmp WHERE DL_EMP_NO=N'{0}') ", this.UserInfo.EMP_EMP_NO);
        if (!string.IsNullOrEmpty(this.txtCustName.Text.Trim()))
        {
            // The text filters use LIKE with wildcards on both sides, so any substring matches;
            // input goes through Method.FilterSql first.
            whereStr.AppendFormat("AND cst.CUS_NM_LINE LIKE N'%{0}%' ", Method.FilterSql(this.txtCustName.Text.Trim()));
        }
        if (!string.IsNullOrEmpty(this.txtEmpName.Text.Trim()))
        {
            whereStr.AppendFormat("AND emp.EMP_NAME LIKE N'%{0}%' ", Method.FilterSql(this.txtEmpName.Text.Trim()));
        }
        if (!string.IsNullOrEmpty(this.txtOccurDateStart.Text.Trim()))
        {
            // The start date is given a midnight time and the end date 23:59:59, so both boundary
            // days are included in full.
            whereStr.AppendFormat("AND sci.SCI_COSTS_DT >= '{0}' ", string.Format("{0} 0:00:00", txtOccurDateStart.Text.Trim().Replace("'", "''")));
        }
        if (!string.IsNullOrEmpty(this.txtOccurDateEnd.Text.Trim()))
        {
            whereStr.AppendFormat("AND sci.SCI_COSTS_DT <= '{0}' ", string.Format("{0} 23:59:59", txtOccurDateEnd.Text.Trim().Replace("'", "''")));
        }
        if (!string.IsNullOrEmpty(this.txtContractNo.Text.Trim()))
        {
            whereStr.AppendFormat("AND sci.SCI_SC_NO LIKE N'%{0}%' ", Method.FilterSql(this.txtContractNo.Text.Trim()));
        }
        if (!string.IsNullOrEmpty(this.txtOppSubject.Text.Trim()))
        {
            whereStr.AppendFormat("AND sr.SRF_SUBJECT LIKE N'%{0}%' ", Method.FilterSql(this.txtOppSubject.Text.Trim()));
        }
        if (!string.IsNullOrEmpty(this.ddlExpenseType.SelectedValue))
        {
            // Dropdown values come from code tables; their quotes are doubled before they are
            // embedded.
            whereStr.AppendFormat("AND sci.SCI_COSTS_TYPE = N'{0}' ", this.ddlExpenseType.SelectedValue.Replace("'", "''"));
        }
        if (!string.IsNullOrEmpty(this.ddlExpenseStatus.SelectedValue))
        {
            whereStr.AppendFormat("AND sco.SCS_STATUS = N'{0}' ", this.ddlExpenseStatus.SelectedValue.Replace("'", "''"));
        }
        if (!string.IsNullOrEmpty(this.txtExpenseNo.Text.Trim()))
        {
            whereStr.AppendFormat("AND sco.SCS_KEY LIKE '%{0}%'", Method.FilterSql(txtExpenseNo.Text.Trim()));
        }
        if (!string.IsNullOrEmpty(this.txtExpenseDetails.Text.Trim()))
        {
            whereStr.AppendFormat("AND sci.SCI_REMARK LIKE '%{0}%'", Method.FilterSql(txtExpenseDetails.Text.Trim()));
        }
        return whereStr.ToString();
    }
    /// <summary>
    /// Keeps only the text before the first '/' of the shared paging resource and fills its {0}
    /// placeholder with the row count. For example, a resource of the form "{0} rows/{1} pages"
    /// gives "25 rows" when val is "25".
    /// </summary>
    private string GetPartMullanague(string val)
    {
        string outPutTotal = base.GetMutillanguage("COMMON_GridView_Paging_Text");
        string strFirst = outPutTotal.Split('/')[0];
        return string.Format(strFirst, val);
    }
    #endregion

}
