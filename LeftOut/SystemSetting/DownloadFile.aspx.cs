/*
 * Sends a recording's stored file as a download on the first, non-postback load of the page. After
 * the permission check, the re_Key query value selects a RECORDING and its file path is read. If
 * that file exists, it is streamed as an attachment. Otherwise a placeholder text file from the
 * public upload folder is sent under a localized name.
 */
using System;
using System.IO;
using System.Web;
using System.Text;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.Entities.CustomerResource;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using Operate = Lorrolio.CRMS.Entities.ConstantEnum.Operate;
using Lorrolio.CRMS.Common;

using Lorrolio.CRMS.Common.BasePages;

public partial class SystemSetting_DownloadFile : PageBase
{

    RecordingBL recordBll = new RecordingBL();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            AuthenticateUser();
            if (Request.QueryString["re_Key"] != null)
            {
                string strFileName;
                string _strMapPath;

                // int.Parse throws a FormatException when re_Key is not a whole number, such as
                // "12a".
                RECORDING recording = recordBll.GetModel(int.Parse(Request.QueryString["re_Key"].ToString()));
                string filePath = recording.RE_FILE_PATH.ToString();
                FileInfo dloadFile = new FileInfo(filePath);

                if (dloadFile.Exists)
                {
                    strFileName = dloadFile.Name;
                    Response.Clear();
                    // The disk file name goes into the header as it is; only the fallback name
                    // below is URL-encoded.
                    Response.AddHeader("Content-Disposition", "attachment; filename=" + strFileName);
                    Response.AddHeader("Content-Length", dloadFile.Length.ToString());
                    Response.ContentType = "application/octet-stream";
                    Response.WriteFile(dloadFile.FullName);
                    // End stops the request here, so no page markup is appended after the file
                    // bytes.
                    Response.End();
                    return;
                }
                else
                {
                    _strMapPath = "temp\\file_not_exist.txt";
                    _strMapPath = GetPublicFullPath(_strMapPath);
                    FileInfo dloadFileNotExsit = new FileInfo(_strMapPath);
                    // If the placeholder file is also missing, nothing is written and the page
                    // renders normally.
                    if (dloadFileNotExsit.Exists)
                    {
                        // UTF-8 URL encoding keeps the localized label valid in the header; spaces
                        // come out as '+'.
                        strFileName = HttpUtility.UrlEncode(GetMutillanguageForScript("COMMON_LABEL_FILE_UNEXSIT") + ".txt", System.Text.Encoding.UTF8);
                        Response.Clear();
                        Response.AddHeader("Content-Disposition", "attachment; filename=" + strFileName);
                        Response.AddHeader("Content-Length", dloadFileNotExsit.Length.ToString());
                        Response.ContentType = "application/octet-stream";
                        Response.WriteFile(dloadFileNotExsit.FullName);
                        Response.End();
                    }
                }
            }
        }
    }


    /// <summary>
    /// 验证权限
    /// </summary>
    private void AuthenticateUser()
    {
        UserControl userControl = UserControl.SERE;
        AuthorizationReview(userControl);

        bool canSearch = Authorization.Validate(base.UserInfo.EMP_EMP_NO, userControl, Operate.Search);
    }


    private string GetPublicFullPath(string fileName)
    {
        // Creating the folder first means a missing folder never fails here, and the path is
        // joined with "/".
        if (!Directory.Exists(PublicUploadMapPath))
        {
            Directory.CreateDirectory(PublicUploadMapPath);
        }
        return PublicUploadMapPath + "/" + fileName;
    }
}
