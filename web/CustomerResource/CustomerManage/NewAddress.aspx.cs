/*
 * Adds, edits or shows one customer address in a web form whose country, province and city lists
 * cascade in the browser. On every request, Page_Load first registers the country, province and
 * city arrays and then the script that fills the three lists from them. On the first load, the
 * query string sets the mode: update or view with AddrId and CustKey, or New with CustId. The mode
 * and keys are kept in ViewState. The script copies the chosen region names into hidden fields.
 * BindData fills those fields from the stored row, and btnSave_Click sends them to the Address
 * object's Add or Update methods.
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

using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.CustomerResource.Customer;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomerData;


public partial class CustomerResource_CustomerManage_NewAddress : PageBase
{
    #region 变量
    /// <summary>
    /// Business object shared by BindData, which reads a row through it, and btnSave_Click, which
    /// adds or updates through it.
    /// </summary>
    protected Address addr = new Address();
    #endregion

    #region 表示层属性
    /// <summary>
    /// 地址KEY
    /// </summary>
    public int AddressId
    {
        // Returns 0 when nothing is stored, which is the value New mode passes to
        // eiAddress.NoFieldValue.
        get
        {
            if (ViewState["AddrId"] != null)
                return Convert.ToInt32(ViewState["AddrId"]);
            return 0;
        }
        set
        {
            ViewState["AddrId"] = value;
        }

    }

    /// <summary>
    /// 客户KEY
    /// </summary>
    public string CustomerId
    {
        // Set only in New mode from the CustId query value, and empty otherwise.
        get
        {
            if (ViewState["CustId"] != null)
                return ViewState["CustId"].ToString();
            return string.Empty;
        }
        set
        {
            ViewState["CustId"] = value;
        }
    }

    /// <summary>
    /// 页面状态
    /// </summary>
    public string PageStatus
    {
        // Holds "New" or the query's model value in its original casing, so every check on it
        // ignores case. It is empty when neither model nor CustId was given, and then saving does
        // nothing.
        get
        {
            if (ViewState["Status"] != null)
                return ViewState["Status"].ToString();
            return string.Empty;
        }
        set
        {
            ViewState["Status"] = value;
        }
    }
    #endregion

    #region 页面

    //参数：CustKey 客户,CustID 客户ID, model update 编辑,  view  查看
    protected void Page_Load(object sender, EventArgs e)
    {
        // An expiry of -1 marks the response as already stale, so the browser requests the form
        // again instead of reusing a cached copy.
        Response.Expires = -1;
        // Runs on postbacks too, because the cascade script and the update-mode script below read
        // aryCountry, aryProvince and aryCity on each render.
        CreateJavascriptAray();
        CreateJavascript();
        if (!Page.IsPostBack)
        {
            InitData();
            //修改或详细显示时
            if (string.Equals(Request.QueryString["model"], "update", StringComparison.OrdinalIgnoreCase) || string.Equals(Request.QueryString["model"], "view", StringComparison.OrdinalIgnoreCase))
            {
                PageStatus = Request.QueryString["model"];
                // Convert.ToInt32 turns a missing AddrId into 0 and throws FormatException on
                // non-numeric text.
                AddressId = Convert.ToInt32(Request.QueryString["AddrId"]);
                // Without CustKey the page shows an error and returns early. BindData,
                // ViewPageStatus and the eiAddress setup are then skipped, but PageStatus is
                // already set.
                if (!object.Equals(Request.QueryString["CustKey"], null))
                    ViewState["CustKey"] = Request.QueryString["CustKey"].ToString();
                else
                {
                    DisplayClientMessage("客户编号错误");
                    return;
                }
                //绑定数据
                BindData();
                // Runs after BindData so the panel keeps the loaded values but locks them in view
                // mode.
                ViewPageStatus();
            }
            //新增客户时
            else
            {
                // With no CustId either, PageStatus stays empty.
                if (!object.Equals(Request.QueryString["CustId"], null))
                {
                    CustomerId = Request.QueryString["CustId"];
                    PageStatus = "New";
                }
            }
            // Points eiAddress at the CUST_ADDR table's audit columns and at CA_KEY with the
            // current AddressId, which is 0 in New mode.
            eiAddress.CreateBy = "CA_CREATE_BY";
            eiAddress.CreateDate = "CA_CREATE_DT";
            eiAddress.EditBy = "CA_LST_MAINT_BY";
            eiAddress.EditDate = "CA_LST_MAINT_DT";
            eiAddress.NoField = "CA_KEY";
            eiAddress.NoFieldValue = AddressId.ToString();
            eiAddress.TableName = "CUST_ADDR";
            eiAddress.RowType = RowType.NewAndModify;
            eiAddress.LabelStyle = "width:auto;text-align: left;";

        }
        // Attached on every request. Only the city list sets cityStatus to 1, so that the CITY
        // branch copies the chosen city's text into hdnCity.
        ddlCountry.Attributes["onChange"] = "ChangeDropDown('country')";
        ddlProvince.Attributes["onChange"] = "ChangeDropDown('province')";
        ddlCity.Attributes["onChange"] = "cityStatus = 1; ChangeDropDown('city');";

        // In update or view mode, replays the stored selection after the cascade script has filled
        // the lists by its own defaults. It selects each stored name by text and re-cascades
        // between levels. For a country other than 中国 it rebuilds the provinces first.
        if (PageStatus.Equals("Update", StringComparison.CurrentCultureIgnoreCase) || PageStatus.Equals("View", StringComparison.CurrentCultureIgnoreCase))
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<script language='javascript' type='text/javascript'>");
            sb.Append("SelectOption(selectCountry,'" + JsEncode(hdnCountry.Value) + "');");
            if (hdnCountry.Value != "中国")
            {
                sb.Append("ChangeDropDown('country');");
            }
            sb.Append("SelectOption(selectProvince,'" + JsEncode(hdnProvince.Value) + "');");
            sb.Append("ChangeDropDown('province');");
            sb.Append("SelectOption(selectCity,'" + JsEncode(hdnCity.Value) + "');");
            // GetAreaAndZipByID overwrote txtZip during the city cascade, so the zip saved by
            // BindData is written back last.
            sb.Append("txtZip.value='" + JsEncode(ViewState["zipCode"].ToString()) + "';");
            sb.Append("</script>");
            if (!Page.ClientScript.IsClientScriptBlockRegistered("select"))
                Page.ClientScript.RegisterStartupScript(typeof(string), "select", sb.ToString());
        }

    }

    private static string JsEncode(string s)
    {
        StringBuilder sb = new StringBuilder();
        foreach (char c in s ?? string.Empty)
        {
            if (char.IsLetterOrDigit(c))
                sb.Append(c);
            else
                sb.AppendFormat("\\u{0:x4}", (int)c);
        }
        return sb.ToString();
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    private void InitData()
    {
        //地址类型
        UIHelper.BindCodesToDdl(ddlAddrType, "CUS_ADDR_TYP_CD", false);
        // The first code in the list is the default address type.
        ddlAddrType.SelectedIndex = 0;
    }

    /// <summary>
    /// 根据页面状态判断页面的显示内容
    /// </summary>
    private void ViewPageStatus()
    {
        // Any other status, such as New or empty, leaves the panel and button as the markup
        // defines them.
        switch (PageStatus.ToLower())
        {
            case "update":
                pnlInput.Enabled = true;
                break;
            case "view":
                pnlInput.Enabled = false;
                btnSave.Visible = false;
                break;
        }
    }


    /// <summary>
    /// 绑定数据
    /// </summary>
    protected void BindData()
    {
        // Looks up the row by both the address key and the customer key. When no row matches, the
        // controls keep their defaults.
        DataTable dt = addr.GetAddressByKey(AddressId, ViewState["CustKey"].ToString());
        if (dt.Rows.Count > 0)
        {
            // A database null arrives as DBNull, whose ToString is an empty string.
            ddlAddrType.SelectedValue = dt.Rows[0]["CA_ADDR_TYP"] != null ? dt.Rows[0]["CA_ADDR_TYP"].ToString() : "0";
            hdnCountry.Value = dt.Rows[0]["CA_ADDR_COUNTRY"] != null ? dt.Rows[0]["CA_ADDR_COUNTRY"].ToString() : "中国";
            hdnProvince.Value = dt.Rows[0]["CA_ADDR_STATE"] != null ? dt.Rows[0]["CA_ADDR_STATE"].ToString() : "";
            hdnCity.Value = dt.Rows[0]["CA_ADDR_CITY"] != null ? dt.Rows[0]["CA_ADDR_CITY"].ToString() : "";
            txtAddress.Text = dt.Rows[0]["CA_ADDR_LINE1"] != null ? dt.Rows[0]["CA_ADDR_LINE1"].ToString() : "";
            txtPostCode.Text = dt.Rows[0]["CA_ADDR_ZIP_CD"] != null ? dt.Rows[0]["CA_ADDR_ZIP_CD"].ToString() : "";
            // Kept apart from txtPostCode because the browser script replaces the text box with
            // the selected city's zip.
            ViewState["zipCode"] = txtPostCode.Text;


            //地区
            ddlCountry.Items.Add(new ListItem(hdnCountry.Value, "0"));
            ddlProvince.Items.Add(new ListItem(hdnProvince.Value, "0"));
            ddlCity.Items.Add(new ListItem(hdnCity.Value, "0"));
        }

    }


    /// <summary>
    /// Builds the cascade script. Array rows are laid out as follows: country [id, name, py, code];
    /// province [id, name, countryId, py]; city [id, name, py, countryId, provinceId, area, zip].
    /// Function declarations are hoisted, so the top-level calls can run before the definitions
    /// that follow them.
    /// </summary>
    private void CreateJavascript()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='javascript' type='text/javascript'> \n");
        // Stays 0 during automatic cascades and becomes 1 only through the city list's onChange.
        sb.Append("var cityStatus = 0; \n");
        sb.AppendFormat("  var selectCountry= document.getElementById('{0}');\n", ddlCountry.ClientID);
        sb.AppendFormat("  var selectProvince=document.getElementById('{0}');\n", ddlProvince.ClientID);
        sb.AppendFormat("  var selectCity=document.getElementById('{0}');\n", ddlCity.ClientID);
        sb.AppendFormat("  var txtZip=document.getElementById('{0}');\n", txtPostCode.ClientID);
        sb.AppendFormat("  var hdnCountry=document.getElementById('{0}');\n", hdnCountry.ClientID);
        sb.AppendFormat("  var hdnProvince=document.getElementById('{0}');\n", hdnProvince.ClientID);
        sb.AppendFormat("  var hdnCity=document.getElementById('{0}');\n", hdnCity.ClientID);
        // Removes the single items rendered by BindData before the lists are filled from the
        // arrays.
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

        // Cascades from whichever country ends up selected, filling the provinces, then the
        // cities, then the zip.
        sb.Append("  ChangeDropDown('country');\n");

        sb.Append("  function AddSelectOption(objectToFill, optionText, optionValue)\n");
        sb.Append("  { \n");
        sb.Append("     var selLength = objectToFill.length;\n");
        sb.Append("     var newOpt = new Option(optionText , optionValue );\n");
        sb.Append("     objectToFill.options[selLength]  = newOpt;\n");
        sb.Append("  } \n");

        sb.Append("  function ClearDropDown(objSelect)\n");
        sb.Append("  { \n");
        // Walks backwards because setting an option to null removes it and shifts the later
        // indexes.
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

        // Sets the zip from index 6 of the city row that matches all three ids. If none matches,
        // the zip is left empty; for example, an empty city list gives cityID 0.
        sb.Append("  function GetAreaAndZipByID(countryID, provinceID, cityID) \n");
        sb.Append("  { \n");
        sb.Append("     txtZip.value = '';\n");
        sb.Append("     for(var i= 0; i < aryCity.length; i++)\n");
        sb.Append("     { \n");
        sb.Append("       if(aryCity[i][0] == cityID && aryCity[i][3] == countryID && aryCity[i][4] == provinceID)\n");
        sb.Append("       { \n");
        sb.Append("         txtZip.value = aryCity[i][6];\n");
        sb.Append("         break;\n");
        sb.Append("       } \n");
        sb.Append("     } \n");
        sb.Append("  } \n");

        // Matches on visible text because the hidden fields store names, not ids. The first match
        // wins, and with no match the current selection stays.
        sb.Append("  function SelectOption( ddl , text) \n");
        sb.Append("  {\n ");
        sb.Append("      for(var i = 0 ; i < ddl.length; i++)\n");
        sb.Append("      {\n");
        sb.Append("         if(ddl.options[i].text ==text){ ddl.options[i].selected = true;break;}}}");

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
        // Index 2 of a province row is its country id.
        sb.Append("           if(aryProvince[i][2] == selectCountry.options[selectCountry.selectedIndex].value)\n");
        sb.Append("                AddSelectOption(selectProvince, aryProvince[i][1], aryProvince[i][0]);\n");
        sb.Append("         } \n");
        // The hidden fields carry display text, which is what btnSave_Click saves.
        sb.Append("         hdnCountry.value = selectCountry.options[selectCountry.selectedIndex].text;\n");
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
        // selectedIndex is -1 when the rebuilt list is empty, which gives an empty name.
        sb.Append("         hdnProvince.value = selectProvince.selectedIndex < 0  ? '' : selectProvince.options[selectProvince.selectedIndex].text ;\n");
        sb.Append("         hdnCity.value = selectCity.selectedIndex < 0  ? '' : selectCity.options[selectCity.selectedIndex].text ;\n");
        sb.Append("         ChangeDropDown('city');\n");
        sb.Append("         break;\n");
        sb.Append("       case 'CITY':\n");
        sb.Append("         var countryID =selectCountry.options[selectCountry.selectedIndex].value; \n");
        // Empty lists give id 0, so no city row matches and the zip is cleared.
        sb.Append("         var provinceID = selectProvince.selectedIndex < 0 ? 0 : selectProvince.options[selectProvince.selectedIndex].value; \n");
        sb.Append("         var cityID = selectCity.selectedIndex < 0 ? 0 : selectCity.options[selectCity.selectedIndex].value; \n");
        sb.Append("          ");
        sb.Append("         if (cityStatus == 1 ) {    ");
        sb.Append("         hdnCity.value = selectCity.selectedIndex < 0  ? '' : selectCity.options[selectCity.selectedIndex].text ; }\n");
        sb.Append("         GetAreaAndZipByID(countryID, provinceID, cityID);\n");
        sb.Append("         break;\n");
        sb.Append("     } \n");
        sb.Append("     } \n");
        // Any script error ends the cascade silently, for example reading options[-1] when the
        // country list is empty.
        sb.Append("     catch (exception) {\n");
        sb.Append("         var iii = 0; \n");
        sb.Append("     } \n");
        sb.Append("  } \n");
        sb.Append("</script> \n");

        if (!Page.ClientScript.IsClientScriptBlockRegistered("CountryAndProvinceAndCity"))
            Page.ClientScript.RegisterStartupScript(typeof(string), "CountryAndProvinceAndCity", sb.ToString());
    }

    /// <summary>
    /// Turns the three dictionary tables into script arrays. Ids are written unquoted, and text
    /// goes through JavaScriptStringEncode inside single quotes. For example, a country row gives
    /// [1, 'name', 'py', 'code']. k counts the rows written, so a comma follows every row except
    /// the last.
    /// </summary>
    private void CreateJavascriptAray()
    {
        DictCountryData ddtCountry = DictionaryHelper.GetAllCountry();
        DictProvinceData ddtProvinces = DictionaryHelper.GetAllProvinder();
        DictCityData ddtCities = DictionaryHelper.GetAllCity();
        GetMutillanguageDataTable(ddtCountry, new string[] { "COUNTRY" });
        GetMutillanguageDataTable(ddtProvinces, "PROVINCE");
        GetMutillanguageDataTable(ddtCities, "CITY");
        StringBuilder sbCountryArray = new StringBuilder();
        StringBuilder sbProvinceArray = new StringBuilder();
        StringBuilder sbCityArray = new StringBuilder();
        int k = 0;
        string sArr;
        foreach (DataRow drCountry in ddtCountry.Tables["DICT_COUNTRIES"].Rows)
        {
            sArr = string.Format("[{0}, '{1}', '{2}', '{3}']", drCountry["COUNTRY_ID"].ToString(), HttpUtility.JavaScriptStringEncode(drCountry["COUNTRY"].ToString()), HttpUtility.JavaScriptStringEncode(drCountry["PY_CODE"].ToString()), HttpUtility.JavaScriptStringEncode(drCountry["COUNTRY_CODE"].ToString()));
            sbCountryArray.Append(sArr);

            k += 1;
            if (k < ddtCountry.Tables["DICT_COUNTRIES"].Rows.Count)
                sbCountryArray.Append(",");
            else
                sbCountryArray.Append("");
        }
        k = 0;
        string province;
        foreach (DataRow drProvince in ddtProvinces.Tables["DICT_PROVINCES"].Rows)
        {
            province = string.Format("[{0}, '{1}', {2}, '{3}']", drProvince["PROVINCE_ID"].ToString(), HttpUtility.JavaScriptStringEncode(drProvince["PROVINCE"].ToString()), drProvince["COUNTRY_ID"].ToString(), HttpUtility.JavaScriptStringEncode(drProvince["PY_CODE"].ToString()));
            sbProvinceArray.Append(province);

            k += 1;
            if (k < ddtProvinces.Tables["DICT_PROVINCES"].Rows.Count)
                sbProvinceArray.Append(",");
            else
                sbProvinceArray.Append("");
        }
        k = 0;
        string sCity;
        foreach (DataRow drCity in ddtCities.Tables["DICT_CITIES"].Rows)
        {
            sCity = string.Format("[{0}, '{1}', '{2}', {3}, {4}, '{5}', '{6}']", drCity["CITY_ID"].ToString(), HttpUtility.JavaScriptStringEncode(drCity["CITY"].ToString()), HttpUtility.JavaScriptStringEncode(drCity["PY_CODE"].ToString()), drCity["COUNTRY_ID"].ToString(), drCity["PROVINCE_ID"].ToString(), HttpUtility.JavaScriptStringEncode(drCity["AREA_Code"].ToString()), HttpUtility.JavaScriptStringEncode(drCity["ZIP"].ToString()));
            sbCityArray.Append(sCity);
            k += 1;
            if (k < ddtCities.Tables["DICT_CITIES"].Rows.Count)
                sbCityArray.Append(",");
            else
                sbCityArray.Append("");
        }
        // Each call emits a script array declaration whose elements are the row literals built
        // above.
        Page.ClientScript.RegisterArrayDeclaration("aryCountry", sbCountryArray.ToString());
        Page.ClientScript.RegisterArrayDeclaration("aryProvince", sbProvinceArray.ToString());
        Page.ClientScript.RegisterArrayDeclaration("aryCity", sbCityArray.ToString());
    }
    #endregion

    #region 事件
    /// <summary>
    /// 保存操作
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Only New and Update save anything. View mode hides the button.
        Customer cust = new Customer();
        if (PageStatus.Equals("New", StringComparison.OrdinalIgnoreCase))
        {
            // Region values come from the hidden fields rather than from the lists, because the
            // list options exist only in the browser.
            if (addr.Add(CustomerId, ddlAddrType.SelectedValue, hdnCountry.Value,
                        hdnProvince.Value, hdnCity.Value, txtAddress.Text, txtPostCode.Text,
                        UserInfo.EmployeeID))
            {
                cust.UpdateCustActiveDate(CustomerId, DateTime.Now); //更新客户活动日期
                // window.returnValue = true tells the window that opened this dialog that a save
                // happened. ConfirmMessage then runs as a startup script.
                Page.ClientScript.RegisterClientScriptBlock(typeof(string), "window", "<script language=\"javascript\" type=\"text/javascript\">window.returnValue = true;</script>");
                Page.ClientScript.RegisterStartupScript(typeof(string), "confirm", "<script language=\"javascript\" type=\"text/javascript\">ConfirmMessage()</script>");

                // Clears the inputs so another address can be entered. The region fields keep
                // their values.
                txtAddress.Text = "";
                txtPostCode.Text = "";
                ddlAddrType.SelectedIndex = 0;
            }
            else
            {
                // The message template from the key gets 地址 inserted as its argument.
                DisplayClientMessage(string.Format(GetMessageByKey("STUDIO_ADD_FAILURE"), "地址"));
            }
        }

        // A separate check rather than an else, although the two statuses cannot both match.
        if (PageStatus.Equals("Update", StringComparison.OrdinalIgnoreCase))
        {
            // The update is keyed by both the address id and the CustKey from the query string.
            if (addr.Update(AddressId.ToString(), ddlAddrType.SelectedValue, hdnCountry.Value,
                            hdnProvince.Value, hdnCity.Value, txtAddress.Text, txtPostCode.Text,
                            UserInfo.EmployeeID, ViewState["CustKey"].ToString()))
            {
                cust.UpdateCustActiveDate(CustomerId, DateTime.Now); //更新客户活动日期
                DisplayClientMessage(string.Format(GetMessageByKey("STUDIO_UPDATE_SUCCESS"), "地址"));
                // Reports success to the opener and closes the dialog.
                Page.ClientScript.RegisterClientScriptBlock(typeof(string), "window", "<script language=\"javascript\" type=\"text/javascript\">window.returnValue = true;window.close();</script>");
            }
            else
            {
                DisplayClientMessage(string.Format(GetMessageByKey("STUDIO_UPDATE_FAIL"), "地址"));
            }
        }
    }
    #endregion

}
