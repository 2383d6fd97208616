/*
 * Shows one sales opportunity in one of three modes, chosen by the "op" query value: "new" is an
 * empty form, optionally prefilled from custkey and saleskey; "edit" loads the record for editing;
 * any other value loads it read-only. Page_Load does all setup on the first request only. It
 * checks access, binds the code lists, then calls InitData, which loads the record through
 * ControlCommon into the shared Model field and the controls. On postback, btnSave_Click rebuilds
 * Model from the controls and adds or updates it, and btnLost_Click cancels the audits of the
 * order and contract tied to the opportunity. The ViewState "hasSave" flag stops any further save
 * after a successful add or a lost action.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.Entities;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL.FlowAudit;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.Entities.FlowAudit;
using Lorrolio.CRMS.BLL.SalesBehavior;

public class SalesBehavior_OpportunityInfo : PageBase
{
    OpportunityBL OBL = new OpportunityBL();
    /// <summary>
    /// Working record shared by InitData, ControlCommon and btnSave_Click, each of which replaces
    /// it; Page_Load reads its SRF_STATUS after InitData, so in "new" mode that check sees a
    /// freshly constructed record.
    /// </summary>
    Lorrolio.CRMS.Entities.OpportunityData Model = new OpportunityData();
protected Lorrolio.CRMS.Common.Controls.KYHyperLink btnEdit;
protected HtmlGenericControl topEditDiv;
protected Lorrolio.CRMS.Common.Controls.KYlabel lblSubject;
protected TextBox txtSubject;
protected Lorrolio.CRMS.Common.Controls.KYRequiredFieldValidator Required1;
protected Lorrolio.CRMS.Common.Controls.KYlabel lblCustName;
protected TextBox txtCustName;
protected ImageButton btnSearchCust;
protected Lorrolio.CRMS.Common.Controls.KYRequiredFieldValidator Required2;
protected Lorrolio.CRMS.Common.Controls.KYlabel lblContact;
protected TextBox txtContact;
protected Lorrolio.CRMS.Common.Controls.KYlabel lblTel;
protected TextBox txtTel;
protected System.Web.UI.HtmlControls.HtmlInputHidden CID;
protected System.Web.UI.HtmlControls.HtmlInputHidden valHid;
protected Lorrolio.CRMS.Common.Controls.KYlabel lblAddr;
protected TextBox txtAddr;
protected Lorrolio.CRMS.Common.Controls.KYlabel KYlabel2;
protected DropDownList ddlSales;
protected TextBox txtRelationMgr;
protected Lorrolio.CRMS.Common.Controls.KYRequiredFieldValidator Required3;
protected Lorrolio.CRMS.Common.Controls.KYlabel lblImportLv;
protected DropDownList ddlImportLv;
protected Lorrolio.CRMS.Common.Controls.KYlabel lblIntention;
protected TextBox txtIntention;
protected System.Web.UI.HtmlControls.HtmlInputHidden Relationid;
protected Lorrolio.CRMS.Common.Controls.KYlabel lblDescription;
protected Lorrolio.CRMS.Common.Controls.KYlabel Limitlen;
protected TextBox txtDescription;
protected Lorrolio.CRMS.Common.Controls.KYlabel lblEstdAmount;
protected SandTrap.WebControls.NumberBox txtEstdAmount;
protected Lorrolio.CRMS.Common.Controls.KYlabel lblEstdSuccess;
protected TextBox txtEstdSuccess;
protected Lorrolio.CRMS.Common.Controls.KYRangeValidator KYRange;
protected Lorrolio.CRMS.Common.Controls.KYlabel lblPresentStage;
protected DropDownList ddlPresentStage;
protected Lorrolio.CRMS.Common.Controls.KYlabel KYlabel1;
protected HtmlTableCell trStatus;
protected DropDownList drpStatus;
protected Lorrolio.CRMS.Common.Controls.KYlabel KYlabel3;
protected TextBox txtRemark;
protected HtmlTableRow trRemark;
protected Lorrolio.CRMS.Common.Controls.KYlabel MessageInfo;
protected Lorrolio.CRMS.Common.Controls.KYButton btnSave;
protected Lorrolio.CRMS.Common.Controls.KYButton btnLost;
protected Lorrolio.CRMS.Common.Controls.KYButton btnAppiontment;
protected Lorrolio.CRMS.Common.Controls.KYButton btnnewprice;
protected Lorrolio.CRMS.Common.Controls.KYButton lnkRelateActivity;
protected Lorrolio.CRMS.Common.Controls.KYButton btnClose;
protected HiddenField hfSrKey;
protected HiddenField hfLostWarnMsg;
protected System.Web.UI.HtmlControls.HtmlForm form1;
    /// <summary>
    /// Used only by btnLost_Click to cancel the audit flows of the linked order and contract.
    /// </summary>
    AuditFlowBLL auditFlowBll = new AuditFlowBLL();
    /// <summary>
    /// Setup runs only on the first request; on postbacks the control values come back from view
    /// state and the posted form.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            this.AuthorizationReview(ConstantEnum.UserControl.SALESINFO);
            // Clears any earlier save flag so that a freshly opened page starts out able to save.
            this.ViewState.Remove("hasSave");
            if (Request["op"] == "new")
            {
                // In new mode the Save button appears only for users with the New permission on
                // this screen.
                btnSave.Visible = Authorization.Validate(this.UserInfo.USER_ID, ConstantEnum.UserControl.SALESINFO, ConstantEnum.Operate.New);
            }
            else
            {
                // The edit link reloads this page with op=edit and the same key. The customer name
                // is disabled here, but InitData re-enables it in edit mode while the phase is 0,
                // so this line must run before InitData.
                btnEdit.NavigateUrl = "~/SalesBehavior/OpportunityInfo.aspx?op=edit&key=" + Request["key"];
                txtCustName.Enabled = false;
            }
            // The code lists must be filled before InitData, because ControlCommon selects items
            // in them by value.
            InitMutilLanguage();
            //判断是否能进入该界面
            if (!InitData())
            {
                return;
            }

            if (Request["op"] == "view")
            {
                // The top edit link shows only in view mode, for users with the Edit permission,
                // and only while the record's status is 0.
                bool TopEditVisible = Authorization.Validate(this.UserInfo.USER_ID, ConstantEnum.UserControl.SALESINFO, ConstantEnum.Operate.Edit);
                bool statusVisible = Model.SRF_STATUS == 0;
                if (TopEditVisible)
                {
                    if (statusVisible)
                    {
                        topEditDiv.Visible = true;
                    }
                }
            }



            //客户查询
            ShowModalDialog2(btnSearchCust, "COMMON_LABEL_CUST_SELECT", "CustomerResource/SelectCustomer.aspx?SearchType=single&&isUpdate=y",863,660);

            // Customer-name autocomplete is wired only while the status is 0; keyWhere lists the
            // IDs of the controls the lookup works with.
            if (Model.SRF_STATUS == 0)
            {
                string keyWhere = "'ddlSales','CID','txtCustName','txtContact','txtTel','txtAddr'";
                AutoCompleteAsyn.SetAttribute(txtCustName, CID.ID.ToString(), Required2.ID.ToString(), ConstantEnum.UserControl.SALESINFO, "GetCustName", "CheckCustData", keyWhere);
            }

            // The readOnly attribute is used here instead of the ReadOnly property. With the
            // property, ASP.NET would ignore the posted value. With the attribute, values filled
            // in on the client by the customer lookup still come back on postback.
            txtContact.Attributes["readOnly"] = "readOnly";
            txtAddr.Attributes["readOnly"] = "readOnly";
            txtTel.Attributes["readOnly"] = "readOnly";

            hfLostWarnMsg.Value = GetMutillanguageForScript("SalesOppor_Lost");
            // Every mode, "new" included, needs a key in the query string, because Trim is called
            // on it here and again in InitData.
            string key = Request["key"].Trim();
            // hfSrKey carries the opportunity key across postbacks for btnLost_Click and the
            // dialog buttons; after a new save it holds the generated key.
            hfSrKey.Value = key;
        }
    }


    #region 初始化下拉列表项
    /// <summary>
    /// 初始化下拉列表项
    /// </summary>
    private void InitMutilLanguage()
    {
        UIHelper.BindCodesToDdl(ddlImportLv, "SRF_IMPORTANCE_CD", false);
        UIHelper.BindCodesToDdl(ddlPresentStage, "SRF_PHASE", false);
        UIHelper.BindCodesToDdl(drpStatus, "SRF_STATUS", false);
        
    }
    #endregion
    #region 操作记录对象初始化（包括新建，编辑和查看）
    /// <summary>
    /// 操作记录对象初始化
    /// </summary>
    /// <returns></returns>
    private bool InitData()
    {
        // Returns false only in edit or view mode when the record no longer exists; in new mode it
        // always returns true.
        string key = Request["key"].Trim();

        if (Request["op"] == "new")
        {
            // A new record has no key yet, so related activities cannot be listed and the link is
            // hidden.
            base.CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message");
            lnkRelateActivity.Visible = false;
            // The form is prefilled only when both custkey and saleskey are present; with either
            // one missing it stays empty.
            if (Request["custkey"] != null && Request["saleskey"] != null)
            {
                Model = new OpportunityData();
                CustBLL custBLL = new CustBLL();
                Cust cust = custBLL.SearchCustByKey(Request["custkey"].ToString());
                if (cust != null)
                {
                    CID.Value = cust.CUST_KEY;
                    Model.SRF_CUST_KEY = cust.CUST_KEY;
                    txtCustName.Text = cust.CUS_NM_LINE;
                    // The sales list is bound for this customer first; if saleskey is not among
                    // its items, nothing is selected.
                    UIHelper.BindSalesToDdl(ddlSales, CID.Value);
                    txtContact.Text = cust.ContactMan.CCM_NAME;
                    txtTel.Text = cust.ContactMan.CCM_TEL;
                    txtAddr.Text = cust.CUS_ADDRESS_DETAILS;
                    ListItem li = ddlSales.Items.FindByValue(Request["saleskey"].ToString());
                    if (li != null) li.Selected = true;
                }

            }

        }
        else if (Request["op"] == "edit")
        {
            SetRelateActitiveClick(key);
            LostBtnVisible();
            Model = new OpportunityData();
            // ControlCommon sets Model itself and fills the controls; it returns null when the key
            // is not found.
            Model = ControlCommon(key);
            if (Model != null)
            {
                // Once the phase is past 0, the customer is locked; at phase 0 the name box is
                // enabled again, undoing the disable done in Page_Load.
                if (Model.SRF_PHASE > 0)
                {
                    btnSearchCust.Enabled = false;
                    txtCustName.ReadOnly = true;
                }
                else
                {
                    txtCustName.Enabled = true;
                }
                btnSave.Enabled = true;
                btnClose.Enabled = true;
                base.CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message");
                // Status 0 makes the appointment and quotation buttons available through
                // visiableNew.
                if (Model.SRF_STATUS == 0)
                {
                    //已发送
                    visiableNew(key);
                }
            }
            else
            {
                //跳出
                base.DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                base.ExecuteClientFunction("CloseWindow()");
                return false;
            }
        }
        else
        {
            //如果机会存在
            if (ControlCommon(key) != null)
            {
                SetRelateActitiveClick(key);
                // Disables every control on the page; Close is turned back on after the second
                // disable, so it stays usable.
                UIHelper.ChangeControlsEnable(Page, false);

                btnSave.Visible = false;
                btnSearchCust.Enabled = false;
                ddlSales.Visible = false;

                // In view mode the sales list is hidden, and the manager's name is shown as text
                // instead.
                txtRelationMgr.Style["display"] = "";
                base.CloseConfirm(btnClose, "COMMON_Button_Close", "COMMON_Message_Close", false);
                //去除客户查询
                btnSearchCust.Attributes.Remove("onclick");

                UIHelper.ChangeControlsEnable(Page, false);
                btnClose.Enabled = true;
                if (Model.SRF_STATUS == 0)
                {
                    //已发送
                    visiableNew(key);
                }

                // The Lost button is considered only when neither status nor phase is 2. For
                // example, status 0 with phase 1 shows it to users with the Delete permission.
                if ((Model.SRF_STATUS != 2)&&(Model.SRF_PHASE!=2))
                {
                    LostBtnVisible();
                }
            }
            else
            {
                //跳出
                base.DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                base.ExecuteClientFunction("CloseWindow()");

                return false;
            }

        }

        return true;
    }
    #endregion
    #region 相关活动
    /// <summary>
    /// 相关活动
    /// </summary>
    /// <param name="key"></param>
    private void SetRelateActitiveClick(string key)
    {
        // Opens the related-activity list for this opportunity, passing module id 2 and the key.
        ShowModalDialog2(lnkRelateActivity, "SalesBehavior_RelateActivity", string.Format("SalesBehavior/RelateActivityList.aspx?RelateModuleID={0}&RelateKey={1}", 2, key), 870,620);
    }
    #endregion


    #region 流失按钮进行可见性控制
    /// <summary>
    /// 流失按钮进行可见性控制
    /// </summary>
    private void LostBtnVisible()
    {
        // Only changes the button in view mode, where it shows for users with the Delete
        // permission; in other modes the button keeps whatever state it already has.
        if (Request.QueryString["op"] == "view")
            btnLost.Visible = Authorization.Validate(this.UserInfo.USER_ID, ConstantEnum.UserControl.SALESINFO, ConstantEnum.Operate.Delete);
    }
    #endregion

    #region 将数据填充到控件
    /// <summary>
    /// 将数据填充到控件
    /// </summary>
    /// <param name="key">机会主键</param>
    /// <returns></returns>
    private OpportunityData ControlCommon(string key)
    {
        // Overwrites the shared Model; when nothing is found, no control is touched and null is
        // returned.
        Model = OBL.GetModel(key);

        if (Model != null)
        {
            CustBLL custBLL = new CustBLL();
            Cust cust = custBLL.SearchCustByKey(Model.SRF_CUST_KEY);
            CustContactMan man;

            // If the customer is missing, the customer fields keep their current values.
            if (cust != null)
            {
                man = cust.ContactMan;
                txtCustName.Text = cust.CUS_NM_LINE;
                txtAddr.Text = cust.CUS_ADDRESS_DETAILS;
                CID.Value = cust.CUST_KEY;
                txtContact.Text = man.CCM_NAME;
                txtTel.Text = man.CCM_TEL;

            }
            txtSubject.Text = Model.SRF_SUBJECT;
            txtRelationMgr.Text = Model.EMP_NAME;
            // The sales list is bound only for status 0. For other statuses it may have no items,
            // and the selection below then finds nothing.
            if (Model.SRF_STATUS == 0) UIHelper.BindSalesToDdl(ddlSales, Model.SRF_CUST_KEY);
            drpStatus.Visible = true;
            drpStatus.SelectedValue = Model.SRF_STATUS.ToString();

            ListItem li = ddlSales.Items.FindByValue(Model.SRF_EMP_NO);
            if (li != null) ddlSales.SelectedValue = Model.SRF_EMP_NO;

            txtIntention.Text = Model.SRF_CUST_INTENT;
            txtDescription.Text = Model.SRF_CONTENT;
            txtEstdAmount.Amount = Model.SRF_VALUE_AMT;
            // A probability of 0 is shown as an empty box rather than "0".
            txtEstdSuccess.Text = Model.SRF_PROB_PERCENT == 0 ? "" : Model.SRF_PROB_PERCENT.ToString();
            // Importance is selected only when its code exists in the list; phase is assigned
            // directly.
            li = ddlImportLv.Items.FindByValue(Model.SRF_IMPORTANCE_CD.ToString());
            if (li != null) ddlImportLv.SelectedValue = Model.SRF_IMPORTANCE_CD.ToString().Trim();
            ddlPresentStage.SelectedValue = Model.SRF_PHASE.ToString().Trim();
            txtRemark.Text = Model.SRF_REMARK;
            // The remark row is unhidden only for status 2.
            if (Model.SRF_STATUS.Equals(2))
            {
                trRemark.Style.Remove("display");
            }
        }

        return Model;
    }
    #endregion

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Guards against a second add: after a new save the URL still says op=new, so another
        // click would create a second record with a new key.
        if (ViewState["hasSave"] != null && ViewState["hasSave"].ToString() == "1")
            return;
        // If a required value is missing, the validators run so their messages show, and nothing
        // is saved.
        if (string.IsNullOrEmpty(txtCustName.Text.Trim()) || string.IsNullOrEmpty(txtSubject.Text.Trim()) || string.IsNullOrEmpty(ddlSales.SelectedValue))
        {
            this.Page.Validate();
            return;
        }
        Model = new OpportunityData();

        try
        {
            // A missing op throws here; the catch below turns that into the save-failed message.
            string op = Request.QueryString["op"].ToString().Trim().ToLower();

            // With no customer key or no sales selection, the click does nothing.
            if (CID.Value != "" && ddlSales.SelectedValue != "")
            {
                Model.SRF_CUST_KEY = CID.Value.ToString().Trim();
                CustBLL custbll = new CustBLL();
                // The customer may have been deleted since the form opened; if so, the user is
                // told and the window closes.
                if (custbll.SearchCustByKey(CID.Value.ToString().Trim()) == null)
                {
                    base.DisplayClientMessageByLanKey("COMMON_Message_CustHasDelete");
                    base.ExecuteClientFunction("CloseWindow()");
                    return;
                }
                if (op == "new")
                {
                    // New mode takes a generated key, and the edit link is pointed at it for use
                    // after saving.
                    Model.SRF_KEY = IDGenerator.GetID(ConstantEnum.AutoIDType.SRF_KEY);
                    btnEdit.NavigateUrl = "~/SalesBehavior/OpportunityInfo.aspx?op=edit&key=" + Model.SRF_KEY;
                    topEditDiv.Visible = true;
                }
                else if ((op == "edit") || (op == "view"))
                {
                    Model.SRF_KEY = Request["key"].Trim();
                }
                else
                {
                    return;
                }
                Model.SRF_EMP_NO = ddlSales.SelectedValue;
                Model.SRF_SUBJECT = txtSubject.Text.Trim();
                Model.SRF_CONTENT = txtDescription.Text.ToString().Trim();
                Model.SRF_IMPORTANCE_CD = Method.FixToInt(ddlImportLv.SelectedValue.ToString().Trim());
                Model.SRF_VALUE_AMT =Method.FixToDec(txtEstdAmount.Text.Trim());
                Model.SRF_PROB_PERCENT = Method.FixToInt(txtEstdSuccess.Text.Trim());
                Model.SRF_CUST_INTENT = txtIntention.Text.Trim();
                // These fields are reset on every save, update included, so an update sends status
                // 0, empty remark and default values, and a fresh create user and date, to
                // OBL.Update.
                Model.SRF_STATUS = 0;
                Model.SRF_BY_TYPE = 0;
                Model.SRF_BY_KEY = "";
                Model.SRF_CREATE_BY = this.UserInfo.EMP_EMP_NO;
                Model.SRF_CREATE_DT = System.DateTime.Now;
                Model.SRF_LST_MAINT_BY = this.UserInfo.EMP_EMP_NO;
                Model.SRF_LST_MAINT_DT = System.DateTime.Now;
                Model.SRF_REMARK = "";
                Model.SRF_DEFAULT = "";
                // The phase comes from the list; CheckRecord compares it with the stored phase
                // before an update.
                Model.SRF_PHASE = Method.FixToInt( ddlPresentStage.SelectedValue.ToString().Trim());

                if (op == "new")
                {
                    OBL.Add(Model);
                    hfSrKey.Value = Model.SRF_KEY;
                    // The new key is also kept in Session "TempChanceKey"; setting returnValue
                    // tells the opening dialog that data changed.
                    Session["TempChanceKey"] = Model.SRF_KEY;
                    MessageInfo.Text = GetMutillanguage("COMMON_Message_Save_OK");

                    this.ViewState["hasSave"] = "1";
                    WriteBusinessLog(ConstantEnum.LogClass.SALESINFO, Model.SRF_KEY, this.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.ADD);
                    btnSave.Enabled = false;
                    lnkRelateActivity.Visible = true;
                    visiableNew(Model.SRF_KEY);
                    base.CloseConfirm(btnClose, "COMMON_Button_Close", "COMMON_Cancel_Message", false);
                    // After an add, the form is locked and the hasSave flag blocks further saves
                    // until the page is reopened.
                    UIHelper.ChangeControlsEnable(this, false);
                    base.ExecuteClientFunction("window.returnValue=true");
                    SetRelateActitiveClick(hfSrKey.Value);
                }
                else if ((op == "edit") || (op == "view"))
                {
                    // An update goes ahead only while the stored record has status 0 and its
                    // stored phase equals the selected phase. For example, stored phase 1 with the
                    // list on 2 closes the window without saving.
                    if (!CheckRecord()) return;

                    OBL.Update(Model);
                    MessageInfo.Text = GetMutillanguage("COMMON_Message_Save_OK");
                    base.CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                    btnSave.Enabled = false;
                    UIHelper.ChangeControlsEnable(this, false);
                    // Model.SRF_STATUS was set to 0 above, so the top edit link here depends only
                    // on the Edit permission.
                    topEditDiv.Visible = Authorization.Validate(this.UserInfo.USER_ID, ConstantEnum.UserControl.SALESINFO, ConstantEnum.Operate.Edit) && Model.SRF_STATUS == 0;
                    btnClose.Visible = true;
                    WriteBusinessLog(ConstantEnum.LogClass.SALESINFO, Model.SRF_KEY, this.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.EDIT);
                    visiableNew(Model.SRF_KEY);
                    base.ExecuteClientFunction("window.returnValue=true");
                }

                CustBLL custBll = new CustBLL();
                // After either an add or an update, the customer's active date is moved to now.
                custBll.UpdateActiveDT(System.DateTime.Now, Model.SRF_CUST_KEY);

                btnSearchCust.Enabled = false;
                txtCustName.ReadOnly = true;

                btnLost.Visible = Authorization.Validate(this.UserInfo.USER_ID, ConstantEnum.UserControl.SALESINFO, ConstantEnum.Operate.Delete);
            }
        }
        catch (System.Exception ex)
        {
            MessageInfo.Text = GetMutillanguage("COMMON_Message_Save_Faild");
            WriteExceptionLog(ex);
        }
    }
    #region 新增按钮及打开弹开窗口
    /// <summary>
    /// Each button appears only for users with the New permission on its own module. Outside view
    /// mode it shows only once Save is disabled, which happens after a successful save. Both
    /// dialogs pass the opportunity key as RefKey.
    /// </summary>
    private void visiableNew(string key)
    {
        if (Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.APPOINTMENT, ConstantEnum.Operate.New))
        {
            btnAppiontment.Visible = !btnSave.Enabled;
            if (Request["op"] == "view")
            {
                btnAppiontment.Visible = true;
            }

            ShowModalDialog2(btnAppiontment, "SalesBehavior_Appointment", "SalesBehavior/AppointmentInfo.aspx?op=new&RefKey=" + key, 600, 400);
        }
        if (Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.QUOTATIONS, ConstantEnum.Operate.New))
        {
            btnnewprice.Visible = !btnSave.Enabled;
            if (Request["op"] == "view")
            {
                btnnewprice.Visible = true;
            }
            ShowModalDialog2(btnnewprice, "SalesBehavior_Quotation", "SalesBehavior/QuotationInfo.aspx?op=1&RefKey=" + key, 875,620);
        }
    }
    #endregion

    #region 弹出客户查询页面
    /// <summary>
    /// 弹出客户查询页面
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSearchCust_Click(object sender, ImageClickEventArgs e)
    {
        // The customer dialog leaves its choice in Session "SearchCust"; it is read once and then
        // removed, so a later click cannot reuse a stale choice.
        if (Session["SearchCust"] != null)
        {
            Model = new OpportunityData();
            Cust cust = (Cust)Session["SearchCust"];
            CID.Value = cust.CUST_KEY;
            Model.SRF_CUST_KEY = cust.CUST_KEY;
            txtCustName.Text = cust.CUS_NM_LINE;
            UIHelper.BindSalesToDdl(ddlSales, CID.Value);
            txtContact.Text = cust.ContactMan.CCM_NAME;
            txtTel.Text = cust.ContactMan.CCM_TEL;
            txtAddr.Text = cust.CUS_ADDRESS_DETAILS;

            Session.Remove("SearchCust");
        }
        else
        {
            //客户选择联动
            if (!string.IsNullOrEmpty(CID.Value))
            {
                UIHelper.BindSalesToDdl(ddlSales, CID.Value);
                CustBLL custBLL = new CustBLL();
                Cust cust = custBLL.SearchCustByKey(CID.Value);
                txtContact.Text = cust.ContactMan.CCM_NAME;
                txtTel.Text = cust.ContactMan.CCM_TEL;
            }

        }

        //下拉列表自动选择当前登陆销售代表
        ListItem li = ddlSales.Items.FindByValue(UserInfo.EMP_EMP_NO);
        // The current user is preselected as sales rep when present in the rebound list.
        if (li != null) ddlSales.SelectedValue = UserInfo.EMP_EMP_NO;
    }
    #endregion
    #region 判断当前数据是否有改变
    /// <summary>
    /// 判断当前数据是否有改变
    /// </summary>
    /// <returns></returns>
    private bool CheckRecord()
    {
        // Returns true only when the stored record still exists with status 0 and the same phase
        // as the list; otherwise it shows a message and closes the window.
        Lorrolio.CRMS.Entities.OpportunityData moderChk = new OpportunityData();
        moderChk = OBL.GetModel(Request["key"].Trim());
        if (moderChk != null)
        {
            if ((moderChk.SRF_STATUS != 0) || (moderChk.SRF_PHASE.ToString() != ddlPresentStage.SelectedValue))
            {
                base.DisplayClientMessageByLanKey("COMMON_Message_StateHasChanged");
                base.ExecuteClientFunction("CloseWindow()");
                return false;
            }
            return true;

        }
        else
        {
            base.DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            base.ExecuteClientFunction("CloseWindow()");
            return false;
        }
    }
    #endregion

    #region 流失按钮
    /// <summary>
    /// 流失按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void btnLost_Click(object sender, EventArgs e)
    {
        // Reloads Model and the controls from the key in hfSrKey before acting.
        ControlCommon(hfSrKey.Value);

        string orderKey = OBL.GetOrderKeyByRefKey(hfSrKey.Value);
        if (!string.IsNullOrEmpty(orderKey))
        {
            orderBL orderBll = new orderBL();
            orderData orderData = orderBll.GetModel(orderKey);
            if (orderData != null)
            {

                // If an order refers to this opportunity, its audit is cancelled. If that order
                // has a contract, the contract's audit is cancelled too, with each audit found by
                // its related key and type.
                AUDIT orderAudit = new Lorrolio.CRMS.BLL.FlowAudit.AuditBLL().GetAuditByRelKey(orderKey, 1);
                if (orderAudit != null)
                {
                    auditFlowBll.CancelAudit(orderAudit.AU_KEY);
                }
                if (orderBll.ExistContract(orderKey))
                {
                    string contractKey = orderBll.GetContractKey(orderKey);
                    if (!string.IsNullOrEmpty(contractKey))
                    {
                        AUDIT contractAudit = new Lorrolio.CRMS.BLL.FlowAudit.AuditBLL().GetAuditByRelKey(contractKey, 3);
                        if (contractAudit != null)
                        {

                            auditFlowBll.CancelAudit(contractAudit.AU_KEY);
                        }

                    }
                }
            }
        }

        MessageInfo.Text = GetMutillanguage("SalesOppor_LostSuccess");
        // Marking the page as saved makes btnSave_Click return at once from here on.
        this.ViewState["hasSave"] = "1";
        base.CloseConfirm(btnClose, "COMMON_Button_Close", "COMMON_Cancel_Message", false);
        UIHelper.ChangeControlsEnable(this, false);
        btnSave.Enabled = false;
        btnLost.Enabled = false;
        base.ExecuteClientFunction("window.returnValue=true");
        topEditDiv.Visible = false;
    }
    #endregion
    #region 刷新窗口值
    /// <summary>
    /// 刷新窗口值
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnAppiontment_Click(object sender, EventArgs e)
    {
        // After the appointment or quotation dialog, the controls are reloaded from the store so
        // the form shows the current record.
        ControlCommon(hfSrKey.Value);
    }

    /// <summary>
    /// Same reload as btnAppiontment_Click, for the quotation dialog.
    /// </summary>
    protected void btnnewprice_Click(object sender, EventArgs e)
    {
        ControlCommon(hfSrKey.Value);
    }
    #endregion
}
