/*
 * An ASP.NET Web Forms page that views, creates or edits one scheme record, depending on the "op"
 * query value. "1" creates a record, "0" shows it read-only, and any other value edits the record
 * named by "key". Page_Load binds the dropdowns, sets control modes through InitControl and loads
 * the record with BindData. btnSave_Click copies the form into the shared scheme field through
 * BindModel, then adds or updates it together with its attachments. Participants pass between
 * postbacks in session state under "SCHEMPList", and btnSearchEmp_Click fills that list from
 * "MultiSelect".
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.Studio;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.Studio;

public partial class Studio_SchemeInfo : PageBase
{

    SchemeBL schBl = new SchemeBL();
    /// <summary>
    /// The page builds this object again on each request. BindData fills it on first load, and
    /// BindModel overwrites its fields before a save.
    /// </summary>
    Scheme scheme = new Scheme();
    AttachmentBl atbl = new AttachmentBl();

    /// <summary>
    /// 更信權限
    /// </summary>
    public bool UpdateAuth
    {
        get
        {
            // With no stored value this reads as false, so the edit area stays hidden unless
            // Page_Load has computed the permission.
            if (ViewState["UpdateAuth"] == null)
                return false;
            else
                return (bool)ViewState["UpdateAuth"];
        }
        set
        {
            ViewState["UpdateAuth"] = value;
        }

    }
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Clears a participant list left from an earlier use of this page so that it cannot be
            // saved against this record.
            Session.Remove( "SCHEMPList" );
            AuthorizationReview(Lorrolio.CRMS.Entities.ConstantEnum.UserControl.Schema);

            // With no query string, the page stops after the authorization check, so the dropdowns
            // stay unbound and UpdateAuth stays false.
            if (Request.QueryString.Count == 0)
            {
                return;
            }
            // This must run before InitControl, because view mode uses it to decide whether to
            // show topEditDiv.
            UpdateAuth = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, Lorrolio.CRMS.Entities.ConstantEnum.UserControl.Schema, Lorrolio.CRMS.Entities.ConstantEnum.Operate.Update); 
            UIHelper.BindCodesToDdl(ddlStatus, "SCH_STATUS_CD", true);
            UIHelper.BindCodesToDdl(ddlPriority, "SCH_PRIORITY", false);
            string op = Request.QueryString["op"];
            InitControl(op);

            string key = "";
            AttachFile.AttachMementType = ConstantEnum.AttachMementType.Scheme;
            // Any op other than "1", including a missing one, loads an existing record. In create
            // mode the key stays empty, so the dialog URL carries an empty relation key.
            if( op != "1" )
            {
                key = Request.QueryString["key"];

                BindData(key);

                this.btnEdit.NavigateUrl = "~/Studio/SchemeInfo.aspx?op=2&key=" + key;
            }

            ShowModalDialog2(this.btnSearchEmp, "COMMON_LABEL_EMP_SELECT",
                            "SystemSetting/MuiltEmp.aspx?op=" + op + "&MsRalationClass=SCHEME&MsRalationKey=" + key + "&sessionName=" + "SCHEMPList",
                                600, 450, true);

        }
    }

    /// <summary>
    /// Initial the page
    /// </summary>
    private void InitControl(string op)
    {
        // Keeps the mode across postbacks; btnSave_Click reads this field instead of the query
        // string.
        hfOptype.Value = op;
        // Only "0" is read-only. Every other mode keeps the controls editable and asks for
        // confirmation on cancel.
        if (op == "0")
        {

            UIHelper.ChangeControlsEnable(this, false);
            txtStartDT.Enabled = false;
            txtEndDT.Enabled = false;
            this.btnSave.Visible = false;
            this.btnClose.Enabled = true;
            CloseConfirm(this.btnClose, "COMMON_Button_Close", "", false);
            AttachFile.OperateFileStatus = Lorrolio.CRMS.Entities.ConstantEnum.OperateFileStatus.View;
            topEditDiv.Visible = UpdateAuth;
        }
        else
        {
            AttachFile.OperateFileStatus = Lorrolio.CRMS.Entities.ConstantEnum.OperateFileStatus.Edit;
            CloseConfirm(this.btnClose, "COMMON_Button_Cancel","COMMON_Cancel_Message",true);


        }

    }

    /// <summary>
    /// 根据传入参数绑定方案信息
    /// </summary>
    /// <param name="key"></param>
    private void BindData(string key)
    {
        scheme = schBl.GetModel(key);
        if (scheme != null)
        {
            hfKey.Value = scheme.SCH_KEY;
            txtTitle.Text = scheme.SCH_TITLE;
            // The "{0:d}" format writes the culture's short date pattern, which FixToDateTime must
            // read back on save.
            if (scheme.SCH_START_DT != null)
              txtStartDT.Text = String.Format("{0:d}", scheme.SCH_START_DT);
            if (scheme.SCH_END_DT != null)
                txtEndDT.Text = String.Format("{0:d}", scheme.SCH_END_DT);
            // SelectedValue has to match an item bound in Page_Load, so BindData is called only
            // after the BindCodesToDdl calls.
            if (scheme.SCH_STATUS_CD != null)
                ddlStatus.SelectedValue = scheme.SCH_STATUS_CD.ToString();
            if (scheme.SCH_PRIORITY != null)
                ddlPriority.SelectedValue = scheme.SCH_PRIORITY.ToString();
            txtContent.Text = scheme.SCH_CONTENT;
            txtRemarks.Text = scheme.SCH_REMARKS;

            ///参与者
            MuiltSelectBL multiBL = new MuiltSelectBL();
            // Shows the saved participants as text and stores their models in SCHEMPList, the list
            // the save path reads.
            txtParticipant.Text = multiBL.GetSelectString("SCHEME", key, 0); 
            this.Session["SCHEMPList"] = multiBL.GetSelectModels("SCHEME", key, 0); 

            AttachFile.key = key;
        }
        else
        {
            // A null model means the record no longer exists, so the user is told and the window
            // closes.
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            ExecuteClientFunction("CloseWindow()");
        }
    }



    /// <summary>
    /// Bind UI to Entity
    /// </summary>
    private void BindModel()
    {
        // A new key is generated only in create mode. In other modes the key comes from hfKey,
        // which BindData set.
        if (hfOptype.Value == "1")
        {
            scheme.SCH_KEY = IDGenerator.GetID(ConstantEnum.AutoIDType.Schema);
        }
        else
        {
            scheme.SCH_KEY = hfKey.Value;
        }

        scheme.SCH_TITLE = txtTitle.Text.Trim();
        // An empty date box leaves that date at the default of the freshly built Scheme.
        if (!String.IsNullOrEmpty(txtStartDT.Text))
            scheme.SCH_START_DT = Method.FixToDateTime(txtStartDT.Text);
        if (!String.IsNullOrEmpty(txtEndDT.Text))
            scheme.SCH_END_DT = Method.FixToDateTime(txtEndDT.Text);
        if (!String.IsNullOrEmpty(ddlStatus.SelectedValue))
            scheme.SCH_STATUS_CD = Method.FixToInt(ddlStatus.SelectedValue);
        // Priority is converted without a blank check, because its dropdown was bound without an
        // empty item.
        scheme.SCH_PRIORITY = Method.FixToInt(ddlPriority.SelectedValue);
        scheme.SCH_CONTENT = txtContent.Text.Trim();
        // Participants are assigned only after the selection button was clicked (hfChange "1").
        // Otherwise SCH_PARTICIPANTS keeps its default.
        if (hfChange.Value == "1" && this.Session["SCHEMPList"] != null)
        {
            List<MultiSelect> mslist = new List<MultiSelect>();
            mslist = this.Session["SCHEMPList"] as List<MultiSelect>;
            scheme.SCH_PARTICIPANTS = mslist;
        }
        scheme.SCH_REMARKS = txtRemarks.Text.Trim();
        // Create-by is set to the current user in edit mode as well as create mode.
        scheme.SCH_CREATE_BY = UserInfo.EMP_EMP_NO;
        scheme.SCH_LST_MAINT_BY = UserInfo.EMP_EMP_NO;


    }

    /// <summary>
    /// save the data 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // After a successful create, hasSave is "1", so a repeated click cannot insert the record
        // a second time.
        if (this.ViewState["hasSave"] != null && this.ViewState["hasSave"].ToString() == "1")
            return;

        if (string.IsNullOrEmpty(this.txtTitle.Text.Trim()))
        {
            Req1.IsValid = false;
            return;
        }

        
        // The button stays disabled after a success and is re-enabled only when the save fails.
        btnSave.Enabled = false;
        lblMsg.Text = "";
        string op = hfOptype.Value;
        BindModel();
        if (op == "1")
        {
            if (schBl.Add(scheme))
            {
                atbl.Add(AttachFile.DocItem, scheme.SCH_KEY, ConstantEnum.AttachMementType.Scheme, UploadMapPath);
                ViewState["hasSave"] = "1";
                LogHelper.WriteBusinessLog(ConstantEnum.LogClass.Schema, scheme.SCH_KEY, UserInfo.EMP_EMP_NO
                    , ConstantEnum.LogEditType.Create);
                this.Session.Remove("SCHEMPList");
                ExecuteClientFunction("CloseWindow()");

                

            }
            else
            {
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                btnSave.Enabled = true;
            }


        }
        else
        {
            // Reads the record again to make sure it still exists before updating it.
            Scheme historyModel = schBl.GetModel(hfKey.Value);
            if (historyModel != null)
            {

                if (schBl.Update(scheme))
                {
                    atbl.update(AttachFile.DocItem, scheme.SCH_KEY, ConstantEnum.AttachMementType.Scheme, UploadMapPath);
                    LogHelper.WriteBusinessLog(ConstantEnum.LogClass.Schema, scheme.SCH_KEY, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Modify);
                    this.Session.Remove("SCHEMPList");
                    // Registers the dialog again with op=0, so after the save the participant list
                    // opens in view mode.
                    ShowModalDialog2(this.btnSearchEmp, "COMMON_LABEL_EMP_SELECT",
                            "SystemSetting/MuiltEmp.aspx?op=0&MsRalationClass=SCHEME&MsRalationKey=" + scheme.SCH_KEY + "&sessionName=" + "SCHEMPList",
                                600, 450, true);
                    // Sets the dialog's return value so the window that opened it can tell a
                    // change was saved.
                    ExecuteClientFunction("window.returnValue = true;");
                    CloseConfirm(this.btnClose, "COMMON_Button_Close","",false);

                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                    // Switches the whole page to read-only after a successful update, matching
                    // view mode.
                    UIHelper.ChangeControlsEnable(this, false);
                    txtStartDT.Enabled = false;
                    txtEndDT.Enabled = false;
                    AttachFile.ViewControl();
                    topEditDiv.Visible = UpdateAuth; 
                }
                else
                {
                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                    btnSave.Enabled = true;
                }

            }
            else
            {
                this.Session.Remove("SCHEMPList");
                DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                ExecuteClientFunction("CloseWindow()");
            }
        }


        // Runs whatever the outcome, so the attachment control always returns in view mode.
        AttachFile.OperateFileStatus = Lorrolio.CRMS.Entities.ConstantEnum.OperateFileStatus.View;
        AttachFile.BindAttach();
    }

    /// <summary>
    /// 参与者初始化
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSearchEmp_Click(object sender, EventArgs e)
    {
        hfChange.Value = "1";
        // If MultiSelect is missing, the textbox and SCHEMPList stay as they were, even though
        // hfChange is already "1".
        if (this.Session["MultiSelect"] != null)
        {
            string sEmp = string.Empty;
            List<MultiSelect> msList = new List<MultiSelect>();
            msList = this.Session["MultiSelect"] as List<MultiSelect>;
            if (msList.Count > 0)
            {
                foreach (MultiSelect ms in msList)
                {
                    // For example, the names A and B build ";A;B", and Remove(0, 1) then drops the
                    // leading separator to give "A;B".
                    sEmp = sEmp + ";" + ms.MS_SELECT_NM;
                }
                this.Session.Remove("MultiSelect");

                // Only reached for a non-empty list. An empty list leaves sEmp empty, clears the
                // textbox and stores the empty list in SCHEMPList.
                sEmp = sEmp.Remove(0, 1);
            }
            txtParticipant.Text = sEmp;
            this.Session["SCHEMPList"] = msList;

        }
    }
}
