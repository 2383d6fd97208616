/*
 * Shows one employee record and its login account in view, add or edit mode, chosen by the op
 * query value ("0", "1" or "2"), and saves it through EmployeeBL. On first load, Page_Load checks
 * rights, binds the code lists and sets control state with InitControl. Except when adding, it
 * also fills the form with InitData, which keeps the loaded EMPLOYEE and its department in
 * ViewState. btnSave_Click rebuilds the model from the form with BindMode. It hashes the typed
 * password on add, and on edit only when pwdState is "1". When a user is created or the department
 * changes, AddDeptFlowToUser gives the employee the department's flows.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Entities.CustomerServiceCenter;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using Operate = Lorrolio.CRMS.Entities.ConstantEnum.Operate;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.BLL.FlowAudit;
using Lorrolio.CRMS.Entities.FlowAudit;
using Lorrolio.CRMS.Entities.Protection;
using Lorrolio.CRMS.BLL.Protection;
using UserControl = Lorrolio.CRMS.Entities.ConstantEnum.UserControl;


public partial class SystemSetting_EmployeeInfo : PageBase
{
    /// <summary>
    /// Working model for the request: a blank instance in add mode, replaced by InitData with the
    /// loaded record, and by the ViewState copy before an edit is saved.
    /// </summary>
    Lorrolio.CRMS.Entities.SystemSetting.EMPLOYEE emp = new Lorrolio.CRMS.Entities.SystemSetting.EMPLOYEE();
    Lorrolio.CRMS.BLL.SystemSetting.EmployeeBL empBll = new Lorrolio.CRMS.BLL.SystemSetting.EmployeeBL();

    /// <summary>
    ///  员工初始化页面
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // A negative expiry makes the response expire at once, so the browser fetches the form
        // again rather than showing a cached copy.
        Response.Expires = -1;
        if (!Page.IsPostBack)
        {
            //权限检查
            AuthorizationReview(UserControl.FUNC_NETSY_USERINFO);
            //基础数据绑定
            InitMutilLanguage();
            // Changing the job status calls the client function checkChange on the page.
            ddlJobStatus.Attributes["onchange"] = "checkChange();";
            // Without any query string the page stops after binding the lists, leaving controls in
            // their default state and no op in ViewState.
            if (Request.QueryString.Count == 0) return;
            // The mode is kept in ViewState because btnSave_Click reads it on postback instead of
            // the query string.
            ViewState["op"] = Request.QueryString["op"];
            InitControl(Request.QueryString["op"]);
            // Only add mode ("1") skips loading; emp then stays the blank field instance.
            if (Request.QueryString["op"] != "1")
            {
                InitData(Request.QueryString["empNo"]);
                // When the record is gone, InitData has already shown the deleted message and
                // closed the window.
                if (emp == null) return;
            }
            if (Request.QueryString["op"] == "0")
            {
                // In view mode the top edit area appears only when IsEnableEdit allows it.
                this.topEditDiv.Visible = IsEnableEdit();
            }
            ShowOrHiddenSomeFunction();
            #region 如果开启了加密锁功能则
            // Key handling runs only when keys are enabled globally, the page is not in view mode
            // and the employee has a login name.
            if (PageBase.KeyEnable == "1" && Request.QueryString["op"] != "0" && !string.IsNullOrEmpty(emp.USER_ID))
            {
                // The lock object is reused from session if one exists, then stamped with this
                // employee's login and name and saved back under "EditedLock", so it outlives this
                // request.
                Lock lockTemp = null;
                //得到该界面新建时启用的锁
                if (Session["EditedLock"] != null)
                {
                    lockTemp = Session["EditedLock"] as Lock;
                }
                else
                {
                    lockTemp = new Lock();
                }

                lockTemp.UserName = this.emp.USER_ID;
                lockTemp.UserEmployeeName = this.emp.EMP_NAME;
                Session["EditedLock"] = lockTemp;

                Lorrolio.CRMS.BLL.Protection.LockBA bll = new Lorrolio.CRMS.BLL.Protection.LockBA();
                
                // Looks up the lock already bound to this login; its UserName decides which button
                // is offered.
                Lock l = bll.GetLock(emp.USER_ID);

                // With no lock, or a lock for another user name, btnBindKey is offered; only a
                // lock matching this login gives btnEditKey. Either button is visible only with
                // the key-set create right, and both open the same key scan dialog at 500 by 200.
                if (l != null)
                {
                    //是当前绑定的锁则显示编辑按钮
                    if (l.UserName == lockTemp.UserName)
                    {
                        this.btnEditKey.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID,
                              UserControl.FUNC_UTILITYS_KEY_SET,
                              Operate.FUNC_UTILITYS_KEY_SET_CREATE);
                        ShowModalDialog2(btnEditKey, "SystemSetting_lblKeyDetails", "Protection/EditedKeyScan.aspx?from=EmployeeInfo", 500, 200, true);
                        
                    }
                    else
                    {
                        this.btnBindKey.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID,
                        UserControl.FUNC_UTILITYS_KEY_SET,
                        Operate.FUNC_UTILITYS_KEY_SET_CREATE);
                        ShowModalDialog2(btnBindKey, "SystemSetting_lblKeyDetails", "Protection/EditedKeyScan.aspx?from=EmployeeInfo", 500, 200, true);                        
                    }

                }
                else
                {
                    this.btnBindKey.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID,
                        UserControl.FUNC_UTILITYS_KEY_SET,
                        Operate.FUNC_UTILITYS_KEY_SET_CREATE);
                    ShowModalDialog2(btnBindKey, "SystemSetting_lblKeyDetails", "Protection/EditedKeyScan.aspx?from=EmployeeInfo", 500, 200, true);
                }
                
            }
            #endregion


            //设置流程JS
            if (Request.QueryString["empNo"] == UserInfo.EMP_EMP_NO)
            {
                // When the shown employee is the signed-in user, the flow and IP dialogs are
                // opened with op=0; for anyone else, with op=1. The URLs carry emp's number,
                // department and login, though both buttons are hidden in add mode.
                ShowModalDialog2(btnSetFlow, "FlowAudit_UserSet", "FlowAudit/FlowSetting.aspx?from=1&op=0&uid=" + emp.EMP_EMP_NO + "&dept=" + emp.EMP_DEPT_NO, 850, 600, true);
                ShowModalDialog2(btnIPSet, "SystemSetting_IP_Set", "SystemSetting/UserIPList.aspx?op=0&userid=" + emp.USER_ID, 465, 457, true);
            }
            else
            {
                ShowModalDialog2(btnSetFlow, "FlowAudit_UserSet", "FlowAudit/FlowSetting.aspx?from=1&op=1&uid=" + emp.EMP_EMP_NO + "&dept=" + emp.EMP_DEPT_NO, 850, 600, true);
                ShowModalDialog2(btnIPSet, "SystemSetting_IP_Set", "SystemSetting/UserIPList.aspx?op=1&userid=" + emp.USER_ID, 465, 457, true);
            }
        }
        else
        {
            // On postback the department validator runs here, before any click handler, so
            // reqDept.IsValid is current when btnSave_Click checks it.
            reqDept.Validate();
           
        }
    }

    /// <summary>
    /// Hides the home page style list and its label when the registered product version lacks that
    /// function; BindMode then saves style 1 instead of the list value.
    /// </summary>
    private void ShowOrHiddenSomeFunction()
    {
        if (!Lorrolio.CRMS.BLL.SystemSetting.RegisterClientBll.CheckProductVerFunction(UserControl.FUNC_HOMEPAGE_STYLE))
        { this.ddlHomePageStyle.Visible = false; this.lblHomeStyle.Visible = false; }
    }

    /// <summary>
    /// Department number the record had when loaded, kept in ViewState across postbacks; it is 0
    /// when never set, as in add mode. btnSave_Click compares it with the saved department to
    /// decide whether flows must be reassigned.
    /// </summary>
    public int CurrentDeptID
    {
        get
        {
            if (ViewState["CurrentDeptID"] != null)
            {
                return Method.FixToInt(ViewState["CurrentDeptID"]);
            }
            else
            {
                return 0;
            }
        }
        set
        {
            ViewState["CurrentDeptID"] = value;
        }
    }

    /// <summary>
    /// 多语言绑定
    /// </summary>
    private void InitMutilLanguage()
    {
        // Fills each list from its code table; the group list is the only one bound with the extra
        // flag set to true.
        UIHelper.BindCodesToDdl(ddlSex, "PER_SEX_CD", false);
        UIHelper.BindCodesToDdl(ddlNation, "PER_ETHNIC_IND_CD", false);
        UIHelper.BindCodesToDdl(ddlPost, "EMP_JOB_CD", false);
        UIHelper.BindCodesToDdl(ddlJobStatus, "EMP_STATUS_CD", false);
        UIHelper.BindGroupToDdl(ddlGroup, true);
        UIHelper.BindCodesToDdl(ddlHomePageStyle, "HOMEPAGE_STYLE_CD", false);
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="empNo">员工编号</param>
    private void InitData(string empNo)
    {
        // Reads the record by employee number; a null result means it was deleted, so the user is
        // told and the window is closed.
        emp = empBll.GetModel(empNo);
        if (emp == null)
        {
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            ExecuteClientFunction("CloseWindow()");
            return;
        }

        //Store the employee to viewstate
        ViewState["EMPLOYEE"] = emp;

        //employee
        txtEmpNo.Text = emp.EMP_EMP_NO;
        txtEmpName.Text = emp.EMP_NAME;
        ddlNation.SelectedValue = emp.EMP_ETHNIC_IND_CD.ToString();
        ddlSex.SelectedValue = emp.EMP_SEX_CD.ToString();
        txtTel.Text = emp.EMP_PHONE_NO;
        txtExt.Text = emp.EMP_PHONE_EXT;
        txtMobile.Text = emp.EMP_MOBILE_PHONE_NO;
        // DateTime.MinValue marks an unset birthday and is shown as an empty box; BindMode maps an
        // empty box back to MinValue.
        if (emp.EMP_DOB == DateTime.MinValue)
        {
            txtBirthday.Text = string.Empty;
        }
        else
        {
            txtBirthday.Text = emp.EMP_DOB.ToShortDateString();
        }

        ddlJobStatus.SelectedValue = emp.EMP_STATUS_CD.ToString();

        // Department zero means none, so the picker and the read-only name are left untouched;
        // otherwise the picker is set and the text box gets the department's name.
        if ((emp.EMP_DEPT_NO != 0))
        {
            ddlDept.SetDepartmentInfo(emp.EMP_DEPT_NO);
            DepartmentSetBL deptBll = new DepartmentSetBL();
            DepartmentSet dept = deptBll.GetDeptBaseInfo(emp.EMP_DEPT_NO);
            txtDept.Text = dept.DEPT_NAME;
        }

        // Recorded even when zero, so a later save can tell whether the department changed.
        CurrentDeptID = emp.EMP_DEPT_NO;
        ddlPost.SelectedValue = emp.EMP_JOB_CD.ToString();
        txtAddr.Text = emp.EMP_ADDR;
        txtEmail.Text = emp.EMP_EMAIL;
        txtEmpRemarks.Text = emp.EMP_REMARK;

        //login
        this.txtLoginName.Text = emp.USER_ID;
        // The stored password is not shown: both password boxes get a fixed six-character value
        // through the value attribute, hfPwd is emptied and the model's password is cleared.
        this.txtPassword.Attributes.Add("value", "000000");
        this.txtConfirmPassword.Attributes.Add("value", "000000");
        this.hfPwd.Value = string.Empty;
        emp.USER_PASSWORD = null;
        this.ddlGroup.SelectedValue = emp.USER_GRP_ID.ToString();
        // Any nonzero USER_STATE_CD shows as suspended.
        this.chkSuspend.Checked = emp.USER_STATE_CD == 0 ? false : true;

        // Selecting the whole content on focus lets the user overwrite the fixed value by typing.
        this.txtPassword.Attributes.Add("onfocus", "this.select()");
        this.txtConfirmPassword.Attributes.Add("onfocus", "this.select()");

        // Both flags start at "0"; btnSave_Click hashes a new password only when pwdState arrives
        // as "1", and otherwise reloads the stored hash.
        pwdState.Value = "0";
        confirmPwd.Value = "0";
        //添加记事本样式
        this.ddlHomePageStyle.SelectedValue = emp.EMP_HOMEPAGE_STYLE_CD.ToString();
        this.cbKeyLogin.Checked = emp.USER_KEY_LOGIN;

    }

    /// <summary>
    /// 绑定数据模型
    /// </summary>
    private void BindMode()
    {
        //employee
        emp.EMP_NAME = txtEmpName.Text.Trim();
        // Copies the form onto emp; fields not set here, such as the employee number and password,
        // keep whatever emp already held.
        emp.EMP_ETHNIC_IND_CD = Convert.ToInt32(ddlNation.SelectedValue);
        emp.EMP_SEX_CD = Convert.ToInt32(ddlSex.SelectedValue);
        emp.EMP_PHONE_NO = txtTel.Text.Trim();
        emp.EMP_PHONE_EXT = txtExt.Text.Trim();
        emp.EMP_MOBILE_PHONE_NO = txtMobile.Text.Trim();
        // An empty box stores MinValue; text that does not parse leaves EMP_DOB unchanged rather
        // than failing.
        if (txtBirthday.Text == string.Empty)
        {
            emp.EMP_DOB = DateTime.MinValue;
        }
        else
        {
            DateTime dob;
            if (DateTime.TryParse(txtBirthday.Text, out dob)) emp.EMP_DOB = dob;
        }
        // The department comes from the picker control, not from txtDept, which is only shown in
        // read-only views.
        emp.EMP_DEPT_NO = ddlDept.deptID;

        emp.EMP_STATUS_CD = Convert.ToInt32(ddlJobStatus.SelectedValue);
        emp.EMP_JOB_CD = Convert.ToInt32(ddlPost.SelectedValue);
        emp.EMP_ADDR = txtAddr.Text.Trim();
        emp.EMP_EMAIL = txtEmail.Text.Trim();
        emp.EMP_REMARK = txtEmpRemarks.Text.Trim();

        //login
        emp.USER_ID = txtLoginName.Text.Trim();
        emp.USER_GRP_ID = Convert.ToInt32(ddlGroup.SelectedValue);
        // Status 2 always forces the login state to 1, which the existing comment marks as
        // disabled, whatever the checkbox says; other statuses follow the checkbox, with checked
        // meaning 1.
        if (emp.EMP_STATUS_CD == 2)
        {
            emp.USER_STATE_CD = 1;//停用
        }
        else
        {
            emp.USER_STATE_CD = chkSuspend.Checked ? 1 : 0;
        }


        // Both creator and last maintainer are set to the current user on every save.
        emp.EMP_CREATE_BY = UserInfo.EMP_EMP_NO;
        emp.EMP_LST_MAINT_BY = UserInfo.EMP_EMP_NO;
        // When ShowOrHiddenSomeFunction has hidden the style list, style 1 is saved.
        if (this.ddlHomePageStyle.Visible)
        {
            emp.EMP_HOMEPAGE_STYLE_CD = Method.FixToInt(this.ddlHomePageStyle.SelectedValue);
        }
        else
        {
            emp.EMP_HOMEPAGE_STYLE_CD = 1;
        }

        emp.USER_KEY_LOGIN = cbKeyLogin.Checked;
    }

    /// <summary>
    /// 控制界面
    /// </summary>
    /// <param name="op"></param>
    private void InitControl(string op)
    {
        // The three op values are tested separately; any other value leaves all controls as
        // designed.
        if (op == "0")
        {
            //查看状态
            btnEdit.NavigateUrl = "~/SystemSetting/EmployeeInfo.aspx?empNo=" + Request.QueryString["empNo"] + "&op=2";

            UIHelper.ChangeControlsEnable(this, false);

            //If the Textbox's readonly=true, then the style of it will be gray. and the popup date
            //picker button can not be used.
            //So we set the textbox  disabled=true,And then handling(close the pop-up picker by javascript)
            //the pop-up date picker button.
            txtBirthday.Enabled = false;

            btnSave.Visible = false;
            btnClose.Enabled = true;
            // The department picker is swapped for a read-only text box that InitData fills with
            // the name.
            ddlDept.Visible = false;
            txtDept.Visible = true;
            // View mode passes no confirm message and false; add and edit pass the cancel message
            // key and true.
            CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
        }

        if (op == "1")
        {
            //增加状态
            UIHelper.ChangeControlsEnable(txtEmpNo, false);
            // The number box is disabled and shows localized auto-number text instead of a number.
            txtEmpNo.Text = GetMutillanguage("COMMON_Message_AutoNumber");

            //增加时
            btnSetFlow.Visible = false;
            // Flow and IP setup buttons are hidden while adding.
            btnIPSet.Visible = false;
            CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
        }

        if (op == "2")
        {
            //编辑状态
            btnEdit.NavigateUrl = "~/SystemSetting/EmployeeInfo.aspx?empNo=" + Request.QueryString["empNo"] + "&op=2";
            //必要项
            //员工编号不允许编辑
            UIHelper.ChangeControlsEnable(txtEmpNo, false);
            // In edit mode the employee number and login name are fixed; BindMode still copies
            // txtLoginName back into USER_ID.
            UIHelper.ChangeControlsEnable(txtLoginName, false);
            CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
        }

    }
    /// <summary>
    /// 保存
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblMsg.Text = "";
        //避免重复提交
        if (ViewState["hasSave"] != null && ViewState["hasSave"].ToString() == "1")
        {
            // hasSave is set after a successful add, so a repeated click on the same page does
            // nothing.
            return;
        }
        //验证
        if (txtEmpName.Text.Trim() == string.Empty || txtEmail.Text.Trim() == string.Empty || 
            txtTel.Text.Trim() == string.Empty || txtLoginName.Text.Trim() == string.Empty ||
            txtPassword.Text.Trim() == string.Empty)
        {
            // Any empty required box makes the page run its validators so their messages show, and
            // nothing is saved.
            Page.Validate();
            return;
        }
        // The department check relies on the validation already run in Page_Load on postback.
        if (!reqDept.IsValid)
        {
            reqDept.Validate();
            return;
        }

        // The mode stored on first load decides the path and must be present in ViewState.
        string op = ViewState["op"].ToString();
        if (op == "1")
        {
            //添加

            BindMode();
            string password = "";
            // The typed password is hashed with MD5 through FormsAuthentication, which yields a
            // hex string, before the model is stored.
            password = FormsAuthentication.HashPasswordForStoringInConfigFile(txtPassword.Text.Trim(), "MD5");
            emp.USER_PASSWORD = password;

            // Add returns 0 for failure, 1 for success and 2 when the login name is taken, as the
            // messages below show; other values leave the page unchanged.
            int addResult = empBll.Add(emp);
            switch (addResult)
            {
                case 0:
                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                    break;
                case 1:
                    // A new user at once receives the flows of its department; the window then
                    // closes, and hasSave blocks a second add.
                    AddDeptFlowToUser(emp);
                    LogHelper.WriteBusinessLog(LogClass.SYS_SETTING_USER, emp.EMP_EMP_NO, UserInfo.EMP_EMP_NO, LogEditType.CREATE);
                    ExecuteClientFunction("CloseWindow()");
                    ViewState["hasSave"] = "1";
                    break;
                case 2:
                    lblMsg.Text = GetMutillanguage("SystemSetting_UserExists");
                    txtLoginName.Focus();
                    break;
            }
        }

        // View mode ("0") takes the same update path as edit mode.
        if (op == "2" || op == "0")
        {
            //编辑

            //判断相应记录是否存在，不存在则重新加载父页面
            if (!empBll.Exists(txtEmpNo.Text.Trim()))
            {
                // If the record no longer exists, the user is told and the window is closed
                // without saving.
                DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                ExecuteClientFunction("CloseWindow()");
                return;
            }

            //Employee from the ViewState
            if (ViewState["EMPLOYEE"] != null)
            {
                // Starting from the ViewState copy keeps fields BindMode does not set, such as
                // EMP_EMP_NO, from the loaded record.
                emp = ViewState["EMPLOYEE"] as EMPLOYEE;
            }
            
            BindMode();
            string password = "";
            // pwdState "1" means a new password was typed, so it is hashed; otherwise the current
            // hash is read from the database again, because InitData cleared it on the model.
            if (pwdState.Value == "1")
            {
                password = FormsAuthentication.HashPasswordForStoringInConfigFile(txtPassword.Text.Trim(), "MD5");
                emp.USER_PASSWORD = password;
            }
            else
            {
                emp.USER_PASSWORD = empBll.GetModel(txtEmpNo.Text.Trim()).USER_PASSWORD;
            }

            if (empBll.Update(emp))
            {
                // Flows are reassigned only when the department differs from the one loaded. For
                // example, moving from department 5 to 7 reruns AddDeptFlowToUser with 7, while
                // saving with 5 again leaves flows alone.
                if (!CurrentDeptID.Equals(emp.EMP_DEPT_NO))
                {
                    AddDeptFlowToUser(emp);
                }
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                btnSave.Enabled = false;
                // Sets the dialog's return value so the opening window receives true.
                ExecuteClientFunction("window.returnValue = true;");
                CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                LogHelper.WriteBusinessLog(LogClass.SYS_SETTING_USER, emp.EMP_EMP_NO, UserInfo.EMP_EMP_NO, LogEditType.MODIFY);

                ////根据最新数据重新加载界面
                InitData(emp.EMP_EMP_NO);
                // After InitData reloads the saved data, which also updates CurrentDeptID, the
                // form is locked like view mode, including the picker swap and the birthday box,
                // and the edit area follows IsEnableEdit.
                UIHelper.ChangeControlsEnable(this, false);
                ddlDept.Visible = false;
                txtDept.Visible = true;
                txtBirthday.Enabled = false;
                topEditDiv.Visible = IsEnableEdit();
            }
            else
            {
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
            }
        }
    }
    private void AddDeptFlowToUser(EMPLOYEE emp)
    {
        // Looks up the flows of the employee's current department for that employee and assigns
        // the whole list to the employee through FlowBLL.
        int deptId = emp.EMP_DEPT_NO;
        List<FLOW_DEPT> listDeptFlow = new List<FLOW_DEPT>();
        FlowBLL flowBLL = new FlowBLL();
        listDeptFlow = flowBLL.GetFlowByDeptID(deptId, emp.EMP_EMP_NO);
        flowBLL.SetFlowToUser(listDeptFlow, emp.EMP_EMP_NO);
    }

    /// <summary>
    /// Edit is offered only when the user has the USER_EDIT right on the employee page and the
    /// requested empNo is not their own; viewing one's own record yields false even with the right.
    /// </summary>
    protected bool IsEnableEdit()
    {
        bool isEnable = false;
        string lookingUser = Request["empNo"].ToString().Trim();
        bool canEditUsers = Authorization.Validate(UserInfo.USER_ID, UserControl.FUNC_NETSY_USERINFO, Operate.USER_EDIT);
        bool isOtherEmployee = lookingUser == UserInfo.EMP_EMP_NO ? false : true;
        isEnable = (!canEditUsers) ? false : isOtherEmployee;
        return isEnable;
    }
}
