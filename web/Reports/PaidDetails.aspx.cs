/*
 * Lists remittances against sales contracts in a ReportViewer control and shows the order total
 * and receivable sums. Page_Load fills the drop-downs and default paid-date range, then calls
 * LoadReport, and each search calls LoadReport again. LoadReport builds a WHERE fragment from the
 * controls with GetWhere and a fixed order with GetOrder. It passes both to GetPaidDetails, which
 * returns the rows and the two totals. The totals and translated labels then go to the report as
 * parameters next to the data table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;
using Microsoft.Reporting.WebForms;

public partial class Reports_PaidDetails : PageBase
{
    #region 变量定义

    /// <summary>
    /// LoadReport uses this object for the only data call on the page.
    /// </summary>
    private orderBL orderBl = new orderBL();

    #endregion

    #region 事件处理

    /// <summary>
    /// Page Load Event
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // A negative expiry marks the response as already expired, so the browser does not reuse a
        // cached report.
        Response.Expires = -1;
        if (!IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl.RptOrderDetails);
            // The toolbar export buttons are shown only to users with the Export right on this
            // report.
            rptResult.ShowExportControls = Authorization.Validate(
                UserInfo.USER_ID,
                ConstantEnum.UserControl.RptOrderDetails,
                ConstantEnum.Operate.Export);

            // The controls are filled before the first LoadReport, because GetWhere reads the
            // drop-downs and date boxes that InitPageControls sets.
            this.InitPageControls();
            this.LoadReport();
        }
    }

    /// <summary>
    /// 查询按钮点击事件
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">参数</param>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Filters are read straight from the controls on every load. No stored copy is kept that
        // would need clearing.
        this.LoadReport();
    }

    #endregion

    #region 私有方法

    /// <summary>
    /// 初始化页面控件
    /// </summary>
    private void InitPageControls()
    {
        // Both lists are filled from code tables. The true argument is passed to BindCodesToDdl in
        // both calls.
        UIHelper.BindCodesToDdl(this.ddlPayMethod, "PayMethod_CD", true);
        UIHelper.BindCodesToDdl(this.ddlPaidStatus, "ContractPaidStatus_CD", true);
        if (this.ddlPaidStatus.Items.Count > 0)
        {
            // The index advances only when nothing is removed, because removing an item shifts the
            // next one into the same index. For example, with values "", "1", "2", "2", both "2"
            // entries are dropped and the loop ends with two items.
            for (int i = 0; i < this.ddlPaidStatus.Items.Count; )
            {
                if (this.ddlPaidStatus.Items[i].Value == "2")
                {
                    this.ddlPaidStatus.Items.Remove(this.ddlPaidStatus.Items[i]);
                }
                else
                {
                    i++;
                }
            }
        }

        this.txtPaidDateStart.Text = DateTimeEx.GetFirstofMonthDate(DateTime.Now).ToShortDateString();
        this.txtPaidDateEnd.Text = DateTime.Now.ToShortDateString();
        // Status "1" is selected by default, so the first load applies the status "1" branch of
        // GetWhere, where nothing is left to receive.
        this.ddlPaidStatus.SelectedValue = "1";
    }

    /// <summary>
    /// 加载报表
    /// </summary>
    private void LoadReport()
    {
        DataTable dtData = new DataTable();
        string strWhere = this.GetWhere();
        string strSort = this.GetOrder();
        // Both totals are filled by GetPaidDetails through out parameters and are passed to the
        // report.
        decimal totalAmount = 0;
        decimal receivableAmount = 0;
        // 获取数据
        dtData = this.orderBl.GetPaidDetails(strWhere, strSort, out totalAmount, out receivableAmount);

        // 显示统计
        if (dtData.Rows.Count > 0)
        {
            // The row count is formatted through the paging text resource for the total label.
            this.KYlbl_totals.Text = this.GetPartMullanague(dtData.Rows.Count.ToString());
            this.KYlbl_totals.Visible = true;
        }
        else
        {
            this.KYlbl_totals.Visible = false;
        }

        // 准备报表参数
        ReportParameter[] parameterList = this.GetReportParameters(totalAmount, receivableAmount).ToArray();

        // 报表数据源
        ReportDataSource reportDataSource = new ReportDataSource("dsPaidDetails_dtPaidDetails", dtData);
        
        // 显示报表
        this.rptResult.Visible = true;
        // Clearing before adding makes each search replace the table instead of adding a second
        // one. The name "dsPaidDetails_dtPaidDetails" must match the dataset in the report
        // definition.
        this.rptResult.LocalReport.DataSources.Clear();
        this.rptResult.LocalReport.SetParameters(parameterList);
        this.rptResult.LocalReport.DataSources.Add(reportDataSource);
        this.rptResult.LocalReport.Refresh();
    }

    /// <summary>
    /// 获取报表参数
    /// </summary>
    /// <param name="totalAmount">订单总金额</param>
    /// <param name="receivableAmount">未收款金额</param>
    /// <returns>报表参数列表</returns>
    private List<ReportParameter> GetReportParameters(decimal totalAmount, decimal receivableAmount)
    {
        List<ReportParameter> result = new List<ReportParameter>();
        ReportParameter param = null;

        // The Lan_ parameters carry translated column labels. Each name must match a parameter
        // declared in the report definition.
        param = new ReportParameter("Lan_Index", this.GetMutillanguage("Knowledge_Item"));
        result.Add(param);
        param = new ReportParameter("Lan_Title", this.GetMutillanguage("SMENUFUNC_MENUTEXT_10008_15"));
        result.Add(param);
        param = new ReportParameter("Lan_CustName", this.GetMutillanguage("CustomerService_CustName"));
        result.Add(param);
        param = new ReportParameter("Lan_OrderNo", this.GetMutillanguage("SalesBehavior_OrderNo"));
        result.Add(param);
        param = new ReportParameter("Lan_OrderDate", this.GetMutillanguage("SalesBehavior_ContractExpiry"));
        result.Add(param);
        param = new ReportParameter("Lan_EmpName", this.GetMutillanguage("SalesBehavior_lblSalesman"));
        result.Add(param);
        param = new ReportParameter("Lan_TotalAmount", this.GetMutillanguage("SalesBehavior_OrderAmount"));
        result.Add(param);
        param = new ReportParameter("Lan_ReceivableAmount", this.GetMutillanguage("SalesBehavior_Receivable"));
        result.Add(param);
        param = new ReportParameter("Lan_PaidDate", this.GetMutillanguage("SalesBehavior_RemitDate"));
        result.Add(param);
        param = new ReportParameter("Lan_PaidMethod", this.GetMutillanguage("SalesBehavior_ContractPayMethod"));
        result.Add(param);
        param = new ReportParameter("Lan_PaidCreator", this.GetMutillanguage("SalesBehavior_RemitCreator"));
        result.Add(param);
        param = new ReportParameter("Lan_RemitAmount", this.GetMutillanguage("SalesBehavior_RemitAmount"));
        result.Add(param);
        // The total label uses the variant of the resource that ends with a colon.
        param = new ReportParameter("Lan_Total", this.GetMutillanguageWithColon("SalesBehavior_total"));
        result.Add(param);

        param = new ReportParameter("DateFormat", UIHelper.CurrentDateFormat);
        result.Add(param);
        // Both sums are turned into currency strings here, so the report receives text rather than
        // numbers.
        param = new ReportParameter("TotalAmount", 
            Lorrolio.CRMS.BLL.CRMSetting.FormatManager.FormatCurrency(totalAmount));
        result.Add(param);
        param = new ReportParameter("ReceivableAmount",
            Lorrolio.CRMS.BLL.CRMSetting.FormatManager.FormatCurrency(receivableAmount));
        result.Add(param);

        // The FORMAT_CURRENCY string is passed along as its own parameter, separate from the two
        // formatted totals.
        param = new ReportParameter("CurrencyFormat", 
            Lorrolio.CRMS.BLL.CRMSetting.FormatManager.FORMAT_CURRENCY);
        result.Add(param);

        return result;
    }

    /// <summary>
    /// 获取排序
    /// </summary>
    /// <returns>排序</returns>
    private string GetOrder()
    {
        StringBuilder strBud = new StringBuilder();
        // The order is fixed with the newest remittance first, and no control on the page changes
        // it.
        strBud.Append("scr.SCR_REMIT_DT DESC ");

        return strBud.ToString();
    }

    /// <summary>
    /// 获取查询条件
    /// </summary>
    /// <returns>查询条件</returns>
    private string GetWhere()
    {
        // Every fragment starts with AND and ends with a space, so they join in any order. This
        // first one keeps only contracts that have at least one row in SALES_CONT_REMIT.
        StringBuilder strBud = new StringBuilder();
        // 款项
        strBud.Append("AND EXISTS(SELECT 1 FROM dbo.SALES_CONT_REMIT WHERE SCR_SC_NO=sc.SC_NO) ");

        // 数据过滤
        if (!Authorization.Validate(
             UserInfo.USER_ID,
             ConstantEnum.UserControl.AllData,
             ConstantEnum.Operate.View))
        {
            // Without the view-all-data right, rows are limited to those where GetSRFEmpRel is
            // positive for the current employee number.
            strBud.AppendFormat("AND dbo.GetSRFEmpRel(sr.SRF_KEY,N'{0}')>0 ", UserInfo.EMP_EMP_NO);
        }

        if (!string.IsNullOrEmpty(this.txtCustName.Text.Trim()))
        {
            // The free-text filters go through Method.FilterSql and match anywhere in the column.
            strBud.AppendFormat("AND cu.CUS_NM_LINE LIKE N'%{0}%' ",
                Method.FilterSql(this.txtCustName.Text.Trim()));
        }

        if (!string.IsNullOrEmpty(this.txtOrderDateStart.Text.Trim()))
        {
            // The start gets " 0:00:00" and the end gets " 23:59:59", so both bounds are inclusive
            // and the whole end day counts. Single quotes are doubled to keep the value inside its
            // literal.
            strBud.AppendFormat("AND so.SO_EFFECTDT >= '{0}' ",
                string.Format("{0} 0:00:00", this.txtOrderDateStart.Text.Trim().Replace("'", "''")));
        }

        if (!string.IsNullOrEmpty(this.txtOrderDateEnd.Text.Trim()))
        {
            strBud.AppendFormat("AND so.SO_EFFECTDT <= '{0}' ",
                string.Format("{0} 23:59:59", this.txtOrderDateEnd.Text.Trim().Replace("'", "''")));
        }

        if (!string.IsNullOrEmpty(this.txtEmpName.Text.Trim()))
        {
            strBud.AppendFormat("AND emp.EMP_NAME LIKE N'%{0}%' ",
                Method.FilterSql(this.txtEmpName.Text.Trim()));
        }

        if (!string.IsNullOrEmpty(this.txtPaidDateStart.Text.Trim()))
        {
            strBud.AppendFormat("AND scr.SCR_REMIT_DT >= '{0}' ",
                string.Format("{0} 0:00:00", this.txtPaidDateStart.Text.Trim().Replace("'", "''")));
        }

        if (!string.IsNullOrEmpty(this.txtPaidDateEnd.Text.Trim()))
        {
            strBud.AppendFormat("AND scr.SCR_REMIT_DT <= '{0}' ",
                string.Format("{0} 23:59:59", this.txtPaidDateEnd.Text.Trim().Replace("'", "''")));
        }

        if (!string.IsNullOrEmpty(this.txtOrderNo.Text.Trim()))
        {
            strBud.AppendFormat("AND so.SO_ORDER_NO LIKE N'%{0}%' ",
                Method.FilterSql(this.txtOrderNo.Text.Trim()));
        }

        if (!string.IsNullOrEmpty(this.txtPaidCreator.Text.Trim()))
        {
            strBud.AppendFormat("AND emp1.EMP_NAME LIKE N'%{0}%' ",
                Method.FilterSql(this.txtPaidCreator.Text.Trim()));
        }

        // The pay-method clause is added only when the selection parses as an integer. An empty or
        // non-numeric value adds no clause.
        int payMethod;
        if (!string.IsNullOrEmpty(this.ddlPayMethod.SelectedValue)
            && int.TryParse(this.ddlPayMethod.SelectedValue, out payMethod))
        {
            strBud.AppendFormat("AND scr.SCR_PAY_METHOD = {0} ",
                payMethod);
        }

        if (!string.IsNullOrEmpty(this.ddlPaidStatus.SelectedValue))
        {
            // The remaining amount is the contract total minus the sum of its remittances, raised
            // to 0 if negative. Status "1" keeps contracts with a positive total and nothing
            // remaining. For example, a total of 100 with remittances of 40 and 60 leaves 0, and
            // an overpayment of 120 also counts as 0.
            if (this.ddlPaidStatus.SelectedValue == "1")
            {
                strBud.Append("AND sc.SC_TOTAL_AMT>0 AND ISNULL((CASE WHEN (sc.SC_TOTAL_AMT-ISNULL((SELECT SUM(scr.SCR_REMIT_AMT) FROM dbo.SALES_CONT_REMIT scr WHERE scr.SCR_SC_NO=sc.SC_NO),0))<0 THEN 0 ELSE (sc.SC_TOTAL_AMT-ISNULL((SELECT SUM(scr.SCR_REMIT_AMT) FROM dbo.SALES_CONT_REMIT scr WHERE scr.SCR_SC_NO=sc.SC_NO),0)) END),0)=0 "); 
            }
            else
            {
                // Any other status keeps contracts that have received something but still have an
                // amount remaining. For example, a total of 100 with 30 remitted leaves 70, so the
                // contract matches.
                strBud.Append("AND sc.SC_TOTAL_AMT>0 AND ISNULL((SELECT SUM(scr.SCR_REMIT_AMT) FROM dbo.SALES_CONT_REMIT scr WHERE scr.SCR_SC_NO=sc.SC_NO),0)>0 AND ISNULL((CASE WHEN (sc.SC_TOTAL_AMT-ISNULL((SELECT SUM(scr.SCR_REMIT_AMT) FROM dbo.SALES_CONT_REMIT scr WHERE scr.SCR_SC_NO=sc.SC_NO),0))<0 THEN 0 ELSE (sc.SC_TOTAL_AMT-ISNULL((SELECT SUM(scr.SCR_REMIT_AMT) FROM dbo.SALES_CONT_REMIT scr WHERE scr.SCR_SC_NO=sc.SC_NO),0)) END),0)>0 ");
            }
        }

        return strBud.ToString();
    }

    /// <summary>
    /// 获取第几个部分的多国语
    /// </summary>
    /// <param name="val">数字</param>
    /// <returns>第几个部分的多国语</returns>
    private string GetPartMullanague(string val)
    {
        // The text before the first '/' in the paging resource is used as a format string with the
        // count as {0}. If the resource has no slash, the whole text is used.
        string MullanagueInfo = this.GetMutillanguage("COMMON_GridView_Paging_Text");
        string MullanagueInfoFirstPart = MullanagueInfo.Split('/')[0];

        return string.Format(MullanagueInfoFirstPart, val);
    }

    #endregion
}
