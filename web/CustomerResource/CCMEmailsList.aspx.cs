/*
 * Lists the email addresses stored under one CCM key, which comes from the query string and is
 * kept in view state. Permitted users can open add, view and edit dialogs, delete checked rows, or
 * pick an address from a drop-down to make it the main email. Every change path ends in
 * BindGridView, which loads one list into both the grid and the drop-down so the two stay in step.
 * Row dialog links are built while the grid binds, using the button visibility set on first load
 * as the permission flag.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.BLL.CustomerResource;

/// <summary>
/// CCM邮箱信息
/// </summary>
public class CustomerResource_CCMEmailsList : PageBase
{
    #region 控件
    protected KYGridView gvAddressList;
    protected KYlabel lblMainContact;
    protected DropDownList ddlEmails;
    protected KYButton btnConfirm;
    protected HtmlTableCell tdAction;
    protected Label lblMsg;
    protected KYButton btnNew;
    protected KYButton btnDelete;
    protected KYButton btnClose;
    protected HtmlForm form1;
    #endregion

    private CCMEmailsBLL ceBll = new CCMEmailsBLL();

    /// <summary>
    /// Key of the CCM record shown. It reads back as an empty string, never null, when view state
    /// holds nothing, so every postback handler gets a usable string.
    /// </summary>
    private string CCM_KEY
    {
        get
        {
            if(ViewState["CCM_KEY"] != null)
                return ViewState["CCM_KEY"].ToString();
            return string.Empty;
        }
        set
        {
            ViewState["CCM_KEY"] = value;
        }
    }
    
    /// <summary>
    /// 页面载入
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl.CUSTOMER);
            InitMuti();

            CCM_KEY = Method.QueryString("CCM_KEY");

            // New and delete are shown only with UPDATE rights on customers, and row binding later
            // reads these visibilities as its permission check.
            btnNew.Visible = btnDelete.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CUSTOMER, ConstantEnum.Operate.UPDATE);

            // op=1 opens the info dialog for adding an address under this CCM key.
            ShowModalDialog2(btnNew, "SystemSetting_Email", "CustomerResource/CCMEmailInfo.aspx?op=" + 1 + "&ccm_key=" + CCM_KEY, 485, 300, true);

            BindGridView(CCM_KEY);

            // The client confirm receives the grid's client ID and two localized messages, and its
            // returned value decides whether the delete postback goes ahead.
            btnDelete.Attributes["onclick"] = "return ShowConfirm('" + gvAddressList.ClientID + "','" +
                GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
        }
        // Attached on every request, postbacks included, because the page object is rebuilt each
        // time and the confirm click is only dispatched to a handler wired during that request.
        this.btnConfirm.Click += new EventHandler(btnConfirm_Click);
    }
    private void InitMuti()
    {
        //列表头部
        gvAddressList.Columns[2].HeaderText = base.GetMutillanguage("SystemSetting_Email");
    }
    private void BindGridView(string ccmKey)
    {
        // With no key nothing is bound, so the grid, the delete button and the drop-down keep
        // whatever state they already had.
        if (string.IsNullOrEmpty(ccmKey))
        {
            return;
        }

        List<CCM_Emails> list = ceBll.GetListArray(ccmKey);
        if (list != null)
        {
            gvAddressList.DataSource = list;
            gvAddressList.DataBind();
            btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvAddressList, "chkSelect");
        }
        else
        {
            btnDelete.Enabled = false;
        }
        // Also runs when the list is null, so a missing or empty list always ends with the
        // placeholder drop-down and a disabled confirm button.
        BindDrpEmails(list);
    }

    private void BindDrpEmails(List<CCM_Emails> list)
    {
        // Example: a key with no addresses gives one blank item, a width of 100 and no confirm,
        // since there is nothing to make main.
        if (list == null || list.Count <= 0)
        {
            btnConfirm.Enabled = false;
            ddlEmails.Items.Clear();
            ddlEmails.Items.Add(new ListItem("  "));
            ddlEmails.DataBind();
            ddlEmails.Style.Add("width", "100");
            return;
        }

        ddlEmails.DataSource = list;
        // Text shows the address and value holds CCE_Key, and btnConfirm_Click sends both to
        // SetMainEmail.
        ddlEmails.DataTextField = "CCE_EmailAddress";
        ddlEmails.DataValueField = "CCE_Key";
        ddlEmails.DataBind();
        btnConfirm.Enabled = true;
    }
    #region 事件处理
    #region gvAddressList
    //数据绑定
    /// <summary>
    /// 数据绑定
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvAddressList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox chkSel = e.Row.FindControl("chkSelect") as CheckBox;
            Label lblcustkey = e.Row.FindControl("lblCustKey") as Label;
            LinkButton lbtnCustomerName = e.Row.FindControl("lbtnCustomerName") as LinkButton;
            Label lblkey = e.Row.FindControl("lblKey") as Label;
            ImageButton btnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            // op=0 opens the dialog for this row, keyed by the CCM key and the row's lblKey text.
            ShowModalDialog2(lbtnCustomerName, "SystemSetting_Email", "CustomerResource/CCMEmailInfo.aspx?op=" + 0 + "&CCM_KEY=" + CCM_KEY + "&CCE_KEY=" + lblkey.Text.Trim(), 485, 300, true);

            // btnNew.Visible carries the UPDATE permission decided on first load. Without it the
            // edit icon is greyed and disabled, and the checkbox follows delete's visibility.
            bool chk = btnNew.Visible;
            chkSel.Enabled = btnDelete.Visible;

            if (!chk)
            {
                btnEdit.ImageUrl = "~/images/disedit.png";
                btnEdit.Enabled = false;
            }
            else
            {
                ShowModalDialog2(btnEdit, "SystemSetting_Email", "CustomerResource/CCMEmailInfo.aspx?op=" + 2 + "&CCM_KEY=" + CCM_KEY + "&CCE_KEY=" + lblkey.Text.Trim(), 485, 300, true);
            }
        }
    }

    //点击编辑按钮后，刷新列表
    /// <summary>
    /// 点击编辑按钮后，刷新列表
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        //更新列表显示
        if (CCM_KEY != null)
        {
            BindGridView(CCM_KEY);
            RefreshParent();
        }
    }

    /// <summary>
    /// 删除邮箱
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        foreach (GridViewRow row in gvAddressList.Rows)
        {
            CheckBox chk = (CheckBox)row.FindControl("chkSelect");
            if (chk != null && chk.Checked)
            {
                // Each checked row's key comes from its lblKey label text, which FixToInt converts
                // to an int for Delete.
                int key = Method.FixToInt(((Label)row.FindControl("lblKey")).Text);
                if (!ceBll.Delete(key))
                {
                    DisplayClientMessageByLanKey("COMMON_Message_Delete_Failed");
                    // The first failed delete stops the loop. Rows deleted before it stay deleted,
                    // and the list is rebound below either way.
                    break;
                }

                //记录日志
                LogHelper.WriteBusinessLog(ConstantEnum.LogClass.CustomerEmail_Edit, key.ToString(), UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Delete);
                
            }
        }
        //更新列表显示
        BindGridView(CCM_KEY);
        //删除后，右框架显示有更新
        RefreshCustInfo2(CCM_KEY);
    }

    #endregion
    protected void btnNew_Click(object sender, EventArgs e)
    {
        //更新列表显示
        BindGridView(CCM_KEY);
        RefreshCustInfo2(CCM_KEY);
    }

    protected void lbtnCustomerName_Click(object sender, EventArgs e)
    {
        BindGridView(CCM_KEY);
    }

    private void btnConfirm_Click(object sender, EventArgs e)
    {
        bool rtn = false;
        // Passes the selected address's key and its text together with the current employee
        // number.
        rtn = ceBll.SetMainEmail(CCM_KEY, ddlEmails.SelectedValue, ddlEmails.SelectedItem.Text, UserInfo.EMP_EMP_NO);
        if (rtn)
        {
            // Sets window.returnValue on the client so the window reports success to whatever
            // opened it.
            ExecuteClientFunction("window.returnValue = true;");
            //记录日志
            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.CustomerEmail_Edit, CCM_KEY, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Update);
            BindGridView(CCM_KEY);
        }
        else
        {
            // On failure the message goes to the page label and the list is not rebound.
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
        }
    }
    #endregion
}
