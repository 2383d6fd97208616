/*
 * Lists the phone numbers of one contact person in a grid. Each row links to
 * ContactManTelInfo.aspx in a modal dialog for viewing or editing, and a delete button removes the
 * checked rows. On the first request it stores custkey and CCM_key in view state, decides the
 * user's edit rights from customer authorization and binds the grid. Every postback handler
 * rebinds from the stored CCM_key. The row binding reads the visibility of btnNew and btnDelete,
 * so that visibility must be set before BindGridView runs.
 */
using System;

using System.Data;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls; using Lorrolio.CRMS.Entities.CustomerResource;

public partial class CustomerResource_ContactManTelList : PageBase
{
    CustContactManPhoneBL custPhonesbll = new CustContactManPhoneBL();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            AuthorizationReview(Lorrolio.CRMS.Entities.ConstantEnum.UserControl.ContactPhone);

            InitMuti();

            // Without CCM_key nothing is stored or bound, and the buttons keep their markup
            // defaults.
            if (Request["CCM_key"] != null)
            {
                ViewState["custkey"] = Request["custkey"].ToString();
                ViewState["CCM_key"] = Request["CCM_key"].ToString();
                // The new button opens the add form with op=new and the trimmed contact key.
                ShowModalDialog2(this.btnNew
                    , "CustomerResource_ContactTelInfo"
                    , "CustomerResource/ContactManTelInfo.aspx?op=new&ccmkey=" + Request["CCM_key"].ToString().Trim()
                    , 320
                    , 290
                    , true);

                string cust = AuthorizationForCust();
                // Passes the second character of the AuthorizationForCust result, together with
                // the customer-level check for this employee, to CheckCustAuth.
                bool canEdit = base.CheckCustAuth(cust.Substring(1, 1), Authorization.ValidateCustEsc(ViewState["custkey"].ToString(), UserInfo.EMP_EMP_NO));

                // A single flag controls both buttons, and row binding later reads these values to
                // enable or disable the per-row controls.
                btnNew.Visible
                    = btnDelete.Visible = canEdit;

                BindGridView(ViewState["CCM_key"].ToString());

            }
            btnDelete.Attributes["onclick"] = "return ShowConfirm('" + gvContactTelList.ClientID + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
        }
    }
    private void InitMuti()
    {
        // Column positions 2 to 5 are fixed by the grid markup, so reordering the columns there
        // would put these localized headers on the wrong columns.
        gvContactTelList.Columns[2].HeaderText = GetMutillanguage("CustomerResource_PhoneType");
        gvContactTelList.Columns[3].HeaderText = GetMutillanguage("CustomerResource_AreaCode");
        gvContactTelList.Columns[4].HeaderText = GetMutillanguage("CustomerResource_TelNo");
        gvContactTelList.Columns[5].HeaderText = GetMutillanguage("CustomerResource_ExtNo");

    }
    private void BindGridView(string contactManKey)
    {
        // If the contact no longer exists, the window closes and the grid is not bound.
        CustContactMan entity = new CustContactManBLL().GetCustContactManByKey(contactManKey);
        if (entity == null)
        {
            ExecuteClientFunction("CloseWindow2()");
            return;
        }
        DataTable dt = custPhonesbll.GetList(contactManKey);
        if (dt != null)
        {
            gvContactTelList.DataSource = dt;
            gvContactTelList.DataBind();
            // Delete availability is worked out from the chkSelect checkboxes in the freshly bound
            // rows; when the table is null, delete is disabled.
            btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvContactTelList, "chkSelect");
        }
        else
        {
            btnDelete.Enabled = false;
        }
    }
    /// <summary>
    /// 新增
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        if (ViewState["CCM_key"] != null)
        {
            //点击新增后直接返回到主页面,需要绑定数据,刷新列表
            BindGridView(ViewState["CCM_key"].ToString());
            RefreshCustInfo2(ViewState["CCM_key"].ToString());
        }
    }
    /// <summary>
    /// 绑定数据事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvContactTelList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Header, footer and pager rows are skipped.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox chk = e.Row.FindControl("chkSelect") as CheckBox;
            Label lblCustomer = e.Row.FindControl("lblCustKey") as Label;

            LinkButton labTelType = e.Row.FindControl("lbtnTelTypeName") as LinkButton;
            Label lblKey = e.Row.FindControl("lblKey") as Label;
            ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            //超链接
            ShowModalDialog2(labTelType
                   , "CustomerResource_ContactTelInfo"
                   , "CustomerResource/ContactManTelInfo.aspx?op=view&ccmkey=" + lblCustomer.Text.Trim() + "&key=" + lblKey.Text.Trim()
                   , 320
                   , 290
                   , true);
            // Row checkboxes can only be ticked when the delete button is shown.
            chk.Enabled = btnDelete.Visible;
            // Edit rights are read from btnNew.Visible; without them the edit icon is greyed out
            // and no dialog is attached.
            if (!btnNew.Visible)
            {
                ibtnEdit.ImageUrl = "~/images/disedit.png";
                ibtnEdit.Enabled = false;
            }
            else
            {
                ShowModalDialog2(ibtnEdit
                   , "CustomerResource_ContactTelInfo"
                   , "CustomerResource/ContactManTelInfo.aspx?op=edit&ccmkey=" + lblCustomer.Text.Trim() + "&key=" + lblKey.Text.Trim()
                   , 320
                   , 290
                   , true);
            }
        }
    }
    /// <summary>
    /// 编辑
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ibtnEdit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        if (ViewState["CCM_key"] != null)
        {
            //点击编辑后直接返回到主页面,需要绑定数据,刷新列表
            BindGridView(ViewState["CCM_key"].ToString());
            // After an edit the whole parent page is refreshed, rather than only the customer
            // information as after adding or deleting.
            RefreshParent();
        }
    }
    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // Each checked row is looked up again before deletion, and rows already gone are skipped
        // without a message. The first failed delete shows a message and stops the loop, so later
        // checked rows remain while earlier deletions are kept.
        foreach (GridViewRow Row in gvContactTelList.Rows)
        {
            CheckBox chk = (CheckBox)Row.FindControl("chkSelect");
            if (chk != null)
            {
                if (chk.Checked)
                {
                    // The phone record key is taken from the row's lblKey label text.
                    int CT_Key = Method.FixToInt(((Label)Row.FindControl("lblKey")).Text);
                    CustContactManPhone custph = custPhonesbll.SearchCustContactManPhoneByKey(CT_Key);
                    if (custph != null)
                    {
                        if (custPhonesbll.Delete(CT_Key))
                        {
                            //写入日志
                            LogHelper.WriteBusinessLog(Lorrolio.CRMS.Entities.ConstantEnum.LogClass.CustomContactManPhone, CT_Key.ToString(), UserInfo.EMP_EMP_NO, Lorrolio.CRMS.Entities.ConstantEnum.LogEditType.Delete);
                        }
                        else
                        {
                            DisplayClientMessageByLanKey("COMMON_Message_Delete_Failed");
                            break;
                        }
                    }
                }
            }
        }
        // The grid is rebound whatever the outcome, so partial deletions show at once.
        BindGridView(ViewState["CCM_key"].ToString());
        RefreshCustInfo2(ViewState["CCM_key"].ToString());
    }
    /// <summary>
    /// 类型通讯录超链接
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbtnTelTypeName_Click(object sender, EventArgs e)
    {
        if (ViewState["CCM_key"] != null)
        {
            BindGridView(ViewState["CCM_key"].ToString());
        }
    }
}
