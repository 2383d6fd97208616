/*
 * Manages the attachment list for one record, kept between postbacks as a DataTable in ViewState
 * through DocItem. On first load it deletes this user's leftover files in the upload folder for
 * the attachment type, then loads the attachments for key through AttachmentBl and binds the grid.
 * An upload saves the file under a generated name and adds a row with AT_STATUS 1. A delete
 * removes such new rows outright but sets AT_STATUS to 2 on loaded rows, and BindUpGvFiles shows
 * only rows whose status is not 2. OperateFileStatus chooses between a view-only layout and an
 * editable one.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.IO;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.SystemSetting;
using static Lorrolio.CRMS.Entities.ConstantEnum;

/// <summary>
/// 通用附件上传控件
/// </summary>
public partial class Usercontrols_AttachFile : UserControlBase
{

    /// <summary>
    /// The getter parses the stored value's name back into the enum and returns Other when nothing
    /// is stored; the name also forms the upload subfolder.
    /// </summary>
    public AttachMementType AttachMementType
    {
        get
        {
            if (this.ViewState["AttachMementType"] != null)
            {
                return (AttachMementType)Enum.Parse(typeof(AttachMementType), Convert.ToString(this.ViewState["AttachMementType"]));
            }
            return AttachMementType.Other;
        }
        set
        {
            this.ViewState["AttachMementType"] = value;
        }
    }
    /// <summary>
    /// Defaults to View when unset, and InitControl then hides the upload and delete controls.
    /// </summary>
    public OperateFileStatus OperateFileStatus
    {
        get
        {
            if (this.ViewState["OperateFileStatus"] != null)
            {
                return (OperateFileStatus)Enum.Parse(typeof(OperateFileStatus), Convert.ToString(this.ViewState["OperateFileStatus"]));
            }
            return OperateFileStatus.View;
        }
        set
        {
            this.ViewState["OperateFileStatus"] = value;
        }
    }
    /// <summary>
    /// Record key that BindAttach uses to load existing attachments; when it is empty, nothing is
    /// loaded.
    /// </summary>
    public string key
    {
        get
        {
            if (this.ViewState["key"] != null)
            {
                return this.ViewState["key"].ToString();
            }
            return "";
        }
        set
        {
            this.ViewState["key"] = value;
        }
    }
    /// <summary>
    /// Employee number of the current user, or "0" when UserInfo is null.
    /// </summary>
    public string OperateNo
    {
        get
        {
            if (this.UserInfo != null)
            {
                return this.UserInfo.EMP_EMP_NO;
            }
            else
            {
                return "0";
            }
        }
    }
    Lorrolio.CRMS.BLL.SystemSetting.AttachmentBl attBll = new Lorrolio.CRMS.BLL.SystemSetting.AttachmentBl();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            //页面第一次加载的时候，删除该用户在该目录下的文件，防止文件未保存又刷新页面引起的垃圾文件

            try
            {
                // Uploads are saved as "<employee number>_<guid><ext>" in this folder, so the
                // pattern matches only this user's files; any IO error is swallowed so the page
                // still loads.
                string strDir = this.UploadMapPath + "/" + this.AttachMementType.ToString() + "/";
                if (System.IO.Directory.Exists(strDir))
                {
                    string[] files = Directory.GetFiles(strDir, UserInfo.EMP_EMP_NO + "_*");
                    foreach (var item in files)
                    {
                        File.Delete(item);
                    }
                }
            }
            catch
            {
            }
            // The client handler receives the client IDs of the label and the file input plus a
            // localized message, and its return value decides whether the postback goes ahead.
            btnUpload.Attributes["onclick"] = "return AttachFile_ShowInfo('" + lblFileUp.ClientID + "','" + RelatedFile.ClientID + "','" + base.GetMutillanguageForScript("SalesBehavior_FileUploading") + "');";

            //初始化控件多语言
            InitMutilLanguage();
            //绑定附件
            BindAttach();
        }
    }

    /// <summary>
    /// 绑定附件
    /// </summary>
    public void BindAttach()
    {
        //初始化控件
        InitControl();
        // With an empty key the grid is not bound here, and DocItem falls back to a fresh table
        // from GetDocItemDataTable.
        if (!string.IsNullOrEmpty(key))
        {
            //得到附件
            DataTable dt = attBll.GetItems(key, (int)AttachMementType);
            if (dt != null)
            {
                //绑定附件列表
                DocItem = dt;
                // The table is stored in ViewState before binding so that later postbacks edit the
                // same rows.
                BindUpGvFiles();
            }
        }
    }

    /// <summary>
    /// 初始化控件
    /// </summary>
    public void InitControl()
    {
        if (OperateFileStatus == OperateFileStatus.View)
        {
            ViewControl();
        }
        else
        {
            UpFileControl();
        }
    }
    #region 设置附件只能查看

    /// <summary>
    /// 设置附件只能查看
    /// </summary>
    public void ViewControl()
    {
        trCommand.Visible = false;
        // Column 2 is shown or hidden together with the upload controls.
        gvAttach.Columns[2].Visible = false;
        btnUpload.Visible = false;
        RelatedFile.Visible = false;
        filelen.Visible = false;
    }
    #endregion

    #region 	编辑附件权限

    /// <summary>
    ///编辑附件权限
    /// </summary>
    public void UpFileControl()
    {
        trCommand.Visible = true;
        gvAttach.Columns[2].Visible = true;
        btnUpload.Visible = true;
        RelatedFile.Visible = true;
        filelen.Visible = true;
    }
    #endregion

    #region 初始化控件显示

    private void InitMutilLanguage()
    {
        gvAttach.Columns[0].HeaderText = GetMutillanguage("COMMON_NO.");
        gvAttach.Columns[1].HeaderText = GetMutillanguage("SalesBehavior_AttachmentName");
    }
    #endregion

    #region 删除确认
    /// <summary>
    /// 为删除按钮添加确认提示
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvRequirementInfo_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton lbtDel = e.Row.FindControl("lbtdelete") as LinkButton;
            if (lbtDel != null)
            {
                // Returning false from confirm cancels the postback, so the delete handler does
                // not run.
                lbtDel.Attributes["onclick"] = "return window.confirm('" + base.GetMutillanguageForScript("COMMON_Message_IsSureToDelete") + "');";
            }
        }
    }
    #endregion

    #region 删除附件

    protected void lbtdelete_Click(object sender, EventArgs e)
    {
        LinkButton lbt = (LinkButton)sender;
        if (lbt != null)
        {
            if (lbt.CommandName == "Delete")
            {
                // The button sits in a template cell, so the NamingContainer of its parent is the
                // grid row that holds lblKey.
                GridViewRow gvRow = (GridViewRow)lbt.Parent.NamingContainer;
                Label lblKey = gvRow.FindControl("lblKey") as Label;
                if (lblKey != null && DocItem != null)
                {
                    DataTable dtDocs = DocItem;
                    try
                    {
                        // Rows.Find looks the key up through the table's primary key; if anything
                        // here throws, the error is logged and the table is stored back unchanged.
                        DataRow dr = dtDocs.Rows.Find(lblKey.Text);
                        //如果是新上传的附件就直接删除，如果是原来就存在的附件，只是进行状态修改
                        if (dr["AT_STATUS"].ToString() == "1")
                        {
                            dtDocs.Rows.Remove(dr);
                        }
                        else
                        {
                            // Status 2 keeps the row in DocItem, while BindUpGvFiles and the
                            // duplicate-name check ignore it.
                            dr["AT_STATUS"] = "2";

                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.WriteExceptionLog(ex);
                    }
                    // The getter can hand out a new table when ViewState is empty, so the edited
                    // table must be assigned back for the change to persist.
                    DocItem = dtDocs;
                }
            }
        }
        BindUpGvFiles();
    }
    #endregion

    #region 附件上传

    /// <summary>
    /// When ViewState holds nothing, the getter returns a new table from GetDocItemDataTable on
    /// each call without storing it. Callers that change the table must assign it back through the
    /// setter.
    /// </summary>
    public DataTable DocItem
    {
        get
        {
            if (this.ViewState["DocItem"] != null)
            {
                return this.ViewState["DocItem"] as DataTable;
            }
            else
            {
                return attBll.GetDocItemDataTable();
            }
        }
        set
        {
            this.ViewState["DocItem"] = value;
        }
    }

    #endregion

    #region 按钮事件

    protected void btnUpload_Click(object sender, EventArgs e)
    {
        // Nothing happens when no file was chosen.
        if (!string.IsNullOrEmpty(RelatedFile.PostedFile.FileName))
        {

            FlaseUpFile();
        }
    }
    #endregion

    #region FlaseUpFile
    private void FlaseUpFile()
    {
        DataTable dtItemDoc = DocItem;
        string strPath = RelatedFile.PostedFile.FileName.Trim();
        try
        {
            // Creates the type subfolder; if that fails, the error is logged and the upload is
            // dropped.
            if (!System.IO.Directory.Exists(this.UploadMapPath + "/" + this.AttachMementType.ToString() + "/"))
            {
                System.IO.Directory.CreateDirectory(this.UploadMapPath + "/" + this.AttachMementType.ToString() + "/");
            }
        }
        catch (Exception ex)
        {
            LogHelper.WriteExceptionLog(ex);
            return;
        }

        string uploadpath = "";
        string filename = "";
        //对用户附件的上传检查：
        //1、上传文件的大小是否小于5M

        try
        {
            // The limit is 1024*1024*5 = 5,242,880 bytes; a file of exactly that size counts as
            // too large.
            if (RelatedFile.PostedFile.ContentLength < 1024 * 1024 * 5)
            {
                if (strPath != "")
                {
                    string[] filestrs = strPath.Split('.');
                    // Keeps only the part after the last backslash, e.g. "C:\docs\plan.pdf"
                    // becomes "plan.pdf"; this is the name that is shown and checked for
                    // duplicates.
                    filename = strPath.Substring(strPath.LastIndexOf("\\") + 1);
                    // A name with no dot splits into a single part and is skipped without any
                    // message.
                    if (filestrs.Length == 1)
                        return;
                    if (dtItemDoc != null && dtItemDoc.Rows.Count > 0)
                    {
                        // Single quotes are doubled so the name forms a valid filter literal; rows
                        // marked deleted do not count, so a deleted file's name can be uploaded
                        // again.
                        DataRow[] existed = dtItemDoc.Select("AT_FILE_NAME='" + filename.Replace("'", "''") + "' AND AT_STATUS<>2");
                        if (existed.Length > 0)
                        {
                            base.ExecuteClientFunction("ShowMessage('" + base.GetMutillanguageForScript("SalesBehavior_FileExiste") + "')", this.Page);
                            return;
                        }
                    }
                    // A match ends the upload without a message and before anything is written to
                    // disk.
                    if (IsBlockedExtension(strPath))
                        return;
                    //使用员工工号+GUID来命名，防止用户上传中文名
                    strPath = UserInfo.EMP_EMP_NO + "_" + Guid.NewGuid().ToString() + System.IO.Path.GetExtension(strPath);

                    // Full disk path; AT_FILE_URL below keeps only the part relative to
                    // UploadMapPath.
                    uploadpath = this.UploadMapPath + "/" + this.AttachMementType.ToString() + "/" + strPath;
                    RelatedFile.PostedFile.SaveAs(uploadpath);

                    //附件序号
                    int intRowIndex = 1;
                    if (this.ViewState["rowIndex"] != null && this.ViewState["rowIndex"].ToString() != "")
                    {
                        // ViewState rowIndex counts the uploads on this control across postbacks;
                        // e.g. after two uploads it holds 2, so the next row gets 3.
                        intRowIndex = Lorrolio.CRMS.Common.Method.FixToInt(this.ViewState["rowIndex"]) + 1;
                    }
                    this.ViewState["rowIndex"] = intRowIndex;

                    //新增一行数据到dt

                    DataRow dr = dtItemDoc.NewRow();
                    dr["AT_FILE_NAME"] = filename;
                    dr["AT_FILE_URL"] = this.AttachMementType.ToString() + "/" + strPath;
                    dr["AT_STATUS"] = 1;
                    // Temporary ID built from the counter, e.g. 3 gives "L0003"; status 1 marks
                    // the row as new for lbtdelete_Click.
                    dr["AT_ID"] = "L" + intRowIndex.ToString("0000");
                    dr["AT_UPLOAD_BY"] = this.UserInfo.EMP_EMP_NO;
                    dtItemDoc.Rows.Add(dr);
                    DocItem = dtItemDoc;

                    //绑定
                    BindUpGvFiles();

                }
            }
            else
            {
                // Files at or above the limit get a localized message and are not saved.
                base.DisplayClientMessageByLanKey("COMMON_Filelen_5M");
                return;
            }
        }
        catch (Exception ex)
        {
            // Any failure during the checks or the save is logged, and the row is not added.
            LogHelper.WriteExceptionLog(ex);
            return;
        }
    }

    private static readonly string[] blockedExtensions = { ".aspx", ".asp", ".ashx", ".asmx", ".axd", ".svc", ".cshtml", ".vbhtml", ".php", ".jsp", ".shtml", ".stm", ".rem", ".soap" };

    private static bool IsBlockedExtension(string path)
    {
        // Path.GetExtension includes the dot, so "a.ASPX" yields ".ASPX", which is lowered to
        // ".aspx" and found in the list.
        string ext = System.IO.Path.GetExtension(path).Trim().ToLowerInvariant();
        return Array.IndexOf(blockedExtensions, ext) >= 0;
    }

    #endregion

    //绑定已经上传文件GRIDVIEW
    #region 绑定已经上传文件

    public void BindUpGvFiles()
    {

        // Copies only rows whose status is not 2 into a clone with the same columns, so rows
        // marked deleted stay in DocItem but are not displayed.
        DataRow[] Allfiles = DocItem.Select("AT_STATUS<>2");
        DataTable dt = DocItem.Clone();
        foreach (DataRow item in Allfiles)
        {
            dt.Rows.Add(item.ItemArray);
        }
        gvAttach.DataSource = dt;
        gvAttach.DataBind();
    }


    #endregion
}
