/*
 * Lists one customer's requests and complaints together in a paged grid, keyed by the custkey
 * request value. Page_Load sets column headers, shows buttons by permission, wires the "new"
 * dialogs and binds page 1. GetRequstAndComplaint fetches one page through the customer BLL and
 * updates the pager and the delete button. gvRequest_RowDataBound decides for each row, by its
 * type label, which dialog the subject and edit buttons open and whether its checkbox can be
 * ticked. The pager handler binds the chosen page, while the delete, edit, view and new handlers
 * rebind page 1 and set window.returnValue to true on the client.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
public partial class CustomerService_MoreRequstList : global::PageBase
{
    /// <summary>
    /// Business object used here only to fetch the combined page of requests and complaints.
    /// </summary>
    private Lorrolio.CRMS.BLL.CustomerResource.CustBLL cutbll = new Lorrolio.CRMS.BLL.CustomerResource.CustBLL();

    #region Page_Load方法
    protected void Page_Load(object sender, EventArgs e)
    {
        // Setup runs only on the first load; on postbacks the event handlers below rebind the grid
        // themselves.
        if (!IsPostBack)
        {
            InitMuti();
            //添加权限验证
            btnNewComplaint.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, Lorrolio.CRMS.Entities.ConstantEnum.UserControl.CL_NEW, Lorrolio.CRMS.Entities.ConstantEnum.Operate.INSERT);
            btnNewRequest.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, Lorrolio.CRMS.Entities.ConstantEnum.UserControl.CR_NEW, Lorrolio.CRMS.Entities.ConstantEnum.Operate.INSERT);
            // Visibility of the single delete button is checked against the request (CR_NEW)
            // delete right only; complaint delete rights are checked per row in
            // gvRequest_RowDataBound.
            btnDel.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, Lorrolio.CRMS.Entities.ConstantEnum.UserControl.CR_NEW, Lorrolio.CRMS.Entities.ConstantEnum.Operate.DELETE);
            // Because the onclick returns ShowConfirm's result, a false result cancels the delete
            // postback.
            btnDel.Attributes["onclick"] = "return ShowConfirm('" + gvRequest.ClientID + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            // Without a non-empty custkey the grid is never bound and both "new" buttons stay
            // disabled.
            if (Request["custkey"] != null && Request["custkey"].ToString() != "")
            {
                // Escaped so the key can be appended safely as a query value to both dialog URLs.
                string custKeyParam = Uri.EscapeDataString(Request["custkey"].ToString());
                ShowModalDialog2(this.btnNewRequest, "CustomerService_CustomerRequest", "CustomerService/RequestInfo.aspx?op=new&reqKey=&custkey=" + custKeyParam, 820, 801, true);
                ShowModalDialog2(this.btnNewComplaint, "CustomerService_Complaint", "CustomerService/ComplainInfo.aspx?op=new&custkey=" + custKeyParam, 770, 690, true);
                GetRequstAndComplaint(1);
            }
            else
            {
                this.btnNewRequest.Enabled = false;
                this.btnNewComplaint.Enabled = false;
            }
            CloseConfirm(this.btnClose);
        }
    }
    #endregion

    #region 多语言标题绑定
    /// <summary>
    /// Indexes 2 to 6 must follow the column order in the page markup; columns 0 and 1 keep their
    /// markup headers.
    /// </summary>
    private void InitMuti()
    {
        gvRequest.Columns[2].HeaderText = GetMutillanguage("CustomerService_Subject");
        gvRequest.Columns[3].HeaderText = GetMutillanguage("CustomerService_Date");
        gvRequest.Columns[4].HeaderText = GetMutillanguage("CustomerResource_Type");
        gvRequest.Columns[5].HeaderText = GetMutillanguage("CustomerService_RequestSatus");
        gvRequest.Columns[6].HeaderText = GetMutillanguage("CustomerService_AskCreator");
    }
    #endregion

    #region GetRequstAndComplaint方法

    private void GetRequstAndComplaint(int pageIndex)
    {
        int rowsCout = 0;
        // custkey is read again, unescaped, on every call, including pager postbacks; the BLL
        // returns one page of rows and writes the total row count into rowsCout.
        DataTable dt = cutbll.Get_ADV_AND_CLP_MORE(UIHelper.DefaultPageSize, pageIndex, out rowsCout, Request["custkey"].ToString());
        gvRequest.DataSource = dt;
        gvRequest.DataBind();
        // Re-evaluated after every bind, because the new rows' chbSelect checkboxes can differ
        // from the previous page.
        btnDel.Enabled = UIHelper.CtrlDeleteBtnEnable(gvRequest, "chbSelect");
        this.pager.CurrentPageIndex = pageIndex;
        this.pager.PageSize = UIHelper.DefaultPageSize;
        this.pager.RecordCount = rowsCout;
        // The localized format string receives {0} as the total record count and {1} as the page
        // count computed by the pager.
        this.pager.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), this.pager.RecordCount, this.pager.PageCount);
    }

    protected void pager_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // Stored before rebinding so the pager highlights the page that was just loaded.
        this.pager.CurrentPageIndex = e.NewPageIndex;
        GetRequstAndComplaint(this.pager.CurrentPageIndex);
    }

    #endregion

    #region GridView事件

    protected void gvRequest_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton lbtnSubject = e.Row.FindControl("lbtnSubject") as LinkButton;
            ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            Label lblKey = e.Row.FindControl("lblKey") as Label;
            Label lblType = e.Row.FindControl("lblType") as Label;
            Label lblEscOwner = e.Row.FindControl("lblEscOwner") as Label;
            Label lblStatus = e.Row.FindControl("lblStatus") as Label;
            CheckBox chbSelect = e.Row.FindControl("chbSelect") as CheckBox;
            //CR
            if (lblType.Text.Trim() == "1")
            {
                //添加权限验证
                bool isDel = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, Lorrolio.CRMS.Entities.ConstantEnum.UserControl.CR_NEW, Lorrolio.CRMS.Entities.ConstantEnum.Operate.DELETE);//删除按钮权限验证
                // Type "1" marks a request. Its checkbox is enabled only when the user has request
                // delete rights, is the row's owner (lblEscOwner equals EMP_EMP_NO) and the status
                // is "1". For example, an owner whose row has status "2" gets a disabled checkbox
                // and a greyed edit icon.
                bool isUpdate = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, Lorrolio.CRMS.Entities.ConstantEnum.UserControl.CR_NEW, Lorrolio.CRMS.Entities.ConstantEnum.Operate.UPDATE);//修改按钮权限验证
                //创建人及删除权限验证以及状态改变只能进入VIEW
                if (isDel && lblEscOwner.Text == UserInfo.EMP_EMP_NO && lblStatus.Text.Trim() == "1")
                {
                    chbSelect.Enabled = true;
                }
                else
                {
                    chbSelect.Enabled = false;
                }
                // Edit needs update rights and status "1" but, unlike delete, not ownership.
                if (isUpdate && lblStatus.Text.Trim() == "1")
                {
                    ShowModalDialog2(ibtnEdit, "CustomerService_CustomerRequest", "CustomerService/RequestInfo.aspx?op=edit&reqKey=" + lblKey.Text, 820, 801, true);
                }
                else
                {
                    ibtnEdit.Enabled = false;
                    ibtnEdit.ImageUrl = "~/images/disedit.png";
                }
                // The subject link always opens the read-only view, whatever the user's rights.
                ShowModalDialog2(lbtnSubject, "CustomerService_CustomerRequest", "CustomerService/RequestInfo.aspx?op=view&reqKey=" + lblKey.Text, 820, 801, true);

            }
            //CL
            else
            {
                //添加权限验证
                bool isDel = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, Lorrolio.CRMS.Entities.ConstantEnum.UserControl.CL_NEW, Lorrolio.CRMS.Entities.ConstantEnum.Operate.DELETE);//删除按钮权限验证
                // Any type other than "1" is treated as a complaint and checked by the same rules
                // against the CL_NEW rights, passing compKey instead of reqKey.
                bool isUpdate = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, Lorrolio.CRMS.Entities.ConstantEnum.UserControl.CL_NEW, Lorrolio.CRMS.Entities.ConstantEnum.Operate.UPDATE);//修改按钮权限验证
                //创建人及删除权限验证以及状态改变只能进入VIEW
                if (isDel && lblEscOwner.Text == UserInfo.EMP_EMP_NO && lblStatus.Text.Trim() == "1")
                {

                    chbSelect.Enabled = true;
                }
                else
                {
                    chbSelect.Enabled = false;
                }
                if (isUpdate && lblStatus.Text.Trim() == "1")
                {
                    ShowModalDialog2(ibtnEdit, "CustomerService_Complaint", "CustomerService/ComplainInfo.aspx?op=edit&compKey=" + lblKey.Text, 770, 690, true);
                }
                else
                {
                    ibtnEdit.Enabled = false;
                    ibtnEdit.ImageUrl = "~/images/disedit.png";
                }
                ShowModalDialog2(lbtnSubject, "CustomerService_Complaint", "CustomerService/ComplainInfo.aspx?op=view&compKey=" + lblKey.Text, 770, 690, true);
            }

        }
    }
    #endregion

    #region ImageButton编辑事件
    /// <summary>
    /// The edit, view and new button handlers all rebind from page 1 and set window.returnValue to
    /// true for the window that opened this page.
    /// </summary>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        GetRequstAndComplaint(1);
        ExecuteClientFunction("window.returnValue=true;");
    }
    #endregion

    #region LinkButton查看事件
    protected void lbtnSubject_Click(object sender, EventArgs e)
    {
        GetRequstAndComplaint(1);
        ExecuteClientFunction("window.returnValue=true;");
    }
    #endregion

    //删除方法
    protected void btnDel_Click(object sender, EventArgs e)
    {
        // Both business objects are created because ticked rows can mix requests and complaints.
        Lorrolio.CRMS.BLL.CustomerService.ComplainBL comBll = new Lorrolio.CRMS.BLL.CustomerService.ComplainBL();
        Lorrolio.CRMS.BLL.CustomerService.AdvisoriesBL advBll = new Lorrolio.CRMS.BLL.CustomerService.AdvisoriesBL();
        foreach (GridViewRow row in gvRequest.Rows)
        {
            CheckBox chbSelect = (CheckBox)row.FindControl("chbSelect");
            // A row without a chbSelect checkbox ends the handler at once, skipping the rebind and
            // returnValue below.
            if (chbSelect == null)
            {
                return;
            }
            if (chbSelect.Checked)
            {
                Label lblKey = row.FindControl("lblKey") as Label;
                Label lblType = row.FindControl("lblType") as Label;

                if (lblType.Text == "1")
                {
                    // Each successful delete writes a business log entry under the ADVISORIES log
                    // class.
                    if (advBll.Delete(lblKey.Text))
                    {
                        WriteBusinessLog(Lorrolio.CRMS.Entities.ConstantEnum.LogClass.ADVISORIES, lblKey.Text, Lorrolio.CRMS.Entities.ConstantEnum.LogEditType.Delete);
                    }
                    else
                    {
                        DisplayClientMessageByLanKey("COMMON_Message_Delete_Failed");
                        // The loop stops at the first failure: rows already deleted stay deleted,
                        // and later ticked rows are not tried.
                        break;
                    }
                }
                else
                {
                    if (comBll.Delete(lblKey.Text))
                    {
                        // Successful complaint deletes are logged under the COMPLAIN log class.
                        WriteBusinessLog(Lorrolio.CRMS.Entities.ConstantEnum.LogClass.COMPLAIN, lblKey.Text, Lorrolio.CRMS.Entities.ConstantEnum.LogEditType.Delete);
                    }
                    else
                    {
                        DisplayClientMessageByLanKey("COMMON_Message_Delete_Failed");
                        break;
                    }
                }
            }
        }
        // Rebinding from page 1 also runs after a failed delete, so the grid shows what was
        // actually removed.
        GetRequstAndComplaint(1);
        ExecuteClientFunction("window.returnValue=true;");
    }


    #region 按钮事件

    protected void btnNewRequest_Click(object sender, EventArgs e)
    {
        GetRequstAndComplaint(1);
        ExecuteClientFunction("window.returnValue=true;");
    }
    protected void btnNewComplaint_Click(object sender, EventArgs e)
    {
        GetRequstAndComplaint(1);
        ExecuteClientFunction("window.returnValue=true;");
    }
    #endregion
}
