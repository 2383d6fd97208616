/*
 * Lists employees in a paged, sortable grid filtered by a saved custom query and returns the
 * chosen ones to the opener. In single mode each row's name link runs client script. In multi mode
 * the OK button stores a Hashtable of employee models in Session["SearchEmp"]. Filter and sort
 * strings are kept in view state, and BindGrid is the one path that fetches data. Callers clear
 * Conditions before calling it when the filter must be rebuilt, and keep it for paging and
 * sorting.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL.CustomSearch;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL;
using ValraLix;
using Lorrolio.CRMS.Common.Controls;
using System.Collections.Generic;
using System.Text;

public partial class SystemSetting_SelectEmployee_sub : PageBase
{
    #region 公共属性
    /// <summary>
    /// Cached WHERE fragment. When it is empty, BindGrid rebuilds it through GetConditions, and
    /// btnSearch_Click empties it to force that rebuild.
    /// </summary>
    public string Conditions
    {
        get
        {
            if (ViewState["Conditions"] != null)
                return ViewState["Conditions"].ToString();
            return string.Empty;
        }
        set { ViewState["Conditions"] = value; }
    }

    /// <summary>
    /// Order-by text such as "EMP_NAME DESC", passed straight to GetEmployeeList; it is empty when
    /// no column has been sorted.
    /// </summary>
    public string SortConditions
    {
        get
        {
            if (ViewState["SortConditions"] != null)
                return ViewState["SortConditions"].ToString();
            return string.Empty;
        }
        set { ViewState["SortConditions"] = value; }
    }

    /// <summary>
    /// The sort expression last applied in ascending order. A second click on the same column finds
    /// it here and switches to descending.
    /// </summary>
    private string PrevSortExpression
    {
        get { return ViewState["PrevSortExpression"] == null ? null : (string)ViewState["PrevSortExpression"]; }
        set { ViewState["PrevSortExpression"] = value; }
    }

    private string CurrentSortExpression
    {
        get { return ViewState["CurrentSortExpression"] == null ? null : (string)ViewState["CurrentSortExpression"]; }
        set { ViewState["CurrentSortExpression"] = value; }
    }

    /// <summary>
    /// Ascending when nothing has been stored, including after ResetSort sets the entry to null.
    /// </summary>
    private SortDirection CurrentSortDirection
    {
        get { return (ViewState["CurrentSortDirection"] == null ? SortDirection.Ascending : (SortDirection)ViewState["CurrentSortDirection"]); }
        set { ViewState["CurrentSortDirection"] = value; }
    }
    #endregion 公共属性

    #region 页面事件
    private EmployeeBL employeeBll = new EmployeeBL();

    //模块编号
    public int ModuleID = (int)ConstantEnum.UserControl.EmployeeSetting;

    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Expires = -1;
        InitializePageRelatedCustomSearch(ModuleID, drpAllSearch);
        // Runs on every request, so the search controls generated from the selected query exist
        // again on postbacks before their values are read.
        this.BindSearchControl();
        if (!this.Page.IsPostBack)
        {
            hfModuleID.Value = ModuleID.ToString();

            if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
            {
                Session["ListResult"] = null;
            }

            SearchSelectedValue = null;
            Session.Remove("SearchEmp");

            // SearchType must be in the query string. In "single" the checkbox column and the OK
            // and Close buttons are hidden, and "multi" does the reverse.
            if (Request.QueryString["SearchType"].ToLower() == "single")
            {
                this.gvEmployee.Columns[0].Visible = false;
                this.gvEmployee.Columns[2].Visible = false;
                this.gvEmployee.Columns[3].Visible = true;
                btnOK.Visible = false;
                btnClose.Visible = false;
            }

            if (Request.QueryString["SearchType"].ToLower() == "multi")
            {
                this.gvEmployee.Columns[0].Visible = true;
                this.gvEmployee.Columns[2].Visible = true;
                this.gvEmployee.Columns[3].Visible = false;
                btnOK.Visible = true;
                btnClose.Visible = true;
            }
            this.InitMutilLanguage();
            BindGrid(1);
            // The client check runs before the postback, and a false return from CheckSelected
            // cancels it.
            this.btnOK.Attributes["onclick"] = "return CheckSelected('" + this.gvEmployee.ClientID + "','" + this.GetMutillanguageForScript("COMMON_Message_Select_Warn") + "')";
        }
        // These handlers are attached in code on every request, before postback events are raised,
        // or the dropdown and advanced-search events would not fire.
        this.drpAllSearch.SelectedIndexChanged += new EventHandler(drpAllSearch_SelectedIndexChanged);
        this.btnAdvancedSearch.Click += new EventHandler(btnAdvancedSearch_Click);
        btnAdvancedSearch.Visible = RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.SalesEmployeeQuery);
    }

    #endregion 页面事件

    /// <summary>
    /// 单击自定义菜单按钮后方法再出发
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnAdvancedSearch_Click(object sender, EventArgs e)
    {
        // Rebinds the query list and reselects the stored value if there is one. It then
        // regenerates the search controls and searches with this button as sender, so the session
        // search result is kept.
        this.BindDrpSearch();
        if (SearchSelectedValue != null)
        {
            this.drpAllSearch.SelectedIndex = this.drpAllSearch.Items.IndexOf(drpAllSearch.Items.FindByValue(SearchSelectedValue));
        }
        else
        {
            drpAllSearch.ClearSelection();
        }
        this.BindSearchControl();
        this.btnSearch_Click(sender, e);
        // When no saved query ends up selected, the generated search fields are removed.
        if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            this.GeneralSearchControl1.Controls.Clear();
        }
    }

    /// <summary>
    /// 获取绑定查询下拉菜单
    /// </summary>
    private void BindDrpSearch()
    {
        BindDrpSearch(ModuleID, this.drpAllSearch);
    }

    /// <summary>
    /// 绑定自定义菜单 tab建
    /// </summary>
    private void BindSearchControl()
    {
        int _queryID = Method.FixToInt(drpAllSearch.SelectedValue);
        // A selected value that maps to 0 means no saved query, so no search table is generated.
        if (_queryID.Equals(0))
        {
            return;
        }
        UserQuery _userQuery = new UserQueryBL().GetUserQuery(_queryID, ModuleID, false);
        if (_userQuery != null)
        {
            // The query is generated for the logged-in employee's number.
            _userQuery.EMP_NO = base.UserInfo.EMP_EMP_NO;
            GeneralSearchControl1.GenerateTable(_userQuery);
        }
    }

    /// <summary>
    ///当自定义Drp选定值改变后触发
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.BindSearchControl();
        // Clearing the selection empties the grid and hides the pager without querying.
        if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            btnSearch_Click(sender, e);
        }
        else
        {
            gvEmployee.DataSource = null;
            gvEmployee.DataBind();
            pageUser.Visible = false;
        }
    }

    #region 多语言处理
    private void InitMutilLanguage()
    {
        this.gvEmployee.Columns[2].HeaderText = GetMutillanguage("SystemSetting_EmpName");
        this.gvEmployee.Columns[3].HeaderText = GetMutillanguage("SystemSetting_EmpName");
        this.gvEmployee.Columns[4].HeaderText = GetMutillanguage("SystemSetting_UserID");
        this.gvEmployee.Columns[5].HeaderText = GetMutillanguage("SystemSetting_Dept");
        this.gvEmployee.Columns[6].HeaderText = GetMutillanguage("SystemSetting_Post");
        this.gvEmployee.Columns[7].HeaderText = GetMutillanguage("SystemSetting_Mobile");
        this.gvEmployee.Columns[8].HeaderText = GetMutillanguage("SystemSetting_Ext");
        this.gvEmployee.Columns[9].HeaderText = GetMutillanguage("SystemSetting_UserGroup");
        this.gvEmployee.Columns[10].HeaderText = GetMutillanguage("SystemSetting_Status");
        this.gvEmployee.Columns[11].HeaderText = GetMutillanguage("SystemSetting_AuthSetting");
        hfMobileEmptyMsg.Value = GetMutillanguage("CustomerResource_MobileEmptyMsg");
    }
    #endregion

    #region 绑定数据

    /// <summary>
    /// 绑定列表
    /// </summary>
    /// <param name="pageIndex"></param>
    private void BindGrid(int pageIndex)
    {
        // _totalCount is filled through the ref argument. The OK button is enabled only when it is
        // non-zero.
        int _totalCount = 0;
        if (string.IsNullOrEmpty(Conditions))
        {
            Conditions = GetConditions();
        }
        DataTable _dt = employeeBll.GetEmployeeList(DefaultPageSize, pageIndex, ref _totalCount, Conditions, SortConditions);

        // The job and status description columns are translated in place before binding.
        GetMutillanguageDataTable(_dt, new string[] { "JOB_DESCR", "STATE_DESCR" });

        if (_totalCount == 0)
        {
            this.btnOK.Enabled = false;
        }
        else
        {
            this.btnOK.Enabled = true;
        }

        DataView _dataView = _dt.DefaultView;
        gvEmployee.DataSource = _dataView;
        gvEmployee.DataBind();

        this.pageUser.PageSize = DefaultPageSize;
        this.pageUser.CurrentPageIndex = pageIndex;
        this.pageUser.RecordCount = _totalCount;
        // The localized format gets the record count, then the pager's page count.
        this.pageUser.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pageUser.RecordCount, pageUser.PageCount);
    }
    #endregion 绑定数据

    #region get查询条件
    /// <summary>
    /// 得到查询语句
    /// </summary>
    /// <returns></returns>
    private string GetConditions()
    {
        // Each fragment starts with " AND " so it can be appended to the query's existing WHERE
        // clause.
        StringBuilder _strWhere = new StringBuilder();
        if (!string.IsNullOrEmpty(Request.QueryString["RetureVisit"]))
        {
            // Keeps employees whose user has '1' at the fourth character of UC_CNTL for the given
            // program, excluding EMP000000, deleted employees and status 0. Single quotes in the
            // program value are doubled for the SQL literal.
            _strWhere.Append(" AND E.EMP_EMP_NO IN(SELECT USER_EMP_KEY FROM  USERS b INNER JOIN USER_CONTROL c" +
                        " on c.uc_user_id=b.USER_ID where substring(UC_CNTL,4,1)='1' and UC_PROG='" + Request["RetureVisit"].ToString().Replace("'", "''") + "'" +
                        " AND  USER_EMP_KEY<>N'EMP000000') AND  E.EMP_DEL_FG = 0 AND  E.EMP_STATUS_CD<>0");
        }
        UserQuery _userQuery = new UserQuery();
        // A search result held in the session takes precedence over the fields generated from the
        // dropdown.
        if (this.Session["ListResult"] != null)
        {
            _userQuery.ListUserQueryDetail = this.Session["ListResult"] as List<UserQueryDetail>;
        }
        else
        {
            if (string.IsNullOrEmpty(this.drpAllSearch.SelectedValue))
            {
                // With no stored result and no query selected, the always-false " And 1=2 " is
                // returned so the grid binds empty. The program filter above is not included in
                // that case.
                return " And 1=2 ";
            }
            _userQuery.ListUserQueryDetail = GeneralSearchControl1.ListResult;
        }

        // The WHERE text is read back from _userQuery.UQ_WhereString after this call.
        employeeBll.GetCondition(_userQuery, ModuleID);
        if (_userQuery != null && !string.IsNullOrEmpty(_userQuery.UQ_WhereString))
            _strWhere.Append(_userQuery.UQ_WhereString);

        // Stored here as well as returned, so later paging and sorting reuse it without
        // rebuilding.
        Conditions = _strWhere.ToString();
        return _strWhere.ToString();
    }
    #endregion

    #region pageIndex变化处理
    /// <summary>
    /// pageUser翻页处理
    /// </summary>
    /// <param name="src"></param>
    /// <param name="e"></param>
    protected void pageUser_PageChanged(object src, PageChangedEventArgs e)
    {
        // Rebinds only the requested page, using the cached Conditions and SortConditions.
        this.pageUser.CurrentPageIndex = e.NewPageIndex;
        BindGrid(pageUser.CurrentPageIndex);
    }
    #endregion

    #region btn处理
    /// <summary>
    /// 点击OK按钮处理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnOK_Click(object sender, EventArgs e)
    {
        // Keyed by employee number, so a number seen twice is added once. GetModel is still called
        // for every checked row.
        Hashtable _htEmp = new Hashtable();
        foreach (GridViewRow Grow in gvEmployee.Rows)
        {
            CheckBox _ckbSelect = (CheckBox)Grow.FindControl("ckbSelect");
            HiddenField _hfEmpNo = (HiddenField)Grow.FindControl("hfEmpNo");

            if (_ckbSelect.Checked)
            {
                string _empNo = _hfEmpNo.Value;
                EMPLOYEE _emp = new EMPLOYEE();
                _emp = employeeBll.GetModel(_empNo);
                if (!_htEmp.ContainsKey(_empNo))
                {
                    _htEmp.Add(_empNo, _emp);
                }
            }
        }
        // The opener reads the selection from this session entry after CloseWindow runs on the
        // client.
        Session["SearchEmp"] = _htEmp;

        ExecuteClientFunction("CloseWindow()");
    }
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Sorting and the cached filter are cleared so BindGrid rebuilds the filter from the
        // current inputs and starts at page 1.
        ResetSort();
        Conditions = string.Empty;
        SortConditions = string.Empty;
        bool _needRemoveSession = true;
        // Only the KYButton with ID btnAdvancedSearch keeps Session["ListResult"]. The search
        // button and the dropdown's change event both clear it.
        if (sender is System.Web.UI.WebControls.Button)
        {
            KYButton btnSelect = sender as KYButton;
            if (btnSelect != null)
            {
                if (btnSelect.ID == "btnAdvancedSearch")
                {
                    _needRemoveSession = false;
                }
            }
        }

        /*如果是搜索按钮点击的搜索，那么将数据清空
         * 高级搜索点击的则不清空
         */
        if (_needRemoveSession)
        {
            Session.Remove("ListResult");
        }

        BindGrid(1);
    }
    #endregion btn处理

    #region gv处理
    protected void gvEmployee_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox _ckbSelect = e.Row.FindControl("ckbSelect") as CheckBox;
            LinkButton _lbtnEmployeeName = e.Row.FindControl("lbtnEmployeeName") as LinkButton;
            HiddenField _hidName = e.Row.FindControl("HiddenField1") as HiddenField;
            HiddenField _hidDeptName = e.Row.FindControl("HiddenField2") as HiddenField;
            HiddenField _hfUrState = e.Row.FindControl("hfUrState") as HiddenField;

            // A row whose hfUrState is "1" gets its name link and checkbox disabled, so it cannot
            // be picked.
            if (_lbtnEmployeeName != null && _hfUrState.Value.ToString() == "1")
            {
                _lbtnEmployeeName.Enabled = false;
                _ckbSelect.Enabled = false;
            }

            // Only enabled links get a click script, so disabled rows return nothing.
            if (_lbtnEmployeeName.Enabled)
            {
                if (Request.QueryString["ForMobile"] != null)
                {
                    // Backslashes are escaped before quotes so each value stays inside a
                    // single-quoted script string. O'Neil becomes O\'Neil, and doing the quotes
                    // first would have the backslash step double the escape.
                    _lbtnEmployeeName.Attributes.Add("onclick", "returnMobileVal('" + _lbtnEmployeeName.CommandArgument.ToString() + "','" + _hidName.Value.Replace("\\", "\\\\").Replace("'", "\\'")
                        + "','" + _hidDeptName.Value.Replace("\\", "\\\\").Replace("'", "\\'") + "','" + hfMobileEmptyMsg.Value.Replace("\\", "\\\\").Replace("'", "\\'") + "')");
                }
                else
                {
                    // The CommandArgument is embedded without escaping.
                    _lbtnEmployeeName.Attributes.Add("onclick", "returnVal('" + _lbtnEmployeeName.CommandArgument.ToString() + "','" + _hidName.Value.Replace("\\", "\\\\").Replace("'", "\\'")
                    + "','" + _hidDeptName.Value.Replace("\\", "\\\\").Replace("'", "\\'") + "')");
                }
            }
        }
    }
    protected void gvEmployee_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Clicking the same column twice gives descending order and clears the remembered
        // expression. A third click is therefore ascending again, for example A then A DESC then
        // A.
        if (PrevSortExpression == e.SortExpression)
        {
            e.SortDirection = SortDirection.Descending;
            PrevSortExpression = null;
        }
        else
        {
            PrevSortExpression = e.SortExpression;
        }
        // The final direction is kept so ResetSort and later headers agree with the order sent to
        // the database.
        CurrentSortDirection = e.SortDirection;
        CurrentSortExpression = e.SortExpression;
        string _sortDirection = (CurrentSortDirection == SortDirection.Ascending) ? "ASC" : "DESC";
        string _orderBy = string.Empty;
        if (!string.IsNullOrEmpty(CurrentSortExpression))
        {
            _orderBy = CurrentSortExpression + " " + _sortDirection;
        }
        SortConditions = _orderBy;

        // Headers are restyled before binding, and sorting always returns to page 1.
        ChangeHeaders();
        BindGrid(1);
    }

    /// <summary>
    /// Sets bold on the header style of the column whose SortExpression matches the current one and
    /// clears it on every other field column.
    /// </summary>
    private void ChangeHeaders()
    {
        GridViewRow hr = gvEmployee.HeaderRow;
        for (int i = 0; i < hr.Cells.Count; i++)
        {
            if (hr.Cells[i] is DataControlFieldCell)
            {
                DataControlField field = ((DataControlFieldCell)hr.Cells[i]).ContainingField;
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

    private void ResetSort()
    {
        // Stops at the first column matching the current expression. When none is set, that is the
        // first column with a null SortExpression.
        foreach (DataControlField field in gvEmployee.Columns)
        {
            if (field.SortExpression == CurrentSortExpression)
            {
                field.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        // Clearing both entries makes the next sort start from ascending.
        CurrentSortExpression = null;
        ViewState["CurrentSortDirection"] = null;
    }
    #endregion gv处理
}
