/*
 * Lists track-and-contact records with paging, sorting, saved custom searches and bulk delete,
 * optionally limited to one customer by the custkey query value. InitGrid is the central path. It
 * takes search criteria from Session["ListResult"] or GeneralSearchControl1 and builds or reuses a
 * where clause cached in ViewState["strWhere"]. It calls TrackContact.InitGridList only when
 * criteria exist, then sets up the pager. The rights flags UpdateAuth, DelAuth and ShowAll live in
 * ViewState and drive both the where clause and the links on each row. btSearch_Click clears these
 * cached values so the next InitGrid rebuilds them. Most other handlers first rebuild the
 * saved-search controls if hfIsSearch shows no search has run yet.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.Entities;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.BLL.SystemSetting;


public partial class SalesBehavior_TrackAndContactList : PageBase
{
    /// <summary>
    /// Business object for the list query, existence check and delete.
    /// </summary>
    TrackContact trackBLL = new TrackContact();
    /// <summary>
    /// 模块地址
    /// </summary>
    public int ModuleID = (int)ConstantEnum.UserControl.TrackContact;
    /// <summary>
    /// Replaced with a fresh instance at the start of btnDelete_Click.
    /// </summary>
    TrackContactData Model = new TrackContactData();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so the saved-search dropdown and the
        // generated search controls exist again before event handlers read their posted values.
        base.InitializePageRelatedCustomSearch(ModuleID, drpAllSearch);
        BindSearchControl();
        if (!IsPostBack)
        {
            hfModuleID.Value = ModuleID.ToString();
            // With a saved search preselected, any criteria left in Session["ListResult"] are
            // dropped so InitGrid reads them from the search control.
            if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
            {
                this.Session["ListResult"] = null;
            }
            SearchSelectedValue = null;
            
            // "0" means InitGrid adds no per-employee restriction; it must be set before InitGrid
            // calls ToString on it.
            ViewState["IsPostBacktrack"] = "0";
            base.AuthorizationReview(ConstantEnum.UserControl.TrackContact);
            InitMutilLanguage();
            initcontrols();
            
            // The top and bottom New and Delete buttons share visibility, based on New and Operate
            // rights.
            btnNew.Visible = Authorization.Validate(base.UserInfo.USER_ID, ConstantEnum.UserControl.TrackContact,
                                                    ConstantEnum.Operate.New);
            btnNewUp.Visible = btnNew.Visible;
            btnDelete.Visible = Authorization.Validate(base.UserInfo.USER_ID, ConstantEnum.UserControl.TrackContact,
                                                      ConstantEnum.Operate.Operate);
            btnDeleteUp.Visible = btnDelete.Visible;
            btnDelete.Attributes["onclick"] = "return ShowConfirm('gvTrackAndContactList','" +
                                        GetMutillanguageForScript("COMMON_Message_Delete_Confirm")
                                        + "','" +
                                        GetMutillanguageForScript("COMMON_Message_Delete_Warn")
                                        + "')";
            btnDeleteUp.Attributes["onclick"] = "return ShowConfirm('gvTrackAndContactList','" +
                                        GetMutillanguageForScript("COMMON_Message_Delete_Confirm")
                                        + "','" +
                                        GetMutillanguageForScript("COMMON_Message_Delete_Warn")
                                        + "')";

            // A custkey query string limits the list to that customer and sets ShowAll, so
            // InitGrid keeps these rights.
            if (Request.QueryString.Count > 0)
            {
                ViewState["IsPostBacktrack"] = "0";
                if (Request.QueryString["custkey"] != null)
                {
                    string custkey = Request.QueryString["custkey"];
                    // Quotes in custkey are doubled; e.g. custkey 12 yields " AND b.CUST_KEY =
                    // N'12' ", which ConditionStr appends.
                    string qryFilter = string.Format(" AND b.CUST_KEY = N'{0}' ", custkey.Replace("'", "''"));
                    ViewState["qryFilter"] = qryFilter;
                    // ShowAll comes from the CompetitionProduct View right, the same rule InitGrid
                    // uses.
                    ViewState["ShowAll"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CompetitionProduct, ConstantEnum.Operate.View) ? "1" : "0";
                    ViewState["UpdateAuth"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.TrackContact,
                                                                ConstantEnum.Operate.Modify) ? "1" : "0";
                    ViewState["DelAuth"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.TrackContact,
                                                                ConstantEnum.Operate.Operate) ? "1" : "0";
                }
            }

            // The first load shows page 1.
            this.InitGrid(1);
        }
        // Handlers are attached in code on each request, before postback events are raised, so
        // both events still reach them.
        btnAdvancedSearch.Click += new EventHandler(btnAdvancedSearch_Click);
        drpAllSearch.SelectedIndexChanged += new EventHandler(drpAllSearch_SelectedIndexChanged);
        // Advanced search shows only when the product version includes SearchDefineService.
        btnAdvancedSearch.Visible = RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.SearchDefineService);
    }


    /// <summary>
    /// 初始化
    /// </summary>
    private void initcontrols()
    {
        // Both New buttons open the same dialog in new mode.
        PageBase.ShowModalDialog2(btnNew, "SMENUFUNC_MENUTEXT_10003_4",
                    "SalesBehavior/Track_ContactInfo.aspx?op=new&&SL_KEY",
                    650, 410, true);
        PageBase.ShowModalDialog2(btnNewUp, "SMENUFUNC_MENUTEXT_10003_4",
                    "SalesBehavior/Track_ContactInfo.aspx?op=new&&SL_KEY",
                    650, 410, true);
    }
    private void InitMutilLanguage()
    {
        // Columns 3 to 10 are addressed by position, so these indexes must follow the markup
        // order.
        this.gvTrackAndContactList.Columns[3].HeaderText = this.GetMutillanguage("SalesBehavior_VisitSubject");
        this.gvTrackAndContactList.Columns[4].HeaderText = this.GetMutillanguage("SalesBehavior_lblCustName");
        this.gvTrackAndContactList.Columns[5].HeaderText = this.GetMutillanguage("SalesBehavior_lblVisitor");
        this.gvTrackAndContactList.Columns[6].HeaderText = this.GetMutillanguage("SalesBehavior_lblVisitDate");
        this.gvTrackAndContactList.Columns[7].HeaderText = this.GetMutillanguage("SalesBehavior_Visittype");
        this.gvTrackAndContactList.Columns[8].HeaderText = this.GetMutillanguage("SalesBehavior_lblNextAction");
        this.gvTrackAndContactList.Columns[9].HeaderText = this.GetMutillanguage("SalesBehavior_lblActionDate");
        this.gvTrackAndContactList.Columns[10].HeaderText = this.GetMutillanguage("SalesBehavior_lblSalesman");
    }

    /// <summary>
    /// 高级搜索
    /// </summary>
    private void btnAdvancedSearch_Click(object sender, EventArgs e)
    {
        // Reloads the saved-search list and reselects the last chosen entry. Passing this sender
        // lets btSearch_Click keep Session["ListResult"].
        BindDrpSearch();
        if (SearchSelectedValue != null)
        {
            // If the value is gone, FindByValue returns null, IndexOf gives -1, and setting
            // SelectedIndex to -1 clears the selection.
            drpAllSearch.SelectedIndex = drpAllSearch.Items.IndexOf(drpAllSearch.Items.FindByValue(SearchSelectedValue));
        }
        else
        {
            drpAllSearch.ClearSelection();
        }
        BindSearchControl();
        btSearch_Click(sender, e);

        // With no saved search selected, the generated search controls are removed after the
        // search.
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
        // Changing the saved search rebuilds its controls and runs a new search with them.
        BindSearchControl();

        btSearch_Click(sender, e);
    }

    private void BindSearchControl()
    {
        // An empty or non-numeric selection yields 0 here, meaning no saved search, so no controls
        // are generated.
        int userQueryKey = Method.FixToInt(drpAllSearch.SelectedValue);
        if (userQueryKey.Equals(0))
        {
            return;
        }
        UserQuery uq = new Lorrolio.CRMS.BLL.CustomSearch.UserQueryBL().GetUserQuery(userQueryKey, ModuleID);
        if (uq != null)
        {
            // The query is tied to the current employee before its controls are generated.
            uq.EMP_NO = UserInfo.EMP_EMP_NO; // 设置EMP_NO条件 
            GeneralSearchControl1.GenerateTable(uq);
        }
    }     

    /// <summary>
    /// 加载gridview数据
    /// </summary>
    private void InitGrid(int currentindex)
    {
        int selectedCustomSearchKey = Method.FixToInt(drpAllSearch.SelectedValue);
        UserQuery uq = new UserQuery();
        // Criteria kept in Session take precedence; btSearch_Click removes them for ordinary
        // searches so the control's criteria are used.
        if (this.Session["ListResult"] != null)
        {
            uq.ListUserQueryDetail = this.Session["ListResult"] as List<UserQueryDetail>;
        }
        else
        {
            uq.ListUserQueryDetail = GeneralSearchControl1.ListResult;
        }
        //定制列表检索，uq中会包括entity id       
        trackBLL.GetCondition(ref uq, ModuleID);

        int RecordCount = 0;
        // Rights are computed only when missing: btSearch_Click removes them, and the custkey path
        // sets them in advance.
        if (this.ViewState["ShowAll"] == null)//控制查看与更新权限
        {
            ViewState["UpdateAuth"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.TrackContact,
                                                                 ConstantEnum.Operate.Modify) ? "1" : "0";
            ViewState["DelAuth"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.TrackContact,
                                                                 ConstantEnum.Operate.Operate) ? "1" : "0";
            ViewState["ShowAll"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CompetitionProduct,
                                                            ConstantEnum.Operate.View) ? "1" : "0";
        }

        String sortStr = "";
        if (this.ViewState["sortStr"] != null)
            sortStr = this.ViewState["sortStr"].ToString();

        string strWhere = "";
        // Paging, sorting and delete reuse the cached clause so they match the last search; it is
        // rebuilt only after btSearch_Click removes it.
        if (ViewState["strWhere"] != null)
        {
            strWhere = ViewState["strWhere"].ToString();
        }
        else
        {
            strWhere = ConditionStr(uq);
            // A value of "1" restricts rows to those whose SRF_EMP_NO is the current employee.
            if (ViewState["IsPostBacktrack"].ToString() == "1")
            {
                strWhere = strWhere + " and d.SRF_EMP_NO=N'" + base.UserInfo.EMP_EMP_NO + "'";
            }
            ViewState["strWhere"] = strWhere; // 在此视图状态中的where条件没有与d.SRF_EMP_NO='*'拼合
        }

        DataTable dt = new DataTable();
        // 有检索数据，才查询数据库
        if (uq.ListUserQueryDetail != null && uq.ListUserQueryDetail.Count > 0)
        {
            // An over-long condition ends the method before binding, leaving the grid and pager as
            // they were.
            if (!ConditionLengthIsValid(strWhere))
            {
                return;
            }
            // RecordCount receives the total across all pages, which the pager uses to work out
            // the page count.
            dt = trackBLL.InitGridList(strWhere, sortStr, currentindex, out RecordCount, base.UserInfo.EMP_EMP_NO);
        }
        else // 无检索数据，不显示gridview数据
        {
            // Without criteria the empty table is still bound below, so the grid shows nothing and
            // the pager reports 0 records.
            this.GeneralSearchControl1.Controls.Clear();
        }

        // The code columns for lead type and next action get their text translated before binding.
        base.GetMutillanguageDataTable(dt, new string[] { "SL_LEAD_TYPE_CDText", "SL_NEXT_ACT_TYPText" });
        this.gvTrackAndContactList.DataSource = dt;
        this.gvTrackAndContactList.DataBind();

        pageUser.CurrentPageIndex = currentindex;
        pageUser.PageSize = PageBase.DefaultPageSize;
        pageUser.RecordCount = RecordCount;
        // The paging text is filled with the record count and the page count.
        pageUser.CustomInfoText = string.Format(base.GetMutillanguage("COMMON_GridView_Paging_Text"), pageUser.RecordCount, pageUser.PageCount);

        // Both delete buttons share the enabled state derived from the ckbSelect checkboxes.
        btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(this.gvTrackAndContactList, "ckbSelect");
        btnDeleteUp.Enabled = btnDelete.Enabled;
    }
    /// <summary>
    /// GridView呈现
    /// </summary>
    protected void gvTrackAndContactList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label lab = (Label)e.Row.FindControl("key");
            LinkButton title = (LinkButton)e.Row.FindControl("TitleSubject");
            KYImageButton btnEdit = (KYImageButton)e.Row.FindControl("Editbtn");
            CheckBox chbox = (CheckBox)e.Row.FindControl("ckbSelect");
            Label Enable = (Label)e.Row.FindControl("Enablelabel");
            Label isRel = e.Row.FindControl("lblRel") as Label;
            LinkButton cust = (LinkButton)e.Row.FindControl("CustLink");
            LinkButton custKey = (LinkButton)e.Row.FindControl("custkey");

            // These ViewState entries are set by InitGrid before it binds, so they exist here.
            bool isUpdateAuth = this.ViewState["UpdateAuth"].ToString() == "1";
            bool isDelAuth = this.ViewState["DelAuth"].ToString() == "1";
            bool isShowAll = this.ViewState["ShowAll"].ToString() == "1";
            // Without ShowAll, a customer whose lblRel is "0" appears as disabled plain text;
            // otherwise the name opens the customer view dialog.
            if (!isShowAll && isRel.Text.Trim() == "0")
            {
                cust.Enabled = false;
                cust.Text = HtmlEcodeToText(cust.Text);
            }
            else
            {
                PageBase.ShowModalDialog2(cust, "CustomerResource_CustomerInfo",
                        "CustomerResource/EditCustInfo.aspx?op=view&custkey=" + custKey.Text.Trim(),
                        928, 712, true);
            }
            PageBase.ShowModalDialog2(title, "SMENUFUNC_MENUTEXT_10003_4",
                "SalesBehavior/Track_ContactInfo.aspx?op=view&&key=" + lab.Text.Trim(),
                650, 410, true);
            // Editing needs Modify rights and an Enablelabel of "0"; otherwise the button is
            // disabled and shows the greyed image.
            if ((!isUpdateAuth || Enable.Text != "0"))
            {
                btnEdit.Enabled = false;
                ((System.Web.UI.WebControls.Image)btnEdit).ImageUrl = "../images/disedit.png";
            }
            else
            {
                PageBase.ShowModalDialog2(btnEdit, "SMENUFUNC_MENUTEXT_10003_4",
                "SalesBehavior/Track_ContactInfo.aspx?op=edit&&key=" + lab.Text.Trim(),
                650, 410, true);
            }
            // Without delete rights the row cannot be selected, so bulk delete skips it.
            if (!isDelAuth)
            {
                chbox.Enabled = false;
            }

        }
    }
    /// <summary>
    /// 翻页控件翻页时发生事件(例如上页,下页,转到..)
    /// </summary>
    protected void pageUser_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // Rebuilds the saved-search controls if no search has run, so InitGrid can read criteria
        // from them.
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        // The pager counts pages from 1 and GridView from 0, so pager page 3 is PageIndex 2.
        gvTrackAndContactList.PageIndex = e.NewPageIndex - 1;
        InitGrid(e.NewPageIndex);
        pageUser.CurrentPageIndex = e.NewPageIndex;
    }

    /// <summary>
    /// 搜索
    /// </summary>
    protected void btSearch_Click(object sender, EventArgs e)
    {
        if (hiddisplay.Value == "0")
        {
            hiddisplay.Value = "0";
        }
        else
        {
            hiddisplay.Value = "1";
        }
        bool isSearch = true;
        if (sender is Button)
        {
            KYButton btn = sender as KYButton;
            if (btn != null && btn.ID == "btnAdvancedSearch")
            {
                isSearch = false;
            }
        }
        if (isSearch)
        {
            // An ordinary search drops the Session criteria so InitGrid uses the criteria now in
            // GeneralSearchControl1.
            this.Session.Remove("ListResult");
        }

        ViewState["IsPostBacktrack"] = "0"; //回访
        // Clearing the sort, rights and cached clause makes InitGrid rebuild them; hfIsSearch
        // records that a search has run.
        ResetSort();
        ViewState.Remove("UpdateAuth");
        ViewState.Remove("DelAuth");
        ViewState.Remove("ShowAll");
        ViewState.Remove("strWhere");
        hfIsSearch.Value = "1";
        InitGrid(1);
        // With exactly one result, btnSearch gets a view dialog for that record.
        if (gvTrackAndContactList.Rows.Count == 1)
        {
            Label keylabel = (Label)gvTrackAndContactList.Rows[0].Cells[2].FindControl("key");
            PageBase.ShowModalDialog(btnSearch, "SMENUFUNC_MENUTEXT_10003_4",
            "SalesBehavior/Track_ContactInfo.aspx?op=view&&key=" + keylabel.Text.Trim(),
            650, 410, false);
        }
    }

    /// <summary>
    /// 检索条件
    /// </summary>
    /// <returns></returns>
    private string ConditionStr(UserQuery uq)
    {
        // The "1=1" start lets every added part begin with "and".
        string strWhere = " where 1=1 ";
        if (this.ViewState["qryFilter"] != null)//客户资料--》跟踪纪录
        {
            strWhere += this.ViewState["qryFilter"].ToString();
        }
        // Without ShowAll, only records that dbo.GetSRFEmpRel relates to the current employee
        // pass.
        bool showall = this.ViewState["ShowAll"].ToString() == "1";
        if (!showall)
        {
            // 限制当前EMP_NO只能见到有mapping的客户
            strWhere += string.Format(" and (dbo.GetSRFEmpRel(d.SRF_KEY,N'{0}')>0 ) ", base.UserInfo.EMP_EMP_NO);
        }
        // Saved-search conditions come last; e.g. custkey 12, no ShowAll and employee E1 give "
        // where 1=1  AND b.CUST_KEY = N'12'  and (dbo.GetSRFEmpRel(d.SRF_KEY,N'E1')>0 ) ".
        if (uq != null && !string.IsNullOrEmpty(uq.UQ_WhereString))
        {
            strWhere += uq.UQ_WhereString;
        }
        return strWhere; // 此条件未与emp_no拼合
    }

    /// <summary>
    /// 删除操作
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        Model = new TrackContactData();
        try
        {
            for (int i = 0; i < gvTrackAndContactList.Rows.Count; i++)
            {
                GridViewRow row = gvTrackAndContactList.Rows[i];
                if (row.RowType == DataControlRowType.DataRow)
                {
                    CheckBox cb = (CheckBox)row.FindControl("ckbSelect");
                    if (cb != null && cb.Checked)
                    {
                        LinkButton title = (LinkButton)row.FindControl("TitleSubject");
                        // Each checked row's key is confirmed with Exists before deleting; the
                        // title is passed along with it, and each deletion gets its own log entry.
                        Model.SL_KEY = ((Label)row.FindControl("key")).Text.Trim().ToString();
                        bool exist = trackBLL.Exists(Model.SL_KEY);
                        if (exist)
                        {
                            Model.SL_LEAD_TITLE = title.Text.ToString().Trim();
                            trackBLL.Delete(Model);
                            //记录日志
                            this.WriteBusinessLog(ConstantEnum.LogClass.Other, Model.SL_KEY, base.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Delete);
                        }
                    }
                }
            }
            // After the loop the list reloads at page 1 with the cached where clause.
            if (!ValidateIsSearch())
            {
                BindSearchControl();
            }
            InitGrid(1);
        }
        catch (Exception ex)
        {
            // On an exception, rows deleted before the failure stay deleted and the grid is not
            // reloaded.
            base.WriteExceptionLog(ex);
        }
    }

    /// <summary>
    /// 新增action
    /// </summary>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        // Reloads page 1 unsorted after the create dialog so a new record shows.
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        ResetSort();
        InitGrid(1);
    }

    /// <summary>
    /// 编辑action
    /// </summary>
    protected void Editbtn_Click(object sender, ImageClickEventArgs e)
    {
        // Reloads page 1 unsorted after the edit dialog.
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        ResetSort();
        InitGrid(1);
    }

    /// <summary>
    /// gridview排序事件
    /// </summary>
    protected void gvTrackAndContactList_Sorting(object sender, GridViewSortEventArgs e)
    {
        // The previous sort column loses its bold header and the clicked one gains it; a sort
        // expression matching no column is ignored.
        bool isKnownSortField = false;
        foreach (DataControlField column in this.gvTrackAndContactList.Columns)
        {
            if (column.SortExpression == hfSortField.Value)
                column.HeaderStyle.Font.Bold = false;

            if (column.SortExpression == e.SortExpression)
            {
                column.HeaderStyle.Font.Bold = true;
                isKnownSortField = true;
            }
        }
        if (!isKnownSortField)
        {
            return;
        }

        // Clicking the same field toggles the direction and a new field starts ascending, e.g. X
        // gives "X", then "X DESC ".
        if (hfSortField.Value == e.SortExpression)
        {
            hfSortDirection.Value = hfSortDirection.Value == "0" ? "1" : "0";
        }
        else
        {
            hfSortField.Value = e.SortExpression;
            hfSortDirection.Value = "0";
        }

        string dircetion = "";
        if (hfSortDirection.Value == "1")
            dircetion = " DESC ";

        string sortStr = hfSortField.Value + dircetion;

        // InitGrid reads this ORDER BY text, and the list restarts at page 1.
        this.ViewState["sortStr"] = sortStr;

        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        InitGrid(1);
    }

    /// <summary>
    /// 重置gridview排序
    /// </summary>
    private void ResetSort()
    {
        // Only the current sort column's header is unbolded; the stored sort is then emptied so
        // InitGrid sorts by default.
        foreach (DataControlField column in this.gvTrackAndContactList.Columns)
        {
            if (column.SortExpression == hfSortField.Value)
            {
                column.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        hfSortField.Value = "";
        hfSortDirection.Value = "0";
        this.ViewState["sortStr"] = "";

    }

    /// <summary>
    /// 查询相关客户信息，赋值
    /// </summary>
    protected void SearchBtn_Click(object sender, EventArgs e)
    {
        // The customer passed through Session is read and removed.
        if (Session["SearchCust"] != null)
        {
            Lorrolio.CRMS.Entities.CustomerResource.Cust cust = (Lorrolio.CRMS.Entities.CustomerResource.Cust)this.Session["SearchCust"];

            this.Session.Remove("SearchCust"); // 避免重复赋值
        }

    }

    protected void TitleSubject_Click(object sender, EventArgs e)
    {
        // Reloads the list after the view dialog opened from a title link.
        if (!ValidateIsSearch())
        { 
             BindSearchControl(); 
        }
        InitGrid(1); 
    }

    private bool ValidateIsSearch()
    {
        // hfIsSearch is "1" once btSearch_Click has run.
        if (this.hfIsSearch.Value == "1")
        {
            return true;
        }
        return false;
    }
}
