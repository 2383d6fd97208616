/*
 * Shows a paged, sortable list of customer communication records that can be filtered by a saved
 * query and supports bulk delete. Page_Load rebuilds the saved-query search inputs on every
 * request. Only on the first load does it set permissions, captions and dialog buttons and bind
 * page 1. Each handler ends in BindGrid, which builds WHERE, join and ORDER BY text from
 * ViewState, the session and the search control, then asks the business layer for one page.
 * ViewState holds the permission flags, "strWhere", "sortStr" and "sortjoinstr", and the search
 * path clears them so the next bind rebuilds them; hidden fields carry the sort column, direction
 * and search state between postbacks.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ValraLix;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL.CustomSearch;
using Lorrolio.CRMS.Common;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.BLL.CustomerResource;
using Entities = Lorrolio.CRMS.Entities;
using System.Text;
using Config = Lorrolio.CRMS.Entities.ConstantEnum.Config;
using UserControl = Lorrolio.CRMS.Entities.ConstantEnum.UserControl;
using Operate = Lorrolio.CRMS.Entities.ConstantEnum.Operate;
using LogClass = Lorrolio.CRMS.Entities.ConstantEnum.LogClass;
using LogEditType = Lorrolio.CRMS.Entities.ConstantEnum.LogEditType;


public partial class CustomerResource_CommunicationList : PageBase
{
    /// <summary>
    /// One business object per page instance, shared for building conditions, listing, fetching and
    /// deleting records.
    /// </summary>
    CustCommunicationBL ccBl = new Lorrolio.CRMS.BLL.CustomerResource.CustCommunicationBL();
    /// <summary>
    /// Passed to the saved-query lookup and condition building, and copied into hfModuleID on first
    /// load.
    /// </summary>
    public int ModuleID = 1;

    
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs before the IsPostBack check so the generated search inputs are recreated on every
        // request, including postbacks.
        InitializePageRelatedCustomSearch(ModuleID, drpAllSearch);
        BindSearchControl();
        Response.Expires = -1;
        if (!IsPostBack)
        {
            hfModuleID.Value = ModuleID.ToString();
            if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
            {
                // When a saved query is already selected, stale session query details are dropped
                // so BindGrid reads the search control's ListResult instead.
                Session["ListResult"] = null;
            }
            // Clears the remembered selection that btnAdvancedSearch_Click uses to restore the
            // dropdown.
            this.SearchSelectedValue = null;

            hfLoad.Value = "1";
            //权限控制
            AuthorizationReview(UserControl.CustomerResourceCommuicate);
            InitMuti();
            //挙手投足画面设置
            ShowModalDialog2(btnNew, "CustomerResource_Communicate", "CustomerResource/CommunicationInfo.aspx?op=1", 740, 550, true);
            ShowModalDialog2(btnNewUp, "CustomerResource_Communicate", "CustomerResource/CommunicationInfo.aspx?op=1", 740, 550, true);
            // Both add buttons appear only for users with the Add right on this module; the delete
            // buttons below follow the Delete right the same way.
            btnNew.Visible = Authorization.Validate(UserInfo.USER_ID, UserControl.CustomerResourceCommuicate, Operate.Add);
            btnNewUp.Visible = btnNew.Visible;
           
            // 删除
            btnDelete.Attributes["onclick"] = "return ShowConfirm('gvCommunicat','" + this.GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + this.GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            btnDeleteUp.Attributes["onclick"] = "return ShowConfirm('gvCommunicat','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + this.GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            btnDelete.Visible = Authorization.Validate(UserInfo.USER_ID, UserControl.CustomerResourceCommuicate, Operate.Delete);
            btnDeleteUp.Visible = btnDelete.Visible;
            //绑定
            BindGrid(1);
        }

        ((Button)btnAdvancedSearch).Click += new EventHandler(btnAdvancedSearch_Click);
        ((Button)btnSearch).Click += new EventHandler(btnSearch_Click);

        // Handlers are attached on every request because event wiring is not kept across
        // postbacks.
        drpAllSearch.SelectedIndexChanged += new EventHandler(drpAllSearch_SelectedIndexChanged);

        //高级检索授权控制
        btnAdvancedSearch.Visible = RegisterClientBll.CheckProductVerFunction(UserControl.ProductVersion_Standard);
    }

    /// <summary>
    /// Rebinds the saved-query list, restores the remembered selection if there is one, rebuilds
    /// the inputs and then searches. Because the sender is btnAdvancedSearch, btnSearch_Click keeps
    /// Session["ListResult"] in this path. If nothing ends up selected, the generated inputs are
    /// removed.
    /// </summary>
    private void btnAdvancedSearch_Click(object sender, EventArgs e)
    {
        BindDrpSearch();
        if (this.SearchSelectedValue != null)
        {
            drpAllSearch.SelectedIndex = drpAllSearch.Items.IndexOf(drpAllSearch.Items.FindByValue(this.SearchSelectedValue));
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
    /// 绑定自定义快速查询下拉列表
    /// </summary>
    private void BindDrpSearch()
    {
        BindDrpSearch(ModuleID, drpAllSearch);
    }

    /// <summary>
    /// 绑定查询条件
    /// </summary>
    private void BindSearchControl()
    {
        // A key of 0 is treated as no saved query chosen, so no inputs are generated.
        int userQueryKey = Lorrolio.CRMS.Common.Method.FixToInt(drpAllSearch.SelectedValue);
        if (userQueryKey.Equals(0))
        {
            return;
        }
        UserQuery userQuery = new Lorrolio.CRMS.BLL.CustomSearch.UserQueryBL().GetUserQuery(userQueryKey, ModuleID, false);
        if (userQuery != null)
        {
            // The query is stamped with the current employee number before its input table is
            // built.
            userQuery.EMP_NO = UserInfo.EMP_EMP_NO;
            GeneralSearchControl1.GenerateTable(userQuery);
        }
    }

    /// <summary>
    /// Choosing a different saved query rebuilds the inputs and searches at once.
    /// </summary>
    private void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindSearchControl();
        btnSearch_Click(sender, e);
    }

    private void InitMuti()
    {
        // Indexes 2 to 7 depend on the column order in the grid markup, so reordering columns
        // moves these captions to the wrong headers.
        gvCommunicat.Columns[2].HeaderText = GetMutillanguage("CustomerResource_ContactSubject");
        gvCommunicat.Columns[3].HeaderText = GetMutillanguage("CustomerResource_CustName");
        gvCommunicat.Columns[4].HeaderText = GetMutillanguage("CustomerResource_ContactMethod");
        gvCommunicat.Columns[5].HeaderText = GetMutillanguage("CustomerResource_ExpContact");
        gvCommunicat.Columns[6].HeaderText = GetMutillanguage("CustomerResource_CreateBy");
        gvCommunicat.Columns[7].HeaderText = GetMutillanguage("CustomerResource_CommunicatTime");
    }

    protected void gvCommunicat_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            //挙手投事设置
            ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            CheckBox chkSelect = e.Row.FindControl("chkSelect") as CheckBox;
            HiddenField hfCCKey = e.Row.FindControl("hfCCKey") as HiddenField;
            LinkButton lkCust = e.Row.FindControl("lkCust") as LinkButton;
            Label lblRel = e.Row.FindControl("lblRel") as Label;
            HiddenField hfCustKey = e.Row.FindControl("hfCustKey") as HiddenField;
            HiddenField hfCreater = e.Row.FindControl("hfCreater") as HiddenField;
            // The flags come from ViewState, which BindGrid fills before DataBind. A missing key
            // would make ToString fail, so rows must be bound through BindGrid.
            bool UpdateAuth = ViewState["UpdateAuth"].ToString() == "1";
            bool DelAuth = ViewState["DelAuth"].ToString() == "1";
            bool ShowAll = ViewState["ShowAll"].ToString() == "1";
            LinkButton titleLink = e.Row.Cells[2].FindControl("lbtnTitle") as LinkButton;

            if (!UpdateAuth)
            {
                ibtnEdit.Enabled = false;
                ibtnEdit.ImageUrl = "~/images/disedit.png";
            }
            else
                ShowModalDialog2(ibtnEdit, "CustomerResource_Communicate", "CustomerResource/CommunicationInfo.aspx?op=2&cckey=" + hfCCKey.Value, 740, 565, true);

            // A row can be selected for deletion only if the user has the Delete right and created
            // the row; for example, a deleter viewing a colleague's record gets a disabled
            // checkbox, so btnDelete_Click skips that row.
            if (!DelAuth || (UserInfo.EMP_EMP_NO != hfCreater.Value))
                chkSelect.Enabled = false;

            // The customer link stays active if the user holds the data-limit right or the row's
            // lblRel value is not "0".
            if (!ShowAll && lblRel.Text.Trim() == "0")
            {
                lkCust.Enabled = false;
                lkCust.Text = HtmlEcodeToText(lkCust.Text);
            }
            else
                ShowModalDialog2(lkCust, "CustomerResource_CustomerInfo", "CustomerResource/EditCustInfo.aspx?op=view&custkey=" + hfCustKey.Value, 928, 712, true);

            // The title link always opens the record read-only (op=0), whatever the user's rights.
            ShowModalDialog2(titleLink, "CustomerResource_Communicate", "CustomerResource/CommunicationInfo.aspx?op=0&cckey=" + hfCCKey.Value, 740, 565, true);
        }
    }

    /// <summary>
    /// Binds one page of results. Session query details take priority over the search control's
    /// current result. When "strWhere" is cached, paging and sorting reuse it together with the
    /// cached join text and skip rebuilding them.
    /// </summary>
    private void BindGrid(int pageIndex)
    {
        int userQueryKey = Lorrolio.CRMS.Common.Method.FixToInt(drpAllSearch.SelectedValue);
        UserQuery uq = new UserQuery();
        if (Session["ListResult"] != null)
        {
            uq.ListUserQueryDetail = Session["ListResult"] as List<UserQueryDetail>;
        }
        else
        {
            uq.ListUserQueryDetail = GeneralSearchControl1.ListResult;
        }
        //取得查询语句
        ccBl.GetCondition(uq, ModuleID);

        int pageCount = 0;
        int authority = 0;

        // 数据是否需要过滤
        bool ShowAll = false;

        // Permission flags are read once and cached; btnSearch_Click removes them so each new
        // search reads them again.
        if (ViewState["ShowAll"] == null)
        {
            ViewState["UpdateAuth"] = Authorization.Validate(UserInfo.USER_ID, UserControl.CustomerResourceCommuicate, Operate.Update) ? "1" : "0";
            ViewState["DelAuth"] = Authorization.Validate(UserInfo.USER_ID, UserControl.CustomerResourceCommuicate, Operate.Delete) ? "1" : "0";
            ShowAll = Authorization.Validate(UserInfo.USER_ID, UserControl.CustomerMainCommunication, Operate.Data_Limit);
            ViewState["ShowAll"] = ShowAll ? "1" : "0";
        }
        else
            ShowAll = ViewState["ShowAll"].ToString() == "1";

        string sortStr = "";
        if (ViewState["sortStr"] != null)
            sortStr = ViewState["sortStr"].ToString();
        StringBuilder strWhere = new StringBuilder();
        if (ViewState["strWhere"] != null)
            strWhere.Append(ViewState["strWhere"].ToString());
        else
        {
            // The customer join for CUS_NM_LINE is always present. A later append is skipped when
            // its table fragment is already in the text, which prevents duplicate joins.
            if (ViewState["sortjoinstr"] == null || ViewState["sortjoinstr"].ToString().Trim().Length == 0)
                ViewState["sortjoinstr"] = GetSortjoinstr("CUS_NM_LINE");
            else if (ViewState["sortjoinstr"].ToString().IndexOf(GetSortjoinTable("CUS_NM_LINE")) == -1)
                ViewState["sortjoinstr"] += " " + GetSortjoinstr("CUS_NM_LINE");
            if (uq != null && !string.IsNullOrEmpty(uq.UQ_JoinString))
            {
                // Each alias used by the saved query's join text gets its join added once. For
                // example, a query that mentions E.EMP_EMP_NO when no EMPLOYEE E join exists
                // appends that join.
                if (uq.UQ_JoinString.Contains("CustCom.CUST_KEY") && !ViewState["sortjoinstr"].ToString().Contains("CustCom.CUST_KEY"))
                    ViewState["sortjoinstr"] += " " + GetSortjoinstr("CustCom_CUS_NM_LINE");
                if (uq.UQ_JoinString.Contains("E.EMP_EMP_NO") && !ViewState["sortjoinstr"].ToString().Contains("E.EMP_EMP_NO"))
                    ViewState["sortjoinstr"] += " " + GetSortjoinstr("EMP_NAME");
                if (uq.UQ_JoinString.Contains("Contact.CCM_KEY") && !ViewState["sortjoinstr"].ToString().Contains("Contact.CCM_KEY"))
                    ViewState["sortjoinstr"] += " " + GetSortjoinstr("Contact");
            }
            // Saves a copy of the join text as it stands now. Joins added later by sorting change
            // only "sortjoinstr", and this copy is passed separately as the last argument.
            if (ViewState["sortjoinstr"] != null)
                ViewState["sortjoinstr_count"] = ViewState["sortjoinstr"].ToString();
            if (uq != null && !string.IsNullOrEmpty(uq.UQ_WhereString))
                strWhere.Append(uq.UQ_WhereString);
            ViewState["strWhere"] = strWhere.ToString();
        }

        // Users holding the Data_Limit right keep authority 0, and the employee number below is
        // sent in both cases.
        if (!ShowAll)
            authority = 3;//设置按业务员过滤类型

        string sortjoinstr = "";
        if (ViewState["sortjoinstr"] != null)
            sortjoinstr = ViewState["sortjoinstr"].ToString();
        string sortjoinstrC = "";
        if (ViewState["sortjoinstr_count"] != null)
            sortjoinstrC = ViewState["sortjoinstr_count"].ToString();

        //查询符合条件的数据
        DataTable dt = new DataTable();
        // The query runs only when at least one query detail exists; otherwise an empty table is
        // bound and the generated inputs are removed.
        if (uq.ListUserQueryDetail != null && uq.ListUserQueryDetail.Count > 0)
        {
            //检查sql语句的长度是否在允许的范围内
            if (!ConditionLengthIsValid(strWhere.ToString()))
            {
                // An oversized condition leaves the grid and pager as they were, because the
                // method returns before any rebinding.
                return;
            }
            // pageCount is filled through ref and then used as the pager's total record count.
            dt = ccBl.GetCommunicationList(DefaultPageSize, pageIndex, ref pageCount, strWhere.ToString(), sortjoinstr, sortStr, authority, UserInfo.EMP_EMP_NO, sortjoinstrC);
        }
        else
        {
            GeneralSearchControl1.Controls.Clear();
        }
        //国际化语言包设定
        GetMutillanguageDataTable(dt, "CC_METHOD", "CC_FOLLOWUP");

        gvCommunicat.DataSource = dt;
        gvCommunicat.DataBind();
        // Evaluated after DataBind, so it sees the checkboxes already disabled row by row.
        btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvCommunicat, "chkSelect");
        btnDeleteUp.Enabled = btnDelete.Enabled;
        //Pager绑定
        pager.PageSize = DefaultPageSize;
        pager.CurrentPageIndex = pageIndex;
        pager.RecordCount = pageCount;
        pager.CustomInfoText = string.Format(this.GetMutillanguage("COMMON_GridView_Paging_Text"), pager.RecordCount, pager.PageCount);
    }

    #region 检索
    /// <summary>
    /// 查询
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Any value other than "0" becomes "1".
        if (hiddisplay.Value == "0")
            hiddisplay.Value = "0";
        else
            hiddisplay.Value = "1";

        bool existSession = true;
        // Only a click on btnAdvancedSearch keeps Session["ListResult"]; every other sender,
        // including the dropdown, clears it.
        if (sender is Button)
        {
            KYButton btnPress = sender as KYButton;
            if (btnPress != null && btnPress.ID == "btnAdvancedSearch")
                existSession = false;
        }

        if (existSession == true)
            Session.Remove("ListResult");
        hfLoad.Value = "1";

        //清空筛选条件SQL
        this.ViewState.Remove("strWhere");
        this.ViewState.Remove("UpdateAuth");
        this.ViewState.Remove("DelAuth");
        this.ViewState.Remove("ShowAll");
        hfIsSearch.Value = "1";

        // Also blanks the sort and join text, so BindGrid starts over from the base customer join.
        ResetSort_ForSearch();

        BindGrid(1);

        // When exactly one row matches, its title link is wired again through ShowModalDialog
        // instead of ShowModalDialog2.
        if (gvCommunicat.Rows.Count == 1)
        {
            string cckey = (gvCommunicat.Rows[0].FindControl("hfCCKey") as HiddenField).Value;
            LinkButton titleLink = gvCommunicat.Rows[0].FindControl("lbtnTitle") as LinkButton;
            ShowModalDialog(titleLink, "CustomerResource_Communicate", "CustomerResource/CommunicationInfo.aspx?op=0&cckey=" + cckey, 740, 565, false);
        }

    }

    #endregion
    /// <summary>
    /// 跳转链接
    /// (请保持原样，不要修改)
    /// </summary>
    protected void pager_PageChanged(object src, PageChangedEventArgs e)
    {
        // Until a search has run (hfIsSearch not "1"), the saved query's inputs are rebuilt before
        // the grid is bound again.
        if (hfIsSearch.Value != "1")
            BindSearchControl();
        // The new index comes from the event; BindGrid reuses the cached WHERE, join and sort
        // text.
        pager.CurrentPageIndex = e.NewPageIndex;
        BindGrid(pager.CurrentPageIndex);
    }

    /// <summary>
    /// 删除
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // Each checked row is fetched before it is deleted, and a log entry is written only when
        // the fetch finds it and the delete reports success. A row with no checkbox stops the
        // loop.
        foreach (GridViewRow row in gvCommunicat.Rows)
        {
            CheckBox ck = (CheckBox)row.FindControl("chkSelect");
            if (ck == null)
                break;
            else
            {
                if (ck.Checked)
                {
                    HiddenField cckey = (HiddenField)row.FindControl("hfCCKey");
                    if (ccBl.GetModel(cckey.Value) != null && ccBl.Delete(cckey.Value))
                    {
                        WriteBusinessLog(LogClass.CustCommunication, cckey.Value, LogEditType.Delete);
                    }
                }
            }
        }
        if (hfIsSearch.Value != "1")
            BindSearchControl();
        // After deletion the list returns to page 1.
        BindGrid(1);
    }

    /// <summary>
    /// 初始化表格
    /// </summary>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        if (hfIsSearch.Value != "1")
            BindSearchControl();
        // ResetSort clears only the header bold and hidden fields; ViewState["sortStr"] is kept,
        // so BindGrid still applies the previous order.
        ResetSort();
        BindGrid(1);
    }

    /// <summary>
    /// 初始化表格
    /// </summary>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        if (hfIsSearch.Value != "1")
            BindSearchControl();
        ResetSort();
        BindGrid(1);
    }

    /// <summary>
    /// 排序
    /// </summary>
    protected void gvCommunicat_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Removes the bold from the previous sort column's header and applies it to the clicked
        // one.
        foreach (DataControlField dcf in gvCommunicat.Columns)
        {
            if (dcf.SortExpression == hfSortField.Value)
            {
                dcf.HeaderStyle.Font.Bold = false;
            }
            if (dcf.SortExpression == e.SortExpression)
            {
                dcf.HeaderStyle.Font.Bold = true;
            }
        }

        // Clicking the same column toggles the direction, and a new column starts ascending. For
        // example, clicking CC_TITLE twice gives "CC_TITLE" and then "CC_TITLE DESC ".
        if (hfSortField.Value == e.SortExpression)
        {
            hfSortDirection.Value = hfSortDirection.Value == "0" ? "1" : "0";
        }
        else
        {
            hfSortField.Value = e.SortExpression;
            hfSortDirection.Value = "0";
        }

        string strDirection = "";
        if (hfSortDirection.Value == "1")
            strDirection = " DESC ";

        // An expression with no mapping that is not a grid column gives an empty column, which
        // leaves the sort text empty.
        string strColumn = GetSortColunm(hfSortField.Value);
        string strSort = strColumn.Length == 0 ? "" : strColumn + strDirection;
        this.ViewState["sortStr"] = strSort;

        string strJoin = GetSortjoinstr(hfSortField.Value);
        string strTable = GetSortjoinTable(hfSortField.Value);
        // The sort column's join is appended only when its table fragment is missing. IndexOf("")
        // returns 0, so keys whose fragment is empty never append.
        if (ViewState["sortjoinstr"] == null || ViewState["sortjoinstr"].ToString().Trim().Length == 0)
            ViewState["sortjoinstr"] = strJoin;
        else if (ViewState["sortjoinstr"].ToString().IndexOf(strTable) == -1)
            ViewState["sortjoinstr"] = ViewState["sortjoinstr"].ToString() + " " + strJoin;
        if (hfIsSearch.Value != "1")
            BindSearchControl();
        BindGrid(1);
    }


    /// <summary>
    /// 重设排序状态
    /// </summary>
    private void ResetSort()
    {
        foreach (DataControlField dcf in gvCommunicat.Columns)
        {
            if (dcf.SortExpression == hfSortField.Value)
            {
                dcf.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        hfSortField.Value = "";
        hfSortDirection.Value = "0";
    }

    /// <summary>
    /// Unlike ResetSort, this also blanks the sort and join text and drops the saved join snapshot,
    /// so the next BindGrid rebuilds all of them.
    /// </summary>
    private void ResetSort_ForSearch()
    {
        foreach (DataControlField dcf in gvCommunicat.Columns)
        {
            if (dcf.SortExpression == hfSortField.Value)
            {
                dcf.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        hfSortField.Value = "";
        hfSortDirection.Value = "0";
        this.ViewState["sortStr"] = "";
        this.ViewState["sortjoinstr"] = "";
        this.ViewState.Remove("sortjoinstr_count");
    }

    /// <summary>
    /// 查看客户详细信息
    /// </summary>
    protected void lkCust_Click(object sender, EventArgs e)
    {
        // Clicking a customer name only rebinds page 1; the details open through the dialog wired
        // in RowDataBound.
        if (hfIsSearch.Value != "1")
            BindSearchControl();
        BindGrid(1);
    }

    #region Get sortjoinstr
    /// <summary>
    /// Maps a key, trimmed and upper-cased, to a LEFT JOIN clause. CC_TITLE and unknown keys give
    /// an empty string. The aliases C, CD, TCDE, E, Contact and CustCom must match the columns
    /// named in GetSortColunm and in the saved query text.
    /// </summary>
    private string GetSortjoinstr(string val)
    {
        string result = string.Empty;
        switch (val.Trim().ToUpper())
        {
            case "CC_TITLE":
            default:
                break;
            case "CUS_NM_LINE":
                result = " LEFT JOIN CUST C ON CC.CC_CUST_KEY = C.CUST_KEY ";
                break;
            case "CC_METHOD_SORT":
                result = " LEFT JOIN CODE_DESCR CD ON CC.CC_METHOD_CD = CD.CDE_CODE AND CD.CDE_INT_TYP_CD = N'CC_METHOD_CD' ";
                break;
            case "CC_FOLLOWUP":
                result = " LEFT JOIN CODE_DESCR TCDE ON CC.CC_FOLLOWUP_FG = TCDE.CDE_CODE AND TCDE.CDE_INT_TYP_CD ='YESORNO' ";
                break;
            case "EMP_NAME":
                result = " LEFT JOIN EMPLOYEE E ON CC.CC_CREATE_BY = E.EMP_EMP_NO ";
                break;
            case "CONTACT":
                result = " left join CUST_CONTACTMAN Contact on CC.CC_CCM_KEY = Contact.CCM_KEY ";
                break;
            case "CUSTCOM_CUS_NM_LINE":
                result = " LEFT JOIN CUST CustCom ON CC.CC_CUST_KEY = CustCom.CUST_KEY ";
                break;
        }
        return result;
    }
    #endregion

    #region get sortjoinTable
    /// <summary>
    /// Returns the text used to detect whether a join is already present. CONTACT and
    /// CUSTCOM_CUS_NM_LINE fall to default and return empty.
    /// </summary>
    private string GetSortjoinTable(string val)
    {
        string result = string.Empty;
        switch (val.Trim().ToUpper())
        {
            case "CC_TITLE":
            default:
                break;
            case "CUS_NM_LINE":
                result = "LEFT JOIN CUST";
                break;
            case "CC_METHOD_SORT":
                result = "LEFT JOIN CODE_DESCR CD";
                break;
            case "CC_FOLLOWUP":
                result = "LEFT JOIN CODE_DESCR TCDE";
                break;
            case "EMP_NAME":
                result = "LEFT JOIN EMPLOYEE";
                break;
        }
        return result;
    }
    #endregion

    /// <summary>
    /// Maps a sort key to its ORDER BY column. CC_METHOD_SORT orders by CD.CDE_CODE_NUM rather than
    /// by the shown text. The default case accepts a raw value only if it exactly equals a grid
    /// column's SortExpression.
    /// </summary>
    private string GetSortColunm(string val)
    {
        string result = string.Empty;
        switch (val.Trim().ToUpper())
        {
            case "CC_TITLE":
                result = "CC_TITLE";
                break;
            case "CUS_NM_LINE":
                result = "C.CUS_NM_LINE";
                break;
            case "CC_METHOD_SORT":
                result = "CD.CDE_CODE_NUM";
                break;
            case "CC_FOLLOWUP":
                result = "TCDE.CDE_CODE_DESCR";
                break;
            case "EMP_NAME":
                result = "E.EMP_NAME";
                break;
            case "CC_COMMU_DT":
                result = "CC_COMMU_DT";
                break;
            default:
                result = IsGridSortExpression(val) ? val : string.Empty;
                break;
        }
        return result;
    }

    /// <summary>
    /// Matching is case-sensitive and ordinal, and columns without a SortExpression are skipped.
    /// Null or empty input returns false.
    /// </summary>
    private bool IsGridSortExpression(string val)
    {
        if (string.IsNullOrEmpty(val))
            return false;
        foreach (DataControlField dcf in gvCommunicat.Columns)
        {
            if (!string.IsNullOrEmpty(dcf.SortExpression) && string.Equals(dcf.SortExpression, val, StringComparison.Ordinal))
                return true;
        }
        return false;
    }

    /// <summary>
    /// 查看沟通记录详细信息
    /// </summary>
    protected void lbtnTitle_Click(object sender, EventArgs e)
    {
        // Clicking a title only rebinds page 1; the record itself opens through the dialog wired
        // in RowDataBound.
        if (hfIsSearch.Value != "1")
            BindSearchControl();
        BindGrid(1);
    }

}
