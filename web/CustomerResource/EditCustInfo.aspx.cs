/*
 * Loads one customer record, chosen by the custkey query value, into a large form, lets the user
 * edit and save it, and can hand the customer over to the public pool. On the first request
 * Page_Load checks read permission and hides fields and iframes that the field settings or the
 * user's rights exclude. It then binds every code dropdown before BindData selects the stored
 * values, and points each visible child iframe and modal dialog at a page for the same key. The op
 * value picks the mode: view disables the form, while edit keeps it open and may enable the status
 * list. The hidden country, province and city fields carry state in both directions: BindData
 * fills them, BindCountryProvinceCity reads them, and btnAdd_Click saves them. btnAdd_Click copies
 * the controls back onto the stored entity, updates it, reloads it and switches the page to
 * read-only.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.MarketAnalysis;


public partial class CustomerResource_EditCustInfo : PageBase
{
    /// <summary>
    /// Function ID passed to FieldSetBL.GetUnShownList in InitControl. It is the same customer-list
    /// function that Page_Load's permission check uses.
    /// </summary>
    private int ProgID = (int)ConstantEnum.UserControl.CustomerList; //功能ID，对应权限表
    /// <summary>
    /// Customer business object used to load, update and check the record in BindData,
    /// btnAdd_Click, btnMoreEmail_Click and GetCustEmpRelation.
    /// </summary>
    private CustBLL custbll = new CustBLL();
    /// <summary>
    /// Owner business object used by GetEscOwner to list owners and by btnSetPublic_Click to check
    /// and release the current employee's ownership.
    /// </summary>
    private CustOwnerBL cob = new CustOwnerBL();
    /// <summary>
    /// Settings reader used by GetAllowCustNameSame. ChangeCustStatusIsEnable creates its own
    /// SysInfoBL instead of using this field.
    /// </summary>
    private Lorrolio.CRMS.BLL.SystemSetting.SysInfoBL sysInfoBl = new Lorrolio.CRMS.BLL.SystemSetting.SysInfoBL();

    /// <summary>
    /// The one-time setup runs only on the first request. The two event subscriptions at the end
    /// run on every request, because handlers added in code are not kept between requests. Without
    /// them a postback from btnSetPublic or btnMoreEmail would reach no handler.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {
            // Sets the browser readOnly attribute instead of the TextBox.ReadOnly property. The
            // user cannot type in the box, but a value filled in by the selection dialogs' client
            // script is still posted back and accepted on save. With ReadOnly set, ASP.NET would
            // ignore posted changes.
            txtOriginInfo.Attributes["readOnly"] = "readOnly";

            // Without read rights on the customer list, the window is closed on the client and the
            // rest of the setup is skipped, so nothing is bound.
            if (!AuthorizationReview(ConstantEnum.UserControl.CustomerList))
            {
                this.ExecuteClientFunction("CloseWindow()");
                return;
            }
            DictionaryHelper.GetDefault(this.hdnCountry, this.hdnProvince, this.hdnCity);
            if (Request.QueryString["op"] == null) return;

            // Must run before BindData. It hides excluded fields and iframes and fills drpStatus,
            // and BindData later sets drpStatus.SelectedValue, which needs the items to be
            // present.
            InitControl();
            if ((Request["HasOpen"] != null))
            {
                ViewState["HasOpen"] = Request["HasOpen"].ToString();
            }
            if ((Request["op"] == "edit" || Request["op"] == "view"))
            {
                btnEdit.NavigateUrl = "~/CustomerResource/EditCustInfo.aspx?rmdType=&op=edit&custkey=" + Request["custkey"];
            }
            // View mode: the edit bar appears only when the user's relation to this customer
            // passes GetCustEmpRelation. ChangeControlsEnable disables every control on the page,
            // so the close button must be re-enabled after that call. Save is hidden and the
            // search buttons and date boxes are disabled one by one.
            if (Request["op"] == "view")
            {
                topEditDiv.Visible = GetCustEmpRelation();
                this.CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                UIHelper.ChangeControlsEnable(this, false);
                btnClose.Enabled = true;
                btnSave.Visible = false;
                btnSearchCust.Enabled = false;
                btnSearchMarket.Enabled = false;
                txtBirthday.Enabled = false;
                txtAnniversary.Enabled = false;
                // Each sales-record button is shown only when the user may read that module. The
                // same five checks are repeated after a successful save in btnAdd_Click.
                btnAppointment.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SalesAppointment, ConstantEnum.Operate.Read); //预约
                btnVisit.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SalesVisit, ConstantEnum.Operate.Read); //拜访
                btnRequirement.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SalesDemand, ConstantEnum.Operate.Read); //需求
                btnQuotation.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SalesQuotation, ConstantEnum.Operate.Read); //报价
                btnContract.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SalesContract, ConstantEnum.Operate.Read);  //合同
            }
            else
            {
                // Edit mode starts with all sales-record buttons hidden. They appear only after a
                // successful save. The close button becomes a cancel button with a confirmation
                // message.
                this.btnAppointment.Visible = false;
                this.btnVisit.Visible = false;
                this.btnRequirement.Visible = false;
                this.btnQuotation.Visible = false;
                this.btnContract.Visible = false;
                this.CloseConfirm(this.btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
                this.btnClose.Visible = true;
                // May enable the status dropdown, depending on a system setting. It is called only
                // in edit mode, so view mode never enables it.
                ChangeCustStatusIsEnable();
            }

            //联动
            ddlCountry.Attributes["onChange"] = "changeCountry()";
            ddlProvince.Attributes["onChange"] = "changeProvince()";
            ddlCity.Attributes["onChange"] = "changeCity();chkPhone();";
            //初始化下拉列表数据
            InitMuti();

            //检查提醒跳出页面时，如果超过提醒时间，则将推送的提示消息设为无效（后台数据，KEY：提醒设置+操作类型+数据Key）

            if (Request["custkey"] != null)
            {
                // The key is copied into txtCustNo. After this, the save, email-refresh and
                // set-public handlers read the key from this box, not from the query string.
                this.txtCustNo.Text = Request["custkey"].ToString();
                this.BindData(this.txtCustNo.Text);
                // When the page is opened from a reminder (rmdType=1), the opener is told that
                // something changed and the reminder for this employee and customer is removed.
                // The null check reads any request collection, but the comparison reads the query
                // string only.
                if (Request["rmdType"] != null && Request.QueryString["rmdType"].Trim() == "1")
                {
                    //在查看提醒之后，将提醒的消息设置为无效
                    ExecuteClientFunction("window.returnValue = true;");
                    AwokeBL ab = new AwokeBL();
                    ab.RemoveRemind(UserInfo.EMP_EMP_NO, txtCustNo.Text);
                }
                // A child iframe gets a src only when it is still visible after InitControl and
                // AuthorizationIframes, so a hidden iframe never loads its grid page.
                if (ifrContactAvatar.Visible==true)
                {
                    ifrContactAvatar.Attributes["src"] = "ContactAvatarGrid.aspx?custkey=" + Request["custkey"].ToString();
                }
                if (ifrContact.Visible == true)
                {
                    this.ifrContact.Attributes["src"] = "ContactGrid.aspx?custkey=" + Request["custkey"].ToString();
                }
                if (ifrService.Visible == true)
                {
                    this.ifrService.Attributes["src"] = "ServiceGrid.aspx?custkey=" + Request["custkey"].ToString();
                }

                if (ifrCustRecord.Visible == true)
                {
                    this.ifrCustRecord.Attributes["src"] = "RecordGrid.aspx?custkey=" + Request["custkey"].ToString();
                }
                if (ifrCustEmail.Visible == true)
                {
                    this.ifrCustEmail.Attributes["src"] = "RelationCustEmail.aspx?custkey=" + Request["custkey"].ToString();
                }
                if (ifrCustActivity.Visible == true)
                {
                    this.ifrCustActivity.Attributes["src"] = "RelateActivity.aspx?custkey=" + Request["custkey"].ToString();
                }
                if (ifrCommunicate.Visible == true)
                {
                    this.ifrCommunicate.Attributes["src"] = "CommunicateGrid.aspx?custkey=" + Request["custkey"].ToString();
                }
                if (ifrBusiness.Visible == true)
                {
                    this.ifrBusiness.Attributes["src"] = "BusinessGrid.aspx?custkey=" + Request["custkey"].ToString();
                }
                // The related-customer iframe always gets a src, whether or not it is visible.
                // HasOpen=1 is forwarded only when it came in on the first request.
                if ((ViewState["HasOpen"] != null) && (ViewState["HasOpen"].ToString() == "1"))
                {
                    this.ifrRelatonCust.Attributes["src"] = "RelatonCustGrid.aspx?HasOpen=1&custkey=" + Request["custkey"].ToString();
                }
                else
                {
                    this.ifrRelatonCust.Attributes["src"] = "RelatonCustGrid.aspx?custkey=" + Request["custkey"].ToString();
                }
                if (ifrCustSMS.Visible == true)
                {
                    this.ifrCustSMS.Attributes["src"] = "SMSRecordGrid.aspx?custkey=" + Request["custkey"].ToString();
                }

                PageBase.ShowModalDialogClientReturn(btnSearchCust, "COMMON_LABEL_CUST_SELECT", "CustomerResource/SelectCustomer_sub.aspx?SearchType=single&isUpdate=y&filterCust=" + HttpUtility.UrlEncode(Request["custkey"].ToString().Trim()), 863, 660, "hfOrigin|txtOriginInfo");
                PageBase.ShowModalDialogClientReturn(btnSearchMarket, "COMMON_LABEL_MARKET_SELECT", "MarketAnalysis/SelectMarketing_sub.aspx", 835, 610, "hfOrigin|txtOriginInfo");
                // The address, email, owner and phone dialogs each receive the trimmed,
                // URL-encoded key of this customer.
                PageBase.ShowModalDialog2(this.btnAddress, "CustomerResource_Address", "CustomerResource/AddressList.aspx?custkey=" + HttpUtility.UrlEncode(Request["custkey"].ToString().Trim()), 0x2cb, 470, true);
                PageBase.ShowModalDialog2(this.btnMoreEmail, "SystemSetting_Email", "CustomerResource/CustEmailsList.aspx?custkey=" + HttpUtility.UrlEncode(Request["custkey"].ToString().Trim()), 0x2cb, 520, true);
                PageBase.ShowModalDialog2(this.btnEscOwner, "CustomerResource_RelationMgr", "CustomerResource/SalesList.aspx?custkey=" + HttpUtility.UrlEncode(Request["custkey"].ToString().Trim()), 650, 480, true);
                PageBase.ShowModalDialog2(this.btnTel, "CustomerResource_ContactTel", "CustomerResource/ContactTelList.aspx?custkey=" + HttpUtility.UrlEncode(Request["custkey"].ToString().Trim()), 0x1d1, 0x1c9, true);
                // The sales-record dialogs for appointments, visits, requirements, quotations and
                // contracts are attached to the buttons whose visibility was decided above.
                PageBase.ShowModalDialog2(this.btnAppointment, "SMENUFUNC_MENUTEXT_10003_3", "SalesBehavior/AppointmentList_sub.aspx?custkey=" + HttpUtility.UrlEncode(Request["custkey"].ToString().Trim()), 850, 520, true);
                PageBase.ShowModalDialog2(this.btnVisit, "SMENUFUNC_MENUTEXT_10003_4", "SalesBehavior/TrackAndContactList_sub.aspx?custkey=" + HttpUtility.UrlEncode(Request["custkey"].ToString().Trim()), 850, 520, true);
                PageBase.ShowModalDialog2(this.btnRequirement, "SMENUFUNC_MENUTEXT_10003_5", "SalesBehavior/CustomerRequirementList_sub.aspx?custkey=" + HttpUtility.UrlEncode(Request["custkey"].ToString().Trim()), 850, 520, true);
                PageBase.ShowModalDialog2(this.btnQuotation, "SMENUFUNC_MENUTEXT_10003_6", "SalesBehavior/QuotationList_sub.aspx?custkey=" + HttpUtility.UrlEncode(Request["custkey"].ToString().Trim()), 850, 520, true);
                PageBase.ShowModalDialog2(this.btnContract, "SMENUFUNC_MENUTEXT_10003_8", "SalesBehavior/ContractList_sub.aspx?custkey=" + HttpUtility.UrlEncode(Request["custkey"].ToString().Trim()), 850, 550, true);
                // The browser asks for confirmation first. If the user cancels, the client handler
                // returns false and no postback reaches btnSetPublic_Click.
                this.btnSetPublic.OnClientClick = "return confirm('" + MutiLanguageHelper.GetMutillanguage("SalesBehavior_CustSetPublicConfirm") + "');";
                // Configures custEdit to read audit information from table CUST. It uses the
                // create and last-maintenance columns of the row whose CUST_KEY equals this
                // customer's key.
                this.custEdit.LabelStyle = "width:auto;";
                this.custEdit.CreateBy = "CUS_CREATE_BY";
                this.custEdit.CreateDate = "CUS_CREATE_DT";
                this.custEdit.EditBy = "CUS_LST_MAINT_BY";
                this.custEdit.EditDate = "CUS_LST_MAINT_DT";
                this.custEdit.NoField = "CUST_KEY";
                this.custEdit.NoFieldValue = this.txtCustNo.Text;
                this.custEdit.TableName = "CUST";
                this.custEdit.RowType = RowType.Cust;
                // Must run after BindData, because the check reads drpStatus.SelectedValue, which
                // BindData sets from the stored status.
                this.ValidateSetPublicCustButton();
            }
            this.BindCountryProvinceCity(Method.FixToInt(this.hdnCountry.Value), Method.FixToInt(this.hdnProvince.Value), Method.FixToInt(this.hdnCity.Value));
            // The save button first runs the client CheckPhone function with the key and the
            // client IDs of the phone boxes and btnAdd. JavaScriptStringEncode escapes the key so
            // a quote in it does not end the script string early.
            this.btnSave.Attributes["onclick"] = "return CheckPhone('" + HttpUtility.JavaScriptStringEncode(txtCustNo.Text.Trim()) + "','" + txtAreaCode.ClientID + "','" + txtTel.ClientID + "','" + btnAdd.ClientID + "')";
        }
        this.btnSetPublic.Click += new EventHandler(this.btnSetPublic_Click);
        this.btnMoreEmail.Click += new EventHandler(this.btnMoreEmail_Click);

    }

  



    /// <summary>
    /// Can only narrow visibility. An iframe already hidden by InitControl stays hidden. A visible
    /// one stays visible only if AuthorizationReview passes for its function. The contact avatar
    /// and contact grids share the Linkman check. The service grid needs either of two service
    /// functions, so SaleService denied but SaleServiceQuery allowed keeps it shown.
    /// </summary>
    private void AuthorizationIframes()
    {
        if (this.ifrContactAvatar.Visible == true)
        {
            this.ifrContactAvatar.Visible = AuthorizationReview(ConstantEnum.UserControl.Linkman);
        }
        if (this.ifrContact.Visible == true)
        {
            this.ifrContact.Visible = AuthorizationReview(ConstantEnum.UserControl.Linkman);
        }
        if (this.ifrService.Visible == true)
        {
            this.ifrService.Visible = AuthorizationReview(ConstantEnum.UserControl.SaleService) || AuthorizationReview(ConstantEnum.UserControl.SaleServiceQuery);
        }
        if (this.ifrCommunicate.Visible == true)
        {
            this.ifrCommunicate.Visible = AuthorizationReview(ConstantEnum.UserControl.Communicate);
        }
        if (this.ifrCustActivity.Visible == true)
        {
            this.ifrCustActivity.Visible = AuthorizationReview(ConstantEnum.UserControl.CustActivity);
        }
        if (this.ifrBusiness.Visible == true)
        {
            this.ifrBusiness.Visible = AuthorizationReview(ConstantEnum.UserControl.Business);
        }
        if (this.ifrCustEmail.Visible == true)
        {
            this.ifrCustEmail.Visible = AuthorizationReview(ConstantEnum.UserControl.RelateEmail);
        }
        if (this.ifrCustSMS.Visible == true)
        {
            this.ifrCustSMS.Visible = AuthorizationReview(ConstantEnum.UserControl.SMSRecord);
        }
        if (this.ifrCustRecord.Visible == true)
        {
            this.ifrCustRecord.Visible = AuthorizationReview(ConstantEnum.UserControl.CustEventsType);
        }
    }

    /// <summary>
    /// Reloads the stored record and copies its primary email into the form, then sets the window
    /// return value. If the record no longer exists, the box and the return value are left
    /// unchanged.
    /// </summary>
    private void btnMoreEmail_Click(object sender, EventArgs e)
    {
        Cust c = custbll.SearchCustByKey(txtCustNo.Text);
        if (c != null)
        {
            this.txtEmail.Text = c.CUS_EMAIL;
            ExecuteClientFunction("window.returnValue = true;");
        }
    }

    /// <summary>
    /// 判断是否允许重复客户名称
    /// 0:不允许重复
    /// 1:允许重复            
    /// </summary>
    /// <returns>是否允许重复客户名称</returns>
    protected string GetAllowCustNameSame()
    {
        // When the setting row exists, its Sys_Value is returned unchanged. The summary above
        // gives the meanings of 0 and 1. A missing row falls back to "1".
        Lorrolio.CRMS.Entities.SystemSetting.SysInfo sysInfo = this.sysInfoBl.Select(25);
        if (sysInfo != null)
        {
            return sysInfo.Sys_Value;
        }
        return "1";
    }



    /// <summary>
    /// 验证是否允许设为公有客户
    /// </summary>
    private void ValidateSetPublicCustButton()
    {
        // The button is shown only when all three hold: the user has Del rights on SetPublic, the
        // status value is not "1", and the current employee has an owner record for this customer.
        // The nested ifs reduce to permission && !isValidate && isCreate. Example: permission
        // true, status "2", owner found gives visible. Status "1" hides it whatever else holds.
        bool permission = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SetPublic, ConstantEnum.Operate.Del);
        bool isValidate = (this.drpStatus.SelectedValue == "1");
        Lorrolio.CRMS.BLL.CustomerResource.CustOwnerBL coBl = new Lorrolio.CRMS.BLL.CustomerResource.CustOwnerBL();
        CustOwner coEntity = coBl.GetCustOwner(this.txtCustNo.Text.Trim(), this.UserInfo.EMP_EMP_NO);
        bool isCreate = (coEntity == null ? false : true);
        bool isAllow = false;
        if (permission && !isValidate)
        {
            isAllow = true;
            if (!isCreate)
            {
                isAllow = false;
            }
        }
        this.btnSetPublic.Visible = isAllow;
    }

    /// <summary>
    /// 修改时状态栏是否可用
    /// 系统参数配置 (客户修改客户状态可用 sys_info 13)
    /// </summary>
    private void ChangeCustStatusIsEnable()
    {
        // Runs only for op=edit with a key. Missing or unparsable settings leave allowChanged
        // false. bool.TryParse accepts "True" or "false" in any case, but "1" fails and counts as
        // false. This method only ever enables the status dropdown and never disables it.
        if (Request["custkey"] != null && Request["op"] == "edit")
        {

            SysInfo cusChangeStatus = new SysInfoBL().Select((int)ConstantEnum.SysCode.CustChangeStatusIsEnable);
            if (cusChangeStatus != null)
            {

                bool allowChanged;
                bool.TryParse(cusChangeStatus.Sys_Value, out allowChanged);
                if (allowChanged == true)
                {
                    drpStatus.Enabled = true;
                }

            }
        }
    }


    /// <summary>
    ///  客户状态绑定
    /// </summary>
    private void InitControl()
    {
        // The communicate iframe is hidden when no caption language key is found for the
        // communicate field on the customer list.
        FieldSetBL fsBll = new FieldSetBL();
        string comLink = fsBll.GetCaptionLanKey((int)ConstantEnum.UserControl.CustomerList, (int)ConstantEnum.DB_FieldName.Communicate);
        if (string.IsNullOrEmpty(comLink))
        {
            HtmlGenericControl communicateFrame = (HtmlGenericControl)Page.FindControl("ifrCommunicate");
            communicateFrame.Visible = false;
        }
        DataTable unShowWorkFlow = new DataTable();
        //取某一模块下的不显示列后，根据fs_field查pageContext列表中的字段，
        unShowWorkFlow = fsBll.GetUnShownList(ProgID);

        // Each FS_FIELD value names a control. Values starting with "tr" are table rows looked up
        // inside tabInfo and hidden with CSS, so they are still rendered. Any other value is
        // looked up on the page and must be an HtmlGenericControl for the cast to succeed. It gets
        // Visible = false and is not rendered at all. Names that match no control are skipped.
        if ((unShowWorkFlow != null) && (unShowWorkFlow.Rows.Count > 0))
        {

            foreach (DataRow dr in unShowWorkFlow.Rows)
            {
                if (dr["FS_FIELD"].ToString().StartsWith("tr"))
                {
                    HtmlTableRow fieldRow = (HtmlTableRow)tabInfo.FindControl(dr["FS_FIELD"].ToString());
                    if (fieldRow != null)
                    fieldRow.Style["display"] = "none";
                }
                else
                {
                    HtmlGenericControl fieldControl = (HtmlGenericControl)Page.FindControl(dr["FS_FIELD"].ToString());
                    if (fieldControl!=null)
                    {
                        fieldControl.Visible = false;
                    }

                }
            }
        }

        // Runs after the unshown-field pass. Because AuthorizationIframes only narrows visibility,
        // an iframe hidden by either step stays hidden.
        AuthorizationIframes();
        // Status codes are bound here, so drpStatus already holds its items when BindData selects
        // the stored status.
        UIHelper.BindCodesToDdl(this.drpStatus, "CUS_STAT_CD", false);
    }

    /// <summary>
    /// 初始化下拉列表
    /// </summary>
    private void InitMuti()
    {
        //客户类型
        UIHelper.BindCodesToDdl(this.ddlCustType, "CUSTTYPE", false);
        //客户等级
        UIHelper.BindCodesToDdl(this.ddlCustLevel, "CUS_IMPORTANCE_CD", true);
        //性别
        UIHelper.BindCodesToDdl(this.ddlSex, "PER_SEX_CD", true);
        //民族
        UIHelper.BindCodesToDdl(this.ddlNation, "PER_ETHNIC_IND_CD", true);
        //学历
        UIHelper.BindCodesToDdl(this.ddlEducation, "PER_EDUC_LEVEL_CD", true);
        //语言选择
        UIHelper.BindCodesToDdl(this.ddlLan, "LANGUAGE_CD", true);
        //婚姻状态
        UIHelper.BindCodesToDdl(this.ddlMarital, "PER_MARIT_STAT_CD", true);
        //住房情况
        UIHelper.BindCodesToDdl(this.ddlHouse, "HOUSE_CD", true);
        //客户所属行业
        UIHelper.BindCodesToDdl(this.ddlIndustry, "INDUSTRY_CD", true);
        //企业地位
        UIHelper.BindCodesToDdl(this.ddlIndustryStatus, "INDUSTRY_STATUS_CD", true);
        //企业规模
        UIHelper.BindCodesToDdl(this.ddlFirmScale, "FIRM_SCALE", true);
        //客户来源
        UIHelper.BindCodesToDdl(this.ddlOrigin, "CUS_ORIGIN_CD", false);
        //预留字段
        UIHelper.BindCodesToDdl(this.DrpResField1, "ReservedDropDown_1_CD", true);
        UIHelper.BindCodesToDdl(this.DrpResField2, "ReservedDropDown_2_CD", true);
        UIHelper.BindCodesToDdl(this.DrpResField3, "ReservedDropDown_3_CD", true);
        UIHelper.BindCodesToDdl(this.DrpResField4, "ReservedDropDown_4_CD", true);
        UIHelper.BindCodesToDdl(this.DrpResField5, "ReservedDropDown_5_CD", true);
        UIHelper.BindCodesToDdl(this.DrpResField6, "ReservedDropDown_6_CD", true);
        UIHelper.BindCodesToDdl(this.DrpResField7, "ReservedDropDown_7_CD", true);
        UIHelper.BindCodesToDdl(this.DrpResField8, "ReservedDropDown_8_CD", true);
        UIHelper.BindCodesToDdl(this.DrpResField9, "ReservedDropDown_9_CD", true);
        UIHelper.BindCodesToDdl(this.DrpResField10, "ReservedDropDown_10_CD", true);

        // Walks backwards so that removing an item does not shift the items still to be checked.
        // The loop stops at index 1, so the first item is never tested and always kept. Example:
        // with 4 items, indexes 3, 2 and 1 are checked, and each one
        // CheckProductVerRemoveOriginCode rejects is removed.
        for (int itmIndex = ddlOrigin.Items.Count - 1; itmIndex > 0; itmIndex--)
        {
            if (RegisterClientBll.CheckProductVerRemoveOriginCode(ddlOrigin.Items[itmIndex].Value) == false)
            {
                ddlOrigin.Items.Remove(ddlOrigin.Items[itmIndex]);
            }
        }
        txtAreaCode.ToolTip = GetMutillanguage("CustomerResource_AreaCode");
        txtTel.ToolTip = GetMutillanguage("CustomerResource_ContactTel");
        txtCustExtNo.ToolTip = GetMutillanguage("CustomerResource_ExtNo");
    }

    /// <summary>
    /// 绑定国家，省份，城市下拉列表
    /// </summary>
    /// <param name="iCountryID">国家ID</param>
    /// <param name="iProvieceID">省份ID</param>
    /// <param name="iCityID">城市ID</param>
    private void BindCountryProvinceCity(int iCountryID, int iProvieceID, int iCityID)
    {
        //国家
        DictCountryData dtCountry = DictionaryHelper.GetAllCountry();
        // Localizes the country names, binds them, and only then inserts the "none" entry with
        // value "0" at the top, because DataBind replaces the whole item list. The ID to select
        // must match an item value. 0 selects the "none" entry.
        GetMutillanguageDataTable(dtCountry, new string[] { "COUNTRY" });
        ddlCountry.DataTextField = "COUNTRY";
        ddlCountry.DataValueField = "COUNTRY_ID";
        if (dtCountry != null && dtCountry.Tables.Count > 0)
        {
            DataView dv = dtCountry.Tables[0].DefaultView;
            ddlCountry.DataSource = dv.ToTable();
            ddlCountry.DataBind();
        }
        ddlCountry.Items.Insert(0, new ListItem(GetMutillanguage("DICT_COUNTRIES_NONE"), "0"));
        ddlCountry.SelectedValue = iCountryID.ToString();
        //省份
        DictProvinceData provinces = DictionaryHelper.GetProvinceListByCountryID(iCountryID.ToString());
        GetMutillanguageDataTable(provinces, new string[] { "PROVINCE" });
        ddlProvince.DataTextField = "PROVINCE";
        ddlProvince.DataValueField = "PROVINCE_ID";
        if (provinces != null && provinces.Tables.Count > 0)
        {
            DataView provinceView = provinces.Tables[0].DefaultView;
            ddlProvince.DataSource = provinceView.ToTable();
            ddlProvince.DataBind();
        }
        ddlProvince.Items.Insert(0, new ListItem(GetMutillanguage("DICT_PROVINCES_NONE"), "0"));
        ddlProvince.SelectedValue = iProvieceID.ToString();

        //城市
        DictCityData cities = DictionaryHelper.GetCityListByProvinceID(iProvieceID);
        GetMutillanguageDataTable(cities, new string[] { "CITY" });
        ddlCity.DataTextField = "CITY";
        ddlCity.DataValueField = "CITY_ID";
        if (cities != null && cities.Tables.Count > 0)
        {
            DataView cityView = cities.Tables[0].DefaultView;
            // Only cities are sorted by name. Countries and provinces keep the order the data
            // source returns.
            cityView.Sort = "CITY";
            ddlCity.DataSource = cityView.ToTable();
            ddlCity.DataBind();
        }
        ddlCity.Items.Insert(0, new ListItem(GetMutillanguage("DICT_CITIES_NONE"), "0"));
        ddlCity.SelectedValue = iCityID.ToString();
    }

    /// <summary>
    /// 根据客户KEY绑定数据
    /// </summary>
    /// <param name="custKey"></param>
    private void BindData(string custKey)
    {
        // When the record is missing, the page shows the deleted message and closes the window.
        // Otherwise every control is filled and the method returns early. Nullable columns are
        // copied only when they have a value, so a null leaves the control on whatever the list
        // binding selected.
        Cust cust = custbll.SearchCustByKey(custKey);

        if (cust != null)
        {
            // Type, status and origin are selected without a null or membership check, so the
            // stored codes must be present in their bound lists.
            this.ddlCustType.SelectedValue = cust.CUS_TYP_CD.ToString();
            this.txtCustName.Text = cust.CUS_NM_LINE;
            this.hdnCountry.Value = cust.CUS_ADDR_COUNTRY_ID.ToString();
            this.hdnProvince.Value = cust.CUS_ADDR_STATE_ID.ToString();
            this.hdnCity.Value = cust.CUS_ADDR_CITY_ID.ToString();
            this.txtAddress.Text = cust.CUS_ADDR_LINE;
            this.txtZipCode.Text = cust.CUS_ADDR_ZIP_CD;
            this.txtCountryNo.Text = cust.CUS_PHONE_CNTRY;
            this.txtAreaCode.Text = cust.CUS_PHONE_AREA_CD;
            this.txtTel.Text = cust.CUS_PHONE_NO;
            this.txtCustExtNo.Text = cust.CUS_PHONE_EXT;
            this.txtFax.Text = cust.CUS_FAX_NO;
            this.txtEmail.Text = cust.CUS_EMAIL;
            // An importance of 0 or less leaves the level dropdown on its bound default.
            if (cust.CUS_IMPORTANCE_CD > 0)
            {
                this.ddlCustLevel.SelectedValue = cust.CUS_IMPORTANCE_CD.ToString();
            }

            this.txtEscOwner.Text = cust.EMP_NAME;
            // Zero cycle days is shown as an empty box, not as "0".
            txtCycDays.Text = cust.CUS_CONTACT_CYC_DAYS == 0 ? "" : cust.CUS_CONTACT_CYC_DAYS.ToString();
            drpStatus.SelectedValue = cust.CUS_STAT_CD.ToString();
            this.txtRemark.Text = cust.CUS_REMARK;
            txtHomeUrl.Text = cust.CUS_HOME_URL;
            // Stores the closed flag as "True" or "False" from bool.ToString. btnAdd_Click
            // compares it in lower case with "false" to see whether the customer is being closed
            // now.
            this.hidIsClosed.Value = cust.CUS_CLOSE_FG.ToString();
            this.chbIsHidden.Checked = cust.CUS_CLOSE_FG;
            this.ddlOrigin.SelectedValue = cust.CUS_ORIGIN_CD.ToString();
            // Origin details are shown only for codes above 1. On save, code "1" clears the
            // details, and codes "2" and "3" require them.
            if (cust.CUS_ORIGIN_CD > 1)
            {
                this.txtOriginInfo.Text = cust.CUS_ORIGIN_NAME;
                this.hfOrigin.Value = cust.CUS_ORIGIN_INFO;
            }
            this.chkAcceptEmail.Checked = cust.CUS_EMAIL_ACCEPT;
            if (cust.CUS_SEX_CD != null)
            {
                this.ddlSex.SelectedValue = cust.CUS_SEX_CD.ToString();
            }
            if (cust.CUS_BIRTHDAY != null)
            {
                // The {0:d} format prints a short date in the current culture, such as a birthday
                // shown without a time part.
                this.txtBirthday.Text = string.Format("{0:d}", cust.CUS_BIRTHDAY);
            }
            if (cust.CUS_NATION_CD != null)
            {
                this.ddlNation.SelectedValue = cust.CUS_NATION_CD.ToString();
            }
            if (cust.CUS_EDUCATION_CD != null)
            {
                this.ddlEducation.SelectedValue = cust.CUS_EDUCATION_CD.ToString();
            }
            if (cust.CUS_LAN_CD != null)
            {
                this.ddlLan.SelectedValue = cust.CUS_LAN_CD.ToString();
            }
            this.txtDept.Text = cust.CUS_DEPT;
            this.txtPost.Text = cust.CUS_POST;
            if (cust.CUS_MARRITAL_STAT_CD != null)
            {
                this.ddlMarital.SelectedValue = cust.CUS_MARRITAL_STAT_CD.ToString();
            }
            if (cust.CUS_CHILDREN_QTY != null)
            {
                this.txtChildrenQty.Text = cust.CUS_CHILDREN_QTY.ToString();
            }
            if (cust.CUS_REVENUE != null)
            {
                this.txtRevenue.Amount = Method.FixToDec(cust.CUS_REVENUE);
            }
            if (cust.CUS_HOUSE != null)
            {
                this.ddlHouse.SelectedValue = cust.CUS_HOUSE.ToString();
            }
            this.txtHobby.Text = cust.CUS_HOBBY;
            if (cust.CUS_INDUSTRY_CD != null)
            {
                this.ddlIndustry.SelectedValue = cust.CUS_INDUSTRY_CD.ToString();
            }
            if (cust.CUS_INDUSTRY_STATUS_CD != null)
            {
                this.ddlIndustryStatus.SelectedValue = cust.CUS_INDUSTRY_STATUS_CD.ToString();
            }
            if (cust.CUS_FIRM_SCALE != null)
            {
                this.ddlFirmScale.SelectedValue = cust.CUS_FIRM_SCALE.ToString();
            }
            if (cust.CUS_EMP_QTY != null)
            {
                this.txtEmpQty.Text = cust.CUS_EMP_QTY.ToString();
            }
            if (cust.CUS_NET_INCOME != null)
            {
                this.txtNetIncome.Amount = Method.FixToDec(cust.CUS_NET_INCOME);
            }
            if (cust.CUS_TOTAL_OUTPUT != null)
            {
                this.txtTotalOutput.Amount = Method.FixToDec(cust.CUS_TOTAL_OUTPUT);
            }
            if (cust.CUS_PROPERTY != null)
            {
                this.txtProperty.Amount = Method.FixToDec(cust.CUS_PROPERTY);
            }
            this.txtOpenBank.Text = cust.CUS_OPEN_BANK;
            this.txtBankCount.Text = cust.CUS_BANK_ACCOUNT;
            if (cust.CUS_ANNIVERSARY != null)
            {
                this.txtAnniversary.Text = string.Format("{0:d}", cust.CUS_ANNIVERSARY);
            }

            this.txtResField1.Text = cust.CUS_RES_FLD_1;
            this.txtResField2.Text = cust.CUS_RES_FLD_2;
            this.txtResField3.Text = cust.CUS_RES_FLD_3;
            this.txtResField4.Text = cust.CUS_RES_FLD_4;
            this.txtResField5.Text = cust.CUS_RES_FLD_5;
            this.txtResField6.Text = cust.CUS_RES_FLD_6;
            this.txtResField7.Text = cust.CUS_RES_FLD_7;
            this.txtResField8.Text = cust.CUS_RES_FLD_8;
            this.txtResField9.Text = cust.CUS_RES_FLD_9;
            this.txtResField10.Text = cust.CUS_RES_FLD_10;
            this.txtResField11.Text = cust.CUS_RES_FLD_11;
            this.txtResField12.Text = cust.CUS_RES_FLD_12;
            this.txtResField13.Text = cust.CUS_RES_FLD_13;
            this.txtResField14.Text = cust.CUS_RES_FLD_14;
            this.txtResField15.Text = cust.CUS_RES_FLD_15;
            if (cust.CUS_RESDATE_FLD_1 != null)
            {
                this.txtResDateField1.Text = string.Format("{0:d}", cust.CUS_RESDATE_FLD_1);
            }
            if (cust.CUS_RESDATE_FLD_2 != null)
            {
                this.txtResDateField2.Text = string.Format("{0:d}", cust.CUS_RESDATE_FLD_2);
            }
            if (cust.CUS_RESDATE_FLD_3 != null)
            {
                this.txtResDateField3.Text = string.Format("{0:d}", cust.CUS_RESDATE_FLD_3);
            }
            if (cust.CUS_RESDATE_FLD_4 != null)
            {
                this.txtResDateField4.Text = string.Format("{0:d}", cust.CUS_RESDATE_FLD_4);
            }
            if (cust.CUS_RESDATE_FLD_5 != null)
            {
                this.txtResDateField5.Text = string.Format("{0:d}", cust.CUS_RESDATE_FLD_5);
            }
            if (cust.CUS_RESDROPDOWN_FLD_1 != null)
            {
                // Each reserved dropdown value is applied only if the bound list contains it, so a
                // code that was removed from the list leaves the default selection instead of
                // failing.
                if (this.DrpResField1.Items.FindByValue(cust.CUS_RESDROPDOWN_FLD_1.ToString()) != null)
                {
                    this.DrpResField1.SelectedValue = cust.CUS_RESDROPDOWN_FLD_1.ToString();
                }
            }
            if (cust.CUS_RESDROPDOWN_FLD_2 != null)
            {
                if (this.DrpResField2.Items.FindByValue(cust.CUS_RESDROPDOWN_FLD_2.ToString()) != null)
                {
                    this.DrpResField2.SelectedValue = cust.CUS_RESDROPDOWN_FLD_2.ToString();
                }
            }
            if (cust.CUS_RESDROPDOWN_FLD_3 != null)
            {
                if (this.DrpResField3.Items.FindByValue(cust.CUS_RESDROPDOWN_FLD_3.ToString()) != null)
                {
                    this.DrpResField3.SelectedValue = cust.CUS_RESDROPDOWN_FLD_3.ToString();
                }
            }
            if (cust.CUS_RESDROPDOWN_FLD_4 != null)
            {
                if (this.DrpResField4.Items.FindByValue(cust.CUS_RESDROPDOWN_FLD_4.ToString()) != null)
                {
                    this.DrpResField4.SelectedValue = cust.CUS_RESDROPDOWN_FLD_4.ToString();
                }
            }
            if (cust.CUS_RESDROPDOWN_FLD_5 != null)
            {
                if (this.DrpResField5.Items.FindByValue(cust.CUS_RESDROPDOWN_FLD_5.ToString()) != null)
                {
                    this.DrpResField5.SelectedValue = cust.CUS_RESDROPDOWN_FLD_5.ToString();
                }
            }
            if (cust.CUS_RESDROPDOWN_FLD_6 != null)
            {
                if (this.DrpResField6.Items.FindByValue(cust.CUS_RESDROPDOWN_FLD_6.ToString()) != null)
                {
                    this.DrpResField6.SelectedValue = cust.CUS_RESDROPDOWN_FLD_6.ToString();
                }
            }
            if (cust.CUS_RESDROPDOWN_FLD_7 != null)
            {
                if (this.DrpResField7.Items.FindByValue(cust.CUS_RESDROPDOWN_FLD_7.ToString()) != null)
                {
                    this.DrpResField7.SelectedValue = cust.CUS_RESDROPDOWN_FLD_7.ToString();
                }
            }
            if (cust.CUS_RESDROPDOWN_FLD_8 != null)
            {
                if (this.DrpResField8.Items.FindByValue(cust.CUS_RESDROPDOWN_FLD_8.ToString()) != null)
                {
                    this.DrpResField8.SelectedValue = cust.CUS_RESDROPDOWN_FLD_8.ToString();
                }
            }
            if (cust.CUS_RESDROPDOWN_FLD_9 != null)
            {
                if (this.DrpResField9.Items.FindByValue(cust.CUS_RESDROPDOWN_FLD_9.ToString()) != null)
                {
                    this.DrpResField9.SelectedValue = cust.CUS_RESDROPDOWN_FLD_9.ToString();
                }
            }
            if (cust.CUS_RESDROPDOWN_FLD_10 != null)
            {
                if (this.DrpResField10.Items.FindByValue(cust.CUS_RESDROPDOWN_FLD_10.ToString()) != null)
                {
                    this.DrpResField10.SelectedValue = cust.CUS_RESDROPDOWN_FLD_10.ToString();
                }
            }

            // DateTime.MinValue marks a missing first-transaction date and is shown as blank. The
            // last-transaction date below is treated the same way.
            if (cust.CUS_SINCE_DT == DateTime.MinValue)
            { this.txtFirstSince.Text = ""; }
            else
            { this.txtFirstSince.Text = cust.CUS_SINCE_DT.ToShortDateString(); }

            if (cust.CUS_LST_TRANS_DT == DateTime.MinValue)
            { this.txtLstSince.Text = ""; }
            else
            { this.txtLstSince.Text = cust.CUS_LST_TRANS_DT.ToShortDateString(); }
            // The name key is kept in a hidden field and written back unchanged by btnAdd_Click.
            this.hdnCustNameKey.Value = cust.CUS_NAME_KEY;
            // Replaces the EMP_NAME text set above with the full list of owners from the owner
            // table.
            GetEscOwner(); //显示客户主管
            return;
        }
 
        this.DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
        this.ExecuteClientFunction("CloseWindow()");

    }
    private void GetEscOwner()
    {
        // Joins the owner names with ";" and trims the trailing separator. Example: owners A and B
        // give "A;B". An empty list gives an empty box. TrimEnd also strips any semicolons a last
        // name itself ends with.
        List<CustOwner> lstOwner = cob.GetCustOwnerEmpInfoList(txtCustNo.Text);
        StringBuilder sb = new StringBuilder();
        foreach (CustOwner owner in lstOwner)
        {
            sb.Append(owner.CER_EMP_NAME + ";");
        }
        this.txtEscOwner.Text = sb.ToString().TrimEnd(';');
    }
    /// <summary>
    /// Save handler. It stops silently when validators fail, when the user lacks read rights or the
    /// customer relation check fails, or when the required-field helper flags the name or phone
    /// box.
    /// </summary>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        //公用判断
        if (Page.IsValid == false) return;
        if (!AuthorizationReview(ConstantEnum.UserControl.CustomerList) || !GetCustEmpRelation()) return;
        if (UIHelper.CheckIsNullOrEmpty(txtCustName, txtTel)) return;
        // Origins "2" and "3" need origin details. The custom validator CValid1 is marked invalid
        // so that its message appears, and nothing is saved.
        if (ddlOrigin.SelectedValue =="2" || ddlOrigin.SelectedValue == "3")
        {
            if (string.IsNullOrEmpty(this.txtOriginInfo.Text.Trim()))
            {
                this.CValid1.IsValid = false;
                return;
            }
        }
        // Starts from the stored entity and overwrites it from the controls, so columns not shown
        // on this form keep their stored values. If the record is gone, the page shows the deleted
        // message and closes.
        Cust cus = custbll.SearchCustByKey(this.txtCustNo.Text.Trim());
        if (cus != null)
        {
            cus.CUS_TYP_CD = Method.FixToInt(this.ddlCustType.SelectedValue);
            cus.CUST_KEY = this.txtCustNo.Text.Trim();
            cus.CUS_NM_LINE = this.txtCustName.Text.Trim();
            // The location is saved from the hidden fields, not from the dropdowns, so the client
            // cascade handlers must keep the hidden fields in step with the lists.
            cus.CUS_ADDR_COUNTRY_ID = Method.FixToInt(this.hdnCountry.Value);
            cus.CUS_ADDR_STATE_ID = Method.FixToInt(this.hdnProvince.Value);
            cus.CUS_ADDR_CITY_ID = Method.FixToInt(this.hdnCity.Value);
            cus.CUS_ADDR_LINE = this.txtAddress.Text.Trim();
            cus.CUS_ADDR_ZIP_CD = this.txtZipCode.Text.Trim();
            cus.CUS_PHONE_CNTRY = this.txtCountryNo.Text.Trim();
            cus.CUS_PHONE_AREA_CD = this.txtAreaCode.Text.Trim();
            cus.CUS_PHONE_NO = this.txtTel.Text.Trim();
            cus.CUS_PHONE_EXT = this.txtCustExtNo.Text.Trim();
            cus.CUS_FAX_NO = this.txtFax.Text.Trim();
            cus.CUS_EMAIL = this.txtEmail.Text.Trim();
            cus.CUS_IMPORTANCE_CD = Method.FixToInt(this.ddlCustLevel.SelectedValue);
            cus.CUS_CONTACT_CYC_DAYS = Method.FixToInt(this.txtCycDays.Text);
            cus.CUS_HOME_URL = this.txtHomeUrl.Text.Trim();
            cus.CUS_REMARK = this.txtRemark.Text.Trim();
            cus.CUS_NAME_KEY = this.hdnCustNameKey.Value.Trim();
            cus.CUS_ORIGIN_CD = Method.FixToInt(ddlOrigin.SelectedValue);
            cus.CUS_STAT_CD = Method.FixToInt(this.drpStatus.SelectedValue);
            // Origin info is cleared for origin "1" and otherwise taken from the hidden value the
            // selection dialogs set.
            if (ddlOrigin.SelectedValue != "1")
            {
                cus.CUS_ORIGIN_INFO =  this.hfOrigin.Value;
            }
            else
            {
                cus.CUS_ORIGIN_INFO = "";
            }
            // The closer and close time are stamped only when the stored flag was false and the
            // box is now checked. In every other case CUS_CLOSE_BY is blanked, including a
            // customer that was already closed and stays closed. CUS_CLOSE_DT is not touched in
            // that branch. Example: stored False, checked gives a stamp. Stored True, checked
            // gives a blank closer.
            if (hidIsClosed.Value.ToLower() == "false" && chbIsHidden.Checked == true)
            {
                cus.CUS_CLOSE_BY = UserInfo.EMP_EMP_NO;
                cus.CUS_CLOSE_DT = System.DateTime.Now;
            }
            else
            {
                cus.CUS_CLOSE_BY = "";
            }
            cus.CUS_CLOSE_FG = chbIsHidden.Checked;
            cus.CUS_EMAIL_ACCEPT = chkAcceptEmail.Checked;
            // For each optional field, an empty selection or text saves null. Anything else is
            // converted to the column's type.
            if (!string.IsNullOrEmpty(this.ddlSex.SelectedValue))
                cus.CUS_SEX_CD = Method.FixToInt(this.ddlSex.SelectedValue);
            else
                cus.CUS_SEX_CD = null;
            if (!string.IsNullOrEmpty(this.txtBirthday.Text.Trim()))
                cus.CUS_BIRTHDAY = Method.FixToDateTime(this.txtBirthday.Text.Trim());
            else
                cus.CUS_BIRTHDAY = null;
            if (!string.IsNullOrEmpty(this.ddlNation.SelectedValue))
                cus.CUS_NATION_CD = Method.FixToInt(this.ddlNation.SelectedValue);
            else
                cus.CUS_NATION_CD = null;
            if (!string.IsNullOrEmpty(this.ddlEducation.SelectedValue))
                cus.CUS_EDUCATION_CD = Method.FixToInt(this.ddlEducation.SelectedValue);
            else
                cus.CUS_EDUCATION_CD = null;
            if (!string.IsNullOrEmpty(this.ddlLan.SelectedValue))
                cus.CUS_LAN_CD = Method.FixToInt(this.ddlLan.SelectedValue);
            else
                cus.CUS_LAN_CD = null;
            cus.CUS_DEPT = this.txtDept.Text.Trim();
            cus.CUS_POST = this.txtPost.Text.Trim();
            if (!string.IsNullOrEmpty(this.ddlMarital.SelectedValue))
                cus.CUS_MARRITAL_STAT_CD = Method.FixToInt(this.ddlMarital.SelectedValue);
            else
                cus.CUS_MARRITAL_STAT_CD = null;
            if (!string.IsNullOrEmpty(this.txtChildrenQty.Text))
                cus.CUS_CHILDREN_QTY = Method.FixToInt(this.txtChildrenQty.Text);
            else
                cus.CUS_CHILDREN_QTY = null;
            if (!string.IsNullOrEmpty(this.txtRevenue.Text))
                cus.CUS_REVENUE = this.txtRevenue.Amount;
            else
                cus.CUS_REVENUE = null;
            if (!string.IsNullOrEmpty(this.ddlHouse.SelectedValue))
                cus.CUS_HOUSE = Method.FixToInt(this.ddlHouse.SelectedValue);
            else
                cus.CUS_HOUSE = null;
            cus.CUS_HOBBY = this.txtHobby.Text.Trim();
            if (!string.IsNullOrEmpty(this.ddlIndustry.SelectedValue))
                cus.CUS_INDUSTRY_CD = Method.FixToInt(this.ddlIndustry.SelectedValue);
            else
                cus.CUS_INDUSTRY_CD = null;
            if (!string.IsNullOrEmpty(this.ddlIndustryStatus.SelectedValue))
                cus.CUS_INDUSTRY_STATUS_CD = Method.FixToInt(this.ddlIndustryStatus.SelectedValue);
            else
                cus.CUS_INDUSTRY_STATUS_CD = null;
            if (!string.IsNullOrEmpty(this.ddlFirmScale.SelectedValue))
                cus.CUS_FIRM_SCALE = Method.FixToInt(this.ddlFirmScale.SelectedValue);
            else
                cus.CUS_FIRM_SCALE = null;
            if (!string.IsNullOrEmpty(this.txtEmpQty.Text.Trim()))
                cus.CUS_EMP_QTY = Method.FixToInt(this.txtEmpQty.Text.Trim());
            else
                cus.CUS_EMP_QTY = null;
            if (!string.IsNullOrEmpty(this.txtNetIncome.Text.Trim()))
                cus.CUS_NET_INCOME = Method.FixToDec(this.txtNetIncome.Amount);
            else
                cus.CUS_NET_INCOME = null;
            if (!string.IsNullOrEmpty(this.txtTotalOutput.Text.Trim()))
                cus.CUS_TOTAL_OUTPUT = Method.FixToDec(this.txtTotalOutput.Amount);
            else
                cus.CUS_TOTAL_OUTPUT = null;
            if (!string.IsNullOrEmpty(this.txtProperty.Text.Trim()))
                cus.CUS_PROPERTY = Method.FixToDec(this.txtProperty.Amount);
            else
                cus.CUS_PROPERTY = null;
            cus.CUS_OPEN_BANK = this.txtOpenBank.Text.Trim();
            cus.CUS_BANK_ACCOUNT = this.txtBankCount.Text.Trim();
            if (!string.IsNullOrEmpty(this.txtAnniversary.Text.Trim()))
                cus.CUS_ANNIVERSARY = Method.FixToDateTime(this.txtAnniversary.Text.Trim());
            else
                cus.CUS_ANNIVERSARY = null;
            // Reserved text fields are saved trimmed. Empty boxes save empty strings, not nulls.
            cus.CUS_RES_FLD_1 = this.txtResField1.Text.Trim();
            cus.CUS_RES_FLD_2 = this.txtResField2.Text.Trim();
            cus.CUS_RES_FLD_3 = this.txtResField3.Text.Trim();
            cus.CUS_RES_FLD_4 = this.txtResField4.Text.Trim();
            cus.CUS_RES_FLD_5 = this.txtResField5.Text.Trim();
            cus.CUS_RES_FLD_6 = this.txtResField6.Text.Trim();
            cus.CUS_RES_FLD_7 = this.txtResField7.Text.Trim();
            cus.CUS_RES_FLD_8 = this.txtResField8.Text.Trim();
            cus.CUS_RES_FLD_9 = this.txtResField9.Text.Trim();
            cus.CUS_RES_FLD_10 = this.txtResField10.Text.Trim();
            cus.CUS_RES_FLD_1 = this.txtResField1.Text.Trim();
            cus.CUS_RES_FLD_2 = this.txtResField2.Text.Trim();
            cus.CUS_RES_FLD_3 = this.txtResField3.Text.Trim();
            cus.CUS_RES_FLD_4 = this.txtResField4.Text.Trim();
            cus.CUS_RES_FLD_5 = this.txtResField5.Text.Trim();
            cus.CUS_RES_FLD_6 = this.txtResField6.Text.Trim();
            cus.CUS_RES_FLD_7 = this.txtResField7.Text.Trim();
            cus.CUS_RES_FLD_8 = this.txtResField8.Text.Trim();
            cus.CUS_RES_FLD_9 = this.txtResField9.Text.Trim();
            cus.CUS_RES_FLD_10 = this.txtResField10.Text.Trim();
            cus.CUS_RES_FLD_11 = this.txtResField11.Text.Trim();
            cus.CUS_RES_FLD_12 = this.txtResField12.Text.Trim();
            cus.CUS_RES_FLD_13 = this.txtResField13.Text.Trim();
            cus.CUS_RES_FLD_14 = this.txtResField14.Text.Trim();
            cus.CUS_RES_FLD_15 = this.txtResField15.Text.Trim();
            if (!string.IsNullOrEmpty(this.txtResDateField1.Text.Trim()))
                cus.CUS_RESDATE_FLD_1 = Method.FixToDateTime(this.txtResDateField1.Text.Trim());
            else
                cus.CUS_RESDATE_FLD_1 = null;
            if (!string.IsNullOrEmpty(this.txtResDateField2.Text.Trim()))
                cus.CUS_RESDATE_FLD_2 = Method.FixToDateTime(this.txtResDateField2.Text.Trim());
            else
                cus.CUS_RESDATE_FLD_2 = null;
            if (!string.IsNullOrEmpty(this.txtResDateField3.Text.Trim()))
                cus.CUS_RESDATE_FLD_3 = Method.FixToDateTime(this.txtResDateField3.Text.Trim());
            else
                cus.CUS_RESDATE_FLD_3 = null;
            if (!string.IsNullOrEmpty(this.txtResDateField4.Text.Trim()))
                cus.CUS_RESDATE_FLD_4 = Method.FixToDateTime(this.txtResDateField4.Text.Trim());
            else
                cus.CUS_RESDATE_FLD_4 = null;
            if (!string.IsNullOrEmpty(this.txtResDateField5.Text.Trim()))
                cus.CUS_RESDATE_FLD_5 = Method.FixToDateTime(this.txtResDateField5.Text.Trim());
            else
                cus.CUS_RESDATE_FLD_5 = null;
            // Unlike the optional fields above, the reserved dropdowns are always passed through
            // FixToInt and are never set to null, even when nothing is selected.
            cus.CUS_RESDROPDOWN_FLD_1 = Method.FixToInt(this.DrpResField1.SelectedValue);
            cus.CUS_RESDROPDOWN_FLD_2 = Method.FixToInt(this.DrpResField2.SelectedValue);
            cus.CUS_RESDROPDOWN_FLD_3 = Method.FixToInt(this.DrpResField3.SelectedValue);
            cus.CUS_RESDROPDOWN_FLD_4 = Method.FixToInt(this.DrpResField4.SelectedValue);
            cus.CUS_RESDROPDOWN_FLD_5 = Method.FixToInt(this.DrpResField5.SelectedValue);
            cus.CUS_RESDROPDOWN_FLD_6 = Method.FixToInt(this.DrpResField6.SelectedValue);
            cus.CUS_RESDROPDOWN_FLD_7 = Method.FixToInt(this.DrpResField7.SelectedValue);
            cus.CUS_RESDROPDOWN_FLD_8 = Method.FixToInt(this.DrpResField8.SelectedValue);
            cus.CUS_RESDROPDOWN_FLD_9 = Method.FixToInt(this.DrpResField9.SelectedValue);
            cus.CUS_RESDROPDOWN_FLD_10 = Method.FixToInt(this.DrpResField10.SelectedValue);
            // Records the current employee as the last maintainer and the current time as the
            // activity date.
            cus.CUS_LST_MAINT_BY = UserInfo.EMP_EMP_NO;
            cus.CUS_LST_ACTIVITY_DT = System.DateTime.Now;
            // On success the page rechecks the set-public button, because the status may have
            // changed. It logs the change, reloads the record from storage so the form shows what
            // was saved, and signals the opener. It then switches to the read-only layout: close
            // button, save disabled, sales buttons by permission, all controls disabled and the
            // edit bar shown.
            if (custbll.Update(cus))
            {
                ValidateSetPublicCustButton();
                this.lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                LogHelper.WriteBusinessLog(ConstantEnum.LogClass.Cust, cus.CUST_KEY, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Modify);
                BindData(cus.CUST_KEY);
                ExecuteClientFunction("window.returnValue = true;");
                this.btnClose.Visible = true;
                CloseConfirm(this.btnClose, "COMMON_Button_Close", "", false);
                this.btnSave.Enabled = false;
                btnAppointment.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SalesAppointment, ConstantEnum.Operate.Read); //预约
                btnVisit.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SalesVisit, ConstantEnum.Operate.Read); //拜访
                btnRequirement.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SalesDemand, ConstantEnum.Operate.Read); //需求
                btnQuotation.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SalesQuotation, ConstantEnum.Operate.Read); //报价
                btnContract.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SalesContract, ConstantEnum.Operate.Read);  //合同
                UIHelper.ChangeControlsEnable(this, false);
                topEditDiv.Visible = true;
                // For op=view the controls that view-mode setup handles one by one are set again
                // after the page-wide disable.
                if (Request["op"].ToString() == "view")
                {
                    btnClose.Enabled = true;
                    btnSave.Enabled = false;
                    btnSearchCust.Enabled = false;
                    btnSearchMarket.Enabled = false;
                    txtBirthday.Enabled = false;
                    txtAnniversary.Enabled = false;
                }
            }
            else
            {
                // On failure only the message changes, and the form stays editable for another
                // try.
                this.lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
            }

        }
        else
        {
            this.DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            this.ExecuteClientFunction("CloseWindow()");
        }

    }

    /// <summary>
    /// Returns true when the session does not already hold this key under __XsellCustKey and the
    /// promotion query returns rows for this customer. When the session already matches, it returns
    /// false without querying.
    /// </summary>
    private bool IsShowXsell()
    {
        string CustKey = Request["custkey"].ToString();
        //Xsell名单不在当前Session中处理时，需要返回“true”执行Xsell名单分配；否则返回false则不弹出Xsell名单分配的窗口
        if (this.Session["__XsellCustKey"] == null || this.Session["__XsellCustKey"].ToString() != CustKey)
        {
            PromotionBL bl = new PromotionBL();
            DataTable dt = bl.GetXsellByCustKey(CustKey);
            if (dt.Rows.Count > 0)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 判断权限控制
    /// </summary>
    /// <param name="function">模块</param>
    public bool AuthorizationReview(ConstantEnum.UserControl function)
    {
        if (UserInfo != null)
        {
            if (!(RegisterClientBll.CheckProductVerFunction(function)))
            {
                return false;
            }
            else
            {
                if (!(Authorization.Validate(UserInfo.USER_ID, function, ConstantEnum.Operate.Read)))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Works only when the current employee already owns this customer. If SetCustToPublic
    /// succeeds, the page removes that employee's reminder for the customer, writes a log entry,
    /// updates the modify date and closes the window. If SetCustToPublic fails, the delete message
    /// is shown and the method returns. If the employee owns no record, isDone stays false and the
    /// save-failed message is shown.
    /// </summary>
    private void btnSetPublic_Click(object sender, EventArgs e)
    {
        #region 设为公海客户
        string CustKey = txtCustNo.Text.Trim();

        CustOwner coEntity = new CustOwner();
        coEntity.CER_CUST_KEY = CustKey;
        coEntity.CER_EMP_NO = this.UserInfo.EMP_EMP_NO;
        bool isDone = false;

        bool isExist = cob.CheckExists(coEntity);

        if (isExist)
        {
            bool isSuccess = cob.SetCustToPublic(coEntity);

            if (isSuccess)
            {
                isDone = true;
                //删除提醒
                AwokeBL ab = new AwokeBL();
                ab.RemoveRemind(coEntity.CER_EMP_NO, coEntity.CER_CUST_KEY);
                WriteBusinessLog(ConstantEnum.LogClass.SetPublicCust, coEntity.CER_CUST_KEY, ConstantEnum.LogEditType.Del);
            }
            else
            {
                DisplayClientMessageByLanKey("COMMON_Validate_DeleteMsg");
                return;
            }

        }

        if (isDone)
        {
            #region 客户默认引用
            CustBLL custBll = new CustBLL();
            //更新修改日期
            custBll.UpdateModifyDT(CustKey, this.UserInfo.EMP_EMP_NO);
            #endregion
           
            this.ExecuteClientFunction("CloseWindow()");
        }
        else
        {
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
            // Re-enables the element with id btnAdd in the browser so the user can act again after
            // the failure.
            ExecuteClientFunction(" document.getElementById('btnAdd').disabled = false;");
        }
        #endregion
    }


    /// <summary>
    /// 验证客户有权限，否则不允许编辑
    /// </summary>
    /// <returns></returns>
    protected bool GetCustEmpRelation()
    {
        // Looks up this employee's relation code to the customer. The second character of
        // AuthorizationForCust() is passed with it to CheckCustAuth. Example: a value of "xYz"
        // passes "Y". Substring needs that string to have at least two characters.
        string CustKey = Method.FixToString(Request["custkey"]);
        int RelationId = custbll.GetCustEmpRel(CustKey, this.UserInfo.EMP_EMP_NO);
        return base.CheckCustAuth(base.AuthorizationForCust().Substring(1, 1), RelationId);
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
    }
}
