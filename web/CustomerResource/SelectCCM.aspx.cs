/*
 * Provides a pop-up page where the user searches for customer contact people, sorts and pages the
 * results, and picks one to hand back to the opener. Each request rebuilds the predefined-query
 * search controls from the dropdown before any event runs. On the first load it lists page 1;
 * later the search, sort and page events all end in BindGridView. BindGridView gets its filter
 * from BrindWhere and its join and order-by text from the ViewState-backed sort properties.
 * Choosing a row puts the loaded contact in Session["SearchCCM"] and calls the client-side
 * CloseWindow().
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.BLL.CustomSearch;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomerResource;

public partial class CustomerResource_SelectCCM : PageBase
{
    /// <summary>
    /// Module key for this page's predefined queries, for condition building and for hfModuleID; it
    /// is also the right checked by AuthorizationReview.
    /// </summary>
    public int ModuleID = (int)ConstantEnum.UserControl.CustomerContactMan;
    public CustomerResource_SelectCCM()
    {
    }
    /// <summary>
    /// Data access for contacts: paged listing, condition building and single-contact lookup.
    /// </summary>
    CustContactManBLL contactbll = new CustContactManBLL();
    /// <summary>
    /// Reads the user's column layout that gvLink_Init uses to rebuild the grid columns.
    /// </summary>
    SetWindowBL swbl = new SetWindowBL();
    protected bool fromFg
    {
        // Stored in ViewState so it survives postbacks; reads false until it has been set.
        get
        {
            if (ViewState["FromFg"] == null)
            {
                return false;
            }
            return Convert.ToBoolean(ViewState["FromFg"]);
        }
        set
        {
            ViewState["FromFg"] = value;
        }
    }
    public bool SortByCustName
    {
        // ViewState wins once written; the backing field only serves reads before the first set on
        // this request.
        get
        {
            if (ViewState["SortByCustName"] != null)
            {
                return Convert.ToBoolean(ViewState["SortByCustName"]);
            }
            return _sortbycustname;
        }

        set
        {
            // Both stores are written so later reads in the same request and reads on later
            // postbacks agree.
            _sortbycustname = value;
            ViewState["SortByCustName"] = value;
        }
    }

    private bool _sortbycustname = false;
    #region Propertis
    /// <summary>
    /// Conditions
    /// </summary>
    public string Conditions
    {
        // Holds the WHERE fragment that BrindWhere built for the last bind; empty when nothing is
        // stored.
        get
        {
            if (ViewState["Conditions"] != null)
            {
                return ViewState["Conditions"].ToString();
            }
            return string.Empty;
        }
        set { ViewState["Conditions"] = value; }
    }

    /// <summary>
    /// SortConditions
    /// </summary>
    public string SortConditions
    {
        // ORDER BY text from gvLink_Sorting, such as "CCM_NAME DESC "; empty means the listing's
        // default order.
        get
        {
            if (ViewState["SortConditions"] != null)
            {
                return ViewState["SortConditions"].ToString();
            }
            return string.Empty;
        }
        set{ ViewState["SortConditions"] = value; }
    }

    /// <summary>
    /// SortJoinConditions
    /// </summary>
    public string SortJoinConditions
    {
        // The ViewState key is spelled "SortJionConditions", and the setter uses the same
        // spelling; both must change together.
        get
        {
            if (ViewState["SortJionConditions"] != null)
            {
                return ViewState["SortJionConditions"].ToString();
            }

            return string.Empty;
        }

        set{ViewState["SortJionConditions"] = value;}
    }
    #endregion
    #region Events

    #region Page
    /// <summary>
    /// Page_Load
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        //绑定预定义查询
        InitializePageRelatedCustomSearch(ModuleID, drpAllSearch);
        //绑定一般查询
        BindSearchControl();

        // Everything in this block runs only on the first GET, so postbacks keep their search,
        // sort and custkey state.
        if (!IsPostBack)
        {
            hfModuleID.Value = ModuleID.ToString();
            //从商业客户资料进入带回修改
            if (Request["custkey"] != null)
            {
                // Kept in ViewState so BrindWhere narrows the list to this customer's contacts
                // until btSearch_Click clears it.
                ViewState["custkey"] = Request["custkey"].ToString();
            }
            //预定义查询中是否存在此查询方式，如果不存在，则清除存储Session中的查询条件
            if (!string.IsNullOrEmpty(this.drpAllSearch.SelectedValue))
            {
                // With a predefined query preselected, any advanced-search result left in Session
                // must not override it.
                Session["ListResult"] = null;
            }
            SearchSelectedValue = null;
            InitMuti();
            //check the access right
            AuthorizationReview(ConstantEnum.UserControl.CustomerContactMan);

            (ViewState as StateBag).Remove("strWhere");
            // The pager below uses the same UIHelper.DefaultPageSize, so grid and pager count
            // pages alike.
            gvLink.PageSize = UIHelper.DefaultPageSize;
            
            BindGridView(1);
        }
        // Handlers are attached on every request, postbacks included, so events from these
        // controls are raised.
        btnAdvancedSearch.Click += new EventHandler(btnAdvancedSearch_Click);
        drpAllSearch.SelectedIndexChanged += new EventHandler(drpAllSearch_SelectedIndexChanged);
        gvLink.RowCommand += new GridViewCommandEventHandler(gvLink_RowCommand);
        btnAdvancedSearch.Visible = RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.AdvanceSearch_Open);
    }

    /// <summary>
    /// 初始化多语言控件
    /// </summary>
    private void InitMuti()
    {
    }
    #endregion

    #region 一般查询和预定义查询
    /// <summary>
    /// 绑定预定义查询DropDownList
    /// </summary>
    private void BindDrpSearch()
    {
        //本模块 所有的 查询方式
        BindDrpSearch(ModuleID, drpAllSearch);
    }

    /// <summary>
    /// 绑定一般搜索条件
    /// </summary>
    private void BindSearchControl()
    {
        // A non-numeric or empty selection becomes 0, which means no predefined query is chosen.
        int userQueryId = Method.FixToInt(this.drpAllSearch.SelectedValue);

        if (userQueryId.Equals(0))
        {
            return;
        }
        //根据 下拉选中 的查询方式id得到 查询的具体条件
        UserQuery userQuery = new UserQueryBL().GetUserQuery(userQueryId, ModuleID, false);
        if (userQuery != null)
        {
            // The query is stamped with the current employee before its search table is generated.
            userQuery.EMP_NO = UserInfo.EMP_EMP_NO;
            // This runs on every Page_Load, so the generated inputs exist again before the event
            // handlers read GeneralSearchControl1.ListResult.
            this.GeneralSearchControl1.GenerateTable(userQuery);
        }
    }

    /// <summary>
    /// 预定义查询下拉列表中发生变化
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The search inputs are rebuilt for the newly chosen query before the search reads them.
        BindSearchControl();

        if (!string.IsNullOrEmpty(this.drpAllSearch.SelectedValue))
        {
            btSearch_Click(sender, e);
        }
        else
        {
            // With no query chosen the grid is emptied instead of searched; BrindWhere would
            // return " And 1=2 " anyway.
            this.gvLink.DataSource = null;
            this.gvLink.DataBind();
        }

    }

    /// <summary>
    /// 高级查询
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnAdvancedSearch_Click(object sender, EventArgs e)
    {
        // The dropdown is rebound first so the selection restored from SearchSelectedValue can be
        // found; an unknown value gives IndexOf -1.
        BindDrpSearch();

        if (SearchSelectedValue != null)
        {
            this.drpAllSearch.SelectedIndex = drpAllSearch.Items.IndexOf(drpAllSearch.Items.FindByValue(SearchSelectedValue));
        }
        else
        {
            this.drpAllSearch.ClearSelection();
        }
        BindSearchControl();

        // This sender is the advanced-search button, so btSearch_Click keeps Session["ListResult"]
        // and lists the advanced-search result.
        btSearch_Click(sender, e);

        if (string.IsNullOrEmpty(this.drpAllSearch.SelectedValue))
        {
            // With no predefined query chosen, the general search inputs are removed so the two
            // searches do not show at once.
            this.GeneralSearchControl1.Controls.Clear();
        }
    }
    #endregion

    #region Grid Events

    /// <summary>
    /// BindGridView
    /// </summary>
    private void BindGridView(int pageIndex)
    {
        int pageCount = 0;

        // BrindWhere must run before isallview is read, because it sets isallview from the user's
        // rights on every call.
        Conditions = BrindWhere();
        int useRight = 0;//0 all,1 b,2 s,3 p
        if (ViewState["isallview"] != null)
        {
            useRight = Convert.ToInt32(ViewState["isallview"]);
        }
        DataTable data = new DataTable();
        // The value that comes back through pageCount is used below as the pager's total record
        // count, not as a page count.
        data = contactbll.Get_CCM_List(UIHelper.DefaultPageSize, pageIndex, ref pageCount, Conditions, SortJoinConditions, SortConditions, useRight, UserInfo.EMP_EMP_NO);

        this.gvLink.DataSource = data;
        // recordCount is saved in ViewState.
        ViewState["recordCount"] = pageCount;
        this.gvLink.DataBind();

        pager.PageSize = UIHelper.DefaultPageSize;
        pager.CurrentPageIndex = pageIndex;
        pager.RecordCount = pageCount;
        // The localized text takes the record count as {0} and the page count as {1}, e.g. 45
        // records at 20 a page gives 3 pages.
        pager.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pager.RecordCount, pager.PageCount);
    }

    /// <summary>
    /// BrindWhere
    /// </summary>
    /// <returns></returns>
    private string BrindWhere()
    {
        string strWhere = string.Empty;
        UserQuery userQuery = new UserQuery();
        // An advanced-search result in Session takes precedence over the general search inputs.
        if (Session["ListResult"] != null)
        {
            userQuery.ListUserQueryDetail = Session["ListResult"] as List<UserQueryDetail>;
        }
        else
        {
            if (string.IsNullOrEmpty(this.drpAllSearch.SelectedValue))
            {
                // With no query chosen, this always-false filter makes the list return no rows
                // instead of every contact.
                return " And 1=2 ";
            }

            //一般查询
            userQuery.ListUserQueryDetail = this.GeneralSearchControl1.ListResult;

        }

        //根据一般查询界面上输入参数及预定义查询得到where Sql
        contactbll.GetCondition(ref userQuery, ModuleID);



        //全部权限
        if (!Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CustomerContactPerson_All, ConstantEnum.Operate.View))
        {
            // 3 restricts the listing by rights for users without the all-contacts view right; 0
            // lists everything.
            ViewState["isallview"] = 3;
        }
        else
        {
            ViewState["isallview"] = 0;
        }

        if (userQuery != null && !string.IsNullOrEmpty(userQuery.UQ_WhereString))
        {
            strWhere = userQuery.UQ_WhereString;
        }
        string joinStr = string.Empty;
        // When sorting by customer name, the query's join is dropped and the sort join supplies
        // INNER JOIN CUST itself.
        if (userQuery != null && !string.IsNullOrEmpty(userQuery.UQ_JoinString) && !SortByCustName)
        {
            joinStr = userQuery.UQ_JoinString;
        }
        SortJoinConditions = joinStr;
        if (ViewState["sortjoinstr"] != null)
        {
            // The sort join is appended after the query join, so its aliases (a, b, emp, cdDept,
            // …) must not clash with the query's own.
            SortJoinConditions += ViewState["sortjoinstr"];
            
        }
        if (ViewState["custkey"] != null)
        {
            // Single quotes are doubled so the key stays inside the SQL literal, e.g. O'Neil
            // becomes O''Neil.
            strWhere += " and CCM_CUST_KEY='" + Request["custkey"].ToString().Replace("'", "''") + "'";
        }
        
        return strWhere.ToString();
    }

    /// <summary>
    /// GridView RowDataBound
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvLink_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Header, footer and pager rows are skipped; only data rows carry these controls.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox checkBox = e.Row.FindControl("chbSelect") as CheckBox;
            LinkButton ibtnEdit = e.Row.FindControl("ibtnEdit") as LinkButton;
            LinkButton HLCUS_NM_LINE = e.Row.FindControl("lbtnCustName") as LinkButton;
            LinkButton lbtnName = e.Row.FindControl("lbtnName") as LinkButton;
            HiddenField hdnKey = e.Row.FindControl("hdnKey") as HiddenField;
            HiddenField hdnCustKey = e.Row.FindControl("hdnCustKey") as HiddenField;
            HiddenField hdnIsMaster = e.Row.FindControl("hdnIsMaster") as HiddenField;
            if (checkBox!=null)
            {
                // Master rows (flag "1" or "true") cannot be ticked; other rows keep their
                // checkbox enabled.
                if (hdnIsMaster.Value == "1" || hdnIsMaster.Value == "true")
                {
                    checkBox.Enabled = false;
                }
            }
            // The customer-name link opens that customer's record read-only in a 928×712 modal
            // dialog.
            PageBase.ShowModalDialog2(HLCUS_NM_LINE, "CustomerResource_CustomerInfo", "CustomerResource/EditCustInfo.aspx?op=view&custkey=" + hdnCustKey.Value, 928, 712, true);
        }
    }

    /// <summary>
    /// NewPageIndex
    /// </summary>
    /// <param name="src"></param>
    /// <param name="e"></param>
    protected void pager_PageChanged(Object src, ValraLix.PageChangedEventArgs e)
    {
        // Without an active search flag the query's inputs are rebuilt; with it the stored
        // strWhere is dropped before rebinding.
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        else
        {
            ViewState["strWhere"] = null;
        }
        pager.CurrentPageIndex = e.NewPageIndex;
        BindGridView(pager.CurrentPageIndex);
    }

    /// <summary>
    /// Button Event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btSearch_Click(object sender, EventArgs e)
    {
        // An explicit search ends the narrowing to the customer passed in the URL.
        ViewState["custkey"] = null;

        Conditions = string.Empty;
        SortConditions = string.Empty;
        bool resetOrInit = true;
        // A plain Button sender that is not a KYButton with ID btnAdvancedSearch still counts as a
        // reset.
        if (sender is Button)
        {
            KYButton button = sender as KYButton;
            if (button != null && button.ID == "btnAdvancedSearch")
            {
                resetOrInit = false;
            }
        }
        if (resetOrInit)
        {
            // A normal search discards the advanced-search result, so BrindWhere falls back to the
            // general search inputs.
            Session.Remove("ListResult");
        }
        // Every new search starts unsorted on page 1.
        ResetSort();
        BindGridView(1);
    }

    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        // A page index of 0 means the pager has not been set, so page 1 is bound instead.
        if (pager.CurrentPageIndex == 0)
        {
            BindGridView(1);
        }
        else
        {
            BindGridView(pager.CurrentPageIndex);
        }
    }

    /// <summary>
    /// Sorting
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvLink_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Only the previously sorted column loses its bold header and the newly sorted one gains
        // it, marking the active sort.
        foreach (DataControlField field in gvLink.Columns)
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

        // Clicking the same column flips "0" (ascending) and "1" (descending); a new column always
        // starts ascending.
        if (hfSortField.Value == e.SortExpression)
        {
            hfSortDirection.Value = hfSortDirection.Value == "0" ? "1" : "0";
        }
        else
        {
            hfSortField.Value = e.SortExpression;
            hfSortDirection.Value = "0";

        }

        string desc = "";
        if (hfSortDirection.Value == "1")
        {
            desc = " DESC ";
        }
        string sortColumn = GetSortColunm(hfSortField.Value);
        // An unrecognised expression gives an empty column and so no ORDER BY, rather than passing
        // unchecked text into the SQL.
        string sortStr = string.IsNullOrEmpty(sortColumn) ? string.Empty : sortColumn + desc;
        SortConditions = sortStr;
        string joinStr = GetSortjoinstr(hfSortField.Value);
        // The join for the sort column is kept in ViewState so BrindWhere appends it on every
        // later bind, page changes included.
        ViewState["sortjoinstr"] = joinStr;
        // A new sort always goes back to page 1.
        BindGridView(1);
    }

    /// <summary>
    /// ResetSort
    /// </summary>
    private void ResetSort()
    {
        // Only the currently sorted column is un-bolded, so the loop stops at the first match.
        foreach (DataControlField field in gvLink.Columns)
        {
            if (field.SortExpression == hfSortField.Value)
            {
                field.HeaderStyle.Font.Bold = false;
                break;
            }
        }

        // The sort state is cleared in the hidden fields, ViewState and properties together, so no
        // old join or order survives into the next bind.
        hfSortField.Value = "";
        hfSortDirection.Value = "0";
        ViewState["sortStr"] = "";
        ViewState["sortjoinstr"] = "";
        SortByCustName = false;
        SortJoinConditions = "";
        SortConditions = "";
    }

    /// <summary>
    /// lbtnName_Click
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbtnName_Click(object sender, EventArgs e)
    {
        // Same preparation as pager_PageChanged, but always rebinding page 1.
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        else
        {
            ViewState["strWhere"] = null;
        }
        BindGridView(1);
    }
    #endregion
    #region contactman search
    private string GetSortjoinstr(string val)
    {
        // Reset first so that only the customer-name case leaves it true; BrindWhere then omits
        // the query's own join.
        SortByCustName = false;
        string joinClause = string.Empty;
        switch (val.Trim().ToUpper())
        {
            case "CUS_NM_LINE": //客户名称 
                // Inner join: contacts without a matching CUST row drop out of the list while this
                // sort is active.
                joinClause = " INNER JOIN CUST ON CUST_KEY = CCM_CUST_KEY ";
                SortByCustName = true;
                break;
            case "CCM_LEVEL_SORT": //排序，联系人层级 
                // Each code lookup gets its own alias, and GetSortColunm sorts on that alias, e.g.
                // CCM_LEVEL_SORT gives join alias a and column a.CDE_CODE_NUM.
                joinClause = " LEFT JOIN CODE_DESCR a ON a.CDE_INT_TYP_CD = 'CCM_LEVEL' AND a.CDE_CODE = CCM_LEVEL ";
                break;
            case "CCM_STUDENT_SORT":
                joinClause = " LEFT JOIN CODE_DESCR c ON c.CDE_INT_TYP_CD = 'PER_EDUC_LEVEL_CD' AND c.CDE_CODE = CCM_STUDENT_CD ";
                break;
            case "CCM_MARIT_SORT":
                joinClause = " LEFT JOIN CODE_DESCR b ON b.CDE_INT_TYP_CD = 'PER_MARIT_STAT_CD' AND b.CDE_CODE = CCM_MARIT_STAT_CD ";
                break;
            case "CCM_HEALTH_SORT":
                joinClause = " LEFT JOIN CODE_DESCR d ON d.CDE_INT_TYP_CD = 'CCM_HEALTH_CD' AND d.CDE_CODE = CCM_HEALTH_CD ";
                break;
            case "CCM_SEX_NAME":
                joinClause = " LEFT JOIN CODE_DESCR e ON e.CDE_INT_TYP_CD = 'PER_SEX_CD' AND e.CDE_CODE = CCM_SEX_CD ";
                break;
            case "CCM_CREATE_NAME":
                joinClause = " LEFT JOIN EMPLOYEE emp ON emp.EMP_EMP_NO = CUST_CONTACTMAN.CCM_CREATE_BY ";
                break;
            case "CCM_LST_MAINT_NAME":
                joinClause = " LEFT JOIN EMPLOYEE emp1 ON emp1.EMP_EMP_NO = CUST_CONTACTMAN.CCM_LST_MAINT_BY ";
                break;
            case "CCM_CHIEFLY_NAME":
                joinClause = " LEFT JOIN CODE_DESCR f ON f.CDE_INT_TYP_CD = 'YESORNO' AND f.CDE_CODE = CCM_CHIEFLY_FG ";
                break;
            case "CCM_STATUS_NAME":
                joinClause = " LEFT JOIN CODE_DESCR gg ON gg.CDE_INT_TYP_CD = 'ContactManStatus_CD' AND gg.CDE_CODE = CCM_Status ";
                break;
            case "CCM_DEPT_CD_NAME":
                joinClause = " LEFT JOIN CODE_DESCR cdDept ON cdDept.CDE_INT_TYP_CD='CCM_Dept_CD' AND CCM_Dept_CD=cdDept.CDE_CODE  ";
                break;
            // Expressions without a lookup need no join and get an empty string.
            default:
                break;
        }
        return joinClause;
    }
    private string GetSortColunm(string val)
    {
        string SortColunm = string.Empty;

        // The match ignores case and surrounding spaces, e.g. " ccm_name " maps to CCM_NAME.
        switch (val.Trim().ToUpper())
        {
            case "CUS_NM_LINE": //客户名称 
                SortColunm = "CUS_NM_LINE";
                break;
            case "CCM_NAME": //联系人姓名
                SortColunm = "CCM_NAME";
                break;
            case "CCM_LEVEL_SORT": //排序，联系人层级 
                SortColunm = "a.CDE_CODE_NUM";
                break;
            case "CCM_STUDENT_SORT":
                SortColunm = "c.CDE_CODE_NUM";
                break;
            case "CCM_MARIT_SORT":
                SortColunm = "b.CDE_CODE_NUM";
                break;
            case "CCM_HEALTH_SORT":
                SortColunm = "d.CDE_CODE_NUM";
                break;
            case "CCM_SEX_NAME":
                SortColunm = "e.CDE_CODE_DESCR";
                break;
            case "CCM_DOB":
                SortColunm = "CCM_DOB";
                break;
            case "CCM_CREATE_NAME":
                SortColunm = "emp.EMP_NAME"; //创建员工
                break;
            case "CCM_LST_MAINT_NAME":
                SortColunm = "emp1.EMP_NAME"; //修改员工
                break;
            case "CCM_CHIEFLY_NAME":
                SortColunm = "f.CDE_CODE_DESCR";
                break;
            case "CCM_STATUS_NAME":
                SortColunm = "gg.CDE_CODE_DESCR"; 
                break;
            case "CCM_DEPT_CD_NAME":
                SortColunm = "cdDept.CDE_CODE_DESCR"; 
                break;

            default:
                // Any other value is used as the column only if it exactly equals some grid
                // column's SortExpression, e.g. a configured SW_FIELD_SORT; otherwise no sort.
                SortColunm = IsGridSortExpression(val) ? val : string.Empty;
                break;
        }
        return SortColunm;
    }

    private bool IsGridSortExpression(string val)
    {
        // An empty or null expression never matches a column.
        if (string.IsNullOrEmpty(val))
        {
            return false;
        }
        foreach (DataControlField field in gvLink.Columns)
        {
            if (!string.IsNullOrEmpty(field.SortExpression) && string.Equals(field.SortExpression, val, StringComparison.Ordinal))
            {
                return true;
            }
        }
        return false;
    }
    #endregion
    /// <summary>
    /// gvLink_Init
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvLink_Init(object sender, EventArgs e)
    {
        OnInit(e);
        gvLink.AutoGenerateColumns = false;
        // Rows give the user's chosen columns in order, with display name, field, format,
        // alignment and sort key.
        DataTable dt = swbl.GetUserSetWindowList(10020.ToString(), UserInfo.USER_ID);

        DataControlField field = gvLink.Columns[2];
        DataControlField field1 = gvLink.Columns[3];

        // The customer-name and contact-name columns are taken out and re-inserted at the position
        // the layout gives them; if the layout omits one, it stays out.
        gvLink.Columns.Remove(field);
        gvLink.Columns.Remove(field1);
        int j = 0;
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            // j counts rows from 1, so the first configured column lands at index 2 after the two
            // fixed leading columns; e.g. rows CCM_NAME, CUS_NM_LINE, CCM_DOB land at 2, 3 and 4.
            j += 1;
            if (dt.Rows[i]["SW_FIELD_SHOW"].ToString().Trim().ToUpper() == "CUS_NM_LINE")
            {
                field.HeaderText = dt.Rows[i]["SW_NAME"].ToString();
                gvLink.Columns.Insert(j + 1, field);
            }
            else if (dt.Rows[i]["SW_FIELD_SHOW"].ToString().Trim().ToUpper() == "CCM_NAME")//姓名
            {
                field1.HeaderText = dt.Rows[i]["SW_NAME"].ToString();
                gvLink.Columns.Insert(j + 1, field1);
            }
            else
            {
                BoundField bfield = new BoundField();//增加默认列字段
                bfield.HeaderText = dt.Rows[i]["SW_NAME"].ToString();
                bfield.DataField = dt.Rows[i]["SW_FIELD_SHOW"].ToString();
                // A format turns off HTML encoding so the formatted value is written as-is.
                if (!string.IsNullOrEmpty(dt.Rows[i]["SW_FIELD_FORMAT"].ToString().Trim()))
                {
                    bfield.DataFormatString = dt.Rows[i]["SW_FIELD_FORMAT"].ToString();
                    bfield.HtmlEncode = false;
                }
                if (dt.Rows[i]["SW_FIELD_HALIGN"].ToString().Trim().ToUpper() == "RIGHT")
                {
                    bfield.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
                }
                //排序jian
                bfield.SortExpression = dt.Rows[i]["SW_FIELD_SORT"].ToString().Trim();
                bfield.HeaderStyle.Wrap = false;
                bfield.ItemStyle.Wrap = false;
                bfield.HeaderStyle.VerticalAlign = VerticalAlign.Middle;
                bfield.HeaderStyle.HorizontalAlign = HorizontalAlign.Left;
                bfield.ItemStyle.VerticalAlign = VerticalAlign.Middle;
                gvLink.Columns.Insert(j + 1, bfield);
            }

        }
        // Only the last column, whichever it is after insertion, gets this header border colour.
        gvLink.Columns[gvLink.Columns.Count - 1].HeaderStyle.BorderColor = System.Drawing.Color.FromName("#EAEAEA");
    }

    protected void lbtnCustName_Click(object sender, EventArgs e)
    {
        // Same preparation as lbtnName_Click, rebinding page 1.
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        else
        {
            ViewState["strWhere"] = null;
        }
        BindGridView(1);
    }

    private bool ValidateIsSearch()
    {
        // hfIsSearch is "1" only when its value is exactly that string; anything else, including
        // empty, counts as not searching.
        if (hfIsSearch.Value == "1")
        {
            return true;
        }
        return false;
    }

    #endregion


    /// <summary>
    /// Handles the RowCommand event of the gvLink control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.Web.UI.WebControls.GridViewCommandEventArgs"/> instance containing the event data.</param>
    private void gvLink_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // The command name must match exactly with case; other commands are ignored.
        if (string.Equals(e.CommandName, "select"))
        {
            // CommandArgument carries the contact key; a non-string argument is ignored.
            string ccmKey = e.CommandArgument as string;
            if (ccmKey != null)
            {
                CustContactMan cm = contactbll.GetCustContactManByKey(ccmKey);
                if (cm != null)
                {
                    // The chosen contact is handed to the opener through Session["SearchCCM"]
                    // before the dialog is closed on the client.
                    Session["SearchCCM"] = cm;
                    ExecuteClientFunction("CloseWindow()");
                }
                else
                {
                    // The contact no longer exists, so the user is told and the list is reloaded
                    // from page 1.
                    DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                    BindGridView(1);
                }
            }
        }
    }

}
