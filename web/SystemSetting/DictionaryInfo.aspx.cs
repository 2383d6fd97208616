/*
 * Edits or creates the per-language descriptions of one dictionary code, identified by the query
 * values SourceKey (the language key), typeid and cdeCode. Page_Load stores these in ViewState,
 * and InitData binds a grid with one row per language. The rows are empty for a new entry or
 * filled from the stored values for an edit. btnSave_Click checks every row for a duplicate name
 * within the same type, then inserts or updates the language values. A new entry also gets a code
 * description row. Before writing, the edit path checks again that the code still exists.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Threading;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities;

using Lorrolio.CRMS.BLL;
using System.Data.SqlClient;
public partial class SystemSetting_DictionaryInfo : PageBase
{
    private LanguageSetBA bll = new LanguageSetBA();
    protected void Page_Load(object sender, EventArgs e)
    {
        // An Expires value of -1 makes the response expire at once, so reopening the dialog
        // fetches fresh data rather than a cached page.
        Response.Expires = -1;
        if (!Page.IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl.MULTILANGUAGE_DICT);
            btnSave.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.MULTILANGUAGE_DICT, ConstantEnum.Operate.Add)
                || Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.MULTILANGUAGE_DICT, ConstantEnum.Operate.Edit);

            InitMutilLanguage();
            ViewState["cdeCode"] = "";
            if (Request["cdeCode"] != null)
            {
                //获取生成该多语言字典的代码类型
                ViewState["cdeCode"] = Request["cdeCode"].ToString();
            }
            //从申请详细界面传过来的对象，此进行判断
            string lanKey = "";
            if (Request["SourceKey"] != null)
            {
                lanKey = Request["SourceKey"].ToString();
            }
            ViewState["SourceKey"] = lanKey;
            //得到多语言的类型
            string typeID = "";
            if (Request["typeid"] != null)
            {
                //获取生成该多语言字典的代码类型
                typeID = Request["typeid"].ToString();
            }
            ViewState["TypeID"] = typeID;
            InitData(lanKey);
            CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
        }
    }
    /// <summary>
    /// 设置界面文字
    /// </summary>
    private void InitMutilLanguage()
    {
        gvDesc.Columns[0].HeaderText = GetMutillanguage("SystemSetting_Language");
        gvDesc.Columns[1].HeaderText = GetMutillanguage("SystemSetting_Value");
    }

    private void InitData(string lanKey)
    {
        DataTable dtMultiLang = null;
        if (lanKey == "")
        {
            //新建
            dtMultiLang = bll.GetMutiLangModel();
        }
        else
        {
            // Existence is judged by looking up the description for the stored TypeID and cdeCode;
            // an empty result means the code has been removed.
            string codeDescr = new CodeDescription().GetCodeDescrName(ViewState["TypeID"].ToString(), ViewState["cdeCode"].ToString());
            if (string.IsNullOrEmpty(codeDescr))
            {
                //需要修改的内容在main表中不存在，关闭界面
                DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                ExecuteClientFunction("CloseWindow()");
                return;
            }
            else
            {
                //编辑
                dtMultiLang = bll.GetMutiLangValue(lanKey);
            }
        }
        GetMutillanguageDataTableWithColon(dtMultiLang, new string[] { "Lan_Name_key" });
        // ViewState["key"] is set only after the existence check passes; a blank value later makes
        // btnSave_Click insert.
        ViewState["key"] = lanKey;
        //绑定
        gvDesc.DataSource = dtMultiLang;
        gvDesc.DataBind();
    }

    protected void gvDesc_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        string Lcid = System.Threading.Thread.CurrentThread.CurrentCulture.LCID.ToString();
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            KYRequiredFieldValidator Required1 = e.Row.Cells[1].FindControl("Required1") as KYRequiredFieldValidator;
            Label lbl = e.Row.Cells[1].FindControl("lblMsg") as Label;
            Label lang = e.Row.Cells[1].FindControl("lblLangID") as Label;

            // Only the current culture's row is made to show its marker and validator; the other
            // rows keep the visibility set in the markup.
            if (lang.Text == Lcid)
            {
                lbl.Visible = true;
                Required1.Visible = true;
            }
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // A value of "1" blocks repeated saves after an edit; an insert resets the flag to "0"
        // further down.
        if (ViewState["hasSave"] != null && ViewState["hasSave"].ToString() == "1")
            return;
        //多语言的key
        string lanKey = ViewState["key"].ToString();
        string actionType = "";
        string logKey = "";
        if (lanKey == "")
        {
            // A new key is an underscore followed by a freshly generated GUID string.
            lanKey = "_" + System.Guid.NewGuid().ToString();
            actionType = "new";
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
        //先检查数据库中是否已有相同的名称存在

        foreach (GridViewRow gvr in gvDesc.Rows)
        {
            Label lblLangID = (Label)gvr.FindControl("lblLangID");
            TextBox lblLangData = (TextBox)gvr.FindControl("txtLangData");
            CodeDescription cd = new CodeDescription();
            // Every language is checked before any write, using the trimmed text and the type. A
            // match is ignored when the text is blank, so empty languages never count as
            // duplicates. Unlike the city page, values here are stored trimmed with no trailing
            // space.
            bool IsExist = cd.IsExistSameTypeAndName(lanKey, Convert.ToInt32(lblLangID.Text), lblLangData.Text.Trim(), ViewState["TypeID"].ToString());
            if (IsExist && !string.IsNullOrEmpty(lblLangData.Text.Trim()))
            {
                DisplayClientMessageByLanKey("SystemSetting_ThisInfoExit");
                return;
            }
            if (lblLangID != null && lblLangData != null)
            {
                drDetail = detail.NewRow();
                drDetail["Lan_ID"] = int.Parse(lblLangID.Text);
                drDetail["Lan_Value"] = lblLangData.Text.Trim();
                detail.Rows.Add(drDetail);
            }
        }
        if (actionType == "new")
        {
            result = bll.InsertMutiLangValue(lanKey, detail);
            if (result)
            {
                //插入到code_description表格
                CodeDescription cd = new CodeDescription();
                string typecode = ViewState["TypeID"].ToString();
                string lk = lanKey;
                int id = 0;
                // The code description row is added only after the language values succeed, and
                // its new ID forms the log key. For example, type "5" with new ID 12 gives "5_12".
                result = cd.AddCodeDescription(lk, typecode, out id);
                logKey = typecode + "_" + id;
            }
        }
        else
        {
            string codeDescr = new CodeDescription().GetCodeDescrName(ViewState["TypeID"].ToString(), ViewState["cdeCode"].ToString());
            if (string.IsNullOrEmpty(codeDescr))
            {
                //需要修改的内容在main表中不存在，关闭界面
                DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                ExecuteClientFunction("CloseWindow()");
                return;
            }
            // In edit mode only the language values are updated and the code description row is
            // left as it is. The log key joins TypeID and cdeCode with an underscore.
            result = bll.UpdateMutiLangValue(lanKey, detail);
            logKey = ViewState["TypeID"].ToString() + "_" + ViewState["cdeCode"].ToString();

        }
        if (result)
        {
            ViewState["hasSave"] = "1";
            if (actionType == "new")
            {
                WriteBusinessLog(ConstantEnum.LogClass.MultiLanguage, logKey, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Add);// 记录日志：新增
                ExecuteClientFunction("AddSuccess(\"" + GetMutillanguage("COMMON_Message_New") + "\")");
                // This overrides the "1" set above, so after an insert the guard at the top of the
                // handler does not block another click.
                ViewState["hasSave"] = "0";
            }
            else
            {
                WriteBusinessLog(ConstantEnum.LogClass.MultiLanguage, logKey, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Edit);// 记录日志：编辑
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                // After an edit, the button is disabled and returnValue true is handed to the
                // window that opened the dialog.
                btnSave.Enabled = false;
                //返回父界面
                ExecuteClientFunction("window.returnValue = true;");
                CloseConfirm(btnClose, "COMMON_Button_Close", "", false);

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
}
