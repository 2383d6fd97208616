/*
 * Creates a new customer together with one contact. Page_Load ends the response for users without
 * browse rights on CUST_NEW, and enables Save only with operate rights. On the first request it
 * fills the code dropdowns and generates an ID through InitData. On every request it registers the
 * country, province and city arrays and the script that fills the cascading dropdowns in the
 * browser. That script writes the chosen names into hidden fields and the area code and zip into
 * text boxes, and btnSave_Click reads those values. The radio list switches between the personal
 * ("1") and commercial ("2") layouts. Save builds CustData and LinkManData, calls CreatCustomer,
 * registers the closing scripts and can redirect to the detail page. btnInit re-runs InitData.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.MarketAnalysis.Marketing;
using Lorrolio.CRMS.Entities.CustomerData;

public partial class CustomerResource_Usercontrols_CreateCustomer :UserControlBase
{
    #region 变量
    /// <summary>
    /// One business object per control instance, used by btnSave_Click to create the customer.
    /// </summary>
    private Customer custBLL = new Customer();
    #endregion

    #region 页面事件

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            //过程权限：＝ 客户资料管理-新建＝
            if (Authorization.Validate(User_ID, Function.CUST_NEW, Operate.BROWSE) == false)
            {
                // Response.End stops the request here, so a user without browse rights gets no
                // form.
                this.Response.End();
            }
            //过程权限：＝ 客户资料管理-新建 ＝
            if (Authorization.Validate(User_ID, Function.CUST_NEW, Operate.OPERATE))
            {
                this.btnSave.Enabled = true;
            }
            else
            {
                this.btnSave.Enabled = false;
            }

            this.InitData();

            //添加下拉列表onChange
            this.ddlCountry.Attributes["onChange"] = "ChangeDropDown('country')";
            this.ddlProvince.Attributes["onChange"] = "ChangeDropDown('province')";
            this.ddlCity.Attributes["onChange"] = "ChangeDropDown('city')";

            this.txtName.Attributes["onKeyUp"] = "ChangeSelf()";
            this.chkSelf.Attributes["onClick"] = "ChangeSelf()";
        }
        // This sits outside the first-request block, so the hook is set again on every request
        // while "1" is selected. On the postback that switches to "2",
        // rbtLstCustomer_SelectedIndexChanged runs after Page_Load and clears it again.
        if (this.rbtLstCustomer.SelectedValue == "1")
            this.txtCustPhone.Attributes["onKeyUp"] = "ChangeTel(" + this.txtLinkmanPhone.ClientID + ")";

        // Registered scripts are emitted for a single request only, so both the arrays and the
        // dropdown script must be registered on every request. Otherwise the client-filled lists
        // would be empty after a postback.
        this.CreateJavascriptAray();
        this.CreateJavascript();
    }

    protected void rbtLstCustomer_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Values other than "1" and "2" leave the layout unchanged.
        switch (this.rbtLstCustomer.SelectedValue)
        {
            case "1":
                this.trPersonal1.Visible = true;
                this.trPersonal2.Visible = true;
                this.trCommerce.Visible = false;
                this.chkSelf.Enabled = true;
                //新增必须和本人相同
                this.chkSelf.Checked = true;
                this.chkSelf.Visible = true;
                this.txtExtension.Visible = true;
                this.Label11.Visible = true;
                break;
            case "2":
                this.trPersonal1.Visible = false;
                this.trPersonal2.Visible = false;
                this.trCommerce.Visible = true;
                this.chkSelf.Checked = false;
                this.chkSelf.Enabled = false;
                this.chkSelf.Visible = false;
                //客户为商业客户时，直接将联系人清空
                this.txtLinkman.Text = string.Empty;
                // Removes the ChangeTel hook that Page_Load may have added earlier in this same
                // request.
                this.txtCustPhone.Attributes["onKeyUp"] = "";
                this.txtExtension.Visible = false;
                this.Label11.Visible = false;
                break;
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        CustData custData = new CustData();
        LinkManData linkManData = new LinkManData();
        custData.NewRow();
        // Both ID boxes start with the same generated ID from InitData, so the key is that ID in
        // either mode unless the user edited one of the boxes.
        custData.CustKey = (this.rbtLstCustomer.SelectedValue == "1") ? this.txtPersonalCustID.Text : this.txtCommerceCustID.Text;
        custData.CusGreeting = (this.rbtLstCustomer.SelectedValue == "1") ? this.ddlGreeting.Text : string.Empty;
        custData.CusCareerId = (this.rbtLstCustomer.SelectedValue == "1") ? this.ddlWork.Text : string.Empty;
        custData.CusNmLine = (this.rbtLstCustomer.SelectedValue == "1") ? this.txtName.Text : this.txtCommerceName.Text;
        // Code dropdown values must be numeric strings here, because Convert.ToInt16 throws
        // FormatException on anything else, including an empty value.
        custData.CusPhoneTypCd = Convert.ToInt16(this.ddlPhoneType.SelectedValue);
        // Country, province and city come from the hidden fields, which the client script fills
        // with the selected option's text, not its id.
        custData.CusAddrCountry = this.hdnCountry.Value;
        custData.CusPhoneAreaCd = this.txtAreaID.Text;
        custData.CusPhoneNo = this.txtCustPhone.Text;
        custData.CusPhoneExt = this.txtExtension.Text;
        custData.CusAddrTypCd = Convert.ToInt16(this.ddlAddressType.SelectedValue);
        custData.CusAddrState = this.hdnProvince.Value;
        custData.CusAddrCity = this.hdnCity.Value;
        custData.CusEmail = this.txtMail.Text;
        custData.CusAddrZipCd = this.txtPostCode.Value;
        custData.CusAddrLine1 = this.txtAddress.Text;
        // This is the radio value, so it is 1 for personal and 2 for commercial.
        custData.CusTypCd = Convert.ToInt16(this.rbtLstCustomer.SelectedValue);
        custData.CusCreateBy = UserInfo.EmployeeID;
        custData.CusCreateDt = DateTime.Now;
        custData.CusLstActivityDt = DateTime.Now;
        // Convert.ToByte maps true to 1 and false to 0.
        custData.CusPhoneSmsservice = Convert.ToByte(this.chb_SmsService.Checked);
        custData.CusTypInd = this.ddlTypeInd.SelectedValue;
        custData.CusOriginCd = Convert.ToInt16(this.ddlSource.SelectedValue);
        // Only origin code 2 stores the selected marketing activity key (MKT_KEY from ddlTGHD).
        // Other origins leave CusOriginIfo unset.
        if (custData.CusOriginCd == 2)
        {
            custData.CusOriginIfo = this.ddlTGHD.SelectedValue;
        }
        // For roles "2" and "5", the new customer is assigned to its creator at once, with the
        // current time. Other roles leave it unassigned.
        if (UserInfo.RoleID == "2" || UserInfo.RoleID == "5")
        {   //2 客服人员
            custData.CusEmpId = UserInfo.EmployeeID.Trim();
            custData.UcsAssignDt = DateTime.Now;
        }

        //联系人数据
        linkManData.NewRow();
        // In commercial mode txtLinkman was cleared on the type switch, so the contact name is
        // whatever was typed afterwards.
        linkManData.CcmName = this.txtLinkman.Text;
        linkManData.CcmTel = this.txtLinkmanPhone.Text;
        try
        {
            // A false result shows the INFOR_0008 message with "客户" inserted, plus a note about
            // possible duplicates. The early return skips the closing scripts.
            if (!custBLL.CreatCustomer(custData, linkManData))
            {
                this.DisplayClientMessage(string.Format(this.GetMessageByKey("INFOR_0008"), "客户") + ", 请仔细检查数据！数据可能有存在重复．");
                return;
            }
            //保存且关闭
            Page.ClientScript.RegisterClientScriptBlock(typeof(string), "window", "<script language=\"javascript\" type=\"text/javascript\">window.returnValue = true;</script>");
            // Passes btnInit's client id so the client-side ConfirmMessage can reach that button,
            // whose server handler resets the form.
            Page.ClientScript.RegisterStartupScript(typeof(string), "confirm", "<script language=\"javascript\" type=\"text/javascript\">ConfirmMessage('" + btnInit.ClientID + "')</script>");
            if (chkDetails.Checked)
            {
                //客户类型
                string custType = this.rbtLstCustomer.SelectedValue;
                // Passing true ends the response, so the page is not rendered and the scripts
                // registered above never reach the browser on this path.
                Response.Redirect("../CustomerManage/CustomerInfoNew.aspx?CustKey=" + this.txtPersonalCustID.Text + "&CustType=" + custType + "&Status=edit", true);
            }
        }
        catch
        {
            throw;
        }
    }

    #endregion

    #region 初始化方法－－
    /// <summary>
    /// 初始化数据
    /// </summary>
    private void InitData()
    {
        // Each dropdown is bound to its code list and then set to its first item; ddlSource and
        // ddlTypeInd are bound without that reset.
        UIHelper.BindCodesToDdl(this.ddlGreeting, "CUS_GREETING", false);
        this.ddlGreeting.SelectedIndex = 0;
        UIHelper.BindCodesToDdl(this.ddlWork, "CUS_CAREER_ID", false);
        this.ddlWork.SelectedIndex = 0;
        UIHelper.BindCodesToDdl(this.ddlPhoneType, "CUS_PHONE_TYP_CD", false);
        this.ddlPhoneType.SelectedIndex = 0;
        UIHelper.BindCodesToDdl(this.ddlAddressType, "CUS_ADDR_TYP_CD", false);
        this.ddlAddressType.SelectedIndex = 0;
        UIHelper.BindCodesToDdl(this.ddlSource, "CUS_ORIGIN_CD", false);
        // Changing the source runs the client function changeSource; the server reads the
        // marketing choice only when the origin code is 2.
        this.ddlSource.Attributes.Add("onchange", "changeSource()");
        //绑定客户类型
        UIHelper.BindCodesToDdl(this.ddlTypeInd, "CUS_TYP_IND", false);

        //ID产生规则
        this.txtPersonalCustID.Text = Lorrolio.CRMS.BLL.SystemSetting.IDGenerator.GetID("0");
        this.txtCommerceCustID.Text = this.txtPersonalCustID.Text;

        //市场营销活动动
        MarketingBA marketBLL = new MarketingBA();
        // Only effective marketing activities are listed, with MKT_NAME as the text and MKT_KEY as
        // the value.
        DataTable dt = marketBLL.GetEffectiveMarketing();
        this.ddlTGHD.DataSource = dt;
        this.ddlTGHD.DataTextField = "MKT_NAME";
        this.ddlTGHD.DataValueField = "MKT_KEY";
        this.ddlTGHD.DataBind();
        if (this.ddlTGHD.Items.Count == 0)
        {
            // With no activities the list gets one blank item whose value is an empty string, so
            // it never renders empty.
            this.ddlTGHD.Items.Add(new ListItem(" ", ""));
        }
    }

    #region 输出Javascript
    /// <summary>
    /// 输出Javascript
    /// </summary>
    private void CreateJavascript()
    {
        // The script is registered as a startup script, so it runs after the form's elements exist
        // and can find them by ClientID. It reads aryCountry, aryProvince and aryCity as
        // registered by CreateJavascriptAray.
        System.Text.StringBuilder sb = new StringBuilder();
        sb.Append("<script language='javascript' type='text/javascript'> \n");
        sb.AppendFormat("  var selectCountry= document.getElementById('{0}');\n", this.ddlCountry.ClientID);
        sb.AppendFormat("  var selectProvince=document.getElementById('{0}');\n", this.ddlProvince.ClientID);
        sb.AppendFormat("  var selectCity=document.getElementById('{0}');\n", this.ddlCity.ClientID);
        sb.AppendFormat("  var txtArea=document.getElementById('{0}');\n", this.txtAreaID.ClientID);
        sb.AppendFormat("  var txtZip=document.getElementById('{0}');\n", this.txtPostCode.ClientID);
        sb.AppendFormat("  var txtCountry=document.getElementById('{0}');\n", this.txtCountryID.ClientID);
        sb.AppendFormat("  var txtName=document.getElementById('{0}');\n", this.txtName.ClientID);
        sb.AppendFormat("  var txtLinkman=document.getElementById('{0}');\n", this.txtLinkman.ClientID);
        sb.AppendFormat("  var chkSelf=document.getElementById('{0}');\n", this.chkSelf.ClientID);

        sb.AppendFormat("  var hdnCountry=document.getElementById('{0}');\n", this.hdnCountry.ClientID);
        sb.AppendFormat("  var hdnProvince=document.getElementById('{0}');\n", this.hdnProvince.ClientID);
        sb.AppendFormat("  var hdnCity=document.getElementById('{0}');\n", this.hdnCity.ClientID);
        // A RadioButtonList renders each item with its ClientID plus an index suffix, so '_0' is
        // the first radio button.
        sb.AppendFormat("  var radPerson=document.getElementById('{0}_0');\n", this.rbtLstCustomer.ClientID);

        sb.AppendFormat("  var txtLinkManTel=document.getElementById('{0}');\n", this.txtLinkmanPhone.ClientID);
        sb.AppendFormat("  var txtCustPhone=document.getElementById('{0}');\n", this.txtCustPhone.ClientID);

        #region 下拉列表js部分
        // Fills the country dropdown from aryCountry entries laid out as [id, name, pinyin, code]:
        // the option text is the name and the value is the id. The following
        // ChangeDropDown('country') then cascades the initial selection down to province, city,
        // area and zip.
        sb.Append("  for(i = 0; i < aryCountry.length; i++) \n");
        sb.Append("  { \n");
        sb.Append("     var arr = new Array(); \n");
        sb.Append("     arr = aryCountry[i];\n");
        sb.Append("     var newOpt = new Option(arr[1], arr[0]);\n");
        sb.Append("     var selLength = selectCountry.length;\n");
        sb.Append("     selectCountry.options[selLength]  = newOpt; \n");
        sb.Append("  } \n");

        sb.Append("  ChangeDropDown('country');\n");

        sb.Append("  function AddSelectOption(objectToFill, optionText, optionValue)\n");
        sb.Append("  { \n");
        sb.Append("     var selLength = objectToFill.length;\n");
        sb.Append("     var newOpt = new Option(optionText , optionValue );\n");
        sb.Append("     objectToFill.options[selLength]  = newOpt;\n");
        sb.Append("  } \n");

        sb.Append("  function ClearDropDown(objSelect)\n");
        sb.Append("  { \n");
        // Removing from the last option backwards keeps the remaining indexes valid while options
        // are deleted.
        sb.Append("     for(var j = (objSelect.options.length - 1); j >= 0; j--)\n");
        sb.Append("       { \n");
        sb.Append("          objSelect.options[j] = null;\n");
        sb.Append("       } \n");
        sb.Append("  } \n");

        // Looks up the selected country's code at index 3 of its aryCountry entry. txtCountry
        // stays '' when no entry matches.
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

        // A city matches only when its id, country id (index 3) and province id (index 4) all
        // agree. With the entry [7,'n','p',1,2,'a','z'] and the ids 1, 2 and 7, the area becomes
        // 'a' and the zip 'z'.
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

        // The switch runs as a cascade. COUNTRY refills the provinces and calls PROVINCE. PROVINCE
        // refills the cities and calls CITY. CITY fills the area and zip. Each level stores its
        // selected option's text in a hidden field for the server.
        sb.Append("  function ChangeDropDown(typeID)\n");
        sb.Append("  { \n");
        // With an empty list, selectedIndex is -1 and options[-1].value throws. The catch swallows
        // this so the page shows no script error.
        sb.Append("     try { \n");  //捕获不能获取界面上选中值的异常
        sb.Append("     switch (typeID.toUpperCase())\n");
        sb.Append("     { \n");
        sb.Append("       case 'COUNTRY':\n");
        sb.Append("         ClearDropDown(selectProvince);\n");
        sb.Append("         for(i = 0; i < aryProvince.length; i++)\n");
        sb.Append("         { \n");
        // Index 2 of a province entry is its country id. JavaScript == compares the number with
        // the option's string value loosely.
        sb.Append("           if(aryProvince[i][2] == selectCountry.options[selectCountry.selectedIndex].value)\n");
        sb.Append("             AddSelectOption(selectProvince, aryProvince[i][1], aryProvince[i][0]);\n");
        sb.Append("         } \n");
        sb.Append("         ChangeDropDown('province');\n");
        sb.Append("         GetCountryCodeByID(selectCountry.options[selectCountry.selectedIndex].value);\n");
        sb.Append("         hdnCountry.value = selectCountry.options[selectCountry.selectedIndex].text;\n");
        sb.Append("         break;\n");
        sb.Append("       case 'PROVINCE':\n");
        sb.Append("         ClearDropDown(selectCity);\n");
        sb.Append("         for(i = 0; i < aryCity.length; i++)\n");
        sb.Append("         { \n");
        sb.Append("           if(aryCity[i][3] == selectCountry.options[selectCountry.selectedIndex].value && aryCity[i][4] == selectProvince.options[selectProvince.selectedIndex].value)\n");
        sb.Append("             AddSelectOption(selectCity, aryCity[i][1], aryCity[i][0]);\n");
        sb.Append("         } \n");
        // With no provinces for the country, the hidden province is set to '' instead of reading a
        // missing option.
        sb.Append("         hdnProvince.value = selectProvince.selectedIndex < 0  ? '' : selectProvince.options[selectProvince.selectedIndex].text ;\n");
        sb.Append("         ChangeDropDown('city');\n");
        sb.Append("         break;\n");
        sb.Append("       case 'CITY':\n");
        sb.Append("         var countryID =selectCountry.options[selectCountry.selectedIndex].value; \n");
        // With no selection the id becomes 0, so GetAreaAndZipByID matches no city unless an entry
        // has id 0, and the area and zip stay ''.
        sb.Append("         var provinceID = selectProvince.selectedIndex < 0 ? 0 : selectProvince.options[selectProvince.selectedIndex].value; \n");
        sb.Append("         var cityID = selectCity.selectedIndex < 0 ? 0 : selectCity.options[selectCity.selectedIndex].value; \n");
        
        sb.Append("         hdnCity.value = selectCity.selectedIndex < 0  ? '' : selectCity.options[selectCity.selectedIndex].text ;\n");
        sb.Append("         GetAreaAndZipByID(countryID, provinceID, cityID);\n");
        sb.Append("         break;\n");
        sb.Append("     } \n");
        sb.Append("     } \n");
        sb.Append("     catch (exception) {\n");
        sb.Append("         var iii = 0; \n");
        sb.Append("     } \n");
        sb.Append("  } \n");
        #endregion
        sb.Append("</script> \n");
        //加载javascript
        if (!this.Page.ClientScript.IsClientScriptBlockRegistered("CountryAndProvinceAndCity"))
        {
            this.Page.ClientScript.RegisterStartupScript(typeof(string), "CountryAndProvinceAndCity", sb.ToString());
        }

    }
    #endregion

    #region 输出Javascript数组--用于国家、省、市别
    /// <summary>
    /// 输出Javascript数组
    /// </summary>
    private void CreateJavascriptAray()
    {
        DataSet countryData = DictionaryHelper.GetAllCountry();
        DataSet provinceData = DictionaryHelper.GetAllProvinder();
        DataSet cityData = DictionaryHelper.GetAllCity();
        GetMutillanguageDataTable(countryData, new string[] { "COUNTRY" });
        GetMutillanguageDataTable(provinceData, "PROVINCE");
        GetMutillanguageDataTable(cityData, "CITY");

        System.Text.StringBuilder sbCountry = new StringBuilder();
        System.Text.StringBuilder sbProvince = new StringBuilder();
        System.Text.StringBuilder sbCity = new StringBuilder();

        int index = 0;
        foreach (DataRow row in countryData.Tables["DICT_COUNTRIES"].Rows)
        {
            string itemCountry = "[{0}, '{1}', '{2}', '{3}']";
            // Text fields pass through JavaScriptStringEncode so quotes or backslashes cannot end
            // the single-quoted literal early. The numeric ids are inserted unquoted, so they must
            // be plain numbers for the array to parse.
            itemCountry = string.Format(itemCountry, row["COUNTRY_ID"].ToString(),		//国家序列号
                HttpUtility.JavaScriptStringEncode(row["COUNTRY"].ToString()),				//国家名
                HttpUtility.JavaScriptStringEncode(row["PY_CODE"].ToString()),				//拼写码
                HttpUtility.JavaScriptStringEncode(row["COUNTRY_CODE"].ToString()));		//国家代码   
            sbCountry.Append(itemCountry);
            index++;
            // A comma is added only between items, so three rows produce "[..],[..],[..]" with no
            // trailing comma.
            if (index < countryData.Tables["DICT_COUNTRIES"].Rows.Count)
            {
                sbCountry.Append(",");
            }
            else
            {
                sbCountry.Append("");
            }
        }

        index = 0;
        foreach (DataRow row in provinceData.Tables["DICT_PROVINCES"].Rows)
        {
            string itemProvince = "[{0}, '{1}', {2}, '{3}']";
            // COUNTRY_ID is left unquoted at index 2, which is the position the COUNTRY case of
            // ChangeDropDown compares with the selected country.
            itemProvince = string.Format(itemProvince, row["PROVINCE_ID"].ToString(),		//省自动编码
                HttpUtility.JavaScriptStringEncode(row["PROVINCE"].ToString()),			//省名
                row["COUNTRY_ID"].ToString(),		//国家软键
                HttpUtility.JavaScriptStringEncode(row["PY_CODE"].ToString()));		//拼写码
            sbProvince.Append(itemProvince);
            index++;
            if (index < provinceData.Tables["DICT_PROVINCES"].Rows.Count)
            {
                sbProvince.Append(",");
            }
            else
            {
                sbProvince.Append("");
            }
        }

        index = 0;
        foreach (DataRow row in cityData.Tables["DICT_CITIES"].Rows)
        {
            string itemCity = "[{0}, '{1}', '{2}', {3}, {4}, '{5}', '{6}']";
            // City entries are laid out as [id, name, pinyin, country id, province id, area code,
            // zip]. The PROVINCE and CITY cases and GetAreaAndZipByID rely on these positions.
            itemCity = string.Format(itemCity, row["CITY_ID"].ToString(),		//城市自动编码
                HttpUtility.JavaScriptStringEncode(row["CITY"].ToString()),		//城市名
                HttpUtility.JavaScriptStringEncode(row["PY_CODE"].ToString()),		//拼写码
                row["COUNTRY_ID"].ToString() ,		//国家软键
                row["PROVINCE_ID"].ToString(), 	//省自动编码
                HttpUtility.JavaScriptStringEncode(row["AREA_Code"].ToString()), 		//地区码
                HttpUtility.JavaScriptStringEncode(row["ZIP"].ToString()));			//邮政编码 
            sbCity.Append(itemCity);
            index++;
            if (index < cityData.Tables["DICT_CITIES"].Rows.Count)
            {
                sbCity.Append(",");
            }
            else
            {
                sbCity.Append("");
            }
        }
        //加载javascript
        this.Page.ClientScript.RegisterArrayDeclaration("aryCountry", sbCountry.ToString());
        this.Page.ClientScript.RegisterArrayDeclaration("aryProvince", sbProvince.ToString());
        this.Page.ClientScript.RegisterArrayDeclaration("aryCity", sbCity.ToString());
    }
    #endregion

    protected void btnInit_Click(object sender, EventArgs e)
    {
        // Reloads the dropdowns and issues a new ID, but does not clear the other text boxes.
        // chkSelf ends up checked only when the first radio item is selected.
        this.InitData();
        if (rbtLstCustomer.SelectedIndex == 0)
        {
            chkSelf.Checked = true;
        }
        else
        {
            chkSelf.Checked = false;
        }
    }

    #endregion

}
