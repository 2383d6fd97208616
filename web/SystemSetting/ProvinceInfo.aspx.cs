/*
 * Backs a page that creates or edits a province under a country, storing the province name once
 * per language shown in the grid. On first load, Page_Load checks access, reads the province key
 * and an optional preset country from the query string, and hands off to InitData. InitData fills
 * the country list, loads one name row per language into the grid, and keeps the key, language key
 * and country in ViewState for postbacks. btnSave_Click rebuilds a language-ID/value table from
 * the grid, rejects duplicate names within the chosen country, then writes the language values
 * before the province record. gbProvinceInfo_RowDataBound makes only the current culture's row
 * required.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL;

public partial class SystemSetting_ProvinceInfo : PageBase
{
    /// <summary>
    /// Business object used to read and write the per-language name values that hang off a language
    /// key.
    /// </summary>
    LanguageSetBA bll = new LanguageSetBA();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.AuthorizationReview(ConstantEnum.UserControl.SYS_PROVINCE_BASIC_DATA);
            base.CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
            // Save and Close appear only for users holding the NEW or the UPDATE right on province
            // data; holding either one is enough.
            btnSave.Visible = Lorrolio.CRMS.Common.Authorization.Validate(this.UserInfo.USER_ID, ConstantEnum.UserControl.SYS_PROVINCE_BASIC_DATA, ConstantEnum.Operate.NEW) || Lorrolio.CRMS.Common.Authorization.Validate(this.UserInfo.USER_ID, ConstantEnum.UserControl.SYS_PROVINCE_BASIC_DATA, ConstantEnum.Operate.UPDATE);
            btnClose.Visible = Lorrolio.CRMS.Common.Authorization.Validate(this.UserInfo.USER_ID, ConstantEnum.UserControl.SYS_PROVINCE_BASIC_DATA, ConstantEnum.Operate.NEW) || Lorrolio.CRMS.Common.Authorization.Validate(this.UserInfo.USER_ID, ConstantEnum.UserControl.SYS_PROVINCE_BASIC_DATA, ConstantEnum.Operate.UPDATE);
            string Key = "";
            // Cleared first so InitData can always call ToString on it, even when no countryID is
            // passed.
            this.ViewState["newCountryID"] = "";
            if (Request["key"] != null) Key = Request["key"].ToString();
            if (Request["countryID"] != null) this.ViewState["newCountryID"] = Request["countryID"].ToString();
            this.InitData(Key);
        }
    }
    private void InitData(string key)
    {
        // A non-empty key must parse as an integer. If the province no longer exists, the page
        // reports it and closes before loading anything.
        if (key.Trim() != "" && !DictionaryHelper.ExistProvince(int.Parse(key.Trim())))
        {
            this.DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            this.ExecuteClientFunction("CloseWindow()");
            return;
        }
        DictCountryData dictAll = DictionaryHelper.GetAllCountry();
        // Replaces the COUNTRY text with its translated form before sorting, so the list is
        // ordered by the displayed names.
        GetMutillanguageDataTable(dictAll, new string[] { "COUNTRY" });
        DataView dataView = dictAll.Tables["DICT_COUNTRIES"].DefaultView;
        dataView.Sort = "COUNTRY";
        ddlCountry.DataSource = dataView.ToTable();
        ddlCountry.DataTextField = "COUNTRY";
        ddlCountry.DataValueField = "COUNTRY_ID";
        ddlCountry.DataBind();

        DataTable dt = null;
        this.ViewState["key"] = key;
        string lankey = "";
        this.ViewState["lankey"] = "";
        this.ViewState["countryID"] = "";
        // An empty key means a new province: the grid gets the blank language template and the
        // preset country, if any, is selected.
        if (key == "")
        {
            dt = bll.GetMutiLangModel();
            ddlCountry.SelectedValue = this.ViewState["newCountryID"].ToString();
        }
        else
        {
            DictProvinceData pro = DictionaryHelper.GetProvinceByProvinceID(int.Parse(key));
            // In edit mode the stored PROVINCE column is a language key, not display text. The
            // country is locked, and the pinyin code is kept in a hidden field for the later
            // update.
            if (pro != null && pro.Tables.Count > 0 && pro.Tables["DICT_PROVINCES"].Rows.Count > 0)
            {
                lankey = pro.Tables["DICT_PROVINCES"].Rows[0]["PROVINCE"].ToString();
                ddlCountry.SelectedValue = pro.Tables["DICT_PROVINCES"].Rows[0]["COUNTRY_ID"].ToString();
                ddlCountry.Enabled = false;
                this.ViewState["lankey"] = lankey;
                this.ViewState["countryID"] = pro.Tables["DICT_PROVINCES"].Rows[0]["COUNTRY_ID"].ToString();
                hidPy_Code.Value = pro.Tables["DICT_PROVINCES"].Rows[0]["PY_CODE"].ToString();
            }
            // If the province row was missing, lankey stays empty here and ViewState["lankey"]
            // stays empty, so a later save takes the "new" path.
            dt = bll.GetMutiLangValue(lankey);
        }
        base.GetMutillanguageDataTableWithColon(dt, "Lan_Name_key");
        this.gbProvinceInfo.DataSource = dt;
        this.gbProvinceInfo.DataBind();
        this.gbProvinceInfo.HeaderRow.Visible = false;
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // "1" is set only after a successful edit, which blocks further saves from this page; a
        // successful insert sets "0" and allows them.
        if (this.ViewState["hasSave"] != null && this.ViewState["hasSave"].ToString() == "1")
        {
            return;
        }

        if (!this.Page.IsValid)
            return;

        string lankey = this.ViewState["lankey"].ToString();
        string opType = "";
        string tool_Name = "";
        if (lankey == "")
        {
            // A new province gets a fresh key made of an underscore followed by a GUID string.
            // That key links its language rows to the province record.
            lankey = "_" + System.Guid.NewGuid().ToString();
            opType = "new";
        }
        else
        {
            opType = "edit";
        }
        // One row per grid line: the language ID (an LCID such as 1028 or 2052) and the entered
        // name.
        DataTable dt = new DataTable();
        dt.Columns.Add(new DataColumn("Lan_ID", typeof(int)));
        dt.Columns.Add(new DataColumn("Lan_Value", typeof(string)));
        DataRow dr;
        foreach (GridViewRow row in this.gbProvinceInfo.Rows)
        {
            Label lanid = (Label)row.FindControl("lblLangID");
            TextBox txtlan = (TextBox)row.FindControl("txtLangData");
            if (lanid != null && txtlan != null)
            {
                dr = dt.NewRow();
                int lanidint = int.Parse(lanid.Text);
                if (lanidint == 1028 || lanidint == 2052) //中文
                {
                    dr["Lan_ID"] = int.Parse(lanid.Text);
                    dr["Lan_Value"] = txtlan.Text.Trim();
                }
                else
                {
                    // For every other language, a non-empty name is stored with one trailing
                    // space, and an empty name stays empty. For example, "Ontario" is stored as
                    // "Ontario ".
                    dr["Lan_ID"] = int.Parse(lanid.Text);
                    if (!string.IsNullOrEmpty(txtlan.Text.Trim()))
                    {
                        dr["Lan_Value"] = txtlan.Text.Trim()+" ";
                    }
                    else
                    {
                        dr["Lan_Value"] = txtlan.Text.Trim();
                    }
                }
                tool_Name = dr["Lan_Value"].ToString();
                dt.Rows.Add(dr);
                //验证是否已存在地区名
                if (DictionaryHelper.IsExistSameProvinceName(lankey, Convert.ToInt32(lanid.Text), tool_Name, Convert.ToInt32(ddlCountry.SelectedValue)) && tool_Name.Trim()!="")
                {
                    this.DisplayClientMessageByLanKey("SystemSetting_ThisInfoExit");     
                    return;
                }
            }
        }
        bool mlang = false;
        if (opType == "new")
        {
            // The province record is inserted only after the language values succeed. Only a
            // return of 1 counts as success, and the new province ID replaces the key for the
            // business log.
            mlang = bll.InsertMutiLangValue(lankey, dt);
            if (mlang)
            {
                int tempMaxid = 0;
                if (DictionaryHelper.InsertProvinder(int.Parse(ddlCountry.SelectedValue), lankey, "", out tempMaxid) == 1)
                {
                    this.ViewState["key"] = tempMaxid;
                    mlang = true;
                }
                else
                {
                    mlang = false;
                }
            }
        }
        else
        {
            // Rechecks existence at save time, because the province may have been deleted since
            // the page opened.
            if (!DictionaryHelper.ExistProvince(int.Parse(this.ViewState["key"].ToString())))
            {
                this.DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                this.ExecuteClientFunction("CloseWindow()");
                return;
            }
                mlang = bll.UpdateMutiLangValue(lankey, dt);
                if (mlang)
                {
                    if (DictionaryHelper.UpdateProvinder(int.Parse(this.ViewState["key"].ToString()), hidPy_Code.Value,int.Parse(ddlCountry.SelectedValue.Trim())) == 1)
                    {
                        mlang = true;
                    }
                    else
                    {
                        mlang = false;
                    }                    
                }
        }
        if (mlang)
        {
               
            // After an insert the client is told through AddSuccess, while an edit disables Save,
            // sets window.returnValue and changes the close prompt to a plain Close.
            if (opType == "new")
            {
                this.WriteBusinessLog(ConstantEnum.LogClass.SYSPROVINCES, this.ViewState["key"].ToString(), UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Add);
                this.ExecuteClientFunction("AddSuccess(\"" + base.GetMutillanguage("COMMON_Message_New") + "\")");
                this.ViewState["hasSave"] = "0";
            }
            else
            {
                this.ViewState["hasSave"] = "1";
                this.lblMsg.Text = base.GetMutillanguage("COMMON_Message_Save_OK");
                this.WriteBusinessLog(ConstantEnum.LogClass.SYSPROVINCES, this.ViewState["key"].ToString(), UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Modify);
                this.btnSave.Enabled = false;
                this.ExecuteClientFunction("window.returnValue = true;");
                base.CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
            }
        }
        else
        {
            if (opType == "new")
            {

                this.lblMsg.Text = base.GetMutillanguage("COMMON_Message_New_Failed");
            }
            else
            {

                this.lblMsg.Text = base.GetMutillanguage("COMMON_Message_Update_Failed");
            }
        }
    }
    protected void gbProvinceInfo_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            RequiredFieldValidator rfvLangData = (RequiredFieldValidator)e.Row.FindControl("rfvLangData");
            Label lblRowMsg = e.Row.FindControl("lblMsg") as Label;
            Label lblLangID = e.Row.FindControl("lblLangID") as Label;
            // Compares the row's language ID with the thread culture's LCID. For example, under
            // zh-CN (2052) only the 2052 row shows its marker and has its required validator
            // enabled.
            if (lblLangID.Text == System.Threading.Thread.CurrentThread.CurrentCulture.LCID.ToString())
            {
                lblRowMsg.Visible = true;
                rfvLangData.Enabled = true;
            }
            else
            {
                lblRowMsg.Visible = false;
                rfvLangData.Enabled = false;
            }
        }
    }
}
