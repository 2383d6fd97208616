/*
 * Sends a stored file to the browser as an attachment, chosen by the DownType request value. For
 * ImportLog it serves the import's error log under the name Errorlog.txt, first writing the log
 * from the import record's remark if the file is absent. Otherwise it serves an uploaded Excel
 * import file under the original name given in the query. Page_Load sets the fi field and DownFile
 * then reads it, so fi must be set before each DownFile call.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;

using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;
public partial class ImportAttDown : PageBase
{
    private  FileInfo fi;
    protected void Page_Load(object sender, EventArgs e)
    {
        string downType = Request["DownType"].ToString();
        string realName = "";
        string orgiName = "";
        string downFilePath = "";
        //如果是导入日志
        if (downType == "ImportLog")
        {
            string imn_mainid = Request["IMN_MAINID"].ToString();
            string logPath = Server.MapPath(UploadPath + "\\ImportLogTemp\\");
            realName = imn_mainid + ".txt";
            // The log name is built from the raw request id, so the path is checked to stay inside
            // the log folder, and one that escapes it gets a 404.
            if (!IsInFolder(logPath, logPath + realName))
            {
                throw new HttpException(404, "File not found.");
            }
            if (!File.Exists(logPath + realName))
            {
                string strRemark = new ImportMainBL().GetModel(int.Parse(imn_mainid)).IMN_REMARK;
                new ImportMapperBL().writeLog(imn_mainid, strRemark, logPath);
            }
            fi = new FileInfo(logPath + realName);
            DownFile("Errorlog.txt");
            return;
        }

        realName = Server.UrlDecode(Request.QueryString["realName"].ToString());
        orgiName = Server.UrlDecode(Request.QueryString["orgiName"].ToString());
        downFilePath = Server.MapPath(UploadPath + "\\ExcelImport\\" + realName);
        if (!IsInFolder(Server.MapPath(UploadPath + "\\ExcelImport\\"), downFilePath))
        {
            throw new HttpException(404, "File not found.");
        }


        fi = new FileInfo(downFilePath);

        DownFile(orgiName);

    }

    private static bool IsInFolder(string folder, string path)
    {
        string basePath = Path.GetFullPath(folder);
        if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
            basePath += Path.DirectorySeparatorChar;
        }
        return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// 文件下载
    /// </summary>
    /// <param name="fName">模版名称</param>
    public void DownFile(string fName)
    { 
        Response.Clear();
        Response.ClearContent();
        Response.ClearHeaders();
        Response.AddHeader("Content-Disposition", "attachment; filename=" +HttpUtility.UrlEncode(fName,System.Text.Encoding.UTF8));
        Response.AddHeader("Content-Length", fi.Length.ToString());
        Response.Charset = "UTF-8";
        Response.ContentType = "application/octet-stream";
        Response.Filter.Close();
        Response.WriteFile(fi.FullName);
        Response.Flush();
        // Response.End stops the rest of the page from running, so no page markup is added after
        // the file.
        Response.End();
    }
}
