/*
 * Drives the activity detail page in three modes chosen by the op query value: view, new and edit.
 * On first load, Page_Load stores the key and mode in ViewState, fills the dropdowns, locks or
 * presets controls, loads the stored Activity and any values carried over from a previous save,
 * and wires the modal picker dialogs. Each picker dialog returns its choice through a Session
 * entry such as SearchCust, SelectedOpportunity or MultiSelect, which the matching click handler
 * reads and removes. Save builds an Activity from the controls and adds or updates it with its
 * attachments. Save-and-next then stashes field values in Next* Session keys, which BindNextData
 * restores on a fresh new-mode page.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Common;
using System.Data;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.BLL.CustomerService;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.Entities.CustomerService;
using Lorrolio.CRMS.Entities.SalesBehavior;
using System.Web.UI.WebControls.WebParts;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using Operate = Lorrolio.CRMS.Entities.ConstantEnum.Operate;
using Lorrolio.CRMS.Entities.SystemSetting;


public partial class SalesBehavior_ActivityInfo : PageBase
{
    /// <summary>
    /// Business object shared by loading, saving, reminder removal and the edit-right check.
    /// </summary>
    ActivityBL activityBll = new ActivityBL();
    /// <summary>
    /// Attachment store, used only by Save to write the attachment grid rows under the activity
    /// key.
    /// </summary>
    private AttachmentBl atbl = new AttachmentBl();

    /// <summary>
    /// The order of the first-load calls matters. OperateIndex and ACT_KEY must be set before
    /// InitializeControl and BindData read them. BindData must run before SetButtonClick so that
    /// hfRelataModuleID and drpActStatus already hold the stored values that choose the dialog
    /// URLs. SetEditEnable runs last because it reads the assignee that BindData put in
    /// hfAssignEmpNo.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            if (Request.QueryString["IsReadFg"] != null && Request.QueryString["IsReadFg"] == "0")
            {
                // An IsReadFg of "0" sets the dialog return value so the opener knows to refresh;
                // RemoveRemindInfo later in this sequence acts on the same flag.
                ExecuteClientFunction("window.returnValue = true;");
            }
            // Clears any recipient list left in the session by an earlier page, so
            // ListMultiSelectEmp starts empty until BindData reloads it for this key.
            Session.Remove("ActMultiEmpList");
            // op is the page's code as its callers link it (OperateOfPage: 0 view, 1 new, 2 edit), not a right's term
            OperateIndex = Method.QueryStringToInt("op");
            ACT_KEY = Method.QueryString("ACT_KEY");
            InitMultiLanguage();
            AuthenticateUser();
            InitializeControl();
            BindData();
            BindNextData();
            RemoveRemindInfo();
            SetButtonClick();
            // Only view mode checks for the edit link; new and edit modes are already editable.
            if (OperateIndex == 0)
            {
                SetEditEnable(ACT_KEY);
            }
        }
        // Handlers are attached on every request, postbacks included, because event wiring is not
        // kept between requests; a click posted back without them would run no handler.
        btnSave.Click += new EventHandler(btnSave_Click);
        btnSaveNext.Click += new EventHandler(btnSaveNext_Click);
        this.btnSearchCust.Click += new EventHandler(btnSearchCust_Click);
        btnSearchRelateModule.Click += new EventHandler(btnSearchRelateModule_Click);
        btnAddOpinion.Click += new EventHandler(btnAddOpinion_Click);
        btnSearchEmp.Click += new EventHandler(btnSearchEmp_Click);

    }

    #region

    /// <summary>
    /// Runs only when IsReadFg is "0". It deletes the current user's reminder of the given RmdType
    /// for this activity.
    /// </summary>
    private void RemoveRemindInfo()
    {
        if (Request.QueryString["IsReadFg"] != null && Request.QueryString["IsReadFg"] == "0")
        {
            string RmdType = Method.QueryString("RmdType");
            this.activityBll.RemoveRemind(ACT_KEY, RmdType, UserInfo.EMP_EMP_NO);
        }
    }

    /// <summary>
    /// Restores the values that btnSaveNext_Click stored, but only when the page is opened with
    /// nextFg=1. Each Session key is removed after it is read, so a later new page starts blank.
    /// Because this runs after InitializeControl, restored values overwrite new-mode defaults such
    /// as the assignee preset to the current user.
    /// </summary>
    private void BindNextData()
    {
        if (Method.QueryStringToInt("nextFg").Equals(1))
        {
            ExecuteClientFunction("window.returnValue = true;");

            if (Session["NextEmp"] != null)
            {
                EmployeeBL _bll = new EmployeeBL();
                EMPLOYEE _model = _bll.GetModel(Session["NextEmp"].ToString());
                if (_model != null)
                {
                    txtAssignTo.Text = _model.EMP_NAME;
                    hfAssignEmpNo.Value = _model.EMP_EMP_NO;
                }
                Session.Remove("NextEmp");
            }

            // The module must be restored before the related key, because BindRelateName uses
            // hfRelataModuleID to choose which business object to query.
            if (Session["NextModule"] != null)
            {
                hfRelataModuleID.Value = Session["NextModule"].ToString();
                Session.Remove("NextModule");
            }

            if (Session["NextRelateKey"] != null)
            {
                BindRelateName(Session["NextRelateKey"].ToString(), hfRelataModuleID.Value);
                Session.Remove("NextRelateKey");
            }

            if (Session["NextActType"] != null)
            {
                drpActType.SelectedValue = Session["NextActType"].ToString();
                Session.Remove("NextActType");
            }
            if (Session["NextActContact"] != null)
            {
                hfActContactDesc.Value = Session["NextActContact"].ToString();
                Session.Remove("NextActContact");
            }
            if (Session["NextActContactDesc"] != null)
            {
                txtActContactDesc.Text = Session["NextActContactDesc"].ToString();
                Session.Remove("NextActContactDesc");
            }

            if (Session["NextCustKey"] != null)
            {
                CustBLL custBll = new CustBLL();
                Cust _model = custBll.SearchCustByKey(Session["NextCustKey"].ToString());
                if (_model != null)
                {
                    txtCustName.Text = _model.CUS_NM_LINE;
                    hfCustKey.Value = _model.CUST_KEY;
                    BindContact(_model.CUST_KEY);
                    // The contact can be selected only after BindContact has just rebound the
                    // dropdown for this customer.
                    if (Session["NextCCMKey"] != null)
                    {
                        drpContactName.SelectedValue = Session["NextCCMKey"].ToString();
                        hfCCMKey.Value = Session["NextCCMKey"].ToString();
                    }
                }
                Session.Remove("NextCustKey");
            }
            // Removed even when no customer was carried over, so a contact key from an older save
            // cannot apply to a later page.
            Session.Remove("NextCCMKey");
        }
    }

    /// <summary>
    /// The status, type and reminder-type dropdowns are filled from code tables. They must be
    /// filled before BindData and BindNextData set SelectedValue on them.
    /// </summary>
    private void InitMultiLanguage()
    {
        UIHelper.BindCodesToDdl(drpActStatus, "ActStatus_CD", false);
        UIHelper.BindCodesToDdl(drpActType, "ActType_CD", false);
        UIHelper.BindCodesToDdl(drpRemindType, "ActRmdType_CD", false);

        chkRemind.Text = GetMutillanguage("SystemSetting_AwokeIsAware");
    }

    private void AuthenticateUser()
    {
        // Checks the current user's right for the ActivityInfo control. What happens on denial is
        // decided inside AuthorizationReview.
        AuthorizationReview(Lorrolio.CRMS.Entities.ConstantEnum.UserControl.ActivityInfo);
    }

    private void InitializeControl()
    {
        // These boxes are filled only by picker dialogs or by code, so the user cannot type into
        // them.
        UIHelper.ChangeReadOnlyAttributeInControl(new WebControl[] { txtActKey, txtRelateModuleName, txtAssignTo, txtCustName, txtSendTo }, true);
        AttachFile.AttachMementType = AttachMementType.Activity;

        #region 查看

        if (OperateIndex == 0)
        {
            AttachFile.OperateFileStatus = OperateFileStatus.ReadOnly;
            btnClose.Enabled = true;
            CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
            // Besides disabling every control, the save and picker buttons are hidden, so view
            // mode leaves no way to change the record.
            UIHelper.ChangeControlsEnable(this, false);
            btnSave.Visible = btnSaveNext.Visible = false;
            btnSearchCust.Visible = false;
            btnAssignTo.Visible = false;
            btnSearchRelateModule.Visible = false;
            txtActPlanStartDt.Enabled = txtActPlanEndDt.Enabled = txtActRealStartDt.Enabled = txtActRealEndDt.Enabled = false;
            ExecuteClientFunction("UnBindClick()");
        }
        #endregion

        #region 新增 修改
        else
        {
            CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
            AttachFile.OperateFileStatus = OperateFileStatus.Update;
            // Presets apply only in new mode. Edit mode gets its values from BindData instead.
            if (!IsEdit)
            {

                // The key box shows a localized auto-number placeholder. GetModel copies it, but
                // Save replaces it with an IDGenerator key for new records.
                txtActKey.Text = GetMutillanguage("COMMON_Message_AutoNumber");
                txtAssignTo.Text = UserInfo.EMP_NAME;
                hfAssignEmpNo.Value = UserInfo.EMP_EMP_NO;
                hfCreateBy.Value = UserInfo.EMP_EMP_NO;
                // When another module's record opens this page with RelateModuleID and RelateKey,
                // the new activity is prefilled. Module 1 fills only the customer and its
                // contacts. Any other id is stored as the related module and resolved by
                // BindRelateName, which also pulls in that record's customer.
                if (!RelateModuleID.Equals(0) && !string.IsNullOrEmpty(RelateKey))
                {
                    switch (RelateModuleID)
                    {
                        case 1: //客户
                            CustBLL custBll = new CustBLL();
                            Cust _custModel = custBll.SearchCustByKey(RelateKey);
                            if (_custModel != null)
                            {
                                txtCustName.Text = _custModel.CUS_NM_LINE;
                                hfCustKey.Value = _custModel.CUST_KEY;
                                BindContact(_custModel.CUST_KEY);
                            }
                            break;
                        default:
                            hfActRelateKey.Value = RelateKey;
                            hfRelataModuleID.Value = RelateModuleID.ToString();
                            BindRelateName(RelateKey, hfRelataModuleID.Value);
                            break;
                    }
                }
            }
        }

        #endregion
    }

    private void BindData()
    {
        // New mode has no stored record to load. If no record is found, the form stays as
        // InitializeControl left it.
        if (OperateIndex == (int)OperateOfPage.ADD)
        {
            return;
        }

        Activity model = activityBll.GetModel(ACT_KEY);
        if (model == null)
        {
            return;
        }
        txtActKey.Text = model.ActKey;
        if (model.ActType != null)
        {
            drpActType.SelectedValue = model.ActType.Value.ToString();
        }
        txtActSubject.Text = model.ActSubject;
        txtActDescription.Text = model.ActDescription;

        if (model.ActRelateModule != null)
        {
            hfActRelateKey.Value = model.ActRelateKey;
            hfRelataModuleID.Value = model.ActRelateModule.Value.ToString();
            // BindRelateName also sets the customer from the related record. The stored customer
            // name and key assigned next then take precedence.
            BindRelateName(hfActRelateKey.Value, hfRelataModuleID.Value);
        }
        txtCustName.Text = model.ActCusName;
        hfCustKey.Value = model.ActCusKey;
        // The contact list is rebound and selected only when the activity stored a contact.
        if (!string.IsNullOrEmpty(model.ActCcmKey))
        {
            BindContact(model.ActCusKey);
            drpContactName.SelectedValue = model.ActCcmKey;
            hfCCMKey.Value = model.ActCcmKey;
        }

        if (model.ActContactMode != null)
        {
            // hfActContactDesc holds the contact mode code, not the description text; GetModel
            // parses it back into ActContactMode.
            hfActContactDesc.Value = model.ActContactMode.Value.ToString();
            drpActContactMode.SelectedValue = model.ActContactMode.Value.ToString();
        }
        txtActContactDesc.Text = model.ActContactDesc;
        if (model.ActStatus != null)
        {
            drpActStatus.SelectedValue = model.ActStatus.Value.ToString();
        }
        if (model.ActPlanStartDt != null)
        {
            txtActPlanStartDt.Text = model.ActPlanStartDt.Value.ToString();
        }
        if (model.ActPlanEndDt != null)
        {
            txtActPlanEndDt.Text = model.ActPlanEndDt.ToString();
        }
        if (model.ActRealStartDt != null)
        {
            txtActRealStartDt.Text = model.ActRealStartDt.ToString();
        }
        if (model.ActRealEndDt != null)
        {
            txtActRealEndDt.Text = model.ActRealEndDt.ToString();
        }
        txtActRemarks.Text = model.ActRemarks;
        txtAssignTo.Text = model.ActAssignToName;
        hfAssignEmpNo.Value = model.ActAssignTo;
        // Save passes this together with the current assignee to SendEmailToAssignNo. In new mode
        // it stays empty because BindData returns early.
        hfOriginalAssignNo.Value = model.ActAssignTo; // 记录修改前的负责人ID
        hfCreateBy.Value = model.ActCreateBy;


        if (model.ActRemindFg != null)
        {
            chkRemind.Checked = model.ActRemindFg.Value;
        }

        if (model.ActRemindTime != null)
        {
            txtRemindValue.Text = model.ActRemindTime.ToString();
        }
        if (model.ActRemindType != null)
        {
            drpRemindType.SelectedValue = model.ActRemindType.Value.ToString();
        }

        // Points the edit-info control at the creator and updater columns of the Activity row
        // whose ACT_KEY matches.
        custEdit.LabelStyle = "width:auto;";
        custEdit.CreateBy = "ACT_CREATE_BY";
        custEdit.CreateDate = "ACT_CREATE_DT";
        custEdit.EditBy = "ACT_UPDATE_BY";
        custEdit.EditDate = "ACT_UPDATE_DT";
        custEdit.NoField = "ACT_KEY";
        custEdit.NoFieldValue = ACT_KEY;
        custEdit.TableName = "Activity";
        custEdit.RowType = RowType.TwoRow;

        AttachFile.key = ACT_KEY;

        //上次执行，下次计划
        if (model.ListActivityOpinions != null)
        {
            BindOpinions(model.ListActivityOpinions);
        }
        ActivityDoneFg = true; //活动是否完成
        btnAddOpinion.Visible = true;

        // Status code 2 disables every control except status, save, save-next and close. The
        // status dropdown is given a white background, pickers are hidden and attachments become
        // read-only, so only the status can change.
        if (model.ActStatus != null && model.ActStatus.Value.Equals((short)2))
        {
            UIHelper.ChangeControlsEnable(this, false);
            drpActStatus.Enabled = true;
            drpActStatus.BackColor = System.Drawing.Color.FromName("#FFFFFF");
            btnSave.Enabled = true;
            btnSaveNext.Enabled = true;
            btnClose.Enabled = true;
            btnSearchCust.Visible = false;
            btnAssignTo.Visible = false;
            btnSearchRelateModule.Visible = false;
            txtActPlanStartDt.Enabled = txtActPlanEndDt.Enabled = txtActRealStartDt.Enabled = txtActRealEndDt.Enabled = false;
            AttachFile.OperateFileStatus = OperateFileStatus.ReadOnly;
        }
        // The recipient text and the Session-held recipient list are both loaded for this
        // activity. A save that never opens the recipient picker therefore writes the existing
        // recipients back through GetModel.
        MuiltSelectBL _slBLl = new MuiltSelectBL();
        txtSendTo.Text = new MuiltSelectBL().GetSelectString("Activity", ACT_KEY, 0);
        ListMultiSelectEmp = _slBLl.GetSelectModels("Activity", ACT_KEY, 0);
    }

    /// <summary>
    /// 绑定主题
    /// </summary>
    private void BindRelateName(string relateKey, string relateModule)
    {
        // Module ids 2 to 6 select the opportunity, quotation, order, advisory or complaint
        // business object. For quotations and orders the key itself is shown as the subject. Any
        // other id, including 1, leaves both the subject and the customer key empty.
        string subjectName = string.Empty;
        string custKeyTmp = string.Empty;
        if (relateModule == "2")
        {
            OpportunityBL _bll = new OpportunityBL();
            OpportunityData _model = _bll.GetModel(relateKey);
            if (_model != null)
            {
                subjectName = _model.SRF_SUBJECT;
                custKeyTmp = _model.SRF_CUST_KEY;
            }
        }
        else if (relateModule == "3")
        {
            QuotationBL _bll = new QuotationBL();
            QUOTION _model = _bll.GetModel(relateKey);
            if (_model != null)
            {
                custKeyTmp = _model.QUOT_CUST_KEY;
            }
            subjectName = relateKey;
        }
        else if (relateModule == "4")
        {
            orderBL _bll = new orderBL();
            orderData _model = _bll.GetModel(relateKey);
            if (_model != null)
            {
                custKeyTmp = _model.SO_CUST_KEY;
            }
            subjectName = relateKey;
        }
        else if (relateModule == "5")
        {
            AdvisoriesBL _bll = new AdvisoriesBL();
            Advisories _model = _bll.GetModel(relateKey);
            if (_model != null)
            {
                subjectName = _model.ADV_PRO_SUMMAR;
                custKeyTmp = _model.ADV_CUST_KEY;
            }
        }
        else if (relateModule == "6")
        {
            ComplainBL _bll = new ComplainBL();
            Complaint _model = _bll.GetModel(relateKey);
            if (_model != null)
            {
                subjectName = _model.CLP_SUBJECT;
                custKeyTmp = _model.CLP_CUST_KEY;
            }
        }
        // The related record's customer replaces whatever customer the form held. Callers that
        // need a different customer must set it afterwards.
        txtRelateModuleName.Text = subjectName;
        hfActRelateKey.Value = relateKey;
        BindCustByCustKey(custKeyTmp);
    }

    private void BindRemind()
    {
        // Fills the reminder type and value from the Remind record stored under the activity key,
        // when one exists.
        RemindBL _bll = new RemindBL();
        Remind _model = _bll.GetModel(ACT_KEY);
        if (_model != null)
        {
            if (_model.RmdRelateTypCd != null)
            {
                drpRemindType.SelectedValue = _model.RmdRelateTypCd.Value.ToString();
            }
            if (_model.RmdRmindValue != null)
            {
                txtRemindValue.Text = _model.RmdRmindValue.Value.ToString();
            }
        }
    }
    private void BindOpinions(List<ActivityOpinions> list)
    {
        // DataBind raises rptOpinion_ItemDataBound for each row, which decides whether that row's
        // edit link is shown.
        rptOpinion.DataSource = list;
        rptOpinion.DataBind();

    }

    /// <summary>
    /// Each modal dialog writes its choice to Session, and the button's server click handler reads
    /// it after the dialog closes. Module 1 gets no related-module dialog here, and an empty module
    /// id gets none either.
    /// </summary>
    private void SetButtonClick()
    {
        ShowModalDialog2(btnSearchCust, "COMMON_LABEL_CUST_SELECT", "CustomerResource/SelectCustomer.aspx?SearchType=single&isUpdate=y", 863, 660);
        ShowModalDialogClientReturn(btnAssignTo, "COMMON_LABEL_EMP_SELECT", "SystemSetting/SelectEmployee_sub.aspx?SearchType=single", 863, 650, "hfAssignEmpNo|txtAssignTo", "reqAssignTo");
        ShowModalDialog2(btnAddOpinion, "SalesBehavior_SuperiorOpinion", "SalesBehavior/ActivityOpinion.aspx?ACT_KEY=" + ACT_KEY + "&op=" + (int)OperateOfPage.ADD, 600, 350);
        // 关联模块的选择页 (btnSearchRelateModule_Click 读其 Session)
        switch (hfRelataModuleID.Value)
        {
            case "2": ShowModalDialog2(btnSearchRelateModule, "SMENUFUNC_MENUTEXT_6144", "SalesBehavior/SelectOpportunity.aspx", 863, 660); break;
            case "3": ShowModalDialog2(btnSearchRelateModule, "SalesBehavior_SelectQuotion", "SalesBehavior/QuotationSelect.aspx?SearchType=single&isUpdate=y", 863, 660); break;
            case "4": ShowModalDialog2(btnSearchRelateModule, "SalesBehavior_SelectOrder", "SalesBehavior/SelectOrder.aspx?SearchType=single&isUpdate=y&FromAct=1", 863, 660); break;
            case "5": ShowModalDialog2(btnSearchRelateModule, "SMENUFUNC_MENUTEXT_3143", "CustomerService/SelectRequest.aspx", 863, 660); break;
            case "6": ShowModalDialog2(btnSearchRelateModule, "SMENUFUNC_MENUTEXT_3153", "CustomerService/SelectComplain.aspx", 863, 660); break;
        }
        // With status 2 the recipient picker opens with op=0, so recipients are only viewed;
        // otherwise it opens in the page's own mode. The sessionName value ActMultiEmpList is the
        // same key ListMultiSelectEmp uses.
        if(drpActStatus.SelectedValue =="2")
        {
            ShowModalDialog2(btnSearchEmp, "COMMON_LABEL_EMP_SELECT", "SystemSetting/MuiltEmp.aspx?op=0&MsRalationClass=Activity&MsRalationKey=" + ACT_KEY + "&sessionName=ActMultiEmpList", 600, 450);

        }
        else
        {
            ShowModalDialog2(btnSearchEmp, "COMMON_LABEL_EMP_SELECT", "SystemSetting/MuiltEmp.aspx?op=" + OperateIndex + "&MsRalationClass=Activity&MsRalationKey=" + ACT_KEY + "&sessionName=ActMultiEmpList", 600, 450);
        }
    }

    /// <summary>
    /// Copies controls into the model without reading the store. Create and update fields are both
    /// set to the current user and the current time on every call, and Add or Update decides which
    /// of them are kept. The module, contact mode and dates stay null when their controls are
    /// blank. The reminder time and type are set only when the box is checked.
    /// </summary>
    private void GetModel(Activity model)
    {
        model.ActKey = txtActKey.Text;
        model.ActType = Method.FixToShort(drpActType.SelectedValue);
        model.ActSubject = txtActSubject.Text.Trim();
        model.ActDescription = txtActDescription.Text.Trim();
        model.ActCusKey = hfCustKey.Value;
        // The contact key comes from the dropdown selection, not from hfCCMKey, which may hold a
        // different contact.
        model.ActCcmKey = drpContactName.SelectedValue;
        if (!string.IsNullOrEmpty(hfRelataModuleID.Value))
        {
            model.ActRelateModule = Method.FixToShort(hfRelataModuleID.Value);
        }
        model.ActRelateKey = hfActRelateKey.Value.Trim();
        if (!string.IsNullOrEmpty(hfActContactDesc.Value))
        {
            model.ActContactMode = Method.FixToShort(hfActContactDesc.Value);
        }
        model.ActContactDesc = txtActContactDesc.Text;
        model.ActStatus = Method.FixToShort(drpActStatus.SelectedValue);
        if (!string.IsNullOrEmpty(txtActPlanStartDt.Text))
        {
            model.ActPlanStartDt = Method.FixToDateTime(txtActPlanStartDt.Text);
        }
        if (!string.IsNullOrEmpty(txtActPlanEndDt.Text))
        {
            model.ActPlanEndDt = Method.FixToDateTime(txtActPlanEndDt.Text);
        }
        if (!string.IsNullOrEmpty(txtActRealStartDt.Text))
        {
            model.ActRealStartDt = Method.FixToDateTime(txtActRealStartDt.Text);
        }
        if (!string.IsNullOrEmpty(txtActRealEndDt.Text))
        {
            model.ActRealEndDt = Method.FixToDateTime(txtActRealEndDt.Text);
        }
        model.ActRemarks = txtActRemarks.Text;
        model.ActCreateBy = UserInfo.EMP_EMP_NO;
        model.ActCreateDt = DateTime.Now;
        model.ActUpdateBy = UserInfo.EMP_EMP_NO;
        model.ActUpdateDt = DateTime.Now;
        model.ActAssignTo = hfAssignEmpNo.Value;
        model.ActRemindFg = chkRemind.Checked;
        if (chkRemind.Checked)
        {
            model.ActRemindTime = Method.FixToInt(txtRemindValue.Text.Trim());
            model.ActRemindType = Method.FixToShort(drpRemindType.SelectedValue);
        }
        model.ListMultiSelect = ListMultiSelectEmp;
    }

    /// <summary>
    /// 绑定于客户相关的联系人
    /// </summary>
    private void BindContact(string CCM_CUST_KEY)
    {
        // Rebinds the contact dropdown to the customer's contacts. hfCCMKey is first cleared and
        // then set to the first row's key, while the dropdown selection moves to the first row
        // whose CCM_CHIEFLY_FG is true. For example, rows A (flag false) and B (flag true) give
        // hfCCMKey A and select B. With no rows, hfCCMKey stays empty.
        try
        {
            AppointmentBL apBLL = new AppointmentBL();
            DataTable dt = apBLL.ContactList(CCM_CUST_KEY);
            drpContactName.DataSource = dt;
            drpContactName.DataTextField = "CCM_NAME";
            drpContactName.DataValueField = "CCM_KEY";
            drpContactName.DataBind();
            hfCCMKey.Value = "";
            if (dt.Rows.Count > 0)
            {
                hfCCMKey.Value = dt.Rows[0]["CCM_KEY"].ToString().Trim();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // The flag is compared as lower-cased text, so both "True" and "true" match.
                    if (dt.Rows[i]["CCM_CHIEFLY_FG"].ToString().Trim().ToLower() == "true")
                    {
                        drpContactName.SelectedValue = dt.Rows[i]["CCM_KEY"].ToString().Trim();
                        break;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Errors are logged and not rethrown, so the page still renders, possibly with an
            // unbound or partly bound contact list.
            WriteExceptionLog(ex);
        }
    }

    /// <summary>
    /// 编辑信息
    /// </summary>
    /// /// <param name="key">主键</param>
    protected void SetEditEnable(string key)
    {
        // The edit link appears only when three conditions hold: the user has the Update right,
        // the record exists, and either the query value EmpRel is above 0 or GetEmpRel finds a
        // relation between the record's assignee and the current user. The link navigates to this
        // page in edit mode rather than posting back.
        bool UpdateFg = Authorization.Validate(UserInfo.USER_ID, Lorrolio.CRMS.Entities.ConstantEnum.UserControl.ActivityInfo, Operate.Update);
        Activity _model = activityBll.GetModel(ACT_KEY);
        //true id销售对应的负责人，email,代理商
        bool isempRel = Method.QueryStringToInt("EmpRel") > 0;
        if (!isempRel)
        {
            //flase其他
            int count = activityBll.GetEmpRel(hfAssignEmpNo.Value, UserInfo.EMP_EMP_NO);
            isempRel = count > 0;
        }

        if (UpdateFg && _model != null)
        {
            if (isempRel)
            {
                topEditDiv.Visible = true;
                btnEdit.NavigateUrl = "~/SalesBehavior/ActivityInfo.aspx?op=" + (int)OperateOfPage.EDIT + "&ACT_KEY=" + ACT_KEY;
            }
        }
    }

    /// <summary>
    /// 根据cust_key绑定客户名称
    /// </summary>
    /// <param name="custKey"></param>
    private void BindCustByCustKey(string custKey)
    {
        // Sets the customer key and name and the ContactMan key. BindContact then resets hfCCMKey
        // from the first contact row, replacing the ContactMan value.
        CustBLL custBll = new CustBLL();
        Lorrolio.CRMS.Entities.CustomerResource.Cust _model = custBll.GetModel(custKey);
        if (_model != null)
        {
            hfCustKey.Value = _model.CUST_KEY;
            txtCustName.Text = _model.CUS_NM_LINE;
            hfCCMKey.Value = _model.ContactMan.CCM_KEY;
            BindContact(_model.CUST_KEY);
        }
    }

    #endregion

    #region 事件

    void btnSave_Click(object sender, EventArgs e)
    {
        // Save reports its own success or failure through lblMsg.
        bool isSaveSucess = Save();
        if (!isSaveSucess)
        {
            return;
        }
    }

    /// <summary>
    /// New mode draws a key from IDGenerator, adds the record, saves attachments, logs the addition
    /// and closes the window. Edit mode updates the record and attachments, then locks the form
    /// much like view mode and recomputes the edit link. On failure, the message is set and false
    /// is returned before the attachments, the attachment control or the email are touched.
    /// </summary>
    private bool Save()
    {
        Activity model = new Activity();
        GetModel(model);
        if (!IsEdit)
        {
            //加入新增操作

            model.ActKey = IDGenerator.GetID(Lorrolio.CRMS.Entities.ConstantEnum.AutoIDType.Activity);
            // The new key goes into ViewState so that the attachment save, the business log and
            // the later email use it.
            ACT_KEY = model.ActKey;
            if (activityBll.Add(model))
            {
                DataTable docItem = AttachFile.DocItem;
                DataTable newDocItem = this.atbl.GetDocItemDataTable();
                // Rows whose AT_STATUS is "2" are left out. The others are copied column by column
                // into the table shape that the attachment store expects.
                foreach (DataRow row in docItem.Rows)
                {
                    if (row["AT_STATUS"].ToString() != "2")
                    {
                        DataRow newRow = newDocItem.NewRow();
                        newRow["AT_FILE_NAME"] = row["AT_FILE_NAME"];
                        newRow["AT_FILE_URL"] = row["AT_FILE_URL"];
                        newRow["AT_STATUS"] = row["AT_STATUS"];
                        newRow["AT_ID"] = row["AT_ID"];
                        newRow["AT_UPLOAD_BY"] = row["AT_UPLOAD_BY"];
                        newDocItem.Rows.Add(newRow);
                    }
                }
                // The filtered table is put back on the control because the Add call reads it
                // through AttachFile.DocItem.
                AttachFile.DocItem = newDocItem;
                this.atbl.Add(this.AttachFile.DocItem, this.ACT_KEY, AttachMementType.Activity, UploadMapPath);

                WriteBusinessLog(LogClass.ActivityInfo, ACT_KEY, UserInfo.EMP_EMP_NO, LogEditType.Add);
                ExecuteClientFunction("CloseWindow()"); //关闭当前窗口
            }
            else
            {
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                return false;
            }
        }
        else if (activityBll.Update(model))
        {
            // Update passes the control's whole attachment table unfiltered; the status filter
            // above applies only to new records.
            this.atbl.update(this.AttachFile.DocItem, this.ACT_KEY, AttachMementType.Activity, UploadMapPath);
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
            ExecuteClientFunction("window.returnValue = true;");
            CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
            btnSave.Enabled = false;
            btnSaveNext.Enabled = false;
            WriteBusinessLog(LogClass.ActivityInfo, ACT_KEY, UserInfo.EMP_EMP_NO, LogEditType.Edit);
            // A checked reminder whose value box is empty shows 0 once the form is locked.
            if (chkRemind.Checked && string.IsNullOrEmpty(txtRemindValue.Text))
            {
                txtRemindValue.Text = "0";
            }
            UIHelper.ChangeControlsEnable(this, false);
            btnSearchCust.Visible = false;
            btnAssignTo.Visible = false;
            btnSearchRelateModule.Visible = false;
            txtActPlanStartDt.Enabled = txtActPlanEndDt.Enabled = txtActRealStartDt.Enabled = txtActRealEndDt.Enabled = false;
            AttachFile.ViewControl();
            // The edit link is recomputed so the user can reopen edit mode from the now locked
            // form.
            SetEditEnable(ACT_KEY);
            // The recipient picker is rewired with op=0 to match the locked form.
            ShowModalDialog2(btnSearchEmp, "COMMON_LABEL_EMP_SELECT", "SystemSetting/MuiltEmp.aspx?op=0&MsRalationClass=Activity&MsRalationKey=" + ACT_KEY + "&sessionName=ActMultiEmpList", 600, 450);
        }
        else
        {
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
            return false;
        }

        AttachFile.OperateFileStatus = OperateFileStatus.ReadOnly;
        AttachFile.BindAttach();

        // 负责人不是当前用户时，发送Email通知负责人和创建人
        if (!hfAssignEmpNo.Value.Equals(UserInfo.EMP_EMP_NO))
        {
            // In new mode hfOriginalAssignNo is empty, because BindData never filled it.
            activityBll.SendEmailToAssignNo(hfAssignEmpNo.Value, hfOriginalAssignNo.Value, hfCreateBy.Value, model);
        }
        return true;
    }

    void btnSaveNext_Click(object sender, EventArgs e)
    {
        // Nothing is carried over unless the save succeeded. On success the values below are
        // stored, and the redirect opens a new-mode page with nextFg=1 so that BindNextData
        // restores them. Customer, contact, assignee, related module and key, type, and contact
        // mode and description carry over; subject, description, dates and remarks do not.
        bool isSaveSucess = Save();
        if (!isSaveSucess)
        {
            return;
        }
        if (!string.IsNullOrEmpty(txtCustName.Text) && !string.IsNullOrEmpty(hfCustKey.Value))
        {
            Session["NextCustKey"] = hfCustKey.Value;
        }
        // Without a contact, any earlier NextCCMKey is removed so it cannot apply to the next
        // page.
        if (!string.IsNullOrEmpty(drpContactName.SelectedValue))
        {
            Session["NextCCMKey"] = drpContactName.SelectedValue;
        }
        else
        {
            Session.Remove("NextCCMKey");
        }
        if (!string.IsNullOrEmpty(txtAssignTo.Text) && !string.IsNullOrEmpty(hfAssignEmpNo.Value))
        {
            Session["NextEmp"] = hfAssignEmpNo.Value;
        }
        if (!string.IsNullOrEmpty(hfRelataModuleID.Value))
        {
            Session["NextModule"] = hfRelataModuleID.Value;
        }
        if (!string.IsNullOrEmpty(hfActRelateKey.Value))
        {
            Session["NextRelateKey"] = hfActRelateKey.Value;
        }
        // The type is stored even when empty, unlike the other values.
        Session["NextActType"] = drpActType.SelectedValue;
        if (!string.IsNullOrEmpty(hfActContactDesc.Value))
        {
            Session["NextActContact"] = hfActContactDesc.Value;
        }
        if (!string.IsNullOrEmpty(txtActContactDesc.Text))
        {
            Session["NextActContactDesc"] = txtActContactDesc.Text;
        }
        Response.Redirect("~/SalesBehavior/ActivityInfo.aspx?op=" + (int)OperateOfPage.ADD + "&nextFg=1");
    }

    void btnAddOpinion_Click(object sender, EventArgs e)
    {
        // Called by postback after the opinion dialog closes. It reloads the opinion list from the
        // store so new entries appear.
        ActivityOpinionsBL _bll = new ActivityOpinionsBL();
        List<ActivityOpinions> list = _bll.GetListArray(ACT_KEY);
        BindOpinions(list);

    }

    void btnSearchCust_Click(object sender, EventArgs e)
    {
        // The picker's Cust object supplies the key and name, and the Session entry is removed so
        // a later click does not reuse it. Without it, only the contacts for the current hfCustKey
        // are rebound.
        if (Session["SearchCust"] != null) // 不为空，表示从客户选择页面查询，只能查询一条数据
        {
            var _model = Session["SearchCust"] as Cust;
            hfCustKey.Value = _model.CUST_KEY;
            txtCustName.Text = _model.CUS_NM_LINE;
            hfCCMKey.Value = _model.ContactMan.CCM_KEY;
            BindContact(_model.CUST_KEY);
            Session.Remove("SearchCust");
        }
        else  // 绑客户关联联系人
        {
            BindContact(hfCustKey.Value);
        }

    }

    /// <summary>
    /// 查询相关Module
    /// </summary>
    void btnSearchRelateModule_Click(object sender, EventArgs e)
    {
        // Without a module id there is nothing to look up. Otherwise the handler reads the Session
        // key that the matching picker wrote, removes it, and lets BindRelateName resolve the
        // subject and customer. Key and name start empty, so a click with no selection clears the
        // related record. For example, module "3" with QUOTION_KEY "Q1" sets both the key and the
        // name to "Q1"; BindRelateName then loads that quotation for its customer.
        if (string.IsNullOrEmpty(hfRelataModuleID.Value))
        {
            return;
        }
        string ModuleID = hfRelataModuleID.Value;
        string key = string.Empty;
        string name = string.Empty;

        switch (ModuleID)
        {
            case "1": //客户
                if (Session["SearchCust"] != null)
                {
                    Cust _cust = Session["SearchCust"] as Cust;
                    key = _cust.CUST_KEY;
                    name = _cust.CUS_NM_LINE;
                    Session.Remove("SearchCust");
                }
                break;
            case "2": //机会
                if (Session["SelectedOpportunity"] != null)
                {
                    OpportunityData _record = Session["SelectedOpportunity"] as OpportunityData;
                    if (_record != null)
                    {
                        key = _record.SRF_KEY;
                        name = _record.SRF_SUBJECT;
                    }
                    Session.Remove("SelectedOpportunity");
                }
                break;
            case "3": //报价
                if (Session["QUOTION_KEY"] != null)
                {
                    key = Session["QUOTION_KEY"].ToString().Trim();
                    name = key;
                    Session.Remove("QUOTION_KEY");
                }
                break;
            case "4": //订单
                if (Session["orderModel"] != null)
                {
                    orderData _order = new orderData();
                    _order = Session["orderModel"] as orderData;
                    if (_order != null)
                    {
                        name = key = _order.SO_ORDER_NO;
                    }
                    Session.Remove("orderModel");
                }
                break;
            case "5": //咨询
                if (Session["Advisor"] != null)
                {
                    Advisories _adv = Session["Advisor"] as Advisories;
                    if (_adv != null)
                    {
                        key = _adv.ADV_KEY;
                        name = _adv.ADV_PRO_SUMMAR;
                    }
                    Session.Remove("Advisor");
                }
                break;
            case "6": //投诉
                if (Session["Complaint"] != null)
                {
                    Complaint _Com = Session["Complaint"] as Complaint;
                    if (_Com != null)
                    {
                        key = _Com.CLP_KEY;
                        name = _Com.CLP_SUBJECT;
                    }
                    Session.Remove("Complaint");
                }
                break;
        }
        // BindRelateName rewrites txtRelateModuleName from its own lookup. For modules 2, 5 and 6,
        // the shown subject therefore comes from the store, not from the Session object.
        hfActRelateKey.Value = key;
        txtRelateModuleName.Text = name;
        BindRelateName(key, ModuleID);
    }

    /// <summary>
    /// 编辑按钮
    /// </summary>
    protected void btnEdit_Click(object sender, EventArgs e)
    {
        //绑定上次执行，和下次计划
        ActivityOpinionsBL _bll = new ActivityOpinionsBL();
        // Reloads the opinion rows for the current key.
        List<ActivityOpinions> list = _bll.GetListArray(ACT_KEY);
        BindOpinions(list);


    }

    /// <summary>
    /// 编辑上次执行，下次计划
    /// </summary>
    protected void rptOpinion_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {
        // Only data rows are handled; header, footer and separator rows have no edit link. A row's
        // edit link is shown and wired only when its creator is the current user. It opens the
        // opinion page in edit mode for that row's AO_KEY.
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
        {
            LinkButton lnkEditRecord = e.Item.FindControl("lnkEditOpinion") as LinkButton;
            HiddenField hkAoKey = e.Item.FindControl("hfAoKey") as HiddenField;
            HiddenField hkAoCreateBy = e.Item.FindControl("hfAoCreateBy") as HiddenField;

            bool isCurrentUser = false;
            if (hkAoCreateBy != null)
            {
                isCurrentUser = hkAoCreateBy.Value == UserInfo.EMP_EMP_NO;
            }
            if (lnkEditRecord != null)
            {
                if (isCurrentUser)
                {
                    lnkEditRecord.Visible = true;
                    ShowModalDialog2(lnkEditRecord, "SalesBehavior_SuperiorOpinion", "SalesBehavior/ActivityOpinion.aspx?AO_KEY=" + hkAoKey.Value + "&op=" + (int)OperateOfPage.EDIT, 600, 350);
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// 多人发送
    /// </summary>
    void btnSearchEmp_Click(object sender, EventArgs e)
    {
        // Joins the picked names with semicolons, then drops the leading separator. For example,
        // names A and B give ";A;B" and then "A;B". An empty list yields empty text and stores an
        // empty list, which clears the recipients. The MultiSelect key is removed only when the
        // list has entries.
        if (Session["MultiSelect"] != null)
        {
            string EmapNmTemp = string.Empty;
            List<MultiSelect> lmsMultiSelectEmp = new List<MultiSelect>();
            lmsMultiSelectEmp = Session["MultiSelect"] as List<MultiSelect>;
            if (lmsMultiSelectEmp.Count > 0)
            {
                foreach (MultiSelect ms in lmsMultiSelectEmp)
                {
                    EmapNmTemp = EmapNmTemp + @";" + ms.MS_SELECT_NM;
                }
                Session.Remove("MultiSelect");
                EmapNmTemp = EmapNmTemp.Remove(0, 1);
            }
            txtSendTo.Text = EmapNmTemp;
            // Stored under ActMultiEmpList, which GetModel copies to model.ListMultiSelect on the
            // next save.
            ListMultiSelectEmp = lmsMultiSelectEmp;
        }
    }

    #region 页面公用属性

    /// <summary>
    /// 操作标识
    /// </summary>
    public int OperateIndex
    {
        get
        {
            // Kept in ViewState so the mode survives postbacks. It reads 0 when never set.
            if (ViewState["OperateIndex"] != null)
            {
                return (int)ViewState["OperateIndex"];
            }
            return 0;
        }
        set
        {
            ViewState["OperateIndex"] = value;
        }
    }

    /// <summary>
    /// 查看/编辑是否可用
    /// </summary>
    public bool IsEdit
    {
        get
        {
            // True only in edit mode. Save and InitializeControl use it to tell an update from a
            // new record.
            return OperateIndex == (int)OperateOfPage.EDIT;
        }
    }

    /// <summary>
    /// 活动主键
    /// </summary>
    public string ACT_KEY
    {
        get
        {
            // Kept in ViewState and empty when unset. Save assigns the generated key here in new
            // mode.
            if (ViewState["ACT_KEY"] != null)
            {
                return ViewState["ACT_KEY"].ToString();
            }
            return string.Empty;
        }
        set
        {
            ViewState["ACT_KEY"] = value;
        }
    }

    /// <summary>
    /// 关联模块编号
    /// </summary>
    public int RelateModuleID
    {
        get
        {
            // Read from the query string on each access rather than kept in ViewState.
            return Method.QueryStringToInt("RelateModuleID");
        }
    }

    /// <summary>
    /// 关联模块主键
    /// </summary>
    public string RelateKey
    {
        get
        {
            return Method.QueryString("RelateKey");
        }
    }

    //选中的对象信息，用于多人发送
    public List<MultiSelect> ListMultiSelectEmp
    {
        get
        {
            // Held in Session rather than ViewState, so every page using the ActMultiEmpList key
            // in the same session sees the same list. It is null until set.
            if (Session["ActMultiEmpList"] != null)
            {
                return Session["ActMultiEmpList"] as List<MultiSelect>;
            }
            return null;
        }
        set
        {
            Session["ActMultiEmpList"] = value;
        }
    }

    //活动是否完成
    public bool ActivityDoneFg
    {
        get
        {
            // Reads false until a value is stored. BindData sets it to true whenever it loads a
            // record.
            return ViewState["ActivityDoneFg"] != null && (bool)ViewState["ActivityDoneFg"];
        }
        set
        {
            ViewState["ActivityDoneFg"] = value;
        }
    }
    
    #endregion
}
