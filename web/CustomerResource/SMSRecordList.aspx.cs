/*
 * Lists sent SMS records for employees related to the signed-in user, with filters, sortable
 * columns, paging, per-row view and edit dialogs, and bulk delete. Every request first collects
 * the checked row keys from the grid as restored from view state, then rebinds page 1. Event
 * handlers then act on that key list, or rebind again with a new sort or page. The sort state and
 * the update and delete rights read on the first request live in view state, so they survive
 * postbacks. BindGV builds the filter text in GetConditions, loads one page, then adds recipient
 * controls to the rows and updates the pager.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common;
using System.Text;
using System.Collections.Generic;

using Lorrolio.CRMS.BLL.SystemSetting;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.BLL.CustomerResource;

public partial class CustomerResource_SMSRecordList : PageBase
{
    /// <summary>
    /// ccmBLL resolves each row's recipient contact in BindRecipition; smsBl loads the page of
    /// records and deletes them.
    /// </summary>
    CustContactManBLL ccmBLL = new CustContactManBLL();
    SMSRecordBL smsBl = new SMSRecordBL();

    #region 页面级变量，属性

    /// <summary>
    /// Keys of the rows whose checkbox was ticked when the postback was sent. GetDeleteList
    /// rebuilds it on every request and btnDeleteLog_Click consumes it.
    /// </summary>
    private List<int> DeleteList;

    /// <summary>
    /// Column clicked on the previous sort; gvSMSList_Sorting uses it to toggle direction, and a
    /// second click on the same column sets it back to null.
    /// </summary>
    private string PrevSortExpression
    {
        get
        {
            if (ViewState["PrevSortExpression"] == null)
            {
                return null;
            }
            return ViewState["PrevSortExpression"] as string;
        }
        set { ViewState["PrevSortExpression"] = value; }
    }

    private string CurrentSortExpression
    {
        get
        {
            if (ViewState["CurrentSortExpression"] == null)
            {
                return null;
            }
            return ViewState["CurrentSortExpression"] as string;
        }
        set { ViewState["CurrentSortExpression"] = value; }
    }

    /// <summary>
    /// Reads as Ascending when nothing is stored, which is how ResetSort returns to the default
    /// direction.
    /// </summary>
    private SortDirection CurrentSortDirection
    {
        get
        {
            if (ViewState["CurrentSortDirection"] == null)
            {
                return SortDirection.Ascending;
            }
            return (SortDirection)ViewState["CurrentSortDirection"];
        }
        set { ViewState["CurrentSortDirection"] = value; }
    }

    /// <summary>
    /// 当前查询语句排序及查询条件
    /// </summary>
    public string SortJoinConditions
    {
        // Calls ToString on the stored entry, so it may only be read after BindGV has stored the
        // order text; every call of BindGV does this.
        get { return this.ViewState["SortJionConditions"].ToString(); }
        set { this.ViewState["SortJionConditions"] = value; }
    }

    /// <summary>
    /// 更新权限
    /// </summary>
    public Boolean UpdateAuth
    {
        // A missing entry reads as false, so rights stay denied until AuthenticateUser stores them
        // on the first request.
        get
        {
            if (this.ViewState["UpdateAuth"] == null)
            {
                return false;
            }
            return (Boolean)this.ViewState["UpdateAuth"];
        }
        set { this.ViewState["UpdateAuth"] = value; }
    }

    /// <summary>
    /// 删除权限
    /// </summary>
    public Boolean DeleteAuth
    {
        get
        {
            if (this.ViewState["DeleteAuth"] == null)
            {
                return false;
            }
            return (Boolean)this.ViewState["DeleteAuth"];
        }
        set { this.ViewState["DeleteAuth"] = value; }
    }

    #endregion 页面级变量，属性

    #region 页面事件

    /// <summary>
    /// The current week only seeds the date boxes on the first request; later requests keep
    /// whatever the user typed.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            txtStartDT.Text = Lorrolio.CRMS.Common.DateTimeEx.GetFristDateOfWeek(System.DateTime.Now).ToShortDateString();
            txtEndDT.Text = Lorrolio.CRMS.Common.DateTimeEx.GetLastDateOfWeek(System.DateTime.Now).ToShortDateString();

            AuthenticateUser();
            InitMutilLanguage();
        }
        // Must run before BindGV: the ticks are read from rows restored with the posted state, and
        // rebinding replaces those rows and their checkboxes.
        GetDeleteList();
        // Binds page 1 on every request, so each handler below starts from freshly bound rows.
        BindGV(1);
    }

    /// <summary>
    /// New filters clear the sort, so the search binds page 1 with empty order text.
    /// </summary>
    protected void btSearch_Click(object sender, EventArgs e)
    {
        ResetSort();
        BindGV(1);
    }

    /// <summary>
    /// These click handlers only rebind page 1; the dialogs themselves are attached to the controls
    /// through ShowModalDialog2.
    /// </summary>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        BindGV(1);
    }

    protected void lbtnSMSContent_Click(object sender, EventArgs e)
    {
        BindGV(1);
    }

    protected void btnViewContact_Click(object sender, EventArgs e)
    {
        BindGV(1);
    }

    /// <summary>
    /// The first click on a column keeps the direction the grid reports and remembers the column. A
    /// second click on the same column forces Descending and forgets it, so a third click counts as
    /// new again. Example: click the sender column and Prev becomes that column; click it again and
    /// the direction is Descending with Prev null.
    /// </summary>
    protected void gvSMSList_Sorting(object sender, GridViewSortEventArgs e)
    {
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
        // ChangeHeaders reads HeaderRow, which depends on the grid already having been bound in
        // Page_Load on this request.
        ChangeHeaders();
        BindGV(1);
    }

    protected void pageLog_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // Stores the requested page first, so BindGV binds that page and the pager shows it as
        // current.
        pageLog.CurrentPageIndex = e.NewPageIndex;
        BindGV(pageLog.CurrentPageIndex);
    }

    protected void btnDeleteLog_Click(object sender, EventArgs e)
    {
        // Deletes each checked key one at a time and logs each deletion against the current
        // employee number. An empty list deletes nothing and only rebinds.
        foreach (int key in DeleteList)
        {
            smsBl.Delete(key);
            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.短信管理, key.ToString(), base.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.删除);
        }
        BindGV(1);
    }

    /// <summary>
    /// 数据绑定事件 功能：对行数据绑定事件进行设置
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvSMSList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox ctrlChk = (CheckBox)e.Row.FindControl("chkSelect");
            ImageButton ctrlIbtnEdit = (ImageButton)e.Row.FindControl("ibtnEdit");
            LinkButton ctrlLbtnSMSContent = e.Row.FindControl("lbtnSMSContent") as LinkButton;
            HiddenField ctrlHfSmsKey = e.Row.FindControl("hfSMSKey") as HiddenField;
            HiddenField ctrlHfCcmKey = e.Row.FindControl("hfCcmKey") as HiddenField;
            HiddenField ctrlHfCustKey = e.Row.FindControl("hfCustKey") as HiddenField;

            // The tooltip repeats the content text, so hovering shows it in full.
            ctrlLbtnSMSContent.ToolTip = ctrlLbtnSMSContent.Text;
            // The content link always opens the record in view mode, keyed by the row's hidden SMS
            // key.
            ShowModalDialog2(ctrlLbtnSMSContent, "COMMON_LABLE_SMSRECORD", "CustomerResource/SMSRecordInfo.aspx?op=" + (int)ConstantEnum.OperateOfPage.VIEW + "&smsKey=" + ctrlHfSmsKey.Value, 494, 354, true);

            // Without update rights the edit icon gets the disabled image and is disabled, leaving
            // only the view link.
            if (UpdateAuth)
            {
                ShowModalDialog2(ctrlIbtnEdit, "COMMON_LABLE_SMSRECORD", "CustomerResource/SMSRecordInfo.aspx?op=" + (int)ConstantEnum.OperateOfPage.EDIT + "&smsKey=" + ctrlHfSmsKey.Value, 494, 354, true);
            }
            else
            {
                ctrlIbtnEdit.ImageUrl = "~/images/disedit.png"; ;
                ctrlIbtnEdit.Enabled = false;
            }
            
            // A row without the checkbox is skipped; otherwise the checkbox is enabled only when
            // DeleteAuth is true.
            if (ctrlChk != null)
            {
                ctrlChk.Enabled = DeleteAuth;
            }
        }
    }

    #endregion 页面事件

    #region 私有函数

    /// <summary>
    /// 多语言
    /// </summary>
    private void InitMutilLanguage()
    {
        // Column indexes 2 to 6 must match the column order in the page markup.
        UIHelper.BindCodesToDdl(ddlSendStatus, "SMS_SendStatus_ID", true);
        gvSMSList.Columns[2].HeaderText = base.GetMutillanguage("SystemSetting_SMSContent");
        gvSMSList.Columns[3].HeaderText = base.GetMutillanguage("SystemSetting_SMSRecipient");
        gvSMSList.Columns[4].HeaderText = base.GetMutillanguage("SystemSetting_Sender");
        gvSMSList.Columns[5].HeaderText = base.GetMutillanguage("SystemSetting_SendDateTime");
        gvSMSList.Columns[6].HeaderText = base.GetMutillanguage("SMS_SendStatus");
    }

    /// <summary>
    /// 验证权限
    /// </summary>
    private void AuthenticateUser()
    {
        ConstantEnum.UserControl userControl = ConstantEnum.UserControl.短信管理;
        // Runs the base page's check for the SMS module before the two rights are read.
        base.AuthorizationReview(userControl);

        // Rights are checked once on the first request and kept in view state for later postbacks.
        UpdateAuth = Authorization.Validate(UserInfo.USER_ID, userControl, ConstantEnum.Operate.修改权限);
        DeleteAuth = Authorization.Validate(UserInfo.USER_ID, userControl, ConstantEnum.Operate.删除权限);
        // Both delete buttons get the same client confirm; when the onclick returns false, the
        // browser does not submit the postback.
        btnDelete_Bottom.Attributes["onclick"] = btnDelete_Top.Attributes["onclick"] = "return ShowConfirm('gvSMSList','" + base.GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + base.GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
        // Hidden without delete rights; BindGV separately decides whether visible buttons are
        // enabled.
        btnDelete_Top.Visible = btnDelete_Bottom.Visible = DeleteAuth;
    }

    /// <summary>
    /// 得到删除项
    /// </summary>
    private void GetDeleteList()
    {
        // Rows lacking either the hidden key or the checkbox are skipped; each ticked row adds its
        // key converted to int.
        DeleteList = new List<int>();
        foreach (GridViewRow row in gvSMSList.Rows)
        {
            HiddenField ctrlHfSMSKey = row.FindControl("hfSMSKey") as HiddenField;
            CheckBox ctrlChk = (CheckBox)row.FindControl("chkSelect");
            if (ctrlHfSMSKey != null && ctrlChk != null && ctrlChk.Checked)
            {
                DeleteList.Add(Method.FixToInt(ctrlHfSMSKey.Value));
            }
        }
    }

    /// <summary>
    /// 数据绑定
    /// </summary>
    private void BindGV(int index)
    {
        int recordcounts = 0;
        string conditons = GetConditions();//查询条件

        // SortDirection.Ascending is 0 and maps to ASC, while Descending maps to DESC. Example:
        // column SMS_TO, Descending gives "SMS_TO DESC". With no sort column the order text stays
        // empty.
        string direction = (int)CurrentSortDirection == 0 ? "ASC" : "DESC";
        string order = string.Empty;
        //判断排序项是否为空
        if (!string.IsNullOrEmpty(CurrentSortExpression))
        {
            order += CurrentSortExpression + " " + direction;
        }
        // Stores the order text, so SortJoinConditions has a value whenever it is read after a
        // bind.
        SortJoinConditions = order;

        // Returns one page of rows and, through recordcounts, the total number of matching records
        // that feeds the pager.
        DataTable dt = smsBl.GetSMSTable(UIHelper.DefaultPageSize, index, order, conditons, out recordcounts);
        gvSMSList.DataSource = dt;
        gvSMSList.DataBind();
        // Runs after DataBind because it adds controls to the freshly created rows.
        BindRecipition();
        btnDelete_Top.Enabled = btnDelete_Bottom.Enabled = UIHelper.CtrlDeleteBtnEnable(gvSMSList, "chkSelect");

        // The pager and grid share the default page size, and RecordCount is set before the info
        // text reads it together with PageCount.
        pageLog.PageSize = UIHelper.DefaultPageSize;
        gvSMSList.PageSize = pageLog.PageSize;
        pageLog.CurrentPageIndex = index;
        pageLog.RecordCount = recordcounts;
        pageLog.CustomInfoText = string.Format(base.GetMutillanguage("COMMON_GridView_Paging_Text"), pageLog.RecordCount, pageLog.PageCount);
    }

    /// <summary>
    /// 获取查询条件
    /// </summary>
    /// <returns></returns>
    private string GetConditions()
    {
        System.Text.StringBuilder strCondition = new System.Text.StringBuilder();

        // Every clause starts with AND and ends with a space, so clauses can be appended in any
        // combination. This first one always limits records to creators linked to the current
        // employee through V_GetAllRelEmp.
        strCondition.AppendFormat("AND sr.SMS_CREATOR IN (SELECT EMP_EMP_NO FROM V_GetAllRelEmp WHERE DL_EMP_NO=N'{0}') ", base.UserInfo.EMP_EMP_NO);

        if (!string.IsNullOrEmpty(txtPhone.Text.Trim()))
        {
            // Phone and sender match anywhere in the stored text, using the trimmed input after
            // Method.FilterSql.
            strCondition.AppendFormat("AND sr.SMS_TO LIKE N'%{0}%' ", Method.FilterSql(txtPhone.Text.Trim()));
        }
        if (!string.IsNullOrEmpty(txtSender.Text.Trim()))
        {
            strCondition.AppendFormat("AND emp.EMP_NAME LIKE N'%{0}%' ", Method.FilterSql(txtSender.Text.Trim()));
        }

        DateTime parsedDate;
        // A date is used only when it parses; unparsable text adds no condition. The start is
        // widened to midnight and the end to 23:59:59, so start D and end E select D 0:00:00
        // through E 23:59:59, covering both whole days.
        if (!string.IsNullOrEmpty(txtStartDT.Text.Trim()) && DateTime.TryParse(txtStartDT.Text.Trim(), out parsedDate))
        {
            strCondition.AppendFormat("AND sr.SMS_SEND_DT >= '{0} 0:00:00' ", txtStartDT.Text.Trim());
        }
        if (!string.IsNullOrEmpty(txtEndDT.Text.Trim()) && DateTime.TryParse(txtEndDT.Text.Trim(), out parsedDate))
        {
            strCondition.AppendFormat("AND sr.SMS_SEND_DT <= '{0} 23:59:59' ", txtEndDT.Text.Trim());
        }

        // An empty selected value adds no status condition.
        if (!string.IsNullOrEmpty(ddlSendStatus.SelectedValue))
        {
            strCondition.AppendFormat("AND sr.SMS_STATUS_CD = {0} ", Method.FilterSql(ddlSendStatus.SelectedValue));
        }

        return strCondition.ToString();
    }

    /// <summary>
    /// 收件人显示
    /// </summary>
    private void BindRecipition()
    {
        HiddenField foreachCcmKey;
        HiddenField foreachPhone;
        CustContactMan ccmInfo;
        LinkButton lbtn;
        Label foreachLbl;
        // Fills column 3 of each row: first a link with the contact's name when the hidden contact
        // key resolves to a contact, then always the phone label.
        foreach (GridViewRow row in gvSMSList.Rows)
        {
            foreachCcmKey = row.FindControl("hfCcmKey") as HiddenField;
            foreachPhone = row.FindControl("hfPhone") as HiddenField;
            ccmInfo = ccmBLL.GetCustContactManByKey(foreachCcmKey.Value);
            if (ccmInfo!=null)
            {
                lbtn = new LinkButton();
                // The row index makes each generated control ID unique within the grid.
                lbtn.ID = "lbtnCCMName_" + row.RowIndex.ToString();
                lbtn.Text = ccmInfo.CCM_NAME;
                lbtn.Click += new EventHandler(btnViewContact_Click);
                row.Cells[3].Controls.Add(lbtn);
                // The link opens the contact dialog only when the contact has a customer key;
                // otherwise it is added but hidden, leaving just the phone label.
                if (!string.IsNullOrEmpty(ccmInfo.CCM_CUST_KEY))
                {
                    PageBase.ShowModalDialog2(lbtn, "CustomerResource_ContactManage", "CustomerResource/ContactsInfo.aspx?op=view&custkey=" + ccmInfo.CCM_CUST_KEY + "&key=" + ccmInfo.CCM_KEY, PageWidthHeight.Width_ContactInfo, PageWidthHeight.Height_ContactInfo, true);
                }
                else
                {
                    lbtn.Visible = false;
                }
            }
            foreachLbl = new Label();
            foreachLbl.ID = "lblCCMName_" + row.RowIndex.ToString();
            // The phone is HTML-encoded and wrapped in encoded angle brackets, so phone 123
            // displays as <123>.
            foreachLbl.Text = "&lt;"+HttpUtility.HtmlEncode(foreachPhone.Value)+"&gt;";
            row.Cells[3].Controls.Add(foreachLbl);
        }
    }

    /// <summary>
    /// 重置排序控件
    /// </summary>
    private void ResetSort()
    {
        // Only the header of the current sort column is un-bolded. Clearing the direction entry
        // makes CurrentSortDirection read Ascending again, while PrevSortExpression is left as it
        // is.
        foreach (DataControlField field in gvSMSList.Columns)
        {
            if (field.SortExpression == CurrentSortExpression)
            {
                field.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        CurrentSortExpression = null;
        ViewState["CurrentSortDirection"] = null;
    }

    /// <summary>
    /// 更改列标题字体
    /// </summary>
    private void ChangeHeaders()
    {
        GridViewRow row = gvSMSList.HeaderRow;
        int Rows = row.Cells.Count;

        // Only DataControlFieldCell cells carry a containing field. The column matching the
        // current sort gets a bold header and every other column is reset to normal.
        for (int i = 0; i < Rows; i++)
        {
            if (row.Cells[i] is DataControlFieldCell)
            {
                DataControlField field = (row.Cells[i] as DataControlFieldCell).ContainingField;

                if (field.SortExpression != null && field.SortExpression == CurrentSortExpression)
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

    #endregion 私有函数

}
