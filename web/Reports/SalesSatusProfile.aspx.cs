/*
 * Renders a sales-status local report of orders, with amounts and received amounts, filtered by
 * customer, effective date, salesperson, product and remarks. On the first request Page_Load sets
 * the date range to the current month and calls BindGrid. BindGrid builds the SQL condition once
 * and caches it in ViewState under "strWhere", so later calls reuse the same filter.
 * btnSearch_Click removes the cached condition and marks the page as searched in hfLoad before
 * rebinding. The rows come from orderBL.GetSalesSatusProfileList and are bound to the report with
 * localized captions.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.BLL.CRMSetting;
using Lorrolio.CRMS.Entities;
using Microsoft.Reporting.WebForms;
using Lorrolio.CRMS.Common.Controls;

public partial class Reports_SalesSatusProfile : PageBase
{
    orderBL orderBl = new orderBL();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Marks the response as already expired so the browser does not show a cached report.
        Response.Expires = -1;
        if (!IsPostBack)
        {
            base.AuthorizationReview(ConstantEnum.UserControl.Report_SalesStatus);
            rptResult.ShowExportControls=Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.Report_SalesStatus,ConstantEnum.Operate.EXPORT);
            this.txtStartDT.Text =Lorrolio.CRMS.Common.DateTimeEx.GetFirstofMonthDate(DateTime.Now).ToShortDateString();
            this.txtEndDT.Text = DateTime.Now.ToShortDateString();
            BindGrid();
        }
    }

    private void BindGrid()
    {

        // Sorting stays empty unless ViewState holds "sortStr".
        string strSort = "";
        if (this.ViewState["sortStr"] != null)
        {
            strSort = this.ViewState["sortStr"].ToString();
        }
        StringBuilder strWhere = new StringBuilder();
        Dictionary<string, object> filterList;
        // A cached condition means the filter was already built for this search; the textboxes are
        // ignored until btnSearch_Click clears the cache.
        if (this.ViewState["strWhere"] == null)
        {
            filterList = new Dictionary<string, object>();
            string strSalesDate = "";
            // hfLoad is "1" only after a search click. Before that, the report shows only the
            // current user's own orders and the salesperson box is filled with the user's name.
            if (hfLoad.Value == "0")
            {
                txtEscOwner.Text = UserInfo.EMP_NAME;
                strWhere.AppendFormat(" AND SR.SRF_EMP_NO = N'{0}' ",UserInfo.EMP_EMP_NO);
            }
            else if (!Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.Report_SalesStatus, ConstantEnum.Operate.READ))
            {
                strWhere.AppendFormat(" AND dbo.GetSRFEmpRel(SR.SRF_KEY,N'{0}')>0 ", UserInfo.EMP_EMP_NO);
            }
            // Each filter also records its display value in filterList under a resource key, and
            // the list is saved in ViewState with the condition.
            if (!string.IsNullOrEmpty(txtCustName.Text.Trim()))
            {
                strWhere.Append(" AND C.CUS_NM_LINE LIKE N'%" + base.FilterSql(txtCustName.Text) + "%' ");
                filterList.Add("CustomerResource_CustName", txtCustName.Text.Trim());
            }
            if (txtStartDT.Text.Trim() != "")
            {
                strWhere.AppendFormat(" AND S.SO_EFFECTDT>=N'{0}' ", txtStartDT.Text.Trim().Replace("'", "''"));
                // Builds the date caption: start only gives "S -- ", both dates give "S -- E", and
                // end only gives " -- E".
                strSalesDate = txtStartDT.Text.Trim() + " -- ";
            }
            DateTime endDT;
            // An end date that does not parse is skipped without error. A valid one is moved
            // forward a day and compared with "<", so the whole end day is included.
            if (txtEndDT.Text.Trim() != "" && DateTime.TryParse(txtEndDT.Text.Trim(), out endDT))
            {
                strWhere.AppendFormat(" AND S.SO_EFFECTDT<N'{0}' ", endDT.AddDays(1).ToShortDateString());
                if (strSalesDate != "")
                {
                    strSalesDate += txtEndDT.Text.Trim();
                }
                else
                {
                    strSalesDate = strSalesDate + " -- " + txtEndDT.Text.Trim();
                }
            }
            if (strSalesDate != "")
            {
                filterList.Add("Report_SalesDate", strSalesDate);
            }
            // On the first load this box already holds the user's name, so a name LIKE filter is
            // added alongside the employee-number filter.
            if (!string.IsNullOrEmpty(txtEscOwner.Text.Trim()))
            {
                strWhere.Append(" AND E.EMP_NAME LIKE N'%" + base.FilterSql(txtEscOwner.Text) + "%' ");
                filterList.Add("SalesBehavior_lblSalesman", txtEscOwner.Text.Trim());
            }
            if (!string.IsNullOrEmpty(txtProdName.Text.Trim()))
            {
                strWhere.Append(" AND SD.SOD_PROD_NAME LIKE N'%" + base.FilterSql(this.txtProdName.Text) + "%' ");
                filterList.Add("SalesBehavior_ProductName", txtProdName.Text.Trim());
            }
            if (!string.IsNullOrEmpty(txtRemarks.Text.Trim()))
            {
                strWhere.Append(" AND S.SO_REMARK LIKE N'%" + base.FilterSql(this.txtRemarks.Text) + "%' ");
                filterList.Add("SalesBehavior_Remark", txtRemarks.Text.Trim());
            }
            // The cached condition stays in ViewState until the next search click removes it.
            this.ViewState["strWhere"] = strWhere.ToString();
            this.ViewState["filterList"] = filterList;
        }
        else
        {
            strWhere.Append(this.ViewState["strWhere"].ToString());
        }
        DataTable result = new DataTable();
        result = orderBl.GetSalesSatusProfileList(strWhere.ToString(), strSort);
        // Zero rows only hides the count label; the report is still shown with an empty table.
        if(result.Rows.Count>0)
        {
             this.KYlbl_totals.Text = getPartMullanague(result.Rows.Count.ToString());
                      this.KYlbl_totals.Visible = true;
        }
        else
        {
            this.KYlbl_totals.Visible = false;
        }
        this.rptResult.Visible = true;
        ReportParameter[] parameters = new ReportParameter[] 
		{      
            new ReportParameter("Title",GetMutillanguage("SMENUFUNC_MENUTEXT_10008_5")),				
			new ReportParameter("Header_No",base.GetMutillanguage("SalesBehavior_Item")),
			new ReportParameter("Header_CustName",base.GetMutillanguage("CustomerResource_CustName")),
			new ReportParameter("Header_SalesPerson",base.GetMutillanguage("SalesBehavior_lblSalesman")),
            new ReportParameter("Header_SalesDate",base.GetMutillanguage("SalesBehavior_ContractExpiry")),
            new ReportParameter("Header_OrderNo",base.GetMutillanguage("SalesBehavior_OrderNo")),
            new ReportParameter("Header_OrderAmount",GetMutillanguage("Report_OrderAmount")),
            new ReportParameter("Header_OrderEfferAmount",GetMutillanguage("Report_ReceivedAmount")),
            new ReportParameter("DateTimeFormat",UIHelper.CurrentDateFormat),
           new ReportParameter("Footer_lblTotal", base.GetMutillanguageWithColon("Report_Amount")),
           new ReportParameter("CurrencyFormat", FormatManager.FORMAT_CURRENCY)
            		};
        // Parameter names and the data source name must match those declared in the report
        // definition.
        this.rptResult.LocalReport.SetParameters(parameters);
        ReportDataSource rds = new ReportDataSource("SalesStatusProfile_DT_List", result);
       this.rptResult.LocalReport.DataSources.Clear();
       this.rptResult.LocalReport.DataSources.Add(rds);
       this.rptResult.LocalReport.Refresh();
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Switching hfLoad to "1" drops the own-orders default. Removing the cached entries makes
        // BindGrid rebuild the condition from the current controls.
        hfLoad.Value = "1";
        this.ViewState.Remove("strWhere");
        this.ViewState.Remove("filterList");
        BindGrid();
    }
    /// <summary>
    /// Returns the part of the paging resource text before its first '/', with the row count filled
    /// into {0}.
    /// </summary>
    private string getPartMullanague(string val)
      {
       string outPutTotal=base.GetMutillanguage("COMMON_GridView_Paging_Text");
       string strFirst=outPutTotal.Split('/')[0];
       return string.Format(strFirst, val);
      } 
}
