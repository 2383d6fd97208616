/*
 * Shows one sent message record, either an email or an SMS, chosen by the mType query value, with
 * reqKey as the record key. Binding happens only on the first request. The mail branch fills
 * subject, recipients, content and attachment names. The SMS branch hides the mail-only rows and
 * labels, shows the SMS labels, and then loads the record by an integer key.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SystemSetting;

public partial class SystemSetting_MessageRecordInfo : PageBase
{
    private MailRecordBL mRecordBl = new MailRecordBL();
    private MailRecord model = new MailRecord();

    private SMSRecordBL sRecordBL = new SMSRecordBL();
    private SMSRecord smsModel = new SMSRecord();
    protected void Page_Load(object sender, EventArgs e)
    {
        // An expiry of -1 marks the response as already expired, so the browser requests the
        // record again instead of reusing a cached copy.
        Response.Expires = -1;

        if (!IsPostBack && Request["mType"] != null)
        {
            if (Request["mType"].ToString() == "mail")
            {
                BindEmailInfo(Request["reqKey"].ToString());
            }

            if (Request["mType"].ToString() == "sms")
            {
                BindSMSInfo(Request["reqKey"].ToString());
            }
        }
    }

    protected void BindEmailInfo(string ID)
    {
        model = mRecordBl.GetModel(ID);
        if (model != null)
        {
            txtTitle.Text = model.Mail_Subject;
            txtRecipient.Text = model.Mail_TO;
            txtContent.Text = model.Mail_Content;
            var Attachment = model.Mail_Attachment_List;
            if (Attachment.Length != 0)
            {
                // Semicolon-separated paths become one HTML-encoded file name per line. For
                // example, "C:\a\x.doc;C:\b\y.pdf;" yields "x.doc<br/>y.pdf<br/>", and the empty
                // trailing item is skipped.
                if (Attachment.Contains(";"))
                {
                    string _aDom = "<div>";
                    var _a = Attachment.Split(';');
                    for (int i = 0; i < _a.Length; i++)
                    {
                        // When a path has no backslash, LastIndexOf gives -1, so the substring
                        // starts at 0 and keeps the whole value.
                        string fileName = _a[i].Substring(_a[i].LastIndexOf("\\") + 1);
                        if (!string.IsNullOrEmpty(fileName))
                        {
                            _aDom += HttpUtility.HtmlEncode(fileName) + "<br/>";
                        }
                    }
                    _aDom += "</div>";
                    lblAttachment.Text = _aDom;
                }
                else
                {
                    var fileAttach = model.Mail_Attachment_List;
                    lblAttachment.Text = HttpUtility.HtmlEncode(fileAttach.Substring(fileAttach.LastIndexOf("\\") + 1));
                }
            }
            else
            {
                // An empty attachment list hides the whole attachment row rather than showing a
                // blank label.
                trAttachment.Visible = false;
            }
        }
    }

    protected void BindSMSInfo(string ID)
    {
        trTitle.Visible = false;
        trAttachment.Visible = false;
        klbContent.Visible = false;
        klbRecipient.Visible = false;
        lblSmsRecipient.Visible = true;
        lblSmsContent.Visible = true;

        // The key goes through Method.FixToInt before lookup, whereas the mail branch passes the
        // string key unchanged.
        smsModel = sRecordBL.GetModel(Method.FixToInt(ID));
        txtRecipient.Text = smsModel.SMS_TO;
        txtContent.Text = smsModel.SMS_CONTENT;
    }
}
