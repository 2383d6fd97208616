/*
 * Shows the logged-in user's details from UserInfo and saves edits: btnSave first updates phone,
 * extension and address through UserBA. Only if that succeeds and the password fields qualify does
 * it change the password, using MD5 hashes of the old and new values. UserInfo is reloaded
 * afterwards, so later reads reflect the saved data.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL;

/// <summary>
/// 用户信息
/// </summary>
public partial class UserInformation : PageBase
{
    /// <summary>
    /// 页面加载，显示用户信息
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Filled only on the first request so a postback keeps what the user typed.
        if (!Page.IsPostBack)
        {
            labEmployeeID.Text = this.UserInfo.EmployeeID;
            labEmployeeName.Text = this.UserInfo.EmployeeName;
            txtTelephone.Text = this.UserInfo.PhoneNo;
            txtTelephoneExt.Text = this.UserInfo.PhoneEXT;
            labDepartment.Text = this.UserInfo.DepartmantName;
            labJob.Text = this.UserInfo.JobName;
            txtAddress.Text = this.UserInfo.Address;
            labUserName.Text = this.UserInfo.UserID;
            labRole.Text = this.UserInfo.RoleName;
        }
    }

    /// <summary>
    /// 保存用户信息
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Phone, extension and address pass through Method.FilterChar before saving; the password
        // fields are only trimmed.
        string telephone = Method.FilterChar(txtTelephone.Text.Trim());
        string telephoneExt = Method.FilterChar(txtTelephoneExt.Text.Trim());
        string address = Method.FilterChar(txtAddress.Text.Trim());
        string password = txtPassword.Text.Trim();
        string oldPassword = txtOldPassword.Text.Trim();
        string confirmpassword = txtConfirmPassword.Text.Trim();

        bool status;

        UserBA userBa = new UserBA();

        status = userBa.UpdateEmployeeInfo(telephone, telephoneExt, address, labEmployeeID.Text);

        if (status)    //更新成功
        {
            // A password change needs a non-empty new password equal to its confirmation and a
            // non-empty old one; if any part fails, e.g. a mismatched confirmation, the change is
            // skipped and only the base update is reported.
            if ((password != "") && (password == confirmpassword) && txtOldPassword.Text.Trim() != "")    //更新密码
            {
                // HashPasswordForStoringInConfigFile returns the MD5 digest as uppercase hex, so
                // UpdateUserPassword receives hashes rather than the typed values.
                oldPassword = FormsAuthentication.HashPasswordForStoringInConfigFile(oldPassword, "MD5");
                password = FormsAuthentication.HashPasswordForStoringInConfigFile(password, "MD5");
                status = userBa.UpdateUserPassword(oldPassword, password, this.User_ID);
                if (status)  //更新成功
                {
                    ExecuteClientFunction("UpdateSucceed()");
                }
                else    //更新失败
                {
                    DisplayClientMessage("用户密码更新失败");
                }
            }
            else
            {
                ExecuteClientFunction("UpdateBaseSucceed()");
            }
        }
        else    //更新失败
        {
            DisplayClientMessage("基本信息更新失败");
        }

        // Runs whatever the outcome, reloading the employee model by User_ID.
        this.UserInfo = new Lorrolio.CRMS.BLL.SystemSetting.EmployeeBL().GetModelByUser(this.User_ID);
    }
}
