/*
 * Shows one employee read-only, using the EmployeeId from the query string. On first load it
 * stores that id in ViewState, fills labels and lookup dropdowns from the employee record in
 * InitControl, then points the EditInfo1 control at the same record in ShowEditInfo. Nothing runs
 * on postback or when the query string is empty or the id is empty.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.SystemSetting;

public partial class SystemSetting_EmployeeView : PageBase
{
    public string UserId = string.Empty;
    public string UserPwd = string.Empty;

    public EmployeeData Employee;

    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Expires = -1;
        if (!Page.IsPostBack)
        {
            // A request with no query string at all leaves every label at its markup default.
            if (Request.QueryString.Count == 0)
            {
                return;
            }

            if (Request.QueryString.Count >= 1)
            {
                // ViewState keeps the id for InitControl, which reads it back rather than reading
                // the query string.
                ViewState["EmployeeId"] = Request.QueryString["EmployeeId"];

                if (string.IsNullOrEmpty(ViewState["EmployeeId"].ToString()))
                {
                    return;
                }
                InitControl();
                ShowEditInfo();

            }
        }
    }
    /// <summary>
    /// Gives EditInfo1 the EMPLOYEE table's creator and maintainer column names plus the key column
    /// and value, so the control can show who created and last changed this row.
    /// </summary>
    private void ShowEditInfo()
    {
        EditInfo1.CreateBy = "EMP_CREATE_BY";
        EditInfo1.CreateDate = "EMP_CREATE_DT";

        EditInfo1.EditBy = "EMP_LST_MAINT_BY";
        EditInfo1.EditDate = "EMP_LST_MAINT_DT";


        EditInfo1.TableName = "EMPLOYEE";
        EditInfo1.NoField = "EMP_EMP_NO";


        EditInfo1.RowType = RowType.EmpView;

        EditInfo1.LabelStyle = "width:80px;text-align: right;";

        EditInfo1.NoFieldValue = Request.QueryString["EmployeeId"];
    }
    /// <summary>
    /// 页面初始化函数
    /// </summary>
    ///
    private void InitControl()
    {
        string ACC_USER_ID = string.Empty;
        string ACC_USER_PWD = string.Empty;
        string ACC_USER_ROLE = string.Empty;
        string ACC_USER_STATUS = string.Empty;

        Lorrolio.CRMS.BLL.SystemSetting.Employee bLLEmployee = new Lorrolio.CRMS.BLL.SystemSetting.Employee();

        // The out values carry the linked login account's id, password, role and status. They are
        // only used below and stay empty when the employee has no account.
        Employee = bLLEmployee.GetEmployeeById2(
            ViewState["EmployeeId"].ToString(),
            out ACC_USER_ID,
            out ACC_USER_PWD,
            out ACC_USER_ROLE,
            out ACC_USER_STATUS);

        // An id with no matching row leaves all labels blank.
        if (Employee.Tables[0].Rows.Count == 0)
        {
            return;
        }

        CodeDescription cdBll = new Lorrolio.CRMS.BLL.SystemSetting.CodeDescription();

        UIHelper.BindCodesToDdl(this.ddlDept, "DEPARTMENT", false);

        // A null department selects "-1"; each label then copies the chosen item's text, so the
        // dropdowns only serve to turn codes into display text.
        this.ddlDept.SelectedValue = Employee.Tables[0].Rows[0]["EMP_DEPT_NO"] is DBNull ? "-1" : Employee.EmpDeptNo;
        this.labDeparment.Text = this.ddlDept.SelectedItem.Text;


        ddlJobStetus.DataSource = cdBll.GetCodeDescrByTypeID("EMP_STATUS_CD");
        ddlJobStetus.DataTextField = "CDE_CODE_DESCR";
        ddlJobStetus.DataValueField = "CDE_CODE";
        ddlJobStetus.DataBind();
        // The blank "-1" item is inserted after binding so that a null status code selects it and
        // the label shows empty text.
        ddlJobStetus.Items.Insert(0, new ListItem("", "-1"));
        ddlJobStetus.SelectedValue = Employee.Tables[0].Rows[0]["EMP_STATUS_CD"] is DBNull ? "-1" : Employee.EmpStatusCd.ToString();
        labJobState.Text = this.ddlJobStetus.SelectedItem.Text;

        ddlJob.DataSource = cdBll.GetCodeDescrByTypeID("EMP_JOB_CD");
        ddlJob.DataTextField = "CDE_CODE_DESCR";
        ddlJob.DataValueField = "CDE_CODE";
        ddlJob.DataBind();
        ddlJob.Items.Insert(0, new ListItem("", "-1"));
        ddlJob.SelectedValue = Employee.Tables[0].Rows[0]["EMP_JOB_CD"] is DBNull ? "-1" : Employee.EmpJobNo.ToString();
        labJob.Text = this.ddlJob.SelectedItem.Text;


        lbEId.Text = Employee.Tables[0].Rows[0]["EMP_EMP_NO"] is DBNull ? "" : Employee.EmpEmpNo;
        lbEName.Text = Employee.Tables[0].Rows[0]["EMP_NAME"] is DBNull ? "" : Employee.EmpName;
        lbTel.Text = Employee.Tables[0].Rows[0]["EMP_PHONE_NO"] is DBNull ? "" : Employee.EmpPhoneNo;
        lbPhoneExt.Text = Employee.Tables[0].Rows[0]["EMP_PHONE_EXT"] is DBNull ? "" : Employee.PhoneExt;
        lbAddr.Text = Employee.Tables[0].Rows[0]["EMP_ADDR"] is DBNull ? "" : Employee.EmpAddr;
        lbDesc.Text = Employee.Tables[0].Rows[0]["EMP_REMARK"] is DBNull ? "" : Employee.EmpDesc;
        // A null flag becomes an empty string here and leaves lblOK untouched; 1 shows the
        // SMS-service text and any other value clears it.
        if (Employee.Tables[0].Rows[0]["EMP_PHONE_SMSSERVICE"].ToString() != "")
        {
            if (Convert.ToByte(Employee.Tables[0].Rows[0]["EMP_PHONE_SMSSERVICE"]) == 1)
            {
                lblOK.Text = "启用短信服务";
            }
            else
            {
                lblOK.Text = "";
            }
        }
        lbUserId.Text = ACC_USER_ID;
        labUserRole.Text = ACC_USER_ROLE;
        if (ACC_USER_STATUS != "")
        {
            // Status "0" maps to the not-deactivated text; every other non-empty value maps to the
            // deactivated text.
            labState.Text = ACC_USER_STATUS == "0" ? "未停用" : "停用";
        }
        // The hidden field is set to "true" only when the account has both an id and a password,
        // so the page markup can tell whether login details exist.
        if (ACC_USER_ID != "" && ACC_USER_PWD != "")
        {
            hidIsUser.Value = "true";
        }
    }
}
