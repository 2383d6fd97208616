/*
 * Shows one call recording in view mode (op=0) or edit mode (op=2). It loads the record by its
 * RE_KEY query value through RecordingBL and fills the text boxes plus the hidden RE_CUST_KEY and
 * RE_CCM_KEY fields. A customer and contact are chosen with an autocomplete box or with modal
 * pickers whose selections arrive in session under "SearchCust" and "SearchCCM"; the click
 * handlers copy those into the hidden fields and point the contact picker at the chosen customer.
 * Saving re-reads the record, overwrites phone, call time, keys and owner, updates it, logs the
 * change and locks the form. The Update right on the Recording module gates both the edit link and
 * saving.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using UserControl = Lorrolio.CRMS.Entities.ConstantEnum.UserControl;
using Operate = Lorrolio.CRMS.Entities.ConstantEnum.Operate;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.BLL.CustomerResource;

public partial class CustomerResource_RecordInfo : PageBase
{
    RecordingBL recordBll = new RecordingBL();
    CustBLL custBll = new CustBLL();
    protected void Page_Load(object sender, EventArgs e)
    {
        // A negative expiry makes the browser treat the page as already stale, so reopening it
        // reloads current data.
        Response.Expires = -1;
        if (!IsPostBack)
        {
            //权限验证
            AuthenticateUser();
            //初始化控件
            InitializeControls();
            // Pairs of client control id and hidden field id that the autocomplete fills: customer
            // name to RE_CUST_KEY and contact name to RE_CCM_KEY.
            string strBindFieldInfo = "'txtCustName','RE_CUST_KEY','txtClientName','RE_CCM_KEY'";

            AutoCompleteAsyn.SetAttribute(txtCustName, RE_CUST_KEY.ID.ToString(),
                Required2.ID.ToString(), "Record", "GetCustName",
                "CheckCustData", strBindFieldInfo);
            // Binding runs after InitializeControls, so when the record exists, its topEditDiv
            // visibility overrides the one set there.
            BindRecordInfo();
            ShowModalDialog2(btnSearchCust, "COMMON_LABEL_CUST_SELECT", "CustomerResource/SelectCustomer.aspx?SearchType=single&&isUpdate=y", 863, 660, true);
            hfWarningMsg.Value = base.GetMutillanguageForScript("CustomerResource_RecordRelWaringWhenSaving");//提示关联了客户负责人，请注意保存时的数据变化
        }
        // Runs on every request, postbacks included, so the contact picker URL always carries the
        // customer currently held in RE_CUST_KEY; with no customer it opens without a custkey.
        if (!string.IsNullOrEmpty(RE_CUST_KEY.Value))
        {
            ShowModalDialog2(btnSearchCCM, "CustomerResource_SelectContact", "CustomerResource/SelectCCM.aspx?custkey=" + RE_CUST_KEY.Value, 863, 660, true);
        }
        else
        {
            ShowModalDialog2(btnSearchCCM, "CustomerResource_SelectContact", "CustomerResource/SelectCCM.aspx", 863, 660, true);
        }
    }

    #region Params
    /// <summary>
    /// 删踩长ID
    /// </summary>
    private int Re_Key
    {
        get { return Method.QueryStringToInt("RE_KEY"); }
    }

    /// <summary>
    /// OP:0 查看   OP:2 编辑
    /// </summary>
    public int OP
    {
        // Only the values 0 and 2 change the layout; any other value leaves the controls as the
        // markup declares them.
        get { return Method.QueryStringToInt("op"); }
    }
    #endregion

    #region private method
    /// <summary>
    /// 初始化控件
    /// </summary>
    private void InitializeControls()
    {
        //绑定用途
        UIHelper.BindCodesToDdl(ddlType, ConstantEnum.ShelveNum.RECORDING_CALLTYPE.ToString(), true);
        // Edit mode hides the header that holds the edit link, shows the save button and both
        // pickers, and makes closing ask for confirmation with the cancel message.
        if (OP == 2)//编辑
        {
            btnEdit.NavigateUrl = "~/CustomerResource/RecordInfo.aspx?Re_Key=" + Re_Key + "&showdiv=2&op=2";
            topEditDiv.Visible = false;
            this.CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
            btnSave1.Visible = true;
            btnClose.Visible = true;
            btnSearchCust.Visible = true;
            btnSearchCCM.Visible = true;
            btnSave1.Visible = true;


        }
        // View mode hides the save button and pickers and disables the customer box; the other
        // fields keep their markup state.
        if (OP == 0)//查看
        {
            this.CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
            btnSave1.Visible = false;
            btnClose.Visible = true;
            btnSearchCust.Visible = false;
            btnSearchCCM.Visible = false;
            UIHelper.ChangeControlsEnable(txtCustName, false);
        }
    }

    private void AuthenticateUser()
    {
        UserControl userControl = UserControl.Recording;
        AuthorizationReview(userControl);

        // Without the Update right, the edit header stays hidden in every mode and the rest of the
        // method is skipped.
        bool hasEditAuthority = Authorization.Validate(UserInfo.USER_ID, userControl, Operate.Update);
        if (hasEditAuthority == false)
        {
            this.topEditDiv.Visible = false;
            return;
        }
        // In view mode the edit link reopens this page for the same record with op=2.
        if (Method.QueryStringToInt("op") == 0)
        {
            this.btnEdit.NavigateUrl = "~/CustomerResource/RecordInfo.aspx?Re_Key="
                + Re_Key + " &op=" + 2;
            this.topEditDiv.Visible = true;
        }
    }
    /// <summary>
    /// 绑定客户录音信息
    /// </summary>
    protected void BindRecordInfo()
    {
        #region 获取关联录音参数

        // An unknown key leaves every field empty and skips the visibility logic and picker setup
        // below.
        var model = recordBll.GetModel(Re_Key);
        if (model == null)
            return;

        // RE_PHONE, RE_CALL_TIME, RE_CUST_KEY, RE_CCM_KEY and RE_EMP_NO are dereferenced directly,
        // so each must be non-null in the stored record.
        txtCallNo.Text = model.RE_PHONE.ToString();
        txtCallTime.Text = model.RE_CALL_TIME.ToString();
        txtCustName.Text = Convert.ToString(model.Re_cust_name);
        txtClientName.Text = Convert.ToString(model.Re_link_name);
        txtOwner.Text = Convert.ToString(model.Re_emp_name);
        if (model.CallType != null)
        {
            ddlType.SelectedValue = model.CallType.ToString();
        }
        // The owner is kept in ViewState because the form has no owner input; saving writes it
        // back, so an update never changes the owner.
        this.ViewState["Owner"] = model.RE_EMP_NO.ToString();
        RE_CUST_KEY.Value = model.RE_CUST_KEY.ToString();
        RE_CCM_KEY.Value = model.RE_CCM_KEY.ToString();
        UserControl userControl = UserControl.Recording;
        AuthorizationReview(userControl);
        var hasEditAuthority = Authorization.Validate(UserInfo.USER_ID, userControl, Operate.Update);
        // The edit header shows only in view mode with the Update right. In any other mode it is
        // hidden, and in view mode without the right it keeps whatever AuthenticateUser set.
        if (OP == 0)
        {
            if (hasEditAuthority)
            {
                if (OP == 0)
                {
                    this.topEditDiv.Visible = true;
                }
                else
                {
                    this.topEditDiv.Visible = false;
                }

            }
        }
        else { this.topEditDiv.Visible = false; }

        #endregion   
        // Points the contact picker at the record's stored customer; on first load Page_Load
        // registers it again afterwards from RE_CUST_KEY, which holds the same value.
        ShowModalDialog2(btnSearchCCM,
        "CustomerResource_SelectContact", "CustomerResource/SelectCCM.aspx?custkey=" + model.RE_CUST_KEY, 863, 660, true);
    }
    #endregion
    #region 事件

    public void btnSearchCust_Click(object sender, EventArgs e)
    {
        // The customer picker leaves its choice in session. The customer's contact fills the
        // contact fields too, and the session entry is removed so a later click cannot reuse it.
        if (Session["SearchCust"] != null)
        {
            Cust cust = (Cust)Session["SearchCust"];
            txtCustName.Text = cust.CUS_NM_LINE;
            RE_CUST_KEY.Value = cust.CUST_KEY;
            RE_CCM_KEY.Value = cust.ContactMan.CCM_KEY;
            txtClientName.Text = cust.ContactMan.CCM_NAME;
            ViewState["LinkName"] = txtClientName.Text;
            ShowModalDialog2(btnSearchCCM,
                "CustomerResource_SelectContact", "CustomerResource/SelectCCM.aspx?custkey=" + cust.CUST_KEY, 863, 660, true);
            Session.Remove("SearchCust");
        }
    }

    public void btnSearchCCM_Click(object sender, EventArgs e)
    {
        Button btn = this.FindControl("btnSearchCust") as Button;
        Button _btn = this.FindControl("btnSearchCCM") as Button;
        // Acts only when the contact picker left a choice. The contact's own customer key then
        // replaces the customer fields so both stay consistent, and CustBLL loads that customer
        // for its name.
        if (_btn != null && Session["SearchCCM"] != null)
        {
            if (txtClientName.Text != null)
            {
                CustContactMan ccm = (CustContactMan)Session["SearchCCM"];
                RE_CCM_KEY.Value = ccm.CCM_KEY;
                txtClientName.Text = ccm.CCM_NAME;
                Cust cust = custBll.GetModel(ccm.CCM_CUST_KEY);
                RE_CUST_KEY.Value = ccm.CCM_CUST_KEY;
                txtCustName.Text = cust.CUS_NM_LINE;
                ShowModalDialog2(_btn,
                    "CustomerResource_SelectContact", "CustomerResource/SelectCCM.aspx?custkey=" + RE_CUST_KEY.Value, 863, 660, true);
                Session.Remove("SearchCCM");
            }
        }
    }

    protected void btnSave1_Click1(object sender, EventArgs e)
    {
        // The Update check is repeated on the server, so a posted save without the right does
        // nothing.
        if (!Authorization.Validate(UserInfo.USER_ID, UserControl.Recording, Operate.Update))
            return;
        // A blank customer name runs page validation so the validators show their messages, and
        // nothing is saved.
        if (string.IsNullOrEmpty(txtCustName.Text.Trim()))
        {
            Page.Validate();
            return;
        }
        // Reloading the stored record keeps every field this form does not edit at its saved
        // value.
        RECORDING recording = recordBll.GetModel(Re_Key);
        if (recording == null)
            return;

        recording.RE_PHONE = txtCallNo.Text;
        recording.RE_CALL_TIME = DateTime.Parse(txtCallTime.Text);
        // Empty hidden key fields are stored as empty strings, which removes the link to a
        // customer or contact.
        if (!string.IsNullOrEmpty(RE_CUST_KEY.Value))
        {
            recording.RE_CUST_KEY = RE_CUST_KEY.Value.Trim();
        }
        else
        {
            recording.RE_CUST_KEY = "";
        }
        if (string.IsNullOrEmpty(RE_CCM_KEY.Value))
        {
            recording.RE_CCM_KEY = "";
        }
        else
        {
            recording.RE_CCM_KEY = RE_CCM_KEY.Value.Trim();
        }
        // The creator fields are left untouched; only the update user and time are stamped, and
        // the same user is also passed to Update.
        recording.RE_EMP_NO = this.ViewState["Owner"].ToString();
        //更新不需要修改创建人和创建日期
        recording.RE_UPDATE_BY = UserInfo.EMP_EMP_NO;
        recording.RE_UPDATE_DT = DateTime.Now;
        bool result = recordBll.Update(recording, UserInfo.EMP_EMP_NO);
        if (result)
        {
            // After a successful update, the form is rebound from storage, the contact name is
            // blanked if no contact is linked, and the change is logged. Every control is then
            // disabled so the same data cannot be saved twice, and window.returnValue tells the
            // opening window that a save happened.
            BindRecordInfo();
            if (RE_CCM_KEY.Value == "") { txtClientName.Text = ""; }
            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.Recording, recording.RE_KEY.ToString(), UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Update);

            UIHelper.ChangeControlsEnable(this, false);
            btnSave1.Enabled = false;
            btnSearchCust.Enabled = false;
            btnSearchCCM.Enabled = false;
            lblMsg.Text = base.GetMutillanguage("COMMON_Message_Save_OK");
            this.CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
            ExecuteClientFunction("window.returnValue = true;");
        }
        else
        {
            lblMsg.Text = base.GetMutillanguage("COMMON_Message_Save_Faild");
        }
    }
    #endregion

}
