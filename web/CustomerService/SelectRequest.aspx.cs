/*
 * Code-behind for a paged list of customer requests that doubles as a picker dialog, filtered by
 * the user's saved custom searches. Each request rebuilds the search controls and wires the
 * dropdown and advanced-search handlers; the search handlers clear the cached state and call
 * Initgrid. Initgrid builds a where clause once, keeps it in ViewState with the sort string, and
 * reuses both when paging, sorting or reloading after an edit or delete. Clicking a request number
 * stores that record in Session and closes the dialog with a true return value for the opener.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Security.Cryptography;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomerService;
using Lorrolio.CRMS.Common.Controls;
using System.Text;

public partial class CustomerService_SelectRequest : PageBase
{
    /// <summary>
    /// Business object shared by every handler here for listing, loading, deleting and building
    /// conditions for request records.
    /// </summary>
    Lorrolio.CRMS.BLL.CustomerService.AdvisoriesBL bll = new Lorrolio.CRMS.BLL.CustomerService.AdvisoriesBL(); //顾问BLL
    /// <summary>
    /// Module number passed to the custom-search helpers and written to hfModuleID so the saved
    /// searches match this list.
    /// </summary>
    public int ModuleID = 20010;//模块编号
    //高级查询条件
    public string Conditions
    {
        // Where clause built by GetConditions, cached across postbacks; empty means it must be
        // rebuilt on the next Initgrid.
        get
        {
            if (ViewState["Conditions"] != null)
            {
                return ViewState["Conditions"].ToString();
            }
            return string.Empty;
        }
        set
        {
            ViewState["Conditions"] = value;
        }
    }
    /// <summary>
    /// Order string in the form "column ASC" or "column DESC" passed to Get_ADV_List; empty when no
    /// column is sorted.
    /// </summary>
    public string SortConditions
    {
        get
        {
            if (ViewState["SortConditions"] != null)
            {
                return ViewState["SortConditions"].ToString();
            }
            return string.Empty;
        }
        set
        {
            ViewState["SortConditions"] = value;
        }
    }
    #region Property
    /// <summary>
    /// Last header clicked, used by gvRequest_Sorting to tell a repeated click on the same column
    /// from a new one.
    /// </summary>
    private string PrevSortExpression
    {
        get
        {
            if (ViewState["PrevSortExpression"] == null)
                return null;

            return (string)ViewState["PrevSortExpression"];
        }
        set
        {
            ViewState["PrevSortExpression"] = value;
        }
    }
    private string CurrentSortExpression
    {
        get
        {
            if (ViewState["CurrentSortExpression"] == null)
                return null;
            return (string)ViewState["CurrentSortExpression"];
        }
        set
        {
            ViewState["CurrentSortExpression"] = value;
        }
    }
    /// <summary>
    /// Reads as Ascending when nothing has been stored, including after ResetSort clears the key.
    /// </summary>
    private SortDirection CurrentSortDirection
    {
        get
        {
            if (ViewState["CurrentSortDirection"] == null)
                return SortDirection.Ascending;
            return (SortDirection)ViewState["CurrentSortDirection"];
        }
        set
        {
            ViewState["CurrentSortDirection"] = value;
        }
    }
    #endregion
    /// <summary>
    /// 页面加载事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, before postback events, so the dynamically generated search
        // controls exist again and can take back their posted values.
        InitializePageRelatedCustomSearch(ModuleID, drpAllSearch);
        BindSearchControl();
        if (!IsPostBack)
        {
            hfModuleID.Value = ModuleID.ToString();
            // On first load with a saved search already selected, conditions kept in Session by a
            // prior advanced search are dropped so the dropdown's search is used.
            if (!string.IsNullOrEmpty(this.drpAllSearch.SelectedValue))
            {
                Session["ListResult"] = null;
            }
            this.SearchSelectedValue = null;
            //判断授权
            this.AuthorizationReview(ConstantEnum.UserControl.GridViewRequest_CustomerRequest);
            //创建权限
            btnNew.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.GridViewRequest_CustomerRequest, ConstantEnum.Operate.Create);
            btnNewUp.Visible = btnNew.Visible;
            //删除权限
            btnDelete.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.GridViewRequest_CustomerRequest, ConstantEnum.Operate.Delete);
            btnDeleteUp.Visible = btnDelete.Visible;
            //--------多语言化
            this.btnDelete.Attributes["onclick"] = "return ShowConfirm('" + gvRequest.ClientID + "','" + this.GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            this.btnDeleteUp.Attributes["onclick"] = "return ShowConfirm('" + gvRequest.ClientID + "','" + this.GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            //模块启动--多语言化
            InitMuti();
            // Opened with a "type" query value, the page prepares a where clause for active items
            // assigned to the current employee.
            if (Request.QueryString.Count != 0 && Request["type"] != null)//代办事项
            {
                ViewState["sortStr"] = " ADV_CREATE_DT ";
                ViewState["sortcolunm"] = "ADV_CREATE_DT";
                // Single quotes in the employee number are doubled so the value stays inside the
                // SQL literal; a null number becomes an empty one.
                string strWhere = " AND ADV_CURRENT_PROC_BY=N'" + (UserInfo.EMP_EMP_NO ?? string.Empty).Replace("'", "''") + "' and ADV_STATUS = 1  ";
                ViewState["strWhere"] = strWhere;
            }
            // New-request dialog opens with an empty reqKey; the edit dialog in
            // gvRequest_RowDataBound passes the row's number instead.
            ShowModalDialog2(btnNew, "CustomerService_CustomerRequest", "CustomerService/RequestInfo.aspx?op=new&reqKey=", 820, 801, true);
            ShowModalDialog2(btnNewUp, "CustomerService_CustomerRequest", "CustomerService/RequestInfo.aspx?op=new&reqKey=", 820, 801, true);
            gvRequest.PageSize = UIHelper.DefaultPageSize;
            ViewState["StartLoad"] = "0";
            // First display; Conditions is empty here, so Initgrid calls GetConditions.
            Initgrid(1);
            // Both button pairs end the first load hidden, whatever the permission checks above
            // set.
            btnDelete.Visible = btnDeleteUp.Visible = false;
            btnNew.Visible = btnNewUp.Visible = false;
        }

        // Handlers attached in code are not kept between requests, so they are wired again on
        // every load, ahead of the postback event phase.
        btnAdvancedSearch.Click += new EventHandler(btnAdvancedSearch_Click);
        drpAllSearch.SelectedIndexChanged += new EventHandler(drpAllSearch_SelectedIndexChanged);

        //设置高级搜索是否显示
        btnAdvancedSearch.Visible = Lorrolio.CRMS.BLL.SystemSetting.RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.Custom_Search_Advanced);
    }
    /// <summary>
    /// 多语言模块启动
    /// </summary>
    private void InitMuti()
    {
        //报修单小排序--No
        this.gvRequest.Columns[2].HeaderText = GetMutillanguage("CustomerService_No");
        //客户名称--CustomerName
        this.gvRequest.Columns[3].HeaderText = GetMutillanguage("CustomerService_CustName");
        //询问类型--RequestType
        this.gvRequest.Columns[4].HeaderText = GetMutillanguage("CustomerService_RequestType");
        //询问需求日期--RequestTime
        this.gvRequest.Columns[5].HeaderText = GetMutillanguage("CustomerService_RequestTime");
        //产品--RequestProduct
        this.gvRequest.Columns[6].HeaderText = GetMutillanguage("CustomerService_ProductName");
        //询问状态--RequestSatus
        this.gvRequest.Columns[7].HeaderText = GetMutillanguage("CustomerService_RequestSatus");
        //询问建立者--AskCreator
        this.gvRequest.Columns[8].HeaderText = GetMutillanguage("CustomerService_AskCreator");
    }
    #region 按钮事件

    private void btnAdvancedSearch_Click(object sender, EventArgs e)
    {
        //选择高级搜索对应的自定义查询条件
        BindDrpSearch();
        // The advanced search leaves its choice in SearchSelectedValue; reselect it in the rebuilt
        // dropdown or clear the selection when there is none.
        if (SearchSelectedValue != null)
        {
            //重新赋值
            drpAllSearch.SelectedIndex = drpAllSearch.Items.IndexOf(drpAllSearch.Items.FindByValue(SearchSelectedValue));
        }
        else
        {
            drpAllSearch.ClearSelection();
        }

        BindSearchControl();
        // Runs the common search path; btnSearch_Click sees this KYButton's ID and keeps
        // Session["ListResult"].
        btnSearch_Click(sender, e);
    }
    /// <summary>
    /// 绑定自定义搜索
    /// </summary>
    private void BindDrpSearch()
    {
        Lorrolio.CRMS.BLL.CustomSearchManager.BindDrpSearch(UserInfo, ModuleID, SearchSelectedValue, drpAllSearch);
    }


    private void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindSearchControl();
        // With no saved search chosen the grid is emptied and hidden instead of queried.
        if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            this.btnSearch_Click(sender, e);
        }
        else
        {
            gvRequest.DataSource = null;
            gvRequest.DataBind();
            gvRequest.Visible = false;
        }
    }
    /// <summary>
    /// 生成控件
    /// </summary>
    private void BindSearchControl()
    {
        // A selected value that converts to 0 means no saved search, so no controls are generated.
        int selectIndex = Lorrolio.CRMS.Common.Method.FixToInt(drpAllSearch.SelectedValue);
        if (selectIndex.Equals(0)) { return; }
        Lorrolio.CRMS.BLL.CustomSearch.UserQueryBL userQproject = new Lorrolio.CRMS.BLL.CustomSearch.UserQueryBL();
        Lorrolio.CRMS.Entities.UserQuery uq = userQproject.GetUserQuery(selectIndex, ModuleID, false);
        if (uq != null)
        {
            // The query is stamped with the current employee number before the control builds its
            // input table.
            uq.EMP_NO = UserInfo.EMP_EMP_NO;
            GeneralSearchControl1.GenerateTable(uq);
        }
    }
    /// <summary>
    /// 初始化询问列表
    /// </summary>
    /// <param name="PageIndex"></param>
    private void Initgrid(int PageIndex)
    {
        int totalcount = 0;
        // Only rebuilt when empty, so paging and sorting reuse the clause of the last search;
        // btnSearch_Click clears it to force a rebuild.
        if (string.IsNullOrEmpty(Conditions))
        {
            Conditions = GetConditions();
        }

        if (!ConditionLengthIsValid(Conditions))
        {
            return;
        }

        DataTable dt = new DataTable();
        if (!ConditionLengthIsValid(Conditions))
        {
            return;
        }

        // Fetches one page and sets totalcount to the number of matching rows, which drives the
        // pager and the export button.
        dt = bll.Get_ADV_List(DefaultPageSize, PageIndex, ref totalcount, Conditions, string.Empty, string.Empty, SortConditions); //取得分页
        this.gvRequest.DataSource = dt;
        this.ViewState["recordCount"] = totalcount;
        this.gvRequest.DataBind();
        // Any nonzero total enables export; zero disables it.
        this.btnExcel.Enabled = Convert.ToBoolean(totalcount);
        // Delete stays enabled only when UIHelper accepts the grid's chbSelect boxes and the user
        // also holds delete rights.
        btnDelete.Enabled = btnDeleteUp.Enabled = UIHelper.CtrlDeleteBtnEnable(this.gvRequest, "chbSelect")
        && Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.GridViewRequest_CustomerRequest, ConstantEnum.Operate.Delete);
        this.pager.CurrentPageIndex = PageIndex;
        this.pager.PageSize = UIHelper.DefaultPageSize;
        this.pager.RecordCount = totalcount;
        // The localized pager text takes the record count as its first argument and the page count
        // as its second.
        this.pager.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), this.pager.RecordCount, this.pager.PageCount);
    }
    /// <summary>
    /// 生成查询条件
    /// </summary>
    /// <returns></returns>
    private string GetConditions()
    {
        StringBuilder Conditions = new StringBuilder();
        UserQuery userQuery = new UserQuery();
        // Conditions saved in Session by an advanced search take precedence over the search
        // control's current inputs.
        if (Session["ListResult"] != null)
        {
            userQuery.ListUserQueryDetail = Session["ListResult"] as List<UserQueryDetail>;
        }
        else
        {
            if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
                return " And 1=2 ";
            userQuery.ListUserQueryDetail = this.GeneralSearchControl1.ListResult;
        }
        //3生成Sql
        bll.GetCondition(userQuery, ModuleID);
        if (userQuery != null && !string.IsNullOrEmpty(userQuery.UQ_WhereString))
        {
            Conditions.Append(userQuery.UQ_WhereString);
        }
        this.Conditions = Conditions.ToString();
        return Conditions.ToString();
    }
    /// <summary>
    /// 新建事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        ResetSort();
        Initgrid(1);
    }
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvRequest_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Header, footer and pager rows have no request controls, so only data rows are processed.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            //获取修改按钮
            ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            //获取选择按钮
            CheckBox chbSelect = e.Row.FindControl("chbSelect") as CheckBox;
            //获取询问号
            LinkButton lbtnReqNo = e.Row.FindControl("lbtnReqNo") as LinkButton;
            //修改权限
            bool update = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.GridViewRequest_CustomerRequest, ConstantEnum.Operate.Edit);
            // Without edit rights the edit button is disabled and shows the grey image.
            if (!update)
            {
                ibtnEdit.Enabled = false;
                ibtnEdit.ImageUrl = "~/images/disedit.png";
            }
            Label lblStatus = e.Row.FindControl("lblStatus") as Label;
            // Status "2" rows can be neither edited nor selected for deletion; other rows get an
            // edit dialog keyed by their request number.
            if (lblStatus.Text.Trim() == "2")//已完成 不可修改 不可删除
            {
                ibtnEdit.Enabled = false;
                chbSelect.Enabled = false;
                ibtnEdit.ImageUrl = "~/images/disedit.png";
            }
            else
            {
                ShowModalDialog2(ibtnEdit, "CustomerService_CustomerRequest", "CustomerService/RequestInfo.aspx?op=edit&reqKey=" + lbtnReqNo.Text.Trim(), 820, 801, true);
            }
            Label lblEscOwner = e.Row.FindControl("lblEscOwner") as Label;
            // Rows owned by another employee can't be selected, which keeps them out of
            // btnDelete_Click's checked set.
            if (lblEscOwner.Text != UserInfo.EMP_EMP_NO)//客户询问不属于当前用户时，复选框不可用 不可删除
            {
                chbSelect.Enabled = false;
            }
            var recordCount = this.ViewState["recordCount"];
            // IsSearch is only set while btnSearch_Click runs Initgrid, so this branch is reached
            // just for search-driven binds.
            if (this.ViewState["IsSearch"] != null && this.ViewState["IsSearch"].ToString() == "1" && this.ViewState["recordCount"] != null)
            {
                int currentDataCount = Lorrolio.CRMS.Common.Method.FixToInt(recordCount);
            }
        }
    }
    /// <summary>
    /// 删除事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        Advisories adv = new Advisories();
        foreach (GridViewRow row in this.gvRequest.Rows)
        {
            // A row without the checkbox ends the handler at once, with no grid reload.
            CheckBox chbox = (CheckBox)row.FindControl("chbSelect");//选择
            if (chbox == null)
            {
                return;
            }
            if (chbox.Checked)//已选择
            {
                LinkButton lbtnReqNo = (LinkButton)row.FindControl("lbtnReqNo");//询问号
                // The status is read again from the database, since the grid may be stale.
                adv = bll.GetModel(lbtnReqNo.Text);//取得客服询问信息
                if (adv != null)
                {
                    // Status 2 rows are skipped with a warning and the loop stops; rows already
                    // deleted stay deleted and later checked rows are left.
                    if (adv.ADV_STATUS != 2)//询问状态不等于"已经完成"
                    {
                        // Attachments are removed and the log is written only when the record
                        // delete succeeds.
                        if (bll.Delete(lbtnReqNo.Text))//删除成功后删除附件记录及附件
                        {
                            DelAttachments(lbtnReqNo.Text);
                            WriteBusinessLog(ConstantEnum.LogClass.CustomerService, lbtnReqNo.Text, ConstantEnum.LogEditType.Delete);//写入删除日志
                        }
                    }
                    else
                    {
                        DisplayClientMessageByLanKey("COMMON_Message_StateChangedWarn");
                        break;
                    }
                }
            }
        }
        // Reloads page 1 with the cached conditions and sort.
        Initgrid(1);
    }
    /// <summary>
    /// 删除关系都附件
    /// </summary>
    /// <param name="requestno"></param>
    private void DelAttachments(string requestno)
    {
        try
        {
            Lorrolio.CRMS.BLL.SystemSetting.AttachmentBl attbll = new Lorrolio.CRMS.BLL.SystemSetting.AttachmentBl();
            // Attachment rows are read before their links are deleted, because the file paths are
            // needed afterwards.
            DataTable atts = attbll.GetItems(requestno, (int)ConstantEnum.AttachmentTypeEnum.Request);
            attbll.DeleteRel(requestno, (int)ConstantEnum.AttachmentTypeEnum.Request);
            string filepath = "";
            if (atts.Rows.Count > 0)
            {
                for (int i = 0; i < atts.Rows.Count; i++)
                {
                    // Each stored URL is joined to UploadMapPath; files already gone are skipped.
                    filepath = this.UploadMapPath + "/" + atts.Rows[i]["AT_FILE_URL"].ToString();
                    if (System.IO.File.Exists(filepath))
                    {
                        System.IO.File.Delete(filepath);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Errors are logged and swallowed, so one failed attachment cleanup does not stop
            // btnDelete_Click's loop.
            this.WriteExceptionLog(ex);
        }
    }
    /// <summary>
    /// 修改事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        ResetSort();
        Initgrid(1);
    }
    /// <summary>
    /// 搜索事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Clears every cached filter and sort so Initgrid builds fresh conditions from the current
        // inputs.
        ViewState["StartLoad"] = "0";
        ViewState["IsSearch"] = "1";
        this.ViewState.Remove("strWhere");
        ResetSort();
        Conditions = string.Empty;
        SortConditions = string.Empty;
        this.hfIsSearch.Value = "1";

        bool isDeleteSearch = true;
        // Only the advanced-search button keeps Session["ListResult"]; the dropdown path passes a
        // DropDownList and so clears it.
        if (sender is Button)//若是Button,则查看当前按钮是否为btnAdvancedSearch
        {
            KYButton btn = sender as KYButton;
            if (btn != null && btn.ID == "btnAdvancedSearch")//若是高级搜索,将不删除之前SESSION里保存的值
            {
                isDeleteSearch = false;
            }
        }
        if (isDeleteSearch)
        {
            Session.Remove("ListResult");//清除SESSION
        }

        Initgrid(1);
        // IsSearch lasts only for this bind, so later paging binds skip the search branch in
        // gvRequest_RowDataBound.
        ViewState.Remove("IsSearch");
    }
    /// <summary>
    /// 导出事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnExcel_Click(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// 询问号链接事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbtnReqNo_Click(object sender, EventArgs e)
    {
        LinkButton lbtnReqNo = sender as LinkButton;
        // A record deleted meanwhile returns null; the list is then refreshed and the dialog stays
        // open.
        Advisories advice = bll.GetModel(lbtnReqNo.Text);
        if (advice == null)
        {
            Initgrid(1);
            return;
        }
        // The loaded record is handed to the opener through Session under "Advisor".
        Session["Advisor"] = advice;
        //点击询问号词条时关闭模态窗口给父窗口传值
        ExecuteClientFunction("window.returnValue=true;window.close()");
    }
    /// <summary>
    /// 分页事件
    /// </summary>
    /// <param name="src"></param>
    /// <param name="e"></param>
    protected void pager_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // The pager's new index is stored first, then the same page number is fetched with the
        // cached conditions and sort.
        pager.CurrentPageIndex = e.NewPageIndex;
        Initgrid(pager.CurrentPageIndex);
    }
    #endregion

    #region GridView排序事件
    /// <summary>
    /// 界面gvRequest表头点击事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvRequest_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Clicking the same header twice sorts it descending and clears the memory, so a third
        // click starts ascending again. Example: "ADV_NO" then "ADV_NO" gives "ADV_NO ASC" then
        // "ADV_NO DESC".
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
        string TmpSortDirection = CurrentSortDirection == SortDirection.Ascending ? "ASC" : "DESC";
        string TmpSortExpression = string.Empty;
        if (!string.IsNullOrEmpty(CurrentSortExpression))
        {
            // A null or empty expression leaves SortConditions empty, so the list is fetched
            // without an order string.
            TmpSortExpression = CurrentSortExpression + " " + TmpSortDirection;
        }


        SortConditions = TmpSortExpression;
        ChangeHeaders();
        // Sorting always returns to page 1.
        Initgrid(1);
    }

    /// <summary>
    /// 改变表头的样式，当前排序列表头显示为粗体
    /// </summary>
    private void ChangeHeaders()
    {
        GridViewRow TmpGridViewRow = this.gvRequest.HeaderRow;

        for (int i = 0; i < TmpGridViewRow.Cells.Count; i++)
        {
            if (TmpGridViewRow.Cells[i] is DataControlFieldCell)
            {
                DataControlField TmpDataControlField = ((DataControlFieldCell)TmpGridViewRow.Cells[i]).ContainingField;

                // Only the column whose SortExpression equals the current one is bold; every other
                // sortable header is reset.
                if (TmpDataControlField.SortExpression != null && TmpDataControlField.SortExpression == CurrentSortExpression)
                {
                    TmpDataControlField.HeaderStyle.Font.Bold = true;
                }
                else
                {
                    TmpDataControlField.HeaderStyle.Font.Bold = false;
                }
            }
        }
    }

    /// <summary>
    /// 排序列重置
    /// </summary>
    private void ResetSort()
    {
        foreach (DataControlField SingleField in this.gvRequest.Columns)
        {
            // Only the first column with the current expression is un-bolded before the sort state
            // is cleared.
            if (SingleField.SortExpression == CurrentSortExpression)
            {
                SingleField.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        CurrentSortExpression = null;
        // Removing the stored direction makes CurrentSortDirection read as Ascending again.
        ViewState["CurrentSortDirection"] = null;
        SortConditions = string.Empty;
    }
    #endregion

    /// <summary>
    /// 获取当前项目对应的Profile实例，以强类型方式访问
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile
    {
        // Hides the base Profile with a cast to DefaultProfile; an incompatible profile type
        // throws on access.
        get { return ((System.Web.Profile.DefaultProfile)base.Context.Profile); }
    }
    /// <summary>
    /// 获取当前项目对应的实例，以强类型方式访问
    /// </summary>
    protected new ASP.Global ApplicationInstance
    {
        // Hides the base ApplicationInstance with a cast to the site's Global class.
        get { return ((ASP.Global)base.Context.ApplicationInstance); }
    }
}
