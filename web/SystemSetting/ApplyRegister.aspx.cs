/*
 * Fills the form from the online registration record for AccessFrom on first load. On submit, it
 * copies the trimmed fields into the shared OnlineReg model, adds login details from one employee
 * record and sends the model to OnlineInfo.ApplyRegister. A ViewState flag "hasSave" blocks repeat
 * submits after a successful save and is cleared when the save fails. On success the dialog's
 * returnValue becomes true and the cancel button turns into a close button.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL.SystemSetting;

public partial class SystemSetting_ApplyRegister : PageBase
{
    /// <summary>
    /// Filled by BindModel and read by btnSubmit_Click in the same request, since a new page
    /// instance is created for every request.
    /// </summary>
    private OnlineReg model = new OnlineReg();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Expires of -1 marks the response as already expired, so the browser asks for a fresh
        // copy instead of using a cached form.
        Response.Expires = -1;

        // On postbacks the text boxes keep what the user typed, so the stored values are loaded
        // only on first load.
        if (!IsPostBack)
        {
            CloseConfirm(btnCancel, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
            InitData();
        }
    }

    #region method
    /// <summary>
    /// Init the Model
    /// </summary>
    private void InitData()
    {
        OnlineReg info = OnlineInfo.GetOnlineRegInfo(AccessFrom);

        txtCompanyName.Text = info.OR_COMPANY_NM;
        txtContact.Text = info.OR_CONTACT;
        txtPhone.Text = info.OR_TEL;
        txtFax.Text = info.OR_FAX;
        txtZipCode.Text = info.OR_ZIP;
        txtEmail.Text = info.OR_EMAIL;
        txtHomePage.Text = info.OR_HOMEPAGE;
        txtAddress.Text = info.OR_ADDR;
    }

    /// <summary>
    /// Binding Model By controls
    /// </summary>
    private void BindModel()
    {
        model.OR_ACCESS_INDEX = AccessFrom;
        model.OR_COMPANY_NM = txtCompanyName.Text.Trim();
        model.OR_CONTACT = txtContact.Text.Trim();
        model.OR_TEL = txtPhone.Text.Trim();
        model.OR_FAX = txtFax.Text.Trim();
        model.OR_ZIP = txtZipCode.Text.Trim();
        model.OR_EMAIL = txtEmail.Text.Trim();
        model.OR_HOMEPAGE = txtHomePage.Text.Trim();
        model.OR_ADDR = txtAddress.Text.Trim();
        model.OR_REG_INIT_FG = chkClearData.Checked;

        //Set the admin name and password
        EmployeeBL empbll = new EmployeeBL();
        // Login name and password come from the employee with key "EMP000001"; when no such
        // employee exists, both fields stay unset on the model.
        EMPLOYEE emp = empbll.GetModel("EMP000001");

        if (emp != null)
        {
            model.OR_LOGIN_NM = emp.USER_ID;
            model.OR_LOGIN_PWD = emp.USER_PASSWORD;
        }
    }
    #endregion

    /// <summary>
    /// Submit the registration
    /// </summary>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        lblMsg.Text = "";
        if (ViewState["hasSave"] != null && ViewState["hasSave"].ToString() == "1")
        {
            return;
        }

        // If any required field is blank, Page.Validate runs the page validators so their messages
        // appear, and nothing is saved.
        if (string.IsNullOrEmpty(txtCompanyName.Text.Trim())
            || string.IsNullOrEmpty(txtContact.Text.Trim())
            || string.IsNullOrEmpty(txtPhone.Text.Trim()))
        {

            Page.Validate();
            return;
        }

        // The flag is set before the business call and reset to "0" on failure so the user can
        // retry; on success it stays "1" and later clicks return at the guard above.
        ViewState["hasSave"] = "1";
        BindModel();

        if (OnlineInfo.ApplyRegister(model))
        {
            lblMsg.Text = GetMutillanguage("COMMON_Message_Submit_OK");
            btnSubmit.Enabled = false;
            ExecuteClientFunction("window.returnValue = true;");
            // After a successful submit, cancelling has nothing left to discard, so the button
            // becomes a close button without a confirm message.
            CloseConfirm(btnCancel, "COMMON_Button_Close", "", false);

            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.OnlineRegiste, model.OR_COMPANY_NM, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Update);
        }
        else
        {
            ViewState["hasSave"] = "0";
            lblMsg.Text = GetMutillanguage("COMMON_Message_Submit_Faild");
        }
    }
}
