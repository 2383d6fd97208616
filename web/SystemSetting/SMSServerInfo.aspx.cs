/*
 * Edits the SMS gateway account: login ID, password and gateway type, plus a batch length and
 * separator passed along on save. The page opens read-only; Update unlocks the fields through
 * changeState, Save writes them through SMSSettingBL.AddOrUpdate, and Cancel reloads the stored
 * values. The stored password is never put back into the text box: it is held in ViewState while
 * the box shows a placeholder, and pwdState decides on save whether the stored or the typed
 * password is sent. The Test button, shown only in read-only mode when a setting exists, runs a
 * check chosen by the gateway type.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;

public partial class SystemSetting_SMSServerInfo : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl.CustomerStatus);
            btnSave.Visible = btnUpdate.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CustomerStatus, ConstantEnum.Operate.Save);
            InitData();
            txtPassword.Attributes.Add("onfocus", "this.select()");
        }
    }

    private void InitData()
    {
        changeState(false);
        //Bind SMS Type
        UIHelper.BindCodesToDdl(ddlSmsType, "SMS_TYPE", false);
        SMSSettingBL sb = new SMSSettingBL();
        if (sb.IsExistsSetting() == SqlResult.Success)
        {
            // Only the first row is used: column 0 is the login ID, 1 the password and 2 the
            // gateway type.
            SqlDataReader dr = sb.GetSetting();
            while (dr.Read())
            {
                txtLoginID.Text = dr[0].ToString();
                txtPassword.Attributes.Add("value", "******");
                // The real password stays server-side in ViewState so btnSave_Click can reuse it
                // when the placeholder is left untouched.
                ViewState["pwdstr"] = dr[1].ToString();
                // This works only because ddlSmsType was bound above, before the reader runs.
                ddlSmsType.SelectedValue = dr[2].ToString();
                break;
            }
            dr.Close(); dr.Dispose();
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
        if (this.Page.IsValid == false)
        {
            return;
        }
        btnSave.Enabled = false;
        // Add Or Update
        SMSSettingBL sb = new SMSSettingBL();
        string pwdStr = txtPassword.Text.Trim();
        ConstantEnum.SmsType type = (ConstantEnum.SmsType)Method.FixToInt(ddlSmsType.SelectedValue);
        // changeState resets pwdState to "0"; while it still holds "0", the stored password
        // replaces whatever the box posted, since the box was filled only with the placeholder.
        if (pwdState.Value == "0" && ViewState["pwdstr"] != null)
            pwdStr = ViewState["pwdstr"].ToString();
        // A blank batch length becomes 1 and a blank separator a comma, so with both blank the
        // call gets (login, password, type, 1, ",").
        int length = string.IsNullOrEmpty(txtBatchLength.Text) ? 1 : int.Parse(txtBatchLength.Text);
        string split = string.IsNullOrEmpty(txtSplit.Text) ? "," : txtSplit.Text;

        bool saved = sb.AddOrUpdate(txtLoginID.Text.Trim(), pwdStr, type, length, split);
        // Kept whether or not the save succeeded, so the next save with an untouched password
        // sends this value.
        ViewState["pwdstr"] = pwdStr;
        if (saved == true)
        {
            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.SystemSetting_SMSServer, "", UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Update);

            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
            btnUpdate.Visible = true;
            btnCancel.Visible = false;
            changeState(false);
            txtPassword.Attributes.Add("value", "******");
            btnTest.Visible = true;
        }
        else
        {
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
            btnSave.Enabled = true;
        }
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        changeState(false);
        InitData();

        btnSave.Enabled = false;
        btnSave.Visible = btnUpdate.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CustomerStatus, ConstantEnum.Operate.Save);
        btnCancel.Visible = false;
        lblMsg.Text = "";
    }

    private void changeState(bool state)
    {
        txtLoginID.Enabled = state;
        txtPassword.Enabled = state;
        ddlSmsType.Enabled = state;
        pwdState.Value = "0";
        SMSSettingBL sb = new SMSSettingBL();
        // Test shows only in read-only mode with a stored setting; each call runs this database
        // check, and Cancel triggers it twice, once directly and once through InitData.
        btnTest.Visible = state == false && sb.IsExistsSetting() == SqlResult.Success;
    }

    protected void btnTest_Click(object sender, EventArgs e)
    {
        // Gateway types other than the two handled here leave the page unchanged.
        switch ((ConstantEnum.SmsType)Method.FixToInt(ddlSmsType.SelectedValue))
        {
            case ConstantEnum.SmsType.Fetion:
                WinicTest();
                break;
            case ConstantEnum.SmsType.MDSoft:
                LimingTest();
                break;
        }
    }

    private void LimingTest()
    {
        SendSMSBll sms = new SendSMSBll();
        SMSRecord record = new SMSRecord();
        record.SMS_TO = "";
        record.SMS_CONTENT = "test";
        string msg = null;
        // On failure SendSMS can fill msg through the ref parameter, and that text is shown as it
        // is.
        if (sms.SendSMS(record, false, ref msg) == true)
        {
            lblMsg.Text = GetMutillanguage("COMMON_SERVICE_Testing_04");
        }
        else
        {
            lblMsg.Text = msg;
        }
        return;
    }

    private void WinicTest()
    {
        SendSMSBll sms = new SendSMSBll();
        string info_result = "";
        decimal sms_amt=0.0000M;
        decimal max_scale=0.0000M;
        try
        {
            //取返回结果信息
            string[] temp = sms.GetUserInfo().Split('/');
            // temp[0] holds the status code; any exception while fetching or splitting the reply
            // lands in the catch below.
            info_result = temp[0].ToString();

            // Fields 2 and 3 are read only when the code is not "000" and the reply has them; an
            // error reply such as "-01" has no further parts.
            if (info_result != "000" && temp.Length > 3)
            {
                sms_amt = Method.FixToDec(temp[2]);
                max_scale = Method.FixToDec(temp[3]);
            }

        }
        catch
        {
            //连不上注册服务器
            lblMsg.Text = GetMutillanguage("Register_Msg_ConnRegServerError");
            return;
        }

        // The status codes are checked before the amounts. For "000", or a reply with fewer than
        // four parts, both amounts stay 0, 0 < 0 is false, and the success message shows; if the
        // parts convert to 5 and 10, then 5 < 10 picks the shortfall message.
        if (info_result == "-01")
        {
            //用户统一密码错误
            lblMsg.Text = GetMutillanguage("COMMON_SERVICE_Testing_01");
        }
        else if (info_result == "-02")
        {
            //此版本短信息功能已经取消
            lblMsg.Text = GetMutillanguage("COMMON_SERVICE_Testing_02");
        }
        else if (info_result == "-03")
        {
            //服务器异常,请联系管理员
            lblMsg.Text = GetMutillanguage("COMMON_SERVICE_TestingError");
        }
        else if (sms_amt < max_scale)
        {
            //	余量不够
            lblMsg.Text = GetMutillanguage("COMMON_SERVICE_Testing_01");
        }
        else
        {
            //短信余额充足
            lblMsg.Text = GetMutillanguage("COMMON_SERVICE_Testing_04");
        }
    }
}
