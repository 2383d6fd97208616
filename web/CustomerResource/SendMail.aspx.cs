/*
 * Sends one email and records it twice. btnSend_Click checks that a mail account is configured,
 * then sends to the hidden address field using the subject and body boxes. It writes a mail record
 * marked 1 on success or 0 on failure, then SaveEmails stores the message with its recipient and
 * reply address through OutlookManager.AddEmailToCRM. Any exception is logged and shown as a send
 * failure.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.Entities;
using System.Collections.Generic;

public partial class CustomerResource_SendMail : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Only set on first load; the attribute is kept across postbacks through view state.
            txtMailPerson.Attributes["readOnly"] = "readOnly";
        }
    }
    protected void btnSend_Click(object sender, EventArgs e)
    {
        try
        {
            SetRemidMsgBL setRemidMsg = new SetRemidMsgBL();

            MailSetting maill = new MailSetting();
            maill = setRemidMsg.GetMaill_Setting();
            // Without a mail account, nothing is sent or recorded.
            if (maill == null)
            {
                Label1.Text = GetMutillanguage("SystemSetting_MailAccountIsNotSet");
                return;
            }
            bool sendMailResult = SetRemidMsgBL.SendMail(hfd_email.Value, txtPerson.Text.Trim(), txtSMSContent.Text.Trim());

            MailRecordBL mailrecord = new MailRecordBL();
            if (sendMailResult == true)
            {
                mailrecord.MailOnRecord(txtMailPerson.Text, txtPerson.Text, txtSMSContent.Text, "", base.UserInfo.EMP_EMP_NO, 1);
                Label1.Text = GetMutillanguage("COMMON_Email_Sendsuccess");
            }
            else
            {
                mailrecord.MailOnRecord(txtMailPerson.Text, txtPerson.Text, txtSMSContent.Text, "", base.UserInfo.EMP_EMP_NO, 0);
                Label1.Text = GetMutillanguage("COMMON_Email_SendFaild");
            }
            // The message is stored whether or not sending succeeded; the configured reply address
            // becomes its sender address.
            SaveEmails(hfd_email.Value,txtPerson.Text.Trim(),txtSMSContent.Text.Trim(),maill.REPLYADDRESS);
        }
        catch (Exception ex)
        {
            WriteExceptionLog(ex);
            Label1.Text = GetMutillanguage("COMMON_Email_SendFaild");
        }
        
    }
    /// <summary>
    /// 保存邮件到邮件列表
    /// </summary>
    /// <param name="emailAddress"></param>
    /// <param name="subject"></param>
    /// <param name="content"></param>
    /// <param name="sendEmail"></param>
    private void SaveEmails(string emailAddress, string subject, string content, string sendEmail)
    {
        Email email = new Email();
        email.Email_Subject = subject;
        email.Email_Body = txtSMSContent.Text.Trim();
        email.Email_BodyFormat = 1;
        email.SendEmails = sendEmail;
        email.ToEmails = emailAddress;
        email.Email_EmpNo = base.UserInfo.EMP_EMP_NO;
        email.Email_Create_By = base.UserInfo.EMP_EMP_NO;
        email.Email_Create_DT = DateTime.Now;
        CustContactMan ccm = new CustContactMan();
        CustContactManBLL ccmBLL = new CustContactManBLL();

        List<EmailRelation> listEmailRelation = new List<EmailRelation>();

        string ccmKey = hfCCMKey.Value;
        // The contact supplies the customer and contact keys for the recipient relation; if none
        // is found, that relation is left out.
        ccm = ccmBLL.GetCustContactManByKey(ccmKey);

        EmailRelation relation = new EmailRelation();
        if (!string.IsNullOrEmpty(emailAddress) && ccm != null)
        {
            relation.ER_Cust_Key = ccm.CCM_CUST_KEY;
            relation.ER_CustCCM_Key = ccm.CCM_KEY;
            relation.ER_EmailAddress = emailAddress;
            relation.ER_EmailType = 1;
            relation.ER_Email_Key = email.Email_Key;
           
            listEmailRelation.Add(relation);

        }
        if (!string.IsNullOrEmpty(email.SendEmails))
        {
            relation = new EmailRelation();
            relation.ER_EmailAddress = email.SendEmails;
            relation.ER_EmailType = 4;
            relation.ER_Email_Key = email.Email_Key;
            
            listEmailRelation.Add(relation);
        }
        email.ListEmailRelation = listEmailRelation;
        OutlookManager.AddEmailToCRM(email, 2);
    }
}
