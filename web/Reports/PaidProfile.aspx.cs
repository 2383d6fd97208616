/*
 * Shows a ReportViewer local report of sales orders, filtered by customer name, order number,
 * order date range, salesperson and payment status. Page_Load checks access, fills the defaults in
 * InitPageControls and calls LoadReport. btnSearch_Click calls LoadReport again, which rebuilds
 * the filter from the current control values each time, with nothing cached between requests.
 * LoadReport takes AND-prefixed filter text from GetWhere and fixed ordering from GetOrder, passes
 * both to orderBL.GetPaidProfile, and binds the rows together with the localized captions and
 * formats from GetReportParameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL.CRMSetting;
using Microsoft.Reporting.WebForms;
using Lorrolio.CRMS.BLL.SalesBehavior;

public partial class Reports_PaidProfile : PageBase
{
    private orderBL orderBl = new orderBL();

    protected void Page_Load(object sender, EventArgs e)
    {
        // A value of -1 marks the response as already expired, so the browser asks for the page
        // again instead of showing a cached copy.
        Response.Expires = -1;

        if (!IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl._80140);

            //控制报表导出控件显示
            rptResult.ShowExportControls =
                Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl._80140, OperateEnumCollection.Export);

            // The defaults must be in place before the first LoadReport, because GetWhere reads
            // them straight from the controls.
            InitPageControls();
            LoadReport();
        }
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        LoadReport();
    }

    /// <summary>
    /// 控件初始化
    /// </summary>
    private void InitPageControls()
    {
        //付款状况
        UIHelper.BindCodesToDdl(ddlPaidStatus, "ContractPaidStatus_CD", true);

        //订单日期            
        txtOrderDateStart.Text = DateTimeEx.GetFirstofMonthDate(DateTime.Now).ToShortDateString();
        // The default range runs from the first of the current month to today, written as
        // current-culture short dates that GetWhere parses back with DateTime.TryParse. The paid
        // status is selected only after the list is bound.
        txtOrderDateEnd.Text = DateTime.Now.ToShortDateString();

        //默认报表展示付款已完成
        ddlPaidStatus.SelectedValue = "1";
    }

    /// <summary>
    /// 加载报表
    /// </summary>
    private void LoadReport()
    {
        //查询报表数据
        DataTable data = new DataTable();
        string sqlWhere = GetWhere();
        string sqlOrder = GetOrder();
        // The filter and the order text are built fresh from the controls on every call.
        data = orderBl.GetPaidProfile(sqlWhere, sqlOrder);


        // The count label is shown only when rows come back and is hidden for an empty result.
        if (data.Rows.Count > 0)
        {
            KYlbl_totals.Text = GetPartMullanague(data.Rows.Count.ToString());
            KYlbl_totals.Visible = true;
        }
        else
        {
            KYlbl_totals.Visible = false;
        }

        //绘制报表
        ReportParameter[] rptParams = GetReportParameters().ToArray();
        // The data source name and the parameter names must match the dataset and parameters
        // declared by the local report.
        ReportDataSource rds = new ReportDataSource("dsPaidProfile_dtPaidProfile", data);
        this.rptResult.Visible = true;         
        // The sources are cleared before the new table is added, so only the current rows stay
        // bound. Refresh then re-renders with the new parameters.
        this.rptResult.LocalReport.DataSources.Clear();
        this.rptResult.LocalReport.SetParameters(rptParams);         
        this.rptResult.LocalReport.DataSources.Add(rds);         
        this.rptResult.LocalReport.Refresh();
    }

    /// <summary>
    /// 获取报表参数
    /// </summary>
    /// <returns></returns>
    private List<ReportParameter> GetReportParameters()
    {
        List<ReportParameter> parms = new List<ReportParameter>();
        ReportParameter parm = null;

        // Each caption is looked up through GetMutillanguage in the current language, so the
        // report headers follow the user's language.
        parm = new ReportParameter("Lan_Index", GetMutillanguage("Knowledge_Item"));
        parms.Add(parm);
        parm = new ReportParameter("Lan_Title", GetMutillanguage("SMENUFUNC_MENUTEXT_10008_14"));
        parms.Add(parm);
        parm = new ReportParameter("Lan_CustName", GetMutillanguage("CustomerService_CustName"));
        parms.Add(parm);
        parm = new ReportParameter("Lan_OrderNo", GetMutillanguage("SalesBehavior_OrderNo"));
        parms.Add(parm);
        parm = new ReportParameter("Lan_OrderDate", GetMutillanguage("SalesBehavior_ContractExpiry"));
        parms.Add(parm);
        parm = new ReportParameter("Lan_EmpName", GetMutillanguage("SalesBehavior_lblSalesman"));
        parms.Add(parm);
        parm = new ReportParameter("Lan_TotalAmount", GetMutillanguage("SalesBehavior_OrderAmount"));
        parms.Add(parm);
        parm = new ReportParameter("Lan_ReceivableAmount", GetMutillanguage("SalesBehavior_Receivable"));
        parms.Add(parm);
        parm = new ReportParameter("Lan_ReceivedAmount", GetMutillanguage("SalesBehavior_PaidAmount"));
        parms.Add(parm);
        parm = new ReportParameter("Lan_UnreceivedAmount", GetMutillanguage("SalesBehavior_UnPaidAmount"));
        parms.Add(parm);   
        // The total label is fetched with a colon appended, unlike the other captions.
        parm = new ReportParameter("Lan_Total", GetMutillanguageWithColon("SalesBehavior_total"));
        parms.Add(parm);   
        // The date and currency formats go in as parameters, so the report can format the values
        // itself.
        parm = new ReportParameter("DateFormat", UIHelper.CurrentDateFormat);
        parms.Add(parm);
        parm = new ReportParameter("CurrencyFormat", FormatManager.FORMAT_CURRENCY);
        parms.Add(parm);

        return parms;
    }

    /// <summary>
    /// 排序条件
    /// </summary>
    /// <returns></returns>
    private string GetOrder()
    {
        StringBuilder sbOrder = new StringBuilder();
        // Newest orders come first, sorted by effective date descending.
        sbOrder.Append("so.SO_EFFECTDT DESC ");
        return sbOrder.ToString();
    }

    /// <summary>
    /// 查询条件
    /// </summary>
    /// <returns></returns>
    private string GetWhere()
    {
        // Each clause starts with "AND" and ends with a space, so clauses can be concatenated in
        // any combination. An empty result means no filter at all.
        StringBuilder sbWhere = new StringBuilder();

        // Users without AccessAll on _10070 see only rows for which GetSRFEmpRel with their
        // employee number is greater than 0.
        if (!Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl._10070, OperateEnumCollection.AccessAll))
        {
            sbWhere.AppendFormat("AND dbo.GetSRFEmpRel(sr.SRF_KEY,N'{0}')>0 ", UserInfo.EMP_EMP_NO);
        }

        if (!string.IsNullOrEmpty(txtCustName.Text.Trim()))
        {
            // The text goes through Method.FilterSql and is wrapped in % on both sides, so it
            // matches anywhere in the name.
            sbWhere.AppendFormat("AND cu.CUS_NM_LINE LIKE N'%{0}%' ", Method.FilterSql( txtCustName.Text.Trim()));
        }

        if (!string.IsNullOrEmpty(txtOrderNo.Text.Trim()))
        {
            sbWhere.AppendFormat("AND so.SO_ORDER_NO LIKE N'%{0}%' ", Method.FilterSql(txtOrderNo.Text.Trim()));
        }

        DateTime orderDate;

        if (!string.IsNullOrEmpty(txtOrderDateStart.Text.Trim()))
        {
            // Unparseable dates are skipped, leaving that end of the range open. A valid start
            // becomes "yyyyMMdd 0:00:00" in invariant digits.
            if (DateTime.TryParse(txtOrderDateStart.Text.Trim(), out orderDate))
            {
                sbWhere.AppendFormat("AND so.SO_EFFECTDT >= '{0}' ", string.Format("{0} 0:00:00", orderDate.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture)));
            }
        }

        if (!string.IsNullOrEmpty(txtOrderDateEnd.Text.Trim()))
        {
            if (DateTime.TryParse(txtOrderDateEnd.Text.Trim(), out orderDate))
            {
                // The end bound uses 23:59:59, so orders from anywhere in the end day are
                // included. The 5th of March becomes "yyyy0305 23:59:59".
                sbWhere.AppendFormat("AND so.SO_EFFECTDT <= '{0}' ", string.Format("{0} 23:59:59", orderDate.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture)));
            }
        }

        if (!string.IsNullOrEmpty(txtSalesPerson.Text.Trim()))
        {
            sbWhere.AppendFormat("AND emp.EMP_NAME LIKE N'%{0}%' ", Method.FilterSql(txtSalesPerson.Text.Trim()));
        }

        // An empty selection applies no payment filter. "1" and "2" are matched exactly, and any
        // other non-empty value takes the last branch.
        if (!string.IsNullOrEmpty(ddlPaidStatus.SelectedValue))
        {
            if (ddlPaidStatus.SelectedValue == "1")
            {
                // Selects contracts with a positive total whose outstanding amount is 0, where
                // outstanding is the total minus the summed remittances, clamped at 0. With a
                // total of 100, remittances of 40 and 60, or an overpayment of 120, the contract
                // qualifies.
                sbWhere.Append("AND sc.SC_TOTAL_AMT>0 AND ISNULL((CASE WHEN (sc.SC_TOTAL_AMT-ISNULL((SELECT SUM(scr.SCR_REMIT_AMT) FROM dbo.SALES_CONT_REMIT scr WHERE scr.SCR_SC_NO=sc.SC_NO),0))<0 THEN 0 ELSE (sc.SC_TOTAL_AMT-ISNULL((SELECT SUM(scr.SCR_REMIT_AMT) FROM dbo.SALES_CONT_REMIT scr WHERE scr.SCR_SC_NO=sc.SC_NO),0)) END),0)=0 ");
            }
            else if (ddlPaidStatus.SelectedValue == "2")
            {
                // Selects contracts with a positive total and no remittance recorded, since a
                // missing sum counts as 0.
                sbWhere.Append("AND sc.SC_TOTAL_AMT>0 AND ISNULL((SELECT SUM(scr.SCR_REMIT_AMT) FROM dbo.SALES_CONT_REMIT scr WHERE scr.SCR_SC_NO=sc.SC_NO),0)=0 ");
            }
            else
            {
                // Selects contracts with some remittance and a positive clamped outstanding
                // amount. A total of 100 with 30 remitted leaves 70 outstanding and qualifies.
                sbWhere.Append("AND sc.SC_TOTAL_AMT>0 AND ISNULL((SELECT SUM(scr.SCR_REMIT_AMT) FROM dbo.SALES_CONT_REMIT scr WHERE scr.SCR_SC_NO=sc.SC_NO),0)>0 AND ISNULL((CASE WHEN (sc.SC_TOTAL_AMT-ISNULL((SELECT SUM(scr.SCR_REMIT_AMT) FROM dbo.SALES_CONT_REMIT scr WHERE scr.SCR_SC_NO=sc.SC_NO),0))<0 THEN 0 ELSE (sc.SC_TOTAL_AMT-ISNULL((SELECT SUM(scr.SCR_REMIT_AMT) FROM dbo.SALES_CONT_REMIT scr WHERE scr.SCR_SC_NO=sc.SC_NO),0)) END),0)>0 ");
            }
        }

        return sbWhere.ToString();
    }

    /// <summary>
    /// 多语言页数显示
    /// </summary>
    /// <param name="val"></param>
    /// <returns></returns>
    private string GetPartMullanague(string val)
    {
        string pagingText = GetMutillanguage("COMMON_GridView_Paging_Text");
        // The text before the first "/" of the resource is used as a format string, with the row
        // count as {0}. Without a "/", the whole text is used.
        string firstPart = pagingText.Split('/')[0];
        return string.Format(firstPart, val);
    }
}
