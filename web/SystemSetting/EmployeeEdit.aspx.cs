/*
 * Creates an employee (mode=1) or edits one (mode=2), together with an optional login account. On
 * first load the mode comes from the query string and is stored in ViewState["mode"]. Mode 1 fills
 * the dropdowns and generates a new employee number. Mode 2 loads the employee and the account
 * fields and hands them to BindingControl, which fills the dropdowns before it selects values; it
 * also stores "Job" and "EmptyStatus" in ViewState for the save. btnSave_Click copies the controls
 * into a new EmployeeData row and calls InsertEmployee or UpdateEmployee by mode. It reads the
 * result as 0 = failure, 1 = success and 2 = duplicate user name.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Entities;

public partial class SystemSetting_EmployeeEdit : PageBase
{
    /// <summary>
    /// Supplies the role list that InitControl binds to drpRole.
    /// </summary>
    private RoleLogic role = RoleLogic.GetInstance();

    protected void Page_Load(object sender, EventArgs e)
    {
        // The client-side handlers are attached on every request, postbacks included, so the
        // browser script always finds them.
        ckbIsUser.Attributes["onclick"] = "showUserInfo(this)";
        ddlJobStetus.Attributes["onchange"] = "showJobInfo(this)";
        btnSave.Attributes["onClick"] = "return btnSave_onClick()";
        base.ExecuteClientFunction("onLoad()");
        if (!Page.IsPostBack)
        {
            // With no query string, no mode is stored in ViewState, and the save handler depends
            // on that stored mode.
            if (Request.QueryString.Count == 0)
            {
                return;
            }
            if (Request.QueryString["mode"] == "1")
            {
                this.InitControl();
                txtEmpNo.Text = IDGenerator.GetID("3");
                this.ViewState["mode"] = "1"; //1.新加

                Page.Header.Title = "新建员工";
            }
            if (Request.QueryString["mode"] == "2")
            {
                this.ViewState["mode"] = "2"; //2.修改
                string emp_ID = Request.QueryString["EmployeeId"];
                Employee employee = new Employee();

                string userName = string.Empty;
                string pwd = string.Empty;
                string userRole = "";
                string userState = "";
                // The account values come back through out parameters. Empty strings mean the
                // employee has no login account, and BindingControl relies on this.
                EmployeeData ed = employee.GetEmployeeById(emp_ID, out userName, out pwd, out userRole, out userState);

                this.BindingControl(ed, userName, pwd, userRole, userState);
                this.ShowEditInfo();

                Page.Header.Title = "修改员工";
            }
        }
    }

    #region 绑定审计属性值
    /// <summary>
    /// Points the audit control at the EMPLOYEE table's create and maintenance columns. It shows
    /// the row whose EMP_EMP_NO equals the EmployeeId query value.
    /// </summary>
    private void ShowEditInfo()
    {
        this.EditInfo1.CreateBy = "EMP_CREATE_BY";
        this.EditInfo1.CreateDate = "EMP_CREATE_DT";
        this.EditInfo1.EditBy = "EMP_LST_MAINT_BY";
        this.EditInfo1.EditDate = "EMP_LST_MAINT_DT";
        this.EditInfo1.TableName = "EMPLOYEE";
        this.EditInfo1.NoField = "EMP_EMP_NO";
        this.EditInfo1.RowType = RowType.Row;
        this.EditInfo1.LabelStyle = "width:80px;text-align: right;";
        this.EditInfo1.NoFieldValue = Request.QueryString["EmployeeId"];
    }
    #endregion

    #region 绑定一下拉列表
    /// <summary>
    /// Fills the department, status, job and role lists. This must happen before any SelectedValue
    /// is assigned, because the selections in BindingControl need these items to exist.
    /// </summary>
    private void InitControl()
    {
        CodeDescription code = new CodeDescription();

        UIHelper.BindCodesToDdl(this.ddlDept, "DEPARTMENT", false);

        this.ddlJobStetus.DataSource = code.GetCodeDescrByTypeID("EMP_STATUS_CD");
        this.ddlJobStetus.DataTextField = "CDE_CODE_DESCR";
        this.ddlJobStetus.DataValueField = "CDE_CODE";
        this.ddlJobStetus.DataBind();

        this.ddlJob.DataSource = code.GetCodeDescrByTypeID("EMP_JOB_CD");
        this.ddlJob.DataTextField = "CDE_CODE_DESCR";
        this.ddlJob.DataValueField = "CDE_CODE";
        this.ddlJob.DataBind();


        // In password mode, the entered text is not rendered back to the browser.
        this.txtPassword.TextMode = TextBoxMode.Password;
        this.txtConfrim.TextMode = TextBoxMode.Password;

        drpRole.DataTextField = "ur_desc";                     //状态描述
        drpRole.DataValueField = "ur_id";                        //状态值
        drpRole.DataSource = this.role.GetRole();
        drpRole.DataBind();
    }
    #endregion

    #region 绑定页面显示
    private void BindingControl(EmployeeData empe, string userName, string pwd, string userRole, string userState)
    {
        this.InitControl();

        // Every field reads the first row of the first table, so the lookup must return at least
        // one row. A DBNull becomes "" for text boxes and "-1" for dropdowns.
        this.txtEmpNo.Text = empe.Tables[0].Rows[0]["EMP_EMP_NO"] is DBNull ? "" : empe.EmpEmpNo;
        this.txtEmpName.Text = empe.Tables[0].Rows[0]["EMP_NAME"] is DBNull ? "" : empe.EmpName;
        this.txtPhoneExt.Text = empe.Tables[0].Rows[0]["EMP_PHONE_EXT"] is DBNull ? "" : empe.PhoneExt;
        this.txtTel.Text = empe.Tables[0].Rows[0]["EMP_PHONE_NO"] is DBNull ? "" : empe.EmpPhoneNo;
        this.txtAddr.Text = empe.Tables[0].Rows[0]["EMP_ADDR"] is DBNull ? "" : empe.EmpAddr;
        this.txtDesc.Text = empe.Tables[0].Rows[0]["EMP_REMARK"] is DBNull ? "" : empe.EmpDesc;
        this.ddlDept.SelectedValue = empe.Tables[0].Rows[0]["EMP_DEPT_NO"] is DBNull ? "-1" : empe.EmpDeptNo;
        //SMSService
        this.cbxSMSService.Checked = (Convert.ToByte(empe.Tables[0].Rows[0]["EMP_PHONE_SMSSERVICE"]) == 1 ? true : false);

        //职位状态
        this.ddlJobStetus.SelectedValue = empe.Tables[0].Rows[0]["EMP_STATUS_CD"] is DBNull ? "-1" : empe.EmpStatusCd.ToString();
        
        // A stored job code of "-1" leaves the job list on its default entry. The save handler
        // writes -1 for a new employee whose status is 2.
        if (empe.Tables[0].Rows[0]["EMP_JOB_CD"].ToString() != "-1")
        {
            this.ddlJob.SelectedValue = empe.Tables[0].Rows[0]["EMP_JOB_CD"] is DBNull ? "-1" : empe.EmpJobNo.ToString();
        }

        // Status "2" hides the job panel in the browser. The save handler then keeps the
        // previously stored job instead of reading ddlJob.
        switch (this.ddlJobStetus.SelectedValue)
        { 
            case "2"://离职
                Page.ClientScript.RegisterStartupScript(GetType(),"job", "<script>document.getElementById('pnlJob').style.display = 'none'</script>");
                break;
        
        }
 

        //用户信息显示
        if (userName != "" && pwd != "")
        {
            this.ckbIsUser.Checked = true;
            this.hidValue.Value = "true";
        }
        else
        {
            this.rosUserInfoPass.Style["display"] = "none";
            this.rowUserInfo.Style["display"] = "none";
            this.hidValue.Value = "false";
        }

        this.txtUserName.Text = userName;
        // "DefaultValue" marks an employee without an account and "EmptyValue" one that already
        // has an account. On save with a blank password, only the "DefaultValue" case gets the
        // hashed default password. An existing account therefore sends an empty pwd.
        if (userName == "")
        {
            this.ViewState["EmptyStatus"] = "DefaultValue";
        }
        else
        {
            // An existing user name cannot be changed here.
            this.txtUserName.Enabled = false;
            this.ViewState["EmptyStatus"] = "EmptyValue";
        }

        this.txtEmpNo.Enabled = false;

        // The raw job code is kept for the save, which reuses it when the status is 2 in edit
        // mode.
        this.ViewState["Job"] = empe.Tables[0].Rows[0]["EMP_JOB_CD"].ToString();

        // Clears any selection before the stored role is selected, so that only one item ends up
        // selected.
        this.drpRole.SelectedIndex = -1;
        //用户角色显示   
        if (userRole != "")
        {
            this.drpRole.Items.FindByValue(userRole).Selected = true;
        }
        // "1" checks chkUnActive, and the save handler maps the box back to the same "1"/"0"
        // values.
        this.chkUnActive.Checked = (userState == "1") ? true : false;
    }
    #endregion

    #region 保存
    /// <summary>
    /// 保存
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        EmployeeData empld = new EmployeeData();

        // The new row must exist before the property setters below write their values into it.
        empld.NewRow();

        empld.EmpEmpNo = this.txtEmpNo.Text;
        empld.EmpName = this.txtEmpName.Text;
        empld.EmpPhoneNo = this.txtTel.Text;
        empld.PhoneExt = this.txtPhoneExt.Text;
        empld.EmpDeptNo = this.ddlDept.SelectedValue;
        empld.EmpStatusCd = Convert.ToInt16(this.ddlJobStetus.SelectedValue);
        empld.EmpAddr = this.txtAddr.Text;
        empld.EmpDesc = this.txtDesc.Text;
        // Both the creator and the last maintainer are set to the logged-in employee's ID, whether
        // the record is inserted or updated.
        empld.EmpCreateBy = this.UserInfo.EmployeeID;
        empld.EmpLstMaintBy = this.UserInfo.EmployeeID;
        empld.EmpPhoneSMSService = Convert.ToByte(this.cbxSMSService.Checked);
        // Status 2 ignores ddlJob. Example: editing an employee whose ViewState["Job"] is "5" and
        // setting the status to 2 saves EmpJobNo = 5. An empty stored job gives -1, and a new
        // employee gets -1.
        if (Convert.ToInt16(this.ddlJobStetus.SelectedValue) == 2)
        {
            if (this.ViewState["mode"].ToString().ToLower() == "2")
                empld.EmpJobNo = int.Parse(string.IsNullOrEmpty(this.ViewState["Job"].ToString())?"-1":this.ViewState["Job"].ToString());
            else
                empld.EmpJobNo = -1;
        }
        else
        {
            empld.EmpJobNo = Convert.ToInt32(this.ddlJob.SelectedValue);
        }

        Employee empl = new Employee();

        if (this.ViewState["mode"] == null)
        { return; }

        // Keeps the client flag in step with the checkbox after the postback.
        if (ckbIsUser.Checked) hidValue.Value = "true";

        if (this.ViewState["mode"].ToString().ToLower() == "1")//新建
        {
            string userRole = drpRole.SelectedValue;
            string userState = chkUnActive.Checked ? "1" : "0";
            string pwd = "";
            if (this.txtPassword.Text.Trim() != "")
            {
                // The password is stored as the MD5 hex digest returned by FormsAuthentication. A
                // blank entry falls back to the DefaultUserPassword app setting.
                pwd = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(this.txtPassword.Text.Trim(), "MD5");
            }
            else
            {
                pwd = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(System.Configuration.ConfigurationManager.AppSettings["DefaultUserPassword"], "MD5");
            }

            int num = empl.InsertEmployee(empld, this.txtUserName.Text, pwd, userRole, userState);

            switch (num)
            {
                case 0:
                    DisplayClientMessage(GetMessageByKey("COMMON_MESSAGE_NEW_FAILED"));
                    break;
                case 1:
                    // After a successful insert, a fresh number is generated for the next entry
                    // and the client OnGoing() function runs, so the dialog stays open.
                    this.txtEmpNo.Text = IDGenerator.GetID("3");
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "key1", "<script>OnGoing()</script>");
                    break;
                case 2:
                    this.DisplayClientMessage("用户名已存在,请重新输入!");
                    break;             
                default: break;
            }
        }

        if (this.ViewState["mode"].ToString().ToLower() == "2")//修改
        {
            string userRole = this.drpRole.SelectedValue;
            string userState = this.chkUnActive.Checked ? "1" : "0";
            string pwd = "";
            if (this.txtPassword.Text.Trim() != "")
            {
                pwd = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(this.txtPassword.Text.Trim(), "MD5");
            }
            else
            {
                // A blank password on an existing account leaves pwd empty. Only an employee
                // without an account gets the default password.
                if (this.ViewState["EmptyStatus"].ToString() != "EmptyValue")
                {
                    pwd = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(System.Configuration.ConfigurationManager.AppSettings["DefaultUserPassword"], "MD5");
                }
            }
            int num = empl.UpdateEmployee(empld, this.txtUserName.Text, pwd, userRole, userState);

            switch (num)
            {
                case 0:
                    this.DisplayClientMessage(GetMessageByKey("COMMON_MESSAGE_UPDATE_FAILED"));
                    break;
                case 1:
                    DisplayClientMessage(GetMessageByKey("COMMON_MESSAGE_UPDATE"));
                    // On success, the dialog closes with returnValue 1 so the opener can refresh.
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "key2", "<script>window.close();window.returnValue = 1;</script>");
                    break;
                case 2:
                    this.DisplayClientMessage("用户名已存在,请重新输入!");
                    break;
                default: break;
            }
        }
    }
    #endregion
}
