/*
 * Collects the options for an Excel customer import and uploads the chosen .xls file under a new
 * GUID name. The options are packed into an ImportSetting, which is kept in session under
 * "modelIS". The sheet is then read through ImportMapperBL, and the user goes to ImportMapped.aspx
 * only if that read returns a table. Invalid input is reported with localized client messages.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.BLL.SystemSetting;
using System.Data.OleDb;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SystemSetting;
using System.IO;



public partial class ImportConfig : PageBase
{
    /// <summary>
    /// 遇到错误以字符串类型输入时提示不一致
    /// </summary>
    protected string fileUpTipText { get { return GetMutillanguageForScript("Cust_Import_Tip_SelectRightFile"); } }

    /// <summary>
    /// Returns the text prepared for use in client script, for the client-side checks.
    /// </summary>
    protected string Cust_Import_Type_Positive_Number { get { return GetMutillanguageForScript("Cust_Import_Type_Positive_Number"); } }

    protected string Cust_Import_Judge_Column { get { return GetMutillanguageForScript("Cust_Import_Judge_Column"); } }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            #region 选择业务联系人
            // The single-employee picker returns its result into hdnEscOwner and txtRelationMgr,
            // and the click handler later reads hdnEscOwner as the owner.
            ShowModalDialogClientReturn(btnSearchEmp, "COMMON_LABEL_EMP_SELECT", "SystemSetting/SelectEmployee_sub.aspx?SearchType=single", 863, 650, "hdnEscOwner|txtRelationMgr");
            #endregion
            #region 多语言
            chkIsHaveTitle.Text = GetMutillanguage("Cust_Import_Label_ExcelHaveTitle");
            #endregion

            UIHelper.BindCodesToDdl(ddlMatch, "MATCH_MODE_CD", false);
            UIHelper.BindCodesToDdl(ddlYesOrNo, "YESORNO", false);
            UIHelper.BindCodesToDdl(ddlRelationType, "CER_REL_CD", false);

            // The client-side checkForm result decides whether the postback happens at all.
            KYbtnNext.Attributes.Add("onclick", " return checkForm();");
            txtRelationMgr.ReadOnly = true;

            // The literal token "newline" in the localized tip is turned into HTML line breaks.
            SystemSetting_ImportRemark.Text = string.Format(GetMutillanguage("SystemSetting_ImportRemarkTip"), "\"" + GetMutillanguage("Cust_Import_Label_Refer") + "\"").Replace("newline", "<br>");
        }
    }

    protected void KYbtnNext_Click(object sender, EventArgs e)
    {
        string upPath = UploadMapPath + @"\ExcelImport\";
        string newFileName = string.Empty;
        if (flUpload.PostedFile.FileName.Trim() != "")
        {
            //判断文件格式
            string fileExtension = Path.GetExtension(flUpload.PostedFile.FileName.Trim()).ToLower();

            // Only the .xls extension is accepted, compared in lower case. For example, "Data.XLS"
            // passes but "data.xlsx" is rejected.
            if (!(fileExtension == ".xls"))
            {
                DisplayClientMessageByLanKey("Cust_Import_Tip_SelectRightFile");
                return;
            }
            // The GUID name stops uploads from overwriting each other, while the original name is
            // kept in OrgiFile.
            newFileName = Guid.NewGuid().ToString() + Path.GetExtension(flUpload.PostedFile.FileName.Trim());
            try
            {
                if (!System.IO.Directory.Exists(upPath))
                {
                    System.IO.Directory.CreateDirectory(upPath);
                }
                // The file is saved under UploadMapPath, and the read further down builds its path
                // with Server.MapPath(UploadPath), so both must point to the same ExcelImport
                // folder.
                flUpload.PostedFile.SaveAs(upPath + newFileName);

                ImportSetting setModel = new ImportSetting();
                setModel.OrgiFile = flUpload.FileName;
                setModel.RealName = newFileName;
                setModel.ExcleWithTitle = chkIsHaveTitle.Checked;

                RepeatItem rModel = new RepeatItem();
                rModel.CUS_NM_LINE = chkCustName.Checked;
                rModel.CUS_PHONE_NO = chkPhone.Checked;
                rModel.CUS_EMAIL = chkEmail.Checked;
                setModel.ListRepeatItem.Add(rModel);
                setModel.ImportRepeated = int.Parse(ddlYesOrNo.SelectedValue);
                setModel.MatchMode = int.Parse(ddlMatch.SelectedValue);

                if (hdnEscOwner.Value != "")
                {
                    setModel.Owner = hdnEscOwner.Value;
                }
                setModel.CER_REL_CD = int.Parse(ddlRelationType.SelectedValue);
                // A non-numeric error count makes int.Parse throw, and the catch below reports
                // that as a read error.
                setModel.ErrorCount = int.Parse(txtErrorNum.Text);
				//获得模块ID
                int IM_MODULE_ID = new ImportModuleBL().GetModelByModuleName("CUST").IM_MODULE_ID;
                setModel.IM_MODULE_ID = IM_MODULE_ID;

				// The settings are put in session before the read, so they stay there even when
				// the read fails.
				this.Session["modelIS"] = setModel;


                ImportMapperBL bl = new ImportMapperBL();
                DataTable tempDataTable = bl.ExecleDs(setModel, Server.MapPath(this.UploadPath + @"\ExcelImport\" + setModel.RealName), true, false);

                // A null table means the sheet could not be read, so the user stays on this page.
                if (tempDataTable == null)
                {
                    DisplayClientMessageByLanKey("SystemSetting_ReadExcelError");
                    return;
                }
                else
                    Response.Redirect("ImportMapped.aspx");
            }
            catch (Exception ep)
            {
                DisplayClientMessageByLanKey("SystemSetting_ReadExcelError");
                LogHelper.WriteExceptionLog(ep);
            }

        }
        else
            DisplayClientMessageByLanKey("Cust_Import_Tip_UploadFile");
    }
}
