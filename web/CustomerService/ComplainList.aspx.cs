/*
 * Code-behind for a page that lists customer complaints in a paged, sortable grid and lets
 * permitted users create, open, edit and delete them. Page_Load sets up saved searches and
 * permissions, and BindGrid builds a SQL filter from the search controls and the user's rights.
 * That filter is cached in ViewState["strWhere"] until a search or sort clears it. Sorting stores
 * an ORDER BY column and any JOIN it needs in ViewState, and BindGrid reads both. The grid is only
 * queried when search conditions exist or fromFg is set; otherwise it binds an empty table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.CustomerService;
using Lorrolio.CRMS.Entities.CustomerService;
using Lorrolio.CRMS.Common;
using System.Data;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.BLL.CustomSearch;

public partial class CustomerService_ComplainList : PageBase
{
    /// <summary>
    /// Business-layer object shared by BindGrid, row deletion and model lookup for the whole
    /// request.
    /// </summary>
    ComplainBL complaintBl = new ComplainBL();
    /// <summary>
    /// Module number used for saved searches, condition building and hfModuleID on the client.
    /// </summary>
    public int ModuleID = Convert.ToInt32(ConstantEnum.UserControl.ComplainList);

    /// <summary>
    /// Kept in ViewState so it survives postbacks and defaults to false when unset. While true,
    /// BindGrid queries even with no search conditions.
    /// </summary>
    protected bool fromFg
    {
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

    #region Page Event
    protected void Page_Load(object sender, EventArgs e)
    {

        // A negative expiry makes the browser refetch the list instead of showing a cached copy.
        Response.Expires = -1;
        // Runs on every request, postbacks included, so the dropdown and the generated search
        // controls exist before postback events are raised.
        InitializePageRelatedCustomSearch(ModuleID, drpAllSearch);
        BindSearchControl();
        if (!IsPostBack)
        {
            hfModuleID.Value = ModuleID.ToString();

            // A saved search preselected in the dropdown makes any advanced-search result left in
            // Session stale, so it is dropped.
            if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
            {
                Session["ListResult"] = null;
            }
            SearchSelectedValue = null;
            AuthorizationReview(ConstantEnum.UserControl.ComplainList);
            InitMuti();
            ShowModalDialog2(btnNew, "CustomerService_Complaint", "CustomerService/ComplainInfo.aspx?op=new", 800, 700);
            ShowModalDialog2(btnNewUp, "CustomerService_Complaint", "CustomerService/ComplainInfo.aspx?op=new", 800, 700);
            btnNew.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.ComplainList, ConstantEnum.Operate.Add_A);
            btnNewUp.Visible = btnNew.Visible;
            btnDelete.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.ComplainList, ConstantEnum.Operate.Del_D);
            btnDeleteUp.Visible = btnDelete.Visible;
            btnDelete.Attributes["onclick"] = "return ShowConfirm('gvComplaint','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            btnDeleteUp.Attributes["onclick"] = "return ShowConfirm('gvComplaint','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            // Any request with a "type" parameter preloads open complaints (status 1) assigned to
            // the signed-in employee, newest created first. fromFg forces the query to run without
            // search conditions.
            if (Request.QueryString.Count > 0 && Request["type"] != null)
            {
                ViewState["sortStr"] = " CLP_CREATE_DT ";
                ViewState["sortcolunm"] = "CLP_CREATE_DT";
                string strWhere = " AND CLP_CURRENT_PROC_BY=N'" + EscapeSql(UserInfo.EMP_EMP_NO) + "' and CLP_STATUS = 1  ";
                fromFg = true;
                ViewState["strWhere"] = strWhere;

            }
            // hfLoad "1" keeps BindGrid from adding its own current-processor filter when it
            // builds a fresh condition.
            hfLoad.Value = "1";
            BindGrid(1);
        }
        // These handlers are attached in code, so they must be attached again on each request for
        // their postback events to fire.
        btnAdvancedSearch.Click += new EventHandler(btnAdvancedSearch_Click);
        drpAllSearch.SelectedIndexChanged += new EventHandler(drpAllSearch_SelectedIndexChanged);
        btnAdvancedSearch.Visible = Lorrolio.CRMS.BLL.SystemSetting.RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.EmailSearchAdvanced);
    }

    /// <summary>
    /// Column indexes 2 to 8 must match the grid's column order in the markup.
    /// </summary>
    private void InitMuti()
    {
        gvComplaint.Columns[2].HeaderText = GetMutillanguage("CustomerService_ComplaintNo");
        gvComplaint.Columns[3].HeaderText = GetMutillanguage("CustomerResource_CustName");
        gvComplaint.Columns[4].HeaderText = GetMutillanguage("CustomerService_ComplainType");                 
        gvComplaint.Columns[5].HeaderText = GetMutillanguage("CustomerService_ComplaintObject");               
        gvComplaint.Columns[6].HeaderText = GetMutillanguage("CustomerService_ComplaintTime");           
        gvComplaint.Columns[7].HeaderText = GetMutillanguage("CustomerService_Status");                        
        gvComplaint.Columns[8].HeaderText = GetMutillanguage("CustomerService_AskCreator");                 
        
    }
    /// <summary>
    /// Rebuilds the saved-search list, restores the previous choice or clears it, and then runs a
    /// normal search. If no saved search is chosen, the generated controls are removed.
    /// </summary>
    void btnAdvancedSearch_Click(object sender, EventArgs e)
    {
        BindDrpSearch();
        if (SearchSelectedValue != null)
        {
            // FindByValue returns null for a missing value, IndexOf then gives -1, and that clears
            // the selection.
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

    private void BindDrpSearch()
    {
        CustomSearchManager.BindDrpSearch(UserInfo, ModuleID, SearchSelectedValue, drpAllSearch);
    }
    /// <summary>
    /// Picking another saved search regenerates its input controls and searches at once.
    /// </summary>
    void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindSearchControl();
        btnSearch_Click(sender, e);
    }

    /// <summary>
    /// A selected value of 0, which FixToInt also returns for empty input, means no saved search,
    /// so no controls are generated.
    /// </summary>
    private void BindSearchControl()
    {
        int searchId = Method.FixToInt(drpAllSearch.SelectedValue);
        if (searchId.Equals(0))
        {
            return;
        }
        UserQueryBL ubl = new UserQueryBL();
        UserQuery uq = ubl.GetUserQuery(searchId, ModuleID, false);
        if (uq != null)
        {
            // The query definition is stamped with the current employee before the controls are
            // generated from it.
            uq.EMP_NO = UserInfo.EMP_EMP_NO;
            GeneralSearchControl1.GenerateTable(uq);
        }
    }
    #endregion
    #region Private Method
    /// <summary>
    /// Builds the filter, join and sort, runs the paged query and fills the grid and pager. The
    /// query runs only when fromFg is true or search conditions exist.
    /// </summary>
    private void BindGrid(int pageIndex)
    {
        int recordCount = 0;
        Method.FixToInt(drpAllSearch.SelectedValue);
        UserQuery uq = new UserQuery();
        //高级搜索时，会将结果放入session，此时使用session
        if (Session["ListResult"] != null)
        {
            // Session holds advanced-search conditions. Without them, the conditions come from the
            // generated search controls.
            uq.ListUserQueryDetail =
                Session["ListResult"] as List<UserQueryDetail>;
        }
        else
        {
            uq.ListUserQueryDetail = GeneralSearchControl1.ListResult;

        }
        // GetCondition works on uq, whose UQ_WhereString and UQ_JoinString are read below.
        complaintBl.GetCondition(uq, ModuleID);
        //确认是否有查看所有客户申请的权限
        bool showAll = false;
        // ViewState["ShowAll"] is set by btnSearch_Click. Before any search, the permission is
        // checked directly.
        if (ViewState["ShowAll"] != null)
        {
            showAll = ViewState["ShowAll"].ToString() == "1";
        }
        else
        {
            showAll = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.ViewAllComplain, ConstantEnum.Operate.View_R);
        }


        // Despite its name, this holds the ORDER BY column with an optional " DESC " taken from
        // ViewState["sortStr"].
        string sortDirection = "";
        if (ViewState["sortStr"] != null)
        {
            sortDirection = ViewState["sortStr"].ToString();

        }
        string strWhere = "";

        // A cached filter is reused as is, so paging and refreshes keep the same rows until the
        // cache is removed.
        if (ViewState["strWhere"] != null)
        {
            strWhere = ViewState["strWhere"].ToString();
        }
        else
        {
            StringBuilder sbWhere = new StringBuilder();
            if (uq != null && !string.IsNullOrEmpty(uq.UQ_WhereString))
            {
                sbWhere.Append(uq.UQ_WhereString);
            }
            // hfLoad "0" adds a filter for complaints currently processed by the signed-in
            // employee.
            if (hfLoad.Value == "0")
            {
                sbWhere.AppendFormat(" AND C.CLP_CURRENT_PROC_BY =N'{0}' ", EscapeSql(UserInfo.EMP_EMP_NO));
            }

            #region 不是从日程提醒来的，按用户权限过滤数据，否则提示那条记录

            // On the first load from a reminder link ("rmdType"), both branches set the same
            // filter: open complaints assigned to the current employee. The conditions collected
            // in sbWhere are not used.
            if (Request.QueryString["rmdType"] != null && !IsPostBack)
            {
                //日程提醒
                fromFg = true;
                if (showAll)
                {
                    strWhere = " and CLP_STATUS=1  and CLP_CURRENT_PROC_BY='" + EscapeSql(UserInfo.EMP_EMP_NO) + "'";
                }
                else
                {
                    strWhere = " and CLP_STATUS=1  and CLP_CURRENT_PROC_BY='" + EscapeSql(UserInfo.EMP_EMP_NO) + "'";
                }
            }
            else
            {

                strWhere = sbWhere.ToString();
                // Users without view-all rights see only complaints they created or currently
                // process, or that belong to employees linked to them in V_GetAllRelEmp.
                if (!showAll)
                {
                    string empNo = EscapeSql(UserInfo.EMP_EMP_NO);
                    strWhere += " and (CLP_CURRENT_PROC_BY='" + empNo + "' or CLP_EMP_NO='" + empNo + "' or CLP_CURRENT_PROC_BY in (SELECT  EMP_EMP_NO from V_GetAllRelEmp  where dl_emp_no = '" + empNo + "') or CLP_EMP_NO in (SELECT  EMP_EMP_NO from V_GetAllRelEmp  where dl_emp_no = '" + empNo + "') )";
                }
            }
            #endregion
            // The built filter is cached. btnSearch_Click and searched sorts remove it to force a
            // rebuild.
            ViewState["strWhere"] = strWhere;
        }

        string sortString = "";
        string joinstr = "";
        if (uq != null && !string.IsNullOrEmpty(uq.UQ_JoinString))
        {
            joinstr = uq.UQ_JoinString;
        }

        // The sort join from gvComplaint_Sorting comes first, then the join from the search
        // conditions. An empty string from ResetSort still takes this branch.
        if (ViewState["sortjoinstr"] != null)
        {
            sortString = ViewState["sortjoinstr"].ToString();
            sortString += joinstr;
        }
        else if (!string.IsNullOrEmpty(joinstr))
        {
            sortString += joinstr;
        }

        DataTable dt = new DataTable();
        bool hasCond = false;
        // With no conditions the generated search controls are removed, and the grid binds an
        // empty table unless fromFg is set.
        if (uq.ListUserQueryDetail != null && uq.ListUserQueryDetail.Count > 0)
        {
            hasCond = true;
        }
        else
        {
            GeneralSearchControl1.Controls.Clear();
        }
        //if one is there is condition,do search
        if (fromFg || hasCond)
        {
            // If the filter is too long, the method returns before binding, so the grid and pager
            // keep their last state.
            if (!ConditionLengthIsValid(strWhere))
            {
                return;
            }
            // The query fills recordCount by ref. When no query runs it stays 0, which the pager
            // then shows.
            dt = complaintBl.Get_CLP_List(DefaultPageSize, pageIndex, ref recordCount, strWhere, "", sortString, sortDirection);
        } 
        gvComplaint.DataSource = dt;
        gvComplaint.DataBind();
        btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvComplaint, "chkSelect");
        btnDeleteUp.Enabled = btnDelete.Enabled;
        //分页
        pager.PageSize = DefaultPageSize;
        pager.CurrentPageIndex = pageIndex;
        pager.RecordCount = recordCount;
        // The localized paging text takes the record count and page count as arguments 0 and 1.
        pager.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pager.RecordCount, pager.PageCount);
    }

    /// <summary>
    /// Doubles single quotes so a value can sit inside a quoted SQL literal: O'Neil becomes
    /// O''Neil. Null comes back as null.
    /// </summary>
    private static string EscapeSql(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }
    #endregion

    #region Button Event Handle
    /// <summary>
    /// Used as a refresh: reloads the saved-search controls unless a search has run, clears the
    /// sort and shows page 1.
    /// </summary>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        ResetSort();
        BindGrid(1);
    }
    protected void btnSearch_Click(object sender, EventArgs e)
    {


        // A value of "0" stays "0". Any other value, empty included, becomes "1".
        if (hiddisplay.Value == "0")
        {
            hiddisplay.Value = "0";
        }
        else
        {
            hiddisplay.Value = "1";
        }
        bool isClear = true;
        // Only the advanced-search button, a KYButton with ID btnAdvancedSearch, keeps the Session
        // result. Every other caller clears it so the on-page controls supply the conditions.
        if (sender is Button)
        {
            KYButton keyButton = sender as KYButton;
            if (keyButton != null && keyButton.ID == "btnAdvancedSearch")
            {
                isClear = false;
            }
        }

        if (isClear)
        {
            Session.Remove("ListResult");
        }

        // With no saved search chosen, the reminder or "type" preload stops forcing a query.
        if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            fromFg = false;
        }
        hfLoad.Value = "1";
        // Removing the cached filter makes BindGrid rebuild it from the current conditions and the
        // ShowAll value set below.
        ViewState.Remove("strWhere");
        hfIsSearch.Value = "1";
        ResetSort();
        ViewState["ShowAll"] = (Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.ViewAllComplain, ConstantEnum.Operate.View_R)) ? "1" : "0";
        BindGrid(1);
        // When the search finds exactly one complaint, its view dialog is wired straight to that
        // row's link.
        if (gvComplaint.Rows.Count == 1)
        {
            LinkButton lb = gvComplaint.Rows[0].FindControl("lbtnComplaintNo") as LinkButton;
            ShowModalDialog3(lb, "CustomerService_Complaint", "CustomerService/ComplainInfo.aspx?op=view&compKey=" + lb.Text, 800, 700);
        }
    }
    #endregion

    #region gvComplaint
    /// <summary>
    /// Sets per-row actions. Status "2" rows cannot be edited or selected. Selection also requires
    /// delete permission and that hfEscOwner equals the current employee.
    /// </summary>
    protected void gvComplain_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            CheckBox chkSelect = e.Row.FindControl("chkSelect") as CheckBox;
            LinkButton lbtnComplaintNo = e.Row.Cells[2].FindControl("lbtnComplaintNo") as LinkButton;
            // Both permissions are checked again for every data row.
            bool authEdit = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.ComplainList, ConstantEnum.Operate.Edit_E);
            bool authDelete = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.ComplainList, ConstantEnum.Operate.Del_D);

            HiddenField hfStatus = e.Row.FindControl("hfStatus") as HiddenField;
            HiddenField hfEscOwner = e.Row.FindControl("hfEscOwner") as HiddenField;

            if (!authEdit || hfStatus.Value == "2")
            {
                ibtnEdit.Enabled = false;
                ibtnEdit.ImageUrl = "~/images/disedit.png";
            }
            else
            {
                ShowModalDialog2(ibtnEdit, "CustomerService_Complaint", "CustomerService/ComplainInfo.aspx?op=edit&compKey=" + lbtnComplaintNo.Text, 800, 700);
            }
            if (!authDelete || hfStatus.Value == "2")
            {
                chkSelect.Enabled = false;
            }
            // This check is separate from the one above, so even users with delete rights cannot
            // select rows owned by someone else.
            if (hfEscOwner.Value != UserInfo.EMP_EMP_NO)
            {
                chkSelect.Enabled = false;
            }

            ShowModalDialog2(lbtnComplaintNo, "CustomerService_Complaint", "CustomerService/ComplainInfo.aspx?op=view&compKey=" + lbtnComplaintNo.Text, 800, 700);
        }
    }
    /// <summary>
    /// Same refresh as btnNew_Click, reached through the edit image button.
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
    /// Deletes checked complaints one at a time, each followed by its attachments and a
    /// business-log entry.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        Complaint comp = new Complaint();
        foreach (GridViewRow item in gvComplaint.Rows)
        {
            CheckBox cbx = (CheckBox)item.FindControl("chkSelect");
            // A row without the checkbox ends the handler at once, so the grid is not rebound.
            if (cbx == null)
            {
                return;
            }
            if (cbx.Checked)
            {
                LinkButton lk = (LinkButton)item.FindControl("lbtnComplaintNo");
                comp = complaintBl.GetModel(lk.Text);
                if (comp != null)
                {
                    // Status is read again from the database, because the grid can be out of date.
                    // Finding status 2 shows a warning and stops the loop, while deletions already
                    // made stay done.
                    if (comp.CLP_STATUS != 2)
                    {
                        if (complaintBl.Delete(lk.Text))
                        {
                            DelAttachments(lk.Text);

                            WriteBusinessLog(ConstantEnum.LogClass.ComplainMaintenance, lk.Text, ConstantEnum.LogEditType.Delete);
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

        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        BindGrid(1);
    }

    /// <summary>
    /// Attachment rows are read before their relations are deleted, so the file paths are captured
    /// first. Then each file that exists is removed from disk.
    /// </summary>
    private void DelAttachments(string complaintno)
    {
        try
        {
            Lorrolio.CRMS.BLL.SystemSetting.AttachmentBl attbl = new Lorrolio.CRMS.BLL.SystemSetting.AttachmentBl();
            DataTable attItems = attbl.GetItems(complaintno, Convert.ToInt32(ConstantEnum.UserControl.ComplainList));
            attbl.DeleteRel(complaintno, Convert.ToInt32(ConstantEnum.UserControl.ComplainList));
            string filePath = "";
            if (attItems.Rows.Count > 0)
            {
                for (int i = 0; i < attItems.Rows.Count; i++)
                {
                    filePath = this.UploadMapPath + "/" + attItems.Rows[i]["AT_FILE_URL"].ToString();
                    if (System.IO.File.Exists(filePath))
                    {
                        System.IO.File.Delete(filePath);
                    }
                }
            }

        }
        catch (Exception ex)
        {
            WriteExceptionLog(ex);
        }

    }
    #endregion

    #region pager
    /// <summary>
    /// Keeps the current filter and sort and moves only the page index.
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

    #region lbtnComplaintNo_Click
    protected void lbtnComplaintNo_Click(object sender, EventArgs e)
    {
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        BindGrid(1);
    }
    #endregion

    #region gvComplaint_Sorting
    /// <summary>
    /// The previous sort header is unbolded and the new one bolded. The same field toggles
    /// direction, and a new field starts ascending. Clicking "CLP_DATE" twice gives sortStr
    /// "CLP_DATE DESC ".
    /// </summary>
    protected void gvComplaint_Sorting(object sender, GridViewSortEventArgs e)
    {
        //取消原有数据
        foreach (DataControlField dataControlField in gvComplaint.Columns)
        {
            if (dataControlField.SortExpression == hfSortField.Value)
            {
                dataControlField.HeaderStyle.Font.Bold = false;
            }
            if (dataControlField.SortExpression == e.SortExpression)
            {
                dataControlField.HeaderStyle.Font.Bold = true;
            }
        }

        if (hfSortField.Value == e.SortExpression)
        {
            hfSortDirection.Value = hfSortDirection.Value == "0" ? "1" : "0";
        }
        else
        {
            hfSortField.Value = e.SortExpression;
            hfSortDirection.Value = "0";
        }
        string sortDirection = "";
        if (hfSortDirection.Value == "1")
        {
            sortDirection = " DESC ";
        }


        // Type and status sort by the code's numeric value through the joined CODE_DESCR aliases D
        // and E. The creator sorts by employee name through the EMPLOYEE join.
        string sortStr = GetSortColunm(hfSortField.Value) + sortDirection;
        string sortjoinstr = GetSortjoinstr(hfSortField.Value);
        ViewState["sortStr"] = sortStr;
        ViewState["sortjoinstr"] = sortjoinstr;

        // After a search, the cached filter is cleared so BindGrid rebuilds it together with the
        // new join.
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        else
        {
            ViewState["strWhere"] = null;
        }
        BindGrid(1);
    }


    /// <summary>
    /// Sets both sort values to "" rather than removing them. This replaces any default sort, such
    /// as the CLP_CREATE_DT preload in Page_Load.
    /// </summary>
    private void ResetSort()
    {
        foreach (DataControlField dataControlField in gvComplaint.Columns)
        {
            if (dataControlField.SortExpression == hfSortField.Value)
            {
                dataControlField.HeaderStyle.Font.Bold = false;
                break;
            }
        }

        hfSortField.Value = "";
        hfSortDirection.Value = "0";
        ViewState["sortStr"] = "";
        ViewState["sortjoinstr"] = "";
    }

    /// <summary>
    /// Returns only the JOIN needed by the chosen sort. Other or unknown fields return an empty
    /// string.
    /// </summary>
    private string GetSortjoinstr(string val)
    {
        string sortString = string.Empty;
        switch (val.Trim().ToUpper())
        {
            case "CLP_KEY":
                break;
            case "CLP_CUST_NAME":
                break;
            case "CLP_TYPE_SORT":
                sortString = " LEFT JOIN CODE_DESCR D ON C.CLP_TYPE = D.CDE_CODE " +
                           "AND D.CDE_INT_TYP_CD = 'COMP_TYP_CD' ";
                break;
            case "CLP_TARGET":
                break;
            case "CLP_DATE":
                break;
            case "CLP_STATUS_SORT":
                sortString = " LEFT JOIN CODE_DESCR E ON C.CLP_STATUS = E.CDE_CODE " +
                           "AND E.CDE_INT_TYP_CD = 'COMP_STATE_CD' ";
                break;
            case "CLP_EMP_NAME":
                 sortString = " LEFT JOIN EMPLOYEE emp ON emp.EMP_EMP_NO = CLP_EMP_NO ";
                break;
        }
        return sortString;
    }

    /// <summary>
    /// Maps a sort expression to the column that BindGrid places in ORDER BY. Unknown expressions
    /// give an empty string.
    /// </summary>
    private string GetSortColunm(string val)
    {
        string sortStr = string.Empty;
        switch (val.Trim().ToUpper())
        {
            case "CLP_KEY":
                sortStr = "CLP_KEY";
                break;
            case "CLP_CUST_NAME":
                sortStr = "CLP_CUST_NAME";
                break;
            case "CLP_TYPE_SORT":
                sortStr = "D.CDE_CODE_NUM";
                break;
            case "CLP_TARGET":
                sortStr = "CLP_TARGET";
                break;
            case "CLP_DATE":
                sortStr = "CLP_DATE";
                break;
            case "CLP_STATUS_SORT":
                sortStr = "E.CDE_CODE_NUM";
                break;
            case "CLP_EMP_NAME":
                sortStr = "emp.EMP_NAME";
                break;
        }
        return sortStr;
    }
    #endregion
    /// <summary>
    /// True only after btnSearch_Click has set hfIsSearch to "1". Until then, callers rebuild the
    /// saved-search controls before binding.
    /// </summary>
    private bool ValidateIsSearch()
    {
        if (hfIsSearch.Value == "1")
        {
            return true;
        }
        return false;
    }
}
