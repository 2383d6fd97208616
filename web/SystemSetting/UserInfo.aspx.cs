/*
 * Shows the signed-in employee's own profile and personal mail-server settings, and lets them edit
 * and save both. The first load binds code lists to the dropdowns, locks the inputs, sets button
 * visibility from the update permission, and fills the form from the stored employee and mail
 * setting. Update unlocks the form and reloads it. Save reloads the record, copies the form onto
 * it, and stores it. Only after that succeeds are the mail settings added, updated or deleted. The
 * `emp` field is rebuilt on every request, so each handler reloads the record before using it.
 */
using System;
using System.Drawing;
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

/// <summary>
/// 用户(individual)个人信息
/// </summary>
public partial class SystemSetting_UserInfo : PageBase
{
    /// <summary>
    /// Holds the employee record for the current request only; handlers that need stored values
    /// reload it with GetModel before use.
    /// </summary>
    private Lorrolio.CRMS.Entities.SystemSetting.EMPLOYEE emp = new EMPLOYEE();
    private EmployeeBL empBll = new EmployeeBL();
    private PersonalMailSettingBL mailSettingBll = new PersonalMailSettingBL();

    protected void Page_Load(object sender, EventArgs e)
    {
        // A negative expiry marks the response as already expired, so the browser requests the
        // page again instead of showing a cached copy.
        Response.Expires = -1;

        if (!Page.IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl.USER_INFO_MANAGE);

            txtNow.Text = System.DateTime.Now.ToShortDateString();
            //多语言
            InitMutilLanguage();
            ChangeStatus(false);
            // The change-password, update and save buttons appear only when the user holds the
            // UPDATE right on USER_INFO_MANAGE.
            btnChangePassword.Visible = btnUpdate.Visible = btnSave.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.USER_INFO_MANAGE, ConstantEnum.Operate.UPDATE);

            PageBase.ShowModalDialog2(this.btnChangePassword, "COMMON_Button_ChangePassword", "SystemSetting/UserPasswordRework.aspx", 320, 250, true);
            //根据授权内容初始化用户数据
            InitData(UserInfo.EMP_EMP_NO);

            //定制版功能显示和隐藏
            ShowOrHiddenSomeFunction();

            // Selecting the whole text on focus lets a typed password replace the "******"
            // placeholder set in InitData instead of being appended to it.
            txtPassword.Attributes.Add("onfocus", "this.select()");
        }
    }

    private void ShowOrHiddenSomeFunction()
    {
        //默认首页
        if (!RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.USER_HOMEPAGE_STYLE))
        {
            ddlHomePageStyle.Visible = false;
            lblHomeStyle.Visible = false;
        }
    }

    private void InitMutilLanguage()
    {
        // The dropdowns are filled before InitData runs, because InitData selects items in them by
        // value.
        UIHelper.BindCodesToDdl(ddlSex, "PER_SEX_CD", false);
        UIHelper.BindCodesToDdl(ddlNation, "PER_ETHNIC_IND_CD", false);
        UIHelper.BindCodesToDdl(ddlPost, "EMP_JOB_CD", false);
        UIHelper.BindCodesToDdl(ddlJobStatus, "EMP_STATUS_CD", false);
        UIHelper.BindCodesToDdl(ddlHomePageStyle, "HOMEPAGE_STYLE_CD", false);
    }


    /// <summary>
    /// 根据授权内容初始化用户数据
    /// </summary>
    /// <param name="empNo"></param>
    private void InitData(string empNo)
    {
        //员工信息
        emp = empBll.GetModel(empNo);

        if (emp == null)
        {
            // When the record is gone, UserInfo is cleared and the method returns before any
            // control is filled.
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            this.UserInfo = null;
            return;
        }
        // Refreshing UserInfo with the loaded record lets later handlers, such as the test mail,
        // use current values.
        this.UserInfo = emp;

        txtEmpNo.Text = emp.EMP_EMP_NO;
        txtEmpName.Text = emp.EMP_NAME;
        ddlNation.SelectedValue = emp.EMP_ETHNIC_IND_CD.ToString();
        // A code of 0 or less means no value is stored, so the dropdown keeps its default item.
        if (emp.EMP_SEX_CD > 0)
        {
            ddlSex.SelectedValue = emp.EMP_SEX_CD.ToString();
        }
        txtTel.Text = emp.EMP_PHONE_NO;
        txtExt.Text = emp.EMP_PHONE_EXT;
        txtMobile.Text = emp.EMP_MOBILE_PHONE_NO;
        // DateTime.MinValue stands for "no birthday"; BindMode writes it back when the box is
        // empty, so the two stay in step.
        if (emp.EMP_DOB == DateTime.MinValue)
        {
            txtBirthday.Text = string.Empty;
        }
        else
        {
            txtBirthday.Text = emp.EMP_DOB.ToShortDateString();
        }

        ddlDept.SetDepartmentInfo(emp.EMP_DEPT_NO);
        ddlDept.IsEnabled = false;
        ddlJobStatus.SelectedValue = emp.EMP_STATUS_CD.ToString();
        if (emp.EMP_JOB_CD > 0)
        {
            ddlPost.SelectedValue = emp.EMP_JOB_CD.ToString();
        }
        txtAddr.Text = emp.EMP_ADDR;
        txtEmail.Text = emp.EMP_EMAIL;
        txtEmpRemarks.Text = emp.EMP_REMARK;

        //默认首页
        if (ddlHomePageStyle.Items.FindByValue(emp.EMP_HOMEPAGE_STYLE_CD.ToString()) != null)
        {
            ddlHomePageStyle.SelectedValue = emp.EMP_HOMEPAGE_STYLE_CD.ToString();
        }

        #region 邮件相关设置

        PersonalMailSetting setting = mailSettingBll.GetMailSetting(emp.EMP_EMP_NO);
        if (setting != null)
        {
            txtDisplayName.Text = setting.DISPLAYNAME;
            txtServer.Text = setting.HOST;
            txtPort.Text = setting.PORT.ToString();
            txtMailSetAddr.Text = setting.REPLYADDRESS;
            txtLoginID.Text = setting.LOGIN;
            // The stored password is never sent to the page; a masked placeholder is shown, and
            // pwdState "0" marks it as unchanged, so saving will not overwrite the real password
            // with the mask.
            txtPassword.Attributes.Add("value", "******");
            pwdState.Value = "0";
            btnTest.Visible = true;
        }

        #endregion

        return;
    }


    /// <summary>
    /// 设置修改的实体属性
    /// </summary>
    private void BindMode()
    {
        // Only fields the user may edit are copied; name, department, post and status keep the
        // values just reloaded in btnSave_Click.
        emp.EMP_ETHNIC_IND_CD = Convert.ToInt32(ddlNation.SelectedValue);
        emp.EMP_SEX_CD = Convert.ToInt32(ddlSex.SelectedValue);
        emp.EMP_PHONE_NO = txtTel.Text.Trim();
        emp.EMP_PHONE_EXT = txtExt.Text.Trim();
        emp.EMP_MOBILE_PHONE_NO = txtMobile.Text.Trim();
        if (txtBirthday.Text == string.Empty)
        {
            emp.EMP_DOB = DateTime.MinValue;
        }
        else
        {
            // A non-empty birthday that DateTime.Parse cannot read throws a FormatException here.
            emp.EMP_DOB = DateTime.Parse(txtBirthday.Text);
        }
        emp.EMP_ADDR = txtAddr.Text.Trim();
        emp.EMP_EMAIL = txtEmail.Text.Trim();
        emp.EMP_REMARK = txtEmpRemarks.Text.Trim();

        //默认首页
        if (ddlHomePageStyle.Visible)
        {
            emp.EMP_HOMEPAGE_STYLE_CD = Method.FixToInt(ddlHomePageStyle.SelectedValue);
        }
        else
        {
            emp.EMP_HOMEPAGE_STYLE_CD = 1;
        }

        // Records the signed-in employee as the last maintainer.
        emp.EMP_LST_MAINT_BY = UserInfo.EMP_EMP_NO;
    }

    #region 事件

    /// <summary>
    /// 修改状态后保存数据
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (this.ViewState["hasSave"] != null && this.ViewState["hasSave"].ToString() == "1")
        {
            //防止回退导致重新提交
            return;
        }

        //2013.4.22 如果验证不成功，不执行
        if (string.IsNullOrEmpty(txtTel.Text.Trim()) || string.IsNullOrEmpty(txtEmail.Text.Trim()))
        {
            // Runs the page validators so their messages show for the empty phone or email, and
            // returns without saving.
            Page.Validate();
            return;
        }

        //首先取得员工表数据，判断是否被删除
        emp = empBll.GetModel(txtEmpNo.Text);
        if (emp == null)
        {
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            this.UserInfo = null;
            return;
        }
        this.UserInfo = emp;

        //修改实体属性
        BindMode();

        // Mail settings are changed only after the employee update succeeds; a failure leaves them
        // as they were.
        if (empBll.Update(emp))
        {
            // The hidden field is "1" when the mail settings are to be kept. Any other value
            // deletes an existing setting.
            bool isChange = hfMailSettingRemark.Value.Equals("1") ? true : false;

            #region 修改配置信息

            PersonalMailSetting setting = mailSettingBll.GetMailSetting(emp.EMP_EMP_NO);
            if (setting == null)
            {
                // A blank setting stands in when none exists, so the code below can fill it the
                // same way for both add and update.
                setting = new PersonalMailSetting();
            }

            if (isChange)
            {
                setting.EmployeeNo = emp.EMP_EMP_NO;
                setting.DISPLAYNAME = txtDisplayName.Text.Trim();
                setting.HOST = txtServer.Text.Trim();
                setting.PORT = Method.FixToInt(txtPort.Text.Trim());
                setting.REPLYADDRESS = txtMailSetAddr.Text.Trim();
                setting.LOGIN = txtLoginID.Text.Trim();
                // The password is copied only when pwdState is "1", meaning it was edited;
                // otherwise the stored password is kept.
                if (pwdState.Value == "1")
                {
                    setting.PASSOWORD = txtPassword.Text.Trim();
                }

                // Checks for a stored setting to choose update or insert, so an employee never
                // gets two setting rows.
                if (mailSettingBll.ExistMailSetting(emp.EMP_EMP_NO))
                {
                    mailSettingBll.UpdateMailSetting(setting);
                }
                else
                {
                    mailSettingBll.AddMailSetting(setting);
                }
                btnTest.Visible = true;


                txtPassword.Attributes.Add("value", "******");
            }
            else
            {
                // Deletes only when the fetched setting has an employee number.
                if (setting != null && !string.IsNullOrEmpty(setting.EmployeeNo))
                {
                    mailSettingBll.DeleteMailSetting(setting);
                    txtPassword.Attributes.Add("value", "");
                }
            }
            #endregion

            this.UserInfo = emp;

            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");

            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.UPDATE_MY_INFO, emp.EMP_EMP_NO, emp.EMP_EMP_NO, ConstantEnum.LogEditType.UPDATE);

            btnUpdate.Visible = true;
            btnCancel.Visible = false;
            btnSave.Enabled = false;
            btnUpdate.Visible = true;

            ChangeStatus(false);

            // The test button is shown only when a setting is stored after the save.
            btnTest.Visible = mailSettingBll.ExistMailSetting(emp.EMP_EMP_NO);
        }
        else
        {
            lblMsg.Text = GetMutillanguage("COMMON_Message_Update_Failed");
        }
    }

    //弹出修改密码
    protected void btnChangePassword_Click(object sender, EventArgs e)
    {
        //首先取得员工表数据，判断是否被删除
        emp = empBll.GetModel(txtEmpNo.Text);
        if (emp == null)
        {
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            this.UserInfo = null;
        }
    }

    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        this.ViewState["hasSave"] = "0";

        lblMsg.Text = "";

        btnCancel.Visible = true;
        btnSave.Enabled = true;
        btnTest.Visible = false;
        btnUpdate.Visible = false;

        // Controls are unlocked first, then InitData reloads the form so editing starts from the
        // latest stored values.
        ChangeStatus(true);

        //2013.4.22 界面刷新
        InitData(UserInfo.EMP_EMP_NO);
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        btnSave.Enabled = false;
        btnSave.Visible = btnUpdate.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.USER_INFO_MANAGE, ConstantEnum.Operate.UPDATE);

        btnCancel.Visible = false;
        btnTest.Visible = mailSettingBll.ExistMailSetting(emp.EMP_EMP_NO);
        lblMsg.Text = "";

        ChangeStatus(false);
        InitData(UserInfo.EMP_EMP_NO);
    }

    protected void btnTest_Click(object sender, EventArgs e)
    {
        try
        {
            // Sends a test mail to the user's own address through their personal mail setting; the
            // subject and body are the same text.
            if (SetRemidMsgBL.SendMailByPersonalSetting(UserInfo.EMP_EMAIL, GetMutillanguage("SystemSetting_EmailSettingTest"), GetMutillanguage("SystemSetting_EmailSettingTest"), UserInfo.EMP_EMP_NO))
            {
                lblMsg.Text = string.Format(GetMutillanguage("SystemSetting_EmailSettingTestTip_Success"), UserInfo.EMP_EMAIL);
            }
            else
            {
                lblMsg.Text = GetMutillanguage("SystemSetting_EmailSettingTestTip_Fail");
            }
        }
        catch (System.Exception ex)
        {
            // Exceptions are only logged, so lblMsg keeps its previous text.
            WriteExceptionLog(ex);
        }
    }
    #endregion

    /// <summary>
    /// Modify状态及添加状态时控件的启用状态
    /// </summary>
    /// <param name="edit"></param>
    private void ChangeStatus(bool edit)
    {
        // Text boxes are made read-only but stay enabled; the dropdowns, birthday and password are
        // disabled instead.
        bool no_edit = !edit;

        ddlNation.Enabled = edit;
        ddlSex.Enabled = edit;

        txtTel.ReadOnly = no_edit;
        txtExt.ReadOnly = no_edit;
        txtMobile.ReadOnly = no_edit;

        txtBirthday.Enabled = edit;

        txtAddr.ReadOnly = no_edit;

        txtEmail.ReadOnly = no_edit;

        txtEmpRemarks.ReadOnly = no_edit;

        //邮件相关配置
        txtDisplayName.ReadOnly = no_edit;
        txtServer.ReadOnly = no_edit;
        txtPort.ReadOnly = no_edit;
        txtMailSetAddr.ReadOnly = no_edit;
        txtLoginID.ReadOnly = no_edit;
        txtPassword.ReadOnly = no_edit;
        txtPassword.Enabled = edit;

        if (!edit)
        {
            // Greys out the locked password box.
            txtPassword.BackColor = Color.FromName("#E5E5E5");
        }

        //默认首页
        ddlHomePageStyle.Enabled = edit;
    }
}
