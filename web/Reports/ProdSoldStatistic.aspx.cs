/*
 * Reports sales quantity and totals per product for sales orders, filtered by product number,
 * product name, effective date range and category. On first load Page_Load fills the category list
 * and current-month dates, then calls BindGrid. BindGrid builds the WHERE fragment, caches it in
 * ViewState together with a dictionary of applied filter captions, fetches the table from
 * orderBl.GetProdSoldStatistic and binds it with localized captions to the local report.
 * btnSearch_Click sets hfLoad to "1" and drops the cached filter so that BindGrid rebuilds it from
 * the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Text;
using System.Drawing.Drawing2D;
using Lorrolio.CRMS.BLL.CRMSetting;
using Microsoft.Reporting.WebForms;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;

public partial class Reports_ProdSoldStatistic : PageBase
{
    orderBL orderBl = new orderBL();

    protected void Page_Load(object sender, EventArgs e)
    {
        // An Expires of -1 marks the response as already expired, so the browser reloads instead
        // of showing a cached report.
        Response.Expires = -1;
        if (!IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl.ProdSoledReport);
            rptResult.ShowExportControls = Authorization.Validate(UserInfo.USER_ID,
                ConstantEnum.UserControl.ProdSoledReport, ConstantEnum.Operate.Export);
            UIHelper.BindCodesToDdl(ddlType, "PROD_TYP_CD", true);
            txtStartDT.Text = DateTimeEx.GetFirstofMonthDate(DateTime.Now).ToShortDateString();
            txtEndDT.Text = DateTime.Now.ToShortDateString();
            BindGrid();
        }
    }

    private void BindGrid()
    {
        string strSort = "";
        // The sort text comes from ViewState["sortStr"] when present; otherwise an empty sort is
        // passed on.
        if (this.ViewState["sortStr"] != null)
        {
            strSort = this.ViewState["sortStr"].ToString();
        }

        StringBuilder strWhere = new StringBuilder();
        // The filter is rebuilt only when none is cached. Otherwise the cached text is reused and
        // current form values are ignored until btnSearch_Click removes the cache.
        if (this.ViewState["strWhere"] == null)
        {
            // filterList maps a caption key to the user's input for each filter applied, for
            // example "Report_SalesDate" to the date range text. It is saved in ViewState next to
            // the filter.
            Dictionary<string, object> filterList = new Dictionary<string, object>();
            string date = "";
            if (!string.IsNullOrEmpty(txtProdNo.Text.Trim()))
            {
                strWhere.Append(" AND SD.SOD_PROD_NO LIKE N'%" + FilterSql(txtProdNo.Text) + "%' ");
                filterList.Add("SalesBehavior_ProductNO", txtProdNo.Text.Trim());
            }
            if (!string.IsNullOrEmpty(txtProdName.Text.Trim()))
            {
                strWhere.Append(" AND SD.SOD_PROD_NAME LIKE N'%" + FilterSql(txtProdName.Text) + "%' ");
                filterList.Add("SalesBehavior_ProductName", txtProdName.Text.Trim());
            }
            if (txtStartDT.Text.Trim() != "")
            {
                // The start text is used as typed after FilterSql, while the end date must parse
                // before it is used.
                strWhere.AppendFormat(" AND S.SO_EFFECTDT>=N'{0}' ", FilterSql(txtStartDT.Text.Trim()));
                date = txtStartDT.Text.Trim() + " -- ";
            }
            DateTime endDT;
            // The end date moves one day forward and is compared with a strict less-than, so
            // orders on the whole end day count. An end text that fails to parse adds neither the
            // clause nor any part of the date caption.
            if (txtEndDT.Text.Trim() != "" && DateTime.TryParse(txtEndDT.Text.Trim(), out endDT))
            {
                strWhere.AppendFormat(" AND S.SO_EFFECTDT<N'{0}' ", endDT.AddDays(1).ToShortDateString());
                // The date caption reads "start -- end", "start -- " or " -- end", depending on
                // which bounds were given.
                if (date != "")
                {
                    date += txtEndDT.Text.Trim();
                }
                else
                {
                    date = " -- " + txtEndDT.Text.Trim();
                }
            }
            if (date != "")
            {
                filterList.Add("Report_SalesDate", date);
            }
            if (!String.IsNullOrEmpty(ddlType.SelectedValue))
            {
                strWhere.Append(" AND P.PROD_CLASS_ID = " + Method.FixToInt(ddlType.SelectedValue));
                filterList.Add("SystemSetting_Category", ddlType.SelectedItem.Text);
            }
            // While hfLoad is "0", only orders whose SRF_EMP_NO is the current employee count.
            // Once a search sets it to "1", the GetSRFEmpRel restriction applies instead, and only
            // for users without the Read right on IntentionOrder.
            if (hfLoad.Value == "0")
            {
                strWhere.AppendFormat(" AND SR.SRF_EMP_NO = N'{0}' ", UserInfo.EMP_EMP_NO);
            }
            else if (!Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.IntentionOrder, ConstantEnum.Operate.Read))//可看下属的意向单
            {
                strWhere.AppendFormat(" AND dbo.GetSRFEmpRel(SR.SRF_KEY,N'{0}')>0 ", UserInfo.EMP_EMP_NO);
            }
            this.ViewState["strWhere"] = strWhere.ToString();
            this.ViewState["filterList"] = filterList;
        }
        else
        {
            strWhere.Append(this.ViewState["strWhere"].ToString());
        }
        DataTable dtExport = new DataTable();
        dtExport = orderBl.GetProdSoldStatistic(strWhere.ToString(), strSort);
        // The row count goes into the localized total text. The label is hidden for zero rows,
        // while the report still shows, empty.
        if (dtExport.Rows.Count > 0)
        {
            KYlbl_totals.Text = getPartMullanague(dtExport.Rows.Count.ToString());
            KYlbl_totals.Visible = true;
        }
        else
        {
            KYlbl_totals.Visible = false;
        }

        rptResult.Visible = true;
        //设置内核显示的数据
        ReportParameter[] parameters = new ReportParameter[]
                                           {
                                               new ReportParameter("Title", GetMutillanguage("SMENUFUNC_MENUTEXT_10008_8")),
                                               new ReportParameter("Header_No", GetMutillanguage("SalesBehavior_Item")),
                                               new ReportParameter("Header_ProdNo", GetMutillanguage("SalesBehavior_ProductNO")),
                                               new ReportParameter("Header_ProdName", GetMutillanguage("SalesBehavior_ProductName")),
                                               new ReportParameter("Header_SalesQty", GetMutillanguage("Report_AmtSalesVolume")),
                                               new ReportParameter("Header_SalesSubTotal", GetMutillanguage("Report_AmtTotal")),
                                               new ReportParameter("Footer_lblTotal",GetMutillanguageWithColon("Report_Amount")),
                                               new ReportParameter("CurrencyFormat",FormatManager.FORMAT_CURRENCY),
                                               new ReportParameter("QtyFormat",FormatManager.FORMAT_QTY)
                                           };
        // Each parameter name must match one declared in the report definition. The two format
        // parameters pass FormatManager's currency and quantity formats.
        rptResult.LocalReport.SetParameters(parameters);
        ReportDataSource ds = new ReportDataSource("ProdSoldStatistic_DT_List", dtExport);
        // Clearing before adding keeps a single ProdSoldStatistic_DT_List source across repeated
        // binds.
        rptResult.LocalReport.DataSources.Clear();
        rptResult.LocalReport.DataSources.Add(ds);
        rptResult.LocalReport.Refresh();
    }

    #region btnSearch_Click
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Setting hfLoad to "1" lifts the own-employee restriction from this search on. Removing
        // both ViewState entries forces BindGrid to read the form again.
        hfLoad.Value = "1";
        this.ViewState.Remove("strWhere");
        this.ViewState.Remove("filterList");
        BindGrid();
    }
    #endregion

    #region 处理国际化文字
    /// <summary>
    /// Returns the localized paging text up to the first '/', with val placed into its {0}. Without
    /// a '/', the whole text is used.
    /// </summary>
    private string getPartMullanague(string val)
    {
        string totalStr = GetMutillanguage("COMMON_GridView_Paging_Text");
        string part1 = totalStr.Split('/')[0];
        return string.Format(part1, val);
    }
    #endregion
}
