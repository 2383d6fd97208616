/*
 * Runs a product maintenance page that creates, views or edits one product record, with an
 * optional picture stored on disk. On first load it checks access, stores the op query value in
 * the hidden field hfOptype, fills the drop-downs, sets control state for the mode through Status,
 * and then loads an existing product into the controls. btnSave_Click reads the mode back from
 * hfOptype, builds a product entity from the controls, saves any uploaded image under a new GUID
 * name, and then either adds or updates the record. View state carries the current picture file
 * name and a flag that blocks a second insert across postbacks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL.SystemSetting;

public partial class SystemSetting_ProductInfo : PageBase
{
    /// <summary>
    /// Shared by InitProductInfo and btnSave_Click for loading, existence checks, adding and
    /// updating products.
    /// </summary>
    private ProductListBL bl = new ProductListBL();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Setup runs only on the first request; on postbacks the control values come back from
        // view state.
        if (!IsPostBack)
        {
            //验证权限
            AuthorizationReview(ConstantEnum.UserControl.Apply_System_ProductRel);

            // "new" gives an empty form, "edit" gives an editable form with a locked product
            // number, and any other value gives a read-only view.
            string op = Request.QueryString["op"];

            // Calls the client-side DrawImage function with 308 and 315 each time the picture
            // loads.
            imgProd.Attributes.Add("onload", "javascript:DrawImage(this,308,315);");
            // Copies the chosen file path into the image source so the picture previews before it
            // is uploaded.
            flUpload.Attributes.Add("onchange", "document.getElementById('" + imgProd.ClientID + "').src=document.getElementById('" + flUpload.ClientID + "').value");

            // btnSave_Click takes the mode from this hidden field, so the field must be set here
            // on first load.
            hfOptype.Value = op;
            // Must run before InitProductInfo, because setting SelectedValue on a DropDownList to
            // a value missing from its items throws.
            InitControls();
            Status(op);

            // Request searches the query string, form, cookies and server variables; with no
            // product number (the "new" case) nothing is loaded.
            if (Request["productNo"] != null && Request["productNo"].ToString() != "")
            {
                ViewState["productNo"] = Request["productNo"].ToString();
                InitProductInfo(Request["productNo"].ToString());

            }

        }
    }

    /// <summary>
    /// Fills the four drop-downs from their code groups, then preselects the product type from
    /// SysInfo record 12. InitProductInfo overrides that default for an existing product.
    /// </summary>
    protected void InitControls()
    {
        UIHelper.BindCodesToDdl(ddlCategory, "PROD_TYP_CD", false);
        UIHelper.BindCodesToDdl(ddlPkg, "MEASURE", true);
        UIHelper.BindCodesToDdl(ddlProType, "PROD_CATEGORY_CD", false);
        UIHelper.BindCodesToDdl(ddlExpiryType, "PROD_EXPIRY_UNIT", false);
        SysInfoBL bl = new SysInfoBL();
        Lorrolio.CRMS.Entities.SystemSetting.SysInfo model = bl.Select(12);
        if (model != null)
        {
            ddlProType.SelectedValue = model.Sys_Value;
        }
    }

    /// <summary>
    /// Sets up the page for each mode. An edit request without edit permission falls through to the
    /// read-only branch, the same as a view request.
    /// </summary>
    private void Status(string op)
    {
        if (op == "new")
        {
            base.CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
        }
        else if (op == "edit" && Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.Apply_System_ProductRel,
            ConstantEnum.Operate.Edit))
        {
            // The product number is the key that btnSave_Click sends to Update, so it cannot be
            // changed while editing.
            UIHelper.ChangeControlsEnable(txtProductNumber, false);
            btnClose.Text = GetMutillanguage("CODE_DESCR_CALL_REASON_CD_4");
            base.CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
            ddlProType.Enabled = false;
            // from=1 is required by IsEnableEdit, so the edit link only shows its edit area when
            // this link was followed.
            btnEdit.NavigateUrl = "~/SystemSetting/ProductInfo.aspx?op=edit&from=1&productNo=" + Request["productNo"];
        }
        else
        {
            topEditDiv.Visible = IsEnableEdit();
            // Disables every control on the page; flUpload is an HtmlInputFile and is disabled
            // separately on the next line.
            UIHelper.ChangeControlsEnable(this, false);
            flUpload.Disabled = true;
            btnSave.Visible = false;
            base.CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
            btnEdit.NavigateUrl = "~/SystemSetting/ProductInfo.aspx?op=edit&from=1&productNo=" + Request["productNo"];
        }
    }

    /// <summary>
    /// Copies the stored product into the controls. If the product no longer exists, it shows a
    /// message and closes the window instead.
    /// </summary>
    private void InitProductInfo(string productNo)
    {
        Lorrolio.CRMS.Entities.ProductListE model = bl.GetModel(productNo);
        if (model != null)
        {
            txtProductNumber.Text = model.PROD_PROD_NO;
            txtProductName.Text = model.PROD_NAME;
            ddlCategory.SelectedValue = model.PROD_CLASS_ID.ToString();
            txtProductSpec.Text = model.PROD_SPEC;
            txtUnitPrice.Amount = model.PROD_UNIT_PRICE;
            ddlPkg.SelectedValue = model.PROD_UNIT_MEASURE.ToString();
            txtLowestPrice.Amount = model.PROD_MINI_PRICE;
            // DateTime.MinValue stands for no date and is shown as an empty box.
            txtLastSalesDate.Text = (model.PROD_MAINT_DT == DateTime.MinValue ? "" : string.Format("{0:d}", model.PROD_MAINT_DT));
            txtDescription.Text = model.PROD_DESC;
            txtRemark.Text = model.PROD_REMARK;
            chbIsStop.Checked = model.PORD_STOP_FG;
            // An expiry of 0 is shown as empty rather than "0".
            txtExpiry.Text = (model.PROD_EXPIRY == 0 ? "" : model.PROD_EXPIRY.ToString());
            ddlProType.SelectedValue = Method.FixToString(model.PROD_TYP_CD);
            ddlExpiryType.SelectedValue = Method.FixToString(model.PROD_EXPIRY_UNIT);
            // btnSave_Click uses this stored name to keep the current picture, or to delete its
            // file when a new picture replaces it.
            ViewState["fileName"] = model.PROD_PICTURE;
            if (!string.IsNullOrEmpty(model.PROD_PICTURE))
            {
                // UploadPath is the URL form of the folder; the upLoadPath property below gives
                // the physical path of the same folder.
                imgProd.Src = base.UploadPath + "/Product/" + model.PROD_PICTURE;
            }
        }
        else
        {
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            ExecuteClientFunction("CloseWindow()");

        }
    }

    /// <summary>
    /// Saves the form. It returns early on a repeat click, on missing required fields, on a product
    /// deleted while editing, and on a wrong file type; only then does it add or update.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblMsg.Text = "";
        // Set after a successful add, so a second click before the window closes cannot insert the
        // product again.
        if (ViewState["hasSave"] != null && ViewState["hasSave"].ToString() == "1")
            return;
        // Product name and unit price are required; Page.Validate makes the validators show their
        // messages, and nothing is saved.
        if (string.IsNullOrEmpty(txtProductName.Text.Trim())
             || string.IsNullOrEmpty(txtUnitPrice.Text.Trim()))
        {
            Page.Validate();
            return;
        }
        // Another user may have deleted the product while this form was open.
        if (hfOptype.Value.ToLower() == "edit")
        {
            if (!bl.Exists(txtProductNumber.Text.Trim()))
            {
                DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                ExecuteClientFunction("CloseWindow()");
                return;
            }
        }
        // PROD_PROD_NO and PROD_PICTURE are filled in later by the mode-specific branch.
        Lorrolio.CRMS.Entities.ProductListE model = new Lorrolio.CRMS.Entities.ProductListE();
        model.PROD_NAME = txtProductName.Text.Trim();
        model.PROD_CLASS_ID = Method.FixToInt(ddlCategory.SelectedValue);
        model.PROD_SPEC = txtProductSpec.Text.Trim();
        model.PROD_UNIT_PRICE = Method.FixToDec(txtUnitPrice.Text);
        model.PROD_UNIT_MEASURE = Method.FixToInt(ddlPkg.SelectedValue);
        model.PROD_MINI_PRICE = Method.FixToDec(txtLowestPrice.Text);

        model.PROD_DESC = txtDescription.Text.Trim();
        model.PROD_REMARK = txtRemark.Text.Trim();

        model.PORD_STOP_FG = chbIsStop.Checked;
        model.PROD_LST_MAINT_BY = base.UserInfo.EMP_EMP_NO;
        model.PROD_LST_MAINT_DT = DateTime.Now;

        model.PROD_TYP_CD = Method.FixToInt(ddlProType.SelectedValue);
        model.PROD_EXPIRY = Method.FixToInt(txtExpiry.Text.Trim());
        model.PROD_EXPIRY_UNIT = Method.FixToInt(ddlExpiryType.SelectedValue);
        string pictureName = "";
        // An empty file name means no file was chosen, and pictureName stays "".
        if (flUpload.PostedFile.FileName.Trim() != "")
        {
            string fileName = flUpload.PostedFile.FileName.Trim();
            string fileExtension = System.IO.Path.GetExtension(fileName).ToUpper();

            // ToUpper makes the check ignore case; for example, "photo.Jpg" gives ".JPG" and is
            // accepted.
            if (fileExtension != ".JPG" && fileExtension != ".BMP" && fileExtension != ".GIF" && fileExtension != ".PNG" && fileExtension != ".JPEG")
            {
                DisplayClientMessageByLanKey("SystemSetting_SelectRightFile");
                return;
            }
            // A GUID name keeps two uploads with the same file name from overwriting each other;
            // the extension keeps its original case.
            pictureName = Guid.NewGuid().ToString() + System.IO.Path.GetExtension(flUpload.PostedFile.FileName.Trim());

            try
            {
                if (!System.IO.Directory.Exists(upLoadPath))
                {
                    System.IO.Directory.CreateDirectory(upLoadPath);
                }
            }
            catch { }

            // upLoadPath ends with "/", so this produces the folder path followed by the GUID
            // name.
            flUpload.PostedFile.SaveAs(upLoadPath + pictureName);
        }



        if (hfOptype.Value == "new")
        {

            model.PROD_PICTURE = pictureName;
            model.PROD_CREATE_BY = base.UserInfo.EMP_EMP_NO;
            model.PROD_CREATE_DT = DateTime.Now;
            string productNo = "";
            // An empty number box means a number is generated. IDs are drawn until one is not
            // already in use.
            if (string.IsNullOrEmpty(txtProductNumber.Text.Trim()))
            {
                bool confirm = false;
                while (confirm == false)
                {
                    productNo = IDGenerator.GetID(ConstantEnum.AutoIDType.ProductNo);
                    if (!bl.Exists(productNo))
                        confirm = true;
                }
                model.PROD_PROD_NO = productNo;
            }
            else
            {
                productNo = txtProductNumber.Text.Trim();
                // A number typed by the user that already exists ends the handler without adding
                // anything.
                if (!bl.Exists(productNo))
                {
                    model.PROD_PROD_NO = productNo;
                }
                else
                {
                    return;
                }

            }
            // On success the window is closed, so the form is not shown again in this mode.
            if (bl.Add(model))
            {
                ViewState["hasSave"] = "1";
                Lorrolio.CRMS.Common.LogHelper.WriteBusinessLog(ConstantEnum.LogClass.ProductListEntity,
                        model.PROD_PROD_NO, base.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Add);
                ExecuteClientFunction("CloseWindow()");
            }
            else
            {
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
            }
        }
        // Both "edit" and "view" modes save here, but only for users who hold edit permission.
        if ((hfOptype.Value == "edit" || hfOptype.Value == "view") && Authorization.Validate(UserInfo.USER_ID,
            ConstantEnum.UserControl.Apply_System_ProductRel, ConstantEnum.Operate.Edit))
        {
            // A new upload replaces the stored picture, and the old file is removed from the
            // upload folder.
            if (!string.IsNullOrEmpty(pictureName))
            {
                model.PROD_PICTURE = pictureName;
                try
                {
                    if (ViewState["fileName"].ToString() != "" && System.IO.File.Exists(upLoadPath + ViewState["fileName"].ToString()))
                    {
                        System.IO.File.Delete(upLoadPath + ViewState["fileName"].ToString());
                    }

                }
                catch { }
            }
            else
            {
                // Without a new upload, the picture name loaded in InitProductInfo is kept.
                model.PROD_PICTURE = ViewState["fileName"].ToString();
            }
            // The key comes from the locked number box filled by InitProductInfo.
            model.PROD_PROD_NO = txtProductNumber.Text;
            // After a successful update the page switches to the same read-only state as Status's
            // last branch, and window.returnValue tells the opener that data changed.
            if (bl.Update(model))
            {
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                btnSave.Enabled = false;
                ExecuteClientFunction("window.returnValue = true;");
                base.CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                Lorrolio.CRMS.Common.LogHelper.WriteBusinessLog(ConstantEnum.LogClass.ProductListEntity,
                        model.PROD_PROD_NO, base.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Edit);
                UIHelper.ChangeControlsEnable(this, false);
                flUpload.Disabled = true;
                topEditDiv.Visible = IsEnableEdit();

            }
            else
            {
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
            }
            // Shows the stored picture, whether it is new or kept.
            if (!string.IsNullOrEmpty(model.PROD_PICTURE))
            {
                imgProd.Src = base.UploadPath + "/Product/" + model.PROD_PICTURE;
            }
        }
    }

    /// <summary>
    /// The physical upload folder for product pictures, with a trailing "/" so file names can be
    /// appended directly.
    /// </summary>
    string upLoadPath
    {
        get
        {
            return base.UploadMapPath + "/Product/";
        }
    }

    /// <summary>
    /// Returns true only when the user has edit permission and the query string has from=1. For
    /// example, from=2 or a missing from gives false.
    /// </summary>
    protected bool IsEnableEdit()
    {
        bool isEnable = false;
        isEnable = Authorization.Validate(UserInfo.USER_ID, Lorrolio.CRMS.Entities.ConstantEnum.UserControl.Apply_System_ProductRel,
        Lorrolio.CRMS.Entities.ConstantEnum.Operate.Edit);


        if (Request.QueryString["from"] != null)
        {
            isEnable = isEnable && (Method.QueryStringToInt("from").Equals(1));
        }
        else
        {
            isEnable = false;
        }
        return isEnable;
    }
}
