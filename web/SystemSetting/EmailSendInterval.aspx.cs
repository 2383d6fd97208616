/*
 * Shows and edits the mail sending interval. The page opens read-only, Update unlocks the text
 * box, Save writes the value and Cancel reloads the stored one. The value is read through
 * GetMaill_Setting but written with SysInfoBL.Update under key 24, and a positive count of
 * affected rows means success. Edit permission on SendMailInterval decides whether Save and Update
 * are visible, both on load and after Cancel.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;

public partial class SystemSetting_EmailSendInterval : PageBase
{   
    SetRemidMsgBL mailBl = new SetRemidMsgBL();
    /// <summary>
    /// model lives only for one request and is loaded again before each save.
    /// </summary>
    MailSetting model = new MailSetting();
    SysInfoBL sysInfoBl = new SysInfoBL();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl.SendMailInterval);
            this.btnSave.Visible = this.btnUpdate.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SendMailInterval, ConstantEnum.Operate.Edit);
            InitData();
        }
    }

    private void InitData()
    {
        changeState(false);
        model = mailBl.GetMaill_Setting();
        // When no setting is returned, the text box keeps whatever it already holds.
        if (model != null)
        {
            txtInterval.Text = model.Interval.ToString();
        }
    }

    private void BindModel()
    {
       // Convert.ToInt32 throws FormatException on text that is not a whole number, so a numeric
       // value must reach this point.
       model.Interval = Convert.ToInt32( txtInterval.Text.Trim());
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
        if (!Page.IsValid)
        {
            return;
        }
        // Save is disabled before writing and enabled again only if no row was changed.
        btnSave.Enabled = false;
        model = mailBl.GetMaill_Setting();
        int exeRowsCount = 0;


        // Both branches write the same key; when no setting exists, a new MailSetting only carries
        // the parsed interval.
        if (model != null)
        {
            BindModel();
            exeRowsCount = sysInfoBl.Update(24, model.Interval.ToString());
        }
        else
        {
            model = new MailSetting();
            BindModel();
            exeRowsCount = sysInfoBl.Update(24, model.Interval.ToString());
        }


        if (exeRowsCount > 0)
        {
            // On success the page returns to read-only, with Update shown and Cancel hidden.
            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.SystemManage_Update, "", UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.UpdateSql);
            btnUpdate.Visible = true;
            btnCancel.Visible = false;
            changeState(false);
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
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
        // Cancel sets Save and Update visibility from the edit permission again, and hides itself.
        this.btnSave.Visible = this.btnUpdate.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SendMailInterval, ConstantEnum.Operate.Edit);
        btnCancel.Visible = false;
        lblMsg.Text = "";
    }


    /// <summary>
    /// Enables or disables the interval box and clears the message label.
    /// </summary>
    private void changeState(bool state)
    {
        this.txtInterval.Enabled = state;
        MailSetting model = new MailSetting();
        model = mailBl.GetMaill_Setting();
        lblMsg.Text = "";
    }

}
