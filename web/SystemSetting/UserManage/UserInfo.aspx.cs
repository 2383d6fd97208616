/*
 * Creates or edits a login user account. On first load, the role and state dropdowns are filled
 * with a blank "-1" entry at the top. When a UserID is in the query string, that user is loaded
 * and only Update is offered; otherwise only Create is offered. Both actions hash the entered
 * password with FormsAuthentication. They use the employee picked in the EmployeeSelect dialog as
 * the creating employee, taken from session through PickedEmployee.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.BLL.SystemSetting;

public partial class SystemSetting_UserManage_UserInfo : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        UserLogic user = UserLogic.GetInstance();
        if (!Page.IsPostBack)
        {
            DataSet dsInitData = user.GetInitData();
            drpRole.DataTextField = "ur_desc";
            drpRole.DataValueField = "ur_id";
            drpRole.DataSource = dsInitData.Tables["role"];
            drpRole.DataBind();
            // The blank first item has value "-1", so saving with no choice passes -1 to int.Parse
            // and on to UserLogic.
            drpRole.Items.Insert(0, new ListItem("",  "-1"));
            drpRole.SelectedIndex = -1;

            // Translates the state descriptions in the table before binding, so the dropdown shows
            // them in the current language.
            GetMutillanguageDataTable(dsInitData.Tables["state"], "cde_code_descr");
            drpState.DataTextField = "cde_code_descr";
            drpState.DataValueField = "cde_code";
            drpState.DataSource = dsInitData.Tables["state"];
            drpState.DataBind();
            drpState.Items.Insert(0, new ListItem("",  "-1"));
            drpState.SelectedIndex = -1;

            ShowModalDialog(htmlbtnFind, "", "SystemSetting/EmployeeSelect.aspx?operate=find", 500, 500, true);

        if (Request.QueryString["UserID"] != null)
        {
            btnCreate.Visible = false;
            DataTable dtUserInformation = user.GetUserInfo(Request.QueryString["UserID"]);
            txtUserID.Text = dtUserInformation.Rows[0]["userID"].ToString();
            // Keeps the original user ID in ViewState so the update can still find the account
            // after the ID text is changed.
            this.ViewState["OldUserName"] = txtUserID.Text;
            txtEmployeeName.Text = dtUserInformation.Rows[0]["employeeName"].ToString();
            drpRole.SelectedIndex = -1;
            drpRole.Items.FindByValue(dtUserInformation.Rows[0]["role"].ToString()).Selected = true;
            drpState.SelectedIndex = -1;
            drpState.Items.FindByValue(dtUserInformation.Rows[0]["state"].ToString()).Selected = true;

        }
        else
        {
            btnUpdate.Visible = false;
        }
        }
    }
    protected void btnCreate_Click(object sender, EventArgs e)
    {
        string userID = txtUserID.Text.Trim();
        string password = FormsAuthentication.HashPasswordForStoringInConfigFile(txtPassWord.Text.Trim(), "MD5");
        // Falls back to the signed-in employee when no employee was picked in the dialog.
        string createUser = PickedEmployee(UserInfo.EmployeeID);
        int role = int.Parse(drpRole.SelectedValue);
        int state = int.Parse(drpState.SelectedValue);
        UserLogic user = UserLogic.GetInstance();
        if (user.CreateUser(userID, password, createUser, role, state))
        {
            ExecuteClientFunction("ShowConform()");
        }
        else
        {
            DisplayClientMessage("新建失败!请重新输入.");
        }
    }
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        string userID = txtUserID.Text.Trim();
        string password = FormsAuthentication.HashPasswordForStoringInConfigFile(txtPassWord.Text.Trim(), "MD5");
        // Looks up the employee that owns the original user name, to use as the fallback when no
        // employee was picked.
        Lorrolio.CRMS.Entities.SystemSetting.EMPLOYEE own = new EmployeeBL().GetModelByUser(this.ViewState["OldUserName"].ToString());
        string createUser = PickedEmployee(own == null ? null : own.EMP_EMP_NO);
        int role = int.Parse(drpRole.SelectedValue);
        int state = int.Parse(drpState.SelectedValue);
        UserLogic user = UserLogic.GetInstance();
        if (user.UpdateUserInfo(userID, password, createUser, role, state, this.ViewState["OldUserName"].ToString()))
        {
            DisplayClientMessage("保存成功");
        }
        else
        {
            DisplayClientMessage("保存失败!请重新输入.");
        }
    }

    /// <summary>The employee chosen in EmployeeSelect (Session["EmployeeExtend"]), else the given one.</summary>
    private string PickedEmployee(string own)
    {
        Lorrolio.CRMS.Common.EmployeeExtend picked = Session["EmployeeExtend"] as Lorrolio.CRMS.Common.EmployeeExtend;
        // The session entry is removed on read, so one pick is used once. For example, after
        // employee X is picked, the first call returns X's id and the next call returns the
        // fallback.
        Session.Remove("EmployeeExtend");
        return picked != null ? picked.EmployeeId : own;
    }
}
