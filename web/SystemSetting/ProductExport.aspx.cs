/*
 * Lists products in a paged, sortable grid filtered by product number, name, class and unit-price
 * range, and passes an export filter to a separate output dialog. ConditionStr turns the search
 * inputs into a SQL condition fragment once and caches it in ViewState["strWhere"], so paging and
 * sorting reuse the criteria of the last search rather than whatever is currently typed. Sorting
 * stores an ORDER BY expression and a matching join in ViewState. InitGrid passes both, with the
 * cached fragment, to ProductListBL.GetProductList. The export buttons append the checked product
 * numbers to the cached fragment and put the result in Session["ProductExportWhere"] before
 * opening ProductOutput.aspx.
 */
using System;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Text;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;

using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.CRMSetting;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using ValraLix;
using System.Data.SqlClient;
using Lorrolio.CRMS.BLL.SystemSetting;
public partial class SystemSetting_ProductExport : PageBase
{
    /// <summary>
    /// One business object per page instance; only InitGrid uses it.
    /// </summary>
    private ProductListBL Bl = new ProductListBL();
    protected void Page_Load(object sender, EventArgs e)
    {
        // The permission check and first binding run only on the initial request; postbacks rely
        // on view state for the grid, filter and sort.
        if (!IsPostBack)
        {
            this.AuthorizationReview(Lorrolio.CRMS.Entities.ConstantEnum.UserControl.按商品导出);
            // Both export buttons are shown only when the user holds export rights on this
            // control; the second button simply copies the first.
            btnExport.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.按商品导出, ConstantEnum.Operate.导出);
            this.btnExportUp.Visible = btnExport.Visible;
            InitMutilLanguage();
            InitGrid(1);

        }
    }

    private void InitMutilLanguage()
    {
        UIHelper.BindCodesToDdl(this.ddlProType, "PROD_TYP_CD", true);
        this.gvProduct.EmptyDataText = GetMutillanguage("COMMON_GridView_EmptyDataText");
        // Column indexes follow the markup order, so reordering grid columns requires updating
        // these indexes and the currency column below.
        this.gvProduct.Columns[2].HeaderText = GetMutillanguage("SystemSetting_lblProductNumber");
        this.gvProduct.Columns[3].HeaderText = GetMutillanguage("SystemSetting_lblProductName");
        this.gvProduct.Columns[4].HeaderText = GetMutillanguage("SystemSetting_Category");
        this.gvProduct.Columns[5].HeaderText = GetMutillanguage("SystemSetting_ProductSize");
        this.gvProduct.Columns[6].HeaderText = GetMutillanguage("SystemSetting_Pkg");
        this.gvProduct.Columns[7].HeaderText = GetMutillanguage("SystemSetting_lblUnitPrice");

        FormatManager.SetBoundFieldDataFormatString_Currency(gvProduct.Columns[7]);
    }

    /// <summary>
    /// CurrnetIndex is the page number to show; every caller except the pager passes 1 to restart
    /// at the first page.
    /// </summary>
    private void InitGrid(int CurrnetIndex)
    {
        ProductListE model = new ProductListE();
        // Fills model.where, either from the cached search or by building a new one from the
        // inputs.
        ConditionStr(model);
        DataTable dt = new DataTable();
        int totalCount;
        string sortStr = "";
        // Missing ViewState keys leave both strings empty, meaning no join and no explicit order.
        if (ViewState["sortStr"] != null)
        {
            sortStr = ViewState["sortStr"].ToString();
        }
        string sortjoinstr = "";
        if (ViewState["sortjoinstr"] != null)
        {
            sortjoinstr = ViewState["sortjoinstr"].ToString();
        }
        // totalCount receives the number of matching rows across all pages, which the pager uses
        // to compute PageCount.
        dt = Bl.GetProductList(PageBase.DefaultPageSize, CurrnetIndex, out totalCount, model.where, sortjoinstr, sortStr);

        this.gvProduct.DataSource = dt;
        this.gvProduct.DataBind();
        // Export is disabled when the current page is empty, so an export never starts from an
        // empty result.
        btnExport.Enabled = dt.Rows.Count > 0;
        btnExportUp.Enabled = btnExport.Enabled;
        this.pageUser.CurrentPageIndex = CurrnetIndex;
        this.pageUser.PageSize = DefaultPageSize;
        this.pageUser.RecordCount = totalCount;
        // The paging text receives the total record count as {0} and the page count as {1}.
        this.pageUser.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pageUser.RecordCount, pageUser.PageCount);

    }

    #region gridview funcitions
    protected void gvProduct_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            KYImageButton btnEdit = (KYImageButton)e.Row.FindControl("ibtnEdit");
            CheckBox cbSelect = (CheckBox)e.Row.FindControl("chbSelect");
            HiddenField hfProNo = (HiddenField)e.Row.FindControl("hfProNo");
        }
    }
    protected void pageUser_PageChanged(object src, PageChangedEventArgs e)
    {
        this.InitGrid(e.NewPageIndex);
        this.pageUser.CurrentPageIndex = e.NewPageIndex;
    }
    protected void btSearch_Click(object sender, EventArgs e)
    {
        // Clearing the sort and the cached filter forces ConditionStr to rebuild the condition
        // from the current inputs.
        ResetSort();
        this.ViewState.Remove("strWhere");
        try
        {
            this.InitGrid(1);
            // When the search returns exactly one product, the product-info dialog in view mode is
            // bound to that row's number link, using the number stored in hfProNo.
            if (this.gvProduct.Rows.Count == 1)
            {
                //主键Id
                LinkButton btn = this.gvProduct.Rows[0].FindControl("lbtnProNo") as LinkButton;
                HiddenField productId = this.gvProduct.Rows[0].FindControl("hfProNo") as HiddenField;

                PageBase.ShowModalDialog(btn, "SystemSetting_lblProductInfo", "SystemSetting/ProductInfo.aspx?op=view&productNo=" + productId.Value, 801, 490, false);

            }
        }
        catch (Exception ex)
        {
            // Errors are logged and swallowed so the postback still completes.
            WriteExceptionLog(ex);
        }
    }
    #endregion

    #region private functions
    /// <summary>
    /// Builds a string of Where Clause
    /// </summary>
    private void ConditionStr(ProductListE model)
    {
        // Each clause begins with " AND ", so empty inputs produce an empty fragment. For example,
        // number "A1" and start price "10" give " AND PROD_PROD_NO LIKE N'%A1%' AND
        // PROD_UNIT_PRICE>=10".
        StringBuilder strWhere = new StringBuilder();
        if (this.ViewState["strWhere"] != null)
        {
            strWhere.Append(this.ViewState["strWhere"].ToString());
            // hfWhere1 mirrors the fragment whether it was cached or newly built.
            hfWhere1.Value = this.ViewState["strWhere"].ToString();
        }
        else
        {
            strWhere.Append(string.IsNullOrEmpty(txtProductNo.Text) ? "" : " AND PROD_PROD_NO LIKE N'%" + Method.FilterSql(txtProductNo.Text.Trim()) + "%'");
            strWhere.Append(string.IsNullOrEmpty(txtProductName.Text) ? "" : " AND PROD_NAME LIKE N'%" + Method.FilterSql(txtProductName.Text.Trim()) + "%'");
            strWhere.Append(string.IsNullOrEmpty(ddlProType.SelectedValue) ? "" : " AND PROD_CLASS_ID=N'" + ddlProType.SelectedValue.Replace("'", "''") + "'");
            // Prices are parsed and written with the invariant culture, so the decimal point is
            // always "."; non-numeric text makes Convert.ToDecimal throw before the filter is
            // cached.
            strWhere.Append(string.IsNullOrEmpty(txtStartPrice.Text) ? "" : " AND PROD_UNIT_PRICE>=" + Convert.ToDecimal(txtStartPrice.Text.Trim(), CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
            strWhere.Append(string.IsNullOrEmpty(txtEndPrice.Text) ? "" : " AND PROD_UNIT_PRICE<=" + Convert.ToDecimal(txtEndPrice.Text.Trim(), CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
            ViewState["strWhere"] = strWhere.ToString();
            hfWhere1.Value = strWhere.ToString();   
        }
       model.where = strWhere.ToString();
    }
    #endregion

    #region intialize GringView
    /// <summary>
    /// The sort state is kept in hidden fields: hfSortField holds the sort expression and
    /// hfSortDirection holds "0" for ascending or "1" for descending. Clicking the same column
    /// twice toggles it; a new column starts ascending. For example, clicking PROD_NAME twice
    /// yields "PROD_NAME DESC ".
    /// </summary>
    protected void gvProduct_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Moves the bold header from the previously sorted column to the newly sorted one.
        foreach (DataControlField field in gvProduct.Columns)
        {
            if (field.SortExpression == hfSortField.Value)
            {
                field.HeaderStyle.Font.Bold = false;
            }
            if (field.SortExpression == e.SortExpression)
            {
                field.HeaderStyle.Font.Bold = true;
            }
        }

        if (hfSortField.Value == e.SortExpression)
        {
            hfSortDirection.Value = hfSortDirection.Value == "0" ? "1" : "0";
        }
        else
        {
            hfSortField.Value = e.SortExpression;
            hfSortDirection.Value = "0";
        }
       
        string sort = "";
        if (hfSortDirection.Value == "1")
        {
            sort = " DESC ";
        }
        // hfFdOrder keeps the raw sort key plus direction, while ViewState keeps the mapped
        // database column.
        hfFdOrder.Value = hfSortField.Value + sort;

        // For the class and unit keys, the ORDER BY column refers to the code1 or code2 alias that
        // only the matching join defines, so both values must always be stored together.
        string orderby = GetSortColunm(hfSortField.Value) + sort;
        ViewState["sortStr"] = orderby;
        //纪录联动内容
        string joinstr = GetSortjoinstr(hfSortField.Value);
        ViewState["sortjoinstr"] = joinstr;
        //排序
        InitGrid(1);
    }
    /// <summary>
    /// Stops at the first header that matches, because at most one column is bold.
    /// </summary>
    private void ResetSort()
    {
        foreach (DataControlField field in gvProduct.Columns)
        {
            if (field.SortExpression == hfSortField.Value)
            {
                field.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        hfSortField.Value = "";
        hfSortDirection.Value = "0";
        ViewState["sortStr"] = "";
        ViewState["sortjoinstr"] = "";
        hfFdOrder.Value = "";
    }

    /// <summary>
    /// 获取已经选择的产品，如果没有勾选，用查询条件查询结果
    /// </summary>
    /// <returns>where Clause</returns>
    private string GetSelectedProduct()
    {
        // Only rows on the current page are seen. Checked numbers have quotes doubled and are
        // joined into an IN list, so checking P1 and P2 gives " and PROD_PROD_NO in ('P1','P2')".
        // When nothing is checked it returns an empty string, and the export then uses the cached
        // search filter alone.
        StringBuilder sb = new StringBuilder();
        foreach (GridViewRow gvRow in this.gvProduct.Rows)
        {

            CheckBox chb = (CheckBox)gvRow.FindControl("chbSelect");
            if (chb == null) //If this is an empty row then CheckBox(Select) is null, break out of the loop
            { break; }
            if (chb.Checked)
            {
                HiddenField proNo = gvRow.FindControl("hfProNo") as HiddenField;
                string sqln = proNo.Value.Trim();
                sb.Append("'").Append(sqln.Replace("'", "''")).Append("'").Append(",");
            }
        }
        if (sb.ToString() != "")
        {
            // Drops the trailing comma left by the loop.
            string strSql = sb.ToString().Substring(0, sb.Length - 1);
            return " and PROD_PROD_NO in (" + strSql + ")";
        }
        else
        {
            return "";
        }
    }
    protected void lbtnProNo_Click(object sender, EventArgs e)
    {
        InitGrid(1);
    }
    private string GetSortjoinstr(string val)
    {
        string sortjoinstr = string.Empty;
        // Matching ignores case and surrounding spaces.
        switch (val.Trim().ToUpper())
        {
            case "PROD_CLASS_SORT": sortjoinstr = " LEFT JOIN CODE_DESCR code1 ON code1.CDE_INT_TYP_CD='PROD_TYP_CD' AND P.PROD_CLASS_ID=code1.CDE_CODE "; break;
            case "PROD_UNIT_SORT": sortjoinstr = " LEFT JOIN CODE_DESCR code2 ON code2.CDE_INT_TYP_CD='MEASURE' AND P.PROD_UNIT_MEASURE=code2.CDE_CODE "; break;
            default: break;
        }
        return sortjoinstr;
    }
    private string GetSortColunm(string val)
    {
        string orderby = string.Empty;
        switch (val.Trim().ToUpper())
        {
            case "PROD_CLASS_SORT": orderby = "code1.CDE_CODE_NUM"; break;
            case "PROD_UNIT_SORT": orderby = "code2.CDE_CODE_NUM"; break;
            // Any other sort key is used directly as the ORDER BY column.
            default: orderby = val; break;
        }
        return orderby;
    }
    #endregion

    protected void btnExportUp_Click(object sender, EventArgs e)
    {
        // The export filter is the cached search condition narrowed by any checked rows;
        // Convert.ToString turns a missing cache entry into an empty string.
        hfWhere.Value = Convert.ToString(this.ViewState["strWhere"]) + GetSelectedProduct();
        Session["ProductExportWhere"] = hfWhere.Value;
        PageBase.ShowModalDialog2(btnExport, "COMMON_Button_ExportToExcel", "SystemSetting/ProductOutput.aspx", 480, 600, false);

    }
    protected void btnExport_Click(object sender, EventArgs e)
    {
        hfWhere.Value = Convert.ToString(this.ViewState["strWhere"]) + GetSelectedProduct();
        Session["ProductExportWhere"] = hfWhere.Value;
        PageBase.ShowModalDialog2(btnExportUp, "COMMON_Button_ExportToExcel", "SystemSetting/ProductOutput.aspx", 480, 600, false);
    }
}
