/*
 * Lists the recordings of one customer, named by the custkey query value, in a paged and sortable
 * grid, and lets permitted users edit or bulk-delete them. On first load the page stores the key,
 * reads permissions, localizes the headers and binds page 1. Every later action (sort, page
 * change, return from edit, delete) ends in BindGV. BindGV builds the order text from the
 * ViewState sort properties and asks RecordingBL for one page. The edit and delete flags are kept
 * in ViewState and read while each row binds, so they must be set before the first bind.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common;

public partial class CustomerResource_MoreCustRecordList : PageBase
{
    RecordingBL recordBll = new RecordingBL();

    #region 动态Session属性
    /// <summary>
    /// Column of the previous sort click, used only to toggle direction; it is cleared after a
    /// repeated click so the toggle starts over.
    /// </summary>
    private string PrevSortExpression
    {
        get
        {
            if (ViewState["PrevSortExpression"] == null)
                return null;
            return (string)ViewState["PrevSortExpression"];

        }
        set { ViewState["PrevSortExpression"] = value; }

    }
    private string CurrentSortExpression
    {
        get
        {
            if (ViewState["CurrentSortExpression"] == null)
                return null;
            return (string)ViewState["CurrentSortExpression"];
        }
        set { ViewState["CurrentSortExpression"] = value; }
    }

    /// <summary>
    /// Reads as ascending when nothing is stored, so the first bind and a cleared sort both produce
    /// ASC.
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

    /// <summary>
    /// Order text last passed to the data layer; BindGV rewrites it on every bind.
    /// </summary>
    public string SortJoinConditions
    {
        get
        {
            return ViewState["SortJionConditions"].ToString();
        }
        set
        {
            ViewState["SortJionConditions"] = value;
        }
    }
    #endregion 动态Session属性

    /// <summary>
    /// Edit permission kept across postbacks; false until AuthenticateUser sets it, and rows bound
    /// while it is false get the disabled edit image.
    /// </summary>
    public bool UpdateAuth
    {
        get
        {
            if (ViewState["UpdateAuth"] == null)
                return false;

            return (bool)ViewState["UpdateAuth"];
        }
        set
        {
            ViewState["UpdateAuth"] = value;
        }
    }
    /// <summary>
    /// Delete permission kept across postbacks; false when unset, which disables every row checkbox
    /// during binding.
    /// </summary>
    public bool DeleteAuth
    {
        get
        {
            if (ViewState["DeleteAuth"] == null)
                return false;
            return (bool)ViewState["DeleteAuth"];
        }
        set
        {
            ViewState["DeleteAuth"] = value;
        }
    }

    /// <summary>
    /// The order matters: custkey must be in ViewState before BindGV reads it, and the permission
    /// flags must be set before RowDataBound runs inside the bind.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Request.QueryString["custkey"] != null)
            {
                this.ViewState["custkey"] = Request.QueryString["custkey"].ToString();
            }
            AuthenticateUser();
            InitMutilLanguage();
            BindGV(1);
            // ShowConfirm runs on the client before the postback, and a false return cancels the
            // delete; the messages come from the script lookup because they sit inside
            // single-quoted JavaScript strings.
            btnDelete.Attributes["onclick"] = "return ShowConfirm('gvRecordList','" + base.GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + base.GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            CloseConfirm(btnClose, "COMMON_Button_Close");
        }
    }

    /// <summary>
    /// 多语言初始化
    /// </summary>
    private void InitMutilLanguage()
    {
        // Headers are set by fixed column position, so reordering columns in the markup shifts
        // these labels; columns 0 and 1 keep their markup headers.
        gvRecordList.Columns[2].HeaderText = GetMutillanguage("CODE_DESCR_CALLNO");
        gvRecordList.Columns[3].HeaderText = GetMutillanguage("CODE_DESCR_CALLTIME");
        gvRecordList.Columns[4].HeaderText = GetMutillanguage("CustomerResource_CustName");//客户名称
        gvRecordList.Columns[5].HeaderText = GetMutillanguage("CustomerResource_ContactName");//联系人名称
        gvRecordList.Columns[6].HeaderText = GetMutillanguage("CustomerService_dealWith");//处理情况  
    }

    /// <summary>
    /// 检查权限
    /// </summary>
    private void AuthenticateUser()
    {

        ConstantEnum.UserControl mid = ConstantEnum.UserControl.CUSTOMER_CALLCENTER_LIST;

        base.AuthorizationReview(mid);
        UpdateAuth = Authorization.Validate(UserInfo.USER_ID, mid, ConstantEnum.Operate.EDIT);
        DeleteAuth = Authorization.Validate(UserInfo.USER_ID, mid, ConstantEnum.Operate.DELETE);
        btnDelete.Attributes["onclick"] = "return ShowConfirm('gvRecordList','" + base.GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + base.GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
        // Without delete permission the button is hidden outright, and RowDataBound also disables
        // the row checkboxes.
        btnDelete.Visible = DeleteAuth;
    }

    /// <summary>
    /// 绑定GridView录音列表
    /// </summary>
    /// <param name="index"></param>
    protected void BindGV(int index)
    {
        int total = 0;
        string strWhere = "";
        // Direction is only used when a sort column exists; for example, column X with Descending
        // gives "X DESC", while no column passes an empty string.
        string strOrder = (CurrentSortDirection == SortDirection.Ascending ? "ASC" : "DESC");
        string execute = string.Empty;
        if (!string.IsNullOrEmpty(CurrentSortExpression))
        {
            execute = CurrentSortExpression + " " + strOrder;
        }
        SortJoinConditions = execute;
        // Requests one page of DefaultPageSize rows at the given index, limited to this customer
        // and the customer recording type; total receives the full row count for the pager.
        DataTable dt = recordBll.GetRecordList(UIHelper.DefaultPageSize, index, execute, UserInfo.EMP_EMP_NO, strWhere, out total, this.ViewState["custkey"].ToString(), (int)ConstantEnum.RECORDINGTYPE.CUST);
        gvRecordList.DataSource = dt;
        gvRecordList.DataBind();


        // Must follow DataBind, because the helper looks at the chkSelect boxes of the freshly
        // bound rows.
        btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvRecordList, "chkSelect");

        // The info text is formatted from RecordCount and PageCount, so the page size and record
        // count must be set first.
        pageLog.PageSize = UIHelper.DefaultPageSize;
        gvRecordList.PageSize = pageLog.PageSize;
        pageLog.CurrentPageIndex = index;
        pageLog.RecordCount = total;
        pageLog.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pageLog.RecordCount, pageLog.PageCount);
    }


    /// <summary>
    /// Runs when the edit dialog returns; rebinding from page 1 shows the changed values, and the
    /// dialog result tells the opener to refresh.
    /// </summary>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        BindGV(1);
        //刷新父窗体
        ExecuteClientFunction("window.returnValue=true;");
    }

    /// <summary>
    /// 批量删除录音
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDeleteLog_Click(object sender, EventArgs e)
    {
        // Records whether at least one delete succeeded, so the opener is told to refresh even if
        // a later delete fails.
        bool ret = false;
        for (int i = 0; i < gvRecordList.Rows.Count; i++)
        {
            HiddenField RE_KEY = gvRecordList.Rows[i].FindControl("RE_KEY") as HiddenField;
            ImageButton ibtnEdit = gvRecordList.Rows[i].FindControl("ibtnEdit") as ImageButton;
            CheckBox chkSelect = (CheckBox)gvRecordList.Rows[i].FindControl("chkSelect");
            // Rows without a checked box or a key are skipped. A failed delete shows a message and
            // stops the loop, which leaves later selected rows in place while earlier deletions
            // stay done.
            if (chkSelect != null && chkSelect.Checked && RE_KEY != null)
            {
                if (recordBll.ClearCustMan(Method.FixToInt(RE_KEY.Value)))
                {
                    LogHelper.WriteBusinessLog(ConstantEnum.LogClass.CUSTOMER_CALLCENTER_LIST, RE_KEY.Value, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.DELETE);
                    ret = true;
                }
                else
                {
                    DisplayClientMessageByLanKey("COMMON_Message_Delete_Failed");
                    break;
                }
            }
        }
        if (ret)
            //刷新父窗体
            ExecuteClientFunction("window.returnValue=true;");

        // Rebinds from page 1 in every case so deleted rows disappear and the pager count updates.
        BindGV(1);
    }

    /// <summary>
    /// Runs for each row during DataBind; the phone link opens the record dialog with op=0, and the
    /// edit button opens it with op=2, both for the row key.
    /// </summary>
    protected void gvRecordList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox chkSelect = (CheckBox)e.Row.FindControl("chkSelect");
            ImageButton ibtnEdit = (ImageButton)e.Row.FindControl("ibtnEdit");
            LinkButton lbtnPhone = (LinkButton)e.Row.FindControl("lbtnPhone");
            HiddenField RE_FILE_PATH = (HiddenField)e.Row.FindControl("RE_FILE_PATH");
            LinkButton ShowRadio = (LinkButton)e.Row.FindControl("ShowRadio");
            HiddenField RE_KEY = (HiddenField)e.Row.FindControl("RE_KEY");
            HiddenField go = (HiddenField)e.Row.FindControl("RE_MULTI_FG");
            HyperLink hyperLnkRedio = e.Row.FindControl("lnkRedio") as HyperLink;
            string text = RE_FILE_PATH.Value;

            // Backslashes become forward slashes before URL-encoding; an empty path stays empty,
            // and the check below uses that to find rows with no recording file.
            string encodedPath = Server.UrlEncode(text.Replace("\\", "/"));

            ShowModalDialog2(lbtnPhone, "CODE_DESCR_RECORDLIST", "CustomerResource/RecordInfo.aspx?op=" + 0 + "&re_Key=" + RE_KEY.Value + "", 360, 320, true);

            if (encodedPath == "")
            {
                // With no file, the link text is HTML-decoded and the link disabled so it cannot
                // be followed.
                hyperLnkRedio.Text = HtmlEcodeToText(hyperLnkRedio.Text);
                hyperLnkRedio.Enabled = false;
            }

            if (UpdateAuth)
            {
                ShowModalDialog2(ibtnEdit, "CODE_DESCR_RECORDLIST", "CustomerResource/RecordInfo.aspx?re_Key=" + RE_KEY.Value + " &op=" + 2 + "", 360, 320, true);
            }
            else
            {
                ibtnEdit.ImageUrl = "~/images/disedit.png";
                ibtnEdit.Enabled = false;
            }

            if (chkSelect != null)
            {
                // Checkboxes follow the delete permission, so users without it cannot select rows.
                chkSelect.Enabled = DeleteAuth;
            }
        }
    }


    #region 排序
    protected void gvRecordList_Sorting(object sender, GridViewSortEventArgs e)
    {
        // A second click on the same column forces descending and forgets the column. For example,
        // clicking A gives A with the grid's direction, and clicking A again gives A DESC. A third
        // click then uses whatever direction the grid reports.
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
        // Restyles the headers before rebinding; the bold style is set on the column field, so it
        // applies to the header that binding renders.
        ChangeHeaders();
        BindGV(1);
    }
    #endregion 排序

    #region 分页控件
    /// <summary>
    /// Rebinds the page the pager asked for, keeping the current sort.
    /// </summary>
    protected void pageLog_PageChanged(Object src, ValraLix.PageChangedEventArgs e)
    {
        pageLog.CurrentPageIndex = e.NewPageIndex;
        BindGV(pageLog.CurrentPageIndex);
    }
    #endregion 分页控件

    #region ܽɫ
    /// <summary>
    /// Unbolds the current sort column and removes the stored column and direction; the next bind
    /// then sends no order text, and the direction reads back as ascending.
    /// </summary>
    private void ResetSort()
    {
        foreach (DataControlField field in gvRecordList.Columns)
        {
            if (field.SortExpression == this.CurrentSortExpression)
            {
                field.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        CurrentSortExpression = null;
        ViewState["CurrentSortDirection"] = null;
    }


    /// <summary>
    /// Needs HeaderRow, which exists once the grid has been bound. Each header cell leads to its
    /// column field, and only the field whose SortExpression equals the current one is bold; all
    /// others are reset.
    /// </summary>
    private void ChangeHeaders()
    {
        GridViewRow row = gvRecordList.HeaderRow;
        for (int i = 0; i < row.Cells.Count; i++)
        {
            if (row.Cells[i] is DataControlFieldCell)
            {
                DataControlField field = ((DataControlFieldCell)row.Cells[i]).ContainingField;
                if (field.SortExpression != null && field.SortExpression == this.CurrentSortExpression)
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
    #endregion ܽɫ

}
