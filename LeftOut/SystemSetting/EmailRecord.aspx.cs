/*
 * Lists stored email records with filters, a sortable server-paged grid, a recipient column, view
 * and edit dialogs, and deletion of checked records. The grid is rebound in every Page_Load, and
 * the checked record keys are collected into DeleteList just before that, so handlers that run
 * after Load still see the user's selection. Edit and delete rights are worked out once on first
 * load and kept in ViewState. RowDataBound loads each row's recipient lists into hidden fields,
 * and bindSender then turns them into links and labels.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL.CustomerService;
using Lorrolio.CRMS.Common;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.Entities.CustomerResource;

public partial class SystemSetting_EmailRecord : PageBase
{
    private EmailBLL emailBll = new EmailBLL();
    /// <summary>
    /// Upper limit passed to the recipient queries for each row. When the total count is higher,
    /// bindSender appends "..." after the recipients it shows.
    /// </summary>
    private const int MaxNumber = 20;
    private CustContactManBLL ccmBLL = new CustContactManBLL();

    #region 属性
    /// <summary>
    /// Holds the expression of the previous sort click, so that a second click on the same column
    /// can be recognized and turned into a descending sort.
    /// </summary>
    private string PrevSortExpression
    {
        get
        {
            if (ViewState["PrevSortExpression"] == null)
            {
                return null;
            }
            else
            {
                return (string)ViewState["PrevSortExpression"];
            }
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
            {
                return null;
            }
            else
            {
                return (string)ViewState["CurrentSortExpression"];
            }
        }
        set
        {
            ViewState["CurrentSortExpression"] = value;
        }
    }

    /// <summary>
    /// Defaults to Ascending when nothing is stored. ResetSort clears the entry to return to that
    /// default.
    /// </summary>
    private SortDirection CurrentSortDirection
    {
        get
        {
            if (ViewState["CurrentSortDirection"] == null)
            {
                return SortDirection.Ascending;
            }
            else
            {
                return (SortDirection)ViewState["CurrentSortDirection"];
            }
        }
        set { ViewState["CurrentSortDirection"] = value; }
    }

    /// <summary>
    /// BindGV writes the full sort text here under the ViewState key "SortJionConditions".
    /// </summary>
    public string SortJoinConditions
    {
        get { return ViewState["SortJionConditions"].ToString(); }
        set { ViewState["SortJionConditions"] = value; }
    }

    /// <summary>
    /// 编辑权限
    /// </summary>
    public bool UpdateAuth
    {
        // An unset value reads as false, so without AuthenticateUser having run, editing and
        // deleting stay off.
        get
        {
            if (ViewState["UpdateAuth"] == null)
                return false;
            return (Boolean)ViewState["UpdateAuth"];
        }
        set { ViewState["UpdateAuth"] = value; }
    }

    /// <summary>
    /// 删除权限
    /// </summary>
    public bool DeleteAuth
    {
        get
        {
            if (ViewState["DeleteAuth"] == null)
                return false;
            return (Boolean)ViewState["DeleteAuth"];
        }
        set { ViewState["DeleteAuth"] = value; }
    }
    #endregion

    #region 页面事件
    /// <summary>
    /// Page_Load
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The date range starts as the current week, taken from DateTimeEx for today and
            // formatted with ToShortDateString.
            txtStartDT.Text = DateTimeEx.GetFristDateOfWeek(DateTime.Now).ToShortDateString();
            txtEndDT.Text = DateTimeEx.GetLastDateOfWeek(DateTime.Now).ToShortDateString();
            AuthenticateUser();
            InitMutilLanguage();
        }
        // The checked rows must be read before BindGV replaces the grid rows; otherwise
        // btnDeleteLog_Click, which runs after Load, would find no selection.
        GetDeleteList();
        // Binding on every request also rebuilds the dynamic recipient links from bindSender
        // before postback events are raised, which their Click handler needs.
        BindGV(1);
    }

    /// <summary>
    /// 查询
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btSearch_Click(object sender, EventArgs e)
    {
        // Clears the sort before rebinding, so a new search starts unsorted on page 1.
        ResetSort();
        BindGV(1);
    }

    /// <summary>
    /// 翻页
    /// </summary>
    /// <param name="src"></param>
    /// <param name="e"></param>
    protected void pageLog_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        pageLog.CurrentPageIndex = e.NewPageIndex;
        BindGV(pageLog.CurrentPageIndex);
    }

    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        BindGV(1);
    }

    protected void btnDeleteLog_Click(object sender, EventArgs e)
    {
        // Deletes each record collected in Page_Load and writes a business log entry with the
        // current user's employee number. An empty list deletes nothing, and the grid is still
        // rebound.
        foreach (int key in DeleteList)
        {
            emailBll.Delete(key);
            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.Email, key.ToString(), UserInfo.EMP_EMP_NO, LogEditType.Delete);
        }
        BindGV(1);
    }

    protected void gvMailList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton lbtn = new LinkButton();
            lbtn = (LinkButton)e.Row.FindControl("lbtnSubject");
            lbtn.ToolTip = lbtn.Text;
            CheckBox chkSelect = (CheckBox)e.Row.FindControl("chkSelect");
            ImageButton ibtnEdit = (ImageButton)e.Row.FindControl("ibtnEdit");
            HiddenField hfemailKey = e.Row.FindControl("hfEmailKey") as HiddenField;
            HiddenField hfemailFrom = e.Row.FindControl("hfEmailFrom") as HiddenField;
            HiddenField hfccmKeys = e.Row.FindControl("hfCcmKeys") as HiddenField;
            HiddenField hfcustKeys = e.Row.FindControl("hfCustKeys") as HiddenField;
            HiddenField hftoEmails = e.Row.FindControl("hfToEmails") as HiddenField;
            HiddenField hftoEmailsCount = e.Row.FindControl("hfToEmailsCount") as HiddenField;

            // The four lookups use the send-type value: the addresses, contact keys and customer
            // keys are capped at MaxNumber, and the count is the full total. They are stored in
            // hidden fields because bindSender reads them after DataBind.
            int emailkey = Method.FixToInt(hfemailKey.Value);

            hftoEmails.Value = emailBll.GetEmailsByEmailType((int)ConstantEnum.CUST_CONTACT_EMAIL.Send, emailkey,
                                                             MaxNumber);

            hfccmKeys.Value = emailBll.GetCCMKeyByEmailType((int)ConstantEnum.CUST_CONTACT_EMAIL.Send, emailkey,
                                                             MaxNumber);

            hfcustKeys.Value = emailBll.GetCUSTKeyByEmailType((int)ConstantEnum.CUST_CONTACT_EMAIL.Send, emailkey,
                                                             MaxNumber);

            hftoEmailsCount.Value =
                emailBll.GetEmailsCountByEmailType((int)ConstantEnum.CUST_CONTACT_EMAIL.Send, emailkey).ToString();

            // The subject link opens the record in view mode. The edit icon opens edit mode only
            // with UpdateAuth; otherwise it shows the disabled image and cannot be clicked.
            PageBase.ShowModalDialog2(lbtn, "COMMON_LABLE_MAILRECORD", 
                 "CustomerResource/EmailRecordInfo.aspx?op="+(int)ConstantEnum.OP.View+"&emailKey=" + hfemailKey.Value+ "&EmailFrom=" + hfemailFrom.Value,
                880, 700, true);
            if (UpdateAuth)
            {
                PageBase.ShowModalDialog2(ibtnEdit, "COMMON_LABLE_MAILRECORD",
   "CustomerResource/EmailRecordInfo.aspx?emailKey=" + hfemailKey.Value + "&op=" + (int)ConstantEnum.OP.Edit + "&mType=mail&EmailFrom=" + hfemailFrom.Value,
   880, 700, true);
            }
            else
            {
                ibtnEdit.ImageUrl = "~/images/disedit.png";
                ibtnEdit.Enabled = false;
            }

            if (chkSelect != null)
            {
                // Without DeleteAuth the checkbox is disabled, so GetDeleteList cannot pick up
                // that row.
                chkSelect.Enabled = DeleteAuth;
            }
        }
    }

    /// <summary>
    /// 绑定联系人数据
    /// </summary>
    private void bindSender()
    {

        foreach (GridViewRow row in gvMailList.Rows)
        {
            HiddenField hfccmKeys = row.FindControl("hfCcmKeys") as HiddenField;
            HiddenField hfcustKeys = row.FindControl("hfCustKeys") as HiddenField;
            HiddenField hftoEmails = row.FindControl("hfToEmails") as HiddenField;
            HiddenField hfToEmailsCount = row.FindControl("hfToEmailsCount") as HiddenField;

            // The three lists are matched by position, so the email list must have at least as
            // many entries as the contact list. For example, contacts "5;7", emails "a@x;b@y" and
            // customers "1;2" give the name of contact 5, "<a@x>;", then the name of contact 7 and
            // "<b@y>".
            string[] custKeys = hfcustKeys.Value.Split(';');
            string[] ccmKeys = hfccmKeys.Value.Split(';');
            string[] toEmails = hftoEmails.Value.Split(';');

            if (ccmKeys.Length > 0)
            {
                for (int i = 0; i < ccmKeys.Length; i++)
                {
                    CustContactMan sender = null;
                    // An empty key or an unknown contact leaves the link text empty, but the
                    // address label is still added.
                    if (!String.IsNullOrEmpty(ccmKeys[i]))
                    {
                        sender = ccmBLL.GetCustContactManByKey(ccmKeys[i]);
                    }
                    LinkButton lbtn = new LinkButton();
                    // The IDs repeat in every row; each GridViewRow is a naming container, so they
                    // stay unique on the page.
                    lbtn.ID = "lbtnCcmKey" + i.ToString();
                    lbtn.Text = (sender == null ? "" : sender.CCM_NAME);
                    lbtn.Click += new EventHandler(btnViewContact_Click);
                    row.Cells[4].Controls.Add(lbtn);

                    Label lbl = new Label();
                    lbl.ID = "lblCcmKey" + i.ToString();
                    if (i == (ccmKeys.Length - 1))
                    {
                        // Only the last address has no trailing semicolon. The address is
                        // HTML-encoded, and the entities around it render as angle brackets.
                        lbl.Text = "&lt;" + System.Web.HttpUtility.HtmlEncode(toEmails[i]) + "&gt;";
                    }
                    else
                    {
                        lbl.Text = "&lt;" + System.Web.HttpUtility.HtmlEncode(toEmails[i]) + "&gt;;";
                    }
                    row.Cells[4].Controls.Add(lbl);
                    // A link whose position has no customer key is hidden; the others open the
                    // contact view dialog with the customer and contact keys.
                    if(custKeys!=null && custKeys.Length>i)
                    {
                        PageBase.ShowModalDialog2(lbtn, "CustomerResource_ContactManage", "CustomerResource/ContactsInfo.aspx?op=view&custkey=" + custKeys[i] + "&key=" + ccmKeys[i], PageWidthHeight.Width_ContactInfo, PageWidthHeight.Height_ContactInfo, true);

                    }else{
                        lbtn.Visible = false;
                    }
                }
                // For example, 25 recipients with MaxNumber 20 show 20 entries followed by "...".
                if(Method.FixToInt(hfToEmailsCount.Value)>MaxNumber)
                {
                    Label lblSLH = new Label();
                    lblSLH.ID = "lblCcmKeySLH";

                    lblSLH.Text = "...";
                    row.Cells[4].Controls.Add(lblSLH);
                }
            }
        }
    }

    protected void btnViewContact_Click(object sender, EventArgs e)
    {
        BindGV(1);
    }
    protected void gvMailList_Sorting(object sender, GridViewSortEventArgs e)
    {
        // A second click in a row on the same column forces Descending and clears the memory. A
        // third click therefore starts again with the direction the grid supplies.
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
        // The headers are updated before rebinding, so the bold header matches
        // CurrentSortExpression.
        ChangeHeaders();
        BindGV(1);

    }

    private void ResetSort()
    {
        foreach (DataControlField dcf in gvMailList.Columns)
        {
            if (dcf.SortExpression == CurrentSortExpression)
            {
                dcf.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        CurrentSortExpression = null;
        // Clearing the entry makes CurrentSortDirection read as Ascending again.
        ViewState["CurrentSortDirection"] = null;

    }

    private void ChangeHeaders()
    {
        GridViewRow headerRow = gvMailList.HeaderRow;

        for (int i = 0; i < headerRow.Cells.Count; i++)
        {
            // Only field cells carry a column; that column's header is bolded when its expression
            // is the current one and un-bolded otherwise.
            if (headerRow.Cells[i] is DataControlFieldCell)
            {
                DataControlFieldCell dcfc = (DataControlFieldCell)headerRow.Cells[i];
                DataControlField dcf = dcfc.ContainingField;

                if (dcf.SortExpression != null && dcf.SortExpression == CurrentSortExpression)
                {
                    dcf.HeaderStyle.Font.Bold = true;
                }
                else
                {
                    dcf.HeaderStyle.Font.Bold = false;
                }
            }
        }

    }
    #endregion

    #region DataSource
    /// <summary>
    /// 绑定GridView
    /// </summary>
    /// <param name="index"></param>
    protected void BindGV(int index)
    {
        int count = 0;
        string conditions = GetConditions();
        // An unset expression gives an empty sort text, and the direction is then ignored;
        // otherwise the text is, for example, "X DESC".
        string sortDir = CurrentSortDirection == SortDirection.Ascending ? "ASC" : "DESC";
        string sortFullDesc = string.Empty;

        if (!string.IsNullOrEmpty(CurrentSortExpression))
        {
            sortFullDesc = CurrentSortExpression + " " + sortDir;
        }
        SortJoinConditions = sortFullDesc;

        // The list is fetched for the current user's employee number and the page at index, and
        // the total count comes back through ref.
        DataTable dt = emailBll.GetMailList(UIHelper.DefaultPageSize, index, sortFullDesc, base.UserInfo.EMP_EMP_NO, conditions, ref count);

        gvMailList.DataSource = dt;
        gvMailList.DataBind();
        // Runs after DataBind because it reads the hidden fields that RowDataBound filled for each
        // row.
        bindSender();

        btnDelete.Enabled = btnDeleteLog.Enabled = UIHelper.CtrlDeleteBtnEnable(gvMailList, "chkSelect");


        pageLog.PageSize = UIHelper.DefaultPageSize;
        // The grid's page size follows the pager's, so the pager's page count matches the rows the
        // server query returns.
        gvMailList.PageSize = pageLog.PageSize;
        pageLog.CurrentPageIndex = index;
        pageLog.RecordCount = count;
        pageLog.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pageLog.RecordCount, pageLog.PageCount);
    }

    /// <summary>
    /// 绑定下拉列表和列标题
    /// </summary>
    private void InitMutilLanguage()
    {

        UIHelper.BindCodesToDdl(drpSource, "Email_From_CD", true);
        UIHelper.BindCodesToDdl(ddlSendStatus, "Mail_SendStatus_ID", true);
        gvMailList.Columns[2].HeaderText = base.GetMutillanguage("CustomerService_Subject");
        gvMailList.Columns[3].HeaderText = base.GetMutillanguage("CustomerResource_EmailSender");
        gvMailList.Columns[4].HeaderText = base.GetMutillanguage("CustomerResource_EmailTo");
        gvMailList.Columns[5].HeaderText = base.GetMutillanguage("CustomerResource_RelationMgr");
        gvMailList.Columns[6].HeaderText = base.GetMutillanguage("SystemSetting_SendDateTime");
    }

    /// <summary>
    /// 权限判断,只有业务员本人或者有权限编辑的才可以编辑
    /// </summary>
    private void AuthenticateUser()
    {
        ConstantEnum.UserControl ct = ConstantEnum.UserControl.MailRecord;

        // Edit and delete rights are checked against MailRecord for the current user ID and kept
        // in ViewState for the postbacks that follow.
        base.AuthorizationReview(ct);
        //判断权限
        UpdateAuth = Lorrolio.CRMS.Common.Authorization.Validate(
            base.UserInfo.USER_ID, ct, ConstantEnum.Operate.Edit);

        DeleteAuth = Lorrolio.CRMS.Common.Authorization.Validate(
            base.UserInfo.USER_ID, ct, ConstantEnum.Operate.Delete);

        // Both delete buttons call the client ShowConfirm with the grid's server ID and the
        // localized confirm and warning texts. Returning its result lets a false answer stop the
        // postback.
        btnDelete.Attributes["onclick"] = btnDeleteLog.Attributes["onclick"] =
            "return ShowConfirm('" + gvMailList.ID + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','"
            + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
        btnDelete.Visible = btnDeleteLog.Visible = DeleteAuth;

    }

    private string GetConditions()
    {
        StringBuilder condition = new StringBuilder();
        condition.Append(txtStartDT.Text.Trim() != "" ? string.Format(" AND Email_Send_Time >= N'{0}' ", Lorrolio.CRMS.Common.Method.FilterSql(txtStartDT.Text.Trim())) : "");
        // The end date gets " 23:59:59", so records sent at any time on the end day are included.
        // An empty box adds no condition at all.
        condition.Append(txtEndDT.Text.Trim() != "" ? string.Format(" AND Email_Send_Time <=N'{0} 23:59:59' ", Lorrolio.CRMS.Common.Method.FilterSql(txtEndDT.Text.Trim())) : "");
        condition.Append(txtSubject.Text.Trim() != "" ? string.Format(" AND EMAIL_SUBJECT LIKE N'%{0}%' ", Lorrolio.CRMS.Common.Method.FilterSql(txtSubject.Text.Trim())) : "");
        // The sender filter matches only recipient rows with ER_EmailType 4.
        condition.Append(txtSender.Text.Trim() != "" ? string.Format(" and er.ER_EmailType=4 AND er.ER_EmailAddress LIKE  N'%{0}%' ",
            Lorrolio.CRMS.Common.Method.FilterSql(txtSender.Text.Trim())) : "");
        if (!string.IsNullOrEmpty(drpSource.SelectedValue))
        {
            // Source and status pass through FixToInt, so only a number is put into the condition.
            condition.Append(" and Email_From =" + Method.FixToInt(drpSource.SelectedValue));
        }
        if (!string.IsNullOrEmpty(ddlSendStatus.SelectedValue))
        {
            condition.Append(" and Email_Status =" + Method.FixToInt(ddlSendStatus.SelectedValue));
        }
        if (!string.IsNullOrEmpty(txtOwner.Text))
        {
            condition.Append(" and emp.emp_name like '%" + Lorrolio.CRMS.Common.Method.FilterSql(txtOwner.Text) + "%'");
        }


        return condition.ToString();
    }

    /// <summary>
    /// 获取被选中的行
    /// </summary>
    private void GetDeleteList()
    {
        // A new list is built on every request; rows that lack the key field or the checkbox are
        // skipped.
        DeleteList = new List<int>();
        foreach (GridViewRow row in gvMailList.Rows)
        {
            HiddenField hfemailKey = row.FindControl("hfEmailKey") as HiddenField;
            CheckBox chkSelect = (CheckBox)row.FindControl("chkSelect");
            if (hfemailKey != null && chkSelect != null && chkSelect.Checked)
            {
                DeleteList.Add(Method.FixToInt(hfemailKey.Value));

            }
        }
    }

    /// <summary>
    /// 被选中的行
    /// </summary>
    private List<int> DeleteList;
    #endregion DataSource

}
