/*
 * Lists sent mail records in a paged, sortable grid and can show either the current user's mail or
 * all mail. Page_Load reads modelType ("ps" or "pb") to pick the permission, the delete-log dialog
 * and the visible columns. It defaults the date range to the current week. BindGV turns the filter
 * boxes and the ViewState sort string into a WHERE fragment and asks MailRecordBL for one page.
 * Sorting keeps the column and direction in hidden fields and stores the resulting ORDER text in
 * ViewState["sortStr"]. Searching and paging both call back into BindGV.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SystemSetting;
using System.Data;

public partial class SystemSetting_EmailRecord : PageBase
{
    /// <summary>
    /// 邮件操作日志BLL
    /// </summary>
    private MailRecordBL mailBL = new MailRecordBL();

    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            txtStartDT.Text = DateTimeEx.GetFristDateOfWeek(DateTime.Now).ToShortDateString();
            txtEndDT.Text = DateTimeEx.GetLastDateOfWeek(DateTime.Now).ToShortDateString();
            InitMutilLanguage();
            // Without modelType the page returns before binding, so the grid stays empty.
            if (Request["modelType"] == null)
                return;
            if (Request["modelType"] == "ps")
            {
                AuthorizationReview(ConstantEnum.UserControl.MailLogQuery_Emp);
                btnDeleteLog.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.MailLogQuery_Emp, ConstantEnum.Operate.DeleteLog);
                ShowModalDialog2(btnDeleteLog, "COMMON_Button_DeleteLog", "SystemSetting/DeleteLog.aspx?op=3&modelType=ps", 430, 350, true);
                // Personal mode hides the sender filter and the sender column, since every row
                // belongs to the current user.
                tdtxtSender.Style.Add(HtmlTextWriterStyle.Display, "none");
                tdlblSender.Style.Add(HtmlTextWriterStyle.Display, "none");

                gvMailList.Columns[3].Visible = false;
            }

            if (Request["modelType"] == "pb")
            {
                AuthorizationReview(ConstantEnum.UserControl.MailLogQuery);
                btnDeleteLog.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.MailLogQuery, ConstantEnum.Operate.DeleteLog);
                ShowModalDialog2(btnDeleteLog, "COMMON_Button_DeleteLog", "SystemSetting/DeleteLog.aspx?op=3&modelType=pb", 430, 350, true);
            }
            // A modelType other than "ps" or "pb" still reaches BindGV, which then binds an empty
            // table.
            BindGV(1);
        }
    }

    /// <summary>
    /// 初始化多语言
    /// </summary>
    private void InitMutilLanguage()
    {
        // The grid columns are addressed by position, so the column order in the markup must match
        // indexes 1 to 5.
        UIHelper.BindCodesToDdl(ddlStatus, "EMAIL_SMS_SEND_STATUS_CD", true);
        gvMailList.Columns[1].HeaderText = GetMutillanguage("SystemSetting_Emailtitle");
        gvMailList.Columns[2].HeaderText = GetMutillanguage("SystemSetting_EmailRecipient");
        gvMailList.Columns[3].HeaderText = GetMutillanguage("SystemSetting_Sender");
        gvMailList.Columns[4].HeaderText = GetMutillanguage("SystemSetting_SendDateTime");    
        gvMailList.Columns[5].HeaderText = GetMutillanguage("SystemSetting_Status");    
    }

    /// <summary>
    /// 查询追加条件
    /// </summary>
    /// <param name="index"></param>
    protected void BindGV(int index)
    {
        int total = 0;
        string strSortType = "";
        int statusCd;
        DateTime startDt, endDt;
        // 查询追加条件
        StringBuilder whereStr = new StringBuilder();
        // Dates are written as yyyyMMdd; a date that fails to parse adds no condition.
        whereStr.Append(DateTime.TryParse(txtStartDT.Text.Trim(), out startDt) ? string.Format(" AND M.MAIL_DT >= N'{0}' ", startDt.ToString("yyyyMMdd")) : "");
        // " 23:59:59" is appended to the end date so mail sent at any time on the last day is
        // included.
        whereStr.Append(DateTime.TryParse(txtEndDT.Text.Trim(), out endDt) ? string.Format(" AND M.MAIL_DT <=N'{0} 23:59:59' ", endDt.ToString("yyyyMMdd")) : "");
        whereStr.Append(txtSubject.Text.Trim() != "" ? string.Format(" AND M.MAIL_SUBJECT LIKE N'%{0}%' ", Method.FilterSql(txtSubject.Text.Trim())) : "");
        whereStr.Append(txtSender.Text.Trim() != "" ? string.Format(" AND E.EMP_Name LIKE N'%{0}%' ", Method.FilterSql(txtSender.Text.Trim())) : "");
        // Only a numeric status adds a condition, so a non-numeric choice such as an empty one
        // matches every status.
        whereStr.Append(!int.TryParse(ddlStatus.SelectedValue.Trim(), out statusCd) ? "" : string.Format(" AND M.MAIL_STATUS_CD={0}", statusCd));

        if (ViewState["sortStr"] != null)
            strSortType = ViewState["sortStr"].ToString();

        DataTable dt = new DataTable();
        //人员查询
        if (Request["modelType"] == "ps")
        {
            // Personal mode limits the query to the current employee number; "pb" mode queries all
            // mail.
            dt = mailBL.GetMailList(UIHelper.DefaultPageSize, index, strSortType, UserInfo.EMP_EMP_NO, whereStr.ToString(), out total);
        }
        if (Request["modelType"] == "pb")
        {
            dt = mailBL.GetAllMailList(UIHelper.DefaultPageSize, index, strSortType, whereStr.ToString(), out total);
        }
        gvMailList.DataSource = dt;
        gvMailList.DataBind();
        // The delete-log button is enabled according to the chkSelect boxes in the newly bound
        // rows.
        btnDeleteLog.Enabled = UIHelper.CtrlDeleteBtnEnable(gvMailList, "chkSelect");
        pageLog.PageSize = UIHelper.DefaultPageSize;
        gvMailList.PageSize = pageLog.PageSize;
        pageLog.CurrentPageIndex = index;
        pageLog.RecordCount = total;
        // The paging text is filled from the total record count and the page count that the pager
        // derives from it.
        pageLog.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pageLog.RecordCount, pageLog.PageCount);
    }


    protected void btSearch_Click(object sender, EventArgs e)
    {
        ResetSort();
        BindGV(1);
    }

    protected void btnDeleteLog_Click(object sender, EventArgs e)
    {
        // Only rebinds the grid from page 1; nothing is deleted here.
        BindGV(1);
    }

    protected void gvMailList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType.Equals(DataControlRowType.DataRow))
        {
            LinkButton lbtnSubject = new LinkButton();
            lbtnSubject = (LinkButton)e.Row.FindControl("lbtnSubject");
            lbtnSubject.ToolTip = lbtnSubject.Text;
            Label lb = new Label();
            lb = (Label)e.Row.FindControl("lblmailID");
            // Each subject link shows its full text as a tooltip and opens the record in a 550x550
            // view dialog, keyed by the hidden mail ID label.
            PageBase.ShowModalDialog2(lbtnSubject, "SystemSetting_MessageRecord", "SystemSetting/MessageRecordInfo.aspx?op=view&reqKey=" + lb.Text + "&mType=mail", 550, 550, true);
        }
    }
    #region 列排序

    /// <summary>
    /// GRIDVIEW排序方法
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvMailList_Sorting(object sender, GridViewSortEventArgs e)
    {
        foreach (DataControlField field in gvMailList.Columns)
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
        // Clicking the same column again switches the direction between "0" and "1". A new column
        // starts at "0". For example, a first click on a column gives " ASC " and a second click
        // gives " DESC ".
        if (hfSortField.Value == e.SortExpression)
        {
            hfSortDirection.Value = ((hfSortDirection.Value == "0") ? "1" : "0");
        }
        else
        {
            hfSortField.Value = e.SortExpression;
            hfSortDirection.Value = "0";
        }
        string strSortType = "";
        if (hfSortDirection.Value == "1")
        {
            strSortType = " DESC ";
        }
        else
        {
            strSortType = " ASC ";
        }
        // A sort field is used only when it matches a column's SortExpression; otherwise the sort
        // string is empty.
        string strsort = IsGridSortExpression(hfSortField.Value) ? hfSortField.Value + strSortType : "";
        ViewState["sortStr"] = strsort;
        BindGV(1);
    }

    /// <summary>
    /// Returns true only when some column has a non-empty SortExpression equal to val.
    /// </summary>
    private bool IsGridSortExpression(string val)
    {
        foreach (DataControlField field in gvMailList.Columns)
        {
            if (!string.IsNullOrEmpty(field.SortExpression) && field.SortExpression == val)
                return true;
        }
        return false;
    }

    protected void pageLog_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        pageLog.CurrentPageIndex = e.NewPageIndex;
        // The pager's new index is passed straight to BindGV, and the index is 1-based like the
        // calls from search and sort.
        BindGV(pageLog.CurrentPageIndex);
    }

    /// <summary>
    /// 清空排序状态
    /// </summary>
    private void ResetSort()
    {
        foreach (DataControlField field in gvMailList.Columns)
        {
            if (field.SortExpression == hfSortField.Value)
            {
                field.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        hfSortField.Value = "";
        hfSortDirection.Value = "0";
        // The sort string is cleared as well, so the next bind uses the default order.
        ViewState["sortStr"] = "";
    }
    #endregion
}
