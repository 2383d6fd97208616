/*
 * Code-behind for a user control that shows one business customer's profile, keyed by CustKey in
 * ViewState, lets the user switch between browse and edit, and saves the profile back through the
 * Customer business object. Every request emits country, province and city arrays plus a
 * cascading-dropdown script, because the address dropdowns are filled in the browser. The hidden
 * fields hdnCountry, hdnProvince and hdnCity carry the chosen names between that script and the
 * server. The first request binds code lists and stored data. Save copies the controls into two
 * data sets, updates them, then deletes or regenerates reminders.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;

using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL.Studio;
using Lorrolio.CRMS.Entities.CustomerData;

public partial class CustomerCustBusinessInfo : UserControlBase
{
    /// <summary>
    /// Kept in ViewState so it survives postbacks, and returns an empty string when unset.
    /// JudgeSatatus and BindDataToControl compare it upper-cased against "EDIT" and "BROWSE"; any
    /// other value leaves their controls as they are.
    /// </summary>
    public string Status
    {
        get
        {
            if (ViewState["status"] != null)
            {
                return ViewState["status"].ToString();
            }

            return "";
        }
        set
        {
            ViewState["status"] = value;
        }
    }

    /// <summary>
    /// Key of the customer shown. It is read from ViewState on each access and feeds every
    /// business-object lookup and the query strings of the three dialog buttons; an empty string is
    /// returned when it was never set.
    /// </summary>
    public string CustKey
    {
        get
        {
            if (ViewState["custKey"] != null)
            {
                return ViewState["custKey"].ToString();
            }

            return "";
        }
        set
        {
            ViewState["custKey"] = value;
        }
    }

    /// <summary>
    /// 客户来源
    /// </summary>
    /// <param name="originId"></param>
    /// <returns></returns>
    private string GetCustomerOrigin(int originId)
    {
        // Maps origin ids 0 to 3 to fixed labels; any other id, negative ones included, yields an
        // empty string.
        switch (originId)
        {
            case 0:
                return "业务推广";
            case 1:
                return "推广活动";
            case 2:
                return "客户推荐";
            case 3:
                return "用户自定义的部分";
            default:
                return "";
        }
    }

    /// <summary>
    /// Proxies the panel's Enabled flag. Setting it to false disables the panel as a whole, on top
    /// of the per-control flags that ChangeControlsEnable sets.
    /// </summary>
    public bool Enabled
    {
        get { return pnlCust.Enabled; }
        set { pnlCust.Enabled = value; }
    }

    /// <summary>
    /// Business object shared by the load, save and refresh methods below; a new one is created
    /// with each control instance.
    /// </summary>
    Customer custBll = new Customer();

    protected void Page_Load(object sender, EventArgs e)
    {
        //for page cache handling
        Response.Expires = -1;

        // The arrays have to be registered for the script from CreateJavascript, which fills the
        // country list from aryCountry as soon as it runs.
        CreateJavascriptAray();
        CreateJavascript();
        // Hooks the client cascade. Only the city handler sets cityStatus to 1, which lets the
        // CITY branch copy the chosen city's text into hdnCity; when CITY is reached through the
        // cascade from a country or province change, hdnCity keeps the value the PROVINCE branch
        // wrote.
        ddlCountry.Attributes["onChange"] = "ChangeDropDown('country')";
        ddlProvince.Attributes["onChange"] = "ChangeDropDown('province')";
        ddlCity.Attributes["onChange"] = "cityStatus = 1;ChangeDropDown('city')";

        // Authorization, code-list binding and data loading happen on the first request; postbacks
        // rely on ViewState for control contents.
        if (!Page.IsPostBack)
        {
            this.txtNow.Text = DateTime.Now.ToString("yyyy-MM-dd");
            // Without VISIT permission the response is ended here, so nothing else on the control
            // renders.
            if (!Lorrolio.CRMS.Common.Authorization.Validate(User_ID, Function.R10010, Operate.VISIT))
            {
                Response.End();
            }
            // Without SAVE permission the user can neither enter edit mode nor save.
            if (!Lorrolio.CRMS.Common.Authorization.Validate(User_ID, Function.R10010, Operate.SAVE))
            {
                btnSave.Enabled = false;
                btnEdit.Enabled = false;
            }

            // InitData has to run before BindDataToControl, because SelectValueToDDL can select
            // only items that are already in the lists.
            InitData();
            BindDataToControl();

            // Runs after binding, so the enable and visibility flags apply to controls that
            // already hold the customer's data.
            JudgeSatatus(Status);

            // The radio handlers use the text box's client id as a global script name, which
            // relies on the browser exposing elements by id. Choosing rbHouse1 disables and blanks
            // the house value, and choosing rbHouse2 re-enables it; BindDataToControl sets the
            // same states on the server.
            this.rbHouse1.Attributes.Add("onclick", this.txtHouseValue.ClientID + ".disabled=true;" + this.txtHouseValue.ClientID + ".value='';");
            this.rbHouse2.Attributes.Add("onclick", this.txtHouseValue.ClientID + ".disabled=false;");
        }

        // Repeated outside the first-request branch so the restriction is in place on postbacks
        // before any click handler runs.
        if (!Lorrolio.CRMS.Common.Authorization.Validate(User_ID, Function.R10010, Operate.SAVE))
        {
            btnSave.Enabled = false;
            btnEdit.Enabled = false;
        }

        // Focusing either date box calls the page's client calendar() function.
        txtCIEDate.Attributes["onfocus"] = "calendar()";
        txtObserve.Attributes["onfocus"] = "calendar()";
        // Re-wired on every request so each dialog URL carries the current CustKey; the address
        // dialog takes it as CustId, the other two as CustKey.
        PageBase.ShowModalDialog(btnName, "客户名称", "CustomerResource/CustomerManage/CustOtherNameList.aspx?CustKey=" + CustKey, 600, 500, true);
        PageBase.ShowModalDialog(btnAddress, "客户地址", "CustomerResource/CustomerManage/AddressInfo.aspx?CustId=" + CustKey, 600, 500, true);
        PageBase.ShowModalDialog(btnPhone, "客户电话", "CustomerResource/CustomerManage/CustPhoneManager.aspx?CustKey=" + CustKey, 600, 500, true);

        CustomerComments1.CustomerId = CustKey;

        // Rebuilds the address selection from the hidden fields on every request, so a postback
        // keeps what the user picked. The names are embedded as literals, so clearing a hidden
        // field in the browser does not change what SelectOption receives.
        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='javascript' type='text/javascript'>");
        sb.Append("SelectOption(selectCountry,'" + HttpUtility.JavaScriptStringEncode(hdnCountry.Value) + "');");
        // For a country other than 中国, the province list is rebuilt for the selected country
        // before the province is looked up by name. For 中国 that step is skipped, because
        // ChangeDropDown('country') also clears hdnCity on the client.
        if (hdnCountry.Value != "中国")
        {
            sb.Append("ChangeDropDown('country');");
        }
        //上行以下添加国家时报错，故特殊处理
        sb.Append("SelectOption(selectProvince,'" + HttpUtility.JavaScriptStringEncode(hdnProvince.Value) + "');");
        sb.Append("ChangeDropDown('province');");
        sb.Append("SelectOption(selectCity,'" + HttpUtility.JavaScriptStringEncode(hdnCity.Value) + "');");

        // The CITY branch of ChangeDropDown blanks the zip and area boxes and refills them only
        // from a matching aryCity row, so the server values are written back afterwards to
        // override that.
        string strAreatext = "document.all('{0}').value = '{1}';";
        strAreatext = string.Format(strAreatext, txtPostId.ClientID, HttpUtility.JavaScriptStringEncode(this.txtPostId.Text));

        sb.Append(strAreatext);
        sb.AppendFormat("document.all('{0}').value = '{1}';", this.txtPhoneAreaId.ClientID, HttpUtility.JavaScriptStringEncode(this.txtPhoneAreaId.Text));

        sb.Append("</script>");
        if (!Page.ClientScript.IsClientScriptBlockRegistered("selectDDL"))
        {
            Page.ClientScript.RegisterStartupScript(typeof(string), "selectDDL", sb.ToString());
        }
        CustomerComments1.CustomerId = CustKey;
    }

    /// <summary>
    /// Fills seven code-table dropdowns and the type dropdown; ddlTypeInd is the only one bound
    /// with false as the last argument.
    /// </summary>
    private void InitData()
    {
        UIHelper.BindCodesToDdl(ddlRelLevel, "CUS_RELATION_CD", true);
        UIHelper.BindCodesToDdl(ddlImport, "CUS_IMPORTANCE_CD", true);
        UIHelper.BindCodesToDdl(ddlCustValue, "CUS_VALUE_CD", true);
        UIHelper.BindCodesToDdl(ddlLnkTerm, "CUS_CON_CYC_CD", true);

        UIHelper.BindCodesToDdl(ddlSic, "NP_PRIMARY_SIC_CD", true);
        UIHelper.BindCodesToDdl(ddlcopSize, "NP_CORP_SIZE_CD", true);
        UIHelper.BindCodesToDdl(ddlSicStatus, "NP_SIC_STATUS_CD", true);

        UIHelper.BindCodesToDdl(ddlTypeInd, "CUS_TYP_IND", false);
    }

    /// <summary>
    /// Loads the customer record and its non-person business record and copies both into the
    /// controls. It also queues the address-selection script and configures eiCust.
    /// </summary>
    private void BindDataToControl()
    {
        // The row count of this data set's first table decides further down whether the business
        // fields are filled at all.
        CustNonPerData nonCust = custBll.GetNonCustProperty(CustKey);
        CustData tmpCust = new CustData();

        tmpCust = custBll.SearchCustomerByKey(CustKey);

        txtCustID.Text = CustKey;
        txtName.Text = tmpCust.CusNmLine;

        txtPhone.Text = tmpCust.CusPhoneNo;
        txtPhoneAreaId.Text = tmpCust.CusPhoneAreaCd;//客户编辑无法加载号码区号的
        // A stored value of 1 checks the SMS box; any other value leaves it unchecked.
        cbxSmsService.Checked = tmpCust.CusPhoneSmsservice == 1 ? true : false;
        txtEmail.Text = tmpCust.CusEmail;
        txtUrl.Text = tmpCust.CusHomeUrl;

        // 1900-1-1 is what LodaDataFromControl stores for an empty date, and it is shown here as a
        // blank box. The test compares the text produced by ToShortDateString.
        txtObserve.Text = tmpCust.CusImportantDt.ToShortDateString() == "1900-1-1" ? "" : tmpCust.CusImportantDt.ToShortDateString();


        // Only in EDIT or BROWSE status does the stored address go into the hidden fields and get
        // a selection script. Any other status leaves the hidden fields at their defaults, and
        // Page_Load's script then selects nothing by name.
        switch (this.Status.ToUpper())
        {
            case "EDIT":
            case "BROWSE":
            hdnCountry.Value = tmpCust.CusAddrCountry;
                hdnProvince.Value = tmpCust.CusAddrState;
                hdnCity.Value = tmpCust.CusAddrCity;
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' type='text/javascript'>");
                sb.Append("SelectOption(selectCountry,'" + HttpUtility.JavaScriptStringEncode(hdnCountry.Value) + "');");
                sb.Append("SelectOption(selectProvince,'" + HttpUtility.JavaScriptStringEncode(hdnProvince.Value) + "');");
                sb.Append("ChangeDropDown('PROVINCE');");
                sb.Append("SelectOption(selectCity,'" + HttpUtility.JavaScriptStringEncode(hdnCity.Value) + "');");
                sb.Append("</script>");
                if (!Page.ClientScript.IsClientScriptBlockRegistered("select"))
                {
                    Page.ClientScript.RegisterStartupScript(typeof(string), "select", sb.ToString());
                }
                break;
        }
        txtPostId.Text = tmpCust.CusAddrZipCd;
        txtAddress.Text = tmpCust.CusAddrLine1;

        // ToString on the numeric codes produces the item values that the bound code lists use;
        // SelectValueToDDL also accepts a match on display text.
        this.SelectValueToDDL(ddlRelLevel, tmpCust.CusRelationCd.ToString());
        this.SelectValueToDDL(ddlImport, tmpCust.CusImportanceCd.ToString());
        this.SelectValueToDDL(ddlCustValue, tmpCust.CusValueCd.ToString());
        this.SelectValueToDDL(ddlLnkTerm, tmpCust.CusConCycCd.ToString());

        // The origin label is looked up in the CUS_ORIGIN_CD code table, not built from
        // GetCustomerOrigin.
        this.lblSource.Text = UIHelper.GetCodeDescrByID("CUS_ORIGIN_CD", tmpCust.CusOriginCd.ToString());

        this.SelectValueToDDL(ddlTypeInd, tmpCust.CusTypInd.ToString());

        this.lblMainArea.Text = custBll.GetCustomerDivision(tmpCust.CusMktSegCd.ToString());
        this.lblSubArea.Text = custBll.GetCustomerDivision(tmpCust.CusMktSubSegCd.ToString());
        // A status code of 0 picks the first label; every other code picks the second.
        this.labCustState.Text = (tmpCust.CusStatCd == 0 ? "潜在客户" : "现行客户");

        // When there is no non-person row, every business control keeps its empty or default
        // state, and a later save writes new values through LodaDataFromControl.
        if (nonCust.Tables[0].Rows.Count > 0)
        {
            // The area box is filled from the customer record's address state, not from the
            // business record.
            this.txtAddArea.Text = tmpCust.CusAddrState;
            this.SelectValueToDDL(ddlSic, nonCust.NpPrimarySicCd);
            this.SelectValueToDDL(ddlcopSize, nonCust.NpCorpSizeCd.Trim());
            // -1 means not recorded and is shown as blank. Saving an empty box writes "0" (see
            // LodaDataFromControl), so a round trip of an empty box shows 0 afterwards.
            this.txtEmpNm.Text = nonCust.NpNoLocalemp.ToString() == "-1" ? "" : nonCust.NpNoLocalemp.ToString();
            this.txtCIEDate.Text = nonCust.NpCustDoi.ToShortDateString() == "1900-1-1" ? "" : nonCust.NpCustDoi.ToShortDateString();
            this.SelectValueToDDL(ddlSicStatus, nonCust.NpSicStatusCd.ToString());
            // Amounts show two decimals: 1234.5 becomes "1234.50", and -1 becomes an empty box.
            this.txtAmt.Text = nonCust.NpBusRevenueAmt.ToString() == "-1" ? "" : nonCust.NpBusRevenueAmt.ToString("0.00");
            this.txtComPower.Text = nonCust.NpCompBorPower.ToString() == "-1" ? "" : nonCust.NpCompBorPower.ToString("0.00");

            // An own flag of 1 selects rbHouse2 and enables the value box; any other value selects
            // rbHouse1 and disables it.
            if (nonCust.NpOwnFg == 1)
            {
                rbHouse2.Checked = true;
                txtHouseValue.Enabled = true;
            }
            else
            {
                rbHouse1.Checked = true;
                txtHouseValue.Enabled = false;
            }

            // Save writes a lease flag of 1 together with rbHouse1, so for those customers the
            // house value box stays empty.
            if (nonCust.NpLeaseFg != 1)
            {
                this.txtHouseValue.Text = nonCust.NpOwnValue.ToString() == "-1" ? "" : nonCust.NpOwnValue.ToString("0.00");
            }

            this.txtBank.Text = nonCust.NpLeadBankNm;
            this.txtAccount.Text = nonCust.NpLeadBackNo;
            this.txtTax.Text = nonCust.NpTaxRegNo;
        }
        // Replaces the name set above with the one from GetCustName and labels it with its name
        // type.
        FillCustName();

        // eiCust receives the table name, the key column with this customer's key, and the four
        // audit column names.
        eiCust.CreateBy = "CUS_CREATE_BY";
        eiCust.CreateDate = "CUS_CREATE_DT";
        eiCust.EditBy = "CUS_LST_MAINT_BY";
        eiCust.EditDate = "CUS_LST_MAINT_DT";
        eiCust.NoField = "CUST_KEY";
        eiCust.NoFieldValue = CustKey;
        eiCust.TableName = "CUST";
        eiCust.RowType = RowType.Cust;
    }

    /// <summary>
    /// Turns null and DBNull into an empty string and anything else into its ToString text.
    /// </summary>
    private string ObjectToString(object o)
    {
        if (o == null || o is System.DBNull)
        {
            return "";
        }
        return o.ToString();
    }

    /// <summary>
    /// Marks the first item whose value or text equals the key and stops there. When nothing
    /// matches, the list's selection is left as it was.
    /// </summary>
    private void SelectValueToDDL(DropDownList ddl, string key)
    {
        foreach (ListItem li in ddl.Items)
        {
            if (li.Value == key || li.Text == key)
            {
                li.Selected = true;
                break;
            }
        }
    }

    /// <summary>
    /// 创建国家结点检处JavaScript.
    /// </summary>
    private void CreateJavascript()
    {
        // Emits the client-side cascade for the country, province and city dropdowns. Its
        // functions are declared in the same script block and hoisted, so the loop and the
        // ChangeDropDown call before their definitions work.
        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='javascript' type='text/javascript'> \n");
        // 0 until the user changes the city list by hand; read by the CITY branch below.
        sb.Append("var cityStatus = 0; \n");
        // Binds script variables to the rendered client ids of the dropdowns, hidden fields, zip
        // box and area-code box.
        sb.AppendFormat("  var selectCountry= document.getElementById('{0}');\n", this.ddlCountry.ClientID);
        sb.AppendFormat("  var selectProvince=document.getElementById('{0}');\n", this.ddlProvince.ClientID);
        sb.AppendFormat("  var selectCity=document.getElementById('{0}');\n", this.ddlCity.ClientID);
        sb.AppendFormat("  var txtZip=document.getElementById('{0}');\n", this.txtPostId.ClientID);
        sb.AppendFormat("  var hdnCountry=document.getElementById('{0}');\n", this.hdnCountry.ClientID);
        sb.AppendFormat("  var hdnProvince=document.getElementById('{0}');\n", this.hdnProvince.ClientID);
        sb.AppendFormat("  var hdnCity=document.getElementById('{0}');\n", this.hdnCity.ClientID);
        sb.AppendFormat("  var txtArea=document.getElementById('{0}');\n", this.txtPhoneAreaId.ClientID);

        // Empties all three lists, then adds one option per aryCountry entry, with the name at
        // index 1 as text and the id at index 0 as value.
        sb.Append("ClearDropDown(selectCountry);");
        sb.Append("ClearDropDown(selectProvince);");
        sb.Append("ClearDropDown(selectCity);");
        sb.Append("  for(i = 0; i < aryCountry.length; i++) \n");
        sb.Append("  { \n");
        sb.Append("     var arr = new Array(); \n");
        sb.Append("     arr = aryCountry[i];\n");
        sb.Append("     var newOpt = new Option(arr[1], arr[0]);\n");
        sb.Append("     var selLength = selectCountry.length;\n");
        sb.Append("     selectCountry.options[selLength]  = newOpt; \n");
        sb.Append("  } \n");
        // With the first country selected, this fills provinces and cities for it, which sets
        // hdnCountry and also clears hdnProvince.
        sb.Append("  ChangeDropDown('country');\n");
        sb.Append("  function AddSelectOption(objectToFill, optionText, optionValue)\n");
        sb.Append("  { \n");
        sb.Append("     var selLength = objectToFill.length;\n");
        sb.Append("     var newOpt = new Option(optionText , optionValue );\n");
        sb.Append("     objectToFill.options[selLength]  = newOpt;\n");
        sb.Append("  } \n");
        sb.Append("  function ClearDropDown(objSelect)\n");
        sb.Append("  { \n");
        sb.Append("     for(var j = (objSelect.options.length - 1); j >= 0; j--)\n");
        sb.Append("       { \n");
        sb.Append("          objSelect.options[j] = null;\n");
        sb.Append("       } \n");
        sb.Append("  } \n");
        sb.Append("  function GetCountryCodeByID(countryID) \n");
        sb.Append("  { \n");
        sb.Append("     txtCountry.value = '';\n");
        sb.Append("     for(var i= 0; i < aryCountry.length; i++)\n");
        sb.Append("     { \n");
        sb.Append("       if(aryCountry[i][0] == countryID)\n");
        sb.Append("       { \n");
        sb.Append("         txtCountry.value = aryCountry[i][3];\n");
        sb.Append("         break;\n");
        sb.Append("       } \n");
        sb.Append("     } \n");
        sb.Append("  } \n");
        // Blanks both boxes, then fills them from the first aryCity row matching all three ids:
        // area code from index 5 and zip from index 6. With no match, both boxes stay blank.
        sb.Append("  function GetAreaAndZipByID(countryID, provinceID, cityID) \n");
        sb.Append("  { \n");
        sb.Append("     txtArea.value = '';\n");
        sb.Append("     txtZip.value = '';\n");
        sb.Append("     for(var i= 0; i < aryCity.length; i++)\n");
        sb.Append("     { \n");
        sb.Append("       if(aryCity[i][0] == cityID && aryCity[i][3] == countryID && aryCity[i][4] == provinceID)\n");
        sb.Append("       { \n");
        sb.Append("         txtArea.value = aryCity[i][5];\n");
        sb.Append("         txtZip.value = aryCity[i][6];\n");
        sb.Append("         break;\n");
        sb.Append("       } \n");
        sb.Append("     } \n");
        sb.Append("  } \n");

        // Matches by option text, not value, which is why the hidden fields and server-side
        // scripts carry names rather than ids.
        sb.Append("  function SelectOption( ddl , text) \n");
        sb.Append("  {\n ");
        sb.Append("      for(var i = 0 ; i < ddl.length; i++)\n");
        sb.Append("      {\n");
        sb.Append("         if(ddl.options[i].text ==text){ ddl.options[i].selected = true;break;}}}");
        // COUNTRY refills provinces whose aryProvince index 2 equals the country id, records the
        // country name and cascades to PROVINCE. PROVINCE refills cities matching both ids,
        // records the province and city names, and cascades to CITY. CITY updates the area code
        // and zip. Numeric array ids and string option values are compared with ==, which coerces.
        sb.Append("  function ChangeDropDown(typeID)\n");
        sb.Append("  { \n");
        sb.Append("     try { \n");
        sb.Append("     switch (typeID.toUpperCase())\n");
        sb.Append("     { \n");
        sb.Append("       case 'COUNTRY':\n");
        sb.Append("         ClearDropDown(selectProvince);\n");
        sb.Append("         hdnProvince.value ='';\n");
        sb.Append("         for(i = 0; i < aryProvince.length; i++)\n");
        sb.Append("         { \n");
        sb.Append("           if(aryProvince[i][2] == selectCountry.options[selectCountry.selectedIndex].value)\n");
        sb.Append("                AddSelectOption(selectProvince, aryProvince[i][1], aryProvince[i][0]);\n");
        sb.Append("         } \n");
        sb.Append("         hdnCountry.value = selectCountry.options[selectCountry.selectedIndex].text;\n");
        // For any country other than 中国, the chosen city name is dropped.
        sb.Append("         if (hdnCountry.value!='中国') hdnCity.value = '';");
        sb.Append("         ChangeDropDown('province');\n");
        sb.Append("         break;\n");
        sb.Append("       case 'PROVINCE':\n");
        sb.Append("         ClearDropDown(selectCity);\n");
        sb.Append("         for(i = 0; i < aryCity.length; i++)\n");
        sb.Append("         { \n");
        sb.Append("           if(aryCity[i][3] == selectCountry.options[selectCountry.selectedIndex].value && aryCity[i][4] == selectProvince.options[selectProvince.selectedIndex].value)\n");
        sb.Append("             AddSelectOption(selectCity, aryCity[i][1], aryCity[i][0]);\n");
        sb.Append("         } \n");
        sb.Append("         hdnProvince.value = selectProvince.selectedIndex < 0  ? '' : selectProvince.options[selectProvince.selectedIndex].text ;\n");
        sb.Append("         hdnCity.value = selectCity.selectedIndex < 0  ? '' : selectCity.options[selectCity.selectedIndex].text ;\n");
        sb.Append("         ChangeDropDown('city');\n");
        sb.Append("         break;\n");
        sb.Append("       case 'CITY':\n");
        sb.Append("         var countryID =selectCountry.options[selectCountry.selectedIndex].value; \n");
        // An empty list has selectedIndex -1, so 0 is used as the id; in aryCity that matches only
        // a row whose id really is 0.
        sb.Append("         var provinceID = selectProvince.selectedIndex < 0 ? 0 : selectProvince.options[selectProvince.selectedIndex].value; \n");
        sb.Append("         var cityID = selectCity.selectedIndex < 0 ? 0 : selectCity.options[selectCity.selectedIndex].value; \n");
        sb.Append("          ");
        sb.Append("         if (cityStatus == 1 ) {    ");
        sb.Append("         hdnCity.value = selectCity.selectedIndex < 0  ? '' : selectCity.options[selectCity.selectedIndex].text ; }\n");
        sb.Append("         GetAreaAndZipByID(countryID, provinceID, cityID);\n");
        sb.Append("         break;\n");
        sb.Append("     } \n");
        sb.Append("     } \n");
        // Any script error in the cascade, such as reading an option when the country list is
        // empty, is swallowed, and the later steps of that call are skipped.
        sb.Append("     catch (exception) {\n");
        sb.Append("         var iii = 0; \n");
        sb.Append("     } \n");
        sb.Append("  } \n");
        sb.Append("</script> \n");
        if (!Page.ClientScript.IsClientScriptBlockRegistered("CountryAndProvinceAndCity"))
        {
            Page.ClientScript.RegisterStartupScript(typeof(string),
                "CountryAndProvinceAndCity", sb.ToString());
        }
    }

    /// <summary>
    /// 创建为国家省份城市赋值的JavaScript数组.
    /// </summary>
    private void CreateJavascriptAray()
    {
        // Builds the three dictionary tables into JavaScript array literals. The text fields are
        // JavaScript-string-encoded inside quotes, and the ids are written bare so they stay
        // numeric.
        DictCountryData countryData = DictionaryHelper.GetAllCountry();
        DictProvinceData proviceData = DictionaryHelper.GetAllProvinder();
        DictCityData cityData = DictionaryHelper.GetAllCity();
        // Each dictionary is passed through GetMutillanguageDataTable with its category name
        // before its rows are read.
        GetMutillanguageDataTable(countryData, new string[] { "COUNTRY" });
        GetMutillanguageDataTable(proviceData, "PROVINCE");
        GetMutillanguageDataTable(cityData, "CITY");
        StringBuilder countryAry = new StringBuilder();
        StringBuilder proAry = new StringBuilder();
        StringBuilder cityAry = new StringBuilder();
        int i = 0;
        foreach (DataRow drr in countryData.Tables["DICT_COUNTRIES"].Rows)
        {
            // Country entry layout: id, name, PY_CODE, COUNTRY_CODE.
            string strFindTemp = "[{0}, '{1}', '{2}', '{3}']";
            string strFind = string.Format(strFindTemp, drr["COUNTRY_ID"].ToString(), HttpUtility.JavaScriptStringEncode(drr["COUNTRY"].ToString()), HttpUtility.JavaScriptStringEncode(drr["PY_CODE"].ToString()), HttpUtility.JavaScriptStringEncode(drr["COUNTRY_CODE"].ToString()));
            countryAry.Append(strFind);
            i++;
            // A comma is added after every entry except the last: three rows give "a,b,c", and an
            // empty table gives an empty string.
            if (i < countryData.Tables["DICT_COUNTRIES"].Rows.Count)
            {
                countryAry.Append(",");
            }
            else
            {
                countryAry.Append("");
            }
        }
        i = 0;
        foreach (DataRow drr1 in proviceData.Tables["DICT_PROVINCES"].Rows)
        {
            // Province entry layout: id, name, owning country id (bare, so it compares against
            // country option values), PY_CODE.
            string strFindTemp = "[{0}, '{1}', {2}, '{3}']";
            string strFind = string.Format(strFindTemp, drr1["PROVINCE_ID"].ToString(), HttpUtility.JavaScriptStringEncode(drr1["PROVINCE"].ToString()), drr1["COUNTRY_ID"].ToString(), HttpUtility.JavaScriptStringEncode(drr1["PY_CODE"].ToString()));
            proAry.Append(strFind);
            i++;
            if (i < proviceData.Tables["DICT_PROVINCES"].Rows.Count)
            {
                proAry.Append(",");
            }
            else
            {
                proAry.Append("");
            }
        }
        i = 0;
        foreach (DataRow drr2 in cityData.Tables["DICT_CITIES"].Rows)
        {
            // City entry layout: id, name, PY_CODE, country id, province id, area code, zip. The
            // script reads indexes 3 and 4 for filtering and 5 and 6 for the text boxes.
            string strFindTemp = "[{0}, '{1}', '{2}', {3}, {4}, '{5}', '{6}']";
            string strFind = string.Format(strFindTemp, drr2["CITY_ID"].ToString(), HttpUtility.JavaScriptStringEncode(drr2["CITY"].ToString()), HttpUtility.JavaScriptStringEncode(drr2["PY_CODE"].ToString())
                , drr2["COUNTRY_ID"].ToString(), drr2["PROVINCE_ID"].ToString(), HttpUtility.JavaScriptStringEncode(drr2["AREA_Code"].ToString()), HttpUtility.JavaScriptStringEncode(drr2["ZIP"].ToString()));
            cityAry.Append(strFind);
            i++;
            if (i < cityData.Tables["DICT_CITIES"].Rows.Count)
            {
                cityAry.Append(",");
            }
            else
            {
                cityAry.Append("");
            }
        }
        // RegisterArrayDeclaration emits a var declaration of a new Array holding these entries,
        // under the names the cascade script reads.
        Page.ClientScript.RegisterArrayDeclaration("aryCountry", countryAry.ToString());
        Page.ClientScript.RegisterArrayDeclaration("aryProvince", proAry.ToString());
        Page.ClientScript.RegisterArrayDeclaration("aryCity", cityAry.ToString());
    }

    /// <summary>
    /// EDIT shows Save and Return and enables the panel controls, the comments control and the SMS
    /// box. BROWSE shows only Return and disables them. Any other status, including an empty one,
    /// changes nothing.
    /// </summary>
    private void JudgeSatatus(string status)
    {
        switch (status.ToUpper())
        {
            case "EDIT":
                this.btnSave.Visible = true;
                this.btnReturn.Visible = true;
                this.btnEdit.Visible = false;
                this.ChangeControlsEnable(true);
                CustomerComments1.Enabled = true;
                this.cbxSmsService.Enabled = true;
                break;

            case "BROWSE":
                this.btnSave.Visible = false;
                this.btnReturn.Visible = true;
                this.btnEdit.Visible = false;
                this.ChangeControlsEnable(false);
                CustomerComments1.Enabled = false;
                this.cbxSmsService.Enabled = false;
                break;
        }
    }

    /// <summary>
    /// Only direct children of pnlCust are visited, so controls nested inside other containers keep
    /// their own flags. RadioButton derives from CheckBox, and the order of the checks decides
    /// which branch handles it; both set Enabled.
    /// </summary>
    private void ChangeControlsEnable(bool enable)
    {
        foreach (System.Web.UI.Control cc in pnlCust.Controls)
        {
            if (cc is TextBox)
            {
                (cc as TextBox).Enabled = enable;
            }
            else if (cc is DropDownList)
            {
                (cc as DropDownList).Enabled = enable;
            }
            else if (cc is RadioButton)
            {
                (cc as RadioButton).Enabled = enable;
            }
            else if (cc is Button)
            {
                (cc as Button).Enabled = enable;
            }
            else if (cc is CheckBox)
            {
                (cc as CheckBox).Enabled = enable;
            }
            else if (cc is CheckBoxList)
            {
                (cc as CheckBoxList).Enabled = enable;
            }
            else if (cc is RadioButtonList)
            {
                (cc as RadioButtonList).Enabled = enable;
            }
        }
        // After the loop, the buttons for the current mode are switched on again, whatever the
        // loop did to them.
        if (enable)
        {
            btnSave.Enabled = true;
            btnReturn.Enabled = true;
        }
        else
        {
            btnReturn.Enabled = true;
            btnEdit.Enabled = true;
        }
        // The customer id box is the record key, so it stays read-only in both modes.
        this.txtCustID.Enabled = false;
    }

    /// <summary>
    /// Stores EDIT in ViewState so later postbacks keep the edit layout, then applies it.
    /// </summary>
    protected void btnEdit_Click(object sender, EventArgs e)
    {
        Status = "EDIT";
        JudgeSatatus(Status);
    }

    /// <summary>
    /// Copies the controls into fresh data sets and updates them. When the update succeeds, it
    /// re-reads the customer to find the responsible employee, rebuilds the date and contact-cycle
    /// reminders, shows a success message and closes the window; otherwise it shows a failure
    /// message.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        CustData tmpCust = new CustData();
        CustNonPerData tmpNonPerCust = new CustNonPerData();

        LodaDataFromControl(tmpCust, tmpNonPerCust);
        if (custBll.UpdatePerCustomerAllPropety(tmpCust, tmpNonPerCust))
        {
            #region 修改客户时，如果客户负责员工修改，自动获取。并发送提醒。

            Customer cust = new Customer();
            SetRemid sr = new SetRemid();
            SysRemind remind = new SysRemind();
            // The employee id is kept in ViewState for the reminder calls below; when the lookup
            // returns null, the entry keeps whatever it held before.
            CustData cd = cust.SearchCustomerByKey(this.txtCustID.Text);
            if (cd != null)
            {
                this.ViewState["EmpID"] = cd.CusEmpId;
            }

            // ---------------------------- 自动提醒区开始 -----------------------------------
            if (Request["Status"] != null && Request["Status"].ToString().ToLower().Equals("edit"))//如果是编辑操作
            {
                String titleKey = Request.QueryString["CustKey"].ToString();
                if (txtCIEDate.Text == string.Empty)
                {
                    remind.Delete(RemindMessageType.CUSTOMERBIRTHDAY, titleKey);
                }
                if (ddlLnkTerm.SelectedValue.Equals(string.Empty))
                {
                    remind.Delete(RemindMessageType.LINKCYC, titleKey);

                }
                if (this.txtObserve.Text == string.Empty)
                {
                    remind.Delete(RemindMessageType.ANNIVERSARY, titleKey);
                }
            }

            // The founding-date reminder falls on the same month and day in the current year. The
            // day is clamped to the month's length: day 29 of month 2, in a year whose February
            // has 28 days, becomes day 28.
            if (this.txtCIEDate.Text != string.Empty)
            {
                StringBuilder sb1 = new StringBuilder();
                string message = tmpNonPerCust.NpCustDoi.ToShortDateString() + " 是客户 " + this.txtName.Text + " 的成立日期";

                DateTime dt = new DateTime(DateTime.Now.Year, tmpNonPerCust.NpCustDoi.Month, Math.Min(tmpNonPerCust.NpCustDoi.Day, DateTime.DaysInMonth(DateTime.Now.Year, tmpNonPerCust.NpCustDoi.Month)));
                remind.GenerateRemindMessage(RemindMessageType.CUSTOMERBIRTHDAY,     //提醒类型 
                    dt,        //实际时间
                    Convert.ToString(ViewState["EmpID"]),        //员工编号
                    txtCustID.Text,        //客户编号
                    message,        //内容
                    txtCustID.Text);        //内容编号
            }
            // The anniversary reminder uses the same clamping, and its message is built from month
            // and day only.
            if (this.txtObserve.Text != string.Empty)
            {
                StringBuilder sb2 = new StringBuilder();
                string message = (tmpCust.CusImportantDt.Month + "月" + tmpCust.CusImportantDt.Day + "日 是客户 " + this.txtName.Text + " 的纪念日");

                DateTime dt = new DateTime(DateTime.Now.Year, tmpCust.CusImportantDt.Month, Math.Min(tmpCust.CusImportantDt.Day, DateTime.DaysInMonth(DateTime.Now.Year, tmpCust.CusImportantDt.Month)));
                remind.GenerateRemindMessage(RemindMessageType.ANNIVERSARY,     //提醒类型 
                    dt,        //实际时间
                    Convert.ToString(ViewState["EmpID"]),        //员工编号
                    txtCustID.Text,        //客户编号
                    message,        //内容
                    txtCustID.Text);
            }
            // A contact-cycle code is selected; its numeric value goes to DateTimeEx.getDays, and
            // the date part of the result becomes the reminder time.
            if (!(ddlLnkTerm.SelectedValue.Equals(string.Empty)))
            {
                DateTime dt = DateTimeEx.getDays(Convert.ToInt32(ddlLnkTerm.SelectedValue));
                string message = "客户" + this.txtName.Text + "周期提醒";

                remind.GenerateRemindMessage(RemindMessageType.LINKCYC,        //提醒类型 
                    dt.Date,            //实际时间
                    this.ViewState["EmpID"].ToString(),        //员工编号
                    this.txtCustID.Text,        //客户编号
                    message,        //内容
                    txtCustID.Text);
                //---------------------------- 自动提醒区结束 -----------------------------------
            }

            #endregion

            base.DisplayClientMessage(string.Format(GetMessageByKey("STUDIO_UPDATE_SUCCESS"), "客户信息"));
            // After a successful save, the dialog window closes once the message script has run.
            Page.ClientScript.RegisterStartupScript(typeof(string),
                "windowClose", "<script>window.close();</script>");
        }
        else
        {
            base.DisplayClientMessage(string.Format(GetMessageByKey("STUDIO_UPDATE_FAIL"), "客户信息"));
        }
    }

    #region 数据装载
    /// <summary>
    /// Writes the form into the first row of each data set. NewRow is called on an empty table
    /// before any Rows[0] access. Empty text becomes "", empty dates become the 1900-1-1 sentinel,
    /// empty code lists become 0, and empty amounts become "0". Text that does not parse makes the
    /// Convert calls throw.
    /// </summary>
    private void LodaDataFromControl(CustData baseCust, CustNonPerData nonPer)
    {
        #region Basecust

        if (baseCust.Tables[0].Rows.Count == 0)
        {
            baseCust.NewRow();
        }
        if (nonPer.Tables[0].Rows.Count == 0)
        {
            nonPer.NewRow();
        }

        baseCust.Tables[0].Rows[0]["CUST_KEY"] = this.txtCustID.Text;
        baseCust.Tables[0].Rows[0]["CUS_NM_LINE"] = string.IsNullOrEmpty(this.txtName.Text)
            ? "" : this.txtName.Text;

        baseCust.Tables[0].Rows[0]["CUS_ADDR_STATE"] = string.IsNullOrEmpty(this.txtAddArea.Text)
            ? "" : this.txtAddArea.Text;



        // An empty box gives 1900-1-1, the sentinel that BindDataToControl shows as blank.
        baseCust.CusImportantDt = Convert.ToDateTime(string.IsNullOrEmpty(this.txtObserve.Text) ? "1900-1-1" : this.txtObserve.Text);
        baseCust.Tables[0].Rows[0]["CUS_IMPORTANT_DT"] = string.IsNullOrEmpty(this.txtObserve.Text)
            ? Convert.ToDateTime("1900-1-1") : Convert.ToDateTime(this.txtObserve.Text);

        baseCust.Tables[0].Rows[0]["CUS_PHONE_NO"] = string.IsNullOrEmpty(this.txtPhone.Text)
            ? "" : this.txtPhone.Text;

        baseCust.Tables[0].Rows[0]["CUS_EMAIL"] = string.IsNullOrEmpty(this.txtEmail.Text)
            ? "" : this.txtEmail.Text;

        baseCust.Tables[0].Rows[0]["CUS_HOME_URL"] = string.IsNullOrEmpty(this.txtUrl.Text)
            ? "" : this.txtUrl.Text;

        baseCust.Tables[0].Rows[0]["CUS_ADDR_ZIP_CD"] = string.IsNullOrEmpty(this.txtPostId.Text)
            ? "" : this.txtPostId.Text;

        // The address comes from the hidden fields, which the client cascade keeps equal to the
        // selected option texts, not from the dropdowns themselves.
        baseCust.CusAddrCountry = hdnCountry.Value;
        baseCust.CusAddrCity = hdnCity.Value;
        baseCust.CusAddrState = hdnProvince.Value;



        baseCust.CusAddrLine1 = txtAddress.Text;

        // An unselected code list gives "0", which converts to 0; a value outside the Int16 range
        // would throw.
        baseCust.CusRelationCd = Convert.ToInt16(string.IsNullOrEmpty(ddlRelLevel.SelectedValue) ? "0" : ddlRelLevel.SelectedValue);
        baseCust.CusImportanceCd = Convert.ToInt16(string.IsNullOrEmpty(ddlImport.SelectedValue) ? "0" : ddlImport.SelectedValue);
        baseCust.CusValueCd = Convert.ToInt16(string.IsNullOrEmpty(ddlCustValue.SelectedValue) ? "0" : ddlCustValue.SelectedValue);
        baseCust.CusConCycCd = Convert.ToInt16(string.IsNullOrEmpty(ddlLnkTerm.SelectedValue) ? "0" : ddlLnkTerm.SelectedValue);

        // Convert.ToByte on a bool yields 1 for true and 0 for false, matching the == 1 test used
        // on load.
        baseCust.CusPhoneSmsservice = Convert.ToByte(this.cbxSmsService.Checked);

        baseCust.CusPhoneAreaCd = this.txtPhoneAreaId.Text;

        baseCust.CusTypInd = ddlTypeInd.SelectedValue;
        baseCust.CusLstActivityDt = DateTime.Now;
        baseCust.CusLstMaintBy = UserInfo.EmployeeID;
        baseCust.CusLstMaintDt = DateTime.Now;

        nonPer.Tables[0].Rows[0]["NP_CUST_KEY"] = string.IsNullOrEmpty(this.txtCustID.Text) ? "" : this.txtCustID.Text;
        // A missing SIC or SIC status is stored as -1, while an empty amount, borrowing power or
        // employee count is stored as 0.
        nonPer.Tables[0].Rows[0]["NP_PRIMARY_SIC_CD"] = string.IsNullOrEmpty(this.ddlSic.SelectedValue)
            ? "-1" : this.ddlSic.SelectedValue;
        nonPer.Tables[0].Rows[0]["NP_CORP_SIZE_CD"] = this.ddlcopSize.SelectedValue;
        nonPer.Tables[0].Rows[0]["NP_SIC_STATUS_CD"] = string.IsNullOrEmpty(ddlSicStatus.SelectedValue)
            ? "-1" : ddlSicStatus.SelectedValue;
        nonPer.Tables[0].Rows[0]["NP_BUS_REVENUE_AMT"] = string.IsNullOrEmpty(this.txtAmt.Text)
            ? "0" : this.txtAmt.Text;
        nonPer.Tables[0].Rows[0]["NP_COMP_BOR_POWER"] = string.IsNullOrEmpty(this.txtComPower.Text)
            ? "0" : this.txtComPower.Text;
        nonPer.Tables[0].Rows[0]["NP_NO_LOCALEMP"] = string.IsNullOrEmpty(this.txtEmpNm.Text)
            ? "0" : this.txtEmpNm.Text;
        nonPer.Tables[0].Rows[0]["NP_CUST_DOI"] = string.IsNullOrEmpty(this.txtCIEDate.Text)
            ? "1900-1-1" : this.txtCIEDate.Text;
        // The own and lease flags are written as opposites, so exactly one of them is 1.
        if (rbHouse1.Checked)
        {
            nonPer.Tables[0].Rows[0]["NP_OWN_FG"] = 0; //没有房产
            nonPer.Tables[0].Rows[0]["NP_LEASE_FG"] = 1; //租赁房产
        }
        else
        {
            nonPer.Tables[0].Rows[0]["NP_OWN_FG"] = 1; //有房产
            nonPer.Tables[0].Rows[0]["NP_LEASE_FG"] = 0; //没有租赁房产
        }

        nonPer.Tables[0].Rows[0]["NP_OWN_VALUE"] = string.IsNullOrEmpty(this.txtHouseValue.Text)
            ? "0" : this.txtHouseValue.Text;
        nonPer.Tables[0].Rows[0]["NP_LEAD_BANK_NM"] = string.IsNullOrEmpty(this.txtBank.Text)
            ? "" : this.txtBank.Text;
        nonPer.Tables[0].Rows[0]["NP_LEAD_BACK_NO"] = string.IsNullOrEmpty(this.txtAccount.Text)
            ? "" : this.txtAccount.Text;
        nonPer.Tables[0].Rows[0]["NP_TAX_REG_NO"] =
            string.IsNullOrEmpty(this.txtTax.Text) ? "" : this.txtTax.Text;

        #endregion
    }
    #endregion

    /// <summary>
    /// Runs when the name dialog returns and reloads the name shown.
    /// </summary>
    protected void btnName_Click(object sender, EventArgs e)
    {
        FillCustName();
    }
    /// <summary>
    /// Fetches the customer's name with the argument "2" and shows its name type, passed through
    /// GetMutillanguage, as the label.
    /// </summary>
    protected void FillCustName()
    {

        string custNameType;
        this.txtName.Text = custBll.GetCustName(CustKey, out  custNameType, "2");

        this.lbName.Text = GetMutillanguage(custNameType);


    }

    /// <summary>
    /// After the address dialog closes, this re-reads the stored address into the hidden fields and
    /// queues a script that re-selects the dropdowns. That script is registered after Page_Load's,
    /// so it runs later and overrides the older selection, zip and area code.
    /// </summary>
    protected void btnAddress_Click(object sender, EventArgs e)
    //客户地址修改完后返回
    {
        string country = "";
        string city = "";
        string postId = "";
        string state = "";
        string phoneAreaID = "";
        string address = custBll.GetCustAddr(this.CustKey, out country, out city, out postId, out state, out phoneAreaID);
        hdnCountry.Value = country;
        hdnProvince.Value = state;
        hdnCity.Value = city;
        this.txtAddress.Text = address;

        StringBuilder sb1 = new StringBuilder();
        sb1.Append("<script language='javascript' type='text/javascript'>");
        sb1.Append("SelectOption(selectCountry,'" + HttpUtility.JavaScriptStringEncode(country) + "');");
        sb1.Append("SelectOption(selectProvince,'" + HttpUtility.JavaScriptStringEncode(state) + "');");
        sb1.Append("ChangeDropDown('PROVINCE');");
        sb1.Append("SelectOption(selectCity,'" + HttpUtility.JavaScriptStringEncode(city) + "');");


        string strAreatext = "document.all('{0}').value = '{1}';";
        strAreatext = string.Format(strAreatext, txtPostId.ClientID, HttpUtility.JavaScriptStringEncode(postId));

        sb1.Append(strAreatext);
        sb1.AppendFormat("document.all('{0}').value = '{1}';", this.txtPhoneAreaId.ClientID, HttpUtility.JavaScriptStringEncode(phoneAreaID));


        // The CITY cascade and the country change can blank the hidden fields on the client, so
        // they are set again last.
        sb1.Append("hdnCountry.value='" + HttpUtility.JavaScriptStringEncode(country) + "';");
        sb1.Append("hdnProvince.value='" + HttpUtility.JavaScriptStringEncode(state) + "';");
        sb1.Append("hdnCity.value='" + HttpUtility.JavaScriptStringEncode(city) + "';");
        sb1.Append("</script>");
        if (!Page.ClientScript.IsClientScriptBlockRegistered("refselect"))
        {
            Page.ClientScript.RegisterStartupScript(typeof(string), "refselect", sb1.ToString());
        }
    }

    /// <summary>
    /// Reloads the phone number, area code and SMS flag after the phone dialog closes. The
    /// area-code script is registered after Page_Load's, so it overwrites the value the earlier
    /// script wrote.
    /// </summary>
    protected void btnPhone_Click(object sender, EventArgs e)
    {
        string areaId = "";
        string ext = "";
        bool isSmsService = false;
        string phone = custBll.GetCustPhone(CustKey, out  areaId, out  ext, out  isSmsService);
        this.txtPhone.Text = phone;
        this.txtPhoneAreaId.Text = areaId;
        this.cbxSmsService.Checked = isSmsService;
        StringBuilder sb1 = new StringBuilder();
        sb1.Append("<script>");
        sb1.AppendFormat("document.all('{0}').value = '{1}';", this.txtPhoneAreaId.ClientID, HttpUtility.JavaScriptStringEncode(this.txtPhoneAreaId.Text));
        sb1.Append("</script>");
        if (!Page.ClientScript.IsClientScriptBlockRegistered("changAreaCd"))
        {
            Page.ClientScript.RegisterStartupScript(typeof(string), "changAreaCd", sb1.ToString());
        }
    }
}
