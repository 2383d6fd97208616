/*
 * Streams a stored file to the browser as a download, found either by an attachment record id in
 * "atId" or by a relative path in "fileName". Both routes clean the download name the same way,
 * turn it into a full path under an upload folder, and write the file with attachment headers.
 * When the file cannot be served, a placeholder text file is sent instead, named by a localized
 * "file does not exist" label. Each successful write ends the response, so only one download is
 * ever sent per request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using System.Text;
using Lorrolio.CRMS.Entities.SystemSetting;

public partial class SystemSetting_DownloadFile : PageBase
{
    /// <summary>
    /// Data access for attachment records; only the numeric "atId" route uses it.
    /// </summary>
    private AttachmentBl attachBL = new AttachmentBl();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            string fileName, uriPath;
            ATTACHMENT attention;
            // The record route needs a non-blank "atId" that does not start with "L" in any case
            // and that Method.FixToInt turns into a number above zero. Other values, such as
            // "LFMT", fall to the "fileName" route below.
            if (Request["atId"] != null && Request["atId"].ToString().Trim() != String.Empty && !Request["atId"].ToString().ToUpper().StartsWith("L") && Method.FixToInt(Request["atId"].ToString()) > 0)
            {
                attention = attachBL.GetModel(Method.FixToInt(Request["atId"].ToString()));
                if (attention != null)
                {
                    fileName = attention.AT_FILE_NAME;
                    // Spaces become the marker "nbspace" so they survive URL encoding, which would
                    // turn them into "+", and are restored as "%20" afterwards. For example "a
                    // b.txt" becomes "anbspaceb.txt", is encoded unchanged, and is sent as
                    // "a%20b.txt".
                    fileName = fileName.Replace("&lt;", "_").Replace(" ", "nbspace");
                    // Every character the file system forbids in a file name is replaced by "_",
                    // so "x:y?.txt" becomes "x_y_.txt".
                    foreach (char invalidFileNameChar in Path.GetInvalidFileNameChars())
                    {
                        fileName = fileName.Replace(invalidFileNameChar, '_');
                    }

                    uriPath = attention.AT_FILE_URL;
                    // The stored URL is taken relative to the private upload folder.
                    uriPath = GetFileFullPath(uriPath);
                    FileInfo file = new FileInfo(uriPath);
                    if (file.Exists)
                    {
                        fileName = HttpUtility.UrlEncode(fileName, System.Text.Encoding.UTF8);
                        fileName = fileName.Replace("nbspace", "%20");
                        Response.Clear();
                        Response.AddHeader("Content-Disposition", "attachment; " + "filename=" + fileName);
                        Response.AddHeader("Content-Length", file.Length.ToString());
                        Response.ContentType = "application/octet-stream";
                        Response.WriteFile(file.FullName);
                        // Response.End stops the request here, so no page markup follows the file
                        // bytes.
                        Response.End();
                        return;
                    }
                    else
                    {
                        // If the record exists but its file is missing, the placeholder from the
                        // public upload folder is sent instead. If that is missing too, nothing is
                        // written and the page renders normally.
                        uriPath = "temp\\file_not_exist.txt";
                        uriPath = GetPublicFullPath(uriPath);
                        FileInfo file1 = new FileInfo(uriPath);
                        if (file1.Exists)
                        {
                            fileName = HttpUtility.UrlEncode(GetMutillanguageForScript("COMMON_LABEL_FILE_UNEXSIT") + ".txt", System.Text.Encoding.UTF8);
                            Response.Clear();
                            Response.AddHeader("Content-Disposition", "attachment; " + "filename=" + fileName);
                            Response.AddHeader("Content-Length", file1.Length.ToString());
                            Response.ContentType = "application/octet-stream";
                            Response.WriteFile(file1.FullName);
                            Response.End();
                            return;
                        }
                    }
                }
                else
                {
                    // A missing attachment record is answered with the same placeholder as a
                    // missing file.
                    uriPath = "temp\\file_not_exist.txt";
                    uriPath = GetPublicFullPath(uriPath);
                    FileInfo file1 = new FileInfo(uriPath);
                    if (file1.Exists)
                    {
                        fileName = HttpUtility.UrlEncode(GetMutillanguageForScript("COMMON_LABEL_FILE_UNEXSIT") + ".txt", System.Text.Encoding.UTF8);
                        Response.Clear();
                        Response.AddHeader("Content-Disposition", "attachment; " + "filename=" + fileName);
                        Response.AddHeader("Content-Length", file1.Length.ToString());
                        Response.ContentType = "application/octet-stream";
                        Response.WriteFile(file1.FullName);
                        Response.End();
                        return;
                    }
                }
            }
            else if (Request["fileName"] != null && Request["fileName"].ToString().Trim() != String.Empty)
            {
                // Only the last "/" segment names the download. The whole value, subfolders
                // included, is still used to locate the file.
                uriPath = Request["fileName"].ToString().Trim();
                string[] strArr = uriPath.Split('/');
                fileName = strArr[strArr.Length - 1];

                fileName = fileName.Replace("&lt;", "_").Replace(" ", "nbspace");
                foreach (char invalidFileNameChar in Path.GetInvalidFileNameChars())
                {
                    fileName = fileName.Replace(invalidFileNameChar, '_');
                }

                string baseFolder;
                // An "atId" of "LFMT" in any case selects the public upload folder; any other
                // value selects the private one. The chosen folder is also the boundary the file
                // must lie within.
                if (Request["atId"] != null && Request["atId"].ToUpper() == "LFMT")
                {
                    uriPath = GetPublicFullPath(uriPath);
                    baseFolder = PublicUploadMapPath;
                }
                else
                {
                    uriPath = GetFileFullPath(uriPath);
                    baseFolder = UploadMapPath;
                }

                FileInfo file = new FileInfo(uriPath);
                // The file is served only if its resolved path stays inside the chosen base folder
                // and the file exists. Otherwise the placeholder is tried.
                if (IsInsideFolder(file.FullName, baseFolder) && file.Exists)
                {
                    fileName = HttpUtility.UrlEncode(fileName, System.Text.Encoding.UTF8);
                    fileName = fileName.Replace("nbspace", "%20");
                    Response.Clear();
                    Response.AddHeader("Content-Disposition", "attachment; " + "filename=" + fileName);
                    Response.AddHeader("Content-Length", file.Length.ToString());
                    Response.ContentType = "application/octet-stream";
                    Response.WriteFile(file.FullName);
                    Response.End();
                    return;
                }
                else
                {
                    uriPath = "temp\\file_not_exist.txt";
                    // The placeholder for this route is looked up under the private upload folder.
                    uriPath = GetFileFullPath(uriPath);                  
                    FileInfo file1 = new FileInfo(uriPath);
                    if (file1.Exists)
                    {
                        fileName = HttpUtility.UrlEncode(GetMutillanguageForScript("COMMON_LABEL_FILE_UNEXSIT") + ".txt", System.Text.Encoding.UTF8);
                        Response.Clear();
                        Response.AddHeader("Content-Disposition", "attachment; " + "filename=" + fileName);
                        Response.AddHeader("Content-Length", file1.Length.ToString());
                        Response.ContentType = "application/octet-stream";
                        Response.WriteFile(file1.FullName);
                        Response.End();
                    }
                }
            }
        }
    }

    /// <summary>
    /// 获取文件存储的全路径
    /// </summary>
    /// <param name="fileName">文件名</param>
    /// <returns>文件存储的全路径</returns>
    private string GetFileFullPath(string fileName)
    {
        // Creates the upload folder on first use, so the returned path always has an existing
        // parent root.
        if (!Directory.Exists(UploadMapPath))
        {
            Directory.CreateDirectory(UploadMapPath);
        }

        return UploadMapPath + "/" + fileName;
    }

    private static bool IsInsideFolder(string fullPath, string baseFolder)
    {
        string basePath = Path.GetFullPath(baseFolder).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
        return Path.GetFullPath(fullPath).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Same as GetFileFullPath, but for the public upload folder.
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
