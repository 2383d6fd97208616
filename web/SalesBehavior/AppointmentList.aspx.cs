/*
 * Code-behind for a page that lists appointment records in a paged, sortable grid. Rows can be
 * filtered through saved custom searches, checked rows can be deleted, and row links open dialogs
 * to view or edit an appointment or its customer. Page_Load sets up buttons and permissions on the
 * first request, may seed a filter from the query string, and binds the grid. Every postback
 * handler then rebuilds the grid through BindGridView, which caches the where clause and the
 * UpdateAuth, DelAuth and ShowAll permission flags in ViewState. RowDataBound and Condition read
 * those cached flags, and btnSearch_Click clears them so the next bind recomputes them.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Configuration;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using Lorrolio.CRMS.Entities; using Lorrolio.CRMS.Entities.CustomerResource; using Lorrolio.CRMS.BLL.CustomerResource; 
using Lorrolio.CRMS.Common;
using ValraLix;
using Lorrolio.CRMS.Entities.CustomSearch;
using Lorrolio.CRMS.BLL.CustomSearch;


using Lorrolio.CRMS.BLL.SalesBehavior;


using Lorrolio.CRMS.Entities.SystemSetting;  

public partial class SalesBehavior_AppointmentList : PageBase
{
    /// <summary>
    /// Reassigned in btnDelete_Click; BindGridView declares a local UserQuery with the same name
    /// that hides this field.
    /// </summary>
    AppointmentData Model = new AppointmentData();   // 查询    
    AppointmentBL ABL = new AppointmentBL();

    /// <summary>
    /// Used to load saved searches and user queries and to build conditions for this list.
    /// </summary>
    public int ModuleID = (int)ConstantEnum.UserControl.SalesBehaviorAppointment;    //module id

    /// <summary>
    /// Persisted in ViewState across postbacks and false when never set. When true, BindGridView
    /// queries even without advanced-search details. It is set by the "type" and "rmdType"
    /// query-string entry points and cleared by a search made with no saved search selected.
    /// </summary>
    protected bool fromFg
    {
        set
        {
            ViewState["FromFg"] = value;
        }
        get
        {
            if (ViewState["FromFg"] == null)
            {
                return false;
            }
            return Convert.ToBoolean(ViewState["FromFg"]);
        }
    }

    /// <summary>
    /// 初始化 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {

        // Runs on every request, postbacks included, so the dynamically generated search controls
        // exist before event handlers read their values.
        this.InitializePageRelatedCustomSearch(ModuleID, drpAllSearch);
        BindSearchControl();

        if (!IsPostBack)
        {
            this.hfLoad.Value = "1";
            this.hfModuleID.Value = ModuleID.ToString();

            // With a saved search preselected, a stale Session list is dropped so BindGridView
            // reads criteria from the generated search control instead.
            if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
            {
                this.Session["ListResult"] = null;
            }

            // Cleared here; btnAdvancedSearch_Click uses it to restore the dropdown selection.
            this.SearchSelectedValue = null;

            AuthorizationReview(ConstantEnum.UserControl.SalesBehaviorAppointment);

            InitMuti();

            // Client-side confirm before deleting; when ShowConfirm returns false the postback is
            // cancelled.
            btnDelete.Attributes["onclick"] = "return ShowConfirm('gvAppointMentList','" + this.GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + this.GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            btnDeleteUp.Attributes["onclick"] = "return ShowConfirm('gvAppointMentList','" + this.GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + this.GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";

            PageBase.ShowModalDialog2(btnNew, "SalesBehavior_Appointment", "SalesBehavior/AppointmentInfo.aspx" + "?op=new", 600, 390, true);
            PageBase.ShowModalDialog2(btnNewUp, "SalesBehavior_Appointment", "SalesBehavior/AppointmentInfo.aspx" + "?op=new", 600, 390, true);

            // The top and bottom copies of each button mirror the same permission check.
            this.btnNew.Visible = Authorization.Validate(this.UserInfo.USER_ID, ConstantEnum.UserControl.SalesBehaviorAppointment, ConstantEnum.Operate.Add);
            this.btnNewUp.Visible = this.btnNew.Visible;

            this.btnDelete.Visible = Authorization.Validate(this.UserInfo.USER_ID, ConstantEnum.UserControl.SalesBehaviorAppointment, ConstantEnum.Operate.Delete);
            this.btnDeleteUp.Visible = this.btnDelete.Visible;

            if (Request.QueryString.Count > 0)
            {
                this.hfLoad.Value = "1";
                #region 客户传过来的信息
                // Restricts the list to one customer. Single quotes are doubled so the key stays
                // inside the N'' literal, e.g. O'Neil becomes N'O''Neil'.
                if (Request.QueryString["custkey"] != null)
                {
                    string fkey = Request.QueryString["custkey"];
                    string whereClause = string.Format(" AND b.CUST_KEY = N'{0}' ", fkey.Replace("'", "''"));
                    ViewState["qryFilter"] = whereClause;
                    ViewState["UpdateAuth"] = Authorization.Validate(this.UserInfo.USER_ID, ConstantEnum.UserControl.SalesBehaviorAppointment, ConstantEnum.Operate.Modify) ? "1" : "0";
                    ViewState["DelAuth"] = Authorization.Validate(this.UserInfo.USER_ID, ConstantEnum.UserControl.SalesBehaviorAppointment, ConstantEnum.Operate.Delete) ? "1" : "0";
                    // Setting ShowAll here means BindGridView keeps these permission flags instead
                    // of recomputing them.
                    ViewState["ShowAll"] = Authorization.Validate(this.UserInfo.USER_ID, ConstantEnum.UserControl.TextTableVisitOrder, ConstantEnum.Operate.SpecialModify) ? "1" : "0";
                }
                #endregion

                // Shows the current employee's open appointments from today onward, sorted by
                // contact date. Because strWhere is now in ViewState, BindGridView uses it instead
                // of building one from the search.
                if (Request["type"] != null)
                {
                    fromFg = true;
                    ViewState["sortStr"] = " SA_CONTACT_DT ";

                    string sqlWhere = " where d.SRF_EMP_NO=N'" + UserInfo.EMP_EMP_NO + "' and SA_CONTACT_DT>=N'" + DateTime.Now.ToShortDateString() + "'  and SA_STATUS=0 and d.SRF_STATUS =0 ";
                    ViewState["strWhere"] = sqlWhere;
                }
                
            }
            BindGridView(1);
        }
        // Handlers added in code must be attached on every request, since ASP.NET does not keep
        // event subscriptions across postbacks.
        this.btnAdvancedSearch.Click += new EventHandler(btnAdvancedSearch_Click);
        this.drpAllSearch.SelectedIndexChanged += new EventHandler(drpAllSearch_SelectedIndexChanged);

        // The advanced search button appears only when the product version includes that feature.
        btnAdvancedSearch.Visible = Lorrolio.CRMS.BLL.SystemSetting.RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.AdvancedSearch);
    }

    /// <summary>
    /// 列表头多语言
    /// </summary>
    private void InitMuti()
    {
        // Indices 2 to 7 must match the grid's column order; columns 0 and 1 keep their existing
        // headers.
        this.gvAppointMentList.Columns[2].HeaderText = this.GetMutillanguage("SalesBehavior_Subject");
        this.gvAppointMentList.Columns[3].HeaderText = this.GetMutillanguage("CustomerResource_CustName");
        this.gvAppointMentList.Columns[4].HeaderText = this.GetMutillanguage("SalesBehavior_lblContact");
        this.gvAppointMentList.Columns[5].HeaderText = this.GetMutillanguage("SalesBehavior_Tel");
        this.gvAppointMentList.Columns[6].HeaderText = this.GetMutillanguage("SalesBehavior_PlannedTime");
        this.gvAppointMentList.Columns[7].HeaderText = this.GetMutillanguage("SalesBehavior_Visittype");
    }

    /// <summary>
    /// Refills the saved-search dropdown, restores the selection, rebuilds the search controls and
    /// runs the search. Since the sender is btnAdvancedSearch, btnSearch_Click keeps
    /// Session["ListResult"].
    /// </summary>
    private void btnAdvancedSearch_Click(object sender, EventArgs e)
    {
        this.BindDrpSearch();

        if (SearchSelectedValue != null)
        {
            // If the saved value is no longer listed, FindByValue returns null and IndexOf yields
            // -1.
            this.drpAllSearch.SelectedIndex = this.drpAllSearch.Items.IndexOf(this.drpAllSearch.Items.FindByValue(SearchSelectedValue));
        }
        else
        {
            this.drpAllSearch.ClearSelection();
        }

        BindSearchControl();

        btnSearch_Click(sender, e);

        // With no saved search selected, the generated criteria controls are removed after the
        // search.
        if (string.IsNullOrEmpty(this.drpAllSearch.SelectedValue))
        {
            this.GeneralSearchControl1.Controls.Clear();
        }
    }

    private void BindDrpSearch()
    {
        base.BindDrpSearch(this.ModuleID, this.drpAllSearch);
    }

    private void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindSearchControl();

        btnSearch_Click(sender, e);
    }

    private void BindSearchControl()
    {
        int queryID = Method.FixToInt(this.drpAllSearch.SelectedValue);

        // A query ID of 0 means no saved search is selected, so no search control is generated.
        if (queryID.Equals(0))
        {
            return;
        }

        UserQuery uq = new UserQueryBL().GetUserQuery(queryID, this.ModuleID, false);

        if (uq != null)
        {
            // The query is always rendered for the current user's employee number, whatever the
            // stored query holds.
            uq.EMP_NO = this.UserInfo.EMP_EMP_NO;
            GeneralSearchControl1.GenerateTable(uq);
        }

    }

    private void BindGridView(int currentIndex)
    {

        #region 获取搜索信息，转换Where语句，Input--ViewState，Output--Where
        int searchId = Method.FixToInt(this.drpAllSearch.SelectedValue);  //search value

        UserQuery Model = new UserQuery();  //search model

        // Criteria stored in Session take precedence over those read from the generated search
        // control.
        if (this.Session["ListResult"] != null)
        {
            Model.ListUserQueryDetail = this.Session["ListResult"] as List<UserQueryDetail>;
        }
        else
        {
            Model.ListUserQueryDetail = GeneralSearchControl1.ListResult;//高级搜索
        }
        // The model is passed by reference; Condition later reads its UQ_WhereString.
        ABL.GetCondition(ref Model, this.ModuleID);
        #endregion

        Model.PageIndex = currentIndex;
        Model.PageSize = PageBase.DefaultPageSize;

        // All three flags are written together, so checking ShowAll alone covers them. The custkey
        // entry point sets them beforehand, which keeps its values from being recomputed here.
        if (ViewState["ShowAll"] == null)
        {
            ViewState["UpdateAuth"] = Authorization.Validate(this.UserInfo.USER_ID, ConstantEnum.UserControl.SalesBehaviorAppointment, ConstantEnum.Operate.Modify) ? "1" : "0";
            ViewState["DelAuth"] = Authorization.Validate(this.UserInfo.USER_ID, ConstantEnum.UserControl.SalesBehaviorAppointment, ConstantEnum.Operate.Delete) ? "1" : "0";
            ViewState["ShowAll"] = Authorization.Validate(this.UserInfo.USER_ID, ConstantEnum.UserControl.TextTableVisitOrder, ConstantEnum.Operate.SpecialModify) ? "1" : "0";

        }

        string sortStr = "";
        if (ViewState["sortStr"] != null)
        {
            sortStr = ViewState["sortStr"].ToString();

        }
        string strWhere = "";
        // A cached clause is reused on paging, sorting and other rebinds so results stay
        // consistent. btnSearch_Click removes it to force a rebuild.
        if (ViewState["strWhere"] != null)
        {
            strWhere = ViewState["strWhere"].ToString();
        }
        else
        {
            // Reminder view, only on the first request: the current employee's open,
            // remind-flagged appointments whose reminder window has begun. Example: contact date
            // on the 10th with SR_BEF_DAY 3 gives the 7th, which is before tomorrow once today is
            // the 7th or later.
            if (Request.QueryString["rmdType"] != null && IsPostBack == false)
            {
                strWhere = " where 1=1 and SA_CONTACT_DT is not null and SA_CONTACT_DT<>''" +
                                       "and  sa_status=0 and d.SRF_STATUS = 0 and d.SRF_EMP_NO = N'" + this.UserInfo.EMP_EMP_NO + "' and SA_REMIND_FG=1 ";
                strWhere += " and  exists(select 1 from SETREMID where SR_ID=4 and  SR_FG=1 and dateadd(day,-SETREMID.SR_BEF_DAY,a.SA_CONTACT_DT) <'" + Method.FixToDateTime(DateTime.Now.AddDays(1)).ToShortDateString() + "') ";  ////在提醒前N天        
                fromFg = true;
            }
            else
            {
                // With hfLoad at "0", the list is further limited to records assigned to the
                // current employee.
                strWhere = Condition(Model);//高级搜索生成条件
                if (hfLoad.Value == "0")
                {
                    strWhere += " and d.SRF_EMP_NO=N'" + UserInfo.EMP_EMP_NO + "'";
                }
            }
            ViewState["strWhere"] = strWhere;
        }

        Model.where = strWhere;

        DataTable queryDataSet = new DataTable();
        bool queryFlag = false;

        // A query runs only with search details or fromFg; otherwise leftover generated controls
        // are cleared.
        if (Model.ListUserQueryDetail != null && Model.ListUserQueryDetail.Count > 0)
        {
            queryFlag = true;
        }
        else
        {
            this.GeneralSearchControl1.Controls.Clear();
        }

        // Without either flag an empty DataTable is bound, so the grid shows no rows. If the
        // condition is too long, the method returns before binding and the grid keeps its previous
        // content.
        if (fromFg || queryFlag)
        {
            if (!this.ConditionLengthIsValid(Model.where))
            {
                return;
            }

            // GetList takes the model by reference; RecordCount and PageIndex are read back from
            // it below.
            queryDataSet = ABL.GetList(ref Model, sortStr, this.UserInfo.EMP_EMP_NO);
        }

        //多语言
        GetMutillanguageDataTable(queryDataSet, "CDE_CODE_DESCR");

        #region BindToGrid
        gvAppointMentList.DataSource = queryDataSet;
        // Set before DataBind and set again afterwards from Model.PageIndex as returned by
        // GetList.
        pageItem.CurrentPageIndex = currentIndex;
        gvAppointMentList.DataBind();
        #endregion

        pageItem.RecordCount = Model.RecordCount;
        pageItem.PageSize = Model.PageSize;
        pageItem.CurrentPageIndex = Model.PageIndex;
        // The localized format receives the record count as {0} and the page count as {1}.
        pageItem.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pageItem.RecordCount, pageItem.PageCount);//自定义页码显示信息

        // The delete buttons are enabled according to the chkSelect checkboxes in the bound rows.
        btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvAppointMentList, "chkSelect");
        btnDeleteUp.Enabled = btnDelete.Enabled;
    }



    /// <summary>
    /// 高级搜索集团Where语句
    /// </summary>
    private string Condition(UserQuery uq)
    {
        // Starting with "where 1=1" lets every appended condition begin with "and". Example
        // without ShowAll: " where 1=1 " + search clause + " and
        // dbo.GetSRFEmpRel(d.SRF_KEY,N'E01')>0 ".
        string strWhere = "";
        strWhere += " where 1=1 ";
        if (uq != null && !string.IsNullOrEmpty(uq.UQ_WhereString))
        {
            strWhere += uq.UQ_WhereString;
        }

        // Requires ViewState["ShowAll"] to be set, which BindGridView does before calling this.
        bool ShowAll = this.ViewState["ShowAll"].ToString() == "1";

        if (!ShowAll)
        {
            strWhere += string.Format(" and dbo.GetSRFEmpRel(d.SRF_KEY,N'{0}')>0  ", UserInfo.EMP_EMP_NO);
        }
        return strWhere;

    }

    /// <summary>
    /// 行绑定事件用于控制编辑跳转页面和主题跳转页面
    /// </summary>
    protected void gvAppointMentList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Header, footer and pager rows are skipped.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            LinkButton lbtnSubject = e.Row.FindControl("lbtnSubject") as LinkButton;
            LinkButton custinfo = e.Row.FindControl("Custinfo") as LinkButton;
            Label Lkey = e.Row.FindControl("Lkey") as Label;
            Label lblRel = e.Row.FindControl("lblRel") as Label;
            Label custkey = e.Row.FindControl("custkey") as Label;
            Label chancestatus = e.Row.FindControl("chancestatus") as Label;
            CheckBox chkSelect = (CheckBox)e.Row.FindControl("chkSelect");

            // These flags were stored by BindGridView before DataBind raised this event.
            bool updateAuth = this.ViewState["UpdateAuth"].ToString() == "1";
            bool delAuth = this.ViewState["DelAuth"].ToString() == "1";
            // Editing needs Modify permission and a chancestatus of "0"; for example, a status of
            // "1" shows the greyed edit icon.
            if (!updateAuth || chancestatus.Text != "0")
            {
                ibtnEdit.Enabled = false;
                ibtnEdit.ImageUrl = "../images/disedit.png";
            }
            else
            {
                PageBase.ShowModalDialog2(ibtnEdit, "SalesBehavior_Appointment", "SalesBehavior/AppointmentInfo.aspx?op=edit&key=" + Lkey.Text.Trim(), 600, 400, true);
            }

            if (!delAuth)
            {
                chkSelect.Enabled = false;
            }
            // Without ShowAll, a customer the user is not related to (lblRel "0") gets a disabled
            // link whose text is converted to plain text.
            if (this.ViewState["ShowAll"].ToString() != "1" && lblRel.Text.Trim() == "0")
            {
                custinfo.Enabled = false;
                custinfo.Text = PageBase.HtmlEcodeToText(custinfo.Text);
            }
            else
            {
                PageBase.ShowModalDialog2(custinfo, "CustomerResource_CustomerInfo", "CustomerResource/EditCustInfo.aspx?op=view&custkey=" + custkey.Text.Trim(), 928, 712, true);
            }
            // The subject link always opens the read-only view dialog.
            PageBase.ShowModalDialog2(lbtnSubject, "SalesBehavior_Appointment", "SalesBehavior/AppointmentInfo.aspx?op=view&key=" + Lkey.Text.Trim(), 600, 400, true);
        }
    }

    /// <summary>
    /// 主题链接到相应的客户
    /// </summary>
    protected void btnCust_Click(object sender, EventArgs e)
    {
        // Takes the customer stored in Session["SearchCust"] and removes the entry.
        if (Session["SearchCust"] != null)
        {
            Cust custModel = (Cust)Session["SearchCust"];
            Session.Remove("SearchCust");
        }
    }

    /// <summary>
    /// 查询记录
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Keeps "0" and turns any other value into "1", preserving the query panel state.
        if (hiddisplay.Value == "0")
            hiddisplay.Value = "0";//查询面板
        else
            hiddisplay.Value = "1";

        // Only the advanced search button keeps the Session criteria; the dropdown and other
        // senders clear them.
        bool enforce = true;
        if (sender is System.Web.UI.WebControls.Button)
        {
            // A Button that is not a KYButton yields null here, so enforce stays true.
            Lorrolio.CRMS.Common.Controls.KYButton btn = sender as Lorrolio.CRMS.Common.Controls.KYButton;

            if (btn != null && btn.ID == "btnAdvancedSearch")
            {
                enforce = false;
            }
        }

        if (enforce)
        {
            this.Session.Remove("ListResult");
        }

        // With no saved search, fromFg is turned off, so a query runs only if search details
        // exist.
        if (string.IsNullOrEmpty(this.drpAllSearch.SelectedValue))
        {
            fromFg = false;
        }

        // Clearing the cached clause, sort and permission flags makes BindGridView rebuild all of
        // them from the current search.
        hfLoad.Value = "1";
        ViewState.Remove("strWhere");
        ResetSort();
        ViewState.Remove("UpdateAuth");
        ViewState.Remove("DelAuth");
        ViewState.Remove("ShowAll");

        hfIsSearch.Value = "1";
        BindGridView(1);

        // With exactly one result, both New buttons are rewired to open that record's view dialog
        // instead of a new record.
        if (pageItem.RecordCount == 1)
        {
            Label Lkey = (gvAppointMentList.Rows[0]).FindControl("Lkey") as Label;
            PageBase.ShowModalDialog(btnNew, "SalesBehavior_Appointment", "SalesBehavior/AppointmentInfo.aspx?op=view&key=" + Lkey.Text.Trim(), 600, 400, false);
            PageBase.ShowModalDialog(btnNewUp, "SalesBehavior_Appointment", "SalesBehavior/AppointmentInfo.aspx?op=view&key=" + Lkey.Text.Trim(), 600, 400, false);
        }
    }

    /// <summary>
    /// After an edit, search controls are rebuilt only when no search has been run. The sort is
    /// reset and the grid returns to page 1.
    /// </summary>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        if (ValidateIsSearch() == false)
        {
            BindSearchControl();
        }
        ResetSort();
        BindGridView(1);
    }

    /// <summary>
    /// 删除数据
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {

        // Only rows on the current grid page are examined, since those are the rows rendered with
        // checkboxes.
        Model = new AppointmentData();
        try
        {
            CheckBox chkSelect = new CheckBox();
            LinkButton lbtnSubject = new LinkButton();
            for (int i = 0; i < gvAppointMentList.Rows.Count; i++)
            {
                chkSelect = (CheckBox)gvAppointMentList.Rows[i].Cells[0].FindControl("chkSelect");
                if (chkSelect != null && chkSelect.Checked)
                {
                    lbtnSubject = gvAppointMentList.Rows[i].FindControl("lbtnSubject") as LinkButton;
                    Model.SA_KEY = ((Label)gvAppointMentList.Rows[i].FindControl("Lkey")).Text.Trim();

                    // Keys that no longer resolve to a record are skipped without deleting or
                    // logging.
                    if (ABL.GetModel(Model.SA_KEY) != null)
                    {
                        Model.SA_CONTACT_TITLE = lbtnSubject.Text.ToString();
                            
                        ABL.Delete(Model.SA_KEY);
                        // One business-log entry is written per deleted key.
                        WriteBusinessLog(ConstantEnum.LogClass.RDailyPlanService, Model.SA_KEY.ToString(), this.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Delete);
                    }
                }
            }
            if (ValidateIsSearch() == false)
            {
                BindSearchControl();
            }
            BindGridView(1);
        }
        catch (Exception ex)
        {
            // An exception stops the loop; remaining checked rows stay, and the grid is not
            // rebound in that case.
            WriteExceptionLog(ex);
        }
    }

    /// <summary>
    /// 新建记录
    /// </summary>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        // Runs after the new-record dialog closes, showing page 1 with the default sort.
        if (ValidateIsSearch() == false)
        {
            BindSearchControl();
        }
        ResetSort();
        BindGridView(1);
    }

    /// <summary>
    /// 拖动页码重绑
    /// </summary>
    protected void pageItem_PageChanged(object src, PageChangedEventArgs e)
    {
        // Keeps the current sort and the cached where clause while moving to the requested page.
        if (ValidateIsSearch() == false)
        {
            BindSearchControl();
        }
        BindGridView(e.NewPageIndex);
        pageItem.CurrentPageIndex = e.NewPageIndex;
    }

    /// <summary>
    /// 排序功能
    /// </summary>
    protected void gvAppointMentList_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Only expressions that belong to one of the grid's columns are accepted, so nothing else
        // reaches sortStr.
        if (!IsColumnSortExpression(e.SortExpression))
        {
            return;
        }

        //清除其他列的排序标识
        foreach (DataControlField field in gvAppointMentList.Columns)
        {
            //清除上一次排序的加粗
            if (field.SortExpression == hfSortField.Value)
            {
                field.HeaderStyle.Font.Bold = false;
            }
            if (field.SortExpression == e.SortExpression)
            {
                //加粗，显示正在按照此排序
                field.HeaderStyle.Font.Bold = true;
            }
        }

        // "0" means ascending and "1" descending. Example: the first click on SA_CONTACT_DT gives
        // "SA_CONTACT_DT"; a second click gives "SA_CONTACT_DT DESC ".
        if (hfSortField.Value == e.SortExpression)
        {
            //换排序方向
            hfSortDirection.Value = (hfSortDirection.Value == "0" ? "1" : "0");
        }
        else
        {
            //换排序字段
            hfSortField.Value = e.SortExpression;
            hfSortDirection.Value = "0";
        }

        string desc = "";
        if (this.hfSortDirection.Value == "1")
            desc = " DESC ";

        string sortStr = hfSortField.Value + desc;
        ViewState["sortStr"] = sortStr;
        if (ValidateIsSearch() == false)
        {
            BindSearchControl();
        }
        BindGridView(1);
    }

    /// <summary>
    /// The comparison is ordinal and case-sensitive; a null or empty expression is rejected.
    /// </summary>
    private bool IsColumnSortExpression(string sortExpression)
    {
        if (string.IsNullOrEmpty(sortExpression))
        {
            return false;
        }
        foreach (DataControlField field in gvAppointMentList.Columns)
        {
            if (string.Equals(field.SortExpression, sortExpression, StringComparison.Ordinal))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 重置列表头的排序标识
    /// </summary>
    private void ResetSort()
    {
        // Unbolds the previously sorted header, then clears the sort so BindGridView passes an
        // empty sort string.
        foreach (DataControlField field in gvAppointMentList.Columns)
        {
            //清除上一次排序的加粗
            if (field.SortExpression == hfSortField.Value)
            {
                field.HeaderStyle.Font.Bold = false;

                break;
            }
        }
        hfSortField.Value = "";
        this.hfSortDirection.Value = "0";
        ViewState["sortStr"] = "";
    }

    /// <summary>
    /// Rebinds page 1 keeping the current sort, rebuilding search controls only if no search has
    /// been run.
    /// </summary>
    protected void lbtnSubject_Click(object sender, EventArgs e)
    {
        if (ValidateIsSearch() == false)
        {
            BindSearchControl();
        }
        BindGridView(1);
    }

    /// <summary>
    /// Same rebind as the subject click, after the customer dialog.
    /// </summary>
    protected void Custinfo_Click(object sender, EventArgs e)
    {
        if (ValidateIsSearch() == false)
        {
            BindSearchControl();
        }
        BindGridView(1);
    }

    /// <summary>
    /// True only after btnSearch_Click has set hfIsSearch to "1".
    /// </summary>
    private bool ValidateIsSearch()
    {
        if (this.hfIsSearch.Value == "1")
        {
            return true;
        }
        return false;
    }
}
