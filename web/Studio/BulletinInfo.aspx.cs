/*
 * Shows a bulletin in a page that can view it, create one or edit one, depending on the op query
 * value ("0" view, "1" new, "2" edit). On first load, Page_Load checks rights, sets up the
 * controls through InitControl and fills them through BindData. On postback, btnSave_Click
 * rebuilds the shared bullet field through BindModel and then adds or updates it, together with
 * its attachments. The hidden fields hfOptype, hfBULKey and hfChange, the ViewState flags and the
 * session list BULEMPList carry state between these steps. The employee selector dialog also reads
 * and writes BULEMPList.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.SystemSetting;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using UserControl = Lorrolio.CRMS.Entities.ConstantEnum.UserControl;
using Operate = Lorrolio.CRMS.Entities.ConstantEnum.Operate;
using System.Data;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.BLL.Studio;
using Lorrolio.CRMS.Entities.Studio;



public partial class Studio_BulletinInfo : PageBase
{
    /// <summary>
    /// These fields are created fresh on every request, so on a postback BindModel fills a new,
    /// empty Bulletin rather than the one loaded on first load.
    /// </summary>
    BulletinBL bulBl = new BulletinBL();
    Bulletin bullet = new Bulletin();
    AttachmentBl atbl = new AttachmentBl();
    //是否可即编辑
    public bool UpdateAuth
    {
        // Stored in ViewState so that the permission result from the first load survives
        // postbacks. It reads false until Page_Load sets it, and Page_Load sets it only when a
        // query string is present.
        get
        {
            if (this.ViewState["UpdateAuth"] == null)
                return false;
            else
                return (bool)this.ViewState["UpdateAuth"];
        }
        set
        {
            this.ViewState["UpdateAuth"] = value;
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Clears any recipient list left in the session by another bulletin, so that it cannot
            // be saved into this one.
            Session.Remove("BULEMPList");
            AuthorizationReview(UserControl.BULLETIN_MAINTENANCE);

            // With no query string the page stops here, leaving UpdateAuth false and the controls
            // not set up.
            if (Request.QueryString.Count == 0)
            {
                return;
            }

            UpdateAuth = Authorization.Validate(UserInfo.USER_ID, UserControl.BULLETIN_MAINTENANCE, Operate.UPDATE);

            this.rblSendTo.Items[0].Text = base.GetMutillanguage("Studio_SendToAll");
            this.rblSendTo.Items[1].Text = base.GetMutillanguage("Studio_SendToSpec");
            this.AttachFile.AttachMementType = AttachMementType.BULLETIN;
            String op = Request.QueryString["op"];
            InitControl(op);
            // Stays empty for a new bulletin, so the selector dialog URL below gets an empty
            // MsRalationKey.
            String key = "";
            if (op != "1")
            {
                key = Request.QueryString["key"];
                // BindData returns false when the bulletin no longer exists, which skips the read
                // marking and the dialog setup.
                if (!BindData(key))
                {
                    return;
                }
                this.btnEdit.NavigateUrl = "~/Studio/BulletinInfo.aspx?op=2&key=" + key;
            }
            if (op == "0" || op == "2")
            {
                // In view and edit modes, isreaded "0" records that the current employee has read
                // the bulletin and sets the modal dialog's return value to true.
                if (Request.QueryString["isreaded"] == "0")
                {
                    bulBl.BulletinReaded(key, UserInfo.EMP_EMP_NO);
                    ExecuteClientFunction("window.returnValue = true;");
                }
            }
            // The dialog gets the same op, the bulletin key and the session name BULEMPList, so it
            // works on the same recipient list that BindModel reads.
            ShowModalDialog2(this.btnSearchEmp, "COMMON_LABEL_EMP_SELECT", "SystemSetting/MuiltEmp.aspx?op=" + op + "&MsRalationClass=BULLETIN&MsRalationKey=" + key + "&sessionName=BULEMPList", 600, 450, true);
        }
    }

    /// <summary>
    /// Mode "0" makes every control read-only and attaches files in query mode. Any other mode
    /// keeps the controls editable. Mode "1" also defaults the recipients to everyone and the
    /// creator to the current employee.
    /// </summary>
    private void InitControl(String op)
    {
        this.hfOptype.Value = op;
        if (op == "0")
        {
            this.chkRelease.Visible = false;
            UIHelper.ChangeControlsEnable(this, false);
            this.btnSave.Visible = false;
            this.btnClose.Enabled = true;

            CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
            if (Request.QueryString["isreaded"] == "False")
            {
                ExecuteClientFunction("window.returnValue = true;");
            }

            // The edit area appears only for the creator when they hold the update right (see
            // IsEnableEdit).
            topEditDiv.Visible = IsEnableEdit();

            this.AttachFile.OperateFileStatus = OperateFileStatus.Query;
        }
        else
        {
            CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
            if (op == "2" && Request.QueryString["isreaded"] == "False")
            {
                ExecuteClientFunction("window.returnValue = true;");
            }
            if (op == "1")
            {
                rblSendTo.SelectedIndex = 0;
                txtCreateBy.Text = UserInfo.EMP_NAME;
            }
            this.AttachFile.OperateFileStatus = OperateFileStatus.Insert;
        }
    }

    /// <summary>
    /// Loads the bulletin by key into the controls. It returns false, after showing a message and
    /// closing the window, when no record is found.
    /// </summary>
    private bool BindData(String key)
    {
        bullet = bulBl.GetModel(key);
        if (bullet != null)
        {
            // A released bulletin (status 1) switches the mode to "3". That makes btnSave_Click
            // take the Add path and BindModel generate a new key. hfChange "1" makes its recipient
            // list carry over into that new record.
            if (bullet.BUL_STATUS_CD == 1) 
            {
                this.hfOptype.Value = "3";
                this.hfChange.Value = "1"; 
                this.chkRelease.Checked = true;        
            }
            this.hfBULKey.Value = bullet.BUL_KEY;
            this.txtTitle.Text = bullet.BUL_TITLE;
            this.txtContent.Text = bullet.BUL_CONTENT;
            rblSendTo.SelectedValue = bullet.BUL_SEND_TYPE.ToString();
            this.txtCreateBy.Text = bullet.BUL_Create_Name;
            // For send type "2" (specific employees), the names fill the text box and the models
            // go into the session for BindModel and the selector dialog.
            if (rblSendTo.SelectedValue == "2")
            {
                this.trSendTo.Visible = true;
                MuiltSelectBL mbll = new MuiltSelectBL();
                this.txtSendTo.Text = mbll.GetSelectString("BULLETIN", key, 0);
                Session["BULEMPList"] = mbll.GetSelectModels("BULLETIN",key,0);
            }
            this.AttachFile.key = key;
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
    /// Chooses the key by mode. Modes "1" and "3" get a new generated ID, while "0" and "2" reuse
    /// hfBULKey. For example, editing a released bulletin (mode "3") produces a fresh key instead
    /// of the loaded one.
    /// </summary>
    private void BindModel()
    {
        if (this.hfOptype.Value != "2" && this.hfOptype.Value != "0")
        {
            bullet.BUL_KEY = IDGenerator.GetID(AutoIDType.BULLETIN);
        }
        else
        {
            bullet.BUL_KEY = this.hfBULKey.Value;
        }
        bullet.BUL_TITLE = this.txtTitle.Text.Trim();
        bullet.BUL_CONTENT = this.txtContent.Text.Trim();
        bullet.BUL_SEND_TYPE = Method.FixToInt(rblSendTo.SelectedValue);
        // The release time is stamped only when the bulletin is released. Otherwise it keeps the
        // default of the fresh instance.
        bullet.BUL_STATUS_CD = chkRelease.Checked ? 1 : 0;
        if(bullet.BUL_STATUS_CD == 1){
            bullet.BUL_RELEASE_DT = DateTime.Now;
        }
        // The recipient list is attached only when hfChange is "1", which btnSearchEmp_Click or
        // BindData (for a released bulletin) sets, and only for send type "2".
        if (this.hfChange.Value == "1" && this.rblSendTo.SelectedValue == "2" && Session["BULEMPList"] != null)
        {
            List<MultiSelect> ms = new List<MultiSelect>();
            ms = Session["BULEMPList"] as List<MultiSelect>;
            bullet.BUL_ACP_EMP = ms;
        } 
        bullet.BUL_CREATE_BY = UserInfo.EMP_EMP_NO;
        bullet.BUL_LST_MAINT_BY = UserInfo.EMP_EMP_NO;
    }

    private void changeSendTo()
    {
        if(rblSendTo.SelectedValue == "2" ){
            trSendTo.Visible = true;
        }else{
            trSendTo.Visible = false;
        }
    }

    /// <summary>
    /// Takes the selector's result from Session["MultiSelect"] and joins the names with semicolons.
    /// For example, A and B build ";A;B", and dropping the first character gives "A;B". An empty
    /// list leaves the text box empty.
    /// </summary>
    protected void btnSearchEmp_Click(object sender, EventArgs e)
    {
        hfChange.Value = "1";
        if (Session["MultiSelect"] != null)
        {
            String ss = String.Empty;
            List<MultiSelect> ms = new List<MultiSelect>();
            ms = Session["MultiSelect"] as List<MultiSelect>;
            if (ms.Count > 0)
            {
                foreach (MultiSelect mss in ms)
                {
                    ss = ss + ";" + mss.MS_SELECT_NM;
                }
                // The shared MultiSelect entry is removed only when it held at least one item.
                Session.Remove("MultiSelect");
                ss = ss.Remove(0,1);
            }
            this.txtSendTo.Text = ss;
            this.Session["BULEMPList"] = ms;
        }        
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Once an update has succeeded, further saves do nothing until btnEdit_Click resets this
        // flag.
        if ((this.ViewState["hasSave"] != null) && (this.ViewState["hasSave"].ToString() == "1"))
            return;
        lblMsg.Text = "";
        // Running Page.Validate makes the required-field validators show their messages for the
        // empty title or content.
        if (string.IsNullOrEmpty(this.txtTitle.Text.Trim())
            || string.IsNullOrEmpty(this.txtContent.Text.Trim()))
        {
            this.Page.Validate();
            return;
        }

        // Specific recipients were chosen but none were picked, so Req3 is marked invalid to show
        // its message.
        if (rblSendTo.SelectedValue == "2" && string.IsNullOrEmpty(this.txtSendTo.Text.Trim()))
        {
            this.Req3.IsValid = false;
            return;
        }
        // The button is re-enabled only on the failure branches of Add and Update.
        btnSave.Enabled = false;
        String Optype = this.hfOptype.Value;
        BindModel();
        // Mode "1" (new) and mode "3" (released) both insert a record under the key that BindModel
        // generated.
        if (Optype == "1" || Optype == "3")
        {
            if (bulBl.Add(bullet))
            {
                DataTable dt = AttachFile.DocItem;
                DataTable dtAttach = atbl.GetDocItemDataTable();
                // Copies every attachment row except those with AT_STATUS "2" into a fresh table.
                // For example, three rows with one marked "2" save two attachments under the new
                // key.
                foreach (DataRow dr in dt.Rows)
                {
                    if (dr["AT_STATUS"].ToString() != "2")
                    {
                        DataRow dre = dtAttach.NewRow();
                        dre["AT_FILE_NAME"] = dr["AT_FILE_NAME"];
                        dre["AT_FILE_URL"] = dr["AT_FILE_URL"];
                        dre["AT_STATUS"] = dr["AT_STATUS"];
                        dre["AT_ID"] = dr["AT_ID"];
                        dre["AT_UPLOAD_BY"] = dr["AT_UPLOAD_BY"];
                        dtAttach.Rows.Add(dre);
                    }
                }
                AttachFile.DocItem = dtAttach;
                atbl.Add(AttachFile.DocItem, bullet.BUL_KEY, AttachMementType.BULLETIN,base.UploadMapPath);

                LogHelper.WriteBusinessLog(LogClass.BULLETIN_MAINTENANCE, bullet.BUL_KEY, UserInfo.EMP_EMP_NO, LogEditType.Add);

                if (Optype == "1" || Optype == "3")
                {
                    Session.Remove("BULEMPList");
                    ExecuteClientFunction("CloseWindow()");
                }
            }
            else
            {
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                btnSave.Enabled = true;
            }
        }
        else
        {
            // Reloads the stored record, both to learn whether it still exists and to check who
            // created it.
            Bulletin oldModel = bulBl.GetModel(this.hfBULKey.Value);
            // An update is refused when the current employee is not the creator or lacks the
            // update right.
            if (oldModel != null && (oldModel.BUL_CREATE_BY != UserInfo.EMP_EMP_NO || !Authorization.Validate(UserInfo.USER_ID, UserControl.BULLETIN_MAINTENANCE, Operate.UPDATE)))
            {
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                return;
            }
            if (oldModel != null)
            {
                if (bulBl.Update(bullet))
                {
                    atbl.update(AttachFile.DocItem, bullet.BUL_KEY, AttachMementType.BULLETIN, base.UploadMapPath);

                    // Blocks repeated saves. The dialog below is then reset to read-only mode
                    // (op=0) for this key.
                    this.ViewState["hasSave"] = "1";
                    LogHelper.WriteBusinessLog(LogClass.BULLETIN_MAINTENANCE, bullet.BUL_KEY, UserInfo.EMP_EMP_NO, LogEditType.Modify);

                    Session.Remove("BULEMPList");
                    ShowModalDialog2(this.btnSearchEmp, "COMMON_LABEL_EMP_SELECT", "SystemSetting/MuiltEmp.aspx?op=0&MsRalationClass=BULLETIN&MsRalationKey=" + bullet.BUL_KEY + "&sessionName=BULEMPList", 600, 450, true);
                    ExecuteClientFunction("window.returnValue = true;");
                    CloseConfirm(btnClose, "COMMON_Button_Close", "", false);


                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                    UIHelper.ChangeControlsEnable(this, false);
                    this.AttachFile.ViewControl();
                    topEditDiv.Visible = IsEnableEdit();
                }
                else
                {
                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                    btnSave.Enabled = true;
                }
            }
            else
            {
                Session.Remove("BULEMPList");
                DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                ExecuteClientFunction("CloseWindow()");
            }
        }
        //重新绑定控件

        this.AttachFile.OperateFileStatus = OperateFileStatus.Query;
        // Runs after every path that did not return early, including failed saves, and redraws the
        // attachment list in query mode.
        this.AttachFile.BindAttach();

    }
    protected void rblSendTo_SelectedIndexChanged(object sender, EventArgs e)
    {
        changeSendTo();
    }
    /// <summary>
    /// Switches the page to edit mode on the client's postback without reloading the record, and
    /// clears hasSave so that the next save goes through.
    /// </summary>
    protected void btnEdit_Click(object sender, EventArgs e)
    {
        UIHelper.ChangeControlsEnable(this, true);
        chkRelease.Visible = true;
        btnSave.Visible = true;
        btnSave.Enabled = true;
        btnClose.Visible = true;

       
        CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
        this.AttachFile.OperateFileStatus = OperateFileStatus.Update;
        AttachFile.UpFileControl();

        this.ViewState["hasSave"] = "";

        topEditDiv.Visible = false;

        // Takes the key from the query string, so edit mode keeps pointing the selector at the
        // bulletin shown on first load.
        ShowModalDialog2(this.btnSearchEmp, "COMMON_LABEL_EMP_SELECT", "SystemSetting/MuiltEmp.aspx?op=2&MsRalationClass=BULLETIN&MsRalationKey=" + this.Request.QueryString["key"] + "&sessionName=BULEMPList", 600, 450, true);
    }
    /// <summary>
    /// Returns true only when the record still exists, the current employee created it and
    /// UpdateAuth is true.
    /// </summary>
    protected bool IsEnableEdit()
    {
        bool res = false;
        String key = this.Request["key"];
        Bulletin model = bulBl.GetModel(key);
        res = (model != null && model.BUL_CREATE_BY == UserInfo.EMP_EMP_NO ? UpdateAuth : false);
        return res;
    }
}
