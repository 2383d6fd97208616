/*
 * Shows a paged, sortable grid of products filtered by a saved custom query, with add, edit, view
 * and delete actions that depend on the user's rights and open product dialogs. The WHERE fragment
 * and ORDER BY text are kept in ViewState (Conditions, SortConditions) so paging and sorting
 * postbacks reuse them. InitGrid rebuilds the WHERE fragment through GetConditions only while
 * Conditions is empty. Searching, changing the saved query or running the advanced search clears
 * both strings, and InitGrid then reloads page 1. Session["ListResult"] carries advanced-search
 * criteria, which take precedence over the query picked in drpAllSearch until a normal search
 * removes them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using ConstantEnum = Lorrolio.CRMS.Entities.ConstantEnum;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.SystemSetting;

public partial class SystemSetting_ProductList : PageBase
{
    #region Init

    /// <summary>
    /// Business object used for listing and deleting products; a new one is made with each page
    /// instance.
    /// </summary>
    ProductListBL Bl = new ProductListBL();
    /// <summary>
    /// Module key passed to every custom-search, query and condition call on this page, and stored
    /// in hfModuleID on first load.
    /// </summary>
    public int ModuleID = (int)ConstantEnum.UserControl.ProductList;
    /// <summary>
    /// WHERE fragment for the product query, kept in ViewState so paging reuses it; an empty value
    /// makes InitGrid rebuild it through GetConditions.
    /// </summary>
    public string Conditions
    {
        get
        {
            if (ViewState["Conditions"] != null)
            {
                return ViewState["Conditions"].ToString();
            }
            else
                return string.Empty;
        }
        set
        {
            ViewState["Conditions"] = value;
        }
    }
    //用于保存OrderBy语句
    public string SortConditions
    {
        // Holds text such as "COLUMN DESC" built by gvProduct_Sorting; it is empty when no column
        // sort is active.
        get
        {
            if (ViewState["SortConditions"] != null)
            {
                return ViewState["SortConditions"].ToString();
            }
            else
                return string.Empty;
        }
        set
        {
            ViewState["SortConditions"] = value;
        }
    }
    #endregion

    #region 属性
    /// <summary>
    /// Last header clicked whose next click would sort descending; it is null after a descending
    /// sort, so the following click on any column starts again from the direction the grid
    /// supplies.
    /// </summary>
    private string PrevSortExpression
    {
        get { return (null == this.ViewState["PrevSortExpression"]) ? null : (string)this.ViewState["PrevSortExpression"]; }
        set { this.ViewState["PrevSortExpression"] = value; }
    }
    private string CurrentSortExpression
    {
        get { return (null == this.ViewState["CurrentSortExpression"]) ? null : (string)this.ViewState["CurrentSortExpression"]; }
        set { this.ViewState["CurrentSortExpression"] = value; }
    }

    /// <summary>
    /// Defaults to Ascending when ViewState holds nothing, which is also the state ResetSort
    /// leaves.
    /// </summary>
    private SortDirection CurrentSortDirection
    {
        get { return (null == this.ViewState["CurrentSortDirection"]) ? SortDirection.Ascending : (SortDirection)this.ViewState["CurrentSortDirection"]; }
        set { this.ViewState["CurrentSortDirection"] = value; }
    }






    #endregion


    #region 加载
    protected void Page_Load(object sender, EventArgs e)
    {
        // Makes the response expire immediately so the browser fetches the list again instead of
        // showing a cached copy.
        Response.Expires = -1;
        // Runs on every request, postbacks included, so the custom-search setup and the generated
        // search fields exist again before handlers such as btnSearch_Click read
        // GeneralSearchControl1.ListResult.
        InitializePageRelatedCustomSearch(ModuleID, this.drpAllSearch);
        BindSearchControl();
        if (!this.Page.IsPostBack)
        {
            hfModuleID.Value = ModuleID.ToString();
            // On first load, a preselected saved query replaces any advanced-search criteria left
            // in the session.
            if (!string.IsNullOrEmpty(this.drpAllSearch.SelectedValue))
                Session["ListResult"] = null;
            SearchSelectedValue = null;
            AuthorizationReview(ConstantEnum.UserControl.ProductList);
            // The top and bottom copies of the add and delete buttons are shown only when the user
            // holds the matching right.
            this.btnNew.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.ProductList, ConstantEnum.Operate.AddNew);
            this.btnDelete.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.ProductList, ConstantEnum.Operate.Remove);
            this.btnNewUp.Visible = btnNew.Visible;
            this.btnDeleteUp.Visible = btnDelete.Visible;
            // Asks the user to confirm against the grid's selected rows on the client; when
            // ShowConfirm returns false, the postback is cancelled.
            btnDelete.Attributes["onclick"] = "return ShowConfirm('gvProduct','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            btnDeleteUp.Attributes["onclick"] = "return ShowConfirm('gvProduct','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            InitMutilLanguage();
            // Binds page 1 on first load; when no saved query is chosen and the session holds no
            // criteria, GetConditions yields " And 1=2 " and the grid comes back empty.
            InitGrid(1);
            ShowModalDialog2(btnNew, "SystemSetting_lblProductInfo", "SystemSetting/ProductInfo.aspx?op=new", 801, 490, true);
            ShowModalDialog2(btnNewUp, "SystemSetting_lblProductInfo", "SystemSetting/ProductInfo.aspx?op=new", 801, 490, true);
        }
        // Handlers attached in code are not kept between requests, so they are wired again on
        // every load.
        this.drpAllSearch.SelectedIndexChanged += new EventHandler(this.drpAllSearch_SelectedIndexChanged);
        this.btnAdvancedSearch.Click += new EventHandler(this.btnAdvancedSearch_Click);
        // Shows the advanced-search button according to RegisterClientBll's check for that control
        // value.
        this.btnAdvancedSearch.Visible = Lorrolio.CRMS.BLL.SystemSetting.RegisterClientBll.CheckProductVerFunction((ConstantEnum.UserControl)99000);
    }

    /// <summary>
    /// 高级搜索按钮事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnAdvancedSearch_Click(object sender, EventArgs e)
    {
        // Rebuilds the dropdown, then restores the saved selection; when SearchSelectedValue is
        // not among the items, FindByValue gives null, IndexOf returns -1 and the selection is
        // cleared.
        BindDrpSearch();
        if (SearchSelectedValue != null)
        {
            this.drpAllSearch.SelectedIndex = this.drpAllSearch.Items.IndexOf(this.drpAllSearch.Items.FindByValue(SearchSelectedValue));
        }
        else
        {
            drpAllSearch.ClearSelection();
        }
        BindSearchControl();

        // Passes this button as the sender, so btnSearch_Click recognises its ID and keeps the
        // advanced criteria in Session["ListResult"].
        btnSearch_Click(sender, e);

        // When no saved query is selected, the generated fields are removed from the search
        // control after the search.
        if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            GeneralSearchControl1.Controls.Clear();
        }
    }
    /// <summary>
    /// 绑定查询下拉
    /// </summary>
    private void BindDrpSearch()
    {
        this.BindDrpSearch(ModuleID, this.drpAllSearch);
    }

    /// <summary>
    /// 根据下拉框DataValue绑定查询控件
    /// </summary>
    private void BindSearchControl()
    {
        // A key of 0 builds nothing and leaves the search control as it is.
        int UserQueryKey = Method.FixToInt(drpAllSearch.SelectedValue);
        if (UserQueryKey.Equals(0))
        {
            return;
        }
        //重新获得查询条件
        Lorrolio.CRMS.BLL.CustomSearch.UserQueryBL userQueryBL = new Lorrolio.CRMS.BLL.CustomSearch.UserQueryBL();
        Lorrolio.CRMS.Entities.UserQuery objUserQuery = userQueryBL.GetUserQuery(UserQueryKey, ModuleID, false);
        if (objUserQuery != null)
        {
            // Sets the query's employee to the current user before the fields are generated.
            objUserQuery.EMP_NO = UserInfo.EMP_EMP_NO;//绑定查询用户个人材料
            GeneralSearchControl1.GenerateTable(objUserQuery);
        }

    }
    /// <summary>
    /// 查询下拉选中后的Event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindSearchControl();
        // Choosing a query searches at once; clearing the selection empties the grid and hides the
        // pager without querying.
        if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            btnSearch_Click(sender, e);
        }
        else
        {
            this.gvProduct.DataSource = null;
            this.gvProduct.DataBind();
            this.pageUser.Visible = false;
        }
    }


    /// <summary>
    /// 多语言化控件处理
    /// </summary>
    private void InitMutilLanguage()
    {
        // Column positions 2 to 7 are tied to the grid markup, so inserting or reordering columns
        // means changing these indexes too.
        gvProduct.EmptyDataText = GetMutillanguage("COMMON_GridView_EmptyDataText");
        gvProduct.Columns[2].HeaderText = GetMutillanguage("SystemSetting_lblProductNumber"); ;
        gvProduct.Columns[3].HeaderText = GetMutillanguage("SystemSetting_lblProductName"); ;
        gvProduct.Columns[4].HeaderText = GetMutillanguage("SystemSetting_Category"); ;
        gvProduct.Columns[5].HeaderText = GetMutillanguage("SystemSetting_ProductSize"); ;
        gvProduct.Columns[6].HeaderText = GetMutillanguage("SystemSetting_Pkg"); ;
        gvProduct.Columns[7].HeaderText = GetMutillanguage("SystemSetting_lblUnitPrice");
        // Applies the currency display format to the unit-price column.
        Lorrolio.CRMS.BLL.CRMSetting.FormatManager.SetBoundFieldDataFormatString_Currency(gvProduct.Columns[7]);
    }

    private void InitGrid(int CurrnetIndex)
    {
        int RecordCount = 0;
        // Recomputed only while Conditions is empty. A clause of " And 1=2 " is not empty, so it
        // stays until a search resets it. An empty result from GetConditions, by contrast, is
        // rebuilt on every call.
        if (string.IsNullOrEmpty(Conditions))
        {
            Conditions = GetConditions();
        }
        DataTable dsDT = new DataTable();
        // Fetches one page of DefaultPageSize rows and the total count, filtered by Conditions and
        // ordered by SortConditions.
        dsDT = Bl.GetProductList(DefaultPageSize, CurrnetIndex, out RecordCount, Conditions, string.Empty, SortConditions);
        gvProduct.DataSource = dsDT;
        gvProduct.DataBind();
        // Both delete buttons follow UIHelper's check of the chbSelect boxes in the rows just
        // bound.
        btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvProduct, "chbSelect");
        this.btnDeleteUp.Enabled = btnDelete.Enabled;

        pageUser.CurrentPageIndex = CurrnetIndex;
        pageUser.PageSize = DefaultPageSize;
        pageUser.RecordCount = RecordCount;
        // Formats the pager text with the record count and the page count, in that order.
        pageUser.CustomInfoText = string.Format(this.GetMutillanguage("COMMON_GridView_Paging_Text"), pageUser.RecordCount, pageUser.PageCount);
    }

    /// <summary>
    /// 获得查询条件
    /// </summary>
    private string GetConditions()
    {
        StringBuilder sbCondition = new StringBuilder();
        Lorrolio.CRMS.Entities.UserQuery newUserQuery = new Lorrolio.CRMS.Entities.UserQuery();
        // Advanced-search criteria in the session take precedence over the dropdown's saved query.
        if (Session["ListResult"] != null)
        {
            newUserQuery.ListUserQueryDetail = Session["ListResult"] as List<UserQueryDetail>;
        }
        else
        {
            if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
            {
                // When no query is chosen, returns a clause that is always false, so the list
                // loads with no rows.
                return " And 1=2 ";
            }
            newUserQuery.ListUserQueryDetail = this.GeneralSearchControl1.ListResult;
        }
        // GetCondition fills UQ_WhereString on the object passed by ref; a null object or an empty
        // string leaves the condition empty.
        Bl.GetCondition(ref newUserQuery, ModuleID);
        if (newUserQuery != null && !string.IsNullOrEmpty(newUserQuery.UQ_WhereString))
        {
            sbCondition.Append(newUserQuery.UQ_WhereString);
        }
        Conditions = sbCondition.ToString();
        return sbCondition.ToString();
    }

    protected void gvProduct_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            KYImageButton Edit = (KYImageButton)e.Row.FindControl("ibtnEdit");
            CheckBox Checkbox = e.Row.FindControl("chbSelect") as CheckBox;
            LinkButton lbtnProNo = e.Row.FindControl("lbtnProNo") as LinkButton;
            HiddenField hfProNo = e.Row.FindControl("hfProNo") as HiddenField;
            // Both rights are checked again for every data row.
            bool editRight = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.ProductList, ConstantEnum.Operate.Modify);
            bool deleteRight = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.ProductList, ConstantEnum.Operate.Remove);
            // With the edit right, the edit image opens the product dialog in edit mode for the
            // product number in hfProNo. Without it, the button is disabled and shows the greyed
            // image.
            if (editRight)
            {
                ShowModalDialog2(Edit, "SystemSetting_lblProductInfo", "SystemSetting/ProductInfo.aspx?op=edit&from=1&productNo=" + hfProNo.Value, 801, 490, true);
            }
            else
            {
                Edit.Enabled = false;
                Edit.ImageUrl = "~/images/disedit.png";
            }
            // Without the delete right, the row's checkbox cannot be ticked, so btnDelete_Click
            // never sees it as checked.
            if (!deleteRight)
            {
                Checkbox.Enabled = false;
            }
            // The product number link opens the same dialog read-only (op=view).
            if (lbtnProNo != null)
            {
                ShowModalDialog2(lbtnProNo, "SystemSetting_lblProductInfo", "SystemSetting/ProductInfo.aspx?op=view&from=1&productNo=" + hfProNo.Value, 801, 490, true);
            }
        }
    }
    protected void pageUser_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // InitGrid already sets CurrentPageIndex; the next line assigns the same value again.
        InitGrid(e.NewPageIndex);
        pageUser.CurrentPageIndex = e.NewPageIndex;
    }
    #endregion

    #region 按钮事件
    /// <summary>
    /// 搜索
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // A new search drops any column sort and the cached WHERE and ORDER BY text, so InitGrid
        // rebuilds them.
        this.ResetSort();
        Conditions = string.Empty;
        SortConditions = string.Empty;

        bool notAdvancedSearch = true;
        // Only the advanced-search button keeps Session["ListResult"]. Any other sender, including
        // the dropdown, clears it, so GetConditions falls back to the selected query.
        if (sender is Button)
        {
            KYButton btn = sender as KYButton;
            if (btn != null && btn.ID == "btnAdvancedSearch")
            {
                notAdvancedSearch = false;
            }
        }
        if (notAdvancedSearch)
            Session.Remove("ListResult");
        InitGrid(1);

        try
        {
            // When exactly one product matches, its view link is set up through ShowModalDialog;
            // any exception is logged and does not stop the search.
            if (gvProduct.Rows.Count == 1)
            {
                LinkButton lbtnProNo = gvProduct.Rows[0].FindControl("lbtnProNo") as LinkButton;
                HiddenField hfProNo = gvProduct.Rows[0].FindControl("hfProNo") as HiddenField;
                ShowModalDialog(lbtnProNo, "SystemSetting_lblProductInfo", "SystemSetting/ProductInfo.aspx?op=view&from=1&productNo=" + hfProNo.Value, 801, 490, false);
            }
        }
        catch (Exception exc)
        {
            WriteExceptionLog(exc);
        }
    }
    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        int resVal = 0;
        // Deletes ticked rows one at a time; a row without chbSelect ends the loop at once without
        // refreshing the grid.
        foreach (GridViewRow gr in gvProduct.Rows)
        {
            CheckBox cb = (CheckBox)gr.FindControl("chbSelect");
            if (cb == null)
            {
                return;
            }
            if (cb.Checked)
            {
                // Reset before each call, so a nonzero value can only come from this row's Delete.
                resVal = 0;
                LinkButton lbtnProNo = gr.FindControl("lbtnProNo") as LinkButton;
                HiddenField hfProNo = gr.FindControl("hfProNo") as HiddenField;
                // Each successful delete writes a business log entry with the product number.
                if (Bl.Delete(hfProNo.Value, ref resVal))
                {
                    WriteBusinessLog(ConstantEnum.LogClass.ProductList, hfProNo.Value, ConstantEnum.LogEditType.Delete);
                }
                else
                {
                    // A nonzero resVal shows a reference message naming the product; zero gives
                    // the generic failure message. Either way processing stops: rows deleted
                    // earlier stay deleted and the grid is not rebound.
                    if (resVal != 0)
                    {
                        DisplayClientMessage(string.Format(GetMutillanguageForScript("COMMON_Data_Reference_NotDelete"), hfProNo.Value));
                        return;
                    }
                    DisplayClientMessageByLanKey("COMMON_Message_Delete_Failed");
                    return;
                }
            }
        }
        // Reached only when every ticked row was deleted; reloads page 1.
        InitGrid(1);
    }
    #endregion

    /// <summary>
    /// Postback after the edit dialog. The sort highlight and the stored column are cleared, but
    /// SortConditions is left as it is, so page 1 still uses the previous order.
    /// </summary>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        ResetSort();
        InitGrid(1);
    }
    protected void btnNew_Click(object sender, EventArgs e)
    {
        ResetSort();
        InitGrid(1);
    }
    #region 重排序
    /// <summary>
    /// 对gridview的列头进行排序
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvProduct_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Ignores expressions that match no column's SortExpression.
        if (!IsColumnSortExpression(e.SortExpression))
        {
            return;
        }
        //判断PrevSortExpression字段是否为空，如果为空那么 设置为当前点击的SortExpression字段
        //如果不为空，那么判断是否与当前点击的字段一样。一样的话就是降序
        if (null == this.PrevSortExpression)
        {
            this.PrevSortExpression = e.SortExpression;
        }
        else
        {
            if (this.PrevSortExpression == e.SortExpression)
            {
                //将当前的CurrentSortDirection设置为 Descending
                e.SortDirection = SortDirection.Descending;
                //并且将 PrevSortExpression 设置为null
                this.PrevSortExpression = null;
            }
            else
            {
                this.PrevSortExpression = e.SortExpression;
            }
        }
        // Example: the first click on a column stores it and keeps e's direction, giving for
        // instance "COL ASC". A second click on the same column gives "COL DESC" and clears
        // PrevSortExpression. Clicking another column in between starts over at the first step.
        this.CurrentSortDirection = e.SortDirection;
        this.CurrentSortExpression = e.SortExpression;
        string sort = this.CurrentSortDirection == SortDirection.Descending ? "DESC" : "ASC";
        string sortString = string.Empty;
        if (!string.IsNullOrEmpty(this.CurrentSortExpression))
        {
            sortString = this.CurrentSortExpression + " " + sort;
        }
        SortConditions = sortString;
        // Bolds the sorted column's header and unbolds the rest, then rebinds page 1 with the new
        // order.
        ChangeHeaders();
        InitGrid(1);
    }
    /// <summary>
    /// 对其他列的处理  小箭头
    /// </summary>
    private void ChangeHeaders()
    {
        GridViewRow theGrid = this.gvProduct.HeaderRow;
        for (int i = 0; i < theGrid.Cells.Count; i++)
        {
            if (theGrid.Cells[i] is DataControlFieldCell)
            {
                DataControlField theField = ((DataControlFieldCell)theGrid.Cells[i]).ContainingField;

                // Only cells bound to a data field are checked; the field whose SortExpression
                // equals CurrentSortExpression gets a bold header.
                if (theField.SortExpression != null && theField.SortExpression == this.CurrentSortExpression)
                {
                    theField.HeaderStyle.Font.Bold = true;
                }
                else
                {
                    theField.HeaderStyle.Font.Bold = false;
                }
            }
        }
    }
    private bool IsColumnSortExpression(string expression)
    {
        // Accepts only an exact, non-empty match with one of the grid columns' SortExpression
        // values.
        foreach (DataControlField column in gvProduct.Columns)
        {
            if (!string.IsNullOrEmpty(column.SortExpression) && column.SortExpression == expression)
            {
                return true;
            }
        }
        return false;
    }
    private void ResetSort()
    {
        // Unbolds the header of the first column whose expression equals CurrentSortExpression,
        // then clears the stored column and direction; PrevSortExpression and SortConditions are
        // not changed here.
        foreach (DataControlField columns in gvProduct.Columns)
        {
            if (columns.SortExpression == CurrentSortExpression)
            {
                columns.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        CurrentSortExpression = null;
        ViewState["CurrentSortDirection"] = null;
    }
    #endregion





    /// <summary>
    /// Postback from the product link after its dialog closes; reloads page 1 with the current
    /// conditions and order.
    /// </summary>
    protected void lbtnProNo_Click(object sender, EventArgs e)
    {
        InitGrid(1);
    }
}
