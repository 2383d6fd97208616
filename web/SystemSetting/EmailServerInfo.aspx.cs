/*
 * Edits the single mail-server setting: display name, host, port, reply address, login and
 * password. On first load the stored record fills the form, read-only. Update unlocks the fields.
 * Save reloads the stored record, lays the form values over it and updates it, or adds a new
 * record when none exists. The hidden pwdState field decides whether the typed password replaces
 * the stored one, and changeState resets it to 0 whenever the form is locked or unlocked. A test
 * button sends mail to the current user once a setting is stored.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;

public partial class SystemSetting_EmailServerInfo : PageBase
{
    SetRemidMsgBL mailBl = new SetRemidMsgBL();
    MailSetting model = new MailSetting();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl.EMIAL_SEVER);
            btnSave.Visible = btnUpdate.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.EMIAL_SEVER, ConstantEnum.Operate.Update);
            InitData();
            txtPassword.Attributes.Add("onfocus", "this.select()");
        }
    }

    private void InitData()
    {
        changeState(false);
        model = mailBl.GetMaill_Setting();
        if (model != null)
        {
            txtDisplayName.Text = model.DISPLAYNAME;
            txtServer.Text = model.HOST;
            txtPort.Text = model.PORT.ToString();
            txtEmail.Text = model.REPLYADDRESS;
            txtLoginID.Text = model.LOGIN;
            // Only a fixed mask is written into the password box, not the stored password.
            txtPassword.Attributes.Add("value", "******");
        }
    }
    private void BindModel()
    {
        model.DISPLAYNAME = txtDisplayName.Text.Trim();
        model.HOST = txtServer.Text.Trim();
        // Convert.ToInt32 throws on text that is not an integer, such as an empty port box.
        model.PORT = Convert.ToInt32(txtPort.Text.Trim());
        model.REPLYADDRESS = txtEmail.Text.Trim();
        model.LOGIN = txtLoginID.Text.Trim();
        // Unless pwdState is 1, the model keeps the password it already had: the stored one on
        // update, none on a new record.
        if (pwdState.Value == "1")//表示修改过密码
        {
            model.PASSOWORD = txtPassword.Text.Trim();
        }

    }
  
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        lblMsg.Text = "";
        btnCancel.Visible = true;
        btnSave.Enabled = true;
        btnUpdate.Visible = false;
        changeState(true);
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblMsg.Text = "";
        if (!Page.IsValid) { return; } 
        btnSave.Enabled = false;
        // Reloading the stored record makes an update start from it, so fields that BindModel
        // leaves alone, such as an unchanged password, survive the save.
        model = mailBl.GetMaill_Setting();

        bool status = false;
        if (model != null)
        {
            BindModel();
            status = mailBl.UpdateMailSetting(model);
        }
        else
        {
            model = new MailSetting();
            BindModel();
            status = mailBl.AddMailSetting(model);
        }

        if (status)
        {
            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.OFF0000924, "", UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Update);
            btnUpdate.Visible = true;
            btnCancel.Visible = false;
            changeState(false);
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
            // The mask is written again so that the box shows it after a successful save.
            txtPassword.Attributes.Add("value", "******");
        }
        else
        {
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
            btnSave.Enabled = true;
        }
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        InitData();
        btnSave.Enabled = false;
        btnSave.Visible = btnUpdate.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.EMIAL_SEVER, ConstantEnum.Operate.Update);
        btnCancel.Visible = false;
        lblMsg.Text = "";
    }

    private void changeState(bool state)
    {
        txtDisplayName.Enabled = state;
        txtServer.Enabled = state;
        txtPort.Enabled = state;
        txtEmail.Enabled = state;
        txtLoginID.Enabled = state;
        txtPassword.Enabled = state;
        pwdState.Value = "0";
        
        MailSetting model = new MailSetting();
        model = new SetRemidMsgBL().GetMaill_Setting();

        lblMsg.Text = "";
        // Test is offered only when the user has an email address, the form is locked and a mail
        // setting is stored; for example, a user with no email address never sees it.
        btnTest.Visible = !string.IsNullOrEmpty(UserInfo.EMP_EMAIL) && !state && model!=null;

    }

    protected void btnTest_Click(object sender, EventArgs e)
    {
        try
        {
            // The same localized test text is passed as both of the last two arguments.
            if (SetRemidMsgBL.SendMail(UserInfo.EMP_EMAIL, GetMutillanguage("SystemSetting_EmailSettingTest"), GetMutillanguage("SystemSetting_EmailSettingTest")))
            {
                lblMsg.Text = string.Format(GetMutillanguage("SystemSetting_EmailSettingTestTip_Success"), UserInfo.EMP_EMAIL);
            }
            else
            {
                lblMsg.Text= GetMutillanguage("SystemSetting_EmailSettingTestTip_Fail");
            }
        }
        catch (Exception ex)
        {
            // A thrown exception is logged, and the message label keeps whatever text it had
            // before.
            WriteExceptionLog(ex);
            return;
        }

    }

}
