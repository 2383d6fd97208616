/*
 * Shows or edits one customer address in a popup page. On first load, Page_Load checks rights and
 * copies op, custkey and key from the query string into ViewState. It then uses BingData to load
 * an existing record into the text boxes and the hidden country, province and city fields, and
 * fills the three cascading lists from those hidden values. btnSave_Click builds a CustAddr from
 * the same ViewState and hidden fields. It adds the address when op is "new"; otherwise it
 * re-reads the stored record and updates it. The ViewState flag "hasSave" stops a second save from
 * the same page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.Entities.CustomerResource;
using Entities = Lorrolio.CRMS.Entities;


public partial class CustomerResource_AddressInfo : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Clearing the flag on a fresh load lets this page save once; btnSave_Click returns
            // early whenever the flag reads "1".
            ViewState.Remove("hasSave");
            //权限
            AuthorizationReview(Entities.ConstantEnum.UserControl.CustomerResource_AddressList);
            // Save is shown only to users with edit rights on the address list, and view mode
            // hides it again below.
            btnSave.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, Entities.ConstantEnum.UserControl.CustomerResource_AddressList, Entities.ConstantEnum.Operate.Edit);
            // Seeds the hidden location fields with defaults; BingData overwrites them only with
            // nonzero stored IDs, and the lists are later bound from these hidden values.
            DictionaryHelper.GetDefault(hdnCountry, hdnProvince, hdnCity);
            ViewState["zipCode"] = "";
            ViewState["op"] = Request["op"];
            ViewState["custkey"] = "";
            // Key "0" is the value btnSave_Click turns into CA_KEY when the query string passes no
            // key, and custkey stays empty unless it is supplied.
            ViewState["key"] = "0";

            ddlCountry.Items.Insert(0, new ListItem(GetMutillanguage("DICT_COUNTRIES_NONE"), "0"));

            // In view mode every control is disabled except Close, which closes without a prompt;
            // the edit path asks the user to confirm cancelling.
            if (Request["op"] == "view")
            {
                base.CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                UIHelper.ChangeControlsEnable(this, false);
                btnClose.Enabled = true;
                btnSave.Visible = false;
            }
            else
            {
                base.CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
            }
            if (Request["custkey"] != null)
            {
                ViewState["custkey"] = Request["custkey"].ToString();
            }
            if (Request["key"] != null)
            {
                ViewState["key"] = Request["key"].ToString();

                // When the record is gone, BingData has already shown the deleted message and
                // closed the window, so the list handlers and list binding below are skipped.
                if (!BingData(Method.FixToInt(Request["key"]))) return;
            }
            // Selection changes are handled by browser functions; btnSave_Click takes the location
            // from the hidden fields, not from these lists.
            ddlCountry.Attributes["onChange"] = "changeCountry()";
            ddlProvince.Attributes["onChange"] = "changeProvince()";
            this.ddlCity.Attributes["onChange"] = "changeCity()";
            // 绑定国家、省市

            BindCountryProviceCity(Method.FixToInt(hdnCountry.Value), Method.FixToInt(hdnProvince.Value), Method.FixToInt(hdnCity.Value));

            UIHelper.BindCodesToDdl(ddlAddressType, "CUS_ADDR_TYP_CD", false);


        }
    }

    /// <summary>
    /// Fills all countries, then the provinces of iCountryID and the cities of iProvieceID. Each
    /// list is sorted by its localized name, topped with a "0" none entry, and set to the passed
    /// ID. Setting SelectedValue to a value missing from a filled list throws, so each ID must be
    /// "0" or present in its list.
    /// </summary>
    private void BindCountryProviceCity(int iCountryID, int iProvieceID, int iCityID)
    {
        Entities.DictCountryData dictCountryData = DictionaryHelper.GetAllCountry();
        // Names are localized before sorting, so the order follows the displayed language rather
        // than the stored text.
        GetMutillanguageDataTable(dictCountryData, new string[] { "COUNTRY" });


        ddlCountry.DataTextField = "COUNTRY";
        ddlCountry.DataValueField = "COUNTRY_ID";
        if (dictCountryData != null && dictCountryData.Tables.Count > 0)
        {
            DataView dv = dictCountryData.Tables[0].DefaultView;
            dv.Sort = "COUNTRY";
            // ToTable copies the sorted view, so the list is bound in the sorted order.
            ddlCountry.DataSource = dv.ToTable();
            ddlCountry.DataBind();
        }

        ddlCountry.Items.Insert(0, new ListItem(GetMutillanguage("DICT_COUNTRIES_NONE"), "0"));
        ddlCountry.SelectedValue = iCountryID.ToString();


        Entities.DictProvinceData dictProvinceData = DictionaryHelper.GetProvinceListByCountryID(iCountryID.ToString());
        GetMutillanguageDataTable(dictProvinceData, "PROVINCE");

        ddlProvince.DataTextField = "PROVINCE";
        ddlProvince.DataValueField = "PROVINCE_ID";
        if (dictProvinceData != null && dictProvinceData.Tables.Count > 0)
        {
            DataView dv = dictProvinceData.Tables[0].DefaultView;
            dv.Sort = "PROVINCE";
            ddlProvince.DataSource = dv.ToTable();
            ddlProvince.DataBind();
        }

        ddlProvince.Items.Insert(0, new ListItem(GetMutillanguage("DICT_PROVINCES_NONE"), "0"));
        ddlProvince.SelectedValue = iProvieceID.ToString();


        Entities.DictCityData dictCityData = DictionaryHelper.GetCityListByProvinceID(iProvieceID);
        GetMutillanguageDataTable(dictCityData, "CITY");

        ddlCity.DataTextField = "CITY";
        ddlCity.DataValueField = "CITY_ID";
        if (dictCityData != null && dictCityData.Tables.Count > 0)
        {
            DataView dv = dictCityData.Tables[0].DefaultView;
            dv.Sort = "CITY";
            ddlCity.DataSource = dv.ToTable();
            ddlCity.DataBind();
        }


        ddlCity.Items.Insert(0, new ListItem(GetMutillanguage("DICT_CITIES_NONE"), "0"));
        ddlCity.SelectedValue = iCityID.ToString();
    }
    private CustAddrBLL custaddrbll = new CustAddrBLL();
    /// <summary>
    /// Copies a stored address into the form and returns true. If the address no longer exists, it
    /// shows the deleted message, closes the popup and returns false. The zip code is also kept in
    /// ViewState.
    /// </summary>
    private bool BingData(int key)
    {

        CustAddr custaddr = custaddrbll.SearchCustAddrByKey(key);
        if (custaddr != null)
        {
            ddlAddressType.SelectedValue = custaddr.CA_ADDR_TYP.ToString();
            // A zero ID means no location was stored, so the default already in the hidden field
            // is kept.
            if (custaddr.CA_ADDR_COUNTRY_ID != 0)
            {
                hdnCountry.Value = custaddr.CA_ADDR_COUNTRY_ID.ToString();
            }
            if (custaddr.CA_ADDR_STATE_ID != 0)
            {
                hdnProvince.Value = custaddr.CA_ADDR_STATE_ID.ToString();
            }
            if (custaddr.CA_ADDR_CITY_ID != 0)
            {
                hdnCity.Value = custaddr.CA_ADDR_CITY_ID.ToString();
            }
            txtZipCode.Text = custaddr.CA_ADDR_ZIP_CD.ToString();
            ViewState["zipCode"] = custaddr.CA_ADDR_ZIP_CD.ToString();
            txtAddress.Text = custaddr.CA_ADDR_LINE.ToString();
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
    /// Validates the input, confirms the customer still exists, then adds or updates the address.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // A blank or whitespace-only address fails the validator and stops here, so the later
        // non-empty check always passes.
        if (string.IsNullOrEmpty(txtAddress.Text.Trim()))
        {
            rdfddress.IsValid = false;
            return;
        }

        // Blocks repeated writes from the same page once an add or update has succeeded.
        if (this.ViewState["hasSave"] != null && this.ViewState["hasSave"].ToString() == "1")
        {
            return;
        }
        Cust cust = new Cust();
        CustBLL custbll = new CustBLL();
        // The customer must still exist; if it is gone, the popup closes without saving.
        cust = custbll.SearchCustByKey(this.ViewState["custkey"].ToString());
        if (cust == null)
        {
            ExecuteClientFunction("CloseWindow()");
            return;
        }
        if (!string.IsNullOrEmpty(txtAddress.Text))
        {

            #region 保存地址信息

            CustAddr custaddr = new CustAddr();
            // For a new address this is 0 unless a key came in through the query string.
            custaddr.CA_KEY = Method.FixToInt(this.ViewState["key"].ToString());
            custaddr.CA_CUST_KEY = this.ViewState["custkey"].ToString();
            custaddr.CA_ADDR_TYP = Method.FixToInt(ddlAddressType.SelectedValue);
            custaddr.CA_ADDR_COUNTRY_ID = Method.FixToInt(hdnCountry.Value);
            custaddr.CA_ADDR_STATE_ID = Method.FixToInt(hdnProvince.Value);
            custaddr.CA_ADDR_CITY_ID = Method.FixToInt(hdnCity.Value);
            custaddr.CA_ADDR_ZIP_CD = txtZipCode.Text.Trim();
            custaddr.CA_ADDR_LINE = txtAddress.Text.Trim();

            // Creator and maintainer are both set to the current employee on add as well as
            // update.
            custaddr.CA_CREATE_BY = UserInfo.EMP_EMP_NO;
            custaddr.CA_LST_MAINT_BY = UserInfo.EMP_EMP_NO;
            custaddr.CA_LST_MAINT_DT = DateTime.Now;

            //新增加
            if (Convert.ToString(this.ViewState["op"]) == "new")
            {
                // A successful add sets the flag and closes the popup; a failure only shows a
                // message, so the user can retry.
                if (custaddrbll.Add(custaddr))
                {
                    LogHelper.WriteBusinessLog(Entities.ConstantEnum.LogClass.ADDRESS, custaddr.CA_KEY.ToString(), UserInfo.EMP_EMP_NO, Entities.ConstantEnum.LogEditType.Save);
                    this.ViewState["hasSave"] = "1";
                    ExecuteClientFunction("CloseWindow()");
                }
                else
                {
                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                }
            }
            else//修改
            {
                // Before an update, the stored row must exist and belong to the same customer. The
                // keys are compared trimmed and case-insensitively, so a stored "C001 " matches
                // "c001".
                CustAddr addr = custaddrbll.SearchCustAddrByKey(custaddr.CA_KEY);
                if (addr == null || !string.Equals(Convert.ToString(addr.CA_CUST_KEY).Trim(), custaddr.CA_CUST_KEY.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                    ExecuteClientFunction("CloseWindow()");
                    return;
                }

                if (custaddrbll.Update(custaddr))
                {
                    this.ViewState["hasSave"] = "1";
                    LogHelper.WriteBusinessLog(Entities.ConstantEnum.LogClass.ADDRESS, custaddr.CA_KEY.ToString(), UserInfo.EMP_EMP_NO, Entities.ConstantEnum.LogEditType.Modify);

                    // Reloads the form from the saved record so the trimmed values show. Save is
                    // then disabled and Close no longer asks for confirmation.
                    BingData(custaddr.CA_KEY);
                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                    RefreshCustInfo(ViewState["custkey"].ToString());

                    base.CloseConfirm(btnClose, "COMMON_Button_Close", "", false); 
                    btnSave.Enabled = false;
                }
                else
                {
                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                }
            }
            #endregion
        }
    }
}
