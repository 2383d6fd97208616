/*
 * Builds the form for creating a new customer record together with its first contact person. On
 * the first request Page_Load checks rights, fills the SMS and e-mail receive-type checkbox lists
 * from system settings, binds the code dropdowns, hides rows listed in the field settings, picks
 * default country, province and city ids, and prefills the phone from the CallNum query string.
 * btnSave and btnSaveAndNew both hand btnAdd's client id and a flag of '0' or '1' to the client
 * function CheckPhone. On the server, btnAdd_Click reads hfNewFG and calls DoSave, which validates
 * the input, builds a Cust with an attached CustContactMan and passes it to NewCust. After a
 * successful insert DoSave sets ViewState "hasSave", so a later postback of the same page returns
 * before inserting again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.Entities.SystemSetting;

public partial class CustomerResource_NewCustInfo : PageBase
{
    /// <summary>
    /// Field settings are looked up under the customer list's id, not NewCustInfo's, so the rows
    /// hidden here follow the customer list's configuration.
    /// </summary>
    private int ProgID = (int)ConstantEnum.UserControl.CustomerList;
    private CustBLL custbll = new CustBLL();
    private SysInfoBL sysInfoBl = new SysInfoBL();

    protected void Page_Load(object sender, EventArgs e)
    {
        // An expiry of -1 marks the response as already expired, so the browser does not show a
        // cached copy of the form.
        Response.Expires = -1;
        // All setup runs only on the first request; on postbacks the dropdown items, checkbox
        // items and client attributes come back from ViewState.
        if (!IsPostBack)
        {
            BindSmsSettings();
            txtOriginInfo.Attributes["readOnly"] = "readOnly";
            AuthorizationReview(ConstantEnum.UserControl.NewCustInfo);
            ViewState.Remove("hasSave");
            // The Save button is shown only to users who hold the Add right on this page.
            btnSave.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.NewCustInfo, ConstantEnum.Operate.Add);
            CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
            InitInfo();
            ddlCountry.Attributes["onChange"] = "changeCountry()";
            ddlProvince.Attributes["onChange"] = "changeProvince()";
            ddlCity.Attributes["onChange"] = "changeCity();chkPhone();";
            // The trailing '0' or '1' is the only difference between the two buttons' scripts and
            // marks plain save versus save-and-new.
            btnSave.Attributes["onclick"] = "return CheckPhone('','" + txtAreaCode.ClientID + "','" + txtTel.ClientID + "','" + btnAdd.ClientID + "','0')";
            btnSaveAndNew.Attributes["onclick"] = "return CheckPhone('','" + txtAreaCode.ClientID + "','" + txtTel.ClientID + "','" + btnAdd.ClientID + "','1')";
            UIHelper.BindCodesToDdl(ddlCustType, "CUSTTYPE", false);
            UIHelper.BindCodesToDdl(ddlOrigin, "CUS_ORIGIN_CD", false);
            // Walks backwards so removing an item does not shift the ones still to be checked, and
            // stops above index 0, so the first item is never tested or removed; with 5 items it
            // checks indexes 4, 3, 2 and 1.
            for (int i = ddlOrigin.Items.Count - 1; i > 0; i--)
            {
                if (!RegisterClientBll.CheckProductVerRemoveOriginCode(ddlOrigin.Items[i].Value))
                {
                    ddlOrigin.Items.Remove(ddlOrigin.Items[i]);
                }
            }
            // Only shows localized placeholder text; the real key is taken from IDGenerator when
            // DoSave runs.
            txtCustNo.Text = GetMutillanguage("COMMON_Message_AutoNumber");
            ViewState["CUS_NAME_KEY"] = "";
            // Both dialogs return their result into hfOrigin and txtOriginInfo. txtOriginInfo is
            // read-only, so these dialogs are the intended way to fill it, and DoSave stores
            // hfOrigin.
            PageBase.ShowModalDialogClientReturn(btnSearchCust, "COMMON_LABEL_CUST_SELECT", "CustomerResource/SelectCustomer_sub.aspx?SearchType=single&isUpdate=y", 863, 660, "hfOrigin|txtOriginInfo");
            PageBase.ShowModalDialogClientReturn(btnSearchMarket, "COMMON_LABEL_MARKET_SELECT", "MarketAnalysis/SelectMarketing_sub.aspx", 835, 610, "hfOrigin|txtOriginInfo");
        }
    }

    /// <summary>
    /// showMsgType must run before setMsgType, because setMsgType only selects items that
    /// showMsgType has already added.
    /// </summary>
    private void BindSmsSettings()
    {
        SMSSettingBL smsSetting = new SMSSettingBL();
        string smsTypes = smsSetting.GetSysConfigValue(ConstantEnum.SysConfig.SMS_ReceiveType);
        showMsgType(cbl_sms, smsTypes);
        setMsgType(cbl_sms, smsTypes);
        string mailTypes = smsSetting.GetSysConfigValue(ConstantEnum.SysConfig.EMail_ReceiveType);
        showMsgType(chkMailList, mailTypes);
        setMsgType(chkMailList, mailTypes);
    }

    /// <summary>
    /// Selects item i when the i-th comma-separated value is "1". For "1,0,9,9", showMsgType added
    /// two items, and only the first becomes checked.
    /// </summary>
    private void setMsgType(CheckBoxList cbl, string val)
    {
        if (string.IsNullOrEmpty(val))
        {
            return;
        }
        string[] values = val.Split(',');
        for (int i = 0; i < cbl.Items.Count; i++)
        {
            // Indexes values by item position, which depends on there being no more items than
            // values, as showMsgType guarantees.
            cbl.Items[i].Selected = values[i] == "1";
        }
    }

    /// <summary>
    /// Returns the value of system setting 25, or "1" when that record does not exist.
    /// </summary>
    protected string GetAllowCustNameSame()
    {
        SysInfo info = sysInfoBl.Select(25);
        if (info != null)
        {
            return info.Sys_Value;
        }
        return "1";
    }

    private void BindTel()
    {
        // A missing CallNum becomes an empty string, so the form then keeps empty phone fields.
        string callNum = Request.QueryString["CallNum"] ?? "";
        if (!string.IsNullOrEmpty(callNum))
        {
            // The first part of the split number is used as the area code, both in the hidden
            // field and the text box, and the second part as the number.
            List<string> parts = custbll.SplitTelphone(callNum);
            hfAreaCode.Value = parts[0];
            txtAreaCode.Text = parts[0];
            txtTel.Text = parts[1];
        }
    }

    private void InitInfo()
    {
        // Rows are hidden before any binding; the rows stay on the page and still post their
        // values.
        InitControl();
        UIHelper.BindCodesToDdl(ddlCustType, "CUSTTYPE", false);
        UIHelper.BindCodesToDdl(ddlCustLevel, "CUS_IMPORTANCE_CD", true);
        UIHelper.BindCodesToDdl(ddlSex, "PER_SEX_CD", true);
        UIHelper.BindCodesToDdl(ddlNation, "PER_ETHNIC_IND_CD", true);
        UIHelper.BindCodesToDdl(ddlEducation, "PER_EDUC_LEVEL_CD", true);
        UIHelper.BindCodesToDdl(ddlLan, "LANGUAGE_CD", true);
        UIHelper.BindCodesToDdl(ddlMarital, "PER_MARIT_STAT_CD", true);
        UIHelper.BindCodesToDdl(ddlHouse, "HOUSE_CD", true);
        UIHelper.BindCodesToDdl(ddlIndustry, "INDUSTRY_CD", true);
        UIHelper.BindCodesToDdl(ddlIndustryStatus, "INDUSTRY_STATUS_CD", true);
        UIHelper.BindCodesToDdl(ddlFirmScale, "FIRM_SCALE", true);
        UIHelper.BindCodesToDdl(ddlOrigin, "CUS_ORIGIN_CD", false);
        UIHelper.BindCodesToDdl(DrpResField1, "ReservedDropDown_1_CD", true);
        UIHelper.BindCodesToDdl(DrpResField2, "ReservedDropDown_2_CD", true);
        UIHelper.BindCodesToDdl(DrpResField3, "ReservedDropDown_3_CD", true);
        UIHelper.BindCodesToDdl(DrpResField4, "ReservedDropDown_4_CD", true);
        UIHelper.BindCodesToDdl(DrpResField5, "ReservedDropDown_5_CD", true);
        UIHelper.BindCodesToDdl(DrpResField6, "ReservedDropDown_6_CD", true);
        UIHelper.BindCodesToDdl(DrpResField7, "ReservedDropDown_7_CD", true);
        UIHelper.BindCodesToDdl(DrpResField8, "ReservedDropDown_8_CD", true);
        UIHelper.BindCodesToDdl(DrpResField9, "ReservedDropDown_9_CD", true);
        UIHelper.BindCodesToDdl(DrpResField10, "ReservedDropDown_10_CD", true);
        txtAreaCode.ToolTip = GetMutillanguage("CustomerResource_AreaCode");
        txtTel.ToolTip = GetMutillanguage("CustomerResource_ContactTel");
        txtCustExtNo.ToolTip = GetMutillanguage("CustomerResource_ExtNo");

        ddlCountry.DataTextField = "COUNTRY";
        ddlCountry.DataValueField = "COUNTRY_ID";
        DictCountryData countries = DictionaryHelper.GetAllCountry();
        GetMutillanguageDataTable(countries, new string[] { "COUNTRY" });
        if (countries != null && countries.Tables.Count > 0)
        {
            DataView view = countries.Tables[0].DefaultView;
            ddlCountry.DataSource = view.ToTable();
            ddlCountry.DataBind();
        }
        // Read before the "none" item is inserted at index 0, so the default country is the first
        // country in the data, not "0". With no country data, the value is an empty string.
        hdnCountry.Value = ddlCountry.SelectedValue;
        ddlCountry.Items.Insert(0, new ListItem(GetMutillanguage("DICT_COUNTRIES_NONE"), "0"));

        // Each default cascades from the previous one: the first province of the default country,
        // then the first city of that province. DoSave stores these hidden values, not the
        // dropdown selections.
        DictProvinceData provinces = DictionaryHelper.GetProvinceListByCountryID(hdnCountry.Value);
        if (provinces != null && provinces.Tables.Count > 0 && provinces.Tables[0].Rows.Count > 0)
        {
            hdnProvince.Value = provinces.Tables[0].Rows[0]["Province_ID"].ToString();
        }
        // If no province was found, hdnProvince keeps whatever value it already had, and that
        // value is converted here.
        DictCityData cities = DictionaryHelper.GetCityListByProvinceID(Method.FixToInt(hdnProvince.Value));
        if (cities != null && cities.Tables.Count > 0 && cities.Tables[0].Rows.Count > 0)
        {
            hdnCity.Value = cities.Tables[0].Rows[0]["City_ID"].ToString();
        }
        BindTel();
    }

    private void InitControl()
    {
        DataTable unShown = new FieldSetBL().GetUnShownList(ProgID);
        if (unShown != null && unShown.Rows.Count > 0)
        {
            foreach (DataRow row in unShown.Rows)
            {
                string field = row["FS_FIELD"].ToString();
                // Only names starting with "tr" are treated as table rows. They are hidden with
                // display:none rather than removed, so the server-side controls remain available.
                if (field.StartsWith("tr"))
                {
                    HtmlTableRow tr = (HtmlTableRow)tabInfo.FindControl(field);
                    if (tr != null)
                    {
                        tr.Style["display"] = "none";
                    }
                }
            }
        }
    }

    protected void btnAdd_Click(object sender, EventArgs e)
    {
        // Any value other than "1", including an empty value, is treated as a plain save that
        // closes the window.
        bool newFG = hfNewFG.Value == "1";
        DoSave(newFG);
    }

    /// <summary>
    /// Empty input, such as a blank dropdown choice or an empty box, maps to null instead of being
    /// converted.
    /// </summary>
    private static int? ToNullableInt(string value)
    {
        return string.IsNullOrEmpty(value) ? (int?)null : Method.FixToInt(value);
    }

    private static DateTime? ToNullableDate(string value)
    {
        return string.IsNullOrEmpty(value) ? (DateTime?)null : Method.FixToDateTime(value);
    }

    private void DoSave(bool NewFG)
    {
        // Set before validation, so a rejected attempt also marks the field.
        hfFirstLoad.Value = "1";
        if (!Page.IsValid || UIHelper.CheckIsNullOrEmpty(new Control[] { txtCustName, txtContact, txtTel }))
        {
            return;
        }
        // Origins "2" and "3" require the text filled by the selection dialogs. Without it CValid1
        // is flagged invalid so its message shows, and nothing is saved.
        if (ddlOrigin.SelectedValue == "2" || ddlOrigin.SelectedValue == "3")
        {
            if (string.IsNullOrEmpty(txtOriginInfo.Text.Trim()))
            {
                CValid1.IsValid = false;
                return;
            }
        }
        // Once a save on this page has succeeded, further postbacks return here without creating a
        // second customer.
        if (ViewState["hasSave"] != null && ViewState["hasSave"].ToString() == "1")
        {
            return;
        }

        Cust cust = new Cust();
        // Each attempt that passes the checks asks IDGenerator for fresh customer and contact
        // keys.
        cust.CUST_KEY = IDGenerator.GetID(ConstantEnum.AutoIDType.Cust);
        cust.CUS_TYP_CD = Method.FixToInt(ddlCustType.SelectedValue);
        cust.CUS_NM_LINE = txtCustName.Text.Trim();
        cust.CUS_ADDR_COUNTRY_ID = Method.FixToInt(hdnCountry.Value);
        cust.CUS_ADDR_STATE_ID = Method.FixToInt(hdnProvince.Value);
        cust.CUS_ADDR_CITY_ID = Method.FixToInt(hdnCity.Value);
        cust.CUS_ADDR_LINE = txtAddress.Text.Trim();
        cust.CUS_ADDR_ZIP_CD = txtZipCode.Text.Trim();
        cust.CUS_PHONE_CNTRY = txtCountryNo.Text.Trim();
        cust.CUS_PHONE_AREA_CD = txtAreaCode.Text.Trim();
        cust.CUS_PHONE_NO = txtTel.Text.Trim();
        cust.CUS_PHONE_EXT = txtCustExtNo.Text.Trim();
        cust.CUS_FAX_NO = txtFax.Text.Trim();
        cust.CUS_EMAIL = txtEmail.Text.Trim();
        cust.CUS_IMPORTANCE_CD = Method.FixToInt(ddlCustLevel.SelectedValue);
        // Unlike the nullable fields below, this value is always converted and is never null.
        cust.CUS_CONTACT_CYC_DAYS = Method.FixToInt(txtCycDays.Text);
        cust.CUS_HOME_URL = txtHomeUrl.Text.Trim();
        cust.CUS_REMARK = txtRemark.Text.Trim();
        cust.CUS_NAME_KEY = hdnCustNameKey.Value.Trim();
        cust.CUS_ORIGIN_CD = Method.FixToInt(ddlOrigin.SelectedValue);
        // For origin "1" the origin info is stored as empty; for other origins it is the value the
        // dialog returned into hfOrigin, not the displayed text.
        cust.CUS_ORIGIN_INFO = ddlOrigin.SelectedValue != "1" ? hfOrigin.Value : "";

        cust.CUS_SEX_CD = ToNullableInt(ddlSex.SelectedValue);
        cust.CUS_BIRTHDAY = ToNullableDate(txtBirthday.Text.Trim());
        cust.CUS_NATION_CD = ToNullableInt(ddlNation.SelectedValue);
        cust.CUS_EDUCATION_CD = ToNullableInt(ddlEducation.SelectedValue);
        cust.CUS_LAN_CD = ToNullableInt(ddlLan.SelectedValue);
        cust.CUS_DEPT = txtDept.Text.Trim();
        cust.CUS_POST = txtPost.Text.Trim();
        cust.CUS_MARRITAL_STAT_CD = ToNullableInt(ddlMarital.SelectedValue);
        cust.CUS_CHILDREN_QTY = ToNullableInt(txtChildrenQty.Text);
        // Revenue takes Amount directly, while the other money boxes below pass Amount through
        // FixToDec.
        cust.CUS_REVENUE = string.IsNullOrEmpty(txtRevenue.Text) ? (decimal?)null : txtRevenue.Amount;
        cust.CUS_HOUSE = ToNullableInt(ddlHouse.SelectedValue);
        cust.CUS_HOBBY = txtHobby.Text.Trim();
        cust.CUS_INDUSTRY_CD = ToNullableInt(ddlIndustry.SelectedValue);
        cust.CUS_INDUSTRY_STATUS_CD = ToNullableInt(ddlIndustryStatus.SelectedValue);
        cust.CUS_FIRM_SCALE = ToNullableInt(ddlFirmScale.SelectedValue);
        cust.CUS_EMP_QTY = ToNullableInt(txtEmpQty.Text.Trim());
        cust.CUS_NET_INCOME = string.IsNullOrEmpty(txtNetIncome.Text.Trim()) ? (decimal?)null : Method.FixToDec(txtNetIncome.Amount);
        cust.CUS_TOTAL_OUTPUT = string.IsNullOrEmpty(txtTotalOutput.Text.Trim()) ? (decimal?)null : Method.FixToDec(txtTotalOutput.Amount);
        cust.CUS_PROPERTY = string.IsNullOrEmpty(txtProperty.Text.Trim()) ? (decimal?)null : Method.FixToDec(txtProperty.Amount);
        cust.CUS_OPEN_BANK = txtOpenBank.Text.Trim();
        cust.CUS_BANK_ACCOUNT = txtBankCount.Text.Trim();
        cust.CUS_ANNIVERSARY = ToNullableDate(txtAnniversary.Text.Trim());

        cust.CUS_RES_FLD_1 = txtResField1.Text.Trim();
        cust.CUS_RES_FLD_2 = txtResField2.Text.Trim();
        cust.CUS_RES_FLD_3 = txtResField3.Text.Trim();
        cust.CUS_RES_FLD_4 = txtResField4.Text.Trim();
        cust.CUS_RES_FLD_5 = txtResField5.Text.Trim();
        cust.CUS_RES_FLD_6 = txtResField6.Text.Trim();
        cust.CUS_RES_FLD_7 = txtResField7.Text.Trim();
        cust.CUS_RES_FLD_8 = txtResField8.Text.Trim();
        cust.CUS_RES_FLD_9 = txtResField9.Text.Trim();
        cust.CUS_RES_FLD_10 = txtResField10.Text.Trim();
        cust.CUS_RES_FLD_11 = txtResField11.Text.Trim();
        cust.CUS_RES_FLD_12 = txtResField12.Text.Trim();
        cust.CUS_RES_FLD_13 = txtResField13.Text.Trim();
        cust.CUS_RES_FLD_14 = txtResField14.Text.Trim();
        cust.CUS_RES_FLD_15 = txtResField15.Text.Trim();

        cust.CUS_RESDATE_FLD_1 = ToNullableDate(txtResDateField1.Text.Trim());
        cust.CUS_RESDATE_FLD_2 = ToNullableDate(txtResDateField2.Text.Trim());
        cust.CUS_RESDATE_FLD_3 = ToNullableDate(txtResDateField3.Text.Trim());
        cust.CUS_RESDATE_FLD_4 = ToNullableDate(txtResDateField4.Text.Trim());
        cust.CUS_RESDATE_FLD_5 = ToNullableDate(txtResDateField5.Text.Trim());

        // When a reserved dropdown has an empty selection, its property is left unassigned and
        // keeps the Cust default.
        if (!string.IsNullOrEmpty(DrpResField1.SelectedValue))
        {
            cust.CUS_RESDROPDOWN_FLD_1 = Method.FixToInt(DrpResField1.SelectedValue);
        }
        if (!string.IsNullOrEmpty(DrpResField2.SelectedValue))
        {
            cust.CUS_RESDROPDOWN_FLD_2 = Method.FixToInt(DrpResField2.SelectedValue);
        }
        if (!string.IsNullOrEmpty(DrpResField3.SelectedValue))
        {
            cust.CUS_RESDROPDOWN_FLD_3 = Method.FixToInt(DrpResField3.SelectedValue);
        }
        if (!string.IsNullOrEmpty(DrpResField4.SelectedValue))
        {
            cust.CUS_RESDROPDOWN_FLD_4 = Method.FixToInt(DrpResField4.SelectedValue);
        }
        if (!string.IsNullOrEmpty(DrpResField5.SelectedValue))
        {
            cust.CUS_RESDROPDOWN_FLD_5 = Method.FixToInt(DrpResField5.SelectedValue);
        }
        if (!string.IsNullOrEmpty(DrpResField6.SelectedValue))
        {
            cust.CUS_RESDROPDOWN_FLD_6 = Method.FixToInt(DrpResField6.SelectedValue);
        }
        if (!string.IsNullOrEmpty(DrpResField7.SelectedValue))
        {
            cust.CUS_RESDROPDOWN_FLD_7 = Method.FixToInt(DrpResField7.SelectedValue);
        }
        if (!string.IsNullOrEmpty(DrpResField8.SelectedValue))
        {
            cust.CUS_RESDROPDOWN_FLD_8 = Method.FixToInt(DrpResField8.SelectedValue);
        }
        if (!string.IsNullOrEmpty(DrpResField9.SelectedValue))
        {
            cust.CUS_RESDROPDOWN_FLD_9 = Method.FixToInt(DrpResField9.SelectedValue);
        }
        if (!string.IsNullOrEmpty(DrpResField10.SelectedValue))
        {
            cust.CUS_RESDROPDOWN_FLD_10 = Method.FixToInt(DrpResField10.SelectedValue);
        }
        cust.CUS_CREATE_BY = UserInfo.EMP_EMP_NO;

        CustContactMan contact = new CustContactMan();
        contact.CCM_KEY = IDGenerator.GetID(ConstantEnum.AutoIDType.CustContactMan);
        contact.CCM_NAME = txtContact.Text.Trim();
        contact.CCM_MOBILE_PHONE = txtMobile.Text.Trim();
        // Both receive settings are saved as comma-separated slot strings built by GetMsgType.
        contact.CCM_ACCEPT_SMS = GetMsgType(cbl_sms);
        contact.CCM_ACCEPT_EMAIL = GetMsgType(chkMailList);
        cust.ContactMan = contact;

        // The contact travels inside cust.ContactMan. Both business log entries are written only
        // after NewCust reports success.
        if (custbll.NewCust(cust))
        {
            ViewState["hasSave"] = "1";
            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.Cust, cust.CUST_KEY, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Add);
            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.CustContactMan, contact.CCM_KEY, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Add);
            if (NewFG)
            {
                // Reports success to the opener through window.returnValue, reloads a blank form
                // for the next entry, and re-enables both buttons.
                ExecuteClientFunction("window.returnValue = true; window.location.href = 'NewCustInfo.aspx';document.getElementById('btnSave').disabled = false;document.getElementById('btnSaveAndNew').disabled = false; ");
                return;
            }
            ExecuteClientFunction("CloseWindow()");
            return;
        }
        // On failure hasSave stays unset, so the user can submit again.
        lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
        ExecuteClientFunction(" document.getElementById('btnSave').disabled = false;document.getElementById('btnSaveAndNew').disabled = false;");
    }

    /// <summary>
    /// Adds one item per comma-separated value until the first "9", which ends the list. Each item
    /// has the 1-based value i+1 and a localized text key. For "1,0,9,9" it adds items "1" and "2"
    /// with texts from SystemSetting_ReceiveType1 and SystemSetting_ReceiveType2.
    /// </summary>
    private void showMsgType(CheckBoxList cbl, string val)
    {
        if (string.IsNullOrEmpty(val))
        {
            return;
        }
        string[] values = val.Split(',');
        for (int i = 0; i < values.Length; i++)
        {
            if (values[i] == "9")
            {
                return;
            }
            string key = "SystemSetting_ReceiveType" + (i + 1).ToString();
            cbl.Items.Add(new ListItem(GetMutillanguage(key), Convert.ToString(i + 1)));
        }
    }

    /// <summary>
    /// Item values are 1-based slot numbers within the seven slots. Each checked item sets its slot
    /// to "1", and every other slot keeps its default. With three items and only item 1 checked,
    /// the result is "1,0,9,9,9,9,9": the unchecked third item stays "9", not "0".
    /// </summary>
    private string GetMsgType(CheckBoxList cbl)
    {
        string[] types = { "0", "0", "9", "9", "9", "9", "9" };
        foreach (ListItem item in cbl.Items)
        {
            if (item.Selected)
            {
                types[Convert.ToInt32(item.Value) - 1] = "1";
            }
        }
        return string.Join(",", types);
    }
}
