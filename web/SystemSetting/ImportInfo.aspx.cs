/*
 * Lets a user upload an .xls spreadsheet of customers and hands it to CustBLL.ImportFromExcel.
 * Page_Load runs its setup only on the first request: it disables the import button for users
 * without the right, fills the overwrite and match-mode drop-downs, and wires an employee picker
 * that writes into hdnEscOwner and txtRelationMgr. btnImport_Click checks the upload. ImportData
 * then saves the file under a new GUID name in UploadFiles/Temp, builds the field-match list from
 * the checkboxes, and shows the outcome in tdMsg.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;

public partial class SystemSetting_ImportInfo : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The button stays visible but disabled when the user lacks insert right on customer
            // import.
            if (AuthorizationRight(ConstantEnum.UserControl.CUST_IMP, ConstantEnum.Operate.INSERT) == false)
            {
                this.btnImport.Enabled = false;
            }

            UIHelper.BindCodesToDdl(this.ddlYesOrNo, "YESORNO", false);
            UIHelper.BindCodesToDdl(this.ddlMatch, "MATCH_MODE_CD", false);

            // The manager box is read-only so it is filled only by the selection dialog, which
            // writes the chosen employee into hdnEscOwner (the value passed to the import) and the
            // name into txtRelationMgr.
            this.txtRelationMgr.Attributes["readOnly"] = "readOnly";
            PageBase.ShowModalDialogClientReturn(this.btnSearchEmp, "COMMON_LABEL_EMP_SELECT", "SystemSetting/SelectEmployee_sub.aspx?SearchType=single", 863, 650, "hdnEscOwner|txtRelationMgr");

            imgFormat.Alt = GetMutillanguage("SalesBehavior_Format");

            HPFormat.HRef = "~/SystemSetting/DownloadFile.aspx?atId=LFMT&fileName=" + GetMutillanguageForScript("SystemSetting_CustStandFormat");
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
        // Only the .xls extension passes, compared in lower case, so .XLS is accepted while .xlsx
        // or .csv get the same file-error tooltip.
        if (!myFile.PostedFile.FileName.ToLower().EndsWith(".xls"))
        {
            imgWarn.Visible = true;
            imgWarn.ToolTip = GetMutillanguage("SalesBehavior_FileErr");
            return;
        }
        imgWarn.Visible = false;

        ImportData();

    }
    private void ImportData()
    {
        string fileName = myFile.PostedFile.FileName;
        // A GUID name keeps uploads that share a client file name from overwriting each other in
        // the shared temp folder.
        string strFileName = Guid.NewGuid().ToString() + System.IO.Path.GetExtension(fileName);
        string imgDir = Context.Server.MapPath("~/UploadFiles/Temp/");
        try
        {
            if (!System.IO.Directory.Exists(imgDir))
            {
                System.IO.Directory.CreateDirectory(imgDir);
            }
        }
        catch (Exception emfoler)
        {
            // If the temp folder can't be created, the error is logged and the click ends with no
            // message shown.
            Lorrolio.CRMS.Common.LogHelper.WriteExceptionLog(emfoler);
            return;
        }
        string strForeheadImagePath = imgDir + strFileName;
        try
        {
            myFile.SaveAs(strForeheadImagePath);
            CustBLL cBll = new CustBLL();
            StringBuilder sbMsg = new StringBuilder();
            string fldMtchs = "";
            // Each checked box adds a comma-prefixed column name, and the leading comma is
            // stripped below. For example, name and email checked gives ",CUS_NM_LINE,CCM_EMAIL",
            // which becomes "CUS_NM_LINE,CCM_EMAIL". With no box checked, the list stays empty.
            fldMtchs = (chkCustName.Checked ? ",CUS_NM_LINE" : "") + (chkPhone.Checked ? ",CUS_PHONE_NO" : "") + (chkEmail.Checked ? ",CCM_EMAIL" : "");
            if (fldMtchs.StartsWith(","))
            {
                fldMtchs = fldMtchs.Substring(1);
            }
            bool overWrite = this.ddlYesOrNo.SelectedValue == "1";
            // sbMsg is passed by ref so the import can append its own messages before the outcome
            // text is added after them.
            int result = cBll.ImportFromExcel(strForeheadImagePath, UserInfo.EMP_EMP_NO, fldMtchs, Method.FixToInt(this.ddlMatch.SelectedValue), overWrite, this.hdnEscOwner.Value.Trim(), ref sbMsg);
            // A result of 1 or 0 appends a complete or failed notice, and -1 shows the file-error
            // icon instead. Any other value adds nothing.
            if (result == 1)
            {
                sbMsg.AppendFormat("<span style=\"color:Black;\">{0}</span>", GetMutillanguage("SystemSetting_ImportComplete"));
            }
            else if (result == 0)
            {
                sbMsg.AppendFormat("<span style=\"color:Black;\">{0}</span>", GetMutillanguage("SystemSetting_ImportFailed"));
            }
            else if (result == -1)
            {
                imgWarn.Visible = true;
                imgWarn.ToolTip = GetMutillanguage("SalesBehavior_FileErr");
            }

            tdMsg.InnerHtml = sbMsg.ToString();
        }
        catch (Exception e)
        {
            // Failures in saving or importing are only logged, and tdMsg stays empty because it
            // was cleared at the start of the click.
            WriteExceptionLog(e);
        }
    }
}
