/*
 * Edits the per-language texts of one customer-list field caption. The "key" request value is
 * resolved to a caption language key, which is kept in view state and used for both loading and
 * saving. The grid shows one row per language, and the row matching the thread culture is marked
 * as required. Saving rejects any duplicate text and writes all rows in one update. After a
 * successful save, a view-state flag blocks further saves, and the button is disabled.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;

public partial class SystemSetting_SetFieldCaption : PageBase
{
    LanguageSetBA bll = new LanguageSetBA();
    /// <summary>
    /// Fixed to the customer list and used for both the caption lookup and the duplicate check.
    /// </summary>
    int ProgID = (int)ConstantEnum.UserControl.CustomerList;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.AuthorizationReview(ConstantEnum.UserControl.FieldSet_SetFieldCaption);
            bool updateAuth = Authorization.Validate(this.UserInfo.USER_ID,
                ConstantEnum.UserControl.FieldSet_SetFieldCaption,
                ConstantEnum.Operate.Update);
            // With update permission, the close button acts as Cancel and asks for confirmation;
            // without it, the button is a plain Close and Save is hidden.
            if (updateAuth)
            {
                this.CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
            }
            else
            {
                this.CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
            }
            btnSave.Visible = updateAuth;
            string key = "";
            if (Request["key"] != null)
            {
                key = Request["key"].ToString();
                InitData(key);
            }
            else
            {
                // Without a key there is nothing to edit, so the window is closed.
                ExecuteClientFunction("CloseWindow()");
            }
        }
    }

    private void InitData(string key)
    {
        this.ViewState["lankey"] = "";
        string lankey = new FieldSetBL().GetCaptionLanKey(ProgID, Method.FixToInt(key));
        this.ViewState["lankey"] = lankey;
        DataTable dtSource = bll.GetMutiLangValue(lankey);
        // The language-name column is localized, with a colon appended, before binding.
        GetMutillanguageDataTableWithColon(dtSource, "Lan_Name_key");
        gvDesc.DataSource = dtSource;
        gvDesc.DataBind();
    }

    protected void gvDesc_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Only the row whose language id equals the current culture's LCID shows the required
        // validator and its message. Under en-US, with LCID 1033, that is the row labelled "1033".
        string sysLCID = System.Threading.Thread.CurrentThread.CurrentCulture.LCID.ToString();
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            KYRequiredFieldValidator req = e.Row.Cells[1].FindControl("Req1") as KYRequiredFieldValidator;
            Label lblMsg = e.Row.Cells[1].FindControl("lblMsg") as Label;
            Label lblLangID = e.Row.Cells[1].FindControl("lblLangID") as Label;
            if (lblLangID.Text == sysLCID)
            {
                lblMsg.Visible = true;
                req.Visible = true;
            }
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        //double submit control
        if (this.ViewState["hasSave"] != null && this.ViewState["hasSave"].ToString() == "1")
        {
            return;
        }

        string lankey = this.ViewState["lankey"].ToString();
        DataTable dtDesc = new DataTable();
        dtDesc.Columns.Add(new DataColumn("Lan_ID", typeof(int)));
        dtDesc.Columns.Add(new DataColumn("Lan_Value", typeof(string)));
        foreach (GridViewRow row in gvDesc.Rows)
        {
            Label lblLangID = (Label)row.FindControl("lblLangID");
            TextBox txtName = (TextBox)row.FindControl("txtLangData");
            FieldSetBL fsBl = new FieldSetBL();
            //判断是否存在重复
            if (!string.IsNullOrEmpty(txtName.Text.Trim()) && fsBl.IsExist(lankey, Convert.ToInt32(lblLangID.Text), txtName.Text.Trim(), ProgID))
            {
                this.DisplayClientMessageByLanKey("FieldSet_CaptionExist");
                return;
            }
            if (lblLangID != null && txtName != null)
            {
                DataRow dr = dtDesc.NewRow();
                dr["Lan_ID"] = int.Parse(lblLangID.Text);
                dr["Lan_Value"] = txtName.Text.Trim();
                dtDesc.Rows.Add(dr);
            }
        }
        // All language rows, including empty values, go to the store in a single update.
        bool success = bll.UpdateMutiLangValue(lankey, dtDesc);
        if (success)
        {
            //double submit control
            this.ViewState["hasSave"] = "1";
            WriteBusinessLog(ConstantEnum.LogClass.FieldSet_Edit, "", base.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Edit);
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
            btnSave.Enabled = false;
            // Sets returnValue to true so the page that opened this dialog can tell that the
            // caption changed. The close button then becomes a plain Close.
            this.ExecuteClientFunction("window.returnValue = true;");
            this.CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
        }
        else
        {
            lblMsg.Text = GetMutillanguage("COMMON_Message_Update_Failed");
        }
    }
}
