/*
 * Lets a user create or edit a country, meaning its name in each language plus its country code.
 * On the first request, `Page_Load` checks rights and reads the optional "key" query value.
 * `InitData` then loads either a blank language model or the country's existing name key and
 * values into a grid that has one row per language. `gbCountryInfo_RowDataBound` makes only the
 * row for the current culture required. `btnSave_Click` collects the grid rows into a
 * Lan_ID/Lan_Value table, rejects duplicate names, and then writes the language values and the
 * country record. Load and save share state through ViewState "key", "lankey" and "hasSave".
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
using System.Threading;
using ConstantEnum = Lorrolio.CRMS.Entities.ConstantEnum;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common.Controls;

public partial class SystemSetting_CountryInfo : PageBase
{
    /// <summary>
    /// Business object used by InitData to read language rows and by btnSave_Click to insert or
    /// update them.
    /// </summary>
    LanguageSetBA bll = new LanguageSetBA();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Setup runs only on the first request; later postbacks rely on ViewState and the grid's
        // posted state.
        if (!IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl.Language);
            CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
            // Save is shown when the user holds either the Create or the Edit right on the
            // Language control.
            btnSave.Visible = Authorization.Validate(UserInfo.USER_ID, Lorrolio.CRMS.Entities.ConstantEnum.UserControl.Language, Lorrolio.CRMS.Entities.ConstantEnum.Operate.Create) || Authorization.Validate(UserInfo.USER_ID, Lorrolio.CRMS.Entities.ConstantEnum.UserControl.Language, Lorrolio.CRMS.Entities.ConstantEnum.Operate.Edit);
            // A missing "key" leaves an empty string, which InitData treats as creating a new
            // country.
            string key = "";
            if (Request["key"] != null)
            {
                key = Request["key"].ToString();
            }
            InitData(key);
        }

    }

    /// <summary>
    /// 根据关键字，查询并显示多语言值
    /// </summary>
   
    private void InitData(string key)
    {
        DataTable dt = null;

        // Both ViewState values are read again in btnSave_Click; an empty "lankey" is what sends
        // the save down the insert path.
        ViewState["key"] = key;
        //初始化
        string lanKey = "";
        ViewState["lankey"] = "";
        //新建
        if (key == "")
        {
            dt = bll.GetMutiLangModel();
        }
        else
        {

           // int.Parse throws on a non-numeric key. A country that no longer exists shows a
           // message and closes the window, and the return skips grid binding.
           if(!DictionaryHelper.ExistCountry(int.Parse(key)))
            {
                DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                ExecuteClientFunction("CloseWindow()");
                return;
            }
            // If no DICT_COUNTRIES row comes back, lanKey stays empty and GetMutiLangValue is
            // called with an empty key.
            Lorrolio.CRMS.Entities.DictCountryData countrydt = DictionaryHelper.GetCountryByCountryID(int.Parse(key));
            if (countrydt != null)
            {
                if (countrydt.Tables.Count > 0)
                {
                    if (countrydt.Tables["DICT_COUNTRIES"].Rows.Count > 0)
                    {
                        // COUNTRY holds the multi-language key rather than display text; the names
                        // themselves are loaded by GetMutiLangValue below.
                        lanKey = countrydt.Tables["DICT_COUNTRIES"].Rows[0]["COUNTRY"].ToString();
                        ViewState["lankey"] = lanKey;
                        // PY_CODE is kept in a hidden field so that the update can pass it back
                        // unchanged.
                        hidPy_Code.Value = countrydt.Tables["DICT_COUNTRIES"].Rows[0]["PY_CODE"].ToString();
                        txtCountryCode.Text = countrydt.Tables["DICT_COUNTRIES"].Rows[0]["COUNTRY_CODE"].ToString();

                    }
                }
            }

            //查看 或 修改
            dt = bll.GetMutiLangValue(lanKey);
        }

        //动态加载语言名称
        GetMutillanguageDataTableWithColon(dt, "Lan_Name_key");

        this.gbCountryInfo.DataSource = dt;
        this.gbCountryInfo.DataBind();
        this.gbCountryInfo.HeaderRow.Visible = false;
    }

    protected void gbCountryInfo_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            RequiredFieldValidator rfv = (RequiredFieldValidator)e.Row.FindControl("rfvLangData");
            Label lbl = e.Row.FindControl("lblMsg") as Label;
            Label lblLangID = e.Row.FindControl("lblLangID") as Label;
            //只有当前语言版本才需要满足输入
            if (lblLangID.Text == System.Threading.Thread.CurrentThread.CurrentCulture.LCID.ToString())
            {
                //有提示信息
                lbl.Visible = true;
                rfv.Enabled = true;

            }
            else
            {
                //不需要满足必填栏位
                lbl.Visible = false;
                rfv.Enabled = false;
            }
        }

    }

    /// <summary>
    /// 保存数据并添加到多语言资料数据库和DictCountries数据库里
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // "hasSave" becomes "1" after a successful edit, which blocks a repeated save; after a
        // successful insert it is "0", which does not block.
        if (this.ViewState["hasSave"] != null)
        {
            if (this.ViewState["hasSave"].ToString() == "1")//修改的时候如果保存成功，修改参数为1
            {
                return;//已经有保存
            }
        }

        //但没有填写时
        if (!Page.IsValid) return;

        //构造参数 不包括国家名称,首先要判断是新建还是修改

        string lankey = this.ViewState["lankey"].ToString();
        string op="";
        if (lankey == "")//看初始化的时候是否赋值

        {
            //插入
            lankey = "_" + Guid.NewGuid().ToString();
            op = "new";

        }
        else
        {
            op = "edit";

        }

        DataTable dt = new DataTable();
        dt.Columns.Add(new DataColumn("Lan_ID", typeof(Int32)));
        dt.Columns.Add(new DataColumn("Lan_Value", typeof(String)));
        DataRow dr;

        bool result = false;
        string value = "";

        //构造多语言参数
        foreach (GridViewRow row in this.gbCountryInfo.Rows)
        {
            Label lblLangID = (Label)row.FindControl("lblLangID");
            TextBox txtLangData = (TextBox)row.FindControl("txtLangData");
            if (lblLangID != null && txtLangData != null)
            {
                // Values for LCID 1028 and 2052 are stored trimmed. Any other non-empty value gets
                // a trailing space, so "France" is stored as "France "; a blank value stays empty.
                dr = dt.NewRow();
                //当txtLangData的值为空的时候保存一个“ ”空格
                if (int.Parse(lblLangID.Text) == 1028 || int.Parse(lblLangID.Text) == 2052)
                {
                    dr["Lan_ID"] = int.Parse(lblLangID.Text);
                    dr["Lan_Value"] = txtLangData.Text.Trim();
                }
                else
                {
                    dr["Lan_ID"] = int.Parse(lblLangID.Text);
                    if (!String.IsNullOrEmpty(txtLangData.Text.Trim()))
                    {
                        dr["Lan_Value"] = txtLangData.Text.Trim() + " ";
                    }
                    else
                    {
                        dr["Lan_Value"] = txtLangData.Text.Trim();
                    }
                }
                value = dr["Lan_Value"].ToString();
                dt.Rows.Add(dr);
                // The duplicate check runs for each row after that row is added, and it returns
                // before any write, so nothing is saved when one name clashes. Blank values never
                // count as duplicates.
                if (DictionaryHelper.IsExistSameCountryName(lankey, Convert.ToInt32(lblLangID.Text), value) && value.Trim() != "")
                {
                    DisplayClientMessageByLanKey("SystemSetting_ThisInfoExit");
                    return;
                }
            }
        }
        //向多语言数据库插入国家的多语言名称
        if (op == "new")
        {
            // For a new country, the language values are written first, and the country row is
            // inserted only if that succeeds.
            result = bll.InsertMutiLangValue(lankey, dt);

            //是否已插入多语言 
            if (result)
            {
                int countryid = 0;
                //插入国家列表调用方法
                if (DictionaryHelper.InsertCountry(lankey, "", txtCountryCode.Text, ref countryid) == 1)
                {
                    this.ViewState["key"] = countryid;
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
            // Existence is checked again before updating, in case the country was deleted while
            // the dialog was open.
            if (!DictionaryHelper.ExistCountry(int.Parse(this.ViewState["key"].ToString())))
            {
                DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                ExecuteClientFunction("CloseWindow()");
                return;
            }
            //更新多语言资料
            result = bll.UpdateMutiLangValue(lankey, dt);
            if (result)
            {
                // UpdateCountry returning 1 means success; the PY_CODE loaded in InitData is
                // passed through unchanged.
                if (DictionaryHelper.UpdateCountry(int.Parse(this.ViewState["key"].ToString()), hidPy_Code.Value, txtCountryCode.Text) == 1)
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
        }
        if (result)
        {
            if (op == "new")
            {
                WriteBusinessLog(ConstantEnum.LogClass.Country, this.ViewState["key"].ToString(), this.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.New);
                // A successful insert calls the client AddSuccess function with the localized
                // message.
                ExecuteClientFunction("AddSuccess(\"" + GetMutillanguage("COMMON_Message_New") + "\")");
                this.ViewState["hasSave"] = "0";

            }
            else
            {
                // A successful edit disables Save, sets window.returnValue for the opener, and
                // switches the close button to close without a confirmation.
                this.ViewState["hasSave"] = "1";
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                WriteBusinessLog(ConstantEnum.LogClass.Country, this.ViewState["key"].ToString(), this.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Edit);
                btnSave.Enabled = false;

                //保存成功后关闭
                ExecuteClientFunction("window.returnValue = true;");
                CloseConfirm(this.btnClose, "COMMON_Button_Close", "", false);
            }
        }
        else
        {
            if (op == "new")
            {
                // On failure, the message depends on whether the save was an insert or an update.
                lblMsg.Text = GetMutillanguage("COMMON_Message_New_Failed");
            }
            else
            {
                lblMsg.Text = GetMutillanguage("COMMON_Message_Update_Failed");
            }
        }


    }}
