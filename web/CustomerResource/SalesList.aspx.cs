/*
 * The page lists the employees linked to one customer, whose key comes from the "custkey" query
 * value, and lets a permitted user add or remove those links. Page_Load stores the key in
 * ViewState, decides whether the assign panel and the first grid column show, and binds the grid.
 * The add and delete handlers read that ViewState key on postback, change the links through the
 * shared cob instance, and then rebind the grid. After any change, each handler updates the
 * customer's modify date and pushes the joined owner names to the client through SetEscOwners.
 */
using System;
using System.Collections;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.SystemSetting;

using ResourceDAO = Lorrolio.CRMS.Entities.CustomerResource;

using System.Collections.Generic;

using Lorrolio.CRMS.BLL;

public partial class CustomerResource_SalesList : PageBase
{
    /// <summary>
    /// Filled by getSMScontent and never cleared, so pieces from several calls on the same page
    /// instance pile up in one list.
    /// </summary>
    private ArrayList arrayVal = new ArrayList();
    /// <summary>
    /// One business object is shared by every handler and helper here, so they all read and write
    /// owner links through it.
    /// </summary>
    CustOwnerBL cob = new CustOwnerBL();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Setup runs only on the first request; postbacks depend on the ViewState key and the grid
        // state kept from this pass.
        if (!IsPostBack)
        {
            // Read-only, so the name can only be filled by the employee dialog, which also sets
            // hdnEmpNo.
            txtEscOwnerName.Attributes["readOnly"] = "readOnly";
            AuthorizationReview(ConstantEnum.UserControl.SalesList);
            InitMuti();
            // Without a custkey the method returns before the delete confirm is wired and before
            // the grid is bound, which leaves the page empty.
            if (Request["custkey"] != null)//根据cusKey确认操作
            {
                // The dialog writes its results into the controls named in the pipe-separated
                // list, hdnEmpNo and then txtEscOwnerName.
                ShowModalDialogClientReturn(btnSearchEmp, "COMMON_LABEL_EMP_SELECT", "SystemSetting/SelectEmployee_sub.aspx?SearchType=SINGLE", 863, 650, "hdnEmpNo|txtEscOwnerName");

                // Kept in ViewState because the click handlers read the key from there on
                // postback, not from Request.
                ViewState["custkey"] = Request["custkey"].ToString();

                string authstr = AuthorizationForCust();
                // Only the second character of the authorization string is checked, so the string
                // must be at least two characters long or Substring throws.
                bool assign = CheckCustAuth(authstr.Substring(1, 1), Authorization.ValidateCustEsc(Request["custkey"].ToString(),
                                                              UserInfo.EMP_EMP_NO));

                // The panel shows only when the customer-level check and the SalesAssign edit
                // permission both pass.
                tbAssign.Visible = assign && Authorization.Validate(UserInfo.USER_ID,
                                                    ConstantEnum.UserControl.SalesAssign,
                                                    ConstantEnum.Operate.Edit);

                // The first column's visibility follows the panel's, so users who cannot assign
                // also lose that column.
                gvMoreCustSalesList.Columns[0].Visible = tbAssign.Visible;
            }
            else
                return;

            //客户删除 
            btnDel.Attributes["onclick"] = "return ShowConfirm('" + gvMoreCustSalesList.ClientID + "','"
                                                                  + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','"
                                                                  + GetMutillanguageForScript("COMMON_Message_Delete_Warn")
                                           + "')";

            //客户列表展示
            BindGrid(Request["custkey"].ToString());

        }
    }
    /// <summary>
    /// Column indexes 2 and 3 depend on the column order in the grid markup; reordering the columns
    /// would relabel the wrong headers.
    /// </summary>
    private void InitMuti()
    {
         
        //绑定数据字典
        UIHelper.BindCodesToDdl(ddlRelationType, "CER_REL_CD", false);
        //th
        gvMoreCustSalesList.Columns[2].HeaderText = GetMutillanguage("CustomerResource_RelationMgr");
        gvMoreCustSalesList.Columns[3].HeaderText = GetMutillanguage("CustomerResource_SalesRelation");
    }

    /// <summary>
    /// The customer is read again on every bind; if it no longer exists, the window is closed on
    /// the client and nothing is bound.
    /// </summary>
    private void BindGrid(string custKey)
    {
        Cust c = new CustBLL().SearchCustByKey(custKey);

        if (c == null)
        {
            ExecuteClientFunction("CloseWindow2()");

            return;
        }

        List<CustOwner> list = cob.GetCustOwnerList(custKey);
        gvMoreCustSalesList.DataSource = list;
        gvMoreCustSalesList.DataBind();

        // The delete button's enabled state is worked out from the freshly bound rows and their
        // "chbSelect" checkboxes.
        btnDel.Enabled = UIHelper.CtrlDeleteBtnEnable(gvMoreCustSalesList, "chbSelect");
    }

    #region event

    protected void btnConfirm_Click(object sender, EventArgs e)
    {
        // If no employee was picked in the dialog, the handler does nothing.
        if (hdnEmpNo.Value == "")
        {
            return;
        }

        Cust cus = new Cust();
        cus = new CustBLL().SearchCustByKey(ViewState["custkey"].ToString());

        if (cus == null)
        {
            ExecuteClientFunction("CloseWindow2()");
            return;
        }

        CustOwner co = new CustOwner();
        co.CER_CUST_KEY = ViewState["custkey"].ToString();
        co.CER_EMP_NO = hdnEmpNo.Value;
        // The relation dropdown values must be numeric codes, or Convert.ToInt32 throws.
        co.CER_REL_CD = Convert.ToInt32(ddlRelationType.SelectedValue);
        co.CER_LST_MAINT_BY = UserInfo.EMP_EMP_NO;

        // Adding the same link twice is refused with a message before any insert is made.
        if (cob.CheckExists(co))
        {
            DisplayClientMessageByLanKey("SalesBehavior_CustOwner_exist");
            return;
        }

        // Reminders, logging, notifications and the client refresh run only after a successful
        // insert.
        bool result = cob.AddCustOwner(co);
        if (result)
        {
            //发remind给新增的员工
            AwokeBL bl = new AwokeBL();
            bl.RemindCustomerResource(co.CER_EMP_NO, co.CER_CUST_KEY);

            // The grid is rebound before notifications start, so it already shows the new row if a
            // later step throws outside the try blocks.
            BindGrid(co.CER_CUST_KEY);

            //log
            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.SalesList, ViewState["custkey"].ToString(), UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Add);

            //发邮件
            string mailBody = "";
            string send_subject = "";
            string strSMSContent = "";



            SendSMSBll smsbll = new SendSMSBll();
            CompanyInfoBL mbll = new CompanyInfoBL();
            COMPANY_INFO cmodel = new COMPANY_INFO();
            cmodel = mbll.GetModel();
            SetRemidBL retbll = new SetRemidBL();
            SetRemidMsgBL remidmsgbll = new SetRemidMsgBL();

            //发邮件
            EMPLOYEE empmodel = new EMPLOYEE();
            // This lookup sits outside both try blocks, so an exception here ends the handler
            // before any mail, SMS or modify-date update.
            empmodel = new EmployeeBL().GetModel(hdnEmpNo.Value.Trim());
            // Employee notifications go in their own try, so a failure here is logged and the
            // contact notifications below are still attempted.
            try
            {
                SetRemidMsg remodel = remidmsgbll.GetMsgModel(ConstantEnum.MailTemplateLanguage.OTHERLANGUAGE_NO);
                // The employee is mailed only when they have an address and owner mail reminders
                // are switched on; each value is HTML-encoded before it replaces its placeholder.
                if (empmodel.EMP_EMAIL != "" && retbll.GetRemindMail(ConstantEnum.MailRemind.OWNER))//员工
                {
                    //get need send msg tempelate
                    send_subject = remodel.SS_Mail_SubjectTemplet;
                    mailBody = remodel.SS_Mail_BodyTemplet;
                    //replace msg args with real data
                    mailBody = mailBody.Replace("[Employee Name]", HttpUtility.HtmlEncode(empmodel.EMP_NAME));
                    mailBody = mailBody.Replace("[Customer Name]", HttpUtility.HtmlEncode(cus.CUS_NM_LINE));
                    mailBody = mailBody.Replace("[Contact Name]", HttpUtility.HtmlEncode(cus.ContactMan.CCM_NAME));
                    mailBody = mailBody.Replace("[Contact Tel]", HttpUtility.HtmlEncode(cus.ContactMan.CCM_TEL));
                    mailBody = mailBody.Replace("[Contact Email]", HttpUtility.HtmlEncode(cus.ContactMan.CCM_EMAIL));
                    mailBody = mailBody.Replace("[Creator]", HttpUtility.HtmlEncode(UserInfo.EMP_NAME));
                    mailBody = mailBody.Replace("[Send Date]", HttpUtility.HtmlEncode(DateTime.Now.ToLongDateString()));
                    mailBody = mailBody.Replace("[Company Name]", HttpUtility.HtmlEncode(cmodel.CP_NAME));
                    //send
                    Lorrolio.CRMS.Entities.Message.MailTemplateBase.SendMail(empmodel.EMP_EMAIL, send_subject, mailBody, true);
                }
                // The SMS path uses the same template record but substitutes raw, unencoded
                // values.
                if (empmodel.EMP_MOBILE_PHONE_NO != "" && retbll.GetRemindSMS(ConstantEnum.MailRemind.OWNER))
                {

                    strSMSContent = remodel.SS_SMS_Templet;
                    strSMSContent = strSMSContent.Replace("[Customer Name]", cus.CUS_NM_LINE);
                    strSMSContent = strSMSContent.Replace("[Contact Name]", cus.ContactMan.CCM_NAME);
                    strSMSContent = strSMSContent.Replace("[Contact Tel]", cus.ContactMan.CCM_TEL);

                    // The inner try lets a send failure be logged without skipping the rest of
                    // this block.
                    try
                    {
                        SMSRecord smsmodel = new SMSRecord();
                        smsmodel.SMS_TO = empmodel.EMP_MOBILE_PHONE_NO;
                        smsmodel.SMS_CONTENT = strSMSContent;
                        // This message is not tied to a contact or customer record, so both keys
                        // are left empty.
                        smsmodel.SMS_CCM_KEY = "";
                        smsmodel.SMS_CUST_KEY = "";
                        smsmodel.SMS_CREATE_DATE = DateTime.Now;
                        smsmodel.SMS_SEND_DT = DateTime.Now;
                        smsmodel.SMS_CREATOR = "";
                        //一条SMS内容
                        string stateCode = "";
                        // The returned status code is not used.
                        smsbll.SendSMS(smsmodel, true, ref stateCode);

                    }
                    catch (Exception ex)
                    {
                        LogHelper.WriteExceptionLog(ex);
                    }
                }



            }
            catch (Exception ex)
            {
                LogHelper.WriteExceptionLog(ex);
            }

            // Contact notifications use the template fetched for CHINESE_COUNTRY_NO.
            try
            {
                SetRemidMsg remodel = remidmsgbll.GetMsgModel(ConstantEnum.MailTemplateLanguage.CHINESE_COUNTRY_NO);
                if (cus.ContactMan.CCM_EMAIL != "")
                {
                    // The accept flag is a comma-separated list, and its second item must be "1";
                    // for example "0,1" sends. A value without a comma makes index 1 throw, which
                    // is caught below and skips the contact SMS too.
                    if (cus.ContactMan.CCM_ACCEPT_EMAIL.Split(',')[1].ToString() == "1" && retbll.GetRemindMail(ConstantEnum.MailRemind.CONTACT))
                    {

                        send_subject = remodel.SS_Mail_SubjectTemplet;

                        mailBody = remodel.SS_Mail_BodyTemplet;

                        // Relation descriptions are looked up by LCID: 2052 gives Simplified
                        // Chinese, 1033 gives English (lowercased in the body) and 1028 gives
                        // Traditional Chinese.
                        send_subject = send_subject.Replace("[RelationDescr_CN]", UIHelper.GetCodeDescrByID("CER_REL_CD", ddlRelationType.SelectedValue, 2052));

                        mailBody = mailBody.Replace("[Contact Name]", HttpUtility.HtmlEncode(cus.ContactMan.CCM_NAME));
                        mailBody = mailBody.Replace("[Employee Name]", HttpUtility.HtmlEncode(empmodel.EMP_NAME));
                        mailBody = mailBody.Replace("[Employee Tel]", HttpUtility.HtmlEncode(empmodel.EMP_PHONE_NO));
                        mailBody = mailBody.Replace("[Employee Email]", HttpUtility.HtmlEncode(empmodel.EMP_EMAIL));
                        mailBody = mailBody.Replace("[RelationDescr_CN]", HttpUtility.HtmlEncode(UIHelper.GetCodeDescrByID("CER_REL_CD", ddlRelationType.SelectedValue, 2052)));
                        mailBody = mailBody.Replace("[RelationDescr_EN]", HttpUtility.HtmlEncode(UIHelper.GetCodeDescrByID("CER_REL_CD", ddlRelationType.SelectedValue, 1033).ToLower()));
                        mailBody = mailBody.Replace("[RelationDescr_TW]", HttpUtility.HtmlEncode(UIHelper.GetCodeDescrByID("CER_REL_CD", ddlRelationType.SelectedValue, 1028)));
                        mailBody = mailBody.Replace("[Send Date]", HttpUtility.HtmlEncode(DateTime.Now.ToLongDateString()));
                        mailBody = mailBody.Replace("[Company Name]", HttpUtility.HtmlEncode(cmodel.CP_NAME));

                        //send

                        Lorrolio.CRMS.Entities.Message.MailTemplateBase.SendMail(cus.ContactMan.CCM_EMAIL, send_subject, mailBody, true);

                    }

                }

                if (cus.ContactMan.CCM_MOBILE_PHONE != "")
                {
                    // Same comma-flag rule as the email check, applied to the SMS accept flag.
                    if (cus.ContactMan.CCM_ACCEPT_SMS.Split(',')[1].ToString() == "1" && retbll.GetRemindSMS(ConstantEnum.MailRemind.CONTACT))
                    {

                        strSMSContent = remodel.SS_SMS_Templet;

                        strSMSContent = strSMSContent.Replace("[Contact Name]", cus.ContactMan.CCM_NAME);
                        strSMSContent = strSMSContent.Replace("[Employee Name]", empmodel.EMP_NAME);
                        strSMSContent = strSMSContent.Replace("[Employee Tel]", empmodel.EMP_PHONE_NO);
                        strSMSContent = strSMSContent.Replace("[RelationDescr_CN]", UIHelper.GetCodeDescrByID("CER_REL_CD", ddlRelationType.SelectedValue, 2052));
                        strSMSContent = strSMSContent.Replace("[Company Name]", cmodel.CP_NAME);

                        try
                        {
                            SMSRecord smsmodel = new SMSRecord();
                            smsmodel.SMS_TO = cus.ContactMan.CCM_MOBILE_PHONE;
                            smsmodel.SMS_CONTENT = strSMSContent;
                            // Unlike the employee SMS, this record is tied to the contact and the
                            // customer.
                            smsmodel.SMS_CCM_KEY = cus.ContactMan.CCM_KEY;
                            smsmodel.SMS_CUST_KEY = cus.CUST_KEY;
                            smsmodel.SMS_CREATE_DATE = DateTime.Now;
                            smsmodel.SMS_SEND_DT = DateTime.Now;
                            smsmodel.SMS_CREATOR = "";
                            string stateCode = "";
                            smsbll.SendSMS(smsmodel, true, ref stateCode);

                        }
                        catch (Exception ex)
                        {
                            LogHelper.WriteExceptionLog(ex);
                        }
                    }
                }



            }
            catch (Exception ex)
            {
                LogHelper.WriteExceptionLog(ex);
            }


            // This runs even when notifications failed, because their exceptions were already
            // caught and logged.
            new CustBLL().UpdateModifyDT(ViewState["custkey"].ToString(), UserInfo.EMP_EMP_NO);

            // JavaScriptStringEncode stops names containing quotes from breaking the single-quoted
            // argument of the script call.
            ExecuteClientFunction("SetEscOwners('" + HttpUtility.JavaScriptStringEncode(GetEscOwner()) + "')");

        }
        else
        {
            // On a failed insert only this label changes; the grid and the client owner list stay
            // as they were.
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
        }



    }

    /// <summary>
    /// Selected rows are deleted in grid order; the loop stops at the first blocked or failed row,
    /// but deletions already made stay and still trigger the refresh.
    /// </summary>
    protected void btnDel_Click(object sender, EventArgs e)
    {
        bool hasdeleted = false;

        foreach (GridViewRow gr in gvMoreCustSalesList.Rows)
        {
            //Is Selected ?
            CheckBox chk = (CheckBox)gr.FindControl("chbSelect");
            // If any row lacks the checkbox, the handler returns with no refresh at all.
            if (chk == null)
                return;

            if (chk.Checked)
            {
                CustOwner co = new CustOwner();

                Label cusKey = (Label)gr.FindControl("lblCustKey");
                Label cerType = (Label)gr.FindControl("lblSalesType");
                Label empId = (Label)gr.FindControl("lblSalesEmpID");
                Label empname = (Label)gr.FindControl("Lblsalesempname");


                co.CER_CUST_KEY = cusKey.Text;
                co.CER_EMP_NO = empId.Text;
                // The label text must be an integer relation code, or Convert.ToInt32 throws.
                co.CER_REL_CD = Convert.ToInt32(cerType.Text);
                co.CER_EMP_NAME = empname.Text;

                // A checked row whose link is already gone counts as deleted, so the grid and
                // client names are still refreshed.
                if (cob.CheckExists(co))
                {
                    // When CustOwnerExistsOpp returns true, the employee is named in the message
                    // and the loop stops, leaving that row and all later ones untouched.
                    bool isSalesOwnerUncomplate = cob.CustOwnerExistsOpp(co);
                    if (isSalesOwnerUncomplate)
                    {
                        DisplayClientMessage(string.Format(GetMutillanguage("SalesBehavior_saleowner_uncomplate"), co.CER_EMP_NAME));

                        break;
                    }
                    else
                    {
                        if (isSalesOwnerUncomplate == false)
                        {
                            bool result = cob.DeleteCustOwner(co);
                            if (result)
                            {
                                hasdeleted = true;

                                AwokeBL bl = new AwokeBL();
                                // The reminder added for this employee and customer when the link
                                // was created is removed along with the link.
                                bl.RemoveRemind(co.CER_EMP_NO, co.CER_CUST_KEY);

                                // Deletion is logged with the Update edit type under the SalesList
                                // class.
                                WriteBusinessLog(ConstantEnum.LogClass.SalesList, co.CER_CUST_KEY, ConstantEnum.LogEditType.Update);

                            }
                            else
                            {
                                DisplayClientMessageByLanKey("COMMON_Validate_DeleteMsg");

                                break;
                            }
                        }
                    }
                }
                else
                    hasdeleted = true;
            }
        }

        // With nothing deleted, the modify date, client names and grid are left as they were.
        if (hasdeleted)
        {
            new CustBLL().UpdateModifyDT(ViewState["custkey"].ToString(), UserInfo.EMP_EMP_NO);

            ExecuteClientFunction("SetEscOwners('" + HttpUtility.JavaScriptStringEncode(GetEscOwner()) + "')");

            BindGrid(ViewState["custkey"].ToString());
        }
    }

    /// <summary>
    /// Joins the current owners' names with ';' and trims the trailing separators; for example, A
    /// and B give "A;B;" and then "A;B", and an empty list gives "".
    /// </summary>
    private string GetEscOwner()
    {
        List<CustOwner> list = cob.GetCustOwnerEmpInfoList(ViewState["custkey"].ToString());

        StringBuilder sb = new StringBuilder();
        foreach (CustOwner item in list)
        {
            sb.Append(item.CER_EMP_NAME+";");
        }
        return sb.ToString().TrimEnd(';');
    }

    #endregion


    /// <summary>
    /// When the switch is "on", the text is cut into 70-character pieces by recursion; for example,
    /// 150 characters give 70, 70 and 10, and exactly 70 gives one piece. Otherwise the whole text
    /// is added as one piece. The returned list is the shared field, not a new one.
    /// </summary>
    public ArrayList getSMScontent(string val)
    {
        SMSSettingBL bl = new SMSSettingBL();
        if (bl.getSwitchSMScontent() == "on")
        {

            if (val.Length <= 70)
            {
                arrayVal.Add(val);
                return arrayVal;
            }
            else
            {
                arrayVal.Add(val.Substring(0, 70));
                string remain = val.Substring(70);
                return getSMScontent(remain);
            }
        }
        else
        {
            arrayVal.Add(val);
            return arrayVal;
        }
    }
}
