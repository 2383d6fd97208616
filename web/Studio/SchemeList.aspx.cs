/*
 * Lists schemes in a paged, sortable grid filtered by title, priority, status and a start-date
 * range. New, edit, view and delete actions open as 540 by 550 modal dialogs. On first load the
 * page clears a session entry, checks authorization, caches the add, edit and delete rights in
 * view state, fills the dropdowns and default dates, and binds page 1. BindGrid builds the filter
 * once and caches it as strWhere, reusing it for paging, sorting and deletes until btnSearch_Click
 * removes it. The sort string is cached under sortStr.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Common;
using System.Text;
using Lorrolio.CRMS.BLL.Studio;

public partial class Studio_SchemeList : PageBase
{
    /// <summary>
    /// Business object used by BindGrid and btnDelete_Click to list, load and delete schemes. A new
    /// one is created for every request.
    /// </summary>
    SchemeBL schBl = new SchemeBL();

    #region 属性
    /// <summary>
    /// Add right, computed once in AuthenticateUser and kept in view state. It reads false when
    /// never set.
    /// </summary>
    public bool CreateAuth
    {
        get { if (ViewState["CreateAuth"] == null) return false; else return (bool)ViewState["CreateAuth"]; }
        set { ViewState["CreateAuth"] = value; }
    }
    /// <summary>
    /// Edit right, read per row to enable or disable the edit image.
    /// </summary>
    public bool UpdateAuth
    {
        get { if (ViewState["UpdateAuth"] == null) return false; else return (bool)ViewState["UpdateAuth"]; }
        set { ViewState["UpdateAuth"] = value; }
    }
    /// <summary>
    /// Delete right. Combined with row ownership, it decides whether each row's select box is
    /// enabled.
    /// </summary>
    public bool DelAuth
    {
        get { if (ViewState["DelAuth"] == null) return false; else return (bool)ViewState["DelAuth"]; }
        set { ViewState["DelAuth"] = value; }
    }
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Removes SCHEMPList from the session on each fresh visit, so no earlier value stays
            // under that key.
            Session.Remove("SCHEMPList");
            //判断是否有权限
            base.AuthorizationReview(ConstantEnum.UserControl.SCHEMEREVIEW);
            // Must run before InitializeControl, which shows or hides the buttons from the cached
            // rights.
            AuthenticateUser();
            InitMuti();
            InitializeControl();
            ShowModalDialog2(btnNew, "Studio_Scheme", "Studio/SchemeInfo.aspx?op=1", 540, 550, true);
            ShowModalDialog2(btnNewUp, "Studio_Scheme", "Studio/SchemeInfo.aspx?op=1", 540, 550, true);
            // The client-side confirm runs before the postback to btnDelete_Click, and a false
            // return stops the postback.
            btnDelete.Attributes["onclick"] = "return ShowConfirm('gvList','" + base.GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + base.GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            btnDeleteUp.Attributes["onclick"] = "return ShowConfirm('gvList','" + base.GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + base.GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            //默认开始时间为今天  至本月底最后一天
            this.txtStartDT.Text = DateTime.Now.ToShortDateString();
            // The end box shows an inclusive date, and BindGrid turns it into an exclusive
            // next-day bound.
            this.txtEndDT.Text = DateTimeEx.GetEndofMonthDate(DateTime.Now).ToShortDateString();
            BindGrid(1);
        }
    }
    /// <summary>
    /// The dropdowns are filled before the first BindGrid reads their selected values. Column
    /// indexes 2 to 7 must match the column order in the grid markup.
    /// </summary>
    void InitMuti()
    {
        UIHelper.BindCodesToDdl(ddlStatus, "SCH_STATUS_CD", true);
        UIHelper.BindCodesToDdl(ddlPriority, "SCH_PRIORITY", true);
        gvList.Columns[2].HeaderText = base.GetMutillanguage("Studio_Title");
        gvList.Columns[3].HeaderText = base.GetMutillanguage("CODE_DESCR_SCH_PRIORITY_CAPTION");
        gvList.Columns[4].HeaderText = base.GetMutillanguage("Studio_StartDate");
        gvList.Columns[5].HeaderText = base.GetMutillanguage("Studio_CompletionDate");
        gvList.Columns[6].HeaderText = base.GetMutillanguage("Studio_CurrentStatus");
        gvList.Columns[7].HeaderText = base.GetMutillanguage("Studio_Source");
    }
    /// <summary>
    /// Repeats the scheme authorization check, then evaluates the add, edit and delete rights of
    /// the current user ID.
    /// </summary>
    void AuthenticateUser()
    {
        ConstantEnum.UserControl userctrl = ConstantEnum.UserControl.SCHEMEREVIEW;
        base.AuthorizationReview(userctrl);
        CreateAuth = Authorization.Validate(base.UserInfo.USER_ID, userctrl, ConstantEnum.Operate.ADD);
        UpdateAuth = Authorization.Validate(base.UserInfo.USER_ID, userctrl, ConstantEnum.Operate.EDIT);
        DelAuth = Authorization.Validate(base.UserInfo.USER_ID, userctrl, ConstantEnum.Operate.DEL);
    }
    void InitializeControl()
    {
        //新增按钮控制
        btnNew.Visible = btnNewUp.Visible = this.CreateAuth;
        //删除按钮控制
        btnDelete.Visible = btnDeleteUp.Visible = this.DelAuth;
    }
    /// <summary>
    /// 绑定
    /// </summary>
    /// <param name="pageIndex"></param>
    private void BindGrid(int pageIndex)
    {
        // GetList fills this with the count of matching rows across all pages, which the pager
        // uses.
        int totalCount = 0;
        string strSort = "";
        // An empty sortStr, as left by ResetSort, passes no order to GetList.
        if (this.ViewState["sortStr"] != null)
        {
            strSort = this.ViewState["sortStr"].ToString();
        }

        StringBuilder strWhere = new StringBuilder();
        // A cached filter takes priority over the inputs, so paging, sorting and deletes keep the
        // last searched criteria.
        if (this.ViewState["strWhere"] != null)
        {
            strWhere.Append(this.ViewState["strWhere"].ToString());
        }
        else
        {

            // Each criterion appends either a single space or a fragment starting with AND, so
            // skipped criteria still leave a valid concatenation. The title becomes a contains
            // match on SCH_TITLE.
            strWhere.Append(string.IsNullOrEmpty(txtTitle.Text.Trim()) ? " " : " AND S.SCH_TITLE LIKE N'%" + base.FilterSql(txtTitle.Text) + "%'");
            // An empty selected value adds no condition. Any other value is parsed with int.Parse,
            // so a value that is not numeric throws FormatException.
            strWhere.Append(string.IsNullOrEmpty(ddlPriority.SelectedValue.Trim()) ? " " : " AND S.SCH_PRIORITY = " + int.Parse(ddlPriority.SelectedValue.Trim()));
            strWhere.Append(string.IsNullOrEmpty(ddlStatus.SelectedValue.Trim()) ? " " : " AND S.SCH_STATUS_CD = " + int.Parse(ddlStatus.SelectedValue.Trim()));

            // Both date bounds test SCH_START_DT, so schemes are chosen by their start date.
            if (txtStartDT.Text.Trim() != "")
            {
                strWhere.Append(string.Format(" AND S.SCH_START_DT >= N'{0}' ", base.FilterSql(txtStartDT.Text)));
            }
            DateTime endDT;
            // The upper bound is applied only when the end text parses. An end of day D becomes
            // SCH_START_DT < D+1, which includes the whole of D.
            if (txtEndDT.Text.Trim() != "" && DateTime.TryParse(txtEndDT.Text.Trim(), out endDT))
            {
                strWhere.Append(string.Format(" AND S.SCH_START_DT < N'{0}' ", endDT.AddDays(1).ToShortDateString()));
            }
            this.ViewState["strWhere"] = strWhere.ToString();
        }

        // The current employee number is passed to GetList as its own argument, not placed in the
        // filter.
        DataTable dt = schBl.GetList(pageIndex, strWhere.ToString(), strSort, base.UserInfo.EMP_EMP_NO, out totalCount);
        gvList.DataSource = dt;
        gvList.DataBind();

        // The enabled state is recomputed from the freshly bound rows on every bind, and the
        // bottom button copies the top one.
        btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvList, "chkSelect");
        btnDeleteUp.Enabled = btnDelete.Enabled;

        pager.PageSize = DefaultPageSize;
        pager.CurrentPageIndex = pageIndex;
        pager.RecordCount = totalCount;

        // RecordCount is set before CustomInfoText reads it back together with PageCount.
        pager.CustomInfoText = string.Format(base.GetMutillanguage("COMMON_GridView_Paging_Text"), pager.RecordCount, pager.PageCount);
    }
    /// <summary>
    /// This is the only handler that drops the cached filter so the current inputs take effect. It
    /// also resets the sort and returns to page 1.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        hfLoad.Value = "1";
        this.ViewState.Remove("strWhere");
        ResetSort();
        BindGrid(1);
        // When the search finds exactly one scheme, its title link is wired to open that scheme's
        // view dialog with op=0.
        if (gvList.Rows.Count == 1)
        {
            LinkButton lbtn = gvList.Rows[0].FindControl("lbtnTitle") as LinkButton;
            HiddenField hfKey = gvList.Rows[0].FindControl("hfKey") as HiddenField;
            ShowModalDialog(lbtn, "Studio_Scheme", "Studio/SchemeInfo.aspx?op=0&key=" + hfKey.Value, 540, 550, false);
        }
    }
    /// <summary>
    /// Postback from the new button. It clears the sort and shows page 1 with the cached filter.
    /// </summary>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        ResetSort();
        BindGrid(1);
    }
    /// <summary>
    /// Deletes each checked row whose key still loads and logs it as a scheme deletion under the
    /// current employee number. Rows that no longer load are skipped without a log entry.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        foreach (GridViewRow row in gvList.Rows)
        {
            CheckBox chkSelect = (CheckBox)row.FindControl("chkSelect");
            if (chkSelect != null && chkSelect.Checked)
            {
                HiddenField hfKey = (HiddenField)row.FindControl("hfKey");
                string strKey = Convert.ToString(hfKey.Value);

                if (schBl.GetModel(strKey) != null)
                {
                    schBl.Delete(strKey);
                    //记录日志
                    LogHelper.WriteBusinessLog(ConstantEnum.LogClass.SchemeStuido, strKey, base.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.DEL);
                }
            }
        }
        // Always returns to page 1, even if the deletes emptied a later page.
        BindGrid(1);
    }
    /// <summary>
    /// Same as btnNew_Click: resets the sort and rebinds page 1.
    /// </summary>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        ResetSort();
        BindGrid(1);
    }

    #region 事件

    /// <summary>
    /// Wires each data row from the cached rights and the row's creator.
    /// </summary>
    protected void gvList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            HiddenField hfCreate = e.Row.FindControl("hfCreate") as HiddenField;
            CheckBox chkSelect = e.Row.FindControl("chkSelect") as CheckBox;
            ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            bool bUpdateAuth = this.UpdateAuth;
            bool bDelAuth = this.DelAuth;
            // The select box stays enabled only when the row's hfCreate equals the current
            // employee number and the delete right is held. For example, a user with the delete
            // right still cannot select another employee's scheme.
            if (!(base.UserInfo.EMP_EMP_NO == hfCreate.Value && bDelAuth == true)) chkSelect.Enabled = false;

            LinkButton lbtnTitle = e.Row.FindControl("lbtnTitle") as LinkButton;
            HiddenField hfKey = e.Row.FindControl("hfKey") as HiddenField;
            // Edit opens op=2 only with the edit right and otherwise shows a disabled image. The
            // title link always opens op=0.
            if (ibtnEdit != null)
            {
                if (bUpdateAuth == true)
                {
                    ShowModalDialog2(ibtnEdit, "Studio_Scheme", "Studio/SchemeInfo.aspx?op=2&key=" + hfKey.Value, 540, 550, true);
                }
                else
                {
                    ibtnEdit.ImageUrl = "~/images/disedit.png";
                    ibtnEdit.Enabled = false;
                }
            }
            //标题超链接
            ShowModalDialog2(lbtnTitle, "Studio_Scheme", "Studio/SchemeInfo.aspx?op=0&key=" + hfKey.Value, 540, 550, true);
        }
    }
    protected void gvList_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Sort expressions that no grid column declares are ignored.
        bool sortable = false;
        foreach (DataControlField field in gvList.Columns)
        {
            if (!string.IsNullOrEmpty(field.SortExpression) && field.SortExpression == e.SortExpression)
            {
                sortable = true;
                break;
            }
        }
        if (!sortable) return;

        // Unbolds the previous sort header and bolds the new one. If both are the same column, the
        // second test bolds it again.
        foreach (DataControlField field in gvList.Columns)
        {
            if (field.SortExpression == hfSortField.Value)
            {
                field.HeaderStyle.Font.Bold = false;
            }
            if (field.SortExpression == e.SortExpression)
            {
                field.HeaderStyle.Font.Bold = true;
            }
        }
        // Clicking the current column toggles the direction between 0 and 1, and a new column
        // starts at 0. For example, column X clicked twice gives X, then X DESC.
        if (hfSortField.Value == e.SortExpression)
        {
            hfSortDirection.Value = hfSortDirection.Value == "0" ? "1" : "0";
        }
        else
        {
            hfSortField.Value = e.SortExpression;
            hfSortDirection.Value = "0";
        }
        string sortDir = "";
        if (hfSortDirection.Value == "1") sortDir = " DESC ";

        string strSort = hfSortField.Value + sortDir;
        // Cached so that paging keeps the order. A new sort always restarts at page 1.
        this.ViewState["sortStr"] = strSort;
        BindGrid(1);
    }

    /// <summary>
    /// Clears the sort in the hidden fields and in view state, and unbolds only the first header
    /// that matches the old field.
    /// </summary>
    private void ResetSort()
    {
        foreach (DataControlField field in gvList.Columns)
        {
            if (field.SortExpression == hfSortField.Value)
            {
                field.HeaderStyle.Font.Bold = false;
                break;
            }
        }

        hfSortField.Value = "";
        hfSortDirection.Value = "0";

        this.ViewState["sortStr"] = "";
    }
    /// <summary>
    /// 页码改变
    /// </summary>
    /// <param name="src"></param>
    /// <param name="e"></param>
    protected void pager_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // Keeps the cached filter and sort; only the page index changes.
        pager.CurrentPageIndex = e.NewPageIndex;
        BindGrid(pager.CurrentPageIndex);
    }


    #endregion

    /// <summary>
    /// Rebinds page 1 with the cached sort and filter, without resetting the sort.
    /// </summary>
    protected void lbtnTitle_Click(object sender, EventArgs e)
    {
        BindGrid(1);
    }
}
