/*
 * Shows visit-customer records in a paged, sortable grid, with saved searches, add and edit
 * dialogs, and bulk delete. Every data refresh goes through InitGrid. InitGrid first syncs
 * approval statuses, then builds a where clause from an optional customer filter plus the selected
 * saved query, and binds one page. Permission flags, the cached where clause, sort state and the
 * customer filter live in ViewState; Session holds the advanced-search condition list. Handlers
 * that run after a search (hfIsSearch is "1") keep the generated search table, while the others
 * rebuild it with BindSearchControl before calling InitGrid.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.Studio;
using ValraLix;
using Lorrolio.CRMS.BLL.Studio;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.BLL.CustomSearch;
using Lorrolio.CRMS.BLL.FlowAudit;

/// <summary>
/// Page for the list; the ModuleID below ties it to saved queries, the dropdown and GetCondition.
/// </summary>
public class Studio_TrackOutContactList : PageBase
{
    protected KYButton btnAdvancedSearch;
    protected DropDownList drpAllSearch;
    protected HtmlInputHidden hiddisplay;
    protected Usercontrols_GeneralSearchControl GeneralSearchControl1;
    protected KYButton btnSearch;
    protected KYButton Reset1;
    protected KYButton btnNewUp;
    protected KYButton btnDeleteUp;
    protected KYGridView gvTrackAndContactList;
    protected AspNetPager pageUser;
    protected KYButton btnNew;
    protected KYButton btnDelete;
    protected HiddenField hfModuleID;
    protected HtmlInputHidden hfSortField;
    protected HtmlInputHidden hfSortDirection;
    protected HiddenField hfIsSearch;
    protected HtmlForm form1;

    /// <summary>
    /// One business object per request, shared by InitGrid, UpdateTrackContactStatus and
    /// btnDelete_Click.
    /// </summary>
    TrackContactOutBL trackBLL = new TrackContactOutBL();
    /// <summary>
    /// Reused as the delete argument; btnDelete_Click replaces it before filling SLO_KEY and
    /// SLO_SUBJECT for each row.
    /// </summary>
    TrackContactOut Model = new TrackContactOut();

    /// <summary>
    /// 模块ID
    /// </summary>
    public int ModuleID = 50010;

    /// <summary>
    /// 页载入事件
    /// </summary>
    /// <param name="sender">对象</param>
    /// <param name="e">事件</param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, ahead of BindSearchControl, which reads
        // drpAllSearch.SelectedValue.
        base.InitializePageRelatedCustomSearch(ModuleID, drpAllSearch);
        
        // Called on postbacks too, so the generated search controls are recreated before event
        // handlers read GeneralSearchControl1.ListResult.
        BindSearchControl();
        if (!IsPostBack)
        {
            hfModuleID.Value = ModuleID.ToString();
            if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
            {
                // When a saved query is already selected on first load, any stale Session list is
                // dropped so InitGrid takes the conditions from the generated control instead.
                Session["ListResult"] = null;
            }
            // Cleared so btnAdvancedSearch_Click starts with no remembered dropdown value.
            SearchSelectedValue = null;
            //检查用户的功能权限
            ViewState["IsPostBacktrack"] = "0";
            base.AuthorizationReview(ConstantEnum.UserControl.TRACK_VIEW);
            //初始化多语言
            InitMutilLanguage();
            initcontrols();
            // The top and bottom button pairs share visibility: ADD permission for the new
            // buttons, DELETE for the delete buttons.
            btnNew.Visible = Authorization.Validate(base.UserInfo.USER_ID, ConstantEnum.UserControl.TRACK_VIEW, ConstantEnum.Operate.ADD);
            btnNewUp.Visible = btnNew.Visible;
            btnDelete.Visible = Authorization.Validate(base.UserInfo.USER_ID, ConstantEnum.UserControl.TRACK_VIEW, ConstantEnum.Operate.DELETE);
            btnDeleteUp.Visible = btnDelete.Visible;
            //绑定删除提示
            btnDelete.Attributes["onclick"] = "return ShowConfirm('gvTrackAndContactList','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            btnDeleteUp.Attributes["onclick"] = "return ShowConfirm('gvTrackAndContactList','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            if (Request.QueryString.Count > 0)
            {
                ViewState["IsPostBacktrack"] = "0";
                    // A custkey parameter restricts the list to one customer; the fragment is
                    // stored and later prefixed to the where clause by ConditionStr.
                    if (Request.QueryString["custkey"] != null)
                    {
                        string key = Request.QueryString["custkey"];
                        string qry = " AND b.CUST_KEY = N'{0}' ";
                        // Single quotes are doubled before formatting, e.g. key O'B gives " AND
                        // b.CUST_KEY = N'O''B' ".
                        string tmpqry = string.Format(qry, key.Replace("'", "''"));
                        ViewState["qryFilter"] = tmpqry;
                        // Because ShowAll is now set, InitGrid skips its own permission block, so
                        // UpdateAuth and DelAuth must be stored here instead.
                        ViewState["ShowAll"] = "1";//用于显示所有的情况下转为详情编辑权限
                        ViewState["UpdateAuth"] = Authorization.Validate(base.UserInfo.USER_ID, ConstantEnum.UserControl.TRACK_VIEW, ConstantEnum.Operate.UPDATE) ? "1" : "0";//首次加载页面保存编辑的权限
                        ViewState["DelAuth"] = Authorization.Validate(base.UserInfo.USER_ID, ConstantEnum.UserControl.TRACK_VIEW, ConstantEnum.Operate.DELETE) ? "1" : "0";//首次加载页面保存删除的权限
                    }
                
            }
            //绑定分页
            InitGrid(1);
        }
        // These handlers are not wired in markup, so they are attached on every request; Page_Load
        // runs before postback events fire.
        btnAdvancedSearch.Click += new EventHandler(btnAdvancedSearch_Click);
        drpAllSearch.SelectedIndexChanged += new EventHandler(drpAllSearch_SelectedIndexChanged);
        btnAdvancedSearch.Visible =RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.GENERAL_SEARCH_1000);
    }

    /// <summary>
    /// 初始化按钮
    /// </summary>
    private void initcontrols()
    {

        // Both new buttons open the info page in op=new mode in a 700x380 dialog.
        PageBase.ShowModalDialog2(btnNew, "SMENUFUNC_MENUTEXT_10005_8", "Studio/TrackOutContactInfo.aspx?op=new", 700, 380, true);
        PageBase.ShowModalDialog2(btnNewUp, "SMENUFUNC_MENUTEXT_10005_8", "Studio/TrackOutContactInfo.aspx?op=new", 700, 380, true);
    }

    /// <summary>
    /// 绑定多语言
    /// </summary>
    private void InitMutilLanguage()
    {
        // Indexes 3 to 7 must match the column order in the markup; reordering columns there puts
        // headers on the wrong fields.
        gvTrackAndContactList.Columns[3].HeaderText = GetMutillanguage("Studio_GoToVisitCust_Time");
        gvTrackAndContactList.Columns[4].HeaderText = GetMutillanguage("Studio_GoToVisitCust_Subject");
        gvTrackAndContactList.Columns[5].HeaderText = GetMutillanguage("Studio_GoToVisitCust_CustName");
        gvTrackAndContactList.Columns[6].HeaderText = GetMutillanguage("Studio_GoToVisitCust_EMP");
        gvTrackAndContactList.Columns[7].HeaderText = GetMutillanguage("Studio_GoToVisitCust_Status");

    }

    #region 更新拜访客户单的状态
    /// <summary>
    /// 更新拜访客户单的状态
    /// </summary>
    private void UpdateTrackContactStatus()
    {
        // Runs before every grid bind so the statuses shown reflect the approval flow.
        DataTable dt=trackBLL.GetTrackContacts();
        if (dt!=null&&dt.Rows.Count>0)
        {
            AuditBLL audit = new AuditBLL();
            foreach (DataRow row in dt.Rows)
            {
                string slokey=row["SLO_KEY"].ToString();//客户单的key
                string sloAuditStatus=row["SLO_AUDIT_STATUS"].ToString();//拜访客户单的状态
                string auditStatusCD=row["AU_STAT_CD"].ToString();//拜访客户审批状态
                // Rows missing either value are skipped; Convert.ToInt32 throws if
                // SLO_AUDIT_STATUS is not numeric.
                if (!string.IsNullOrEmpty(sloAuditStatus)&&!string.IsNullOrEmpty(auditStatusCD))
                {
                   int tmpSloAuditStatus= Convert.ToInt32(sloAuditStatus);
                   // Only code 2 is synced, e.g. a row with SLO_AUDIT_STATUS "2" and AU_STAT_CD
                   // "3" calls SetVisitCustomerAuditStatus(key, 3); "1" is left alone.
                   if (tmpSloAuditStatus == 2)
                   {
                       audit.SetVisitCustomerAuditStatus(slokey, Method.FixToInt(auditStatusCD));
                   }
                }
            }
        }
    }
    #endregion

    #region 按鈕高级搜索点击事件
    /// <summary>
    /// 按鈕高级搜索点击事件
    /// </summary>
    /// <param name="sender">对象</param>
    /// <param name="e">事件</param>
    private void btnAdvancedSearch_Click(object sender, EventArgs e)
    {
        // The dropdown is refilled, so the previous choice has to be restored from
        // SearchSelectedValue.
        BindDrpSearch();

        if (SearchSelectedValue != null)
        {
            // If the value is no longer listed, FindByValue gives null, IndexOf gives -1, and
            // setting -1 clears the selection.
            drpAllSearch.SelectedIndex = drpAllSearch.Items.IndexOf(drpAllSearch.Items.FindByValue(SearchSelectedValue));
        }
        else
        {
            drpAllSearch.ClearSelection();
        }

        BindSearchControl();

        // Passing this button as sender makes btSearch_Click treat the search as advanced and keep
        // Session["ListResult"].
        btSearch_Click(sender, e);
        if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            // With no saved query selected, the generated table is removed so no stale criteria
            // remain visible.
            GeneralSearchControl1.Controls.Clear();
        }
    }
    #endregion
    #region 下拉框全部搜索方案
    private void BindDrpSearch()
    {
        base.BindDrpSearch(ModuleID,drpAllSearch);
    }
    #endregion
    #region drpAllSearch_SelectedIndexChanged
    /// <summary>
    /// drpAllSearch_SelectedIndexChanged
    /// </summary>
    /// <param name="sender">对象</param>
    /// <param name="e">事件</param>
    private void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The selected query's table must exist before the search reads its conditions.
        BindSearchControl();
        btSearch_Click(sender, e);
    }

    #endregion
    /// <summary>
    /// 绑定查询控件
    /// </summary>
    private void BindSearchControl()
    {
        int tmpupKey = Method.FixToInt(drpAllSearch.SelectedValue);
        // A key of 0 means no saved query is chosen, so nothing is generated.
        if (tmpupKey.Equals(0))
        {
            return;
        }
        // A null result for this module leaves the search control unchanged.
        Lorrolio.CRMS.Entities.UserQuery query = new Lorrolio.CRMS.BLL.CustomSearch.UserQueryBL().GetUserQuery(tmpupKey, ModuleID, false);
       
        if (query != null)
        {
            // The current employee number is stamped on the query before the table is generated
            // from it.
            query.EMP_NO = base.UserInfo.EMP_EMP_NO;

            this.GeneralSearchControl1.GenerateTable(query);
        }
    }

    /// <summary>
    /// 初始化分页
    /// </summary>
    /// <param name="currentindex">当前索引</param>
    private void InitGrid(int currentindex)
    {
        // Approval statuses are synced before reading, so the page shows current states.
        UpdateTrackContactStatus();
        int uqID = Method.FixToInt(drpAllSearch.SelectedValue);
        Lorrolio.CRMS.Entities.UserQuery uq = new Lorrolio.CRMS.Entities.UserQuery();

        // A Session list from an advanced search takes priority over the control's own conditions
        // and survives postbacks until a normal search removes it.
        if (Session["ListResult"] != null)
        {
            uq.ListUserQueryDetail = Session["ListResult"] as List<UserQueryDetail>;
        }
        else
        {
            uq.ListUserQueryDetail = this.GeneralSearchControl1.ListResult;
        }

        // GetCondition receives uq by ref and may change it for this module; its UQ_WhereString is
        // what ConditionStr later appends.
        trackBLL.GetCondition(ref uq, ModuleID);//权限控制

        int count = 0;
        // Null on first load or after btSearch_Click removed the flags; RowDataBound reads all
        // three flags, so they must be set before DataBind.
        if (ViewState["ShowAll"] == null)
        {
            //首次加载页面保存编辑的权限
            ViewState["UpdateAuth"] = Authorization.Validate(base.UserInfo.USER_ID, ConstantEnum.UserControl.TRACK_VIEW, ConstantEnum.Operate.UPDATE) ? "1" : "0";
            //首次加载页面保存删除的权限
            ViewState["DelAuth"] = Authorization.Validate(base.UserInfo.USER_ID, ConstantEnum.UserControl.TRACK_VIEW, ConstantEnum.Operate.DELETE) ? "1" : "0";
            //首次加载页面保存是否可查看所有的权限
            ViewState["ShowAll"] = Authorization.Validate(base.UserInfo.USER_ID, ConstantEnum.UserControl.INQUIRY, ConstantEnum.Operate.SHARE) ? "1" : "0";
        }

        // The where clause is cached in ViewState, so paging, sorting, add and delete reuse it;
        // only btSearch_Click removes it to force a rebuild.
        string strWhere = "";
        //高级查询
        if (ViewState["strWhere"] != null)
        {
            strWhere = ViewState["strWhere"].ToString();
        }
        else
        {
            strWhere = ConditionStr(uq);
            ViewState["strWhere"] = strWhere;
        }
        //加载条件

        DataTable dt = new DataTable();
        // The database is queried only when there is at least one condition; otherwise dt stays an
        // empty table and count stays 0.
        if (uq.ListUserQueryDetail != null && uq.ListUserQueryDetail.Count > 0)//需要判断条件不为空的情况
        {
            //在执行前作检查是否有超过限制的条件
           if(!base.ConditionLengthIsValid(strWhere))
           {
               // When the clause is too long, the method returns before binding, leaving the grid
               // and pager as they were.
               return;
           }
            //确保有搜索条件2011.12.9
            dt = trackBLL.InitGridList(strWhere, SortJoinConditions, currentindex, ref count, base.UserInfo.EMP_EMP_NO);
        }
        else
        {
            GeneralSearchControl1.Controls.Clear();
        }

        // Only the SLO_STATUS_NAME column is translated for display.
        base.GetMutillanguageDataTable(dt, new string[] { "SLO_STATUS_NAME" });


        this.gvTrackAndContactList.DataSource = dt;
        this.gvTrackAndContactList.DataBind();

        //绑定分页
        this.pageUser.CurrentPageIndex = currentindex;
        this.pageUser.PageSize = PageBase.DefaultPageSize;
        this.pageUser.RecordCount = count;
        // The pager text shows the record and page counts, e.g. 45 records at 20 per page reads 45
        // and 3.
        pageUser.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pageUser.RecordCount, pageUser.PageCount);
        // Delete is enabled from the grid's ckbSelect boxes after RowDataBound has disabled some
        // of them.
        btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvTrackAndContactList, "ckbSelect");
        btnDeleteUp.Enabled = btnDelete.Enabled;
    }
    #region GridView 行绑定事件
    protected void gvTrackAndContactList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Header, footer and pager rows have none of these controls, so only data rows are
        // handled.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {

            Label lblKey = (Label)e.Row.FindControl("key");
            LinkButton lbtnSubject = (LinkButton)e.Row.FindControl("lbtnSubject");
            Lorrolio.CRMS.Common.Controls.KYImageButton btnEdit = (Lorrolio.CRMS.Common.Controls.KYImageButton)e.Row.FindControl("Editbtn");
            CheckBox ckbSelect = (CheckBox)e.Row.FindControl("ckbSelect");
            Label lblAuditStatus = e.Row.FindControl("lblAuditStatus") as Label;//审批状态
            Label lblStatus = e.Row.FindControl("lblStatus") as Label;//当前状态
            LinkButton custLink = (LinkButton)e.Row.FindControl("CustLink");//客户名称
            LinkButton custKey = (LinkButton)e.Row.FindControl("custkey");
            HiddenField hfEmpRel = e.Row.FindControl("hfEmpRel") as HiddenField;
            HiddenField hfCustRel = e.Row.FindControl("hfCustRel") as HiddenField;


            #region 获取用户权限
            // These were stored by InitGrid or Page_Load before DataBind; ToString would throw if
            // they were missing.
            bool updateAuth = ViewState["UpdateAuth"].ToString() == "1";
            bool DelAuth = ViewState["DelAuth"].ToString() == "1";
            bool showAll = ViewState["ShowAll"].ToString() == "1";

            //不是业务员不能编辑拜访客户
            if (Method.FixToInt(hfEmpRel.Value) <= 0)
            {
                updateAuth = false;
                DelAuth = false;
            }
            #endregion

            #region 绑定客户信息
            if (!string.IsNullOrEmpty(custKey.Text.Trim()))
            {

                // Without ShowAll and with hfCustRel "0", the customer name becomes plain disabled
                // text; otherwise it opens the customer record in view mode.
                if (!showAll && hfCustRel.Value == "0")
                {
                    custLink.Enabled = false;
                    custLink.Text = HtmlEcodeToText(custLink.Text);
                }
                else
                {
                    ShowModalDialog2(custLink, "CustomerResource_CustomerInfo", "CustomerResource/EditCustInfo.aspx?op=view&custkey=" + custKey.Text.Trim(), 928, 712, true);
                }
            }
            #endregion
            //r若不是客户和非本人创建的拜访客户单则不能编辑
            if (!updateAuth)
            {
                btnEdit.Enabled = false;
                btnEdit.ImageUrl = "../images/disedit.png";
            }
            else if (lblAuditStatus.Text.Equals(((int)ConstantEnum.TrackStatus.ToSubmit).ToString()) || lblAuditStatus.Text.Equals(((int)ConstantEnum.TrackStatus.Checking).ToString()) || lblStatus.Text.Equals(((int)ConstantEnum.TrackStatus.Checking).ToString()))//如果为已提交和作废状态
            {
                ckbSelect.Enabled = false;
                btnEdit.Enabled = false;
                btnEdit.ImageUrl = "~/images/disedit.png";
            }
            else
            {
                ShowModalDialog2(btnEdit, "SMENUFUNC_MENUTEXT_10005_8", "Studio/TrackOutContactInfo.aspx?op=edit&&key=" + lblKey.Text.Trim(), 700, 380, true);
            }

            //若不是客户和非本人创建的拜访客户单则不能删除
            if (!DelAuth)
            {
                ckbSelect.Enabled = false;
            }
            else if (lblAuditStatus.Text.Equals(((int)ConstantEnum.TrackStatus.ToSubmit).ToString()) || lblAuditStatus.Text.Equals(((int)ConstantEnum.TrackStatus.Checking).ToString()) || lblStatus.Text.Equals(((int)ConstantEnum.TrackStatus.Checking).ToString()))//如果为已提交和作废状态
            {
                ckbSelect.Enabled = false;
            }

            // The subject link always opens view mode, whatever the rights, passing the row's
            // EmpRel value along.
            ShowModalDialog2(lbtnSubject, "SMENUFUNC_MENUTEXT_10005_8", "Studio/TrackOutContactInfo.aspx?op=view&EmpRel=" + hfEmpRel.Value + "&key=" + lblKey.Text.Trim(), 700, 380, true);
        }
    }
    #endregion
    #region 分页显示
    protected void pageUser_PageChanged(object src, PageChangedEventArgs e)
    {
        ///搜索不重新绑定联系条件
        if (!ValidateIsSearch())
        {
            // Before a search, the search table is rebuilt here; after a search it is left as is.
            BindSearchControl();
        }
        // The pager is 1-based and the grid 0-based, e.g. page 3 sets PageIndex 2 and calls
        // InitGrid(3).
        gvTrackAndContactList.PageIndex = e.NewPageIndex - 1;
        InitGrid(e.NewPageIndex);
    
        pageUser.CurrentPageIndex = e.NewPageIndex;
    }
    #endregion

    #region 搜索
    /// <summary>
    /// 搜索事件
    /// </summary>
    /// <param name="sender">对象</param>
    /// <param name="e">事件</param>
    protected void btSearch_Click(object sender, EventArgs e)
    {
        // Any value other than "0" becomes "1", e.g. an empty value becomes "1".
        if (this.hiddisplay.Value == "0")//2011.08.24 作用，收缩和显示
        {
            this.hiddisplay.Value = "0";
        }
        else
        {
            this.hiddisplay.Value = "1";
        }
        bool isnormalSearch = true;//定义是否是普通搜索，只有普通搜索时，才清除session
        // Only a button whose ID is btnAdvancedSearch counts as advanced; the dropdown handler
        // passes a DropDownList, so it is a normal search and clears the Session list.
        if (sender is Button)
        {
            KYButton btnCtl = sender as KYButton;
            if (btnCtl != null && btnCtl.ID == "btnAdvancedSearch")
            {
                isnormalSearch = false;
            }
        }

        if (isnormalSearch)
        {
            Session.Remove("ListResult");
        }

        // Sort state, permission flags and the cached where clause are cleared so InitGrid
        // recomputes them for the new criteria.
        ViewState["IsPostBacktrack"] = "0";
        ResetSort();
        ViewState.Remove("UpdateAuth");
        ViewState.Remove("DelAuth");
        ViewState.Remove("ShowAll");
        ViewState.Remove("strWhere");
        //搜索之后，告知页面已经被搜索
        hfIsSearch.Value = "1";
        InitGrid(1);
        // A result of exactly one row opens that record's view dialog at once, using the key and
        // EmpRel from the first row.
        if(this.gvTrackAndContactList.Rows.Count==1)//如果高级搜所之后只存在一条纪录那么就弹出模态窗口
        {
            Label lblKey = (Label)gvTrackAndContactList.Rows[0].Cells[2].FindControl("key");
            HiddenField hfEmpRel = gvTrackAndContactList.Rows[0].FindControl("hfEmpRel") as HiddenField;
            PageBase.ShowModalDialog(btnSearch, "SMENUFUNC_MENUTEXT_10005_8", "Studio/TrackOutContactInfo.aspx?op=view&EmpRel=" + hfEmpRel.Value + "&key=" + lblKey.Text.Trim(), 700, 380, false);
        }
    }



    #endregion

    /// <summary>
    /// 加载条件
    /// </summary>
    /// <param name="uq">搜索条件</param>
    /// <returns>sql语句</returns>
    private string ConditionStr(Lorrolio.CRMS.Entities.UserQuery uq)
    {

        // Customer filter first, then the saved query's clause, e.g. " AND b.CUST_KEY = N'K1' "
        // followed by UQ_WhereString; returns an empty string when neither is set.
        string UserCondition = "";
        if (this.ViewState["qryFilter"] != null)
            UserCondition += this.ViewState["qryFilter"].ToString();
        if (uq != null)
        {
            if (!string.IsNullOrEmpty(uq.UQ_WhereString))
            {
                UserCondition += uq.UQ_WhereString;
            }
        }
        return UserCondition;
    }

    #region 删除按钮事件
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // Each checked row gets its own fields set on this fresh object before being deleted.
        Model = new TrackContactOut();
        try
        {
            // Disabled checkboxes cannot be checked, so rows locked by RowDataBound are skipped
            // here.
            for (int i = 0; i < gvTrackAndContactList.Rows.Count; i++)
            {
                GridViewRow row = gvTrackAndContactList.Rows[i];

                if (row.RowType == DataControlRowType.DataRow)
                {
                    CheckBox cb = (CheckBox)row.FindControl("ckbSelect");
                    if (cb != null && cb.Checked)
                    {
                        LinkButton lbtnsubject = (LinkButton)row.FindControl("lbtnSubject");
                        Model.SLO_KEY = ((Label)row.FindControl("key")).Text.Trim();

                        //检查是否存在纪录
                        if (trackBLL.Exists(Model.SLO_KEY))
                        {
                            Model.SLO_SUBJECT = lbtnsubject.Text.ToString();
                            trackBLL.Delete(Model);
                            //删除纪录时删除审批历史
                            new AuditFlowBLL().DeleteAudit(Model.SLO_KEY, (int)ConstantEnum.AuditFlowType.VisitCustomer);

                            //记录日志 
                            WriteBusinessLog(ConstantEnum.LogClass.TRACK_MGR, Model.SLO_KEY, base.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.DELETE);
                        }
                    }
                }
            }
            //绑定查询控件中数据
            if (!ValidateIsSearch())
            {
                // The refresh is inside the try block; if an earlier delete throws, rows already
                // deleted stay deleted and the grid is not rebound.
                BindSearchControl();
            }
            //重新初始化datagrid数据

            InitGrid(1);
        }
        catch (Exception ex)
        {
            // Exceptions are logged and swallowed, so the user sees no error message.
            WriteExceptionLog(ex);
        }

    }
    #endregion
    #region 新增按钮事件
    /// <summary>
    /// 新增按钮事件
    /// </summary>
    /// <param name="sender">对象</param>
    /// <param name="e">事件</param>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        // Refreshes the list from page 1 in default order, keeping the cached where clause.
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        ResetSort();
        //重新初始化datagrid数据
        InitGrid(1);
    }

    #endregion
    #region 编辑按钮事件
    /// <summary>
    /// 编辑按钮事件
    /// </summary>
    /// <param name="sender">对象</param>
    /// <param name="e">事件</param>
    protected void Editbtn_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // Same refresh as btnNew_Click: rebuild the search table if no search ran, reset the sort,
        // bind page 1.
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        ResetSort();
        //重新初始化datagrid数据
        InitGrid(1);
    }
    #endregion
    #region 排序
    /// <summary>
    /// Keep the previous sort state
    /// </summary>
    /// <value>The prev sort.</value>
    private string PrevSortExpression
    {
        set { ViewState["PrevSortExpression"] = value; }
        get
        {
            // Null means no column was clicked last, or the last click already switched to
            // descending.
            if (ViewState["PrevSortExpression"] == null)
            {
                return null;
            }
            return (string)ViewState["PrevSortExpression"];
        }
    }

    /// <summary>
    /// Keep the current sort state
    /// </summary>
    /// <value>The current sort view state.</value>
    private string CurrentSortExpression
    {
        set
        {
            ViewState["CurrentSortExpression"] = value;
        }
        get
        {
            // Null after ResetSort, so ChangeHeaders bolds no column.
            if (ViewState["CurrentSortExpression"] == null)
            {
                return null;
            }
            return (string)ViewState["CurrentSortExpression"];
        }
    }

    /// <summary>
    /// Keep the current sort direction
    /// </summary>
    /// <value>The current view state sort direction.</value>
    private SortDirection CurrentSortDirection
    {
        set { ViewState["CurrentSortDirection"] = value; }
        get
        {
            if (ViewState["CurrentSortDirection"] == null)
            {
                // Unset, and after ResetSort, the direction defaults to ascending.
                return SortDirection.Ascending;
            }
            return (SortDirection)ViewState["CurrentSortDirection"];
        }
    }

    /// <summary>
    /// Gridview排序后的sql条件
    /// </summary>
    public string SortJoinConditions
    {
        set { ViewState["SortJionConditions"] = value; }
        get
        {
            // InitGridList gets an empty string when no sort was chosen.
            if (ViewState["SortJionConditions"] != null)
            {
                return ViewState["SortJionConditions"].ToString();
            }
            return "";
        }
    }
    #region 装载gridview排序事件
    /// <summary>
    /// 装载gridview排序事件
    /// </summary>
    /// <param name="sender">对象</param>
    /// <param name="e">事件</param>
    protected void gvTrackAndContactList_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Clicks toggle per column, e.g. for column X: first click gives "X ASC" and stores X;
        // second gives "X DESC" and clears it; third gives "X ASC" again.
        if (PrevSortExpression == e.SortExpression)
        {
            e.SortDirection = SortDirection.Descending;
            PrevSortExpression = null;
        }
        else
        {
            PrevSortExpression = e.SortExpression;
        }

        //保存排序条件
        CurrentSortDirection = e.SortDirection;
        CurrentSortExpression = e.SortExpression;
        string sortType = CurrentSortDirection == SortDirection.Ascending ? "ASC" : "DESC";
        string strSortExpression = string.Empty;
        if (!string.IsNullOrEmpty(CurrentSortExpression))
        {
            strSortExpression += CurrentSortExpression + " " + sortType;
        }
        // Stored in ViewState so paging and other refreshes keep this order.
        SortJoinConditions = strSortExpression;

        ChangeHeaders();
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        InitGrid(1);
    }
    /// <summary>
    /// 改变表头的大小写
    /// </summary>
    private void ChangeHeaders()
    {
        // Bolds only the header whose SortExpression equals the current one and unbolds all
        // others.
        GridViewRow headerRow = gvTrackAndContactList.HeaderRow;
        for (int i = 0; i < headerRow.Cells.Count; i++)
        {
            DataControlFieldCell cell;
            if (headerRow.Cells[i] is DataControlFieldCell)
            {
                cell = ((DataControlFieldCell)headerRow.Cells[i]);

                System.Web.UI.WebControls.DataControlField field = cell.ContainingField;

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
    /// 重置排序表头
    /// </summary>
    private void ResetSort()
    {
        // Unbolds the first column matching the current expression, then clears the stored
        // expression and direction.
        foreach (DataControlField column in gvTrackAndContactList.Columns)
        {
            if (column.SortExpression == CurrentSortExpression)
            {
                column.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        CurrentSortExpression = null;
        ViewState["CurrentSortDirection"] = null;
    }

    #endregion
    #endregion
    #region 可通过查询来以公司或者售后客服来查询
    protected void SearchBtn_Click(object sender, EventArgs e)
    {
        // SearchCust is read and then removed from Session, so a later postback does not see it.
        if (Session["SearchCust"] != null)
        {
            Cust Custinfo = (Cust)Session["SearchCust"];

            Session.Remove("SearchCust");
        }
    }
    #endregion
    #region 拜访客户主题链接按钮实践（在此页面的模态窗口打开）
    /// <summary>
    /// 拜访客户主题链接按钮实践（在此页面的模态窗口打开）
    /// </summary>
    /// <param name="sender">对象</param>
    /// <param name="e">事件</param>
    protected void lbtnSubject_Click(object sender, EventArgs e)
    {
        // The dialog link posts back; the list is then refreshed from page 1 without changing the
        // sort.
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        InitGrid(1);

        
    }

    #endregion
    #region 是否搜索过
    ///根据搜索的情况判断是否重新绑定编辑添加和删除，是在搜索情况下执行重绑事件
    private bool ValidateIsSearch()
    {
        // hfIsSearch is a posted hidden field, so "1" set by btSearch_Click persists for all later
        // postbacks of the page.
        if (hfIsSearch.Value == "1")
        {
            return true;
        }
        return false;
    }
    #endregion
}
