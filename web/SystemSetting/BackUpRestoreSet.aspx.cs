/*
 * Lets a user with the right permissions back up the database to a server folder, restore it from
 * a listed backup, or delete backups. Backup records are kept in an XML list under App_Data.
 * BindGvList reads that list into the grid, and each button handler changes or rereads it before
 * rebinding. Backup and restore both call InitParameter first, which fills the four connection
 * fields that DataBackupRestore receives. A successful restore signs the user out and clears
 * cached rights, so the next login reads them again.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Web.UI;
using System.IO;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Fucntions;
using Lorrolio.CRMS.Entities.SystemSetting;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using UserControl = Lorrolio.CRMS.Entities.ConstantEnum.UserControl;
using Operate = Lorrolio.CRMS.Entities.ConstantEnum.Operate;


/// <summary>
/// 功能描述：数据库备份与恢复
/// </summary>
public partial class SystemSetting_BackUpRestoreSet : PageBase
{
    /// <summary>
    /// Supplies the last used backup folder, which is shown in txtPath on first load.
    /// </summary>
    BackUpRestoreBL brBL = new BackUpRestoreBL();
    BackUpRestore brModel = new BackUpRestore();

    /// <summary>
    /// Filled by InitParameter from the shared connection string; they stay empty until a backup or
    /// restore calls it in the same request.
    /// </summary>
    string strServer = "";
    string strUser = "";
    string strPwd = "";
    string strDB = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        // Setup runs only on first load. Each button is shown only when the user holds the
        // matching right: Export for backup, Import for restore and Delete for delete.
        if (!IsPostBack)
        {
            //权限 备份 恢复 删除

            btnBackup.Visible = Authorization.Validate(
                UserInfo.USER_ID, UserControl.DataBase_BackUpAndReturn, Operate.Export);
            btnRestore.Visible = Authorization.Validate(
                UserInfo.USER_ID, UserControl.DataBase_BackUpAndReturn, Operate.Import);
            btnDelete.Visible = Authorization.Validate(
                UserInfo.USER_ID, UserControl.DataBase_BackUpAndReturn, Operate.Delete);

            // Delete asks for confirmation on the client against the checked rows of gvFileList,
            // using texts localized for script.
            btnDelete.Attributes["onclick"] = "return ShowConfirm('gvFileList','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            // ShowProcessInfo is called with 1 for backup and with no argument for restore; the
            // postback goes ahead only when it returns true.
            btnBackup.Attributes["onclick"] = "return ShowProcessInfo(1);";
            btnRestore.Attributes["onclick"] = "return ShowProcessInfo();";

            InitMutilLanguage();
            
            BindGvList();

            // Accepts only an absolute drive-letter path such as C:\Backup, C:\Backup\ or a bare
            // C:\. Folder names may not start with a space or contain \ / : * ? " < > |, and
            // trailing whitespace is allowed.
            validPath.ValidationExpression = @"^[a-zA-Z]:(((\\(?! )[^\\/:*?""<>|]+)+\\?)|(\\))\s*$";

        }
    }

    /// <summary>
    /// 多语言
    /// </summary>
    private void InitMutilLanguage()
    {
        txtPath.Text = brBL.GetFileLastPath();

        // Headers are set by position from index 1, so these indexes must match the column order
        // in the grid markup.
        gvFileList.Columns[1].HeaderText = GetMutillanguage("DOCUMENT_FILEDATE");
        gvFileList.Columns[2].HeaderText = GetMutillanguage("DOCUMENT_FILEPATH");
        gvFileList.Columns[3].HeaderText = GetMutillanguage("DOCUMENT_FILENAME");
        gvFileList.Columns[4].HeaderText = GetMutillanguage("DOCUMENT_FILECREATOR");
        gvFileList.Columns[5].HeaderText = GetMutillanguage("DOCUMENT_FILEDESCR");
    }
    /// <summary>
    /// 绑定列表
    /// </summary>
    private void BindGvList()
    {
        #region 读取XML数据绑定
        string xmlPath = Server.MapPath(@"~/App_Data/DataBaseBackupList.xml");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.Load(xmlPath);
        // Only BackupID elements with a non-empty value attribute are listed.
        XmlNodeList xmlNodelist = xmlDoc.SelectNodes("DataBaseBackup/BackupID[@value!='']");
        List<BackUpRestore> listSource = new List<BackUpRestore>();
        BackUpRestore restoreModel;
        foreach (XmlNode xn in xmlNodelist)
        {
            restoreModel = new BackUpRestore();
            // Child elements are read by position in the order FilePath, FileName, CreateBy,
            // CreateDate, Remark, which is the order btnBackup_Click writes them; reordering them
            // in the XML breaks this mapping.
            restoreModel.FileID = xn.Attributes["value"].Value;
            restoreModel.FilePath = xn.ChildNodes[0].InnerText;
            restoreModel.FileName = xn.ChildNodes[1].InnerText;
            restoreModel.CreateBy = xn.ChildNodes[2].InnerText;
            restoreModel.FileDate = Method.FixToDateTime(xn.ChildNodes[3].InnerText);
            restoreModel.Remark = xn.ChildNodes[4].InnerText;

            listSource.Add(restoreModel);
        }
        gvFileList.DataSource = listSource;
        gvFileList.DataBind();


        #endregion
        // Whether Delete is enabled depends on the freshly bound grid and its chkSelect
        // checkboxes.
        btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvFileList, "chkSelect");

    }


    #region 按钮事件

    /// <summary>
    /// 备份
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnBackup_Click(object sender, EventArgs e)
    {
        string path = txtPath.Text.Trim();
        // An empty or whitespace-only path stops the backup with a localized message.
        if ("" == path)
        {
            DisplayClientMessageByLanKey("SystemSetting_BackUpFileRequired");
            return;
        }
        // A missing folder is created first. Any failure to create it aborts with a message and
        // does not throw.
        if (!Directory.Exists(path))
        {
            try
            {
                Directory.CreateDirectory(path);
            }
            catch
            {
                DisplayClientMessageByLanKey("SystemSetting_BackupCreateDirectoryFaild");
                return;
            }
        }
        // The connection fields must be filled before DataBackupRestore is constructed.
        InitParameter();
        DataBackupRestore restoreBackupObj = new DataBackupRestore(strServer, strUser, strPwd, strDB);
        DateTime now = DateTime.Now;

        // The name is a fixed prefix, a yyyyMMddHHmmss timestamp and a non-negative random int.
        // The random part usually keeps two backups made in the same second apart.
        string fileName = "ZENMEVIO_" + now.ToString("yyyyMMddHHmmss") + "_" + new Random().Next();

        // The XML list and the grid change only when the backup call reports success.
        if (restoreBackupObj.DbBackup(path, fileName))
        {
            //数据库备份文件信息保存到文件
            string xmlPath = Server.MapPath(@"~/App_Data/DataBaseBackupList.xml");
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(xmlPath);
            // The first BackupID serves as both the template and the insertion point for the new
            // record.
            XmlNode node = xmlDoc.SelectSingleNode("DataBaseBackup/BackupID");
            // With no existing record, the node is built from scratch with its children in the
            // order BindGvList reads. ".Bak" is appended to the stored file name.
            if (node == null)
            {
                node = xmlDoc.CreateNode(XmlNodeType.Element, "BackupID", "");
                XmlAttribute xat = xmlDoc.CreateAttribute("value");
                xat.Value = fileName;
                node.Attributes.Append(xat);
                XmlNode subNode = xmlDoc.CreateNode(XmlNodeType.Element, "FilePath", "");
                subNode.InnerText = path;
                node.AppendChild(subNode);

                subNode = xmlDoc.CreateNode(XmlNodeType.Element, "FileName", "");
                subNode.InnerText = fileName + ".Bak";
                node.AppendChild(subNode);

                subNode = xmlDoc.CreateNode(XmlNodeType.Element, "CreateBy", "");
                subNode.InnerText = UserInfo.EMP_NAME;
                node.AppendChild(subNode);

                subNode = xmlDoc.CreateNode(XmlNodeType.Element, "CreateDate", "");
                subNode.InnerText = now.ToString(DateTimeEx.DATETIME_FORMAT);
                node.AppendChild(subNode);

                subNode = xmlDoc.CreateNode(XmlNodeType.Element, "Remark", "");
                subNode.InnerText = txtNote.Text.Trim();
                node.AppendChild(subNode);

                xmlDoc.DocumentElement.AppendChild(node);
                xmlDoc.Save(xmlPath);
                xmlDoc = null;
            }
            else
            {
                // Otherwise the first record is deep-cloned and overwritten, so the new entry
                // keeps the same structure. Inserting it before the original keeps the newest
                // backup at the top of the list.
                XmlNode cloneNode = node.CloneNode(true);
                cloneNode.Attributes["value"].Value = fileName;
                cloneNode.ChildNodes[0].InnerText = path;
                cloneNode.ChildNodes[1].InnerText = fileName + ".Bak";
                cloneNode.ChildNodes[2].InnerText = UserInfo.EMP_NAME;
                cloneNode.ChildNodes[3].InnerText = now.ToString(DateTimeEx.DATETIME_FORMAT);
                cloneNode.ChildNodes[4].InnerText = txtNote.Text.Trim();


                xmlDoc.DocumentElement.InsertBefore(cloneNode, node);
                xmlDoc.Save(xmlPath);
                xmlDoc = null;
            }
            // Logging, the success message and clearing the client form happen only after the XML
            // is saved; BindGvList then shows the new row.
            WriteBusinessLog(LogClass.DataBase_Maintenance, fileName, LogEditType.Export);
            DisplayClientMessageByLanKey("MarketAnalysis_Msg_13");
            ExecuteClientFunction("ClearText();");
            BindGvList();

        }
        else
        {
            DisplayClientMessageByLanKey("MarketAnalysis_Msg_14");
        }
    }
    /// <summary>
    /// 恢复
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnRestore_Click(object sender, EventArgs e)
    {
        // Counts the checked rows. A row without chkSelect ends the scan early.
        int count = 0;
        string restorePath = "";
        foreach (GridViewRow gvrLogRow in gvFileList.Rows)
        {
            CheckBox chkSeleced = (CheckBox)gvrLogRow.FindControl("chkSelect");
            if (chkSeleced == null)
            {
                break;
            }
            if (chkSeleced != null && chkSeleced.Checked)
            {
                count++;
            }
        }
        // Exactly one selection is required. No selection or several selections show a message and
        // stop the restore.
        if (count > 1 || count == 0)
        {
            DisplayClientMessageByLanKey("COMMON_Message_Restore_Confirm");
            return;

        }

        if (count == 1)
        {
            InitParameter();
            DataBackupRestore restoreBackupObj = new DataBackupRestore(strServer, strUser, strPwd, strDB);
            foreach (GridViewRow gvr in gvFileList.Rows)
            {

                CheckBox chk = (CheckBox)gvr.FindControl("chkSelect");


                if (chk.Checked)
                {
                    Label lblFileCD = gvr.FindControl("lblFileCD") as Label;
                    Label lblPath = gvr.FindControl("lblPath") as Label;
                    // Joins the stored folder and the file name, adding a backslash only when one
                    // is missing. For example, C:\Bak and x.Bak give C:\Bak\x.Bak.
                    restorePath = lblPath.Text + (lblPath.Text.EndsWith("\\") ? "" : "\\") + lblFileCD.Text;
                    break;
                }
            }
            if (restorePath != "")
            {
                // On success a startup script alerts the user and sends the top window to the
                // login page. The session is then signed out, and cached system and user rights
                // are removed, plus the AccessFrom entry when one is set, so rights are read from
                // the restored data.
                if (restoreBackupObj.RestoreDataBase(restorePath))
                {
                    WriteBusinessLog(LogClass.DataBase_Maintenance, "", LogEditType.Import);
                    string url = ResolveUrl("~/LoginPage.aspx");
                    Page.RegisterStartupScript("ad", "<script>alert('" + GetMutillanguageForScript("COMMON_Execute_SuccessAndReLogin") + "');window.top.location.href='" + url + "';</script>");
                    System.Web.Security.FormsAuthentication.SignOut();
                    System.Web.HttpContext.Current.Cache.Remove(Lorrolio.CRMS.Entities.ConstantEnum.Cache.SYSTEMRIGHTS.ToString());
                    System.Web.HttpContext.Current.Cache.Remove(Lorrolio.CRMS.Entities.ConstantEnum.Cache.USERRIGHTS.ToString());
                    if (!string.IsNullOrEmpty(AccessFrom))
                    {
                        System.Web.HttpContext.Current.Cache.Remove(AccessFrom);
                    }
                }
                else
                {
                    DisplayClientMessageByLanKey("MarketAnalysis_Msg_14");
                }
            }
        }
        // The grid is rebound on every path that gets past the selection check, including a failed
        // restore.
        BindGvList();
        lblMsg.Text = "";
    }
    /// <summary>
    /// 删除数据库备份
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // Holds the outcome of the last checked row processed. The grid is rebound only when that
        // row succeeded.
        bool lastDeleted = false;
        string errMsg = "";
        string path = Server.MapPath(@"~/App_Data/DataBaseBackupList.xml");
        XmlDocument xmlDoc = new XmlDocument();
        // The XML is loaded once and saved after each removed record, so deletions already made
        // are kept even if a later row fails.
        xmlDoc.Load(path);
        foreach (GridViewRow gvr in gvFileList.Rows)
        {
            CheckBox chk = (CheckBox)gvr.FindControl("chkSelect");
            if (chk == null)
            {
                break;
            }
            if (chk.Checked)
            {
                Label lblFileCD = gvr.FindControl("lblFileCD") as Label;
                HiddenField hfFileID = gvr.FindControl("hfFileID") as HiddenField;
                Label lblPath = gvr.FindControl("lblPath") as Label;
                try
                {
                    string filePath = lblPath.Text + (lblPath.Text.EndsWith("\\") ? "" : "\\") + lblFileCD.Text;
                    XmlNode node = null;
                    // The record is matched by comparing the row's hidden file ID with each value
                    // attribute. If no record matches, none is removed, but the file is still
                    // deleted when it exists.
                    foreach (XmlNode candidate in xmlDoc.SelectNodes("DataBaseBackup/BackupID"))
                    {
                        if (candidate.Attributes["value"] != null && candidate.Attributes["value"].Value == hfFileID.Value)
                        {
                            node = candidate;
                            break;
                        }
                    }
                    if (node != null)
                    {
                        xmlDoc.DocumentElement.RemoveChild(node);
                        xmlDoc.Save(path);
                    }
                    // A file that is already gone is skipped and still counts as deleted.
                    if (File.Exists(filePath))
                    {
                        File.Delete(filePath);
                    }
                    lastDeleted = true;
                    WriteBusinessLog(LogClass.DataBase_Maintenance, lblFileCD.Text, LogEditType.Delete);
                }
                catch (Exception)
                {
                    // Failed file names are collected with "|" separators, but only whether any
                    // failed decides the message.
                    errMsg += (lblFileCD.Text + "|");
                    lastDeleted = false;
                }

            }

        }
        if (lastDeleted)
        {
            BindGvList();
        }
        if ("" != errMsg)
        {
            DisplayClientMessageByLanKey("COMMON_FILE_DELETEFLAILE");
        }
        lblMsg.Text = "";
        lblMsg2.Text = "";

    }
    #endregion

    #region 初始化数据库属性
    /// <summary>
    /// Reads the shared SqlHelper connection string and extracts the server, user, password and
    /// catalog. A trailing ";" is added so the last key/value pair also ends in one.
    /// </summary>
    protected void InitParameter()
    {
        SqlHelper sqlHelper = SqlHelper.GetInstance();

        string connString = sqlHelper.ConnectionString;

        if (!connString.EndsWith(";")) { connString = connString + ";"; }
        strServer = StringCut(connString, "Data Source=", ";");
        strUser = StringCut(connString, "User ID=", ";");
        strPwd = StringCut(connString, "Password=", ";");
        strDB = StringCut(connString, "Initial Catalog=", ";");




    }
    public String StringCut(String str, String bg, String ed)
    {
        // Returns the text from just after the first occurrence of bg up to the next semicolon.
        // For example, bg "Initial Catalog=" in "…;Initial Catalog=X;" gives X. The key match is
        // case-sensitive.
        String str2 = str.Substring(str.IndexOf(bg) + bg.Length);
        str2 = str2.Substring(0, str2.IndexOf(";"));


        return str2;
    }
    #endregion
}
