/*
 * Creates, shows and edits one customer communication record and its file attachments. Page_Load
 * picks the mode from the op query value: "1" starts a new record, "0" shows the record with the
 * controls disabled, and any other value loads it editable. Uploads are written to disk with the
 * employee number as a prefix and tracked in DocItem, a DataTable kept in ViewState, where
 * AT_STATUS 1 marks a new file and 2 marks one waiting to be deleted. btnSave_Click writes the
 * record, then adds or deletes attachment rows by that status and renames new files to drop the
 * prefix. The chosen customer arrives through Session["SearchCust"], and DllContact fills the
 * contact list for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Common = Lorrolio.CRMS.Common;
using System.IO;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.SystemSetting;

public partial class CustomerResource_CommunicationInfo : PageBase
{
    /// <summary>
    /// 客户来往
    /// </summary>
    private CUST_COMMUNICATION custCommunication = new CUST_COMMUNICATION();
    /// <summary>
    /// 客户来往Bl
    /// </summary>
    private CustCommunicationBL ccBl = new CustCommunicationBL();
    /// <summary>
    /// 附件
    /// </summary>
    private AttachmentBl attBll = new AttachmentBl();
    /// <summary>
    /// 上传的附件
    /// </summary>
    private DataTable DocItem
    {
        set { ViewState["DocItem"] = value; }
        // When nothing is stored yet, the getter returns a new table from
        // attBll.GetDocItemDataTable() that is not saved, so callers that add rows must assign
        // DocItem back for the rows to survive the postback.
        get
        {
            if (ViewState["DocItem"] != null)
            {
                return ViewState["DocItem"] as DataTable;
            }
            else
                return attBll.GetDocItemDataTable();
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // A negative expiry makes the browser fetch the page again instead of reusing a cached
        // copy.
        Response.Expires = -1;
        if (!IsPostBack)
        {
            try
            {
                // Deletes every file in the CustCommunication folder named with this employee's
                // number and an underscore. These are uploads that a save never renamed, and any
                // IO error is swallowed so the page still loads.
                string uploadReportDir = UploadMapPath + "/CustCommunication/";
                if (Directory.Exists(uploadReportDir))
                {
                    foreach (string fileContentItem in Directory.GetFiles(uploadReportDir, UserInfo.EMP_EMP_NO + "_*"))
                    {
                        File.Delete(fileContentItem);
                    }
                }
            }
            catch { }


            AuthorizationReview(ConstantEnum.UserControl.CommunicationInfo);
            //绑定下拉列表
            UIHelper.BindCodesToDdl(ddlContactMethod, ConstantEnum.CodesItems.CC_METHOD_CD.ToString(), false);
            // btnSearchCust_Click later reads the chosen customer from Session["SearchCust"].
            ShowModalDialog2(btnSearchCust, "COMMON_LABEL_CUST_SELECT", "CustomerResource/SelectCustomer.aspx?SearchType=single&isUpdate=y", 863, 660, true);


            // InitControl stores op in hfOptype, which is how btnSave_Click learns the mode on a
            // postback.
            InitControl(Request.QueryString["op"]);
            // Any op other than "1", including a missing one, loads the record named by cckey.
            // When InitData reports it gone, Page_Load stops here and skips the customer prefill
            // and the client-script setup below.
            if (Request.QueryString["op"] != "1")
            {

                btnEdit.NavigateUrl = "~/CustomerResource/CommunicationInfo.aspx?op=2&cckey=" + Request["cckey"];
                if (!InitData(Request.QueryString["cckey"]))
                {
                    return;
                }
                // In view mode the edit link area appears only for users who hold EDIT permission
                // on this page.
                if (Request.QueryString["op"] == "0")
                {
                    topEditDiv.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CommunicationInfo, ConstantEnum.Operate.EDIT);

                }
            }

            // A custKey value is applied after InitData, so it replaces the customer fields loaded
            // from the record.
            if (Request["custKey"] != null && Request["custKey"].ToString() != "")
            {
                InitCustInfo(Request["custKey"].ToString());
            }

            ddlContact.Attributes.Add("onchange", "ddlContactChange(this)");

            // A readonly attribute still lets the browser post the values back, which a disabled
            // control would not do.
            txtContactTel.Attributes["readOnly"] = "readOnly";
            txtAddress.Attributes["readOnly"] = "readOnly";
            string check = "'txtCustName','hfCustKey','ddlContact','contactkey','hfCustKey','txtContactTel','txtAddress'";
            AutoCompleteAsyn.SetAttribute(txtCustName, hfCustKey.ID, rfv1.ID.ToString(), ConstantEnum.UserControl.CommunicationInfo, "getcustname", "checkcustdata", check);

            // The button shows a progress message in lblFileUp before posting, and btnUpload_Click
            // clears it again.
            btnUpload.Attributes["onclick"] = "return ShowInfo('" + lblFileUp.ClientID + "','" + GetMutillanguageForScript("SalesBehavior_FileUploading") + "');";
        }
    }
    private void InitCustInfo(string custKey)
    {
        CustBLL custbll = new CustBLL();
        Cust cust = custbll.SearchCustByKey(custKey);
        if (cust != null)
        {
            hfCustKey.Value = cust.CUST_KEY;
            txtCustName.Text = cust.CUS_NM_LINE;
            contactkey.Value = cust.ContactMan.CCM_KEY;
            txtContactTel.Text = cust.ContactMan.CCM_TEL;
            txtAddress.Text = cust.CUS_ADDRESS_DETAILS;
            // DllContact clears contactkey and txtContactTel and sets them again from its own
            // choice of contact, so the two values assigned just above are replaced.
            DllContact(cust.CUST_KEY);
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void InitControl(string op)
    {
        gvCommuDocInfo.Columns[0].HeaderText = GetMutillanguage("COMMON_NO.");
        gvCommuDocInfo.Columns[1].HeaderText = GetMutillanguage("SalesBehavior_AttachmentName");

        hfOptype.Value = op;
        // View mode disables every control and hides save and the grid's third column. The close
        // button is re-enabled afterwards so the dialog can still be closed.
        if (op == "0")
        {
            UIHelper.ChangeControlsEnable(this, false);
            btnSearchCust.Enabled = false;
            txtContactDT.Enabled = false;
            btnSave.Visible = false;
            btnClose.Enabled = true;
            CloseConfirm(btnClose, "COMMON_Button_Close", "", false);

            btnUpload.Enabled = false;
            gvCommuDocInfo.Columns[2].Visible = false;
            gvCommuDocInfo.Columns[1].HeaderStyle.BorderColor = System.Drawing.Color.FromName("#EAEAEA");
        }
        else
        {
            CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
            if (op == "1")  //新增时创建人为当前用户，联系时间为当前时间
            {
                txtCreateBy.Text = UserInfo.EMP_NAME;
                // The format gives the current culture's short date followed by 24-hour hours and
                // minutes. Method.FixToDateTime parses this text back when saving.
                txtContactDT.Text = string.Format("{0:d} {0:HH:mm}", DateTime.Now);
            }
        }
    }
    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="cckey"></param>
    /// <returns></returns>
    private bool InitData(string cckey)
    {
        // A null result means the record no longer exists. The user is told, the window is closed,
        // and false is returned so Page_Load stops.
        custCommunication = ccBl.GetModel(cckey);
        if (custCommunication != null)
        {
            // The loaded entity is kept in ViewState so that an edit save starts from it. This way
            // values that BindMode does not set, such as CC_KEY, carry over to the update.
            ViewState["CUST_COMMUNICATION"] = custCommunication;
            CustBLL custBl = new CustBLL();
            Cust cust = new Cust();
            cust = custBl.SearchCustByKey(custCommunication.CC_CUST_KEY);
            hfCustKey.Value = custCommunication.CC_CUST_KEY;
            txtCustName.Text = cust == null ? "" : cust.CUS_NM_LINE;

            CustContactManBLL ccBL = new CustContactManBLL();
            CustContactMan ccM = new CustContactMan();
            ccM = ccBL.GetCustContactManByKey(custCommunication.CC_CCM_KEY);
            // DllContact runs before the contact assignments below, so the record's own contact
            // overrides the default contact that DllContact picks.
            DllContact(custCommunication.CC_CUST_KEY);
            contactkey.Value = custCommunication.CC_CCM_KEY == null ? "" : custCommunication.CC_CCM_KEY;
            ddlContact.SelectedValue = custCommunication.CC_CCM_KEY == null ? "" : custCommunication.CC_CCM_KEY;
            txtContactTel.Text = ccM == null ? "" : ccM.CCM_TEL;
            txtAddress.Text = cust == null ? "" : cust.CUS_ADDRESS_DETAILS;
            ddlContactMethod.SelectedValue = custCommunication.CC_METHOD_CD.ToString();
            // DateTime.MinValue stands for "no contact time" and shows as an empty box. BindMode
            // turns an empty box back into MinValue.
            if (custCommunication.CC_COMMU_DT == DateTime.MinValue)
            {
                txtContactDT.Text = string.Empty;
            }
            else
            {
                txtContactDT.Text = string.Format("{0:d} {0:HH:mm}", custCommunication.CC_COMMU_DT);
            }
            chbExpContact.Checked = custCommunication.CC_FOLLOWUP_FG;
            txtSubject.Text = custCommunication.CC_TITLE;
            txtContent.Text = custCommunication.CC_CONTENT;
            txtResult.Text = custCommunication.CC_RESULT;

            EmployeeBL empBll = new EmployeeBL();
            EMPLOYEE empEntity = empBll.GetModel(custCommunication.CC_CREATE_BY);
            txtCreateBy.Text = empEntity.EMP_NAME;

            // The stored attachments become DocItem, and only rows not marked 2 are bound to the
            // grid.
            DataTable dt = attBll.GetItems(custCommunication.CC_KEY, (int)ConstantEnum.AttachmentType.CommunicationDoc);
            if (dt != null)
            {
                DocItem = dt;
                BindUpGvFiles();
            }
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
    /// 绑定Model
    /// </summary>
    private void BindMode()
    {
        // CC_KEY is not set here: a new record gets a generated key after this call, and an edit
        // keeps the key restored from ViewState.
        custCommunication.CC_CUST_KEY = hfCustKey.Value;
        custCommunication.CC_CCM_KEY = contactkey.Value.Trim();
        custCommunication.CC_METHOD_CD = Method.FixToInt(ddlContactMethod.SelectedValue); ;
        custCommunication.CC_FOLLOWUP_FG = chbExpContact.Checked;
        // An empty contact time is stored as DateTime.MinValue, the same value InitData shows as
        // empty.
        if (txtContactDT.Text == string.Empty)
        {
            custCommunication.CC_COMMU_DT = DateTime.MinValue;
        }
        else
        {
            custCommunication.CC_COMMU_DT = Method.FixToDateTime(txtContactDT.Text.Trim());
        }
        custCommunication.CC_TITLE = txtSubject.Text.Trim();
        custCommunication.CC_CONTENT = txtContent.Text.Trim();
        custCommunication.CC_RESULT = txtResult.Text.Trim();
        custCommunication.CC_CREATE_BY = UserInfo.EMP_EMP_NO;
        custCommunication.CC_LST_MAINT_BY = UserInfo.EMP_EMP_NO;
    }

    /// <summary>
    /// 保存
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // When the customer, contact time or subject is missing, Page.Validate runs so the
        // validators can show their messages, and nothing is saved.
        if (string.IsNullOrEmpty(txtCustName.Text.Trim()) || string.IsNullOrEmpty(hfCustKey.Value))
        {
            Page.Validate();
            return;
        }
        if (string.IsNullOrEmpty(txtContactDT.Text) || string.IsNullOrEmpty(txtSubject.Text.Trim()))
        {
            Page.Validate();
            return;
        }
        // hasSave is set after a successful save, so a repeated click or resubmission on the same
        // page state does nothing.
        if (ViewState["hasSave"] != null && ViewState["hasSave"].ToString() == "1")
        {
            return;
        }
        lblMsg.Text = "";
        Cust cust = new Cust();
        CustBLL custbll = new CustBLL();
        // The customer is checked again because it may have been deleted since the form was
        // filled.
        cust = custbll.SearchCustByKey(hfCustKey.Value);
        if (cust == null)
        {
            DisplayClientMessageByLanKey("COMMON_Message_CustHasDelete");
            ExecuteClientFunction("CloseWindow()");
            return;
        }
        string optype = hfOptype.Value;
        DataTable dt = DocItem;
        // New record: every row in DocItem came from an upload on this page, so every row is
        // inserted.
        if (optype == "1")
        {
            BindMode();
            custCommunication.CC_KEY = IDGenerator.GetID(ConstantEnum.AutoIDType.CustCommunication);
            if (ccBl.Add(custCommunication))
            {
                foreach (DataRow item in dt.Rows)
                {
                    ATTACHMENT atme = new ATTACHMENT();
                    atme.AT_RELATION_KEY = custCommunication.CC_KEY;
                    atme.AT_FILE_NAME = item["AT_FILE_NAME"].ToString();
                    // The stored URL drops the "employee number_" prefix. For example, employee
                    // 123's upload "123_<guid>.pdf" is stored as "CustCommunication/<guid>.pdf".
                    atme.AT_FILE_URL = "CustCommunication/" + item["AT_FILE_URL"].ToString().Substring((UserInfo.EMP_EMP_NO + "_").Length);
                    atme.AT_TYPE = (int)ConstantEnum.AttachmentType.CommunicationDoc;
                    atme.AT_UPLOAD_BY = UserInfo.EMP_EMP_NO;
                    atme.AT_UPLOAD_DT = DateTime.Now;
                    if (attBll.Add(atme))
                    {
                        try
                        {
                            string file = item["AT_FILE_URL"].ToString();
                            string fileurl = item["AT_FILE_URL"].ToString().Substring((UserInfo.EMP_EMP_NO + "_").Length);
                            file = UploadMapPath + "/CustCommunication/" + file;
                            fileurl = UploadMapPath + "/CustCommunication/" + fileurl;
                            // The file on disk is renamed to match the stored URL. If this fails,
                            // the error is logged and the attachment row is kept.
                            File.Move(file, fileurl);//不加.jpg之类的，图片名称也会变成guid
                        }
                        catch (Exception ex)
                        {
                            LogHelper.WriteExceptionLog(ex);
                        }
                    }
                }
                LogHelper.WriteBusinessLog(ConstantEnum.LogClass.CustCommunication, custCommunication.CC_KEY, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Create);
                ViewState["hasSave"] = "1";
                ExecuteClientFunction("CloseWindow()");
            }
            else
            {
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
            }
        }
        else if (optype == "2" || optype == "0")//edit状态保存
        {
            // The entity loaded by InitData is restored so BindMode overwrites only the form
            // fields and keeps the original CC_KEY.
            if (ViewState["CUST_COMMUNICATION"] != null)
            {
                custCommunication = ViewState["CUST_COMMUNICATION"] as CUST_COMMUNICATION;
            }
            BindMode();
            // The record is read again so that a record deleted meanwhile is reported instead of
            // updated.
            CUST_COMMUNICATION model = ccBl.GetModel(custCommunication.CC_KEY);
            if (model != null)
            {
                if (ccBl.Update(custCommunication))
                {
                    foreach (DataRow item in dt.Rows)
                    {
                        // Status 1 marks files uploaded since the page opened; they are inserted
                        // and renamed the same way as for a new record.
                        if (item["AT_STATUS"].ToString() == "1")
                        {
                            ATTACHMENT atme = new ATTACHMENT();
                            atme.AT_RELATION_KEY = custCommunication.CC_KEY;
                            atme.AT_FILE_NAME = item["AT_FILE_NAME"].ToString();
                            atme.AT_FILE_URL = "CustCommunication/" + item["AT_FILE_URL"].ToString().Substring((UserInfo.EMP_EMP_NO + "_").Length);
                            atme.AT_TYPE = (int)ConstantEnum.AttachmentType.CommunicationDoc;
                            atme.AT_UPLOAD_BY = UserInfo.EMP_EMP_NO;
                            atme.AT_UPLOAD_DT = DateTime.Now;
                            if (attBll.Add(atme))
                            {
                                try
                                {
                                    string file = item["AT_FILE_URL"].ToString();
                                    string fileurl = item["AT_FILE_URL"].ToString().Substring((UserInfo.EMP_EMP_NO + "_").Length);
                                    file = UploadMapPath + "/CustCommunication/" + file;
                                    fileurl = UploadMapPath + "/CustCommunication/" + fileurl;
                                    File.Move(file, fileurl);//不加.jpg之类的，图片名称也会变成guid
                                }
                                catch (Exception ex)
                                {
                                    LogHelper.WriteExceptionLog(ex);
                                }
                            }
                        }
                        else if (item["AT_STATUS"].ToString() == "2")
                        {
                            if (attBll.Delete(Method.FixToInt(item["AT_ID"])))
                            {
                                try
                                {////删除时要把相应的文件也删除了。
                                    // Saved URLs already start with "CustCommunication/", so only
                                    // UploadMapPath and a slash are put in front.
                                    if (File.Exists(UploadMapPath + "/" + item["AT_FILE_URL"].ToString()))
                                    {
                                        File.Delete(UploadMapPath + "/" + item["AT_FILE_URL"].ToString());
                                    }
                                }
                                catch (Exception ex)
                                {
                                    LogHelper.WriteExceptionLog(ex);
                                }
                            }
                        }
                    }
                    // DocItem is reloaded from storage, so the in-memory status markers are
                    // replaced by the saved rows.
                    DocItem = attBll.GetItems(custCommunication.CC_KEY, (int)ConstantEnum.AttachmentType.CommunicationDoc);
                    BindUpGvFiles();
                    // After a successful update the page switches to the same read-only layout
                    // that InitControl uses for op "0".
                    ViewState["hasSave"] = "1";
                    LogHelper.WriteBusinessLog(ConstantEnum.LogClass.CustCommunication, custCommunication.CC_KEY, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Update);
                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                    btnSave.Enabled = false;
                    btnSearchCust.Enabled = false;
                    txtContactDT.Enabled = false;
                    // returnValue lets the window that opened this dialog see that data changed.
                    ExecuteClientFunction("window.returnValue = true;");
                    CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                    btnUpload.Enabled = false;
                    gvCommuDocInfo.Columns[2].Visible = false;
                    gvCommuDocInfo.Columns[1].HeaderStyle.BorderColor =System.Drawing.Color.FromName("#EAEAEA");//修改了表格头把那条线的颜色变得跟背景色一样，这样才会看起来跟其他页面的一样。
                    
                    UIHelper.ChangeControlsEnable(this, false);
                    topEditDiv.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CommunicationInfo, ConstantEnum.Operate.EDIT);
                    btnClose.Visible = true;
                }
                else
                {
                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                }
            }
            else
            {
                DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                ExecuteClientFunction("CloseWindow()");
            }
        }
    }
    /// <summary>
    /// 查询客户
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSearchCust_Click(object sender, EventArgs e)
    {
        // The session value is removed after use so a later postback does not apply it again.
        // Without one, the contact list is simply rebound for the current hfCustKey.
        if (Session["SearchCust"] != null)
        {
            Cust c = Session["SearchCust"] as Cust;
            hfCustKey.Value = c.CUST_KEY;
            txtCustName.Text = c.CUS_NM_LINE;
            contactkey.Value = c.ContactMan.CCM_KEY;
            txtContactTel.Text = c.ContactMan.CCM_TEL;
            txtAddress.Text = c.CUS_ADDRESS_DETAILS;
            DllContact(c.CUST_KEY);
            Session.Remove("SearchCust");
        }
        else
        {
            DllContact(hfCustKey.Value);
        }
    }
    /// <summary>
    /// Binds the customer's contacts into ddlContact and clears the phone and contactkey. With any
    /// rows, contactkey takes the first row's key. With exactly one row, that row's phone is shown.
    /// With several, the first row whose CCM_CHIEFLY_FG reads "true" is selected and its phone
    /// shown, and if none is flagged the phone stays empty.
    /// </summary>
    private void DllContact(string CCM_CUST_KEY)
    {
        try
        {
            AppointmentBL appointBll = new AppointmentBL();
            DataTable dtContact = appointBll.ContactList(CCM_CUST_KEY);
            ddlContact.DataSource = dtContact;
            ddlContact.DataTextField = "CCM_NAME";
            ddlContact.DataValueField = "CCM_KEY";
            ddlContact.DataBind();
            txtContactTel.Text = "";
            contactkey.Value = "";
            if (dtContact.Rows.Count > 0)
            {
                contactkey.Value = dtContact.Rows[0]["CCM_KEY"].ToString().Trim();
                if (dtContact.Rows.Count == 1)
                {
                    txtContactTel.Text = dtContact.Rows[0]["CCM_TEL"].ToString().Trim();
                }
                else
                {
                    for (int i = 0; i < dtContact.Rows.Count; i++)
                    {
                        if (dtContact.Rows[i]["CCM_CHIEFLY_FG"].ToString().Trim().ToLower() == "true")
                        {
                            ddlContact.SelectedValue = dtContact.Rows[i]["CCM_KEY"].ToString().Trim();
                            txtContactTel.Text = dtContact.Rows[i]["CCM_TEL"].ToString().Trim();
                            break;
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // An exception is logged and leaves the list and fields in whatever state they had
            // reached.
            WriteExceptionLog(ex);
        }
    }
    //文件上传
    protected void btnUpload_Click(object sender, EventArgs e)
    {
        // An empty posted file name means no file was chosen, so nothing is uploaded.
        if (!string.IsNullOrEmpty(RelatedFile.PostedFile.FileName))
        {
            FlaseUpFile();
        }
        lblFileUp.Text = "";
    }
    //文件上传，原始名，Guid名称
    private void FlaseUpFile()
    {
        DataTable dt = DocItem;
        string fileName = RelatedFile.PostedFile.FileName.Trim();
        try
        {
            // If the upload folder cannot be created, the error is logged and the upload is
            // dropped.
            if (!Directory.Exists(UploadMapPath + "/CustCommunication/"))
            {
                Directory.CreateDirectory(UploadMapPath + "/CustCommunication/");
            }
        }
        catch (Exception ex)
        {
            LogHelper.WriteExceptionLog(ex);
            return;
        }
        string exName = "";
        string oldName = "";
        // Keeps only the text after the last backslash, since the posted name can include a
        // client-side path.
        oldName = fileName.Substring(fileName.LastIndexOf("\\") + 1);
        if (oldName.Length > 60)
        {
            DisplayClientMessageByLanKey("COMMON_FileNamelen_60");
            return;
        }
        try
        {
            // The size limit is strict: ContentLength must be below 5 * 1024 * 1024 = 5,242,880
            // bytes.
            if (RelatedFile.PostedFile.ContentLength < (5 * 1024 * 1024))
            {
                if (fileName != "")
                {
                    string[] fstr = fileName.Split('.');
                    oldName = fileName.Substring(fileName.LastIndexOf("\\") + 1);
                    // A name without a dot has no extension and is ignored without a message.
                    if (fstr.Length == 1)
                    {
                        return;
                    }
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        // Rejects a name already listed among rows not marked 2. Single quotes are
                        // doubled so the name stays one literal in the DataTable filter.
                        DataRow[] drs = dt.Select("AT_FILE_NAME='" + oldName.Replace("'", "''") + "' AND AT_STATUS<>2");
                        if (drs.Length > 0)
                        {
                            ExecuteClientFunction("ShowMessage('" + GetMutillanguageForScript("SalesBehavior_FileExiste") + "')");
                            return;
                        }
                    }
                    // A blocked extension is also ignored without a message.
                    if (Method.IsBlockedExtension(Path.GetExtension(fileName)))
                    {
                        return;
                    }
                    // The saved name is the employee number, an underscore, a new GUID and the
                    // original extension. Page_Load uses the prefix to clear unsaved files, and
                    // btnSave_Click strips it when saving.
                    fileName = UserInfo.EMP_EMP_NO + "_" + Guid.NewGuid().ToString() + Path.GetExtension(fileName);

                    exName = UploadMapPath + "/CustCommunication/" + fileName;
                    RelatedFile.PostedFile.SaveAs(exName);

                    // A counter kept in ViewState gives each upload a distinct temporary AT_ID.
                    // The first is "L0001", then "L0002", and ToString("0000") pads the number to
                    // four digits.
                    int rowIndex = 1;
                    if (ViewState["rowIndex"] != null && ViewState["rowIndex"].ToString() != "")
                    {
                        rowIndex = Method.FixToInt(ViewState["rowIndex"]) + 1;
                    }
                    ViewState["rowIndex"] = rowIndex;
                    DataRow row = dt.NewRow();
                    row["AT_FILE_NAME"] = oldName;
                    row["AT_FILE_URL"] = fileName;
                    row["AT_STATUS"] = 1;
                    row["AT_ID"] = "L" + rowIndex.ToString("0000");
                    dt.Rows.Add(row);
                    DocItem = dt;
                    BindUpGvFiles();
                }
            }
            else
            {
                DisplayClientMessageByLanKey("COMMON_Filelen_5M");//文件请上传大小在5M以内的文件 
                return;
            }
        }
        catch (Exception ex)
        {
            LogHelper.WriteExceptionLog(ex);
            return;
        }
    }

    //显示 文档信息
    private void BindUpGvFiles()
    {
        // Rows marked 2 are hidden. The remaining rows are copied into a clone of DocItem because
        // the selected rows still belong to DocItem.
        DataRow[] drs = DocItem.Select("AT_STATUS<>2");
        DataTable tb = DocItem.Clone();
        foreach (DataRow row in drs)
        {
            tb.Rows.Add(row.ItemArray);
        }
        gvCommuDocInfo.DataSource = tb;
        gvCommuDocInfo.DataBind();
    }

    //文件删除
    protected void lbtdelete_Click(object sender, EventArgs e)
    {
        LinkButton lb = (LinkButton)sender;
        if (lb != null && lb.CommandName == "Delete")
        {
            // The grid row is found through the link button's naming container.
            GridViewRow row = (GridViewRow)lb.Parent.NamingContainer;
            Label lblKey = row.FindControl("lblKey") as Label;
            if (lblKey != null && DocItem != null)
            {
                DataTable dt = DocItem;
                try
                {
                    // A status 1 row was never saved, so it is simply removed and its file is left
                    // for Page_Load's cleanup. Any other row is marked 2 so the next edit save
                    // deletes its record and file.
                    DataRow dr = dt.Rows.Find(lblKey.Text);
                    if (dr["AT_STATUS"].ToString() == "1")
                    {
                        dt.Rows.Remove(dr);
                    }
                    else
                    {
                        dr["AT_STATUS"] = "2";//删除文件
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.WriteExceptionLog(ex);
                }
                DocItem = dt;
            }
        }
        BindUpGvFiles();
    }

    //文件删除提示
    protected void gvCommuDocInfo_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // The delete link asks for confirmation first, and a false answer cancels the postback.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton lb = e.Row.FindControl("lbtdelete") as LinkButton;
            if (lb != null)
            {
                lb.Attributes["onclick"] = "return window.confirm('" + GetMutillanguageForScript("COMMON_Message_IsSureToDelete") + "');";
            }
        }
    }
}
