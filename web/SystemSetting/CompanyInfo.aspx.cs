/*
 * Shows the company profile and logo, and lets a user with the Setup right edit them in a dialog.
 * Page_Load first fills the form through GetCompanyInfo and picks view or edit mode from the "op"
 * query value. It also keeps the stored logo file name in ViewState. btnSave_Click checks and
 * stores any uploaded logo under a new GUID name, removes the old logo file, and saves the model
 * through the same business object. It falls back to the ViewState file name when no new logo was
 * stored.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;
using System.IO;
using System.Security.Cryptography.X509Certificates;

public partial class SystemSetting_CompanyInfo : PageBase
{
    private RegisterClientBll bll = new RegisterClientBll();

    /// <summary>
    /// Resolved once per page instance when the page is built, so it needs a live HttpContext; the
    /// result ends in a separator and file names are appended to it directly.
    /// </summary>
    string upLoadPath = System.Web.HttpContext.Current.Server.MapPath("~/UploadFiles/Logo/");

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl.COMPANY_WINDOW_DEFAULT);
            // The edit button shows only for users with the Setup right on the company window.
            btnUpdate.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.COMPANY_WINDOW_DEFAULT, ConstantEnum.Operate.Setup);

            // The edit button reopens this same page in a 650x550 dialog with op=edit.
            ShowModalDialog2(btnUpdate, "SystemSetting_Maintenance", "SystemSetting/CompanyInfo.aspx?op=edit", 650, 550, true);

            // The logo image is sized on the client by DrawImage to fit 160x160, which is why the
            // server sets its width and height to 0.
            this.hidImg.Attributes.Add("onload", "javascript:DrawImage(this,160,160);");
            // Picking a file previews it in the logo image before any post.
            UploadLogo.Attributes.Add("onchange", "LoadFile(this,'" + this.hidImg.ClientID + "')");

            ViewState["op"] = "view";
            GetCompanyInfo();
            // The op query value is honoured only for users with the Setup right, so others always
            // stay in view mode.
            if (Request["op"] != null && Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.COMPANY_WINDOW_DEFAULT, ConstantEnum.Operate.Setup))
            {
                ViewState["op"] = Request["op"];
            }

            //显示方式，当采用Dialog时才让取消按钮显示，关闭功能走原先的父窗体上的功能
            if (ViewState["op"].ToString() == "edit")
            {
                this.trUpload.Style.Value = "block";
                btnCancel.Visible = true;
                CloseConfirm(btnCancel, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
                this.btnUpdate.Visible = false;
                this.btnSave.Visible = true;
            }
            else
            {
                this.trUpload.Style.Value = "display:none";
                lblLogoTips.Visible = false;
                // In view mode every control on the page is disabled.
                UIHelper.ChangeControlsEnable(this, false);
            }

        }
    }

    #region 获取公司信息
    private void GetCompanyInfo()
    {

        COMPANY_INFO model = new COMPANY_INFO();
        // A null model leaves all fields empty and ViewState["fileName"] unset, so a later save
        // without an upload stores a null logo name.
        model = bll.GetCompanyInfoModel();
        if (model != null)
        {
            txtCompanyName.Text = model.CP_NAME;
            txtPhone.Text = model.CP_TEL;
            txtFax.Text = model.CP_FAX;
            txtZipCode.Text = model.CP_ZIP;
            txtEmail.Text = model.CP_EMAIL;
            txtHomePage.Text = model.CP_HOMEPAGE;
            txtAddress.Text = model.CP_ADDR;
            txtBankName.Text = model.CP_BANK_NAME;
            txtPaymentAccount.Text = model.CP_PAYMENT_ACCOUNT;
            // Kept so that a save without a new upload can reuse the current logo name.
            ViewState["fileName"] = model.CP_LOGO_URL;
            if (!string.IsNullOrEmpty(model.CP_LOGO_URL))
            {
                hidImg.Width = 0;
                hidImg.Height = 0;
                hidImg.ImageUrl = "~/UploadFiles/Logo/" + model.CP_LOGO_URL;
            }
        }
    }
    #endregion

    #region 保存公司信息
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The right is checked again on the server, and a post without it returns without any
        // message.
        if (!Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.COMPANY_WINDOW_DEFAULT, ConstantEnum.Operate.Setup))
        {
            return;
        }
        COMPANY_INFO model = new COMPANY_INFO();
        model.CP_NAME = this.txtCompanyName.Text.Trim();
        model.CP_TEL = this.txtPhone.Text.Trim();
        model.CP_FAX = this.txtFax.Text.Trim();
        model.CP_ZIP = this.txtZipCode.Text.Trim();
        model.CP_EMAIL = this.txtEmail.Text.Trim();
        model.CP_HOMEPAGE = this.txtHomePage.Text.Trim();
        model.CP_ADDR = this.txtAddress.Text.Trim();
        model.CP_BANK_NAME = this.txtBankName.Text.Trim();
        model.CP_PAYMENT_ACCOUNT = this.txtPaymentAccount.Text.Trim();

        string upFileName = "";
        if (UploadLogo.HasFile)
        {
            
            int fileSize = UploadLogo.PostedFile.ContentLength;
            string type = Path.GetExtension(UploadLogo.PostedFile.FileName.Trim()).ToUpper();
            
            // The extension is upper-cased, so ".jpg" and ".JPG" both pass; the type is checked
            // before the size.
            if (type == ".JPG" || type == ".BMP" || type == ".GIF" || type == ".PNG" || type == ".JPEG")
            {
                // The limit is 5 * 1024 * 1024 = 5,242,880 bytes; a file one byte larger is
                // refused with a message and nothing is saved.
                if (fileSize > 5 * 1024 * 1024)
                {
                    DisplayClientMessageByLanKey("COMMON_Filelen_5M");
                    return;
                }
            }
            else
            {
                DisplayClientMessageByLanKey("SystemSetting_SelectRightFile");
                return;
            }
 
            // A GUID name keeps uploads from colliding, and it keeps the extension in its original
            // case.
            upFileName = Guid.NewGuid().ToString() + Path.GetExtension(UploadLogo.PostedFile.FileName.Trim());

            #region 判断物理文件是否存在，否则创建文件夹，再移动文件
            try
            {
                if (!System.IO.Directory.Exists(upLoadPath))
                {
                    System.IO.Directory.CreateDirectory(upLoadPath);
                }
                UploadLogo.PostedFile.SaveAs(upLoadPath + upFileName);

                #region 删除原先的文件
                try
                {
                    #region 删除其它的文件
                    if (System.IO.Directory.Exists(upLoadPath))
                    {
                        string delName = string.Empty;


                        // The name of the logo still on record is read before the update, so it
                        // names the file to remove.
                        COMPANY_INFO compModel= new CompanyInfoBL().GetModel();
                        if ((compModel != null) && (!string.IsNullOrEmpty(compModel.CP_LOGO_URL))) 
                            {
                                delName = compModel.CP_LOGO_URL;
                       
                            
                            }


                        string[] delArray = System.IO.Directory.GetFiles(upLoadPath, delName);

                        for (int int_i = 0; int_i < delArray.Length; int_i++)
                        {
                            // The loop skips defaultlogo.gif and the file just saved, comparing
                            // names without regard to case.
                            if (delArray[int_i].ToString().Replace(upLoadPath, "").ToLower() != "defaultlogo.gif" && delArray[int_i].ToString().Replace(upLoadPath, "").ToLower() != upFileName.ToLower())
                                System.IO.File.Delete(delArray[int_i]);
                        }                      

                    }
                    #endregion
                }
                catch { }
                #endregion
            }
            catch (Exception ep)
            { 
                //没有添加头像
                  upFileName ="";
            }
            #endregion
            //End 判断文件夹是否存在
        }

        // If a new file was stored its name is saved; otherwise the name loaded into ViewState is
        // written back.
        if (!string.IsNullOrEmpty(upFileName))
        {
            model.CP_LOGO_URL = upFileName;
        }
        else
        {
            model.CP_LOGO_URL = this.ViewState["fileName"] as string;
        }

        if (bll.UpdateCompanyInfo(model))
        {
            this.ViewState["fileName"] = upFileName;
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");           

            //for dialog close and refresh
            ExecuteClientFunction("window.returnValue = true;");
            // The business log records the company name and the current employee number as an
            // update.
            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.CompanyInfo_Log, model.CP_NAME, UserInfo.EMP_EMP_NO , ConstantEnum.LogEditType.Update);
            
            this.hidImg.Width = 0;
            this.hidImg.Height = 0;
            this.hidImg.ImageUrl = "~/UploadFiles/Logo/" + model.CP_LOGO_URL;

            // After a successful save the form is locked, and Cancel turns into a Close button
            // with no confirmation.
            UIHelper.ChangeControlsEnable(this, false);
            this.UploadLogo.Enabled = false;
            this.btnSave.Enabled = false;
            CloseConfirm(btnCancel, "COMMON_Button_Close", "", false);
        }
        else
        {
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
        }
    }
    #endregion
    /// <summary>
    /// Reloads the stored company data into the form.
    /// </summary>
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        GetCompanyInfo();
    }
}
