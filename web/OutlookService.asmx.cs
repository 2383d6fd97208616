/*
 * Web methods for an external client: login checks that return an employee number or a flag,
 * receiving an e-mail record, and chunked uploads of e-mail attachments and call recordings. Both
 * uploads follow the same protocol. The chunk at Offset 0 creates an empty file and its database
 * record, then every chunk, the first included, is written at its offset into that file. Uploads
 * must therefore start at 0, and later chunks rely on the file and record already existing.
 * Attachments get a new GUID name on the first chunk, which later chunks look up by e-mail key and
 * original name; recordings keep the caller's name inside the recording folder.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Web.Services;

using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.BLL.SystemSetting;
using System.IO;
using Lorrolio.CRMS.Common;

[WebService(Namespace = "http://tempuri.org/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
public class OutlookService : System.Web.Services.WebService
{
    /// <summary>
    /// Holds the access value passed to the current call, which each web method sets before passing
    /// it on.
    /// </summary>
    private string AccessFrom = "";
    public OutlookService()
    {
    }
    /// <summary>
    /// 上传文件的路径
    /// </summary>
    private string UploadPath
    {
        get
        {
            // Virtual path from the application root, turned into a physical path with
            // Server.MapPath.
            return "~/UploadFiles";
        }
    }


    [WebMethod]
    public string ReceiveItemsFromOutlook(Email emailInfo,string accessFrom)
    {
        AccessFrom = accessFrom;
        return OutlookManager.AddEmailToCRM(emailInfo, 1, AccessFrom);
    }

    /// <summary>
    /// 上传完整文件
    /// </summary>
    /// <param name="FileName"></param>
    /// <param name="buffer"></param>
    /// <param name="Offset"></param>
    [WebMethod]
    public void AppendChunk(string FileName, string emailKey, string empNo, byte[] buffer, long Offset, string accessFrom)
    {
        AccessFrom = accessFrom;
        
        // The attachment folder is created on demand, the first time any chunk arrives.
        string strPhyPathName = Server.MapPath(UploadPath + "/OutlookAttachments/");
        if (!System.IO.Directory.Exists(strPhyPathName))
        {
            System.IO.Directory.CreateDirectory(strPhyPathName);
        }

        string filePath = "";
        string extension = System.IO.Path.GetExtension(FileName);
        // Rejects server-executable extensions regardless of case or trailing dots and spaces,
        // before anything is created.
        if (IsServerExecutable(extension))
        {
            throw new ArgumentException("Invalid file name.", "FileName");
        }

        AttachmentBl bll = new Lorrolio.CRMS.BLL.SystemSetting.AttachmentBl();

        if (Offset == 0)//文件第一次上传
        {
            //产生新的文件名
            filePath = System.Guid.NewGuid().ToString() + extension;
        }
        else
        {
            //传入文件名获取以前的已上传的文件的文件名
            filePath = bll.GetExistFileName(emailKey, (int)NoteTypeEnum.Email, FileName, AccessFrom);
        }
        // Only the generated or stored name is combined with the folder, never the client's
        // FileName.
        string fileName = Path.Combine(strPhyPathName, filePath);

        if (Offset == 0)
        {
            // Creates the file empty and closes it, so the FileMode.Open below succeeds for the
            // first chunk.
            System.IO.File.Create(fileName).Close();

            //保存文件到数据库
            ATTACHMENT attachmentInfo = new ATTACHMENT();
            attachmentInfo.AT_FILE_NAME = FileName;
            attachmentInfo.AT_RELATION_KEY = emailKey;
            // Stored relative to UploadPath, with the GUID name rather than the original name.
            attachmentInfo.AT_FILE_URL = "/OutlookAttachments/" + filePath;
            attachmentInfo.AT_TYPE = (int)NoteTypeEnum.Email;
            attachmentInfo.AT_UPLOAD_BY = empNo;
            attachmentInfo.AT_UPLOAD_DT = DateTime.Now;

            OutlookManager.AddEmailAttachment(attachmentInfo, AccessFrom);
        }
        // FileMode.Open needs an existing file. Seeking lets each chunk land at its offset: a
        // 4096-byte chunk at Offset 4096 fills bytes 4096 to 8191.
        using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.ReadWrite, FileShare.Read))
        {
            stream.Seek(Offset, SeekOrigin.Begin);
            stream.Write(buffer, 0, buffer.Length);
        }
    }
    /// <summary>
    /// 检查用户是否登录成功,成功返回EmpNo,失败返回空值
    /// </summary>
    /// <param name="userID"></param>
    /// <param name="userPWD"></param>
    /// <returns></returns>
    [WebMethod]
    public string CheckLogin(string prodVer,string accessIndex,string userID, string userPWD)
    {
        AccessFrom = accessIndex;
        // An empty product version returns an empty string without attempting a login.
        if (string.IsNullOrEmpty(prodVer))
        {
            return string.Empty;
        }

       if (prodVer == SysEnum.GetDescription(ProductVersion.AFC_V))
       {
           if (string.IsNullOrEmpty(accessIndex))
           {
               return string.Empty;
           }
           return string.Empty;
       }
       else
       {
           // In this branch the access index is cleared before the login call, although AccessFrom
           // keeps the value passed in.
           accessIndex = string.Empty;
           EmployeeBL bl = new EmployeeBL();
           EMPLOYEE emp = new EMPLOYEE();
           string msg = "";
           bool isLogin = bl.LoginUser(userID, userPWD, out msg, out emp,accessIndex);
            if (isLogin)
            {
                return emp.EMP_EMP_NO;
            }
            else
            {
                return string.Empty;
            }
       }
    }

    /// <summary>
    /// 检查系统用户是否登录成功,成功返回1,失败返回0
    /// </summary>
    /// <param name="userID"></param>
    /// <param name="userPWD"></param>
    /// <returns></returns>
    [WebMethod]
    public int CheckUserLogin(string userID, string userPWD)
    {
        
        EmployeeBL bl = new EmployeeBL();
        EMPLOYEE emp = new EMPLOYEE();
        string msg = "";
        // Uses the LoginUser overload without an access index and maps the result to 1 or 0.
        bool isLogin = bl.LoginUser(userID, userPWD, out msg, out emp);
        if (!isLogin)
        {
            return 0;
        }
        return 1;
    }

    /// <summary>
    /// 根据登录帐号获取工号
    /// </summary>
    /// <param name="userID"></param>
    /// <returns></returns>
    [WebMethod]
    public string GetEmpNo(string userID)
    {
        EmployeeBL bll = new EmployeeBL();
        // A null model, meaning no matching user, yields an empty string.
        EMPLOYEE empModel = bll.GetModelByUser(userID);
        if (empModel != null)
        {
            return empModel.EMP_EMP_NO;
        }
        else
        {
            return "";
        }

    }
    
    [WebMethod]
    public int SendRecording(string callNo, DateTime callTime, string fileName, string userName, 
                            string userPwd, byte[] buffer, long Offset,string callType)
    {
        string empNo = string.Empty;
        EmployeeBL bll = new EmployeeBL();
        EMPLOYEE empModel = new EMPLOYEE();
        string msg = "";
        // Every chunk logs in again. The return codes are 2 for a failed login and 0 once the
        // chunk is written.
        if (bll.LoginUser(userName, userPwd, out msg, out empModel))
        {
            empNo = empModel.EMP_EMP_NO;
        }
        else
        {
            //验证用户失败
            return 2;
        }

        string uploadPath = string.Empty;
        SysInfoBL sysBll = new SysInfoBL();
        // Uses the configured recording path when it is present and non-empty; otherwise it uses
        // ~/UploadFiles/Recording.
        SysInfo sysInfo = sysBll.Select(SysInfoEnum.RecordingPath);
        string recordingPath = Server.MapPath(this.UploadPath + "/Recording");
        if (sysInfo != null)
        {
            if (!string.IsNullOrEmpty(sysInfo.Sys_Value))
            {
                uploadPath = sysInfo.Sys_Value;
            }
            else
            {
                uploadPath = recordingPath;
            }
        }
        else
        {
            uploadPath = recordingPath;
        }

        

        uploadPath = Method.GetRecordingPath(uploadPath);
        string fileName1 = Path.Combine(uploadPath, fileName);
        // Checks the final resolved path, so a fileName like "..\x.wav" or a rooted path, which
        // Path.Combine returns unchanged, is rejected.
        if (!IsInsideFolder(uploadPath, fileName1))
        {
            throw new ArgumentException("Invalid file name.", "fileName");
        }
        if (Offset == 0)
        {
            // The record is written only with the first chunk and stores the full physical path.
            File.Create(fileName1).Close();
            RecordingBL recBll = new RecordingBL();
            RECORDING recMode = new RECORDING();
            recMode.RE_PHONE = callNo;
            recMode.RE_CALL_TIME= callTime;
            recMode.RE_EMP_NO = empNo;
            recMode.RE_FILE_PATH = fileName1;
            recMode.RE_CREATE_BY = empNo;
            recMode.RE_CREATE_DT = DateTime.Now;
            recMode.RE_UPDATE_BY = empNo;
            recMode.RE_UPDATE_DT = DateTime.Now;
            //添加传入callType 为了保存到数据库中的calltype
            recMode.CallType = Method.FixToInt(callType);
            
            recBll.SendRecording(recMode);
        }

        using (FileStream stream = new FileStream(fileName1, FileMode.Open, FileAccess.ReadWrite, FileShare.Read))
        {
            stream.Seek(Offset, SeekOrigin.Begin);
            stream.Write(buffer, 0, buffer.Length);
        }

        return 0;

    }

    /// <summary>
    /// Matched case-insensitively against the extension after trailing dots and spaces are trimmed.
    /// </summary>
    private static readonly string[] ServerExecutableExtensions = new string[]
    {
        ".aspx", ".asp", ".ashx", ".asmx", ".asax", ".ascx", ".axd", ".cshtml", ".vbhtml",
        ".config", ".cer", ".cdx", ".shtml", ".shtm", ".stm", ".svc", ".soap", ".rem",
        ".master", ".php", ".exe", ".dll", ".bat", ".cmd", ".htr", ".idc", ".asa", ".xamlx"
    };

    private static bool IsServerExecutable(string extension)
    {
        // Trailing spaces and dots are removed, so ".aspx. " is compared as ".aspx"; a null
        // extension becomes empty and matches nothing.
        string ext = (extension ?? string.Empty).TrimEnd(' ', '.');
        return ServerExecutableExtensions.Any(e => string.Equals(e, ext, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// A separator is appended to the base so that a sibling folder sharing its prefix, such as
    /// C:\Rec2 against C:\Rec, does not pass. An empty base means the current directory.
    /// </summary>
    private static bool IsInsideFolder(string baseFolder, string path)
    {
        string basePath = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder)
            .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
    }
}
