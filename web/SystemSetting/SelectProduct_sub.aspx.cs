/*
 * Product picker page that lists products in a paged, sortable grid and hands the chosen ones back
 * to the window that opened it. The filter comes from a saved search scheme chosen in
 * drpAllSearch, or from a criteria list kept in Session["ListResult"]. GetConditions turns it into
 * a where fragment. The fragment and the sort clause are cached in ViewState, so paging and
 * sorting reuse the last search until btnSearch_Click clears them. In SINGLE mode clicking a
 * product number calls the client function returnVal with that row's escaped fields. In MULTI mode
 * checked rows are loaded into Session["SearchProdList"] by btnOK_Click, and the dialog closes.
 * The ProdNoFg query-string key switches how much product detail each row passes back.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL.CustomSearch;
using Lorrolio.CRMS.BLL.CRMSetting;

public partial class SystemSetting_SelectProduct_sub : PageBase, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// 產品資料介面
    /// </summary>
    private ProductListBL Bl = new ProductListBL();

    /// <summary>
    /// 模組編號
    /// </summary>
    public int ModuleID = (int)ConstantEnum.UserControl.Select_ProductList;

    /// <summary>
    /// 是否單選產品
    /// </summary>
    public bool SelectSingleProdNo
    {
        // Defaults to false when nothing is stored; only Page_Load sets it, when ProdNoFg is
        // present.
        get
        {
            if (ViewState["SelectSingleProdNo"] == null)
                return false;
            return (bool)ViewState["SelectSingleProdNo"];
        }
        set
        {
            ViewState["SelectSingleProdNo"] = value;
        }
    }

    /// <summary>
    /// 查詢用來存儲當前搜索的條件
    /// </summary>
    public string Conditions
    {
        // An empty value means no filter has been built yet, which makes InitGrid call
        // GetConditions.
        get { return ViewState["Conditions"] != null ? ViewState["Conditions"].ToString() : string.Empty; }
        set { ViewState["Conditions"] = value; }
    }

    /// <summary>
    /// 查詢默認的排序條件
    /// </summary>
    public string SortConditions
    {
        get { return ViewState["SortConditions"] != null ? ViewState["SortConditions"].ToString() : string.Empty; }
        set { ViewState["SortConditions"] = value; }
    }

    /// <summary>
    /// 排序
    /// </summary>
    private string PrevSortExpression
    {
        // Holds the last column clicked, so a second click on the same column can switch to
        // descending.
        get { return ViewState["PrevSortExpression"] == null ? null : (string)ViewState["PrevSortExpression"]; }
        set { ViewState["PrevSortExpression"] = value; }
    }

    /// <summary>
    /// 排序規則
    /// </summary>
    private string CurrentSortExpression
    {
        get { return ViewState["CurrentSortExpression"] == null ? null : (string)ViewState["CurrentSortExpression"]; }
        set { ViewState["CurrentSortExpression"] = value; }
    }

    /// <summary>
    /// 排序方向
    /// </summary>
    private SortDirection CurrentSortDirection
    {
        // Reads as Ascending while nothing is stored, including after ResetSort clears it.
        get { return ViewState["CurrentSortDirection"] == null ? SortDirection.Ascending : (SortDirection)ViewState["CurrentSortDirection"]; }
        set { ViewState["CurrentSortDirection"] = value; }
    }

    /// <summary>
    /// 頁面read事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // A negative expiry marks the response as already expired, so the browser fetches the
            // dialog again instead of reusing a cached copy.
            Response.Expires = -1;
            // These run on every request, postbacks included, so the generated search fields are
            // rebuilt each time before events fire.
            InitializePageRelatedCustomSearch(ModuleID, drpAllSearch);
            BindSearchControl();

            if (!IsPostBack)
            {
                hfModuleID.Value = ModuleID.ToString();
                // With a scheme already selected, the stored criteria list is dropped so
                // GetConditions uses the scheme instead.
                if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
                {
                    Session["ListResult"] = null;
                }
                //清空「高级查询」中所选中的查询条件
                SearchSelectedValue = null;

                // Only the key's presence counts; any value, even empty, turns this mode on.
                if (Request.QueryString["ProdNoFg"] != null)
                {
                    SelectSingleProdNo = true;
                }

                InitMutilLanguage();
                // The first page loads with Conditions built from the current scheme or session
                // list.
                InitGrid(1);
                InitGridView();
                // CheckSelected gets the grid's client id and the warning text; a false return
                // cancels the postback. The same script is used for both OK buttons.
                btnOK.Attributes["onclick"] = "return CheckSelected('" + gvProduct.ClientID + "','" + GetMutillanguageForScript("COMMON_Message_Select_Warn") + "')";
                btnOKUp.Attributes["onclick"] = "return CheckSelected('" + gvProduct.ClientID + "','" + GetMutillanguageForScript("COMMON_Message_Select_Warn") + "')";
            }
            //高级查询
            drpAllSearch.SelectedIndexChanged += new EventHandler(drpAllSearch_SelectedIndexChanged);
            // Event wiring is not persisted between requests, so the handlers are attached again
            // on every load.
            btnAdvancedSearch.Click += new EventHandler(btnAdvancedSearch_Click);
            btnAdvancedSearch.Visible = RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.ProductVerSearch);
        }
        catch (Exception ex)
        {
            WriteExceptionLog(ex);
        }
    }

    /// <summary>
    /// 高级查询按钮事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void btnAdvancedSearch_Click(object sender, EventArgs e)
    {
        // The scheme list is rebound and the base-class selection restored. If that value is no
        // longer listed, FindByValue gives null, IndexOf gives -1, and nothing stays selected.
        BindDrpSearch();
        if (base.SearchSelectedValue != null)
        {
            drpAllSearch.SelectedIndex = drpAllSearch.Items.IndexOf(drpAllSearch.Items.FindByValue(base.SearchSelectedValue));
        }
        else
        {
            drpAllSearch.ClearSelection();
        }
        BindSearchControl();

        // Because sender is the advanced-search button, btnSearch_Click keeps
        // Session["ListResult"].
        btnSearch_Click(sender, e);

        // With no scheme selected, the generated search fields are removed.
        if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            GeneralSearchControl1.Controls.Clear();
        }
    }

    /// <summary>
    /// 綁定搜索類型
    /// </summary>
    private void BindDrpSearch()
    {
        base.BindDrpSearch(ModuleID, drpAllSearch);
    }

    /// <summary>
    /// 綁定搜索條件
    /// </summary>
    private void BindSearchControl()
    {
        // A value of 0 is treated as no scheme, and nothing is generated.
        int intUserQueryID = Method.FixToInt(drpAllSearch.SelectedValue);
        if (intUserQueryID.Equals(0))
        {
            return;
        }

        UserQuery userQuery = new UserQueryBL().GetUserQuery(intUserQueryID, ModuleID, false);
        if (userQuery != null)
        {
            // The current employee number is set on the query before the fields are generated from
            // it.
            userQuery.EMP_NO = base.UserInfo.EMP_EMP_NO;
            GeneralSearchControl1.GenerateTable(userQuery);
        }
    }

    /// <summary>
    /// 搜索方案下拉框 事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindSearchControl();
        // Clearing the scheme empties the grid and hides the pager instead of running a search.
        if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            btnSearch_Click(sender, e);
        }
        else
        {
            gvProduct.DataSource = null;
            gvProduct.DataBind();
            pageUser.Visible = false;
        }
    }

    /// <summary>
    /// 初始化多語言
    /// </summary>
    private void InitMutilLanguage()
    {
        gvProduct.EmptyDataText = GetMutillanguage("COMMON_GridView_EmptyDataText");
        // Columns 2 and 3 both hold the product number; InitGridView shows one or the other by
        // mode. All indexes follow the column order in the markup.
        gvProduct.Columns[2].HeaderText = GetMutillanguage("SystemSetting_lblProductNumber");
        gvProduct.Columns[3].HeaderText = GetMutillanguage("SystemSetting_lblProductNumber");
        gvProduct.Columns[4].HeaderText = GetMutillanguage("SystemSetting_lblProductName");
        gvProduct.Columns[5].HeaderText = GetMutillanguage("SystemSetting_Category");
        gvProduct.Columns[6].HeaderText = GetMutillanguage("SystemSetting_ProductSize");
        gvProduct.Columns[7].HeaderText = GetMutillanguage("SystemSetting_Pkg");
        gvProduct.Columns[8].HeaderText = GetMutillanguage("SystemSetting_lblUnitPrice");
        // The unit-price column is formatted as currency.
        FormatManager.SetBoundFieldDataFormatString_Currency(gvProduct.Columns[8]);
    }

    /// <summary>
    /// 初始化GridView的數據
    /// </summary>
    /// <param name="CurrnetIndex">當前頁面</param>
    private void InitGrid(int CurrnetIndex)
    {
        int count = 0;
        // The cached filter is rebuilt only when empty, so page changes and sorting keep the last
        // search.
        if (string.IsNullOrEmpty(Conditions))
        {
            Conditions = GetConditions();
        }

        DataTable dt = new DataTable();
        // Returns one page of rows and reports the total matching count through count.
        dt = Bl.GetProductList(DefaultPageSize, CurrnetIndex, out count, Conditions, "", SortConditions);
        gvProduct.DataSource = dt;
        gvProduct.DataBind();
        pageUser.CurrentPageIndex = CurrnetIndex;
        pageUser.PageSize = DefaultPageSize;
        pageUser.RecordCount = count;
        // The localized template gets the record count as {0} and the pager's page count as {1}.
        pageUser.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pageUser.RecordCount, pageUser.PageCount);
    }

    /// <summary>
    /// 生成where條件並存入Conditions中
    /// </summary>
    private string GetConditions()
    {
        StringBuilder strWhere = new StringBuilder();
        UserQuery userQuery = new UserQuery();

        // A stored criteria list takes priority over the scheme drop-down.
        if (Session["ListResult"] != null)
        {
            userQuery.ListUserQueryDetail = Session["ListResult"] as List<UserQueryDetail>;
        }
        else
        {
            if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
            {
                // 1=2 is never true, so with no scheme and no stored list the grid shows no rows
                // instead of every product.
                return " And 1=2 ";
            }
            userQuery.ListUserQueryDetail = GeneralSearchControl1.ListResult;
        }

        //--***特別注意業務范圍的処理***-----

        Bl.GetCondition(ref userQuery, ModuleID);

        // userQuery is passed by ref and may come back replaced, so it is checked for null before
        // its where string is read.
        if (userQuery != null && !string.IsNullOrEmpty(userQuery.UQ_WhereString))
        {
            strWhere.Append(userQuery.UQ_WhereString);
        }
        Conditions = strWhere.ToString();
        return strWhere.ToString();
    }

    /// <summary>
    /// 初始化GridView數據及可見性
    /// </summary>
    private void InitGridView()
    {
        // If SearchType is missing from the query string, ToUpper throws, so callers must always
        // pass it.
        string SearchType = Request.QueryString["SearchType"].ToUpper();

        //單選
        if (SearchType == "SINGLE")
        {
            // SINGLE hides the checkbox column 0, column 1 and the column-2 product number, and
            // shows the column-3 product number; only Close is offered.
            gvProduct.Columns[0].Visible = false;
            gvProduct.Columns[1].Visible = false;
            gvProduct.Columns[2].Visible = false;
            gvProduct.Columns[3].Visible = true;
            btnOK.Visible = false;
            btnClose.Visible = true;
        }

        //多選
        if (SearchType == "MULTI")
        {
            // MULTI shows the checkboxes and the column-2 product number and offers OK. Any other
            // SearchType value leaves the markup defaults.
            gvProduct.Columns[0].Visible = true;
            gvProduct.Columns[1].Visible = false;
            gvProduct.Columns[2].Visible = true;
            gvProduct.Columns[3].Visible = false;
            btnOK.Visible = true;
            btnClose.Visible = true;
        }
        // The upper OK button always matches the lower one.
        btnOKUp.Visible = btnOK.Visible;
    }


    /// <summary>
    /// 為GridView_RowDataBound添加屬性加工行
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvProduct_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Header, footer and pager rows have none of these controls.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            KYImageButton imgBtn = (KYImageButton)e.Row.Cells[1].FindControl("editIMG");
            if (imgBtn != null)
            {
                // The edit image opens the product info dialog for the product number in cell 2,
                // at 801 by 440.
                ShowModalDialog2(imgBtn, "SystemSetting_lblProductInfo",
                    "SystemSetting/ProductInfo.aspx?edit=edit&&key=" + e.Row.Cells[2].Text.ToString().Trim(), 801, 440, true);
            }

            Label lblPdNo2 = e.Row.FindControl("Label1") as Label;
            Label lblPdNo = e.Row.FindControl("Label2") as Label;
            Label lblPdNo3 = e.Row.FindControl("Label3") as Label;
            LinkButton lkbProdNo = e.Row.FindControl("Lkbproductno") as LinkButton;
            string productnovalue = string.Empty;
            string productnotype = "0";
            string productexpiry = "0";
            string productexpiryunit = "0";
            // When SelectSingleProdNo is false, each row costs one GetModel lookup to add type,
            // expiry and expiry unit. In the other mode all three stay "0".
            if (!SelectSingleProdNo)
            {
                ProductListE productModel = Bl.GetModel(lblPdNo2.Text);
                if (productModel != null)
                {
                    productnotype = productModel.PROD_TYP_CD.ToString();
                    productexpiry = productModel.PROD_EXPIRY.ToString();
                    productexpiryunit = productModel.PROD_EXPIRY_UNIT.ToString();
                }
                // Fields are joined with "','" so the handler becomes returnVal('a','b',...) with
                // nine arguments. Backslashes are doubled before quotes are escaped, so O'Neil
                // becomes O\'Neil inside the script literal. Reversing the order would double the
                // backslash added for the quote. The price is sent currency-formatted.
                productnovalue = lblPdNo2.Text.Replace("\\", "\\\\").Replace("'", "\\'") + "','" + lblPdNo2.ToolTip.Replace("\\", "\\\\").Replace("'", "\\'") + "','" + FormatManager.FormatCurrency(Method.FixToDec(lblPdNo.Text)) + "','" + lblPdNo.ToolTip.Replace("\\", "\\\\").Replace("'", "\\'") + "','" + lblPdNo3.Text.Replace("\\", "\\\\").Replace("'", "\\'") + "','" + lblPdNo3.ToolTip.Replace("\\", "\\\\").Replace("'", "\\'") + "','" + productnotype + "','" + productexpiry + "','" + productexpiryunit;
            }
            else
            {
                // This branch passes the Label2 text as it is rather than through FormatCurrency.
                productnovalue = lblPdNo2.Text.Replace("\\", "\\\\").Replace("'", "\\'") + "','" + lblPdNo2.ToolTip.Replace("\\", "\\\\").Replace("'", "\\'") + "','" + lblPdNo.Text + "','" + lblPdNo.ToolTip.Replace("\\", "\\\\").Replace("'", "\\'") + "','" + lblPdNo3.Text.Replace("\\", "\\\\").Replace("'", "\\'") + "','" + lblPdNo3.ToolTip.Replace("\\", "\\\\").Replace("'", "\\'") + "','" + productnotype + "','" + productexpiry + "','" + productexpiryunit;
            }
            HiddenField hfStopFG = e.Row.FindControl("hfStopFG") as HiddenField;
            // A stopped product ("1" or "true", any case) gets a disabled link and no onclick, so
            // it cannot be picked.
            if (hfStopFG.Value.ToLower() == "1" || hfStopFG.Value.ToLower() == "true")
            {
                lkbProdNo.Enabled = false;
                return;
            }
            lkbProdNo.Attributes.Add("onclick", "returnVal('" + productnovalue + "')");
        }
    }

    /// <summary>
    /// 分頁主件頁面事件
    /// </summary>
    /// <param name="src"></param>
    /// <param name="e"></param>
    protected void pageUser_PageChanged(Object src, ValraLix.PageChangedEventArgs e)
    {
        // InitGrid already sets the pager's page index, and the next line sets it again to the
        // same value.
        InitGrid(e.NewPageIndex);
        pageUser.CurrentPageIndex = e.NewPageIndex;
    }

    /// <summary>
    /// 搜索結果
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // A new search drops the sort state and the cached filter, so InitGrid rebuilds both from
        // the current inputs.
        ResetSort();
        Conditions = string.Empty;
        SortConditions = string.Empty;

        bool removeListResult = true;
        // The stored criteria list is kept only when the advanced-search button is the sender. A
        // drop-down change or the normal search button removes it.
        if (sender is System.Web.UI.WebControls.Button)
        {
            KYButton btn = sender as KYButton;
            if (btn != null && btn.ID == "btnAdvancedSearch")
            {
                removeListResult = false;
            }
        }
        if (removeListResult)
        {
            Session.Remove("ListResult");
        }
        try
        {
            // Errors while loading the grid are logged and not shown.
            InitGrid(1);
        }
        catch (Exception ex)
        {
            WriteExceptionLog(ex);
        }
    }

    /// <summary>
    /// gridView排序
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvProduct_Sorting(object sender, GridViewSortEventArgs e)
    {
        #region 排序
        // Toggle: the first click on a column sorts ascending and the second descending, after
        // which Prev is cleared so a third click is ascending again.
        if (PrevSortExpression == e.SortExpression)
        {
            e.SortDirection = SortDirection.Descending;
            PrevSortExpression = null;
        }
        else
        {
            PrevSortExpression = e.SortExpression;
        }

        CurrentSortDirection = e.SortDirection;
        CurrentSortExpression = e.SortExpression;

        string sortDir = CurrentSortDirection == SortDirection.Ascending ? "ASC" : "DESC";

        string strOrderBy = string.Empty;
        if (!string.IsNullOrEmpty(CurrentSortExpression))
        {
            // The expression and direction form a clause such as "<expression> DESC", which
            // InitGrid passes to GetProductList.
            strOrderBy = CurrentSortExpression + ' ' + sortDir;
        }

        SortConditions = strOrderBy;
        ChangeHeaders();
        // Sorting starts again at page 1 with the current Conditions.
        InitGrid(1);
        #endregion
    }

    /// <summary>
    /// 頭部標題粗體格式
    /// </summary>
    private void ChangeHeaders()
    {
        GridViewRow row = gvProduct.HeaderRow;
        for (int i = 0; i < row.Cells.Count; i++)
        {
            // Only field cells carry a ContainingField; bold marks the column being sorted.
            if (row.Cells[i] is DataControlFieldCell)
            {
                DataControlField field = ((DataControlFieldCell)row.Cells[i]).ContainingField;
                if (field.SortExpression != null && field.SortExpression == CurrentSortExpression)
                {
                    field.HeaderStyle.Font.Bold = true;
                }
                else
                {
                    field.HeaderStyle.Font.Bold = false;
                }
            }
        }
    }

    /// <summary>
    /// 重置排序後字段
    /// </summary>
    private void ResetSort()
    {
        // Only the first column whose expression matches is unbolded before the expression and
        // direction are cleared.
        foreach (DataControlField dcf in gvProduct.Columns)
        {
            if (dcf.SortExpression == CurrentSortExpression)
            {
                dcf.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        CurrentSortExpression = null;
        ViewState["CurrentSortDirection"] = null;
    }

    /// <summary>
    /// 確認按鈕事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnOK_Click(object sender, EventArgs e)
    {
        List<ProductListE> lstProductListe = new List<ProductListE>();
        foreach (GridViewRow row in gvProduct.Rows)
        {
            // Each checked row's product is fetched again by the link's CommandArgument, and
            // products that GetModel no longer finds are skipped.
            CheckBox chk = (CheckBox)row.FindControl("ckbSelect");
            if (chk.Checked)
            {
                LinkButton lnkPdNo = (LinkButton)row.FindControl("Lkbproductno");
                ProductListE productModel = Bl.GetModel(lnkPdNo.CommandArgument);
                if (productModel != null)
                {
                    lstProductListe.Add(productModel);
                }
            }
        }

        // Nothing checked and nothing found end the same way: the COMMON_Message_HasDelete message
        // and a reload of page 1.
        if (lstProductListe.Count > 0)
        {
            Session["SearchProdList"] = lstProductListe;
            // The selection goes to the opener through the session; returnValue = true tells the
            // modal dialog's caller that a list is waiting there.
            ExecuteClientFunction("window.returnValue = true;window.close();");
            return;
        }
        else
        {
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            InitGrid(1);
        }
    }
}
