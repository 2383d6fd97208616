/*
 * Streams a stored attachment to the browser as a download. The file is chosen either by a numeric
 * attachment id, looked up through AttachmentBl, or by a relative path in the fileName parameter.
 * The id route maps the record's stored URL under the upload folder. The path route maps under the
 * public folder when atId is "LFMT" and under the upload folder otherwise, and serves a file only
 * if its resolved path stays inside that folder. Every route cleans the display name, writes it
 * URL-encoded into Content-Disposition and sends the bytes as octet-stream; when the target is
 * absent, a placeholder text file with a localized name is sent instead.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.SystemSetting;
using System.Net.Mail;
using Lorrolio.CRMS.Entities;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Common;

public partial class CustomerResource_EmailAttachmentDownload : PageBase
{
    /// <summary>
    /// Business object used here only to load the ATTACHMENT row for a numeric id.
    /// </summary>
    private AttachmentBl attachBL = new AttachmentBl();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Downloads are served only on the first request; postbacks render the page normally.
        if (!IsPostBack)
        {
            #region Attachment

            string fileFriendName;//文件显示名
            string fileRealPath;//文件实际物理路径
            // The id route needs a non-blank atId that does not start with "L" and converts to a
            // positive integer. A value such as "LFMT" or "0" falls through to the fileName route,
            // and when neither parameter qualifies nothing is written.
            if (Request["atId"] != null && Request["atId"].ToString().Trim() != "" && !Request["atId"].ToString().ToUpper().StartsWith("L") && Method.FixToInt(Request["atId"].ToString()) > 0)
            {
                ATTACHMENT model = attachBL.GetModel(Method.FixToInt(Request["atId"].ToString()));
                if (model != null)
                {
                    fileFriendName = model.AT_FILE_NAME;
                    // Spaces become the placeholder "nbspace" before encoding because
                    // HttpUtility.UrlEncode turns a space into "+"; after encoding the placeholder
                    // is swapped for "%20". For "q1 report.pdf" the steps give
                    // "q1nbspacereport.pdf" and then "q1%20report.pdf".
                    fileFriendName = fileFriendName.Replace("&lt;", "_").Replace(" ", "nbspace");
                    // Each character the file system forbids in a name, such as ':' or '?',
                    // becomes '_' so the header carries a usable file name.
                    foreach (char c in Path.GetInvalidFileNameChars())
                    {
                        fileFriendName = fileFriendName.Replace(c, '_');
                    }
                    fileRealPath = model.AT_FILE_URL;
                    // The stored URL is appended directly to the upload root, so it must carry its
                    // own leading separator if the root has no trailing one.
                    fileRealPath = this.GetFileFullPath(fileRealPath);
                    FileInfo file = new FileInfo(fileRealPath);
                    if (file.Exists)
                    {
                        fileFriendName = HttpUtility.UrlEncode(fileFriendName, System.Text.Encoding.UTF8);
                        fileFriendName = fileFriendName.Replace("nbspace", "%20");
                        // Clearing drops any buffered page output so only the file bytes follow
                        // the headers; Content-Length is the size on disk.
                        Response.Clear();
                        Response.AddHeader("Content-Disposition", "attachment; filename=" + fileFriendName);
                        Response.AddHeader("Content-Length", file.Length.ToString());
                        Response.ContentType = "application/octet-stream";
                        Response.WriteFile(file.FullName);
                        // Response.End finishes the request here, so no page markup is appended to
                        // the file.
                        Response.End();
                        return;
                    }
                    else
                    {
                        //附件不存在则返回默认“文件不存在”文件
                        fileRealPath = "temp\\file_not_exist.txt";
                        fileRealPath = this.GetPublicFullPath(fileRealPath);
                        FileInfo file_notexist = new FileInfo(fileRealPath);
                        if (file_notexist.Exists)
                        {
                            // The offered name is the localized "file does not exist" label with
                            // ".txt" appended.
                            fileFriendName = HttpUtility.UrlEncode(base.GetMutillanguageForScript("COMMON_LABEL_FILE_UNEXSIT") + ".txt", System.Text.Encoding.UTF8);
                            Response.Clear();
                            Response.AddHeader("Content-Disposition", "attachment; filename=" + fileFriendName);
                            Response.AddHeader("Content-Length", file_notexist.Length.ToString());
                            Response.ContentType = "application/octet-stream";
                            Response.WriteFile(file_notexist.FullName);
                            Response.End();
                            return;
                        }
                    }
                }
                else
                {
                    //附件不存在则返回默认“文件不存在”文件					
                    fileRealPath = "temp\\file_not_exist.txt";
                    fileRealPath = this.GetPublicFullPath(fileRealPath);
                    FileInfo file_notexist = new FileInfo(fileRealPath);
                    if (file_notexist.Exists)
                    {
                        fileFriendName = HttpUtility.UrlEncode(base.GetMutillanguageForScript("COMMON_LABEL_FILE_UNEXSIT") + ".txt", System.Text.Encoding.UTF8);
                        Response.Clear();
                        Response.AddHeader("Content-Disposition", "attachment; filename=" + fileFriendName);
                        Response.AddHeader("Content-Length", file_notexist.Length.ToString());
                        Response.ContentType = "application/octet-stream";
                        Response.WriteFile(file_notexist.FullName);
                        Response.End();
                        return;
                    }
                }
            }
            else if (Request["fileName"] != null && Request["fileName"].ToString().Trim() != "")
            {
                // The path parameter is used as given, and its last '/' segment becomes the
                // display name, so "docs/plan a.xlsx" is offered as "plan a.xlsx".
                fileRealPath = Request["fileName"].ToString().Trim();
                string[] temps = fileRealPath.Split('/');
                fileFriendName = temps[temps.Length - 1];
                fileFriendName = fileFriendName.Replace("&lt;", "_").Replace(" ", "nbspace");
                foreach (char c in Path.GetInvalidFileNameChars())
                {
                    fileFriendName = fileFriendName.Replace(c, '_');
                }
                string baseFolder;
                // "LFMT", in any letter case, selects the public upload folder as both the mapping
                // root and the containment boundary; any other value uses the upload folder.
                if (Request["atId"] != null && Request["atId"].ToUpper() == "LFMT")
                {
                    fileRealPath = GetPublicFullPath(fileRealPath);
                    baseFolder = PublicUploadMapPath;
                }
                else
                {
                    fileRealPath = this.GetFileFullPath(fileRealPath);
                    baseFolder = UploadMapPath;
                }
                
                FileInfo file = new FileInfo(fileRealPath);
                // Containment is checked on the fully resolved path, so a parameter such as
                // "../web.config" that climbs out of the base folder is handled as not found.
                if (IsInsideFolder(file.FullName, baseFolder) && file.Exists)
                {
                    fileFriendName = HttpUtility.UrlEncode(fileFriendName, System.Text.Encoding.UTF8);
                    fileFriendName = fileFriendName.Replace("nbspace", "%20");
                    Response.Clear();
                    Response.AddHeader("Content-Disposition", "attachment; filename=" + fileFriendName);
                    Response.AddHeader("Content-Length", file.Length.ToString());
                    Response.ContentType = "application/octet-stream";
                    Response.WriteFile(file.FullName);
                    Response.End();
                    return;
                }
                else
                {
                    //附件不存在则返回默认“文件不存在”文件
                    fileRealPath = "temp\\file_not_exist.txt";
                    fileRealPath = this.GetFileFullPath(fileRealPath);
                    FileInfo file_notexist = new FileInfo(fileRealPath);
                    if (file_notexist.Exists)
                    {
                        fileFriendName = HttpUtility.UrlEncode(base.GetMutillanguageForScript("COMMON_LABEL_FILE_UNEXSIT") + ".txt", System.Text.Encoding.UTF8);
                        Response.Clear();
                        Response.AddHeader("Content-Disposition", "attachment; filename=" + fileFriendName);
                        Response.AddHeader("Content-Length", file_notexist.Length.ToString());
                        Response.ContentType = "application/octet-stream";
                        Response.WriteFile(file_notexist.FullName);
                        Response.End();
                        return;
                    }
                }
            }
            #endregion
        }
    }
    /// <summary>
    /// Creates the upload root on first use, then returns the root with fileName appended by plain
    /// concatenation, with no separator inserted.
    /// </summary>
    private string GetFileFullPath(string fileName)
    {
        string mapPath = UploadMapPath;
        if (!Directory.Exists(UploadMapPath))
        {
            Directory.CreateDirectory(UploadMapPath);
        }
        return mapPath + fileName;
    }
    /// <summary>
    /// Gives the folder a trailing separator before a case-insensitive prefix test, so a sibling
    /// such as "Upload2" never counts as inside "Upload". With root "D:\Upload\", "D:\Upload\a.txt"
    /// passes, while "D:\Upload\..\a.txt" resolves to "D:\a.txt" and fails.
    /// </summary>
    private static bool IsInsideFolder(string fullPath, string folder)
    {
        string root = Path.GetFullPath(folder);
        if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
        {
            root += Path.DirectorySeparatorChar;
        }
        return Path.GetFullPath(fullPath).StartsWith(root, StringComparison.OrdinalIgnoreCase);
    }
    /// <summary>
    /// Works like GetFileFullPath but for the public upload root, and it inserts "/" between the
    /// root and fileName; Windows path APIs accept the mixed separators.
    /// </summary>
    private string GetPublicFullPath(string fileName)
    {
        if (!Directory.Exists(PublicUploadMapPath))
        {
            Directory.CreateDirectory(PublicUploadMapPath);
        }
        return PublicUploadMapPath + "/" + fileName;
    }
}
