/*
 * Shows the sales activities linked to one related record, named by the RelateModuleID and
 * RelateKey query-string values, in a paged, sortable grid with a saved-query search dropdown.
 * Page_Load rebuilds the custom search control on every request. On first load only, it reads
 * permissions into view state, sets up controls and column headers, binds page 1 and wires the new
 * and delete buttons. The search, sort, paging, new, edit, delete and link handlers each rebind
 * through BindGridView. BindGridView builds a SQL filter fragment and a sort string from view
 * state and asks ActivityBL.GetList for one page.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using System.Text;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.BLL.CustomSearch;

public partial class SalesBehavior_RelateActivityList : PageBase
{
    /// <summary>
    /// Resource key passed as the title argument to every ShowModalDialog2 call on this page.
    /// </summary>
    private const string PAGE_TITLE = "SMENUFUNC_MENUTEXT_10003_10";

    /// <summary>
    /// Fixed module number, cast to UserControl for permission checks and to LogClass for business
    /// logging, and also used to load saved queries.
    /// </summary>
    public int ModuleID
    {
        get { return 30100; }
    }
    
    public int RelateModuleID
    {
        // BindGridView skips the relation filter when this is 0, filters on the customer key when
        // it is 1, and filters on ACT_RELATE_MODULE for any other value.
        get { return Method.QueryStringToInt("RelateModuleID"); }
    }

    public string RelateKey
    {
        get { return Method.QueryString("RelateKey"); }
    }

    /// <summary>
    /// Kept in view state and false until set; btnSearch_Click sets it to false whenever no saved
    /// query is selected.
    /// </summary>
    public bool fromFg
    {
        get
        {
            if (ViewState["FromFg"] == null)
            {
                return false;
            }
            return Convert.ToBoolean(ViewState["FromFg"]);
        }
        set { ViewState["FromFg"] = value; }
    }

    /// <summary>
    /// Filled once by AuthenticateUser on first load and carried in view state so postbacks keep
    /// the result; reads false if never set.
    /// </summary>
    public bool CreateAuth
    {
        get
        {
            if (ViewState["CreateAuth"] == null)
            {
                return false;
            }
            return (bool)ViewState["CreateAuth"];
        }
        set { ViewState["CreateAuth"] = value; }
    }

    public bool UpdateAuth
    {
        get
        {
            if (ViewState["UpdateAuth"] == null)
            {
                return false;
            }
            return (bool)ViewState["UpdateAuth"];
        }
        set { ViewState["UpdateAuth"] = value; }
    }

    public bool DelAuth
    {
        get
        {
            if (ViewState["DelAuth"] == null)
            {
                return false;
            }
            return (bool)ViewState["DelAuth"];
        }
        set { ViewState["DelAuth"] = value; }
    }

    public bool ViewAllCust
    {
        get
        {
            if (ViewState["ViewAllCust"] == null)
            {
                return false;
            }
            return (bool)ViewState["ViewAllCust"];
        }
        set { ViewState["ViewAllCust"] = value; }
    }

    /// <summary>
    /// Remembers the last sort column clicked so that a second click on the same column sorts
    /// descending; gvActivity_Sorting clears it after that toggle.
    /// </summary>
    private string PrevSortExpression
    {
        get
        {
            if (ViewState["PrevSortExpression"] == null)
            {
                return null;
            }
            else
            {
                return (string)ViewState["PrevSortExpression"];
            }
        }
        set { ViewState["PrevSortExpression"] = value; }
    }

    private string CurrentSortExpression
    {
        get
        {
            if (ViewState["CurrentSortExpression"] == null)
            {
                return null;
            }
            else
            {
                return (string)ViewState["CurrentSortExpression"];
            }
        }
        set { ViewState["CurrentSortExpression"] = value; }
    }

    /// <summary>
    /// Defaults to Ascending when absent, which is also the state ResetSort leaves behind by
    /// removing the key.
    /// </summary>
    private SortDirection CurrentSortDirection
    {
        get
        {
            if (ViewState["CurrentSortDirection"] == null)
            {
                return SortDirection.Ascending;
            }
            else
            {
                return (SortDirection)ViewState["CurrentSortDirection"];
            }
        }
        set { ViewState["CurrentSortDirection"] = value; }
    }

    /// <summary>
    /// Shared by BindGridView for listing and by btnDelete_Click for deleting.
    /// </summary>
    ActivityBL activityBll =new ActivityBL();

    /// <summary>
    /// 静态属性，业务日志模块常量值。
    /// </summary>
    protected ConstantEnum.LogClass LogClassID
    {
        // Passed to WriteBusinessLog when rows are deleted.
        get { return (ConstantEnum.LogClass)ModuleID; }
    }

    /// <summary>
    /// 查询条件Where
    /// </summary>
    public string Conditions
    {
        get
        {
            // Reading this before any value is set throws, because ToString is called on the null
            // that ViewState returns for a missing key.
            return ViewState["Conditions"].ToString();
        }
        set
        {
            ViewState["Conditions"] = value;
        }
    }

    /// <summary>
    /// 联合查询排序条件
    /// </summary>
    public string SortJoinConditions
    {
        get
        {
            // The view-state key is spelled SortJionConditions in both accessors; BindGridView
            // assigns it on every bind, so reads after a bind find a value.
            return ViewState["SortJionConditions"].ToString();
        }
        set
        {
            ViewState["SortJionConditions"] = value;
        }
    }

    /// <summary>
    /// 当前流程步骤。
    /// </summary>
    protected int CurrentIndex
    {
        set { ViewState["CurrentIndex"] = value; }
        // BindGridView stores the page it binds here; the getter falls back to page 1.
        get
        {
            if (ViewState["CurrentIndex"] != null)
            {
                return (int)ViewState["CurrentIndex"];
            }
            return 1;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // The saved-query search controls are rebuilt on every request, before the first-load
        // block, so they are present on postbacks as well.
        InitializePageRelatedCustomSearch(ModuleID, drpAllSearch);
        BindSearchControl();
        if (!IsPostBack)
        {
            // AuthenticateUser must run first because InitializeControl and SetButtonClick read
            // CreateAuth and DelAuth.
            AuthenticateUser();
            InitializeControl();
            InitMultiLanguage();
            BindGridView(1);
            SetButtonClick();
        }
        // Handlers are attached in code on every request, postbacks included, so the click and
        // selection-change events are raised.
        btnAdvancedSearch.Click += new EventHandler(btnAdvancedSearch_Click);
        drpAllSearch.SelectedIndexChanged += new EventHandler(drpAllSearch_SelectedIndexChanged);
    }

    /// <remarks>
    /// Description          : 检查权限
    /// </remarks>
    private void AuthenticateUser()
    {
        ConstantEnum.UserControl userControl = (ConstantEnum.UserControl)ModuleID;
        AuthorizationReview(userControl);
        CreateAuth = Authorization.Validate(UserInfo.USER_ID, userControl, ConstantEnum.Operate.CREATE);
        UpdateAuth = Authorization.Validate(UserInfo.USER_ID, userControl, ConstantEnum.Operate.UPDATE);
        DelAuth = Authorization.Validate(UserInfo.USER_ID, userControl, ConstantEnum.Operate.DELETE);
        // This flag is checked against the customer information module rather than this page's
        // module.
        ViewAllCust = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CUS_INFO_10070, ConstantEnum.Operate.VIEWALL);
    }

    /// <remarks>
    /// Description          : 初始化界面
    /// </remarks>
    private void InitializeControl()
    {
        hfModuleID.Value = ModuleID.ToString();
        // A saved query already selected on first load drops any list result kept in session.
        if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            Session["ListResult"] = null;
        }
        //自定义查询
        SearchSelectedValue = null;
        //权限
        btnNewUp.Visible = btnNew.Visible = CreateAuth;
        btnDeleteUp.Visible = btnDelete.Visible = DelAuth;
        hfLoad.Value = "1";
    }

    /// <summary>
    /// 触发查询按钮方法
    /// </summary>
    private void btnAdvancedSearch_Click(object sender, EventArgs e)
    {
        // Reloads the dropdown, then restores the stored selection. If that value is no longer
        // listed, FindByValue returns null, IndexOf gives -1 and the selection is cleared.
        BindDrpSearch();
        if (SearchSelectedValue != null)
        {
            drpAllSearch.SelectedIndex = drpAllSearch.Items.IndexOf(drpAllSearch.Items.FindByValue(SearchSelectedValue));
        }
        else
        {
            drpAllSearch.ClearSelection();
        }
        BindSearchControl();
        // The advanced-search button is passed on as sender, which makes btnSearch_Click keep
        // Session["ListResult"].
        btnSearch_Click(sender, e);
        // With no saved query selected, the generated search fields are removed after the search.
        if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            GeneralSearchControl1.Controls.Clear();
        }
    }

    /// <summary>
    /// 绑定搜索文本框
    /// </summary>
    private void BindDrpSearch()
    {
        BindDrpSearch(ModuleID, drpAllSearch);
    }

    /// <summary>
    /// Description     :绑定搜索控件
    /// </summary>
    private void BindSearchControl()
    {
        int queryID = Method.FixToInt(drpAllSearch.SelectedValue);
        // A queryID of 0 means there is no saved query to render.
        if (queryID.Equals(0))
        {
            return;
        }
        UserQuery userQuery = new UserQueryBL().GetUserQuery(queryID, ModuleID, false);
        if (userQuery != null)
        {
            // The query's employee number is replaced with the current user's before the search
            // table is generated.
            userQuery.EMP_NO = UserInfo.EMP_EMP_NO;
            GeneralSearchControl1.GenerateTable(userQuery);
        }
    }

    /// <summary>
    /// 查询框下拉列表选择事件
    /// </summary>
    private void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindSearchControl();
        btnSearch_Click(sender, e);
    }

    /// <summary>
    /// 多语言
    /// </summary>
    private void InitMultiLanguage()
    {
        // Indexes 2 to 12 must match the column order in the grid markup; columns 0 and 1 keep
        // their markup headers.
        gvActivity.Columns[2].HeaderText = GetMutillanguage("SalesBehavior_ActType");
        gvActivity.Columns[3].HeaderText = GetMutillanguage("SalesBehavior_ActKey");
        gvActivity.Columns[4].HeaderText = GetMutillanguage("SalesBehavior_ActSubject");
        gvActivity.Columns[5].HeaderText = GetMutillanguage("SalesBehavior_lblCustName");
        gvActivity.Columns[6].HeaderText = GetMutillanguage("Activity_RelateModule_CD_DESC");
        gvActivity.Columns[7].HeaderText = GetMutillanguage("CustomerService_ComplaintState");
        gvActivity.Columns[8].HeaderText = GetMutillanguage("SalesBehavior_ActPlanStartDt");
        gvActivity.Columns[9].HeaderText = GetMutillanguage("SalesBehavior_ActPlanEndDt");
        gvActivity.Columns[10].HeaderText = GetMutillanguage("SalesBehavior_ActRealStartDt");
        gvActivity.Columns[11].HeaderText = GetMutillanguage("SalesBehavior_ActRealEndDt");
        gvActivity.Columns[12].HeaderText = GetMutillanguage("COMMON_EditInfo_CreateDT");
    }

    /// <summary>
    /// 设置按钮
    /// </summary>
    private void SetButtonClick()
    {
        // The texts are placed inside single-quoted script strings, hence the script-safe lookup.
        // A false return from ShowConfirm cancels the delete postback.
        btnDelete.Attributes["onclick"] = "return ShowConfirm('gvActivity','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
        btnDeleteUp.Attributes["onclick"] = "return ShowConfirm('gvActivity','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
        if (CreateAuth)
        {
            btnNewUp.Visible = btnNew.Visible = true;
            // The new-activity dialog gets op=1 plus the relation values, so the activity opens
            // for the same related record.
            ShowModalDialog2(btnNew, PAGE_TITLE, "SalesBehavior/ActivityInfo.aspx?op=1&RelateModuleID=" + RelateModuleID+"&RelateKey="+RelateKey, 750, 715, true);
            ShowModalDialog2(btnNewUp, PAGE_TITLE, "SalesBehavior/ActivityInfo.aspx?op=1&RelateModuleID=" + RelateModuleID + "&RelateKey=" + RelateKey, 750, 715, true);
        }
    }

    /// <summary>
    /// 绑定GridView
    /// </summary>
    private void BindGridView(int currentIndex)
    {
        CurrentIndex = currentIndex;
        DataTable dtActivity = new DataTable();       
        int recordCount = 0;
        StringBuilder strWhere = new StringBuilder("");        
        // Compares the numeric values of the two enums; any direction whose value differs from
        // SortMethod.ASC gives DESC.
        string strOrderSql = (int)CurrentSortDirection == (int)ConstantEnum.SortMethod.ASC ? "ASC" : "DESC";

        //添加联合查询排序条件
        string strDataPermissionSort = string.Empty;
        // With no sort column the sort string stays empty; with expression X and a descending
        // direction it becomes "X DESC".
        if (!String.IsNullOrEmpty(CurrentSortExpression))
        {
            strDataPermissionSort = CurrentSortExpression + " " + strOrderSql;
        }
        SortJoinConditions = strDataPermissionSort;

        //相关联客户
        int RelateModuleIntvalue = RelateModuleID;
        if (!RelateModuleIntvalue.Equals(0))
        {
            // A null key becomes empty, and single quotes are doubled to stay inside the N'...'
            // literal, so O'Neil becomes O''Neil. RelateModuleID is an int and is formatted as is.
            string relateKey = (RelateKey ?? string.Empty).Replace("'", "''");
            if (RelateModuleID.Equals(1))
            {
                // Each fragment begins with "and", and the fragment is empty when RelateModuleID
                // is 0.
                strWhere.AppendFormat("and ACT_CUS_KEY is not null and ACT_CUS_KEY=N'{0}' ",relateKey);
            }
            else
            {
                strWhere.AppendFormat(" and ACT_RELATE_MODULE is not null and ACT_RELATE_MODULE={0} and ACT_RELATE_KEY=N'{1}' ", RelateModuleID, relateKey);
            }
        }

        //联合查询方法
        dtActivity = activityBll.GetList(currentIndex, strDataPermissionSort,
            UserInfo.EMP_EMP_NO, strWhere.ToString(), out recordCount, true);


        gvActivity.DataSource = dtActivity;
        gvActivity.DataBind();

        pageItem.CurrentPageIndex = currentIndex;
        pageItem.PageSize = DefaultPageSize;
        pageItem.RecordCount = recordCount;
        // Assigned after RecordCount and PageSize so the localized text shows the record count and
        // page count just set.
        pageItem.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pageItem.RecordCount, pageItem.PageCount);

        // UIHelper decides from the chkSelect boxes in the freshly bound rows; the top delete
        // button copies the result.
        btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvActivity, "chkSelect");
        btnDeleteUp.Enabled = btnDelete.Enabled;
    }

    /// <remarks>
    /// Description         : 重置获取链接的选中状态。
    /// </remarks>
    private void ResetSort()
    {
        // The old sorted header is unbolded before the expression is cleared, since the match
        // depends on it. Afterwards the next bind is unsorted and ascending.
        foreach (DataControlField item in gvActivity.Columns)
        {
            if (item.SortExpression == CurrentSortExpression)
            {
                item.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        CurrentSortExpression = null;
        ViewState["CurrentSortDirection"] = null;
    }

    /// <remarks>
    /// Description         : 移除不该加粗的粗体。
    /// </remarks>
    private void ChangeHeaders()
    {
        // Bolds only the header whose SortExpression equals the current one and unbolds every
        // other field header.
        GridViewRow row = gvActivity.HeaderRow;
        for (int i = 0; i < row.Cells.Count; i++)
        {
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
    /// 点击搜索按钮触发事件,BIND界面
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        ResetSort();
        // Any value other than "0" is normalized to "1".
        if (hiddisplay.Value == "0")
        {
            hiddisplay.Value = "0";
        }
        else
        {
            hiddisplay.Value = "1";
        }
        bool clearSession = true;
        // The session result is kept only when the sender is the KYButton with ID
        // btnAdvancedSearch. A dropdown change, or a Button that is not a KYButton, clears it.
        if (sender is Button)
        {
            KYButton searchButton = sender as KYButton;
            if (searchButton != null && searchButton.ID == "btnAdvancedSearch")
            {
                clearSession = false;
            }
        }
        if (clearSession)
        {
            Session.Remove("ListResult"); 
        }
        if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            fromFg = false;
        }
        // Dropping the stored filter and flagging a search, then binding page 1, makes every
        // search start from the first page.
        ViewState.Remove("strWhere");
        hfIsSearch.Value = "1";
        BindGridView(1);
    }

    /// <summary>
    /// 记录表格绑定触发事件，BIND界面
    /// </summary>
    protected void gvActivity_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            CheckBox chkSelect = e.Row.FindControl("chkSelect") as CheckBox;
            LinkButton lnkActKey = e.Row.FindControl("lnkActKey") as LinkButton;
            HiddenField hfEmpRel = e.Row.FindControl("hfEmpRel") as HiddenField;

            bool updateAuth = UpdateAuth;
            bool delAuth = DelAuth;
            // A row whose hidden employee relation value is 0, negative or not a number loses both
            // edit and delete for that row, even if the user holds them for the module. This
            // applies whether or not UpdateAuth is held.
            if (Method.FixToInt(hfEmpRel.Value) <= 0)
            {
                updateAuth = false;
                delAuth = false;
            }
            //以下操作权限控制(编辑权限,删除权限)

            if (ibtnEdit != null)
            {
                // The edit dialog gets op=2 and the activity key taken from the link text of the
                // same row.
                if (updateAuth)
                {
                    ShowModalDialog2(ibtnEdit, PAGE_TITLE, "SalesBehavior/ActivityInfo.aspx?op=2&ACT_KEY=" + lnkActKey.Text, 750, 715, true);
                }
                else
                {
                    ibtnEdit.ImageUrl = "~/images/disedit.png";
                    ibtnEdit.Enabled = false;
                }

                // The checkbox is disabled only in rows that contain an edit button; without one,
                // the checkbox state is left as bound.
                if (!delAuth)
                {
                    chkSelect.Enabled = false;
                }
            }
            // The view dialog with op=0 is attached to every data row regardless of permissions.
            ShowModalDialog2(lnkActKey, PAGE_TITLE, "SalesBehavior/ActivityInfo.aspx?op=0&ACT_KEY=" + lnkActKey.Text, 750, 715, true);
        }
    }

    /// <remarks>
    /// Description         : 排序功能
    /// 同一列的排序在正向和反向之间切换
    /// </remarks>
    protected void gvActivity_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Clicking column A gives Prev=A and the grid's reported direction. Clicking A again
        // forces Descending and clears Prev, so a third click behaves like the first. Clicking B
        // after A starts over with Prev=B.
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
        // Headers are restyled before rebinding, and a new sort always returns to page 1.
        ChangeHeaders();
        BindGridView(1);
    }

    /// <remarks>
    /// Description         : 切页 
    /// </remarks>
    protected void pageUser_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // The pager is set before binding; BindGridView also writes the same index back.
        pageItem.CurrentPageIndex = e.NewPageIndex;
        BindGridView(e.NewPageIndex);
    }

    /// <remarks>
    /// Description         : 新增操作 
    /// </remarks>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        // A new activity resets any sort and shows page 1. The client's window.returnValue is then
        // set to true.
        ResetSort();
        BindGridView(1);
        ExecuteClientFunction("window.returnValue = true;");
    }

    /// <remarks>
    /// Description         : 删除操作 
    /// </remarks>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // Each checked row with a non-empty key is deleted and logged in turn. The first failure
        // shows a message and stops the loop; rows already deleted stay deleted.
        foreach (GridViewRow row in gvActivity.Rows)
        {
            LinkButton lnkActKey = row.FindControl("lnkActKey") as LinkButton;
            CheckBox checkBox = row.FindControl("chkSelect") as CheckBox;
        
            if (checkBox != null && checkBox.Checked && lnkActKey != null && !string.IsNullOrEmpty(lnkActKey.Text))
            {
                bool success = activityBll.Delete(lnkActKey.Text);
                if (!success)
                {
                    DisplayClientMessageByLanKey("COMMON_Message_Delete_Failed");
                    break;
                }
                else
                {
                    WriteBusinessLog(LogClassID, lnkActKey.Text, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.DELETE);
                }
            }
        }
        // The grid is rebound to page 1 whether or not a delete failed.
        BindGridView(1);
        ExecuteClientFunction("window.returnValue = true;");
    }

    /// <remarks>
    /// Description         : 编辑操作 
    /// </remarks>
    protected void btnEdit_Click(object sender, EventArgs e)
    {
        // Unlike btnNew_Click, this keeps the current sort while returning to page 1.
        BindGridView(1);
        ExecuteClientFunction("window.returnValue = true;"); 
    }

    /// <remarks>
    /// Description : 自定义搜索过滤和客户画面关联
    /// </remarks>
    protected void lbtnCustomerName_Click(object sender, EventArgs e)
    {
        // Rebinds page 1 with the current sort and relation filter.
        BindGridView(1);
    }

    /// <remarks>
    /// Description : 自定义搜索过滤和客户画面关联
    /// </remarks>
    protected void lnkActKey_Click(object sender, EventArgs e)
    {
        // Same rebinding as the customer-name link, keeping sort and filter.
        BindGridView(1);
    }
}
