/*
 * Code-behind for a paged list of marketing activities with permission checks. On first load it
 * hides the new and delete buttons unless the user has those rights, attaches dialog and confirm
 * scripts to them, and binds page one. Every refresh goes through BindGrid. BindGrid first
 * rewrites audit statuses and may auto-end activities, then builds a where clause from ViewState,
 * a reminder query-string type or a saved custom search. It queries only when a search condition
 * exists or fromFg is set. The search, sort, page, delete and link handlers rebuild the
 * saved-search control when the list was not opened through a search, then rebind.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web.Security;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.CustomSearch;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities.MarketAnalysis;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using Operate = Lorrolio.CRMS.Entities.ConstantEnum.Operate;
using Lorrolio.CRMS.BLL.MarketAnalysis;
using Lorrolio.CRMS.BLL.FlowAudit;
using Lorrolio.CRMS.BLL.SystemSetting;
using UserControl = Lorrolio.CRMS.Entities.ConstantEnum.UserControl;

public partial class MarketAnalysis_MarketingList : PageBase
{
    /// <summary>
    /// Shared by BindGrid and UpdateMarketActivityStatus; btnDelete_Click creates its own
    /// MarketingBL instead.
    /// </summary>
    private MarketingBL marketBl = new MarketingBL();
    /// <summary>
    /// Passed to custom-search setup, saved-query lookup and condition building, and written to
    /// hfModuleID on first load.
    /// </summary>
    public int ModuleID = (int)UserControl.MARKET_CONTROL;

    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }
    protected new ASP.Global ApplicationInstance
    {
        get
        {
            return (ASP.Global)this.Context.ApplicationInstance;
        }
    }

    //是否显示已提交信息列表
    protected bool fromFg
    {
        // Returns false until a value is stored, and keeps its value across postbacks through
        // ViewState. BindGrid sets it when the page opens with rmdType, and btnSearch_Click clears
        // it when no saved search is selected.
        get
        {
            if (ViewState["FromFg"] == null)
            {
                return false;
            }
            else
            {
                return Convert.ToBoolean(ViewState["FromFg"]);

            }
        }

        set
        {
            ViewState["FromFg"] = value;

        }
    }

    /// <summary>
    /// The custom-search setup and BindSearchControl run on every request, postbacks included, so
    /// the generated search table exists again before any event handler runs.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        InitializePageRelatedCustomSearch(ModuleID, drpAllSearch);

        //加载高级搜索
        BindSearchControl();

        if (!IsPostBack)
        {
            hfModuleID.Value = ModuleID.ToString();
            if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
            {
                // A preselected saved search drops any stored Session list, so BindGrid reads the
                // control's ListResult instead.
                Session["ListResult"] = null;
            }
            // With this reset, btnAdvancedSearch_Click clears the dropdown selection unless
            // something sets the value again.
            SearchSelectedValue = null;

            //判断操作权限
            AuthorizationReview(UserControl.MARKET_CONTROL);

            // The Add and Delete rights decide visibility of both the top and bottom copies of
            // each button.
            btnNew.Visible = Authorization.Validate(UserInfo.USER_ID, UserControl.MARKET_CONTROL, Operate.Add);
            btnDelete.Visible = Authorization.Validate(UserInfo.USER_ID, UserControl.MARKET_CONTROL, Operate.Delete);
            btnNewUp.Visible = btnNew.Visible;
            btnDeleteUp.Visible = btnDelete.Visible;

            InitMuti();

            ShowModalDialog2(btnNew, "MarketAnalysis_Market", "MarketAnalysis/MarketingInfo.aspx?op=1&status=1", 595, 595, true);
            ShowModalDialog2(btnNewUp, "MarketAnalysis_Market", "MarketAnalysis/MarketingInfo.aspx?op=1&status=1", 595, 595, true);

            // Both delete buttons cancel the postback unless the client-side ShowConfirm on gvList
            // returns true.
            btnDelete.Attributes["onclick"] = "return ShowConfirm('gvList','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            btnDeleteUp.Attributes["onclick"] = "return ShowConfirm('gvList','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";

            BindGrid(1);
        }

        // Event subscriptions made in code are not kept between requests, so they are attached
        // again on every load.
        btnAdvancedSearch.Click += new EventHandler(btnAdvancedSearch_Click);
        drpAllSearch.SelectedIndexChanged += new EventHandler(drpAllSearch_SelectedIndexChanged);

        // The advanced-search button appears only when the product version check for custom search
        // passes.
        btnAdvancedSearch.Visible = RegisterClientBll.CheckProductVerFunction(UserControl.CUSTOM_SEARCH_VERSION);
    }

    /// <summary>
    /// Only columns 2 to 7 get localized header texts; the first two columns keep their headers.
    /// </summary>
    private void InitMuti()
    {
        //GridView有标题部分
        gvList.Columns[2].HeaderText = GetMutillanguage("MarketAnalysis_MarketNo");
        gvList.Columns[3].HeaderText = GetMutillanguage("MarketAnalysis_MarketName");
        gvList.Columns[4].HeaderText = GetMutillanguage("MarketAnalysis_StartDate");
        gvList.Columns[5].HeaderText = GetMutillanguage("MarketAnalysis_EndDate");
        gvList.Columns[6].HeaderText = GetMutillanguage("MarketAnalysis_Principal");
        gvList.Columns[7].HeaderText = GetMutillanguage("MarketAnalysis_MarketStatus");
    }

    #region Search & Result

    /// <summary>
    /// When the remembered value is not in the rebuilt list, FindByValue returns null and IndexOf
    /// gives -1, which clears the selection. Passing this sender on tells btnSearch_Click to keep
    /// Session["ListResult"].
    /// </summary>
    private void btnAdvancedSearch_Click(object sender, EventArgs e)
    {
        BindDrpSearch();
        if (SearchSelectedValue != null)
        {
            //option selected,from portal or quicksearch
            drpAllSearch.SelectedIndex = drpAllSearch.Items.IndexOf(drpAllSearch.Items.FindByValue(SearchSelectedValue));
        }
        else {
            drpAllSearch.ClearSelection();
        }

        BindSearchControl();
        btnSearch_Click(sender, e);

        // With no saved search selected, the generated search table is emptied after the search
        // has run.
        if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            GeneralSearchControl1.Controls.Clear();
        }
    }

    private void BindDrpSearch()
    {
        BindDrpSearch(ModuleID, drpAllSearch);
    }

    private void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindSearchControl();
        btnSearch_Click(sender, e);
    }

    private void BindSearchControl()
    {
        // A key of 0 means there is no saved search to build, and the existing search table is
        // left as it is.
        int schkey = Method.FixToInt(drpAllSearch.SelectedValue);
        if (schkey.Equals(0))
        {
            return;
        }
        UserQuery userQuery = new UserQueryBL().GetUserQuery(schkey, ModuleID, false);

        if (userQuery != null)
        {
            // The query is stamped with the current employee number before the table is generated
            // from it.
            userQuery.EMP_NO = UserInfo.EMP_EMP_NO;
            GeneralSearchControl1.GenerateTable(userQuery);
        }
    }
    #endregion

    /// <summary>
    /// 把审核不通过的市场活动的状态，更新为未提交状态！
    /// </summary>
    private void UpdateMarketActivityStatus()
    {
        DataTable dtMarketActivity = marketBl.GetMarketActivities();//获取审核状态为不通过的市场活动
        if (dtMarketActivity != null && dtMarketActivity.Rows.Count > 0)
        {
            string key, sMarketAuditStatus, sAuditStat;
            AuditBLL auditBll = new AuditBLL();
            foreach (DataRow row in dtMarketActivity.Rows)//循环审核状态为不通过的市场活动
            {
                #region 判断审核是否通过
                key = row["MKT_KEY"].ToString();//市场活动ID
                sMarketAuditStatus = row["MKT_AUDIT_STATUS"].ToString();//市场活动的审核状态
                sAuditStat = row["AU_STAT_CD"].ToString();//流程图当前活动的审核状态

                // Rows with an empty activity or flow status are skipped. Otherwise only an
                // activity audit status of 2 triggers a write, which passes the flow's AU_STAT_CD
                // through FixToInt.
                if (!string.IsNullOrEmpty(sMarketAuditStatus) && !string.IsNullOrEmpty(sAuditStat))
                {
                    int iMarketAuditStatus = Convert.ToInt32(sMarketAuditStatus);
                    if (iMarketAuditStatus == 2)//如果审核状态为未通过则更新数据库
                    {
                        auditBll.SetMarketActivityAuditStatus(key, Method.FixToInt(sAuditStat));
                    }
                }
                #endregion
            }
        }
    }


    #region 数据绑定
    /// <summary>
    /// 分页数据绑定
    /// </summary>
    /// <param name="pageIndex">当前页索引</param>
    private void BindGrid(int pageIndex)
    {
        //更新市场活动的状态
        UpdateMarketActivityStatus();

        // Stays 0 unless GetList runs, so a list with no query shows zero records in the pager.
        int recordCount = 0;

        // Only a setting of 1 runs AutoEnd, and it runs before the query so the rows read reflect
        // it.
        int autoEnd = new PromotionSetBL().GetMarketingSet();

        if (autoEnd == 1)
        {
            //自动置为结束
            marketBl.AutoEnd();
        }

        int schkey = Method.FixToInt(drpAllSearch.SelectedValue);
        UserQuery userQuery = new UserQuery();

        // A stored Session list takes priority over the control's ListResult; btnSearch_Click
        // removes it except for advanced-search clicks.
        if (Session["ListResult"] != null)
        {
            userQuery.ListUserQueryDetail = Session["ListResult"] as List<UserQueryDetail>;
        }
        else
        {
            userQuery.ListUserQueryDetail = GeneralSearchControl1.ListResult;
        }

        // GetCondition fills the where and join strings of userQuery by reference.
        marketBl.GetCondition(ref userQuery, ModuleID);

        string strSortString = "";
        if (ViewState["sortStr"] != null)
        {
            strSortString = ViewState["sortStr"].ToString();
        }

        string strSqlJoin = string.Empty;

        if (userQuery != null)
        {
            strSqlJoin = userQuery.UQ_JoinString;
        }

        StringBuilder sbWhere = new StringBuilder();
        // A cached clause is reused as is, so paging, sorting and row actions keep the same filter
        // until btnSearch_Click removes strWhere.
        if (ViewState["strWhere"] != null)
        {
            sbWhere.Append(ViewState["strWhere"].ToString());
        }
        else
        {
            // The reminder filter applies only on the first load. Single quotes in the employee
            // number are doubled so it stays one SQL string literal.
            if (Request.QueryString["rmdType"] != null && !IsPostBack)
            {
                string empNo = (UserInfo.EMP_EMP_NO ?? string.Empty).Replace("'", "''");

                // Values 22, 23 and 24 each add one fixed filter on the current employee. Any
                // other rmdType adds nothing but still sets fromFg below.
                if (Request["rmdType"].Trim() == "22")
                {
                    sbWhere.Append(" AND MKT_AUDI_EMP_NO=N'" + empNo + "' and MKT_STATUS_CD = 0 AND MKT_AUDIT_STATUS=2 ");
                }

                if (Request["rmdType"].Trim() == "23")
                {
                    sbWhere.Append(" AND MKT_CREATE_BY=N'" + empNo + "' and MKT_STATUS_CD = 0 AND MKT_AUDIT_STATUS=3 ");
                }
                if (Request["rmdType"].Trim() == "24")
                {
                    sbWhere.Append(" AND MKT_CREATE_BY=N'" + empNo + "' and MKT_STATUS_CD = 1 AND MKT_AUDIT_STATUS=1 ");
                }

                //已提交的信息
                fromFg = true;

            }
            else if (userQuery != null && !string.IsNullOrEmpty(userQuery.UQ_WhereString))
            {
                sbWhere.Append(userQuery.UQ_WhereString);
            }
            // An empty clause is cached too, so later postbacks skip both the reminder and
            // custom-search branches until strWhere is removed.
            ViewState["strWhere"] = sbWhere.ToString();
        }

        DataTable dt = new DataTable();

        //判断是否添加搜索条件,选择搜索方案 默认不显示数据
        bool flag = false;
        // Any saved-search detail rows count as a condition; without them the generated search
        // table is cleared.
        if (userQuery.ListUserQueryDetail != null && userQuery.ListUserQueryDetail.Count > 0)
        {
            flag = true;
        }
        else
        {
            GeneralSearchControl1.Controls.Clear();
        }

        // Without a condition or fromFg, the empty DataTable is bound, giving an empty grid and
        // zero records.
        if (fromFg || flag)
        {
            // When the length check fails, the method returns before binding, so the grid, the
            // buttons and the pager keep their previous state.
            if (!ConditionLengthIsValid(sbWhere.ToString()))
            {
                return;
            }

            dt = marketBl.GetList(pageIndex, sbWhere.ToString(), strSortString, ref recordCount, strSqlJoin);
        }

        gvList.DataSource = dt;
        gvList.DataBind();

        //更新删除按钮状态
        btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvList, "chkSelect");
        btnDeleteUp.Enabled = btnDelete.Enabled;

        pager.PageSize = DefaultPageSize;
        pager.CurrentPageIndex = pageIndex;
        pager.RecordCount = recordCount;
        // The localized format receives the record count first and the page count second.
        pager.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pager.RecordCount, pager.PageCount);
    }
    #endregion

    #region 功能处理


    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Leaves "0" as it is and turns any other value, including an empty one, into "1".
        if (hiddisplay.Value == "0")
        {
            hiddisplay.Value = "0";
        }
        else
        {
            hiddisplay.Value = "1";
        }

        bool flag = true;
        // Only a KYButton whose ID is btnAdvancedSearch keeps the stored Session list; other
        // senders remove it.
        if (sender is Button)
        {
            KYButton btn = sender as KYButton;
            if (btn != null)
            {
                if (btn.ID == "btnAdvancedSearch")
                {
                    flag = false;
                }
            }
        }

        if (flag)
        {
            Session.Remove("ListResult");
        }

        if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            fromFg = false;
        }

        // Dropping the cached clause and the sort makes BindGrid rebuild both from the current
        // search.
        ViewState.Remove("strWhere");
        ResetSort();

        // Marks the list as coming from a search, so later handlers skip BindSearchControl through
        // ValidateIsSearch.
        hfIsSearch.Value = "1";
        BindGrid(1);

        // With exactly one result, its key link gets a view dialog (op=0). The height is 595 when
        // the status is 2 and the current employee is the approver, and 550 otherwise.
        if (gvList.Rows.Count.Equals(1))
        {
            HiddenField hfApprover = gvList.Rows[0].FindControl("hfApprover") as HiddenField;
            LinkButton lbtnKey = gvList.Rows[0].FindControl("lbtnKey") as LinkButton;
            HiddenField hfStatus = gvList.Rows[0].FindControl("hfStatus") as HiddenField;

            int height = 550;
            int status = Method.FixToInt(hfStatus.Value);
            if (status == 2 && UserInfo.EMP_EMP_NO == hfApprover.Value)
            {
                height = 595;
            }
            ShowModalDialog(lbtnKey, "MarketAnalysis_Market", "MarketAnalysis/MarketingInfo.aspx?op=0&status=" + status + "&key=" + lbtnKey.Text, 595, height, false);
        }
    }

    protected void btnNew_Click(object sender, EventArgs e)
    {
        // Each rebind below checks this flag first and rebuilds the saved-search table when the
        // list did not come from a search.
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }

        ResetSort();
        BindGrid(1);
    }

    /// <summary>
    /// 删除处理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        MarketingBL Mkbll = new MarketingBL();
        var v = new Marketing();

        // Only checked rows whose hidden status is "0" are considered. Each one is reloaded, and
        // it is deleted only if its stored MKT_STATUS_CD is still 0.
        foreach (var row in gvList.Rows)
        {
            CheckBox ckbSelect = (CheckBox)((GridViewRow)row).FindControl("chkSelect");
            if (ckbSelect != null && ckbSelect.Checked)
            {
                LinkButton lbtnKey = (LinkButton)((GridViewRow)row).FindControl("lbtnKey");
                HiddenField hfStatus = (HiddenField)((GridViewRow)row).FindControl("hfStatus");

                string key = Convert.ToString(lbtnKey.Text);

                //判断状态
                if (hfStatus.Value == 0.ToString())
                {
                    v = Mkbll.GetModel(key);

                    if (v != null)
                    {
                        if (v.MKT_STATUS_CD == 0)
                        {
                            // After a successful delete, the audit task of type 6 for the key is
                            // removed and a business log entry is written.
                            if (Mkbll.Delete(key))
                            {
                                //删除审核任务
                                new AuditFlowBLL().DeleteAudit(key, 6);
                                //write log
                                LogHelper.WriteBusinessLog(LogClass.MARKET_MANAGEMENT, key, UserInfo.EMP_EMP_NO, LogEditType.DELETE);
                            }
                        }
                        else
                        {
                            // A changed status stops the loop, so later rows stay untouched while
                            // deletions already made remain.
                            DisplayClientMessageByLanKey("COMMON_Message_StateChangedWarn");
                            break;
                        }
                    }
                }
            }
        }

        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        BindGrid(1);
    }

    protected void gvList_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Expressions that match no grid column are rejected, and the sort is cancelled.
        if (!IsColumnSortExpression(e.SortExpression))
        {
            e.Cancel = true;
            return;
        }

        foreach (DataControlField li in gvList.Columns)
        {
            if (li.SortExpression.Equals(hfSortField.Value))
            {
                li.HeaderStyle.Font.Bold = false;
            }
            if (li.SortExpression.Equals(e.SortExpression))
            {
                li.HeaderStyle.Font.Bold = true;
            }
        }

        // Clicking the same field flips the direction, while a new field starts at "0". For a
        // column with expression F, the first click gives "F" and the second gives "F DESC ".
        if (hfSortField.Value.Equals(e.SortExpression))
        {
            hfSortDirection.Value = hfSortDirection.Value.Equals("0") ? "1" : "0";
        }
        else
        {
            hfSortField.Value = e.SortExpression;
            hfSortDirection.Value = "0";
        }

        string sortDirection = "";

        if (hfSortDirection.Value.Equals("1"))
        {
            sortDirection = " DESC ";
        }

        string strSortStr = hfSortField.Value + sortDirection;
        ViewState["sortStr"] = strSortStr;

        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }

        BindGrid(1);

    }

    private bool IsColumnSortExpression(string expression)
    {
        // Empty input never matches; other input must equal a column's SortExpression exactly.
        if (string.IsNullOrEmpty(expression))
        {
            return false;
        }
        foreach (DataControlField li in gvList.Columns)
        {
            if (expression.Equals(li.SortExpression))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Unbolds the current sort header and clears the stored sort, so BindGrid passes an empty sort
    /// string.
    /// </summary>
    private void ResetSort()
    {
        foreach (DataControlField li in gvList.Columns)
        {
            if (li.SortExpression.Equals(hfSortField.Value))
            {
                li.HeaderStyle.Font.Bold = false;
                break;
            }
        }

        hfSortField.Value = "";
        hfSortDirection.Value = "0";
        // Uses an empty string rather than removing the key, and BindGrid reads both the same way.
        ViewState["sortStr"] = "";
    }

    protected void gvList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            HiddenField hfApprover = e.Row.FindControl("hfApprover") as HiddenField;
            HiddenField hfStatus = e.Row.FindControl("hfStatus") as HiddenField;
            HiddenField hfAuditStatus = e.Row.FindControl("hfAuditStatus") as HiddenField;

            CheckBox chkSelect = e.Row.FindControl("chkSelect") as CheckBox;
            ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;

            int status = Method.FixToInt(hfStatus.Value);
            int auStatus = Method.FixToInt(hfAuditStatus.Value);

            //按钮权限控制
            bool udBtnEnable = Authorization.Validate(UserInfo.USER_ID, UserControl.MARKET_CONTROL, Operate.Update);
            bool delBtnEnable = Authorization.Validate(UserInfo.USER_ID, UserControl.MARKET_CONTROL, Operate.Delete);

            // Editing is blocked without Update rights, for status 1, 5 or 6, and for audit status
            // 1 or 2; the edit image is swapped as well.
            if (!udBtnEnable || status == 1
                || auStatus == 1
                || auStatus == 2
                || status == 5
                || status == 6
                )
            {
                ibtnEdit.Enabled = false;
                ibtnEdit.ImageUrl = "~/images/disedit.png";
            }

            // The row checkbox uses the same status rules with the Delete right, which keeps the
            // row out of btnDelete_Click.
            if (!delBtnEnable || status == 1
                || auStatus == 1
                || auStatus == 2
                || status == 5
                || status == 6
                )
            {
                chkSelect.Enabled = false;
            }

            int height = 595;
            int height2 = 595;


            LinkButton lbtnKey = e.Row.FindControl("lbtnKey") as LinkButton;
            // The approver of an activity in status 2 gets op=3 on the edit button; everyone else
            // gets op=2, and the key link always opens the view with op=0.
            if (status == 2 && UserInfo.EMP_EMP_NO == hfApprover.Value)
            {
                ShowModalDialog2(ibtnEdit, "MarketAnalysis_Market", "MarketAnalysis/MarketingInfo.aspx?op=3&status=" + status + "&key=" + lbtnKey.Text, 595, height2, true);
            }
            else
            {
                ShowModalDialog2(ibtnEdit, "MarketAnalysis_Market", "MarketAnalysis/MarketingInfo.aspx?op=2&status=" + status + "&key=" + lbtnKey.Text, 595, height2, true);
            }

            ShowModalDialog2(lbtnKey, "MarketAnalysis_Market", "MarketAnalysis/MarketingInfo.aspx?op=0&status=" + status + "&key=" + lbtnKey.Text, 595, height, true);
        }
    }

    /// <summary>
    /// Rebinds page one with the sort reset after an edit.
    /// </summary>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        ResetSort();
        BindGrid(1);
    }

    /// <summary>
    /// The new index is stored on the pager before binding, so BindGrid receives it and keeps the
    /// current sort.
    /// </summary>
    protected void pager_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }

        pager.CurrentPageIndex = e.NewPageIndex;
        BindGrid(pager.CurrentPageIndex);
    }
    #endregion

    /// <summary>
    /// Rebinds page one and keeps the current sort.
    /// </summary>
    protected void lbtnKey_Click(object sender, EventArgs e)
    {
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        BindGrid(1);
    }

    /// <summary>
    /// 当前列表是否来自搜索页面
    /// </summary>
    private bool ValidateIsSearch()
    {
        // True only after btnSearch_Click has set hfIsSearch to "1".
        if (hfIsSearch.Value == "1")
            return true;
        else
            return false;
    }
}
