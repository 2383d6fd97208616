/*
 * Accepts an uploaded .xls file of product data and hands it to ProductListBL for import. On first
 * load, Page_Load disables the import button when the user lacks the import right on the product
 * list, and points the format link at a download of the standard template. btnImport_Click checks
 * that a file was posted and ends in .xls; ImportData then saves it under a GUID name in a
 * temporary upload folder and passes the path and the current employee number to ImportFromExcel.
 * The import's messages and result text are shown in tdMsg, while imgWarn carries file errors as
 * its tooltip.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Common;
using System.Text;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;

public partial class SystemSetting_ImportProductInfo : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (!AuthorizationRight(ConstantEnum.UserControl.ProductList, ConstantEnum.Operate.IMPORT))
            {
                this.btnImport.Enabled = false;
            }
            imgFormat.Alt = GetMutillanguage("SalesBehavior_Format");
            HPFormat.HRef = "~/SystemSetting/DownloadFile.aspx?atId=LFMT&fileName=" + GetMutillanguageForScript("SystemSetting_ProductStandFormat");
        }

    }

    protected void btnImport_Click(object sender, EventArgs e)
    {
        tdMsg.InnerHtml = "";
        if (!myFile.HasFile)
        {
            imgWarn.Visible = true;
            imgWarn.ToolTip = GetMutillanguage("SalesBehavior_FileReq");
            return;
        }
        // ToLower makes the check case-insensitive, so report.XLS passes but report.xlsx is
        // rejected.
        if (myFile.PostedFile.FileName.ToLower().EndsWith(".xls"))
        {
            imgWarn.Visible = false;
            ImportData();
        }
        else
        {
            imgWarn.Visible = true;
            imgWarn.ToolTip = GetMutillanguage("SalesBehavior_FileErr");
        }

    }

    private void ImportData()
    {
        string _fileName = myFile.PostedFile.FileName;
        // A new GUID plus the original extension gives each upload a unique name, so two imports
        // of the same file name never overwrite each other.
        string _extension = Guid.NewGuid().ToString() + System.IO.Path.GetExtension(_fileName);
        string _path = HttpContext.Current.Server.MapPath(@"~/UploadFiles/Temp/");
        try
        {
            if (!System.IO.Directory.Exists(_path))
            {
                System.IO.Directory.CreateDirectory(_path);
            }
        }
        catch (Exception ex)
        {
            LogHelper.WriteExceptionLog(ex);
            return;
        }
        string _file_path = _path + _extension;
        try
        {
            myFile.SaveAs(_file_path);
            ProductListBL _bll = new ProductListBL();
            StringBuilder _sbMsg = new StringBuilder();
            // ImportFromExcel fills _sbMsg with its own messages, and the status text below is
            // appended after them.
            int result = _bll.ImportFromExcel(_file_path, base.UserInfo.EMP_EMP_NO, out _sbMsg);

            // 1 means complete, 0 means failed and -1 means a bad file; any other value adds
            // nothing to the messages.
            if (result == 1)
            {
                _sbMsg.AppendFormat(@"<span style=""color:Black;"">{0}</span>", GetMutillanguage("SystemSetting_ImportComplete"));
            }
            else if (result == 0)
            {
                _sbMsg.AppendFormat(@"<span style=""color:Black;"">{0}</span>", GetMutillanguage("SystemSetting_ImportFailed"));
            }
            else if (result == -1)
            {
                imgWarn.Visible = true;
                imgWarn.ToolTip = GetMutillanguage("SalesBehavior_FileErr");
            }
            tdMsg.InnerHtml = _sbMsg.ToString();
        }
        catch (Exception ex)
        {
            WriteExceptionLog(ex);
        }
    }
}
