/*
 * Dialog page that shows one SMS record and, in edit mode, lets the user attach the record to a
 * customer contact. ViewState-backed properties keep the update permission, the mode (OP) and the
 * record id across postbacks. The first load fills the fields from the record. Mode 0 is
 * read-only, with an edit link that reopens the page in mode 2; mode 2 asks before cancelling. A
 * contact is picked in the SelectCCM dialog, which leaves it in Session["SearchCCM"], and
 * btnSearchCCM_Click copies it into the hidden keys. Saving writes the new customer and contact
 * keys, adds the recipient number to that contact's phones if it is missing, and switches the page
 * to its read-only layout.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL;

public partial class CustomerResource_SMSRecordInfo : PageBase
{
    private SMSRecordBL smsBl = new SMSRecordBL();
    private CustContactManBLL ccmBl = new CustContactManBLL();
    private EmployeeBL empBl = new EmployeeBL();
    private CustBLL custBl = new CustBLL();


    /// <summary>
    /// Reads false until the first load stores the permission, so it is false if ViewState was
    /// never set.
    /// </summary>
    private bool UpdateAuth
    {
        set { ViewState["UpdateAuth"] = value; }
        get
        {
            if (ViewState["UpdateAuth"] == null)
            {
                return false;
            }
            return (bool)ViewState["UpdateAuth"];
        }

    }

    private int OP
    {
        // Defaults to 0, the read-only mode, when no op was stored.
        get { if (ViewState["OP"] == null) return 0; return (int)ViewState["OP"]; }
        set { ViewState["OP"] = value; }
    }

    /// <summary>
    /// 对象的ID
    /// </summary>
    private int SMSId
    {
        // Defaults to 0 when no smsKey was given; BindDataForPageControls then fills nothing if no
        // record comes back.
        get { if (ViewState["SMSId"] == null) return 0; return (int)ViewState["SMSId"]; }
        set { ViewState["SMSId"] = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        ConstantEnum.UserControl UC = ConstantEnum.UserControl.SMSRecord;
        // Checked on every request, including postbacks, whereas UpdateAuth is stored only on the
        // first load.
        AuthorizationReview(UC);
        if (!IsPostBack)
        {
            UpdateAuth = Authorization.Validate(UserInfo.USER_ID, UC, ConstantEnum.Operate.Update);
            if (Request["op"] != null)
                OP = Method.FixToInt(Request["op"]);
            if (Request["smsKey"] != null)
                SMSId = Method.FixToInt(Request["smsKey"]);
            BindDataForPageControls();
            if (OP == 0)
            {
                btnSave.Visible = false;
                btnSearchCCM.Visible = false;
                CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                // The edit link reopens this page with op=2 for the same record.
                btnEdit.NavigateUrl = "SMSRecordInfo.aspx?op=" + 2 + "&smsKey=" + SMSId.ToString();
                // The edit area is shown only to users with Update permission.
                topEditDiv.Visible = UpdateAuth;
            }
            if (OP == 2)
            {
                CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
            }
            // Attached in every mode, though in mode 0 the button is hidden.
            ShowModalDialog2(btnSearchCCM, "CustomerResource_SelectContact", "CustomerResource/SelectCCM.aspx", 863, 660, true);
        }
    }

    protected void btnSearchCCM_Click(object sender, EventArgs e)
    {
        // The selection is removed from Session after copying, so a later click without a new
        // choice changes nothing.
        if (Session["SearchCCM"] != null)
        {
            Lorrolio.CRMS.Entities.CustomerResource.CustContactMan cm = Session["SearchCCM"] as Lorrolio.CRMS.Entities.CustomerResource.CustContactMan;
            hfCustKey.Value = cm.CCM_CUST_KEY;
            hfCCMKey.Value = cm.CCM_KEY;
            txtCCMName.Text = cm.CCM_NAME;
            // The customer name comes from the contact's customer key; if no customer is found,
            // the previous name stays.
            Lorrolio.CRMS.Entities.CustomerResource.Cust ct = custBl.SearchCustByKey(hfCustKey.Value);
            if (ct != null)
            {
                txtCustName.Text = ct.CUS_NM_LINE;
            }
            Session.Remove("SearchCCM");
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Permission is checked again on the server; without it the click does nothing and shows
        // no message.
        if (!Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SMSRecord, ConstantEnum.Operate.Update))
            return;
        SMSRecord model = new SMSRecord();
        // Only the id and the two keys are set on the model; what Update writes is decided by
        // SMSRecordBL.
        model.SMS_ID = SMSId;
        model.SMS_CUST_KEY = hfCustKey.Value;
        model.SMS_CCM_KEY = hfCCMKey.Value;
        if (smsBl.Update(model))
        {
            // hfPhone holds the SMS recipient from BindDataForPageControls, so the number is
            // recorded under the newly chosen contact.
            AddTelForRelationCust(hfCCMKey.Value, hfPhone.Value);
            btnSave.Visible = false;
            btnSearchCCM.Visible = false;
            // After saving, the page takes the same layout as mode 0.
            btnEdit.NavigateUrl = "SMSRecordInfo.aspx?op=" + 2 + "&smsKey=" + SMSId.ToString();
            topEditDiv.Visible = UpdateAuth;
            CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.SMSRecord, SMSId.ToString(), UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Update);
            // Sets the dialog's returnValue so the opening window can tell that a save happened.
            ExecuteClientFunction("window.returnValue = true;");
        }
        else
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
    }

    /// <summary>
    /// 如此联系人无此号码，自动添加进【直接联系人联系方式】中去，方便下次选择
    /// </summary>
    /// <param name="paraCCMKey"></param>
    /// <param name="paraPhoneNo"></param>
    private void AddTelForRelationCust(string paraCCMKey, string paraPhoneNo)
    {
        CustContactManPhoneBL bll = new CustContactManPhoneBL();
        CustContactManPhone model = null;
        // Matches phone rows with an empty area code, this number and this contact key, the same
        // key ContactManTelInfo stores in CMPH_CUST_KEY. Null inputs become empty strings, and
        // single quotes are doubled.
        string where = string.Format(" AND CMPH_PHONE_AREA_CD='' AND CMPH_PHONE_NO='{0}' and CMPH_CUST_KEY='{1}' ",
            (paraPhoneNo ?? "").Replace("'", "''"), (paraCCMKey ?? "").Replace("'", "''"));
        if (bll.CheckContactManPhoneExists(0, where) == false)
        {
            model = new CustContactManPhone();
            model.CMPH_CUST_KEY = paraCCMKey;
            // A new row gets type code 1 and empty country, area code and extension. Because its
            // area code is empty, the where clause above finds it next time and the number is not
            // added twice.
            model.CMPH_PHONE_TYP_CD = 1;
            model.CMPH_PHONE_NO = paraPhoneNo;
            model.CMPH_PHONE_CNTRY = "";
            model.CMPH_PHONE_EXT = "";
            model.CMPH_PHONE_AREA_CD = "";
            model.CMPH_CREATE_BY = UserInfo.EMP_EMP_NO;
            model.CMPH_CREATE_DT = DateTime.Now;
            model.CMPH_LST_MAINT_BY = UserInfo.EMP_EMP_NO;
            model.CMPH_LST_MAINT_DT = DateTime.Now;
            bll.Add(model);
        }
    }
   
    private void BindDataForPageControls()
    {
        // When no record is found, every field stays blank.
        SMSRecord model = smsBl.GetModel(SMSId);
        if (model == null)
            return;
        EMPLOYEE emp = null;
        Lorrolio.CRMS.Entities.CustomerResource.Cust cust = null;
        CustContactMan ccm = null;
        txtRecipient.Text = model.SMS_TO;
        txtContent.Text = model.SMS_CONTENT;
        hfCCMKey.Value = model.SMS_CCM_KEY;
        hfCustKey.Value = model.SMS_CUST_KEY;
        // hfPhone keeps the recipient number for AddTelForRelationCust when saving.
        hfPhone.Value = model.SMS_TO;
        // Each lookup is independent; a missing employee, customer or contact leaves only its own
        // text box empty.
        emp = empBl.GetModel(model.SMS_CREATOR);
        if (emp != null)
        {
            txtSender.Text = emp.EMP_NAME;
        }
        cust = custBl.GetModel(model.SMS_CUST_KEY);
        if (cust != null)
        {
            txtCustName.Text = cust.CUS_NM_LINE;
        }
        ccm = ccmBl.GetCustContactManByKey(model.SMS_CCM_KEY);
        if (ccm != null)
        {
            txtCCMName.Text = ccm.CCM_NAME;
        }
    }
}
