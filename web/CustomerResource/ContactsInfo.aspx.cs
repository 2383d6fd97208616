/*
 * Shows, creates and edits one contact record that belongs to a customer, chosen by the
 * query-string values op (new, edit or view), custkey and key. On the first request Page_Load sets
 * up permissions and lists, and loads the stored record through BingData when a key is given.
 * btnAdd_Click then builds the record from the form and adds or updates it. The grid of other
 * contacts is backed by the session entry "Othercontacts": for an unsaved record (ViewState key
 * "0") that list exists only in the session, while for a saved record it is reloaded from the
 * business layer whenever the session entry is cleared. The SMS and e-mail preference boxes
 * round-trip through comma-separated slot strings built by showMsgType, SetMsgType and GetMsgType.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.SystemSetting;
using System.Collections.Generic;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using UserControl = Lorrolio.CRMS.Entities.ConstantEnum.UserControl;
using Operate = Lorrolio.CRMS.Entities.ConstantEnum.Operate;
using Lorrolio.CRMS.Entities;

public partial class CustomerResource_ContactsInfo : PageBase
{
    private CustContactManBLL contactManbll = new CustContactManBLL();
    private SMSSettingBL sbl = new SMSSettingBL();
    /// <summary>
    /// Physical folder for avatar files, built from UploadMapPath; GetFileName saves here and
    /// DeleteOldAvatar deletes from here, while the img tag instead uses the UploadPath URL with
    /// the same "/Contact/" suffix.
    /// </summary>
    private string ContactUpLoadPath
    {
        get
        {
            return UploadMapPath + @"/Contact/";
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The session entry is shared by every page in the user's session, so it is cleared on
            // first load; otherwise another contact's unsaved list would appear in this grid.
            this.Session.Remove("Othercontacts");
            ViewState.Remove("hasSave");
            // Both settings are comma-separated slot strings; showMsgType turns them into the
            // checkbox items that SetMsgType and GetMsgType later read by position.
            string SMSSetting = sbl.GetSysConfigValue(SysConfig.SMS_ReceiveType);
            string EmailSetting = sbl.GetSysConfigValue(SysConfig.EMail_ReceiveType);



            showMsgType(cbl_sms, SMSSetting);
            showMsgType(cbl_email, EmailSetting);
            hfd_tips.Value = GetMutillanguage("SystemSetting_RejectMsg");
            AuthorizationReview(UserControl.CustContactInfo);
            // Each button is shown only when its own permission passes; btnSMSone simply mirrors
            // the SMS permission.
            btnSave.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, UserControl.CustContactInfo, Operate.Update);
            btnSMS.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, UserControl.CustContactInfo_SMS, Operate.Select);
            btnSMSone.Visible = btnSMS.Visible;

            btnEmail.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, UserControl.CustToolEmail2Contact, Operate.Select);

            //绑定角色等级
            UIHelper.BindCodesToDdl(ddlAuthLevel, "CCM_LEVEL", true);
            //绑定性别
            UIHelper.BindCodesToDdl(ddlSex, "PER_SEX_CD", true);
            //绑定身体状况
            UIHelper.BindCodesToDdl(ddlHealth, "CCM_HEALTH_CD", true);
            //绑定教育程度
            UIHelper.BindCodesToDdl(ddlEducate, "PER_EDUC_LEVEL_CD", true);

            //绑定婚姻状况
            UIHelper.BindCodesToDdl(ddlMarital, "PER_MARIT_STAT_CD", true);

            //绑定状态
            UIHelper.BindCodesToDdl(drpStatus, "ContactManStatus_CD", true);
            //绑定所属部门
            UIHelper.BindCodesToDdl(drpDept, "CCM_Dept_CD", true);

            // Default status for a new contact; BingData runs later and overwrites it with the
            // stored status, or clears the selection when none is stored.
            drpStatus.SelectedValue = "1";

            // Columns 2 and 3 get localized headers; columns 0 and 1 are the ones hidden when the
            // page is read-only.
            gvOtherContact.Columns[2].HeaderText = GetMutillanguage("MarketAnalysis_ContactMethod");
            gvOtherContact.Columns[3].HeaderText = GetMutillanguage("MarketAnalysis_ContactContent");

            // ViewState key "0" marks a contact that has not been saved yet, and the grid, delete
            // and save paths all test for it.
            ViewState["op"] = Request["op"];
            ViewState["custkey"] = "";
            ViewState["key"] = "0";
            imgAvatar.Alt = GetMutillanguage("CustomerResource_ContactAvatar");

            if (Request["custkey"] != null)
            {
                ViewState["custkey"] = Request["custkey"].ToString();
                this.hfd_custkey.Value = Request["custkey"].ToString();
            }
            // op must be present, because ToString is called on it directly; every mode other than
            // NEW gets the edit link, which reloads this page in edit mode.
            if (Request["op"].ToString().ToUpper() != "NEW")
            {
                btnEdit.NavigateUrl = "~/CustomerResource/ContactsInfo.aspx?op=edit" +
                    "&custkey=" + Request["custkey"] + "&key=" + Request["key"];
                hfCCMKey.Value = Method.QueryString("key");
            }

            if (Request["key"] != null)
            {
                ViewState["key"] = Request["key"].ToString();
                // When the record no longer exists, BingData has already shown a message and
                // closed the window, so the rest of Page_Load is skipped.
                if (!BingData(ViewState["key"].ToString()))
                    return;                
            }
            else
            {
                btnDelete.Enabled=UIHelper.CtrlDeleteBtnEnable(gvOtherContact,"chkSelect");
            }

            // Compared case-sensitively here, unlike the NEW and EDIT checks that upper-case op
            // first.
            if (Request["op"] == "view")
            {
                CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                RelatedFile.Visible = false;
                gvOtherContact.Columns[0].Visible = false;
                gvOtherContact.Columns[1].Visible = false;
                tdBtnLink.Visible = false;
                // Disables every control on the page; the birthday picker and the close button are
                // then set on their own, and the SMS button's visibility is finally decided by the
                // permission check.
                UIHelper.ChangeControlsEnable(this, false);
                txtBirthday.Enabled = false;
                btnClose.Enabled = true;
                btnSave.Visible = false;
                btnSMSone.Visible = true;
                btnSMSone.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, UserControl.CustContactInfo_SMS, Operate.Select);

                // showControl hides both checkbox lists, so they are shown again after it,
                // disabled, so that the stored choices stay visible but cannot be changed.
                showControl();
                cbl_email.Visible = true;
                cbl_email.Enabled = false;
                cbl_sms.Visible = true;
                cbl_sms.Enabled = false;
                topEditDiv.Visible = IsEnableEdit();
            }
            else
            {
                //客户没有修改取消保留按钮可用（可解发短信）
                CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
            }

            // hdnCcmKey is filled only by BingData, so an empty value means a new contact; the
            // client CheckPhone call then gets an empty key and the "exists" message instead of
            // the update message.
            if (string.IsNullOrEmpty(hdnCcmKey.Value))
            {
                btnSave.Attributes["onclick"] = "return CheckPhone('','" + txtAreaCode.ClientID + "','" + txtContactTel.ClientID + "','"
                    + txtExtNo.ClientID + "','" + GetMutillanguageForScript("CustomerResource_CustContactManExits") + "','" + btnAdd.ClientID + "')";
            }
            else
            {
                btnSave.Attributes["onclick"] = "return CheckPhone('" + hdnCcmKey.Value.Trim() + "','" + txtAreaCode.ClientID + "','" + txtContactTel.ClientID +
                    "','" + txtExtNo.ClientID + "','" + GetMutillanguageForScript("CustomerResource_CustContactManExits_Update")
                    + "','" + btnAdd.ClientID + "')";
            }
            ddlHealth.Attributes["onchange"] = "CheckIsHealth(this,'" + txtDisabilityDesc.ClientID + "')";
        }

        // Runs on every non-view request so that the read-only state of the disability text
        // follows the posted health choice; code "4" is the only value that unlocks it.
        if (Request["op"] != "view")
        {
            if (ddlHealth.SelectedValue.Trim() == "4")//选择“其他”时方可写入描述
            {
                this.txtDisabilityDesc.Attributes.Remove("readOnly");
            }
            else
            {
                this.txtDisabilityDesc.Attributes["readOnly"] = "readOnly";
            }

            // In edit mode showControl hides the lists, so they are shown again, enabled.
            if (Request["op"].ToString().ToUpper() == "EDIT")
            {
                showControl();
                cbl_sms.Visible = true;
                cbl_email.Visible = true;
                btnSMSone.Visible = true;
                btnSMSone.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, UserControl.CustContactInfo_SMS, Operate.Select);
            }
            if (Request["op"].ToString().ToUpper() == "NEW")
            {
                string SMSSetting = sbl.GetSysConfigValue(SysConfig.SMS_ReceiveType);
                string EmailSetting = sbl.GetSysConfigValue(SysConfig.EMail_ReceiveType);

                // only on opening: a post keeps the boxes the user ticked
                if (!IsPostBack)
                {
                    SetMsgType(cbl_sms, SMSSetting);
                    SetMsgType(cbl_email, EmailSetting);
                }

                cbl_sms.Visible = true;
                cbl_email.Visible = true;
                // A new contact has no stored record to mail or text, so the send buttons are
                // hidden.
                btnEmail.Visible = false;
                btnSMS.Visible = false;
                btnSMSone.Visible = false;
            }
        }

        // The confirm script gets the grid's client id so that it can look at the row checkboxes
        // before the delete posts back.
        btnDelete.Attributes["onclick"] = String.Concat(new string[] 
            { "return ShowConfirm('", gvOtherContact.ClientID, "','",
               GetMutillanguageForScript("COMMON_Message_Delete_Confirm"),"','",
               GetMutillanguageForScript("COMMON_Message_Delete_Warn"),"')" }); 

        // op=1 opens the other-contact dialog in add mode for this contact key; without a key the
        // parameter is empty, which the dialog gets for an unsaved contact.
        ShowModalDialog2(btnNew, "CODE_DESCR_LINK_TYPE_CD_CAPTION", "CustomerResource/OtherContactInfo.aspx?op=1&COC_CCM_KEY=" + Request["key"], 330, 240, true);

        if (Request["key"] != null)
        {
            // These dialogs need a stored contact key, so they are wired only when one is given.
            ShowModalDialog2(btnMoreEmail, "SystemSetting_Email", "CustomerResource/CCMEmailsList.aspx?CCM_key=" + Request["key"].Trim(), 715, 520, true);
            ShowModalDialog2(btnTel, "CustomerResource_ContactTel", "CustomerResource/ContactManTelList.aspx?CCM_key=" + HttpUtility.UrlEncode(Request["key"].ToString().Trim()) + "&custkey=" + HttpUtility.UrlEncode(Request["custkey"].ToString()), 465, 457, true);
            // SendMail and SendSMS read the contact's name, address or mobile and key from this page (their opener)
            ShowModalDialog2(btnEmail, "COMMON_LABEL_EMAIL", "CustomerResource/SendMail.aspx", 600, 450, true);
            ShowModalDialog2(btnSMS, "SystemSetting_SMSContent", "CustomerResource/SendSMS.aspx?toPerson=cust", 600, 400, true);
            ShowModalDialog2(btnSMSone, "SystemSetting_SMSContent", "CustomerResource/SendSMS.aspx?toPerson=cust", 600, 400, true);
        }
        else
        {
            // Without a key the extra e-mail and phone buttons are hidden, and the two text boxes
            // are narrowed to 140 to fill the row.
            btnMoreEmail.Visible = false;
            btnTel.Visible = false;
            txtContactTel.Width = 140;
            txtEmail.Width = 140;
        }
        // Handlers added in code are lost between requests, so this is attached again on every
        // load, before postback events are raised.
        btnMoreEmail.Click += new EventHandler(btnMoreEmail_Click);
    }
    /// <summary>
    /// Runs after the e-mail list dialog: reloads the contact so that its current main address
    /// shows in txtEmail, then sets returnValue so the calling window knows something changed.
    /// </summary>
    private void btnMoreEmail_Click(object sender, EventArgs e)
    {
        CustContactMan ccm = contactManbll.GetCustContactManByKey(Request["key"].ToString());
        if (ccm != null)
        {
            txtEmail.Text = ccm.CCM_EMAIL;
        }
        ExecuteClientFunction("window.parent.returnValue = true;");
    }
    /// <summary>
    /// Copies the stored contact into the form, the hidden fields and the grid, and returns false
    /// (after telling the user and closing the window) when the key no longer exists.
    /// </summary>
    private bool BingData(string key)
    {
        CustContactMan ccm = contactManbll.GetCustContactManByKey(key);
        if (ccm != null)
        {
            hdnCcmKey.Value = ccm.CCM_KEY;
            txtName.Text = ccm.CCM_NAME;
            txtNickName.Text = ccm.CCM_NICKNAME;
            // A zero code means "not set", so the dropdown keeps its blank default; the education
            // code is the only one assigned even when it is zero.
            if (ccm.CCM_SEX_CD != 0)
                ddlSex.SelectedValue = ccm.CCM_SEX_CD.ToString();
            if (ccm.CCM_LEVEL != 0)
                ddlAuthLevel.SelectedValue = ccm.CCM_LEVEL.ToString();
            txtNative.Text = ccm.CCM_NATIVE_PLACE;
            ddlEducate.SelectedValue = ccm.CCM_STUDENT_CD.ToString();
            // DateTime.MinValue is the stored form of "no birthday" (btnAdd_Click writes it for an
            // empty box), so it is shown as blank.
            txtBirthday.Text = ccm.CCM_DOB == DateTime.MinValue ? "" : ccm.CCM_DOB.ToShortDateString();
            if (ccm.CCM_MARIT_STAT_CD != 0)
                ddlMarital.SelectedValue = ccm.CCM_MARIT_STAT_CD.ToString();
            if (ccm.CCM_HEALTH_CD != 0)
                ddlHealth.SelectedValue = ccm.CCM_HEALTH_CD.ToString();
            if (ccm.CCM_Status != null)
                drpStatus.SelectedValue = ccm.CCM_Status.Value.ToString();
            else
                this.drpStatus.ClearSelection();
            txtDisabilityDesc.Text = ccm.CCM_DEFORMITY;
            txtJobName.Text = ccm.CCM_JOB_CD;
            txtAreaCode.Text = ccm.CCM_PHONE_AREA;
            txtContactTel.Text = ccm.CCM_TEL;
            txtExtNo.Text = ccm.CCM_PHONE_EXT;
            txtEmail.Text = ccm.CCM_EMAIL;
            txtWebSite.Text = ccm.CCM_HOMEPAGE;
            txtQQ.Text = ccm.CCM_QQ;
            txtMSN.Text = ccm.CCM_MSN;
            txtRemarks.Text = ccm.CCM_REMARK;
            this.txtSkype.Text = ccm.CCM_SKYPE;
            this.txtMobile.Text = ccm.CCM_MOBILE_PHONE;

            // The hidden fields keep the raw stored slot strings next to the checkboxes that
            // SetMsgType ticks from them.
            SetMsgType(cbl_email, ccm.CCM_ACCEPT_EMAIL);
            hfd_email_accept.Value = ccm.CCM_ACCEPT_EMAIL;
            SetMsgType(cbl_sms, ccm.CCM_ACCEPT_SMS);
            hfd_sms_accept.Value = ccm.CCM_ACCEPT_SMS;

            if (ccm.CCM_SuspendFG != null)
                chkSuspend.Checked = ccm.CCM_SuspendFG.Value;

            if (!string.IsNullOrEmpty(ccm.CCM_Avatar_URL))
            {
                // hfCCMAvatar carries the stored file name across posts, so a save can keep it or
                // let DeleteOldAvatar remove it once a new file is uploaded.
                this.imgAvatar.Src = UploadPath + "/Contact/" + ccm.CCM_Avatar_URL;
                this.hfCCMAvatar.Value = ccm.CCM_Avatar_URL;
            }

            if (ccm.CCM_Dept_CD != null)
            {
                drpDept.SelectedValue = ccm.CCM_Dept_CD.Value.ToString();
            }
            txtCCMIdentityNo.Text = ccm.CCM_Identity_No;
            BindGrid(key);

            // Same confirm script as in Page_Load, set again after the grid has been bound for
            // this record.
            btnDelete.Attributes["onclick"] = String.Concat(new string[] 
            { "return ShowConfirm('", gvOtherContact.ClientID, "','",
               GetMutillanguageForScript("COMMON_Message_Delete_Confirm"),"','",
               GetMutillanguageForScript("COMMON_Message_Delete_Warn"),"')" }); 
        }
        else
        {
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            ExecuteClientFunction("CloseWindow()");
            return false;
        }

        return true;
    }
    /// <summary>
    /// Binds the other-contacts grid from the session list, and fetches it from the business layer
    /// only when the session entry is empty; key "0" skips the existence check because nothing is
    /// stored yet.
    /// </summary>
    private void BindGrid(string key)
    {
        if (key != "0")
        {
            CustContactMan ccm = contactManbll.GetCustContactManByKey(key);
            if (ccm == null)
            {
                DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                ExecuteClientFunction("CloseWindow()");
                return;
            }

        }
        if (this.Session["Othercontacts"] == null)
        {
            // The setter puts the fetched list into the session, so later binds reuse it until a
            // handler removes the entry.
            Othercontacts = contactManbll.GetOtherContactsByKey(key);
        }
        gvOtherContact.DataSource = Othercontacts;
        gvOtherContact.DataBind();
        // Rebinding can change the row count, so the delete button's enabled state is computed
        // again from the grid.
        btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvOtherContact, "chkSelect");
    }
    /// <summary>
    /// Saves the form. New records are added once and the dialog closes; existing records are
    /// updated and the page switches to read-only.
    /// </summary>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        // Page.Validate makes the required-field validators show their messages; nothing is saved.
        if (string.IsNullOrEmpty(txtName.Text.Trim()) || string.IsNullOrEmpty(txtContactTel.Text.Trim()))
        {
            this.Page.Validate();
            return;
        }
        //增加Add 重复提交判断
        if (ViewState["hasSave"] != null && ViewState["hasSave"].ToString() == "1")
        {
            return;
        }
        //getCustInfo
        Cust cst = new Cust();
        cst = new CustBLL().SearchCustByKey(ViewState["custkey"].ToString());
        if (cst == null)
        {
            ExecuteClientFunction("CloseWindow()");
            return;
        }

        CustContactMan ccm = new CustContactMan();
        // For an existing contact the stored record is loaded first, so any properties this method
        // does not set keep their stored values through Update.
        if (this.ViewState["op"].ToString() != "new")
        {
            ccm = contactManbll.GetCustContactManByKey(this.ViewState["key"].ToString());
        }
        ccm.CCM_KEY = this.ViewState["key"].ToString();
        ccm.CCM_CUST_KEY = this.ViewState["custkey"].ToString();
        ccm.CCM_NAME = txtName.Text.Trim();
        ccm.CCM_NICKNAME = txtNickName.Text.Trim();
        ccm.CCM_SEX_CD = Method.FixToInt(ddlSex.SelectedValue);
        ccm.CCM_LEVEL = Method.FixToInt(ddlAuthLevel.SelectedValue);
        ccm.CCM_JOB_CD = txtJobName.Text.Trim();
        ccm.CCM_NATIVE_PLACE = txtNative.Text.Trim();
        ccm.CCM_STUDENT_CD = Method.FixToInt(ddlEducate.SelectedValue);

        if (!string.IsNullOrEmpty(drpStatus.SelectedValue))
        {
            ccm.CCM_Status = Method.FixToInt(drpStatus.SelectedValue);
        }
        else
        {
            ccm.CCM_Status = null;
        }

        // An empty birthday is stored as DateTime.MinValue, which BingData shows as blank again.
        if (!string.IsNullOrEmpty(txtBirthday.Text))
        {
            ccm.CCM_DOB = Method.FixToDateTime(txtBirthday.Text.Trim());
        }
        else
        {
            ccm.CCM_DOB = DateTime.MinValue;
        }

        ccm.CCM_MARIT_STAT_CD = Method.FixToInt(ddlMarital.SelectedValue);
        ccm.CCM_HEALTH_CD = Method.FixToInt(ddlHealth.SelectedValue);

        ccm.CCM_DEFORMITY = txtDisabilityDesc.Text.Trim();
        ccm.CCM_PHONE_AREA = txtAreaCode.Text.Trim();
        ccm.CCM_TEL = txtContactTel.Text.Trim();
        ccm.CCM_PHONE_EXT = txtExtNo.Text.Trim();
        ccm.CCM_EMAIL = txtEmail.Text.Trim();
        ccm.CCM_HOMEPAGE = txtWebSite.Text.Trim();
        ccm.CCM_QQ = txtQQ.Text.Trim();
        ccm.CCM_MSN = txtMSN.Text.Trim();
        ccm.CCM_REMARK = txtRemarks.Text.Trim();
        ccm.CCM_DEFAULT = "";
        ccm.CCM_LST_MAINT_BY = UserInfo.EMP_EMP_NO;
        ccm.CCM_LST_MAINT_DT = DateTime.Now;
        ccm.CCM_SKYPE = this.txtSkype.Text.Trim();

        ccm.CCM_MOBILE_PHONE = this.txtMobile.Text.Trim();
        // For example, if only the item with value 2 is ticked, this stores "0,1,9,9,9,9,9".
        ccm.CCM_ACCEPT_SMS = GetMsgType(cbl_sms);
        ccm.CCM_ACCEPT_EMAIL = GetMsgType(cbl_email);
        if (!string.IsNullOrEmpty(drpDept.SelectedValue))
        {
            ccm.CCM_Dept_CD = Method.FixToShort(drpDept.SelectedValue);
        }
        else
        {
            ccm.CCM_Dept_CD = null;
        }
        ccm.CCM_Identity_No = txtCCMIdentityNo.Text.Trim();
        ccm.CCM_SuspendFG = chkSuspend.Checked;
        // A new upload is checked by extension (case-insensitive through ToUpper); a wrong type
        // stops the save before anything is written.
        if (!string.IsNullOrEmpty(RelatedFile.PostedFile.FileName))
        {
            string ext = Path.GetExtension(RelatedFile.PostedFile.FileName.Trim()).ToUpper();
            if (ext != ".JPG" && ext != ".BMP" && ext != ".GIF" && ext != ".PNG" && ext != ".JPEG")
            {
                DisplayClientMessageByLanKey("SystemSetting_SelectRightFile");
                return;
            }

            // The new file is saved under a fresh GUID name before the old one is deleted, and
            // hfCCMAvatar still holds the old name, so the new file cannot be removed by mistake.
            ccm.CCM_Avatar_URL = GetFileName();
            DeleteOldAvatar();
        }
        else
        {
            ccm.CCM_Avatar_URL = this.hfCCMAvatar.Value;
        }

        // For a new contact the session list holds the other contacts added in the dialog;
        // attaching it lets Add store them together with the record.
        if (this.Session["Othercontacts"] != null)
        {
            ccm.OTHER_CONTACTS = this.Session["Othercontacts"] as List<CustOtherContact>;
        }
        if (this.ViewState["op"].ToString() == "new")
        {
            ccm.CCM_CREATE_BY = UserInfo.EMP_EMP_NO;
            // Replaces the placeholder key "0" taken from ViewState with a generated ID.
            ccm.CCM_KEY=IDGenerator.GetID(AutoIDType.CustContactManID);
            if (contactManbll.Add(ccm))
            {
                ViewState["hasSave"] = "1";
                LogHelper.WriteBusinessLog(LogClass.MarketingDecisionCustContact, ccm.CCM_KEY, UserInfo.EMP_EMP_NO, LogEditType.Create);
                // After a successful add, the customer's last-modified time is updated.
                new CustBLL().UpdateModifyDT(this.ViewState["custkey"].ToString(), UserInfo.EMP_EMP_NO);//更新主联系人的客户修改时间   

                ExecuteClientFunction("CloseWindow()");

            }
            else
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
        }
        else
        {
            // Checked again right before the update, so a contact deleted by someone else while
            // this page was open is reported instead of being updated.
            CustContactMan storedContact = contactManbll.GetCustContactManByKey(ccm.CCM_KEY);
            if (storedContact == null)
            {
                DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                ExecuteClientFunction("CloseWindow()");
                return;
            }
            if (contactManbll.Update(ccm))
            {
                LogHelper.WriteBusinessLog(LogClass.MarketingDecisionCustContact, ccm.CCM_KEY, UserInfo.EMP_EMP_NO, LogEditType.Modify);
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                RefreshCustInfo(this.ViewState["custkey"].ToString());
                // After a successful update the page takes on the view-mode layout: the close
                // button loses its cancel confirm, the controls are disabled and the grid's edit
                // columns are hidden.
                CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                btnSave.Enabled = false;
                btnSMSone.Visible = true;
                btnSMSone.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, UserControl.CustContactInfo_SMS, Operate.Select);
                UIHelper.ChangeControlsEnable(this, false);
                txtBirthday.Enabled = false;

                btnNew.Visible = false;
                btnDelete.Visible = false;
                gvOtherContact.Columns[0].Visible = false;
                gvOtherContact.Columns[1].Visible = false;
                topEditDiv.Visible = IsEnableEdit();
                imgAvatar.Src = UploadPath + "/Contact/" + ccm.CCM_Avatar_URL;
                RelatedFile.Visible = false;

                // Resetting the iframe's src to itself makes the parent page reload the avatar
                // frame so that it shows the new picture.
                ExecuteClientFunction("var iframe=window.parent.document.getElementById('ifrContactAvatar');if(iframe!=null){iframe.src = iframe.src;} ");
            }
            else
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
        }
    }

    /// <summary>
    /// Deletes the previous avatar file named in hfCCMAvatar; any exception is logged and not
    /// rethrown, so a failed delete never stops the save.
    /// </summary>
    private void DeleteOldAvatar()
    {
        try
        {
            if (!string.IsNullOrEmpty(this.hfCCMAvatar.Value))
            {
                string baseFolder = Path.GetFullPath(ContactUpLoadPath);
                string pathFilename = Path.GetFullPath(ContactUpLoadPath + this.hfCCMAvatar.Value);
                // Both paths are resolved first, and the file is deleted only when the result
                // still lies under the contact folder, so ".." segments in the hidden value cannot
                // lead the delete outside it.
                if (pathFilename.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase) && File.Exists(pathFilename))
                {
                    File.Delete(pathFilename);
                }
            }
        }
        catch (Exception ex)
        {
            LogHelper.WriteExceptionLog(ex);
        }

    }

    /// <summary>
    /// Saves the posted file under a new GUID plus its original extension and returns that name,
    /// which is what gets stored in CCM_Avatar_URL.
    /// </summary>
    private string GetFileName()
    {
        string fileName = "";
        fileName = Guid.NewGuid().ToString() + Path.GetExtension(RelatedFile.PostedFile.FileName.Trim());

        try
        {
            // A failure to create the folder is only logged; SaveAs still runs and throws its own
            // error if the folder is missing.
            if (!Directory.Exists(ContactUpLoadPath))
            {
                Directory.CreateDirectory(ContactUpLoadPath);
            }
        }
        catch (Exception ex)
        {
            LogHelper.WriteExceptionLog(ex);
        }
        RelatedFile.PostedFile.SaveAs(ContactUpLoadPath + fileName);
        return fileName;
    }

    /// <summary>
    /// Runs after the row edit dialog closes: rebinds the grid and refreshes the customer
    /// information.
    /// </summary>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        BindGrid(ViewState["key"].ToString());
        RefreshCustInfo(ViewState["custkey"].ToString());
    }

    protected void gvOtherContact_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox chk = (CheckBox)e.Row.FindControl("chkSelect");
            ImageButton imgbtn = e.Row.FindControl("ibtnEdit") as ImageButton;
            HiddenField hf = e.Row.FindControl("hfKey") as HiddenField;

            // op=2 opens the same dialog in edit mode for this row, identified by the row's hidden
            // key.
            PageBase.ShowModalDialog2(imgbtn, "CODE_DESCR_LINK_TYPE_CD_CAPTION",
                "CustomerResource/OtherContactInfo.aspx?op=2&COC_CCM_KEY=" + Request["key"] + "&Cocid=" + hf.Value,
                330, 240, true);
        }
    }
    /// <summary>
    /// For a saved contact the session copy is dropped so BindGrid reloads the list from the
    /// business layer; an unsaved contact's list lives only in the session and is kept.
    /// </summary>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        if (this.ViewState["key"].ToString() != "0")
            this.Session.Remove("Othercontacts");
        BindGrid(ViewState["key"].ToString());
        RefreshCustInfo(ViewState["custkey"].ToString());
        this.hfd_custkey.Value = ViewState["custkey"].ToString();
    }

    /// <summary>
    /// Removes the checked rows: stored contacts through the business layer, unsaved ones from the
    /// session list by COC_ID.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        foreach (GridViewRow gvr in gvOtherContact.Rows)
        {
            CheckBox chk = (CheckBox)gvr.FindControl("chkSelect");
            // A row without the checkbox ends the handler at once, without the rebind below.
            if (chk == null)
                return;
            if (chk.Checked)
            {
                HiddenField hf = (HiddenField)gvr.FindControl("hfKey");
                if (this.ViewState["key"].ToString() != "0")
                {
                    if (contactManbll.GetOtherContactsByKey(this.ViewState["key"].ToString()) == null)
                        continue;
                    bool op = contactManbll.DeleteOtherContact(hf.Value);
                    if (op)
                    {
                        WriteBusinessLog(LogClass.MarketingDecisionCustContact,hf.Value,LogEditType.Delete);
                    }
                    else
                    {
                        // Stops at the first failed delete; rows deleted before it stay deleted
                        // and the grid is rebound below.
                        DisplayClientMessageByLanKey("COMMON_Validate_DeleteMsg");
                        break;
                    }
                }
                else
                {
                    if (this.Session["Othercontacts"] != null)
                    {

                        List<CustOtherContact> lc = this.Session["Othercontacts"] as List<CustOtherContact>;
                        // Walks backwards so that RemoveAt does not shift the entries still to be
                        // checked.
                        for (int i = lc.Count - 1; i >= 0; i--)
                        {
                            if (lc[i].COC_ID.ToString() == hf.Value)
                                lc.RemoveAt(i);
                        }
                    }
                }
            }
        }
        // The session copy no longer matches the stored list after the deletes, so it is dropped
        // and BindGrid fetches it again.
        if (this.ViewState["key"].ToString() != "0")
            this.Session.Remove("Othercontacts");
        BindGrid(ViewState["key"].ToString());
        RefreshCustInfo(ViewState["custkey"].ToString());
        this.hfd_custkey.Value = ViewState["custkey"].ToString();
    }
    /// <summary>
    /// Ticks the checkbox at position i when slot i of the string is "1", for example "0,1,9,…"
    /// with two items ticks only the second; positions match because showMsgType adds items in slot
    /// order. An empty string leaves the boxes as they are.
    /// </summary>
    private void SetMsgType(CheckBoxList cbl, string val)
    {
        if (string.IsNullOrEmpty(val))
            return;
        string[] valstr = val.Split(',');
        for (int i = 0; i < cbl.Items.Count; i++)
        {
            if (valstr[i].ToString() == "1")
                cbl.Items[i].Selected = true;
            else
                cbl.Items[i].Selected = false;
        }
    }
    /// <summary>
    /// Starts from seven slots, where the first two default to "0" (not chosen) and the rest to
    /// "9", and turns each ticked item's 1-based value into a "1" in its slot.
    /// </summary>
    private string GetMsgType(CheckBoxList cbl)
    {
        string retstr = string.Empty;
        string[] valstr = { "0", "0", "9", "9", "9", "9", "9" };
        for (int i = 0; i < cbl.Items.Count; i++)
        {
            if (cbl.Items[i].Selected)
            {
                int index = Convert.ToInt32(cbl.Items[i].Value);
                valstr[index - 1] = "1";
            }
        }
        string ckstr = string.Empty;
        // Joins the slots with commas, the same as string.Join would.
        for (int i = 0; i < valstr.Length; i++)
        {
            if (i == 0)
                ckstr = valstr[i].ToString();
            else
                ckstr = ckstr + "," + valstr[i].ToString();
        }
        return ckstr;
    }

    /// <summary>
    /// Returns the value in a 1-based slot of a comma-separated string, for example
    /// getState("0,1,9", 2) returns "1"; an empty string gives "0".
    /// </summary>
    public string getState(string val, int index)
    {
        if (string.IsNullOrEmpty(val))
            return "0";
        return val.Split(',')[index - 1];
    }
    /// <summary>
    /// 是否为发送信息并且可选择
    /// </summary>
    private void showControl()
    {
        // Hides both lists and puts the SMS and e-mail alert types in hidden fields for client
        // script; callers that need the lists visible show them again afterwards.
        cbl_sms.Visible = false;
        cbl_email.Visible = false;
        int sms_type = sbl.GetAlertType_SMS();
        this.hfd_sms_type.Value = sms_type.ToString();
        int email_type = sbl.GetAlertType_Email();
        this.hfd_email_type.Value = email_type.ToString();
    }
    /// <summary>
    /// Adds one checkbox item for each slot that is "0" or "1", labelled by
    /// SystemSetting_ReceiveType plus the 1-based slot number and valued by that number, and stops
    /// at the first "9". For example "1,0,9,9,9,9,9" gives items 1 and 2.
    /// </summary>
    private void showMsgType(CheckBoxList cbl, string val)
    {
        if (string.IsNullOrEmpty(val))
            return;
        string[] valstr = val.Split(',');
        for (int i = 0; i < valstr.Length; i++)
        {
            string key = "SystemSetting_ReceiveType" + (i + 1).ToString();
            if (valstr[i].ToString() == "1" || valstr[i].ToString() == "0")
            {
                cbl.Items.Add(new ListItem(GetMutillanguage(key), Convert.ToString(i + 1)));
            }
            if (valstr[i].ToString() == "9")
                break;
        }
        // Needs at least one item to have been added, so the setting must contain a "0" or "1"
        // before its first "9".
        cbl.Items[0].Attributes["onclick"] = "ControlStatus();";
    }
    /// <summary>
    /// Session-backed list of other contacts for the current page; a null value stores null rather
    /// than removing the entry, and both count as empty for BindGrid.
    /// </summary>
    protected List<CustOtherContact> Othercontacts
    {
        get
        {
            if (this.Session["Othercontacts"] != null)
            {
                return this.Session["Othercontacts"] as List<CustOtherContact>;
            }
            else
                return null;
        }
        set
        {
            if (value != null)
                this.Session["Othercontacts"] = value;
            else
                this.Session["Othercontacts"] = null;
        }

        
    }
    /// <summary>
    /// Switches a page shown read-only into the editable state without reloading it: it sets the
    /// disability text's read-only state again, enables the controls, shows the grid's edit columns
    /// and the save, add and delete buttons, and rebinds the grid.
    /// </summary>
    protected void btnEdit_Click(object sender, EventArgs e)
    {
        if (ddlHealth.SelectedValue.Trim() == "4")//选择“其他”时方可写入描述
        {
            this.txtDisabilityDesc.Attributes.Remove("readOnly");
        }
        else
        {
            this.txtDisabilityDesc.Attributes["readOnly"] = "readOnly";
        }
        UIHelper.ChangeControlsEnable(this, true);
        gvOtherContact.Columns[0].Visible = true;
        gvOtherContact.Columns[1].Visible = true;
        BindGrid(Request["key"]);
        tdBtnLink.Visible = true;
        txtBirthday.Enabled = true;
        btnSave.Visible = true;
        btnSave.Enabled = true;
        btnNew.Visible = true;
        btnDelete.Visible = true;

        showControl();
        cbl_sms.Visible = true;
        cbl_email.Visible = true;
        cbl_email.Enabled = true;
        cbl_sms.Enabled = true;
        btnSMSone.Visible = true;
        btnSMSone.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, UserControl.CustContactInfo_SMS, Operate.Select);

        // The edit panel is hidden because the page is already editable, and the close button gets
        // its cancel confirm back.
        topEditDiv.Visible = false;
        CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
        this.lblMsg.Text = "";
    }

    /// <summary>
    /// Uses the second character of the customer authorization string together with ValidateCustEsc
    /// for this customer and employee; Substring needs a string of at least two characters.
    /// </summary>
    protected bool IsEnableEdit()
    {
        string authStr = AuthorizationForCust();
        return CheckCustAuth(authStr.Substring(1, 1), Lorrolio.CRMS.Common.Authorization.ValidateCustEsc(ViewState["custkey"].ToString(), UserInfo.EMP_EMP_NO));
    }
}
