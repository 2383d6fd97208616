/*
 * Edits or creates one city record in a popup: the city's name in every language, its country and
 * province, and its area code and zip. Page_Load reads the key, countryID and provinceID query
 * values and passes them to InitData. InitData fills the country and province lists and binds a
 * grid with one text box per language. btnSave_Click rebuilds the per-language names from that
 * grid and rejects duplicates. It then writes the language values first and the city row second.
 * ViewState carries the city key, the language key and a save flag between postbacks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common;

public partial class SystemSetting_CityInfo : PageBase
{
    /// <summary>
    /// Shared by InitData, which reads the empty language template or the stored values, and by
    /// btnSave_Click, which inserts or updates them.
    /// </summary>
    private LanguageSetBA bll = new LanguageSetBA();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            //查看权限设置
            AuthorizationReview(ConstantEnum.UserControl.MULTILANGUAGE_CITY);
            // The close button asks for confirmation before cancelling; after a successful edit
            // the save handler re-registers it as a plain close with no prompt.
            CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);

            // One button both creates and updates, so it is shown when the user holds either the
            // Add right or the Edit right.
            btnSave.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.MULTILANGUAGE_CITY, ConstantEnum.Operate.Add)
                || Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.MULTILANGUAGE_CITY, ConstantEnum.Operate.Edit);
            string key = "";
            // These start as empty strings so InitData can call ToString on them even when the
            // parent passes no country or province.
            ViewState["newCountryID"] = "";
            ViewState["newProvinceID"] = "";
            if (Request["key"] != null)
            {
                key = Request["key"].ToString();
            }
            if (Request["countryID"] != null)
            {
                ViewState["newCountryID"] = Request["countryID"].ToString();
            }
            if (Request["provinceID"] != null)
            {
                ViewState["newProvinceID"] = Request["provinceID"].ToString();
            }
            // An empty key means a new city; otherwise the key is the city ID and must parse as an
            // integer.
            InitData(key);
        }
    }

    /// <summary>
    ///  初始化、页面数据
    /// </summary>
    /// <param name="key"></param>
    private void InitData(string key)
    {
        // 如果传入的id不为空，并且在dicCitys表中不存在该id，则返回job页面。
        if (!(string.IsNullOrEmpty(key.Trim())) && !DictionaryHelper.ExistCity(int.Parse(key.Trim())))
        {
            //需要修改的内容在main表中不存在，关闭界面
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            // Returning here skips all binding, so for a city deleted elsewhere the user only sees
            // the message and the window closes.
            ExecuteClientFunction("CloseWindow()");
            return;
        }

        DictCountryData countryDataList = DictionaryHelper.GetAllCountry();
        // Names are translated into the current language before the sort below, so the list order
        // follows the displayed text.
        GetMutillanguageDataTable(countryDataList, new string[] { "COUNTRY" });

        DataView dv = countryDataList.Tables["DICT_COUNTRIES"].DefaultView;
        dv.Sort = "COUNTRY";
        ddlCountry.DataSource = dv.ToTable();
        ddlCountry.DataTextField = "COUNTRY";
        ddlCountry.DataValueField = "COUNTRY_ID";
        ddlCountry.DataBind();

        DataTable countryMultiLang = null;
        ViewState["key"] = key;
        ViewState["lankey"] = "";
        ViewState["countryID"] = "";
        ViewState["provinceID"] = "";
        // A blank ViewState["lankey"] is what later makes btnSave_Click insert rather than update.
        if (key == "")
        {
            //新建
            countryMultiLang = bll.GetMutiLangModel();
            //加载国家和省份，默认值从父页面传过来（可能为空值）
            ddlCountry.SelectedValue = ViewState["newCountryID"].ToString();
            BindProvice(ddlCountry.SelectedValue);
            // The province can only be selected after BindProvice, because until then the list
            // does not hold the chosen country's provinces.
            ddlProvince.SelectedValue = ViewState["newProvinceID"].ToString();
        }
        else
        {
            string LanKey = "";
            //读取此城市的信息。
            DictCityData city = DictionaryHelper.GetCityListByID(int.Parse(key));
            if (city != null && city.Tables.Count > 0 && city.Tables["DICT_CITIES"].Rows.Count > 0)
            {
                DataRow rowCity = city.Tables["DICT_CITIES"].Rows[0];
                LanKey = rowCity["CITY"].ToString();
                ddlCountry.SelectedValue = rowCity["COUNTRY_ID"].ToString();
                // In edit mode the country and province are locked, so the duplicate check and the
                // update in btnSave_Click always use the stored location.
                ddlCountry.Enabled = false;
                BindProvice(ddlCountry.SelectedValue);
                ddlCountry_SelectedIndexChanged(ddlCountry, null);
                ddlProvince.SelectedValue = rowCity["PROVINCE_ID"].ToString();
                ddlProvince.Enabled = false;
                // The CITY column holds the language key that links the city row to its
                // per-language values; btnSave_Click reuses it as the update key.
                ViewState["lankey"] = LanKey;
                ViewState["countryID"] = rowCity["COUNTRY_ID"].ToString();
                ViewState["provinceID"] = rowCity["PROVINCE_ID"].ToString();
                //读取此城市的区号等其他数据。（普通的信息）
                txtAreaCode.Text = rowCity["AREA_CODE"].ToString();
                txtZip.Text = rowCity["ZIP"].ToString();
                // The pinyin code is kept in a hidden field only so that it can be passed back
                // unchanged to UpdateCity.
                hidPy_Code.Value = rowCity["PY_CODE"].ToString();
            }


            //通过多语言key，读取子表信息。
            countryMultiLang = bll.GetMutiLangValue(LanKey);
        }
        // Translates each row's language name for display and then binds the grid; each row has a
        // language ID label and a text box that the save handler reads back.
        GetMutillanguageDataTableWithColon(countryMultiLang, new string[] { "Lan_Name_key" });
        gbCityInfo.DataSource = countryMultiLang;
        gbCityInfo.DataBind();
        gbCityInfo.HeaderRow.Visible = false;
    }

    private void BindProvice(string countryID)
    {
        // Rebinds the province list for one country, translating the names and sorting by the
        // translated text; it runs on load and whenever the country changes.
        DictProvinceData data = DictionaryHelper.GetProvinceListByCountryID(countryID);
        GetMutillanguageDataTable(data, new string[] { "PROVINCE" });
        DataView dv = data.Tables["DICT_PROVINCES"].DefaultView;
        dv.Sort = "PROVINCE";
        ddlProvince.DataSource = dv.ToTable();
        ddlProvince.DataTextField = "PROVINCE";
        ddlProvince.DataValueField = "PROVINCE_ID";
        ddlProvince.DataBind();
    }

    protected void ddlCountry_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindProvice(ddlCountry.SelectedValue);
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Only a successful edit sets "1", so a second click cannot update twice; after an insert
        // the flag is left at "0".
        if (ViewState["hasSave"] != null && ViewState["hasSave"].ToString() == "1")
            return;
        if (!Page.IsValid)
        {
            return;
        }
        string lanKey = ViewState["lankey"].ToString();
        string actionType = "";
        if (lanKey == "")
        {
            // A new record gets a fresh key made of an underscore and a GUID. The same key is used
            // for the language values and as the city's name key in InsertCity.
            lanKey = "_" + System.Guid.NewGuid().ToString();
            actionType = "new";//new是插入，edit是更新
        }
        else
        {
            actionType = "edit";
        }
        DataTable detail = new DataTable();
        detail.Columns.Add(new DataColumn("Lan_ID", typeof(Int32)));
        detail.Columns.Add(new DataColumn("Lan_Value", typeof(String)));

        DataRow drDetail;
        bool result = false;
        // 检验是否存在相同的名字，即使是用不同的语言读取，那死锁的名字肯定是一样的。

        string lanData = "";
        foreach (GridViewRow gvr in gbCityInfo.Rows)
        {
            Label lblLangID = (Label)gvr.FindControl("lblLangID");
            TextBox lblLangData = (TextBox)gvr.FindControl("txtLangData");
            if (lblLangID != null && lblLangData != null)
            {
                drDetail = detail.NewRow();
                int langid = int.Parse(lblLangID.Text);
                // For example, "Paris" typed in a row with language ID 1033 is stored as "Paris ",
                // while the same text in row 1028 or 2052 is stored as "Paris". Blank entries stay
                // blank in every language.
                if (langid == 1028 || langid == 2052)
                {
                    //中文，不需要在加空格
                    drDetail["Lan_ID"] = int.Parse(lblLangID.Text);
                    drDetail["Lan_Value"] = lblLangData.Text.Trim();
                }
                else
                {
                    //英文（和其他非中文），这些语言的单词是连续陈列的，需要在后面附带一个空格。
                    drDetail["Lan_ID"] = int.Parse(lblLangID.Text);
                    if (!string.IsNullOrEmpty(lblLangData.Text.Trim()))
                    {
                        drDetail["Lan_Value"] = lblLangData.Text.Trim() + " ";
                    }
                    else
                    {
                        drDetail["Lan_Value"] = lblLangData.Text.Trim();
                    }

                }
                lanData = drDetail["Lan_Value"].ToString();
                detail.Rows.Add(drDetail);

                // The check runs once per language with the key, the stored value (trailing space
                // included), the country and the province, so the same name can exist under
                // another province. A duplicate returns before anything is written, so the
                // database stays untouched.
                bool isExist = DictionaryHelper.IsExistSameCityName(lanKey, Convert.ToInt32(lblLangID.Text), lanData, Convert.ToInt32(ddlCountry.SelectedValue), Convert.ToInt32(ddlProvince.SelectedValue));
                // 保证名字不为空，并且在数据库中不存在这个名字
                if (isExist && lanData.Trim() != "")
                {
                    DisplayClientMessageByLanKey("SystemSetting_ThisInfoExit");
                    return;
                }
            }
        }
        if (actionType == "new")
        {

            // The city row is inserted only when the language values were saved. InsertCity must
            // return exactly 1, and the new city ID goes into ViewState["key"] for the log entry.
            result = bll.InsertMutiLangValue(lanKey, detail);
            if (result)
            {
                //同时也插入相关的数据。

                int cityID = 0;
                if (DictionaryHelper.InsertCity(lanKey, "", int.Parse(ddlCountry.SelectedValue), int.Parse(ddlProvince.SelectedValue),
                    txtAreaCode.Text, txtZip.Text, out cityID) == 1)
                {
                    ViewState["key"] = cityID;
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
        }
        else
        {
            //检验此记录是否已经被其他用户删除。
            if (!DictionaryHelper.ExistCity(int.Parse(ViewState["key"].ToString())))
            {
                //需要修改的内容在main表中不存在，关闭界面
                DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                ExecuteClientFunction("CloseWindow()");
                return;
            }
            // The update follows the same order as the insert: language values first, then the
            // city row with the pinyin code read at load. A city-row result other than 1 counts as
            // a failure.
            result = bll.UpdateMutiLangValue(lanKey, detail);
            if (result)
            {
                if (DictionaryHelper.UpdateCity(int.Parse(ViewState["key"].ToString()), hidPy_Code.Value,
                    int.Parse(ddlCountry.SelectedValue), int.Parse(ddlProvince.SelectedValue), txtAreaCode.Text, txtZip.Text) == 1)
                {
                    result = true;
                }else
                {
                    result = false;
                }

            }

        }
        if (result)
        {

            if (actionType == "new")
            {
                // The log uses the new city ID that InsertCity stored in ViewState["key"].
                WriteBusinessLog(ConstantEnum.LogClass.SystemCity, ViewState["key"].ToString(), UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Add);// 记录日志：新增
                ExecuteClientFunction("AddSuccess(\"" + GetMutillanguage("COMMON_Message_New") + "\")");
                // After an insert the dialog stays open, and the client-side AddSuccess function
                // shows the localized message.
                ViewState["hasSave"] = "0";
            }
            else
            {
                ViewState["hasSave"] = "1";
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                //记录日志：编辑
                WriteBusinessLog(ConstantEnum.LogClass.SystemCity, ViewState["key"].ToString(), UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Edit);
                CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                // After an edit, Save is disabled and window.returnValue is set to true for the
                // window that opened this one.
                btnSave.Enabled = false;
                //返回父界面
                ExecuteClientFunction("window.returnValue = true;");
            }
        }
        else
        {
            if (actionType == "new")
            {
                lblMsg.Text = GetMutillanguage("COMMON_Message_New_Failed");
            }
            else
            {
                lblMsg.Text = GetMutillanguage("COMMON_Message_Update_Failed");
            }
        }
    }
    protected void gbCityInfo_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            RequiredFieldValidator Required1 = (RequiredFieldValidator)e.Row.FindControl("rfvLangData");
            Label lbl = e.Row.FindControl("lblMsg") as Label;
            Label lang = e.Row.FindControl("lblLangID") as Label;
            // Only the row whose language ID equals the current thread culture's LCID shows its
            // marker and has its validator on, so only the name in the user's own language is
            // required.
            if (lang.Text == System.Threading.Thread.CurrentThread.CurrentCulture.LCID.ToString())
            {
                lbl.Visible = true;
                Required1.Enabled = true;
            }
            else
            {
                lbl.Visible = false;
                Required1.Enabled = false;
            }
        }
    }
}
