/*
 * Popup page that lists customers for picking, either one at a time or several with check boxes.
 * Criteria come from a saved query chosen in drpAllSearch, rendered into GeneralSearchControl1, or
 * from a query-detail list held in Session["ListResult"]. BindWhere turns them into a SQL where
 * fragment, and Conditions caches that fragment in ViewState so paging and sorting reuse it until
 * btnSearch_Click clears it. Grid columns are built in gvCustList_Init from the user's window
 * settings. In multi mode btnOK_Click puts the chosen Cust entities into Session["SearchCust"] and
 * calls the client CloseWindow.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections;
using System.Collections.Generic;

using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.BLL.SystemSetting;

public partial class CustomerResource_SelectCustomer_sub : PageBase
{
    CustBLL custbll = new CustBLL();
    /// <summary>
    /// Supplies the per-user column settings read in gvCustList_Init.
    /// </summary>
    SetWindowBL swbl = new SetWindowBL();
    /// <summary>
    /// Module key used for the search dropdown, the saved-query lookup and condition building.
    /// </summary>
    public int ModuleID = (int)ConstantEnum.ModuleEnum.Customer;

    #region Session

    /// <summary>
    /// Cached where fragment; an empty value means it has not been built yet, so BindGridView calls
    /// BindWhere and stores the result here.
    /// </summary>
    public string Conditions  //查詢條件
    {
        get
        {
            if (ViewState["Conditions"] != null)
                return ViewState["Conditions"].ToString();
            else
                return String.Empty;
        }
        set
        {
            ViewState["Conditions"] = value;
        }
    }

    /// <summary>
    /// 查詢的排序條件
    /// </summary>
    public string SortConditions
    {
        // Returns an empty string instead of null when nothing is stored, so callers can append it
        // to ORDER BY text directly.
        get
        {
            if (ViewState["SortConditions"] != null)
                return ViewState["SortConditions"].ToString();
            else
                return String.Empty;
        }
        set
        {
            ViewState["SortConditions"] = value;
        }
    }

    /// <summary>
    /// 連表查詢條件
    /// </summary>
    public string SortJoinConditions
    {
        // Join clause produced by the last BindWhere whose query had one; passed to GetList with
        // the where fragment.
        get
        {
            if (ViewState["SortJionConditions"] != null)
                return ViewState["SortJionConditions"].ToString();
            else
                return String.Empty;
        }
        set
        {
            ViewState["SortJionConditions"] = value;
        }
    }

    #endregion 

    /// <summary>
    /// The search setup and generated search controls are rebuilt on every request, postbacks
    /// included, because dynamically added controls must exist again before the click and selection
    /// handlers read their values.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        base.InitializePageRelatedCustomSearch(ModuleID,drpAllSearch);
        BindSearchControl();

        if (!IsPostBack)
        {
            hfModuleID.Value = ModuleID.ToString();
            // A preselected saved query starts from a cleared Session list, so criteria from an
            // earlier page are not mixed in.
            if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
            {
                //init session before enter new page, or might include irrelevant search condition.
                this.Session["ListResult"] = null;
            }
            // Cleared on first load; btnAdvancedSearch_Click restores the dropdown selection from
            // it only when it is set.
            SearchSelectedValue = null;

            // SearchType is compared case-insensitively; any other value leaves the columns and
            // buttons as the markup declares them.
            if (Request["SearchType"] != null && Request["SearchType"].ToLower() == "single")
            {
                gvCustList.Columns[0].Visible = false;
                btnOK.Visible = false;
                btnClose.Visible = false;
            }
            if (Request["SearchType"] != null && Request["SearchType"].ToLower() == "multi")
            {
                gvCustList.Columns[0].Visible = true;
                btnOK.Visible = true;
                btnClose.Visible = true;
            }

            // Link mode is recorded only when isLink trims and upper-cases to Y; BindWhere then
            // adds the relation exclusions.
            if (Request["isLink"] != null && Request["isLink"].ToUpper().Trim() == "Y")
            {
                ViewState["isLink"] = "Y";
            }
            if (Request["custKey"] != null)
            {
                ViewState["custKey"] = Request["custKey"].ToString();
            }
            if (Request["filterCust"] != null)
            {
                ViewState["filterCust"] = Request["filterCust"].ToString();
            }

            BindGridView(1);

        }

        
        #region EHRM 註冊

        // Handlers attached in code are not persisted between requests, so they are wired on every
        // load; events are raised after Load, so attaching them here is early enough.
        drpAllSearch.SelectedIndexChanged += drpAllSearch_SelectedIndexChanged;
        btnAdvancedSearch.Click += btnAdvancedSearch_Click;
        btnAdvancedSearch.Visible = RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.CustomerSearch);

        #endregion
    }

    #region Global Search Control

    /// <summary>
    /// Rebinds the dropdown items, restores the earlier selection, regenerates the controls and
    /// searches. btnSearch_Click recognises this button as the sender and keeps
    /// Session["ListResult"], so the advanced criteria survive.
    /// </summary>
    void btnAdvancedSearch_Click(object sender, EventArgs e)
    {
        BindDrpSearch();

        if (SearchSelectedValue != null)
        {
            // When the stored value is not among the items, FindByValue yields null, IndexOf gives
            // -1, and the selection ends up cleared.
            drpAllSearch.SelectedIndex = drpAllSearch.Items.IndexOf(drpAllSearch.Items.FindByValue(SearchSelectedValue));
        }
        else
        {
            drpAllSearch.ClearSelection();
        }

        BindSearchControl();
        btnSearch_Click(sender, e);

        if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            GeneralSearchControl1.Controls.Clear();
        }
    }

    /// <summary>
    /// 綁定單一查詢下拉列表
    /// </summary>
    private void BindDrpSearch()
    {
        //bind searchType here
        base.BindDrpSearch(ModuleID, drpAllSearch);
    }

    /// <summary>
    /// 埠製搜尋控件
    /// </summary>
    private void BindSearchControl()
    {
        // A key of 0 means there is no saved query to render, so no controls are generated.
        int key = Method.FixToInt(drpAllSearch.SelectedValue);
        if (key.Equals(0))
        {
            return;
        }
        Lorrolio.CRMS.BLL.CustomSearch.UserQueryBL userQueryBL = new Lorrolio.CRMS.BLL.CustomSearch.UserQueryBL();
        UserQuery Model = userQueryBL.GetUserQuery(key, ModuleID, false);
        if (Model != null)
        {
            // The query is stamped with the current employee number before the controls are
            // generated from it.
            Model.EMP_NO = this.UserInfo.EMP_EMP_NO;
            GeneralSearchControl1.GenerateTable(Model);
        }

    }

    /// <summary>
    /// 下拉列表Index改變，搜尋數據
    /// </summary>
    void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindSearchControl();

        if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {

            btnSearch_Click(sender, e);
        }
        else
        {
            // With no query selected, the grid is emptied and the pager hidden instead of running
            // a search.
            gvCustList.DataSource = null;
            gvCustList.DataBind();
            this.pageCustomer.Visible = false;
        }
    }
    #endregion



    /// <summary>
    /// Works out the confidentiality flag, reuses or builds the where fragment, fetches one page
    /// through GetList, and then updates the pager from the total count returned through count.
    /// </summary>
    private void BindGridView(int pageIndex)
    {
        CustBLL custbll =new CustBLL();
        int count = 0;
        #region 客戶保密
        bool isConfidential = false;
        // A ShowAll value of "1" in ViewState overrides the permission check; otherwise the flag
        // follows the confidential-customer Select permission.
        if (ViewState["ShowAll"] != null)
        {
            isConfidential = ViewState["ShowAll"].ToString() == "1" ? true : false;
        }
        else
        {
            isConfidential = Authorization.Validate(this.UserInfo.USER_ID
                               , ConstantEnum.UserControl.CustomerInfo_ConfidentialCustomer
                               , ConstantEnum.Operate.Select);
        }
        #endregion
        string orderBy = "";
        if (SortConditions != null)
        {
            orderBy = SortConditions;
        }

        string strSql = String.Empty;
        // BindWhere runs only when no fragment is cached. A page change therefore reuses the same
        // criteria, while btnSearch_Click empties Conditions to force a rebuild.
        if (!string.IsNullOrEmpty(Conditions))
            strSql = Conditions;
        else
        {
            strSql = BindWhere();
            Conditions = strSql;
        }
        // hfViewType is filled by BindWhere, which on a fresh search runs just before this call.
        DataTable list = custbll.GetList(pageIndex
            , orderBy
            , Lorrolio.CRMS.Common.Method.FixToInt(hfViewType.Value)//客戶資料保密模式
            , UserInfo.EMP_EMP_NO
            , strSql
            , isConfidential//客戶資料保密設定
            , out count, SortJoinConditions);
        gvCustList.DataSource = list;
        gvCustList.DataBind();

        pageCustomer.CurrentPageIndex = pageIndex;
        pageCustomer.PageSize = UIHelper.DefaultPageSize;
        pageCustomer.RecordCount = count;
        // The paging text is formatted from the record count and the page count that the pager
        // derives from its size.
        pageCustomer.CustomInfoText = String.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pageCustomer.RecordCount, pageCustomer.PageCount);
    }

    /// <summary>
    /// Takes criteria from Session["ListResult"] first, otherwise from the generated search
    /// control, and lets GetCondition fill in the where string, view range and join string on the
    /// query entity.
    /// </summary>
    private String BindWhere()
    {
        string sWhere = string.Empty;
        UserQuery entUserQuery = new UserQuery();

        if (Session["ListResult"] != null)
        {
            entUserQuery.ListUserQueryDetail = Session["ListResult"] as List<UserQueryDetail>;
        }
        else
        {
            if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
            {
                // With neither source available, the fragment matches no rows, giving an empty
                // grid; this early return also skips setting hfViewType and the customer filters.
                return " And 1=2 ";
            }
            entUserQuery.ListUserQueryDetail = GeneralSearchControl1.ListResult;
        }

        custbll.GetCondition(entUserQuery, ModuleID);

        if (entUserQuery != null && !String.IsNullOrEmpty(entUserQuery.UQ_WhereString))
        {
            sWhere = entUserQuery.UQ_WhereString;
        }
        //客戶資料保密設定值
        hfViewType.Value = entUserQuery.ViewRange;
        //過慮客戶鍵值
        if (ViewState["filterCust"] != null)
        {
            // Excludes the customer key passed in filterCust, so that customer never appears in
            // the list.
            sWhere += " AND CUST_KEY<>'" + base.FilterSql(ViewState["filterCust"].ToString()) + "'";
        }
        //聯繫人客戶查詢時需此條件
        if (ViewState["isLink"] != null && ViewState["isLink"].ToString() == "Y" && ViewState["custKey"] != null)
        {
            // In link mode, this drops customers already related to custKey in either direction of
            // CUST_CUST_REL; the next line drops custKey itself.
            sWhere = sWhere + " AND CUST_KEY NOT IN(SELECT DISTINCT CCR_CUST_KEY FROM CUST_CUST_REL "
             + "WHERE CCR_CUST_R_KEY=N'" + base.FilterSql(Request["custKey"].ToString()) + "') "
             + "AND CUST_KEY NOT IN(SELECT DISTINCT CCR_CUST_R_KEY FROM CUST_CUST_REL " +
             " WHERE CCR_CUST_KEY=N'" + base.FilterSql(Request["custKey"].ToString()) + "')";

            sWhere += " AND CUST_KEY<>'" + base.FilterSql(ViewState["custKey"].ToString()) + "'";
        }
        if (entUserQuery != null && !String.IsNullOrEmpty(entUserQuery.UQ_JoinString))
        {
            SortJoinConditions = entUserQuery.UQ_JoinString;
        }
        return sWhere;
    }

    /// <summary>
    /// Keeps the cached conditions and sort and fetches only the new page.
    /// </summary>
    protected void pageCustomer_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        pageCustomer.CurrentPageIndex = e.NewPageIndex;
        BindGridView(pageCustomer.CurrentPageIndex);
    }
    /// <summary>
    /// Starts a fresh search: it clears the sort and the cached conditions, so BindWhere rebuilds
    /// the fragment, and it returns to page 1.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        ViewState["currentUser"] = "";
        ViewState.Remove("strWhere");
        ResetSort();
        Conditions = string.Empty;
        //是否需要清理 drapdownlist的數據
        var needClear = true;

        if (sender is Button)
        {
            var btn = sender as KYButton;
            if (btn != null && btn.ID == "btnAdvancedSearch")
            {
                needClear = false;
            }
        }

        // Session criteria are dropped except when the advanced-search button triggered the
        // search.
        if (needClear)
        {
            this.Session.Remove("ListResult");
        }

        BindGridView(1);
    }


    /// <summary>
    /// Collects the checked rows on the current page only.
    /// </summary>
    protected void btnOK_Click(object sender, EventArgs e)
    {
        Hashtable hashTable = new Hashtable();
        foreach (GridViewRow r in gvCustList.Rows)
        {
            CheckBox ChkSelect = (CheckBox)r.FindControl("chkSelect");
            Label lblCustKey = r.FindControl("lblCustKey") as Label;
            if (ChkSelect.Checked)
            {
                Cust ent = new Cust();
                ent = custbll.SearchCustByKey(lblCustKey.Text);
                // Keying by customer key skips duplicate rows, and keys that no longer resolve to
                // a customer are left out.
                if ((null != ent) && (!hashTable.ContainsKey(lblCustKey.Text)))
                {
                    hashTable.Add(lblCustKey.Text, ent);
                }
            }
        }

        if (hashTable.Count > 0)
        {
            Session["SearchCust"] = hashTable;
            ExecuteClientFunction("CloseWindow()");
        }
        else
        {
            // When nothing was collected, a message is shown and the list is refreshed from page
            // 1.
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            BindGridView(1);
        }
    }

    /// <summary>
    /// 列表排序
    /// </summary>
    protected void gvCustList_Sorting(object sender, System.Web.UI.WebControls.GridViewSortEventArgs e)
    {
        // Moves the bold header marker from the previously sorted column to the clicked one.
        foreach (DataControlField col in gvCustList.Columns)
        {
            if (col.SortExpression == this.hfSortField.Value)//去掉前面排序的标签
            {
                col.HeaderStyle.Font.Bold = false;//前面的单击的小三角形取消
            }
            if (col.SortExpression == e.SortExpression)//加上当前的排序标签
            {
                col.HeaderStyle.Font.Bold = true;
            }
        }

        // Clicking the same field toggles "0" (ascending) and "1" (descending), while a new field
        // starts ascending; for example, Name gives "Name", clicking again gives "Name DESC ", and
        // clicking another field resets to ascending.
        if (this.hfSortField.Value == e.SortExpression)//如果当前的排序字段是跟上一次一样那么就改变排序方式
        {
            this.hfSortDirection.Value = (this.hfSortDirection.Value == "0" ? "1" : "0");
        }
        else
        {
            this.hfSortField.Value = e.SortExpression;
            this.hfSortDirection.Value = "0";//如果排序字段跟上次排序字段不一样那么重新设置排序方式
        }
        string sortDirect = "";
        if (this.hfSortDirection.Value == "1")
        {
            sortDirect = " DESC ";
        }
        string sortStr = this.hfSortField.Value + sortDirect;
        this.ViewState["sortStr"] = sortStr;
        SortConditions = sortStr;
        // The new order applies from the first page.
        BindGridView(1);
    }

    /// <summary>
    /// 重设排序設定
    /// </summary>
    private void ResetSort()
    {
        // Unbolds the first column matching the current sort field, then resets field, direction
        // and stored sort text to their defaults.
        foreach (DataControlField col in gvCustList.Columns)
        {
            if (col.SortExpression == this.hfSortField.Value)//去掉前面排序的标签
            {
                col.HeaderStyle.Font.Bold = false;//前面的单击的小三角形取消
                break;
            }
        }
        this.hfSortField.Value = "";
        this.hfSortDirection.Value = "0";
        this.ViewState["sortStr"] = "";
        SortConditions = "";
    }

    protected void gvCustList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            var listLink = e.Row.FindControl("LinkButton1") as LinkButton;
            var hdf = e.Row.FindControl("HFDCN") as HiddenField;
            if (hdf != null)
            {
                // Backslashes are escaped before single quotes so the backslashes added for quotes
                // are not doubled; for example, O'Brien is passed as O\'Brien inside the
                // JavaScript string.
                listLink.Attributes.Add("onclick", "returnVal('" + listLink.CommandArgument.ToString() + "','" + hdf.Value.Replace("\\", "\\\\").Replace("'", "\\'") + "')");
            }
        }
    }

    /// <summary>
    /// 给GridView添加自定义列
    /// </summary>
    protected void gvCustList_Init(object sender, EventArgs e)
    {
        base.OnInit(e);
        gvCustList.AutoGenerateColumns = false;
        // Column layout comes from the user's window settings rows, one column per row, in row
        // order.
        DataTable dt = swbl.GetUserSetWindowList("10010", this.UserInfo.USER_ID);
        // The template column at index 1 is taken out and reinserted only in single mode for the
        // CUS_NM_LINE setting row, under that row's header.
        DataControlField col = gvCustList.Columns[1];
        gvCustList.Columns.Remove(col);

        int i = 0;
        foreach (DataRow dr in dt.Rows)
        {
            // i is incremented before each insert, so settings land after column 0; for example,
            // three rows go to indices 1, 2 and 3.
            i++;
            if (dr["SW_FIELD_SHOW"].ToString().Trim().ToUpper() == "CUS_NM_LINE" && Request["SearchType"] != null && Request["SearchType"].ToLower() == "single")
            {
                col.HeaderText = dr["SW_NAME"].ToString();
                gvCustList.Columns.Insert(i, col);
                continue;
            }
            BoundField aColumn = new BoundField();
            aColumn.HeaderText = dr["SW_NAME"].ToString();
            aColumn.DataField = dr["SW_FIELD_SHOW"].ToString();

            if (!string.IsNullOrEmpty(dr["SW_FIELD_FORMAT"].ToString().Trim()))
            {
                aColumn.DataFormatString = dr["SW_FIELD_FORMAT"].ToString();
                // Encoding is turned off when a format string is given, so the format is applied
                // to the raw value.
                aColumn.HtmlEncode = false;
            }
            if (dr["SW_FIELD_HALIGN"].ToString().Trim().ToUpper() == "RIGHT")
            {
                aColumn.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            }
            if (!string.IsNullOrEmpty(dr["SW_FIELD_SORT"].ToString().Trim()))
            {
                aColumn.SortExpression = dr["SW_FIELD_SORT"].ToString().Trim();
            }
            aColumn.HeaderStyle.Wrap = false;
            aColumn.ItemStyle.Wrap = false;
            aColumn.HeaderStyle.VerticalAlign = VerticalAlign.Middle;
            aColumn.HeaderStyle.HorizontalAlign = HorizontalAlign.Left;
            aColumn.ItemStyle.VerticalAlign = VerticalAlign.Middle;
            gvCustList.Columns.Insert(i, aColumn);
        }
        // Only the last column's header gets the border colour.
        gvCustList.Columns[gvCustList.Columns.Count - 1].HeaderStyle.BorderColor = System.Drawing.Color.FromName("#EAEAEA");
    }
}
