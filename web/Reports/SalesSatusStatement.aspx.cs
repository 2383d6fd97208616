/*
 * Shows a detailed sales statement filtered by customer, salesperson, product name, remarks and
 * order effective date. BindGrid first applies the access rule, then adds one condition for each
 * filled input. It caches the WHERE fragment and a dictionary of applied filters in view state,
 * then fetches rows through orderBL.GetSalesSatusStatementList and binds them, with localized
 * headings and formats, to the report viewer. Page_Load binds once with the current month as the
 * default range. btnSearch_Click clears both caches and sets hfLoad to "1", so the next bind reads
 * the inputs again.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.Reporting.WebForms;
using System.Data;
using System.Text;
using System.Collections.Generic;

using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.BLL.CRMSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using ConstantEnum = Lorrolio.CRMS.Entities.ConstantEnum;
using Lorrolio.CRMS.BLL;

public partial class Reports_SalesSatusStatement : PageBase
{
    orderBL orderBl = new orderBL();

    #region Event

    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Expires = -1;

        if (!IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl.SALES_STATUS_STATEMENT);
            rptResult.ShowExportControls = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SALES_STATUS_STATEMENT, ConstantEnum.Operate.EXPORT);
            txtStartDT.Text = DateTimeEx.GetFirstofMonthDate(DateTime.Now).ToShortDateString();
            txtEndDT.Text = DateTime.Now.ToShortDateString();
            BindGrid();
        }
    }

    /// <summary>
    /// 动态生成Grid
    /// </summary>
    private void BindGrid()
    {
        string sortStr = "";

        if (this.ViewState["sortStr"] != null)
        {
            sortStr = this.ViewState["sortStr"].ToString();
        }
        StringBuilder strWhere = new StringBuilder();


        if (this.ViewState["strWhere"] == null)
        {
            Dictionary<string, object> filterList = new Dictionary<string, object>();
            
            string sSalesDate = "";
            // While hfLoad is "0", the salesperson box is overwritten with the user's own name
            // before the name filter below reads it. The first bind therefore matches both the
            // employee number and a name LIKE condition, and that name appears in filterList.
            // After a search, users lacking the monitoring right get the GetSRFEmpRel
            // greater-than-zero restriction instead.
            if (hfLoad.Value == "0")
            {
                //销售人员只能看到自己的所有来往
                txtEscOwner.Text = UserInfo.EMP_NAME;
                strWhere.AppendFormat(" AND SR.SRF_EMP_NO = N'{0}' ", UserInfo.EMP_EMP_NO);
            }
            else
            {     if (!Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SALES_STATUS_SEARCH_LIST,ConstantEnum.Operate.SEARCH))//销售状况明细表监控查询权限
                {                   
                        strWhere.AppendFormat(" AND dbo.GetSRFEmpRel(SR.SRF_KEY,N'{0}')>0 ", UserInfo.EMP_EMP_NO);
                    
                }
            } 

            if (!string.IsNullOrEmpty(txtCustName.Text.Trim()))//客户名称
            {
                // Substring match on CUS_NM_LINE; the raw text goes through FilterSql, while the
                // trimmed text is recorded in the filter list.
                strWhere.Append(" AND C.CUS_NM_LINE LIKE N'%" + FilterSql(txtCustName.Text) + "%' ");
                filterList.Add("CustomerResource_CustName", txtCustName.Text.Trim());
            }

            if (txtStartDT.Text.Trim() != "")//订单生效日期
            {
                // Inclusive lower bound; single quotes are doubled before the text is placed
                // between quotes.
                strWhere.AppendFormat(" AND S.SO_EFFECTDT>=N'{0}' ", txtStartDT.Text.Trim().Replace("'", "''"));               
                sSalesDate = txtStartDT.Text.Trim() + " -- ";
            }
            DateTime endDT;
            // An exclusive bound on the next day covers the whole end day: end date D gives
            // SO_EFFECTDT < D+1. End text that is not a date adds neither a bound nor a label
            // part.
            if (txtEndDT.Text.Trim() != "" && DateTime.TryParse(txtEndDT.Text.Trim(), out endDT))//订单生效日期
            {
                strWhere.AppendFormat(" AND S.SO_EFFECTDT<N'{0}' ", endDT.AddDays(1).ToShortDateString());
                if (sSalesDate != "")
                {
                    sSalesDate += txtEndDT.Text.Trim();
                }
                else
                {
                    sSalesDate = " -- " + txtEndDT.Text.Trim();
                }
            }

            // The label mirrors what was typed, giving "start -- end", "start -- " or " -- end";
            // an empty label adds no entry.
            if (sSalesDate != "")
            {
                filterList.Add("Report_SalesDate", sSalesDate);
            }

            // This reads txtEscOwner after the access block above, so a first-load bind filters on
            // the user's own name whenever that name is non-empty.
            if (!string.IsNullOrEmpty(txtEscOwner.Text.Trim()))//销售人员
            {
                strWhere.Append(" AND E.EMP_NAME LIKE N'%" + FilterSql(txtEscOwner.Text) + "%' ");
                filterList.Add("SalesBehavior_lblSalesman", txtEscOwner.Text.Trim());
            }

            if (!string.IsNullOrEmpty(txtProdName.Text.Trim()))//产品名称
            {
                strWhere.Append(" AND SD.SOD_PROD_NAME LIKE N'%" + FilterSql(txtProdName.Text) + "%' ");
                filterList.Add("SalesBehavior_ProductName", txtProdName.Text.Trim());
            }

            if (!string.IsNullOrEmpty(txtRemarks.Text.Trim()))//备注
            {
                // Remarks match anywhere within SO_REMARK.
                strWhere.Append(" AND S.SO_REMARK LIKE N'%" + FilterSql(txtRemarks.Text) + "%' ");
                filterList.Add("SalesBehavior_Remark", txtRemarks.Text.Trim());
            }

            // Later binds reuse the cached filters until btnSearch_Click removes both keys, so
            // edits in the boxes have no effect until a search is run.
            this.ViewState["strWhere"] = strWhere.ToString();
            this.ViewState["filterList"] = filterList;
        }
        else
        {
            strWhere.Append(this.ViewState["strWhere"].ToString());
        }


        DataTable dtPage = new DataTable();
        dtPage = orderBl.GetSalesSatusStatementList(strWhere.ToString(), sortStr);
        //绑定标签总数
        if (dtPage.Rows.Count > 0)
        {
            KYlbl_totals.Text = getPartMullanague(dtPage.Rows.Count.ToString());
            KYlbl_totals.Visible = true;
        }
        else
        {
            KYlbl_totals.Visible = false;
        }
        rptResult.Visible = true;


        // Parameter names must exist in the report definition, or SetParameters throws.
        // DateTimeFormat, CurrencyFormat and QtyFormat pass the application's display patterns for
        // dates, amounts and quantities to the report.
        ReportParameter[] paras = new ReportParameter[]
        { 
            new ReportParameter("Title", GetMutillanguage("SMENUFUNC_MENUTEXT_10008_4")),//销售状况明细表
            new ReportParameter("Header_No", GetMutillanguage("SalesBehavior_Item")),//序号
            new ReportParameter("Header_CustName", GetMutillanguage("CustomerResource_CustName")),//客户名称
            new ReportParameter("Header_SalesPerson", GetMutillanguage("SalesBehavior_lblSalesman")),//销售负责人
            new ReportParameter("Header_SalesDate", GetMutillanguage("SalesBehavior_ContractExpiry")),//生效日期
            new ReportParameter("Header_OrderNo", GetMutillanguage("SalesBehavior_OrderNo")),//合同编号
            new ReportParameter("Header_ProdName", GetMutillanguage("SalesBehavior_ProductName")),//产品名称
            new ReportParameter("Header_ProdQty", GetMutillanguage("SalesBehavior_Qty")),//销售数量
            new ReportParameter("Header_ProdUnit", GetMutillanguage("SalesBehavior_Unit")),//单位
            new ReportParameter("Header_ProdPrice", GetMutillanguage("SalesBehavior_UnitPrice")),//售价 
            new ReportParameter("Header_ProdSubTotal", GetMutillanguage("Report_Subtotal")),//小计
            new ReportParameter("DateTimeFormat",UIHelper.CurrentDateFormat),//生效日期格式
            new ReportParameter("Footer_lblTotal", GetMutillanguageWithColon("Report_Amount")),//金额
            new ReportParameter("CurrencyFormat",FormatManager.FORMAT_CURRENCY),//金额格式
            new ReportParameter("QtyFormat",FormatManager.FORMAT_QTY),//销售数量格式
        };
        rptResult.LocalReport.SetParameters(paras);


        // The name must equal the report's dataset name; clearing first means each bind leaves
        // exactly one source.
        ReportDataSource rds = new ReportDataSource("SalesSatusStatement_DT_List", dtPage);
        rptResult.LocalReport.DataSources.Clear();
        rptResult.LocalReport.DataSources.Add(rds);
        rptResult.LocalReport.Refresh();
    }

    /// <summary>
    /// 查询
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        hfLoad.Value = "1";
        // Removing both cached keys forces BindGrid to rebuild the fragment and the filter list
        // from the current inputs.
        this.ViewState.Remove("strWhere");
        this.ViewState.Remove("filterList");
        BindGrid();
    }

    /// <summary>
    /// 获取部分语言
    /// </summary>
    /// <param name="val"></param>
    /// <returns></returns>
    private string getPartMullanague(string val)
    {
        // Fills {0} in the text before the first '/' with the row count: "A {0} / B {1}" becomes
        // "A 128 " for 128 rows. A {1} left in that part makes string.Format throw a
        // FormatException.
        string _multiLanguageAll = GetMutillanguage("COMMON_GridView_Paging_Text");
        string _first = _multiLanguageAll.Split('/')[0];
        return string.Format(_first, val);
    }

    #endregion

}
