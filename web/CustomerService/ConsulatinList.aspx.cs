/*
 * Lists advisory records in a paged, sortable grid, with search, delete and dialog-based view and
 * edit. Page_Load sets permissions, localized headers and dialog buttons on the first request,
 * then calls Initgrid. Initgrid builds a SQL filter from cached ViewState, saved search details in
 * Session["ListResult"] or the generated search control, and the user's permissions, then calls
 * bll.Get_ADV_List. Handlers share state through ViewState keys such as strWhere, sortStr,
 * sortjoinstr, ShowAll, IsSearch and recordCount, plus the hidden fields hfIsSearch and
 * hfSortField. Most postback handlers call ValidateIsSearch, rebuild the search controls when it
 * returns false, and then reload from page 1.
 */
using System;
using System.Data;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.CustomerService;
using Lorrolio.CRMS.Common;

using Lorrolio.CRMS.Entities.CustomerService;
using System.Collections.Generic;
using Lorrolio.CRMS.Entities;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;

using Lorrolio.CRMS.BLL.CustomSearch;
using Lorrolio.CRMS.Common.Controls;

public partial class CustomerService_ConsulatinList : PageBase
{
    /// <summary>
    /// One business-layer instance is shared by condition building, listing, single-record lookup
    /// and deletion.
    /// </summary>
    AdvisoriesBL bll = new AdvisoriesBL();

    /// <summary>
    /// Identifies the advisories module to custom search, the user query lookup, GetCondition and
    /// the hidden hfModuleID field.
    /// </summary>
    public int ModuleID = (int)ConstantEnum.UserControl.Advisories;

    /// <summary>
    /// 是否是从首页调用
    /// </summary>
    protected bool fromFg
    {
        get
        {
            // A missing key reads as false. Initgrid then runs the query only when search details
            // exist, so a plain first visit binds an empty grid.
            if (ViewState["FromFg"] == null)
                return false;
            else
                return Convert.ToBoolean(ViewState["FromFg"]);
        }
        set
        {
            ViewState["FromFg"] = value;
        }
    }

    #region 初始化

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so the generated search table exists again
        // before any event handler reads its values.
        base.InitializePageRelatedCustomSearch(ModuleID, this.drpAllSearch);

        BindSearchControl();
        if (!IsPostBack)
        {
            this.hfModuleID.Value = this.ModuleID.ToString();
            // When a saved query is preselected, the session-held details are dropped, so Initgrid
            // takes its details from GeneralSearchControl1 instead.
            if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
            {
                //清空搜索条件
                Session["ListResult"] = null;
            }
            this.SearchSelectedValue = null;
            AuthorizationReview(ConstantEnum.UserControl.Advisories);
            // The upper Create and Delete buttons mirror the visibility of the lower ones, which
            // comes from the user's Advisories permissions.
            btnNew.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.Advisories, ConstantEnum.Operate.Create);
            btnNewUp.Visible = btnNew.Visible;
            btnDelete.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.Advisories, ConstantEnum.Operate.Delete);
            btnDeleteUp.Visible = btnDelete.Visible;
            // The handler returns the ShowConfirm result, so a false answer on the client cancels
            // the delete postback.
            btnDelete.Attributes["onclick"] = "return ShowConfirm('" + gvRequest.ClientID + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            btnDeleteUp.Attributes["onclick"] = "return ShowConfirm('" + gvRequest.ClientID + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";

            //绑定多语言
            this.InitMuti();
            // Entry with a "type" query parameter presets sorting by create date. It also caches a
            // filter for status 1 records the user currently handles. fromFg makes Initgrid run
            // that filter even with no search details.
            if (Request.QueryString.Count != 0 && Request["type"] != null)
            {
                ViewState["sortStr"] = " ADV_CREATE_DT ";
                ViewState["sortcolunm"] = "ADV_CREATE_DT";
                // SqlValue doubles any single quote in the employee number before it is placed
                // inside the N'...' literal.
                string str = " AND ADV_CURRENT_PROC_BY=N'" + SqlValue(UserInfo.EMP_EMP_NO) + "' and ADV_STATUS = 1  ";
                //添加需要处理
                ViewState["strWhere"] = str;
                fromFg = true;
                
            }
            //绑定新增提示框;
            PageBase.ShowModalDialog2(this.btnNew, "CustomerService_CustomerRequest", "CustomerService/RequestInfo.aspx?op=new&reqKey=", 820, 801, true);
            PageBase.ShowModalDialog2(this.btnNewUp, "CustomerService_CustomerRequest", "CustomerService/RequestInfo.aspx?op=new&reqKey=", 820, 801, true);

            gvRequest.PageSize = UIHelper.DefaultPageSize;
            // BrindWhere adds its handler-only filter only when StartLoad is "1".
            ViewState["StartLoad"] = "0";
            this.Initgrid(1);

        }
        // These handlers are attached on every request, so the click and selection-change events
        // raised by a postback reach them.
        btnAdvancedSearch.Click += new EventHandler(btnAdvancedSearch_Click);
        drpAllSearch.SelectedIndexChanged += new EventHandler(drpAllSearch_SelectedIndexChanged);

        // Advanced search is shown only when the product version check allows the AdvancedSearch
        // feature.
        btnAdvancedSearch.Visible = Lorrolio.CRMS.BLL.SystemSetting.RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.AdvancedSearch);
    

    }
    private void InitMuti()
    {
        // Columns are addressed by position, so reordering the grid's columns in markup means
        // changing these indexes 2 to 8 as well.
        gvRequest.Columns[2].HeaderText = GetMutillanguage("CustomerService_No");
        gvRequest.Columns[3].HeaderText = GetMutillanguage("CustomerService_CustName");
        gvRequest.Columns[4].HeaderText = GetMutillanguage("CustomerService_RequestType");
        gvRequest.Columns[5].HeaderText = GetMutillanguage("CustomerService_RequestTime");
        gvRequest.Columns[6].HeaderText = GetMutillanguage("CustomerService_ProductName");
        gvRequest.Columns[7].HeaderText = GetMutillanguage("CustomerService_RequestSatus");
        gvRequest.Columns[8].HeaderText = GetMutillanguage("CustomerService_AskCreator");
    }

    /// <summary>
    /// 高级搜索按钮,切换搜索条件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void btnAdvancedSearch_Click(object sender, EventArgs e)
    {
        // Rebinds the saved-query dropdown and restores the stored selection by value; with no
        // stored value the selection is cleared.
        BindDrpSearch();
        if (this.SearchSelectedValue != null)
        {
            this.drpAllSearch.SelectedIndex = this.drpAllSearch.Items.IndexOf(drpAllSearch.Items.FindByValue(this.SearchSelectedValue));
        }
        else
        {
            this.drpAllSearch.ClearSelection();
        }
        BindSearchControl();
        // The sender is btnAdvancedSearch, so btSearch_Click keeps the session-held search details
        // instead of removing them.
        btSearch_Click(sender, e);
        //如果为空值，清除页面搜索框
        if (string.IsNullOrEmpty(this.drpAllSearch.SelectedValue))
        {
            // When no saved query is selected, the generated search inputs are removed so none
            // from an earlier query remain.
            this.GeneralSearchControl1.Controls.Clear();
        }

    }
    private void BindDrpSearch()
    {
        CustomSearchManager.BindDrpSearch(UserInfo, ModuleID, SearchSelectedValue, this.drpAllSearch);
    }

    /// <summary>
    /// 条件下拉内容改变
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindSearchControl();
        // The sender here is the dropdown, not a Button, so btSearch_Click also clears the
        // session-held details.
        btSearch_Click(sender, e);//加载了改条件后 立即查询
    }

    /// <summary>
    /// 载入搜索控件
    /// </summary>
    private void BindSearchControl()
    {
        int uqID = Method.FixToInt(this.drpAllSearch.SelectedValue);
        // A value of 0 means no saved query, and no search table is generated.
        if (uqID.Equals(0)) return;

        UserQuery userQuery = new UserQueryBL().GetUserQuery(uqID, ModuleID, false);
        if (userQuery != null)
        {
            //由于在画面上打开另一个高级搜索后，可能会造成Language有变化
            //所以要重新赋值，才可以用语言变化了的条件帅选
            userQuery.EMP_NO = UserInfo.EMP_EMP_NO;
            GeneralSearchControl1.GenerateTable(userQuery);
        }
    }

    /// <summary>
    /// 首页调转的处理
    /// </summary>
    /// <param name="uq"></param>
    /// <returns></returns>
    private string BrindWhere(UserQuery uq)
    {

        StringBuilder sb = new StringBuilder();

        // Users without the CustomerRequest QUERY permission are limited to records they currently
        // handle, but only when StartLoad is "1". For example, user E01 with UQ_WhereString " and
        // ADV_TYPE=2" gives " and ADV_CURRENT_PROC_BY=N'E01' and ADV_TYPE=2".
        if (!Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CustomerRequest, ConstantEnum.Operate.QUERY))
        {
            if (ViewState["StartLoad"] != null && ViewState["StartLoad"].ToString() == "1")
            {
                sb.AppendFormat(" and ADV_CURRENT_PROC_BY=N'{0}'", SqlValue(UserInfo.EMP_EMP_NO));
            }
        }
        // Each piece begins with " and", so the result is appended to a condition the list query
        // already has.
        if (uq != null && !string.IsNullOrEmpty(uq.UQ_WhereString))
            sb.Append(uq.UQ_WhereString);

        return sb.ToString();
    }

    #endregion

    #region 私有方法
    /// <summary>
    /// Reads the filter and sort state, queries one page, and binds the grid, delete buttons and
    /// pager. pageIndex is the page to show, and every caller except paging passes 1.
    /// </summary>
    private void Initgrid(int pageIndex)
    {
        int recordCount = 0;
        Method.FixToInt(drpAllSearch.SelectedValue);

        //通过唯一查询条件,得到查询条件和展示字段  
        UserQuery uq = new UserQuery();
        // Search details held in session take precedence over the current values of the generated
        // search control.
        if (Session["ListResult"] != null)
        {
            uq.ListUserQueryDetail = Session["ListResult"] as List<UserQueryDetail>;
        }
        else
        {
            uq.ListUserQueryDetail = this.GeneralSearchControl1.ListResult;
        }
        // uq is read afterwards for UQ_WhereString and UQ_JoinString, so this call must come
        // before BrindWhere and the join step.
        bll.GetCondition(uq, ModuleID);

        bool viewAll = false;
        // The ShowAll snapshot that btSearch_Click stores wins over a fresh permission check.
        if (ViewState["ShowAll"] != null)
        {
            viewAll = ViewState["ShowAll"].ToString() == "1";
        }
        else
        {
            viewAll = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CustomerRequest, ConstantEnum.Operate.QUERY);
        }
        string sortStr = "";
        if (ViewState["sortStr"] != null)
        {
            sortStr = ViewState["sortStr"].ToString();
        }

        string strWhere = "";
        // A cached filter is reused as is across postbacks. Handlers that need a new one remove it
        // (btSearch_Click) or null it (ValidateIsSearch) first.
        if (ViewState["strWhere"] != null)
        {
            strWhere = ViewState["strWhere"].ToString();
        }
        else
        {
            string empNo = SqlValue(UserInfo.EMP_EMP_NO);
            // Only on the first load does rmdType restrict the list to status 1 records handled by
            // the user.
            if (Request.QueryString["rmdType"] != null && !IsPostBack)
            {//首页来的参数
                fromFg = true;
                strWhere = " and ADV_STATUS=1  and ADV_CURRENT_PROC_BY='" + empNo + "'";
            }
            else
            {
                strWhere = BrindWhere(uq);
                // Without view-all, the filter keeps records the user handles or created. It also
                // keeps records handled or created by employees that V_GetAllRelEmp lists for the
                // user as dl_emp_no.
                if (!viewAll)
                {
                    strWhere += " and (ADV_CURRENT_PROC_BY='" + empNo + "'"
                        + " or ADV_CREATE_BY='" + empNo + "'"
                        + " or ADV_CURRENT_PROC_BY in (SELECT  EMP_EMP_NO from V_GetAllRelEmp  where dl_emp_no = '" + empNo + "')"
                        + " or ADV_CREATE_BY in (SELECT  EMP_EMP_NO from V_GetAllRelEmp  where dl_emp_no = '" + empNo + "') )";
                }
            }
            ViewState["strWhere"] = strWhere;
        }
        string sortjoinstr = "";//排序条件
        string strjoin = "";//查询条件
        if (uq != null && !string.IsNullOrEmpty(uq.UQ_JoinString))
        {
            strjoin += uq.UQ_JoinString;
        }
        // The join for the sort column comes first, then the query's own join. Sorting by
        // ADV_PROD_NAME, for example, gives the PRODUCT join followed by UQ_JoinString.
        if (ViewState["sortjoinstr"] != null)
        {
            sortjoinstr = ViewState["sortjoinstr"].ToString();
            sortjoinstr += strjoin;
        }
        else if (!string.IsNullOrEmpty(strjoin))
        {
            sortjoinstr += strjoin;
        }

        DataTable dt = new DataTable();
        //首页来的，要显示所有的
        bool searchFlag = false;
        if (uq.ListUserQueryDetail != null && uq.ListUserQueryDetail.Count > 0)
        {
            searchFlag = true;
        }
        else
        {
            this.GeneralSearchControl1.Controls.Clear();
        }
        // Without the home-page flag or search details, no query runs. An empty table is bound and
        // recordCount stays 0.
        if (fromFg || searchFlag)
        {
            //执行查询

            if (!ConditionLengthIsValid(strWhere))
            {
                return;
            }

            dt = bll.Get_ADV_List(PageBase.DefaultPageSize, pageIndex, ref recordCount, strWhere, "", sortjoinstr, sortStr);//查询条件,查询数据时可以得到记录数
        }

        gvRequest.DataSource = dt;
        // The count is stored before DataBind because gvRequest_RowDataBound reads it while the
        // rows bind.
        ViewState["recordCount"] = recordCount;
        gvRequest.DataBind();
        // Convert.ToBoolean on an int is true for any nonzero count, so export is enabled only
        // when records exist.
        btnExcel.Enabled = Convert.ToBoolean(recordCount);

        //批量删除所有按钮
        btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvRequest, "chbSelect")
                                        && Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.Advisories, ConstantEnum.Operate.Delete); ;
        // The upper delete button copies the lower one, which needs a usable chbSelect row and the
        // Delete permission.
        btnDeleteUp.Enabled = btnDelete.Enabled;

        //设置控件值
        pager.CurrentPageIndex = pageIndex;
        pager.PageSize = UIHelper.DefaultPageSize;
        pager.RecordCount = recordCount;
        // The localized paging text is filled with the record count and the pager's page count.
        pager.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pager.RecordCount, pager.PageCount);
    }

    /// <summary>
    /// 转义SQL字符串中的单引号
    /// </summary>
    private static string SqlValue(string value)
    {
        // Doubles single quotes so the value can sit inside a '...' SQL literal; for example
        // O'Neil becomes O''Neil. Null stays null.
        return value == null ? null : value.Replace("'", "''");
    }

    #endregion

    #region 事件

    #region 新增

    protected void btnNew_Click(object sender, EventArgs e)
    {
        // Same refresh as the other row actions: drop the cached filter if a search ran, or else
        // rebuild the search controls. Then reset sorting and reload page 1.
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        ResetSort();
        Initgrid(1);
    }

    #endregion

    #region 删除（对勾选框进行控件）
    protected void gvRequest_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            CheckBox chbSelect = e.Row.FindControl("chbSelect") as CheckBox;
            //获得隐藏的控件编号
            LinkButton lblinkCode = e.Row.FindControl("lbtnReqNo") as LinkButton;
            // The UPDATE permission is checked for each row, and rows without it get a disabled
            // edit icon.
            bool canOp=Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.Advisories, ConstantEnum.Operate.UPDATE);
            if(!canOp)
            {
                ibtnEdit.Enabled = false;
                ibtnEdit.ImageUrl = "~/images/disedit.png";
            }
            Label lblStatus = e.Row.FindControl("lblStatus") as Label;
            // Status is compared as text with the integer value of CONS_CLOSED. Closed rows lose
            // edit and selection, and only other rows get the edit dialog keyed by request number.
            if (lblStatus.Text.Trim() == ((int)ConstantEnum.advisoryStatus.CONS_CLOSED).ToString())
            {
                ibtnEdit.Enabled = false;
                chbSelect.Enabled = false;
                ibtnEdit.ImageUrl = "~/images/disedit.png";
            }
            else
            {
                PageBase.ShowModalDialog2(ibtnEdit, "CustomerService_CustomerRequest", "CustomerService/RequestInfo.aspx?op=edit&reqKey=" + lblinkCode.Text.Trim(), 820, 801, true);
            }

            Label lblEscOwner = e.Row.FindControl("lblEscOwner") as Label;
            // Only rows whose lblEscOwner equals the user's employee number can be selected for
            // deletion.
            if (lblEscOwner.Text != UserInfo.EMP_EMP_NO)
            {
                chbSelect.Enabled = false;
            }
            // IsSearch is "1" only while btSearch_Click runs Initgrid. With exactly one match, the
            // request number also gets a ShowModalDialog3 binding to the view page.
            if (ViewState["IsSearch"] != null && ViewState["IsSearch"].ToString() == "1" && ViewState["recordCount"] != null && Method.FixToInt(ViewState["recordCount"]) == 1)
            {//查询且只有一条记录的时候
                PageBase.ShowModalDialog3(lblinkCode, "CustomerService_CustomerRequest", "CustomerService/RequestInfo.aspx?op=view&reqKey=" + lblinkCode.Text.Trim(), 820, 801, false);
            }

            //单号打开新窗口添加
            PageBase.ShowModalDialog2(lblinkCode, "CustomerService_CustomerRequest", "CustomerService/RequestInfo.aspx?op=view&reqKey=" + lblinkCode.Text.Trim(), 820, 801, true);
        }
    }
    /// <summary>
    /// 删除按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        Advisories advisories = new Advisories();
        // A row without chbSelect ends the handler at once, with no grid reload.
        foreach (GridViewRow row in gvRequest.Rows)
        {
            CheckBox chbSelect = (CheckBox)row.FindControl("chbSelect");
            if (chbSelect == null) return;
            if (chbSelect.Checked)
            {
                LinkButton lbtnReqNo = (LinkButton)row.FindControl("lbtnReqNo");
                // Each checked record is fetched again so that its current status decides whether
                // it can be deleted.
                advisories = bll.GetModel(lbtnReqNo.Text);
                if (advisories != null)
                {
                    if (advisories.ADV_STATUS != (int)ConstantEnum.advisoryStatus.CONS_CLOSED)
                    {
                        if (bll.Delete(lbtnReqNo.Text))
                        {
                            // Attachments and the business log are handled only after a successful
                            // delete.
                            DelAttachments(lbtnReqNo.Text);
                            WriteBusinessLog(ConstantEnum.LogClass.Advisories, lbtnReqNo.Text, ConstantEnum.LogEditType.Delete);
                        }
                    }
                    else
                    {
                        // A closed record shows a warning and stops the loop. Rows after it are
                        // skipped, but deletions already made stay.
                        DisplayClientMessageByLanKey("COMMON_Message_StateChangedWarn");
                        break;
                    }
                }
            }
        }
        if (!this.ValidateIsSearch())
        {
            BindSearchControl();
        }
        Initgrid(1);
    }

    /// <summary>
    /// 删除服务请求相应附件
    /// </summary>
    /// <param name="requestno"></param>
    private void DelAttachments(string requestno)
    {
        try
        {
            Lorrolio.CRMS.BLL.SystemSetting.AttachmentBl attbll = new Lorrolio.CRMS.BLL.SystemSetting.AttachmentBl();
            // The attachment rows are read before DeleteRel so the file URLs are still known when
            // the files are removed.
            DataTable dt = attbll.GetItems(requestno, (int)ConstantEnum.UserControl.Advisories);

            attbll.DeleteRel(requestno, (int)ConstantEnum.UserControl.Advisories);

            string filePath = "";
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // File locations are UploadMapPath plus "/" plus AT_FILE_URL, and files that
                    // no longer exist are skipped.
                    filePath = base.UploadMapPath + "/" + dt.Rows[i]["AT_FILE_URL"].ToString();
                    if (File.Exists(filePath))
                    {
                        File.Delete(filePath);
                    }

                }
            }
        }
        catch (Exception exp)
        {
            // Errors are logged and not rethrown, so a failed attachment cleanup leaves the record
            // deletion in place.
            WriteExceptionLog(exp);
        }
    }

    #endregion

    #region 修改
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        ResetSort();
        Initgrid(1);
    }
    #endregion

    #region 查询
    protected void btSearch_Click(object sender, EventArgs e)
    {
        // Any value other than "0" becomes "1".
        if (hiddisplay.Value == "0")
            hiddisplay.Value = "0";
        else
            hiddisplay.Value = "1";
        bool cleanSearch = true;
        //只有按下查询按钮时才清空搜索条件
        if (sender is Button)
        {
            KYButton btn = sender as KYButton;
            if (btn != null && btn.ID == "btnAdvancedSearch")
            {
                cleanSearch = false;
            }
        }
        if (cleanSearch)
        {
            Session.Remove("ListResult");
        }
        if (string.IsNullOrEmpty(this.drpAllSearch.SelectedValue))
        {
            // With no saved query, the home-page flag is turned off, so Initgrid queries only when
            // search details exist.
            this.fromFg = false;//取消显示全部的查询
        }
        ViewState["StartLoad"] = "0";
        // IsSearch is set only for this Initgrid call and removed afterwards. Removing strWhere
        // forces the filter to be rebuilt, and ShowAll stores the permission result for later
        // postbacks.
        this.ViewState["IsSearch"] = "1";
        this.ViewState.Remove("strWhere");
        ResetSort();
        ViewState["ShowAll"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CustomerRequest, ConstantEnum.Operate.QUERY) ? "1" : "0";
        // Marks that a search has run, so later handlers go through ValidateIsSearch and rebuild
        // the filter.
        hfIsSearch.Value = "1";
        Initgrid(1);
        ViewState.Remove("IsSearch");
    }
    #endregion

    #region 导出
    protected void btnExcel_Click(object sender, EventArgs e)
    {
    }

    #endregion
    #region   查看
    protected void lbtnReqNo_Click(object sender, EventArgs e)
    {
        // Reloads page 1 and, unlike edit and new, keeps the current sort.
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        Initgrid(1);

    }
    #endregion

    #region 页码切换
    /// <summary>
    /// 页码递进
    /// </summary>
    /// <param name="src"></param>
    /// <param name="e"></param>
    protected void pager_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        if (!this.ValidateIsSearch())
        {
            BindSearchControl();
        }
        // The page number comes from the event, and the cached filter and sort are reused.
        pager.CurrentPageIndex = e.NewPageIndex;
        Initgrid(pager.CurrentPageIndex);
    }
    #endregion

    #region 排序
    protected void gvRequest_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Takes the bold header off the previous sort column and puts it on the clicked one.
        foreach (DataControlField child in gvRequest.Columns)
        {
            if (child.SortExpression == hfSortField.Value)
            {
                child.HeaderStyle.Font.Bold = false;
            }
            if (child.SortExpression == e.SortExpression)
            {
                child.HeaderStyle.Font.Bold = true;
            }
        }
        // Clicking the same column toggles between "0" (ascending) and "1" (descending), and a new
        // column starts ascending. Two clicks on ADV_DATE give "ADV_DATE DESC ".
        if (hfSortField.Value == e.SortExpression)
        {
            //如果是用户选择不同的列排序的话，默认为顺序排序（升序） 

            //如果是用户选择相同列排序且此排序是以升序排序的话（hfSortDirection.Value记录），则按降序排序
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

        //排序的关键是Asc的使用，在hfSortField.Value中记录排序字段
        string sortStr = GetSortColunm(hfSortField.Value) + sort;//aspx.cs页面对应字段需要用别名
        ViewState["sortStr"] = sortStr;

        string sortjoinstr = GetSortjoinstr(hfSortField.Value);
        ViewState["sortjoinstr"] = sortjoinstr;
        if (!this.ValidateIsSearch())
        {
            BindSearchControl();
        }
        //重新绑定数据
        Initgrid(1);
    }
    private void ResetSort()
    {
        // Only the current sort column's header is reset, and the loop stops at the first match.
        foreach (DataControlField child in gvRequest.Columns)
        {
            if (child.SortExpression == hfSortField.Value)
            {
                child.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        //排序默认值
        hfSortField.Value = "";
        hfSortDirection.Value = "0";
        // Empty strings, not null, are stored, so Initgrid sees no sort and no sort join.
        ViewState["sortStr"] = "";
        ViewState["sortjoinstr"] = "";
    }
    /// <summary>
    /// 处理字段所对应的表(用于内部排序)
    /// </summary>
    /// <param name="val"></param>
    /// <returns></returns>
    private string GetSortjoinstr(string val)
    {
        string str = string.Empty;
        // Base-table columns need no join, and an unknown field returns an empty string.
        switch (val.Trim().ToUpper())
        {
            case "ADV_KEY":
            case "ADV_CUST_NAME":
                break;
            case "ADV_TYPE_SORT":
                str = " LEFT JOIN CODE_DESCR a ON a.CDE_INT_TYP_CD='CCN_CONS_TYPE_CD' AND a.CDE_CODE = ADV_TYPE ";
                break;
            case "ADV_DATE":
                break;
            case "ADV_PROD_NAME":
                str = " LEFT JOIN PRODUCT p ON p.PROD_PROD_NO = ADV_PROD_CD ";
                break;
            case "ADV_STATUS_SORT":
                str = " LEFT JOIN CODE_DESCR b ON b.CDE_INT_TYP_CD='COMP_STATE_CD' AND b.CDE_CODE = ADV_STATUS ";
                break;
            case "ADV_CREATE_NAME":
                str = " LEFT JOIN EMPLOYEE emp ON emp.EMP_EMP_NO = ADV_CREATE_BY ";
                break;
        }
        return str;
    }

    /// <summary>
    /// 处理字段所对应的表(外部排序)
    /// </summary>
    /// <param name="val"></param>
    /// <returns></returns>
    private string GetSortColunm(string val)
    {
        string str = string.Empty;
        // Each case maps the sort field to the column or joined alias used in ORDER BY; unknown
        // fields return an empty string.
        switch (val.Trim().ToUpper())
        {
            case "ADV_KEY":
                 str = "ADV_KEY";
                break;
            case "ADV_CUST_NAME":
                str = "ADV_CUST_NAME";
                break;
            case "ADV_TYPE_SORT":
                str = "a.CDE_CODE_NUM";
                break;
            case "ADV_DATE":
                str = "ADV_DATE";
                break;
            case "ADV_PROD_NAME":
                str = "p.PROD_NAME";
                break;
            case "ADV_STATUS_SORT":
                str = "b.CDE_CODE_NUM";
                break;
            case "ADV_CREATE_NAME":
                str = "emp.EMP_NAME";
                break;
        }
        return str;
    }
    #endregion

    private bool ValidateIsSearch()
    {
        // Once a search has run, the cached filter is dropped so Initgrid rebuilds it, and the
        // method returns true. Callers rebuild the search controls only when it returns false.
        if (hfIsSearch.Value == "1")
        {
            ViewState["strWhere"] = null;
            return true;
        }
        return false;
    }

    #endregion
}
