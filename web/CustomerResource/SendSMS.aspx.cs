/*
 * Page that writes and sends SMS messages, either to a customer contact or to employees chosen in
 * a selection dialog. On first load, the toPerson query value (cut at any '?') picks the mode:
 * "cust" locks the recipient box, while "emp" turns on the employee picker. In "emp" mode, a cky
 * contact key fills the message from a template with that contact's and customer's details.
 * Sending splits the recipients on commas and saves one record per number, linked to a customer
 * contact when toPerson starts with "cust".
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL.CustomerResource;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using Lorrolio.CRMS.Common;

public partial class CustomerResource_SendSMS : PageBase
{
    CustBLL cbl = new CustBLL();
    Cust cust = null;
    CustContactManBLL ccmbl = new CustContactManBLL();
    /// <summary>
    /// The page object is rebuilt on each request, so ccm set in Page_Load is not kept for
    /// btnSend_Click; the click handler loads it again.
    /// </summary>
    CustContactMan ccm = null;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            string toperson = "";
            if (Request.QueryString["toPerson"] == null)
            {
                return;
            }
            toperson = Request.QueryString["toPerson"].ToString();
            // A value such as "cust?x=1" becomes "cust", so extra query text added to toPerson
            // still selects the mode.
            int questionIndex = toperson.IndexOf('?');
            if (questionIndex >= 0)
            {
                toperson = toperson.Substring(0, questionIndex);
            }
            if (toperson == "cust")
            {
                this.txtPerson.Attributes["readOnly"] = "readOnly";
                this.isMust.Visible = false;
                this.btnSearchEmp.Visible = false;
            }
            else if (toperson == "emp")
            {
                if (!string.IsNullOrEmpty(Request.QueryString["cky"]))
                { //联动负责人带值
                    ccm = ccmbl.GetCustContactManByKey(Request.QueryString["cky"]);
                    // The customer is looked up only when the contact exists, so both must be
                    // found before the template is filled.
                    cust = ccm != null ? cbl.SearchCustByKey(ccm.CCM_CUST_KEY) : null;
                    if (ccm != null && cust != null)
                    {
                        SMSSettingBL smsset = new SMSSettingBL();
                        this.txtSMSContent.Text = smsset.GetSMStemplate(cust.CUS_NM_LINE, ccm.CCM_NAME, cust.CUS_ADDRESS_DETAILS,
                            ccm.CCM_TEL, ccm.CCM_EMAIL);
                    }
                }
                // Stored in a hidden field so the value survives postbacks.
                this.hfd_sendtype.Value = "2";
                this.isMust.Visible = true;
                this.isMust2.Visible = true;
                btnSearchEmp.Visible = true;
                // The dialog's return value is routed into txtPerson.
                ShowModalDialogClientReturn(btnSearchEmp, "COMMON_LABEL_EMP_SELECT", "SystemSetting/SelectEmployee_sub.aspx?SearchType=single&ForMobile=moblieWith", 863, 650, "txtPerson|txtPerson|txtPerson");
            }
        }
    }
    protected void btnSend_Click(object sender, EventArgs e)
    {
        SMSSettingBL smsbl = new SMSSettingBL();
        // Zero means no SMS account is set, so the user sees a message and nothing is sent.
        if (smsbl.IsExistsSetting() == 0)
        {
            this.Label1.Text = base.GetMutillanguage("SystemSetting_SMSAccountIsNotSet");
            return;
        }
        bool result = false;
        string error = "";
        string sendError = "";
        //获得联系人
        string mobile = string.Empty;
        // A value in the hidden mobile field takes priority over the typed recipient text.
        if (hfd_mobile.Value.Length == 0)
        {
            mobile = txtPerson.Text.Trim();
        }
        else
        {
            mobile = hfd_mobile.Value.Trim();
        }
        if (mobile.Length <= 0)
        {
            return;
        }
        SendSMSBll sendbl = new SendSMSBll();
        string SMSContent = this.txtSMSContent.Text.Trim();
        // For example "a,,b" gives two numbers, because empty entries are dropped.
        string[] mobilearr = mobile.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        foreach (string mobileto in mobilearr)
        {
            SMSRecord sms = new SMSRecord();
            sms.SMS_TO = mobileto;
            sms.SMS_CREATOR = UserInfo.EMP_EMP_NO;
            sms.SMS_SEND_DT = DateTime.Now;
            sms.SMS_CREATE_DATE = DateTime.Now;
            sms.SMS_CONTENT = SMSContent;
            // Unlike Page_Load, this uses StartsWith, so "cust?..." also matches.
            if (!string.IsNullOrEmpty(Request.QueryString["toPerson"]) && Request.QueryString["toPerson"].StartsWith("cust"))
            {
                ccm = ccmbl.GetCustContactManByKey(hfCCMKey.Value);
            }
            else if (!string.IsNullOrEmpty(Request.QueryString["toPerson"]) && Request.QueryString["toPerson"].StartsWith("emp"))
            {
                ccm = null;
            }
            if (ccm != null)
            {
                sms.SMS_CCM_KEY = ccm.CCM_KEY;
                sms.SMS_CUST_KEY = ccm.CCM_CUST_KEY;
            }
            try
            {
                // result is replaced on each pass and is also false whenever error is non-empty,
                // so an error from any send makes every later result false; error keeps the first
                // non-empty sendError.
                result = sendbl.SendSMS(sms, true, ref sendError) && error.Length == 0;
                error = error.Length > 0 ? error : sendError;
            }
            catch (Exception ex)
            {
                LogHelper.WriteExceptionLog(ex);
                // An exception ends the loop, and result keeps the value from the previous pass.
                break;
            }
        }
        // Success shows only when the final result is true; otherwise the stored error is shown,
        // which may be empty.
        if (result)
        {
            this.Label1.Text = base.GetMutillanguage("COMMON_MESSAGE_Sendsuccess");
        }
        else
        {
            this.Label1.Text = error;
        }
    }
}
