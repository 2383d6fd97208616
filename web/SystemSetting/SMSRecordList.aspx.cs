/*
 * Lists sent SMS records with paging, sorting and filters for date range, recipient number, sender
 * name and status. The modelType request value picks the scope: "ps" shows only the current
 * employee's messages and hides the sender filter and column, "pb" shows all. Every search,
 * delete, sort and page change goes through BindSMSInfo, which rebuilds the SQL filter from the
 * text boxes each time. The sort field and direction live in two hidden fields, and the resulting
 * ORDER string is kept in ViewState["sortStr"], so it survives page changes until ResetSort clears
 * it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using UserControl = Lorrolio.CRMS.Entities.ConstantEnum.UserControl;
using Operate = Lorrolio.CRMS.Entities.ConstantEnum.Operate;
using Lorrolio.CRMS.BLL.SystemSetting;

/// <summary>
/// 功能描述：短信记录查询
/// </summary>
public partial class SystemSetting_SMSRecordList : PageBase
{
    SMSRecordBL smsBL = new SMSRecordBL();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The date filter defaults to the current week, from its first to its last day.
            txtStartDT.Text = DateTimeEx.GetFristDateOfWeek(DateTime.Now).ToShortDateString();
            txtEndDT.Text = DateTimeEx.GetLastDateOfWeek(DateTime.Now).ToShortDateString();
            
            InitMutilLanguage();
            //页面来源参数判断
            if (Request["modelType"] == null)
            {
                // Without modelType, no permission check or binding runs and the grid stays empty.
                return;
            }
            if (Request["modelType"] == "ps")
            {
                AuthorizationReview(UserControl.PersonalSet_SMSRecordSearch);
                //配置“删除”按钮权限
                btnDeleteLog.Visible = Authorization.Validate(UserInfo.USER_ID, UserControl.PersonalSet_SMSRecordSearch, Operate.Delete);
                //注册“删除”按钮
                ShowModalDialog2(btnDeleteLog, "COMMON_Button_DeleteLog",
                    "SystemSetting/DeleteLog.aspx?op=4&modelType=ps", 430, 350, true);

                // Column 3 is the Sender column (see InitMutilLanguage), which is redundant when
                // only the user's own messages are listed.
                tdtxtSender.Style.Add(HtmlTextWriterStyle.Display, "none");
                tdlblSender.Style.Add(HtmlTextWriterStyle.Display, "none");
                gvSMSList.Columns[3].Visible = false;

            }
            if (Request["modelType"] == "pb")
            {
                AuthorizationReview(Lorrolio.CRMS.Entities.ConstantEnum.UserControl.PERSONNEL_MESSAGERECORD);

                btnDeleteLog.Visible = Authorization.Validate(UserInfo.USER_ID, UserControl.PERSONNEL_MESSAGERECORD, Operate.Delete);
                ShowModalDialog2(btnDeleteLog, "COMMON_Button_DeleteLog",
                    "SystemSetting/DeleteLog.aspx?op=4&modelType=pb", 430, 350, true);
            }
            //数据绑定
            BindSMSInfo(1);

        }
    }
    /// <summary>
    /// 多语言方法
    /// </summary>
    protected void InitMutilLanguage()
    {
        // The status values are parsed as integers in BindSMSInfo, so a non-numeric choice adds no
        // status filter.
        UIHelper.BindCodesToDdl(ddlStatus, "SMS_SendStatus_ID", true);

        gvSMSList.Columns[1].HeaderText = GetMutillanguage("SystemSetting_SMSContent");
        gvSMSList.Columns[2].HeaderText = GetMutillanguage("SystemSetting_SMSRecipient");
        gvSMSList.Columns[3].HeaderText = GetMutillanguage("SystemSetting_Sender");
        gvSMSList.Columns[4].HeaderText = GetMutillanguage("SystemSetting_SendDateTime");
        gvSMSList.Columns[5].HeaderText = GetMutillanguage("SystemSetting_Status");

    }

    /// <summary>
    /// 根据查询条件绑定数据
    /// </summary>
    protected void BindSMSInfo(int index)
    {
        int totalCount = 0;
        string sortStr = "";

        #region  指定查询条件
        // Each fragment begins with " AND " so that any subset can be joined in any order. For
        // example, number "138" alone gives " AND S.SMS_TO LIKE N'%138%' ".
        StringBuilder where = new StringBuilder();

        where.Append(txtStartDT.Text.Trim() != "" ? string.Format(" AND S.SMS_SEND_DT >= N'{0}' ", Method.FilterSql(txtStartDT.Text.Trim())) : "");
        where.Append(txtEndDT.Text.Trim() != "" ? string.Format(" AND S.SMS_SEND_DT <=N'{0} 23:59:59' ", Method.FilterSql(txtEndDT.Text.Trim())) : "");
        where.Append(txtNumber.Text.Trim() != "" ? string.Format(" AND S.SMS_TO LIKE N'%{0}%' ", Method.FilterSql(txtNumber.Text.Trim())) : "");
        where.Append(txtSender.Text.Trim() != "" ? string.Format(" AND E.EMP_Name LIKE N'%{0}%' ", Method.FilterSql(txtSender.Text.Trim())) : "");
        int statusCd;
        where.Append(!int.TryParse(ddlStatus.SelectedValue.Trim(), out statusCd) ? "" : string.Format(" AND S.SMS_STATUS_CD={0}", statusCd));
        #endregion

        // Keeps the order chosen by the last header click; an empty string means no explicit sort.
        if (ViewState["sortStr"] != null)
        {
            sortStr = ViewState["sortStr"].ToString();
        }
        // If modelType is neither "pb" nor "ps", this empty table is bound and the count stays 0.
        DataTable data = new DataTable();

        if (Request["modelType"] == "pb")
        {
            data = smsBL.GetAllSMSList(UIHelper.DefaultPageSize, index, sortStr, where.ToString(), out totalCount);
        }
        if (Request["modelType"] == "ps")
        {
            // The "ps" scope passes the current employee number so that only that user's messages
            // come back.
            data = smsBL.GetMailList(UIHelper.DefaultPageSize, index, sortStr, UserInfo.EMP_EMP_NO, where.ToString(), out totalCount);
        }

        gvSMSList.DataSource = data;
        gvSMSList.DataBind();
        //始终保持删除按钮可用
        btnDeleteLog.Enabled = UIHelper.CtrlDeleteBtnEnable(this.gvSMSList, "chkSelect");

        // The pager is set after binding, and its info text is filled with the record count and
        // page count. For example, 45 records at a page size of 20 give 3 pages.
        pageLog.PageSize = UIHelper.DefaultPageSize;
        gvSMSList.PageSize = pageLog.PageSize;
        pageLog.CurrentPageIndex = index;
        pageLog.RecordCount = totalCount;
        pageLog.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pageLog.RecordCount, pageLog.PageCount);
    }
    /// <summary>
    /// 查询按钮事件
    /// </summary>
    protected void btSearch_Click(object sender, EventArgs e)
    {
        // A new search drops the previous sort and restarts on page 1.
        ResetSort();
        BindSMSInfo(1);
    }
    /// <summary>
    /// 删除日志回调函数
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDeleteLog_Click(object sender, EventArgs e)
    {
        // Runs after the delete dialog closes, so the list reloads from page 1 without the removed
        // records.
        BindSMSInfo(1);
    }
    /// <summary>
    /// 数据绑定后，动态添加链接
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvSMSList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Header and footer rows have no SMS id, so only data rows get the link. It opens the
        // record viewer with the row's id taken from the hidden lblSMSID label.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton lbtContent = new LinkButton();
            lbtContent = (LinkButton)e.Row.FindControl("lbtnContent");
            Label lbSID = new Label();
            lbSID = (Label)e.Row.FindControl("lblSMSID");

            ShowModalDialog2(lbtContent, "SystemSetting_MessageRecord",
                "SystemSetting/MessageRecordInfo.aspx?op=view&reqKey=" + lbSID.Text + "&mType=sms", 500, 400, true);
        }
    }

    #region 表头点击，排序
    /// <summary>
    /// Bolds the clicked column's header and unbolds the previous one. Clicking the same column
    /// again flips the direction between "0" (ASC) and "1" (DESC), and a new column always starts
    /// ascending. For example, two clicks on one column give "field ASC " and then "field DESC ".
    /// The list then reloads from page 1.
    /// </summary>
    protected void gvSMSList_Sorting(object sender, GridViewSortEventArgs e)
    {
        foreach (DataControlField dfield in gvSMSList.Columns)
        {
            if (dfield.SortExpression == hfSortField.Value)
            {
                dfield.HeaderStyle.Font.Bold = false;
            }
            if (dfield.SortExpression == e.SortExpression)
            {
                dfield.HeaderStyle.Font.Bold = true;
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
        string direction = "";
        if (hfSortDirection.Value == "1")
        {
            direction = " DESC ";
        }
        else
        {
            direction = " ASC ";
        }
        string sortStr = hfSortField.Value + direction;
        this.ViewState["sortStr"] = sortStr;
        BindSMSInfo(1);
    }
    #endregion
    /// <summary>
    /// 分页
    /// </summary>
    /// <param name="src"></param>
    /// <param name="e"></param>
    protected void pageLog_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // Only the page index changes here; the filters are rebuilt from the text boxes, and the
        // sort comes from ViewState.
        pageLog.CurrentPageIndex = e.NewPageIndex;
        BindSMSInfo(pageLog.CurrentPageIndex);
    }
   
    /// <summary>
    /// 每次查询之前重置所有列的排序状态
    /// </summary>
    private void ResetSort()
    {
        // Only one header can be bold at a time, so the loop stops at the first match.
        foreach (DataControlField dfield in gvSMSList.Columns)
        {
            if (dfield.SortExpression == hfSortField.Value)
            {
                dfield.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        hfSortField.Value = "";
        hfSortDirection.Value = "0";
        this.ViewState["sortStr"] = "";
    }
}
